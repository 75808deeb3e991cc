using UnityEngine;

/// <summary>
/// The shared question popup with up to four buttons (UIManager.CommonUI.PopUpSmallSelEX, EX2 and
/// EX3 carry it). Button i calls function i; a null function only closes the popup. A text left null
/// keeps what the prefab shows.
/// </summary>
public class PopUpSmallSelEXUI : MonoBehaviour
{
	public delegate void FuncLR();

	public enum KeyT
	{
		None = -1,
		Min = 0,
		Max,
	}

	public UILabel			m_LabelTitle		= null;
	public UILabel			m_LabelContent		= null;
	public GameObject[]		m_BtnObjs			= null;
	public UILabel[]		m_LabelBtns			= null;

	FuncLR[]				m_Funcs				= null;
	KeyT					m_KeyT				= KeyT.None;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelContent);

		// Kept across scene loads, so one instance serves every scene (as the other shared popups).
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		RefreshLabel();
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelContent = null;
		m_BtnObjs = null;
		m_LabelBtns = null;
		m_Funcs = null;
	}

	/// <summary>
	/// The first button is the cancel side and reads "Cancel" until a text replaces it.
	/// </summary>
	public void RefreshLabel()
	{
		if (m_LabelBtns != null && m_LabelBtns.Length > 0)
		{
			UIHelper.SetContent(m_LabelBtns[0], 301, true);
		}
	}

	public void SetInfo(string title, string content, FuncLR[] funcs, string[] btnTexts)
	{
		if (title != null)
		{
			UIHelper.SetContent(m_LabelTitle, title);
		}
		if (content != null)
		{
			UIHelper.SetContent(m_LabelContent, content);
		}

		m_Funcs = funcs;
		m_KeyT = KeyT.None;

		if (m_LabelBtns != null && btnTexts != null)
		{
			for (int i = 0; i < m_LabelBtns.Length && i < btnTexts.Length; ++i)
			{
				if (btnTexts[i] != null)
				{
					UIHelper.SetContent(m_LabelBtns[i], btnTexts[i]);
				}
			}
		}

		// The last function is the one the back key takes: cancel or close.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackKey");
	}

	public void SetKey(KeyT keyT)
	{
		m_KeyT = keyT;
	}

	public KeyT GetKey()
	{
		return m_KeyT;
	}

	void PushBtn(int index)
	{
		SndManager.PlaySnd(35);
		UIHelper.BackRemove();
		gameObject.SetActive(false);

		FuncLR func = (m_Funcs != null && index < m_Funcs.Length) ? m_Funcs[index] : null;
		m_Funcs = null;
		if (func != null)
		{
			func();
		}
	}

	public void PushLeftBtn()
	{
		PushBtn(0);
	}

	public void PushRightBtn()
	{
		PushBtn(1);
	}

	public void PushThirdBtn()
	{
		PushBtn(2);
	}

	public void PushFourthBtn()
	{
		PushBtn(3);
	}

	/// <summary>
	/// Two-button popups cancel with the left button; popups with a close button use their last one.
	/// </summary>
	public void PushBackKey()
	{
		int count = (m_Funcs != null) ? m_Funcs.Length : 0;
		PushBtn(count > 2 ? count - 1 : 0);
	}
}
