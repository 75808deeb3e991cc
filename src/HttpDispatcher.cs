/*
 * Routes the game server's HTTP responses to per-command handler methods. HttpPacketProcess is the
 * entry point. It passes the finished WWW request to ParsePacket, which reads and disposes it,
 * decrypts the text and parses it into a NetMessageCoder. ParsePacket returns either the message's
 * data part as JSON or, for an unreadable message or a non-200 status, an empty string, usually
 * after showing an error popup. Only a non-empty result reaches Dispatch, which looks the command
 * code up in the table built by the constructor and calls the matching HttpHandler or HttpHandler2
 * method. The scene and update-page methods serve as OK-button callbacks for those popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The command table is the only state. The HttpHandler and HttpHandler2 objects made in the
/// constructor are reachable only through the lambdas stored in it, so they live as long as this
/// dispatcher does.
/// </summary>
public class HttpDispatcher
{
	/// <summary>
	/// Maps a command code, the int value of a Command member, to a function that takes the JSON
	/// payload and returns an int. It is filled once in the constructor and not changed afterwards.
	/// HttpPacketProcess logs a return of 0 as a dispatcher error.
	/// </summary>
	private Dictionary<int, Func<string, int>> handler;
	
	/// <summary>
	/// Registers each command this dispatcher can route. Dictionary.Add throws ArgumentException on
	/// a key that is already present, so if two registered Command members cast to the same int,
	/// the constructor throws and no dispatcher is created. A command left out here is not an error
	/// here, but Dispatch returns 0 for it.
	/// </summary>
	public HttpDispatcher ()
	{
		handler = new Dictionary<int, Func<string, int>>();
		
		// One HttpHandler instance is captured by every lambda in the blocks up to the guild
		// section, so any state it keeps between responses is shared by all of those commands.
		HttpHandler httpH = new HttpHandler();
		// init dictionary - 90x ================================================================================================================
		handler.Add((int)Command.DataCheck, new Func<string, int>( (msg) => httpH.WaitFor_DataCheck(msg) ));					
		
		// init dictionary - 10x ================================================================================================================
		handler.Add((int)Command.MispRegister, new Func<string, int>( (msg) => httpH.WaitFor_MispRegister(msg) ));					
		// Each lambda calls through the captured httpH, so every call reaches the same instance
		// created above. The order of these Add calls has no effect on lookup.
		handler.Add((int)Command.MispTransfer, new Func<string, int>( (msg) => httpH.WaitFor_MispTransfer(msg) ));					
		handler.Add((int)Command.AuthPlayPark, new Func<string, int>( (msg) => httpH.WaitFor_AuthPlayPark(msg) ));	
		handler.Add((int)Command.AuthJalvaZa, new Func<string, int>( (msg) => httpH.WaitFor_AuthJalvaZa(msg) ));
		handler.Add((int)Command.RegisterJalvaZa, new Func<string, int>( (msg) => httpH.WaitFor_RegisterJalvaZa(msg) ));
		handler.Add((int)Command.AuthZalmeVia, new Func<string, int>( (msg) => httpH.WaitFor_AuthZalmeVia(msg) ));
		handler.Add((int)Command.Version, new Func<string, int>( (msg) => httpH.WaitFor_Version(msg) ));
		handler.Add((int)Command.PromotionCheck, new Func<string, int>( (msg) => httpH.WaitFor_PromotionCheck(msg) ));
		handler.Add((int)Command.NetworkStatus, new Func<string, int>( (msg) => httpH.WaitFor_NetworkStatus(msg) ));
		handler.Add((int)Command.CreateAccount, new Func<string, int>( (msg) => httpH.WaitFor_CreateAccount(msg) ));
		handler.Add((int)Command.CreateNickName, new Func<string, int>( (msg) => httpH.WaitFor_CreateNickName(msg) ));
		handler.Add((int)Command.CountCharacter, new Func<string, int>( (msg) => httpH.WaitFor_CountCharacter(msg) ));
		handler.Add((int)Command.ChoiceCharacter, new Func<string, int>( (msg) => httpH.WaitFor_ChoiceCharacter(msg) ));
		handler.Add((int)Command.Login, new Func<string, int>( (msg) => httpH.WaitFor_Login(msg) ));
		handler.Add((int)Command.BuyCharacter, new Func<string, int>( (msg) => httpH.WaitFor_BuyCharacter(msg) ));
		handler.Add((int)Command.LeaveGame, new Func<string, int>( (msg) => httpH.WaitFor_LeaveGame(msg) ));
		handler.Add((int)Command.ReturnGame, new Func<string, int>( (msg) => httpH.WaitFor_ReturnGame(msg) ));
		handler.Add((int)Command.KaKaoOption, new Func<string, int>( (msg) => httpH.WaitFor_KaKaoOption(msg) ));

		// init dictionary - 31x ================================================================================================================
		handler.Add((int)Command.StageList, new Func<string, int>( (msg) => httpH.WaitFor_StageList(msg) ));						// 312
		// The banner comments group the entries for reading only; the dictionary neither keeps nor
		// uses that grouping, and a key only needs to be unique.
		handler.Add((int)Command.InstanceItemList, new Func<string, int>( (msg) => httpH.WaitFor_InstanceItemList(msg) ));						// 328
		handler.Add((int)Command.RuneItemList, new Func<string, int>( (msg) => httpH.WaitFor_RuneItemList(msg) ));						// 327
		handler.Add((int)Command.ItemList, new Func<string, int>( (msg) => httpH.WaitFor_ItemList(msg) ));						// 313
		handler.Add((int)Command.CostumeItemList, new Func<string, int>( (msg) => httpH.WaitFor_CostumeItemList(msg) ));						// 320
		handler.Add((int)Command.TimeEntList, new Func<string, int>( (msg) => httpH.WaitFor_TimeEntList(msg) ));						// 560
		handler.Add((int)Command.PetList, new Func<string, int>( (msg) => httpH.WaitFor_PetList(msg) ));						// 550
		handler.Add((int)Command.SkillList, new Func<string, int>( (msg) => httpH.WaitFor_SkillList(msg) ));						// 314
		handler.Add((int)Command.MissionList, new Func<string, int>( (msg) => httpH.WaitFor_MissionList(msg) ));						// 315
		handler.Add((int)Command.ChallengeList, new Func<string, int>( (msg) => httpH.WaitFor_ChallengeList(msg) ));						// 321
		handler.Add((int)Command.PlayCnt, new Func<string, int>( (msg) => httpH.WaitFor_PlayCnt(msg) ));						// 329
		handler.Add((int)Command.PostBoxList, new Func<string, int>( (msg) => httpH.WaitFor_PostBoxList(msg) ));						// 316
		handler.Add((int)Command.PlayerInfo, new Func<string, int>( (msg) => httpH.WaitFor_PlayerInfo(msg) ));						// 317
		handler.Add((int)Command.CharacterInfo, new Func<string, int>( (msg) => httpH.WaitFor_CharacterInfo(msg) ));						// 326
		handler.Add((int)Command.Review, new Func<string, int>( (msg) => httpH.WaitFor_Review(msg) ));						// 318
		handler.Add((int)Command.EventDay, new Func<string, int>( (msg) => httpH.WaitFor_EventDay(msg) ));						// 319
		handler.Add((int)Command.ChallengeComplete, new Func<string, int>( (msg) => httpH.WaitFor_ChallengeComplete(msg) ));						// 322
		handler.Add((int)Command.FreeGatcha, new Func<string, int>( (msg) => httpH.WaitFor_FreeGatcha(msg) ));						// 323
		handler.Add((int)Command.WaitRoomList, new Func<string, int>( (msg) => httpH.WaitFor_WaitRoomList(msg) ));						// 324
		handler.Add((int)Command.RubyHistory, new Func<string, int>( (msg) => httpH.WaitFor_RubyHistory(msg) ));						// 325
		
		// init dictionary - 83x ================================================================================================================
		handler.Add((int)Command.TutorialStep, new Func<string, int>( (msg) => httpH.WaitFor_TutorialStep(msg) ));						// 830
		
		// init dictionary - 28x ================================================================================================================
		handler.Add((int)Command.KakaoFriendList, new Func<string, int>( (msg) => httpH.WaitFor_KakaoFriendList(msg) ));						// 279
		handler.Add((int)Command.FriendList, new Func<string, int>( (msg) => httpH.WaitFor_FriendList(msg) ));						// 280
		handler.Add((int)Command.RecommendFriends, new Func<string, int>( (msg) => httpH.WaitFor_RecommendFriends(msg) ));						// 281
		handler.Add((int)Command.InviteFriend, new Func<string, int>( (msg) => httpH.WaitFor_InviteFriend(msg) ));						// 282
		handler.Add((int)Command.AcceptFriend, new Func<string, int>( (msg) => httpH.WaitFor_AcceptFriend(msg) ));						// 283
		handler.Add((int)Command.RejectFriend, new Func<string, int>( (msg) => httpH.WaitFor_RejectFriend(msg) ));						// 284
		handler.Add((int)Command.DeleteFriend, new Func<string, int>( (msg) => httpH.WaitFor_DeleteFriend(msg) ));						// 285
		handler.Add((int)Command.FindFriend, new Func<string, int>( (msg) => httpH.WaitFor_FindFriend(msg) ));						// 286
		handler.Add((int)Command.GiveFriendPt, new Func<string, int>( (msg) => httpH.WaitFor_GiveFriendPt(msg) ));						// 287
		handler.Add((int)Command.KakaoInviteFriend, new Func<string, int>( (msg) => httpH.WaitFor_KakaoInviteFriend(msg) ));						// 288
		handler.Add((int)Command.LindFriendPt, new Func<string, int>( (msg) => httpH.WaitFor_LindFriendPt(msg) ));						// 289
		handler.Add((int)Command.GiveFriendAllPt, new Func<string, int>( (msg) => httpH.WaitFor_GiveFriendAllPt(msg) ));						// 290
		
		// init dictionary - 33x ================================================================================================================
		handler.Add((int)Command.Shop, new Func<string, int>( (msg) => httpH.WaitFor_Shop(msg) ));						// 330
		handler.Add((int)Command.ShopPackage, new Func<string, int>( (msg) => httpH.WaitFor_ShopPackage(msg) ));						// 331
		handler.Add((int)Command.ShopPackageList, new Func<string, int>( (msg) => httpH.WaitFor_ShopPackageList(msg) ));						// 332
		handler.Add((int)Command.Verify_Billing_ForTW, new Func<string, int>( (msg) => httpH.WaitFor_Verify_Billing_ForTW(msg) ));						// 333
		handler.Add((int)Command.SellItem, new Func<string, int>( (msg) => httpH.WaitFor_SellItem(msg) ));						// 342
		handler.Add((int)Command.SellItemCnt, new Func<string, int>( (msg) => httpH.WaitFor_SellItemCnt(msg) ));						// 350
		handler.Add((int)Command.EquipItem, new Func<string, int>( (msg) => httpH.WaitFor_EquipItem(msg) ));						// 343
		handler.Add((int)Command.UnEquipItem, new Func<string, int>( (msg) => httpH.WaitFor_UnEquipItem(msg) ));						// 345
		handler.Add((int)Command.StrengthItem, new Func<string, int>( (msg) => httpH.WaitFor_StrengthItem(msg) ));						// 346
		handler.Add((int)Command.MixItem, new Func<string, int>( (msg) => httpH.WaitFor_MixItem(msg) ));						// 347
		handler.Add((int)Command.ExpandSlot, new Func<string, int>( (msg) => httpH.WaitFor_ExpandSlot(msg) ));						// 348
		handler.Add((int)Command.BuyCash, new Func<string, int>( (msg) => httpH.WaitFor_BuyCash(msg) ));						// 351
		handler.Add((int)Command.Coupon, new Func<string, int>( (msg) => httpH.WaitFor_Coupon(msg) ));						// 352
		handler.Add((int)Command.ChangePartsOption, new Func<string, int>( (msg) => httpH.WaitFor_ChangePartsOption(msg) ));						// 353
		handler.Add((int)Command.ChangePartsGrowth, new Func<string, int>( (msg) => httpH.WaitFor_ChangePartsGrowth(msg) ));						// 354
		handler.Add((int)Command.EquipCostumeItem, new Func<string, int>( (msg) => httpH.WaitFor_EquipCostumeItem(msg) ));						// 355
		handler.Add((int)Command.UnEquipCostumeItem, new Func<string, int>( (msg) => httpH.WaitFor_UnEquipCostumeItem(msg) ));						// 356
		handler.Add((int)Command.ShowItem, new Func<string, int>( (msg) => httpH.WaitFor_ShowItem(msg) ));						// 357
		handler.Add((int)Command.PresentRuby, new Func<string, int>( (msg) => httpH.WaitFor_PresentRuby(msg) ));						// 358
		handler.Add((int)Command.PresentBox, new Func<string, int>( (msg) => httpH.WaitFor_PresentBox(msg) ));						// 359
		handler.Add((int)Command.Roulette, new Func<string, int>( (msg) => httpH.WaitFor_Roulette(msg) ));						// 360
		handler.Add((int)Command.LockItem, new Func<string, int>( (msg) => httpH.WaitFor_LockItem(msg) ));						// 361
		handler.Add((int)Command.UseBuffItem, new Func<string, int>( (msg) => httpH.WaitFor_UseBuffItem(msg) ));						// 701
		handler.Add((int)Command.RuneSynthsis, new Func<string, int>( (msg) => httpH.WaitFor_RuneSynthsis(msg) ));						// 702
		handler.Add((int)Command.RankUpItem, new Func<string, int>( (msg) => httpH.WaitFor_RankUpItem(msg) ));						// 362
		handler.Add((int)Command.SwapSubEquipItem, new Func<string, int>( (msg) => httpH.WaitFor_SwapSubEquipItem(msg) ));						// 363
		handler.Add((int)Command.BlessingBuff, new Func<string, int>( (msg) => httpH.WaitFor_BlessingBuff(msg) ));						// 364
		handler.Add((int)Command.ExitRoom, new Func<string, int>( (msg) => httpH.WaitFor_ExitRoom(msg) ));						// 365
		handler.Add((int)Command.updateAgeFlg, new Func<string, int>( (msg) => httpH.WaitFor_updateAgeFlg(msg) ));						// 366
		handler.Add((int)Command.ItemSkillLevelUp, new Func<string, int>( (msg) => httpH.WaitFor_ItemSkillLevelUp(msg) ));						// 700
		handler.Add((int)Command.OpenRuneSlot, new Func<string, int>( (msg) => httpH.WaitFor_OpenRuneSlot(msg) ));						// 367
		handler.Add((int)Command.EquipRuneItem, new Func<string, int>( (msg) => httpH.WaitFor_EquipRuneItem(msg) ));						// 368
		handler.Add((int)Command.UnEquipRuneItem, new Func<string, int>( (msg) => httpH.WaitFor_UnEquipRuneItem(msg) ));						// 369
		handler.Add((int)Command.SalvageItem, new Func<string, int>( (msg) => httpH.WaitFor_SalvageItem(msg) ));						// 344
		handler.Add((int)Command.LimitBreak, new Func<string, int>( (msg) => httpH.WaitFor_LimitBreak(msg) ));						// 703
		handler.Add((int)Command.EquipPet, new Func<string, int>( (msg) => httpH.WaitFor_EquipPet(msg) ));						// 570
		handler.Add((int)Command.UnEquipPet, new Func<string, int>( (msg) => httpH.WaitFor_UnEquipPet(msg) ));						// 571
		handler.Add((int)Command.StrengthPet, new Func<string, int>( (msg) => httpH.WaitFor_StrengthPet(msg) ));						// 572
		handler.Add((int)Command.MixPet, new Func<string, int>( (msg) => httpH.WaitFor_MixPet(msg) ));						// 573
		handler.Add((int)Command.SummonPet, new Func<string, int>( (msg) => httpH.WaitFor_SummonPet(msg) ));						// 574
		
		// init dictionary - 38x ================================================================================================================
		handler.Add((int)Command.MissionReward, new Func<string, int>( (msg) => httpH.WaitFor_MissionReward(msg) ));						// 380
		handler.Add((int)Command.MissionAllReward, new Func<string, int>( (msg) => httpH.WaitFor_MissionAllReward(msg) ));						// 381
		handler.Add((int)Command.PostBoxReward, new Func<string, int>( (msg) => httpH.WaitFor_PostBoxReward(msg) ));						// 385
		handler.Add((int)Command.PostBoxAllReward, new Func<string, int>( (msg) => httpH.WaitFor_PostBoxAllReward(msg) ));						// 386
		handler.Add((int)Command.LearnSkill, new Func<string, int>( (msg) => httpH.WaitFor_LearnSkill(msg) ));						// 390
		
		// A second handler object serves the commands registered from here to the end of the
		// constructor; like httpH, it is created once and captured by every following lambda.
		HttpHandler2 http2H = new HttpHandler2();
		// init dictionary - 42x ================================================================================================================
		handler.Add((int)Command.GuildInfo, new Func<string, int>( (msg) => http2H.WaitFor_GuildInfo(msg) ));						// 425
		handler.Add((int)Command.GuildSkillList, new Func<string, int>( (msg) => http2H.WaitFor_GuildSkillList(msg) ));						// 419
		handler.Add((int)Command.CreateGuild, new Func<string, int>( (msg) => http2H.WaitFor_CreateGuild(msg) ));						// 410
		handler.Add((int)Command.DisbandGuild, new Func<string, int>( (msg) => http2H.WaitFor_DisbandGuild(msg) ));						// 411
		handler.Add((int)Command.ChangeGuildMark, new Func<string, int>( (msg) => http2H.WaitFor_ChangeGuildMark(msg) ));						// 412
		handler.Add((int)Command.ChangeGuildName, new Func<string, int>( (msg) => http2H.WaitFor_ChangeGuildName(msg) ));						// 413
		handler.Add((int)Command.JoinGuildMember, new Func<string, int>( (msg) => http2H.WaitFor_JoinGuildMember(msg) ));						// 414
		handler.Add((int)Command.AcceptGuildMember, new Func<string, int>( (msg) => http2H.WaitFor_AcceptGuildMember(msg) ));						// 415
		handler.Add((int)Command.RejectGuildMember, new Func<string, int>( (msg) => http2H.WaitFor_RejectGuildMember(msg) ));						// 416
		handler.Add((int)Command.GuildMemberList, new Func<string, int>( (msg) => http2H.WaitFor_GuildMemberList(msg) ));						// 417
		handler.Add((int)Command.JoinGuildMemberList, new Func<string, int>( (msg) => http2H.WaitFor_JoinGuildMemberList(msg) ));						// 418
		handler.Add((int)Command.ChangeGuildDesc, new Func<string, int>( (msg) => http2H.WaitFor_ChangeGuildDesc(msg) ));						// 420
		handler.Add((int)Command.KickGuildMember, new Func<string, int>( (msg) => http2H.WaitFor_KickGuildMember(msg) ));						// 421
		handler.Add((int)Command.LeaveGuild, new Func<string, int>( (msg) => http2H.WaitFor_LeaveGuild(msg) ));						// 422
		handler.Add((int)Command.LearnGuildSkill, new Func<string, int>( (msg) => http2H.WaitFor_LearnGuildSkill(msg) ));						// 423
		handler.Add((int)Command.ResetGuildSkill, new Func<string, int>( (msg) => http2H.WaitFor_ResetGuildSkill(msg) ));						// 424
		handler.Add((int)Command.CancelJoinGuild, new Func<string, int>( (msg) => http2H.WaitFor_CancelJoinGuild(msg) ));						// 426
		handler.Add((int)Command.ExtendGuildMember, new Func<string, int>( (msg) => http2H.WaitFor_ExtendGuildMember(msg) ));						// 427
		handler.Add((int)Command.ChangeGuildMemLvl, new Func<string, int>( (msg) => http2H.WaitFor_ChangeGuildMemLvl(msg) ));						// 432
		handler.Add((int)Command.DonationGuild, new Func<string, int>( (msg) => http2H.WaitFor_DonationGuild(msg) ));						// 433
		handler.Add((int)Command.LevelupGuild, new Func<string, int>( (msg) => http2H.WaitFor_LevelupGuild(msg) ));						// 434
		handler.Add((int)Command.SearchGuild, new Func<string, int>( (msg) => http2H.WaitFor_SearchGuild(msg) ));						// 428
		handler.Add((int)Command.GuildRankList, new Func<string, int>( (msg) => http2H.WaitFor_GuildRankList(msg) ));						// 429
		handler.Add((int)Command.GuildPvPRankList, new Func<string, int>( (msg) => http2H.WaitFor_GuildPvPRankList(msg) ));						// 435
		handler.Add((int)Command.ChangeGuildMaster, new Func<string, int>( (msg) => http2H.WaitFor_ChangeGuildMaster(msg) ));						// 430
		handler.Add((int)Command.ChargeGuildExp, new Func<string, int>( (msg) => http2H.WaitFor_ChargeGuildExp(msg) ));						// 431
		handler.Add((int)Command.GvGRequest, new Func<string, int>( (msg) => http2H.WaitFor_GvGRequest(msg) ));						// 436
		handler.Add((int)Command.GvGRequestView, new Func<string, int>( (msg) => http2H.WaitFor_GvGRequestView(msg) ));						// 437
		handler.Add((int)Command.GvGRequestCancel, new Func<string, int>( (msg) => http2H.WaitFor_GvGRequestCancel(msg) ));						// 438
		handler.Add((int)Command.GvGMatchView, new Func<string, int>( (msg) => http2H.WaitFor_GvGMatchView(msg) ));						// 439
		handler.Add((int)Command.GvGEnd, new Func<string, int>( (msg) => http2H.WaitFor_GvGEnd(msg) ));						// 440
		
		// init dictionary - 37x ================================================================================================================
		handler.Add((int)Command.InfiniteTowerStart, new Func<string, int>( (msg) => http2H.WaitFor_InfiniteTowerStart(msg) ));						// 370
		handler.Add((int)Command.InfiniteTowerEnd, new Func<string, int>( (msg) => http2H.WaitFor_InfiniteTowerEnd(msg) ));						// 371
		handler.Add((int)Command.InfiniteTowerReward, new Func<string, int>( (msg) => http2H.WaitFor_InfiniteTowerReward(msg) ));						// 372
		handler.Add((int)Command.InfiniteTowerTotalRank, new Func<string, int>( (msg) => http2H.WaitFor_InfiniteTowerTotalRank(msg) ));						// 373
		handler.Add((int)Command.InfiniteTowerKaKaoRank, new Func<string, int>( (msg) => http2H.WaitFor_InfiniteTowerKaKaoRank(msg) ));						// 374
		handler.Add((int)Command.InfiniteTowerInstance, new Func<string, int>( (msg) => http2H.WaitFor_InfiniteTowerInstance(msg) ));						// 375
		handler.Add((int)Command.RaidStart, new Func<string, int>( (msg) => http2H.WaitFor_RaidStart(msg) ));						// 376
		handler.Add((int)Command.RaidEnd, new Func<string, int>( (msg) => http2H.WaitFor_RaidEnd(msg) ));						// 377
		handler.Add((int)Command.RaidList, new Func<string, int>( (msg) => http2H.WaitFor_RaidList(msg) ));						// 383
		handler.Add((int)Command.DailyStart, new Func<string, int>( (msg) => http2H.WaitFor_DailyStart(msg) ));						// 378
		handler.Add((int)Command.DailyEnd, new Func<string, int>( (msg) => http2H.WaitFor_DailyEnd(msg) ));						// 379
		handler.Add((int)Command.DailyList, new Func<string, int>( (msg) => http2H.WaitFor_DailyList(msg) ));						// 382
		handler.Add((int)Command.AdventList, new Func<string, int>( (msg) => http2H.WaitFor_AdventList(msg) ));						// 501
		handler.Add((int)Command.AdventStart, new Func<string, int>( (msg) => http2H.WaitFor_AdventStart(msg) ));						// 502
		handler.Add((int)Command.AdventEnd, new Func<string, int>( (msg) => http2H.WaitFor_AdventEnd(msg) ));						// 503
		handler.Add((int)Command.TrainingList, new Func<string, int>( (msg) => http2H.WaitFor_TrainingList(msg) ));						// 612
		handler.Add((int)Command.TrainingStart, new Func<string, int>( (msg) => http2H.WaitFor_TrainingStart(msg) ));						// 610
		handler.Add((int)Command.TrainingEnd, new Func<string, int>( (msg) => http2H.WaitFor_TrainingEnd(msg) ));						// 611
		handler.Add((int)Command.TrainingInstance, new Func<string, int>( (msg) => http2H.WaitFor_TrainingInstance(msg) ));						// 613
		
		// init dictionary - 40x ================================================================================================================
		handler.Add((int)Command.PvPPrivateGameEnd, new Func<string, int>( (msg) => http2H.WaitFor_PvPPrivateGameEnd(msg) ));						// 395
		handler.Add((int)Command.PvPTeamGameEnd, new Func<string, int>( (msg) => http2H.WaitFor_PvPTeamGameEnd(msg) ));						// 396
		handler.Add((int)Command.PvPBattlePtReward, new Func<string, int>( (msg) => http2H.WaitFor_PvPBattlePtReward(msg) ));						// 397
		handler.Add((int)Command.PvPTeamBattlePtReward, new Func<string, int>( (msg) => http2H.WaitFor_PvPTeamBattlePtReward(msg) ));						// 403
		handler.Add((int)Command.PvPVictoryMsg, new Func<string, int>( (msg) => http2H.WaitFor_PvPVictoryMsg(msg) ));						// 398
		handler.Add((int)Command.PvPTotalRank, new Func<string, int>( (msg) => http2H.WaitFor_PvPTotalRank(msg) ));						// 399
		handler.Add((int)Command.PvPKaKaoRank, new Func<string, int>( (msg) => http2H.WaitFor_PvPKaKaoRank(msg) ));						// 400
		handler.Add((int)Command.PvPTeamTotalRank, new Func<string, int>( (msg) => http2H.WaitFor_PvPTeamTotalRank(msg) ));						// 404
		handler.Add((int)Command.PvPTeamKaKaoRank, new Func<string, int>( (msg) => http2H.WaitFor_PvPTeamKaKaoRank(msg) ));						// 405
		handler.Add((int)Command.PvPBuyTicket, new Func<string, int>( (msg) => http2H.WaitFor_PvPBuyTicket(msg) ));						// 401
		handler.Add((int)Command.PvPPrivateReward, new Func<string, int>( (msg) => http2H.WaitFor_PvPPrivateReward(msg) ));						// 402
		handler.Add((int)Command.PvPTeamReward, new Func<string, int>( (msg) => http2H.WaitFor_PvPTeamReward(msg) ));						// 406
		handler.Add((int)Command.PvPPrivateInfo, new Func<string, int>( (msg) => http2H.WaitFor_PvPPrivateInfo(msg) ));						// 407
		handler.Add((int)Command.PvPTopRank, new Func<string, int>( (msg) => http2H.WaitFor_PvPTopRank(msg) ));						// 408
		
		// init dictionary - 110x ================================================================================================================
		handler.Add((int)Command.PosAdventInfo, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventInfo(msg) ));						// 1101
		handler.Add((int)Command.PosAdventSelect, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventSelect(msg) ));						// 1102
		handler.Add((int)Command.PosAdventStart, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventStart(msg) ));						// 1103
		handler.Add((int)Command.PosAdventEnd, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventEnd(msg) ));						// 1104
		handler.Add((int)Command.PosAdventRank, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventRank(msg) ));						// 1105
		handler.Add((int)Command.PosAdventReward, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventReward(msg) ));						// 1106
		handler.Add((int)Command.PosAdventFriendRank, new Func<string, int>( (msg) => http2H.WaitFor_PosAdventFriendRank(msg) ));						// 1107
		handler.Add((int)Command.GvGSiegeStateInfo, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeStateInfo(msg) ));						// 1111
		handler.Add((int)Command.GvGSiegeReadyInfo, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeReadyInfo(msg) ));						// 1112
		handler.Add((int)Command.GvGSiegeSituationInfo, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeSituationInfo(msg) ));						// 1113
		handler.Add((int)Command.GvGSiegeLog, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeLog(msg) ));						// 1114
		handler.Add((int)Command.GvGSiegeStart, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeStart(msg) ));						// 1115
		handler.Add((int)Command.GvGSiegeEnd, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeEnd(msg) ));						// 1116
		handler.Add((int)Command.GvGSiegeRankList, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeRankList(msg) ));						// 1117
		handler.Add((int)Command.GvGSiegeRankInfo, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeRankInfo(msg) ));						// 1118
		handler.Add((int)Command.GvGSiegeBuyFormation, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeBuyFormation(msg) ));						// 1119
		handler.Add((int)Command.GvGSiegeSelectFormation, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeSelectFormation(msg) ));						// 1120
		handler.Add((int)Command.GvGSiegeDisbandFormation, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeDisbandFormation(msg) ));						// 1121
		handler.Add((int)Command.GvGSiegeBuyBuff, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeBuyBuff(msg) ));						// 1122
		handler.Add((int)Command.GvGSiegeSelectBuff, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeSelectBuff(msg) ));						// 1123
		handler.Add((int)Command.GvGSiegeDisbandBuff, new Func<string, int>( (msg) => http2H.WaitFor_GvGSiegeDisbandBuff(msg) ));						// 1124
		
		// init dictionary - 60x ================================================================================================================
		handler.Add((int)Command.GameStart, new Func<string, int>( (msg) => http2H.WaitFor_GameStart(msg) ));						// 600
		handler.Add((int)Command.GameEnd, new Func<string, int>( (msg) => http2H.WaitFor_GameEnd(msg) ));						// 601
		handler.Add((int)Command.GameResultFail, new Func<string, int>( (msg) => http2H.WaitFor_GameResultFail(msg) ));						// 604
		// This is the last registration; any Command value not added above falls through to the 0
		// return in Dispatch.
		handler.Add((int)Command.Revive, new Func<string, int>( (msg) => http2H.WaitFor_Revive(msg) ));						// 605
	}
	
	/// <summary>
	/// Runs the handler registered for cmd on data and returns that handler's result. An
	/// unregistered code returns 0 without calling anything, which a caller cannot tell apart from
	/// a handler that itself returned 0. Data is not checked here; HttpPacketProcess rejects null
	/// or empty strings before calling.
	/// </summary>
	public int Dispatch(int cmd, string data)
	{
		// This check guards the indexer below, which would throw KeyNotFoundException for an
		// unknown code.
		if (!handler.ContainsKey(cmd))
		{
			return 0;
		}
		Func<string,int> act = handler[cmd];
		// An exception thrown by the handler passes out of Dispatch unchanged; HttpPacketProcess
		// catches and logs it.
		return act(data);
	}

	/// <summary>
	/// Popup callback that sends the player back to the init scene, set for CreateAccount errors
	/// other than 240 and for Login errors 360 and the Login catch-all; it passes the scene name
	/// and false to ResetScene.LoadLevel.
	/// </summary>
	public void GoInitScene()
	{
		ResetScene.LoadLevel("00_InitScene", false);
	}
	
	/// <summary>
	/// Popup callback set only for Login status 216; it loads the logo scene instead of the init
	/// scene.
	/// </summary>
	public void GoLogoScene()
	{
		ResetScene.LoadLevel("01_LogoScene", false);
	}
	
	/// <summary>
	/// Popup callback for every Version error except 212. The store address is found by using the
	/// current market type as an index into m_MarketTUpdatePath, so that array needs an entry for
	/// each market type value. The application quits right after opening it.
	/// </summary>
	public void GoUpdatePage()
	{
		Application.OpenURL ( EnumDefine.m_MarketTUpdatePath[(int)GeneralDefine.m_MarketT] );
		UIHelper.ApplicationQuit();
	}
	
	/// <summary>
	/// Turns a finished WWW request into the JSON text of the response's data part. It returns an
	/// empty string when the decrypted text cannot be parsed or the status is not 200. The WWW
	/// object is disposed here, so callers must not read it afterwards. On either error path the
	/// wait window is hidden; a non-200 status usually also shows a popup whose text id and OK
	/// callback depend on both cmd and status.
	/// </summary>
	public string ParsePacket(int cmd, WWW www)
	{
		// This flag is set for every response that reaches this method, whatever its status and
		// whether or not it parses.
		NetworkHelper.bNetworkOnOff = true;
		
		// The text must be read before the Dispose call below releases the request; swapping the
		// two would read a disposed object. Trimming drops surrounding whitespace before
		// decryption.
		string response = www.text.Trim();
		
		// free resource
		www.Dispose();
		
		// decypher
		response = Crypto.DecryptData(response);
		
		// The NetMessageCoder singleton parses the decrypted text. A null result means it could
		// not be read as a message, and that case is handled apart from a parsed message with an
		// error status.
		NetMessageCoder coder = NetMessageCoder.Instance.ParseFromString(response);
		// This path shows no popup and only hides the wait window and logs. The empty string makes
		// HttpPacketProcess skip dispatch.
		if(coder == null)
		{
			UIHelper.ShowWaitWnd(false);
			SDebug.Log("data is null");
			response = string.Empty;
		}
		else
		{
			// Any status other than 200 counts as an error, including other 2xx codes. The data
			// part is discarded, and only the popup decides what the player sees.
			if(coder.status != 200)
			{
				// The wait window is hidden on this path before any popup; the success path does
				// not touch it here.
				UIHelper.ShowWaitWnd(false);
				
				// This value goes to the popup alongside the text id. It stays the status code
				// except in the ChangeGuildMemLvl 456 branch.
				int param = coder.status;
				// A null value leaves the popup's OK button without a callback; only some branches
				// below set one.
				PopUpSmallOkUI.FuncOK fn = null;
				
				// For example, status 404 gives id 500404. If the text table has no row with that
				// id, the id falls back to 500000. Branches below may then replace it either way.
				int TextId1 = 500000 + coder.status;	// 처음 텍스트 정보 조회
				TextData info = FileManager.findTextDataFromId(TextId1);		// 정보 없을 시
				if(info == null)
					TextId1 = 500000;					// 처음 텍스트 정보를 unknown code로 설정
				
				// Branches that handle the error without the generic popup clear this flag.
				bool bPopOn = true;
				
				// The else-if chain takes the first match, so a specific status must be tested
				// before a range or catch-all for the same command. For MispRegister, 221 gives
				// 5208, 412 gives 5213 even though 412 lies in the 4xx range, any other 4xx gives
				// 5215 and any 5xx gives 5214. Other statuses keep the default id.
				if(cmd == (int)Command.MispRegister && coder.status == 221)
				{
					TextId1 = 5208;
				// 에러 코드 212 유지보수는 별도 처리
				}
				else if (cmd == (int)Command.MispRegister && coder.status == 412)
				{
					TextId1 = 5213;
				}
				else if (cmd == (int)Command.MispRegister && coder.status >= 400 &&  coder.status < 500)
				{
					TextId1 = 5215;
				}
				else if (cmd == (int)Command.MispRegister && coder.status >= 500 &&  coder.status < 600)
				{
					TextId1 = 5214;
				}
				else if (cmd == (int)Command.MispTransfer && coder.status == 225)
				{
					// MispTransfer follows the MispRegister pattern with one extra case, 225
					// giving 5212, tested before the ranges.
					TextId1 = 5212;
				}
				else if (cmd == (int)Command.MispTransfer && coder.status == 221)
				{
					TextId1 = 5208;
				}
				else if (cmd == (int)Command.MispTransfer && coder.status == 412)
				{
					TextId1 = 5213;
				}
				else if (cmd == (int)Command.MispTransfer && coder.status >= 400 && coder.status < 500)
				{
					TextId1 = 5215;
				}
				else if (cmd == (int)Command.MispTransfer && coder.status >= 500 &&  coder.status < 600)
				{
					TextId1 = 5214;
				}
				else if (cmd == (int)Command.Version && coder.status == 212)
				{
					// Version 212 shows no popup and instead sends OpenMaintencePopUp to the
					// object named TitleSceneMain. It needs that object to be active in the loaded
					// scene, since GameObject.Find returns null when nothing matches.
					GameObject obj = GameObject.Find("TitleSceneMain");
					obj.SendMessage("OpenMaintencePopUp");
					bPopOn = false;
				}
				else if (cmd == (int)Command.Version)
				{
					// Every other Version error ends on the update page through GoUpdatePage. This
					// branch must stay after the 212 branch, or maintenance would be treated as a
					// required update.
					TextId1 = 483;
					fn = new PopUpSmallOkUI.FuncOK( GoUpdatePage );
				}
				else if (cmd == (int)Command.CreateAccount && coder.status == 240)
				{
					// CreateAccount 240 quits the application on OK. Any other CreateAccount error
					// keeps the default text and returns to the init scene.
					TextId1 = 257;
					fn = new PopUpSmallOkUI.FuncOK( UIHelper.ApplicationQuit );
				}
				else if (cmd == (int)Command.CreateAccount)
				{
					// TextId1 is left at the 500000-based default here; only the callback changes.
					fn = new PopUpSmallOkUI.FuncOK( GoInitScene );
				}
				else if (cmd == (int)Command.CreateNickName && coder.status == 408)
				{
					TextId1 = 132;
				}
				else if (cmd == (int)Command.CountCharacter)
				{
					// Text 485 is shared by CountCharacter, ReturnGame, KaKaoOption,
					// RecommendFriends and most friend commands for every status. For those
					// commands the status reaches the popup only through param.
					TextId1 = 485;
				}
				else if (cmd == (int)Command.Login && coder.status == 360)
				{
					// Login tests 360, 216, 220 and 530 before its catch-all. Status 360 and the
					// catch-all both keep the default text and go to the init scene; 216 goes to
					// the logo scene; 220 and 530 quit.
					fn = new PopUpSmallOkUI.FuncOK( GoInitScene );
				}
				else if (cmd == (int)Command.Login && coder.status == 216)
				{
					TextId1 = 453;
					fn = new PopUpSmallOkUI.FuncOK( GoLogoScene );
				}
				else if (cmd == (int)Command.Login && coder.status == 220)
				{
					// The value is used as written. Unlike the default id, it was not looked up in
					// the text table above, so no fallback applies.
					TextId1 = -14;
					fn = new PopUpSmallOkUI.FuncOK( UIHelper.ApplicationQuit );
				}
				else if (cmd == (int)Command.Login && coder.status == 530)
				{
					TextId1 = 5225;
					fn = new PopUpSmallOkUI.FuncOK( UIHelper.ApplicationQuit );
				}
				else if (cmd == (int)Command.Login)
				{
					fn = new PopUpSmallOkUI.FuncOK( GoInitScene );
				}
				else if (cmd == (int)Command.ReturnGame)
				{
					TextId1 = 485;
				}
				else if (cmd == (int)Command.KaKaoOption)
				{
					TextId1 = 485;
				}
				else if (cmd == (int)Command.PlayerInfo && coder.status == 359)
				{
					// Status 359 gives text 685 for both PlayerInfo and CharacterInfo; other
					// statuses for these commands keep the default id.
					TextId1 = 685;
				}
				else if (cmd == (int)Command.CharacterInfo && coder.status == 359)
				{
					TextId1 = 685;
				}
				else if (cmd == (int)Command.RecommendFriends)
				{
					TextId1 = 485;
				}
				else if (cmd == (int)Command.InviteFriend && coder.status == 250)
				{
					// InviteFriend 250 has its own text; every other InviteFriend status falls to
					// the shared 485 in the next branch.
					TextId1 = 5184;
				}
				else if (cmd == (int)Command.InviteFriend)
				{
					TextId1 = 485;
				}
				else if (cmd == (int)Command.AcceptFriend)
				{
					TextId1 = 485;
				}
				else if (cmd == (int)Command.RejectFriend)
				{
					TextId1 = 485;
				}					
				else if (cmd == (int)Command.DeleteFriend)
				{
					TextId1 = 485;
				}					
				else if (cmd == (int)Command.FindFriend)
				{
					TextId1 = 485;
				}					
				else if (cmd == (int)Command.GiveFriendPt)
				{
					TextId1 = 485;
				}	
				else if (cmd == (int)Command.KakaoInviteFriend)
				{
					TextId1 = 485;
				}	
				else if (cmd == (int)Command.PostBoxReward && coder.status == 399)
				{
					// Status 399 gives text 382 for both single and all post box rewards.
					TextId1 = 382;
				}					
				else if (cmd == (int)Command.PostBoxAllReward && coder.status == 399)
				{
					TextId1 = 382;
				}
				else if (cmd == (int)Command.CreateGuild && coder.status == 425)
				{
					// Status 425 gives the same text, 631, for CreateGuild and ChangeGuildName.
					TextId1 = 631;
				}
				else if (cmd == (int)Command.ChangeGuildName && coder.status == 425)
				{
					TextId1 = 631;
				}
				else if (cmd == (int)Command.JoinGuildMember && coder.status == 416)
				{
					// The same status can map to different texts per command. Status 370 gives
					// 5282 for JoinGuildMember but 648 for SearchGuild.
					TextId1 = 661;
				}
				else if (cmd == (int)Command.JoinGuildMember && coder.status == 370)
				{
					TextId1 = 5282;
				}
				else if (cmd == (int)Command.LeaveGuild && coder.status == 472)
				{
					TextId1 = 5255;
				}
				else if (cmd == (int)Command.ChangeGuildMemLvl && coder.status == 456)
				{
					TextId1 = 5271;
					// This is the only branch that changes param. The popup gets
					// GeneralDefine.m_SubMasterNum instead of the status code.
					param = GeneralDefine.m_SubMasterNum;
				}
				else if (cmd == (int)Command.DonationGuild && coder.status == 457)
				{
					TextId1 = 5272;
				}
				else if (cmd == (int)Command.LevelupGuild && coder.status == 312)
				{
					TextId1 = 5273;
				}
				else if (cmd == (int)Command.SearchGuild && coder.status == 370)
				{
					TextId1 = 648;
				}
				else if (cmd == (int)Command.GvGRequest && coder.status == 480)
				{
					// GvGRequest has separate texts for 480 and 481; other statuses keep the
					// default id.
					TextId1 = 5305;
				}
				else if (cmd == (int)Command.GvGRequest && coder.status == 481)
				{
					TextId1 = 5311;
				}
				else if (cmd == (int)Command.PosAdventStart && coder.status == 476)
				{
					TextId1 = 5503;
				}
				else if (cmd == (int)Command.Shop && coder.status == 400)
				{
					// Shop 400 gives 490 and Shop 302 gives 273; any other Shop status keeps the
					// default id.
					TextId1 = 490;
				}
				else if (cmd == (int)Command.Shop && coder.status == 302)
				{
					TextId1 = 273;
				}
				else if (cmd == (int)Command.LindFriendPt && coder.status == 413)
				{
					// LindFriendPt 413 is silent: no popup is shown, but the response is still
					// emptied below, so no handler runs.
					bPopOn = false;
				}
				
				// The popup uses the final TextId1, the callback fn (which may be null) and param.
				if(bPopOn == true)
					UIHelper.PopupUI_SmallOk(TextId1, fn, param);
				// The response is emptied for every non-200 status, with or without a popup, so
				// HttpPacketProcess never dispatches an error response.
				response = string.Empty;
			}
			else
			{
				// Only the data part goes on to the handler. Status and any other fields of the
				// message are dropped, and the handler gets JSON written by LitJson rather than
				// the decrypted text itself.
				response = JsonMapper.ToJson(coder.data);
			}					
		}
		
		// The result is empty for both a parse failure and an error status, and JSON otherwise.
		return response;
	}
	
	/// <summary>
	/// This is the entry point for a completed request. ParsePacket runs outside the try block, so
	/// an exception from decryption or parsing reaches the caller, while one thrown by a handler is
	/// logged here.
	/// </summary>
	public void HttpPacketProcess(int cmd, WWW www)
	{
		string resData = ParsePacket(cmd, www);
		
		// An empty result is logged even when ParsePacket has already shown an error popup for it.
		if (string.IsNullOrEmpty(resData))
		{
			SDebug.Log("http parse data invalid");
		}
		else
		{
			try
			{
				// A return of 0 is logged the same way whether the command was unregistered or its
				// handler returned 0.
				if (Dispatch(cmd, resData) == 0)
				{
					SDebug.Log("http dispatcher error");
				} 
			}
			catch (System.Exception ex)
			{
				// Handler exceptions stop here and are only logged; the caller gets no sign of
				// failure because this method returns void.
				SDebug.Log(ex);
			}
		}
	}
}
