// Stand-in for Unity's JsonUtility: real JSON of public and [SerializeField] fields (properties ignored).
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Compact = MakeOptions(false);
		static readonly JsonSerializerOptions s_Pretty = MakeOptions(true);

		static JsonSerializerOptions MakeOptions(bool indented)
		{
			var resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(KeepFieldsOnly);
			return new JsonSerializerOptions
			{
				IncludeFields = true,
				WriteIndented = indented,
				TypeInfoResolver = resolver,
			};
		}

		// Like Unity: serialize public fields and [SerializeField] non-public fields, never properties,
		// static or [NonSerialized] fields.
		static void KeepFieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			for (int i = info.Properties.Count - 1; i >= 0; i--)
			{
				if (!(info.Properties[i].AttributeProvider is FieldInfo) ||
					((FieldInfo)info.Properties[i].AttributeProvider).IsDefined(typeof(NonSerializedAttribute)))
				{
					info.Properties.RemoveAt(i);
				}
			}
			for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.GetCustomAttribute<SerializeFieldAttribute>() == null) continue;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					FieldInfo field = f;
					p.Get = obj => field.GetValue(obj);
					p.Set = (obj, val) => field.SetValue(obj, val);
					info.Properties.Add(p);
				}
			}
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json)) return default(T);
			return JsonSerializer.Deserialize<T>(json, s_Compact);
		}

		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return string.Empty;
			return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_Pretty : s_Compact);
		}
	}
}
