/*
 * Handlers that turn server JSON answers for training tower results, training tower instant clears
 * and PvP results, point rewards, victory messages and rankings into client state. Each one hides
 * the wait window, parses the JSON with LitJson into its answer type, and writes the values into
 * the static PlayerDataManager, BattleManager or PvpPrivateUI stores. The game-end handlers then
 * find the active scene object by name and call its Recv method, so that method sees state that
 * has already been updated. The two training handlers run the same equipment-update and reward
 * loops; the instant-clear one writes totals straight into player data and shows a popup instead
 * of a scene. Every handler returns 1.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using NetMessages;


public partial class HttpHandler2 {

	//트레이닝 게임이 끝났을때
	public int WaitFor_TrainingEnd(string json)
	{
		// The wait window is hidden before parsing, so if JsonMapper throws on a malformed answer
		// the window is already gone and the rest of the method is skipped.
		UIHelper.ShowWaitWnd(false);
		
		
		TrainingEndAns data = JsonMapper.ToObject<TrainingEndAns>( json);


		// The mini-shop random buff account and id are both reset to 0 at the end of every
		// training game; the two PvP game-end handlers do the same.
		PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
		PlayerDataManager.SetMiniShopRandomBuffID(0);


		// The user state is set before any other result data is applied.
		PlayerDataManager.SetUsrState(1);


		// When the level-up flag is 1, a level-up event is sent, the new level goes to the level
		// helper, and the torch and horn counts and their remaining seconds are replaced with the
		// values in the answer.
		if( data.levelupflg == 1)
		{
			PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.LEVELUP);

			TapjoyHelper.SetUserLevel(data.charlvl);
			PlayerDataManager.SetPlayKey( data.TorchNHornInfo.torch);
			PlayerDataManager.SetRemainPlayKeySec(data.TorchNHornInfo.torchtm);
			PlayerDataManager.SetHorn(data.TorchNHornInfo.horn);
			PlayerDataManager.SetRemainHornSec(data.TorchNHornInfo.horntm);
		}		
		// The job code from the answer picks which hero record to read; a code with no record
		// yields null, which is logged, and every later use checks for null.
		EnumDefine.JobT	jobt = (EnumDefine.JobT)data.charjobcd;
		
		
		PlayerDataManager.HeroInfo heroinfo = PlayerDataManager.GetHeroInfo(jobt);
			if(heroinfo ==  null)
			{
			    SDebug.Log("Error charjobcd : "+ data.charjobcd);
			}			
			// Milestone events fire only when the stored hero level is below the threshold and the
			// new level reaches it. The stored level is not changed in this method, so the
			// comparison uses the level from before the game. A jump from 4 to 10 passes both this
			// check and the one for 10, so both events are sent. Job codes other than 0, 1 and 2
			// send nothing.
			if( heroinfo != null && heroinfo.m_Lv < 5 && data.charlvl >= 5)
			{
				if( data.charjobcd == 0 ) //BD 서버 계정 생성 레벨5
				{
					CommonHelper.YDADBRIX_FTE("WR_LV5");
					CommonHelper.YDADBRIX_RET("WR_LV5");
				}
				else if( data.charjobcd == 1 )
				{
					CommonHelper.YDADBRIX_FTE("AC_LV5");
					CommonHelper.YDADBRIX_RET("AC_LV5");
				}
				else if( data.charjobcd == 2 )
				{
					CommonHelper.YDADBRIX_FTE("WZ_LV5");
					CommonHelper.YDADBRIX_RET("WZ_LV5");
				}
					
			}
		    if( heroinfo != null && heroinfo.m_Lv < 10 && data.charlvl >= 10)
			{
				if( data.charjobcd == 0 )
				{
					CommonHelper.YDADBRIX_FTE("WR_LV10");
					CommonHelper.YDADBRIX_RET("WR_LV10");
				}
				else if( data.charjobcd == 1 )
				{
					CommonHelper.YDADBRIX_FTE("AC_LV10");
					CommonHelper.YDADBRIX_RET("AC_LV10");
				}
				else if( data.charjobcd == 2 )
				{
					CommonHelper.YDADBRIX_FTE("WZ_LV10");
					CommonHelper.YDADBRIX_RET("WZ_LV10");
				}
					
			}
			
		    
		// The result job, level, experience and gold go to BattleManager for the result screen
		// rather than into the hero record.
		BattleManager.SetResultJobT(jobt);		
		BattleManager.SetResultCharLv(data.charlvl);
		BattleManager.SetTotalExp(data.charexp);
		BattleManager.SetTotalGold(data.totalcoin);

		// Stack updates apply to items in the Min group. A count of 0 removes the item; any other
		// count replaces its stack count. An iid with no local item is only logged.
		for( int i = 0 ; i < data.sitemlist.Count ; ++ i)
		{

			if( data.sitemlist[i].sc == 0)
			{
				//삭제
				ItemHelper.RemoveItem( EnumDefine.ItemGroupT.Min, data.sitemlist[i].iid);
			}
			else
			{
				//수정
				_BaseItem _baseitem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Min ,data.sitemlist[i].iid , false);							
				if( _baseitem != null)
				{	
					_baseitem.SetStackCount(data.sitemlist[i].sc);
				}
				else
				{
					SDebug.Log("Error - Not Found StackUpdateItem iid : "+ data.sitemlist[i].iid);
				}
			}
		}
		
		// Each equipment entry is matched against the hero's nine equipment slots. A slot match
		// sends the level and experience to BattleManager for that slot. Otherwise the item is
		// looked up in the Parts group and updated in place. An unknown iid is only logged.
		for( int i= 0 ; i < data.eitems.Count; ++i)
		{
						
			EnumDefine.ChEquipT	citemslottype = EnumDefine.ChEquipT.None;
			
			
			// The loop stops at the first slot holding the iid, so the lowest slot index wins.
			// With a null hero record no slot can match, and every entry takes the Parts path.
			for( int j = 0 ; j < 9 ; ++ j)
			{
				if( heroinfo != null && heroinfo.m_Equip[j] == data.eitems[i].iid)
				{
					citemslottype = (EnumDefine.ChEquipT)j;
					break;
				}
			}
			
			
			// The experience is cast to ulong, so a negative value from the answer wraps to a very
			// large number instead of failing.
			if( citemslottype == EnumDefine.ChEquipT.None)
			{
				_BaseItem _item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts ,data.eitems[i].iid,true);
					
				
				if( _item == null)
				{
					SDebug.Log("Error Not Equip or SubParts Item   itemiid : "+ data.eitems[i].iid + ", itemLv : "+ data.eitems[i].lvl + ", itemExp : "+ data.eitems[i].exp );
				}
				else
				{
					_item.SetLevel(data.eitems[i].lvl);
					_item.SetExp((ulong)data.eitems[i].exp);
					_item.SetLastInfo(false);
				}
			}
			else
			{
				BattleManager.SetResultPartsLv(citemslottype,data.eitems[i].lvl);		
				BattleManager.SetResultPartsExp(citemslottype,(ulong)data.eitems[i].exp);
			}					
		}
		
		// Reward items are processed only on result 1. Result 2 and unknown results still get the
		// stack and equipment updates above, but no rewards.
		if( data.gameresult == 1)
		{
			//보상아이템 바가지들 추가

			int RewardItemCount = 0;
			// The reward kind is taken from each entry's rtype and only decides which
			// BattleManager slot receives the display item at the end of the iteration.
			EnumDefine.TrainingTowerRewardT	rewardtype = EnumDefine.TrainingTowerRewardT.None;
			for( int i = 0 ; i < data.itemlist.Count ; ++i)
			{
				rewardtype = (EnumDefine.TrainingTowerRewardT)data.itemlist[i].rtype;
				
				
				_BaseItem _item = null;
				_BaseItem rewarditem = null;
				
				// The static item data decides the branch by its Type. A missing definition (null)
				// falls through to the general inventory branch.
				ItemData itdata = FileManager.findItemFromId(data.itemlist[i].icd,false);
				

				EnumDefine.ItemGroupT	itemgroupt = CommonHelper.GetItemGroupTbyItemID(data.itemlist[i].icd); 				
						
				// Any inventory item already holding this iid is fetched first. The four special
				// Type branches replace it with a new item, so only the general branch uses this
				// lookup.
				_item = PlayerDataManager.GetItem(itemgroupt, data.itemlist[i].iid, false);

				
				// The four special Type branches build a new item with amount equal to the
				// answer's sc and stack count 1. That stack count of 1 means the reward-kind check
				// below always passes for them. Types 10 and 22 also add sc to the ruby total and
				// the instant-clear ticket total.
				if( itdata != null && itdata.Type == 9)
				{
					//소환석.
					_item = new _BaseItem();
					CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
					
					//당장 사용가능하게 아이템 amount 는 여러개
					_item.SetAmount(data.itemlist[i].sc);
					//스에에 들어갔을때는 1개만	
					_item.SetStackCount(1);
					

					rewarditem = _item;
				}				
				else if( itdata != null && itdata.Type == 10)


				{

					PlayerDataManager.SetRuby(PlayerDataManager.GetRuby()+data.itemlist[i].sc);


					_item = new _BaseItem();
					CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
					
					//당장 사용가능하게 아이템 amount 는 여러개
					_item.SetAmount(data.itemlist[i].sc);
					//스에에 들어갔을때는 1개만	
					_item.SetStackCount(1);
					

					rewarditem = _item;
				}
				else if( itdata != null && itdata.Type == 14) //서브파츠
				{

					// The sub-parts capacity is increased on the active job's hero, not on the
					// hero chosen by the answer's job code. The increase is one per entry,
					// whatever sc is.
					PlayerDataManager.HeroInfo	heroinfo1 = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());

					heroinfo1.m_SubPartsSize++;
					
					
					_item = new _BaseItem();
					CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
					
					//당장 사용가능하게 아이템 amount 는 여러개
					_item.SetAmount(data.itemlist[i].sc);
					//스에에 들어갔을때는 1개만	
					_item.SetStackCount(1);
					

					rewarditem = _item;
				}
					
				//열쇠
				else if( itdata != null && itdata.Type == 22)
				{

					PlayerDataManager.SetInstantClearTicket(PlayerDataManager.GetInstantClearTicket()+data.itemlist[i].sc);

					_item = new _BaseItem();
					CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
					
					//당장 사용가능하게 아이템 amount 는 여러개
					_item.SetAmount(data.itemlist[i].sc);
					//스에에 들어갔을때는 1개만	
					_item.SetStackCount(1);
					

					rewarditem = _item;
				}
				else
				{
					// A new item is created and added to the inventory only while fewer than
					// itemcnt items have been added in this loop and its uid is not -1. For
					// example, with itemcnt 2 and three new items, the third is still shown as a
					// reward but never stored.
					if( _item == null)
					{
						//새로 만들어서 넣어주기
						_item = new _BaseItem();
						CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
						_item.SetLastInfo(true);
						
						rewarditem = new _BaseItem();
						rewarditem.Copy(_item);
						// The display copy carries dsc as its count, while the inventory item
						// keeps its own count. A dsc of 0 keeps the entry off the result screen.
						rewarditem.SetStackCount(data.itemlist[i].dsc);					
						
						rewarditem.SetBonusItem(  data.itemlist[i].clone == 1 ? true : false);						
						
						
						// Items whose grade is at or above the configured minimum also trigger a
						// parts notice under the player's nickname, and only when they are
						// actually added.
						if( RewardItemCount < data.itemcnt && _item.GetUid() != -1)
						{
							PlayerDataManager.AddItem(_item);
							++ RewardItemCount;

							if( _item.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
							{
								UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), _item,EnumDefine.PartsNoticeStageT.TRAINING);
							}
						}
						
					}
					else
					{
						//수량 갱신						
						_item.SetStackCount( data.itemlist[i].sc);
						
                        
						// For an item already owned, sc replaces the stack count, so it is the new
						// total, not an increment. The display copy then shows dsc. For example,
						// owning 3 with sc 5 and dsc 2 stores 5 and shows 2.
						_item.SetLastInfo(true);
						
						rewarditem = new _BaseItem();
						rewarditem.Copy(_item);
						rewarditem.SetStackCount(data.itemlist[i].dsc);	

						rewarditem.SetBonusItem(  data.itemlist[i].clone == 1 ? true : false);
					}
					// Mission progress is checked against the inventory-side item, whether it is
					// new or updated, but only in the general branch.
					CommonHelper.CheckItemForMission( _item, true);	
					//아이템 게임으로 넘겨주기
				}
				
				
				// rewarditem is assigned on every branch above, so it is never null here. Reward
				// kinds other than these four are skipped without being shown.
				if( rewardtype == EnumDefine.TrainingTowerRewardT.LAYER)
				{
					if( rewarditem.GetStackCount() > 0)
						BattleManager.SetResultRewardItem(rewarditem);
				}
				else if( rewardtype == EnumDefine.TrainingTowerRewardT.RANDOM)
				{
					if( rewarditem.GetStackCount() > 0)
						BattleManager.SetRandomRewardItem(rewarditem);
				}
				else if( rewardtype == EnumDefine.TrainingTowerRewardT.MAXRANK)
				{
					if( rewarditem.GetStackCount() > 0)
						BattleManager.SetMaxRankRewardItem(rewarditem);
				}
				else if( rewardtype == EnumDefine.TrainingTowerRewardT.FIRST)
				{
					if( rewarditem.GetStackCount() > 0)
						BattleManager.SetFirstRewardItem(rewarditem);
				}
			}
		}
		
		
		// On a clear, the mission check and the result scene's RecvGameEnd run after all state
		// above is written, so the scene reads the updated BattleManager values. The rank is cast
		// from the answer's rank number.
		if( data.gameresult == 1)
		{
			//미션 처리
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.TRAININGTOWER_CLEAR,1,data.stagecd);		
			
			GameObject pScene = GameObject.Find("_GameScene_Result");
			if(pScene != null)
			{
				GameScene_Result pGameScene = pScene.GetComponent<GameScene_Result>(); 
				
				pGameScene.RecvGameEnd(data.stagecd ,EnumDefine.StageClearT.TRAINING,(EnumDefine.StageRankT)data.rank);
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}	
		}
		else if( data.gameresult == 2)
		{
			// 중도에 포기해서 RECV_REWARD 패킷 보낸 경우.
			GameObject pScene = GameObject.Find("_GameScene");
			// Result 2 goes to the live game scene. The scene's fail-wait type chooses between the
			// give-up and all-destroy handling; any other wait type does nothing.
			if(pScene != null)
			{
		        GameScene pGameScene = pScene.GetComponent<GameScene>();
				
		        EnumDefine.BattleFailWaitType ftype = 	pGameScene.GetBattleFailWaitType();
		        if( ftype == EnumDefine.BattleFailWaitType.WAIT_GIVEUP)
		        {
		        	// 중도에 포기해서 RECV_REWARD 패킷 보낸 경우.
		        	pGameScene.RecvGiveupGame(data.stagecd ,EnumDefine.StageClearT.TRAINING);
		        }
		        else if( ftype == EnumDefine.BattleFailWaitType.WAIT_ALL_DESTROY)
		        { 
		        	//KickUser중 보낸사람이 모두 DESTROY한 경우 패킷을 날리고 RECV패킷을 받아서 처리.
		        	pGameScene.RecvAllDestroyGame(data.stagecd ,EnumDefine.StageClearT.TRAINING);
		        }
			}
			else
			{
				SDebug.Log("Error : Not Found _GameScene_Result");
			}	
		}
		else
		{
			// Any gameresult other than 1 or 2 is only logged.
			SDebug.Log("Advent Result Error  gameresult : "+ data.gameresult);
		}
		

		return 1;
	}
	
	//트레이닝 타워 인스턴스 클리어
	public int WaitFor_TrainingInstance(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		
		TrainingInstanceAns data = JsonMapper.ToObject<TrainingInstanceAns>( json);
		// The game mode is TRAINING while this handler runs and is set back to None at its end.
		PlayerDataManager.SetGameModeT ( EnumDefine.GameModeT.TRAINING);
		if( data.levelupflg == 1)
		{
			PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.LEVELUP);

			TapjoyHelper.SetUserLevel(data.charlvl);

			PlayerDataManager.SetPlayKey( data.TorchNHornInfo.torch);
			PlayerDataManager.SetRemainPlayKeySec(data.TorchNHornInfo.torchtm);
			PlayerDataManager.SetHorn(data.TorchNHornInfo.horn);
			PlayerDataManager.SetRemainHornSec(data.TorchNHornInfo.horntm);
			SndManager.PlaySnd(169);
			SndManager.PlaySnd(64);
			FxManager.PlayEff2D(12 , 0f);
		}
		else
		{
			// Without a level-up, only the horn count and its timer are refreshed; the torch
			// values stay as they were.
			PlayerDataManager.SetHorn(data.hornamt);
			PlayerDataManager.SetRemainHornSec(data.horntm);
		}

		EnumDefine.JobT	jobt = (EnumDefine.JobT)data.charjobcd;
		
		
		PlayerDataManager.HeroInfo heroinfo = PlayerDataManager.GetHeroInfo(jobt);
		if(heroinfo ==  null)
		{
		    SDebug.Log("Error charjobcd : "+ data.charjobcd);
		}	
		// These milestone checks must stay before the hero level is written below. Afterwards the
		// stored level would equal the new one, and no milestone could fire.
		if( heroinfo != null && heroinfo.m_Lv < 5 && data.charlvl >= 5)
		{
			if( data.charjobcd == 0 ) //BD 서버 계정 생성 레벨5
			{
				CommonHelper.YDADBRIX_FTE("WR_LV5");
				CommonHelper.YDADBRIX_RET("WR_LV5");
			}
			else if( data.charjobcd == 1 )
			{
				CommonHelper.YDADBRIX_FTE("AC_LV5");
				CommonHelper.YDADBRIX_RET("AC_LV5");
			}
			else if( data.charjobcd == 2 )
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV5");
				CommonHelper.YDADBRIX_RET("WZ_LV5");
			}
		}
		
		if( heroinfo != null && heroinfo.m_Lv < 10 && data.charlvl >= 10)
		{
			if( data.charjobcd == 0 )
			{
				CommonHelper.YDADBRIX_FTE("WR_LV10");
				CommonHelper.YDADBRIX_RET("WR_LV10");
			}
			else if( data.charjobcd == 1 )
			{
				CommonHelper.YDADBRIX_FTE("AC_LV10");
				CommonHelper.YDADBRIX_RET("AC_LV10");
			}
			else if( data.charjobcd == 2 )
			{
				CommonHelper.YDADBRIX_FTE("WZ_LV10");
				CommonHelper.YDADBRIX_RET("WZ_LV10");
			}
		}
		
		// Unlike the training-end path, level, experience and gold are written straight into the
		// hero record and player data, because no result scene follows.
		if( heroinfo != null ) heroinfo.m_Lv = data.charlvl;
		if( heroinfo != null ) heroinfo.m_Exp = (ulong)data.charexp;
		PlayerDataManager.SetGold(data.totalcoin);
		
		// The equipment updates follow the same slot-match rule as in the training-end handler.
		// Slot matches still go to BattleManager, which the popup below reads.
		for( int i= 0 ; i < data.eitems.Count; ++i)
		{
						
			EnumDefine.ChEquipT	citemslottype = EnumDefine.ChEquipT.None;
			
			
			for( int j = 0 ; j < 9 ; ++ j)
			{
				if( heroinfo != null && heroinfo.m_Equip[j] == data.eitems[i].iid)
				{
					citemslottype = (EnumDefine.ChEquipT)j;
					break;
				}
			}
			
			
			if( citemslottype == EnumDefine.ChEquipT.None)
			{
				_BaseItem _item = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts ,data.eitems[i].iid,true);
					
				
				if( _item == null)
				{
					SDebug.Log("Error Not Equip or SubParts Item   itemiid : "+ data.eitems[i].iid + ", itemLv : "+ data.eitems[i].lvl + ", itemExp : "+ data.eitems[i].exp );
				}
				else
				{
					_item.SetLevel(data.eitems[i].lvl);
					_item.SetExp((ulong)data.eitems[i].exp);
					_item.SetLastInfo(false);
				}
			}
			else
			{
				BattleManager.SetResultPartsLv(citemslottype,data.eitems[i].lvl);		
				BattleManager.SetResultPartsExp(citemslottype,(ulong)data.eitems[i].exp);
			}					
		}
		

		//보상아이템 바가지들 추가

		
		int RewardItemCount = 0;
		EnumDefine.TrainingTowerRewardT	rewardtype = EnumDefine.TrainingTowerRewardT.None;
		// The rewards go through the same branch rules as on a training clear, but with no
		// gameresult gate: every entry in the answer is applied.
		for( int i = 0 ; i < data.itemlist.Count ; ++i)
		{
			rewardtype = (EnumDefine.TrainingTowerRewardT)data.itemlist[i].rtype;
			
			
			_BaseItem _item = null;
			_BaseItem rewarditem = null;
			
			ItemData itdata = FileManager.findItemFromId(data.itemlist[i].icd,false);
			
			EnumDefine.ItemGroupT	itemgroupt = CommonHelper.GetItemGroupTbyItemID(data.itemlist[i].icd); 				
					
			_item = PlayerDataManager.GetItem(itemgroupt, data.itemlist[i].iid, false);

			
			if( itdata != null && itdata.Type == 9)
			{
				//소환석.
				_item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
				
				//당장 사용가능하게 아이템 amount 는 여러개
				_item.SetAmount(data.itemlist[i].sc);
				//스에에 들어갔을때는 1개만	
				_item.SetStackCount(1);
				

				rewarditem = _item;
			}				
			else if( itdata != null && itdata.Type == 10)
			{
				PlayerDataManager.SetRuby(PlayerDataManager.GetRuby() + data.itemlist[i].sc);
				_item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
				
				//당장 사용가능하게 아이템 amount 는 여러개
				_item.SetAmount(data.itemlist[i].sc);
				//스에에 들어갔을때는 1개만	
				_item.SetStackCount(1);
				
				rewarditem = _item;
			}
			else if( itdata != null && itdata.Type == 14) //서브파츠
			{

				PlayerDataManager.HeroInfo	heroinfo1 = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());
				
				heroinfo1.m_SubPartsSize++;
				
				_item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
				
				//당장 사용가능하게 아이템 amount 는 여러개
				_item.SetAmount(data.itemlist[i].sc);
				//스에에 들어갔을때는 1개만	
				_item.SetStackCount(1);
				

				rewarditem = _item;
			}
			
			//열쇠
			else if( itdata != null && itdata.Type == 22)
			{

				PlayerDataManager.SetInstantClearTicket(PlayerDataManager.GetInstantClearTicket()+data.itemlist[i].sc);

				_item = new _BaseItem();
				CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
				
				//당장 사용가능하게 아이템 amount 는 여러개
				_item.SetAmount(data.itemlist[i].sc);
				//스에에 들어갔을때는 1개만	
				_item.SetStackCount(1);
				

				rewarditem = _item;
			}
			else
			{
				if( _item == null)
				{
					//새로 만들어서 넣어주기
					_item = new _BaseItem();
					CommonHelper.SetBaseItemInfo( data.itemlist[i], ref _item,null,null,null);
					_item.SetLastInfo(true);
					
					rewarditem = new _BaseItem();
					rewarditem.Copy(_item);
					rewarditem.SetStackCount(data.itemlist[i].dsc);					
					rewarditem.SetBonusItem(  data.itemlist[i].clone == 1 ? true : false);
					
					// The itemcnt and uid -1 gate works the same as in the training-end handler;
					// items not added are still shown as rewards.
					if( RewardItemCount < data.itemcnt && _item.GetUid() != -1)
					{
						PlayerDataManager.AddItem(_item);
						++ RewardItemCount;

						if( _item.GetGrade() >= GeneralDefine.m_PartsNoticeGradeMin)
						{
							UIHelper.SendNoticeParts(PlayerDataManager.GetNickName(), _item,EnumDefine.PartsNoticeStageT.TRAINING);
						}
				
					}
					
				}
				else
				{
					//수량 갱신						
					_item.SetStackCount( data.itemlist[i].sc);
					
					_item.SetLastInfo(true);
					
					rewarditem = new _BaseItem();
					rewarditem.Copy(_item);
					rewarditem.SetStackCount(data.itemlist[i].dsc);	
					rewarditem.SetBonusItem(  data.itemlist[i].clone == 1 ? true : false);
				}
				CommonHelper.CheckItemForMission( _item, true);

				//아이템 게임으로 넘겨주기
			}
			
			
			if( rewardtype == EnumDefine.TrainingTowerRewardT.LAYER)
			{
				if( rewarditem.GetStackCount() > 0)
					BattleManager.SetResultRewardItem(rewarditem);
			}
			else if( rewardtype == EnumDefine.TrainingTowerRewardT.RANDOM)
			{
				if( rewarditem.GetStackCount() > 0)
					BattleManager.SetRandomRewardItem(rewarditem);
			}
			else if( rewardtype == EnumDefine.TrainingTowerRewardT.MAXRANK)
			{
				if( rewarditem.GetStackCount() > 0)
					BattleManager.SetMaxRankRewardItem(rewarditem);
			}
			else if( rewardtype == EnumDefine.TrainingTowerRewardT.FIRST)
			{
				if( rewarditem.GetStackCount() > 0)
					BattleManager.SetFirstRewardItem(rewarditem);
			}
		}


		//미션 처리
		PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.TRAININGTOWER_CLEAR,1,data.stagecd);		
		
		// The ticket total is overwritten with the answer's value after the loop, so any Type 22
		// increments added inside the loop are replaced by it.
		PlayerDataManager.SetInstantClearTicket(data.it);
		
		GameObject popupObj = UIHelper.GetPopUp_TrTowerInstantClearRewardUI();
        if( popupObj != null)
        {
            TrTowerInstantClearRewardUI popUp = popupObj.GetComponent<TrTowerInstantClearRewardUI>();
            // The gold and experience bonus values from BattleManager are cast to int, which drops
            // any fraction, before the popup is activated and filled with its reward info.
            popUp.SetInfo((int)BattleManager.GetGoldInBattleApplyAddPercent(),(int)BattleManager.GetExpInBattleApplyAddPercent());
            popupObj.SetActive(true);
            popUp.SetRewardInfo();
        }
		
		PlayerDataManager.SetGameModeT ( EnumDefine.GameModeT.None);
		return 1;
	}
	
	//pvp private game end
	public int WaitFor_PvPPrivateGameEnd(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		
		PvPPrivateGameEndAns data = JsonMapper.ToObject<PvPPrivateGameEndAns>( json);


		PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
		PlayerDataManager.SetMiniShopRandomBuffID(0);



		// The result code is stored on the result scene type statically before the scene is
		// notified.
		PvPScene_Result.SetPvpResult((EnumDefine.PvpResult)data.result);

		PlayerDataManager.SetPvP11CurBattlePoint(data.battlept);
		
		if( data.result == 1)
		{
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.PVP_PRIVATE_WIN, 1, 0);
			
			// The play count read here is the stored count from before this game, because the new
			// count is written further down. While it is 0, the fixed winner or loser point value
			// is shown as the gain.
			if( PlayerDataManager.GetPvP11AcumPlayCount() < 1)
			{
					//배치고사
				PvpPrivateResultUI.SetGainGameScore( GeneralDefine.m_PvPWinnerPoint);
			}
		}
		else
		{
			if( PlayerDataManager.GetPvP11AcumPlayCount() < 1)
			{
				PvpPrivateResultUI.SetGainGameScore( GeneralDefine.m_PvPLoserPoint);
			}	
		}
		if( PlayerDataManager.GetPvP11AcumPlayCount() >= 1)
		{
			// Once a game has been played, the shown gain is the new score minus the stored score.
			// For example, 1200 stored and pcs 1235 gives 35. This must run before
			// SetPvP11CurScore, which would make it 0.
			int	gainscore = data.pcs - PlayerDataManager.GetPvP11CurScore();
			PvpPrivateResultUI.SetGainGameScore(gainscore);
		}
		
		// Score, wins, play count, streaks and rank are all overwritten with the server's totals.
		PlayerDataManager.SetPvP11CurScore(data.pcs);
		PlayerDataManager.SetPvP11AcumWinCount(data.pwc);
		PlayerDataManager.SetPvP11AcumPlayCount(data.ptc);
		PlayerDataManager.SetPvP11WinStreak(data.ws);
		PlayerDataManager.SetPvP11LoseStreak(data.ls);
		
		PlayerDataManager.SetPvP11MyRank(data.rank);		
		
		//참값의 최소값은 1,  클라에서는 0으로 처리
			PlayerDataManager.SetPvP11MaxConVictory(0);
			PlayerDataManager.SetPvP11MaxUser(1);
		
		
		EnumDefine.JobT	jobt = PlayerDataManager.GetActiveJobT();
		

		PlayerDataManager.HeroInfo heroinfo = PlayerDataManager.GetHeroInfo(jobt);		
		// The private mode resets the hero's PvP level to 1 and its experience to 0 instead of
		// taking values from the answer.
		heroinfo.m_PvpLv = 1;
		heroinfo.m_PvpExp = 0;
		
		
		// The tier is the ID of the rank reward row matching the answer's rank and score; the
		// lookup is used directly without a null check.
		int	curtier = FileManager.findPvp11RankRewardData (data.rank, data.pcs).ID;
		// This uses the play count just written. Above the placement count, a lower tier sets the
		// Min flag, a higher one sets the promoted flag, and an equal one changes no flag. At
		// exactly the placement count, the promoted flag is always set. Below it, no flag is set.
		// In the first two cases the cached all-rank list is cleared.
		if( PlayerDataManager.GetPvP11AcumPlayCount() > GeneralDefine.m_PvPPlacementMatchMaxCnt )
		{
			if( PlayerDataManager.GetPvP11Tier() > curtier)
			{
				PlayerDataManager.SetPvP11TierChangeFlag(EnumDefine.TierChangeFlagState.Min);
			}
			else if( PlayerDataManager.GetPvP11Tier() < curtier )
			{
				//승진
				PlayerDataManager.SetPvP11TierChangeFlag(EnumDefine.TierChangeFlagState.Rank_Promoted);	
			}
			// Clearing the list empties the cache that WaitFor_PvPTotalRank fills, so it is filled
			// again from the next answers.
			PvpPrivateUI.GetAllRankList().Clear();
		}
		else if( PlayerDataManager.GetPvP11AcumPlayCount() == GeneralDefine.m_PvPPlacementMatchMaxCnt)
		{
			PlayerDataManager.SetPvP11TierChangeFlag(EnumDefine.TierChangeFlagState.Rank_Promoted);
			PvpPrivateUI.GetAllRankList().Clear();
		}
		// The new tier is stored in every case, including during placement games.
		PlayerDataManager.SetPvP11Tier((FileManager.findPvp11RankRewardData (data.rank, data.pcs)).ID);
		
		
		// Type 1 notifies the result scene and type 2 the live PvP scene's give-up handling; any
		// other type only leaves the state updated.
		if( data.type == 1)
		{
			GameObject pScene = GameObject.Find("_PvPScene_Result");
			if(pScene != null)
			{
				PvPScene_Result pGameScene = pScene.GetComponent<PvPScene_Result>(); 
				
				pGameScene.RecvGameEnd();
			}
			else
			{
				SDebug.Log("Error : Not Found _PvPScene_Result");
			}	
		}
		else if( data.type == 2)
		{
			GameObject pScene = GameObject.Find("_PvPScene");
			if(pScene != null)
			{
				PvPScene pGameScene = pScene.GetComponent<PvPScene>(); 
				
				pGameScene.RecvGiveupGame();
			}
			else
			{
				SDebug.Log("Error : Not Found _PvPScene");
			}	
		}


		
		return 1;
	}
	
	
	//pvp team game end
	public int WaitFor_PvPTeamGameEnd(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		
		PvPTeamGameEndAns data = JsonMapper.ToObject<PvPTeamGameEndAns>( json);


		PlayerDataManager.SetMiniShopRandomBuffAccountID(0);
		PlayerDataManager.SetMiniShopRandomBuffID(0);



		PvPScene_Result.SetPvpResult((EnumDefine.PvpResult)data.result);

		// For team play, the tier and its flag are written only when the tier changes. An equal
		// tier leaves both as they were.
		int	curtier = FileManager.findPvp11RankRewardData (data.rank, data.pcs).ID;
		if( PlayerDataManager.GetPvP33Tier() > curtier)
		{
			PlayerDataManager.SetPvP33TierChangeFlag(EnumDefine.TierChangeFlagState.Min);
			PlayerDataManager.SetPvP33Tier((FileManager.findPvp11RankRewardData (data.rank, data.pcs)).ID);
		}
		else if( PlayerDataManager.GetPvP33Tier() < curtier )
		{
			//승진
			PlayerDataManager.SetPvP33TierChangeFlag(EnumDefine.TierChangeFlagState.Rank_Promoted);	
			PlayerDataManager.SetPvP33Tier((FileManager.findPvp11RankRewardData (data.rank, data.pcs)).ID);
		}
		PlayerDataManager.SetPvP33CurHonorPoint(data.battlept);
		PlayerDataManager.SetPvP33MyRank(data.rank);


		// A player count of zero or less is stored as 1, so it never goes below 1; for example, -3
		// becomes 1.
		if( data.playernum <= 0)
		{
			PlayerDataManager.SetPvP33MaxUser(1);
		}
		else
		{
			PlayerDataManager.SetPvP33MaxUser(data.playernum);
		}
		
		
		//캐릭터 정보				
		EnumDefine.JobT	jobt = PlayerDataManager.GetActiveJobT();
		

		PlayerDataManager.HeroInfo heroinfo = PlayerDataManager.GetHeroInfo(jobt);		
		// The hero PvP level and experience come from the answer; the experience is cast to ulong.
		heroinfo.m_PvpLv = data.plvl;
		heroinfo.m_PvpExp =  (ulong)data.pexp;
		
		
		PlayerDataManager.SetPvP33WeekHonorPoint(data.pcs);
		
		PlayerDataManager.SetPvP33AcumWinCount(data.pwc);
		PlayerDataManager.SetPvP33AcumPlayCount(data.ptc);

		
		
		// The result scene is always notified here; there is no give-up branch in the team
		// handler.
		GameObject pScene = GameObject.Find("_PvPScene_Result");
		if(pScene != null)
		{
			PvPScene_Result pGameScene = pScene.GetComponent<PvPScene_Result>(); 
			
			pGameScene.RecvGameEnd();
		}
		else
		{
			SDebug.Log("Error : Not Found _PvPScene_Result");
		}	

		return 1;
	}
	
	public int WaitFor_PvPBattlePtReward(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		
		PvPBattlePtRewardAns data = JsonMapper.ToObject<PvPBattlePtRewardAns>( json);


		// The stored battle points are reset to 0 before the reward is looked up, so they are
		// cleared even when the reward ID is unknown.
		PlayerDataManager.SetPvP11CurBattlePoint(0);
		
		PvpPointRewardData data1 = FileManager.findPvp11PointRewardID(data.rewardid);
		if( data1 == null)
		{
			SDebug.Log("error In WaitFor_PvPBattlePtReward ID : "+ data.rewardid);
		}
		else
		{
			// The reward's name fills the {0} slot of popup string 521.
			UIHelper.PopupUI_SmallOk(521, null, new object[]{ data1.Name }); //성공적으로 받았습니다. {0}
		}
		return 1;
	}
	
	public int WaitFor_PvPTeamBattlePtReward(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		
		PvPTeamBattlePtRewardAns data = JsonMapper.ToObject<PvPTeamBattlePtRewardAns>( json);


		

		// The honor points are reset to 0 whether or not the reward ID is found.
		PlayerDataManager.SetPvP33CurHonorPoint(0);
		
		
		PvpPointRewardData data1 = FileManager.findPvp33PointRewardID(data.rewardid);
		if( data1 == null)
		{
			SDebug.Log("error In WaitFor_PvPTeamBattlePtReward ID : "+ data.rewardid);
		}
		else
		{
			UIHelper.PopupUI_SmallOk(521, null, new object[]{ data1.Name }); //성공적으로 받았습니다. {0}
		}
		return 1;
	}
	
	//pvp private user, victory msg 받기.
	public int WaitFor_PvPVictoryMsg(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		PvPVictoryMsgAns data = JsonMapper.ToObject<PvPVictoryMsgAns>( json);
		// The message is stored as given; nothing is shown here.
		PlayerDataManager.SetPvP11VictoryMsg(data.msg);
		
		return 1;
	}
	
	//pvp private 전체 랭킹 받기.
	public int WaitFor_PvPTotalRank(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		PvPTotalRankAns ansdata = JsonMapper.ToObject<PvPTotalRankAns>( json);
		
		// The all-rank list is a shared static list that fills over several answers, one page per
		// answer.
		List<PvpPrivateUI.RankInfo> ranklist = PvpPrivateUI.GetAllRankList();
		// An empty page marks the end: the list is flagged complete, and the open panel is told
		// with RecvAllRankData instead of RecvAllRankInfo.
		if( ansdata.lists.Count == 0)
		{
			// 더이상 받을 리스트가 없다.
			SDebug.Log("RecvAll AllRank End");
			PvpPrivateUI.SetAllRankAllRecv();
			
			
			GameObject pObj = null;
			pObj = GameObject.Find("PF_PVP_Private");
			if( pObj != null && pObj.activeSelf == true)
			{			    
			    pObj.SendMessage("RecvAllRankData");			    
			}
		}
		else
		{
			for( int i = 0 ; i < ansdata.lists.Count ; ++i)
			{	
				// Entries are matched by name only, so a name already in the list is skipped, even
				// if its other fields differ.
				PvpPrivateUI.RankInfo ninfo = ranklist.Find(x=>x.m_Name == ansdata.lists[i].n);
				
				if( ninfo != null)
				{
					//이미 리스트에 들어가 있다.
					continue;
				}
				
				
				PvpPrivateUI.RankInfo info = new PvpPrivateUI.RankInfo();
				info.m_bKakao = false;
				
				info.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
				info.m_ProfilePath = ansdata.lists[i].p;
				info.m_UID = ansdata.lists[i].i;
				info.m_Name = ansdata.lists[i].n;
				info.m_Rank = ansdata.lists[i].r;
				info.m_Level = ansdata.lists[i].lvl;
				info.m_PvpLevel = 1;
				info.m_Score = ansdata.lists[i].s;
				info.m_strGuildName = ansdata.lists[i].gnm;
				info.m_EmblemLayer1 = ansdata.lists[i].m1;
				info.m_EmblemLayer2 = ansdata.lists[i].m2;
	
				// A platform friend always shows its profile. Otherwise pf 0 hides it, pf 1 shows
				// it, and any other value leaves the field as constructed.
				if( PlayerDataManager.IsMyPlatformFriend(info.m_Name) == true)
				{
					info.m_ShowProfile = true;
				}
				else
				{
					if( ansdata.lists[i].pf == 0)
					{
				   		info.m_ShowProfile = false;				
				  	}
				  	else if( ansdata.lists[i].pf == 1)
				 	{
						info.m_ShowProfile = true;	
				 	}
				}
			
				ranklist.Add(info);
			}
		
			GameObject pObj = null;
			pObj = GameObject.Find("PF_PVP_Private");
			// SendMessage goes only to the panel object when it exists and is active; an inactive
			// panel gets no message.
			if( pObj != null && pObj.activeSelf == true)
			{			    
			    pObj.SendMessage("RecvAllRankInfo");			    
			}
		
		}
		return 1;
	}
	
	//pvp private 친구 랭킹 받기.
	public int WaitFor_PvPKaKaoRank(string json)
	{
		UIHelper.ShowWaitWnd(false);
		
		PvPKaKaoRankAns ansdata = JsonMapper.ToObject<PvPKaKaoRankAns>( json);
		
		// Friend entries are appended without the duplicate check used for the all-rank list, so
		// receiving the same page twice doubles its rows.
		List<PvpPrivateUI.RankInfo> ranklist = PvpPrivateUI.GetFriendRankList();
		for( int i = 0 ; i < ansdata.lists.Count ; ++i)
		{	
			PvpPrivateUI.RankInfo info = new PvpPrivateUI.RankInfo();
			// The flag follows the global Kakao setting, not the individual entry.
			if( GeneralDefine.m_UseKakao)
			{
				info.m_bKakao = true;
			}
			else
			{
				info.m_bKakao = false;
			}			
			
			info.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
			info.m_ProfilePath = ansdata.lists[i].p;
			info.m_UID = ansdata.lists[i].i;
			info.m_Name = ansdata.lists[i].n;			
			info.m_Level = ansdata.lists[i].lvl;
			info.m_PvpLevel = 1;
			info.m_Rank = ansdata.lists[i].r;
			info.m_Score = ansdata.lists[i].s;
			info.m_strGuildName= ansdata.lists[i].gnm;
			info.m_EmblemLayer1 = ansdata.lists[i].m1;
			info.m_EmblemLayer2 = ansdata.lists[i].m2;
			info.m_KakaoName = string.Empty;
			
			// A friend found by name supplies the display name and always shows its profile.
			// Otherwise the name stays empty and the pf rule from the all-rank handler applies.
			PlayerDataManager.PlatformFriendInfo mypint = PlayerDataManager.FindPlatformFriend(info.m_Name);
			if( mypint != null)
			{
				info.m_KakaoName = mypint.m_KakaoName;
				info.m_ShowProfile = true;
			}
			else
			{
				if( ansdata.lists[i].pf == 0)
				{
			   		info.m_ShowProfile = false;				
			  	}
			  	else if( ansdata.lists[i].pf == 1)
			 	{
					info.m_ShowProfile = true;	
			 	}
			}
			
			ranklist.Add(info);
			
		}
		
		GameObject pObj = null;
		pObj = GameObject.Find("PF_PVP_Private");
		// The panel is notified once after the whole page is appended, and only when it is active.
		if( pObj != null && pObj.activeSelf == true)
		{			    
		    pObj.SendMessage("RecvFriendRankInfo");			    
		}
	
		return 1;
	}
	
	
	
}
