// Stand-in for the Unity engine's Transform: a parent-offset model (world position = parent position + local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		internal Vector3 local;
		internal Quaternion localRotation = Quaternion.identity;

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? local : parentTransform.position + local; }
			set { local = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = (object)parentTransform == null ? value : parentTransform.rotation.Inverse() * value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(parentTransform, value))
				{
					return;
				}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if ((object)parentTransform != null)
				{
					Host.RemoveRef(parentTransform.children, this);
				}
				parentTransform = value;
				if ((object)value != null)
				{
					value.children.Add(this);
				}
				position = worldPosition;
				rotation = worldRotation;
				Host.Refresh(gameObject);
			}
		}

		internal void Detach()
		{
			if ((object)parentTransform != null)
			{
				Host.RemoveRef(parentTransform.children, this);
				parentTransform = null;
			}
		}

		public Vector3 up
		{
			get { return rotation * Vector3.upward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.rightward; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			// Only adds this transform's world position, ignoring rotation and scale, while
			// Unity's TransformPoint and InverseTransformPoint apply both.
			return this.position + position;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return position - this.position;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
