/*
 * Computes a hero's stat values for one job by summing level-table values, equipped parts and
 * costumes, skill and guild passives, parts set bonuses, item passives and pets. GetStatusOption
 * is the hub: it walks the option lists of every equipped part and costume and, when asked, adds
 * passive skills, guild skills, set effects and item passive skills. GetStatusBasePercentbyOptT
 * maps a base stat to its percent option and feeds GetStatusOption. GetBasicStat returns the flat
 * level-table value and, for ATT and DEF, adds gear and training bonuses. Each call recomputes its
 * sum from current hero info, so results depend on the inventory having loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class has no fields, so calls can come in any order. Every figure reflects the hero info and
/// inventory at the moment of the call.
/// </summary>
public static class StatusHelper
{
    // optt 기본 수치 (ex: HPU)
    // T.addPvp = true => Hpu + HPU_PVP || Attr + ATTR_PVP || Defr + DEFR_PVP
    public static float GetStatusBasePercentbyOptT(EnumDefine.JobT jobT, EnumDefine.BaseStatT baseT, bool addPvp = false) 
    {
        // rlt stays 0 for any BaseStatT not listed below, so an unmapped stat contributes no
        // percent.
        float rlt = 0.0f;

        // Each base stat maps to one percent option: HP to HPU, MP and MMP to MPU, MPC to MPA, ATT
        // to ATTR, DEF to DEFR and MS to MSR. Only HP, ATT and DEF have a PvP counterpart that
        // addPvp can add.
        switch (baseT)
        {
            case EnumDefine.BaseStatT.Min:
            // Min falls through to MHP and is treated as HP.
            case EnumDefine.BaseStatT.MHP:
                // Passive sources are included but PvP is left out of the inner call, because the
                // PvP amount is added separately below. Passing true there would count the _PVP
                // gear lines twice.
                rlt = StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.HPU, true, false);
                if (addPvp)
                {
                    // Example: HPU sums to 10 and HPU_PVP sums to 4, so addPvp true gives 14. With
                    // addPvp false the result stays 10.
                    rlt += StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.HPU_PVP, true, false);
                }
                break;
            // MP and MMP share MPU and never get a PvP addition, whatever addPvp says.
            case EnumDefine.BaseStatT.MP:
            case EnumDefine.BaseStatT.MMP:
                rlt = StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.MPU, true, false);
                break;
            // MPC has its own option, MPA, and no PvP part.
            case EnumDefine.BaseStatT.MPC:
                rlt = StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.MPA, true, false);
                break;
            case EnumDefine.BaseStatT.ATT:
                rlt = StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.ATTR, true, false);
                if (addPvp)
                {
                    rlt += StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.ATTR_PVP, true, false);
                }
                break;
            case EnumDefine.BaseStatT.DEF:
                rlt = StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.DEFR, true, false);
                if (addPvp)
                {
                    rlt += StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.DEFR_PVP, true, false);
                }
                break;
            case EnumDefine.BaseStatT.MS:
                // Move speed uses MSR with no PvP part.
                rlt = StatusHelper.GetStatusOption(jobT, EnumDefine.OptT.MSR, true, false);
                break;
        }

        return rlt;
    }

    // 캐릭터 기본 스텟 (레벨에 따른 HP/MP/ATT/DEF)
    public static float GetBasicStat(EnumDefine.JobT jobT, EnumDefine.BaseStatT baseT)
    {
        // The hero's level selects one row of the basic stat table. That row has a column per job,
        // and the job picks which getter is read.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);
        ChBasicStatData chBasicStatData = FileManager.findChBasicStatFromId(heroInfo.m_Lv);

        // For a job other than WR, AC or WZ, each case leaves its if-chain without returning and
        // reaches the final return of 0 without logging.
        switch (baseT)
        {
            case EnumDefine.BaseStatT.Min:
            case EnumDefine.BaseStatT.MHP:
                {
                    if (jobT == EnumDefine.JobT.WR)
                    {
                        return chBasicStatData.GetWR_HP();
                    }
                    else if (jobT == EnumDefine.JobT.AC)
                    {
                        return chBasicStatData.GetAC_HP();
                    }
                    else if (jobT == EnumDefine.JobT.WZ)
                    {
                        return chBasicStatData.GetWZ_HP();
                    }
                }
                break;
            case EnumDefine.BaseStatT.MP:
            case EnumDefine.BaseStatT.MMP:
                {
                    if (jobT == EnumDefine.JobT.WR)
                    {
                        return chBasicStatData.GetWR_MP();
                    }
                    else if (jobT == EnumDefine.JobT.AC)
                    {
                        return chBasicStatData.GetAC_MP();
                    }
                    else if (jobT == EnumDefine.JobT.WZ)
                    {
                        return chBasicStatData.GetWZ_MP();
                    }
                }
                break;
            case EnumDefine.BaseStatT.MPC:
            // MPC does not depend on level or job. It is the Max column of the global HMPC entry.
            return FileManager.findGlobalRefFromId("HMPC").Max;
            case EnumDefine.BaseStatT.ATT:
                {
                    if (jobT == EnumDefine.JobT.WR)
                    {
                        // ATT is the sum of three parts: the level-table value, the flat ATT of
                        // all equipped parts and sub parts (GetATT), and the training bonus
                        // (GetAdditionalATT). Example: table 100, gear 200 and bonus 30 give 330.
                        return chBasicStatData.GetWR_ATT() + GetATT(jobT) + GetAdditionalATT(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.AC)
                    {
                        return chBasicStatData.GetAC_ATT() + GetATT(jobT) + GetAdditionalATT(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.WZ)
                    {
                        return chBasicStatData.GetWZ_ATT() + GetATT(jobT) + GetAdditionalATT(jobT);
                    }
                }
                break;
            case EnumDefine.BaseStatT.DEF:
                {
                    if (jobT == EnumDefine.JobT.WR)
                    {
                        // DEF uses the same three-part sum as ATT, built from GetDEF and
                        // GetAdditionalDEF.
                        return chBasicStatData.GetWR_DEF() + GetDEF(jobT) + GetAdditionalDEF(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.AC)
                    {
                        return chBasicStatData.GetAC_DEF() + GetDEF(jobT) + GetAdditionalDEF(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.WZ)
                    {
                        return chBasicStatData.GetWZ_DEF() + GetDEF(jobT) + GetAdditionalDEF(jobT);
                    }
                }
                break;
            default:
                // MS and any other stat not handled above are logged here and the method returns
                // 0.
                SDebug.Log("Error tyep : " + baseT.ToString());
                break;
        }

        return 0.0f;
    }

    // 패시브 스킬에서 나온 수치
    public static float GetStatusOptionByPassive(EnumDefine.JobT jobT, EnumDefine.OptT optionType)
    {
        // Walks the job's skill list and sums the up-percent of every learned skill row whose
        // option matches the requested one.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float rlt = 0.0f;
        // An empty skill list gives 0.
        for (int i = 0; i < heroInfo.m_SkillInfoList.Count; i++)
        {
            // A skill below level 1 is not learned and adds nothing.
            if (heroInfo.m_SkillInfoList[i].m_Lv < 1)
            {
                continue;
            }

            // The skill base row is keyed by job, skill id and level, so one skill can give a
            // different percent at each level. Two learned skills with the same option both add: 3
            // and 2 give 5.
            int tableId = FileManager.GetSkillBaseID(jobT, heroInfo.m_SkillInfoList[i].m_Id, heroInfo.m_SkillInfoList[i].m_Lv);

            SkillBaseData skillBaseData = FileManager.findSkillBaseFromId(tableId);

            if (skillBaseData.OptT == optionType)
            {
                rlt += skillBaseData.GetUpPercent();
            }
        }

        return rlt;
    }

    //길드 스킬에서 나온 수치
    public static float GetStatusOptionByGuildSkill(EnumDefine.OptT optionType)
    {
        float rlt = 0f;

        // Guild skills count only while the guild state is JOIN. In any other state the result is
        // 0. There is no job parameter, so every job sees the same value.
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            List<GuildManager.GSkillInfo> guildSkillList = GuildManager.GetGuildSkillListInfo();

            // Each guild skill entry is checked on its own, and every match is added.
            for (int i = 0; i < guildSkillList.Count; i++)
            {
                // A guild skill below level 1 is not learned and is skipped.
                if (guildSkillList[i].m_Lv < 1)
                {
                    continue;
                }

                // The guild skill row is keyed by skill id and level. Its UpPercent is added only
                // when the row's option equals the requested one.
                int tableId = FileManager.GetGuildSkillBaseID(guildSkillList[i].m_Id, guildSkillList[i].m_Lv);

                GuildSkillBaseData guildSkillBaseData = FileManager.findGuildSkillBaseData(tableId);

                if (guildSkillBaseData.OptT == optionType)
                {
                    rlt += guildSkillBaseData.UpPercent;
                }
            }
        }

        return rlt;
    }

    //ATT, DEF만 계산
    public static float GetPartsAddStat(EnumDefine.JobT jobT, EnumDefine.BaseStatT baseT)
    {
        // Only ATT and DEF return anything, and only the training bonus. The level-table value and
        // flat gear stat that GetBasicStat adds are left out.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        // HP, MP, MPC and their variants have no training bonus and return 0 at once.
        switch (baseT)
        {
            case EnumDefine.BaseStatT.Min:
            case EnumDefine.BaseStatT.MP:
            case EnumDefine.BaseStatT.MPC:
            case EnumDefine.BaseStatT.MHP:
            case EnumDefine.BaseStatT.MMP:
                return 0.0f;

            case EnumDefine.BaseStatT.ATT:
                {
                    // All three known jobs call the same method. A job outside WR, AC and WZ
                    // breaks out and returns 0.
                    if (jobT == EnumDefine.JobT.WR)
                    {
                        return GetAdditionalATT(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.AC)
                    {
                        return GetAdditionalATT(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.WZ)
                    {
                        return GetAdditionalATT(jobT);
                    }
                }
                break;
            // DEF mirrors ATT and returns only the DEF training bonus.
            case EnumDefine.BaseStatT.DEF:
                {
                    if (jobT == EnumDefine.JobT.WR)
                    {
                        return GetAdditionalDEF(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.AC)
                    {
                        return GetAdditionalDEF(jobT);
                    }
                    else if (jobT == EnumDefine.JobT.WZ)
                    {
                        return GetAdditionalDEF(jobT);
                    }
                }
                break;
            default:
                // MS and unlisted stats are logged and return 0.
                SDebug.Log("Error tyep : " + baseT.ToString());
                break;
        }

        return 0.0f;
    }

    /// <summary>
    /// Maps an option to its item passive table id. Per-type damage and resist options also add the
    /// shared TypeDamageUp or TypeResistUp passive. Set option passives are added for every option,
    /// even one that is not mapped here.
    /// </summary>
    private static float GetOptUpValueFromItemPassiveSkill(EnumDefine.JobT jobT, EnumDefine.OptT optionType)
    {
        // refValue starts at 0, so an option with no mapping still receives the set option
        // passives added at the end.
        float refValue = 0.0f;

        if (optionType == EnumDefine.OptT.HPU)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.Hpup);
        }
        else if (optionType == EnumDefine.OptT.MPU)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.Mpup);
        }
        else if (optionType == EnumDefine.OptT.ATTR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.AttUp);
        }
        else if (optionType == EnumDefine.OptT.DEFR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.DefUp);
        }
        else if (optionType == EnumDefine.OptT.CR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.Cri);
        }
        else if (optionType == EnumDefine.OptT.HITR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.HitR);
        }
        else if (optionType == EnumDefine.OptT.CDR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.CooltimeUp);
        }
        else if (optionType == EnumDefine.OptT.ASR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.AtktimeUp);
        }
        else if (optionType == EnumDefine.OptT.DOGR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.HpRecUp);
        }
        else if (optionType == EnumDefine.OptT.ND_UPR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.NDUp); 
            // A per-type damage option adds its own passive plus the shared TypeDamageUp passive.
            // Example: NDUp totals 4 and TypeDamageUp totals 2, so ND_UPR gets 6 before set option
            // passives.
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeDamageUp);
        }
        else if (optionType == EnumDefine.OptT.PD_UPR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.PDUp);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeDamageUp);
        }
        else if (optionType == EnumDefine.OptT.ID_UPR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.IDUp);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeDamageUp);
        }
        else if (optionType == EnumDefine.OptT.FD_UPR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.FDUp);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeDamageUp);
        }
        else if (optionType == EnumDefine.OptT.TD_UPR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TDUp);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeDamageUp);
        }
        else if (optionType == EnumDefine.OptT.ND_DOWNR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.NDDown);
            // A resist option pairs its own Down passive with the shared TypeResistUp passive in
            // the same way.
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeResistUp);
        }
        else if (optionType == EnumDefine.OptT.PD_DOWNR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.PDDown);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeResistUp);
        }
        else if (optionType == EnumDefine.OptT.ID_DOWNR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.IDDown);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeResistUp);
        }
        else if (optionType == EnumDefine.OptT.FD_DOWNR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.FDDown);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeResistUp);
        }
        else if (optionType == EnumDefine.OptT.TD_DOWNR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TDDown);
            refValue += GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.TypeResistUp);
        }
        else if (optionType == EnumDefine.OptT.MSR)
        {
            refValue = GetItemPassiveAccumRefValue1(jobT, (int)ItemSkillDefine.IvanMasterPassiveTableID.Move);
        }

        // This runs for every option type after the if-chain, mapped or not, so one option can
        // take both a mapped passive and a set option passive.
        refValue += GetItemPassiveAccumRefValue2_SetOpt(jobT, optionType);

        return refValue;
    }

    //장비에서 나온 수치    pvp : true pve : false
    public static float GetStatusOption(EnumDefine.JobT jobT, EnumDefine.OptT optionType, bool bAddPassive = true, bool bAddPvp = false)
    {
        // Sums option values of one type over equipped parts first, then costumes, then the
        // optional passive sources. Each source only adds to the running total.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float statusOption = 0.0f;

        // Equip slots with uid <= 0 are empty. A uid that is not found in the inventory is logged
        // and skipped, so the total can come up short until the inventory has loaded.
        for (int i = 0; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            // Parts are looked up by uid in the Parts group of the inventory.
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // Main options use three rules. A line with the requested id adds its value.
            // Otherwise, in PvP mode, the matching _PVP line adds. Type-wide lines add for
            // per-type queries.
            List<_BaseOption> optionList = partsItem.GetMainOptionList();
            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    // Every line with the requested id adds, so several such lines in one list or
                    // across lists all count.
                    statusOption += optionList[j].GetValue();
                }
                else
                {
                    // In PvP mode an HPU, ATTR or DEFR query also picks up the matching _PVP
                    // option line, so one request returns the PvE and PvP parts together.
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                    }
                }

                // This check runs for every line, matched or not. TYPE_DAMAGE_UP differs from
                // every _UPR id, so no line is added twice. Example: lines PD_UPR 3 and
                // TYPE_DAMAGE_UP 2 give a PD_UPR query 5.
                if(optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                    optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR || 
                    optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        // The continue only skips the resist check that follows. The type-damage
                        // line was already left out of the direct-match branch because its id
                        // differs from optionType.
                        continue;
                    }
                }

                // Resist queries pick up TYPE_RESIST_ALL lines the same way. An ND_DOWNR query on
                // lines ND_DOWNR 4 and TYPE_RESIST_ALL 1 gets 5.
                if(optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if(optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            // Rank options count only when the item sets an opening quality and its own quality
            // has reached it. With None the rank list is ignored entirely.
            if (partsItem.GetRankOptOpenV() != EnumDefine.QualityT.None && partsItem.GetQuality() >= partsItem.GetRankOptOpenV())
            {
                // The rank list replaces optionList and is matched by the same three rules as the
                // main list.
                optionList = partsItem.GetRankOptionList();

                for (int j = 0; j < optionList.Count; j++)
                {
                    if (optionList[j].GetOptionId() == (int)optionType)
                    {
                        statusOption += optionList[j].GetValue();
                    }
                    else
                    {
                        if (bAddPvp == true)
                        {
                            //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                            // PVP 특수 계산
                            if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                            {
                                statusOption += optionList[j].GetValue();
                            }
                            else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                            {
                                statusOption += optionList[j].GetValue();
                            }
                            else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                            {
                                statusOption += optionList[j].GetValue();
                            }
                        }
                    }

                    if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                    optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                    optionType == EnumDefine.OptT.TD_UPR)
                    {
                        if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                        {
                            statusOption += optionList[j].GetValue();
                            continue;
                        }
                    }

                    if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                        optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                        optionType == EnumDefine.OptT.TD_DOWNR)
                    {
                        if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                        {
                            statusOption += optionList[j].GetValue();
                            continue;
                        }
                    }
                }
            }

            // Sub options follow the same rules. This list is read for every item, with no quality
            // gate.
            optionList = partsItem.GetSubOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += optionList[j].GetValue();
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            // Rune main options follow the same direct, PvP and type-wide rules.
            optionList = partsItem.GetRuneMainOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += optionList[j].GetValue();
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            // Rune sub options are matched the same way.
            optionList = partsItem.GetRuneSubOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += optionList[j].GetValue();
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            // Rune set options are matched the same way. They come from each item's own list and
            // are separate from the parts set effects in GetPartsSetOption.
            optionList = partsItem.GetRuneSetOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += optionList[j].GetValue();
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            //ExOption 계산
            optionList = partsItem.GetRuneExOptionList();

            // Rune extra options end the per-item scan and use the same rules.
            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += optionList[j].GetValue();
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += optionList[j].GetValue();
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }
        }

        // The costume set buff scales only direct matches and the PvP matches. TYPE_DAMAGE_UP and
        // TYPE_RESIST_ALL lines on costumes are added at their raw value. With CSBR.Min at 1.2, an
        // HPU line of 10 adds 12.
        float CSGValue = 1.0f;
        // The factor is read once per call and applies to every costume. Without the set buff it
        // stays 1.0, so costume values add unchanged.
        bool bIsCSSetBuf = ItemHelper.IsCostumeSetBuff(jobT);
        if (bIsCSSetBuf)
        {
            // The multiplier is the Min column of the global CSBR entry. It is read only when
            // ItemHelper reports the costume set buff for this job.
            CSGValue = FileManager.findGlobalRefFromId("CSBR").Min;
        }

        // Costume slots 0 to 5 are scanned. Costumes contribute main, rank and sub lists here but
        // no rune lists.
        for (int i = 0; i < 6; i++)
        {
            int uid = heroInfo.m_CostumeEquip[i];
            // A costume slot with uid 0 or less is empty.
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem costumeItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Costume, uid);
            // A costume uid missing from the Costume group is logged and skipped, as with parts.
            if (costumeItem == null)
            {
                SDebug.Log("Not Found Item in CostumeItemList. UID : " + uid.ToString());
                continue;
            }

            List<_BaseOption> optionList = costumeItem.GetMainOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    // Only this direct match and the PvP matches below are scaled by CSGValue.
                    statusOption += (optionList[j].GetValue() * CSGValue);
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        // A costume TYPE_DAMAGE_UP line of 5 adds 5 even while a 1.2 buff scales
                        // the direct lines.
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            // Costume rank options are read with no quality gate, unlike the parts rank list,
            // which needs the opening quality.
            optionList = costumeItem.GetRankOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += (optionList[j].GetValue() * CSGValue);
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }

            // Costume sub options follow the same scaled and unscaled rules as the costume main
            // list.
            optionList = costumeItem.GetSubOptionList();

            for (int j = 0; j < optionList.Count; j++)
            {
                if (optionList[j].GetOptionId() == (int)optionType)
                {
                    statusOption += (optionList[j].GetValue() * CSGValue);
                }
                else
                {
                    if (bAddPvp == true)
                    {
                        //pvp/ 보상/ 시세창은 장비에 있는 올레벨 옵션을 무조건 더해준다.
                        // PVP 특수 계산
                        if (optionType == EnumDefine.OptT.HPU && optionList[j].GetOptionId() == (int)EnumDefine.OptT.HPU_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                        else if (optionType == EnumDefine.OptT.ATTR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.ATTR_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                        else if (optionType == EnumDefine.OptT.DEFR && optionList[j].GetOptionId() == (int)EnumDefine.OptT.DEFR_PVP)
                        {
                            statusOption += (optionList[j].GetValue() * CSGValue);
                        }
                    }
                }

                if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
                optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
                optionType == EnumDefine.OptT.TD_UPR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }

                if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
                    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
                    optionType == EnumDefine.OptT.TD_DOWNR)
                {
                    if (optionList[j].GetOptionId() == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
                    {
                        statusOption += optionList[j].GetValue();
                        continue;
                    }
                }
            }
        }

        // Callers that already add passive sources themselves pass false so those sources are not
        // counted twice.
        if (bAddPassive)
        {
            //패시브 스킬 옵션
            statusOption += StatusHelper.GetStatusOptionByPassive(jobT, optionType);

            //길드 패시브 스킬 옵션.    jobT 상관없이 전직업 동일
            statusOption += StatusHelper.GetStatusOptionByGuildSkill(optionType);

            //파츠 지정효과
            statusOption += StatusHelper.GetPartsSetOption(jobT, optionType);

            // Adds item passive values: mapped passives from equipment and pets, plus set option
            // passives.
            statusOption += StatusHelper.GetOptUpValueFromItemPassiveSkill(jobT, optionType);
        }

        // Example: parts give 10, costumes 5 with no buff, passives 3, guild 2, set effects 1 and
        // item passives 4, for a total of 25.
        return statusOption;
    }

    //파츠 세트 효과에서 나온 수치
    public static float GetPartsSetOption(EnumDefine.JobT jobT, EnumDefine.OptT optionType)
    {
        // With the global set effect switch off, no set bonus applies and no hero data is read.
        if (!GeneralDefine.m_bUsePartsSetEffect)
        {
            return 0.0f;
        }

        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float rlt = 0.0f;

        // 장비 (무기/방어구)
        int[] equipSetIds = new int[5];
        // Each group keeps parallel arrays of set id, grade and count, one entry per distinct
        // pair. Equipment holds up to 5 pairs, accessories 3 and costumes 5. AddPartsSetCount
        // drops any extra pair.
        int[] equipSetGrades = new int[5];
        int[] equipSetCounts = new int[5];

        // 장신구
        int[] accessorySetIds = new int[3];
        int[] accessorySetGrades = new int[3];
        int[] accessorySetCounts = new int[3];

        // 코스튬
        int[] costumeSetIds = new int[5];
        int[] costumeSetGrades = new int[5];
        int[] costumeSetCounts = new int[5];

        // Parts slots 0 to 8 are scanned. A part without a set id (0 or less) is ignored.
        for (int i = 0; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // Parts keep their own grade, so pieces of one set at different grades form separate
            // groups.
            int grade = partsItem.GetGrade();
            int setId = partsItem.GetSetOptionID();
            // The check comes before the type test, so a part with no set never reaches the
            // grouping arrays.
            if (setId <= 0)
            {
                continue;
            }

            EnumDefine.PartsT partsType = partsItem.GetPartsType();
            // WP, HM, UP, LW and BK pieces count toward equipment sets, and VisualMax and RG
            // toward accessory sets. Any other parts type, FC included, is skipped for set
            // counting.
            if (partsType == EnumDefine.PartsT.WP ||
                partsType == EnumDefine.PartsT.HM ||
                partsType == EnumDefine.PartsT.UP ||
                partsType == EnumDefine.PartsT.LW ||
                partsType == EnumDefine.PartsT.BK)
            {
                // Equipment pieces go into the five-entry equipment arrays.
                AddPartsSetCount(equipSetIds, equipSetGrades, equipSetCounts, setId, grade);
            }
            else if (partsType == EnumDefine.PartsT.VisualMax || partsType == EnumDefine.PartsT.RG)
            {
                // Accessory pieces go into the three-entry accessory arrays, so at most three
                // distinct accessory set pairs are tracked.
                AddPartsSetCount(accessorySetIds, accessorySetGrades, accessorySetCounts, setId, grade);
            }
        }

        for (int i = 0; i < 6; i++)
        {
            // Costume slots 0 to 5 are grouped separately from parts, so a costume piece never
            // adds to a parts set count.
            int uid = heroInfo.m_CostumeEquip[i];
            if (uid <= 0)
            {
                continue;
            }

            _BaseItem costumeItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Costume, uid);
            if (costumeItem == null)
            {
                SDebug.Log("Not Found Item in CostumeItemList. UID : " + uid.ToString());
                continue;
            }

            // 코스튬은 등급 구분 없음
            int grade = 1;
            // Because every costume uses grade 1, all pieces of one costume set fall into a single
            // group.
            int setId = costumeItem.GetSetOptionID();
            if (setId <= 0)
            {
                continue;
            }

            EnumDefine.PartsT partsType = costumeItem.GetPartsType();
            // Only the same five parts types count for costumes. Costumes of any other type never
            // form sets here.
            if (partsType == EnumDefine.PartsT.WP ||
                partsType == EnumDefine.PartsT.HM ||
                partsType == EnumDefine.PartsT.UP ||
                partsType == EnumDefine.PartsT.LW ||
                partsType == EnumDefine.PartsT.BK)
            {
                AddPartsSetCount(costumeSetIds, costumeSetGrades, costumeSetCounts, setId, grade);
            }
        }

        // Example: WP, HM and UP share set 7 at grade 3, and BK holds set 7 at grade 4. This gives
        // entries (7,3,3) and (7,4,1). Tiers 3 and 2 of grade 3 are summed, and the lone grade 4
        // piece adds nothing.
        for (int i = 0; i < equipSetIds.Length; i++)
        {
            // A set needs at least two pieces of the same id and grade before any tier is applied.
            if (equipSetIds[i] <= 0 || equipSetCounts[i] <= 1)
            {
                continue;
            }

            // Every tier from the current count down to 2 is summed, so bonuses stack. With 4
            // pieces of one set, tiers 4, 3 and 2 are each looked up and added.
            for (int count = equipSetCounts[i]; count > 1; count--)
            {
                // Each tier is a separate table lookup, and a tier whose effect is some other
                // option adds 0.
                rlt += GetPartsSetEffectValueByOption(equipSetIds[i], jobT, equipSetGrades[i], count, optionType);
            }
        }

        for (int i = 0; i < accessorySetIds.Length; i++)
        {
            // An unused entry or a single piece gives no accessory tier.
            if (accessorySetIds[i] <= 0 || accessorySetCounts[i] <= 1)
            {
                continue;
            }

            // As with equipment sets, every tier from the current count down to 2 is summed.
            for (int count = accessorySetCounts[i]; count > 1; count--)
            {
                // Accessory tiers are looked up with the accessory's own grade.
                rlt += GetPartsSetEffectValueByOption(accessorySetIds[i], jobT, accessorySetGrades[i], count, optionType);
            }
        }

        for (int i = 0; i < costumeSetIds.Length; i++)
        {
            if (costumeSetIds[i] <= 0 || costumeSetCounts[i] <= 1)
            {
                continue;
            }

            // Costume sets stack their tiers the same way and are always looked up at grade 1.
            for (int count = costumeSetCounts[i]; count > 1; count--)
            {
                rlt += GetPartsSetEffectValueByOption(costumeSetIds[i], jobT, costumeSetGrades[i], count, optionType);
            }
        }

        return rlt;
    }

    /// <summary>
    /// Groups items by the pair (setId, grade) into the first free slot or the matching slot. Slots
    /// fill in order, so a slot with id &lt;= 0 marks the end of the used part. When every slot is
    /// taken by other pairs, the item is dropped without being counted.
    /// </summary>
    private static void AddPartsSetCount(int[] setIds, int[] setGrades, int[] setCounts, int setId, int grade)
    {
        // Callers pass only setId > 0. A non-positive id stored here would leave the slot looking
        // free to the next call.
        for (int i = 0; i < setIds.Length; i++)
        {
            // Reaching an empty slot means no earlier slot held this pair, so a new entry starts
            // with count 1.
            if (setIds[i] <= 0)
            {
                // Grade is stored with the id so that later pieces must match both to join this
                // entry.
                setIds[i] = setId;
                setGrades[i] = grade;
                setCounts[i] = 1;
                break;
            }

            // The same set id with a different grade is a separate entry, so mixed grades do not
            // add up to one count.
            if (setIds[i] == setId && setGrades[i] == grade)
            {
                // Example: three calls with (7,3) leave this entry's count at 3.
                setCounts[i]++;
                break;
            }
        }
    }

    /// <summary>
    /// Returns the value of one set tier for the requested option. A tier whose effect is
    /// TYPE_DAMAGE_UP or TYPE_RESIST_ALL also counts toward each of the five matching per-type
    /// options.
    /// </summary>
    private static float GetPartsSetEffectValueByOption(int setId, EnumDefine.JobT jobT, int grade, int count, EnumDefine.OptT optionType)
    {
        float rlt = 0.0f;

        // The set effect table is keyed by set id, job, grade and piece count. Each tier names one
        // option id and one value.
        int effectId = FileManager.GetPartsSetEffectID(setId, jobT, grade, count);
        // A direct match and the type-wide checks below cannot both hold, because the type-wide
        // ids differ from every per-type option. So a tier adds at most once per query.
        if (effectId == (int)optionType)
        {
            // The value is fetched with the same four keys as the effect id, so both refer to the
            // same tier row.
            rlt += FileManager.GetPartsSetEffectValue(setId, jobT, grade, count);
        }

        if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
            optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
            optionType == EnumDefine.OptT.TD_UPR)
        {
            if (effectId == (int)EnumDefine.OptT.TYPE_DAMAGE_UP)
            {
                // A TYPE_DAMAGE_UP tier adds its full value to each of the five damage queries
                // when each is asked on its own.
                rlt += FileManager.GetPartsSetEffectValue(setId, jobT, grade, count);
            }
        }

        if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
            optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
            optionType == EnumDefine.OptT.TD_DOWNR)
        {
            if (effectId == (int)EnumDefine.OptT.TYPE_RESIST_ALL)
            {
                // A TYPE_RESIST_ALL tier serves each of the five resist queries in the same way.
                rlt += FileManager.GetPartsSetEffectValue(setId, jobT, grade, count);
            }
        }

        return rlt;
    }

    /// <summary>
    /// Flat ATT from equipped parts plus sub parts, with no training bonus.
    /// </summary>
    private static float GetATT(EnumDefine.JobT jobT)
    {
        // Adds the raw ATT of every equipped part in slots 0 to 8, whatever its type, then of
        // every equipped sub part from ItemHelper.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float rlt = 0.0f;

        // An empty slot or a uid missing from the inventory adds nothing.
        for (int i = 0; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // No type filter applies here, so armor and accessory ATT also count.
            rlt += partsItem.GetAtt();
        }

        // Sub parts arrive as item objects, not uids, so there is no inventory lookup to miss.
        List<_BaseItem> subPartsList = ItemHelper.GetEquipedSubPartsList(jobT);
        for (int i = 0; i < subPartsList.Count; i++)
        {
            // Every sub part adds its ATT, with no level check.
            rlt += subPartsList[i].GetAtt();
        }

        return rlt;
    }

    /// <summary>
    /// Training bonus: table value times 0.01 times the item's ATT, for the weapon slot and for sub
    /// parts. A bonus of 15 on 200 ATT gives 30.
    /// </summary>
    public static float GetAdditionalATT(EnumDefine.JobT jobT)
    {
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float rlt = 0.0f;
        float refVal = 0.0f;

        // The slot order matters: refVal keeps the rate of the last qualifying part, and that rate
        // then reaches the sub part loop.
        for (int i = 0; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // A part below the Lv1 threshold is skipped before refVal is touched, so it neither
            // adds nor changes the rate used later.
            int skillLv = partsItem.GetItemSkillLevel();
            // Parts below training level Lv1 are logged and give no bonus.
            if (skillLv < (int)ItemSkillDefine.UpgradeTableID.Lv1)
            {
                SDebug.Log("ItemSkillLv  : " + skillLv);
                continue;
            }

            // refVal carries over between items. A sub part with skill level 0 reuses the rate of
            // the last item that set it.
            if (skillLv > 0)
                refVal = (float)FileManager.findItemTrainingBonusValue(partsItem.GetPartsType(), skillLv) * 0.01f;

            // Only the weapon adds from main equipment. Other parts still update refVal, which can
            // then feed the sub parts.
            if (partsItem.GetPartsType() == EnumDefine.PartsT.WP)
            {
                // Example: a weapon with 200 ATT and a table value of 15 adds 200 × 0.15 = 30.
                rlt += (partsItem.GetAtt() * refVal);
            }
        }

        List<_BaseItem> subPartsList = ItemHelper.GetEquipedSubPartsList(jobT);
        for (int i = 0; i < subPartsList.Count; i++)
        {
            // Sub parts skip the Lv1 check. A positive level sets refVal, and level 0 reuses
            // whatever rate is left, which is 0 if nothing set it.
            if (subPartsList[i].GetItemSkillLevel() > 0)
                refVal = (float)FileManager.findItemTrainingBonusValue(subPartsList[i].GetPartsType(), subPartsList[i].GetItemSkillLevel()) * 0.01f;

            // Example: a sub part with 50 ATT and a table value of 10 adds 50 × 0.1 = 5.
            rlt += (subPartsList[i].GetAtt() * refVal);
        }

        return rlt;
    }

    /// <summary>
    /// Flat DEF from equipped parts plus sub parts, with no training bonus.
    /// </summary>
    private static float GetDEF(EnumDefine.JobT jobT)
    {
        // Uses the same scan as GetATT but reads DEF, so every equipped part and sub part adds its
        // raw DEF whatever its type.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float rlt = 0.0f;

        // Empty slots and uids missing from the inventory add nothing.
        for (int i = 0; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            rlt += partsItem.GetDef();
        }

        // Sub parts add raw DEF with no level check.
        List<_BaseItem> subPartsList = ItemHelper.GetEquipedSubPartsList(jobT);
        for (int i = 0; i < subPartsList.Count; i++)
        {
            rlt += subPartsList[i].GetDef();
        }

        return rlt;
    }

    /// <summary>
    /// Same as the ATT version, but it covers the HM, FC, UP, LW and BK armor slots and uses DEF.
    /// </summary>
    public static float GetAdditionalDEF(EnumDefine.JobT jobT)
    {
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        float rlt = 0.0f;
        float refVal = 0.0f;

        for (int i = 0; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // As in the ATT version, a part under Lv1 is logged and neither adds nor updates
            // refVal.
            int skillLv = partsItem.GetItemSkillLevel();
            if (skillLv < (int)ItemSkillDefine.UpgradeTableID.Lv1)
            {
                SDebug.Log("ItemSkillLv  : " + skillLv);
                continue;
            }

            if (skillLv > 0)
                refVal = (float)FileManager.findItemTrainingBonusValue(partsItem.GetPartsType(), skillLv) * 0.01f;

            // Five armor types add here. WP and any other type only refresh refVal. Example: a UP
            // part with 80 DEF and a table value of 25 adds 20.
            if (partsItem.GetPartsType() == EnumDefine.PartsT.HM ||
                partsItem.GetPartsType() == EnumDefine.PartsT.FC ||
                partsItem.GetPartsType() == EnumDefine.PartsT.UP ||
                partsItem.GetPartsType() == EnumDefine.PartsT.LW ||
                partsItem.GetPartsType() == EnumDefine.PartsT.BK)
            {
                // The rate is the one just set from this part's own level, since the level check
                // above has passed.
                rlt += (partsItem.GetDef() * refVal);
            }
        }

        List<_BaseItem> subPartsList = ItemHelper.GetEquipedSubPartsList(jobT);
        for (int i = 0; i < subPartsList.Count; i++)
        {
            if (subPartsList[i].GetItemSkillLevel() > 0)
                refVal = (float)FileManager.findItemTrainingBonusValue(subPartsList[i].GetPartsType(), subPartsList[i].GetItemSkillLevel()) * 0.01f;

            // Sub parts add DEF times the current rate, with the same carry-over as the ATT
            // version.
            rlt += (subPartsList[i].GetDef() * refVal);
        }

        return rlt;
    }

    /// <summary>
    /// Sums RefValue1 of the upgrade rows of equipped item skills whose skill row points at
    /// passiveId. It then adds pet passives, which are always read at level 1. Gives 0 when there
    /// is no hero info.
    /// </summary>
    private static float GetItemPassiveAccumRefValue1(EnumDefine.JobT jobT, int passiveId)
    {
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        // Unlike the stat sums above, missing hero info gives 0 here instead of being read.
        if (heroInfo == null)
        {
            return 0;
        }

        float acculmateValue = 0;

        // Both variables are shared by the parts loop and the pet loop below. Each use assigns
        // them before reading.
        int itemSkillTableId = 0;
        int itemSkillLv = 0;
        // Item passive accumulation starts at slot 1, so the equipment in slot 0 never contributes
        // here, unlike the stat sums that scan slots 0 to 8.
        for (int i = 1; i < 9; i++)
        {
            // A slot with uid 0 or less is empty.
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // The part's item skill type is an item skill table id. A value of 0 or less means the
            // part has no item skill.
            itemSkillTableId = partsItem.GetItemSkillType();
            // Parts without an item skill are skipped before any table lookup.
            if (itemSkillTableId <= 0)
            {
                continue;
            }

            ItemSkillData itemSkillData = FileManager.findItemSkillFromId(itemSkillTableId);
            // A skill id with no table row adds nothing and is not logged.
            if (itemSkillData == null)
            {
                continue;
            }

            // RefValue1 of the skill row names the passive it grants. It is compared as an int
            // with the requested passive id.
            if ((int)itemSkillData.RefValue1 == passiveId)
            {
                itemSkillLv = partsItem.GetItemSkillLevel();
                // The upgrade row is keyed by skill id and the part's own skill level, so the
                // level picks which RefValue1 is added. A missing row adds nothing.
                ItemSkillUpgradeInfoData itemSkillUpData = FileManager.findItemSkillUpgradeInfoFromeId(itemSkillTableId, itemSkillLv);
                if (itemSkillUpData != null)
                {
                    // Example: two parts whose skills both grant AttUp, with upgrade values 3 and
                    // 5, add 8 for an ATTR query.
                    acculmateValue += itemSkillUpData.RefValue1;
                }
            }
        }


        #region 펫(개전설 다마고치) 패시브

        int id = 0;
        int grade = 0;
        // The pet passive id array is reused for every pet. Each pass overwrites all three
        // entries, so no value carries over.
        int[] arrayPetPassiveIds = new int[3];
        // Every pet slot is scanned, from index 0 to the end of the array.
        for (int i = 0; i < heroInfo.m_PetEquip.Length; i++)
        {
            // A pet slot with uid 0 or less is empty.
            if (heroInfo.m_PetEquip[i] <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Pet, heroInfo.m_PetEquip[i], false);
            // A pet missing from the Pet group is skipped without a log.
            if (partsItem == null)
            {
                continue;
            }

            // The pet table is keyed by the pet's sub type and grade. A missing row is logged and
            // the pet skipped.
            id = (int)partsItem.GetItemSubType();
            grade = partsItem.GetGrade();
            PetData petData = FileManager.findPetData(id, grade);
            if (petData == null)
            {
                SDebug.Log("PetData is null - ID: " + id);
                continue;
            }

            // Each pet has up to three passive item skill ids. An id of 0 or less is an empty
            // slot.
            arrayPetPassiveIds[0] = petData.PassiveId1;
            arrayPetPassiveIds[1] = petData.PassiveId2;
            arrayPetPassiveIds[2] = petData.PassiveId3;

            for (int j = 0; j < arrayPetPassiveIds.Length; j++)
            {
                // Pet passive ids are item skill table ids themselves, not taken from a part's
                // skill type, and the level is fixed at 1.
                itemSkillTableId = arrayPetPassiveIds[j];
                itemSkillLv = 1;

                // An empty passive slot is skipped.
                if (itemSkillTableId <= 0)
                {
                    continue;
                }

                ItemSkillData itemSkillData = FileManager.findItemSkillFromId(itemSkillTableId);
                if (itemSkillData == null)
                {
                    continue;
                }

                // A pet passive counts only when its skill row names the requested passive, just
                // as for parts.
                if ((int)itemSkillData.RefValue1 == passiveId)
                {
                    ItemSkillUpgradeInfoData itemSkillUpData = FileManager.findItemSkillUpgradeInfoFromeId(itemSkillTableId, itemSkillLv);
                    if (itemSkillUpData != null)
                    {
                        // Pet values add to the same total as the parts values, so a part and a
                        // pet granting the same passive both count.
                        acculmateValue += itemSkillUpData.RefValue1;
                    }
                }
            }
        }

        #endregion


        return acculmateValue;
    }

    /// <summary>
    /// Set option passives give RefValue2 only when the upgrade row's RefValue1 names the requested
    /// option. One passive can target a different option depending on its level.
    /// </summary>
    private static float GetItemPassiveAccumRefValue2_SetOpt(EnumDefine.JobT jobT, EnumDefine.OptT opt)
    {
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        if (heroInfo == null)
        {
            // Missing hero info gives 0, as in the accumulator above.
            return 0;
        }

        float acculmateValue = 0;

        int itemSkillTableId = 0;
        int itemSkillLv = 0;
        // Starts at slot 1 like the other item passive scan, so slot 0 equipment never adds set
        // option bonuses.
        for (int i = 1; i < 9; i++)
        {
            int uid = heroInfo.m_Equip[i];
            if (uid <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, uid);
            if (partsItem == null)
            {
                SDebug.Log("Not Found Item in ItemList. UID : " + uid.ToString());
                continue;
            }

            // The item skill table id comes from the part, and parts with no skill are skipped.
            itemSkillTableId = partsItem.GetItemSkillType();
            if (itemSkillTableId <= 0)
            {
                continue;
            }

            ItemSkillData itemSkillData = FileManager.findItemSkillFromId(itemSkillTableId);
            if (itemSkillData == null)
            {
                continue;
            }

            // Only skills whose row points at the SetOpt passive take part. The requested option
            // is checked on the upgrade row, not the skill row.
            int passiveId = (int)ItemSkillDefine.IvanMasterPassiveTableID.SetOpt;

            if ((int)itemSkillData.RefValue1 == passiveId)
            {
                itemSkillLv = partsItem.GetItemSkillLevel();
                // The upgrade row at the part's level holds both the target option (RefValue1) and
                // the amount (RefValue2).
                ItemSkillUpgradeInfoData itemSkillUpData = FileManager.findItemSkillUpgradeInfoFromeId(itemSkillTableId, itemSkillLv);
                if (itemSkillUpData != null)
                {
                    // Example: an upgrade row with RefValue1 equal to CR and RefValue2 of 4 adds 4
                    // to a CR query and nothing to any other option.
                    if ((int)itemSkillUpData.RefValue1 == (int)opt)
                    {
                        acculmateValue += itemSkillUpData.RefValue2;
                    }
                }
            }
        }


        #region 펫(개전설 다마고치) 패시브

        int id = 0;
        int grade = 0;
        int[] arrayPetPassiveIds = new int[3];
        // Pets are scanned the same way as in GetItemPassiveAccumRefValue1: each slot, then each
        // of three passive ids.
        for (int i = 0; i < heroInfo.m_PetEquip.Length; i++)
        {
            if (heroInfo.m_PetEquip[i] <= 0)
            {
                continue;
            }

            // 인벤에 존재하는 장비라면. (인벤 로드가 완료된 상황.)
            _BaseItem partsItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Pet, heroInfo.m_PetEquip[i], false);
            if (partsItem == null)
            {
                continue;
            }

            // The pet row is found by sub type and grade, and a missing row is logged and skipped.
            id = (int)partsItem.GetItemSubType();
            grade = partsItem.GetGrade();
            PetData petData = FileManager.findPetData(id, grade);
            if (petData == null)
            {
                SDebug.Log("PetData is null - ID: " + id);
                continue;
            }

            arrayPetPassiveIds[0] = petData.PassiveId1;
            arrayPetPassiveIds[1] = petData.PassiveId2;
            arrayPetPassiveIds[2] = petData.PassiveId3;

            for (int j = 0; j < arrayPetPassiveIds.Length; j++)
            {
                itemSkillTableId = arrayPetPassiveIds[j];
                itemSkillLv = 1;
                if (itemSkillTableId <= 0)
                {
                    continue;
                }

                ItemSkillData itemSkillData = FileManager.findItemSkillFromId(itemSkillTableId);
                if (itemSkillData == null)
                {
                    continue;
                }

                // Pets use their passive at level 1, just as in the accumulator above.
                int passiveId = (int)ItemSkillDefine.IvanMasterPassiveTableID.SetOpt;

                // The skill row must name SetOpt before the level 1 upgrade row is read.
                if ((int)itemSkillData.RefValue1 == passiveId)
                {
                    ItemSkillUpgradeInfoData itemSkillUpData = FileManager.findItemSkillUpgradeInfoFromeId(itemSkillTableId, itemSkillLv);
                    if (itemSkillUpData != null)
                    {
                        // As with parts, the upgrade row's RefValue1 picks the option and
                        // RefValue2 is the amount added.
                        if ((int)itemSkillUpData.RefValue1 == (int)opt)
                        {
                            acculmateValue += itemSkillUpData.RefValue2;
                        }
                    }
                }
            }
        }

        #endregion

        return acculmateValue;
    }
}
