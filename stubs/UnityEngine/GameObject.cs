// Stand-in for the Unity engine's GameObject (host side: AddComponent, layer and the live state are what the host program uses).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool isAsset;
		internal bool wasLive;
		private readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.engineOwner = this;
			components.Add(ownTransform);
			wasLive = true;
			Host.objects.Add(this);
		}

		/// <summary>
		/// Any int is kept here, unlike Unity, which reports an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform t = ownTransform;
				while ((object)t != null)
				{
					if (!t.gameObject.selfActive)
					{
						return false;
					}
					t = t.parent;
				}
				return true;
			}
		}

		internal GameObject Root
		{
			get
			{
				Transform t = ownTransform;
				while ((object)t.parent != null)
				{
					t = t.parent;
				}
				return t.gameObject;
			}
		}

		internal bool Live
		{
			get { return !engineDestroyed && !Root.isAsset && activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value)
			{
				return;
			}
			selfActive = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Host.AddComponent(this, typeof(T), true);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T asT = c as T;
				if ((object)asT != null && !c.engineDestroyed)
				{
					return asT;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) where T : Component
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components)
			{
				T asT = c as T;
				if ((object)asT != null && !c.engineDestroyed)
				{
					found.Add(asT);
				}
			}
			foreach (Transform child in ownTransform.children)
			{
				child.gameObject.Collect(found);
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Deliver(methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Deliver(methodName, value, true, options);
		}

		private void Deliver(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (Live)
			{
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.engineDestroyed && Host.Send(mb, methodName, value, hasValue))
					{
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
			}
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
