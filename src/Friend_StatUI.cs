using UnityEngine;

/// <summary>
/// Stat panel of a visited player's hero: level, life, attack and defence of the hero model that
/// wears the player's items.
/// </summary>
public class Friend_StatUI : MonoBehaviour
{
	public UILabel		m_LabelLv				= null;
	public UILabel		m_LabelLifeValue		= null;
	public UILabel		m_LabelAttackValue		= null;
	public UILabel		m_LabelDefenseValue		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelLv);
		UIHelper.ResetUILabelContent(m_LabelLifeValue);
		UIHelper.ResetUILabelContent(m_LabelAttackValue);
		UIHelper.ResetUILabelContent(m_LabelDefenseValue);
	}

	void OnDestroy()
	{
		m_LabelLv = null;
		m_LabelLifeValue = null;
		m_LabelAttackValue = null;
		m_LabelDefenseValue = null;
	}

	/// <summary>
	/// A null info leaves every label as it was. A null basehero still shows the level but clears
	/// the three stat labels.
	/// </summary>
	public void SetInfo(FriendUnitInfo info)
	{
		if (info == null)
		{
			return;
		}

		// m_SB is shared, so it is emptied first and read out with ToString before anything else
		// can reuse it.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv.{0}", info.iLv);
		UIHelper.SetContent(m_LabelLv, GeneralDefine.m_SB.ToString());

		if (info.basehero == null)
		{
			UIHelper.ResetUILabelContent(m_LabelLifeValue);
			UIHelper.ResetUILabelContent(m_LabelAttackValue);
			UIHelper.ResetUILabelContent(m_LabelDefenseValue);
			return;
		}

		// The int cast shows whole numbers; any fraction the stat carries is dropped, not rounded.
		UIHelper.SetContent(m_LabelLifeValue, ((int)info.basehero.GetStatusBase(EnumDefine.BaseStatT.MHP)).ToString());
		UIHelper.SetContent(m_LabelAttackValue, ((int)info.basehero.GetStatusBase(EnumDefine.BaseStatT.ATT)).ToString());
		UIHelper.SetContent(m_LabelDefenseValue, ((int)info.basehero.GetStatusBase(EnumDefine.BaseStatT.DEF)).ToString());
	}
}
