/*
 * Shows a popup for account transfer that lists character entries and logs in as the chosen one.
 * The caller clears the list with ResetCharData, adds entries with AddCharData, then calls
 * SetListInfo to build one grid row per entry and select the first. Each row reports clicks back
 * through SelectList. PushStartCurData looks up the selected entry, stores its account ID and
 * nickname in preferences and sends a login request.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_IDTransferUI : MonoBehaviour
{
	public GameObject Item;
	public GameObject m_GridObj;
	public UIGridGameFriend m_GridScript;
	public UIScrollView m_ScrollView;

	public UILabel m_LabelTitle;
	public UILabel m_LabelBtnCancel;
	public UILabel m_LabelBtnOK;

	/// <summary>
	/// One listed character; m_Index is its position in the list, and selection matches on it, not
	/// on m_ID.
	/// </summary>
	public class MispCharData
	{
		public int m_Index;
		public int m_ID;
		public EnumDefine.JobT m_JobT;
		public int m_Level;
		public string m_NickName;
		public string m_DateTime;
	}

	private List<MispCharData> m_CharDataList = new List<MispCharData>();
	/// <summary>
	/// Holds a list index, as compared with m_Index, not an account ID.
	/// </summary>
	private int m_SelectedID;
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelBtnCancel);
		UIHelper.ResetUILabelContent(m_LabelBtnOK);
		
	}

	void OnDestroy()
	{
		for (int i = 0; i < m_CharDataList.Count; ++i) { m_CharDataList[i] = null; }		
		m_CharDataList.Clear();		m_CharDataList = null;
		Item = null;
		m_GridObj = null;
		m_GridScript = null;
		m_ScrollView = null;
		m_LabelTitle = null;
		m_LabelBtnCancel = null;
		m_LabelBtnOK = null;
	}
	
	void Start()
	{		
		UIHelper.SetContent(m_LabelTitle, 909, false);
		UIHelper.SetContent(m_LabelBtnCancel, 301, true);
		UIHelper.SetContent(m_LabelBtnOK, 988, false);
	}

	public void Open()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCancel");
	}

	public void ResetCharData()
	{
		for (int i = 0; i < m_CharDataList.Count; ++i) { m_CharDataList[i] = null; }
		m_CharDataList.Clear();
	}

	public void AddCharData(int id, NetMessages.tMispCharData charData)
	{
		MispCharData addCharData = new MispCharData();
		// The index is the list count before adding, so entries get 0, 1, 2 and so on in the order
		// they are added.
		addCharData.m_Index = m_CharDataList.Count;
		addCharData.m_ID = id;		
		addCharData.m_JobT = (EnumDefine.JobT)charData.job;
		addCharData.m_Level = charData.lvl;
		addCharData.m_NickName = charData.nm;
		addCharData.m_DateTime = charData.dt;

		m_CharDataList.Add(addCharData);
	}

	/// <summary>
	/// Leaves existing rows untouched when there is no grid or no entries; otherwise it makes the
	/// grid hold exactly one child per entry and reads child i as row i.
	/// </summary>
	public void SetListInfo()
	{
		if(m_GridObj == null) return;
		if(m_CharDataList.Count <= 0) return;

		UIHelper.MakeGridNum(m_GridObj, m_CharDataList.Count, Item, false);

		for(int i=0; i< m_CharDataList.Count; ++i)
		{
			GameObject temp = m_GridObj.transform.GetChild(i).gameObject;
			temp.SetActive(true);
			temp.transform.localScale = new Vector3(1f,1f,1f);
			temp.SendMessage("SetInfo", m_CharDataList[i]);
			temp.SendMessage("SetParentObj", gameObject);
		}

		// Selects the first entry by default, so confirming right away logs in as entry 0.
		SelectList(0);

		m_GridScript.Reposition();
		m_ScrollView.ResetPosition();
	}

	public void SelectList(int selectedID)
	{
		m_SelectedID = selectedID;
		for(int i=0; i<m_CharDataList.Count; ++i)
		{
			GameObject temp = m_GridObj.transform.GetChild(i).gameObject;
			Popup_IDTransfer_UnitUI idsc = temp.GetComponent<Popup_IDTransfer_UnitUI>();
			if(idsc.GetCurIndex() == selectedID)
			{
				idsc.Select(true);
			}
			else
			{
				idsc.Select(false);
			}
		}
	}

	/// <summary>
	/// Writes preferences and sends the login for the first entry whose index matches the
	/// selection; when none matches it only logs "Error".
	/// </summary>
	public void PushStartCurData()
	{
		int targetID = 0;
		string nickname = string.Empty;
		EnumDefine.JobT jobt = EnumDefine.JobT.None;
		for (int i = 0; i < m_CharDataList.Count; ++i)
		{
			if(m_CharDataList[i].m_Index == m_SelectedID)
			{
				targetID = m_CharDataList[i].m_ID;
				nickname = m_CharDataList[i].m_NickName;
				jobt = m_CharDataList[i].m_JobT;


				
				SPlayerPrefs.SetInt("acctid", targetID);
				SPlayerPrefs.SetString("nickname", nickname);
				SPlayerPrefs.Save();

				HttpSendHelper.Instance.SendMsg_Login(targetID, KakaoManager.GetMyKakaoThumbnailImg(), jobt, TitleScene.m_XigncodeCookie, true);
				return;
			}
		}
		
		SDebug.Log("Error");
	}

	public void PushCancel()
	{
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}
	void Update () {
		
	}
}
