// Stand-in for Unity's RequireComponentAttribute: AddComponent first adds the required component type.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponentAttribute : Attribute
	{
		public Type m_Type0;

		public RequireComponentAttribute(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
