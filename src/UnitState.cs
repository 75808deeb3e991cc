/// <summary>
/// States of Warrior003 to Warrior006 their controllers handle (RushAttack of Warrior003,
/// WhirlWindAttack of Warrior005).
/// </summary>
public enum UnitState
{
	Idle = 3,
	MoveTo = 5,
	RushAttack = 17,
	WhirlWindAttack = 18,
}
