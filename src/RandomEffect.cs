/*
 * Switches an effect on and off in a repeating timer loop, except on layers whose name starts with
 * "UI". ActiveEffect turns it on for length seconds. DeActiveEffect then turns it off and
 * schedules the next ActiveEffect a random from–to seconds later. CtrlEffect chooses between
 * particle emission and GameObject activation by aniType.
 */
using UnityEngine;

public class RandomEffect : MonoBehaviour {
    public Transform effectTr;
    public float from = 5;
    public float to = 10;
    public float length = 2;

    public AnimType aniType = AnimType.Other;
    public enum AnimType { UseParticle, Other }

	// Use this for initialization
	void Start () {
        string layerName = LayerMask.LayerToName(gameObject.layer);
        if (layerName.StartsWith("UI")) return;

        Invoke("ActiveEffect", 1);
	}

    void ActiveEffect(){
        var ctrl = this.GetComponent<BuildingBase>();
        // Without a BuildingBase, or while the building is upgrading or being dragged, the effect
        // is set off, but the loop keeps running.
        bool active = ctrl != null && ctrl.State != BuildingState.Upgrading && !ctrl.IsDragging;
        CtrlEffect(active);

        Invoke("DeActiveEffect", length);
    }

    public void DeActiveEffect() {
        CtrlEffect(false);
        Invoke("ActiveEffect", UnityEngine.Random.Range(from, to));
    }


    void CtrlEffect(bool active)
    {
        switch (aniType) { 
            case AnimType.UseParticle:
                ActiveParticle(active);
                break;
            case AnimType.Other:
                ActiveGameObj(active);
                break;
        }
    }

    void ActiveParticle(bool active)
    {
        if (effectTr)
        {
            if (effectTr.particleSystem)
            {
                effectTr.particleSystem.enableEmission = active;
            }
            if (effectTr.particleEmitter)
            {
                effectTr.particleEmitter.emit = active;
            }
        }
    }

    void ActiveGameObj(bool active) {
        if (effectTr) {
            effectTr.gameObject.SetActive(active);
        }
    }
}
