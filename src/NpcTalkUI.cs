using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dialogue box of a town NPC. TownScene fills it (Init, AddTalkText, maybe EnableGvGRegistBtns)
/// and starts it with Command_Talk; each press of the next button shows the following line. After
/// the last line the OK button (when a handler was given) runs the NPC's action; closing ends the
/// talk through TownScene.OnNpcTalkEnd.
/// </summary>
public class NpcTalkUI : MonoBehaviour
{
	public UILabel		m_LabelName;
	public UILabel		m_LabelTalk;
	public UILabel		m_LabelOKBtn;
	public UILabel		m_LabelCloseBtn;

	public GameObject	m_NextBtnObj;
	public GameObject	m_OKBtnObj;
	public GameObject	m_CloseBtnObj;
	public GameObject	m_GvGRegistBtnObj;
	public GameObject	m_GvGCancelBtnObj;

	GameObject			m_ScreenBG = null;

	GameObject			m_OKHandlerObj = null;
	string				m_OKHandlerFunc = string.Empty;

	bool				m_bGvGRegistBtns = false;
	GameObject			m_GvGRegistHandlerObj = null;
	string				m_GvGRegistHandlerFunc = string.Empty;
	GameObject			m_GvGCancelHandlerObj = null;
	string				m_GvGCancelHandlerFunc = string.Empty;

	List<int>			m_TalkTextIds = new List<int>();
	int					m_CurTalkIdx = 0;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelTalk);
		UIHelper.ResetUILabelContent(m_LabelOKBtn);
		UIHelper.ResetUILabelContent(m_LabelCloseBtn);
	}

	void Start()
	{
		UIHelper.SetLabelContent(m_LabelOKBtn, (int)myWord.Basic_OK, false);
		UIHelper.SetLabelContent(m_LabelCloseBtn, (int)EnumDefine.Text.TEG_CLOSE, false);
	}

	void OnDestroy()
	{
		m_LabelName = null;
		m_LabelTalk = null;
		m_LabelOKBtn = null;
		m_LabelCloseBtn = null;
		m_NextBtnObj = null;
		m_OKBtnObj = null;
		m_CloseBtnObj = null;
		m_GvGRegistBtnObj = null;
		m_GvGCancelBtnObj = null;
		m_ScreenBG = null;
		m_OKHandlerObj = null;
		m_GvGRegistHandlerObj = null;
		m_GvGCancelHandlerObj = null;
	}

	/// <summary>
	/// Starts a new dialogue: the NPC's name comes from text nameTextId, the lines added since are
	/// dropped, and okObj/okFunc is what the OK button sends (null for no OK button).
	/// </summary>
	public void Init(GameObject screenBG, int nameTextId, GameObject okObj, string okFunc)
	{
		m_ScreenBG = screenBG;
		m_OKHandlerObj = okObj;
		m_OKHandlerFunc = okFunc;

		m_bGvGRegistBtns = false;
		m_GvGRegistHandlerObj = null;
		m_GvGRegistHandlerFunc = string.Empty;
		m_GvGCancelHandlerObj = null;
		m_GvGCancelHandlerFunc = string.Empty;

		m_TalkTextIds.Clear();
		m_CurTalkIdx = 0;

		UIHelper.SetLabelContent(m_LabelName, nameTextId, false);
		m_LabelTalk.text = string.Empty;
	}

	public void AddTalkText(int textId)
	{
		m_TalkTextIds.Add(textId);
	}

	/// <summary>
	/// The guild war entry NPC offers two buttons after its lines: register and cancel the
	/// registration. Both keep the dialogue open.
	/// </summary>
	public void EnableGvGRegistBtns(GameObject registObj, string registFunc, GameObject cancelObj, string cancelFunc)
	{
		m_bGvGRegistBtns = true;
		m_GvGRegistHandlerObj = registObj;
		m_GvGRegistHandlerFunc = registFunc;
		m_GvGCancelHandlerObj = cancelObj;
		m_GvGCancelHandlerFunc = cancelFunc;
	}

	/// <summary>
	/// Shows the first line.
	/// </summary>
	public void Command_Talk()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");

		if (m_ScreenBG != null)
		{
			m_ScreenBG.SetActive(true);
		}

		m_CurTalkIdx = 0;
		ShowCurTalk();
	}

	void ShowCurTalk()
	{
		if (m_CurTalkIdx < m_TalkTextIds.Count)
		{
			UIHelper.SetLabelContent(m_LabelTalk, m_TalkTextIds[m_CurTalkIdx], false);
		}

		// The action buttons appear with the last line; before it only the next button shows.
		bool bLast = (m_CurTalkIdx >= m_TalkTextIds.Count - 1);

		m_NextBtnObj.SetActive(bLast == false);
		m_OKBtnObj.SetActive(bLast && m_OKHandlerObj != null);
		m_GvGRegistBtnObj.SetActive(bLast && m_bGvGRegistBtns);
		m_GvGCancelBtnObj.SetActive(bLast && m_bGvGRegistBtns);
		m_CloseBtnObj.SetActive(true);
	}

	public void PushNextBtn()
	{
		if (m_CurTalkIdx >= m_TalkTextIds.Count - 1)
		{
			return;
		}

		++m_CurTalkIdx;
		ShowCurTalk();
	}

	/// <summary>
	/// The handler ends the talk mode itself (or leaves the town), so only the box is closed here.
	/// </summary>
	public void PushOKBtn()
	{
		Hide();

		if (m_OKHandlerObj != null)
		{
			m_OKHandlerObj.SendMessage(m_OKHandlerFunc);
		}
	}

	public void PushGvGRegistBtn()
	{
		if (m_GvGRegistHandlerObj != null)
		{
			m_GvGRegistHandlerObj.SendMessage(m_GvGRegistHandlerFunc);
		}
	}

	public void PushGvGCancelBtn()
	{
		if (m_GvGCancelHandlerObj != null)
		{
			m_GvGCancelHandlerObj.SendMessage(m_GvGCancelHandlerFunc);
		}
	}

	public void PushCloseBtn()
	{
		Hide();

		TownScene town = PlayHelper.GetTownScene();
		if (town != null)
		{
			town.OnNpcTalkEnd();
		}
	}

	void Hide()
	{
		UIHelper.BackRemove();

		if (m_ScreenBG != null)
		{
			m_ScreenBG.SetActive(false);
		}

		this.gameObject.SetActive(false);
	}
}
