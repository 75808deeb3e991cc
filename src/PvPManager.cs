/*
 * Tracks damage scores per hero name in two dictionaries. m_HerosScore feeds the ranking calls
 * (OnHitEnemy, Get3vs3WinnerHero, GetRankerList). m_HerosScoreForPvpPrivate feeds the one-on-one
 * gauge (AddScorePrivate, GetMyScore). Reset fills both from ObjectManager.m_Heros with zero
 * scores and records the local hero as m_MyName and another hero as m_EnemyName; score calls count
 * only names added there. AddScorePrivate turns the score gap into m_SlideValue, which starts at
 * 0.5. The two cooldown methods change their argument only in the PVP_PRIVATE, PVP_TEAM and
 * GVG_SIEGE modes.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PvPManager 
{
	private static string m_MyName = null;
	private static string m_EnemyName = null;

	private static float m_RelativeScore = 0.0f;
	/// <summary>
	/// Scale for the gauge. It only ever grows, to twice the largest score gap seen since the last
	/// reset.
	/// </summary>
	private static float m_BunMo = 0.0f;
	public static float m_SlideValue = 0.5f;
	
	private static Dictionary<string, float> m_HerosScore = new Dictionary<string, float>();
	private static Dictionary<string, float> m_HerosScoreForPvpPrivate = new Dictionary<string, float>();
	
	/// <summary>
	/// Makes Init a one-shot until CleanForReload clears it; Reset does not touch it.
	/// </summary>
	private static bool m_bInit = false;

	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Get Function                       ///////////////
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static float GetSlideValue()
	{
		return m_SlideValue;
	}
	
	public static float GetRelativeScore()
	{
		return m_RelativeScore;
	}
	
	public static float GetMyScore()
	{
		// Needs Reset to have set m_MyName. A null or unregistered name makes the dictionary
		// indexer throw.
		return m_HerosScoreForPvpPrivate[m_MyName];
	}
	
	
	
	////////////////////////////////////////////////////////////
	//////////////                               ///////////////
	////////////// Local Function                       ///////////////
	/////////////                                  ////////////
	////////////////////////////////////////////////////////////	
	public static void CleanForReload()
	{
		// 재시작 했을 때에 Pvp Manager 가 영향을 끼치지 않게 리셋
		m_bInit = false;
		m_HerosScore.Clear();
		m_HerosScoreForPvpPrivate.Clear();
		m_MyName = null;
		m_EnemyName = null;
		m_RelativeScore = 0.0f;
		m_BunMo = 0.0f;
		m_SlideValue = 0.5f;
	}
	
	public static void Init()
	{
		if( m_bInit == true )
			return;
		m_bInit = true;
		
		m_HerosScore.Clear();
		m_HerosScoreForPvpPrivate.Clear();
		m_MyName = null;
		m_EnemyName = null;
		m_RelativeScore = 0.0f;
		m_BunMo = 0.0f;
		m_SlideValue = 0.5f;
	}
	
	public static void Reset()
	{
		// 두 번 Reset 되었을 때 Hero가 중복으로 추가되는 점을 고려해 Clear해줘야 한다.
		m_HerosScore.Clear();
		m_HerosScoreForPvpPrivate.Clear();
		m_MyName = null;
		m_EnemyName = null;
		m_RelativeScore = 0.0f;
		m_BunMo = 0.0f;
		m_SlideValue = 0.5f;
		
		// If the list holds more than two heroes, m_EnemyName ends as the last non-local one.
		for(int i = 0; i < ObjectManager.m_Heros.Count; ++i) 
		{
			_BaseHero newAdd = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
		
			if(newAdd == null)
			{
				Debug.LogError("_BaseHero is null");
				// Returning here stops the loop, so heroes after the failing index get no score
				// entries.
				return;
			}
		
			m_HerosScore.Add(newAdd.GetName(), 0f);
			m_HerosScoreForPvpPrivate.Add(newAdd.GetName(), 0f);
			
			if( ObjectManager.m_MyHeroScript == newAdd )
				m_MyName = newAdd.GetName();
			else
				m_EnemyName = newAdd.GetName();
		}
	}
	
	public static void OnHitEnemy(string attackerName, float damage)
	{
		if (!m_HerosScore.ContainsKey(attackerName))
			return;
		m_HerosScore[attackerName] += damage;
	}
	
	/// <summary>
	/// Walks heroes from the highest ranking score down and returns the first one on winTeamId.
	/// Names whose object can't be found are skipped. Returns null when no listed hero is on that
	/// team.
	/// </summary>
	public static _BaseHero Get3vs3WinnerHero(int winTeamId)
	{
		var sortedScores = GetSortedScores(m_HerosScore);
		
		foreach(var kv in sortedScores)
		{
			GameObject gameObj = ObjectManager.FindObject(kv.Key);
			
			if( gameObj != null )
			{
				_BaseHero winnerHero = gameObj.GetComponent<_BaseHero>();
				
				if(winnerHero == null)
				{
					Debug.LogError("_BaseHero is null");
					return null;
				}
				
				if(winnerHero.GetTeamId() == winTeamId)
					return winnerHero;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Builds account ids in descending score order, leaving out heroes whose object is gone. It
	/// stops early and returns the partial list if a component is missing.
	/// </summary>
	public static List<int> GetRankerList()
	{
		List<int> rankerListId = new List<int>();
		rankerListId.Clear();
		
		var sortedScores = GetSortedScores(m_HerosScore);

		foreach(var kv in sortedScores)
		{
			GameObject gameObj = ObjectManager.FindObject(kv.Key);
			
			if( gameObj != null )
			{
				_BaseHero winnerHero = gameObj.GetComponent<_BaseHero>();
				
				if(winnerHero == null)
				{
					Debug.LogError("_BaseHero is null");
					return rankerListId;
				}
				
				rankerListId.Add(winnerHero.GetAccountId());
			}
		}
		return rankerListId;
	}
	
	//Sort Descending
	private static List<KeyValuePair<string, float>> GetSortedScores(Dictionary<string, float> srcData)
	{
		// Copies the pairs so the sort leaves the dictionary untouched. Comparing second against
		// first sorts highest score first. List.Sort is not stable, so tied scores have no fixed
		// order.
		List<KeyValuePair<string, float>> list = new List<KeyValuePair<string, float>>(srcData);
        list.Sort
        (
            delegate(KeyValuePair<string, float> first, KeyValuePair<string, float> second)
            {
                return second.Value.CompareTo(first.Value);
            }
        );
		
		return list;
	}
	
	public static void AddScorePrivate(string attackerName, float damage, bool isDebuff = false)
	{
		// Damage counts toward the gauge only while the PvP mode time is above zero.
		if( BattleManager.GetPvpModeTime() <= 0.0f )
			return;
		
		// Debuff damage is credited to the attacker's opponent rather than the attacker.
		if( isDebuff == true )
		{
			if( m_MyName == attackerName )
				m_HerosScoreForPvpPrivate[m_EnemyName] += damage;
			else
				m_HerosScoreForPvpPrivate[m_MyName] += damage;
		}
		else
		{
			if (!m_HerosScoreForPvpPrivate.ContainsKey(attackerName))
				return;
			
			m_HerosScoreForPvpPrivate[attackerName] += damage;
		}

		m_RelativeScore = m_HerosScoreForPvpPrivate[m_EnemyName] - m_HerosScoreForPvpPrivate[m_MyName];
		
		float checkRelativeScore = Mathf.Abs(m_RelativeScore) * 2;
			
		if( m_BunMo < checkRelativeScore )  // Guide 초기화하면 아예 Good 일 조건에서 시작.
			m_BunMo = checkRelativeScore;
			
		// Because m_BunMo is at least twice the absolute gap, slide / m_BunMo = 0.5 + gap /
		// m_BunMo stays within 0 to 1 whenever m_BunMo is positive.
		float slide = m_BunMo * 0.5f + m_RelativeScore;
		m_SlideValue = slide / m_BunMo;
	}
	
	public static void SkillCoolDownLimitor( ref float dicRate )
	{
		if( PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE && 
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM &&
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE )
			return;
				
		// Caps the rate at the Min field of the "PVP_CD_LIMITE" global reference; lower rates pass
		// through unchanged.
		if( dicRate >= FileManager.findGlobalRefFromId("PVP_CD_LIMITE").Min )
		{
			dicRate = FileManager.findGlobalRefFromId("PVP_CD_LIMITE").Min;
		}
	}
	
	public static void RushCoolTimeFix( ref string cooltimeStr )
	{
		if( PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_PRIVATE && 
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.PVP_TEAM &&
			PlayerDataManager.GetGameModeT() != EnumDefine.GameModeT.GVG_SIEGE )
			return;
				
		// Replaces the cooldown string outright with the encoded Max field of the same reference,
		// whatever it held before.
		cooltimeStr = AhHelper.EncFloat( FileManager.findGlobalRefFromId("PVP_CD_LIMITE").Max );
	}
}
