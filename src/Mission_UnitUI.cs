using UnityEngine;

/// <summary>
/// One mission row: name, description, progress and reward, with the button that takes the
/// reward of a completed mission. Earlier levels of a mission show as finished rows.
/// </summary>
public class Mission_UnitUI : MonoBehaviour
{
	public UILabel		m_LabelName				= null;
	public UILabel		m_LabelDesc				= null;
	public UILabel		m_LabelCount			= null;
	public UILabel		m_LabelReward			= null;
	public UILabel		m_LabelRewardBtn		= null;
	public UIButton		m_BtnReward				= null;
	public GameObject	m_CompleteObj			= null;
	public UISlider		m_SliderCount			= null;

	EnumDefine.MissionT	m_MissionT;
	int					m_MissionID				= 0;
	int					m_MissionLv				= 0;
	int					m_CurCount				= 0;
	bool				m_bGetReward			= false;
	bool				m_bComplete				= false;

	GameObject			m_ParentObj				= null;
	GameObject			m_PopupRewardObj		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelCount);
		UIHelper.ResetUILabelContent(m_LabelReward);
		UIHelper.ResetUILabelContent(m_LabelRewardBtn);
	}

	void OnDestroy()
	{
		m_LabelName = null;
		m_LabelDesc = null;
		m_LabelCount = null;
		m_LabelReward = null;
		m_LabelRewardBtn = null;
		m_BtnReward = null;
		m_CompleteObj = null;
		m_SliderCount = null;
		m_ParentObj = null;
		m_PopupRewardObj = null;
	}

	public void SetParent(GameObject parent)
	{
		m_ParentObj = parent;
	}

	public void SetPopupRewardUI(GameObject popupRewardObj)
	{
		m_PopupRewardObj = popupRewardObj;
	}

	public int GetMissionID()			{ return m_MissionID; }
	public int GetMissionLv()			{ return m_MissionLv; }
	public bool IsComplete()			{ return m_bComplete; }
	public bool IsGetReward()			{ return m_bGetReward; }

	/// <summary>
	/// All state is stored before the data lookup, so the getters answer even when the mission data
	/// is missing and the labels are left unchanged.
	/// </summary>
	public void SetInfo(EnumDefine.MissionT missionT, int missionID, int missionLv, int curCount, bool bGetReward, bool bComplete)
	{
		m_MissionT = missionT;
		m_MissionID = missionID;
		m_MissionLv = missionLv;
		m_CurCount = curCount;
		m_bGetReward = bGetReward;
		m_bComplete = bComplete;

		MissionBaseData baseData = FileManager.findMissionBaseDataFromId(missionID, missionLv);
		if (baseData == null)
		{
			return;
		}

		UIHelper.SetContent(m_LabelName, baseData.Name);
		UIHelper.SetContent(m_LabelDesc, baseData.Desc);

		// A completed mission shows the full goal, and an open one never more than the goal:
		// curCount 7 of goal 5 shows 5/5.
		int shownCount = bComplete ? baseData.GoalCount : System.Math.Min(curCount, baseData.GoalCount);
		UIHelper.SetContent(m_LabelCount, shownCount + "/" + baseData.GoalCount);
		if (m_SliderCount != null)
		{
			// A goal of zero shows a full slider instead of dividing by zero.
			m_SliderCount.value = (baseData.GoalCount > 0) ? (float)shownCount / (float)baseData.GoalCount : 1f;
		}

		UIHelper.SetContentArgs(m_LabelReward, (int)myWord.Mission_Reward_Desc, false, baseData.RewardValue);

		// The reward button is live only for a completed mission whose reward has not been taken;
		// PushRewardBtn keeps the same rule.
		bool bCanReward = bComplete && bGetReward == false;
		m_BtnReward.isEnabled = bCanReward;
		UIHelper.SetContent(m_LabelRewardBtn, (int)myWord.Basic_Reward, false);
		m_CompleteObj.SetActive(bGetReward);
	}

	public void PushRewardBtn()
	{
		if (m_bComplete == false || m_bGetReward)
		{
			return;
		}

		SndManager.PlaySnd(35);
		if (DebugForTestUI.IsLocalTest())
		{
			// In a local test the mission advances on the client and the parent refreshes through
			// RecvMissionReward, with no server request.
			PlayerDataManager.MissionInfo info = PlayerDataManager.GetMissionInfo(m_MissionID);
			if (info != null)
			{
				info.CheckNext();
			}
			if (m_ParentObj != null)
			{
				m_ParentObj.SendMessage("RecvMissionReward");
			}
			return;
		}
		HttpSendHelper.Instance.SendMsg_MissionReward(m_MissionID, m_MissionLv);
	}
}
