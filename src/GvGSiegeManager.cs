/*
 * Holds the client-side state of a guild siege in static fields: the current phase and its
 * countdown, both guilds' siege info, the chosen enemy defender, attack chances and medals earned.
 * A guild info object must run Init, which builds three squads of six defender slots, before
 * SetInfo fills them from server messages. UpdateSiegeStateRemainSec and
 * UpdateSiegeMembersLockTime each advance by a deltaTime; the first raises a state-change flag
 * when the phase countdown runs out, and the second counts down defender lock times.
 * SetCurDefender picks a defender from the enemy guild, and GainMedalCalc turns the battle outcome
 * into a medal count for that defender.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GvGSiegeManager
{
	/// <summary>
	/// Raised when the phase countdown reaches zero; while it is set and not in local test,
	/// UpdateSiegeStateRemainSec re-sends the state info request on every call, and only
	/// SetStateChange or the local-test branch clears it.
	/// </summary>
	private static bool	m_StateChange;

	private static EnumDefine.GVGSiegeState											m_CurState = EnumDefine.GVGSiegeState.None;
	/// <summary>
	/// Seconds left in the current phase, counted down by UpdateSiegeStateRemainSec and clamped at
	/// zero.
	/// </summary>
	private static float															m_GvGSiegeStateRemainTime;

	private static GvGSiegeManager.SiegeGuildInfo									m_MySiegeGuildInfo;
	private static GvGSiegeManager.SiegeGuildInfo									m_EnemySiegeGuildInfo;
	
	private static int																m_EnemyGuildId;
	private static int																m_AttackChanceCnt;
	/// <summary>
	/// Medals from the last GainMedalCalc; reset to zero by ClearCurDefenderInfo and at the start
	/// of each calculation.
	/// </summary>
	private static int																m_CurGainMedal;
	
	private static GvGSiegeManager.DefenderInfo										m_CurDefenderInfo;
	
	public static void SetStateChange(bool bflag)
	{
		m_StateChange = bflag;
	}
	
	public static bool GetStateChange()
	{
		return m_StateChange;
	}
	
	public static void SetState(EnumDefine.GVGSiegeState state)
	{
		m_CurState = state;
	}
	
	public static EnumDefine.GVGSiegeState GetState()
	{
		return m_CurState;
	}
	
	
	public static float GetStateRemainTime()
	{
		return m_GvGSiegeStateRemainTime;
	}
	
	public static void SetStateRemainTime(float time)
	{
		m_GvGSiegeStateRemainTime = time;
	}
	
	
	public static void SetMySiegeGuildInfo( GvGSiegeManager.SiegeGuildInfo info)
	{
		m_MySiegeGuildInfo = info;
	}
	
	public static GvGSiegeManager.SiegeGuildInfo GetMySiegeGuildInfo()
	{
		return m_MySiegeGuildInfo;
	}
	
	
	public static void SetEnemySiegeGuildInfo(GvGSiegeManager.SiegeGuildInfo info)
	{
		m_EnemySiegeGuildInfo = info;
	}
	
	public static GvGSiegeManager.SiegeGuildInfo GetEnemySiegeGuildInfo()
	{
		return m_EnemySiegeGuildInfo;
	}
	
	public static int GetEnemyGuildId()
	{
		return m_EnemyGuildId;
	}
	
	public static void SetEnemyGuildId(int id)
	{
		m_EnemyGuildId = id;
	}
	
	
	public static int GetAttackChanceCnt()
	{
		return m_AttackChanceCnt;
	}
	
	
	public static void SetAttackChanceCnt(int cnt)
	{
		m_AttackChanceCnt = cnt;
	}
	
	
	public static int GetCurGainMedalCnt()
	{
		return m_CurGainMedal;
	}
	
	public static void SetCurGainMedalCnt(int cnt)
	{
		m_CurGainMedal = cnt;
	}
	
	
	public static GvGSiegeManager.DefenderInfo GetCurDefender()
	{
		return m_CurDefenderInfo;
	}	
	
	
	/// <summary>
	/// Searches every enemy squad for this account id; when no slot matches, the current defender
	/// becomes null, and GainMedalCalc then yields zero medals.
	/// </summary>
	public static void SetCurDefender(int defenderid)
	{
		m_CurDefenderInfo = m_EnemySiegeGuildInfo.findDefender( defenderid );
	}
	
	
	/// <summary>
	/// Resolves the formation of the enemy squad holding the given defender account id. It returns
	/// null when enemy info is absent, no squad holds that id, or the squad's formation index is
	/// zero or not in the table. Each findSquad call repeats the 18-slot scan and logs on a miss.
	/// </summary>
	public static GVGSiegeFormationData GetCurFormData(int curDefenderId)
	{
		if( m_EnemySiegeGuildInfo == null )
		{
			return null;
		}
		
		if( m_EnemySiegeGuildInfo.findSquad( curDefenderId ) == null )
		{
			return null;			
		}
		
		if( m_EnemySiegeGuildInfo.findSquad( curDefenderId ).GetFormationData() == null )
		{
			return null;
		}
		return m_EnemySiegeGuildInfo.findSquad( curDefenderId ).GetFormationData();
	}
	
	/// <summary>
	/// Uses the same squad lookup as GetCurFormData but returns the squad's extra buff; a squad
	/// without formation data yields null here even when it has a buff index.
	/// </summary>
	public static GVGSiegeBuffData GetCurAdditionalBuffData(int curDefenderId)
	{
		if( m_EnemySiegeGuildInfo == null )
		{
			return null;
		}
		
		if( m_EnemySiegeGuildInfo.findSquad( curDefenderId ) == null )
		{
			return null;			
		}
		
		if( m_EnemySiegeGuildInfo.findSquad( curDefenderId ).GetFormationData() == null )
		{
			return null;
		}
		
		return m_EnemySiegeGuildInfo.findSquad( curDefenderId ).GetAdditionalBuff();
	}
	
	/// <summary>
	/// Selects my guild or the enemy guild, returning null while the chosen one has not been set.
	/// </summary>
	public static GvGSiegeManager.SiegeGuildInfo GetSiegeGuildInfo( bool isMyGuild)
	{
		if( isMyGuild == true)
		{
			if( m_MySiegeGuildInfo != null )
			{
				return m_MySiegeGuildInfo;
			}
		
		}
		else
		{
			if( m_EnemySiegeGuildInfo != null )
			{
				return m_EnemySiegeGuildInfo;
			}
		}
		return null;
	}
	
	public static void ClearCurDefenderInfo()
	{
		m_CurGainMedal = 0;
		m_CurDefenderInfo = null;
	}
	
	
	/// <summary>
	/// Computes the medals won against the current defender and stores them in m_CurGainMedal. A
	/// win with at least GeneralDefine.m_GvGSiegeMedalCon seconds left earns up to two medals,
	/// limited by the defender's remaining medals. A slower win with time still left earns one
	/// fewer, and no time left earns none. For example, a fast win on a defender with 3 left gives
	/// 2, the same win with 1 left gives 1, and a slow win with 1 left gives 0.
	/// </summary>
	public static int GainMedalCalc(float leftBattleTime, int winnerTeamId)
	{
		m_CurGainMedal = 0;
		
		if( m_CurDefenderInfo == null )
		{
			SDebug.Log("CurDefenderInfo is Null.");
			return m_CurGainMedal;
		}
		
		
		// 패배 시 메달은 0개
		if( winnerTeamId == 100)
		{
			SDebug.Log("Player Lose.");
			return m_CurGainMedal;
		}
		
		if( leftBattleTime >= GeneralDefine.m_GvGSiegeMedalCon)
		{
			if( m_CurDefenderInfo.m_LeftMedalCnt >= 2 )
			{
				m_CurGainMedal = 2;
				return 2;
			}
			else if( m_CurDefenderInfo.m_LeftMedalCnt >= 1 )
			{
				m_CurGainMedal = 1;
				return 1;
			}
			else
			{
				// m_CurGainMedal is already zero from the reset at the top, so the branches that
				// return 0 leave it unchanged.
				return 0;
			}
			
		}
		else if( leftBattleTime > 0.0f )
		{
			if( m_CurDefenderInfo.m_LeftMedalCnt >= 2 )
			{
				m_CurGainMedal = 1;
				return 1;
			}
			else if( m_CurDefenderInfo.m_LeftMedalCnt >= 1 )
			{
				m_CurGainMedal = 0;
				return 0;
			}
			else
			{
				return 0;
			}
			
		}
		else
		{
			m_CurGainMedal = 0;
			return m_CurGainMedal;
		}	
	}
	
	
	//
	// 서버로부터 갱신 신호를 받기 전까지 갱신 해줌.
	//
	public static void UpdateSiegeMembersLockTime(float deltaTime)
	{
		// 카운팅 어새신 이전에 서버에서 갱신 패킷을 줌.
		if( (m_CurState == EnumDefine.GVGSiegeState.Ready) || (m_CurState == EnumDefine.GVGSiegeState.Progress))
		{
			return;
		}
		
		// Lock times count down only when both guilds' info exist, and both guilds are advanced by
		// the same delta.
		if( m_EnemySiegeGuildInfo == null )
		{
			return;
		}
		
		if( m_MySiegeGuildInfo == null)
		{
			return;
		}
		
		m_EnemySiegeGuildInfo.UpdateLockTime(deltaTime);
		m_MySiegeGuildInfo.UpdateLockTime(deltaTime);
	}
	
	/// <summary>
	/// Counts down the phase timer by deltaTime and does nothing in the None or SeasonEnd states.
	/// </summary>
	public static  void UpdateSiegeStateRemainSec(float deltaTime)
	{
		if( (m_CurState == EnumDefine.GVGSiegeState.None) || (m_CurState == EnumDefine.GVGSiegeState.SeasonEnd) )
		{
			return;
		}

		// check
		if( m_StateChange == true)
		{
			// Outside local test, the state request goes out on every call until the flag is
			// cleared; in local test the flag is simply dropped.
			if( DebugForTestUI.IsLocalTest() == false )
			{
				HttpSendHelper.Instance.SendMsg_GvGSiegeStateInfo( 0, GuildManager.GetGuildID());
			}
			else
			{
				m_StateChange = false;
			}
			
		}
		
		// When the timer crosses zero, the overshoot is carried into another pass. For example,
		// 0.5 s left and deltaTime 2.0 gives -1.5, so the timer clamps to 0 and the flag is
		// raised. The next pass subtracts the remaining 1.5 from 0, clamps again and breaks
		// because the flag is set. The flag is raised only while the player's guild state is JOIN;
		// otherwise the loop stops at zero.
		while( deltaTime > 0.0f )
		{	
			m_GvGSiegeStateRemainTime -= deltaTime;
			
			if( m_GvGSiegeStateRemainTime < 0.0f )
			{
				deltaTime = m_GvGSiegeStateRemainTime*-1.0f;
				m_GvGSiegeStateRemainTime = 0.0f;
			}
			else
			{
				deltaTime = 0.0f;
			}
			
			if( m_GvGSiegeStateRemainTime <= 0.0f )
			{
				if( m_StateChange == true )
				{
					break;
				}
				
				if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN )
				{
					break;
				}
				
				m_StateChange = true;
			}
		}		
	}
	
	/// <summary>
	/// Replaces the player info list with these two entries, adding the defender before the
	/// attacker.
	/// </summary>
	public static void SetPlayersInfo(PlayerDataManager.GamePlayerInfo attacker, PlayerDataManager.GamePlayerInfo defender)
	{
		PlayerDataManager.ClearGamePlayerInfo();
		
		PlayerDataManager.AddGamePlayerInfo(defender);
		PlayerDataManager.AddGamePlayerInfo(attacker);
	}
	
	/// <summary>
	/// One defender slot in a squad: identity, job, medals still obtainable from it and remaining
	/// lock time in seconds.
	/// </summary>
	public class DefenderInfo
	{
		public string												m_NickNmae 				= string.Empty;
		public int													m_CharLv;
		public int													m_AccountId;
		public EnumDefine.JobT										m_JobT 					= EnumDefine.JobT.None;
		public int													m_LeftMedalCnt;
		public float												m_LeftLockTime;
		public bool													m_IsDummy;
		public bool													m_IsMyGuild;
		
		public DefenderInfo()
		{
			
		}
		
		/// <summary>
		/// Fills a slot from local values; unlike the packet overload, the lock time is reset to
		/// zero.
		/// </summary>
		public void SetDefender( bool ismyguild,
								 string nick,
								 int level,
								 int accid,
								 int JobT,
								 int medalcnt,
								 bool isdummy)
		{
			this.m_NickNmae			= nick;
			this.m_CharLv			= level;
			this.m_AccountId		= accid;
			this.m_JobT				= (EnumDefine.JobT)JobT;
			this.m_LeftMedalCnt		= medalcnt;
			this.m_IsDummy			= isdummy;
			
			m_LeftLockTime			= 0.0f;
			this.m_IsMyGuild 		= ismyguild;
		}
		
		#region #### from SC packet ####			
		
		/// <summary>
		/// Copies a member record from the server; ttl becomes the remaining lock time, and any
		/// nonzero dummy value marks the defender as a dummy.
		/// </summary>
		public void SetDefender( bool ismyguild, NetMessages.tGvGSiegeMemList member )
		{
			m_IsMyGuild		= ismyguild;
			m_NickNmae		= member.nm;
			m_CharLv		= member.lvl;
			m_AccountId		= member.aid;
			m_JobT			= (EnumDefine.JobT)member.jcd;
			m_LeftMedalCnt	= member.lmc;
			m_LeftLockTime	= member.ttl;
			m_IsDummy		= (member.dummy == 0? false:true);

		}
		
		#endregion
	}
	
	/// <summary>
	/// A squad of defender slots with one formation index and one extra buff index; an index of
	/// zero means none, so the getters return null without a table lookup.
	/// </summary>
	public class SquadInfo
	{
		private int									m_FormIdx;
		private int									m_AdditionalBuffIdx;
		
		List<GvGSiegeManager.DefenderInfo>			m_DefenderList;
		
		public SquadInfo()
		{
			m_DefenderList = new List<GvGSiegeManager.DefenderInfo>();
		}
		
		public GVGSiegeFormationData GetFormationData()
		{
			GVGSiegeFormationData data = null;
			
			if( m_FormIdx > 0)
			{
				data = FileManager.findGVGSiegeFormationDataFromIndex(m_FormIdx);
			}
			return data;
		}
		
		public void SetFormationIdx(int idx)
		{
			m_FormIdx = idx;
		}
		
		public GVGSiegeBuffData GetAdditionalBuff()
		{
			GVGSiegeBuffData data = null;
			if( m_AdditionalBuffIdx > 0)
			{
				data = FileManager.findGVGSiegeBuffData(m_AdditionalBuffIdx);
			}
			return data;
		}
		
		public void SetAdditionalIdx(int idx)
		{
			m_AdditionalBuffIdx = idx;
		}
		
		/// <summary>
		/// Appends six blank defender slots without clearing the list, so it must run before
		/// SetDefender can address slots 0 to 5.
		/// </summary>
		public void Init()
		{
			m_FormIdx					= 0;
			m_AdditionalBuffIdx			= 0;
			
			for( int i=0; i<6; i++)
			{
				GvGSiegeManager.DefenderInfo newMember = new GvGSiegeManager.DefenderInfo();
				m_DefenderList.Add( newMember );
			}
		}
		
		public void SetDefender(int defIndex,
								bool ismyguild,
								string nick, 
								int level,
								int accid,
								int JobT,
								int medalcnt,
								bool isdummy)
		{
			m_DefenderList[defIndex].SetDefender(ismyguild,nick,level,accid,JobT,medalcnt,isdummy);
		}
		
		public void SetDefender(int defIndex, bool ismyguild, NetMessages.tGvGSiegeMemList member)
		{
			m_DefenderList[defIndex].SetDefender(ismyguild,member);
		}
		
		/// <summary>
		/// Out-of-range indices return null instead of throwing, and the squad scans check for that
		/// null.
		/// </summary>
		public GvGSiegeManager.DefenderInfo GetDefender(int idx)
		{
			if( idx >= m_DefenderList.Count || idx < 0 )
			{
				return null;
			}
			return m_DefenderList[idx];			
		}
		
		public int GetDefenderCount()
		{
			return m_DefenderList.Count;
		}
		
		/// <summary>
		/// Decrements each positive lock time and clamps at zero: 0.3 s left with deltaTime 0.5
		/// becomes 0, and slots already at zero are left untouched.
		/// </summary>
		public void UpdateDefendersLockTime(float deltaTime)
		{
			for( int i=0; i<m_DefenderList.Count; i++)
			{
				if( m_DefenderList[i] == null)
				{
					continue;
				}
				
				if( m_DefenderList[i].m_LeftLockTime <= 0.0f )
				{
					continue;
				}
				m_DefenderList[i].m_LeftLockTime -= deltaTime;
				
				if( m_DefenderList[i].m_LeftLockTime <= 0.0f)
				{
					m_DefenderList[i].m_LeftLockTime = 0.0f;
				}
			}
		}
	}
	
	
	/// <summary>
	/// One guild's siege record: header stats, three squads and the formations and buffs the guild
	/// owns.
	/// </summary>
	public class SiegeGuildInfo
	{
		public bool													m_bInit;
		
		public int													m_GuildId;
		public string												m_GuildName			= string.Empty;
		public int													m_GuildLv;
		public int													m_GuildMark1;
		public int													m_GuildMark2;
		
		public int													m_SiegePoint;
		public int													m_DailyBattleCnt;
		public int													m_SiegeRanking;
		public int													m_SiegeWinCnt;
		public int													m_SiegeLoseCnt;
		public int													m_SiegeDrawCnt;
		public int													m_SiegeHonerPt;
		
		// 스쿼드 3개 
		private List<GvGSiegeManager.SquadInfo> 					m_Squads;
		
		// 전체 보유한 포메이션
		private List<GVGSiegeFormationData>							m_OwnedFormationList;
		private List<GVGSiegeBuffData>								m_OwnedAdditonalBuffList;
		
		public SiegeGuildInfo()
		{
			m_Squads						= new List<GvGSiegeManager.SquadInfo>();
			m_OwnedFormationList			= new List<GVGSiegeFormationData>();
			m_OwnedAdditonalBuffList		= new List<GVGSiegeBuffData>();
		}
		
		public List<GVGSiegeFormationData> GetOwnedForms()
		{
			return m_OwnedFormationList;
		}
		
		/// <summary>
		/// Rebuilds the owned formation list from table indices, skipping indices the table does
		/// not know.
		/// </summary>
		public void SetOwnedFroms( int[] fromIdxList )
		{
			m_OwnedFormationList.Clear();
			for( int i=0; i<fromIdxList.Length; i++ )
			{
				GVGSiegeFormationData data = FileManager.findGVGSiegeFormationDataFromIndex( fromIdxList[i] );
				
				if( data != null )
				{
					m_OwnedFormationList.Add( data );
				}
			}
		}
		
		// idx는 level단위임.
		public bool IsOwnedForm( int idx )
		{
			GVGSiegeFormationData data = FileManager.findGVGSiegeFormationDataFromIndex( idx );
			
			// Ownership is matched by FromId rather than by index, so owning any level of a
			// formation counts as owning the formation at the requested level's index.
			if( m_OwnedFormationList.Find( x => x.FromId == data.FromId ) != null)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Replaces the owned entry that has the same FromId with the data at idx, or appends it
		/// when the formation is not yet owned, so this path keeps one entry per FromId.
		/// </summary>
		public void SetOwnedFormLv( int idx )
		{
			GVGSiegeFormationData newData = FileManager.findGVGSiegeFormationDataFromIndex( idx );
			
			for( int i=0; i<m_OwnedFormationList.Count; i++ )
			{
				if(  m_OwnedFormationList[i].FromId == newData.FromId				)
				{
					m_OwnedFormationList[i] = newData;
					return;
				}
			}
			m_OwnedFormationList.Add( newData );
		}
		
		
		public List<GVGSiegeBuffData> GetOwnedAdditonalBuffs()
		{
			return m_OwnedAdditonalBuffList;
		}
		
		public bool IsOwnedBuff(int idx)
		{
			GVGSiegeBuffData	newData		= FileManager.findGVGSiegeBuffData( idx );
			if( m_OwnedAdditonalBuffList.Find( x => x.Index == newData.Index)!= null )
			{
				return true;
			}
			return false;
		}
		

		/// <summary>
		/// Adds the buff at idx unless an entry with the same Index is already owned.
		/// </summary>
		public void AddOwnedBuff(int idx)
		{
			GVGSiegeBuffData	newData		= FileManager.findGVGSiegeBuffData( idx );
			
			if( m_OwnedAdditonalBuffList.Find( x => x.Index == newData.Index)!= null )
			{
				return;
			}
			
			m_OwnedAdditonalBuffList.Add(newData);
		}
		
		/// <summary>
		/// Zeroes the header fields and appends three initialized squads with 18 defender slots in
		/// all; SetInfo, findSquad and findDefender index these squads directly, so Init must run
		/// first.
		/// </summary>
		public void Init()
		{
			m_GuildId			= 0;
			m_GuildLv			= 0;
			m_GuildName			= string.Empty;
			m_GuildMark1		= 0;
			m_GuildMark2		= 0;

			m_SiegePoint		= 0;
			m_DailyBattleCnt	= 0;
			m_SiegeRanking		= 0;
			m_SiegeWinCnt		= 0;
			m_SiegeLoseCnt		= 0;
			m_SiegeDrawCnt		= 0;
			m_SiegeHonerPt		= 0;
			
			for( int i=0; i<3; i++)
			{
				GvGSiegeManager.SquadInfo squad		= new GvGSiegeManager.SquadInfo();
				squad.Init();
				m_Squads.Add(squad);
			}
			
			m_bInit = true;
		}
		
		/// <summary>
		/// Copies the guild header from the server. Only when exactly 18 members arrive does it go
		/// on to append owned buffs and formations and fill the squads. On any other count it logs
		/// and returns, with the header already updated and the squads unchanged.
		/// </summary>
		public void SetInfo(bool ismyguild, NetMessages.tGvGSiegeGuildInfo guildInfo, NetMessages.tGvGSiegeMemList[] defMemberList)
		{
			m_GuildId				= guildInfo.guildid;
			m_GuildLv				= guildInfo.glvl;
			m_GuildName				= guildInfo.guildnm;
			m_GuildMark1			= guildInfo.m1;
			m_GuildMark2			= guildInfo.m2;
			m_SiegePoint			= guildInfo.spt;
			m_DailyBattleCnt		= guildInfo.fcnt;
			m_SiegeRanking			= guildInfo.rank;
			m_SiegeWinCnt			= guildInfo.wcnt;
			m_SiegeLoseCnt			= guildInfo.lcnt;
			m_SiegeDrawCnt			= guildInfo.dcnt;
			m_SiegeHonerPt			= guildInfo.hpt;
			
			if( defMemberList.Length != 18 )
			{
				SDebug.Log( "defMemberList count is not 18");
				return;
			}
		
			
			#region #### defenders 받기 ####
		
			// 전체 스쿼드에 추가해줌 ( 스쿼드 버튼을 누르고 나갔을때, 돌아오면 적용하기 위함.)
			for( int i=0; i<guildInfo.bl.Count; i++)
			{
				GVGSiegeBuffData newData = FileManager.findGVGSiegeBuffData( guildInfo.bl[i] );
				if( newData != null )
				{
					m_OwnedAdditonalBuffList.Add(newData);
				}
			}
			
			// 전체 스쿼드에 추가해줌. (""")
			for( int i=0; i<guildInfo.fl.Count; i++)
			{
				GVGSiegeFormationData	reformData	= FileManager.findGVGSiegeFormationDataFromIndex( guildInfo.fl[ i ]);
				if( reformData != null)
				{
					m_OwnedFormationList.Add( reformData ) ;	
				}
			}
			
			
			// ufl and ubl give one formation index and one buff index per squad. Member entries
			// are laid out squad by squad, so squad 1, slot 2 reads defMemberList[6*1+2], which is
			// index 8.
			for( int i=0; i<3; i++)
			{
				m_Squads[i].SetFormationIdx( guildInfo.ufl[i] );
				m_Squads[i].SetAdditionalIdx( guildInfo.ubl[i] );
				
				for(int j=0;j<6;j++)
				{
					m_Squads[i].SetDefender( j, ismyguild, defMemberList[ 6*i+j ]);
				}
			}
			#endregion
		}
		
		public GvGSiegeManager.SquadInfo GetSquadInfo(int idx)
		{
			if( idx >= m_Squads.Count || idx < 0 )
			{
				return null;
			}
			return m_Squads[idx];
		}
		
		
		/// <summary>
		/// Scans the three squads in order and returns the first one holding a defender with this
		/// account id; it logs and returns null when none matches.
		/// </summary>
		public GvGSiegeManager.SquadInfo findSquad(int accountId)
		{
			for( int i=0;i<3;i++)
			{
				for( int j=0;j<6;j++)
				{
					if( m_Squads[i].GetDefender(j) == null)
					{
						continue;
					}
					
					if( m_Squads[i].GetDefender(j).m_AccountId == accountId )
					{
						return m_Squads[i];
					}
				}
			}
			SDebug.Log("Not found Squad. guildId : " + m_GuildId + ", defenderid :" + accountId.ToString());
			return null;	
		}
		
		/// <summary>
		/// Uses the same scan as findSquad but returns the matching DefenderInfo object itself, so
		/// changes made through it are seen by its squad.
		/// </summary>
		public GvGSiegeManager.DefenderInfo findDefender(int accountId)
		{
			for( int i=0;i<3;i++)
			{
				for( int j=0;j<6;j++)
				{
					if( m_Squads[i].GetDefender(j) == null)
					{
						continue;
					}
					
					if( m_Squads[i].GetDefender(j).m_AccountId == accountId )
					{
						return m_Squads[i].GetDefender(j);
					}
				}
			}
			SDebug.Log("Not found Defender. guildId : " + m_GuildId + ", defenderid :" + accountId.ToString());
			return null;	
		}

		public void UpdateLockTime( float deltaTime)
		{
			for(int i=0; i<m_Squads.Count ; i++)
			{
				if( m_Squads[i] == null )
				{
					continue;
				}
				m_Squads[i].UpdateDefendersLockTime(deltaTime);
			}
		}
	}
	
}
