/*
 * Owns the sound clips, indexed by position in SndDefine.m_SndSrcPaths. Init loads non-bundle
 * clips from Resources, and InitForAssetBundle loads bundle-flagged clips once. Effect sounds are
 * queued: PlaySnd records an id and a position, and Update plays each queued id once and empties
 * the queue. The BGM uses the AudioSource on the "BGM" object, which InitBGM must find before
 * PlayBGM or SetMuteBGM run.
 */
using UnityEngine;
using System.Collections.Generic;


public static class SndManager
{
	static AudioSource m_BGM;
	static float m_CurBGMVolumeMax = 0.0f;
	/// <summary>
	/// Same length as m_SndSrcPaths; an entry stays null until its clip is loaded.
	/// </summary>
	public static AudioClip[] m_AudioClips;
	/// <summary>
	/// -1 until the first successful PlayBGM.
	/// </summary>
	static int m_CurPlayBbmId;
	
	/// <summary>
	/// Sound id mapped to the position of its first request since the last Update.
	/// </summary>
	static Dictionary<int, Vector3> m_ReserveSndInfo = new Dictionary<int, Vector3>();
	
	static bool m_bInitAssetBundle = false;
	
	// Sounds shared by the buff and debuff objects (ids into SndDefine.m_SndSrcPaths).
	public static int m_DefBattleBuffEff	= 42;	// 전투 버프 걸림
	public static int m_DefBuffAddSnd		= 159;	// 디버프 걸림
	public static int m_DefBuffRemoveSnd	= 189;	// 봉인 풀림
	public static int m_DefHit				= 46;	// 기본 타격
	public static int m_DefBurnHit			= 51;	// 화상 타격
	public static int m_ThunderHit			= 70;	// 전격 타격
	
	// Boss and challenge BGMs the cinema scenes play by name.
	public static class eBGM
	{
		public const int boss_db_eromujinson	= 190;
		public const int boss_omega_monster		= 191;
		public const int boss_up_ninja			= 192;
		public const int challenge_trial		= 193;
	}
	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Local Function                       ///////////////
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static void CleanForReload()
	{
		// 재시작 했을 때에 SndManager 가 영향을 끼치지 않게 리셋
		m_bInitAssetBundle = false;
		Reset();
		
		// Only bundle-flagged clips are dropped, and the flag reset lets InitForAssetBundle reload
		// them. Resources clips are kept.
		for( int i = 0; i < m_AudioClips.Length; ++i )
		{
			if( SndDefine.m_SndBundleData[i] == true )
			{
				m_AudioClips[i] = null;
			}
		}
	}
	
	
	public static void Init()
	{
		// A fresh array drops any bundle clips already loaded. Init must therefore precede
		// InitForAssetBundle, whose one-shot flag would otherwise block the reload.
		m_AudioClips = new AudioClip[ SndDefine.m_SndSrcPaths.Length ];
		
		string sndPath = string.Empty;
		string sndPathPrefix = SndDefine.GetSndPathPrefix();
		
		for( int i = 0; i < SndDefine.m_SndSrcPaths.Length; ++i )
		{
			if( SndDefine.m_SndBundleData[i] == false )
			{
				sndPath = SndDefine.m_SndPathNoBundlePrefix + SndDefine.m_SndSrcPaths[i];
				m_AudioClips[ i ] = Resources.Load( sndPath, typeof(AudioClip) ) as AudioClip;
			}
		}
		
		
		m_BGM = null;
		m_CurBGMVolumeMax = 1.0f;
		
		m_CurPlayBbmId = -1;
	}
	
	public static void InitForAssetBundle( string bundleName, int version )
	{
		// Load Only Once
		if( m_bInitAssetBundle == true )
			return;
		m_bInitAssetBundle = true;
		
		AssetBundle assetBundle = AssetBundleManager.getAssetBundle( bundleName, version );
		
		string sndPathPrefix = SndDefine.GetSndPathPrefix();
		
		for( int i = 0; i < SndDefine.m_SndSrcPaths.Length; ++i )
		{
			if( SndDefine.m_SndBundleData[i] == true )
			{
				string sndPath = sndPathPrefix + SndDefine.m_SndSrcPaths[i];
				// Removes the prefix again, so the bundle is searched by the bare path; any
				// occurrence of the prefix inside the path is removed too.
				sndPath = sndPath.Replace( SndDefine.GetSndPathPrefix(), string.Empty );
				m_AudioClips[i] = assetBundle.Load(sndPath, typeof(AudioClip)) as AudioClip;
			}
		}
	}
	
	public static void Reset()
	{
		m_ReserveSndInfo.Clear();
	}
	
	public static void InitBGM()
	{
		GameObject bgm = GameObject.Find( "BGM" );
		
		if( bgm != null )
		{
			m_BGM = bgm.GetComponent<AudioSource>();
		}
		else
		{
			Debug.LogError( "Not Found BGM Object" );
		}
		
		// The scene's volume becomes the level RefreshBGMVolume reapplies on every PlayBGM.
		m_CurBGMVolumeMax = m_BGM.volume;
		
		// An option value of 1 unmutes; any other value mutes.
		if( OptionUI.GetPlayBGM() == 1 )
			m_BGM.mute = false;
		else
			m_BGM.mute = true;
	}
	
	public static void SetMuteBGM( bool bMute )
	{
		m_BGM.mute = bMute;		
	}
	
	public static AudioSource GetBGM()
	{
		return m_BGM;
	}
	
	public static bool PlayBGM( int sndId )
	{
		// An out-of-range id returns false and leaves the current BGM playing.
		if( sndId < 0 || sndId >= m_AudioClips.Length )
		{
			return false;
		}
			
		if( GeneralDefine.m_BGMOff == true )
		{
			return false;
		}
		
		if( m_BGM.isPlaying == true )
		{
			m_BGM.Stop();
		}
		
		m_BGM.clip = m_AudioClips[sndId];
		
		m_BGM.loop = true;
		
		// Id 37 plays once; every other BGM loops.
		if( sndId == 37 )
		{
			m_BGM.loop = false;
		}
		
		m_BGM.Play();	
		
		// 플레이 해줄 때 BGM 볼륨을 셋해줘야한다.
		RefreshBGMVolume();
		
		// Last Play BGM id
		m_CurPlayBbmId = sndId;
		
		return true;
	}
	
	public static void StopBGM()
	{	
		if( m_BGM == null )
		{
			return;
		}	
		m_BGM.Stop();
	}
	
	public static bool IsPlayingBGM()
	{
		if( m_BGM == null )
		{
			return false;
		}	
		
		return m_BGM.isPlaying;
	}
	
	public static int GetCurPlayBgmId()
	{
		return m_CurPlayBbmId;
	}
	
	
	public static void RefreshBGMVolume()
	{
		SetBGMVolume( m_CurBGMVolumeMax );
	}
	
	
	public static void PlayHeroSelectSnd( EnumDefine.JobT jobT )
	{
		// The integer range 0 to 4 picks one of five voice columns; the win voice below uses 0 to
		// 2.
		int rndVocIdx = Random.Range( 0, 5 );
		
		SndManager.PlaySnd( HeroDefine.m_SelectVocIds[ (int)jobT, rndVocIdx ] );
	}
	
	public static void PlayHeroTouchSnd( EnumDefine.JobT jobT )
	{
		int rndVocIdx = Random.Range( 0, 5 );
		
		SndManager.PlaySnd( HeroDefine.m_TouchVocIds[ (int)jobT, rndVocIdx ] );
	}
	
	public static void PlayHeroWinSnd( EnumDefine.JobT jobT )
	{
		int rndVocIdx = Random.Range( 0, 3 );
		
		SndManager.PlaySnd( HeroDefine.m_WinVocIds[ (int)jobT, rndVocIdx ] );
	}
	
	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Private Function                  ///////////////
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	static void SetBGMVolume( float vol )
	{
		m_BGM.volume = vol;
	}
	
	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// General Function                 ///////////////
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static bool PlaySnd( int sndId )
	{		
		if( GeneralDefine.m_SndOff == true )
		{
			return false;
		}
		
		if( OptionUI.GetPlayEffSound() == 0 )
		{
			return false;
		}
		
		if( m_AudioClips == null )
		{
			return false;
		}
		
		if( sndId < 0 || sndId >= m_AudioClips.Length )
		{
			return false;
		}
		
		Vector3 srcPos = Vector3.zero;
		// Falls back to the world origin when there is no main camera object.
		if( ObjectManager.m_MainCamObj )
			srcPos = ObjectManager.m_MainCamObj.transform.position;
		
		// Only the first request per id before the next Update is kept; later ones, even from
		// other positions, are dropped.
		if( m_ReserveSndInfo.ContainsKey( sndId ) == false )
		{
			m_ReserveSndInfo.Add( sndId, srcPos );
		}
			
		return true;
	}
	
	public static bool PlaySnd( int sndId, GameObject srcObj )
	{
		if( GeneralDefine.m_SndOff == true )
		{
			return false;
		}
		
		if( OptionUI.GetPlayEffSound() == 0 )
		{
			return false;
		}
		
		if( sndId < 0 || sndId >= m_AudioClips.Length )
		{
			return false;
		}
			
		if( m_ReserveSndInfo.ContainsKey( sndId ) == false )
		{
			// The object's position is captured at request time, not at play time.
			m_ReserveSndInfo.Add( sndId, srcObj.transform.position );
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Must be called each frame for queued sounds to play. Clips not loaded are only passed to
	/// SDebug.Log, which discards the message.
	/// </summary>
	public static void Update( float delta )
	{
		foreach( KeyValuePair<int, Vector3> kv in m_ReserveSndInfo )
		{
			if( m_AudioClips[kv.Key] != null )
				AudioSource.PlayClipAtPoint( m_AudioClips[kv.Key], kv.Value, 10f );
			else
				SDebug.Log("Not Load Snd Key : "+kv.Key);
		}
		// The queue is cleared after the loop because a dictionary can't be changed while it is
		// being enumerated.
		m_ReserveSndInfo.Clear();
	}
}
