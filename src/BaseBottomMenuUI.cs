/*
 * Drives the lobby's bottom menu. It fills button captions from text-table IDs, shows the active
 * hero's level, experience, stats, PvP rank and guild, and turns new-item, mission and event marks
 * on or off from player data. Awake clears the labels and sets the guild and arena buttons from
 * GeneralDefine flags, and OnEnable refreshes the marks. Start sets the text, works out the shop
 * and gacha unlock stages and then calls SetInfo, which stays a no-op until Start has set
 * m_bStart. Update then polls every frame to show or hide event buttons and tooltips, and button
 * handlers either act here or forward to the lobby scene object through SendMessage.
 */
using UnityEngine;
using System.Collections;

public class BaseBottomMenuUI : MonoBehaviour
{
    /// <summary>
    /// Caption labels for the menu buttons, down to m_LabelRaid. Awake clears each of them and
    /// Start fills each one from a text-table ID.
    /// </summary>
    public UILabel      m_LabelGuildBtn = null;
    public UILabel      m_LabelShopBtn = null;
    public UILabel      m_LabelSocialBtn = null;
    public UILabel      m_LabelPetBtn = null;
    public UILabel      m_LabelInvenBtn = null;
    public UILabel      m_LabelSkillBtn = null;
    public UILabel      m_LabelMissionBtn = null;
    public UILabel      m_LabelBattleBtn = null;

    public UILabel      m_LabelTownBtn = null;
    public UILabel      m_LabelGachaBtn = null;
    public UILabel      m_LabelAdventEvent = null;

    public UILabel      m_LabelDungeon = null;
    public UILabel      m_LabelSpecialDungeon = null;
    public UILabel      m_LabelArena = null;
    public UILabel      m_LabelRaid = null;


    //=============================================================
    public GameObject   m_CharInfoObjs = null;
    /// <summary>
    /// Profile picture holder. Start shows either this downloaded texture or the job portrait
    /// group, never both, depending on GeneralDefine.m_bUseProfileImg.
    /// </summary>
    public GameObject   m_UITextureProfileObj = null;
    public UITexture    m_UITextureProfile = null;
    public GameObject   m_JobProfileParentObj = null;
    /// <summary>
    /// Indexed by EnumDefine.JobT value. When profile images are off, SetInfo walks indexes 0 up to
    /// JobT.Max, so the array needs at least that many entries.
    /// </summary>
    public GameObject[] m_JobProfileObj = null;
    public UILabel      m_LabelLife = null;
    public UILabel      m_LabelLifeValue = null;
    /// <summary>
    /// The ...ValueEx labels hold only the percentage bonus in parentheses, such as "(150)".
    /// SetStatusInfo empties them when the bonus truncates to zero.
    /// </summary>
    public UILabel      m_LabelLifeValueEx = null;
    public UILabel      m_LabelAttack = null;
    public UILabel      m_LabelAttackValue = null;
    public UILabel      m_LabelAttackValueEx = null;
    public UILabel      m_LabweldaRense = null;
    public UILabel      m_LabweldaRenseValue = null;
    public UILabel      m_LabweldaRenseValueEx = null;
    public UILabel      m_LabelLv = null;
    public UILabel      m_LabelName = null;
    /// <summary>
    /// Filled by SetInfo with the progress value from CommonHelper.GetValueForLvUpHero, while
    /// m_LabelExp shows the same progress as "current/max".
    /// </summary>
    public UISlider     m_SliderExpGage = null;
    public UILabel      m_LabelExp = null;
    public UISprite     m_SprPvpLv = null;
    public UILabel      m_LabelPvpLv = null;
    public UILabel      m_LabelGuildName = null;
    public GuildFriendMark m_GuildMark = null;

    // 이달의 에메랄드.
    public GameObject m_DailyRubyObj      = null;
    /// <summary>
    /// UpdateDailyRuby shows this group only while the SELL_DAILYRUBY season event is on and the
    /// shop unlock stage is cleared. Start hides it early if that stage is not cleared.
    /// </summary>
    public UILabel      m_LabelDailyRuby    = null;

    // 이달의 에메랄드 추가구매.
    public GameObject m_DailyRubyEXObj      = null;
    /// <summary>
    /// Same rules as the daily ruby group above, but driven by the SELL_DAILYRUBYEX event and its
    /// own remaining-day count.
    /// </summary>
    public UILabel      m_LabelDailyRubyEX    = null;
    //========================================================
    public GameObject   m_NewMarkInvenObj   = null;
    /// <summary>
    /// New marks: OnEnable and OnChangeActiveHero set the skill mark, UpdateNewInven the inventory
    /// mark, UpdateNewPet the pet mark and RefreshNewMarkMission the mission mark.
    /// </summary>
    public GameObject   m_NewMarkSkillObj   = null;
    public GameObject   m_NewMarkMissionObj = null;
    public GameObject   m_NewMarkPetObj = null;

    /// <summary>
    /// The main battle button effect and the sub battle buttons are always shown or hidden
    /// together, following m_EnableSubBattleBtn.
    /// </summary>
    public GameObject m_MainBattleBtnEffObj = null;
    public GameObject m_SubBattleBtnObj = null;
    /// <summary>
    /// Whether the sub battle buttons are open. PushBattleBtn flips it, and OnEnable, OnDisable and
    /// Start reset it to false, so the menu always appears with them closed.
    /// </summary>
    bool m_EnableSubBattleBtn = false;

    //==================================================
    public GameObject m_GuildBtnObj = null;

    public UILabel m_LabelEvent100thDay = null;
    /// <summary>
    /// Update shows this button only while the EVENT_100THDAY season event is on.
    /// </summary>
    public GameObject m_Event100thDayBtnObj = null;

    public UILabel      m_LabelCafeEventPage = null;


    /// <summary>
    /// Start hides this tooltip when the gacha unlock stage is not cleared. Update shows it once
    /// roulette count is above zero and that stage is cleared, and hides it when the count is zero.
    /// </summary>
    public GameObject m_FreeRouletteToolTipObj = null;
    public UILabel      m_LabelFreeRouletteToolTip = null;


    //==================================================
    public GameObject m_TownBtnObj = null;
    public GameObject m_EventCafeBtnObj = null;
    public GameObject m_ArenaBtnObj = null;


    /// <summary>
    /// CheckShopPackageEvent controls this tooltip and the package buttons every frame. Start hides
    /// them all first.
    /// </summary>
    public GameObject m_ShopPackageEventToolTipObj = null;
    public UILabel      m_LabelShopPackageEventToolTip = null;
    /// <summary>
    /// Each entry is expected to carry a ShopPackageBtnInfo component and to handle a "RefreshText"
    /// message, which CheckShopPackageEvent sends when a button is turned on.
    /// </summary>
    public GameObject[] m_ShopPackageBtns = null;
    public UILabel[]    m_ShopPackageBtnLabels = null;


    /// <summary>
    /// CheckGuildPVPEntryRegistTooltip shows the register tooltip and CheckGuildPVPEntryReady shows
    /// the attend group, each only for a joined guild in the matching GVG step.
    /// </summary>
    public GameObject m_GuildEntryRegistToolTipObj = null;
    public UILabel      m_LabelGuildEntryRegistToolTip = null;
    public GameObject m_GuildEntryAttendObj = null;
    public UILabel      m_LabelGuildEntryAttendName = null;
    public UILabel      m_LabelGuildEntryAttendToolTip = null;


    //==================================================
    // new 아이콘
    //==================================================
    public GameObject m_NewIconInGachaBtnObj = null;
    /// <summary>
    /// The new and chance-up icons on the gacha and shop buttons are set once in Start from
    /// GeneralDefine flags and are not polled afterwards.
    /// </summary>
    public GameObject m_ChanceUpIconInGachaBtnObj = null;
    public GameObject m_NewIconInShopBtnObj = null;
    public GameObject m_ChanceUpIconInShopBtnObj = null;


    public GameObject m_TestPetBtnObj = null;

    public GameObject m_NewIconInEventCafeObj = null;


    public GameObject m_DailyGiftPackObj = null;
    public UILabel      m_LabelDailyGiftPack = null;


    // Battle Control.
    public      UILabel     m_LabelChallengeModeTooltip     = null;
    /// <summary>
    /// Update shows this tooltip only while the EVENT_CHALLENGEMODE_01 season event is on.
    /// </summary>
    public      GameObject  m_ChallengeModeTooltipObj       = null;

    #region ...Senario View & Control...
    private float m_RotYInDragStart = 0;
    private float m_DrgOffsetX = 0;
    private float m_DrgTime = 0;
    private float m_MousePosXForCharRot = 0;
    private bool  m_DrgMoveStart = false;
    #endregion


    /// <summary>
    /// Set at the end of the label setup in Start. SetInfo checks it so that the OnEnable call,
    /// which Unity runs before Start on the first activation, does nothing.
    /// </summary>
    bool m_bStart = false;

    static int      m_PvPPrivateBetaMarkFlag    = 0;


    /// <summary>
    /// Stage IDs one below each mode's Open_StageID, set in Start. Clearing the stage with this ID
    /// counts as having unlocked the shop or gacha.
    /// </summary>
    int m_ShopStageID = 0;
    int m_GachaStageID = 0;


    /// <summary>
    /// Stores the flag in a static field, so the value is shared by every instance of this menu and
    /// can be set before one exists.
    /// </summary>
    public static void SetPvPPrivateBetaMarkFlag(int flag)
    {
        m_PvPPrivateBetaMarkFlag = flag;
    }

    /// <summary>
    /// Clears every label before Start writes text into it. It also sets the guild and arena button
    /// visibility once from GeneralDefine flags, which are not checked again later.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelGuildBtn);
        UIHelper.ResetUILabelContent(m_LabelShopBtn);
        UIHelper.ResetUILabelContent(m_LabelSocialBtn);
        UIHelper.ResetUILabelContent(m_LabelPetBtn);
        UIHelper.ResetUILabelContent(m_LabelInvenBtn);
        UIHelper.ResetUILabelContent(m_LabelSkillBtn);
        UIHelper.ResetUILabelContent(m_LabelMissionBtn);
        UIHelper.ResetUILabelContent(m_LabelBattleBtn);
        UIHelper.ResetUILabelContent(m_LabelTownBtn);
        UIHelper.ResetUILabelContent(m_LabelGachaBtn);
        UIHelper.ResetUILabelContent(m_LabelAdventEvent);
        UIHelper.ResetUILabelContent(m_LabelDungeon);
        UIHelper.ResetUILabelContent(m_LabelSpecialDungeon);
        UIHelper.ResetUILabelContent(m_LabelArena);
        UIHelper.ResetUILabelContent(m_LabelRaid);

        UIHelper.ResetUILabelContent(m_LabelLife);
        UIHelper.ResetUILabelContent(m_LabelLifeValue);
        UIHelper.ResetUILabelContent(m_LabelLifeValueEx);
        UIHelper.ResetUILabelContent(m_LabelAttack);
        UIHelper.ResetUILabelContent(m_LabelAttackValue);
        UIHelper.ResetUILabelContent(m_LabelAttackValueEx);
        UIHelper.ResetUILabelContent(m_LabweldaRense);
        UIHelper.ResetUILabelContent(m_LabweldaRenseValue);
        UIHelper.ResetUILabelContent(m_LabweldaRenseValueEx);

        UIHelper.ResetUILabelContent(m_LabelLv);
        UIHelper.ResetUILabelContent(m_LabelName);
        UIHelper.ResetUILabelContent(m_LabelExp);
        UIHelper.ResetUILabelContent(m_LabelPvpLv);
        UIHelper.ResetUILabelContent(m_LabelGuildName);

        UIHelper.ResetUILabelContent(m_LabelDailyRuby);
        UIHelper.ResetUILabelContent(m_LabelDailyRubyEX);
        UIHelper.ResetUILabelContent(m_LabelDailyGiftPack);

        UIHelper.ResetUILabelContent(m_LabelEvent100thDay);
        UIHelper.ResetUILabelContent(m_LabelCafeEventPage);
        UIHelper.ResetUILabelContent(m_LabelFreeRouletteToolTip);

        UIHelper.ResetUILabelContent(m_LabelShopPackageEventToolTip);

        UIHelper.ResetUILabelContent(m_LabelGuildEntryRegistToolTip);
        UIHelper.ResetUILabelContent(m_LabelGuildEntryAttendName);
        UIHelper.ResetUILabelContent(m_LabelGuildEntryAttendToolTip);

        // m_ShopPackageBtnLabels must be assigned in the inspector, since a null array throws here
        // and stops the rest of Awake.
        for (int i=0; i<m_ShopPackageBtnLabels.Length; ++i)
        {
            UIHelper.ResetUILabelContent(m_ShopPackageBtnLabels[i]);
        }

        // Add Battle Control
        UIHelper.ResetUILabelContent(m_LabelChallengeModeTooltip);


        // The guild button follows GeneralDefine.m_bShowLobbyGuildBtn, so the button stays hidden
        // whenever that flag is false.
        if (GeneralDefine.m_bShowLobbyGuildBtn)
        {
            m_GuildBtnObj.SetActive(true);
        }
        else
        {
            m_GuildBtnObj.SetActive(false);
        }

        if (GeneralDefine.m_bShowLobbyPvPBtn)
        {
            m_ArenaBtnObj.SetActive(true);
        }
        else
        {
            m_ArenaBtnObj.SetActive(false);
        }

    }

    /// <summary>
    /// Drops the references to the scene objects when the component is destroyed. The loops require
    /// m_JobProfileObj, m_ShopPackageBtns and m_ShopPackageBtnLabels to be non-null.
    /// </summary>
    void OnDestroy()
    {
        m_LabelGuildBtn = null;
        m_LabelShopBtn = null;
        m_LabelSocialBtn = null;
        m_LabelPetBtn = null;
        m_LabelInvenBtn = null;
        m_LabelSkillBtn = null;
        m_LabelMissionBtn = null;
        m_LabelBattleBtn = null;
        m_LabelTownBtn = null;
        m_LabelGachaBtn = null;
        m_LabelAdventEvent = null;
        m_LabelDungeon = null;
        m_LabelSpecialDungeon = null;
        m_LabelArena = null;
        m_LabelRaid = null;

        m_CharInfoObjs = null;
        m_UITextureProfileObj = null;
        m_UITextureProfile = null;
        m_JobProfileParentObj = null;
        // Clears each job portrait slot before releasing the array itself.
        for (int i=0; i<m_JobProfileObj.Length; ++i)
        {
            m_JobProfileObj[i] = null;
        }
        m_JobProfileObj = null;
        m_LabelLife = null;
        m_LabelLifeValue = null;
        m_LabelLifeValueEx = null;
        m_LabelAttack = null;
        m_LabelAttackValue = null;
        m_LabelAttackValueEx = null;
        m_LabweldaRense = null;
        m_LabweldaRenseValue = null;
        m_LabweldaRenseValueEx = null;
        m_LabelLv = null;
        m_LabelName = null;
        m_SliderExpGage = null;
        m_LabelExp = null;
        m_SprPvpLv = null;
        m_LabelPvpLv = null;
        m_DailyRubyObj = null;
        m_LabelDailyRuby = null;
        m_DailyRubyEXObj = null;
        m_LabelDailyRubyEX = null;

        m_NewMarkInvenObj = null;
        m_NewMarkSkillObj = null;
        m_NewMarkMissionObj = null;
        m_NewMarkPetObj = null;

        m_MainBattleBtnEffObj = null;
        m_SubBattleBtnObj = null;

        m_GuildBtnObj = null;
        m_LabelGuildName = null;
        m_GuildMark = null;

        m_LabelEvent100thDay = null;
        m_Event100thDayBtnObj = null;
        m_LabelCafeEventPage = null;

        m_FreeRouletteToolTipObj = null;
        m_LabelFreeRouletteToolTip = null;

        m_ShopPackageEventToolTipObj = null;
        m_LabelShopPackageEventToolTip = null;
        for (int i=0; i<m_ShopPackageBtns.Length; ++i)
        {
            m_ShopPackageBtns[i] = null;
        }
        for (int i=0; i<m_ShopPackageBtnLabels.Length; ++i)
        {
            m_ShopPackageBtnLabels[i] = null;
        }


        m_TownBtnObj = null;
        m_EventCafeBtnObj = null;
        m_ArenaBtnObj = null;


        m_GuildEntryRegistToolTipObj = null;
        m_LabelGuildEntryRegistToolTip = null;
        m_GuildEntryAttendObj = null;
        m_LabelGuildEntryAttendName = null;
        m_LabelGuildEntryAttendToolTip = null;


        m_NewIconInGachaBtnObj = null;
        m_ChanceUpIconInGachaBtnObj = null;
        m_NewIconInShopBtnObj = null;
        m_ChanceUpIconInShopBtnObj = null;

        m_TestPetBtnObj = null;

        m_NewIconInEventCafeObj = null;

        m_DailyGiftPackObj = null;
        m_LabelDailyGiftPack = null;

        // 전투 옵저버 Control.
        m_LabelChallengeModeTooltip = null;
        m_ChallengeModeTooltipObj   = null;
    }

    /// <summary>
    /// Runs each time the menu is shown again, for example after the guild screen hides it through
    /// RecvGuildInfo, so the marks and hero info reflect changes made elsewhere.
    /// </summary>
    public void OnEnable()
    {
        // Sends back-button messages to the special dungeon and arena popups, if they are open,
        // before the menu content refreshes.
        HideSubPopUpUI();

        // This is a no-op on the very first enable, because Start has not yet set m_bStart; Start
        // calls SetInfo itself at its end.
        SetInfo();

        // Inven
        UpdateNewInven();
        UpdateNewPet();


        // Skill
        if (UIHelper.IsExistNewMarkInSkillList(EnumDefine.SkillT.None))
        {
            m_NewMarkSkillObj.SetActive(true);
        }
        else
        {
            m_NewMarkSkillObj.SetActive(false);
        }

        // Mission
        RefreshNewMarkMission();

        RefreshNewMarkEventCafe();


        // Closes the sub battle buttons each time the menu is shown, matching OnDisable and Start.
        m_SubBattleBtnObj.SetActive(false);
        m_MainBattleBtnEffObj.SetActive(false);
        m_EnableSubBattleBtn = false;
    }


    /// <summary>
    /// The inventory mark is on if any of the Min, Rune, Parts or Costume item groups has a new
    /// item. Pets are handled separately by UpdateNewPet.
    /// </summary>
    public void UpdateNewInven()
    {
        if (ItemHelper.IsExistNewMarkInItemList(EnumDefine.ItemGroupT.Min) ||
            ItemHelper.IsExistNewMarkInItemList(EnumDefine.ItemGroupT.Rune) ||
            ItemHelper.IsExistNewMarkInItemList(EnumDefine.ItemGroupT.Parts) ||
            ItemHelper.IsExistNewMarkInItemList(EnumDefine.ItemGroupT.Costume))
        {
            m_NewMarkInvenObj.SetActive(true);
        }
        else
        {
            m_NewMarkInvenObj.SetActive(false);
        }
    }


    /// <summary>
    /// Lights the mission mark when at least one mission in the normal range has been completed but
    /// its reward is not yet claimed. The loop stops at the first such mission.
    /// </summary>
    public void RefreshNewMarkMission()
    {
        bool bSet = false;

        System.Collections.Generic.List<PlayerDataManager.MissionInfo> missionList = PlayerDataManager.GetMissionList();

        for (int i = 0; i < missionList.Count; ++i)
        {
            // The range is half-open: EVENT counts and NORMAL_MISSION_MAX does not. A completed,
            // unclaimed mission whose type equals NORMAL_MISSION_MAX is left to
            // RefreshNewMarkEventCafe.
            if ( missionList[i].missionT >= EnumDefine.MissionT.EVENT && 
                 missionList[i].missionT < EnumDefine.MissionT.NORMAL_MISSION_MAX && 
                 missionList[i].bComplete && 
                 !missionList[i].bGetReward )
            {
                bSet = true;
                break;
            }
        }

        if (bSet)
        {
            m_NewMarkMissionObj.SetActive(true);
        }
        else
        {
            m_NewMarkMissionObj.SetActive(false);
        }

    }

    /// <summary>
    /// Same scan as RefreshNewMarkMission, but only missions whose type is exactly
    /// NORMAL_MISSION_MAX light the event cafe icon.
    /// </summary>
    public void RefreshNewMarkEventCafe()
    {
        bool bSet = false;

        System.Collections.Generic.List<PlayerDataManager.MissionInfo> missionList = PlayerDataManager.GetMissionList();

        for (int i = 0; i < missionList.Count; ++i)
        {
            if ( missionList[i].missionT == EnumDefine.MissionT.NORMAL_MISSION_MAX && 
                 missionList[i].bComplete && 
                 !missionList[i].bGetReward )
            {
                bSet = true;
                break;
            }
        }

        if (bSet)
        {
            m_NewIconInEventCafeObj.SetActive(true);
        }
        else
        {
            m_NewIconInEventCafeObj.SetActive(false);
        }

    }


    /// <summary>
    /// The pet mark depends only on new items in the Pet item group.
    /// </summary>
    public void UpdateNewPet()
    {
        if (ItemHelper.IsExistNewMarkInItemList(EnumDefine.ItemGroupT.Pet))
        {
            m_NewMarkPetObj.SetActive(true);
        }
        else
        {
            m_NewMarkPetObj.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the sub battle popup whenever the menu is hidden, so it never reopens in the expanded
    /// state.
    /// </summary>
    public void OnDisable()
    {
        m_SubBattleBtnObj.SetActive(false);
        m_MainBattleBtnEffObj.SetActive(false);
        m_EnableSubBattleBtn = false;
    }

    /// <summary>
    /// Coroutine started from Start that downloads the thumbnail image. It puts the image into
    /// m_UITextureProfile if the download succeeds; otherwise it only logs the error and keeps the
    /// current texture.
    /// </summary>
    IEnumerator LoadProfileImg()
    {
        WWW www = new WWW(KakaoManager.GetMyKakaoThumbnailImg());
        // Yielding the WWW object suspends the coroutine until the download has finished, with or
        // without an error.
        yield return www;
    
        // Check for errors 
        if(string.IsNullOrEmpty(www.error))
        {
            m_UITextureProfile.mainTexture = www.texture;
        }
        else
        {
            SDebug.Log("Image Load Error : " + www.error + ", path :" + KakaoManager.GetMyKakaoThumbnailImg());
        }

        // The request is disposed on both the success and the error paths, once the texture has
        // been assigned.
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// Runs once, after Awake and the first OnEnable. It fills the captions, sets m_bStart, picks
    /// the profile display, works out the unlock stages and applies the icon flags, then fills the
    /// hero info through SetInfo.
    /// </summary>
    void Start()
    {
        UIHelper.SetLabelContent(m_LabelGuildBtn, 649);
        UIHelper.SetLabelContent(m_LabelShopBtn, 710, true);
        UIHelper.SetLabelContent(m_LabelSocialBtn, 5413);
        UIHelper.SetLabelContent(m_LabelPetBtn, 5377);
        UIHelper.SetLabelContent(m_LabelInvenBtn, 712);
        UIHelper.SetLabelContent(m_LabelSkillBtn, 711, true);
        UIHelper.SetLabelContent(m_LabelMissionBtn, 712, true);
        UIHelper.SetLabelContent(m_LabelBattleBtn, 713);

        UIHelper.SetLabelContent(m_LabelTownBtn, 919);
        UIHelper.SetLabelContent(m_LabelGachaBtn, 918, true);
        UIHelper.SetLabelContent(m_LabelAdventEvent, 774);

        UIHelper.SetLabelContent(m_LabelLife, 10);
        UIHelper.SetLabelContent(m_LabelAttack, 11);
        UIHelper.SetLabelContent(m_LabweldaRense, 12);

        UIHelper.SetLabelContent(m_LabelEvent100thDay, 666);

        // m_LabelCafeEventPage gets text only for the InGameEvent and UseNotice button types. For
        // any other type it keeps the empty content set in Awake.
        if (GeneralDefine.m_EventBtnT == EnumDefine.EventBtnT.InGameEvent)
        {
            UIHelper.SetLabelContent(m_LabelCafeEventPage, 5414);
        }
        else if (GeneralDefine.m_EventBtnT == EnumDefine.EventBtnT.UseNotice)
        {
            UIHelper.SetLabelContent(m_LabelCafeEventPage, 5414);
        }

        UIHelper.SetLabelContent(m_LabelDungeon, 209, true);
        UIHelper.SetLabelContent(m_LabelSpecialDungeon, 775);
        UIHelper.SetLabelContent(m_LabelArena, 775, true);
        UIHelper.SetLabelContent(m_LabelRaid, 209);
        UIHelper.SetLabelContent(m_LabelChallengeModeTooltip, 5524);

        m_bStart = true;


        // When GeneralDefine.m_bReviewOn is set, the event cafe button is hidden; otherwise it is
        // shown.
        if (GeneralDefine.m_bReviewOn)
        {
            m_EventCafeBtnObj.SetActive(false);
        }
        else
        {
            m_EventCafeBtnObj.SetActive(true);
        }


        // With profile images on, the job portrait group is hidden even if the download below
        // never runs or fails.
        if (GeneralDefine.m_bUseProfileImg)
        {
            m_UITextureProfileObj.SetActive(true);
            m_JobProfileParentObj.SetActive(false);

            // The download starts only when a thumbnail URL is available; with an empty one, the
            // profile texture keeps whatever it had.
            if (!string.IsNullOrEmpty(KakaoManager.GetMyKakaoThumbnailImg()))
            {
                StartCoroutine(LoadProfileImg());
            }
        }
        else
        {
            m_UITextureProfileObj.SetActive(false);
            m_JobProfileParentObj.SetActive(true);
        }

        m_SubBattleBtnObj.SetActive(false);
        m_MainBattleBtnEffObj.SetActive(false);
        m_EnableSubBattleBtn = false;



        // Shop, Gacha
        OpenModeData openModeData = FileManager.findOpenModeFromId((int)EnumDefine.InGameBtnT.Gacha);
        // For example, if the gacha's Open_StageID is 10, m_GachaStageID becomes 9, and the gacha
        // counts as unlocked once stage 9 is cleared.
        m_GachaStageID = openModeData.Open_StageID - 1;

        openModeData = FileManager.findOpenModeFromId((int)EnumDefine.InGameBtnT.Shop);
        m_ShopStageID = openModeData.Open_StageID - 1;


        // Only hides things here. Update and UpdateDailyRuby later show these groups again once
        // their conditions hold.
        if ( !CommonHelper.IsClearStage(m_GachaStageID) )
        {
            m_FreeRouletteToolTipObj.SetActive(false);
        }

        if ( !CommonHelper.IsClearStage(m_ShopStageID) )
        {
            m_DailyRubyObj.SetActive(false);
            m_DailyRubyEXObj.SetActive(false);
            m_DailyGiftPackObj.SetActive(false);
        }


        UIHelper.SetLabelContent(m_LabelFreeRouletteToolTip, 666, true);


        // All package buttons start hidden, and CheckShopPackageEvent turns them on when the
        // SHOP_PACKAGE event is running.
        m_ShopPackageEventToolTipObj.SetActive(false);
        for (int i=0; i<m_ShopPackageBtns.Length; ++i)
        {
            m_ShopPackageBtns[i].SetActive(false);
        }


        UIHelper.SetLabelContent(m_LabelGuildEntryRegistToolTip, 5289, true);
        UIHelper.SetLabelContent(m_LabelGuildEntryAttendName, 5294, true);



        // The four icon flags are applied once here, so a flag changed later has no effect until
        // the menu is rebuilt.
        if (GeneralDefine.m_bShowNewIconInGachaBtn)
        {
            m_NewIconInGachaBtnObj.SetActive(true);
        }
        else
        {
            m_NewIconInGachaBtnObj.SetActive(false);
        }

        if (GeneralDefine.m_bShowChanceUpIconInGachaBtn)
        {
            m_ChanceUpIconInGachaBtnObj.SetActive(true);
        }
        else
        {
            m_ChanceUpIconInGachaBtnObj.SetActive(false);
        }

        if (GeneralDefine.m_bShowNewIconInShopBtn)
        {
            m_NewIconInShopBtnObj.SetActive(true);
        }
        else
        {
            m_NewIconInShopBtnObj.SetActive(false);
        }

        if (GeneralDefine.m_bShowChanceUpIconInShopBtn)
        {
            m_ChanceUpIconInShopBtnObj.SetActive(true);
        }
        else
        {
            m_ChanceUpIconInShopBtnObj.SetActive(false);
        }

        // The pet button follows GeneralDefine.m_bPetSystem.
        if (GeneralDefine.m_bPetSystem)
        {
            m_TestPetBtnObj.SetActive(true);
        }
        else
        {
            m_TestPetBtnObj.SetActive(false);
        }



        // This call runs after m_bStart is set, so it is the first SetInfo that actually fills the
        // hero panel.
        SetInfo();
    }

    /// <summary>
    /// Fills the hero panel for the currently active job: portrait, level, name, experience gauge
    /// and text, PvP rank, guild and stats. It does nothing before Start has run.
    /// </summary>
    void SetInfo()
    {
        // Without this guard, the call from the first OnEnable would run before the profile and
        // label setup done in Start.
        if ( !m_bStart )
            return;


        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        if (!GeneralDefine.m_bUseProfileImg)
        {
            // Exactly one portrait is active, the one whose index equals the active job, and every
            // other slot is turned off.
            for (int i=0; i<(int)EnumDefine.JobT.Max; ++i)
            {
                if (i == (int)jobT)
                {
                    m_JobProfileObj[i].SetActive(true);
                }
                else
                {
                    m_JobProfileObj[i].SetActive(false);
                }
            }
        }

        // m_SB is a shared builder, so its length is reset before each use, and each result is
        // read out with ToString before the next reset.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}", "Lv ", heroInfo.m_Lv.ToString());

        m_LabelLv.text = GeneralDefine.m_SB.ToString();

        m_LabelName.text = PlayerDataManager.GetNickName();



        //*******************************************************
        // Exp Gage
        //*******************************************************
        float slideVal = CommonHelper.GetValueForLvUpHero(heroInfo.m_Lv, heroInfo.m_Exp);
        // The gauge value and the text below come from two separate helper calls on the same level
        // and experience.
        m_SliderExpGage.value = slideVal;

        ulong curExp = 0;
        int maxExp = 0;
        // The helper fills curExp and maxExp through ref parameters. With 350 and 1000, for
        // example, the label reads "350/1000".
        CommonHelper.GetExpValueForLvUpHero(heroInfo.m_Lv, heroInfo.m_Exp, ref curExp, ref maxExp);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", curExp.ToString(), "/", maxExp.ToString());
        m_LabelExp.text = GeneralDefine.m_SB.ToString();




        // When the flag is off, the PvP sprite and label are hidden rather than filled.
        if (GeneralDefine.m_bShowPvPSprAndLabel)
        {
        PvpExpData pvpExpData = FileManager.findPvpExpFromId((int)heroInfo.m_PvpLv);
        // If no PvP entry exists for the hero's PvP level, the sprite and label keep their
        // previous content.
        if (pvpExpData != null)
        {
                m_SprPvpLv.spriteName = pvpExpData.SpriteName;
            UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID);
        }
        }
        else
        {
            m_SprPvpLv.gameObject.SetActive(false);
            m_LabelPvpLv.gameObject.SetActive(false);
        }



        // Guild display and stat lines are refreshed as part of every SetInfo call, so a hero
        // change updates them too.
        SetGuild();
        SetStatusInfo();

        // Turning the panel off and on again makes Unity run OnDisable and OnEnable on its
        // children, so components that refresh on enable pick up the new values.
        m_CharInfoObjs.SetActive(false);
        m_CharInfoObjs.SetActive(true);
    }


    /// <summary>
    /// Shows the guild mark and name only when the guild state is JOIN.
    /// </summary>
    void SetGuild()
    {
        bool bInGuild = (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN);
        string guildName = GuildManager.GetGuildName();

        m_GuildMark.gameObject.SetActive(bInGuild);
        m_LabelGuildName.gameObject.SetActive(bInGuild);
        // When the player is not in a guild, both objects are hidden and the mark and name text
        // are left untouched.
        if (!bInGuild)
            return;

        m_GuildMark.SetMark(guildName, GuildManager.GetGuildEmblemLayer1(), GuildManager.GetGuildEmblemLayer2());
        m_LabelGuildName.text = guildName;
    }


    /// <summary>
    /// Each of the three stats is shown as its base value plus a percentage bonus, with the bonus
    /// also shown on its own in the ValueEx label.
    /// </summary>
    void SetStatusInfo()
    {
        EnumDefine.JobT activeJobT = PlayerDataManager.GetActiveJobT();

        // 생명력
        float  tempHealthStat = StatusHelper.GetBasicStat(activeJobT,EnumDefine.BaseStatT.Min);
        float  tempHealPercent = StatusHelper.GetStatusBasePercentbyOptT (activeJobT, EnumDefine.BaseStatT.Min, false);
        // Example: a base stat of 1000 with a 15 percent bonus gives 150, so the value label shows
        // "1150" and the extra label shows "(150)".
        float tempPercentHealth = (tempHealthStat * (tempHealPercent / 100));
        tempHealthStat += tempPercentHealth;
        m_LabelLifeValue.text = ((int)(tempHealthStat)).ToString();
        // The bonus is truncated before the test, so a bonus of 0.6 counts as zero and empties the
        // extra label instead of showing "(0)".
        if ((int)tempPercentHealth > 0)
        {
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("({0})", ((int)tempPercentHealth).ToString() );
        m_LabelLifeValueEx.text = GeneralDefine.m_SB.ToString();
        }
        else
        {
            m_LabelLifeValueEx.text = string.Empty;
        }

        // 공격력
        float tempAttackStat = StatusHelper.GetBasicStat(activeJobT,EnumDefine.BaseStatT.ATT);
        float  tempAttPercent = StatusHelper.GetStatusBasePercentbyOptT (activeJobT, EnumDefine.BaseStatT.ATT, false);
        float tempPercentAtt = (tempAttackStat * (tempAttPercent / 100));
        // Same computation as health: attack gets its percentage bonus added, and both values are
        // truncated to int for display.
        tempAttackStat += tempPercentAtt;

        m_LabelAttackValue.text = ((int)(tempAttackStat)).ToString();
        if ((int)tempPercentAtt > 0)
        {
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("({0})", ((int)tempPercentAtt).ToString() );
        m_LabelAttackValueEx.text = GeneralDefine.m_SB.ToString();
        }
        else
        {
            m_LabelAttackValueEx.text = string.Empty;
        }

        // 방어력
        float tempDefenseStat = StatusHelper.GetBasicStat(activeJobT,EnumDefine.BaseStatT.DEF);
        float  tempDefPercent = StatusHelper.GetStatusBasePercentbyOptT (activeJobT, EnumDefine.BaseStatT.DEF, false);
        float tempPercentDef = (tempDefenseStat * (tempDefPercent / 100));
        // Defense uses the same formula, and its result goes into the m_LabweldaRense value
        // labels.
        tempDefenseStat += tempPercentDef;

        m_LabweldaRenseValue.text = ((int)(tempDefenseStat)).ToString();
        if ((int)tempPercentDef > 0)
        {
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("({0})", ((int)tempPercentDef).ToString() );
        m_LabweldaRenseValueEx.text = GeneralDefine.m_SB.ToString();
        }
        else
        {
            m_LabweldaRenseValueEx.text = string.Empty;
        }
    }



    /// <summary>
    /// Called when the player picks another hero. The new job is stored first because SetInfo and
    /// the skill-mark check read the active job back from PlayerDataManager.
    /// </summary>
    public void OnChangeActiveHero(EnumDefine.JobT jobT)
    {
        // hero select
        PlayerDataManager.SetActiveJobT(jobT);

        // inven refresh
        InventoryUI.ReserveRefreshCharInfo();

        // selectstage refresh
        SelectStageExUI.ReserveSetChapterList();

        // The inventory, stage-selection and raid screens only get a reservation here, not an
        // immediate rebuild.
        RaidModeUI.ReserveSetChapterList();


        // Rebuilds the hero panel for the newly chosen job, then rechecks the skill mark, which
        // can differ from one hero to another.
        SetInfo();


        if (UIHelper.IsExistNewMarkInSkillList(EnumDefine.SkillT.None))
        {
            m_NewMarkSkillObj.SetActive(true);
        }
        else
        {
            m_NewMarkSkillObj.SetActive(false);
        }

        // A generic selection sound is played first, then the sound for the chosen hero.
        SndManager.PlaySnd( (int)(EnumDefine.SND_ID.UI_CHARACTER_SELECT) );
        SndManager.PlayHeroSelectSnd(jobT);
    }
    
    /// <summary>
    /// Each press toggles the sub battle buttons together with the main button effect, and also
    /// sends back-button messages to the special dungeon and arena popups.
    /// </summary>
    public void PushBattleBtn()
    {
        m_EnableSubBattleBtn = !m_EnableSubBattleBtn;

        m_SubBattleBtnObj.SetActive(m_EnableSubBattleBtn);
        m_MainBattleBtnEffObj.SetActive(m_EnableSubBattleBtn);

        HideSubPopUpUI();
    }

    /// <summary>
    /// Finds the special dungeon and arena popups by object name and, if they are active, sends
    /// each a PushBackBtn message so it runs its own back handling.
    /// </summary>
    public void HideSubPopUpUI()
    {
        GameObject specialDungeonMode = GameObject.Find("PF_Popup_SpecialDungeon");
        if ( specialDungeonMode != null && specialDungeonMode.activeSelf )
            specialDungeonMode.SendMessage("PushBackBtn");
        GameObject arenaModeUI = GameObject.Find("PF_Popup_Arena");
        if ( arenaModeUI != null && arenaModeUI.activeSelf )
            arenaModeUI.SendMessage("PushBackBtn");
    }

    public void DebugBtnShow()
    {
    }

    /// <summary>
    /// Opens the guild screen: it activates the guild UI from LobbyScene, sends it the base info
    /// and the Min menu type, then hides this menu, which runs OnDisable.
    /// </summary>
    public void RecvGuildInfo()
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if (lobbyScene != null)
        {
            LobbyScene ls = lobbyScene.GetComponent<LobbyScene>();
            if (ls != null)
            {
                GameObject guildUI = ls.GetGuildUI();
                guildUI.SetActive(true);
                guildUI.SendMessage("RecvGuildInfoBase");
                guildUI.SendMessage("ChangeMenuT", GuildUI.MenuT.Min);
                // Deactivating the bottom menu also stops its Update polling until it is shown
                // again.
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// In a local test it opens the guild screen at once; otherwise it sends a guild info request,
    /// and the screen is opened by whatever handles the response.
    /// </summary>
    public void PushGuildBtn()
    {
        if (DebugForTestUI.IsLocalTest())
        {
            RecvGuildInfo();
        }
        else
        {
            // A placement named "guild" is created before the guild info request is sent.
            TapjoyHelper.CreatePlacement("guild");
            HttpSendHelper.Instance.SendMsg_GuildInfo();
        }
    }


    //---------------------------------------------------
    // lobby 씬에서 일을 처리한다
    // remote ui ok or cancel Btn 누르고 난 후 meta data가 바뀔때까지 기다리다보면 버벅걸리기때문에
    // ok cancel 할 시에 wait window를 띄어주고 처리해야한다고 해서 콜백을 이용하지 않는걸로
    public void PushBuyMonthlyRubyBtn()
    {
        // Taps are ignored unless the daily ruby season event is running.
        if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYRUBY) == false )
            return;

        // While the monthly pass still has remaining days the tap does nothing. Only an expired or
        // unbought pass sends the player to the shop ruby tab.
        if (PlayerDataManager.GetMonthlyRuby_RemainDay() <= 0)
        {
            UIHelper.GoShopRubyTabFuncInLobby();
        }
    }

    //---------------------------------------------------
    public void PushBuyMonthlyRubyEXBtn()
    {
        // The EX variant follows the same rules, using SELL_DAILYRUBYEX and its own remaining-day
        // count.
        if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYRUBYEX) == false )
            return;

        if (PlayerDataManager.GetMonthlyRubyEX_RemainDay() <= 0)
        {
            UIHelper.GoShopRubyTabFuncInLobby();
        }
    }



    //---------------------------------------------------
    public void PushShopPackageBtn()
    {
        // Needs both the SHOP_PACKAGE event and a cleared shop unlock stage before it asks the
        // lobby scene to open the shop's package section.
        if ( PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SHOP_PACKAGE)==false )
            return;

        if ( CommonHelper.IsClearStage(m_ShopStageID) )
        {
            GameObject lobbyScene = GameObject.Find("_LobbyScene");
            if (lobbyScene != null)
            {
                lobbyScene.SendMessage("PushShopBtnKind", "PushPackageBtn");
            }
        }
    }


    //---------------------------------------------------
    public void PushBuyShopPackageBtn(GameObject obj)
    {
        // Opens the package section like PushShopPackageBtn, but also tells the shop which package
        // the tapped button stands for.
        if ( PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SHOP_PACKAGE)==false )
            return;

        // The tapped object must carry ShopPackageBtnInfo, and a package ID of zero or less means
        // there is nothing to open.
        ShopPackageBtnInfo shopPackageBtnInfo = obj.GetComponent<ShopPackageBtnInfo>();
        if (shopPackageBtnInfo == null)
            return;


        int packageId = shopPackageBtnInfo.GetPackageId();
        if (packageId <= 0)
            return;

        if ( CommonHelper.IsClearStage(m_ShopStageID) )
        {
            GameObject lobbyScene = GameObject.Find("_LobbyScene");
            if (lobbyScene != null)
            {
                // The package section is opened first, then the reserved package ID is handed to
                // the shop UI obtained from LobbyScene.
                lobbyScene.SendMessage("PushShopBtnKind", "PushPackageBtn");

                LobbyScene ls = lobbyScene.GetComponent<LobbyScene>();
                if (ls != null)
                {
                    GameObject shopUI = ls.GetShopUI();
                    if (shopUI != null)
                    {
                        shopUI.SendMessage("SetReservedPackageId", packageId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Activates the 100th-day event screen held by LobbyScene. It only does something if the lobby
    /// scene object and its component are found.
    /// </summary>
    public void PushEvent100thDayBtn()
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if (lobbyScene != null)
        {
            LobbyScene ls = lobbyScene.GetComponent<LobbyScene>();
            if (ls != null)
            {
                GameObject event100thDayUI = ls.GetEvent100thDayUI();
                event100thDayUI.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Polled from Update. For each of the daily ruby, daily ruby EX and daily gift pack groups, it
    /// shows the group only if its season event is on and the shop stage is cleared.
    /// </summary>
    void UpdateDailyRuby()
    {
        if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYRUBY) && CommonHelper.IsClearStage(m_ShopStageID))
        {
            m_DailyRubyObj.SetActive(true);

            // With days left, the text-table entry is used as a format string with the day count
            // as argument 0; with none left, the plain entry text is shown.
            if (PlayerDataManager.GetMonthlyRuby_RemainDay() > 0)
            {
                TextData textData = FileManager.findTextDataFromId( 655 );
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, PlayerDataManager.GetMonthlyRuby_RemainDay());
                m_LabelDailyRuby.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                UIHelper.SetContent(m_LabelDailyRuby, 655);
            }
        }
        else
        {
            m_DailyRubyObj.SetActive(false);
        }




            // EX
        if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYRUBYEX) && CommonHelper.IsClearStage(m_ShopStageID))
        {
            m_DailyRubyEXObj.SetActive(true);

            if (PlayerDataManager.GetMonthlyRubyEX_RemainDay() > 0)
            {
                TextData textData = FileManager.findTextDataFromId( 5335 );
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, PlayerDataManager.GetMonthlyRubyEX_RemainDay());
                m_LabelDailyRubyEX.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                UIHelper.SetContent(m_LabelDailyRubyEX, 5335);
            }
        }
        else
        {
            m_DailyRubyEXObj.SetActive(false);
        }


        // Daily Gift Pack
        if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SELL_DAILYGIFTPACK) && CommonHelper.IsClearStage(m_ShopStageID))
        {
            m_DailyGiftPackObj.SetActive(true);

            // The gift pack label uses the day count the same way: it is formatted into text 5456
            // when positive, and the plain text is shown when it is zero.
            if (PlayerDataManager.GetDailyGiftPackDayCount() > 0)
            {
                TextData textData = FileManager.findTextDataFromId( 5456 );
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData.desc, PlayerDataManager.GetDailyGiftPackDayCount());
                m_LabelDailyGiftPack.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                UIHelper.SetContent(m_LabelDailyGiftPack, 5456, true);
            }
        }
        else
        {
            m_DailyGiftPackObj.SetActive(false);
        }
    }


    /// <summary>
    /// Asks the lobby scene to open the gacha on its normal parts entry, where the free roulette is
    /// offered.
    /// </summary>
    public void PushFreeRouletteToolTip()
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if (lobbyScene != null)
        {
            lobbyScene.SendMessage("PushGachaBtnKind", "PushNormalPartsBtn");
        }
    }

    /// <summary>
    /// Forwards to the lobby scene's pet button handler.
    /// </summary>
    public void PushTestPetBtn()
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if (lobbyScene != null)
        {
            lobbyScene.SendMessage("PushPetBtn");
        }
    }

    /// <summary>
    /// Polled every frame. The tooltip and package buttons are visible only while the shop stage is
    /// cleared and SHOP_PACKAGE is running; the buttons also need
    /// GeneralDefine.m_bShowShopPackageBtns.
    /// </summary>
    private void CheckShopPackageEvent()
    {
        if (CommonHelper.IsClearStage(m_ShopStageID))
        {
            if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.SHOP_PACKAGE))
            {
                // SetActive is called only when the state actually changes, so the every-frame
                // polling does not keep re-triggering enable and disable events.
                if (m_ShopPackageEventToolTipObj.activeSelf == false)
                {
                    m_ShopPackageEventToolTipObj.SetActive(true);
                }


                for (int i=0; i<m_ShopPackageBtns.Length; ++i)
                {
                    if (GeneralDefine.m_bShowShopPackageBtns)
                    {
                        // RefreshText is sent only when a button goes from hidden to shown, not on
                        // every frame.
                        if (m_ShopPackageBtns[i].activeSelf == false)
                        {
                            m_ShopPackageBtns[i].SetActive(true);
                            m_ShopPackageBtns[i].SendMessage("RefreshText");
                        }
                    }
                    else
                    {
                        if (m_ShopPackageBtns[i].activeSelf)
                        {
                            m_ShopPackageBtns[i].SetActive(false);
                        }
                    }
                }


                // 내용물 셋팅처리
                PlayerDataManager.SSeasonEvent seasonEventData = PlayerDataManager.GetSeasonEvent(EnumDefine.SeasonEventT.SHOP_PACKAGE);
                if (seasonEventData != null)
                {
                    // Turns each literal backslash-n sequence in the event content into a real
                    // line break for the label.
                    string szStr = seasonEventData.m_Content_01.Replace("\\n", "\n");
                    // The text is compared before it is assigned, so the label is not rewritten
                    // every frame with the same string.
                    if (m_LabelShopPackageEventToolTip.text != szStr)
                    {
                        m_LabelShopPackageEventToolTip.text = szStr;
                    }
                }
            }
            else
            {
                if (m_ShopPackageEventToolTipObj.activeSelf)
                {
                    m_ShopPackageEventToolTipObj.SetActive(false);
                }
                for (int i=0; i<m_ShopPackageBtns.Length; ++i)
                {
                    if (m_ShopPackageBtns[i].activeSelf)
                    {
                        m_ShopPackageBtns[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Before the shop unlock stage is cleared, everything is hidden whether or not the
            // event is running.
            if (m_ShopPackageEventToolTipObj.activeSelf)
            {
                m_ShopPackageEventToolTipObj.SetActive(false);
            }

            for (int i=0; i<m_ShopPackageBtns.Length; ++i)
            {
                if (m_ShopPackageBtns[i].activeSelf)
                {
                    m_ShopPackageBtns[i].SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// Shows the guild battle registration tooltip only for a player in a joined guild while the
    /// GVG step is GVG_EntryRegist.
    /// </summary>
    public void CheckGuildPVPEntryRegistTooltip()
    {
        bool bShowTooltip = false;
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            if (PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_EntryRegist)
            {
                bShowTooltip = true;
            }
        }

        if (bShowTooltip)
        {
            if (m_GuildEntryRegistToolTipObj.activeSelf == false)
            {
                m_GuildEntryRegistToolTipObj.SetActive(true);
            }
        }
        else
        {
            if (m_GuildEntryRegistToolTipObj.activeSelf)
            {
                m_GuildEntryRegistToolTipObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the attend tooltip during GVG_EntryReady for guild members, with the remaining time
    /// counted in minutes or seconds.
    /// </summary>
    private void CheckGuildPVPEntryReady()
    {
        bool bShowTooltip = false;
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            if (PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_EntryReady)
            {
                bShowTooltip = true;
            }
        }

        // The remaining time is read in every case, but it only matters when the tooltip would be
        // shown.
        float remainTime = PlayerDataManager.GetGVGStepRemainTime();
        int remainTimeSec = (int)remainTime;
        // The group hides once one second or less is left. For example, at 0.8 seconds it is
        // hidden even during the ready step.
        if (bShowTooltip && remainTime > 1.0f)
        {
            if (m_GuildEntryAttendObj.activeSelf == false)
            {
                m_GuildEntryAttendObj.SetActive(true);
            }

            // Example: 125.7 seconds gives 2 minutes with text 5295, and 45.3 seconds gives 45
            // seconds with text 5296.
            if (remainTime >= 60.0f)
            {
                int remainTimeMin = (int)(remainTime / 60.0f);
                UIHelper.SetContentArgs(m_LabelGuildEntryAttendToolTip, 5295, false, remainTimeMin);
            }
            else
            {
                UIHelper.SetContentArgs(m_LabelGuildEntryAttendToolTip, 5296, false, remainTimeSec);
            }
        }
        else
        {
            if (m_GuildEntryAttendObj.activeSelf)
            {
                m_GuildEntryAttendObj.SetActive(false);
            }
        }
    }


    /// <summary>
    /// With no gift pack days, it shows a sell popup that leads to the shop's other items, but only
    /// after the shop unlock stage is cleared. With days left, it opens the daily gift pack screen
    /// with no stage check.
    /// </summary>
    public void pushDailyGiftPackBtn()
    {
        if (PlayerDataManager.GetDailyGiftPackDayCount() < 1)
        {
            if ( CommonHelper.IsClearStage(m_ShopStageID) )
            {
                UIHelper.PopupUI_SmallSell ( 5457, UIHelper.GoShopEtcFuncInLobby );
            }
        }
        else
        {
            UIHelper.PopUp_DailyGiftPackUI();
        }
    }



    /// <summary>
    /// Activates the challenge mode screen held by LobbyScene.
    /// </summary>
    public void PushChallengeModeTooltipBtn()
    {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if (lobbyScene != null)
        {
            LobbyScene ls = lobbyScene.GetComponent<LobbyScene>();
            if (ls != null)
            {
                GameObject challengeModeUI = ls.GetChallengeModeUI ();
                challengeModeUI.SetActive(true);
            }
        }
    }




    /// <summary>
    /// Unity runs this only while the menu is active. Each frame it re-evaluates the season events,
    /// guild battle steps and roulette count that decide which buttons and tooltips are visible.
    /// </summary>
    void Update()
    {
        // 이달의 에메랄드
        UpdateDailyRuby();

        // Shop Package Event
        CheckShopPackageEvent();


        CheckGuildPVPEntryRegistTooltip();


        CheckGuildPVPEntryReady();




        // 100thDay Event
        if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.EVENT_100THDAY))
        {
            // Same change-only pattern as elsewhere: SetActive runs only when the event state
            // differs from the button's current state.
            if (m_Event100thDayBtnObj.activeSelf == false)
                m_Event100thDayBtnObj.SetActive(true);
        }
        else
        {
            if (m_Event100thDayBtnObj.activeSelf)
                m_Event100thDayBtnObj.SetActive(false);
        }
       
        // ChallengeMode Event
        if (PlayerDataManager.IsOnSeasonEvent (EnumDefine.SeasonEventT.EVENT_CHALLENGEMODE_01))
        {
            if (m_ChallengeModeTooltipObj.activeSelf == false)
                m_ChallengeModeTooltipObj.SetActive (true);
        }
        else
        {
            if (m_ChallengeModeTooltipObj.activeSelf)
                m_ChallengeModeTooltipObj.SetActive (false);
        }
        // Tooltip
        if (PlayerDataManager.GetRouletteCount() > 0)
        {
            // With roulette count above zero, the tooltip is turned on only when the gacha stage
            // is cleared. When the count is zero it is turned off regardless of the stage.
            if (CommonHelper.IsClearStage(m_GachaStageID) && m_FreeRouletteToolTipObj.activeSelf == false)
                m_FreeRouletteToolTipObj.SetActive(true);
        }
        else
        {
            if (m_FreeRouletteToolTipObj.activeSelf)
                m_FreeRouletteToolTipObj.SetActive(false);
        }
    }
}
