/*
 * Holds the state of one PosAdvent run: a damage-based score, a key, the chapter, a boss gauge
 * value and an end-of-run item count. The score and the key are stored only through AhHelper
 * encode calls and read back through its decode calls. Init must run first: it resets the run
 * values, saves HeroDefine.m_AutoSkillSensitive and sets it to zero. SetPosAdventGameEnd(true)
 * restores the saved value and sends a die message for every hero and team monster not already
 * dead. After that, AddScore ignores further damage.
 */
using UnityEngine;

public static class PosAdventManager
{
	static float m_PosAdventPlayTime = 0f;
	/// <summary>
	/// Never holds a plain number; it is written with AhHelper.EncFloat and read with
	/// AhHelper.DecToFloat.
	/// </summary>
	static string m_ScoreStr = string.Empty;
	
	static int m_PosAdventKey = 0;

	public static int m_ExSkillGroupID = -1;
	
	static int m_Chapter = 0;
	
	static bool m_bPosAdventEnd = false;
	
	static float m_BossGageValue = 0f;
	
	/// <summary>
	/// The sensitivity saved by Init. If SetPosAdventGameEnd(true) runs without a prior Init, it
	/// restores this field's initial 0.
	/// </summary>
	static float m_BaseAutoSkillSensitive = 0.0f;
	
	public static int m_RecvItemNumInEnd = 0;

	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Get Function                       /////////////// 
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static int GetPosAdventKey()
	{
		return AhHelper.XDecToInt( m_PosAdventKey );
	}
	
	public static float GetScore()
	{
		return AhHelper.DecToFloat( m_ScoreStr );
	}
	
	public static int GetChapter()
	{
		return m_Chapter;
	}
	
	public static float GetBossGageValue()
	{
		return m_BossGageValue;
	}
	
	public static int GetRecvItemNumInEnd()
	{
		return m_RecvItemNumInEnd;
	}
	
	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Local Function                       /////////////// 
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static void Init()
	{
		m_ScoreStr = AhHelper.EncFloat(0.0f);
		
		m_PosAdventKey = AhHelper.XDecToInt(0);
		
		m_Chapter = 0;
		
		m_bPosAdventEnd = false;
		
		m_ExSkillGroupID = -1;
		
		// The value must be saved before it is zeroed on the next line. Calling Init twice before
		// the run ends would save the zero and lose the real value.
		m_BaseAutoSkillSensitive = HeroDefine.m_AutoSkillSensitive;
		
		HeroDefine.m_AutoSkillSensitive = 0.0f;
	}
	
	public static void AddScore( int damage )
	{
		if( m_bPosAdventEnd == true )
			return;
		
		float score = 0f;
		
		
		// Each damage point is worth a tenth of a point, so damage 250 on a stored 100 gives 25 +
		// 100 = 125. Negative damage lowers the score.
		score = ( (float)damage * 0.1f ) + AhHelper.DecToFloat( m_ScoreStr );
		
		// Keeps the score between 0 and 10,000,000 before it is encoded back.
		score = Mathf.Clamp( score, 0.0f, 10000000.0f );
		
		m_ScoreStr = AhHelper.EncFloat( score );
	}
	
	public static void SetPosAdventKey( int key )
	{
		m_PosAdventKey = AhHelper.XEncInt( key );
	}
	
	public static void SetChapter( int chapter )
	{
		m_Chapter = chapter;
	}
	
	public static void SetPosAdventGameEnd( bool bFlag )
	{
		m_bPosAdventEnd = bFlag;
		
		// Only true triggers the restore and the kill messages; false just clears the flag so
		// AddScore counts again.
		if( m_bPosAdventEnd == true )
		{
			HeroDefine.m_AutoSkillSensitive = m_BaseAutoSkillSensitive;
			
			foreach( _BaseHero hero in ObjectManager.m_HeroScripts )		
			{
				// Heroes already in the DIE state are skipped so they don't get a second die
				// message.
				if( hero.GetCurState() == (int)EnumDefine.StateT.DIE )
					continue;
				
				SendObjMsgHelper.SendMsg_Die( hero.GetName(), hero.GetName(), hero.GetDirection(), hero.transform.position );
			}
			
			foreach( GameObject teamMonGo in ObjectManager.m_HeroTeamMons )		
			{
				_BaseCharacter teamMon = teamMonGo.GetComponent<_BaseCharacter>();
				
				if( teamMon.GetCurState() == (int)EnumDefine.StateT.DIE )
					continue;
				
				SendObjMsgHelper.SendMsg_Die( teamMon.GetName(), teamMon.GetName(), teamMon.GetDirection(), teamMon.transform.position );
			}
		}
	}
	
	public static void SetBossGageValue ( float value )
	{
		m_BossGageValue = value;	
	}
	
	public static void SetRecvItemNumInEnd ( int num )
	{
		m_RecvItemNumInEnd = num;	
	}
}
