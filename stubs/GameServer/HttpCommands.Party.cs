// Stands in for the game server's list of waiting party rooms (WaitRoomList 324, the lobby's party
// list PopupPartyJoinUI): the rooms of the party server (TcpCommands) another player can still join,
// with the host's name as it connected (Base64 of its UTF-8 bytes, which WaitFor_WaitRoomList decodes).
using LitJson;
using NetMessages;

namespace GameServer
{
	public partial class HttpCommands
	{
		void AddPartyHandlers()
		{
			m_Handlers[Command.WaitRoomList] = WithAccount(WaitRoomList);
		}

		HttpReply WaitRoomList(JsonData request, Account account)
		{
			WaitRoomListAns ans = HttpAnswers.Blank<WaitRoomListAns>();
			if (TcpCommands.Current != null)
			{
				foreach (TcpRoom room in TcpCommands.Current.OpenPartyRooms())
				{
					tRoomData data = HttpAnswers.Blank<tRoomData>();
					data.i = (int)room.Id;
					data.t = (int)room.GameType;
					data.s = (int)room.StageId;
					data.n = room.Name;
					data.p = room.Password;
					data.h = room.Host != null ? room.Host.Name : string.Empty;
					data.m = room.Members.Count;
					ans.rooms.Add(data);
				}
			}
			return HttpReply.Ok(ans);
		}
	}
}
