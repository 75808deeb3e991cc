// Scratch experiments of jobs-D (to be removed).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using GameServer;
using UnityEngine;
using Xunit;

public class JobsDScratch
{
	sealed class Rival : IDisposable
	{
		readonly TcpClient m_Client = new TcpClient();
		public readonly StringWriter Log = new StringWriter();

		public Rival()
		{
			m_Client.Connect(NetworkHelper.tcpippvp_, NetworkHelper.tcppvpport_);
		}

		public void Send<T>(Packet.CMD cmd, T message)
		{
			byte[] frame = TcpSendHelper.Instance.Serialize((int)cmd, message);
			m_Client.GetStream().Write(frame, 0, frame.Length);
		}

		public void Dispose()
		{
			m_Client.Close();
		}
	}

	[Fact]
	public void ScratchLobbyPvP()
	{
		TextWriter error = Console.Error;
		StringWriter captured = new StringWriter();
		Console.SetError(captured);
		StringWriter log = new StringWriter();
		try
		{
			Game.LogIn();
			log.WriteLine("logged in " + PlayerDataManager.GetNickName());
			Game.LoadScene("03_LobbyScene");
			Game.RunUntil(() => false, 1f);
			HttpSendHelper.Instance.SendMsg_PvPPrivateInfo();
			Game.RunUntil(() => PlayerDataManager.GetPvP11RemainTimeForPVPOpen() > 0, 3f);
			GameObject src = null, obj = null;
			UIHelper.LoadPrefabUIEx(EngineHost.Find("UI Root/Camera").transform, ref src, ref obj, "UIs/__Basic/__LobbySceneUI/", "PF_PVP_Private", "BasicUI.unity3d");
			obj.SetActive(true);
			Game.RunUntil(() => false, 0.5f);
			log.WriteLine("pvp ui " + (EngineHost.Find("PF_PVP_Private") != null) + " tickets " + PlayerDataManager.GetPvP11PlayCount() + " remain " + PlayerDataManager.GetPvP11RemainTimeForPVPOpen());
			obj.GetComponent<PvpPrivateUI>().PushStartBtn();
			Game.RunUntil(() => Application.loadedLevelName == "07_PvPMatchScene", 3f);
			log.WriteLine("scene " + Application.loadedLevelName);
			Game.RunUntil(() => false, 3f);
			using (Rival rival = new Rival())
			{
				Packet.ConnectPvPServerReq connect = new Packet.ConnectPvPServerReq();
				connect.acctid = 5001;
				connect.job = (uint)EnumDefine.JobT.AC;
				connect.level = 7;
				connect.name = Convert.ToBase64String(Encoding.UTF8.GetBytes("Rival"));
				connect.picspath = string.Empty;
				connect.victorymsg = string.Empty;
				connect.guildname = string.Empty;
				rival.Send(Packet.CMD.C_PVP_CONNECT_SERVER, connect);
				Packet.PvPPrivateMatchingReq matching;
				matching.gametype = 4;
				rival.Send(Packet.CMD.C_PVP_PRIVATE_MATCHING, matching);
				Game.RunUntil(() => PlayerDataManager.GetGamePlayerInfoList().Count > 0, 3f);
				log.WriteLine("enemy " + PlayerDataManager.GetGamePlayerInfoList().Count + " " + (PlayerDataManager.GetGamePlayerInfoList().Count > 0 ? PlayerDataManager.GetGamePlayerInfo(0).m_NickName : ""));
				Game.RunUntil(() => false, 8f);
				Packet.PvPGameStartReq start;
				start.gametype = (uint)EnumDefine.GameModeT.PVP_PRIVATE;
				rival.Send(Packet.CMD.C_PVP_GAME_START, start);
				Game.RunUntil(() => Application.loadedLevelName == "06_PvPScene", 5f);
				log.WriteLine("scene " + Application.loadedLevelName + " tickets " + PlayerDataManager.GetPvP11PlayCount());
				Packet.PvPGameLoadedReq loaded = new Packet.PvPGameLoadedReq();
				loaded.loaded = 1;
				loaded.skilllist = "-1;-1;-1;-1;";
				rival.Send(Packet.CMD.C_PVP_GAME_LOADED, loaded);
				Game.RunUntil(() => false, 2f);
				GameObject pvpScene = EngineHost.Find("_PvPScene");
				log.WriteLine("allready " + (pvpScene != null && pvpScene.GetComponent<PvPScene>().IsPlayerAllReady()));
				pvpScene.GetComponent<PvPScene>().GiveupGame();
				Game.RunUntil(() => Application.loadedLevelName == "03_LobbyScene", 5f);
				log.WriteLine("scene " + Application.loadedLevelName + " plays " + PlayerDataManager.GetPvP11AcumPlayCount() + " ls " + PlayerDataManager.GetPvP11LoseStreak());
			}
		}
		finally
		{
			Console.SetError(error);
			File.WriteAllText("/tmp/jobsD_scratch.txt", log.ToString() + "\n----errors----\n" + captured.ToString());
		}
	}
}
