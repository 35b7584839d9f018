// Stand-in for Unity IAP's IAppleExtensions: the App Store restore call.
using System;

namespace UnityEngine.Purchasing
{
	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}
}
