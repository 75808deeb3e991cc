/*
 * A costume preview panel: SetCurentJobT picks the job, then InitCostumeInfo loads that job's open
 * costume shop entries onto the buttons and selects the first. PushCostumeBtn stores the chosen
 * shop entry and its package entry, asks the lobby scene to show the item on the preview hero, and
 * calls SetCostumeInfo to fill in the name and both prices, using step-up prices while that season
 * event runs. The single and package buy buttons open a confirm popup. Its OK callback checks
 * rubies and passes the purchase to the shop unit object by message. SetCostumeInfo and the buy
 * handlers read m_ShopData and m_PackageShopData, so a costume must be selected before they run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreviewHeroUI_new : MonoBehaviour
{
	public GameObject[] m_ObjCostumeBtn = null;
	public GameObject[] m_ObjSelectCostumeBtn = null;
	public UISprite[] m_SpriteCostumeBtn = null;

	public GameObject[] m_CostumeSetObj = null;
	public UILabel[] m_LabelCostumeSet = null;

	public GameObject m_ObjCostuemGachaBtn = null;
	public GameObject m_ObjCostuemContinuityGachaBtn = null;

	public UILabel m_LabelTItleCostume;
	public UILabel m_LabelCostumeName;

	public UILabel m_LabelGacha;
	public UILabel m_LabelGachaCost;
	public UILabel m_LabelContinuityGacha;
	public UILabel m_LabelContinuityGachaCost;

	public UILabel m_LabelPlayerRuby;

	public UILabel m_LabelDescCostume;

	public UILabel m_LabelCancel;

	/// <summary>
	/// Last ruby value written to the label, so Update rewrites it only when the balance changes;
	/// since it starts at 0, a balance of 0 leaves the label as Awake reset it until the balance
	/// moves.
	/// </summary>
	int m_CurRuby = 0;

	private bool m_bInit = false;

	/// <summary>
	/// Replaced by SetCostumeList; entry i is shown on button i, and PushCostumeBtn reads it by the
	/// same index.
	/// </summary>
	List<ShopData> m_ListCostume = new List<ShopData>();
	/// <summary>
	/// Shop entry of the selected costume; null until PushCostumeBtn has matched a button.
	/// </summary>
	ShopData m_ShopData = null;
	/// <summary>
	/// Package entry found through m_ShopData.PackageID; priced and bought by the continuity
	/// (package) button.
	/// </summary>
	ShopData m_PackageShopData = null;

	/// <summary>
	/// Receiver of the PopupSel_BuyOK and PopupSel_PackageBuyOK messages; if it is never set, a
	/// confirmed purchase does nothing here.
	/// </summary>
	GameObject m_ShopUnitObj = null;

	EnumDefine.JobT m_CurJobT = EnumDefine.JobT.NONE;

	public GameObject m_EventEventStepUpGacha_01;
	public UILabel m_LabelEventStepUpGacha_01;
	public GameObject m_EventEventStepUpGacha_02;
	public UILabel m_LabelEventStepUpGacha_02;


	/// <summary>
	/// Set by SetCostumeInfo; when true, the matching buy button charges the step-up price instead
	/// of the shop price.
	/// </summary>
	bool m_bEnableStepupGacha_01 = false;
	int m_StepUpPrice_01 = 0;
	bool m_bEnableStepupGacha_02 = false;
	int m_StepUpPrice_02 = 0;



	// Use this for initialization
	void Awake()
	{

		// Labels are cleared here and given text in Start or later by the info methods.
		UIHelper.ResetUILabelContent(m_LabelTItleCostume);
		UIHelper.ResetUILabelContent(m_LabelCostumeName);

		UIHelper.ResetUILabelContent(m_LabelGacha);
		UIHelper.ResetUILabelContent(m_LabelGachaCost);
		UIHelper.ResetUILabelContent(m_LabelContinuityGacha);
		UIHelper.ResetUILabelContent(m_LabelContinuityGachaCost);

		UIHelper.ResetUILabelContent(m_LabelPlayerRuby);

		UIHelper.ResetUILabelContent(m_LabelDescCostume);
		UIHelper.ResetUILabelContent(m_LabelCancel);

		UIHelper.ResetUILabelContent(m_LabelEventStepUpGacha_01);
		UIHelper.ResetUILabelContent(m_LabelEventStepUpGacha_02);

		UIHelper.ResetUILabelContentArray(m_LabelCostumeSet);

		// Step-up badges start hidden; SetCostumeInfo shows them only when a step-up price
		// applies.
		m_EventEventStepUpGacha_01.SetActive(false);
		m_EventEventStepUpGacha_02.SetActive(false);

	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetContent(m_LabelGacha, StringDefine.LABEL5181);
		// Both gacha buttons take the same text entry; the continuity label passes an extra true
		// flag.
		UIHelper.SetContent(m_LabelContinuityGacha, StringDefine.LABEL5181, true);

		UIHelper.SetContent(m_LabelCancel, StringDefine.LABEL455);

		UIHelper.SetContent(m_LabelTItleCostume, StringDefine.LABEL564);
		UIHelper.SetContent(m_LabelDescCostume, StringDefine.LABEL5238);
	
		UIHelper.SetContent(m_LabelEventStepUpGacha_01, StringDefine.LABEL5254);
		UIHelper.SetContent(m_LabelEventStepUpGacha_02, StringDefine.LABEL5254);

		for(int i=0;i<m_LabelCostumeSet.Length;i++)
		{
			UIHelper.SetContent(m_LabelCostumeSet[i], StringDefine.LABEL5330);
		}
		

	}

	void OnDestroy()
	{
		m_LabelTItleCostume = null;
		m_LabelCostumeName = null;

		m_LabelGacha = null;
		m_LabelGachaCost = null;
		m_LabelContinuityGacha = null;
		m_LabelContinuityGachaCost = null;


		m_LabelPlayerRuby = null;

		m_LabelDescCostume = null;
		m_LabelCancel = null;

		m_ObjCostuemGachaBtn = null;
		m_ObjCostuemContinuityGachaBtn = null;

		// These loops assume the inspector arrays were assigned; a null array would throw here.
		for (int i = 0; i < m_ObjCostumeBtn.Length; i++)
			m_ObjCostumeBtn[i] = null;
		m_ObjCostumeBtn = null;

		for (int i = 0; i < m_ObjSelectCostumeBtn.Length; i++)
			m_ObjSelectCostumeBtn[i] = null;
		m_ObjSelectCostumeBtn = null;

		for (int i = 0; i < m_SpriteCostumeBtn.Length; i++)
			m_SpriteCostumeBtn[i] = null;
		m_SpriteCostumeBtn = null;

		m_EventEventStepUpGacha_01 = null;

		m_LabelEventStepUpGacha_01 = null;
		m_EventEventStepUpGacha_02 = null;
		m_LabelEventStepUpGacha_02 = null;


		for (int i = 0; i < m_CostumeSetObj.Length; i++)
			m_CostumeSetObj[i] = null;
		m_CostumeSetObj = null;

		for (int i = 0; i < m_LabelCostumeSet.Length; i++)
			m_LabelCostumeSet[i] = null;
		m_LabelCostumeSet = null;
	}

	void SetCostumeList()
	{
		m_ListCostume.Clear();
		// The cleared list is discarded and replaced by the one the lookup returns for the current
		// job.
		m_ListCostume = FileManager.findOpenCostumeData(m_CurJobT);

		// All buttons and set markers are hidden first, so slots without an entry stay hidden.
		for (int i = 0; i < m_ObjCostumeBtn.Length; i++)
			m_ObjCostumeBtn[i].SetActive(false);

		for (int i = 0; i < m_CostumeSetObj.Length; i++)
			m_CostumeSetObj[i].SetActive(false);

		for (int i = 0; i < m_ListCostume.Count; i++)
		{
			// Entries beyond the sprite array's length get no button; the other arrays indexed by
			// i must be at least as long.
			if (m_SpriteCostumeBtn.Length > i)
			{
				m_ObjCostumeBtn[i].SetActive(true);

				// Icon
				UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", m_ListCostume[i].MainImg_Atlas, "BasicUI.unity3d");
				m_SpriteCostumeBtn[i].atlas = atlas;


                EnumDefine.JobT jobT = m_CurJobT;
                GeneralDefine.m_SB.Length = 0;
                // The entry's icon name is used as a format string with the job's name as argument
                // 0, so one entry can name a sprite per job.
                GeneralDefine.m_SB.AppendFormat(m_ListCostume[i].MainImg_Icon, EnumDefine.m_JobTNames[(int)jobT]);
                m_SpriteCostumeBtn[i].spriteName = GeneralDefine.m_SB.ToString();

				
				// If Costume Set Check
				if (i == 0 && ((int)FileManager.findGlobalRefFromId("DSIC_12").Min == 1))
				{
					m_CostumeSetObj[i].SetActive(true);
				}
				else if (i == 1 && ((int)FileManager.findGlobalRefFromId("DSIC_12").Max == 1))
				{
					m_CostumeSetObj[i].SetActive(true);
				}
				else if (i == 2 && ((int)FileManager.findGlobalRefFromId("DSIC_3").Min == 1))
				{
					m_CostumeSetObj[i].SetActive(true);
				}
					
			}
		}

	}

	// Update is called once per frame
	void Update()
	{
		if (m_CurRuby != PlayerDataManager.GetRuby())
		{
			m_CurRuby = PlayerDataManager.GetRuby();
			UIHelper.SetContentArgs(m_LabelPlayerRuby, StringDefine.LABEL565, false, m_CurRuby);
		}
	}

	void InitCostumeInfo()
	{
		// Registers this object so the back action calls PushBackBtn.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
		if (!m_bInit)
		{
			m_bInit = true;
			
		}

		SetCostumeList();

		// Selects the first costume; this needs at least one entry, since PushCostumeBtn reads
		// m_ListCostume[0].
		PushCostumeBtn(m_ObjCostumeBtn[0]);
	}

	public void SetCurentJobT(EnumDefine.JobT jobT)
	{
		// Must be set before InitCostumeInfo, which loads costumes for this job and passes it on
		// to the preview.
		m_CurJobT = jobT;
		
	}
    

	public void SetCostumeInfo()
	{
		m_EventEventStepUpGacha_01.SetActive(false);
		m_EventEventStepUpGacha_02.SetActive(false);

        m_LabelCostumeName.text = m_ShopData.TitleName;
        

		GeneralDefine.m_SB.Length = 0;
		// "{0:n0}" groups thousands, e.g. 1500 becomes "1,500" under a culture that uses commas.
		GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_ShopData.Price);
		m_LabelGachaCost.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)m_PackageShopData.Price);
		m_LabelContinuityGachaCost.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();

		// Cleared before the event check so a previous costume's step-up state does not carry
		// over.
		m_bEnableStepupGacha_01 = false;
		m_StepUpPrice_01 = 0;
		m_bEnableStepupGacha_02 = false;
		m_StepUpPrice_02 = 0;

		// 스탭업 가챠 표시

		if(PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.STEPUPCOSTUME))
		{

			int iGachaCount_01 = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_1);


			// The step-up price depends on how many times it has been bought; it is used only when
			// positive and different from the shop price. For example, shop price 300 and step-up
			// 150 shows 150 with the badge, while a step-up of 300 keeps normal pricing.
			m_StepUpPrice_01 = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.COSTUME_1, iGachaCount_01);


			if (m_StepUpPrice_01 > 0)
			{
				if(m_ShopData.Price != m_StepUpPrice_01)
				{
					m_bEnableStepupGacha_01 = true;
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0:n0}", m_StepUpPrice_01);
					m_LabelGachaCost.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();

					m_EventEventStepUpGacha_01.SetActive(true);
				}
			}
			

			int iGachaCount_10 = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_10);



			// Same rule for the package, using the COSTUME_10 buy count and the package's shop
			// price.
			m_StepUpPrice_02 = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.COSTUME_10, iGachaCount_10);



			if(m_StepUpPrice_02 >0)
			{
				if(m_PackageShopData.Price != m_StepUpPrice_02)
				{
					m_bEnableStepupGacha_02 = true;
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0:n0}", m_StepUpPrice_02);

                    m_LabelContinuityGachaCost.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();

					m_EventEventStepUpGacha_02.SetActive(true);

					
				}

			}
			

		}
		
	}

	

	public void SetShopUnitObj(GameObject shopUnitObj)
	{
		m_ShopUnitObj = shopUnitObj;
	}

	public void PushGachaBtn()
	{
		TextData td = FileManager.findTextDataFromId(StringDefine.LABEL5181);
		if(m_bEnableStepupGacha_01)
		{
			UIHelper.PopupUI_SmallSell(StringDefine.LABEL5256, new PopUpSmallSelUI.FuncOK(GachaBtn_BuyOK), null, td.name, m_StepUpPrice_01, PlayerDataManager.GetRuby());
		}
		else
		{
			// The regular popup also receives how many the current balance covers, e.g. 1000
			// rubies at price 300 gives (int)3.33, which is "3".
			UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(GachaBtn_BuyOK), null, td.name, m_ShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_ShopData.Price)).ToString("#,##0"));
		}
	}

	public void GachaBtn_BuyOK()
	{
		int iAmount = 0;
		// The amount checked is the same price SetCostumeInfo displayed, step-up or regular.
		if(m_bEnableStepupGacha_01)
		{
			iAmount = m_StepUpPrice_01;
		}
		else
		{
			iAmount = (int)m_ShopData.Price;
		}
		// Rubies are checked only for ruby-priced entries; when short, a popup offers the ruby
		// shop tab instead of buying.
		if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY && PlayerDataManager.GetRuby() < iAmount)
		{
			UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, StringDefine.LABEL268, false, StringDefine.LABEL268, true, StringDefine.LABEL269);
		}
		else
		{
			if (m_ShopUnitObj != null)
				m_ShopUnitObj.SendMessage("PopupSel_BuyOK");
		}
	}

	public void PushContinuityGachaBtn()
	{
		TextData td = FileManager.findTextDataFromId(StringDefine.LABEL5181);
		if (m_bEnableStepupGacha_02)
		{
			// The package popups use the text entry's desc, where the single popups use its name.
			UIHelper.PopupUI_SmallSell(StringDefine.LABEL5256, new PopUpSmallSelUI.FuncOK(ContinuityGachaBtn_BuyOK), null, td.desc, m_StepUpPrice_02, PlayerDataManager.GetRuby());
		}
		else
		{
			UIHelper.PopupUI_SmallSell(308, new PopUpSmallSelUI.FuncOK(ContinuityGachaBtn_BuyOK), null, td.desc, m_PackageShopData.Price, PlayerDataManager.GetRuby(), ((int)(PlayerDataManager.GetRuby() / m_PackageShopData.Price)).ToString("#,##0"));
		}
	}

	public void ContinuityGachaBtn_BuyOK()
	{
		int iAmount = 0;
		if (m_bEnableStepupGacha_02)
		{
			iAmount = m_StepUpPrice_02;
		}
		else
		{
			iAmount = (int)m_PackageShopData.Price;
		}

		// The check uses the package entry's own price type, not the single entry's.
		if (m_PackageShopData.PriceT == EnumDefine.ShopPriceT.RUBY && PlayerDataManager.GetRuby() < iAmount)
		{
			UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, StringDefine.LABEL268, false, StringDefine.LABEL268, true, StringDefine.LABEL269);
		}
		else
		{
			if (m_ShopUnitObj != null)
				m_ShopUnitObj.SendMessage("PopupSel_PackageBuyOK");
		}
	}
	

	public void PushBackBtn()
	{
		// Pops the back entry, clears the lobby's preview hero and hides this panel before sliding
		// the gacha UI back in.
		UIHelper.BackRemove();
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
			lobbyScene.SendMessage("ClearPreviewHero");

		gameObject.SetActive(false);

		GameObject gachaUI = GameObject.Find("PF_GachaUI");
		if (gachaUI != null)
		{
			gachaUI.SendMessage("MovePosIn");
		}
		else
		{
			SDebug.Log("Error : Not Found PF_GachaUI");
		}
	}

	public void PushCharRotRect()
	{
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
			lobbyScene.SendMessage("PushCharJobRotRect", m_CurJobT);
	}

	public void PopCharRotRect()
	{
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if (lobbyScene != null)
			lobbyScene.SendMessage("PopCharJobRotRect", m_CurJobT);
	}

	public void PushCostumeBtn(GameObject objBtn)
	{
		// All selection highlights are cleared first, so only the matched slot ends up
		// highlighted.
		for (int i = 0; i < m_ObjSelectCostumeBtn.Length; i++)
			m_ObjSelectCostumeBtn[i].SetActive(false);

		// The button is matched by reference against the first three slots only; for any other
		// object, m_ShopData keeps its previous value and SetCostumeInfo still runs on it.
		if (m_ObjCostumeBtn[0] == objBtn)
		{
			m_ShopData = m_ListCostume[0];
			m_ObjSelectCostumeBtn[0].SetActive(true);

			// 패키지 갖고 옴
			m_PackageShopData = FileManager.findIfShopDataFromId(m_ShopData.PackageID);

			int iItemID = m_ShopData.ItemID;
			ItemData findItem = FileManager.findItemFromId(iItemID, false);

			// The preview is updated only when the item exists and the lobby scene is found; the
			// prices below refresh either way.
			if (findItem != null)
			{
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if (lobbyScene != null)
				{
					LobbyScene _lobbyScene = lobbyScene.GetComponent<LobbyScene>();
					_lobbyScene.SetPreviewHero(findItem, m_CurJobT);
				}
			}
		}
		else if(m_ObjCostumeBtn[1] == objBtn)
		{
			m_ShopData = m_ListCostume[1];
			m_ObjSelectCostumeBtn[1].SetActive(true);

			// 패키지 갖고 옴
			m_PackageShopData = FileManager.findIfShopDataFromId(m_ShopData.PackageID);

			int iItemID = m_ShopData.ItemID;
			ItemData findItem = FileManager.findItemFromId(iItemID, false);

			if (findItem != null)
			{
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if (lobbyScene != null)
				{
					LobbyScene _lobbyScene = lobbyScene.GetComponent<LobbyScene>();
					_lobbyScene.SetPreviewHero(findItem,m_CurJobT);
				}
			}
		}
		else if (m_ObjCostumeBtn[2] == objBtn)
		{
			m_ShopData = m_ListCostume[2];
			m_ObjSelectCostumeBtn[2].SetActive(true);

			// 패키지 갖고 옴
			m_PackageShopData = FileManager.findIfShopDataFromId(m_ShopData.PackageID);

			int iItemID = m_ShopData.ItemID;
			ItemData findItem = FileManager.findItemFromId(iItemID, false);

			if (findItem != null)
			{
				GameObject lobbyScene = GameObject.Find("_LobbyScene");
				if (lobbyScene != null)
				{
					LobbyScene _lobbyScene = lobbyScene.GetComponent<LobbyScene>();
					_lobbyScene.SetPreviewHero(findItem,m_CurJobT);
				}
			}
		}

		
		// Refreshes name, prices and step-up state for the newly selected entry.
		SetCostumeInfo();
	}
}
