namespace messages
{
	/// <summary>
	/// Hero states the wizard checks: the character Idle state and the item skill states of
	/// _BaseHero.eState.
	/// </summary>
	public enum eCharStateDefine
	{
		Idle = 3,
		ItemSkillBuff = 17,
		ItemSkillDebuff = 18,
		ItemSkillAttack = 19,
	}
}
