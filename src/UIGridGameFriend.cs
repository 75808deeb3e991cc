using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grid of the game friend list, laid out by last login or by name.
/// </summary>
public class UIGridGameFriend : UIGrid
{
	public enum eSortT
	{
		LastConnectTime,
		Name,
	}

	public eSortT sortKind = eSortT.LastConnectTime;

	public void ChangeSortKind(eSortT sortT)
	{
		sortKind = sortT;
	}

	static PlayerDataManager.GameFriendInfo GetInfo(Transform cell)
	{
		GameFriend_UnitUI unit = cell.GetComponent<GameFriend_UnitUI>();
		return (unit != null) ? unit.GetGameFriendInfo() : null;
	}

	int Compare(Transform a, Transform b)
	{
		PlayerDataManager.GameFriendInfo infoA = GetInfo(a);
		PlayerDataManager.GameFriendInfo infoB = GetInfo(b);
		if (infoA == null || infoB == null)
		{
			return (infoA == null ? 1 : 0) - (infoB == null ? 1 : 0);
		}

		if (sortKind == eSortT.Name)
		{
			return string.CompareOrdinal(infoA.m_Name, infoB.m_Name);
		}
		// Friends logged in most recently (fewest seconds since) come first.
		return infoA.m_LastConnectSec.CompareTo(infoB.m_LastConnectSec);
	}

	public override void Reposition()
	{
		List<Transform> cells = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				cells.Add(child);
			}
		}

		for (int i = 1; i < cells.Count; ++i)
		{
			Transform cur = cells[i];
			int j = i - 1;
			while (j >= 0 && Compare(cells[j], cur) > 0)
			{
				cells[j + 1] = cells[j];
				--j;
			}
			cells[j + 1] = cur;
		}

		for (int i = 0; i < cells.Count; ++i)
		{
			int column = (maxPerLine > 0) ? i % maxPerLine : i;
			int row = (maxPerLine > 0) ? i / maxPerLine : 0;
			cells[i].localPosition = new Vector3(cellWidth * column, -cellHeight * row, cells[i].localPosition.z);
		}
	}
}
