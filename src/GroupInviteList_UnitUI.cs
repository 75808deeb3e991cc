/*
 * Displays one row of a group invite list. SetInfo stores the invite and fills the row with the
 * sender's name, the group name, and either a profile picture or a job icon. The accept and reject
 * buttons send TCP requests for the stored group ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroupInviteList_UnitUI : cUIScrollListBase 
{
	GroupInvite m_Info;

	public GameObject[] m_ObjJob;
	
	public GameObject m_UITextureProfileObj;
	public UITexture m_UITextureProfile;

	public UILabel m_LabelUserName;
	public UILabel m_LabelGroupName;
	public UILabel m_LabelAccept;
	public UILabel m_LabelCancel;

	int m_iCurRoomID;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelUserName);
		UIHelper.ResetUILabelContent(m_LabelGroupName);
		UIHelper.ResetUILabelContent(m_LabelAccept);
		UIHelper.ResetUILabelContent(m_LabelCancel);
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelAccept, 621, true);
		UIHelper.SetLabelContent( m_LabelCancel, 621, false);
	}

	void OnDestroy()
	{
		for(int kk=0 ; kk<m_ObjJob.Length ; kk++)
		{
			m_ObjJob[kk] = null;
		}
		m_ObjJob = null;

		m_UITextureProfileObj = null;
		m_UITextureProfile = null;

		m_LabelUserName = null;
		m_LabelGroupName = null;
		m_LabelAccept = null;
		m_LabelCancel = null;
	}

	/// <summary>
	/// Downloads the invite's profile image and sets it as the texture only when no error came
	/// back, otherwise logs the path, and disposes the request in both cases.
	/// </summary>
	IEnumerator LoadProfileImg()
	{
		WWW www = new WWW(m_Info.m_ProfilePath);

		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			m_UITextureProfile.mainTexture = www.texture;
		}
		else
		{
			SDebug.Log("Image Load Error : " + www.error + ", path :" + m_Info.m_ProfilePath);

		}

		www.Dispose();
		www = null;
	}

	void SetInfo(GroupInvite info)
	{
		m_Info = info;

		//party member job icon
		for (int kk = 0; kk < m_ObjJob.Length; kk++)
		{
			// All job icons are hidden first, so a reused row keeps no icon from its previous
			// invite.
			m_ObjJob[kk].SetActive(false);
		}

		if(GeneralDefine.m_bUseProfileImg == true)
		{
			m_UITextureProfileObj.SetActive(true);

			if (info.m_ShowProfile == true && string.IsNullOrEmpty(info.m_ProfilePath) == false)
			{
				StartCoroutine(LoadProfileImg());
			}

		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
			// With profile images turned off, the job value indexes m_ObjJob directly, so it must
			// lie within the array.
			m_ObjJob[(int)info.m_Job].SetActive(true);
		}

		m_iCurRoomID = info.m_iGroupID;

		m_LabelUserName.text = info.m_strUserName;
		m_LabelGroupName.text = info.m_strGroupName;
	}

	public void PushAccept()
	{
		List<ChatGroupInfo> roomList = PlayerDataManager.GetGroupChatList();
		// Acceptance is refused with a popup when the list holds exactly three groups.
		if (roomList.Count == 3) // 임시적으로 3로 만든다.
		{
			UIHelper.PopupUI_SmallOk(5179);
			return;
		}

		TcpSendHelper.Instance.sendMsg_AcceptGroupReq((uint)m_iCurRoomID);
	}

	public void PushReject()
	{
		// Rejection sends the player's account ID together with the group ID, both cast to uint.
		TcpSendHelper.Instance.sendMsg_RefusalGroupReq((uint)PlayerDataManager.GetAccountID(), (uint)m_iCurRoomID);
	}
}
