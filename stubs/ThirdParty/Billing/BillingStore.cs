// Stands in for the phone's in-app billing service (the app store's purchase sheet and its list of
// owned purchases). Every purchase is answered unpaid: no money moves and no receipt is issued.
// Only a test may settle a purchase as paid (SetPaidByTest); a paid purchase stays owned until it is
// consumed.
using System.Collections.Generic;

public class BillingPurchase
{
	public string productId;
	public string originalJson;
	public string signature;
}

public static class BillingStore
{
	static readonly HashSet<string> s_PaidByTest = new HashSet<string>();
	static readonly List<BillingPurchase> s_Owned = new List<BillingPurchase>();
	static int s_OrderCount = 0;

	// The service answers: purchases can be asked for (and are answered unpaid).
	public static bool IsAvailable
	{
		get { return true; }
	}

	// The paid purchase, or null when it is not paid (always, unless a test settled this product).
	public static BillingPurchase Purchase(string productId)
	{
		if (string.IsNullOrEmpty(productId) || !s_PaidByTest.Remove(productId))
			return null;

		++s_OrderCount;
		BillingPurchase purchase = new BillingPurchase();
		purchase.productId = productId;
		purchase.originalJson = "{\"orderId\":\"TEST." + s_OrderCount + "\",\"productId\":\"" + productId + "\"}";
		purchase.signature = "TEST-SIGNATURE-" + s_OrderCount;
		s_Owned.Add(purchase);
		return purchase;
	}

	// Paid purchases not consumed yet.
	public static List<BillingPurchase> GetOwnedPurchases()
	{
		return new List<BillingPurchase>(s_Owned);
	}

	public static void Consume(string productId)
	{
		int index = s_Owned.FindIndex(p => p.productId == productId);
		if (index >= 0)
			s_Owned.RemoveAt(index);
	}

	// For tests only: the next purchase of this product is answered paid.
	public static void SetPaidByTest(string productId)
	{
		s_PaidByTest.Add(productId);
	}
}
