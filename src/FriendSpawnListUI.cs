/*
 * Shows the friends that can be brought into a single-player game. SetListInfo rebuilds the data
 * list from platform and game friends, sorts it, and gives its count to the draggable panel, which
 * calls RefreshGridItem for each row it fills. Rows receive their data and a reference back to
 * this script, and the chosen friend's ID is stored through SetSelectedFriendID. PushStartBtn
 * passes that ID to the single wait room to start the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendSpawnListUI : MonoBehaviour
{
	public class FriendSpawnInfo
	{
		public int m_Id;
		public int m_Level;
		/// <summary>
		/// Compared only by its truncated integer part when sorting.
		/// </summary>
		public double m_FriendSpawnCoolTime;
	}

	public UIDraggablePanel2 m_DraggablePanel2 = null;
	public UILabel	m_LabelTitle;
	public UILabel	m_LabelTitleDesc;
	public UILabel m_LabelTitleNoFriend;

	public UILabel m_LabelGameStartBtn;

	/// <summary>
	/// Zero after each SetListInfo until SetSelectedFriendID is called; PushStartBtn passes it as
	/// is.
	/// </summary>
	int m_SelectedFriendID = 0;

	List<FriendSpawnListUI.FriendSpawnInfo> m_FriendSpawnInfoList = new List<FriendSpawnInfo>();

	public void SetSelectedFriendID(int id)
	{
		m_SelectedFriendID = id;
	}

	public int GetSelectedFriendID()
	{
		return m_SelectedFriendID;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelTitleDesc);
		UIHelper.ResetUILabelContent(m_LabelTitleNoFriend);

		UIHelper.ResetUILabelContent(m_LabelGameStartBtn);
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
	}

	void OnDestroy()
	{
		for (int i = 0; i < m_FriendSpawnInfoList.Count; ++i)	 m_FriendSpawnInfoList[i] = null;	m_FriendSpawnInfoList = null;
		m_LabelTitle = null;
		m_LabelTitleDesc = null;
		m_LabelTitleNoFriend = null;

		m_LabelGameStartBtn = null;
	}

	// Use this for initialization
	void Start()
	{
		// Title Label Set
		UIHelper.SetContent(m_LabelTitle, (int)CommonTextType.UI_FRIEND_SPAWN_LIST);
		UIHelper.SetContent(m_LabelTitleDesc, (int)CommonTextType.UI_FRIEND_SPAWN_LIST, true);

		UIHelper.SetContent(m_LabelGameStartBtn, (int)CommonTextType.UI_FRIEND_SPAWN_START);

		UIHelper.SetContent(m_LabelTitleNoFriend, (int)CommonTextType.UI_FRIEND_SPAWN_NO_FRIEND);
	}
	public void RefreshGridItem(UIListItem item, int index)
	{
		if (m_FriendSpawnInfoList.Count <= 0)
			return;

		item.Target.SetActive(true);

		// SendMessage calls the named method on the row object's scripts: first the row's data,
		// then this panel's object and script.
		item.Target.SendMessage("SetInfo", m_FriendSpawnInfoList[index]);
		item.Target.SendMessage("SetParentObj", gameObject);
		item.Target.SendMessage("SetParentScript", this);
	}

	int SortFriendSpawn(FriendSpawnInfo t1, FriendSpawnInfo t2)
	{
		// Null entries sort to the end. Shorter cooldowns come first, compared as truncated
		// integers, then higher levels. Example: cooldowns 0.7 and 0.2 both become 0, so a level
		// 10 friend comes before a level 5 one.
		if (t1 == null && t2 == null)
			return 0;
		else if (t1 == null)
			return 1;
		else if (t2 == null)
			return -1;

		if ((int)t1.m_FriendSpawnCoolTime < (int)t2.m_FriendSpawnCoolTime) return -1;
		if ((int)t1.m_FriendSpawnCoolTime > (int)t2.m_FriendSpawnCoolTime) return 1;

		if (t1.m_Level < t2.m_Level)	return 1;
		if (t1.m_Level > t2.m_Level)	return -1;

		return 0;
	}
	public void SetListInfo()
	{
		// 선택된 친구 아이디 초기화
		m_SelectedFriendID = 0;

		//----------------[친구 정보]-------------------

		for (int i = 0; i < m_FriendSpawnInfoList.Count; ++i)
		{
			m_FriendSpawnInfoList[i] = null;
		}
		m_FriendSpawnInfoList.Clear();

		// 플랫폼 친구들 친구스폰 정보에 추가

		List<PlayerDataManager.PlatformFriendInfo> platformFriendInfoList = PlayerDataManager.GetPlatformFriendInfoList();

		for (int i = 0; i < platformFriendInfoList.Count; ++i)
		{
			FriendSpawnInfo info = new FriendSpawnListUI.FriendSpawnInfo();
			info.m_Id	= platformFriendInfoList[i].m_Id;
			info.m_Level = platformFriendInfoList[i].m_Level;
			info.m_FriendSpawnCoolTime = platformFriendInfoList[i].m_FriendSpawnCooltime;
			m_FriendSpawnInfoList.Add(info);
		}

		// 게임 친구들 친구스폰 정보에 추가

		List<PlayerDataManager.GameFriendInfo> gameFriendInfoList = PlayerDataManager.GetGameFriendInfoList();

		for (int i = 0; i < gameFriendInfoList.Count; ++i)
		{
			FriendSpawnInfo info = new FriendSpawnListUI.FriendSpawnInfo();
			info.m_Id	= gameFriendInfoList[i].m_Id;
			info.m_Level = gameFriendInfoList[i].m_Level;
			info.m_FriendSpawnCoolTime = gameFriendInfoList[i].m_FriendSpawnCooltime;
			m_FriendSpawnInfoList.Add(info);
		}

		m_FriendSpawnInfoList.Sort(SortFriendSpawn);
		//------------------[그리드 세팅]------------------

		if (m_FriendSpawnInfoList.Count > 0)
		{

			// The no-friend label is shown only when both source lists are empty.
			m_LabelTitleNoFriend.gameObject.SetActive(false);
		}
		else
		{
			m_LabelTitleNoFriend.gameObject.SetActive(true);
		}

		// Only the row count goes to the panel; RefreshGridItem fills each row the panel asks for.
		m_DraggablePanel2.Init(m_FriendSpawnInfoList.Count, true, RefreshGridItem);

		GameObject objAutoRetryMacro = GameObject.Find("_AutoRetryMacro");

		// The find checks that the macro object exists before the singleton is queried; while the
		// macro runs, it is told to pick a friend from the fresh list.
		if (objAutoRetryMacro != null && AutoRetryMacro.Instance.IsRunning())
		{
			objAutoRetryMacro.SendMessage("SelectFriendToPlayGame");
		}
	}

	public void	PushCloseBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}

	public void PushStartBtn()
	{
		GameObject obj = GameObject.Find("PF_WaitRoom_SingleUI");
		// Nothing happens unless the single wait room UI exists and is active, and in that case
		// the list stays open.
		if (obj != null && obj.activeSelf)
		{
			WaitRoom_SingleUI waitRoom = obj.GetComponent<WaitRoom_SingleUI>();
			waitRoom.GameStartSingle(m_SelectedFriendID);
			gameObject.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update()
	{
	}
}
