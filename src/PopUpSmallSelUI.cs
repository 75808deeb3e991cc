using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shared OK / Cancel question popup (UIManager.CommonUI.PopUpSmallSel). A key set after the
/// popup opens tells what the question is about, so other screens can tell an item sale or an
/// inventory extension apart.
/// </summary>
public class PopUpSmallSelUI : MonoBehaviour
{
	public delegate void FuncOK();

	public enum KeyT
	{
		/// <summary>
		/// Min is 0, so ITEM_SELL is 1, INVEN_EXTEND is 2 and Max is 3.
		/// </summary>
		None = -1,
		Min = 0,
		ITEM_SELL,
		INVEN_EXTEND,
		Max,
	}

	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelContent		= null;
	public UILabel		m_LabelOkBtn		= null;
	public UILabel		m_LabelCancelBtn	= null;

	FuncOK				m_FuncOK			= null;
	FuncOK				m_FuncCancel		= null;
	KeyT				m_KeyT				= KeyT.None;

	List<GameObject>	m_HideObjs			= new List<GameObject>();

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelContent);
		UIHelper.ResetUILabelContent(m_LabelOkBtn);
		UIHelper.ResetUILabelContent(m_LabelCancelBtn);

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
		m_LabelCancelBtn = null;
		m_FuncOK = null;
		m_FuncCancel = null;
		m_HideObjs.Clear();
	}

	public void RefreshLabel()
	{
		UIHelper.SetContent(m_LabelOkBtn, 301, false);
		UIHelper.SetContent(m_LabelCancelBtn, 301, true);
	}

	public void SetInfo(string title, string content, FuncOK funcOK, FuncOK funcCancel)
	{
		// Objects hidden for an unanswered earlier question are shown again before the popup is
		// reused, so none of them stays hidden.
		RestoreHideObjs();

		UIHelper.SetContent(m_LabelTitle, title);
		UIHelper.SetContent(m_LabelContent, content);
		m_FuncOK = funcOK;
		m_FuncCancel = funcCancel;
		// The key resets to None on every SetInfo, so SetKey must be called after SetInfo.
		m_KeyT = KeyT.None;

		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCancelBtn");
	}

	public void SetKey(KeyT keyT)
	{
		m_KeyT = keyT;
	}

	public KeyT GetKey()
	{
		return m_KeyT;
	}

	public void AddHideObj(GameObject hideObj)
	{
		// Only active objects are recorded, so restoring never turns on an object that was already
		// hidden. Adding the same object twice records it once, because the second call finds it
		// inactive.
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
			// Objects destroyed while hidden compare equal to null in Unity and are skipped.
			if (m_HideObjs[i] != null)
			{
				m_HideObjs[i].SetActive(true);
			}
		}
		m_HideObjs.Clear();
	}

	void Close(FuncOK func)
	{
		UIHelper.BackRemove();
		// Hidden objects come back and the callbacks are cleared before the chosen callback runs,
		// so that callback can open a new question with SetInfo.
		RestoreHideObjs();
		gameObject.SetActive(false);

		m_FuncOK = null;
		m_FuncCancel = null;
		if (func != null)
		{
			func();
		}
	}

	public void PushOkBtn()
	{
		SndManager.PlaySnd(35);
		Close(m_FuncOK);
	}

	public void PushCancelBtn()
	{
		SndManager.PlaySnd(35);
		Close(m_FuncCancel);
	}
}
