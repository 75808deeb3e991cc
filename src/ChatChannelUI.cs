/*
 * The channel chat tab: button labels, a chat-language dropdown, and submission of channel changes
 * and chat lines. Update polls PlayerDataManager.GetChanelID() every frame. When it differs from
 * m_CurChatChannel, Update posts a channel notice and relabels the channel button. RefreshLabel
 * fills the dropdown from m_SELanguageList. OnSelectionChangeInPopUpLanguageList maps the chosen
 * text back to a language, then saves it locally or sends it to the server. ChangeLang stores a
 * string that the next Update writes into the dropdown. All text building reuses
 * GeneralDefine.m_SB.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatChannelUI : MonoBehaviour
{
	public UITextList	m_TextList;

	public UILabel m_LabelBtnChannel;
	public UILabel m_LabelBtnWhisper;
	public UILabel m_LabelBtnParty;
	public UILabel m_LabelBtnGuild;
	public UILabel m_LabelBtnGroup;

	public ChatInput m_ChatInputTalk;
	public UIInput m_UIInputChannel;
	public UIInput m_UIInputTalk;
	public UILabel m_LabelChannel;
	public UILabel m_LabelTalk;

    public UIPopupList  m_UiPopUpLanguageList = null;
	/// <summary>
	/// Starts at -1, so the first Update posts the channel notice unless the player's channel ID is
	/// itself -1.
	/// </summary>
	int m_CurChatChannel = -1;

	/// <summary>
	/// Holds the SubLanguage values offered in the dropdown, in display order. The selection
	/// handler also walks it to map dropdown text back to a value.
	/// </summary>
	List<int> m_SELanguageList = new List<int>();

	/// <summary>
	/// A dropdown value waiting for Update to apply. Empty means nothing is pending.
	/// </summary>
	string m_BackupChangeString = string.Empty;
	#region UnityCallbackFunction
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelBtnChannel);
		UIHelper.ResetUILabelContent(m_LabelBtnWhisper);
		UIHelper.ResetUILabelContent(m_LabelBtnParty);
		UIHelper.ResetUILabelContent(m_LabelBtnGuild);
		UIHelper.ResetUILabelContent(m_LabelBtnGroup);

		UIHelper.ResetUILabelContent(m_LabelChannel);
		UIHelper.ResetUILabelContent(m_LabelTalk);

        UIHelper.ResetUIPopupListContent(m_UiPopUpLanguageList);
	}

	void OnDestroy()
	{
		m_TextList = null;

		m_LabelBtnChannel = null;
		m_LabelBtnWhisper = null;
		m_LabelBtnParty = null;
		m_LabelBtnGuild = null;
		m_LabelBtnGroup = null;

		m_ChatInputTalk = null;

		m_UIInputChannel = null;
		m_UIInputTalk = null;

		m_LabelChannel = null;
		m_LabelTalk = null;

		m_UiPopUpLanguageList = null;

		m_SELanguageList.Clear();
	}
	#endregion

	void OnEnable () {

	}
	void Start () {
		RefreshLabel();
	}

	public void RefreshLabel()
	{
		UIHelper.SetLabelContent(m_LabelBtnWhisper, 152);
		UIHelper.SetLabelContent(m_LabelBtnGuild, 649);

		UIHelper.SetLabelContent(m_LabelChannel, 147);
		UIHelper.SetLabelContent(m_LabelTalk, 147, true);

		UIHelper.SetLabelContent(m_LabelBtnGroup, 926, true);
		UIHelper.SetLabelContent(m_LabelBtnParty, 152, true);


        if (GeneralDefine.m_bUseChatCountry == true)
        {
            m_UiPopUpLanguageList.gameObject.SetActive(true);
            m_UiPopUpLanguageList.onSelectionChange = OnSelectionChangeInPopUpLanguageList;
            // The items and language list are rebuilt from scratch, so repeated refreshes don't
            // duplicate entries.
            m_UiPopUpLanguageList.items.Clear();
            m_SELanguageList.Clear();
            EnumDefine.SubLanguage eSubLanguage = EnumDefine.SubLanguage.None;

            // Only these two language values are offered, and 8 is also the default when nothing
            // is saved.
            m_SELanguageList.Add(8);
            m_SELanguageList.Add(9);

            // The saved choice lives in PlayerPrefs under "Chat_Lang".
            eSubLanguage = (EnumDefine.SubLanguage)PlayerPrefs.GetInt("Chat_Lang", 8);

            int iTextTableID = 0;
            bool bisUseDesc = false;
            TextData textData = null;

            for (int i = 0; i < m_SELanguageList.Count; i++)
            {
                iTextTableID = EnumDefine.m_SubLanguageTID[m_SELanguageList[i]];
                // For each language, the tables give the text ID and whether the shown text comes
                // from desc or from name.
                bisUseDesc = EnumDefine.m_SubLanguageTDesc[m_SELanguageList[i]];

                textData = FileManager.findTextDataFromId(iTextTableID);
                if (textData != null)
                {
                    string strLanguage = string.Empty;

                    if (bisUseDesc == true)
                    {
                        strLanguage = textData.desc;
                    }
                    else
                    {
                        strLanguage = textData.name;
                    }

                    m_UiPopUpLanguageList.items.Add(strLanguage);
                    // Selects the item that matches the saved language. If none matches, the
                    // dropdown value is left unchanged.
                    if ((int)eSubLanguage == m_SELanguageList[i])
                    {
                        m_UiPopUpLanguageList.value = strLanguage;
                    }
                }
            }
        }
        else
        {
            m_UiPopUpLanguageList.gameObject.SetActive(false);
        }

		// Skipped until Update has recorded a channel.
		if (m_CurChatChannel != -1)
		{
			TextData TmpText = FileManager.findTextDataFromId(151);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(TmpText.name, m_CurChatChannel);
			// The text templates hold escaped "\n" sequences, and Replace turns them into real
			// line breaks.
			m_LabelBtnChannel.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
		}
	}

    void OnSelectionChangeInPopUpLanguageList(string item)
    {
        // Ignores selection changes while the tab is inactive.
        if (this.gameObject.activeSelf == false)
            return;

        EnumDefine.SubLanguage eSubLanguage = EnumDefine.SubLanguage.None;

        int iTextTableID = 0;
        bool bisUseDesc = false;
        TextData textData = null;

        // Reverses the RefreshLabel mapping: it rebuilds each item's text and compares it with the
        // chosen item. Picking the text built for value 9 sets eSubLanguage to 9. If nothing
        // matches, the value stays None.
        for (int i = 0; i < m_SELanguageList.Count; i++)
        {
            iTextTableID = EnumDefine.m_SubLanguageTID[m_SELanguageList[i]];
            bisUseDesc = EnumDefine.m_SubLanguageTDesc[m_SELanguageList[i]];

            textData = FileManager.findTextDataFromId(iTextTableID);
            if (textData != null)
            {
                string strLanguage = string.Empty;

                if (bisUseDesc == true)
                {
                    strLanguage = textData.desc;
                }
                else
                {
                    strLanguage = textData.name;
                }

                if (strLanguage == item)
                {
                    eSubLanguage = (EnumDefine.SubLanguage)m_SELanguageList[i];
                    break;
                }
            }
        }

        // Values outside the INA..Max range are rejected, and nothing is saved or sent.
        if (eSubLanguage < EnumDefine.SubLanguage.INA || eSubLanguage >= EnumDefine.SubLanguage.Max)
            return;

        EnumDefine.SubLanguage eSaveLanguage = EnumDefine.SubLanguage.None;
        eSaveLanguage = (EnumDefine.SubLanguage)PlayerPrefs.GetInt("Chat_Lang", 8);

        // Re-picking the already saved language does nothing.
        if (eSubLanguage == eSaveLanguage)
            return;

		// In local test, the choice is saved here, a confirmation from text 5275 is printed, and
		// the full and mini chat windows get the item text through ChangeLang. Online, only a
		// request is sent and nothing is saved here.
		if (DebugForTestUI.IsLocalTest())
		{
			SDebug.Log("Change Chatting Lang : " + eSubLanguage);

			PlayerPrefs.SetInt("Chat_Lang", (int)eSubLanguage);

			TextData textData1 = FileManager.findTextDataFromId(5275);
			if (textData1 != null)
			{
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat(textData1.name, item);
				
                UIHelper.PrintTalk_ChatMiniAndFull(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString());
			}

			GameObject obj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
			// Each window is skipped when it is this same object.
			if (obj != null && obj != this.gameObject)
			{

				ChatUI chatUI = obj.GetComponent<ChatUI>();
				chatUI.ChangeLang(item);
			}

			// 미니 채팅 UI 컨트롤러
			GameObject obju = UIManager.GetCommonUI(UIManager.CommonUI.ChatUI_Mini);
			if (obju != null && obju != this.gameObject)
			{

				ChatUI chatUI1 = obju.GetComponent<ChatUI>();
				chatUI1.ChangeLang(item);
			}
		}
		else
		{
			// Town and lobby use different server requests.
			if (PlayHelper.IsTownMode() == true)
			{
				TcpSendHelper.Instance.sendMsg_ChangeCountryInTown(eSubLanguage);
			}
			else
			{
				TcpSendHelper.Instance.sendMsg_ChangeCountryInChatReq(eSubLanguage);
			}
		}
    }

	public void ChangeLang(string changeStr)
	{
		// Update applies this on its next run, and only while chat country is enabled.
		m_BackupChangeString = changeStr;
	}

    #region Channel
    /// <summary>
    /// Posts the channel notice (text 149) to the log and sets the button label (text 151), each
    /// formatted with the channel number.
    /// </summary>
    public void ChangeChannel(int chatChannel)
	{
		TextData TmpText = FileManager.findTextDataFromId(149);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat(TmpText.name, (int)chatChannel);
		m_TextList.Add(GeneralDefine.m_SB.Replace("\\n", "\n").ToString());

		TmpText = FileManager.findTextDataFromId(151);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat(TmpText.name, (int)chatChannel);
		m_LabelBtnChannel.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
	}

	public void OnSubmitChannel()
	{
		int resultNum = 0;
		string StrResult = NGUIText.StripSymbols(m_UIInputChannel.value);
		// TryParse checks the input before int.Parse, so empty, non-numeric or overflowing input
		// skips straight to clearing the field.
		if (!(StrResult == null || StrResult == string.Empty) && int.TryParse(StrResult, out resultNum))
		{
			int ChangeValue = int.Parse(StrResult);

			if (DebugForTestUI.IsLocalTest())
			{
				// Local test only stores the channel. Update then sees the change and posts the
				// notice.
				PlayerDataManager.SetChanelID(ChangeValue);
			}
			else
			{
				if (PlayHelper.IsTownMode() == true)
				{ 
					// 타운일때 채팅 채널 변경
					GameObject ob = GameObject.Find("_TownScene");
					// The town scene is found by object name. If it is absent, nothing happens.
					if (ob != null)
					{
						TownScene townScene = ob.GetComponent<TownScene>();
						townScene.ChangeChannelbyChatUI(ChangeValue);
					}
				}
				else
				{
					// 로비일때 채팅 채널 변경
					TcpSendHelper.Instance.sendMsg_ChangeChannelReq(PlayerDataManager.GetNickName(), ChangeValue);
				}
			}
		}

		// The field is cleared and deselected whether or not the input was valid.
		m_UIInputChannel.value = string.Empty;
		m_UIInputChannel.isSelected = false;
	}
	#endregion

	#region Talk
	public void OnSubmitTalk()
	{
		string StrResult = NGUIText.StripSymbols(m_UIInputTalk.value);
		if (!(StrResult == null || StrResult == string.Empty))
		{
			// ChatCheck gets the text by reference, so the request carries whatever text it
			// leaves.
			FileManager.ChatCheck(ref StrResult);

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}{2}", PlayerDataManager.GetNickName(), ": ", StrResult);
			// The formatted "nick: text" line goes into the input but is cleared again below, so
			// only the server request carries the message.
			m_UIInputTalk.value = GeneralDefine.m_SB.ToString();
			TcpSendHelper.Instance.sendMsg_ChannelChattingReq(PlayerDataManager.GetNickName(), StrResult);
		}

		m_UIInputTalk.value = string.Empty;
		m_UIInputTalk.isSelected = false;
	}
	#endregion

	void Update ()
	{
		if (m_CurChatChannel != PlayerDataManager.GetChanelID())
		{
			m_CurChatChannel = PlayerDataManager.GetChanelID();
			ChangeChannel(m_CurChatChannel);
		}

		// Applies a value stored by ChangeLang and then clears it, so it is applied once.
		if (GeneralDefine.m_bUseChatCountry == true && m_BackupChangeString != string.Empty)
		{
			m_UiPopUpLanguageList.value = m_BackupChangeString;
			m_BackupChangeString = string.Empty;
		}
	}
}
