/*
 * Turns each JSON server reply into client state. A WaitFor_ handler deserializes the reply with
 * LitJson into its NetMessages answer type, writes the values into static stores such as
 * PlayerDataManager, GuildManager, MailBoxUI and SPlayerPrefs, and then either updates scene
 * objects it finds by name or sends the next request. The title flow runs network status, version,
 * promotion check, then auth or account and nickname creation, character count and login, and
 * TitleScene.ReserveProcess picks each next step. After login, each list handler requests the next
 * list through HttpSendHelper, so stages, the item groups, time events, pets, skills, missions,
 * challenges, play counts and mail load one after another, and the friend replies end by opening
 * the chat connection. Handlers keep no fields of their own, so the order in which replies arrive
 * decides what later handlers read from the shared stores.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetMessages;
using LitJson;

/// <summary>
/// Each WaitFor_ method handles one server reply. It parses the JSON with LitJson, updates
/// PlayerDataManager or the scene UI, and returns 1 on every path, so the return value carries no
/// result.
/// </summary>
public class HttpHandler
{
	/// <summary>
	/// Server result codes that the purchase handlers compare against. Only these values are
	/// treated as failures. Any code not listed, success included, falls through to the branch that
	/// applies the purchase. DB_ERROR is checked only by WaitFor_PresentRuby. LACK_OF_RUBY and
	/// CANNOT_BUY_PACKAGELIST are checked only by WaitFor_ShopPackage.
	/// </summary>
	enum ResultCode
	{
		DB_ERROR				= 201,
		NOT_FOUND_DATA_IN_SHEET = 204,
		NULL_PARAMETER			= 211,
		AOS_PAY_ERROR			= 214,
		IOS_PAY_ERROR			= 215,
		LACK_OF_RUBY			= 302,
		NOT_FOUND_ACCOUNT		= 359,
		CANNOT_BUY_PACKAGELIST	= 414,
	}

	/// <summary>
	/// Holds no fields. Every handler reads and writes static managers or scene objects, so any two
	/// instances behave the same and nothing needs setting up here.
	/// </summary>
	public HttpHandler()
	{	
	}
	
	/// <summary>
	/// Returns to the logo scene through ResetScene.LoadLevel. WaitFor_LeaveGame calls it after
	/// every stored pref has been deleted, so the next start runs with no account id or tokens.
	/// </summary>
	public void GoLogoScene()
	{
		ResetScene.LoadLevel("01_LogoScene", false);
	}
	
	public int WaitFor_DataCheck(string json)
	{		
		NetMessages.DataCheckAns ans = LitJson.JsonMapper.ToObject<NetMessages.DataCheckAns>(json); 
		
		return 1;
	}
	
	/// <summary>
	/// Stores the access and id tokens straight under the live MISP keys, saves, and shows popup
	/// 979. WaitFor_MispTransfer instead keeps its tokens under backup keys until a login succeeds.
	/// </summary>
	public int WaitFor_MispRegister( string json )
	{
		NetMessages.MispRegisterAns ans = LitJson.JsonMapper.ToObject<NetMessages.MispRegisterAns>( json );
		
		SPlayerPrefs.SetString("MISP_AccessToken", ans.accesstoken);
		SPlayerPrefs.SetString("MISP_IDToken", ans.idtoken);
		SPlayerPrefs.Save();
		
		UIHelper.PopupUI_SmallOk(979);		
		
		return 1;
	}
	
	/// <summary>
	/// Keeps the transfer tokens only under the _BackupInTransfer keys. WaitFor_Login copies them
	/// into the live keys when CommonHelper.GetSetMispTrans is set, so a transfer that never
	/// reaches login leaves the current tokens as they were.
	/// </summary>
	public int WaitFor_MispTransfer( string json )
	{
		NetMessages.MispTransferAns ans = LitJson.JsonMapper.ToObject<NetMessages.MispTransferAns>( json );
					
		SPlayerPrefs.SetString("MISP_AccessToken_BackupInTransfer", ans.accesstoken);
		SPlayerPrefs.SetString("MISP_IDToken_BackupInTransfer", ans.idtoken);
		SPlayerPrefs.Save();
		
		// A null or empty account list shows popup 980 and opens no picker. The backup tokens have
		// already been saved above in either case.
		if( ans.accts == null || ans.accts.Count <= 0 )
		{
			UIHelper.PopupUI_SmallOk(980);						
		}
		else
		{
			// The picker object is activated and opened before its list is touched. ResetCharData
			// runs before the first AddCharData and SetListInfo runs only after every character
			// has been added, so the list is built in one pass from this reply.
			GameObject popUp = UIHelper.GetPopUpIDTransferUI();
			popUp.SetActive(true);
			Popup_IDTransferUI listUI = popUp.GetComponent<Popup_IDTransferUI>();
			listUI.Open();
			
			listUI.ResetCharData();
			
			// Flattens accounts into character rows. Each character is added with its owning
			// account id, so an account holding 3 characters adds 3 rows that share that id. Every
			// account's chars list must be non-null, because its Count is read without a check.
			for(int i=0; i < ans.accts.Count; i++)
			{
				NetMessages.tMispAcctData iData = ans.accts[i] as NetMessages.tMispAcctData;
				for(int j=0; j < iData.chars.Count; j++)
				{
					NetMessages.tMispCharData cData = iData.chars[j] as NetMessages.tMispCharData;					
					listUI.AddCharData(iData.id, cData);
				}
			}
			
			listUI.SetListInfo();
		}
		
		return 1;
	}
	
	/// <summary>
	/// Only result 0 is handled. Any other value just logs, leaving the title flow where it was. On
	/// success, a non-zero acctid is written both to PlayerDataManager and to SPlayerPrefs with the
	/// nickname before ANNOUNCE is reserved.
	/// </summary>
	public int WaitFor_AuthPlayPark( string json )
	{	
		NetMessages.AuthPlayParkAns ans = LitJson.JsonMapper.ToObject<NetMessages.AuthPlayParkAns>( json );
		
		if(ans.result == 0)
		{
			// acctid 0 means no account id has been issued yet. The master id is stored and the
			// title screen goes to nickname creation.
			if(ans.acctid == 0)
			{
				// accoutid 미발급 상태에서 취할 수 있는 액션(UI에서 nickname 생성)
				SPlayerPrefs.SetString("SE_MasterID", ans.masterid);
				SPlayerPrefs.Save();
				TitleScene.ReserveProcess(TitleScene.eProcess.NICKNAME);
			}
			else
			{
				// Memory and prefs get the same id and nickname, so later reads of the "acctid"
				// pref, such as the Login request in WaitFor_CountCharacter, see this account.
				PlayerDataManager.SetAccountID(ans.acctid);
				PlayerDataManager.SetNickName(ans.nicknm);
				
				SPlayerPrefs.SetInt("acctid", ans.acctid);
				SPlayerPrefs.SetString("nickname", ans.nicknm);
				SPlayerPrefs.Save();
				
				TitleScene.ReserveProcess(TitleScene.eProcess.ANNOUNCE);
			}
		}
		else
		{
			SDebug.Log("Error WaitFor_AuthPlayPark. result : " + ans.result);
		}
		return 1;
	}
	
	/// <summary>
	/// Same flow as WaitFor_AuthPlayPark. The difference is that a missing account stores the
	/// master id under GL_MasterID rather than SE_MasterID, and a success is also logged with the
	/// id and nickname.
	/// </summary>
	public int WaitFor_AuthJalvaZa( string json )
	{	
		NetMessages.AuthJalvaZaAns ans = LitJson.JsonMapper.ToObject<NetMessages.AuthJalvaZaAns>( json );
		
		if(ans.result == 0)
		{
			SDebug.Log("kakao WaitFor_AuthJalvaZa acctid : " + ans.acctid + ", nick : " + ans.nicknm);
			// acctid 0 means no account yet, so the flow goes to nickname creation with the GL
			// master id.
			if(ans.acctid == 0)
			{
				// accoutid 미발급 상태에서 취할 수 있는 액션(UI에서 nickname 생성)
				SPlayerPrefs.SetString("GL_MasterID", ans.masterid);
				SPlayerPrefs.Save();
				TitleScene.ReserveProcess(TitleScene.eProcess.NICKNAME);
			}
			else
			{
				PlayerDataManager.SetAccountID(ans.acctid);
				PlayerDataManager.SetNickName(ans.nicknm);
				
				SPlayerPrefs.SetInt("acctid", ans.acctid);
				SPlayerPrefs.SetString("nickname", ans.nicknm);
				SPlayerPrefs.Save();
				
				TitleScene.ReserveProcess(TitleScene.eProcess.ANNOUNCE);
			}
		}
		else
		{
			SDebug.Log("Error WaitFor_AuthJalvaZa. result : " + ans.result);
		}
		return 1;
	}
	
	/// <summary>
	/// Only results 200 and 430 change anything. Any other value is logged and leaves the stored
	/// login type as it was.
	/// </summary>
	public int WaitFor_RegisterJalvaZa( string json )
	{
		NetMessages.RegisterJalvaZaAns ans = LitJson.JsonMapper.ToObject<NetMessages.RegisterJalvaZaAns>( json );
		
		// 200 means registration succeeded. 430 logs out the current social login and marks the
		// next login as ReFacebook.
		if(ans.result == 200)
		{
			UIHelper.PopupUI_SmallOk(5368);
		}
		else if(ans.result == 430)
		{
			// A missing key reads as -1. Only the Facebook and GooglePlus types trigger a logout,
			// and the stored type is overwritten with ReFacebook afterwards in every 430 case.
			EnumDefine.GLLoginT gltype = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", -1);
			if(gltype == EnumDefine.GLLoginT.Facebook)
			{
				FacebookManager.Logout();
			}
			else if(gltype == EnumDefine.GLLoginT.GooglePlus)
			{
				GPGHelper.Logout();
			}
			
			SPlayerPrefs.SetInt("GL_LoginType", (int)EnumDefine.GLLoginT.ReFacebook);
			SPlayerPrefs.Save();
			
			UIHelper.PopupUI_SmallOk(5369);
		}
		else
		{
			SDebug.Log("Error WaitFor_RegisterJalvaZa. result : " + ans.result);
		}
		return 1;
	}
	
	/// <summary>
	/// Follows the WaitFor_AuthPlayPark flow and writes the same SE_MasterID key, so whichever of
	/// the two replies arrives last decides the stored master id.
	/// </summary>
	public int WaitFor_AuthZalmeVia( string json )
	{	
		NetMessages.ZalmeViaAuthAns ans = LitJson.JsonMapper.ToObject<NetMessages.ZalmeViaAuthAns>( json );
		
		if(ans.result == 0)
		{
			// acctid 0 means no account id has been issued, so the flow goes to nickname creation.
			if(ans.acctid == 0)
			{
				// accoutid 미발급 상태에서 취할 수 있는 액션(UI에서 nickname 생성)
				SPlayerPrefs.SetString("SE_MasterID", ans.masterid);
				SPlayerPrefs.Save();
				TitleScene.ReserveProcess(TitleScene.eProcess.NICKNAME);
			}
			else
			{
				PlayerDataManager.SetAccountID(ans.acctid);
				PlayerDataManager.SetNickName(ans.nicknm);
				
				SPlayerPrefs.SetInt("acctid", ans.acctid);
				SPlayerPrefs.SetString("nickname", ans.nicknm);
				SPlayerPrefs.Save();
				
				TitleScene.ReserveProcess(TitleScene.eProcess.ANNOUNCE);
			}
		}
		else
		{
			SDebug.Log("Error WaitFor_AuthZalmeVia. result : " + ans.result);
		}
		return 1;
	}
	
	/// <summary>
	/// ResetInfoForNetwork runs before the seed is written, so whatever the reset clears is cleared
	/// before the new seed from this reply is stored.
	/// </summary>
	public int WaitFor_Version(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.VersionAns ans = LitJson.JsonMapper.ToObject<NetMessages.VersionAns>(json);
		
		SDebug.Log("version data: " + ans.platform + " ver:" + ans.version);
		
		PlayerDataManager.ResetInfoForNetwork();
		PlayerDataManager.SetXignCodeServerSeed(ans.seed);
		
		// Step of the start-up chain: version, then promotion check, then patch or server select.
		HttpSendHelper.Instance.SendMsg_PromotionCheck();
		return 1;
	}
	
	/// <summary>
	/// The promotion result is stored before branching. In the Zalmevia server-select mode, control
	/// passes by message to the _TitleSceneZalmevia object instead of reserving PATCH. That object
	/// must be active in the scene, because GameObject.Find returns null otherwise and SendMessage
	/// is then called on null.
	/// </summary>
	public int WaitFor_PromotionCheck(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PromotionCheckAns ans = LitJson.JsonMapper.ToObject<NetMessages.PromotionCheckAns>(json);
		
		TitleScene.SetPromotionValue(ans.result);
		
		if(TitleSceneMain.GetTitleSceneT() == TitleSceneMain.TitleSceneT.Zalmevia_SelectServerT)
		{
			GameObject temp = GameObject.Find("_TitleSceneZalmevia");
			temp.SendMessage("LoginGameServerForZalmevia");
		}
		else
		{		
			TitleScene.ReserveProcess(TitleScene.eProcess.PATCH);
		}
		return 1;
	}
	
	/// <summary>
	/// Result 0 opens the maintenance popup on TitleSceneMain and stops the chain there. Any other
	/// value moves the title flow on to VERSIONCHECK.
	/// </summary>
	public int WaitFor_NetworkStatus(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.NetStatusAns ans = LitJson.JsonMapper.ToObject<NetMessages.NetStatusAns>(json);
		
		SDebug.Log("netstatus result : " + ans.result);
		
		if(ans.result == 0)
		{
			GameObject mainObject = GameObject.Find("TitleSceneMain");
			mainObject.SendMessage("OpenMaintencePopUp");
		}
		else
		{
			TitleScene.ReserveProcess(TitleScene.eProcess.VERSIONCHECK);
		}
		return 1;
	}
	
	/// <summary>
	/// The account id is saved to prefs and PlayerDataManager before the result is read, so both
	/// branches keep it. Only result 1 goes to NICKNAME. Every other value takes the nickname from
	/// the reply and goes to ANNOUNCE.
	/// </summary>
	public int WaitFor_CreateAccount(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.CreateAccountAns ans = LitJson.JsonMapper.ToObject<NetMessages.CreateAccountAns>(json);
		
		SDebug.Log("create acctid: " + ans.acctid + " address:" + ans.kakaoid + " result:" + ans.result);
		
		SPlayerPrefs.SetInt("acctid", ans.acctid);
		SPlayerPrefs.Save();
		PlayerDataManager.SetAccountID(ans.acctid);
		
		// 닉네임 미입력 상태
		if(ans.result == 1)
		{
			TitleScene.ReserveProcess(TitleScene.eProcess.NICKNAME);
		}
		else
		{
			SPlayerPrefs.SetString("nickname", ans.nicknm);
			SPlayerPrefs.Save();
			PlayerDataManager.SetNickName(ans.nicknm);
			
			TitleScene.ReserveProcess(TitleScene.eProcess.ANNOUNCE);
		}
		return 1;
	}
	
	/// <summary>
	/// The tracking events fire before the JSON is parsed, so they are sent even if deserialization
	/// then throws. Both acctid and nickname are overwritten, so the id in this reply replaces any
	/// id stored earlier by WaitFor_CreateAccount.
	/// </summary>
	public int WaitFor_CreateNickName(string json)
	{
		UIHelper.ShowWaitWnd(false);
		Kochava.FireEvent("Make NickName", string.Empty);
		TapjoyHelper.TrackEvent_Qualavio("Make NickName");
		NetMessages.CreateNickNameAns ans = LitJson.JsonMapper.ToObject<NetMessages.CreateNickNameAns>(json);
		
		SDebug.Log("create nickname - account : " + ans.acctid + ", nick : " + ans.nickname);
		
		CommonHelper.YDADBRIX_FTE("MakeNick");		
		CommonHelper.YDADBRIX_RET("MakeNick");
		
		SPlayerPrefs.SetInt("acctid", ans.acctid);
		SPlayerPrefs.SetString("nickname", ans.nickname);
		SPlayerPrefs.Save();
		PlayerDataManager.SetAccountID(ans.acctid);
		PlayerDataManager.SetNickName(ans.nickname);
		
		TitleScene.ReserveProcess(TitleScene.eProcess.ANNOUNCE);
		
		return 1;
	}
	
	/// <summary>
	/// Decides between the tutorial and a normal login from the character count alone. A count of 0
	/// sets tracking to user level 1 and the minimum stage-clear cohort, then reserves
	/// ENTERTUTORIAL.
	/// </summary>
	public int WaitFor_CountCharacter(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.CountCharacterAns ans = LitJson.JsonMapper.ToObject<NetMessages.CountCharacterAns>(json);
		
		// No characters on the account sends the player into the tutorial instead of logging in.
		if(ans.count == 0)// 계정에 케릭터 정보가 없는경우 튜토리얼로 이동
		{
			PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.STARTTUTORIAL);
			TapjoyHelper.SetUserID(SPlayerPrefs.GetInt("acctid").ToString());
			TapjoyHelper.SetUserLevel(1);
			TapjoyHelper.SetUserCohortStageClear(TapjoyHelper.StageClearT.Min);
			
			TitleScene.ReserveProcess(TitleScene.eProcess.ENTERTUTORIAL);
			Kochava.FireEvent("Start Tutorial", string.Empty);
			TapjoyHelper.TrackEvent_Qualavio("Start Tutorial");
		}
		else
		{	// 케릭터가 있른 경우 로그인 패킷 송신
			CommonHelper.RefreshLoginStatusLabel(361, false);
			// The account id comes from prefs, so an auth, account-creation or nickname handler
			// must have stored it first. JobT.None is passed, and WaitFor_Login later takes the
			// active job from acctinfo.job in its reply.
			HttpSendHelper.Instance.SendMsg_Login( SPlayerPrefs.GetInt("acctid"), KakaoManager.GetMyKakaoThumbnailImg(), EnumDefine.JobT.None, TitleScene.m_XigncodeCookie);
		}
					
		return 1;
	}
	
	/// <summary>
	/// Sets the chosen job as active and copies the reply's hair and face codes into that job's
	/// hero record. It then sends the same Login request as WaitFor_CountCharacter, so both paths
	/// end in WaitFor_Login.
	/// </summary>
	public int WaitFor_ChoiceCharacter(string json)
	{
		UIHelper.ShowWaitWnd(false);
		Kochava.FireEvent("Create Character", string.Empty);
		TapjoyHelper.TrackEvent_Qualavio("Create Character");
		NetMessages.ChoiceCharacterAns ans = LitJson.JsonMapper.ToObject<NetMessages.ChoiceCharacterAns>(json);
		SDebug.Log("choice charjobcd: " + ans.charjobcd );
		
		CommonHelper.YDADBRIX_FTE("TutorialComplete");		
		CommonHelper.YDADBRIX_RET("TutorialComplete");
		
		PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.FIRSTCHARACTERMAKE);
		PlayerDataManager.SetActiveJobT( (EnumDefine.JobT)ans.charjobcd );
		
		PlayerDataManager.HeroInfo hInfo = PlayerDataManager.GetHeroInfo( (EnumDefine.JobT)ans.charjobcd );
		hInfo.m_HairIndex				 = ans.headcd;
		hInfo.m_FaceIndex				 = ans.facecd;
		
		CommonHelper.RefreshLoginStatusLabel(361, false);
		HttpSendHelper.Instance.SendMsg_Login( SPlayerPrefs.GetInt("acctid"), KakaoManager.GetMyKakaoThumbnailImg(), EnumDefine.JobT.None, TitleScene.m_XigncodeCookie);
		
		return 1;
	}
	
	/// <summary>
	/// Rebuilds the account from the login reply in a fixed order: transfer tokens, prefs, session
	/// key, currencies and inventory sizes, PvP and tower values, guild, the ';'-separated purchase
	/// strings and the characters. Then ur and the platform flags choose the next step. The other
	/// WaitFor_ handlers read the PlayerDataManager state that is set here.
	/// </summary>
	public int WaitFor_Login(string json)
	{
		UIHelper.ShowWaitWnd(false);
		Kochava.FireEvent("Log In", string.Empty);
		TapjoyHelper.TrackEvent_Qualavio("Log In");
		
		// On an ID transfer, the backup tokens saved by WaitFor_MispTransfer become the active
		// ones once login succeeds.
		if(CommonHelper.GetSetMispTrans)
		{
			SPlayerPrefs.SetString("MISP_AccessToken", SPlayerPrefs.GetString("MISP_AccessToken_BackupInTransfer"));
			SPlayerPrefs.SetString("MISP_IDToken", SPlayerPrefs.GetString("MISP_IDToken_BackupInTransfer"));
			SPlayerPrefs.Save();
		}
		
		NetMessages.LoinAns ans = LitJson.JsonMapper.ToObject<NetMessages.LoinAns>(json);
		// The received flag is set before any field is read. WaitFor_LeaveGame and the forced
		// disconnect in WaitFor_EventDay set it back to false.
		PlayerDataManager.SetRecvLoginPacket(true);
		
		SPlayerPrefs.SetString("user_unique_id", ans.uuid);
		SPlayerPrefs.SetString("nickname", ans.acctinfo.nm);
		SPlayerPrefs.Save();
		
		PlayerDataManager.SetSessionKey(ans.skey);
		
		PlayerDataManager.SetMonthlyRuby_RemainDay(ans.remainday);
		PlayerDataManager.SetMonthlyRubyEX_RemainDay(ans.pdrd);
		BaseBottomMenuUI.SetPvPPrivateBetaMarkFlag(ans.pvpbeta);
		
		//PlayerDataManager의 계정정보 셋팅		
		PlayerDataManager.SetAccountID( SPlayerPrefs.GetInt("acctid") );
		// The account id just above comes from prefs, while the active job, nickname and
		// currencies all come from acctinfo. The active job therefore follows the reply, not the
		// JobT.None sent with the request.
		PlayerDataManager.SetActiveJobT( (EnumDefine.JobT)ans.acctinfo.job);
		PlayerDataManager.SetNickName( ans.acctinfo.nm );
		PlayerDataManager.SetGold( ans.acctinfo.coin );
		PlayerDataManager.SetRuby( ans.acctinfo.ruby );
		PlayerDataManager.SetFSPoint(ans.acctinfo.fp);
		
		// Every inventory size comes from the reply except Costume. Its size is the Max of the
		// ISM_COSTUME global row in the local sheet, cast to int.
		PlayerDataManager.SetInvenSize(EnumDefine.ItemGroupT.Min, ans.acctinfo.iic);
		PlayerDataManager.SetInvenSize(EnumDefine.ItemGroupT.Rune, ans.acctinfo.ric);
		PlayerDataManager.SetInvenSize(EnumDefine.ItemGroupT.Parts, ans.acctinfo.eic);
		PlayerDataManager.SetInvenSize(EnumDefine.ItemGroupT.Costume, (int)FileManager.findGlobalRefFromId("ISM_COSTUME").Max);
		PlayerDataManager.SetInvenSize(EnumDefine.ItemGroupT.Pet, ans.acctinfo.pic);
		
		PlayerDataManager.SetPlayKey(ans.acctinfo.torch);
		PlayerDataManager.SetRemainPlayKeySec(ans.acctinfo.torchtm);
		PlayerDataManager.SetHorn(ans.acctinfo.horn);
		PlayerDataManager.SetRemainHornSec(ans.acctinfo.horntm);
		PlayerDataManager.SetMiniShopRandomBuffID(ans.acctinfo.buffid);		
		PlayerDataManager.SetIFTowerMyScore(ans.iftinfo.score);		
		PlayerDataManager.SetIFTowerMyPlayCount(ans.iftinfo.trycnt);
		PlayerDataManager.SetIFTowerRewardT((EnumDefine.WeekRewardT)ans.iftinfo.ifrf);
		PlayerDataManager.SetInstantClearTicket(ans.acctinfo.it);
		PlayerDataManager.SetDailyGiftPackGroup(ans.acctinfo.dgg);
		PlayerDataManager.SetDailyGiftPackDayCount(ans.acctinfo.dgd);
		
		// Age verification, both PvP win streaks and, further down, the PvP max user count are set
		// to constants rather than read from the reply.
		PlayerDataManager.SetAgeVerification(1);
		PlayerDataManager.SetPvP11MaxConVictory(0);
		PlayerDataManager.SetPvP11CurConVictory(0);
		PlayerDataManager.SetPvP11PlayCount(ans.pvpinfo.pcnt);
		PlayerDataManager.SetPvP11RemainPlayCountSec(ans.pvpinfo.ptm);
		
		// An empty victory message is replaced by text 517.
		if(ans.pvpinfo.msg == string.Empty)
		{
			// Only an exact empty string switches to text 517. A null message is not equal to
			// string.Empty, so it is stored as null.
			TextData nomal_td = FileManager.findTextDataFromId(517);
			PlayerDataManager.SetPvP11VictoryMsg(nomal_td.name);
		}
		else
		{
			PlayerDataManager.SetPvP11VictoryMsg(ans.pvpinfo.msg);
		}
		
		// The tower player count is kept at least 1. A zero or negative value from the server is
		// stored as 1.
		if(ans.iftinfo.playercnt <= 0)
			PlayerDataManager.SetIFTowerMaxUser(1);
		else
			PlayerDataManager.SetIFTowerMaxUser(ans.iftinfo.playercnt);
		
		PlayerDataManager.SetPvP11MaxUser(1);
		PlayerDataManager.SetIFTowerMyRank(ans.iftinfo.rank);
		PlayerDataManager.SetDailyFirstLogin(ans.acctinfo.daily);
		PlayerDataManager.SetCountDailyReward(ans.acctinfo.ano);		
		PlayerDataManager.SetDailyDeleteFriendCount(ans.acctinfo.ddf);
		
		PlayerDataManager.SetShowMyImg( ans.acctinfo.pf );
		PlayerDataManager.SetRecvKakaoMsg( ans.acctinfo.mf );
		PlayerDataManager.SetPlatformInviteNum( ans.acctinfo.kc );
		
		PlayerDataManager.SetWriteReview( ans.acctinfo.rf );
		PlayerDataManager.SetTutorialReward( ans.acctinfo.gf );
		ExTutorialManager.InitTutorialId( ans.ts );
		
		PlayerDataManager.SetSKPromotion( ans.acctinfo.tpf );
		PlayerDataManager.SetRouletteCount( ans.acctinfo.rc );
		PlayerDataManager.SetComeBackReward( ans.cb );
		
		// 길드 정보 갱신
		GuildManager.Reset();
		// Guild values are rebuilt after GuildManager.Reset. WaitFor_PostBoxList,
		// WaitFor_KakaoFriendList and the friend invite and accept handlers later read
		// GetGuildState and the guild name and emblems set here.
		GuildManager.SetGuildID( ans.guildinfo.id );
		GuildManager.SetGuildState( (GuildManager.GuildState)ans.guildinfo.scd );
		GuildManager.SetGuildEmblemLayer1( ans.guildinfo.m1 );
		GuildManager.SetGuildEmblemLayer2( ans.guildinfo.m2 );
		GuildManager.SetGuildName( ans.guildinfo.nm );
		
		// 최초 결제 아이템 리스트 설정
		string[] pList = ans.acctinfo.plist.Split(';');
		// The plist string ends with ';', so Split leaves an empty last element and the loop stops
		// one short of it. For example, "A;B;" gives ["A","B",""] and only A and B are read. "0"
		// entries are skipped.
		for(int i=0; i < pList.Length - 1; i++)
		{
			if(pList[i] == null || pList[i] == "0") continue;
			
			PlayerDataManager.AddFirstPay(pList[i]);
		}
		
		string[] packageBuyCntList = ans.acctinfo.pklist.Split(';');
		// Same trailing ';' layout as plist. Each entry must be a plain integer because int.Parse
		// throws on anything else, including an empty middle entry.
		for(int i=0; i < packageBuyCntList.Length - 1; i++)
		{
			if(packageBuyCntList[i] == null) continue;
			
			PlayerDataManager.AddPackageBuyCount(int.Parse(packageBuyCntList[i]));
		}
		
		string[] strSugCount = ans.acctinfo.sug.Split(';');
		// The loop is bounded by StepUpGachaT.Max, not by the split length. sug must carry at
		// least Max values, or indexing strSugCount throws IndexOutOfRange.
		for(int i=0; i < (int)EnumDefine.StepUpGachaT.Max; i++)
		{
			if(strSugCount[i] == null) continue;
			
			// Entry i sets the count for StepUpGachaT value i, so the values in sug must follow
			// the enum order. For example, the second value becomes the count of the enum member
			// numbered 1.
			PlayerDataManager.SetStepUpGachaBuyCount((EnumDefine.StepUpGachaT)i, int.Parse(strSugCount[i]));
		}
		
		SDebug.Log("My Account ID : " + SPlayerPrefs.GetInt("acctid").ToString());
		
		// 캐릭터 정보 셋팅
		for(int i=0; i < ans.charlist.Count; i++)
		{
			// Each listed character is marked enabled and given the reply's levels. Hero records
			// for jobs missing from charlist are not touched, so they keep their earlier m_bEnable
			// and values.
			NetMessages.tCharData cData = ans.charlist[i] as NetMessages.tCharData;
			SDebug.Log("login char data. job:" + cData.job + " lvl:" + cData.lvl + " exp:" + cData.exp);
			PlayerDataManager.HeroInfo hInfo = PlayerDataManager.GetHeroInfo( (EnumDefine.JobT)cData.job );
			
			hInfo.m_HairIndex 				= cData.hc;
			hInfo.m_FaceIndex				= cData.fc;
			hInfo.m_bEnable 				= true;
			hInfo.m_Lv 						= cData.lvl;
			// exp and pexp are cast to ulong, so they must be non-negative; a negative number cast
			// this way becomes a very large value.
			hInfo.m_Exp 					= (ulong)cData.exp;
			hInfo.m_PvpLv 					= cData.plvl;
			hInfo.m_PvpExp					= (ulong)cData.pexp;
			hInfo.m_SubPartsSize			= cData.icnt;
			hInfo.m_SubClassSpawnCount		= cData.rc; // 분신소환 - 기간 초기화

			// The skills string also ends with ';'. Entry j goes to skill slot j, so the string
			// must not hold more ids than m_SkillSlotInfo has slots.
			string[] skillList = cData.skills.Split(';');
			for(int j=0; j < skillList.Length -1; j++)
			{
				hInfo.m_SkillSlotInfo[j].m_Id = int.Parse( skillList[j] );
			}
		}
		
		// titleObj is looked up only while 02_TitleScene is loaded and stays null in any other
		// scene, so RecvLogin and PopupCancelUnregist are sent only from the title scene.
		GameObject titleObj = null;
		if( Application.loadedLevelName == "02_TitleScene" )
			titleObj = GameObject.Find("TitleSceneMain");
		
		// ur 1 means the account is pending removal. Only the title scene can show the cancel
		// popup; any other scene just logs.
		if(ans.acctinfo.ur == 1)	// 탈퇴 취소 UI 띄우기
		{
			if(Application.loadedLevelName == "02_TitleScene")
			{
				if( titleObj != null )
					titleObj.SendMessage("PopupCancelUnregist");
			}
			else				
				SDebug.Log("Error : " + Application.loadedLevelName);
		}
		else
		{
			// On a normal login the next step depends on the platform. Kakao loads friends,
			// Facebook loads friends only while FB.IsLoggedIn holds, and otherwise the stage list
			// is requested at once. That request starts the list chain in WaitFor_StageList.
			if( titleObj != null )
				titleObj.SendMessage("RecvLogin");				
			
			// 친구 목록 불러오기
			if(GeneralDefine.m_UseKakao)
			{
				CommonHelper.RefreshLoginStatusLabel(394, false);
				KakaoManager.Instance.LoadFriendInfo();
			}
			else if(GeneralDefine.m_UseFaceBook)
			{
				if(FB.IsLoggedIn)
				{
					CommonHelper.RefreshLoginStatusLabel(394, false);
					FacebookManager.LoadFriendInfo( FacebookManager.State.Min );
				}
				else
				{
					CommonHelper.RefreshLoginStatusLabel(362, false);
					
					// SetFirstLogin(false) runs only on the paths that request the stage list
					// straight away, not on the friend-loading paths.
					PlayerDataManager.SetFirstLogin(false);
					HttpSendHelper.Instance.SendMsg_StageList();
				}
			}
			else
			{
				CommonHelper.RefreshLoginStatusLabel(362, false);
				
				PlayerDataManager.SetFirstLogin(false);
				HttpSendHelper.Instance.SendMsg_StageList();
			}
		}
		
		// Tracking gets the account id from prefs and the level of the active job's hero. It falls
		// back to level 1 when GetHeroInfo returns null for that job.
		TapjoyHelper.SetUserID(SPlayerPrefs.GetInt("acctid").ToString());
		PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());
		
		if(heroInfo != null)
			TapjoyHelper.SetUserLevel(heroInfo.m_Lv);
		else
			TapjoyHelper.SetUserLevel(1);
		
		return 1;
	}
	
	/// <summary>
	/// Applies a bought character like a login entry: it enables the hero record and copies levels
	/// and skills, then adds the items and skill levels that come with it. It finally tells
	/// _CharacterSelectScene, which must be active, because Find returns null otherwise.
	/// </summary>
	public int WaitFor_BuyCharacter(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.BuyCharacterAns ans = LitJson.JsonMapper.ToObject<NetMessages.BuyCharacterAns>(json);
		
		// Gold is set to the reply's coin total. It is not reduced by a price here.
		PlayerDataManager.SetGold(ans.coin);
		PlayerDataManager.HeroInfo hInfo = PlayerDataManager.GetHeroInfo( (EnumDefine.JobT)ans.charinfo.job );
		
		hInfo.m_HairIndex				= ans.charinfo.hc;
		hInfo.m_FaceIndex				= ans.charinfo.fc;
		hInfo.m_bEnable 				= true;
		hInfo.m_Lv 						= ans.charinfo.lvl;
		
		SDebug.Log("buy charLv : " + ans.charinfo.lvl);
		
		hInfo.m_Exp 					= (ulong)ans.charinfo.exp;
		hInfo.m_PvpLv 					= ans.charinfo.plvl;
		hInfo.m_PvpExp					= (ulong)ans.charinfo.pexp;
		hInfo.m_SubPartsSize			= ans.charinfo.icnt;
		hInfo.m_SubClassSpawnCount		= ans.charinfo.rc;
		
		string[] skillList = ans.charinfo.skills.Split(';');
		// Skill ids fill slots from 0 in string order. For example, "11;12;" splits into three
		// elements and slots 0 and 1 get 11 and 12.
		for(int i=0; i < skillList.Length -1; i++)
		{
			hInfo.m_SkillSlotInfo[i].m_Id = int.Parse( skillList[i] );
		}
				
		//////////////////////////////////////////////////////////////
		// <아이템 추가>
		//////////////////////////////////////////////////////////////
		for(int i = 0; i < ans.itemlists.Count; i++)
		{
			_BaseItem bItem = new _BaseItem();
			CommonHelper.SetBaseItemInfo(ans.itemlists[i], ref bItem);
			
			PlayerDataManager.AddItem(bItem);
			
			// Only slots 0 to 8 are written to m_Equip. Any other slot value means the item is not
			// equipped.
			if( ans.itemlists[i].slot >= 0 && ans.itemlists[i].slot < 9 )
			{
				PlayerDataManager.HeroInfo chinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ans.itemlists[i].cjcd);
				// Equip entries hold item uids. The owning hero comes from each item's cjcd, so an
				// item can land on a hero other than the one just bought.
				chinfo.m_Equip[ans.itemlists[i].slot] = bItem.GetUid();
			}
		}
		
		// Each skill level is written first to the hero's skill table through
		// UpdateHeroSkillLevel, then to every equipped slot whose id matches. An equipped skill
		// therefore shows the new level without another request.
		for(int i = 0; i < ans.skilllists.Count; i++)
		{
			PlayerDataManager.UpdateHeroSkillLevel((EnumDefine.JobT)ans.skilllists[i].cjcd, ans.skilllists[i].scd, ans.skilllists[i].lvl);
			for(int j = 0; j < GeneralDefine.m_SkillSlotMax; j++)
			{
				PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo((EnumDefine.JobT)ans.skilllists[i].cjcd, j);
				if(skillInfo.m_Id == ans.skilllists[i].scd)
				{
					skillInfo.m_Lv = ans.skilllists[i].lvl;
				}
			}
		}
		
		GameObject selectObj = GameObject.Find("_CharacterSelectScene");
		selectObj.SendMessage("RecvBuyChar", (EnumDefine.JobT)ans.charinfo.job);		
		
		return 1;
	}
	
	/// <summary>
	/// Only result 1 acts. It clears the login flag and network info, unregisters from Kakao when
	/// the stored KR login type is Min, deletes every pref, loads the logo scene and closes the
	/// chat link. Other results change nothing.
	/// </summary>
	public int WaitFor_LeaveGame(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.LeaveGameAns ans = LitJson.JsonMapper.ToObject<NetMessages.LeaveGameAns>(json);
		
		if(ans.result == 1)
		{
			PlayerDataManager.SetRecvLoginPacket(false);
			PlayerDataManager.ResetInfoForNetwork();
			
			if(GeneralDefine.m_UseKakao)
			{
				EnumDefine.KRLoginT krType = (EnumDefine.KRLoginT)SPlayerPrefs.GetInt("KR_LoginType", -1);
				if(krType == EnumDefine.KRLoginT.Min)
					KakaoManager.Instance.Unregister();
			}
			
			// Clears every stored pref, including the account id and tokens, before returning to
			// the logo scene.
			SPlayerPrefs.DeleteAll();
			SPlayerPrefs.Save();
			
			GoLogoScene();
			
			TcpChatNetworks.Instance.Disconnect();
		}
		return 1;
	}
	
	/// <summary>
	/// Result 1 uses the same next-step choice as the normal-login branch of WaitFor_Login, so the
	/// list chain starts from here. Any other result posts the notice "Error : Cancel Unregist"
	/// with no delay.
	/// </summary>
	public int WaitFor_ReturnGame(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ReturnGameAns ans = LitJson.JsonMapper.ToObject<NetMessages.ReturnGameAns>(json);
		
		if(ans.result == 1)
		{
			if(GeneralDefine.m_UseKakao)
			{
				CommonHelper.RefreshLoginStatusLabel(394, false);
				KakaoManager.Instance.LoadFriendInfo();
			}
			else if(GeneralDefine.m_UseFaceBook)
			{
				if(FB.IsLoggedIn)
				{
					CommonHelper.RefreshLoginStatusLabel(394, false);
					FacebookManager.LoadFriendInfo( FacebookManager.State.Min );
				}
				else
				{
					CommonHelper.RefreshLoginStatusLabel(362, false);
					
					PlayerDataManager.SetFirstLogin(false);
					HttpSendHelper.Instance.SendMsg_StageList();
				}
			}
			else
			{
				CommonHelper.RefreshLoginStatusLabel(362, false);
				
				PlayerDataManager.SetFirstLogin(false);
				HttpSendHelper.Instance.SendMsg_StageList();
			}
		}
		else
		{
			string str = "Error : Cancel Unregist";
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, str, 0.0f);
		}
		return 1;
	}
	
	/// <summary>
	/// Option types 1 and 2 are sent to PF_OptionUI under different receiver names together with
	/// the new value. A closed option UI is not found, so nothing is updated. Any other type is
	/// logged.
	/// </summary>
	public int WaitFor_KaKaoOption(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.KaKaoOptionAns ans = LitJson.JsonMapper.ToObject<NetMessages.KaKaoOptionAns>(json);
		
		if(ans.optiontype == 1)
		{
			GameObject popUp = GameObject.Find("PF_OptionUI");
			if(popUp != null)
			{
				popUp.SendMessage("Recv_MyProfileImgOn", ans.optionvalue);
			}
		}
		else if(ans.optiontype == 2)
		{
			GameObject popUp = GameObject.Find("PF_OptionUI");
			if(popUp != null)
			{
				popUp.SendMessage("Recv_RecvKakaoOn", ans.optionvalue);
			}
		}
		else SDebug.Log("Error : " + ans.optiontype);
		
		return 1;
	}
	
	/// <summary>
	/// Copies ranks and clear times into each job's stage records. Stages the reply does not list
	/// keep their earlier values, and entries with no local record are skipped.
	/// </summary>
	public int WaitFor_StageList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.StageListAns ans = LitJson.JsonMapper.ToObject<NetMessages.StageListAns>(json);
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			PlayerDataManager.StageClearInfo stageInfo = 
				PlayerDataManager.GetStageClearInfo( (EnumDefine.JobT)ans.lists[i].jcd, ans.lists[i].scd );
			
			if(stageInfo != null)
			{
				stageInfo.m_NRankT = (EnumDefine.StageRankT)ans.lists[i].nr;
					
				// Any rank above Min counts as a clear for that difficulty.
				if(stageInfo.m_NRankT > EnumDefine.StageRankT.Min)
					stageInfo.m_bNClear = true;
				else
					stageInfo.m_bNClear = false;
									
				stageInfo.m_NClearTime = ans.lists[i].ntm;
				
				stageInfo.m_TRankT = (EnumDefine.StageRankT)ans.lists[i].tr;				
				if(stageInfo.m_TRankT > EnumDefine.StageRankT.Min)
					stageInfo.m_bTClear = true;
				else
					stageInfo.m_bTClear = false;
				
				stageInfo.m_TClearTime = ans.lists[i].ttm;
			}
		}
		
		////////////////////////////////////////////////////////////
		/// 최종 스테이지 계산
		////////////////////////////////////////////////////////////
		for(int i=0; i<(int)EnumDefine.JobT.Max; ++i)
		{
			// For each job, the clear stage becomes the last stage of the leading run of cleared
			// stages, and the scan stops at the first stage cleared in neither mode. For example,
			// if A and B are cleared, C is not and D is, B is stored. If the first stage is
			// uncleared, nothing is stored for that job.
			List<PlayerDataManager.StageClearInfo> classStageList = PlayerDataManager.GetStageClearInfoList((EnumDefine.JobT)i);
			for(int j=0; j<classStageList.Count; j++)
			{
				if(classStageList[j].m_bNClear == true || classStageList[j].m_bTClear == true)
				{
					PlayerDataManager.SetClearStageID((EnumDefine.JobT)i, classStageList[j].m_ID);
				}
				else
				{
					break;
				}
			}
		}
		
		TapjoyHelper.CheckStageClearInLogin();
		// Label 363 counts three steps: 1/3 here, 2/3 after instance items and 3/3 after runes.
		// The training-tower switch decides which list is requested next.
		CommonHelper.RefreshLoginStatusLabel(363, false, "1/3");
		// Login load chain continues: training list or instance items, then runes, items,
		// costumes, time events, pets, skills, missions, challenges, play counts, post box.
		if( GeneralDefine.m_OpenTrainingTower )
			HttpSendHelper.Instance.SendMsg_TrainingList();
		else
			HttpSendHelper.Instance.SendMsg_InstanceItemList();
		
		return 1;
	}
	
	public int WaitFor_InstanceItemList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.InstanceItemListAns ans = LitJson.JsonMapper.ToObject<NetMessages.InstanceItemListAns>(json);
		
		// The list is cleared before refilling, so a repeated reply replaces the inventory instead
		// of appending to it.
		PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Min).Clear();		
		
		for(int i=0; i<ans.lists.Count; i++)
		{
			NetMessages.tInstanceItemData itemData = ans.lists[i];
			_BaseItem instanceItem = new _BaseItem();
			CommonHelper.SetInstanceItemInfo(itemData, ref instanceItem);
						
			PlayerDataManager.AddItem(instanceItem);
		}

		CommonHelper.RefreshLoginStatusLabel(363, false, "2/3");
		// The chain always continues to the rune list, even when this reply's list is empty.
		HttpSendHelper.Instance.SendMsg_RuneItemList();
		
		return 1;
	}
	
	public int WaitFor_RuneItemList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.RuneItemListAns ans = LitJson.JsonMapper.ToObject<NetMessages.RuneItemListAns>(json);
		
		PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Rune).Clear();
		
		for(int i=0; i<ans.lists.Count; i++)
		{
			NetMessages.tRuneItemData itemData = ans.lists[i];
			_BaseItem runeItem = new _BaseItem();
			CommonHelper.SetRuneItemInfo(itemData, ref runeItem);
			
			PlayerDataManager.AddItem(runeItem);
		}
				
		CommonHelper.RefreshLoginStatusLabel(363, false, "3/3");
		// Runes are cleared and refilled like instance items, then the chain moves on to the parts
		// list.
		HttpSendHelper.Instance.SendMsg_ItemList();
		
		return 1;
	}
		
	public int WaitFor_ItemList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ItemListAns ans = LitJson.JsonMapper.ToObject<NetMessages.ItemListAns>(json);
		
		// Only the Parts group is cleared. Hero m_Equip entries are written just for items whose
		// slot is 0 to 8, and nothing here clears them, so slots not named in this reply keep
		// their earlier uids.
		PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Parts).Clear();
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			_BaseItem bItem = new _BaseItem();
			CommonHelper.SetBaseItemInfo(ans.lists[i], ref bItem);
				
			PlayerDataManager.AddItem(bItem);
			
			// 장비 착용중인 아이템이면 착용 마크 표시를 해주자
			if( ans.lists[i].slot >= 0 && ans.lists[i].slot < 9 )
			{
				PlayerDataManager.HeroInfo chinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ans.lists[i].cjcd);
				chinfo.m_Equip[ans.lists[i].slot] = bItem.GetUid();
			}
		}
		
		CommonHelper.RefreshLoginStatusLabel(363, true);
		HttpSendHelper.Instance.SendMsg_CostumeItemList();
		
		return 1;
	}
		
	public int WaitFor_CostumeItemList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.CostumeItemListAns ans = LitJson.JsonMapper.ToObject<NetMessages.CostumeItemListAns>(json);
		
		// The costume list is cleared through the reference returned by GetItemList before AddItem
		// refills it. The chain then requests time events.
		List<_BaseItem> costumeList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Costume);
		costumeList.Clear();
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			_BaseItem newItem = new _BaseItem();
			CommonHelper.SetCostumeItemInfo(ans.lists[i], ref newItem);
			
			PlayerDataManager.AddItem(newItem);
			
			// 장비 착용중인 아이템이면 착용 마크 표시를 해주자
			if( ans.lists[i].slot >= 0 )
			{
				PlayerDataManager.HeroInfo chinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ans.lists[i].cjcd);
				// Unlike parts, any non-negative slot is written, so the reply's slot must stay
				// within m_CostumeEquip's bounds.
				chinfo.m_CostumeEquip[ans.lists[i].slot] = newItem.GetUid();
			}
		}

		CommonHelper.RefreshLoginStatusLabel(364, false);
		
		HttpSendHelper.Instance.SendMsg_TimeEvtList();
		
		return 1;
	}
	
	/// <summary>
	/// Events are appended to the list returned by GetTotalTimeEventList without clearing it first,
	/// so each reply adds to the entries already there. If that list is null, nothing is stored but
	/// the chain still continues.
	/// </summary>
	public int WaitFor_TimeEntList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.TimeEntListAns ans = LitJson.JsonMapper.ToObject<NetMessages.TimeEntListAns>(json);
		
		List<PlayerDataManager.STimeEventInfo> eventInfo = null;
		eventInfo = PlayerDataManager.GetTotalTimeEventList();
		
		if(eventInfo != null)
		{
			for(int i=0; i < ans.lists.Count; i++)
			{
				PlayerDataManager.STimeEventInfo sEventInfo = null;
				sEventInfo = new PlayerDataManager.STimeEventInfo();
				sEventInfo.m_Today = ans.lists[i].dayweek;
				sEventInfo.m_EventType = ans.lists[i].evtid;
				sEventInfo.m_sTime = ans.lists[i].shour;
				sEventInfo.m_eTime = ans.lists[i].ehour;
				sEventInfo.m_Desc = ans.lists[i].desc;
				
				eventInfo.Add(sEventInfo);
			}
			SDebug.Log("TotalTimeEventList load end.");
		}
		else
		{
			SDebug.Log("TotalTimeEventList load error.");
		}
		
		// Pet list only when the pet system is on. Both paths continue to the skill list.
		if( GeneralDefine.m_bPetSystem )
			HttpSendHelper.Instance.SendMsg_PetList();
		else
			HttpSendHelper.Instance.SendMsg_SkillList();
		
		return 1;
	}
	
	public int WaitFor_PetList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PetListAns ans = LitJson.JsonMapper.ToObject<NetMessages.PetListAns>(json);
		
		// The pet list is cleared and refilled. Each pet with a non-negative slot is written into
		// its hero's m_PetEquip, so that slot must be within bounds. Then the skill list is
		// requested.
		List<_BaseItem> petList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Pet);
		petList.Clear();
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			_BaseItem newItem = new _BaseItem();
			CommonHelper.SetPetItemInfo(ans.lists[i], ref newItem);
			
			PlayerDataManager.AddItem(newItem);
			
			// 장비 착용중인 아이템이면 착용 마크 표시를 해주자
			if( ans.lists[i].slot >= 0 )
			{
				PlayerDataManager.HeroInfo chinfo = PlayerDataManager.GetHeroInfo((EnumDefine.JobT)ans.lists[i].cjcd);
				chinfo.m_PetEquip[ans.lists[i].slot] = newItem.GetUid();
			}
		}
		
		HttpSendHelper.Instance.SendMsg_SkillList();
		
		return 1;
	}
	
	/// <summary>
	/// Uses the same two-step skill update as WaitFor_BuyCharacter, with slots scanned up to
	/// GeneralDefine.m_SkillSlotMax, then moves the chain on to missions.
	/// </summary>
	public int WaitFor_SkillList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.SkillListAns ans = LitJson.JsonMapper.ToObject<NetMessages.SkillListAns>(json);
		
		for(int i = 0; i < ans.lists.Count; i++)
		{
			PlayerDataManager.UpdateHeroSkillLevel((EnumDefine.JobT)ans.lists[i].cjcd, ans.lists[i].scd, ans.lists[i].lvl);
			for(int j = 0; j < GeneralDefine.m_SkillSlotMax; j++)
			{
				PlayerDataManager.SkillInfo skillInfo = PlayerDataManager.GetSkillSlotInfo((EnumDefine.JobT)ans.lists[i].cjcd, j);
				if(skillInfo.m_Id == ans.lists[i].scd)
				{
					skillInfo.m_Lv = ans.lists[i].lvl;
				}
			}
		}
		
		CommonHelper.RefreshLoginStatusLabel(365, false);
		HttpSendHelper.Instance.SendMsg_MissionList();
		return 1;
	}
	
	public int WaitFor_MissionList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.MissionListAns ans = LitJson.JsonMapper.ToObject<NetMessages.MissionListAns>(json);
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			MissionBaseData md = FileManager.findMissionBaseDataFromId(ans.lists[i].mcd, ans.lists[i].lvl, true);
			if(md == null)
			{
				SDebug.Log("Not Found - MissionTreeID : " + ans.lists[i].mcd + ", Level : " + ans.lists[i].lvl);
				continue;
			}
			
			// A mission that exists in the sheet but has no player record is logged and left
			// unchanged.
			PlayerDataManager.MissionInfo missionInfo = PlayerDataManager.GetMissionInfo(ans.lists[i].mcd);
			if(missionInfo != null)
			{
				missionInfo.missionLv = ans.lists[i].lvl;
				missionInfo.curCount = ans.lists[i].pcnt;			
				// A mission counts as complete once its progress reaches the goal count from the
				// mission sheet.
				if(missionInfo.curCount >= md.GoalCount)
					missionInfo.bComplete = true;
				else
					missionInfo.bComplete = false;
				
				// The reward flag is true only when rflg is exactly 1. Any other value clears it,
				// so it follows the server each time.
				if(ans.lists[i].rflg == 1)
					missionInfo.bGetReward = true;
				else
					missionInfo.bGetReward = false;
			}
			else
			{
				SDebug.Log("Error Not Found MissionID : " + ans.lists[i].mcd);
			}
		}
		
		// Achievements are checked once, after every mission in the reply has been applied.
		GPGHelper.CheckAllAchivementComplete();
		
		HttpSendHelper.Instance.SendMsg_ChallengeList();
		
		return 1;
	}
	
	public int WaitFor_ChallengeList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ChallengeListAns ans = LitJson.JsonMapper.ToObject<NetMessages.ChallengeListAns>(json);
		
		// ResetInfo comes before Init. WaitFor_ChallengeComplete repeats the same pair with the
		// next challenge id and a count of 0.
		ChallengeModeManager.ResetInfo();
		ChallengeModeManager.Init(ans.cd, ans.cnt);
		
		HttpSendHelper.Instance.SendMsg_PlayCnt();
		
		return 1;
	}
	
	public int WaitFor_PlayCnt(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PlayCntAns ans = LitJson.JsonMapper.ToObject<NetMessages.PlayCntAns>(json);
				
		// A play count of zero marks that content as not yet played on this account.
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.Min, ans.s == 0);
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.INFINITY_TOWER, ans.i == 0);
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.RAID, ans.r == 0);
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.PVP_PRIVATE, ans.p == 0);
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.PVP_TEAM, ans.t == 0);
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.DAILY, ans.d == 0);
		PlayerDataManager.SetFirstContentsLogin(EnumDefine.GameModeT.ADVENT, ans.a == 0);
		PlayerDataManager.SetFirstPartyPlay(ans.pp == 0);
		PlayerDataManager.SetFirstUseRuby(ans.sr == 0);
		
		// The accumulated payment set here is the value the purchase handlers later compare with
		// zero to decide whether a payment is the first one.
		PlayerDataManager.SetAcumPayment(ans.pc);
		PlayerDataManager.SetPlayTimeSec(ans.pt);
		
		CommonHelper.RefreshLoginStatusLabel(380, false);
		HttpSendHelper.Instance.SendMsg_PostBoxList();
		
		return 1;
	}
	
	public int WaitFor_PostBoxList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PostBoxListAns ans = LitJson.JsonMapper.ToObject<NetMessages.PostBoxListAns>(json);
		
		// The mail list is rebuilt from nothing on every reply, so the local mailbox always
		// matches this reply.
		MailBoxUI.ResetMailInfo();		
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			// Icon key and value depend on the mail type. For example, an item mail with rv 5001
			// and ct 3 passes key 5001 and value 3, while a mail of any other type with rv 200
			// passes key 0 and value 200.
			int iconKey = 0;
			int iconValue = 1;
			if(ans.lists[i].mt == (int)(EnumDefine.MailT.ITEM))
			{
				iconKey = ans.lists[i].rv;
				iconValue = ans.lists[i].ct;
			}
			else
			{
				iconValue = ans.lists[i].rv;
			}
			
			MailBoxUI.AddMailBoxInfo(ans.lists[i].id
									, (EnumDefine.MailCategoryT)ans.lists[i].ca
									, (EnumDefine.MailT)ans.lists[i].mt
									, (EnumDefine.MailRewardT)ans.lists[i].rt
									, (EnumDefine.JobT)ans.lists[i].jc
									, ans.lists[i].nm, iconKey, iconValue, ans.lists[i].tm);
			
		}
		
		// In the lobby the reply only opens the mailbox. In any other scene, the login flow
		// included, IABManager.Instance.Init runs.
		if(Application.loadedLevelName == "03_LobbyScene")
		{
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if(lobbyScene != null)
				lobbyScene.SendMessage("OpenMailBox");
		}
		else
		{
			bool bOpenShopInLobby = false;
			IABManager.Instance.Init();
			if(bOpenShopInLobby)
			{		
				CommonHelper.RefreshLoginStatusLabel(366, false);
				
				if(GeneralDefine.m_UseKakao)
				{
					HttpSendHelper.Instance.SendMsg_KakaoFriendList();
				}
				else if(GeneralDefine.m_UseFaceBook)
				{
					HttpSendHelper.Instance.SendMsg_KakaoFriendList();
				}
				else if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
				{
					HttpSendHelper.Instance.SendMsg_GuildInfo();
				}
				else
				{
					HttpSendHelper.Instance.SendMsg_FriendList();
				}
			}
		}
		return 1;
	}
	
	/// <summary>
	/// Builds one FriendUnitInfo per player in the reply for the friend visit view. The guild skill
	/// list is built once, and every unit holds a reference to that same list.
	/// </summary>
	public int WaitFor_PlayerInfo(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PlayerInfoAns ans = LitJson.JsonMapper.ToObject<NetMessages.PlayerInfoAns>(json);
		
		FriendUserInfo.ResetInfo();
		List<GuildManager.GSkillInfo> guildSkills = new List<GuildManager.GSkillInfo>();
		guildSkills.Clear();
		if( ans.guildinfo.skills != null )
		{
			for(int i=0; i < ans.guildinfo.skills.Count; ++i)
			{
				GuildManager.GSkillInfo info = new GuildManager.GSkillInfo();
				info.m_Id = ans.guildinfo.skills[i].scd;
				info.m_Lv = ans.guildinfo.skills[i].lvl;
				
				guildSkills.Add(info);
			}
		}
		
		FriendUserInfo.SetGuildInfo( ans.guildinfo.nm, ans.guildinfo.m1, ans.guildinfo.m2 );
		
		List<FriendUnitInfo> unitInfos = new List<FriendUnitInfo>();
		
		for(int i=0; i < ans.playerlist.Count; i++)
		{
			EnumDefine.JobT jobT = EnumDefine.JobT.Min;
			int level = 1;
			int hair = 1;
			int face = 1;
			
			jobT = (EnumDefine.JobT)ans.playerlist[i].jcd;
			level = ans.playerlist[i].lvl;
			
			hair = ans.playerlist[i].hc;
			face = ans.playerlist[i].fc;
			
			List<NetMessages.tItemData> rItems = ans.playerlist[i].runes;
			List<NetMessages.tItemData> eitem = ans.playerlist[i].eitems;
			List<NetMessages.tCostumeItemData> ecItem = ans.playerlist[i].ecitems;
			List<NetMessages.tPetData> epetItem = ans.playerlist[i].pets;
			
			List<_BaseItem> runeItems = new List<_BaseItem>();
			List<_BaseItem> equipItems = new List<_BaseItem>();		
			List<_BaseItem> subPartsItems = new List<_BaseItem>();			
			List<_BaseItem> equipCItems = new List<_BaseItem>();
			List<_BaseItem> equipPetItems = new List<_BaseItem>();
			List<PlayerDataManager.SkillInfo> skillItems = new List<PlayerDataManager.SkillInfo>();
			
			// Lists may be absent from the reply, so each is null-checked before reading.
			if(rItems!=null)
			{
				for(int j=0; j<rItems.Count; ++j)
				{
					_BaseItem bItem = new _BaseItem();				
					CommonHelper.SetBaseItemInfo(rItems[j], ref bItem);
					
					runeItems.Add(bItem);
				}
			}
			
			if(eitem!=null)
			{
				for(int j=0; j<eitem.Count; ++j)
				{
					Int16 slot = (Int16)eitem[j].slot;
					if(slot == (int)EnumDefine.ChEquipT.COMMON01)
					{
						SDebug.Log("Error");	
						continue;
					}
					_BaseItem bItem = new _BaseItem();
					// Normal equip slots go to the equip list. All other slots, apart from the
					// skipped COMMON01, are treated as sub parts.
					if(slot >= (int)EnumDefine.ChEquipT.NORMAL & slot < (int)EnumDefine.ChEquipT.SUBPARTS)
						equipItems.Add(bItem);
					else
						subPartsItems.Add(bItem);
					
					// Each equipment item is added to its list while still empty and then filled,
					// so the fill call sees a list that already holds it. Runes are parsed first
					// so runeItems is complete when it is passed in.
					CommonHelper.SetBaseItemInfo(eitem[j], ref bItem, runeItems, equipItems, equipCItems);
				}
			}
			
			if(ecItem!=null)
			{
				for(int j=0; j<ecItem.Count; ++j)
				{
					if(ecItem[j].slot == (int)EnumDefine.ChEquipT.COMMON01)
					{
						SDebug.Log("Error");	
						continue;
					}
					_BaseItem ecostumeItem = new _BaseItem();							
					// Costumes get the equipment and costume lists built so far, and each costume
					// is appended only after it has been filled, the opposite order from
					// equipment.
					CommonHelper.SetCostumeItemInfo(ecItem[j], ref ecostumeItem, equipItems, equipCItems);					
					equipCItems.Add(ecostumeItem);
				}
			}
			
			if(epetItem!=null)
			{
				for(int j=0; j<epetItem.Count; ++j)
				{
					_BaseItem epetinfo = new _BaseItem();							
					CommonHelper.SetPetItemInfo(epetItem[j], ref epetinfo);					
					equipPetItems.Add(epetinfo);
				}
			}
			
			skillItems.Clear();
			
			if(ans.playerlist[i].skills != null)
			{
				for( int j = 0; j < ans.playerlist[i].skills.Count; ++j )
				{
					PlayerDataManager.SkillInfo skillInfo = new PlayerDataManager.SkillInfo();
					skillInfo.m_Id = ans.playerlist[i].skills[j].scd;
					skillInfo.m_Lv = ans.playerlist[i].skills[j].lvl;
					
					skillItems.Add(skillInfo);
				}
			}
			
			FriendUnitInfo info = new FriendUnitInfo();
			info.JobT = jobT;
			info.m_HairIndex = hair;
			info.m_FaceIndex = face;
			info.iLv = level;
			info.m_RuneItemInfo = runeItems;
			info.eitem = equipItems;
			info.m_SubPartsInfo = subPartsItems;
			info.ecostumeitem = equipCItems;
			info.epetitem = equipPetItems;
			info.skillInfo = skillItems;
			info.m_GuildSkillInfo = guildSkills;
					
			unitInfos.Add(info);
		}
		
		// If _LobbyScene is not found, the built units are discarded and no view opens. Otherwise
		// the friend info UI is activated, filled and switched into visit mode.
		GameObject lobbyScene = GameObject.Find("_LobbyScene");
		if(lobbyScene != null)
		{
			GameObject friendInfoUI = lobbyScene.GetComponent<LobbyScene>().GetFriendInfoUI();
			friendInfoUI.SetActive(true);
			
			FriendVisitUI friendVisit = friendInfoUI.GetComponent<FriendVisitUI>();
			friendVisit.AddFriendInfo(unitInfos);			
			friendVisit.SetSiegeDefender((EnumDefine.PlayerInfoT)ans.state);
			
			lobbyScene.SendMessage("RequestVisitMode");
		}
		
		return 1;
	}
	
	/// <summary>
	/// Builds units the same way as WaitFor_PlayerInfo, but the name and guild identity come from
	/// the top of the reply and are copied onto every unit. Each unit is pushed to every scene root
	/// found among lobby, town, game and tower. Popup 983 shows for a unit only when none of them
	/// exists.
	/// </summary>
	public int WaitFor_CharacterInfo(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.CharacterInfoAns ans = LitJson.JsonMapper.ToObject<NetMessages.CharacterInfoAns>(json);
		
		List<GuildManager.GSkillInfo> guildSkills = new List<GuildManager.GSkillInfo>();
		guildSkills.Clear();
		if( ans.guildinfo.skills != null )
		{
			for(int i=0; i < ans.guildinfo.skills.Count; ++i)
			{
				GuildManager.GSkillInfo info = new GuildManager.GSkillInfo();
				info.m_Id = ans.guildinfo.skills[i].scd;
				info.m_Lv = ans.guildinfo.skills[i].lvl;
				
				guildSkills.Add(info);
			}
		}
				
		for(int i=0; i < ans.playerlist.Count; ++i)
		{
			string name = string.Empty;
			string guildName = string.Empty;
			int guildMark = 0;
			int guildMark2 = 0;
			EnumDefine.JobT jobT = EnumDefine.JobT.Min;
			int level = 1;
			int hair = 1;
			int face = 1;
			List<NetMessages.tItemData> rItems;
			List<NetMessages.tItemData> eitem;
			List<NetMessages.tCostumeItemData> ecItem;
			List<NetMessages.tPetData> epetItem;
			
			List<_BaseItem> runeItems = new List<_BaseItem>();
			List<_BaseItem> equipItems = new List<_BaseItem>();		
			List<_BaseItem> subPartsItems = new List<_BaseItem>();
			List<_BaseItem> equipCItems = new List<_BaseItem>();
			List<_BaseItem> equipPetItems = new List<_BaseItem>();
			List<PlayerDataManager.SkillInfo> skillItems = new List<PlayerDataManager.SkillInfo>();
			
			jobT = (EnumDefine.JobT)ans.playerlist[i].jcd;
			name = ans.nm;
			level = ans.playerlist[i].lvl;
			
			guildName = ans.guildinfo.nm;
			guildMark = ans.guildinfo.m1;
			guildMark2 = ans.guildinfo.m2;
			
			hair = ans.playerlist[i].hc;
			face = ans.playerlist[i].fc;
			
			rItems = ans.playerlist[i].runes;
			eitem = ans.playerlist[i].eitems;
			ecItem = ans.playerlist[i].ecitems;
			epetItem = ans.playerlist[i].pets;
			
			if(rItems!=null)
			{
				for(int j=0; j<rItems.Count; ++j)
				{
					_BaseItem bItem = new _BaseItem();				
					CommonHelper.SetBaseItemInfo(rItems[j], ref bItem);
					
					runeItems.Add(bItem);
				}
			}
			
			if(eitem!=null)
			{
				for(int j=0; j<eitem.Count; ++j)
				{
					Int16 slot = (Int16)eitem[j].slot;
					if(slot == (int)EnumDefine.ChEquipT.COMMON01)
					{
						SDebug.Log("Error");	
						continue;
					}
					_BaseItem bItem = new _BaseItem();
					if(slot >= (int)EnumDefine.ChEquipT.NORMAL & slot < (int)EnumDefine.ChEquipT.SUBPARTS)
						equipItems.Add(bItem);
					else
						subPartsItems.Add(bItem);
					
					CommonHelper.SetBaseItemInfo(eitem[j], ref bItem, runeItems, equipItems, equipCItems);
				}
			}
			
			if(ecItem!=null)
			{
				for(int j=0; j<ecItem.Count; ++j)
				{
					if(ecItem[j].slot == (int)EnumDefine.ChEquipT.COMMON01)
					{
						SDebug.Log("Error");	
						continue;
					}
					_BaseItem ecostumeItem = new _BaseItem();
					CommonHelper.SetCostumeItemInfo(ecItem[j], ref ecostumeItem, equipItems, equipCItems);
					equipCItems.Add(ecostumeItem);
				}
			}
			
			if(epetItem!=null)
			{
				for(int j=0; j<epetItem.Count; ++j)
				{
					_BaseItem epetinfo = new _BaseItem();							
					CommonHelper.SetPetItemInfo(epetItem[j], ref epetinfo);					
					equipPetItems.Add(epetinfo);
				}
			}
			
			skillItems.Clear();
			
			if(ans.playerlist[i].skills != null)
			{
				for( int j = 0; j < ans.playerlist[i].skills.Count; ++j )
				{
					PlayerDataManager.SkillInfo skillInfo = new PlayerDataManager.SkillInfo();
					skillInfo.m_Id = ans.playerlist[i].skills[j].scd;
					skillInfo.m_Lv = ans.playerlist[i].skills[j].lvl;
					
					skillItems.Add(skillInfo);
				}
			}
			
			GameObject gameScene = GameObject.Find("_GameScene");
			GameObject townScene = GameObject.Find("_TownScene");
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			GameObject infinityScene = GameObject.Find("_InfinityTowerScene");
			
			bool invokeUI = false;
			
			FriendUnitInfo info = new FriendUnitInfo();
			info.JobT = jobT;
			info.iLv = level;
			info.m_HairIndex = hair;
			info.m_FaceIndex = face;
			info.m_RuneItemInfo = runeItems;
			info.eitem = equipItems;
			info.ecostumeitem = equipCItems;
			info.epetitem = equipPetItems;
			info.m_SubPartsInfo = subPartsItems;
			info.skillInfo = skillItems;
			info.guildName = guildName;
			info.iguildmMark1 = guildMark;
			info.iguildmMark2 = guildMark2;
			info.Name = name;
			info.m_GuildSkillInfo = guildSkills;
			
			if(lobbyScene != null)
			{
				invokeUI = true;
				lobbyScene.GetComponent<LobbyScene>().PushMiniFriendInfoBtn(info);
			}
			
			if(townScene != null)
			{
				invokeUI = true;
				townScene.GetComponent<TownScene>().PushMiniFriendInfoBtn(info);
			}
			
			if(gameScene != null)
			{
				invokeUI = true;
				gameScene.GetComponent<GameScene>().PushMiniFriendInfoBtn(info);
			}
			
			if(infinityScene != null)
			{
				invokeUI = true;
				infinityScene.GetComponent<InfinityTowerScene>().PushMiniFriendInfoBtn(info);
			}
			
			if(!invokeUI)
			{
				UIHelper.PopupUI_SmallOk(983);
			}
		}
		
		return 1;
	}
	
	public int WaitFor_Review(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ReviewAns ans = LitJson.JsonMapper.ToObject<NetMessages.ReviewAns>(json);
		
		// 리뷰 보상 Ruby 증가
		int nRubyamt = ans.rubyamt;
		// rubyamt replaces the stored ruby total. It is not added to the current value.
		PlayerDataManager.SetRuby(nRubyamt);
		
		return 1;
	}
	
	/// <summary>
	/// The wait window is closed only when CommonHelper.GetShowWaitWnd is set. Otherwise this reply
	/// leaves it as it is.
	/// </summary>
	public int WaitFor_EventDay(string json)
	{
		if(CommonHelper.GetShowWaitWnd)
			UIHelper.ShowWaitWnd(false);
		
		NetMessages.EventDayAns ans = LitJson.JsonMapper.ToObject<NetMessages.EventDayAns>(json);		
		
		PlayerDataManager.SetPlayKey(ans.torch);
		PlayerDataManager.SetRemainPlayKeySec(ans.torchtm);
		PlayerDataManager.SetHorn(ans.horn);
		PlayerDataManager.SetRemainHornSec(ans.horntm);
		PlayerDataManager.SetAdventTicket(ans.rt);
		PlayerDataManager.SetInfinityTowerTicket(ans.it);		
		PlayerDataManager.SetGVGStep((EnumDefine.GVGStep)ans.gs);
		PlayerDataManager.SetGVGStepRemainTime(ans.gt);		
		// ChengeDaily runs before SetDay stores the new day, so it runs while the previously
		// stored day is still in place.
		CommonHelper.ChengeDaily(ans.day);
		PlayerDataManager.SetDay(ans.day);
		PlayerDataManager.SetOpenGuildPvpEvent( ans.gpf == 1 ? true : false );
		
		// Siege state and remaining time come from the reply only when m_UseGvGSiege is set.
		// Otherwise they are forced to None and 0.
		if( GeneralDefine.m_UseGvGSiege )
		{
			GvGSiegeManager.SetState((EnumDefine.GVGSiegeState)ans.ss);
			GvGSiegeManager.SetStateRemainTime(ans.sl);
		}
		else
		{
			GvGSiegeManager.SetState(EnumDefine.GVGSiegeState.None);
			GvGSiegeManager.SetStateRemainTime(0);	
		}
		
		// All four event lists are reset before any is refilled. A list that is null or empty in
		// the reply therefore leaves that category empty, not stale.
		PlayerDataManager.ResetAdventEventList();
		PlayerDataManager.ResetTimeEventList();
		PlayerDataManager.ResetDailyEventList();
		PlayerDataManager.ResetSeasonEventList();
		
		if( ans.timeevt != null && ans.timeevt.Count > 0 )
		{
			for(int i = 0; i < ans.timeevt.Count; i++)
			{
				PlayerDataManager.AddTimeEvent((EnumDefine.TimeEventT)ans.timeevt[i].id, ans.timeevt[i].sec, ans.timeevt[i].desc);
			}
		}
		
		if( ans.adventevt != null && ans.adventevt.Count > 0 )
		{
			for(int i = 0; i < ans.adventevt.Count; i++)
			{
				PlayerDataManager.AddAdventEvent(ans.adventevt[i].id);
			}
		}
		
		if( ans.dailyevt != null && ans.dailyevt.Count > 0 )
		{
			for(int i = 0; i < ans.dailyevt.Count; i++)
			{
				PlayerDataManager.AddDailyEvent(ans.dailyevt[i].id, ans.dailyevt[i].sec);
			}
		}
		
		if( ans.seasonevt != null && ans.seasonevt.Count > 0 )
		{
			for(int i = 0; i < ans.seasonevt.Count; i++)
			{
				PlayerDataManager.AddSeasonEvent((EnumDefine.SeasonEventT)ans.seasonevt[i].id, ans.seasonevt[i].sec, ans.seasonevt[i].nm);
			}
		}
		
		// Buff potions are reset, then each of the three is re-added only when its remaining
		// seconds are above 0. For example, exptm 0 with atttm 120 leaves just the ATT buff.
		PlayerDataManager.ResetBuffPotionList();
		
		if(ans.exptm > 0)
			PlayerDataManager.AddBuffPotion(EnumDefine.BuffPotionT.Min, ans.exptm);
		
		if(ans.atttm > 0)
			PlayerDataManager.AddBuffPotion(EnumDefine.BuffPotionT.ATT, ans.atttm);
		
		if(ans.deftm > 0)
			PlayerDataManager.AddBuffPotion(EnumDefine.BuffPotionT.DEF, ans.deftm);
		
		if(Application.loadedLevelName == "03_LobbyScene")
		{
			GameObject lobbyScene = GameObject.Find("_LobbyScene");
			if(lobbyScene != null)
				lobbyScene.SendMessage("CheckTimeEventBuff");
		}
		
		// dc 1 forces a disconnect. Both TCP links are closed and the only way out of the popup
		// quits the application.
		if(ans.dc == 1)
		{
			PlayerDataManager.SetRecvLoginPacket(false);
			
			TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);
			
			TcpChatNetworks.Instance.Disconnect();
			
			NetworkCheckManager.SetReserveQuit();
			
			UIHelper.PopupUI_SmallOk(5196, UIHelper.ApplicationQuit);
			// The common small-OK popup gets depth 500 and is marked as the application-end popup
			// after PopupUI_SmallOk has shown it.
			GameObject obj = UIManager.GetCommonUI(UIManager.CommonUI.PopUpSmallOk) as GameObject;        
			obj.SendMessage("SetPanelDepth", 500);
			obj.SendMessage("SetApplicationEndPopup");
		}
		
		return 1;
	}
	
	/// <summary>
	/// The result UI gets GetCurChallengeID before ResetInfo and Init replace it with nextchcd, so
	/// the popup shows the challenge just finished. The reset and new mail mark happen even when
	/// the lobby is missing.
	/// </summary>
	public int WaitFor_ChallengeComplete( string json )
	{
		NetMessages.ChallengeCompleteAns ans = LitJson.JsonMapper.ToObject<NetMessages.ChallengeCompleteAns>(json);
		
		GameObject lobby = GameObject.Find("_LobbyScene");
		if(lobby != null)
		{
			LobbyScene lobbyScene = lobby.GetComponent<LobbyScene>();
			if(lobbyScene != null)
			{
				GameObject resultUI = lobbyScene.GetChallengeModeResultUI();
				resultUI.SetActive(true);
				resultUI.SendMessage("SetInfo", ChallengeModeManager.GetCurChallengeID());
			}
		}
		else
		{
			SDebug.Log("Error Not Found _LobbyScene");
		}
		
		ChallengeModeManager.ResetInfo();
		ChallengeModeManager.Init(ans.nextchcd, 0);
		
		MailBoxUI.SetForceNewMark();
		return 1;
	}
	
	public int WaitFor_FreeGatcha( string json )
	{
		return 1;
	}
	
	public int WaitFor_WaitRoomList( string json )
	{
		// Nothing happens if PF_Popup_PartyList is not found. Otherwise every room is converted
		// and the whole list is sent in one RecvPartyList message.
		NetMessages.WaitRoomListAns ans = LitJson.JsonMapper.ToObject<NetMessages.WaitRoomListAns>(json);
		
		GameObject noticePartyListUI = GameObject.Find("PF_Popup_PartyList");
		if(noticePartyListUI != null)
		{
			List<NetMessages.tRoomData> roomData = ans.rooms;
			List<PartyInfo> partyInfos = new List<PartyInfo>();
			int nDiffi = -1;
			
			for(int i=0; i < roomData.Count; ++i)
			{
				PartyInfo info = new PartyInfo();
				info.m_ID = roomData[i].i;
				info.m_PartyType = (EnumDefine.GameModeT)roomData[i].t;
				info.m_StageID = roomData[i].s;
				info.m_PartyName = roomData[i].n;
				info.m_Password = roomData[i].p;
				// The host name arrives Base64 encoded and is decoded as UTF-8. Invalid Base64
				// throws FormatException.
				info.m_Host = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( roomData[i].h ));
				
				// The difficulty source depends on the party mode. For any mode not listed, nDiffi
				// keeps the previous room's value, or -1 for the first room.
				if(info.m_PartyType == EnumDefine.GameModeT.Min)
				{
					// Each lookup must return a row for the room's stage id, because the
					// difficulty field is read without a null check.
					StageData stageData = FileManager.findStageDataFromId(info.m_StageID, true);
					nDiffi = (int)stageData.StageDifT;
				}
				else if(info.m_PartyType == EnumDefine.GameModeT.RAID)
				{
					RaidData raidData = FileManager.findRaidDataFromId(info.m_StageID);
					nDiffi = raidData.Diff;
				}
				else if(info.m_PartyType == EnumDefine.GameModeT.ADVENT)
				{
					AdventData adventData = FileManager.findAdventDataFromId(info.m_StageID);
					nDiffi = adventData.Diff;
				}
				else if(info.m_PartyType == EnumDefine.GameModeT.DAILY)
				{
					DailyDungeonData dailyData = FileManager.findDailyDungeonDataFromId(info.m_StageID);
					nDiffi = dailyData.Diff;
				}
				
				info.m_PartyDifT = nDiffi;				
				
				partyInfos.Add(info);
			}
			
			noticePartyListUI.SendMessage("RecvPartyList", partyInfos);
		}
		
		return 1;
	}
	
	public int WaitFor_RubyHistory(string json)
	{
		NetMessages.RubyHistoryAns ans = LitJson.JsonMapper.ToObject<NetMessages.RubyHistoryAns>(json);
		
		GameObject optionObject = GameObject.Find("PF_OptionUI");
		if(optionObject != null)
		{
			OptionUI optionUI = optionObject.GetComponent<OptionUI>();
			// Passes both ruby amounts to the option UI only when PF_OptionUI is found. Nothing is
			// stored in PlayerDataManager.
			optionUI.Recv_MyRubyHistoryOn(ans.cashrubyamt, ans.rubyamt);
		}
		
		return 1;
	}
	
	public int WaitFor_TutorialStep(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.TutorialStepAns ans = LitJson.JsonMapper.ToObject<NetMessages.TutorialStepAns>(json);
		
		// Stores the step from the reply. WaitFor_Login also sets the tutorial state at login
		// through InitTutorialId.
		ExTutorialManager.SetTutorialId(ans.step);
		
		return 1;
	}
	
	public int WaitFor_KakaoFriendList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.KakaoFriendListAns ans = LitJson.JsonMapper.ToObject<NetMessages.KakaoFriendListAns>(json);
				
		var kakaoInfo = PlayerDataManager.GetPlatformFriendInfoList();
		
		// Entries are nulled before Clear, so objects held elsewhere from this list are not
		// re-read as current data.
		for(int j=0; j < kakaoInfo.Count; j++)
		{
			kakaoInfo[j] = null;
		}
		kakaoInfo.Clear();
		
		for(int i = 0; i < ans.lists.Count; i++)
		{
			PlayerDataManager.PlatformFriendInfo paltformFriendInfo = new PlayerDataManager.PlatformFriendInfo();
			paltformFriendInfo.m_PlatformID	= ans.lists[i].kid;
			// Platform friends are always stored with state 1, and m_ShowProfile is set to true
			// below. Only message blocking is read from the reply, and an mf other than 0 or 1
			// leaves it unset.
			paltformFriendInfo.m_FriendState = 1;
			paltformFriendInfo.m_Id = ans.lists[i].id;
			paltformFriendInfo.m_JobT = (EnumDefine.JobT)ans.lists[i].jcd;
			paltformFriendInfo.m_Name = ans.lists[i].nm;
			paltformFriendInfo.m_Level = ans.lists[i].lvl;
			paltformFriendInfo.m_PvpLevel = ans.lists[i].plvl;
			paltformFriendInfo.m_LastConnectSec = ans.lists[i].tm;
			paltformFriendInfo.m_OnOff = ans.lists[i].of;
			paltformFriendInfo.m_FriendShipCoolTime = ans.lists[i].etm;
			paltformFriendInfo.m_FriendSpawnCooltime = ans.lists[i].ct;
			paltformFriendInfo.m_ProfilePath = ans.lists[i].pp;
			paltformFriendInfo.m_strGuildName = ans.lists[i].gnm;
			paltformFriendInfo.m_EmblemLayer1 = ans.lists[i].m1;
			paltformFriendInfo.m_EmblemLayer2 = ans.lists[i].m2;
			paltformFriendInfo.m_KakaoName = string.Empty;
			
			if(GeneralDefine.m_UseKakao)
			{
				// When the active platform has a matching app friend, its profile image and
				// nickname replace the server's profile path. Otherwise the server value stays and
				// m_KakaoName stays empty.
				KakaoManager.Friend kakaoFriend = KakaoManager.Instance.appFriends.Find( (KakaoManager.Friend x) => x.userid == paltformFriendInfo.m_PlatformID );
				if(kakaoFriend != null)
				{
					paltformFriendInfo.m_ProfilePath = kakaoFriend.profileImageUrl;
					// 해당 계정상 닉네임
					paltformFriendInfo.m_KakaoName = kakaoFriend.nickname;
				}
			}
			else if(GeneralDefine.m_UseFaceBook)
			{
				FacebookManager.Friend fbFriend = FacebookManager.appFriends.Find( (FacebookManager.Friend x) => x.userid == paltformFriendInfo.m_PlatformID );
				if(fbFriend != null)
				{
					paltformFriendInfo.m_ProfilePath = fbFriend.profileImageUrl;
					paltformFriendInfo.m_KakaoName = fbFriend.nickname;
				}
			}
			
			paltformFriendInfo.m_ShowProfile = true;
			if(ans.lists[i].mf == 0)
			{
				paltformFriendInfo.m_MessageBlocked = true;
			}
			else if(ans.lists[i].mf == 1)
			{
				paltformFriendInfo.m_MessageBlocked = false;
			}
			
			kakaoInfo.Add(paltformFriendInfo);
			
			// A friend that now appears in the platform list is removed from the game friend list,
			// so the same account is not shown twice. Only the first match is removed.
			var friendInfo = PlayerDataManager.GetGameFriendInfoList();
			for(int j = 0; j < friendInfo.Count; j++)
			{
				if(paltformFriendInfo.m_Id == friendInfo[j].m_Id)
				{
					friendInfo.Remove(friendInfo[j]);
					break;
				}
			}
			
		}
		
		// Facebook in the lobby only refreshes the friend UI. Every other case moves on to guild
		// info for a guild member, or to the game friend list otherwise.
		if(GeneralDefine.m_UseFaceBook)
		{
			if(Application.loadedLevelName == "03_LobbyScene")
			{
				SDebug.Log("FB : Recv Platform List");
				GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
				if(friendUI != null)
				{
					FriendUI friend_UI = friendUI.GetComponent<FriendUI>();
					friend_UI.RefeshListInfo();
				}
				else
				{
					SDebug.Log("Error : Not Found " + GeneralDefine.m_FriendUI_PrefabName);
				}
			}
			else
			{
				if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
				{
					HttpSendHelper.Instance.SendMsg_GuildInfo();
				}
				else				
				{
					HttpSendHelper.Instance.SendMsg_FriendList();
				}
			}
		}
		else
		{
			if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
			{
				HttpSendHelper.Instance.SendMsg_GuildInfo();
			}
			else				
			{
				HttpSendHelper.Instance.SendMsg_FriendList();
			}
		}
		return 1;
	}
	
	/// <summary>
	/// Sorts the reply by friend state. FRIEND and DEAPART go to the friend list and READYACCEPT to
	/// the pending list. RECOMMEND entries and any other state are dropped. Both lists are emptied
	/// first, so the reply replaces them.
	/// </summary>
	public int WaitFor_FriendList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.FriendListAns ans = LitJson.JsonMapper.ToObject<NetMessages.FriendListAns>(json);
		
		List<PlayerDataManager.GameFriendInfo> gameFriends = PlayerDataManager.GetGameFriendInfoList();
		for(int i=0; i < gameFriends.Count; i++)
		{
			gameFriends[i] = null;
		}
		gameFriends.Clear();
		
		List<PlayerDataManager.GameFriendInfo> gameReadyAccept = PlayerDataManager.GetGameReadyAcceptInfoList();
		for(int i=0; i < gameReadyAccept.Count; i++)
		{
			gameReadyAccept[i] = null;
		}
		gameReadyAccept.Clear();
		
		
		for(int i = 0; i < ans.lists.Count; i++)
		{
			if(ans.lists[i].fs == (int)EnumDefine.FriendStateT.FRIEND	||
				ans.lists[i].fs == (int)EnumDefine.FriendStateT.DEAPART)
			{
				PlayerDataManager.GameFriendInfo friendInfo = new PlayerDataManager.GameFriendInfo();
				friendInfo.m_FriendState = ans.lists[i].fs;
				friendInfo.m_Id = ans.lists[i].id;
				friendInfo.m_JobT = (EnumDefine.JobT)ans.lists[i].jcd;
				friendInfo.m_Name = ans.lists[i].nm;
				friendInfo.m_Level = ans.lists[i].lvl;
				friendInfo.m_PvpLevel = ans.lists[i].plvl;
				friendInfo.m_LastConnectSec = ans.lists[i].tm;
				friendInfo.m_OnOff = ans.lists[i].of;
				friendInfo.m_FriendShipCoolTime = ans.lists[i].etm;
				friendInfo.m_FriendSpawnCooltime = ans.lists[i].ct;
				friendInfo.m_ProfilePath = ans.lists[i].pp;
				friendInfo.m_strGuildName = ans.lists[i].gnm;
				friendInfo.m_EmblemLayer1 = ans.lists[i].m1;
				friendInfo.m_EmblemLayer2 = ans.lists[i].m2;
				
				if(ans.lists[i].pf == 0)
				{
					friendInfo.m_ShowProfile = false;
				}
				else if(ans.lists[i].pf == 1)
				{
					friendInfo.m_ShowProfile = true;
				}
				
				if(ans.lists[i].mf == 0)
				{
					friendInfo.m_MessageBlocked = true;
				}
				else if(ans.lists[i].mf == 1)
				{
					friendInfo.m_MessageBlocked = false;
				}
				
				gameFriends.Add(friendInfo);
			}
			else if(ans.lists[i].fs == (int)EnumDefine.FriendStateT.RECOMMEND)
			{
				// 추천 리스트
			}
			else if(ans.lists[i].fs == (int)EnumDefine.FriendStateT.READYACCEPT)
			{
				PlayerDataManager.GameFriendInfo friendInfo = new PlayerDataManager.GameFriendInfo();
				friendInfo.m_FriendState = ans.lists[i].fs;
				friendInfo.m_Id = ans.lists[i].id;
				friendInfo.m_JobT = (EnumDefine.JobT)ans.lists[i].jcd;
				friendInfo.m_Name = ans.lists[i].nm;
				friendInfo.m_Level = ans.lists[i].lvl;
				friendInfo.m_PvpLevel = ans.lists[i].plvl;
				friendInfo.m_LastConnectSec = ans.lists[i].tm;
				friendInfo.m_OnOff = ans.lists[i].of;
				friendInfo.m_FriendShipCoolTime = ans.lists[i].etm;
				friendInfo.m_FriendSpawnCooltime = ans.lists[i].ct;
				friendInfo.m_ProfilePath = ans.lists[i].pp;
				friendInfo.m_strGuildName = ans.lists[i].gnm;
				friendInfo.m_EmblemLayer1 = ans.lists[i].m1;
				friendInfo.m_EmblemLayer2 = ans.lists[i].m2;
				
				if(ans.lists[i].pf == 0)
				{
					friendInfo.m_ShowProfile = false;
				}
				else if(ans.lists[i].pf == 1)
				{
					friendInfo.m_ShowProfile = true;
				}
				
				if(ans.lists[i].mf == 0)
				{
					friendInfo.m_MessageBlocked = true;
				}
				else if(ans.lists[i].mf == 1)
				{
					friendInfo.m_MessageBlocked = false;
				}
				
				gameReadyAccept.Add(friendInfo);
			}
		}
		
		// Updates the connecting label in the title or character-select scene and flags a chat
		// login. It starts the chat connection only when it is disconnected, so a repeated reply
		// does not open a second connection.
		if(Application.loadedLevelName == "02_TitleScene")
		{
			GameObject titleSceneObj = GameObject.Find("TitleSceneMain");
			titleSceneObj.SendMessage("UpdateLabel_ChatServerConnecting");
		}
		else if(Application.loadedLevelName == "09_CharacterSelectScene")
		{
			GameObject titleSceneObj = GameObject.Find("_CharacterSelectScene");
			titleSceneObj.SendMessage("UpdateLabel_ChatServerConnecting");
		}
		TcpChatNetworkHandler.SetChatConnectingLogin(true);
		
		if((int)TcpChatNetworks.Instance.GetConnectState() == (int)TcpNetworks.ConnectionState.Disconnected)
			TcpChatNetworks.Instance.InitConnect(1);
		
		return 1;
	}
	
	public int WaitFor_RecommendFriends(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.RecommendFriendsAns ans = LitJson.JsonMapper.ToObject<NetMessages.RecommendFriendsAns>(json);
		
		List<PlayerDataManager.GameMakeFriendInfo> gameFriends = PlayerDataManager.GetGameMakeFriendtInfoList();
		
		// The recommend list is a reused pool that only grows. Every entry's m_Id is reset to -1
		// first, so entries past this reply stay marked unused. For example, a pool of 5 with 3
		// results leaves the last two at -1.
		int friendCount = gameFriends.Count;
		if(friendCount < ans.lists.Count)
		{
			for(int i=0; i < ans.lists.Count-friendCount; ++i)
			{
				PlayerDataManager.GameMakeFriendInfo newInfo = new PlayerDataManager.GameMakeFriendInfo();
				gameFriends.Add(newInfo);
			}
		}
		
		for(int i=0; i < gameFriends.Count; ++i)
		{
			gameFriends[i].m_Id = -1;
		}
		
		// Results are written by index, so pool entry i always holds result i. The friend UI then
		// rebuilds from the pool when it is found.
		for(int i=0; i < ans.lists.Count; ++i)
		{
			gameFriends[i].m_Id = ans.lists[i].id;
			gameFriends[i].m_JobT = (EnumDefine.JobT)ans.lists[i].jcd;
			gameFriends[i].m_Level = ans.lists[i].lvl;
			gameFriends[i].m_PvpLevel = ans.lists[i].plvl;
			gameFriends[i].m_OnOff = ans.lists[i].of;
			gameFriends[i].m_LastConnectSec = ans.lists[i].tm;
			gameFriends[i].m_Name = ans.lists[i].nm;
			gameFriends[i].m_ProfilePath = ans.lists[i].pp;
			gameFriends[i].m_strGuildName = ans.lists[i].gnm;
			gameFriends[i].m_EmblemLayer1 = ans.lists[i].m1;
			gameFriends[i].m_EmblemLayer2 = ans.lists[i].m2;
			
			if(ans.lists[i].pf == 0)
			{
				gameFriends[i].m_ShowProfile = false;
			}
			else if(ans.lists[i].pf == 1)
			{
				gameFriends[i].m_ShowProfile = true;
			}
			
			if(ans.lists[i].mf == 0)
			{
				gameFriends[i].m_MessageBlocked = true;
			}
			else if(ans.lists[i].mf == 1)
			{
				gameFriends[i].m_MessageBlocked = false;
			}
		}
		
		GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
		if(friendUI != null)
		{
			FriendUI firend_UI = friendUI.GetComponent<FriendUI>();
			firend_UI.RecvGameMakeFriend();
		}
		else
		{
			SDebug.Log("Error : Not Found " + GeneralDefine.m_FriendUI_PrefabName);
		}
		return 1;
	}
	
	/// <summary>
	/// Result 1 notifies any first-meeting popup, removes the invitee from the recommend view and
	/// sends a TCP invite call with the active hero's levels. Guild name and emblems stay empty and
	/// 0 unless the player is in a guild. Results 2, 3 and 4 show popups, and any other result does
	/// nothing.
	/// </summary>
	public int WaitFor_InviteFriend(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.InviteFriendAns ans = LitJson.JsonMapper.ToObject<NetMessages.InviteFriendAns>(json);
		
		if(ans.result == 1)
		{
			GameObject firstMeetingUI = GameObject.Find("PF_Popup_FirstMeeting");
			if(firstMeetingUI != null)
			{
				firstMeetingUI.SendMessage("Recvbutton", ans.invitedid);
			}
			
			GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
			if(friendUI != null)
			{
				FriendUI firend_UI = friendUI.GetComponent<FriendUI>();
				firend_UI.RecvDeleteGameMakeFriendUnit(ans.invitedid);
			}
			else
			{
				SDebug.Log("Error : Not Found " + GeneralDefine.m_FriendUI_PrefabName);
			}
			
			EnumDefine.JobT JT = PlayerDataManager.GetActiveJobT();
			// GetHeroInfo for the active job must return a record, because its levels are read
			// without a null check.
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(JT);
			
			string GuildName = string.Empty;
			int nGuildemblemLayer1 = 0;
			int nGuildemblemLayer2 = 0;
			
			if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
			{
				GuildName = GuildManager.GetGuildName();
				nGuildemblemLayer1 = GuildManager.GetGuildEmblemLayer1();
				nGuildemblemLayer2 = GuildManager.GetGuildEmblemLayer2();
			}
			
			TcpSendHelper.Instance.sendMsg_FriendInviteCallReq(ans.invitednm, PlayerDataManager.GetAccountID(), JT, heroInfo.m_Lv, heroInfo.m_PvpLv, PlayerDataManager.GetNickName(), GuildName, nGuildemblemLayer1, nGuildemblemLayer2);
		}
		else if(ans.result == 2)
		{
			UIHelper.PopupUI_SmallOk(318);
		}
		else if(ans.result == 3)
		{
			UIHelper.PopupUI_SmallOk(319);
		}
		else if( ans.result == 4 )
		{
			UIHelper.PopupUI_SmallOk(5227);	
		}
		
		return 1;
	}
	
	public int WaitFor_AcceptFriend(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.AcceptFriendAns ans = LitJson.JsonMapper.ToObject<NetMessages.AcceptFriendAns>(json);
		
		if(ans.result == 1)
		{
			EnumDefine.JobT JT = PlayerDataManager.GetActiveJobT();
			PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(JT);
		
			List<PlayerDataManager.GameFriendInfo> gameReadyAccept = PlayerDataManager.GetGameReadyAcceptInfoList();
			List<PlayerDataManager.GameFriendInfo> gameFriends = PlayerDataManager.GetGameFriendInfoList();
			
			// If the accepted id is already in the friend list, its state is set to 1 in place.
			// Otherwise the pending entry is appended, which avoids a duplicate.
			bool isNewFriend = true;			
			for(int i=0; i < gameFriends.Count; ++i)
			{
				if(gameFriends[i].m_Id == ans.acceptid)
				{
					gameFriends[i].m_FriendState = 1;
					isNewFriend = false;
					break;
				}
			}
			
			for(int i=0; i < gameReadyAccept.Count; ++i)
			{
				if(gameReadyAccept[i].m_Id == ans.acceptid)
				{
					// The cooldown is written to the pending entry before it may be appended, so a
					// new friend carries expiretm. The TCP accept call is sent with expiretm2
					// instead.
					gameReadyAccept[i].m_FriendShipCoolTime = ans.expiretm;
					
					if(isNewFriend)
						gameFriends.Add(gameReadyAccept[i]);
					
					string GuildName = string.Empty;
					int nGuildemblemLayer1 = 0, nGuildemblemLayer2 = 0;
					
					if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
					{
						GuildName = GuildManager.GetGuildName();
						nGuildemblemLayer1 = GuildManager.GetGuildEmblemLayer1();
						nGuildemblemLayer2 = GuildManager.GetGuildEmblemLayer2();
					}
					TcpSendHelper.Instance.sendMsg_FriendAcceptCallReq(gameReadyAccept[i].m_Name, PlayerDataManager.GetAccountID(), PlayerDataManager.GetActiveJobT(), heroInfo.m_Lv, heroInfo.m_PvpLv, PlayerDataManager.GetNickName(), GuildName, nGuildemblemLayer1, nGuildemblemLayer2, ans.expiretm2);//callPopUp
					break;
				}
			}
			
			// The recommend view drops acceptid even when no pending entry matched.
			GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
			if(friendUI != null)
			{
				FriendUI firend_UI = friendUI.GetComponent<FriendUI>();
				firend_UI.RecvDeleteGameRecommendUnit(ans.acceptid);
			}
			else
			{
				SDebug.Log("Error : Not Found " + GeneralDefine.m_FriendUI_PrefabName);
			}
		}
		else if(ans.result == 2)
		{
			UIHelper.PopupUI_SmallOk(318);
		}
		else if(ans.result == 3)
		{
			UIHelper.PopupUI_SmallOk(320);
		}
		return 1;
	}
	
	public int WaitFor_RejectFriend(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.RejectFriendAns ans = LitJson.JsonMapper.ToObject<NetMessages.RejectFriendAns>(json);
		
		GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
		if(friendUI != null)
		{
			FriendUI firend_UI = friendUI.GetComponent<FriendUI>();
			// Only the friend UI changes. The lists kept in PlayerDataManager are not edited by
			// this reply.
			firend_UI.RecvDeleteGameRecommendUnit(ans.rejectid);
		}
		else
		{
			SDebug.Log("Error : Not Found " + GeneralDefine.m_FriendUI_PrefabName);
		}
		return 1;
	}
	
	public int WaitFor_DeleteFriend(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.DeleteFriendAns ans = LitJson.JsonMapper.ToObject<NetMessages.DeleteFriendAns>(json);
		// The daily delete counter goes up by one locally for each reply, without a count from the
		// server.
		PlayerDataManager.SetDailyDeleteFriendCount(PlayerDataManager.GetDailyDeleteFriendCount() + 1);
		GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
		if(friendUI != null)
		{
			FriendUI friend_UI = friendUI.GetComponent<FriendUI>();				
			friend_UI.RecvDeleteGameFriendListUnit(ans.deleteid);
		}
		else
		{
			SDebug.Log("Error : Not Found " + GeneralDefine.m_FriendUI_PrefabName);
		}
		return 1;
	}
	
	public int WaitFor_FindFriend(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.FindFriendAns ans = LitJson.JsonMapper.ToObject<NetMessages.FindFriendAns>(json);
		
		List<PlayerDataManager.GameMakeFriendInfo> gameFriends = PlayerDataManager.GetGameMakeFriendtInfoList();
		
		// Same reusable pool as the recommend reply. Entries beyond ans.lists keep m_Id -1.
		int friendCount = gameFriends.Count;
		if(friendCount < ans.lists.Count)
		{
			for(int i=0; i < ans.lists.Count-friendCount; ++i)
			{
				PlayerDataManager.GameMakeFriendInfo newInfo = new PlayerDataManager.GameMakeFriendInfo();
				gameFriends.Add(newInfo);
			}
		}
		
		for(int i = 0; i < gameFriends.Count; ++i)
		{
			gameFriends[i].m_Id = -1;
		}
		
		for(int i = 0; i < ans.lists.Count; ++i)
		{
			gameFriends[i].m_Id = ans.lists[i].id;
			gameFriends[i].m_JobT = (EnumDefine.JobT)ans.lists[i].jcd;
			gameFriends[i].m_Level = ans.lists[i].lvl;
			gameFriends[i].m_PvpLevel = ans.lists[i].plvl;
			gameFriends[i].m_OnOff = ans.lists[i].of;
			gameFriends[i].m_LastConnectSec = ans.lists[i].tm;
			gameFriends[i].m_Name = ans.lists[i].nm;
			gameFriends[i].m_ProfilePath = ans.lists[i].pp;
			gameFriends[i].m_strGuildName = ans.lists[i].gnm;
			gameFriends[i].m_EmblemLayer1 = ans.lists[i].m1;
			gameFriends[i].m_EmblemLayer2 = ans.lists[i].m2;
			if(ans.lists[i].pf == 0)
			{
				gameFriends[i].m_ShowProfile = false;
			}
			else if(ans.lists[i].pf == 1)
			{
				gameFriends[i].m_ShowProfile = true;
			}
			
			if(ans.lists[i].mf == 0)
			{
				gameFriends[i].m_MessageBlocked = true;
			}
			else if(ans.lists[i].mf == 1)
			{
				gameFriends[i].m_MessageBlocked = false;
			}
			
			SDebug.Log("findfriend : id" + ans.lists[i].id + " nm:" + ans.lists[i].nm);
		}
		
		// Search results go to the group chat's find view when 05_Chat_Group is found, and to the
		// friend UI otherwise.
		GameObject chatGroupUI = GameObject.Find("05_Chat_Group");
		
		if(chatGroupUI != null)
		{
			ChatGroupUI group = chatGroupUI.GetComponent<ChatGroupUI>();
			group.m_GroupChatUI.SendMessage("RefleshFindUser");
		}
		else{
			GameObject friendUI = GameObject.Find(GeneralDefine.m_FriendUI_PrefabName);
			if(friendUI != null)
			{
				FriendUI firend_UI = friendUI.GetComponent<FriendUI>();
				firend_UI.RecvGameMakeFriend();
			}
		}
		return 1;
	}
	
	public int WaitFor_GiveFriendPt(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.GiveFriendPtAns ans = LitJson.JsonMapper.ToObject<NetMessages.GiveFriendPtAns>(json);
		
		CommonHelper.YDADBRIX_FTE("friendshippoint");		
		CommonHelper.YDADBRIX_RET("friendshippoint");
		PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.SOCIALPOINT, 1, 0);
		
		bool isFind = false;
		
		// The cooldown is updated on the first match in each list, so an id present in both the
		// game and platform lists is updated in both. The miss is logged only when neither list
		// has it.
		List<PlayerDataManager.GameFriendInfo> gameFriends = PlayerDataManager.GetGameFriendInfoList();
		for(int i=0; i < gameFriends.Count; ++i)
		{
			if(gameFriends[i].m_Id == ans.recvid)
			{
				gameFriends[i].m_FriendShipCoolTime = ans.expiretm;
				isFind = true;
				break;
			}
		}
		
		var platformFriends = PlayerDataManager.GetPlatformFriendInfoList();
		for(int i=0; i < platformFriends.Count; ++i)
		{
			if(platformFriends[i].m_Id == ans.recvid)
			{
				platformFriends[i].m_FriendShipCoolTime = ans.expiretm;
				isFind = true;
				break;
			}
		}
		
		if(!isFind) SDebug.Log("Not Found In FriendList accid : " + ans.recvid);
		return 1;
	}
	
	public int WaitFor_GiveFriendAllPt(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.GiveFriendAllPtAns ans = LitJson.JsonMapper.ToObject<NetMessages.GiveFriendAllPtAns>(json);
		
		int expiretm = ans.expiretm;
		// The receiver id list is sorted in place before the friend UI gets it.
		ans.recvlist.Sort();
		
		GameObject lobby = GameObject.Find("_LobbyScene");
		LobbyScene lobbyScene = lobby != null ? lobby.GetComponent<LobbyScene>() : null;
		if(lobby != null && lobbyScene != null)
		{
			GameObject friendUI = lobbyScene.GetFriendUI();
			if(friendUI != null)
			{
				FriendUI friend_UI = friendUI.GetComponent<FriendUI>();
				// snsflg 0 sends the result to the game-friend list, and any other value to the
				// platform list. Nothing happens unless the lobby, its component and its friend UI
				// are all found.
				if(ans.snsflg == 0)
				{
					friend_UI.RecvGiveAllFSPtInGameList(ans.recvlist, ans.expiretm);
				}
				else
				{
					friend_UI.RecvGiveAllFSPtInPlatformList(ans.recvlist, ans.expiretm);
				}
			}
		}
		
		return 1;
	}
	
	public int WaitFor_KakaoInviteFriend(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.KakaoInviteFriendAns ans = LitJson.JsonMapper.ToObject<NetMessages.KakaoInviteFriendAns>(json);		
		
		// The play-key total and invite count are replaced with the reply's values. Every reward
		// mail is added to the mailbox before its popup is chosen.
		PlayerDataManager.SetPlayKey(ans.torchamt);
		PlayerDataManager.SetPlatformInviteNum(ans.invitecnt);
		
		for(int i=0; i < ans.lists.Count; ++i)
		{
			int iconKey = 0;
			int iconValue = 1;
			if(ans.lists[i].mt == (int)(EnumDefine.MailT.ITEM))
			{
				iconKey = ans.lists[i].rv;
				iconValue = ans.lists[i].ct;
			}
			else
			{
				iconValue = ans.lists[i].rv;
			}
			
			MailBoxUI.AddMailBoxInfo(ans.lists[i].id
										, (EnumDefine.MailCategoryT)ans.lists[i].ca
										, (EnumDefine.MailT)ans.lists[i].mt
										, (EnumDefine.MailRewardT)ans.lists[i].rt
										, (EnumDefine.JobT)ans.lists[i].jc
										, ans.lists[i].nm, iconKey, iconValue, ans.lists[i].tm);
			
			// The torch and ruby popups show the invite count and the reward amount. The item
			// popup shows the item's description, and an unknown item code is only logged.
			if(ans.lists[i].mt == (int)(EnumDefine.MailT.TORCH))
			{
				UIHelper.PopupUI_SmallOk(443, null, ans.invitecnt, ans.lists[i].rv);
			}
			else if(ans.lists[i].mt == (int)(EnumDefine.MailT.RUBY))
			{
				UIHelper.PopupUI_SmallOk(444, null, ans.invitecnt, ans.lists[i].rv);
			}
			else if(ans.lists[i].mt == (int)(EnumDefine.MailT.ITEM))
			{
				ItemData item = FileManager.findItemFromId(iconKey, false);
				if(item != null)
				{
					UIHelper.PopupUI_SmallOk(442, null, ans.invitecnt, item.Desc);
				}
				else
				{
					SDebug.Log("itemcd Error : " + iconKey);
				}
			}
		}
				
		// The promotion check runs only once the invite count reaches 30 and at least one of the
		// two promotions has not been cancelled.
		if(!PopUp_SKTUI.m_CancelSKPromotion1 || !PopUp_SKTUI.m_CancelSKPromotion2)
		{
			if(ans.invitecnt >= 30)
			{
				if(Application.loadedLevelName == "03_LobbyScene")
				{
					GameObject lobbyScene = GameObject.Find("_LobbyScene");
					if(lobbyScene != null)
						lobbyScene.SendMessage("CheckSKPromotion");
				}
			}
		}
		
		return 1;
	}
	
	public int WaitFor_LindFriendPt(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.LineFriendPtAns ans = LitJson.JsonMapper.ToObject<NetMessages.LineFriendPtAns>(json);
		
		// Stores the new point total, then shows popup 982 with the RFBLI global row's Min value.
		// The popup is skipped when that row is missing.
		PlayerDataManager.SetFSPoint(ans.fpt);
		
		GlobalRefData gData = FileManager.findGlobalRefFromId("RFBLI");
		if(gData != null)
		{
			UIHelper.PopupUI_SmallOk(982, null, (int)gData.Min);
		}
		return 1;
	}
	
	/// <summary>
	/// Applies a shop or gacha purchase in three stages: it raises step-up gacha counts for
	/// matching product types, adds or restacks received items for the item-delivering ranges, and
	/// hands the result to the shop or gacha UI chosen by CommonHelper.GetCurShopT.
	/// </summary>
	public int WaitFor_Shop(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ShopAns ans = LitJson.JsonMapper.ToObject<NetMessages.ShopAns>(json);
		
		TapjoyHelper.TrackEvent_UseRubyInShopItem(ans.shopid);
		
		EnumDefine.ShopPriceT inT = (EnumDefine.ShopPriceT)ans.intype;
		EnumDefine.ShopProductT outT = (EnumDefine.ShopProductT)ans.outtype;	
		
		// PREMIUM_WP and PREMIUM_DEF raise the Min counter, the ten-pull versions raise PARTS_10,
		// Item_Max raises COSTUME_1 and COSTUME10_PARTS10 raises COSTUME_10. Each is read and
		// written back plus one, so a count of 2 becomes 3.
		if(outT == EnumDefine.ShopProductT.PREMIUM_WP ||
			outT == EnumDefine.ShopProductT.PREMIUM_DEF)
		{
			// The tutorial gacha does not count toward step-up purchases.
			int nBuyCnt = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.Min);
			
			if(!CommonHelper.GetTutorialGacha)
			{
				PlayerDataManager.SetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.Min, nBuyCnt + 1);
			}
		}
		else if(outT == EnumDefine.ShopProductT.PREMIUM_WP10 ||
			outT == EnumDefine.ShopProductT.PREMIUM_DEF10)
		{
			int nBuyCnt = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.PARTS_10);
			
			if(!CommonHelper.GetTutorialGacha)
			{
				PlayerDataManager.SetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.PARTS_10, nBuyCnt + 1);
			}
		}
		else if(outT == EnumDefine.ShopProductT.Item_Max)
		{
			int nBuyCnt = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_1);
			
			if(!CommonHelper.GetTutorialGacha)
			{
				PlayerDataManager.SetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_1, nBuyCnt + 1);
			}
		}
		else if(outT == EnumDefine.ShopProductT.COSTUME10_PARTS10)
		{
			int nBuyCnt = PlayerDataManager.GetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_10);
			
			if(!CommonHelper.GetTutorialGacha)
			{
				PlayerDataManager.SetStepUpGachaBuyCount(EnumDefine.StepUpGachaT.COSTUME_10, nBuyCnt + 1);
			}
		}
		
		// Costume packages and COSTUME10_PARTS10 are remapped to Item_Max after the step-up count
		// is bumped. From here on they take the costume branch below and reach the UI as Item_Max.
		if(outT == EnumDefine.ShopProductT.COSTUME_PACKAGE ||
			outT == EnumDefine.ShopProductT.COSTUME10_PARTS10)
		{
			outT = EnumDefine.ShopProductT.Item_Max;
		}
		
		// The item-delivering products are three half-open ranges of ShopProductT values. && binds
		// tighter than ||, so each pair of bounds forms one range, and an outT inside any of them
		// takes this branch.
		if( (int)outT >= (int)EnumDefine.ShopProductT.STA_ADVENTURE_ENERGY_RECOVER &&
			(int)outT < (int)EnumDefine.ShopProductT.PART_CHANGE_GROWTH_TICKET_1000 ||
			(int)outT >= (int)EnumDefine.ShopProductT.WEAPON_GROWTH_ONE_TIME_SUCCESS &&
			(int)outT < (int)EnumDefine.ShopProductT.COSTUME_PACKAGE ||
			(int)outT >= (int)EnumDefine.ShopProductT.POWDER_50 &&
			(int)outT < (int)EnumDefine.ShopProductT.PET_GACHA_100 )
		{
			if(ans.outitem.Count > 0)
			{
				for(int i=0; i < ans.outitem.Count; i++)
				{
					_BaseItem baseItem = null;
					// The group comes from the item code so the lookup searches the right list. An
					// existing item only has its stack count replaced with sc, while a missing one
					// is built from the reply and added.
					EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupTbyItemID(ans.outitem[i].icd);
					
					baseItem = PlayerDataManager.GetItem(itemGroupT, ans.outitem[i].iid, false);
					if(baseItem == null)
					{
						baseItem = new _BaseItem();
						CommonHelper.SetBaseItemInfo(ans.outitem[i], ref baseItem);
						
						baseItem.SetLastInfo(true);
						PlayerDataManager.AddItem(baseItem);
					}
					else
					{
						baseItem.SetStackCount(ans.outitem[i].sc);
						baseItem.SetLastInfo(true);
					}
				}
				
				GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
				if(invenUI != null)
				{
					// Unity's SendMessage reaches only active objects. The panel is switched on
					// just long enough to rebuild its list, then restored to its old active state.
					bool bOldActive = invenUI.activeSelf;
					
					invenUI.SetActive( true );
					invenUI.SendMessage("Inventory_SetListInfo");
					invenUI.SetActive( bOldActive );
				}
			}
			else
			{
				SDebug.Log("Error outItemCount : 0, outT : " + outT);
			}
		}
		else if(outT == EnumDefine.ShopProductT.Item_Max)
		{
			if(ans.outitem.Count > 0)
			{
				for(int i=0; i < ans.outitem.Count; i++)
				{
					_BaseItem baseItem = null;
					
					// Costume results are looked up only in the Costume group, whatever their item
					// code.
					baseItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Costume, ans.outitem[i].iid, false);
					if(baseItem == null)
					{
						baseItem = new _BaseItem();
						CommonHelper.SetBaseItemInfo(ans.outitem[i], ref baseItem);
						baseItem.SetLastInfo(true);
						
						PlayerDataManager.AddItem(baseItem);
					}
					else
					{
						baseItem.SetStackCount(ans.outitem[i].sc);
						baseItem.SetLastInfo(true);
					}
				}
				
				GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
				if(invenUI != null)
				{
					bool bOldActive = invenUI.activeSelf;
					
					invenUI.SetActive( true );
					invenUI.SendMessage("Inventory_SetListInfo");
					invenUI.SetActive( bOldActive );
				}
			}
			else
			{
				SDebug.Log("Error outItemCount : 0, outT : " + outT);
			}
		}
		
		// The UI receives outT after the remapping, so costume packages reach it as Item_Max.
		EnumDefine.ShopT shopT = CommonHelper.GetCurShopT();
			
		if(shopT == EnumDefine.ShopT.Shop)
		{
			GameObject shopUI = GameObject.Find("PF_ShopUI_InLobby");
			if(shopUI == null)
				shopUI = GameObject.Find("PF_ShopUI_InGame");
			
			if(shopUI != null)
			{
				ShopUI shopppUI = shopUI.GetComponent<ShopUI>();
				shopppUI.RecvBuy(ans.shopid, inT, ans.inmoney, outT, ans.outmoney, ans.outitem);
			}
			else
			{
				SDebug.Log("Error : Not Found PF_ShopUI");
			}
		}
		else if(shopT == EnumDefine.ShopT.Gacha)
		{			
			GameObject gachaUI = GameObject.Find("PF_GachaUI");
			if(gachaUI == null)
				gachaUI = GameObject.Find("PF_GachaUI");
			
			if(gachaUI != null)
			{
				GachaUI gachhaUI = gachaUI.GetComponent<GachaUI>();
				gachhaUI.RecvBuy(ans.shopid, inT, ans.inmoney, outT, ans.outmoney, ans.outitem);
			}
			else
			{
				SDebug.Log("Error : Not Found PF_GachaUI");
			}
		}
		
		return 1;
	}
	
	public int WaitFor_ShopPackage(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ShopPackageAns ans = LitJson.JsonMapper.ToObject<NetMessages.ShopPackageAns>(json);
		
		// The purchase slot is deleted and a MONEY purchase is consumed before the result code is
		// checked. This happens for every result, including the error codes below.
		IABManager.Instance.IABSlot_DeleteBySignature(ans.signature);
		
		// The MONEY purchase is consumed by the mkid from the reply.
		// IABManager.m_bIsInventoryConsume decides between the inventory consume path and the
		// direct one.
		if(ans.intype == (int)EnumDefine.ShopPriceT.MONEY)
		{
			if(IABManager.m_bIsInventoryConsume)
			{
				IABManager.Instance.InventoryConsume(ans.mkid);
			}
			else
			{
				IABManager.Instance.Consume(ans.mkid);
			}
		}
		
		// Each listed error code stops the purchase from being applied. Any other result, success
		// included, updates currencies and package counts.
		if (ans.result == (int)ResultCode.NULL_PARAMETER)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.NOT_FOUND_DATA_IN_SHEET)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.LACK_OF_RUBY)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.CANNOT_BUY_PACKAGELIST)
		{
			UIHelper.PopupUI_SmallOk(490);
		}
		else if (ans.result == (int)ResultCode.AOS_PAY_ERROR)
		{
			UIHelper.PopupUI_SmallOk(449);
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.IOS_PAY_ERROR)
		{
			UIHelper.PopupUI_SmallOk(449);
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.NOT_FOUND_ACCOUNT)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else
		{
			// rubyamt is stored before the price switch. In the RUBY case, GetRuby therefore
			// already returns rubyamt, so remain equals rubyamt minus inMoney, and inMoney then
			// becomes the stored total.
			PlayerDataManager.SetRuby(ans.rubyamt);
			PlayerDataManager.RefreshPackageBuyCount(ans.shopno, ans.purchasecnt);
			
			// 화폐 타입에 따른 화폐 업데이트
			EnumDefine.ShopPriceT inType = (EnumDefine.ShopPriceT)ans.intype;
			int inMoney = ans.inmoney;
			
			switch(inType)
			{
				case EnumDefine.ShopPriceT.Min:
				{
					PlayerDataManager.SetGold(inMoney);					
				}break;
				case EnumDefine.ShopPriceT.RUBY:
				{					
					// remain is the amount spent, old total minus new. For example, 500 before and
					// inMoney 350 gives 150 reported to Tapjoy. It must be computed before SetRuby
					// overwrites the total.
					int remain = PlayerDataManager.GetRuby() - inMoney;
					PlayerDataManager.SetRuby(inMoney);
					// The tracking id is Shop_Package offset by the shop number. For example,
					// shopno 3 gives Shop_Package + 3.
					TapjoyHelper.TrackEvent_UseRubyInEtc((TapjoyHelper.UseRubyEtcT)((int)TapjoyHelper.UseRubyEtcT.Shop_Package + ans.shopno), remain);
				}break;
				case EnumDefine.ShopPriceT.MONEY:
				{
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("cashBuy{0}", ans.price);
					CommonHelper.YDADBRIX_BUY(GeneralDefine.m_SB.ToString());
					
					bool firstPay = false;
					// A payment counts as the first only while the accumulated payment is zero or
					// less. The accumulated total is raised only on that first payment, so later
					// payments here leave it unchanged.
					if(PlayerDataManager.GetAcumPayment() <= 0)
					{
						firstPay = true;
						
						// 최초 결제 시
						PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.FIRSTPAYMENT);
						PlayerDataManager.SetAcumPayment(PlayerDataManager.GetAcumPayment() + ans.price);
					}
					
					
					TapjoyHelper.TrackPurchase(ans.mkid, ans.price, null);
					TapjoyHelper.TrackEvent_Payment(firstPay, ans.price, ans.mkid);
					PartyTrackHelper.SendPayment(ans.mkid, ans.price);
					
					// The promotion check runs only while promotion 2 is not cancelled and the
					// lobby scene is loaded.
					if(!PopUp_SKTUI.m_CancelSKPromotion2)
					{
						if(Application.loadedLevelName == "03_LobbyScene")
						{
							GameObject lobbyScene = GameObject.Find("_LobbyScene");
							if(lobbyScene != null)
								lobbyScene.SendMessage("CheckSKPromotion");
						}
					}
				}break;
				case EnumDefine.ShopPriceT.FSPOINT:
				{
					PlayerDataManager.SetFSPoint(inMoney);
				}break;
			}
			
			// On success every price type ends with the new mail mark and popup 488, which shows
			// the package name.
			MailBoxUI.SetForceNewMark();
			
			UIHelper.PopupUI_SmallOk(488, null, ans.nm);
		}
        return 1;
	}
	
	public int WaitFor_ShopPackageList(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ShopPackageListAns ans = LitJson.JsonMapper.ToObject<NetMessages.ShopPackageListAns>(json);
		
		// The package list is cleared and refilled, and each store's market id is copied as given.
		// Then the lobby shop, or else the event shop, is told that loading has finished.
		ShopUI.ClearPackageInfoList();
		List<ShopUI.ShopPackageInfo> pInfo = ShopUI.GetPackageInfoList();
		
		for(int i=0; i < ans.lists.Count; i++)
		{
			ShopUI.ShopPackageInfo newInfo = new ShopUI.ShopPackageInfo();
			newInfo.m_Id = ans.lists[i].id;
			newInfo.m_No = ans.lists[i].no;
			newInfo.m_Name = ans.lists[i].nm;
			newInfo.m_Desc = ans.lists[i].desc;
			newInfo.m_AtlasName = ans.lists[i].ma;
			newInfo.m_SpriteName = ans.lists[i].mi;
			newInfo.m_BannerAtlasName = ans.lists[i].ba;
			newInfo.m_BannerSpriteName = ans.lists[i].bi;
			
			newInfo.MarketID = ans.lists[i].mid;
			newInfo.TSMarketID = ans.lists[i].tmid;
			newInfo.IOSMarketID = ans.lists[i].imid;
			newInfo.DEV_IOSMarketID = ans.lists[i].idmid;
			newInfo.QA_IOSMarketID = ans.lists[i].iqmid;
			
			newInfo.m_PurchaseMax = ans.lists[i].max;
			newInfo.m_PriceT = (EnumDefine.ShopPriceT)ans.lists[i].pricet;
			newInfo.m_Price = ans.lists[i].price;
			
			pInfo.Add(newInfo);
		}
		
		GameObject shopUI = GameObject.Find("PF_ShopUI_InLobby");
		if(shopUI != null)
		{
			ShopUI shopppUI = shopUI.GetComponent<ShopUI>();
			shopppUI.RecvEndPackageInfo();
		}
		else if(GameObject.Find("PF_ShopEventUI_InLobby") != null)
		{
			// The event shop lists the same packages.
			GameObject.Find("PF_ShopEventUI_InLobby").GetComponent<ShopEventUI>().RecvEndPackageInfo();
		}
		else
		{
			SDebug.Log("Error : Not Found PF_ShopUI_InLobby");
		}
		
		return 1;
	}
	
	public int WaitFor_Verify_Billing_ForTW(string json)
	{
		UIHelper.ShowWaitWnd(false);
	
		NetMessages.VerifyBillingForTWAns ans = LitJson.JsonMapper.ToObject<NetMessages.VerifyBillingForTWAns>(json);
	    
		// Only result 1 changes anything. Entries are handled by shop rule, any other rule is
		// logged, and popup 5478 shows once after all entries have been handled.
		if (ans.result == 1)
	    {
			// remainRuby is the gain, new total minus old, and is reported with each cash payment.
			int remainRuby = ans.rubyamt - PlayerDataManager.GetRuby();
			PlayerDataManager.SetRuby(ans.rubyamt);
		
			for (int i = 0; i < ans.lists.Count; i++)
	        {
	            // HARD_CASH entries need a shop sheet row. Entries without one are skipped after
	            // logging.
	            if (ans.lists[i].shoptype == (int)EnumDefine.ShopRuleT.HARD_CASH)//현금 판매
	            {
					ShopData sShopData = FileManager.findIfShopDataFromId(ans.lists[i].shopcd);
					
					if(sShopData == null)
					{
						SDebug.Log("Error In WaitFor_Verify_Billing_ForTW shopcd : " + ans.lists[i].shopcd);
						continue;	
					}
					
					string sMarketID = string.Empty;					
					sMarketID = sShopData.MarketID;
						
					// A shop key is added to first-pay only when it is not already there, so
					// buying the same product again adds no duplicate.
					if(PlayerDataManager.IsExistFirstPay(sShopData.SKey) == false)
					{
						PlayerDataManager.AddFirstPay(sShopData.SKey);
					}
					
					GeneralDefine.m_SB.Length = 0;
					GeneralDefine.m_SB.AppendFormat("cashBuy{0}", sShopData.Price);
					CommonHelper.YDADBRIX_BUY(GeneralDefine.m_SB.ToString());
					
					bool firstPay = false;
					if(PlayerDataManager.GetAcumPayment() <= 0)
					{
						firstPay = true;
						
						// 최초 결제 시
						PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.FIRSTPAYMENT);
						PlayerDataManager.SetAcumPayment(PlayerDataManager.GetAcumPayment() + sShopData.Price);
					}
					
					
					TapjoyHelper.TrackPurchase(sMarketID, sShopData.Price, null);
					// remainRuby is computed once before the loop, so every HARD_CASH entry in one
					// reply reports the same gain.
					TapjoyHelper.TrackEvent_Payment(firstPay, sShopData.Price, sMarketID, remainRuby);
					PartyTrackHelper.SendPayment(sMarketID, sShopData.Price);
					
					if(sShopData.ProductT == EnumDefine.ShopProductT.DAILY_GIFTPACK)
					{
						PlayerDataManager.SetDailyGiftPackGroup(sShopData.ID);
						PlayerDataManager.SetDailyGiftPackDayCount(1);
						
						MailBoxUI.SetForceNewMark();
						
						UIHelper.PopUp_DailyGiftPackUI();
					}
					else if(sShopData.ProductT == EnumDefine.ShopProductT.MONTHLY_RUBY)
					{
						GlobalRefData globalMRMD = FileManager.findGlobalRefFromId("MRMD");
						// Remaining days are the MRMD Min value minus one. For example, Min 30
						// stores 29 remaining days. Item2_Max uses the Max value the same way.
						int nday = ((int)globalMRMD.Min)-1;
						
						PlayerDataManager.SetMonthlyRuby_RemainDay(nday);
					}
					else if(sShopData.ProductT == EnumDefine.ShopProductT.Item2_Max)
					{
						GlobalRefData globalMRMD = FileManager.findGlobalRefFromId("MRMD");
						int nday = ((int)globalMRMD.Max) - 1;
						
						PlayerDataManager.SetMonthlyRubyEX_RemainDay(nday);
					}
					
	            }
				else if (ans.lists[i].shoptype == (int)EnumDefine.ShopRuleT.INPACKAGELIST)//패키지 판매
	            {
					// Package entries refresh the buy count and update currency by price type the
					// same way as WaitFor_ShopPackage. The RUBY branch measures the spend against
					// the total SetRuby stored before the loop.
					PlayerDataManager.RefreshPackageBuyCount(ans.lists[i].shopcd, ans.lists[i].ppurchasecnt);
					
					// 화폐 타입에 따른 화폐 업데이트
					EnumDefine.ShopPriceT inType = (EnumDefine.ShopPriceT)ans.lists[i].pintype;
					int inMoney = ans.lists[i].pinmoney;
					
					switch(inType)
					{
						case EnumDefine.ShopPriceT.Min:
						{
							PlayerDataManager.SetGold(inMoney);					
						}break;
						case EnumDefine.ShopPriceT.RUBY:
						{					
							int remain = PlayerDataManager.GetRuby() - inMoney;
							PlayerDataManager.SetRuby(inMoney);
							TapjoyHelper.TrackEvent_UseRubyInEtc((TapjoyHelper.UseRubyEtcT)((int)TapjoyHelper.UseRubyEtcT.Shop_Package + ans.lists[i].shopcd), remain );
						}break;
						case EnumDefine.ShopPriceT.MONEY:
						{
							GeneralDefine.m_SB.Length = 0;//컬렉션초기화
							GeneralDefine.m_SB.AppendFormat("cashBuy{0}", ans.lists[i].pprice);
							CommonHelper.YDADBRIX_BUY(GeneralDefine.m_SB.ToString());
							
							bool firstPay = false;
							if(PlayerDataManager.GetAcumPayment() <= 0)
							{
								firstPay = true;
								
								// 최초 결제 시
								PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.FIRSTPAYMENT);
								PlayerDataManager.SetAcumPayment(PlayerDataManager.GetAcumPayment() + ans.lists[i].pprice);
							}
							
							
							TapjoyHelper.TrackPurchase(ans.lists[i].pmkid, ans.lists[i].pprice, null);
							// Package cash payments report 0 as the ruby gain, while HARD_CASH
							// entries report remainRuby.
							TapjoyHelper.TrackEvent_Payment(firstPay, ans.lists[i].pprice, ans.lists[i].pmkid, 0);
							PartyTrackHelper.SendPayment(ans.lists[i].pmkid, ans.lists[i].pprice);
						}break;
						case EnumDefine.ShopPriceT.FSPOINT:
						{
							PlayerDataManager.SetFSPoint(inMoney);
						}break;
					}
					
					MailBoxUI.SetForceNewMark();
					
	            }
				else
				{
					SDebug.Log("Error In WaitFor_Verify_Billing_ForTW shopType : " + ans.lists[i].shoptype);
				}
	        }
	        
	        UIHelper.PopupUI_SmallOk(5478);
	    }
	    return 1;
	}
	
	public int WaitFor_SellItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.SellItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.SellItemAns>(json);
		
		GameObject equiptItemInfo = GameObject.Find("PF_PopUp_ItemRuneUI");
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		GameObject inventory = GameObject.Find("PF_Inven_GeneralIvenUI");
		GameObject petInfo = GameObject.Find("PF_Popup_PetInfoUI");
		
		// The pet popup gets the sale whenever it is found. Separately, the first of the rune
		// popup, item popup and inventory that is found also gets it, tried in that order.
		if(petInfo != null)
		{
			Popup_PetInfoUI petPopUp = petInfo.GetComponent<Popup_PetInfoUI>();
			petPopUp.RecvSellItem((EnumDefine.ItemGroupT)ans.itemtype, ans.itemlist, ans.money, 0);
		}
		
		if(equiptItemInfo != null)
		{
			PopUp_ItemRuneUI info = equiptItemInfo.GetComponent<PopUp_ItemRuneUI>();
			info.RecvSellItem((EnumDefine.ItemGroupT)ans.itemtype, ans.itemlist, ans.money, 0);
		}
		else if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();			
			info.RecvSellItem((EnumDefine.ItemGroupT)ans.itemtype, ans.itemlist, ans.money, 0);
		}
		else if(inventory != null)
		{
			Inven_InventoryUI inventoryUI = inventory.GetComponent<Inven_InventoryUI>();
			inventoryUI.RecvSellItem((EnumDefine.ItemGroupT)ans.itemtype, ans.itemlist, ans.money, 0);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_Inven_GeneralIvenUI");
		}
		
		return 1;
	}
	
	public int WaitFor_SellItemCnt(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.SellItemCntAns ans = LitJson.JsonMapper.ToObject<NetMessages.SellItemCntAns>(json);
		
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		GameObject inventory = GameObject.Find("PF_Inven_GeneralIvenUI");
		
		// The single item id is wrapped in a one-element array so it fits the same RecvSellItem
		// signature used for multi-item sales. The group is fixed to Min.
		int[] items = new int[1];
		items[0] = ans.itemid;

		if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();
			info.RecvSellItem(EnumDefine.ItemGroupT.Min, items, ans.money, ans.itemcnt);
		}
		else if(inventory != null)
		{
			Inven_InventoryUI inventoryUI = inventory.GetComponent<Inven_InventoryUI>();
			inventoryUI.RecvSellItem(EnumDefine.ItemGroupT.Min, items, ans.money, ans.itemcnt);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_Inven_GeneralIvenUI");
		}
		
		return 1;
	}
	
	public int WaitFor_EquipItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// The equip change is applied only by PF_PopUp_ItemUI. If that popup is not found, the
		// reply is logged and dropped.
		NetMessages.EquipItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.EquipItemAns>(json);
		
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();
			info.RecvEquip((EnumDefine.JobT)ans.charjobcd, (EnumDefine.ChEquipT)ans.slot, ans.equipitemid, ans.unequipitemid);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_PopUp_ItemUI");
		}
		
		return 1;
	}
	
	public int WaitFor_UnEquipItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// The unequip is applied only by PF_PopUp_ItemUI, which gets just the removed item id.
		NetMessages.UnEquipItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.UnEquipItemAns>(json);
		
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();
			info.RecvLift(ans.equipitemid);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_PopUp_ItemUI");
		}
		
		return 1;
	}
	
	public int WaitFor_StrengthItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.StrengthItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.StrengthItemAns>(json);
		
		PlayerDataManager.SetGold(ans.gold);
		
		// Mission credit is given only when additemcnt is positive, and in that amount. For
		// example, 3 added items count 3 toward STENGTHAPPLY.
		if(ans.additemcnt > 0)
		{
			PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.STENGTHAPPLY, ans.additemcnt, 0);
		}
		
		GameObject strengthUI = UIHelper.GetInven_LvGrowthUI();
		if(strengthUI != null)
		{
			Inven_LvGrowthUI strength = strengthUI.GetComponent<Inven_LvGrowthUI> ();
			strength.RecvLvGrowth(ans.srcitemid, ans.deitems, ans.diitems, ans.dcitems, ans.srcitemlvl, (ulong)ans.srcitemexp , ans.jackpot);
		}
		else
		{
			SDebug.Log("Error : Not Found _Left_LvGrowth");
		}
		
		return 1;
	}
	
	public int WaitFor_MixItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.MixItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.MixItemAns>(json);
		
		// The gold total is replaced before the mix UI gets the result. It is set even when that
		// UI is missing.
		PlayerDataManager.SetGold(ans.gold);
		
		GameObject mixUI = UIHelper.GetInven_MixUI();
		if(mixUI != null)
		{
			Inven_MixUI mix = mixUI.GetComponent<Inven_MixUI> ();
			mix.RecvMix(ans.srcitemid, ans.grade, ans.deitems, ans.diitems, ans.dcitems, ans.mo, ans.rankopt, ans.opt, ans.optv);
		}
		else
		{
			SDebug.Log("Error : Not Found _Left_Mix");
		}
		
		return 1;
	}
	
	public int WaitFor_ExpandSlot(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ExpandSlotAns ans = LitJson.JsonMapper.ToObject<NetMessages.ExpandSlotAns>(json);
		
		// The spend is measured as the current ruby minus ans.ruby, computed before the inventory
		// UI is given the new value.
		TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Min, PlayerDataManager.GetRuby() - ans.ruby);
		
		GameObject EquipInventoryUI = UIHelper.GetInven_GeneralInvenUI();
		if(EquipInventoryUI != null)
		{
			Inven_InventoryUI Equipinventory = EquipInventoryUI.GetComponent<Inven_InventoryUI> ();
			Equipinventory.RecvIvenExtend((EnumDefine.ItemGroupT)ans.type, ans.ruby, ans.slot);
		}
		else
		{
			SDebug.Log("Error : Not Found _Right_Inven");
		}
		return 1;
	}
	
	public int WaitFor_BuyCash(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.BuyCashAns ans = LitJson.JsonMapper.ToObject<NetMessages.BuyCashAns>(json);
		
		// The signature slot is removed and the store purchase consumed before the result is
		// checked, so these run even when the reply reports an error.
		IABManager.Instance.IABSlot_DeleteBySignature(ans.signature);		
				
		// Consumption uses the market id from the shop sheet. An unknown shop id skips
		// consumption, while the signature slot is still deleted above.
		ShopData sShopData = FileManager.findIfShopDataFromId(ans.shopid);		
		string sMarketID = string.Empty;
		
		if(sShopData != null)
		{
			sMarketID = sShopData.MarketID;
			if(IABManager.m_bIsInventoryConsume)
			{
				IABManager.Instance.InventoryConsume(sMarketID);
			}
			else
			{
				IABManager.Instance.Consume(sMarketID);
			}
		}
		
		// Listed codes are failures. Any other result applies the purchase.
		if (ans.result == (int)ResultCode.NULL_PARAMETER)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.NOT_FOUND_DATA_IN_SHEET)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.AOS_PAY_ERROR)
		{
			UIHelper.PopupUI_SmallOk(449);
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.IOS_PAY_ERROR)
		{
			UIHelper.PopupUI_SmallOk(449);
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.NOT_FOUND_ACCOUNT)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else
		{			
			// remainRuby is the amount gained, new total minus old. For example, 100 owned and
			// rubyamt 400 gives 300, which is shown in popup 315.
			int remainRuby = ans.rubyamt - PlayerDataManager.GetRuby();
			
			// For DAILY_GIFTPACK the ruby total is left unchanged. Every other product, or an
			// unknown shop id, takes rubyamt as the new total.
			if(sShopData == null || sShopData.ProductT != EnumDefine.ShopProductT.DAILY_GIFTPACK)
			{
				PlayerDataManager.SetRuby(ans.rubyamt);	
			}				
			
			if(sShopData != null)
			{
				if(PlayerDataManager.IsExistFirstPay(sShopData.SKey) == false)
				{
					PlayerDataManager.AddFirstPay(sShopData.SKey);
				}
				
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("cashBuy{0}", sShopData.Price);
				CommonHelper.YDADBRIX_BUY(GeneralDefine.m_SB.ToString());
				
				bool firstPay = false;
				if(PlayerDataManager.GetAcumPayment() <= 0)
				{
					firstPay = true;
					
					// 최초 결제 시
					PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.FIRSTPAYMENT);
					PlayerDataManager.SetAcumPayment(PlayerDataManager.GetAcumPayment() + sShopData.Price);
				}
				
				
				TapjoyHelper.TrackPurchase(sMarketID, sShopData.Price, null);
				TapjoyHelper.TrackEvent_Payment(firstPay, sShopData.Price, sMarketID, remainRuby);
				PartyTrackHelper.SendPayment(sMarketID, sShopData.Price);
				
				if(sShopData.ProductT == EnumDefine.ShopProductT.DAILY_GIFTPACK)
				{
					PlayerDataManager.SetDailyGiftPackGroup(sShopData.ID);
					PlayerDataManager.SetDailyGiftPackDayCount(1);
					
					MailBoxUI.SetForceNewMark();
					
					UIHelper.PopUp_DailyGiftPackUI();
				}
				else
				{
					UIHelper.PopupUI_SmallOk(315, null, remainRuby);
					
					if(sShopData.ProductT == EnumDefine.ShopProductT.MONTHLY_RUBY)
					{
						GlobalRefData globalMRMD = FileManager.findGlobalRefFromId("MRMD");
						int nday = ((int)globalMRMD.Min)-1;
						
						PlayerDataManager.SetMonthlyRuby_RemainDay(nday);
					}
					else if(sShopData.ProductT == EnumDefine.ShopProductT.Item2_Max)
					{
						GlobalRefData globalMRMD = FileManager.findGlobalRefFromId("MRMD");
						int nday = ((int)globalMRMD.Max)-1;
						
						PlayerDataManager.SetMonthlyRubyEX_RemainDay(nday);
					}
				}
				
			}
			else
			{
				SDebug.Log("Error ShopID : " + ans.shopid);
			}
			
			// The promotion check follows the same lobby rule as in WaitFor_ShopPackage and runs
			// for every non-error result, even when the shop id is unknown.
			if(!PopUp_SKTUI.m_CancelSKPromotion2)
			{
				if(Application.loadedLevelName == "03_LobbyScene")
				{
					GameObject lobbyScene = GameObject.Find("_LobbyScene");
					if(lobbyScene != null)
						lobbyScene.SendMessage("CheckSKPromotion");
				}
			}
		}
        return 1;
	}
	
	public int WaitFor_Coupon(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.CouponAns ans = LitJson.JsonMapper.ToObject<NetMessages.CouponAns>(json);
		
		// Results 368, 421, 422 and 423 each show their popup and add no mail. Any other result
		// adds every listed mail and shows popup 482.
		if(ans.result == 368)
		{
			UIHelper.PopupUI_SmallOk(478);
		}
		else if(ans.result == 421)
		{
			UIHelper.PopupUI_SmallOk(479);
		}
		else if(ans.result == 422)
		{
			UIHelper.PopupUI_SmallOk(484);
		}
		else if(ans.result == 423)
		{
			UIHelper.PopupUI_SmallOk(553);
		}
		else
		{
			for(int i=0; i < ans.lists.Count; i++)
			{
				int iconKey = 0;
				int iconValue = 1;
				if(ans.lists[i].mt == (int)(EnumDefine.MailT.ITEM))
				{
					iconKey = ans.lists[i].rv;
					iconValue = ans.lists[i].ct;
				}
				else
				{
					iconValue = ans.lists[i].rv;
				}
				
				MailBoxUI.AddMailBoxInfo(ans.lists[i].id
					, (EnumDefine.MailCategoryT)ans.lists[i].ca
					, (EnumDefine.MailT)ans.lists[i].mt
					, (EnumDefine.MailRewardT)ans.lists[i].rt
					, (EnumDefine.JobT)ans.lists[i].jc
					, ans.lists[i].nm, iconKey, iconValue, ans.lists[i].tm);
			}			
			UIHelper.PopupUI_SmallOk(482);
		}
        return 1;
	}
	
	public int WaitFor_ChangePartsOption(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ChangePartsOptionAns ans = LitJson.JsonMapper.ToObject<NetMessages.ChangePartsOptionAns>(json);
		
		PlayerDataManager.SetRuby(ans.rubyamt);
		
		_BaseItem baseItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ans.itemid);
		
		if(baseItem != null)
		{
			baseItem.ClearSubOption();
			
			// opt and optv are ';'-terminated lists of equal length. The last empty element is
			// skipped, and each value must parse as a number.
			if(ans.opt.Length > 0)
			{
				string[] optStr = ans.opt.Split(';');
				string[] optvStr = ans.optv.Split(';');
				// A length mismatch is only logged and parsing still goes over optStr, so optv
				// must have at least as many entries. For example, "3;7;" with "1.5;2;" adds
				// option 3 with 1.5 and option 7 with 2.
				if(optStr.Length != optvStr.Length)
				{
					SDebug.Log("Error OptNum ID : " + ans.itemid + ", optNum : " + optStr.Length + ", optvStrNum : " + optvStr.Length);
				}
				
				if(optStr.Length-1 > 0)
				{
					for(int i=0; i < optStr.Length-1; i++)
					{
						baseItem.AddSubOption(int.Parse(optStr[i]), float.Parse(optvStr[i]));
					}
				}				
			}

			baseItem.SetLastInfo(false);
			UIHelper.ShowResultChangeRandomPartsUI(baseItem, Popup_ChangePartsAbility_ResultUI.ChangeT.Option);
		}
		
		return 1;
	}
	
	public int WaitFor_ChangePartsGrowth(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ChangePartsGrowthAns ans = LitJson.JsonMapper.ToObject<NetMessages.ChangePartsGrowthAns>(json);
		
		// Only the gold total comes from this reply. The stored parts item is shown unchanged in
		// the growth result popup.
		PlayerDataManager.SetGold(ans.goldamt);
		
		_BaseItem baseItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ans.itemid);		
		
		if(baseItem != null)
		{
			baseItem.SetLastInfo(false);
			UIHelper.ShowResultChangeRandomPartsUI(baseItem, Popup_ChangePartsAbility_ResultUI.ChangeT.Min);
		}
		
		return 1;
	}
	
	public int WaitFor_EquipCostumeItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// The costume equip change goes only to PF_PopUp_ItemUI, with the job, slot, equipped id
		// and replaced id.
		NetMessages.EquipCostumeItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.EquipCostumeItemAns>(json);
		
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		
		if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();
			info.RecvCostumeEquip((EnumDefine.JobT)ans.charjobcd, (EnumDefine.ChEquipT)ans.slot, ans.equipitemid, ans.unequipitemid);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_PopUp_ItemUI");
		}
		return 1;
	}
	
	public int WaitFor_UnEquipCostumeItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// The costume removal goes only to PF_PopUp_ItemUI, which gets the removed item id.
		NetMessages.UnEquipCostumeItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.UnEquipCostumeItemAns>(json);
		
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();
			info.RecvCostumeLift(ans.equipitemid);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_PopUp_ItemUI");
		}
		
		return 1;
	}
	
	public int WaitFor_ShowItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// The visibility change for the item goes only to PF_PopUp_ItemUI.
		NetMessages.ShowItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.ShowItemAns>(json);
		
		GameObject itemUI = GameObject.Find("PF_PopUp_ItemUI");
		if(itemUI != null)
		{
			PopUp_ItemUI info = itemUI.GetComponent<PopUp_ItemUI>();
			info.RecvShowVisualParts(ans.itemid, (EnumDefine.ShowVisualPartsT)ans.type, ans.show);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_PopUp_ItemUI");
		}
		
		return 1;
	}
	
	/// <summary>
	/// Follows WaitFor_BuyCash up to the result check. On success it never changes the ruby total
	/// or first-pay keys; it only tracks the payment under the cashPresentBuy prefix and shows
	/// popup 580.
	/// </summary>
	public int WaitFor_PresentRuby(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PresentRubyAns ans = LitJson.JsonMapper.ToObject<NetMessages.PresentRubyAns>(json);
		
		IABManager.Instance.IABSlot_DeleteBySignature(ans.signature);		
		
		ShopData sShopData = FileManager.findIfShopDataFromId(ans.shopid);
		string sMarketID = string.Empty;
		
		if(sShopData != null)
		{
			sMarketID = sShopData.MarketID;
			if(IABManager.m_bIsInventoryConsume)
			{
				IABManager.Instance.InventoryConsume(sMarketID);
			}
			else
			{
				IABManager.Instance.Consume(sMarketID);
			}
		}
		
		// Listed codes are failures. Any other result is treated as a successful gift purchase.
		if (ans.result == (int)ResultCode.NULL_PARAMETER)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.NOT_FOUND_DATA_IN_SHEET)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.DB_ERROR)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.AOS_PAY_ERROR)
		{
			UIHelper.PopupUI_SmallOk(449);
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.IOS_PAY_ERROR)
		{
			UIHelper.PopupUI_SmallOk(449);
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else if (ans.result == (int)ResultCode.NOT_FOUND_ACCOUNT)
		{
			string str = "Status Error : " + ans.result.ToString();
			SDebug.Log(str);
		}
		else
		{					
			if(sShopData != null)
			{
				GeneralDefine.m_SB.Length = 0;//컬렉션초기화
				GeneralDefine.m_SB.AppendFormat("cashPresentBuy{0}", sShopData.Price);
				CommonHelper.YDADBRIX_BUY(GeneralDefine.m_SB.ToString());
				
				bool firstPay = false;
				if(PlayerDataManager.GetAcumPayment() <= 0)
				{
					firstPay = true;
					
					// 최초 결제 시
					PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.FIRSTPAYMENT);
					PlayerDataManager.SetAcumPayment(PlayerDataManager.GetAcumPayment() + sShopData.Price);
				}
				
				
				TapjoyHelper.TrackPurchase(sMarketID, sShopData.Price, null);
				TapjoyHelper.TrackEvent_Payment(firstPay, sShopData.Price, sMarketID);
				PartyTrackHelper.SendPayment(sMarketID, sShopData.Price);
				
				UIHelper.PopupUI_SmallOk(580);
			}
			else
			{
				SDebug.Log("Error ShopID : " + ans.shopid);
			}
			
			if(!PopUp_SKTUI.m_CancelSKPromotion2)
			{
				if(Application.loadedLevelName == "03_LobbyScene")
				{
					GameObject lobbyScene = GameObject.Find("_LobbyScene");
					if(lobbyScene != null)
						lobbyScene.SendMessage("CheckSKPromotion");
				}
			}
		}
		return 1;
	}
	
	public int WaitFor_PresentBox(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PresentBoxAns ans = LitJson.JsonMapper.ToObject<NetMessages.PresentBoxAns>(json);
		
		GlobalRefData globalDEN = FileManager.findGlobalRefFromId("DENCFG");
		// The present box item code is the Max value of the DENCFG global row.
		int itemcd = (int)globalDEN.Max;
		
		// The stack count becomes leftstackcnt, the value left after opening, not a value to
		// subtract.
		ItemHelper.UpdateItemStackCountbyID(EnumDefine.ItemGroupT.Min, itemcd, ans.leftstackcnt);
		
		GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
		if(invenUI != null)
		{
			bool bOldActive = invenUI.activeSelf;
			
			invenUI.SetActive( true );
			invenUI.SendMessage("Inventory_SetListInfo");
			invenUI.SetActive( bOldActive );
		}
		
		// The 100-days event popup gets the reward id only when it is found and active.
		GameObject event_100Days = GameObject.Find("PF_PopUp_Event_100Days");
		if(event_100Days != null)
		{
			if(event_100Days.activeSelf == true)
				event_100Days.SendMessage("RecvGachaBtn", ans.rewardid);
		}
		
		return 1;
	}
	
	public int WaitFor_Roulette(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.RouletteAns ans = LitJson.JsonMapper.ToObject<NetMessages.RouletteAns>(json);
		
		// Ruby spend is tracked only for type 1, as the current ruby minus ans.count. The whole
		// reply object is then passed to the popup.
		if(ans.type == 1)
		{
			TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_UseRoulette, PlayerDataManager.GetRuby() - ans.count);
		}		
		
		// Assumes the roulette popup exists in the scene.
		GameObject roulette = GameObject.Find("PF_PopUp_Roulette");
		roulette.SendMessage("Request_RouletteResult", ans);
		
		return 1;
	}
	
	public int WaitFor_LockItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.LockItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.LockItemAns>(json);
		
		// 무기 or 파츠 잠금 처리 시
		if(ans.itemtype == (int)EnumDefine.ItemGroupT.Weapon ||
			ans.itemtype == (int)EnumDefine.ItemGroupT.Parts)
		{
			GameObject itemInfoUI = GameObject.Find("PF_PopUp_ItemUI");
			if(itemInfoUI != null)
				itemInfoUI.SendMessage("RecvItemLock", ans);
		}
		// 펫 잠금 처리 시
		else if(ans.itemtype == (int)EnumDefine.ItemGroupT.Pet)
		{
			GameObject petInfo = GameObject.Find("PF_Popup_PetInfoUI");
			if(petInfo != null)
				petInfo.SendMessage("RecvItemLock", ans);
			else
				SDebug.Log("Error : Not Found PF_Popup_PetInfoUI");
		}
		else
		{
			GameObject itemInfoUI = GameObject.Find("PF_PopUp_ItemUI");
			if(itemInfoUI != null)
				itemInfoUI.SendMessage("RecvItemLock", ans);
		}
		
		return 1;
	}
	
	public int WaitFor_UseBuffItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.UseBuffItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.UseBuffItemAns>(json);		
		// The buff is added with expiretm before any popup. Only the three known buff types show a
		// popup.
		PlayerDataManager.AddBuffPotion((EnumDefine.BuffPotionT)ans.bufftype, ans.expiretm);
		
		if(ans.bufftype == (int)EnumDefine.BuffPotionT.Min)
		{
			UIHelper.PopupUI_SmallOk(5354);
		}
		else if(ans.bufftype == (int)EnumDefine.BuffPotionT.ATT)
		{
			UIHelper.PopupUI_SmallOk(5355);
		}
		else if(ans.bufftype == (int)EnumDefine.BuffPotionT.DEF)
		{
			UIHelper.PopupUI_SmallOk(5356);
		}				
		
		// A stack count of 0 means the item is used up and is removed. Any other value replaces
		// the stored count.
		if(ans.sc == 0)
			ItemHelper.RemoveItem( EnumDefine.ItemGroupT.Min, ans.iid );
		else
		{
			_BaseItem item = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Min, ans.iid, false );
			if( item != null )
				item.SetStackCount(ans.sc);
			else
				SDebug.Log("Error - Not Found StackUpdateItem iid : " + ans.iid);
		}
		
		// The general inventory list is rebuilt, then the simple item panel is closed through its
		// back button.
		GameObject itemUI = UIHelper.GetInven_GeneralInvenUI();
		if(itemUI != null)
		{
			itemUI.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.GENERAL);
		}
		
		GameObject popUI = GameObject.Find("Panel_SimpleItem_UI");
		if(popUI != null)
		{
			popUI.SendMessage("PushBackBtn");
		}
		
		return 1;
	}
	
	public int WaitFor_RuneSynthsis(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// The whole reply goes to the rune synthesis popup, which does all the work. Nothing is
		// stored here.
		NetMessages.RuneSynthsisAns ans = LitJson.JsonMapper.ToObject<NetMessages.RuneSynthsisAns>(json);
		
		GameObject synthesisPopupObj = GameObject.Find("PF_Inven_SynthesisRuneUI");
		Inven_SynthesisRuneUI synthesisPopup = synthesisPopupObj != null ? synthesisPopupObj.GetComponent<Inven_SynthesisRuneUI>() : null;
		
		if(synthesisPopupObj != null && synthesisPopup != null)
		{
			synthesisPopup.RecvSynthesis(ans);
		}
		else
		{
			SDebug.Log("error : Load prefab fail");
		}
		
		return 1;
	}
	
	public int WaitFor_RankUpItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.RankUpItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.RankUpItemAns>(json);
		
		// The gold total is replaced first, then the rank-up UI gets the result, with rankupexp
		// cast to ulong.
		PlayerDataManager.SetGold(ans.gold);
		
		GameObject strengthUI = UIHelper.GetInven_RankUpUI();
		if(strengthUI != null)
		{
			Inven_RankUpUI strength = strengthUI.GetComponent<Inven_RankUpUI> ();
			strength.RecvStrength(ans.srcitemid, ans.deitems, ans.diitems, (EnumDefine.QualityT)ans.qualitycd, ans.opt, ans.optval, (ulong)ans.rankupexp, ans.jackpot);
		}
		else
		{
			SDebug.Log("Error : Not Found RankUpUI");
		}
		
		return 1;
	}
	
	public int WaitFor_LimitBreak(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.LimitBreakItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.LimitBreakItemAns>(json);
		
		// The gold total is replaced, then the limit break UI gets the source and consumed item
		// ids.
		PlayerDataManager.SetGold(ans.coin);
		
		GameObject limitBreakUIObj = UIHelper.GetInven_LimitBreakUI();
		if(limitBreakUIObj != null)
		{
			Inven_LimitBreakUI limitBreakUI = limitBreakUIObj.GetComponent<Inven_LimitBreakUI>();
			limitBreakUI.RecvLimitBreakResult(ans.siid, ans.diid);
		}
		else
		{
			SDebug.Log("Error : Not Found LimitBreakUI");
		}
		
		return 1;
	}
	
	public int WaitFor_SwapSubEquipItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.SwapSubEquipItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.SwapSubEquipItemAns>(json);
		
		_BaseItem newEquipItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ans.itemid);
		// Assumes the Parts item exists. A null return throws here.
		newEquipItem.SetNewMark(false);
		newEquipItem.SetEquip( (EnumDefine.ChEquipT)ans.slot );
		
		GameObject subPartsUIObj = UIHelper.GetInven_SubPartsUI();
		if(subPartsUIObj != null)		
		{
			subPartsUIObj.SendMessage("SetListInfo");
		}
		
		GameObject invenEquipUIObj = UIHelper.GetInven_GeneralInvenUI();
		if(invenEquipUIObj != null)		
		{
			invenEquipUIObj.SendMessage("SetListInfo", Inven_InventoryUI.DisplayT.SUBPARTS);
		}
		
		// Both character-info views are marked for a later update rather than refreshed here.
		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();
		
		GameObject itemPopUIObj = GameObject.Find("PF_PopUp_ItemUI");
		if(itemPopUIObj != null)		
		{
			PopUp_ItemUI popUI = itemPopUIObj.GetComponent<PopUp_ItemUI>();
			popUI.RecvSwapSubEquipItem();
		}
		else
		{
			SDebug.Log("Error : Not Found PF_PopUp_ItemUI");
		}
		
		return 1;
	}
	
	public int WaitFor_BlessingBuff(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.BuyBlessingBuffAns ans = LitJson.JsonMapper.ToObject<NetMessages.BuyBlessingBuffAns>(json);
		
		bool invoke = false;
		// Type 2 tracks ruby spend as the current ruby minus money. Each wait room UI gets the
		// result only when it is found and active, so both can get it.
		if(ans.type == 2)
		{
			TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_BattleShop_01, PlayerDataManager.GetRuby() - ans.money);
		}
		
		GameObject singleWaitUI = GameObject.Find("PF_WaitRoom_SingleUI");
		if(singleWaitUI != null)
		{
			if(singleWaitUI.activeSelf)
			{
				WaitRoom_SingleUI waitSingle = singleWaitUI.GetComponent<WaitRoom_SingleUI>();
				waitSingle.RecvRandomBuff(ans.money, ans.step, ans.type);
				invoke = true;
			}
		}
		
		GameObject partyWaitUI = GameObject.Find("PF_WaitRoom_PartyUI");
		if(partyWaitUI != null)
		{
			if(partyWaitUI.activeSelf)
			{
				WaitRoom_PartyUI waitParty = partyWaitUI.GetComponent<WaitRoom_PartyUI>();
				waitParty.RecvBlessingBuff(ans.money, ans.step, ans.type);
				invoke = true;
			}
		}
		
		return 1;
	}
	
	public int WaitFor_ExitRoom(string json)
	{
		UIHelper.ShowWaitWnd(false);
		// Both wait rooms are told to exit whenever they are found, whether or not they are
		// active.
		NetMessages.ExitRoomAns ans = LitJson.JsonMapper.ToObject<NetMessages.ExitRoomAns>(json);
		
		GameObject singleWaitUI = GameObject.Find("PF_WaitRoom_SingleUI");
		if(singleWaitUI != null)
		{
			singleWaitUI.SendMessage("RecvExitRoom");
		}
		
		GameObject partyWaitUI = GameObject.Find("PF_WaitRoom_PartyUI");
		if(partyWaitUI != null)
		{
			partyWaitUI.SendMessage("RecvExitRoom");
		}
		
		return 1;
	}

	public int WaitFor_updateAgeFlg(string json)
	{
		UIHelper.ShowWaitWnd(false);
		return 1;
	}
	
	public int WaitFor_ItemSkillLevelUp(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.ItemSkillLevelUpAns ans = LitJson.JsonMapper.ToObject<NetMessages.ItemSkillLevelUpAns>(json);
		
		// lackRuby is rubies spent, old total minus ans.ruby. It is reported only when positive.
		// For example, 200 before and 150 after reports 50.
		int lackRuby = PlayerDataManager.GetRuby() - ans.ruby;
		
		// Only a positive spend is reported, so a reply whose ruby is equal to or above the
		// current total sends no tracking event.
		if(lackRuby > 0)
		{
			TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_PartsSkillUpgrade, lackRuby);
		}
		
		GameObject btnObj = GameObject.Find("PF_Inven_WeaponSkill_LevelUp");
		if(btnObj!=null)
		{
			btnObj.SendMessage("RecvUpgradeSkill", ans);
		}
		return 1;
	}

	public int WaitFor_OpenRuneSlot(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.OpenRuneSlotAns ans = LitJson.JsonMapper.ToObject<NetMessages.OpenRuneSlotAns>(json);
		
		// paytype 1 sets gold, and paytype 2 tracks the spend and then sets ruby. Any other
		// paytype changes no currency.
		if(ans.paytype == 1)
		{
			PlayerDataManager.SetGold(ans.money);
		}
		else if(ans.paytype == 2)
		{
			TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_SocketOpen, PlayerDataManager.GetRuby() - ans.money);
			PlayerDataManager.SetRuby(ans.money);
		}
		
		for(int i=0; i < ans.ditems.Count; ++i)
		{
			// Each consumed material with count 0 is removed. Otherwise its count is replaced.
			if(ans.ditems[i].sc == 0)
				ItemHelper.RemoveItem( EnumDefine.ItemGroupT.Min, ans.ditems[i].iid );
			else
			{
				_BaseItem item = PlayerDataManager.GetItem( EnumDefine.ItemGroupT.Min, ans.ditems[i].iid, false );
				if( item != null )
					item.SetStackCount(ans.ditems[i].sc);
				else
					SDebug.Log("Error - Not Found StackUpdateItem iid : " + ans.ditems[i].iid);
			}
		}
				
		GameObject runeInfo = UIHelper.GetInven_RuneInfoUI();
		// The rune info panel is activated before use, so the reply is applied even if it was
		// hidden.
		runeInfo.SetActive(true);
		Inven_RuneInfoUI runeInfoUI = runeInfo.GetComponent<Inven_RuneInfoUI>();
		runeInfoUI.RecvOpenRuneSlot(ans.itemid, (EnumDefine.RuneSlotT)ans.slot);
		
		GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
		if(invenUI != null)
		{
			bool bOldActive = invenUI.activeSelf;
			
			invenUI.SetActive( true );
			invenUI.SendMessage("Inventory_SetListInfo");
			invenUI.SetActive( bOldActive );
		}
		
		return 1;
	}
	
	public int WaitFor_EquipRuneItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.EquipRuneItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.EquipRuneItemAns>(json);
		
		// The sound plays and the rune is fitted only when the parts item exists. The rune info UI
		// is still sent SetItem with that item even when it is null.
		_BaseItem equipItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Parts, ans.itemid);
		if(equipItem != null)
		{
			SndManager.PlaySnd(63);
			equipItem.EquipRune((EnumDefine.RuneSlotT)ans.slot, ans.runeitemid);
		}
		
		_BaseItem baseItem = PlayerDataManager.GetItem(EnumDefine.ItemGroupT.Rune, ans.runeitemid);
		if(baseItem != null)
		{
			baseItem.SetNewMark(false);
		}
		
		GameObject runeInfoObj = UIHelper.GetInven_RuneInfoUI();
		if(runeInfoObj != null)
		{
			runeInfoObj.SendMessage("SetItem", equipItem);
		}
		
		GameObject itemPopUIObj = UIHelper.GetPopUpItemRuneUI();
		if(itemPopUIObj != null)		
		{			
			// The rune popup is closed and the inventory list is rebuilt before both character
			// views are marked for update.
			itemPopUIObj.SendMessage("PushCloseBtn");			
		}
		
		GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
		
		if(invenUI != null)
		{
			bool bOldActive = invenUI.activeSelf;
			
			invenUI.SetActive( true );
			invenUI.SendMessage("Inventory_SetListInfo");
			invenUI.SetActive( bOldActive );
		}
		
		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();
		
		return 1;
	}
	
	public int WaitFor_UnEquipRuneItem(string json)
	{
		UIHelper.ShowWaitWnd(false);		
		NetMessages.UnEquipRuneItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.UnEquipRuneItemAns>(json);
		
		// Uses the same currency update as WaitFor_OpenRuneSlot, here with the lift-rune tracking
		// id.
		if(ans.paytype == 1)
		{
			PlayerDataManager.SetGold(ans.money);
		}
		else if(ans.paytype == 2)
		{
			TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_LiftRune, PlayerDataManager.GetRuby() - ans.money);
			PlayerDataManager.SetRuby(ans.money);
		}
		
		GameObject runeInfo = UIHelper.GetInven_RuneInfoUI();
		runeInfo.SetActive(true);
		Inven_RuneInfoUI runeInfoUI = runeInfo.GetComponent<Inven_RuneInfoUI>();
		runeInfoUI.RecvLiftRuneSlot(ans.itemid, (EnumDefine.RuneSlotT)ans.slot);
		
		GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
		if(invenUI != null)
		{
			bool bOldActive = invenUI.activeSelf;
			
			invenUI.SetActive( true );
			invenUI.SendMessage("Inventory_SetListInfo");
			invenUI.SetActive( bOldActive );
		}
		
		Inven_CharInfoUI.ReserveUpdateCharInfo();
		WaitRoom_SingleUI.ReserveUpdateCharInfo();
		
		return 1;
	}
	
	public int WaitFor_SalvageItem(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.SalvageItemAns ans = LitJson.JsonMapper.ToObject<NetMessages.SalvageItemAns>(json);
		
		PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ITEMDECOMP, 1, 0);
		
		// The source part is removed before any result is added, so a result with the same id is
		// treated as a new item.
		ItemHelper.RemoveItem(EnumDefine.ItemGroupT.Parts, ans.itemid);
				
		_BaseItem newItem = null;
		_BaseItem newItem2 = null;
		
		for(int i=0; i < ans.ritems.Count; ++i)
		{
			EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupTbyItemID(ans.ritems[i].icd);
			_BaseItem baseItem = null;			
			
			int iid = 0;
			int count = 0;
			
			SDebug.Log("decomp - icd : " + ans.ritems[i].icd + ", iid :" + ans.ritems[i].iid + ", count : " + ans.ritems[i].sc);
			
			baseItem = PlayerDataManager.GetItem(itemGroupT, ans.ritems[i].iid, false);
			if(baseItem == null)
			{
				baseItem = new _BaseItem();
				CommonHelper.SetBaseItemInfo(ans.ritems[i], ref baseItem);
				
				baseItem.SetLastInfo(true);
				PlayerDataManager.AddItem(baseItem);
				
				iid = baseItem.GetId();
				// A freshly added item counts its whole stack. For example, sc 4 on a new item
				// counts 4.
				count = baseItem.GetStackCount();
			}
			else
			{
				iid = baseItem.GetId();
				// For a stack already in the inventory, only the increase is counted toward the
				// result. For example, 7 held and sc 10 counts 3. The new total is then stored.
				count = ans.ritems[i].sc - baseItem.GetStackCount();	//out아이템중 인벤토리에 들어있는것은 추가로 증가된 갯수만큼만 처리
				baseItem.SetStackCount(ans.ritems[i].sc);
				baseItem.SetLastInfo(true);
			}
			
			// Results are folded into at most two display items, combining entries that share an
			// id. A third distinct id is only logged and is not shown.
			if(newItem == null)
			{
				newItem = new _BaseItem();
				newItem.Copy(baseItem);
				newItem.SetStackCount(count);
				newItem.SetNewMark(false);
			}
			else
			{
				if(newItem.GetId() == baseItem.GetId())
				{
					newItem.SetStackCount(newItem.GetStackCount() + count);
				}
				else
				{
					if(newItem2 == null)
					{
						SDebug.Log("Error : recvItem : " + baseItem.GetId());
						newItem2 = new _BaseItem();
						newItem2.Copy(baseItem);
						newItem2.SetStackCount(count);
						newItem2.SetNewMark(false);
					}
					else
					{
						if(newItem2.GetId() == baseItem.GetId())
						{
							SDebug.Log("Error : recvItem : " + baseItem.GetId());
							newItem2.SetStackCount( newItem2.GetStackCount() + count);
						}
						else
						{
							SDebug.Log("Error  baseItemID : " + baseItem.GetId());	
						}
					}
				}
			}
		}
				
		// The popup gets both result slots. newItem2 is null when all results share one id, and
		// both are null when ritems is empty.
		GameObject decompUI = UIHelper.GetPopUpPartsDecompUI();
		if(decompUI != null)
		{
			Popup_PartsDecompUI popUP = decompUI.GetComponent<Popup_PartsDecompUI>();
			popUP.RecvResult(newItem, newItem2);
		}
		
		GameObject itemPopUIObj = GameObject.Find("PF_PopUp_ItemUI");
		if(itemPopUIObj != null)		
		{
			PopUp_ItemUI popUI = itemPopUIObj.GetComponent<PopUp_ItemUI>();
			popUI.RecvDecomp();
		}
		
		return 1;
	}
	
	public int WaitFor_EquipPet(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.EquipPetAns ans = LitJson.JsonMapper.ToObject<NetMessages.EquipPetAns>(json);
		
		GameObject popUpObj = GameObject.Find("PF_Pet_MainUI");
		if(popUpObj != null)
		{
			Pet_MainUI itemInfo = popUpObj.GetComponent<Pet_MainUI>();
			// The equip goes to PF_Pet_MainUI with the job and slot from the reply.
			itemInfo.RecvEquip((EnumDefine.JobT)ans.charjobcd, ans.slot, ans.equippetid);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_Pet_MainUI");
		}
		
		return 1;
	}
	
	public int WaitFor_UnEquipPet(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.UnEquipPetAns ans = LitJson.JsonMapper.ToObject<NetMessages.UnEquipPetAns>(json);
		
		GameObject popUpObj = GameObject.Find("PF_Popup_PetInfoUI");
		if(popUpObj != null)
		{
			Popup_PetInfoUI itemInfo = popUpObj.GetComponent<Popup_PetInfoUI>();
			// The unequip uses the active job, not a job from the reply.
			itemInfo.RecvLift(PlayerDataManager.GetActiveJobT(), ans.equippetid);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_Popup_PetInfoUI");
		}
		
		return 1;
	}
	
	public int WaitFor_StrengthPet(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.StrengthPetAns ans = LitJson.JsonMapper.ToObject<NetMessages.StrengthPetAns>(json);
		
		PlayerDataManager.SetGold(ans.gold);
		
		GameObject strengthUI = UIHelper.GetInven_PetLvGrowthUI();
		if(strengthUI != null)
		{
			Pet_LvGrowthUI strength = strengthUI.GetComponent<Pet_LvGrowthUI> ();
			// Pet growth passes 0 where item growth passes the reply's jackpot value.
			strength.RecvLvGrowth(ans.srcpetid, ans.dpets, ans.diitems, ans.srcpetlvl, (ulong)ans.srcpetexp, 0);
		}
		else
		{
			SDebug.Log("Error : Not Found _Left_Pet_LvGrowth");
		}
		
		return 1;
	}
	
	public int WaitFor_MixPet(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.MixIPetAns ans = LitJson.JsonMapper.ToObject<NetMessages.MixIPetAns>(json);
		
		GameObject infoUI = UIHelper.GetPopUpPetInfoUI();
		if(infoUI != null)
		{
			Popup_PetInfoUI pet_LvGrowthUI = infoUI.GetComponent<Popup_PetInfoUI> ();
			// The pet info popup gets the grade, gold and consumed items when it exists. Gold is
			// not set here.
			pet_LvGrowthUI.RecvUpgradeBtn(ans.srcpetid, ans.grade, ans.gold, ans.diitems);
		}
		
		return 1;
	}
	
	public int WaitFor_SummonPet(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.SummonPetAns ans = LitJson.JsonMapper.ToObject<NetMessages.SummonPetAns>(json);
		
		GameObject itemPopUpObj = UIHelper.GetPopUpPetSummonUI();
		if(itemPopUpObj != null)
		{
			Popup_PetSummonUI petSummonUI = itemPopUpObj.GetComponent<Popup_PetSummonUI>();
			// The summon popup gets the pet code, the new pet and the consumed items when it
			// exists.
			petSummonUI.RecvSummon(ans.petcd, ans.pet, ans.diitems);
		}
		
		return 1;
	}
	
	public int WaitFor_MissionReward(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.MissionRewardAns ans = LitJson.JsonMapper.ToObject<NetMessages.MissionRewardAns>(json);
		
		GameObject missionObj = GameObject.Find("PF_MissionUI");
		GameObject remainQuestUI = GameObject.Find("PF_AchieveStepEventUI");
		
		// Each rewarded mission advances through CheckNext. The step-event UI is notified in
		// preference to the mission UI, once per entry, and each notice also sets the mail mark.
		for(int i=0; i < ans.lists.Count; i++)
		{
			PlayerDataManager.MissionInfo info = PlayerDataManager.GetMissionInfo(ans.lists[i].mcd);
			if(info != null)
			{
				info.CheckNext();
			}
			
			if(remainQuestUI != null && remainQuestUI.activeSelf)
			{
				AchieveStepEventUI mission = remainQuestUI.GetComponent<AchieveStepEventUI>();
				mission.RecvMissionReward();
				
				MailBoxUI.SetForceNewMark();
			}
			else if(missionObj != null && missionObj.activeSelf)
			{
				MissionUI mission = missionObj.GetComponent<MissionUI>();
				mission.RecvMissionReward();
				
				MailBoxUI.SetForceNewMark();
			}
			else
			{
				SDebug.Log("Error : Not Found PF_MissionUI");
			}
		}
		
		return 1;
	}
	
	public int WaitFor_MissionAllReward(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.MissionAllRewardAns ans = LitJson.JsonMapper.ToObject<NetMessages.MissionAllRewardAns>(json);
		
		GameObject missionObj = GameObject.Find("PF_MissionUI");
		
		// Each mission advances through CheckNext, and the mission UI is notified once per entry
		// only while it is active.
		for(int i=0; i < ans.lists.Count; i++)
		{
			PlayerDataManager.MissionInfo info = PlayerDataManager.GetMissionInfo(ans.lists[i].mcd);
			if(info != null)
			{
				info.CheckNext();
			}
			
			if(missionObj != null && missionObj.activeSelf)
			{
				MissionUI mission = missionObj.GetComponent<MissionUI>();
				mission.RecvMissionReward();
				
				MailBoxUI.SetForceNewMark();
			}
			else
			{
				SDebug.Log("Error : Not Found PF_MissionUI");
			}
			
		}
		
		return 1;
	}
	
	public int WaitFor_PostBoxReward(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PostBoxRewardAns ans = LitJson.JsonMapper.ToObject<NetMessages.PostBoxRewardAns>(json);
		SndManager.PlaySnd(117);
		_BaseItem newItem = null;
		
		for(int i = 0; i < ans.plist.Count; i++)
		{
			// Each entry's v is the new total for that currency, not the amount added.
			switch((EnumDefine.MailT)(ans.plist[i].t))
			{
			case EnumDefine.MailT.Min:
				{
					PlayerDataManager.SetGold(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.RUBY:
				{
					PlayerDataManager.SetRuby(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.TORCH:
				{
					PlayerDataManager.SetPlayKey(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.HORN:
				{
					PlayerDataManager.SetHorn(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.FSPOINT:
				{
					PlayerDataManager.SetFSPoint(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.INSTANTCLEARTICKET:
				{
					PlayerDataManager.SetInstantClearTicket(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.ITEM:
				{
					SDebug.Log("Error : Not EnumDefine.MailT : " + ans.plist[i].t);
				}break;
			default:
				{
					SDebug.Log("Error : Not EnumDefine.MailT : " + ans.plist[i].t);
				}break;
			}
		}
		
		// Only one item is expected. If several arrive, all are added, but newItem ends as the
		// last one and only that one is shown in the result popup.
		if(ans.itemlist.Count > 1)
		{
			SDebug.Log("Error Item Count Over : " + ans.itemlist.Count);
		}
		
		for(int i=0; i < ans.itemlist.Count; i++)
		{
			EnumDefine.ItemGroupT itemGroupT = CommonHelper.GetItemGroupTbyItemID(ans.itemlist[i].icd);			
			
			// A found item has its stack count replaced with sc, and a missing one is built and
			// added. Both are flagged through SetLastInfo(true).
			newItem = PlayerDataManager.GetItem(itemGroupT, ans.itemlist[i].iid);
			if(newItem == null)
			{
				newItem = new _BaseItem();
				CommonHelper.SetBaseItemInfo(ans.itemlist[i], ref newItem);
				
				newItem.SetLastInfo(true);
				PlayerDataManager.AddItem(newItem);
			}
			else
			{
				newItem.SetStackCount(ans.itemlist[i].sc);
				newItem.SetLastInfo(true);
			}
		}
		
		GameObject invenUI = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_07_Inventory").gameObject;
		if(invenUI != null)
		{
			bool bOldActive = invenUI.activeSelf;
			
			invenUI.SetActive( true );
			invenUI.SendMessage("Inventory_SetListInfo");
			invenUI.SetActive( bOldActive );
		}
		
		// Inven UI은 Lobby Scene에 Tab으로 존재하고, Show, hide처리 되니까 따로 무언가 처리는 필요 없음.
		
		GameObject mailBoxUI = GameObject.Find("UI Root/Camera").transform.FindChild("PF_MailBox").gameObject;
		// The mailbox is activated just long enough to show the item result before RecvAccept runs
		// for the mail, and is then returned to its old state.
		if(mailBoxUI != null)
		{
			bool bOldActive = mailBoxUI.activeSelf;
			
			mailBoxUI.SetActive( true );
			MailBoxUI mailBox = mailBoxUI.GetComponent<MailBoxUI>();
			
			if(mailBox != null)
			{
				if(newItem != null)
				{
					mailBox.ItemResultPopUp(ans.mailid, newItem, EnumDefine.PartsNoticeStageT.EVENT);
				}
				
				mailBox.RecvAccept(ans.mailid);
			}
			
			mailBoxUI.SetActive(bOldActive);
		}
		
		// The bottom menu's new-inventory mark is updated only when an item arrived, using the
		// same activate-and-restore steps.
		if(newItem != null)
		{
			GameObject menu = GameObject.Find("UI Root/Camera").transform.FindChild("Panel_UI_02_BaseBottomMenu").gameObject;
			if(menu != null)
			{
				bool bOldActive = menu.activeSelf;
				
				menu.SetActive( true );
				menu.SendMessage("UpdateNewInven");
				
				menu.SetActive(bOldActive);
			}
		}
		return 1;
	}
	
	public int WaitFor_PostBoxAllReward(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.PostBoxAllRewardAns ans = LitJson.JsonMapper.ToObject<NetMessages.PostBoxAllRewardAns>(json);
		
		SndManager.PlaySnd(117);
		
		// Currency totals are replaced exactly as in WaitFor_PostBoxReward, and the mailbox gets
		// the accepted category.
		for(int i = 0; i < ans.plist.Count; i++)
		{
			switch((EnumDefine.MailT)(ans.plist[i].t))
			{
			case EnumDefine.MailT.Min:
				{
					PlayerDataManager.SetGold(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.RUBY:
				{
					PlayerDataManager.SetRuby(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.TORCH:
				{
					PlayerDataManager.SetPlayKey(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.HORN:
				{
					PlayerDataManager.SetHorn(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.FSPOINT:
				{
					PlayerDataManager.SetFSPoint(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.INSTANTCLEARTICKET:
				{
					PlayerDataManager.SetInstantClearTicket(ans.plist[i].v);
				}break;
			case EnumDefine.MailT.ITEM:
				{
					// 전체 한방에 보내므로 Item 정보는 같은 서버 정보 처리 루틴에서 받는다.
					SDebug.Log("Error : RecvItem In RecvAllPost");
				}break;
			default:
				{
					SDebug.Log("Error : Not EnumDefine.MailT : " + ans.plist[i].t);
				}break;
			}
		}
		
		GameObject mailBoxUI = GameObject.Find("UI Root/Camera").transform.FindChild("PF_MailBox").gameObject;
		if(mailBoxUI != null)
		{
			bool bOldActive = mailBoxUI.activeSelf;			
			
			mailBoxUI.SetActive( true );
			mailBoxUI.SendMessage("RecvAllAccept", (EnumDefine.MailCategoryT)(ans.category));
			
			mailBoxUI.SetActive(bOldActive);
		}
		return 1;
	}
	
	
	public int WaitFor_LearnSkill(string json)
	{
		UIHelper.ShowWaitWnd(false);
		NetMessages.LearnSkillAns ans = LitJson.JsonMapper.ToObject<NetMessages.LearnSkillAns>(json);
		
		// Buy type 2 tracks the ruby spend as the current ruby minus money. The skill upgrade UI
		// then gets the job, skill, level and payment when it is found.
		if(ans.buytype == 2)
		{
			TapjoyHelper.TrackEvent_UseRubyInEtc(TapjoyHelper.UseRubyEtcT.Etc_SkillUpgrade, PlayerDataManager.GetRuby() - ans.money);
		}
		
		GameObject skillUpgradeUIObj = GameObject.Find("PF_SkillUpgradeUI");
		if(skillUpgradeUIObj != null)
		{
			SkillUpgradeUI skillUpgradeUI = skillUpgradeUIObj.GetComponent<SkillUpgradeUI>();
			skillUpgradeUI.RecvLearnSkill((EnumDefine.JobT)ans.charjobcd, ans.skillcd, ans.skilllvl, (EnumDefine.BuyT)ans.buytype, ans.money);
		}
		else
		{
			SDebug.Log("Error : Not Found PF_SkillUpgradeUI");
		}
		
		return 1;
	}
}
