/// <summary>
/// PartyTrack: install and in-game event tracking (tutorial, level up, stage and world clears,
/// first payment) and payments. The PartyTrack service is not available here: nothing is sent.
/// </summary>
public static class PartyTrackHelper
{
	public enum EventT
	{
		STARTTUTORIAL,
		ENDTUTORIAL,
		FIRSTCHARACTERMAKE,
		LEVELUP,
		CLEAR1_5,
		CLEARWORLD1,
		CLEARWORLD2,
		CLEARWORLD3,
		CLEARWORLD4,
		CLEARWORLD5,
		FIRSTPAYMENT,
	}

	public static void Init()
	{
	}

	public static void SendEvent( EventT eventT )
	{
	}

	public static void SendPayment( string productID, float price )
	{
	}
}
