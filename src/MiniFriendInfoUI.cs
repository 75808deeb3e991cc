/*
 * Shows another player's profile: name, level, guild name and mark, class icon, stats, and two
 * equipment panels (basic and costume). Awake creates one slot widget under each guide anchor.
 * SetEquipInventoy first clears every slot through ResetEquipInventoy. It then rebuilds the
 * player's hero model from a FriendUnitInfo: skills, level and equipped parts. Next it sends each
 * equipped item to the slot chosen by GetInfoEquipedParts, and finally fills the labels. Both
 * methods switch both panels on around their SendMessage calls and then restore the tab the user
 * had open.
 */
using UnityEngine;

public class MiniFriendInfoUI : MonoBehaviour 
{
	/// <summary>
	/// Index 0 is the basic equipment panel and index 1 the costume panel. PushBasic and
	/// PushCostume show one of them; the reset and fill methods save both states, force both on,
	/// and restore them.
	/// </summary>
	public GameObject[]								m_objEquipInven;
	public GameObject[]								m_GuidePosEquipInfoParts;
	public GameObject[]								m_GuidePosEquipInfoCostume;

	/// <summary>
	/// Slot widgets created in Awake, one per basic guide anchor; a slot's index is the value
	/// GetInfoEquipedParts returns for its equip type.
	/// </summary>
	GameObject[]									m_EquipInfo = null;
	GameObject[]									m_CostumeEquipInfo = null;
	public GameObject[]								m_objJob = null;

	public UILabel									m_LabelName = null;
	public UILabel									m_LabelLevel = null;
	public UILabel									m_LabelGuildName = null;
	public UILabel									m_LabelTitle = null;

	public UILabel									m_LabelBasicEquip = null;
	public UILabel									m_LabelCostumeEquip = null;

	public GuildFriendMark							m_GuildMark = null;
	public Friend_StatUI							m_StatUI;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLevel);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelBasicEquip);
		UIHelper.ResetUILabelContent(m_LabelCostumeEquip);

		// LoadPrefabUI fills each array entry through ref, parenting the slot under its anchor; it
		// is activated so it can receive the later SendMessage calls.
		m_EquipInfo = new GameObject[m_GuidePosEquipInfoParts.Length];
		for(int i=0;i<m_GuidePosEquipInfoParts.Length;i++)
		{
			UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_GuidePosEquipInfoParts[i].transform, ref m_EquipInfo[i]);
			m_EquipInfo[i].SetActive(true);
		}

		m_CostumeEquipInfo = new GameObject[m_GuidePosEquipInfoCostume.Length];
		for(int i=0;i<m_GuidePosEquipInfoCostume.Length;i++)
		{
			UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_GuidePosEquipInfoCostume[i].transform, ref m_CostumeEquipInfo[i]);
			m_CostumeEquipInfo[i].SetActive(true);
		}
	}

	void OnEnable()
	{
		// Each opening registers PushCloseBtn as the back-button handler and starts on the basic
		// tab.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");
		PushBasic();
	}


	void OnDestroy()
	{
		m_LabelName = null;
		m_LabelGuildName = null;
		m_LabelTitle = null;
		m_StatUI = null;
		m_LabelBasicEquip = null;
		m_LabelCostumeEquip = null;
		m_LabelLevel = null;

		for(int i=0;i<m_objJob.Length;i++)
			m_objJob[i] = null;
		m_objJob = null;

		for(int i=0;i<m_GuidePosEquipInfoParts.Length;i++)
			m_GuidePosEquipInfoParts[i] = null;
		m_GuidePosEquipInfoParts = null;

		for(int i=0;i<m_GuidePosEquipInfoCostume.Length;i++)
			m_GuidePosEquipInfoCostume[i] = null;
		m_GuidePosEquipInfoCostume = null;

		for(int i=0;i<m_objEquipInven.Length;i++)
			m_objEquipInven[i] = null;
		m_objEquipInven = null;

		for(int i=0;i<m_EquipInfo.Length;i++)
			m_EquipInfo[i] = null;
		m_EquipInfo = null;

		for(int i=0;i<m_CostumeEquipInfo.Length;i++)
			m_CostumeEquipInfo[i] = null;
		m_CostumeEquipInfo = null;
	}
	
	void Start () 
	{
		UIHelper.SetLabelContent(m_LabelTitle, (int)myWord.Basic_Title,	true);
		UIHelper.SetLabelContent(m_LabelBasicEquip, (int)myWord.Basic_Button,	false);
		UIHelper.SetLabelContent(m_LabelCostumeEquip, (int)myWord.Basic_Button,	true);
	}

	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
	}

	public void PushBasic()
	{
		m_objEquipInven[0].SetActive(true);
		m_objEquipInven[1].SetActive(false);
	}
	
	public void PushCostume()
	{
		m_objEquipInven[0].SetActive(false);
		m_objEquipInven[1].SetActive(true);
	}

	public void ResetEquipInventoy()
	{
		// An empty panel array ends the reset at once; otherwise the code needs at least two
		// panels, eight basic slots and five costume slots.
		if(m_objEquipInven.Length == 0)
			return;

		bool bBasic = false;
		bool bCostume = false;

		bBasic = m_objEquipInven[0].activeSelf;
		bCostume = m_objEquipInven[1].activeSelf;

		// Unity's SendMessage does not reach inactive objects, so both panels are switched on
		// while any slots under them are messaged; the saved flags bring back the visible tab at
		// the end.
		m_objEquipInven[0].SetActive(true);
		m_objEquipInven[1].SetActive(true);

		// Every slot is emptied first; then the first eight basic slots and the first five costume
		// slots are each given their part type.
		for(int i=0;i<m_EquipInfo.Length;i++)
			m_EquipInfo[i].SendMessage("SetEmpty");

		for(int i=0;i<m_CostumeEquipInfo.Length;i++)
			m_CostumeEquipInfo[i].SendMessage("SetEmpty");

		
		m_EquipInfo[0].SendMessage("SetEquipPartsT", EnumDefine.PartsT.Min);
		m_EquipInfo[1].SendMessage("SetEquipPartsT", EnumDefine.PartsT.HM);
		m_EquipInfo[2].SendMessage("SetEquipPartsT", EnumDefine.PartsT.UP);
		m_EquipInfo[3].SendMessage("SetEquipPartsT", EnumDefine.PartsT.LW);
		m_EquipInfo[4].SendMessage("SetEquipPartsT", EnumDefine.PartsT.BK);
		m_EquipInfo[5].SendMessage("SetEquipPartsT", EnumDefine.PartsT.VisualMax);
		m_EquipInfo[6].SendMessage("SetEquipPartsT", EnumDefine.PartsT.RG);
		m_EquipInfo[7].SendMessage("SetEquipPartsT", EnumDefine.PartsT.RG);

		m_CostumeEquipInfo[0].SendMessage("SetEquipPartsT", EnumDefine.PartsT.Min);
		m_CostumeEquipInfo[1].SendMessage("SetEquipPartsT", EnumDefine.PartsT.HM);
		m_CostumeEquipInfo[2].SendMessage("SetEquipPartsT", EnumDefine.PartsT.UP);
		m_CostumeEquipInfo[3].SendMessage("SetEquipPartsT", EnumDefine.PartsT.LW);
		m_CostumeEquipInfo[4].SendMessage("SetEquipPartsT", EnumDefine.PartsT.BK);

		m_objEquipInven[0].SetActive(bBasic);
		m_objEquipInven[1].SetActive(bCostume);
	}

	public void SetEquipInventoy(FriendUnitInfo info)
	{
		ResetEquipInventoy();    
		// The hero's skill, guild skill and sub-part data are cleared before being reloaded from
		// info, so nothing from a previously shown player carries over.
		info.basehero.ResetSkillInfo();
		info.basehero.ResetGuildSkillInfo();

		info.basehero.ResetSubPartsInfo();
        
		for (int i = 0; i < info.skillInfo.Count; ++i)
			info.basehero.SetSkillInfo(info.skillInfo[i].m_Id, info.skillInfo[i].m_Lv);

		for( int i = 0; i < info.m_GuildSkillInfo.Count; ++ i )
			info.basehero.SetGuildSkillInfo(info.m_GuildSkillInfo[i].m_Id, info.m_GuildSkillInfo[i].m_Lv);

		_BaseHero baseHero = info.basehero;
		
		// Equip types 0–8 for basic items and 0–5 for costume items are set to a null item,
		// emptying the model before this player's items go on.
		for(int i = 0 ; i < 3; ++i)
		{
			for(int j = 0; j < 9; ++j)
				baseHero.EquipParts(EnumDefine.ItemT.Min, (EnumDefine.ChEquipT)j, null);
			
			for(int j = 0; j < 6; ++j)
				baseHero.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)j, null);
		}

		//current level
		baseHero.SetLevel(info.iLv);

		// Sub parts are equipped before eitem, so when both name the same slot the eitem call
		// comes later.
		for(int i=0; i<info.m_SubPartsInfo.Count; ++i)
		{
			_BaseItem item = info.m_SubPartsInfo[i];
			EnumDefine.ChEquipT equipT = item.GetEquip();
			baseHero.EquipParts(EnumDefine.ItemT.Min, equipT, item);
		}

		// 아이템 장착
		for(int i = 0; i < info.eitem.Count; ++i)
		{
			_BaseItem item = info.eitem[i];
			EnumDefine.ChEquipT equipT = item.GetEquip();
			baseHero.EquipParts(EnumDefine.ItemT.Min, equipT, item);
		}

		// 아이템 장착 코스튬
		for(int i = 0; i < info.ecostumeitem.Count; ++i)
		{
			_BaseItem item = info.ecostumeitem[i];
			EnumDefine.ChEquipT equipT = item.GetEquip();
			baseHero.EquipParts(EnumDefine.ItemT.Costume, equipT, item);
		}

		// Visuals are refreshed once, after every equip call has run.
		PartsManager.RefreshPartsVisual(baseHero.gameObject);

		// 인벤 갱신
		bool bBasic = false;
		bool bCostume = false;

		bBasic = m_objEquipInven[0].activeSelf;
		bCostume = m_objEquipInven[1].activeSelf;

		m_objEquipInven[0].SetActive(true);
		m_objEquipInven[1].SetActive(true);

		// GetInfoEquipedParts returns -1 for an unmapped slot, so such items are skipped.
		for( int i = 0; i < info.eitem.Count; ++ i )
		{
			_BaseItem item = info.eitem[i];
			// For example, an item whose equip type is RG2 maps to 7 and its data goes to
			// m_EquipInfo[7]; costume items use the same mapping into the costume slot array.
			int iEquip = GetInfoEquipedParts( item.GetEquip() );
			if (iEquip < 0)
				continue;

			m_EquipInfo[iEquip].SendMessage("SetInfo", item);
		}

		for (int i = 0; i < info.ecostumeitem.Count; ++i)
		{
			_BaseItem item = info.ecostumeitem[i];
			int iEquip = GetInfoEquipedParts( item.GetEquip() );
			if (iEquip < 0)
				continue;

			m_CostumeEquipInfo[iEquip].SendMessage("SetInfo", item);
		}
		
		// bBasic and bCostume still hold the tab visibility saved before the loops above.
		m_objEquipInven[0].SetActive(bBasic);
		m_objEquipInven[1].SetActive(bCostume);
		
		m_StatUI.SetInfo(info);
		// For example, iLv 25 shows "Lv 25".
		m_LabelLevel.text = "Lv " + info.iLv;
		m_LabelName.text = info.Name;
		m_LabelGuildName.text = info.guildName;

		m_GuildMark.SetMark(info.guildName, info.iguildmMark1, info.iguildmMark2);

		// All class icons are hidden, then the one at (int)info.JobT is shown, so JobT's value
		// must be a valid index into m_objJob.
		for (int i = 0; i < m_objJob.Length; ++i)
			m_objJob[i].SetActive(false);

		m_objJob[(int)info.JobT].SetActive(true);
	}

	/// <summary>
	/// Maps an equip type to a slot index 0–7, in the same order ResetEquipInventoy assigns part
	/// types. Any other type is logged and returns -1, which callers skip.
	/// </summary>
	int GetInfoEquipedParts(EnumDefine.ChEquipT equipedT)
	{
		int equipIndex = -1;

		switch (equipedT)
		{
		case EnumDefine.ChEquipT.Min:   equipIndex = 0;	break;
		case EnumDefine.ChEquipT.HM:    equipIndex = 1;	break;
		case EnumDefine.ChEquipT.UP:    equipIndex = 2;	break;
		case EnumDefine.ChEquipT.LW:    equipIndex = 3;	break;
		case EnumDefine.ChEquipT.BK:    equipIndex = 4;	break;
		case EnumDefine.ChEquipT.MAX_COSTUME:   equipIndex = 5;	break;
		case EnumDefine.ChEquipT.RG1:   equipIndex = 6;	break;
		case EnumDefine.ChEquipT.RG2:   equipIndex = 7;	break;
		default:SDebug.Log("Error : "+equipedT.ToString());return -1;
		}

		return equipIndex;
	}
}
