/*
 * Shows a stepped mission panel. Awake builds one unit item under each guide position. SetInfo
 * takes the first mission tree entry of the requested type that has player mission info, fills
 * slot j with level j + 1 of that mission, and hides slots whose level has no base data.
 * RecvMissionReward refreshes the visible slots after a reward. The back and OK buttons both call
 * UIHelper.BackRemove and hide the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveStepEventUI : MonoBehaviour
{
	public UILabel m_LabelTitle;
	public UILabel m_LabelTopRightDesc;
	public UILabel m_LabelOKBtn;

	public GameObject m_AchieveStepEventItemSrc;
	public GameObject[] m_GuidePosAchieveStepEventItem;
	public GameObject[] m_SprArrowObjs;

	private GameObject[] m_AchieveStepEventItemObjs;
	private AchieveStepEvent_UnitUI[] m_AchieveStepEventItemScripts;

	private EnumDefine.MissionT m_CurMissionT = EnumDefine.MissionT.None;

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelTopRightDesc );
		UIHelper.ResetUILabelContent( m_LabelOKBtn );

		// Both arrays are sized by the guide positions, so the number of step slots comes from
		// that serialized array.
		m_AchieveStepEventItemObjs = new GameObject[ m_GuidePosAchieveStepEventItem.Length ];
		m_AchieveStepEventItemScripts = new AchieveStepEvent_UnitUI[ m_GuidePosAchieveStepEventItem.Length ];

		for( int i=0; i<m_GuidePosAchieveStepEventItem.Length; ++i )
		{
			UIHelper.LoadPrefabUIEx( m_GuidePosAchieveStepEventItem[ i ].transform,
				ref m_AchieveStepEventItemSrc,
				ref m_AchieveStepEventItemObjs[ i ],
				"UIs/__Basic/__LobbySceneUI/", "PF_AchieveStepEvent_UnitUI", "BasicUI.unity3d", true );

			// The created instance is used right away without a null check, so LoadPrefabUIEx must
			// fill slot i through its ref argument.
			m_AchieveStepEventItemObjs[ i ].SetActive( true );
			m_AchieveStepEventItemScripts[ i ] = m_AchieveStepEventItemObjs[ i ].GetComponent< AchieveStepEvent_UnitUI >() as AchieveStepEvent_UnitUI;
			m_AchieveStepEventItemScripts[ i ].SetParent( gameObject );
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Iterates the built arrays without a null check, so it relies on Awake having run.
	/// </summary>
	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelTopRightDesc = null;
		m_LabelOKBtn = null;

		m_AchieveStepEventItemSrc = null;
		for( int i=0; i<m_GuidePosAchieveStepEventItem.Length; ++i )
		{
			m_GuidePosAchieveStepEventItem[ i ] = null;
		}
		m_GuidePosAchieveStepEventItem = null;

		for( int i=0; i<m_SprArrowObjs.Length; ++i )
		{
			m_SprArrowObjs[ i ] = null;
		}
		m_SprArrowObjs = null;
		
		for( int i=0; i<m_AchieveStepEventItemObjs.Length; ++i )
		{
			m_AchieveStepEventItemObjs[ i ] = null;
		}
		m_AchieveStepEventItemObjs = null;

		for( int i=0; i<m_AchieveStepEventItemScripts.Length; ++i )
		{
			m_AchieveStepEventItemScripts[ i ] = null;
		}
		m_AchieveStepEventItemScripts = null;
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelOKBtn, 301, false );
	}

	public void SetInfo( EnumDefine.MissionT missionT, int titleID, bool titleID_Desc, int descID, bool descID_Desc )
	{
		// Registers PushBackBtn on this object as the back handler each time the panel is filled.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushBackBtn" );

		m_CurMissionT = missionT;

		UIHelper.SetLabelContent( m_LabelTitle, titleID, titleID_Desc );
		UIHelper.SetLabelContent( m_LabelTopRightDesc, descID, descID_Desc );

		List< MissionTreeData > tree_list = FileManager.GetMissionTreeDataList();

		// Only the first matching entry with player info is used, because the break at the end
		// stops the scan. If nothing matches, the slots keep their previous state.
		for( int i=0; i<tree_list.Count; ++i )
		{
			if( tree_list[ i ].MissionT != m_CurMissionT )
			{
				continue;
			}

			PlayerDataManager.MissionInfo minfo = PlayerDataManager.GetMissionInfo( tree_list[ i ].ID );
			if( minfo == null )
			{
				SDebug.Log( "Error NotFound MissionInfo ID : "+ tree_list[ i ].ID );
				continue;
			}

			// With three slots and base data only for levels 1 and 2, slots 0 and 1 are shown and
			// slot 2 is hidden. Arrow 0 is shown and arrow 1 is hidden.
			for( int j=0; j<m_AchieveStepEventItemObjs.Length; ++j )
			{
				int m_MissionID = tree_list[ i ].ID;
				int m_MissionLv = j + 1;

				MissionBaseData mbd = FileManager.findMissionBaseDataFromId( m_MissionID, m_MissionLv );
				if( mbd != null )
				{
					m_AchieveStepEventItemObjs[ j ].SetActive( true );

					m_AchieveStepEventItemScripts[ j ].SetInfo( m_MissionID, m_MissionLv );

					// Arrow j - 1 sits between slot j - 1 and slot j, so the arrow array needs at
					// least one element fewer than the slot array.
					if( j >= 1 )
					{
						m_SprArrowObjs[ j - 1 ].SetActive( true );
					}
				}
				else
				{
					m_AchieveStepEventItemObjs[ j ].SetActive( false );

					if( j >= 1 )
					{
						m_SprArrowObjs[ j - 1 ].SetActive( false );
					}
				}
			}

			break;
		}
	}

	public void RecvMissionReward()
	{
		TextData td_1 = FileManager.findTextDataFromId( 942 ); // 정상적으로 보상을 획득하였습니다.
		TextData td_2 = FileManager.findTextDataFromId( 650 ); // 알림
		UIHelper.PopupUI_SmallOk( td_2.name, td_1.name );

		// Only visible slots are refreshed, so levels hidden by SetInfo stay untouched.
		for( int j=0; j<m_AchieveStepEventItemObjs.Length; ++j )
		{
			if( m_AchieveStepEventItemObjs[ j ] != null &&
				m_AchieveStepEventItemObjs[ j ].activeSelf == true )
			{
				m_AchieveStepEventItemScripts[ j ].RefreshInfo();
			}
		}
		RefreshNewMark();
		SndManager.PlaySnd( 67 );
	}

	public void RefreshNewMark()
	{
		// Each lookup is null-checked, so nothing is sent when the lobby scene object, its script
		// or the bottom menu is missing.
		GameObject lobbySceneObj = GameObject.Find( "_LobbyScene" );
		if( lobbySceneObj != null )
		{
			LobbyScene tmpScript = lobbySceneObj.GetComponent< LobbyScene >() as LobbyScene;
			if( tmpScript != null )
			{
				GameObject tmpObj = tmpScript.GetBaseBottomMenuUI();
				if( tmpObj != null )
				{
					tmpObj.SendMessage( "RefreshNewMarkEventCafe" );
				}
			}
		}
	}

	public void PushOKBtn()
	{
		PushBackBtn();
	}

	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive( false );
	}

	// Update is called once per frame
	void Update()
	{
	}
}
