/// <summary>
/// Item skill states of the warrior, as in _BaseHero.eState.
/// </summary>
public enum FSDefine
{
	eState_Hero_ItemSkillBuff = 17,
	eState_Hero_ItemSkillDebuff = 18,
	eState_Hero_ItemAttack = 19,
}
