// Stand-in for Unity Ads' ShowOptions: the callback that receives the ad's outcome.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
