/// <summary>
/// Skill indexes of Archer010: its controller sends 0 for the shot, and the monster sets the
/// rush and summon indexes itself.
/// </summary>
public enum eSkillType
{
	ShootAttack1 = 0,
	RushAttack1 = 1,
	Summon1 = 2,
}
