using UnityEngine;

/// <summary>
/// Shown when the player's hero falls in party play: revive for rubies or wait for a party member.
/// The revive goes to the room server, which revives the hero in every member's game; the reply
/// brings the new ruby balance to RecvRebirth.
/// </summary>
public class PopUpInDeadUIParty : MonoBehaviour
{
	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelDesc			= null;
	public UILabel		m_LabelRebirthPrice	= null;
	public UILabel		m_LabelRebirthBtn	= null;
	public UILabel		m_LabelMyRuby		= null;

	GameObject			m_ShopUIRoot		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelRebirthPrice);
		UIHelper.ResetUILabelContent(m_LabelRebirthBtn);
		UIHelper.ResetUILabelContent(m_LabelMyRuby);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_LabelRebirthPrice = null;
		m_LabelRebirthBtn = null;
		m_LabelMyRuby = null;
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

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PopUpInDeadUISingle.GetRebirthPrice());
		UIHelper.SetContent(m_LabelRebirthPrice, GeneralDefine.m_SB.ToString());

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", PlayerDataManager.GetRuby());
		UIHelper.SetContent(m_LabelMyRuby, GeneralDefine.m_SB.ToString());
	}

	public void SetShopUIRoot(GameObject shopUIRoot)
	{
		m_ShopUIRoot = shopUIRoot;
	}

	public void PushRebirthBtn()
	{
		SndManager.PlaySnd(35);

		if (PlayerDataManager.GetRuby() < PopUpInDeadUISingle.GetRebirthPrice())
		{
			if (m_ShopUIRoot != null)
			{
				m_ShopUIRoot.SetActive(true);
			}
			return;
		}

		TcpSendHelper.Instance.sendMsg_Revive(PlayerDataManager.GetNickName());
	}

	/// <summary>
	/// The revive was paid: the new ruby balance is shown and the popup closes.
	/// </summary>
	public void RecvRebirth(int ruby)
	{
		PlayerDataManager.SetRuby(ruby);
		RefreshLabel();
		UIHelper.HideDeadUI();
	}
}
