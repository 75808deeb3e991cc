using UnityEngine;

/// <summary>
/// One row of the chat area list: who wrote and what. The list keeps entries of this type and
/// hands each to its row with SetInfo.
/// </summary>
public class ChatUnitUI : cUIScrollListBase
{
	public UILabel		m_LabelName		= null;
	public UILabel		m_LabelContent	= null;

	public string		m_Name			= string.Empty;
	public string		m_Content		= string.Empty;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelContent);
	}

	void OnDestroy()
	{
		m_LabelName = null;
		m_LabelContent = null;
	}

	public void SetInfo(ChatUnitUI info)
	{
		if (info == null)
		{
			return;
		}
		m_Name = info.m_Name;
		m_Content = info.m_Content;
		UIHelper.SetContent(m_LabelName, m_Name);
		UIHelper.SetContent(m_LabelContent, m_Content);
	}
}
