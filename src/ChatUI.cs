using UnityEngine;

/// <summary>
/// The shared chat window (full and mini, UIManager.CommonUI.ChatUI and ChatUI_Mini). Lines of the
/// channel, whisper, party and guild chats go to the channel text list, group lines to the list of
/// their group slot; the tab of the chat type being written to is shown.
/// </summary>
public class ChatUI : MonoBehaviour
{
	public enum ChatT
	{
		None = -1,
		Min = 0,
		CHANNEL = Min,
		WHISPER,
		PARTY,
		GUILD,
		GROUP,
		Max,
	}

	public UITextList		m_TextListChatChannel	= null;
	public UITextList[]		m_TextListGroups		= null;
	public GameObject[]		m_TabActive				= null;		// indexed by ChatT
	public GameObject[]		m_TabDeactive			= null;

	ChatT					m_CurChatT				= ChatT.CHANNEL;

	/// <summary>
	/// Colour codes of the chat types, indexed by ChatT.
	/// </summary>
	static readonly string[] m_ChatColors = { "[ffffff]", "[ff80ff]", "[80c0ff]", "[80ff80]", "[ffd060]" };
	const string NOTICE_COLOR = "[ffff00]";
	const string COLOR_END = "[-]";

	void Awake()
	{
		// Kept across scene loads with the other shared panels, so one instance serves every scene.
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		m_TextListChatChannel = null;
		m_TextListGroups = null;
		m_TabActive = null;
		m_TabDeactive = null;
	}

	public void RefreshLabel()
	{
	}

	public void Open()
	{
		gameObject.SetActive(true);
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
		ChangeChatType(m_CurChatT);
	}

	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}

	public void SetCurrentChatT(ChatT chatT)
	{
		m_CurChatT = chatT;
	}

	/// <summary>
	/// Shows the tab of the chat type.
	/// </summary>
	public void ChangeChatType(ChatT chatT)
	{
		m_CurChatT = chatT;
		if (m_TabActive == null || m_TabDeactive == null)
		{
			return;
		}
		for (int i = 0; i < m_TabActive.Length && i < m_TabDeactive.Length; ++i)
		{
			m_TabActive[i].SetActive(i == (int)chatT);
			m_TabDeactive[i].SetActive(i != (int)chatT);
		}
	}

	/// <summary>
	/// Adds a formatted line; groupSlot picks the group list for GROUP lines (-1 otherwise).
	/// </summary>
	public void PrintTalk(ChatT chatT, string line, int groupSlot)
	{
		UITextList textList = m_TextListChatChannel;
		if (chatT == ChatT.GROUP && m_TextListGroups != null && groupSlot >= 0 && groupSlot < m_TextListGroups.Length)
		{
			textList = m_TextListGroups[groupSlot];
		}
		if (textList == null)
		{
			return;
		}

		string color = ((int)chatT >= 0 && (int)chatT < m_ChatColors.Length) ? m_ChatColors[(int)chatT] : m_ChatColors[0];
		textList.Add(color + line + COLOR_END);
	}

	public void PrintNotice(string notice)
	{
		if (m_TextListChatChannel == null)
		{
			return;
		}
		m_TextListChatChannel.Add(NOTICE_COLOR + notice + COLOR_END);
	}

	/// <summary>
	/// The chat language picked in the other window is shown in this window's channel panel too.
	/// </summary>
	public void ChangeLang(string language)
	{
		ChatChannelUI channelUI = GetComponentInChildren<ChatChannelUI>();
		if (channelUI != null)
		{
			channelUI.ChangeLang(language);
		}
	}
}
