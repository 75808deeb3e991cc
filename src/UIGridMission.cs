using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grid of the mission list: missions whose reward can be taken come first, then the ones in
/// progress, then the finished ones; within each, by mission id and level.
/// </summary>
public class UIGridMission : UIGrid
{
	static int GetOrder(Mission_UnitUI unit)
	{
		if (unit.IsComplete() && unit.IsGetReward() == false) return 0;
		if (unit.IsComplete() == false) return 1;
		return 2;
	}

	int Compare(Transform a, Transform b)
	{
		Mission_UnitUI unitA = a.GetComponent<Mission_UnitUI>();
		Mission_UnitUI unitB = b.GetComponent<Mission_UnitUI>();
		if (unitA == null || unitB == null)
		{
			return (unitA == null ? 1 : 0) - (unitB == null ? 1 : 0);
		}

		int result = GetOrder(unitA).CompareTo(GetOrder(unitB));
		if (result == 0) result = unitA.GetMissionID().CompareTo(unitB.GetMissionID());
		if (result == 0) result = unitA.GetMissionLv().CompareTo(unitB.GetMissionLv());
		return result;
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
			int column = (maxPerLine > 0) ? i % maxPerLine : 0;
			int row = (maxPerLine > 0) ? i / maxPerLine : i;
			cells[i].localPosition = new Vector3(cellWidth * column, -cellHeight * row, cells[i].localPosition.z);
		}
	}
}
