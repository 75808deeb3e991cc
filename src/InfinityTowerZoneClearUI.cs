/*
 * Clears the zone-clear label on Awake, then fills it from text ID 321 in Start.
 */
using UnityEngine;

public class InfinityTowerZoneClearUI : MonoBehaviour
{
	public UILabel m_LabelZoneClear;

	private void Awake()
	{
		UIHelper.ResetUILabelContent(this.m_LabelZoneClear);
	}

	private void OnDestroy()
	{
		this.m_LabelZoneClear = null;
	}

	private void Start()
	{
		UIHelper.SetContent(this.m_LabelZoneClear, 321, false);
	}

	private void Update()
	{
	}
}
