/*
 * Shows the game friend list inside the party wait room so that a friend can be invited into an
 * empty party slot. SetListInfo sorts the friend list, counts the entries it keeps and passes that
 * count to the draggable panel. The panel then calls RefreshGridItem for each row index, and each
 * row gets this object and its friend entry through SendMessage. An invite goes back through
 * PushInviteInFriend to the WaitRoom_PartyUI found by name, which picks the slot. Both inviting
 * and closing deactivate this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaitRoom_PartyUI_InviteList : MonoBehaviour
{
	private bool m_Init = false;

	/// <summary>
	/// Tab kinds. Min and Max bound the loop in ChangeTab, so every tab array needs at least Max
	/// (2) entries, indexed by these values.
	/// </summary>
	public enum FriendListT
	{
		None = -1,
		Min = 0,
		KAKAOFRIEND = 0,
		GAMEFRIEND = 1,
		Max = 2,
	}

	/// <summary>
	/// None matches no tab, so the first ChangeTab call always applies.
	/// </summary>
	private FriendListT m_FriendListT = FriendListT.None;
	private int m_InviteSlotNum;

	public GameObject Item;

	public UIDraggablePanel2 m_DraggablePanel2;
	public UILabel[] m_LabelTab;
	public UIButton[] m_TabBtn;

	public GameObject[] m_TabActive;
	public GameObject[] m_TabDeactive;
	public Color[] m_ColorActiveLabel;

	void Awake ()
	{
		UIHelper.ResetUILabelContentArray(m_LabelTab);
	}

	void OnEnable ()
	{
	}

	void OnDestroy ()
	{
		Item					= null;
		m_DraggablePanel2		= null;

		for(int index = 0; index < m_LabelTab.Length; index++)
		{
			m_LabelTab[index] = null;
		}
		m_LabelTab				= null;

		for(int index = 0; index < m_TabBtn.Length; index++)
		{
			m_TabBtn[index] = null;
		}
		m_TabBtn						= null;

		for(int index = 0; index < m_TabActive.Length; index++)
		{
			m_TabActive[index] = null;
		}
		m_TabActive						= null;

		for(int index = 0; index < m_TabDeactive.Length; index++)
		{
			m_TabDeactive[index] = null;
		}
		m_TabDeactive					= null;

		m_ColorActiveLabel				= null;
	}

	/// <summary>
	/// The m_Init guard sets the tab labels only once, whichever of Start or SetListInfo runs
	/// first.
	/// </summary>
	void Init()
	{
		if(m_Init == true)
		{
			return;
		}

		for(int index = 0; index < m_LabelTab.Length; index++)
		{
			UIHelper.SetContent(m_LabelTab[index], 25, true);
		}

		m_Init = true;
	}


	// Use this for initialization
	void	Start ()
	{
		Init();
	}

	/// <summary>
	/// Comparer for List.Sort. Online entries (m_OnOff 1) come before offline ones (m_OnOff 0), and
	/// after that a higher m_Level comes first. For example, an online friend at level 10 sorts
	/// ahead of an offline friend at level 50.
	/// </summary>
	public static int SortListPlatform( PlayerDataManager.PlatformFriendInfo t1, PlayerDataManager.PlatformFriendInfo t2 )
	{
		if( t1 == null || t2 == null )															return 0;
		else if( t1 == null )																	return 1;
		else if( t2 == null )																	return -1;

		if( t1.m_OnOff == 1 && t2.m_OnOff == 0 )												return -1;
		else if( t1.m_OnOff == 0 && t2.m_OnOff == 1 )											return 1;
		if( t1.m_Level > t2.m_Level )															return -1;
		else if( t1.m_Level < t2.m_Level )														return 1;

		return 0;
	}
	/// <summary>
	/// Same ordering as SortListPlatform, applied to game friends; SetListInfo sorts with it.
	/// </summary>
	public static int SortListGame( PlayerDataManager.GameFriendInfo t1, PlayerDataManager.GameFriendInfo t2 )
	{
		if( t1 == null || t2 == null )															return 0;
		else if( t1 == null )																	return 1;
		else if( t2 == null )																	return -1;

		if( t1.m_OnOff == 1 && t2.m_OnOff == 0 )												return -1;
		else if( t1.m_OnOff == 0 && t2.m_OnOff == 1 )											return 1;
		if( t1.m_Level > t2.m_Level )															return -1;
		else if( t1.m_Level < t2.m_Level )														return 1;

		return 0;
	}

	/// <summary>
	/// Maps a panel row index to the index-th friend entry whose m_FriendState is not 4, the same
	/// rule SetListInfo counts with. For example, with states [0, 4, 0], index 1 skips the second
	/// entry and picks the third. If index is past the last kept entry, the row is left unchanged.
	/// </summary>
	public void RefreshGridItem(UIListItem item, int index)
	{
		int realIndex = 0;
	
		List<PlayerDataManager.GameFriendInfo> friendList = PlayerDataManager.GetGameFriendInfoList();
		for( int i = 0; i < friendList.Count; ++i )
		{
			if( friendList[i].m_FriendState == 4 )		// no block
			{
				continue;
			}

			if(realIndex == index)
			{
				item.Target.SetActive(true);
				item.Target.transform.localScale = new Vector3(1f, 1f, 1f);
				item.Target.SendMessage("SetParentObj", gameObject);
				item.Target.SendMessage("SetGameFriendInfo", friendList[i]);
				break;
			}
			++realIndex;
		}
	}

	/// <summary>
	/// Calls Init first because the list can be filled before Start has run. The count given to the
	/// panel must match what RefreshGridItem can resolve, so both skip entries whose state is 4.
	/// </summary>
	public void SetListInfo()
	{
		Init();

		int realMax = 0;
		List<PlayerDataManager.GameFriendInfo> friendList = PlayerDataManager.GetGameFriendInfoList();
		friendList.Sort( SortListGame );
		for( int i = 0; i < friendList.Count; ++i )
		{
			if( friendList[i].m_FriendState == 4 )		// no block
			{
				continue;
			}
			++realMax;
		}

		m_DraggablePanel2.Init(realMax, true, RefreshGridItem);
	}

	public void InviteSlotNum(int slotNum)
	{
		m_InviteSlotNum = slotNum;
	}

	public void PushInviteInFriend(string targetNickName)
	{
		GameObject partyUI = GameObject.Find("PF_WaitRoom_PartyUI");

		WaitRoom_PartyUI script = partyUI.GetComponent<WaitRoom_PartyUI>();
		int slotNum = script.GetEmptySlotID();
		
		// A result of -1 means no slot is free, so a popup is shown and the list stays open.
		if(slotNum == -1)
		{
			UIHelper.PopupUI_SmallOk(5182, null);
			return; 
		}
		
		script.InviteUserSelected(slotNum, targetNickName);
		
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the party UI to its room info view before hiding the list.
	/// </summary>
	public void PushCloseBtn()
	{
		GameObject partyUI = GameObject.Find("PF_WaitRoom_PartyUI");
		WaitRoom_PartyUI script = partyUI.GetComponent<WaitRoom_PartyUI>();
		script.ShowRoomInfo();

		gameObject.SetActive(false);
	}

	public void PushKakaoFriendBtn()
	{
	}

	public void PushGameFriendBtn()
	{
	}

	/// <summary>
	/// Returns early if the tab is already selected. Otherwise the chosen tab shows its active
	/// object in its m_ColorActiveLabel colour, and the other tab shows its inactive object in its
	/// button's disabled colour.
	/// </summary>
	private void ChangeTab(FriendListT type)
	{
		if(m_FriendListT == type)
		{
			return;
		}

		m_FriendListT = type;

		for(int i = 0; i < (int)FriendListT.Max; i++)
		{
			if(i == (int)type)
			{
				m_TabActive[i].SetActive(true);
				m_TabDeactive[i].SetActive(false);
				m_LabelTab[i].color = m_ColorActiveLabel[i];
			}
			else
			{
				m_TabActive[i].SetActive(false);
				m_TabDeactive[i].SetActive(true);
				m_LabelTab[i].color = m_TabBtn[i].disabledColor;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
