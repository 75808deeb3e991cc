using UnityEngine;

/// <summary>
/// Switches for playing without a game server. The client counts as a local test until the first
/// server reply arrives (NetworkHelper.bNetworkOnOff); screens then apply their results locally
/// instead of sending requests.
/// </summary>
public static class DebugForTestUI
{
	public static bool IsLocalTest()
	{
		return NetworkHelper.bNetworkOnOff == false;
	}

	/// <summary>
	/// In a local test monsters take the level of the stage being played, so a boss is not left at
	/// level 1; 0 keeps the level the caller was given.
	/// </summary>
	public static int GetDebugMobLv()
	{
		if (IsLocalTest() == false)
		{
			return 0;
		}

		StageData stageData = FileManager.findStageDataFromId(PlayerDataManager.GetStageID(), false);
		if (stageData == null)
		{
			return 0;
		}
		return stageData.Level;
	}
}
