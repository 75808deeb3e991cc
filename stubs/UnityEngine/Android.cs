// Stands in for the Unity engine: the Java bridge of Android builds. This player is not Android, so calls
// only say what was asked and answer the type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string m_ClassName;

		internal AndroidJavaObject(string className)
		{
			m_ClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("[AndroidJavaObject] " + m_ClassName + "." + methodName + " ignored (not Android)");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
