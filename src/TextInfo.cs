/// <summary>
/// Text ids of the party list and matching screens; the UIMANAGE ones are named after their ids.
/// The screens pass them straight to the label and popup helpers, which take int text ids, so
/// these are int constants.
/// </summary>
public static class TextInfo
{
	public const int UIMANAGE_1103 = 1103;
	public const int UIMANAGE_1477 = 1477;
	public const int UIMANAGE_1643 = 1643;
	public const int UIMANAGE_9601 = 9601;
	public const int UIMANAGE_9621 = 9621;
	public const int UIMANAGE_9708 = 9708;
	public const int UIMANAGE_9709 = 9709;
	public const int UIMANAGE_9719 = 9719;
	public const int MATCH_CANCEL = 6701;
	public const int TEAM_PVP_WAIT_MATCH = 6702;
}
