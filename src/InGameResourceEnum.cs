using System.Collections.Generic;

/// <summary>
/// Base of the resource tables of the battle (effects, units, map objects): numeric id to the
/// Resources path of the prefab.
/// </summary>
public class InGameResourceEnum
{
	public Dictionary<int, string> m_ResourceInfo = new Dictionary<int, string>();

	public virtual bool GetFileName(int UID, out string strName)
	{
		return m_ResourceInfo.TryGetValue(UID, out strName);
	}
}
