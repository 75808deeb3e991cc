/*
 * Lists pending group-chat invitations in a draggable panel that calls back once per row. Setting
 * a refresh flag, on enable or through ReflashGroupInfo, makes the next Update reload the list
 * from PlayerDataManager and reinitialize the panel with its count. The panel then calls
 * RefreshGridItem, which sends SetInfo with the matching invitation to each row. Closing notifies
 * the lobby scene and the invite button, removes the back-button entry and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One invitation's data as sent to a row; the job defaults to None, and the profile is shown by
/// default with an empty path.
/// </summary>
public class GroupInvite
{
	public int		m_iGroupID;
	public string	m_strGroupName;
	public string	m_strUserName;
	public EnumDefine.JobT m_Job = EnumDefine.JobT.None;
	public bool		m_ShowProfile = true;
	public string	m_ProfilePath = string.Empty;
}

public class PopupGroupInviteUI : MonoBehaviour
{
	public UILabel					m_LabelTitle;
	public UILabel					m_LabelClose;

	public UIDraggablePanel2		m_DraggablePanel2;
	
	private ShopData	m_shopdata;
	
	/// <summary>
	/// Defers the reload to Update, so several requests within one frame cause only one reload.
	/// </summary>
	bool m_bReflashGroupInviteInfo = false;
	
	List<GroupInvite>				m_GroupInviteInfoList = new List<GroupInvite>();
	
	void ReflashGroupInfo()
	{
		m_bReflashGroupInviteInfo = true;
	}
	
	#region Message
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelClose);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		
		SetLocalize();
		
		m_bReflashGroupInviteInfo = true;
	}
	
	void OnDestoy()
	{
		m_LabelClose = null;
		m_LabelTitle = null;
		
		m_DraggablePanel2 = null;
	}
	
	// Use this for initialization
	void Start()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
		if(m_bReflashGroupInviteInfo)
		{
			// Cleared before reloading, so a request made during the reload is handled on the next
			// frame.
			m_bReflashGroupInviteInfo = false;
			ReflashGroupInviteInfo();
		}
	}	
	#endregion 
	
	void ReflashGroupInviteInfo()
	{
		m_GroupInviteInfoList = new List<GroupInvite>();

		if(DebugForTestUI.IsLocalTest())
		{
			for(int i=0; i<5 ; ++i)
			{
			}
		}
		else
		{
			m_GroupInviteInfoList = PlayerDataManager.GetGroupChatInviteList();
		}
		
		RequestFriendRankInfo();
	}
	
	
	
	void SetLocalize()
	{
		UIHelper.SetContent(m_LabelTitle, 898, true);	//그룹 초대 확인
		UIHelper.SetContent(m_LabelClose, 160, false);	//닫기
	}
	
	void SetShopDataT(ShopData _shopdata)
	{
		m_shopdata = _shopdata;
		// Redraws with a scroll-position reset using the current invitation list.
		SetDisplayInfo(true);
	}

	#region  Event
	public void PushBackBtn()
	{
		// Both lookups use GameObject.Find, so inactive or absent objects are simply skipped.
		GameObject go = GameObject.Find("_LobbyScene");
		if(go != null)
		{
			go.SendMessage("OnExitPresentRubyMode");
		}		
		
		UIHelper.BackRemove();
		
		GameObject go_btn = GameObject.Find("Button_Invite_Group");
		if(go_btn != null)
		{
			GroupInviteBtnUI script = go_btn.GetComponent<GroupInviteBtnUI>();
			script.CheckInvite();
		}
		
		this.gameObject.SetActive(false);
	}	
	#endregion
	
	/// <summary>
	/// Resets the scroll position only when there are invitations; an empty list reinitializes the
	/// panel with zero rows.
	/// </summary>
	public void RequestFriendRankInfo()
	{
		if(m_GroupInviteInfoList.Count > 0)
		{
			SetDisplayInfo(true);
		}
		else
		{
			SetDisplayInfo(false);
		}
	}
		
	void SetDisplayInfo(bool resetPos)
	{
		List<GroupInvite> list = null;
		
		list = m_GroupInviteInfoList;
		
		// RefreshGridItem is handed over as the per-row callback and reads m_GroupInviteInfoList
		// when it is called, not a copy taken here.
		m_DraggablePanel2.Init(list.Count, resetPos, RefreshGridItem);
		
	}
	
	public void RefreshGridItem(UIListItem item, int index)
	{
		List<GroupInvite> list = null;
		
		list = m_GroupInviteInfoList;		
		
		// With an empty list no row is filled; otherwise index is expected to lie below the count
		// given to Init.
		if(list.Count <= 0)
			return;
		
		item.Target.SetActive(true);
		item.Target.SendMessage("SetInfo", list[index]);
	}
		
}
