/*
 * Handles the town server's answers and broadcasts. Each method casts its argument to a
 * MemoryStream, deserializes one protobuf message type with the shared PBSerializer, updates
 * player data, scenes or UI, and returns 1. The handlers chain into a join sequence: the connect
 * answer requests entry to the stored channel, the enter answer places the local hero and requests
 * the town list, and the list answer sets the channel range and ends town setup. The remaining
 * handlers add, move or remove other players, relay chat, and leave or switch towns by loading
 * scenes.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;
using Packet;

public class TcpTownNetworkHandler
{
	private PBSerializer serializer = new PBSerializer();

	public TcpTownNetworkHandler()
	{
	}

	/// <summary>
	/// Time sync is reset before the enter request, which uses the channel stored in
	/// PlayerDataManager.
	/// </summary>
	public int ConnectTownServerHandler(object data)
	{
		ConnectTownServerAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(ConnectTownServerAns) ) as ConnectTownServerAns;

		TcpSendHelper.Instance.ResetTimeSync();
		TcpSendHelper.Instance.sendMsg_EnterTown((uint)PlayerDataManager.GetChanelID());
		return 1;
	}

	/// <summary>
	/// The connecting indicator is cleared first, so it goes away even when no TownScene exists to
	/// place the hero; the town list is requested either way.
	/// </summary>
	public int EnterTownHandler(object data)
	{
		UIHelper.TcpConnecting(false);
		EnterTownAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(EnterTownAns) ) as EnterTownAns;

		TownScene town = PlayHelper.GetTownScene();
		if(town != null) {
			town.OnEnterMyHero((int)ack.townid, PlayHelper.ConverTo(ack.pos));
		}

		//other Hero Info Get!
		TcpSendHelper.Instance.sendMsg_TownList();

		return 1;
	}

	public int ExitTownHandler(object data)
	{
		UIHelper.ShowWaitWnd(false);
		ExitTownAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(ExitTownAns) ) as ExitTownAns;

		SDebug.Log("[ExitTownHandler]  ");
		// The state picks the scene: 0 lobby, 1 character select, 2 GVG ready, which is loaded
		// with false as its second argument. Any other state loads no scene, but the connection is
		// still closed below.
		if(ack.state == 0) // Lobby 
		{
			ResetScene.LoadLevel("03_LobbyScene", true);
		}
		else if(ack.state == 1) //carSelect
		{
			ResetScene.LoadLevel("09_CharacterSelectScene", true);
		}
		else if(ack.state == 2)
		{
			ResetScene.LoadLevel("10_GVGReadyScene", false);
		}


		TcpNetworks.Instance.Disconnect(TcpNetworks.ConnectT.Min);

		return 1;
	}

	public int TownListHandler(object data) //0 town ++
	{
		TownListAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(TownListAns) ) as TownListAns;
		// Both bounds stay -1 when the list is empty. Otherwise the first entry's townid is the
		// minimum and the last entry's is the maximum, so the range follows the order the server
		// sends; towns 3, 4, 5 give 3 to 5.
		int minChanel = -1, maxChanel = -1;
		if(ack.townlists.Count >= 1) {
			minChanel = (int)ack.townlists[0].townid;
			maxChanel = (int)ack.townlists[ack.townlists.Count - 1].townid;
		}

		GameObject town = GameObject.Find("_TownScene");
		if(town != null) {
			town.GetComponent<TownScene>().SetPossibleChanel(minChanel, maxChanel);
			town.GetComponent<TownScene>().EndTcpTownInit();
		}
		return 1;
	}

	public int ChangeTownHandler(object data)
	{
		ChangeTownAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(ChangeTownAns) ) as ChangeTownAns;

		SDebug.Log("[ChangeTownHandler]  " + ack.townid);
		// The new channel is stored before the change request and before the scene reload, so both
		// use it; game mode and room are cleared before the town scene reloads.
		PlayerDataManager.SetChanelID((int)ack.townid);		

		TcpSendHelper.Instance.sendMsg_ChangeChannelReq(PlayerDataManager.GetNickName(),(int)ack.townid);

		PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.None);
		PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.None);
		ResetScene.LoadLevel("08_TownScene", true);

		return 1;
	}

	public int ChangeCountryInTownHandler(object data)
	{
		UIHelper.ShowWaitWnd(false);
		SDebug.Log("ChangeCountryInTownHandler");
		ChangeCountryInTownAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(ChangeCountryInTownAns) ) as ChangeCountryInTownAns;

		// Only result 200 applies the change: the country is saved as the Chat_Lang preference and
		// sent to chat as a SubLanguage, and the town scene reloads on the new channel. 506 and
		// every other result are only logged.
		if(ack.result == 200) {
			PlayerPrefs.SetInt("Chat_Lang", (int)ack.country);
			PlayerDataManager.SetChanelID((int)ack.townid);		
			TcpSendHelper.Instance.sendMsg_ChangeCountryInChatReq((EnumDefine.SubLanguage)((int)ack.country));
			PlayerDataManager.SetGameModeT(EnumDefine.GameModeT.None);
			PlayerDataManager.SetGameRoomT(EnumDefine.GameRoomT.None);
			ResetScene.LoadLevel("08_TownScene", true);

		}
		else if(ack.result == 506) {
			SDebug.Log("Error ChangeCountryInTownHandler Full result : " + ack.result);

		}
		else {
			SDebug.Log("Error ChangeCountryInTownHandler result : " + ack.result);
		}
		return 1;
	}

	public int TimeSyncHandler(object data)  //0 town ++
	{
		TimeSyncAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(TimeSyncAns) ) as TimeSyncAns;
		TcpSendHelper.Instance.OnTimeSyncAns(ack.ltime, ack.gtime);
		return 1;
	}

	public int PlayerDetailHandler(object data) //0 town ++
	{
		PlayerDetailAns ack = serializer.Deserialize( (MemoryStream)data, null, typeof(PlayerDetailAns) ) as PlayerDetailAns;

		SDebug.Log("[PlayerDetailHandler] ");
		// Each entry becomes a TownPlayerInfo that is handed to the town scene; without a
		// TownScene the hero that was built is dropped.
		for(int i = 0; i < ack.ans.Count; i++)
		{
			TownPlayerInfo hero = new TownPlayerInfo();
			hero.m_AccountId 				= ack.ans[i].acctid;
            hero.m_JobT = (EnumDefine.JobT)((int)ack.ans[i].jobcd);

            hero.m_Lv = (int)ack.ans[i].level;
            hero.m_NickName = ack.ans[i].name;
            hero.m_HairIndex = (int)ack.ans[i].headcd;
            hero.m_FaceIndex = (int)ack.ans[i].facecd;

            hero.m_GuildName = ack.ans[i].guildname;            
            hero.m_GuildEmblemLayer1 = (int)ack.ans[i].guildmark1; //emblem1
            hero.m_GuildEmblemLayer2 = (int)ack.ans[i].guildmark2; //emblem2
            hero.m_Position = PlayHelper.ConverTo(ack.ans[i].pos);

			//Item Conver! -> Robby And Town ControllerScene Add Common
			if(ack.ans[i].items != null) 
			{
				for(int ITEM = 0; ITEM < ack.ans[i].items.Count; ITEM++)
				{
					uint itemSlot = ack.ans[i].items[ITEM].slot;
					_BaseItem BaseItem = null;
					// Only slots 0 to 8 map to an equipment entry; any other slot reaches the
					// helper with a null item.
					if(itemSlot >= 0 && itemSlot <9) {
						BaseItem = hero.m_EquipInfo[itemSlot];
					}

					CommonHelper.SetBaseItemInfo_TCP(ack.ans[i].items[ITEM], ref BaseItem, null, null, null);
				}
			}

			//Costume Item Conver! -> Robby And Town ControllerScene Add Common
			if(ack.ans[i].citems != null) 
			{
				for(int ICOSTUME = 0; ICOSTUME < ack.ans[i].citems.Count; ICOSTUME++)
				{
					// Costume and pet slots index the arrays directly, with no range test, so the
					// server's slot must be a valid index; the element is passed by ref so the
					// helper can set it in place.
					uint itemSlot = ack.ans[i].citems[ICOSTUME].slot;

					CommonHelper.SetCostumeItemInfo_TCP(ack.ans[i].citems[ICOSTUME], ref hero.m_CostumeEquipInfo[itemSlot], null, null);
				}
			}

			//Pet Item Conver! -> Robby And Town ControllerScene Add Common
			if(ack.ans[i].pets != null) 
			{
				for(int IPET = 0; IPET < ack.ans[i].pets.Count; IPET++)
				{
					uint itemSlot = ack.ans[i].pets[IPET].slot;

					CommonHelper.SetPetItemInfo_TCP(ack.ans[i].pets[IPET], ref hero.m_PetEquipInfo[itemSlot]);
				}
			}

			TownScene town = PlayHelper.GetTownScene();
			if(town != null)
			{
				town.OnAddTownHero(hero);
			}
		}

		return 1;
	}

	public int MoveChunkBcHandler(object data)
	{
		MoveChunkBc ack = serializer.Deserialize( (MemoryStream)data, null, typeof(MoveChunkBc) ) as MoveChunkBc;

		TownScene town = PlayHelper.GetTownScene();
		if(town != null) {
			town.OnActionTownHeros(ack);
		}
		return 1;
	}
	
	public int ExitTownBcHandler(object data)
	{
		ExitTownBc ack = serializer.Deserialize( (MemoryStream)data, null, typeof(ExitTownBc) ) as ExitTownBc;
		
		TownScene town = PlayHelper.GetTownScene();
		if(town != null) {
			town.OnExitTownHero(ack.acctid);
		}
		return 1;
	}

	public int TownChatBcHandler(object data)
	{
		TownChatBc ack = serializer.Deserialize( (MemoryStream)data, null, typeof(TownChatBc) ) as TownChatBc;
		
		string nickName =  ack.nickname;
		string strMsg = ack.message;
		// GeneralDefine.m_SB is a shared StringBuilder, so its length is reset to zero before each
		// use.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}{2}{3}", "data: nickname:", nickName, " msg:", strMsg);

		TownScene town = PlayHelper.GetTownScene();
		if(town != null) {
			town.OnTownChat(ack.acctid, ack.message, (int)ack.emoticon);
		}

		ChatUI chat = UIHelper.GetChatUI();
		if(chat != null) {
			if (strMsg.Length > 0) {
				GeneralDefine.m_SB.Length = 0;
				GeneralDefine.m_SB.AppendFormat("{0} : {1}", nickName, strMsg);
				chat.PrintTalk(ChatUI.ChatT.CHANNEL, GeneralDefine.m_SB.ToString (), -1);
			}
		}
		else {
			SDebug.Log("Not Found ChatUI");
		}

		LineChatUI lineChat = UIHelper.GetLineChatUI();
		// The line chat prints the message only when no emoticon is attached; the channel chat
		// above prints any non-empty text.
		if (ack.emoticon == 0)		//emoticon is empty
		{
			if(lineChat != null) {
				lineChat.PrintTalk(ChatUI.ChatT.CHANNEL, nickName, strMsg, string.Empty);
			}
			else {
				SDebug.Log("Not Found ChatUI");
			}
		}
		
		return 1;
	}
}
