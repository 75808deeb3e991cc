using UnityEngine;

/// <summary>
/// A fixed set of copies of one source object, handed out with Pop and taken back with Push.
/// Each copy is made once, given a uid through _BaseObject.Init, and then only switched on and
/// off, so pooled objects are never created or destroyed during play. When every copy is out,
/// Pop makes reallocSize more (none when it is 0).
/// </summary>
public class ObjectPool : GameObjectPool
{
	bool				m_bInit = false;

	public ObjectPool()
	{
	}

	public bool IsInit()
	{
		return m_bInit;
	}

	/// <summary>
	/// Number of copies made so far, in use or not.
	/// </summary>
	public int GetAllocNum()
	{
		return m_Objects.Count;
	}

	/// <summary>
	/// A null source still counts as initialised; it makes no copies and Pop then returns null.
	/// </summary>
	public override void Init(GameObject source, int poolSize, int reallocSize)
	{
		base.Init(source, poolSize, reallocSize);
		m_bInit = true;
	}

	/// <summary>
	/// Made once per copy: the uid stays with the object for as long as the pool lives.
	/// </summary>
	protected override void OnMade(GameObject obj)
	{
		_BaseObject baseObj = obj.GetComponent<_BaseObject>();
		if (baseObj != null)
		{
			baseObj.Init(ObjectManager.GetUid());
		}
	}

	/// <summary>
	/// A copy taken back is disabled.
	/// </summary>
	protected override void OnTakenBack(GameObject obj)
	{
		_BaseObject baseObj = obj.GetComponent<_BaseObject>();
		if (baseObj != null)
		{
			baseObj.Disable();
		}
	}

	public override void Clean()
	{
		base.Clean();
		m_bInit = false;
	}
}
