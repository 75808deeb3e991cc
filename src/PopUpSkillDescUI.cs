using UnityEngine;

/// <summary>
/// Description popup of a buff or debuff icon held down, and of the siege squads' formation and
/// additional buff. It sits at the given offset from the pressed icon with the given scale.
/// </summary>
public class PopUpSkillDescUI : MonoBehaviour
{
	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelDesc			= null;
	public GameObject	m_BuffBGObj			= null;
	public GameObject	m_DebuffBGObj		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_BuffBGObj = null;
		m_DebuffBGObj = null;
	}

	void Place(GameObject target, Vector3 posUI, Vector3 scale)
	{
		// The popup is reparented under the pressed icon, so posUI and scale are local to that
		// icon. It stays parented there after it is hidden.
		transform.parent = target.transform;
		transform.localPosition = posUI;
		transform.localScale = scale;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Exactly one background is shown. The siege formation and additional buff always use the buff
	/// background.
	/// </summary>
	void SetBG(bool bBuff)
	{
		if (m_BuffBGObj != null)
		{
			m_BuffBGObj.SetActive(bBuff);
		}
		if (m_DebuffBGObj != null)
		{
			m_DebuffBGObj.SetActive(bBuff == false);
		}
	}

	/// <summary>
	/// A buff or debuff of the boss: its name, and the description of its text row.
	/// </summary>
	public void ShowDesc(bool bShow, BossInfoUI.BuffDebuff buffDebuff, GameObject target, Vector3 posUI, Vector3 scale)
	{
		if (bShow == false || buffDebuff == null || target == null)
		{
			gameObject.SetActive(false);
			return;
		}

		SetBG(buffDebuff.m_bBuff);
		UIHelper.SetContent(m_LabelTitle, buffDebuff.m_strBuffName);
		// The buff or debuff ID doubles as a text ID. A missing text row leaves the description
		// empty but still shows the popup.
		TextData textData = FileManager.findTextDataFromId(buffDebuff.m_iBuffDebuffID);
		UIHelper.SetContent(m_LabelDesc, textData != null ? textData.desc : string.Empty);
		Place(target, posUI, scale);
	}

	static GvGSiegeManager.SquadInfo GetSquad(bool bMyGuild, int squadNum)
	{
		GvGSiegeManager.SiegeGuildInfo guildInfo = GvGSiegeManager.GetSiegeGuildInfo(bMyGuild);
		// With no guild info the squad is null, and the caller then hides the popup.
		return (guildInfo != null) ? guildInfo.GetSquadInfo(squadNum) : null;
	}

	public void ShowDesc_SiegeForm(bool bShow, bool bMyGuild, int squadNum, GameObject target, Vector3 posUI, Vector3 scale)
	{
		// The squad is looked up before bShow is checked, so hiding also queries the siege
		// manager. A missing squad or missing data hides the popup.
		GvGSiegeManager.SquadInfo squad = GetSquad(bMyGuild, squadNum);
		GVGSiegeFormationData formData = (squad != null) ? squad.GetFormationData() : null;
		if (bShow == false || formData == null || target == null)
		{
			gameObject.SetActive(false);
			return;
		}

		SetBG(true);
		UIHelper.SetContent(m_LabelTitle, formData.Name);
		UIHelper.SetContent(m_LabelDesc, formData.Desc);
		Place(target, posUI, scale);
	}

	public void ShowDesc_SiegeAdditionalBuff(bool bShow, bool bMyGuild, int squadNum, GameObject target, Vector3 posUI, Vector3 scale)
	{
		GvGSiegeManager.SquadInfo squad = GetSquad(bMyGuild, squadNum);
		GVGSiegeBuffData buffData = (squad != null) ? squad.GetAdditionalBuff() : null;
		if (bShow == false || buffData == null || target == null)
		{
			gameObject.SetActive(false);
			return;
		}

		SetBG(true);
		UIHelper.SetContent(m_LabelTitle, buffData.Name);
		UIHelper.SetContent(m_LabelDesc, buffData.Desc);
		Place(target, posUI, scale);
	}
}
