// Stand-in for the Unity engine: Transform, the hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition = Vector3.zero;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.LocalToWorld(m_localPosition); }
			set { m_localPosition = (object)m_parent == null ? value : m_parent.WorldToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// In Unity lossyScale is public; in this stub it is internal, and it is only the per-axis
		/// product of the ancestors' local scales, with no account taken of their rotations.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		/// <summary>A point in this transform's space to world space.</summary>
		internal Vector3 LocalToWorld(Vector3 p)
		{
			Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return (object)m_parent == null ? q : m_parent.LocalToWorld(q);
		}

		/// <summary>A world point to this transform's space.</summary>
		internal Vector3 WorldToLocal(Vector3 w)
		{
			Vector3 p = (object)m_parent == null ? w : m_parent.WorldToLocal(w);
			p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale, as Unity does.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set { SetParentKeepWorld(value); }
		}

		void SetParentKeepWorld(Transform p)
		{
			if (ReferenceEquals(p, m_parent)) return;
			if ((object)p != null && p.m_destroyed) p = null;
			for (Transform t = p; (object)t != null; t = t.m_parent)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make " + name + " a child of itself or of its own children.");
					return;
				}
			}
			Vector3 wpos = position;
			Quaternion wrot = rotation;
			Vector3 wscale = lossyScale;
			bool wasActive = m_gameObject.activeInHierarchy;
			if ((object)m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if ((object)p != null) p.m_children.Add(this);
			position = wpos;
			rotation = wrot;
			if ((object)p == null)
			{
				m_localScale = wscale;
			}
			else
			{
				Vector3 ps = p.lossyScale;
				m_localScale = new Vector3(Div(wscale.x, ps.x), Div(wscale.y, ps.y), Div(wscale.z, ps.z));
			}
			bool nowActive = m_gameObject.activeInHierarchy;
			if (wasActive != nowActive)
			{
				if (nowActive) Scene.ActivateTree(m_gameObject);
				else Scene.DeactivateTree(m_gameObject);
			}
		}

		/// <summary>Places a cloned transform without the world-keeping of the parent setter.</summary>
		internal void CopyLocalFrom(Transform src, Transform newParent)
		{
			m_localPosition = src.m_localPosition;
			m_localRotation = src.m_localRotation;
			m_localScale = src.m_localScale;
			m_parent = newParent;
			if ((object)newParent != null) newParent.m_children.Add(this);
		}

		/// <summary>A descendant by relative path ("a/b/c"), inactive ones included; null if none.</summary>
		public Transform Find(string name)
		{
			if (name == null) return null;
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in cur.m_children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if ((object)next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Transform GetChild(int index)
		{
			// Unity throws UnityException with the message "Transform child out of bounds", but
			// this stub throws ArgumentOutOfRangeException, so code that catches one type will
			// miss the other.
			if (index < 0 || index >= m_children.Count) throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
			return m_children[index];
		}

		public int childCount { get { return m_children.Count; } }

		public void LookAt(Vector3 worldPosition)
		{
			LookAtPoint(worldPosition, Vector3.up);
		}

		public void LookAt(Transform target)
		{
			if ((object)target != null) LookAtPoint(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			if ((object)target != null) LookAtPoint(target.position, worldUp);
		}

		void LookAtPoint(Vector3 point, Vector3 worldUp)
		{
			Vector3 dir = point - position;
			if (dir.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(dir, worldUp);
		}

		/// <summary>The children by position, so the loop sees a child moved or destroyed meanwhile as Unity does.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_children.Count; i++)
				yield return m_children[i];
		}
	}
}
