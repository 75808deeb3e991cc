/*
 * A popup where the player types a channel number to move to. SetPossiblechanel must run before
 * Start, because Start formats the "min ~ max" range into text 5167 only once. PushOKBtn sends a
 * town change request only for a number inside the range that differs from the player's channel.
 * Other input gets a message. Every path clears the input. Both the back button and Cancel go
 * through PushCancelBtn.
 */
using UnityEngine;

public class ChangeChanelUI : MonoBehaviour {

	public UILabel m_LabelTitle;
	public UILabel m_LabelDesc;

	public UIInput m_InputNum;

	public UILabel m_LabelBtnOK;
	public UILabel m_LabelBtnCancel;

	#region check UI
	// 가능 ~ 채널입니다 5167
	int m_iPossibleChanelmin;
	/// <summary>
	/// These are inclusive bounds, set by SetPossiblechanel and used both in the description text
	/// and in PushOKBtn's range check.
	/// </summary>
	int m_iPossibleChanelmax;
	#endregion

	#region UnityCallbackFunction

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);

		UIHelper.ResetUILabelContent(m_LabelBtnOK);
		UIHelper.ResetUILabelContent(m_LabelBtnCancel);
	}

	void OnEnable() 
	{
		// Registers this object for back-button handling, so the back button invokes
		// PushCancelBtn.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCancelBtn");
	}

	void OnDisable() 
	{
	}

	void OnDestroy()
	{	
		m_LabelTitle = null;
		m_LabelDesc = null;

		m_LabelBtnOK = null;
		m_LabelBtnCancel = null;

		m_InputNum = null;
	}
	#endregion

	void Start()
	{
		string msg = m_iPossibleChanelmin + " ~ " + m_iPossibleChanelmax;

		UIHelper.SetLabelContent(m_LabelTitle, 5167);
		UIHelper.SetContentArgs(m_LabelDesc, 5167, true, new object[] { msg });

		UIHelper.SetContent(m_LabelBtnOK, 301);    
		UIHelper.SetContent(m_LabelBtnCancel, 301, true);
	}

	public void PushOKBtn()
	{
		int resultNum = 0;
		string StrResult = NGUIText.StripSymbols(m_InputNum.value);
		// Example with range 1~20 and current channel 3: "7" sends the request, "3" shows message
		// 5170, and "25", "abc" or empty input shows 5178 with the maximum.
		if (!(StrResult == null || StrResult == string.Empty) && int.TryParse(StrResult, out resultNum))
		{
			int inputretot = int.Parse(StrResult);
			int mychanel = PlayerDataManager.GetChanelID();
			

			if (inputretot != mychanel && inputretot >= m_iPossibleChanelmin && inputretot <= m_iPossibleChanelmax)
			{
				TcpSendHelper.Instance.sendMsg_ChangeTown((uint)inputretot);
				m_InputNum.value = string.Empty;
			}
			else if (inputretot == mychanel)
			{
				// 현재 채널 입니다	5170
				UIHelper.PopupUI_SmallOk(5170);
				m_InputNum.value = string.Empty;
			}
			else
			{
				UIHelper.PopupUI_SmallOk(5178, null, m_iPossibleChanelmax);
				m_InputNum.value = string.Empty;
			}
		}
		else
		{
			UIHelper.PopupUI_SmallOk(5178, null, m_iPossibleChanelmax);
			m_InputNum.value = string.Empty;
		}
	}

	public void SetPossiblechanel(int min, int max)
	{
		m_iPossibleChanelmax = max;
		m_iPossibleChanelmin = min;
	}

	public void PushCancelBtn()	
	{
		// Unregisters the back-button entry, clears the typed number and hides the popup.
		UIHelper.BackRemove();
		m_InputNum.value = string.Empty;
		gameObject.SetActive(false);
	}
}
