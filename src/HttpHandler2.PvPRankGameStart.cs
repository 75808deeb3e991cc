/*
 * Handles the server's JSON replies for PvP rankings, PvP ticket purchases, weekly PvP rewards,
 * solo PvP status and starting a single-player stage. Each handler closes the wait window and
 * parses the reply with LitJson into its NetMessages answer type. It then writes the data into
 * lists held by PvpPrivateUI or PvpTeamUI, or into PlayerDataManager state. Last, it tells the
 * matching UI object, found by GameObject name, through SendMessage, or calls a UI component
 * directly. Every handler returns 1, whatever the result code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using System.Linq;

public partial class HttpHandler2
{
 /// <summary>
 /// Adds the server's top solo PvP ranks to the shared list from PvpPrivateUI.GetTopRankList.
 /// Because that list lives outside this method, entries added here persist across replies.
 /// </summary>
 public int WaitFor_PvPTopRank(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPTopRankAns ansdata = JsonMapper.ToObject<NetMessages.PvPTopRankAns>(json);

  List<PvpPrivateUI.RankInfo> rankList = PvpPrivateUI.GetTopRankList();

  bool bRank = PvpPrivateUI.GetIsTopRank();

  for (int i = 0; i < ansdata.lists.Count; ++i)
  {
   // Entries are matched by name, so a player who is already listed keeps the old entry even if
   // the new reply has a different rank or score.
   PvpPrivateUI.RankInfo rankInfo = rankList.Find(x => x.m_Name == ansdata.lists[i].n);
   if (rankInfo != null)
    continue;

   rankInfo = new PvpPrivateUI.RankInfo();

   rankInfo.m_bKakao = false;

   rankInfo.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
   rankInfo.m_ProfilePath = ansdata.lists[i].p;
   rankInfo.m_UID = ansdata.lists[i].i;
   rankInfo.m_Name = ansdata.lists[i].n;
   // The server rank is shifted up by one, so r = 0 is stored as rank 1. The team rank handlers
   // store r unchanged.
   rankInfo.m_Rank = ansdata.lists[i].r + 1;
   rankInfo.m_Level = ansdata.lists[i].lvl;
   rankInfo.m_PvpLevel = 1;
   rankInfo.m_Score = ansdata.lists[i].s;
   rankInfo.m_strGuildName = ansdata.lists[i].gnm;
   rankInfo.m_EmblemLayer1 = ansdata.lists[i].m1;
   rankInfo.m_EmblemLayer2 = ansdata.lists[i].m2;

   // Platform friends always show their profile. For anyone else, pf 0 hides it and pf 1 shows it,
   // and any other pf value leaves m_ShowProfile at the RankInfo default.
   if(PlayerDataManager.IsMyPlatformFriend(rankInfo.m_Name) == true)
   {
    rankInfo.m_ShowProfile = true;
   }
   else
   {
    if(ansdata.lists[i].pf == 0)
     rankInfo.m_ShowProfile = false;
    else if(ansdata.lists[i].pf == 1)
     rankInfo.m_ShowProfile = true;
   }
 

   rankList.Add( rankInfo );
  }
  GameObject privateUi = null;
  privateUi = GameObject.Find("PF_PVP_Private");
  // Only an active private PvP UI is told. When the UI is inactive, the list still grows and the
  // UI can read it later.
  if ( privateUi != null && privateUi.activeSelf == true )
  {
   privateUi.SendMessage("RecvTopRankInfo");
  }
  return 1;
 }
 /// <summary>
 /// Adds one page of team PvP overall ranks to PvpTeamUI's shared list. A reply with an empty list
 /// marks the end of the paging.
 /// </summary>
 public int WaitFor_PvPTeamTotalRank(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPTeamTotalRankAns ansdata = JsonMapper.ToObject<NetMessages.PvPTeamTotalRankAns>(json);

  List<PvpTeamUI.RankInfo> rankList = PvpTeamUI.GetAllRankList();

  // An empty page sets the all-received flag and sends RecvAllRankData, which is a different
  // message from the RecvAllRankInfo sent after a non-empty page.
  if (ansdata.lists.Count == 0)
  {
   SDebug.Log("RecvAll Rank End");
   PvpTeamUI.SetAllRankAllRecv();
   GameObject teamUi = GameObject.Find("PF_PVP_Team");
   if (teamUi != null && teamUi.activeSelf == true)
   {
    teamUi.SendMessage("RecvAllRankData");
   }
  }
  else
  {
   for (int i = 0; i < ansdata.lists.Count; ++i)
   {
    PvpTeamUI.RankInfo rankInfo = rankList.Find(x => x.m_Name == ansdata.lists[i].n);
    if (rankInfo != null)
     continue;

    rankInfo = new PvpTeamUI.RankInfo();

    rankInfo.m_bKakao = false;

    rankInfo.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
    rankInfo.m_ProfilePath = ansdata.lists[i].p;
    rankInfo.m_UID = ansdata.lists[i].i;
    rankInfo.m_Name = ansdata.lists[i].n;
    rankInfo.m_Rank = ansdata.lists[i].r;
    rankInfo.m_Level = ansdata.lists[i].lvl;
    rankInfo.m_PvpLevel = 1;
    // Team rank score comes from field w, while the solo top rank uses field s.
    rankInfo.m_Score = ansdata.lists[i].w;
    rankInfo.m_strGuildName = ansdata.lists[i].gnm;
    rankInfo.m_EmblemLayer1 = ansdata.lists[i].m1;
    rankInfo.m_EmblemLayer2 = ansdata.lists[i].m2;

    if(PlayerDataManager.IsMyPlatformFriend(rankInfo.m_Name) == true)
    {
     rankInfo.m_ShowProfile = true;
    }
    else
    {
     if(ansdata.lists[i].pf == 0)
      rankInfo.m_ShowProfile = false;
     else if(ansdata.lists[i].pf == 1)
      rankInfo.m_ShowProfile = true;
    }
  
 
    rankList.Add( rankInfo );
   }

   GameObject teamUi = GameObject.Find("PF_PVP_Team");
   if ( teamUi != null && teamUi.activeSelf == true )
   {
    teamUi.SendMessage("RecvAllRankInfo");
   }
  }
  return 1;
 }
 /// <summary>
 /// Fills the team PvP friend rank list. Unlike the two handlers above, it appends every entry
 /// without checking the name, so the same reply received twice adds each player twice.
 /// </summary>
 public int WaitFor_PvPTeamKaKaoRank(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPTeamKaKaoRankAns ansdata = JsonMapper.ToObject<NetMessages.PvPTeamKaKaoRankAns>(json);

  List<PvpTeamUI.RankInfo> rankList = PvpTeamUI.GetFriendRankList();


  for (int i = 0; i < ansdata.lists.Count; ++i)
  {
   PvpTeamUI.RankInfo rankInfo = new PvpTeamUI.RankInfo();
   // The entry's Kakao flag follows the global GeneralDefine.m_UseKakao setting rather than any
   // field of the reply.
   if (GeneralDefine.m_UseKakao)
    rankInfo.m_bKakao = true;
   else
    rankInfo.m_bKakao = false;
   rankInfo.m_JobT = (EnumDefine.JobT)ansdata.lists[i].c;
   rankInfo.m_ProfilePath = ansdata.lists[i].p;
   rankInfo.m_UID = ansdata.lists[i].i;
   rankInfo.m_Name = ansdata.lists[i].n;
   rankInfo.m_Level = ansdata.lists[i].lvl;
   rankInfo.m_PvpLevel = 1;
   rankInfo.m_Rank = ansdata.lists[i].r;
   rankInfo.m_Score = ansdata.lists[i].w;
   rankInfo.m_strGuildName = ansdata.lists[i].gnm;
   rankInfo.m_EmblemLayer1 = ansdata.lists[i].m1;
   rankInfo.m_EmblemLayer2 = ansdata.lists[i].m2;
   rankInfo.m_KakaoName = string.Empty;

   PlayerDataManager.PlatformFriendInfo platformFriendInfo = null;
   // A matching platform friend supplies the display name and forces the profile visible. Without
   // a match, m_KakaoName stays empty and pf decides visibility as in the other rank handlers.
   platformFriendInfo = PlayerDataManager.FindPlatformFriend(rankInfo.m_Name);
   if (platformFriendInfo != null)
   {
    rankInfo.m_KakaoName = platformFriendInfo.m_KakaoName;
    rankInfo.m_ShowProfile = true;
   }
   else
   {
    if (ansdata.lists[i].pf == 0)
     rankInfo.m_ShowProfile = false;
    else if (ansdata.lists[i].pf == 1)
     rankInfo.m_ShowProfile = true;
   }
   rankList.Add( rankInfo );
  }
  GameObject teamUi = GameObject.Find("PF_PVP_Team");
  if ( teamUi != null && teamUi.activeSelf == true )
  {
   teamUi.SendMessage("RecvFriendRankInfo");
  }
  return 1;
 }
 /// <summary>
 /// Handles a PvP ticket purchase. Result 200 is success, type 4 is solo PvP and type 5 is team
 /// PvP, as the inline comments mark.
 /// </summary>
 public int WaitFor_PvPBuyTicket(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPBuyTicketAns ansdata = JsonMapper.ToObject<NetMessages.PvPBuyTicketAns>(json);
  if(ansdata.result == 200)
  {
   if(ansdata.type == 4)//Private
   {
    // The tracked amount is the old balance minus the new one, so it must be read before SetRuby
    // below. For example, 500 held and rubyamt 470 tracks 30 rubies spent.
    TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_SinglePvP_Attend, PlayerDataManager.GetRuby() - ansdata.rubyamt);
   }
   else if(ansdata.type == 5)//Team
   {
    TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_TeamPvP_Attend, PlayerDataManager.GetRuby() - ansdata.rubyamt);
   }

   PlayerDataManager.SetRuby(ansdata.rubyamt);
   if(ansdata.type == 4)
   {
    PlayerDataManager.SetPvP11PlayCount(ansdata.cnt);
    PlayerDataManager.SetPvP11RemainPlayCountSec(ansdata.tm);

    // If the TCP link is already connected, the match scene is flagged to re-match before loading.
    // Otherwise it just loads the scene.
    if (TcpNetworks.Instance.GetConnectState() == TcpNetworks.ConnectionState.Connected)
    {
     PvPMatchScene.SetReMatching();
    }
    ResetScene.LoadLevel("07_PvPMatchScene");
   }
   else if(ansdata.type == 5)
   {
    PlayerDataManager.SetPvP33PlayCount(ansdata.cnt);
    PlayerDataManager.SetPvP33RemainPlayCountSec(ansdata.tm);

    // Team PvP opens a TCP connection to the PvP server in create-room mode, passing 5 as its
    // argument, instead of loading a scene here.
    TcpNetworks.Instance.InitConnect(TcpNetworks.ConnectT.PVP_CREATEROOM, NetworkHelper.tcppvpport_, NetworkHelper.tcpippvp_, new object[] { 5 });
   }
   else
   {
    // An unknown type only logs, but the ruby balance was already updated above.
    SDebug.Log("Error : NotFound GameModeT : " + ansdata.type);
   }
  }
  else if(ansdata.result == 302)
  {
   // Result 302 still syncs the ruby balance. It then opens a popup whose callback goes to the
   // ruby shop tab, with arguments that differ between the lobby and PvP scenes. Any other scene
   // shows no popup.
   PlayerDataManager.SetRuby(ansdata.rubyamt);
   if(Application.loadedLevelName == "03_LobbyScene")
    UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false);
   else if(Application.loadedLevelName == "06_PvPScene")
    UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 104, false, 269, false);
  }
  return 1;
 }
 /// <summary>
 /// Applies the weekly solo PvP reward. On success it updates rubies, marks the reward received and
 /// tells the private PvP UI.
 /// </summary>
 public int WaitFor_PvPPrivateReward(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPPrivateRewardAns ansdata = JsonMapper.ToObject<NetMessages.PvPPrivateRewardAns>(json);
  if(ansdata.result == 200)
  {
   // A non-zero first value shows popup 5473 with that value, and closing it opens the weekly
   // reward popup.
   if(ansdata.first != 0)
   {
    UIHelper.PopupUI_SmallOk(5473, delegate
     {
      UIHelper.PopupUI_SmallOk(520, null, ansdata.week);
     }, ansdata.first);
   }
   // The weekly reward popup is also shown here directly, with the week value from the reply.
   UIHelper.PopupUI_SmallOk(520, null, ansdata.week);

   // The reply's total replaces the ruby balance outright rather than being added to it.
   PlayerDataManager.SetRuby(ansdata.total);
   PlayerDataManager.SetPvp11RewardT(EnumDefine.WeekRewardT.RECV);

   GameObject privateUi = null;
   privateUi = GameObject.Find("PF_PVP_Private");
   // Unlike the rank handlers, RecvReward is sent without checking whether the UI is active.
   if ( privateUi != null )
   {
    privateUi.SendMessage("RecvReward");
   }
  }
  else
  {
   UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, "Network Error : "+ansdata.result, 0);
  }
  return 1;
 }
 /// <summary>
 /// Team counterpart of the solo reward handler, using the Pvp33 reward state and the team PvP UI
 /// object.
 /// </summary>
 public int WaitFor_PvPTeamReward(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPTeamRewardAns ansdata = JsonMapper.ToObject<NetMessages.PvPTeamRewardAns>(json);
  if(ansdata.result == 200)
  {
   if(ansdata.first != 0)
   {
    UIHelper.PopupUI_SmallOk(5473, delegate
    {
     UIHelper.PopupUI_SmallOk(520, null, ansdata.week);
    }, ansdata.first );
   }
   UIHelper.PopupUI_SmallOk(520, null, ansdata.week);

   PlayerDataManager.SetRuby(ansdata.total);
   PlayerDataManager.SetPvp33RewardT(EnumDefine.WeekRewardT.RECV);

   GameObject teamUi = null;
   teamUi = GameObject.Find("PF_PVP_Team");
   if ( teamUi != null )
   {
    teamUi.SendMessage("RecvReward");
   }
  }
  else
  {
   UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, "Network Error : "+ansdata.result, 0);
  }
  return 1;
 }
 /// <summary>
 /// Loads the player's solo PvP status. Result 475 resets the season stats, result 200 stores them,
 /// and any other result stores nothing.
 /// </summary>
 public int WaitFor_PvPPrivateInfo(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.PvPPrivateInfoAns ansdata = JsonMapper.ToObject<NetMessages.PvPPrivateInfoAns>(json);

  if(ansdata.result == 475)
  {
   // Under 475, score, win and play counts, rank and streaks are zeroed. Battle points and
   // remaining open time still come from the reply.
   PlayerDataManager.SetPvP11CurScore(0);
   PlayerDataManager.SetPvP11AcumWinCount(0);
   PlayerDataManager.SetPvP11AcumPlayCount(0);
   PlayerDataManager.SetPvP11MyRank(0);
   PlayerDataManager.SetPvP11CurBattlePoint(ansdata.bpt);
   PlayerDataManager.SetPvP11WinStreak(0);
   PlayerDataManager.SetPvP11LoseStreak(0);
   // The tier is looked up from the reply's rn and pcs even though the stored rank and score were
   // just set to 0. The lookup's result must not be null, since ID is read from it directly.
   PlayerDataManager.SetPvP11Tier(FileManager.findPvp11RankRewardData(ansdata.rn, ansdata.pcs).ID);
   // The remaining-time type is true for result 475 and false for result 200.
   PlayerDataManager.SetReaminTimeTypePvp11(true);
   PlayerDataManager.SetPvP11RemainTimeForPVPOpen(ansdata.lefttm);

   // After popup 5483 is closed, the private PvP UI, if present, refreshes its rank display.
   UIHelper.PopupUI_SmallOk(5483, delegate 
   {
    GameObject pvpPrivateUi = UIHelper.GetPvpPrivateUI();
    if(pvpPrivateUi != null)
    {
     pvpPrivateUi.SendMessage("RefreshMyRankInfoUI");
    }
   } );
  }
  else if(ansdata.result == 200)
  {
   // dsp picks a notice popup for values 1, 2 or 3, and value 2 also forces the new-mail mark. Any
   // other value shows nothing.
   if(ansdata.dsp == 1)
    UIHelper.PopupUI_SmallOk(5486, null);
   else if(ansdata.dsp == 2)
   {
    UIHelper.PopupUI_SmallOk(5479, null);
    MailBoxUI.SetForceNewMark();
   }
   else if(ansdata.dsp == 3)
    UIHelper.PopupUI_SmallOk(5485, null);

   PlayerDataManager.SetPvP11CurScore(ansdata.pcs);
   PlayerDataManager.SetPvP11AcumWinCount(ansdata.pwc);
   PlayerDataManager.SetPvP11AcumPlayCount(ansdata.ptc);
   PlayerDataManager.SetPvP11MyRank(ansdata.rn);
   PlayerDataManager.SetPvP11CurBattlePoint(ansdata.bpt);
   PlayerDataManager.SetPvP11WinStreak(ansdata.ws);
   PlayerDataManager.SetPvP11LoseStreak(ansdata.ls);
   PlayerDataManager.SetPvP11Tier(FileManager.findPvp11RankRewardData(ansdata.rn, ansdata.pcs).ID);
   PlayerDataManager.SetReaminTimeTypePvp11(false);
   PlayerDataManager.SetPvP11RemainTimeForPVPOpen(ansdata.lefttm);
  }

  // The lobby's private PvP button is pushed for every result code, including codes that stored
  // nothing.
  GameObject lobbyScene = GameObject.Find("_LobbyScene");
  if(lobbyScene != null)
  {
   LobbyScene scene = lobbyScene.GetComponent<LobbyScene>();
   if(scene != null)
   {
    scene.SendMessage("PushPvpPrivateBtn");
   }
  }
  else
  {
   SDebug.Log("Error Not Found _LobbyScene");
  }
  return 1;
 }
 /// <summary>
 /// Applies a stage start reply. It tracks ruby-priced mini-shop buffs, syncs currencies, builds
 /// the summoned friend's player info and sub-characters, refreshes time and season events, and
 /// hands the start to whichever UI is present.
 /// </summary>
 public int WaitFor_GameStart(string json)
 {
  UIHelper.ShowWaitWnd(false);

  NetMessages.GameStartAns ansdata = JsonMapper.ToObject<NetMessages.GameStartAns>(json);
  // Only buff slots with an ID above 0 whose data is found and priced in rubies are tracked. Buffs
  // with other OptIDs are skipped.
  for(int i = 0; i < GeneralDefine.m_MiniShopBuffCntMax; ++i)
  {
   int shopId = PlayerDataManager.GetMiniShopBuffID(i);
   if(shopId > 0)
   {
    MiniShopBuffData shopbuff = FileManager.findIfMiniShopBuffDataFromId(shopId);
    if(shopbuff != null)
    {
     if(shopbuff.PriceT == EnumDefine.ShopPriceT.RUBY)
     {
      if(shopbuff.OptID == -1)//미니전투보상버프
       TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_BattleShop_02, shopbuff.Price);
      else if (shopbuff.OptID == 24)//드롭보상버프
       TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_BattleShop_03, shopbuff.Price);
     }
    }
   }
  }

  // Gold, rubies, play keys and their regen timer are overwritten with the server values.
  PlayerDataManager.SetGold(ansdata.coin);
  PlayerDataManager.SetRuby(ansdata.ruby);
  PlayerDataManager.SetPlayKey(ansdata.torchamt);
  PlayerDataManager.SetRemainPlayKeySec(ansdata.torchtm);

  if (ansdata.dummy.acctid > 0)//친구 소환이 있을시((-1)은 없는 시간대유저)
  {
   // Friend data is taken from the platform list first, then the game friend list. If the friend
   // is in both, the game friend's values win, and both entries get the new spawn cooldown.
   PlayerDataManager.GamePlayerInfo gpInfo = new PlayerDataManager.GamePlayerInfo();
   List<PlayerDataManager.PlatformFriendInfo> platforminfoList = PlayerDataManager.GetPlatformFriendInfoList();
   PlayerDataManager.PlatformFriendInfo platforminfo = platforminfoList.Find(x => x.m_Id == ansdata.dummy.acctid);
   if(platforminfo != null)
   {
    platforminfo.m_FriendSpawnCooltime = ansdata.dummy.ct;

    gpInfo.m_AccountId = platforminfo.m_Id;
    gpInfo.m_JobT = platforminfo.m_JobT;
    gpInfo.m_bShowProfile = platforminfo.m_ShowProfile;
    gpInfo.m_ProfilePath = platforminfo.m_ProfilePath;
    gpInfo.m_Lv = platforminfo.m_Level;
    gpInfo.m_NickName = platforminfo.m_Name;
    gpInfo.m_GuildName = platforminfo.m_strGuildName;
    gpInfo.m_GuildEmblemLayer1 = platforminfo.m_EmblemLayer1;
    gpInfo.m_GuildEmblemLayer2 = platforminfo.m_EmblemLayer2;
   }

   List<PlayerDataManager.GameFriendInfo> gameinfoList = PlayerDataManager.GetGameFriendInfoList();
   PlayerDataManager.GameFriendInfo gameinfo = gameinfoList.Find(x => x.m_Id == ansdata.dummy.acctid);
   if(gameinfo != null)
   {
    gameinfo.m_FriendSpawnCooltime = ansdata.dummy.ct;

    gpInfo.m_AccountId = gameinfo.m_Id;
    gpInfo.m_JobT = gameinfo.m_JobT;
    gpInfo.m_bShowProfile = gameinfo.m_ShowProfile;
    gpInfo.m_ProfilePath = gameinfo.m_ProfilePath;
    gpInfo.m_Lv = gameinfo.m_Level;
    gpInfo.m_NickName = gameinfo.m_Name;
    gpInfo.m_GuildName = gameinfo.m_strGuildName;
    gpInfo.m_GuildEmblemLayer1 = gameinfo.m_EmblemLayer1;
    gpInfo.m_GuildEmblemLayer2 = gameinfo.m_EmblemLayer2;
   }

   // Runes are loaded before equipment because the equipment step receives m_RuneList.
   if(ansdata.dummy.runes != null)
   {
    for(int i = 0; i < ansdata.dummy.runes.Count; ++ i)
    {
     _BaseItem baseitem = new _BaseItem();
     CommonHelper.SetBaseItemInfo(ansdata.dummy.runes[i], ref baseitem);
     gpInfo.m_RuneList.Add(baseitem);
    }
   }

   if(ansdata.dummy.eitem != null)
   {
    for(int i = 0; i < ansdata.dummy.eitem.Count; ++ i)
    {
     int Idx = ansdata.dummy.eitem[i].slot;
     _BaseItem baseitem = null;
     // Slots 0 to 8 fill the fixed equipment array in place. Any other slot number creates a new
     // item appended to m_SubPartsInfo.
     if(Idx >= 0 && Idx < 9)
     {
      baseitem = gpInfo.m_EquipInfo[Idx];
     }
     else
     {
      baseitem = new _BaseItem();
      gpInfo.m_SubPartsInfo.Add(baseitem);
     }
     CommonHelper.SetBaseItemInfo(ansdata.dummy.eitem[i], ref baseitem, gpInfo.m_RuneList);
    }
   }

   if(ansdata.dummy.ecitem != null)
   {
    for(int i = 0; i < ansdata.dummy.ecitem.Count; ++ i)
    {
     int Idx = ansdata.dummy.ecitem[i].slot;
     // The costume slot indexes m_CostumeEquipInfo directly, so the server must send a slot within
     // that array's bounds.
     CommonHelper.SetCostumeItemInfo(ansdata.dummy.ecitem[i], ref gpInfo.m_CostumeEquipInfo[Idx]);
    }
   }

   if(ansdata.dummy.skill != null)
   {
    for(int i = 0; i < ansdata.dummy.skill.Count; ++ i)
    {
     PlayerDataManager.SkillInfo skillinfo = new PlayerDataManager.SkillInfo();
     skillinfo.m_Id = ansdata.dummy.skill[i].scd;
     skillinfo.m_Lv = ansdata.dummy.skill[i].lvl;
     gpInfo.m_SkillInfo.Add(skillinfo);
    }
   }

   // For example, "101;205;" splits into "101", "205" and "", and only the first two are read.
   // int.Parse throws on any non-numeric token.
   string[] tokens = ansdata.dummy.slits.Split(';');
   for(int i = 0; i < tokens.Length - 1/*마지막에 ';' * 있으니까*/; ++ i)
   {
    PlayerDataManager.SkillInfo equipSkillInfo = new PlayerDataManager.SkillInfo();
    equipSkillInfo.m_Id = int.Parse(tokens[i]);
    // The equipped skill's level comes from the learned skills loaded above and defaults to 1 when
    // not found, so the skill list must be filled first.
    PlayerDataManager.SkillInfo realSkillInfo = gpInfo.m_SkillInfo.Find(x => x.m_Id == equipSkillInfo.m_Id);
    if(realSkillInfo != null)
    {
     equipSkillInfo.m_Lv = realSkillInfo.m_Lv;
    }
    else
    {
     equipSkillInfo.m_Lv = 1;
    }
    gpInfo.m_EquipSkillInfo.Add(equipSkillInfo);
   }

   if(ansdata.dummy.guildskill != null)
   {
    for(int i = 0; i < ansdata.dummy.guildskill.Count; ++ i)
    {
     GuildManager.GSkillInfo skillinfo = new GuildManager.GSkillInfo();
     skillinfo.m_Id = ansdata.dummy.guildskill[i].scd;
     skillinfo.m_Lv = ansdata.dummy.guildskill[i].lvl;
     gpInfo.m_GuildSkillInfo.Add(skillinfo);
    }
   }

   if(ansdata.dummy.pets != null)
   {
    for(int i = 0; i < ansdata.dummy.pets.Count; ++i)
    {
     int Idx = ansdata.dummy.pets[i].slot;
     // The pet slot also indexes m_PetEquipInfo directly without a range check.
     CommonHelper.SetPetItemInfo(ansdata.dummy.pets[i], ref gpInfo.m_PetEquipInfo[Idx]);
    }
   }
   PlayerDataManager.SetFriendSpawnInfo(gpInfo);
  }
  else
  {
   // Without a summoned friend, the spawn info is cleared to null.
   PlayerDataManager.SetFriendSpawnInfo(null);
  }

  // Game player info is cleared before the recalled sub-characters are added, so only this reply's
  // sub-characters remain.
  PlayerDataManager.ClearGamePlayerInfo();

  // Unique IDs count up from 1 while the key counts down from -1. Two entries therefore get (key
  // -1, id 1) and (key -2, id 2).
  int localSubCharacterUniqID = 1;
  int recallSubTDKeyCounter = -1;

  for (int i = 0; i < ansdata.rlc.Count; ++i)
  {
   NetMessages.tRecallSubCharacterCnt ansData = ansdata.rlc[i];
   CommonHelper.SetSubClassInGamePlayerInfo((EnumDefine.JobT)ansData.job, recallSubTDKeyCounter, localSubCharacterUniqID, ansData.ac);
   recallSubTDKeyCounter--;
   localSubCharacterUniqID++;
  }

  // Both event lists are reset even when the reply carries no events, so events from earlier
  // replies do not linger.
  PlayerDataManager.ResetTimeEventList();
  if (ansdata.timeevt != null && ansdata.timeevt.Count > 0)
  {
   for (int i = 0; i < ansdata.timeevt.Count; ++i)
    PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ansdata.timeevt[i].id, ansdata.timeevt[i].sec, ansdata.timeevt[i].desc);
  }

  PlayerDataManager.ResetSeasonEventList();
  if (ansdata.seasonevt != null && ansdata.seasonevt.Count > 0)
  {
   for (int i = 0; i < ansdata.seasonevt.Count; ++i)
    PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ansdata.seasonevt[i].id, ansdata.seasonevt[i].sec, string.Empty);
  }

  // The first-login flag is read before it is cleared, so the tracking call below still receives
  // the original value.
  bool t = PlayerDataManager.IsFirstContentsLogin(EnumDefine.GameModeT.Min);
  if(t == true)
   PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.Min, false);

  TapjoyHelper.TrackEvent_PlayStyleContents(EnumDefine.GameModeT.Min, ansdata.stagecd, t);
  TapjoyHelper.TrackEvent_PlayStyleSingleplay(EnumDefine.GameModeT.Min, ansdata.stagecd);

  // Result 0 starts the stage. The first of these found gets the call: single wait room, party
  // wait room, result panel, then the game scene.
  if (ansdata.result == 0)
  {
   GameObject singlewaitroomUi = GameObject.Find("PF_WaitRoom_SingleUI");
   if (singlewaitroomUi != null)
   {
    WaitRoom_SingleUI wrsUi = singlewaitroomUi.GetComponent<WaitRoom_SingleUI>();
    wrsUi.RecvGameStartSingle(ansdata.stagecd, (EnumDefine.JobT)ansdata.charjobcd);
   }
   else
   {
    GameObject partywaitroomUi = GameObject.Find("PF_WaitRoom_PartyUI");
    if(partywaitroomUi != null)
    {
     WaitRoom_PartyUI wrsUi = partywaitroomUi.GetComponent<WaitRoom_PartyUI>();
     wrsUi.RecvGameStartSingle(ansdata.stagecd, (EnumDefine.JobT)ansdata.charjobcd);
    }
    else
    {
     GameObject rewUI = GameObject.Find("Panel_UI_12_Result");
     if (rewUI != null)
     {
      ResultUI wrsUi = rewUI.GetComponent<ResultUI>();
      wrsUi.RecvGameRetrySingle(ansdata.stagecd, (EnumDefine.JobT)ansdata.charjobcd);
     }
     else
     {
      GameScene gs = PlayHelper.GetGameScene();
      if (gs != null)
      {
       gs.RecvGameRetrySingle(ansdata.stagecd, (EnumDefine.JobT)ansdata.charjobcd);
      }
     }
    }
   }
  }
  else
  {
   // Any non-zero result only shows popup 275.
   UIHelper.PopupUI_SmallOk(275, null);
  }
  return 1;
 }
}
