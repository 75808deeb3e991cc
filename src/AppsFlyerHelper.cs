/// <summary>
/// AppsFlyer install tracking. The AppsFlyer service is not available here: nothing is sent.
/// </summary>
public static class AppsFlyerHelper
{
	public static void Init()
	{
	}
}
