/*
 * Ends an infinity tower run when the Result process starts. ProcessStart records the score; a
 * local test sets the gold and calls RecvGameEnd directly, and otherwise the end report is sent to
 * the server. RecvGameEnd marks the stage clear, hides the battle UI, closes the base UI through
 * its back button and shows the result panel. OnDestroy applies the reward gold and experience.
 */
using UnityEngine;

public class InfinityTowerScene_Result : MonoBehaviour
{
    public GameObject m_MyStatusUI;
	public GameObject m_PartyStatusUI;
	public GameObject m_GetGoldUI;
	public GameObject m_StageInfoUI;
	public GameObject m_OptionBtnUI;
	public GameObject m_InDeadUI;
	public GameObject m_ResultUIObj;
	public GameObject m_LineChatObj;
    public GameObject m_TAModeCountObj;
    public GameObject m_ScoreObj;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
	}

	public void RecvGameEnd()
	{
	    PlayHelper.SetStageClear(true);
	    UIHelper.HideInviteParty();
	
	    GuideMonPosUI.SetHideGuidePos(true);
	    GuideMonPosUI.SetHideMonGuidePos(true);
	
	    PlayHelper.SetAwakeMonsters(false);
	    UIHelper.SetActiveControlPad(false);
	
	    m_MyStatusUI.SetActive(false);
	    m_PartyStatusUI.SetActive(false);
	    m_GetGoldUI.SetActive(false);
	    m_StageInfoUI.SetActive(false);
	    m_OptionBtnUI.SetActive(false);
	    m_InDeadUI.SetActive(false);
	    m_LineChatObj.SetActive(false);
        m_TAModeCountObj.SetActive(false);
        m_ScoreObj.SetActive(false);

        GameObject baseUIObj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
        // The back button is pushed only when the base UI exists and is active.
        if (baseUIObj != null && baseUIObj.activeSelf == true)
            baseUIObj.SendMessage("PushBackBtn");
	
	    m_ResultUIObj.SetActive(true);
	
	    InfinityTowerResultUI infinityTowerResultUI = m_ResultUIObj.GetComponent<InfinityTowerResultUI>();
	    infinityTowerResultUI.SetResultInfo();

        ChallengeModeManager.OnGameEnd(EnumDefine.StageRankT.None);
	}

	public void ProcessStart()
	{
        int _score = BattleManager.GetIFTowerScore();
        InfinityTowerResultUI.SetCurScore(_score);
        if (DebugForTestUI.IsLocalTest())
        {
            // Total gold is the current gold plus the battle gold with its bonus truncated to int,
            // so 1000 plus 250.7 gives 1250.
            BattleManager.SetTotalGold(PlayerDataManager.GetGold() + (int)BattleManager.GetGoldInBattleApplyAddPercent());

            RecvGameEnd();
        }
        else
        {
            // Attack and defense stay 0 when no hero script is registered, and both are truncated
            // to int in the report.
            float _att = 0f, _def = 0f;

            if (ObjectManager.m_MyHeroScript != null)
            {
                _att = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.ATT);
                _def = ObjectManager.m_MyHeroScript.GetStatusBase(EnumDefine.BaseStatT.DEF);
            }

            HttpSendHelper.Instance.SendMsg_InfiniteTowerEnd(PlayerDataManager.GetActiveJobT(), PlayerDataManager.GetStageID(), (int)BattleManager.GetGoldInBattleApplyAddPercent(), _score, (int)BattleManager.GetPlayTime(), (int)_att, (int)_def);
        }
    }

	public void ProcessEnd()
	{
	}

	void Update()
	{
        BattleManager.Update();
	}

	void OnDestroy()
	{
	    m_MyStatusUI		= null;
        m_PartyStatusUI		= null;
        m_GetGoldUI			= null;
        m_StageInfoUI		= null;
        m_OptionBtnUI		= null;
        m_InDeadUI			= null;
	    m_ResultUIObj		= null;
	    m_LineChatObj		= null;
        m_TAModeCountObj    = null;
        m_ScoreObj          = null;

        // Runs whenever this object is destroyed, after its references are cleared.
        BattleManager.ApplyRewardGoldAndExp();
	}

}
