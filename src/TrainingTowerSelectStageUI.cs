/*
 * Runs the training tower stage-select screen. A TrainingTowerManager supplies the current layer
 * and the stage nodes. SetInfo numbers each of the nodes and shows a rank sprite on the cleared
 * ones. SetTrainingTowerManager must come first, because without a manager the names and ranks are
 * not filled. The up, down and back buttons hand their work to the manager, and the back button
 * also shows the town's main UI.
 */
using UnityEngine;

public class TrainingTowerSelectStageUI : MonoBehaviour 
{
	public GameObject				m_ObjLayerMoveUpBtn;
	public GameObject				m_ObjLayerMoveDownBtn;

	public GameObject				m_ObjStageNodeStage;
	public GameObject				m_Anchor;
	public GameObject[]				m_ObjStageNodeName;	// 9개 노드의 스테이지 명 텍스트
	public GameObject[]				m_ObjStageNodeRank;	// 9개 노드의 랭크 이미지		
	/// <summary>
	/// Not set in the inspector; it takes the manager's array reference in SetTrainingTowerManager.
	/// </summary>
	private GameObject[]			m_ObjStageNodePos;	// 9개 노드의 Obj 클릭해서 넘어가야되니
	public UILabel					m_LabelTitle;

	public UISprite[]           m_NodeAllDestroyRanks;

	private TownScene				m_Townscene = null;
	private TrainingTowerManager	m_TrainingTowerManager = null;
	private int						m_iCurrentLayer;		// 현재 층

	#region Mono
	void OnDestroy()
	{
		m_ObjLayerMoveUpBtn = null;
		m_ObjLayerMoveDownBtn = null;
		m_ObjStageNodeStage = null;
		m_Anchor = null;

		for(int i = 0; i < m_ObjStageNodeName.Length; i++)
		{
			m_ObjStageNodeName[i] = null;
		}
		m_ObjStageNodeName = null;
		for(int i = 0; i < m_ObjStageNodeRank.Length; i++)
		{
			m_ObjStageNodeRank[i] = null;
		}
		m_ObjStageNodeRank = null;
		for(int i = 0; i < m_ObjStageNodePos.Length; i++)
		{
			m_ObjStageNodePos[i] = null;
		}
		m_ObjStageNodePos = null;
	}
	#endregion

	void OnEnable()
	{
		// 뒤로가기 버튼 設定
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);

		// The town scene is looked up by object name. If no such object exists, m_Townscene stays
		// null.
		GameObject town = GameObject.Find("_TownScene");
		if(null != town)
		{
			m_Townscene = town.GetComponent<TownScene>();
		}
	}

	public void SetTrainingTowerManager( TrainingTowerManager obj )
	{
		m_TrainingTowerManager = obj;
		m_ObjStageNodePos = m_TrainingTowerManager.m_ObjStageNodePos;
		m_iCurrentLayer = m_TrainingTowerManager.GetLayer;
	}

	void Start () 
	{
		// 타이틀
		UIHelper.SetContent(m_LabelTitle, 5226);
	}

	public void SetInfo()
	{
        RefleshStageName();
        SetStageRank();
	}

    public void SetStageRank()
    {
        // Every rank icon is hidden first. A node shows its icon only when its global index,
        // node_id + layer * GetMaxLayer, is below the cleared-stage id. For example, with
        // GetMaxLayer 9, layer 1 and clear id 12, nodes 0 to 2 (indices 9 to 11) show ranks read
        // from stages 10 to 12.
        int trainingClearStageId = PlayerDataManager.GetTrainingClearStageID();
        PlayerDataManager.TrainingStageClearInfo stageClearInfo;

        for (int node_id = 0; node_id < m_ObjStageNodeRank.Length; node_id++)
        {
            m_ObjStageNodeRank[node_id].SetActive(false);

            if (0 == trainingClearStageId)
                m_ObjStageNodeRank[node_id].SetActive(false);

            else if (m_TrainingTowerManager != null)
            {
                if (trainingClearStageId == 0 && node_id == 0 && 0 == m_TrainingTowerManager.GetLayer)    // 트레이닝 타워 신생 계정 예외 처리.
                    m_ObjStageNodeRank[node_id].SetActive(true);
                else
                {
                    if (node_id + m_TrainingTowerManager.GetLayer * m_TrainingTowerManager.GetMaxLayer < trainingClearStageId)
                    {
                        stageClearInfo = PlayerDataManager.GetTrainingTowerStageClearInfo(node_id + m_TrainingTowerManager.GetLayer * m_TrainingTowerManager.GetMaxLayer + 1);
                        // The rank enum value indexes the sprite-name table, and the chosen name
                        // is applied to this node's rank sprite.
                        m_NodeAllDestroyRanks[node_id].spriteName = EnumDefine.m_StageRankTSprNames[(int)stageClearInfo.m_RankT];
                        m_ObjStageNodeRank[node_id].SetActive(true); 
                    }
                }
            }
        }
    }

    /// <summary>
    /// 스테이지명 갱신
    /// </summary>
    public void RefleshStageName()
    {
		if(m_TrainingTowerManager != null)
		{
			m_iCurrentLayer = m_TrainingTowerManager.GetLayer;
			// 스테이지명 갱신
			for(int i = 0; i < m_ObjStageNodeName.Length; ++i)
			{
				// Stage numbers are 1-based. With GetMaxLayer 9 and layer 2, node 0 reads 19.
				int stageNum = (m_TrainingTowerManager.GetMaxLayer * m_iCurrentLayer) + (i+1);
				m_ObjStageNodeName[i].GetComponent<UILabel>().text = stageNum.ToString();
			}
		}
    }
	#region BtnPush
	public void PushBackBtn()
	{
		// The back stack entry is removed before the manager and the town UI react.
		UIHelper.BackRemove();
		if(null != m_TrainingTowerManager)
		{
			m_TrainingTowerManager.PushBackBtn();
		}
		m_Townscene.ShowMainUI();
	}

	public void PushUpBtn()
	{
		if(null != m_TrainingTowerManager)
		{
			// Passing true or false tells the manager which direction to change the layer. The
			// screen is not refreshed here.
			m_TrainingTowerManager.ChangeLayer(true);
		}
	}
	public void PushDownBtn()
	{
		if(null != m_TrainingTowerManager)
		{
			m_TrainingTowerManager.ChangeLayer(false);
		}
	}
	#endregion

	/// <summary>
	/// Hides or shows the anchor and both layer buttons together.
	/// </summary>
	public void HideUI(bool IsHide)
	{
		m_Anchor.SetActive(!IsHide);
        m_ObjLayerMoveUpBtn.SetActive(!IsHide);
        m_ObjLayerMoveDownBtn.SetActive(!IsHide);
	}
}
