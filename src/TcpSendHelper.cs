/*
 * Builds outgoing request messages from caller arguments and from player, hero and guild state,
 * frames each one as a 4-byte command, a 4-byte body length and a protobuf body, and passes the
 * bytes to a connection. Game, room, PvP, guild match, town and time sync requests use Serialize
 * with TcpNetworks.Send. Relay methods copy a caller's event object into a RelayPacket message
 * field by field and use Serialize2 with TcpNetworks.SendQ. Chat, messenger, notice, guild notice
 * and group requests use Serialize with TcpChatNetworks.Send. Time sync works as a loop:
 * CheckTimeSync, called periodically, decides when to call sendMsg_TimeSync; the reply's values go
 * to OnTimeSyncAns, which updates the offset; GetGlobalTime then stamps sendMsg_TimeSync and the
 * town movement requests. Several send methods open the wait window before sending, and none of
 * them closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ProtoBuf;
using UnityEngine;

using ProtoBuf.Meta;

/// <summary>
/// Singleton that frames outgoing messages with Serialize or Serialize2. Game, PvP, guild and town
/// requests go out through TcpNetworks.Send, relay events through TcpNetworks.SendQ, and chat
/// requests through TcpChatNetworks. It also holds the offset between local and server time.
/// </summary>
public class TcpSendHelper
{
    /// <summary>
    /// Serialize uses this instance and Serialize2 uses serializer2. Both are shared by every call
    /// on the singleton.
    /// </summary>
    private PBSerializer serializer = new PBSerializer();
    private PBSerializer2 serializer2 = new PBSerializer2();

    /// <summary>
    /// TickCount captured at construction; the zero point of GetLocalTime.
    /// </summary>
    private int _startTick;
    private int _curTick;
    /// <summary>
    /// Local time of the last sync request actually sent.
    /// </summary>
    private double _syncTryTime;
    /// <summary>
    /// Requests sent since the last reset; more than 10 makes IsTimeSynced true.
    /// </summary>
    private uint _syncTryCount;
    /// <summary>
    /// Smallest round trip accepted so far, in seconds. ResetTimeSync sets it to 1e6. OnTimeSyncAns
    /// replaces it on each accepted reply, which can raise it when a slower reply is taken through
    /// the drift test.
    /// </summary>
    private double _latency;      // 최소 핑
    /// <summary>
    /// Local seconds at which the last accepted reply arrived. CheckTimeSync and OnTimeSyncAns both
    /// divide the time since this point by 600 to estimate drift.
    /// </summary>
    private double _syncedTime;   // 최신 sync 응답 받은 local time
    /// <summary>
    /// Milliseconds added to local milliseconds to give server time. Only ResetTimeSync, which
    /// zeroes it, and OnTimeSyncAns write it, and every GetGlobalTime result depends on it.
    /// </summary>
    private long _timediff;        // 최소 지연시간 차이
    /// <summary>
    /// Starts at 0.2 and only grows, by doubling, in OnTimeSyncAns.
    /// </summary>
    private double _eBound;       // 허용된 오차 범위
    /// <summary>
    /// Counts the replies handled by OnTimeSyncAns, accepted or not, and goes back to 0 in
    /// ResetTimeSync.
    /// </summary>
    private uint _syncCount;

    /// <summary>
    /// Backing field for Instance. It stays null until the first access creates the single
    /// instance.
    /// </summary>
    private static TcpSendHelper instance;
    /// <summary>
    /// Created lazily on first access; the private constructor keeps this the only way to get an
    /// instance.
    /// </summary>
    public static TcpSendHelper Instance
    {
        get
        {
            // This check is the only place an instance is created, so the constructor and its
            // first ResetTimeSync run one time, on the first access.
            if (instance == null)
            {
                instance = new TcpSendHelper();
            }
            return instance;
        }
    }

    private TcpSendHelper()
    {
        // Local time is counted from the moment the singleton is first created, so GetLocalTime
        // starts near 0 on the first Instance access.
        _startTick = Environment.TickCount;

        // ResetTimeSync reads GetLocalTime, so _startTick must already be set at this point.
        ResetTimeSync();
    }
        
    /// <summary>
    /// Returns the best accepted round trip in seconds. Until a reply is accepted after a reset,
    /// this is the 1e6 start value.
    /// </summary>
    public double GetLatency()
    {
        return _latency;
    }

    public bool IsTimeSynced()
    {
        // Reports synced once any accepted reply had latency under 1, or after more than 10
        // requests; the 11th send makes this true even with no reply. After ResetTimeSync both
        // conditions are false, because _latency is 1e6 and the count is 0.
        return _latency < 1 || _syncTryCount > 10;
    }

    /// <summary>
    /// Milliseconds since the singleton was constructed. The system tick counter is read fresh on
    /// each call, and no value is cached between calls.
    /// </summary>
    public int GetLocalTime()
    {
        int curTick = Environment.TickCount;
        // Environment.TickCount is in milliseconds and wraps. The unchecked int subtraction still
        // gives the correct elapsed time up to 2^31 - 1 ms, about 24.8 days.
        return curTick - _startTick;
    }
    /// <summary>
    /// Local time in seconds, the unit used by the time sync code and the double overloads.
    /// </summary>
    private double GetLocalTimeSec()
    {
        // Dividing by 1000.0 rather than 1000 keeps the division in double, so 1500 ms becomes
        // 1.5, not 1.
        return GetLocalTime() / 1000.0;
    }
    /// <summary>
    /// Current server time in milliseconds, estimated from the local clock and the stored offset.
    /// </summary>
    public long GetGlobalTime()
    {
        // The local time in seconds goes into the double overload, which scales it by 1000. A
        // local time of 1.5 becomes 1500 plus _timediff.
        return this.GetGlobalTime(this.GetLocalTimeSec());
    }
    /// <summary>
    /// The local time is scaled by 1000, truncated toward zero, then shifted by the server offset.
    /// For example, 2.5 with _timediff 1000 gives 3500.
    /// </summary>
    public long GetGlobalTime(double lTime)
    {
        return (long)(lTime * 1000) + _timediff;
    }
    /// <summary>
    /// This is the inverse of GetGlobalTime(double): 3500 with _timediff 1000 gives 2.5. The float
    /// result loses precision for large values.
    /// </summary>
    public float GetLocalTime(long gtime)
    {
        return (gtime - _timediff) / 1000f;
    }

    /// <summary>
    /// Discards everything learned from replies. Because the offset is 0 afterwards, GetGlobalTime
    /// returns plain local milliseconds until OnTimeSyncAns accepts a new reply.
    /// </summary>
    public void ResetTimeSync()
    {
        // Latency starts at 1e6 so the first reply is always accepted and IsTimeSynced stays false
        // until a real sample or the try limit arrives.
        _latency = 1e6;
        // With a zero offset, GetGlobalTime(2.5) gives 2500 until a reply is accepted.
        _timediff = 0;
        // A far-past sync time makes the drift estimate huge right after a reset, which forces the
        // first CheckTimeSync past its 2-unit wait to send.
        _syncedTime = -1e6;
        // The reply counter restarts along with the rest of the state.
        _syncCount = 0;

        // The 2-unit wait in CheckTimeSync starts from the reset, so no request goes out
        // immediately after one.
        _syncTryTime = GetLocalTimeSec();
        // With the counter back at 0, IsTimeSynced needs 11 new sends before it can report synced
        // without a good reply.
        _syncTryCount = 0;
        // The float literal is widened to double, so the stored bound is about 0.2000000030, not
        // exactly 0.2.
        _eBound = 0.2f;
    }

    // 주기적으로 호출해줘야함 == heartbeat
    // latency + 누적 오차 > eBound 일 경우 sync 수행
    public void CheckTimeSync()
    {
        // Read once so the spacing test, the drift estimate and the stored try time all use the
        // same instant. Example: with _latency 0.05 and _eBound 0.2, the drift term passes 0.15
        // about 90 seconds after the last accepted reply. From then on, every check at least 2
        // seconds after the previous send sends again.
        double curTime = GetLocalTimeSec();
        // Seconds since the last request was sent, or since the reset if none has been sent.
        double delTime = curTime - _syncTryTime;
        // Requests are spaced at least 2 seconds apart, counted from the last request
        // or from ResetTimeSync.
        if (delTime < 2) // 너무 자주 할 필요없음
            return;

        // Estimated drift grows by 1/600 per local time unit since the last accepted sync; 1200
        // units gives 2.0. Just after ResetTimeSync, _syncedTime is -1e6, so this is about 1667
        // and a sync is always requested.
        double eTime = (curTime - _syncedTime) * (1.0f / 600.0f);
        // A request goes out when best latency plus estimated drift exceeds _eBound. It also goes
        // out while IsTimeSynced is still false, whatever the bound.
        if (_latency + eTime > _eBound || !IsTimeSynced())
        {
            // _syncTryTime moves only when a request is actually sent, so a check that decides not
            // to sync does not push back the next one.
            _syncTryTime = curTime;
            // Each send counts toward the limit in IsTimeSynced, whether or not a reply ever
            // arrives.
            _syncTryCount++;

            // This only sends the request. The latency, offset and sync time change only when
            // OnTimeSyncAns is called with a reply's values.
            this.sendMsg_TimeSync();
        }
    }

    /// <summary>
    /// lTime is in local seconds and gTime in server milliseconds, the same units sendMsg_TimeSync
    /// puts in the request.
    /// </summary>
    public void OnTimeSyncAns(float lTime, long gTime)
    {
        // Arrival time of the reply. Example: a request stamped 10.0 whose reply is handled at
        // 10.08 gives a round trip of 0.08.
        double curTime = GetLocalTimeSec();
        // Round trip is measured against lTime from the reply. It is only meaningful if that value
        // is the ltime that sendMsg_TimeSync put in the request.
        double latency = curTime - (double)lTime;
        // eTime is computed from _syncedTime before this reply can update it, so it measures drift
        // since the previous accepted sample.
        double eTime = (curTime - _syncedTime) * (1.0f / 600.0f);

        // A reply is kept if its round trip beats the best so far, or if it beats the drift
        // estimate eTime. The second test lets an old best sample be replaced once enough time has
        // passed, even by a slower reply. For example, 1200 units after the last accepted sync,
        // eTime is 2, so any reply with latency under 2 is taken.
        if (latency < _latency || latency < eTime)
        {
            // The new latency is stored even when the reply won only the drift test, so _latency
            // can go up as well as down. For example, a best of 0.05 followed by a 0.9 reply taken
            // 600 seconds later, when eTime is 1.0, leaves _latency at 0.9.
            _latency = latency;
            // The offset is anchored to lTime, the local time at which the request was sent, not
            // to the arrival time. For example, lTime 5.0 and gTime 9000 give _timediff 4000, so
            // GetGlobalTime(5.0) returns exactly 9000.
            _timediff = gTime - (long)(lTime * 1000);
            // Moving the sync point to now makes the next drift estimate start again from 0.
            // Continuing the example above, _eBound doubles to 0.4 on this reply and to 0.8 on the
            // next, then stops because 1.6 is not below 0.9.
            _syncedTime = curTime;
        }
        // The error bound doubles each time the best latency exceeds twice the bound, and stops
        // once the bound reaches 10 or more. Starting from 0.2 it can go 0.4, 0.8, 1.6, 3.2, 6.4,
        // 12.8, and never goes higher than 12.8.
        if (_eBound * 2 < _latency && _eBound < 10)
            _eBound *= 2;
        // Counts every reply, accepted or not. Only ResetTimeSync sets it back to zero.
        _syncCount++;
    }

    /// <summary>
    /// Frame layout: a 4-byte command, a 4-byte body length, then the protobuf body. Both header
    /// fields use BitConverter's machine byte order. The length is written as 0 first so the body
    /// starts at offset 8, and it is patched once the body size is known.
    /// </summary>
    public byte[] Serialize<T>(int cmd, T data)
    {
        // Filled inside the using block and returned after the stream is disposed. ToArray gives a
        // separate array, so disposing the stream does not affect it.
        byte[] sendData = null;

        // A new stream is used for each frame, so no buffer carries over from one call to the
        // next. Only the serializer instance is shared.
        using (MemoryStream ms = new MemoryStream())
        {
            //헤더
            ms.Write(BitConverter.GetBytes((uint)cmd), 0, 4);

            //length
            // (CMD) 헤더는 0 으로 임시 셋팅 이후에 계산용으로 대체해줄것임
            ms.Write(BitConverter.GetBytes((int)0), 0, 4);

            //바디
            serializer.Serialize(ms, data);

            // CMD 뺀 패킷 길이 넘김
            ms.Seek(4, SeekOrigin.Begin);
            // The length excludes both 4-byte header fields. A 20-byte body makes a 28-byte frame
            // with 20 in the length field. The patch overwrites bytes 4 to 7 in place and does not
            // change the stream length.
            ms.Write(BitConverter.GetBytes((uint)(ms.Length - 8)), 0, 4);

            // ToArray returns the whole buffer regardless of the stream position left by the Seek.
            sendData = ms.ToArray();
        }

        return sendData;
    }

    /// <summary>
    /// The framing is identical to Serialize; only the serializer instance differs. Every relay
    /// message below goes through this one and is passed to SendQ rather than Send.
    /// </summary>
    public byte[] Serialize2<T>(int cmd, T data)
    {
        byte[] sendData = null;

        // A new stream is used for each frame, as in Serialize. Only serializer2 is shared across
        // calls.
        using (MemoryStream ms = new MemoryStream())
        {
            //헤더
            ms.Write(BitConverter.GetBytes((uint)cmd), 0, 4);

            //length
            // (CMD) 헤더는 0 으로 임시 셋팅 이후에 계산용으로 대체해줄것임
            ms.Write(BitConverter.GetBytes((int)0), 0, 4);

            //바디
            serializer2.Serialize(ms, data);

            // CMD 뺀 패킷 길이 넘김
            ms.Seek(4, SeekOrigin.Begin);
            // The length counts only the body, as in Serialize, so a 12-byte body is written as 12
            // in a 20-byte frame.
            ms.Write(BitConverter.GetBytes((uint)(ms.Length - 8)), 0, 4);

            sendData = ms.ToArray();
        }

        return sendData;
    }

    /// <summary>
    /// Sends a type number and a string on the main connection. data is passed through unchanged,
    /// with no Base64 step, unlike the name fields in the connect requests.
    /// </summary>
    public void sendMsg_PacketDataCheck(uint type, string data)
    {
        Packet.PacketDataCheck msg = new Packet.PacketDataCheck();
        msg.type = type;
        msg.data = data;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PacketDataCheck>((int)Packet.CMD.C_PACKETDATACHECK, msg));
    }

    /// <summary>
    /// The game server heartbeat carries only the account id, cast to uint with no range check.
    /// </summary>
    public void sendMsg_HeartBeat()
    {
        Packet.HeartBeatReq msg = new Packet.HeartBeatReq();
        msg.acctid = (uint)PlayerDataManager.GetAccountID();

        TcpNetworks.Instance.Send(this.Serialize<Packet.HeartBeatReq>((int)Packet.CMD.C_HEART_BEAT, msg));
    }
        
    /// <summary>
    /// Collects the login profile for the game server from PlayerDataManager, the thumbnail call
    /// and GuildManager. GetActiveJobT2 and GetHeroInfo are called again for each hero field, so
    /// each hero value comes from whichever hero is active at that point in the call.
    /// </summary>
    public void sendMsg_ConnectGameServer()
    {
        Packet.ConnectGameServerReq msg = new Packet.ConnectGameServerReq();
        msg.acctid = (uint)PlayerDataManager.GetAccountID();
        msg.job = (uint)PlayerDataManager.GetActiveJobT2();
        msg.level = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_Lv;
        // The nickname goes out as Base64 of its UTF-8 bytes. A null nickname makes
        // Encoding.GetBytes throw ArgumentNullException. The chat and town connects send names as
        // plain strings.
        msg.name = Convert.ToBase64String(Encoding.UTF8.GetBytes(PlayerDataManager.GetNickName()));
        msg.picsflag = (uint)PlayerDataManager.GetShowMyImg();
        // The thumbnail path is sent exactly as returned, with no Base64 step, next to the encoded
        // name.
        msg.picspath = KakaoManager.GetMyKakaoThumbnailImg();

        // Sent as a fixed 1. The chat connect sends the hero's m_PvpLv instead.
        msg.plvl = 1;
        // Head and face codes come from the hero's hair and face indices, looked up again for the
        // active job.
        msg.headcd = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_HairIndex;
        msg.facecd = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_FaceIndex;
        // The guild fields default to zero and empty. They are overwritten only in the JOIN state,
        // so every other guild state is sent as no guild.
        msg.guildid = 0;
        msg.guildmark1 = 0;
        msg.guildmark2 = 0;
        msg.guildname = string.Empty;
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            msg.guildid = (uint)GuildManager.GetGuildID();
            msg.guildmark1 = (uint)GuildManager.GetGuildEmblemLayer1();
            msg.guildmark2 = (uint)GuildManager.GetGuildEmblemLayer2();
            msg.guildname = GuildManager.GetGuildName();
        }
        // Sends 1 when this is the first party play and 0 otherwise.
        msg.partyplay = (uint)((PlayerDataManager.IsFirstPartyPlay() == true) ? 1 : 0);
        // Sent with the game server connect command on the main connection.
        TcpNetworks.Instance.Send(this.Serialize<Packet.ConnectGameServerReq>((int)Packet.CMD.C_CONNECT_GAMESERVER, msg));
    }

    /// <summary>
    /// Int arguments are cast to uint unchecked, so a stage id of -1 goes out as 4294967295.
    /// </summary>
    public void sendMsg_CreateRoom(int gametype, int stageid, string roomname, string password, EnumDefine.StageClearT stageClearType)
    {
        Packet.CreateRoomReq msg = new Packet.CreateRoomReq();
        msg.stageid = (uint)stageid;
        msg.gametype = (uint)gametype;
        // The room name and password are sent as plain strings, with no encoding.
        msg.roomname = roomname;
        msg.password = password;
        // The clear type enum goes out as its underlying number.
        msg.cleartype = (uint)stageClearType;

        TcpNetworks.Instance.Send(this.Serialize<Packet.CreateRoomReq>((int)Packet.CMD.C_CREATE_ROOM, msg));
    }
        
    /// <summary>
    /// The ids already arrive as uint, so, unlike CreateRoom, no cast is applied to them.
    /// </summary>
    public void sendMsg_JoinRoom(uint roomid, uint gametype, uint stageid, bool invite)
    {
        Packet.JoinRoomReq msg = new Packet.JoinRoomReq();
        msg.roomid = roomid;
        msg.gametype = gametype;
        msg.stageid = stageid;
        // The bool is inverted on the wire: an invite sends 0 and any other join sends 1.
        msg.joinmode = (uint)(invite == true ? 0 : 1);

        TcpNetworks.Instance.Send(this.Serialize<Packet.JoinRoomReq>((int)Packet.CMD.C_JOIN_ROOM, msg));
    }
    

    /// <summary>
    /// Starts matching for a game type and stage. Both ints are cast to uint.
    /// </summary>
    public void sendMsg_MatchingStart(int gametype, int stageid)
    {
        Packet.MatchingStartReq msg = new Packet.MatchingStartReq();
        msg.stageid = (uint)stageid;
        msg.gametype = (uint)gametype;

        TcpNetworks.Instance.Send(this.Serialize<Packet.MatchingStartReq>((int)Packet.CMD.C_MATCHING_START, msg));
    }

    /// <summary>
    /// Stops matching for the given room id on the main connection.
    /// </summary>
    public void sendMsg_MatchingStop(uint roomid)
    {
        Packet.MatchingStopReq msg = new Packet.MatchingStopReq();
        msg.roomid = roomid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.MatchingStopReq>((int)Packet.CMD.C_MATCHING_STOP, msg));
    }
        
    /// <summary>
    /// Opens the wait window, then asks to leave the room. The window is only opened here, and
    /// nothing in this class closes it.
    /// </summary>
    public void sendMsg_ExitRoom(int acctid, int roomid)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ExitRoomReq msg = new Packet.ExitRoomReq();
        msg.acctid = (uint)acctid;
        msg.roomid = (uint)roomid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ExitRoomReq>((int)Packet.CMD.C_EXIT_ROOM, msg));
    }

    /// <summary>
    /// Room chat on the game server. The text is sent as given, and the emoticon id is cast to
    /// uint.
    /// </summary>
    public void sendMsg_ChatRoom(uint roomid, string msg, int emoticonId) 
    {
        Packet.ChatRoomReq req = new Packet.ChatRoomReq();
        req.roomid = roomid;
        req.message = msg;
        req.emoticon = (uint)emoticonId;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChatRoomReq>((int)Packet.CMD.C_CHAT_ROOM, req));
    }

    /// <summary>
    /// Opens the wait window and asks the server to add an AI member with the given job, level and
    /// PvP level to the room.
    /// </summary>
    public void sendMsg_AiAddRoom(uint roomid, uint job, uint level, uint pvplvl)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.AiAddRoomReq msg = new Packet.AiAddRoomReq();
        msg.roomid = roomid;
        msg.job = job;
        msg.level = level;
        msg.plvl = pvplvl;
        // Slot is always sent as 0.
        msg.slot = 0;

        TcpNetworks.Instance.Send(this.Serialize<Packet.AiAddRoomReq>((int)Packet.CMD.C_AI_ADD_ROOM, msg));
    }

    /// <summary>
    /// Opens the wait window and asks to remove the AI member of the given job from the room. The
    /// stage id is sent with it.
    /// </summary>
    public void sendMsg_AiDelRoom(uint roomid, uint job, uint stageid)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.AiDeleteRoomReq msg = new Packet.AiDeleteRoomReq();
        msg.roomid = roomid;
        msg.job = job;
        msg.stageid = stageid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.AiDeleteRoomReq>((int)Packet.CMD.C_AI_DEL_ROOM, msg));
    }
        
    /// <summary>
    /// Opens the wait window and sends only the new stage id.
    /// </summary>
    public void sendMsg_ChangeStage(uint stageid)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ChangeStageReq msg = new Packet.ChangeStageReq();
        msg.stageid = stageid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeStageReq>((int)Packet.CMD.C_CHANGE_STAGE, msg));
    }

    /// <summary>
    /// Opens the wait window and sends the clear type as its enum number.
    /// </summary>
    public void sendMsg_ChangeStageClear(EnumDefine.StageClearT stageClearType)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ChangeStageClearReq msg = new Packet.ChangeStageClearReq();
        msg.type = (uint)stageClearType;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeStageClearReq>((int)Packet.CMD.C_CHANGE_STAGECLEAR, msg));
    }
    
    /// <summary>
    /// Sends the game type and stage id with no wait window and no mode check.
    /// </summary>
    public void sendMsg_GameStart(uint gametype, uint stageid)
    {
        Packet.GameStartReq msg = new Packet.GameStartReq();
        msg.stageid = stageid;
        msg.gametype = gametype;

        TcpNetworks.Instance.Send(this.Serialize<Packet.GameStartReq>((int)Packet.CMD.C_GAME_START, msg));
    }

    /// <summary>
    /// The ref list is only read and is copied element by element, so later changes to the caller's
    /// list do not alter this message. A null list throws.
    /// </summary>
    public void sendMsg_GameLoaded(string skillslotInfos, ref List<uint> miniShopBuffLists)
    {
        // Begin and end log lines bracket the send, so a missing end line means the send threw
        // before returning.
        SDebug.Log("Begin-sendMsg_GameLoaded");

        Packet.GameLoadedReq msg = new Packet.GameLoadedReq();

        // Always sent as loaded; nothing here reports a failed load.
        msg.loaded = 1;
        msg.skilllist = skillslotInfos;

        msg.bufflist = new List<uint>();
        msg.bufflist.Clear();
        // An empty buff list gives an empty bufflist in the message.
        for (int i = 0; i < miniShopBuffLists.Count; i++)
        {
            msg.bufflist.Add(miniShopBuffLists[i]);
        }
        // Sent on the main connection with the loaded command.
        TcpNetworks.Instance.Send(this.Serialize<Packet.GameLoadedReq>((int)Packet.CMD.C_GAME_LOADED, msg));

        SDebug.Log("End-sendMsg_GameLoaded");
    }

    /// <summary>
    /// GetGameModeT is called again for each comparison, and the first match ends the test.
    /// </summary>
    public void sendMsg_GameEnd(uint stageid, uint result)
    {
        // The end request is sent only in these four modes. In any other mode the call does
        // nothing, and no wait window is shown.
        if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.STAGE_NORMAL ||
            PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.RAID ||
            PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.ADVENT ||
            PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.DAILY)
        {
            SDebug.Log("Begin-sendMsg_GameEnd");

            UIHelper.ShowWaitWnd(true);

            // The stage id and result pass through unchanged inside the mode check.
            Packet.GameEndReq msg = new Packet.GameEndReq();
            msg.stageid = stageid;
            msg.result = result;

            TcpNetworks.Instance.Send(this.Serialize<Packet.GameEndReq>((int)Packet.CMD.C_GAME_END, msg));
            SDebug.Log("End-sendMsg_GameEnd");
        }
    }

    /// <summary>
    /// Opens the wait window before sending the encoded name of the player to revive.
    /// </summary>
    public void sendMsg_Revive(string revivednm)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ReviveReq msg = new Packet.ReviveReq();
        // The name is Base64 of its UTF-8 bytes. A null string makes Encoding.GetBytes throw
        // ArgumentNullException.
        msg.revivednm = Convert.ToBase64String(Encoding.UTF8.GetBytes(revivednm));

        TcpNetworks.Instance.Send(this.Serialize<Packet.ReviveReq>((int)Packet.CMD.C_REVIVE, msg));
    }

    /// <summary>
    /// Opens the wait window and sends the state number without checking it against any enum.
    /// </summary>
    public void sendMsg_ChangeUsrState(uint state)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ChangeUsrStateReq msg = new Packet.ChangeUsrStateReq();
        msg.state = state; // enum State

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeUsrStateReq>((int)Packet.CMD.C_CHANGE_USR_STATE, msg));
    }

    /// <summary>
    /// buffID fills the buffstep field and moneyT fills the moneytype field, so the parameter names
    /// and wire names differ.
    /// </summary>
    public void sendMsg_BuyBlessingBuff(int buffID, int moneyT)
    {
        UIHelper.ShowWaitWnd(true);

        // Declared without new, so this message is a struct and C# requires every field to be
        // assigned before it is passed on. A field added to the message type must be set here, or
        // this stops compiling. The same rule applies to every message declared this way below.
        Packet.BuyBlessingBuffReq msg;
        msg.acctid = (uint)PlayerDataManager.GetAccountID();
        msg.moneytype = (uint)moneyT;
        msg.buffstep = (uint)buffID;

        TcpNetworks.Instance.Send(this.Serialize<Packet.BuyBlessingBuffReq>((int)Packet.CMD.C_BUY_BLESSING_BUFF, msg));
    }

    /// <summary>
    /// Sent with no wait window, unlike the buy and revive requests.
    /// </summary>
    public void sendMsg_PlayerLevelUp(uint level)
    {
        Packet.PlayerLevelUp msg;
        msg.level = level;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PlayerLevelUp>((int)Packet.CMD.C_PLAYER_LVUP, msg));
    }

    /// <summary>
    /// Sends the result value as given, with no wait window.
    /// </summary>
    public void sendMsg_AllHeroDown(uint result)
    {
        Packet.AllHeroDownReq msg;
        msg.result = result;

        TcpNetworks.Instance.Send(this.Serialize<Packet.AllHeroDownReq>((int)Packet.CMD.C_ALL_HERO_DOWN, msg));
    }

    /// <summary>
    /// The restart request carries only the account id.
    /// </summary>
    public void sendMsg_ReGameStart()
    {
        Packet.ReGameStartReq msg;
        msg.acctid = (uint)PlayerDataManager.GetAccountID();

        TcpNetworks.Instance.Send(this.Serialize<Packet.ReGameStartReq>((int)Packet.CMD.C_REGAME_START, msg));
    }

    /// <summary>
    /// The exit kind goes out as its enum number, with no wait window.
    /// </summary>
    public void sendMsg_ReservedExitRoom(EnumDefine.PartyReserveExitT exitT)
    {
        Packet.ReservedExitRoomReq msg;
        msg.flag = (uint)exitT; //EnumDefine.PartyReserveExitT

        TcpNetworks.Instance.Send(this.Serialize<Packet.ReservedExitRoomReq>((int)Packet.CMD.C_RESERVE_EXIT_ROOM, msg));
    }
        
    /// <summary>
    /// Requests the waiting room list. Only the account id is sent.
    /// </summary>
    public void sendMsg_WaitRoomList()
    {
        Packet.WaitRoomListReq msg;
        msg.acctid = (uint)PlayerDataManager.GetAccountID();

        TcpNetworks.Instance.Send(this.Serialize<Packet.WaitRoomListReq>((int)Packet.CMD.C_WAITROOM_LIST, msg));
    }

    /// <summary>
    /// Sends the room id and the new name as given. The name gets no encoding.
    /// </summary>
    public void sendMsg_ChangeRoomName(uint roomid, string roomname)
    {
        Packet.ChangeRoomNameReq msg;

        msg.roomid = roomid;
        msg.roomname = roomname;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeRoomNameReq>((int)Packet.CMD.C_CHANGE_ROOM_NAME, msg));
    }

    /// <summary>
    /// Opens the wait window, then sends the ready flag together with the account id.
    /// </summary>
    public void sendMsg_PVEGameReady(bool bReady)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.PVEGameReadyReq req;

        req.acctid = (uint)PlayerDataManager.GetAccountID();
        // true maps to 1 and false maps to 0.
        req.state = (uint)((bReady == true) ? 1 : 0);

        TcpNetworks.Instance.Send(this.Serialize<Packet.PVEGameReadyReq>((int)Packet.CMD.C_PVE_GAME_READY, req));
    }

    /// <summary>
    /// Sends the mode, room, host and removed account ids, each cast to uint unchecked.
    /// </summary>
    public void sendMsg_DeportRoom(EnumDefine.GameModeT gameModeT, int roomID, int hostAcctID, int deportAcctID)
    {
        Packet.DeportRoomReq req;

        req.gamemode = (uint)gameModeT;
        req.roomid = (uint)roomID;
        req.hostid = (uint)hostAcctID;
        req.acctid = (uint)deportAcctID;

        TcpNetworks.Instance.Send(this.Serialize<Packet.DeportRoomReq>((int)Packet.CMD.C_DEPORT_ROOM, req));
    }

    /// <summary>
    /// Each int argument is cast to uint, so a value is sent as supplied, and a negative one wraps
    /// to a large unsigned value.
    /// </summary>
    public void sendMsg_ChangeCharacter(int job, int level, int headcd, int facecd, int curjob)
    {
        Packet.ChangeCharacterReq msg = new Packet.ChangeCharacterReq();

        msg.job = (uint)job;
        msg.level = (uint)level;
        msg.headcd = (uint)headcd;
        msg.facecd = (uint)facecd;
        msg.curjob = (uint)curjob;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeCharacterReq>((int)Packet.CMD.C_CHANGE_CHARACTER, msg));
    }

    #region PvP1vs1
    /// <summary>
    /// Builds the PvP login profile: identity and guild fields as in the game connect, plus an
    /// encoded victory message, a rank id from the rank table, and attack and defense figures
    /// computed here from base stats and option percents.
    /// </summary>
    public void sendMsg_ConnectPvPServer()
    {
        EnumDefine.JobT job = PlayerDataManager.GetActiveJobT2();
        // heroInfo is used only for the level. Head and face below repeat the lookup for the
        // active job.
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(job);

        Packet.ConnectPvPServerReq req;
        req.acctid = (uint)PlayerDataManager.GetAccountID();
        req.job = (uint)PlayerDataManager.GetActiveJobT2();
        req.level = (uint)heroInfo.m_Lv;
        // Base64 of UTF-8, matching the game server connect.
        req.name = Convert.ToBase64String(Encoding.UTF8.GetBytes(PlayerDataManager.GetNickName()));
        req.picsflag = (uint)PlayerDataManager.GetShowMyImg();
        // The thumbnail path is sent plain, as in the game connect.
        req.picspath = KakaoManager.GetMyKakaoThumbnailImg();
        // The victory message is Base64 of its UTF-8 bytes, like the name above.
        req.victorymsg = Convert.ToBase64String(Encoding.UTF8.GetBytes(PlayerDataManager.GetPvP11VictoryMsg()));

        // The rank sent is the RankID of the table row found for the current tier, not the tier
        // itself.
        req.pvprank = (uint)FileManager.findPvp11RankRewardDataFromId(PlayerDataManager.GetPvP11Tier()).RankID;
        // Guild fields start as no guild and are replaced only in the JOIN state, as in the game
        // connect.
        req.guildid = 0;
        req.guildmark1 = 0;
        req.guildmark2 = 0;
        req.guildname = string.Empty;
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            req.guildid = (uint)GuildManager.GetGuildID();
            req.guildmark1 = (uint)GuildManager.GetGuildEmblemLayer1();
            req.guildmark2 = (uint)GuildManager.GetGuildEmblemLayer2();
            req.guildname = GuildManager.GetGuildName();
        }
        req.headcd = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_HairIndex;
        req.facecd = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_FaceIndex;
        // stat and statPer are reused, first for attack and then for defense.
        float stat = 0;
        float statPer = 0;
        // Attack starts from the active job's base ATT value.
        stat = StatusHelper.GetBasicStat(PlayerDataManager.GetActiveJobT2(), EnumDefine.BaseStatT.ATT); // 기본값

        statPer = StatusHelper.GetStatusBasePercentbyOptT(PlayerDataManager.GetActiveJobT2(), EnumDefine.BaseStatT.ATT, false);  // 옵션
        // The option percent is applied to the base value. A base of 200 with 15 percent adds 30,
        // for 230.
        float diff = stat * ((float)statPer / 100);  // 옵션강화 (무기 + 신발))
        // diff is added, so a negative percent would lower the stat.
        stat += diff;
        // The cast truncates toward zero, so 230.9 is sent as 230.
        req.attackpt = (uint)stat;

        // Defense repeats the attack steps with DEF. For example, a base of 100 with 20 percent
        // gives 120.
        stat = StatusHelper.GetBasicStat(PlayerDataManager.GetActiveJobT2(), EnumDefine.BaseStatT.DEF); // 기본값

        statPer = StatusHelper.GetStatusBasePercentbyOptT(PlayerDataManager.GetActiveJobT2(), EnumDefine.BaseStatT.DEF, false);  // 옵션
        diff = stat * ((float)statPer / 100);  // 옵션강화 (갑옷 + 신발)
        stat += diff;
        // The cast drops any fraction, as it does for attack.
        req.defensept = (uint)stat;
        // The same first party play flag as in the game connect: 1 or 0.
        req.partyplay = (uint)((PlayerDataManager.IsFirstPartyPlay() == true) ? 1 : 0);

        // Sent on the main connection with the PvP connect command.
        TcpNetworks.Instance.Send(this.Serialize<Packet.ConnectPvPServerReq>((int)Packet.CMD.C_PVP_CONNECT_SERVER, req));
    }

    public void sendMsg_PvPPrivateMatching(int gametype)
    {
        // Matching is refused when the time type flag is false and no open time remains. A popup
        // is shown and no packet is sent.
        if (PlayerDataManager.GetReaminTimeTypePvp11() == false && PlayerDataManager.GetPvP11RemainTimeForPVPOpen() <= 0)
        {
            UIHelper.PopupUI_SmallOk(5483, null);
            return;
        }
        // Reached only when the time type flag is true or some open time remains.
        Packet.PvPPrivateMatchingReq req;
        req.gametype = (uint)gametype;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPPrivateMatchingReq>((int)Packet.CMD.C_PVP_PRIVATE_MATCHING, req));
    }
        
    /// <summary>
    /// Stops private matching for the given room id.
    /// </summary>
    public void sendMsg_PvPPrivateMatchingStop(uint roomid)
    {
        Packet.PvPPrivateMatchingStopReq req;
        req.roomid = roomid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPPrivateMatchingStopReq>((int)Packet.CMD.C_PVP_PRIVATE_MATCHING_STOP, req));
    }

    /// <summary>
    /// Starts a PvP game of the given type, with no wait window.
    /// </summary>
    public void sendMsg_PvPGameStart(uint gametype)
    {
        Packet.PvPGameStartReq req;
        req.gametype = gametype;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPGameStartReq>((int)Packet.CMD.C_PVP_GAME_START, req));
    }
    /// <summary>
    /// Unlike the PvE loaded request, this one sends no buff list.
    /// </summary>
    public void sendMsg_PvPGameLoaded(string skillslotInfos)
    {
        SDebug.Log("Begin-sendMsg_GameLoaded");

        Packet.PvPGameLoadedReq msg;
        // The delay and tick counts are always sent as 0.
        msg.delaytick = 0;
        msg.tickcount = 0;
        // Always reported as loaded, as in the PvE request.
        msg.loaded = 1;
        msg.skilllist = skillslotInfos;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPGameLoadedReq>((int)Packet.CMD.C_PVP_GAME_LOADED, msg));

        SDebug.Log("End-sendMsg_GameLoaded");

    }

    /// <summary>
    /// Opens the wait window and sends the game mode, the winner's account id, the result and the
    /// winner's HP percent.
    /// </summary>
    public void sendMsg_PvPGameEnd(EnumDefine.GameModeT type, int winnerAccID, uint result, float winnerHPPercent)
    {
        SDebug.Log("Begin-sendMsg_GameEnd");

        UIHelper.ShowWaitWnd(true);

        Packet.PvPGameEndReq req;
        // The game mode enum goes out as its number in the gametype field.
        req.gametype = (uint)type;
        req.acctid = (uint)winnerAccID;
        req.result = result;
        // The HP percent is truncated toward zero, so 87.9 is sent as 87.
        req.hp = (uint)winnerHPPercent;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPGameEndReq>((int)Packet.CMD.C_PVP_GAME_END, req));
        SDebug.Log("End-sendMsg_GameEnd");
    }

    /// <summary>
    /// The ref list is only read. Each int is cast to uint unchecked, so -1 would be sent as
    /// 4294967295.
    /// </summary>
    public void sendMsg_PvPTeamGameEnd(EnumDefine.GameModeT type, int winteamid, ref List<int> rankerList)
    {
        SDebug.Log("Begin-sendMsg_PvPTeamGameEnd");

        UIHelper.ShowWaitWnd(true);

        Packet.PvPTeamGameEndReq req;
        req.gametype = (uint)type;
        // The winning team id is cast to uint unchecked.
        req.winteamid = (uint)winteamid;
        req.acctptlist = new List<uint>();
        req.acctptlist.Clear();
        // Ranker entries keep the caller's order in the message.
        for (int i = 0; i < rankerList.Count; i++)
        {
            req.acctptlist.Add((uint)rankerList[i]);
        }

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPTeamGameEndReq>((int)Packet.CMD.C_PVP_TEAM_GAME_END, req));
        SDebug.Log("End-sendMsg_PvPTeamGameEnd");
    }

    /// <summary>
    /// Team matching sends the game type and the match type enum as numbers.
    /// </summary>
    public void sendMsg_PvPTeamMatching(int gametype, EnumDefine.PvPTeamMatchT matchType)
    {
        Packet.PvPTeamMatchingReq req;
        req.gametype = (uint)gametype;
        req.matchtype = (uint)matchType;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPTeamMatchingReq>((int)Packet.CMD.C_PVP_TEAM_MATCHING, req));
    }
        
    /// <summary>
    /// Stops team matching for the given room id.
    /// </summary>
    public void sendMsg_PvPTeamMatchingStop(uint roomid)
    {
        Packet.PvPTeamMatchingStopReq req;
        req.roomid = roomid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPTeamMatchingStopReq>((int)Packet.CMD.C_PVP_TEAM_MATCHING_STOP, req));
    }
        
    /// <summary>
    /// Opens the wait window and asks to leave the PvP room. Both ids are cast from int.
    /// </summary>
    public void sendMsg_PvPExitRoom(int acctid, int roomid)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.PvPExitRoomReq msg = new Packet.PvPExitRoomReq();
        msg.acctid = (uint)acctid;
        msg.roomid = (uint)roomid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPExitRoomReq>((int)Packet.CMD.C_PVP_EXIT_ROOM, msg));
    }

    /// <summary>
    /// PvP room chat has the same fields as game room chat, under the PvP command.
    /// </summary>
    public void sendMsg_PvPChatRoom(uint roomid, string msg, int emoticonId)
    {
        Packet.PvPChatRoomReq req;
        req.roomid = roomid;
        req.message = msg;
        req.emoticon = (uint)emoticonId;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPChatRoomReq>((int)Packet.CMD.C_PVP_CHAT_ROOM, req));
    }
    
    /// <summary>
    /// Logs the type, then asks to create a PvP room of that type.
    /// </summary>
    public void sendMsg_PvPCreateRoom(int gametype)
    {
        SDebug.Log("[sendMsg_PvPCreateRoom]  type:" + gametype);

        Packet.PvPCreateRoomReq req;
        req.gametype = (uint)gametype;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPCreateRoomReq>((int)Packet.CMD.C_PVP_CREATE_ROOM, req));
    }

    /// <summary>
    /// Joins a PvP room. Both ids pass through as uint.
    /// </summary>
    public void sendMsg_PvPJoinRoom(uint roomid, uint gametype)
    {
        Packet.PvPJoinRoomReq req;
        req.roomid = roomid;
        req.gametype = gametype;

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPJoinRoomReq>((int)Packet.CMD.C_PVP_JOIN_ROOM, req));
    }

    /// <summary>
    /// Opens the wait window. The revive request carries only the account id.
    /// </summary>
    public void sendMsg_PvPRevive()
    {
        UIHelper.ShowWaitWnd(true);

        Packet.PvPReviveReq msg = new Packet.PvPReviveReq();
        msg.acctid = (uint)PlayerDataManager.GetAccountID();

        TcpNetworks.Instance.Send(this.Serialize<Packet.PvPReviveReq>((int)Packet.CMD.C_PVP_REVIVE, msg));
    }
    #endregion

    #region GuildMatching


    /// <summary>
    /// Joins the guild match room with the given id.
    /// </summary>
    public void sendMsg_GvGJoin(uint roomid)
    {
        Packet.GvGJoinReq req;
        req.roomid = roomid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.GvGJoinReq>((int)Packet.CMD.C_GUILD_GAME_GV_JOIN, req));
    }

    /// <summary>
    /// Logs the winning team id and sends it cast to uint, together with the two HP fields.
    /// </summary>
    public void sendMsg_GvGEnd(int winTeamId)
    {
        SDebug.Log("sendMsg_GvGEnd : winTeamID : " + winTeamId);
        Packet.GvGEndReq req;
        req.winteamid = (uint)winTeamId;
        req.totalhp = 1000;
        req.curhp = 500;

        TcpNetworks.Instance.Send(this.Serialize<Packet.GvGEndReq>((int)Packet.CMD.C_GUILD_GAME_GV_END, req));
    }
    #endregion

    #region gamerelay

    /// <summary>
    /// Sends an empty message under the flush command through the same Serialize2 and SendQ path as
    /// the relay data.
    /// </summary>
    public void sendMsg_RelayFlush()
    {
        // If the empty message serializes to no bytes, the frame is just the 8 header bytes with 0
        // in the length field.
        RelayPacket.RelayFlush msg = new RelayPacket.RelayFlush();
        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RelayFlush>((int)Packet.CMD.C_GAME_RELAY_FLUSH, msg));
    }

    /// <summary>
    /// The caller's cmd travels inside the body, while the frame header always carries the relay
    /// data command. Many payload kinds therefore share one header value.
    /// </summary>
    public void sendMsg_RelayData(uint cmd, string data)
    {
        RelayPacket.RelayDataBc msg = new RelayPacket.RelayDataBc();
        msg.cmd = cmd;
        msg.data = data;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RelayDataBc>((int)Packet.CMD.C_GAME_RELAY_DATA, msg));
    }

    /// <summary>
    /// Copies the cmd, sender and receiver header fields, then the direction and position vectors
    /// component by component, into a separate relay message type. Every relay method from here on
    /// starts with the same three header fields.
    /// </summary>
    public void sendMsg_Idle_MsgData(Idle_MsgData data)
    {
        RelayPacket.IdleMsgDataBc msg = new RelayPacket.IdleMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        // Queued with SendQ rather than sent with Send, as every relay message is.
        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.IdleMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_IDLE, msg));
    }

    /// <summary>
    /// Move carries the same direction and position fields as Idle, under the move command.
    /// </summary>
    public void sendMsg_Move_MsgData(Move_MsgData data)
    {
        RelayPacket.MoveMsgDataBc msg = new RelayPacket.MoveMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MoveMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MOVE, msg));
    }

    /// <summary>
    /// MoveTo sends a target position instead of a direction, plus the current position.
    /// </summary>
    public void sendMsg_MoveTo_MsgData(MoveTo_MsgData data)
    {
        RelayPacket.MoveToMsgDataBc msg = new RelayPacket.MoveToMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MoveToMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MOVETO, msg));
    }

    /// <summary>
    /// Turn carries direction, position and target position, then the turn side flag and the turn
    /// time.
    /// </summary>
    public void sendMsg_Turn_MsgData(Turn_MsgData data)
    {
        RelayPacket.TurnMsgDataBc msg = new RelayPacket.TurnMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        // The side flag and turn time are copied unchanged.
        msg.bLeftTurn = data.bLeftTurn;
        msg.turnTime = data.turnTime;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.TurnMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_TURN, msg));
    }

    /// <summary>
    /// Hit report: position, force origin and force vectors, then the damage, effect, HP and flag
    /// fields, copied one for one.
    /// </summary>
    public void sendMsg_Attacked_MsgData(Attacked_MsgData data)
    {
        RelayPacket.AttackedMsgDataBc msg = new RelayPacket.AttackedMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.forceOrigin.x = data.forceOrigin.x;
        msg.forceOrigin.y = data.forceOrigin.y;
        msg.forceOrigin.z = data.forceOrigin.z;
        msg.force.x = data.force.x;
        msg.force.y = data.force.y;
        msg.force.z = data.force.z;

        // Each of these assignments compiles only while the caller's field type and the relay
        // field type stay compatible, so changing either side needs a matching change here.
        msg.dmg = data.dmg;
        msg.admg = data.admg;
        msg.attackedEffType = data.attackedEffType;
        msg.resultHp = data.resultHp;
        msg.attType = data.attType;
        msg.forceDebuffTime = data.forceDebuffTime;
        msg.isDOG = data.isDOG;
        msg.isCR = data.isCR;
        msg.HPA = data.HPA;
        msg.attackedEffTime = data.attackedEffTime;
        msg.attackerType = data.attackerType;
        msg.admgDebuff = data.admgDebuff;
        msg.isBlockAttackedEff = data.isBlockAttackedEff;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.AttackedMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ATTACKED, msg));
    }

    /// <summary>
    /// A reduced hit message: the same three vectors as the attacked message, but only the effect
    /// type, effect time and attacker type.
    /// </summary>
    public void sendMsg_AttackedEff_MsgData(AttackedEff_MsgData data)
    {
        RelayPacket.AttackedEffMsgDataBc msg = new RelayPacket.AttackedEffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.forceOrigin.x = data.forceOrigin.x;
        msg.forceOrigin.y = data.forceOrigin.y;
        msg.forceOrigin.z = data.forceOrigin.z;
        msg.force.x = data.force.x;
        msg.force.y = data.force.y;
        msg.force.z = data.force.z;

        msg.attackedEffType = data.attackedEffType;
        msg.attackedEffTime = data.attackedEffTime;
        msg.attackerType = data.attackerType;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.AttackedEffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ATTACKED_EFF, msg));
    }

    /// <summary>
    /// Death event with direction and position.
    /// </summary>
    public void sendMsg_Die_MsgData(Die_MsgData data)
    {
        RelayPacket.DieMsgDataBc msg = new RelayPacket.DieMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.DieMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_DIE, msg));
    }

    /// <summary>
    /// Single bullet: direction and position, then the bullet, damage and effect parameters.
    /// </summary>
    public void sendMsg_CreateBullet_MsgData(CreateBullet_MsgData data)
    {
        RelayPacket.CreateBulletMsgDataBc msg = new RelayPacket.CreateBulletMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.bulletId = data.bulletId;
        msg.damageRate = data.damageRate;
        msg.forceDmgAttType = data.forceDmgAttType;
        // The wire field forceDmgAddRate is filled from forceAttTDmgUPRate; the two names differ.
        msg.forceDmgAddRate = data.forceAttTDmgUPRate;
        msg.forceDebuffTime = data.forceDebuffTime;
        msg.dropDelay = data.dropDelay;
        // Scale and drop delay are sent only in this single-bullet message, not in the
        // multi-direction ones.
        msg.scale = data.scale;
        msg.attackerType = data.attackerType;
        msg.attackedEffTime = data.attackedEffTime;
        msg.attackedEffType = data.attackedEffType;
        msg.attackerEffType = data.attackerEffType;
        msg.attackerEffParam1 = data.attackerEffParam1;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.CreateBulletMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CREATEBULLET, msg));
    }

    /// <summary>
    /// Several directions share one start position. Each entry of dirs becomes one cVector3 in the
    /// list, in the same order.
    /// </summary>
    public void sendMsg_CreateBullets_MsgData(CreateBullets_MsgData data)
    {
        RelayPacket.CreateBulletsMsgDataBc msg = new RelayPacket.CreateBulletsMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dirs = new List<RelayPacket.cVector3>();
        // A null dirs array throws; an empty one sends an empty list. cVector3 is declared without
        // new, so all three of its fields must be set before Add.
        for (int i = 0; i < data.dirs.Length; i++)
        {
            // Each element is built in a local struct and added by value, so later changes to dir
            // would not reach the list.
            RelayPacket.cVector3 dir;
            dir.x = data.dirs[i].x;
            dir.y = data.dirs[i].y;
            dir.z = data.dirs[i].z;

            msg.dirs.Add(dir);
        }
 
        // One position covers all directions, unlike the multi-bullet message, which sends a
        // position for each direction.
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.bulletId = data.bulletId;
        msg.damageRate = data.damageRate;
        msg.forceDmgAttType = data.forceDmgAttType;
        // The wire field forceDmgAddRate is filled from forceAttTDmgUPRate, as in the
        // single-bullet message.
        msg.forceDmgAddRate = data.forceAttTDmgUPRate;
        msg.forceDebuffTime = data.forceDebuffTime;
        msg.attackerType = data.attackerType;
        msg.attackedEffTime = data.attackedEffTime;
        msg.attackedEffType = data.attackedEffType;
        msg.attackerEffType = data.attackerEffType;
        msg.attackerEffParam1 = data.attackerEffParam1;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.CreateBulletsMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CREATEBULLETS, msg));
    }

    /// <summary>
    /// Each bullet gets its own direction and position. The two lists are filled in two passes over
    /// the same index range.
    /// </summary>
    public void sendMsg_CreateMultiBullet_MsgData(CreateMultiBullet_MsgData data)
    {
        RelayPacket.CreateMultiBulletMsgDataBc msg = new RelayPacket.CreateMultiBulletMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dirs = new List<RelayPacket.cVector3>();
        // A null dirs array throws before anything is sent. An empty one sends two empty lists.
        for (int i = 0; i < data.dirs.Length; i++)
        {
            RelayPacket.cVector3 dir;
            dir.x = data.dirs[i].x;
            dir.y = data.dirs[i].y;
            dir.z = data.dirs[i].z;

            msg.dirs.Add(dir);
        }

        msg.positions = new List<RelayPacket.cVector3>();
        // The positions loop is bounded by dirs.Length, so positions must have at least as many
        // entries as dirs. Entries pair by index, extra positions are dropped, and a shorter array
        // throws IndexOutOfRangeException.
        for (int i = 0; i < data.dirs.Length; i++)
        {
            // Positions are copied the same way, one struct per index.
            RelayPacket.cVector3 pos;
            pos.x = data.positions[i].x;
            pos.y = data.positions[i].y;
            pos.z = data.positions[i].z;

            msg.positions.Add(pos);
        }

        msg.bulletId = data.bulletId;
        msg.damageRate = data.damageRate;
        msg.forceDmgAttType = data.forceDmgAttType;
        // The wire field forceDmgAddRate is filled from forceAttTDmgUPRate, as in the
        // single-bullet message.
        msg.forceDmgAddRate = data.forceAttTDmgUPRate;
        msg.forceDebuffTime = data.forceDebuffTime;
        msg.attackerType = data.attackerType;
        msg.attackedEffTime = data.attackedEffTime;
        msg.attackedEffType = data.attackedEffType;
        msg.attackerEffType = data.attackerEffType;
        msg.attackerEffParam1 = data.attackerEffParam1;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.CreateMultiBulletMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MULTIBULLET, msg));
    }

    /// <summary>
    /// Buff event with no vectors: only the buff id, its time and two values, and the referenced
    /// debuff's id, time and two values.
    /// </summary>
    public void sendMsg_Buff_MsgData(Buff_MsgData data)
    {
        RelayPacket.BuffMsgDataBc msg = new RelayPacket.BuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.buffId = data.buffId;
        msg.time = data.time;
        msg.value = data.value;
        msg.value2 = data.value2;
        msg.refDebuffId = data.refDebuffId;
        msg.refDebuffTime = data.refDebuffTime;
        msg.refDebuffValue = data.refDebuffValue;
        msg.refDebuffValue2 = data.refDebuffValue2;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.BuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_BUFF, msg));
    }
    
    /// <summary>
    /// Debuff event with the id, time, two values and the block flag.
    /// </summary>
    public void sendMsg_DeBuff_MsgData(Debuff_MsgData data)
    {
        RelayPacket.DebuffMsgDataBc msg = new RelayPacket.DebuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.debuffId = data.debuffId;
        msg.time = data.time;
        msg.value = data.value;
        msg.value2 = data.value2;
        msg.isBlock = data.isBlock;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.DebuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_DEBUFF, msg));
    }

    /// <summary>
    /// Carries one buff id to remove.
    /// </summary>
    public void sendMsg_RemoveBuff_MsgData(RemoveBuff_MsgData data)
    {
        RelayPacket.RemoveBuffMsgDataBc msg = new RelayPacket.RemoveBuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.buffId = data.buffId;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RemoveBuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REMOVEBUFF, msg));
    }

    /// <summary>
    /// Carries one debuff id to remove.
    /// </summary>
    public void sendMsg_RemoveDeBuff_MsgData(RemoveDebuff_MsgData data)
    {
        RelayPacket.RemoveDebuffMsgDataBc msg = new RelayPacket.RemoveDebuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.debuffId = data.debuffId;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RemoveDebuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REMOVEDEBUFF, msg));
    }

    /// <summary>
    /// Sends only the three header fields, under the remove-all-buffs command.
    /// </summary>
    public void sendMsg_RemoveAllBuff_MsgData(RemoveAllBuff_MsgData data)
    {
        RelayPacket.RemoveAllBuffMsgDataBc msg = new RelayPacket.RemoveAllBuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RemoveAllBuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REMOVEALLBUFF, msg));
    }

    /// <summary>
    /// Sends only the three header fields, under the remove-all-debuffs command.
    /// </summary>
    public void sendMsg_RemoveAllDeBuff_MsgData(RemoveAllDebuff_MsgData data)
    {
        RelayPacket.RemoveAllDebuffMsgDataBc msg = new RelayPacket.RemoveAllDebuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RemoveAllDebuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REMOVEALLDEBUFF, msg));
    }

    /// <summary>
    /// Copies each buff id into a new int list, in order. A null buffIds throws before sending.
    /// </summary>
    public void sendMsg_RemoveBuffList_MsgData(RemoveBuffList_MsgData data)
    {
        RelayPacket.RemoveBuffListMsgDataBc msg = new RelayPacket.RemoveBuffListMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        // A new list is made for the message, so later changes to the caller's list do not reach
        // it.
        msg.buffIds = new List<int>();
        msg.buffIds.Clear();
        for (int i = 0; i < data.buffIds.Count; i++)
        {
            // Ids are cast to int; an empty list still sends the message with no ids.
            msg.buffIds.Add((int)data.buffIds[i]);
        }

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RemoveBuffListMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REMOVEBUFFLIST, msg));
    }

    /// <summary>
    /// Same as the buff list version, for debuff ids.
    /// </summary>
    public void sendMsg_RemoveDebuffList_MsgData(RemoveDebuffList_MsgData data)
    {
        RelayPacket.RemoveDebuffListMsgDataBc msg = new RelayPacket.RemoveDebuffListMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        // As in the buff version, the ids are copied into a new list.
        msg.debuffIds = new List<int>();
        msg.debuffIds.Clear();
        for (int i = 0; i < data.debuffIds.Count; i++)
        {
            // Ids are cast to int; an empty list still sends the message with no ids.
            msg.debuffIds.Add((int)data.debuffIds[i]);
        }

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RemoveDebuffListMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REMOVEDEBUFFLIST, msg));
    }

    /// <summary>
    /// Carries the stuff buff id with direction and position.
    /// </summary>
    public void sendMsg_StuffBuff_MsgData(StuffBuff_MsgData data)
    {
        RelayPacket.StuffBuffMsgDataBc msg = new RelayPacket.StuffBuffMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.stuffBuffId = data.stuffBuffId;
        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.StuffBuffMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_STUFFBUFF, msg));
    }

    /// <summary>
    /// Sends the previous and next attribute types.
    /// </summary>
    public void sendMsg_ChangeAttributeType_MsgData(ChangeAttributeType_MsgData data)
    {
        RelayPacket.ChangeAttributeTypeMsgDataBc msg = new RelayPacket.ChangeAttributeTypeMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.prevAttT = data.prevAttT;
        msg.nextAttT = data.nextAttT;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ChangeAttributeTypeMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CHANGE_ATTT, msg));
    }

    /// <summary>
    /// Sends the new weak point with its two reference values.
    /// </summary>
    public void sendMsg_ChangeWeakpoint_MsgData(ChangeWeakpoint_MsgData data)
    {
        RelayPacket.ChangeWeakpointMsgDataBc msg = new RelayPacket.ChangeWeakpointMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.weakpoint = data.weakpoint;
        msg.refValue1 = data.refValue1;
        msg.refValue2 = data.refValue2;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ChangeWeakpointMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CHANGE_WEAKPOINT, msg));
    }

    /// <summary>
    /// Level-up event with direction, position and the new level.
    /// </summary>
    public void sendMsg_LevelUp_MsgData(LevelUp_MsgData data)
    {
        RelayPacket.LevelUpMsgDataBc msg = new RelayPacket.LevelUpMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.level = data.level;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.LevelUpMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_LEVELUP, msg));
    }

    /// <summary>
    /// Rush event with direction and position.
    /// </summary>
    public void sendMsg_Rush_MsgData(Rush_MsgData data)
    {
        RelayPacket.RushMsgDataBc msg = new RelayPacket.RushMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        
        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RushMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_RUSH, msg));
    }

    /// <summary>
    /// Rebirth event with direction and position.
    /// </summary>
    public void sendMsg_Rebirth_MsgData(Rebirth_MsgData data)
    {
        RelayPacket.RebirthMsgDataBc msg = new RelayPacket.RebirthMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RebirthMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REBIRTH, msg));
    }

    /// <summary>
    /// Attack event with direction, position and the attack index.
    /// </summary>
    public void sendMsg_Attack_MsgData(Attack_MsgData data)
    {
        RelayPacket.AttackMsgDataBc msg = new RelayPacket.AttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.attackIdx = data.attackIdx;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.AttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ATTACK, msg));
    }

    /// <summary>
    /// Dash attack carries a target position as well as direction and position.
    /// </summary>
    public void sendMsg_DashAttack_MsgData(DashAttack_MsgData data)
    {
        RelayPacket.DashAttackMsgDataBc msg = new RelayPacket.DashAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.DashAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_DASHATTACK, msg));
    }

    /// <summary>
    /// Power slash with direction and position only.
    /// </summary>
    public void sendMsg_PowerSlash_MsgData(PowerSlash_MsgData data)
    {
        RelayPacket.PowerSlashMsgDataBc msg = new RelayPacket.PowerSlashMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.PowerSlashMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_POWER_SLASH, msg));
    }

    /// <summary>
    /// Shock wave with direction and position only.
    /// </summary>
    public void sendMsg_ShockWave_MsgData(ShockWave_MsgData data)
    {
        RelayPacket.ShockWaveMsgDataBc msg = new RelayPacket.ShockWaveMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ShockWaveMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_SHOCKWAVE, msg));
    }

    /// <summary>
    /// Fatal circle adds a range value to direction and position.
    /// </summary>
    public void sendMsg_FatalCircle_MsgData(FatalCircle_MsgData data)
    {
        RelayPacket.FatalCircleMsgDataBc msg = new RelayPacket.FatalCircleMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.range = data.range;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.FatalCircleMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_FATAL_CIRCLE, msg));
    }

    /// <summary>
    /// Whirl wind adds its maximum time to direction and position.
    /// </summary>
    public void sendMsg_WhirlWind_MsgData(WhirlWind_MsgData data)
    {
        RelayPacket.WhirlWindMsgDataBc msg = new RelayPacket.WhirlWindMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.WhirlWindMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_WHIRL_WIND, msg));
    }

    /// <summary>
    /// Whirl wind move adds a separate move direction next to the facing direction.
    /// </summary>
    public void sendMsg_WhirlWindMove_MsgData(WhirlWindMove_MsgData data)
    {
        RelayPacket.WhirlWindMoveMsgDataBc msg = new RelayPacket.WhirlWindMoveMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.moveDir.x = data.moveDir.x;
        msg.moveDir.y = data.moveDir.y;
        msg.moveDir.z = data.moveDir.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.WhirlWindMoveMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_WHIRL_WIND_MOVE, msg));
    }

    /// <summary>
    /// Shadow dance adds a hit count.
    /// </summary>
    public void sendMsg_ShadowDance_MsgData(ShadowDance_MsgData data)
    {
        RelayPacket.ShadowDanceMsgDataBc msg = new RelayPacket.ShadowDanceMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.hitCount = data.hitCount;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ShadowDanceMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_SHADOW_DANCE, msg));
    }

    /// <summary>
    /// Cry of warrior with direction and position only.
    /// </summary>
    public void sendMsg_CryOfWarrior_MsgData(CryOfWarrior_MsgData data)
    {
        RelayPacket.CryOfWarriorMsgDataBc msg = new RelayPacket.CryOfWarriorMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.CryOfWarriorMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CRY_OF_WARRIOR, msg));
    }

    /// <summary>
    /// Freeze slash with direction and position only.
    /// </summary>
    public void sendMsg_FreezeSlash_MsgData(FreezeSlash_MsgData data)
    {
        RelayPacket.FreezeSlashMsgDataBc msg = new RelayPacket.FreezeSlashMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.FreezeSlashMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_FREEZE_SLASH, msg));
    }

    /// <summary>
    /// Electric wind adds its maximum time, as whirl wind does.
    /// </summary>
    public void sendMsg_ElectricWind_MsgData(ElectricWind_MsgData data)
    {
        RelayPacket.ElectricWindMsgDataBc msg = new RelayPacket.ElectricWindMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ElectricWindMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ELECTRIC_WIND, msg));
    }

    /// <summary>
    /// Electric wind move adds a move direction, as whirl wind move does.
    /// </summary>
    public void sendMsg_ElectricWindMove_MsgData(ElectricWindMove_MsgData data)
    {
        RelayPacket.ElectricWindMoveMsgDataBc msg = new RelayPacket.ElectricWindMoveMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.moveDir.x = data.moveDir.x;
        msg.moveDir.y = data.moveDir.y;
        msg.moveDir.z = data.moveDir.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ElectricWindMoveMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ELECTRIC_WIND_MOVE, msg));
    }

    /// <summary>
    /// Multi shot with direction and position only.
    /// </summary>
    public void sendMsg_MultiShot_MsgData(MultiShot_MsgData data)
    {
        RelayPacket.MultiShotMsgDataBc msg = new RelayPacket.MultiShotMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MultiShotMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MULTISHOT, msg));
    }

    /// <summary>
    /// Arrow shower adds its maximum time.
    /// </summary>
    public void sendMsg_ArrowShower_MsgData(ArrowShower_MsgData data)
    {
        RelayPacket.ArrowShowerMsgDataBc msg = new RelayPacket.ArrowShowerMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ArrowShowerMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ARROW_SHOWER, msg));
    }

    /// <summary>
    /// Arrow shower turn adds a turn direction.
    /// </summary>
    public void sendMsg_ArrowShowerTurn_MsgData(ArrowShowerTurn_MsgData data)
    {
        RelayPacket.ArrowShowerTurnMsgDataBc msg = new RelayPacket.ArrowShowerTurnMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.turnDir.x = data.turnDir.x;
        msg.turnDir.y = data.turnDir.y;
        msg.turnDir.z = data.turnDir.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ArrowShowerTurnMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ARROW_SHOWER_TURN, msg));
    }

    /// <summary>
    /// Exit shot adds a range value.
    /// </summary>
    public void sendMsg_ExitShot_MsgData(ExitShot_MsgData data)
    {
        RelayPacket.ExitShotMsgDataBc msg = new RelayPacket.ExitShotMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.range = data.range;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ExitShotMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_EXIT_SHOT, msg));
    }

    /// <summary>
    /// Leopard tech with direction and position only.
    /// </summary>
    public void sendMsg_LeopardTech_MsgData(LeopardTech_MsgData data)
    {
        RelayPacket.LeopardTechMsgDataBc msg = new RelayPacket.LeopardTechMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.LeopardTechMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_LEOPARD_TECH, msg));
    }

    /// <summary>
    /// Phoenix bomb with direction and position only.
    /// </summary>
    public void sendMsg_PhoenixBomb_MsgData(PhoenixBomb_MsgData data)
    {
        RelayPacket.PhoenixBombMsgDataBc msg = new RelayPacket.PhoenixBombMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.PhoenixBombMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_PHOENIX_BOMB, msg));
    }

    /// <summary>
    /// Flame shot with direction and position only.
    /// </summary>
    public void sendMsg_FlameShot_MsgData(FlameShot_MsgData data)
    {
        RelayPacket.FlameShotMsgDataBc msg = new RelayPacket.FlameShotMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.FlameShotMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_FLAME_SHOT, msg));
    }

    /// <summary>
    /// Hail shower adds its maximum time.
    /// </summary>
    public void sendMsg_HailShower_MsgData(HailShower_MsgData data)
    {
        RelayPacket.HailShowerMsgDataBc msg = new RelayPacket.HailShowerMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.HailShowerMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_HAIL_SHOWER, msg));
    }

    /// <summary>
    /// Hail shower turn adds a turn direction, as arrow shower turn does.
    /// </summary>
    public void sendMsg_HailShowerTurn_MsgData(HailShowerTurn_MsgData data)
    {
        RelayPacket.HailShowerTurnMsgDataBc msg = new RelayPacket.HailShowerTurnMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        msg.turnDir.x = data.turnDir.x;
        msg.turnDir.y = data.turnDir.y;
        msg.turnDir.z = data.turnDir.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.HailShowerTurnMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_HAIL_SHOWER_TURN, msg));
    }

    /// <summary>
    /// Medusa bomb with direction and position only.
    /// </summary>
    public void sendMsg_MedusaBomb_MsgData(MedusaBomb_MsgData data)
    {
        RelayPacket.MedusaBombMsgDataBc msg = new RelayPacket.MedusaBombMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MedusaBombMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MEDUSA_BOMB, msg));
    }

    /// <summary>
    /// Energy ball with direction and position only.
    /// </summary>
    public void sendMsg_EnergyBall_MsgData(EnergyBall_MsgData data)
    {
        RelayPacket.EnergyBallMsgDataBc msg = new RelayPacket.EnergyBallMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.EnergyBallMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ENERGYBALL, msg));
    }

    /// <summary>
    /// Poison ball with direction and position only.
    /// </summary>
    public void sendMsg_PoisonBall_MsgData(PoisonBall_MsgData data)
    {
        RelayPacket.PoisonBallMsgDataBc msg = new RelayPacket.PoisonBallMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.PoisonBallMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_POISONBALL, msg));
    }

    /// <summary>
    /// Meteo event with direction and position only.
    /// </summary>
    public void sendMsg_Meteo_MsgData(Meteo_MsgData data)
    {
        RelayPacket.MeteoMsgDataBc msg = new RelayPacket.MeteoMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MeteoMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_METEO, msg));
    }

    /// <summary>
    /// Thunder storm adds a range value.
    /// </summary>
    public void sendMsg_ThunderStorm_MsgData(ThunderStorm_MsgData data)
    {
        RelayPacket.ThunderStormMsgDataBc msg = new RelayPacket.ThunderStormMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.range = data.range;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ThunderStormMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_THUNDER_STOTM, msg));
    }

    /// <summary>
    /// Blizzard adds a distance value rather than a range.
    /// </summary>
    public void sendMsg_Blizzard_MsgData(Blizzard_MsgData data)
    {
        RelayPacket.BlizzardMsgDataBc msg = new RelayPacket.BlizzardMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.distance = data.distance;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.BlizzardMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_BLAIZRD, msg));
    }

    /// <summary>
    /// Heal event with direction and position only.
    /// </summary>
    public void sendMsg_Heal_MsgData(Heal_MsgData data)
    {
        RelayPacket.HealMsgDataBc msg = new RelayPacket.HealMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.HealMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_HEAL, msg));
    }

    /// <summary>
    /// Bless circle with direction and position only.
    /// </summary>
    public void sendMsg_BlessCircle_MsgData(BlessCircle_MsgData data)
    {
        RelayPacket.BlessCircleMsgDataBc msg = new RelayPacket.BlessCircleMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.BlessCircleMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_BLESS_CIRCLE, msg));
    }

    /// <summary>
    /// Curse event with direction and position only.
    /// </summary>
    public void sendMsg_Curse_MsgData(Curse_MsgData data)
    {
        RelayPacket.CurseMsgDataBc msg = new RelayPacket.CurseMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.CurseMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CURSE, msg));
    }

    /// <summary>
    /// Near attack sends a target position instead of a direction, plus the skill index.
    /// </summary>
    public void sendMsg_NearAttack_MsgData(NearAttack_MsgData data)
    {
        RelayPacket.NearAttackMsgDataBc msg = new RelayPacket.NearAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.skillIdx = data.skillIdx;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.NearAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_NEAR_ATTACK, msg));
    }

    /// <summary>
    /// Shoot attack has the same fields as near attack, under its own command.
    /// </summary>
    public void sendMsg_ShootAttack_MsgData(ShootAttack_MsgData data)
    {
        RelayPacket.ShootAttackMsgDataBc msg = new RelayPacket.ShootAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.skillIdx = data.skillIdx;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ShootAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_SHOOT_ATTACK, msg));
    }

    /// <summary>
    /// Rush attack sends the target position, position, direction and maximum time.
    /// </summary>
    public void sendMsg_RushAttack_MsgData(RushAttack_MsgData data)
    {
        RelayPacket.RushAttackMsgDataBc msg = new RelayPacket.RushAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RushAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_RUSH_ATTACK, msg));
    }

    /// <summary>
    /// Whirl wind attack adds its maximum time to direction and position.
    /// </summary>
    public void sendMsg_WhirlWindAttack_MsgData(WhirlWindAttack_MsgData data)
    {
        RelayPacket.WhirlWindAttackMsgDataBc msg = new RelayPacket.WhirlWindAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.WhirlWindAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_WHIRLWIND_ATTACK, msg));
    }

    /// <summary>
    /// Repeat attack sends the target position, direction, position and maximum time.
    /// </summary>
    public void sendMsg_RepeatAttack_MsgData(RepeatAttack_MsgData data)
    {
        RelayPacket.RepeatAttackMsgDataBc msg = new RelayPacket.RepeatAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RepeatAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_REPEAT_ATTACK, msg));
    }

    /// <summary>
    /// Rotating repeat attack adds a start angle and an end angle after the maximum time.
    /// </summary>
    public void sendMsg_RotRepeatAttack_MsgData(RotRepeatAttack_MsgData data)
    {
        RelayPacket.RotRepeatAttackMsgDataBc msg = new RelayPacket.RotRepeatAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.timeMax = data.timeMax;

        msg.srcAngle = data.srcAngle;
        msg.destAngle = data.destAngle;
        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.RotRepeatAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ROT_REPEAT_ATTACK, msg));
    }

    /// <summary>
    /// Drop bullet attack sends the target position, position and skill index.
    /// </summary>
    public void sendMsg_DropBulletAttack_MsgData(DropBulletAttack_MsgData data)
    {
        RelayPacket.DropBulletAttackMsgDataBc msg = new RelayPacket.DropBulletAttackMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.skillIdx = data.skillIdx;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.DropBulletAttackMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_DROP_BULLET_ATTACK, msg));
    }

    /// <summary>
    /// Spawn start event with direction and position.
    /// </summary>
    public void sendMsg_MonSpawnStart_MsgData(MonSpawnStart_MsgData data)
    {
        RelayPacket.MonSpawnStartMsgDataBc msg = new RelayPacket.MonSpawnStartMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MonSpawnStartMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MON_SPAWN_START, msg));
    }

    /// <summary>
    /// Spawn end event with direction and position.
    /// </summary>
    public void sendMsg_MonSpawnEnd_MsgData(MonSpawnEnd_MsgData data)
    {
        RelayPacket.MonSpawnEndMsgDataBc msg = new RelayPacket.MonSpawnEndMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.MonSpawnEndMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_MON_SPAWN_END, msg));
    }

    /// <summary>
    /// Carries a base position and direction, a radius, and the monster id, level, grade and count.
    /// </summary>
    public void sendMsg_CreateMonsters_MsgData(CreateMonsters_MsgData data)
    {
        RelayPacket.CreateMonstersMsgDataBc msg = new RelayPacket.CreateMonstersMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.basePos.x = data.basePos.x;
        msg.basePos.y = data.basePos.y;
        msg.basePos.z = data.basePos.z;
        msg.baseDir.x = data.baseDir.x;
        msg.baseDir.y = data.baseDir.y;
        msg.baseDir.z = data.baseDir.z;

        msg.radius = data.radius;
        msg.monId = data.monId;
        msg.monLv = data.monLv;
        msg.monGrade = data.monGrade;
        msg.monCount = data.monCount;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.CreateMonstersMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_CREATE_MONSTER, msg));
    }
    
    /// <summary>
    /// Jump out sends the target and current positions.
    /// </summary>
    public void sendMsg_JumpOut_MsgData(JumpOut_MsgData data)
    {
        RelayPacket.JumpOutMsgDataBc msg = new RelayPacket.JumpOutMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.JumpOutMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_JUMP_OUT, msg));
    }

    /// <summary>
    /// Jump in sends the target and current positions, as jump out does.
    /// </summary>
    public void sendMsg_JumpIn_MsgData(JumpIn_MsgData data)
    {
        RelayPacket.JumpInMsgDataBc msg = new RelayPacket.JumpInMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.targetPos.x = data.targetPos.x;
        msg.targetPos.y = data.targetPos.y;
        msg.targetPos.z = data.targetPos.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.JumpInMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_JUMP_IN, msg));
    }

    /// <summary>
    /// Carries only the hit effect id after the header fields.
    /// </summary>
    public void sendMsg_SpellSkill_MsgData(SpellSkill_MsgData data)
    {
        RelayPacket.SpellSkillMsgDataBc msg = new RelayPacket.SpellSkillMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.hitEffId = data.hitEffId;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.SpellSkillMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_SPELL_SKILL, msg));
    }

    /// <summary>
    /// Item skill adds the trigger type.
    /// </summary>
    public void sendMsg_ItemSkill_MsgData(ItemSkill_MsgData data)
    {
        RelayPacket.ItemSkillMsgDataBc msg = new RelayPacket.ItemSkillMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.trigType = data.trigType;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.ItemSkillMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_ITEM_SKILL, msg));
    }

    /// <summary>
    /// Carries only a string id after the header fields.
    /// </summary>
    public void sendMsg_TrigAction_MsgData(TrigAction_MsgData data)
    {
        RelayPacket.TrigActionMsgDataBc msg = new RelayPacket.TrigActionMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.strId = data.strId;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.TrigActionMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_TRIG_ACTION, msg));
    }

    /// <summary>
    /// Pet skill adds the skill id and the pet slot id.
    /// </summary>
    public void sendMsg_PetSkill_MsgData(PetSkill_MsgData data)
    {
        RelayPacket.PetSkillMsgDataBc msg = new RelayPacket.PetSkillMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.petSkillId = data.petSkillId;
        msg.petSlotId = data.petSlotId;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.PetSkillMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_PET_SKILL, msg));
    }

    /// <summary>
    /// Power-up advent with direction and position only.
    /// </summary>
    public void sendMsg_PowerUpAdvent_MsgData(PowerUpAdvent_MsgData data)
    {
        RelayPacket.PowerUpAdventMsgDataBc msg = new RelayPacket.PowerUpAdventMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.PowerUpAdventMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_POWERUP_ADVENT, msg));
    }

    /// <summary>
    /// Floor-type spawn adds the maximum spawn time.
    /// </summary>
    public void sendMsg_FloorTypeMonSpawn_MsgData(FloorTypeMonSpawn_MsgData data)
    {
        RelayPacket.FloorTypeMonSpawnMsgDataBc msg = new RelayPacket.FloorTypeMonSpawnMsgDataBc();
        msg.cmd = data.cmd;
        msg.sender = data.sender;
        msg.receiver = data.receiver;

        msg.dir.x = data.dir.x;
        msg.dir.y = data.dir.y;
        msg.dir.z = data.dir.z;
        msg.pos.x = data.pos.x;
        msg.pos.y = data.pos.y;
        msg.pos.z = data.pos.z;
        msg.spawnTimeMax = data.spawnTimeMax;

        TcpNetworks.Instance.SendQ(this.Serialize2<RelayPacket.FloorTypeMonSpawnMsgDataBc>((int)Packet.CMD.C_GAME_RELAY_FLOORTYPEMONSPAWN, msg));
    }
#endregion

#region Chat

    /// <summary>
    /// Logs in to the chat server with identity, PvP level, guild, session key and chat country.
    /// The nickname comes from the caller, not from PlayerDataManager.
    /// </summary>
    public void sendMsg_ConnectChatServer(string nickname, EnumDefine.SubLanguage chatCountry)
    {
        // This struct is declared without new, so the guild fields are assigned in both branches
        // to satisfy definite assignment.
        Packet.ConnectChatServerReq req;
        // Picture path and flag are always sent empty and 0 to the chat server, unlike the game
        // and PvP connects.
        req.picspath = string.Empty;
        req.picsflag = 0;
        req.acctid = (uint)PlayerDataManager.GetAccountID();
        // The nickname is sent plain, without the Base64 step used by the game and PvP connects.
        req.nickname = nickname;
        req.job = (uint)PlayerDataManager.GetActiveJobT2();
        req.level = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_Lv;
        req.plvl = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_PvpLv;
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            req.guildid = (uint)GuildManager.GetGuildID();
            req.guildmark1 = (uint)GuildManager.GetGuildEmblemLayer1();
            req.guildmark2 = (uint)GuildManager.GetGuildEmblemLayer2();
            req.guildname = GuildManager.GetGuildName();
        }
        else
        {
            req.guildid = 0;
            req.guildmark1 = 0;
            req.guildmark2 = 0;
            req.guildname = string.Empty;
        }
        // The session key is cast to uint before sending.
        req.sessionkey = (uint)PlayerDataManager.GetSessionKey();
        // The chat country enum goes out as its number.
        req.country = (uint)chatCountry;

        // Chat requests use the same Serialize framing but go to the chat connection rather than
        // TcpNetworks.
        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ConnectChatServerReq>((int)Packet.CMD.C_MESSENGER_SERVER, req));

        SDebug.Log("sendMsg_ConnectChatServer");
    }

    /// <summary>
    /// The chat heartbeat carries only the account id.
    /// </summary>
    public void sendMsg_HeartBeatChat()
    {
        Packet.HeartBeatChatReq req;
        req.acctid = (uint)PlayerDataManager.GetAccountID();

        // The command is a literal here rather than a Packet.CMD member, so a change to the chat
        // heartbeat command in Packet.CMD will not reach this call.
        TcpChatNetworks.Instance.Send(this.Serialize<Packet.HeartBeatChatReq>(3030, req));
    }

    /// <summary>
    /// Sends a notice text to everyone over the chat connection. The text is not encoded.
    /// </summary>
    public void sendMsg_NoticeAll(string msg)
    {
        Packet.NoticeAllReq msgReq;
        msgReq.message = msg;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.NoticeAllReq>((int)Packet.CMD.C_NOTICE_REQ_ALL, msgReq));

        SDebug.Log("sendMsg_NoticeAll");
    }

    /// <summary>
    /// The two notice strings are sent as given.
    /// </summary>
    public void sendMsg_Notice(string msg1, string msg2)
    {
        Packet.NoticeReq msgReq;
        msgReq.msg1 = msg1;
        msgReq.msg2 = msg2;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.NoticeReq>((int)Packet.CMD.C_NOTICE_REQ, msgReq));

        SDebug.Log("sendMsg_Notice");
    }

    /// <summary>
    /// Sends the name, type and rank. Type and rank are assigned without the uint cast used for
    /// most fields here.
    /// </summary>
    public void sendMsg_NoticeRank(int type, string name, int rank)
    {
        Packet.NoticeRankReq msgReq;
        msgReq.name = name;
        msgReq.type = type;
        msgReq.rank = rank;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.NoticeRankReq>((int)Packet.CMD.C_RANK_NOTICE_REQ, msgReq));

        SDebug.Log("sendMsg_NoticeRank");
    }

    /// <summary>
    /// Channel chat with the sender nickname and the message, both plain strings.
    /// </summary>
    public void sendMsg_ChannelChattingReq(string nickname, string chatmsg)
    {
        Packet.ChannelChattingReq chatReq;
        chatReq.nickname = nickname;
        chatReq.message = chatmsg;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChannelChattingReq>((int)Packet.CMD.C_CHANNEL_CHATTING_REQ, chatReq));

        SDebug.Log("sendMsg_ChannelChattingReq");
    }

    /// <summary>
    /// Whisper chat has the same two fields as channel chat, under its own command.
    /// </summary>
    public void sendMsg_WhisperChattingReq(string nickname, string chatmsg)
    {
        Packet.WhisperChattingReq chatReq;
        chatReq.nickname = nickname;
        chatReq.message = chatmsg;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.WhisperChattingReq>((int)Packet.CMD.C_WHISPER_CHATTING_REQ, chatReq));

        SDebug.Log("sendMsg_WhisperChattingReq");
    }

    /// <summary>
    /// The channel id is cast to uint, so -1 would become 4294967295. The log line records the
    /// requested id.
    /// </summary>
    public void sendMsg_ChangeChannelReq(string nickname, int channelid)
    {
        Packet.ChangeChannelReq changeReq;
        changeReq.nickname = nickname;
        changeReq.channelid = (uint)channelid;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChangeChannelReq>((int)Packet.CMD.C_CHANNEL_CHANGE_REQ, changeReq));

        SDebug.Log("sendMsg_ChangeChannelReq chid:" + channelid);
    }

    /// <summary>
    /// Opens the wait window before asking the chat server to change the country.
    /// </summary>
    public void sendMsg_ChangeCountryInChatReq(EnumDefine.SubLanguage country)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ChangeCountryInChatReq changeReq;
        changeReq.country = (uint)country;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChangeCountryInChatReq>((int)Packet.CMD.C_MESSENGER_COUNTRY_CHANGE_REQ, changeReq));

        SDebug.Log("sendMsg_ChangeCountryInChatReq country:" + country);
    }

    /// <summary>
    /// targetNickName addresses the request. The other arguments fill the friend record sent in
    /// info.
    /// </summary>
    public void sendMsg_FriendInviteCallReq(string targetNickName, int accountID, EnumDefine.JobT jobT, int level, int pvpLevel, string nickName, string guildName, int guildLayer1, int guildLayer2)
    {
        Packet.FriendInviteCallReq msg;
        msg.nickname = targetNickName;
        // The record is created with new, so any field not set here keeps the value it was given
        // at creation.
        Packet.tRFriendData data = new Packet.tRFriendData();
        data.id = (uint)accountID;
        // Job and levels are cast to uint unchecked.
        data.jcd = (uint)jobT;
        data.lvl = (uint)level;
        data.plvl = (uint)pvpLevel;
        data.nm = nickName;
        // Online flag is fixed at 1 and time at 0 in the friend data.
        data.of = 1;
        data.tm = 0;
        // The picture flag, message flag and thumbnail always describe the local player, whatever
        // account the other parameters describe.
        data.pf = (uint)PlayerDataManager.GetShowMyImg();
        data.mf = (uint)PlayerDataManager.GetRecvKakaoMsg();
        data.pp = KakaoManager.GetMyKakaoThumbnailImg();
        // The guild name and marks come from the arguments, not from GuildManager.
        data.guildname = guildName;
        data.guildmark1 = (uint)guildLayer1;
        data.guildmark2 = (uint)guildLayer2;
        msg.info = data;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.FriendInviteCallReq>((int)Packet.CMD.C_MESSENGER_INVITE_CALL, msg));

        SDebug.Log("sendMsg_FriendInviteCallReq");
    }

    /// <summary>
    /// Sends only the nickname whose call is rejected.
    /// </summary>
    public void sendMsg_FriendRejectCallReq(string targetNickName)
    {
        Packet.FriendRejectCallReq msg;
        msg.rejectednickname = targetNickName;
        
        TcpChatNetworks.Instance.Send(this.Serialize<Packet.FriendRejectCallReq>((int)Packet.CMD.C_MESSENGER_REJECT_CALL, msg));

        SDebug.Log("sendMsg_FriendRejectCallReq");
    }

    /// <summary>
    /// Builds the same friend record as the invite call and adds expiredtm, cast from int.
    /// </summary>
    public void sendMsg_FriendAcceptCallReq(string targetNickName, int accountID, EnumDefine.JobT jobT, int level, int pvpLevel, string nickName, string guildName, int guildLayer1, int guildLayer2, int expiredtm)
    {
        Packet.FriendAcceptCallReq msg;
        msg.nickname = targetNickName;
        msg.expiredtm = (uint)expiredtm;
        Packet.tRFriendData data = new Packet.tRFriendData();
        data.id = (uint)accountID;
        data.jcd = (uint)jobT;
        data.lvl = (uint)level;
        data.plvl = (uint)pvpLevel;
        data.nm = nickName;
        // Online flag is fixed at 1 and time at 0, as in the invite call.
        data.of = 1;
        data.tm = 0;
        // As in the invite call, these three fields always come from the local player.
        data.pf = (uint)PlayerDataManager.GetShowMyImg();
        data.mf = (uint)PlayerDataManager.GetRecvKakaoMsg();
        data.pp = KakaoManager.GetMyKakaoThumbnailImg();
        data.guildname = guildName;
        data.guildmark1 = (uint)guildLayer1;
        data.guildmark2 = (uint)guildLayer2;
        msg.info = data;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.FriendAcceptCallReq>((int)Packet.CMD.C_MESSENGER_ACCEPT_CALL, msg));

        SDebug.Log("sendMsg_FriendAcceptCallReq");
    }
        
    /// <summary>
    /// Party invite over the chat connection, with room, stage, mode and both nicknames.
    /// </summary>
    public void sendMsg_GameModeInviteCallReq(int gamemode, int roomid, int stageid, string nickname, string invitednickname)
    {
        Packet.GameModeInviteCallReq msg;

        msg.roomid = (uint)roomid;
        msg.stageid = (uint)stageid;
        msg.nickname = nickname;
        msg.invitednickname = invitednickname;
        msg.gamemode = (uint)gamemode;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.GameModeInviteCallReq>((int)Packet.CMD.C_PARTY_INVITE_CALL, msg));
        SDebug.Log("sendMsg_GameModeInviteCallReq");

    }

    /// <summary>
    /// Sends the nickname, the inviting nickname and the mode.
    /// </summary>
    public void sendMsg_GameModeRejectCallReq(int gamemode, string nickname, string invitingnickname)
    {
        Packet.GameModeRejectCallReq msg;

        msg.nickname = nickname;
        msg.invitingnickname = invitingnickname;
        msg.gamemode = (uint)gamemode;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.GameModeRejectCallReq>((int)Packet.CMD.C_PARTY_REJECT_CALL, msg));
        SDebug.Log("sendMsg_GameModeRejectCallReq");
    }

    public void sendMsg_GameModeInviteCancelCallReq(int gamemode, string nickname, string invitingnickname)
    {
        // The reject struct is reused for the cancel; only the command differs from
        // sendMsg_GameModeRejectCallReq.
        Packet.GameModeRejectCallReq msg;

        msg.nickname = nickname;
        msg.invitingnickname = invitingnickname;
        msg.gamemode = (uint)gamemode;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.GameModeRejectCallReq>((int)Packet.CMD.C_PARTY_INVITE_CANCEL_CALL, msg));
        SDebug.Log("sendMsg_GameModeInviteCancelCallReq");
    }
        
    /// <summary>
    /// Guild notices from here on go over the chat connection. Disband sends only the guild id.
    /// </summary>
    public void sendMsg_DisbandGuildNoticeReq(uint guildid)
    {
        Packet.DisbandGuildNoticeReq msg;

        msg.guildid = guildid;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.DisbandGuildNoticeReq>((int)Packet.CMD.C_GUILD_DISBAND_NOTICE_REQ, msg));
        SDebug.Log("sendMsg_DisbandGuildNoticeReq");
    }

    /// <summary>
    /// Accept notice with the guild id, the guild name and a nickname.
    /// </summary>
    public void sendMsg_AcceptGuildNoticeReq(uint guildid, string guildnm, string nickname)
    {
        Packet.AcceptGuildNoticeReq msg;

        msg.guildid = guildid;
        msg.guildname = guildnm;
        msg.nickname = nickname;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.AcceptGuildNoticeReq>((int)Packet.CMD.C_GUILD_ACCEPT_NOTICE_REQ, msg));
        SDebug.Log("sendMsg_AcceptGuildNoticeReq");
    }

    /// <summary>
    /// Kick notice with the same three fields as the accept notice.
    /// </summary>
    public void sendMsg_KickGuildNoticeReq(uint guildid, string guildnm, string nickname)
    {
        Packet.KickGuildNoticeReq msg;

        msg.guildid = guildid;
        msg.guildname = guildnm;
        msg.nickname = nickname;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.KickGuildNoticeReq>((int)Packet.CMD.C_GUILD_KICK_NOTICE_REQ, msg));
        SDebug.Log("sendMsg_KickGuildNoticeReq");
    }

    /// <summary>
    /// Reject notice with the same three fields as the accept notice.
    /// </summary>
    public void sendMsg_RejectGuildNoticeReq(uint guildid, string guildnm, string nickname)
    {
        Packet.RejectGuildNoticeReq msg;

        msg.guildid = guildid;
        msg.guildname = guildnm;
        msg.nickname = nickname;
        TcpChatNetworks.Instance.Send(this.Serialize<Packet.RejectGuildNoticeReq>((int)Packet.CMD.C_GUILD_REJECT_NOTICE_REQ, msg));
        SDebug.Log("sendMsg_RejectGuildNoticeReq");
    }

    /// <summary>
    /// Guild chat with the guild id and the plain message text.
    /// </summary>
    public void sendMsg_GuildChatReq(uint guildid, string msg)
    {
        Packet.GuildChatReq req;
        req.guildid = guildid;
        req.message = msg;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.GuildChatReq>((int)Packet.CMD.C_GUILD_CHAT_REQ, req));
        SDebug.Log("sendMsg_GuildChatReq");
    }

    /// <summary>
    /// Leave notice with only the guild id.
    /// </summary>
    public void sendMsg_LeaveGuildNoticeReq(uint guildid)
    {
        Packet.LeaveGuildNoticeReq req;
        req.guildid = guildid;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.LeaveGuildNoticeReq>((int)Packet.CMD.C_GUILD_LEAVE_NOTICE_REQ, req));
        SDebug.Log("sendMsg_LeaveGuildNoticeReq");
    }

    public void sendMsg_CreateGuildNoticeReq(uint guildid)
    {
        Packet.CreateGuildNoticeReq req;
        // The guild id always comes from the parameter. Marks and name come from GuildManager only
        // in the JOIN state, and otherwise go out as zero and empty.
        req.guildmark1 = 0;
        req.guildmark2 = 0;
        req.guildname = string.Empty;
        req.guildid = guildid;

        if(GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            req.guildmark1 = (uint)GuildManager.GetGuildEmblemLayer1();
            req.guildmark2 = (uint)GuildManager.GetGuildEmblemLayer2();
            req.guildname = GuildManager.GetGuildName();
        }

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.CreateGuildNoticeReq>((int)Packet.CMD.C_GUILD_CREATE_NOTICE_REQ, req));
        SDebug.Log("sendMsg_CreateGuildNoticeReq");
    }

    /// <summary>
    /// Name change notice with the guild id and the new name.
    /// </summary>
    public void sendMsg_ChangeGuildNameNoticeReq(uint guildid, string guildnm)
    {
        Packet.ChangeGuildNameNoticeReq req;
        req.guildid = guildid;
        req.guildnm = guildnm;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChangeGuildNameNoticeReq>((int)Packet.CMD.C_GUILD_CHANGE_NAME_REQ, req));
        SDebug.Log("sendMsg_ChangeGuildNameNoticeReq");
    }

    /// <summary>
    /// Master change notice with the guild id and the master name.
    /// </summary>
    public void sendMsg_ChangeGuildMasterNoticeReq(uint guildid, string masternm)
    {
        Packet.ChangeGuildMasterNoticeReq req;
        req.guildid = guildid;
        req.guildmaster = masternm;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChangeGuildMasterNoticeReq>((int)Packet.CMD.C_GUILD_CHANGE_MASTER_REQ, req));
        SDebug.Log("sendMsg_ChangeGuildMasterNoticeReq");
    }

    /// <summary>
    /// Mark change notice with the two mark layers as given.
    /// </summary>
    public void sendMsg_ChangeGuildMarkNoticeReq(uint guildid, uint mark1, uint mark2)
    {
        Packet.ChangeGuildMarkNoticeReq req;
        req.guildid = guildid;
        req.guildmark1 = mark1;
        req.guildmark2 = mark2;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChangeGuildMarkNoticeReq>((int)Packet.CMD.C_GUILD_CHANGE_MARK_REQ, req));
        SDebug.Log("sendMsg_ChangeGuildMarkNoticeReq");
    }

    /// <summary>
    /// Donation notice with the guild id and the amount.
    /// </summary>
    public void sendMsg_ChangeGuildDoantionReq(uint guildid, uint amt)
    {
        Packet.ChangeGuildDonationReq req;

        req.guildid = guildid;
        req.donationamt = amt;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.ChangeGuildDonationReq>((int)Packet.CMD.C_GUILD_CHANGE_DONATION_REQ, req));
        SDebug.Log("sendMsg_ChangeGuildDoantionReq");

    }

    /// <summary>
    /// Siege start relay with two guild ids and an account id, all as given.
    /// </summary>
    public void sendMsg_SiegeStartRelayReq(uint agid, uint dgid, uint dacctid)
    {
        Packet.SiegeStartRelayReq req;

        req.agid = agid;
        req.dgid = dgid;
        req.dacctid = dacctid;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.SiegeStartRelayReq>((int)Packet.CMD.C_GVG_START_RELAY_REQ, req));
        SDebug.Log("sendMsg_SiegeStartRelayReq");
    }

    /// <summary>
    /// Siege end relay adds the medal value to the start fields.
    /// </summary>
    public void sendMsg_SiegeEndRelayBc(uint agid, uint dgid, uint dacctid, uint medal)
    {
        Packet.SiegeEndRelayReq req;

        req.agid = agid;
        req.dgid = dgid;
        req.dacctid = dacctid;
        req.medal = medal;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.SiegeEndRelayReq>((int)Packet.CMD.C_GVG_END_RELAY_REQ, req));
        SDebug.Log("sendMsg_SiegeEndRelayReq");
    }

    #region Group
    /// <summary>
    /// Creates a group chat room with the given name.
    /// </summary>
    public void sendMsg_CreateGroupReq(string roomname)
    {
        Packet.CreateGroupReq req;
        req.roomname = roomname;


        TcpChatNetworks.Instance.Send(this.Serialize<Packet.CreateGroupReq>((int)Packet.CMD.C_GROUP_CREATE_REQ, req));
        SDebug.Log("sendMsg_CreateGroupReq");
    }

    /// <summary>
    /// Invites a player by name into the room, together with the job value.
    /// </summary>
    public void sendMsg_InviteGroupReq(uint roomid, string playername, uint job)
    {
        Packet.InviteGroupReq req;
        req.inviteroomid = roomid;
        req.playername = playername;
        req.inviterjob = job;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.InviteGroupReq>((int)Packet.CMD.C_GROUP_INVITE_REQ, req));
        SDebug.Log("sendMsg_InviteGroupReq");

    }

    /// <summary>
    /// Accepts an invite for the given room.
    /// </summary>
    public void sendMsg_AcceptGroupReq(uint roomid)
    {
        Packet.AcceptGroupReq req;
        req.roomid = roomid;
        // Account id is always sent as 0; only the room id identifies the accept.
        req.acctid = 0;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.AcceptGroupReq>((int)Packet.CMD.C_GROUP_ACCEPT_REQ, req));
        SDebug.Log("sendMsg_AcceptGroupReq");
    }

    /// <summary>
    /// Refusal sends both the account id and the room id given by the caller.
    /// </summary>
    public void sendMsg_RefusalGroupReq(uint acctid, uint roomid)
    {
        Packet.RefusalGroupReq req;
        req.roomid = roomid;
        req.acctid = acctid;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.RefusalGroupReq>((int)Packet.CMD.C_GROUP_REFUSAL_REQ, req));
        SDebug.Log("sendMsg_RefusalGroupReq");
    }

    /// <summary>
    /// Leaves the group room.
    /// </summary>
    public void sendMsg_LeaveGroupReq(uint roomid)
    {
        Packet.LeaveGroupReq req;
        req.roomid = roomid;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.LeaveGroupReq>((int)Packet.CMD.C_GROUP_LEAVE_REQ, req));
        SDebug.Log("sendMsg_LeaveGroupReq");
    }

    /// <summary>
    /// Disbands the group room.
    /// </summary>
    public void sendMsg_DisbandGroupReq(uint roomid)
    {
        Packet.DisbandGroupReq req;
        req.roomid = roomid;                            

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.DisbandGroupReq>((int)Packet.CMD.C_GROUP_DISBAND_REQ, req));
        SDebug.Log("sendMsg_DisbandGroupReq");
    }

    /// <summary>
    /// Group chat: the room id is cast from int, and the nickname and message are sent plain.
    /// </summary>
    public void sendMsg_GroupChatReq(int roomid, string nickname, string msg)
    {
        Packet.GroupChatReq req;
        req.roomid = (uint)roomid;
        req.nickname = nickname;
        req.message = msg;

        TcpChatNetworks.Instance.Send(this.Serialize<Packet.GroupChatReq>((int)Packet.CMD.C_GROUP_CHAT_REQ, req));
        SDebug.Log("sendMsg_GroupChatReq");
    }
    #endregion

    
#endregion


    #region Town

    /// <summary>
    /// Logs in to the town server on the main connection with identity, hero codes, guild and
    /// country. Unlike the chat login, it sends no session key or PvP level.
    /// </summary>
    public void sendMsg_ConnectTownServer(EnumDefine.SubLanguage chatCountry)
    {
        Packet.ConnectTownServerReq req;
        req.acctid = (uint)PlayerDataManager.GetAccountID();
        req.job = (uint)PlayerDataManager.GetActiveJobT2();
        req.level = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_Lv;
        // The town server gets the nickname as a plain string, not Base64.
        req.name = PlayerDataManager.GetNickName();
        req.headcd = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_HairIndex;
        req.facecd = (uint)PlayerDataManager.GetHeroInfo(PlayerDataManager.GetActiveJobT2()).m_FaceIndex;
        req.guildid = 0;
        req.guildmark1 = 0;
        req.guildmark2 = 0;
        req.guildname = string.Empty;
        // Guild fields are replaced only in the JOIN state, as in the other connects.
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            req.guildid = (uint)GuildManager.GetGuildID();
            req.guildmark1 = (uint)GuildManager.GetGuildEmblemLayer1();
            req.guildmark2 = (uint)GuildManager.GetGuildEmblemLayer2();
            req.guildname = GuildManager.GetGuildName();
        }
        // The country enum goes out as its number.
        req.country = (uint)chatCountry;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ConnectTownServerReq>((int)Packet.CMD.C_TOWN_LOGIN, req));

        SDebug.Log("sendMsg_ConnectTownServer");
    }

    /// <summary>
    /// Same message type and command as sendMsg_NoticeAll, but sent over TcpNetworks instead of the
    /// chat connection.
    /// </summary>
    public void sendMsg_NoticeAllTown(string msg)
    {
        Packet.NoticeAllReq msgReq;
        msgReq.message = msg;

        TcpNetworks.Instance.Send(this.Serialize<Packet.NoticeAllReq>((int)Packet.CMD.C_NOTICE_REQ_ALL, msgReq));
        SDebug.Log("sendMsg_NoticeAll");
    }

    /// <summary>
    /// Sends a notice of two strings on the main connection.
    /// </summary>
    public void sendMsg_NoticeTown(string msg1, string msg2)
    {
        Packet.NoticeReq msgReq;
        msgReq.msg1 = msg1;
        msgReq.msg2 = msg2;

        // Same message type and command as sendMsg_Notice, sent over TcpNetworks.
        TcpNetworks.Instance.Send(this.Serialize<Packet.NoticeReq>((int)Packet.CMD.C_NOTICE_REQ, msgReq));
        SDebug.Log("sendMsg_Notice");
    }

    /// <summary>
    /// Enters the town with the given id.
    /// </summary>
    public void sendMsg_EnterTown(uint townid)
    {
        Packet.EnterTownReq msgReq;
        msgReq.townid = (uint)townid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.EnterTownReq>((int)Packet.CMD.C_TOWN_ENTER_REQ, msgReq));
        SDebug.Log("sendMsg_EnterTown");
    }

    /// <summary>
    /// The exit kind enum goes out as the state number.
    /// </summary>
    public void sendMsg_ExitTown(EnumDefine.TownExitT exitT)
    {
        Packet.ExitTownReq msgReq;
        msgReq.state = (uint)exitT;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ExitTownReq>((int)Packet.CMD.C_TOWN_EXIT_REQ, msgReq));
        SDebug.Log("sendMsg_ExitTown");
    }

    public void sendMsg_TownList()
    {
        Packet.TownListReq msgReq;
        // Account id is always sent as 0.
        msgReq.acctid = 0;

        TcpNetworks.Instance.Send(this.Serialize<Packet.TownListReq>((int)Packet.CMD.C_TOWN_LIST_REQ, msgReq));
        SDebug.Log("sendMsg_TownList");
    }

    /// <summary>
    /// Moves to another town by id.
    /// </summary>
    public void sendMsg_ChangeTown(uint townid)
    {
        Packet.ChangeTownReq msgReq;
        msgReq.townid = townid;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeTownReq>((int)Packet.CMD.C_TOWN_CHANGE_REQ, msgReq));
        SDebug.Log("sendMsg_ChangeTown");
    }

    /// <summary>
    /// Opens the wait window before asking to change the town country.
    /// </summary>
    public void sendMsg_ChangeCountryInTown(EnumDefine.SubLanguage country)
    {
        UIHelper.ShowWaitWnd(true);

        Packet.ChangeCountryInTownReq changeReq;
        changeReq.country = (uint)country;

        TcpNetworks.Instance.Send(this.Serialize<Packet.ChangeCountryInTownReq>((int)Packet.CMD.C_TOWN_COUNTRY_CHANGE_REQ, changeReq));

        SDebug.Log("sendMsg_ChangeCountryInTown");
    }

    public void sendMsg_PlayerDetail(List<uint> reqAccIds)
    {
        Packet.PlayerDetailReq msgReq;
        // The ids are copied into a new list. An empty list is still sent, and that case alone is
        // logged below.
        msgReq.acctids = new List<uint>();
        for(int i=0; i<reqAccIds.Count; i++)
        {
            msgReq.acctids.Add(reqAccIds[i]);
        }
        // A null list throws in the loop above, before anything is sent.
        TcpNetworks.Instance.Send(this.Serialize<Packet.PlayerDetailReq>((int)Packet.CMD.C_TOWN_PLAYER_DETAIL, msgReq));
        
        if(reqAccIds.Count == 0)
        {
            SDebug.Log("sendMsg_PlayerDetail. =============================================== count:" + reqAccIds.Count); 
        }
    }

    /// <summary>
    /// The request is sent on TcpNetworks with the town time sync command. CheckTimeSync calls this
    /// only after its spacing and bound checks pass.
    /// </summary>
    public void sendMsg_TimeSync()
    {
        Packet.TimeSyncReq msg;

        // Local time is read once, so gtime and ltime in the request describe the same instant.
        double localtime = GetLocalTimeSec();
        // Casting the long to int keeps only its low 32 bits once the value exceeds int range,
        // because C# arithmetic is unchecked by default.
        msg.gtime = (int)GetGlobalTime(localtime);
        // A float holds whole numbers exactly only up to 16,777,216, so a larger local time is
        // rounded when stored here.
        msg.ltime = (float)localtime;

        // Sent with the town time sync command on the main connection, with no wait window.
        TcpNetworks.Instance.Send(this.Serialize<Packet.TimeSyncReq>((int)Packet.CMD.C_TOWN_TIME_SYNC, msg));
    }

    /// <summary>
    /// Stamps the request with the current server time estimate and sends the target position as
    /// pos.
    /// </summary>
    public void sendMsg_MoveTo(Vector3 targetPos)
    {
        Packet.MoveToReq msg = new Packet.MoveToReq();

        // Global time is truncated to int, as in sendMsg_TimeSync.
        msg.gtime = (int)GetGlobalTime();

        // Direction is always sent as zero; only the target position is meaningful in this
        // request.
        msg.dir.x = 0;
        msg.dir.y = 0;
        msg.dir.z = 0;
        msg.pos.x = targetPos.x;
        msg.pos.y = targetPos.y;
        msg.pos.z = targetPos.z;

        TcpNetworks.Instance.Send(this.Serialize<Packet.MoveToReq>((int)Packet.CMD.C_TOWN_MOVETO, msg));
    }

    /// <summary>
    /// Stamps the current server time estimate, then copies direction and position.
    /// </summary>
    public void sendMsg_Idle(Vector3 dir, Vector3 pos)
    {
        Packet.IdleReq msg = new Packet.IdleReq();

        // Each town movement call reads the clock itself, so two calls in a row can carry
        // different stamps.
        msg.gtime = (int)GetGlobalTime();

        msg.dir.x = dir.x;
        msg.dir.y = dir.y;
        msg.dir.z = dir.z;
        msg.pos.x = pos.x;
        msg.pos.y = pos.y;
        msg.pos.z = pos.z;

        TcpNetworks.Instance.Send(this.Serialize<Packet.IdleReq>((int)Packet.CMD.C_TOWN_IDLE, msg));
    }

    /// <summary>
    /// Sends the action number with a time stamp, direction and position.
    /// </summary>
    public void sendMsg_SocialAction(uint action, Vector3 dir, Vector3 pos)
    {
        Packet.SocialActionReq msg = new Packet.SocialActionReq();

        msg.action = action;
        msg.gtime = (int)GetGlobalTime();

        msg.dir.x = dir.x;
        msg.dir.y = dir.y;
        msg.dir.z = dir.z;
        msg.pos.x = pos.x;
        msg.pos.y = pos.y;
        msg.pos.z = pos.z;

        TcpNetworks.Instance.Send(this.Serialize<Packet.SocialActionReq>((int)Packet.CMD.C_TOWN_PLAYER_SOCIAL_ACTION, msg));
    }

    /// <summary>
    /// Town chat goes over the main connection, while channel and whisper chat use the chat
    /// connection.
    /// </summary>
    public void sendMsg_TownChatReq(string nickname, string chatmsg, int emoticonId)
    {
        Packet.TownChatReq chatReq;
        chatReq.nickname = nickname;
        chatReq.message = chatmsg;
        chatReq.emoticon = (uint)emoticonId;

        TcpNetworks.Instance.Send(this.Serialize<Packet.TownChatReq>((int)Packet.CMD.C_TOWN_CHAT_REQ, chatReq));

        SDebug.Log("sendMsg_TownChatReq");
    }
    #endregion
}
