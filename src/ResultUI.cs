/*
 * Shows the end-of-battle result screen, filling it from BattleManager (rank, play time, gold,
 * experience, rewards) and PlayerDataManager (hero level, equipped parts). Awake moves the panels
 * out of view and loads the part slots, Start writes the fixed text and the bonus breakdowns, and
 * the public SetResultInfo builds the reward grids and starts a chain of callbacks. That chain
 * runs the clear-bonus popup, then the first-meeting popup, then the result animation, in that
 * order. When the animation ends, a party room exits by itself after a delay; other rooms show
 * retry, next and exit buttons. Those buttons reserve a stage in SelectStageExUI and send a
 * scene-change message to the _GameScene object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ResultUI : MonoBehaviour {

    /// <summary>
    /// Index into m_LabelGoldUpName and m_LabelGoldUpValue. BYOPTION shares 0 with Min, so the used
    /// indices run from 0 to 3 and Max (4) is the count.
    /// </summary>
    enum GoldUpT{
	    None = -1,
			    Min = 0,
			    BYOPTION = 0,
			    BYRANK,
			    BYPARTY,
			    BYEVENT,
			    Max,
    } ;
    /// <summary>
    /// Index into m_LabelExpUpName and m_LabelExpUpValue. BYOPTION shares 0 with Min, so the used
    /// indices run from 0 to 2 and Max (3) is the count.
    /// </summary>
    enum ExpUpT
    {
        None = -1,
        Min = 0,
        BYOPTION = 0,
        BYEBATTLESHOP,
        BYEVENT,
        Max,
    };

    /// <summary>
    /// Passed by ref to the LoadPrefabUIEx call for each of the eight part slots in Awake, so every
    /// slot load shares this one variable.
    /// </summary>
    GameObject m_PartsItemSrc;
    /// <summary>
    /// When part level-ups are not shown, Awake reparents this block under m_InHideMyPartsGuidePos
    /// and sets its local position to zero.
    /// </summary>
    public GameObject m_RankAndChExpObj;
    public GameObject m_InHideMyPartsGuidePos;
    /// <summary>
    /// Needs at least eight entries when part level-ups are shown, because Awake indexes 0 to 7 and
    /// loads one part item under each entry.
    /// </summary>
    public GameObject[] m_ResultGuidePos;
    /// <summary>
    /// Used for every mode except training. CheckClearBonus chooses which bonus variant it shows.
    /// </summary>
    public ClearBonusUI m_ClearBonus;
    /// <summary>
    /// Used only in training mode, through CheckTrainingClearBonus.
    /// </summary>
    public TrainingClearBonusUI m_TrainingClearBonus;

    public GameObject m_ResultViewObj;
    public UILabel m_LabelTitle;
    public UILabel m_LabelTitleS;
    public UILabel m_LabelRankN;
    /// <summary>
    /// Awake saves its real position in m_RankMarkPos before moving it away, and ResultAni_Start
    /// puts it back just before its value animation plays.
    /// </summary>
    public UISprite m_SprRankMark;

    public GameObject m_ExpObj;
    public UILabel m_LabelLevelN;
    public UILabel m_LabelCurLevel;
    public UILabel m_LabelNickName;
    public UISlider m_SliderExpGage;
    public UISprite m_SliderAddExp;
    public UILabel m_LabelExpP;

    public UILabel m_LabelPlayTimeN;
    public UILabel m_LabelPlayTimeMin;
    public UILabel m_LabelPlayTimeSec;

    /// <summary>
    /// Kept out of view at x = -10000 until ResultAni_Start plays its gold animation.
    /// </summary>
    public GameObject m_GainGoldN1;
    public UILabel m_LabelGoldN;
    public UILabel m_LabelGoldValue;
    public UILabel m_LabelGoldN2;

    public GameObject m_GainExpN;
    public UILabel m_LabelExpN;
    public UILabel m_LabelExpValue;
    public UILabel m_LabelExpN2;

    public UILabel m_LabelRewardN;
    public GameObject m_BotomDescObj;
    public UILabel m_LabelBottomDesc;
    /// <summary>
    /// Holds the Ruby item taken out of the battle rewards in non-training modes. If it is not
    /// null, CheckClearBonus treats the result as a first clear. When several Ruby items appear,
    /// the last one wins.
    /// </summary>
    _BaseItem m_FirstRewardItem = null;

    public UILabel m_LabelLayerReward;
    public UILabel m_LabelRandomReward;

    /// <summary>
    /// Eight display slots: the nine equip slots minus the weapon slot. Awake fills them only when
    /// GeneralDefine.m_bShowPartsLvUpInResultUI is true; otherwise every entry stays null.
    /// </summary>
    ResultPartsItem_UnitUI[] m_Parts = new ResultPartsItem_UnitUI[8];//파츠

    /// <summary>
    /// Indexed by GoldUpT, so each array needs at least four labels.
    /// </summary>
    public UILabel[] m_LabelGoldUpName;
    public UILabel[] m_LabelGoldUpValue;

    /// <summary>
    /// Indexed by ExpUpT, so each array needs at least three labels.
    /// </summary>
    public UILabel[] m_LabelExpUpName;
    public UILabel[] m_LabelExpUpValue;

    public GameObject m_AutoObjObj;

    public GameObject m_BtnGroupObj;
    public GameObject m_RetryBtn;
    public GameObject m_NextStageBtn;
    public GameObject m_TrainingTowerReward;

    public UILabel m_LabelRetryBtnName;
    public UILabel m_LabelNextBtnName;
    public UILabel m_LabelExitBtnName;

    /// <summary>
    /// Rows for the general reward grid. In the no-item and single-event-item cases it starts with
    /// a gold entry built in SetResultInfo.
    /// </summary>
    List<_BaseItem> m_RewardItemList = new List<_BaseItem>();
    public GameObject m_InvenItem;
    public GameObject m_RewardGridObj;
    public UIScrollView m_RewardScrollView;

    /// <summary>
    /// Training-only grid, filled from BattleManager's result reward items.
    /// </summary>
    List<_BaseItem> m_LayerRewardItemList = new List<_BaseItem>();
    public GameObject m_LayerRewardGridObj;
    public UIScrollView m_LayerRewardScrollView;

    /// <summary>
    /// Training-only grid, filled from BattleManager's random reward items.
    /// </summary>
    List<_BaseItem> m_RandomRewardItemList = new List<_BaseItem>();
    public GameObject m_RandomRewardGridObj;
    public UIScrollView m_RandomRewardScrollView;

    /// <summary>
    /// Set through SetFirstClearOn. ResultAni_Start reads it only after the count-up, to decide
    /// whether to play content-open effects.
    /// </summary>
    bool m_bFirstClear = false;
    /// <summary>
    /// PushResultClickBtn only navigates while this is true. Only the party-room path of
    /// ResultAni_Start sets it; Start sets it back to false.
    /// </summary>
    bool m_bEnableExit = false;
    //Training
    bool m_bGetFirstClearReward = false;
    /// <summary>
    /// Both flags are set to true by CheckTrainingClearBonus or CheckClearBonus; nothing in this
    /// class clears them.
    /// </summary>
    bool m_bGetMaxRankClearReward = false;

    /// <summary>
    /// Prepares the screen before Start: blanks every label, builds or hides the part slots, moves
    /// the animated panels out of view and hides the town chat panels.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelTitleS);
        UIHelper.ResetUILabelContent(m_LabelRankN);
        UIHelper.ResetUILabelContent(m_LabelLevelN);
        UIHelper.ResetUILabelContent(m_LabelCurLevel);
        UIHelper.ResetUILabelContent(m_LabelNickName);

        UIHelper.ResetUILabelContent(m_LabelExpP);

        UIHelper.ResetUILabelContent(m_LabelPlayTimeN);
        UIHelper.ResetUILabelContent(m_LabelPlayTimeMin);
        UIHelper.ResetUILabelContent(m_LabelPlayTimeSec);

        UIHelper.ResetUILabelContent(m_LabelGoldN);
        UIHelper.ResetUILabelContent(m_LabelGoldValue);
        UIHelper.ResetUILabelContent(m_LabelGoldN2);
        UIHelper.ResetUILabelContent(m_LabelExpN);
        UIHelper.ResetUILabelContent(m_LabelExpValue);
        UIHelper.ResetUILabelContent(m_LabelExpN2);
        UIHelper.ResetUILabelContent(m_LabelRewardN);
        UIHelper.ResetUILabelContent(m_LabelBottomDesc);

        UIHelper.ResetUILabelContentArray(m_LabelGoldUpName);
        UIHelper.ResetUILabelContentArray(m_LabelGoldUpValue);
        UIHelper.ResetUILabelContentArray(m_LabelExpUpName);
        UIHelper.ResetUILabelContentArray(m_LabelExpUpValue);

        UIHelper.ResetUILabelContent(m_LabelRetryBtnName);
        UIHelper.ResetUILabelContent(m_LabelNextBtnName);
        UIHelper.ResetUILabelContent(m_LabelExitBtnName);

        UIHelper.ResetUILabelContent(m_LabelLayerReward);
        UIHelper.ResetUILabelContent(m_LabelRandomReward);

        // With part level-ups hidden, the rank and experience block sits at the anchor that would
        // otherwise share space with the part slots.
        if (GeneralDefine.m_bShowPartsLvUpInResultUI == false)
        {
            //parts Hide
            m_RankAndChExpObj.transform.parent = m_InHideMyPartsGuidePos.transform;
            m_RankAndChExpObj.transform.localPosition = Vector3.zero;
        }

        if (GeneralDefine.m_bShowPartsLvUpInResultUI == true)
        {
            // A failed load only logs. That slot in m_Parts stays null.
            for (int i = 0; i < 8; ++i)
            {
                GameObject outObj = null;
                UIHelper.LoadPrefabUIEx(m_ResultGuidePos[i].transform, ref m_PartsItemSrc, ref outObj, "UIs/__Basic/", "PF_PartsItemInResult", "BasicUI.unity3d", true);

                if (outObj != null)
                {
                    m_Parts[i] = outObj.GetComponent<ResultPartsItem_UnitUI>();
                }
                else
                {
                    SDebug.Log("Error : PartsObj NULL");
                }
            }
        }

        // Each animated panel waits at x = -10000 until the clip that ResultAni_Start plays for
        // it.
        m_LabelRankN.transform.localPosition = new Vector3(-10000f, 0f, 0f);
        m_ExpObj.transform.localPosition = new Vector3(-10000f, 0f, 0f);
        // The position must be read before the move below; otherwise ResultAni_Start would put the
        // mark back at the off-screen point.
        m_RankMarkPos = m_SprRankMark.transform.localPosition;
        m_SprRankMark.transform.localPosition = new Vector3(-10000f, 0f, 0f);

        m_LabelPlayTimeN.transform.localPosition = new Vector3(-10000f, 0f, 0f);

        m_GainGoldN1.transform.localPosition = new Vector3(-10000f, 0f, 0f);

        m_GainExpN.transform.localPosition = new Vector3(-10000f, 0f, 0f);

        m_LabelRewardN.transform.localPosition = new Vector3(-10000f, 0f, 0f);
        // ResultAni_Start later shows one of these two: the bottom description in a party room, or
        // the button group in other rooms.
        m_BotomDescObj.SetActive(false);
        m_BtnGroupObj.SetActive(false);

        if(m_AutoObjObj != null)
        {
            m_AutoObjObj.SetActive(false);
        }

        // Unity's GameObject.Find returns only active objects. Both town chat variants are looked
        // up by name and switched off if present.
        GameObject ChatUI = GameObject.Find("PF_ChatUI_TownFull");
        if (ChatUI != null && ChatUI.activeSelf == true)
        {
            ChatUI.SetActive(false);
        }
    
        ChatUI = GameObject.Find("PF_ChatUI_TownMini");
        if (ChatUI != null && ChatUI.activeSelf == true)
        {
            ChatUI.SetActive(false);
        }
    }

    /// <summary>
    /// Drops references so the destroyed component holds none. For each array, the elements are set
    /// to null first and then the field.
    /// </summary>
    void OnDestroy()
    {
        m_PartsItemSrc = null;
        m_RankAndChExpObj = null;
        m_InHideMyPartsGuidePos = null;
        for(int i = 0; i < m_ResultGuidePos.Length; ++ i){
            m_ResultGuidePos[i] = null;
        }
        m_ResultGuidePos = null;
        m_ResultViewObj = null;
        m_LabelTitle = null;
        m_LabelTitleS = null;
        m_LabelRankN = null;
        m_SprRankMark = null;
        m_ExpObj = null;
        m_LabelLevelN = null;
        m_LabelCurLevel = null;
       
        m_LabelNickName = null;
        m_SliderExpGage = null;
        m_SliderAddExp = null;
        m_LabelExpP = null;
        m_LabelPlayTimeN = null;
        m_LabelPlayTimeMin = null;
        m_LabelPlayTimeSec = null;
        m_GainGoldN1 = null;
        m_LabelGoldN = null;
        m_LabelGoldValue = null;
        m_LabelGoldN2 = null;
        m_GainExpN = null;
        m_LabelExpN = null;
        m_LabelExpValue = null;
        m_LabelExpN2 = null;
        m_LabelRewardN = null;
        m_BotomDescObj = null;
        m_LabelBottomDesc = null;
        
        m_ClearBonus = null;

        for(int i = 0; i < m_Parts.Length; ++i){
            m_Parts[i] = null;
        }
        m_Parts = null;

        for(int i = 0; i < m_LabelGoldUpName.Length; ++ i){
            m_LabelGoldUpName[i] = null;
        }
        m_LabelGoldUpName = null;

        for(int i = 0; i < m_LabelGoldUpValue.Length; ++ i){
            m_LabelGoldUpValue[i] = null;
        }
        m_LabelGoldUpValue = null;

        for(int i = 0; i < m_LabelExpUpName.Length; ++ i){
            m_LabelExpUpName[i] = null;
        }
        m_LabelExpUpName = null;

        for(int i = 0; i < m_LabelExpUpValue.Length; ++ i){
            m_LabelExpUpValue[i] = null;
        }
        m_LabelExpUpValue = null;

        m_AutoObjObj = null;
        m_BtnGroupObj = null;
        m_RetryBtn = null;
        m_NextStageBtn = null;
        m_LabelRetryBtnName = null;
        m_LabelNextBtnName = null;
        m_LabelExitBtnName = null;

        m_InvenItem = null;
        m_RewardGridObj = null;
        m_RewardScrollView = null;

        m_LayerRewardGridObj = null;
        m_LayerRewardScrollView = null;

        m_RandomRewardGridObj = null;
        m_RandomRewardScrollView = null;

        // Empties the three reward lists. This only removes references; the _BaseItem objects
        // themselves are not destroyed.
        for (int i = 0; i < m_RewardItemList.Count; ++i)
        {
            m_RewardItemList[i] = null;
        }
        m_RewardItemList.Clear();
        m_RewardItemList = null;

        for (int i = 0; i < m_LayerRewardItemList.Count; ++i)
        {
            m_LayerRewardItemList[i] = null;
        }
        m_LayerRewardItemList.Clear();
        m_LayerRewardItemList = null;

        for (int i = 0; i < m_RandomRewardItemList.Count; ++i)
        {
            m_RandomRewardItemList[i] = null;
        }
        m_RandomRewardItemList.Clear();
        m_RandomRewardItemList = null;
    }

    /// <summary>
    /// Fills everything that does not depend on the popup chain: fixed text, rank sprite, current
    /// level, play time, the starting experience gauge, part slots, and the gold and experience
    /// bonus breakdowns.
    /// </summary>
    void Start()
    {
        EnumDefine.JobT eJobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(eJobT);

        // Numeric arguments are text-table ids resolved by UIHelper.SetContent.
        UIHelper.SetContent(m_LabelTitle, 730);
        UIHelper.SetContent(m_LabelTitleS, 730);
        UIHelper.SetContent(m_LabelRankN, 72);
        UIHelper.SetContent(m_LabelLevelN, "Lv");
        UIHelper.SetContent(m_LabelPlayTimeN, 73);
        UIHelper.SetContent(m_LabelGoldN, 74);
        UIHelper.SetContent(m_LabelGoldN2, 74, true);
        UIHelper.SetContent(m_LabelExpN, 75);
        UIHelper.SetContent(m_LabelExpN2, 75, true);
        UIHelper.SetContent(m_LabelRewardN, 76);
        UIHelper.SetContent(m_LabelBottomDesc, 77);

        UIHelper.SetContent(m_LabelNickName, PlayerDataManager.GetNickName());
        UIHelper.SetContent(m_LabelRetryBtnName, 457);
        UIHelper.SetContent(m_LabelNextBtnName, 457, true);
        UIHelper.SetContent(m_LabelExitBtnName, 458);

        UIHelper.SetContent(m_LabelLayerReward, 5231);
        UIHelper.SetContent(m_LabelRandomReward, 5231, true);

        // Set Rank
        EnumDefine.StageRankT eRankT = BattleManager.GetRank();
        // With a None rank, the sprite keeps whatever name the prefab gave it.
        if (eRankT != EnumDefine.StageRankT.None)
        {
            // Indexed by the rank's integer value, so m_StageRankTSprNames must cover every rank
            // value that can occur.
            m_SprRankMark.spriteName = EnumDefine.m_StageRankTSprNames[(int)eRankT];
        }

        // Set Cur Level
        m_LabelCurLevel.text = heroInfo.m_Lv.ToString();

        // Set Play Time
        int iSeconds = (int)BattleManager.GetPlayTime();
        int iMin = iSeconds / 60;
        int iSec = iSeconds % 60;

        m_LabelPlayTimeMin.text = iMin.ToString();
        // Seconds below 10 get a leading zero, so 5 shows as "05" next to the minutes label.
        if (iSec >= 10)
        {
            m_LabelPlayTimeSec.text = iSec.ToString();
        }
        else
        {
            // GeneralDefine.m_SB is a shared StringBuilder. Its length is reset to 0 before use so
            // earlier text does not carry over.
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0}{1}", "0", iSec.ToString());
            m_LabelPlayTimeSec.text = GeneralDefine.m_SB.ToString();
        }

        // Set Gold
        m_LabelGoldValue.text = "0";

        // Set Exp
        m_LabelExpValue.text = "0";

        // Set Exp Gage
        float fValue = CommonHelper.GetValueForLvUpHero(heroInfo.m_Lv, heroInfo.m_Exp);
        m_SliderExpGage.value = fValue;
        m_SliderAddExp.fillAmount = fValue;
        fValue *= 100.0f;
        int iValue = (int)fValue;
        m_LabelExpP.text = iValue.ToString();

        // Walks the nine equip slots and skips the weapon slot, giving eight parts for the eight
        // display slots. iPartsIdx moves separately from i.
        if (GeneralDefine.m_bShowPartsLvUpInResultUI == true)
        {
            int iPartsIdx = 0;
            for (int i = 0; i < 9; ++i)
            {
                if (i == (int)EnumDefine.ChEquipT.Weapon)
                {
                    continue;
                }

                int parts = heroInfo.m_Equip[i];
                // An equip value below 1 means the slot holds nothing.
                if (parts < 1)
                {
                    m_Parts[iPartsIdx].SetEmpty();
                }
                else
                {
                    _BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, parts);
                    if (item == null)
                    {
                        // A part that cannot be found is logged and skipped without advancing
                        // iPartsIdx, so the next equipped part takes this display slot.
                        SDebug.Log("Error ItemUID : " + parts);
                        continue;
                    }

                    m_Parts[iPartsIdx].SetInfo(item);
                    m_Parts[iPartsIdx].SetLevel(item.GetLevel());
                    fValue = CommonHelper.GetValueForLvUpParts(item.GetPartsType(), item.GetGrade(), item.GetLevel(), item.GetAcumExp(), item.GetMaxLevel());
                    m_Parts[iPartsIdx].SetSlider(fValue);
                }

                ++iPartsIdx;
            }
        }

        // White at alpha 60/255 (about 0.24). Used to dim bonus rows that add less than one unit.
        Color colorDisable = new Color(1, 1, 1, 60f / 255f);
        //Gold Up
        float fGainGoldInBattle = BattleManager.GetGainGoldInBattle();
        float fGoldUpPercentByOption = BattleManager.GetGoldUpPercentByOption();
        float fGoldUpPercentByRank = BattleManager.GetGoldUpPercentByRank();
        float fGoldUpPercentByParty = BattleManager.GetGoldUpPercentByParty();
        float fGoldUpPercentByEvent = BattleManager.GetGoldUpPercentByEvent();
        //Calc
        fGoldUpPercentByOption = fGainGoldInBattle * (fGoldUpPercentByOption / 100.0f);
        fGoldUpPercentByRank = fGainGoldInBattle * (fGoldUpPercentByRank / 100.0f);
        fGoldUpPercentByParty = fGainGoldInBattle * (fGoldUpPercentByParty / 100.0f);
        fGoldUpPercentByEvent = fGainGoldInBattle * (fGoldUpPercentByEvent / 100.0f);
        //Apply
        if (fGoldUpPercentByOption < 1.0f)
        {
            m_LabelGoldUpName[(int)GoldUpT.BYOPTION].color = colorDisable;
            m_LabelGoldUpValue[(int)GoldUpT.BYOPTION].color = colorDisable;
        }
        if (fGoldUpPercentByRank < 1.0f)
        {
            m_LabelGoldUpName[(int)GoldUpT.BYRANK].color = colorDisable;
            m_LabelGoldUpValue[(int)GoldUpT.BYRANK].color = colorDisable;
        }
        if (fGoldUpPercentByParty < 1.0f)
        {
            m_LabelGoldUpName[(int)GoldUpT.BYPARTY].color = colorDisable;
            m_LabelGoldUpValue[(int)GoldUpT.BYPARTY].color = colorDisable;
        }
        if (fGoldUpPercentByEvent < 1.0f)
        {
            m_LabelGoldUpName[(int)GoldUpT.BYEVENT].color = colorDisable;
            m_LabelGoldUpValue[(int)GoldUpT.BYEVENT].color = colorDisable;
        }
        UIHelper.SetContent(m_LabelGoldUpName[(int)GoldUpT.BYOPTION], 280);
        UIHelper.SetContent(m_LabelGoldUpName[(int)GoldUpT.BYRANK], 281);
        UIHelper.SetContent(m_LabelGoldUpName[(int)GoldUpT.BYPARTY], 282);
        UIHelper.SetContent(m_LabelGoldUpName[(int)GoldUpT.BYEVENT], 283);
        m_LabelGoldUpValue[(int)GoldUpT.BYOPTION].text = ((int)fGoldUpPercentByOption).ToString();
        m_LabelGoldUpValue[(int)GoldUpT.BYRANK].text = ((int)fGoldUpPercentByRank).ToString();
        m_LabelGoldUpValue[(int)GoldUpT.BYPARTY].text = ((int)fGoldUpPercentByParty).ToString();
        m_LabelGoldUpValue[(int)GoldUpT.BYEVENT].text = ((int)fGoldUpPercentByEvent).ToString();

        //ExpUp
        float fGainExpInBattle = BattleManager.GetGainExpInBattle();
        float fExpUpPercentByOption = BattleManager.GetExpUpPercentByOption();
        float fExpUpPercentByBattleShop = BattleManager.GetExpUpPercentByBattleShop();
        float fExpUpPercentByEvent = BattleManager.GetExpUpPercentByEvent();
        //Calc
        fExpUpPercentByOption = fGainExpInBattle * (fExpUpPercentByOption / 100.0f);
        fExpUpPercentByBattleShop = fGainExpInBattle * (fExpUpPercentByBattleShop / 100.0f);
        fExpUpPercentByEvent = fGainExpInBattle * (fExpUpPercentByEvent / 100.0f);
        //Apply
        if (fExpUpPercentByOption < 1.0f)
        {
            m_LabelExpUpName[(int)ExpUpT.BYOPTION].color = colorDisable;
            m_LabelExpUpValue[(int)ExpUpT.BYOPTION].color = colorDisable;
        }
        if (fExpUpPercentByBattleShop < 1.0f)
        {
            m_LabelExpUpName[(int)ExpUpT.BYEBATTLESHOP].color = colorDisable;
            m_LabelExpUpValue[(int)ExpUpT.BYEBATTLESHOP].color = colorDisable;
        }
        if (fExpUpPercentByEvent < 1.0f)
        {
            m_LabelExpUpName[(int)ExpUpT.BYEVENT].color = colorDisable;
            m_LabelExpUpValue[(int)ExpUpT.BYEVENT].color = colorDisable;
        }
        UIHelper.SetContent(m_LabelExpUpName[(int)ExpUpT.BYOPTION], 280);//auto play
        UIHelper.SetContent(m_LabelExpUpName[(int)ExpUpT.BYEBATTLESHOP], 284);//battleshop nerf
        UIHelper.SetContent(m_LabelExpUpName[(int)ExpUpT.BYEVENT], 283);//event
        m_LabelExpUpValue[(int)ExpUpT.BYOPTION].text = ((int)fExpUpPercentByOption).ToString();
        m_LabelExpUpValue[(int)ExpUpT.BYEBATTLESHOP].text = ((int)fExpUpPercentByBattleShop).ToString();
        m_LabelExpUpValue[(int)ExpUpT.BYEVENT].text = ((int)fExpUpPercentByEvent).ToString();

        // Exit stays off until ResultAni_Start turns it on for a party room.
        m_bEnableExit = false;

        // Vibrates only when the option value is exactly 1.
        if(OptionUI.GetVibrate() == 1) {
            Handheld.Vibrate();
        }
    }
    
    /// <summary>
    /// The value is read only at the end of ResultAni_Start, so any value set before the count-up
    /// ends takes effect.
    /// </summary>
    public void SetFirstClearOn(bool bFirstClear)
    {
        m_bFirstClear = bFirstClear;
    }

    /// <summary>
    /// Builds the reward lists for the current mode, then starts the popup chain that leads to the
    /// animation. With no reward items, a single gold entry is shown. With exactly one reward item
    /// of type EventItem, a gold entry is shown followed by that item. In both cases bSetGold skips
    /// copying the battle rewards below.
    /// </summary>
    public void SetResultInfo()
    {
        EnumDefine.GameModeT curMode = PlayerDataManager.GetGameModeT();
        bool bSetGold = false;
        if (BattleManager.GetResultRewardItemNum() < 1)
        {
            // The gold amount is the float reward cut to an int.
            int iGold = (int)BattleManager.GetRewardGoldInNoItemResult();

            // The gold entry is a new _BaseItem built field by field from the item table row with
            // id 8; its amount is the gold value.
            ItemData itemData = FileManager.findItemFromId(8, false);
            _BaseItem item = new _BaseItem();
            item.SetPartsType((EnumDefine.PartsT)itemData.Parts);
            item.SetId(itemData.ID);
            item.SetItemType((EnumDefine.ItemT)itemData.Type);
            item.SetItemSubType(itemData.SubType);
            item.SetQuality((EnumDefine.QualityT)itemData.Quality);
            item.SetRefID(itemData.Ref);
            item.SetAmount(iGold);
            item.SetItemSkillType(itemData.SkillType);
            m_RewardItemList.Add(item);

            bSetGold = true;
        }
        else if (BattleManager.GetResultRewardItemNum() == 1)
        {
            _BaseItem eventItem = BattleManager.GetResultRewardItem(0);
            if (eventItem.GetItemType() == EnumDefine.ItemT.EventItem)
            {
                int iGold = (int)BattleManager.GetRewardGoldInNoItemResult();

                ItemData itemData = FileManager.findItemFromId(8, false);
                _BaseItem item = new _BaseItem();
                item.SetPartsType((EnumDefine.PartsT)itemData.Parts);
                item.SetId(itemData.ID);
                item.SetItemType((EnumDefine.ItemT)itemData.Type);
                item.SetItemSubType(itemData.SubType);
                item.SetQuality((EnumDefine.QualityT)itemData.Quality);
                item.SetRefID(itemData.Ref);
                item.SetAmount(iGold);
                item.SetItemSkillType(itemData.SkillType);
                m_RewardItemList.Add(item);

                m_RewardItemList.Add(eventItem);

                bSetGold = true;
            }
        }
        
        // Training uses the tower reward panel instead of the general reward label and grid.
        if (curMode == EnumDefine.GameModeT.TRAINING)
        {
            m_LabelRewardN.gameObject.SetActive(false);
            m_TrainingTowerReward.SetActive(true);
            
            //Get LayerReward
            if(!bSetGold)
            {
                // Layer rewards are the result reward items; random rewards come from
                // BattleManager's separate random list.
                for(int i = 0 ; i < BattleManager.GetResultRewardItemNum(); ++i)
                {
                    _BaseItem item = BattleManager.GetResultRewardItem(i);
                    m_LayerRewardItemList.Add(item);
                }

                //Get RandomReward
                for(int i = 0; i < BattleManager.GetRandomRewardItemNum(); ++i)
                {
                    _BaseItem item = BattleManager.GetRandomRewardItem(i);
                    m_RandomRewardItemList.Add(item);
                }
            }
        
            // Lays out both grids, then starts the popup chain: training clear bonus, then first
            // meeting, then the animation.
            SetLayerRewardListInfo();
            SetRandomRewardListInfo();
            CheckTrainingClearBonus();
        }       
        else
        {
            if(!bSetGold)
            {
                // Ruby items go to m_FirstRewardItem instead of the grid. Every other item is
                // shown in the grid.
                int iSkipRubyIdx = 0;
                for (int i = 0; i < BattleManager.GetResultRewardItemNum(); ++i)
                {
                    _BaseItem item = BattleManager.GetResultRewardItem(i);
                    if (item.GetItemType() == EnumDefine.ItemT.Ruby)
                    {
                        m_FirstRewardItem = item;
                    }
                    else
                    {
                        m_RewardItemList.Add(item);
                        ++iSkipRubyIdx;
                    }
                }
            }
            // The grid is laid out before CheckClearBonus opens any popup over it.
            SetRewardListInfo();
            CheckClearBonus(curMode);
        }
    }

    /// <summary>
    /// Shows the first-meeting popup when any entry in the first-meeting ruby counts is nonzero,
    /// and hands it StartResultAni to call later. Otherwise the animation starts at once. All
    /// counts zero, or an empty array, means no popup.
    /// </summary>
    void CheckFirstMeeting()
    {
        int[] iaFirstMeetingAccountId = BattleManager.GetFirstMeetingAccountId();
        int[] iaRubyCnt = BattleManager.GetFirstMeetingRubyCnt();

        bool bReward = false;
        for (int i = 0; i < iaRubyCnt.Length; ++i)
		{
			if (iaRubyCnt[i] != 0)
            {
                bReward = true;
                break;
            }				
        }

        if (bReward)
        {
            GameObject GameScene = GameObject.Find("_GameScene");
            if (GameScene != null)
            {
                GameScene.GetComponent<GameScene>().GetPopUpFirstMeeting().SetActive(true);
                // The popup receives StartResultAni as its callback, so the animation only starts
                // once that popup calls it.
                GameScene.GetComponent<GameScene>().GetPopUpFirstMeeting().GetComponent<FirstMeetingUI>().SetFunc(StartResultAni);
            }
                
        }
        else
        {
            StartResultAni();
        }
    }

    /// <summary>
    /// Sets the training bonus flags from the first-clear and max-rank reward counts. If either is
    /// set, it opens the training bonus popup with CheckFirstMeeting as its callback; otherwise it
    /// goes straight to CheckFirstMeeting.
    /// </summary>
    void CheckTrainingClearBonus()
    {
        if (BattleManager.GetFirstRewardItemNum() != 0)
        {
            m_bGetFirstClearReward = true;
        }
        if (BattleManager.GetMaxRankRewardItemNum() != 0)
        {
            m_bGetMaxRankClearReward = true;
        }
        
        if (m_bGetFirstClearReward || m_bGetMaxRankClearReward)
        {
            m_TrainingClearBonus.gameObject.SetActive(true);
            m_TrainingClearBonus.SetPopup(CheckFirstMeeting);
        }
        else
        {
            CheckFirstMeeting();
        }
    }

    /// <summary>
    /// Chooses the bonus popup variant. A max-rank reward together with a first clear gives
    /// MAXRankFirstClear, a max-rank reward alone gives MAXRankClear, and a first clear alone gives
    /// FirstClear. With neither, the popup is hidden and the chain moves on. For example, SS ruby
    /// count 50 with no Ruby reward item gives MAXRankClear with firstClearRuby 0.
    /// </summary>
    void CheckClearBonus(EnumDefine.GameModeT modeT)
    {
        if (BattleManager.GetSSRankRubyRewardNum() != 0)
        {
            m_bGetMaxRankClearReward = true;
        }
        
        int firstClearRuby = 0;
        if (m_FirstRewardItem != null)
        {
            m_bGetFirstClearReward = true;
            // The first-clear ruby amount comes from the Ruby item taken out in SetResultInfo. It
            // stays 0 when there was none.
            firstClearRuby = m_FirstRewardItem.GetAmount();
        }

        if (m_bGetMaxRankClearReward)
        {
            m_ClearBonus.gameObject.SetActive(true);
            if (m_bGetFirstClearReward)
            {
                m_ClearBonus.SetPopup(ClearBonusUI.BonusT.MAXRankFirstClear, BattleManager.GetSSRankRubyRewardNum(), firstClearRuby, CheckFirstMeeting);
            }
            else
            {
                 m_ClearBonus.SetPopup(ClearBonusUI.BonusT.MAXRankClear, BattleManager.GetSSRankRubyRewardNum(), firstClearRuby, CheckFirstMeeting);
            }
            
        }
        else
        {
            if (m_bGetFirstClearReward)
            {
                m_ClearBonus.gameObject.SetActive(true);
                m_ClearBonus.SetPopup(ClearBonusUI.BonusT.FirstClear, BattleManager.GetSSRankRubyRewardNum(), firstClearRuby, CheckFirstMeeting);
            }
            else
            {
                m_ClearBonus.gameObject.SetActive(false);
                CheckFirstMeeting();
            }
        }

        // Runs after the popup choice, so activeSelf reflects the branch taken above. When no
        // popup is shown, BonusCheck is not called.
        GameObject AutoRetry = GameObject.Find("_AutoRetryMacro");
        if (AutoRetry != null && AutoRetryMacro.Instance.IsRunning())
        {
            if (m_ClearBonus.gameObject.activeSelf)
            {
                AutoRetryMacro.Instance.BonusCheck(m_ClearBonus.gameObject);
            }   
        }
    }

    /// <summary>
    /// If a Tapjoy placement has been reserved, it is created and the reservation is cleared so it
    /// fires only once. The result animation coroutine then starts.
    /// </summary>
    void StartResultAni()
    {
        string resultPlacement = TapjoyHelper.GetReservePlacement();
        if (resultPlacement != string.Empty)
        {
            TapjoyHelper.CreatePlacement(resultPlacement);
            TapjoyHelper.SetReservePlacement(string.Empty);
        }

        StartCoroutine(ResultAni_Start());
    }

    /// <summary>
    /// Timeline: the rank label and player info start at 0 s, the rank mark and shake at 0.5 s,
    /// play time at 1.0 s, gold at 1.2 s and experience at 1.4 s. The count-up starts at 1.8 s and
    /// lasts about a second. The reward label follows 0.5 s after the count-up, and the bottom
    /// section 1.0 s after that. The clips are played through the legacy Animation component.
    /// </summary>
    private IEnumerator ResultAni_Start()
    {
        m_LabelRankN.animation.Play("Ani_UI_Result_Rank");

        m_ExpObj.animation.Play("Ani_UI_Result_PlayerInfo");

        yield return new WaitForSeconds(0.5f);

        m_SprRankMark.transform.localPosition = m_RankMarkPos;
        m_SprRankMark.animation.Play("Ani_UI_Result_RankValue");
        m_ResultViewObj.animation.Play("Ani_UI_Result_Shake");

        yield return new WaitForSeconds(0.5f);

        m_LabelPlayTimeN.animation.Play("Ani_UI_Result_PlayTime");

        yield return new WaitForSeconds(0.2f);

        m_GainGoldN1.animation.Play("Ani_UI_Result_gold");

        yield return new WaitForSeconds(0.2f);

        m_GainExpN.animation.Play("Ani_UI_Result_Exp");

        yield return new WaitForSeconds(0.4f);

        // Waits for the whole count-up to finish before continuing.
        yield return StartCoroutine(ResultAni_GoldExp());

        yield return new WaitForSeconds(0.5f);

        m_LabelRewardN.animation.Play("Ani_UI_Result_Reward");

        yield return new WaitForSeconds(1.0f);

        m_BotomDescObj.SetActive(true);

        EnumDefine.GameRoomT roomType = PlayerDataManager.GetGameRoomT();
        EnumDefine.GameModeT gameMode = PlayerDataManager.GetGameModeT();


        // A party room gets no buttons. Exit is turned on and, after any content-open effects,
        // PushResultClickBtn is called automatically.
        if(roomType == EnumDefine.GameRoomT.PARTY)
        {
            m_bEnableExit = true;
            UIHelper.SetContent(m_LabelBottomDesc, 437);
            bool bShowContentsOpen = false;
            // Content-open effects only play on a first clear in normal mode of a stage that no
            // other character has cleared. Each branch checks one specific stage id, so at most
            // one of them runs.
            if (m_bFirstClear && !CommonHelper.IsClearStageOtherCharacters(PlayerDataManager.GetStageID()) && gameMode == EnumDefine.GameModeT.NORMAL)
            {
                if (PlayerDataManager.GetStageID() == 8)
                {
                    bShowContentsOpen = true;
                    FxManager.PlayCotentsOpenEff(25000);
                    // The wait lets the effect play before the automatic exit. Stages 15 and 30
                    // chain two effects and wait 7 s in total; the others wait 4 s.
                    yield return new WaitForSeconds(4.0f);
                    PushResultClickBtn();
                }
                if (PlayerDataManager.GetStageID() == 15)
                {
                    bShowContentsOpen = true;
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(3.0f);
                    FxManager.PlayCotentsOpenEff(25002);
                    yield return new WaitForSeconds(4.0f);
                    PushResultClickBtn();
                }
                if (PlayerDataManager.GetStageID() == 30)
                {
                    bShowContentsOpen = true;
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(3.0f);
                    FxManager.PlayCotentsOpenEff(25003);
                    yield return new WaitForSeconds(4.0f);
                    PushResultClickBtn();
                }
                if (PlayerDataManager.GetStageID() == 45)
                {
                    bShowContentsOpen = true;
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(4.0f);
                    PushResultClickBtn();
                }
                if (PlayerDataManager.GetStageID() == 60)
                {
                    bShowContentsOpen = true;
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(4.0f);
                    PushResultClickBtn();
                }
                if (PlayerDataManager.GetStageID() == 200)
                {
                    bShowContentsOpen = true;
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(4.0f);
                    PushResultClickBtn();
                }
            }

            // Without an effect, the automatic exit happens after a fixed 3 s.
            if(bShowContentsOpen == false)
            {
                yield return new WaitForSeconds(3.0f);
                PushResultClickBtn();
            }
        }
        else
        {            
            // Outside a party room, the bottom description is replaced by the retry, next and exit
            // buttons, and exit stays disabled for PushResultClickBtn.
            ExTutorialManager.OnBattleResult();

            m_BotomDescObj.SetActive(false);
            m_BtnGroupObj.SetActive(true);

            yield return new WaitForSeconds(0.02f);

            //chapter 1 ex.tuto
            if (PlayerDataManager.GetStageID() == 5 && gameMode == EnumDefine.GameModeT.NORMAL && ExTutorialManager.IsClearSubWeaponTutorial() == false)
            {
                ModeLockUI ui = m_RetryBtn.GetComponentInChildren<ModeLockUI>();
                if (ui != null)
                {
                    ui.SetLockMode(true);
                }
                ui = m_NextStageBtn.GetComponentInChildren<ModeLockUI>();
                if (ui != null)
                {
                    ui.SetLockMode(true);
                }
            }

            // Same effects as in the party path, but with no automatic exit afterwards; the
            // buttons stay up.
            if (m_bFirstClear && !CommonHelper.IsClearStageOtherCharacters(PlayerDataManager.GetStageID()) && gameMode == EnumDefine.GameModeT.NORMAL)
            {
                if(PlayerDataManager.GetStageID() == 8)
                {
                    FxManager.PlayCotentsOpenEff(25000);
                }
                if(PlayerDataManager.GetStageID() == 15)
                {
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(3.0f);
                    FxManager.PlayCotentsOpenEff(25002);
                }
                if(PlayerDataManager.GetStageID() == 30)
                {
                    FxManager.PlayCotentsOpenEff(25001);
                    yield return new WaitForSeconds(3.0f);
                    FxManager.PlayCotentsOpenEff(25003);
                }
                if(PlayerDataManager.GetStageID() == 45)
                {
                    FxManager.PlayCotentsOpenEff(25001);
                }
                if(PlayerDataManager.GetStageID() == 60)
                {
                    FxManager.PlayCotentsOpenEff(25001);
                }
                if(PlayerDataManager.GetStageID() == 200)
                {
                    FxManager.PlayCotentsOpenEff(25001);
                }
            }
        }

        //next btn state
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

        // Normal mode disables Next on the last stage. Otherwise Next is enabled only when the
        // next stage's data exists, its chapter is not limited, and its OpenStageID has been
        // cleared by the active job.
        if(gameMode == EnumDefine.GameModeT.NORMAL)
        {
            if(PlayerDataManager.GetStageID() == GeneralDefine.m_LastStageId)
            {
                m_NextStageBtn.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                bool bEnableNextState = true;
                StageData nextStageData = FileManager.findStageDataFromId(CommonHelper.GetNextStageID(PlayerDataManager.GetStageID()));
                if(nextStageData == null)
                {
                    bEnableNextState = false;
                }
                else
                {
                    if(CommonHelper.IsLimitOpenChatper(nextStageData.Chapter))
                    {
                        bEnableNextState = false;
                    }
                    else
                    {
                        bool bClearOpenStageID = CommonHelper.IsClearStage(nextStageData.OpenStageID, PlayerDataManager.GetActiveJobT());
                        if(!bClearOpenStageID)
                        {
                            bEnableNextState = false;
                        }
                    }
                }
                m_NextStageBtn.GetComponent<UIButton>().isEnabled = bEnableNextState;
            }
        }
        else if(gameMode == EnumDefine.GameModeT.ADVENT)
        {
            // Advent, raid and daily modes only ever disable Next, when the next difficulty would
            // reach the cap. For example, with a cap of 5 and Diff 4, 4 + 1 >= 5 disables it.
            // Otherwise the button keeps its prefab state.
            AdventData NextStagedata = FileManager.findAdventDataFromId(PlayerDataManager.GetStageID());
            if(NextStagedata.Diff + 1 >= GeneralDefine.m_SpecialDungeonMaxLevel)
            {
                m_NextStageBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else if(gameMode == EnumDefine.GameModeT.RAID)
        {
            RaidData NextStagedata = FileManager.findRaidDataFromId(PlayerDataManager.GetStageID());
            if(NextStagedata.Diff + 1 >= GeneralDefine.m_SpecialDungeonMaxLevel)
            {
                m_NextStageBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else if(gameMode == EnumDefine.GameModeT.DAILY)
        {
            DailyDungeonData NextStagedata = FileManager.findDailyDungeonDataFromId(PlayerDataManager.GetStageID());
            if(NextStagedata.Diff + 1 >= GeneralDefine.m_SpecialDungeonMaxLevel)
            {
                m_NextStageBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else if(gameMode == EnumDefine.GameModeT.TRAINING)
        {
            TrainingTowerStageData Stagedata = FileManager.findTrainingTowerStageDataFromId(PlayerDataManager.GetStageID());
            // Training disables Next when this layer's id equals the tower's maximum layer.
            if (Stagedata.ID == FileManager.GetTrainingTowerMaxLayer())
            {
                m_NextStageBtn.GetComponent<UIButton>().isEnabled = false;
            }
        }

        // While the auto-retry macro runs, it is messaged once the result screen has settled. In a
        // party room this happens after PushResultClickBtn has already been called.
        GameObject AutoRetry = GameObject.Find("_AutoRetryMacro");
        if (AutoRetry != null && AutoRetryMacro.Instance.IsRunning())
        {
            AutoRetry.SendMessage("ClearStageToWaitRoom");
        }
    }

    /// <summary>
    /// Real position of the rank mark, saved in Awake and restored in ResultAni_Start.
    /// </summary>
    Vector3 m_RankMarkPos;
    /// <summary>
    /// Counts gold and experience up over about one second using the ease-out curve sin(t·π/2);
    /// hero and part levels and gauges follow the same curve. For example, at t = 0.5 the factor is
    /// about 0.707, so a gold total of 1000 shows 707. The loop yields one frame per step and ends
    /// after drawing the exact totals.
    /// </summary>
    private IEnumerator ResultAni_GoldExp()
    {
        EnumDefine.JobT eJobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(eJobT);
        // The totals already include the bonus percentages; BattleManager applies them.
        int iGainGold = (int)BattleManager.GetGoldInBattleApplyAddPercent();//필부 골드 계산 여기서 입니다.
        int iGainExp = (int)BattleManager.GetExpInBattleApplyAddPercent();

        // A local copy of the level that HeroLevelUpCheck advances by ref as the animated
        // experience crosses thresholds. The stored hero data is not changed.
        int heroLv = heroInfo.m_Lv;

        int[] aPartsLv = null;
        ulong[] aPartsGainExp = null;

        // For each displayed part, records its starting level and the experience it gains. The
        // gain is the battle's result experience for the matching equip slot minus the part's
        // current accumulated experience.
        if (GeneralDefine.m_bShowPartsLvUpInResultUI == true)
        {
            aPartsLv = new int[m_Parts.Length];
            aPartsGainExp = new ulong[m_Parts.Length];
            for (int i = 0; i < m_Parts.Length; ++i)
            {
                _BaseItem partsItem = m_Parts[i].GetBaseItem();

                if (partsItem != null)
                {
                    EnumDefine.ChEquipT equipT = EnumDefine.ChEquipT.None;
                    // Finds the equip slot by matching the part's uid against the hero's nine
                    // equip entries. With no match, the slot stays None.
                    for (int j = 0; j < 9; ++j)
                    {
                        if (partsItem.GetUid() == heroInfo.m_Equip[j])
                        {
                            equipT = (EnumDefine.ChEquipT)j;
                            break;
                        }
                    }
                    aPartsLv[i] = partsItem.GetLevel();
                    aPartsGainExp[i] = BattleManager.GetResultPartsExp(equipT) - partsItem.GetAcumExp();
                }
            }
        }

        float fAcumTime = 0f;
        bool bCheckLevelUp = false;
        while (true)
        {
            // fAcumTime is clamped to exactly 1 on the last step, so the final frame shows the
            // full totals before the break.
            if (fAcumTime < 1f)
            {
                fAcumTime += Time.deltaTime;

                bool bEndTime = false;
                if (fAcumTime >= 1f)
                {
                    fAcumTime = 1f;
                    bEndTime = true;
                }

                float fRadian = Mathf.Sin(fAcumTime * Mathf.PI / 2f);

                int tempGold = (int)((float)iGainGold * fRadian);
                int tempValue = (int)((float)iGainExp * fRadian);

                m_LabelGoldValue.text = tempGold.ToString();
                m_LabelExpValue.text = tempValue.ToString();

                // Level and gauge are computed from the stored experience plus the animated share,
                // not from the full gain.
                bool bLevelUp = CommonHelper.HeroLevelUpCheck(ref heroLv, heroInfo.m_Exp + (ulong)tempValue);
                float fGageValue = CommonHelper.GetValueForLvUpHero(heroLv, heroInfo.m_Exp + (ulong)tempValue);

                if(bLevelUp == true)
                {
                    bCheckLevelUp = true;                    
                }

                // Once any level-up happens, the base gauge stays at zero, so only the add bar
                // shows progress within the new level.
                if (bCheckLevelUp == true)
                {
                    m_SliderExpGage.value = 0f;                    
                }

                m_SliderAddExp.fillAmount = fGageValue;                

                fGageValue *= 100f;
                int iGageValue = (int)fGageValue;                
                m_LabelExpP.text = iGageValue.ToString();
                m_LabelCurLevel.text = heroLv.ToString();

                if (GeneralDefine.m_bShowPartsLvUpInResultUI == true)
                {
                    for (int i = 0; i < m_Parts.Length; ++i)
                    {
                        _BaseItem partsItem = m_Parts[i].GetBaseItem();

                        if (partsItem != null)
                        {
                            // Part experience uses the same curve factor, so the parts finish
                            // together with the hero.
                            tempValue = (int)(aPartsGainExp[i] * fRadian);

                            bool bPartsLevelUp = CommonHelper.PartsLevelUpCheck(partsItem.GetPartsType(), partsItem.GetGrade(), ref aPartsLv[i], partsItem.GetAcumExp() + (ulong)tempValue, partsItem.GetMaxLevel());
                            fGageValue = CommonHelper.GetValueForLvUpParts(partsItem.GetPartsType(), partsItem.GetGrade(), aPartsLv[i], partsItem.GetAcumExp() + (ulong)tempValue, partsItem.GetMaxLevel());

                            m_Parts[i].SetLevel(aPartsLv[i]);
                            m_Parts[i].SetSlider(fGageValue);
                        }
                        else
                        {
                            // Empty slots are drawn with a zero gauge on every frame.
                            m_Parts[i].SetSlider(0);
                        }
                    }
                }

                if (bEndTime == true)
                {
                    break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Sets up a single-player retry in player data and loads the game scene. The clear type is
    /// read before the job switch and written back after it. The room type is SINGLE when the
    /// network is on and Min when it is off.
    /// </summary>
    public void RecvGameRetrySingle(int stageId, EnumDefine.JobT jobT)
    {

        EnumDefine.StageClearT preStageClearT = PlayerDataManager.GetStageClearT();

        PlayerDataManager.SetActiveJobT(jobT);
        PlayerDataManager.SetStageClearT(preStageClearT);
        PlayerDataManager.SetStageID(stageId);
        PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.Min);
        
        if (NetworkHelper.bNetworkOnOff)
        {
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
        }
        else
        {
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
        }
        ResetScene.LoadLevel("04_GameScene", true);
    }

    /// <summary>
    /// A local test retries directly. Otherwise it builds the skill slot string, one id followed by
    /// ";" per slot, with -1 for any skill missing from the job's skill tree (for example
    /// "101;-1;205;"). It then sends a game-start request and clears the player's sub-class job
    /// list.
    /// </summary>
    void GoQuickStart(int stageId)
    {
        if (DebugForTestUI.IsLocalTest())
        {
	        RecvGameRetrySingle(stageId, PlayerDataManager.GetActiveJobT());
        }
        else
        {
            EnumDefine.JobT allyJobT = PlayerDataManager.GetActiveJobT();
            // Reuses the shared StringBuilder, so its length is reset before appending.
            GeneralDefine.m_SB.Length = 0;
            for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
            {
                PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo(allyJobT, i);
                int skillId = skillInfo.m_Id;
                if (FileManager.findSkillTreeJobFromId(allyJobT, skillId) == null)
                {
                    skillId = -1;
                }
		
		        GeneralDefine.m_SB.Append(skillId.ToString());
		        GeneralDefine.m_SB.Append(";");
            }

	        List<int> listSkillLv = new List<int>();
	        listSkillLv.Clear();
            
            List <int> listSubClassJob = new List<int>();
            listSubClassJob = PlayerDataManager.GetSubClassJob();
            HttpSendHelper.Instance.SendMsg_GameStart(allyJobT, stageId, GeneralDefine.m_SB.ToString(), ref listSkillLv,
            listSubClassJob, 0, false);
            listSubClassJob.Clear();
            listSubClassJob = null;
            PlayerDataManager.ClearSubClassJob();

            listSkillLv.Clear();
            listSkillLv = null;
        }
    }

    public void CancelQuickStart()
    {
    }
    
    public void DoRetry()
    {
	    // Requests the same stage again.
	    GoQuickStart(PlayerDataManager.GetStageID());
    }

    public void DoNextStage()
    {
	    // Requests stage id + 1 directly; it does not go through CommonHelper.GetNextStageID.
	    GoQuickStart(PlayerDataManager.GetStageID() + 1);
    }

    /// <summary>
    /// Does nothing until m_bEnableExit is set, which happens only in the party-room path.
    /// </summary>
    public void PushResultClickBtn()
    {
        if(m_bEnableExit)
        {
            GameObject GameScene = GameObject.Find("_GameScene");
            GameScene.SendMessage("GoLobbyScene");
        }
    }

    /// <summary>
    /// Does not start a battle itself. It reserves the current stage and clear type for the stage
    /// selection screen, then leaves for town in training or for the lobby otherwise.
    /// </summary>
    public void PushRetryBtn()
    {
        SelectStageExUI.SetReserveSelectStageId(PlayerDataManager.GetStageID());
        SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
        GameObject GameScene = GameObject.Find("_GameScene");
        if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TRAINING)
        {
            GameScene.SendMessage("GoTownScene");
            return;
        }
        GameScene.SendMessage("GoLobbyScene");
    }

    /// <summary>
    /// Works out the next stage for the current clear type and reserves it for the stage selection
    /// screen before leaving. Normal and time-attack use CommonHelper.GetNextStageID. Advent,
    /// MISSION_Max (through raid data) and daily look up difficulty + 1 in the same chapter.
    /// Training reserves layer id + 1. Other clear types go to the lobby without a reservation.
    /// </summary>
    public void PushNextBtn()
    {
        GameObject GameScene = GameObject.Find("_GameScene");
        if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.NORMAL)
        {
            SelectStageExUI.SetReserveSelectStageId(CommonHelper.GetNextStageID(PlayerDataManager.GetStageID()));
            SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
        }
        else if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TIMEATTACK)
        {
            SelectStageExUI.SetReserveSelectStageId(CommonHelper.GetNextStageID(PlayerDataManager.GetStageID()));
            SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
        }
        else if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.ADVENT)
        {
            AdventData stageData = FileManager.findAdventDataFromId(PlayerDataManager.GetStageID());
            AdventData nextStageData = FileManager.findAdventData(stageData.Diff + 1, stageData.Chapter);
            SelectStageExUI.SetReserveSelectStageId(nextStageData.ID);
            SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
        }
        else if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.MISSION_Max)
        {
            RaidData stageData = FileManager.findRaidDataFromId(PlayerDataManager.GetStageID());
            RaidData nextStageData = FileManager.findRaidData(stageData.Diff + 1, stageData.Chapter);
            SelectStageExUI.SetReserveSelectStageId(nextStageData.ID);
            SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
        }
        else if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.DAILY)
        {
            DailyDungeonData stageData = FileManager.findDailyDungeonDataFromId(PlayerDataManager.GetStageID());
            DailyDungeonData nextStageData = FileManager.findDailyDungeonData(stageData.Diff + 1, stageData.Chapter);
            SelectStageExUI.SetReserveSelectStageId(nextStageData.ID);
            SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
        }
        else if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TRAINING)
        {
            // Training returns early so only the town message is sent, not the lobby one.
            GameScene.SendMessage("GoTownScene");
            TrainingTowerStageData nextStageData = FileManager.findTrainingTowerStageDataFromId(PlayerDataManager.GetStageID()+1);
            SelectStageExUI.SetReserveSelectStageId(nextStageData.ID);
            SelectStageExUI.SetReserveStageClearT(PlayerDataManager.GetStageClearT());
            return;
		}
        GameScene.SendMessage("GoLobbyScene");
    }

    /// <summary>
    /// Training leaves for town; every other clear type goes to the lobby.
    /// </summary>
    public void PushExitBtn()
    {
        GameObject GameScene = GameObject.Find("_GameScene");
        if (PlayerDataManager.GetStageClearT() == EnumDefine.StageClearT.TRAINING)
        {
            GameScene.SendMessage("GoTownScene");
            return;
        }
        GameScene.SendMessage("GoLobbyScene");
    }

    /// <summary>
    /// Sizes the grid to the list with UIHelper.MakeGridNum and binds each child, in order, to one
    /// reward item in reward display mode. It then repositions the grid and springs the scroll view
    /// back to its origin. A missing grid object skips everything.
    /// </summary>
    private void SetRewardListInfo()
    {

        if (m_RewardGridObj == null)
        {
            return;
        }

        UIHelper.MakeGridNum(m_RewardGridObj, m_RewardItemList.Count, m_InvenItem);

        int idx = 0;
        for (int i = 0; i < m_RewardItemList.Count; ++i)
        {
            GameObject obj = m_RewardGridObj.transform.GetChild(idx++).gameObject;
            obj.SetActive(true);
            // Scale is reset to 1 on each child before binding.
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            InvenItem_UnitUI invenItemInfo = obj.GetComponent<InvenItem_UnitUI>();
            invenItemInfo.SetDspT(EnumDefine.InvenUnitDspT.Reward);
            invenItemInfo.SetInfo(m_RewardItemList[i]);
        }

        m_RewardGridObj.GetComponent<UIGrid>().Reposition();
        // Springs the scroll view to the zero position with strength 8, so the list opens at its
        // start.
        SpringPanel.Begin(m_RewardScrollView.gameObject, Vector3.zero, 8.0f);
    }

    /// <summary>
    /// Same layout steps as SetRewardListInfo, for the training layer rewards.
    /// </summary>
    private void SetLayerRewardListInfo()
    {
        if (m_LayerRewardGridObj == null)
        {
            return;
        }

        UIHelper.MakeGridNum(m_LayerRewardGridObj, m_LayerRewardItemList.Count, m_InvenItem);

        int idx = 0;
        for (int i = 0; i < m_LayerRewardItemList.Count; ++i)
        {
            GameObject obj = m_LayerRewardGridObj.transform.GetChild(idx++).gameObject;
            obj.SetActive(true);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            InvenItem_UnitUI invenItemInfo = obj.GetComponent<InvenItem_UnitUI>();
            invenItemInfo.SetDspT(EnumDefine.InvenUnitDspT.Reward);
            invenItemInfo.SetInfo(m_LayerRewardItemList[i]);
        }

        m_LayerRewardGridObj.GetComponent<UIGrid>().Reposition();
        SpringPanel.Begin(m_LayerRewardScrollView.gameObject, Vector3.zero, 8.0f);
    }

    /// <summary>
    /// Same layout steps as SetRewardListInfo, for the training random rewards.
    /// </summary>
    private void SetRandomRewardListInfo()
    {
        if (m_RandomRewardGridObj == null)
        {
            return;
        }

        UIHelper.MakeGridNum(m_RandomRewardGridObj, m_RandomRewardItemList.Count, m_InvenItem);

        int idx = 0;
        for (int i = 0; i < m_RandomRewardItemList.Count; ++i)
        {
            GameObject obj = m_RandomRewardGridObj.transform.GetChild(idx++).gameObject;
            obj.SetActive(true);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            InvenItem_UnitUI invenItemInfo = obj.GetComponent<InvenItem_UnitUI>();
            invenItemInfo.SetDspT(EnumDefine.InvenUnitDspT.Reward);
            invenItemInfo.SetInfo(m_RandomRewardItemList[i]);
        }

        m_RandomRewardGridObj.GetComponent<UIGrid>().Reposition();
        SpringPanel.Begin(m_RandomRewardScrollView.gameObject, Vector3.zero, 8.0f);
    }
}
