using UnityEngine;

/// <summary>
/// The lobby's inventory panel (Panel_UI_07_Inventory). It holds the inventory screens under its
/// "05_Anchor(Center)" child, which LobbyScene loads on demand, and switches between the hero view
/// (character info beside the item list) and the pet view. Screens inside it tell it by message
/// what to show; closing returns to the screen named by SetPopupUIInClose.
/// </summary>
public class InventoryUI : MonoBehaviour
{
	/// <summary>
	/// Static, so a hero change made while the panel is hidden is still applied the next time it
	/// shows.
	/// </summary>
	static bool m_bReserveRefreshCharInfo = false;
	public static void ReserveRefreshCharInfo()
	{
		m_bReserveRefreshCharInfo = true;
	}

	string m_PopUpUIInClose = string.Empty;

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
	}

	/// <summary>
	/// Sent once by LobbyScene on entry: the character info and item list are loaded now so the
	/// first opening does not wait for them.
	/// </summary>
	public void SetInfo()
	{
		UIHelper.GetInven_CharInfoUI();
		UIHelper.GetInven_GeneralInvenUI();
	}

	public void SetPopupUIInClose(string name)
	{
		m_PopUpUIInClose = name;
	}

	public void SetCamera()
	{
		PlayCamAni("Ani_CAM_InventoryIn");
	}

	void PlayCamAni(string aniName)
	{
		if (ObjectManagerInUI.m_MainCamObj != null)
		{
			ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", aniName);
		}
	}

	/// <summary>
	/// Hero view: character info and the general item list, with the pet screens hidden.
	/// </summary>
	public void CharInfoAction()
	{
		HidePetUIs();

		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI();
		if (charInfoUI != null)
		{
			charInfoUI.SetActive(true);
		}

		GameObject generalInvenUI = UIHelper.GetInven_GeneralInvenUI();
		if (generalInvenUI != null)
		{
			generalInvenUI.SetActive(true);
			generalInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
			generalInvenUI.SendMessage("PushInvenT_PARTS");
		}

		RefreshCharInfo();
	}

	/// <summary>
	/// Pet view: the pet screen beside the pet list, with the hero screens hidden.
	/// </summary>
	public void PetNormalAction()
	{
		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI();
		if (charInfoUI != null)
		{
			charInfoUI.SetActive(false);
		}

		GameObject petLvGrowthUI = UIHelper.GetInven_PetLvGrowthUI();
		if (petLvGrowthUI != null)
		{
			petLvGrowthUI.SetActive(false);
		}

		GameObject petUI = UIHelper.GetInven_PetUI();
		if (petUI != null)
		{
			petUI.SetActive(true);
			petUI.SendMessage("SetInfo");
		}

		GameObject generalInvenUI = UIHelper.GetInven_GeneralInvenUI();
		if (generalInvenUI != null)
		{
			generalInvenUI.SetActive(true);
			generalInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.PET);
			generalInvenUI.SendMessage("PushInvenT_PET");
		}
	}

	/// <summary>
	/// Level growth of one pet, chosen from the pet's info popup.
	/// </summary>
	public void PetLvGrowthAction(_BaseItem petItem)
	{
		GameObject petUI = UIHelper.GetInven_PetUI();
		if (petUI != null)
		{
			petUI.SetActive(false);
		}

		GameObject petLvGrowthUI = UIHelper.GetInven_PetLvGrowthUI();
		if (petLvGrowthUI != null)
		{
			petLvGrowthUI.SetActive(true);
			Pet_LvGrowthUI lvGrowth = petLvGrowthUI.GetComponent<Pet_LvGrowthUI>();
			lvGrowth.SetInfo();
			lvGrowth.SetSelectMainItem(petItem);
		}

		GameObject generalInvenUI = UIHelper.GetInven_GeneralInvenUI();
		if (generalInvenUI != null)
		{
			generalInvenUI.SetActive(true);
			// The pet raised is no material of its own: the list leaves it out.
			generalInvenUI.SendMessage("SetIgnoreItemInList", petItem);
			generalInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.PETLVGROWTH);
		}
	}

	/// <summary>
	/// Rune synthesis of the given rune, chosen from the rune popup. The character info gives way to
	/// the synthesis screen and the list shows the runes that can go in.
	/// </summary>
	public void SynthesisRuneAction(_BaseItem runeItem)
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}

		GameObject charInfoUI = UIHelper.GetInven_CharInfoUI();
		if (charInfoUI != null)
		{
			charInfoUI.SetActive(false);
		}

		GameObject synthesisUI = lobbyScene.GetInven_SynthesisRuneUI();
		if (synthesisUI != null)
		{
			synthesisUI.SetActive(true);
			// The rune goes in as the main rune of the synthesis.
			synthesisUI.GetComponent<Inven_SynthesisRuneUI>().SetInitInfo(runeItem);
		}

		GameObject generalInvenUI = UIHelper.GetInven_GeneralInvenUI();
		if (generalInvenUI != null)
		{
			generalInvenUI.SetActive(true);
			generalInvenUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.RUNESYNTHESIS);
			generalInvenUI.SendMessage("PushInvenT_RUNE");
		}
	}

	/// <summary>
	/// Rebuilds the item list for its current view, after items were added, sold or changed.
	/// </summary>
	public void Inventory_SetListInfo()
	{
		GameObject generalInvenUI = UIHelper.GetInven_GeneralInvenUI();
		if (generalInvenUI != null && generalInvenUI.activeInHierarchy)
		{
			generalInvenUI.SendMessage("SetListInfoRefresh");
		}
	}

	/// <summary>
	/// Closes the panel and goes back to the screen that opened it; an unknown or empty name falls
	/// back to the main lobby, as the skill screen does.
	/// </summary>
	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		ItemHelper.ClearSelectedInfo();

		if (m_PopUpUIInClose == "WaitPartyUI")
		{
			GameObject waitRoom = UIHelper.GetWaitRoom_PartyUI();
			if (waitRoom != null)
			{
				waitRoom.SetActive(true);
			}
		}
		else if (m_PopUpUIInClose == "WaitSingleUI")
		{
			GameObject waitRoom = UIHelper.GetWaitRoom_SingleUI();
			if (waitRoom != null)
			{
				waitRoom.SetActive(true);
			}
		}
		else
		{
			GameObject lobby = GameObject.Find("_LobbyScene");
			if (lobby != null)
			{
				lobby.SendMessage("ShowMainUI");
			}
		}

		m_PopUpUIInClose = string.Empty;
		PlayCamAni("Ani_CAM_InventoryOut");

		this.gameObject.SetActive(false);
	}

	void HidePetUIs()
	{
		GameObject petUI = UIHelper.GetInven_PetUI();
		if (petUI != null)
		{
			petUI.SetActive(false);
		}

		GameObject petLvGrowthUI = UIHelper.GetInven_PetLvGrowthUI();
		if (petLvGrowthUI != null)
		{
			petLvGrowthUI.SetActive(false);
		}
	}

	/// <summary>
	/// Applies a reserved hero change: the character info and the waiting room redraw for the
	/// active hero, and the item list is rebuilt for that hero's equipment.
	/// </summary>
	void RefreshCharInfo()
	{
		if (m_bReserveRefreshCharInfo == false)
		{
			return;
		}
		m_bReserveRefreshCharInfo = false;

		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();
		Inventory_SetListInfo();
	}

	LobbyScene GetLobbyScene()
	{
		GameObject lobby = GameObject.Find("_LobbyScene");
		return lobby != null ? lobby.GetComponent<LobbyScene>() : null;
	}

	void Update()
	{
		RefreshCharInfo();
	}
}
