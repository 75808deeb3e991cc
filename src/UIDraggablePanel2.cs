using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A vertical list that shows any number of rows with a fixed pool of row objects. Dragging the
/// scroll view moves the panel; the rows that leave one end are moved to the other end and the
/// change-index callback fills them with the data index they now show.
/// </summary>
public class UIDraggablePanel2 : MonoBehaviour
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);

	public UIScrollView		m_ScrollView	= null;
	public GameObject		m_ItemSrc		= null;		// row prefab
	public Transform		m_ItemRoot		= null;		// parent of the rows
	public float			m_ItemHeight	= 100f;
	public int				m_PoolSize		= 8;		// rows kept alive, a screenful plus spares

	List<UIListItem>		m_Items			= new List<UIListItem>();
	ChangeIndexDelegate		m_Callback		= null;
	int						m_Count			= 0;
	int						m_FirstIndex	= 0;
	Vector3					m_StartPos;
	bool					m_bStartPos		= false;

	void OnDestroy()
	{
		m_Items.Clear();
		m_Callback = null;
		m_ScrollView = null;
		m_ItemSrc = null;
		m_ItemRoot = null;
	}

	/// <summary>
	/// Shows count rows; resetPos scrolls back to the first row, otherwise the current rows are
	/// filled again in place.
	/// </summary>
	public void Init(int count, bool resetPos, ChangeIndexDelegate callback)
	{
		m_Count = count;
		m_Callback = callback;

		if (m_bStartPos == false && m_ScrollView != null)
		{
			m_StartPos = m_ScrollView.transform.localPosition;
			m_bStartPos = true;
		}

		MakeItems();

		if (resetPos)
		{
			ResetPosition();
		}
		else
		{
			m_FirstIndex = Mathf.Clamp(m_FirstIndex, 0, Mathf.Max(0, m_Count - m_Items.Count));
			RefreshItems();
		}
	}

	public void ResetPosition()
	{
		if (m_ScrollView != null)
		{
			m_ScrollView.ResetPosition();
		}
		m_FirstIndex = 0;
		RefreshItems();
	}

	void MakeItems()
	{
		Transform root = (m_ItemRoot != null) ? m_ItemRoot : transform;
		int needNum = System.Math.Min(m_Count, m_PoolSize);
		while (m_Items.Count < needNum && m_ItemSrc != null)
		{
			GameObject itemObj = (GameObject)Object.Instantiate(m_ItemSrc);
			itemObj.name = m_ItemSrc.name;
			itemObj.transform.parent = root;
			itemObj.transform.localRotation = Quaternion.identity;
			itemObj.transform.localScale = Vector3.one;
			itemObj.layer = root.gameObject.layer;

			UIListItem item = new UIListItem();
			item.Target = itemObj;
			m_Items.Add(item);
		}
	}

	/// <summary>
	/// Places every pooled row at its data index under the first visible one and fills it; rows past
	/// the end of the data are hidden.
	/// </summary>
	void RefreshItems()
	{
		for (int i = 0; i < m_Items.Count; ++i)
		{
			UIListItem item = m_Items[i];
			int index = m_FirstIndex + i;
			if (index >= m_Count)
			{
				item.Index = -1;
				item.Target.SetActive(false);
				continue;
			}

			item.Index = index;
			item.Target.SetActive(true);
			item.Target.transform.localPosition = new Vector3(0f, -m_ItemHeight * index, 0f);
			if (m_Callback != null)
			{
				m_Callback(item, index);
			}
		}
	}

	void Update()
	{
		if (m_ScrollView == null || m_bStartPos == false || m_Items.Count == 0 || m_ItemHeight <= 0f)
		{
			return;
		}

		// The panel moves up as the list is dragged up; every row height passed moves the first
		// visible row one index down.
		float scrolled = m_ScrollView.transform.localPosition.y - m_StartPos.y;
		int firstIndex = Mathf.Clamp((int)(scrolled / m_ItemHeight), 0, Mathf.Max(0, m_Count - m_Items.Count));
		if (firstIndex != m_FirstIndex)
		{
			m_FirstIndex = firstIndex;
			RefreshItems();
		}
	}
}
