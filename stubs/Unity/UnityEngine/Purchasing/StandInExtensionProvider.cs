// Stand-in for Unity IAP's extension provider: only the Apple extension, whose restore finds nothing.
using System;

namespace UnityEngine.Purchasing
{
	internal class StandInExtensionProvider : IExtensionProvider, IAppleExtensions
	{
		public T GetExtension<T>()
		{
			return this is T ? (T)(object)this : default(T);
		}

		/// <summary>The restore completes with nothing to deliver.</summary>
		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) callback(true);
		}
	}
}
