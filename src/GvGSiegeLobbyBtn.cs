/*
 * Hides the lobby siege button when GvG siege is turned off. Otherwise, each frame it gives every
 * icon the progress or ready sprite to match GvGSiegeManager's state.
 */
using UnityEngine;

public class GvGSiegeLobbyBtn : MonoBehaviour {
	public UISprite[]		m_SprBtnIcon;
	public string			m_ReadySprName = string.Empty;
	public string			m_ProgressSprName = string.Empty;

	void Awake()
	{
		if (!GeneralDefine.m_UseGvGSiege)
		{
			gameObject.SetActive(false);
		}
	}

	void OnDestroy()
	{
		for (int ii = 0; ii < m_SprBtnIcon.Length; ++ii)
		{
			m_SprBtnIcon[ii] = null;
		}
		m_SprBtnIcon = null;
	}

	void Update()
	{
		if (GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Progress)
		{
			// Only the first icon is checked, so the loop over all icons runs when the state
			// changes rather than every frame.
			if (m_SprBtnIcon[0].spriteName == m_ProgressSprName)
			{
				return;
			}

			for (int ii = 0; ii < m_SprBtnIcon.Length; ++ii)
			{
				m_SprBtnIcon[ii].spriteName = m_ProgressSprName;
			}
		}
		else
		{
			if (m_SprBtnIcon[0].spriteName == m_ReadySprName)
			{
				return;
			}

			for (int ii = 0; ii < m_SprBtnIcon.Length; ++ii)
			{
				m_SprBtnIcon[ii].spriteName = m_ReadySprName;
			}
		}
	}
}
