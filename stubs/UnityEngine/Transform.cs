// Stand-in for the Unity engine's Transform (not the engine itself): a position and rotation that
// follow the parent, the child hierarchy and path lookups.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			get { return _parent ? _parent.position + _parent.rotation * localPosition : localPosition; }
			set { localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return _parent ? _parent.rotation * localRotation : localRotation; }
			set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Keeps the world position and rotation, as Unity does by default.
		public void SetParent(Transform p)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (_parent) _parent.children.Remove(this);
			_parent = p;
			if (p) p.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}

		// Finds a child, including inactive ones, by name or by a path "A/B".
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (!t) return null;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}
}
