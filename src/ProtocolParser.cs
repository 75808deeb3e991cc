/*
 * Splits a byte stream into messages that each start with an 8-byte header: a 32-bit command at
 * byte 0 and a 32-bit payload length at byte 4, both read with BitConverter in the machine's byte
 * order. isValidStream decides whether a whole frame starts at a given offset and reports its full
 * size. getMessageIDFromStream reads the command and payload length of the frame at the start of a
 * stream. Both treat a zero command as no message, and they log only when
 * GeneralDefine.m_DebugNetMsg is true, choosing the log prefix from checkNetType.
 */
using UnityEngine;
using System;
using System.IO;

public static class ProtocolParser
{
	/// <summary>
	/// Returns true and sets length to header plus payload when the bytes from offset hold a
	/// complete frame; on failure length keeps its incoming value. On success the stream is left
	/// just past the header, not rewound to offset.
	/// </summary>
	public static bool isValidStream(MemoryStream stream, ref int offset, ref int length, EnumDefine.CheckNetType checkNetType)
	{
		if (stream.Length < 8)
		{
			if (GeneralDefine.m_DebugNetMsg == true) {
				if(checkNetType == EnumDefine.CheckNetType.GAME) {
            		SDebug.Log("NetCheck - Header Len Short : " + stream.Length + ", offset : " + offset);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHAT) {
            		SDebug.Log("NetChatCheck - Header Len Short : " + stream.Length + ", offset : " + offset);
				}
				else if(checkNetType == EnumDefine.CheckNetType.TCPFLUSH) {
            		SDebug.Log("NetFlushCheck - TCP Header Len Short : " + stream.Length + ", offset : " + offset);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHATFLUSH) {
            		SDebug.Log("NetFlushCheck - CHAT Header Len Short : " + stream.Length + ", offset : " + offset);
				}
			}
			return false;
		}

		long restLength = stream.Length - offset;
		
		stream.Seek(offset, SeekOrigin.Begin);
		byte[] bufferheader = new byte[8];
		
		stream.Read(bufferheader, 0, 8);
		
		// A zero command counts as no frame, so the position goes back to offset and a later call
		// can read the same header again.
		int cmd = BitConverter.ToInt32(bufferheader, 0);
		if (cmd == 0)
		{
			stream.Seek(offset, SeekOrigin.Begin);
			return false;
		}
		
		int len = BitConverter.ToInt32(bufferheader, 4);
		// A zero payload length is only logged; the frame can still pass below as a bare 8-byte
		// header.
		if (len == 0) 
		{
			if (GeneralDefine.m_DebugNetMsg == true) {
				if(checkNetType == EnumDefine.CheckNetType.GAME) {
            		SDebug.Log("NetCheck - Error Len 0 - cmd : " + cmd + ", offset : " + offset);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHAT) {
            		SDebug.Log("NetChatCheck - Error Len 0 - cmd : " + cmd + ", offset : " + offset);
				}
				else if(checkNetType == EnumDefine.CheckNetType.TCPFLUSH) {
            		SDebug.Log("NetFlushCheck - TCP Error Len 0 - cmd : " + cmd + ", offset : " + offset);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHATFLUSH) {
            		SDebug.Log("NetFlushCheck - CHAT Error Len 0 - cmd : " + cmd + ", offset : " + offset);
				}
			}
		}

		if (GeneralDefine.m_DebugNetMsg == true) {
			if(checkNetType == EnumDefine.CheckNetType.GAME) {
            	SDebug.Log("NetCheck - cmd : " + cmd + ", need Len : " + len + ", steam Len : " + stream.Length + ", offset : " + offset);
			}
			else if(checkNetType == EnumDefine.CheckNetType.CHAT) {
            	SDebug.Log("NetChatCheck - cmd : " + cmd + ", need Len : " + len + ", steam Len : " + stream.Length + ", offset : " + offset);
			}
			else if(checkNetType == EnumDefine.CheckNetType.TCPFLUSH) {
            	SDebug.Log("NetFlushCheck - TCP cmd : " + cmd + ", need Len : " + len + ", steam Len : " + stream.Length + ", offset : " + offset);
			}
			else if(checkNetType == EnumDefine.CheckNetType.CHATFLUSH) {
            	SDebug.Log("NetFlushCheck - CHAT cmd : " + cmd + ", need Len : " + len + ", steam Len : " + stream.Length + ", offset : " + offset);
			}
		}
		
		// Widening to long keeps len + 8 from overflowing when len is near int.MaxValue. Example:
		// offset 0, a 20-byte stream and len 12 give 20 - 20 = 0, so length becomes 20; len 13
		// gives -1, so the call fails and rewinds to offset. A negative len also fails.
		if (len < 0 || restLength - ((long)len + 8) < 0)
		{
			stream.Seek(offset, SeekOrigin.Begin);
			return false;
		}
		
		length = len + 8;
		
		return true;
	}
	
	/// <summary>
	/// Reads the header at byte 0, not at an offset, and returns its command while setting len to
	/// the payload length without the header. A return of 0 means no message, either because there
	/// are fewer than 8 bytes or because the command is zero; len then keeps its incoming value. A
	/// zero length is logged, but its command is still returned.
	/// </summary>
	public static int getMessageIDFromStream(ref MemoryStream ins, ref int len, EnumDefine.CheckNetType checkNetType)
	{
		if(ins.Length < 8) 
		{
			if (GeneralDefine.m_DebugNetMsg == true) {
				if(checkNetType == EnumDefine.CheckNetType.GAME) {
            		SDebug.Log("NetCheck - getMessageIDFromStream - Header Len Short : " + ins.Length);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHAT) {
            		SDebug.Log("NetChatCheck - getMessageIDFromStream - Header Len Short : " + ins.Length);
				}
				else if(checkNetType == EnumDefine.CheckNetType.TCPFLUSH) {
            		SDebug.Log("NetFlushCheck - TCP getMessageIDFromStream - Header Len Short : " + ins.Length);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHATFLUSH) {
            		SDebug.Log("NetFlushCheck - CHAT getMessageIDFromStream - Header Len Short : " + ins.Length);
				}
			}
			return 0;
		}
		
		ins.Seek(0, SeekOrigin.Begin);
		byte[] bufferheader = new byte[8];
		
		ins.Read(bufferheader, 0, 8);
		
		int cmd = BitConverter.ToInt32(bufferheader, 0);
		if (cmd == 0)
		{
			return 0;
		}
		
		len = BitConverter.ToInt32(bufferheader, 4);
		if (len == 0) 
		{
			if (GeneralDefine.m_DebugNetMsg == true) {
				if(checkNetType == EnumDefine.CheckNetType.GAME) {
            		SDebug.Log("NetCheck - Error Len 0 - cmd : " + cmd);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHAT) {
            		SDebug.Log("NetChatCheck - Error Len 0 - cmd : " + cmd);
				}
				else if(checkNetType == EnumDefine.CheckNetType.TCPFLUSH) {
            		SDebug.Log("NetFlushCheck - TCP Error Len 0 - cmd : " + cmd);
				}
				else if(checkNetType == EnumDefine.CheckNetType.CHATFLUSH) {
            		SDebug.Log("NetFlushCheck - CHAT Error Len 0 - cmd : " + cmd);
				}
			}
		}
		else if (GeneralDefine.m_DebugNetMsg == true) {
			if(checkNetType == EnumDefine.CheckNetType.GAME) {
            	SDebug.Log("NetCheck - cmd : " + cmd + ", Len : " + len);
			}
			else if(checkNetType == EnumDefine.CheckNetType.CHAT) {
            	SDebug.Log("NetChatCheck - cmd : " + cmd + ", Len : " + len);
			}
			else if(checkNetType == EnumDefine.CheckNetType.TCPFLUSH) {
            	SDebug.Log("NetFlushCheck - TCP cmd : " + cmd + ", Len : " + len);
			}
			else if(checkNetType == EnumDefine.CheckNetType.CHATFLUSH) {
            	SDebug.Log("NetFlushCheck - CHAT cmd : " + cmd + ", Len : " + len);
			}
		}
		
		return cmd;
	}
}
