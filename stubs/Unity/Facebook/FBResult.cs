// Stand-in for the Facebook SDK's result objects (login and Graph results).
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	internal class FBResult : ILoginResult, IGraphResult
	{
		internal FBResult(string error, bool cancelled, AccessToken accessToken)
		{
			Error = error;
			Cancelled = cancelled;
			AccessToken = accessToken;
			ResultDictionary = new Dictionary<string, object>();
		}

		public string Error { get; private set; }
		public bool Cancelled { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public AccessToken AccessToken { get; private set; }
		public Texture2D Texture { get { return null; } }
	}
}
