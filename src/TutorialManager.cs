/*
 * Shows tutorial overlays by numeric id. It loads each prefab on first use, keeps one instance per
 * id and parents it under the UI root camera. Seen ids are kept in SPlayerPrefs under "Tutorial_"
 * plus the id, so a tutorial shown with local save does not return. Scenes call the OnEnter
 * methods, Update polls two deferred tutorials until their blocking UI closes, and
 * OnCloseTutorialUI chains follow-up steps; Init must run before any tutorial and again after
 * Clean.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TutorialManager {
	static bool m_bInit = false;

	/// <summary>
	/// Instances by id; ShowTutorialUI keeps only the latest one as current and active.
	/// </summary>
	static Dictionary<int, GameObject> m_UIs = new Dictionary<int, GameObject>();

	/// <summary>
	/// Prefab slots sized by the path table, null until LoadUISource fills them.
	/// </summary>
	static GameObject[] m_UISources;

	static GameObject m_CurUI;

	static GameObject m_DailyEventUI;
	static GameObject m_StoryModeUI;

	/// <summary>
	/// One-shot: once shown, Update stops checking this tutorial until Init resets the flag.
	/// </summary>
	static bool m_bTriggerTutorialRewardUI = false;

	/// <summary>
	/// Set by OnEnterSingleWaitRoom while that tutorial is unseen; the trigger flag marks it shown.
	/// </summary>
	static bool m_bReserveSingleWaitRoomUI = false;
	static bool m_bTriggerSingleWaitRoomUI = false;

	static public void Init() {
		if (m_bInit) {
			return;
		}

		m_UIs.Clear();
		InitUISources();

		m_CurUI = null;

		m_DailyEventUI = null;
		m_StoryModeUI = null;

		m_bTriggerTutorialRewardUI = false;

		m_bReserveSingleWaitRoomUI = false;
		m_bTriggerSingleWaitRoomUI = false;
	}

	/// <summary>
	/// m_UISources becomes null, so ShowTutorialUI needs Init before its next use.
	/// </summary>
	static public void Clean() {
		m_CurUI = null;

		m_UIs.Clear();
		m_UISources = null;
	}

	static public void SetDailyEventUI(GameObject ui) {
		m_DailyEventUI = ui;
	}

	static public void SetStoryModeUI(GameObject ui) {
		m_StoryModeUI = ui;
	}

	static private void InitUISources() {
		m_UISources = new GameObject[TutorialDefine.m_TutorialUISrcPaths.Length];

		for (int i = 0; i < m_UISources.Length; ++i) {
			m_UISources[i] = null;
		}
	}

	/// <summary>
	/// Fills an empty slot only; ids beyond the table and already loaded slots are skipped.
	/// </summary>
	static private void LoadUISource(int id) {
		if (id >= m_UISources.Length) {
			return;
		}

		if (m_UISources[id] != null) {
			return;
		}

		GameObject outTutorialUI = null;
		UIHelper.LoadPrefabUIEx(null, ref m_UISources[id], ref outTutorialUI, "UIs/__Basic/__TutorialUI/", TutorialDefine.m_TutorialUISrcNames[id], "BasicUI.unity3d", false);
	}

	/// <summary>
	/// With bLocalSave, the first call stores 1 under the key, for id 3 "Tutorial_3", and shows the
	/// tutorial; later calls read non-zero and return false. Without it the tutorial shows each
	/// time and nothing is saved. The previous current UI is hidden first, and the instance gets
	/// SetId and a reset local transform under "UI Root/Camera".
	/// </summary>
	static private bool ShowTutorialUI(int id, bool bLocalSave = true) {
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}", "Tutorial_", id.ToString());

		int nState = 0;

		if (bLocalSave) {
			if (SPlayerPrefs.HasKey(GeneralDefine.m_SB.ToString())) {
				nState = SPlayerPrefs.GetInt(GeneralDefine.m_SB.ToString());
			} else {
				SPlayerPrefs.SetInt(GeneralDefine.m_SB.ToString(), 1);
			}

			SPlayerPrefs.Save();

			if (nState != 0) {
				return false;
			}
		}

		GameObject _tutorialUI = null;

		if (!m_UIs.ContainsKey(id)) {
			if (id >= m_UISources.Length) {
				Debug.LogError("Not Found UISource: " + id);
				return false;
			}

			LoadUISource(id);

			_tutorialUI = Object.Instantiate(m_UISources[id], Vector3.zero, Quaternion.identity) as GameObject;
			m_UIs.Add(id, _tutorialUI);
		} else {
			_tutorialUI = m_UIs[id];
		}

		if (m_CurUI != null) {
			m_CurUI.SetActive(false);
		}

		m_CurUI = _tutorialUI;

		_tutorialUI.SetActive(true);
		_tutorialUI.SendMessage("SetId", id);

		// When this returns false, the instance is already active and any seen flag already saved.
		GameObject cameraObj = GameObject.Find("UI Root/Camera");
		if (cameraObj == null) {
			Debug.LogError("Not Found UIRoot/Camera");
			return false;
		}

		_tutorialUI.transform.parent = cameraObj.transform;
		_tutorialUI.transform.localPosition = Vector3.zero;
		_tutorialUI.transform.localRotation = Quaternion.identity;
		_tutorialUI.transform.localScale = Vector3.one;

		return true;
	}
	
	/// <summary>
	/// Lets the deferred tutorials wait instead of overlapping another one.
	/// </summary>
	static public bool IsShowTutorial() {
		foreach (KeyValuePair<int, GameObject> _pair in m_UIs) {
			GameObject _tutorialUI = _pair.Value;
			if (_tutorialUI.activeSelf) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Called with the frame delta; each deferred tutorial is checked until its trigger flag is
	/// set.
	/// </summary>
	static public void Update(float delta) {
		// Tutorial Reward
		if (PlayerDataManager.GetTutorialReward() == 0) {
			// The reward tutorial waits on a reward state of 0.
			if (!m_bTriggerTutorialRewardUI) {
				CheckTutorialReward(delta);
			}
		}

		// Single WaitRoom
		if (m_bReserveSingleWaitRoomUI) {
			if (!m_bTriggerSingleWaitRoomUI) {
				CheckSingleWaitRoomTutorial(delta);
			}
		}
	}

	/// <summary>
	/// Waits while the daily event UI or another tutorial is visible; shown without local save, so
	/// only the trigger flag keeps it from repeating.
	/// </summary>
	static private void CheckTutorialReward(float delta) {
		if (m_DailyEventUI != null) {
			if (m_DailyEventUI.activeSelf) {
				return;
			}
		}

		if (IsShowTutorial()) {
			return;
		}

		ShowTutorialUI((int)TutorialDefine.TUI.TutorialReward, false);

		m_bTriggerTutorialRewardUI = true;
	}

	/// <summary>
	/// Waits while the story mode UI or another tutorial is visible, then shows with local save so
	/// it is marked seen.
	/// </summary>
	static private void CheckSingleWaitRoomTutorial(float delta) {
		if (m_StoryModeUI != null) {
			if (m_StoryModeUI.activeSelf) {
				return;
			}
		}

		if (IsShowTutorial()) {
			return;
		}

		ShowTutorialUI((int)TutorialDefine.TUI.SingleWaitRoom, true);

		m_bTriggerSingleWaitRoomUI = true;
	}

	/// <summary>
	/// The reward step opens the lobby's rare parts gacha, scrolls to the active job's position and
	/// shows the extra description; closing that sends a gacha shop request for the job's weapon
	/// shop id.
	/// </summary>
	static public void OnCloseTutorialUI(int id) {
		if (id == (int)TutorialDefine.TUI.LobbyContentDesc) {
			ShowTutorialUI((int)TutorialDefine.TUI.LobbyToInventory);
		}
		else if (id == (int)TutorialDefine.TUI.DungeonContentDesc) {
			UIHelper.SetNodePickCoolTimeInStageSelectExUI();
		}
		else if (id == (int)TutorialDefine.TUI.TutorialReward) {
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if (lobbyScene == null) {
				return;
			}

			LobbyScene scriptLobbyScene = lobbyScene.GetComponent<LobbyScene>();

			scriptLobbyScene.PushGachaBtnKind("PushRarePartsBtn");

			GameObject gachaUI = scriptLobbyScene.GetGachaUI();
			if (gachaUI == null) {
				return;
			}

			GachaUI scriptGachaUI = gachaUI.GetComponent<GachaUI>();
			if (scriptGachaUI == null) {
				return;
			}

			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			scriptGachaUI.ScrollToX(EnumDefine.m_JobTutorialRewardShopViewX[(int)jobT]);

			ShowTutorialUI((int)TutorialDefine.TUI.TutorialReward_AddDesc, false);
		}
		else if (id == (int)TutorialDefine.TUI.TutorialReward_AddDesc) {
			SDebug.Log("Tutorial Reward Get");

			EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
			HttpSendHelper.Instance.SendMsg_Shop(EnumDefine.ShopT.Gacha, EnumDefine.m_JobWpShopIds[(int)jobT], jobT, 0, true);
		}
	}

	static public void OnEnterLobby() {
		ShowTutorialUI((int)TutorialDefine.TUI.LobbyContentDesc);
	}

	static public void OnEnterInventory() {
		ShowTutorialUI((int)TutorialDefine.TUI.InventoryContentDesc);
	}

	static public void OnEnterSkillUpgrade() {
		ShowTutorialUI((int)TutorialDefine.TUI.SkillByJobDesc);
	}

	static public void OnEnterDungeon() {
		ShowTutorialUI((int)TutorialDefine.TUI.DungeonContentDesc);
	}

	/// <summary>
	/// Only reads the seen flag and reserves the tutorial; the key is written later, when Update
	/// actually shows it.
	/// </summary>
	static public void OnEnterSingleWaitRoom() {
		int id = (int)TutorialDefine.TUI.SingleWaitRoom;

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}", "Tutorial_", id.ToString());

		int nState = 0;

		if (SPlayerPrefs.HasKey(GeneralDefine.m_SB.ToString())) {
			nState = SPlayerPrefs.GetInt(GeneralDefine.m_SB.ToString());
		}

		if (nState == 0) {
			m_bReserveSingleWaitRoomUI = true;
			m_bTriggerSingleWaitRoomUI = false;
		}
	}

	static public void OnEnterPartyRoom() {
		ShowTutorialUI((int)TutorialDefine.TUI.PartyWaitRoomDesc);
	}
}
