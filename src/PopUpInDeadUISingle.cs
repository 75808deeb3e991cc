using UnityEngine;

/// <summary>
/// Shown when the player's hero falls in single play: revive for rubies or give up the stage. The
/// revive request goes to the server; its reply calls RecvRebirth.
/// </summary>
public class PopUpInDeadUISingle : MonoBehaviour
{
	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelDesc			= null;
	public UILabel		m_LabelRebirthPrice	= null;
	public UILabel		m_LabelRebirthBtn	= null;
	public UILabel		m_LabelGiveUpBtn	= null;

	GameObject			m_ShopUIRoot		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelRebirthPrice);
		UIHelper.ResetUILabelContent(m_LabelRebirthBtn);
		UIHelper.ResetUILabelContent(m_LabelGiveUpBtn);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_LabelRebirthPrice = null;
		m_LabelRebirthBtn = null;
		m_LabelGiveUpBtn = null;
		m_ShopUIRoot = null;
	}

	void OnEnable()
	{
		RefreshLabel();
	}

	public void RefreshLabel()
	{
		UIHelper.SetContent(m_LabelTitle, 471, false);
		UIHelper.SetContent(m_LabelDesc, 471, true);
		UIHelper.SetContent(m_LabelRebirthBtn, 301, false);
		UIHelper.SetContent(m_LabelGiveUpBtn, 301, true);

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", GetRebirthPrice());
		UIHelper.SetContent(m_LabelRebirthPrice, GeneralDefine.m_SB.ToString());
	}

	/// <summary>
	/// A revive costs the Max of the "NRFR" global row in rubies (party play too).
	/// </summary>
	public static int GetRebirthPrice()
	{
		GlobalRefData globalRefData = FileManager.findGlobalRefFromId("NRFR");
		return (globalRefData != null) ? (int)globalRefData.Max : 0;
	}

	public void SetShopUIRoot(GameObject shopUIRoot)
	{
		m_ShopUIRoot = shopUIRoot;
	}

	public void PushRebirthBtn()
	{
		SndManager.PlaySnd(35);

		if (PlayerDataManager.GetRuby() < GetRebirthPrice())
		{
			// Not enough rubies: the in-battle shop opens instead.
			if (m_ShopUIRoot != null)
			{
				m_ShopUIRoot.SetActive(true);
			}
			return;
		}

		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		if (DebugForTestUI.IsLocalTest())
		{
			RecvRebirth(jobT);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_Revive(jobT);
		}
	}

	public void PushGiveUpBtn()
	{
		SndManager.PlaySnd(35);
		UIHelper.HideDeadUI();

		GameObject gameScene = GameObject.Find("_GameScene");
		if (gameScene != null)
		{
			gameScene.SendMessage("GiveupGame");
		}
	}

	/// <summary>
	/// The revived hero stands up again at the rebirth position and the popup closes.
	/// </summary>
	public void RecvRebirth(EnumDefine.JobT jobT)
	{
		UIHelper.HideDeadUI();

		_BaseHero hero = ObjectManager.m_MyHeroScript;
		if (hero == null || hero.GetJobT() != jobT)
		{
			SDebug.Log("Not Found MyHero : " + jobT);
			return;
		}
		SendObjMsgHelper.SendMsg_Rebirth(hero.GetName(), hero.GetName(), hero.GetDirection(), PlayHelper.GetRebirthPosition());
	}
}
