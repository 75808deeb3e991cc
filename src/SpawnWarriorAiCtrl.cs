/*
 * A spawned warrior uses its m_SkillInfo entries in place of skill buttons, firing the first skill
 * that passes the cooldown, MP, state and warrior range checks. Cooldowns are counted down after
 * each state dispatch.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnWarriorAiCtrl : WarriorAiCtrl
{
	public SpawnWarriorAiCtrl()
	{
	}

	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
	}

	protected override bool TrigSkills(float delta)
	{
		foreach (KeyValuePair<EnumDefine.SkillID,AiActiveSkillInfo> pair in m_SkillInfo) {
			EnumDefine.SkillID skillId = pair.Key;

			if (IsPossibleSkillTrigger(skillId) &&
				IsPossibleSkill(skillId)) {
				TryActiveSkill(skillId);
				return true;
			}
		}
		return false;
	}
	protected override void UpdateCtrl(float delta)
	{
		base.UpdateCtrl(delta);
		UpdateCoolTime(delta);
	}
}
