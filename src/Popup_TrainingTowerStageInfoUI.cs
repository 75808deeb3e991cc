/*
 * Drives the training tower stage info popup: it shows one stage's floor, torch cost, expected
 * gold and experience, boss attribute and four reward grids, then starts a single play or an
 * instant clear for the chosen job. Init must run first, because it fills m_CurrentStageID and
 * m_StageData, which the later button handlers read. Init calls SetJob, which rebuilds each reward
 * grid by expanding table items through SetItemInfo into item lists and drawing them with
 * SetRewardListInfo. RefreshPlayBtnState then gates both play buttons on hero level and clear
 * progress. The play handlers check torches and then inventory space before sending a start or
 * instant-clear request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

//////////////////////////////////////////////////
//
// Popup_TrainingTowerStageInfo
//
//////////////////////////////////////////////////

public class Popup_TrainingTowerStageInfoUI : MonoBehaviour
{
    //타이틀(기사단 시험 시설)
    public UILabel		m_LabelTitle;
	
	//현재 층수
    public UILabel m_LabelCurrentLayer;

    //층(라벨) - 기사단 시험 시설에 층수(숫자는 IDtable에서)
    public UILabel m_LabelLayer;

    //직업 변경(라벨)
    public UILabel m_LabelChangeJob;

    //싱글플레이(라벨)
    public UILabel m_LabelSingle;

    //파티플레이(라벨)
    public UILabel m_LabelParty;

    //플래이어 정보(라벨)
    public UILabel m_LabelPlayerInfo;
	
	//클리어(라벨)
	public UILabel m_LabelClear;
	
	//최초 클리어 보상(라벨)
	public UILabel m_LabelFirstClaerReward;
	
	//최고 등급 클리어 보상(라벨)
	public UILabel m_LabelMaxRankClearReward;
	
	//층클리어 보상(라벨)
	public UILabel m_LabelLayerClearReward;
	
	//무작위 보상(라벨)
	public UILabel m_LabelRandomClearReward;

    //예상 획득(라벨) - 널값처리
    public UILabel m_ExpLabel;
    /// <summary>
    /// Shows the stage's expected gold, formatted the same way as m_ExpLabel in Init.
    /// </summary>
    public UILabel m_GoldLabel;

    //필요 횃불(라벨) - 던전 입정 조건 횃불에 단서가 있다.
    public UILabel m_LabelNeedTorch;

    //횃불 보유(라벨)
    public UILabel m_MyTorchTitle;

    //횃불 보유(라벨)
    public UILabel m_MyTorchNum;

    //보스 정보
    public BossInfoUI m_BossInfosc;
	
	// 직업 프리팹 옮김
    public GameObject[] m_ObjJob;
    /// <summary>
    /// Sprite whose name is set in Init from the attribute of the stage boss's mob entry.
    /// </summary>
    public UISprite		m_sprAttribute_Stage;
	
	//등급보상
	public GameObject			m_InvenItem;
	
	//최고등급보상 Grid
	public GameObject			m_MaxRankRewardGridObj;
	
	//최고등급보상 ScrollView
	public UIScrollView			m_MaxRankRewardScrollView;
	
	//최초보상 Grid
	public GameObject			m_FirstRewardGridObj;
	
	//최초보상 ScrollView
	public UIScrollView			m_FirstRewardScrollView;
	
	//층클리어보상 Grid
	public GameObject			m_LayerRewardGridObj;
	
	//층클리어보상 ScrollView
	public UIScrollView			m_LayerRewardScrollView;
	
	//무작위보상 Grid
	public GameObject			m_RandomRewardGridObj;
	
	//무작위보상 ScrollView
	public UIScrollView			m_RandomRewardScrollView;
	
    //싱글플레이(버튼)
    public UIButton m_SinglePlayBtn;

    //실행 하단.
    public GameObject m_ReqLevelObj;
    /// <summary>
    /// Together with m_LabelReqLevel, this is shown only while the single play button is disabled,
    /// and it then displays the stage's required level.
    /// </summary>
    public UILabel m_LabelReqLevelTitle;
    public UILabel m_LabelReqLevel;

    /// <summary>
    /// Job whose hero level, skill slots and rewards are used; it is set by SetJob and cycled by
    /// PushChangeJobBtn.
    /// </summary>
    private EnumDefine.JobT m_CurrentJob;
    /// <summary>
    /// Stage ID passed to Init; every later lookup, gate and server request uses it.
    /// </summary>
    private int m_CurrentStageID;
	/// <summary>
	/// Set by both play handlers before a start, and read by RecvGameStartSingle when it writes the
	/// player's game mode.
	/// </summary>
	private EnumDefine.GameModeT m_GameModeT;
	/// <summary>
	/// Set alongside m_GameModeT and copied into the player data by RecvGameStartSingle.
	/// </summary>
	private EnumDefine.StageClearT m_StageClearT;

	/// <summary>
	/// Each reward kind has a pair of lists: the first holds the first variant of each item and the
	/// second holds the other variants that SetItemInfo expands. Both lists feed one grid.
	/// </summary>
	private List<_BaseItem>		m_MaxRankRewardItemList = new List<_BaseItem>();
	private List<_BaseItem>		m_MaxRankRewardRandomItemList = new List<_BaseItem>();
	private List<_BaseItem>		m_FirstRewardItemList= new List<_BaseItem>();
	private List<_BaseItem>		m_FirstRewardRandomItemList = new List<_BaseItem>();
	private List<_BaseItem>		m_LayerRewardItemList = new List<_BaseItem>();
	private List<_BaseItem>		m_LayerRewardRandomItemList = new List<_BaseItem>();
	private List<_BaseItem>		m_RandomRewardItemList = new List<_BaseItem>();
	private List<_BaseItem>		m_RandomRewardRandomItemList = new List<_BaseItem>();
	
    /// <summary>
    /// Cached table row for the current stage; NeedTorch is read from it when a start or instant
    /// clear is attempted.
    /// </summary>
    private TrainingTowerStageData m_StageData;

    /// <summary>
    /// Result of the last inventory space check; GoInvenUIFunc passes it on so the arrange screen
    /// opens on the lacking group.
    /// </summary>
    private EnumDefine.ItemGroupT m_LackInvenGroupT;


    /// <summary>
    /// Clears label text before Init fills it, so stale text is not shown while the popup is being
    /// set up.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelCurrentLayer);
        UIHelper.ResetUILabelContent(m_LabelLayer);
        UIHelper.ResetUILabelContent(m_LabelChangeJob);
        UIHelper.ResetUILabelContent(m_LabelSingle);
        UIHelper.ResetUILabelContent(m_LabelParty);
        UIHelper.ResetUILabelContent(m_LabelPlayerInfo);
        UIHelper.ResetUILabelContent(m_LabelClear);
        UIHelper.ResetUILabelContent(m_LabelFirstClaerReward);
        UIHelper.ResetUILabelContent(m_LabelMaxRankClearReward);
        UIHelper.ResetUILabelContent(m_ExpLabel);
        UIHelper.ResetUILabelContent(m_GoldLabel);
        UIHelper.ResetUILabelContent(m_LabelNeedTorch);

        UIHelper.ResetUILabelContent(m_MyTorchTitle);
        UIHelper.ResetUILabelContent(m_MyTorchNum);

        UIHelper.ResetUILabelContent(m_LabelInstantClearTicketName);
        UIHelper.ResetUILabelContent(m_LabelInstantClearTicketCount);
        UIHelper.ResetUILabelContent(m_LabelInstantClearTicketUseBtn);


    }

    /// <summary>
    /// Drops every serialized reference and empties the reward lists so that the destroyed
    /// component holds nothing.
    /// </summary>
    void OnDestroy()
    {
        m_LabelTitle = null;
        m_LabelCurrentLayer = null;
        m_LabelLayer = null;
        m_LabelChangeJob = null;
        m_LabelSingle = null;
        m_LabelParty = null;
        m_LabelPlayerInfo = null;
        m_LabelClear = null;
        m_LabelFirstClaerReward = null;
        m_LabelMaxRankClearReward = null;
        m_LabelLayerClearReward = null;
        m_LabelRandomClearReward = null;
        m_ExpLabel = null;
        m_GoldLabel = null;
        m_LabelNeedTorch = null;
        m_MyTorchTitle = null;
        m_MyTorchNum = null;
        m_SinglePlayBtn = null;

        m_ReqLevelObj = null;
        m_LabelReqLevelTitle = null;
        m_LabelReqLevel = null;

		m_InvenItem = null;
		
		m_MaxRankRewardGridObj = null;
		m_MaxRankRewardScrollView = null;
		
		// Nulls each entry before Clear; the same pattern repeats for all eight lists.
		for( int i = 0; i < m_MaxRankRewardItemList.Count; ++i )
		{
			m_MaxRankRewardItemList[i] = null;
		}
		m_MaxRankRewardItemList.Clear();
		m_MaxRankRewardItemList = null;
		
		for( int i = 0; i < m_MaxRankRewardRandomItemList.Count; ++i )
		{
			m_MaxRankRewardRandomItemList[i] = null;
		}
		m_MaxRankRewardRandomItemList.Clear();
		m_MaxRankRewardRandomItemList = null;
		
		m_FirstRewardGridObj = null;
		m_FirstRewardScrollView = null;
		
		for( int i = 0; i < m_FirstRewardItemList.Count; ++i )
		{
			m_FirstRewardItemList[i] = null;
		}
		m_FirstRewardItemList.Clear();
		m_FirstRewardItemList = null;
		
		for( int i = 0; i < m_FirstRewardRandomItemList.Count; ++i )
		{
			m_FirstRewardRandomItemList[i] = null;
		}
		m_FirstRewardRandomItemList.Clear();
		m_FirstRewardRandomItemList = null;
		
		m_LayerRewardGridObj = null;
		m_LayerRewardScrollView = null;
		
		for( int i = 0; i < m_LayerRewardItemList.Count; ++i )
		{
			m_LayerRewardItemList[i] = null;
		}
		m_LayerRewardItemList.Clear();
		m_LayerRewardItemList = null;
		
		for( int i = 0; i < m_LayerRewardRandomItemList.Count; ++i )
		{
			m_LayerRewardRandomItemList[i] = null;
		}
		m_LayerRewardRandomItemList.Clear();
		m_LayerRewardRandomItemList = null;
		
		m_RandomRewardGridObj = null;
		m_RandomRewardScrollView = null;
		
		for( int i = 0; i < m_RandomRewardItemList.Count; ++i )
		{
			m_RandomRewardItemList[i] = null;
		}
		m_RandomRewardItemList.Clear();
		m_RandomRewardItemList = null;
		
		for( int i = 0; i < m_RandomRewardRandomItemList.Count; ++i )
		{
			m_RandomRewardRandomItemList[i] = null;
		}
		m_RandomRewardRandomItemList.Clear();
		m_RandomRewardRandomItemList = null;


        m_LabelInstantClearTicketName = null;
        m_LabelInstantClearTicketCount = null;
        m_LabelInstantClearTicketUseBtn = null;
        m_InstantClearRewardWnd = null;
        m_instantClearTicketUseBtn = null;
    }

    /// <summary>
    /// Registers this object and its PushBackBtn method with the back-button handling each time the
    /// popup is shown.
    /// </summary>
    void OnEnable()
    {
        // Back 버튼 처리
        UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
    }
	
	/// <summary>
	/// Re-reads torch count, instant clear ticket count and hero level, for use after those values
	/// change while the popup is open. Torches show as current over max, for example 3 and 10 give
	/// "3/10".
	/// </summary>
	public void RefreshLabel()
	{
		StringBuilder content = new StringBuilder();
		content.Append(PlayerDataManager.GetHorn());
		content.Append("/");
		content.Append(PlayerDataManager.GetMaxHornNum());
		
		UIHelper.SetContent(m_MyTorchNum, content.ToString());

        m_LabelInstantClearTicketCount.text = PlayerDataManager.GetInstantClearTicket().ToString();
    
        PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo(m_CurrentJob);
        // The job name comes from an array indexed by the job enum value, so the array order must
        // match the enum.
        m_LabelPlayerInfo.text = "Lv " + hi.m_Lv + " " + EnumDefine.m_JobTNames[(int)m_CurrentJob];
	}

    /// <summary>
    /// Enables single play only when the hero meets the stage's required level and the previous
    /// stage is cleared. Instant clear additionally needs this stage itself to be cleared and the
    /// ticket system to be on. For stage 5 with cleared ID 4, single play is on and instant clear
    /// is off; with cleared ID 5, both are on.
    /// </summary>
    private void RefreshPlayBtnState()
    {
        PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo(m_CurrentJob);
        // With no hero info or no stage row, the method returns early and both buttons keep their
        // current state.
        if (hi == null) { return; }
        // get stage info
        TrainingTowerStageData tower = FileManager.findTrainingTowerStageDataFromId(m_CurrentStageID, true);
        if (tower == null) { return; }

        int trainingClearID = PlayerDataManager.GetTrainingClearStageID();

        // The cleared ID is compared against current minus one, so a player whose cleared ID is at
        // least the previous stage can play this one.
        if (hi.m_Lv >= tower.ReqLevel && trainingClearID >= (m_CurrentStageID - 1))
        {
            m_SinglePlayBtn.isEnabled = true;
            m_LabelSingle.color = m_SinglePlayBtn.defaultColor;
            m_ReqLevelObj.SetActive(false);
        }
        else
        {
            m_SinglePlayBtn.isEnabled = false;
            m_LabelSingle.color = m_SinglePlayBtn.disabledColor;
            m_ReqLevelObj.SetActive(true);
            m_LabelReqLevel.text = tower.ReqLevel.ToString();
        }

        // Instant clear is disabled first, and only the branch below turns it back on.
        m_instantClearTicketUseBtn.isEnabled = false;
        m_LabelInstantClearTicketUseBtn.color = m_instantClearTicketUseBtn.disabledColor;
        // A strict greater-than here means the current stage must already be in the cleared range.
        if (hi.m_Lv >= tower.ReqLevel && trainingClearID > (m_CurrentStageID - 1))
        {
            if (GeneralDefine.m_InstantClearTicketSystem == true)
            {
                m_instantClearTicketUseBtn.isEnabled = true;
                m_LabelInstantClearTicketUseBtn.color = m_instantClearTicketUseBtn.defaultColor;
            }
        }
    }

    /// <summary>
    /// Switches the shown job model and player line to jobT, then rebuilds all four reward grids
    /// for the current stage.
    /// </summary>
    private void SetJob(EnumDefine.JobT jobT)
    {
        m_CurrentJob = jobT;

        // Hides every job object and then shows the one at the enum index, so m_ObjJob must be
        // ordered by job enum value and be long enough for it.
        for (int i = 0; i < m_ObjJob.Length; i++)
        {
            m_ObjJob[i].SetActive(false);
        }
        m_ObjJob[(int)jobT].SetActive(true);

        PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo(jobT);
        m_LabelPlayerInfo.text = "Lv " + hi.m_Lv + " " + EnumDefine.m_JobTNames[(int)jobT];
		
		// Each SetReward call empties all eight item lists before filling its own pair. The grids
		// already hold the drawn items by then, so the lists only pass data from SetItemInfo to
		// SetRewardListInfo.
		SetReward(m_CurrentStageID, EnumDefine.TrainingTowerRewardT.RANDOM, jobT);
		SetReward(m_CurrentStageID, EnumDefine.TrainingTowerRewardT.MAXRANK, jobT);	
		SetReward(m_CurrentStageID, EnumDefine.TrainingTowerRewardT.FIRST, jobT);
		SetReward(m_CurrentStageID, EnumDefine.TrainingTowerRewardT.LAYER, jobT);
    }

    /// <summary>
    /// Fills the popup for stage istageID. It sets the labels, the cleared mark, the torch, gold
    /// and experience values, the ticket count and the boss attribute, then selects the active job
    /// and refreshes the button states. It must be called before any button handler.
    /// </summary>
    public void Init(int istageID)
    {
		TrainingTowerStageData	trainingTowerStageData = FileManager.findTrainingTowerStageDataFromId(istageID, true);
        
		m_StageData = trainingTowerStageData;
		
		m_LabelCurrentLayer.text = trainingTowerStageData.ID.ToString();
        m_CurrentStageID = istageID;
		
		int	trainingClearStageID = PlayerDataManager.GetTrainingClearStageID();
        // The cleared mark shows for any stage at or below the highest cleared stage ID.
        if (istageID <= trainingClearStageID)
        {
            m_LabelClear.gameObject.SetActive(true);
        }
        else
        {
            m_LabelClear.gameObject.SetActive(false);
        }
		
		UIHelper.SetContent(m_LabelTitle, 5226);												// 기사단 시험 시설
		UIHelper.SetContent(m_LabelSingle, 715);												// 싱글 플레이
		UIHelper.SetContent(m_LabelParty, 715, true);											// 파티 플레이
		UIHelper.SetContent(m_LabelFirstClaerReward, 994, true);								// 최초 클리어 보상
		UIHelper.SetContent(m_LabelMaxRankClearReward, 5230, true);								// 최고등급
		UIHelper.SetContent(m_LabelLayerClearReward, 5231);										// 층 클리어 보상
		UIHelper.SetContent(m_LabelRandomClearReward, 5231, true);								// 무작위 보상
        UIHelper.SetContent(m_LabelChangeJob, 991, true);										// 직업변경
		UIHelper.SetContent(m_LabelLayer, 5230);												// 현재층
        UIHelper.SetContent(m_MyTorchTitle, 229, true);											// 횃불 보유
        UIHelper.SetContent(m_LabelReqLevelTitle, 5046);										// 권장레벨
		
		// Cleared here; RefreshPlayBtnState writes the required level only when it disables single
		// play.
		m_LabelReqLevel.text = string.Empty;

		StringBuilder	content = new StringBuilder();
		content.Append(PlayerDataManager.GetHorn());
		content.Append("/");
		content.Append(PlayerDataManager.GetMaxHornNum());
        UIHelper.SetContent(m_MyTorchNum, content.ToString());

        m_LabelNeedTorch.text = trainingTowerStageData.NeedTorch.ToString();
        // The n0 format gives group separators with no decimals, so 12345 becomes "12,345" where
        // the culture uses commas.
        m_ExpLabel.text = string.Format("{0:n0}", trainingTowerStageData.GetExp());
        m_GoldLabel.text = string.Format("{0:n0}", trainingTowerStageData.GetGold());

        UIHelper.SetContent(m_LabelInstantClearTicketName, 5447);				// 즉시 클리어 권
        UIHelper.SetContent(m_LabelInstantClearTicketUseBtn, 5447, true);		// 즉시 클리어 권

        m_LabelInstantClearTicketCount.text = PlayerDataManager.GetInstantClearTicket().ToString();

        m_BossInfosc.Init(istageID, EnumDefine.GameModeT.TRAINING);
        // The stage's attribute icon is found by going from the training boss entry to its mob
        // list row and then indexing the attribute sprite names with that mob's attribute value.
        BossInfoData bossInfoData = FileManager.findBossInfoFromeId(EnumDefine.GameModeT.TRAINING, istageID);
        MobListData bossMobListData = FileManager.findMobListFromId(bossInfoData.RefID);
		
        m_sprAttribute_Stage.spriteName = EnumDefine.m_AttributeTNames[(int)bossMobListData.Attribut];


        // SetJob uses m_CurrentStageID, so it has to run after that field is set above.
        SetJob(PlayerDataManager.GetActiveJobT());

        // Runs last, because it reads the job set by SetJob.
        RefreshPlayBtnState();
    }
	
	/// <summary>
	/// Rebuilds the grid for one reward kind. Every table item ID is passed through
	/// GetConvertItemInGsEvent before its item row is looked up, and the amount at the same index
	/// of the matching amount array is paired with it. The ID and amount arrays are read index by
	/// index, so they must have the same length.
	/// </summary>
	private void SetReward(int istageID, EnumDefine.TrainingTowerRewardT rewardT, EnumDefine.JobT job)
	{
		{
			for( int i = 0; i < m_MaxRankRewardItemList.Count; ++i )
			{
				m_MaxRankRewardItemList[i] = null;
			}
			m_MaxRankRewardItemList.Clear();
			
			for( int i = 0; i < m_MaxRankRewardRandomItemList.Count; ++i )
			{
				m_MaxRankRewardRandomItemList[i] = null;
			}
			m_MaxRankRewardRandomItemList.Clear();
		}
		
		{
			for( int i = 0; i < m_FirstRewardItemList.Count; ++i )
			{
				m_FirstRewardItemList[i] = null;
			}
			m_FirstRewardItemList.Clear();
			
			for( int i = 0; i < m_FirstRewardRandomItemList.Count; ++i )
			{
				m_FirstRewardRandomItemList[i] = null;
			}
			m_FirstRewardRandomItemList.Clear();
		}
		{
			for( int i = 0; i < m_LayerRewardItemList.Count; ++i )
			{
				m_LayerRewardItemList[i] = null;
			}
			m_LayerRewardItemList.Clear();
			
			for( int i = 0; i < m_LayerRewardRandomItemList.Count; ++i )
			{
				m_LayerRewardRandomItemList[i] = null;
			}
			m_LayerRewardRandomItemList.Clear();
		}
		{
			for( int i = 0; i < m_RandomRewardItemList.Count; ++i )
			{
				m_RandomRewardItemList[i] = null;
			}	
			m_RandomRewardItemList.Clear();
			
			for( int i = 0; i < m_RandomRewardRandomItemList.Count; ++i )
			{
				m_RandomRewardRandomItemList[i] = null;
			}
			m_RandomRewardRandomItemList.Clear();
		}		
		
		TrainingTowerStageRewardData	trainingTowerStageRewardData = FileManager.findTrainingTowerStageRewardData(istageID);
		List<_BaseItem>					rewardItemList = null;
		int 							itemid = 0;
		int								itemamount = 0;
	
		if( rewardT == EnumDefine.TrainingTowerRewardT.MAXRANK )
		{
			// The max rank kind reads the SS clear reward columns.
			for( int i = 0; i < trainingTowerStageRewardData.SSClearRewardID.Length; ++i )
			{
				itemid = FileManager.GetConvertItemInGsEvent(trainingTowerStageRewardData.SSClearRewardID[i], EnumDefine.StageClearT.TRAINING);
				itemamount = trainingTowerStageRewardData.SSClearRewardNum[i];
				
				ItemData	itemData = FileManager.findItemFromId(itemid, false);
				SetItemInfo(itemData, job, itemamount, m_MaxRankRewardItemList, m_MaxRankRewardRandomItemList);
			}
			SetRewardListInfo(m_MaxRankRewardGridObj, m_MaxRankRewardScrollView, m_MaxRankRewardItemList, m_MaxRankRewardRandomItemList);
		}
		else if( rewardT == EnumDefine.TrainingTowerRewardT.FIRST )
		{
			for( int i = 0; i < trainingTowerStageRewardData.FirstClearRewardID.Length; ++i )
			{
				itemid = FileManager.GetConvertItemInGsEvent(trainingTowerStageRewardData.FirstClearRewardID[i], EnumDefine.StageClearT.TRAINING);
				itemamount = trainingTowerStageRewardData.FirstClearRewardNum[i];
				ItemData	itemData = FileManager.findItemFromId(itemid, false);
				SetItemInfo(itemData, job, itemamount, m_FirstRewardItemList, m_FirstRewardRandomItemList);
			}
			SetRewardListInfo(m_FirstRewardGridObj, m_FirstRewardScrollView, m_FirstRewardItemList, m_FirstRewardRandomItemList);
		}
		else if( rewardT == EnumDefine.TrainingTowerRewardT.LAYER )
		{
			// The layer kind reads the normal reward columns.
			for( int i = 0; i < trainingTowerStageRewardData.NormalRewardID.Length; ++i )
			{
				itemid = FileManager.GetConvertItemInGsEvent(trainingTowerStageRewardData.NormalRewardID[i], EnumDefine.StageClearT.TRAINING);
				itemamount = trainingTowerStageRewardData.NormalRewardNum[i];
				
				ItemData	itemData = FileManager.findItemFromId(itemid, false);
				SetItemInfo(itemData, job, itemamount, m_LayerRewardItemList, m_LayerRewardRandomItemList);
			}
			SetRewardListInfo(m_LayerRewardGridObj, m_LayerRewardScrollView, m_LayerRewardItemList, m_LayerRewardRandomItemList);
		}
		else if( rewardT == EnumDefine.TrainingTowerRewardT.RANDOM )
		{
			// Only the first entry of RandReward is used to pick the random reward table row.
			TrainingTowerRandomRewardData	trainingTowerRandomRewardData = FileManager.findTrainingTowerRandomRewardData(trainingTowerStageRewardData.RandReward[0]);
			for( int i = 0; i < trainingTowerRandomRewardData.RandomClearRewardID.Count; ++i )
			{
				itemid = FileManager.GetConvertItemInGsEvent(trainingTowerRandomRewardData.RandomClearRewardID[i], EnumDefine.StageClearT.TRAINING);
				itemamount = trainingTowerRandomRewardData.RandomClearRewardNum[i];
				
				ItemData	itemData = FileManager.findItemFromId(itemid, false);
				SetItemInfo(itemData, job, itemamount, m_RandomRewardItemList, m_RandomRewardRandomItemList);
			}
			SetRewardListInfo(m_RandomRewardGridObj, m_RandomRewardScrollView, m_RandomRewardItemList, m_RandomRewardRandomItemList);
		}
	}
	
	/// <summary>
	/// Expands one item row into every combination of its parts, quality, attribute and job flags,
	/// and builds a level 1 display item for each combination. The first combination goes to
	/// rewardItemList and the rest go to rewardRandomItemList. For example, one part, two
	/// qualities, one attribute and three jobs give six items, with one in the main list and five
	/// in the random list.
	/// </summary>
	private void SetItemInfo(ItemData itemData, EnumDefine.JobT jobT, int amount, List<_BaseItem> rewardItemList, List<_BaseItem> rewardRandomItemList)
	{
		// An item ID with no row adds nothing, so that reward entry simply does not appear.
		if( itemData == null )
		{
			return;
		}
		
		List<EnumDefine.PartsT>		listPartsT = new List<EnumDefine.PartsT>();
		List<EnumDefine.QualityT>	listQualityT = new List<EnumDefine.QualityT>();
		List<EnumDefine.DmgAttT>	listAttributeT = new List<EnumDefine.DmgAttT>();
		List<EnumDefine.JobT>		listJobT = new List<EnumDefine.JobT>();
		
		// Each helper fills its list from the row's field; if any list comes back empty, the
		// nested loops add no items.
		ItemHelper.GetItemPartsInfos(itemData.Parts, 		listPartsT);
		ItemHelper.GetItemQualityInfos(itemData.Quality, 	listQualityT);
		ItemHelper.GetItemAttributeInfos(itemData.Att, 		listAttributeT);
		ItemHelper.GetItemJobInfos(itemData.Job, 			listJobT);			
		
		for( int t = 0; t < listPartsT.Count; ++t )
		{
			for( int q = 0; q < listQualityT.Count; ++q )
			{
				for( int a = 0; a < listAttributeT.Count; ++a )
				{
					for( int r = 0; r < listJobT.Count; ++r )
					{
						_BaseItem itemInfo = new _BaseItem();

						itemInfo.SetPartsType(listPartsT[t]);
						itemInfo.SetId(itemData.ID);
						itemInfo.SetItemType((EnumDefine.ItemT)itemData.Type);
						itemInfo.SetItemSubType(itemData.SubType);
						itemInfo.SetQuality(listQualityT[q]);
						itemInfo.SetAttributeT(listAttributeT[a]);
						itemInfo.SetJobType(listJobT[r]);
						itemInfo.SetGrade(itemData.Grade);
						itemInfo.SetRefID(itemData.Ref);
						itemInfo.SetStackCount(amount);
						itemInfo.SetLevel(1);
						itemInfo.SetAmount(amount);
						itemInfo.SetLastInfo(false);
                        itemInfo.SetItemSkillType(itemData.SkillType);
                        itemInfo.SetItemSkillLevel(1);

						// Only the all-zero index combination counts as the main entry; every
						// other combination is treated as a random variant.
						if( t == 0 && q == 0 && a == 0 && r == 0 )
						{
							rewardItemList.Add(itemInfo);
						}
						else	
						{
							rewardRandomItemList.Add(itemInfo);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sizes the grid to the total item count and then fills its children in order, main items
	/// first and random items after, sharing one running child index. It then re-lays out the grid
	/// and springs the scroll view back to its origin.
	/// </summary>
	private void SetRewardListInfo(GameObject rewardGridObj, UIScrollView rewardScrollView, List<_BaseItem> rewardItemList, List<_BaseItem> rewardRandomItemList)
	{
		// A missing grid object skips the whole draw.
		if( rewardGridObj == null )
		{
			return;
		}
		// The grid is made to hold exactly the combined count, so the GetChild calls below stay
		// within the children it creates.
		UIHelper.MakeGridNum(rewardGridObj, rewardItemList.Count + rewardRandomItemList.Count, m_InvenItem, false);
		
		int childIndex = 0;
		for( int i = 0; i < rewardItemList.Count; ++i )
		{
			_BaseItem	itemInfo = rewardItemList[i];
			
			GameObject		viewItem = rewardGridObj.transform.GetChild(childIndex++).gameObject;
			viewItem.SetActive(true);
			// Each reused cell is set back to unit scale before it is filled.
			viewItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			InvenItem_UnitUI itemUI = viewItem.GetComponent<InvenItem_UnitUI>();
			itemUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			itemUI.SetInfo(itemInfo);
		}
		
		for( int i = 0; i < rewardRandomItemList.Count; ++i )
		{
			_BaseItem	itemInfo = rewardRandomItemList[i];
			GameObject		viewItem = rewardGridObj.transform.GetChild(childIndex++).gameObject;
			viewItem.SetActive(true);
			viewItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			InvenItem_UnitUI itemUI = viewItem.GetComponent<InvenItem_UnitUI>();
			itemUI.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			itemUI.SetInfo(itemInfo);
		}
		
		rewardGridObj.GetComponent<UIGrid>().Reposition();
		// Moves the scroll view back to zero so a rebuilt list starts at its beginning.
		SpringPanel.Begin(rewardScrollView.gameObject, Vector3.zero, 8.0f);		
	}	
	
    /// <summary>
    /// Called by the back-button handler registered in OnEnable, and also by the close button; it
    /// pops the back entry and hides the popup.
    /// </summary>
    public void PushBackBtn()
    {
        UIHelper.BackRemove();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// If the town scene object exists, preselects the torch category in the shop and asks that
    /// object to leave the lobby. If the object is not found, nothing happens.
    /// </summary>
    private void GoShop()
    {
        GameObject objManager = GameObject.Find("_TownScene");
        if (objManager != null)
        {
            {
                PlayerDataManager.SetShopAuto(EnumDefine.ShopCategoryT.TORCHHORN);
            }
            objManager.SendMessage("LobbyscQuit");
        }
    }

    /// <summary>
    /// Checks torches first and inventory space second. If torches are short, it shows a popup with
    /// GoShop as its callback. If inventory is short, the popup gets both the arrange callback and
    /// the start callback. Otherwise it starts right away.
    /// </summary>
    public void PushSinglePlayBtn()
    {
		// These modes must be set before RecvGameStartSingle runs, because it copies them into the
		// player data.
		m_GameModeT = EnumDefine.GameModeT.TRAINING;
		m_StageClearT = EnumDefine.StageClearT.TRAINING;
		
        m_LackInvenGroupT = CommonHelper.CheckSpaceInven();

        // The torch check reads m_StageData, which Init filled.
        if (PlayerDataManager.GetHorn() < m_StageData.NeedTorch)
        {
            UIHelper.PopupUI_SmallSellEX(null, GoShop, 268, false, 247, false, 371, false);
        }
        else
            //////////////////////////////////////////////////////
            // 인벤토리 검사
            if (m_LackInvenGroupT != EnumDefine.ItemGroupT.None)
            {
                UIHelper.PopupUI_SmallSellEX(GoInvenUIFunc, GoSingleGameStart, 135, false, 135, true, 134, false, null);
            }
            else
            {
                GoSingleGameStart();
            }
    }

    public void GoInvenUIFunc()
    {
        UIHelper.ShowInvenArrangeUI(m_LackInvenGroupT);
    }

    /// <summary>
    /// In local test mode it skips the server and calls RecvGameStartSingle directly. Otherwise it
    /// sends the training start request with the job, stage, skill slot string and subclass jobs.
    /// </summary>
    private void GoSingleGameStart()
    {
		if( DebugForTestUI.IsLocalTest() == true )
        {
            // 스테이지 정보 세팅
            RecvGameStartSingle(m_CurrentStageID, m_CurrentJob);
        }
		else
        {
			// Reuses a shared builder; resetting its length discards text from any earlier use.
			GeneralDefine.m_SB.Length = 0;
			for( int i=0; i<GeneralDefine.m_SkillSlotMax; ++i )
			{
				PlayerDataManager.SkillInfo skillInfodt = PlayerDataManager.GetSkillSlotInfo(m_CurrentJob, i);
				int enableid = skillInfodt.m_Id;
				// A slot whose skill is not in this job's skill tree is sent as -1. For example,
				// slots holding 12, an unknown ID and 7 give "12;-1;7;".
				if(FileManager.findSkillTreeJobFromId(m_CurrentJob, enableid) == null)
				{
					enableid = -1; 
				}
				GeneralDefine.m_SB.Append(enableid.ToString());
				GeneralDefine.m_SB.Append(";");
			}
			
			List<int> listSubClassJob = new List<int>();
			listSubClassJob = PlayerDataManager.GetSubClassJob();
			
			HttpSendHelper.Instance.SendMsg_TrainingStart(m_CurrentJob, m_CurrentStageID, GeneralDefine.m_SB.ToString(), listSubClassJob);
			
			listSubClassJob.Clear();
        }
    }

    /// <summary>
    /// Writes the job, clear type, stage and game mode into the player data, picks the room type
    /// from the network flag, loads the game scene and disconnects the TCP connection. It depends
    /// on m_StageClearT and m_GameModeT having been set by a play handler.
    /// </summary>
    public void RecvGameStartSingle(int stageId, EnumDefine.JobT jobT)
    {
        PlayerDataManager.SetActiveJobT(jobT);
        PlayerDataManager.SetStageClearT(m_StageClearT);
        PlayerDataManager.SetStageID(stageId);
        PlayerDataManager.SetGameModeT(m_GameModeT);

        // The single room type is used when networking is on; otherwise the minimum room value is
        // stored.
        if( NetworkHelper.bNetworkOnOff == true )
        {
            PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
        }
		else
        {
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
        }
			
        ResetScene.LoadLevel("04_GameScene", true);
        TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min); 
    }

    //일단 안써
    public void PushPartyPlayBtn()
    {
        Debug.LogWarning("S");
    }


    //직업변경
    public void PushChangeJobBtn()
    {
        for (int i = 0; i < 3; i++)
        {
            // The modulo wraps the index around the three jobs, which assumes the job enum starts
            // at 0 and has three playable values.
            int newIndex = ((int)m_CurrentJob + i) % 3;

            PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)newIndex);
            if (hi.m_bEnable == false) { continue; }

            if ((int)m_CurrentJob != newIndex)
            {
                var heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)newIndex);
                SetJob((EnumDefine.JobT)newIndex);
                // SetJob does not update the button gate, so it is refreshed here for the new
                // hero's level.
                RefreshPlayBtnState();
                break;
            }
        }
    }
    #region _InstantClearRewardWnd
    /// <summary>
    /// Instant clear widgets; Awake and OnDestroy handle them together with the other labels.
    /// </summary>
    public UILabel m_LabelInstantClearTicketName;
    public UILabel m_LabelInstantClearTicketCount;
    public UILabel m_LabelInstantClearTicketUseBtn;
    public GameObject m_InstantClearRewardWnd;
    public UIButton m_instantClearTicketUseBtn;

    /// <summary>
    /// Returns early when the ticket system is off, reloads the stage row, and requires at least
    /// one ticket. It then runs the same torch and inventory checks as single play before calling
    /// GoInstantClear.
    /// </summary>
    public void PushInstantClearBtn()
    {
        if (GeneralDefine.m_InstantClearTicketSystem == false)
        {
            return;
        }
        // get stage info
        TrainingTowerStageData trainingTowerStageData = FileManager.findTrainingTowerStageDataFromId(m_CurrentStageID, true);
        m_StageData = trainingTowerStageData;
        // With zero tickets, it shows a message and stops before any mode or inventory state is
        // changed.
        if (PlayerDataManager.GetInstantClearTicket() < 1)
        {
            UIHelper.PopupUI_SmallOk(5453);//응당 클리어권을 보유 중이지 않습니다.
            return;
        }

        m_GameModeT = EnumDefine.GameModeT.TRAINING;
        m_StageClearT = EnumDefine.StageClearT.TRAINING;

        m_LackInvenGroupT = CommonHelper.CheckSpaceInven();

        if (PlayerDataManager.GetHorn() < m_StageData.NeedTorch)
        {
            UIHelper.PopupUI_SmallSellEX(null, GoShop, 268, false, 247, false, 371, false);
        }
        else
            //////////////////////////////////////////////////////
            // 인벤토리 검사
            if (m_LackInvenGroupT != EnumDefine.ItemGroupT.None)
            {
                UIHelper.PopupUI_SmallSellEX(GoInvenUIFunc, GoInstantClear, 135, false, 135, true, 134, false, null);
            }
            else
            {
                GoInstantClear();
            }
    }

    /// <summary>
    /// Builds the instant clear request. It reads the hero's base attack and defense (zero if no
    /// hero script exists), sets up the battle manager for this stage with the stage's gold and
    /// experience, builds the same skill slot string as single play, and sends these values
    /// together with battle manager totals and a fixed D rank.
    /// </summary>
    private void GoInstantClear()
    {
        float currAtt = 0.0f;
        float currDef = 0.0f;
        if (ObjectManager.m_MyHeroScript != null)
        {
            currAtt = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT); 
            currDef = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
        }

        // The battle info is initialized and the gold and experience gains are set before the
        // getters in the request below are read, because the request is built from those results.
        BattleManager.InitBattleInfo_Training(m_CurrentStageID);
        BattleManager.SetGainGoldForInstantClear(m_StageData.GetGold());
        BattleManager.SetGainExpForInstantClear(m_StageData.GetExp());

        GeneralDefine.m_SB.Length = 0;
        for (int i = 0; i < GeneralDefine.m_SkillSlotMax; ++i)
        {
            PlayerDataManager.SkillInfo skillInfodt = PlayerDataManager.GetSkillSlotInfo(m_CurrentJob, i);
            int enableid = skillInfodt.m_Id;
            if (FileManager.findSkillTreeJobFromId(m_CurrentJob, enableid) == null)
            {
                enableid = -1;
            }
            GeneralDefine.m_SB.Append(enableid.ToString());
            GeneralDefine.m_SB.Append(";");
        }

        HttpSendHelper.Instance.SendMsg_TrainingInstance(m_CurrentJob, m_CurrentStageID, EnumDefine.StageRankT.D,
            (int)BattleManager.GetGoldInBattleApplyAddPercent(), (int)BattleManager.GetExpInBattleApplyAddPercent(),
            (int)BattleManager.GetExpInBattleApplyAddPercent_Parts(), ItemHelper.GetDropUpValue(), 1, (int)BattleManager.GetPlayTime(),
            (int)BattleManager.GetRewardGoldInNoItemResult(), (int)currAtt, (int)currDef, GeneralDefine.m_SB.ToString());
    }
    #endregion
}
