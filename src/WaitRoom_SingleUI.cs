/*
 * Runs the single-player wait room screen: hero and stage details, four optional shop buffs, the
 * blessing buff level, and the auto retry and auto revive toggles. Awake blanks the labels, and
 * Start then writes localized text, builds the shop slots and resumes a running auto retry macro.
 * The public EnterRoom and SetStageID fill hero and stage data. Selected shop buffs are stored as
 * IDs in PlayerDataManager, and their prices are tallied in static totals that the static getters
 * expose. A game start runs PushGameStartBtn, then GoGameStartFunc, then either the friend list or
 * GameStartSingle; leaving runs PushBackBtn, then ExitRoomOK, then RecvExitRoom.
 */
using UnityEngine;
using System.Collections.Generic;
using Jboy;


public class WaitRoom_SingleUI : MonoBehaviour
{
    public UILabel       m_LabelBackBtn              = null;
    public UILabel       m_LabelShopBtn              = null;
    public UILabel       m_LabelGachaBtn             = null;
    public UILabel       m_LabelAllDestroyABtn       = null;
    public UILabel       m_LabelAllDestroyDBtn       = null;
    public UILabel       m_LabelTimeAttackABtn       = null;
    public UILabel       m_LabelTimeAttackDBtn       = null;
    public UILabel       m_LabelPurchaseRandomBuffBtn= null;
    public UILabel       m_LabelInvenBtn             = null;
    public UILabel       m_LabelSkillBtn             = null;
    public UILabel       m_LabelGameStartBtn         = null;
    public UILabel       m_LabelNeedTorchInGameStartBtn = null; // 게임스타트 버튼 옆의 숫자
    public UILabel       m_LabelBossInfo             = null;
    public UILabel       m_LabelBossInfoClose        = null; // [160SS0]  ".닫기"
    public UIButton      m_BtnAllDestroy             = null; // 올클리어 탭
    public UIButton      m_BtnTimeAttack             = null; // 시간내클리어 탭
    public UIButton      m_BtnPreStage               = null;
    public UIButton      m_BtnNextStage              = null;
    public UIButton      m_BtnPurchaseBlessing       = null;
    public UILabel       m_LabelChapter              = null;
    public UILabel       m_LabelStage                = null;
    public UILabel       m_LabelGuideLv              = null;
    public UILabel       m_LabelLv                   = null;
    public UILabel       m_LabelNickName             = null;
    public UILabel       m_LabelLife                 = null;
    public UILabel       m_LabelLifeValue            = null;
    public UILabel       m_LabelLifeValueEx          = null;
    public UILabel       m_LabelAttack               = null;
    public UILabel       m_LabelAttackValue          = null;
    public UILabel       m_LabelAttackValueEx        = null;
    /// <summary>
    /// Title label of the third stat row. Start fills it with text 12, and the two Value labels
    /// below it show the DEF stat through SetStatusInfo.
    /// </summary>
    public UILabel       m_LabweldaRense              = null;
    public UILabel       m_LabweldaRenseValue         = null;
    public UILabel       m_LabweldaRenseValueEx       = null;
    public UILabel       m_LabelBlessingTitle        = null;
    public UILabel       m_LabelBlessingBuffTitle    = null;
    public UILabel       m_LabelBlessingBuffDesc     = null;
    public UILabel       m_LabelBlessingBuffinfo     = null;
    /// <summary>
    /// Filled in EnterRoom with the fraction that CommonHelper.GetValueForLvUpHero returns for the
    /// hero's level and exp.
    /// </summary>
    public UISlider      m_SliderExpGage             = null;

    public UILabel       m_LabelExp                  = null;
    public UISprite      m_SprPvpLv                  = null;
    public UILabel       m_LabelPvpLv                = null;
    public UISprite      m_sprAttribute              = null;
    public UILabel       m_LabelGuildName            = null;
    public GuildFriendMark m_GuildMark = null;
	/// <summary>
	/// Boss detail panel. PushBossInfo and PushBossInfoClose toggle it, and a stage change hides it
	/// so it never shows an older stage.
	/// </summary>
	public BossInfoUI m_BossInfosc = null;
    public UILabel      m_LabelBuffDesc        = null;
    /// <summary>
    /// The buff slot arrays are indexed 0 to 3 by hard-coded loops in InitShopItem, BuffDataInit
    /// and SelectBuffItem, so each must be assigned in the inspector with at least four entries.
    /// </summary>
    public UISprite[]   m_SprBuffImg           = null;
    public GameObject[] m_BuffCheckObjs        = null;
    public UILabel[]    m_LabelBuffName        = null;
    public UILabel[]    m_LabelBuffPrice       = null;
    public GameObject[] m_BuffRubySprs         = null;
    public GameObject[] m_BuffGoldSprs         = null;
    /// <summary>
    /// Active whenever the current blessing level is nonzero (see SetBlessingBuff).
    /// </summary>
    public GameObject   m_SoldOutBlessing      = null;
    public UILabel      m_LabelSinglePlayDesc  = null;

    /// <summary>
    /// Shows the name text of the current random blessing buff. It is written in OnEnable and
    /// SetBuffInfo and emptied in Start and OnDisable.
    /// </summary>
    public UILabel      m_LabelCurRandBuff     = null;
    /// <summary>
    /// Static, so the totals are shared by every instance and readable through GetTotalUseGold and
    /// GetTotalUseRuby. SelectBuffItem adds a price on select and subtracts it on deselect: prices
    /// 500 and 300 give 800, and dropping the first leaves 300. BuffDataInit and OnDestroy reset
    /// both totals to 0.
    /// </summary>
    static int          m_TotalUseGold         = 0;
    static int          m_TotalUseRuby         = 0;
    /// <summary>
    /// Current blessing level, with 0 meaning none. PushBlessingBuffBtn passes it to the purchase
    /// popup.
    /// </summary>
    public int          m_iBlessingID          = 0;
    /// <summary>
    /// Effect that RecvRandomBuff restarts by switching it off and on again.
    /// </summary>
    public GameObject   m_RandBuffEff          = null;

    /// <summary>
    /// One selection flag per shop slot. Its four entries match the fixed 0 to 3 loops.
    /// </summary>
    private bool[] m_bSelectBuffItem = new bool[4];
	/// <summary>
	/// Stage currently shown. It is set only when SetStageID finds stage data, and the prev and
	/// next buttons step it by one.
	/// </summary>
	private int m_StageID				= 0;

	/// <summary>
	/// Tab objects indexed by the int value of a StageClearT. ActiveStageClearTypeTab only walks
	/// indices 0 and 1, and SetStageID indexes m_NewMark by Min and TIMEATTACK.
	/// </summary>
	public GameObject[] m_TabActive = new GameObject[2];
	public GameObject[] m_TabDeactive = new GameObject[2];
	public GameObject[] m_NewMark = new GameObject[2];
	/// <summary>
	/// Starts as None so that the first ActiveStageClearTypeTab call with Min is not skipped by
	/// that method's same-type early return.
	/// </summary>
	private EnumDefine.StageClearT		m_StageClearT = EnumDefine.StageClearT.None;

	/// <summary>
	/// Stored by PushGameStartBtn so that the parameterless GoInvenUIFunc callback can open the
	/// inventory on the group that lacks space.
	/// </summary>
	private	EnumDefine.ItemGroupT m_LackInvenGroupT = EnumDefine.ItemGroupT.None;

    /// <summary>
    /// Container of the auto retry controls. CheckAutoRetryBtn shows or hides it.
    /// </summary>
    public GameObject   m_AutoRetryMacaro		= null;
	public UILabel		m_LabelAutoRetry		= null;
	public UILabel		m_LabelAutoRevive		= null;
	public GameObject	m_CheckMarkAutoRetry	= null;
	public GameObject	m_CheckMarkAutoRevive	= null;


    /// <summary>
    /// Awake runs before OnEnable and Start, so every label goes through
    /// UIHelper.ResetUILabelContent before Start writes localized text into the same labels.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelBackBtn);
        UIHelper.ResetUILabelContent(m_LabelShopBtn);
        UIHelper.ResetUILabelContent(m_LabelGachaBtn);
        UIHelper.ResetUILabelContent(m_LabelAllDestroyABtn);
        UIHelper.ResetUILabelContent(m_LabelAllDestroyDBtn);
        UIHelper.ResetUILabelContent(m_LabelTimeAttackABtn);
        UIHelper.ResetUILabelContent(m_LabelTimeAttackDBtn);
        UIHelper.ResetUILabelContent(m_LabelPurchaseRandomBuffBtn);
        UIHelper.ResetUILabelContent(m_LabelInvenBtn);
        UIHelper.ResetUILabelContent(m_LabelSkillBtn);
        UIHelper.ResetUILabelContent(m_LabelGameStartBtn);
        UIHelper.ResetUILabelContent(m_LabelNeedTorchInGameStartBtn);

        UIHelper.ResetUILabelContent(m_LabelChapter);
        UIHelper.ResetUILabelContent(m_LabelStage);
        UIHelper.ResetUILabelContent(m_LabelGuideLv);
        UIHelper.ResetUILabelContent(m_LabelLv);
        UIHelper.ResetUILabelContent(m_LabelNickName);

        UIHelper.ResetUILabelContent(m_LabelLife);
        UIHelper.ResetUILabelContent(m_LabelLifeValue);
        UIHelper.ResetUILabelContent(m_LabelLifeValueEx);

        UIHelper.ResetUILabelContent(m_LabelAttack);
        UIHelper.ResetUILabelContent(m_LabelAttackValue);
        UIHelper.ResetUILabelContent(m_LabelAttackValueEx);

        UIHelper.ResetUILabelContent(m_LabweldaRense);
        UIHelper.ResetUILabelContent(m_LabweldaRenseValue);
        UIHelper.ResetUILabelContent(m_LabweldaRenseValueEx);

        UIHelper.ResetUILabelContent(m_LabelBossInfo);
        UIHelper.ResetUILabelContent(m_LabelBossInfoClose);
        UIHelper.ResetUILabelContent(m_LabelBlessingTitle);
        UIHelper.ResetUILabelContent(m_LabelBlessingBuffTitle);
        UIHelper.ResetUILabelContent(m_LabelBlessingBuffDesc);
        UIHelper.ResetUILabelContent(m_LabelBlessingBuffinfo);

        UIHelper.ResetUILabelContent(m_LabelExp);
        UIHelper.ResetUILabelContent(m_LabelPvpLv);

        UIHelper.ResetUILabelContent(m_LabelGuildName);
        UIHelper.ResetUILabelContent(m_LabelBuffDesc);
        UIHelper.ResetUILabelContentArray(m_LabelBuffName);
        UIHelper.ResetUILabelContentArray(m_LabelBuffPrice);

        UIHelper.ResetUILabelContent(m_LabelSinglePlayDesc);
        UIHelper.ResetUILabelContent(m_LabelCurRandBuff);

        // The stage name label is found by hierarchy path rather than a field. SetStageID writes
        // the same path, so both strings must change together if the prefab hierarchy changes.
        UIHelper.SetLabelContent(gameObject, "05_Anchor(Center)/Left/Panel_RoomInfo/StageTitle/StageName/Label_StageName", string.Empty);

		// 자동재도전
		UIHelper.ResetUILabelContent(m_LabelAutoRetry);
		UIHelper.ResetUILabelContent(m_LabelAutoRevive);
    }

    /// <summary>
    /// Runs on every activation. It registers PushBackBtn as this screen's back handler, hides the
    /// random buff effect, restores the stored random buff name and plays the room-entry camera
    /// animation.
    /// </summary>
    void OnEnable()
    {   
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");   
        m_RandBuffEff.SetActive(false);    
        // When the stored random buff ID is 0, the label is left as is; OnDisable already emptied
        // it when the screen was last hidden.
        if(PlayerDataManager.GetMiniShopRandomBuffID() > 0)
        {
            MiniShopBlessingBuffData _Data = FileManager.findIfMiniShopBlessingBuffDataFromId(PlayerDataManager.GetMiniShopRandomBuffID());
            if(_Data != null)
            {
                TextData _TextData = FileManager.findTextDataFromId(_Data.Desc);
                m_LabelCurRandBuff.text = _TextData.name;
            }
            else
                m_LabelCurRandBuff.text = string.Empty;
        }
        ObjectManagerInUI.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_GameRoomIn");
    }

    /// <summary>
    /// Empties the random buff label so that a hidden-then-shown screen with no stored buff does
    /// not keep an old name.
    /// </summary>
    void OnDisable()
    {
        m_LabelCurRandBuff.text = string.Empty;
    }

    /// <summary>
    /// The statics outlive this component, so the totals are zeroed here; the remaining lines drop
    /// the references.
    /// </summary>
    void OnDestroy()
    {
        m_TotalUseGold = 0;
        m_TotalUseRuby = 0;

        m_LabelBackBtn                  = null;
        m_LabelShopBtn                  = null;
        m_LabelGachaBtn                 = null;
        m_LabelAllDestroyABtn           = null;
        m_LabelAllDestroyDBtn           = null;
        m_LabelTimeAttackABtn           = null;
        m_LabelTimeAttackDBtn           = null;
        m_LabelPurchaseRandomBuffBtn    = null;
        m_LabelInvenBtn                 = null;
        m_LabelSkillBtn                 = null;
        m_LabelGameStartBtn             = null;
        m_LabelNeedTorchInGameStartBtn  = null;
        m_LabelBossInfo = null;
        m_LabelBossInfoClose            = null;
        m_BtnAllDestroy                 = null;
        m_BtnTimeAttack                 = null;
        m_BtnPreStage                   = null;
        m_BtnNextStage                  = null;

        m_LabelChapter                  = null;
        m_LabelStage                    = null;
        m_LabelGuideLv                  = null;
        m_LabelLv                       = null;
        m_LabelNickName                 = null;

        m_LabelLife                     = null;
        m_LabelLifeValue                = null;
        m_LabelLifeValueEx              = null;

        m_LabelAttack                   = null;
        m_LabelAttackValue              = null;
        m_LabelAttackValueEx            = null;

        m_LabweldaRense                  = null;
        m_LabweldaRenseValue             = null;
        m_LabweldaRenseValueEx           = null;

        m_LabelBlessingTitle            = null;
        m_LabelBlessingBuffTitle        = null;
        m_LabelBlessingBuffDesc         = null;
        m_LabelBlessingBuffinfo         = null;


        m_SliderExpGage                 = null;
        m_LabelExp                      = null;
        m_SprPvpLv                      = null;
        m_LabelPvpLv                    = null;
        m_SoldOutBlessing               = null;

        m_LabelGuildName                = null;
        m_GuildMark = null;

        m_LabelBuffDesc                 = null;

        // These loops index each array directly, so every inspector array must be assigned for
        // teardown to run through.
        for(int i = 0 ; i < m_SprBuffImg.Length ; ++i)
        {
            m_SprBuffImg[i] = null;
        }
        m_SprBuffImg = null;

        for(int i = 0 ; i < m_BuffCheckObjs.Length ; ++i)
        {
            m_BuffCheckObjs[i] = null;
        }
        m_BuffCheckObjs = null;
        
        for(int i = 0 ; i < m_LabelBuffName.Length ; ++i)
        {
            m_LabelBuffName[i] = null;
        }
        m_LabelBuffName = null;
        
        for(int i = 0 ; i < m_LabelBuffPrice.Length ; ++i)
        {
            m_LabelBuffPrice[i] = null;
        }
        m_LabelBuffPrice = null;

        for(int i = 0 ; i < m_BuffRubySprs.Length ; ++i)
        {
            m_BuffRubySprs[i] = null;
        }
        m_BuffRubySprs = null;

        for(int i = 0 ; i < m_BuffGoldSprs.Length ; ++i)
        {
            m_BuffGoldSprs[i] = null;
        }
        m_BuffGoldSprs = null;

        m_LabelSinglePlayDesc = null;
        m_LabelCurRandBuff = null;
        m_bSelectBuffItem = null;

		for(int i = 0; i < m_TabActive.Length; ++i)
		{
			m_TabActive[i] = null;
		}
		m_TabActive = null;

		for(int i = 0; i < m_TabDeactive.Length; ++i)
		{
			m_TabDeactive[i] = null;
		}
		m_TabDeactive = null;

		for(int i = 0; i < m_NewMark.Length; ++i)
		{
			m_NewMark[i] = null;
		}
		m_NewMark = null;

        m_RandBuffEff = null;

        m_AutoRetryMacaro = null;
		m_LabelAutoRetry = null;
		m_LabelAutoRevive = null;
		m_CheckMarkAutoRetry = null;
		m_CheckMarkAutoRevive = null;
    }

    // Use this for initialization
    void Start()
    {
        // Writes text by table ID. Several labels share an ID (714 on all four tab labels) and
        // differ only in the bool passed with it.
        UIHelper.SetContent(m_LabelBossInfoClose,                  160, false);
        UIHelper.SetContent(m_LabelBossInfo,                  5177, false);

        UIHelper.SetContent(m_LabelBackBtn,                        716, false);
        UIHelper.SetContent(m_LabelShopBtn,                        710, true);
        UIHelper.SetContent(m_LabelGachaBtn,                       918, true);
        UIHelper.SetContent(m_LabelAllDestroyABtn,                 714, false);
        UIHelper.SetContent(m_LabelAllDestroyDBtn,                 714, false);
        UIHelper.SetContent(m_LabelTimeAttackABtn,                 714, true);
        UIHelper.SetContent(m_LabelTimeAttackDBtn,                 714, true);
        UIHelper.SetContent(m_LabelPurchaseRandomBuffBtn,          716, true);
        UIHelper.SetContent(m_LabelInvenBtn,                       712, false);
        UIHelper.SetContent(m_LabelSkillBtn,                       711, true);
        UIHelper.SetContent(m_LabelGameStartBtn,                   718, false);
        UIHelper.SetLabelContent(m_LabelLife,                          10, false);
        UIHelper.SetLabelContent(m_LabelAttack,                        11, false);
        UIHelper.SetLabelContent(m_LabweldaRense,                       12, false);
        // Needs at least four name labels. Slots 0 and 1 use text 771, and slots 2 and 3 use text
        // 772.
        UIHelper.SetLabelContent(m_LabelBuffName[0],                  771, false);
        UIHelper.SetLabelContent(m_LabelBuffName[1],                  771, true);
        UIHelper.SetLabelContent(m_LabelBuffName[2],                  772, false);
        UIHelper.SetLabelContent(m_LabelBuffName[3],                  772, true);

        UIHelper.SetLabelContent(m_LabelAutoRetry,                     5425, false);
		UIHelper.SetLabelContent(m_LabelAutoRevive,                     5425, true);


        // On first activation Unity runs OnEnable before Start, so this clear overwrites any name
        // that OnEnable wrote during that first activation.
        m_LabelCurRandBuff.text = string.Empty;
        UIHelper.SetContent(m_LabelSinglePlayDesc,              8, false);
        // Level 0 shows the next offer as level 1 and hides the sold-out marker.
        SetBlessingBuff(0);

        // 사들일 물품들
        InitShopItem();

		// The macro is resumed only when both the scene object and the running macro exist. The
		// friend-select versus play choice uses the same condition as GoGameStartFunc.
		GameObject _AutoRetryMacro = GameObject.Find("_AutoRetryMacro");
		if( _AutoRetryMacro != null && AutoRetryMacro.Instance.IsRunning() ) 
		{
			if( (GeneralDefine.m_bUseFriendSpawn) && ( !ExTutorialManager.IsShowTutorial() ) )  
			{
				_AutoRetryMacro.SendMessage("WaitRoomToSelectFriend");
			}
			else
			{
				_AutoRetryMacro.SendMessage("WaitRoomToPlayGame");
			}
		}
    }

    /// <summary>
    /// Slot i reads shop data ID i + 1 (slot 0 gets ID 1, slot 3 gets ID 4) and writes its icon,
    /// currency icon and price, then clears its check mark. When PriceT is neither GOLD nor RUBY,
    /// both currency objects keep their earlier state. BuffDataInit then clears every selection.
    /// </summary>
    private void InitShopItem()
    {
        MiniShopBuffData _Temp = null;
        for(int i = 0 ; i < 4 ; ++i)
        {
			_Temp = FileManager.findIfMiniShopBuffDataFromId(i+1);
            m_SprBuffImg[i].spriteName = _Temp.IconImgInRoom;
            if(_Temp.PriceT == EnumDefine.ShopPriceT.GOLD)
            {
                m_BuffGoldSprs[i].SetActive(true);
                m_BuffRubySprs[i].SetActive(false);
            }
            else if(_Temp.PriceT == EnumDefine.ShopPriceT.RUBY)
            {
                m_BuffGoldSprs[i].SetActive(false);
                m_BuffRubySprs[i].SetActive(true);
            }
            m_LabelBuffPrice[i].text = _Temp.Price.ToString();
            m_BuffCheckObjs[i].SetActive(false);
        }
        
        BuffDataInit();
    }

    /// <summary>
    /// Clears the check marks, selection flags and both totals, and writes 0 into all four
    /// PlayerDataManager buff slots. InitShopItem and RecvExitRoom call it, so leaving the room
    /// drops every pending buff choice.
    /// </summary>
    public void BuffDataInit()
    {
        UIHelper.SetContent(m_LabelBuffDesc, 5, true);

        for(int j = 0 ; j < 4 ; ++j)
        {
            m_BuffCheckObjs[j].SetActive(false);
        }

        for(int j = 0 ; j < m_bSelectBuffItem.Length ; ++j)
        {
            m_bSelectBuffItem[j] = false;
        }
        m_TotalUseGold = 0;
        m_TotalUseRuby = 0;
        PlayerDataManager.SetMiniShopBuffID(0, 0);
        PlayerDataManager.SetMiniShopBuffID(1, 0);
        PlayerDataManager.SetMiniShopBuffID(2, 0);
        PlayerDataManager.SetMiniShopBuffID(3, 0);
    } // end BuffDataInit

    /// <summary>
    /// Button handlers that map buttons one to four onto slots 0 to 3.
    /// </summary>
    public void PushItem01() { SelectBuffItem(0); }
    public void PushItem02() { SelectBuffItem(1); }
    public void PushItem03() { SelectBuffItem(2); }
    public void PushItem04() { SelectBuffItem(3); }

    // ##########################################################
    // ## 상점 관련 popUp
    // ##########################################################
    public void GoShopGoldTabFunc()
    {
        if( !CommonHelper.IsPossibleShop() )
        {
            return;
        }

        UIHelper.GoShopGoldTabFuncInLobby();
    }


    // ##########################################################
    // ## 상점 관련 popUp
    // ##########################################################
    public void GoShopRubyTabFunc()
    {
        if( !CommonHelper.IsPossibleShop() )
        {
            return;
        }

        UIHelper.GoShopRubyTabFuncInLobby();
    }

    /// <summary>
    /// Toggles one shop buff slot. The press is first refused when a buff potion of the same kind
    /// is already on: OptID 24 is checked against Min, 4 against ATT and 9 against DEF. Because
    /// this runs before the toggle, a deselect is refused too. Otherwise the flag flips. A select
    /// is kept only if the balance covers the price; a rejected one is flipped back. Example: price
    /// 1000 with 700 gold flips the flag to true, sees 700 &lt; 1000, sets it false and shows a
    /// popup.
    /// </summary>
    private void SelectBuffItem(int num)
    {
		MiniShopBuffData _Data = FileManager.findIfMiniShopBuffDataFromId(num + 1);

		if (_Data.OptID == 24)
		{
			if (PlayerDataManager.IsOnBuffPotion(EnumDefine.BuffPotionT.Min))
			{
                UIHelper.PopupUI_SmallOk(5348);// 버프의약품 - "다른 민첩 버프 포션을 장비 중입니다."
				return;
			}
		}
		else if (_Data.OptID == 4)
		{
			if (PlayerDataManager.IsOnBuffPotion(EnumDefine.BuffPotionT.ATT))
			{
                UIHelper.PopupUI_SmallOk(5349);// 버프 의약품 - "다른 공격 버프 포션을 장착 중입니다."
                return;
            }
		}
		else if (_Data.OptID == 9)
		{
			if (PlayerDataManager.IsOnBuffPotion(EnumDefine.BuffPotionT.DEF))
			{				
				UIHelper.PopupUI_SmallOk(5350);// 버프의약품 - "다른 방어버프 포션을 장비 중입니다."
                return;
			}
		}

        // The description changes even when the later balance check rejects the purchase.
        m_LabelBuffDesc.text = _Data.Desc;

        // The flag is flipped first, so the branches below read the new state: true means a select
        // was just made, false a deselect.
        m_bSelectBuffItem[num] = !m_bSelectBuffItem[num];

		if( _Data.PriceT == EnumDefine.ShopPriceT.GOLD )
        {
            if(m_bSelectBuffItem[num])
            {
				// In the lobby GetGold already takes off the earlier selections in m_TotalUseGold, so
				// this checks what is left; nothing is deducted here.
				if( PlayerDataManager.GetGold() < _Data.Price )
				{
					m_bSelectBuffItem[num] = false;
					if (GeneralDefine.m_bUseGoldShop)
					{
						UIHelper.PopupUI_SmallSellEX(null, GoShopGoldTabFunc, 268, false, 896, false, 267, false);
					}
					else
					{
                        UIHelper.PopupUI_SmallOk(636);// "<<골드가 부족합니다.>>"
					}
				}
				else
				{
					m_TotalUseGold += _Data.Price;

					PlayerDataManager.SetMiniShopBuffID(num, _Data.ID);
				}
            }
            else
            {
				// A deselect subtracts the same price that the select added, so the total stays
				// correct only while the slot's price is unchanged in between.
				m_TotalUseGold -= _Data.Price;
				PlayerDataManager.SetMiniShopBuffID(num, 0);
            }
		}
		else if( _Data.PriceT == EnumDefine.ShopPriceT.RUBY )
        {
            if(m_bSelectBuffItem[num])
            {
				// Compares the price with PlayerDataManager.GetRuby(). Nothing is deducted here;
				// the price is only tallied in m_TotalUseRuby.
				if( PlayerDataManager.GetRuby() < _Data.Price )
				{
					m_bSelectBuffItem[num] = false;
					// The popup's OK opens the ruby shop tab through GoShopRubyTabFunc.
					UIHelper.PopupUI_SmallSellEX(null, GoShopRubyTabFunc, 268, false, 268, true, 269);
				}
				else
				{
					PlayerDataManager.SetMiniShopBuffID(num, _Data.ID);
					m_TotalUseRuby += _Data.Price;
				}
            }
            else
            {
				PlayerDataManager.SetMiniShopBuffID(num, 0);
				m_TotalUseRuby -= _Data.Price;
            }
        }

        // The check mark follows the final flag, so a rejected select leaves it off.
        m_BuffCheckObjs[num].SetActive(m_bSelectBuffItem[num]);
    }

    /// <summary>
    /// Applies a bought random blessing. The effect is switched off then on so it replays even if
    /// it is still active. buyT 0 writes money as the new gold balance and 1 as the new ruby
    /// balance; any other value leaves both balances unchanged. Then the ID is stored, the name
    /// label refreshed and a sound played.
    /// </summary>
    public void RecvRandomBuff(int money, int buffID, int buyT)
    {
        m_RandBuffEff.SetActive(false);
        m_RandBuffEff.SetActive(true);

        // Also moves the next blessing offer past the bought level.
        SetBlessingBuff(buffID);
        if(0 == buyT)
            PlayerDataManager.SetGold(money);
        else if(1 == buyT)
            PlayerDataManager.SetRuby(money);
        PlayerDataManager.SetMiniShopRandomBuffID(buffID);
        SetBuffInfo(buffID);
    }

    /// <summary>
    /// Looks up the blessing entry and shows its description text's name, or empties the label when
    /// the ID has no entry. Sound 64 plays in both cases.
    /// </summary>
    private void SetBuffInfo(int buffID)
    {
        MiniShopBlessingBuffData _Data = FileManager.findIfMiniShopBlessingBuffDataFromId(buffID);
        if(_Data != null)
        {
            TextData _TextData = FileManager.findTextDataFromId(_Data.Desc);
            m_LabelCurRandBuff.text = _TextData.name;
        }
        else
            m_LabelCurRandBuff.text = string.Empty;

        SndManager.PlaySnd(64); // snd_call_popup_01 
    }

    public void SetSoldOutBlessing(bool active) { m_SoldOutBlessing.SetActive(active); }
    /// <summary>
    /// buffID is the current blessing level. It is stored in m_iBlessingID before the labels
    /// advance to the next level. When the level equals the number of blessing entries, the labels
    /// show MAX and the purchase button is disabled. Example: with five entries, level 2 shows 3
    /// with the button enabled, and level 5 shows MAX with it disabled.
    /// </summary>
    public void SetBlessingBuff(int buffID)
    {
        if(0 == buffID)
            SetSoldOutBlessing(false);
        else
            SetSoldOutBlessing(true);

        m_iBlessingID = buffID;

        UIHelper.SetContent(m_LabelBlessingTitle,    782, true); // [782SS0]  ".축복"
        UIHelper.SetContent(m_LabelBlessingBuffinfo, 783, true); // [783SS0]  ".축복 버프를 설정하지 않으면 게임에서 축복 버프가 적용되지 않습니다."

        List<MiniShopBlessingBuffData> _Data = FileManager.GetMiniShopBlessingBuffDataList();
        if(buffID == _Data.Count)
        {
            UIHelper.SetContentArgs(m_LabelBlessingBuffTitle,    782, false, " MAX");
            UIHelper.SetContentArgs(m_LabelBlessingBuffDesc,     783, false, "MAX", "MAX");
            m_BtnPurchaseBlessing.isEnabled = false;
        }
        else
        {
            // Only the local copy is advanced; m_iBlessingID keeps the current level.
            buffID += 1;
            MiniShopBlessingBuffData _NextData = FileManager.findIfMiniShopBlessingBuffDataFromId(buffID);
            UIHelper.SetContentArgs(m_LabelBlessingBuffTitle,    782, false, buffID);
            UIHelper.SetContentArgs(m_LabelBlessingBuffDesc,     783, false, buffID, buffID);
            m_BtnPurchaseBlessing.isEnabled = true;
        }
    }

    /// <summary>
    /// Opens the lobby's blessing purchase popup and passes the SINGLE room type and the current
    /// level. Nothing happens when no _LobbyScene object is found.
    /// </summary>
    public void PushBlessingBuffBtn()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            LobbyScene _LobbySceneSC = _LobbyScene.GetComponent<LobbyScene>();
            PopUpSellBuff popUpSellBuff = _LobbySceneSC.GetBlessingBuff().GetComponent<PopUpSellBuff>();
            _LobbySceneSC.GetBlessingBuff().SetActive(true);

            popUpSellBuff.SetRoomScript(EnumDefine.GameRoomT.SINGLE, m_iBlessingID, false);
        }
    }

    private void SetGuild(string strname, int Mark1, int Mark2)
    {
        m_LabelGuildName.text = strname;

        m_GuildMark.SetMark(strname, Mark1, Mark2);
    }

    /// <summary>
    /// Reads the active job on every call and writes base and extended values for the Min, ATT and
    /// DEF stats into the three stat rows. Update calls it again after ReserveUpdateCharInfo.
    /// </summary>
    public void SetStatusInfo()
    {
        EnumDefine.JobT _JobT = PlayerDataManager.GetActiveJobT();

        UIHelper.SetLabelBaseStatus(m_LabelLifeValue,   _JobT, EnumDefine.BaseStatT.Min);
        UIHelper.SetLabelBaseStatus(m_LabelLifeValueEx, _JobT, EnumDefine.BaseStatT.Min, true);
        UIHelper.SetLabelBaseStatus(m_LabelAttackValue, _JobT, EnumDefine.BaseStatT.ATT);
        UIHelper.SetLabelBaseStatus(m_LabelAttackValueEx, _JobT, EnumDefine.BaseStatT.ATT, true);
        UIHelper.SetLabelBaseStatus(m_LabweldaRenseValue, _JobT, EnumDefine.BaseStatT.DEF);
        UIHelper.SetLabelBaseStatus(m_LabweldaRenseValueEx, _JobT, EnumDefine.BaseStatT.DEF, true);
    }

	/// <summary>
	/// Shows the tab for the given clear type. For indices 0 and 1, the one equal to the int value
	/// of the type gets its active object shown and its inactive object hidden, and the other gets
	/// the reverse. A repeat call with the current type returns at once.
	/// </summary>
	void ActiveStageClearTypeTab(EnumDefine.StageClearT type)
	{
		if (m_StageClearT == type)
		{
			return;
		}

		m_StageClearT = type;

		for (int i = 0; i < 2; ++i)
		{
			if (i == (int)type)
			{
				m_TabActive[i].SetActive(true);
				m_TabDeactive[i].SetActive(false);
			}
			else
			{
				m_TabActive[i].SetActive(false);
				m_TabDeactive[i].SetActive(true);
			}
		}
	}

    /// <summary>
    /// Resets the random buff and blessing level, then fills the hero level ("Lv " plus the level),
    /// nickname, exp gauge and text, PvP rank, stats and guild, and selects the Min clear type tab.
    /// </summary>
    public void EnterRoom()
    {
		PlayerDataManager.SetMiniShopRandomBuffID(0);
        SetBlessingBuff(0);

        EnumDefine.JobT _JobT = PlayerDataManager.GetActiveJobT();

        PlayerDataManager.HeroInfo _HeroInfo = PlayerDataManager.GetHeroInfo(_JobT);
        // GeneralDefine.m_SB is a shared StringBuilder. Setting Length to 0 empties it before each
        // use, so nothing built earlier survives the call.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}", "Lv ", _HeroInfo.m_Lv.ToString());
        m_LabelLv.text = GeneralDefine.m_SB.ToString();
        m_LabelNickName.text = PlayerDataManager.GetNickName();

        float _flValue = CommonHelper.GetValueForLvUpHero(_HeroInfo.m_Lv, _HeroInfo.m_Exp);
        m_SliderExpGage.value = _flValue;
        ulong _iNextExp = 0;
        int _iFile_NextExp = 0;
        // Both values are filled by ref, and the label shows them as first/second: 350 and 1000
        // give "350/1000".
        CommonHelper.GetExpValueForLvUpHero(_HeroInfo.m_Lv, _HeroInfo.m_Exp, ref _iNextExp, ref _iFile_NextExp);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", _iNextExp.ToString(), "/", _iFile_NextExp.ToString());
        m_LabelExp.text = GeneralDefine.m_SB.ToString();
        // When the flag is off, both PvP widgets are hidden. When it is on but no rank data is
        // found, they keep their earlier content.
        if(GeneralDefine.m_bShowPvPSprAndLabel)
        {
            PvpExpData _Data = FileManager.findPvpExpFromId(_HeroInfo.m_PvpLv);
            if(_Data != null)
            {
                m_SprPvpLv.spriteName = _Data.SpriteName;
                UIHelper.SetContent(m_LabelPvpLv, _Data.NameID);
            }
        }
        else
        {
            m_SprPvpLv.gameObject.SetActive(false);
            m_LabelPvpLv.gameObject.SetActive(false);
        }

        SetStatusInfo();

        if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
            SetGuild(GuildManager.GetGuildName(), GuildManager.GetGuildEmblemLayer1(), GuildManager.GetGuildEmblemLayer2());
        else
            SetGuild(string.Empty, 0, 0);

		// stage clear type
		ActiveStageClearTypeTab(EnumDefine.StageClearT.Min);
    }

    /// <summary>
    /// Shows a stage. An unknown ID returns before anything changes, so the previous stage stays.
    /// Otherwise it writes the torch cost, the not-cleared marks, the name, the guide level,
    /// chapter, stage and boss attribute. It then decides whether the prev and next buttons are
    /// enabled and refreshes the auto retry cost and button.
    /// </summary>
    public void SetStageID(int selectedStageID)
    {
        StageData _Data = FileManager.findStageDataFromId(selectedStageID, true);
        if(_Data == null)
            return;

		m_StageID = selectedStageID;
        
        GeneralDefine.m_SB.Length = 0;
        // A NeedTorch of 3 shows as "x3".
        GeneralDefine.m_SB.AppendFormat("x{0}", _Data.NeedTorch);
        m_LabelNeedTorchInGameStartBtn.text = GeneralDefine.m_SB.ToString();

		EnumDefine.JobT _JobT = PlayerDataManager.GetActiveJobT();
		PlayerDataManager.StageClearInfo _Info = PlayerDataManager.GetStageClearInfo(_JobT, selectedStageID);
		// Each clear type's new mark is shown while that type is not yet cleared for the active
		// job.
		if (_Info.m_bNClear) { m_NewMark[(int)EnumDefine.StageClearT.Min].SetActive(false); }
		else { m_NewMark[(int)EnumDefine.StageClearT.Min].SetActive(true); }

		if (_Info.m_bTClear) { m_NewMark[(int)EnumDefine.StageClearT.TIMEATTACK].SetActive(false); }
		else { m_NewMark[(int)EnumDefine.StageClearT.TIMEATTACK].SetActive(true); }

		UIHelper.SetLabelContent(gameObject, "05_Anchor(Center)/Left/Panel_RoomInfo/StageTitle/StageName/Label_StageName", _Data.NameID);

		TextData _InstanceAreaNameData = FileManager.findTextDataFromId(1);
        GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", _InstanceAreaNameData.name, " Lv.", _Data.Level.ToString());
        m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();
        m_LabelChapter.text = _Data.Chapter.ToString();
        m_LabelStage.text   = _Data.Stage.ToString();

        // 강적 속성 이미지
        BossInfoData binfo = FileManager.findBossInfoFromeId(EnumDefine.GameModeT.Min, selectedStageID);
        MobListData _BossData = FileManager.findMobListFromId(binfo.RefID);
        // The boss's attribute value, cast to int, indexes the attribute sprite name table.
        m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames[(int)(_BossData.Attribut)];

		// Looks at the two stage IDs below the current one. Prev is enabled when either of them
		// exists, has a nonzero Stage and is cleared. Example: at ID 12, an uncleared 11 with a
		// cleared 10 whose Stage is nonzero still enables it.
		int prevStageID = m_StageID - 1;
		StageData _PreStageData = null;
		_PreStageData = FileManager.findStageDataFromId(prevStageID, false);

		int prevStageID2 = m_StageID - 2;
		StageData _PreStageData2 = null;
		_PreStageData2 = FileManager.findStageDataFromId(prevStageID2, false);

        bool bVisible = false;
		if( (_PreStageData != null) && (_PreStageData.Stage != 0) && ( CommonHelper.IsClearStage(_JobT, prevStageID) ) )
		{
			bVisible = true;
		}
		if( (_PreStageData2 != null) && (_PreStageData2.Stage != 0) && ( CommonHelper.IsClearStage(_JobT, prevStageID2) ) )
		{
			bVisible = true;
		}
        m_BtnPreStage.isEnabled = bVisible;

		// The chapter limit is checked only on the stage one below.
		if( (_PreStageData != null) && ( CommonHelper.IsLimitOpenChatper(_PreStageData.Chapter) ) )
		{
			m_BtnPreStage.isEnabled = false;
		}

		// Next is enabled only when ID + 1 exists, the stage named by its OpenStageID is cleared
		// and its chapter is not limited.
		int nextStageID = m_StageID + 1;
        bVisible = true;
        StageData _NextStageData = FileManager.findStageDataFromId(nextStageID, true);
        if(_NextStageData == null)
        { // 다음 스테이지 정보가 없다면 당연히 버튼 비활성화..
            bVisible = false;
        }
        else
        {
            // 다음 스테이지를 오픈하는 스테이지가 클리어가 안되어져 있다면 다음 스테이지 버튼 비활성화
            bool _bIsClearStage = CommonHelper.IsClearStage(_NextStageData.OpenStageID, PlayerDataManager.GetActiveJobT());
            if(!_bIsClearStage || CommonHelper.IsLimitOpenChatper(_NextStageData.Chapter))
                bVisible = false;
        }
        m_BtnNextStage.isEnabled = bVisible;

		// Runs after both decisions, so an unopened PARTY_PLAYER mode disables both buttons
		// whatever was decided above.
		if( !CommonHelper.IsOpenMode(EnumDefine.OpenModeT.PARTY_PLAYER) )
		{
			m_BtnNextStage.isEnabled = false;
			m_BtnPreStage.isEnabled = false;
		}

		// Must follow the stage change, so the auto retry cost and button state reflect the stage
		// just shown.
		AutoRetryMacro.Instance.SetCost( _Data.AutoGold );
		CheckAutoRetryBtn();
    } // end SetStageID

    /// <summary>
    /// Hides the boss panel, which would otherwise show the old stage, and turns the macro off
    /// before moving to the previous stage ID.
    /// </summary>
    public void PushPreStageBtn()
    {
        if(m_BossInfosc.gameObject.activeSelf)
        {
            m_BossInfosc.gameObject.SetActive(false);
        }

		// 자동재도전 Rollback
		if( AutoRetryMacro.Instance.IsRunning() ) 
		{
			AutoRetryMacro.Instance.MacroOFF(m_CheckMarkAutoRetry, m_CheckMarkAutoRevive );
		}


        SetStageID(m_StageID - 1);
    } // end PushPreStageBtn

    /// <summary>
    /// Same steps as PushPreStageBtn, moving one stage ID up.
    /// </summary>
    public void PushNextStageBtn()
    {
        if(m_BossInfosc.gameObject.activeSelf)
        {
            m_BossInfosc.gameObject.SetActive(false);
        }

		// 자동재도전 Rollback
		if( AutoRetryMacro.Instance.IsRunning() ) 
		{
			AutoRetryMacro.Instance.MacroOFF(m_CheckMarkAutoRetry, m_CheckMarkAutoRevive );
		}

        SetStageID(m_StageID + 1);
    } // end PushNextStageBtn

	public void PushTimeAttackBtn()
	{
		ActiveStageClearTypeTab(EnumDefine.StageClearT.TIMEATTACK);
	}

	public void PushAllDestroyBtn()
	{
		ActiveStageClearTypeTab(EnumDefine.StageClearT.Min);
	}

    /// <summary>
    /// Records the job, the selected clear type, the stage, game mode Min and the room type in
    /// PlayerDataManager, then loads the game scene. Every value is written before LoadLevel is
    /// called. With the network flag off, the room type is Min instead of SINGLE.
    /// </summary>
    public void RecvGameStartSingle(int stageId, EnumDefine.JobT jobT)
    {
        PlayerDataManager.SetActiveJobT(jobT);

		PlayerDataManager.SetStageClearT(m_StageClearT);
        PlayerDataManager.SetStageID(stageId);
        PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.Min);

            if(NetworkHelper.bNetworkOnOff)
                PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
            else
                PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);

        ResetScene.LoadLevel("04_GameScene", true);
    } // end RecvGameStartSingle

	/// <summary>
	/// Opens the inventory arrange UI on the group that PushGameStartBtn found short of space.
	/// </summary>
	public void GoInvenUIFunc()
	{
		UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);
	}

    /// <summary>
    /// Starts a play of m_StageID. A NotPlay_Normal result shows a notice, stops a running macro
    /// and returns; any other result goes on. In local test mode the game starts directly.
    /// Otherwise a start request is built from skill slots, chosen shop buffs, sub job classes, the
    /// friend spawn ID and the auto retry flag.
    /// </summary>
    public void GameStartSingle(int friendSpawnID)
    {
			EnumDefine.PGamePlay bResult = CommonHelper.CheckPossibleGamePlay(EnumDefine.GameModeT.Min, m_StageID);
			if( bResult == EnumDefine.PGamePlay.NotPlay_Normal )
			{
				UIHelper.PopupUI_SmallOk(5200);// 5200 - "일정 보유 횟수를 채우지 않은 스테이지 입니다."
				if(AutoRetryMacro.Instance.IsRunning())
				{
					AutoRetryMacro.Instance.MacroOFF(m_CheckMarkAutoRetry, m_CheckMarkAutoRevive);
					UIHelper.PopupUI_SmallOk(5427);// 5427 - "자동으로 재도전을 마쳤습니다."
				}
				return;
			}

        if(DebugForTestUI.IsLocalTest())
        {
            RecvGameStartSingle(m_StageID, PlayerDataManager.GetActiveJobT());
        }
        else
        {
            EnumDefine.JobT _JobT = PlayerDataManager.GetActiveJobT();
            GeneralDefine.m_SB.Length = 0;
            // Builds one "id;" entry per skill slot and writes -1 for an ID that is not in the
            // job's skill tree. Slots 101, 7 (not found) and 205 give "101;-1;205;".
            for(int i = 0 ; i < GeneralDefine.m_SkillSlotMax ; ++i)
            {
                PlayerDataManager.SkillInfo _SkillInfo = PlayerDataManager.GetSkillSlotInfo(_JobT, i);
                int _SkillID = _SkillInfo.m_Id;
                if(FileManager.findSkillTreeJobFromId(_JobT, _SkillID) == null)
                    _SkillID = -1;
                GeneralDefine.m_SB.Append(_SkillID);
                GeneralDefine.m_SB.Append(";");
            }

            List<int> _PlayedShopBuffList = new List<int>();
            // Only the nonzero buff IDs from the four slots are sent, so unselected slots are left
            // out.
            for(int i = 0 ; i < 4 ; ++i)
            {
                if(PlayerDataManager.GetMiniShopBuffID(i) > 0)
                {
                    _PlayedShopBuffList.Add(PlayerDataManager.GetMiniShopBuffID(i));
                }
            }

			List<int> _SubJobClass = new List<int> ();
			_SubJobClass = PlayerDataManager.GetSubClassJob ();
			
			bool bAutoRetry = false;
			// Marks the request as an auto retry only while the macro runs and its first-enter
			// flag is false.
			if( AutoRetryMacro.Instance.IsRunning() && (AutoRetryMacro.Instance.GetFirstEnter() == false ) )
			{
				bAutoRetry = true;
			}

            // m_SB still holds the skill string built above, so nothing may use m_SB between that
            // loop and this call.
            HttpSendHelper.Instance.SendMsg_GameStart(_JobT, m_StageID, GeneralDefine.m_SB.ToString(), ref _PlayedShopBuffList, _SubJobClass, friendSpawnID, bAutoRetry);

			_SubJobClass.Clear ();
			_SubJobClass = null;
			// Clears the stored sub job classes after the request is sent.
			PlayerDataManager.ClearSubClassJob();

            _PlayedShopBuffList.Clear();
            _PlayedShopBuffList = null;

            PlayHelper.SetStartSinglePlay(true);
        }

        
    } // end GameStartSingle

    /// <summary>
    /// With friend spawn on and no tutorial showing, it opens the lobby's friend spawn list and
    /// sends it SetListInfo. Otherwise it starts directly with friend spawn ID 0. Either way, a
    /// running macro whose first-enter flag is false is sent FirstEnterFunc, with true on the
    /// friend path and false on the direct path.
    /// </summary>
    public void GoGameStartFunc()
    {
        if(GeneralDefine.m_bUseFriendSpawn && !ExTutorialManager.IsShowTutorial())
        {
            GameObject _LobbyScene = GameObject.Find("_LobbyScene");
            if(_LobbyScene != null)
            {
                LobbyScene _LobbySceneSC = _LobbyScene.GetComponent<LobbyScene>();
                if(_LobbySceneSC != null)
                {
                    GameObject FirendSpawnList = _LobbySceneSC.GetFriendSpawnListUI();
                    FirendSpawnList.SetActive(true);
                    FirendSpawnList.SendMessage("SetListInfo");

					// 자동재도전
					GameObject _AutoRetryMacro = GameObject.Find("_AutoRetryMacro");
					if( _AutoRetryMacro != null && AutoRetryMacro.Instance.IsRunning() && (AutoRetryMacro.Instance.GetFirstEnter() == false ) ) 
					{
						_AutoRetryMacro.SendMessage("FirstEnterFunc", true);
					}
				}
            }
        }
        else
        {
            // GameStartSingle runs before FirstEnterFunc is sent, so its auto retry flag reads
            // GetFirstEnter as it was before that message.
            GameStartSingle(0);

			// 자동재도전
			GameObject _AutoRetryMacro = GameObject.Find("_AutoRetryMacro");
			if( _AutoRetryMacro != null && AutoRetryMacro.Instance.IsRunning() && (AutoRetryMacro.Instance.GetFirstEnter() == false ) ) 
			{
				_AutoRetryMacro.SendMessage("FirstEnterFunc", false);
			}
		}
    }

    /// <summary>
    /// When some item group lacks inventory space, it stores the group and shows a two-choice
    /// popup: GoInvenUIFunc opens the inventory and GoGameStartFunc starts anyway. A running macro
    /// is turned off and a notice shown, and the method returns to wait for the choice.
    /// </summary>
    public void PushGameStartBtn()
    {
		m_LackInvenGroupT = CommonHelper.CheckSpaceInven();
		if (m_LackInvenGroupT != EnumDefine.ItemGroupT.None)
		{
			UIHelper.PopupUI_SmallSellEX(GoInvenUIFunc, GoGameStartFunc, 135, false, 135, true, 134);//// [134SS0]  ".확인 / 정리하러 가기"

			// 자동재도전
			if( AutoRetryMacro.Instance.IsRunning() ) 
			{
				AutoRetryMacro.Instance.MacroOFF(m_CheckMarkAutoRetry, m_CheckMarkAutoRevive );
				UIHelper.PopupUI_SmallOk(5427);// 5427 - "자동으로 재도전을 마쳤습니다."
			}
			return;
		}

		GoGameStartFunc();
    }

    public void PushInventoryBtn()
    {
		UIHelper.ShowInvenArrangeUI(EnumDefine.ItemGroupT.Parts);
    }
	
    /// <summary>
    /// Opens the lobby's skill upgrade UI, tells it to return to "WaitSingleUI" and resets the
    /// character rotation. This screen is deactivated even when the lobby object is not found.
    /// </summary>
    public void PushSkillUpgradeBtn()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            LobbyScene _LobbySceneSC = _LobbyScene.GetComponent<LobbyScene>();
            if(_LobbySceneSC != null)
            {
                GameObject _SkillUpgradeUI = _LobbySceneSC.GetSkillUpgradeUI();
                if(_SkillUpgradeUI != null)
                {
                    _SkillUpgradeUI.SetActive(true);
                    _SkillUpgradeUI.SendMessage("SetPopupUIInClose", "WaitSingleUI");
                }
                _LobbySceneSC.SetRollbackCharRot();
            }
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Initialises the panel for the current stage and mode Min only when it is not already open,
    /// so repeat presses do not re-init it.
    /// </summary>
    public void PushBossInfo()
    {
        if(!m_BossInfosc.gameObject.activeSelf)
        {
            m_BossInfosc.gameObject.SetActive(true);
            m_BossInfosc.Init(m_StageID, EnumDefine.GameModeT.Min);
        }
    }

    public void PushBossInfoClose()
    {
        m_BossInfosc.gameObject.SetActive(false);
    }

    /// <summary>
    /// Asks for confirmation with text 352; OK runs ExitRoomOK.
    /// </summary>
    public void PushBackBtn()
    {
        UIHelper.PopupUI_SmallSell(352, new PopUpSmallSelUI.FuncOK(ExitRoomOK));
    }

    /// <summary>
    /// Starts the back button cooldown. In online play it sends the exit message; in local test
    /// mode it runs RecvExitRoom directly.
    /// </summary>
    public void ExitRoomOK()
    {
        UIHelper.SetBackBtnDisableCoolTime();
        if(!DebugForTestUI.IsLocalTest())
        {
            HttpSendHelper.Instance.SendMsg_ExitRoom();
        }
        else
        {
            RecvExitRoom();
        }
    }

    /// <summary>
    /// Leaves the room. It removes the back handler added in OnEnable, stops a running macro,
    /// closes the boss panel, zeroes the blessing level and the random buff account and ID, reopens
    /// the lobby stage select with OnBackFromWaitRoom, restores the character rotation, clears the
    /// shop selections and hides this screen.
    /// </summary>
    private void RecvExitRoom()
    {
        UIHelper.BackRemove();


		// auto retry macro
		GameObject _AutoRetryMacro = GameObject.Find("_AutoRetryMacro");
		if( _AutoRetryMacro != null && AutoRetryMacro.Instance.IsRunning() ) 
		{
			// With the macro running, PushAutoRetryBtn takes its turn-off branch, so this only
			// stops the macro.
			PushAutoRetryBtn();
		}

        GameObject _obj = null;
        PushBossInfoClose();
        SetBlessingBuff(0);
        PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
        PlayerDataManager.SetMiniShopRandomBuffID(0);
        GameObject _LobbySceneObj = GameObject.Find("_LobbyScene");
        if(_LobbySceneObj != null)
        {
            LobbyScene _LobbySceneSC = _LobbySceneObj.GetComponent<LobbyScene>();
            if(_LobbySceneSC != null)
            {
                _obj = _LobbySceneSC.GetSelectStageUI();
                _obj.SetActive(true);
                _obj.SendMessage("OnBackFromWaitRoom");
            }

            _LobbySceneObj.SendMessage("SetRollbackCharRot");
        }
        BuffDataInit();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Forwards to the lobby object by SendMessage and does nothing when _LobbyScene is not found.
    /// The next four handlers work the same way.
    /// </summary>
    public void PushDetailStatusBtn()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            _LobbyScene.SendMessage("PushDetailStatusBtn");
        }
    }

    public void PushCharRotRect()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            _LobbyScene.SendMessage("PushCharRotRect");
        }
    }

    public void PopCharRotRect()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            _LobbyScene.SendMessage("PopCharRotRect");
        }
    }

    public void PushShopBtn()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            _LobbyScene.SendMessage("PushShopBtn");
        }
    }

    public void PushGachaBtn()
    {
        GameObject _LobbyScene = GameObject.Find("_LobbyScene");
        if(_LobbyScene != null)
        {
            _LobbyScene.SendMessage("PushGachaBtn");
        }
    }

	// 자동재도전
    public void PushAutoRetryBtn()
    {
		if( !AutoRetryMacro.Instance.IsRunning() ) 
		{
			if( !AutoRetryMacro.Instance.RetryCountCheck() )
			{
				return ;
			}
			UIHelper.PopupUI_SmallSell(5440, new PopUpSmallSelUI.FuncOK(AutoRetryOn),null, AutoRetryMacro.Instance.GetCost() );
		}
		else if( AutoRetryMacro.Instance.IsRunning() ) 
		{
			AutoRetryMacro.Instance.MacroOFF(m_CheckMarkAutoRetry, m_CheckMarkAutoRevive );
		}
    }

	// 자동재도전 On
	void AutoRetryOn( )
	{
		int _ilCurGold = PlayerDataManager.GetGold();
		if( _ilCurGold >= AutoRetryMacro.Instance.GetCost() )
		{
			// 골드 차감
			PlayerDataManager.SetGold( _ilCurGold - AutoRetryMacro.Instance.GetCost() );

			AutoRetryMacro.Instance.MacroON(EnumDefine.GameModeT.Min);

			// 체크 마크 on
			m_CheckMarkAutoRetry.SetActive(true);
		}
		else
		{
			UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 5438, false);
		}
	}

	// 자동부활 설정
	public void PushAutoReviveBtn()
	{
		if( AutoRetryMacro.Instance.GetAutoRevive() == false )
		{
			UIHelper.PopupUI_SmallSell(5428, new PopUpSmallSelUI.FuncOK(AutoReviveOn), null, true );
			
		}
		else if( AutoRetryMacro.Instance.GetAutoRevive() == true ) 
		{
			AutoRetryMacro.Instance.SetAutoRevive(false);
			// 체크 마크 off
			m_CheckMarkAutoRevive.SetActive(false);
		}
	}

	// 자동부활 On
	void AutoReviveOn( )
	{
		AutoRetryMacro.Instance.SetAutoRevive(true);
		// 체크 마크 on
		m_CheckMarkAutoRevive.SetActive(true);
	}
	

	/// <summary>
	/// Shows the auto retry controls only if open-mode entry 31 exists, the stage just before its
	/// Open_StageID is cleared and above 0, and the current stage is cleared. Example: an
	/// Open_StageID of 8 requires stage 7 cleared. When they are shown, the retry mark mirrors
	/// whether the macro is running.
	/// </summary>
	void CheckAutoRetryBtn()
	{
		bool IsActiveBtn = true;

		// 자동전투, 자동재도전 오픈 스테이지. 오픈 하려는 스테이지의 전 스테이지 Min 클리어 여부 검사
		OpenModeData _OpenData = FileManager.findOpenModeFromId( 31 );
		if( _OpenData != null )
		{
			int _stageId = _OpenData.Open_StageID - 1;
			// An Open_StageID of 1 or less gives a stage ID of 0 or below, which hides the
			// controls.
			if( !CommonHelper.IsClearStage( _stageId ) || _stageId <= 0 )
			{
				IsActiveBtn = false;
			}
		}
		else
		{
			IsActiveBtn = false;
		}

		// 해당 스테이지 Min 클리어 여부 검사
		if( !CommonHelper.IsClearStage( m_StageID ) )
		{
			IsActiveBtn = false;
		}

		if( IsActiveBtn )
		{
			// auto retry on/off
			if( AutoRetryMacro.Instance.IsRunning() )
			{
				m_CheckMarkAutoRetry.SetActive( true );
			}
			else
			{
				m_CheckMarkAutoRetry.SetActive( false );
			}
			m_CheckMarkAutoRevive.SetActive( false );
			m_AutoRetryMacaro.SetActive(true);
		}
		else
		{
			m_AutoRetryMacaro.SetActive(false);
		}
	}

	/// <summary>
	/// Consumes the deferred stat refresh flag once per request. Update runs only while this
	/// component is enabled, so a request made while the screen is hidden waits until it is shown
	/// again.
	/// </summary>
	void Update()
	{
		if( m_ReserveUpdateCharInfo )
		{
			m_ReserveUpdateCharInfo = false;
			SetStatusInfo();
		}
	}

	/// <summary>
	/// Static, so ReserveUpdateCharInfo can be called without an instance; the flag is cleared
	/// before SetStatusInfo runs.
	/// </summary>
	static bool m_ReserveUpdateCharInfo = false;
	public static void ReserveUpdateCharInfo()
	{
		m_ReserveUpdateCharInfo = true;
	}

    /// <summary>
    /// Gold total of the currently selected shop buffs, kept by SelectBuffItem and reset by
    /// BuffDataInit and OnDestroy.
    /// </summary>
    public static int GetTotalUseGold()
    {
        return m_TotalUseGold;
    }
    public static int GetTotalUseRuby()
    {
        return m_TotalUseRuby;
    }
} // end WaitRoom_SingleUI
