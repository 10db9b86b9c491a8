// Stand-in for the Unity engine's MonoBehaviour, coroutines and Invoke (the scheduling itself runs in Host.Frame).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartRoutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartByName(methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartByName(methodName, value, true);
		}

		private Coroutine StartByName(string methodName, object value, bool hasValue)
		{
			MethodInfo method = Host.FindMethod(GetType(), methodName, hasValue);
			if (method == null)
			{
				Debug.LogError(string.Format("Coroutine '{0}' couldn't be started!", methodName));
				return new Coroutine();
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			IEnumerator routine = (IEnumerator)method.Invoke(this, args);
			return Host.StartRoutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.routines.ToArray())
			{
				if (c.owner == this && c.methodName == methodName)
				{
					Host.EndRoutine(c, false);
				}
			}
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.PendingInvoke(this, methodName, Time.time + time));
		}
	}

	/// <summary>
	/// Unity's Coroutine exposes nothing and cannot be built by scripts, while this class has a
	/// public default constructor and keeps the host's scheduling state in internal fields.
	/// </summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal object waitingOn;
		internal float resumeTime;
		internal int yieldFrame;
		internal bool done;
		internal readonly System.Collections.Generic.List<Coroutine> waiters = new System.Collections.Generic.List<Coroutine>();
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
		public WaitForEndOfFrame()
		{
		}
	}
}
