/// <summary>
/// States of Archer001 to Archer005 their controllers handle (REPEATATTACK of Archer003,
/// ROTREPEATATTACK of Archer005).
/// </summary>
public enum MonBaseState
{
	IDLE = 3,
	MOVETO = 5,
	ROTREPEATATTACK = 16,
	REPEATATTACK = 17,
}
