// Stand-in for the Unity engine's Android Java bridge: a device stand-in that records every call and what startActivity was given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AndroidJavaCall
	{
		public AndroidJavaObject Target;
		public string Method;
		public object[] Args;
	}

	public class AndroidJavaObject
	{
		public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();
		public static readonly List<object> StartedActivities = new List<object>();

		public readonly string ClassName;
		public readonly object[] Args;

		public AndroidJavaObject(string className, params object[] args)
		{
			ClassName = className;
			Args = args;
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (methodName == "startActivity" && args.Length > 0)
			{
				StartedActivities.Add(args[0]);
			}
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return Result<ReturnType>(methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return Result<ReturnType>(methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Result<FieldType>(fieldName, new object[0]);
		}

		private void Record(string methodName, object[] args)
		{
			AndroidJavaCall call = new AndroidJavaCall();
			call.Target = this;
			call.Method = methodName;
			call.Args = args;
			Calls.Add(call);
		}

		/// <summary>
		/// Unity would call into Java here; this stub instead returns the text ClassName.member for
		/// a string, a new object named by that path for an object, and default for any other type.
		/// </summary>
		private T Result<T>(string member, object[] args)
		{
			string path = ClassName + "." + member;
			if (typeof(T) == typeof(string))
			{
				return (T)(object)path;
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(path, args);
			}
			return default(T);
		}

		internal static void Clear()
		{
			Calls.Clear();
			StartedActivities.Clear();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
