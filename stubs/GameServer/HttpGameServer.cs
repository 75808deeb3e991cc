// Stands in for the game server's HTTP front: takes the PPJDT envelope that the client's HttpClient
// posts as JSON ({status, cmd, seqno, data}), has HttpCommands answer the command, and writes the
// reply envelope {status, cmd, flg, seqno, data} as UTF-8 JSON in Base64, the form Crypto.DecryptData
// reads. The HTTP status itself is always 200; the command's status travels in the envelope.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
	public class HttpGameServer
	{
		/// <summary>
		/// The reply envelope; flg 1 tells the client to take seqno as its next sequence number.
		/// </summary>
		class ReplyEnvelope
		{
			public int status;
			public int cmd;
			public int flg;
			public string seqno;
			public object data;
		}

		readonly HttpListener m_Listener = new HttpListener();
		readonly HttpCommands m_Commands = new HttpCommands();

		public HttpGameServer(string prefix)
		{
			m_Listener.Prefixes.Add(prefix);
		}

		public void Start()
		{
			m_Listener.Start();
			Thread thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		void Run()
		{
			while (true)
			{
				HttpListenerContext context = m_Listener.GetContext();
				try
				{
					Serve(context);
				}
				catch (Exception e)
				{
					Program.Log("HTTP error: " + e.GetBaseException().Message);
					try
					{
						context.Response.Abort();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		void Serve(HttpListenerContext context)
		{
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}

			ReplyEnvelope reply = new ReplyEnvelope();
			HttpReply answer;
			JsonData request = null;
			try
			{
				request = JsonMapper.ToObject(body);
			}
			catch (JsonException)
			{
			}

			if (request == null || !request.IsObject || !((IDictionary)request).Contains("cmd") || !request["cmd"].IsInt)
			{
				Program.Log("HTTP <- not an envelope: " + Program.Short(body));
				answer = HttpReply.Error(HttpCommands.StatusBadRequest);
			}
			else
			{
				reply.cmd = (int)request["cmd"];
				JsonData data = ((IDictionary)request).Contains("data") ? request["data"] : null;
				Program.Log("HTTP <- " + reply.cmd + " " + (Command)reply.cmd + " " + Program.Short(data == null ? "null" : data.ToJson()));
				answer = m_Commands.Answer(reply.cmd, data);
				reply.seqno = NextSeqNo(((IDictionary)request).Contains("seqno") ? request["seqno"] : null);
			}

			reply.status = answer.Status;
			reply.flg = answer.Status == HttpCommands.StatusOk ? 1 : 0;
			reply.data = answer.Data;
			if (reply.seqno == null)
				reply.seqno = string.Empty;

			string json = JsonMapper.ToJson(reply);
			Program.Log("HTTP -> " + reply.cmd + " " + (Command)reply.cmd + " status " + reply.status + " " + (reply.data == null ? "null" : Program.Short(JsonMapper.ToJson(reply.data))));

			byte[] bytes = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
			context.Response.StatusCode = 200;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.OutputStream.Close();
		}

		/// <summary>
		/// The sequence number after the request's: its number plus one (an empty or unreadable one
		/// counts as 0).
		/// </summary>
		static string NextSeqNo(JsonData seqno)
		{
			long number = 0;
			if (seqno != null)
			{
				if (seqno.IsString)
					long.TryParse((string)seqno, out number);
				else if (seqno.IsInt)
					number = (int)seqno;
				else if (seqno.IsLong)
					number = (long)seqno;
			}
			return (number + 1).ToString();
		}
	}
}
