// Jobs 24-28 (shop and gacha, inventory and item growth, skills, costumes, pets) through the game's
// own code: the lobby's button method -> the screen -> HttpSendHelper -> the server stand-in -> the
// WaitFor_ handler -> the screen and PlayerDataManager, in the host's lobby scene.
using System;
using GameServer;
using UnityEngine;
using Xunit;

public class Job24To28Tests
{
	// A new guest account logged in (Game.LogIn), in the lobby scene of the host.
	static Account LogInToLobby()
	{
		int acctid = Game.LogIn();
		// What the patch scene does besides Init_BundleUI (Game.Start does not do it yet).
		if (UIManager.LoadOriginalPrefab(UIManager.ResPFT.PF_Inven_Item) == null)
			UIManager.LoadGeneralPrefabRes();
		Game.LoadScene("03_LobbyScene");
		Game.RunUntil(() => false, 0.1f);
		lock (Program.Sync)
		{
			return Program.Store.FindById(acctid);
		}
	}

	// Logs the account in again, as the title screen does, so the game reads what the test gave
	// the account on the server (rubies, items); returns once the login list chain is done.
	static void LogInAgain(Account account)
	{
		// The chain's last reply (WaitFor_PostBoxList) rebuilds the mail list, which drops this mark
		// (a mail that does not run out while the lobby counts its time down).
		MailBoxUI.MailUnitInfo mark = new MailBoxUI.MailUnitInfo();
		mark.remainSec = int.MaxValue;
		MailBoxUI.GetMailList().Add(mark);
		HttpSendHelper.Instance.SendMsg_Login(account.Id, string.Empty, EnumDefine.JobT.None, string.Empty);
		Assert.True(Game.RunUntil(() => !MailBoxUI.GetMailList().Contains(mark), 10f));
	}

	static LobbyScene Lobby
	{
		get { return EngineHost.Find("_LobbyScene").GetComponent<LobbyScene>(); }
	}

	// What the player does on the shared OK / Cancel question popup.
	static void ConfirmPopup()
	{
		Assert.True(Game.RunUntil(() => UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).activeInHierarchy, 1f));
		Assert.True(EngineHost.Click(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).name + "/Btn_OK"));
	}

	// Job 26: the skill screen opens on the active hero's first skill; learning it for gold asks,
	// then LearnSkill's reply sets the skill's level and the gold the server has left.
	[Fact]
	public void SkillLearnedForGoldRaisesItsLevel()
	{
		Account account = LogInToLobby();
		Lobby.PushSkillUpgradeBtn();
		Game.RunUntil(() => false, 0.1f);

		Assert.True(EngineHost.Click("PF_SkillUpgradeUI/05_Anchor(Center)/Btn_LearnByGold"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetHeroSkillInfo(EnumDefine.JobT.WR, 10001).m_Lv == 1));
		// SkillBaseData 10001 costs 100 gold.
		Assert.Equal(900, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Assert.Equal(900, account.Gold);
		}
	}

	// Job 24: a pet drawn for rubies in the gacha screen: the pet tab's tile opens the draw popup,
	// whose one-pet offer asks and buys (Shop); the reply takes the rubies and gives the pet of the
	// shop row (ShopData 6001: 100 rubies, ItemData 5001).
	[Fact]
	public void PetDrawnInGachaCostsRubiesAndGivesThePet()
	{
		Account account = LogInToLobby();
		lock (Program.Sync)
		{
			account.Ruby = 1000;
		}
		LogInAgain(account);
		Assert.Equal(1000, PlayerDataManager.GetRuby());

		Lobby.PushGachaBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_GachaUI/Tabs/Pet/Deactive"));
		Assert.True(EngineHost.Click("PF_GachaUI/ScrollView/Grid/Item/Btn_SimpleBuy"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_GachaUI/PopupRareGacha/m_ItemGuideObj_01/PF_Shop_Unit/Btn_Purchase"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet).Count == 1));
		Assert.Equal(5001, PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet)[0].GetId());
		Assert.Equal(900, PlayerDataManager.GetRuby());
		lock (Program.Sync)
		{
			Assert.Equal(900, account.Ruby);
			Assert.Single(account.Items, i => i.Code == 5001);
		}
	}

	// Gives the account one item of that code on the server, as a reward would, and logs in again
	// so the game lists it.
	static void GiveItem(Account account, int code)
	{
		lock (Program.Sync)
		{
			Item item = new Item();
			item.Id = account.NextItemId++;
			item.Code = code;
			item.Grade = 1;
			account.Items.Add(item);
		}
		LogInAgain(account);
	}

	// Job 25: a part salvaged from the inventory: its pop-up's salvage button asks, the salvage
	// pop-up runs its bar and sends SalvageItem; the reply takes the part out of the inventory and
	// gives magic powder (ItemData 8001), as much as the part's grade.
	[Fact]
	public void PartSalvagedFromInventoryGivesMagicPowder()
	{
		Account account = LogInToLobby();
		GiveItem(account, 1011);
		Assert.Single(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts));

		Lobby.PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		{ GameObject g = UIHelper.GetInven_GeneralInvenUI(); System.Console.WriteLine("DBG gen " + (g == null ? "null" : g.name + " active " + g.activeInHierarchy + " comps " + string.Join(",", System.Array.ConvertAll(g.GetComponents<Component>(), c => c.GetType().Name)))); }
		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_GeneralIvenUI/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Decomp"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count == 0, 5f));
		_BaseItem powder = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance).Find(i => i.GetId() == 8001);
		Assert.NotNull(powder);
		Assert.Equal(1, powder.GetStackCount());
		lock (Program.Sync)
		{
			Assert.DoesNotContain(account.Items, i => i.Code == 1011);
		}
	}
}
