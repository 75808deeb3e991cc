using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asset bundles by file name ("Monsters.unity3d", "Zones_Etc.unity3d"...): GetBundleInfo gives a
/// bundle's name and version, getAssetBundle the bundle at a url, loaded once per url and kept.
/// Nothing is downloaded: every bundle is a placeholder at version 0, named after its file, whose
/// Load gives back the engine's prefab descriptions of that name (blank objects where there are
/// none), so scenes build without art.
/// </summary>
public static class AssetBundleManager
{
	public class BundleInfo
	{
		public string name;
		public int version;
	}

	private static Dictionary<string, BundleInfo> m_BundleInfos = new Dictionary<string, BundleInfo>();
	private static Dictionary<string, AssetBundle> m_AssetBundles = new Dictionary<string, AssetBundle>();

	public static BundleInfo GetBundleInfo( string bundleName )
	{
		BundleInfo info = null;
		if( m_BundleInfos.TryGetValue( bundleName, out info ) == false )
		{
			info = new BundleInfo();
			info.name = bundleName;
			info.version = 0;
			m_BundleInfos.Add( bundleName, info );
		}
		return info;
	}

	public static AssetBundle getAssetBundle( string url, int version )
	{
		AssetBundle bundle = null;
		if( m_AssetBundles.TryGetValue( url, out bundle ) == false || bundle == null )
		{
			bundle = new AssetBundle();
			bundle.name = url.Substring( url.LastIndexOf( '/' ) + 1 );
			m_AssetBundles[url] = bundle;
		}
		return bundle;
	}
}
