/*
 * Advances the game's countdowns and elapsed-time counters once per frame, using the change in
 * Time.realtimeSinceStartup rather than Time.deltaTime. Each Update measures the real time since
 * the previous call and adds it to play time. It passes that time to the PlayerDataManager,
 * PosAdventUI and GvGSiegeManager timers, and subtracts it from time events, season events and
 * buff potions, dropping those that run out. Fractions of a second are pooled so that some
 * counters move only in whole seconds, and the friend, daily-event and mail timers are updated
 * only while the lobby scene is loaded. A separate back-button lock counts down on Time.deltaTime.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TimeManager
{
	private class SProfile
	{
		public string name;
		public float startTime;
	}

	private static List<SProfile> m_ProfileList = new List<SProfile>();
	private static float m_ProfileStartTime = 0;
	
	// 화면 어두워지고 다시 밝아질때까지의 시간차이를 계산하는 변수.
	public static float m_DelayTimeForDeactiveBackBtn = 0.0f;
	
	//Time.deltaTime 은 최적화 버전에서 시간 정보가 많이 달라짐이 확인되어 Time.realtimeSinceStartup 변수를 매 프레임마다 구해서 delta를 만들었다.
	private static bool m_StartCheck = false;
	/// <summary>
	/// Real time at the previous Update; m_StartCheck records whether it has been set yet.
	/// </summary>
	private static float m_PrevRealTimeSinceStartup = 0;
	
	/// <summary>
	/// Fractional seconds not yet released as whole seconds to the timers that step in whole
	/// seconds.
	/// </summary>
	private static float m_AcumFloatTimeForInt = 0.0f;
	
	public static void Profile_Start(string name)
	{
	}
	
	public static void Profile_End(string name)
	{
	}
	
	/// <summary>
	/// Sets the lock rather than adding to it, so a shorter call replaces a longer pending one.
	/// </summary>
	public static void DeactiveBackBtn (float deactiveTime)
	{
		m_DelayTimeForDeactiveBackBtn = deactiveTime;
	}
	
	/// <summary>
	/// True once the lock has counted down to zero; Update keeps it from going below zero.
	/// </summary>
	public static bool IsActiveBackBtn()
	{
		if (m_DelayTimeForDeactiveBackBtn > 0.0f)
			return false;
		
		else
			return true;
	}

	public static void Update()
	{
		// This lock uses the scaled Time.deltaTime, unlike the real-time delta below, so it
		// follows Time.timeScale.
		m_DelayTimeForDeactiveBackBtn -= Time.deltaTime;
		if (m_DelayTimeForDeactiveBackBtn < 0.0f)
		{
			m_DelayTimeForDeactiveBackBtn = 0.0f;
		}
		
		// The first call only records a starting time; no timer moves until the second call.
		if (m_StartCheck == false)
		{
			m_StartCheck = true;
			m_PrevRealTimeSinceStartup = Time.realtimeSinceStartup;
		}
		else
		{
			float curTime = Time.realtimeSinceStartup;
			float delta = (curTime - m_PrevRealTimeSinceStartup);
			
			m_PrevRealTimeSinceStartup = curTime;
		
			//플레이타임은 초 단위로 저장한다.
			PlayerDataManager.SetPlayTimeSec(PlayerDataManager.GetPlayTimeSec() + delta);
			//시간 종료의 경우 무조건 갱신해주자.
			PlayerDataManager.UpdateRemainPlayKeySecNew(delta);
			PlayerDataManager.UpdateRemainHornSecNew(delta);
			PlayerDataManager.UpdatePvP11RemainPlayCountSec(delta);
			PlayerDataManager.UpdatePvP33RemainPlayCountSec(delta);
			PosAdventUI.UpdateRemainTime(delta);
			
			//////////////////////////////////////////////////////////////////////
			//서버와 시간정보 동기화가 필요한 시간 정보는 하단 블록에서 관리한다.
			
			int intTimeStamp = 0;
			
			// Whole seconds are released only once the pool exceeds 1.0. With 0.4 s frames the
			// pool goes 0.4, 0.8, 1.2; then intTimeStamp is 1 and about 0.2 remains. On most
			// frames intTimeStamp stays 0.
			m_AcumFloatTimeForInt += delta;
			if (m_AcumFloatTimeForInt > 1.0f)
			{
				intTimeStamp = (int)m_AcumFloatTimeForInt;
				m_AcumFloatTimeForInt -= intTimeStamp;
			}
			
			
				
			bool anEventRemove = false;
					
			List<PlayerDataManager.STimeEvent> aTimeEvent = PlayerDataManager.GetTimeEventList();
			// Walking backwards lets entries be removed without skipping the one that moves into
			// the freed index.
			for (int i = aTimeEvent.Count - 1; i >= 0; i--)
			{
				PlayerDataManager.STimeEvent timeEvent = aTimeEvent[i];				
				timeEvent.m_RemainTimeSec -= delta;
				if (timeEvent.m_RemainTimeSec <= 0f)
				{
					aTimeEvent.Remove(aTimeEvent[i]);
					timeEvent = null;
					
					anEventRemove = true;
				}
			}
			
			// The buff UI is told to refresh only in the lobby, and only on frames where at least
			// one time event ran out.
			if (anEventRemove == true && Application.loadedLevelName == "03_LobbyScene")
			{
				EventBuffUI.SetRefreshUI();
			}

			
			// Season events and buff potions run out the same way, with no UI refresh.
			List<PlayerDataManager.SSeasonEvent> seasonEventList = PlayerDataManager.GetSeasonEventList();
			for (int i = seasonEventList.Count - 1; i >= 0; --i)
			{
				PlayerDataManager.SSeasonEvent seasonEvent = seasonEventList[i];
				
				seasonEvent.m_RemainTimeSec -= delta;
				
				if (seasonEvent.m_RemainTimeSec <= 0)
				{
					seasonEventList.Remove(seasonEventList[i]);
					seasonEvent = null;
				}
			}
			
			List<PlayerDataManager.SBuffPotion> aBuffPotion = PlayerDataManager.GetBuffPotionList();
			for (int i = aBuffPotion.Count - 1; i >= 0; i--)
			{
				PlayerDataManager.SBuffPotion buffPotion = aBuffPotion[i];				
				buffPotion.m_RemainTimeSec -= delta;
				if (buffPotion.m_RemainTimeSec <= 0)
				{
					aBuffPotion.Remove(aBuffPotion[i]);
					buffPotion = null;
				}
			}
			
			
			// The GVG step time uses the real delta and stops at zero.
			float oldGVGStepRemainTime = PlayerDataManager.GetGVGStepRemainTime();
			oldGVGStepRemainTime -= delta;
			
			if (oldGVGStepRemainTime <= 0.0f)
			{
				oldGVGStepRemainTime = 0.0f;
			}
			PlayerDataManager.SetGVGStepRemainTime(oldGVGStepRemainTime);
			
			
			// Unlike the timers above, this one moves only in whole seconds.
			float oldPvP11RemainTimeForPVPOpen = PlayerDataManager.GetPvP11RemainTimeForPVPOpen();
			oldPvP11RemainTimeForPVPOpen -= intTimeStamp;		//여기서 사용하는 것이 본격적인 intTimeStamp 사용지점.
			
			if (oldPvP11RemainTimeForPVPOpen <= 0.0f)
			{
				oldPvP11RemainTimeForPVPOpen = 0.0f;			//자주 호출된다.
			}
			PlayerDataManager.SetPvP11RemainTimeForPVPOpen(oldPvP11RemainTimeForPVPOpen);

			//길드 공성전 
            GvGSiegeManager.UpdateSiegeStateRemainSec(delta);
            GvGSiegeManager.UpdateSiegeMembersLockTime(delta);

			// Everything in this block moves in whole seconds and only in the lobby, so time spent
			// in other scenes is not subtracted from these timers.
			if (Application.loadedLevelName == "03_LobbyScene")
			{
				//Daily
				List<PlayerDataManager.ActiveDailyEvent> aDailyEvent = PlayerDataManager.GetDailyEventList();
				for (int i = 0; i < aDailyEvent.Count; ++i)
				{
					aDailyEvent[i].m_RemainTimeSec -= intTimeStamp;
					
					if (aDailyEvent[i].m_RemainTimeSec < 0.0f)
					{
						aDailyEvent[i].m_RemainTimeSec = 0.0f;
					}
				}
				
				//Friend
				List<PlayerDataManager.PlatformFriendInfo> aList = PlayerDataManager.GetPlatformFriendInfoList();
				for (int i = 0; i < aList.Count; ++i)
				{
					// Last-connect times count up, while the cooldowns count down and stop at
					// zero.
					aList[i].m_LastConnectSec += intTimeStamp;
					
					aList[i].m_FriendShipCoolTime -= intTimeStamp;
					if (aList[i].m_FriendShipCoolTime < 0)
					{
						aList[i].m_FriendShipCoolTime = 0;
					}
					
					aList[i].m_BattleInviteCoolTime -= intTimeStamp;
					if (aList[i].m_BattleInviteCoolTime < 0)
					{
						aList[i].m_BattleInviteCoolTime = 0.0f;
					}
					
					aList[i].m_FriendSpawnCooltime -= intTimeStamp;
					if (aList[i].m_FriendSpawnCooltime < 0)
					{
						aList[i].m_FriendSpawnCooltime = 0;
					}
				}
				
				List<PlayerDataManager.GameFriendInfo> aList2 = PlayerDataManager.GetGameFriendInfoList();
				for (int i = 0; i < aList2.Count; ++i)
				{
					aList2[i].m_LastConnectSec += intTimeStamp;
					aList2[i].m_FriendShipCoolTime -= intTimeStamp;
					if (aList2[i].m_FriendShipCoolTime < 0)
					{
						aList2[i].m_FriendShipCoolTime = 0;
					}
					
					aList2[i].m_FriendSpawnCooltime -= intTimeStamp;
					if (aList2[i].m_FriendSpawnCooltime < 0)
					{
						aList2[i].m_FriendSpawnCooltime = 0;
					}
				}
				
				
				//친구승락 대기자들의 시간체크
				List<PlayerDataManager.GameFriendInfo> aReadyAccList = PlayerDataManager.GetGameReadyAcceptInfoList();
				for (int i = 0;i < aReadyAccList.Count; ++i)
				{
					aReadyAccList[i].m_LastConnectSec += intTimeStamp;
				}

                //Mailbox 
                List<MailBoxUI.MailUnitInfo> aMailList = MailBoxUI.GetMailList();
				// A mail is deleted only once its time drops below zero, so a mail at exactly zero
				// survives one more step. Walking backwards keeps unvisited indexes valid if the
				// deletion shrinks this list.
				for (int i = aMailList.Count - 1; i >= 0; i-- )
				{
					aMailList[i].remainSec -= intTimeStamp;
					
					if (aMailList[i].remainSec < 0)
					{
						aMailList[i].remainSec = 0;
                        MailBoxUI.DeleteMailBoxUnit(aMailList[i].uId);
					}
				}

			}
			
				
		}
	}

}
