// Stands in for the Unity engine: calling a script's method by name (SendMessage and the life-cycle messages).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

		// The most derived instance method of that name (any visibility) with `parameters` parameters.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + parameters;
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
			}
			s_Cache[key] = found;
			return found;
		}

		// Calls the method on every script of the object; with a value, a one-parameter method taking it is
		// preferred, else a method without parameters. Like Unity, a message nobody takes is an error.
		internal static void Send(GameObject go, string methodName, object value, bool hasValue, bool requireReceiver)
		{
			if (go == null || go.m_Destroyed)
				return;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				MethodInfo one = FindMethod(mb.GetType(), methodName, 1);
				MethodInfo none = FindMethod(mb.GetType(), methodName, 0);
				if (one != null && (hasValue || none == null) && Accepts(one, value))
				{
					received = true;
					Engine.Invoke(mb, one, new object[] { Argument(one, value) });
				}
				else if (none != null)
				{
					received = true;
					Engine.Invoke(mb, none, null);
				}
				else if (one != null)
				{
					received = true;
					Debug.LogError("SendMessage " + methodName + ": " + mb.GetType().Name + " takes a " + one.GetParameters()[0].ParameterType.Name + ", not the value given.");
				}
			}
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// The value's own type, or a number for a number or enum parameter (converted as reflection would).
		static bool Accepts(MethodInfo method, object value)
		{
			Type p = method.GetParameters()[0].ParameterType;
			if (value == null)
				return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
			return p.IsInstanceOfType(value) || ((IsNumber(value.GetType()) || value is Enum) && (IsNumber(p) || p.IsEnum));
		}

		static bool IsNumber(Type t)
		{
			return t.IsPrimitive && t != typeof(bool) && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr);
		}

		static object Argument(MethodInfo method, object value)
		{
			Type p = method.GetParameters()[0].ParameterType;
			if (value == null || p.IsInstanceOfType(value))
				return value;
			if (p.IsEnum)
				return Enum.ToObject(p, value);
			return Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
