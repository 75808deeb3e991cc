// Stands in for the Unity engine: Instantiate's copy of an object tree. Components are copied field by field
// as Unity's serializer would (public or [SerializeField] fields of serializable types; engine components
// whole); references into the copied tree point at the copies, references outside it stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// The parent argument is ignored in this stub, so the clone always starts as a root object
		/// at the source's world position, unlike Unity, which places it under the given parent.
		/// </summary>
		internal static Object Clone(Object original, Transform parent)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go == null && component == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? component.m_GameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceComparer.Instance);
			List<Component> sources = new List<Component>();
			Engine.Suspend();
			GameObject root;
			try
			{
				root = CopyTree(source, null, map, sources);
				root.name = source.name + "(Clone)";
				root.m_Transform.localPosition = source.m_Transform.position;
				root.m_Transform.localRotation = source.m_Transform.rotation;
				root.m_Transform.localScale = source.m_Transform.LossyScale;
				foreach (Component c in sources)
					CopyFields(c, (Component)map[c], map);
			}
			finally
			{
				Engine.Resume();
			}
			Engine.RefreshActivation(root);
			return go != null ? (Object)root : (Object)map[component];
		}

		static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, true);
			if (parent != null)
				copy.m_Transform.AttachTo(parent.m_Transform);
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.m_Transform] = copy.m_Transform;
			copy.m_Transform.localPosition = source.m_Transform.localPosition;
			copy.m_Transform.localRotation = source.m_Transform.localRotation;
			copy.m_Transform.localScale = source.m_Transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component cc = Engine.Create(c.GetType());
				if (cc == null)
					continue;
				Engine.Attach(copy, cc);
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				if (!child.m_GameObject.m_Destroyed)
					CopyTree(child.m_GameObject, copy, map, sources);
			}
			return copy;
		}

		static readonly Assembly s_Engine = typeof(Object).Assembly;

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform))
					continue;
				bool engineType = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly && !engineType)
						continue;
					if (!engineType && (!IsSerialized(f) || !IsSerializable(f.FieldType)))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
				}
			}
		}

		// Unity serializes public fields and [SerializeField] ones, unless [NonSerialized], static or readonly.
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == s_Engine)
				return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType)
				return false;
			return t.IsSerializable;
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null)
				return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || depth > 8)
				return value;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				if (!t.GetElementType().IsPrimitive && array.Rank == 1)
				{
					for (int i = 0; i < array.Length; ++i)
						array.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}
				return array;
			}
			if (value is IDictionary)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)value)
					copy[e.Key] = CopyValue(e.Value, map, depth + 1);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (t.IsValueType || t.Assembly == s_Engine || !t.IsSerializable)
				return value;
			object instance = Activator.CreateInstance(t, true);
			CopyFields(value, instance, map);
			return instance;
		}

		sealed class ReferenceComparer : IEqualityComparer<object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
