/*
 * Handles the server's JSON answers for guild-versus-guild siege requests. Each WaitFor_ handler
 * closes the wait window, parses the reply with LitJson into its NetMessages answer type, writes
 * the data into static holders (GvGSiegeManager's own and enemy SiegeGuildInfo, PlayerDataManager,
 * GuildManager and lists kept on UI classes), then notifies a UI object by SendMessage when that
 * object is found and active. The ready and situation handlers create or refresh the
 * SiegeGuildInfo objects that the start and end handlers later read guild ids from without a null
 * check, so those must already be set before a battle starts. The start handler builds the battle
 * roster, sends a TCP relay request and loads the PvP scene; the end handler shows the result and
 * broadcasts an end relay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//-----------------------------------------------------------------------------------------
// HttpHandler2
//-----------------------------------------------------------------------------------------
public partial class HttpHandler2
{
    private enum ResultCode
    {
        SUCCESS                         = 1,   // 처리 완료 (HttpDispatcher: 0 이외는 성공)
        DB_ERROR                        = 201, // DB쿼리 에러
        NOT_FOUND_DATA_IN_SHEET         = 204, // 테이블의 정보 찾지 못했을때
        NULL_PARAMETER                  = 211, // 서버에서 필요한 파라미터값이 Null이거나 이상한 값이 왔을때
        AOS_PAY_ERROR                   = 214, // 구글 결제 승인 요청 에러
        IOS_PAY_ERROR                   = 215, // 애플 결제 승인 요청 에러
        LACK_OF_RUBY                    = 302, // 루비 부족
        NOT_FOUND_ACCOUNT               = 359, // 계정조회 실패
        CANNOT_BUY_PACKAGELIST          = 414, // 현재 패키지들을 구매 할 수 없음
    }


    /// <summary>
    /// Stores the own guild's siege preparation data. When no own info exists, or it exists with
    /// m_bInit false, a new SiegeGuildInfo is initialised, filled with SetInfo(true, ...) and
    /// registered. Otherwise the existing object is updated in place, so code already holding that
    /// reference sees the new values.
    /// </summary>
    public int WaitFor_GvGSiegeReadyInfo(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.GvGSiegeReadyInfoAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeReadyInfoAns>(json);


        if (GvGSiegeManager.GetMySiegeGuildInfo() == null || GvGSiegeManager.GetMySiegeGuildInfo().m_bInit == false)
        {
            GvGSiegeManager.SiegeGuildInfo mySiegeGuild = new GvGSiegeManager.SiegeGuildInfo();
            mySiegeGuild.Init();
            mySiegeGuild.SetInfo(true, ansdata.info, ansdata.gmi);
            GvGSiegeManager.SetMySiegeGuildInfo(mySiegeGuild);
        }
        else
        {
            GvGSiegeManager.GetMySiegeGuildInfo().SetInfo(true, ansdata.info, ansdata.gmi);
        }

        //Update UI
        GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
        // The refresh only happens when the lobby scene object exists and its siege menu is
        // active. Otherwise the data is only stored in GvGSiegeManager.
        if (lobbySceneObj != null)
        {
            LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
            GameObject goGvGSiegeMenuUI = lobbyScene.GetGvGSiegeMenuUI();
            if (goGvGSiegeMenuUI != null && goGvGSiegeMenuUI.activeSelf == true)
            {
                // SendMessage calls the method of that name on the components of the menu object.
                goGvGSiegeMenuUI.SendMessage("RecvSiegeReadyInfo");
            }
        }

        // Every handler in this class returns 1, whatever result the answer carries.
        return 1;
    }

    public int WaitFor_GvGSiegeSituationInfo(string json)
    {
        // The wait window is hidden before any result check, so it also closes on the early popup
        // returns below.
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeSituationInfoAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeSituationInfoAns>(json);

        // These two result codes show a popup (text ids 5600 and 5605) and return before either
        // guild's stored info is touched.
        if (ansdata.result == 459)
        {
            UIHelper.PopupUI_SmallOk(5600, null); //5600	공성 정보가 없습니다.
            return 1;
        }
        else if(ansdata.result == 463)
        {
            UIHelper.PopupUI_SmallOk(5605, null);
            return 1;
        }

        // This uses the same create-or-refresh pattern as WaitFor_GvGSiegeReadyInfo. The own guild
        // gets SetInfo(true, mg, mmi), and the enemy below gets SetInfo(false, eg, emi).
        if (GvGSiegeManager.GetMySiegeGuildInfo() == null || GvGSiegeManager.GetMySiegeGuildInfo().m_bInit == false)
        {
            GvGSiegeManager.SiegeGuildInfo mySiegeGuild = new GvGSiegeManager.SiegeGuildInfo();
            mySiegeGuild.Init();
            mySiegeGuild.SetInfo(true, ansdata.mg, ansdata.mmi);
            GvGSiegeManager.SetMySiegeGuildInfo(mySiegeGuild);
        }
        else
        {
            GvGSiegeManager.GetMySiegeGuildInfo().SetInfo(true, ansdata.mg, ansdata.mmi);
        }

        if (GvGSiegeManager.GetEnemySiegeGuildInfo() == null || GvGSiegeManager.GetEnemySiegeGuildInfo().m_bInit == false)
        {
            GvGSiegeManager.SiegeGuildInfo enemySiegeGuild = new GvGSiegeManager.SiegeGuildInfo();
            enemySiegeGuild.Init();
            enemySiegeGuild.SetInfo(false, ansdata.eg, ansdata.emi);
            GvGSiegeManager.SetEnemySiegeGuildInfo(enemySiegeGuild);
        }
        else
        {
            GvGSiegeManager.GetEnemySiegeGuildInfo().SetInfo(false, ansdata.eg, ansdata.emi);
        }

        //Update UI
        GameObject progressUIObj = GameObject.Find("PF_GvG_Siege_ProgressUI");
        // If the progress UI is absent or inactive, the lobby siege menu is told to refresh its
        // play info. If the progress UI is showing, only it receives RecvDefendersInfo.
        if (progressUIObj == null || progressUIObj.activeSelf == false)
        {
            GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
            if (lobbySceneObj != null)
            {
                LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
                GameObject goGvGSiegeMenuUI = lobbyScene.GetGvGSiegeMenuUI();
                if (goGvGSiegeMenuUI != null && goGvGSiegeMenuUI.activeSelf == true)
                {
                    goGvGSiegeMenuUI.SendMessage("RecvSiegePlayinfo");
                }
            }
        }
        else
        {
            progressUIObj.SendMessage("RecvDefendersInfo");
        }



        return 1;
    }

    public int WaitFor_GvGSiegeLog(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeLogAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeLogAns>(json);

		// The battle log list is shared and static on GvGSiegeBattleLogUI. It is emptied on each
		// answer, so it holds only the latest server list, not an accumulation.
		List<GvGSiegeBattleLogUI.BattleLog> battleLogs = GvGSiegeBattleLogUI.GetBattleLogList();
		if(battleLogs != null)
		battleLogs.Clear();

		if(ansdata.llist != null) // log 정보가 있을 경우
		{
			// for append to last
			// this fuction do for only ui
			ansdata.llist.Reverse();
			for (int i = 0; i < ansdata.llist.Count; i++) 
			{
				GvGSiegeBattleLogUI.BattleLog bl = new GvGSiegeBattleLogUI.BattleLog();
				bl.m_Index = i;
				bl.m_Time = ansdata.llist[i].sdate;
				bl.m_AttackerName = ansdata.llist[i].nm;
				bl.m_bWin = ansdata.llist[i].iswin;
				bl.m_GainMedalCnt = ansdata.llist[i].medal;
				battleLogs.Add(bl);
			}
		}
        
        //Update UI
        GameObject battleLogUIObj = UIHelper.GetSiegePopUpBattleLogUI();
        // The popup is looked up through UIHelper rather than by name, and it is notified only
        // while active.
        if (battleLogUIObj != null && battleLogUIObj.activeSelf == true)
        {
            battleLogUIObj.SendMessage("RecvBattleLogList");
        }

        return 1;
    }

	public int WaitFor_GvGSiegeStart(string json)
	{
		UIHelper.ShowWaitWnd(false);

		NetMessages.GvGSiegeStartAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeStartAns> (json);

		// This result code shows popup 5589 and returns before any player or mode data has
		// changed.
		if (ansdata.result == 431)
		{
			UIHelper.PopupUI_SmallOk(5589, null);
			return 1;
		}
        
        // The stage id is folded into 1..5 for non-negative input. For example, stageid 12 gives
        // 12 % 5 = 2, which becomes stage 3. A negative stageid keeps its sign under C# %, so -1
        // would give stage 0.
        PlayerDataManager.SetStageID(ansdata.stageid % 5 + 1);
		PlayerDataManager.SetStageClearT (EnumDefine.StageClearT.GVG_SIEGE);
		PlayerDataManager.SetGameModeT (EnumDefine.GameModeT.GVG_SIEGE);
		PlayerDataManager.SetGameRoomT (EnumDefine.GameRoomT.PARTY);

		//pvp에서 참조될 OwnerAccoundId
		PlayerDataManager.SetSuperPeerId (PlayerDataManager.GetAccountID ());

		//save
		PlayerDataManager.ClearGamePlayerInfo ();
		for (int i = 0; i < ansdata.epi.Length; ++i) 
		{
			//save
			PlayerDataManager.GamePlayerInfo gamePlayerInfo = new PlayerDataManager.GamePlayerInfo ();

            gamePlayerInfo.m_AccountId = ansdata.epi[i].acctid;
			gamePlayerInfo.m_JobT = (EnumDefine.JobT)ansdata.epi[i].job;
			gamePlayerInfo.m_HairIndex = ansdata.epi[i].headcd;
			gamePlayerInfo.m_FaceIndex = ansdata.epi[i].facecd;
			gamePlayerInfo.m_ProfilePath = string.Empty;
			gamePlayerInfo.m_Lv = ansdata.epi[i].level;
			gamePlayerInfo.m_NickName = ansdata.epi[i].name;

			// The local player becomes battle id 1, team 1 and host, with the AI flag off. Every
			// other player gets battle id 2, is not host and has the AI flag on, and keeps
			// whatever m_TeamId the new object starts with.
			if (PlayerDataManager.GetAccountID () == ansdata.epi [i].acctid) 
			{
				gamePlayerInfo.m_BattleId = 1;
				gamePlayerInfo.m_TeamId = 1;
				gamePlayerInfo.m_bHost = true;
				gamePlayerInfo.m_bAiInPvPPrivate = false;
			}
			else
			{
				gamePlayerInfo.m_BattleId = 2;
				gamePlayerInfo.m_bHost = false;
				gamePlayerInfo.m_bAiInPvPPrivate = true;
			}

			gamePlayerInfo.m_bRevive = false;
			gamePlayerInfo.m_bShowProfile = false;

			//rune 정보
			if(ansdata.epi[i].runes != null)
			{
				for(int j=0; j<ansdata.epi[i].runes.Count; j++)
				{
					_BaseItem runeInfo = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ansdata.epi[i].runes[j], ref runeInfo, null, null, null);
					gamePlayerInfo.m_RuneList.Add(runeInfo);
				}
			}

			//item 정보
			List<_BaseItem> equipList = new List<_BaseItem>();
			List<_BaseItem> costumeList = new List<_BaseItem>();
			if(ansdata.epi[i].items != null)
			{
				for(int j=0; j<ansdata.epi[i].items.Count; j++)
				{
					int slot = ansdata.epi[i].items[j].slot;

					_BaseItem itemInfo = null;
					// Slots 0 through 8 fill the existing m_EquipInfo element, and that same
					// object is also added to equipList. Any other slot, negative or 9 and above,
					// gets a new _BaseItem appended to m_SubPartsInfo. For example, slot 3 fills
					// m_EquipInfo[3], while slot 12 becomes a sub part.
					if(slot >= 0 && slot < 9)
					{
						itemInfo = gamePlayerInfo.m_EquipInfo[slot];
						equipList.Add(gamePlayerInfo.m_EquipInfo[slot]);
					}
					else
					{
						itemInfo = new _BaseItem();
						gamePlayerInfo.m_SubPartsInfo.Add(itemInfo);
					}

					// equipList grows as the loop runs, so each call sees only the equip items
					// handled so far. costumeList is still empty during this loop, because
					// costumes are read after it.
					CommonHelper.SetBaseItemInfo(ansdata.epi[i].items[j], ref itemInfo, gamePlayerInfo.m_RuneList, equipList, costumeList);
				}
			}
			
			//costume 정보
			if(ansdata.epi[i].ecitem != null)
			{
				for(int j=0; j<ansdata.epi[i].ecitem.Count; j++)
				{
					int slot = ansdata.epi[i].ecitem[j].slot;
					// The costume element is added to costumeList before it is filled, and it is
					// then filled in place through its array slot. The slot value indexes
					// m_CostumeEquipInfo directly.
					costumeList.Add(gamePlayerInfo.m_CostumeEquipInfo[slot]);
					CommonHelper.SetCostumeItemInfo(ansdata.epi[i].ecitem[j], ref gamePlayerInfo.m_CostumeEquipInfo[slot], equipList, costumeList);
				}
			}

			//pet 정보
			if( ansdata.epi[i].pets != null )
			{
                for ( int j = 0; j < ansdata.epi[i].pets.Count; ++j )
				{
					int slot = ansdata.epi[i].pets[j].slot;
					// The pet's slot indexes m_PetEquipInfo directly, and the element is filled in
					// place by reference.
					CommonHelper.SetPetItemInfo(ansdata.epi[i].pets[j], ref gamePlayerInfo.m_PetEquipInfo[slot]);
				}
			}

			//skill 정보
			if(ansdata.epi[i].skills != null)
			{
                // Each skill entry becomes a new SkillInfo holding its id and level, appended in
                // reply order.
                for ( int j = 0; j < ansdata.epi[i].skills.Count; ++j )
				{
					PlayerDataManager.SkillInfo skill = new PlayerDataManager.SkillInfo ();
					skill.m_Id = ansdata.epi [i].skills [j].scd;
					skill.m_Lv = ansdata.epi [i].skills [j].lvl;
					gamePlayerInfo.m_SkillInfo.Add (skill);
				}
			}
            
			//길드 정보
			gamePlayerInfo.m_GuildID = ansdata.epi[i].guildid;
			gamePlayerInfo.m_GuildName = ansdata.epi[i].guildname;
			gamePlayerInfo.m_GuildEmblemLayer1 = ansdata.epi[i].guildmark1;
            gamePlayerInfo.m_GuildEmblemLayer2 = ansdata.epi[i].guildmark2;

            //길드 스킬 정보
            if (ansdata.epi[i].guildskills != null)
            {
                // Guild skills are copied the same way as skills, into m_GuildSkillInfo.
                for (int j = 0; j < ansdata.epi[i].guildskills.Count; ++j)
                {
                    GuildManager.GSkillInfo skill = new GuildManager.GSkillInfo();
                    skill.m_Id = ansdata.epi[i].guildskills[j].scd;
                    skill.m_Lv = ansdata.epi[i].guildskills[j].lvl;
                    gamePlayerInfo.m_GuildSkillInfo.Add(skill);
                }
            }
            //
            GvGSiegeManager.SiegeGuildInfo enemySiegeGuildInfo = GvGSiegeManager.GetEnemySiegeGuildInfo();
            // If the enemy guild lists this account as a defender flagged m_IsDummy, the received
            // nickname is dropped. A text id is then looked up from the enemy guild level, and a
            // returned id of 0 leaves the name empty.
            if (enemySiegeGuildInfo != null)
            {
                GvGSiegeManager.DefenderInfo CheckDummy = enemySiegeGuildInfo.findDefender(gamePlayerInfo.m_AccountId);
                if (CheckDummy != null)
                {
                    if (CheckDummy.m_IsDummy == true)
                    {
                        gamePlayerInfo.m_NickName = string.Empty;
                        int svrDataIndex = FileManager.findSiegeDummyName(GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildLv);
                        if (svrDataIndex != 0)
                        {
                            gamePlayerInfo.m_NickName = FileManager.findTextDataFromId(svrDataIndex).name;
                        }
                    }
                }
            }

            //
            PlayerDataManager.AddGamePlayerInfo (gamePlayerInfo);

            // SetCurDefender is called once for each player other than the local account, in epi
            // order.
            if (gamePlayerInfo.m_AccountId != PlayerDataManager.GetAccountID ())
            {
                GvGSiegeManager.SetCurDefender(gamePlayerInfo.m_AccountId);
            }
        }

        // The relay request carries the own guild id, the enemy guild id and the current
        // defender's account id, each cast to uint. It is sent before the PvP scene load starts.
        TcpSendHelper.Instance.sendMsg_SiegeStartRelayReq((uint)GvGSiegeManager.GetMySiegeGuildInfo().m_GuildId, (uint)GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildId, (uint)GvGSiegeManager.GetCurDefender().m_AccountId);

        ResetScene.LoadLevel("06_PvPScene", true);
		return 1;
	}

    public int WaitFor_GvGSiegeEnd(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeEndAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeEndAns>(json);

        // Only iswin equal to 1 counts as a win; any other value is recorded as a loss.
        PvPScene_Result.SetPvpResult((ansdata.iswin==1)?EnumDefine.PvpResult.eWin:EnumDefine.PvpResult.eLose );
        EnumDefine.JobT targetJobT = PlayerDataManager.GetActiveJobT();

        PlayerDataManager.HeroInfo heroData = PlayerDataManager.GetHeroInfo(targetJobT);

        // The PvP scene is switched to its Result process before either scene object is notified.
        PvPSceneManager.ChangeProcess(PvPSceneManager.eProcess.Result);

        // Type 1 notifies the result object with RecvGameEnd, and type 2 notifies the PvP scene
        // with RecvGiveupGame. Any other type notifies neither, but the end relay below is still
        // sent.
        if(ansdata.type == 1)
        {
            GameObject pvpResultObj = GameObject.Find("_PvPScene_Result");
            if (pvpResultObj != null)
            {
                PvPScene_Result pvpResult = pvpResultObj.GetComponent<PvPScene_Result>();
                pvpResult.RecvGameEnd();
            }
            else
            {
                SDebug.Log("Error : Not Found _PvPScene_Result");
            }
        }
        else if(ansdata.type == 2)
        {
            GameObject pvpSceneObj = GameObject.Find("_PvPScene");
            if (pvpSceneObj != null)
            {
                PvPScene pvpScene = pvpSceneObj.GetComponent<PvPScene>();
                pvpScene.RecvGiveupGame();
            }
            else
            {
                SDebug.Log("Error : Not Found _PvPScene");
            }
        }

        // The last argument is 2 minus gmc. For example, gmc 0 gives 2, 1 gives 1 and 2 gives 0. A
        // gmc above 2 makes the int negative, and in an unchecked context the uint cast wraps it,
        // so gmc 3 gives 4294967295.
        TcpSendHelper.Instance.sendMsg_SiegeEndRelayBc(
            (uint)GvGSiegeManager.GetMySiegeGuildInfo().m_GuildId,
            (uint)GvGSiegeManager.GetEnemySiegeGuildInfo().m_GuildId,
            (uint)GvGSiegeManager.GetCurDefender().m_AccountId,
            (uint)(2 - ansdata.gmc));

        return 1;
    }

    //GvGSiegeRankListAns
    public int WaitFor_GvGSiegeRankList(string json)
    {
        // Rank data arrives in pages. A page with no entries means every page has been received,
        // and a page with entries adds to the shared rank list.
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeRankListAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeRankListAns>(json);

        List<GvGSiegeGuildInfoUI.SiegeRankInfo> rankList = GvGSiegeGuildInfoUI.GetSiegeRankList();
        // On the empty page the list is marked complete and the closing UI gets RecvSiegeRankData,
        // with no argument.
        if (ansdata.lists.Count == 0)
        {
            SDebug.Log("RecvAll Rank End");
            GvGSiegeGuildInfoUI.SetSiegeRankAllRecv();
            //Update UI

            GameObject battleLogUIObj = GameObject.Find("PF_GvG_Siege_ClosingUI");
            if (battleLogUIObj != null && battleLogUIObj.activeSelf == true)
            {
                battleLogUIObj.SendMessage("RecvSiegeRankData");
            }
        }
        else
        {
            for (int iter = 0; iter < ansdata.lists.Count; iter++)
            {
                // Entries are matched by guild name, not by rank. A name already in the list is
                // skipped, so a list holding "A" that receives a page of A and B adds only B. Each
                // check is a linear search of the whole list.
                GvGSiegeGuildInfoUI.SiegeRankInfo finded_siegeRankInfo = rankList.Find(x => x.m_GuildName == ansdata.lists[iter].n);
                if (finded_siegeRankInfo != null)
                {
                    continue;
                }
                GvGSiegeGuildInfoUI.SiegeRankInfo new_siegeRankInfo = new GvGSiegeGuildInfoUI.SiegeRankInfo();
                new_siegeRankInfo.m_SiegeRank = ansdata.lists[iter].r;
                new_siegeRankInfo.m_GuildName = ansdata.lists[iter].n;
                new_siegeRankInfo.m_Mark1 = ansdata.lists[iter].m1;
                new_siegeRankInfo.m_Mark2 = ansdata.lists[iter].m2;
                new_siegeRankInfo.m_TotalSiegePoint = ansdata.lists[iter].spt;
                rankList.Add(new_siegeRankInfo);
            }

            //Update UI
            GameObject battleLogUIObj = GameObject.Find("PF_GvG_Siege_ClosingUI");
            if (battleLogUIObj != null && battleLogUIObj.activeSelf == true)
            {
                // The closing UI receives the page's rankno along with the refresh.
                battleLogUIObj.SendMessage("RecvSiegeRankInfo", ansdata.rankno);
            }
        }
        return 1;
    }

    //GvGSiegeRankInfoAns
    public int WaitFor_GvGSiegeRankInfo(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.GvGSiegeRankInfoAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeRankInfoAns>(json);

        GameObject lobbySceneObj = GameObject.Find("_LobbyScene");
        if (lobbySceneObj != null)
        {
            LobbyScene lobbyScene = lobbySceneObj.GetComponent<LobbyScene>();
            if (lobbyScene != null)
            {
                GameObject goGvGSiegeMenuUI = lobbyScene.GetGvGSiegeMenuUI();
                if (goGvGSiegeMenuUI != null)
                {
                    GvGSiegeMenuUI gvgSiegeMenuUI = goGvGSiegeMenuUI.GetComponent<GvGSiegeMenuUI>();
                    gvgSiegeMenuUI.RecvSiegeRankInfo(ansdata.myspt, ansdata.myrank, ansdata.wcnt, ansdata.lcnt, ansdata.dcnt);
                }
            }
        }
        else
        {
            // The error is logged only when the lobby scene is missing. A missing component or
            // menu is skipped without logging.
            SDebug.Log("Error Not Found _LobbyScene");
        }
        return 1;
    }
    
    //GvGSiegeBuyFormation
    public int WaitFor_GvGSiegeBuyFormation(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeBuyFormationAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeBuyFormationAns>(json);

        // GetSiegeGuildInfo(true) returns the info that the formation and buff handlers below all
        // modify.
        GvGSiegeManager.SiegeGuildInfo mySiegeGuildInfo = GvGSiegeManager.GetSiegeGuildInfo(true);
        // The owned formation level is set from the answer's index. After that, each of the squads
        // 0 to 2 that exists takes its formation from ufl, so ufl must have at least three
        // entries.
        mySiegeGuildInfo.SetOwnedFormLv(ansdata.index);
        //set default formation
        for (int i = 0; i < 3; ++i)
        {
            if (mySiegeGuildInfo.GetSquadInfo(i) != null)
            {
                mySiegeGuildInfo.GetSquadInfo(i).SetFormationIdx(ansdata.ufl[i]);
            }
        }
        // The guild fund total is replaced with the server's donation value, not added to.
        GuildManager.SetGuildFundNum(ansdata.donation);
        GameObject formationUIObj = GameObject.Find("PF_GvG_Siege_FormationUI");
        if (formationUIObj != null && formationUIObj.activeSelf == true)
        {
            // The formation UI receives the grid index to redraw after the purchase or level-up.
            formationUIObj.SendMessage("RecvBuyOrLvup", ansdata.grididx);
        }
        return 1;
    }

    //GvGSiegeSelectFormation
    public int WaitFor_GvGSiegeSelectFormation(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeSelectFormationAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeSelectFormationAns>(json);

        //id 만 바뀜
        GvGSiegeManager.SiegeGuildInfo mySiegeGuildInfo = GvGSiegeManager.GetSiegeGuildInfo(true);
        // Only the named squad changes. The squad is used without a null check, unlike the loop in
        // WaitFor_GvGSiegeBuyFormation.
        mySiegeGuildInfo.GetSquadInfo(ansdata.squad).SetFormationIdx(ansdata.index);

        GameObject formationUIObj = GameObject.Find("PF_GvG_Siege_FormationUI");
        if (formationUIObj != null && formationUIObj.activeSelf == true)
        {
            formationUIObj.SendMessage("RefreshGrid", ansdata.grididx);
        }
        return 1;
    }

    //GvGSiegeDisbandFormation
    public int WaitFor_GvGSiegeDisbandFormation(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeDisbandFormationAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeDisbandFormationAns>(json);

        GvGSiegeManager.SiegeGuildInfo mySiegeGuildInfo = GvGSiegeManager.GetSiegeGuildInfo(true);
        // Disbanding writes formation index 0 to the squad; all other squad data is left
        // unchanged.
        mySiegeGuildInfo.GetSquadInfo(ansdata.squad).SetFormationIdx(0);

        GameObject formationUIObj = GameObject.Find("PF_GvG_Siege_FormationUI");
        if (formationUIObj != null && formationUIObj.activeSelf == true)
        {
            formationUIObj.SendMessage("RefreshGrid", ansdata.grididx);
        }
        return 1;
    }
    
    //GvGSiegeBuyBuff
    public int WaitFor_GvGSiegeBuyBuff(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeBuyBuffAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeBuyBuffAns>(json);

        GvGSiegeManager.SiegeGuildInfo mySiegeGuildInfo = GvGSiegeManager.GetSiegeGuildInfo(true);
        // The bought buff is added to the owned set, and the honor points are then overwritten
        // with the server's total.
        mySiegeGuildInfo.AddOwnedBuff(ansdata.index);

        //update honorpoint;
        mySiegeGuildInfo.m_SiegeHonerPt = ansdata.honorpt;

        GameObject buffSelectUIObj = GameObject.Find("PF_GvG_Siege_BuffSelectUI");
        if (buffSelectUIObj != null && buffSelectUIObj.activeSelf == true)
        {
            buffSelectUIObj.SendMessage("RefreshUnits");
        }

        return 1;
    }

    //GvGSiegeSelectBuff
    public int WaitFor_GvGSiegeSelectBuff(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeSelectBuffAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeSelectBuffAns>(json);

        GvGSiegeManager.SiegeGuildInfo mySiegeGuildInfo = GvGSiegeManager.GetSiegeGuildInfo(true);
        // The squad's additional index is set to the chosen buff, and disbanding a buff below
        // writes 0 to the same field.
        mySiegeGuildInfo.GetSquadInfo(ansdata.squad).SetAdditionalIdx(ansdata.index);

        GameObject buffSelectUIObj = GameObject.Find("PF_GvG_Siege_BuffSelectUI");
        if (buffSelectUIObj != null && buffSelectUIObj.activeSelf == true)
        {
            buffSelectUIObj.SendMessage("RefreshUnits");
        }
        return 1;
    }

    //GvGSiegeDisbandBuff
    public int WaitFor_GvGSiegeDisbandBuff(string json)
    {
        UIHelper.ShowWaitWnd(false);
        NetMessages.GvGSiegeDisbandBuffAns ansdata = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeDisbandBuffAns>(json);

        GvGSiegeManager.SiegeGuildInfo mySiegeGuildInfo = GvGSiegeManager.GetSiegeGuildInfo(true);
        // The buff select UI refreshes through RefreshUnits, the same message used after buying or
        // selecting a buff.
        mySiegeGuildInfo.GetSquadInfo(ansdata.squad).SetAdditionalIdx(0);

        GameObject buffSelectUIObj = GameObject.Find("PF_GvG_Siege_BuffSelectUI");
        if (buffSelectUIObj != null && buffSelectUIObj.activeSelf == true)
        {
            buffSelectUIObj.SendMessage("RefreshUnits");
        }
        return 1;
    }
}
