/*
 * Drives the gift-a-friend list. It gathers friend entries, gives their count to a draggable
 * panel, and fills each row the panel asks for by sending it the current shop data and that
 * friend's info. In local test mode, five placeholder friends with ids 1 to 5 stand in for the
 * platform list. Each enable registers the back handler again and resets the title text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class PresentRubyUI : MonoBehaviour
{
	public UILabel						m_LabelTitle;
	public UIDraggablePanel2			m_DraggablePanel2;

	/// <summary>
	/// Product passed to every row. Rows receive whatever value is held when they are refreshed,
	/// and it stays null until SetShopDataT runs.
	/// </summary>
	ShopData							m_shopdata = null;	

	List<PlayerDataManager.GameFriendInfo> m_PlatformFriendInfoList = new List<PlayerDataManager.GameFriendInfo>(); // 플랫폼 실질적인 친구리스트

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
	}

	//===============================================================
	
	void OnEnable()
	{
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushBackBtn" );		
		SetLocalize();
	}

	//===============================================================

	void OnDestoy()
	{
		m_LabelTitle = null;
		m_DraggablePanel2 = null;
	}

	// Use this for initialization
	void Start ()
	{
		if( DebugForTestUI.IsLocalTest() )
		{
			for( int i =0;i<5;++i)
			{
				PlayerDataManager.GameFriendInfo info = new PlayerDataManager.GameFriendInfo();
				info.m_Id = m_PlatformFriendInfoList.Count + 1;
				m_PlatformFriendInfoList.Add(info);
			}
		}
		else
		{
			// 친구정보 가져오기
			m_PlatformFriendInfoList = PlayerDataManager.GetGameFriendInfoList();
		}
		RequestFriendRankInfo();		
	}

	//===============================================================
	
	void SetLocalize()
	{		
		UIHelper.SetContent( m_LabelTitle, 25, true );
	}

	//===============================================================

	void SetShopDataT(ShopData _shopdata)
	{
		// Runs the panel init again now that the new shop data is in place.
		m_shopdata = _shopdata;
		SetDisplayInfo(true);
	}

	//===============================================================

	public void PushBackBtn()
	{
		// Tells the lobby object, if one exists, that present mode is ending, then removes the
		// back handler and hides this panel.
		GameObject lobby = GameObject.Find("_LobbyScene");
		if( lobby != null )
			lobby.SendMessage("OnExitPresentRubyMode");

		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}


	public void RequestFriendRankInfo()
	{
		// With no friends, the panel is never initialized.
		if( m_PlatformFriendInfoList.Count > 0 ){
			SetDisplayInfo(true);
		}
	}

	//-----------------------------------------------------------------

	private void SetDisplayInfo(bool resetPos)
	{
		List<PlayerDataManager.GameFriendInfo> list = null;
		list = m_PlatformFriendInfoList;
		m_DraggablePanel2.Init(list.Count, resetPos, RefreshGridItem);
	}

	//-----------------------------------------------------------------

	public void RefreshGridItem(UIListItem item, int index)
	{
		List<PlayerDataManager.GameFriendInfo> list = null;

		{
			list = m_PlatformFriendInfoList;
		}

		if( list.Count <= 0 ) {
			return;
		}

		item.Target.SetActive( true );
		item.Target.SendMessage( "SetShopData", m_shopdata );
		item.Target.SendMessage( "SetInfo", list[index] );
	}
}
