// Stand-in for the game server's reply writer: turns the game's Recv_* structs into the JSON the client reads.
using System;
using System.Collections;
using System.Reflection;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Writes a reply by the public fields of its type, as the client's LitJson reads them back: a null
	/// list is sent as [], a null string as "", an enum as its number, a null class as a blank instance.
	/// </summary>
	public static class Reply
	{
		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>The "sys" block of every reply: server time and the sequence number the request carried.</summary>
		public static RecvSystemInfo Sys(int seq)
		{
			return new RecvSystemInfo { st = (int)Now(), at = 0, sq = seq };
		}

		/// <summary>A refused request: rs is Error, error.c the code and error.m the reason.</summary>
		public static Recv_Error Error(int seq, int code, string message)
		{
			return new Recv_Error
			{
				rs = ResultCode.Error,
				sys = Sys(seq),
				error = new Recv_ErrorCode { c = code.ToString(), m = message, d = string.Empty },
			};
		}

		/// <summary>"Unchanged" for every resource of a User_Property (the client skips negative values).</summary>
		public static User_Property Unchanged()
		{
			return new User_Property { gold = -1, elx = -1, dia = -1, hnr = -1, ess = -1 };
		}

		public static string ToJson(object value)
		{
			return ToData(value).ToJson();
		}

		public static JsonData ToData(object value)
		{
			if (value is JsonData data)
				return data;
			return ToData(value, value != null ? value.GetType() : typeof(object));
		}

		static JsonData ToData(object value, Type type)
		{
			if (value is JsonData data)
				return data;
			if (type == typeof(string))
				return new JsonData((string)value ?? string.Empty);
			if (type.IsEnum)
				return new JsonData(Convert.ToInt32(value));
			if (type == typeof(bool))
				return new JsonData((bool)value);
			if (type == typeof(int) || type == typeof(short) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(ushort))
				return new JsonData(Convert.ToInt32(value));
			if (type == typeof(long) || type == typeof(uint) || type == typeof(ulong))
				return new JsonData(Convert.ToInt64(value));
			if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
				return new JsonData(Convert.ToDouble(value));

			if (typeof(IList).IsAssignableFrom(type))
			{
				JsonData array = new JsonData();
				array.SetJsonType(JsonType.Array);
				Type item = type.IsArray ? type.GetElementType() : (type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object));
				if (value != null)
				{
					foreach (object o in (IList)value)
						array.Add(ToData(o, o != null && item == typeof(object) ? o.GetType() : item));
				}
				return array;
			}

			if (value == null)
			{
				if (type == typeof(object) || type.GetConstructor(Type.EmptyTypes) == null)
					return null;
				value = Activator.CreateInstance(type);
			}

			JsonData obj = new JsonData();
			obj.SetJsonType(JsonType.Object);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				obj[field.Name] = ToData(field.GetValue(value), field.FieldType);
			return obj;
		}
	}
}
