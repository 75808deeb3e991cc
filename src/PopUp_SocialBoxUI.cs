/*
 * A popup with a friend button whose new-mark is polled every frame. Update shows the mark while
 * PlayerDataManager's ready-accept friend list has entries and hides it when the list is empty.
 * SetInfo registers PushCloseBtn for the back button; closing removes that entry, plays a sound
 * and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUp_SocialBoxUI : MonoBehaviour 
{
	public GameObject m_UICam;
	public UILabel m_LabelFriendBtn;
	public GameObject m_FriendNewMark;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelFriendBtn);
	}

	void OnDestroy()
	{			
		m_LabelFriendBtn = null;
		m_FriendNewMark = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		UIHelper.SetLabelContent(m_LabelFriendBtn,711,false);
	}
	
	void SetInfo()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
	}

	public void UpdateNewMarkFriend()
	{
		List<PlayerDataManager.GameFriendInfo> tempInfoList = PlayerDataManager.GetGameReadyAcceptInfoList();
		
		if (tempInfoList.Count > 0)
		{
			// SetActive is called only when the state changes, not every frame.
			if (m_FriendNewMark.activeSelf == false)
				m_FriendNewMark.SetActive(true);
		}
		else
		{
			if (m_FriendNewMark.activeSelf == true)
				m_FriendNewMark.SetActive(false);
		}
	}
	
	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		
		SndManager.PlaySnd(148);
		
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateNewMarkFriend();
	}
}
