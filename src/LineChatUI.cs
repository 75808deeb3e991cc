/*
 * Shows a single chat or notice line that hides itself after a set time. Each Print method turns
 * the line object on, writes the text and sets the countdown in m_RemainDspTime. Update lowers the
 * countdown every frame and hides the line when it reaches zero. The Push buttons open or close
 * the full or mini chat window through SendMessage and lock stage-map swiping while a window is
 * open. They also pass on the chat type kept in m_CurrentChatT.
 */
using UnityEngine;

public class LineChatUI : MonoBehaviour {
	
	public GameObject m_ChatLineObj;
	public UILabel m_LabelChatLine;
	
	/// <summary>
	/// Seconds left before the line hides. 0 means no countdown. A negative value keeps the line
	/// shown, because Update only counts down values above 0.
	/// </summary>
	float m_RemainDspTime = 0f;

	int m_TestUserCount = 1;
	float m_TestTime = 10f;

	/// <summary>
	/// Chat type handed to a chat window when it opens. Within this class, only PushChatBtn changes
	/// it, to PARTY during multiplay.
	/// </summary>
	ChatUI.ChatT m_CurrentChatT = ChatUI.ChatT.CHANNEL;

	void SetCurrentChatT(ChatUI.ChatT chatT)
	{
		m_CurrentChatT = chatT;
	}
	ChatUI.ChatT GetCurrentChatT()
	{
		return m_CurrentChatT;
	}

	void Awake() {
		UIHelper.ResetUILabelContent(m_LabelChatLine);
	}

	void OnDisable()
	{

	}

	void OnDestroy() {
		m_ChatLineObj = null;
		m_LabelChatLine = null;
	}
	
	void Start()
	{
		m_ChatLineObj.SetActive(false);
	}
	
	void Update()
	{
		//채팅 조건
		if(m_RemainDspTime > 0f)
		{
			m_RemainDspTime -= Time.deltaTime;
			// Clamping to 0 stops further countdown. For example, 0.01 left and a 0.016 frame step
			// give -0.006, which is reset to 0 and hides the line.
			if(m_RemainDspTime <= 0f)
			{
				m_RemainDspTime = 0f;
				m_ChatLineObj.SetActive(false);
			}
		}
	}

	public void PrintNotice(string content)
	{
		if(!m_ChatLineObj.activeSelf)
		{
			m_ChatLineObj.SetActive(true);
		}
		
		TextData textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_NOTICE);
		
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat(textData.name, content);
		m_LabelChatLine.text = GeneralDefine.m_SB.ToString();
		// Notices and guild notices stay 10 seconds; item info and most talk lines stay 4.
		m_RemainDspTime = 10f;
	}

	public void PrintGuildNotice(string content)
	{
		if(!m_ChatLineObj.activeSelf)
		{
			m_ChatLineObj.SetActive(true);
		}

		m_LabelChatLine.text = content;
		m_RemainDspTime = 10f;
	}
	
	public void PrintItemInfo(string content)
	{
		if(!m_ChatLineObj.activeSelf)
		{
			m_ChatLineObj.SetActive(true);
		}
		
		m_LabelChatLine.text = content;
		m_RemainDspTime = 4f;		
	}
	
	public void PrintTalk(ChatUI.ChatT chatT, string userName, string content, string strvalue="")
	{
		if(!m_ChatLineObj.activeSelf)
		{
			m_ChatLineObj.SetActive(true);
		}
		
		TextData textData = null;

		if(chatT == ChatUI.ChatT.CHANNEL)
		{
			// Each branch builds "name: content" first and takes it out as a string, because the
			// shared builder is emptied again before the outer format is written.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}: {1}", userName, content);
			string tempContent = GeneralDefine.m_SB.ToString();

			textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_CHAT);
			GeneralDefine.m_SB.Length = 0;
			// The channel format takes the channel ID as its first argument and the speaker line
			// as its second.
			GeneralDefine.m_SB.AppendFormat(textData.name, PlayerDataManager.GetChanelID(), tempContent);
			m_RemainDspTime = 4f;

		}
		else if(chatT == ChatUI.ChatT.WHISPER)
		{
			textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_CHAT);
			GeneralDefine.m_SB.Length = 0;
			// Whispers use the desc field of the chat text record, with only the content and no
			// user name.
			GeneralDefine.m_SB.AppendFormat(textData.desc, content);
			m_RemainDspTime = 4f;
		}
		else if(chatT == ChatUI.ChatT.PARTY)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}: {1}", userName, content);
			string tempContent = GeneralDefine.m_SB.ToString();

			textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_MAIL_FROM_PARTY);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(textData.name, tempContent);

			//플레이 중엔 채팅을 항상 띄우고 있어야 함====
			if(Application.loadedLevelName == "04_GameScene"
				|| Application.loadedLevelName == "06_PvPScene")
			{
				m_RemainDspTime = -1f;
			}
			else
				m_RemainDspTime = 4f;
		}
		else if(chatT == ChatUI.ChatT.GUILD)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}", content);
			string tempContent = GeneralDefine.m_SB.ToString();
			
			// Guild lines reuse the party text record but use its desc field, and they carry no
			// user name.
			textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_MAIL_FROM_PARTY);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(textData.desc, tempContent);
			m_RemainDspTime = 4f;
		}
		else if(chatT == ChatUI.ChatT.GROUP)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}: {1}", userName, content);
			string tempContent = GeneralDefine.m_SB.ToString();

			textData = FileManager.findTextDataFromId((int)EnumDefine.Text.TEG_MAIL_FROM_GROUP);
			GeneralDefine.m_SB.Length = 0;
			// strvalue fills the first slot of the group format, before the speaker line.
			GeneralDefine.m_SB.AppendFormat(textData.name, strvalue, tempContent);

			//항상 켜지지 않는다.
			m_RemainDspTime = 4f;
		}

		
		m_LabelChatLine.text = GeneralDefine.m_SB.ToString();
	}


	/// <summary>
	/// Toggles the full chat window, then sends the mini window its back action if it is open. If
	/// the full window ended closed, it unlocks swiping and stops. Otherwise it locks swiping and
	/// sends the window the stored chat type.
	/// </summary>
	public void PushChat_FullBtn()
	{
		GameObject chatUIObj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
		GameObject miniChatUIObj = UIManager.GetCommonUI(UIManager.CommonUI.ChatUI_Mini);
		if(chatUIObj.activeSelf)
		{
			chatUIObj.SendMessage("PushBackBtn");
			chatUIObj.SetActive(false);
		}
		else
		{
			chatUIObj.SetActive(true);
			chatUIObj.SendMessage("Open");
		}
		
		if(miniChatUIObj.activeSelf)
		{
			miniChatUIObj.SendMessage("PushBackBtn");
		}

		if(!chatUIObj.activeSelf)
		{
			UIHelper.LockStageMapSwipe(false);
			return;
		}

		UIHelper.LockStageMapSwipe(true);

		if(TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
		{
			chatUIObj.SendMessage("SetCurrentChatT", m_CurrentChatT);
			chatUIObj.SendMessage("ChangeChatType", m_CurrentChatT);
		}
		else
		{
			chatUIObj.SendMessage("SetCurrentChatT", m_CurrentChatT);
			chatUIObj.SendMessage("ChangeChatType", m_CurrentChatT);
		}
	}
	
	public void PushChatBtn()
	{
		GameObject chatUIObj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
		GameObject miniChatUIObj = UIManager.GetCommonUI(UIManager.CommonUI.ChatUI_Mini);
		if(chatUIObj.activeSelf)
		{
			chatUIObj.SendMessage("PushBackBtn");
			chatUIObj.SetActive(false);
		}
		else
		{
			chatUIObj.SetActive(true);
			chatUIObj.SendMessage("Open");
		}

		//파티 플레이 중이면 파티로 넘어간다.
		if(chatUIObj.activeSelf && PlayHelper.IsMultiPlay())
		{
			chatUIObj.SendMessage("ChangeChatType", ChatUI.ChatT.PARTY);
			SetCurrentChatT(ChatUI.ChatT.PARTY);

			bool hasMiniChat = miniChatUIObj.activeSelf;
			// The mini window is switched on only around this message, then put back to its
			// earlier active state.
			miniChatUIObj.SetActive(true);
			miniChatUIObj.SendMessage("ChangeChatType", ChatUI.ChatT.PARTY);
			miniChatUIObj.SetActive(hasMiniChat);
		}

		if(miniChatUIObj.activeSelf)
		{
			miniChatUIObj.SendMessage("PushBackBtn");
		}

		if(!chatUIObj.activeSelf)
		{
			UIHelper.LockStageMapSwipe(false);
			return;
		}

		UIHelper.LockStageMapSwipe(true);

		if(TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
		{
			chatUIObj.SendMessage("SetCurrentChatT", m_CurrentChatT);
			chatUIObj.SendMessage("ChangeChatType", m_CurrentChatT);
		}
		else
		{
			chatUIObj.SendMessage("SetCurrentChatT", m_CurrentChatT);
			chatUIObj.SendMessage("ChangeChatType", m_CurrentChatT);
		}
	}
	
	/// <summary>
	/// Same toggle as PushChat_FullBtn, applied to the mini window alone.
	/// </summary>
	public void PushChat_MiniBtn()
	{
		GameObject miniChatUIObj = UIManager.GetCommonUI(UIManager.CommonUI.ChatUI_Mini);
		if(miniChatUIObj.activeSelf)
		{
			miniChatUIObj.SendMessage("PushBackBtn");
			miniChatUIObj.SetActive(false);
		}
		else
		{
			miniChatUIObj.SetActive(true);
			miniChatUIObj.SendMessage("Open");
		}

		if(!miniChatUIObj.activeSelf)
		{
			UIHelper.LockStageMapSwipe(false);
			return;
		}

		UIHelper.LockStageMapSwipe(true);

		if(TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
		{
			miniChatUIObj.SendMessage("SetCurrentChatT", m_CurrentChatT);
			miniChatUIObj.SendMessage("ChangeChatType", m_CurrentChatT);
		}
		else
		{
			miniChatUIObj.SendMessage("SetCurrentChatT", m_CurrentChatT);
			miniChatUIObj.SendMessage("ChangeChatType", m_CurrentChatT);
		}
	}


	//테스트 함수--------------------------------------------------------------
	public void TestNoticeProcess()
	{
		// m_TestTime starts at 10, so the first call with a positive frame time fires at once.
		// After that it fires once every 10 seconds of accumulated calls.
		m_TestTime += Time.deltaTime;
		if(m_TestTime > 10f)
		{
			m_TestTime = 0f;
			
			GameObject chatUIObj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
			if(chatUIObj != null)
			{
				ChatUI chatUI = chatUIObj.GetComponent<ChatUI>();
				chatUI.PrintNotice("abcdeeee");
			}
			
			GameObject lineChatUIObj = GameObject.Find("PF_LineChat");
			if(lineChatUIObj != null)
			{
				LineChatUI lineChatUI = lineChatUIObj.GetComponent<LineChatUI>();
				lineChatUI.PrintTalk(ChatUI.ChatT.CHANNEL, "abc", "ddddd");
			}
			
			m_TestUserCount++;
		}
	}
}
