/*
 * Shows a server list popup built on UIDraggablePanel2. SetInfo fills m_ServerAddressDataList from
 * FileManager and gives the panel the count and RefreshGridItem. RefreshGridItem binds each row
 * shown to its list entry and to this object. ChoiceServer stores the chosen number, asks
 * TitleSceneMain to check it and closes the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using NetMessages;


public class Popup_SelectServerUI : MonoBehaviour {

	public UIDraggablePanel2		m_DraggablePanel2	= null;


	public UILabel					m_LabelTitle		= null;
	public UILabel					m_LabelServerNum	= null;
	public UILabel					m_LabelServerName	= null;
	public UILabel					m_LabelServerStat	= null;
	public UILabel					m_LabelSelect		= null;
	public UILabel					m_LabelClose		= null;

	private	List<ServerAddressData>	m_ServerAddressDataList = new List<ServerAddressData>();
	
	
	void Awake() {
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelServerNum );
		UIHelper.ResetUILabelContent( m_LabelServerName );
		UIHelper.ResetUILabelContent( m_LabelServerStat );
		UIHelper.ResetUILabelContent( m_LabelSelect );
		UIHelper.ResetUILabelContent( m_LabelClose );
	}

	void OnDestroy() {
		m_LabelTitle			= null;
		m_LabelServerNum		= null;
		m_LabelServerName		= null;
		m_LabelServerStat		= null;
		m_LabelSelect			= null;
		m_LabelClose			= null;

		for ( int i = 0; i < m_ServerAddressDataList.Count; ++i ) {
			m_ServerAddressDataList[ i ]	= null;
		}
		m_ServerAddressDataList	= null;
	}



	void Start() {
		UIHelper.SetContent( m_LabelTitle, 5547 );
		UIHelper.SetContent( m_LabelServerNum, 5547, true );
		UIHelper.SetContent( m_LabelServerName, 5548 );
		UIHelper.SetContent( m_LabelServerStat, 5548, true );
		UIHelper.SetContent( m_LabelSelect, 5549 );
		UIHelper.SetContent( m_LabelClose, 5549, true );
	}


	/// <summary>
	/// Does nothing while the list is empty. Otherwise index must be below the list count, because
	/// it indexes the list directly.
	/// </summary>
	public void RefreshGridItem( UIListItem item, int index ) {
		if ( m_ServerAddressDataList.Count <= 0 ) {
			return;
		}

		item.Target.SetActive( true );

		item.Target.SendMessage( "SetInfo", m_ServerAddressDataList[ index ] );
		item.Target.SendMessage( "SetParentObj", gameObject );				
	}


	/// <summary>
	/// Registers PushCloseBtn as the back-button handler before filling the list. PushCloseBtn
	/// later removes that entry.
	/// </summary>
	public void SetInfo() {
		// 포인트 연결.
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushCloseBtn" );


		// 서버 리스트 정보 가져오기.
		FileManager.findServerAddressDataList( m_ServerAddressDataList );


		m_DraggablePanel2.Init( m_ServerAddressDataList.Count , true, new UIDraggablePanel2.ChangeIndexDelegate( RefreshGridItem ) );
	}


	public void PushCloseBtn() {
		UIHelper.BackRemove();
		gameObject.SetActive( false );
	}


	/// <summary>
	/// If TitleSceneMain is not found, the server number is still saved and the popup still closes.
	/// </summary>
	public void ChoiceServer( int serverNo ) {
		// 선택된 서버번호 prefs 저장.
		SPlayerPrefs.SetInt( CommonHelper.GetServerSelectKeyInPrefs(), serverNo );
		
		// Title쪽에서 CheckSelectServer 호출이 하도록 메시지 보냄 :: TitleSceneMain -> CheckSelectServer()
		GameObject		obj					= GameObject.Find( "TitleSceneMain" );
		if ( obj != null ) {
			obj.SendMessage( "CheckSelectServer" );
		}
		
		PushCloseBtn();
	}




	

	void Update () {
	}
}
