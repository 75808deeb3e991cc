using UnityEngine;

/// <summary>
/// Every scene change goes through here. The shared panels of UIManager hang under the current
/// scene's UI camera; they are moved to the root first so the ones kept across scene loads are not
/// destroyed with the scene, and the back-button stack and wait window of the old scene are
/// dropped. The next scene attaches the panels to its own camera again.
/// </summary>
public static class ResetScene
{
	/// <summary>
	/// bUnloadAssets also frees the assets of the scene being left, for the heavy moves between the
	/// lobby, town and battle scenes.
	/// </summary>
	public static void LoadLevel(string levelName, bool bUnloadAssets = false)
	{
		UIManager.MoveRoot();
		UIHelper.BackInfoClear();
		UIHelper.ResetShowWaitWndCount();

		if (bUnloadAssets)
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		Application.LoadLevel(levelName);
	}
}
