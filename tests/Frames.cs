using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// Runs engine frames until a condition holds (file and HTTP reads finish on other threads).
static class Frames
{
	/// A fresh world with SceneInit's managers up.
	public static void Boot()
	{
		EngineHost.Init();
		SceneManager.LoadScene("SceneInit");
		EngineHost.Tick(0f);
	}

	public static bool Until(Func<bool> done, float maxSeconds = 10f)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(maxSeconds);
		while (!done())
		{
			if (DateTime.UtcNow > end)
				return false;
			EngineHost.Tick(1f / 30f);
			Thread.Sleep(1);
		}
		return true;
	}
}
