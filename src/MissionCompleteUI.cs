/*
 * Shows a short mission-completed notice with the mission's name and one icon for its mission
 * type, then hides itself after five seconds. The object survives scene loads, so a single
 * instance serves every scene. SetInfo fills the name, picks the icon and restarts the timer;
 * Update counts the timer down and deactivates the object.
 */
using UnityEngine;

public class MissionCompleteUI : MonoBehaviour 
{
	public GameObject[]					m_MissionIcons;
	public UILabel[]					m_LabelMissionIcons;
	public UILabel[]					m_LabelMissionTitles;
	public UILabel						m_LabelMissionName;
	public UILabel						m_LabelMissionDesc;

	/// <summary>
	/// Seconds left before the notice hides; SetInfo sets it to 5 and Update lowers it by each
	/// frame's time.
	/// </summary>
	float								m_PassTime;

	void Awake() 
	{
		UIHelper.ResetUILabelContentArray(m_LabelMissionIcons);
		UIHelper.ResetUILabelContentArray(m_LabelMissionTitles);
		UIHelper.ResetUILabelContent(m_LabelMissionName);
		UIHelper.ResetUILabelContent(m_LabelMissionDesc);

		Object.DontDestroyOnLoad(this.gameObject); // 안바뀌는씬
	}

	void OnDestroy()
	{
		for(int i=0;i<m_MissionIcons.Length;i++)
			m_MissionIcons[i] = null;
		m_MissionIcons = null;

		for(int i=0;i<m_LabelMissionIcons.Length;i++)
			m_LabelMissionIcons[i] = null;
		m_LabelMissionIcons = null;

		for(int i=0;i<m_LabelMissionTitles.Length;i++)
			m_LabelMissionTitles[i] = null;
		m_LabelMissionTitles = null;

		m_LabelMissionName = null;
		m_LabelMissionDesc = null;
	}

	void Start () 
	{
		RefreshLabel();

		//한번씩 다 켜줬다가 꺼준다.. 이거 할 필요 없긴한데...
		bool[] bUse = new bool[5];
		// Needs at least five icons; each icon is switched on once and then returned to its saved
		// state, so what is visible does not change.
		for(int i=0;i<5;++i)
		{
			bUse[i] = m_MissionIcons[i].activeSelf;
			m_MissionIcons[i].SetActive(true);
		}

		for(int i=0;i<5;++i)
			m_MissionIcons[i].SetActive(bUse[i]);
	}

	public void RefreshLabel()
	{
		UIHelper.SetLabelContent(m_LabelMissionIcons[0], (int)myWord.Mission_Title_Ekill,	true);
		UIHelper.SetLabelContent(m_LabelMissionIcons[1], (int)myWord.Mission_Title_Collect, true);
		UIHelper.SetLabelContent(m_LabelMissionIcons[2], (int)myWord.Mission_Title_Boss, true);
		UIHelper.SetLabelContent(m_LabelMissionIcons[3], (int)myWord.Mission_Title_Daily, true);
		UIHelper.SetLabelContent(m_LabelMissionIcons[4], (int)myWord.Mission_Daily_Web, true);

		UIHelper.SetLabelContent(m_LabelMissionTitles[0], (int)myWord.Mission_Title_Ekill,	false);
		UIHelper.SetLabelContent(m_LabelMissionTitles[1], (int)myWord.Mission_Title_Collect, false);
		UIHelper.SetLabelContent(m_LabelMissionTitles[2], (int)myWord.Mission_Title_Boss,	false);
		UIHelper.SetLabelContent(m_LabelMissionTitles[3], (int)myWord.Mission_Title_Daily,	false);
		UIHelper.SetLabelContent(m_LabelMissionTitles[4], (int)myWord.Mission_Daily_Web,	false);

		UIHelper.SetLabelContent(m_LabelMissionDesc, (int)myWord.Mission_Daily_Complete,	false);
	}

	public void SetInfo(int missionId, int misisonLv)
	{
		// Each call restarts the five-second timer, so a new completion arriving while the notice
		// is up keeps it visible longer.
		m_PassTime = 5;

		MissionBaseData mbasedata = FileManager.findMissionBaseDataFromId(missionId, misisonLv, true);
		m_LabelMissionName.text = mbasedata.Name;

		MissionTreeData mtreedata = FileManager.findMissionTreeDataFromId(missionId);
		for(int i=0;i<5;++i)
		{
			// Only the icon whose index equals the mission type's integer value stays on; for
			// example, a type value of 2 shows icon 2 and hides icons 0, 1, 3 and 4.
			if((int)(mtreedata.MissionT) == i)
			{
				m_MissionIcons[i].SetActive(true);
			}
			else
			{
				m_MissionIcons[i].SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		m_PassTime -= Time.deltaTime;

		// Update stops once the object is inactive. Reactivating it without calling SetInfo leaves
		// the timer at or below zero, so it hides again on the next frame.
		if(m_PassTime <= 0)
		{
			this.gameObject.SetActive(false);
		}	
	}
}
