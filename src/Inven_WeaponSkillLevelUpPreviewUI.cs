/*
 * Shows a preview for raising an item's skill level by one. SetInfo copies the item, raises the
 * copy's skill level and recomputes its bonuses, then shows the before and after stat percents,
 * success rates and gold and ruby costs. A button is enabled only when the player holds at least
 * its cost, and the ruby button is hidden once the item's level reaches
 * GeneralDefine.m_ItemSkillMax. The two button handlers only forward the press by SendMessage to
 * the level-up inventory UI reached through LobbyScene.
 */
using UnityEngine;

public class Inven_WeaponSkillLevelUpPreviewUI : MonoBehaviour {
	public UILabel m_LabelTopText;
	public UILabel m_LabelItemSkillLvUpResult;
	public UILabel m_LabelAdditionalStat;
	public UILabel m_LabelAdditionalStatPercentBefore;
	public UILabel m_LabelAdditionalStatPercentAfter;
	public UILabel m_LabelUseGoldBtnSucessPrecent;
	public UILabel m_LabelUseGoldBtnNeedCnt;
	public UILabel m_LabelUseRubyBtnSucessPrecent;
	public UILabel m_LabelUseRubyBtnNeedCnt;
	public ItemSkillInfoUI m_ItemSkillInfoBefore;
	public ItemSkillInfoUI m_ItemSkillInfoAfter;
	public UIButton m_RubyBtn;
	public UIButton m_GoldBtn;

	/// <summary>
	/// The item being previewed; SetInfo leaves it unchanged and applies the level change only to a
	/// copy.
	/// </summary>
	private _BaseItem m_MainItem = null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTopText);
		UIHelper.ResetUILabelContent(m_LabelItemSkillLvUpResult);
		UIHelper.ResetUILabelContent(m_LabelAdditionalStat);
		UIHelper.ResetUILabelContent(m_LabelAdditionalStatPercentBefore);
		UIHelper.ResetUILabelContent(m_LabelAdditionalStatPercentAfter);
		UIHelper.ResetUILabelContent(m_LabelUseGoldBtnSucessPrecent);
		UIHelper.ResetUILabelContent(m_LabelUseGoldBtnNeedCnt);
		UIHelper.ResetUILabelContent(m_LabelUseRubyBtnSucessPrecent);
		UIHelper.ResetUILabelContent(m_LabelUseRubyBtnNeedCnt);
	}

	void OnDestroy()
	{
		m_LabelTopText						= null;
		m_LabelItemSkillLvUpResult			= null;
		m_LabelAdditionalStat				= null;
		m_LabelAdditionalStatPercentBefore	= null;
		m_LabelAdditionalStatPercentAfter	= null;
		m_LabelUseGoldBtnSucessPrecent		= null;
		m_LabelUseGoldBtnNeedCnt			= null;
		m_LabelUseRubyBtnSucessPrecent		= null;
		m_LabelUseRubyBtnNeedCnt			= null;
		m_ItemSkillInfoBefore				= null;
		m_ItemSkillInfoAfter				= null;
		m_RubyBtn							= null;
		m_GoldBtn							= null;
		m_MainItem							= null;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		UIHelper.SetContent(m_LabelTopText, 5532, false);
		UIHelper.SetContent(m_LabelItemSkillLvUpResult, 5528, false);
		UIHelper.SetContent(m_LabelAdditionalStat, 5528, true);
	}

	public void SetInfo(_BaseItem item, int goldRate, int needGold, int rubyRate, int needRuby)
	{
		m_MainItem = item;

		// The copy keeps the real item's level intact. SetBonusAttAndDef recomputes the copy's
		// stats for its new level, so a level 3 item previews level 4.
		_BaseItem resultItem	= new _BaseItem();

		resultItem.Copy(m_MainItem);
		resultItem.SetItemSkillLevel(m_MainItem.GetItemSkillLevel() + 1);
		resultItem.SetBonusAttAndDef();

		/// 아이템옵션레벨 설정 후 퍼센트 다시 계산.
		UIHelper.SetContentArgs(m_LabelAdditionalStatPercentBefore, 5526, true, m_MainItem.GetItemSkillLvStatBonusPercent());
		UIHelper.SetContentArgs(m_LabelAdditionalStatPercentAfter, 5526, true, resultItem.GetItemSkillLvStatBonusPercent());

		UIHelper.SetContentArgs(m_LabelUseGoldBtnSucessPrecent, 5006, false, goldRate);
		UIHelper.SetContentArgs(m_LabelUseRubyBtnSucessPrecent, 5006, false, rubyRate);

		// Empties the shared StringBuilder before each use; without this, earlier text would
		// remain in it.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}", needGold);
		UIHelper.SetContent(m_LabelUseGoldBtnNeedCnt, GeneralDefine.m_SB.ToString());
			
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}", needRuby);
		UIHelper.SetContent(m_LabelUseRubyBtnNeedCnt, GeneralDefine.m_SB.ToString());

		// An equal amount enables the button; for example, 1000 gold against needGold 1000 passes.
		if (PlayerDataManager.GetGold() >= needGold)
		{
			m_GoldBtn.isEnabled			= true;
			m_LabelUseGoldBtnNeedCnt.color		= m_GoldBtn.defaultColor;
			m_LabelUseGoldBtnSucessPrecent.color		= m_GoldBtn.defaultColor;
		}
		else
		{
			m_GoldBtn.isEnabled				= false;
			m_LabelUseGoldBtnNeedCnt.color	= m_GoldBtn.disabledColor;
			m_LabelUseGoldBtnSucessPrecent.color	= m_RubyBtn.disabledColor;
		}

		if (PlayerDataManager.GetRuby() >= needRuby)
		{
			m_RubyBtn.isEnabled				= true;
			m_LabelUseRubyBtnNeedCnt.color	= m_RubyBtn.defaultColor;
			m_LabelUseRubyBtnSucessPrecent.color	= m_RubyBtn.defaultColor;
		}
		else
		{
			m_RubyBtn.isEnabled				= false;
			m_LabelUseRubyBtnNeedCnt.color	= m_RubyBtn.disabledColor;
			m_LabelUseRubyBtnSucessPrecent.color	= m_RubyBtn.disabledColor;
		}

		// 특정 레벨 이상되면 숨김(퀘스트용으로 표시 해제)
		if (m_MainItem.GetItemSkillLevel() >= GeneralDefine.m_ItemSkillMax)
		{
			m_RubyBtn.gameObject.SetActive(false);
		}
		else
		{
			m_RubyBtn.gameObject.SetActive(true);
		}

		m_ItemSkillInfoBefore.SetInfo(m_MainItem, false);
		m_ItemSkillInfoAfter.SetInfo(resultItem, false);
	}

	public void PushBuyfromGoldBtn()
	{
		// Finds the lobby scene root by name. If it or the level-up inventory UI is missing, the
		// press is ignored.
		GameObject topObj = GameObject.Find("_LobbyScene");
	
		if (topObj != null)
		{	
			LobbyScene		topObjScript = topObj.GetComponent<LobbyScene>();
			GameObject	invenObj = topObjScript.GetInven_WeaponSkillLevelUpInvenUI();
	
			if (invenObj != null)
			{
				invenObj.SendMessage("PushBuyfromGoldBtn");
			}
		}
	}

	public void PushBuyfromRubyBtn()
	{
		// Follows the same route as PushBuyfromGoldBtn but sends PushBuyfromRubyBtn.
		GameObject topObj = GameObject.Find("_LobbyScene");
	
		if (topObj != null)
		{	
			LobbyScene		topObjScript = topObj.GetComponent<LobbyScene>();
			GameObject	invenObj = topObjScript.GetInven_WeaponSkillLevelUpInvenUI();
	
			if (invenObj != null)
			{
				invenObj.SendMessage("PushBuyfromRubyBtn");
			}
		}
	}

	// Update is called once per frame
	void Update () {	
	}
}
