/*
 * Debug buttons that dump battle state as text lines into the chat channel. The hero button prints
 * each hero's buffs, debuffs and equipment passive skills, and the boss button prints buffs,
 * debuffs and passives for BOSS-grade monsters only. Each button first makes sure the chat is
 * showing, clears the channel list, prints through the per-character helpers, and finally sets
 * Time.timeScale to 0. Every line is built in the shared GeneralDefine.m_SB builder, cleared
 * before each use.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleDebugUI : MonoBehaviour 
{
    void OnEnable()
    {

    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {

    }

	void Start () 
	{
	}

    /**
    @brief ｵｰﾌﾟﾝ報告ﾎﾞﾀﾝ押下
    */
    public void OnPressHeroStateBtn()
    {
        // If either chat UI is missing the press does nothing, and the time scale is left as it
        // was.
        LineChatUI LineChat = UIHelper.GetLineChatUI();
        if (LineChat == null) { return; }

        ChatUI Chat = UIHelper.GetChatUI();
        if (Chat == null) { return; }

        // PushChatBtn is called only while the chat object is inactive, so an already active chat
        // is not pressed again.
        if (Chat.gameObject.activeSelf == false)
        {
            LineChat.PushChatBtn();
        }

        // Clearing first makes the dump replace the earlier channel content instead of adding to
        // it.
        Chat.m_TextListChatChannel.Clear();

        for (int u = 0; u < ObjectManager.m_HeroScripts.Count; u++)
        {
            PrintBuffLog(ObjectManager.m_HeroScripts[u]);
            PrintDebuffLog(ObjectManager.m_HeroScripts[u]);
            PrintHeroItemPassiveSkillLog(ObjectManager.m_HeroScripts[u]);
        }

        // A time scale of 0 stops scaled game time after the dump. This class never sets it back.
        Time.timeScale = 0.0f;
    }

    public void OnPressBossStateBtn()
    {
        LineChatUI LineChat = UIHelper.GetLineChatUI();
        if (LineChat == null) { return; }

        ChatUI Chat = UIHelper.GetChatUI();
        if (Chat == null) { return; }

        if (Chat.gameObject.activeSelf == false)
        {
            LineChat.PushChatBtn();
        }

        Chat.m_TextListChatChannel.Clear();

        for (int u = 0; u < ObjectManager.m_Monsters.Count; u++)
        {
            // The monster list holds objects, so the _BaseMonster component is fetched, and only
            // BOSS-grade monsters are printed.
            _BaseMonster Mon_Script = ObjectManager.m_Monsters[u].GetComponent<_BaseMonster>();
            if (Mon_Script.GetGrade() == EnumDefine.MonGrade.BOSS)
            {
                PrintBuffLog(Mon_Script);
                PrintDebuffLog(Mon_Script);
                PrintMonPassiveLog(Mon_Script);
            }
        }

        Time.timeScale = 0.0f;
    }

    /**
    @brief ﾊﾞﾌ報告
    @param [in] src
    */
    void PrintBuffLog(_BaseCharacter src)
    {
        // The name comes from the object type. Any type other than HERO or MON leaves it empty.
        ChatUI Chat = UIHelper.GetChatUI();
        if (Chat == null) { return; }

        string CharNM = string.Empty;

        if (src.GetObjType() == EnumDefine.ObjType.HERO)
        {
            _BaseHero tmpHero = (_BaseHero)src;
            CharNM = tmpHero.GetNickName();
        }
        else if (src.GetObjType() == EnumDefine.ObjType.MON)
        {
            _BaseMonster tmpMon = (_BaseMonster)src;
            CharNM = tmpMon.GetDspName();
        }
        
        List<BaseBuff> BuffList = src.GetBuffList();
        // An empty list returns before the header, so characters without buffs print nothing.
        if (BuffList.Count <= 0) { return; }

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("----- {0}'s Buffs. -----", CharNM);
        Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);

        for (int u = 0; u < BuffList.Count; u++)
        {
            GeneralDefine.m_SB.Length = 0;
            // Value1 is the buff's time, and Value2 and Value3 are its two values, each with N1
            // formatting, so 1234.56 shows as 1,234.6.
            GeneralDefine.m_SB.AppendFormat("    Buff={0} Value1={1} Value2={2} Value3={3}",
                                            BuffList[u].GetBuffType(), 
                                            BuffList[u].GetTime().ToString("N1"), 
                                            BuffList[u].GetValue().ToString("N1"),
                                            BuffList[u].GetValue2().ToString("N1"));
            Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);
        }
    }

    /**
    @brief ﾃﾞﾊﾞﾌ報告
    @param [in] src
    */
    void PrintDebuffLog(_BaseCharacter src)
    {
        ChatUI Chat = UIHelper.GetChatUI();
        if (Chat == null) { return; }

        string CharNM = string.Empty;

        if (src.GetObjType() == EnumDefine.ObjType.HERO)
        {
            _BaseHero tmpHero = (_BaseHero)src;
            CharNM = tmpHero.GetNickName();
        }
        else if (src.GetObjType() == EnumDefine.ObjType.MON)
        {
            _BaseMonster tmpMon = (_BaseMonster)src;
            CharNM = tmpMon.GetDspName();
        }
        
        List<BaseDebuff> DebuffList = src.GetDebuffList();
        // An empty list returns before the header, as the buff log does.
        if (DebuffList.Count <= 0) { return; }

        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("----- {0}'s Debuffs. -----", CharNM);
        Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);

        for (int u = 0; u < DebuffList.Count; u++)
        {
            GeneralDefine.m_SB.Length = 0;
            // Value1 is the debuff's time, and Value2 and Value3 are its two values, each shown
            // with one decimal.
            GeneralDefine.m_SB.AppendFormat("    Debuff={0} Value1={1} Value2={2} Value3={3}",
                                           DebuffList[u].GetDebuffType(), 
                                           DebuffList[u].GetTime().ToString("N1"), 
                                           DebuffList[u].GetValue().ToString("N1"),
                                           DebuffList[u].GetValue2().ToString("N1"));
            Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);
        }
    }

    /**
    @brief ｱｲﾃﾑﾊﾟｯｼﾌ報告
    @param [in] hero
    */
    void PrintHeroItemPassiveSkillLog(_BaseHero hero)
    {
        ChatUI Chat = UIHelper.GetChatUI();
        if (Chat == null) { return; }

        string DspNM = hero.GetNickName();
        
        GeneralDefine.m_SB.Length = 0;
        // Unlike the other helpers, this header is printed even when no passive lines follow.
        GeneralDefine.m_SB.AppendFormat("----- {0}'s ItemPassives. -----", DspNM);
        Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);

        // The loop casts 1 through 8 to equipment slots, and only skill types of at least 10000
        // are looked up.
        for (int u = 1; u < 9; u++)
        {
            int SkillType = hero.GetPartsSkillType((EnumDefine.ChEquipT)u);
            if (SkillType >= 10000)
            {
                int SkillLv = hero.GetPartsSkillLevel((EnumDefine.ChEquipT)u);

                ItemSkillUpgradeInfoData infodata = FileManager.findItemSkillUpgradeInfoFromeId(SkillType, SkillLv);
                // A skill with no upgrade record for its type and level is skipped without a line.
                if (infodata != null)
                {
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("    Parts={0} Passive={1} Level={2} Value1={3} Value2={4} Value3={5}", (EnumDefine.ChEquipT)u, (EnumDefine.ItemPassiveSkillID)SkillType, infodata.Level,
                        infodata.RefValue1, infodata.RefValue2, infodata.RefValue3);
                    Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);
                }
            }
        }
    }

    /**
    @brief ﾊﾟｯｼﾌ報告(ﾎﾞｽかつ複数あるならまとめ)
    @param mon
    */
    void PrintMonPassiveLog(_BaseMonster mon)
    {
        ChatUI Chat = UIHelper.GetChatUI();
        if (Chat == null) { return; }

        List<BaseMonExSkill> ExSkillList = mon.GetPassiveExSkillList();
        // A monster with no passive skills returns before the header.
        if (ExSkillList.Count <= 0) { return; }

        string DspNM = mon.GetDspName();
        
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("----- {0}'s Passives. -----", DspNM);
        Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);

        for (int u = 0; u < ExSkillList.Count; u++)
        {            
            GeneralDefine.m_SB.Length = 0;
            // Each entry's sub id is cast to MonPassiveSkillID so the line shows the enum name.
            // The three params are printed unformatted.
            GeneralDefine.m_SB.AppendFormat("    Passive={0} Value1={1} Value2={2} Value3={3}", (EnumDefine.MonPassiveSkillID)ExSkillList[u].GetSubId(), ExSkillList[u].GetParam1(), ExSkillList[u].GetParam2(), ExSkillList[u].GetParam3());
            Chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString(), -1);
        }
    }
}
