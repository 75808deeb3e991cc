/*
 * Handles server answers for the infinite tower instant clear and for raid, daily and advent
 * starts, ends and lists. Each handler closes the wait window, parses the JSON with LitJson into
 * an answer type, and writes the values into the static PlayerDataManager and BattleManager state.
 * The start handlers rebuild per-game state first (game player info, time events, sub-class slots,
 * season events) and then call the wait room's single-player start. The end handlers fill every
 * BattleManager result field before calling the result or game scene, because that call is the
 * last step. Every handler returns 1.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using NetMessages;
using Packet;
using RelayPacket;

public partial class HttpHandler2
{

	/// <summary>
	/// Requests.AnswerGiveNewInfiniteTowerInstance
	/// </summary>
	public int WaitFor_InfiniteTowerInstance(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		InfiniteTowerInstanceAns ans = JsonMapper.ToObject<InfiniteTowerInstanceAns>(json);
		
		PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.INFINITY_TOWER);
		
		if (GeneralDefine.m_bUseInfinityTowerPrivateTicket)
		{
			// The GeneralDefine flag chooses where hornamt goes: with private tickets it becomes
			// the tower ticket count and horntm is ignored, otherwise it sets horn and its timer.
			PlayerDataManager.SetInfinityTowerTicket(ans.hornamt);
		}
		else
		{
			PlayerDataManager.SetHorn( ans.hornamt );
			PlayerDataManager.SetRemainHornSec( ans.horntm );
		}
		// This runs before the BattleManager calls below, so the difference is taken against the
		// gold held when the answer arrived. For example, coin 1500 with 1200 held gives 300 to
		// the popup.
		int gold = ans.coin - PlayerDataManager.GetGold();
		
		// mission
		PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.INFINITYATTEND, 1, 0 );
		
		// infinity tower
		PlayerDataManager.SetInstantClearTicket(ans.it);
		
		// The total is set from the answer's absolute coin value before ApplyRewardGoldAndExp
		// runs.
		BattleManager.SetTotalGold( ans.coin );
		BattleManager.ApplyRewardGoldAndExp();
		
		// 무한의 탑
		GameObject ifTower_popup = UIHelper.GetPopUp_IfTowerInstantClearRewardUI();
		// If the popup is absent, no reward is shown, but the game mode is still reset to None
		// below.
		if(ifTower_popup != null)
		{
			IfTowerInstantClearRewardUI script = ifTower_popup.GetComponent<IfTowerInstantClearRewardUI>();
			if(script != null)
			{
				// The ticket count is read back after SetInstantClearTicket above, so the popup
				// shows the server's new value.
				script.SetInfo(gold, PlayerDataManager.GetInstantClearTicket());
			}
			ifTower_popup.SetActive(true);
		}
		
		//end
		PlayerDataManager.SetGameModeT( EnumDefine.GameModeT.None );
		
		return 1;
	}

	public int WaitFor_RaidStart(string json)
	{
		UIHelper.ShowWaitWnd(false);

		RaidStartAns ans = JsonMapper.ToObject<RaidStartAns>(json);

		// Any nonzero result skips all state changes and only shows the RAID_COMMENT5 popup in the
		// else branch.
		if (ans.result == 0)
		{
			PlayerDataManager.SetGold(ans.coin);
			PlayerDataManager.SetRuby(ans.ruby);
			PlayerDataManager.SetHorn(ans.hornamt);
			PlayerDataManager.SetRemainHornSec(ans.horntm);

			// Reset Gamer Info
			PlayerDataManager.ClearGamePlayerInfo();
			
			// Set Time Event List
			PlayerDataManager.ResetTimeEventList();
			// The list was already reset above, so a null or empty timeevt leaves no time events
			// at all.
			if (ans.timeevt != null && ans.timeevt.Count > 0)
			{
				for (int i = 0; i < ans.timeevt.Count; i++)
				{
					PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ans.timeevt[i].id, ans.timeevt[i].sec, ans.timeevt[i].desc);
				}
			}

			// Each recalled sub-character gets a descending negative global slot and an ascending
			// sub index. For example, three entries get slots -1, -2, -3 with indices 1, 2, 3.
			int iSubClassIndex = 1;
			int iGlobalSlotID = -1;
			System.Collections.Generic.List<NetMessages.tRecallSubCharacterCnt>.Enumerator ie = ans.rlc.GetEnumerator();
			while (ie.MoveNext())
			{
				NetMessages.tRecallSubCharacterCnt tr = ie.Current;
				CommonHelper.SetSubClassInGamePlayerInfo((EnumDefine.JobT)tr.job, iGlobalSlotID, iSubClassIndex, tr.ac);

				iGlobalSlotID--;							// 글로벌슬롯 감소
				iSubClassIndex++;							// 해당 직업내 서브 슬롯 증가
			}
			
			
			// Set Season Event List
			PlayerDataManager.ResetSeasonEventList();
			if (ans.seasonevt != null && ans.seasonevt.Count > 0)
			{
				for (int i = 0; i < ans.seasonevt.Count; i++)
				{
					// Season events are stored with sec cast to float and an empty description,
					// unlike time events, which keep desc.
					PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ans.seasonevt[i].id, (float)ans.seasonevt[i].sec, string.Empty);
				}
			}


			// Add Tapjoy Track
			bool isFirstLogin = PlayerDataManager.IsFirstContentsLogin(EnumDefine.GameModeT.RAID);
			// The flag is read before it is cleared, so the tracking call below reports true only
			// on the first raid start.
			if (isFirstLogin == true)
			{
				PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.RAID, false);
			}
			
			TapjoyHelper.TrackEvent_PlayStyleContents(EnumDefine.GameModeT.RAID, ans.stagecd, isFirstLogin);
			TapjoyHelper.TrackEvent_PlayStyleSingleplay(EnumDefine.GameModeT.RAID, ans.stagecd);
			

			// Call GameStart Function
			GameObject oSceneObj = GameObject.Find("PF_WaitRoom_PartyUI");
			// If the wait room object is missing, the player data above has still been updated,
			// but the game does not start.
			if (oSceneObj != null)
			{
				WaitRoom_PartyUI sceneScript = oSceneObj.GetComponent<WaitRoom_PartyUI>();
				sceneScript.RecvGameStartSingle(ans.stagecd, (EnumDefine.JobT)ans.charjobcd);
			}
			else
			{
				SDebug.Log("Error : Not Found PF_WaitRoom_PartyUI");
			}
		}
		else
		{
			UIHelper.PopupUI_SmallOk((int)EnumDefine.TextCode.RAID_COMMENT5, null);		// 이용 횟수 소모 (치료의 촛불 부족)
		}

		return 1;
	}


	public int WaitFor_RaidEnd(string json)
	{
		UIHelper.ShowWaitWnd(false);

		RaidEndAns ans = JsonMapper.ToObject<RaidEndAns>(json);

		// 친구 소환 버프 제거
		PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
		// The buff account and buff ID are both zeroed before the results are processed, whatever
		// the game result.
		PlayerDataManager.SetMiniShopRandomBuffID(0);

		//pre data process
		PlayerDataManager.SetUsrState(1);		// play end

		// Torch and horn values come from TorchNHornInfo only on level-up; otherwise the current
		// values stay.
		if( ans.levelupflg == 1 )
		{
			PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.LEVELUP );
			TapjoyHelper.SetUserLevel(ans.charlvl);
			
			PlayerDataManager.SetPlayKey( ans.TorchNHornInfo.torch );
			PlayerDataManager.SetRemainPlayKeySec( ans.TorchNHornInfo.torchtm );
			PlayerDataManager.SetHorn( ans.TorchNHornInfo.horn );
			PlayerDataManager.SetRemainHornSec( ans.TorchNHornInfo.horntm );
		}

		// heroInfo is read before anything in this method changes the hero, so m_Lv is still the
		// level before this game. The milestone checks below depend on that.
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo( (EnumDefine.JobT)ans.charjobcd );
		// A missing hero is only logged, and the checks that read heroInfo skip it.
		if (heroInfo == null) SDebug.Log( "Error charjobcd : " + ans.charjobcd );

		// The check fires only when the old level is under 5 and the new level is 5 or more. For
		// example, going from 4 to 11 fires both the LV5 and the LV10 events in one answer. A
		// charjobcd outside 0 to 2 fires nothing.
		if( heroInfo != null && heroInfo.m_Lv < 5 && ans.charlvl >= 5 )
		{
			if( ans.charjobcd == 0 )
			{
				CommonHelper.YDADBRIX_FTE("WR_LV5");
				CommonHelper.YDADBRIX_RET("WR_LV5");
			}
			else if( ans.charjobcd == 1 )
			{
				CommonHelper.YDADBRIX_FTE("AC_LV5");
				CommonHelper.YDADBRIX_RET("AC_LV5");
			}
			else if( ans.charjobcd == 2 )
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV5");
				CommonHelper.YDADBRIX_RET("WZ_LV5");
			}
		}

		if( heroInfo != null && heroInfo.m_Lv < 10 && ans.charlvl >= 10 )
		{
			if( ans.charjobcd == 0 )
			{
				CommonHelper.YDADBRIX_FTE("WR_LV10");
				CommonHelper.YDADBRIX_RET("WR_LV10");
			}
			else if( ans.charjobcd == 1 )
			{
				CommonHelper.YDADBRIX_FTE("AC_LV10");
				CommonHelper.YDADBRIX_RET("AC_LV10");
			}
			else if( ans.charjobcd == 2 )
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV10");
				CommonHelper.YDADBRIX_RET("WZ_LV10");
			}
		}

		// These result fields feed the result screen that RecvGameEnd opens at the end of this
		// method.
		BattleManager.SetResultJobT( (EnumDefine.JobT)ans.charjobcd );
		BattleManager.SetResultCharLv( ans.charlvl );
		BattleManager.SetTotalExp( ans.charexp );
		BattleManager.SetTotalGold( ans.totalcoin );
		
		// 첫 만남 정보 기록.
		for( int i = 0; i < ans.partyreward.Count; i++ )
		{
			// Each party reward index i is used as the first-meeting slot, so entry order decides
			// the slot.
			BattleManager.SetFirstMeetingAccountId( ans.partyreward[i].pacctid, i );
			BattleManager.SetFirstMeetingRubyCnt( ans.partyreward[i].ruby, i );
		}
		// 새로운 우편이 있음 알려주기.
		if( BattleManager.IsExistFirstMeetingAccount() )
		{
			MailBoxUI.SetForceNewMark();
		}
		// An sc of 0 means the Min-group item is gone and is removed. Any other sc overwrites the
		// stack count with the server value. A missing item is only logged.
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


		for (int i = 0; i < ans.eitems.Count; i++)
		{
			EnumDefine.ChEquipT chEquipT = EnumDefine.ChEquipT.None;
			
			// The hero's nine equip slots are scanned in order. The first slot whose item ID
			// matches gives the ChEquipT value. If heroInfo is null, nothing matches and every
			// item takes the not-equipped path.
			for (int c = 0; c < 9; ++c)
			{
				if (heroInfo != null && heroInfo.m_Equip[c] == ans.eitems[i].iid)
				{
					chEquipT = (EnumDefine.ChEquipT)c;
					break;
				}
			}
			
			//equip
			if (chEquipT == EnumDefine.ChEquipT.None)
			{
				// Items that are not equipped are updated directly in the Parts group with level,
				// exp and SetLastInfo(false). Equipped items only go to the BattleManager result
				// fields below.
				_BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ans.eitems[i].iid, true);
				
				if (item == null)
				{
					SDebug.Log("Error Not Equip or SubParts Item   itemiid : " + ans.eitems[i].iid + ", itemLv : " + ans.eitems[i].lvl + ", itemExp : " + ans.eitems[i].exp);
				}
				else
				{
					item.SetLevel(ans.eitems[i].lvl);
					item.SetExp((ulong)ans.eitems[i].exp);
					item.SetLastInfo(false);
				}
			}
			else
			{
				BattleManager.SetResultPartsLv(chEquipT, ans.eitems[i].lvl);
				BattleManager.SetResultPartsExp(chEquipT, (ulong)ans.eitems[i].exp);
			}
		}


		//이겼을 경우
		if (ans.gameresult == 1)
		{
			// This counts new parts added to the inventory in this answer. It is compared with
			// ans.itemcnt so no more are added than that.
			int iTotalGetPartsCount = 0;	// 파츠는 잠금칸 크기 이상으로 얻지 못하도록

			//결과 부서 설정.
			for (int i = 0; i < ans.itemlist.Count; i++)
			{
				_BaseItem item = null;					// 원본 아이템
				_BaseItem rewardItems = null;			// 결과창 보상정보 표기용. 아이템갯수는 drawSc
				
				// The item group is derived from the item code, and an existing item is looked up
				// by iid. The four special types below replace that lookup with a new display-only
				// item.
				ItemData itemData = FileManager.findItemFromId(ans.itemlist[i].icd, false);
				EnumDefine.ItemGroupT iGT = CommonHelper.GetItemGroupTbyItemID( ans.itemlist[i].icd );
				item = PlayerDataManager.GetItem(iGT, ans.itemlist[i].iid, false);
				
				//재료아이템
				if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.FIRSTMATERIAL)
				{
					// Material, ruby piece, sub-character and instant-clear-ticket rewards all set
					// the amount to sc and the stack count to 1, so the stack count check at the
					// end of the loop always passes for them.
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}
				//루비 조각 (루비 획득 컨텐츠)
				else if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.RUBYPIECE)
				{
					// Ruby is added to the current total. For example, 50 held plus sc 10 gives
					// 60.
					PlayerDataManager.SetRuby(PlayerDataManager.GetRuby() + ans.itemlist[i].sc);					// 핵심아이템이므로, UI에 추가.
					
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}
				//서브캐릭터
				else if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.SUBCHARACTER)
				{
					// Each sub-character entry raises the active hero's m_SubPartsSize by exactly
					// one, whatever sc is.
					PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo( PlayerDataManager.GetActiveJobT() );
					hi.m_SubPartsSize++;								//증가된 사이즈로 돌려놓자
					
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}

				else if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.INSTANTCLEARTICKET)
				{
					PlayerDataManager.SetInstantClearTicket(PlayerDataManager.GetInstantClearTicket() + ans.itemlist[i].sc);
					
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}
				//보상아이템
				else
				{
					// No existing item means a new part. The display copy uses dsc for its count
					// and clone == 1 to mark it as a bonus.
					if (item == null)//temp put
					{
						item = new _BaseItem();
						CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
						item.SetLastInfo(true);
						
						rewardItems = new _BaseItem();
						
						rewardItems.Copy(item);
						rewardItems.SetStackCount(ans.itemlist[i].dsc);
						rewardItems.SetBonusItem(ans.itemlist[i].clone == 1 ? true : false);
						
						// The item is stored only while the count is below itemcnt and its uid is
						// not -1. For example, with itemcnt 2 and three new parts, the first two
						// are added and the third is only shown on the result screen.
						if (iTotalGetPartsCount < ans.itemcnt && item.GetUid() != -1)					//잠금칸 크기
						{
							PlayerDataManager.AddItem(item);
							
							iTotalGetPartsCount++;

							// Parts at or above the notice grade in GeneralDefine are sent as a
							// notice with the RAID stage type.
							if (item.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
							{
								UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), item, EnumDefine.PartsNoticeStageT.RAID);	// 브로드캐스팅
							}
						}
					}
					else
					{
						// For an existing item, sc is its new total stack count and dsc is the
						// count shown on the result screen.
						item.SetStackCount(ans.itemlist[i].sc);
						item.SetLastInfo(true);
						
						rewardItems = new _BaseItem();
						
						rewardItems.Copy(item);
						rewardItems.SetStackCount(ans.itemlist[i].dsc);
						rewardItems.SetBonusItem(ans.itemlist[i].clone == 1 ? true : false);
					}
					// Only the general reward branch runs the mission check. The four special
					// types above skip it.
					CommonHelper.CheckItemForMission(item, true);
				}
				
				// A display copy whose dsc is 0 is not added to the result list.
				if (rewardItems.GetStackCount() > 0)
				{
					BattleManager.SetResultRewardItem(rewardItems);
				}
			}
		}



		// In the raid handler, the RAIDCLEAR mission check runs after the rewards are applied,
		// just before the result scene is called.
		if( ans.gameresult == 1 )
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.RAIDCLEAR, 1, 0 );

			GameObject oSceneObj = GameObject.Find("_GameScene_Result");
			if( oSceneObj != null )
			{
				GameScene_Result sceneScript = oSceneObj.GetComponent<GameScene_Result>();
				// Raid results pass StageClearT.MISSION_Max, while the daily handler passes DAILY.
				sceneScript.RecvGameEnd( ans.stagecd, EnumDefine.StageClearT.MISSION_Max, (EnumDefine.StageRankT)ans.rank );
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}
		}
		else if( ans.gameresult == 2 )
		{
			// gameresult 2 is routed by the GameScene's pending fail type. Any wait type other
			// than WAIT_GIVEUP or WAIT_ALL_DESTROY makes no scene call.
			GameObject oSceneObj = GameObject.Find("_GameScene");
			if( oSceneObj != null )
			{
				GameScene sceneScript = oSceneObj.GetComponent<GameScene>();

				EnumDefine.BattleFailWaitType bType = sceneScript.GetBattleFailWaitType();
				if (bType == EnumDefine.BattleFailWaitType.WAIT_GIVEUP)
				{
					sceneScript.RecvGiveupGame(ans.stagecd, EnumDefine.StageClearT.MISSION_Max);
				}
				else if (bType == EnumDefine.BattleFailWaitType.WAIT_ALL_DESTROY)
				{
					sceneScript.RecvAllDestroyGame(ans.stagecd, EnumDefine.StageClearT.MISSION_Max);
				}
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}
		}
		else
		{
			// A gameresult other than 1 or 2 is only logged, after all the item and result-field
			// updates above have been applied.
			SDebug.Log( "Raid Result Error  gameresult : " + ans.gameresult);
		}

		return 1;
	}

	public int WaitFor_RaidList(string json)
	{
		UIHelper.ShowWaitWnd(false);

		RaidListAns ans = JsonMapper.ToObject<RaidListAns>(json);

		// The clear info for each job is stored under the RAID game mode with the server's c
		// value.
		for( int i = 0; i < ans.lists.Count; i++ )
		{
			PlayerDataManager.SetDungeonClearInfo(
				(EnumDefine.JobT)ans.lists[i].job,
				EnumDefine.GameModeT.RAID,
				ans.lists[i].c );
		}

		return 1;
	}

	public int WaitFor_DailyStart(string json)
	{
		UIHelper.ShowWaitWnd(false);

		DailyStartAns ans = JsonMapper.ToObject<DailyStartAns>(json);

		// In the daily handler, a nonzero result does nothing beyond the wait window already
		// closed above; no popup is shown here.
		if (ans.result == 0)
		{
			PlayerDataManager.SetGold(ans.coin);
			PlayerDataManager.SetRuby(ans.ruby);
			// Daily start spends the torch (play key) and its timer, while raid start sets horn.
			PlayerDataManager.SetPlayKey(ans.torchamt);
			PlayerDataManager.SetRemainPlayKeySec(ans.torchtm);

            // Reset Gamer Info
            PlayerDataManager.ClearGamePlayerInfo();
			
			// Reset Time Event List
			PlayerDataManager.ResetTimeEventList();
			if (ans.timeevt != null && ans.timeevt.Count > 0)
			{
				for (int i = 0; i < ans.timeevt.Count; i++)
				{
					PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ans.timeevt[i].id, ans.timeevt[i].sec, ans.timeevt[i].desc);
				}
			}

			// The sub-class slot numbering is the same as in the raid start: global slots -1, -2
			// and so on, with sub indices 1, 2 and so on.
			int iSubClassIndex = 1;
			int iGlobalSlotID = -1;
			System.Collections.Generic.List<NetMessages.tRecallSubCharacterCnt>.Enumerator ie = ans.rlc.GetEnumerator();
			while (ie.MoveNext())
			{
				NetMessages.tRecallSubCharacterCnt tr = ie.Current;
				CommonHelper.SetSubClassInGamePlayerInfo((EnumDefine.JobT)tr.job, iGlobalSlotID, iSubClassIndex, tr.ac);

				iGlobalSlotID--;							// 글로벌슬롯 감소
				iSubClassIndex++;							// 해당 직업내 서브 슬롯 증가
			}
			
			// Set Season Event List
			PlayerDataManager.ResetSeasonEventList();
			if (ans.seasonevt != null && ans.seasonevt.Count > 0)
			{
				for (int i = 0; i < ans.seasonevt.Count; i++)
				{
					PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ans.seasonevt[i].id, (float)ans.seasonevt[i].sec, string.Empty);
				}
			}
			

			//add tapjoy track
			bool isFirstLogin = PlayerDataManager.IsFirstContentsLogin(EnumDefine.GameModeT.DAILY);
			// The flag is read before it is cleared, so only the first daily start reports true to
			// the tracking call.
			if (isFirstLogin == true)
			{
				PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.DAILY, false);
			}
			TapjoyHelper.TrackEvent_PlayStyleContents(EnumDefine.GameModeT.DAILY, ans.stagecd, isFirstLogin);
			TapjoyHelper.TrackEvent_PlayStyleSingleplay(EnumDefine.GameModeT.DAILY, ans.stagecd);
			

			//call game start
			GameObject oSceneObj = GameObject.Find("PF_WaitRoom_PartyUI");
			if (oSceneObj != null)
			{
				WaitRoom_PartyUI sceneScript = oSceneObj.GetComponent<WaitRoom_PartyUI>();
				sceneScript.RecvGameStartSingle(ans.stagecd, (EnumDefine.JobT)ans.charjobcd);
			}
			else
			{
				SDebug.Log("Error : Not Found PF_WaitRoom_PartyUI");
			}
		}

		return 1;
	}


	public int WaitFor_DailyEnd(string json)
	{
		UIHelper.ShowWaitWnd(false);

		DailyEndAns ans = JsonMapper.ToObject<DailyEndAns>(json);

		// 친구 소환 버프 제거
		PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
		PlayerDataManager.SetMiniShopRandomBuffID(0);

		//pre data process
		PlayerDataManager.SetUsrState(1);		// play end

		// In the daily handler, both the dungeon and daily clear missions are checked before any
		// result data is processed.
		if (ans.gameresult == 1)
		{
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.DUNGEONCLEAR, 1, 0);
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.DAILYCLEAR, 1, 0);
		}

		if( ans.levelupflg == 1 )
		{
			PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.LEVELUP );
			TapjoyHelper.SetUserLevel(ans.charlvl);
			
			PlayerDataManager.SetPlayKey( ans.TorchNHornInfo.torch );
			PlayerDataManager.SetRemainPlayKeySec( ans.TorchNHornInfo.torchtm );
			PlayerDataManager.SetHorn( ans.TorchNHornInfo.horn );
			PlayerDataManager.SetRemainHornSec( ans.TorchNHornInfo.horntm );
		}

		// As in the raid end, a null heroInfo is only logged, and the level milestones and equip
		// slot matching skip it.
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo( (EnumDefine.JobT)ans.charjobcd );
		if (heroInfo == null) SDebug.Log( "Error charjobcd : " + ans.charjobcd );

		// The milestone events fire only when this game moves the hero across level 5 or 10,
		// compared against the level stored before this answer.
		if( heroInfo != null && heroInfo.m_Lv < 5 && ans.charlvl >= 5 )
		{
			if( ans.charjobcd == 0 )
			{
				CommonHelper.YDADBRIX_FTE("WR_LV5");
				CommonHelper.YDADBRIX_RET("WR_LV5");
			}
			else if( ans.charjobcd == 1 )
			{
				CommonHelper.YDADBRIX_FTE("AC_LV5");
				CommonHelper.YDADBRIX_RET("AC_LV5");
			}
			else if( ans.charjobcd == 2 )
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV5");
				CommonHelper.YDADBRIX_RET("WZ_LV5");
			}
		}

		if( heroInfo != null && heroInfo.m_Lv < 10 && ans.charlvl >= 10 )
		{
			if( ans.charjobcd == 0 )
			{
				CommonHelper.YDADBRIX_FTE("WR_LV10");
				CommonHelper.YDADBRIX_RET("WR_LV10");
			}
			else if( ans.charjobcd == 1 )
			{
				CommonHelper.YDADBRIX_FTE("AC_LV10");
				CommonHelper.YDADBRIX_RET("AC_LV10");
			}
			else if( ans.charjobcd == 2 )
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV10");
				CommonHelper.YDADBRIX_RET("WZ_LV10");
			}
		}

		BattleManager.SetResultJobT( (EnumDefine.JobT)ans.charjobcd );
		BattleManager.SetResultCharLv( ans.charlvl );
		BattleManager.SetTotalExp( ans.charexp );
		BattleManager.SetTotalGold( ans.totalcoin );
		
		// 첫 만남 정보 기록.
		for( int i = 0; i < ans.partyreward.Count; i++ )
		{
			BattleManager.SetFirstMeetingAccountId( ans.partyreward[i].pacctid, i );
			BattleManager.SetFirstMeetingRubyCnt( ans.partyreward[i].ruby, i );
		}
		// 새로운 우편이 있음 알려주기.
		if( BattleManager.IsExistFirstMeetingAccount() )
		{
			MailBoxUI.SetForceNewMark();
		}


		// Min-group stack updates: sc 0 removes the item; otherwise the count is overwritten or
		// the missing item is logged.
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


		for (int i = 0; i < ans.eitems.Count; i++)
		{
			EnumDefine.ChEquipT chEquipT = EnumDefine.ChEquipT.None;
			
			// The equip slot scan matches the raid end: the first of the nine slots with a
			// matching iid decides the result field.
			for (int c = 0; c < 9; ++c)
			{
				if (heroInfo != null && heroInfo.m_Equip[c] == ans.eitems[i].iid)
				{
					chEquipT = (EnumDefine.ChEquipT)c;
					break;
				}
			}
			
			//equip
			if (chEquipT == EnumDefine.ChEquipT.None)
			{
				_BaseItem item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ans.eitems[i].iid, true);
				
				if (item == null)
				{
					SDebug.Log("Error Not Equip or SubParts Item   itemiid : " + ans.eitems[i].iid + ", itemLv : " + ans.eitems[i].lvl + ", itemExp : " + ans.eitems[i].exp);
				}
				else
				{
					item.SetLevel(ans.eitems[i].lvl);
					item.SetExp((ulong)ans.eitems[i].exp);
					item.SetLastInfo(false);
				}
			}
			else
			{
				BattleManager.SetResultPartsLv(chEquipT, ans.eitems[i].lvl);
				BattleManager.SetResultPartsExp(chEquipT, (ulong)ans.eitems[i].exp);
			}
		}


		//이겼을 경우
		if (ans.gameresult == 1)
		{
			// The itemcnt cap works as in the raid end and counts only new parts actually added.
			int iTotalGetPartsCount = 0;	// 파츠는 잠금칸 크기 이상으로 얻지 못하도록

			//결과 부서 설정.
			for (int i = 0; i < ans.itemlist.Count; i++)
			{
				_BaseItem item = null;					// 원본 아이템
				_BaseItem rewardItems = null;			// 결과창 보상정보 표기용. 아이템갯수는 drawSc
				
				// The item type from the item table picks the branch. If itemData is null, the
				// code falls through to the general reward branch.
				ItemData itemData = FileManager.findItemFromId(ans.itemlist[i].icd, false);
				EnumDefine.ItemGroupT iGT = CommonHelper.GetItemGroupTbyItemID( ans.itemlist[i].icd );
				item = PlayerDataManager.GetItem(iGT, ans.itemlist[i].iid, false);
				
				//재료아이템
				if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.FIRSTMATERIAL)
				{
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}
				//루비 조각 (루비 획득 컨텐츠)
				else if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.RUBYPIECE)
				{
					PlayerDataManager.SetRuby(PlayerDataManager.GetRuby() + ans.itemlist[i].sc);					// 핵심아이템이므로, UI에 추가.
					
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}
				//서브캐릭터
				else if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.SUBCHARACTER)
				{
					PlayerDataManager.HeroInfo hi = PlayerDataManager.GetHeroInfo( PlayerDataManager.GetActiveJobT() );
					hi.m_SubPartsSize++;								//증가된 사이즈로 돌려놓자
					
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}

				else if (itemData != null && itemData.Type == (int)EnumDefine.MinItemTypeT.INSTANTCLEARTICKET)
				{
					PlayerDataManager.SetInstantClearTicket(PlayerDataManager.GetInstantClearTicket() + ans.itemlist[i].sc);
					
					item = new _BaseItem();
					CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
					item.SetAmount( ans.itemlist[i].sc );
					item.SetStackCount( 1 );
					rewardItems = item;
				}
				//보상아이템
				else
				{
					if (item == null)//temp put
					{
						item = new _BaseItem();
						CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref item);
						item.SetLastInfo(true);
						
						rewardItems = new _BaseItem();
						
						rewardItems.Copy(item);
						rewardItems.SetStackCount(ans.itemlist[i].dsc);
						rewardItems.SetBonusItem(ans.itemlist[i].clone == 1 ? true : false);
						
						// New parts pass the same two gates as in the raid end: the cap on itemcnt
						// and a uid other than -1.
						if (iTotalGetPartsCount < ans.itemcnt && item.GetUid() != -1 )					//잠금칸 크기
						{
							PlayerDataManager.AddItem(item);
							
							iTotalGetPartsCount++;

							if (item.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
							{
								// High-grade part notices here use the DAILY stage type.
								UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), item, EnumDefine.PartsNoticeStageT.DAILY);	// 브로드캐스팅
							}
						}
					}
					else
					{
						item.SetStackCount(ans.itemlist[i].sc);
						item.SetLastInfo(true);
						
						rewardItems = new _BaseItem();
						
						rewardItems.Copy(item);
						rewardItems.SetStackCount(ans.itemlist[i].dsc);
						rewardItems.SetBonusItem(ans.itemlist[i].clone == 1 ? true : false);
					}
					CommonHelper.CheckItemForMission(item, true);
				}
				
				// Display copies with a zero stack count are left out of the result screen.
				if (rewardItems.GetStackCount() > 0)
				{
					BattleManager.SetResultRewardItem(rewardItems);
				}
			}
		}

		
		if( ans.gameresult == 1 )
		{
			GameObject oSceneObj = GameObject.Find("_GameScene_Result");
			if( oSceneObj != null )
			{
				GameScene_Result sceneScript = oSceneObj.GetComponent<GameScene_Result>();
				// The daily clear result is shown with StageClearT.DAILY and the server rank.
				sceneScript.RecvGameEnd( ans.stagecd, EnumDefine.StageClearT.DAILY, (EnumDefine.StageRankT)ans.rank );
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}
		}
		else if( ans.gameresult == 2 )
		{
			GameObject oSceneObj = GameObject.Find("_GameScene");
			if( oSceneObj != null )
			{
				GameScene sceneScript = oSceneObj.GetComponent<GameScene>();

				EnumDefine.BattleFailWaitType bType = sceneScript.GetBattleFailWaitType();
				// The pending fail type on the GameScene decides between the give-up screen and
				// the all-destroyed screen.
				if (bType == EnumDefine.BattleFailWaitType.WAIT_GIVEUP)
				{
					sceneScript.RecvGiveupGame(ans.stagecd, EnumDefine.StageClearT.DAILY);
				}
				else if (bType == EnumDefine.BattleFailWaitType.WAIT_ALL_DESTROY)
				{
					sceneScript.RecvAllDestroyGame(ans.stagecd, EnumDefine.StageClearT.DAILY);
				}
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}
		}
		else
		{
			// Any other gameresult is only logged, and the rewards and result fields already set
			// stay in place.
			SDebug.Log( "Advent Result Error  gameresult : " + ans.gameresult);
		}
		
		return 1;
	}


	public int WaitFor_DailyList(string json)
	{
		UIHelper.ShowWaitWnd(false);

		DailyListAns ans = JsonMapper.ToObject<DailyListAns>(json);

		// The clear info for each job is stored under the DAILY game mode.
		for( int i = 0; i < ans.lists.Count; i++ )
		{
			PlayerDataManager.SetDungeonClearInfo(
				(EnumDefine.JobT)ans.lists[i].job,
				EnumDefine.GameModeT.DAILY,
				ans.lists[i].c );
		}
		
		// lobby update할 수 있어야 되므로
		GameObject oSceneObj = GameObject.Find("_LobbyScene");
		if( oSceneObj != null )
		{
			// SendMessage calls CheckReservedData by name on the lobby object, only when the lobby
			// scene object exists.
			oSceneObj.SendMessage("CheckReservedData");
		}

		return 1;
	}

	public int WaitFor_AdventList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		AdventListAns ans = JsonMapper.ToObject<AdventListAns>(json);
		// ns refers to the same list as ans.lists. The second loop below reads the same entries
		// again.
		System.Collections.Generic.List<NetMessages.tAdventData> ns = ans.lists;
		

		// The first pass stores each job's ADVENT clear info. The second builds the quest entries.
		for( int i = 0; i < ans.lists.Count; i++ )
		{
			PlayerDataManager.SetDungeonClearInfo(
				(EnumDefine.JobT)ans.lists[i].job,
				EnumDefine.GameModeT.ADVENT,
				ans.lists[i].c );
		}
		
		for( int i = 0 ; i < ns.Count ; i++ )
		{
			// 차원의 문 데이터가 담김. 서버에서 클리어 했으나, 클라이언트에서 하지 않은 데이터.
			PlayerDataManager.ClearAdventInfo _clearAdventInfo = new PlayerDataManager.ClearAdventInfo();
			// Each entry's c is used as a stage ID to look up the advent table data.
			AdventData _adventData = FileManager.findAdventDataFromId( ns[i].c );
			// Chapter 0 entries are skipped, so only stages in chapter 1 or higher reach the quest
			// list.
			if( _adventData.Chapter == 0 ) continue;	// 차원의 문 첫 만남(차원의문 1장 차원문 1) 데이터는 클라이언트에 미리 기록해둠.
			
			// The stage ID, chapter, difficulty and the server clear time t are copied into a new
			// entry.
			_clearAdventInfo.m_iStageID = ns[i].c;
			_clearAdventInfo.m_iChapter = _adventData.Chapter;
			_clearAdventInfo.m_Difficulty = _adventData.Diff;
			_clearAdventInfo.m_iClearTime = ns[i].t;
			
			// Entries are appended; nothing in this handler clears the list first.
			PlayerDataManager.GetClearAdventInfoQuestList().Add( _clearAdventInfo );
		
		}
		

		GameObject oSceneObj = GameObject.Find("_LobbyScene");
		if( oSceneObj != null )
		{
			// CheckAdventQuest is sent only after the quest list has been filled.
			oSceneObj.SendMessage("CheckAdventQuest");
		}
		
		return 1;

	}
	
	public int WaitFor_AdventStart(string json)
	{
		UIHelper.ShowWaitWnd(false);

		AdventStartAns ans = JsonMapper.ToObject<AdventStartAns>(json);

		if (ans.result == 0)
		{
			PlayerDataManager.SetGold(ans.coin);
			PlayerDataManager.SetRuby(ans.ruby);
			// With the advent private ticket flag set, torchamt becomes the advent ticket count
			// and torchtm is ignored; otherwise it sets the shared play key and its timer.
			if (GeneralDefine.m_bUseAdventPrivateTicket)
			{
				PlayerDataManager.SetAdventTicket(ans.torchamt);
			}
			else
			{
				PlayerDataManager.SetPlayKey(ans.torchamt);
				PlayerDataManager.SetRemainPlayKeySec(ans.torchtm);
			}

            // Reset Gamer Info
            PlayerDataManager.ClearGamePlayerInfo();
			
			// Reset Time Event List
			PlayerDataManager.ResetTimeEventList();
			if (ans.timeevt != null && ans.timeevt.Count > 0)
			{
				for (int i = 0; i < ans.timeevt.Count; i++)
				{
					PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ans.timeevt[i].id, ans.timeevt[i].sec, ans.timeevt[i].desc);
				}
			}

			// The sub-class slot numbering is the same as in the raid and daily starts.
			int iSubClassIndex = 1;
			int iGlobalSlotID = -1;
			System.Collections.Generic.List<NetMessages.tRecallSubCharacterCnt>.Enumerator ie = ans.rlc.GetEnumerator();
			while (ie.MoveNext())
			{
				NetMessages.tRecallSubCharacterCnt tr = ie.Current;
				CommonHelper.SetSubClassInGamePlayerInfo((EnumDefine.JobT)tr.job, iGlobalSlotID, iSubClassIndex, tr.ac);

				iGlobalSlotID--;							// 글로벌슬롯 감소
				iSubClassIndex++;							// 해당 직업내 서브 슬롯 증가
			}

			
			// Set Season Event List
			PlayerDataManager.ResetSeasonEventList();
			if (ans.seasonevt != null && ans.seasonevt.Count > 0)
			{
				for (int i = 0; i < ans.seasonevt.Count; i++)
				{
					PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ans.seasonevt[i].id, (float)ans.seasonevt[i].sec, string.Empty);
				}
			}



			//add tapjoy track
			bool isFirstLogin = PlayerDataManager.IsFirstContentsLogin(EnumDefine.GameModeT.ADVENT);
			// The first-login flag for ADVENT is read before being cleared, so only the first
			// advent start reports true.
			if (isFirstLogin == true)
			{
				PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.ADVENT, false);
			}
			TapjoyHelper.TrackEvent_PlayStyleContents(EnumDefine.GameModeT.ADVENT, ans.stagecd, isFirstLogin);
			TapjoyHelper.TrackEvent_PlayStyleSingleplay(EnumDefine.GameModeT.ADVENT, ans.stagecd);
			

			//call game start
			GameObject oSceneObj = GameObject.Find("PF_WaitRoom_PartyUI");
			if (oSceneObj != null)
			{
				WaitRoom_PartyUI sceneScript = oSceneObj.GetComponent<WaitRoom_PartyUI>();
				sceneScript.RecvGameStartSingle(ans.stagecd, (EnumDefine.JobT)ans.charjobcd);
			}
			else
			{
				SDebug.Log("Error : Not Found PF_WaitRoom_PartyUI");
			}
		}
		else
		{
			// A failed advent start shows the same RAID_COMMENT5 popup as the raid start.
			UIHelper.PopupUI_SmallOk((int)EnumDefine.TextCode.RAID_COMMENT5, null);		// 이용 횟수 소모 (치료의 촛불 부족)
		}

		return 1;
	}


}
