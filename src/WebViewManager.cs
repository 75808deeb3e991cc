using UnityEngine;

/// <summary>
/// Embedded web pages (notices, terms), at most one per slot (0 and 1), each laid between a
/// left-top and a right-bottom corner object. There is no web view here: a page opened in a slot is
/// noted in the log and kept until its slot is closed, but not shown.
/// IsInit tells whether the manager exists yet, so closing pages never creates it.
/// </summary>
public class WebViewManager
{
	private const int SLOT_COUNT = 2;

	private static WebViewManager gInstance = null;

	private string[] m_SlotUrls = new string[SLOT_COUNT];

	public static WebViewManager Instance
	{
		get
		{
			if( gInstance == null )
			{
				gInstance = new WebViewManager();
			}
			return gInstance;
		}
	}

	public static bool IsInit()
	{
		return gInstance != null;
	}

	public void OpenWebViewEx( int slot, string url, GameObject leftTop, GameObject rightBottom )
	{
		if( slot < 0 || slot >= SLOT_COUNT )
			return;

		m_SlotUrls[slot] = url;
		SDebug.Log( "WebView " + slot + " : " + url );
	}

	public void CloseWebView( int slot )
	{
		if( slot < 0 || slot >= SLOT_COUNT )
			return;

		m_SlotUrls[slot] = null;
	}
}
