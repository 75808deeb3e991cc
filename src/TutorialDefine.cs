/// <summary>
/// Tutorial popups of the lobby and the extra tutorial, with the prefab each one is loaded from.
/// </summary>
public static class TutorialDefine
{
	/// <summary>
	/// Lobby tutorial popups; each value indexes m_TutorialUISrcNames and m_TutorialUISrcPaths.
	/// </summary>
	public enum TUI
	{
		LobbyContentDesc = 0,
		LobbyToInventory,
		InventoryContentDesc,
		DungeonContentDesc,
		SingleWaitRoom,
		PartyWaitRoomDesc,
		SkillByJobDesc,
		TutorialReward,
		TutorialReward_AddDesc,
	}

	/// <summary>
	/// Prefab name of each lobby tutorial popup, by TUI.
	/// </summary>
	public static string[] m_TutorialUISrcNames =
	{
		"TutorialUI_LobbyContentDesc",
		"TutorialUI_LobbyToInventory",
		"TutorialUI_InventoryContentDesc",
		"TutorialUI_DungeonContentDesc",
		"TutorialUI_SingleWaitRoom",
		"TutorialUI_PartyWaitRoomDesc",
		"TutorialUI_SkillByJobDesc",
		"TutorialUI_TutorialReward",
		"TutorialUI_TutorialReward_AddDesc",
	};

	/// <summary>
	/// Prefab path of each lobby tutorial popup, by TUI; its length is the number of popups.
	/// </summary>
	public static string[] m_TutorialUISrcPaths =
	{
		"UIs/__Basic/__TutorialUI/TutorialUI_LobbyContentDesc",
		"UIs/__Basic/__TutorialUI/TutorialUI_LobbyToInventory",
		"UIs/__Basic/__TutorialUI/TutorialUI_InventoryContentDesc",
		"UIs/__Basic/__TutorialUI/TutorialUI_DungeonContentDesc",
		"UIs/__Basic/__TutorialUI/TutorialUI_SingleWaitRoom",
		"UIs/__Basic/__TutorialUI/TutorialUI_PartyWaitRoomDesc",
		"UIs/__Basic/__TutorialUI/TutorialUI_SkillByJobDesc",
		"UIs/__Basic/__TutorialUI/TutorialUI_TutorialReward",
		"UIs/__Basic/__TutorialUI/TutorialUI_TutorialReward_AddDesc",
	};

	/// <summary>
	/// Prefab name of each extra tutorial popup, by the ids 0 to 38 the tutorial triggers show.
	/// </summary>
	public static string[] m_ExTutorialUISrcNames =
	{
		"ExTutorialUI_00",
		"ExTutorialUI_01",
		"ExTutorialUI_02",
		"ExTutorialUI_03",
		"ExTutorialUI_04",
		"ExTutorialUI_05",
		"ExTutorialUI_06",
		"ExTutorialUI_07",
		"ExTutorialUI_08",
		"ExTutorialUI_09",
		"ExTutorialUI_10",
		"ExTutorialUI_11",
		"ExTutorialUI_12",
		"ExTutorialUI_13",
		"ExTutorialUI_14",
		"ExTutorialUI_15",
		"ExTutorialUI_16",
		"ExTutorialUI_17",
		"ExTutorialUI_18",
		"ExTutorialUI_19",
		"ExTutorialUI_20",
		"ExTutorialUI_21",
		"ExTutorialUI_22",
		"ExTutorialUI_23",
		"ExTutorialUI_24",
		"ExTutorialUI_25",
		"ExTutorialUI_26",
		"ExTutorialUI_27",
		"ExTutorialUI_28",
		"ExTutorialUI_29",
		"ExTutorialUI_30",
		"ExTutorialUI_31",
		"ExTutorialUI_32",
		"ExTutorialUI_33",
		"ExTutorialUI_34",
		"ExTutorialUI_35",
		"ExTutorialUI_36",
		"ExTutorialUI_37",
		"ExTutorialUI_38",
	};
}
