using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared helpers for the screens: text from the text table into labels, the common popups held by
/// UIManager, the back-button stack, prefab and atlas loading, and finders for the screens that the
/// current scene owns.
/// </summary>
public static class UIHelper
{
	#region Shop colours
	/// <summary>
	/// Indexed by ShopProductT in Shop_UnitUI. Filled by InitShopInfo at start-up.
	/// </summary>
	public static Color[] m_ShopBGColor;
	public static Color[] m_ShopTopLineColor;
	public static Color[] m_ShopTitleBGColor;
	public static Color[] m_ShopTitleColorU;
	public static Color[] m_ShopTitleColorD;
	public static Color[] m_ShopDescTopColorU;
	public static Color[] m_ShopDescTopColorD;
	public static Color[] m_ShopDescBottomColorU;
	public static Color[] m_ShopDescBottomColorD;

	/// <summary>
	/// Indexed by ShopPriceT; ShopEvent_UnitUI reads up to index 7, so both hold eight entries.
	/// </summary>
	public static Color[] m_ShopPriceColorU;
	public static Color[] m_ShopPriceColorD;

	public static Vector3 m_ShopPurchaseLabelPos_1;
	public static int m_ShopPurchaseLabelDimesionsX_1;
	public static Vector3 m_ShopPurchaseLabelPos_2;
	public static int m_ShopPurchaseLabelDimesionsX_2;

	public static Color m_ShopRouletteBGColor;
	public static Color m_ShopRouletteTopLineColor;
	public static Color m_ShopRouletteTitleBGColor;
	public static Color m_ShopRouletteTitleColorU;
	public static Color m_ShopRouletteTitleColorD;

	// Shop_UnitUI indexes the product colour tables by ShopProductT value.
	const int SHOP_PRODUCT_COLOR_NUM = (int)EnumDefine.ShopProductT.Max;
	const int SHOP_PRICE_COLOR_NUM = 8;
	#endregion

	#region State
	/// <summary>
	/// Back-button entries, newest last. The back key calls the newest entry's function.
	/// </summary>
	class BackBtnInfo
	{
		public GameObject m_Obj;
		public string m_FuncName;
	}
	static List<BackBtnInfo> m_BackBtnInfoList = new List<BackBtnInfo>();
	static float m_BackBtnDisableCoolTime = 0f;
	const float BACK_BTN_DISABLE_TIME = 0.5f;

	/// <summary>
	/// ShowWaitWnd(true) and ShowWaitWnd(false) are counted, so the window closes only when every
	/// request that opened it has answered.
	/// </summary>
	static int m_ShowWaitWndCount = 0;

	static ChatUI m_ChatUI = null;
	static LineChatUI m_LineChatUI = null;

	static GameObject m_ZoneClearUIObj = null;

	static Dictionary<string, UIAtlas> m_AtlasCache = new Dictionary<string, UIAtlas>();

	const float NODE_PICK_COOLTIME = 0.3f;
	#endregion

	#region Label
	public static void ResetUILabelContent(UILabel label)
	{
		if (label == null)
		{
			return;
		}
		label.text = string.Empty;
	}

	public static void ResetUILabelContentArray(UILabel[] labels)
	{
		if (labels == null)
		{
			return;
		}
		for (int i = 0; i < labels.Length; ++i)
		{
			ResetUILabelContent(labels[i]);
		}
	}

	/// <summary>
	/// Clears every label under the object, the object's own label included.
	/// </summary>
	public static void ResetUILabelContentGameObj(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
		ResetUILabelContentArray(labels);
	}

	public static void ResetUILabelContentGameObjArray(GameObject[] objs)
	{
		if (objs == null)
		{
			return;
		}
		for (int i = 0; i < objs.Length; ++i)
		{
			ResetUILabelContentGameObj(objs[i]);
		}
	}

	public static void ResetUIPopupListContent(UIPopupList popupList)
	{
		if (popupList == null)
		{
			return;
		}
		popupList.items.Clear();
		popupList.value = string.Empty;
	}

	/// <summary>
	/// A text row has a name and a desc column; bDesc picks the desc column.
	/// </summary>
	public static string GetTextContent(int textID, bool bDesc)
	{
		TextData textData = FileManager.findTextDataFromId(textID);
		if (textData == null)
		{
			SDebug.Log("Not Found TextData : " + textID);
			return string.Empty;
		}
		return bDesc ? textData.desc : textData.name;
	}

	public static void SetContent(UILabel label, int textID, bool bDesc = false)
	{
		if (label == null)
		{
			return;
		}
		label.text = GetTextContent(textID, bDesc);
	}

	public static void SetContent(UILabel label, System.Enum textID, bool bDesc = false)
	{
		SetContent(label, System.Convert.ToInt32(textID), bDesc);
	}

	public static void SetContent(UILabel label, uint textID, bool bDesc = false)
	{
		SetContent(label, (int)textID, bDesc);
	}

	public static void SetContent(UILabel label, string content)
	{
		if (label == null)
		{
			return;
		}
		label.text = content;
	}

	public static void SetContentArgs(UILabel label, int textID, bool bDesc, params object[] args)
	{
		if (label == null)
		{
			return;
		}
		label.text = FormatContent(GetTextContent(textID, bDesc), args);
	}

	public static void SetContentArgs(UILabel label, System.Enum textID, bool bDesc, params object[] args)
	{
		SetContentArgs(label, System.Convert.ToInt32(textID), bDesc, args);
	}

	public static void SetLabelContent(UILabel label, int textID, bool bDesc = false)
	{
		SetContent(label, textID, bDesc);
	}

	public static void SetLabelContent(UILabel label, System.Enum textID, bool bDesc = false)
	{
		SetContent(label, System.Convert.ToInt32(textID), bDesc);
	}

	public static void SetLabelContent(UILabel label, string content)
	{
		SetContent(label, content);
	}

	/// <summary>
	/// The label is found by its path under the object.
	/// </summary>
	public static void SetLabelContent(GameObject obj, string path, int textID, bool bDesc = false)
	{
		SetContent(FindLabel(obj, path), textID, bDesc);
	}

	public static void SetLabelContent(GameObject obj, string path, string content)
	{
		SetContent(FindLabel(obj, path), content);
	}

	public static GameObject FindGameObject(GameObject obj, string path)
	{
		if (obj == null)
		{
			return null;
		}
		Transform child = obj.transform.FindChild(path);
		if (child == null)
		{
			SDebug.Log("Not Found GameObject : " + path);
			return null;
		}
		return child.gameObject;
	}

	public static UILabel FindLabel(GameObject obj, string path)
	{
		GameObject labelObj = FindGameObject(obj, path);
		if (labelObj == null)
		{
			return null;
		}
		return labelObj.GetComponent<UILabel>();
	}

	/// <summary>
	/// The value label shows the stat with its percent bonus added; the Ex label (bBonus) shows only
	/// the bonus as "(n)", or nothing when the bonus is below 1.
	/// </summary>
	public static void SetLabelBaseStatus(UILabel label, EnumDefine.JobT jobT, EnumDefine.BaseStatT baseT, bool bBonus = false, bool bAddPvp = false)
	{
		if (label == null)
		{
			return;
		}

		float stat = StatusHelper.GetBasicStat(jobT, baseT);
		float percent = StatusHelper.GetStatusBasePercentbyOptT(jobT, baseT, bAddPvp);
		float bonus = stat * (percent / 100);

		if (bBonus)
		{
			if ((int)bonus > 0)
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("({0})", ((int)bonus).ToString());
				label.text = GeneralDefine.m_SB.ToString();
			}
			else
			{
				label.text = string.Empty;
			}
		}
		else
		{
			label.text = ((int)(stat + bonus)).ToString();
		}
	}

	static string FormatContent(string content, object[] args)
	{
		if (args == null || args.Length == 0 || string.IsNullOrEmpty(content))
		{
			return content;
		}
		try
		{
			return string.Format(content, args);
		}
		catch (System.FormatException)
		{
			SDebug.Log("Format Error : " + content);
			return content;
		}
	}
	#endregion

	#region Colour
	public static Color GetGradeColor(int grade)
	{
		switch (grade)
		{
			case 1: return Color.white;
			case 2: return new Color(0.4f, 1.0f, 0.4f);
			case 3: return new Color(0.3f, 0.6f, 1.0f);
			case 4: return new Color(0.8f, 0.4f, 1.0f);
			case 5: return new Color(1.0f, 0.6f, 0.1f);
			case 6: return new Color(1.0f, 0.3f, 0.3f);
			case 7: return new Color(1.0f, 0.9f, 0.2f);
		}
		return Color.white;
	}

	/// <summary>
	/// Parts and pets are tinted by their attribute; every other item keeps its own colours.
	/// </summary>
	public static Color GetItemSpriteColor(EnumDefine.ItemT itemT, EnumDefine.QualityT qualityT, EnumDefine.DmgAttT attributeT)
	{
		if (itemT != EnumDefine.ItemT.Parts && itemT != EnumDefine.ItemT.Pet)
		{
			return Color.white;
		}

		switch (attributeT)
		{
			case EnumDefine.DmgAttT.FR: return new Color(1.0f, 0.7f, 0.6f);
			case EnumDefine.DmgAttT.IC: return new Color(0.6f, 0.85f, 1.0f);
			case EnumDefine.DmgAttT.TD: return new Color(1.0f, 1.0f, 0.6f);
			case EnumDefine.DmgAttT.PS: return new Color(0.7f, 1.0f, 0.6f);
		}
		return Color.white;
	}

	public static Color GetUpDownColor(bool bUp)
	{
		return bUp ? new Color(0.3f, 1.0f, 0.3f) : Color.red;
	}

	public static Color GetJobTColor(EnumDefine.JobT jobT)
	{
		switch (jobT)
		{
			case EnumDefine.JobT.WR: return new Color(1.0f, 0.45f, 0.3f);
			case EnumDefine.JobT.AC: return new Color(0.45f, 1.0f, 0.4f);
			case EnumDefine.JobT.WZ: return new Color(0.45f, 0.7f, 1.0f);
		}
		return Color.white;
	}

	/// <summary>
	/// An active set effect is shown lit, an inactive one greyed.
	/// </summary>
	public static Color GetPartsSetEffectLabelColor(bool bActive)
	{
		return bActive ? new Color(1.0f, 0.85f, 0.3f) : Color.gray;
	}

	public static Vector3 GetPetScaleInUI()
	{
		return new Vector3(180f, 180f, 180f);
	}

	/// <summary>
	/// Fills the shop colour tables once at start-up.
	/// </summary>
	public static void InitShopInfo()
	{
		m_ShopBGColor = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopTopLineColor = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopTitleBGColor = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopTitleColorU = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopTitleColorD = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopDescTopColorU = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopDescTopColorD = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopDescBottomColorU = new Color[SHOP_PRODUCT_COLOR_NUM];
		m_ShopDescBottomColorD = new Color[SHOP_PRODUCT_COLOR_NUM];

		Color[] baseColors =
		{
			new Color(0.35f, 0.35f, 0.35f),
			new Color(0.55f, 0.2f, 0.2f),
			new Color(0.2f, 0.4f, 0.6f),
			new Color(0.5f, 0.3f, 0.6f),
			new Color(0.6f, 0.45f, 0.15f),
			new Color(0.2f, 0.5f, 0.3f),
			new Color(0.6f, 0.25f, 0.45f),
			new Color(0.25f, 0.45f, 0.55f),
		};

		for (int i = 0; i < SHOP_PRODUCT_COLOR_NUM; ++i)
		{
			Color c = baseColors[i % baseColors.Length];
			m_ShopBGColor[i] = c;
			m_ShopTopLineColor[i] = new Color(Mathf.Min(c.r + 0.3f, 1f), Mathf.Min(c.g + 0.3f, 1f), Mathf.Min(c.b + 0.3f, 1f));
			m_ShopTitleBGColor[i] = new Color(c.r * 0.6f, c.g * 0.6f, c.b * 0.6f);
			m_ShopTitleColorU[i] = Color.white;
			m_ShopTitleColorD[i] = new Color(Mathf.Min(c.r + 0.5f, 1f), Mathf.Min(c.g + 0.5f, 1f), Mathf.Min(c.b + 0.5f, 1f));
			m_ShopDescTopColorU[i] = Color.white;
			m_ShopDescTopColorD[i] = new Color(0.85f, 0.85f, 0.85f);
			m_ShopDescBottomColorU[i] = new Color(1.0f, 0.95f, 0.7f);
			m_ShopDescBottomColorD[i] = new Color(1.0f, 0.8f, 0.4f);
		}

		m_ShopPriceColorU = new Color[SHOP_PRICE_COLOR_NUM];
		m_ShopPriceColorD = new Color[SHOP_PRICE_COLOR_NUM];
		for (int i = 0; i < SHOP_PRICE_COLOR_NUM; ++i)
		{
			m_ShopPriceColorU[i] = Color.white;
		}
		m_ShopPriceColorD[0] = new Color(1.0f, 0.4f, 0.6f);		// ruby
		m_ShopPriceColorD[1] = new Color(1.0f, 0.85f, 0.3f);	// gold
		m_ShopPriceColorD[2] = new Color(0.5f, 1.0f, 0.5f);		// cash
		m_ShopPriceColorD[3] = new Color(0.5f, 0.8f, 1.0f);
		m_ShopPriceColorD[4] = new Color(1.0f, 0.6f, 0.3f);
		m_ShopPriceColorD[5] = new Color(0.8f, 0.6f, 1.0f);
		m_ShopPriceColorD[6] = new Color(0.7f, 0.7f, 0.7f);
		m_ShopPriceColorD[7] = new Color(1.0f, 1.0f, 0.6f);

		m_ShopPurchaseLabelPos_1 = new Vector3(0f, -4f, 0f);
		m_ShopPurchaseLabelDimesionsX_1 = 180;
		m_ShopPurchaseLabelPos_2 = new Vector3(18f, -4f, 0f);
		m_ShopPurchaseLabelDimesionsX_2 = 140;

		m_ShopRouletteBGColor = new Color(0.45f, 0.2f, 0.55f);
		m_ShopRouletteTopLineColor = new Color(0.8f, 0.5f, 0.9f);
		m_ShopRouletteTitleBGColor = new Color(0.3f, 0.1f, 0.35f);
		m_ShopRouletteTitleColorU = Color.white;
		m_ShopRouletteTitleColorD = new Color(1.0f, 0.8f, 1.0f);
	}
	#endregion

	#region Wait window
	public static void ShowWaitWnd(bool bShow = true)
	{
		if (bShow)
		{
			++m_ShowWaitWndCount;
		}
		else if (m_ShowWaitWndCount > 0)
		{
			--m_ShowWaitWndCount;
		}

		GameObject waitWnd = UIManager.GetCommonUI(UIManager.CommonUI.ServerLoading);
		if (waitWnd != null)
		{
			waitWnd.SetActive(m_ShowWaitWndCount > 0);
		}
	}

	public static void ResetShowWaitWndCount()
	{
		m_ShowWaitWndCount = 0;

		GameObject waitWnd = UIManager.GetCommonUI(UIManager.CommonUI.ServerLoading);
		if (waitWnd != null)
		{
			waitWnd.SetActive(false);
		}
	}

	/// <summary>
	/// Shown while a TCP room connection is pending.
	/// </summary>
	public static void TcpConnecting(bool bShow)
	{
		GameObject connectingUI = UIManager.GetCommonUI(UIManager.CommonUI.PF_TCPConnecting);
		if (connectingUI != null)
		{
			connectingUI.SetActive(bShow);
		}
	}
	#endregion

	#region Common popups
	public static bool IsPopup_CommonUI(UIManager.CommonUI type)
	{
		GameObject popupUI = UIManager.GetCommonUI(type);
		return popupUI != null && popupUI.activeSelf;
	}

	static T ShowCommonPopup<T>(UIManager.CommonUI type) where T : MonoBehaviour
	{
		GameObject popupUI = UIManager.GetCommonUI(type);
		if (popupUI == null)
		{
			SDebug.Log("Not Found CommonUI : " + type);
			return null;
		}
		popupUI.SetActive(true);

		T script = popupUI.GetComponent<T>();
		if (script == null)
		{
			SDebug.Log("Not Found Popup Script : " + type);
		}
		return script;
	}

	/// <summary>
	/// Title from the text row's name, message from its desc filled with args.
	/// </summary>
	public static void PopupUI_SmallOk(int textID, PopUpSmallOkUI.FuncOK funcOK = null, params object[] args)
	{
		TextData textData = FileManager.findTextDataFromId(textID);
		if (textData == null)
		{
			SDebug.Log("Not Found TextData : " + textID);
			PopupUI_SmallOk(string.Empty, textID.ToString(), funcOK);
			return;
		}
		PopupUI_SmallOk(textData.name, FormatContent(textData.desc, args), funcOK);
	}

	public static void PopupUI_SmallOk(System.Enum textID, PopUpSmallOkUI.FuncOK funcOK = null, params object[] args)
	{
		PopupUI_SmallOk(System.Convert.ToInt32(textID), funcOK, args);
	}

	public static void PopupUI_SmallOk(string title, string content, PopUpSmallOkUI.FuncOK funcOK = null)
	{
		PopUpSmallOkUI popup = ShowCommonPopup<PopUpSmallOkUI>(UIManager.CommonUI.PopUpSmallOk);
		if (popup != null)
		{
			popup.SetInfo(title, content, funcOK);
		}
	}

	public static void PopupUI_SmallSell(int textID, PopUpSmallSelUI.FuncOK funcOK, PopUpSmallSelUI.FuncOK funcCancel = null, params object[] args)
	{
		PopUpSmallSelUI popup = ShowCommonPopup<PopUpSmallSelUI>(UIManager.CommonUI.PopUpSmallSel);
		if (popup != null)
		{
			popup.SetInfo(GetTextContent(textID, false), FormatContent(GetTextContent(textID, true), args), funcOK, funcCancel);
		}
	}

	public static void PopupUI_SmallSell(System.Enum textID, PopUpSmallSelUI.FuncOK funcOK, PopUpSmallSelUI.FuncOK funcCancel = null, params object[] args)
	{
		PopupUI_SmallSell(System.Convert.ToInt32(textID), funcOK, funcCancel, args);
	}

	/// <summary>
	/// Each text is a (text id, desc column) pair: title, message, then the right button.
	/// </summary>
	public static void PopupUI_SmallSellEX(PopUpSmallSelEXUI.FuncLR funcL, PopUpSmallSelEXUI.FuncLR funcR,
											int titleID, bool bTitleDesc, int msgID, bool bMsgDesc, int btnID, bool bBtnDesc = false,
											params object[] args)
	{
		PopUpSmallSelEXUI popup = ShowCommonPopup<PopUpSmallSelEXUI>(UIManager.CommonUI.PopUpSmallSelEX);
		if (popup != null)
		{
			popup.SetInfo(GetTextContent(titleID, bTitleDesc), FormatContent(GetTextContent(msgID, bMsgDesc), args),
							new PopUpSmallSelEXUI.FuncLR[] { funcL, funcR },
							new string[] { null, GetTextContent(btnID, bBtnDesc) });
		}
	}

	public static void PopupUI_SmallSellEX(PopUpSmallSelEXUI.FuncLR funcL, PopUpSmallSelEXUI.FuncLR funcR,
											System.Enum titleID, bool bTitleDesc, System.Enum msgID, bool bMsgDesc, System.Enum btnID, bool bBtnDesc = false,
											params object[] args)
	{
		PopupUI_SmallSellEX(funcL, funcR, System.Convert.ToInt32(titleID), bTitleDesc, System.Convert.ToInt32(msgID), bMsgDesc,
							System.Convert.ToInt32(btnID), bBtnDesc, args);
	}

	/// <summary>
	/// Three buttons. The texts are (id, desc column) pairs: title, message, the middle button and
	/// the right button. Without texts only the functions change and the prefab's texts stay.
	/// </summary>
	public static void PopupUI_SmallSellEX2(PopUpSmallSelEXUI.FuncLR funcL, PopUpSmallSelEXUI.FuncLR funcR, PopUpSmallSelEXUI.FuncLR funcX = null,
											int titleID = 0, bool bTitleDesc = false, int msgID = 0, bool bMsgDesc = false,
											int btnRID = 0, bool bBtnRDesc = false, int btnXID = 0, bool bBtnXDesc = false,
											params object[] args)
	{
		PopUpSmallSelEXUI popup = ShowCommonPopup<PopUpSmallSelEXUI>(UIManager.CommonUI.PopUpSmallSelEX2);
		if (popup != null)
		{
			popup.SetInfo(titleID == 0 ? null : GetTextContent(titleID, bTitleDesc),
							msgID == 0 ? null : FormatContent(GetTextContent(msgID, bMsgDesc), args),
							new PopUpSmallSelEXUI.FuncLR[] { funcL, funcR, funcX },
							new string[] { null, btnRID == 0 ? null : GetTextContent(btnRID, bBtnRDesc), btnXID == 0 ? null : GetTextContent(btnXID, bBtnXDesc) });
		}
	}

	/// <summary>
	/// Four functions: three choices and the close button. The texts are (id, desc column) pairs:
	/// title, message, and the texts of the first and second choice.
	/// </summary>
	public static void PopupUI_SmallSellEX3(PopUpSmallSelEXUI.FuncLR func1, PopUpSmallSelEXUI.FuncLR func2, PopUpSmallSelEXUI.FuncLR func3, PopUpSmallSelEXUI.FuncLR funcClose,
											int titleID, bool bTitleDesc, int msgID, bool bMsgDesc,
											int btn1ID, bool bBtn1Desc, int btn2ID, bool bBtn2Desc,
											params object[] args)
	{
		PopUpSmallSelEXUI popup = ShowCommonPopup<PopUpSmallSelEXUI>(UIManager.CommonUI.PopUpSmallSelEX3);
		if (popup != null)
		{
			popup.SetInfo(GetTextContent(titleID, bTitleDesc), FormatContent(GetTextContent(msgID, bMsgDesc), args),
							new PopUpSmallSelEXUI.FuncLR[] { func1, func2, func3, funcClose },
							new string[] { GetTextContent(btn1ID, bBtn1Desc), GetTextContent(btn2ID, bBtn2Desc), null, null });
		}
	}

	/// <summary>
	/// Opens the invite popup for a party invitation received from outside the game.
	/// </summary>
	public static void PopupUI_InviteParty(EnumDefine.GameModeT gameModeT, int roomID, int stageID, string password)
	{
		if (gameModeT == EnumDefine.GameModeT.None || roomID <= 0)
		{
			return;
		}

		GameObject inviteUI = UIManager.GetCommonUI(UIManager.CommonUI.PopUpInviteGameUI);
		if (inviteUI == null)
		{
			return;
		}
		inviteUI.SetActive(true);
		inviteUI.SendMessage("SetInviteInfo", new object[] { gameModeT, roomID, stageID, password });
	}

	public static void PopUp_DailyGiftPackUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}
		GameObject giftPackUI = lobbyScene.GetPopupDailyGiftPackUI();
		if (giftPackUI != null)
		{
			giftPackUI.SetActive(true);
		}
	}

	public static void ApplicationQuit()
	{
		Application.Quit();
	}
	#endregion

	#region Back button
	/// <summary>
	/// Registers the function the back key calls while the object's screen is on top. The first two
	/// arguments name an earlier handler to replace; null adds a new entry.
	/// </summary>
	public static void SetObjForBackBtn(GameObject prevObj, string prevFuncName, GameObject obj, string funcName)
	{
		if (obj == null)
		{
			return;
		}

		if (prevObj != null)
		{
			m_BackBtnInfoList.RemoveAll(x => x.m_Obj == prevObj && (prevFuncName == null || x.m_FuncName == prevFuncName));
		}

		// The same screen registering again moves to the top instead of stacking twice.
		m_BackBtnInfoList.RemoveAll(x => x.m_Obj == obj && x.m_FuncName == funcName);

		BackBtnInfo info = new BackBtnInfo();
		info.m_Obj = obj;
		info.m_FuncName = funcName;
		m_BackBtnInfoList.Add(info);
	}

	public static void BackRemove()
	{
		if (m_BackBtnInfoList.Count > 0)
		{
			m_BackBtnInfoList.RemoveAt(m_BackBtnInfoList.Count - 1);
		}
	}

	public static void BackInfoClear()
	{
		m_BackBtnInfoList.Clear();
		m_BackBtnDisableCoolTime = 0f;
	}

	public static void SetBackBtnDisableCoolTime()
	{
		m_BackBtnDisableCoolTime = BACK_BTN_DISABLE_TIME;
	}

	public static GameObject GetCurrentTopPopup()
	{
		if (m_BackBtnInfoList.Count == 0)
		{
			return null;
		}
		return m_BackBtnInfoList[m_BackBtnInfoList.Count - 1].m_Obj;
	}

	/// <summary>
	/// Called every frame by the scene. A back key press goes to the newest handler whose object
	/// still exists; a wait window or a short cool time after a scene change blocks it.
	/// </summary>
	public static void CheckBackBtn()
	{
		if (m_BackBtnDisableCoolTime > 0f)
		{
			m_BackBtnDisableCoolTime -= Time.deltaTime;
			return;
		}

		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}

		if (m_ShowWaitWndCount > 0)
		{
			return;
		}

		while (m_BackBtnInfoList.Count > 0)
		{
			BackBtnInfo info = m_BackBtnInfoList[m_BackBtnInfoList.Count - 1];
			if (info.m_Obj == null)
			{
				m_BackBtnInfoList.RemoveAt(m_BackBtnInfoList.Count - 1);
				continue;
			}

			info.m_Obj.SendMessage(info.m_FuncName);
			SetBackBtnDisableCoolTime();
			return;
		}
	}
	#endregion

	#region Notice
	static GameObject GetGameStateNoticeUI(GameStateNoticeUI.NoticeT noticeT)
	{
		switch (noticeT)
		{
			case GameStateNoticeUI.NoticeT.TOP: return UIManager.GetCommonUI(UIManager.CommonUI.GameStateNoticeT);
			case GameStateNoticeUI.NoticeT.TOP2: return UIManager.GetCommonUI(UIManager.CommonUI.GameStateNoticeT2);
			case GameStateNoticeUI.NoticeT.BOTTOM: return UIManager.GetCommonUI(UIManager.CommonUI.GameStateNoticeB);
			case GameStateNoticeUI.NoticeT.BOTTOM2: return UIManager.GetCommonUI(UIManager.CommonUI.GameStateNoticeB2);
			case GameStateNoticeUI.NoticeT.CENTER: return UIManager.GetCommonUI(UIManager.CommonUI.GameStateNoticeC);
		}
		return null;
	}

	/// <summary>
	/// A remain time of 0 keeps the banner's default, -1 keeps it open until GameStateNoticeHide.
	/// </summary>
	public static void GameStateNotice(GameStateNoticeUI.NoticeT noticeT, int textID, float remainTime = 0f)
	{
		GameObject noticeObj = GetGameStateNoticeUI(noticeT);
		if (noticeObj == null)
		{
			return;
		}
		noticeObj.SetActive(true);

		GameStateNoticeUI noticeUI = noticeObj.GetComponent<GameStateNoticeUI>();
		if (noticeUI == null)
		{
			return;
		}
		noticeUI.PopUp(textID);
		if (remainTime != 0f)
		{
			noticeUI.SetRemainTime(remainTime);
		}
	}

	public static void GameStateNotice(GameStateNoticeUI.NoticeT noticeT, string content, float remainTime = 0f)
	{
		GameObject noticeObj = GetGameStateNoticeUI(noticeT);
		if (noticeObj == null)
		{
			return;
		}
		noticeObj.SetActive(true);

		GameStateNoticeUI noticeUI = noticeObj.GetComponent<GameStateNoticeUI>();
		if (noticeUI == null)
		{
			return;
		}
		noticeUI.PopUp(content);
		if (remainTime != 0f)
		{
			noticeUI.SetRemainTime(remainTime);
		}
	}

	public static void GameStateNoticeHide(GameStateNoticeUI.NoticeT noticeT)
	{
		GameObject noticeObj = GetGameStateNoticeUI(noticeT);
		if (noticeObj == null || noticeObj.activeSelf == false)
		{
			return;
		}

		GameStateNoticeUI noticeUI = noticeObj.GetComponent<GameStateNoticeUI>();
		if (noticeUI != null)
		{
			noticeUI.SetHide();
		}
	}

	/// <summary>
	/// Broadcasts a high-grade part drop to the chat server: the finder's name and the item as
	/// "stage,item id,grade".
	/// </summary>
	public static void SendNoticeParts(string nickName, _BaseItem item, EnumDefine.PartsNoticeStageT stageT)
	{
		if (item == null)
		{
			return;
		}

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0},{1},{2}", (int)stageT, item.GetId(), item.GetGrade());
		TcpSendHelper.Instance.sendMsg_Notice(nickName, GeneralDefine.m_SB.ToString());
	}

	public static void SetZoneClearUI(GameObject zoneClearUIObj)
	{
		m_ZoneClearUIObj = zoneClearUIObj;
	}

	/// <summary>
	/// Shows the zone clear banner of the infinity tower, or hides it.
	/// </summary>
	public static void ZoneClearNotice(bool bShow)
	{
		if (m_ZoneClearUIObj == null)
		{
			return;
		}
		m_ZoneClearUIObj.SetActive(bShow);
	}

	public static void CheckShowMissionCompleteUI(int missionID, int missionLv)
	{
		if (missionID <= 0)
		{
			return;
		}

		GameObject completeUI = UIManager.GetCommonUI(UIManager.CommonUI.MissionCompleteUI);
		if (completeUI == null)
		{
			return;
		}
		completeUI.SetActive(true);

		MissionCompleteUI script = completeUI.GetComponent<MissionCompleteUI>();
		if (script != null)
		{
			script.SetInfo(missionID, missionLv);
		}
	}
	#endregion

	#region Chat
	public static void SetChatUI(ChatUI chatUI)
	{
		m_ChatUI = chatUI;
	}

	public static ChatUI GetChatUI()
	{
		return m_ChatUI;
	}

	public static void SetLineChatUI(LineChatUI lineChatUI)
	{
		m_LineChatUI = lineChatUI;
	}

	public static LineChatUI GetLineChatUI()
	{
		return m_LineChatUI;
	}

	/// <summary>
	/// Prints an already formatted line ("name : message") in the scene's chat window and on its
	/// one-line chat.
	/// </summary>
	public static void UpdateChatContent(ChatUI.ChatT chatT, string content)
	{
		if (m_ChatUI != null)
		{
			m_ChatUI.PrintTalk(chatT, content, -1);
		}
		if (m_LineChatUI != null)
		{
			m_LineChatUI.PrintNotice(content);
		}
	}

	/// <summary>
	/// Prints the line in both the full and the mini common chat windows.
	/// </summary>
	public static void PrintTalk_ChatMiniAndFull(ChatUI.ChatT chatT, string content)
	{
		UIManager.CommonUI[] chatTypes = { UIManager.CommonUI.ChatUI, UIManager.CommonUI.ChatUI_Mini };
		for (int i = 0; i < chatTypes.Length; ++i)
		{
			GameObject chatObj = UIManager.GetCommonUI(chatTypes[i]);
			if (chatObj == null)
			{
				continue;
			}
			ChatUI chatUI = chatObj.GetComponent<ChatUI>();
			if (chatUI != null)
			{
				chatUI.PrintTalk(chatT, content, -1);
			}
		}
	}
	#endregion

	#region Prefab
	/// <summary>
	/// Loads the prefab once into src (from its asset bundle, else from Resources under path) and,
	/// with bInstantiate, makes one instance under the parent into obj. Both refs are kept, so later
	/// calls reuse them.
	/// </summary>
	public static void LoadPrefabUIEx(Transform parentTrans, ref GameObject src, ref GameObject obj, string path, string name, string bundleName, bool bInstantiate = true)
	{
		LoadSource(ref src, path, name, bundleName);
		if (src == null || bInstantiate == false || obj != null)
		{
			return;
		}

		obj = (GameObject)Object.Instantiate(src);
		obj.name = name;
		obj.transform.parent = parentTrans;
		obj.transform.localPosition = src.transform.localPosition;
		obj.transform.localRotation = src.transform.localRotation;
		obj.transform.localScale = src.transform.localScale;
		if (parentTrans != null)
		{
			SetLayer(obj, parentTrans.gameObject.layer);
		}
	}

	/// <summary>
	/// Same as LoadPrefabUIEx for scene objects: the instance keeps the prefab's layers.
	/// </summary>
	public static void LoadPrefab(Transform parentTrans, ref GameObject src, ref GameObject obj, string path, string name, string bundleName)
	{
		LoadSource(ref src, path, name, bundleName);
		if (src == null || obj != null)
		{
			return;
		}

		obj = (GameObject)Object.Instantiate(src);
		obj.name = name;
		obj.transform.parent = parentTrans;
		obj.transform.localPosition = src.transform.localPosition;
		obj.transform.localRotation = src.transform.localRotation;
		obj.transform.localScale = src.transform.localScale;
	}

	static void LoadSource(ref GameObject src, string path, string name, string bundleName)
	{
		if (src != null)
		{
			return;
		}

		AssetBundleManager.BundleInfo bundle = AssetBundleManager.GetBundleInfo(bundleName);
		if (bundle != null)
		{
			AssetBundle assetBundle = AssetBundleManager.getAssetBundle(NetworkHelper.patchUrl + bundle.name, bundle.version);
			if (assetBundle != null)
			{
				src = assetBundle.Load(name, typeof(GameObject)) as GameObject;
			}
		}

		if (src == null)
		{
			src = Resources.Load(path + name, typeof(GameObject)) as GameObject;
		}

		if (src == null)
		{
			SDebug.Log("Load Fail : " + path + name);
		}
	}

	public static UIAtlas LoadAtlas(string path, string atlasName, string bundleName = "BasicUI.unity3d")
	{
		if (string.IsNullOrEmpty(atlasName))
		{
			return null;
		}

		UIAtlas atlas;
		if (m_AtlasCache.TryGetValue(atlasName, out atlas) && atlas != null)
		{
			return atlas;
		}

		GameObject atlasObj = null;
		LoadSource(ref atlasObj, path, atlasName, bundleName);
		if (atlasObj == null)
		{
			return null;
		}

		atlas = atlasObj.GetComponent<UIAtlas>();
		m_AtlasCache[atlasName] = atlas;
		return atlas;
	}

	/// <summary>
	/// Leaves at least num children under the grid, making the missing ones from itemSrc. With
	/// bShowAll the first num children are shown; otherwise all start hidden and the caller shows
	/// the ones it fills. Children past num are always hidden.
	/// </summary>
	public static void MakeGridNum(GameObject gridObj, int num, GameObject itemSrc, bool bShowAll = false)
	{
		if (gridObj == null || itemSrc == null)
		{
			return;
		}

		Transform gridTrans = gridObj.transform;
		while (gridTrans.childCount < num)
		{
			GameObject item = (GameObject)Object.Instantiate(itemSrc);
			item.name = itemSrc.name;
			item.transform.parent = gridTrans;
			item.transform.localPosition = Vector3.zero;
			item.transform.localRotation = Quaternion.identity;
			item.transform.localScale = Vector3.one;
			item.layer = gridObj.layer;
		}

		for (int i = 0; i < gridTrans.childCount; ++i)
		{
			gridTrans.GetChild(i).gameObject.SetActive(bShowAll && i < num);
		}
	}

	public static void SetLayer(GameObject obj, int layer)
	{
		if (obj == null)
		{
			return;
		}
		obj.layer = layer;
		Transform trans = obj.transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			SetLayer(trans.GetChild(i).gameObject, layer);
		}
	}
	#endregion

	#region Lobby
	static LobbyScene GetLobbyScene()
	{
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj == null)
		{
			return null;
		}
		return lobbyObj.GetComponent<LobbyScene>();
	}

	static TownScene GetTownScene()
	{
		GameObject townObj = GameObject.Find("_TownScene");
		if (townObj == null)
		{
			return null;
		}
		return townObj.GetComponent<TownScene>();
	}

	static GameScene GetGameScene()
	{
		GameObject gameObj = GameObject.Find("_GameScene");
		if (gameObj == null)
		{
			return null;
		}
		return gameObj.GetComponent<GameScene>();
	}

	static GameObject FindObjectWith<T>() where T : Component
	{
		T script = Object.FindObjectOfType(typeof(T)) as T;
		if (script == null)
		{
			return null;
		}
		return script.gameObject;
	}

	static void GoShopInLobby(string kind)
	{
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj == null)
		{
			SDebug.Log("Not Found _LobbyScene");
			return;
		}
		lobbyObj.SendMessage("PushShopBtnKind", kind);
	}

	public static void GoShopRubyTabFuncInLobby()
	{
		GoShopInLobby("PushRubyBtn");
	}

	public static void GoShopGoldTabFuncInLobby()
	{
		GoShopInLobby("PushGoldBtn");
	}

	public static void GoShopTorchFuncInLobby()
	{
		GoShopInLobby("PushTorchHornBtn");
	}

	public static void GoShopEtcFuncInLobby()
	{
		GoShopInLobby("PushEtcBtn");
	}

	public static void LockStageMapSwipe(bool bLock)
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}
		GameObject selectStageUI = lobbyScene.GetSelectStageUI();
		if (selectStageUI != null)
		{
			selectStageUI.SendMessage(bLock ? "OnLockSwipe" : "OnUnlockSwipe");
		}
	}

	/// <summary>
	/// A short pick cool time keeps the tap that closed a popup from also picking a stage node.
	/// </summary>
	public static void SetNodePickCoolTimeInStageSelectExUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}
		GameObject selectStageUI = lobbyScene.GetSelectStageUI();
		if (selectStageUI == null)
		{
			return;
		}
		SelectStageExUI script = selectStageUI.GetComponent<SelectStageExUI>();
		if (script != null)
		{
			script.SetNodePickCoolTime(NODE_PICK_COOLTIME);
		}
	}

	/// <summary>
	/// Opens the general inventory over the current screen on the group that has no room left.
	/// </summary>
	public static void ShowInvenArrangeUI(EnumDefine.ItemGroupT itemGroupT)
	{
		GameObject invenUI = GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			invenUI.SendMessage("SetArrangeInvenT", itemGroupT);
		}
	}

	/// <summary>
	/// Opens the inventory of the group and asks to extend it.
	/// </summary>
	public static void ShowInvenArrangeExtendUI(EnumDefine.ItemGroupT itemGroupT)
	{
		ShowInvenArrangeUI(itemGroupT);
		GameObject invenUI = GetInven_GeneralInvenUI();
		if (invenUI != null)
		{
			invenUI.SendMessage("PushInvenExtendBtn");
		}
	}

	public static void ShowGreateSuccessEff()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}
		GameObject successUI = lobbyScene.GetGreateSuccessUI();
		if (successUI != null)
		{
			successUI.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the weapon skill level-up result for the item: the success or fail effect.
	/// </summary>
	public static void ShowWeaponSkillLevelUpEff(_BaseItem item, bool bSuccess, bool bLimitBreak = false)
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}
		GameObject effUI = lobbyScene.GetWeaponSkillLevelUp();
		if (effUI == null)
		{
			return;
		}
		effUI.SetActive(true);
		effUI.SendMessage("SetInfo", new object[] { item, bSuccess, bLimitBreak });
	}

	/// <summary>
	/// A promotion flashes the screen on the result; an unchanged rank shows no effect.
	/// </summary>
	public static void ShowEffChangePvpRank(bool bUp)
	{
		if (bUp)
		{
			FxManager.PlayFlashEff();
		}
	}

	public static void ShowResultChangeRandomPartsUI(_BaseItem item, Popup_ChangePartsAbility_ResultUI.ChangeT changeT)
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return;
		}
		GameObject popup = lobbyScene.GetPopupChangeRandomPartsUI();
		if (popup == null)
		{
			return;
		}
		popup.SetActive(true);
		Popup_ChangePartsAbility_ResultUI script = popup.GetComponent<Popup_ChangePartsAbility_ResultUI>();
		if (script != null)
		{
			script.SetChangeT(changeT);
			script.SetItem(item);
		}
	}

	/// <summary>
	/// True when the next level of the skill exists, the hero has its required level and the
	/// player holds the gold it costs.
	/// </summary>
	public static bool IsLearnSkillbyGold(EnumDefine.JobT jobT, int heroLv, int skillID, int skillLv)
	{
		int nextSkillBaseID = FileManager.GetSkillBaseID(jobT, skillID, skillLv + 1);
		if (nextSkillBaseID <= 0)
		{
			return false;
		}

		SkillBaseData nextSkillBaseData = FileManager.findSkillBaseFromId(nextSkillBaseID);
		if (nextSkillBaseData == null)
		{
			return false;
		}

		return heroLv >= nextSkillBaseData.NeedLv && PlayerDataManager.GetGold() >= nextSkillBaseData.Gold;
	}

	/// <summary>
	/// True when any skill of the active hero's tree of that kind (SkillT.None: any kind) can be
	/// learned with gold now.
	/// </summary>
	public static bool IsExistNewMarkInSkillList(EnumDefine.SkillT skillT)
	{
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		if (heroInfo == null)
		{
			return false;
		}

		int numSkill = FileManager.GetNumSkillTreeJobFromId(jobT);
		for (int i = 0; i < numSkill; ++i)
		{
			SkillTreeJobData skillTreeJobData = FileManager.findSkillTreeJobFromNum(jobT, i);
			if (skillTreeJobData == null)
			{
				continue;
			}
			if (skillT != EnumDefine.SkillT.None && skillTreeJobData.Type != skillT)
			{
				continue;
			}

			PlayerDataManager.SkillInfo skillInfo = heroInfo.GetSkillInfo(skillTreeJobData.SkillTreeID);
			int skillLv = (skillInfo != null) ? skillInfo.m_Lv : 0;
			if (IsLearnSkillbyGold(jobT, heroInfo.m_Lv, skillTreeJobData.SkillTreeID, skillLv))
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region Finders
	public static GameObject GetInven_GeneralInvenUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene != null)
		{
			return lobbyScene.GetInven_GeneralInvenUI();
		}
		TownScene townScene = GetTownScene();
		if (townScene != null)
		{
			return townScene.GetInven_GeneralInvenUI();
		}
		return null;
	}

	public static bool IsCreateWaitRoom_PartyUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null && lobbyScene.IsCreateWaitRoom_PartyUI();
	}

	public static GameObject GetWaitRoom_PartyUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetWaitRoom_PartyUI() : null;
	}

	public static GameObject GetWaitRoom_SingleUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetWaitRoom_SingleUI() : null;
	}

	public static GameObject GetInven_CharInfoUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_CharInfoUI() : null;
	}

	public static GameObject GetInven_RuneInfoUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_RuneInfoUI() : null;
	}

	public static GameObject GetInven_LvGrowthUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_LvGrowthUI() : null;
	}

	public static GameObject GetInven_MixUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_MixUI() : null;
	}

	public static GameObject GetInven_RankUpUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_RankUpUI() : null;
	}

	public static GameObject GetInven_LimitBreakUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_ItemLimitBreakUI() : null;
	}

	public static GameObject GetInven_PetLvGrowthUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_PetLvGrowthUI() : null;
	}

	public static GameObject GetInven_PetUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetInven_PetUI() : null;
	}

	public static GameObject GetInven_SubPartsUI()
	{
		return FindObjectWith<Inven_CharSubPartsUI>();
	}

	public static GameObject GetPopUpPetInfoUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPopUpPetInfoUI() : null;
	}

	public static GameObject GetPopUpPetSummonUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPopUpPetSummonUI() : null;
	}

	public static GameObject GetPopUpPetSummonResultUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPopUpPetSummonResultUI() : null;
	}

	public static PopUpPackageSelUI GetPopUpPackageUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene == null)
		{
			return null;
		}
		GameObject packageUI = lobbyScene.GetPopUpPackageUI();
		return packageUI != null ? packageUI.GetComponent<PopUpPackageSelUI>() : null;
	}

	public static GameObject GetPopUpPartsDecompUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPopUpPartsDecompUI() : null;
	}

	public static GameObject GetGachaStraightResultUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPopUpGachaStraightResultUI() : null;
	}

	public static GameObject GetPosAdventUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPosAdventUI() : null;
	}

	public static GameObject GetPartsChangeUI()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPartsChangeUI() : null;
	}

	public static GameObject GetPvpPrivateUI()
	{
		return FindObjectWith<PvpPrivateUI>();
	}

	public static GameObject GetBasicWebViewUI_InLobby()
	{
		LobbyScene lobbyScene = GetLobbyScene();
		return lobbyScene != null ? lobbyScene.GetPopUpBasicWebViewUI() : null;
	}

	public static GameObject GetBasicWebViewUI_InTitle()
	{
		GameObject titleObj = GameObject.Find("TitleSceneMain");
		if (titleObj == null)
		{
			return null;
		}
		TitleSceneMain titleSceneMain = titleObj.GetComponent<TitleSceneMain>();
		return titleSceneMain != null ? titleSceneMain.GetPopUpBasicWebViewUI() : null;
	}

	public static GameObject GetPopUpIDTransferUI()
	{
		GameObject titleObj = GameObject.Find("TitleSceneMain");
		if (titleObj == null)
		{
			return null;
		}
		TitleSceneMain titleSceneMain = titleObj.GetComponent<TitleSceneMain>();
		return titleSceneMain != null ? titleSceneMain.GetPopUpIDTransferUI() : null;
	}

	/// <summary>
	/// The item popup of whichever scene is running: lobby, town or stage.
	/// </summary>
	public static GameObject GetPopUpItemUI()
	{
		return FromRunningScene(lobby => lobby.GetPopUpItemUI(), town => town.GetPopUpItemUI(), game => game.GetPopUpItemUI());
	}

	public static GameObject GetPopUpItemRuneUI()
	{
		return FromRunningScene(lobby => lobby.GetPopUpItemRuneUI(), town => town.GetPopUpItemRuneUI(), game => game.GetPopUpItemRuneUI());
	}

	public static GameObject GetPopUpItemSkillInfoUI()
	{
		return FromRunningScene(lobby => lobby.GetPopUp_ItemSkillInfoUI(), town => town.GetPopUp_ItemSkillInfoUI(), game => game.GetPopUp_ItemSkillInfoUI());
	}

	/// <summary>
	/// Asks the running scene, looked for in the order lobby, town, stage, for one of its popups.
	/// </summary>
	static GameObject FromRunningScene(System.Func<LobbyScene, GameObject> fromLobby, System.Func<TownScene, GameObject> fromTown, System.Func<GameScene, GameObject> fromGame)
	{
		LobbyScene lobbyScene = GetLobbyScene();
		if (lobbyScene != null)
		{
			return fromLobby(lobbyScene);
		}
		TownScene townScene = GetTownScene();
		if (townScene != null)
		{
			return fromTown(townScene);
		}
		GameScene gameScene = GetGameScene();
		if (gameScene != null)
		{
			return fromGame(gameScene);
		}
		return null;
	}

	public static GameObject GetSiegePopUpBattleLogUI()
	{
		return FindObjectWith<GvGSiegeBattleLogUI>();
	}

	/// <summary>
	/// The defender buttons popup of the siege screen that is up (the battle screen or the ready
	/// screen), which keeps it hidden until a defender is picked.
	/// </summary>
	public static GameObject GetSiegeDefenderPopUpUI()
	{
		GameObject playUIObj = FindObjectWith<GvGSiegePlayUI>();
		if (playUIObj != null)
		{
			return playUIObj.GetComponent<GvGSiegePlayUI>().GetDefenderPopUpBtnsObj();
		}
		GameObject readyUIObj = FindObjectWith<GvGSiegeReadyUI>();
		if (readyUIObj != null)
		{
			return readyUIObj.GetComponent<GvGSiegeReadyUI>().GetDefenderPopUpBtnsObj();
		}
		return null;
	}

	public static GameObject GetPopUp_IfTowerInstantClearRewardUI()
	{
		return FindObjectWith<IfTowerInstantClearRewardUI>();
	}

	public static GameObject GetPopUp_TrTowerInstantClearRewardUI()
	{
		return FindObjectWith<TrTowerInstantClearRewardUI>();
	}
	#endregion

	#region Battle
	/// <summary>
	/// Shows the virtual pad of the stage, or hides it during results and cinemas.
	/// </summary>
	public static void SetActiveControlPad(bool bActive)
	{
		GameObject padObj = GameObject.Find("UI Root/Camera/Anchor(BottomLeft)");
		if (padObj != null)
		{
			padObj.SetActive(bActive);
		}
	}

	/// <summary>
	/// Shows or hides the skill, rush, potion and auto play buttons together.
	/// </summary>
	public static void SetActiveGameTopUIs(bool bActive)
	{
		for (int i = 0; i < UIManager.m_SkillBtns.Length; ++i)
		{
			if (UIManager.m_SkillBtns[i] != null)
			{
				UIManager.m_SkillBtns[i].SetActive(bActive);
			}
		}

		GameObject[] btnObjs = { UIManager.m_RushBtn, UIManager.m_HpPotionBtn, UIManager.m_MpPotionBtn, UIManager.m_AutoPlayBtn, UIManager.m_ComboUI };
		for (int i = 0; i < btnObjs.Length; ++i)
		{
			if (btnObjs[i] != null)
			{
				btnObjs[i].SetActive(bActive);
			}
		}
	}

	/// <summary>
	/// Shows or hides the auto retry button of the stage.
	/// </summary>
	public static void SetActiveRetryMacro(bool bActive)
	{
		GameObject retryBtn = FindObjectWith<AutoRetryBtn_GameScene>();
		if (retryBtn != null)
		{
			retryBtn.SetActive(bActive);
		}
	}

	static GameObject GetDeadUIRoot(string rootName)
	{
		GameObject deadRoot = GameObject.Find("UI Root/Camera/_InDead");
		if (deadRoot == null)
		{
			return null;
		}
		Transform root = deadRoot.transform.FindChild(rootName);
		return root != null ? root.gameObject : null;
	}

	/// <summary>
	/// The dead popup of the room type, loaded by GameScene when the hero fell.
	/// </summary>
	public static void ShowDeadUI()
	{
		string rootName = PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY ? "DeadPartyRoot" : "DeadSingleRoot";
		GameObject root = GetDeadUIRoot(rootName);
		if (root != null)
		{
			root.SetActive(true);
		}
	}

	public static void HideDeadUI()
	{
		GameObject partyRoot = GetDeadUIRoot("DeadPartyRoot");
		if (partyRoot != null)
		{
			partyRoot.SetActive(false);
		}
		GameObject singleRoot = GetDeadUIRoot("DeadSingleRoot");
		if (singleRoot != null)
		{
			singleRoot.SetActive(false);
		}
	}

	static BossStatusUI GetBossStatusUI()
	{
		GameObject bossStatus = GameObject.Find("BossStatusUI");
		if (bossStatus == null)
		{
			return null;
		}
		return bossStatus.GetComponent<BossStatusUI>();
	}

	/// <summary>
	/// Boss monsters get the boss HP bar; other grades have none.
	/// </summary>
	public static void AddMonStatusUI(_BaseMonster mon)
	{
		if (mon == null || mon.GetGrade() != EnumDefine.MonGrade.BOSS)
		{
			return;
		}
		BossStatusUI statusUI = GetBossStatusUI();
		if (statusUI != null)
		{
			statusUI.Add(mon.GetName());
		}
	}

	public static void RemoveMonStatusUI(_BaseMonster mon)
	{
		if (mon == null || mon.GetGrade() != EnumDefine.MonGrade.BOSS)
		{
			return;
		}
		BossStatusUI statusUI = GetBossStatusUI();
		if (statusUI != null)
		{
			statusUI.Remove(mon.GetName());
		}
	}

	/// <summary>
	/// The boss the player's hero hits becomes the one on the bar.
	/// </summary>
	public static void ChangeMonStatusUI(_BaseMonster mon)
	{
		if (mon == null || mon.GetGrade() != EnumDefine.MonGrade.BOSS)
		{
			return;
		}
		BossStatusUI statusUI = GetBossStatusUI();
		if (statusUI != null)
		{
			statusUI.ChangeDsp(mon.GetName());
		}
	}

	public static void RefreshMonAttributeType(_BaseMonster mon)
	{
		if (mon == null)
		{
			return;
		}
		BossStatusUI statusUI = GetBossStatusUI();
		if (statusUI != null)
		{
			statusUI.RefreshMonAttributeType(mon.GetName());
		}
	}

	public static void ResetSkillCoolTime()
	{
		for (int i = 0; i < UIManager.m_SkillBtnScript.Length; ++i)
		{
			if (UIManager.m_SkillBtnScript[i] != null)
			{
				UIManager.m_SkillBtnScript[i].ResetCoolTime();
			}
		}
	}

	/// <summary>
	/// Resets every skill button, the item skill and the pet skill, as after a revive.
	/// </summary>
	public static void ResetCoolTime()
	{
		ResetSkillCoolTime();
		if (UIManager.m_ItemSkillBtnScript != null)
		{
			UIManager.m_ItemSkillBtnScript.ResetCoolTime();
		}
		if (UIManager.m_PetSkillBtnScript != null)
		{
			UIManager.m_PetSkillBtnScript.ResetCoolTime();
		}
	}

	/// <summary>
	/// The floating party invite button stays only while an invitation is still open.
	/// </summary>
	public static void CheckInviteParty()
	{
		GameObject inviteObj = UIManager.GetCommonUI(UIManager.CommonUI.ButtonInviteUI);
		if (inviteObj == null)
		{
			return;
		}
		Button_InviteUI inviteUI = inviteObj.GetComponent<Button_InviteUI>();
		inviteObj.SetActive(inviteUI != null && inviteUI.GetInviteRoomID() > 0);
	}

	public static void HideInviteParty()
	{
		GameObject inviteObj = UIManager.GetCommonUI(UIManager.CommonUI.ButtonInviteUI);
		if (inviteObj != null)
		{
			inviteObj.SetActive(false);
		}
		GameObject invitePopup = UIManager.GetCommonUI(UIManager.CommonUI.PopUpInviteGameUI);
		if (invitePopup != null)
		{
			invitePopup.SetActive(false);
		}
	}
	#endregion
}
