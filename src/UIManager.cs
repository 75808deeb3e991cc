/*
 * Keeps static references that last across scenes, both to the game's shared UI objects and to the
 * HUD controls of each scene. Init_BaseUI allocates the two CommonUI slot arrays and fills the
 * base range from Resources. Init_BundleUI fills the bundle range through UIHelper, so it must run
 * after Init_BaseUI. Each slot pairs a loaded prefab with one hidden clone, which GetCommonUI
 * hands out after restoring the prefab's position and scale. AttachCommonUIAll and MoveRoot move
 * those clones between a scene's UI and the scene root. The Init*Scene methods find HUD objects by
 * name and fill the skill slots from PlayerDataManager and FileManager data, and a separate cache
 * holds asset-bundle prefabs for LoadPrefabUI.
 */
using UnityEngine;
using dorrorix;
using dorrorix.pb;
using LitJson;

public static class UIManager
{
    /// <summary>
    /// Each value is an index shared by m_CommonUIPaths, m_CommonUIObjNames and both slot arrays,
    /// so the entries there must keep this order. Base entries cover 0 to 8 and Bundle entries
    /// cover 9 to 20. Base_Max and Bundle_Max are exclusive bounds, which is why Base_Max and
    /// Bundle_Min are both 9. For example, PopUpSmallOk is Base_Min + 3 = 3, and ChatUI is
    /// Bundle_Min + 0 = 9.
    /// </summary>
    public enum CommonUI
    {
        /// <summary>
        /// Out of range for every array here; GetCommonUI rejects it because it is below Base_Min.
        /// </summary>
        None = -1,

        Base_Min = 0,
        GameStateNoticeT = 0,
        GameStateNoticeB = Base_Min + 1,
        ServerLoading = Base_Min + 2,
        PopUpSmallOk = Base_Min + 3,
        PopUpSmallSel = Base_Min + 4,
        PopUpSmallSelEX = Base_Min + 5,
        PopUpSmallSelEX2 = Base_Min + 6,
        PopUpSmallSelEX3 = Base_Min + 7,
        NoticeUI = Base_Min + 8,
        Base_Max = 9,


        Bundle_Min = 9,
        ChatUI = Bundle_Min + 0,
        ChatUI_Mini = Bundle_Min + 1,
        MissionCompleteUI = Bundle_Min + 2,
        GameStateNoticeT2 = Bundle_Min + 3,
        GameStateNoticeB2 = Bundle_Min + 4,
        GameStateNoticeC = Bundle_Min + 5,
        ButtonInviteUI = Bundle_Min + 6,
        DisConnectUI = Bundle_Min + 7,
        PopUpPurchaseUI = Bundle_Min + 8,
        PopUpInviteGameUI = Bundle_Min + 9,
        PF_TCPConnecting = Bundle_Min + 10,
        PF_NoInputUI = Bundle_Min + 11,
        Bundle_Max = 21,



        /// <summary>
        /// Max equals Bundle_Max, 21, which is the length of the slot arrays and the loop bound in
        /// AttachCommonUIAll, MoveRoot and RefreshLabel.
        /// </summary>
        Max = Bundle_Max,
    };

    /// <summary>
    /// Indexes m_RES_PrefabUIs, which is sized by Max, so the cache has a single entry:
    /// PF_Inven_Item at 0.
    /// </summary>
    public enum ResPFT
    {
        None = -1,

        Min = 0,
        PF_Inven_Item = Min + 0,
        Max = Min + 1,
    };
    /**GameObject 보유함수*/
    /// <summary>
    /// Resources 의 CommonUI
    /// </summary>
    private static GameObject[] m_BaseCommonUIs;

    /// <summary>
    /// 보유한 Canvas 자식으로 붙은 PopupUI
    /// </summary>
    private static GameObject[] m_AttachCommonUIs;

    /// <summary>
    /// Resources paths read by Init_BaseUI for indexes 0 to 8; the bundle entries from 9 on are
    /// used only in the load-failure log of Init_BundleUI. An entry's position is its CommonUI
    /// value, 21 entries in all.
    /// </summary>
    public static string[] m_CommonUIPaths =
    {
        "UIs/PF_GameStateNoticeT", //!< CommonUI.GameStateNoticeT
        "UIs/PF_GameStateNoticeB", //!< CommonUI.GameStateNoticeB
        "UIs/PF_ServerLoading",    //!< CommonUI.ServerLoading

        "UIs/PF_PopUpSmallOkUI",   //!< CommonUI.PopUpSmallOk
        "UIs/PF_PopUpSmallSelUI",  //!< CommonUI.PopUpSmallSel
        "UIs/PF_PopUpSmallSelEXUI",//!< CommonUI.PopUpSmallSelEX
        "UIs/PF_PopUpSmallSelEX2UI",//!< CommonUI.PopUpSmallSelEX2
        "UIs/PF_PopUpSmallSelEX3UI",//!< CommonUI.PopUpSmallSelEX3
        "UIs/PF_Popup_NoticeUI_Global",     //!< CommonUI.NoticeUI



        "UIs/PF_ChatUI_TownFull",           //!< CommonUI.ChatUI
        "UIs/PF_ChatUI_TownMini",           //!< CommonUI.ChatUI_Mini
        "UIs/PF_MissionComplete",           //!< CommonUI.MissionCompleteUI
        "UIs/PF_GameStateNoticeT2",         //!< CommonUI.GameStateNoticeT2
        "UIs/PF_GameStateNoticeB2",         //!< CommonUI.GameStateNoticeB2
        "UIs/PF_GameStateNoticeC",          //!< CommonUI.GameStateNoticeC
        "UIs/PF_Button_InviteUI",           //!< CommonUI.ButtonInviteUI

        "UIs/PF_Disconnection",                 //!< CommonUI.DisConnectUI
        "UIs/PF_PopUpPurchaseUI",               //!< CommonUI.PopUpPurchaseUI

        "UIs/PF_PopUpInviteGame",     //!< CommonUI.PopUpInviteGameUI
        "UIs/PF_TCPConnecting",   //!< CommonUI.PF_TCPConnecting
        "UIs/PF_NoInputUI",   //!< CommonUI.PF_NoInputUI
    };

    /// <summary>
    /// Names given to the clones in Init_BaseUI and passed as the asset name to
    /// UIHelper.LoadPrefabUIEx in Init_BundleUI; indexed the same way as m_CommonUIPaths.
    /// </summary>
    public static string[] m_CommonUIObjNames =
    {
        "PF_GameStateNoticeT", //!< CommonUI.GameStateNoticeT
        "PF_GameStateNoticeB", //!< CommonUI.GameStateNoticeB
        "PF_ServerLoading",    //!< CommonUI.ServerLoading
        "PF_PopUpSmallOkUI",   //!< CommonUI.PopUpSmallOk
        "PF_PopUpSmallSelUI",  //!< CommonUI.PopUpSmallSel
        "PF_PopUpSmallSelEXUI",//!< CommonUI.PopUpSmallSelEX
        "PF_PopUpSmallSelEX2UI",//!< CommonUI.PopUpSmallSelEX2
        "PF_PopUpSmallSelEX3UI",//!< CommonUI.PopUpSmallSelEX3
        "PF_Popup_NoticeUI_Global",     //!< CommonUI.NoticeUI


        "PF_ChatUI_TownFull",           //!< CommonUI.ChatUI
        "PF_ChatUI_TownMini",           //!< CommonUI.ChatUI_Mini
        "PF_MissionComplete",           //!< CommonUI.MissionCompleteUI
        "PF_GameStateNoticeT2",         //!< CommonUI.GameStateNoticeT2
        "PF_GameStateNoticeB2",         //!< CommonUI.GameStateNoticeB2
        "PF_GameStateNoticeC",          //!< CommonUI.GameStateNoticeC
        "PF_Button_InviteUI",           //!< CommonUI.ButtonInviteUI

        "PF_Disconnection",                 //!< CommonUI.DisConnectUI
        "PF_PopUpPurchaseUI",               //!< CommonUI.PopUpPurchaseUI


        "PF_PopUpInviteGame",     //!< CommonUI.PopUpInviteGameUI
        "PF_TCPConnecting",   //!< CommonUI.PF_TCPConnecting
        "PF_NoInputUI",   //!< CommonUI.PF_NoInputUI
    };
    /// <summary>
    /// Set once by Init_BaseUI and never cleared here, so CleanForReload does not make Init_BaseUI
    /// run again. GetCommonUI, AttachCommonUIAll and MoveRoot do nothing until it is true.
    /// </summary>
    private static bool m_bInit = false;

    /// <summary>
    /// HUD references for the current scene, assigned by the Init*Scene methods. Each keeps its
    /// earlier value when a later scene's init does not assign it or returns before reaching it.
    /// </summary>
    public static ItemActiveSkillBtn m_ItemSkillBtnScript = null;
    public static PetActiveSkillBtn m_PetSkillBtnScript = null;
    public static GameObject m_RushBtn = null;
    public static GameObject m_HpPotionBtn = null;
    public static GameObject m_MpPotionBtn = null;
    public static GameObject m_ComboUI = null;
    public static GameObject m_AutoPlayBtn = null;
    public static GameObject m_CinemaSkipBtn = null;


    /// <summary>
    /// One entry per skill slot, found by name as Skill_Btn_0, Skill_Btn_1 and so on. Each slot's
    /// Back, Main and Background children are held at the same index in the parallel arrays below.
    /// </summary>
    public static GameObject[] m_SkillBtns = new GameObject[GeneralDefine.m_SkillSlotMax];
    public static ActiveSkillBtn[] m_SkillBtnScript = new ActiveSkillBtn[GeneralDefine.m_SkillSlotMax];
    public static GameObject[] m_SkillBackSprs = new GameObject[GeneralDefine.m_SkillSlotMax];
    public static GameObject[] m_SkillMainSprs = new GameObject[GeneralDefine.m_SkillSlotMax];
    public static GameObject[] m_SkillBackGroundSprs = new GameObject[GeneralDefine.m_SkillSlotMax];

    public static bool m_bBtnBlock = true;


    // PrefabRes UI
    public static GameObject[] m_RES_PrefabUIs = new GameObject[(int)ResPFT.Max];


    /// <summary>
    /// Builds the base range only: for each index 0 to 8 it loads the prefab from Resources, clones
    /// it at the origin, hides the clone and names it from m_CommonUIObjNames. A failed load logs
    /// and leaves both slots null for that index. The flag is still set at the end, so the method
    /// runs at most once even when some loads failed.
    /// </summary>
    public static void Init_BaseUI()
    {
        if(m_bInit)
        {
            return;
        }

        // Both arrays are sized for the bundle range as well, so Init_BundleUI and CleanForReload
        // can use indexes 9 to 20 only after this has run.
        m_BaseCommonUIs = new GameObject[(int)CommonUI.Bundle_Max];
        m_AttachCommonUIs = new GameObject[(int)CommonUI.Bundle_Max];

        for(int i=(int)CommonUI.Base_Min; i<(int)CommonUI.Base_Max; ++i)
        {
            m_BaseCommonUIs[i] = Resources.Load(m_CommonUIPaths[i], typeof(GameObject)) as GameObject;

            if(m_BaseCommonUIs[i] == null)
            {
                SDebug.Log("Load Fail CommonUI : "+m_CommonUIPaths[i]);
                continue;
            }

            m_AttachCommonUIs[i] = (GameObject)Object.Instantiate(m_BaseCommonUIs[i], new Vector3(0, 0, 0), Quaternion.identity);
            // The clone stays hidden until a caller activates the object GetCommonUI returns.
            m_AttachCommonUIs[i].SetActive(false);
            m_AttachCommonUIs[i].name = m_CommonUIObjNames[i];

            if(m_AttachCommonUIs[i] == null)
            {
                SDebug.Log("NULL m_AttachCommonUIs: "+i);
                continue;
            }
        }

        m_bInit = true;
    }

    /// <summary>
    /// Nulls only the bundle-range slots, 9 to 20, leaving the base popups and m_bInit in place so
    /// Init_BundleUI can fill those slots again. The arrays must already exist from Init_BaseUI,
    /// and the clones dropped here are not destroyed by this method.
    /// </summary>
    public static void CleanForReload ()
    {
        for ( int i=(int)CommonUI.Bundle_Min; i<(int)CommonUI.Bundle_Max; ++i )
        {
            m_BaseCommonUIs[i] = null;
            m_AttachCommonUIs[i] = null;
        }
    }


    /// <summary>
    /// Fills each bundle slot through UIHelper.LoadPrefabUIEx, passing both slots by reference
    /// along with the UI Root/Camera transform, the __Basic folder, the object name and the
    /// BasicUI.unity3d bundle; the slot's clone is then hidden. The arrays must already be
    /// allocated by Init_BaseUI. The parent is looked up with GameObject.Find on every pass, so UI
    /// Root/Camera must be active in the current scene.
    /// </summary>
    public static void Init_BundleUI()
    {
        for (int i = (int)CommonUI.Bundle_Min; i < (int)CommonUI.Bundle_Max; ++i)
        {
            UIHelper.LoadPrefabUIEx( GameObject.Find("UI Root/Camera").transform, 
                                    ref m_BaseCommonUIs[i], 
                                    ref m_AttachCommonUIs[i], 
                                    "UIs/__Basic/", 
                                    m_CommonUIObjNames[i], 
                                    "BasicUI.unity3d", 
                                    true );

            // A null prefab after the call counts as a failed load; the logged path is the
            // Resources-style entry from m_CommonUIPaths for the same index.
            if (m_BaseCommonUIs[i] == null)
            {
                SDebug.Log("Load Fail CommonUI : " + m_CommonUIPaths[i]);
                continue;
            }

            m_AttachCommonUIs[i].SetActive(false);

            if (m_AttachCommonUIs[i] == null)
            {
                SDebug.Log("NULL m_AttachCommonUIs: " + i);
                continue;
            }
        }
    }

    // Auto Play
    public static void SetAutoPlayEnable(bool flag)
    {
        m_bAutoPlayEnable = flag;
    }

    public static bool IsActiveAutoPlay()
    {
        return m_bAutoPlayEnable;
    }

    /// <summary>
    /// Backed by SPlayerPrefs under the key AutoPlay, so the setting persists between sessions. It
    /// is read on every access and stored as 1 or 0. Any stored value other than 1 reads as off, as
    /// does a key that was never written, since it defaults to 0.
    /// </summary>
    static bool m_bAutoPlayEnable
    {
        get
        {
            return SPlayerPrefs.GetInt("AutoPlay",0) == 1;
        }
        set
        {
            SPlayerPrefs.SetInt("AutoPlay", value == true ? 1 : 0);
        }
    }


    /// <summary>
    /// Reparents every existing clone, base and bundle alike, under parent, then restores the
    /// prefab's local position, scale and layer and hides the clone. Slots that failed to load are
    /// skipped. Nothing happens before Init_BaseUI has run or when parent is null.
    /// </summary>
    public static void AttachCommonUIAll ( GameObject parent )
    {
        if ( m_bInit == false || parent == null )
        {
            SDebug.Log("Not Init UIManager");
            return;
        }

        for ( int i=0; i<(int)CommonUI.Max; ++i )
        {
            if (m_AttachCommonUIs[i] != null)
            {
                m_AttachCommonUIs[i].transform.parent = parent.transform;
                // Position and scale are copied after the parent change because assigning
                // transform.parent keeps the world position, which changes the local values under
                // the new parent.
                m_AttachCommonUIs[i].transform.localPosition = m_BaseCommonUIs[i].transform.localPosition;
                m_AttachCommonUIs[i].transform.localScale = m_BaseCommonUIs[i].transform.localScale;
                m_AttachCommonUIs[i].SetActive(false);
                m_AttachCommonUIs[i].layer = m_BaseCommonUIs[i].layer;
            }
        }
    }


    /// <summary>
    /// Detaches every clone to the scene root, undoing AttachCommonUIAll. The clones stay in the
    /// slot arrays and keep their current active state.
    /// </summary>
    public static void MoveRoot()
    {
        if ( m_bInit == false )
        {
            return;
        }

        for ( int i=0; i<(int)CommonUI.Max; ++i )
        {
            if ( m_AttachCommonUIs[i] != null )
            {
                m_AttachCommonUIs[i].transform.parent = null;
            }
        }
    }


    /// <summary>
    /// Asks every clone to run its RefreshLabel handler. Hidden clones are activated just for the
    /// call and hidden again, because SendMessage does not reach inactive objects; this toggle also
    /// fires their enable and disable callbacks. There is no m_bInit check, so the slot arrays must
    /// already exist.
    /// </summary>
    public static void RefreshLabel()
    {
        for ( int i=0; i<(int)CommonUI.Max; ++i )
        {
            if ( m_AttachCommonUIs[i] != null )
            {
                if ( m_AttachCommonUIs[i].activeSelf )
                {
                    // SendMessage with default options requires a receiver, so a clone without a
                    // RefreshLabel method makes Unity log an error.
                    m_AttachCommonUIs[i].SendMessage("RefreshLabel");
                }
                else
                {                    
                    m_AttachCommonUIs[i].SetActive(true);
                    m_AttachCommonUIs[i].SendMessage("RefreshLabel");
                    m_AttachCommonUIs[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the single shared clone for type, not a new instance, so every caller gets and
    /// changes the same object. It returns null before Init_BaseUI, for None or any value outside 0
    /// to 20, and for a slot whose load failed. It also returns null for a bundle slot that
    /// Init_BundleUI has not filled yet or that CleanForReload has cleared. Each call resets the
    /// clone's local position and scale to the prefab's, undoing moves made by the previous user.
    /// </summary>
    public static GameObject GetCommonUI(CommonUI type)
    {
        if(m_bInit == false)
        {
            SDebug.Log("Not Init UIManager"+type);
            return null;
        }

        // Values are compared as ints: None (-1) fails the lower bound and Max (21) fails the
        // upper one.
        if(type < CommonUI.Base_Min || type >= CommonUI.Max)
        {
            SDebug.Log("Not Found CommonUI : "+type);
            return null;
        }

        if(m_BaseCommonUIs[(int)type] == null || m_AttachCommonUIs[(int)type] == null)
        {
            return null;
        }

        m_AttachCommonUIs[(int)type].transform.localPosition = m_BaseCommonUIs[(int)type].transform.localPosition;
        m_AttachCommonUIs[(int)type].transform.localScale = m_BaseCommonUIs[(int)type].transform.localScale;

        return m_AttachCommonUIs[(int)type];
    }

    // AddHideObjInCommonUI
    public static void AddHideObjInCommonUI(CommonUI type, GameObject hideObj)
    {
        // Passes hideObj to the popup's AddHideObj handler; when GetCommonUI returns null, the
        // object is not registered and nothing is logged.
        GameObject popupUI = GetCommonUI(type);

        if (popupUI != null)
        {
            popupUI.SendMessage("AddHideObj", hideObj);
        }
    }


    // CinemaSkipBtn
    public static void ShowCinemaSkipBtn(GameObject handlerObj, string handlerFunc)
    {
        // A null handler leaves the button untouched. Otherwise the button must already have been
        // set by InitLobbyScene or InitGameScene. It is shown first, then given the handler object
        // and method name through its CinemaSkipBtn component.
        if (handlerObj == null)
        {
            return;
        }

        m_CinemaSkipBtn.SetActive(true);

        CinemaSkipBtn skipBtn = m_CinemaSkipBtn.GetComponent<CinemaSkipBtn>();
        if (skipBtn != null)
        {
            skipBtn.SetHandlerInfo(handlerObj, handlerFunc);
        }
    }

    /// <summary>
    /// Uses the same button reference as ShowCinemaSkipBtn, so a scene init must also have run
    /// before this is called.
    /// </summary>
    public static void HideCinemaSkipBtn()
    {
        m_CinemaSkipBtn.SetActive(false);
    }



    

    public static void InitLobbyScene()
    {
        // FindChild also reaches an inactive child, unlike GameObject.Find, so the button can be
        // found while hidden; only the Panel_BG path must be active. The button is then hidden so
        // that it appears only through ShowCinemaSkipBtn.
        m_CinemaSkipBtn = GameObject.Find("UI Root/Camera/Anchor(TopRight2)/Panel_BG").transform.FindChild("Button_Skip").gameObject;
        if (m_CinemaSkipBtn == null)
        {
            Debug.LogError("Not Found CinemaSkipBtn");
            return;
        }
        m_CinemaSkipBtn.SetActive(false);
    }

    /// <summary>
    /// Binds the battle HUD for jobType: combo UI, auto-play, skip, skill, item, pet, rush and
    /// potion buttons. It then fills each skill slot from the hero's saved slot info. A missing
    /// required object logs and stops the method at that point, leaving later fields as earlier
    /// scenes set them; only the pet button is optional. The slot lookups are not null-checked, so
    /// each Skill_Btn_i and its Back and Main children must be active in the scene.
    /// </summary>
    public static void InitGameScene(EnumDefine.JobT jobType)
    {
        m_ComboUI = GameObject.Find("ComboUI");
        if(m_ComboUI == null)
        {
            Debug.LogError("Not Found ComboUI");
            return ;
        }

        m_AutoPlayBtn = GameObject.Find("Button_AutoPlay");
        if(m_AutoPlayBtn == null)
        {
            Debug.LogError("Not Found AutoPlayBtn");
            return ;
        }

        m_CinemaSkipBtn = GameObject.Find("Button_Skip");
        if (m_CinemaSkipBtn == null)
        {
            Debug.LogError("Not Found CinemaSkipBtn");
            return;
        }
        m_CinemaSkipBtn.SetActive(false);

        for(int i=0; i<GeneralDefine.m_SkillSlotMax; ++i)
        {
            // GameObject.Find with a path such as Skill_Btn_0/Back matches a child under a parent
            // of that name, and it finds only active objects.
            string slotStr = "Skill_Btn_"+i;
            m_SkillBtns[i] = GameObject.Find(slotStr);
            m_SkillBtnScript[i] = m_SkillBtns[i].GetComponent<ActiveSkillBtn>();
            slotStr = "Skill_Btn_"+i+"/Back";
            m_SkillBackSprs[i] = GameObject.Find(slotStr);
            slotStr = "Skill_Btn_"+i+"/Main";
            m_SkillMainSprs[i] = GameObject.Find(slotStr);
            slotStr = "Skill_Btn_" + i + "/Background";
            m_SkillBackGroundSprs[i] = GameObject.Find(slotStr);
        }



        GameObject ItemSkillBtnObj = GameObject.Find("ItemSkill_Btn");
        if(ItemSkillBtnObj == null)
        {
            Debug.LogError("Not Found ItemActiveSkillBtn");
            return ;
        }
        m_ItemSkillBtnScript = ItemSkillBtnObj.GetComponent<ItemActiveSkillBtn>();
        // The item and pet buttons start hidden here; this method never shows them.
        m_ItemSkillBtnScript.gameObject.SetActive(false);


        GameObject PetSkillBtnObj = GameObject.Find("PetSkill_Btn");
        if (PetSkillBtnObj != null)
        {
            m_PetSkillBtnScript = PetSkillBtnObj.GetComponent<PetActiveSkillBtn>();
            m_PetSkillBtnScript.gameObject.SetActive(false);
        }


        // Reached through FindChild so the rush button is found even when inactive; the
        // SkillButtons Panel on this path must be active.
        m_RushBtn = GameObject.Find("UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel").transform.FindChild("Rush_Btn").gameObject;
        if(m_RushBtn == null)
        {
            Debug.LogError("Not Found Rush Button");
            return ;
        }


        m_HpPotionBtn = GameObject.Find("HPPortion_Btn");
        if(m_HpPotionBtn == null)
        {
            Debug.LogError("Not Found HpPotionBtn");
            return ;
        }


        m_MpPotionBtn = GameObject.Find("MPPortion_Btn");
        if(m_MpPotionBtn == null)
        {
            Debug.LogError("Not Found MpPotionBtn");
            return ;
        }



        // Each slot passes three checks, and any failure disables the button and hides its Back
        // and Main sprites. First, an id of 0 or less marks an empty slot. Second, the skill tree
        // is looked up by jobType and id. Third, the base data is chosen by level. Only a slot
        // that passes all three gets its icon on both sprites and its job, id and level passed to
        // its ActiveSkillBtn.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobType);
        for(int i=0; i<GeneralDefine.m_SkillSlotMax; ++i)
        {
            UIButton btn = m_SkillBtns[i].GetComponent<UIButton>();
            UISprite upSpr = m_SkillBackSprs[i].GetComponent<UISprite>();
            UISprite downSpr = m_SkillMainSprs[i].GetComponent<UISprite>();

            PlayerDataManager.SkillInfo skillInfo = heroInfo.m_SkillSlotInfo[i];

            if(skillInfo.m_Id <= 0)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            SkillTreeJobData tree = FileManager.findSkillTreeJobFromId(jobType, skillInfo.m_Id);
            if(tree == null)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            // Levels are 1-based while SkillBaseID is indexed from 0, so a skill at level 3 reads
            // SkillBaseID[2]. This means m_Lv must be at least 1 for the lookup to stay inside the
            // array.
            SkillBaseData data = FileManager.findSkillBaseFromId(tree.SkillBaseID[skillInfo.m_Lv-1]);
            if(data == null)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            btn.isEnabled = true;
            m_SkillBackSprs[i].SetActive(true);
            m_SkillMainSprs[i].SetActive(true);
            upSpr.spriteName = data.Icon;
            downSpr.spriteName = data.Icon;

            m_SkillBtnScript[i].SetSkillInfo(jobType, skillInfo.m_Id, skillInfo.m_Lv);
        }


        // PVE_Tutorial
        if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TUTORIAL)
        {
            // In tutorial mode the first four slots are overwritten with fixed skill ids at level
            // 10, whatever the hero's saved slots held, so at least four slots must exist. The
            // loop that follows enables every slot and resolves each icon through jobType, not
            // JobT.Min; level 10 reads SkillBaseID[9]. That loop has no null checks on the tree or
            // data, and it stores each slot's info again under jobType.
            m_SkillBtnScript[0].SetSkillInfo(EnumDefine.JobT.Min, 10001, 10);
            m_SkillBtnScript[1].SetSkillInfo(EnumDefine.JobT.Min, 10101, 10);
            m_SkillBtnScript[2].SetSkillInfo(EnumDefine.JobT.Min, 10201, 10);
            m_SkillBtnScript[3].SetSkillInfo(EnumDefine.JobT.Min, 10501, 10);
            for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
            {
                UIButton btn = m_SkillBtns[i].GetComponent<UIButton>();
                UISprite upSpr = m_SkillBackSprs[i].GetComponent<UISprite>();
                UISprite downSpr = m_SkillMainSprs[i].GetComponent<UISprite>();

                btn.isEnabled = true;
                m_SkillBackSprs[i].SetActive(true);
                m_SkillMainSprs[i].SetActive(true);

                SkillTreeJobData tree = FileManager.findSkillTreeJobFromId(jobType, m_SkillBtnScript[i].GetSkillId());
                SkillBaseData data = FileManager.findSkillBaseFromId(tree.SkillBaseID[m_SkillBtnScript[i].GetSkillLv() - 1]);
                upSpr.spriteName = data.Icon;
                downSpr.spriteName = data.Icon;

                m_SkillBtnScript[i].SetSkillInfo(jobType, m_SkillBtnScript[i].GetSkillId(), m_SkillBtnScript[i].GetSkillLv());
            }
        }
    }

    /// <summary>
    /// Same binding as InitGameScene for the tower scene, but without the cinema skip button and
    /// without the tutorial override.
    /// </summary>
    public static void InitInfinityTowerScene(EnumDefine.JobT jobType)
    {
        m_ComboUI = GameObject.Find("ComboUI");
        if (m_ComboUI == null)
        {
            Debug.LogError("Not Found ComboUI");
            return;
        }

        m_AutoPlayBtn = GameObject.Find("Button_AutoPlay");
        if (m_AutoPlayBtn == null)
        {
            Debug.LogError("Not Found AutoPlayBtn");
            return;
        }


        for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
        {
            string slotStr = "Skill_Btn_" + i;
            m_SkillBtns[i] = GameObject.Find(slotStr);
            m_SkillBtnScript[i] = m_SkillBtns[i].GetComponent<ActiveSkillBtn>();
            slotStr = "Skill_Btn_" + i + "/Back";
            m_SkillBackSprs[i] = GameObject.Find(slotStr);
            slotStr = "Skill_Btn_" + i + "/Main";
            m_SkillMainSprs[i] = GameObject.Find(slotStr);
            slotStr = "Skill_Btn_" + i + "/Background";
            m_SkillBackGroundSprs[i] = GameObject.Find(slotStr);
        }



        GameObject ItemSkillBtnObj = GameObject.Find("ItemSkill_Btn");
        if (ItemSkillBtnObj == null)
        {
            Debug.LogError("Not Found ItemActiveSkillBtn");
            return;
        }
        m_ItemSkillBtnScript = ItemSkillBtnObj.GetComponent<ItemActiveSkillBtn>();
        m_ItemSkillBtnScript.gameObject.SetActive(false);


        GameObject PetSkillBtnObj = GameObject.Find("PetSkill_Btn");
        if (PetSkillBtnObj != null)
        {
            m_PetSkillBtnScript = PetSkillBtnObj.GetComponent<PetActiveSkillBtn>();
            m_PetSkillBtnScript.gameObject.SetActive(false);
        }


        // Unlike the other scenes, a missing or inactive Rush_Btn is not treated as an error here;
        // m_RushBtn is then null and the method continues.
        m_RushBtn = GameObject.Find("Rush_Btn");

        m_HpPotionBtn = GameObject.Find("HPPortion_Btn");
        if (m_HpPotionBtn == null)
        {
            Debug.LogError("Not Found HpPotionBtn");
            return;
        }


        m_MpPotionBtn = GameObject.Find("MPPortion_Btn");
        if (m_MpPotionBtn == null)
        {
            Debug.LogError("Not Found MpPotionBtn");
            return;
        }



        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobType);
        for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
        {
            UIButton btn = m_SkillBtns[i].GetComponent<UIButton>();
            UISprite upSpr = m_SkillBackSprs[i].GetComponent<UISprite>();
            UISprite downSpr = m_SkillMainSprs[i].GetComponent<UISprite>();

            PlayerDataManager.SkillInfo skillInfo = heroInfo.m_SkillSlotInfo[i];

            if (skillInfo.m_Id <= 0)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            SkillTreeJobData tree = FileManager.findSkillTreeJobFromId(jobType, skillInfo.m_Id);
            if (tree == null)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            SkillBaseData data = FileManager.findSkillBaseFromId(tree.SkillBaseID[skillInfo.m_Lv - 1]);
            if (data == null)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            btn.isEnabled = true;
            m_SkillBackSprs[i].SetActive(true);
            m_SkillMainSprs[i].SetActive(true);
            upSpr.spriteName = data.Icon;
            downSpr.spriteName = data.Icon;

            m_SkillBtnScript[i].SetSkillInfo(jobType, skillInfo.m_Id, skillInfo.m_Lv);
        }
    }


    /// <summary>
    /// Binds the PvP HUD: combo UI, skill slots, and the item, pet and rush buttons. It then fills
    /// the skill slots with the same three checks as InitGameScene. The auto-play, skip and potion
    /// fields are not assigned here and keep their values from an earlier scene. A missing ComboUI
    /// returns without logging.
    /// </summary>
    public static void InitPvPScene(EnumDefine.JobT jobType)
    {
        m_ComboUI = GameObject.Find("ComboUI");
        if(m_ComboUI == null)
        {
            return ;
        }

        for(int i=0; i<GeneralDefine.m_SkillSlotMax; ++i)
        {
            string slotStr = "Skill_Btn_"+i;
            m_SkillBtns[i] = GameObject.Find(slotStr);
            m_SkillBtnScript[i] = m_SkillBtns[i].GetComponent<ActiveSkillBtn>();
            slotStr = "Skill_Btn_"+i+"/Back";
            m_SkillBackSprs[i] = GameObject.Find(slotStr);
            slotStr = "Skill_Btn_"+i+"/Main";
            m_SkillMainSprs[i] = GameObject.Find(slotStr);
            slotStr = "Skill_Btn_" + i + "/Background";
            m_SkillBackGroundSprs[i] = GameObject.Find(slotStr);
        }

        GameObject ItemSkillBtnObj = GameObject.Find("ItemSkill_Btn");
        if(ItemSkillBtnObj == null)
        {
            Debug.LogError("Not Found ItemActiveSkillBtn");
            return ;
        }
        m_ItemSkillBtnScript = ItemSkillBtnObj.GetComponent<ItemActiveSkillBtn>();
        m_ItemSkillBtnScript.gameObject.SetActive(false);

        GameObject PetSkillBtnObj = GameObject.Find("PetSkill_Btn");
        if (PetSkillBtnObj != null)
        {
            m_PetSkillBtnScript = PetSkillBtnObj.GetComponent<PetActiveSkillBtn>();
            m_PetSkillBtnScript.gameObject.SetActive(false);
        }

        m_RushBtn = GameObject.Find("UI Root/Camera/Anchor(BottomRight)/SkillButtons/Panel").transform.FindChild("Rush_Btn").gameObject;
        if(m_RushBtn == null)
        {
            Debug.LogError("Not Found Rush Button");
            return ;
        }


        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobType);
        for(int i=0; i<GeneralDefine.m_SkillSlotMax; ++i)
        {
            UIButton btn = m_SkillBtns[i].GetComponent<UIButton>();
            UISprite upSpr = m_SkillBackSprs[i].GetComponent<UISprite>();
            UISprite downSpr = m_SkillMainSprs[i].GetComponent<UISprite>();

            PlayerDataManager.SkillInfo skillInfo = heroInfo.m_SkillSlotInfo[i];

            if(skillInfo.m_Id <= 0)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            SkillTreeJobData tree = FileManager.findSkillTreeJobFromId(jobType, skillInfo.m_Id);
            if(tree == null)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            SkillBaseData data = FileManager.findSkillBaseFromId(tree.SkillBaseID[skillInfo.m_Lv-1]);
            if(data == null)
            {
                btn.isEnabled = false;
                m_SkillBackSprs[i].SetActive(false);
                m_SkillMainSprs[i].SetActive(false);
                continue;
            }

            btn.isEnabled = true;
            m_SkillBackSprs[i].SetActive(true);
            m_SkillMainSprs[i].SetActive(true);
            upSpr.spriteName = data.Icon;
            downSpr.spriteName = data.Icon;

            m_SkillBtnScript[i].SetSkillInfo(jobType, skillInfo.m_Id, skillInfo.m_Lv);
        }
    }



    /// <summary>
    /// Passes the persisted auto-play flag to the button's SetEnable handler; m_AutoPlayBtn must
    /// have been set by InitGameScene or InitInfinityTowerScene.
    /// </summary>
    public static void RefreshAutoPlayBtn()
    {
        m_AutoPlayBtn.SendMessage("SetEnable", IsActiveAutoPlay());
    }




    // PF_Inven_Item
    public static void LoadGeneralPrefabRes()
    {
        // The small activity indicator is shown only around the load below, which runs
        // synchronously before the indicator is stopped.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
        LoadPrefabUIEx(ResPFT.PF_Inven_Item, "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d");
        Handheld.StopActivityIndicator();
    }


    /// <summary>
    /// Returns the cached prefab itself rather than a clone, or null if LoadGeneralPrefabRes has
    /// not loaded it.
    /// </summary>
    public static GameObject LoadOriginalPrefab(ResPFT resPrefabT)
    {
        return m_RES_PrefabUIs[(int)resPrefabT];
    }


    /// <summary>
    /// Creates a child instance only while uiObj is null, so a caller can pass the same field
    /// repeatedly and still get a single instance. The clone takes the prefab's name and sits at
    /// the parent's origin with no rotation and unit scale. The prefab must already be cached by
    /// LoadGeneralPrefabRes, since Instantiate throws on a null original.
    /// </summary>
    public static void LoadPrefabUI ( ResPFT resPrefabT, Transform parentTrans, ref GameObject uiObj )
    {
        if ( uiObj == null)
        {
            uiObj = (GameObject)Object.Instantiate(m_RES_PrefabUIs[(int)resPrefabT], Vector3.zero, Quaternion.identity);
            uiObj.name = m_RES_PrefabUIs[(int)resPrefabT].name;
            // The parent is set before the local values so that they are measured in parentTrans's
            // space.
            uiObj.transform.parent = parentTrans;
            uiObj.transform.localPosition = Vector3.zero;
            uiObj.transform.localRotation = Quaternion.identity;
            uiObj.transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// Loads a prefab into m_RES_PrefabUIs once; later calls return at once while the slot is
    /// filled. The bundle is looked up by name in AssetBundleManager and fetched from patchUrl plus
    /// the bundle's name at its version. The asset is then read from it by name. A missing bundle
    /// entry or asset logs and leaves the slot null, so the next call tries again.
    /// </summary>
    private static void LoadPrefabUIEx (ResPFT resPrefabT, string path, string name, string bundleName )
    {
        if (m_RES_PrefabUIs[(int)resPrefabT] == null)
        {
            AssetBundleManager.BundleInfo bundle = AssetBundleManager.GetBundleInfo( bundleName );
            if ( bundle != null )
            {
                string url = NetworkHelper.patchUrl + bundle.name;

                AssetBundle assetBundle = AssetBundleManager.getAssetBundle(url, bundle.version);

                // The asset is loaded by its plain name inside the bundle, so the folder argument
                // is replaced here and the failure log below prints that name.
                path = name;
                m_RES_PrefabUIs[(int)resPrefabT] = assetBundle.Load (path, typeof(GameObject)) as GameObject;
            }
            else
            {
                SDebug.Log ( "Error Get BundleInfo Error : " + bundleName );
            }

            if ( m_RES_PrefabUIs[(int)resPrefabT] == null)
            {
                SDebug.Log ( "Load Fail : " + path );
            }
            else
            {
                // Renaming the cached prefab gives every clone made by LoadPrefabUI this name.
                m_RES_PrefabUIs[(int)resPrefabT].name = name;
            }
        }
    }
}
