/// <summary>
/// State ids shared by character classes.
/// </summary>
public static class StateEnum
{
	public static class Hero
	{
		/// <summary>
		/// Base states every hero registers. They are the character states of
		/// _BaseCharacter.eState, so a hero and a monster mean the same state by the same number;
		/// _BaseHero.eState continues after them at 14.
		/// </summary>
		public enum eState
		{
			Idle = 3,
			Move = 4,
			MoveTo = 5,
			CriticalStiff = 7,
			Stiff = 8,
			Slide = 9,
			Down = 10,
			StunSlide = 11,
			Stun = 12,
			Die = 13,
		}
	}
}
