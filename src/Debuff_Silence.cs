/*
 * Debuff with the Eternal life cycle. For an awake hero, it picks one random skill from the UI
 * skill buttons and stores it in m_IntValue, and if the owner is the local hero, it greys that
 * button. OnDestroy restores the button colour. OnUpdate removes the debuff once the attacker set
 * through SetAttacker has its stat at zero or below.
 */
using UnityEngine;
using System.Collections.Generic;

public class Debuff_Silence : BaseDebuff
{
	protected _BaseCharacter m_Attacker;
	protected List<EnumDefine.SkillID> m_SkillIds = new List<EnumDefine.SkillID>();

	public Debuff_Silence()
	{
	}

	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		// Eternal replaces Timer here, so this class ends the debuff itself only through the
		// attacker check in OnUpdate.
		m_LifeCycleType = EnumDefine.DebuffLifeCycleType.Eternal;

		// Stays -1 when the owner is not an awake hero or no button holds a skill.
		m_IntValue = -1;
		// The list is a field, so it is cleared to avoid carrying entries from an earlier OnInit
		// on the same instance.
		m_SkillIds.Clear();

		if(m_Owner.GetObjType() == EnumDefine.ObjType.HERO)
		{
			if(m_Owner.GetCtrl().IsAwake() == true)
			{
				for(int i = 0; i < UIManager.m_SkillBtnScript.Length; i++)
				{
					EnumDefine.SkillID enumID = UIManager.m_SkillBtnScript[i].GetEnumID();
					if(enumID == EnumDefine.SkillID.None)
						continue;

					m_SkillIds.Add(enumID);
				}

				if(m_SkillIds.Count > 0)
				{
					// The int overload of Random.Range excludes the upper bound, so the index is
					// from 0 to Count-1.
					int random = Random.Range(0, m_SkillIds.Count);
					m_IntValue = (int)m_SkillIds[random];

					// Only the local player's hero changes the buttons. Other heroes still store
					// the chosen id.
					if(m_Owner.GetUid() == ObjectManager.m_MyHeroScript.GetUid())
					{
						for(int i = 0; i < UIManager.m_SkillBtnScript.Length; i++)
						{
							if(m_IntValue == (int)UIManager.m_SkillBtnScript[i].GetEnumID())
							{
								SndManager.PlaySnd(162);
								// Half-grey tint on the first matching button. OnDestroy sets it
								// back to white.
								UIManager.m_SkillBtnScript[i].m_Sprite.color = new Color(0.5f, 0.5f, 0.5f);
								break;
							}
						}
					}
				}
			}
		}
	}

	public override void OnDestroy(bool bOverWrite)
	{
		base.OnDestroy(bOverWrite);

		// Same local-hero test as OnInit. It resets the first button whose id equals m_IntValue.
		if(m_Owner.GetUid() == ObjectManager.m_MyHeroScript.GetUid())
		{
			for(int i = 0; i < UIManager.m_SkillBtnScript.Length; i++)
			{
				if(m_IntValue == (int)UIManager.m_SkillBtnScript[i].GetEnumID())
				{
					SndManager.PlaySnd(SndManager.m_DefBuffRemoveSnd);
					UIManager.m_SkillBtnScript[i].m_Sprite.color = new Color(1.0f, 1.0f, 1.0f);
					break;
				}
			}
		}
	}

	public void SetAttacker(string attackerName)
	{
		// Finds the attacker by object name. If no object is found, m_Attacker keeps its earlier
		// value.
		GameObject attackerGameObject = ObjectManager.FindObject(attackerName);
		if(attackerGameObject != null)
		{
			m_Attacker = attackerGameObject.GetComponent<_BaseCharacter>();
		}
	}

	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);

		if(m_Attacker != null)
		{
			float attackerStatusHP = m_Attacker.GetStatusBase(EnumDefine.BaseStatT.Min);
			if(attackerStatusHP <= 0.0f)
			{
				m_Owner.RemoveDebuff(EnumDefine.DebuffT.SLC);
				return;
			}
		}
	}
}
