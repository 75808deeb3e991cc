/*
 * Fills a stage detail panel from stage data and the player's clear records, then switches it
 * between a normal view and a time-attack view. SetInfo must run first: it registers Close as the
 * back action, stores the stage id, and sets the chapter, stage, level, rank and new marks for the
 * day's active job. SetStageClearType then reads that stored id to pick the view, works out
 * whether a first-clear reward still applies, and hands the mode to the reward list. Close
 * unregisters the back action, notifies the stage select screen if it exists, and hides the panel.
 */
using UnityEngine;

public class StageInfoUI : MonoBehaviour {
    public UILabel m_LabelChapter;
    public UILabel m_LabelStage;
    public UILabel m_LabelGuideLv;
    public UILabel m_LabelNormalMode_ActiveBtn;
    public UILabel m_LabelTimeAttackMode_ActiveBtn;
    public UILabel m_LabelSinglePlayBtn;
    public UILabel m_LabelPartyPlayBtn;
    public UILabel m_LabelStroyBtn;
    public GameObject m_StoryBtn;

    public GameObject m_RankNormalObj;
    public GameObject m_RankTimeAttackObj;
    public UISprite   m_SprRankNormal;
    public UISprite   m_SprRankTimeAttack;

    /// <summary>
    /// Index 0 is the new mark for normal mode and index 1 the one for time-attack mode, as SetInfo
    /// uses them.
    /// </summary>
    public GameObject[] m_NewMark;

    /// <summary>
    /// Index 0 is shown for normal mode and index 1 for time attack, so the array needs at least
    /// two entries.
    /// </summary>
    public  GameObject[] m_ObjRewardItem;
    /// <summary>
    /// Set only by SetInfo after the stage data is found. SetStageClearType looks the stage up
    /// again by this id.
    /// </summary>
    private int         m_StageID;

    public  UISprite    m_AllDestroyBG;
    public  UISprite    m_TimeAttackBG;
    /// <summary>
    /// Same order as m_ObjRewardItem: index 0 checks normal mode and index 1 checks time attack.
    /// </summary>
    public  GameObject[]m_CheckImgs;
    public  UILabel     m_ExpLabel;
    public  UILabel     m_GoldLabel;
    public  UILabel     m_RewardLabel;
    public  UILabel     m_FirstRewardLabel;
    public UILabel      m_TimeAttRewardLabel;
    public GameObject[] m_StarObjs;
    public RewardItemUI m_RewardUI;




    /// <summary>
    /// The labels are emptied here before Start fills the fixed button texts. The stage name child
    /// label is cleared by path and stays empty until SetInfo sets it.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelChapter);
        UIHelper.ResetUILabelContent(m_LabelStage);
        UIHelper.ResetUILabelContent(m_LabelGuideLv);
		UIHelper.ResetUILabelContent(m_LabelNormalMode_ActiveBtn);
		UIHelper.ResetUILabelContent(m_LabelTimeAttackMode_ActiveBtn);
        UIHelper.ResetUILabelContent(m_LabelSinglePlayBtn);
        UIHelper.ResetUILabelContent(m_LabelPartyPlayBtn);
        UIHelper.ResetUILabelContent(m_LabelStroyBtn);
        UIHelper.ResetUILabelContent(m_ExpLabel);
        UIHelper.ResetUILabelContent(m_GoldLabel);
        UIHelper.ResetUILabelContent(m_RewardLabel);
        UIHelper.ResetUILabelContent(m_FirstRewardLabel);
        UIHelper.ResetUILabelContent(m_TimeAttRewardLabel);

        UIHelper.SetLabelContent(this.gameObject, "StageName/Label_StageName", string.Empty);
    }

    void OnDestroy()
    {
        m_LabelChapter = null;
        m_LabelStage   = null;
        m_LabelGuideLv = null;
        m_LabelSinglePlayBtn = null;
        m_LabelPartyPlayBtn  = null;
        m_LabelStroyBtn      = null;
        m_StoryBtn = null;
        m_RankNormalObj = null;
        m_RankTimeAttackObj = null;
        m_SprRankNormal = null;
        m_SprRankTimeAttack = null;
        for(int i = 0; i < m_NewMark.Length; i++)
        m_NewMark[i] = null;
        m_NewMark = null;
        for(int i = 0; i < m_CheckImgs.Length; i++)
        { m_CheckImgs[i] = null;}
        m_AllDestroyBG = null;
        m_TimeAttackBG = null;
        m_CheckImgs = null;
        m_ExpLabel = null;
        m_GoldLabel = null;
        m_RewardLabel = null;
        m_FirstRewardLabel = null;
        for(int i = 0; i < m_StarObjs.Length; i++)
        m_StarObjs[i] = null;
        m_StarObjs = null;
    }

    void OnEnable()
    {

    }

    public void Close()
    {
        // Undoes the back-button registration made in SetInfo.
        UIHelper.BackRemove();

		// The stage select screen is found by object name and told by message. If it is absent,
		// the panel still hides.
		GameObject obj = GameObject.Find( "PF_SelectStageExUI" );
		if( obj != null )
		{
			obj.SendMessage( "PushCloseStageInfo" );
		}

        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () 
    {
		// Each mode pair and each play-button pair shares one text id and differs only in the flag
		// argument.
		UIHelper.SetLabelContent( m_LabelNormalMode_ActiveBtn, 714, false );
		UIHelper.SetLabelContent( m_LabelTimeAttackMode_ActiveBtn, 714, true );
        UIHelper.SetLabelContent(m_LabelSinglePlayBtn, 715, false);
        UIHelper.SetLabelContent(m_LabelPartyPlayBtn,  715, true);
        UIHelper.SetLabelContent(m_LabelStroyBtn, 761, false);
        UIHelper.SetLabelContent(m_FirstRewardLabel, 994, true);
        UIHelper.SetLabelContent(m_TimeAttRewardLabel, 423, false);
	}

    public void SetInfo(int stageId)
    {
        // Registers Close as the back action, and Close's BackRemove undoes it. This runs before
        // the data lookup, so it stays registered even when the stage is not found.
        UIHelper.SetObjForBackBtn(null, null, this.gameObject, "Close");

        StageData specificData = FileManager.findStageDataFromId(stageId, true);

        // On a missing stage the method logs and returns, leaving m_StageID and every label as
        // they were.
        if(specificData == null)
        {
            SDebug.Log("Not Found StageData: " + stageId);
            return;
        }

        // The clear records below are read for the day's active job, so the display depends on
        // which job is active.
        m_StageID = stageId;

        //本日のジョブ
        EnumDefine.JobT dayJobT = PlayerDataManager.GetActiveJobT();

        m_LabelChapter.text = specificData.Chapter.ToString();
        m_LabelStage.text   = specificData.Stage.ToString();
        UIHelper.SetLabelContent(this.gameObject, "StageName/Label_StageName", specificData.NameID, false);
        TextData guildTextData = FileManager.findTextDataFromId(1);
        // The shared builder is emptied before use. With Level 12 the label reads the name of text
        // data 1 followed by " Lv.12".
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", guildTextData.name, " Lv.", specificData.Level);
        m_LabelGuideLv.text = GeneralDefine.m_SB.ToString();

        // Read before the clear check, but only used inside the cleared branch.
        PlayerDataManager.StageClearInfo clearInfo = PlayerDataManager.GetStageClearInfo(dayJobT, m_StageID);

        // For an uncleared stage both ranks are hidden and every new mark is shown.
        if(CommonHelper.IsClearStage(dayJobT, m_StageID) == false)
        {
            m_RankNormalObj.SetActive(false);
            m_RankTimeAttackObj.SetActive(false);
            for(int i = 0; i < m_NewMark.Length; i++)
            {
                m_NewMark[i].SetActive(true);
            }
        }
        else
        {
            m_RankNormalObj.SetActive(true);
            m_RankTimeAttackObj.SetActive(true);
            // The rank enum value indexes the sprite name table, so the table order must match the
            // enum order.
            m_SprRankNormal.spriteName = EnumDefine.m_StageRankTSprNames[(int)clearInfo.m_NRankT];
            m_SprRankTimeAttack.spriteName = EnumDefine.m_StageRankTSprNames[(int)clearInfo.m_TRankT];

            // Each mode is handled on its own. For a stage cleared in normal but not in time
            // attack, the normal rank shows its sprite, the time-attack rank is hidden, and
            // NewMark[1] is shown.
            if(clearInfo.m_bNClear == true)
            {
                m_NewMark[0].SetActive(false);
            }
            else
            {
                m_RankNormalObj.SetActive(false);
                m_NewMark[0].SetActive(true);
            }
            
            if(clearInfo.m_bTClear == true)
            {
                m_NewMark[1].SetActive(false);
            }
            else
            {
                m_RankTimeAttackObj.SetActive(false);
                m_NewMark[1].SetActive(true);
            }


            // Only NORMAL difficulty stages get the story button, and only on this cleared path.
            if(specificData.StageDifT == EnumDefine.StageDifT.NORMAL)
            {
                m_StoryBtn.SetActive(true);
            }
            else
            {
                m_StoryBtn.SetActive(false);
            }

        }

        //未クリアステージだったら
        if(CommonHelper.IsClearStage(dayJobT, m_StageID) == false)
        {
            m_RankNormalObj.SetActive(false);
            m_RankTimeAttackObj.SetActive(false);
            m_StoryBtn.SetActive(false);
        }
        // "{0:n0}" adds group separators and no decimals, so 12345 shows as 12,345 under an
        // English culture.
        m_ExpLabel.text = string.Format("{0:n0}", specificData.GetExp());
        m_GoldLabel.text = string.Format("{0:n0}", specificData.GetGold());
    }

    /// <summary>
    /// Depends on m_StageID from an earlier successful SetInfo; before that call the field still
    /// holds its default of 0.
    /// </summary>
    public void SetStageClearType(EnumDefine.StageClearT type)
    {
        //クリアランクの枠情報の取得
        StageData specificData = FileManager.findStageDataFromId(m_StageID, true);
        if(specificData == null)
        {

            Debug.LogError("Not Found StageData: " + m_StageID);
            return;
        }

        // Normal mode reads the first-clear rule from the stage reward table, and time attack
        // reads it from the time-attack reward table, both keyed by RewardID. A missing row leaves
        // None, which never grants the first-clear reward.
        EnumDefine.StageClearRewardT stageClearRewardT = EnumDefine.StageClearRewardT.None;
        if(type == EnumDefine.StageClearT.NORMAL)
        {
            StageRewardData stageRewardData = FileManager.findStageRewardDataFromId(specificData.RewardID);
            stageClearRewardT = stageRewardData != null ? stageRewardData.FirstClearFlag : EnumDefine.StageClearRewardT.None;
        }
        else if(type == EnumDefine.StageClearT.TIMEATTACK)
        {
            TimeAttackRewardData timeAttackRewardData = FileManager.findTimeAttackRewardDataFromId(specificData.RewardID);
            stageClearRewardT = timeAttackRewardData != null ? timeAttackRewardData.FirstClearFlag : EnumDefine.StageClearRewardT.None;
        }

        //本日のジョブ
        EnumDefine.JobT dayJobT = PlayerDataManager.GetActiveJobT();

        // oldClear checks the mode's clear without a job, and jobClear checks it for the day's
        // job.
        bool oldClear = CommonHelper.IsClearStage(type, specificData.ID);
        bool jobClear = CommonHelper.IsClearStage(type, dayJobT, specificData.ID);
        
        bool firstRewardFlg = false;
        // Account_Normal needs oldClear false, Job_Noraml needs jobClear false, and
        // Account_Job_Normal needs either one false. For example, Account_Job_Normal with oldClear
        // true and jobClear false still sets the flag.
        if(stageClearRewardT == EnumDefine.StageClearRewardT.Account_Normal && oldClear == false)
        {
            firstRewardFlg = true;
        }
        else if(stageClearRewardT == EnumDefine.StageClearRewardT.Job_Noraml && jobClear == false)
        {
            firstRewardFlg = true;
        }
        else if(stageClearRewardT == EnumDefine.StageClearRewardT.Account_Job_Normal && oldClear == false)
        {
            firstRewardFlg = true;
        }
        else if(stageClearRewardT == EnumDefine.StageClearRewardT.Account_Job_Normal && jobClear == false)
        {
            firstRewardFlg = true;
        }
        else
        {
            firstRewardFlg = false;
        }

        bool isClearStage = CommonHelper.IsClearStage(m_StageID);
        int rarity = 1;
        // Full white marks the selected mode's background and mid grey marks the other. The rank
        // sprites use alpha 1 and 0.5 the same way.
        Color      normalColor = new Color(1f, 1f, 1f, 1f);
        Color      timeAttColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        if (type == EnumDefine.StageClearT.NORMAL)
        {
            m_ObjRewardItem[0].SetActive(true);
            m_ObjRewardItem[1].SetActive(false);
            m_AllDestroyBG.color = normalColor;
            m_TimeAttackBG.color = timeAttColor;
            m_CheckImgs[0].SetActive(true);
            m_CheckImgs[1].SetActive(false);
            m_SprRankNormal.alpha = 1.0f;
            m_SprRankTimeAttack.alpha = 0.5f;
            // The reward list is given the stage and mode first, then sent the normal-list message
            // by name.
            m_RewardUI.SetStageInfo(type, specificData);
            m_RewardUI.SendMessage("SetNomarInvenItem");
            StageRewardData stageRewardData = FileManager.findStageRewardDataFromId(specificData.RewardID);
            if(stageRewardData != null && stageRewardData.ItemDropID.Length > 0)
            {
                //報酬の内4番目以降に★はない星の数はドロップ配置の一部、内容は固定。報酬テーブルを増やす事になったらこの限りではない

                ItemData rarityData = FileManager.findItemFromId(stageRewardData.ItemDropID[0], false);
                if(rarityData == null)
                    rarityData = FileManager.findItemFromId(stageRewardData.ItemDropID[1], false);
                if(rarityData == null)
                    rarityData = FileManager.findItemFromId(stageRewardData.ItemDropID[2], false);

                if(rarityData != null)
                {
                    rarity = rarityData.Grade;

                    // A pending first-clear reward swaps the regular reward label for the
                    // first-reward label.
                    if(firstRewardFlg)
                    {
                        m_RewardLabel.gameObject.SetActive(false);
                        m_FirstRewardLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_RewardLabel.gameObject.SetActive(true);
                        m_FirstRewardLabel.gameObject.SetActive(false);
                        UIHelper.SetLabelContent(m_RewardLabel, 423, false);
                    }
                }
            }

            bool difDifT = false;

            for(int i = 0; i < m_StarObjs.Length; i ++)
            {
                if(firstRewardFlg == true || difDifT == false)
                {
                    m_StarObjs[i].SetActive(false);
                }
                else if(i <= rarity -1)
                {
                    m_StarObjs[i].SetActive(true);
                }
                else
                {
                    m_StarObjs[i].SetActive(false);
                }
            }
        }
        else if(type == EnumDefine.StageClearT.TIMEATTACK)
        {
            // The time-attack view mirrors the normal one: reward object 1, check image 1, and
            // full colour and alpha for the time-attack side.
            m_ObjRewardItem[0].SetActive(false);
            m_ObjRewardItem[1].SetActive(true);
            m_AllDestroyBG.color = timeAttColor;
            m_TimeAttackBG.color = normalColor;
            m_CheckImgs[0].SetActive(false);
            m_CheckImgs[1].SetActive(true);
            m_SprRankNormal.alpha = 0.5f;
            m_SprRankTimeAttack.alpha = 1.0f;
            m_RewardUI.SetStageInfo(type, specificData);
            m_RewardUI.SendMessage("SetTimeAttackInvenItem");

            // No stars are shown in the time-attack view.
            for(int i = 0; i < m_StarObjs.Length; i ++)
            {
                m_StarObjs[i].SetActive(false);
            }

            // Unlike normal mode, the label choice here does not depend on finding a drop item.
            if(firstRewardFlg)
            {
                m_RewardLabel.gameObject.SetActive(false);
                m_FirstRewardLabel.gameObject.SetActive(true);
            }
            else
            {
                m_RewardLabel.gameObject.SetActive(true);
                m_FirstRewardLabel.gameObject.SetActive(false);
                UIHelper.SetLabelContent(m_RewardLabel, 423, false);
            }
        }
        else
        {
            // Any other clear type only logs, and the view stays as it was.
            Debug.LogError("Invalid StageClearType: " + type);
        }
    }
}
