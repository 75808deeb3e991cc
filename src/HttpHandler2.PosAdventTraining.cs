/*
 * Handles server answers for the advent stage end, the PosAdvent mode (info, difficulty select,
 * start, end, ranks, reward, friend ranks) and the training tower (list, start). Each handler
 * hides the wait window, parses the JSON with LitJson into a NetMessages answer type and writes
 * the values into static managers such as PlayerDataManager, BattleManager, PosAdventManager and
 * the PosAdventUI rank lists. Results then go to scene objects found by name, through GetComponent
 * calls or SendMessage. Order matters inside the end handlers: BattleManager results and rewards
 * are filled before the result scene's RecvGameEnd is called. PosAdvent start sets all game state
 * before it loads the game scene. Every handler returns SUCCESS, and lookup failures are only
 * logged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using FenroNia;

public partial class HttpHandler2 {

    /// <summary>
    /// Applies the server's result for a finished advent stage. It updates account state, tracks
    /// level milestones, stores result values and reward items for the result screen, then passes
    /// the outcome to the result scene or the game scene depending on gameresult.
    /// </summary>
    public int WaitFor_AdventEnd(string json)
    {
        // The wait window is hidden before parsing, so it closes even if a later step finds
        // nothing to update.
        UIHelper.ShowWaitWnd(false);

        NetMessages.AdventEndAns ansdata = JsonMapper.ToObject<NetMessages.AdventEndAns>(json);

        //Update Ret Info
        PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
        // Together with the account id reset just above, this clears the mini shop random buff
        // once the stage has ended.
        PlayerDataManager.SetMiniShopRandomBuffID(0);
        PlayerDataManager.SetUsrState(1);

        //Set Level ... Exp
        if (ansdata.levelupflg == 1)
        {

            // Only a level-up answer carries fresh torch and horn amounts and their remaining
            // seconds; on other answers the local values are left unchanged.
            PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.LEVELUP);

            TapjoyHelper.SetUserLevel(ansdata.charlvl);

            PlayerDataManager.SetPlayKey(ansdata.TorchNHornInfo.torch);
            PlayerDataManager.SetRemainPlayKeySec(ansdata.TorchNHornInfo.torchtm);
            PlayerDataManager.SetHorn(ansdata.TorchNHornInfo.horn);
            PlayerDataManager.SetRemainHornSec(ansdata.TorchNHornInfo.horntm);
        }

        // Nothing in this method changes hinfo.m_Lv, so it still holds the level from before this
        // answer, and the milestone checks below compare it with the new charlvl.
        PlayerDataManager.HeroInfo hinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ansdata.charjobcd);
        if (hinfo == null)
        {
            SDebug.Log("Error charjobcd : " + ansdata.charjobcd);
        }

        // Fires only when the level crosses 5 in this answer: old 4 and new 6 fires, old 5 and new
        // 7 does not. If hinfo is null, no milestone event is sent.
        if (hinfo != null && hinfo.m_Lv < 5 && ansdata.charlvl >= 5)
        {
            // Only the three listed job codes send events; any other job code crosses the
            // milestone silently.
            if (ansdata.charjobcd == (int)EnumDefine.JobT.WARRIOR)
            {
                CommonHelper.YDADBRIX_FTE("WR_LV5");
                CommonHelper.YDADBRIX_RET("WR_LV5");
            }
            else if (ansdata.charjobcd == (int)EnumDefine.JobT.ACHER)
            {
                CommonHelper.YDADBRIX_FTE("AC_LV5");
                CommonHelper.YDADBRIX_RET("AC_LV5");
            }
            else if (ansdata.charjobcd == (int)EnumDefine.JobT.WIZARD)
            {
                CommonHelper.YDADBRIX_FTE("WZ_LV5");
                CommonHelper.YDADBRIX_RET("WZ_LV5");
            }
        }


        // Independent of the level 5 check, so a jump from 3 to 11 sends both the LV5 and the LV10
        // events in the same answer.
        if (hinfo != null && hinfo.m_Lv < 10 && ansdata.charlvl >= 10)
        {
            if (ansdata.charjobcd == (int)EnumDefine.JobT.WARRIOR)
            {
                CommonHelper.YDADBRIX_FTE("WR_LV10");
                CommonHelper.YDADBRIX_RET("WR_LV10");
            }
            else if (ansdata.charjobcd == (int)EnumDefine.JobT.ACHER)
            {
                CommonHelper.YDADBRIX_FTE("AC_LV10");
                CommonHelper.YDADBRIX_RET("AC_LV10");
            }
            else if (ansdata.charjobcd == (int)EnumDefine.JobT.WIZARD)
            {
                CommonHelper.YDADBRIX_FTE("WZ_LV10");
                CommonHelper.YDADBRIX_RET("WZ_LV10");
            }
        }

        // These BattleManager values are what the result scene reads, so they must be set before
        // RecvGameEnd is called further down.
        BattleManager.SetResultJobT((EnumDefine.JobT)ansdata.charjobcd);
        BattleManager.SetResultCharLv(ansdata.charlvl);
        BattleManager.SetTotalExp(ansdata.charexp);
        BattleManager.SetTotalGold(ansdata.totalcoin);

        // Party rewards are stored by their position in the answer list, and the index i selects
        // the BattleManager slot.
        for(int i=0; i<ansdata.partyreward.Count; ++i)
        {
            BattleManager.SetFirstMeetingAccountId(ansdata.partyreward[i].pacctid, i);
            BattleManager.SetFirstMeetingRubyCnt(ansdata.partyreward[i].ruby, i);
        }

        // The mailbox badge is forced on only when BattleManager reports at least one
        // first-meeting account.
        if (BattleManager.IsExistFirstMeetingAccount())
        {
            MailBoxUI.SetForceNewMark();
        }


        //Update StackUpdateItem
        for (int i = 0; i < ansdata.sitemlist.Count; ++i)
        {
            // A server stack count of 0 means the item is used up and is removed. Any other value
            // replaces the local stack count instead of being added to it.
            if (ansdata.sitemlist[i].sc == 0)
            {
                ItemHelper.RemoveItem(EnumDefine.ItemGroupT.Min, ansdata.sitemlist[i].iid);
            }
            else
            {
                _BaseItem baseitem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Min, ansdata.sitemlist[i].iid, false);
                if (baseitem != null)
                {
                    baseitem.SetStackCount(ansdata.sitemlist[i].sc);
                }
                else
                {
                    // An update for an item the client does not hold is logged and skipped; no
                    // item is created.
                    SDebug.Log("Error - Not Found StackUpdateItem iid : " + ansdata.sitemlist[i].iid);
                }
            }
        }

        //Update equip item Level
        for (int i = 0; i < ansdata.eitems.Count; ++i)
        {
            // ChEquipT.None serves as both the "not equipped" marker and the slot count, so the
            // loop checks every equip slot of the hero for this item iid. With a null hinfo, every
            // item stays None.
            EnumDefine.ChEquipT equipT = EnumDefine.ChEquipT.None;
            for (int j = 0; j < (int)EnumDefine.ChEquipT.None; j++)
            {
                if (hinfo != null && hinfo.m_Equip[j] == ansdata.eitems[i].iid)
                {
                    equipT = (EnumDefine.ChEquipT)j;
                    break;
                }
            }

            // Items not worn by the hero are looked up in the Parts group and updated in place
            // with the new level and exp.
            if (equipT == EnumDefine.ChEquipT.None)
            {
                _BaseItem parts = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ansdata.eitems[i].iid, true);
                if (parts == null)
                {
                    SDebug.Log("Error Not Equip or SubParts Item   itemiid : " + ansdata.eitems[i].iid +
                            ", itemLv : " + ansdata.eitems[i].lvl + ", itemExp : " + ansdata.eitems[i].exp);
                }
                else
                {
                    parts.SetLevel(ansdata.eitems[i].lvl);
                    parts.SetExp((UInt64)ansdata.eitems[i].exp);
                    parts.SetLastInfo(false);
                }
            }
            else
            {
                // For worn items, the new level and exp are stored per slot in BattleManager for
                // the result screen rather than written to the item here.
                BattleManager.SetResultPartsLv(equipT, ansdata.eitems[i].lvl);
                BattleManager.SetResultPartsExp(equipT, (UInt64)ansdata.eitems[i].exp);
            }
        }
        
        //Clear Stage
        if(ansdata.gameresult == 1)
        {
            // Counts the new items added to the inventory in this loop so that no more than
            // ansdata.itemcnt are added.
            int addedPartsCount = 0;

            for (int i = 0; i < ansdata.itemlist.Count; ++i)
            {
                // bItem is the inventory-side item. bItem2 is the copy shown in the battle result.
                // Every branch below assigns bItem2.
                _BaseItem bItem = null;
                _BaseItem bItem2 = null;

                // When the item table has no entry for icd, fItem is null and the reward is
                // handled as an ordinary item in the final else branch.
                ItemData fItem = FileManager.findItemFromId(ansdata.itemlist[i].icd, false);
                EnumDefine.ItemGroupT groupT = CommonHelper.GetItemGroupTbyItemID(ansdata.itemlist[i].icd);

                // This inventory lookup is used only by the ordinary item branch; the typed reward
                // branches replace bItem with a new item.
                bItem = PlayerDataManager.GetItem(groupT, ansdata.itemlist[i].iid, false);

                if (fItem != null && fItem.Type == (int)EnumDefine.RewardType.TypePromotion)
                {
                    // A promotion reward is built only for display. Its amount is sc and its stack
                    // is 1, so it passes the stack check below, and nothing is added to the
                    // inventory.
                    bItem = new _BaseItem();
                    CommonHelper.SetBaseItemInfo(ansdata.itemlist[i], ref bItem, null, null, null);

                    bItem.SetAmount(ansdata.itemlist[i].sc);
                    bItem.SetStackCount(1);
                    bItem2 = bItem;
                }
                else if (fItem != null && fItem.Type == (int)EnumDefine.RewardType.TypeRuby)
                {
                    // The ruby count sc is added to the current balance, then a display item with
                    // stack 1 is built the same way as for a promotion.
                    PlayerDataManager.SetRuby(PlayerDataManager.GetRuby() + ansdata.itemlist[i].sc);
                    bItem = new _BaseItem();
                    CommonHelper.SetBaseItemInfo(ansdata.itemlist[i], ref bItem, null, null, null);
                    bItem.SetAmount(ansdata.itemlist[i].sc);
                    bItem.SetStackCount(1);
                    bItem2 = bItem;
                }
                else if (fItem != null && fItem.Type == (int)EnumDefine.RewardType.TypeSubparts)
                {
                    // The subparts slot count is raised on the active job's hero, which is looked
                    // up again here rather than taken from the charjobcd hero above.
                    PlayerDataManager.HeroInfo h = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()); h.m_SubPartsSize += 1;
                    bItem = new _BaseItem();
                    CommonHelper.SetBaseItemInfo(ansdata.itemlist[i], ref bItem, null, null, null);
                    bItem.SetAmount(ansdata.itemlist[i].sc);
                    bItem.SetStackCount(1);
                    bItem2 = bItem;
                }

                // This continues the chain above, so Promotion, Ruby and Subparts rewards do not
                // reach the else branch below.
                else if (fItem != null && fItem.Type == (int)EnumDefine.RewardType.TypeScorchingPoint)
                {
                    // The sc amount is added to the instant clear ticket count, and a display item
                    // is built as in the other typed rewards.
                    PlayerDataManager.SetInstantClearTicket(PlayerDataManager.GetInstantClearTicket() + ansdata.itemlist[i].sc);
                    bItem = new _BaseItem();
                    CommonHelper.SetBaseItemInfo(ansdata.itemlist[i], ref bItem, null, null, null);
                    bItem.SetAmount(ansdata.itemlist[i].sc);
                    bItem.SetStackCount(1);
                    bItem2 = bItem;
                }
                else
                {
                    // The player does not hold this item yet. A new item is built from the reward,
                    // and its display copy takes dsc as stack count and a bonus flag when clone is
                    // 1.
                    if (bItem == null)
                    {
                        bItem = new _BaseItem();
                        CommonHelper.SetBaseItemInfo(ansdata.itemlist[i], ref bItem, null, null, null);
                        bItem.SetLastInfo(true);  //보상으로 새로 얻을 경우는 적용

                        bItem2 = new _BaseItem();
                        bItem2.Copy(bItem);

                        bItem2.SetStackCount(ansdata.itemlist[i].dsc);
                        bItem2.SetBonusItem(ansdata.itemlist[i].clone == 1 ? true : false);

                        // Example: with itemcnt 2 and three new items, the first two go into the
                        // inventory and the third only appears in the result list. Items with uid
                        // -1 are never added.
                        if (addedPartsCount < ansdata.itemcnt && bItem.GetUid() != -1) // gm에 대한 예외 처리
                        {
                            PlayerDataManager.AddItem(bItem);
                            ++addedPartsCount;

                            // A parts notice with the player's nickname is sent only for items at
                            // or above the configured minimum grade, and only when the item was
                            // actually added.
                            if (bItem.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
                            {
                                UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), bItem,
                                    EnumDefine.PartsNoticeStageT.ADVENT);
                            }
                        }
                    }
                    else
                    {
                        //아이템 갯수를 늘림
                        int rewardItemCount = ansdata.itemlist[i].sc - bItem.GetStackCount();

                        // For an item already held, sc is the server's new total and replaces the
                        // stack count. The display copy shows dsc instead.
                        bItem.SetStackCount(ansdata.itemlist[i].sc);
                        bItem.SetLastInfo(true);

                        bItem2 = new _BaseItem();
                        bItem2.Copy(bItem);

                        bItem2.SetStackCount(ansdata.itemlist[i].dsc);
                        bItem2.SetBonusItem(ansdata.itemlist[i].clone == 1 ? true : false);
                    }

                    // Mission progress is checked only for ordinary items, whether new or stacked,
                    // not for the typed rewards above.
                    CommonHelper.CheckItemForMission(bItem, true);
                }

                // A display copy with a stack count of 0 or less is left out of the result list;
                // typed rewards always have 1.
                if (bItem2.GetStackCount() > 0)
                {
                    BattleManager.SetResultRewardItem(bItem2);
                }
            }//end for ansdata
        }


        //Finish Stage
        if (ansdata.gameresult == 1)
		{
            // Both the advent clear mission and the chapter party-clear mission are advanced by 1
            // for this stage code.
            PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ADVENTMODECLEAR, 1, ansdata.stagecd);
            PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ADVENTMODE_CHAPTER_PARTYCLEAR, 1, ansdata.stagecd);

			// The result scene object is found by its name. If it is missing, the error is logged
			// and no result is shown, although the rewards above are already applied.
			GameObject parent = GameObject.Find("_GameScene_Result");
			if (parent != null)
			{
                GameScene_Result s = parent.GetComponent<GameScene_Result>();
                s.RecvGameEnd(ansdata.stagecd,EnumDefine.StageClearT.ADVENT,(EnumDefine.StageRankT)ansdata.rank);
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}
		}
        else if(ansdata.gameresult == 2)
		{
            // gameresult 2 is a failure. The game scene's fail wait type picks give-up or
            // all-destroy handling, and any other wait type does nothing.
            GameObject parent = GameObject.Find("_GameScene");
			if (parent != null)
			{
				GameScene s = parent.GetComponent<GameScene>();

				EnumDefine.BattleFailWaitType t = s.GetBattleFailWaitType();

				if(t == EnumDefine.BattleFailWaitType.WAIT_GIVEUP)
				{
                    s.RecvGiveupGame(ansdata.stagecd, EnumDefine.StageClearT.ADVENT);
				}
                else if (t == EnumDefine.BattleFailWaitType.WAIT_ALL_DESTROY)
                {
                    s.RecvAllDestroyGame(ansdata.stagecd, EnumDefine.StageClearT.ADVENT);
                }
            }
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}
		}
		else
		{
			// Values other than 1 and 2 are logged only. The account and item updates above have
			// still been applied.
			SDebug.Log("Advent Result Error  gameresult : " + ansdata.gameresult);
		}

        // SUCCESS is returned on every path, including the logged error cases.
        return (int)ResultCode.SUCCESS;
    }


    /// <summary>
    /// Passes the PosAdvent chapter, difficulty, times, score, rank, user count and ticket values
    /// to the PosAdvent UI. An rw of 0 is passed as a new reward being available.
    /// </summary>
    public int WaitFor_PosAdventInfo(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventInfoAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventInfoAns>(json);

        bool newReward = false;
        if (ansdata.rw == 0){
            newReward = true;
        }

        // If the PosAdvent UI is not present, the answer is dropped without a log.
        GameObject parent = UIHelper.GetPosAdventUI();
        if (parent != null)
        {
            PosAdventUI ui = parent.GetComponent<PosAdventUI>();
            ui.RecvPosAdventInfo(ansdata.chapter,ansdata.pchapter,(EnumDefine.PosAdventDiffT)ansdata.diff,ansdata.ltm,ansdata.mltm,ansdata.score,ansdata.rank,ansdata.maxuser,ansdata.ticket,newReward);
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Returns the difficulty chosen on the server to the difficulty popup, which is found by its
    /// object name.
    /// </summary>
    public int WaitFor_PosAdventSelect(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventSelectAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventSelectAns>(json);

        GameObject parent = GameObject.Find("PF_Popup_PosAdventDifficultyUI");
        if (parent != null)
        {
            Popup_PosAdventDifficultyUI ui = parent.GetComponent<Popup_PosAdventDifficultyUI>();
            ui.RecvDiff((EnumDefine.PosAdventDiffT)ansdata.diff);
        }
        else
        {
            SDebug.Log("Error : Not Found PF_Popup_PosAdventDifficultyUI");
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Prepares a PosAdvent run. It clears game player info, records the week key and chapter,
    /// places the sub classes, reloads time and season events, sets stage and mode, and loads the
    /// game scene last.
    /// </summary>
    public int WaitFor_PosAdventStart(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventStartAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventStartAns>(json);

        PlayerDataManager.ClearGamePlayerInfo();

        // Init is called before the key and chapter are set.
        PosAdventManager.Init();
        PosAdventManager.SetPosAdventKey(ansdata.weekid);
        PosAdventManager.SetChapter(ansdata.chapter);

        //SubClss Info
        int classindex = 1;
        // Every enabled hero other than the active job gets a sub class slot in JobT order.
        // curCharNum counts down from -1 while classindex counts up from 1, so the first such hero
        // gets (-1, 1) and the second gets (-2, 2).
        int curCharNum = -1;
        for (int i = 0; i < (int)EnumDefine.JobT.NONE; ++i)
        {
            PlayerDataManager.HeroInfo hinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
            if(hinfo == null || !hinfo.m_bEnable || hinfo.m_JobT == PlayerDataManager.GetActiveJobT())
                continue;

            CommonHelper.SetSubClassInGamePlayerInfo((EnumDefine.JobT)i, curCharNum, classindex, PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i).m_SubClassSpawnCount);
            curCharNum--;
            classindex++;
        }

        // Time events are always reset. A null or empty list from the server leaves them empty.
        PlayerDataManager.ResetTimeEventList();

        if (ansdata.timeevt != null && ansdata.timeevt.Count > 0)
        {
            for (int i = 0; i < ansdata.timeevt.Count; ++i)
            {
                PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ansdata.timeevt[i].id, ansdata.timeevt[i].sec, ansdata.timeevt[i].desc);
            }
        }

        PlayerDataManager.ResetSeasonEventList();

        if (ansdata.seasonevt != null && ansdata.seasonevt.Count > 0)
        {
            for (int i = 0; i < ansdata.seasonevt.Count; ++i)
            {
                // Season events are added with their seconds as float and an empty description.
                PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ansdata.seasonevt[i].id , (float)ansdata.seasonevt[i].sec, string.Empty);
            }
        }

        // The stage data is looked up by chapter and difficulty. If none is found, no stage, mode
        // or scene is set, and the player stays where they are with the wait window already
        // closed.
        PosAdventData pd = FileManager.findPosAdventData(ansdata.chapter, (EnumDefine.PosAdventDiffT)ansdata.diff);
        if (pd != null)
        {
            PosAdventManager.m_ExSkillGroupID = pd.ExSkillGID;
            PlayerDataManager.SetStageID(pd.ID);
            PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.POSADVENT);

            // With networking on the room type is SINGLE, otherwise Min.
            if (NetworkHelper.bNetworkOnOff)
            {
                PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.SINGLE);
            }
            else
            {
                PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.Min);
            }

            // The scene load comes last so that every value above is set before the game scene
            // starts.
            ResetScene.LoadLevel("04_GameScene", true);
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Applies the result of a PosAdvent run. Stack updates follow the same rule as the advent end
    /// handler, and then the result scene or the give-up path is called.
    /// </summary>
    public int WaitFor_PosAdventEnd(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventEndAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventEndAns>(json);

        //Update StackUpdateItem
        for (int i = 0; i < ansdata.sitemlist.Count; ++i)
        {
            // A count of 0 removes the item; any other value replaces its stack count.
            if (ansdata.sitemlist[i].sc == 0)
            {
                ItemHelper.RemoveItem(EnumDefine.ItemGroupT.Min, ansdata.sitemlist[i].iid);
            }
            else
            {
                _BaseItem baseitem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Min, ansdata.sitemlist[i].iid, false);
                if (baseitem != null)
                {
                    baseitem.SetStackCount(ansdata.sitemlist[i].sc);
                }
                else
                {
                    SDebug.Log("Error - Not Found StackUpdateItem iid : " + ansdata.sitemlist[i].iid);
                }
            }
        }

        // The number of reward items is stored in PosAdventManager before any scene is called.
        PosAdventManager.SetRecvItemNumInEnd(ansdata.rwitemn);
        SDebug.Log("WaitFor_PosAdventEnd rwitem Num : " + ansdata.rwitemn);

        // A clear of 1 sets the mailbox badge and shows the result with the chapter saved at
        // start. Any other value is handled as giving up.
        if (ansdata.clear == 1)
        {
            MailBoxUI.SetForceNewMark();

            GameObject parent = GameObject.Find("_GameScene_Result");
            if (parent != null)
            {
                GameScene_Result s = parent.GetComponent<GameScene_Result>();
                // The chapter comes from PosAdventManager as set by WaitFor_PosAdventStart, not
                // from this answer.
                s.RecvGameEnd(PosAdventManager.GetChapter(), EnumDefine.StageClearT.POSADVENT, (EnumDefine.StageRankT)ansdata.rankno);
            }
            else
            {
                SDebug.Log("Error : Not Found _GameScene_Result");
            }
        }
        else
        {
            GameObject parent = GameObject.Find("_GameScene");
            if (parent != null)
            {
                GameScene s = parent.GetComponent<GameScene>();
                // Every non-clear result goes to the give-up handler; there is no all-destroy
                // branch here.
                s.RecvGiveupGame(PosAdventManager.GetChapter(), EnumDefine.StageClearT.POSADVENT);
            }
            else
            {
                SDebug.Log("Error : Not Found _GameScene_Result");
            }
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Receives one page of the overall rank list. An empty page marks the list as fully received.
    /// Otherwise its entries are appended to the static list, and the UI is told only when it is
    /// active.
    /// </summary>
    public int WaitFor_PosAdventRank(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventRankAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventRankAns>(json);

        // The list is the static store in PosAdventUI, so entries added here stay even when the UI
        // is inactive and gets no message.
        List<PosAdventUI.RankInfo> rankInfoList = PosAdventUI.GetAllRankList();

        if (ansdata.lists.Count == 0)
        {
            SDebug.Log("RecvAll Rank End");
            PosAdventUI.SetAllRankAllRecv();

            GameObject parent = GameObject.Find("PF_PosAdventUI");
            if(parent != null && parent.activeSelf)
            {
                parent.SendMessage("RecvAllRankData");
            }
        }
        else
        {
            for (int i = 0; i < ansdata.lists.Count; ++i)
            {
                // Entries are matched by name, not by UID, so a name already in the list is
                // skipped even if the rest of the entry differs.
                PosAdventUI.RankInfo findResult = rankInfoList.Find((PosAdventUI.RankInfo x) => x.m_Name == ansdata.lists[i].n);

                if (findResult != null)
                {
                    continue;
                }

                PosAdventUI.RankInfo rankInfo = new PosAdventUI.RankInfo();
                rankInfo.m_bKakao = false;
                rankInfo.m_UID = ansdata.lists[i].i;
                rankInfo.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
                rankInfo.m_ProfilePath = ansdata.lists[i].p;
                rankInfo.m_Name = ansdata.lists[i].n;
                rankInfo.m_Rank = ansdata.lists[i].r;
                rankInfo.m_Level = ansdata.lists[i].lvl;
                rankInfo.m_PvpLevel = ansdata.lists[i].plvl;
                rankInfo.m_Score = ansdata.lists[i].s;
                rankInfo.m_strGuildName = ansdata.lists[i].gnm;
                rankInfo.m_EmblemLayer1 = ansdata.lists[i].m1;
                rankInfo.m_EmblemLayer2 = ansdata.lists[i].m2;

                // Platform friends always show their profile. For everyone else, pf decides, and a
                // pf value other than NOT or SHOW leaves m_ShowProfile as the new RankInfo has it.
                if (PlayerDataManager.IsMyPlatformFriend(rankInfo.m_Name))
                {
                    rankInfo.m_ShowProfile = true;
                }
                else
                {
                    if ((int)EnumDefine.ShowProfileT.NOT == ansdata.lists[i].pf)
                    {
                        rankInfo.m_ShowProfile = false;
                    }
                    else if ((int)EnumDefine.ShowProfileT.SHOW == ansdata.lists[i].pf)
                    {
                        rankInfo.m_ShowProfile = true;
                    }
                }

                rankInfoList.Add(rankInfo);
            }

            GameObject parent = GameObject.Find("PF_PosAdventUI");
            if (parent != null && parent.activeSelf)
            {
                parent.SendMessage("RecvAllRankInfo");
            }
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Sets the mailbox badge and shows a small OK popup, then tells the PosAdvent UI when it is
    /// active. No field of the parsed answer is read.
    /// </summary>
    public int WaitFor_PosAdventReward(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventRewardAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventRewardAns>(json);

        MailBoxUI.SetForceNewMark();

        UIHelper.PopupUI_SmallOk(5505, null);

        GameObject parent = GameObject.Find("PF_PosAdventUI");
        if (parent != null && parent.activeSelf)
        {
            parent.SendMessage("RecvReward");
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Appends every friend rank entry to the static friend list without checking for duplicates,
    /// unlike the overall rank handler.
    /// </summary>
    public int WaitFor_PosAdventFriendRank(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.PosAdventFriendRankAns ansdata = JsonMapper.ToObject<NetMessages.PosAdventFriendRankAns>(json);
        List<PosAdventUI.RankInfo> rankInfoList = PosAdventUI.GetFriendRankList();
        
        for (int i = 0; i < ansdata.lists.Count; ++i)
        {
            PosAdventUI.RankInfo rankInfo = new PosAdventUI.RankInfo();

            // The Kakao flag follows the global setting and not the individual entry.
            if (GeneralDefine.m_UseKakao)
            {
                rankInfo.m_bKakao = true;
            }
            else
            {
                rankInfo.m_bKakao = false;
            }

            rankInfo.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
            rankInfo.m_ProfilePath = ansdata.lists[i].p;
            rankInfo.m_UID = ansdata.lists[i].i;
            rankInfo.m_Name = ansdata.lists[i].n;
            rankInfo.m_Level = ansdata.lists[i].lvl;
            rankInfo.m_PvpLevel = ansdata.lists[i].plvl;
            rankInfo.m_Rank = ansdata.lists[i].r;
            rankInfo.m_Score = ansdata.lists[i].s;
            rankInfo.m_strGuildName = ansdata.lists[i].gnm;
            rankInfo.m_EmblemLayer1 = ansdata.lists[i].m1;
            rankInfo.m_EmblemLayer2 = ansdata.lists[i].m2;

            rankInfo.m_KakaoName = string.Empty;

            // A match in the platform friend list supplies the Kakao name and forces the profile
            // to show. Otherwise the name stays empty and pf decides as in the overall rank list.
            PlayerDataManager.PlatformFriendInfo finfo = PlayerDataManager.FindPlatformFriend(rankInfo.m_Name);

            if (finfo != null)
            {
                rankInfo.m_KakaoName = finfo.m_KakaoName;
                rankInfo.m_ShowProfile = true;
            }
            else
            {
                if ((int)EnumDefine.ShowProfileT.NOT == ansdata.lists[i].pf)
                {
                    rankInfo.m_ShowProfile = false;
                }
                else if ((int)EnumDefine.ShowProfileT.SHOW == ansdata.lists[i].pf)
                {
                    rankInfo.m_ShowProfile = true;
                }
            }

            rankInfoList.Add(rankInfo);
        }

        GameObject parent = GameObject.Find("PF_PosAdventUI");
        if (parent != null && parent.activeSelf)
        {
            parent.SendMessage("RecvFriendRankInfo");
        }

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Sets the clear state of each training tower stage from the server ranks, records the most
    /// recent cleared stage, updates the login status label and then sends the instance item list
    /// request.
    /// </summary>
    public int WaitFor_TrainingList(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.TrainingListAns ansdata = JsonMapper.ToObject<NetMessages.TrainingListAns>(json);

        for (int i = 0; i < ansdata.lists.Count; ++i)
        {
            PlayerDataManager.TrainingStageClearInfo tsc = PlayerDataManager.GetTrainingTowerStageClearInfo(ansdata.lists[i].scd);

            // Stage codes with no local clear info are skipped.
            if (tsc != null)
            {
                tsc.m_RankT = (EnumDefine.StageRankT)ansdata.lists[i].rk;

                // Any rank above NONE counts as a clear, and NONE or lower as not cleared.
                if (tsc.m_RankT > EnumDefine.StageRankT.NONE)
                {
                    tsc.m_bClear = true;
                }
                else
                {
                    tsc.m_bClear = false;
                }
            }
        }

        //Set Recent Clear Index
        for (int i = 0; i < (int)EnumDefine.JobT.NONE; ++i)
        {
            List<PlayerDataManager.TrainingStageClearInfo> scList = PlayerDataManager.GetTrainingStageClrearList();

            // The list is walked from the start until the first uncleared stage, setting the clear
            // stage id for each one. For clear, clear, uncleared, clear, the id of the second
            // stage remains.
            for (int j = 0; j < scList.Count; ++j)
            {
                if (scList[j].m_bClear)
                {
                    PlayerDataManager.SetTrainingClearStageID(scList[j].m_ID);
                }
                else
                {
                    break;
                }
            }
        }

        // The label is set with the progress text "1/3" for the training step.
        CommonHelper.RefreshLoginStatusLabel((int)EnumDefine.LoginStatusLabelT.TRAINING, false, "1/3");

        // Sends the next request, the instance item list, only after the training data has been
        // applied.
        HttpSendHelper.Instance.SendMsg_InstanceItemList();

        return (int)ResultCode.SUCCESS;
    }

    /// <summary>
    /// Starts a single training tower stage. Horn values, game player info and events are updated
    /// only when the result code is SUCCEEDED; any other result only hides the wait window.
    /// </summary>
    public int WaitFor_TrainingStart(string json)
    {
        UIHelper.ShowWaitWnd(false);

        NetMessages.TrainingStartAns ansdata = JsonMapper.ToObject<NetMessages.TrainingStartAns>(json);
        
        if (ansdata.result == (int)HttpErrorCode.SUCCEEDED)
        {
            PlayerDataManager.SetHorn(ansdata.hornamt);
            PlayerDataManager.SetRemainHornSec(ansdata.horntm);
            PlayerDataManager.ClearGamePlayerInfo();

            // Time events are reset and refilled in the same way as in the PosAdvent start
            // handler.
            PlayerDataManager.ResetTimeEventList();
            if (ansdata.timeevt != null && ansdata.timeevt.Count > 0)
            {
                for (int i = 0; i < ansdata.timeevt.Count; ++i)
                {
                    PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ansdata.timeevt[i].id, ansdata.timeevt[i].sec, ansdata.timeevt[i].desc);
                }
            }

            PlayerDataManager.ResetSeasonEventList();
            if (ansdata.seasonevt != null && ansdata.seasonevt.Count > 0)
            {
                for (int i = 0; i < ansdata.seasonevt.Count; ++i)
                {
                    PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ansdata.seasonevt[i].id, (float)ansdata.seasonevt[i].sec, string.Empty);
                }
            }


            // The stage info popup is found by its object name and receives the stage code and
            // job. If it is missing, only an error is logged.
            GameObject parent = GameObject.Find("PF_Popup_TrainingTowerStageInfo");
            if (parent != null)
            {
                Popup_TrainingTowerStageInfoUI s = parent.GetComponent<Popup_TrainingTowerStageInfoUI>();
                s.RecvGameStartSingle(ansdata.stagecd, (EnumDefine.JobT)ansdata.charjobcd);
            }
            else
            {
                SDebug.Log("Error : Not Found PF_Popup_TrainingTowerStageInfo");
            }
        }

        return (int)ResultCode.SUCCESS;
    }
}
