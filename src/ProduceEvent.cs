using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one lobby cutscene (on its UI_Produce prefab): shows its steps one after another, each
/// for its duration, then runs onProduceFinish.
/// </summary>
public class ProduceEvent : MonoBehaviour
{
	public EventDelegate onProduceFinish;

	List<ProduceData> m_Steps = new List<ProduceData>();

	/// <summary>Takes the steps of this cutscene, played in _dataID order.</summary>
	public void InitProduceInfo(Dictionary<int, ProduceData> produceData)
	{
		m_Steps.Clear();
		if (produceData != null)
		{
			m_Steps.AddRange(produceData.Values);
		}
		m_Steps.Sort((a, b) => a._dataID.CompareTo(b._dataID));
	}

	public void PlayProduce()
	{
		StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		for (int i = 0; i < m_Steps.Count; i++)
		{
			yield return new WaitForSeconds((float)m_Steps[i]._duration);
		}
		yield return null;

		if (onProduceFinish != null)
		{
			onProduceFinish.Execute();
		}
	}
}
