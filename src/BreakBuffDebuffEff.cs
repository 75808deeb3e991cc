/*
 * Shows a buff or debuff icon; Init blanks the sprite so a reused instance shows nothing until
 * SetBuffType or SetDebuffType picks an icon.
 */
using UnityEngine;

public class BreakBuffDebuffEff : BaseEff
{
	public UISprite m_SprBuffDebuff;

	public override void Init(int uid)
	{
		base.Init (uid);

		m_SprBuffDebuff.spriteName = string.Empty;
	}

	public void SetBuffType(EnumDefine.BuffT buffT)
	{
		m_SprBuffDebuff.spriteName = PlayHelper.GetBuffSprName(buffT);
	}

	public void SetDebuffType(EnumDefine.DebuffT debuffT)
	{
		m_SprBuffDebuff.spriteName = PlayHelper.GetDebuffSprName(debuffT);
	}
}
