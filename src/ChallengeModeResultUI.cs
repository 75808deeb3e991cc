using UnityEngine;

/// <summary>
/// The popup of a completed challenge (PF_ChallengeModeResultUI, from WaitFor_ChallengeComplete):
/// the challenge just done, whose reward went to the mailbox.
/// </summary>
public class ChallengeModeResultUI : MonoBehaviour
{
	public ChallengeMode_UnitUI	m_UnitUI;

	void OnDestroy()
	{
		m_UnitUI = null;
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
	}

	public void SetInfo(int challengeId)
	{
		m_UnitUI.SetInfo(FileManager.findChallengeModeData(challengeId));
	}

	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}
}
