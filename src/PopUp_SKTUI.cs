/*
 * A promotion-entry popup. SetEventType chooses which of two events it serves and fills the first
 * description label. When the agreement toggle is checked and the input label holds 10 or 11
 * characters, PushOKBtn builds an address from the account id, nickname, input text and an event
 * tag, records the entry in PlayerDataManager's promotion value, opens the address and hides the
 * popup. PushCancelBtn instead raises one of two static flags and hides the popup. Until
 * SetEventType is called the type stays None, and neither event branch runs.
 */
using UnityEngine;

public class PopUp_SKTUI : MonoBehaviour
{
	/// <summary>
	/// Values follow C# enum numbering from NoEvent = -1, so None is 0, Event01 is 1, Event02 is 2
	/// and EventAll is 3; these are the ints SetEventType compares against.
	/// </summary>
	public enum eEventHistory
	{
		NoEvent = -1,
		None,
		Event01,
		Event02,
		EventAll
	};
	
	public UILabel m_LabelOKBtn;
	public UILabel m_LabelTitle;
	public UILabel m_LabelDesc01;
	public UILabel m_LabelInput;
	public UILabel m_LabelDesc02;
	public UILabel m_LabelDesc03;
	public UIToggle m_ToggleCheck;

	/// <summary>
	/// With the default None, OK opens the address with no event tag and no promotion update, and
	/// Cancel sets no flag.
	/// </summary>
	private eEventHistory m_EventType = eEventHistory.None;

	/// <summary>
	/// Static, so the flag is shared by all instances and outlives this popup; in this class it is
	/// only ever set to true, never cleared.
	/// </summary>
	public static bool m_CancelSKPromotion1 = false;
	public static bool m_CancelSKPromotion2 = false;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelOKBtn);
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc01);
		UIHelper.ResetUILabelContent(m_LabelInput);
		UIHelper.ResetUILabelContent(m_LabelDesc02);
		UIHelper.ResetUILabelContent(m_LabelDesc03);
	}

	void OnEnable() 
	{
		// Start runs only once per component, so this runs on every enable instead; a reopened
		// popup gets the input label's default content back and starts with the toggle unchecked.
		UIHelper.SetContent(m_LabelInput, 474, true);
		m_ToggleCheck.value = false;
	}

	void OnDestroy()
	{
		m_LabelOKBtn = null; 
		m_LabelTitle = null;	
		m_LabelDesc01 = null;
		m_LabelInput = null;
		m_LabelDesc02 = null;
		m_LabelDesc03 = null;
		m_ToggleCheck = null;
	}
	
	// Use this for initialization
	void Start () 
	{
		UIHelper.SetContent(m_LabelOKBtn, 301, false);
		UIHelper.SetContent(m_LabelTitle, 474, false);
		UIHelper.SetContent(m_LabelInput, 474, true);
		UIHelper.SetContent(m_LabelDesc02, 477, false);
		UIHelper.SetContent(m_LabelDesc03, 477, true);
	}

	public void SetEventType(int type)
	{
		// The cast accepts any int, but only 1 and 2 change the description, so other values leave
		// whatever it already shows.
		m_EventType = (eEventHistory)type; 

		if (type == (int)eEventHistory.Event01)
		{
			UIHelper.SetContent(m_LabelDesc01, 475, false);
		}
		else if (type == (int)eEventHistory.Event02)
		{
			UIHelper.SetContent(m_LabelDesc01, 476, false);
		}
	}
			
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void PushCancelBtn()
	{
		// Only the flag for the current event is raised; with None or EventAll the popup just
		// closes.
		if (m_EventType == eEventHistory.Event01)
			m_CancelSKPromotion1 = true;
		else if (m_EventType == eEventHistory.Event02)
			m_CancelSKPromotion2 = true;

		gameObject.SetActive(false);
	}

	public void PushOKBtn()
	{
		int len = -1;

        // Counts the characters of the label text, not digits: 10 or 11 pass, while 9 or 12 make
        // OK do nothing, with no feedback, and the popup stays open.
        len = m_LabelInput.text.Length;

		// 2013.8.31 전화번호 글자수 체크 (10이상, 11이하)

		if (m_ToggleCheck.value == true && len >= 10 && len <= 11)
		{
			string URL = string.Empty;

			URL = "http://mpromotion.portal.example/mauth/index/gamecode/dmb/gameparam/";

			// The parameter layout is accountId|nickname|input|, followed by the event tag
			// appended below.
			URL += (PlayerDataManager.GetAccountID().ToString() + "|" + PlayerDataManager.GetNickName() + "|" + m_LabelInput.text + "|");

			// The promotion value acts as two bits: 1 for the first event, 2 for the second, 3 for
			// both. Each branch adds its own bit, so here 0 becomes 1 and 2 becomes 3, while 1, 3
			// or any other value are left unchanged.
			if (m_EventType == eEventHistory.Event01)
			{
				URL += "dmb_sktevt01";

				// 이미 1 번 이벤트에 응모한 경우 그냥 넘어감
				// 0일 경우(응모 x) 1로 세팅
				// 2일 경우(1 번에 응모한 경우) 3으로 세팅

				// 응모하기 누른 시점에서 세팅

				if (PlayerDataManager.GetSKPromotion() == 0)
				{
					PlayerDataManager.SetSKPromotion(1);
				}
				else if (PlayerDataManager.GetSKPromotion() == 2)
				{
					PlayerDataManager.SetSKPromotion(3);
				}
			}
			else if (m_EventType == eEventHistory.Event02)
			{
				URL += "dmb_sktevt02";

				// 이미 2 번 이벤트에 응모한 경우 그냥 넘어감
				// 0일 경우(응모 x) 2로 세팅
				// 1일 경우(1 번에 응모한 경우) 3으로 세팅

				// 응모하기 누른 시점에서 세팅

				if (PlayerDataManager.GetSKPromotion() == 0)
				{
					PlayerDataManager.SetSKPromotion(2);
				}
				else if (PlayerDataManager.GetSKPromotion() == 1)
				{
					PlayerDataManager.SetSKPromotion(3);
				}
			}
			
			Application.OpenURL(URL);
			// The popup is hidden only on this valid path.
			gameObject.SetActive(false);
		}
	}

	public void PushCheckLabelBtn()
	{
		// Opens the terms page regardless of the toggle state.
		Application.OpenURL("http://dmb.portal.example/help/clause");
	}
}
