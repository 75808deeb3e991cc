/*
 * Shows a popup that names and creates a chat group. PushConfirm strips markup symbols from the
 * input and falls back to a default name from text entry 940 when nothing is left. Names refused
 * by NoRegistNick_Check show a notice and keep the popup open. Otherwise it sends a create
 * request, or in local test mode hands ChatGroupUI a fake group, and then hides.
 */
using UnityEngine;

public class Popup_MakeGroupUI : MonoBehaviour
{
	public UIInput m_InputName;
	ChatGroupUI m_ChatGroupUI;

	public UILabel m_LabelNewGroupTitle;
	public UILabel m_LabelNewGroupDesc;
	public UILabel m_LabelCancel;
	public UILabel m_LabelConfirm;

	string m_strGroupName;
	
	/// <summary>
	/// Group ID counter used only in local test mode; it increases by one for each group created.
	/// </summary>
	int TestID = 0;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelNewGroupTitle);
		UIHelper.ResetUILabelContent(m_LabelNewGroupDesc);
		UIHelper.ResetUILabelContent(m_LabelCancel);
		UIHelper.ResetUILabelContent(m_LabelConfirm);
	}
	
	/// <summary>
	/// Clears the input each time the popup is shown, so no earlier name remains.
	/// </summary>
	void OnEnable()
	{
		m_InputName.value = string.Empty;
	}
	
	void Start()
	{
		SetLocalize();
	}
	
	void OnDestroy()
	{
		m_InputName = null;
		m_LabelNewGroupTitle = null;
		m_LabelNewGroupDesc = null;
		m_LabelCancel = null;
		m_LabelConfirm = null;
	}
	
	void SetChatGroupUI(ChatGroupUI ui)
	{
		m_ChatGroupUI = ui;
	}
	
	void SetLocalize()
    {
		UIHelper.SetLabelContent(m_LabelNewGroupTitle, 907, false);
		UIHelper.SetLabelContent(m_LabelNewGroupDesc, 907, true);
		UIHelper.SetLabelContent(m_LabelConfirm, 301, false);
		UIHelper.SetLabelContent(m_LabelCancel, 301, true);
	}
	
	public void PushConfirm()
	{
		m_strGroupName = null;
		string strCheckName = NGUIText.StripSymbols(m_InputName.value);
		if (!string.IsNullOrEmpty(strCheckName))
        {            
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}", strCheckName);		
			m_strGroupName = GeneralDefine.m_SB.ToString();
        }

		if(m_strGroupName == null)
		{
			TextData tData = FileManager.findTextDataFromId(940);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(tData.name);		
			m_strGroupName = GeneralDefine.m_SB.ToString();
		}

		// An empty result means the name is allowed; any other text is shown in the notice and
		// stops the creation.
		string strRes = FileManager.NoRegistNick_Check(m_strGroupName);
		if (strRes != string.Empty)
		{
			UIHelper.PopupUI_SmallOk(418, null, strRes);
			return;
		}
		
		// Local test mode needs SetChatGroupUI to have been called first, because the result goes
		// straight to m_ChatGroupUI.
		if(DebugForTestUI.IsLocalTest())
		{
			ChatGroupInfo local_info = new ChatGroupInfo();
			local_info.m_iPlayerCount = 0;
			local_info.m_iGroupID = TestID++;			
			m_ChatGroupUI.SendMessage("RecvMakeGroup", local_info);
		}
		else
		{
			TcpSendHelper.Instance.sendMsg_CreateGroupReq(m_strGroupName);
		}

		m_strGroupName = null;
		
		gameObject.SetActive(false);
	}
	
	public void PushCancel()
	{
		gameObject.SetActive(false);
	}


	/// <summary>
	/// Runs on each input change and rewrites the value through the name check, using the field's
	/// character limit.
	/// </summary>
	public void onChangeInput_CreateGroupName()
	{
		m_InputName.value = CommonHelper.onChange_CheckName(m_InputName.value, m_InputName.characterLimit);
	}
}
