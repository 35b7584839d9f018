// Stand-in for Unity's ParticleSystem: keeps its play state and lifetime; no particles are drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		/// <summary>Seconds one play lasts before the system stops being alive, unless it loops.</summary>
		public float duration = 1f;
		public bool loop = false;

		bool m_Playing;
		bool m_Paused;
		float m_Elapsed;
		float m_LastTime;

		public bool isPlaying { get { Advance(); return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { Advance(); return !m_Playing; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				if (!ps.m_Paused) ps.m_Elapsed = 0f;
				ps.m_Playing = true;
				ps.m_Paused = false;
				ps.m_LastTime = Time.time;
			}
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				ps.m_Playing = false;
				ps.m_Paused = false;
				ps.m_Elapsed = 0f;
			}
		}

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				ps.Advance();
				if (ps.m_Playing) ps.m_Paused = true;
			}
		}

		/// <summary>True while this system (or, with withChildren, any system below it) is still playing or paused.</summary>
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in Targets(withChildren))
			{
				ps.Advance();
				if (ps.m_Playing) return true;
			}
			return false;
		}

		ParticleSystem[] Targets(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		// Counts game time while playing and not paused; a non-looping system stops after duration.
		void Advance()
		{
			float now = Time.time;
			if (m_Playing && !m_Paused)
			{
				m_Elapsed += now - m_LastTime;
				if (!loop && m_Elapsed >= duration) m_Playing = false;
			}
			m_LastTime = now;
		}
	}
}
