// Part of the plain stand-in of the Unity engine, written for this project from its callers: Unity's
// AndroidJavaObject and AndroidJavaClass. There is no Java here; the one Java object the scripts reach,
// UnityPlayer's currentActivity, hands its calls to the stand-in activity (StandIn.Activity).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// The Java class this object is an instance of (or, for an AndroidJavaClass, the class itself).
		internal readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		object Invoke(string methodName, object[] args)
		{
			if (className != StandIn.Activity.ClassName)
				throw new InvalidOperationException("AndroidJavaObject: no method " + methodName + " on " + className + " here");
			return StandIn.Activity.Call(methodName, args ?? new object[0]);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		const string UnityPlayer = "com.unity3d.player.UnityPlayer";

		public AndroidJavaClass(string className) : base(className)
		{
			if (className != UnityPlayer)
				throw new InvalidOperationException("AndroidJavaClass: class " + className + " not found");
		}

		// UnityPlayer.currentActivity is the game's activity.
		public T GetStatic<T>(string fieldName)
		{
			if (fieldName != "currentActivity")
				throw new InvalidOperationException("AndroidJavaClass: no static field " + fieldName + " on " + className);
			return (T)(object)new AndroidJavaObject(StandIn.Activity.ClassName);
		}
	}
}
