using UnityEngine;

/// <summary>
/// Bonus popup of a stage result: the ruby for a max-rank clear, the ruby for a first clear, or
/// both. Closing it hands back to the result screen through the given action.
/// </summary>
public class ClearBonusUI : MonoBehaviour
{
	public enum BonusT
	{
		None = -1,
		Min = 0,
		FirstClear = Min,
		MAXRankClear,
		MAXRankFirstClear,
		Max,
	}

	public UILabel		m_LabelConfirm				= null;
	public UILabel		m_LabelFirstClearTitle		= null;
	public UILabel		m_LabelFirstClearRuby		= null;
	public UILabel		m_LabelMaxRankClearTitle	= null;
	public UILabel		m_LabelMaxRankClearRuby		= null;
	public GameObject	m_FirstClearObj				= null;
	public GameObject	m_MaxRankClearObj			= null;

	System.Action		m_StartResultAni			= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelConfirm);
		UIHelper.ResetUILabelContent(m_LabelFirstClearTitle);
		UIHelper.ResetUILabelContent(m_LabelFirstClearRuby);
		UIHelper.ResetUILabelContent(m_LabelMaxRankClearTitle);
		UIHelper.ResetUILabelContent(m_LabelMaxRankClearRuby);
	}

	void Start()
	{
		UIHelper.SetLabelContent(m_LabelConfirm, 301);
		UIHelper.SetLabelContent(m_LabelFirstClearTitle, 994, true);
		UIHelper.SetLabelContent(m_LabelMaxRankClearTitle, 5230, true);
	}

	void OnDestroy()
	{
		m_LabelConfirm = null;
		m_LabelFirstClearTitle = null;
		m_LabelFirstClearRuby = null;
		m_LabelMaxRankClearTitle = null;
		m_LabelMaxRankClearRuby = null;
		m_FirstClearObj = null;
		m_MaxRankClearObj = null;
	}

	/// <summary>
	/// Shows the bonus parts of the kind with their ruby amounts; the action runs when the popup is
	/// closed.
	/// </summary>
	public void SetPopup(BonusT bonusT, int maxRankRuby, int firstClearRuby, System.Action startResultAni)
	{
		m_StartResultAni = startResultAni;

		bool bFirst = (bonusT == BonusT.FirstClear || bonusT == BonusT.MAXRankFirstClear);
		bool bMaxRank = (bonusT == BonusT.MAXRankClear || bonusT == BonusT.MAXRankFirstClear);

		m_FirstClearObj.SetActive(bFirst);
		m_MaxRankClearObj.SetActive(bMaxRank);

		m_LabelFirstClearRuby.text = firstClearRuby.ToString("#,##0");
		m_LabelMaxRankClearRuby.text = maxRankRuby.ToString("#,##0");
	}

	public void PushOk()
	{
		System.Action startResultAni = m_StartResultAni;
		m_StartResultAni = null;
		gameObject.SetActive(false);

		if (startResultAni != null)
		{
			startResultAni();
		}
	}
}
