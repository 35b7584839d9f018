// Stand-in for the Adjust SDK's AdjustConfig: keeps the settings it is given.
using System;

namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		public string appToken { get; private set; }
		public AdjustEnvironment environment { get; private set; }
		public AdjustLogLevel logLevel { get; private set; } = AdjustLogLevel.Info;
		public Action<string> logDelegate { get; private set; }

		public void setLogLevel(AdjustLogLevel logLevel)
		{
			this.logLevel = logLevel;
		}

		public void setLogDelegate(Action<string> logDelegate)
		{
			this.logDelegate = logDelegate;
		}
	}
}
