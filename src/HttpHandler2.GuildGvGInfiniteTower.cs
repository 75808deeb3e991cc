using UnityEngine;
using System.Collections.Generic;
using LitJson;
using NetMessages;

//-----------------------------------------------------------------------------------------
// HttpHandler2 : guild extras (42x), GvG entry (436-440), infinity tower (370-374)
//-----------------------------------------------------------------------------------------
public partial class HttpHandler2
{
	public int WaitFor_LeaveGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);

		LeaveGuildAns msg = JsonMapper.ToObject<LeaveGuildAns>( json );

		// The chat server is told with the id from the reply, before the guild UI clears
		// GuildManager.
		TcpSendHelper.Instance.sendMsg_LeaveGuildNoticeReq( (uint)msg.guildid );

		if( SendMessageToObject( "PF_GuildUI", "RecvAwayGuild" ) == false )
		{
			GuildManager.Reset();
		}

		return 1;
	}

	public int WaitFor_LearnGuildSkill(string json)
	{
		UIHelper.ShowWaitWnd (false);

		LearnGuildSkillAns msg = JsonMapper.ToObject<LearnGuildSkillAns>( json );

		// Level and points come from the reply, not from the local +1 of the local test path:
		// skillpt is the guild's points, the remaining ones those not used.
		GuildManager.SetSkillInfo( msg.skillcd, msg.skilllvl );
		GuildManager.SetRemainSkillPoint( msg.skillpt - msg.usedskillpt );
		GuildManager.SetUsedSkillPoint( msg.usedskillpt );

		SendMessageToObject( "PF_GuildSkillUpgradeUI", "RecvLearnSkill" );

		return 1;
	}

	public int WaitFor_ResetGuildSkill(string json)
	{
		UIHelper.ShowWaitWnd (false);

		ResetGuildSkillAns msg = JsonMapper.ToObject<ResetGuildSkillAns>( json );

		// Every level goes back to 0 and all points return as unspent; totalpt is that total.
		GuildManager.ResetSkillInfo();
		GuildManager.SetRemainSkillPoint( msg.totalpt );
		GuildManager.SetUsedSkillPoint( 0 );
		PlayerDataManager.SetRuby( msg.rubyamt );

		SendMessageToObject( "PF_GuildSkillUpgradeUI", "RecvResetSkill" );

		return 1;
	}

	public int WaitFor_CancelJoinGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);

		CancelJoinGuildAns msg = JsonMapper.ToObject<CancelJoinGuildAns>( json );

		GameObject tempObj = GameObject.Find("PF_GuildUI");
		if( tempObj != null )
		{
			tempObj.SendMessage( "RecvCancelJoinGuild" );
		}else
		{
			GuildManager.Reset();
			Debug.Log("Error : Not Found PF_GuildUI, guildid : " + msg.guildid);
		}

		return 1;
	}

	public int WaitFor_ExtendGuildMember(string json)
	{
		UIHelper.ShowWaitWnd (false);

		ExtendGuildMemberAns msg = JsonMapper.ToObject<ExtendGuildMemberAns>( json );

		// The expansion is paid from the guild fund, so coinamt is the fund left afterwards.
		GuildManager.SetMaxMemberNum( msg.maxno );
		GuildManager.SetGuildFundNum( msg.coinamt );

		UIHelper.PopupUI_SmallOk( 635 , null , new object[] { GuildManager.GetMaxMemberNum() } );

		SendMessageToObject( "PF_GuildUI", "RecvGuildInfoBase" );

		return 1;
	}

	public int WaitFor_ChangeGuildMemLvl(string json)
	{
		UIHelper.ShowWaitWnd (false);

		ChangeGuildMemLvlAns msg = JsonMapper.ToObject<ChangeGuildMemLvlAns>( json );

		// The sub-master list is the only local record of member ranks.
		List<int> smList = GuildManager.GetSubMasterAccountList();
		smList.Remove( msg.memacctid );
		if( msg.lvl == (int)EnumDefine.GuildMemberT.SUB_GUILDMASTER )
		{
			smList.Add( msg.memacctid );
		}

		SendMessageToObject( "PF_GuildUI", "RecvGuildInfoBase", "PushBackBtn" );

		return 1;
	}

	public int WaitFor_DonationGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);

		DonationGuildAns msg = JsonMapper.ToObject<DonationGuildAns>( json );

		// tdonation is the guild's new fund total, donation the gold this player gave.
		GuildManager.SetGuildFundNum( msg.tdonation );
		PlayerDataManager.SetGold( PlayerDataManager.GetGold() - msg.donation );

		TcpSendHelper.Instance.sendMsg_ChangeGuildDoantionReq( (uint)msg.guildid, (uint)msg.tdonation );

		SendMessageToObject( "PF_GuildUI", "RecvGuildInfoBase" );

		return 1;
	}

	public int WaitFor_LevelupGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);

		LevelupGuildAns msg = JsonMapper.ToObject<LevelupGuildAns>( json );

		// The level-up is paid from the guild fund; donation is the fund left afterwards.
		GuildManager.SetGuildLevel( msg.lvl );
		GuildManager.SetGuildFundNum( msg.donation );

		SendMessageToObject( "PF_GuildUI", "RecvGuildInfoBase" );

		return 1;
	}

	public int WaitFor_SearchGuild(string json)
	{
		UIHelper.ShowWaitWnd (false);

		SearchGuildAns msg = JsonMapper.ToObject<SearchGuildAns>( json );

		GuildRankingUI.GuildRankUnit info = new GuildRankingUI.GuildRankUnit();
		info.m_ID				= msg.guildid;
		info.m_Name				= msg.name;
		info.m_MasterName		= msg.masternm;
		info.m_Lv				= msg.lvl;
		info.m_Exp				= msg.exp;
		info.m_Ranking			= msg.rankno;
		info.m_EmblemLayer1		= msg.markcd1;
		info.m_EmblemLayer2		= msg.markcd2;
		info.m_CurMemberNum		= msg.curpcnt;
		info.m_MaxMemberNum		= msg.maxpcnt;
		info.m_TotalGuildFund	= msg.donation;
		info.m_TitleMsg			= msg.desc;

		// The search is sent from whichever ranking list is open; the result replaces its rows.
		GuildUI guildUI = FindGuildUI();
		if( guildUI == null )
		{
			return 1;
		}

		if( guildUI.m_PvpGuildRankingObj != null && guildUI.m_PvpGuildRankingObj.activeSelf )
		{
			PvPGuildRankingUI rankingUI = guildUI.m_PvpGuildRankingObj.GetComponent<PvPGuildRankingUI>();
			rankingUI.ResetGuildRankList();
			rankingUI.GetGuildRankList().Add( info );
			rankingUI.RecvSearchGuildInfo();
		}
		else if( guildUI.m_AllGuildRankingObj != null )
		{
			GuildRankingUI rankingUI = guildUI.m_AllGuildRankingObj.GetComponent<GuildRankingUI>();
			rankingUI.ResetGuildRankList();
			rankingUI.GetGuildRankList().Add( info );
			rankingUI.RecvSearchGuildInfo();
		}

		return 1;
	}

	public int WaitFor_GuildRankList(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GuildRankListAns msg = JsonMapper.ToObject<GuildRankListAns>( json );

		GuildUI guildUI = FindGuildUI();
		if( guildUI == null || guildUI.m_AllGuildRankingObj == null )
		{
			return 1;
		}

		GuildRankingUI rankingUI = guildUI.m_AllGuildRankingObj.GetComponent<GuildRankingUI>();

		// An empty page means every page has arrived.
		if( msg.lists == null || msg.lists.Count == 0 )
		{
			rankingUI.SetAllRankAllRecv();
		}
		else
		{
			AddGuildRankRows( rankingUI.GetGuildRankList(), msg.lists );
		}

		rankingUI.RecvGuildRankInfo();

		return 1;
	}

	public int WaitFor_GuildPvPRankList(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GuildPvPRankListAns msg = JsonMapper.ToObject<GuildPvPRankListAns>( json );

		GuildUI guildUI = FindGuildUI();
		if( guildUI == null || guildUI.m_PvpGuildRankingObj == null )
		{
			return 1;
		}

		PvPGuildRankingUI rankingUI = guildUI.m_PvpGuildRankingObj.GetComponent<PvPGuildRankingUI>();

		if( msg.lists == null || msg.lists.Count == 0 )
		{
			rankingUI.SetAllRankAllRecv();
		}
		else
		{
			AddGuildRankRows( rankingUI.GetGuildRankList(), msg.lists );
		}

		rankingUI.RecvGuildRankInfo();

		return 1;
	}

	public int WaitFor_ChangeGuildMaster(string json)
	{
		UIHelper.ShowWaitWnd (false);

		ChangeGuildMasterAns msg = JsonMapper.ToObject<ChangeGuildMasterAns>( json );

		// The new master leaves the sub-master list, and this player's own rank is worked out
		// again the way the guild info reply does it.
		GuildManager.SetGuildMasterName( msg.masternm );
		GuildManager.GetSubMasterAccountList().Remove( msg.masterid );

		if( GuildManager.IsGuildMaster() )
			GuildManager.SetMemberT( EnumDefine.GuildMemberT.GUILDMASTER );
		else if( GuildManager.IsSubGuildMaster() )
			GuildManager.SetMemberT( EnumDefine.GuildMemberT.SUB_GUILDMASTER );
		else
			GuildManager.SetMemberT( EnumDefine.GuildMemberT.NORMAL );

		UIHelper.PopupUI_SmallOk( 639, null, msg.masternm );

		TcpSendHelper.Instance.sendMsg_ChangeGuildMasterNoticeReq( (uint)msg.guildid, msg.masternm );

		SendMessageToObject( "PF_GuildUI", "RecvGuildInfoBase", "PushBackBtn" );

		return 1;
	}

	public int WaitFor_ChargeGuildExp(string json)
	{
		UIHelper.ShowWaitWnd (false);

		ChargeGuildExpAns msg = JsonMapper.ToObject<ChargeGuildExpAns>( json );

		// The charge is paid in rubies and refills the guild energy (the daily guild exp).
		PlayerDataManager.SetRuby( msg.curruby );
		GuildManager.SetRemainGuildEnergy( msg.exp );

		UIHelper.PopupUI_SmallOk( 644 );

		return 1;
	}

	public int WaitFor_GvGRequest(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GvGRequestAns msg = JsonMapper.ToObject<GvGRequestAns>( json );

		if( msg.result == 200 )
		{
			// The entry is registered, so the entry popup closes.
			SendMessageToObject( "PF_GvGEntry_PopupUI", "PushCancelBtn" );
		}
		else
		{
			string notice = "Status Error : " + msg.result.ToString();
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, notice , 0f );
		}

		return 1;
	}

	public int WaitFor_GvGRequestView(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GvGRequestViewAns msg = JsonMapper.ToObject<GvGRequestViewAns>( json );

		GameObject tempObj = GameObject.Find("PF_GvGEntry_PopupUI");
		if( tempObj == null )
		{
			Debug.Log("Error : Not Found PF_GvGEntry_PopupUI");
			return 1;
		}

		GvGEntry_PopupUI gvgEntryPopup = tempObj.GetComponent<GvGEntry_PopupUI>();
		if( gvgEntryPopup == null )
		{
			Debug.Log("Error : Not Found GvGEntry_PopupUI Script");
			return 1;
		}

		// Members already registered for this guild are shown as picked.
		List<GvGEntry_PopupUI.GuildMemberUnit> guildMemberList = gvgEntryPopup.GetGuildMemberList();
		if( msg.member != null )
		{
			for( int i = 0; i < msg.member.Length; i++ )
			{
				GvGEntry_PopupUI.GuildMemberUnit unit = guildMemberList.Find( x => x.m_AccountId == msg.member[i].aid );
				if( unit != null )
				{
					unit.m_GuildPvPEntry = true;
				}
			}
		}

		gvgEntryPopup.RecvGvGRequestView();

		return 1;
	}

	/// <summary>
	/// The cancel reply carries no data.
	/// </summary>
	public int WaitFor_GvGRequestCancel(string json)
	{
		UIHelper.ShowWaitWnd (false);

		return 1;
	}

	public int WaitFor_GvGMatchView(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GvGMatchViewAns msg = JsonMapper.ToObject<GvGMatchViewAns>( json );

		// The GvG room to join later (GVGReadyScene connects with it).
		PlayerDataManager.SetRoomID( msg.rid );

		List<GvGManager.MemberUnit> memberList = GvGManager.GetGvGMemberList();
		List<GvGManager.MemberUnit> memberListEnemy = GvGManager.GetGvGMemberList_Enemy();
		memberList.Clear();
		memberListEnemy.Clear();
		AddGvGMatchMembers( memberList, msg.myteam );
		AddGvGMatchMembers( memberListEnemy, msg.enemyteam );

		if( CommonHelper.GetSetMvType == EnumDefine.GvGMatchingViewType.Min )
		{
			SendMessageToObject( "PF_GvGRival_PopupUI", "RecvGuildMemberInfo" );
		}
		else
		{
			SDebug.Log("Error : GvGMatchingViewType : " + CommonHelper.GetSetMvType);
		}

		return 1;
	}

	/// <summary>
	/// The match result itself reaches the client over the game socket (GvGEndBc); this reply
	/// only confirms that the server recorded it.
	/// </summary>
	public int WaitFor_GvGEnd(string json)
	{
		UIHelper.ShowWaitWnd (false);

		GvGEndAns msg = JsonMapper.ToObject<GvGEndAns>( json );

		if( msg.result != 200 )
		{
			string notice = "Status Error : " + msg.result.ToString();
			UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.Min, notice , 0f );
		}

		return 1;
	}

	public int WaitFor_InfiniteTowerStart(string json)
	{
		UIHelper.ShowWaitWnd(false);

		InfiniteTowerStartAns ans = JsonMapper.ToObject<InfiniteTowerStartAns>(json);

		// As for the instant clear, hornamt is the private tower ticket or the shared horn.
		if (GeneralDefine.m_bUseInfinityTowerPrivateTicket)
		{
			PlayerDataManager.SetInfinityTowerTicket(ans.hornamt);
		}
		else
		{
			PlayerDataManager.SetHorn(ans.hornamt);
			PlayerDataManager.SetRemainHornSec(ans.horntm);
		}

		PlayerDataManager.ClearGamePlayerInfo();

		PlayerDataManager.ResetTimeEventList();
		if (ans.timeevt != null && ans.timeevt.Count > 0)
		{
			for (int i = 0; i < ans.timeevt.Count; i++)
			{
				PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ans.timeevt[i].id, ans.timeevt[i].sec, ans.timeevt[i].desc);
			}
		}

		PlayerDataManager.ResetSeasonEventList();
		if (ans.seasonevt != null && ans.seasonevt.Count > 0)
		{
			for (int i = 0; i < ans.seasonevt.Count; i++)
			{
				PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ans.seasonevt[i].id, (float)ans.seasonevt[i].sec, string.Empty);
			}
		}

		bool isFirstLogin = PlayerDataManager.IsFirstContentsLogin(EnumDefine.GameModeT.INFINITY_TOWER);
		if (isFirstLogin == true)
		{
			PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.INFINITY_TOWER, false);
		}
		TapjoyHelper.TrackEvent_PlayStyleContents(EnumDefine.GameModeT.INFINITY_TOWER, ans.stagecd, isFirstLogin);
		TapjoyHelper.TrackEvent_PlayStyleSingleplay(EnumDefine.GameModeT.INFINITY_TOWER, ans.stagecd);

		// The run starts from the lobby's tower screen, or again from the result screen inside
		// the tower scene.
		GameObject towerUIObj = GameObject.Find("PF_InfinityTower");
		GameObject resultObj = GameObject.Find("_InfinityTowerScene_Result");
		if (towerUIObj != null && towerUIObj.activeSelf)
		{
			towerUIObj.GetComponent<InfinityTowerUI>().RecvInfinityTowerStart(ans.stagecd, (EnumDefine.JobT)ans.charjobcd);
		}
		else if (resultObj != null)
		{
			InfinityTowerScene_Result sceneResult = resultObj.GetComponent<InfinityTowerScene_Result>();
			sceneResult.m_ResultUIObj.GetComponent<InfinityTowerResultUI>().RecvInfinityTowerRetry(ans.stagecd, (EnumDefine.JobT)ans.charjobcd);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_InfinityTower");
		}

		return 1;
	}

	public int WaitFor_InfiniteTowerEnd(string json)
	{
		UIHelper.ShowWaitWnd(false);

		InfiniteTowerEndAns ans = JsonMapper.ToObject<InfiniteTowerEndAns>(json);

		// coin is the gold total after the run; it is applied when the result process ends.
		BattleManager.SetTotalGold(ans.coin);

		// score is the best score, so the result screen can tell a new record.
		PlayerDataManager.SetIFTowerMyScore(ans.score);
		PlayerDataManager.SetIFTowerMyRank(ans.rank);
		PlayerDataManager.SetIFTowerMaxUser(ans.playernum);
		PlayerDataManager.SetIFTowerMyPlayCount(ans.trycnt);

		// Potions used in the run: a stack count of 0 means the item is used up.
		if (ans.sitemlist != null)
		{
			for (int i = 0; i < ans.sitemlist.Count; i++)
			{
				if (ans.sitemlist[i].sc == 0)
				{
					ItemHelper.RemoveItem(EnumDefine.ItemGroupT.Min, ans.sitemlist[i].iid);
				}
				else
				{
					_BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Min, ans.sitemlist[i].iid, false);
					if (item != null)
					{
						item.SetStackCount(ans.sitemlist[i].sc);
					}
					else
					{
						SDebug.Log("Error - Not Found StackUpdateItem iid : " + ans.sitemlist[i].iid);
					}
				}
			}
		}

		GameObject resultObj = GameObject.Find("_InfinityTowerScene_Result");
		if (resultObj != null)
		{
			InfinityTowerScene_Result sceneResult = resultObj.GetComponent<InfinityTowerScene_Result>();
			sceneResult.RecvGameEnd();
		}
		else
		{
			SDebug.Log("Error : Not Found _InfinityTowerScene_Result");
		}

		return 1;
	}

	public int WaitFor_InfiniteTowerReward(string json)
	{
		UIHelper.ShowWaitWnd(false);

		InfiniteTowerRewardAns ans = JsonMapper.ToObject<InfiniteTowerRewardAns>(json);
		if (ans.result == 200)
		{
			PlayerDataManager.SetRuby(ans.rubyamt);
			PlayerDataManager.SetIFTowerRewardT(EnumDefine.WeekRewardT.RECV);

			GameObject towerUIObj = GameObject.Find("PF_InfinityTower");
			if (towerUIObj != null)
			{
				towerUIObj.SendMessage("RecvReward");
			}
		}
		else
		{
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, "Network Error : " + ans.result, 0);
		}

		return 1;
	}

	public int WaitFor_InfiniteTowerTotalRank(string json)
	{
		UIHelper.ShowWaitWnd(false);

		InfiniteTowerTotalRankAns ans = JsonMapper.ToObject<InfiniteTowerTotalRankAns>(json);

		List<InfinityTowerUI.RankInfo> rankList = InfinityTowerUI.GetAllRankList();
		GameObject towerUIObj = GameObject.Find("PF_InfinityTower");

		// An empty page means every page has arrived.
		if (ans.lists == null || ans.lists.Count == 0)
		{
			InfinityTowerUI.SetAllRankAllRecv();
			if (towerUIObj != null && towerUIObj.activeSelf == true)
			{
				towerUIObj.SendMessage("RecvAllRankData");
			}
		}
		else
		{
			for (int i = 0; i < ans.lists.Count; i++)
			{
				// A name already listed is skipped, so a page received twice adds nothing.
				if (rankList.Find(x => x.m_Name == ans.lists[i].n) != null)
					continue;

				InfinityTowerUI.RankInfo info = NewTowerRankInfo(ans.lists[i]);
				info.m_bKakao = false;
				if (PlayerDataManager.IsMyPlatformFriend(info.m_Name) == true)
				{
					info.m_ShowProfile = true;
				}
				rankList.Add(info);
			}

			if (towerUIObj != null && towerUIObj.activeSelf == true)
			{
				towerUIObj.SendMessage("RecvAllRankInfo");
			}
		}

		return 1;
	}

	public int WaitFor_InfiniteTowerKaKaoRank(string json)
	{
		UIHelper.ShowWaitWnd(false);

		InfiniteTowerKaKaoRankAns ans = JsonMapper.ToObject<InfiniteTowerKaKaoRankAns>(json);

		List<InfinityTowerUI.RankInfo> rankList = InfinityTowerUI.GetFriendRankList();
		if (ans.lists != null)
		{
			for (int i = 0; i < ans.lists.Count; i++)
			{
				InfinityTowerUI.RankInfo info = NewTowerRankInfo(ans.lists[i]);
				info.m_bKakao = GeneralDefine.m_UseKakao;

				// A platform friend shows its platform name and always its profile.
				PlayerDataManager.PlatformFriendInfo platformFriendInfo = PlayerDataManager.FindPlatformFriend(info.m_Name);
				if (platformFriendInfo != null)
				{
					info.m_KakaoName = platformFriendInfo.m_KakaoName;
					info.m_ShowProfile = true;
				}
				rankList.Add(info);
			}
		}

		GameObject towerUIObj = GameObject.Find("PF_InfinityTower");
		if (towerUIObj != null && towerUIObj.activeSelf == true)
		{
			towerUIObj.SendMessage("RecvFriendRankInfo");
		}

		return 1;
	}

	//-----------------------------------------------------------------------------------------

	/// <summary>
	/// Sends each message to the named object; when it is not in the scene, logs that and returns false.
	/// </summary>
	static bool SendMessageToObject(string objName, params string[] methodNames)
	{
		GameObject tempObj = GameObject.Find(objName);
		if( tempObj == null )
		{
			Debug.Log("Error : Not Found " + objName);
			return false;
		}
		for( int i = 0; i < methodNames.Length; i++ )
		{
			tempObj.SendMessage( methodNames[i] );
		}
		return true;
	}

	GuildUI FindGuildUI()
	{
		GameObject tempObj = GameObject.Find("PF_GuildUI");
		if( tempObj == null )
		{
			Debug.Log("Error : Not Found PF_GuildUI");
			return null;
		}
		return tempObj.GetComponent<GuildUI>();
	}

	/// <summary>
	/// tGuildRankData carries the SearchGuildAns members under one-letter names. A guild already
	/// listed is skipped, so a page received twice adds nothing.
	/// </summary>
	static void AddGuildRankRows(List<GuildRankingUI.GuildRankUnit> rankList, List<tGuildRankData> rows)
	{
		for( int i = 0; i < rows.Count; i++ )
		{
			tGuildRankData row = rows[i];
			if( rankList.Find( x => x.m_ID == row.i ) != null )
				continue;

			GuildRankingUI.GuildRankUnit info = new GuildRankingUI.GuildRankUnit();
			info.m_ID				= row.i;
			info.m_Name				= row.n;
			info.m_Exp				= row.e;
			info.m_Lv				= row.l;
			info.m_EmblemLayer1		= row.m1;
			info.m_EmblemLayer2		= row.m2;
			info.m_TitleMsg			= row.d;
			info.m_Ranking			= row.r;
			info.m_MasterName		= row.m;
			info.m_MaxMemberNum		= row.mc;
			info.m_CurMemberNum		= row.cp;
			info.m_TotalGuildFund	= row.damt;
			rankList.Add( info );
		}
	}

	static void AddGvGMatchMembers(List<GvGManager.MemberUnit> memberList, tGvGMatchMember[] members)
	{
		if( members == null )
			return;

		for( int i = 0; i < members.Length; i++ )
		{
			GvGManager.MemberUnit unit	= new GvGManager.MemberUnit();
			unit.m_AccountId			= members[i].aid;
			unit.m_JobT					= (EnumDefine.JobT)members[i].job;
			unit.m_Name					= members[i].nm;
			unit.m_Level				= members[i].lvl;
			unit.m_GuildId				= members[i].gid;
			unit.m_strGuildName			= members[i].gnm;
			unit.m_EmblemLayer1			= members[i].mark1;
			unit.m_EmblemLayer2			= members[i].mark2;
			memberList.Add( unit );
		}
	}

	/// <summary>
	/// One tower ranking row; pf 0 hides the profile and 1 shows it.
	/// </summary>
	static InfinityTowerUI.RankInfo NewTowerRankInfo(tRankingData row)
	{
		InfinityTowerUI.RankInfo info = new InfinityTowerUI.RankInfo();
		info.m_JobT = (EnumDefine.JobT)row.c;
		info.m_ProfilePath = row.p;
		info.m_UID = row.i;
		info.m_Name = row.n;
		info.m_Rank = row.r;
		info.m_Score = row.s;
		info.m_Level = row.lvl;
		info.m_PvpLevel = row.plvl;
		info.m_strGuildName = row.gnm;
		info.m_EmblemLayer1 = row.m1;
		info.m_EmblemLayer2 = row.m2;
		info.m_KakaoName = string.Empty;
		if (row.pf == 0)
			info.m_ShowProfile = false;
		else if (row.pf == 1)
			info.m_ShowProfile = true;
		return info;
	}
}
