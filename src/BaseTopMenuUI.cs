/*
 * Drives the lobby's top menu bar by polling player data in Update and redrawing the counters for
 * play keys, horns, gold, ruby and FS points, the mail new-mark, and a ticket display that
 * replaces the torch and horn groups while certain screens are open. Awake finds the private
 * labels by child path and resets every label. Start writes the fixed texts and tints the shop
 * sprites once, based on the shop lock. Each counter is compared with a backup field so its text
 * is rebuilt only on change, and gold, ruby and FS points roll from the last settled value to the
 * new one over one second. The purchase handlers share a lock check and a party-screen check, then
 * send a shop kind string to the lobby object.
 */
using UnityEngine;

public class BaseTopMenuUI : MonoBehaviour 
{
    /// <summary>
    /// Every purchase handler reads the LobbyScene component from this object and sends
    /// PushShopBtnKind to it, so it must be assigned before any button is pressed.
    /// </summary>
    public	GameObject      m_LobbySceneObj = null;     //!< 上部メニューで使用

    /// <summary>
    /// Active while the mail list is not empty or a new mark is forced, as decided each frame in
    /// Update.
    /// </summary>
    public  GameObject      m_NewMarkMailBoxObj = null;

    /// <summary>
    /// The torch and horn groups are hidden while a ticket mode is active, and m_AdventDspObj is
    /// shown in their place.
    /// </summary>
    public  GameObject      m_TorchDspObj = null;
    public  GameObject      m_HornDspObj = null;
    public  GameObject      m_AdventDspObj = null;

    /// <summary>
    /// m_LabelAdventT gets a fixed text in Start, while m_LabelAdventD shows the current ticket
    /// count over its maximum.
    /// </summary>
    public  UILabel         m_LabelAdventT = null;
    public  UILabel         m_LabelAdventD = null;

    /// <summary>
    /// These buttons are read only in Start, where their disabledColor or defaultColor tints the
    /// matching shop sprite.
    /// </summary>
    public  UIButton        m_TorchBtn = null;
    public  UIButton        m_HornBtn = null;
    public  UIButton        m_RubyBtn = null;
    public  UIButton        m_GoldBtn = null;

    public  UISprite        m_GoShopInTorchSprite = null;
    public  UISprite        m_GoShopInHornSprite = null;
    public  UISprite        m_GoShopInRubySprite = null;
    public  UISprite        m_GoShopInGoldSprite = null;

    /// <summary>
    /// These are resolved in Awake from paths under this object, so renaming those children in the
    /// prefab breaks the lookup.
    /// </summary>
    private GameObject      m_PlayKeyChargeTimeObj = null;
    private GameObject      m_HornChargeTimeObj = null;

    private UILabel         m_LabelPlayKey = null;
    private UILabel         m_LabelPlayKeyChargeTime = null;
    private UILabel         m_LabelHorn = null;
    private UILabel         m_LabelHornChargeTime = null;
    private UILabel         m_LabelGold = null;
    private UILabel         m_LabelRuby = null;
    private UILabel         m_LabelFSPoint = null;

    public  UILabel         m_LabelCamPlay = null;
    public  UILabel         m_LabelChat = null;
    public  UILabel         m_LabelMailBox = null;
    public  UILabel         m_LabelSetting = null;

	/// <summary>
	/// The -99 and -1 start values make the first Update see a change from any real count or
	/// remaining time and write the label once.
	/// </summary>
	int		                m_BackupPlayKey       = -99;
	int		                m_PrevPlayKeyChargeTime = -1;
	int		                m_BackupHorn          = -99;
	int 	                m_PrevHornChargeTime  = -1;
    int                     m_BackupGold          = -99;
    /// <summary>
    /// Start value of the gold roll, so the first display counts up from 0 to the current gold over
    /// one second.
    /// </summary>
    int                     m_PrevGold            = 0;
    /// <summary>
    /// The flag marks a running roll, and the elapsed seconds are clamped to 1.0 when it ends.
    /// </summary>
    bool                    m_bStartAniGold       = false;
    float                   m_fPassTimeGold       = 0f;
    int                     m_BackupRuby          = -99;
    int                     m_PrevRuby            = 0;
    bool                    m_bStartAniRuby       = false;
    float                   m_fPassTimeRuby       = 0f;
    int                     m_BackupFSPoint       = -99;
    int                     m_PrevFSPoint         = 0;
    bool                    m_bStartAniFSPoint    = false;
    float                   m_fPassTimeFSPoint    = 0f;

    /// <summary>
    /// Unity runs Awake before Start and Update, so the labels found here exist before anything
    /// writes into them.
    /// </summary>
    private void Awake()
    {
        m_PlayKeyChargeTimeObj  = UIHelper.FindGameObject(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_PlayKey/Label_PlayKeyChargeTime");
        m_LabelPlayKey  = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_PlayKey/Label");
        m_LabelPlayKeyChargeTime  = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_PlayKey/Label_PlayKeyChargeTime");
        m_HornChargeTimeObj = UIHelper.FindGameObject(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_Horn/Label_HornChargeTime");
        m_LabelHorn  = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_Horn/Label");
        m_LabelHornChargeTime  = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_Horn/Label_HornChargeTime");
        m_LabelGold  = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_Gold/Label");
        m_LabelRuby  = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_Ruby/Label");
        m_LabelFSPoint = UIHelper.FindLabel(gameObject, "Anchor(TopLeft)/Panel/Button_Purchase_FSPoint/Label");

        // The reset covers the inspector-assigned labels and the path-found labels alike, before
        // Start and Update write into them.
        UIHelper.ResetUILabelContent(m_LabelAdventT);
        UIHelper.ResetUILabelContent(m_LabelAdventD);
        UIHelper.ResetUILabelContent(m_LabelPlayKey);
        UIHelper.ResetUILabelContent(m_LabelPlayKeyChargeTime);
        UIHelper.ResetUILabelContent(m_LabelHorn);
        UIHelper.ResetUILabelContent(m_LabelHornChargeTime);
        UIHelper.ResetUILabelContent(m_LabelGold);
        UIHelper.ResetUILabelContent(m_LabelRuby);
        UIHelper.ResetUILabelContent(m_LabelFSPoint);
        UIHelper.ResetUILabelContent(m_LabelCamPlay);
        UIHelper.ResetUILabelContent(m_LabelChat);
        UIHelper.ResetUILabelContent(m_LabelMailBox);
        UIHelper.ResetUILabelContent(m_LabelSetting);
    }

    /**
    @brief ショップからロックされているか
    @return true=ロック中
    */
    bool IsShopLock()
    {
        // The shop counts as unlocked once the stage before the open-mode record's Open_StageID is
        // cleared. For example, Open_StageID 5 checks stage 4.
        OpenModeData openModeData = FileManager.findOpenModeFromId(14);
        int OpenStageId = openModeData.Open_StageID - 1;
        if (!CommonHelper.IsClearStage(OpenStageId)) { return true; }

        return false;
    }

    /// <summary>
    /// Drops every reference this component holds to UI objects when it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_TorchDspObj = null;
        m_HornDspObj = null;
        m_AdventDspObj = null;

        m_LabelAdventT = null;
        m_LabelAdventD = null;

        m_TorchBtn = null;
        m_HornBtn = null;
        m_RubyBtn = null;
        m_GoldBtn = null;

        m_GoShopInTorchSprite = null;
        m_GoShopInHornSprite = null;
        m_GoShopInRubySprite = null;
        m_GoShopInGoldSprite = null;

        m_LobbySceneObj = null;

        m_NewMarkMailBoxObj = null;

        m_PlayKeyChargeTimeObj = null;
        m_HornChargeTimeObj = null;
        m_LabelPlayKey = null;
        m_LabelPlayKeyChargeTime = null;
        m_LabelHorn = null;
        m_LabelHornChargeTime = null;
        m_LabelGold = null;
        m_LabelRuby = null;
        m_LabelFSPoint = null;

        m_LabelCamPlay = null;
        m_LabelChat = null;
        m_LabelMailBox = null;
        m_LabelSetting = null;
    }
		
    void Start()
    {
        UIHelper.SetLabelContent(m_LabelCamPlay,	919, true);
        UIHelper.SetLabelContent(m_LabelChat,		706, false);
        UIHelper.SetLabelContent(m_LabelMailBox,	706, true);
        UIHelper.SetLabelContent(m_LabelSetting,	707, false);
        UIHelper.SetLabelContent(m_LabelAdventT,	5336, false);   // 冒険ﾁｹｯﾄ残数

        // The gold shortcut sprite is always hidden here. The other three sprites are tinted once
        // by lock state, so clearing the stage later does not retint them while this object lives.
        m_GoShopInGoldSprite.gameObject.SetActive(false);
        //ショップがロックされているか
        if (IsShopLock() == true)
        {
            // Using the button's own disabled colour makes the sprite match a disabled button's
            // look.
            m_GoShopInTorchSprite.color = m_TorchBtn.disabledColor;
            m_GoShopInHornSprite.color  = m_HornBtn.disabledColor;
            m_GoShopInRubySprite.color  = m_RubyBtn.disabledColor;
        }
        else
        {
            m_GoShopInTorchSprite.color = m_TorchBtn.defaultColor;
            m_GoShopInHornSprite.color  = m_HornBtn.defaultColor;
            m_GoShopInRubySprite.color  = m_RubyBtn.defaultColor;
        }
    }

    /**
    @brief 冒険ﾁｹｯﾄen使用中
    @return true=使用中
    */
    bool IsAdventTicketMode()
    {
        // Returns true only when the feature flag is on and one of three screens is active: the
        // quest list, the raid UI in ADVENT game mode, or the party wait room with ADVENT stage
        // clear type.
        if (GeneralDefine.m_bUseAdventPrivateTicket == false) { return false; }

        // 冒険ｸｴｽﾄ一覧
        GameObject AdventQuestList = GameObject.Find("PF_AdventQuestList");
        if (AdventQuestList != null && AdventQuestList.activeSelf) { return true; }

        // ﾚｲﾄﾞ
        GameObject RaidUI = GameObject.Find("PF_RaidUI");
        if (RaidUI != null && RaidUI.activeSelf)
        {
            // GetComponent is not null-checked, so an active object with this name must carry the
            // RaidModeUI component.
            RaidModeUI script = RaidUI.GetComponent<RaidModeUI>();
            if (script.GetCurGameModeType() == EnumDefine.GameModeT.ADVENT) { return true; }
        }

        // Wait_Party
        GameObject WaitPartyUI = GameObject.Find("PF_WaitRoom_PartyUI");
        if (WaitPartyUI != null && WaitPartyUI.activeSelf)
        {
            WaitRoom_PartyUI script = WaitPartyUI.GetComponent<WaitRoom_PartyUI>();
            if (script.GetStageClearT() == EnumDefine.StageClearT.ADVENT) { return true; }
        }

        return false;
    }

    /**
    @brief 無限の塔ﾁｹｯﾄen使用中
    @return true=使用中
    */
    bool IsInfinityTowerTicketMode()
    {
        // Returns true only when its flag is on and an object named PF_InfinityTower is found
        // active.
        if (GeneralDefine.m_bUseInfinityTowerPrivateTicket == false) { return false; }

        // 無限の塔
        GameObject InfinityTower = GameObject.Find("PF_InfinityTower");
        if (InfinityTower != null && InfinityTower.activeSelf) { return true; }

        return false;
    }

    void Update () 
    {
        // SetActive is called only when the wanted state differs from the current one, so the mark
        // is not reset every frame.
        if (MailBoxUI.GetMailListNum() > 0 || MailBoxUI.IsForceNewMark())
        {
            if (m_NewMarkMailBoxObj.activeSelf == false) { m_NewMarkMailBoxObj.SetActive(true); }
        }
        else
        {
            if (m_NewMarkMailBoxObj.activeSelf == true) { m_NewMarkMailBoxObj.SetActive(false); }
        }

        // In ticket mode the torch and horn groups are swapped for the ticket group, and the label
        // shows the count over its maximum, such as 3/5.
        if (IsAdventTicketMode() || IsInfinityTowerTicketMode())
        {
            if (m_TorchDspObj.activeSelf) { m_TorchDspObj.SetActive(false); }
            if (m_HornDspObj.activeSelf) { m_HornDspObj.SetActive(false); }

            if (m_AdventDspObj.activeSelf == false) { m_AdventDspObj.SetActive(true); }

            // The advent check runs first, so if both modes are true the advent count is shown.
            if (IsAdventTicketMode())
            {
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0}/{1}", PlayerDataManager.GetAdventTicket(), GeneralDefine.m_MaxAdventPrivateTicket);
                m_LabelAdventD.text = GeneralDefine.m_SB.ToString();
            }
            else if (IsInfinityTowerTicketMode())
            {
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0}/{1}", PlayerDataManager.GetInfinityTowerTicket(), GeneralDefine.m_MaxInfinityTowerPrivateTicket);
                m_LabelAdventD.text = GeneralDefine.m_SB.ToString();
            }
        }
        else
        {
            if (m_TorchDspObj.activeSelf == false) { m_TorchDspObj.SetActive(true); }
            if (m_HornDspObj.activeSelf == false) { m_HornDspObj.SetActive(true); }

            if (m_AdventDspObj.activeSelf) { m_AdventDspObj.SetActive(false); }
        }

        //松明
        UpdatePlayKeyChargeTime();
        // The backup keeps the uncapped count, so the comparison with the maximum below uses the
        // real value.
        if (m_BackupPlayKey != PlayerDataManager.GetPlayKey())
        {
            m_BackupPlayKey = PlayerDataManager.GetPlayKey();

            GeneralDefine.m_SB.Length = 0;

            int DspNum = PlayerDataManager.GetPlayKey();
            // Only the shown number is capped. A count of 1200 appears as 999 over the maximum.
            if (DspNum > 999) { DspNum = 999; }

            GeneralDefine.m_SB.AppendFormat("{0}/{1}", DspNum, PlayerDataManager.GetMaxTorchNum());
            m_LabelPlayKey.text = GeneralDefine.m_SB.ToString();

            // The recharge timer is shown only while the count is below the maximum.
            if (m_BackupPlayKey < PlayerDataManager.GetMaxTorchNum())
            {
                m_PlayKeyChargeTimeObj.SetActive(true);
            }
            else
            {
                m_PlayKeyChargeTimeObj.SetActive(false);
            }
        }

        //ホーン
        UpdateHornChargeTime();
        // The horn section mirrors the torch section: uncapped backup, display capped at 999,
        // timer shown only below the maximum.
        if (m_BackupHorn != PlayerDataManager.GetHorn())
        {
            m_BackupHorn = PlayerDataManager.GetHorn();

            GeneralDefine.m_SB.Length = 0;

            int DspNum = PlayerDataManager.GetHorn();
            if (DspNum > 999) { DspNum = 999; }

            GeneralDefine.m_SB.AppendFormat("{0}/{1}", DspNum, PlayerDataManager.GetMaxHornNum());
            m_LabelHorn.text = GeneralDefine.m_SB.ToString();

            if (m_BackupHorn < PlayerDataManager.GetMaxHornNum())
            {
                m_HornChargeTimeObj.SetActive(true);
            }
            else
            {
                m_HornChargeTimeObj.SetActive(false);
            }
        }

        //ゴールド
        int CurValue = PlayerDataManager.GetGold();
        // A change restarts the roll at zero elapsed time from m_PrevGold, the last settled value,
        // not from the number currently on screen.
        if (m_BackupGold != CurValue)
        {
            m_BackupGold = CurValue;
            m_bStartAniGold = true;
            m_fPassTimeGold = 0.0f;
        }

        if (m_bStartAniGold)
        {
            m_fPassTimeGold += Time.deltaTime;		// アニメーションの経過時間の更新

            // Once more than one second has passed, elapsed is clamped to 1.0, the settled value
            // becomes the current one, and the roll stops.
            if (m_fPassTimeGold > 1.0f) 
            {
                m_BackupGold = CurValue;
                m_PrevGold = CurValue;
                m_fPassTimeGold = 1.0f;
                m_bStartAniGold = false;
            }

            if (m_fPassTimeGold < 1.0f)
            {
                // This is a linear blend. With prev 1000, current 2000 and elapsed 0.25, it gives
                // 0.75*1000 + 0.25*2000 = 1250, and the int cast drops any fraction.
                float tempVal = ((1.0f - m_fPassTimeGold) * m_PrevGold) + (m_fPassTimeGold * CurValue);

                GeneralDefine.m_SB.Length = 0;
                // The n0 format groups thousands by the current culture and shows no decimals, for
                // example 1,250.
                GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)tempVal);
                m_LabelGold.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                // At the clamped 1.0 the exact current value is written, so no float rounding
                // shows in the final number.
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0:n0}", CurValue);
                m_LabelGold.text = GeneralDefine.m_SB.ToString();
            }
        }

        //ルビー
        CurValue = PlayerDataManager.GetRuby();
        // Ruby uses the same roll as gold, one second from the last settled value.
        if (m_BackupRuby != CurValue)
        {
            m_BackupRuby = CurValue;
            m_bStartAniRuby = true;
            m_fPassTimeRuby = 0.0f;
        }

        if (m_bStartAniRuby)
        {
            m_fPassTimeRuby += Time.deltaTime;		// アニメーションの経過時間の更新

            if (m_fPassTimeRuby > 1.0f) 
            {
                m_BackupRuby = CurValue;
                m_PrevRuby = CurValue;
                m_fPassTimeRuby = 1.0f;
                m_bStartAniRuby = false;
            }

            // Ruby has no separate end branch. At elapsed 1.0 the blend reduces to the current
            // value.
            float tempVal = ((1.0f - m_fPassTimeRuby) * m_PrevRuby) + (m_fPassTimeRuby * CurValue);

            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)tempVal);
            m_LabelRuby.text = GeneralDefine.m_SB.ToString();
        }

        //FSポイント
        if (m_BackupFSPoint != PlayerDataManager.GetFSPoint())
        {
            m_BackupFSPoint = PlayerDataManager.GetFSPoint();
            m_bStartAniFSPoint = true;
            m_fPassTimeFSPoint = 0.0f;
        }

        if (m_bStartAniFSPoint)
        {
            m_fPassTimeFSPoint += Time.deltaTime;		// アニメーションの経過時間の更新

            if (m_fPassTimeFSPoint > 1.0f) 
            {
                m_BackupFSPoint   = PlayerDataManager.GetFSPoint();
                m_PrevFSPoint     = PlayerDataManager.GetFSPoint();
                m_fPassTimeFSPoint  = 1.0f;
                m_bStartAniFSPoint  = false;
            }

            float tempVal = ((1.0f - m_fPassTimeFSPoint) * m_PrevFSPoint) + (m_fPassTimeFSPoint * PlayerDataManager.GetFSPoint());

            GeneralDefine.m_SB.Length = 0;
            // The maximum comes from the global ref record MFP. A rolled value of 1500 and a max
            // of 3000 show as 1,500/3,000.
            GeneralDefine.m_SB.AppendFormat("{0:n0}{1}{2:n0}", (int)tempVal, "/", FileManager.findGlobalRefFromId("MFP").Max);
            m_LabelFSPoint.text = GeneralDefine.m_SB.ToString();
        }
    }

    private void UpdatePlayKeyChargeTime()
    {
        // The cast drops the fraction, so the text is rebuilt only when the whole-second value
        // changes.
        int CurVal = (int)PlayerDataManager.GetRemainPlayKeySec();
        if (m_PrevPlayKeyChargeTime != CurVal)
        {
            // The previous value is stored even when no text is written, so a hidden timer keeps
            // stale text until the next second changes while it is shown.
            m_PrevPlayKeyChargeTime = CurVal;

            if (m_LabelPlayKeyChargeTime != null)
            {
                if (PlayerDataManager.GetPlayKey() < PlayerDataManager.GetMaxTorchNum())
                {
                    if (m_PlayKeyChargeTimeObj.activeSelf)
                    {
                        // Formats as m:ss with unpadded, uncapped minutes. 125 gives 2:05, 610
                        // gives 10:10, and 3725 gives 62:05.
                        int m = (CurVal / 60);
                        int s = CurVal % 60;
                        if (s >= 10)
                        {
                            GeneralDefine.m_SB.Length = 0;
                            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", m.ToString(), ":", s.ToString());
                            m_LabelPlayKeyChargeTime.text = GeneralDefine.m_SB.ToString();
                        }
                        else
                        {
                            GeneralDefine.m_SB.Length = 0;
                            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", m.ToString(), ":0", s.ToString());
                            m_LabelPlayKeyChargeTime.text = GeneralDefine.m_SB.ToString();
                        }
                    }
                }
            }
        }
    }

    private void UpdateHornChargeTime()
    {
        // Same m:ss countdown as the play key timer, using the horn's remaining seconds and
        // counts.
        int CurVal = (int)PlayerDataManager.GetRemainHornSec();
        if (m_PrevHornChargeTime != CurVal)
        {
            m_PrevHornChargeTime = CurVal;

            if (m_LabelHornChargeTime != null)
            {
                if (PlayerDataManager.GetHorn() < PlayerDataManager.GetMaxHornNum())
                {
                    if (m_HornChargeTimeObj.activeSelf)
                    {
                        int m = (CurVal / 60);
                        int s = CurVal % 60;
                        if (s >= 10)
                        {
                            GeneralDefine.m_SB.Length = 0;
                            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", m.ToString(), ":", s.ToString());
                            m_LabelHornChargeTime.text = GeneralDefine.m_SB.ToString();
                        }
                        else
                        {
                            GeneralDefine.m_SB.Length = 0;
                            GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", m.ToString(), ":0", s.ToString());
                            m_LabelHornChargeTime.text = GeneralDefine.m_SB.ToString();
                        }
                    }
                }
            }
        }
    }

    /**
    @brief 松明購入ﾎﾞﾀﾝ押下
    */
    public void PushBuyTorchBtn()
    {
        //ショップがロックされているか
        if (IsShopLock() == true) { return; }

        // The lock check returns silently before any sound. Past it, the sound plays even if the
        // party check below then blocks with a popup.
        SndManager.PlaySnd(33);

        LobbyScene LobbySceneScript = m_LobbySceneObj.GetComponent<LobbyScene>();
        if (LobbySceneScript.IsReadyInPartyUI())
        {
            UIHelper.PopupUI_SmallOk(5218, null);        // 該当画面ではできません
            return;
        }

        // SendMessage calls PushShopBtnKind on the lobby object's components with this kind
        // string. The torch and horn buttons send the same string.
        m_LobbySceneObj.SendMessage("PushShopBtnKind", "PushTorchHornBtn");
    }

    /**
    @brief ﾎｰﾝ購入ﾎﾞﾀﾝ押下
    */
    public void PushBuyHornBtn()
    {
        //ショップがロックされているか
        if (IsShopLock() == true) { return; }

        SndManager.PlaySnd(33);

        LobbyScene LobbySceneScript = m_LobbySceneObj.GetComponent<LobbyScene>();
        if (LobbySceneScript.IsReadyInPartyUI())
        {
            UIHelper.PopupUI_SmallOk(5218, null);        // 該当画面ではできません
            return;
        }
        
        // Same kind string as the torch button, so both open the same shop kind.
        m_LobbySceneObj.SendMessage("PushShopBtnKind", "PushTorchHornBtn");
    }

    /**
    @brief ゴールド購入ﾎﾞﾀﾝ押下
    */
    public void PushBuyGoldBtn()
	{
        // When m_bUseGoldShop is off, pressing gold does nothing, with no sound and no popup.
        if (GeneralDefine.m_bUseGoldShop)
        {
            //ショップがロックされているか
            if (IsShopLock() == true) { return; }

            SndManager.PlaySnd(33);

            LobbyScene LobbySceneScript = m_LobbySceneObj.GetComponent<LobbyScene>();
            if (LobbySceneScript.IsReadyInPartyUI())
            {
                UIHelper.PopupUI_SmallOk(5218, null);        // 該当画面ではできません
                return;
            }

            // Gold follows the same lock check, sound and party check as the other buttons, then
            // sends its own kind string.
            m_LobbySceneObj.SendMessage("PushShopBtnKind", "PushGoldBtn");
        }
	}

    /**
    @brief ルビー購入ﾎﾞﾀﾝ押下
    */
    public void PushBuyRubyBtn()
	{
        //ショップがロックされているか
        if (IsShopLock() == true) { return; }

        SndManager.PlaySnd(33);

        LobbyScene LobbySceneScript = m_LobbySceneObj.GetComponent<LobbyScene>();
        if (LobbySceneScript.IsReadyInPartyUI())
        {
            UIHelper.PopupUI_SmallOk(5218, null);        // 該当画面ではできません
            return;
        }

        // Ruby has no feature flag and is gated only by the shop lock and the party check.
        m_LobbySceneObj.SendMessage("PushShopBtnKind", "PushRubyBtn");
	}

}
