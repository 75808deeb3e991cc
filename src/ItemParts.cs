/*
 * Holds an equipment item's base stats and its stat options. _BaseOption keeps an option's table
 * index, option id, value and two parameters, with the three floats held only as strings from
 * AhHelper.EncFloat and decoded again on each read. _BaseParts stores the item's own fields,
 * written by SetData and reset by Clear, plus seven option lists; its Add methods store a copy of
 * each incoming option, merging most lists by option id, and GetOptionValue and GetRuneOptionValue
 * total one option id across those lists. Clear empties every list, so options added before it are
 * lost.
 */
using UnityEngine;
using System.Collections.Generic;

// _BaseOption header
[System.Serializable]
public class _BaseOption
{
    /// <summary>
    /// Row index into the option table, set by SetInfo, and the option id read from that row; the
    /// Add methods and the total getters match options by m_OptionId, never by m_Index.
    /// </summary>
    protected int m_Index;
    protected int m_OptionId;
    /// <summary>
    /// Value and both parameters exist only as strings made by AhHelper.EncFloat and are read back
    /// through AhHelper.DecToFloat, so go through the Set and Get methods rather than these
    /// strings.
    /// </summary>
    protected string m_ValueStr;
    protected string m_Param1Str;
    protected string m_Param2Str;

    /// <summary>
    /// Starts at index 0 and id 0, with all three floats encoded from 0.
    /// </summary>
    public _BaseOption()
    {
        m_Index = 0;
        m_OptionId = 0;
        SetValue(0f);
        SetParam1(0f);
        SetParam2(0f);
    }

    /// <summary>
    /// Copies through the getters and setters, so each float is decoded from src and encoded again;
    /// later changes to src do not reach this copy.
    /// </summary>
    public void Copy(_BaseOption src)
    {
        m_Index = src.GetIndex();
        m_OptionId = src.GetOptionId();
        SetValue(src.GetValue());
        SetParam1(src.GetParam1());
        SetParam2(src.GetParam2());
    }

    /// <summary>
    /// Takes the option id and both parameters from the table row for index, but the value from the
    /// caller.
    /// </summary>
    public void SetInfo(int index, float value)
    {
        OptListData optData = FileManager.findOptListData(index);
        // An index with no table row leaves every field as it was, including an earlier index and
        // value, and the caller is not told.
        if (optData == null) {
            return;
        }

        m_Index = index;
        SetOptionId(optData.OptionID);
        SetParam1(optData.Param1);
        SetParam2(optData.Param2);
        SetValue(value);
    }

    private void SetOptionId(int id)
    {
        m_OptionId = id;
    }

    public void SetValue(float value)
    {
        m_ValueStr = AhHelper.EncFloat(value);
    }

    public void SetParam1(float value)
    {
        m_Param1Str = AhHelper.EncFloat(value);
    }

    public void SetParam2(float value)
    {
        m_Param2Str = AhHelper.EncFloat(value);
    }

    public int GetIndex()
    {
        return m_Index;
    }

    public int GetOptionId()
    {
        return m_OptionId;
    }

    public float GetValue()
    {
        return AhHelper.DecToFloat(m_ValueStr);
    }

    public float GetParam1()
    {
        return AhHelper.DecToFloat(m_Param1Str);
    }

    public float GetParam2()
    {
        return AhHelper.DecToFloat(m_Param2Str);
    }
}

public class _BaseParts
{
    protected EnumDefine.PartsT m_PartsT;	// 부위
    protected int m_Grade;					// 계급
    protected int m_Upgrade;				// 강화
    /// <summary>
    /// Attack and defense are stored encoded like the option values and decoded by GetATT and
    /// GetDEF.
    /// </summary>
    protected string m_AttStr;				// 공격
    protected string m_DefStr;				// 방어
    protected int m_RefID;					// Id
    /// <summary>
    /// Filled only by SetData from the item reference table; -1 after construction and after Clear.
    /// </summary>
    protected int m_PartsID;				// ItemRefData partsID
    protected EnumDefine.QualityT m_Quality;	// 품질
    protected EnumDefine.DmgAttT m_AttributeT;	// 속성
    protected bool m_bShowVisual;               // VIsual equip
    protected int m_CostumeSubT;                // CostumeSubT
    protected bool m_bSubParts;                 // for rune boost only
    protected int m_SetOptionID;				// 세트옵션ID
    protected int m_SkillType;                  // 아이템 스킬 종류
    protected int m_SkillLevel;                 // 아이템 스킬 레벨

    /// <summary>
    /// Main, rank and sub lists feed GetOptionValue; the four rune lists feed GetRuneOptionValue.
    /// </summary>
    protected List<_BaseOption> m_MainOptList = new List<_BaseOption>();
    protected List<_BaseOption> m_RankOptList = new List<_BaseOption>();
    protected List<_BaseOption> m_SubOptList = new List<_BaseOption>();

    protected List<_BaseOption> m_RuneMainOptList = new List<_BaseOption>();
    protected List<_BaseOption> m_RuneSubOptList = new List<_BaseOption>();
    protected List<_BaseOption> m_RuneSetOptList = new List<_BaseOption>();
    protected List<_BaseOption> m_RuneExOptList = new List<_BaseOption>();

    /// <summary>
    /// Quality from which rank options count; None means they never count, whatever m_Quality is.
    /// </summary>
    protected EnumDefine.QualityT m_RankOptOpenV = EnumDefine.QualityT.None;			//rank옵션이 열리는 등급

    /// <summary>
    /// Same defaults that Clear restores, with the option lists starting new and empty.
    /// </summary>
    public _BaseParts()
    {
        m_PartsT = EnumDefine.PartsT.None;
        m_Grade = 1;
        m_Upgrade = 0;
        m_AttStr = AhHelper.EncFloat(0f);
        m_DefStr = AhHelper.EncFloat(0f);
        m_RefID = 0;
        m_PartsID = -1;
        m_Quality = EnumDefine.QualityT.None;
        m_AttributeT = EnumDefine.DmgAttT.None;
        m_bShowVisual = false;
        m_CostumeSubT = -1;
        m_bSubParts = false;
        m_SetOptionID = -1;

        m_RankOptOpenV = EnumDefine.QualityT.None;

        m_SkillType = 0;
        m_SkillLevel = 0;
    }

    public int GetGrade()
    {
        return m_Grade;
    }
    public int GetRefID()
    {
        return m_RefID;
    }
    public int GetPartsID()
    {
        return m_PartsID;
    }
    public EnumDefine.PartsT GetPartsT()
    {
        return m_PartsT;
    }
    public EnumDefine.QualityT GetQuality()
    {
        return m_Quality;
    }
    public EnumDefine.DmgAttT GetAttributeT()
    {
        return m_AttributeT;
    }
    public bool IsShowVisual()
    {
        return m_bShowVisual;
    }
    public int GetCostumeSubT()
    {
        return m_CostumeSubT;
    }
    public void SetSubParts(bool bSubParts)
    {
        m_bSubParts = bSubParts;
    }
    public int GetSetOptionID()
    {
        return m_SetOptionID;
    }
    public void SetRankOptOpenV(EnumDefine.QualityT type)
    {
        m_RankOptOpenV = type;
    }
    public EnumDefine.QualityT GetRankOptOpenV()
    {
        return m_RankOptOpenV;
    }
    public void SetItemSkillType(int id)
    {
        m_SkillType = id;
    }
    public void SetItemSkillLevel(int lv)
    {
        m_SkillLevel = lv;
    }
    public int GetItemSkillType()
    {
        return m_SkillType;
    }
    public int GetItemSkillLevel()
    {
        return m_SkillLevel;
    }

    /// <summary>
    /// Returns every field to the constructor's defaults and empties all seven option lists.
    /// </summary>
    public void Clear()
    {
        m_PartsT = EnumDefine.PartsT.None;
        m_Grade = 1;
        m_Upgrade = 0;
        m_AttStr = AhHelper.EncFloat(0f);
        m_DefStr = AhHelper.EncFloat(0f);
        m_RefID = 0;
        m_PartsID = -1;
        m_Quality = EnumDefine.QualityT.None;
        m_AttributeT = EnumDefine.DmgAttT.None;
        m_bShowVisual = false;
        m_CostumeSubT = -1;
        ClearMainOption();
        ClearRankOption();
        ClearSubOption();
        ClearRuneMainOption();
        ClearRuneSubOption();
        ClearRuneSetOption();
        ClearRuneExOption();
        m_bSubParts = false;
        m_SetOptionID = -1;
        m_RankOptOpenV = EnumDefine.QualityT.None;
        m_SkillType = 0;
        m_SkillLevel = 0;
    }

    /// <summary>
    /// Option lists are left untouched, so options from an earlier item remain unless Clear ran
    /// first.
    /// </summary>
    public void SetData(EnumDefine.PartsT parts, float att, float def, int refid, int grade, int upgrade, 
                        EnumDefine.QualityT quality, EnumDefine.DmgAttT atrributeT, bool bShowVisual, int costumeSubT, 
                        int skillType, int skillLv, int setOptionID)
    {
        m_PartsT = parts;
        m_Grade = grade;
        m_Upgrade = upgrade;
        m_AttStr = AhHelper.EncFloat(att);
        m_DefStr = AhHelper.EncFloat(def);
        m_RefID = refid;
        m_Quality = quality;
        m_AttributeT = atrributeT;
        m_bShowVisual = bShowVisual;
        m_CostumeSubT = costumeSubT;
        m_SkillType = skillType;
        m_SkillLevel = skillLv;
        m_SetOptionID = setOptionID;

        // ItemRefData에서 부위 새로로 읽어온다.(높은 계급용 추가)
        ItemRefData refData = FileManager.findItemRefFromId(refid);
        // When refid has no reference entry, m_PartsID keeps whatever it held before, which is -1
        // after Clear or construction.
        if (refData != null)
        {
            m_PartsID = refData.partsID;
        }
    }

    /// <summary>
    /// Entries are set to null before the list is emptied; the list object itself is kept and
    /// reused, as in the other Clear methods.
    /// </summary>
    public void ClearMainOption()
    {
        for (int i = 0; i < m_MainOptList.Count; ++i) {
            m_MainOptList[i] = null;
        }

        m_MainOptList.Clear();
    }
    public void ClearRankOption()
    {
        for (int i = 0; i < m_RankOptList.Count; ++i) {
            m_RankOptList[i] = null;
        }

        m_RankOptList.Clear();
    }
    public void ClearSubOption()
    {
        for(int i = 0; i < m_SubOptList.Count; ++i) {
            m_SubOptList[i] = null;
        }

        m_SubOptList.Clear();
    }
    public void ClearRuneMainOption()
    {
        for (int i = 0; i < m_RuneMainOptList.Count; ++i) {
            m_RuneMainOptList[i] = null;
        }

        m_RuneMainOptList.Clear();
    }
    public void ClearRuneSubOption()
    {
        for (int i = 0; i < m_RuneSubOptList.Count; ++i) {
            m_RuneSubOptList[i] = null;
        }

        m_RuneSubOptList.Clear();
    }
    public void ClearRuneSetOption()
    {
        for (int i = 0; i < m_RuneSetOptList.Count; ++i) {
            m_RuneSetOptList[i] = null;
        }

		m_RuneSetOptList.Clear();
    }
	public void ClearRuneExOption()
	{
		for (int i = 0; i < m_RuneExOptList.Count; ++i) {
			m_RuneExOptList[i] = null;
		}
		
		m_RuneExOptList.Clear();
	}
    /// <summary>
    /// Merges by option id: a new id gets its own copy of baseOpt, a repeated id only adds its
    /// value, and Param1 and Param2 keep the first copy's numbers. For example, id 5 with value 10
    /// and then id 5 with value 3 leave one entry with value 13.
    /// </summary>
    public void AddMainOption(_BaseOption baseOpt)
    {
        _BaseOption optData = m_MainOptList.Find(x => x.GetOptionId() == baseOpt.GetOptionId());
        if (optData == null) {
            optData = new _BaseOption();
            optData.Copy(baseOpt);
            m_MainOptList.Add(optData);
        }
        else {
            optData.SetValue(optData.GetValue() + baseOpt.GetValue());
        }
    }
    /// <summary>
    /// Merges by option id like AddMainOption but also sums Param1 and Param2; rank options are
    /// stored whatever the quality, and the quality gate applies only in GetOptionValue.
    /// </summary>
    public void AddRankOption(_BaseOption baseOpt)
    {
        _BaseOption optData = m_RankOptList.Find(x => x.GetOptionId() == baseOpt.GetOptionId());
        if (optData == null) {
            optData = new _BaseOption();
            optData.Copy(baseOpt);
            m_RankOptList.Add(optData);
        }
        else {
            optData.SetValue(optData.GetValue() + baseOpt.GetValue());
            optData.SetParam1(optData.GetParam1() + baseOpt.GetParam1());
            optData.SetParam2(optData.GetParam2() + baseOpt.GetParam2());
        }
    }
    /// <summary>
    /// Same merge as AddRankOption: one entry per option id, with value and both parameters summed.
    /// </summary>
    public void AddSubOption(_BaseOption baseOpt)
    {
        _BaseOption optData = m_SubOptList.Find(x => x.GetOptionId() == baseOpt.GetOptionId());
        if (optData == null) {
            optData = new _BaseOption();
            optData.Copy(baseOpt);
            m_SubOptList.Add(optData);
        }
        else {
            optData.SetValue(optData.GetValue() + baseOpt.GetValue());
            optData.SetParam1(optData.GetParam1() + baseOpt.GetParam1());
            optData.SetParam2(optData.GetParam2() + baseOpt.GetParam2());
        }
    }
    /// <summary>
    /// Same merge as AddRankOption, for the rune main list.
    /// </summary>
    public void AddRuneMainOption(_BaseOption baseOpt)
    {
        _BaseOption optData = m_RuneMainOptList.Find(x => x.GetOptionId() == baseOpt.GetOptionId());
        if (optData == null) {
            optData = new _BaseOption();
            optData.Copy(baseOpt);
            m_RuneMainOptList.Add(optData);
        }
        else {
            optData.SetValue(optData.GetValue() + baseOpt.GetValue());
            optData.SetParam1(optData.GetParam1() + baseOpt.GetParam1());
            optData.SetParam2(optData.GetParam2() + baseOpt.GetParam2());
        }
    }
    public void AddRuneSubOption(_BaseOption baseOpt)
    {
        _BaseOption optData = m_RuneSubOptList.Find(x => x.GetOptionId() == baseOpt.GetOptionId());
        if (optData == null) {
            optData = new _BaseOption();
            optData.Copy(baseOpt);
            m_RuneSubOptList.Add(optData);
        }
        else {
            optData.SetValue(optData.GetValue() + baseOpt.GetValue());
            optData.SetParam1(optData.GetParam1() + baseOpt.GetParam1());
            optData.SetParam2(optData.GetParam2() + baseOpt.GetParam2());
        }
    }
    /// <summary>
    /// Unlike the other Add methods this never merges: each call appends a fresh copy, so an option
    /// id can appear more than once, and GetRuneOptionValue adds every one of them.
    /// </summary>
    public void AddRuneSetOption(_BaseOption baseOpt)
    {
        _BaseOption optData = new _BaseOption();
        optData.Copy(baseOpt);
        m_RuneSetOptList.Add(optData);
    }
	/// <summary>
	/// Merges by option id with value and both parameters summed, so options added here leave one
	/// combined entry per id for IsExistExOption and the Param getters.
	/// </summary>
	public void AddRuneExOption(_BaseOption baseOpt)
	{
		_BaseOption optData = m_RuneExOptList.Find(x => x.GetOptionId() == baseOpt.GetOptionId());
		if (optData == null) {
			optData = new _BaseOption();
			optData.Copy(baseOpt);
			m_RuneExOptList.Add(optData);
		}
		else {
			optData.SetValue(optData.GetValue() + baseOpt.GetValue());
			optData.SetParam1(optData.GetParam1() + baseOpt.GetParam1());
			optData.SetParam2(optData.GetParam2() + baseOpt.GetParam2());
		}
	}
    /// <summary>
    /// Sums the value of each entry with the given id across the main, rank and sub lists. Rank
    /// entries count only when an open quality is set and m_Quality is at least that quality by
    /// underlying enum value; if the open quality is above the item's quality, only main plus sub
    /// remain. An id found in no list gives 0.
    /// </summary>
    public float GetOptionValue(EnumDefine.OptT optType)
    {
        float ret = 0f;
        for (int i = 0; i < m_MainOptList.Count; ++i) {
            if (m_MainOptList[i].GetOptionId() == (int)optType) {
                ret += m_MainOptList[i].GetValue();
            }
        }

        if (m_RankOptOpenV != EnumDefine.QualityT.None && m_Quality >= m_RankOptOpenV)
        {
            for (int i = 0; i < m_RankOptList.Count; ++i)
            {
                if (m_RankOptList[i].GetOptionId() == (int)optType)
                {
                    ret += m_RankOptList[i].GetValue();
                }
            }
        }

        for (int i = 0; i < m_SubOptList.Count; ++i) {
            if (m_SubOptList[i].GetOptionId() == (int)optType) {
                ret += m_SubOptList[i].GetValue();
            }
        }

        return ret;
    }
    /// <summary>
    /// Adds matching values from all four rune lists with no quality check; repeated rune set
    /// entries each count.
    /// </summary>
    public float GetRuneOptionValue(EnumDefine.OptT optType)
    {
        float ret = 0f;
        for(int i = 0; i < m_RuneMainOptList.Count; ++i) {
            if ( m_RuneMainOptList[i].GetOptionId() == (int)optType ) {
                ret += m_RuneMainOptList[i].GetValue();
            }
        }
        for(int i = 0; i < m_RuneSubOptList.Count; ++i) {
            if ( m_RuneSubOptList[i].GetOptionId() == (int)optType ) {
                ret += m_RuneSubOptList[i].GetValue();
            }
        }
        for(int i = 0; i < m_RuneSetOptList.Count; ++i) {
            if ( m_RuneSetOptList[i].GetOptionId() == (int)optType ) {
                ret += m_RuneSetOptList[i].GetValue();
            }
        }
		for(int i = 0; i < m_RuneExOptList.Count; ++i) {
			if ( m_RuneExOptList[i].GetOptionId() == (int)optType ) {
				ret += m_RuneExOptList[i].GetValue();
			}
		}

        return ret;
    }
	/// <summary>
	/// True when any ex option entry has this id, even one whose value is 0.
	/// </summary>
	public bool IsExistExOption(EnumDefine.OptT optType)
	{
		_BaseOption optData = m_RuneExOptList.Find(x => x.GetOptionId() == (int)optType);
		if (optData == null)
			return false;

		return true;
	}
	/// <summary>
	/// Sums Param1 over matching ex entries; an absent id gives 0, the same as a present entry with
	/// Param1 of 0, so IsExistExOption is needed to tell them apart.
	/// </summary>
	public float GetRuneExOptionParam1(EnumDefine.OptT optType)
	{
		float ret = 0f;
		for(int i = 0; i < m_RuneExOptList.Count; ++i) {
			if ( m_RuneExOptList[i].GetOptionId() == (int)optType ) {
				ret += m_RuneExOptList[i].GetParam1();
			}
		}
		return ret;
	}
	/// <summary>
	/// Same as GetRuneExOptionParam1, for Param2.
	/// </summary>
	public float GetRuneExOptionParam2(EnumDefine.OptT optType)
	{
		float ret = 0f;
		for(int i = 0; i < m_RuneExOptList.Count; ++i) {
			if ( m_RuneExOptList[i].GetOptionId() == (int)optType ) {
				ret += m_RuneExOptList[i].GetParam2();
			}
		}
		return ret;
	}

    public float GetATT()
    {
        float att = 0f;
        att = AhHelper.DecToFloat(m_AttStr);

        return att;
    }
    public float GetDEF()
    {
        float def = 0f;
        def = AhHelper.DecToFloat(m_DefStr);

        return def;
    }
}
