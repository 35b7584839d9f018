/*
 * Shows two account summaries side by side, a current one and an other one, each as a multi-line
 * text label, a platform label with sprite, and a grade texture. SetData is the entry point. It
 * stores both UserSumup values, builds each text block from localized format strings, and asks the
 * UIPanel_Setting panel for two platform type values to style the platform labels. The two buttons
 * hand the choice back to UIPanel_Setting: OnButton_Current calls SetOtherLogOut and
 * OnButton_Other calls SetCurrentLogOut.
 */
using UnityEngine;
using System;
using System.Text;

public class UIPanel_Account : UI_Panel
{
	/// <summary>
	/// Widgets for the current account, filled by SetData and by the Setting panel callback inside
	/// it.
	/// </summary>
	public UILabel m_Label_Platform_Current;
	public UITexture m_Texture_Grade_Current;
	public UILabel m_Label_Current;
	public UISprite m_Sprite_Current;

	/// <summary>
	/// Widgets for the other account, filled the same way as the current set.
	/// </summary>
	public UILabel m_Label_Platform_Other;
	public UITexture m_Texture_Grade_Other;
	public UILabel m_Label_Other;
	public UISprite m_Sprite_Other;

	/// <summary>
	/// 계정 상태 갱신 플래그
	/// </summary>
	private bool m_isInvalidateState;
	/// <summary>
	/// Summaries kept from the last SetData call; SetData is the only place that assigns them.
	/// </summary>
	private UserSumup m_CurrentInfo;
	private UserSumup m_OtherInfo;
	/// <summary>
	/// Saved by SetData exactly as passed, alongside the two summaries.
	/// </summary>
	private int m_TrySocialStatus;

	/// <summary>
	/// Registers the panel with UI and enables fading with the two given durations.
	/// </summary>
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	/// <summary>
	/// Raises the flag every time, but rebuilds only while the panel is visible, so a hidden panel
	/// keeps the flag raised.
	/// </summary>
	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;

		if (IsVisible() == true)
		{
			RefreshSetting();
		}
	}

	/// <summary>
	/// Resets the flag and then requests invalidation on each enable.
	/// </summary>
	void OnEnable()
	{
		m_isInvalidateState = false;
		Invalidate();
	}

	private void RefreshSetting()
	{

	}

	/// <summary>
	/// Both current and other must be non-null, because their fields are read without checks. The
	/// localized text for each id serves as the format string, and its placeholder receives the
	/// field value.
	/// </summary>
	public void SetData(UserSumup current, UserSumup other, int trySocialStatus)
	{
		m_CurrentInfo = current;
		m_OtherInfo = other;
		m_TrySocialStatus = trySocialStatus;

		StringBuilder Temp = new StringBuilder();
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20101) + "\n",
				current.nn));
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20102) + "\n",
				current.gc));
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20103) + "\n",
				current.hd));
		// la is treated as seconds since the Unix epoch in UTC, then shifted by a fixed nine hours
		// rather than the device zone. For example, la = 86400 gives 1970-01-02 09:00:00.
		DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(current.la).AddHours(9);
		// The parts are not zero-padded, so 2021-03-05 09:07:03 prints as "2021.3.5 9:7:3".
		string dateTimeConvert = string.Format("{0}.{1}.{2} {3}:{4}:{5}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20105) + "\n",
				dateTimeConvert));

		m_Label_Current.text = Temp.ToString();

		// The delegate receives the Setting panel and reads two platform ints from it.
		// m_CurrnetPlatformType styles the current widgets and m_CheckPlatformType styles the
		// other widgets. The null check skips all styling when no panel is passed.
		UI.SetVisiblePanel<UIPanel_Setting>(true, delegate (UIPanel_Setting panel)
		{
			if(panel != null)
			{
				int platform = panel.m_CurrnetPlatformType;
				int check = panel.m_CheckPlatformType;
				
				// Branches are tested in order. A value that matches none of the tested types
				// falls through to the final else and gets the guest text, sprite and grey colour.
				if (platform.Equals((int)ePLATFORM_TYPE.FACEBOOK))
				{
					m_Label_Platform_Current.text = LocalizationManager.Instance.GetTextValue(871);
					m_Sprite_Current.spriteName = "Social_facebook";
					m_Label_Platform_Current.color = new Color32(68, 93, 162, 255);
				}
				else if (platform.Equals((int)ePLATFORM_TYPE.GOOGLE))
				{
					m_Label_Platform_Current.text = LocalizationManager.Instance.GetTextValue(872);
					m_Sprite_Current.spriteName = "Social_google";
					m_Label_Platform_Current.color = new Color32(106, 161, 60, 255);
				}
				else if (platform.Equals((int)ePLATFORM_TYPE.GOOGLE))
				{
					m_Label_Platform_Current.text = LocalizationManager.Instance.GetTextValue(874);
					m_Sprite_Current.spriteName = "Social_Gamecenter";
					m_Label_Platform_Current.color = new Color32(255, 255, 255, 255);
				}
				else
				{
					m_Label_Platform_Current.text = LocalizationManager.Instance.GetTextValue(873);
					m_Sprite_Current.spriteName = "Social_Guest";
					m_Label_Platform_Current.color = new Color32(188, 188, 188, 255);
				}

				// The same mapping as above, applied to the second platform value and the
				// other-side widgets.
				if (check.Equals((int)ePLATFORM_TYPE.FACEBOOK))
				{
					m_Label_Platform_Other.text = LocalizationManager.Instance.GetTextValue(871);
					m_Sprite_Other.spriteName = "Social_facebook";
					m_Label_Platform_Other.color = new Color32(68, 93, 162, 255);
				}
				else if (check.Equals((int)ePLATFORM_TYPE.GOOGLE))
				{
					m_Label_Platform_Other.text = LocalizationManager.Instance.GetTextValue(872);
					m_Sprite_Other.spriteName = "Social_google";
					m_Label_Platform_Other.color = new Color32(106, 161, 60, 255);
				}
				else if (check.Equals((int)ePLATFORM_TYPE.GOOGLE))
				{
					m_Label_Platform_Other.text = LocalizationManager.Instance.GetTextValue(874);
					m_Sprite_Other.spriteName = "Social_Gamecenter";
					m_Label_Platform_Other.color = new Color32(255, 255, 255, 255);
				}
				else
				{
					m_Label_Platform_Other.text = LocalizationManager.Instance.GetTextValue(873);
					m_Sprite_Other.spriteName = "Social_Guest";
					m_Label_Platform_Other.color = new Color32(188, 188, 188, 255);
				}
			}
		});

		// The loader is chosen by m_UseAssetBundle. The bundle path assigns the texture in a
		// callback, so it can arrive after SetData returns. The Resources path assigns at once,
		// and the texture is null if nothing loads at that path or the asset is not a Texture.
		// With gd = 2 the name is Challenge_Class_3.
		if (ResourceManager.Get().m_UseAssetBundle)
		{
			string assetName = string.Format("Challenge_Class_{0}", current.gd + 1);
			AssetBundleManager.LoadTexture(assetName, delegate (Texture tex)
			{
				m_Texture_Grade_Current.mainTexture = tex;
			});
		}
		else
		{
			string assetName = string.Format("Texture/Texture/Challenge_Class_{0}", current.gd + 1);
			Texture tex = Resources.Load(assetName) as Texture;
			m_Texture_Grade_Current.mainTexture = tex;
		}

		// Temp is replaced rather than cleared, so the other block starts empty and repeats the
		// current block's steps with other's fields.
		Temp = new StringBuilder();
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20101) + "\n",
				other.nn));
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20102) + "\n",
				other.gc));
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20103) + "\n",
				other.hd));
		DateTime dtother = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(other.la).AddHours(9);
		dateTimeConvert = string.Format("{0}.{1}.{2} {3}:{4}:{5}", dtother.Year, dtother.Month, dtother.Day, dtother.Hour, dtother.Minute, dtother.Second);
		Temp.Append(string.Format(LocalizationManager.Instance.GetTextValue(20105) + "\n",
				dateTimeConvert));

		m_Label_Other.text = Temp.ToString();

		if (ResourceManager.Get().m_UseAssetBundle)
		{
			string assetName = string.Format("Challenge_Class_{0}", other.gd + 1);
			AssetBundleManager.LoadTexture(assetName, delegate (Texture tex)
			{
				m_Texture_Grade_Other.mainTexture = tex;
			});
		}
		else
		{
			string assetName = string.Format("Texture/Texture/Challenge_Class_{0}", other.gd + 1);
			Texture tex = Resources.Load(assetName) as Texture;
			m_Texture_Grade_Other.mainTexture = tex;
		}
	}

	/// <summary>
	/// Acts only when the callback gets a non-null panel: it calls SetOtherLogOut and then hides
	/// this panel.
	/// </summary>
	public void OnButton_Current()
	{
		UI.SetVisiblePanel<UIPanel_Setting>(true, delegate (UIPanel_Setting panel) {
			if (panel != null)
			{
				panel.SetOtherLogOut();
				SetVisible(false);
			}
		});
	}

	/// <summary>
	/// Unlike OnButton_Current, this calls SetCurrentLogOut and leaves this panel visible.
	/// </summary>
	public void OnButton_Other()
	{
		UI.SetVisiblePanel<UIPanel_Setting>(true, delegate (UIPanel_Setting panel) {
			if (panel != null)
			{
				panel.SetCurrentLogOut();
			}
		});
	}
}
