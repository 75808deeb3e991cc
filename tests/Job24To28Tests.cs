// Jobs 24-28 (shop and gacha, inventory and item growth, skills, costumes, pets) through the game's
// own code: the lobby's button method -> the screen -> HttpSendHelper -> the server stand-in -> the
// WaitFor_ handler -> the screen and PlayerDataManager, in the host's lobby scene.
using GameServer;
using UnityEngine;
using Xunit;

public class Job24To28Tests
{
	// The lobby's item list (Inven_InventoryUI), in its inventory panel.
	const string InventoryList = "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_GeneralIvenUI";
	const string RankUpUI = "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_RankUp";

	// What the player does on the shared OK / Cancel question popup.
	static void ConfirmPopup()
	{
		Assert.True(Game.RunUntil(() => UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).activeInHierarchy, 1f));
		Assert.True(EngineHost.Click(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).name + "/Btn_OK"));
	}

	// A new account in the lobby, given that many rubies on the server and logged in again to have them.
	static Account LogInToLobbyWithRubies(int rubies)
	{
		Account account = Game.LogInToLobby();
		lock (Program.Sync)
		{
			account.Ruby = rubies;
		}
		Game.LogInAgain(account.Id);
		return account;
	}

	// Job 26: the skill screen opens on the active hero's first skill; learning it for gold asks,
	// then LearnSkill's reply sets the skill's level and the gold the server has left.
	[Fact]
	public void SkillLearnedForGoldRaisesItsLevel()
	{
		Account account = Game.LogInToLobby();
		Game.Lobby().PushSkillUpgradeBtn();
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
		Account account = LogInToLobbyWithRubies(1000);
		Assert.Equal(1000, PlayerDataManager.GetRuby());

		Game.Lobby().PushGachaBtn();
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

		// The gacha stage's summon plays, then the pet's reveal shows it with its OK button.
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_Popup_PetSummonResultUI/Btn_OK") != null, 5f));
		GameObject result = EngineHost.Find("UI Root/Camera/PF_Popup_PetSummonResultUI");
		Assert.Equal(5001, result.GetComponent<Popup_PetSummonResultUI>().GetCurBaseItem().GetId());
		// OK closes the reveal and leaves the gacha stage.
		Assert.True(EngineHost.Click("UI Root/Camera/PF_Popup_PetSummonResultUI/Btn_OK"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_Zone_Gacha_2") == null));
	}

	// Job 24: a package of the event shop (the shop box's event shop button) bought for rubies: its
	// row's buy button asks (PF_Popup_Package) and sends ShopPackage; the server takes the rubies and
	// mails the package (ShopPackageData 1: 100 rubies, 10000 gold), and the game counts the purchase.
	[Fact]
	public void EventShopPackageBoughtForRubiesComesAsMail()
	{
		Account account = LogInToLobbyWithRubies(100);

		Game.Lobby().PushShopBtn();
		Assert.True(EngineHost.Click("UI Root/Camera/PF_PopUp_ShopBoxUI/Btn_EventShop"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_ShopEventUI_InLobby/ScrollView/Grid/Item") != null));
		Assert.True(EngineHost.Click("PF_ShopEventUI_InLobby/ScrollView/Grid/Item/Btn_Purchase"));
		Assert.True(EngineHost.Click("UI Root/Camera/PF_Popup_Package/Btn_OK"));

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetPackageBuyCount(1) == 1));
		Assert.Equal(0, PlayerDataManager.GetRuby());
		lock (Program.Sync)
		{
			Assert.Equal(0, account.Ruby);
			Assert.Single(Program.Social.Of(account).Mails, m => m.Type == (int)EnumDefine.MailT.GOLD && m.Value == 10000);
		}
	}

	// Gives the account one item of that code of the item table on the server, as a reward would,
	// and logs in again so the game lists it.
	static void GiveItem(Account account, int code)
	{
		ItemData row = FileManager.findItemFromId(code);
		lock (Program.Sync)
		{
			Item item = new Item();
			item.Id = account.NextItemId++;
			item.Code = code;
			item.Job = row.Job;
			item.Parts = row.Parts;
			item.Grade = row.Grade;
			item.Quality = row.Quality;
			account.Items.Add(item);
		}
		Game.LogInAgain(account.Id);
	}

	// The item of the list's first row (null for an empty row).
	static _BaseItem FirstRowItem()
	{
		return EngineHost.Find(InventoryList + "/ScrollView/Grid/PF_Inven_Item").GetComponent<InvenItem_UnitUI>().GetBaseItem();
	}

	// Job 25: a part salvaged from the inventory: its pop-up's salvage button asks, the salvage
	// pop-up runs its bar and sends SalvageItem; the reply takes the part out of the inventory and
	// its row out of the list, and gives magic powder (ItemData 8001), as much as the part's grade.
	[Fact]
	public void PartSalvagedFromInventoryGivesMagicPowder()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		Assert.Single(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts));

		Game.Lobby().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Decomp"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count == 0, 5f));
		Assert.True(Game.RunUntil(() => FirstRowItem() == null, 1f));
		_BaseItem powder = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance).Find(i => i.GetId() == 8001);
		Assert.NotNull(powder);
		Assert.Equal(1, powder.GetStackCount());
		lock (Program.Sync)
		{
			Assert.DoesNotContain(account.Items, i => i.Code == 1011);
		}

		// The next login lists the powder among the instance items once (WaitFor_InstanceItemList
		// empties that list, ItemGroupT.Min, before filling it).
		Game.LogInAgain(account.Id);
		Assert.Single(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance), i => i.GetId() == 8001);
		Assert.Empty(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts));
	}

	// Job 25: a part locked from its pop-up (LockItem's reply reaches the pop-up) is not sold: the
	// sale button shows the locked notice and sends nothing; unlocked, it sells for its price on
	// PartsSellPriceData (grade 1, quality 0: 10 gold), which the server pays.
	[Fact]
	public void PartLockedIsNotSoldUntilUnlocked()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		_BaseItem part = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts)[0];

		Game.Lobby().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Lock"));
		Assert.True(Game.RunUntil(() => part.GetItemLockInfo(), 5f));
		Assert.True(Game.RunUntil(() => EngineHost.Find(InventoryList + "/ScrollView/Grid/PF_Inven_Item/StrengthItem/Lock") != null, 1f));

		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Sell"));
		Assert.True(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk).activeInHierarchy);
		Assert.False(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallSel).activeInHierarchy);
		Assert.True(EngineHost.Click(UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk).name + "/Btn_OK"));

		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Lock"));
		Assert.True(Game.RunUntil(() => !part.GetItemLockInfo(), 5f));
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Sell"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count == 0, 5f));
		Assert.Equal(1010, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Assert.Equal(1010, account.Gold);
			Assert.DoesNotContain(account.Items, i => i.Code == 1011);
		}
	}

	// Job 27: a costume put on from the costume tab of the inventory that the single wait room's
	// inventory button opens (WaitRoom_SingleUI.PushInventoryBtn: the lobby's own inventory has no
	// costume tab): its pop-up's equip button sends EquipCostumeItem for the slot of its part
	// (ItemData 2011: the warrior's top), and the reply puts it in the hero's costume slot. (Job 27's
	// InvenCostumeItem_UnitUI is filled and tapped by no code of the game; Hero_CustomizeUI runs in
	// job 4's character creation.)
	[Fact]
	public void CostumePutOnFromInventoryFillsTheHerosSlot()
	{
		Account account = Game.LogInToLobby();
		// Stage 1 cleared before, so its single play opens no story.
		lock (Program.Sync)
		{
			account.GetStage((int)EnumDefine.JobT.WR, 1).NormalRank = (int)EnumDefine.StageRankT.A;
		}
		GiveItem(account, 2011);
		_BaseItem costume = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Costume)[0];

		Job07StageBattleTests.OpenStageInfo(1);
		Assert.True(EngineHost.Click("PF_SelectStageExUI/StageInfo/Btn_SinglePlay"));
		EngineHost.Find("PF_WaitRoom_SingleUI").GetComponent<WaitRoom_SingleUI>().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		const string ArrangeList = "UI Root/Camera/Anchor(Center)/PF_Inven_GeneralIvenUI";
		Assert.True(EngineHost.Click(ArrangeList + "/Tabs/Costume"));
		// The costume's slot among the list's empty ones (filled in the next frames), tapped as the
		// UI camera taps it.
		Transform grid = EngineHost.Find(ArrangeList + "/ScrollView/Grid").transform;
		GameObject slot = null;
		Assert.True(Game.RunUntil(() =>
		{
			for (int i = 0; i < grid.childCount && slot == null; ++i)
			{
				_BaseItem shown = grid.GetChild(i).GetComponent<InvenItem_UnitUI>().GetBaseItem();
				if (shown != null && shown.GetUid() == costume.GetUid())
					slot = grid.GetChild(i).gameObject;
			}
			return slot != null;
		}, 1f));
		slot.SendMessage("OnClick");
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Equip"));

		PlayerDataManager.HeroInfo hero = PlayerDataManager.GetHeroInfo(EnumDefine.JobT.WR);
		Assert.True(Game.RunUntil(() => hero.m_CostumeEquip[(int)EnumDefine.ChEquipT.UP] == costume.GetUid()));
		lock (Program.Sync)
		{
			Assert.Equal((int)EnumDefine.ChEquipT.UP, account.FindItem(costume.GetUid()).Slot);
		}
	}

	// Job 28: a pet put on from the pet screen: the pet list's pet opens its info pop-up, whose
	// equip button asks the pet screen for a slot; the first slot sends EquipPet, and the reply
	// puts the pet in the hero's first pet slot (the lobby then shows it beside the hero).
	[Fact]
	public void PetPutOnFromPetScreenFillsTheHerosSlot()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 5001);
		_BaseItem pet = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet)[0];

		Game.Lobby().PushPetBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_Popup_PetInfoUI/RightDetail/Btn_Equip"));
		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Pet_MainUI/SelectPetSlot/Slot_01"));

		PlayerDataManager.HeroInfo hero = PlayerDataManager.GetHeroInfo(EnumDefine.JobT.WR);
		Assert.True(Game.RunUntil(() => hero.m_PetEquip[0] == pet.GetUid()));
		lock (Program.Sync)
		{
			Item worn = account.FindItem(pet.GetUid());
			Assert.Equal(0, worn.Slot);
			Assert.Equal((int)EnumDefine.JobT.WR, worn.Job);
		}
	}

	// Job 28: a pet summoned from the pet screen: the summon pop-up shows the first summon
	// (PetSummonData 1: one pet soul, ItemData 5101, for the pet 5001), whose summon button sends
	// SummonPet; the reply takes the material and gives the pet, which the reveal shows.
	[Fact]
	public void PetSummonedFromThePetScreenTakesItsMaterial()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 5101);

		Game.Lobby().PushPetBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Pet_MainUI/Btn_Summon"));
		Game.RunUntil(() => false, 0.1f);
		// The list's row marks a pet whose materials the player holds (SetPossibleSummon).
		InvenItem_UnitUI row = EngineHost.Find("PF_Popup_PetSummonUI/ScrollView/Grid/PF_Inven_Item").GetComponent<InvenItem_UnitUI>();
		Assert.True(row.m_PossibleSummonObj.activeSelf);
		Assert.True(EngineHost.Click("PF_Popup_PetSummonUI/Btn_Summon"));
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet).Count == 1));
		Assert.False(row.m_PossibleSummonObj.activeSelf);
		Assert.Equal(5001, PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet)[0].GetId());
		Assert.DoesNotContain(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance), i => i.GetId() == 5101);
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/PF_Popup_PetSummonResultUI/Btn_OK") != null, 5f));
		lock (Program.Sync)
		{
			Assert.Single(account.Items, i => i.Code == 5001);
			Assert.DoesNotContain(account.Items, i => i.Code == 5101);
		}
	}

	// Job 28: a pet fed a pet soul (ItemData 5101, a Pet_Material, as stage 1-2's first clear gives
	// them) from its growth screen's instance tab: StrengthPet takes the soul, and the pet grows by
	// PetGrowthExpData_Resource (2500 exp at grade 1: level 10 on EquipExpData at m_PetExpRate 50%).
	[Fact]
	public void PetFedASoulGrowsByTheResourceTable()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 5001);
		GiveItem(account, 5101);

		Game.Lobby().PushPetBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_Popup_PetInfoUI/RightDetail/Btn_Growth"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/Tabs/Instance"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Assert.True(EngineHost.Click("PF_Pet_LvGrowthUI/Btn_LvGrowth"));
		ConfirmPopup();

		_BaseItem pet = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet)[0];
		Assert.True(Game.RunUntil(() => pet.GetAcumExp() == 2500UL));
		Assert.Equal(10, pet.GetLevel());
		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance).Count == 0));
		lock (Program.Sync)
		{
			Assert.Equal(10, account.FindItem(pet.GetUid()).Level);
			Assert.DoesNotContain(account.Items, i => i.Code == 5101);
		}
	}

	// Job 28: a pet put on (the pet 5001 worn by the warrior) goes into a stage battle by its hero
	// (PlayHelper.EquipPets_ForBattle_HeroInfo: its item's sub type is its PetData ID) with its skills
	// (PetData 1: the near attack PetSkillData 1 and the super skill 2). With auto play off the hero
	// strikes nothing; a monster brought to the pet loses HP to the pet's near attack once its cool
	// time is up (_BasePet.Idle_Update -> _PetCtrl.OnTrySkill -> OnSkillOn -> OnNearAttackHit).
	[Fact]
	public void PetPutOnUsesItsSkillOnAMonsterInAStageBattle()
	{
		Job07StageBattleTests.OpenWaitRoom(EnumDefine.JobT.WR, 1, true, account =>
		{
			account.Items.Add(new Item { Id = account.NextItemId++, Code = 5001, Job = (int)EnumDefine.JobT.WR, Grade = 1, Slot = 0 });
		});
		UIManager.SetAutoPlayEnable(false);
		Assert.True(EngineHost.Click("PF_WaitRoom_SingleUI/Btn_GameStart"));
		Assert.True(EngineHost.Click("PF_FriendSpawnList/Btn_Start"));
		Assert.True(Game.RunUntil(() => Application.loadedLevelName == "04_GameScene" && ObjectManager.m_Monsters.Count == 3, 10f));

		_BasePet pet = ObjectManager.m_MyHeroScript.GetEquipedPet(0);
		Assert.NotNull(pet.GetSuperSkillInfo());
		_BaseMonster monster = ObjectManager.m_Monsters[0].GetComponent<_BaseMonster>();
		float hp = monster.GetStatusBase(EnumDefine.BaseStatT.Min);
		Assert.True(Game.RunUntil(() =>
		{
			monster.transform.position = pet.transform.position + pet.GetDirection();
			return monster.GetStatusBase(EnumDefine.BaseStatT.Min) < hp;
		}, 10f));
	}

	// Job 28: a pet of the top level evolved from its info pop-up: the evolution view's start
	// button sends MixPet, whose reply (PetUpgradeData of its kind and grade 1: an evolution stone,
	// ItemData 5201, and 100 gold) raises its grade and starts it again at level 1.
	[Fact]
	public void PetAtTopLevelEvolvesIntoTheNextGrade()
	{
		Account account = Game.LogInToLobby();
		lock (Program.Sync)
		{
			Item pet = new Item();
			pet.Id = account.NextItemId++;
			pet.Code = 5001;
			pet.Grade = 1;
			pet.Level = (int)FileManager.findGlobalRefFromId("m_PetLvMax").Min;
			account.Items.Add(pet);
		}
		GiveItem(account, 5201);

		Game.Lobby().PushPetBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_Popup_PetInfoUI/RightDetail/Btn_Evolution"));
		Assert.True(EngineHost.Click("PF_Popup_PetInfoUI/RightEvolution/Btn_Start"));

		_BaseItem evolved = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet)[0];
		Assert.True(Game.RunUntil(() => evolved.GetGrade() == 2));
		Assert.Equal(1, evolved.GetLevel());
		Assert.Equal(900, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Assert.Equal(2, account.FindItem(evolved.GetUid()).Grade);
			Assert.Equal(900, account.Gold);
			Assert.DoesNotContain(account.Items, i => i.Code == 5201);
		}
	}

	// Job 24: gold bought for rubies in the general shop's gold tab (the lobby's shop button, then
	// the shop box's general shop): the tile asks and buys (Shop), and the reply reaches the shop
	// screen (ShopT.Shop, the kind Shop_UnitUI sends for a shop tile), which sets the rubies and
	// gold the server has (ShopData 7001: 1000 gold for 10 rubies).
	[Fact]
	public void GoldBoughtForRubiesInShopReachesTheShopScreen()
	{
		Account account = LogInToLobbyWithRubies(100);

		Game.Lobby().PushShopBtn();
		Assert.True(EngineHost.Click("UI Root/Camera/PF_PopUp_ShopBoxUI/Btn_NormalShop"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_ShopUI_InLobby/Tabs/Gold/Deactive"));
		Assert.True(EngineHost.Click("PF_ShopUI_InLobby/ScrollView/Grid/Item/Btn_Purchase"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetRuby() == 90));
		Assert.Equal(2000, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Assert.Equal(90, account.Ruby);
			Assert.Equal(2000, account.Gold);
		}
	}

	// Job 24: the top bar's buy buttons open the shop once stage 1-3 is cleared (BaseTopMenuUI.IsShopLock:
	// OpenModeData 14, Open_StageID 4): with stage 1-2 the ruby button does nothing; with 1-3 the gold
	// button opens the shop on its gold tab.
	[Fact]
	public void TopBarBuyButtonsOpenTheShopOnceStageThreeIsCleared()
	{
		const string TopBar = "UI Root/Camera/Panel_UI_01_BaseTopMenu/Anchor(TopLeft)/Panel/";
		Account account = Game.LogInToLobby();
		lock (Program.Sync)
		{
			account.GetStage((int)EnumDefine.JobT.WR, 2).NormalRank = (int)EnumDefine.StageRankT.A;
		}
		Game.LogInAgain(account.Id);
		Assert.True(EngineHost.Click(TopBar + "Button_Purchase_Ruby"));
		Game.RunUntil(() => false, 0.1f);
		Assert.Null(EngineHost.Find("PF_ShopUI_InLobby"));

		lock (Program.Sync)
		{
			account.GetStage((int)EnumDefine.JobT.WR, 3).NormalRank = (int)EnumDefine.StageRankT.A;
		}
		Game.LogInAgain(account.Id);
		Assert.True(EngineHost.Click(TopBar + "Button_Purchase_Gold"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("PF_ShopUI_InLobby/Tabs/Gold/Active") != null, 1f));
	}

	// Job 25: a part fed another: the item pop-up's level growth button opens the growth screen on
	// the part, a tap on the other part in the list puts it in a material slot, and the growth
	// button asks and sends StrengthItem; the reply raises the part by the tables (a grade 1 part
	// brings 100 exp, level 2's start on EquipExpData, for 100 gold) and takes the material.
	[Fact]
	public void PartFedToAnotherRaisesItsLevel()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		GiveItem(account, 1011);
		Assert.Equal(2, PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count);

		Game.Lobby().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_LvGrowth"));
		Game.RunUntil(() => false, 0.1f);
		const string GrowthUI = "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_LvGrowthUI";
		Inven_LvGrowthUI growth = EngineHost.Find(GrowthUI).GetComponent<Inven_LvGrowthUI>();
		_BaseItem part = growth.GetMainItem();
		Assert.Equal(1, part.GetLevel());
		// The list now holds the other part only.
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Assert.Equal(1, growth.GetCurSubItemNum());
		Assert.True(EngineHost.Click(GrowthUI + "/Btn_LvGrowth"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count == 1 && !growth.IsPlayingAni(), 5f));
		Assert.Equal(2, part.GetLevel());
		Assert.Equal(100UL, part.GetAcumExp());
		Assert.Equal(900, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Item raised = account.FindItem(part.GetUid());
			Assert.Equal(2, raised.Level);
			Assert.Equal(100, raised.Exp);
			Assert.Equal(900, account.Gold);
			Assert.Single(account.Items, i => i.Code == 1011);
		}
	}

	// Job 25: a material picked for a part of quality 1 (100 exp in, of 200) fills the preview
	// overlay to half while the real gauge keeps the part's actual progress (none).
	[Fact]
	public void RankUpPreviewLeavesTheRealGaugeAtThePartsProgress()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		lock (Program.Sync)
		{
			account.Items[account.Items.Count - 1].Quality = (int)EnumDefine.QualityT.HIGH;
			account.Items[account.Items.Count - 1].RankExp = 100;
		}
		GiveItem(account, 9001);

		Inven_RankUpUI rankUp = OpenRankUp();
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 1f);
		Assert.Equal(0.5f, rankUp.m_SliderMainItemExceptExp.fillAmount, 2);
		Assert.Equal(0f, rankUp.m_SliderMainItemExp.value);
	}

	// The lobby's inventory: the first part's pop-up, whose rank-up button opens the rank-up screen.
	static Inven_RankUpUI OpenRankUp()
	{
		Game.Lobby().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Strength"));
		Game.RunUntil(() => false, 0.1f);
		return EngineHost.Find(RankUpUI).GetComponent<Inven_RankUpUI>();
	}

	// Job 25: a part ranked up, then mixed: the item pop-up's rank-up button opens the rank-up screen
	// on the instance tab of rank-up materials, whose one (ItemData 9001: 100 rank exp, quality 1's
	// start on PartsRankUpExpData, for 100 gold) sends RankUpItem and raises the part's quality; the
	// mix button then takes the other part of its grade (MixItem: 200 gold at quality 1 on
	// PartsEvoPriceData) and raises its grade.
	[Fact]
	public void PartRankedUpThenMixedRisesInQualityAndGrade()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		GiveItem(account, 9001);
		GiveItem(account, 1011);

		Inven_RankUpUI rankUp = OpenRankUp();
		_BaseItem part = rankUp.GetMainItem();
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Assert.Equal(1, rankUp.GetCurSubItemNum());
		Assert.True(EngineHost.Click(RankUpUI + "/Btn_Strength"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance).Count == 0 && !rankUp.IsPlayingAni(), 10f));
		Assert.Equal(EnumDefine.QualityT.HIGH, part.GetQuality());
		Assert.Equal(100UL, part.GetQualityAcumExp());
		Assert.Equal(900, PlayerDataManager.GetGold());

		Assert.True(EngineHost.Click(RankUpUI + "/Btn_Back"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Mix"));
		Game.RunUntil(() => false, 0.1f);
		const string MixUI = "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_MixUI";
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Assert.True(EngineHost.Click(MixUI + "/Btn_Mix"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count == 1, 5f));
		Assert.Equal(2, part.GetGrade());
		Assert.Equal(700, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Item raised = account.FindItem(part.GetUid());
			Assert.Equal((int)EnumDefine.QualityT.HIGH, raised.Quality);
			Assert.Equal(100, raised.RankExp);
			Assert.Equal(2, raised.Grade);
			Assert.Equal(700, account.Gold);
			Assert.Single(account.Items);
		}
	}

	// Job 25: a part's limit break: the item pop-up's limit break button opens the screen on the
	// part, a tap on the other part of its group in the list makes it the material, and the button
	// asks and sends LimitBreak; the reply (ItemLimitBreakPriceData: 100 gold at no break yet)
	// raises the part's break count and takes the material.
	[Fact]
	public void PartLimitBrokenByAnotherOfItsGroup()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		GiveItem(account, 1011);

		Game.Lobby().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_LimitBreak"));
		Game.RunUntil(() => false, 0.1f);
		const string LimitBreakUI = "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_LimitBreakUI";
		Inven_LimitBreakUI limitBreak = EngineHost.Find(LimitBreakUI).GetComponent<Inven_LimitBreakUI>();
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		_BaseItem material = limitBreak.GetMaterialItem();
		Assert.NotNull(material);
		_BaseItem part = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Find(i => i != material);
		Assert.True(EngineHost.Click(LimitBreakUI + "/Btn_LimitBreak"));
		ConfirmPopup();

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Count == 1, 5f));
		Assert.Equal(1, part.GetLimitBreakCnt());
		Assert.Equal(900, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Item broken = account.FindItem(part.GetUid());
			Assert.Equal(1, broken.LimitBreak);
			Assert.Equal(900, account.Gold);
			Assert.Single(account.Items);
		}
	}

	// Job 25: a rune put into a part and lifted out again: the item pop-up's rune button opens the
	// part's rune screen, whose first (closed) slot opens for gold (OpenRuneSlot, RuneSlotOpenData 1:
	// 100 gold and one magic powder); the rune list's rune (ItemData 3001, of the first slot) opens
	// the rune pop-up, whose equip button puts it in (EquipRuneItem); the slot then opens the rune's
	// pop-up, whose lift button lifts it for gold (UnEquipRuneItem, RuneLiftData 1: 100 gold).
	[Fact]
	public void RunePutIntoAnOpenedSlotOfAPartAndLiftedAgain()
	{
		Account account = Game.LogInToLobby();
		GiveItem(account, 1011);
		GiveItem(account, 8001);
		GiveItem(account, 3001);
		_BaseItem part = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts)[0];
		_BaseItem rune = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Rune)[0];

		Game.Lobby().PushInventoryBtn();
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemUI/Buttons/Btn_Rune"));
		Game.RunUntil(() => false, 0.1f);
		const string RuneInfoUI = "UI Root/Camera/Panel_UI_07_Inventory/05_Anchor(Center)/PF_Inven_RuneInfoUI";
		Assert.True(EngineHost.Click(RuneInfoUI + "/Slots/Slot_01"));
		Assert.True(EngineHost.Click(RuneInfoUI + "/Popup_SlotOpenUI/Btn_Gold"));
		Assert.True(Game.RunUntil(() => part.GetStateRuneSlot(EnumDefine.RuneSlotT.Rune1) == EnumDefine.RuneSlotStateT.Open));
		// The slot's lock is hidden (Find finds active objects only).
		Assert.Null(EngineHost.Find(RuneInfoUI + "/Slots/Slot_01/Lock"));
		Assert.Equal(900, PlayerDataManager.GetGold());
		Assert.Empty(PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Instance));

		// The list shows the runes now.
		Assert.True(EngineHost.Click(InventoryList + "/ScrollView/Grid/PF_Inven_Item"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemRuneUI/Buttons/Btn_Equip"));
		Assert.True(Game.RunUntil(() => part.GetRuneUid(EnumDefine.RuneSlotT.Rune1) == rune.GetUid()));
		lock (Program.Sync)
		{
			Assert.Equal(rune.GetUid(), account.FindItem(part.GetUid()).RuneSlots[0]);
		}

		Assert.True(EngineHost.Click(RuneInfoUI + "/Slots/Slot_01"));
		Game.RunUntil(() => false, 0.1f);
		Assert.True(EngineHost.Click("PF_PopUp_ItemRuneUI/Buttons/Btn_Lift"));
		Assert.True(EngineHost.Click(RuneInfoUI + "/Popup_SlotEmptyUI/Btn_Gold"));
		Assert.True(Game.RunUntil(() => part.GetStateRuneSlot(EnumDefine.RuneSlotT.Rune1) == EnumDefine.RuneSlotStateT.Open));
		Assert.False(ItemHelper.IsEquipedRune(rune));
		Assert.Equal(800, PlayerDataManager.GetGold());
		lock (Program.Sync)
		{
			Assert.Equal(0, account.FindItem(part.GetUid()).RuneSlots[0]);
			Assert.Equal(800, account.Gold);
			Assert.DoesNotContain(account.Items, i => i.Code == 8001);
		}
	}
}
