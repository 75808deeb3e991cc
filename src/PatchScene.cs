using UnityEngine;
using System.Collections;

/// <summary>
/// Script of the scene 01_PatchScene, which LogoScene loads. It sets where the game downloads its
/// patch files (asset bundles are fetched from NetworkHelper.patchUrl + bundle name) and then moves
/// on to 02_TitleScene. The title step was reserved by LogoScene before this scene loaded and is
/// left as it is; so is the maintenance answer TitleScene reads (TitleScene.GetMaintenceInfo).
/// </summary>
public class PatchScene : MonoBehaviour
{
	void Awake()
	{
		// Started on its own, the scene goes through the init scene first, as the logo scene does.
		InitScene.CheckSystemInit(Application.loadedLevelName);
	}

	void Start()
	{
		// This client has no separate patch list: the downloads come from the CDN address.
		NetworkHelper.patchUrl = NetworkHelper.cdnUrlStr;
		StartCoroutine(PatchStep());
	}

	IEnumerator PatchStep()
	{
		// One frame so the scene is up before the title loads.
		yield return null;

		// With the bundles in place, the shared panels that come from them are made (under this
		// scene's UI camera, as Init_BundleUI needs).
		UIManager.Init_BundleUI();
		// ... and the battle effects, which the battles take from the loaded sources (ObjectManager.InitBattleEff).
		ObjectManager.LoadBattleEffSources();
		// ... and the inventory slot that the item screens copy (UIManager.LoadOriginalPrefab).
		UIManager.LoadGeneralPrefabRes();

		ResetScene.LoadLevel("02_TitleScene", false);
	}
}
