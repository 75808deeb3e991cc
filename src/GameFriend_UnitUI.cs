using UnityEngine;
using System.Collections;

/// <summary>
/// One entry of the game friend list: profile or job icon, level and name, guild, last login, and
/// the buttons to send friendship points, remove the friend or visit.
/// </summary>
public class GameFriend_UnitUI : MonoBehaviour
{
	public GameObject		m_UITextureProfileObj	= null;
	public UITexture		m_UITextureProfile		= null;
	public GameObject		m_JobProfileParentObj	= null;
	public GameObject[]		m_JobProfileObj			= null;		// one per job, indexed by JobT

	public UILabel			m_LabelName				= null;
	public UILabel			m_LabelLastConnect		= null;
	public UILabel			m_LabelGiveFSPointBtn	= null;
	public UILabel			m_LabelVisitBtn			= null;
	public UIButton			m_BtnGiveFSPoint		= null;
	public UILabel			m_LabelGuildName		= null;
	public GuildFriendMark	m_GuildMark				= null;

	PlayerDataManager.GameFriendInfo	m_Info		= null;
	GameObject				m_ParentObj				= null;

	string					m_LastConnectStr		= string.Empty;
	string					m_DayStr				= string.Empty;
	string					m_HourStr				= string.Empty;
	string					m_MinStr				= string.Empty;
	string					m_LastStr				= string.Empty;
	bool					m_bInit					= false;

	public PlayerDataManager.GameFriendInfo GetGameFriendInfo()
	{
		return m_Info;
	}

	public void SetParentObj(GameObject parent)
	{
		m_ParentObj = parent;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLastConnect);
		UIHelper.ResetUILabelContent(m_LabelGiveFSPointBtn);
		UIHelper.ResetUILabelContent(m_LabelVisitBtn);
		UIHelper.ResetUILabelContent(m_LabelGuildName);
	}

	void OnDestroy()
	{
		m_Info = null;
		m_ParentObj = null;
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_JobProfileParentObj = null;
		m_JobProfileObj = null;
		m_LabelName = null;
		m_LabelLastConnect = null;
		m_LabelGiveFSPointBtn = null;
		m_LabelVisitBtn = null;
		m_BtnGiveFSPoint = null;
		m_LabelGuildName = null;
		m_GuildMark = null;
	}

	void Start()
	{
		Init();
	}

	/// <summary>
	/// The unit words of the last-login line come from text rows 174 to 176, as in the other
	/// friend lists.
	/// </summary>
	void Init()
	{
		// Init runs from Start and from SetInfo, whichever comes first; the flag keeps the text
		// lookups to one pass.
		if (m_bInit)
		{
			return;
		}
		m_bInit = true;

		UIHelper.SetLabelContent(m_LabelGiveFSPointBtn, 187, false);
		UIHelper.SetLabelContent(m_LabelVisitBtn, 177, false);

		// A missing text row leaves its words empty, so the last-login line still formats, only
		// without those words.
		TextData textData = FileManager.findTextDataFromId(174);
		if (textData != null)
		{
			m_LastConnectStr = textData.name;
			m_DayStr = textData.desc;
		}
		textData = FileManager.findTextDataFromId(175);
		if (textData != null)
		{
			m_HourStr = textData.name;
			m_MinStr = textData.desc;
		}
		textData = FileManager.findTextDataFromId(176);
		if (textData != null)
		{
			m_LastStr = textData.desc;
		}
	}

	/// <summary>
	/// Reads m_ProfilePath when the coroutine starts. On any download error the default profile
	/// texture is shown instead.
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
			m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
		}
		www.Dispose();
	}

	public void SetInfo(PlayerDataManager.GameFriendInfo info)
	{
		// Init comes first because SetInfo can run before Start, and the last-login words must
		// already be loaded.
		Init();
		m_Info = info;
		// m_Info is stored even when null; the buttons then do nothing and the labels keep their
		// previous content.
		if (info == null)
		{
			return;
		}

		m_LabelGuildName.text = info.m_strGuildName;
		m_GuildMark.SetMark(info.m_strGuildName, info.m_EmblemLayer1, info.m_EmblemLayer2);

		if (GeneralDefine.m_bUseProfileImg)
		{
			m_UITextureProfileObj.SetActive(true);
			m_JobProfileParentObj.SetActive(false);
			if (info.m_ShowProfile && string.IsNullOrEmpty(info.m_ProfilePath) == false)
			{
				StartCoroutine(LoadProfileImg());
			}
			else
			{
				m_UITextureProfile.mainTexture = UtilManager.Instance.m_DefaultProfileTex;
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
			m_JobProfileParentObj.SetActive(true);
			// Only the entry whose index equals m_JobT stays active; a JobT beyond the array
			// leaves every job icon hidden.
			for (int i = 0; i < m_JobProfileObj.Length; ++i)
			{
				m_JobProfileObj[i].SetActive(i == (int)info.m_JobT);
			}
		}

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", info.m_Level, info.m_Name);
		m_LabelName.text = GeneralDefine.m_SB.ToString();

		int day = 0;
		int hour = 0;
		int minute = 0;
		int second = 0;
		// Only one unit is shown: days if there are any, else hours, else minutes. With day 1 and
		// hour 5, just the 1 and the day word appear.
		CommonHelper.ConvertDateTime(info.m_LastConnectSec, ref day, ref hour, ref minute, ref second);
		GeneralDefine.m_SB.Length = 0;
		if (day > 0)
		{
			GeneralDefine.m_SB.AppendFormat("{0} {1}{2} {3}", m_LastConnectStr, day, m_DayStr, m_LastStr);
		}
		else if (hour > 0)
		{
			GeneralDefine.m_SB.AppendFormat("{0} {1}{2} {3}", m_LastConnectStr, hour, m_HourStr, m_LastStr);
		}
		else
		{
			GeneralDefine.m_SB.AppendFormat("{0} {1}{2} {3}", m_LastConnectStr, minute, m_MinStr, m_LastStr);
		}
		m_LabelLastConnect.text = GeneralDefine.m_SB.ToString();

		// Friendship points can be sent again once the cool time is over.
		m_BtnGiveFSPoint.isEnabled = (info.m_FriendShipCoolTime <= 0);
	}

	public void PushGiveFSPointBtn()
	{
		// The cool time is checked again here instead of relying on the button state set in
		// SetInfo.
		if (m_Info == null || m_Info.m_FriendShipCoolTime > 0)
		{
			return;
		}
		SndManager.PlaySnd(35);
		HttpSendHelper.Instance.SendMsg_GiveFriendPt(m_Info.m_Id);
	}

	void DeleteFriendOK()
	{
		// In a local test the parent removes the row itself through RecvDeleteUnit, and no request
		// goes to the server.
		if (DebugForTestUI.IsLocalTest())
		{
			if (m_ParentObj != null)
			{
				m_ParentObj.SendMessage("RecvDeleteUnit", m_Info.m_Id);
			}
			return;
		}
		HttpSendHelper.Instance.SendMsg_DeleteFriend(m_Info.m_Id);
	}

	public void PushDeleteBtn()
	{
		if (m_Info == null)
		{
			return;
		}
		UIHelper.PopupUI_SmallSell(189, DeleteFriendOK, null, m_Info.m_Name);
	}

	public void PushVisitBtn()
	{
		if (m_Info == null)
		{
			return;
		}
		// FriendUserInfo is filled before PushFriendVisit is sent, so the friend UI finds the
		// visited player already set.
		FriendUserInfo.SetInfo(m_Info.m_JobT, m_Info.m_Id, m_Info.m_Name);

		GameObject obj = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
		if (obj != null)
		{
			obj.SendMessage("PushFriendVisit");
		}
	}
}
