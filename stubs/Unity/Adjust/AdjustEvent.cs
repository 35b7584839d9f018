// Stand-in for the Adjust SDK's AdjustEvent: keeps its token, revenue and callback parameters.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
			callbackParameters = new Dictionary<string, string>();
		}

		public string eventToken { get; private set; }
		public double? revenue { get; private set; }
		public string currency { get; private set; }
		public Dictionary<string, string> callbackParameters { get; private set; }

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}

		public void addCallbackParameter(string key, string value)
		{
			callbackParameters[key] = value;
		}
	}
}
