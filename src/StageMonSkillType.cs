/// <summary>
/// Attack kinds the stage archer controllers choose between.
/// </summary>
public enum StageMonSkillType
{
	NORMAL = 0,
	NORMAL2 = 1,
}
