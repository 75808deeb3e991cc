/*
 * Handles server replies that end a stage, revive a fallen hero, or report guild siege state, each
 * parsed from JSON with LitJson into a NetMessages answer type. Every handler first hides the wait
 * window and then writes the reply into PlayerDataManager, BattleManager or GvGSiegeManager. It
 * fires analytics and ad events along the way, and only at the end hands control to a scene object
 * found by name, so that object reads fully updated data. The clear and fail handlers share the
 * same steps for level-up, hero level milestones, stack updates and equipment experience, while
 * only the clear handler grants rewards and counts missions. Every handler returns 1.
 */
using UnityEngine;
using System;
using LitJson;

public partial class HttpHandler2
{
	/// <summary>
	/// Applies a stage-clear reply: resets buff state, tracks first clears and missions, updates
	/// items and equipment, puts rewards into the result lists, then calls RecvGameEnd on the
	/// result scene. The reply's partyreward, sitemlist, eitems, itemlist and ssRankReward are each
	/// read without a null check, so the reply must carry all of them.
	/// </summary>
	public int WaitFor_GameEnd( string json )
	{
		// 패킷 처리 끝난 후 대기창 제거
		UIHelper.ShowWaitWnd(false);
		
		// 처리
		NetMessages.GameEndAns ga = LitJson.JsonMapper.ToObject<NetMessages.GameEndAns>( json );

		// Both the account and the id of the mini shop random buff are zeroed on every game end,
		// clear or fail.
		PlayerDataManager.SetMiniShopRandomBuffAccountID( 0 );
		PlayerDataManager.SetMiniShopRandomBuffID( 0 );
		// stageData is looked up from the reply's stage code and is used by every chapter and
		// difficulty check below.
		StageData stageData = FileManager.findStageDataFromId( ga.stagecd );


		// The user state is set to 1 here and in the fail handler, before the level-up and reward
		// steps.
		PlayerDataManager.SetUsrState(1);

		// Torch and horn counts and their remaining seconds come in TorchNHornInfo and are written
		// only when levelupflg is 1; otherwise the stored values stay as they were.
		if(ga.levelupflg == 1){
			// Level up tracking 
			PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.LEVELUP );

			TapjoyHelper.SetUserLevel( ga.charlvl );
	
			//  update torch and horn
			PlayerDataManager.SetPlayKey( ga.TorchNHornInfo.torch );
			PlayerDataManager.SetRemainPlayKeySec( ga.TorchNHornInfo.torchtm );
			PlayerDataManager.SetHorn( ga.TorchNHornInfo.horn );
			PlayerDataManager.SetRemainHornSec( ga.TorchNHornInfo.horntm );
		}

		int bonusCnt = 0;
		// The loop index doubles as the first-meeting slot, so slots follow partyreward order, and
		// an entry with ruby 0 leaves its slot untouched. Example: rubies 0, 5, 3 fill slots 1 and
		// 2 only.
		for ( int i = 0; i < ga.partyreward.Count; i++ )
		{
			if (ga.partyreward[i].ruby != 0)
			{
				BattleManager.SetFirstMeetingAccountId( ga.partyreward[i].pacctid, i );
				BattleManager.SetFirstMeetingRubyCnt( ga.partyreward[i].ruby, i );
				bonusCnt++;
			}
		}
		
		// The mail box is forced to show its new marker whenever BattleManager reports a
		// first-meeting account.
		if ( BattleManager.IsExistFirstMeetingAccount() )
		{
			MailBoxUI.SetForceNewMark();	
		}

		// Set when a chapter-end placement is created below, so the generic endOfStage placement
		// is skipped for that clear.
		bool bAdBixSendWorldClear = false;
		// Cohort, chapter-clear and first-clear events are sent only for the Solo and TimeAttack
		// game types.
		if ( ga.gametype == (int)EnumDefine.StageClearT.Solo || ga.gametype == (int)EnumDefine.StageClearT.TimeAttack)
		{
			// The stored clear info is read for the reply's job and stage, not the active job, and
			// drives every first-clear test in this block.
			PlayerDataManager.StageClearInfo stageClearInfo =
					PlayerDataManager.GetStageClearInfo( (EnumDefine.JobT)ga.charjobcd, ga.stagecd );

			
			TapjoyHelper.SetStageCelarCohort( stageData, stageClearInfo );


			// Tapjoy : ChapterClear	
			TapjoyHelper.TrackEvent_ChapterClear( stageData, stageClearInfo );


			// Normal chapter 1 stage 5 sends CLEAR1_5, and only while neither m_bNClear nor
			// m_bTClear is set for that job and stage.
			if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL &&
						stageData.Chapter == 1 && stageData.Stage == 5 )
			{
				if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
				{
					PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.CLEAR1_5 );
				}
			}
			

			// world clear
				
			if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
						stageData.Chapter == 1 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
			{
				// The last stage of a chapter is m_StageMaxInChapter indexed by the chapter
				// number, so the table must hold entries up to index 5. On the first clear of the
				// last Normal stage of chapter 1, a chapter placement, a world-clear event and a
				// job-specific event pair are sent.
				if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
				{

					bAdBixSendWorldClear = true;
					// Tapjoy Placement - chapter 1
					TapjoyHelper.CreatePlacement("endOfchapter1");
					
					PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.CLEARWORLD1 );

					// 광고브릭.
					// wroir 1챕터 완료.
					if (ga.charjobcd == (int)EnumDefine.JobT.Warrior)
					{
						// Each job sends the same key to both YDADBRIX_FTE and YDADBRIX_RET; jobs
						// other than Warrior, Archer and Wizard send no pair.
						CommonHelper.YDADBRIX_FTE("WR_chapter1");
						CommonHelper.YDADBRIX_RET("WR_chapter1");
					}
					// archer 1챕터 완료.
					else if (ga.charjobcd == (int)EnumDefine.JobT.Archer)
					{
						CommonHelper.YDADBRIX_FTE("AC_chapter1");
						CommonHelper.YDADBRIX_RET("AC_chapter1");
					}
					// wizard 1챕터 완료.
					else if (ga.charjobcd == (int)EnumDefine.JobT.Wizard)
					{
						CommonHelper.YDADBRIX_FTE("WZ_chapter1");
						CommonHelper.YDADBRIX_RET("WZ_chapter1");
					}
				}
			}
			else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
					stageData.Chapter == 2 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
			{
				// Chapter 2 follows the same steps as chapter 1, with chapter 2 placement, event
				// and keys.
				if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
				{

					bAdBixSendWorldClear = true;
					// Tapjoy Placement - chapter 2
					TapjoyHelper.CreatePlacement("endOfchapter2");

					PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.CLEARWORLD2 );

					// 광고브릭.
					// wroir 2챕터 완료.
					if (ga.charjobcd == (int)EnumDefine.JobT.Warrior)
					{
						CommonHelper.YDADBRIX_FTE("WR_chapter2");
						CommonHelper.YDADBRIX_RET("WR_chapter2");
					}
					// archer 2챕터 완료.
					else if (ga.charjobcd == (int)EnumDefine.JobT.Archer)
					{
						CommonHelper.YDADBRIX_FTE("AC_chapter2");
						CommonHelper.YDADBRIX_RET("AC_chapter2");					
					}
					// wizard 2챕터 완료.
					else if (ga.charjobcd == (int)EnumDefine.JobT.Wizard)
					{
						CommonHelper.YDADBRIX_FTE("WZ_chapter2");
						CommonHelper.YDADBRIX_RET("WZ_chapter2");					
					}
				}	
			}
			else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
				stageData.Chapter == 3 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
			{
				// Chapters 3 to 5 send only the placement and the world-clear event, with no
				// job-specific pair.
				if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
				{

					bAdBixSendWorldClear = true;
					// Tapjoy Placement - chapter 3
					TapjoyHelper.CreatePlacement("endOfchapter3");
				
					PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.CLEARWORLD3 );
				}
			}
			else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
				stageData.Chapter == 4 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
			{
				if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
				{

					bAdBixSendWorldClear = true;
					// Tapjoy Placement - chapter 4
					TapjoyHelper.CreatePlacement("endOfchapter4");
				
					PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.CLEARWORLD4 );
				}
			}
			else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
				stageData.Chapter == 5 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
			{
				if (stageClearInfo.m_bNClear == false && stageClearInfo.m_bTClear == false)
				{

					bAdBixSendWorldClear = true;
					// Tapjoy Placement - chapter 5
					TapjoyHelper.CreatePlacement("endOfchapter5");
				
					PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.CLEARWORLD5 );
				}
			}
			
		}
	
		// Any clear that created no chapter-end placement, including party clears and repeat
		// clears, gets the endOfStage placement.
		if ( bAdBixSendWorldClear == false )
		{
			// 그냥 스테이지 클리어시
			// Tapjoy Placement - endOfStage
			TapjoyHelper.CreatePlacement("endOfStage");
		}		


		// =========================================

		// check mission

		PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.DUNGEONCLEAR, 1 );
		// DUNGEONCLEAR counts every clear; Solo adds the per-stage mission keyed by stagecd, and
		// TimeAttack adds TIMEATTACKCLEAR.
		if ( ga.gametype == (int)EnumDefine.StageClearT.Solo )
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.DESTROYDUNGEONCLEAR_BYID, 1, ga.stagecd );
		}
		else if ( ga.gametype == (int)EnumDefine.StageClearT.TimeAttack	)
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.TIMEATTACKCLEAR, 1 );
		}

		// 1-5 클리어 (보스 기준)
		if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
							stageData.Chapter == 1 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			// This else-if chain runs for every game type and counts at most one mission per
			// clear, chosen by the difficulty and chapter of a chapter's last stage.
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH1CLEAR, 1 );
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
					stageData.Chapter == 2 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH2CLEAR, 1 );
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
					stageData.Chapter == 3 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH3CLEAR, 1 );
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.EASY && 
					stageData.Chapter == 4 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			// On chapter 4's last stage the difficulty picks the mission: EASY counts
			// NORMALMODECLEAR, NORMAL counts HEROMODECLEAR and HARD counts LEGENDMODECLEAR.
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.NORMALMODECLEAR, 1 );
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.NORMAL && 
					stageData.Chapter == 4 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.HEROMODECLEAR, 1 );
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.HARD && 
					stageData.Chapter == 4 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.LEGENDMODECLEAR, 1 );
		}


		// 하드모드에서 각 챕터 (1,2,3,4) 클리어 여부 체크
		// 임시로 각각의 경우에 체크하도록 함.
		EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
		// Clearing the last HARD stage of any chapter 1 to 5 counts CH5_ALLDEF_CLEAR only if
		// IsClearStagebyChapter reports the last HARD stage of the other four chapters as cleared.
		// The job tested is the active job, not charjobcd. Example: finishing chapter 3 checks
		// chapters 1, 2, 4 and 5.
		if (stageData.StageDifT == EnumDefine.StageDifT.HARD && 
					stageData.Chapter == 1 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			if ( CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 2, GeneralDefine.m_StageMaxInChapter[2] ) == true &&
				CommonHelper.IsClearStagebyChapter( jobT,  EnumDefine.StageDifT.HARD, 3, GeneralDefine.m_StageMaxInChapter[3] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 4, GeneralDefine.m_StageMaxInChapter[4] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 5,	GeneralDefine.m_StageMaxInChapter[5] ) == true)
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH5_ALLDEF_CLEAR, 1 );
			}
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.HARD && 
					stageData.Chapter == 2 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			if ( CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 1, GeneralDefine.m_StageMaxInChapter[1] ) == true &&
				CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 3, GeneralDefine.m_StageMaxInChapter[3] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 4, GeneralDefine.m_StageMaxInChapter[4] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT,  EnumDefine.StageDifT.HARD, 5, GeneralDefine.m_StageMaxInChapter[5] ) == true)
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH5_ALLDEF_CLEAR, 1 );
			}
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.HARD && 
					stageData.Chapter == 3 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			if ( CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 1, GeneralDefine.m_StageMaxInChapter[1] ) == true &&
				CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 2, GeneralDefine.m_StageMaxInChapter[2] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 4, GeneralDefine.m_StageMaxInChapter[4] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 5, GeneralDefine.m_StageMaxInChapter[5] ) == true)
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH5_ALLDEF_CLEAR, 1 );
			}
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.HARD && 
					stageData.Chapter == 4 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			if ( CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 1, GeneralDefine.m_StageMaxInChapter[1] ) == true &&
				CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 2, GeneralDefine.m_StageMaxInChapter[2] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 3, GeneralDefine.m_StageMaxInChapter[3] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 5, GeneralDefine.m_StageMaxInChapter[5] ) == true)
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH5_ALLDEF_CLEAR, 1 );
			}
		}
		else if (stageData.StageDifT == EnumDefine.StageDifT.HARD && 
					stageData.Chapter == 5 && stageData.Stage == GeneralDefine.m_StageMaxInChapter[stageData.Chapter] )
		{
			if ( CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 1, GeneralDefine.m_StageMaxInChapter[1] ) == true &&
				CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 2, GeneralDefine.m_StageMaxInChapter[2] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 3, GeneralDefine.m_StageMaxInChapter[3] ) == true &&
					CommonHelper.IsClearStagebyChapter( jobT, EnumDefine.StageDifT.HARD, 4, GeneralDefine.m_StageMaxInChapter[4] ) == true)
			{
				PlayerDataManager.MissionCheck( EnumDefine.MissionCategoryT.CH5_ALLDEF_CLEAR, 1 );
			}

		}


		// ========================================================	

		// 기존 처리
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ga.charjobcd);
		// A missing hero is only logged; the level milestones and equipment matching below test
		// heroInfo for null instead of stopping.
		if( null == heroInfo )
		{
			SDebug.Log("Error charjobcd : " + ga.charjobcd);
		}
		
		// 광고.
		// NHNCrossPromotion Packet.
		if(GeneralDefine.m_bHNHPokoPangSendLv3)
		{
			// bSend stays true only while no hero of any job below JobT.Max has reached level 3.
			// The action is then sent when this reply brings charlvl to 3 or more and both
			// GeneralDefine flags and the promotion value check pass.
			bool bSend = true;
			for(int i=0; i<(int)EnumDefine.JobT.Max; ++i)
			{
				PlayerDataManager.HeroInfo playerinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
				if(playerinfo != null)
				{
					if(playerinfo.m_Lv >= 3)
					{
						bSend = false;
						break;
					}
				}
			}
			
			if(GeneralDefine.m_bUseNHNCrossPromotion && TitleScene.GetPromotionValue()==200 && bSend==true && ga.charlvl >= 3)
			{
				Debug.Log("CompleteLvUp_Endragon");
				TnkAd.Plugin.Instance.actionCompleted("CompleteLvUp_Endragon");
			}
		}		

		// 광고브릭.
		if(heroInfo != null && heroInfo.m_Lv < 5 && ga.charlvl >= 5)
		{
			// 전사 LV 5 달성 	
			if(ga.charjobcd == (int)EnumDefine.JobT.Warrior)
			{
				// The milestone fires when the stored hero level is below 5 and the reply's level
				// is 5 or more, so it marks a crossing. Example: stored level 4 and reply level 10
				// send both the LV5 and the LV10 keys.
				CommonHelper.YDADBRIX_FTE("WR_LV5");
				CommonHelper.YDADBRIX_RET("WR_LV5");
			}
			// 아쳐 LV 5 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Archer)
			{
				CommonHelper.YDADBRIX_FTE("AC_LV5");
				CommonHelper.YDADBRIX_RET("AC_LV5");
			}
			// 위자드 LV 5 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Wizard)
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV5");
				CommonHelper.YDADBRIX_RET("WZ_LV5");
			}
		}
		// 광고브릭.
		if(heroInfo != null && heroInfo.m_Lv < 10 && ga.charlvl >= 10)
		{
			// 전사 LV 10 달성 	
			if(ga.charjobcd == (int)EnumDefine.JobT.Warrior)
			{
				// Same crossing test for level 10: stored level 9 with reply level 11 sends only
				// the LV10 keys.
				CommonHelper.YDADBRIX_FTE("WR_LV10");
				CommonHelper.YDADBRIX_RET("WR_LV10");
			}
			// 아쳐 LV 10 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Archer)
			{
				CommonHelper.YDADBRIX_FTE("AC_LV10");
				CommonHelper.YDADBRIX_RET("AC_LV10");
			}
			// 위자드 LV 10 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Wizard)
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV10");
				CommonHelper.YDADBRIX_RET("WZ_LV10");
			}
		}
		
		// These values feed the result screen; the clear reply passes totalcoin as the gold total,
		// while the fail handler passes coin.
		BattleManager.SetResultJobT((EnumDefine.JobT)ga.charjobcd);
		BattleManager.SetResultCharLv(ga.charlvl);
		BattleManager.SetTotalExp(ga.charexp);
		BattleManager.SetTotalGold(ga.totalcoin);

		// update item
		for ( int i = 0; i < ga.sitemlist.Count; i++ )
		{
			// Every stack update is logged with its iid and new count before it is applied.
			SDebug.Log("del items  : " + ga.sitemlist[i].iid + " sc:" + ga.sitemlist[i].sc);
			
			// A stack count of 0 removes the item, and any other count overwrites the stored stack
			// count. Example: iid 7 with sc 0 is removed, while sc 3 sets its stack to 3.
			if ( ga.sitemlist[i].sc == 0 )
			{
				ItemHelper.RemoveItem( EnumDefine.ItemGroupT.Min, ga.sitemlist[i].iid );	
			}
			else
			{
				// A stacked item that cannot be found is only logged, and the loop goes on to the
				// next entry.
				_BaseItem item = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Min, ga.sitemlist[i].iid, false );
				if ( item != null )
				{
					item.SetStackCount( ga.sitemlist[i].sc );
				}
				else
				{
					SDebug.Log("Error - Not Found StackUpdateItem iid : " + ga.sitemlist[i].iid);		
				}
			}
		}

		// 일반 아이템 처리 > 장착된 장비 경험치, 레벨 처리 or 비장착 or 서브 장비임

		for ( int i = 0; i < ga.eitems.Count; i++ )
		{
			EnumDefine.ChEquipT pos = EnumDefine.ChEquipT.None;
			
			// The equipment iid is matched against each equip slot of the played hero; with
			// heroInfo null no slot matches, so every item takes the unequipped path.
			for ( int j = 0; j < (int)(EnumDefine.ChEquipT.Max); j++ )
			{
				if ( heroInfo != null && heroInfo.m_Equip[j] == ga.eitems[i].iid )
				{
					pos = (EnumDefine.ChEquipT)j;
				
					break;
				}
			}
	
			// Unequipped or sub equipment is updated in inventory at once, looked up with the last
			// argument true, and then marked with SetLastInfo(false).
			if ( pos == EnumDefine.ChEquipT.None )
			{
				// 장착되어 있지 않은 경우 ( 보유 장비 or 서브장비 )
				_BaseItem item = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Parts, ga.eitems[i].iid, true );
	
				if ( item == null )
				{
					SDebug.Log ( "Error Not Equip or SubParts Item   itemiid : " + ga.eitems[i].iid + ", itemLv : " + ga.eitems[i].lvl
							 + ", itemExp : " + ga.eitems[i].exp );
				}
				else
				{
					// Level and experience are copied straight from the reply, with exp cast to
					// ulong.
					item.SetLevel( ga.eitems[i].lvl );
					
					item.SetExp( (ulong) ga.eitems[i].exp );
					

					item.SetLastInfo(false);
				}
			}
			else
			{
				// 장착된 장비의 경우.
				// 임시 정보만 갱신함
				BattleManager.SetResultPartsLv( pos, ga.eitems[i].lvl );
				// For equipped pieces only BattleManager's per-slot result level and experience
				// change; the stored item is not touched here.
				BattleManager.SetResultPartsExp( pos, (ulong) ga.eitems[i].exp );
			}
		}

		// Counts new reward items actually added to inventory, capped by ga.itemcnt below.
		int itemCnt = 0;

		// update user data

		// 보상 처리
		// SS랭크 보상 ( 생존 보상 )
		ItemData ssRankRuby = FileManager.findItemFromId( ga.ssRankReward.cd );
		// If the SS rank reward code resolves to an item, its count is added to the ruby balance
		// and shown; otherwise the shown count is reset to 0.
		if ( ssRankRuby != null )
		{
			PlayerDataManager.SetRuby( PlayerDataManager.GetRuby() + ga.ssRankReward.cnt );
			BattleManager.SetSSRankRubyRewardNum( ga.ssRankReward.cnt );
		}
		else
		{
			BattleManager.SetSSRankRubyRewardNum( 0 );
		}
		
		for ( int i = 0; i < ga.itemlist.Count; i++ )
		{
			_BaseItem item = null;		// 서버 데이터 기준 아이템
			_BaseItem displayItem = null;	// 실제 UI 처리 표기용  아이템
				
	
			// 서버 새로운 리워드 정보  itemlist
			ItemData itemdata = FileManager.findItemFromId( ga.itemlist[i].icd );
			// The item group derived from the item code picks which inventory list is searched for
			// the reward's iid.
			EnumDefine.ItemGroupT groupT = CommonHelper.GetItemGroupTbyItemID( ga.itemlist[i].icd );
			
			item = PlayerDataManager.GetItem( groupT, ga.itemlist[i].iid, false );
			
			// 루비 보상인  경우 처리
			if ( itemdata != null && itemdata.Type == (int)EnumDefine.ItemTypeT.Ruby )
			{
				// Ruby rewards only build a display entry whose amount is sc; the stored ruby
				// balance is left as is here, while CubeRuby below adds to it.
				item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( ga.itemlist[i], ref item );
	
				item.SetAmount( ga.itemlist[i].sc );
				// Special rewards get stack count 1, so the stack check after the branches always
				// sends them to the result list.
				item.SetStackCount( 1 );

				displayItem = item;
			}
			else if ( itemdata != null && itemdata.Type == (int)EnumDefine.ItemTypeT.CubeRuby )
			{
				// CubeRuby adds sc to the stored ruby balance before building its display entry.
				PlayerDataManager.SetRuby( PlayerDataManager.GetRuby() + ga.itemlist[i].sc );

				item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( ga.itemlist[i], ref item );
	
				item.SetAmount( ga.itemlist[i].sc );
				item.SetStackCount( 1 );

				displayItem = item;
			}
			else if ( itemdata != null && itemdata.Type == (int)EnumDefine.ItemTypeT.SubParts )
			{
				// 서브 파츠 슬롯 증가
				PlayerDataManager.HeroInfo activeHeroInfo = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());
				// The slot count grows on the active job's hero rather than the hero named by
				// charjobcd.
				activeHeroInfo.m_SubPartsSize++;

				item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( ga.itemlist[i], ref item );
	
				item.SetAmount( ga.itemlist[i].sc );
				item.SetStackCount( 1 );

				displayItem = item;

				// 서브파츠 장착슬롯 증가 보상시에는 화면에 별도로 표시하지 않는다.
			}


			// 몽오브 소모 아이템
			else if ( itemdata != null && itemdata.Type == (int)EnumDefine.ItemTypeT.InstantClearTicket )
			{
				// Instant clear tickets add sc to the stored ticket count before the display entry
				// is built.
				PlayerDataManager.SetInstantClearTicket( PlayerDataManager.GetInstantClearTicket() + ga.itemlist[i].sc );

				item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( ga.itemlist[i], ref item );
	
				item.SetAmount( ga.itemlist[i].sc );
				item.SetStackCount( 1 );

				displayItem = item;
			}
			else
			{
				// Other rewards split into a stored item, built from server data when new or
				// updated in place when found, and a separate display copy whose stack count is
				// dsc.
				if ( item == null )
				{
					// new
					item = new _BaseItem();
					
					// 서버 아이템 > 클라 아이템
					CommonHelper.SetBaseItemInfo( ga.itemlist[i], ref item);
					
					// 비장착 장비로 저장
					item.SetLastInfo(true);
					
					// -- Display에 사용되는 아이템 셋팅 > Display 용이므로 서버에 정보를 연동할 필요는 없다.
		
					displayItem = new _BaseItem();
							
					displayItem.Copy( item );
					displayItem.SetStackCount( ga.itemlist[i].dsc );
					
					// 보너스 보상인지 설정	
					if ( ga.itemlist[i].clone == 1 )
					{
						// clone equal to 1 marks the display copy as a bonus reward; any other
						// value clears the mark.
						displayItem.SetBonusItem(true);			
					}
					else
					{
						displayItem.SetBonusItem(false);
					}
					
		
					// Only the first itemcnt new items with a uid other than -1 go into inventory,
					// though each still gets a display copy. Example: itemcnt 2 and three new
					// items with valid uids adds the first two and only shows the third.
					if ( itemCnt < ga.itemcnt )
					{
						if (item.GetUid() != -1)
						{
							PlayerDataManager.AddItem(item);	
							itemCnt++;
							
							// New items at or above m_PartsNoticeGradeMin also send a parts notice
							// carrying the player's nickname.
							if ( item.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin )
							{
								UIHelper.SendNoticeParts( PlayerDataManager.GetNickName(), item, EnumDefine.PartsNoticeStageT.MISSION );
							}
						}
					}
				}
				else
				{
					// update item
					item.SetStackCount( ga.itemlist[i].sc );
					// Existing items take the server stack count sc, while their display copy
					// shows dsc.
					item.SetLastInfo(true);
		
					// 디스플레이용 데이터  셋팅
					displayItem = new _BaseItem();
					
					displayItem.Copy( item );
					displayItem.SetStackCount( ga.itemlist[i].dsc );
					
					// 보너스 보상인지 설정
					if ( ga.itemlist[i].clone == 1 )
					{
						displayItem.SetBonusItem(true);		
					}
					else
					{
						displayItem.SetBonusItem(false);
					}
				}

				// Mission 정보 업데이트
				// 장비 획득 관련 
				CommonHelper.CheckItemForMission( item, true );
			}

			// Display entries with stack count 0 are kept off the result list; every branch above
			// sets displayItem, so it is not null here.
			if ( displayItem.GetStackCount() > 0 )
			{
				BattleManager.SetResultRewardItem( displayItem );
			}
		}
		
		// The result scene is found by object name and called last, so RecvGameEnd sees all the
		// result data set above; if it is missing, only a log line is written.
		GameObject gobj = GameObject.Find("_GameScene_Result");
		if ( gobj != null )
		{
			// 처리
			GameScene_Result result = gobj.GetComponent<GameScene_Result>();
			// gametype and rank are cast straight from the reply's integers to their enums.
			result.RecvGameEnd( ga.stagecd, (EnumDefine.StageClearT) ga.gametype, (EnumDefine.StageRankT) ga.rank );
		}
		else
		{
			SDebug.Log ( "Error : Not Found _GameScene_Result" );
		}		
		
		return 1;
	}
		
	/// <summary>
	/// Applies a failed-stage reply with the same buff reset, level-up, milestone, stack and
	/// equipment steps as the clear handler, but with no rewards or missions. It then lets
	/// GameScene act on the wait type it holds.
	/// </summary>
	public int WaitFor_GameResultFail( string json )
	{
		// 대기창 제거
		UIHelper.ShowWaitWnd(false);
		
		// 처리
		NetMessages.GameResultFailAns ga = LitJson.JsonMapper.ToObject<NetMessages.GameResultFailAns>( json );

		// prediction 정보 없앰
		PlayerDataManager.SetMiniShopRandomBuffAccountID( 0 );
		PlayerDataManager.SetMiniShopRandomBuffID( 0 );


		PlayerDataManager.SetUsrState(1);

		// Play Key and Horn
		if(ga.levelupflg == 1){
			// Level up tracking 
			PartyTrackHelper.SendEvent( PartyTrackHelper.EventT.LEVELUP );

			TapjoyHelper.SetUserLevel( ga.charlvl );

			//  update torch and horn
			PlayerDataManager.SetPlayKey( ga.TorchNHornInfo.torch );
			PlayerDataManager.SetRemainPlayKeySec( ga.TorchNHornInfo.torchtm );
			PlayerDataManager.SetHorn( ga.TorchNHornInfo.horn );
			PlayerDataManager.SetRemainHornSec( ga.TorchNHornInfo.horntm );
		}


		// heroInfo is again looked up by the reply's job code and only logged if missing.
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ga.charjobcd);
		if( null == heroInfo )
		{
			SDebug.Log("Error charjobcd : " + ga.charjobcd);
		}
		
		// 광고.
		// NHNCrossPromotion Packet.
		if(GeneralDefine.m_bHNHPokoPangSendLv3)
		{
			bool bSend = true;
			for(int i=0; i<(int)EnumDefine.JobT.Max; ++i)
			{
				PlayerDataManager.HeroInfo playerinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)i);
				if(playerinfo != null)
				{
					if(playerinfo.m_Lv >= 3)
					{
						bSend = false;
						break;
					}
				}
			}
			
			if(GeneralDefine.m_bUseNHNCrossPromotion && TitleScene.GetPromotionValue()==200 && bSend==true && ga.charlvl >= 3)
			{
				Debug.Log("CompleteLvUp_Endragon");
				TnkAd.Plugin.Instance.actionCompleted("CompleteLvUp_Endragon");
			}
		}		
		
		// 광고브릭.
		if(heroInfo != null && heroInfo.m_Lv < 5 && ga.charlvl >= 5)
		{
			// 전사 LV 5 달성 	
			if(ga.charjobcd == (int)EnumDefine.JobT.Warrior)
			{
				CommonHelper.YDADBRIX_FTE("WR_LV5");
				CommonHelper.YDADBRIX_RET("WR_LV5");

			}
			// 아쳐 LV 5 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Archer)
			{
				CommonHelper.YDADBRIX_FTE("AC_LV5");
				CommonHelper.YDADBRIX_RET("AC_LV5");
			}
			// 위자드 LV 5 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Wizard)
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV5");
				CommonHelper.YDADBRIX_RET("WZ_LV5");
			}
		}
		// 광고브릭.
		if(heroInfo != null && heroInfo.m_Lv < 10 && ga.charlvl >= 10)
		{
			// 전사 LV 10 달성 	
			if(ga.charjobcd == (int)EnumDefine.JobT.Warrior)
			{
				CommonHelper.YDADBRIX_FTE("WR_LV10");
				CommonHelper.YDADBRIX_RET("WR_LV10");
			}
			// 아쳐 LV 10 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Archer)
			{
				CommonHelper.YDADBRIX_FTE("AC_LV10");
				CommonHelper.YDADBRIX_RET("AC_LV10");
			}
			// 위자드 LV 10 달성 	
			else if(ga.charjobcd == (int)EnumDefine.JobT.Wizard)
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV10");
				CommonHelper.YDADBRIX_RET("WZ_LV10");
			}
		}

		// Result job, level and experience are set as on a clear, while gold comes from coin here.
		BattleManager.SetResultJobT((EnumDefine.JobT)ga.charjobcd);
		BattleManager.SetResultCharLv(ga.charlvl);
		BattleManager.SetTotalExp(ga.charexp);
		
		BattleManager.SetTotalGold( ga.coin );

		// update item
		for ( int i = 0; i < ga.sitemlist.Count; i++ )
		{
			SDebug.Log("del items  : " + ga.sitemlist[i].iid + " sc:" + ga.sitemlist[i].sc);
			
			// Same rule as on a clear: sc 0 removes the item, and any other count overwrites the
			// stack.
			if ( ga.sitemlist[i].sc == 0 )
			{
				ItemHelper.RemoveItem( EnumDefine.ItemGroupT.Min, ga.sitemlist[i].iid );
			}
			else
			{
				_BaseItem item = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Min, ga.sitemlist[i].iid, false );
				if ( item != null )
				{
					item.SetStackCount( ga.sitemlist[i].sc );
				}
				else
				{
					SDebug.Log("Error - Not Found StackUpdateItem iid : " + ga.sitemlist[i].iid);		
				}
			}
		}

		// 일반 아이템 처리 > 장착된 장비 경험치, 레벨 처리 or 비장착 or 서브 장비임

		for ( int i = 0; i < ga.eitems.Count; i++ )
		{
			EnumDefine.ChEquipT pos = EnumDefine.ChEquipT.None;
			
			// Equipped items found in the played hero's slots update BattleManager only; all
			// others are updated in inventory.
			for ( int j = 0; j < (int)(EnumDefine.ChEquipT.Max); j++ )
			{
				if ( heroInfo != null && heroInfo.m_Equip[j] == ga.eitems[i].iid )
				{
					pos = (EnumDefine.ChEquipT)j;
				
					break;
				}
			}
	
			if ( pos == EnumDefine.ChEquipT.None )
			{
				// 장착되어 있지 않은 경우 ( 보유 장비 or 서브장비 )
				_BaseItem item = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Parts, ga.eitems[i].iid, true );
	
				if ( item == null )
				{
					SDebug.Log ( "Error Not Equip or SubParts Item   itemiid : " + ga.eitems[i].iid + ", itemLv : " + ga.eitems[i].lvl
							 + ", itemExp : " + ga.eitems[i].exp );
				}
				else
				{
					item.SetLevel( ga.eitems[i].lvl );
					
					item.SetExp( (ulong) ga.eitems[i].exp );
					

					item.SetLastInfo(false);
				}
			}
			else
			{
				// 장착된 장비의 경우.
				// 임시 정보만 갱신함
				BattleManager.SetResultPartsLv( pos, ga.eitems[i].lvl );
				BattleManager.SetResultPartsExp( pos, (ulong) ga.eitems[i].exp );
			}
		}

		// GameScene decides the follow-up through its wait type: retry, give up and all destroyed
		// each call their receive method with stage and game type, and any other wait type does
		// nothing.
		GameObject gobj = GameObject.Find("_GameScene");
		if ( gobj != null )
		{
			GameScene gscene = gobj.GetComponent<GameScene>();

			EnumDefine.BattleFailWaitType waitType = gscene.GetBattleFailWaitType();
			if ( waitType == EnumDefine.BattleFailWaitType.WAIT_RETRY )
			{
				gscene.RecvRetryGame(ga.stagecd, (EnumDefine.StageClearT) ga.gametype );
			}
			else if ( waitType == EnumDefine.BattleFailWaitType.WAIT_GIVEUP )
			{
				gscene.RecvGiveupGame(ga.stagecd, (EnumDefine.StageClearT) ga.gametype );
			}
			else if ( waitType == EnumDefine.BattleFailWaitType.WAIT_ALL_DESTROY )
			{
				gscene.RecvAllDestroyGame(ga.stagecd, (EnumDefine.StageClearT) ga.gametype);
			}
		}
		else
		{
			SDebug.Log ( "Error : Not Found _GameScene_Result" );
		}		

		return 1;
	}
	
	/// <summary>
	/// Applies a revive reply: records the rubies spent, stores the new balance, then wakes the
	/// matching dead-state popup or sends a rebirth message, depending on the room type.
	/// </summary>
	public int WaitFor_Revive( string json )
	{
		// 대기창 제거
		UIHelper.ShowWaitWnd(false);
	
		// 처리
		NetMessages.ReviveAns ra = LitJson.JsonMapper.ToObject<NetMessages.ReviveAns>( json );
		
		// The amount sent to TapjoyHelper is the stored balance minus the reply's balance, so this
		// must run before SetRuby. Example: 50 stored and 40 in the reply tracks 10.
		TapjoyHelper.TrackEvent_UseRubyInEtc( TapjoyHelper.UseRubyEtcT.Etc_SelfRebirth, (PlayerDataManager.GetRuby() - ra.ruby) );
		
		// The room type decides which branch runs below; tutorial and single rooms share one path.
		EnumDefine.GameRoomT gameRoomT = PlayerDataManager.GetGameRoomT();

		PlayerDataManager.SetRuby( (int)ra.ruby );
		
		// In tutorial and single rooms a job matching the active hero revives through the
		// single-player dead popup; any other job is searched among the sub class heroes.
		if ( gameRoomT == EnumDefine.GameRoomT.TUTORIAL ||
				gameRoomT == EnumDefine.GameRoomT.SINGLE )
		{
			// 액티브 본인인 경우는 
			
			if ( ra.job == ((int)PlayerDataManager.GetActiveJobT()) )
			{
				// 본인
				GameObject gobj = ((Transform)(GameObject.Find("UI Root/Camera/_InDead").transform.FindChild( "DeadSingleRoot" ))).gameObject;
				if ( gobj != null )
				{
					// 처리
					PopUpInDeadUISingle popUpUI = gobj.GetComponentInChildren<PopUpInDeadUISingle>();
					popUpUI.RecvRebirth( (EnumDefine.JobT) ra.job );
				}
				else
				{
					SDebug.Log ( "Not Found DeadSingleRoot" );
				}
			}
			else
			{
				// 다른 서브 클래스
				for ( int i = 0; i < ObjectManager.m_SubClassHeroScript.Length ; i++ )
				{
					// Empty sub class slots are skipped; every hero whose job matches gets a
					// rebirth message naming itself, with its current direction and the position
					// from PlayHelper.
					if ( ObjectManager.m_SubClassHeroScript[i] == null )
					{
						continue;
					}
	
					if ( ra.job == ((int)ObjectManager.m_SubClassHeroScript[i].GetJobT()) )
					{
						// 동일한 종족 캐릭을 찾았을 경우 처리
						_BaseHero hero = ObjectManager.m_SubClassHeroScript[i];
						
						SendObjMsgHelper.SendMsg_Rebirth( hero.GetName(), hero.GetName(), hero.GetDirection(),
								PlayHelper.GetRebirthPosition()  );				
					}
				}
			}
		}
		else if ( gameRoomT == EnumDefine.GameRoomT.PARTY )

		{
			// Party rooms hand the new ruby balance to the party dead popup instead of a job;
			// other room types do nothing after the ruby update.
			GameObject gobj = ((Transform)(GameObject.Find("UI Root/Camera/_InDead").transform.FindChild( "DeadPartyRoot" ))).gameObject;
			
			if ( gobj != null )
			{
				// 처리
				PopUpInDeadUIParty popUpUI = gobj.GetComponentInChildren<PopUpInDeadUIParty>();
				popUpUI.RecvRebirth(ra.ruby);
			}
			else
			{
				SDebug.Log ( "Not Found DeadPartyRoot" );
			}
		}
	
		return 1;
	}
	
	/// <summary>
	/// Applies a guild siege state reply to GvGSiegeManager, shows a notice when rewards are
	/// waiting in the mail box, and may open the siege menu in the lobby.
	/// </summary>
	public int WaitFor_GvGSiegeStateInfo( string json )
	{
		// 대기창 제거
		UIHelper.ShowWaitWnd(false);
	
		// 처리
		NetMessages.GvGSiegeStateInfoAns rs = LitJson.JsonMapper.ToObject<NetMessages.GvGSiegeStateInfoAns>( json );
		
		// State, remaining time, enemy guild id and attack chance count are all written before any
		// UI step runs.
		GvGSiegeManager.SetState( (EnumDefine.GVGSiegeState)rs.s );
		GvGSiegeManager.SetStateRemainTime( rs.l );
		GvGSiegeManager.SetEnemyGuildId( rs.e );
		GvGSiegeManager.SetAttackChanceCnt( rs.ltc );

		// A nonzero rcnt shows a small OK popup with no callback and marks the mail box as new.
		if ( rs.rcnt != 0 )
		{
			// 우편 보상 UI 띄움
			UIHelper.PopupUI_SmallOk( 5592, (PopUpSmallOkUI.FuncOK)null );
			MailBoxUI.SetForceNewMark();
		}
		
		// gvg ui action after battle flow
		if ( rs.ui == 1 )
		{
			// When ui is 1 and the lobby with its LobbyScene exists, the siege menu is opened
			// through SendMessage and the handler returns at once, skipping the state change reset
			// below.
			GameObject lobbyObj = GameObject.Find("_LobbyScene");
			if ( lobbyObj != null )
			{
				LobbyScene lobbyScene = lobbyObj.GetComponent<LobbyScene>();
				if ( lobbyScene != null )
				{
					lobbyScene.SendMessage("ShowGvGSiegeMenuUI");
					return 1;
				}
			}
			else
			{
				SDebug.Log("Error Not Found _LobbyScene");		
			} 
		}

		// In every other case a pending state change flag is cleared before returning.
		if ( GvGSiegeManager.GetStateChange() == true )
		{
			GvGSiegeManager.SetStateChange( false );
		}
	
		return 1;
	}
}
