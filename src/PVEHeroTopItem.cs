using UnityEngine;

/// <summary>
/// Hero slot at the top of the PVE battle screen. It carries the hero button (PVEButtonHeroItem on
/// the same object), which shows the hero and its cooldown and spawns it on click.
/// </summary>
public class PVEHeroTopItem : MonoBehaviour
{
	PVEButtonHeroItem m_HeroButton;

	void Awake()
	{
		m_HeroButton = GetComponent<PVEButtonHeroItem>();
	}

	public void SetData(HeroManageSystem.HeroInfo heroInfo, int index)
	{
		if (m_HeroButton == null)
			m_HeroButton = GetComponent<PVEButtonHeroItem>();
		if (m_HeroButton != null)
			m_HeroButton.SetData(heroInfo, index);
	}
}
