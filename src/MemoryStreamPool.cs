using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reusable streams for received frames. TcpNetworks and TcpChatNetworks take one with Pop for
/// every frame they cut from the socket buffer, and give it back with Push once it is dispatched.
/// Both call Init, Pop and Push under their own Locker, so the pool takes no lock itself.
/// </summary>
public class MemoryStreamPool
{
	private Stack<MemoryStream> m_Pool = new Stack<MemoryStream>();

	/// <summary>
	/// Capacity given to every stream the pool creates.
	/// </summary>
	private int m_StreamSize = 0;

	/// <summary>
	/// How many streams Pop creates at once when the pool is empty.
	/// </summary>
	private int m_AddCount = 1;

	/// <summary>
	/// Drops the streams held so far and creates count new ones of streamSize bytes. When the pool
	/// runs dry, Pop creates addCount more (at least one).
	/// </summary>
	public void Init(int streamSize, int count, int addCount)
	{
		m_Pool.Clear();
		m_StreamSize = streamSize;
		m_AddCount = (addCount > 0) ? addCount : 1;

		AddStreams(count);
	}

	/// <summary>
	/// Returns an empty stream positioned at 0.
	/// </summary>
	public MemoryStream Pop()
	{
		if (m_Pool.Count == 0)
		{
			AddStreams(m_AddCount);
		}

		return m_Pool.Pop();
	}

	/// <summary>
	/// Empties the stream and keeps it for a later Pop. A null stream is ignored.
	/// </summary>
	public void Push(MemoryStream ms)
	{
		if (ms == null)
		{
			return;
		}

		ms.Seek(0, SeekOrigin.Begin);
		ms.SetLength(0);
		m_Pool.Push(ms);
	}

	private void AddStreams(int count)
	{
		for (int i = 0; i < count; i++)
		{
			m_Pool.Push(new MemoryStream(m_StreamSize));
		}
	}
}
