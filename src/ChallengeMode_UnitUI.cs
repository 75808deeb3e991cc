/*
 * Fills one row of a challenge-mode list from a ChallengeModeData record: job icon and name, a
 * display object, the costume sprite, a description and the progress state. Awake blanks the
 * labels, SetInfo overwrites them, and OnDestroy drops the references. The completed, locked and
 * counter states come from comparing the row's ID with ChallengeModeManager.GetCurChallengeID(). A
 * current ID of -1 marks every row as finished and unlocked. Counter text is built in the shared
 * GeneralDefine.m_SB buffer.
 */
using UnityEngine;

public class ChallengeMode_UnitUI : cUIScrollListBase
{
	public GameObject m_JobNoneObj;
	public GameObject[] m_JobObj;
	public UILabel m_LabelJobName;
	public UILabel m_LabelName;

	public GameObject[] m_DspObj;
	public UISprite m_SprCostume;
	public UILabel m_LabelDspName;

	public GameObject m_SuccessCheckObj;
	public GameObject m_LockObj;

	public GameObject m_CompleteCountObj;
	public UILabel m_LabelCompleteCount;
	
	
	#region UnityCallbackFunciton
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelJobName);
		UIHelper.ResetUILabelContent(m_LabelName);

		UIHelper.ResetUILabelContent(m_LabelDspName);

		UIHelper.ResetUILabelContent(m_LabelCompleteCount);
	}

	void OnDestroy()
	{
		m_JobNoneObj = null;
		for (int i = 0; i < m_JobObj.Length; i++)
		{
			m_JobObj[i] = null;
		}
		m_JobObj = null;
		m_LabelJobName = null;
		m_LabelName = null;
		
		for (int i = 0; i < m_DspObj.Length; i++)
		{
			m_DspObj[i] = null;
		}
		m_DspObj = null;
		m_SprCostume = null;
		m_LabelDspName = null;

		m_SuccessCheckObj = null;
		m_LockObj = null;

		m_CompleteCountObj = null;
		m_LabelCompleteCount = null;
	}
	#endregion

	public void SetInfo(ChallengeModeData data)
	{
		if (data == null)
		{
			return;
		}

		// With no job, the generic object is shown, every job icon is hidden, and the name label
		// uses text 683.
		if (data.JobT == EnumDefine.JobT.None)
		{
			m_JobNoneObj.SetActive(true);
			for (int i = 0; i < m_JobObj.Length; i++)
			{
				m_JobObj[i].SetActive(false);
			}

			UIHelper.SetContent(m_LabelJobName, 683);
		}
		else
		{
			m_JobNoneObj.SetActive(false);
			for (int i = 0; i < m_JobObj.Length; i++)
			{
				// Icons are indexed by the enum's integer value, so a JobT worth 2 shows only
				// m_JobObj[2]. A value past the array end shows no icon.
				if (i == (int)data.JobT)
				{
					m_JobObj[i].SetActive(true);
				}
				else
				{
					m_JobObj[i].SetActive(false);
				}
			}

			TextData TmpText = FileManager.findTextDataFromId(EnumDefine.m_JobTTexIDs[(int)data.JobT]);
			m_LabelJobName.text = TmpText.name;
		}
		
		UIHelper.SetContent(m_LabelName, data.Name);

		for (int i = 0; i < m_DspObj.Length; i++)
		{
			// Only the object at data.ObjID is shown. An ObjID outside the array hides them all.
			if (i == data.ObjID)
			{
				m_DspObj[i].SetActive(true);
			}
			else
			{
				m_DspObj[i].SetActive(false);
			}
		}

		// The sprite changes only when both names are non-empty. Otherwise it keeps whatever it
		// showed before.
		if (data.AtlasName != string.Empty && data.SpriteName != string.Empty)
		{
			UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", data.AtlasName, "BasicUI.unity3d");
			m_SprCostume.atlas = atlas;
			m_SprCostume.spriteName = data.SpriteName;
		}
		
		UIHelper.SetContent(m_LabelDspName, data.ObjDesc);

		// Rows below the current ID are completed, the current row is unlocked but not checked,
		// and later rows are locked. For example, with current ID 5, row 4 is checked and open,
		// row 5 is open, and row 6 is locked.
		if (ChallengeModeManager.GetCurChallengeID() == -1 || data.ID < ChallengeModeManager.GetCurChallengeID())
		{
			m_SuccessCheckObj.SetActive(true);
		}
		else
		{
			m_SuccessCheckObj.SetActive(false);
		}

		if (ChallengeModeManager.GetCurChallengeID() == -1 || data.ID <= ChallengeModeManager.GetCurChallengeID())
		{
			m_LockObj.SetActive(false);
		}
		else
		{
			m_LockObj.SetActive(true);
		}

		//승리를 통한 꾸미기 진행해야하는 종류에 대해서만.
		if (data.MainT == EnumDefine.ChallengeModeT.PVPPRIVATE_ATTEND || data.MainT == EnumDefine.ChallengeModeT.PVPPRIVATE_WIN)
		{
			m_CompleteCountObj.SetActive(true);
			if (data.ID == ChallengeModeManager.GetCurChallengeID())
			{
				// Setting Length to 0 empties the shared StringBuilder before it is reused.
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}/{1}", ChallengeModeManager.GetCurServerCount(), data.MainTValue);
				m_LabelCompleteCount.text = GeneralDefine.m_SB.ToString();
			}
			else if (ChallengeModeManager.GetCurChallengeID() == -1 || data.ID < ChallengeModeManager.GetCurChallengeID())
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0}/{1}", data.MainTValue, data.MainTValue);
				m_LabelCompleteCount.text = GeneralDefine.m_SB.ToString();
			}
			else
			{
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("0/{0}", data.MainTValue);
				m_LabelCompleteCount.text = GeneralDefine.m_SB.ToString();
			}
		}
		else
		{
			m_CompleteCountObj.SetActive(false);
		}
	}

	void Start () {
	}
	
	void Update () {
	}
}
