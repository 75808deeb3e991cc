/// <summary>
/// Base monster states that monster classes build on: Idle is the character Idle state and Max is
/// the first state id after the base monster states (_BaseMonster.eState.Max), where a monster's
/// own states start. Monster code passes these straight to ChangeState and uses Max in its enum
/// initializers, so they are int constants.
/// </summary>
public static class eStateDefine
{
	public const int Idle = 3;
	public const int Max = 15;
}

// Archer005 to Archer007 import this namespace; the state ids they read are those of the global
// eStateDefine above, which PosAdvent002 uses without the import.
namespace enums
{
}
