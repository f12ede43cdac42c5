// Stand-in for Unity's Transform: the position, rotation and scale hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				SetParentInternal(value);
				position = worldPosition;
				rotation = worldRotation;
				if(wasActive != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, !wasActive);
			}
		}

		internal void SetParentInternal(Transform value)
		{
			if(_parent != null) _parent.children.Remove(this);
			_parent = value;
			if(_parent != null) _parent.children.Add(this);
		}

		internal Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get { return Matrix4x4.TRS(position, rotation, lossyScale); }
		}

		internal Vector3 TransformPoint(Vector3 point)
		{
			// The point is scaled by the whole chain's lossyScale and then rotated by the world
			// rotation. Unity multiplies the full parent matrices, so the two differ when a
			// rotated child sits under a non-uniformly scaled parent, where Unity's result is
			// sheared.
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 scale = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public bool IsChildOf(Transform parent)
		{
			for(Transform t = this; t != null; t = t._parent)
			{
				if(t == parent) return true;
			}
			return false;
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach(string part in name.Split('/'))
			{
				current = current.FindChild(part);
				if(current == null) return null;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			foreach(Transform child in children)
			{
				if(child.name == name) return child;
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
