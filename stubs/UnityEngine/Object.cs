// Stand-in for the Unity engine's Object, Component and Behaviour (host side: the engine's own bookkeeping lives in Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool engineDestroyed;

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && (object)c.engineOwner != null ? c.engineOwner.name : objectName;
			}
			set
			{
				Component c = this as Component;
				if (c != null && (object)c.engineOwner != null)
				{
					c.engineOwner.name = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		public static void Destroy(Object obj)
		{
			if (Host.Alive(obj) && !Host.pendingDestroy.Exists(delegate(Object o) { return ReferenceEquals(o, obj); }))
			{
				Host.pendingDestroy.Add(obj);
			}
		}

		public static void Destroy(Object obj, float t)
		{
			Host.delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			Host.DestroyNow(obj);
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which marks the object so that it survives scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null)
			{
				return Host.Clone(go, null);
			}
			Component c = original as Component;
			if (c != null)
			{
				return Host.Clone(c.gameObject, c);
			}
			// Any other Object is copied field by field with MemberwiseClone, so its reference
			// fields stay shared, whereas Unity copies such objects through its serializer.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.Live)
				{
					continue;
				}
				T asGo = go as T;
				if ((object)asGo != null)
				{
					found.Add(asGo);
				}
				foreach (Component c in go.components)
				{
					T asT = c as T;
					if ((object)asT != null && !c.engineDestroyed)
					{
						found.Add(asT);
					}
				}
			}
			return found.ToArray();
		}

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.engineDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.engineDestroyed;
			bool bNull = (object)b == null || b.engineDestroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", name, GetType().Name);
		}
	}

	public class Component : Object
	{
		internal GameObject engineOwner;

		public GameObject gameObject
		{
			get { return engineOwner; }
		}

		public Transform transform
		{
			get { return (object)engineOwner == null ? null : engineOwner.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return engineOwner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = engineOwner.GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return engineOwner.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		internal bool engineEnabled = true;
		internal bool engineAwoken;
		internal bool engineEnableSent;
		internal bool engineStarted;

		public bool enabled
		{
			get { return engineEnabled; }
			set
			{
				if (engineEnabled == value)
				{
					return;
				}
				engineEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && (object)engineOwner != null && engineOwner.Live && engineAwoken)
				{
					Host.SetEnableState(mb, value);
				}
			}
		}
	}
}
