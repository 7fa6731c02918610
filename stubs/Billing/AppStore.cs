// Stands in for the app store's billing service (Google Play billing), which cannot be had here.
// Every query and every purchase answers "not bought": nothing is ever paid for. Only a test's own
// call to MarkBought marks a product bought (for the life of the process, as an owned purchase
// stays owned across restarts of the app); Reset forgets every such mark.
using System.Collections.Concurrent;

namespace Billing
{
	/// <summary>
	/// The billing service: which products the user owns.
	/// </summary>
	public static class AppStore
	{
		static readonly ConcurrentDictionary<string, bool> _Bought = new ConcurrentDictionary<string, bool>();

		/// <summary>
		/// Whether the user owns the product. A purchase asked for through the app gets this same
		/// answer: no payment is ever taken here.
		/// </summary>
		public static bool IsBought(string productId)
		{
			return productId != null && _Bought.ContainsKey(productId);
		}

		/// <summary>
		/// For tests only: the user owns the product from now on.
		/// </summary>
		public static void MarkBought(string productId)
		{
			_Bought[productId] = true;
		}

		/// <summary>
		/// For tests only: the user owns nothing again.
		/// </summary>
		public static void Reset()
		{
			_Bought.Clear();
		}
	}
}
