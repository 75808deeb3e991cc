/*
 * Shows a popup with an item's skill details in a child ItemSkillInfoUI, plus a line of text built
 * from the bonus value that the child reports.
 */
using UnityEngine;

public class Popup_ItemSkillInfoUI : MonoBehaviour
{

	public GameObject m_Info;
	public UILabel m_LabelLvBonus;
	public UILabel m_LabelLvBonusDesc;
	
	public UILabel m_LabelCloseBtn;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelLvBonus);
		UIHelper.ResetUILabelContent(m_LabelLvBonusDesc);
		UIHelper.ResetUILabelContent(m_LabelCloseBtn);
	}
	void OnEnable()
	{
		
	}
	
	void OnDestroy()
	{
		m_LabelLvBonus = null;
		m_LabelLvBonusDesc = null;
		m_LabelCloseBtn = null;
	}
	void Start()
	{
		UIHelper.SetContent(m_LabelLvBonus, 5526, false);
		UIHelper.SetContent(m_LabelCloseBtn, 160, false);
	}
	
	/// <summary>
	/// Registers the close handler for the back button, fills the child view, then reads its bonus;
	/// without that component the bonus text shows 0.
	/// </summary>
	public void SetInfo(_BaseItem item)
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
		int iBonusValue = 0;
		ItemSkillInfoUI scriptItem = m_Info.GetComponent<ItemSkillInfoUI>();
		if(scriptItem != null)
		{
			scriptItem.SetInfo(item, false);
			iBonusValue = scriptItem.GetStatBonusValue();
		}
		UIHelper.SetContentArgs(m_LabelLvBonusDesc, 5526, true, iBonusValue);
	}

	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}
}
