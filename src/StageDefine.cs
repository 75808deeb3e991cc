using UnityEngine;

/// <summary>
/// Stage constants: the sound a zone door plays, by chapter (1-5), for each kind of stage.
/// Chapters outside the table use the first chapter's door.
/// </summary>
public static class StageDefine
{
	public static int[] m_DoorSndIds = { 269, 270, 271, 272, 273 };
	public static int[] m_AdventDoorSndIds = { 269, 270, 271, 272, 273 };
	public static int[] m_DailyDoorSndIds = { 270, 270, 270, 270, 270 };
	public static int[] m_PosAdventDoorSndIds = { 272, 272, 273, 273, 273 };

	public static int GetDoorSndId(int chapter)
	{
		return FindDoorSndId(m_DoorSndIds, chapter);
	}

	public static int GetDoorSndId_Advent(int chapter)
	{
		return FindDoorSndId(m_AdventDoorSndIds, chapter);
	}

	public static int GetDoorSndId_Daily(int chapter)
	{
		return FindDoorSndId(m_DailyDoorSndIds, chapter);
	}

	public static int GetDoorSndId_PosAdvent(int chapter)
	{
		return FindDoorSndId(m_PosAdventDoorSndIds, chapter);
	}

	static int FindDoorSndId(int[] sndIds, int chapter)
	{
		int idx = chapter - 1;
		if (idx < 0 || idx >= sndIds.Length)
		{
			idx = 0;
		}
		return sndIds[idx];
	}
}
