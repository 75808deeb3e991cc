using UnityEngine;

/// <summary>
/// Lock mark on a button of a mode that is not open yet. A locked button does not react.
/// </summary>
public class ModeLockUI : MonoBehaviour
{
	public GameObject	m_LockObj		= null;
	public UIButton		m_Button		= null;

	void OnDestroy()
	{
		m_LockObj = null;
		m_Button = null;
	}

	public void SetLockMode(bool bLock)
	{
		if (m_LockObj != null)
		{
			m_LockObj.SetActive(bLock);
		}
		if (m_Button != null)
		{
			m_Button.isEnabled = (bLock == false);
		}
	}
}
