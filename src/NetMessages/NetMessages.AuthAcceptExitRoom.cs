namespace NetMessages
{
    /// <summary>
    /// External-platform login, sent by HttpSendHelper.SendMsg_authPlayPark. Same shape as
    /// ZalmeViaAuthReq.
    /// </summary>
    public struct AuthPlayParkReq
    {
        [PacketSerializable(0)]
        public string masterid;
        [PacketSerializable(1)]
        public string token;
        [PacketSerializable(2)]
        public int platform;
    }

    /// <summary>
    /// result 0 is success; acctid 0 then means no account yet, and masterid is kept for the
    /// nickname step (HttpHandler.WaitFor_AuthPlayPark).
    /// </summary>
    public struct AuthPlayParkAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public string masterid;
        [PacketSerializable(3)]
        public string nicknm;
    }

    /// <summary>
    /// Answer to AuthJalvaZaReq, read the same way as AuthPlayParkAns.
    /// </summary>
    public struct AuthJalvaZaAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int acctid;
        [PacketSerializable(2)]
        public string masterid;
        [PacketSerializable(3)]
        public string nicknm;
    }

    public struct AcceptFriendReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int acceptid;
    }

    /// <summary>
    /// result 1 is success. expiretm is the new friend's point cool time, expiretm2 the one sent
    /// on to that friend through the chat server.
    /// </summary>
    public struct AcceptFriendAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int acceptid;
        [PacketSerializable(2)]
        public int expiretm;
        [PacketSerializable(3)]
        public int expiretm2;
    }

    public struct AcceptGuildMemberReq
    {
        [PacketSerializable(0)]
        public int acctid;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int acceptacctid;
    }

    /// <summary>
    /// result 200 is success; 370 and 424 mean the request can no longer be accepted. Same shape
    /// as RejectGuildMemberAns.
    /// </summary>
    public struct AcceptGuildMemberAns
    {
        [PacketSerializable(0)]
        public int result;
        [PacketSerializable(1)]
        public int guildid;
        [PacketSerializable(2)]
        public int acceptacctid;
    }

    /// <summary>
    /// Answer to ExitRoomReq. The handler only tells the waiting rooms, so no member is read.
    /// </summary>
    public struct ExitRoomAns
    {
    }
}
