using UnityEngine;

/// <summary>
/// Base of every screen. UI keeps one of each panel type; a panel registers itself in OnAwake
/// (UI.AddPanel(this)). Invalidate() marks the panel dirty and the next frame runs OnInvalidate;
/// OnUpdate runs every frame while the panel is shown.
/// </summary>
public class UI_Panel : MonoBehaviour
{
	/// <summary>
	/// Account platform codes, as UIPanel_Setting stores them (guest 0, Facebook 10, Google 20,
	/// Game Center 30).
	/// </summary>
	public enum ePLATFORM_TYPE
	{
		GUEST = 0,
		FACEBOOK = 10,
		GOOGLE = 20,
		GAMECENTER = 30,
	}

	private bool m_Invalidate = false;
	private float m_FadeInDelay = 0f;
	private float m_FadeOutDelay = 0f;

	protected void Awake()
	{
		OnAwake();
	}

	protected void Update()
	{
		if (m_Invalidate)
		{
			m_Invalidate = false;
			OnInvalidate();
		}
		OnUpdate();
	}

	protected virtual void OnAwake()
	{
		UI.AddPanel(this);
	}

	protected virtual void OnInvalidate()
	{
	}

	protected virtual void OnUpdate()
	{
	}

	protected void OnDestroy()
	{
		OnEnd();
	}

	/// <summary>
	/// The panel ends with its scene.
	/// </summary>
	protected virtual void OnEnd()
	{
	}

	public virtual void OnButtonClose()
	{
		SetVisible(false);
	}

	/// <summary>
	/// Fade times of showing and hiding. Headless, a panel shows and hides at once; the times are
	/// kept.
	/// </summary>
	public void EnableFade(float inDelay, float outDelay = 0f)
	{
		m_FadeInDelay = inDelay;
		m_FadeOutDelay = outDelay;
	}

	public void SetVisible(bool visible)
	{
		if (gameObject.activeSelf != visible)
			gameObject.SetActive(visible);
	}

	public bool IsVisible()
	{
		return gameObject.activeSelf;
	}

	public void Invalidate()
	{
		m_Invalidate = true;
	}
}
