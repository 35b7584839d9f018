// Stand-in for Unity's Debug: log messages go to EngineHost.Log and Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Str(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			EngineHost.Write(Str(message), "", LogType.Log);
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			EngineHost.Write(Str(message), "", LogType.Warning);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			LogWarning(string.Format(format, args));
		}

		public static void LogError(object message)
		{
			EngineHost.Write(Str(message), Environment.StackTrace, LogType.Error);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			LogError(string.Format(format, args));
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		public static void LogException(Exception exception)
		{
			EngineHost.Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}
	}
}
