/*
 * Each time OnAction moves this trigger into SpawnMons, it spawns a wave of monsters around
 * itself, unless the stage is already clear. The attached collider sets the wave's shape: a
 * SphereCollider places m_MonCount monsters evenly on a circle, and a BoxCollider places them in
 * pairs on both sides of m_Direction. ObjectManager issues each monster, which is then set up by
 * messages for team, level, position and facing, and gets a controller from CtrlManager. OBJECT
 * grade monsters also take their attack skill timings from this trigger. The enter handler then
 * returns to Sleep, so one action yields one wave.
 */
using UnityEngine;

public class MonSpawnTrig : _BaseTrig
{
	public enum eState
	{
		Sleep,
		SpawnMons,
	};
	
	public int m_Id;
	public eState m_InitState = eState.Sleep;
	public int m_MonId;
	public int m_MonLv;

	/// <summary>
	/// Zero or more sets the team of every spawned monster; any negative value falls back to team
	/// 100.
	/// </summary>
	public int m_CustomTeamId = -1;

	public EnumDefine.MonGrade m_MonGrade;
	public int m_MonCount;
	
	protected SphereCollider m_SphereCol;
	protected BoxCollider m_BoxCol;
	
	/// <summary>
	/// Used only for OBJECT grade monsters: the repeat time goes to a rotating attack skill's
	/// m_RepeatTime or a rush skill's m_RushTime, and the cool time goes to both.
	/// </summary>
	public float m_ObjMonRepeatTime = 5.0f;
	public float m_ObjMonCoolTime = 5.0f;
	public EnumDefine.MonRotType m_ObjMonRotType;
	public float m_ObjMonRotOffset = 0.0f;
	
	public override void Init ()
	{
		base.Init ();
		
		//----------------------------
		//----------------------------
		m_SphereCol = this.gameObject.GetComponent<SphereCollider>();
		m_BoxCol = this.gameObject.GetComponent<BoxCollider>();
		// With neither collider present, the trigger logs an error and returns before any state is
		// registered or entered.
		if(m_SphereCol == null && m_BoxCol == null)
		{
			Debug.LogError("Not Set Monster Spawn Collider");
			return;
		}
		
		//----------------------------
		RegistState((int)eState.SpawnMons,
			new StateFunc.EnterFunc(SpawnMons_Enter),
			null,
			null
			);
		
		//----------------------------
		ChangeState((int)m_InitState);
	}
	
	public override void OnAction()
	{	
		// Once the stage is clear, further actions spawn nothing.
		if(PlayHelper.IsStageClear())
			return;

		ChangeState((int)eState.SpawnMons);
	}
	
	protected void SpawnMonstersInSphere()
	{
		Vector3 centerPos = this.gameObject.transform.position;
		Vector3 spawnPos = Vector3.zero;
		float angle = 0f;
		// Spreads monsters evenly around the circle: 4 monsters give steps of 90 degrees, at 0,
		// 90, 180 and 270; a count of 0 skips the loop.
		float addAngle = (360f / (float)m_MonCount);
		// Uses the radius as set on the collider, without the transform's scale.
		Vector3 dirFromCenter = m_Direction * m_SphereCol.radius;
		for ( int i = 0; i < m_MonCount; i++ )
		{
			Quaternion quat = Quaternion.AngleAxis( angle, Vector3.up );
			Vector3 spawnDir = quat * dirFromCenter;
			
			spawnPos = centerPos + spawnDir;
			
			angle += addAngle;
			
			//----------------------------
			string uid = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject monObj = ObjectManager.IssueMon(m_MonId, 
			                                           uid,
			                                           m_MonGrade);
			
			//========================================
			if(m_CustomTeamId >= 0)
			{
				monObj.SendMessage("SetTeamId", m_CustomTeamId);
			}
			else
			{
				monObj.SendMessage("SetTeamId", 100);
			}
			
			// A positive stage mob level overrides m_MonLv for every monster in the wave.
			if(BattleManager.GetStageMobLv() > 0)
				monObj.SendMessage("SetLevel", BattleManager.GetStageMobLv());
			else
				monObj.SendMessage("SetLevel", m_MonLv);

			monObj.SendMessage("Enable", spawnPos);
			
			monObj.SendMessage("Look", m_Direction);
			
			monObj.SendMessage("SetMonStatusUI");
			
			GameObject monCtrl = CtrlManager.IssueMonCtrl(monObj);
			
			// Only the super peer wakes the new controller and pushes the skill cool time to it
			// below.
			if(PlayHelper.IsSuperPeer())
			{
				monCtrl.SendMessage("SetAwake", true);
			}
			
			//========================================
			//========================================
			if(m_MonGrade == EnumDefine.MonGrade.OBJECT)
			{
				RotRepeatAttackSkill rotAtkSkill = monObj.GetComponentInChildren<RotRepeatAttackSkill>() as RotRepeatAttackSkill;
				if(rotAtkSkill != null)
				{
					rotAtkSkill.m_CoolTime = m_ObjMonCoolTime;
					rotAtkSkill.m_RepeatTime = m_ObjMonRepeatTime;
					rotAtkSkill.m_RotType = m_ObjMonRotType;
					rotAtkSkill.m_RotOffset = m_ObjMonRotOffset;
					
					if(PlayHelper.IsSuperPeer())
					{
						monCtrl.SendMessage("SetCurCoolTime", rotAtkSkill.m_CoolTime);
					}
				}
				
				RushAttackSkill rushAtkSkill = monObj.GetComponentInChildren<RushAttackSkill>() as RushAttackSkill;
				if(rushAtkSkill != null)
				{
					rushAtkSkill.m_CoolTime = m_ObjMonCoolTime;
					rushAtkSkill.m_RushTime = m_ObjMonRepeatTime;
					
					if(PlayHelper.IsSuperPeer())
					{
						monCtrl.SendMessage("SetCurCoolTime", rushAtkSkill.m_CoolTime);
					}
				}
			}
		}
	}
	
	protected void SpawnMonstersInBox()
	{
		Vector3 centerPos = this.gameObject.transform.position;
		// This works out to size.x / m_MonCount: a width of 8 with 4 monsters gives a gap of 2.
		float gap = (m_BoxCol.size.x / 2f) / (m_MonCount / 2f);
		Vector3 spawnPos = Vector3.zero;
		float angle = 0f;
		float dist = gap;
		for ( int i = 0; i < m_MonCount; i++ )
		{
			// Even indices go to -90 degrees and widen the distance from the second pair on, and
			// odd indices mirror them at +90. With gap 2, the monsters sit at 2 on one side, 2 on
			// the other, then 4 and 4.
			if(i % 2 == 0)
			{
				angle = -90f;
				
				if(i > 0)
				{
					dist += gap;
				}
			}
			else
			{
				angle = 90f;
			}
			
			Quaternion quat = Quaternion.AngleAxis(angle, Vector3.up);
			Vector3 spawnDir = quat * m_Direction;
			spawnPos = centerPos + (spawnDir * dist);
			
			//----------------------------
			string uid = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject monObj = ObjectManager.IssueMon(m_MonId, 
			                                           uid,
			                                           m_MonGrade);
			if(m_CustomTeamId >= 0)
			{
				monObj.SendMessage("SetTeamId", m_CustomTeamId);
			}
			else
			{
				monObj.SendMessage("SetTeamId", 100);
			}
			
			if(BattleManager.GetStageMobLv() > 0)
				monObj.SendMessage("SetLevel", BattleManager.GetStageMobLv());
			else
				monObj.SendMessage("SetLevel", m_MonLv);
			
			monObj.SendMessage("Enable", spawnPos);
			monObj.SendMessage("Look", m_Direction);
			monObj.SendMessage("SetMonStatusUI");
			
			GameObject monCtrl = CtrlManager.IssueMonCtrl(monObj);
			
			if(PlayHelper.IsSuperPeer())
			{
				monCtrl.SendMessage("SetAwake", true);
			}
			
			//========================================
			//========================================
			if(m_MonGrade == EnumDefine.MonGrade.OBJECT)
			{
				RotRepeatAttackSkill rotAtkSkill = monObj.GetComponentInChildren<RotRepeatAttackSkill>() as RotRepeatAttackSkill;
				if(rotAtkSkill != null)
				{
					rotAtkSkill.m_CoolTime = m_ObjMonCoolTime;
					rotAtkSkill.m_RepeatTime = m_ObjMonRepeatTime;
					rotAtkSkill.m_RotType = m_ObjMonRotType;
					rotAtkSkill.m_RotOffset = m_ObjMonRotOffset;
					
					if(PlayHelper.IsSuperPeer())
					{
						monCtrl.SendMessage("SetCurCoolTime", rotAtkSkill.m_CoolTime);
					}
				}
				
				RushAttackSkill rushAtkSkill = monObj.GetComponentInChildren<RushAttackSkill>() as RushAttackSkill;
				if(rushAtkSkill != null)
				{
					rushAtkSkill.m_CoolTime = m_ObjMonCoolTime;
					rushAtkSkill.m_RushTime = m_ObjMonRepeatTime;
					
					if(PlayHelper.IsSuperPeer())
					{
						monCtrl.SendMessage("SetCurCoolTime", rushAtkSkill.m_CoolTime);
					}
				}
			}
		}
	}

	//------------------------------------------------------------
	public void SpawnMons_Enter(StateParam param)
	{
		// Each attached collider shape spawns its own wave, so with both a sphere and a box the
		// count doubles; an m_MonId of 0 or less spawns nothing.
		if(m_SphereCol && m_MonId > 0)
		{
			SpawnMonstersInSphere();
		}
		
		if(m_BoxCol && m_MonId > 0)
		{
			SpawnMonstersInBox();
		}
		
		ChangeState((int)eState.Sleep);
	}
}
