using System.IO;
using Xunit;

public class TcpTests
{
	// A party request framed by TcpSendHelper, as the game socket sends it, reads back through
	// ProtocolParser and PBSerializer, as the receiving end cuts and decodes it, to the fields sent.
	[Fact]
	public void CreateRoomFrameReadsBackThroughTheParser()
	{
		Packet.CreateRoomReq sent = new Packet.CreateRoomReq();
		sent.stageid = 12;
		sent.gametype = (uint)EnumDefine.GameModeT.RAID;
		sent.roomname = "room";
		sent.password = "pw";
		sent.cleartype = (uint)EnumDefine.StageClearT.TIMEATTACK;
		byte[] frame = TcpSendHelper.Instance.Serialize((int)Packet.CMD.C_CREATE_ROOM, sent);

		MemoryStream stream = new MemoryStream(frame);
		int offset = 0, frameLength = 0, bodyLength = 0;
		Assert.True(ProtocolParser.isValidStream(stream, ref offset, ref frameLength, EnumDefine.CheckNetType.TCP));
		Assert.Equal(frame.Length, frameLength);
		Assert.Equal((int)Packet.CMD.C_CREATE_ROOM, ProtocolParser.getMessageIDFromStream(ref stream, ref bodyLength, EnumDefine.CheckNetType.TCPFLUSH));
		Packet.CreateRoomReq read = (Packet.CreateRoomReq)new PBSerializer().Deserialize(stream, null, typeof(Packet.CreateRoomReq));

		Assert.Equal(sent.stageid, read.stageid);
		Assert.Equal(sent.gametype, read.gametype);
		Assert.Equal(sent.roomname, read.roomname);
		Assert.Equal(sent.password, read.password);
		Assert.Equal(sent.cleartype, read.cleartype);
	}
}
