/*
 * Awake resets both labels; SetTextInfo fills whichever labels are assigned from the text data for
 * an id, or logs an error and leaves them unchanged.
 */
using UnityEngine;

public class ContentsOpenEff : BaseEff 
{
	public UILabel m_LabelName;
	public UILabel m_LabelDesc;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelDesc);
	}

	public void SetTextInfo(int textId)
	{
		TextData textData = FileManager.findTextDataFromId(textId);

		if(textData == null)
		{
			Debug.LogError("Not Found TextData: " + textId);
			return;
		}

		if(m_LabelName != null)
		{
			m_LabelName.text = textData.name;
		}

		if(m_LabelDesc != null)
		{
			m_LabelDesc.text = textData.desc;
		}
	}
}
