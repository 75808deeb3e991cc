// Stands in for the game server's socket side: accepts the client's TCP connections on the chat,
// town, PvP and party addresses and cuts the stream into frames as TcpSendHelper.Serialize writes
// them (int command, int body length, both little-endian, then the protobuf body). Each frame goes
// to TcpCommands; answers go back framed the same way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class TcpGameServer
	{
		readonly TcpCommands m_Commands = new TcpCommands();
		readonly List<string> m_Listening = new List<string>();

		/// <summary>
		/// Listens on host:port; the role names the socket in the log. Two roles on one address
		/// share a listener (the command numbers of the servers do not overlap).
		/// </summary>
		public void Listen(string role, string host, int port)
		{
			if (m_Listening.Contains(host + ":" + port))
			{
				Program.Log("TCP " + role + " shares " + host + ":" + port);
				return;
			}
			TcpListener listener = new TcpListener(Resolve(host), port);
			listener.Start();
			m_Listening.Add(host + ":" + port);
			Program.Log("TCP " + role + " listening on " + host + ":" + port);

			Thread thread = new Thread(() => Accept(listener, role));
			thread.IsBackground = true;
			thread.Start();
		}

		static IPAddress Resolve(string host)
		{
			IPAddress address;
			if (IPAddress.TryParse(host, out address))
				return address;
			return Dns.GetHostAddresses(host)[0];
		}

		void Accept(TcpListener listener, string role)
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				client.NoDelay = true;
				TcpSession session = new TcpSession(role, client);
				Program.Log("TCP " + role + " connected " + session.Endpoint);

				Thread thread = new Thread(() => Read(session));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		void Read(TcpSession session)
		{
			byte[] header = new byte[8];
			try
			{
				while (ReadExactly(session.Stream, header, 8))
				{
					int cmd = BitConverter.ToInt32(header, 0);
					int length = BitConverter.ToInt32(header, 4);
					if (length < 0 || length > 1 << 20)
					{
						Program.Log("TCP " + session.Role + " bad frame length " + length + " from " + session.Who);
						break;
					}
					byte[] body = new byte[length];
					if (!ReadExactly(session.Stream, body, length))
						break;

					lock (Program.Sync)
					{
						m_Commands.Handle(session, cmd, body);
					}
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException) && !(e is ObjectDisposedException))
					Program.Log("TCP " + session.Role + " error from " + session.Who + ": " + e.GetBaseException().Message);
			}

			lock (Program.Sync)
			{
				m_Commands.Closed(session);
			}
			session.Close();
			Program.Log("TCP " + session.Role + " closed " + session.Who);
		}

		static bool ReadExactly(Stream stream, byte[] buffer, int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0)
					return false;
				read += n;
			}
			return true;
		}
	}

	/// <summary>
	/// One client connection and who is on it, as its connect message told (the party and PvP
	/// connects send the name as Base64 of UTF-8, chat and town as plain text; it is kept as sent).
	/// </summary>
	public class TcpSession
	{
		static readonly PBSerializer s_Serializer = new PBSerializer();

		readonly TcpClient m_Client;
		public readonly string Role;
		public readonly NetworkStream Stream;
		public readonly string Endpoint;

		public uint AcctId;
		public string Name = string.Empty;
		public uint Job;
		public uint Level = 1;
		public uint PvpLevel = 1;
		public uint HeadCode;
		public uint FaceCode;
		public uint PicsFlag;
		public string PicsPath = string.Empty;
		public uint GuildId;
		public string GuildName = string.Empty;
		public uint GuildMark1;
		public uint GuildMark2;
		public string VictoryMessage = string.Empty;
		public uint Country;
		public uint Channel = 1;

		public TcpRoom Room;
		public uint Town;
		public Packet.cVector3 Position;
		public Packet.cVector3 Direction;

		public TcpSession(string role, TcpClient client)
		{
			Role = role;
			m_Client = client;
			Stream = client.GetStream();
			Endpoint = client.Client.RemoteEndPoint.ToString();
		}

		public string Who
		{
			get { return AcctId > 0 ? "acct " + AcctId : Endpoint; }
		}

		public void Send<T>(Packet.CMD cmd, T message)
		{
			byte[] body;
			using (MemoryStream ms = new MemoryStream())
			{
				s_Serializer.Serialize(ms, message);
				body = ms.ToArray();
			}
			Program.Log("TCP " + Role + " -> " + (int)cmd + " " + cmd + " to " + Who + " " + Program.Short(LitJson.JsonMapper.ToJson(message)));
			SendFrame((int)cmd, body);
		}

		public void SendFrame(int cmd, byte[] body)
		{
			byte[] frame = new byte[8 + body.Length];
			BitConverter.GetBytes(cmd).CopyTo(frame, 0);
			BitConverter.GetBytes(body.Length).CopyTo(frame, 4);
			body.CopyTo(frame, 8);
			try
			{
				Stream.Write(frame, 0, frame.Length);
			}
			catch (Exception e)
			{
				Program.Log("TCP " + Role + " cannot send to " + Who + ": " + e.GetBaseException().Message);
			}
		}

		public static T Read<T>(byte[] body)
		{
			using (MemoryStream ms = new MemoryStream(body))
			{
				return (T)s_Serializer.Deserialize(ms, null, typeof(T));
			}
		}

		public void Close()
		{
			m_Client.Close();
		}
	}
}
