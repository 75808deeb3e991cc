/*
 * Turns bullet hits into attack messages. Each handler finds the bullet's shooter object, takes
 * its character or pet component, and sends the enemy an attacked message carrying the bullet's
 * force scalar and attack effect type plus the caller's overrides. Init must run first, because
 * every handler reads m_Bullet. The plain and pet handlers ignore hits on the shooter's own team
 * and then fire the shooter's on-hit follow-ups. The chain variants only send the message.
 */
using UnityEngine;



public class BulletCtrl : _BaseCtrl
{
	/// <summary>
	/// The bullet this controller drives, set by Init; every handler reads its shooter, force
	/// scalar and attack effect type.
	/// </summary>
	private _BaseBullet m_Bullet;
	
	public override void Init( int id, string targetName )
	{
		base.Init( id, targetName );
		
		// Cast after base.Init, since m_OwnerScript comes from the base class.
		m_Bullet = (_BaseBullet)m_OwnerScript;
	}
	
	//--------------------------
	// function
	//--------------------------
	public void OnAttackHit(_BaseCharacter enemy, float damageRate, EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, float forceAttTDmgUPRate = 0, float forceDebuffTime = 0, float attackedEffTime = 0, EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.None, EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.None, float attackerEffParam1 = 0)
	{
		// If the shooter object can't be found or has no character component, the hit is dropped
		// with no damage message.
		GameObject go = ObjectManager.FindObject( m_Bullet.GetShooter() );
		if( go == null )
			return ;
		_BaseCharacter chr = go.GetComponentInChildren<_BaseCharacter>();
		if( chr == null )
			return ;
		
		//发射者与敌人是同一个队伍，不计算伤害
		if (chr.GetTeamId() == enemy.GetTeamId())
		{
			return;
		}
		// Uses the caller's optional overrides as given, with defaults of None or 0.
		SendObjMsgHelper.SendMsg_Attacked(enemy, chr, m_Bullet.m_ForceScalar, damageRate, m_Bullet.m_AttEffT, forceDmgAttType, forceAttTDmgUPRate, forceDebuffTime, attackedEffTime, attackerType, attackerEffType, attackerEffParam1);

		EnumDefine.ObjType oType = chr.GetObjType();
		// A monster shooter whose controller is awake gets its on-hit extra skill, except in the
		// POSADVENT game mode.
		if (oType == EnumDefine.ObjType.MON && chr.GetCtrl().IsAwake())
		{
			_MonCtrl monCtrl = (_MonCtrl)chr.GetCtrl();
			if (monCtrl != null && PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.POSADVENT)
			{
				monCtrl.TrigActiveOnHitExSkill( enemy );
			}
		}
		
		// A hero's follow-up runs only when the attacker type is HeroSkill.
		if (oType == EnumDefine.ObjType.HERO && attackerType == EnumDefine.AttackerType.HeroSkill && chr.GetCtrl().IsAwake())
		{
			_HeroCtrl heroCtrl = (_HeroCtrl)chr.GetCtrl();
			if (heroCtrl != null)
			{
				heroCtrl.OnMyHeroBulletSkillHit(enemy);
			}
		}
	}
	
	/// <summary>
	/// Unlike OnAttackHit, there is no team check here, so a teammate of the shooter still receives
	/// the attacked message, and no on-hit follow-up fires.
	/// </summary>
	public void OnChainAttackHit(_BaseCharacter enemy, float damageRate, EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, float forceAttTDmgUPRate = 0, float forceDebuffTime = 0, float attackedEffTime = 0, EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.None, EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.None, float attackerEffParam1 = 0)
	{
		GameObject go = ObjectManager.FindObject( m_Bullet.GetShooter() );
		if( go == null )
			return ;
		_BaseCharacter chr = go.GetComponentInChildren<_BaseCharacter>();
		if( chr == null )
			return ;
		
		SendObjMsgHelper.SendMsg_Attacked(enemy, chr, m_Bullet.m_ForceScalar, damageRate, m_Bullet.m_AttEffT, forceDmgAttType, forceAttTDmgUPRate, forceDebuffTime, attackedEffTime, attackerType, attackerEffType, attackerEffParam1);
	}
	
	public void OnPetAttackHit(_BaseCharacter enemy, float damageRate, EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, float forceAttTDmgUPRate = 0, float forceDebuffTime = 0, float attackedEffTime = 0, EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.None, EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.None, float attackerEffParam1 = 0)
	{
		GameObject go = ObjectManager.FindObject( m_Bullet.GetShooter() );
		if( go == null )
			return ;
		// The shooter is looked up as a pet, not a character; a shooter without a pet component
		// drops the hit.
		_BasePet chr = go.GetComponentInChildren<_BasePet>();
		if( chr == null )
			return ;
		
		//发射者与敌人是同一个队伍，不计算伤害
		if (chr.GetTeamId() == enemy.GetTeamId())
		{
			return;
		}
		SendObjMsgHelper.SendMsg_Attacked(enemy, chr, m_Bullet.m_ForceScalar, damageRate, m_Bullet.m_AttEffT, forceDmgAttType, forceAttTDmgUPRate, forceDebuffTime, attackedEffTime, attackerType, attackerEffType, attackerEffParam1);

		EnumDefine.ObjType oType = chr.GetObjType();
		// An awake pet controller runs its hit triggers against the enemy.
		if (oType == EnumDefine.ObjType.PET && chr.GetCtrl().IsAwake())
		{
			_PetCtrl petCtrl = (_PetCtrl)chr.GetCtrl();
			if (petCtrl != null)
			{
				petCtrl.TrigHitLibs( enemy );
			}
		}
	}
	
	/// <summary>
	/// Pet counterpart of OnChainAttackHit: no team check and no hit triggers.
	/// </summary>
	public void OnPetChainAttackHit(_BaseCharacter enemy, float damageRate, EnumDefine.DmgAttT forceDmgAttType = EnumDefine.DmgAttT.None, float forceAttTDmgUPRate = 0, float forceDebuffTime = 0, float attackedEffTime = 0, EnumDefine.AttackerType attackerType = EnumDefine.AttackerType.None, EnumDefine.AttackerEffType attackerEffType = EnumDefine.AttackerEffType.None, float attackerEffParam1 = 0)
	{
		GameObject go = ObjectManager.FindObject( m_Bullet.GetShooter() );
		if( go == null )
			return ;
		_BasePet chr = go.GetComponentInChildren<_BasePet>();
		if( chr == null )
			return ;
		
		SendObjMsgHelper.SendMsg_Attacked(enemy, chr, m_Bullet.m_ForceScalar, damageRate, m_Bullet.m_AttEffT, forceDmgAttType, forceAttTDmgUPRate, forceDebuffTime, attackedEffTime, attackerType, attackerEffType, attackerEffParam1);
	}
}
