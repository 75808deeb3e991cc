using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Singleton chat link. Receive callbacks split bytes into whole messages and queue them.
/// FlushQueue drains the queue and dispatches. Locker guards the queue and bufferStream_.
/// </summary>
public class TcpChatNetworks
{

    public const int CONNECTION_TIMEOUT = 3;

	private static TcpChatNetworks instance;
    private const int bufferSize = 8192;
	
    private byte[] recvBuffer = new byte[bufferSize];
    private Socket _clientSocket;

    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting
    }
    protected ConnectionState _connectionState = ConnectionState.Disconnected;

    public static ManualResetEvent connectDone = new ManualResetEvent(false);
    public static ManualResetEvent disconnectDone = new ManualResetEvent(false);

	private TcpDispatcher ii = new TcpDispatcher();

    private MemoryStream bufferStream_;
    private int leftPacketSize_ = 0;

    public int heartbeatCount_ = 0;

    private static object Locker = new object();

    Queue<MemoryStream> queueData = new Queue<MemoryStream>();

    private int callback_step = 0;

    //------------------------------------------------------- 
	/// <summary> 
	/// Instance. 
	/// </summary> 
    public static TcpChatNetworks Instance{ 
        get { 
            if (instance == null) { 
                instance = new TcpChatNetworks(); 
            } 
            return instance; 
        } 
    }

    private EnumDefine.SubLanguage m_Backup_ChatCountry = EnumDefine.SubLanguage.None;
    MemoryStreamPool m_MemoryStreamPool = new MemoryStreamPool();

    //------------------------------------------------------- 
        
	/// <summary> 
	/// TcpChatNetworks constructor 
	/// </summary> 
	private TcpChatNetworks() 
	{
    }

    public void SetConnectState(ConnectionState s)
    {
        _connectionState = s;
    }

    public ConnectionState GetConnectState()
    {
        return _connectionState;
    }
        
	/// <summary> 
	/// Init Memory Stream. 
	/// </summary> 
    public void InitMemoryStream()
    {
        // Must run before ClearBufferStream, InitConnect or any receive, since those use
        // bufferStream_ and the pool.
        lock (Locker)
        {
            queueData.Clear();

            bufferStream_ = new MemoryStream(bufferSize);
            m_MemoryStreamPool.Init(bufferSize, 5, 1);
        }
        leftPacketSize_ = 0;
    }
	/// <summary> 
	/// ReSet buffer data.
	/// </summary>
    public void ClearBufferStream()
    {
        Array.Clear(recvBuffer, 0, recvBuffer.Length);

        lock (Locker)
        {
            queueData.Clear();

            bufferStream_.Seek(0, SeekOrigin.Begin);
            bufferStream_.SetLength(0);///추가하기전에 스트림내용을 리셋해준다.
        }

        leftPacketSize_ = 0;
    }
	/// <summary> 
	/// If is Connection State
	/// </summary>
	public bool isConnectedState () {
		if(_clientSocket == null)
			return false;
		// Readable with 0 bytes available means the peer closed the link. Not Connected also
		// counts as down.
		return !((_clientSocket.Poll(1000, SelectMode.SelectRead) && (_clientSocket.Available == 0)) || !_clientSocket.Connected);
	}
	
	public void InitConnect (int step) {

        if (GeneralDefine.m_bUseChatCountry)
        {
            // The saved chat language is read back; value 3 is used when none was saved.
            m_Backup_ChatCountry = (EnumDefine.SubLanguage)PlayerPrefs.GetInt("Chat_Lang", 3);
        }
        else 
        {
            m_Backup_ChatCountry = EnumDefine.SubLanguage.Min;
        }


        // Drop bytes left from an earlier link so a partial message is never glued onto the new
        // one.
        ClearBufferStream();

        callback_step = step;

		SDebug.Log("dns:" + NetworkHelper.tcpipchat_);
        IPAddress[] ips = Dns.GetHostAddresses(NetworkHelper.tcpipchat_);
        // The socket family follows the first resolved address.
        if (ips[0].AddressFamily == AddressFamily.InterNetworkV6)
        {
            SDebug.Log("IPv6");
            _clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
        }
        else
        {
            SDebug.Log("IPv4");
            _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }
		
		Connect();
	}

	public void Connect () {
		try {
      		IPAddress[] ips = Dns.GetHostAddresses(NetworkHelper.tcpipchat_); 
            
			
            if (_clientSocket == null)
			{
				SDebug.Log("[onconnect chat reinit]");
				if (ips[0].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    SDebug.Log("IPv6");
                    _clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    SDebug.Log("IPv4");
                    _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
			}
			
	        connectDone.Reset();
            _connectionState = ConnectionState.Connecting;
                        
            // The whole address list is passed, so the connect can try every resolved address.
            _clientSocket.BeginConnect(ips, NetworkHelper.tcpchatport_, new AsyncCallback(OnConnected), _clientSocket);
			// Blocks the caller until OnConnected or a failure path sets connectDone.
			connectDone.WaitOne();
		} catch (SocketException e) {
            connectDone.Set();
            _connectionState = ConnectionState.Disconnected;
			if(_clientSocket != null)
			{
				_clientSocket.Close();
				_clientSocket = null;
			}
            SDebug.Log("[connect sock error]:{0} msg:{1}" + e.Source + e.Message);
			
            // After a socket error the socket is closed and the whole setup runs again with the
            // same step, after a pause on a worker thread.
            RetryConnectLater();
		}
	}

	private void RetryConnectLater () {
		ThreadPool.QueueUserWorkItem(delegate (object state) {
			Thread.Sleep(CONNECTION_TIMEOUT * 1000);
			try {
				InitConnect(callback_step);
			} catch (Exception e) {
				SDebug.Log("[connect retry error]:" + e.Message);
			}
		});
	}

	void OnConnected (IAsyncResult ar) {

        try
        {
            if (ar == null || ar.AsyncState == null) 
                return;

            Socket socket = (Socket)ar.AsyncState;
            socket.EndConnect(ar);
            connectDone.Set();//--커넥트가 끝났다.되어도 여러 쓰레드가 대기를 하고 있기 때문에 다시 막힌다. 계속 흐르게 신호를 한번 해준다고 생각하자.
            _clientSocket = socket;
            _connectionState = ConnectionState.Connected;

            //--서버에 받아라. IAsyncResult의 핸들.--이 핸들에서 콜백 Onreceived 받아라.
            // This connect's own socket: a disconnect on another thread may drop _clientSocket.
            socket.BeginReceive(recvBuffer, 0, recvBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceived), socket);

            // Receive is armed before name and language are announced, so the server's reply lands
            // in recvBuffer.
            TcpSendHelper.Instance.sendMsg_ConnectChatServer(PlayerDataManager.GetNickName(), m_Backup_ChatCountry);//게임 입장1

        }
        catch (SocketException e)
        {

            connectDone.Set();
            _connectionState = ConnectionState.Disconnected;
            if (_clientSocket != null)
            {
                _clientSocket.Close();
                _clientSocket = null;
            }
            // A failed connect closes the socket and starts a fresh InitConnect with the saved
            // step, after a pause on a worker thread.
            RetryConnectLater();

            SDebug.Log("onconnect socketexception:" + e.ToString());
        }
        // The caller goes on once connectDone is set: a disconnect it makes at once closes the
        // socket under the rest of this setup, which then must not take the closed socket back.
        catch (ObjectDisposedException)
        {
            connectDone.Set();
            if (_clientSocket == (Socket)ar.AsyncState)
            {
                _clientSocket = null;
                _connectionState = ConnectionState.Disconnected;
            }
            SDebug.Log("onconnect: socket closed by a disconnect");
        }
	}
	
	public void Disconnect () {
		if(_clientSocket != null) {

            try
            {
                disconnectDone.Reset();
                // Both directions are shut before the disconnect. BeginDisconnect(true) lets the
                // socket be reused.
                _clientSocket.Shutdown(SocketShutdown.Both);//--더 이상 송수신(1개가 아님) 모두 불가능.
                _connectionState = ConnectionState.Disconnecting;
                _clientSocket.BeginDisconnect(true, new AsyncCallback(OnDisconnect), _clientSocket);
                // Waits at most 10000 ms. If OnDisconnect has not run by then, the method returns
                // anyway.
                disconnectDone.WaitOne(10000);//10초동안 기다림.
            }
            // Not only SocketException: the shutdown ends the pending receive with 0 bytes, whose
            // callback may close the socket before BeginDisconnect (ObjectDisposedException).
            catch (Exception e)
            {

                disconnectDone.Set();
                _connectionState = ConnectionState.Disconnected;
                if (_clientSocket != null)
                {
                    _clientSocket.Close();
                    _clientSocket = null;
                } 
                SDebug.Log("disconnect socketexception:" + e.ToString());
            }
		}
	}

	void OnDisconnect(IAsyncResult ar) {
        try
        {
            Socket socket = (Socket)ar.AsyncState;
            socket.EndDisconnect(ar);


            // The socket of this disconnect: the receive callback may have dropped _clientSocket.
            if (socket.Connected)
            {
                SDebug.Log("still tcp chat server connected");
            }
            else
            {
                SDebug.Log("tcp chat server  disconnected");
            } 

            // This disconnect's own link; a newer one in _clientSocket (Disconnect may have given
            // up waiting, or ended in its catch) stays as it is.
            socket.Close();
            if (_clientSocket == socket)
            {
                _clientSocket = null;
                _connectionState = ConnectionState.Disconnected;
            }
            disconnectDone.Set();

        }
        // Also the ObjectDisposedException of a socket the receive callback closed first.
        catch (Exception e)
        {
            disconnectDone.Set();
            SDebug.Log("disconnect socketexception:" + e.ToString());
        }
    }

	void OnReceived (IAsyncResult ar) {
        try
        {
            if (ar == null || ar.AsyncState == null)
                return;

            Socket socket = (Socket)ar.AsyncState;

            int bytesRead = socket.EndReceive(ar);

            if (GeneralDefine.m_DebugNetMsg)
                SDebug.Log("NetChatCheck - bytesRead : " + bytesRead);

            // Zero bytes read means the server closed the link, so the socket is dropped without
            // re-arming receive.
            if (bytesRead > 0)
            {
                int readPacketSize = 0;
                int readPacketStartPos = 0;

                lock (Locker)
                {
                    bufferStream_.Write(recvBuffer, 0, bytesRead);//--{123..} max 8192bytes
                }

                while (true)
                {
                    int packetSize = 0; bool isvalid = false;
                    lock (Locker)
                    {
                        // Looks for one whole message starting at readPacketStartPos and reports
                        // its size in packetSize. A partial message returns false and waits for
                        // more bytes.
                        isvalid = ProtocolParser.isValidStream(bufferStream_, ref readPacketStartPos, ref packetSize, EnumDefine.CheckNetType.CHAT);
                    }

					if (isvalid)//----전체 프로토콜이 완성
					{
                        MemoryStream _msouts = null;
                        lock (Locker)
                        {
                            _msouts = m_MemoryStreamPool.Pop();   //--자유 스트림 하나 빌려오기
                            //--서버로 받은 메모리스트림 완전한 프로토콜부터 write할 준비
                            bufferStream_.Seek(readPacketStartPos, SeekOrigin.Begin);
                            //-- byte 배열 write(byte[] buffer, int offset, int count) 
                            //buffer에 저장된 startpos부터 packetsize만큼 읽어서 memoryStream에 write    

                            _msouts.Write(bufferStream_.GetBuffer(), readPacketStartPos, packetSize);//--put memory stream                        
                            // Cut the borrowed stream to exactly one message so the length check
                            // in FlushQueue sees only this message.
                            _msouts.SetLength(packetSize);//--set memory stream length was packet size
                            readPacketStartPos += packetSize;//--goto next packet start pos
                            queueData.Enqueue(_msouts); //--put queue contains network packets    						
                            readPacketSize += packetSize;
                            // Bytes still unconsumed in bufferStream_, counted from the start of
                            // the stream, not from readPacketStartPos.
                            leftPacketSize_ = (int)bufferStream_.Length - readPacketSize;
                       
                            if (GeneralDefine.m_DebugNetMsg)
                                SDebug.Log("NetChatCheck - _msouts.Len : " + _msouts.Length + ", bufferStream_.Len : " + bufferStream_.Length + ", recvLength : " + readPacketSize + ", leftPacketSize : " + leftPacketSize_);

                            // Everything buffered has been split into messages. Rewind and empty
                            // the stream so the next Write starts at 0, and skip the compaction
                            // below.
                            if (leftPacketSize_ == 0)
                            {
                                bufferStream_.Seek(0, SeekOrigin.Begin);
                                bufferStream_.SetLength(0);  //--최종 체크(다 읽은 메모리스트림은 다시 처음으로 리셋해줌.)
                                break; //--while문을 나간다.
                            }

                        }
					}
					else//--남은 프로토콜이 있으면
					{
                        lock (Locker)
                        {
						    // Nothing more can be split now. Whatever follows the last whole
						    // message is kept for the next receive.
						    leftPacketSize_ = (int)bufferStream_.Length - readPacketSize;
                        }
						break;
					}
                    
                }//end while
                
				
				if(leftPacketSize_ > 0)
				{
                    lock (Locker)
                    {
                        bufferStream_.Seek(0, SeekOrigin.Begin);//--write 시작위치로 부터

                        if (GeneralDefine.m_DebugNetMsg)
                            SDebug.Log("NetChatCheck - recvLength :  " + readPacketSize + ", leftPacketSize : " + leftPacketSize_);

                        // Move the unread tail to the front of the stream. Example: 100 bytes
                        // buffered, 60 parsed, so bytes 60..99 go to 0..39 and the length becomes
                        // 40. The position ends at 40, so the next receive's Write appends right
                        // after the tail.
                        bufferStream_.Write(bufferStream_.GetBuffer(), readPacketSize, leftPacketSize_);//--read pos, 
						bufferStream_.SetLength(leftPacketSize_);
                    }
				}			
                // Receive is re-armed only after parsing, because recvBuffer is reused and must
                // not be overwritten while it is being copied. This read's own socket: after a
                // disconnect and a new connect, _clientSocket is another link.
                socket.BeginReceive(recvBuffer, 0, recvBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceived), socket);
            }
            else
            {
                // This read's own link ends; a newer one in _clientSocket stays as it is.
                socket.Close();
                if (_clientSocket == socket)
                {
                    _clientSocket = null;
                    _connectionState = ConnectionState.Disconnected;
                }
                SDebug.Log("tcp chat recv null!!!.... disconnected??");
            }
        }
        catch (SocketException e)
        { 
            // This read's own link ends; a newer one in _clientSocket stays as it is.
            ((Socket)ar.AsyncState).Close();
            if (_clientSocket == (Socket)ar.AsyncState)
            {
                _clientSocket = null;
                _connectionState = ConnectionState.Disconnected;
            }

            SDebug.Log("[onrecv sock error]:{0} msg:{1}" + e.Source + e.Message);
        }
        catch (Exception e)
        {         
            ((Socket)ar.AsyncState).Close();
            if (_clientSocket == (Socket)ar.AsyncState)
            {
                _clientSocket = null;
                _connectionState = ConnectionState.Disconnected;
            }

            SDebug.Log("[onrecv error]:{0} msg:{1}" + e.Source + e.Message);
        }
	 }
	
	/// <summary>
	/// Null or empty data, a missing socket or an unconnected socket make this a silent no-op.
	/// </summary>
	public void Send (byte[] data) {
        if (data == null)                                       // 보낼 데이터가 없으면
            return;
        if (data.Length == 0)
            return;

        if (GeneralDefine.m_DebugNetMsg)
            SDebug.Log("SendT_TCPChat Send - dataLen : " + data.Length);

		if(_clientSocket == null)
			return;
        try
        {
		    //--AsyncCallback은 delegate임.(비동기 콜백) 함수포인터기능. Begin으로 끝나는 메소드만 AsyncCallback을 2번째 파라미터로 받고 있다.
            if (_clientSocket.Connected)
                _clientSocket.BeginSend(data, 0, data.Length, SocketFlags.None,null, null);
        }
        catch (SocketException e)
        {

            SDebug.Log("send socketexception:" + e.ToString());
        }
        catch (Exception e)
        {
            SDebug.Log("send exception:" + e.ToString());
        }
	}

    void SendCallback(IAsyncResult ar)
    {
        try
        {
            if (ar == null || ar.AsyncState == null)
                return;

            Socket socket = (Socket)ar.AsyncState;
            socket.EndSend(ar);
        }
        catch (SocketException e)
        {
            SDebug.Log("[onsend sock error]:{0} msg:{1}" + e.Source + e.Message);
        }
        catch (Exception e)
        {
            SDebug.Log("[onsend error]:{0} msg:{1}" + e.Source + e.Message);
        }

    }


    public void FlushQueue()
    {
        MemoryStream _msout = null;

        // The lock is held for the whole flush, including dispatch, so receive parsing waits until
        // handlers finish.
        lock (Locker)
        {
            while (true)
            {
                if (queueData.Count <= 0)
                {
                    return;
                }
                _msout = queueData.Dequeue();
                if (_msout != null)
                {
                    //----------msgid = 2 byte 변환---------------------------
                    int headerSize = 0;
                    int realmsgid = ProtocolParser.getMessageIDFromStream(ref _msout, ref headerSize, EnumDefine.CheckNetType.TCPFLUSH);

                    // A message id of 0 is not dispatched. The stream goes straight back to the
                    // pool.
                    if (realmsgid == 0)
                    {
                        m_MemoryStreamPool.Push(_msout);
                        continue;
                    }

                    // A message is accepted only when its length is exactly the header plus 8
                    // bytes. With headerSize 10 the stream must be 18 bytes, otherwise it is
                    // dropped.
                    if (headerSize + 8 != _msout.Length)
                    {
                        SDebug.Log("NetChatCheck - Flush Len Error : HeaderLen : " + (headerSize + 8) + ", ms.Length : " + _msout.Length);

                        m_MemoryStreamPool.Push(_msout);
                        continue;
                    }

                    if (headerSize > 0)
                    {
                        if (ii.Dispatch(realmsgid, _msout) == null)
                            SDebug.Log("not found packet cmd");
                    }

                    // Every dequeued stream returns to the pool after dispatch, so a handler must
                    // not keep a reference to it.
                    m_MemoryStreamPool.Push(_msout);
                }
                else
                {
                    // A null entry stops the flush. Messages behind it stay queued for the next
                    // call.
                    UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.Min, "Tcp Chat FlushQueue NULL", 0f);
                    break;
                }
            }
        }
    }
}
