/*
 * Drives one row of the siege additional buff list. The row either buys a buff the guild does not
 * own, or assigns an owned buff to a squad and removes it. SetInfo loads buff data with id
 * gridIdx+1 and puts the first button in buy or equip mode. If some squad already holds the buff,
 * SetInfo disables the first button and enables the second. Both button handlers check guild siege
 * authority first. They then send a server request, or under local UI tests change the guild info
 * directly and have the parent run RefreshUnits.
 */
using UnityEngine;

// 종족전 추가버프 구매/선택 UI 리스트 1줄 - 버프선택 또는 구매
public class GvGSiegeBuyAdditionalBuffUnitUI : MonoBehaviour 
{
	public UISprite m_SprBuffIcon;
	public UILabel m_LabelBuffName;
	public UILabel m_LabelBuffDesc;
	public UILabel m_LabelEquipBtn;
	public UILabel m_LabelUnEquipBtn;
	public UIButton m_BtnEquip;
	public UIButton m_BtnUnEquip;

	GameObject		m_Parent;
	/// <summary>
	/// Guild info fetched in SetInfo. Local test mode writes owned buffs and squad selections
	/// straight into it.
	/// </summary>
	GvGSiegeManager.SiegeGuildInfo m_GuildInfo;
	GVGSiegeBuffData m_BuffData;
	bool m_IsMyGuild = true;

	int m_SquadIdx = -1;
	int m_GridIdx = -1;	// 1번째 2번째 3번째 옵션인지

	bool m_bBuyOrEquip = true;	// 버프 구매 : True, 버프 선택(장착 or 장착해제) : False

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelBuffName);
		UIHelper.ResetUILabelContent(m_LabelEquipBtn);
		UIHelper.ResetUILabelContent(m_LabelUnEquipBtn);
	}

	// Use this for initialization
	void Start () 
	{
		UIHelper.SetLabelContent(m_LabelUnEquipBtn, 5612, true);
	}

	public void SetInfo(GameObject parent, bool isMyGuild, int squadNum, int gridIdx)
	{
		m_Parent = parent;
		m_GuildInfo = GvGSiegeManager.GetSiegeGuildInfo(isMyGuild);
		m_GridIdx = gridIdx;
		m_SquadIdx = squadNum;

		// If findGVGSiegeBuffData finds no record, m_BuffData is null and the lines below throw.
		m_BuffData = FileManager.findGVGSiegeBuffData(m_GridIdx+1);

		// 서버에서는 1부터, 클라리언트는 0부터.
		m_SprBuffIcon.spriteName = PlayHelper.GetBuffSprName((EnumDefine.BuffT)m_BuffData.BuffId);
		m_LabelBuffName.text = m_BuffData.Name;
		GeneralDefine.m_SB.Length = 0;
		// The buff's Desc is a format string that takes buff time, param 1 and param 2 as {0}, {1}
		// and {2}.
		GeneralDefine.m_SB.AppendFormat(m_BuffData.Desc, m_BuffData.GetBuffTime(), m_BuffData.GetParam1(), m_BuffData.GetParam2());
		m_LabelBuffDesc.text = GeneralDefine.m_SB.ToString();




		// 보유중인지에 따라 "구매", "장착"으로 나뉜다.
		if(m_GuildInfo.IsOwnedBuff(m_GridIdx+1) )
		{	// 아아템 보유중,  장착

			// 장착가능상태
			UIHelper.SetLabelContent(m_LabelEquipBtn, 5612, false);
			// Owned: the first button equips and the second (unequip) stays disabled, unless the
			// loop below finds a squad already holding this buff.
			m_bBuyOrEquip = false;
			m_BtnEquip.ResetDefaultColor();
			m_BtnEquip.isEnabled = true;
			m_LabelEquipBtn.color = m_BtnEquip.defaultColor;
			m_BtnUnEquip.SetState(UIButtonColor.State.Disabled, true);
			m_BtnUnEquip.isEnabled = false;
			m_LabelUnEquipBtn.color = m_BtnUnEquip.disabledColor;

			// 현재 장착중인 버프가 어느 부대에 있는지 표시
			for(int i = 0; i < 3; ++i)
			{
				// Checks all three squads. The first squad whose additional buff has this buff's
				// Index switches the row to unequip mode and returns.
				if(m_GuildInfo.GetSquadInfo(i).GetAdditionalBuff() == null ) continue;

				if(m_GuildInfo.GetSquadInfo(i).GetAdditionalBuff().Index == m_BuffData.Index)
				{
					// 장착해제가능상태
					UIHelper.SetContentArgs(m_LabelEquipBtn, 5562, true, i+1);

					m_BtnEquip.SetState(UIButtonColor.State.Disabled, true);
					m_BtnEquip.isEnabled = false;
					m_LabelEquipBtn.color = m_BtnUnEquip.defaultColor;
					m_BtnUnEquip.ResetDefaultColor();
					m_BtnUnEquip.isEnabled = true;
					m_LabelUnEquipBtn.color = m_BtnEquip.defaultColor;
					return ;
				}
			}
		}
		else
		{   // 구매
			// Not owned: the first button shows the price and buys, and unequip stays disabled.
			UIHelper.SetContentArgs(m_LabelEquipBtn, 5614, true, m_BuffData.Price);
			m_bBuyOrEquip = true;
			m_BtnEquip.ResetDefaultColor();
			m_BtnEquip.isEnabled = true;
			m_LabelEquipBtn.color = m_BtnEquip.defaultColor;
			m_BtnUnEquip.SetState(UIButtonColor.State.Disabled, true);
			m_BtnUnEquip.isEnabled = false;
			m_LabelUnEquipBtn.color = m_BtnUnEquip.disabledColor;


		}
	}

	void OnDestroy()
	{
		m_SprBuffIcon = null;
		m_LabelBuffName = null;
		m_LabelBuffDesc = null;
		m_LabelEquipBtn = null;
		m_LabelUnEquipBtn = null;
		m_BtnEquip = null;
		m_BtnUnEquip = null;
		m_GuildInfo = null;
		m_BuffData = null;
	}

	public void PushBtnFirst()
	{
		// Without siege management authority the user gets a notice and no request is sent.
		if( GuildManager.AuthorityCheck(EnumDefine.GuildAuthorityT.SIEGE_MNAGEMENT ) == false )
		{
			UIHelper.PopupUI_SmallOk(5615, null);
			return ;
		}

		// 보유중인지에 따라 "구매", "장착"으로 나뉜다.
		if(m_bBuyOrEquip)
		{	// 보유하지 않은 것을 구매함
			// The client checks the price against the cached honor points. For example, 1,200
			// points against a price of 1,500 shows both numbers with group separators and stops.
			if( m_GuildInfo.m_SiegeHonerPt < m_BuffData.Price )
			{	// 구매 불가 - 돈이 부족함
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0:n0}", m_GuildInfo.m_SiegeHonerPt);
				string tmpBoxObstacle = GeneralDefine.m_SB.ToString();
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0:n0}", m_BuffData.Price);
				string tmp = GeneralDefine.m_SB.ToString();
				// "명예 포인트가 부족하여 구매할 수 없습니다.\n%s / %s\n명예 포인트를 확인해 주세요."
				UIHelper.PopupUI_SmallOk(5617, null, tmpBoxObstacle, tmp);

				return ;
			}
	
			// Local test: marks the buff as owned and has the parent rebuild every row, which
			// switches this row to equip mode.
			if(DebugForTestUI.IsLocalTest())
			{
				m_GuildInfo.AddOwnedBuff(m_BuffData.Index);
				m_Parent.SendMessage("RefreshUnits");
			}
			else
			{
				// The squad index is sent along with the purchase.
				HttpSendHelper.Instance.SendMsg_GvGSiegeBuyBuff(m_GuildInfo.m_GuildId, m_BuffData.Index, m_SquadIdx );
			}
			return ;
		}
		else
		{	// 선택함
			if(DebugForTestUI.IsLocalTest())
			{
				// The buff goes to the squad this list was opened for (m_SquadIdx), not to the
				// row's grid index.
				m_GuildInfo.GetSquadInfo(m_SquadIdx).SetAdditionalIdx(m_BuffData.Index);
				m_Parent.SendMessage("RefreshUnits");
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_GvGSiegeSelectBuffReq(m_GuildInfo.m_GuildId, m_SquadIdx, m_BuffData.Index);
			}
			return ;
		}

	}

	public void PushBtnSecond()
	{
		if( GuildManager.AuthorityCheck(EnumDefine.GuildAuthorityT.SIEGE_MNAGEMENT ) == false )
		{
			UIHelper.PopupUI_SmallOk(5615, null);
			return ;
		}

		// The local test clears m_SquadIdx's selection by setting 0. The server path instead
		// searches the three squads for the one holding this buff and sends that squad's index. If
		// no squad holds it, nothing is sent.
		if(DebugForTestUI.IsLocalTest())
		{	// 선택해제
			m_GuildInfo.GetSquadInfo(m_SquadIdx).SetAdditionalIdx(0);
			m_Parent.SendMessage("RefreshUnits");
		}
		else
		{	// 장착중인 부대를 찾아 장착해제
			for(int i = 0; i < 3; ++i)
			{
				if(m_GuildInfo.GetSquadInfo(i).GetAdditionalBuff() == null ) continue;

				if(m_GuildInfo.GetSquadInfo(i).GetAdditionalBuff().Index == m_BuffData.Index)
				{
					HttpSendHelper.Instance.SendMsg_GvGSiegeDisbandBuffReq(m_GuildInfo.m_GuildId, i, m_BuffData.Index);
					return ;
				}
			}
		}
	}
}
