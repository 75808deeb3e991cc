/// <summary>
/// Physics layers; the town hero collides on the battle character layer (9).
/// </summary>
public enum CollisionLayer
{
	HeroMonster = 9,
}
