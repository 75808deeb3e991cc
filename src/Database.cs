/// <summary>
/// Ids of the sound table as the extra tutorial names them.
/// </summary>
public static class Database
{
	public enum GetSound
	{
		// Were 991-993, past the end of SndDefine.m_SndSrcPaths. The other lobby tutorials play 33
		// after opening a screen by its button (ExTutorialTrig_016 after PushBattleBtn) and 148
		// after PushBackBtn; the equip sound is index 310.
		BtnPopOpen = 33,
		BtnPopClose = 148,
		ItemEquip = 310,
	}
}
