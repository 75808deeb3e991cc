/*
 * Builds one typed request object per game-server command and sends it at once through a new
 * HttpClient tagged with an HttpCmdProtocol code. Most senders first show the blocking wait window
 * and then send only if the acctid stored in SPlayerPrefs is above zero. When no account is
 * stored, such a call shows that window and sends nothing. Request fields come from the caller's
 * arguments, from PlayerDataManager, from global flags in GeneralDefine, or from SDK and UI state
 * read at send time, such as friend lists and potion counts. A few senders also write into
 * CommonHelper before sending so the matching response handler can read those values. Code reaches
 * the senders through the lazily found or created Instance, which also owns the HttpDispatcher
 * that GetHttpDispatcher returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

using NetMessages;
using ServerDefine;

/// <summary>
/// MonoBehaviour that builds each request object for the game server and hands it to an HttpClient
/// with its command code. Every SendMsg_ method creates a fresh request and client and sends it at
/// once; this class keeps no queue, retry or record of what is pending.
/// </summary>
public class HttpSendHelper : MonoBehaviour
{
    #region ========= Create & Destroy =========

    /// <summary>
    /// The initializer runs once per component, so a second HttpSendHelper placed in a scene gets
    /// its own dispatcher. The dispatcher callers share is the one on whichever object Instance
    /// settles on. Nothing in this class assigns the field again, so that reference does not change
    /// for the component's lifetime.
    /// </summary>
    private HttpDispatcher httpDispatcher = new HttpDispatcher();

    /// <summary>
    /// Cached singleton reference. It stays null until the first access of Instance.
    /// </summary>
    private static HttpSendHelper instance = null;
    /// <summary>
    /// Read this only on Unity's main thread. The first access may call FindObjectOfType, create a
    /// GameObject and add a component, and Unity allows those calls only on the main thread. After
    /// that, every SendMsg_ method is reached through the returned component.
    /// </summary>
    public static HttpSendHelper Instance
    {
        // Lazy lookup. An instance already in the scene is reused first, so placing the component
        // by hand does not create a second copy. A new GameObject is created only when none is
        // found.
        get
        {
            // Once a live reference is cached, later reads return it without searching the scene.
            // The search cost is paid only on the first access, or again after the cached object
            // has been destroyed.
            if (instance == null)
            {
                // FindObjectOfType returns null when no active instance exists. The next check
                // covers that case.
                instance = (HttpSendHelper)GameObject.FindObjectOfType(typeof(HttpSendHelper));
                if (instance == null)
                {
                    // The new object is not marked DontDestroyOnLoad here, so a scene load can
                    // destroy it. After that, the cached reference is a destroyed object that
                    // Unity's overloaded == treats as null, and the next access creates or finds a
                    // new one.
                    instance = new GameObject("HttpSendHelper Singleton").AddComponent<HttpSendHelper>();
                }
            }
            // The getter does not return null. If the scene search finds nothing, the branch above
            // creates and caches a new component before this return.
            return instance;
        }
    }

    #endregion

    #region ========= Get =========

    /// <summary>
    /// Every instance owns one HttpDispatcher, created with the field initializer. Callers get that
    /// same object each time.
    /// </summary>
    public HttpDispatcher GetHttpDispatcher()
    {
        return httpDispatcher;
    }

    #endregion

    // 900번대 디버그용 ========================================================================

    public void SendMsg_DataCheck(int type, string msg)
    {
        // Debug report. It runs without the acctid > 0 guard used by most senders, so it also goes
        // out before login, with whatever acctid is stored (0 if none).
        DataCheckReq req = new DataCheckReq();
        // The debug report reads acctid straight from preferences, not from PlayerDataManager, so
        // it can be built before any player data is loaded.
        req.acctid = SPlayerPrefs.GetInt("acctid");
        // type and msg are copied into the request unchanged. This method gives them no meaning of
        // its own, so their interpretation belongs to the caller and the receiving side.
        req.type = type;
        req.msg = msg;
        // Pattern repeated in every sender: a new HttpClient per call, built from
        // NetworkCheckManager.Instance, the HttpCmdProtocol value cast to int, and the request
        // object. Nothing in this class keeps the client after Request returns, so two quick calls
        // create two independent clients.
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DATA_CHECK, req);
        // No wait window is shown for this report, so sending it never blocks the screen, even
        // when it goes out in the middle of other UI work.
        httpClient.Request();
    }


    // 100번대 메시지 ========================================================================

    public void SendMsg_mispRegister(string accesstoken, string idtoken, string nonce)
    {
        // Account-link request. It takes acctid and nickname from PlayerDataManager, not from
        // SPlayerPrefs, so it depends on those being loaded before the call.
        MispRegisterReq req = new MispRegisterReq();
        // Both tokens are passed straight through. This method does not inspect, trim or validate
        // them, so an empty or null token reaches the request as it is.
        req.accesstoken = accesstoken;
        req.idtoken = idtoken;
        req.acctid = PlayerDataManager.GetAccountID();
        req.nickname = PlayerDataManager.GetNickName(); 
        // nonce travels in the same request as the two tokens, exactly as the caller supplied it,
        // with no transformation on the client.
        req.nonce = nonce;
        // Most requests carry the build platform as an int taken from the global setting, so the
        // server can tell which client sent them.
        req.platform = (int)GeneralDefine.m_PlatformT;
        // Like the other account-link and authentication senders up to SendMsg_authZalmeVia, this
        // one has neither a wait window nor the stored-acctid guard. It can therefore be called at
        // any stage of the login flow, whether or not an account id is stored.
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_MISP_REGISTER, req);
        httpClient.Request();
    }

    public void SendMsg_mispTransfer(string accesstoken, string idtoken)
    {
        // Sends only the tokens and the platform, with no account id. The server has to identify
        // the account from the tokens.
        MispTransferReq req = new MispTransferReq();
        // Only the two tokens and the platform go out. No acctid is read here, either from
        // preferences or from PlayerDataManager.
        req.accesstoken = accesstoken;
        req.idtoken = idtoken;
        req.platform = (int)GeneralDefine.m_PlatformT;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_MISP_TRANSFER, req);
        // Sent at once without a guard, so a transfer can be requested even when no acctid is
        // stored on this device.
        httpClient.Request();
    }
    
    /// <summary>
    /// Login path through an external platform. It sends no wait window, so the caller has to
    /// handle any blocking UI.
    /// </summary>
    public void SendMsg_authPlayPark(string masterid, string token)
    {
        AuthPlayParkReq req = new AuthPlayParkReq();
        req.masterid = masterid;
        req.token = token;
        // platform is the global build platform cast to int, the same value most later requests
        // carry. It is read at send time, so it reflects whatever GeneralDefine holds at that
        // moment.
        req.platform = (int)GeneralDefine.m_PlatformT;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_AUTHPLAYPARK, req);
        httpClient.Request();
    }

    /// <summary>
    /// Sends masterid and the platform only. Unlike SendMsg_authPlayPark there is no token field to
    /// fill, and, as with the other auth calls, no wait window and no guard.
    /// </summary>
    public void SendMsg_authJalvaZa(string masterid)
    {
        AuthJalvaZaReq req = new AuthJalvaZaReq();
        req.masterid = masterid;
        req.platform = (int)GeneralDefine.m_PlatformT;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_AUTHJALVAZA, req);
        httpClient.Request();
    }

    /// <summary>
    /// Pairs masterid with transferid in one RegisterJalvaZaReq. Both strings go out exactly as
    /// given, with the platform added from the global setting.
    /// </summary>
    public void SendMsg_registerJalvaZa(string masterid, string transferid)
    {
        RegisterJalvaZaReq req = new RegisterJalvaZaReq();
        req.masterid = masterid;
        req.transferid = transferid;
        req.platform = (int)GeneralDefine.m_PlatformT;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_REGISTERJALVAZA, req);
        httpClient.Request();
    }
    
    /// <summary>
    /// Same three fields as SendMsg_authPlayPark, but built as ZalmeViaAuthReq and sent under
    /// HTTP_CMD_ZALMEVIA_AUTH, so only the request type and command code tell the two apart.
    /// </summary>
    public void SendMsg_authZalmeVia(string masterid, string token)
    {
        ZalmeViaAuthReq req = new ZalmeViaAuthReq();
        req.masterid = masterid;
        req.token = token;
        req.platform = (int)GeneralDefine.m_PlatformT;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ZALMEVIA_AUTH, req);
        httpClient.Request();
    }

	/// <summary>
	/// Sends a fixed promotion value of 0 and shows the wait window first. The response handler is
	/// expected to close it.
	/// </summary>
	public void SendMsg_PromotionCheck()
	{
        // There is no stored-acctid guard here, so the promotion check goes out even when no
        // account exists yet on the device.
        UIHelper.ShowWaitWnd();
        PromotionCheckReq req = new PromotionCheckReq();
        req.promotion = 0;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PROMOTION_CHECK, req);
		httpClient.Request();
	}

    /// <summary>
    /// Sends the maintenance and server-on flags that the caller passes in, together with the wait
    /// window.
    /// </summary>
    public void SendMsg_NetworkStatus(int maintence, int serveron)
    {
        // As with the promotion check, there is no acctid guard, so this status request can be
        // sent before login. Both flags come from the caller, not from any stored state.
        UIHelper.ShowWaitWnd();
        NetStatusReq req = new NetStatusReq();
        // The parameter spelled maintence is copied into the field maintenance. serveron is copied
        // as it is.
        req.maintenance = maintence;
        req.serveron = serveron;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_NETWORK_STATUS, req);
        httpClient.Request();
    }

    /// <summary>
    /// Version check. It sends the platform with the client version so the server can judge each
    /// platform's build on its own.
    /// </summary>
    public void SendMsg_Version(int version)
    {
        // The version check also skips the stored-acctid guard, so it can be sent at startup
        // before any account is stored.
        UIHelper.ShowWaitWnd();

        VersionReq req = new VersionReq();
        req.platform = (int)GeneralDefine.m_PlatformT;
        // version is the caller's integer, sent unchanged. Any comparison against a required
        // version happens outside this method, since nothing here looks at the value.
        req.version = version;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_VERSION, req);
        httpClient.Request();
    }

	/// <summary>
	/// The account key is sent in the field named kakaoid, whatever login system produced id.
	/// </summary>
	public void SendMsg_CreateAccount(string id)
	{
        // No stored-acctid guard, so account creation can be requested when preferences hold no
        // account id at all.
        UIHelper.ShowWaitWnd();
        CreateAccountReq req = new CreateAccountReq();
        req.kakaoid = id;
        req.platform = (int)GeneralDefine.m_PlatformT;
        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CREATE_ACCOUNT, req);
		httpClient.Request();
	}

    /// <summary>
    /// Nickname creation. masterid starts empty and is filled below from the active login system,
    /// so a case that matches nothing sends an empty masterid.
    /// </summary>
    public void SendMsg_CreateNickName(int acctid, string nickname, EnumDefine.PlatformT platform, EnumDefine.MarketT market, string pushkey)
    {
        // Takes acctid from its argument instead of preferences and has no stored-acctid guard, so
        // it sends whatever acctid the caller passes, 0 included.
        UIHelper.ShowWaitWnd();
        CreateNickNameReq req = new CreateNickNameReq();
        req.acctid = acctid;
        req.nickname = nickname;
        // platform and market come from the arguments here, not from GeneralDefine.m_PlatformT, so
        // the caller decides which values are reported. The enum values are cast to int.
        req.platform = (int)platform;
        req.market = (int)market;
        // pushkey is copied unchanged. An empty or null key is not replaced with anything on the
        // client.
        req.pushkey = pushkey;
        req.masterid = string.Empty;

        // With the global login system on, masterid comes from the login type saved in
        // preferences. A missing value reads as -1, which matches no case and so reaches the error
        // log.
        if(true == GeneralDefine.m_UseGlobalLoginSystem)
        {
	        EnumDefine.GLLoginT glLoginT = (EnumDefine.GLLoginT)SPlayerPrefs.GetInt("GL_LoginType", -1);

            // The Facebook id is used only while the SDK reports it is logged in. A saved Facebook
            // type with an expired session falls through to the error branch.
            if(glLoginT == EnumDefine.GLLoginT.Facebook && true == FB.IsLoggedIn)
		    {
			    // FB.UserId is read at send time, so the id sent belongs to whichever Facebook
			    // user is logged in when this line runs.
			    req.masterid = FB.UserId;
		    }
		    else if(glLoginT == EnumDefine.GLLoginT.GooglePlus && true == GPGHelper.IsLoggedIn)
		    {
			    // The Google path uses the Social API's local user id, as the existing comment
			    // notes, not an id token.
			    req.masterid = Social.localUser.id;	// getIdToken returns the wrong string so we use the weaker version
		    }
            else if(glLoginT == EnumDefine.GLLoginT.Guest)
		    {
                // The guest path uses the device UUID held by InitScene, so a guest account is
                // tied to that value.
                req.masterid = InitScene.m_UUID;
		    }
            else
            {
                // Logs only and sends the request anyway, with masterid still empty.
                SDebug.Log("Error SendMsg_CreateNickName - glLoginT : " + glLoginT);
            }
	    }
        else
        {
            // Without the global login system, the nickname itself is used as masterid.
            req.masterid = nickname;
	    }

        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CREATE_NICKNAME, req);
        httpClient.Request();
    }

    /// <summary>
    /// The nickname comes from PlayerDataManager rather than from a parameter, so it must already
    /// be set, normally from the nickname step.
    /// </summary>
    public void SendMsg_ChoiceCharacter(int acctid, int charjobcd, int hairIndex, int faceIndex)
    {
        // Like nickname creation, this has no stored-acctid guard and sends the acctid argument as
        // given, so it also runs when preferences hold no account.
        UIHelper.ShowWaitWnd();
        ChoiceCharacterReq req = new ChoiceCharacterReq();
        req.acctid = acctid;
        req.charjobcd = charjobcd;
        req.nickname = PlayerDataManager.GetNickName();
        // hairIndex and faceIndex go into the fields headcd and facecd. They are copied without a
        // range check on the client.
        req.headcd = hairIndex;
        req.facecd = faceIndex;
        req.platform = (int)GeneralDefine.m_PlatformT;

        HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHOICE_CHAR, req);
        httpClient.Request();
    }


    public void SendMsg_Login(int acctid, string picspath, EnumDefine.JobT jobT, string cookie, bool bMispTrans = false)
    {
        // The wait window is shown before the acctid check. If no account is stored, nothing is
        // sent and the window is not closed here.
        UIHelper.ShowWaitWnd();

        // Guard shared by almost every sender below: a stored acctid of 0 or less, which means not
        // logged in, turns the call into a no-op.
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LoginReq req = new LoginReq();
            // acctid comes from the argument, not from preferences. The guard above only checks
            // that some account is stored.
            req.acctid = acctid;
            // picspath and cookie are strings passed through unchanged. job is the JobT enum cast
            // to int, so its numeric value is what the server sees.
            req.picspath = picspath;
            req.job = (int)jobT;
            req.cookie = cookie;
            req.platform = (int)GeneralDefine.m_PlatformT;
            // Saves the transfer flag in shared state before the send, so the login response
            // handler can read it.
            CommonHelper.GetSetMispTrans = bMispTrans;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_Login, req);
            httpClient.Request();
        }
    }

    public void SendMsg_BuyCharacter(int charjobcd, string nickname, int hairIndex, int faceIndex)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            BuyCharacterReq req = new BuyCharacterReq();
            // The account id is read again from preferences instead of being passed in, so it
            // always matches the value the guard checked.
            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.charjobcd = charjobcd;
            // nickname is taken from the argument here, whereas SendMsg_ChoiceCharacter reads it
            // from PlayerDataManager. A second character can therefore carry a name other than the
            // stored one.
            req.nickname = nickname;
            // The hair and face indexes map to headcd and facecd, the same fields
            // SendMsg_ChoiceCharacter fills.
            req.headcd = hairIndex;
            req.facecd = faceIndex;
            req.platform = (int)GeneralDefine.m_PlatformT;

            // Its command constant has the HTTP_CHR_ prefix rather than HTTP_CMD_. Like every
            // other command it is cast to int before being handed to HttpClient.
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CHR_BUYCHARACTER, req);
            httpClient.Request();
        }
    }

    public void SendMsg_CountCharacter(EnumDefine.PlatformT platform, EnumDefine.MarketT market, string pushkey)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            CountCharacterReq req = new CountCharacterReq();
            // Unlike SendMsg_CreateNickName, this reads acctid from preferences while still taking
            // platform, market and pushkey from the caller.
            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.platform = (int)platform;
            // The doubled semicolon is an empty statement with no effect.
            req.market = (int)market; ;
            req.pushkey = pushkey;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_COUNT_CHAR, req);
            httpClient.Request();
        }
    }

    public void SendMsg_LeaveGame()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Only this sender logs on both branches, which helps trace whether the leave request
            // actually went out.
            SDebug.Log("SendMsg_LeaveGame");
            LeaveGameReq req = new LeaveGameReq();
            // Identifies the player by the Kakao id from KakaoManager, not by acctid.
            req.kakaoid = KakaoManager.GetMyKakaoID();
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LEAVE_GAME, req);
            httpClient.Request();
        }
        else
        {
            // No request goes out on this branch, and the wait window shown above stays open.
            SDebug.Log("SendMsg_LeaveGame : accitid = null");
        }
    }

    public void SendMsg_ReturnGame()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Mirrors SendMsg_LeaveGame with ReturnGameReq and HTTP_CMD_RETURN_GAME, including the
            // Kakao id, but logs nothing on either branch.
            ReturnGameReq req = new ReturnGameReq();
            // Like leave, return identifies the player by Kakao id.
            req.kakaoid = KakaoManager.GetMyKakaoID();
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RETURN_GAME, req);
            httpClient.Request();
        }
    }


    // 100번대 옵션 ========================================================================
    public void SendMsg_KaKaoOption(int optiontype, int optionvalue)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            KaKaoOptionReq req = new KaKaoOptionReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // optiontype and optionvalue are plain ints copied as given. This method does not map
            // them to any particular setting.
            req.optiontype = optiontype;
            req.optionvalue = optionvalue;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_KAKAOOPTION, req);
            httpClient.Request();
        }
    }

    // 200번대 SNS ========================================================================

    // SNS가 카카오일때는 받아온 카카오 아이디로
    // SNS가 페이스북일때는 받아온 페이스 북 아이디로 친구 리스트 갱신

    public void SendMsg_KakaoFriendList()
    {
        // Friend-list sync. It sends the ids of friends taken from the active social SDK's
        // app-friend list.
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // acctid here is read from preferences, the same value the guard has just checked.
            KakaoFriendListReq req = new KakaoFriendListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // snsid is the Facebook user id only when Facebook is enabled, and an empty string
            // otherwise.
            if(true == GeneralDefine.m_UseFaceBook)
            {
                req.snsid = FB.UserId;
            }
            else
            {
                req.snsid = String.Empty;
            }

            // First pass: count the non-null friends so the array below can be sized exactly. The
            // second pass has to skip the same nulls, or the indexes would run past the end.
            int count = 0;
            // Kakao is checked before Facebook. If both flags are on, only Kakao friends are sent,
            // but snsid still carries the Facebook id.
            if(true == GeneralDefine.m_UseKakao)
            {
                KakaoManager.Friend f = null;
                // Count is read once before the loop, so this pass walks a fixed number of
                // entries, which is the number it had when the pass began.
                int total = KakaoManager.Instance.appFriends.Count;
                for (int i = 0; i < total; ++i)
                {
                    f = KakaoManager.Instance.appFriends[i];
                    
                    if (f == null)
                    {
                        // A null entry is skipped without being counted, so it never reserves a
                        // slot in the array sized below.
                        continue;
                    }
                    
                    ++count;
                }
            }
            else if(true == GeneralDefine.m_UseFaceBook)
            {
                FacebookManager.Friend f = null;
                // The Facebook list is reached through FacebookManager's static member, while the
                // Kakao list goes through KakaoManager.Instance.
                int total = FacebookManager.appFriends.Count;
                for (int i = 0; i < total; ++i)
                {
                    f = FacebookManager.appFriends[i];

                    if (f == null)
                    {
                        continue;
                    }

                    ++count;
                }
            }

            // Size is the non-null count. With neither SDK enabled the count is 0, so an empty
            // list is sent, not null.
            req.kakaolist = new string[count];

            if (true == GeneralDefine.m_UseKakao)
            {
                // k moves only for non-null entries, so ids stay packed with no gaps. For example,
                // with entries [A, null, B] the count is 2 and the list becomes [A.userid,
                // B.userid].
                int k = 0;
                KakaoManager.Friend f = null;
                // total is read again for the second pass. Each pass uses the count at its own
                // start, and the two passes must agree on the non-null entries for k to stay
                // within the array.
                int total = KakaoManager.Instance.appFriends.Count;
                for (int i = 0; i < total; ++i)
                {
                    f = KakaoManager.Instance.appFriends[i];

                    if (f == null)
                    {
                        continue;
                    }

                    // Ids are sent in the field named kakaolist whichever SDK they came from.
                    req.kakaolist[k] = f.userid;
                    ++k;
                }
            }
            else if(true == GeneralDefine.m_UseFaceBook)
            {
                // Same packing as the Kakao branch. It relies on the Facebook list being the same
                // between the two passes; if it changed in between, k could go past the array.
                int k = 0;
                FacebookManager.Friend f = null;
                int total = FacebookManager.appFriends.Count;
                for (int i = 0; i < total; ++i)
                {
                    f = FacebookManager.appFriends[i];

                    if (f == null)
                    {
                        continue;
                    }

                    req.kakaolist[k] = f.userid;
                    ++k;
                }
            }

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_KAKAOFRIENDLIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Requests the server-side friend list for the stored account.
    /// </summary>
    public void SendMsg_FriendList()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            FriendListReq req = new FriendListReq();
            // The server-side friend list needs only the stored acctid. No SDK state or friend ids
            // are read for this request, unlike SendMsg_KakaoFriendList.
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_FRIENDLIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// charlvl is sent so the server can pick recommended friends by level.
    /// </summary>
    public void SendMsg_RecommendFriends(int charlvl)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RecommendFriendsReq req = new RecommendFriendsReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.charlvl = charlvl;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RECOMMEND_FRIENDS, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Sends both the id and the nickname of the player being invited.
    /// </summary>
    public void SendMsg_InviteFriend(int invitedid, string invitednm)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            InviteFriendReq req = new InviteFriendReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.invitedid = invitedid;
            req.invitednm = invitednm;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INVITE_FRIEND, req);
            httpClient.Request();
        }
    }

    public void SendMsg_AcceptFriend(int acceptid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            AcceptFriendReq req = new AcceptFriendReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // acceptid is the other player's id. The caller is identified by the stored acctid on
            // the line above, so the two ids in the request always belong to different roles.
            req.acceptid = acceptid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ACCEPT_FRIEND, req);
            httpClient.Request();
        }
    }

    public void SendMsg_RejectFriend(int rejectid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RejectFriendReq req = new RejectFriendReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // rejectid is the other player's id, paired with the caller's stored acctid as in the
            // accept request.
            req.rejectid = rejectid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_REJECT_FRIEND, req);
            httpClient.Request();
        }
    }

    public void SendMsg_DeleteFriend(int deleteid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            DeleteFriendReq req = new DeleteFriendReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // deleteid names the other player, paired with the caller's stored acctid. Accept,
            // reject and delete share this two-id layout and differ only in request type and
            // command.
            req.deleteid = deleteid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DELETE_FRIEND, req);
            httpClient.Request();
        }
    }

    public void SendMsg_FindFriend(string findnicknm)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            FindFriendReq req = new FindFriendReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The search text goes into nicknm exactly as typed. An empty string is sent as it is;
            // nothing here filters it out.
            req.nicknm = findnicknm;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_FIND_FRIEND, req);
            httpClient.Request();
        }
    }


    /// <summary>
    /// Sends the active character's job and the nickname along with the gift, so the receiver's
    /// side can show who sent it.
    /// </summary>
    public void SendMsg_GiveFriendPt(int recvid)
	{        
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GiveFriendPtReq req = new GiveFriendPtReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The job code comes from the active character, not from an argument, so the job sent
            // with the gift is whichever character is active at send time.
            req.charjobcd = (int)PlayerDataManager.GetActiveJobT();
            req.recvid = recvid;
            req.nicknm = PlayerDataManager.GetNickName();
            
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GIVE_FRIEND_PT, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// snsflg carries the friend-list type cast to int, which picks the list the bulk gift goes to.
    /// </summary>
    public void SendMsg_GiveFriendAllPt(EnumDefine.FriendListT listT)
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GiveFriendAllPtReq req = new GiveFriendAllPtReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.charjobcd = (int)PlayerDataManager.GetActiveJobT();
            req.nicknm = PlayerDataManager.GetNickName();
            req.snsflg = (int)listT;
            
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GIVE_FRIEND_ALL_PT, req);
            httpClient.Request();
        }
	}

    public void SendMsg_KakaoInviteFriend()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            KakaoInviteFriendReq req = new KakaoInviteFriendReq();
            // Only acctid is sent. No friend id or list goes with this invite request, unlike
            // SendMsg_InviteFriend, which names one player.
            req.acctid = SPlayerPrefs.GetInt("acctid");
            
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_FRIEND_INVITE, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Includes the platform. The other friend calls do not.
    /// </summary>
    public void SendMsg_LindFriendPt()
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LindFriendPtReq req = new LindFriendPtReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The platform is read from the global setting at send time.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LIND_FRIEND_PT, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// The list requests below send only acctid and all show the wait window.
    /// </summary>
    public void SendMsg_StageList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            StageListReq req = new StageListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_STAGE_LIST, req);
            // Same shape as the rest of this list group: stored acctid only, request type and
            // command code chosen per list.
            httpClient.Request();
        }
    }

    public void SendMsg_ItemList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ItemListReq req = new ItemListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ITEM_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Reuses ItemListReq with its own command, so the command code alone decides which item list
    /// is returned.
    /// </summary>
    public void SendMsg_InstanceItemList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ItemListReq req = new ItemListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INSTANCE_ITEM_LIST, req);
            httpClient.Request();
        }
    }

	/// <summary>
	/// Same ItemListReq again, told apart only by the rune command code.
	/// </summary>
	public void SendMsg_RuneItemList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ItemListReq req = new ItemListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RUNE_ITEM_LIST, req);
            httpClient.Request();
        }
    }

	public void SendMsg_PetList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PetListReq req = new PetListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PET_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_SkillList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SkillListReq req = new SkillListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SKILL_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_MissionList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            MissionListReq req = new MissionListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_MISSION_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PostBoxList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PostBoxListReq req = new PostBoxListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSTBOX_LIST, req);
            httpClient.Request();
        }
    }
    
    /// <summary>
    /// Looks up another player. acctid is set to the target's id, not the caller's, even though the
    /// guard checks the caller's stored id.
    /// </summary>
    public void SendMsg_PlayerInfo(int findacctid, int state)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
			PlayerInfoReq req = new PlayerInfoReq();
			req.acctid = findacctid;
			// state is copied as given next to the target account id. The caller's own id is not
			// in the request at all.
			req.state = state;
            
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PLAYER_INFO, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// acctid is the target account here too, with job and name choosing which character's info is
    /// returned.
    /// </summary>
    public void SendMsg_CharacterInfo(int findacctid, int jobcd, string nm)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            CharacterInfoReq req = new CharacterInfoReq();
            req.acctid = findacctid;
            req.jobcd = jobcd;
            // nm is the character name string. The request has no field for the caller's id.
            req.nm = nm;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHARACTER_INFO, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Sends the review flag along with the platform.
    /// </summary>
    public void SendMsg_Review(int reviewflg)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ReviewReq req = new ReviewReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // reviewflg is copied as given, so the flag's values are decided by the caller.
            req.reviewflg = reviewflg;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_REVIEW, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// The caller chooses whether to block with the wait window. This is used for background
    /// refreshes.
    /// </summary>
    public void SendMsg_EventDay(bool bShowWaitWnd)
    {
        if (bShowWaitWnd == true)
        {
            UIHelper.ShowWaitWnd();
        }

        // Stores the choice before the send so the response handler knows whether there is a wait
        // window to close. It is stored even when the guard below stops the send.
        CommonHelper.GetShowWaitWnd = bShowWaitWnd;

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            EventDayReq req = new EventDayReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // Carries the session key. Most requests here do not.
            req.skey = PlayerDataManager.GetSessionKey();
            // The platform goes with the session key and acctid.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_EVENTDAY, req);
            httpClient.Request();
        }
    }

    public void SendMsg_CostumeItemList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            CostumeItemListReq req = new CostumeItemListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_COSTUME_ITEM_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_ChallengeList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChallengeListReq req = new ChallengeListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHALLENGE_LIST, req);
            httpClient.Request();
        }
    }
    
    /// <summary>
    /// This sender and the next three show no wait window, so they can run in the background
    /// without blocking the UI.
    /// </summary>
    public void SendMsg_ChallengeComplete(int challendcd)
    {
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChallengeCompleteReq req = new ChallengeCompleteReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The challenge code is sent in the field chcd.
            req.chcd = challendcd;
            // Unlike the plain list requests, completion also carries the platform.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHALLENGE_COMPLETE, req);
            httpClient.Request();
        }
    }
    
    public void SendMsg_FreeGatcha()
    {
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            FreeGatchaReq req = new FreeGatchaReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // Free gacha sends the platform too, and like the challenge completion it shows no
            // wait window.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_FREE_GATCHA, req);
            httpClient.Request();
        }
    }
   
    public void SendMsg_WaitRoomList()
    {
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            WaitRoomListReq req = new WaitRoomListReq();
            // Only acctid goes into the wait-room request, under HTTP_CMD_WAIT_ROOM.
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_WAIT_ROOM, req);
            httpClient.Request();
        }
    }
   
    public void SendMsg_RubyHistory()
    {
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RubyHistoryReq req = new RubyHistoryReq();
            // Ruby history also sends only acctid, and like the three senders before it shows no
            // wait window.
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RUBY_HISTORY, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PlayCnt()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Play-count list: the stored acctid only, with the wait window up while it runs.
            PlayCntReq req = new PlayCntReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PLAYCNT_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_TutorialStep(int curStep)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            TutorialStepReq req = new TutorialStepReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // curStep goes out as given. No comparison with an earlier step is made on the client.
            req.step = curStep;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_TutorialStep, req);
            httpClient.Request();
        }
    }

    public void SendMsg_TimeEvtList()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            TimeEvtListReq req = new TimeEvtListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_TIME_EVENT_LIST, req);
            httpClient.Request();
        }
    }

	/// <summary>
	/// Stores the gacha flag and shop type before the guard, so they change even when no request is
	/// sent. The response handler reads them.
	/// </summary>
	public void SendMsg_Shop(EnumDefine.ShopT shopT, int shopid, EnumDefine.JobT jobT, int priceType = 1, bool tutorialGacha = false)
	{
        CommonHelper.GetTutorialGacha = tutorialGacha;
        CommonHelper.SetCurShopT(shopT);

        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
			ShopReq req = new ShopReq();
			req.acctid = SPlayerPrefs.GetInt("acctid");
			// shopid is copied unchanged; it is the only field that names which product is being
			// bought.
			req.shopid = shopid;
			req.charjobcd = (int)jobT;
            // priceType is 1 when the caller leaves it out. The value is passed through without
            // any mapping.
            req.pricetype = priceType;
            req.platform = (int)GeneralDefine.m_PlatformT;

            // Sends the level of the active hero, not of jobT, so a different character's level
            // goes out when the two differ. A null hero info here throws before the send.
            PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());
            // m_Lv comes from the hero info fetched on the line above and is sent as stored,
            // whatever its value.
            req.charlvl = heroInfo.m_Lv;
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SHOP, req);
			httpClient.Request();
        }
	}

    /// <summary>
    /// In-app purchase: the store's receipt json and signature are passed through unchanged for the
    /// server to verify. The platform and market come from the caller, not from the global setting.
    /// </summary>
    public void SendMsg_Shop_Package(string marketID, EnumDefine.JobT jobT, int platform, int market, string originaljson, string signature)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ShopPackageReq req = new ShopPackageReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // marketID goes into mkid unchanged, next to the job the purchase is made for.
            req.mkid = marketID;
            req.charjobcd = (int)jobT;
            // Level comes from the active job, as in SendMsg_Shop.
            PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT());
            req.charlvl = heroInfo.m_Lv;
			// platform and market are the caller's ints, so an in-app purchase reports what the
			// caller supplies even if it differs from GeneralDefine.m_PlatformT.
			req.platform = platform;
			req.market = market;
            // kakaoid is filled from KakaoManager on this purchase, whichever login system is
            // active.
            req.kakaoid = KakaoManager.GetMyKakaoID();
			req.originaljson = originaljson;
			req.signature = signature;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SHOP_PACKAGE, req);
            httpClient.Request();
        }
    }

    public void SendMsg_Shop_Package_List()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ShopPackageListReq req = new ShopPackageListReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // country is the sub-language cast to int, so the package list follows the language
            // setting rather than the region.
            req.country = (int)PlayerDataManager.GetSubLanguage();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SHOP_PACKAGE_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Sends only acctid. The server works out which purchases to verify.
    /// </summary>
    public void SendMsg_Verify_Billing_ForTW()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            VerifyBillingForTWReq req = new VerifyBillingForTWReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_VERIFY_BILLING_FOR_TW, req);
            httpClient.Request();
        }
    }

    ///////////////////////////////////////////
    //
    // 길드 Web 통신 메소드
    //

    /// <summary>
    /// 길드 창설
    /// </summary>
    public void SendMsg_CreateGuild(int markcd1, int markcd2, string guildnm)
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Creating a guild sends the caller's nickname as the master name.
            CreateGuildReq req = new CreateGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // markcd1 and markcd2 are the two mark codes for the new guild, sent as given.
            req.markcd1 = markcd1;
            req.markcd2 = markcd2;
            req.guildnm = guildnm;
            req.guildmasternm = PlayerDataManager.GetNickName();
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CREATE_GUILD, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 해산 요청 ( 군주 )
    /// </summary>
	public void SendMsg_DisbandGuild(int guildid)
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            DisbandGuildReq req = new DisbandGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // guildid is the caller's value. The request pairs it with the stored acctid and the
            // platform.
            req.guildid = guildid;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DISBAND_GUILD, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// 길드 마크 변경
    /// </summary>
    public void SendMsg_ChangeGuildMark(int guildid, int markcd1, int markcd2)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangeGuildMarkReq req = new ChangeGuildMarkReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // Both mark codes are always sent together, even when the caller changes only one of
            // them.
            req.markcd1 = markcd1;
            req.markcd2 = markcd2;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHANGE_GUILD_MARK, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 이름 변경
    /// </summary>
    public void SendMsg_ChnageGuildName(int guildid, string guildnm)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangeGuildNameReq req = new ChangeGuildNameReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // The new name goes into guildnm unchanged. The client makes no length or character
            // check.
            req.guildnm = guildnm;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHANGE_GUILD_NAME, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 가입 요청
    /// </summary>
    public void SendMsg_JoinGuildMember(int guildid, int acctid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // acctid comes from the argument, not from the stored id, so the caller chooses which
            // account applies.
            JoinGuildMemberReq req = new JoinGuildMemberReq();

            req.acctid = acctid;
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_JOIN_GUILD_MEMBER, req);
            httpClient.Request();

        }
    }

    /// <summary>
    /// 길드 가입 승인 ( 부/군주 )
    /// </summary>
    public void SendMsg_AcceptGuildMember(int guildid, int acceptacctid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            AcceptGuildMemberReq req = new AcceptGuildMemberReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // acceptacctid is the applicant's account. The member who approves is identified by
            // the stored acctid above it.
            req.acceptacctid = acceptacctid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ACCEPT_GUILD_MEMBER, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 가입 거부 ( 부/군주 )
    /// </summary>
    public void SendMsg_RejectGuildMember(int guildid, int rejectacctid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RejectGuildMemberReq req = new RejectGuildMemberReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // rejectacctid is the applicant being turned down, next to the stored acctid of the
            // member who rejects.
            req.rejectacctid = rejectacctid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_REJECT_GUILD_MEMBER, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 멤버 리스트 요청 
    /// </summary>
    public void SendMsg_GuildMemberList(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GuildMemberListReq req = new GuildMemberListReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // guildid picks which guild's members are listed. The stored acctid goes with it.
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GUILD_MEMBER_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 승인 대기 멤버 리스트 요청 ( 부/군주 )
    /// </summary>
    public void SendMsg_JoinGuildMemberList(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            JoinGuildMemberListReq req = new JoinGuildMemberListReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The pending-join list has its own request type and command but the same two fields
            // as the member list.
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_JOIN_GUILD_MEMBER_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 스킬 리스트 요청
    /// </summary>
    public void SendMsg_GuildSkillList(int guildid, EnumDefine.RequestGuildSkillListT type)
    {
        // Background refreshes skip the wait window. Every other type shows it. The type is also
        // sent so the response can be handled the same way.
        if (type != EnumDefine.RequestGuildSkillListT.IN_BACKGROUND)
            UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GuildSkillListReq req = new GuildSkillListReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            req.type = (int)type;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GUILD_SKILL_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 소개 설명 변경
    /// </summary>
    public void SendMsg_ChangeGuildDesc(int guildid, string desc)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangeGuildDescReq req = new ChangeGuildDescReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // desc is sent as given, with the guild id and platform.
            req.desc = desc;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHANGE_GUILD_DESC, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 멤버 추방 ( 부/군주 )
    /// </summary>
    public void SendMsg_KickGuildMember(int guildid, int kickacctid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            KickGuildMemberReq req = new KickGuildMemberReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // kickacctid is the member being removed. The stored acctid identifies who issues the
            // kick.
            req.kickacctid = kickacctid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_KICK_GUILD_MEMBER, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 탈퇴
    /// </summary>
    public void SendMsg_LeaveGuild(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LeaveGuildReq req = new LeaveGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // Leaving sends only the stored acctid and the guild id, with no platform.
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LEAVE_GUILD, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 스킬 습득
    /// </summary>
    public void SendMsg_LearnGuildSkill(int guildid, int skillcd)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LearnGuildSkillReq req = new LearnGuildSkillReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // skillcd names the guild skill to learn, and the platform is sent with it.
            req.skillcd = skillcd;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LEARN_GUILD_SKILL, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 스킬 초기화
    /// </summary>
    public void SendMsg_ResetGuildSkill(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ResetGuildSkillReq req = new ResetGuildSkillReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // Reset sends the guild id and platform with no skill code, so the reset covers
            // whatever the server applies to the guild as a whole.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RESET_GUILD_SKILL, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 리스트 요청
    /// </summary>
    public void SendMsg_GuildInfo()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GuildInfoReq req = new GuildInfoReq();

            // Only acctid goes out, with no guild id.
            req.acctid = SPlayerPrefs.GetInt("acctid");

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GUILD_INFO, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 가입 요청 취소
    /// </summary>
    public void SendMsg_CancelJoinGuild(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            CancelJoinGuildReq req = new CancelJoinGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // Cancels a pending join by guild id, with the stored acctid as the applicant.
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CANCEL_JOIN_GUILD, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드원 확장
    /// </summary>
    public void SendMsg_ExtendGuildMember(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ExtendGuildMemberReq req = new ExtendGuildMemberReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // Member-slot expansion sends the guild id and platform.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_EXTEND_GUILD_MEM, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드원 등급 변경
    /// </summary>
    public void SendMsg_ChangeGuildMemLvl(int guildid, int memacctid, EnumDefine.GuildMemberT memlv)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangeGuildMemLvlReq req = new ChangeGuildMemLvlReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            req.memacctid = memacctid;
            // memlv is the GuildMemberT enum cast to int and goes into lvl. memacctid names the
            // member whose grade changes.
            req.lvl = (int)memlv;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHANGE_GUILD_MEM_LVL, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 기부
    /// </summary>
    public void SendMsg_DonationGuild(int guildid, int fundNum)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            DonationGuildReq req = new DonationGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // fundNum goes into the field donation unchanged. Zero or negative amounts are not
            // filtered on the client.
            req.donation = fundNum;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DONATION_GUILD, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 레벨 업
    /// </summary>
    public void SendMsg_LevelupGuild(int guildid, int lvl)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LevelupGuildReq req = new LevelupGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.guildid = guildid;
            // lvl is the level value the caller passes, sent with the guild id.
            req.lvl = lvl;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LEVELUP_GUILD, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 넘버 검색
    /// </summary>
    public void SendMsg_SearchGuild(string guildnm)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SearchGuildReq req = new SearchGuildReq();

            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The search key is sent in guildnm as typed.
            req.guildnm = guildnm;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SEARCH_GUILD, req);
            httpClient.Request();
        }
    }
    /// <summary>
    /// 길드 랭킹
    /// </summary>
    public void SendMsg_GuildRankList(int rankno)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GuildRankListReq req = new GuildRankListReq();

            // From here on, many senders take acctid from PlayerDataManager rather than
            // preferences. The guard still checks the stored value, so both must hold the same
            // account.
            req.acctid = PlayerDataManager.GetAccountID();
            req.rankno = rankno;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GUILD_RANK_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// Same shape as SendMsg_GuildRankList, with GuildPvPRankListReq and its own command. rankno is
    /// copied as given.
    /// </summary>
    public void SendMsg_GuildPvPRankList(int rankno)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GuildPvPRankListReq req = new GuildPvPRankListReq();

            req.acctid = PlayerDataManager.GetAccountID();
            req.rankno = rankno;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GUILD_PVP_RANK_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 구주 교체
    /// </summary>
    public void SendMsg_ChangeGuildMaster(int guildid, int masterid, string masternm)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangeGuildMasterReq req = new ChangeGuildMasterReq();

            req.acctid = PlayerDataManager.GetAccountID();
            req.guildid = guildid;
            // masterid and masternm describe the new master. The caller is identified by acctid
            // from PlayerDataManager.
            req.masterid = masterid;
            req.masternm = masternm;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHANGE_GUILD_MASTER, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 경험치 충전
    /// </summary>
    public void SendMsg_ChargeGuildExp(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChargeGuildExpReq req = new ChargeGuildExpReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // The exp charge sends the guild id and platform with the account from
            // PlayerDataManager.
            req.guildid = guildid;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_CHARGE_GUILD_EXP, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 길드 GvG 매칭 등록 요청
    /// </summary>
    public void SendMsg_GvGRequest(int accountID, 
                                   int guildid,
                                   tGvGMeberData[] entryMember)
    {
        // Entry members are passed by reference. Changing entryMember before the send finishes
        // changes what is sent.
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGRequestReq req = new GvGRequestReq();

            // acctid comes from the caller here, unlike the other GvG requests.
            req.acctid = accountID;
            // guildid goes with the member array assigned on the next line.
            req.guildid = guildid;
            req.member = entryMember;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_REQUEST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// GvG 매칭 등록 요청 상태 확인
    /// </summary>
    public void SendMsg_GvGRequestView(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGReqestViewReq req = new GvGReqestViewReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // The status check needs only the guild id and the account from PlayerDataManager.
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_REQUEST_VIEW, req);
            httpClient.Request();
        }
    }
    /// <summary>
    /// GvG 매칭 요청 취소
    /// </summary>
    public void SendMsg_GvGRequestCancel(int guildid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGReqestCancelReq req = new GvGReqestCancelReq();

            req.guildid = guildid;
            // The two fields are set in the opposite order from the view request, which does not
            // change what is sent.
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_REQUEST_CANCEL, req);
            httpClient.Request();
        }
    }
    /// <summary>
    /// GvG 매칭 확인
    /// </summary>
    public void SendMsg_GvGMatchView(int guildid, EnumDefine.GvGMatchingViewType mvType)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGMatchViewReq req = new GvGMatchViewReq();

            req.guildid = guildid;
            req.acctid = PlayerDataManager.GetAccountID();
            // Saves the view type in shared state for the response handler. It is not put in the
            // request.
            CommonHelper.GetSetMvType = mvType;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_MATCH_VIEW, req);
            httpClient.Request();
        }
    }
    /// <summary>
    /// GvG 경기 종료
    /// </summary>
    public void SendMsg_GvGEnd(int guildid, EnumDefine.JobT jobT, int roomid, int win, int playTime, int addCoin, int heroAtt, int heroDef, int enemyGuildId)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGEndReq req = new GvGEndReq();

            req.guildid     = guildid;
            req.acctid      = PlayerDataManager.GetAccountID();
            // job is the jobT argument cast to int, reported as the character used in the match.
            req.job         = (int)jobT;
            
            // Reports whether this client hosts the match as 1 or 0, so the server can tell the
            // host's report from the others.
            if (true == PlayHelper.IsSuperPeer())
            {
                req.ishost = 1;
            }
            else
            {
                req.ishost = 0;
            }
            
            // roomid and win come from the caller unchanged.
            req.roomid      = roomid;
            req.win         = win;

            // apt and dpt carry the hero attack and defence values passed in, the same pair most
            // end-of-game requests report.
            req.apt         = heroAtt;
            req.dpt         = heroDef;

            // Only guildid, job, host flag, room, win, attack, defence and play time are filled
            // in. addCoin is accepted but not sent.
            req.pt          = playTime;

            // Exactly two entries: index 0 is the caller's guild and index 1 the enemy. Assigning
            // fields in place works only if tGvGGuildList is a struct; for a class, the elements
            // would be null.
            req.info = new tGvGGuildList[2];
            req.info[0].guildid = guildid;
            req.info[1].guildid = enemyGuildId;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_END, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 아이템 판매
    /// </summary>
    public void SendMsg_SellItem(int[] itemUid, EnumDefine.ItemGroupT type)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SellItemReq req = new SellItemReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            // The uid array is passed by reference, not copied.
            req.itemlist = itemUid;
            // itemtype is the ItemGroupT enum cast to int, telling which group the uids in
            // itemlist belong to. One call therefore sells items of a single group.
            req.itemtype = (int)type;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ITEM_SELL, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 장착형 아이템을 고정랜덤 아이템 판매
    /// </summary>
    public void SendMsg_SellItemCnt(int itemid, int itemcnt)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SellItemCntReq req = new SellItemCntReq();
            req.acctid = SPlayerPrefs.GetInt("acctid");
            req.itemid = itemid;
            // itemcnt is copied as given, alongside the item id.
            req.itemcnt = itemcnt;
            req.platform = (int)GeneralDefine.m_PlatformT;

            // Sends under the use-item command, not a sell command, with the item id and count.
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_USE_ITEM, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 아이템 장착
    /// </summary>
    public void SendMsg_EquipItem(EnumDefine.JobT jobT, EnumDefine.ChEquipT equipT, int equipItemUid, int unEquipItemUid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            EquipItemReq req = new EquipItemReq();
            // Equip sends both the new and replaced item uid with slot and job, but no acctid.
            req.equipitemid = equipItemUid;
            req.unequipitemid = unEquipItemUid;
            // slot is the ChEquipT enum cast to int, and charjobcd picks which character's
            // equipment changes.
            req.slot = (int)equipT;
            req.charjobcd = (int)jobT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_EQUIP_ITEM, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 아이템 탈착
    /// </summary>
    public void SendMsg_UnEquipItem(int equipItemUid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Unequip sends only the item uid.
            UnEquipItemReq req = new UnEquipItemReq();
            req.equipitemid = equipItemUid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_UNEQUIP_ITEM, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 아이템 강화 합성
    /// </summary>
	public void SendMsg_StrengthItem(EnumDefine.JobT jobT, int sourceItemUid, List<_BaseItem> subItemList)
	{
        // Strength synthesis. The material list is collapsed to one entry per distinct uid with a
        // count, and split into three arrays by item group.
        UIHelper.ShowWaitWnd();

        // The request is created before the guard, but it is only sent inside it.
        StrengthItemReq req = new StrengthItemReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            // srcitemid is the item being strengthened. The materials go into the grouped arrays
            // built below, never into srcitemid.
            req.srcitemid = sourceItemUid;

            // Clear on a new list does nothing. The lists start empty.
            List<tUpdateItem> universalItemIdList = new List<tUpdateItem>();
            universalItemIdList.Clear();
            List<tUpdateItem> partsItemIdList = new List<tUpdateItem>();
            partsItemIdList.Clear();
            List<tUpdateItem> costumeItemIdList = new List<tUpdateItem>();
            costumeItemIdList.Clear();

            // item and itemGroupT are reused across iterations. Each pass overwrites them before
            // reading them.
            _BaseItem item = null;
            EnumDefine.ItemGroupT itemGroupT;
            // For each material, find its group and check whether its uid is already listed, so
            // each uid is counted once.
            for (int i = 0; i < subItemList.Count; ++i)
            {
                item = subItemList[i];
                bool isShareItemUid = false;
                // Material group decides which array the item goes into: Min, Parts or Costume.
                itemGroupT = CommonHelper.GetItemGroupT(item.GetItemType());

                // 범용 아이템
                if (itemGroupT == EnumDefine.ItemGroupT.Min)
                {
                    for (int j = 0; j < universalItemIdList.Count; ++j)
                    {
                        // The repeat check looks only at uids already listed in this same group,
                        // so a uid seen in another group does not count as a repeat.
                        if (universalItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                // 부품 아이템
                else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
                {
                    for (int j = 0; j < partsItemIdList.Count; ++j)
                    {
                        if (partsItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                // 코스튬 아이템
                else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
                {
                    for (int j = 0; j < costumeItemIdList.Count; ++j)
                    {
                        if (costumeItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Materials of any other group are logged and left out of the request.
                    SDebug.Log("Error ItemGroupT uid : " + item.GetUid() + ", itemType : " + item.GetItemType());
                    continue;
                }

                // 서브 아이템 UID가 중복되지 않았을 경우
                if (isShareItemUid == false)
                {
                    // Counts every material in the same group with this uid, this one included.
                    // For example, the list [u5, u5, u9] in one group gives (u5, 2) and (u9, 1).
                    int count = 0;
                    int uid = item.GetUid();

                    for (int j = 0; j < subItemList.Count; ++j)
                    {
                        // Uid matches count only within the same group, so equal uids in different
                        // groups stay apart.
                        if (CommonHelper.GetItemGroupT(item.GetItemType()) == CommonHelper.GetItemGroupT(subItemList[j].GetItemType()))
                        {
                            if (uid == subItemList[j].GetUid())
                            {
                                ++count;
                            }
                        }
                    }
                    
                    tUpdateItem info = new tUpdateItem();
                    info.iid = uid;
                    // sc is never less than 1, because the counting loop always meets the current
                    // item itself in the same group.
                    info.sc = count;

                    if (itemGroupT == EnumDefine.ItemGroupT.Min)
                    {
                        universalItemIdList.Add(info);
                    }
                    else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
                    {
                        partsItemIdList.Add(info);
                    }
                    else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
                    {
                        costumeItemIdList.Add(info);
                    }
                }
            }

            // 범용 아이템, 부품 아이템, 코스튬 분리해서 전송

            // 부품 아이템
            req.eid = new int[partsItemIdList.Count];
            // eid/ecnt pair up by index, so both arrays get the same length and the same order.
            req.ecnt = new int[partsItemIdList.Count];
            for (int i = 0; i < partsItemIdList.Count; ++i)
            {
                req.eid[i] = partsItemIdList[i].iid;
                req.ecnt[i] = partsItemIdList[i].sc;
            }

            // 범용 아이템
            req.iid = new int[universalItemIdList.Count];
            // iid/icnt carry the grouped Min materials.
            req.icnt = new int[universalItemIdList.Count];
            for (int i = 0; i < universalItemIdList.Count; ++i)
            {
                req.iid[i] = universalItemIdList[i].iid;
                req.icnt[i] = universalItemIdList[i].sc;
            }

            // 코스튬 아이템
            req.cid = new int[costumeItemIdList.Count];
            // cid/ccnt carry costume materials. An empty group gives zero-length arrays, not null.
            req.ccnt = new int[costumeItemIdList.Count];
            for (int i = 0; i < costumeItemIdList.Count; ++i)
            {
                req.cid[i] = costumeItemIdList[i].iid;
                req.ccnt[i] = costumeItemIdList[i].sc;
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_STRENGTH_ITEM, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// 아이템 연성 합성
    /// </summary>
	public void SendMsg_MixItem(EnumDefine.JobT jobT, int sourceItemUid, List<_BaseItem> subItemList)
	{
        // Mix synthesis builds exactly the same three-group request as SendMsg_StrengthItem, under
        // its own command.
        UIHelper.ShowWaitWnd();

        MixItemReq req = new MixItemReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // The request is filled only inside the guard. When the guard fails, the object
            // created above is dropped without being sent.
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.srcitemid = sourceItemUid;

            // Three collectors, one per material group, each holding tUpdateItem entries of uid
            // and count.
            List<tUpdateItem> universalItemIdList = new List<tUpdateItem>();
            universalItemIdList.Clear();
            List<tUpdateItem> partsItemIdList = new List<tUpdateItem>();
            partsItemIdList.Clear();
            List<tUpdateItem> costumeItemIdList = new List<tUpdateItem>();
            costumeItemIdList.Clear();

            _BaseItem item = null;
            EnumDefine.ItemGroupT itemGroupT;
            // Each material is classified by GetItemGroupT. Groups other than Min, Parts and
            // Costume are logged and skipped further down.
            for (int i = 0; i < subItemList.Count; ++i)
            {
                item = subItemList[i];
                bool isShareItemUid = false;
                itemGroupT = CommonHelper.GetItemGroupT(item.GetItemType());

                // 범용 아이템
                if (itemGroupT == EnumDefine.ItemGroupT.Min)
                {
                    for (int j = 0; j < universalItemIdList.Count; ++j)
                    {
                        // A match means this uid was already counted in full when its first copy
                        // was seen, so this copy adds nothing new.
                        if (universalItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                // 부품 아이템
                else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
                {
                    for (int j = 0; j < partsItemIdList.Count; ++j)
                    {
                        if (partsItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                // 코스튬 아이템
                else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
                {
                    for (int j = 0; j < costumeItemIdList.Count; ++j)
                    {
                        if (costumeItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                else
                {
                    SDebug.Log("Error ItemGroupT uid : " + item.GetUid() + ", itemType : " + item.GetItemType());
                    // Skipping here also skips the counting step, so such materials appear in none
                    // of the arrays.
                    continue;
                }

                // 서브 아이템 UID가 중복되지 않았을 경우
                if (isShareItemUid == false)
                {
                    int count = 0;
                    int uid = item.GetUid();

                    // The scan covers the whole list but counts only within the same group. For
                    // example, materials [Min u3, Parts u3, Min u3] give Min (u3, 2) on the first
                    // item and Parts (u3, 1) on the second, and the third is skipped as already
                    // listed.
                    for (int j = 0; j < subItemList.Count; ++j)
                    {
                        if (CommonHelper.GetItemGroupT(item.GetItemType()) == CommonHelper.GetItemGroupT(subItemList[j].GetItemType()))
                        {
                            if (uid == subItemList[j].GetUid())
                            {
                                ++count;
                            }
                        }
                    }

                    // info records the uid once with its total count, and the group check below
                    // picks the collector it joins.
                    tUpdateItem info = new tUpdateItem();
                    info.iid = uid;
                    info.sc = count;

                    if (itemGroupT == EnumDefine.ItemGroupT.Min)
                    {
                        universalItemIdList.Add(info);
                    }
                    else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
                    {
                        partsItemIdList.Add(info);
                    }
                    else if (itemGroupT == EnumDefine.ItemGroupT.Costume)
                    {
                        costumeItemIdList.Add(info);
                    }
                }
            }

            // 범용 아이템, 부품 아이템, 코스튬 분리해서 전송

            // 부품 아이템
            req.eid = new int[partsItemIdList.Count];
            // Parts go into eid/ecnt, index for index, in the order each uid was first met.
            req.ecnt = new int[partsItemIdList.Count];
            for (int i = 0; i < partsItemIdList.Count; ++i)
            {
                req.eid[i] = partsItemIdList[i].iid;
                req.ecnt[i] = partsItemIdList[i].sc;
            }

            // 범용 아이템
            req.iid = new int[universalItemIdList.Count];
            // Min materials go into iid/icnt in first-seen order.
            req.icnt = new int[universalItemIdList.Count];
            for (int i = 0; i < universalItemIdList.Count; ++i)
            {
                req.iid[i] = universalItemIdList[i].iid;
                req.icnt[i] = universalItemIdList[i].sc;
            }

            // 코스튬 아이템
            req.cid = new int[costumeItemIdList.Count];
            // Costume materials fill cid/ccnt. An empty group gives zero-length arrays.
            req.ccnt = new int[costumeItemIdList.Count];
            for (int i = 0; i < costumeItemIdList.Count; ++i)
            {
                req.cid[i] = costumeItemIdList[i].iid;
                req.ccnt[i] = costumeItemIdList[i].sc;
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            // Only the request type and this command code tell this request apart from the
            // strength request.
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_MIX_ITEM, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// 아이템 슬롯 확장
    /// </summary>
    public void SendMsg_ExpandSlot(EnumDefine.ItemGroupT groupT)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ExpandSlotReq req = new ExpandSlotReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // type is the item group whose slots are expanded, cast to int.
            req.type = (int)groupT;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_EXPAND_SLOT, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 루비 충전
    /// </summary>
    public void SendMsg_BuyCash(int shopid, int platform, int market, string originaljson, string signature)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            BuyCashReq req = new BuyCashReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // shopid names the product. platform and market come from the caller, and the receipt
            // json and signature follow unchanged, as in SendMsg_Shop_Package.
            req.shopid = shopid;
            req.platform = platform;
            req.market = market;
            req.kakaoid = KakaoManager.GetMyKakaoID();
            req.originaljson = originaljson;
            req.signature = signature;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_BUY_CASH, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 쿠폰 입력
    /// </summary>
    public void SendMsg_Coupon(string couponid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            CouponReq req = new CouponReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // The coupon code goes out as typed. No format check is made on the client.
            req.couponid = couponid;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_COUPON, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 파츠 옵션 변경
    /// </summary>
    public void SendMsg_ChangePartsOption(int itemid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangePartsOptionReq req = new ChangePartsOptionReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // Only the item id goes with acctid. The growth request that follows has the same two
            // fields under another command.
            req.itemid = itemid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PARTS_CHANGE_OPTION, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 부품 성장
    /// </summary>
    public void SendMsg_ChangePartsGrowth(int itemid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ChangePartsGrowthReq req = new ChangePartsGrowthReq();

            req.acctid = PlayerDataManager.GetAccountID();
            req.itemid = itemid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PARTS_CHANGE_GROWTH, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 코스튬 아이템 장착
    /// </summary>
	public void SendMsg_EquipCostumeItem(EnumDefine.JobT jobT, EnumDefine.ChEquipT equipT, int equipItemUid, int unEquipItemUid)
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Same four fields as SendMsg_EquipItem, again with no acctid, but sent under the
            // costume equip command.
            EquipCostumeItemReq req = new EquipCostumeItemReq();
            req.equipitemid = equipItemUid;
            req.unequipitemid = unEquipItemUid;
            req.slot = (int)equipT;
            req.charjobcd = (int)jobT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_EQUIP_COSTUME_ITEM, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// 코스튬 아이템 탈착
    /// </summary>
	public void SendMsg_UnEquipCostumeItem(int equipItemUid)
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            UnEquipCostumeItemReq req = new UnEquipCostumeItemReq();
            req.equipitemid = equipItemUid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_UNEQUIP_COSTUME_ITEM, req);
            httpClient.Request();
        }
	}

	/// <summary>
	/// 코스튬 아이템 표시 여부
	/// </summary>
	public void SendMsg_ShowItem(int equipItemUid, EnumDefine.ShowVisualPartsT type, int show)
	{
		UIHelper.ShowWaitWnd();
		if (SPlayerPrefs.GetInt("acctid") > 0)
		{
			ShowItemReq req = new ShowItemReq();
			// The item is identified by its id alone. show is an int flag and type the
			// ShowVisualPartsT value. No acctid is set.
			req.itemid = equipItemUid;
			req.show = show;
			req.type = (int)type;

			HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SHOW_ITEM, req);
			httpClient.Request();
		}
	}
	
    /// <summary>
    /// 루비 선물
    /// </summary>
    public void SendMsg_PresentRuby(int recvacctid, int shopid, int platform, int market, string originaljson, string signature)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PresentRubyReq req = new PresentRubyReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // recvacctid is the receiving player. The purchase receipt fields that follow match
            // SendMsg_BuyCash.
            req.recvacctid = recvacctid;
            req.shopid = shopid;
            req.platform = platform;
            req.market = market;
            req.kakaoid = KakaoManager.GetMyKakaoID();
            req.originaljson = originaljson;
            req.signature = signature;

            EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
            // The sender's active job and nickname go with the gift, both read at send time.
            req.charjobcd = (int)jobT;
            req.nicknm = PlayerDataManager.GetNickName();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PRESENT_RUBY, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 선물함 조회
    /// </summary>
    public void SendMsg_PresentBox()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PresentBoxReq req = new PresentBoxReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // The present box request sends acctid and platform only.
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PRESENT_BOX, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 룰렛 
    /// </summary>
    public void SendMsg_Roulette(int type)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RouletteReq req = new RouletteReq();

            req.acctid = PlayerDataManager.GetAccountID();
            // type is copied as given, and the platform follows.
            req.type = type;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ROULETTE, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 장비 잠금 해제
    /// </summary>
    public void SendMsg_LockItem(int itemid, int lockflg, EnumDefine.ItemT itemtype)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LockItemReq req = new LockItemReq();

            req.acctid = PlayerDataManager.GetAccountID();
            req.itemid = itemid;
            // lockflg goes into the field lockflag. itemtype is the ItemT enum cast to int, not
            // the ItemGroupT used by selling.
            req.lockflag = lockflg;
            req.itemtype = (int)itemtype;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LOCK_ITEM, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 소모아이템 사용
    /// </summary>
    public void SendMsg_UseBuffItem(int itemid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            UseBuffItemReq req = new UseBuffItemReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // Buff item use sends the item id with acctid and no platform.
            req.itemid = itemid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_BUFF_ITEM_USE, req);
            httpClient.Request();
        }
    }

	/// <summary>
	/// 강화
	/// </summary>
	public void SendMsg_RuneSynthsis(int[] RunesUID , bool PayRuby)
	{
		UIHelper.ShowWaitWnd();
		if (SPlayerPrefs.GetInt("acctid") > 0)
		{
            RuneSynthsisReq req = new RuneSynthsisReq();
			req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)PlayerDataManager.GetActiveJobT();
			// The rune uid array is stored as it is, not copied, so the caller's array is what
			// gets serialized.
			req.useitems = RunesUID;
            // Convert.ToInt32 of a bool gives 1 for true and 0 for false.
            req.paid = Convert.ToInt32(PayRuby);

			HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RUNE_SYNTHSIS, req);
			httpClient.Request();
		}
	}

    /// <summary>
    /// 진화 합성
    /// </summary>
	public void SendMsg_RankUpItem(EnumDefine.JobT jobT, int sourceItemUid, List<_BaseItem> subItemList)
	{
        // Rank-up uses the same grouping as strength, but only with Min and Parts. Costume
        // materials are logged and dropped.
        UIHelper.ShowWaitWnd();

        RankUpItemReq req = new RankUpItemReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.srcitemid = sourceItemUid;

            List<tUpdateItem> universalItemIdList = new List<tUpdateItem>();
            universalItemIdList.Clear();
            List<tUpdateItem> partsItemIdList = new List<tUpdateItem>();
            partsItemIdList.Clear();

            _BaseItem item = null;
            EnumDefine.ItemGroupT itemGroupT;
            for (int i = 0; i < subItemList.Count; ++i)
            {
                item = subItemList[i];
                bool isShareItemUid = false;
                itemGroupT = CommonHelper.GetItemGroupT(item.GetItemType());

                // 범용 아이템
                if (itemGroupT == EnumDefine.ItemGroupT.Min)
                {
                    for (int j = 0; j < universalItemIdList.Count; ++j)
                    {
                        if (universalItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                // 부품 아이템
                else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
                {
                    for (int j = 0; j < partsItemIdList.Count; ++j)
                    {
                        if (partsItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                else
                {
                    SDebug.Log("Error ItemGroupT uid : " + item.GetUid() + ", itemType : " + item.GetItemType());
                    continue;
                }

                // 서브 아이템 UID가 중복되지 않았을 경우
                if (isShareItemUid == false)
                {
                    int count = 0;
                    int uid = item.GetUid();

                    for (int j = 0; j < subItemList.Count; ++j)
                    {
                        if (CommonHelper.GetItemGroupT(item.GetItemType()) == CommonHelper.GetItemGroupT(subItemList[j].GetItemType()))
                        {
                            if (uid == subItemList[j].GetUid())
                            {
                                ++count;
                            }
                        }
                    }

                    tUpdateItem info = new tUpdateItem();
                    info.iid = uid;
                    info.sc = count;

                    if (itemGroupT == EnumDefine.ItemGroupT.Min)
                    {
                        universalItemIdList.Add(info);
                    }
                    else if (itemGroupT == EnumDefine.ItemGroupT.Parts)
                    {
                        partsItemIdList.Add(info);
                    }
                }
            }

            // 범용 아이템, 부품 아이템분리해서 전송

            // 부품 아이템
            req.eid = new int[partsItemIdList.Count];
            req.ecnt = new int[partsItemIdList.Count];
            for (int i = 0; i < partsItemIdList.Count; ++i)
            {
                req.eid[i] = partsItemIdList[i].iid;
                req.ecnt[i] = partsItemIdList[i].sc;
            }

            // 범용 아이템
            req.iid = new int[universalItemIdList.Count];
            req.icnt = new int[universalItemIdList.Count];
            for (int i = 0; i < universalItemIdList.Count; ++i)
            {
                req.iid[i] = universalItemIdList[i].iid;
                req.icnt[i] = universalItemIdList[i].sc;
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RANKUP_ITEM, req);
            httpClient.Request();
        }
	}

    /// <summary>
    /// 한계 돌파
    /// </summary>
	public void SendMsg_LimitBreak(int mainItemUid, int materialItemUid)
	{
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LimitBreakItemReq req = new LimitBreakItemReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // siid takes the main item and diid the material item.
            req.siid = mainItemUid;
            req.diid = materialItemUid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LIMITBREAK_ITEM, req);
            httpClient.Request();
        }
	}

    public void SendMsg_SwapSubEquipItem(int itemid, int slot)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SwapSubEquipItemReq req = new SwapSubEquipItemReq();
            // itemid and slot come from the caller. The job is the active character's, read a few
            // lines below.
            req.itemid = itemid;
            req.slot = slot;
            req.acctid = PlayerDataManager.GetAccountID();
            EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
            req.charjobcd = (int)jobT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SWAP_ITEM, req);
            httpClient.Request();
        }
    }

    // 축복 버프 구매
    public void SendMsg_BuyBlessingBuff(int buffid, int moneytype)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            BuyBlessingBuffReq req = new BuyBlessingBuffReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // The buff id goes into the field named step, and the money type into type.
            req.step = buffid;
            req.type = moneytype;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_BLESSING_BUFF_BUY, req);
            httpClient.Request();
        }
    }

    public void SendMsg_ExitRoom()
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ExitRoomReq req = new ExitRoomReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_EXIT_ROOM, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 연령층 변경
    /// </summary>
    public void SendMsg_updateAgeFlg( int ageflg )
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            UpdateAgeFlgReq req = new UpdateAgeFlgReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // ageflg is stored in the short field af.
            req.af = ageflg;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_UPDATE_AGEFLG, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 아이템에 설치되어 있는 스킬 레벨업
    /// </summary>
    public void SendMsg_ItemSkillLevelUpReq(int SrcItemId, int DestItemId, int materialUseItemId, int materialUseItemCnt, int moneyType)
    {
        // Skill level-up. It picks Min stacks with the given item id until their stacks cover the
        // needed count.
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ItemSkillLevelUpReq req = new ItemSkillLevelUpReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // siid and diid are the source and destination item ids, mt is the money type, and job
            // is the active character's job.
            req.siid = SrcItemId;
            req.diid = DestItemId;
            req.mt = moneyType;
            req.job = (int)PlayerDataManager.GetActiveJobT();
            req.platform = (int)GeneralDefine.m_PlatformT;
			// mitem starts empty. If no stack matches, an empty list is sent.
			req.mitem = new List<int>();

            // Stacks are taken in list order. Whole stacks are listed by uid; counts are not sent.
            List<_BaseItem> mineraliteItemList = PlayerDataManager.GetItemList(EnumDefine.ItemGroupT.Min).FindAll(x => x.GetId() == materialUseItemId);

            for (int i = 0; i < mineraliteItemList.Count; ++i)
            {
                // A stack smaller than what is still needed is used up completely, and the need
                // goes down. For example, need 10 with stacks 4 and 8: the first adds its uid and
                // leaves 6, the second covers 6, so two uids are sent.
                if (mineraliteItemList[i].GetStackCount() < materialUseItemCnt)
                {
                    req.mitem.Add(mineraliteItemList[i].GetUid());
                    materialUseItemCnt -= mineraliteItemList[i].GetStackCount();
                }
                else
                {
                    // The first stack that covers the rest ends the loop. If every stack is used
                    // before the need is met, all their uids are sent and the count stays short.
                    req.mitem.Add(mineraliteItemList[i].GetUid());
                    break;
                }
            }

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_SKILL_LEVELUP, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 룬 슬롯 오픈
    /// </summary>
	public void SendMsg_OpenRuneSlot(int itemid, int slot, int paytype)
	{
		UIHelper.ShowWaitWnd();
		if (SPlayerPrefs.GetInt("acctid") > 0)
		{
			OpenRuneSlotReq req = new OpenRuneSlotReq();
			req.acctid = PlayerDataManager.GetAccountID();
			// itemid and slot pick the rune slot. paytype is passed through with the platform.
			req.itemid = itemid;
			req.slot = slot;
            req.paytype = paytype;
            req.platform = (int)GeneralDefine.m_PlatformT;

			HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RUNE_OPEN_SLOT, req);
			httpClient.Request();
		}
	}

    /// <summary>
    /// 룬 아이템 착용
    /// </summary>
	public void SendMsg_EquipRuneItem(int itemid, int slot, int runeitemid)
	{
		UIHelper.ShowWaitWnd();
		if (SPlayerPrefs.GetInt("acctid") > 0)
		{
			EquipRuneItemReq req = new EquipRuneItemReq();
			// No acctid and no platform here: only the item, the slot and the rune item id are
			// sent.
			req.itemid = itemid;
			req.slot = slot;
			req.runeitemid = runeitemid;

			HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RUNE_EQUIP, req);
			httpClient.Request();
		}
	}

    /// <summary>
    /// 룬 아이템 착용 해제
    /// </summary>
	public void SendMsg_UnEquipRuneItem(int itemid, int slot, int paytype)
	{
		UIHelper.ShowWaitWnd();
		if (SPlayerPrefs.GetInt("acctid") > 0)
		{
			UnEquipRuneItemReq req = new UnEquipRuneItemReq();
			// Unlike equipping, unequipping sends acctid, paytype and platform.
			req.acctid = PlayerDataManager.GetAccountID();
			req.itemid = itemid;
			req.slot = slot;
            req.paytype = paytype;
            req.platform = (int)GeneralDefine.m_PlatformT;

			HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RUNE_UNEQUIP, req);
			httpClient.Request();
		}
    }

	/// <summary>
	/// 아이템 분해
	/// </summary>
    public void SendMsg_SalvageItem(int itemid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SalvageItemReq req = new SalvageItemReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.itemid = itemid;
            // The active character's job goes with the item id.
            req.charjobcd = (int)PlayerDataManager.GetActiveJobT();
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ITEM_SALVAGE, req);
            httpClient.Request();
        }
    }
    
    /// <summary>
    /// 펫 착용
    /// </summary>
    public void SendMsg_EquipPet(EnumDefine.JobT jobT, int equippetid, int unequippetid, int slot)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            EquipPetReq req = new EquipPetReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // equippetid and unequippetid are sent together with one slot. The job comes from the
            // jobT argument, not the active character.
            req.equippetid = equippetid;
            req.slot = slot;
            req.unequippetid = unequippetid;
            req.charjobcd = (int)jobT;
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PETEQUIP, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 펫 탈착
    /// </summary>
    public void SendMsg_UnEquipPet(int equippetid)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            UnEquipPetReq req = new UnEquipPetReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // Pet unequip sends only the pet id and acctid.
            req.equippetid = equippetid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PETUNEQUIP, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 펫 강화 합성
    /// </summary>
    public void SendMsg_StrengthPet(EnumDefine.JobT jobT, int srcpetid, List<_BaseItem> subItemList)
    {
        // Pet strength. Same grouping, using Min and Pet groups. Pet materials go to pid/pcnt.
        UIHelper.ShowWaitWnd();

        StrengthPetReq req = new StrengthPetReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            // srcpetid is the pet being strengthened. The materials are grouped below.
            req.srcpetid = srcpetid;

            List<tUpdateItem> universalItemIdList = new List<tUpdateItem>();
            universalItemIdList.Clear();
            // Two collectors here: one for Min materials and one for Pet materials.
            List<tUpdateItem> petItemIdList = new List<tUpdateItem>();
            petItemIdList.Clear();

            _BaseItem item = null;
            EnumDefine.ItemGroupT itemGroupT;
            for (int i = 0; i < subItemList.Count; ++i)
            {
                item = subItemList[i];
                bool isShareItemUid = false;
                itemGroupT = CommonHelper.GetItemGroupT(item.GetItemType());

                // 범용 아이템
                if (itemGroupT == EnumDefine.ItemGroupT.Min)
                {
                    for (int j = 0; j < universalItemIdList.Count; ++j)
                    {
                        if (universalItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                // 펫 아이템
                else if (itemGroupT == EnumDefine.ItemGroupT.Pet)
                {
                    // A Pet uid already listed means this copy was counted with its first
                    // occurrence.
                    for (int j = 0; j < petItemIdList.Count; ++j)
                    {
                        if (petItemIdList[j].iid == item.GetUid())
                        {
                            isShareItemUid = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Materials of any other group are logged and left out.
                    SDebug.Log("Error ItemGroupT uid : " + item.GetUid() + ", itemType : " + item.GetItemType());
                    continue;
                }

                // 서브 아이템 UID가 중복되지 않았을 경우
                if (isShareItemUid == false)
                {
                    int count = 0;
                    int uid = item.GetUid();

                    // Counting stays within one group. For example, [Pet u7, Pet u7, Min u2] gives
                    // Pet (u7, 2) and Min (u2, 1).
                    for (int j = 0; j < subItemList.Count; ++j)
                    {
                        if (CommonHelper.GetItemGroupT(item.GetItemType()) == CommonHelper.GetItemGroupT(subItemList[j].GetItemType()))
                        {
                            if (uid == subItemList[j].GetUid())
                            {
                                ++count;
                            }
                        }
                    }

                    tUpdateItem info = new tUpdateItem();
                    info.iid = uid;
                    info.sc = count;

                    if (itemGroupT == EnumDefine.ItemGroupT.Min)
                    {
                        universalItemIdList.Add(info);
                    }
                    else if (itemGroupT == EnumDefine.ItemGroupT.Pet)
                    {
                        petItemIdList.Add(info);
                    }
                }
            }

            // 범용 아이템, 펫 아이템 분리해서 전송

            // 펫 아이템
            req.pid = new int[petItemIdList.Count];
            // pid/pcnt hold the pets and are paired by index.
            req.pcnt = new int[petItemIdList.Count];
            for (int i = 0; i < petItemIdList.Count; ++i)
            {
                req.pid[i] = petItemIdList[i].iid;
                req.pcnt[i] = petItemIdList[i].sc;
            }

            // 범용 아이템
            req.iid = new int[universalItemIdList.Count];
            req.icnt = new int[universalItemIdList.Count];
            for (int i = 0; i < universalItemIdList.Count; ++i)
            {
                req.iid[i] = universalItemIdList[i].iid;
                req.icnt[i] = universalItemIdList[i].sc;
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PETSTRENGTH, req);
            httpClient.Request();
        }
    }

	/// <summary>
	/// 펫 진화 합성
	/// </summary>
	public void SendMsg_MixPet(EnumDefine.JobT jobT, int sourceItemUid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            MixPetReq req = new MixPetReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            // Pet evolution sends only the source pet, job and platform, with no material list.
            req.srcpetid = sourceItemUid;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PETMIX, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// 펫 소환
    /// </summary>
    public void SendMsg_SummonPet(EnumDefine.JobT jobT, int petcd)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            SummonPetReq req = new SummonPetReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            // petcd is the pet code, sent with the caller's job and the platform.
            req.petcd= petcd;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PETSUMMON, req);
            httpClient.Request();
        }
    }

    public void SendMsg_InfiniteTowerStart(EnumDefine.JobT jobT, int stageId, string skillslotInfos)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            InfiniteTowerStartReq req = new InfiniteTowerStartReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            // Sends the active hero's level even though jobT is given, which matches the other
            // start requests.
            req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd = stageId;
            // skillslotInfos is an already formatted string. This method neither builds nor checks
            // it.
            req.skilllists = skillslotInfos;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INFINITE_TOWER_START, req);
            httpClient.Request();
        }
    }

    public void SendMsg_InfiniteTowerEnd(EnumDefine.JobT jobT, int stageId, int gainGoldInBattle, int score, int playTime, int heroAtt, int heroDef)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            InfiniteTowerEndReq req      = new InfiniteTowerEndReq();
            req.acctid                   = PlayerDataManager.GetAccountID();
            req.charjobcd                = (int)jobT;
            req.stagecd                  = stageId;
            // coin is the gold gained in battle. score and playtm follow as given.
            req.coin                     = gainGoldInBattle;
            req.score                    = score;
            req.playtm                   = playTime;

            // Potion use as [HP count, MP count], read from PortionBtnUI at send time. The index
            // order is what the server reads.
            int[] portionData = new int[2];
            portionData[0] = PortionBtnUI.GetUseHPPortionNum();
            portionData[1] = PortionBtnUI.GetUseMPPortionNum();
            req.useitems = portionData;

            req.platform = (int)GeneralDefine.m_PlatformT;

            req.apt = heroAtt;
            req.dpt = heroDef;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INFINITE_TOWER_END, req);
            httpClient.Request();

            // Clears the request's reference after Request. Whether the send has already
            // serialized it depends on HttpClient.
            req.useitems = null;
            portionData = null;
        }
    }

    public void SendMsg_InfiniteTowerReward()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            InfiniteTowerRewardReq req = new InfiniteTowerRewardReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INFINITE_TOWER_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_InfiniteTowerTotalRank(int rankno)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            InfiniteTowerTotalRankReq req = new InfiniteTowerTotalRankReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // rankno is copied as given, with acctid from PlayerDataManager.
            req.rankno = rankno;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INFINITE_TOWER_TOTAL_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_InfiniteTowerKaKaoRank()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            InfiniteTowerKaKaoRankReq req = new InfiniteTowerKaKaoRankReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INFINITE_TOWER_KAKAO_RANK, req);
            httpClient.Request();
        }
    }

	public void SendMsg_InfiniteTowerInstance(EnumDefine.JobT jobT, int stageId, string skillslotInfos , int att , int def , int gainGold)
	{
		UIHelper.ShowWaitWnd();

		if (SPlayerPrefs.GetInt("acctid") > 0)
		{
            // Sends the start data together with attack, defence and gold in one request, with no
            // platform field.
            InfiniteTowerInstanceReq req = new InfiniteTowerInstanceReq();
			req.acctid = PlayerDataManager.GetAccountID();
			req.charjobcd = (int)jobT;
			// The level again comes from the active hero, not from jobT.
			req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
			req.stagecd = stageId;
			req.skilllists = skillslotInfos;
			req.apt = att;
			req.dpt = def;
			req.coin = gainGold;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_INFINITE_TOWER_INSTANCE, req);
			httpClient.Request();
		}
	}

    /// <summary>
    /// Sends the stage entry with sub-job ids and the bought buffs, each copied into a new array.
    /// miniShopBuffLists is passed by ref but never reassigned.
    /// </summary>
    public void SendMsg_RaidStart(EnumDefine.JobT jobT, int stageId, string skillslotInfos, ref List<int> miniShopBuffLists, List<int> subjobT, bool bAutoRetry)
    {
        UIHelper.ShowWaitWnd();

        RaidStartReq req = new RaidStartReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd = stageId;
            req.skilllists = skillslotInfos;
            // autoretry carries the caller's flag unchanged.
            req.autoretry = bAutoRetry;
            // rc holds the sub-job ids in the order the caller gave them.
            req.rc = new int[subjobT.Count];
            for (int i = 0; i < subjobT.Count; ++i)
            {
                req.rc[i] = subjobT[i];
            }

            req.bufflists = new int[miniShopBuffLists.Count];
            for (int i = 0; i < miniShopBuffLists.Count; ++i)
            {
                req.bufflists[i] = miniShopBuffLists[i];
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RAID_START, req);
            httpClient.Request();

            // Drops the buff array after the send. The caller's list is not changed.
            req.bufflists = null;
        }
    }

    public void SendMsg_RaidEnd(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageRankT rankT
        , int gainGoldInBattle, int gainExp, int partsGainExp, float dropUpOptionV
        , int gameResult, int playTime, int addCoin , int heroAtt , int heroDef, List<int> pList)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RaidEndReq req              = new RaidEndReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            req.charjobcd               = (int)jobT;
            req.stagecd                 = stageId;
            // rank is the StageRankT value cast to int.
            req.rank                    = (int)rankT;
            req.gameresult              = gameResult;
            req.coin                    = gainGoldInBattle;
            req.exp                     = gainExp;
            req.iexp                    = partsGainExp;
            req.playtm                  = playTime;
            // itembuff is the float field and carries the drop-up option value as given.
            req.itembuff                = dropUpOptionV;
            int[] portionData           = new int[2];
            portionData[0]              = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]              = PortionBtnUI.GetUseMPPortionNum();
            req.useitems                = portionData;
            // playerno is read from PlayerDataManager.GetGamePlayerNum at send time.
            req.playerno                = PlayerDataManager.GetGamePlayerNum();
            // addcoin is the caller's addCoin argument here.
            req.addcoin                 = addCoin;
            req.platform                = (int)GeneralDefine.m_PlatformT;
            req.apt                     = heroAtt;
            req.dpt                     = heroDef;

            // The pList items are sent only when gameResult is 1. Any other result sends an empty
            // list, not null.
            if (gameResult == 1)
            {
                req.plist = pList;
            }
            else
            {
                req.plist = new List<int>();
            }

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RAID_END, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    public void SendMsg_RaidList()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            RaidListReq req = new RaidListReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_RAID_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_DailyStart(EnumDefine.JobT jobT, int stageId, string skillslotInfos, ref List<int> miniShopBuffLists, List<int> subjobT, bool bAutoRetry)
    {
        UIHelper.ShowWaitWnd();

        // Built before the guard and filled and sent only inside it, like the raid start.
        DailyStartReq req = new DailyStartReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd = stageId;
            req.skilllists = skillslotInfos;
            req.autoretry = bAutoRetry;
            // rc copies the sub-job ids in order.
            req.rc = new int[subjobT.Count];
            for (int i = 0; i < subjobT.Count; ++i)
            {
                req.rc[i] = subjobT[i];
            }

            req.bufflists = new int[miniShopBuffLists.Count];
            for (int i = 0; i < miniShopBuffLists.Count; ++i)
            {
                req.bufflists[i] = miniShopBuffLists[i];
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DAILY_START, req);
            httpClient.Request();

            req.bufflists = null;
        }
    }

    public void SendMsg_DailyEnd(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageRankT rankT
        , int gainGoldInBattle, int gainExp, int partsGainExp, float dropUpOptionV
        , int gameResult, int playTime, int addCoin, int heroAtt, int heroDef, List<int> pList)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Stage data comes from the file table. A stageId not found there leaves findData
            // null, which throws on Chapter below.
            DailyDungeonData findData = FileManager.findDailyDungeonDataFromId(stageId);

            DailyEndReq req                 = new DailyEndReq();
            req.acctid                      = PlayerDataManager.GetAccountID();
            req.charjobcd                   = (int)jobT;
            req.stagecd                     = stageId;
            req.rank                        = (int)rankT;
            req.gameresult                  = gameResult;
            req.coin                        = gainGoldInBattle;
            req.exp                         = gainExp;
            req.iexp                        = partsGainExp;
            req.playtm                      = playTime;
            req.itembuff                    = dropUpOptionV;
            int[] portionData               = new int[2];
            portionData[0]                  = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]                  = PortionBtnUI.GetUseMPPortionNum();
            req.useitems                    = portionData;
            req.playerno                    = PlayerDataManager.GetGamePlayerNum();
            req.addcoin                     = addCoin;

            // week is the chapter value from the stage's table row.
            req.week                        = findData.Chapter;
            req.platform                    = (int)GeneralDefine.m_PlatformT;
            req.apt                         = heroAtt;
            req.dpt                         = heroDef;

            // rc is always sent empty on daily end.
            req.rc = new List<int>();
            if (gameResult == 1)
            {
                req.plist = pList;
            }
            else
            {
                req.plist = new List<int>();
            }

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DAILY_END, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    public void SendMsg_DailyList()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            DailyListReq req = new DailyListReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_DAILY_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_AdventList()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            AdventListReq req = new AdventListReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ADVENT_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_AdventStart(EnumDefine.JobT jobT, int stageId, string skillslotInfos, ref List<int> miniShopBuffLists, List<int> subjobT, bool bAutoRetry)
    {
        UIHelper.ShowWaitWnd();

        AdventStartReq req = new AdventStartReq();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd = stageId;
            req.skilllists = skillslotInfos;
            req.autoretry = bAutoRetry;
            req.rc = new int[subjobT.Count];
            for (int i = 0; i < subjobT.Count; ++i)
            {
                req.rc[i] = subjobT[i];
            }

            req.bufflists = new int[miniShopBuffLists.Count];
            for (int i = 0; i < miniShopBuffLists.Count; ++i)
            {
                req.bufflists[i] = miniShopBuffLists[i];
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ADVENT_START, req);
            httpClient.Request();

            req.bufflists = null;
        }
    }

    public void SendMsg_AdventEnd(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageRankT rankT
        , int gainGoldInBattle, int gainExp, int partsGainExp, float dropUpOptionV
        , int gameResult, int playTime, int addCoin, int heroAtt, int heroDef, List<int> pList)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            AdventEndReq req            = new AdventEndReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            req.charjobcd               = (int)jobT;
            req.stagecd                 = stageId;
            req.rank                    = (int)rankT;
            req.gameresult              = gameResult;
            req.coin                    = gainGoldInBattle;
            req.exp                     = gainExp;
            req.iexp                    = partsGainExp;
            req.playtm                  = playTime;
            req.itembuff                = dropUpOptionV;
            int[] portionData           = new int[2];
            portionData[0]              = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]              = PortionBtnUI.GetUseMPPortionNum();
            req.useitems                = portionData;
            req.playerno                = PlayerDataManager.GetGamePlayerNum();
            req.addcoin                 = addCoin;
            req.platform                = (int)GeneralDefine.m_PlatformT;
            req.apt                     = heroAtt;
            req.dpt                     = heroDef;

            // Same success rule as the raid end: pList goes out only when gameResult is 1.
            if (gameResult == 1)
            {
                req.plist = pList;
            }
            else
            {
                req.plist = new List<int>();
            }

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_ADVENT_END, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    public void SendMsg_TrainingList()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            TrainingListReq req = new TrainingListReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_TRAINING_LIST, req);
            httpClient.Request();
        }
    }

    /// <summary>
    /// The training instance request sends rank, rewards and skills in one go without a start/end
    /// pair. Game result, play time and drop buff are accepted but not sent.
    /// </summary>
    public void SendMsg_TrainingInstance(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageRankT rankT
        , int gainGoldInBattle, int gainExp, int partsGainExp, float dropUpOptionV
        , int gameResult, int playTime, int addCoin, int heroAtt, int heroDef
        , string skillslotInfos)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            TrainingInstanceReq req = new TrainingInstanceReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd = stageId;
            req.platform = (int)GeneralDefine.m_PlatformT;
            req.rank = (int)rankT;
            req.coin = gainGoldInBattle;
            req.addcoin = addCoin;
            req.exp = gainExp;
            req.iexp = partsGainExp;
            req.apt = heroAtt;
            req.dpt = heroDef;
            req.skilllists = skillslotInfos;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_TRAINING_INSTANCE, req);
            httpClient.Request();
        }
    }

    public void SendMsg_TrainingStart(EnumDefine.JobT jobT, int stageId, string skillslotInfos, List<int> subjobT)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            TrainingStartReq req = new TrainingStartReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)jobT;
            req.charlvl = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd = stageId;
            req.skilllists = skillslotInfos;
            req.platform = (int)GeneralDefine.m_PlatformT;
            // Training start carries sub-job ids but no buff list and no autoretry flag, unlike
            // the raid, daily and advent starts.
            req.rc = new int[subjobT.Count];
            for (int i = 0; i < subjobT.Count; ++i)
            {
                req.rc[i] = subjobT[i];
            }
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_TRAINING_START, req);
            httpClient.Request();
        }
    }

    public void SendMsg_TrainingEnd(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageRankT rankT
        , int gainGoldInBattle, int gainExp, int partsGainExp, float dropUpOptionV
        , int gameResult, int playTime, int addCoin, int heroAtt, int heroDef)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            TrainingEndReq req          = new TrainingEndReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            req.charjobcd               = (int)jobT;
            req.stagecd                 = stageId;
            req.rank                    = (int)rankT;
            // Training end sets no plist field.
            req.gameresult              = gameResult;
            req.coin                    = gainGoldInBattle;
            req.exp                     = gainExp;
            req.iexp                    = partsGainExp;
            req.playtm                  = playTime;
            req.itembuff                = dropUpOptionV;
            int[] portionData           = new int[2];
            portionData[0]              = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]              = PortionBtnUI.GetUseMPPortionNum();
            req.useitems                = portionData;
            req.playerno                = PlayerDataManager.GetGamePlayerNum();
            req.addcoin                 = addCoin;
            req.platform                = (int)GeneralDefine.m_PlatformT;
            req.apt                     = heroAtt;
            req.dpt                     = heroDef;
            // Sends an empty rc list instead of null.
            req.rc                      = new List<int>();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_TRAINING_END, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    public void SendMsg_PosAdventInfo()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventInfoReq req = new PosAdventInfoReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_INFO, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PosAdventSelect(EnumDefine.PosAdventDiffT diff)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventSelectReq req = new PosAdventSelectReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // diff is the PosAdventDiffT value cast to int.
            req.diff = (int)diff;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_SELECT, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PosAdventStart(int chapter, string skillslotInfos)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventStartReq req       = new PosAdventStartReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            // Uses the active character's job and sends chapter and skills, with no stage id and
            // no platform.
            req.charjobcd               = (int)PlayerDataManager.GetActiveJobT();
            req.chapter                 = chapter;
            req.skilllists              = skillslotInfos;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_START, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PosAdventEnd(bool bClear, int score, int weekid, int chapter, int playTime, int heroAtt, int heroDef)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventEndReq req = new PosAdventEndReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)PlayerDataManager.GetActiveJobT();

            // The clear flag goes out as 1 or 0.
            if (bClear == true)
            {
                req.clear = 1;
            }
            else
            {
                req.clear = 0;
            }

            req.score = score;
            // weekid and chapter are copied as given, next to score and play time.
            req.weekid = weekid;
            req.chapter = chapter;
            req.playtm = playTime;

            int[] portionData               = new int[2];
            portionData[0]                  = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]                  = PortionBtnUI.GetUseMPPortionNum();
            req.useitems                    = portionData;

            req.platform                    = (int)GeneralDefine.m_PlatformT;
            req.apt                         = heroAtt;
            req.dpt                         = heroDef;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_END, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    public void SendMsg_PosAdventRank(int rankno)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventRankReq req = new PosAdventRankReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.rankno = rankno;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PosAdventReward()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventRewardReq req = new PosAdventRewardReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PosAdventFriendRank()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PosAdventFriendRankReq req = new PosAdventFriendRankReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSADVENT_FRIEND_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_MissionReward(int mcd, int lvl)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            MissionRewardReq req = new MissionRewardReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // mcd and lvl go out as given, with the platform.
            req.mcd = mcd;
            req.lvl = lvl;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_MISSION_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_MissionAllReward(int missiontype)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            MissionAllRewardReq req = new MissionAllRewardReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // missiontype is copied as given.
            req.missiontype = missiontype;
            req.platform = (int)GeneralDefine.m_PlatformT;
            
            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_MISSION_ALLREWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PostBoxReward(int mailid, EnumDefine.JobT charjobcd)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PostBoxRewardReq req = new PostBoxRewardReq();
            req.acctid = PlayerDataManager.GetAccountID();
            req.mailid = mailid;
            // charjobcd is the argument's job, so the caller chooses which job is sent with the
            // claim.
            req.charjobcd = (int)charjobcd;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSTBOX_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PostBoxAllReward(EnumDefine.MailCategoryT category)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PostBoxAllRewardReq req = new PostBoxAllRewardReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // category is the MailCategoryT value cast to int.
            req.category = (int)category;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_POSTBOX_ALLREWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_LearnSkill(EnumDefine.JobT jobT, int skillId, EnumDefine.BuyT buyT)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            LearnSkillReq req       = new LearnSkillReq();
            req.acctid              = PlayerDataManager.GetAccountID();
            req.charjobcd           = (int)jobT;
            req.skillcd             = skillId;
            // buytype is the BuyT enum cast to int.
            req.buytype             = (int)buyT;
            req.platform            = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_LEARN_SKILL, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPPrivateGameEnd(EnumDefine.PvpResult gameResult, EnumDefine.PvpGameEndType endType, int heroAtt, int heroDef)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPPrivateGameEndReq req    = new PvPPrivateGameEndReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            // result and type are the PvpResult and PvpGameEndType enums cast to int. The job is
            // the active character's.
            req.result                  = (int)gameResult;
            req.charjobcd               = (int)PlayerDataManager.GetActiveJobT();
            req.type                    = (int)endType;
            req.platform                = (int)GeneralDefine.m_PlatformT;
            req.apt                     = heroAtt;
            req.dpt                     = heroDef;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_PRIVATE_GAME_END, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTeamGameEnd(EnumDefine.PvpResult gameResult, int heroAtt, int heroDef)
    {
        UIHelper.ShowWaitWnd();

        // Team score starts at 0 and is replaced by the player's stored team score only when game
        // info for this account exists.
        PvPTeamGameEndReq req = new PvPTeamGameEndReq ();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid  = PlayerDataManager.GetAccountID();
            req.charjobcd = (int)PlayerDataManager.GetActiveJobT();
            req.result  = (int)gameResult;
            req.score   = 0;

            // Looks up by the acctid just set, which comes from PlayerDataManager.
            PlayerDataManager.GamePlayerInfo gamePlayerInfo = PlayerDataManager.GetGamePlayerInfoByAccountID(req.acctid);
            if (gamePlayerInfo != null)
            {
                req.score = gamePlayerInfo.m_PvpTeamScore;
            }

            req.platform = (int)GeneralDefine.m_PlatformT;

            req.apt = heroAtt;
            req.dpt = heroDef;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TEAM_GAME_END, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPBattlePtReward()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPBattlePtRewardReq req    = new PvPBattlePtRewardReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            req.platform                = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_BATTLE_PT_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTeamBattlePtReward()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPTeamBattlePtRewardReq req    = new PvPTeamBattlePtRewardReq();
            req.acctid                      = PlayerDataManager.GetAccountID();
            req.platform                    = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TEAM_BATTLE_PT_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPVictoryMsg(string msg)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPVictoryMsgReq req = new PvPVictoryMsgReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // The message text is sent unchanged.
            req.msg = msg;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_VICTORY_MSG, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTotalRank(int rankno, int rankid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPTotalRankReq req = new PvPTotalRankReq();
            // Copies into locals only. Neither request carries acctid.
            int no      = rankno;
            int ranknid = rankid;
            req.rankid  = ranknid;
            req.rankno  = no;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TOTAL_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTopRank(bool lastweek)
    {
        UIHelper.ShowWaitWnd();
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPTopRankReq req       = new PvPTopRankReq();
            
            // Both branches send the value of lastweek.
            if(lastweek == true)
            {
                req.lastweek        = lastweek;
            }
            else
            {
                req.lastweek        = false;
            }

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TOP_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPKaKaoRank()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPKaKaoRankReq req = new PvPKaKaoRankReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_KAKAO_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTeamTotalRank(int rankno)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPTeamTotalRankReq req = new PvPTeamTotalRankReq();
            req.acctid              = PlayerDataManager.GetAccountID();
            // rankno is copied as given, with acctid from PlayerDataManager.
            req.rankno              = rankno;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TEAM_TOTAL_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTeamKaKaoRank()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPTeamKaKaoRankReq req = new PvPTeamKaKaoRankReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TEAM_KAKAO_RANK, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPBuyTicket(int type)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPBuyTicketReq req = new PvPBuyTicketReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // type is copied as given, with the platform.
            req.type = type;
            req.platform = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_BUY_TICKET, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPPrivateReward()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPPrivateRewardReq req = new PvPPrivateRewardReq();
            req.acctid              = PlayerDataManager.GetAccountID();
            req.platform            = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_PRIVATE_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPTeamReward()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPTeamRewardReq req    = new PvPTeamRewardReq();
            req.acctid              = PlayerDataManager.GetAccountID();
            req.platform            = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_TEAM_REWARD, req);
            httpClient.Request();
        }
    }

    public void SendMsg_PvPPrivateInfo()
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            PvPPrivateInfoReq req = new PvPPrivateInfoReq();
            req.acctid = PlayerDataManager.GetAccountID();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_PVP_PRIVATE_INFO, req);
            httpClient.Request();
        }
    }

    // 600번대 게임 결과 ========================================================================

    // 스테이지 진입
    public void SendMsg_GameStart(EnumDefine.JobT jobT, int stageId, string skillslotInfos, ref List<int> miniShopBuffLists, List<int> subjobT, int friendSpawnID, bool bAutoRetry)
    {
        UIHelper.ShowWaitWnd();

        // Created before the guard and filled and sent only inside it.
        GameStartReq req    = new GameStartReq ();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            req.acctid      = PlayerDataManager.GetAccountID ();
            req.charjobcd   = (int)jobT;
            req.charlvl     = PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT()).m_Lv;
            req.stagecd     = stageId;
            req.skilllists  = skillslotInfos;

            // Buffs are sized now and filled after the sub-job ids. The order does not change the
            // contents.
            req.bufflists   = new int[miniShopBuffLists.Count];

            req.rc = new int[subjobT.Count];
            // autoretry holds the caller's flag.
            req.autoretry = bAutoRetry;
            for (int i = 0; i < subjobT.Count; i++)
            {
                req.rc[i] = subjobT[i];
            }

            for (int i = 0; i < miniShopBuffLists.Count; ++i)
            {
                req.bufflists[i] = miniShopBuffLists[i];
            }

            // dummyid carries the friend spawn id used for the helper in this stage.
            req.dummyid     = friendSpawnID;
            req.platform    = (int)GeneralDefine.m_PlatformT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GAME_START, req);
            httpClient.Request();

            req.bufflists = null;
        }
    }

    // 스테이지 끝 (성공)
    public void SendMsg_GameEnd(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageClearT stageClearT, EnumDefine.StageRankT rankT
        , int playTime, int gainGoldInBattle, int gainExp, int partsGainExp, float dropUpOptionV, int gainGoldInNoItem
        , int heroAtt, int heroDef
        , List<int> pList)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GameEndReq req  = new GameEndReq ();
            req.acctid      = PlayerDataManager.GetAccountID ();
            req.charjobcd   = (int)jobT;
            req.stagecd     = stageId;
            req.rank        = (int)rankT;
            // gametype is the StageClearT value cast to int.
            req.gametype    = (int)stageClearT;
            // Clear time and play time both carry the same playTime value.
            req.cleartm     = playTime;
            req.playtm      = playTime;
            req.coin        = gainGoldInBattle;
            req.exp         = gainExp;
            req.iexp        = partsGainExp;
            req.itembuff    = dropUpOptionV;
            // addcoin gets the no-item gold value here, not an addCoin argument as in the dungeon
            // end requests.
            req.addcoin     = gainGoldInNoItem;
            req.playerno    = PlayerDataManager.GetGamePlayerNum();

            int[] portionData = new int[2];
            portionData[0]      = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]      = PortionBtnUI.GetUseMPPortionNum();
            req.useitems        = portionData;

            // Logs the potion counts that were just packed.
            SDebug.Log("hp : " + portionData[0] + ", mp : " + portionData[1]);

            req.platform        = (int)GeneralDefine.m_PlatformT;
            req.apt             = heroAtt;
            req.dpt             = heroDef;
            // The pList items go out whatever the result, unlike the raid, daily and advent ends,
            // which send them only on success.
            req.plist           = pList;
            // rc is sent empty.
            req.rc              = new List<int>();

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GAME_END, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    // 스테이지 끝 (실패)
    public void SendMsg_GameResultFail(EnumDefine.JobT jobT, int stageId
        , EnumDefine.StageClearT stageClearT, int gold, int exp, int partsGainExp, int playTime
        , int heroAtt, int heroDef)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // The fail report sends gold, exp and potion use but no rank or pList.
            GameResultFailReq req   = new GameResultFailReq();
            req.acctid              = PlayerDataManager.GetAccountID();
            req.charjobcd           = (int)jobT;
            req.stagecd             = stageId;
            // gametype carries the clear type even on failure.
            req.gametype            = (int)stageClearT;
            req.coin                = gold;
            req.exp                 = exp;
            req.iexp                = partsGainExp;
            req.playtm              = playTime;
            req.playerno            = PlayerDataManager.GetGamePlayerNum();

            int[] portionData       = new int[2];
            portionData[0]          = PortionBtnUI.GetUseHPPortionNum();
            portionData[1]          = PortionBtnUI.GetUseMPPortionNum();
            req.useitems            = portionData;

            SDebug.Log("hp : " + portionData[0] + ", mp : " + portionData[1]);

            req.platform            = (int)GeneralDefine.m_PlatformT;

            req.apt                 = heroAtt;
            req.dpt                 = heroDef;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GAME_RESULT_FAIL, req);
            httpClient.Request();

            req.useitems = null;
            portionData = null;
        }
    }

    // 부활
    public void SendMsg_Revive(EnumDefine.JobT jobT)
    {
        UIHelper.ShowWaitWnd();
        
        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            ReviveReq req       = new ReviveReq();
            req.acctid          = PlayerDataManager.GetAccountID();
            req.platform        = (int)GeneralDefine.m_PlatformT;
            // job is the jobT argument cast to int and goes out with the platform.
            req.job             = (int)jobT;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_Revive, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeStateInfo(int ui, int myguildid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeStateInfoReq req = new GvGSiegeStateInfoReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // ui is sent as given alongside the caller's guild. Its meaning is decided by the
            // server.
            req.ui = ui;
            req.guildid = myguildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_STATE_INFO, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeReadyInfo(int guildid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Only guildid is set, with no acctid.
            GvGSiegeReadyInfoReq req = new GvGSiegeReadyInfoReq();
            req.guildid = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_READY_INFO, req);
            httpClient.Request();
        }
    }
    
    public void SendMsg_GvGSiegeSituationInfo(int myguildid, int enemyguildid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeSituationInfoReq req = new GvGSiegeSituationInfoReq();
            // mgid is the caller's guild and egid the enemy guild. No acctid is sent.
            req.mgid = myguildid;
            req.egid = enemyguildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_SITUATION_INFO, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeLog(int deferId, int deferGId)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeLogReq req = new GvGSiegeLogReq();
            // acctid and guildid here are the defender's, taken from the arguments, not the
            // caller's.
            req.acctid = deferId;
            req.guildid = deferGId;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_LOG, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeStart(int enemyid, int enemyGuildID, EnumDefine.JobT jobT, int stageid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeStartReq req = new GvGSiegeStartReq();
            req.acctid = PlayerDataManager.GetAccountID();
            // jcd is the job code field. stageid, enemyid and eguildid come from the caller.
            req.jcd = (int)jobT;
            req.enemyid = enemyid;
            req.eguildid = enemyGuildID;
            req.stageid = stageid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_START, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeEnd(int type, int enemyid, int enemyGuildId, int iswin, int gainMedalCnt)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeEndReq req = new GvGSiegeEndReq();

            // type, iswin and gmc, the gained medal count, are copied as given.
            req.type = type;
            req.acctid = PlayerDataManager.GetAccountID();
            req.enemyid = enemyid;
            req.eguildid = enemyGuildId;
            req.iswin = iswin;
            req.gmc = gainMedalCnt;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_END, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeRankList(int rankno)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // Only the rank page number is sent.
            GvGSiegeRankListReq req     = new GvGSiegeRankListReq();
            req.rankno                  = rankno;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_RANK_LIST, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeRankInfoReq(int guildid)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeRankInfoReq req     = new GvGSiegeRankInfoReq();
            // The field is spelled guildId here, and it is the only value sent.
            req.guildId                  = guildid;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_RANKINFO, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeBuyFormation(int guildId, int index, int gridIdx)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeBuyFormationReq req  = new GvGSiegeBuyFormationReq();
            req.acctid                   = PlayerDataManager.GetAccountID();
            req.guildid                  = guildId;
            // index and grididx come from the caller. No squad is sent with a purchase.
            req.index                    = index;
            req.grididx                  = gridIdx;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_BUY_FORMATION, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeSelectFormation(int guildid, int squad, int index, int gridIdx)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeSelectFormationReq req  = new GvGSiegeSelectFormationReq();
            req.acctid                   = PlayerDataManager.GetAccountID();
            req.guildid                  = guildid;
            // squad, index and grididx are copied as given.
            req.squad                    = squad;
            req.index                    = index;
            req.grididx                  = gridIdx;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_SELECT_FORMATION, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeDisbandFormation(int guildid, int squad, int gridIdx)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeDisbandFormationReq req  = new GvGSiegeDisbandFormationReq();
            req.acctid                   = PlayerDataManager.GetAccountID();
            req.guildid                  = guildid;
            req.squad                    = squad;
            // No index here: only squad and grid index are sent.
            req.grididx                  = gridIdx;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_DISBAND_FORMATION, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeBuyBuff(int guildid, int index, int squad)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeBuyBuffReq req  = new GvGSiegeBuyBuffReq();
            req.acctid              = PlayerDataManager.GetAccountID();
            req.guildid             = guildid;
            // squad is accepted but not put in the request.
            req.index               = index;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_BUY_BUFF, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeSelectBuffReq(int guildid, int squad, int index)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            GvGSiegeSelectBuffReq req    = new GvGSiegeSelectBuffReq();
            req.acctid                  = PlayerDataManager.GetAccountID();
            req.guildid                 = guildid;
            // Unlike the buff purchase, selection sends squad along with index.
            req.squad                   = squad;
            req.index                   = index;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_SELECT_BUFF, req);
            httpClient.Request();
        }
    }

    public void SendMsg_GvGSiegeDisbandBuffReq(int guildid, int squad, int id)
    {
        UIHelper.ShowWaitWnd();

        if (SPlayerPrefs.GetInt("acctid") > 0)
        {
            // id is accepted but not sent. The request carries only account, guild and squad.
            GvGSiegeDisbandBuffReq req              = new GvGSiegeDisbandBuffReq();
            req.acctid                              = PlayerDataManager.GetAccountID();
            req.guildid                             = guildid;
            req.squad                               = squad;

            HttpClient httpClient = new HttpClient(NetworkCheckManager.Instance, (int)HttpCmdProtocol.HTTP_CMD_GVG_SIEGE_DISBAND_BUFF, req);
            httpClient.Request();
        }
    }
}
