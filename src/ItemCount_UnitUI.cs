/*
 * Shows one integer as text in a scroll-list row; SetInfo writes it, and Awake clears the label
 * first.
 */
using UnityEngine;

public class ItemCount_UnitUI : cUIScrollListBase {

	public UILabel m_LabelVlaue = null;
	
	// Front Initialize
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelVlaue);
	}

	void OnDestroy()
	{
		m_LabelVlaue = null;
	}

	void SetInfo(int num)
	{
		m_LabelVlaue.text = num.ToString();
	}

}
