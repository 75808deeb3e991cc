/// <summary>
/// Effect ids passed straight to FxManager.PlayEff, so these are int constants.
/// </summary>
public static class _EFF_FILEID
{
	public const int ANIMEFF_BUFF_ICON_REMOVE = 991;
}
