/// <summary>
/// Text ids of the guild war screens. The screens pass them straight to the label and popup
/// helpers, which take int text ids, so these are int constants.
/// </summary>
public static class UITEXT_ENUM
{
	public const int SYSTEM_OK = 6201;
	public const int SYSTEM_CANCEL = 6202;
	public const int SYSTEM_VISIT = 6203;
	public const int IDN_GUILD_SIEGE = 6204;
	public const int IDN_PVP_ENTRY_DESC1 = 6205;
	public const int IDN_PVP_ENTRY_CANCEL = 6206;
	public const int PVP_ENTRY_DESC12 = 6207;
	public const int PVP_ENTRY_DESC17 = 6208;
	public const int PVP_ENTRY_DESC18 = 6209;
	public const int GUILD_BUTTON_NOMINATE = 6210;
	public const int GUILD_SIEGE_VS = 6211;
	public const int GUILD_SIEGE_DESC03 = 6212;
	public const int GUILD_SIEGE_DESC07 = 6213;
	public const int ENCHANT_RESULT_BUTTON_OK = 6214;
	public const int LAST_CONNECT = 6215;
	public const int LAST_CONNECT_DATE = 6216;
	public const int LAST_CONNECT_TIME = 6217;
}
