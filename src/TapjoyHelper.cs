/// <summary>
/// Tapjoy: ad placements, user cohorts and tracked events. The Tapjoy service is not available
/// here: no placement is shown and nothing is sent. Only the reserved placement (one to show on the
/// next result screen) is kept, so ResultUI reads back what was reserved.
/// </summary>
public static class TapjoyHelper
{
	public enum UseRubyEtcT
	{
		Min = 0,

		Etc_BattleShop_01,
		Etc_BattleShop_02,
		Etc_BattleShop_03,
		Etc_LiftRune,
		Etc_PartsSkillUpgrade,
		Etc_PartyRebirth,
		Etc_SelfRebirth,
		Etc_SinglePvP_Attend,
		Etc_SkillUpgrade,
		Etc_SocketOpen,
		Etc_TeamPvP_Attend,
		Etc_UseRoulette,

		// Shop_Package + the package's shop number names each package.
		Shop_Package,
	}

	public enum StageClearT
	{
		Min = 0,

		TUTORIAL_END,
	}

	public enum CohortT
	{
		GUILD,
	}

	private static string m_ReservePlacement = string.Empty;

	public static void Init()
	{
		m_ReservePlacement = string.Empty;
	}

	public static void CreatePlacement( string placementName )
	{
	}

	public static string GetReservePlacement()
	{
		return m_ReservePlacement;
	}

	public static void SetReservePlacement( string placementName )
	{
		m_ReservePlacement = placementName ?? string.Empty;
	}

	public static void SetUserID( string userID )
	{
	}

	public static void SetUserLevel( int level )
	{
	}

	public static void SetUserCohortStageClear( StageClearT stageClearT )
	{
	}

	public static void SetUserCohortVariable( CohortT cohortT, string value )
	{
	}

	public static void SetStageCelarCohort( StageData stageData, PlayerDataManager.StageClearInfo stageClearInfo )
	{
	}

	public static void SetAcumPaymentCohort()
	{
	}

	public static void CheckStageClearInLogin()
	{
	}

	public static void TrackEvent_Qualavio( string eventName )
	{
	}

	public static void TrackEvent_UseRubyInEtc( UseRubyEtcT useRubyEtcT, int ruby )
	{
	}

	public static void TrackEvent_UseRubyInShopItem( int shopID )
	{
	}

	public static void TrackPurchase( string productID, float price, string currencyCode )
	{
	}

	public static void TrackEvent_Payment( bool firstPay, float price, string productID, int remainRuby = 0 )
	{
	}

	public static void TrackEvent_PlayStyleContents( EnumDefine.GameModeT gameModeT, int stageID, bool first )
	{
	}

	public static void TrackEvent_PlayStyleMultiplay( EnumDefine.GameModeT gameModeT, int stageID, bool first )
	{
	}

	public static void TrackEvent_PlayStyleSingleplay( EnumDefine.GameModeT gameModeT, int stageID )
	{
	}

	public static void TrackEvent_ChapterClear( StageData stageData, PlayerDataManager.StageClearInfo stageClearInfo )
	{
	}
}
