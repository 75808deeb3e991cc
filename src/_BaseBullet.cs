/*
 * Runs a pooled projectile. Init caches particle baselines and the collider radius. Shoot enables
 * and aims the bullet, stores shooter and damage, and either launches it at once or after a drop
 * delay. The hit handlers in subclasses set m_bReserveRemove. Each UpdateObj returns a flagged
 * bullet to ObjectManager; otherwise it runs the drop countdown and the travel-distance limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class _BaseBullet : _BaseActor
{
	/// <summary>
	/// The number of hits allowed per shot; subclasses flag removal when m_CurPierceCount reaches
	/// it, so 1 ends the shot on the first hit.
	/// </summary>
	public int m_PierceCount = 1;

	public int m_HitSndId = -1;

	public int m_DropHitEffId = -1;
	public int m_DropHitSndId = -1;

	protected string m_Shooter;
	protected int m_ShooterTeamId;
	protected float m_DamageRate;

	public float m_MoveSpeed;
	public float m_Distance;
	protected float m_MoveDistance;

	protected int m_CurPierceCount;

	protected float m_DropDelay;
	protected bool m_bPlayDropHitEff;
	protected bool m_bPlayDropHitSnd;

	protected EnumDefine.DmgAttT m_ForceDmgAttType;
	protected float m_ForceDmgAddRate;
	protected float m_ForceDebuffTime;
	protected float m_AttackedEffTime;

	protected EnumDefine.AttackerType m_AttackerType;
	protected EnumDefine.AttackerEffType m_AttackerEffType;
	protected float m_AttackerEffParam1;

	public EnumDefine.AttackedEffT m_AttEffT;

	public float m_ForceScalar;

	protected ParticleSystem[] m_PSystems;
	protected float[] m_BaseStartSizes;
	protected float[] m_BaseStartSpeeds;

	protected float m_BaseRadius;
	protected SphereCollider m_SphereCol;

	public int m_CtrlId;

	protected List<GameObject> m_AttackedObjs = new List<GameObject>();

	// Chain Attack.
	public int m_ChainEffId = -1;
	public int m_ChainAttCnt = 0;
	public float m_ChainAttRange = 0;
	public int m_ChainNodeEffId = -1;

	protected List<GameObject> m_ChainAttObjs = new List<GameObject>();

	public bool m_bDropMarker;

	public override void Init(int uid)
	{
		base.Init(uid);

		m_PSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		m_SphereCol = gameObject.GetComponent<SphereCollider>();

		m_BaseStartSizes = new float[m_PSystems.Length];
		m_BaseStartSpeeds = new float[m_PSystems.Length];

		for(int i = 0; i < m_PSystems.Length; i ++)
		{
			m_BaseStartSizes[i] = m_PSystems[i].startSize;
			m_BaseStartSpeeds[i] = m_PSystems[i].startSpeed;
		}

		m_BaseRadius = m_SphereCol.radius;
	}

	public override void Enable (Vector3 pos)
	{
		base.Enable (pos);

		// Every per-shot field is reset here because bullets are pooled and reused.
		m_Shooter = string.Empty;
		m_DamageRate = 0f;
		m_MoveDistance = 0f;

		m_CurPierceCount = 0;

		m_DropDelay = 0f;
		m_bPlayDropHitEff = false;
		m_bPlayDropHitSnd = false;

		m_ForceDmgAttType = EnumDefine.DmgAttT.None;
		m_ForceDmgAddRate = 0f;
		m_ForceDebuffTime = 0f;
		m_AttackedEffTime = 0f;

		m_AttackerType = EnumDefine.AttackerType.MonSkill;
		m_AttackerEffType = EnumDefine.AttackerEffType.Min;
		m_AttackerEffParam1 = 0f;

		m_SphereCol.enabled = true;

		m_AttackedObjs.Clear();

		// Chain Attack.
		m_ChainAttObjs.Clear();

		gameObject.rigidbody.velocity = Vector3.zero;

		SetScale(1f);
	}

	public override void Disable ()
	{
		for(int i = 0; i < m_PSystems.Length; i ++)
		{
			m_PSystems[i].Clear();
		}

		base.Disable ();
	}

	public string GetShooter()
	{
		return m_Shooter;
	}

	protected bool IsAttackedObjs(GameObject enemyObj)
	{
		return m_AttackedObjs.Exists( delegate(GameObject obj) 
		                             { 
			return (obj == enemyObj);
		});
	}

	public void Shoot(int shooterTeamId, string shooter, Vector3 origin, Vector3 dir, float damageRate, float dropDealy = 0f)
	{
		// Shoot calls Enable, so SetForceDmgInfo, SetAttackedEffTime, SetAttackerType and
		// SetAttackerEffInfo must be called after Shoot, or Enable wipes their values.
		Enable(origin);

		Look(dir);

		m_ShooterTeamId = shooterTeamId;
		m_Shooter = shooter;
		m_DamageRate = damageRate;

		// A zero delay launches at once, and a positive one holds the bullet still until
		// UpdateDrop counts it down. A negative delay never launches, yet CheckDisable still runs
		// and removes the bullet after its distance time.
		if(dropDealy == 0f)
		{
			gameObject.rigidbody.velocity = GetDirection() * m_MoveSpeed;

			if(m_bDropMarker)
			{
				Vector3 dropMarkPos = gameObject.transform.position;
				dropMarkPos.y = 0f;
				
				FxManager.PlayEff(46, dropMarkPos, 0f);
			}
		}
		else
		{
			gameObject.rigidbody.velocity = Vector3.zero;
			m_DropDelay = dropDealy;
		}
	}

	public void SetForceDmgInfo(EnumDefine.DmgAttT forceDmgAttType, float forceAttTDmgUPRate, float forceDebuffTime)
	{
		m_ForceDmgAttType = forceDmgAttType;
		m_ForceDmgAddRate = forceAttTDmgUPRate;
		m_ForceDebuffTime = forceDebuffTime;
	}

	public void SetScale(float scale)
	{
		for(int i = 0; i < m_PSystems.Length; i ++)
		{
			m_PSystems[i].startSize = m_BaseStartSizes[i] * scale;
			m_PSystems[i].startSpeed = m_BaseStartSpeeds[i] * scale;
		}

		// The collider is kept at 80% of the prefab radius times scale: base 0.5 at scale 2 gives
		// 0.8, and even scale 1 gives 0.4.
		m_SphereCol.radius = m_BaseRadius * scale * 0.8f;
	}

	public void SetAttackedEffTime(float time)
	{
		m_AttackedEffTime = time;
	}

	public void SetAttackedEffType(EnumDefine.AttackedEffT attEffType)
	{
		m_AttEffT = attEffType;
	}

	public void SetAttackerType(EnumDefine.AttackerType aType)
	{
		m_AttackerType = aType;
	}

	public void SetAttackerEffInfo(EnumDefine.AttackerEffType aEffType, float param1)
	{
		m_AttackerEffType = aEffType;
		m_AttackerEffParam1 = param1;
	}

	protected override void UpdateObj(float delta)
	{
		base.UpdateObj(delta);

		// A hit flagged on an earlier step returns the bullet here; the return skips the drop and
		// distance checks.
		if(m_bReserveRemove)
		{
			ObjectManager.PayBackBullet(m_Id, gameObject);
			return;
		}

		UpdateDrop(delta);

		// Travel distance is not counted while the drop delay is running.
		if(m_DropDelay <= 0f)
		{
			CheckDisable(delta);
		}

	}

	protected void UpdateDrop(float delta)
	{
		if(m_DropDelay > 0f)
		{
			m_DropDelay -= delta;
			if(m_DropDelay <= 0f)
			{
				m_DropDelay = 0f;

				gameObject.rigidbody.velocity = GetDirection() * m_MoveSpeed;

				if(m_bDropMarker)
				{
					Vector3 dropMarkPos = gameObject.transform.position;
					dropMarkPos.y = 0f;

					FxManager.PlayEff(46, dropMarkPos, 0f);
				}
			}
		}

		// Reaching ground height (y at or below 0) plays the drop hit effect and the drop hit
		// sound once each per shot, guarded by flags that Enable resets.
		if(!m_bPlayDropHitEff && gameObject.transform.position.y <= 0f)
		{
			m_bPlayDropHitEff = true;

			if(m_DropHitEffId >= 0)
			{
				FxManager.PlayEff(m_DropHitEffId, gameObject.transform.position, 0f);
			}
		}

		if(!m_bPlayDropHitSnd && gameObject.transform.position.y <= 0f)
		{
			m_bPlayDropHitSnd = true;

			if(m_DropHitSndId >= 0)
			{
				SndManager.PlaySnd(m_DropHitSndId, gameObject);
			}
		}
	}

	protected void CheckDisable(float delta)
	{
		// Distance is estimated from time and speed, not measured: at speed 10 with m_Distance 20,
		// the bullet is removed after 2 s of flight.
		m_MoveDistance += delta * m_MoveSpeed;

		if(m_MoveDistance >= m_Distance)
		{
			m_bReserveRemove = true;
		}
	}
}
