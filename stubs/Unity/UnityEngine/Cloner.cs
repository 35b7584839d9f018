// Stand-in extra (no Unity type): Instantiate's deep copy — object tree, components, serialized fields, references remapped into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, string name = null)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcGo == null && srcComp != null)
				srcGo = srcComp.gameObject;
			if (srcGo == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map;
			GameObject go = CloneTree(srcGo, out map);
			go.name = name ?? srcGo.name + "(Clone)";
			EngineHost.s_SuspendAwake++;
			try
			{
				Transform t = go.transform;
				if (parent == null || worldSpace)
				{
					t.m_LocalPosition = srcGo.transform.position;
					t.m_LocalRotation = srcGo.transform.rotation;
					t.m_LocalScale = srcGo.transform.lossyScale;
				}
				if (parent != null)
					t.SetParent(parent, worldSpace);
				if (position.HasValue)
					t.position = position.Value;
				if (rotation.HasValue)
					t.rotation = rotation.Value;
			}
			finally
			{
				EngineHost.s_SuspendAwake--;
			}
			if (go.IsLive)
				EngineHost.ActivateTree(go);
			return srcComp != null ? (Object)map[srcComp] : go;
		}

		/// Copies the tree without waking it (the caller places it and then activates it).
		internal static GameObject CloneTree(GameObject src, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			EngineHost.s_SuspendAwake++;
			try
			{
				GameObject go = CopyObject(src, null, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs)
					CopyFields(p.Key, p.Value, map, 0);
				return go;
			}
			finally
			{
				EngineHost.s_SuspendAwake--;
			}
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			Transform dt = dst.transform;
			dt.m_LocalPosition = src.transform.m_LocalPosition;
			dt.m_LocalRotation = src.transform.m_LocalRotation;
			dt.m_LocalScale = src.transform.m_LocalScale;
			if (parent != null)
			{
				EngineHost.RemoveRoot(dst);
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Component c in src.m_Components.ToArray())
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = dst;
				if (c is Behaviour)
					((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
				dst.m_Components.Add(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
				EngineHost.OnComponentAdded(nc);
			}
			foreach (Transform child in src.transform.m_Children.ToArray())
				if (!child.m_GameObject.m_Destroyed)
					CopyObject(child.m_GameObject, dt, map, pairs);
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
				return v;
			if (depth > 10)
				return null;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (IsList(t))
			{
				IList l = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in l)
					nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			// structs are copied whole by boxing; classes that are not serializable are shared
			if (t.IsValueType || !IsPlainSerializable(t))
				return v;
			object copy = NewInstance(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		/// A new instance by its parameterless constructor (field initializers run), or a blank one when it has none.
		internal static object NewInstance(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		// ---------------- serialization rules (shared with Layout) ----------------
		internal static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static bool IsPlainSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return false;
			if (t.IsAbstract || t.IsInterface || t.IsArray || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System"))
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false)
				|| (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr))
				return true;
			if (t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
			if (IsList(t))
				return IsElementType(t.GetGenericArguments()[0]);
			return IsPlainSerializable(t);
		}

		static bool IsElementType(Type e)
		{
			return !e.IsArray && !IsList(e) && IsSerializableType(e);
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_Fields)
			{
				FieldInfo[] cached;
				if (s_Fields.TryGetValue(type, out cached))
					return cached;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeFieldAttribute), true))
						continue;
					if (!IsSerializableType(f.FieldType))
						continue;
					list.Add(f);
				}
			}
			FieldInfo[] arr = list.ToArray();
			lock (s_Fields)
				s_Fields[type] = arr;
			return arr;
		}
	}
}
