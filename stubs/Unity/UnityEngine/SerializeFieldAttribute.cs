// Stand-in for Unity's SerializeFieldAttribute: marks a non-public field as serialized (set by layouts, copied by Instantiate).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeFieldAttribute : Attribute
	{
	}
}
