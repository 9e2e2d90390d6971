/*
 * Finds child objects named ConstructEffect_01 up to ParticleAmount, hides them at Awake, and lets
 * callers switch each one on or off by its 1-based number.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstructionParticleController : MonoBehaviour {
	public int ParticleAmount;
	
	Dictionary<int, Transform> particles = new Dictionary<int, Transform>();

	void Awake () {

		// With ParticleAmount zero nothing is registered, so every StartParticle and StopParticle
		// call returns early.
		if (ParticleAmount == 0)
		{
			return;
		}

		var particleNames = new List<string>();
		for(int i = 0; i < ParticleAmount; i++)
		{
			particleNames.Add(string.Format("ConstructEffect_{0:d02}", i + 1));
		}

		// This overload skips inactive children, so an effect already hidden at Awake is never
		// registered.
		var components = transform.GetComponentsInChildren<Transform>();
		foreach(var comp in components)
		{
			for(int i = 0; i < particleNames.Count; i++)
			{
				if (particleNames[i] == comp.name)
				{
					comp.gameObject.SetActive(false);
					// If two children share a name, the later one found replaces the earlier under
					// the same number.
					if (particles.ContainsKey(i + 1))
					{
						particles[i + 1] = comp;
					}
					else
					{
						particles.Add(i + 1, comp);
					}
					break;
				}
			}
		}
	}

	public void StartParticle(int i)
	{
		if (!particles.ContainsKey(i))
		{
			return;
		}
		var tr = particles[i];
		tr.gameObject.SetActive(true);
	}

	public void StopParticle(int i)
	{
		if (!particles.ContainsKey(i))
		{
			return;
		}
		var tr = particles[i];
		tr.gameObject.SetActive(false);
	}
}
