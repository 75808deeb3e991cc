/*
 * Drives one step slot of the mission panel. SetInfo stores a mission ID and level, then calls
 * RefreshInfo, which compares that level with the player's current mission level and flags to
 * choose the state objects and step text. PushGetReward sends a reward request only from the slot
 * whose level is current, complete and not yet rewarded.
 */
using UnityEngine;

public class AchieveStepEvent_UnitUI : MonoBehaviour
{
	private int m_MissionID;
	private int m_MissionLv;

	private GameObject m_ParentObj;

	public UILabel m_LabelTitle;
	public UILabel m_LabelStep;
	public UILabel m_LabelRewardInfo;
	public UILabel m_LabelMissionComplete;
	public UILabel m_LabelRewardComplete;

	public GameObject m_CurActiveObj;
	public GameObject m_DisableObj;
	public GameObject m_MissionCompleteObj;
	public GameObject m_RewardCompleteObj;

	public void SetParent( GameObject parentObj )
	{
		m_ParentObj = parentObj;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelStep );
		UIHelper.ResetUILabelContent( m_LabelRewardInfo );
		UIHelper.ResetUILabelContent( m_LabelMissionComplete );
		UIHelper.ResetUILabelContent( m_LabelRewardComplete );
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		m_ParentObj = null;
		m_LabelTitle = null;
		m_LabelStep = null;
		m_LabelRewardInfo = null;
		m_LabelMissionComplete = null;
		m_LabelRewardComplete = null;

		m_CurActiveObj = null;
		m_DisableObj = null;
		m_MissionCompleteObj = null;
		m_RewardCompleteObj = null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelMissionComplete, 5477, false );
		UIHelper.SetLabelContent( m_LabelRewardComplete, 5477, true );
	}

	public void RefreshInfo()
	{
		// If the player info or the base data for this level is missing, the slot's objects and
		// labels are left as they were.
		PlayerDataManager.MissionInfo minfo = PlayerDataManager.GetMissionInfo( m_MissionID );
		if( minfo == null )
		{
			SDebug.Log( "Error NotFound MissionInfo ID : "+ m_MissionID );
			return;
		}

		MissionBaseData mbd = FileManager.findMissionBaseDataFromId( m_MissionID, m_MissionLv );
		if( mbd == null )
		{
			// m_MissionLv parameter over value
			return;
		}

		// Table text holds literal backslash-n pairs, and replacing them gives real line breaks on
		// the labels.
		m_LabelTitle.text = mbd.Name.Replace( "\\n", "\n" );
		m_LabelRewardInfo.text = mbd.Desc.Replace( "\\n", "\n" );

		// All four state objects are hidden first, so each branch below only turns on what it
		// needs.
		m_CurActiveObj.SetActive( false );
		m_DisableObj.SetActive( false );
		m_MissionCompleteObj.SetActive( false );
		m_RewardCompleteObj.SetActive( false );

		// Branch order matters: both reward checks must precede the plain current-level branch.
		// Example with the player at level 2: slot level 1 shows reward complete, slot level 2
		// shows one of the current-level states, and slot level 3 is disabled with (0/goal).
		if( m_MissionLv == minfo.missionLv && minfo.bComplete == true && minfo.bGetReward == false )
		{
			m_CurActiveObj.SetActive( true );
			m_MissionCompleteObj.SetActive( true );
			m_LabelStep.text = string.Empty;
		}
		else if( m_MissionLv == minfo.missionLv && minfo.bGetReward == true )
		{
			m_CurActiveObj.SetActive( true );
			m_RewardCompleteObj.SetActive( true );
			m_LabelStep.text = string.Empty;
		}
		else if( m_MissionLv == minfo.missionLv )
		{
			m_CurActiveObj.SetActive( true );

			// The shared builder is emptied before each use so earlier text does not leak in. With
			// curCount 3 and GoalCount 10, the label reads (3/10).
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "({0}/{1})", minfo.curCount, mbd.GoalCount );
			m_LabelStep.text = GeneralDefine.m_SB.Replace( "\\n", "\n" ).ToString();
		}
		else if( m_MissionLv < minfo.missionLv )
		{
			m_RewardCompleteObj.SetActive( true );
			m_LabelStep.text = string.Empty;
		}
		else if( m_MissionLv > minfo.missionLv )
		{
			m_DisableObj.SetActive( true );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "(0/{0})", mbd.GoalCount );
			m_LabelStep.text = GeneralDefine.m_SB.Replace( "\\n", "\n" ).ToString();
		}
	}

	// Use this for initialization
	public void SetInfo( int missionID, int missionLv )
	{
		m_MissionID = missionID;
		m_MissionLv = missionLv;

		RefreshInfo();
	}

	public void PushGetReward()
	{
		PlayerDataManager.MissionInfo minfo = PlayerDataManager.GetMissionInfo( m_MissionID );
		if( minfo == null )
		{
			SDebug.Log( "Error NotFound MissionInfo ID : "+ m_MissionID );
			return;
		}

		// Same condition as the first RefreshInfo branch, so only a slot showing mission complete
		// can request a reward. In local test mode no request is sent, but the sound still plays.
		if( m_MissionLv == minfo.missionLv && minfo.bComplete == true && minfo.bGetReward == false )
		{
			if( DebugForTestUI.IsLocalTest() == true )
			{
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_MissionReward( m_MissionID, m_MissionLv );
			}

			SndManager.PlaySnd( 34 );
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
