/// <summary>
/// Effect ids passed straight to FxManager.PlayEff, so these are int constants.
/// </summary>
public static class _EFF_FILEID
{
	// The buff icon break effect (a BreakBuffDebuffEff) BossStatusUI plays for the same removal;
	// was 991, past the end of EffDefine.m_EffSrcPaths.
	public const int ANIMEFF_BUFF_ICON_REMOVE = 180;
}
