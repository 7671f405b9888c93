// Stand-in for the app store's billing service, not the real store: nothing is charged. It answers
// unpaid unless Paid is set, and only a test's own code sets Paid.
using System;

namespace Store
{
	public static class AppStore
	{
		public static bool Paid;

		public static void Buy(string productId, Action onSuccess, Action<string> onFailure)
		{
			Console.WriteLine("Store: purchase of " + productId + (Paid ? " paid" : " not paid"));
			if (Paid)
				onSuccess();
			else
				onFailure("The purchase of " + productId + " was not paid");
		}
	}
}
