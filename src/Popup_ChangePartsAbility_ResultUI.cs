/*
 * Fills a result popup from one item after a parts-ability change, then reveals the changed part
 * with a short timed animation. A caller is expected to call SetChangeT first and then SetItem.
 * SetItem writes every label, sprite and toggle from the item's getters and FileManager lookups,
 * hides the widgets for the changed part, and starts ResultAni_Start. The coroutine reads the same
 * saved item and change kind, switches those widgets back on one step at a time, and only at its
 * end shows the OK button. PushOKBtn asks the lobby's item popup to refresh and hides this popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Popup_ChangePartsAbility_ResultUI : MonoBehaviour {
	/// <summary>
	/// Picks which part of the result the animation reveals. None matches neither reveal branch, so
	/// only the closing steps of the animation run. Min shares the value 0 with AttDef, and Max (2)
	/// counts the real kinds.
	/// </summary>
	public enum ChangeT {
		None = -1,
		Min = 0,

		AttDef = 0,
		Option,

		Max,
	}

	public GameObject m_AttPropertyObj;
	public UISprite m_SprAttProperty;

	public UILabel m_LabelTitle;
	public UILabel m_LabelJob;
	public UILabel m_LabelQuality;

	public UISprite m_SprItemImg;

	public GameObject m_MainValueObj;
	public UILabel m_LabelMainValue;

	public GameObject m_ValueInMaxObj;
	public UILabel m_LabelValueInMax;

	public GameObject[] m_GradeImg;
	public GameObject[] m_QualityImg;

	public GameObject[] m_OptionObj;

	public GameObject m_AttDefEffObj;
	public GameObject[] m_OptionEffObj;

	public UILabel m_LabelItemLevel;

	public GameObject m_NeedLvObj;
	public UILabel m_LabelNeedLv;

	public UILabel[] m_LabelOptionName;
	public UILabel[] m_LabelOptionValue;

	public GameObject m_OKBtnObj;
	public UILabel m_LabelOK;

	public GameObject m_Main_OptionObj;
	public UILabel m_Main_LabelOptionName;
	public UILabel m_Main_LabelOptionValue;
	public GameObject m_Main_AttPropertyObj;
	public UISprite m_Main_SprAttProperty;

	public GameObject m_Rank_OptionObj;
	public UILabel m_Rank_LabelOptionName;
	public UILabel m_Rank_LabelOptionValue;

	public GameObject m_LastBackRotateObj;

	public GameObject m_RuneObj;

	public GameObject m_PartsSetObj;
	public UILabel m_LabelPartsSet;

	public GameObject m_PartsSetEffectObj;
	public UILabel m_LabelPartsSetEffectTitle;
	/// <summary>
	/// Each part-set effect array is sized for four rows. Start and SetItem index rows 0 to 3
	/// directly, so arrays set in the inspector must keep at least four entries.
	/// </summary>
	public GameObject[] m_PartsSetEffectContent = new GameObject[4];
	public UILabel[] m_LabelPartsSetEffectContentT = new UILabel[4];
	public UILabel[] m_LabelPartsSetEffectContentD = new UILabel[4];
	public UILabel[] m_LabelPartsSetEffectContentN = new UILabel[4];
	public UILabel[] m_LabelPartsSetEffectContentP = new UILabel[4];

	//Save Var
	private _BaseItem m_CurBaseItem = null;

	/// <summary>
	/// Stays None until SetChangeT is called. Both SetItem and the coroutine read it, so it must be
	/// set before SetItem for the right widgets to be hidden and revealed.
	/// </summary>
	private ChangeT m_ChangeT = ChangeT.None;

	#region GlobalFunc
	public void SetChangeT(ChangeT changeT) {
		m_ChangeT = changeT;
	}

	//Default UnityEngine function
	void Awake () {
		// Labels are cleared on wake so nothing shows before Start and SetItem fill them.
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelJob);
		UIHelper.ResetUILabelContent(m_LabelQuality);
		UIHelper.ResetUILabelContent(m_LabelMainValue);
		UIHelper.ResetUILabelContent(m_LabelValueInMax);
		UIHelper.ResetUILabelContent(m_LabelItemLevel);
		UIHelper.ResetUILabelContent(m_LabelNeedLv);
		UIHelper.ResetUILabelContentArray(m_LabelOptionName);
		UIHelper.ResetUILabelContentArray(m_LabelOptionValue);
		UIHelper.ResetUILabelContent(m_LabelOK);
		UIHelper.ResetUILabelContent(m_Main_LabelOptionName);
		UIHelper.ResetUILabelContent(m_Main_LabelOptionValue);
		UIHelper.ResetUILabelContent(m_Rank_LabelOptionName);
		UIHelper.ResetUILabelContent(m_Rank_LabelOptionValue);
		UIHelper.ResetUILabelContent(m_LabelPartsSet);
		UIHelper.ResetUILabelContent(m_LabelPartsSetEffectTitle);

		for(int i = 0; i < m_LabelPartsSetEffectContentT.Length; ++i)
			UIHelper.ResetUILabelContent(m_LabelPartsSetEffectContentT[i]);

		for(int i = 0; i < m_LabelPartsSetEffectContentN.Length; ++i)
			UIHelper.ResetUILabelContent(m_LabelPartsSetEffectContentN[i]);

		for(int i = 0; i < m_LabelPartsSetEffectContentP.Length; ++i)
			UIHelper.ResetUILabelContent(m_LabelPartsSetEffectContentP[i]);
	}

	void OnEnable () {
	}

	/// <summary>
	/// Clears each array slot first and then drops the array itself, for every inspector reference.
	/// </summary>
	void OnDestroy() {
		m_AttPropertyObj = null;
		m_SprAttProperty = null;
		m_LabelTitle = null;
		m_LabelJob = null;
		m_LabelQuality = null;
		m_SprItemImg = null;
		m_MainValueObj = null;
		m_LabelMainValue = null;
		m_ValueInMaxObj = null;
		m_LabelValueInMax = null;

		for(int i = 0; i < m_GradeImg.Length; ++i)
			m_GradeImg[i] = null;
		m_GradeImg = null;

		for(int i = 0; i < m_QualityImg.Length; ++i)
			m_QualityImg[i] = null;
		m_QualityImg = null;

		for(int i = 0; i < m_OptionObj.Length; ++i)
			m_OptionObj[i] = null;
		m_OptionObj = null;

		m_AttDefEffObj = null;

		for(int i = 0; i < m_OptionEffObj.Length; ++i)
			m_OptionEffObj[i] = null;
		m_OptionEffObj = null;
		
		m_LabelItemLevel = null;

		m_NeedLvObj = null;
		m_LabelNeedLv = null;

		for(int i = 0; i < m_LabelOptionName.Length; ++i)
			m_LabelOptionName[i] = null;
		m_LabelOptionName = null;

		for(int i = 0; i < m_LabelOptionValue.Length; ++i)
			m_LabelOptionValue[i] = null;
		m_LabelOptionValue = null;

		m_OKBtnObj = null;
		m_LabelOK = null;
		
		m_Main_OptionObj = null;
		m_Main_LabelOptionName = null;
		m_Main_LabelOptionValue = null;
		m_Main_AttPropertyObj = null;
		m_Main_SprAttProperty = null;
		
		m_Rank_OptionObj = null;
		m_Rank_LabelOptionName = null;
		m_Rank_LabelOptionValue = null;
		
		m_LastBackRotateObj = null;
		
		m_RuneObj = null;
		
		m_PartsSetObj = null;
		m_LabelPartsSet = null;
		
		m_PartsSetEffectObj = null;
		m_LabelPartsSetEffectTitle = null;
		
		for(int i = 0; i < m_PartsSetEffectContent.Length; ++i)
			m_PartsSetEffectContent[i] = null;
		m_PartsSetEffectContent = null;

		for(int i = 0; i < m_LabelPartsSetEffectContentT.Length; ++i)
			m_LabelPartsSetEffectContentT[i] = null;
		m_LabelPartsSetEffectContentT = null;

		for(int i = 0; i < m_LabelPartsSetEffectContentD.Length; ++i)
			m_LabelPartsSetEffectContentD[i] = null;
		m_LabelPartsSetEffectContentD = null;

		for(int i = 0; i < m_LabelPartsSetEffectContentN.Length; ++i)
			m_LabelPartsSetEffectContentN[i] = null;
		m_LabelPartsSetEffectContentN = null;

		for(int i = 0; i < m_LabelPartsSetEffectContentP.Length; ++i)
			m_LabelPartsSetEffectContentP[i] = null;
		m_LabelPartsSetEffectContentP = null;

		m_CurBaseItem = null;	}

	void Start () {
		// Fixed texts are written once. Rows 0 and 1 share text 5331 and rows 2 and 3 share 5332,
		// and the second row of each pair passes true as the third argument.
		UIHelper.SetContent(m_LabelOK, 301);
		UIHelper.SetLabelContent(m_LabelPartsSet, 5330);
		UIHelper.SetLabelContent(m_LabelPartsSetEffectTitle, 5330, true);
		UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[0], 5331);
		UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[1], 5331, true);
		UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[2], 5332);
		UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[3], 5332, true);

		// OK stays hidden until the end of ResultAni_Start.
		m_OKBtnObj.SetActive(false);
	}
	
	void Update () {
	}
	#endregion

	#region ButtonFunc
	/// <summary>
	/// Expects a non-null item. It is saved into m_CurBaseItem because the coroutine started at the
	/// end reads it again. Each section resets its widgets before filling them, so the popup can be
	/// reused for another item.
	/// </summary>
	public void SetItem(_BaseItem item) {
		// Hidden here; it is shown again only at the end of ResultAni_Start.
		m_LastBackRotateObj.SetActive(false);

		TextData textData = null;
		EnumDefine.JobT job = item.GetJobType();
		m_CurBaseItem = item;

		// Both grade loops index m_GradeImg up to GeneralDefine.m_MaxGrade, so the array needs at
		// least that many entries.
		for(int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
			m_GradeImg[i].SetActive(false);

		// For grades of 6 and below, markers 0 to grade-1 are all lit, so grade 4 lights 0 to 3.
		// Above 6 only the single marker at grade-1 is lit, so grade 8 lights just index 7.
		for(int i = 0; i < GeneralDefine.m_MaxGrade; ++i) {
			if(m_CurBaseItem.GetGrade() > 6 && m_CurBaseItem.GetGrade() - 1 == i) 
				m_GradeImg[i].SetActive(true);
			else {
				if(m_CurBaseItem.GetGrade() <= 6 && m_CurBaseItem.GetGrade() - 1 >= i) 
					m_GradeImg[i].SetActive(true);
			}
		}

		// Attack takes precedence over defence. The main value shows the text name, a colon and
		// the value truncated to int, and the max-growth figure goes through text 303. If neither
		// value is positive, only a log line is written and both labels keep their earlier text.
		if(item.GetAtt() > 0.0f) {
			m_ValueInMaxObj.SetActive(true);
			UIHelper.SetContentArgs(m_LabelValueInMax, 303, false, ((int)item.GetAttAndDefInMaxGrowth(true)).ToString());
			textData = FileManager.findTextDataFromId(11);
			// GeneralDefine.m_SB is one shared StringBuilder, so Length is set to 0 before each
			// use to drop text left by the previous format.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} : {1}", textData.name, ((int)item.GetAtt()).ToString());
			m_LabelMainValue.text = GeneralDefine.m_SB.ToString();
		} else if(item.GetDef() > 0.0f) {
			m_ValueInMaxObj.SetActive(true);
			UIHelper.SetContentArgs(m_LabelValueInMax, 303, false, ((int)item.GetAttAndDefInMaxGrowth(true)).ToString());
			textData = FileManager.findTextDataFromId(12);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0} : {1}", textData.name, ((int)item.GetDef()).ToString());
			m_LabelMainValue.text = GeneralDefine.m_SB.ToString();
		} else {
			SDebug.Log("Error");
		}

		// Title, level, job and icon change only when reference data exists for the item's ref ID.
		// Otherwise they keep whatever they showed before.
		ItemRefData itemRefData = FileManager.findItemRefFromId(item.GetRefID());
		if(itemRefData != null) {
			m_LabelTitle.text = itemRefData.Name;

			GeneralDefine.m_SB.Length = 0;
			// For example, level 3 of max 10 gives "Lv 3 / 10".
			GeneralDefine.m_SB.AppendFormat("Lv {0} / {1}", item.GetLevel(), item.GetMaxLevel());
			m_LabelItemLevel.text = GeneralDefine.m_SB.ToString();

			m_NeedLvObj.SetActive(false);

			// Job types without a case clear the label.
			switch(job) {
			case EnumDefine.JobT.None:
				UIHelper.SetLabelContent(m_LabelJob, 67);
				break;
			case EnumDefine.JobT.Min:
				UIHelper.SetLabelContent(m_LabelJob, 65);
				break;
			case EnumDefine.JobT.AC:
				UIHelper.SetLabelContent(m_LabelJob, 66);
				break;
			case EnumDefine.JobT.WZ:
				UIHelper.SetLabelContent(m_LabelJob, 162);
				break;
			default:
				m_LabelJob.text = string.Empty;
				break;
			}

			m_LabelTitle.color = UIHelper.GetGradeColor(item.GetGrade());

			UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", itemRefData.Atlas, "BasicUI.unity3d");
			m_SprItemImg.atlas = atlas;
			m_SprItemImg.spriteName = itemRefData.Icon;
		}

		m_SprItemImg.color = UIHelper.GetItemSpriteColor(item.GetItemType(), item.GetQuality(), item.GetAttributeT());

		// Converts the 1-based grade to an index into m_QualityImg and clamps it into
		// 0..m_MaxGrade-1. Grade 0 or below shows the first image, and any grade past the top
		// shows the last.
		int grade = item.GetGrade() - 1;
		if(grade < 0)
			grade = 0;
		else if(grade >= GeneralDefine.m_MaxGrade)
			grade = GeneralDefine.m_MaxGrade - 1;

		for(int i = 0; i < GeneralDefine.m_MaxGrade; ++i) {
			if(grade == i)
				m_QualityImg[i].SetActive(true);
			else
				m_QualityImg[i].SetActive(false);
		}
		m_LabelQuality.color = UIHelper.GetGradeColor(item.GetGrade());

		// Quality is shown only when positive, so 3 gives "+3"; zero or less blanks the label.
		int qualityV = (int)item.GetQuality();
		if(qualityV > 0) {
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("+{0}", qualityV);
			m_LabelQuality.text = GeneralDefine.m_SB.ToString();
		} else
			m_LabelQuality.text = string.Empty;

		// Turned on again by the coroutine only in AttDef mode.
		m_AttDefEffObj.SetActive(false);

		string attText = string.Empty;

		#region Main, Rank Option
		string attPropertyName = string.Empty;
		attText = string.Empty;

		// Only the first main option is shown. An empty list shows text 804 in gray in place of an
		// option.
		List<_BaseOption> optionMainList = item.GetMainOptionList();
		if(optionMainList.Count <= 0) {
			m_Main_OptionObj.SetActive(true);
			UIHelper.SetContent(m_Main_LabelOptionName, 804);
			m_Main_LabelOptionName.color = Color.gray;
			m_Main_LabelOptionValue.text = string.Empty;

			m_Main_AttPropertyObj.SetActive(false);
		} else if(optionMainList.Count > 0) {
			m_Main_OptionObj.SetActive(true);

			int optionID = optionMainList[0].GetOptionId();
			float optionValue = optionMainList[0].GetValue();

			// Option IDs index EnumDefine.m_OptTTextID for the name text and EnumDefine.m_OptTPvp
			// for red colouring. Values show one decimal plus a percent sign, so 12.34 gives
			// "12.3%".
			textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optionID]);
			m_Main_LabelOptionName.text = textData.name;

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", optionValue.ToString("N1"), "%");
			m_Main_LabelOptionValue.text = GeneralDefine.m_SB.ToString();

			// The attribute icon next to the main option appears only when the item returns a
			// non-empty sprite name.
			attPropertyName = item.GetAttAttributeSpriteName();
			if(EnumDefine.m_OptTPvp[optionID]) {
				m_Main_LabelOptionName.color = Color.red;
				m_Main_LabelOptionValue.color = Color.red;
			} else {
				m_Main_LabelOptionName.color = Color.white;
				m_Main_LabelOptionValue.color = Color.white;
			}

			if(attPropertyName == string.Empty)
				m_Main_AttPropertyObj.SetActive(false);
			else {
				m_Main_AttPropertyObj.SetActive(true);
				if(attPropertyName != string.Empty)
					m_Main_SprAttProperty.spriteName = attPropertyName;
			}
		}

		List<_BaseOption> optionRankList = item.GetRankOptionList();
		// The rank slot falls back to the same gray text as an empty main option when the list is
		// empty or its first entry has index -1.
		bool isNoShow = false;
		if(optionRankList.Count <= 0)
			isNoShow = true;
		else if(optionRankList[0].GetIndex() == -1)
			isNoShow = true;
		else {
			m_Rank_OptionObj.SetActive(true);

			int optionID = optionRankList[0].GetOptionId();
			float optionValue = optionRankList[0].GetValue();

			textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optionID]);
			// While the item's quality is below the rank option's open value, the option is shown
			// locked. Text 805 is used as a format string with the required quality's name as its
			// argument and is appended to the option name. Both labels are then grayed ahead of
			// the PvP red check.
			if((int)item.GetQuality() < (int)item.GetRankOptOpenV()) {
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}", textData.name);

				textData = FileManager.findTextDataFromId(805);
				TextData textData1 = FileManager.findTextDataFromId(EnumDefine.m_QualityTID[(int)item.GetRankOptOpenV()]);
				GeneralDefine.m_SB.AppendFormat(textData.name, textData1.name);
				m_Rank_LabelOptionName.text = GeneralDefine.m_SB.ToString();
			} else
				m_Rank_LabelOptionName.text = textData.name;

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", optionValue.ToString("N1"), "%");
			m_Rank_LabelOptionValue.text = GeneralDefine.m_SB.ToString();

			if((int)item.GetQuality() < (int)item.GetRankOptOpenV()) {
				m_Rank_LabelOptionName.color = Color.gray;
				m_Rank_LabelOptionValue.color = Color.gray;
			} else if(EnumDefine.m_OptTPvp[optionID]) {
				m_Rank_LabelOptionName.color = Color.red;
				m_Rank_LabelOptionValue.color = Color.red;
			} else {
				m_Rank_LabelOptionName.color = Color.white;
				m_Rank_LabelOptionValue.color = Color.white;
			}
		}

		if(isNoShow) {
			m_Rank_OptionObj.SetActive(true);
			UIHelper.SetContent(m_Rank_LabelOptionName, 804, true);
			m_Rank_LabelOptionName.color = Color.gray;
			m_Rank_LabelOptionValue.text = string.Empty;
		}
		#endregion

		#region Sub Option
		List<_BaseOption> optionSubList = item.GetSubOptionList();
		// All four slots are cleared first. In Option mode the slot objects are also hidden so the
		// coroutine can reveal them. The fill loop indexes the label arrays by sub-option
		// position, so at most four sub-options fit.
		for(int i = 0; i < 4; ++i) {
			if(m_ChangeT == ChangeT.Option)
				m_OptionObj[i].SetActive(false);

			m_OptionEffObj[i].SetActive(false);
			m_LabelOptionName[i].text = string.Empty;
			m_LabelOptionValue[i].text = string.Empty;
		}
		for(int i = 0; i < optionSubList.Count; ++i) {
			int optionID = optionSubList[i].GetOptionId();
			textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optionID]);

			m_LabelOptionName[i].text = textData.name;

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", optionSubList[i].GetValue().ToString("N1"), "%");
			m_LabelOptionValue[i].text = GeneralDefine.m_SB.ToString();

			if(EnumDefine.m_OptTPvp[optionID]) {
				m_LabelOptionName[i].color = Color.red;
				m_LabelOptionValue[i].color = Color.red;
			} else {
				m_LabelOptionName[i].color = Color.white;
				m_LabelOptionValue[i].color = Color.white;
			}
		}
		#endregion

		// The top attribute icon uses the Ex sprite name, separate from the one beside the main
		// option.
		attText = item.GetAttAttributeSpriteNameEx();
		if(attText == string.Empty)
			m_AttPropertyObj.SetActive(false);
		else {
			m_AttPropertyObj.SetActive(true);
			if(attText != string.Empty)
				m_SprAttProperty.spriteName = attText;
		}
		#region Widget Hide
		// The rune widget shows only for weapons with at least one equipped rune. The activeSelf
		// checks skip redundant SetActive calls, and an unassigned m_RuneObj is allowed.
		EnumDefine.ItemT type = m_CurBaseItem.GetItemType();
		if(type == EnumDefine.ItemT.Weapon) {
			if(m_RuneObj != null) {
				if(m_CurBaseItem.GetNumEquipedRune() > 0) {
					if(!m_RuneObj.activeSelf)
						m_RuneObj.SetActive(true);
				} else {
					if(m_RuneObj.activeSelf)
						m_RuneObj.SetActive(false);
				}
			}
		} else {
			if(m_RuneObj != null && m_RuneObj.activeSelf)
				m_RuneObj.SetActive(false);
		}




		// Keeps OK hidden during the animation even if an earlier result left it on. In AttDef
		// mode, the value widgets switched on above are hidden here so the coroutine can reveal
		// them.
		m_OKBtnObj.SetActive(false);

		if(m_ChangeT == ChangeT.AttDef) {
			m_MainValueObj.SetActive(false);
			m_ValueInMaxObj.SetActive(false);
		}

		int activeOptNum = m_CurBaseItem.GetActiveSetOptionNum();

		// The part-set marker shows only on weapons and costumes with at least two active set
		// options. m_PartsSetObj may be unassigned.
		if(m_PartsSetObj != null) {
			if(type == EnumDefine.ItemT.Weapon || type == EnumDefine.ItemT.Costume) {
				if(activeOptNum >= 2)
					m_PartsSetObj.SetActive(true);
				else
					m_PartsSetObj.SetActive(false);
			} else
				m_PartsSetObj.SetActive(false);
		}

		int setOptionID = m_CurBaseItem.GetSetOptionID();
		// Effect rows appear only when the global flag is on and the item has a positive set
		// option ID. Row i looks up its effect ID and value with i + 2 as the fourth argument, so
		// the rows cover 2 to 5. Rows without a positive ID are hidden.
		if(GeneralDefine.m_bUsePartsSetEffect && setOptionID > 0) {
			int setGrade = m_CurBaseItem.GetGrade();

			m_PartsSetEffectObj.SetActive(true);
			for(int i = 0; i < 4; ++i) {
				int partsSetEffectID = FileManager.GetPartsSetEffectID(setOptionID, m_CurBaseItem.GetJobType(), setGrade, i + 2);
				float partsSetEffectValue = FileManager.GetPartsSetEffectValue(setOptionID, m_CurBaseItem.GetJobType(), setGrade, i + 2);

				if(partsSetEffectID > 0) {
					m_PartsSetEffectContent[i].SetActive(true);

					textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[partsSetEffectID]);
					m_LabelPartsSetEffectContentN[i].text = textData.name;

					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("{0}{1}", partsSetEffectValue.ToString("N1"), "%");
					m_LabelPartsSetEffectContentP[i].text = GeneralDefine.m_SB.ToString();

					// Rows below activeOptNum - 1 get the active colour. With 3 active set
					// options, rows 0 and 1 (arguments 2 and 3) are highlighted and rows 2 and 3
					// are dimmed. With 1 or 0 active options, no row is highlighted.
					if(i < (activeOptNum - 1)) {
						Color partsSetEffectLabelColor = UIHelper.GetPartsSetEffectLabelColor(true);
						m_LabelPartsSetEffectContentT[i].color = partsSetEffectLabelColor;
						m_LabelPartsSetEffectContentD[i].color = partsSetEffectLabelColor;
						m_LabelPartsSetEffectContentN[i].color = partsSetEffectLabelColor;
						m_LabelPartsSetEffectContentP[i].color = partsSetEffectLabelColor;
					} else {
						Color partsSetEffectLabelColor = UIHelper.GetPartsSetEffectLabelColor(false);
						m_LabelPartsSetEffectContentT[i].color = partsSetEffectLabelColor;
						m_LabelPartsSetEffectContentD[i].color = partsSetEffectLabelColor;
						m_LabelPartsSetEffectContentN[i].color = partsSetEffectLabelColor;
						m_LabelPartsSetEffectContentP[i].color = partsSetEffectLabelColor;
					}
				} else
					m_PartsSetEffectContent[i].SetActive(false);
			}
		} else
			m_PartsSetEffectObj.SetActive(false);
		#endregion
		#region Animation
		// Started last so the coroutine finds every widget already filled and the changed ones
		// hidden.
		StartCoroutine(ResultAni_Start());
		#endregion
	}
	
	/// <summary>
	/// Finds the lobby by object name and, only if its item popup is active, sends it
	/// RefreshBaseItem by message. The popup hides itself in every case.
	/// </summary>
	public void PushOKBtn() {
		GameObject obj = GameObject.Find("_LobbyScene");

		if(obj != null) {
			LobbyScene lobbyScene = obj.GetComponent<LobbyScene>();
			if(lobbyScene != null) {
				GameObject popUpItemUI = lobbyScene.GetPopUpItemUI();
				if(popUpItemUI != null && popUpItemUI.activeSelf)
					popUpItemUI.SendMessage("RefreshBaseItem");
			}
		}

		this.gameObject.SetActive(false);
	}
	#endregion

	#region Animation
	/// <summary>
	/// Plays the sound, waits 0.5 s, reveals the changed part, waits 0.5 s more, then requests a
	/// character info refresh and shows the rotation object and OK. In Option mode with three
	/// sub-options, this takes 0.5 + 3 × 0.2 + 0.5 = 1.6 s.
	/// </summary>
	IEnumerator ResultAni_Start() {
		SndManager.PlaySnd(42);

		yield return new WaitForSeconds(0.5f);

		if(m_ChangeT == ChangeT.AttDef) {
			m_MainValueObj.SetActive(true);
			m_ValueInMaxObj.SetActive(true);
			m_AttDefEffObj.SetActive(true);
			yield return new WaitForSeconds(0.2f);
		}

		if(m_ChangeT == ChangeT.Option) {
			// Re-reads the sub-option list from the saved item and reveals each slot with its
			// effect 0.2 s apart, in list order.
			List<_BaseOption> optList = m_CurBaseItem.GetSubOptionList();
			for(int i = 0; i < optList.Count; ++i) {
				m_OptionObj[i].SetActive(true);
				m_OptionEffObj[i].SetActive(true);
				yield return new WaitForSeconds(0.2f);
			}
		}

		yield return new WaitForSeconds(0.5f);
		
		InventoryUI.ReserveRefreshCharInfo();
		m_LastBackRotateObj.SetActive(true);
		m_OKBtnObj.SetActive(true);
	}
	#endregion
}
