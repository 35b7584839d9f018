using UnityEngine;

/// <summary>
/// The lobby's effect for a resource gain: shows the effect object of MainTopBarType type.
/// </summary>
public class UIGetResourceEffect : MonoBehaviour
{
	public GameObject[] m_Effect;

	public void SetEffect(int type)
	{
		for (int i = 0; i < m_Effect.Length; ++i)
		{
			m_Effect[i].SetActive(false);
			if (i == type)
				m_Effect[i].SetActive(true);
		}
	}
}
