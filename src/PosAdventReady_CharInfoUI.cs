/*
 * Shows one character slot on the preparation screen. SetInfo looks up the hero for the given job.
 * A missing or disabled hero clears the labels and hides the face and equip button. An enabled
 * hero gets "name Lv level", an active or inactive label and the object for its job. The equip
 * button opens the shared parts-change UI set to this slot's job.
 */
using UnityEngine;

public class PosAdventReady_CharInfoUI : MonoBehaviour {

	public UILabel m_LabelName;
	public UILabel m_LabelActive;
	public UILabel m_LabelEquip;
	public UIButton		m_BtnEquip;

	//--

	//Obj
	public GameObject			m_ChFaceObj;
	public GameObject[]			m_JobObj;

	/// <summary>
	/// The job last passed to SetInfo; PushEquipBtn uses it.
	/// </summary>
	EnumDefine.JobT				m_JobT;

	//---

	// Use this for initialization
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelActive);
		UIHelper.ResetUILabelContent(m_LabelEquip);
	}

	void OnDestroy()
	{
		m_LabelName = null;
		m_LabelActive = null;
		m_LabelEquip = null;		
		m_BtnEquip = null;
		m_ChFaceObj = null;
		for(int ii=0; ii<m_JobObj.Length; ii++) {
			m_JobObj[ii] = null;
		}
		m_JobObj = null;
	}

	// Use this for initialization
	void Start()
	{	
		UIHelper.SetLabelContent(m_LabelEquip, 712);	//장비
	}

	public void SetInfo(EnumDefine.JobT jobT)
	{
		m_JobT = jobT;
		PlayerDataManager.HeroInfo	playerHeroInfo = PlayerDataManager.GetHeroInfo(m_JobT);
		// This path returns before the job objects are touched, so they keep their earlier state.
		if(playerHeroInfo == null || !playerHeroInfo.m_bEnable) {
			UIHelper.ResetUILabelContent(m_LabelName);
			UIHelper.ResetUILabelContent(m_LabelActive);
			m_BtnEquip.gameObject.SetActive(false);
			m_ChFaceObj.SetActive(false);
			return;
		}

		///---
		string charName = string.Empty;
		// The text id comes from a table indexed by job value. If the text is missing, the name is
		// empty and the label reads like " Lv5".
		TextData textData = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)jobT]);
		if(textData != null)
			charName = textData.name;
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat ("{0} Lv{1}", charName, playerHeroInfo.m_Lv);
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		///----
		if(PlayerDataManager.GetActiveJobT() == jobT) {		
			// Both branches use text 5504 and differ only in the third argument.
			UIHelper.SetLabelContent(m_LabelActive, 5504);	//활성
		} else {
			UIHelper.SetLabelContent(m_LabelActive, 5504, true);	//비활성
		}

		///---	
		//Obj
		m_ChFaceObj.SetActive(true);

		// Only the object whose index equals the job value is turned on. If the job value is
		// outside the array, all of them are turned off.
		for(int ii=0; ii<m_JobObj.Length; ii++) {
			if(ii == (int)jobT) {
				m_JobObj[ii].SetActive(true);
			} else {
				m_JobObj[ii].SetActive(false);
			}
		}
	}

	//---------

	public void PushEquipBtn()
	{
		GameObject partsChangeUI = UIHelper.GetPartsChangeUI();
		if(partsChangeUI != null) {
			partsChangeUI.SetActive(true);

			//Job하나만 설정하도록
			Inven_SimplePartsChange partsChangeComp = partsChangeUI.GetComponent<Inven_SimplePartsChange>();
			// The parts-change UI receives only this slot's job.
			partsChangeComp.SetInfo(m_JobT);
		}
	}

	// Update is called once per frame
	void Update ()
	{		
	}

}
