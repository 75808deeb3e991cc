/// <summary>
/// Spin kind of the roulette; also the index of its spin button.
/// </summary>
public enum RouletteState
{
	FREE = 0,
	RUBY = 1,
}
