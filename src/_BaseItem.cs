/*
 * Models one inventory item: its identity and table references, encoded attack, defence, power
 * rate and level, the main, rank and sub option lists, and seven rune slots with the rune option
 * lists they produce. SetItemInfo builds an item from the item table and an extra key:value
 * string. SetLastInfo finishes an item whose fields were set beforehand. For equip items both run
 * CheckLevelInfo, SetAttAndDef and SetBonusAttAndDef in that order, because each step reads what
 * the one before it stored. Getters scale the stored stats by the power rate and slot rules when
 * they are read, and equipping or lifting a rune rebuilds the rune option lists from rune items
 * found in a borrowed list or in player data.
 */
using System.Collections.Generic;


public class _BaseItem
{
	protected int m_Uid;
	protected int m_Id;
	protected EnumDefine.ItemT m_Type;
	protected EnumDefine.ItemSubT m_SubType;
	protected EnumDefine.JobT m_JobT;
	protected int m_RefID;
	protected EnumDefine.PartsT m_PartsT;
	protected int m_Grade;
	protected EnumDefine.QualityT m_Quality;
    protected ulong m_QualityExp;
	protected int m_LimitBreakCnt;
	protected EnumDefine.DmgAttT m_AttributeT;
	protected int m_Upgrade;
	/// <summary>
	/// Attack and defence are kept as strings made by AhHelper.EncFloat and read back with
	/// AhHelper.DecToFloat; write them only through those helpers, as SetAttAndDef and ClearInfo
	/// do.
	/// </summary>
	protected string m_AttStr;          
	protected string m_DefStr;
    /// <summary>
    /// Power rate as an encoded percentage: getters divide the decoded value by 100, so a stored
    /// 150 multiplies a stat by 1.5. ClearInfo does not reset it; SetItemInfo and SetLastInfo set
    /// it from the item table.
    /// </summary>
    protected string m_PowerRate;
	protected float m_CorrectionValue;

	protected int m_AcumStrPercent;
	protected int m_StackCount;
	protected int m_MaxStackCount;
	protected bool m_bNewItem;
	protected EnumDefine.ChEquipT m_equipT;
	protected bool m_bShowVisual;
	protected bool m_IsLock;
	protected bool m_IsSelected;
	protected bool m_IsBonusItem;

	/// <summary>
	/// Stat table range for the current grade and quality, filled by CheckLevelInfo. SetAttAndDef
	/// and the GetAttAndDef family map item levels 1..m_MaxLv linearly onto table levels
	/// m_StatRefMinLv..m_MaxLv.
	/// </summary>
	protected int m_StatRefMinLv;
	protected int m_MaxLv;
	/// <summary>
	/// Level stored through AhHelper.XEncInt; use SetLevel and GetLevel rather than the raw field.
	/// ClearInfo starts it at level 1.
	/// </summary>
	protected int m_LevelEnc;
	protected ulong m_AcumExp;

	protected int m_SkillType;
	protected int m_SkillLevel;
	/// <summary>
	/// Percentage from FileManager.findItemTrainingBonusValue, applied as value * 0.01 by the bonus
	/// stat methods; refreshed only when m_SkillLevel is above zero.
	/// </summary>
	protected float m_SkillLvStatBonusValue;
	protected string m_BonusAttStr;          
	protected string m_BonusDefStr;

	protected List<_BaseOption> m_MainOptList = new List<_BaseOption>();
	protected List<_BaseOption> m_RankOptList = new List<_BaseOption>();
	protected List<_BaseOption> m_SubOptList = new List<_BaseOption>();

	/// <summary>
	/// One entry per rune slot: -1 means closed, 0 means open and empty, and a positive value is
	/// the uid of the rune in it. ClearInfo closes all seven.
	/// </summary>
	protected int[] m_RuneEquip = new int[7];

	protected List<_BaseOption> m_RuneMainOptList = new List<_BaseOption>();
	protected List<_BaseOption> m_RuneSubOptList = new List<_BaseOption>();
	/// <summary>
	/// Unlike the other option lists, set options are added without merging, so one id can appear
	/// several times and GetRuneSetOptionValue sums every match.
	/// </summary>
	protected List<_BaseOption> m_RuneSetOptList = new List<_BaseOption>();
	protected List<_BaseOption> m_RuneExOptList = new List<_BaseOption>();

	/// <summary>
	/// Borrowed lists supplied through SetRuneList, SetEquipList and SetCostumeEquipList. When they
	/// are null, rune and set lookups fall back to PlayerDataManager or ItemHelper.
	/// </summary>
	private List<_BaseItem> m_RuneList;
	private List<_BaseItem> m_EquipList;
	private List<_BaseItem> m_CostumeEquipList;
	
	/// <summary>
	/// Raw extra string given to SetItemInfo, kept as received after parsing.
	/// </summary>
	protected string m_ExStr;

	protected int m_Amount;
    protected int m_SetOptionID;

	protected int m_ExData_1;
	protected EnumDefine.QualityT m_RankOptOpenV = EnumDefine.QualityT.None;

	/// <summary>
	/// Starts from the ClearInfo defaults, so rune slots are closed and the level is 1 before any
	/// setup.
	/// </summary>
	public _BaseItem() { ClearInfo(); }

    public void SetQualityAcumExp(ulong qualityExp) { m_QualityExp = qualityExp; }
    public ulong GetQualityAcumExp() { return m_QualityExp; }

	public void SetLimitBreakCnt(int count) { m_LimitBreakCnt = count; }
	public int GetLimitBreakCnt() { return m_LimitBreakCnt; }

	/// <summary>
	/// Despite the parameter name, dest is the source. Option lists are deep-copied and appended to
	/// the current entries without clearing them first. The rune, equip and costume lists are
	/// shared by reference.
	/// </summary>
	public void Copy(_BaseItem dest)
	{
		m_Uid = dest.m_Uid;
		m_Id = dest.m_Id;
		m_Type = dest.m_Type;
		m_SubType = dest.m_SubType;
		m_JobT = dest.m_JobT;
		m_RefID = dest.m_RefID;
		m_PartsT = dest.m_PartsT;
		m_Grade = dest.m_Grade;
		m_Quality = dest.m_Quality;
        m_QualityExp = dest.m_QualityExp;
		m_LimitBreakCnt = dest.m_LimitBreakCnt;
		m_AttributeT = dest.m_AttributeT;
		m_Upgrade = dest.m_Upgrade;
		m_AttStr = dest.m_AttStr;			
		m_DefStr = dest.m_DefStr;           
		m_PowerRate = dest.m_PowerRate;            
		m_CorrectionValue = dest.m_CorrectionValue;
		m_BonusAttStr = dest.m_BonusAttStr;
		m_BonusDefStr = dest.m_BonusDefStr;
		m_AcumStrPercent = dest.m_AcumStrPercent;
		m_StackCount = dest.m_StackCount;
		m_MaxStackCount = dest.m_MaxStackCount;
		m_bNewItem = dest.m_bNewItem;
		m_equipT = dest.m_equipT;
		m_bShowVisual = dest.m_bShowVisual;
		m_IsLock = dest.m_IsLock;
		m_IsSelected = dest.m_IsSelected;
		m_IsBonusItem = dest.m_IsBonusItem;
		m_StatRefMinLv = dest.m_StatRefMinLv;
		m_MaxLv = dest.m_MaxLv;
		m_LevelEnc = dest.m_LevelEnc;
		m_AcumExp = dest.m_AcumExp;
		m_SkillType = dest.m_SkillType;
		m_SkillLevel = dest.m_SkillLevel;
		m_SkillLvStatBonusValue = dest.m_SkillLvStatBonusValue;

		// Values are copied into this item's own seven-slot array, so later slot changes on either
		// item stay separate.
		for(int i =0; i < m_RuneEquip.Length; i++)
		{
			m_RuneEquip[i] = dest.m_RuneEquip[i];
		}

		m_RuneList = dest.m_RuneList;
		m_EquipList = dest.m_EquipList;
		m_CostumeEquipList = dest.m_CostumeEquipList;

		// Each option gets a fresh _BaseOption instance, so SetValue calls on the source's options
		// do not reach this item's entries.
		for(int i = 0; i < dest.m_MainOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_MainOptList[i]);
			m_MainOptList.Add(item);
		}
		for(int i = 0; i < dest.m_RankOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_RankOptList[i]);
			m_RankOptList.Add(item);
		}
		for(int i = 0; i < dest.m_SubOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_SubOptList[i]);
			m_SubOptList.Add(item);
		}
		for(int i = 0; i < dest.m_RuneMainOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_RuneMainOptList[i]);
			m_RuneMainOptList.Add(item);
		}		
		for(int i = 0; i < dest.m_RuneSubOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_RuneSubOptList[i]);
			m_RuneSubOptList.Add(item);
		}		
		for(int i = 0; i < dest.m_RuneSetOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_RuneSetOptList[i]);
			m_RuneSetOptList.Add(item);
		}		
		for(int i = 0; i < dest.m_RuneExOptList.Count; i++) 
		{
			_BaseOption item = new _BaseOption();
			item.Copy(dest.m_RuneExOptList[i]);
			m_RuneExOptList.Add(item);
		}
		m_RankOptOpenV = dest.m_RankOptOpenV;
		
		m_ExStr = dest.m_ExStr;
		
		m_Amount = dest.m_Amount;
        m_SetOptionID = dest.m_SetOptionID;

		m_ExData_1 = dest.m_ExData_1;
	}

	/// <summary>
	/// A plain method, not a constructor, despite its name; it performs the same reset as
	/// ClearInfo.
	/// </summary>
	public void BaseItem()
	{
		ClearInfo();
	}
	public void SetUid(int uid)				{			m_Uid = uid; }
	public void SetId(int id)				{ 			m_Id = id; }
	public void SetItemType(EnumDefine.ItemT type)		{ 				m_Type = type; }
	public void SetItemSubType(EnumDefine.ItemSubT type) { 	m_SubType = type; }
	public void SetJobType(EnumDefine.JobT type)			{ 				m_JobT = type; }
	public void SetRefID(int id)			{ 			m_RefID = id; }
	public void SetPartsType(EnumDefine.PartsT type)		{ 				m_PartsT = type; }
	public void SetGrade(int grade)			{ 			m_Grade = grade; }
	public void SetCorrectionValue(float value)   { m_CorrectionValue = value; }
	public void SetAcumStrPercent(int percent) { m_AcumStrPercent = percent; }
	
	/// <summary>
	/// Only stores the level; attack and defence stay as they were until SetAttAndDef and
	/// SetBonusAttAndDef run again.
	/// </summary>
	public void SetLevel(int lv)				{ m_LevelEnc = AhHelper.XEncInt(lv); }
	
	public void SetNewMark(bool flag)		{			m_bNewItem = flag; }
	public void SetEquip(EnumDefine.ChEquipT flag)		{			m_equipT = flag; }
	public void SetShowVisual(bool bShow)	{			m_bShowVisual = bShow; }
	public void SetStackCount(int stackCount) { 	m_StackCount = stackCount; }
	public void SetMaxStackCount(int stackCount) { 	m_MaxStackCount = stackCount; }
	public void SetItemLockInfo(bool IsLock) {m_IsLock = IsLock;}
	public void SetItemSelected(bool IsSelected) {m_IsSelected = IsSelected;}
	public void SetBonusItem(bool IsBonus) {m_IsBonusItem = IsBonus;}
	public void SetAmount(int amount)		{ m_Amount = amount; }
    public void SetSetOptionID(int setOptID) { m_SetOptionID = setOptID; }
	public void SetExData_1(int value) { m_ExData_1 = value; }
	public void SetRankOptOpenV(EnumDefine.QualityT type)	{			m_RankOptOpenV = type; }
	public void SetItemSkillType(int id) { m_SkillType = id; }
	public void SetItemSkillLevel(int lv) { m_SkillLevel = lv; }

	public int GetUid()				{ return m_Uid; }
	public int GetId()				{ return m_Id; }
	public EnumDefine.ItemT GetItemType()		{ return m_Type; }
	public EnumDefine.ItemSubT GetItemSubType()	{ return m_SubType; }
	public EnumDefine.JobT GetJobType()			{ return m_JobT; }
	public int GetRefID()			{ return m_RefID; }
	public EnumDefine.PartsT GetPartsType()		{ return m_PartsT; }
	public int GetGrade()			{ return m_Grade; }
	public EnumDefine.QualityT GetQuality()	{ return m_Quality; }
	public EnumDefine.DmgAttT GetAttributeT()	{ return m_AttributeT; }
	public int GetUpgrade()	{ return m_Upgrade; }
	
	public List<_BaseOption> GetMainOptionList() {return m_MainOptList;}
	public List<_BaseOption> GetRankOptionList() {return m_RankOptList;}
	public List<_BaseOption> GetSubOptionList() {return m_SubOptList;}

	public List<_BaseOption> GetRuneMainOptionList() {return m_RuneMainOptList;}
	public List<_BaseOption> GetRuneSubOptionList() {return m_RuneSubOptList;}
	public List<_BaseOption> GetRuneSetOptionList() {return m_RuneSetOptList;}
	public List<_BaseOption> GetRuneExOptionList() {return m_RuneExOptList;}

	public bool IsNewMark()			{ return m_bNewItem; }
	public int GetAcumStrPercent()	{ return m_AcumStrPercent; }
	public int GetLevel()				{ return AhHelper.XDecToInt(m_LevelEnc); }
	public ulong GetAcumExp()				{ return m_AcumExp; }
	public int GetStackCount() { return m_StackCount; }
	public int GetMaxStackCount() { return m_MaxStackCount; }
	public EnumDefine.ChEquipT GetEquip()			{ return m_equipT; }
	public bool IsShowVisual()				{ return m_bShowVisual; }
	public bool GetItemLockInfo() {return m_IsLock;}
	public bool IsSelected() {return m_IsSelected;}
	public bool IsBonusItem() {return m_IsBonusItem;}
	public int GetAmount()			{ return m_Amount; }
    public int GetSetOptionID() { return m_SetOptionID; }
	public int GetExData_1() { return m_ExData_1; }
	public int GetItemSkillType() { return m_SkillType; }
	public int GetItemSkillLevel() { return m_SkillLevel; }
	public float GetItemSkillLvStatBonusPercent() { return m_SkillLvStatBonusValue; }

	public EnumDefine.QualityT GetRankOptOpenV()			{ return m_RankOptOpenV; }

	/// <summary>
	/// Pets take one shared cap from CommonHelper. Other items look up the table by grade and by a
	/// quality index that, when limit break is enabled, is raised by the break count: a quality
	/// value of 3 with 2 breaks reads the row for 5. Unlike CheckLevelInfo, nothing is cached in
	/// m_MaxLv.
	/// </summary>
	public int GetMaxLevel()
	{
		if(GetItemType() == EnumDefine.ItemT.Pet)
		{
			int nLevel = CommonHelper.GetPetsMaxLv();
			return nLevel;
		}
		else
		{
			int nLevel = FileManager.findItemPartsMaxLv(GetGrade(), GeneralDefine.m_UseLimitBreak ? (int)GetQuality() + m_LimitBreakCnt : (int)GetQuality());
			return nLevel;
		}
	}

	/// <summary>
	/// Adds 1 when the fractional part is at least 0.5, so callers that truncate with (int) get a
	/// half-up result: 3.6 becomes 4.6 and then 4, while 3.4 stays 3.4 and then 3.
	/// </summary>
	float AttAndDefRounds (float fValue)
	{
		int nIntegerPart = (int)fValue;
		if(fValue - nIntegerPart >= 0.5f)	fValue += 1.0f;

		return fValue;
	}
	/// <summary>
	/// Decodes the stored attack and scales it by the power rate percentage. Items in slots
	/// SubParts_1 to SubParts_3 are scaled again by GeneralDefine.m_ApplyRateInSubParts, and any
	/// positive result under 1 is raised to 1 so a weak sub-part still counts. Example: attack 40,
	/// power rate 150 and a sub-part rate of 0.5 give 40 * 1.5 * 0.5 = 30. The result is truncated
	/// to a whole number but returned as float.
	/// </summary>
	public float GetAtt() 
	{ 
		float att = 0;
		att = AhHelper.DecToFloat(m_AttStr);
		att *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

		// The check is an enum range, so it depends on SubParts_1 through SubParts_3 having
		// consecutive values.
		if(GetEquip() >= EnumDefine.ChEquipT.SubParts_1 && GetEquip() <= EnumDefine.ChEquipT.SubParts_3)
		{
			att *= GeneralDefine.m_ApplyRateInSubParts;

			if(att > 0.0f && att < 1.0f)							att = 1.0f;
		}

		if(GeneralDefine.m_bUseAttAndDefRounds)					att = AttAndDefRounds(att);

		return (int)att; 
	}

	/// <summary>
	/// Same path as GetAtt, applied to the defence string: power rate, sub-part rate with the floor
	/// of 1, optional rounding, then truncation.
	/// </summary>
	public float GetDef() 
	{ 
		float def = 0;
		def = AhHelper.DecToFloat(m_DefStr);
		def *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

		if(GetEquip() >= EnumDefine.ChEquipT.SubParts_1 && GetEquip() <= EnumDefine.ChEquipT.SubParts_3)
		{
			def *= GeneralDefine.m_ApplyRateInSubParts;

			if(def > 0.0f && def < 1.0f)							def = 1.0f;
		}

		if(GeneralDefine.m_bUseAttAndDefRounds)					def = AttAndDefRounds(def);

		return (int)def; 
	}

	/// <summary>
	/// Applies the same scaling to the bonus attack stored by SetBonusAttAndDef; the bonus string
	/// changes only when that method runs again.
	/// </summary>
	public float GetBonusAtt()
	{
		float att = 0;
		att = AhHelper.DecToFloat(m_BonusAttStr);
		att *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

		if(GetEquip() >= EnumDefine.ChEquipT.SubParts_1 && GetEquip() <= EnumDefine.ChEquipT.SubParts_3)
		{
			att *= GeneralDefine.m_ApplyRateInSubParts;

			if(att > 0.0f && att < 1.0f)							att = 1.0f;
		}

		if(GeneralDefine.m_bUseAttAndDefRounds)					att = AttAndDefRounds(att);

		return (int)att;
	}

	/// <summary>
	/// Defence counterpart of GetBonusAtt, reading the stored bonus defence.
	/// </summary>
	public float GetBonusDef()
	{
		float def = 0;
		def = AhHelper.DecToFloat(m_BonusDefStr);
		def *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

		if(GetEquip() >= EnumDefine.ChEquipT.SubParts_1 && GetEquip() <= EnumDefine.ChEquipT.SubParts_3)
		{
			def *= GeneralDefine.m_ApplyRateInSubParts;

			if(def > 0.0f && def < 1.0f)							def = 1.0f;
		}

		if(GeneralDefine.m_bUseAttAndDefRounds)					def = AttAndDefRounds(def);

		return (int)def;
	}

	/// <summary>
	/// Returns the value of the first entry whose option id matches, or 0 when there is none.
	/// AddMainOption merges by id, so it leaves one entry per id.
	/// </summary>
	public float GetMainOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;
		
		_BaseOption option = m_MainOptList.Find(x => x.GetOptionId() == (int)optT);
		if(option != null)
		{
			value += option.GetValue();
		}
		
		return value;
	}

	public float GetRankOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;

		_BaseOption option = m_RankOptList.Find(x => x.GetOptionId() == (int)optT);
		if(option != null)
		{
			value += option.GetValue();
		}

		return value;
	}

	public float GetSubOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;

		_BaseOption option = m_SubOptList.Find(x => x.GetOptionId() == (int)optT);
		if(option != null)
		{
			value += option.GetValue();
		}

		return value;
	}

	/// <summary>
	/// Sums one option id across the main, rank and sub lists, where a missing entry adds 0. For
	/// example, main 5 and sub 2.5 give 7.5. Rune lists are not included here.
	/// </summary>
	public float GetOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;

		value += GetMainOptionValue(optT);
		value += GetRankOptionValue(optT);
		value += GetSubOptionValue(optT);

		return value;
	}

	public float GetRuneMainOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;
		
		_BaseOption option = m_RuneMainOptList.Find(x => x.GetOptionId() == (int)optT);
		if(option != null)
		{
			value += option.GetValue();
		}
		
		return value;
	}

	public float GetRuneSubOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;
		
		_BaseOption option = m_RuneSubOptList.Find(x => x.GetOptionId() == (int)optT);
		if(option != null)
		{
			value += option.GetValue();
		}
		
		return value;
	}

	/// <summary>
	/// Loops over every entry instead of using Find, because AddRuneSetOption can add one id
	/// several times; two set bonuses of 10 return 20.
	/// </summary>
	public float GetRuneSetOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;

		for(int i = 0; i < m_RuneSetOptList.Count; i++)
		{
			if(m_RuneSetOptList[i].GetOptionId() == (int)optT)
				value += m_RuneSetOptList[i].GetValue();
		}
		
		return value;
	}

	public float GetRuneExOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;
		
		_BaseOption option = m_RuneExOptList.Find(x => x.GetOptionId() == (int)optT);
		if(option != null)
		{
			value += option.GetValue();
		}
		
		return value;
	}

	/// <summary>
	/// Total for one id over the four rune lists. RefreshRuneOptionInfo rebuilds these lists, so
	/// the value reflects the runes at the last refresh.
	/// </summary>
	public float GetRuneOptionValue(EnumDefine.OptT optT)
	{
		float value = 0.0f;
		
		value += GetRuneMainOptionValue(optT);
		value += GetRuneSubOptionValue(optT);
		value += GetRuneSetOptionValue(optT);
		value += GetRuneExOptionValue(optT);

		return value;
	}

	//---------------------------------------------------------------------
	public void ClearInfo()
	{
		m_Uid = 0;
		m_Id = 0;
		m_Type = EnumDefine.ItemT.None;
		m_SubType = EnumDefine.ItemSubT.None;
		m_JobT = EnumDefine.JobT.None;
		m_RefID = 0;
		m_ExStr = string.Empty;

		m_PartsT = EnumDefine.PartsT.None;
		m_Grade = 0;
		m_Quality = EnumDefine.QualityT.None;
        m_QualityExp = 0;
		m_LimitBreakCnt = 0;
		m_AttributeT = EnumDefine.DmgAttT.None;
		m_Upgrade = 0;
		m_AttStr = AhHelper.EncFloat(0.0f);				
		m_DefStr = AhHelper.EncFloat(0.0f);                 
		m_AcumStrPercent = 0;
		m_StackCount = 0;
		m_MaxStackCount = 0;
		m_bNewItem = false;
		m_equipT = EnumDefine.ChEquipT.None;
		// Visibility defaults to shown, unlike the other flags, which default to false.
		m_bShowVisual = true;
		m_IsLock = false;
		m_IsSelected = false;
		m_IsBonusItem = false;

		m_SkillType = 0;
		m_SkillLevel = 0;
		m_SkillLvStatBonusValue = 0.0f;
		
		for(int i = 0; i < m_RuneEquip.Length; i++)
			m_RuneEquip[i] = -1;
			
		m_RuneList = null;
		m_EquipList = null;
		m_CostumeEquipList = null;
		
		m_StatRefMinLv = 0;
		m_MaxLv = 0;
		m_LevelEnc = AhHelper.XEncInt(1);
		m_AcumExp = 0;
		m_Amount = 0;
		
		ClearMainOption();
		ClearRankOption();
		ClearSubOption();

		ClearRuneMainOption();
		ClearRuneSubOption();
		ClearRuneSetOption();
		ClearRuneExOption();
		
		m_RankOptOpenV = EnumDefine.QualityT.None;
	}

	//---------------------------------------------------------------------
	public void ClearMainOption()
	{
		for(int i = 0; i < m_MainOptList.Count ; i++)
			m_MainOptList[i] = null;
			
		m_MainOptList.Clear();
	}

	//---------------------------------------------------------------------
	public void ClearRankOption()
	{
		for(int i = 0; i < m_RankOptList.Count ; i++)
			m_RankOptList[i] = null;
			
		m_RankOptList.Clear();
	}

	//---------------------------------------------------------------------
	public void ClearSubOption()
	{
		for(int i = 0; i < m_SubOptList.Count ; i++)
			m_SubOptList[i] = null;
			
		m_SubOptList.Clear();
	}
	
	//---------------------------------------------------------------------
	public void ClearRuneMainOption()
	{
		for(int i = 0; i < m_RuneMainOptList.Count ; i++)
			m_RuneMainOptList[i] = null;
			
		m_RuneMainOptList.Clear();
	}

	//---------------------------------------------------------------------
	public void ClearRuneSubOption()
	{
		for(int i = 0; i < m_RuneSubOptList.Count ; i++)
			m_RuneSubOptList[i] = null;
			
		m_RuneSubOptList.Clear();
	}

	//---------------------------------------------------------------------
	public void ClearRuneSetOption()
	{
		for(int i = 0; i < m_RuneSetOptList.Count ; i++)
			m_RuneSetOptList[i] = null;
			
		m_RuneSetOptList.Clear();
	}

	//---------------------------------------------------------------------
	public void ClearRuneExOption()
	{
		for(int i = 0; i < m_RuneExOptList.Count ; i++)
			m_RuneExOptList[i] = null;
			
		m_RuneExOptList.Clear();
	}

	//---------------------------------------------------------------------
	public void AddMainOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = m_MainOptList.Find(x => x.GetOptionId() == opd.OptionID);
			
			if(option == null)
			{
				option = new _BaseOption();
				option.SetInfo(optionIndex, optvalue);	
				m_MainOptList.Add(option);
			}
			else
			{
				option.SetValue(option.GetValue() + optvalue);
				option.SetParam1(option.GetParam1() + opd.Param1);
				option.SetParam2(option.GetParam2() + opd.Param2);
			}
		}
	}

	//---------------------------------------------------------------------
	public void AddRankOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = m_RankOptList.Find(x => x.GetOptionId() == opd.OptionID);
			
			if(option == null)
			{
				option = new _BaseOption();
				option.SetInfo(optionIndex, optvalue);
				m_RankOptList.Add(option);
			}
			else
			{
				option.SetValue(option.GetValue() + optvalue);
				option.SetParam1(option.GetParam1() + opd.Param1);
				option.SetParam2(option.GetParam2() + opd.Param2);
			}
		}
	}

	//---------------------------------------------------------------------
	public void AddSubOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = m_SubOptList.Find(x => x.GetOptionId() == opd.OptionID);
			
			if(option == null)
			{
				option = new _BaseOption();
				option.SetInfo(optionIndex, optvalue);
				m_SubOptList.Add(option);
			}
			else
			{
				option.SetValue(option.GetValue() + optvalue);
				option.SetParam1(option.GetParam1() + opd.Param1);
				option.SetParam2(option.GetParam2() + opd.Param2);
			}
		}
	}

	/// <summary>
	/// Private and called only by RefreshRuneOptionInfo after it clears the rune lists, so merging
	/// adds up one option across all equipped runes.
	/// </summary>
	void AddRuneMainOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = m_RuneMainOptList.Find(x => x.GetOptionId() == opd.OptionID);
			
			if(option == null)
			{
				option = new _BaseOption();
				option.SetInfo(optionIndex, optvalue);
				m_RuneMainOptList.Add(option);
			}
			else
			{
				option.SetValue(option.GetValue() + optvalue);
				option.SetParam1(option.GetParam1() + opd.Param1);
				option.SetParam2(option.GetParam2() + opd.Param2);
			}
		}
	}

	void AddRuneSubOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = m_RuneSubOptList.Find(x => x.GetOptionId() == opd.OptionID);
			
			if(option == null)
			{
				option = new _BaseOption();
				option.SetInfo(optionIndex, optvalue);
				m_RuneSubOptList.Add(option);
			}
			else
			{
				option.SetValue(option.GetValue() + optvalue);
				option.SetParam1(option.GetParam1() + opd.Param1);
				option.SetParam2(option.GetParam2() + opd.Param2);
			}
		}
	}

	/// <summary>
	/// Adds a separate entry on every call, even for an id already present; the table lookup only
	/// filters out unknown indices. RefreshRuneOptionInfo calls it once per completed set.
	/// </summary>
	void AddRuneSetOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = new _BaseOption();
			option.SetInfo(optionIndex, optvalue);

			m_RuneSetOptList.Add(option);
		}
	}

	/// <summary>
	/// Matches on both the id and the exact float value, so set bonuses with the same id but
	/// different values count as different sets.
	/// </summary>
	bool IsExistSetOption(int optionIndex, float optionValue)
	{
		for(int i = 0; i < m_RuneSetOptList.Count; i++)
		{
			if(m_RuneSetOptList[i].GetOptionId() == optionIndex && m_RuneSetOptList[i].GetValue() == optionValue)	return true;
		}

		return false;
	}

	/// <summary>
	/// Merges by OptionID like the other rune lists; it is fed from the sub options of RuneEx
	/// items.
	/// </summary>
	void AddRuneExOption(int optionIndex, float optvalue)
	{
		OptListData opd = FileManager.findOptListData(optionIndex);
		if(opd != null)
		{
			_BaseOption option = m_RuneExOptList.Find(x => x.GetOptionId() == opd.OptionID);
			
			if(option == null)
			{
				option = new _BaseOption();
				option.SetInfo(optionIndex, optvalue);
				m_RuneExOptList.Add(option);
			}
			else
			{
				option.SetValue(option.GetValue() + optvalue);
				option.SetParam1(option.GetParam1() + opd.Param1);
				option.SetParam2(option.GetParam2() + opd.Param2);
			}
		}
	}

	/// <summary>
	/// Overwrites, rather than adds to, the value of the first entry with this option id; params
	/// are left unchanged. When no entry exists it only logs and creates nothing, so new options
	/// need AddMainOption.
	/// </summary>
	public void UpdateMainOption(int optid, float optvalue)
	{
 	    for(int i=0; i<m_MainOptList.Count; i++)
		{
			if(m_MainOptList[i].GetOptionId() == optid)
			{
				m_MainOptList[i].SetValue(optvalue);
				return;
			}
		}
		SDebug.Log("Errror UpdateMaionOption ID ; " + optid);
	}

	/// <summary>
	/// Same overwrite rule as UpdateMainOption, for the rank list.
	/// </summary>
	public void UpdateRankOption(int optid, float optvalue)
	{
 	    for(int i=0; i<m_RankOptList.Count; i++)
		{
			if(m_RankOptList[i].GetOptionId() == optid)
			{
				m_RankOptList[i].SetValue(optvalue);
				return;
			}
		}
		SDebug.Log("Errror UpdateMaionOption ID ; " + optid);
	}

	public void UpdateSubOption(int optid, float optvalue)
	{
 	    for(int i=0; i<m_SubOptList.Count; i++)
		{
			if(m_SubOptList[i].GetOptionId() == optid)
			{
				m_SubOptList[i].SetValue(optvalue);
				return;
			}
		}
		SDebug.Log("Errror UpdateSubOption ID ; " + optid);
	}

	/// <summary>
	/// Rebuilds the item from scratch: ClearInfo first, then the item table row for id, then
	/// overrides from exstr. An unknown id logs and returns with only uid, id and exstr set. exstr
	/// is a comma-separated list of key:value tokens; for example job:1,ug:3,opt:101:5.5 sets the
	/// job to 1, the upgrade to 3 and adds one sub option.
	/// </summary>
	public virtual void SetItemInfo(int uid, int id, string exstr = "")
	{
		ClearInfo();
		
		m_Uid = uid;
		m_Id = id;
		m_ExStr = exstr;
		
		ItemData item = FileManager.findItemFromId(id);
		if(item == null)
		{
			SDebug.Log("Error Item Id : " + id.ToString());
			return;
		}
		
		m_Type = (EnumDefine.ItemT)item.Type;
		// A table value of -2 leaves the cleared default in place for job, parts and quality.
		if(item.Job != -2)	
			m_JobT = (EnumDefine.JobT)item.Job;
		
		m_RefID = item.Ref;

		if(item.Parts != -2)	
			m_PartsT = (EnumDefine.PartsT)item.Parts;
		
		if(item.Quality != -2)	
			m_Quality = (EnumDefine.QualityT)item.Quality;
			
		m_AttributeT = (EnumDefine.DmgAttT)item.Att;
		m_Grade = item.Grade;
		m_MaxStackCount = item.StackC;
		
		// Jobs from Knight up to but not including Max index the per-job power array, and any
		// other job uses entry 0. The exstr job override is parsed after this, so the rate follows
		// the table job until SetLastInfo recomputes it.
		if(m_JobT >= EnumDefine.JobT.Knight && m_JobT < EnumDefine.JobT.Max)
		{
			m_PowerRate = AhHelper.EncFloat(item.Power[(int)m_JobT]);
		}
		else
		{
			m_PowerRate = AhHelper.EncFloat(item.Power[0]);
		}

		m_StackCount = 1;
		
		m_SkillType = item.SkillType;

		m_SetOptionID = item.SetOptionID;
		
		int subCount = 0;
		// Tokens with no colon are logged and skipped. int.Parse and float.Parse throw on
		// non-numeric text, and an opt token needs a third field for its value.
		if(exstr != string.Empty)
		{
			string [] stringSplitArry = exstr.Split(',');
			for(int i = 0; i < stringSplitArry.Length; i++) 
			{
				string[] splitOption = stringSplitArry[i].Split(':');
				if(splitOption.Length < 2) 
				{
					SDebug.Log("error Split org : " + exstr + ", cur : " + stringSplitArry[i]);
					continue;
				}
				
				// job and ref form one if-chain, and pt, ug, ap, opt and cv form another. Each
				// token matches at most one key, and cv is accepted but has no effect.
				if(splitOption[0] == "job")
				{
                    m_JobT = (EnumDefine.JobT)(int.Parse(splitOption[1]));
				}
				else if(splitOption[0] == "ref")
				{
					m_RefID = int.Parse(splitOption[1]);
				}
				
				if(splitOption[0] == "pt")
				{
                    m_PartsT = (EnumDefine.PartsT)(int.Parse(splitOption[1]));
				}
				else if(splitOption[0] == "ug")
				{
					m_Upgrade = int.Parse(splitOption[1]);
				}
				else if(splitOption[0] == "ap")
				{
					m_AcumStrPercent = int.Parse(splitOption[1]);
				}		
				else if(splitOption[0] == "opt")
				{
					int optid = int.Parse(splitOption[1]);
					float optvalue = float.Parse(splitOption[2]);
					AddSubOption(optid, optvalue);
					subCount++;
				}
				else if(splitOption[0] == "cv")
				{
				}
			}
		}

		// Quality comes from the number of opt tokens and replaces the table quality: 0 gives Min,
		// 1 HIGH, 2 RARE, 3 or 4 HERO, and 5 or 6 LEGEND. With 7 or more, the table quality or the
		// cleared default is kept.
		if(subCount == 0)			m_Quality = EnumDefine.QualityT.Min;
		else if(subCount == 1)		m_Quality = EnumDefine.QualityT.HIGH;
		else if(subCount == 2)		m_Quality = EnumDefine.QualityT.RARE;
		else if(subCount <= 4)		m_Quality = EnumDefine.QualityT.HERO;
		else if(subCount <= 6)		m_Quality = EnumDefine.QualityT.LEGEND;




		// Order matters: CheckLevelInfo fills the level range that SetAttAndDef reads, and
		// SetBonusAttAndDef derives its bonus from the strings SetAttAndDef has just written.
		if(item.Type == (int)EnumDefine.ItemT.Equip)
		{
			CheckLevelInfo();
			SetAttAndDef();
			SetBonusAttAndDef();
		}
	}

	public void SetExp(ulong exp)			
	{
        m_AcumExp = exp;
	}

	/// <summary>
	/// Reads the minimum reference level and the max level for the current grade and quality,
	/// adding m_LimitBreakCnt to the quality index when limit break is enabled. Call it after
	/// grade, quality or break count change and before SetAttAndDef.
	/// </summary>
	public void CheckLevelInfo()
	{
		if(GeneralDefine.m_UseLimitBreak)
		{
			m_StatRefMinLv = FileManager.findItemPartsMinRefLv(GetGrade(), (int)GetQuality() + m_LimitBreakCnt);
			m_MaxLv = FileManager.findItemPartsMaxLv(GetGrade(), (int)GetQuality() + m_LimitBreakCnt);
		}
		else
		{
			m_StatRefMinLv = FileManager.findItemPartsMinRefLv(GetGrade(), (int)GetQuality());
			m_MaxLv = FileManager.findItemPartsMaxLv(GetGrade(), (int)GetQuality());
		}
	}

	/// <summary>
	/// Only stores the value; stats include the upgrade after the next SetAttAndDef.
	/// </summary>
	public void SetUpgrade(int upgrade)
	{
		m_Upgrade = upgrade;
	}

	/// <summary>
	/// Computes the stored base attack or defence for the current level by mapping the level
	/// linearly onto table levels and interpolating between two table rows. Example with
	/// m_StatRefMinLv 10 and m_MaxLv 50: the gap per level is 40 / 49, about 0.816, so level 25
	/// maps to 10 + 24 * 0.816 = 29.59, which reads rows 29 and 30 and goes 59% of the way between
	/// them. Level 1 maps to 10 and level 50 maps to 50. m_MaxLv is expected to be above 1.
	/// </summary>
	public void SetAttAndDef() 
	{ 
		float fTempAtt = 0;
		float fTempDef = 0;

		// min ~ max 를 레벨에 비례하도록한다.
		float fGapPerLv = (float)(m_MaxLv - m_StatRefMinLv) / (float)(m_MaxLv - 1);
		float fStatLevel = m_StatRefMinLv + (AhHelper.XDecToInt(m_LevelEnc) - 1) * fGapPerLv;
		
		int iLevel = (int)fStatLevel;
		float fLvFactor = fStatLevel - iLevel;
		
		float fDsp = FileManager.findChPartsStatFromId(iLevel, m_JobT, m_PartsT);
		int iNextLevel = iLevel+1;
		// Clamps the upper row so the top level does not read past m_MaxLv; there both rows are
		// equal and the factor has no effect.
		if(iNextLevel > m_MaxLv)	iNextLevel = m_MaxLv;
		float fDspNext = FileManager.findChPartsStatFromId(iNextLevel, m_JobT, m_PartsT);
		float fDspNew = fDsp + (fDspNext - fDsp) * fLvFactor;
				
		// Weapon and RG carry attack only, and the six parts in the next branch carry defence
		// only. Any other parts type leaves both strings unchanged.
		if(m_PartsT == EnumDefine.PartsT.Weapon || m_PartsT == EnumDefine.PartsT.RG)
		{
			fTempAtt = fDspNew;
			float num = (fTempAtt * 0.1f);
			
			// Below a base of 10 each upgrade adds a flat 1, and from 10 on each adds 10%: base 8
			// with upgrade 3 gives 11, and base 50 with upgrade 3 gives 65. The result is
			// truncated before encoding.
			if(num < 1)		fTempAtt += m_Upgrade;
			else			fTempAtt += fTempAtt * ((float)m_Upgrade / 10f);
			
			fTempAtt = (int)fTempAtt;
			
			m_AttStr = AhHelper.EncFloat(fTempAtt);		// 장비 '힘'

			m_DefStr = AhHelper.EncFloat(0);
		}
		else if(m_PartsT == EnumDefine.PartsT.HM || m_PartsT == EnumDefine.PartsT.FC || m_PartsT == EnumDefine.PartsT.UP || m_PartsT == EnumDefine.PartsT.LW || m_PartsT == EnumDefine.PartsT.BK || m_PartsT == EnumDefine.PartsT.VisualMax)
		{
			fTempDef = fDspNew;
			float num = (fTempDef * 0.1f);
			if(num < 1)		fTempDef += m_Upgrade;
			else			fTempDef += fTempDef * ((float)m_Upgrade / 10f);
			
			fTempDef = (int)fTempDef;
			
			m_AttStr = AhHelper.EncFloat(0);							
			m_DefStr = AhHelper.EncFloat(fTempDef);
		}
	}
	
	/// <summary>
	/// Derives the skill-level bonus as a percentage of the base stat just stored: base attack 200
	/// with a bonus value of 15 gives 200 * 15 * 0.01 = 30. When m_SkillLevel is 0, the previous
	/// bonus percentage is reused, which is 0 after ClearInfo. Call it after SetAttAndDef.
	/// </summary>
	public void SetBonusAttAndDef()
	{
		float att = 0;
		float def = 0;
		
		if(m_SkillLevel > 0)
		{
			m_SkillLvStatBonusValue = FileManager.findItemTrainingBonusValue(m_PartsT, m_SkillLevel);	
		}
		
		if(m_PartsT == EnumDefine.PartsT.Weapon || m_PartsT == EnumDefine.PartsT.RG)
		{
			def = AhHelper.DecToFloat(m_AttStr);	// 무기, 반지 <공 용>
			att = def * m_SkillLvStatBonusValue * 0.01f;
			
			m_BonusAttStr = AhHelper.EncFloat(att);
			m_BonusDefStr = AhHelper.EncFloat(0);
		}
		else if(m_PartsT == EnumDefine.PartsT.HM || m_PartsT == EnumDefine.PartsT.FC || m_PartsT == EnumDefine.PartsT.UP || m_PartsT == EnumDefine.PartsT.LW || m_PartsT == EnumDefine.PartsT.BK || m_PartsT == EnumDefine.PartsT.VisualMax)
		{
			def = AhHelper.DecToFloat(m_DefStr);
			att = def * m_SkillLvStatBonusValue * 0.01f;
			
			m_BonusAttStr = AhHelper.EncFloat(0);
			m_BonusDefStr = AhHelper.EncFloat(att);
		}
	}

	/// <summary>
	/// Only equip items get a name. The method scans main options in order and returns the sprite
	/// name for the first resist, def or range option it recognises, so when there are several, the
	/// earliest in the list wins. No match gives an empty string.
	/// </summary>
	public string GetAttAttributeSpriteName()
	{
		if(m_Type != EnumDefine.ItemT.Equip)
			return string.Empty;
		
		if(m_Type == EnumDefine.ItemT.RankUpMat) return string.Empty;
		
		for(int i=0; i<m_MainOptList.Count; i++)
		{
			if(m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Poison_Resist || m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Poison_Def)
			{
				return "Property_Poison";
			}
			else if(m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Icing_Resist || m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Icing_Def)
			{
				return "Property_Ice";
			}
			else if(m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Burning_Resist || m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Burning_Def)
			{
				return "Property_Fire";
			}
			else if(m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Holy_Resist || m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Holy_Def)
			{
				return "Property_Light";
			}
			else if(m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Attribute_Def || m_MainOptList[i].GetOptionId() == (int)EnumDefine.OptT.Attack_Rng)
			{
				return "Property_None";
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Chooses the sprite from the attribute type through CommonHelper instead of from the options.
	/// </summary>
	public string GetAttAttributeSpriteNameEx()
	{
		if(m_Type != EnumDefine.ItemT.Equip)		return string.Empty;
		
		if(m_Type == EnumDefine.ItemT.RankUpMat) return string.Empty;
		
		return CommonHelper.GetAttributeSpriteName(m_AttributeT);
	}

	/// <summary>
	/// Finishes an item whose id, job, parts, attribute, quality, grade and level were set
	/// beforehand, re-reading the table row for m_Id, which is expected to exist. It sets subtype,
	/// type and power rate, fills grade, stack and set data, resolves the reference id, recomputes
	/// equip stats and sets the new mark.
	/// </summary>
	public void SetLastInfo(bool bNewMark)
	{
		ItemData item = FileManager.findItemFromId(m_Id);
		
		m_SubType = item.SubType;
		m_Type = (EnumDefine.ItemT)item.Type;
		
		if(m_JobT >= EnumDefine.JobT.Knight && m_JobT < EnumDefine.JobT.Max)
		{
			m_PowerRate = AhHelper.EncFloat(item.Power[(int)m_JobT]);
		}
		else
		{
			m_PowerRate = AhHelper.EncFloat(item.Power[0]);
		}

		// Grade 0 takes the table grade, and -1 derives the grade from the level in steps of ten:
		// level 25 gives (24 / 10) + 1 = 3. Both checks run in turn, so a table grade of -1 is
		// derived as well.
		if(m_Grade == 0) 
		{
			m_Grade		= item.Grade;
		}
		if(m_Grade == -1)
		{
			m_Grade = ((AhHelper.XDecToInt(m_LevelEnc) - 1) / 10) + 1;
		}


		m_MaxStackCount = item.StackC;
        m_SetOptionID = item.SetOptionID;
		
		if(item.Type == (int)EnumDefine.ItemT.Equip)
		{
			int refid = item.Ref;
			
			// Reference ids above 10000 are offset by attribute (PS +7, IC +14, FR +21, TD +28)
			// and by grade - 1 before the parts lookup: 10001 with IC and grade 3 becomes 10001 +
			// 14 + 2 = 10017. Smaller ids are looked up unchanged, and the quality value is added
			// to the result.
			if(refid > 10000)
			{
				if(m_AttributeT == EnumDefine.DmgAttT.PS)			refid += 7;
				else if(m_AttributeT == EnumDefine.DmgAttT.IC)		refid += 14;
				else if(m_AttributeT == EnumDefine.DmgAttT.FR)		refid += 21;
				else if(m_AttributeT == EnumDefine.DmgAttT.TD)		refid += 28;

				refid += m_Grade - 1;

				m_RefID = FileManager.findItemRefParts(refid, m_JobT, m_PartsT);
			}
			else
			{
				// 일반 파츠
				m_RefID = FileManager.findItemRefParts(refid, m_JobT, m_PartsT);
				m_RefID += (int)m_Quality;
			}
			
			// Same order as in SetItemInfo: level range, then base stats, then the bonus.
			CheckLevelInfo();
			SetAttAndDef();
			
			SetBonusAttAndDef();
		}
		else if(item.Type == (int)EnumDefine.ItemT.RankUpMat)
		{
			int refid = item.Ref;
			
			m_RefID = FileManager.findItemRefParts(refid, m_JobT, m_PartsT);
		}
		else if(item.Type == (int)EnumDefine.ItemT.Option)
		{
			m_RefID = item.Ref;
		}
		else
		{
			m_RefID = item.Ref;
		}
		
		SetNewMark(bNewMark);
	}

	/// <summary>
	/// Predicts attack or defence for any level, using the same level mapping and interpolation as
	/// SetAttAndDef, and stores nothing. It truncates the interpolated value, leaves out upgrades
	/// and the sub-part rate, and applies the power rate percentage and optional rounding. It
	/// returns attack for Weapon and RG, defence for the six defence parts, and 0 otherwise.
	/// CheckLevelInfo must have filled the level range first.
	/// </summary>
	public float GetAttAndDef(int level, bool bForDsp) 
	{ 
		int iLevel = level;
		float att = 0, fTempAtt = 0;
		float def = 0, fTempDef = 0;

		// min ~ max 를 레벨에 비례하도록한다.
		float fGapPerLv = (float)(m_MaxLv - m_StatRefMinLv) / (float)(m_MaxLv - 1);
		float fStatLevel = m_StatRefMinLv + (iLevel - 1) * fGapPerLv;
		
		int iLv = (int)fStatLevel;
		float fLvFactor = fStatLevel - iLv;
		
		float fDsp = FileManager.findChPartsStatFromId(iLv, m_JobT, m_PartsT);
		int iNextLevel = iLv+1;
		if(iNextLevel > m_MaxLv)	iNextLevel = m_MaxLv;
		float fDspNext = FileManager.findChPartsStatFromId(iNextLevel, m_JobT, m_PartsT);
		float fDspNew = fDsp + (fDspNext - fDsp) * fLvFactor;
				
		if(m_PartsT == EnumDefine.PartsT.Weapon || m_PartsT == EnumDefine.PartsT.RG)
		{
			fTempAtt = (int)fDspNew;
			fTempAtt *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

			if(GeneralDefine.m_bUseAttAndDefRounds) 	fTempAtt = AttAndDefRounds(fTempAtt);

			att = fTempAtt;

			return att;
		}
		else if(m_PartsT == EnumDefine.PartsT.HM || m_PartsT == EnumDefine.PartsT.FC || m_PartsT == EnumDefine.PartsT.UP || m_PartsT == EnumDefine.PartsT.LW || m_PartsT == EnumDefine.PartsT.BK || m_PartsT == EnumDefine.PartsT.VisualMax)
		{
			fTempDef = (int)fDspNew;
			fTempDef *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

			if(GeneralDefine.m_bUseAttAndDefRounds) 	fTempDef = AttAndDefRounds(fTempDef);

			def = fTempDef;

			return def; 
		}
		
		return 0;
	}
	
	/// <summary>
	/// Evaluates GetAttAndDef at m_MaxLv, so the value depends on the range from the last
	/// CheckLevelInfo.
	/// </summary>
	float GetAttAndDefInMaxLvEx(bool bForDsp)
	{
		float att = 0;
		att = GetAttAndDef(m_MaxLv, bForDsp);
		return att;
	}
	
	public float GetAttAndDefInMaxGrowth(bool bForDsp)
	{
		float att = 0;
		att = GetAttAndDefInMaxLvEx(bForDsp);
		return att;
	}

	/// <summary>
	/// Same prediction as GetAttAndDef, then takes m_SkillLvStatBonusValue percent of it: a
	/// predicted 100 with a bonus of 15 returns 15. The percentage is whatever SetBonusAttAndDef
	/// last stored, not one looked up for the given level.
	/// </summary>
	public float GetBonusAttAndDef(int level, bool bForDsp)
	{
		int iLevel = level;
		float fAtt = 0, fTempAtt = 0;
		float fDef = 0, fTempDef = 0;
		
		// min ~ max 를 레벨에 비례하도록한다.
		float fGapPerLv = (float)(m_MaxLv - m_StatRefMinLv) / (float)(m_MaxLv - 1);
		float fStatLevel = m_StatRefMinLv + (iLevel - 1) * fGapPerLv;
		
		int iLv = (int)fStatLevel;
		float fLvFactor = fStatLevel - iLv;
		
		float fDsp = FileManager.findChPartsStatFromId(iLv, m_JobT, m_PartsT);
		int iNextLevel = iLv+1;
		if(iNextLevel > m_MaxLv)	iNextLevel = m_MaxLv;
		float fDspNext = FileManager.findChPartsStatFromId(iNextLevel, m_JobT, m_PartsT);
		float fDspNew = fDsp + (fDspNext - fDsp) * fLvFactor;
				
		if(m_PartsT == EnumDefine.PartsT.Weapon || m_PartsT == EnumDefine.PartsT.RG)
		{
			fTempAtt = (int)fDspNew;
			fTempAtt *= (AhHelper.DecToFloat(m_PowerRate) / 100f);
			
			if(GeneralDefine.m_bUseAttAndDefRounds) 	fTempAtt = AttAndDefRounds(fTempAtt);

			fAtt = fTempAtt;
			fAtt = fAtt * m_SkillLvStatBonusValue * 0.01f;
			
			return fAtt;
		}
		else if(m_PartsT == EnumDefine.PartsT.HM || m_PartsT == EnumDefine.PartsT.FC || m_PartsT == EnumDefine.PartsT.UP || m_PartsT == EnumDefine.PartsT.LW || m_PartsT == EnumDefine.PartsT.BK || m_PartsT == EnumDefine.PartsT.VisualMax)
		{
			fTempDef = (int)fDspNew;
			fTempDef *= (AhHelper.DecToFloat(m_PowerRate) / 100f);

			if(GeneralDefine.m_bUseAttAndDefRounds) 	fTempDef = AttAndDefRounds(fTempDef);

			fDef = fTempDef;
			fDef = fDef * m_SkillLvStatBonusValue * 0.01f;
		
			return fDef; 
		}
		
		return 0;
	}
	
	float GetBonusAttAndDefInMaxLvEx(bool bForDsp)
	{
		float att = 0;
		att = GetBonusAttAndDef(m_MaxLv, bForDsp);
		return att;
	}

	public float GetBonusAttAndDefInMaxGrowth(bool bForDsp)
	{
		float att = 0;
		att = GetBonusAttAndDefInMaxLvEx(bForDsp);
		return att;
	}
	
	/// <summary>
	/// This method and GetAttAndDefInMaxGrowthMaxRange both return the same max-level value as
	/// GetAttAndDefInMaxGrowth.
	/// </summary>
	public float GetAttAndDefInMaxGrowthMinRange(bool bForDsp)
	{
		float att = 0;
		att = GetAttAndDefInMaxLvEx(bForDsp);
		return att;
	}
	
	public float GetAttAndDefInMaxGrowthMaxRange(bool bForDsp)
	{
		float att = 0;
		att = GetAttAndDefInMaxLvEx(bForDsp);
		return att;
	}

	/// <summary>
	/// Clamps out-of-range input and logs it: values below Min become Min, and Max or above becomes
	/// LEGEND. Level range and stats are not recomputed here.
	/// </summary>
	public void SetQuality(EnumDefine.QualityT type)
	{
		if(type < EnumDefine.QualityT.Min)
		{
			SDebug.Log("Error Quality : " + type);
			m_Quality = EnumDefine.QualityT.Min;
		}
		else if(type >= EnumDefine.QualityT.Max)
		{
			SDebug.Log("Error Quality : " + type);
			m_Quality = EnumDefine.QualityT.LEGEND;
		}
		else
		{
			m_Quality = type;
		}
	}

	/// <summary>
	/// Out-of-range values on either side fall back to None and are logged.
	/// </summary>
	public void SetAttributeT(EnumDefine.DmgAttT type)
	{
		if(type < EnumDefine.DmgAttT.None)
		{
			SDebug.Log("Error Attribute : " + type);
			m_AttributeT = EnumDefine.DmgAttT.None;
		}
		else if(type >= EnumDefine.DmgAttT.Max)
		{
			SDebug.Log("Error Attribute : " + type);
			m_AttributeT = EnumDefine.DmgAttT.None;
		}
		else
		{
			m_AttributeT = type;
		}
	}
	
	/// <summary>
	/// Maps the slot code to a state; an out-of-range slot is reported as Close.
	/// </summary>
	public EnumDefine.RuneSlotStateT GetStateRuneSlot(EnumDefine.RuneSlotT runePartsT)
	{	
		if(runePartsT < EnumDefine.RuneSlotT.Rune1 || runePartsT >= EnumDefine.RuneSlotT.RuneMax)
		{
			SDebug.Log("Error runePartsT : " + runePartsT);
			return EnumDefine.RuneSlotStateT.Close;
		}

		if(m_RuneEquip[(int)runePartsT] == -1)			return EnumDefine.RuneSlotStateT.Close;
		else if(m_RuneEquip[(int)runePartsT] == 0)		return EnumDefine.RuneSlotStateT.Empty;
		else											return EnumDefine.RuneSlotStateT.EquipedRun;
	}

	/// <summary>
	/// Counts slots holding a positive uid, skipping closed (-1) and empty (0) slots.
	/// </summary>
	public int GetNumEquipedRune()
	{
		int Num = 0;

		for(int i = 0; i < 7; i++)
		{
			if(m_RuneEquip[i] > 0)	Num++;
		}
		
		return Num;
	}

	/// <summary>
	/// Marks a slot open and empty without rebuilding rune options.
	/// </summary>
	public void OpenRuneSlot(EnumDefine.RuneSlotT runePartsT)
	{
		if(runePartsT < EnumDefine.RuneSlotT.Rune1 || runePartsT >= EnumDefine.RuneSlotT.RuneMax)
		{
			SDebug.Log("Error runePartsT : " + runePartsT);
			return;
		}
		m_RuneEquip[(int)runePartsT] = 0; 
	}

	/// <summary>
	/// Empties the slot but keeps it open, then rebuilds the rune option lists without that rune.
	/// </summary>
	public void LiftRuneSlot(EnumDefine.RuneSlotT runePartsT)
	{
		if(runePartsT < EnumDefine.RuneSlotT.Rune1 || runePartsT >= EnumDefine.RuneSlotT.RuneMax)
		{
			SDebug.Log("Error runePartsT : " + runePartsT);
			return;
		}
		m_RuneEquip[(int)runePartsT] = 0; 
		
		RefreshRuneOptionInfo();
	}

	/// <summary>
	/// Stores itemNum as given and rebuilds rune options. Because 0 and -1 are slot codes, passing
	/// 0 empties the slot and -1 closes it. A uid that cannot be found during the refresh is logged
	/// and skipped.
	/// </summary>
	public void EquipRune(EnumDefine.RuneSlotT runePartsT, int itemNum)
	{
		if(runePartsT < EnumDefine.RuneSlotT.Rune1 || runePartsT >= EnumDefine.RuneSlotT.RuneMax)
		{
			SDebug.Log("Error runePartsT : " + runePartsT);
			return;
		}
		
		m_RuneEquip[(int)runePartsT] = itemNum;
		
		RefreshRuneOptionInfo();
	}

	/// <summary>
	/// Counts empty and occupied slots alike, so IsAllOpenRuneSlot is true once all seven are open,
	/// whether or not runes fill them.
	/// </summary>
	public int GetNumOpenedRuneSlot()
	{
		int Num = 0;
		for(int i = 0; i < m_RuneEquip.Length; i++)
		{
			if(m_RuneEquip[i] != -1)	Num++;
		}
		
		return Num;
	}

	public bool IsAllOpenRuneSlot()
	{
		if(GetNumOpenedRuneSlot() >= m_RuneEquip.Length) return true;
		return false;
	}

	/// <summary>
	/// Returns 0 for an out-of-range slot, the same value as an open empty slot, and -1 for a
	/// closed slot.
	/// </summary>
	public int GetRuneUid(EnumDefine.RuneSlotT runePartsT)
	{
		if(runePartsT < EnumDefine.RuneSlotT.Rune1 || runePartsT >= EnumDefine.RuneSlotT.RuneMax)
		{
			SDebug.Log("Error runePartsT : " + runePartsT);
			return 0;
		}
		
		return m_RuneEquip[(int)runePartsT];
	}
	
	/// <summary>
	/// Keeps the caller's list by reference; RefreshRuneOptionInfo and FindRuneItemInRuneList
	/// search it, and ClearInfo sets it back to null.
	/// </summary>
	public void SetRuneList(List<_BaseItem> runeList)
	{
		m_RuneList = runeList;
	}
	
	/// <summary>
	/// Read by GetActiveSetOptionNum when counting set members among parts.
	/// </summary>
	public void SetEquipList(List<_BaseItem> equipList)
	{
		m_EquipList = equipList;
	}
	
	/// <summary>
	/// Read by GetActiveSetOptionNum when counting set members among costumes.
	/// </summary>
	public void SetCostumeEquipList(List<_BaseItem> costumeEquip)
	{
		m_CostumeEquipList = costumeEquip;
	}

	/// <summary>
	/// Rebuilds the four rune option lists of an equip item from its equipped runes; other item
	/// types keep their lists. Each occupied slot's rune comes from m_RuneList when that is set,
	/// otherwise from the player's rune items, and missing runes are logged and skipped. Rune items
	/// add main and sub options, while RuneEx items add main options and put their sub options in
	/// the ex list.
	/// </summary>
	public void RefreshRuneOptionInfo()
	{
		if(m_Type != EnumDefine.ItemT.Equip) return;
		
		ClearRuneMainOption();
		ClearRuneSubOption();
		ClearRuneSetOption();
		ClearRuneExOption();

		for(int i = 0; i < 7; i++)
		{
			int runeUid = m_RuneEquip[i];
			if(runeUid <= 0)	continue;

			_BaseItem item = null;
			if(m_RuneList != null)
			{
				item = m_RuneList.Find(x => x.GetUid() == runeUid);
				if(item == null)
				{
					SDebug.Log("Error : Not Found In Rune In RuneList PartsUID : " + m_Uid + ", UID : " + runeUid.ToString());
					continue;
				}
			}
			else
			{
				item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Rune, runeUid);
				if(item == null)
				{
					SDebug.Log("Error : Not Found In Rune In MyList PartsUID : " + m_Uid + ", UID : " + runeUid.ToString());
					continue;
				}
			}

			if(item.GetItemType() == EnumDefine.ItemT.Rune)
			{
				List<_BaseOption> mainOption = item.GetMainOptionList();
				for(int j = 0; j < mainOption.Count; j++)
				{
					AddRuneMainOption(mainOption[j].GetIndex(), mainOption[j].GetValue());
				}
				
				List<_BaseOption> subOption = item.GetSubOptionList();
				for(int j = 0; j < subOption.Count; j++)
				{
					AddRuneSubOption(subOption[j].GetIndex(), subOption[j].GetValue());
				}
				
				// Set bonuses come from the first rank option of a Rune; a rune without one
				// contributes only its main and sub options.
				int optionId = 0;
				int optionIndex = 0;
				float optionValue = 0.0f;

				List<_BaseOption> rankOption = item.GetRankOptionList();
				if(rankOption.Count > 0)
				{
					optionId = rankOption[0].GetOptionId();
					optionIndex = rankOption[0].GetIndex();
					optionValue = rankOption[0].GetValue();
				}
				else
				{
					continue;
				}

				RuneOptionData runeOD = FileManager.findRuneOptionData((int)item.GetItemSubType());
				if(runeOD == null)	continue;
	
				// IsExistSetOption stops the second and later matching runes from adding the same
				// set again. The scan counts runes in the checked slots, this one included, that
				// share the set size and the same first rank option id and value, and each full
				// set adds one entry. Example: with a set size of 2 and five matching runes, 5 / 2
				// = 2 set options are added.
				if(IsExistSetOption(optionId, optionValue) == false && runeOD.SetNum > 0)
				{
					int searchFinishCount = 0;
					for(int j = 0; j < 6; j++)
					{
						int runeUidCheck = m_RuneEquip[j];
						if(runeUidCheck <= 0) continue;
	
						_BaseItem itemCheck = null;
						if(m_RuneList != null)
						{
							itemCheck = m_RuneList.Find(x => x.GetUid() == runeUidCheck);
						}
						else
						{
							itemCheck = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Rune, runeUidCheck);
						}
						
						if(itemCheck == null)
						{
							SDebug.Log("Error : Not Found In Rune In RuneList PartsUID : " + m_Uid + ", UID : " + runeUidCheck.ToString());
							continue;
						}
						
						RuneOptionData checkRuneOD = FileManager.findRuneOptionData((int)itemCheck.GetItemSubType());
						if(checkRuneOD == null)	continue;

						List<_BaseOption> checkRankOption = itemCheck.GetRankOptionList();
						if(checkRankOption.Count > 0)
						{
							int checkOptionId = checkRankOption[0].GetOptionId();
							float checkOptionValue = checkRankOption[0].GetValue();
	
							if(runeOD.SetNum == checkRuneOD.SetNum && optionId == checkOptionId && optionValue == checkOptionValue)
							{
								searchFinishCount++;
							}
						}
					}
					
					if(searchFinishCount >= runeOD.SetNum)
					{
						int numSetOption = searchFinishCount / runeOD.SetNum;

						for(int j = 0; j < numSetOption; j++)
						{
							AddRuneSetOption(optionIndex, optionValue);
						}
					}
				}
			}
			else if(item.GetItemType() == EnumDefine.ItemT.RuneEx)
			{
				List<_BaseOption> mainOption = item.GetMainOptionList();
				for(int j = 0; j < mainOption.Count; j++)
				{
					AddRuneMainOption(mainOption[j].GetIndex(), mainOption[j].GetValue());
				}
				
				List<_BaseOption> subOption = item.GetSubOptionList();
				for(int j = 0; j < subOption.Count; j++)
				{
					AddRuneExOption(subOption[j].GetIndex(), subOption[j].GetValue());
				}
			}
		}
	}
	
	/// <summary>
	/// Searches only m_RuneList, which must have been set through SetRuneList; returns null when no
	/// rune has that uid.
	/// </summary>
	public _BaseItem FindRuneItemInRuneList(int uid)
	{
		return m_RuneList.Find(x => x.GetUid() == uid);
	}
	
	/// <summary>
	/// Returns how many equipped items share this item's set. The result is 0 when the feature is
	/// off, when the set id or uid is not positive, or for groups other than parts and costumes.
	/// Parts need the same set group, set id and grade, while costumes need only the set group and
	/// id. The given list is counted as it is, so this item counts if it is in the list; without a
	/// list, ItemHelper supplies the count.
	/// </summary>
	public int GetActiveSetOptionNum()
	{
		if(GeneralDefine.m_bUsePartsSetEffect == false)	return 0;
		
		if(m_SetOptionID <= 0)											return 0;
		if(m_Uid <= 0)													return 0;
		
		int numActive = 0;
		int refGrade = m_Grade;
		int refSetIndex = m_SetOptionID;
		
		EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupT(m_Type);
		if(itemGroupT == EnumDefine.ItemGroupT.Parts)
		{
			if(m_EquipList != null)
			{
				for(int i = 0; i < m_EquipList.Count; i++)
				{
					EnumDefine.PartsT partsT = m_EquipList[i].GetPartsType();
					if(ItemHelper.IsPartsSetOptionGroup(m_PartsT, partsT) && refSetIndex == m_EquipList[i].GetSetOptionID() && refGrade == m_EquipList[i].GetGrade())
					{
						numActive++;
					}
				}
				return numActive;
			}
			else 
			{
				numActive = ItemHelper.GetActiveSetOptionNum(this);
				return numActive;
			}
		}
		else if(itemGroupT == EnumDefine.ItemGroupT.Costume)
		{
			if(m_CostumeEquipList != null)
			{
				for(int i = 0; i < m_CostumeEquipList.Count; i++)
				{
					EnumDefine.PartsT partsT = m_CostumeEquipList[i].GetPartsType();
					if(ItemHelper.IsPartsSetOptionGroup(m_PartsT, partsT) && refSetIndex == m_CostumeEquipList[i].GetSetOptionID())
					{
						numActive++;
					}
				}
				return numActive;
			}
			else 
			{
				numActive = ItemHelper.GetActiveSetOptionNum(this);
				return numActive;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// True only when limit break is enabled and both grade and quality reach their configured
	/// thresholds.
	/// </summary>
	public bool IsLimitBreakOK()
	{
		if(!GeneralDefine.m_UseLimitBreak)					return false;
		if(m_Grade < GeneralDefine.m_LimitBreakTermGrade)	return false;
		if((int)m_Quality < GeneralDefine.m_LimitBreakTermQuality)	return false;
		return true;
	}
}
