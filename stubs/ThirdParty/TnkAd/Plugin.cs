// Stands in for the TnkAd advertising SDK's plugin: no ad is ever prepared or shown, and completed
// actions are reported nowhere. Since no ad opens, no ad callback ever comes back.
namespace TnkAd
{
	public class Plugin
	{
		static readonly Plugin s_Instance = new Plugin();

		public static Plugin Instance
		{
			get { return s_Instance; }
		}

		public void actionCompleted(string actionName)
		{
		}

		public void prepareInterstitialAd(string logicName, string handlerName)
		{
		}

		public void showInterstitialAd()
		{
		}
	}
}
