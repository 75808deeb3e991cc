/*
 * Shows one item's skill panel: icon, name, description, level against its cap and, when the level
 * is above 0, a stat bonus. SetInfo stores the item and looks up its item, skill and skill-upgrade
 * records through FileManager. If any of these is missing, it hides the whole object. Awake blanks
 * every label, and Start fills the fixed captions and shows the more-info and bonus objects.
 * PushMoreInfoBtn passes the stored item on to the shared item-skill popup.
 */
using UnityEngine;

public class ItemSkillInfoUI : MonoBehaviour {

	//중앙
	public UILabel m_LabelSkillLevel;
	
	public UILabel m_LabelSkillName;
	public UILabel m_LabelSkillDesc;
	public UILabel m_LabelMoreInfoBtn;
	
	public UILabel m_LabelSkillLvBonusText;
	public UILabel m_LabelSkillLvBonusDesc;
	
	//좌상단
	public UISprite m_SprItemSkillIcon;
	//좌하단(더 자세한 정보 버튼)
	public GameObject m_MoreInfoBtnObj;
	public GameObject m_LevelBonusObj;

	//데이터
	_BaseItem m_ItemData;
	/// <summary>
	/// Bonus last computed by SetInfo. It is rewritten only when the skill level is above 0;
	/// otherwise it keeps its earlier value, which is 0 on a new instance.
	/// </summary>
	int m_StatBonusValue = 0;
	/// <summary>
	/// Set by SetInfo. When false, PushMoreInfoBtn does nothing.
	/// </summary>
	bool m_IsShowMoreInfoBtn = true;

	public int GetStatBonusValue()	{ return m_StatBonusValue; }

	// Use this for initialization
	void Awake () {
		UIHelper.ResetUILabelContent(m_LabelSkillLevel);
		UIHelper.ResetUILabelContent(m_LabelSkillName);
		UIHelper.ResetUILabelContent(m_LabelSkillDesc);
		UIHelper.ResetUILabelContent(m_LabelMoreInfoBtn);
		UIHelper.ResetUILabelContent(m_LabelSkillLvBonusText);
		UIHelper.ResetUILabelContent(m_LabelSkillLvBonusDesc);
	}

	public void SetInfo(_BaseItem item, bool showMoreBtn=true)
	{
		m_ItemData = item;
		m_IsShowMoreInfoBtn = showMoreBtn;

		// A null item, or any failed lookup below, deactivates this object and leaves the labels
		// as they were. The item is stored before this check, so a null item also clears the
		// stored one.
		if(m_ItemData == null)
		{
			SDebug.Log("NullReferenceException : item");
			this.gameObject.SetActive(false);
			return;
		}

		//데이터 아치브
		ItemRefData itemRef = FileManager.findItemRefFromId(m_ItemData.GetRefID());
		ItemSkillData skillData = FileManager.findItemSkillFromId(m_ItemData.GetItemSkillType());

		if(itemRef == null)
		{
			SDebug.Log("Error : Not Found ItemRefData.");
			this.gameObject.SetActive(false);
			return;
		}
		if(skillData == null)
		{
			SDebug.Log("Error : Not Found ItemSkillData.");
			this.gameObject.SetActive(false);
			return;
		}

		// The upgrade record is keyed by the skill ID and the item's current skill level, so it
		// can only be looked up after the skill record is found.
		ItemSkillUpgradeInfoData skillUpgradeInfo = FileManager.findItemSkillUpgradeInfoFromeId(skillData.ID, m_ItemData.GetItemSkillLevel());
		if(skillUpgradeInfo == null)
		{
			SDebug.Log("Error : Not Found ItemSkillUpgradeData.");
			this.gameObject.SetActive(false);
			return;
		}

		//소켓 스킬 아이콘
		UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", itemRef.Atlas, "BasicUI.unity3d");
		m_SprItemSkillIcon.atlas = atlas;
		m_SprItemSkillIcon.spriteName = itemRef.Icon;

		//소켓 스킬 이름
		UIHelper.SetContent(m_LabelSkillName, skillUpgradeInfo.Desc);
		//소켓 스킬 설명
		UIHelper.SetContentArgs(m_LabelSkillDesc, skillUpgradeInfo.Desc, true, skillUpgradeInfo.Need_MP);
		//소켓 스킬 레벨
		int maxLv = GeneralDefine.m_UseLimitBreak ? GeneralDefine.m_ItemSkillMax + GeneralDefine.m_ItemSkillMaxLvPerLB * m_ItemData.GetLimitBreakCnt() : GeneralDefine.m_ItemSkillMax;
		// The cap is the base maximum, plus a per-break step times the item's limit-break count
		// when limit break is enabled. For example, a base of 10, a step of 2 and 3 breaks give
		// 16, shown as "Lv 4/16" for a level 4 skill. The shared builder is emptied first because
		// LineChatUI and MailBoxUI also write into it.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv {0}/{1}", item.GetItemSkillLevel(), maxLv);
		UIHelper.SetContent(m_LabelSkillLevel, GeneralDefine.m_SB.ToString());

		//소켓 스킬에 대한 스텟 보너스 표기
		if(item.GetItemSkillLevel() > 0)
		{
			// The looked-up bonus is truncated to int before it reaches the label and
			// GetStatBonusValue.
			m_StatBonusValue = (int)FileManager.findItemTrainingBonusValue(m_ItemData.GetPartsType(), item.GetItemSkillLevel());
			UIHelper.SetContentArgs(m_LabelSkillLvBonusDesc, (int)EnumDefine.TextInGame.TIG_ITEMSKILLINFOUI_LEVELBONUS, true, m_StatBonusValue);
		}
	}

	void Start() {
		UIHelper.SetLabelContent(m_LabelMoreInfoBtn, (int)EnumDefine.TextInGame.TIG_ITEMSKILLINFOUI_MOREINFO);
		
		UIHelper.SetLabelContent(m_LabelSkillLvBonusText, (int)EnumDefine.TextInGame.TIG_ITEMSKILLINFOUI_LEVELBONUS);

		if(m_MoreInfoBtnObj != null)
		{
			m_MoreInfoBtnObj.SetActive(true);
		}
		if(m_LevelBonusObj != null)
		{
			m_LevelBonusObj.SetActive(true);
		}
	}

	void OnDestroy() {
		m_LabelSkillLevel = null;

		m_LabelSkillName = null;
		m_LabelSkillDesc = null;
		m_LabelMoreInfoBtn = null;
		
		m_LabelSkillLvBonusText = null;
		m_LabelSkillLvBonusDesc = null;
		
		m_SprItemSkillIcon = null;
		m_MoreInfoBtnObj = null;
		m_LevelBonusObj = null;
		
		m_ItemData = null;
	}

	public void PushMoreInfoBtn()
	{
		if(m_MoreInfoBtnObj == null)	return;
		if(!m_IsShowMoreInfoBtn)	return;

		GameObject popupObj = UIHelper.GetPopUpItemSkillInfoUI();
		if(popupObj != null)
		{
			popupObj.SetActive(true);
			// The popup receives the same item through a SetInfo message, which goes to its
			// components by method name.
			popupObj.SendMessage("SetInfo", m_ItemData);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
	
}
