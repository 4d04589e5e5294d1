// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine): position, rotation
// and scale in a hierarchy. Scale stays out of the world position.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal List<Transform> _children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		// Turns about its own axes.
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		// A child by name, inactive ones too; '/' goes deeper. Null when missing.
		public Transform FindChild(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/')) {
				found = found._children.Find(child => child.gameObject.name == part);
				if (found == null) return null;
			}
			return found;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
	}
}
