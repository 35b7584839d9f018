using UnityEngine;

/// <summary>
/// Text of the PVE loading screen about one hero: its name and description.
/// </summary>
public class LoadingSceneDescription : MonoBehaviour
{
	public UILabel m_Label_Name;
	public UILabel m_Label_Desc;

	public void SetCharacterText(long heroCode)
	{
		LanguageString heroString = LocalizationManager.Instance.GetTextAllValue(heroCode, LanguageDefine.Type.Hero);
		m_Label_Name.text = heroString.name;
		m_Label_Desc.text = heroString.desc;
	}
}
