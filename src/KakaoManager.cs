/*
 * Signs the player in to the Kakao game API and loads their profile and friend lists, using
 * blocking HTTP requests that carry a bearer access token and a KA header. The native login
 * callbacks (onLoginComplete, or the two iOS parts) must fill the token and header first.
 * onSignedUpResult then runs Signup when needed, and either way reaches LocalUser, which stores
 * the profile in static fields and hands the UUID to HttpSendHelper. LoadFriendInfo chains two
 * paged friend queries and rebuilds PlayerDataManager's invite list from the second. Every request
 * goes through the private HttpWebResponse helper, and Error turns any non-OK result into a popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using System;
using PlayerPrefs = UserPlayerPrefs;

using System.Net;
using System.IO;
using System.Text;

/// <summary>
/// Lives on one persistent GameObject that Instance finds or creates. The token and header are per
/// instance, while the profile fields are static so the static getters work without the instance.
/// </summary>
public class KakaoManager : MonoBehaviour
{
    /// <summary>
    /// GameObject name that Instance looks for before it creates a new object.
    /// </summary>
    private const string NAME = "__KakaoManager";

    private static KakaoManager gInstance;

    /// <summary>
    /// Bearer token sent in the Authorization header of every request; it stays empty until a login
    /// callback sets it.
    /// </summary>
    private string m_KakaoAccessToken = string.Empty;
    /// <summary>
    /// Sent as the KA header on every request and set by the same login callbacks as the token.
    /// </summary>
    private string m_KakaoKAHeader = string.Empty;

    public delegate void CallBackFunc();
    /// <summary>
    /// One-shot callbacks: CheckSession, SendMessage and Logout each store theirs, and each is
    /// cleared once it has run.
    /// </summary>
    public CallBackFunc m_CheckSessionConnectFunc = null;
    public CallBackFunc m_CheckSessionDisconnectFunc = null;
    public CallBackFunc m_SendMessageFunc = null;
    public CallBackFunc m_SendMessageErrFunc = null;
    public CallBackFunc m_LogoutFunc = null;

    /// <summary>
    /// Filled by LocalUser (m_MyKakaoID also by Signup) and cleared by Reset; static so the static
    /// getters can read them.
    /// </summary>
    private static long m_MyKakaoID = 0;
    private static string m_MyKakaoUUID = string.Empty;
    private static int m_KakaoremainingInviteCount = 0;
    private static int m_KakaoremainingGroupMsgCount = 0;
    private static string m_KakaoNickName = string.Empty;
    private static string m_KakaoProfileImg = string.Empty;
    private static string m_KakaoThumbnailImg = string.Empty;

    /// <summary>
    /// Filled by RequestGameFriends with friends who have registered the app.
    /// </summary>
    public List<Friend> appFriends = new List<Friend> ();
    /// <summary>
    /// Filled by RequestInvitableFriends with invitable friends; this list, not appFriends, feeds
    /// PlayerDataManager's invite list.
    /// </summary>
    public List<Friend> friends = new List<Friend> ();

    /// <summary>
    /// One friend-list element: userid holds its uuid, nickname its profile_nickname, and
    /// profileImageUrl its profile_thumbnail_image, or an empty string when that is missing or
    /// null.
    /// </summary>
    public class Friend
    {
        public string userid;
        public bool app_registered;
        public string nickname;
        public string profileImageUrl;
        public string talk_os;
        public bool allowed_msg;
    }

    /// <summary>
    /// Finds the object named NAME or creates it, and adds the component if it is absent. The
    /// object is kept across scene loads, so later reads return the same instance.
    /// </summary>
    public static KakaoManager Instance
    {
        get
        {
            if (gInstance == null) {
                GameObject go = GameObject.Find (NAME);
                if (go == null) go = new GameObject (NAME);
                gInstance = go.GetComponent<KakaoManager> ();
                if (gInstance == null) {
                    gInstance = go.AddComponent<KakaoManager> ();
                }
                DontDestroyOnLoad (gInstance.gameObject);
            }
            return gInstance;
        }
    }

    //내 id 넘겨주기
    public static string GetMyKakaoGameID ()
    {
        // Gives the numeric id as decimal text, which is "0" until Signup or LocalUser has stored
        // an id.
        return m_MyKakaoID.ToString();
    }

    // 카카오톡 가져오기
    public static string GetMyKakaoID ()
    {
        // Returns the uuid string stored by LocalUser, not the numeric id that GetMyKakaoGameID
        // returns.
        return m_MyKakaoUUID;
    }

    // 닉네임 가져오기
    public static string GetMyKakaoNickName ()
    {
        return m_KakaoNickName;
    }

    public static string GetMyKakaoThumbnailImg ()
    {
        // Empty until LocalUser finds a non-null thumbnail_image.
        return m_KakaoThumbnailImg;
    }
    
    /// <summary>
    /// Empties both lists in place, so any other holder of these list references sees them cleared;
    /// LoadFriendInfo calls it before refilling them.
    /// </summary>
    public void ClearFriends ()
    {
        if (appFriends != null)
        {
            appFriends.Clear ();
        }
        if (friends != null)
        {
            friends.Clear ();
        }
    }

    /// <summary>
    /// Fills the ref outputs from one blocking request. On success the body goes to resultInfoStr.
    /// On an HTTP error status it records that status and the JSON "code" field, when the body has
    /// one, into httpResultCode. On any other network failure it reports RequestTimeout and leaves
    /// httpResultCode unchanged.
    /// </summary>
    private void HttpWebResponse (HttpWebRequest request, ref HttpWebResponse response, ref HttpStatusCode httpStatusCode, ref Int32 httpResultCode, ref string resultInfoStr)
    {
        try {
            // A non-2xx status makes GetResponse throw a WebException with status ProtocolError,
            // which is how error statuses reach the catch below.
            response = (HttpWebResponse)request.GetResponse ();
            httpStatusCode = response.StatusCode;
        } catch (WebException exception) {
            if (exception.Status == WebExceptionStatus.ProtocolError) {
                HttpWebResponse httpWebResponse = exception.Response as HttpWebResponse;
                if (httpWebResponse != null) {
                    httpStatusCode = httpWebResponse.StatusCode;

                    String returnjson = new StreamReader (httpWebResponse.GetResponseStream ()).ReadToEnd ();
                    // An error body that is not JSON with an integer "code" leaves httpResultCode
                    // as the caller set it.
                    try {
                        JsonData json = JsonMapper.ToObject (returnjson);
                        httpResultCode = (int)json ["code"];
                    } catch (Exception) {
                    }
                }
            } else {
                // Any failure other than a protocol error, such as a failed connection, is
                // reported as RequestTimeout, so callers cannot tell these cases apart.
                httpStatusCode = HttpStatusCode.RequestTimeout;
            }
        }

        // Only OK reads the body. Another success status such as 201 leaves resultInfoStr
        // untouched, and since callers test for OK they then call Error with their starting code
        // of -1.
        if (httpStatusCode == HttpStatusCode.OK) {
            //웹 리스폰스 정상
            Stream respPostStream = response.GetResponseStream ();
            // Decodes as UTF-8 unless a byte order mark in the stream names another encoding.
            StreamReader readerPost = new StreamReader (respPostStream, Encoding.GetEncoding ("UTF-8"), true);
            resultInfoStr = readerPost.ReadToEnd ();
        }
    }

    /// <summary>
    /// Shows one popup per failure. Most codes, and any code not listed, use popup 401 with the
    /// code as the ErrorCode argument, while -405, -9798, -530, -531 and -532 use popups 402, 400,
    /// 399, 405 and 403 with no argument. Callers start httpResultCode at -1, so a timeout or an
    /// error body without a code lands on case -1 and shows 401 with ErrorCode -1.
    /// </summary>
    void Error (int httpResultCode)
    {
        SDebug.Log ("httpResultCode : " + httpResultCode);
        switch (httpResultCode)
        {
            case -1://유저 조회 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -2://DB 처리 중 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -3://Unknown 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -4://잘못된 인자가 넘어옴
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -5://인증 실패
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -10://만료된 Authorization 값 넘어옴
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -301://리더보드 목록 조회 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -401://카카오 스토리 서버 리턴 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -402://인증 캐싱 만료로 다시 인증 요청해야함
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -403://친구가 없음
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -405://베스트 스코어 정보 없음
                UIHelper.PopupUI_SmallOk (402, null);
                break;
            case -406://scopes 정보 확인 실패
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -701://스토리 로그 기록 실패
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -776://시스템 내부 오류 (020 유료 XP 횧득 중)
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -777://시스템 내부 오류
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -888://만료된 비밀번호 입력(버전체크불가)
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -9798://플레이어 차단
                UIHelper.PopupUI_SmallOk (400, null);
                break;
            case -101://배치 잡 서버 내부 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -102://v1/users/ids 호출시 ppubcnt가 0일때 발생 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -103://BATCH 서버 오류
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -201://친구 초대에서 내부 오류 발생
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -501://request error: 에러시, 500번 에러. 필수인자누락
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -502://템플릿 정보(ID,Arg) 최대건수 실패
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -504://요청한 uuids 배열에 대한 내부 에러
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
            case -530://메시지 전송 건수 오버
                UIHelper.PopupUI_SmallOk (399, null);
                break;
            case -531://메시지 전송 차단
                UIHelper.PopupUI_SmallOk (405, null);
                break;
            case -532://이미 다른 유저의 무료 건옵 받기를 시도해서 실패한 경우(외부원인) - 클라의 게임성이 가 어뷰징으로 판단
                UIHelper.PopupUI_SmallOk (403, null);
                break;
            default:
                UIHelper.PopupUI_SmallOk (401, null, new object[] { "ErrorCode", httpResultCode });
                break;
        }
    }

    /// <summary>
    /// Returns the token, the header and every profile field to their start values; the friend
    /// lists are left alone, since ClearFriends handles those.
    /// </summary>
    private void Reset ()
    {
        m_KakaoAccessToken = string.Empty;
        m_KakaoKAHeader = string.Empty;
        m_MyKakaoID = 0;
        m_MyKakaoUUID = string.Empty;
        m_KakaoremainingInviteCount = 0;
        m_KakaoremainingGroupMsgCount = 0;
        m_KakaoNickName = string.Empty;
        m_KakaoProfileImg = string.Empty;
        m_KakaoThumbnailImg = string.Empty;
    }

    public void Init ()
    {
    }

    /// <summary>
    /// Only stores the callbacks; they run later, when onCheckSessionComplete is called.
    /// </summary>
    public void CheckSession (CallBackFunc checkSessionConnectFunc = null, CallBackFunc checkSessionDisconnectFunc = null) 
    {
        this.m_CheckSessionConnectFunc = checkSessionConnectFunc;
        this.m_CheckSessionDisconnectFunc = checkSessionDisconnectFunc;
    }
    
    // result : "true" 카카오 already login , "false" 카카오 아직 login 안함
    public void onCheckSessionComplete (string result)
    {
        // Only the exact string "true" counts as connected; any other value, null included, takes
        // the disconnect path. Only the callback that ran is cleared, so the other one stays set.
        if (result == "true") {
            if (m_CheckSessionConnectFunc != null) {
                m_CheckSessionConnectFunc.Invoke ();
            }
            m_CheckSessionConnectFunc = null;
        } else {
            if (m_CheckSessionDisconnectFunc != null) {
                m_CheckSessionDisconnectFunc.Invoke ();
            }
            m_CheckSessionDisconnectFunc = null;
        }
    }

    public void PushLoginBtn ()
    {
        // Opens the wait window, which onLoginComplete, onLoginComplete_IOS02 or onLoginError
        // later closes.
        SDebug.Log("Kakao : onLoginStart");

        UIHelper.ShowWaitWnd(true);
    }

    // #android login success
    public void onLoginComplete (string resultJson)
    {
        UIHelper.ShowWaitWnd(false);

        SDebug.Log("Kakao : onLoginComplete");
        // The parse sits outside the try, so malformed JSON throws from here instead of being
        // logged.
        JsonData json = JsonMapper.ToObject (resultJson);
        
        try
        {
            // AccessToken is assigned before KAHeader is read, so a missing KAHeader leaves the
            // new token paired with the old header.
            m_KakaoAccessToken = (string)json["AccessToken"];
            m_KakaoKAHeader = (string)json["KAHeader"];
            
            SDebug.Log("Kakao_LoginSuccess AccessToken received");
            SDebug.Log("Kakao_LoginSuccess KAHeader received");
        }
        catch (Exception)
        {
            SDebug.Log("Error Kakao_LoginSuccess resultJson");
        }
    }

    // #ios login success part1
    public void onLoginComplete_IOS01 (string resultJson)
    {
        SDebug.Log("Kakao : onLoginComplete_IOS01");
        // The iOS login arrives in two calls: this one carries the raw token string, and
        // onLoginComplete_IOS02 carries the KA header. The wait window stays open until the second
        // call.
        m_KakaoAccessToken = resultJson;
    }
    
    public void onLoginComplete_IOS02 (string resultJson)
    {
        UIHelper.ShowWaitWnd(false);

        SDebug.Log("Kakao : onLoginComplete_IOS02");
        m_KakaoKAHeader = resultJson;
    }

    public void onLoginError (string dummyStr)
    {
        UIHelper.ShowWaitWnd(false);

        SDebug.Log("Kakao : onLoginError");
    }

    public void onSignedUpResult (string result)
    {
        SDebug.Log("kakao signedUp Result : " + result);

        // Both branches reach LocalUser, because Signup calls it at its end.
        if (result == "true") {
            LocalUser ();
        } else {
            //가입전이므로 가입 시킴
            Signup ();
        }
    }

    /// <summary>
    /// Registers the user and stores the returned id. It then calls LocalUser even when signup
    /// failed, so a failure shows the error popup and the profile request still runs with the same
    /// credentials.
    /// </summary>
    private void Signup ()
    {
        UIHelper.ShowWaitWnd(true);

        HttpWebResponse response = null;
        HttpStatusCode httpStatusCode = HttpStatusCode.OK;
        Int32 httpResultCode = -1;
        string resultInfoStr = string.Empty;
        
        // No body is written; the user is identified only by the two headers.
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create ("https://game-kapi.kakao.com/v1/user/signup");
        request.Method = "POST";
        string authorizationValue = "Bearer " + m_KakaoAccessToken;
        request.Headers.Add ("Authorization", authorizationValue);
        request.Headers.Add ("KA", m_KakaoKAHeader);

        HttpWebResponse (request, ref response, ref httpStatusCode, ref httpResultCode, ref resultInfoStr);

        if (httpStatusCode == HttpStatusCode.OK) {
            JsonData returnJson = JsonMapper.ToObject (resultInfoStr);
            JsonData id = returnJson ["id"];
            // LitJson keeps a number as int when it fits and as long otherwise, so both are
            // checked. An id of 1234 is IsInt, while 3000000000 exceeds 2147483647 and is IsLong;
            // any other type leaves m_MyKakaoID unchanged.
            if (id.IsInt) {
                m_MyKakaoID = (int)returnJson ["id"];
            } else if (id.IsLong) {
                m_MyKakaoID = (long)returnJson ["id"];
            }
            SDebug.Log ("Kakao singup Success id : " + m_MyKakaoID);
        } else {
            SDebug.Log ("Kakao singup Fail");
            Error(httpResultCode);
        }

        LocalUser ();
        // LocalUser has already closed the wait window; this closes it again at the end of the
        // whole chain.
        UIHelper.ShowWaitWnd(false);
    }

    /// <summary>
    /// Fetches the signed-in user's profile. On OK it fills the static profile fields and passes
    /// the UUID to HttpSendHelper; on failure it shows the error popup and keeps the earlier
    /// values.
    /// </summary>
    public void LocalUser ()
    {
        UIHelper.ShowWaitWnd(true);

        HttpWebResponse response = null;
        HttpStatusCode httpStatusCode = HttpStatusCode.OK;
        Int32 httpResultCode = -1;
        string resultInfoStr = string.Empty;
        
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create ("https://game-kapi.kakao.com/v1/user/me");
        request.Method = "GET";
        string authorizationValue = "Bearer " + m_KakaoAccessToken;
        request.Headers.Add ("Authorization", authorizationValue);
        request.Headers.Add ("KA", m_KakaoKAHeader);
        
        HttpWebResponse (request, ref response, ref httpStatusCode, ref httpResultCode, ref resultInfoStr);
        
        if (httpStatusCode == HttpStatusCode.OK) {
            JsonData returnJson = JsonMapper.ToObject (resultInfoStr);
            JsonData id = returnJson ["id"];
            if (id.IsInt) {
                m_MyKakaoID = (int)returnJson ["id"];
            } else if (id.IsLong) {
                m_MyKakaoID = (long)returnJson ["id"];
            }

            // The body must hold uuid, both counts and properties.nickname with these types, or
            // the casts throw.
            m_MyKakaoUUID = (string)returnJson ["uuid"];
            m_KakaoremainingInviteCount = (int)returnJson ["remaining_invite_count"];
            m_KakaoremainingGroupMsgCount = (int)returnJson ["remaining_group_msg_count"];
            m_KakaoNickName = (string)returnJson ["properties"]["nickname"];
            // Images are optional: a missing or null value keeps whatever the field held before,
            // which is empty after Reset.
            if (returnJson ["properties"].ContainsKey ("profile_image") && returnJson ["properties"]["profile_image"] != null) {
                m_KakaoProfileImg = (string)returnJson ["properties"]["profile_image"];
            }
            if (returnJson ["properties"].ContainsKey ("thumbnail_image") && returnJson ["properties"]["thumbnail_image"] != null) {
                m_KakaoThumbnailImg = (string)returnJson ["properties"]["thumbnail_image"];
            }
            // Runs only after a successful profile load, using the uuid just read.
            HttpSendHelper.Instance.SendMsg_authJalvaZa(m_MyKakaoUUID);
        } else {
            Error(httpResultCode);
        }
        UIHelper.ShowWaitWnd(false);
    }
    
    /// <summary>
    /// Starts the friend chain: it clears both lists and calls RequestGameFriends, which calls
    /// RequestInvitableFriends, which closes the wait window opened here.
    /// </summary>
    public void LoadFriendInfo ()
    {
        UIHelper.ShowWaitWnd(true);

        ClearFriends ();
        RequestGameFriends ();
    }
    
    private void RequestGameFriends ()
    {
        // Pages through registered friends, up to 1000 per request. Each page's after_url becomes
        // the next request, so the loop runs once per page.
        string nextUrl = "https://game-kapi.kakao.com/v1/friends?friend_type=talk&friend_filter=registered&friend_order=nickname&limit=1000";

        while (nextUrl != string.Empty)
        {
            HttpWebResponse response = null;
            HttpStatusCode httpStatusCode = HttpStatusCode.OK;
            Int32 httpResultCode = -1;
            string resultInfoStr = string.Empty;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create (nextUrl);
            request.Method = "GET";
            string authorizationValue = "Bearer " + m_KakaoAccessToken;
            request.Headers.Add ("Authorization", authorizationValue);
            request.Headers.Add ("KA", m_KakaoKAHeader);

            response = null;
            HttpWebResponse (request, ref response, ref httpStatusCode, ref httpResultCode, ref resultInfoStr);
            
            if (httpStatusCode == HttpStatusCode.OK) {
                JsonData returnJson = JsonMapper.ToObject (resultInfoStr);

                // A missing or null after_url ends the loop.
                if (returnJson.ContainsKey ("after_url") && returnJson ["after_url"] != null) {
                    nextUrl = (string)returnJson ["after_url"];
                } else {
                    nextUrl = string.Empty;
                }
                // elements must be present, and each entry must carry uuid, app_registered,
                // profile_nickname, talk_os and allowed_msg; only profile_thumbnail_image may be
                // missing.
                JsonData arrayLists = returnJson ["elements"];
                
                for (int i = 0, j = arrayLists.Count; i < j; i++) {
                    string uuid = (string)arrayLists[i]["uuid"];
                    bool isAppRegistered = (bool)arrayLists[i]["app_registered"];
                    string nickName = (string)arrayLists[i]["profile_nickname"];
                    string profileImg = string.Empty;
                    if (arrayLists[i].ContainsKey ("profile_thumbnail_image") && arrayLists[i]["profile_thumbnail_image"] != null)
                    {
                        profileImg = (string)arrayLists[i]["profile_thumbnail_image"];
                    }
                    string talkOS = (string)arrayLists[i]["talk_os"];
                    bool allowedMsg = (bool)arrayLists[i]["allowed_msg"];
                    
                    Friend friend = new Friend ();
                    friend.userid = uuid;
                    friend.app_registered = isAppRegistered;
                    friend.nickname = nickName;
                    friend.profileImageUrl = profileImg;
                    friend.talk_os = talkOS;
                    friend.allowed_msg = allowedMsg;
                    appFriends.Add (friend);
                }
            } else {
                // A failed page shows an error and stops paging. Entries from earlier pages stay
                // in appFriends, and the chain still goes on to the invitable friends.
                Error(httpResultCode);
                nextUrl = string.Empty;
            }
        }
        
        RequestInvitableFriends ();
    }

    private void RequestInvitableFriends ()
    {
        // Same paging as RequestGameFriends but with the invitable filter, filling friends instead
        // of appFriends.
        string nextUrl = "https://game-kapi.kakao.com/v1/friends?friend_type=talk&friend_filter=invitable&friend_order=nickname&limit=1000";
        
        while (nextUrl != string.Empty)
        {
            HttpWebResponse response = null;
            HttpStatusCode httpStatusCode = HttpStatusCode.OK;
            Int32 httpResultCode = -1;
            string resultInfoStr = string.Empty;
            
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create (nextUrl);
            request.Method = "GET";
            string authorizationValue = "Bearer " + m_KakaoAccessToken;
            request.Headers.Add ("Authorization", authorizationValue);
            request.Headers.Add ("KA", m_KakaoKAHeader);

            response = null;
            HttpWebResponse (request, ref response, ref httpStatusCode, ref httpResultCode, ref resultInfoStr);
            
            if (httpStatusCode == HttpStatusCode.OK) {
                JsonData returnJson = JsonMapper.ToObject (resultInfoStr);
                
                if (returnJson.ContainsKey ("after_url") && returnJson ["after_url"] != null) {
                    nextUrl = (string)returnJson ["after_url"];
                } else {
                    nextUrl = string.Empty;
                }
                JsonData arrayLists = returnJson ["elements"];
                
                for (int i = 0, j = arrayLists.Count; i < j; i++) {
                    string uuid = (string)arrayLists[i]["uuid"];
                    bool isAppRegistered = (bool)arrayLists[i]["app_registered"];
                    string nickName = (string)arrayLists[i]["profile_nickname"];
                    string profileImg = string.Empty;
                    if (arrayLists[i].ContainsKey ("profile_thumbnail_image") && arrayLists[i]["profile_thumbnail_image"] != null)
                    {
                        profileImg = (string)arrayLists[i]["profile_thumbnail_image"];
                    }
                    string talkOS = (string)arrayLists[i]["talk_os"];
                    bool allowedMsg = (bool)arrayLists[i]["allowed_msg"];
                    
                    Friend friend = new Friend ();
                    friend.userid = uuid;
                    friend.app_registered = isAppRegistered;
                    friend.nickname = nickName;
                    friend.profileImageUrl = profileImg;
                    friend.talk_os = talkOS;
                    friend.allowed_msg = allowedMsg;
                    friends.Add (friend);
                }
            } else {
                Error(httpResultCode);
                nextUrl = string.Empty;
            }
        }
        
        // The list comes from PlayerDataManager and is changed in place, so its holder sees the
        // rebuilt contents. The entries are nulled and then cleared, which leaves an empty list.
        List<PlayerDataManager.PlatformInviteInfo> infoList = PlayerDataManager.GetPlatformInviteInfoList();
        
        for (int nIndex = 0; nIndex < infoList.Count; ++nIndex)
        {
            infoList[nIndex] = null;
        }
        infoList.Clear();
        
        // Adds one invite entry per invitable friend, in the same order. A friend whose
        // allowed_msg is false is marked blocked, and profile display and device support are
        // always set to true.
        for (int nIndex = 0; nIndex < friends.Count; ++nIndex)
        {
            PlayerDataManager.PlatformInviteInfo newInfo = new PlayerDataManager.PlatformInviteInfo();
            newInfo.m_PlatformID = friends[nIndex].userid;
            newInfo.m_ProfilePath = friends[nIndex].profileImageUrl;
            newInfo.m_ShowProfile = true;
            newInfo.m_Name = friends[nIndex].nickname;
            newInfo.m_MessageBlocked = !friends[nIndex].allowed_msg;
            newInfo.m_bSupportedDevice = true;
            
            infoList.Add(newInfo);
        }

        SDebug.Log ("Kakao : InviteFriend Num :  " + friends.Count);

        // These steps run even when a page request failed, so login finishes with whatever friends
        // were loaded.
        UIHelper.ShowWaitWnd(false);
        CommonHelper.RefreshLoginStatusLabel(362, false);
        PlayerDataManager.SetFirstLogin(false);
        HttpSendHelper.Instance.SendMsg_StageList();
    }
    
    /// <summary>
    /// Sends template msgID to one friend by uuid. func runs only when the response's result_code
    /// is 0; any other code, or an HTTP failure, runs errFunc instead.
    /// </summary>
    public void SendMessage (int msgID, string receiverId, string executeUrl, CallBackFunc func = null, CallBackFunc errFunc = null)
    {
        UIHelper.ShowWaitWnd(true);
        
        m_SendMessageFunc = func;
        m_SendMessageErrFunc = errFunc;

        HttpWebResponse response = null;
        HttpStatusCode httpStatusCode = HttpStatusCode.OK;
        Int32 httpResultCode = -1;
        string resultInfoStr = string.Empty;

        // GeneralDefine.m_SB is a shared builder, so its length is reset first; otherwise leftover
        // text would end up in front of the URL.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("https://game-kapi.kakao.com/v1/api/talk/message/send?receiver_id_type=uuid&receiver_id={0}&template_id={1}", receiverId, msgID);
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create (GeneralDefine.m_SB.ToString());
        request.Method = "POST";
        string authorizationValue = "Bearer " + m_KakaoAccessToken;
        request.Headers.Add ("Authorization", authorizationValue);
        request.Headers.Add ("KA", m_KakaoKAHeader);

        // Starts at -1, so an HTTP failure, which never sets it, falls into the error branch. For
        // example, a 400 response shows the Error popup and then runs errFunc.
        Int32 returnCode = -1;

        HttpWebResponse (request, ref response, ref httpStatusCode, ref httpResultCode, ref resultInfoStr);
        
        if (httpStatusCode == HttpStatusCode.OK) {
            JsonData returnJson = JsonMapper.ToObject (resultInfoStr);
            returnCode = (int)returnJson["result_code"];
        } else {
            Error(httpResultCode);
        }
        
        if (returnCode == 0) {
            SDebug.Log ("kakao SendMsg Success");
            if (m_SendMessageFunc != null) {
                m_SendMessageFunc.Invoke ();
                m_SendMessageFunc = null;
            }
        } else {
            SDebug.Log ("kakao SendMsg fail");
            if (m_SendMessageErrFunc != null) {
                m_SendMessageErrFunc.Invoke ();
                m_SendMessageErrFunc = null;
            }
        }

        UIHelper.ShowWaitWnd(false);
    }
    
    public void Logout (CallBackFunc func = null)
    {
        // Only opens the wait window and stores func, replacing any earlier callback; the logout
        // finishes in onLogoutComplete.
        UIHelper.ShowWaitWnd(true);
        this.m_LogoutFunc = func;
    }

    private void onLogoutComplete ()
    {
        // Closes the window that Logout opened; the stored callback runs once and is then cleared.
        UIHelper.ShowWaitWnd(false);
        if (m_LogoutFunc != null) {
            m_LogoutFunc.Invoke ();
            m_LogoutFunc = null;
        }

        SDebug.Log ("Kakao : onLogoutComplete");
    }
    
    /// <summary>
    /// Unlinks the account. The wait window is closed in both branches before the id is logged or
    /// the error popup is shown, and the stored token and profile fields are not cleared here.
    /// </summary>
    public void Unregister ()
    {
        UIHelper.ShowWaitWnd(true);

        HttpWebResponse response = null;
        HttpStatusCode httpStatusCode = HttpStatusCode.OK;
        Int32 httpResultCode = -1;
        string resultInfoStr = string.Empty;
        
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create ("https://game-kapi.kakao.com/v1/user/unlink");
        request.Method = "POST";
        string authorizationValue = "Bearer " + m_KakaoAccessToken;
        request.Headers.Add ("Authorization", authorizationValue);
        request.Headers.Add ("KA", m_KakaoKAHeader);
        
        HttpWebResponse (request, ref response, ref httpStatusCode, ref httpResultCode, ref resultInfoStr);
        
        if (httpStatusCode == HttpStatusCode.OK) {
            UIHelper.ShowWaitWnd(false);

            JsonData returnJson = JsonMapper.ToObject (resultInfoStr);
            JsonData id = returnJson ["id"];
            // Only an id that fits in int is logged; a long id is not.
            if (id.IsInt) {
                long tempID = (int)returnJson ["id"];
                SDebug.Log ("Kakao : onUnregisterComplete : " + tempID);
            }
        } else {
            UIHelper.ShowWaitWnd(false);
            Error(httpResultCode);
        }

    }
}
