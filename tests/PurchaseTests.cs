using System;
using System.Collections.Generic;
using System.Text;
using GameServer;
using LitJson;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	// A player buys rubies for real money in the lobby's general shop (its ruby tab, the
	// tile of ShopData 1001, market id ruby_100, and the purchase popup). The store stand-in answers
	// unpaid: no receipt goes to the server (no BuyCash request) and the rubies stay as they were.
	// Once the test itself settles the next purchase of that product as paid, the same buy sends its
	// receipt (BuyCash) once; the server, which cannot check a store receipt, refuses it and the
	// rubies still stay.
	[Fact]
	public void ShopPurchaseStaysUnpaidAndSendsNoBuyCash()
	{
		int acctid = Game.LogIn();
		Game.LoadScene("03_LobbyScene");
		Assert.True(Game.RunUntil(() => ObjectManagerInUI.m_Heros.Count == 3));
		int rubies = PlayerDataManager.GetRuby();

		List<int> sent = new List<int>();
		Action<string, byte[]> record = (url, body) => sent.Add((int)JsonMapper.ToObject(Encoding.UTF8.GetString(body))["cmd"]);
		EngineHost.RequestSent += record;
		try
		{
			EngineHost.Find("_LobbyScene").GetComponent<LobbyScene>().PushShopBtn();
			Assert.True(EngineHost.Click("UI Root/Camera/PF_PopUp_ShopBoxUI/Btn_NormalShop"));
			Game.RunUntil(() => false, 0.1f);
			BuyTheFirstTile();
			Game.RunUntil(() => false, 0.5f);
			Assert.DoesNotContain((int)Command.BuyCash, sent);
			Assert.Equal(rubies, PlayerDataManager.GetRuby());

			BillingStore.SetPaidByTest("ruby_100");
			BuyTheFirstTile();
			Assert.True(Game.RunUntil(() => sent.Contains((int)Command.BuyCash)));
			Game.RunUntil(() => false, 0.5f);
			Assert.Single(sent, command => command == (int)Command.BuyCash);
			Assert.Equal(rubies, PlayerDataManager.GetRuby());
			lock (Program.Sync)
			{
				Assert.Equal(rubies, Program.Store.FindById(acctid).Ruby);
			}
		}
		finally
		{
			EngineHost.RequestSent -= record;
		}
	}

	// The shop tab's first tile's buy button, and OK on the purchase question.
	static void BuyTheFirstTile()
	{
		Assert.True(EngineHost.Click("PF_ShopUI_InLobby/ScrollView/Grid/Item/Btn_Purchase"));
		GameObject question = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel);
		Assert.True(Game.RunUntil(() => question.activeInHierarchy, 1f));
		Assert.True(EngineHost.Click(question.name + "/Btn_OK"));
	}
}
