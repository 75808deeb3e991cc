using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inventory grid that lays out its cells in a chosen sort order instead of child order. Cells
/// with an item come first in the order of the sort kind; empty cells follow.
/// </summary>
public class UIGridEx : UIGrid
{
	Inven_InventoryUI.InvenT	m_InvenT		= Inven_InventoryUI.InvenT.PARTS;
	int							m_SortKind		= 0;
	List<Transform>				m_SortList		= new List<Transform>();

	/// <summary>
	/// Sort kind 0 orders by grade, then level, then quality; kind 1 by level first. Items of the
	/// other inventories follow their table id after the grade.
	/// </summary>
	public void ChangeSortKind(Inven_InventoryUI.InvenT invenT, int sortKind)
	{
		m_InvenT = invenT;
		m_SortKind = sortKind;
	}

	public void SetSortKind(int sortKind)
	{
		m_SortKind = sortKind;
	}

	/// <summary>
	/// Active cells in the order of the last Reposition.
	/// </summary>
	public List<Transform> GetSortList()
	{
		return m_SortList;
	}

	static _BaseItem GetCellItem(Transform cell)
	{
		InvenItem_UnitUI invenItem = cell.GetComponent<InvenItem_UnitUI>();
		if (invenItem != null)
		{
			return invenItem.GetBaseItem();
		}
		StrengthItem_UnitUI strengthItem = cell.GetComponent<StrengthItem_UnitUI>();
		return (strengthItem != null) ? strengthItem.GetBaseItem() : null;
	}

	int Compare(Transform a, Transform b)
	{
		_BaseItem itemA = GetCellItem(a);
		_BaseItem itemB = GetCellItem(b);
		if (itemA == null || itemB == null)
		{
			return (itemA == null ? 1 : 0) - (itemB == null ? 1 : 0);
		}

		int result;
		if (m_SortKind == 1)
		{
			result = itemB.GetLevel().CompareTo(itemA.GetLevel());
			if (result == 0) result = itemB.GetGrade().CompareTo(itemA.GetGrade());
		}
		else
		{
			result = itemB.GetGrade().CompareTo(itemA.GetGrade());
			if (result == 0 && (m_InvenT == Inven_InventoryUI.InvenT.PARTS || m_InvenT == Inven_InventoryUI.InvenT.PET))
			{
				result = itemB.GetLevel().CompareTo(itemA.GetLevel());
			}
		}
		if (result == 0) result = itemB.GetQuality().CompareTo(itemA.GetQuality());
		if (result == 0) result = itemA.GetId().CompareTo(itemB.GetId());
		if (result == 0) result = itemA.GetUid().CompareTo(itemB.GetUid());
		return result;
	}

	public override void Reposition()
	{
		m_SortList.Clear();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				m_SortList.Add(child);
			}
		}

		// A stable sort keeps cells that compare equal in child order.
		List<Transform> sorted = new List<Transform>(m_SortList);
		for (int i = 1; i < sorted.Count; ++i)
		{
			Transform cur = sorted[i];
			int j = i - 1;
			while (j >= 0 && Compare(sorted[j], cur) > 0)
			{
				sorted[j + 1] = sorted[j];
				--j;
			}
			sorted[j + 1] = cur;
		}
		m_SortList = sorted;

		int column = 0;
		int row = 0;
		for (int i = 0; i < m_SortList.Count; ++i)
		{
			Transform child = m_SortList[i];
			child.localPosition = new Vector3(cellWidth * column, -cellHeight * row, child.localPosition.z);
			++column;
			if (maxPerLine > 0 && column >= maxPerLine)
			{
				column = 0;
				++row;
			}
		}
	}
}
