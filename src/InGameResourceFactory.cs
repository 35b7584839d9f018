using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of battle objects by resource id: CreateResource takes a pooled copy or instantiates the
/// prefab (a Resources path from AddResourcePrefab or from the resource enum); ReturnToPoolGameObject
/// hides it and keeps it for the next request.
/// </summary>
public class InGameResourceFactory
{
	readonly GameObject m_objParent;
	readonly InGameResourceEnum m_ResourceEnum;
	Dictionary<int, string> m_dicPath = new Dictionary<int, string>();
	Dictionary<int, GameObject> m_dicPrefab = new Dictionary<int, GameObject>();
	Dictionary<int, Queue<GameObject>> m_dicPool = new Dictionary<int, Queue<GameObject>>();

	public InGameResourceFactory()
	{
	}

	public InGameResourceFactory(GameObject objParent, InGameResourceEnum resourceEnum)
	{
		m_objParent = objParent;
		m_ResourceEnum = resourceEnum;
	}

	public void AddResourcePrefab(int nID, string strPath)
	{
		m_dicPath[nID] = strPath;
		m_dicPrefab.Remove(nID);
	}

	GameObject GetPrefab(int nID)
	{
		GameObject prefab;
		if (m_dicPrefab.TryGetValue(nID, out prefab) && prefab != null)
			return prefab;

		string strPath;
		if (!m_dicPath.TryGetValue(nID, out strPath))
		{
			if (m_ResourceEnum == null || !m_ResourceEnum.GetFileName(nID, out strPath))
				strPath = null;
		}
		prefab = strPath != null ? Resources.Load<GameObject>(strPath) : null;
		m_dicPrefab[nID] = prefab;
		return prefab;
	}

	/// <summary>A copy of the resource, active unless bActive is false.</summary>
	public GameObject CreateResource(int nID, bool bActive = true)
	{
		GameObject obj = null;
		Queue<GameObject> pool;
		if (m_dicPool.TryGetValue(nID, out pool))
		{
			while (pool.Count > 0 && obj == null)
				obj = pool.Dequeue();
		}

		if (obj == null)
		{
			GameObject prefab = GetPrefab(nID);
			obj = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject("Resource_" + nID);
			if (m_objParent != null)
				obj.transform.parent = m_objParent.transform;
		}

		InGameResourceFactoryItem item = obj.GetComponent<InGameResourceFactoryItem>();
		if (item != null)
		{
			item.nResourceID = nID;
			item.factoryOwner = this;
		}
		obj.SetActive(bActive);
		return obj;
	}

	public void ReturnToPoolGameObject(InGameResourceFactoryItem item)
	{
		if (item == null)
			return;
		item.gameObject.SetActive(false);
		Queue<GameObject> pool;
		if (!m_dicPool.TryGetValue(item.nResourceID, out pool))
		{
			pool = new Queue<GameObject>();
			m_dicPool.Add(item.nResourceID, pool);
		}
		if (!pool.Contains(item.gameObject))
			pool.Enqueue(item.gameObject);
	}
}
