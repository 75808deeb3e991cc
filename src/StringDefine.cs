/// <summary>
/// Text ids of the costume preview, each named after its id. The screen passes them straight to
/// the label and popup helpers, which take int text ids, so these are int constants.
/// </summary>
public static class StringDefine
{
	public const int LABEL268 = 268;
	public const int LABEL269 = 269;
	public const int LABEL455 = 455;
	public const int LABEL564 = 564;
	public const int LABEL565 = 565;
	public const int LABEL5181 = 5181;
	public const int LABEL5238 = 5238;
	public const int LABEL5254 = 5254;
	public const int LABEL5256 = 5256;
	public const int LABEL5330 = 5330;
}
