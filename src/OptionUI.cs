/*
 * Drives a two-tab options panel: a settings tab of on/off toggles and an info tab with version,
 * account ID, web pages, account transfer, logout and language controls. Nine toggle values live
 * in static ints (1 on, 0 off), so other code can read them through the getters even while no
 * panel exists. LoadOptionInfo fills them from SPlayerPrefs, the button handlers change them and
 * redraw their toggle, and PushCloseBtn writes them back with SaveOptionInfo. Awake blanks all
 * labels, Start fills texts and button visibility and then opens the settings tab, and Update runs
 * a short cooldown and refreshes the transfer label.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionUI : MonoBehaviour
{
    /// <summary>
    /// Tab indices; ESETTING and Min share 0 and Max is 2, so m_TabActiveObjs and m_ContentObjs are
    /// indexed by this value and need at least two entries. None marks that no tab has been opened
    /// yet.
    /// </summary>
    private enum TabT
    {
        None = -1,
        Min = 0,

        ESETTING = 0, // 설정
        GAMEINFO,     // 게임정보

        Max,
    };

    /// <summary>
    /// Rows of the settings tab, 0 through 9 with Max at 10; every per-row array below (names,
    /// on/off labels and the four background arrays) is indexed by this value, so each needs at
    /// least ten entries in the same order.
    /// </summary>
    private enum Tab01ContentT
    {
        None = -1,
        Min = 0,

        BGM = 0,        // 배경음악
        EFFSOUND,       // 효과음
        DISPLAY_DIR,    // 방향표시
        VIBRATE,        // 진동
        PUSHRECV,       // Push 받기

        MYPROFILEIMG,   // 내 프로필 이미지

        FIXED_JOYPAD,   // 조이패드 고정
        DRAG_RUSH,      // 드레그 달리기
        FAR_CAMERA,     // 멀리 보기
        EMOTICON,       // 픽토그램

        Max,
    };

    /// <summary>
    /// Process-wide option state shared by every instance and the static getters; the initializers
    /// act as first-run defaults, because LoadOptionInfo writes them to storage when a key is
    /// missing.
    /// </summary>
    private static int m_PlayBGM = 1;
    private static int m_PlayEffSound = 1;
    private static int m_Vibrate = 1;
    private static int m_RecvPush = 1;

    private static int m_FixedJoypad = 0;
    private static int m_DragRush = 1;
    private static int m_DisplayDir = 1;
    private static int m_FarCamera = 0;
    private static int m_Emoticon = 1;


    public UILabel m_LabelTitle;

    /// <summary>
    /// Both arrays are indexed by TabT: the highlight object of a tab button and the content root
    /// of that tab.
    /// </summary>
    public GameObject[] m_TabActiveObjs;
    public GameObject[] m_ContentObjs;
    public GameObject m_ContentUsingRuleUIObj;

    public static int GetPlayBGM() { return m_PlayBGM; }
    public static int GetPlayEffSound() { return m_PlayEffSound; }
    public static int GetVibrate() { return m_Vibrate; }
    public static int GetRecvPush() { return m_RecvPush; }
    public static int GetFixedJoypad() { return m_FixedJoypad; }
    public static int GetDragRush() { return m_DragRush; }
    public static int GetDisplayDir() { return m_DisplayDir; }
    public static int GetFarCamera() { return m_FarCamera; }
    public static int GetEmoticon() { return m_Emoticon; }

    /// <summary>
    /// Label and background arrays are indexed by Tab01ContentT, except m_LabelTabName, which Start
    /// indexes by tab (0 and 1).
    /// </summary>
    public UILabel[] m_LabelTabName;
    public UILabel[] m_LabelTab01_ContentName;
    public UILabel[] m_LabelTab01_ContentOn;
    public UILabel[] m_LabelTab01_ContentOff;

    /// <summary>
    /// Each settings row has four backgrounds; Tab01_ON always shows exactly two of them, one for
    /// the On side and one for the Off side.
    /// </summary>
    public GameObject[] m_LabelTab01_ContentONActiveBackground;
    public GameObject[] m_LabelTab01_ContentONDeActiveBackground;
    public GameObject[] m_LabelTab01_ContentOFFActiveBackground;
    public GameObject[] m_LabelTab01_ContentOFFDeActiveBackground;

    public UILabel m_LabelCurVerName;
    public UILabel m_LabelCurVerV;

    public UILabel m_LabelKakaoIDName;
    public UILabel m_LabelKakaoIDV;
    public UILabel m_LabelKakaoIDCopy;
    public UILabel m_LabelPublicCafe;
    public UILabel m_LabelServiceGuide;
    public UILabel m_LabelGameQA;
    public UILabel m_LabelIDTransfer;
    public UILabel m_LabelRubyHistory;
    public UILabel m_LabelUsingRule_01;
    public UILabel m_LabelUsingRule_02;
    public UILabel m_LabelPrivateInfoRule;
    public UILabel m_LabelBuyRule;
    public UILabel m_LabelBuyCashRule;
    public UILabel m_LabelBackInUsingRule;
    public UILabel m_LabelCoupon;
    public UILabel m_LabelKakaoUnregister;

    public GameObject m_PublicCafeBtnObj;
    public GameObject m_CouponBtnObj;
    public GameObject m_GameQABtnObj;
    public GameObject m_IDTransfreBtnObj;
    public GameObject m_KakaoLogoutBtnObj;
    public GameObject m_KakaoUnregisterBtnObj;

    public GameObject m_DevLogoutBtnObj;
    public GameObject m_DevChangeKRBtnObj;
    public GameObject m_DevChangeJPBtnObj;
    public GameObject m_DevChangeTWBtnObj;
    public GameObject m_DevChangeSEENBtnObj;
    public GameObject m_DevChangeSEVNBtnObj;
    public GameObject m_DevChangeSEIDBtnObj;
    public GameObject m_DevChangeSETHBtnObj;

    public UIScrollView m_ScrollView;

    // [TW대륙 특화 협의]
    public GameObject m_SetLanguageObj;
    /// <summary>
    /// Filled in Start with one entry per language in m_SubLangList; its selection callback is
    /// OnSelectionChangeLanguage.
    /// </summary>
    public UIPopupList m_SetLanguagePopupList;
    public UILabel m_LabelSetLanguageTitle;
    public UILabel m_LabelSetLanguageDesc;

    // [한국 & 글로벌 알림 기획]
    public GameObject m_BuyRuleBtnObj;
    public GameObject m_BuyCashRuleBtnObj;

    /// <summary>
    /// Starts at None so the first ChangeTab call skips hiding a previous tab.
    /// </summary>
    private TabT m_CurActiveTab = TabT.None;

    /// <summary>
    /// Holds the language picked in the popup until the confirm popup calls ChangeLanguageOK.
    /// </summary>
    private EnumDefine.SubLanguage m_BackupSubLanguage = EnumDefine.SubLanguage.None;
    /// <summary>
    /// EnumDefine.SubLanguage values, stored as ints, that the language popup offers;
    /// OnSelectionChangeLanguage only accepts languages found in this list.
    /// </summary>
    private List<int> m_SubLangList = new List<int>();

    /// <summary>
    /// Seconds left before the transfer button reacts again; PushIDTransferBtn sets it to 1 and
    /// Update counts it down to 0.
    /// </summary>
    private float m_MISPIDTransCoolTime = 0;

    /// <summary>
    /// Passed by ref to UIHelper.LoadPrefabUIEx in GetLoginSelectUI, which fills them with the
    /// login-select prefab and its instance.
    /// </summary>
    private GameObject m_LoginSelectUISrc = null;
    private GameObject m_LoginSelectUI = null;

    /// <summary>
    /// Clears every label and the popup list before Start writes the localized texts, so Start's
    /// Add calls on the popup list begin from the cleared list.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUIPopupListContent(m_SetLanguagePopupList); // [TW대륙 특화 전환시스템 기획]

        UIHelper.ResetUILabelContent(m_LabelTitle);

        UIHelper.ResetUILabelContentArray(m_LabelTabName);
        UIHelper.ResetUILabelContentArray(m_LabelTab01_ContentName);
        UIHelper.ResetUILabelContentArray(m_LabelTab01_ContentOn);
        UIHelper.ResetUILabelContentArray(m_LabelTab01_ContentOff);

        UIHelper.ResetUILabelContent(m_LabelCurVerName);
        UIHelper.ResetUILabelContent(m_LabelCurVerV);

        UIHelper.ResetUILabelContent(m_LabelKakaoIDName);
        UIHelper.ResetUILabelContent(m_LabelKakaoIDV);
        UIHelper.ResetUILabelContent(m_LabelKakaoIDCopy);
        UIHelper.ResetUILabelContent(m_LabelPublicCafe);
        UIHelper.ResetUILabelContent(m_LabelServiceGuide);
        UIHelper.ResetUILabelContent(m_LabelGameQA);
        UIHelper.ResetUILabelContent(m_LabelIDTransfer);
        UIHelper.ResetUILabelContent(m_LabelRubyHistory);
        UIHelper.ResetUILabelContent(m_LabelUsingRule_01);
        UIHelper.ResetUILabelContent(m_LabelUsingRule_02);
        UIHelper.ResetUILabelContent(m_LabelPrivateInfoRule);
        UIHelper.ResetUILabelContent(m_LabelBuyRule);
        UIHelper.ResetUILabelContent(m_LabelBuyCashRule);
        UIHelper.ResetUILabelContent(m_LabelBackInUsingRule);
        UIHelper.ResetUILabelContent(m_LabelCoupon);
        UIHelper.ResetUILabelContent(m_LabelKakaoUnregister);
        UIHelper.ResetUILabelContent(m_LabelSetLanguageTitle);
        UIHelper.ResetUILabelContent(m_LabelSetLanguageDesc);
    }

    /// <summary>
    /// Runs each time the panel is shown: scrolls back to the top, registers this object with the
    /// method name PushCloseBtn for the back button, and locks stage map swiping until OnDisable
    /// unlocks it.
    /// </summary>
    void OnEnable()
    {
        m_ScrollView.ResetPosition();

        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
        UIHelper.LockStageMapSwipe(true);
    }

    /// <summary>
    /// Paired with the lock in OnEnable; closing through PushCloseBtn deactivates the object and so
    /// reaches here.
    /// </summary>
    void OnDisable()
    {
        UIHelper.LockStageMapSwipe(false);
    }

    /// <summary>
    /// Static, so it can run before any panel exists. Each option is read if its key exists;
    /// otherwise the current static value, normally the initializer default, is written as the
    /// stored default, so after this call every key is present.
    /// </summary>
    static public void LoadOptionInfo()
    {
        if (SPlayerPrefs.HasKey("Option_BGM"))
            m_PlayBGM = SPlayerPrefs.GetInt("Option_BGM");
        else
            SPlayerPrefs.SetInt("Option_BGM", m_PlayBGM);

        if (SPlayerPrefs.HasKey("Option_EFFSound"))
            m_PlayEffSound = SPlayerPrefs.GetInt("Option_EFFSound");
        else
            SPlayerPrefs.SetInt("Option_EFFSound", m_PlayEffSound);

        if (SPlayerPrefs.HasKey("Option_DisplayDir"))
            m_DisplayDir = SPlayerPrefs.GetInt("Option_DisplayDir");
        else
            SPlayerPrefs.SetInt("Option_DisplayDir", m_DisplayDir);

        if (SPlayerPrefs.HasKey("Option_Vibrate"))
            m_Vibrate = SPlayerPrefs.GetInt("Option_Vibrate");
        else
            SPlayerPrefs.SetInt("Option_Vibrate", m_Vibrate);

        if (SPlayerPrefs.HasKey("Option_RecvPush"))
            m_RecvPush = SPlayerPrefs.GetInt("Option_RecvPush");
        else
            SPlayerPrefs.SetInt("Option_RecvPush", m_RecvPush);

        if (SPlayerPrefs.HasKey("Option_FixedJoypad"))
            m_FixedJoypad = SPlayerPrefs.GetInt("Option_FixedJoypad");
        else
            SPlayerPrefs.SetInt("Option_FixedJoypad", m_FixedJoypad);

        if (SPlayerPrefs.HasKey("Option_DragRush"))
            m_DragRush = SPlayerPrefs.GetInt("Option_DragRush");
        else
            SPlayerPrefs.SetInt("Option_DragRush", m_DragRush);

        if (SPlayerPrefs.HasKey("Option_FarCamera"))
            m_FarCamera = SPlayerPrefs.GetInt("Option_FarCamera");
        else
            SPlayerPrefs.SetInt("Option_FarCamera", m_FarCamera);

        if (SPlayerPrefs.HasKey("Option_Emoticon"))
            m_Emoticon = SPlayerPrefs.GetInt("Option_Emoticon");
        else
            SPlayerPrefs.SetInt("Option_Emoticon", m_Emoticon);

        // One Save after all reads and defaults commits any defaults that were just written.
        SPlayerPrefs.Save();

        // Only the effect volume is applied here; the int 1 or 0 becomes volume 1.0 or 0.0 for
        // NGUI sounds.
        NGUITools.soundVolume = m_PlayEffSound;
    }

    /// <summary>
    /// Writes all nine statics under the same keys LoadOptionInfo reads; the toggle handlers change
    /// only memory, so choices persist only when this runs, which PushCloseBtn does.
    /// </summary>
    static public void SaveOptionInfo()
    {
        SPlayerPrefs.SetInt("Option_BGM", m_PlayBGM);
        SPlayerPrefs.SetInt("Option_EFFSound", m_PlayEffSound);
        SPlayerPrefs.SetInt("Option_DisplayDir", m_DisplayDir);
        SPlayerPrefs.SetInt("Option_Vibrate", m_Vibrate);
        SPlayerPrefs.SetInt("Option_RecvPush", m_RecvPush);
        SPlayerPrefs.SetInt("Option_FixedJoypad", m_FixedJoypad);
        SPlayerPrefs.SetInt("Option_DragRush", m_DragRush);
        SPlayerPrefs.SetInt("Option_FarCamera", m_FarCamera);
        SPlayerPrefs.SetInt("Option_Emoticon", m_Emoticon);
        SPlayerPrefs.Save();
    }

    /// <summary>
    /// Drops every serialized reference: each array is emptied element by element and then
    /// released, followed by the single references and the cached login UI.
    /// </summary>
    void OnDestroy()
    {
        m_LabelTitle = null;

        for (int i = 0; i < m_TabActiveObjs.Length; i++)
            m_TabActiveObjs[i] = null;
        m_TabActiveObjs = null;

        for (int i = 0; i < m_ContentObjs.Length; i++)
            m_ContentObjs[i] = null;
        m_ContentObjs = null;

        m_ContentUsingRuleUIObj = null;

        for (int i = 0; i < m_LabelTabName.Length; i++)
            m_LabelTabName[i] = null;
        m_LabelTabName = null;

        for (int i = 0; i < m_LabelTab01_ContentName.Length; i++)
            m_LabelTab01_ContentName[i] = null;
        m_LabelTab01_ContentName = null;

        for (int i = 0; i < m_LabelTab01_ContentOn.Length; i++)
            m_LabelTab01_ContentOn[i] = null;
        m_LabelTab01_ContentOn = null;

        for (int i = 0; i < m_LabelTab01_ContentOff.Length; i++)
            m_LabelTab01_ContentOff[i] = null;
        m_LabelTab01_ContentOff = null;

        for (int i = 0; i < m_LabelTab01_ContentONActiveBackground.Length; i++)
            m_LabelTab01_ContentONActiveBackground[i] = null;
        m_LabelTab01_ContentONActiveBackground = null;

        for (int i = 0; i < m_LabelTab01_ContentONDeActiveBackground.Length; i++)
            m_LabelTab01_ContentONDeActiveBackground[i] = null;
        m_LabelTab01_ContentONDeActiveBackground = null;

        for (int i = 0; i < m_LabelTab01_ContentOFFActiveBackground.Length; i++)
            m_LabelTab01_ContentOFFActiveBackground[i] = null;
        m_LabelTab01_ContentOFFActiveBackground = null;

        for (int i = 0; i < m_LabelTab01_ContentOFFDeActiveBackground.Length; i++)
            m_LabelTab01_ContentOFFDeActiveBackground[i] = null;
        m_LabelTab01_ContentOFFDeActiveBackground = null;

        m_LabelCurVerName = null;
        m_LabelCurVerV = null;

        m_LabelKakaoIDName = null;
        m_LabelKakaoIDV = null;
        m_LabelKakaoIDCopy = null;
        m_LabelPublicCafe = null;
        m_LabelServiceGuide = null;
        m_LabelGameQA = null;
        m_LabelIDTransfer = null;
        m_LabelRubyHistory = null;
        m_LabelUsingRule_01 = null;
        m_LabelUsingRule_02 = null;
        m_LabelPrivateInfoRule = null;
        m_LabelBuyRule = null;
        m_LabelBuyCashRule = null;
        m_LabelBackInUsingRule = null;
        m_LabelCoupon = null;
        m_LabelKakaoUnregister = null;

        m_PublicCafeBtnObj = null;
        m_CouponBtnObj = null;
        m_GameQABtnObj = null;
        m_IDTransfreBtnObj = null;
        m_KakaoLogoutBtnObj = null;
        m_KakaoUnregisterBtnObj = null;

        m_DevLogoutBtnObj = null;
        m_DevChangeKRBtnObj = null;
        m_DevChangeJPBtnObj = null;
        m_DevChangeTWBtnObj = null;
        m_DevChangeSEENBtnObj = null;
        m_DevChangeSEVNBtnObj = null;
        m_DevChangeSEIDBtnObj = null;
        m_DevChangeSETHBtnObj = null;

        m_SetLanguageObj = null; // [TW대륙 특화 전환시스템 기획]
        m_SetLanguagePopupList = null;
        m_LabelSetLanguageTitle = null;
        m_LabelSetLanguageDesc = null;

        m_BuyRuleBtnObj = null;
        m_BuyCashRuleBtnObj = null;

        m_LoginSelectUISrc = null;
        m_LoginSelectUI = null;
    }

    /// <summary>
    /// Builds the panel once: hides developer buttons, fills the language popup, writes all label
    /// texts, decides which info buttons show, fills version and ID, then hides all tabs and opens
    /// the settings tab.
    /// </summary>
    void Start()
    {
        m_DevLogoutBtnObj.SetActive(false);
        m_DevChangeKRBtnObj.SetActive(false);
        m_DevChangeJPBtnObj.SetActive(false);
        m_DevChangeTWBtnObj.SetActive(false);
        m_DevChangeSEENBtnObj.SetActive(false);
        m_DevChangeSEVNBtnObj.SetActive(false);
        m_DevChangeSEIDBtnObj.SetActive(false);
        m_DevChangeSETHBtnObj.SetActive(false);

        // These two are null-checked while the other button fields are used directly, so the scene
        // may omit them.
        if (m_BuyRuleBtnObj != null) m_BuyRuleBtnObj.SetActive(false); // [한국 & 글로벌 알림 기획]
        if (m_BuyCashRuleBtnObj != null) m_BuyCashRuleBtnObj.SetActive(false); // [한국 & 글로벌 알림 기획]

        // The language selector is shown only when sub-languages are enabled; otherwise its whole
        // object is hidden.
        if (GeneralDefine.m_UseSubLanguage) // [TW대륙 특화 전환시스템 기획]
        {
            m_SetLanguageObj.SetActive(true);

            // Only two languages are offered, TW and EN_TW; their order here is the order of the
            // popup items.
            m_SubLangList.Clear();
            m_SubLangList.Add((int)EnumDefine.SubLanguage.TW);
            m_SubLangList.Add((int)EnumDefine.SubLanguage.EN_TW);

            for (int i = 0; i < m_SubLangList.Count; i++)
            {
                // Languages whose text entry is missing are skipped, so the popup can end up with
                // fewer items than the list.
                TextData pText = FileManager.findTextDataFromId(EnumDefine.m_SubLanguageTID[m_SubLangList[i]]);
                if (pText == null) continue;

                string kText = string.Empty;
                // m_SubLanguageTDesc chooses whether the item shows the text entry's name or its
                // desc; OnSelectionChangeLanguage compares with the same field, so the two must
                // stay in step.
                if (!EnumDefine.m_SubLanguageTDesc[m_SubLangList[i]]) kText = pText.name;
                else kText = pText.desc;

                m_SetLanguagePopupList.items.Add(kText);
                // Preselects the item for the player's current sub-language; if none matches, the
                // popup value stays as it was.
                if (m_SubLangList[i] == (int)PlayerDataManager.GetSubLanguage())
                    m_SetLanguagePopupList.value = kText;
            }

            // Set after the items and value are filled, so the preselection above cannot reach the
            // handler.
            m_SetLanguagePopupList.onSelectionChange = OnSelectionChangeLanguage;
        }
        else
        {
            m_SetLanguageObj.SetActive(false);
        }

        UIHelper.SetContent(m_LabelTitle, 285);

        // The same text id is used for both tabs and several rows, told apart only by the bool
        // argument of SetContent.
        UIHelper.SetContent(m_LabelTabName[0], 287, false);
        UIHelper.SetContent(m_LabelTabName[1], 287, true);

        UIHelper.SetContent(m_LabelTab01_ContentName[0], 288, false);
        UIHelper.SetContent(m_LabelTab01_ContentName[1], 288, true);
        UIHelper.SetContent(m_LabelTab01_ContentName[2], 289, false);
        UIHelper.SetContent(m_LabelTab01_ContentName[3], 289, true);
        UIHelper.SetContent(m_LabelTab01_ContentName[4], 413, true);  // Push 받기
        UIHelper.SetContent(m_LabelTab01_ContentName[5], 414, false); // 내 프로필 이미지 보기
        UIHelper.SetContent(m_LabelTab01_ContentName[6], 440, false); // 조이패드 고정
        UIHelper.SetContent(m_LabelTab01_ContentName[7], 440, true);  // 드레그 달리기
        UIHelper.SetContent(m_LabelTab01_ContentName[8], 901, false); // 멀리 보기
        // [필드2차] 픽토그램 메시지 허용 및 거부 옵션
        UIHelper.SetContent(m_LabelTab01_ContentName[9], 949, true);     // 픽토그램 보기

        UIHelper.SetContent(m_LabelTab01_ContentOn[0], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[1], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[2], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[3], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[4], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[5], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[6], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[7], 286, false);
        UIHelper.SetContent(m_LabelTab01_ContentOn[8], 902, true);  // 멀리 보기
        UIHelper.SetContent(m_LabelTab01_ContentOn[9], 286, false);

        UIHelper.SetContent(m_LabelTab01_ContentOff[0], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[1], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[2], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[3], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[4], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[5], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[6], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[7], 286, true);
        UIHelper.SetContent(m_LabelTab01_ContentOff[8], 902, false);    // 멀리 보기
        UIHelper.SetContent(m_LabelTab01_ContentOff[9], 286, true);


        UIHelper.SetContent(m_LabelCurVerName, 291);
        // With Kakao enabled the ID caption uses the same id as the version caption with the bool
        // set; otherwise id 425 with the bool set.
        if (GeneralDefine.m_UseKakao)
            UIHelper.SetContent(m_LabelKakaoIDName, 291, true);
        else
            UIHelper.SetContent(m_LabelKakaoIDName, 425, true); // '기기ID'

        UIHelper.SetContent(m_LabelKakaoIDCopy, 413); // Copy
        UIHelper.SetContent(m_LabelPublicCafe, 292); // 우리게임 공식 커뮤니티 바로가기
        UIHelper.SetContent(m_LabelServiceGuide, 292, true); // 게임 이용가이드
        UIHelper.SetContent(m_LabelGameQA, 293); // 고객센터

        // 게스트 유저일 경우 로그인 출력
        EnumDefine.GLLoginT startLoginT = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", (int)EnumDefine.GLLoginT.None);
        // Reads the stored login type, None if never stored; only Guest gets id 5367 here, and
        // Update later rewrites this label each frame with a rule that also counts None.
        if (startLoginT == EnumDefine.GLLoginT.Guest)
            UIHelper.SetContent(m_LabelIDTransfer, 5367, false);
        else
            UIHelper.SetContent(m_LabelIDTransfer, 293, true); // 유저 이전

        UIHelper.SetContent(m_LabelRubyHistory, 851); // 구매 및 결제 내역
        UIHelper.SetContent(m_LabelUsingRule_01, 899, true); // [이용약관_개선]
        UIHelper.SetContent(m_LabelUsingRule_02, 899, true); // [이용약관_개선]
        UIHelper.SetContent(m_LabelPrivateInfoRule, 900); // [이용약관_개선]
        UIHelper.SetContent(m_LabelBuyRule, 899); // 구매시 주의사항
        UIHelper.SetContent(m_LabelBuyCashRule, 900, true); // 결제시 주의사항
        UIHelper.SetContent(m_LabelBackInUsingRule, 949); // 이용약관_개선
        UIHelper.SetContent(m_LabelCoupon, 388); // 쿠폰등록
        UIHelper.SetContent(m_LabelKakaoUnregister, 425); // '계정탈퇴'
        UIHelper.SetContent(m_LabelSetLanguageTitle, 5234); // [TW대륙 특화 전환시스템 기획]

        // While GeneralDefine.m_bReviewOn is set, the community, coupon and help buttons are
        // hidden; otherwise community and help show and the coupon button follows
        // m_bUseCouponInAndroid.
        if (GeneralDefine.m_bReviewOn)
        {
            m_PublicCafeBtnObj.SetActive(false);
            m_CouponBtnObj.SetActive(false);
            m_GameQABtnObj.SetActive(false);
        }
        else
        {
            m_PublicCafeBtnObj.SetActive(true);

            // [GPGS_쿠폰등록] 안드로이드 GPGS 이용 시 설정 [gameObject.SetActive]
            if (GeneralDefine.m_bUseCouponInAndroid) m_CouponBtnObj.SetActive(true);
            else m_CouponBtnObj.SetActive(false);

            m_GameQABtnObj.SetActive(true);
        }

        // 전체로그인 전환
        m_IDTransfreBtnObj.SetActive(true);

        // The Kakao logout and unregister buttons are always hidden from Start.
        m_KakaoLogoutBtnObj.SetActive(false);
        m_KakaoUnregisterBtnObj.SetActive(false);

        UIHelper.SetContent(m_LabelCurVerV, PlayerDataManager.GetBundleVersion());

        // The ID line shows the Kakao game ID or, without Kakao, the stored "user_unique_id"
        // string; PushCopyKakaoID copies whatever this label holds.
        if (GeneralDefine.m_UseKakao)
            m_LabelKakaoIDV.text = KakaoManager.GetMyKakaoGameID();
        else
            m_LabelKakaoIDV.text = SPlayerPrefs.GetString("user_unique_id");

        // Hides every tab highlight and content root before ChangeTab, because ChangeTab only
        // hides the previous tab and here none is recorded.
        for (int i = 0; i < (int)TabT.Max; i++)
        {
            m_TabActiveObjs[i].SetActive(false);
            m_ContentObjs[i].SetActive(false);
        }
        m_ContentUsingRuleUIObj.SetActive(false);

        // TabT.Min equals ESETTING, so the panel opens on the settings tab and its toggles are
        // drawn from the statics.
        ChangeTab(TabT.Min);
    }

    // [TW대륙 특화 전환시스템 기획]
    // OnSelectionChange
    void OnSelectionChangeLanguage(string item)
    {
        // Ignored while the panel object is inactive or sub-languages are off.
        if (!gameObject.activeSelf) return;
        if (!GeneralDefine.m_UseSubLanguage) return;

        // Maps the chosen display string back to a SubLanguage index by checking every index below
        // Max against m_SubLangList and the text entry shown for it. Example: picking the EN_TW
        // text skips all indices not in the list, and stops at (int)EN_TW once its name or desc
        // equals item. If two languages show the same text, the lower index wins.
        int iTargetIndex = -1;
        for (int i = 0; i < (int)EnumDefine.SubLanguage.Max; i++)
        {
            bool bCheckSelect = false;
            for (int j = 0; j < m_SubLangList.Count; j++)
            {
                if (m_SubLangList[j] == i)
                {
                    bCheckSelect = true;
                    break;
                }
            }
            if (!bCheckSelect) continue;

            // Indices whose text id is -1 have no entry to compare and are skipped before any
            // lookup.
            if (EnumDefine.m_SubLanguageTID[i] == -1) continue;

            TextData pText = FileManager.findTextDataFromId(EnumDefine.m_SubLanguageTID[i]);
            if (pText == null) continue;

            if (!EnumDefine.m_SubLanguageTDesc[i] && pText.name == item)
            {
                iTargetIndex = i;
                break;
            }
            else if (EnumDefine.m_SubLanguageTDesc[i] && pText.desc == item)
            {
                iTargetIndex = i;
                break;
            }
        }

        // No match leaves -1 and nothing happens; picking the current language also does nothing.
        if (iTargetIndex < 0 || iTargetIndex >= (int)EnumDefine.SubLanguage.Max)
            return;

        if (iTargetIndex < 0)
            return;
        else if ((int)PlayerDataManager.GetSubLanguage() == iTargetIndex)
            return;

        // The choice is only remembered here; it takes effect after the player confirms the popup,
        // which calls ChangeLanguageOK.
        m_BackupSubLanguage = (EnumDefine.SubLanguage)iTargetIndex;
        UIHelper.PopupUI_SmallSell(5237, ChangeLanguageOK);
    }

    // [TW대륙 특화 전환시스템 기획]
    // ChangeLanguageOK
    void ChangeLanguageOK()
    {
        // Stores the new language first, then reloads both language scripts with it, refreshes
        // live labels and reloads the lobby scene, which rebuilds this panel with the new texts.
        PlayerDataManager.SetSubLanguage(m_BackupSubLanguage);

        FileManager.LoadBaseMultiLanguageScript(m_BackupSubLanguage, true);
        FileManager.LoadMultiLanguageScript(m_BackupSubLanguage, true);
        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    /// <summary>
    /// Switches tabs by hiding the previous highlight and content, hiding the terms sub-panel, and
    /// showing the new ones. Asking for the active tab returns at once without touching any object,
    /// so a terms sub-panel opened by PushEnterUsingRuleUIBtn stays as it is in that case.
    /// </summary>
    void ChangeTab(TabT changeTab)
    {
        if (m_CurActiveTab == changeTab)
            return;

        if (m_CurActiveTab != TabT.None)
        {
            m_TabActiveObjs[(int)m_CurActiveTab].SetActive(false);
            m_ContentObjs[(int)m_CurActiveTab].SetActive(false);
        }
        m_ContentUsingRuleUIObj.SetActive(false);

        m_CurActiveTab = changeTab;

        m_TabActiveObjs[(int)m_CurActiveTab].SetActive(true);
        m_ContentObjs[(int)m_CurActiveTab].SetActive(true);

        // Redraws every toggle of the settings tab from its stored value. Each test is against 0,
        // so any other stored value, such as 2, shows On. The profile image row reads
        // PlayerDataManager instead of a static here.
        if (m_CurActiveTab == TabT.ESETTING)
        {
            // BGM
            if (m_PlayBGM == 0)
                Tab01_ON(Tab01ContentT.Min, false);
            else
                Tab01_ON(Tab01ContentT.Min, true);

            // 효과음
            if (m_PlayEffSound == 0)
                Tab01_ON(Tab01ContentT.EFFSOUND, false);
            else
                Tab01_ON(Tab01ContentT.EFFSOUND, true);

            // 방향표시
            if (m_DisplayDir == 0)
                Tab01_ON(Tab01ContentT.DISPLAY_DIR, false);
            else
                Tab01_ON(Tab01ContentT.DISPLAY_DIR, true);

            // 진동
            if (m_Vibrate == 0)
                Tab01_ON(Tab01ContentT.VIBRATE, false);
            else
                Tab01_ON(Tab01ContentT.VIBRATE, true);

            // PUSH받기
            if (m_RecvPush == 0)
                Tab01_ON(Tab01ContentT.PUSHRECV, false);
            else
                Tab01_ON(Tab01ContentT.PUSHRECV, true);

            // 내 프로필 이미지 보기
            if (PlayerDataManager.GetShowMyImg() == 0)
                Tab01_ON(Tab01ContentT.MYPROFILEIMG, false);
            else
                Tab01_ON(Tab01ContentT.MYPROFILEIMG, true);

            // 조이패드 고정
            if (m_FixedJoypad == 0)
                Tab01_ON(Tab01ContentT.FIXED_JOYPAD, false);
            else
                Tab01_ON(Tab01ContentT.FIXED_JOYPAD, true);

            // 드래그 달리기
            if (m_DragRush == 0)
                Tab01_ON(Tab01ContentT.DRAG_RUSH, false);
            else
                Tab01_ON(Tab01ContentT.DRAG_RUSH, true);

            // 멀리 보기
            if (m_FarCamera == 0)
                Tab01_ON(Tab01ContentT.FAR_CAMERA, false);
            else
                Tab01_ON(Tab01ContentT.FAR_CAMERA, true);

            // 픽토그램
            if (m_Emoticon == 0)
                Tab01_ON(Tab01ContentT.EMOTICON, false);
            else
                Tab01_ON(Tab01ContentT.EMOTICON, true);
        }
    }

    /// <summary>
    /// Shows one row's state through four backgrounds. For On: ON active shown, ON deactive hidden,
    /// OFF active hidden, OFF deactive shown; Off is the exact reverse. content indexes all four
    /// arrays.
    /// </summary>
    void Tab01_ON(Tab01ContentT content, bool bOn)
    {
        if (bOn)
        {
            m_LabelTab01_ContentONActiveBackground[(int)content].SetActive(true);
            m_LabelTab01_ContentONDeActiveBackground[(int)content].SetActive(false);
            m_LabelTab01_ContentOFFActiveBackground[(int)content].SetActive(false);
            m_LabelTab01_ContentOFFDeActiveBackground[(int)content].SetActive(true);
        }
        else
        {
            m_LabelTab01_ContentONActiveBackground[(int)content].SetActive(false);
            m_LabelTab01_ContentONDeActiveBackground[(int)content].SetActive(true);
            m_LabelTab01_ContentOFFActiveBackground[(int)content].SetActive(true);
            m_LabelTab01_ContentOFFDeActiveBackground[(int)content].SetActive(false);
        }
    }

    // 설정
    public void PushESettingBtn()
    {
        // TabT.Min is ESETTING, so this is the settings tab.
        ChangeTab(TabT.Min);
    }

    // 게임정보
    public void PushGameInfoBtn()
    {
        ChangeTab(TabT.GAMEINFO);
    }

    // Tab01 - BGM
    public void PushBGMOnBtn()
    {
        // BGM takes effect at once through SndManager mute; the value is stored only by
        // SaveOptionInfo on close.
        m_PlayBGM = 1;

        SndManager.SetMuteBGM(false);
        Tab01_ON(Tab01ContentT.Min, true);
    }
    public void PushBGMOffBtn()
    {
        m_PlayBGM = 0;

        SndManager.SetMuteBGM(true);
        Tab01_ON(Tab01ContentT.Min, false);
    }

    // Tab01 - EffSound
    public void PushEffSoundOnBtn()
    {
        m_PlayEffSound = 1;

        // Effects volume is set straight from the option, so 1 gives full volume and 0 silence
        // right away.
        NGUITools.soundVolume = m_PlayEffSound;
        Tab01_ON(Tab01ContentT.EFFSOUND, true);
    }
    public void PushEffSoundOffBtn()
    {
        m_PlayEffSound = 0;

        NGUITools.soundVolume = m_PlayEffSound;
        Tab01_ON(Tab01ContentT.EFFSOUND, false);
    }

    // Tab01 - DisplayDir
    public void PushDisplayDirOnBtn()
    {
        // Direction display, vibration, joypad, drag run, far camera and pictogram handlers only
        // set their static and redraw; code that uses them reads the static getters.
        m_DisplayDir = 1;

        Tab01_ON(Tab01ContentT.DISPLAY_DIR, true);
    }
    public void PushDisplayDirOffBtn()
    {
        m_DisplayDir = 0;

        Tab01_ON(Tab01ContentT.DISPLAY_DIR, false);
    }

    // Tab01 - Vibrate
    public void PushVibrateOnBtn()
    {
        m_Vibrate = 1;

        Tab01_ON(Tab01ContentT.VIBRATE, true);
    }
    public void PushVibrateOffBtn()
    {
        m_Vibrate = 0;

        Tab01_ON(Tab01ContentT.VIBRATE, false);
    }

    // Tab01 - Push 메시지
    public void PushPushMsgOnBtn()
    {
        // Besides the stored value, on Android the Java activity is told GCM_On or GCM_Off at
        // once, so the native push state changes before the option is saved.
        m_RecvPush = 1;

        Tab01_ON(Tab01ContentT.PUSHRECV, true);

        // [GCM Push Native On/Off 기능] (안드로이드 10) Native On/Off기능 추가
        if (Application.platform == RuntimePlatform.Android) GeneralDefine.m_AndroidJavaActivity.Call("GCM_On");
    }
    public void PushPushMsgOffBtn()
    {
        m_RecvPush = 0;

        Tab01_ON(Tab01ContentT.PUSHRECV, false);

        // [GCM Push Native On/Off 기능] (안드로이드 10) Native On/Off기능 추가
        if (Application.platform == RuntimePlatform.Android) GeneralDefine.m_AndroidJavaActivity.Call("GCM_Off");
    }

    // [한국 & 글로벌 알림 기획] '루비내역보기' 추가
    public void PushMyRubyHistoryBtn()
    {
        // Asks the server for the ruby history; the result arrives through Recv_MyRubyHistoryOn.
        HttpSendHelper.Instance.SendMsg_RubyHistory();
    }

    // 내 프로필 이미지 On
    public void PushMyProfileImgOnBtn()
    {
        // The profile image buttons only send the request; the toggle and PlayerDataManager change
        // later, when Recv_MyProfileImgOn receives 1 or 0.
        HttpSendHelper.Instance.SendMsg_KaKaoOption(1, 1);
    }

    // 내 프로필 이미지 Off
    public void PushMyProfileImgOffBtn()
    {
        HttpSendHelper.Instance.SendMsg_KaKaoOption(1, 0);
    }

    /// <summary>
    /// Applies the answer to the profile image request; only 1 and 0 are handled and any other
    /// value leaves the state and toggle unchanged.
    /// </summary>
    public void Recv_MyProfileImgOn(int value)
    {
        if (value == 1)
        {
            PlayerDataManager.SetShowMyImg(1);
            Tab01_ON(Tab01ContentT.MYPROFILEIMG, true);
        }
        else if (value == 0)
        {
            PlayerDataManager.SetShowMyImg(0);
            Tab01_ON(Tab01ContentT.MYPROFILEIMG, false);
        }
    }

    public void Recv_MyRubyHistoryOn(int cashrubyamt, int rubyamt)
    {
        // Shows the two amounts in a popup using text id 851, passing cash ruby first and ruby
        // second as the popup arguments.
        UIHelper.PopupUI_SmallOk(851, MyRubyHistoryOK, new object[2] { cashrubyamt, rubyamt });
    }

    /// <summary>
    /// Given as the popup's confirm callback; confirming runs no further step.
    /// </summary>
    void MyRubyHistoryOK()
    {
    }

    // 조이패드 고정 On
    public void PushFixedJoypadOnBtn()
    {
        m_FixedJoypad = 1;

        Tab01_ON(Tab01ContentT.FIXED_JOYPAD, true);
    }

    // 조이패드 고정 Off
    public void PushFixedJoypadOffBtn()
    {
        m_FixedJoypad = 0;

        Tab01_ON(Tab01ContentT.FIXED_JOYPAD, false);
    }

    // 드래그 달리기 On
    public void PushDragRushOnBtn()
    {
        m_DragRush = 1;

        Tab01_ON(Tab01ContentT.DRAG_RUSH, true);
    }

    // 드래그 달리기 Off
    public void PushDragRushOffBtn()
    {
        m_DragRush = 0;

        Tab01_ON(Tab01ContentT.DRAG_RUSH, false);
    }

    // 멀리 보기 On
    public void PushFarCameraOnBtn()
    {
        m_FarCamera = 1;

        Tab01_ON(Tab01ContentT.FAR_CAMERA, true);
    }

    // 멀리 보기 Off (Default)
    public void PushFarCameraOffBtn()
    {
        m_FarCamera = 0;

        Tab01_ON(Tab01ContentT.FAR_CAMERA, false);
    }

    // [필드2차] 픽토그램
    public void PushEmoticonOnBtn()
    {
        m_Emoticon = 1;

        Tab01_ON(Tab01ContentT.EMOTICON, true);
    }
    public void PushEmoticonOffBtn()
    {
        m_Emoticon = 0;

        Tab01_ON(Tab01ContentT.EMOTICON, false);
    }

    // '카카오 닉네임' 카피
    public void PushCopyKakaoID()
    {
        // Copies the ID label text: on Android through the Java activity, on other platforms
        // except iPhone through CommonHelper. On iPhone nothing is copied, but the confirmation
        // popup below still appears.
        if (Application.platform == RuntimePlatform.Android) GeneralDefine.m_AndroidJavaActivity.Call("SetClipBoard", m_LabelKakaoIDV.text);
        else if (Application.platform != RuntimePlatform.IPhonePlayer) CommonHelper.SetClipBoard(m_LabelKakaoIDV.text);

        if (GeneralDefine.m_UseKakao)
            UIHelper.PopupUI_SmallOk(415, null);
        else
            UIHelper.PopupUI_SmallOk(436, null);
    }

    // '공식 커뮤니티 바로가기'
    public void PushGoCafeBtn()
    {
        // Blocked with popup 5232 while CommonHelper.IsPartyState is true; otherwise opens the
        // lobby web view on the link from the title scene's maintenance info. If no web view is
        // found nothing opens.
        if (CommonHelper.IsPartyState())
        {
            UIHelper.PopupUI_SmallOk(5232, null);
            return;
        }

        GameObject webView = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView != null)
        {
            webView.SetActive(true);
            Popup_BasicWebViewUI script = webView.GetComponent<Popup_BasicWebViewUI>();
            // Web views here take a text id for the title with a bool, a URL, an empty string and
            // no callback; the four terms buttons below differ only in id, bool and URL.
            script.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 292, false, TitleScene.GetMaintenceInfo().GetLink(), string.Empty, null);
        }
    }

    // '게임 이용가이드'
    public void PushServiceGuideBtn()
    {
        // Shows only a popup with text id 133, not a web page.
        UIHelper.PopupUI_SmallOk(133, null);
    }

    // '게임 Q&A' 웹뷰를 띄운다.
    public void PushGameQABtn()
    {
        GameObject webView = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView != null)
        {
            webView.SetActive(true);
            Popup_BasicWebViewUI script = webView.GetComponent<Popup_BasicWebViewUI>();
            script.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 293, false, NetworkHelper.GetGameHelpUrl(), string.Empty, null);
        }
    }

    // 전체로그인 전환 '유저 이전'
    public void PushIDTransferBtn()
    {
        // MIS 타입 404 : 차단 요청
        if (CommonHelper.IsPartyState())
        {
            UIHelper.PopupUI_SmallOk(5232, null);
            return;
        }

        // A one-second cooldown: a second press within about a second returns silently. Example:
        // pressing at t=0 sets 1.0; Update subtracts deltaTime each frame, so at 60 fps the button
        // works again after about 60 frames.
        if (m_MISPIDTransCoolTime > 0) return;
        else m_MISPIDTransCoolTime = 1.0f;

        // 게스트 유저일 경우 로그인 페이지로 전환
        EnumDefine.GLLoginT loginT = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", (int)EnumDefine.GLLoginT.None);
        // Guests and players with no stored login type are sent to the login selection popup;
        // players with any other login type get a logout confirm that leads to LogOutInGL_OK.
        if (loginT == EnumDefine.GLLoginT.Guest || loginT == EnumDefine.GLLoginT.None)
        {
            // Loads the login popup under the UI camera when needed; if the camera or prefab is
            // not found, m_LoginSelectUI stays null and nothing opens.
            GetLoginSelectUI();

            if (m_LoginSelectUI != null)
            {
                m_LoginSelectUI.SetActive(true);
                // Opens the popup in its in-option mode through SendMessage, so the receiver needs
                // an Open method that takes a LoginT.
                m_LoginSelectUI.SendMessage("Open", Popup_LoginSelectUI.LoginT.InOption);
            }
        }
        else
        {
            UIHelper.PopupUI_SmallSell(294, LogOutInGL_OK);
        }
    }

    // '계정 전환'
    public void PushKakaoLogoutBtn()
    {
        // Confirm popup 294 whose OK runs LogOutKatokOKPopup.
        UIHelper.PopupUI_SmallSell(294, LogOutKatokOKPopup);
    }

    // [단말 바인딩 보류 기획] 게스트 로그인 바인딩 완료 시 팝업 출력
    public void RecvZalmeviaBindSuccess()
    {
        // Only shows popup 5368 with no follow-up.
        UIHelper.PopupUI_SmallOk(5368, null);
    }

    public void LogOutInSE_OK()
    {
    }

    public void LogOutInTW_OK()
    {
    }

    /// <summary>
    /// Finishes the same way as other logouts, through RecvLogoutComplete.
    /// </summary>
    public void RecvLogOutInTW_OK()
    {
        RecvLogoutComplete();
    }

    /// <summary>
    /// Signs out of the provider matching the stored login type (Facebook or Google Plus; other
    /// types skip this), then wipes local data. The type must be read before RecvLogoutComplete,
    /// because DeleteAll removes it.
    /// </summary>
    public void LogOutInGL_OK()
    {
        EnumDefine.GLLoginT loginT = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", (int)EnumDefine.GLLoginT.None);
        if (loginT == EnumDefine.GLLoginT.Facebook)
        {
            FacebookManager.Logout();
        }
        else if (loginT == EnumDefine.GLLoginT.GooglePlus)
        {
            GPGHelper.Logout();
        }

        RecvLogoutComplete();
    }

    /// <summary>
    /// Quits the application after logout, so the next launch starts from cleared storage.
    /// </summary>
    public void LogOutKatokOK()
    {
        UIHelper.ApplicationQuit();
    }

    // '게스트 유저', '카카오' 로그아웃 완료 처리
    public void RecvLogoutComplete()
    {
        // Deletes every stored key, options included; after the quit that follows, the statics
        // start from their initializers and LoadOptionInfo writes those back as defaults.
        SPlayerPrefs.DeleteAll();
        SPlayerPrefs.Save();

        // The app quits only after the player confirms popup 295.
        UIHelper.PopupUI_SmallOk(295, LogOutKatokOK);
    }

    // '계정 전환'
    public void LogOutKatokOKPopup()
    {
        // Network player info is reset on both paths. With Kakao, the login packet flag is
        // cleared, the Kakao logout calls RecvLogoutComplete when done, and the chat connection is
        // closed. Without Kakao the app quits at once without clearing stored data.
        PlayerDataManager.ResetInfoForNetwork();

        if (GeneralDefine.m_UseKakao)
        {
            // 패킷을 다시 받을 수 있도록 한다.
            PlayerDataManager.SetRecvLoginPacket(false);
            KakaoManager.Instance.Logout(RecvLogoutComplete);

            TcpChatNetworks.Instance.Disconnect(); // 채팅통신 사용
        }
        else
            LogOutKatokOK();
    }

    /// <summary>
    /// Sends the leave-game request; it runs from the confirm popup opened by PushUnregisterBtn.
    /// </summary>
    public void UnregisterOKPopup()
    {
        HttpSendHelper.Instance.SendMsg_LeaveGame();
    }

    // '계정 탈퇴' 버튼 클릭
    public void PushUnregisterBtn()
    {
        // Opens the extended confirm popup with no cancel callback and UnregisterOKPopup as
        // confirm, using text ids 301 and 411.
        UIHelper.PopupUI_SmallSellEX(null, UnregisterOKPopup, 301, true, 411, true, 411, false);
    }

    /// <summary>
    /// Removes the back-button entry registered in OnEnable, saves options, then hides the panel,
    /// which triggers OnDisable and unlocks map swiping.
    /// </summary>
    public void PushCloseBtn()
    {
        UIHelper.BackRemove();

        SaveOptionInfo();

        gameObject.SetActive(false);
    }

    public void PushCounponBtn()
    {
        // Forwards the coupon press to the object named "_LobbyScene" with SendMessage; if that
        // object is not in the scene nothing happens.
        GameObject desObj = GameObject.Find("_LobbyScene");
        if (desObj != null)
            desObj.SendMessage("PushCounponBtn");
    }

    /// <summary>
    /// Replaces both tab contents with the terms sub-panel without changing m_CurActiveTab or the
    /// tab highlights.
    /// </summary>
    public void PushEnterUsingRuleUIBtn()
    {
        m_ContentObjs[(int)TabT.GAMEINFO].SetActive(false);
        m_ContentObjs[(int)TabT.ESETTING].SetActive(false);
        m_ContentUsingRuleUIObj.SetActive(true);
    }

    // '구매시 유의사항'
    // '게임 이용 약관'
    public void PushUsingRuleBtn() // 이용약관_개선
    {
        // Opens the agreement URL in the lobby web view with title 899 and the bool set; no party
        // check here, unlike the two transaction pages below.
        GameObject webView = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView != null)
        {
            webView.SetActive(true);
            Popup_BasicWebViewUI script = webView.GetComponent<Popup_BasicWebViewUI>();
            script.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 899, true, NetworkHelper.GetGameAgreementUrl(), string.Empty, null);
        }
    }

    // '개인정보 취급방침'
    public void PushPrivateInfoRuleBtn() // 이용약관_개선
    {
        // Same web view with title 900, bool cleared and the privacy URL.
        GameObject webView = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView != null)
        {
            webView.SetActive(true);
            Popup_BasicWebViewUI script = webView.GetComponent<Popup_BasicWebViewUI>();
            script.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 900, false, NetworkHelper.GetGamePrivacyUrl(), string.Empty, null);
        }
    }

    // '거래(정책) 조건'
    public void PushTransactionBtn() // 거래조항 수정
    {
        // MIS 타입 404 : 차단 요청
        if (CommonHelper.IsPartyState())
        {
            UIHelper.PopupUI_SmallOk(5232, null);
            return;
        }

        // Opens NetworkHelper.game_legal_Url unless a party is active, in which case popup 5232
        // shows instead.
        GameObject webView = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView != null)
        {
            webView.SetActive(true);
            Popup_BasicWebViewUI script = webView.GetComponent<Popup_BasicWebViewUI>();
            script.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 899, false, NetworkHelper.game_legal_Url, string.Empty, null);
        }
    }

    // '결제 내역 동의 및 취소정책'
    public void PushBuyCashRuleBtn() // 거래조항 수정
    {
        // MIS 타입 404 : 차단 요청
        if (CommonHelper.IsPartyState())
        {
            UIHelper.PopupUI_SmallOk(5232, null);
            return;
        }

        // Like PushTransactionBtn but title 900 with the bool set and
        // NetworkHelper.game_shikin_Url.
        GameObject webView = UIHelper.GetBasicWebViewUI_InLobby();
        if (webView != null)
        {
            webView.SetActive(true);
            Popup_BasicWebViewUI script = webView.GetComponent<Popup_BasicWebViewUI>();
            script.SetInfo(Popup_BasicWebViewUI.StyleT.SingleView, 900, true, NetworkHelper.game_shikin_Url, string.Empty, null);
        }
    }

    // 이용약관 화면에서 뒤로 가기
    public void PushBackInUsingRule()
    {
        // Leaves the terms sub-panel for the info tab content, which matches the tab that was
        // active when it was entered.
        m_ContentObjs[(int)TabT.GAMEINFO].SetActive(true);
        m_ContentObjs[(int)TabT.ESETTING].SetActive(false);
        m_ContentUsingRuleUIObj.SetActive(false);
    }

    /// <summary>
    /// Developer language switch: reloads both language scripts and the lobby scene with a fixed
    /// language, without storing it in PlayerDataManager as ChangeLanguageOK does. Start always
    /// hides these buttons.
    /// </summary>
    public void PushDevChangeKRBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.Min, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.Min, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    public void PushDevChangeJPBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.JP, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.JP, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    public void PushDevChangeTWBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.TW, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.TW, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    public void PushDevChangeSEENBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.SE, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.SE, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    public void PushDevChangeVNBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.VN, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.VN, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    public void PushDevChangeIDBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.ID, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.ID, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    public void PushDevChangeTHBtn()
    {
        FileManager.LoadBaseMultiLanguageScript(EnumDefine.SubLanguage.TH, true);
        FileManager.LoadMultiLanguageScript(EnumDefine.SubLanguage.TH, true);

        UIManager.RefreshLabel();

        ResetScene.LoadLevel("03_LobbyScene", true);
    }

    // 전체로그인 전환 하위호환성이 아닌 완전한 형태의 로그인으로 연장됨
    GameObject GetLoginSelectUI()
    {
        // Looks up the UI camera by its full hierarchy path; the prefab is placed under that
        // camera's transform.
        GameObject camObj = GameObject.Find("_SceneRoot/UI Root/Camera");
        if (camObj != null)
        {
            // Loads PF_Popup_LoginSelectUI from the BasicUI.unity3d bundle path into the two
            // cached fields passed by ref; if the camera is missing, whatever the field already
            // holds is returned.
            UIHelper.LoadPrefabUIEx(camObj.transform, ref m_LoginSelectUISrc, ref m_LoginSelectUI, "UIs/__Basic/__TitleScene/", "PF_Popup_LoginSelectUI", "BasicUI.unity3d");
        }

        return m_LoginSelectUI;
    }

    /// <summary>
    /// Runs every frame while the panel is active: counts the transfer cooldown down and clamps it
    /// at 0, then rereads the login type from SPlayerPrefs.
    /// </summary>
    void Update()
    {
        m_MISPIDTransCoolTime -= Time.deltaTime;
        if (m_MISPIDTransCoolTime < 0) m_MISPIDTransCoolTime = 0;

        // 게스트 유저일 경우 로그인 출력
        EnumDefine.GLLoginT loginT = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", (int)EnumDefine.GLLoginT.None);
        // Guest or None shows id 5367, any other type 293 with the bool set, so the label follows
        // login changes made while the panel is open.
        if (loginT == EnumDefine.GLLoginT.Guest || loginT == EnumDefine.GLLoginT.None) UIHelper.SetContent(m_LabelIDTransfer, 5367);
        else UIHelper.SetContent(m_LabelIDTransfer, 293, true);
    }
};
