/*
 * Builds the PvP arena. Init stores the scene and the screen background and clears the monster
 * tables. LoadStage picks a random BGM, maps the mode and id to a zone prefab name, and loads that
 * prefab from the Zones_PVP.unity3d bundle. It instantiates the prefab at the origin, preloads
 * monster sources, controllers and bullets, counts spawns per grade, and leaves the zone inactive.
 * EnableZone later switches the zone on, plays the chosen BGM and fades in the background. Clean
 * drops the zone references, and Init clears the monster tables.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PvPStageManager
{
	static PvPScene m_PvPScene = null;
	static GameObject m_ScreenBG = null;
	
	static GameObject m_Zone = null;
	static BaseZone m_ZoneScript = null;
	
	/// <summary>
	/// Monster id mapped to the largest count any single spawn trigger asks for; this count is
	/// passed as the preload amount.
	/// </summary>
	static Dictionary<int, int> m_MonInfo = new Dictionary<int, int>();
	/// <summary>
	/// Monster grade mapped to the total count summed over the spawn triggers reached from
	/// clear-check triggers; GetMonNum reads it.
	/// </summary>
	static Dictionary<EnumDefine.MonGrade, int> m_MonSpawnInfo = new Dictionary<EnumDefine.MonGrade, int>();
	
	// snd
	static int m_SndId = 0;
	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Local Function                       ///////////////
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static void Init( PvPScene gameScene, GameObject screenBG )
	{
		m_PvPScene = gameScene;
		m_ScreenBG = screenBG;
		
		m_MonInfo.Clear();
		m_MonSpawnInfo.Clear();
	}
	
	public static void Clean()
	{
		m_Zone = null;
		m_ZoneScript = null;
	}
	
	/// <summary>
	/// Always 0; there is a single zone.
	/// </summary>
	public static int GetCurZoneIdx()
	{
		return 0;
	}
	
	public static BaseZone GetCurZoneScript()
	{
		return m_ZoneScript;
	}
	
	public static bool LoadStage( EnumDefine.GameModeT mode, int id )
	{
		// The mob level is set before any monster source is loaded.
		BattleManager.SetStageMobLv( PlayHelper.GetPvpMonsterLevel() );
		
		// BGM Load
		int rndIdx = Random.Range( 0, SndDefine.m_PvpBgmIds.Length );
		m_SndId = SndDefine.m_PvpBgmIds[ rndIdx ];
		
		GameObject zone = null;
		string zoneName;
		
		// GVG shares the Team prefix and GVG_SIEGE shares the Private prefix; for example,
		// PVP_TEAM with id 3 gives "PF_Zone_Team_3".
		if( mode == EnumDefine.GameModeT.PVP_PRIVATE )
		{
			zoneName = "PF_Zone_Private_" + id.ToString();
		}
		else if( mode == EnumDefine.GameModeT.PVP_TEAM )
		{
			zoneName = "PF_Zone_Team_" + id.ToString();
		}
		else if( mode == EnumDefine.GameModeT.GVG ) 
		{
			zoneName = "PF_Zone_Team_" + id.ToString();
		}
		else if( mode == EnumDefine.GameModeT.GVG_SIEGE )
		{
			zoneName = "PF_Zone_Private_" + id.ToString();
		}
		else
		{
			Debug.LogError( "Invalid GameMode: PvP" );
			return false;
		}
		
		
		// With bundle info, the URL is patchUrl plus the bundle name and the prefab is loaded by
		// zone name. Without it, zone stays null and the check below fails the load.
		AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo("Zones_PVP.unity3d");
		if (bundleInfo != null)
		{
			var bundleUrl = NetworkHelper.patchUrl + bundleInfo.name;
			var assetBundle = AssetBundleManager.getAssetBundle( bundleUrl, bundleInfo.version );
			zone = assetBundle.Load(zoneName, typeof(GameObject)) as GameObject;
		}
		else
		{
			SDebug.Log("Error Get BundleInfo Error : Zones_PVP.unity3d");
		}
		
		
		if( zone == null )
		{
			Debug.LogError ( "Not Found Zone Prefab: " + zoneName );
			return false;
		}
		
		if( zone == null )
		{
			Debug.LogError ( "Not Found Zone Prefab: " + zoneName );
			return false;
		}
		
		// The clone is renamed to the bare prefab name and receives "Init" before its BaseZone is
		// fetched.
		m_Zone = Object.Instantiate( zone, Vector3.zero, Quaternion.identity ) as GameObject;
		m_Zone.name = zoneName;
		m_Zone.SendMessage( "Init" );
			
		m_ZoneScript = m_Zone.GetComponent<BaseZone>();
		
		
		// LoadMonsters must run first because it fills m_MonInfo, which the next two calls read.
		// ResearchMonSpawnInfo reads only the zone.
		LoadMonsters();
		LoadMonCtrls();
		LoadMonSubResources();
		ResearchMonSpawnInfo();
				
		// The zone stays hidden until EnableZone.
		m_Zone.SetActive( false );
		
		return true;
	}
	
	/// <summary>
	/// Adds up counts per grade. For example, two referenced triggers of the same grade asking for
	/// 5 and 3 store 8. Action triggers without a MonSpawnTrig are skipped, and spawn triggers not
	/// referenced by a clear-check trigger are not counted.
	/// </summary>
	private static void ResearchMonSpawnInfo()
	{
		MonClearCheckTrig[] checkTrigs = m_Zone.GetComponentsInChildren<MonClearCheckTrig>();
		
		for( int i = 0; i < checkTrigs.Length; ++i )
		{
			for( int j = 0; j < checkTrigs[i].m_ActionTriggers.Length; ++j )
			{
				MonSpawnTrig spawnTrig = checkTrigs[i].m_ActionTriggers[j].GetComponent<MonSpawnTrig>();
				
				if( spawnTrig == null )
					continue;
					
				if( m_MonSpawnInfo.ContainsKey( spawnTrig.m_MonGrade ) )
				{
					m_MonSpawnInfo[ spawnTrig.m_MonGrade ] += spawnTrig.m_MonCount;
				}
				else
				{
					m_MonSpawnInfo.Add( spawnTrig.m_MonGrade, spawnTrig.m_MonCount );
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the maximum count per id, not the sum: triggers asking for 3 and 5 of the same id
	/// store 5.
	/// </summary>
	private static void LoadMonsters()
	{
		m_MonInfo.Clear();
		
		MonSpawnTrig[] spawnTrigs = m_Zone.GetComponentsInChildren<MonSpawnTrig>();
		
		// Get Monster Information
		for( int i = 0; i < spawnTrigs.Length; ++i )
		{
			if( m_MonInfo.ContainsKey( spawnTrigs[i].m_MonId ) == true )
			{
				if( spawnTrigs[i].m_MonCount > m_MonInfo[ spawnTrigs[i].m_MonId ] )
					m_MonInfo[ spawnTrigs[i].m_MonId ] = spawnTrigs[i].m_MonCount;
			}
			else
			{
				m_MonInfo.Add( spawnTrigs[i].m_MonId, spawnTrigs[i].m_MonCount );
			}
		}
		
		foreach( KeyValuePair<int, int> data in m_MonInfo )
		{
			ObjectManager.LoadMonSource( data.Key, data.Value );
		}
	}
	
	private static void LoadMonCtrls()
	{
		foreach( KeyValuePair<int, int> data in m_MonInfo )
		{
			CtrlManager.LoadMonCtrlSource( data.Key, data.Value );
		}
	}
	
	/// <summary>
	/// For each loaded monster, issues a temporary instance only to inspect its skill components.
	/// It preloads 10 of each bullet used by shoot and drop skills, and loads summoned monsters'
	/// sources and controls at m_MonCountMax. The instance is then paid back. Bullet controls are
	/// loaded once, after all bullets are known.
	/// </summary>
	private static void LoadMonSubResources()
	{
		foreach( KeyValuePair<int, int> data in m_MonInfo )
		{
			if( ObjectManager.IsLoadedMonSource( data.Key ) == false )
				continue;
			
			string name = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject go = ObjectManager.IssueMon( data.Key, name, EnumDefine.MonGrade.Min );
				
			ShootBulletSkill[] shootSkills = go.GetComponentsInChildren<ShootBulletSkill>();
			for( int j = 0; j < shootSkills.Length; ++j )
			{
				if( ObjectManager.IsLoadedBulletSource( shootSkills[j].m_BulletId ) == false )
				{
					ObjectManager.LoadBulletSource( shootSkills[j].m_BulletId, 10 );
				}
			}
			
			DropBulletSkill[] dropSkills = go.GetComponentsInChildren<DropBulletSkill>();
			for( int j = 0; j < dropSkills.Length; ++j )
			{
				if( ObjectManager.IsLoadedBulletSource( dropSkills[j].m_BulletId ) == false )
				{
					ObjectManager.LoadBulletSource( dropSkills[j].m_BulletId, 10 );
				}
			}
			
			MonSpawnSkill[] spawnSkills = go.GetComponentsInChildren<MonSpawnSkill>();
			for( int j = 0; j < spawnSkills.Length; ++j )
			{
				for( int k = 0; k < spawnSkills[j].m_MonIds.Length; ++k )
				{
					// A summoned monster is handled only when not yet loaded, so its bullets are
					// scanned once. Its own summons are not followed, because
					// LoadSpawnMonBulletSources checks bullets only.
					if( ObjectManager.IsLoadedMonSource( spawnSkills[j].m_MonIds[k] ) == false )
					{
						// Mon Source
						ObjectManager.LoadMonSource( spawnSkills[j].m_MonIds[k], spawnSkills[j].m_MonCountMax );
						
						// Mon Ctrl
						if( CtrlManager.IsLoadedMonCtrlSource( spawnSkills[j].m_MonIds[k] ) == false )
						{
							CtrlManager.LoadMonCtrlSource( spawnSkills[j].m_MonIds[k], spawnSkills[j].m_MonCountMax );
						}
						
						// Spawn Mon Bullet
						LoadSpawnMonBulletSources( spawnSkills[j].m_MonIds[k] );
					}
				}
			}		
			
			ObjectManager.PayBackMon( data.Key, go, EnumDefine.MonGrade.Min );
		}
		
		CtrlManager.LoadBulletCtrlsByObject();
	}
	
	private static void LoadSpawnMonBulletSources( int id )
	{
		string name = "Monster_" + ObjectManager.GetMonUid().ToString();
		GameObject go = ObjectManager.IssueMon( id, name, EnumDefine.MonGrade.Min );
			
		ShootBulletSkill[] shootSkills = go.GetComponentsInChildren<ShootBulletSkill>();
		for( int j = 0; j < shootSkills.Length; ++j )
		{
			if( ObjectManager.IsLoadedBulletSource( shootSkills[j].m_BulletId ) == false )
			{
				ObjectManager.LoadBulletSource( shootSkills[j].m_BulletId, 10 );
			}
		}
		
		DropBulletSkill[] dropSkills = go.GetComponentsInChildren<DropBulletSkill>();
		for( int j = 0; j < dropSkills.Length; ++j )
		{
			if( ObjectManager.IsLoadedBulletSource( dropSkills[j].m_BulletId ) == false )
			{
				ObjectManager.LoadBulletSource( dropSkills[j].m_BulletId, 10 );
			}
		}
		
		ObjectManager.PayBackMon( id, go, EnumDefine.MonGrade.Min );
	}
	
	public static bool EnableZone()
	{
		// Needs a successful LoadStage; it uses the zone and the BGM id chosen there.
		SndManager.PlayBGM( m_SndId );
		
		m_Zone.SetActive( true );
		m_Zone.SendMessage( "Enable" );
		
		m_ScreenBG.SetActive( true );
		TweenHelper.PlayAlpha( m_ScreenBG, true, 2.0f, 1.0f, 0.0f );
		
		// Hides the guide position marker and shows the monster guide marker.
		GuideMonPosUI.SetHideGuidePos(true);
		GuideMonPosUI.SetHideMonGuidePos(false);
		
		return true;
	}
	
	public static void RotateZoneLightRoot( float angle )
	{
		m_ZoneScript.RotateLightRoot( angle );
	}
	
	public static int GetMonNum( EnumDefine.MonGrade monGrade )
	{
		// Grades with no counted spawns report 0.
		if( m_MonSpawnInfo.ContainsKey( monGrade ) )
			return m_MonSpawnInfo[monGrade];
		else
			return 0;
	}
}
