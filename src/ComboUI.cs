using UnityEngine;

/// <summary>
/// The battle's combo counter (the object "ComboUI", UIManager.m_ComboUI): every hit of the player's
/// hero (OnEnemyHit, sent by the hit hero or monster) adds one to the combo and shows the count; once
/// GeneralDefine.m_ComboCheckDelay seconds pass without a hit the combo ends and the count is hidden.
/// </summary>
public class ComboUI : MonoBehaviour
{
	public GameObject	m_ComboObj;
	public UILabel		m_LabelComboCount;

	int		m_ComboCount = 0;
	float	m_NoHitTimer = 0f;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelComboCount);

		m_ComboObj.SetActive(false);
	}

	void OnDestroy()
	{
		m_ComboObj = null;
		m_LabelComboCount = null;
	}

	public void OnEnemyHit()
	{
		m_ComboCount++;
		m_NoHitTimer = 0f;

		m_LabelComboCount.text = m_ComboCount.ToString();
		m_ComboObj.SetActive(true);
	}

	void Update()
	{
		if (m_ComboCount <= 0)
		{
			return;
		}

		m_NoHitTimer += Time.deltaTime;
		if (m_NoHitTimer >= GeneralDefine.m_ComboCheckDelay)
		{
			m_ComboCount = 0;
			m_ComboObj.SetActive(false);
		}
	}
}
