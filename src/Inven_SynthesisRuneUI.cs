/*
 * Drives a rune synthesis screen where three material slots (Top, Left, Right) feed a Center slot
 * that shows the result. SetInitInfo clears every slot and puts the chosen rune in Top, which
 * makes it the main rune and loads the rate, powder and ruby costs through SetRateMaterialInfo.
 * InputRune and PopRune then fill or clear Left and Right, and m_RuneStackCount tracks how many
 * material slots are filled. Both synthesis buttons check that all three slots are filled and that
 * enough powder (and, for the ruby button, rubies) is owned before sending the request. The answer
 * arrives through RecvSynthesis, which runs Result_Start to play effects, update the inventory and
 * lock the buttons, and PushBackBtn restores the inventory screen and hides this one.
 */
using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// 룬합성UI.
/// </summary>
public class Inven_SynthesisRuneUI : MonoBehaviour {
	/// <summary>
	/// Indexes into the per-slot arrays: Top, Left and Right (0..2) are the material slots and
	/// Center (3) is the result slot. Loops bounded by Center touch only the materials, while loops
	/// bounded by Max also include the result. Min shares 0 with Top, and changing these values
	/// changes which anchor and item script each slot uses.
	/// </summary>
	private enum RunePosT	// Be careful the rune number. 
	{
		None = -1,
		Min = 0,
		Top = 0,
		Left = 1,
		Right = 2,		
		Center = 3,
		Max = 4
	}

	public UILabel m_LabelTitle;
	
	public UILabel m_LabelLeftBtnStart;
	public UILabel m_LabelLeftBtnDesc_01;
	public UILabel m_LabelLeftBtnDesc_02;
	public UILabel m_LabelLeftBtnMPNum;
	
	public UILabel m_LabelRightBtnStart;
	public UILabel m_LabelRightBtnDesc_01;
	public UILabel m_LabelRightBtnDesc_02;
	public UILabel m_LabelRightBtnMPNum;

	public UILabel m_LabelRightBtnRubyNum;

	public UILabel m_LabelOwnedMPDesc;
	public UILabel m_LabelOwnedMPowderCnt;
	
	/// <summary>
	/// Captured in Awake from the right-button labels only; SetBtnLeftColor and SetBtnRightColor
	/// restore these when enabling, so both buttons share the right button's original colors.
	/// </summary>
	private Color m_LabelStartDefultColor;
	private Color m_LabelDesc01DefultColor;
	private Color m_LabelDesc02DefultColor;
	private Color m_LabelMPNumDefultColor;
	private Color m_LabelRubyNumDefultColor;

	public UIButton m_BtnLeft;
	public UIButton m_BtnRight;

	private GameObject m_InvenItemSrc;
	/// <summary>
	/// Inspector-set anchors, one per RunePosT value: Awake spawns an item view under each, and
	/// Result_Start parents its effects to them.
	/// </summary>
	public GameObject[] m_GuidePos = new GameObject[(int)RunePosT.Max];
	private GameObject[]			m_RuneItemObj = new GameObject[(int)RunePosT.Max];
	private InvenItem_UnitUI[]	m_RuneItemScript = new InvenItem_UnitUI[(int)RunePosT.Max];
	
	/// <summary>
	/// Rune held in the Top slot. It is set only by InputRune when Top is empty and cleared by
	/// ResetMaterialRuneStack and PushBackBtn.
	/// </summary>
	private _BaseItem m_MainRune = null;
	private _BaseItem m_ResultRune = null;
	/// <summary>
	/// Count of filled material slots: InputRune adds one, PopRune subtracts one per match, and
	/// ResetMaterialRuneStack sets it back to 0.
	/// </summary>
	private int m_RuneStackCount = 0;
	/// <summary>
	/// Full-screen blocker looked up in SetInitInfo. Result_Start shows it for the whole result
	/// sequence and hides it at the end.
	/// </summary>
	private GameObject m_ForNoInputObj = null;

	private bool m_bRuneSynthesisComplete = false;			// 룬 합성을 끝마친후은 버튼 조작 불가능해야함

	private float m_SucessRate = 0;				// 합성 성공 확률 E-Sucess_rate/N-Sucess_rate
	private int m_MaterialCode = -1;			// 가루 종류
	private int m_MaterialCount = 0;			// 필요 가루  E-Sucess_NeedCM/N-Sucess_NeedCM
	private int m_RubyCount = 0;				// 필요 루비 Ruby_Cost/Ruby_Cost
	private int m_OwnedMPowderCnt = 0;			// 소유중인 가루 갯수
	private int m_OwnedRubyCnt = 0;				// 소유중인 보석 갯수

	/// <summary>
	/// Holds one in-progress effect per material slot, so it is sized by Center (3) rather than
	/// Max.
	/// </summary>
	private GameObject[] m_Eff_Ing = new GameObject[(int)RunePosT.Center];
	private GameObject m_Eff_Success = null;
	private GameObject m_Eff_Fail = null;

	public _BaseItem GetMainRune()
	{
		return m_MainRune;
	}

	public int GetMainRuneID()
	{
		// Dereferences m_MainRune, which is null before SetInitInfo places a rune and after
		// PushBackBtn, so callers need a Top rune in place.
		return m_MainRune.GetId();
	}

	public int GetRuneStackCount()
	{
		return m_RuneStackCount;
	}

	public bool GetSynthesisComplete()
	{
		return m_bRuneSynthesisComplete;
	}

	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelLeftBtnStart);
		UIHelper.ResetUILabelContent(m_LabelLeftBtnDesc_01);
		UIHelper.ResetUILabelContent(m_LabelLeftBtnDesc_02);
		UIHelper.ResetUILabelContent(m_LabelLeftBtnMPNum);
		UIHelper.ResetUILabelContent(m_LabelRightBtnStart);
		UIHelper.ResetUILabelContent(m_LabelRightBtnDesc_01);
		UIHelper.ResetUILabelContent(m_LabelRightBtnDesc_02);
		UIHelper.ResetUILabelContent(m_LabelRightBtnMPNum);
		UIHelper.ResetUILabelContent(m_LabelRightBtnRubyNum);
		UIHelper.ResetUILabelContent(m_LabelOwnedMPDesc);
		UIHelper.ResetUILabelContent(m_LabelOwnedMPowderCnt);

		// Spawns one inventory item view per slot, Center included, and keeps its InvenItem_UnitUI
		// so later code can fill or empty that slot. The same m_InvenItemSrc is passed by ref to
		// every call.
		for (int i = 0; i < (int)RunePosT.Max; ++i)
		{
			UIHelper.LoadPrefabUIEx(m_GuidePos[i].transform, ref m_InvenItemSrc, ref m_RuneItemObj[i], "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d", true);
			m_RuneItemScript[i] = m_RuneItemObj[i].GetComponent<InvenItem_UnitUI>();
			m_RuneItemObj[i].SetActive(true);
		}
		
		// Read after the labels are reset; these are the colors the button color methods restore
		// when enabling.
		m_LabelStartDefultColor = m_LabelRightBtnStart.color;
		m_LabelDesc01DefultColor = m_LabelRightBtnDesc_01.color;
		m_LabelDesc02DefultColor = m_LabelRightBtnDesc_02.color;
		m_LabelMPNumDefultColor = m_LabelRightBtnMPNum.color;
		m_LabelRubyNumDefultColor = m_LabelRightBtnRubyNum.color;
	}

	void OnDestroy()
	{
		m_LabelTitle=null;
		m_LabelLeftBtnStart=null;
		m_LabelLeftBtnDesc_01=null;
		m_LabelLeftBtnDesc_02=null;
		m_LabelLeftBtnMPNum=null;
		m_LabelRightBtnStart=null;
		m_LabelRightBtnDesc_01=null;
		m_LabelRightBtnDesc_02=null;
		m_LabelRightBtnMPNum=null;
		m_LabelRightBtnRubyNum=null;
		m_LabelOwnedMPDesc=null;
		m_LabelOwnedMPowderCnt=null;
		m_BtnLeft=null;
		m_BtnRight=null;

		for (int i = 0; i < (int)RunePosT.Max; ++i)
		{
			m_GuidePos[i] = null;
		}
		m_GuidePos = null;
		m_InvenItemSrc=null;

		for (int i = 0; i < (int)RunePosT.Max; ++i)
		{			
			m_RuneItemObj[i] = null;
		}
		m_RuneItemObj=null;
		
		m_MainRune=null;
		m_ResultRune=null;
		m_ForNoInputObj=null;

		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			m_Eff_Ing[i] = null;
		}
		m_Eff_Ing=null;
		m_Eff_Success=null;
		m_Eff_Fail=null;
	}

	void OnEnable()
	{

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		UIHelper.SetLabelContent(m_LabelTitle, 5374, false);
		UIHelper.SetLabelContent(m_LabelLeftBtnStart, 5374, true);
		UIHelper.SetLabelContent(m_LabelLeftBtnDesc_02, 5375, false);
		UIHelper.SetLabelContent(m_LabelRightBtnStart, 5374, true);
		UIHelper.SetLabelContent(m_LabelRightBtnDesc_02, 5375, false);
		UIHelper.SetLabelContent(m_LabelOwnedMPDesc, 5394, true);
		// Shows whatever m_OwnedMPowderCnt holds at Start; Update rewrites this label whenever the
		// polled count changes.
		m_LabelOwnedMPowderCnt.text = m_OwnedMPowderCnt.ToString();
	}

	/// <summary>
	/// init.
	/// </summary>
	public void SetInitInfo(_BaseItem targetRune)
	{
		// Registers PushBackBtn on this object as the back-button handler.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		
		// The path must exist in the scene; otherwise a lookup returns null and the chained calls
		// throw.
		m_ForNoInputObj = GameObject.Find("UI Root/Camera").transform.FindChild("_Panel_ForNoInput").gameObject;

		m_bRuneSynthesisComplete = false;

		// Order matters: the slots are emptied and the count zeroed first, so InputRune finds Top
		// empty and takes targetRune as the main rune, which also loads the costs.
		ResetMaterialRuneStack();
		// Both buttons start enabled here; only Result_Start disables them.
		SetBtnLeftColor(true);
		SetBtnRightColor(true);
		
		InputRune(targetRune);
	}

	/// <summary>
	/// Reset.
	/// </summary>
	private void ResetMaterialRuneStack()
	{
		// Empties all four slots, the Center result included.
		for (int i = 0; i < (int)RunePosT.Max; i++)
		{
			m_RuneItemScript[i].SetEmpty();
		}
		m_ResultRune = null;
		m_MainRune = null;
		m_RuneStackCount = 0;

	}

	private void SetRateMaterialInfo(EnumDefine.QualityT quality, bool eventState)
	{
		// Costs come from the table row for the main rune's quality. The event flag picks the E or
		// N rate, powder type and powder count, while the ruby cost is the same in both branches.
		RuneSynthesisProbData runeSynthesisProbData = FileManager.findRuneSynthesisProbData(quality);

		if (eventState)
		{
			m_SucessRate	= runeSynthesisProbData.EProb;
			m_MaterialCode	= runeSynthesisProbData.EMaterialCd;
			m_MaterialCount	= runeSynthesisProbData.EMaterialCnt;
			m_RubyCount		= runeSynthesisProbData.Ruby;
		}
		else
		{
			m_SucessRate	= runeSynthesisProbData.NProb;
			m_MaterialCode	= runeSynthesisProbData.NMaterialCd;
			m_MaterialCount	= runeSynthesisProbData.NMaterialCnt;
			m_RubyCount		= runeSynthesisProbData.Ruby;
		}

		// Set Rate Infomation.
		m_LabelLeftBtnDesc_01.text	 = m_SucessRate.ToString("F0") + "%";
		m_LabelLeftBtnMPNum.text	 = m_MaterialCount.ToString();
		// The right button is always labeled 100% and reuses the same powder count plus the ruby
		// cost. The left rate above is formatted with F0, so 35.6 shows as 36%.
		m_LabelRightBtnDesc_01.text	 = 100 + "%";
		m_LabelRightBtnMPNum.text	 = m_MaterialCount.ToString();
		m_LabelRightBtnRubyNum.text	 = m_RubyCount.ToString();
		// These owned counts are snapshots. Both synthesis buttons re-count powder before sending,
		// and the ruby button reads rubies live instead of using m_OwnedRubyCnt.
		m_OwnedMPowderCnt			 = ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.MagicPowder, m_MaterialCode);
		m_OwnedRubyCnt				 = PlayerDataManager.GetRuby();
	}

	/// <summary>
	/// Pushes the back button.
	/// </summary>
	public void PushBackBtn()
	{
		// UI 푸쉬
		UIHelper.BackRemove();
		// Clears the inventory selection, then reopens the character info screen and reads its
		// equip tab to decide which list the general inventory reloads.
		ItemHelper.ClearSelectedInfo();

		GameObject charInfoUIObj = UIHelper.GetInven_CharInfoUI();
		Inven_CharInfoUI.EquipT equipT = Inven_CharInfoUI.EquipT.None;
		if (charInfoUIObj != null)
		{
			charInfoUIObj.SetActive(true);
			Inven_CharInfoUI charInfoUiScript = charInfoUIObj.GetComponent<Inven_CharInfoUI>();
			equipT = charInfoUiScript.GetCurEquipT();
		}

		// The SUB tab reloads the inventory in SUBPARTS mode. Any other tab, including None when
		// the character info screen is absent, uses GENERAL, and both paths then send
		// PushInvenT_RUNE.
		if (equipT == Inven_CharInfoUI.EquipT.SUB)
		{
			GameObject generalInvenUIObj = UIHelper.GetInven_GeneralInvenUI();
			generalInvenUIObj.SendMessage("ResetIgnoreItemInList");
			generalInvenUIObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS);
			generalInvenUIObj.SendMessage("PushInvenT_RUNE");
		}
		else
		{
			GameObject generalInvenUIObj = UIHelper.GetInven_GeneralInvenUI();
			generalInvenUIObj.SendMessage("ResetIgnoreItemInList");
			generalInvenUIObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
			generalInvenUIObj.SendMessage("PushInvenT_RUNE");
		}
		
		// 선택정보 전부 가짜로 전환함.
		for (int i = 0; i < (int)RunePosT.Center; i++) 
		{
			// Only the material slots are deselected; ResetMaterialRuneStack below then empties
			// all four slots, Center included.
			if (m_RuneItemScript[i].GetBaseItem() != null)
			{	
				m_RuneItemScript[i].GetBaseItem().SetItemSelected(false);
				m_RuneItemScript[i].SetEmpty();
			}
		}
		
		ResetMaterialRuneStack();

		m_MainRune = null;
		m_ResultRune = null;

		m_OwnedMPowderCnt = 0;
		m_OwnedRubyCnt = 0;

		// Drops the effect references only; the effect objects themselves are not destroyed here.
		for(int i = 0; i < (int)RunePosT.Center; i++)	m_Eff_Ing[i] = null;
		m_Eff_Success = null;
		m_Eff_Fail = null;

		// Hides the screen. Because the main rune is now null, SetInitInfo has to run again before
		// the next use.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Synthesis the rune button.
	/// </summary>
	public void SynthesisRuneBtn()
	{
		// Slot uids start at -1, but any empty slot aborts with a popup, so a sent array always
		// holds three slot uids.
		int[] uidInfo = new int[(int)RunePosT.Center];
		for (int i = 0; i < (int)RunePosT.Center; ++i) { uidInfo[i] = -1; }
		// 룬 3개를 설정해준다
		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			if (m_RuneItemScript[i].GetBaseItem() != null)
			{
				uidInfo[i] = m_RuneItemScript[i].GetUid();
			}
			else
			{
				SndManager.PlaySnd(148);
				UIHelper.PopupUI_SmallOk(5400, null);
				return;
			}
		}

		// 가루를 소비하며, 가루가 부족하면 팝업을 띄워준다
		m_OwnedMPowderCnt = ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.MagicPowder, m_MaterialCode);
		// Powder is re-counted from the inventory now. For example, owning 4 with m_MaterialCount
		// 5 shows the shortage popup and sends nothing.
		if (m_OwnedMPowderCnt < m_MaterialCount)
		{
			SndManager.PlaySnd(148);
			UIHelper.PopupUI_SmallOk(5395, null);
			return;
		}

		// The false flag marks the powder-only request; the answer comes back through
		// RecvSynthesis.
		HttpSendHelper.Instance.SendMsg_RuneSynthsis(uidInfo, false);
	}

	/// <summary>
	/// Synthesis the rune button.
	/// </summary>
	public void SynthesisRuneRubyBtn()
	{
		// Runs the same slot and powder checks as SynthesisRuneBtn, followed by a ruby check.
		int[] uidInfo = new int[(int)RunePosT.Center];
		for (int i = 0; i < (int)RunePosT.Center; ++i) { uidInfo[i] = -1; }
		// 룬 3개를 설정해준다
		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			if (m_RuneItemScript[i].GetBaseItem() != null)
			{
				uidInfo[i] = m_RuneItemScript[i].GetUid();
			}
			else
			{
				SndManager.PlaySnd(148);
				UIHelper.PopupUI_SmallOk(5400, null);
				return;
			}
		}

		// 가루와 루비가 부족하면 팝업을 띄워준다
		m_OwnedMPowderCnt = ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.MagicPowder, m_MaterialCode);
		if (m_OwnedMPowderCnt < m_MaterialCount)
		{
			SndManager.PlaySnd(148);
			UIHelper.PopupUI_SmallOk(5395, null);
			return;
		}

		// Rubies are read live here. On a shortage, the popup offers a jump to the shop's ruby tab
		// through GoShopRubyTabFuncInLobby.
		if (PlayerDataManager.GetRuby() < m_RubyCount)
		{
			SndManager.PlaySnd(148);
			UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false);
			return;
		}

		// The true flag selects the ruby request.
		HttpSendHelper.Instance.SendMsg_RuneSynthsis(uidInfo, true);
	}

	/// <summary>
	/// Results the start.
	/// </summary>
	/// <returns>The start.</returns>
	/// <param name="answer">Answer.</param>
	IEnumerator Result_Start(NetMessages.RuneSynthsisAns answer)
	{
		// Blocks input for the whole sequence. Only the end of this coroutine hides the blocker
		// again.
		m_ForNoInputObj.SetActive(true);

		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			// Puts an in-progress effect on each material anchor at its origin; the 1.5s wait
			// below matches the 1.50 duration passed to PlayEff2D.
			m_Eff_Ing[i] = FxManager.PlayEff2D(28, 1.50f);
			m_Eff_Ing[i].transform.parent = m_GuidePos[i].transform;
			m_Eff_Ing[i].transform.localPosition = new Vector3(0, 0, 0);
		}
		
		SndManager.PlaySnd(186);

		yield return new WaitForSeconds(1.50f);

		// Material slots are emptied once the effect ends. Top is cleared too, while m_MainRune
		// still holds the rune.
		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			m_RuneItemScript[i].SetEmpty();
		}
		

		// A value of 1 is success and 0 is failure; anything else is only logged, and the shared
		// inventory update below still runs.
		if (answer.success == 1)
		{	//성공
			if (answer.newrune != null)
			{
				// Each new rune in the answer becomes a _BaseItem and gets a new mark after all
				// rune new marks are cleared, then is added to the player's items. It is shown in
				// Center with a success effect, pushed out through PushSelf 1.5s later, and a
				// mission count for its quality is recorded. Several runes run one after another,
				// each replacing m_ResultRune.
				for (int i = 0; i < answer.newrune.Count; ++i)
				{
					m_ResultRune = new _BaseItem();
					CommonHelper.SetBaseItemInfo(answer.newrune[i], ref m_ResultRune);

					if (m_ResultRune != null)
					{
						// NEW LABEL 초기화 후, 부여
						ItemHelper.AllDisableNewMarkInItemList(EnumDefine.ItemGroupT.Rune);
						m_ResultRune.SetItemSelected(false);
						m_ResultRune.SetNewMark(true);
						
						PlayerDataManager.AddItem(m_ResultRune);

						m_Eff_Success = FxManager.PlayEff2D(29, 1.50f);
						m_Eff_Success.transform.parent = m_GuidePos[(int)RunePosT.Center].transform;
						m_Eff_Success.transform.localPosition = new Vector3(0, 0, 0);

						SndManager.PlaySnd(187);
						
						m_RuneItemScript[(int)RunePosT.Center].SetInfo(m_ResultRune);
						m_RuneItemScript[(int)RunePosT.Center].SetHideSelectedUI(true);
						m_RuneItemScript[(int)RunePosT.Center].SetInvenDspT(Inven_InventoryUI.DisplayT.RUNESYNTHESIS);
						m_RuneItemScript[(int)RunePosT.Center].SetDspT(EnumDefine.InvenUnitDspT.Reward);

						yield return new WaitForSeconds(1.50f);

						SndManager.PlaySnd(148);
						m_RuneItemScript[(int)RunePosT.Center].PushSelf();
						PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.GETPLUSRUNE_BYRUNEMIX, 1, (int)m_ResultRune.GetQuality());
					}
					else
						SDebug.Log("m_ResultRune is Null");
					
					SDebug.Log(m_ResultRune.GetId());
				}
			}

			// Refreshes the general inventory list and its rune new marks so the added rune shows
			// up.
			GameObject generalInvenUIObj = UIHelper.GetInven_GeneralInvenUI();
			if (generalInvenUIObj != null)
			{
				generalInvenUIObj.SetActive(true);
				generalInvenUIObj.SendMessage("SetListInfoRefresh");
				generalInvenUIObj.SendMessage("CheckNewMark", EnumDefine.ItemGroupT.Rune);
			}
		}
		else if(answer.success == 0)
		{	// 실패
			SDebug.Log("Rune Synthesis Fail");

			// NEW LABEL 초기화
			ItemHelper.AllDisableNewMarkInItemList(EnumDefine.ItemGroupT.Rune);
			
			m_Eff_Fail = FxManager.PlayEff2D(30, 1.50f);
			m_Eff_Fail.transform.parent = m_GuidePos[(int)RunePosT.Center].transform;
			m_Eff_Fail.transform.localPosition = new Vector3(0, 0, 0);

			SndManager.PlaySnd(188);
			
			yield return new WaitForSeconds(1.50f);

			SndManager.PlaySnd(148);
			// The failure popup calls PushBackBtn when confirmed, which closes this screen.
			UIHelper.PopupUI_SmallOk(5401, PushBackBtn);

			GameObject generalInvenUIObj = UIHelper.GetInven_GeneralInvenUI();
			if (generalInvenUIObj != null)
			{
				generalInvenUIObj.SetActive(true);
				generalInvenUIObj.SendMessage("SetListInfoRefresh");
				generalInvenUIObj.SendMessage("CheckNewMark", EnumDefine.ItemGroupT.Rune);
			}
		}
		else
		{
			SDebug.Log("error : Unkown Inven_SynthesisRuneUI");
		}

		// Re-counts powder and adopts the server's ruby total instead of subtracting costs
		// locally.
		m_OwnedMPowderCnt = ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.MagicPowder, m_MaterialCode);
		PlayerDataManager.SetRuby(answer.curruby);

		// Delete all used rune.
		if (answer.dritems != null)
		{
			// Stack counts of the consumed runes (dritems) and other items (diitems) are updated
			// by uid; the diitems update runs only when dritems is present.
			for (int i = 0; i < answer.dritems.Count; ++i)
			{
				ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Rune, answer.dritems);
			}

			if (answer.diitems != null)
			for (int i = 0; i < answer.diitems.Count; ++i)
			{
				ItemHelper.UpdateItemStackCountbyUidEx(EnumDefine.ItemGroupT.Min, answer.diitems);
			}
		}

		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			m_RuneItemScript[i].SetEmpty();
		}

		ItemHelper.ClearSelectedInfo();

		// Disables both buttons and sets the complete flag, so this screen can't start another
		// synthesis until SetInitInfo re-enables them.
		SetBtnLeftColor(false);
		SetBtnRightColor(false);

		m_ForNoInputObj.SetActive(false);

		m_bRuneSynthesisComplete = true;

		yield return null;
	}
	
	/// <summary>
	/// 패킷 Recv
	/// </summary>
	/// <param name="answer"></param>
	public void RecvSynthesis(NetMessages.RuneSynthsisAns answer)
	{
		// Starts the result sequence as a coroutine on this MonoBehaviour, so the object must be
		// active when the answer arrives.
		StartCoroutine(Result_Start(answer));
	}

	#region Set Stack

	/// <summary>
	/// Input Rune.
	/// </summary>
	/// <param name="targetRune">Target rune.</param>
	public void InputRune(_BaseItem targetRune)
	{
		// Read on every insert but used only when the rune lands in Top.
		bool eventState = PlayerDataManager.IsOnTimeEvent(EnumDefine.TimeEventT.RUNE_SYNTHESIS);

		// Fills the first empty material slot in Top, Left, Right order. For example, with Top and
		// Left filled the rune goes to Right and the count becomes 3. With all three filled
		// nothing changes and only an error is logged.
		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{
			if (m_RuneItemScript[i].GetBaseItem() == null)
			{
				if (i == (int)RunePosT.Top)
				{
					m_MainRune = targetRune;
					SetRateMaterialInfo(targetRune.GetQuality(), eventState);
				}
				else
				{
					SndManager.PlaySnd(34);
				}

				m_RuneItemScript[i].SetInfo(targetRune);
				m_RuneItemScript[i].SetHideSelectedUI(true);
				m_RuneItemScript[i].SetInvenDspT(Inven_InventoryUI.DisplayT.RUNESYNTHESIS);
				m_RuneItemScript[i].SetDspT(EnumDefine.InvenUnitDspT.Reward);
				m_RuneItemScript[i].HideNewMark();

				++m_RuneStackCount;
				return;
			}
			
		}
		SDebug.Log("Error : Stack is Full.");
	}


	public void PopRune(_BaseItem targetRune)
	{
		// Removes targetRune from Left or Right by reference; the Top rune can't be popped this
		// way. Each matching slot is cleared and decrements the count once.
		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{			
			if (i != (int)RunePosT.Top &&
			    m_RuneItemScript[i].GetBaseItem() == targetRune)
			{
				m_RuneItemScript[i].SetEmpty();
				// Stack count is decrease.
				--m_RuneStackCount;
				SndManager.PlaySnd(34);
			}
		}
	}

	/// <summary>
	/// Returns the material slot holding targetRune by reference (0 Top, 1 Left, 2 Right), or -1 if
	/// it is not placed; Center is not searched.
	/// </summary>
	public int ThisRunePos(_BaseItem targetRune)
	{
		for (int i = 0; i < (int)RunePosT.Center; ++i)
		{			
			if (m_RuneItemScript[i].GetBaseItem() == targetRune)
				return i;
		}

		return -1;
	}
	#endregion

	#region Button Color

	/// <summary>
	/// 왼쪽 버튼 색상 조작
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> is enable.</param>
	private void SetBtnLeftColor(bool isEnable)
	{
		// Enabling restores the colors captured in Awake; disabling tints every label with the
		// button's disabledColor.
		if (isEnable)
		{
			m_BtnLeft.isEnabled						= true;
			m_LabelLeftBtnStart.color				= m_LabelStartDefultColor;
			m_LabelLeftBtnDesc_01.color				= m_LabelDesc01DefultColor;
			m_LabelLeftBtnDesc_02.color				= m_LabelDesc02DefultColor;
			m_LabelLeftBtnMPNum.color				= m_LabelMPNumDefultColor;
		}
		else
		{
			m_BtnLeft.isEnabled						= false;
			m_LabelLeftBtnStart.color				= m_BtnLeft.disabledColor;
			m_LabelLeftBtnDesc_01.color				= m_BtnLeft.disabledColor;
			m_LabelLeftBtnDesc_02.color				= m_BtnLeft.disabledColor;
			m_LabelLeftBtnMPNum.color				= m_BtnLeft.disabledColor;
		}
	}

	/// <summary>
	/// 오른쪽 버튼 색상 조작
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> is enable.</param>
	private void SetBtnRightColor(bool isEnable)
	{
		if (isEnable)
		{
			m_BtnRight.isEnabled					= true;
			m_LabelRightBtnStart.color				= m_LabelStartDefultColor;
			m_LabelRightBtnDesc_01.color			= m_LabelDesc01DefultColor;
			m_LabelRightBtnDesc_02.color			= m_LabelDesc02DefultColor;
			m_LabelRightBtnMPNum.color				= m_LabelMPNumDefultColor;
			m_LabelRightBtnRubyNum.color			= m_LabelRubyNumDefultColor;
		}
		else
		{
			m_BtnRight.isEnabled					= false;
			m_LabelRightBtnStart.color				= m_BtnRight.disabledColor;
			m_LabelRightBtnDesc_01.color			= m_BtnRight.disabledColor;
			m_LabelRightBtnDesc_02.color			= m_BtnRight.disabledColor;
			m_LabelRightBtnMPNum.color				= m_BtnRight.disabledColor;
			m_LabelRightBtnRubyNum.color			= m_BtnRight.disabledColor;
		}
	}

	void MarerialCheck()
	{
		int			OwnedMPowderCnt	= ItemHelper.GetNumInvenItemByItemT(EnumDefine.ItemT.MagicPowder, 1);
		int			OwnedRubyCnt	= PlayerDataManager.GetRuby();

		if (OwnedMPowderCnt >= m_MaterialCount)
		{
			if (OwnedRubyCnt >= m_RubyCount)
			{	// 양쪽 버튼 다 켜줌
				SetBtnLeftColor(true);
				SetBtnRightColor(true);
			}
			else
			{	// 가루 버튼만 켜줌
				SetBtnLeftColor(true);
			}
		}
	}

	#endregion

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// Polls each frame and rewrites the owned-powder label only when the MagicPowder count for
		// id 5004 changes. This also overwrites m_OwnedMPowderCnt, which the synthesis methods
		// re-read anyway.
		if (m_OwnedMPowderCnt != ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.MagicPowder, 5004))
		{
			m_OwnedMPowderCnt = ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.MagicPowder, 5004);
			m_LabelOwnedMPowderCnt.text = m_OwnedMPowderCnt.ToString();
		}
	}
}
