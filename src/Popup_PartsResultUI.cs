/*
 * Fills and drives a popup that presents parts and costume items the player has just received or
 * is viewing: stats, main, rank and sub options, set effects, grade stars and follow-up buttons.
 * Callers first set the context through SetResultT and the other setters, then pass either a list
 * to SetItemList or one item to SetSingleItem. Both routes end in SetItem, which fills every
 * widget and, outside gacha and viewer contexts, starts the ResultAni_Start coroutine. In gacha
 * mode the reveal starts later through OnResult. The coroutine ends by showing the OK, Next or
 * buy-again button, and PushOKBtn, PushNextBtn and PushAddBuyBtn continue from there through the
 * shared m_RecvItems, m_CurItemIndex, m_CurBaseItem and m_ShopData.
 */
using NetMessages;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most public widget fields must be assigned on the prefab before SetItem runs, because they are
/// dereferenced directly; only m_RuneObj and the two parts-set roots are checked for null.
/// </summary>
public class Popup_PartsResultUI : MonoBehaviour
{
    /// <summary>
    /// Context the popup was opened from. SetItem, ResultAni_Start and PushOKBtn branch on it to
    /// choose visible widgets, animations, mission checks and back-button wiring.
    /// </summary>
    public enum ResultT
    {
        None = -1,
        
        /// <summary>
        /// Min and Max bracket the real values; no shown code branches on None, Min or Max.
        /// </summary>
        Min = 0,
        BYSHOP_PARTS = 1,       //!< ショップ購入パーツ
        BYSHOP_COSTUME,         //!< ショップ購入コスチューム
        BYMAIL,                 //!< メールから取得
        BYEVOLUTION,            //!< 進化
        BYRANKUP,               //!< 再結晶
        BYVIEWMODE,             //!< ビューワモードでのアイテム表示
        /// <summary>
        /// In this context SetItem takes the stat range, main option and rank option from the
        /// static item tables instead of the item's rolled options, and shows their values as ???.
        /// </summary>
        BYVIEWMODE_REWARD_INLOBBY,  //!< ロビー画面 - おみくじ等の特殊な報酬の表示
        BYPARTS_SKILL_UPGRADE,  //!< パーツスキル強化
        BYPARTS_LIMIT_BREAK,    //!< パーツ限界突破
        
        Max
    }

    // Item情報
    public GameObject   m_ItemInfoNormalObj = null;
    /// <summary>
    /// SetItem activates exactly one of this root and the normal info root, chosen by item type;
    /// for types other than PartsSkill and Costume neither is touched.
    /// </summary>
    public GameObject   m_ItemInfoCostumeObj = null;

    public GameObject   m_AttPropertyObj = null;
    public UISprite     m_SprAttProperty = null;
    
    public UILabel      m_LabelTitle = null;
    public UILabel      m_LabelJob = null;
    public UILabel      m_LabelQuality = null;
    public UISprite     m_SprItemImg = null;
    public UILabel      m_LabelMainValue = null;
    public GameObject   m_ValueInMaxObj = null;
    public UILabel      m_LabelValueInMax = null;

    /// <summary>
    /// The grade arrays are indexed by grade minus one. m_GradeImg and m_GradeAnimations are
    /// parallel, so the same index animates the same star during ResultAni_Start, while
    /// m_GradeImg_Static holds the resting stars shown afterwards and in viewer contexts.
    /// </summary>
    public GameObject[]     m_GradeImg = null;
    public Animation[]      m_GradeAnimations = null;
    public GameObject[]     m_GradeImg_Static = null;
    /// <summary>
    /// SetItem activates only one entry, at grade minus one clamped to 0..m_MaxGrade-1, and loops
    /// over m_MaxGrade entries, so the array needs at least that many.
    /// </summary>
    public GameObject[]     m_QualityImg = null;
    /// <summary>
    /// Sub-option rows. SetItem hides indices 0 to 3 and then shows one row per sub option, so this
    /// array and the two label arrays below need at least four entries.
    /// </summary>
    public GameObject[]     m_OptionObj = null;
    public GameObject       m_SkillInfoObj = null;

    public UILabel      m_LabelItemLevel = null;
    public GameObject   m_NeedLvObj = null;
    public UILabel      m_LabelNeedLv = null;
    public UILabel[]    m_LabelOptionName = null;
    public UILabel[]    m_LabelOptionValue = null;
    public GameObject   m_OKBtnObj = null;
    public UILabel      m_LabelOK = null;
    public GameObject   m_NextBtnObj = null;
    public UILabel      m_LabelNext = null;
    public GameObject   m_FlashEffObj = null;

    public GameObject   m_AddBuyObj = null;
    public GameObject   m_AddTipObj = null;
    public UILabel      m_LabelAddTip = null;
    public UILabel      m_LabelAddBuy = null;
    public UILabel      m_LabelAddOK = null;
    
    /// <summary>
    /// Activated and sent SetInfo only by SetSingleItem when IsLimitBreak is true; PushOKBtn hides
    /// it again.
    /// </summary>
    public GameObject   m_EffLimitBreak = null;

    //
    // ビューワモード用
    //
    public GameObject   m_Main_OptionObj = null;
    /// <summary>
    /// The main-option row is filled by SetItem in every context, from table data in the in-lobby
    /// view and from the item's first main option otherwise.
    /// </summary>
    public UILabel      m_Main_LabelOptionName = null;
    public UILabel      m_Main_LabelOptionValue = null;

    public GameObject   m_Main_AttPropertyObj = null;
    public UISprite     m_Main_SprAttProperty = null;

    /// <summary>
    /// The rank-option row shows a name, a value, and a gray color while the item's quality is
    /// below the opening value.
    /// </summary>
    public GameObject   m_Rank_OptionObj = null;
    public UILabel      m_Rank_LabelOptionName = null;
    public UILabel      m_Rank_LabelOptionValue = null;

    public UISprite     m_Costume_SprItemImg = null;

    // 解析画面
    public GameObject   m_TopDescObj = null;
    public UILabel      m_LabelTopDesc = null;
    /// <summary>
    /// ResultAni_Start shows this effect only for rank-up, and the parts-skill effect below only
    /// for skill upgrade and limit break; SetItem hides both first.
    /// </summary>
    public GameObject   m_QualityEffObj = null;
    public GameObject   m_PartsSkillEffObj = null;
    /// <summary>
    /// This field has no initializer, so it reads 0 (Min) until SetResultT runs. SetItem reads it,
    /// so the setter must be called before SetItemList or SetSingleItem.
    /// </summary>
    ResultT             m_ResultT;
    /// <summary>
    /// Passed to UIHelper.SendNoticeParts in ResultAni_Start; when it equals EVENT, no notice is
    /// sent.
    /// </summary>
    EnumDefine.PartsNoticeStageT  m_NoticeStageT;

    public GameObject   m_BGObj = null;
    /// <summary>
    /// The dimmer is switched on by SetItem and switched off again for the viewer, skill-upgrade
    /// and limit-break contexts.
    /// </summary>
    public GameObject   m_BGEffObj = null;

    // ルビー購入で表示
    public GameObject       m_DspCurRubyObj = null;

    // リビー画像・FC画像の切り替え
    public GameObject       m_RubySpriteObj = null;
    /// <summary>
    /// OnResult shows either this sprite or m_RubySpriteObj beside the balance label, depending on
    /// the shop entry's price type.
    /// </summary>
    public GameObject       m_FSPointSpriteObj = null;

    public UILabel      m_LabelDspCurRuby = null;

    // おみくじ等の報酬で渡されるパーツの表示
    public GameObject   m_SubOptionRandomDescObj = null;
    /// <summary>
    /// Start gives this label entry 911, and SetItem shows its root only in the in-lobby reward
    /// view.
    /// </summary>
    public UILabel      m_LabelSubOptionRandomDesc = null;

    /// <summary>
    /// Optional. SetItem checks it for null and shows it only for PartsSkill items with at least
    /// one equipped rune.
    /// </summary>
    public GameObject   m_RuneObj = null;

    // パーツセット
    public GameObject   m_PartsSetObj = null;
    public UILabel      m_LabelPartsSet = null;

    public GameObject   m_Costume_PartsSetObj = null;
    public UILabel      m_Costume_LabelPartsSet = null;

    /// <summary>
    /// Number of set-effect tiers. Tier i is looked up with the value i + 2 and counts as active
    /// once GetActiveSetOptionNum reaches i + 2, so the four tiers cover values 2 through 5.
    /// </summary>
    const int PARTSSET_EFF_NUM = 4;
    public GameObject   m_PartsSetEffectObj = null;
    public UILabel      m_LabelPartsSetEffectTitle = null;
    public GameObject[] m_PartsSetEffectContent = new GameObject[PARTSSET_EFF_NUM];
    /// <summary>
    /// Per-tier labels. T gets a fixed caption in Start, N gets the option name and P the formatted
    /// value in SetItem, and D is only recolored; all four take the same active or inactive color.
    /// </summary>
    public UILabel[]    m_LabelPartsSetEffectContentT = new UILabel[PARTSSET_EFF_NUM];
    public UILabel[]    m_LabelPartsSetEffectContentD = new UILabel[PARTSSET_EFF_NUM];
    public UILabel[]    m_LabelPartsSetEffectContentN = new UILabel[PARTSSET_EFF_NUM];
    public UILabel[]    m_LabelPartsSetEffectContentP = new UILabel[PARTSSET_EFF_NUM];

    /// <summary>
    /// Clears the text labels once when the component first loads, before any item is set.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelJob);
        UIHelper.ResetUILabelContent(m_LabelQuality);
        UIHelper.ResetUILabelContent(m_LabelMainValue);
        UIHelper.ResetUILabelContent(m_LabelValueInMax);

        UIHelper.ResetUILabelContent(m_LabelItemLevel);
        UIHelper.ResetUILabelContent(m_LabelNeedLv);
        
        UIHelper.ResetUILabelContentArray(m_LabelOptionName);
        UIHelper.ResetUILabelContentArray(m_LabelOptionValue);

        UIHelper.ResetUILabelContent(m_LabelOK);
        UIHelper.ResetUILabelContent(m_LabelNext);
        
        UIHelper.ResetUILabelContent(m_LabelAddTip);
        UIHelper.ResetUILabelContent(m_LabelAddBuy);
        UIHelper.ResetUILabelContent(m_LabelAddOK);
        
        UIHelper.ResetUILabelContent(m_Main_LabelOptionName);
        UIHelper.ResetUILabelContent(m_Main_LabelOptionValue);
        
        UIHelper.ResetUILabelContent(m_Rank_LabelOptionName);
        UIHelper.ResetUILabelContent(m_Rank_LabelOptionValue);
        
        UIHelper.ResetUILabelContent(m_LabelTopDesc);

        UIHelper.ResetUILabelContent(m_LabelDspCurRuby);
        UIHelper.ResetUILabelContent(m_LabelSubOptionRandomDesc);

        // パーツセット
        UIHelper.ResetUILabelContent(m_LabelPartsSet);
        UIHelper.ResetUILabelContent(m_Costume_LabelPartsSet);
        UIHelper.ResetUILabelContent(m_LabelPartsSetEffectTitle);
        for (int i = 0; i < m_LabelPartsSetEffectContentT.Length; i++)
        {
            UIHelper.ResetUILabelContent(m_LabelPartsSetEffectContentT[i]);
        }
        for (int i = 0; i < m_LabelPartsSetEffectContentN.Length; i++)
        {
            UIHelper.ResetUILabelContent(m_LabelPartsSetEffectContentN[i]);
        }
        for (int i = 0; i < m_LabelPartsSetEffectContentP.Length; i++)
        {
            UIHelper.ResetUILabelContent(m_LabelPartsSetEffectContentP[i]);
        }
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Drops every reference the component holds, including each array's contents, plus
    /// m_CurBaseItem and m_GachaTrig. The loops read each array's Length, so each array field must
    /// still be assigned when this runs.
    /// </summary>
    void OnDestroy()
    {
        m_ItemInfoNormalObj = null;
        m_ItemInfoCostumeObj = null;

        m_AttPropertyObj = null;
        m_SprAttProperty = null;
        

        m_LabelTitle = null;
        m_LabelJob = null;
        m_LabelQuality = null;
        m_SprItemImg = null;
        m_LabelMainValue = null;
        m_ValueInMaxObj = null;
        m_LabelValueInMax = null;

        for (int i = 0; i < m_GradeImg.Length; i++) { m_GradeImg[i] = null; }
        m_GradeImg = null;

        for (int i = 0; i < m_GradeAnimations.Length; i++) { m_GradeAnimations[i] = null; }
        m_GradeAnimations = null;

        for (int i = 0; i < m_GradeImg_Static.Length; i++) { m_GradeImg_Static[i] = null; }
        m_GradeImg_Static = null;

        for (int i = 0; i < m_QualityImg.Length; i++) { m_QualityImg[i] = null; }
        m_QualityImg = null;

        for (int i = 0; i < m_OptionObj.Length; i++) { m_OptionObj[i] = null; }
        m_OptionObj = null;
        

        m_LabelItemLevel = null;
        m_NeedLvObj = null;
        m_LabelNeedLv = null;

        for (int i = 0; i < m_LabelOptionName.Length; i++) { m_LabelOptionName[i] = null; }
        m_LabelOptionName = null;

        for (int i = 0; i < m_LabelOptionValue.Length; i++) { m_LabelOptionValue[i] = null; }
        m_LabelOptionValue = null;

        m_OKBtnObj = null;
        m_LabelOK = null;
        m_NextBtnObj = null;
        m_LabelNext = null;
        m_FlashEffObj = null;

        m_AddBuyObj = null;
        m_AddTipObj = null;
        m_LabelAddTip = null;
        m_LabelAddBuy = null;
        m_LabelAddOK = null;

        m_CurBaseItem = null;

        m_Main_OptionObj = null;
        m_Main_LabelOptionName = null;
        m_Main_LabelOptionValue = null;

        m_Main_AttPropertyObj = null;
        m_Main_SprAttProperty = null;

        m_Rank_OptionObj = null;
        m_Rank_LabelOptionName = null;
        m_Rank_LabelOptionValue = null;

        m_Costume_SprItemImg = null;

        m_TopDescObj = null;
        m_LabelTopDesc = null;
        m_QualityEffObj = null;
        m_PartsSkillEffObj = null;
        
        m_GachaTrig = null;

        m_DspCurRubyObj = null;
        m_RubySpriteObj = null;
        m_FSPointSpriteObj = null;

        m_LabelDspCurRuby = null;

        m_SubOptionRandomDescObj = null;
        m_LabelSubOptionRandomDesc = null;

        m_RuneObj = null;

        m_PartsSetObj = null;
        m_LabelPartsSet = null;

        m_Costume_PartsSetObj = null;
        m_Costume_LabelPartsSet = null;

        m_PartsSetEffectObj = null;
        m_LabelPartsSetEffectTitle = null;
        for (int i = 0; i < m_PartsSetEffectContent.Length; i++) { m_PartsSetEffectContent[i] = null; }
        m_PartsSetEffectContent = null;
        for (int i = 0; i < m_LabelPartsSetEffectContentT.Length; i++) { m_LabelPartsSetEffectContentT[i] = null; }
        m_LabelPartsSetEffectContentT = null;
        for (int i = 0; i < m_LabelPartsSetEffectContentD.Length; i++) { m_LabelPartsSetEffectContentD[i] = null; }
        m_LabelPartsSetEffectContentD = null;
        for (int i = 0; i < m_LabelPartsSetEffectContentN.Length; i++) { m_LabelPartsSetEffectContentN[i] = null; }
        m_LabelPartsSetEffectContentN = null;
        for (int i = 0; i < m_LabelPartsSetEffectContentP.Length; i++) { m_LabelPartsSetEffectContentP[i] = null; }
        m_LabelPartsSetEffectContentP = null;

        m_SkillInfoObj = null;

        m_EffLimitBreak = null;
    }

    /// <summary>
    /// Fills captions that do not depend on the item. Start runs once, before the object's first
    /// Update, so these captions are set only on the first activation.
    /// </summary>
    void Start()
    {
        //
        // 以下の見せる内容は複数の箇所に記載されてるので処理
        //
        
        // OK
        bool bActiveCheck = m_OKBtnObj.activeSelf;
        m_OKBtnObj.SetActive(true);
        UIHelper.SetContent(m_LabelOK, 301);
        m_OKBtnObj.SetActive(bActiveCheck);

        // 追加で購入
        bActiveCheck = m_AddBuyObj.activeSelf;
        UIHelper.SetContent(m_LabelAddTip, 358);
        UIHelper.SetContent(m_LabelAddOK, 301);
        m_AddBuyObj.SetActive(bActiveCheck);

        // 追加オプション
        UIHelper.SetContent(m_LabelSubOptionRandomDesc, 911, true);

        // パーツセット
        UIHelper.SetLabelContent(m_LabelPartsSet, 5330);
        UIHelper.SetLabelContent(m_Costume_LabelPartsSet, 5330);
        UIHelper.SetLabelContent(m_LabelPartsSetEffectTitle, 5330, true);
        // Tiers 0 and 1 share caption 5331 and tiers 2 and 3 share 5332, with the second of each
        // pair passing true as the extra argument.
        UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[0], 5331);
        UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[1], 5331, true);
        UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[2], 5332);
        UIHelper.SetLabelContent(m_LabelPartsSetEffectContentT[3], 5332, true);
    }

    void Update()
    {
    }

    //------------------------------------------------------------------
    #region; 準備
    //------------------------------------------------------------------

    //
    // Getter / Setter
    //

    public void SetResultT(ResultT resultT)
    {
        m_ResultT = resultT;
    }

    public void SetPartsNoticeStageT(EnumDefine.PartsNoticeStageT type)
    {
        m_NoticeStageT = type;
    }

    public void ShowDCPrice(bool bShow)
    {
        // Enables the buy-again branch at the end of ResultAni_Start. That branch also needs
        // m_ShopData from SetShopID; without it the OK button shows instead.
        m_bShowDCPrice = bShow;
    }

    public void SetGachaTrig(GachaTrig_001 trig)
    {
        // The trigger is called from PushOKBtn, PushNextBtn and PushAddBuyBtn, but only while
        // m_bGachaMode is true.
        m_GachaTrig = trig;
    }

    public List<tItemData> GetRewardItemList()
    {
        // Returns the list passed to SetItemList, or null after SetSingleItem or PushOKBtn.
        return m_RecvItems;
    }

    public int GetRecvItemNum()
    {
        // Counts the list when one is set; otherwise reports 1 if a single item is shown and 0
        // before any item. Example: a 10-item list gives 10 even after the popup has paged past
        // some of them.
        int num = 0;

        if (m_RecvItems != null)
        {
            num = m_RecvItems.Count;
        }
        else if (m_CurBaseItem != null)
        {
            num = 1;
        }
        
        return num;
    }

    public _BaseItem GetCurBaseItem() { return m_CurBaseItem; }
    
    public int GetCurItemGrade()
    {
        // For a list this returns the highest g across all received items, not only the one on
        // screen, with a floor of 1. Example: grades 3, 5 and 2 give 5, and an empty list gives 1.
        // Without a list it returns the current item's grade.
        int grade = 1;
        
        if (m_RecvItems != null)
        {
            for (int i = 0; i < m_RecvItems.Count; i++)
            {
                if (grade < m_RecvItems[i].g)
                {
                    grade = m_RecvItems[i].g;
                }
            }
        }
        else if (m_CurBaseItem != null)
        {
            grade = m_CurBaseItem.GetGrade();
        }
        
        return grade;
    }

    /// <summary>
    /// Requires an item to have been set, since it calls through m_CurBaseItem directly.
    /// </summary>
    public EnumDefine.ItemT GetCurItemType() { return m_CurBaseItem.GetItemType(); }
    
    //
    // リストでアイテムをセット（ビューワ以外のパターンです）
    //
    public void SetItemList(List<tItemData> items, bool isGacha)
    {
        // The list is kept by reference and paged with m_CurItemIndex. An empty list stores the
        // state but calls nothing, so the widgets keep showing any earlier item.
        m_RecvItems = items;
        m_CurItemIndex = 0;
        m_bGachaMode = isGacha;

        if (m_CurItemIndex < m_RecvItems.Count)
        {
            ShowItem();
        }
    }

    void ShowItem()
    {
        // Resolves the entry at m_CurItemIndex to the player's owned item: icd selects the item
        // group and iid the item within it. If player data has no such item, it logs and returns
        // without touching the widgets, so the previous item stays displayed.
        _BaseItem item = null;
        EnumDefine.ItemGroupT groupType = CommonHelper.GetItemGroupTbyItemID(m_RecvItems[m_CurItemIndex].icd);
        item = PlayerDataManager.GetItem(groupType, m_RecvItems[m_CurItemIndex].iid, true);
        if (item == null)
        {
            SDebug.Log("Not Found Item UID : " + m_RecvItems[m_CurItemIndex].iid);
            return;
        }

        SetItem(item, m_bGachaMode);
    }

    //
    // 一個をセット（ビューワ・他画面からも呼ばれてます）
    //
    public void SetSingleItem(_BaseItem item, bool isGacha, bool IsLimitBreak = false)
    {
        // Clearing the list makes GetRecvItemNum report 1 and makes ResultAni_Start end with OK or
        // buy-again instead of Next.
        m_RecvItems = null;
        SetItem(item, isGacha);

        //
        // [*] 限界突破演出
        //
        if (IsLimitBreak == true)
        {
            // The SetInfo message reaches every component on the effect object that defines a
            // SetInfo method.
            m_EffLimitBreak.SetActive(true);
            m_EffLimitBreak.SendMessage("SetInfo");
        }
        else
        {
            m_EffLimitBreak.SetActive(false);
        }
    }

    /// <summary>
    /// Fills every widget for one item and decides which parts of the layout apply. It reads
    /// m_ResultT throughout. It ends by recording isGacha and, outside gacha and viewer modes,
    /// starting ResultAni_Start.
    /// </summary>
    void SetItem(_BaseItem item, bool isGacha)
    {
        //
        m_BGObj.SetActive(true);
        // Hides the currency balance; only OnResult turns it back on.
        m_DspCurRubyObj.SetActive(false);

        TextData textData = null;
        // item must not be null, since its type and job are read here immediately.
        EnumDefine.ItemT itemT = item.GetItemType();
        EnumDefine.JobT jobT = item.GetJobType();

        // Stored before the skill, option and set steps, which read m_CurBaseItem rather than the
        // parameter.
        m_CurBaseItem = item;

        //
        // アイテムスキルの表示
        //
        if (item != null)
        {
            SetItemSkill(item);
        }
        
        //
        // 表示項目
        //
        if (itemT == EnumDefine.ItemT.PartsSkill)
        {
            m_ItemInfoNormalObj.SetActive(true);
            m_ItemInfoCostumeObj.SetActive(false);
        }
        else if (itemT == EnumDefine.ItemT.Costume)
        {
            m_ItemInfoNormalObj.SetActive(false);
            m_ItemInfoCostumeObj.SetActive(true);
        }

        // ロビー画面 - おみくじ等の特殊な報酬の表示
        if (m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY)
        {
            m_SubOptionRandomDescObj.SetActive(true);
        }
        else
        {
            m_SubOptionRandomDescObj.SetActive(false);
        }
        
        // 特定のものだけ可視
        if (itemT == EnumDefine.ItemT.PartsSkill)
        {
            // Resets both star sets. The viewer branch further down or ResultAni_Start decides
            // which stars reappear.
            for (int i = 0; i < m_GradeImg.Length; ++i) { m_GradeImg[i].SetActive(false); }
            for (int i = 0; i < m_GradeImg_Static.Length; ++i) { m_GradeImg_Static[i].SetActive(false); }

            if (m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY)
            {
                // GeneralDefine.m_SB is a single shared StringBuilder. Each string built in this
                // class starts by setting Length to 0 and is copied out with ToString before the
                // next build.
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0}", (int)item.GetAttAndDefInMaxGrowthMaxRange(true));

                m_ValueInMaxObj.SetActive(true);
                UIHelper.SetContentArgs(m_LabelValueInMax, 303, false, GeneralDefine.m_SB.ToString());

                // The stat is shown as a range from level 1 to the maximum level. Example: a base
                // of 20 and a max of 80 displays as name : 20~80. The name comes from entry 11
                // when the item has attack, else entry 12 when it has defense.
                int AttDef_base = (int)item.GetAttAndDef(1, true);
                int AttDef_max = (int)item.GetAttAndDef(item.GetMaxLevel(), true);

                // Attack is tested first, so an item with both attack and defense shows the attack
                // text.
                if (item.GetAtt() > 0)  // 攻撃パーツ
                {
                    textData = FileManager.findTextDataFromId(11);
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("{0} : {1}~{2}", textData.name, AttDef_base, AttDef_max );
                    m_LabelMainValue.text = GeneralDefine.m_SB.ToString();
                }
                else if(item.GetDef() > 0)  // 防御パーツ
                {
                    textData = FileManager.findTextDataFromId(12);
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("{0} : {1}~{2}", textData.name, AttDef_base, AttDef_max);
                    m_LabelMainValue.text = GeneralDefine.m_SB.ToString();
                }
                else
                {
                    SDebug.Log("Error");
                }
            }
            else
            {
                m_ValueInMaxObj.SetActive(true);
                // The max label is first filled from entry 303 and then overwritten by 5529 or
                // 5530 when the item has attack or defense; the 303 text remains only when both
                // are zero.
                UIHelper.SetContentArgs(m_LabelValueInMax, 303, false, ((int)item.GetAttAndDefInMaxGrowth(true)).ToString());

                if (item.GetAtt() > 0)  // 攻撃パーツ
                {
                    // Both labels show a stat together with its bonus: the max label uses the
                    // growth-at-max values, the main label the current ones.
                    UIHelper.SetContentArgs(m_LabelValueInMax, 5529, true, ((int)item.GetAttAndDefInMaxGrowth(true)).ToString(), ((int)item.GetBonusAttAndDefInMaxGrowth(true)).ToString());
                    UIHelper.SetContentArgs(m_LabelMainValue, 5529, false, ((int)item.GetAtt()).ToString(), ((int)item.GetBonusAtt()).ToString());
                }
                else if (item.GetDef() > 0)  // 防御パーツ
                {
                    UIHelper.SetContentArgs(m_LabelValueInMax, 5530, true, ((int)item.GetAttAndDefInMaxGrowth(true)).ToString(), ((int)item.GetBonusAttAndDefInMaxGrowth(true)).ToString());
                    UIHelper.SetContentArgs(m_LabelMainValue, 5530, false, ((int)item.GetDef()).ToString(), ((int)item.GetBonusDef()).ToString());
                }
                else
                {
                    SDebug.Log("Error");
                }
            }
        }

        // When the reference entry is missing, the title, level, job and icon keep whatever the
        // previous item set.
        ItemRefData itemRef = FileManager.findItemRefFromId(item.GetRefID());
        if (itemRef != null)
        {
            // タイトル
            m_LabelTitle.text = itemRef.Name;

            //
            // 等級
            // 
            if (item.GetItemType() == EnumDefine.ItemT.PartsSkill)
            {
                GeneralDefine.m_SB.Length = 0;
                // Example: level 3 of max 10 reads Lv 3 / 10.
                GeneralDefine.m_SB.AppendFormat("Lv {0} / {1}", item.GetLevel(), item.GetMaxLevel());
                m_LabelItemLevel.text = GeneralDefine.m_SB.ToString();

                // 解放条件（無実装）
                m_NeedLvObj.SetActive(false);
            }
            
            // Each listed job maps to its own text entry; any other job value empties the label.
            switch (jobT)
            {
            case EnumDefine.JobT.None:
                UIHelper.SetLabelContent(m_LabelJob, 67);
                break;
            case EnumDefine.JobT.Min:
                UIHelper.SetLabelContent(m_LabelJob, 65);
                break;
            case EnumDefine.JobT.AC:
                UIHelper.SetLabelContent(m_LabelJob, 66);
                break;
            case EnumDefine.JobT.WZ:
                UIHelper.SetLabelContent(m_LabelJob, 162);
                break;
            default:
                m_LabelJob.text = string.Empty;
                break;
            }
            
            //
            // アイコン設定
            //

            UIAtlas atlas1 = UIHelper.LoadAtlas("UIs/__Basic/", itemRef.Atlas, "BasicUI.unity3d");
            if (itemT == EnumDefine.ItemT.PartsSkill)
            {
                // Parts titles take their grade color; costume titles are yellow at any grade.
                m_LabelTitle.color = UIHelper.GetGradeColor(item.GetGrade());       // 色階級
                m_SprItemImg.atlas = atlas1;
                m_SprItemImg.spriteName = itemRef.Icon;
            }
            else if (itemT == EnumDefine.ItemT.Costume)
            {
                m_LabelTitle.color = Color.yellow;
                m_Costume_SprItemImg.atlas = atlas1;
                m_Costume_SprItemImg.spriteName = itemRef.Icon;
            }
        }

        // SpriteColor
        m_SprItemImg.color = UIHelper.GetItemSpriteColor(item.GetItemType(), item.GetQuality(), item.GetAttributeT());

        // 等級、属性アイコン
        string meSpr = string.Empty;
        string adSpr = string.Empty;

        if (itemT == EnumDefine.ItemT.PartsSkill)
        {
            // 等級
            int grade = item.GetGrade() - 1;
            // Example: grade 1 selects index 0, and a grade above m_MaxGrade is clamped to the
            // last index, so the loop below lights exactly one entry.
            if (grade < 0) grade = 0;
            else if (grade >= GeneralDefine.m_MaxGrade) grade = GeneralDefine.m_MaxGrade - 1;
            for (int i = 0; i < GeneralDefine.m_MaxGrade; i++)
            {
                if (grade == i) 
                    m_QualityImg[i].SetActive(true);
                else
                    m_QualityImg[i].SetActive(false);
            }

            // 再結晶値
            m_LabelQuality.color = UIHelper.GetGradeColor(item.GetGrade());
            int quality = (int)item.GetQuality();
            
            if (quality > 0)
            {
                GeneralDefine.m_SB.Length = 0;
                // With GeneralDefine.m_UseLimitBreak on, the limit-break count is added. Example:
                // quality 3 with 2 limit breaks shows +5, or +3 with the flag off. Quality 0
                // leaves the label empty even with limit breaks.
                GeneralDefine.m_SB.AppendFormat("+{0}", GeneralDefine.m_UseLimitBreak == true ? quality + item.GetLimitBreakCnt() : quality);
                m_LabelQuality.text = GeneralDefine.m_SB.ToString();
            }
            else
            {
                m_LabelQuality.text = string.Empty;
            }

            // meSpr is reused later for the main-option attribute icon. It stays empty for
            // non-parts items, and the in-lobby branch can replace it with the sprite of the
            // table's main option.
            meSpr = item.GetAttAttributeSpriteName();
            adSpr = item.GetAttAttributeSpriteNameEx();

            // adSpr drives only the attribute icon beside the stat; an empty name hides that icon.
            if (adSpr == string.Empty)
            {
                m_AttPropertyObj.SetActive(false);
            }
            else
            {
                m_AttPropertyObj.SetActive(true);
                if (adSpr != string.Empty) m_SprAttProperty.spriteName = adSpr;
            }
        }


        //
        // ビューワ画面表示で、該当アイテムがのみで保持
        //
        if ( m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY )
        {
            // In the in-lobby reward view the static entry for the item id decides the main-option
            // row, not the item's rolled options.
            ItemData data = FileManager.findItemFromId(item.GetId(), false);

            // For a missing entry or a negative Att, the row ends with entry 911, ??? % and white
            // text, the same as an Att of 5 or more; the 804 settings written first to the same
            // labels are overwritten.
            if (data == null || data.Att < 0)
            {
                m_Main_OptionObj.SetActive(true);
                UIHelper.SetContent(m_Main_LabelOptionName, 804);
                m_Main_LabelOptionName.color = Color.gray;
                m_Main_LabelOptionValue.text = string.Empty;
                m_Main_AttPropertyObj.SetActive(false);

                m_Main_OptionObj.SetActive(true);
                UIHelper.SetContent(m_Main_LabelOptionName, 911);
                m_Main_LabelOptionValue.text = "??? %";
                m_Main_LabelOptionName.color = Color.white;
                m_Main_LabelOptionValue.color = Color.white;
                m_Main_AttPropertyObj.SetActive(false);
            }
            else if (data.Att >= 5)
            {
                //--------------------------
                // Att が 5 以上はメインオプション解放で追加オプションパーツを 1 個入手

                m_Main_OptionObj.SetActive(true);
                UIHelper.SetContent(m_Main_LabelOptionName, 911);
                m_Main_LabelOptionValue.text = "??? %";
                m_Main_LabelOptionName.color = Color.white;
                m_Main_LabelOptionValue.color = Color.white;
                m_Main_AttPropertyObj.SetActive(false);

            }
            else
            {
                // optID stays -1 when the main option table has no entry for Att. The row then
                // shows the "none" text.
                int optID = -1;

                // Att 0 to 4 is looked up in the attack main-option table for attack parts, and in
                // the defense table for every other parts type.
                if (item.GetPartsType() == EnumDefine.PartsT.Att)
                {
                    OptMainOptAttData mainOpt = FileManager.findOptMainOptAttData(data.Att);
                    if (mainOpt != null)
                    {
                        optID = mainOpt.OptID;
                        meSpr = CommonHelper.GetAttAttributeSpriteName(optID);
                    }
                }
                else
                {
                    OptMainOptDefData mainOpt = FileManager.findOptMainOptDefData(data.Att);
                    if (mainOpt != null)
                    {
                        optID = mainOpt.OptID;
                        meSpr = CommonHelper.GetAttAttributeSpriteName(optID);
                    }
                }

                if (optID < 0)
                {
                    m_Main_OptionObj.SetActive(true);
                    UIHelper.SetContent(m_Main_LabelOptionName, 804);
                    m_Main_LabelOptionName.color = Color.gray;
                    m_Main_LabelOptionValue.text = string.Empty;
                    m_Main_AttPropertyObj.SetActive(false);
                }
                else
                {
                    m_Main_OptionObj.SetActive(true);
                    // EnumDefine.m_OptTTextID maps an option id to its name entry, and m_OptTPvp
                    // marks options drawn in red. optID indexes both arrays directly, so it must
                    // lie within their bounds.
                    textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optID]);
                    m_Main_LabelOptionName.text = textData.name;
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("{0} {1}", "???", "%");
                    m_Main_LabelOptionValue.text = GeneralDefine.m_SB.ToString();
                    
                    if (EnumDefine.m_OptTPvp[optID] is true)
                    {
                        m_Main_LabelOptionName.color = Color.red;
                        m_Main_LabelOptionValue.color = Color.red;
                    }
                    else
                    {
                        m_Main_LabelOptionName.color = Color.white;
                        m_Main_LabelOptionValue.color = Color.white;
                    }

                    if (meSpr == string.Empty)
                    {
                        m_Main_AttPropertyObj.SetActive(false);
                    }
                    else
                    {
                        m_Main_AttPropertyObj.SetActive(true);
                        if(meSpr != string.Empty) m_Main_SprAttProperty.spriteName = meSpr;
                    }
                }
            }
            
        }
        else
        {
            // Outside the in-lobby view the item's first main option is shown with one decimal.
            // Example: 12.34 becomes 12.3%. Further main options are not displayed.
            List<_BaseOption> options2 = item.GetMainOptionList();
            if (options2.Count <= 0)
            {
                m_Main_OptionObj.SetActive(true);
                UIHelper.SetContent(m_Main_LabelOptionName, 804);
                m_Main_LabelOptionName.color = Color.gray;
                m_Main_LabelOptionValue.text = string.Empty;
                m_Main_AttPropertyObj.SetActive(false);
            }
            else if (options2.Count > 0)
            {
                m_Main_OptionObj.SetActive(true);
                int optID = options2[0].GetOptionId();
                float optValue = options2[0].GetValue();
                textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optID]);
                m_Main_LabelOptionName.text = textData.name;
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0}{1}", optValue.ToString("N1"), "%");
                m_Main_LabelOptionValue.text = GeneralDefine.m_SB.ToString();
                if (EnumDefine.m_OptTPvp[optID] is true)
                {
                    m_Main_LabelOptionName.color = Color.red;
                    m_Main_LabelOptionValue.color = Color.red;
                }
                else
                {
                    m_Main_LabelOptionName.color = Color.white;
                    m_Main_LabelOptionValue.color = Color.white;
                }

                // meSpr here is the parts attribute sprite read earlier, so costume items, which
                // leave it empty, get no icon.
                if (meSpr == string.Empty)
                {
                    m_Main_AttPropertyObj.SetActive(false);
                }
                else
                {
                    m_Main_AttPropertyObj.SetActive(true);
                    if(meSpr != string.Empty) m_Main_SprAttProperty.spriteName = meSpr;
                }
            }
        }
        
        
        // ランクオプションを取得して設定
        bool rankOptCheck = false;

        //
        // ビューワ時、該当ためのみチェック
        //
        if(m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY)
        {
            // rankOptCheck becomes true whenever no rank option can be shown; the shared block
            // after both branches then fills the row with entry 804 in gray.
            ItemData data = FileManager.findItemFromId(item.GetId(), false);
            if (data == null || data.SubType == EnumDefine.ItemSubT.None)
            {
                rankOptCheck = true;
            }

            if (rankOptCheck is not true)
            {
                // The parts-list entry is found by job, the table's sub type and the parts type. A
                // RankOpt_ID of -1 means there is no rank option.
                OptPartsListData rankOpt = FileManager.findOptPartsListData(item.GetJobType(), (int)data.SubType, item.GetPartsType());
                if (rankOpt == null || rankOpt.RankOpt_ID == -1)
                {
                    rankOptCheck = true;
                }
            }

            if (rankOptCheck is not true)
            {
                // The lookup is repeated because the earlier result was scoped to the previous
                // block.
                OptPartsListData rankOpt = FileManager.findOptPartsListData(item.GetJobType(), (int)data.SubType, item.GetPartsType());

                m_Rank_OptionObj.SetActive(true);

                // optID falls back to 0 when the option list has no entry for RankOpt_ID, so entry
                // 0 of the name and PvP tables is used.
                int optID = 0;
                OptListData rOptData = FileManager.findOptListData(rankOpt.RankOpt_ID);
                if (rOptData != null)
                {
                    optID = rOptData.OptionID;
                }

                textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optID]);
                // While the item's quality is below its rank-option opening value, the name gets
                // an extra clause and the row turns gray. Example: quality 2 with an opening value
                // of 4 is locked, and quality 4 unlocks it.
                if ((int)item.GetQuality() < (int)item.GetRankOptOpenV())
                {
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("{0}", textData.name);

                    textData = FileManager.findTextDataFromId(805);
                    TextData qualityText = FileManager.findTextDataFromId(EnumDefine.m_QualityTID[(int)rankOpt.RankOpt_OpenV]);
                    // Entry 805 serves as a format string taking the required quality's name and
                    // is appended after the option name, which is why the builder is not reset
                    // between the two appends.
                    GeneralDefine.m_SB.AppendFormat(textData.name, qualityText.name);
                    m_Rank_LabelOptionName.text = GeneralDefine.m_SB.ToString();
                }
                else
                {
                    m_Rank_LabelOptionName.text = textData.name;
                }

                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0} {1}", "???", "%");
                m_Rank_LabelOptionValue.text = GeneralDefine.m_SB.ToString();

                if ((int)item.GetQuality() < (int)item.GetRankOptOpenV())
                {
                    // 再結晶値と違う場合、表示灰色化
                    m_Rank_LabelOptionName.color = Color.gray;
                    m_Rank_LabelOptionValue.color = Color.gray;
                }
                else if (EnumDefine.m_OptTPvp[optID] is true)
                {
                    m_Rank_LabelOptionName.color = Color.red;
                    m_Rank_LabelOptionValue.color = Color.red;
                }
                else
                {
                    m_Rank_LabelOptionName.color = Color.white;
                    m_Rank_LabelOptionValue.color = Color.white;
                }
            }
        }
        else
        {
            // Here the item's own first rank option decides the row. An empty list or an index of
            // -1 means none. The value is shown with one decimal, as for the main option.
            List<_BaseOption> options = item.GetRankOptionList();

            if (options.Count <= 0)
            {
                rankOptCheck = true;
            }
            else if (options[0].GetIndex() == -1)
            {
                rankOptCheck = true;
            }
            else
            {
                m_Rank_OptionObj.SetActive(true);

                int optID = options[0].GetOptionId();
                float optValue = options[0].GetValue();

                textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optID]);
                if ((int)item.GetQuality() < (int)item.GetRankOptOpenV())
                {
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("{0}", textData.name);

                    textData = FileManager.findTextDataFromId(805);
                    TextData qualityText = FileManager.findTextDataFromId(EnumDefine.m_QualityTID[(int)item.GetRankOptOpenV()]);
                    GeneralDefine.m_SB.AppendFormat(textData.name, qualityText.name);
                    m_Rank_LabelOptionName.text = GeneralDefine.m_SB.ToString();
                }
                else
                {
                    m_Rank_LabelOptionName.text = textData.name;
                }

                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0}{1}", optValue.ToString("N1"), "%");
                m_Rank_LabelOptionValue.text = GeneralDefine.m_SB.ToString();

                // Gray for a locked option takes precedence over PvP red; an unlocked PvP option
                // is red, and anything else is white.
                if ((int)item.GetQuality() < (int)item.GetRankOptOpenV())
                {
                    // 再結晶値と違う場合、表示灰色化
                    m_Rank_LabelOptionName.color = Color.gray;
                    m_Rank_LabelOptionValue.color = Color.gray;
                }
                else if (EnumDefine.m_OptTPvp[optID] is true)
                {
                    m_Rank_LabelOptionName.color = Color.red;
                    m_Rank_LabelOptionValue.color = Color.red;
                }
                else
                {
                    m_Rank_LabelOptionName.color = Color.white;
                    m_Rank_LabelOptionValue.color = Color.white;
                }
            }
        }

        // Both branches feed this flag, so a missing rank option looks the same in every context.
        // The value text is emptied, but its color keeps whatever it had.
        if (rankOptCheck)
        {
            m_Rank_OptionObj.SetActive(true);
            UIHelper.SetContent(m_Rank_LabelOptionName, 804, true);
            m_Rank_LabelOptionName.color = Color.gray;
            m_Rank_LabelOptionValue.text = string.Empty;
        }

        // オプションを回す
        List<_BaseOption> subOptions = item.GetSubOptionList();
        // All four rows are hidden first so rows from an earlier item with more sub options do not
        // stay visible. Then one row is shown per sub option, in order. Example: two sub options
        // show rows 0 and 1 and leave 2 and 3 hidden.
        for (int i = 0; i < 4; i++)
        {
            m_OptionObj[i].SetActive(false);
        }
        for (int i = 0; i < subOptions.Count; i++)
        {
            m_OptionObj[i].SetActive(true);
            int optID = subOptions[i].GetOptionId();
            textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optID]);
            m_LabelOptionName[i].text = textData.name;
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0}{1}", subOptions[i].GetValue().ToString("N1"), "%");
            m_LabelOptionValue[i].text = GeneralDefine.m_SB.ToString();

            if (EnumDefine.m_OptTPvp[optID] is true)
            {
                m_LabelOptionName[i].color = Color.red;
                m_LabelOptionValue[i].color = Color.red;
            }
            else
            {
                m_LabelOptionName[i].color = Color.white;
                m_LabelOptionValue[i].color = Color.white;
            }
        }

        // ルーンセット状態
        if (itemT == EnumDefine.ItemT.PartsSkill && m_RuneObj != null)
        {
            // The rune marker is toggled only when its state has to change. It is hidden for
            // non-parts items and for parts without an equipped rune.
            if (m_CurBaseItem.GetNumEquipedRune() > 0)
            {
                if (m_RuneObj.activeSelf is not true)
                {
                    m_RuneObj.SetActive(true);
                }
            }
            else
            {
                if (m_RuneObj.activeSelf is true)
                {
                    m_RuneObj.SetActive(false);
                }
            }
        }
        else if (m_RuneObj != null)
        {
            if (m_RuneObj.activeSelf is true)
            {
                m_RuneObj.SetActive(false);
            }
        }
        
        
        
        //
        // ボタン
        //
        m_OKBtnObj.SetActive(false);
        // All action buttons start hidden; the viewer branch below or the end of ResultAni_Start
        // decides which one appears.
        m_NextBtnObj.SetActive(false);
        m_AddBuyObj.SetActive(false);

        // 黒背景明暗
        m_BGEffObj.SetActive(true);

        //
        // 共通してくるタイプで非表示にしたいものをまとめてる
        //
        #region; NoActiveProcessing for Common

        //
        // [*] 買わないの選択肢もあるためこの画面では以下は非表示を維持
        // したほうが良いかもしれない
        //
        if (m_ResultT == ResultT.BYSHOP_PARTS)
        {
            // Shop and mail results hide the header text and both upgrade effects. Evolution and
            // rank-up show the header from entry 759, and evolution formats it with the item's
            // grade.
            m_TopDescObj.SetActive(false);
            m_QualityEffObj.SetActive(false);
            m_PartsSkillEffObj.SetActive(false);
        }
        else if (m_ResultT ==  ResultT.BYSHOP_COSTUME)
        {
            m_TopDescObj.SetActive(false);
            m_QualityEffObj.SetActive(false);
            m_PartsSkillEffObj.SetActive(false);
        }
        else if (m_ResultT ==  ResultT.BYMAIL)
        {
            m_TopDescObj.SetActive(false);
            m_QualityEffObj.SetActive(false);
            m_PartsSkillEffObj.SetActive(false);
        }
        else if (m_ResultT == ResultT.BYEVOLUTION)
        {
            m_TopDescObj.SetActive(true);
            m_QualityEffObj.SetActive(false);
            m_PartsSkillEffObj.SetActive(false);
            // Example: an item evolved to grade 4 has entry 759 formatted with 4.
            textData = FileManager.findTextDataFromId(759);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat(textData.name, item.GetGrade());
            m_LabelTopDesc.text = GeneralDefine.m_SB.ToString();
        }
        else if (m_ResultT == ResultT.BYRANKUP)
        {
            m_TopDescObj.SetActive(true);
            m_QualityEffObj.SetActive(false);
            m_PartsSkillEffObj.SetActive(false);
            UIHelper.SetContent(m_LabelTopDesc, 759, true);
        }
        else if (m_ResultT == ResultT.BYVIEWMODE 
        		|| m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY 
        		|| m_ResultT == ResultT.BYPARTS_SKILL_UPGRADE
        		|| m_ResultT == ResultT.BYPARTS_LIMIT_BREAK
        		)
        {
            // ここだけOKボタンを生存
            m_OKBtnObj.SetActive(true);
            // Viewer, skill-upgrade and limit-break contexts show OK at once, hide the dimmer and
            // flash, and light the static stars immediately. Skill upgrade and limit break still
            // run ResultAni_Start afterwards.
            m_TopDescObj.SetActive(false);
            m_QualityEffObj.SetActive(false);
            m_PartsSkillEffObj.SetActive(false);
            m_BGEffObj.SetActive(false);
            m_FlashEffObj.SetActive(false);

            if (itemT == EnumDefine.ItemT.PartsSkill)
            {
                // Grades above 6 light only the star at index grade minus one; grades 1 to 6 light
                // indices 0 through grade minus one and hide the rest. Example: grade 3 lights 0,
                // 1 and 2, and grade 8 lights index 7 only.
                if (m_CurBaseItem.GetGrade() > 6)
                {
                    m_GradeImg_Static[m_CurBaseItem.GetGrade() - 1].SetActive(true);
                }
                else
                {
                    for (int i = 0; i < GeneralDefine.m_MaxGrade; i++)
                    {
                        if (m_CurBaseItem.GetGrade() - 1 >= i)
                        {
                            m_GradeImg_Static[i].SetActive(true);
                        }
                        else
                        {
                            m_GradeImg_Static[i].SetActive(false);
                        }
                    }
                }

            }
        }
        #endregion; NoActiveProcessing for Common



        #region; PartsSetInfo
        
        // パーツセット効果
        int setOptActivateNum = m_CurBaseItem.GetActiveSetOptionNum();
        {
            // The set panel for the item's type is shown only when GetActiveSetOptionNum is 2 or
            // more. Both panels are left untouched if either reference is missing.
            if (m_PartsSetObj != null && m_Costume_PartsSetObj != null)
            {
                m_PartsSetObj.SetActive(false);
                m_Costume_PartsSetObj.SetActive(false);

                if (itemT == EnumDefine.ItemT.PartsSkill)
                {
                    if (setOptActivateNum >= 2)
                    {
                        m_PartsSetObj.SetActive(true);
                    }
                    else
                    {
                        m_PartsSetObj.SetActive(false);
                    }
                }
                else if (itemT == EnumDefine.ItemT.Costume)
                {
                    if (setOptActivateNum >= 2)
                    {
                        m_Costume_PartsSetObj.SetActive(true);
                    }
                    else
                    {
                        m_Costume_PartsSetObj.SetActive(false);
                    }
                }
            }
        }

        // The tier list depends on the global m_bUsePartsSetEffect switch and a positive set id.
        // Each tier with an effect id above 0 is shown with a name and a one-decimal value, and
        // tiers without one are hidden.
        int partsSetOptId = m_CurBaseItem.GetSetOptionID();
        if (GeneralDefine.m_bUsePartsSetEffect is true && partsSetOptId > 0)
        {
            int grade = m_CurBaseItem.GetGrade();
            m_PartsSetEffectObj.SetActive(true);

            for (int i = 0; i < PARTSSET_EFF_NUM; i++)
            {
                int optID = FileManager.GetPartsSetEffectID(partsSetOptId, m_CurBaseItem.GetJobType(), grade, i + 2);
                float value = FileManager.GetPartsSetEffectValue(partsSetOptId, m_CurBaseItem.GetJobType(), grade, i + 2);

                if (optID > 0)
                {
                    m_PartsSetEffectContent[i].SetActive(true);
                    textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[optID]);
                    m_LabelPartsSetEffectContentN[i].text = textData.name;
                    GeneralDefine.m_SB.Length = 0;
                    GeneralDefine.m_SB.AppendFormat("{0}{1}", value.ToString("N1"), "%");
                    m_LabelPartsSetEffectContentP[i].text = GeneralDefine.m_SB.ToString();

                    // Tier i is active when i < setOptActivateNum - 1, that is, when the active
                    // count is at least i + 2. Example: a count of 3 colors tiers 0 and 1 as
                    // active and tiers 2 and 3 as inactive, and a count of 0 or 1 leaves all
                    // inactive.
                    if (i < setOptActivateNum - 1)
                    {
                        // 有効
                        Color color = UIHelper.GetPartsSetEffectLabelColor(true);
                        m_LabelPartsSetEffectContentT[i].color = color;
                        m_LabelPartsSetEffectContentD[i].color = color;
                        m_LabelPartsSetEffectContentN[i].color = color;
                        m_LabelPartsSetEffectContentP[i].color = color;
                    }
                    else
                    {
                        // 無効
                        Color color = UIHelper.GetPartsSetEffectLabelColor(false);
                        m_LabelPartsSetEffectContentT[i].color = color;
                        m_LabelPartsSetEffectContentD[i].color = color;
                        m_LabelPartsSetEffectContentN[i].color = color;
                        m_LabelPartsSetEffectContentP[i].color = color;
                    }
                }
                else
                {
                    m_PartsSetEffectContent[i].SetActive(false);
                }
            }
        }
        else
        {
            m_PartsSetEffectObj.SetActive(false);
        }

        #endregion
        
        // おみくじはスキップ
        m_bGachaMode = isGacha;
        // Recording m_bGachaMode lets PushOKBtn, PushNextBtn and PushAddBuyBtn call the gacha
        // trigger. Gacha results wait for OnResult to start the reveal, and viewer modes start
        // none here.
        if (m_bGachaMode == false 
        	&& m_ResultT != ResultT.BYVIEWMODE 
        	&& m_ResultT != ResultT.BYVIEWMODE_REWARD_INLOBBY
        	)
        {
            StartCoroutine(ResultAni_Start());
        }

        if (m_ResultT == ResultT.BYVIEWMODE || m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY)
        {
            // Viewer modes register PushOKBtn with the back-button handling, and PushOKBtn calls
            // UIHelper.BackRemove for the same two modes.
            UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushOKBtn");
        }
    }

    //------------------------------------------------------------------
    #region; スキル情報表示
    //------------------------------------------------------------------
    private void SetItemSkill(_BaseItem item)
    {
        //
        // スキルを所有してない場合は非表示
        //
        if ( item.GetItemSkillType() < 1 || item.GetItemSkillLevel() < 1)
        {
            // A skill type or skill level below 1 means there is nothing to show, so the panel is
            // hidden.
            m_SkillInfoObj.SetActive(false);
            return;
        }

        m_SkillInfoObj.SetActive(true);

        // The info component receives m_CurBaseItem, which SetItem set to this same item before
        // calling here.
        ItemSkillInfoUI uiInfo = (ItemSkillInfoUI) m_SkillInfoObj.GetComponent<ItemSkillInfoUI>();

        if (uiInfo != null)
        {
            uiInfo.SetInfo(m_CurBaseItem, true);
        }
    }
    #endregion;

    public void OnResult()
    {
        // Entry point for the reveal in gacha mode. It starts ResultAni_Start, hides the
        // background, and shows the balance of the shop's currency with group separators, for
        // example 12345 as 12,345. Other price types, or no shop data, hide the balance.
        StartCoroutine(ResultAni_Start());

        //
        // おみくじの時のみ以下を表示
        // 〇回おみくじ画面ですでに非表示に当然なってるもの
        //
        m_BGObj.SetActive(false);

        if (m_ShopData != null && m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY)
        {
            m_DspCurRubyObj.SetActive(true);
            m_RubySpriteObj.SetActive(true);
            m_FSPointSpriteObj.SetActive(false);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetRuby());
            m_LabelDspCurRuby.text = GeneralDefine.m_SB.ToString();
        }
        else if (m_ShopData != null && m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT)
        {
            m_DspCurRubyObj.SetActive(true);
            m_RubySpriteObj.SetActive(false);
            m_FSPointSpriteObj.SetActive(true);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetFSPoint());
            m_LabelDspCurRuby.text = GeneralDefine.m_SB.ToString();
        }
        else
        {
            m_DspCurRubyObj.SetActive(false);
        }
    }

    IEnumerator<WaitForSeconds> ResultAni_Start()
    {
        // Plays the reveal over several frames: flash and sound, then context effects or animated
        // stars, then the notice and mission checks, and finally the resting stars and a follow-up
        // button. It reads m_CurBaseItem throughout, so SetItem must have run first.
        EnumDefine.ItemT itemT = m_CurBaseItem.GetItemType();

        SndManager.PlaySnd(42);
        // The flash is switched off and on so that it is re-enabled even when it is still active
        // from an earlier item.
        m_FlashEffObj.SetActive(false);
        m_FlashEffObj.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        // Skill upgrade and limit break only show their effect; they skip the star animation, the
        // notice and the 0.5 s tail wait.
        if (m_ResultT == ResultT.BYPARTS_SKILL_UPGRADE || m_ResultT == ResultT.BYPARTS_LIMIT_BREAK)
        {
            m_PartsSkillEffObj.SetActive(true);
        }
        //
        // 再結晶時の等級表示
        // 等級上限まで等級演出をし続けるように処理を微修正
        //
        else if (m_ResultT == ResultT.BYRANKUP)
        {
            // Rank-up animates all earned stars in the same frame, with no delay between them.
            m_QualityEffObj.SetActive(true);

            if (itemT == EnumDefine.ItemT.PartsSkill)
            {
                if (m_CurBaseItem.GetGrade() > 6)
                {
                    m_GradeImg[(int)m_CurBaseItem.GetGrade() - 1].SetActive(true);
                    m_GradeAnimations[(int)m_CurBaseItem.GetGrade() - 1].Play(m_GradeAniName);
                }
                else
                {
                    for (int i = 0; i < GeneralDefine.m_MaxGrade; i++)
                    {
                        if (m_CurBaseItem.GetGrade() - 1 >= i)
                        {
                            m_GradeImg[i].SetActive(true);
                            m_GradeAnimations[i].Play(m_GradeAniName);
                        }
                        else
                        {
                            m_GradeImg[i].SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            // Other contexts reveal stars one at a time, 0.2 s apart. Example: grade 4 adds 0.8 s
            // of star delays to the 0.5 s waits before and after.
            if (itemT == EnumDefine.ItemT.PartsSkill)
            {
                if (m_CurBaseItem.GetGrade() > 6)
                {
                    m_GradeImg[m_CurBaseItem.GetGrade() - 1].SetActive(true);
                    m_GradeAnimations[m_CurBaseItem.GetGrade() - 1].Play(m_GradeAniName);
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    for (int i = 0; i < GeneralDefine.m_MaxGrade; i++)
                    {
                        if (m_CurBaseItem.GetGrade() - 1 >= i)
                        {
                            m_GradeImg[i].SetActive(true);
                            m_GradeAnimations[i].Play(m_GradeAniName);
                            yield return new WaitForSeconds(0.2f);
                        }
                        else
                        {
                            m_GradeImg[i].SetActive(false);
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);
            
            //--------------
            // 告知を投稿
            //--------------
            if (m_CurBaseItem != null
                && m_CurBaseItem.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin
                && m_NoticeStageT != EnumDefine.PartsNoticeStageT.EVENT
                )
            {
                // A notice with the player's nickname is posted for grades at or above
                // m_PartsNoticeGradeMin, unless the stage type is EVENT; only this branch posts
                // one.
                UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), m_CurBaseItem, m_NoticeStageT);
            }
        }
        
        //----------------------
        // ミッション内容チェック
        //----------------------
        if (m_CurBaseItem != null)
        {
            // Shop-parts and mail results, evolution, and rank-up each run their own mission
            // check; other contexts run none.
            if (m_ResultT == ResultT.BYSHOP_PARTS || m_ResultT == ResultT.BYMAIL)
            {
                CommonHelper.CheckItemForMission(m_CurBaseItem, true);
            }
            else if (m_ResultT == ResultT.BYEVOLUTION)
            {
                CommonHelper.CheckItemForMission(m_CurBaseItem, false);
            }
            else if (m_ResultT == ResultT.BYRANKUP)
            {
                CommonHelper.CheckPartsForMission_OnlyQuality(m_CurBaseItem);
            }
        }


        m_FlashEffObj.SetActive(false);
        
        //
        // 等級
        // 
        if (itemT == EnumDefine.ItemT.PartsSkill)
        {
            // After the reveal the animated stars are hidden and replaced by the static set, using
            // the same grade rule as SetItem.
            for (int i = 0; i < m_GradeImg.Length; ++i) { m_GradeImg[i].SetActive(false); }

            if (m_CurBaseItem.GetGrade() > 6)
            {
                m_GradeImg_Static[m_CurBaseItem.GetGrade() - 1].SetActive(true);
            }
            else
            {
                for (int i = 0; i < GeneralDefine.m_MaxGrade; i++)
                {
                    if (m_CurBaseItem.GetGrade() - 1 >= i)
                    {
                        m_GradeImg_Static[i].SetActive(true);
                    }
                    else
                    {
                        m_GradeImg_Static[i].SetActive(false);
                    }
                }
            }

        }

        // The last or only item chooses between OK and buy-again; OK appears unless
        // ShowDCPrice(true) was called and shop data exists. Earlier items in a list show Next
        // with a counter. Example: the third of five items passes 3 and 5 to entry 305.
        if (m_RecvItems == null || m_CurItemIndex >= m_RecvItems.Count - 1)
        {
            if (m_bShowDCPrice == false)
            {
                m_OKBtnObj.SetActive(true);
                yield break;
            }

            if (m_ShopData == null)
            {
                m_OKBtnObj.SetActive(true);
                yield break;
            }

            m_AddBuyObj.SetActive(true);
            // The buy-again label shows DCPrice, and the tip appears only when the regular Price
            // is above DCPrice.
            UIHelper.SetContentArgs(m_LabelAddBuy, 358, true, m_ShopData.DCPrice);
            if (m_ShopData.Price > m_ShopData.DCPrice)
            {
                m_AddTipObj.SetActive(true);
            }
            else
            {
                m_AddTipObj.SetActive(false);
            }

            //
            // [*] おみくじチュートリアル後、初回のFC購入ランダム金額表示対応
            //
            //
            if (ExTutorialManager.IsClearGachaTutorial() == true && PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.STEPUPGACHA ))
            {
                // During the step-up gacha event, once its tutorial is cleared, premium parts
                // products show the step-up price for the current purchase count when it is
                // positive and differs from DCPrice. The costume step-up event below does the same
                // for Item_Max products.
                if(m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_WP ||
                   m_ShopData.ProductT == EnumDefine.ShopProductT.PREMIUM_DEF)
                {
                    int buy_count = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.Min);
                    int check_stepup_price = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.Min, buy_count);

                    if (check_stepup_price > 0 && m_ShopData.DCPrice != check_stepup_price)
                    {
                        UIHelper.SetContentArgs(m_LabelAddBuy, 358, true, check_stepup_price);
                    }
                }
            }

            if (PlayerDataManager.IsOnSeasonEvent(EnumDefine.SeasonEventT.STEPUPCOSTUME) && m_ShopData.ProductT == EnumDefine.ShopProductT.Item_Max)
            {
                int buy_count = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_1);
                int check_stepup_price = FileManager.GetStepUpGachaRuby(EnumDefine.StepUpGachaT.COSTUME_1, buy_count);

                if (check_stepup_price > 0 && m_ShopData.DCPrice != check_stepup_price)
                {
                    UIHelper.SetContentArgs(m_LabelAddBuy, 358, true, check_stepup_price);
                }
            }
        }
        else
        {
            m_NextBtnObj.SetActive(true);
            UIHelper.SetContentArgs(m_LabelNext, 305, false, m_CurItemIndex + 1, m_RecvItems.Count);
        }
    }

    public void SetShopID(int shopId)
    {
        // An id without an entry leaves m_ShopData null, which hides the balance in OnResult and
        // makes the reveal end with OK.
        m_ShopData = FileManager.findIfShopDataFromId(shopId);
    }

    public int GetShopID()
    {
        // Returns -1 when no shop data is set.
        int result = -1;
        if (m_ShopData != null)
        {
            result = m_ShopData.ID;
        }
        return result;
    }
    #endregion;

    //------------------------------------------------------------------
    #region; OKのボタン
    //------------------------------------------------------------------
    public void PushOKBtn()
    {
        // Closes the popup by clearing the list, hiding the limit-break effect and deactivating
        // its own GameObject; in gacha mode the trigger is told afterwards.
        if (m_ResultT == ResultT.BYVIEWMODE || m_ResultT == ResultT.BYVIEWMODE_REWARD_INLOBBY)
        {
            UIHelper.BackRemove();
        }
        
        m_RecvItems = null;
        m_EffLimitBreak.SetActive(false);
        base.gameObject.SetActive(false);
        
        if (m_bGachaMode == true && m_GachaTrig != null)
        {
            m_GachaTrig.OnPressOk();
        }
    }
    #endregion;

    //------------------------------------------------------------------
    #region; 次へのボタン
    //------------------------------------------------------------------
    public void PushNextBtn()
    {
        // Advances through the list and refills the widgets. In gacha mode the trigger gets the
        // new index and the popup hides itself; since SetItem skips the animation in gacha mode,
        // this item's reveal starts only when OnResult is called. Past the end only the index
        // changes.
        m_CurItemIndex++;
        if (m_CurItemIndex < m_RecvItems.Count)
        {
            ShowItem();

            if (m_bGachaMode == true && m_GachaTrig != null)
            {
                m_GachaTrig.OnNext(m_CurItemIndex);
                base.gameObject.SetActive(false);
            }
        }
    }
    #endregion;

    //------------------------------------------------------------------
    #region; その他
    //------------------------------------------------------------------
    public void GoInvenUIFunc()
    {
        // Callbacks for the inventory-full popup in PushAddBuyBtn; both use the item group stored
        // in m_LackInvenGroupT just before that popup opens.
        UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);
    }
    
    public void GoInvenUIExtendFunc()
    {
        UIHelper.ShowInvenArrangeExtendUI(m_LackInvenGroupT);
    }

    #region; 追加で購入
    public void PushAddBuyBtn()
    {
        // For product types in these enum ranges, the product's item group needs room for
        // ProductNum more items; otherwise a popup offers the arrange and extend screens and the
        // purchase stops. Example: a size of 100 with 98 used leaves 2, so a ProductNum of 3 is
        // refused.
        if ((m_ShopData.ProductT >= EnumDefine.ShopProductT.EQUIPITEM_01 && m_ShopData.ProductT < EnumDefine.ShopProductT.Item_PatrolOut) ||
            (m_ShopData.ProductT >= EnumDefine.ShopProductT.Item_PatrolSale && m_ShopData.ProductT < (EnumDefine.ShopProductT.PREMIUM_WP)) ||
            (m_ShopData.ProductT >= EnumDefine.ShopProductT.BP_01 && m_ShopData.ProductT < EnumDefine.ShopProductT.Max))
        {
            // 個数購入タイプの場合もあるが、0 の場合も考慮
            EnumDefine.ItemGroupT itemT = CommonHelper.GetItemGroupTbyItemID(
                m_ShopData.ItemID);

            int restInven = PlayerDataManager.GetInvenSize(itemT) - ItemHelper.GetNumInvenItem(itemT);
            if (restInven < m_ShopData.ProductNum)
            {
                m_LackInvenGroupT = itemT;
                UIHelper.PopupUI_SmallSellEX2(null, GoInvenUIFunc, GoInvenUIExtendFunc, 265, false, 265, true, 137, false, 264);
                return;
            }
        }

        // The balance is checked against DCPrice for gold, ruby and FS point prices, and each
        // shortfall shows its own popup; for ruby, GoShopRubyTabFuncInLobby is passed as the
        // callback.
        if (m_ShopData.PriceT == EnumDefine.ShopPriceT.Gold && PlayerDataManager.GetGold() < m_ShopData.DCPrice)
        {
            UIHelper.PopupUI_SmallOk(272);
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.RUBY && PlayerDataManager.GetRuby() < m_ShopData.DCPrice)
        {
            UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269);
        }
        else if (m_ShopData.PriceT == EnumDefine.ShopPriceT.FSPOINT && PlayerDataManager.GetFSPoint() < m_ShopData.DCPrice )
        {
            UIHelper.PopupUI_SmallOk(274);
        }
        else
        {
            ///>Debug
            if (DebugForTestUI.IsLocalTest() == true)
            {
                // When IsLocalTest reports true, a message popup is shown instead of sending the
                // request.
                UIHelper.PopupUI_SmallOk(261);
            }
            else
            {
                EnumDefine.JobT jobT = EnumDefine.JobT.None;

                // Shop entries without a job use the player's active job.
                if (m_ShopData.JobT == EnumDefine.JobT.None)
                {
                    jobT = PlayerDataManager.GetActiveJobT();
                }
                else
                {
                    jobT = m_ShopData.JobT;
                }

                // The gacha trigger is notified before the request goes out through HttpSendHelper
                // as a Gacha shop message carrying this shop id and job.
                if (m_bGachaMode == true && m_GachaTrig != null)
                {
                    m_GachaTrig.OnAddBuy();
                }
               
                HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, m_ShopData.ID, jobT, 1, false);
            }
        }
    }
    #endregion;
    #endregion;

    
    //
    EnumDefine.ItemGroupT m_LackInvenGroupT = EnumDefine.ItemGroupT.None;

    /// <summary>
    /// Received list and current index, shared by ShowItem, PushNextBtn and ResultAni_Start; a null
    /// list means a single item is shown.
    /// </summary>
    List<tItemData> m_RecvItems = null;
    int m_CurItemIndex = 0;
    /// <summary>
    /// Item currently on screen, set by SetItem and read by the getters, SetItemSkill and
    /// ResultAni_Start.
    /// </summary>
    _BaseItem m_CurBaseItem = null;
    bool m_bShowDCPrice = false;
    /// <summary>
    /// Shop entry used by the buy-again flow and the balance display, set by SetShopID.
    /// </summary>
    ShopData m_ShopData = null;
    GachaTrig_001 m_GachaTrig = null;
    /// <summary>
    /// Set by SetItemList and by SetItem; it gates every call into m_GachaTrig.
    /// </summary>
    bool m_bGachaMode = false;
    /// <summary>
    /// Animation clip played on each grade star during the reveal.
    /// </summary>
    string m_GradeAniName = "Ani_UI_Scale";

}
