using UnityEngine;

/// <summary>
/// The wave jumper boss of the story cinema: besides the base monster states it has three action
/// states, each playing its clip ("Action1" to "Action3") and returning to Idle at the clip's end.
/// The cinema drives it through them (Action3 is its jump).
/// </summary>
public class MonsterWaveJumper : _BaseMonster
{
	public enum eState
	{
		Action1 = 15,
		Action2,
		Action3,
		Max,
	}

	public override void Init(int uid)
	{
		base.Init(uid);

		RegistState((int)eState.Action1, Action1_Enter, null, null);
		RegistState((int)eState.Action2, Action2_Enter, null, null);
		RegistState((int)eState.Action3, Action3_Enter, null, null);

		RegistActionEndEvt("Action1");
		RegistActionEndEvt("Action2");
		RegistActionEndEvt("Action3");
	}

	protected void RegistActionEndEvt(string aniName)
	{
		if (m_FBX.animation != null && m_FBX.animation.GetClip(aniName) != null)
		{
			RegistAniEvt(aniName, "OnSkillEnd", m_FBX.animation.GetClip(aniName).length);
		}
	}

	public void OnSkillEnd()
	{
		ChangeState((int)_BaseCharacter.eState.Idle);
	}

	public void Action1_Enter(StateParam param)
	{
		PlayAni("Action1", 0.2f, true, 1f);
	}

	public void Action2_Enter(StateParam param)
	{
		PlayAni("Action2", 0.2f, true, 1f);
	}

	public void Action3_Enter(StateParam param)
	{
		PlayAni("Action3", 0f, true, 1f);
	}
}
