using System.Reflection;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	// A real-money ruby bought from a shop tile goes to the billing stand-in, which answers unpaid:
	// no receipt is sent to the server (no BuyCash request, so no BuyCash answer reaches the game),
	// nothing is owned in the store and the player's rubies stay as they were.
	[Fact]
	public void ShopPurchaseStaysUnpaidAndSendsNoBuyCash()
	{
		Game.Start();

		int savedAccountID = SPlayerPrefs.GetInt("acctid");
		ShopData ruby = new ShopData();
		ruby.ID = 990001;
		ruby.MarketID = "test.ruby.unpaid";
		ruby.PriceT = EnumDefine.ShopPriceT.MONEY;
		GameObject tile = new GameObject("Shop_UnitUI_Test");
		try
		{
			// With an account, HttpSendHelper really sends purchase requests.
			SPlayerPrefs.SetInt("acctid", 1);
			FileManager.GetShopDataList().Add(ruby);
			IABManager.Instance.Init();
			Assert.True(IABManager.IsInitBilling());

			int rubyBefore = PlayerDataManager.GetRuby();
			NetworkCheckManager.PacketCmd = 0;

			// What the shop tile does once the player confirms the purchase popup.
			Shop_UnitUI shop = (Shop_UnitUI)EngineHost.AddComponent(tile, "Shop_UnitUI");
			typeof(Shop_UnitUI).GetField("m_ShopData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shop, ruby);
			typeof(Shop_UnitUI).GetMethod("InAppBuyRuby", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shop, null);

			Assert.NotEqual((int)ServerDefine.HttpCmdProtocol.HTTP_CMD_BUY_CASH, NetworkCheckManager.PacketCmd);
			Assert.Equal(0, NetworkCheckManager.PacketCmd);
			Assert.DoesNotContain(BillingStore.GetOwnedPurchases(), p => p.productId == ruby.MarketID);
			Assert.Equal(rubyBefore, PlayerDataManager.GetRuby());
		}
		finally
		{
			Object.DestroyImmediate(tile);
			FileManager.GetShopDataList().Remove(ruby);
			SPlayerPrefs.SetInt("acctid", savedAccountID);
		}
	}
}
