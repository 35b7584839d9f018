using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and effect sounds. Headless nothing is heard: the manager keeps what plays (the music,
/// the last effect, the looping effects) at the volumes of OptionManager (0 = off).
/// </summary>
public class SoundManager : MonoBehaviour
{
	public class PlayInfo
	{
		public ZALRANEXEffectType m_Type;
		public float m_Volume;
		public bool m_Loop;
	}

	private static SoundManager m_Instance = null;

	public SSGBGMType m_CurrentBGM = SSGBGMType.None;
	public float m_BGMVolume = 0f;
	public bool m_BGMLoop = false;

	public PlayInfo m_LastEffect = null;
	public List<PlayInfo> m_ListLoopEffect = new List<PlayInfo>();

	private Dictionary<string, string> m_CachedAudioClips = new Dictionary<string, string>();

	public static SoundManager Get()
	{
		if (m_Instance == null)
		{
			GameObject obj = new GameObject("SoundManager");
			DontDestroyOnLoad(obj);
			m_Instance = obj.AddComponent<SoundManager>();
		}
		return m_Instance;
	}

	private void Awake()
	{
		m_Instance = this;
	}

	private void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}

	private string GetClip(string name)
	{
		string clip;
		if (!m_CachedAudioClips.TryGetValue(name, out clip))
		{
			clip = "Sound/" + name;
			m_CachedAudioClips[name] = clip;
		}
		return clip;
	}

	public void PlayEffect(ZALRANEXEffectType type, bool loop = false)
	{
		PlayEffect(type, 1f, loop);
	}

	public void PlayEffect(ZALRANEXEffectType type, float volume, bool loop)
	{
		float effectVolume = OptionManager.Effect_Volume * volume;
		if (effectVolume <= 0f || type == ZALRANEXEffectType.None)
			return;

		GetClip(type.ToString());
		PlayInfo info = new PlayInfo();
		info.m_Type = type;
		info.m_Volume = effectVolume;
		info.m_Loop = loop;
		m_LastEffect = info;
		if (loop)
			m_ListLoopEffect.Add(info);
	}

	public void AllStopEffectLoop()
	{
		m_ListLoopEffect.Clear();
	}

	/// <summary>
	/// Plays music type; with the music volume at 0 nothing plays. fade: headless the change is at once.
	/// </summary>
	public void PlayBGM(SSGBGMType type, bool loop = true, bool fade = false)
	{
		float volume = OptionManager.BGM_Volume;
		if (volume <= 0f)
		{
			StopBGM();
			return;
		}
		GetClip(type.ToString());
		m_CurrentBGM = type;
		m_BGMVolume = volume;
		m_BGMLoop = loop;
	}

	public void StopBGM()
	{
		m_CurrentBGM = SSGBGMType.None;
		m_BGMVolume = 0f;
	}

	public void ClearCachedAudioClips()
	{
		m_CachedAudioClips.Clear();
	}
}
