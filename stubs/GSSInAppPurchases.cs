// Stand-in for the in-app purchase store: it always answers unpaid (PurchaseFailed). Nothing here
// makes a purchase succeed.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseFailed(string id);
}

public class GSSInAppPurchases
{
	public class SKU
	{
		public string ID;
	}

	public static GSSInAppPurchases instance = new GSSInAppPurchases();

	/// <summary>0 removes ads, 1 unlocks all levels.</summary>
	public SKU[] SKUS = { new SKU { ID = "remove_ads" }, new SKU { ID = "unlock_all_levels" } };

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log("Purchase " + id + ": not paid");
		listener.PurchaseFailed(id);
	}
}
