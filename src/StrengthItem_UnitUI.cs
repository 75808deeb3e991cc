/*
 * Shows one item or pet as an inventory slot. SetInfo fills the icon, strength, level, name label,
 * grade and quality frames and attribute badge from the item and the data tables. Update then
 * keeps the lock, rune and set-option markers in step with the item on every frame. SetEmpty
 * clears the slot and runs once from Awake, so content stays hidden until SetInfo gets an item.
 * Start caches the name label's original styling, which SetInfo restores after a rune slot has
 * enlarged and moved it. PushSelf handles a click: it routes the item to whichever inventory work
 * panel is open, or else opens the pet or item popup.
 */
using UnityEngine;

public class StrengthItem_UnitUI : MonoBehaviour
{
	// Header
	private _BaseItem m_BaseItem;

	// Item Image
	public UISprite m_SprItemImg;
	public UILabel m_LabelStrength;


	public GameObject m_StrengthBackObj;
	public GameObject m_ContentObj;
	public GameObject m_AttPropertyObj;	// Type
	public UISprite m_SprAttProperty;
	public GameObject m_LvObj;
	public UILabel m_LabelLv;
	public GameObject m_PatsObj;
	public UILabel m_LabelParts;
	public GameObject m_LockObj;
	public GameObject m_RuneObj;
	public GameObject m_PartsSetObj;
	public UILabel m_LabelPartsSet;

	/// <summary>
	/// Both arrays are indexed by grade minus one. For example, grade 3 lights element 2, so each
	/// array needs exactly GeneralDefine.m_MaxGrade entries assigned, or the SetInfo loops hit null
	/// or missing elements.
	/// </summary>
	public GameObject[] m_GradeImg = new GameObject[GeneralDefine.m_MaxGrade];		// Grade
	public GameObject[] m_QualityImg = new GameObject[GeneralDefine.m_MaxGrade];	// Quality
	public ButtonInfo m_Buttonsc;

	public GameObject m_GradeParentObj;
	public GameObject m_QualityCostumeImg;
	/// <summary>
	/// Baseline font size, color, position and height of m_LabelParts, captured in Start. The rune
	/// branches of SetInfo scale and shift the label, and every other visible branch writes these
	/// values back so a reused slot does not keep the rune look.
	/// </summary>
	private int m_LabelPartsFontSize;
	private Color m_LabelPartsFontColor;
	private Vector3 m_LabelPartsPos;
	private int m_LabelPartsHeight;
	/// <summary>
	/// Gate for PushSelf. SetEmpty resets it to true, but SetInfo does not, so a disabled slot
	/// stays disabled across SetInfo calls until it is emptied.
	/// </summary>
	private bool m_bPushPossible = true;


	public _BaseItem GetBaseItem()
	{
		return m_BaseItem;
	}
	/// <summary>
	/// Lets a caller switch off click handling for this slot. The change only lasts until the next
	/// SetEmpty, including SetInfo(null).
	/// </summary>
	public void SetPushPossible(bool bPossible)
	{
		m_bPushPossible = bPossible;
	}
	void Awake()
	{
		// Awake clears the labels and hides the content before any SetInfo call. SetEmpty needs
		// m_ContentObj assigned here, because it is the one object it touches without a null
		// check.
		UIHelper.ResetUILabelContent(m_LabelStrength);
		UIHelper.ResetUILabelContent(m_LabelLv);
		UIHelper.ResetUILabelContent(m_LabelParts);
		UIHelper.ResetUILabelContent(m_LabelPartsSet);

		SetEmpty();
	}
	void OnDestroy()
	{
		m_BaseItem = null;
		m_SprItemImg = null;
		m_LabelStrength = null;
		m_StrengthBackObj = null;
		m_ContentObj = null;
		m_AttPropertyObj = null;
		m_SprAttProperty = null;
		m_LvObj = null;
		m_LabelLv = null;
		m_PatsObj = null;
		m_LabelParts = null;
		m_LockObj = null;
		m_RuneObj = null;
		m_PartsSetObj = null;
		m_LabelPartsSet = null;
		for (int i = 0; i < m_GradeImg.Length; ++i)
		{
			m_GradeImg[i] = null;
		}
		m_GradeImg = null;
		for (int i = 0; i < m_QualityImg.Length; ++i)
		{
			m_QualityImg[i] = null;
		}
		m_QualityImg = null;
		m_GradeParentObj = null;
		m_QualityCostumeImg = null;
	}
	// Use this for initialization
	void Start()
	{
		m_LabelPartsFontSize = m_LabelParts.fontSize;
		m_LabelPartsFontColor = m_LabelParts.color;
		m_LabelPartsPos = m_LabelParts.transform.localPosition;
		m_LabelPartsHeight = m_LabelParts.height;

		// The set-option label text comes from text entry 5330, looked up once, because SetInfo
		// never changes it.
		UIHelper.SetLabelContent(m_LabelPartsSet, 5330, false);
	}

	/// <summary>
	/// Clears the reference, hides the content root and turns off the optional markers. Each marker
	/// is checked for null and for being active first, so prefabs without them can still use this.
	/// The grade and quality frames are not reset here; they sit under the content root, which is
	/// hidden.
	/// </summary>
	public void SetEmpty()
	{
		m_BaseItem = null;
		m_ContentObj.SetActive(false);

		// Visual off
		if (m_LvObj != null && m_LvObj.activeSelf)
			m_LvObj.SetActive(false);

		if (m_PatsObj != null && m_PatsObj.activeSelf)
			m_PatsObj.SetActive(false);

		if (m_LockObj != null)
		{
			if (m_LockObj.activeSelf)
				m_LockObj.SetActive(false);
		}

		if (m_RuneObj != null)
		{
			if (m_RuneObj.activeSelf)
				m_RuneObj.SetActive(false);
		}

		if (m_PartsSetObj != null)
		{
			if (m_PartsSetObj.activeSelf)
				m_PartsSetObj.SetActive(false);
		}
		m_bPushPossible = true;
	}

	// Set Info
	public void SetInfo(_BaseItem item)
	{
		// A null item goes through SetEmpty, so SetInfo(null) also clears the reference and sets
		// m_bPushPossible back to true.
		if (item == null)
		{
			SetEmpty();
			return;
		}

		TextData textData = null;
		m_BaseItem = item;

		EnumDefine.ItemT it = item.GetItemType();

		m_ContentObj.SetActive(true);
		// Only Parts show a strength badge, and only when the base quality is above zero.
		// Limit-break counts are added after that check. For example, quality 3 with 2 limit
		// breaks shows "+5", while quality 0 with limit breaks shows nothing.
		if (it == EnumDefine.ItemT.Parts)
		{
			int iQuality = (int)(item.GetQuality());
			if (iQuality > 0)
			{
				if (GeneralDefine.m_UseLimitBreak)
				{
					iQuality += item.GetLimitBreakCnt();
				}
				// m_SB is a shared static builder, so it is emptied before every format. Otherwise
				// text left from the last use would be prepended.
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("+{0}", iQuality);
				m_LabelStrength.text = GeneralDefine.m_SB.ToString();  
				m_StrengthBackObj.SetActive(true);
			}
			else
			{
				m_LabelStrength.text = string.Empty;
				m_StrengthBackObj.SetActive(false);
			}
		}
		else
		{
			m_LabelStrength.text = string.Empty;
			m_StrengthBackObj.SetActive(false);
		}
		
		string sName = string.Empty;
		string sAtlas = string.Empty;
		string sIconImg = string.Empty;

		// Pets take their name, atlas and icon from pet data by subtype and grade, and other items
		// from the item reference table by ref id. If the lookup fails, all three stay empty, and
		// the atlas is still loaded with an empty name.
		if (it == EnumDefine.ItemT.Pet)
		{
			PetData pData = FileManager.findPetData((int)item.GetItemSubType(), item.GetGrade());
			if (pData != null)
			{
				TextData textName = FileManager.findTextDataFromId(pData.Name);
				if (textName != null)
				{
					sName = textName.name;
				}
				sAtlas = pData.Atlas_Main;
				sIconImg = pData.Icon_Main;
			}
			
		}
		else
		{
			ItemRefData ItemRef = FileManager.findItemRefFromId(item.GetRefID());
			if (ItemRef != null)
			{
				sName = ItemRef.Name;
				sAtlas = ItemRef.Atlas;
				sIconImg = ItemRef.Icon;
			}
		}

		UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", sAtlas, "BasicUI.unity3d");
		m_SprItemImg.atlas = atlas;
		m_SprItemImg.spriteName = sIconImg;
		m_SprItemImg.color = UIHelper.GetItemSpriteColor(item.GetItemType(), item.GetQuality(), item.GetAttributeT());

		// Level
		if (m_LvObj != null)
		{
			if (it == EnumDefine.ItemT.Parts || it == EnumDefine.ItemT.Pet)
			{
				m_LvObj.SetActive(true);
				int iLv = item.GetLevel();
				// A level of zero or below is shown as 1. For example, level 0 with max 30 shows
				// "Lv 1/30".
				if (iLv <= 0) iLv = 1;
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("Lv {0}/{1}", iLv, item.GetMaxLevel());
				m_LabelLv.text = GeneralDefine.m_SB.ToString();
			}
			else
			{
				m_LvObj.SetActive(false);
			}
		}

		// Parts Strength or Item UseAble
		if (m_PatsObj != null)
		{
			// Each branch below, while the name option is on, picks what the small label shows for
			// that item type. Parts hide the label. Rune and RuneEx always show a larger, shifted
			// white number, whatever the option. Any other type hides the label.
			if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.Parts)
			{
				m_PatsObj.SetActive(false);
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.UpgradeStone)
			{
				m_PatsObj.SetActive(true);
				// The width is set from the shared constant, but the height and styling are put
				// back from the cached baseline, undoing a previous rune display on this reused
				// slot.
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;

				UIHelper.SetContent(m_LabelParts, 339, false);
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.HPPortion)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;
				
				UIHelper.SetContent(m_LabelParts, 306, false);
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.MPPortion)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;
				
				UIHelper.SetContent(m_LabelParts, 306, true);
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.LvGrowthStone)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;
				
				UIHelper.SetContent(m_LabelParts, 339, true);
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.EventItem)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;
				
				m_LabelParts.text = sName;
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.RankUpMat)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;
				
				// A rank-up material shows its name with a parts-group word in brackets. Weapon
				// uses text 14; the listed armor types use the name of text 758; VisualMax and RG
				// use the desc of text 758. Any other parts type leaves the brackets empty, for
				// example "Name()".
				string partsStr = string.Empty;
				TextData partsTxtData = null;
				if (item.GetPartsType() == EnumDefine.PartsT.Weapon)
				{
					partsTxtData = FileManager.findTextDataFromId(14);
					partsStr = partsTxtData.name;
				}
				else if (item.GetPartsType() == EnumDefine.PartsT.HM ||
					item.GetPartsType() == EnumDefine.PartsT.FC ||
					item.GetPartsType() == EnumDefine.PartsT.UP ||
					item.GetPartsType() == EnumDefine.PartsT.LW ||
					item.GetPartsType() == EnumDefine.PartsT.BK
					)
				{
					partsTxtData = FileManager.findTextDataFromId(758);
					partsStr = partsTxtData.name;
				}
				else if (item.GetPartsType() == EnumDefine.PartsT.VisualMax ||
					item.GetPartsType() == EnumDefine.PartsT.RG
					)
				{
					partsTxtData = FileManager.findTextDataFromId(758);
					partsStr = partsTxtData.desc;
				}

				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}({1})", sName, partsStr);
				m_LabelParts.text = GeneralDefine.m_SB.ToString();
			}
			else if (GeneralDefine.m_bShowItemNameInUnit && it == EnumDefine.ItemT.GradeUpMat)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, m_LabelParts.height);
				m_LabelParts.fontSize = m_LabelPartsFontSize;
				m_LabelParts.color = m_LabelPartsFontColor;
				m_LabelParts.transform.localPosition = m_LabelPartsPos;
				
				m_LabelParts.text = sName;
			}

			else if (it == EnumDefine.ItemT.Rune)
			{
				m_PatsObj.SetActive(true);
				// Height and font size are 1.5 times the baseline, and the label moves 5 right and
				// 10 down. These are computed from the cached values, so repeated calls do not
				// compound.
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, (int)(m_LabelPartsHeight * 1.5f));
				m_LabelParts.fontSize = (int)(m_LabelPartsFontSize * 1.5f);
				m_LabelParts.color = Color.white;
				m_LabelParts.transform.localPosition = new Vector3(m_LabelPartsPos.x + 5.0f, m_LabelPartsPos.y - 10.0f, m_LabelPartsPos.z);
				
				// The number shown is the parts-type value plus one. For example, a parts type
				// whose integer value is 2 shows "3".
				int iRuneSlotsNum = (int)item.GetPartsType() + 1;
				m_LabelParts.text = iRuneSlotsNum.ToString();
			}
			else if(it == EnumDefine.ItemT.RuneEx)
			{
				m_PatsObj.SetActive(true);
				m_LabelParts.SetDimensions(GeneralDefine.m_ItemPartsLabelWidthInItem, (int)(m_LabelPartsHeight * 1.5f));
				m_LabelParts.fontSize = (int)(m_LabelPartsFontSize * 1.5f);
				m_LabelParts.color = Color.white;
				m_LabelParts.transform.localPosition = new Vector3(m_LabelPartsPos.x + 5.0f, m_LabelPartsPos.y - 10.0f, m_LabelPartsPos.z);

				m_LabelParts.text = "7";
			}
			else
			{
				m_PatsObj.SetActive(false);
			}
		}

		if (m_GradeParentObj != null)
		{
			// SetInfo always turns the grade parent back on, so SetHideGradeParentObj only sticks
			// if it is called after SetInfo.
			m_GradeParentObj.SetActive(true);
		}

		// At most one grade frame is lit, the one at grade minus one, and only for Parts,
		// GradeUpMat and Pet. A grade of 0, or one above m_MaxGrade, lights none.
		for (int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
		{
			if ((item.GetGrade() - 1) == i)
			{
				if(item.GetItemType() == EnumDefine.ItemT.Parts
					|| it == EnumDefine.ItemT.GradeUpMat
					|| it == EnumDefine.ItemT.Pet )
				{
					m_GradeImg[i].SetActive(true);
				}
				else
				{
					m_GradeImg[i].SetActive(false);
				}
			}
			else
			{
				m_GradeImg[i].SetActive(false);
			}
		}

		// Costumes hide every quality frame and show the costume frame instead. Other types always
		// light exactly one quality frame.
		if (it == EnumDefine.ItemT.Costume)
		{
			for (int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
			{
				m_QualityImg[i].SetActive(false);
			}
			if (m_QualityCostumeImg != null)
			{
				m_QualityCostumeImg.SetActive(true);
			}
		}
		else
		{
			// Unlike the grade frames, the quality index is clamped into range. Grade 0 becomes
			// index 0, and a grade above m_MaxGrade becomes the last index, so one frame is always
			// lit.
			int _grade = item.GetGrade() - 1;

			if (_grade < 0)
			{
				_grade = 0;
			}
			else if (_grade >= GeneralDefine.m_MaxGrade)
			{
				_grade = GeneralDefine.m_MaxGrade - 1;
			}

			for (int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
			{
				if (_grade == i)
				{
					m_QualityImg[i].SetActive(true);
				}
				else
				{
					m_QualityImg[i].SetActive(false);
				}
			}
			if (m_QualityCostumeImg != null)
			{
				m_QualityCostumeImg.SetActive(false);
			}
		}

		// Att type
		string attSpriteName = item.GetAttAttributeSpriteNameEx();

		// An empty sprite name means the item has no attribute, and the badge is hidden rather
		// than left with the previous slot's sprite.
		if (attSpriteName == string.Empty)
		{
			m_AttPropertyObj.SetActive(false);
		}
		else
		{
			m_AttPropertyObj.SetActive(true);

			if (attSpriteName != string.Empty)
			{
				m_SprAttProperty.spriteName = attSpriteName;
			}
		}
	}

	// Message
	public void PushSelf()
	{
		// A disabled push, an empty slot, or a missing lobby scene object or script ends the click
		// silently. The click sound plays only after these checks pass.
		if (m_bPushPossible == false)
			return;

		if (m_BaseItem == null)
			return;

		LobbyScene lobbyScr = null;
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj == null)
		{
			SDebug.Log("Error : Not Found _LobbyScene");
			return;
		}
		lobbyScr = lobbyObj.GetComponent<LobbyScene>();
		if (lobbyScr == null)
		{
			SDebug.Log("Error : Not Found LobbyScript");
			return;
		}


		SndManager.PlaySnd(33);

		// 제작연마에선 클릭 하면 바로 제작 창에 담아지도록
		GameObject oMixUI = GameObject.Find("PF_Inven_MixUI");
		GameObject oRankUpUI = GameObject.Find("PF_Inven_RankUp");
		GameObject oWeaponSkillLevelUpUI = GameObject.Find("PF_Inven_WeaponSkill_LevelUp");

		GameObject oLvGrowth = GameObject.Find("PF_Inven_LvGrowthUI");
		GameObject oPetLvGrowth = GameObject.Find("PF_Pet_LvGrowthUI");
		GameObject oLimitBreakgUI = GameObject.Find("PF_Inven_LimitBreakUI");

		// LEVEL GROW
		if (oLvGrowth != null && oLvGrowth.activeSelf)
		{
			GameObject oIvenLvGrowthUI = null;

			oIvenLvGrowthUI = lobbyScr.GetInven_LvGrowthUI();
			if (oIvenLvGrowthUI != null && oIvenLvGrowthUI.activeSelf)
			{
				Inven_LvGrowthUI lvGrowthScr = oIvenLvGrowthUI.GetComponent<Inven_LvGrowthUI>();
				if (lvGrowthScr.IsSubItem(m_BaseItem.GetUid()) == true)
				{
					oIvenLvGrowthUI.SendMessage("SubTop_SubItem");
					return;
				}
			}
		}

		if (oPetLvGrowth != null && oPetLvGrowth.activeSelf)
		{
			GameObject oIvenPetLvGrowthUI = null;

			oIvenPetLvGrowthUI = lobbyScr.GetInven_PetLvGrowthUI();
			if (oIvenPetLvGrowthUI != null && oIvenPetLvGrowthUI.activeSelf)
			{
				Pet_LvGrowthUI petLvGrowthScr = oIvenPetLvGrowthUI.GetComponent<Pet_LvGrowthUI>();
				if (petLvGrowthScr.IsSubItem(m_BaseItem.GetUid()) == true)
				{
					oIvenPetLvGrowthUI.SendMessage("SubTop_SubItem");
					return;
				}
			}
		}

		// RANK UP MATERIAL PUSH
		if (oRankUpUI != null && oRankUpUI.activeSelf)
		{
			GameObject oIvenRankUpUI = null;

			oIvenRankUpUI = lobbyScr.GetInven_RankUpUI();
			if (oIvenRankUpUI != null && oIvenRankUpUI.activeSelf)
			{
				Inven_RankUpUI rankUpScr = oIvenRankUpUI.GetComponent<Inven_RankUpUI>();
				if (rankUpScr.IsSubItem(m_BaseItem.GetUid()) == true)
				{
					oIvenRankUpUI.SendMessage("SubTop_SubItem");
					return;
				}
			}
		}

		// MIX
		if (oMixUI != null && oMixUI.activeSelf)
		{
			GameObject oIvenMixUI = null;

			oIvenMixUI = lobbyScr.GetInven_MixUI();
			if (oIvenMixUI != null && oIvenMixUI.activeSelf)
			{
				Inven_MixUI iMixScr = oIvenMixUI.GetComponent<Inven_MixUI>();
				if (iMixScr.IsSubItem(m_BaseItem.GetUid()) == true)
				{
					oIvenMixUI.SendMessage("SubTop_SubItem");
					return;
				}
			}
		}

		// WEAPON SKILL LVUP
		if (oWeaponSkillLevelUpUI != null && oWeaponSkillLevelUpUI.activeSelf)
		{
			GameObject oInvenWeaponSkillLevelUpUI = null;

			oInvenWeaponSkillLevelUpUI = lobbyScr.GetInven_WeaponSkillLevelUpInvenUI();
			if (oInvenWeaponSkillLevelUpUI != null && oInvenWeaponSkillLevelUpUI.activeSelf)
			{
				Inven_WeaponSkillLevelUpUI iWeaponLvUpScr = oInvenWeaponSkillLevelUpUI.GetComponent<Inven_WeaponSkillLevelUpUI>();
				// The weapon skill panel takes any clicked item, with no membership check, and
				// ends the routing before the limit break and popup steps.
				iWeaponLvUpScr.SendMessage("SetmaterielItem", m_BaseItem);
				return;
			}
		}

		// LIMITBREAK PUSH
		if (oLimitBreakgUI != null && oLimitBreakgUI.activeSelf)
		{
			GameObject oIvenLimitBreakUI = null;

			oIvenLimitBreakUI = lobbyScr.GetInven_ItemLimitBreakUI();
			if (oIvenLimitBreakUI != null && oIvenLimitBreakUI.activeSelf)
			{
				Inven_LimitBreakUI iLimitScr = oIvenLimitBreakUI.GetComponent<Inven_LimitBreakUI>();
				if (iLimitScr.IsMaterialItem(m_BaseItem.GetUid()) == true)
				{
					iLimitScr.SendMessage("PopMaterialItem");
					return;
				}
			}
		}

		// PET
		if (m_BaseItem.GetItemType() == EnumDefine.ItemT.Pet)
		{
			GameObject oPopupPetInfoUI = null;

			oPopupPetInfoUI = UIHelper.GetPopUpPetInfoUI();
			if (oPopupPetInfoUI != null)
			{
				oPopupPetInfoUI.SetActive(true);
				oPopupPetInfoUI.SendMessage("SetInfo", m_BaseItem);
				oPopupPetInfoUI.SendMessage("SetRightViewT", Popup_PetInfoUI.RightViewT.Min);
				oPopupPetInfoUI.SendMessage("SetHideActionBtn");
			}
			return;
		}

		// 아이템 UI 팝업
		GameObject oPopupItemUI = null;
		// The item popup is activated before its component is read. If it cannot be found, the
		// click ends after a log.
		oPopupItemUI = lobbyScr.GetPopUpItemUI();
		if (oPopupItemUI != null)
		{
			oPopupItemUI.SetActive(true);
		}
		else
		{
			SDebug.Log("Error : Not Found GetPopUpItemUI");
			return;
		}
		PopUp_ItemUI scItemUI = oPopupItemUI.GetComponent<PopUp_ItemUI>();
		// Item 장착, 미장착
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
		EnumDefine.ItemT itemT = m_BaseItem.GetItemType();
		EnumDefine.ChEquipT equipT = EnumDefine.ChEquipT.None;
		// Only Parts and Costume are checked for being equipped by the active job. Every other
		// type keeps None and falls into the simple view below.
		if (itemT == EnumDefine.ItemT.Parts)
		{
			equipT = ItemHelper.FindEquiped(jobT, m_BaseItem);
		}
		else if (itemT == EnumDefine.ItemT.Costume)
		{
			equipT = ItemHelper.FindCostumeEquiped(jobT, m_BaseItem);
		}
		// An item already equipped gets the short view with no compare. So do Parts or Costume
		// that belong to a different job; an item job of None counts as usable by any job.
		if (equipT != EnumDefine.ChEquipT.None)
		{
			// 장착된 아이템은 간략 정보만 보여준다.
			oPopupItemUI.SendMessage("ShowItem", m_BaseItem);
			return;
		}
		// NOT EQUIPPED ITEM.
		else
		{
			// 부품과 코스튬이 아니면 SimpleUI.
			if (m_BaseItem.GetItemType() != EnumDefine.ItemT.Parts
				&& m_BaseItem.GetItemType() != EnumDefine.ItemT.Costume
				)
			{
				oPopupItemUI.SendMessage("ShowItemSimpleUI", m_BaseItem);
				return;
			}
			if (m_BaseItem.GetJobType() != EnumDefine.JobT.None)
			{
				// Hero Job이랑 Item Job이랑 다르면 간략 창으로 정보만 보여준다.
				if (m_BaseItem.GetJobType() != jobT)
				{
					oPopupItemUI.SendMessage("ShowItem", m_BaseItem);
					return;
				}
			}

			// 아래는 아이템 상세창.

			#region Find Equiped Item
			// 비교 아이템.
			EnumDefine.PartsT partsT = m_BaseItem.GetPartsType();
			EnumDefine.ChEquipT tempEquip = EnumDefine.ChEquipT.None;
			_BaseItem equippedItem = null;
			string extraPos = string.Empty;
			int equipId = -1;
			if (itemT == EnumDefine.ItemT.Parts)
			{
				// Most parts map to one equip slot. RG has two slots: the first slot whose stored
				// id resolves to no item is chosen, so the compare shows nothing for a free ring
				// slot. If both hold items, RG1 is compared. For example, RG1 filled and RG2 free
				// gives extraPos "RG2" and no compared item.
				if (partsT != EnumDefine.PartsT.RG)
				{
					tempEquip = EnumDefine.ConvertEquipT(partsT);
					equipId = heroInfo.m_Equip[(int)tempEquip];
				}
				else
				{
					int rg1_id = heroInfo.m_Equip[(int)(EnumDefine.ChEquipT.Accessory_RG1_TopShow)];
					int rg2_id = heroInfo.m_Equip[(int)(EnumDefine.ChEquipT.Accessory_RG2_TopShow)];
					if (PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, rg1_id, true) == null)
					{
						extraPos = "RG1";
						equipId = rg1_id;
					}
					else
					if (PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, rg2_id, true) == null)
					{
						extraPos = "RG2";
						equipId = rg2_id;
					}
					else
					{
						extraPos = "RG1";
						equipId = rg1_id;
					}
				}
				// equippedItem stays null when the slot id resolves to no item, which
				// ShowCompareItem takes as nothing to compare.
				if (PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, equipId, true) != null)
				{
					equippedItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, equipId, true);
				}
			}
			else if (itemT == EnumDefine.ItemT.Costume)
			{
				tempEquip = EnumDefine.ConvertEquipT(partsT);
				equipId = heroInfo.m_CostumeEquip[(int)tempEquip];
				// Costume lookups are passed straight through, so a free costume slot also yields
				// null here.
				equippedItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Costume, equipId, true);
			}
			#endregion
			// equippedItem은 같은 부위에 장착된 아이템이 있을 시 장착된 아이템 정보.
			// equippedItem NULL이면 비교 아이템 표시 X.
			scItemUI.ShowCompareItem(equippedItem, m_BaseItem, extraPos);		
		}
	}

	/// <summary>
	/// Hides the grade row on request. SetInfo turns it back on, so this has to follow each SetInfo
	/// call.
	/// </summary>
	public void SetHideGradeParentObj()
	{
		if (m_GradeParentObj != null)
		{
			m_GradeParentObj.SetActive(false);
		}
	}

	/// <summary>
	/// Polls the item every frame so lock, rune and set state changed elsewhere shows up without
	/// another SetInfo call. Each toggle checks the current state first and only calls SetActive
	/// when it would change.
	/// </summary>
	void Update()
	{
		if (m_BaseItem != null)
		{
			EnumDefine.ItemT it = m_BaseItem.GetItemType();

			// LOCK FOR ITEM
			if (m_LockObj != null)
			{
				// The lock marker follows the item's lock flag for Parts, Costume, Rune, RuneEx
				// and Pet only. Any other type always has it hidden.
				if (it == EnumDefine.ItemT.Parts
					|| it == EnumDefine.ItemT.Costume
					|| it == EnumDefine.ItemT.Rune
					|| it == EnumDefine.ItemT.RuneEx
					|| it == EnumDefine.ItemT.Pet
					)
				{
					bool bIsLock = m_BaseItem.GetItemLockInfo();
					if (bIsLock == true && m_LockObj.activeSelf == false)
					{
						m_LockObj.SetActive(true);
					}
					else if (bIsLock == false && m_LockObj.activeSelf == true)
					{
						m_LockObj.SetActive(false);
					}
				}
				else
				{
					if (m_LockObj.activeSelf)
						m_LockObj.SetActive(false);
				}
			}

			// IF EQUIP
			if (it == EnumDefine.ItemT.Parts && m_RuneObj != null)
			{
				// The rune marker only appears on Parts that have at least one rune equipped.
				// Every other type keeps it hidden.
				if (m_BaseItem.GetNumEquipedRune() > 0)
				{
					if (!m_RuneObj.activeSelf)
						m_RuneObj.SetActive(true);
				}
				else
				{
					if (m_RuneObj.activeSelf)
						m_RuneObj.SetActive(false);
				}
			}
			else
			{
				if (m_RuneObj != null && m_RuneObj.activeSelf)
					m_RuneObj.SetActive(false);
			}

			// SET OPTION
			if (m_PartsSetObj != null)
			{
				if (it == EnumDefine.ItemT.Parts || it == EnumDefine.ItemT.Costume)
				{
					int seq = m_BaseItem.GetActiveSetOptionNum();
					// The set marker needs two or more active set options. For example, a part
					// with one active set option stays unmarked.
					if (seq >= 2)
					{
						m_PartsSetObj.SetActive(true);
					}
					else
					{
						m_PartsSetObj.SetActive(false);
					}
				}
				else
				{
					m_PartsSetObj.SetActive(false);
				}
			}
		}
	}
}
