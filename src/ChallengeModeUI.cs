using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The challenge event's list (PF_ChallengeModeUI, opened from the lobby's challenge tooltip):
/// one ChallengeMode_UnitUI row per challenge of the table, in table order; each row shows by
/// itself whether it is done, current or locked.
/// </summary>
public class ChallengeModeUI : MonoBehaviour
{
	public GameObject	m_GridObj;
	public GameObject	m_UnitSrc;

	void OnDestroy()
	{
		m_GridObj = null;
		m_UnitSrc = null;
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");

		List<ChallengeModeData> dataList = FileManager.GetChallengeModeDataList();
		UIHelper.MakeGridNum(m_GridObj, dataList.Count, m_UnitSrc, true);
		for (int i = 0; i < dataList.Count; ++i)
		{
			m_GridObj.transform.GetChild(i).GetComponent<ChallengeMode_UnitUI>().SetInfo(dataList[i]);
		}
		m_GridObj.GetComponent<UIGrid>().Reposition();
	}

	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}
}
