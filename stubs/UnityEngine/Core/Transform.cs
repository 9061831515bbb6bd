// Stand-in for UnityEngine.Transform: the hierarchy with local and world position, rotation and scale; Find/GetChild make blank children a scene would hold.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { Self }

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentValue;
			set
			{
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = p; rotation = r;
				Vector3 ps = parentValue == null ? Vector3.one : parentValue.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if (was != gameObject.activeInHierarchy) Engine.PropagateActive(gameObject, !was);
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentValue != null) parentValue.children.Remove(this); else Engine.roots.Remove(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
		}

		static float Div(float a, float b) => b == 0 ? a : a / b;

		public int childCount => children.Count;
		public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

		public Vector3 position
		{
			get => parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition);
			set
			{
				if (parentValue == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position), s = parentValue.lossyScale;
				localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		public Quaternion rotation
		{
			get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
			set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}

		public Vector3 forward { get => rotation * Vector3.forward; }

		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void SetSiblingIndex(int index)
		{
			var list = parentValue != null ? parentValue.children : null;
			if (list == null) return;
			list.Remove(this);
			list.Insert(System.Math.Clamp(index, 0, list.Count), this);
		}

		public Transform GetChild(int index)
		{
			while (children.Count <= index) new GameObject("GameObject", this);
			return children[index];
		}

		/// <summary>
		/// Unity returns null when a path part has no match; here each missing part is created as a
		/// new child, so the result is never null.
		/// </summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = t.children.Find(c => c.gameObject.name == part && !c.m_destroyed);
				t = found ?? new GameObject(part, t).transform;
			}
			return t;
		}
	}
}
