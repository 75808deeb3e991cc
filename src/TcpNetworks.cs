using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;

using Packet;


class TcpNetworks {
	// 客户端Socket
	Socket _clientSocket;
	// 定义接收和发送的缓冲数据
	private const int bufferSize = 1024*8;

	private byte[] recvBuffer = new byte[bufferSize];

	private Thread _thread;
	
	private TcpDispatcher ii = new TcpDispatcher();

	private static TcpNetworks instance;
	public static TcpNetworks Instance { get {
			if(instance == null) instance = new TcpNetworks();
			return instance;
		}
	}
	
	// 定义继续连接标识和重连间隔时间。
	public const int CONNECTION_TIMEOUT = 3;

	// 定义网络连接状态标识
	public enum ConnectionState {
		Disconnected, Connecting, Connected, Disconnecting
	}

	// 定义连接状态
	protected ConnectionState _connectionState = ConnectionState.Disconnected;

	public ConnectionState GetConnectState(){return _connectionState;}

	public enum ConnectT {
		None = -1,
		Min,
		// 로비 참여
		PVP_JOINROOM = 5,
		// 1:1 대결
		PVP_PRIVATEMATCHING = 6,
		// 던전 참여
		PARTY_JOINROOM = 7,
		// 던전 생성
		PARTY_CREATEROOM = 8,
		// 로비 생성
		PVP_CREATEROOM = 9,
		// 타운
		ENTER_TOWN = 10,
		// 길드파티
		PVP_GVG = 11,
		Max,
	}
	private ConnectT callback_step = ConnectT.None;
	private int reconnectCount_ = 0;
	
	// 异步连接同步
	public static ManualResetEvent connectDone = new ManualResetEvent(false);
	public static ManualResetEvent disconnectDone = new ManualResetEvent(false);
	
	private Queue<MemoryStream> queueData = new Queue<MemoryStream>();
	
	// 讯息锁
	private static object Locker = new object();
	private static object outLocker = new object();
    MemoryStream outStream_;
    MemoryStream bufferStream_; //buffer
    private int  leftPacketSize_; //未处理完剩余的包长度
	
	private string ip_ = string.Empty;
	private int port_ = 0;
	private object[] params_ = new object[10];

	private EnumDefine.SubLanguage m_Backup_ChatCountry;
	MemoryStreamPool        m_MemoryStreamPool = new MemoryStreamPool();

	private TcpNetworks(){
		m_Backup_ChatCountry = EnumDefine.SubLanguage.None;
	}
	
	internal static bool writeDot(IAsyncResult ar) {
		// none == false
		if (ar == null) {
			return false;
		}
		
		// send success
		int cnt = 0;
		// Polls every 100 ms and gives up after 101 sleeps, about 10.1 seconds.
		while(!ar.IsCompleted){
			// 0.1*100 sec 까지만 wait..
			if(cnt++ > 100){ 
				return false;
			}
			Thread.Sleep(100);
		}
		
		return true;
	}
	/// <summary>
	/// Must run before SendQ, Flush or any receive, since the streams and the pool are created only
	/// here.
	/// </summary>
	public void InitMemoryStream() {

		lock (outLocker)
        {
            outStream_ = new MemoryStream(81920);
        }
		
		lock (Locker)
        {
			queueData.Clear();

            bufferStream_ = new MemoryStream(81920 * 2);
			m_MemoryStreamPool.Init(81920 * 2, 5, 1);
        }
		
        leftPacketSize_ = 0;			
	}
	
    /// <summary>
    /// Needs InitMemoryStream to have run first, since bufferStream_ and outStream_ start as null.
    /// </summary>
    public void ClearBufferStream()
    {
		Array.Clear(recvBuffer, 0, recvBuffer.Length);
		
		lock (Locker)
        {
			queueData.Clear();
			
            bufferStream_.Seek(0, SeekOrigin.Begin);
            bufferStream_.SetLength(0);
        }

		lock (outLocker)
        {
			outStream_.Seek(0, SeekOrigin.Begin);
			outStream_.SetLength(0);
        }

        leftPacketSize_ = 0;
    }

	public void InitNetThread(int port, string ip) {
		if (_connectionState != ConnectionState.Connected) {
			ThreadStart tstart = delegate() {
				Connect(port, ip);
			};

			_thread = new Thread(tstart);
			_thread.Start();
		}
	}

	public string GetIP() {
		string hostName = Dns.GetHostName();
		IPHostEntry ipHost = Dns.GetHostEntry(hostName);

		IPAddress[] addr = ipHost.AddressList;

		// Returns the last address in the host's list; an empty list throws.
		return addr[addr.Length-1].ToString();
	}

	public void setParam(ConnectT step, params object[] v) {
		callback_step = step;

		if (callback_step == ConnectT.ENTER_TOWN) {
			if(GeneralDefine.m_bUseChatCountry){
				// Read once here; later reconnects to town reuse this value.
				m_Backup_ChatCountry = (EnumDefine.SubLanguage)PlayerPrefs.GetInt("Chat_Lang", 3);
			}else{
				m_Backup_ChatCountry = EnumDefine.SubLanguage.Min;
			}
		}

		// v any type
		for(int i=0; i<v.Length; ++i) {
			// Only the first v.Length slots are overwritten; the rest keep earlier values, and
			// more than 10 arguments throws IndexOutOfRangeException.
			params_[i] = v[i];
		}
	}

	public void setIpPort(int port, string ip) {
		port_ = port;
		ip_ = ip;
	}

	public void InitConnect(ConnectT step, int port, string ip, params object[] v) {
		UIHelper.TcpConnecting(true);
		reconnectCount_ = 0;

		// recvbuf
		ClearBufferStream();
		setParam(step,v);

		IPAddress[] ipa = Dns.GetHostAddresses(ip);
		// The socket family follows the first resolved address; an empty result throws
		// IndexOutOfRangeException.
		if (ipa[0].AddressFamily == AddressFamily.InterNetworkV6) {
			SDebug.Log("IPv6");
			_clientSocket = new Socket(AddressFamily.InterNetworkV6,SocketType.Stream,ProtocolType.Tcp);
		}else {
			SDebug.Log("IPv4");
			_clientSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
		}
		
		// reconnect info
		port_ = port;
		ip_ = ip;
		
		Connect(port, ip);
	}
	public void ReConnect() {
		// socket create
		IPAddress[] ipa = Dns.GetHostAddresses(ip_);
		if (ipa[0].AddressFamily == AddressFamily.InterNetworkV6) {
			SDebug.Log("IPv6");
			_clientSocket = new Socket(AddressFamily.InterNetworkV6,SocketType.Stream,ProtocolType.Tcp);
		}else {
			SDebug.Log("IPv4");
			_clientSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
		}
		
		Connect(port_, ip_);
	}

	public void Connect(int port, string ip) {
		try {
				
			IPAddress[] ipa = Dns.GetHostAddresses(ip);
			
			// (_clientSocket == null) socket error , re initialize
			if(_clientSocket == null){
				SDebug.Log("[onconnect game reinit]");
				
				// socket create
				if (ipa[0].AddressFamily == AddressFamily.InterNetworkV6) {
					SDebug.Log("IPv6");
					_clientSocket = new Socket(AddressFamily.InterNetworkV6,SocketType.Stream,ProtocolType.Tcp);
				}else {
					SDebug.Log("IPv4");
					_clientSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
				}
			}
			
			// wait
			connectDone.Reset();
			_connectionState = ConnectionState.Connecting;
				
			_clientSocket.BeginConnect(ipa, port, OnConnected, _clientSocket);
			// Blocks the caller until OnConnected signals; InitNetThread runs Connect on its own
			// thread so its caller does not wait here.
			connectDone.WaitOne();
		}
		catch(SocketException se) {
			connectDone.Set();
			_connectionState = ConnectionState.Disconnected;
			if(_clientSocket != null) { _clientSocket.Close(); _clientSocket = null; }
			SDebug.Log("[connect sock error]:{0} msg:{1}" + se.Source + se.Message);
			
			// Retries later with the stored step and params_, as a failed OnConnected does.
			ReConnectLater();
		}
	}
	
	// Reconnects after CONNECTION_TIMEOUT seconds on a thread of its own, at most
	// CONNECTION_TIMEOUT times in a row.
	private void ReConnectLater() {
		if (reconnectCount_++ < CONNECTION_TIMEOUT) {
			new Thread(delegate() {
				Thread.Sleep(CONNECTION_TIMEOUT * 1000);
				ReConnect();
			}).Start();
		}
	}
	
	private void OnConnected(IAsyncResult ar) {
		try {
			// 触发连接成功回调
			Socket handler = (Socket)ar.AsyncState;
			handler.EndConnect(ar);
			// connectDone is released as soon as the socket connects, before the join or create
			// messages below are sent.
			connectDone.Set();
			reconnectCount_ = 0;
			_connectionState = ConnectionState.Connected;
			_clientSocket = handler;
			// This connect's own socket: a disconnect on another thread may drop _clientSocket.
			handler.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
			// 所有完成连接的客户端都可以接收服务器端passive发来的消息
			handler.BeginReceive(recvBuffer, 0, recvBuffer.Length, 0, OnReceived, handler);
			if (callback_step == ConnectT.ENTER_TOWN) {
				TcpSendHelper.Instance.sendMsg_ConnectTownServer(m_Backup_ChatCountry);
			}else
			if (callback_step == ConnectT.PARTY_CREATEROOM) {
				TcpSendHelper.Instance.sendMsg_ConnectGameServer();
				// These casts unbox, so each params_ entry must be boxed as exactly the listed
				// type; an int given where uint is expected throws InvalidCastException, which the
				// SocketException handler does not catch.
				TcpSendHelper.Instance.sendMsg_CreateRoom(
					(int)params_[0],
				    (int)params_[1],
					(string)params_[2],
					(string)params_[3],
					(EnumDefine.StageClearT)params_[4]
					);
			}else 
			if (callback_step == ConnectT.PARTY_JOINROOM) {
				TcpSendHelper.Instance.sendMsg_ConnectGameServer();
				TcpSendHelper.Instance.sendMsg_JoinRoom(
					(uint)params_[0],
					(uint)params_[1],
					(uint)params_[2],
					(bool)params_[3]
					);
			}else
			if (callback_step == ConnectT.PVP_CREATEROOM) {
				TcpSendHelper.Instance.sendMsg_ConnectPvPServer();
				TcpSendHelper.Instance.sendMsg_PvPCreateRoom((int)params_[0]);
				
			}else 
			if (callback_step == ConnectT.PVP_PRIVATEMATCHING) {
				TcpSendHelper.Instance.sendMsg_ConnectPvPServer();
				TcpSendHelper.Instance.sendMsg_PvPPrivateMatching((int)params_[0]);
			}else 
			if (callback_step == ConnectT.PVP_JOINROOM) {
				TcpSendHelper.Instance.sendMsg_ConnectPvPServer();
				TcpSendHelper.Instance.sendMsg_PvPJoinRoom((uint)params_[0], (uint)params_[1]);
			}else 
			if (callback_step == ConnectT.PVP_GVG) {
				TcpSendHelper.Instance.sendMsg_ConnectPvPServer();
				TcpSendHelper.Instance.sendMsg_GvGJoin((uint)params_[0]);
			}
		}
		catch(SocketException se) {
			connectDone.Set();
			_connectionState = ConnectionState.Disconnected;
			if(_clientSocket != null) { _clientSocket.Close(); _clientSocket = null; }
			
			ReConnectLater();
			SDebug.Log("[onconnect sock error]:{0} msg:{1}" + se.Source + se.Message);
		}
		// The caller goes on once connectDone is set: a disconnect it makes at once closes the
		// socket under the rest of this setup (ObjectDisposedException, or a send meeting the
		// dropped socket), which then must not take the closed socket back. Nothing may leave this
		// callback's thread.
		catch(Exception e) {
			connectDone.Set();
			((Socket)ar.AsyncState).Close();
			if(_clientSocket == (Socket)ar.AsyncState) { _clientSocket = null; _connectionState = ConnectionState.Disconnected; }
			SDebug.Log("[onconnect error]:{0} msg:{1}" + e.Source + e.Message);
		}
	}
	
	public void Disconnect(ConnectT step = ConnectT.Min) {
		// The socket as it is now: the network callbacks on other threads may drop _clientSocket
		// meanwhile.
		Socket socket = this._clientSocket;
		if(socket != null)
		{
			try {
				disconnectDone.Reset();
				// The step stored here decides in OnDisconnect whether to reconnect.
				callback_step = step;
				
				// Disconnecting is set before the shutdown: the shutdown ends the pending read at
				// once, and OnReceived, seeing the state still connected, would close the socket
				// under the BeginDisconnect below.
				_connectionState = ConnectionState.Disconnecting;
				socket.Shutdown(SocketShutdown.Both);
				
				socket.BeginDisconnect(true, OnDisconnect, socket);
				// Waits at most 10 seconds for OnDisconnect to signal.
				disconnectDone.WaitOne(10000);
			}
			catch(SocketException se) {
				disconnectDone.Set();
				_connectionState = ConnectionState.Disconnected;
				if(_clientSocket != null) { _clientSocket.Close(); _clientSocket = null; }
				SDebug.Log("[disconnect sock error]:{0} msg:{1}" + se.Source + se.Message);
			}
			// A socket a network callback closed meanwhile (a read that ended, a connect cut short).
			catch(ObjectDisposedException) {
				disconnectDone.Set();
				_connectionState = ConnectionState.Disconnected;
				if(_clientSocket == socket) { _clientSocket = null; }
			}
		}
	}
	
	private void OnDisconnect(IAsyncResult ar) {
		try {
			Socket handler = (Socket)ar.AsyncState;
			handler.EndDisconnect(ar);
			
			if(handler.Connected)
				SDebug.Log("still tcp game server connected");
			else
				SDebug.Log("tcp game server  disconnected");

			// This disconnect's own link; a newer one in _clientSocket (Disconnect may have given up
			// waiting, or ended in its catch) stays as it is.
			handler.Close();
			if(_clientSocket == handler) { _clientSocket = null; _connectionState = ConnectionState.Disconnected; }
			disconnectDone.Set();

			// Only these three steps reconnect; Disconnect's default step of Min closes for good.
			if (callback_step == ConnectT.PARTY_JOINROOM) {
				SDebug.Log("tcp game server reconnecting");
				ReConnect();
			}else if (callback_step == ConnectT.PVP_JOINROOM) {
				ReConnect();
			}else if (callback_step == ConnectT.ENTER_TOWN) {
				ReConnect();
			}
			
		}
		catch(SocketException se) {
			disconnectDone.Set();
			SDebug.Log("[ondisconnect sock error]:{0} msg:{1}" + se.Source + se.Message);
		}
		catch(Exception e) {
			disconnectDone.Set();
			SDebug.Log("[ondisconnect error]:{0} msg:{1}" + e.Source + e.Message);
		}
	}


	/// <summary>
	/// Receives the data.
	/// </summary>
	
	private void OnReceived(IAsyncResult ar) {
		if (ar == null) {
			return;
		}
		
		Socket client = (Socket)ar.AsyncState;
		if (client == null) {
			return;
		}
		
		if (client.Connected == false) {
			return;
		}
		
		// Once a disconnect has started, the pending read is dropped without EndReceive and no new
		// receive is started.
		if (_connectionState == ConnectionState.Disconnected || _connectionState == ConnectionState.Disconnecting) {
			return;
		}
		
		try {
			int bytesRead = client.EndReceive(ar);

			if (GeneralDefine.m_DebugNetMsg)
			{
				SDebug.Log("NetCheck - bytesRead : " + bytesRead);
			}
			
			if (bytesRead > 0) {
				int msgLength = 0;
				int savePos = 0;

				lock (Locker)
				{
				    // recvBuffer is reused by the next BeginReceive, so its bytes are copied into
				    // bufferStream_ before receiving is re-armed.
				    bufferStream_.Write(recvBuffer, 0, bytesRead);					
				}

				for (; ; )
				{
				    int msgID = 0;
					bool isValidStream = false;

					lock (Locker)
					{
						// On success savePos points at the message start and msgID is used as that
						// message's byte count; on failure the partial tail stays buffered until
						// more bytes arrive.
						isValidStream = ProtocolParser.isValidStream(bufferStream_, ref savePos, ref msgID, EnumDefine.CheckNetType.TCP);
					}

					if (isValidStream)
					{
						MemoryStream ms = null;
						lock (Locker)
						{
							ms = m_MemoryStreamPool.Pop();
							bufferStream_.Seek(savePos, SeekOrigin.Begin);
							ms.Write(bufferStream_.GetBuffer(), savePos, msgID);
							ms.SetLength(msgID);
							savePos += msgID;
							queueData.Enqueue(ms);
			                
							msgLength += msgID;
							leftPacketSize_ = (int)bufferStream_.Length - msgLength;

							if (leftPacketSize_ == 0)
							{
								bufferStream_.Seek(0, SeekOrigin.Begin);
								bufferStream_.SetLength(0);

								break;
							}
						}
					}
					else
					{
						lock (Locker)
						{
							leftPacketSize_ = (int)bufferStream_.Length - msgLength;
						}
						break;
					}
				}

				if (leftPacketSize_ > 0) {
					lock (Locker) {
						bufferStream_.Seek(0, SeekOrigin.Begin);
						// Moves the unparsed tail to the front of the buffer. Example: 100 bytes
						// held and messages of 30 and 50 taken, so msgLength is 80; bytes 80..99
						// become 0..19 and the length is set to 20, ready for the next read to
						// append after them.
						bufferStream_.Write(bufferStream_.GetBuffer(), msgLength, leftPacketSize_);
						bufferStream_.SetLength(leftPacketSize_);
					    if (GeneralDefine.m_DebugNetMsg)
					    {
					        SDebug.Log("NetCheck - recvLength :  " + msgLength + ", leftPacketSize : " + leftPacketSize_);
					    }
					}
				}
				
				// Receiving is re-armed only here, after the read is framed; the zero-byte and
				// exception paths end the receive loop for this socket. It is re-armed on this read's
				// own socket: a disconnect on another thread may have dropped _clientSocket meanwhile.
				client.BeginReceive(recvBuffer, 0, recvBuffer.Length, 0, OnReceived, client);
			}
			else {
				// connectted trigger disconnect
				// A zero-byte read means the peer closed the connection; no reconnect is attempted
				// from here. This read's own link ends; a newer one in _clientSocket stays as it is.
				client.Close();
				if (_clientSocket == client) {
                    _clientSocket = null;
					_connectionState = ConnectionState.Disconnected;
				}
			
				SDebug.Log("tcp game srv recv null!!!.... disconnected??");
			}
		}
		catch(SocketException se) {
			client.Close();
			if (_clientSocket == client) {
				_clientSocket = null;
				_connectionState = ConnectionState.Disconnected;
			}

			SDebug.Log("[onrecv sock error]:{0} msg:{1}" + se.Source + se.Message);
		}
		// The socket closed under this read by a disconnect on another thread, which has set the
		// state: the receive loop ends.
		catch(ObjectDisposedException) {
			SDebug.Log("[onrecv] socket closed by a disconnect");
		}
	}
	
	public void Send(byte[] data) {
		if (_clientSocket == null) {
			return;
		}
		if (data == null || data.Length == 0) {
			return;
		}
		
		if (GeneralDefine.m_DebugNetMsg)
		{
			int cmd = BitConverter.ToInt32(data, 0);
			if (cmd == 0)
			{
				SDebug.Log("SendT_TCP_Send Error - cmd : " + cmd + " , dataLen : " + data.Length);
				return;
			}
			int len = BitConverter.ToInt32(data, 4);
			if (len == 0 && cmd != 2998)
			{
				SDebug.Log("SendT_TCP Send Error Len - cmd : " + cmd + ", Len : " + len + ", dataLen : " + data.Length);
				return;
			}
		}
		
		try {
			// Begin sending the data to the remote device.
			if (_clientSocket.Connected)
				_clientSocket.BeginSend(data, 0, data.Length, 0, null, null);
		}
		catch(SocketException se) {
			SDebug.Log("[send sock error]:{0} msg:{1}" + se.Source + se.Message);
		}
	}

	public void SendQ(byte[] data) {
		
		if (_clientSocket == null) {
			return;
		}
		if (data == null || data.Length == 0) {
			return;
		}
		
		if (GeneralDefine.m_DebugNetMsg)
		{
			int cmd = BitConverter.ToInt32(data, 0);
			if (cmd == 0)
			{
				SDebug.Log("SendT_TCP_SendQ Error - cmd : " + cmd + " , dataLen : " + data.Length);
				return;
			}
			int len = BitConverter.ToInt32(data, 4);
			if (len == 0 && cmd != 2998)
			{
				SDebug.Log("SendT_TCP_SendQ Error Len - cmd : " + cmd + ", Len : " + len + ", dataLen : " + data.Length);
				return;
			}
			SDebug.Log("SendT_TCP_SendQ Len - cmd : " + cmd + ", Len : " + len + ", dataLen : " + data.Length);
		}

		lock (outLocker)
		{
			// Queued bytes leave only when Flush runs, while Send goes out at once, so the two
			// paths can reach the server out of order.
			outStream_.Write(data, 0, data.Length);
		}
	}
	
	public void SendCallback(IAsyncResult ar) {
		try {
			if (ar == null) {
				return;
			}
			Socket client = (Socket)ar.AsyncState;
			client.EndSend(ar);
		}
		catch(SocketException se) {
			SDebug.Log("[onsend sock error]:{0} msg:{1}" + se.Source + se.Message);
		}
	}

	public void Flush() {
		lock (outLocker) {
			// You should call InitMemoryStream at StrategyData ++
			if (outStream_ == null)
				return;
			// no more data to send
			if (outStream_.Length <= 0) {
				return;
			}
		}

		if (_clientSocket == null) {
			return;
		}

		// RelayPacketFlush가 맨뒤에 있어야함
		TcpSendHelper.Instance.sendMsg_RelayFlush();

		lock (outLocker) {
			if (GeneralDefine.m_DebugNetMsg)
			{
				SDebug.Log("SendT_TCP_SendQ Flush - outStream_ Len : " + outStream_.Length);
			}
		}

		try {
			// If the socket is not connected the batch is kept and goes out with a later Flush.
			lock (outLocker) {
				// Begin sending the data to the remote device.
				if (_clientSocket.Connected)
				{
					// ToArray copies the batch because outStream_ is emptied right after
					// BeginSend, before the asynchronous send has read it.
					_clientSocket.BeginSend(outStream_.ToArray(), 0, (int)outStream_.Length, 0, null, null);

					outStream_.Seek(0, SeekOrigin.Begin);
					outStream_.SetLength(0);
				}
			}
		}
		catch(SocketException se) {
			SDebug.Log("[flush sock error]:{0} msg:{1}" + se.Source + se.Message);
		}
	}

	public void FlushQueue() {
		MemoryStream ms = null;
		// The whole drain runs under Locker, so OnReceived on the socket thread waits until all
		// queued messages are dispatched.
		lock (Locker) {
			for (; ; ) {
				if (queueData.Count <= 0) {
					return;
				}

				ms = queueData.Dequeue();
				if (ms != null)
				{
					int msgId = 0;
					int MessageIDOutValue = 0;
					msgId = ProtocolParser.getMessageIDFromStream(ref ms, ref MessageIDOutValue, EnumDefine.CheckNetType.TCPFLUSH);
					if (msgId == 0)
					{
						m_MemoryStreamPool.Push(ms);
						continue;
					}
					// Each queued message must be an 8-byte header (command, then body length, as
					// Send reads them at offsets 0 and 4) plus the body; a size that disagrees is
					// dropped.
					if (MessageIDOutValue + 8 != ms.Length)
					{
						SDebug.Log("NetCheck - Flush Len Error : HeaderLen : " + (MessageIDOutValue + 8) + ", ms.Length : " + ms.Length);
						m_MemoryStreamPool.Push(ms);
						continue;
					}

					// A message with an empty body is not dispatched, but its stream is still
					// pooled.
					if (MessageIDOutValue > 0)
					{
						if (this.ii.Dispatch(msgId, ms) == null)
						{
							SDebug.Log("not found packet cmd");
						}
					}

					// Every stream goes back to the pool after dispatch, so handlers must not keep
					// ms after Dispatch returns.
					m_MemoryStreamPool.Push(ms);
				}
				else
				{
					UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, "Tcp FlushQueue NULL", 0f);
					// A null entry stops the drain; later messages stay queued for the next call.
					break;
				}
			}
		}
	}
}
