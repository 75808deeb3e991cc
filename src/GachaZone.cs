using UnityEngine;

/// <summary>
/// The lobby stage a gacha draw is played in. EtcStageManager enables it and hands it the result
/// popup; the zone's gacha trigger plays the reveal and then shows the popup.
/// </summary>
public class GachaZone : BaseZone
{
	public void DoAction(GameObject popUpResultUI)
	{
		GachaTrig_001 itemTrig = GetComponentInChildren<GachaTrig_001>();
		if (itemTrig != null)
		{
			itemTrig.StartGacha(popUpResultUI);
			return;
		}

		GachaTrig_002 petTrig = GetComponentInChildren<GachaTrig_002>();
		if (petTrig != null)
		{
			petTrig.StartGacha(popUpResultUI);
			return;
		}

		// A zone without a reveal shows the result at once.
		if (popUpResultUI != null)
		{
			popUpResultUI.SetActive(true);
		}
	}
}
