/*
 * Draws one row of the transfer list and passes clicks to the parent popup. The parent calls
 * SetInfo and SetParentObj on each row, and PushSelf then sends the row's index back to the
 * parent's SelectList. The parent then calls Select on every row to show the checkbox on just the
 * chosen one.
 */
using UnityEngine;

public class Popup_IDTransfer_UnitUI : MonoBehaviour
{
	private Popup_IDTransferUI.MispCharData m_CharData;
	private GameObject m_Parent;

	public GameObject[] m_JobProfileObj;
	public UILabel m_LabelNickName;
	public UILabel m_LabelLv;
	public UILabel m_LabelLastLogin;

	public GameObject m_CheckBoxObj;
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelNickName);
		UIHelper.ResetUILabelContent(m_LabelLv);
		UIHelper.ResetUILabelContent(m_LabelLastLogin);
	}
	void OnDestroy()
	{
		m_CharData = null;
		m_Parent = null;
		for (int i = 0; i < m_JobProfileObj.Length; ++i) { m_JobProfileObj[i] = null; }		m_JobProfileObj = null;
		m_LabelNickName = null;
		m_LabelLv = null;
		m_LabelLastLogin = null;
		m_CheckBoxObj = null;
	}
	
	void Start()
	{
		
	}

	public void SetParentObj(GameObject parent)
	{
		m_Parent = parent;

	}

	/// <summary>
	/// Shows the icon for the job value that matches one of the three slots and hides the rest, so
	/// a job outside 0 to 2 shows no icon.
	/// </summary>
	public void SetInfo(Popup_IDTransferUI.MispCharData charData)
	{
		m_CharData = charData;

		for(int i=0; i< 3; ++i)
		{
			if(i == (int)m_CharData.m_JobT)
			{
				m_JobProfileObj[i].SetActive(true);
			}
			else
			{
				m_JobProfileObj[i].SetActive(false);
			}
		}

		m_LabelNickName.text = m_CharData.m_NickName;    
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv. {0}", m_CharData.m_Level);
		m_LabelLv.text = GeneralDefine.m_SB.ToString();

		TextData tData = FileManager.findTextDataFromId(988);
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}\n{1}", tData.desc, m_CharData.m_DateTime);
		// Replaces literal backslash-n sequences from the text data with real line breaks before
		// the text is shown.
		m_LabelLastLogin.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();

		// The checkbox starts hidden until the parent selects this row.
		m_CheckBoxObj.SetActive(false);
	}

	public int GetCurIndex()
	{
		return m_CharData.m_Index;
	}

	/// <summary>
	/// Needs SetParentObj to have run, since it sends the message to m_Parent.
	/// </summary>
	public void PushSelf()
	{
		m_Parent.SendMessage("SelectList", m_CharData.m_Index);
	}

	public void Select(bool bEnable)
	{
		m_CheckBoxObj.SetActive(bEnable);
	}



	void Update()
	{
		
	}
}
