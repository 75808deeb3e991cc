using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shared message popup with a single OK button (UIManager.CommonUI.PopUpSmallOk). It stays
/// across scene loads with the other shared panels; the OK callback runs after the popup closes.
/// </summary>
public class PopUpSmallOkUI : MonoBehaviour
{
	public delegate void FuncOK();

	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelContent		= null;
	public UILabel		m_LabelOkBtn		= null;

	FuncOK				m_FuncOK			= null;

	/// <summary>
	/// Objects hidden while the popup is up and shown again when it closes.
	/// </summary>
	List<GameObject>	m_HideObjs			= new List<GameObject>();

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelContent);
		UIHelper.ResetUILabelContent(m_LabelOkBtn);

		// Kept across scene loads, so one instance serves every scene.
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
		m_LabelOkBtn = null;
		m_FuncOK = null;
		m_HideObjs.Clear();
	}

	public void RefreshLabel()
	{
		UIHelper.SetContent(m_LabelOkBtn, 301, false);
	}

	public void SetInfo(string title, string content, FuncOK funcOK)
	{
		RestoreHideObjs();

		UIHelper.SetContent(m_LabelTitle, title);
		UIHelper.SetContent(m_LabelContent, content);
		m_FuncOK = funcOK;

		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushOkBtn");
	}

	public void AddHideObj(GameObject hideObj)
	{
		if (hideObj == null || hideObj.activeSelf == false)
		{
			return;
		}
		hideObj.SetActive(false);
		m_HideObjs.Add(hideObj);
	}

	void RestoreHideObjs()
	{
		for (int i = 0; i < m_HideObjs.Count; ++i)
		{
			if (m_HideObjs[i] != null)
			{
				m_HideObjs[i].SetActive(true);
			}
		}
		m_HideObjs.Clear();
	}

	public void PushOkBtn()
	{
		SndManager.PlaySnd(35);
		UIHelper.BackRemove();
		RestoreHideObjs();
		gameObject.SetActive(false);

		// The callback may open this popup again, so it runs last and is cleared first.
		FuncOK funcOK = m_FuncOK;
		m_FuncOK = null;
		if (funcOK != null)
		{
			funcOK();
		}
	}
}
