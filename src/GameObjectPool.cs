using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A fixed set of copies of one source object, handed out with Pop and taken back with Push.
/// Each copy is made once and then only switched on and off, so pooled objects are never created
/// or destroyed during play. When every copy is out, Pop makes reallocSize more (none when it is 0).
/// ObjectPool and CtrlPool differ only in what is done to a copy when it is made and taken back.
/// </summary>
public abstract class GameObjectPool
{
	GameObject			m_Source = null;
	int					m_ReallocSize = 0;

	protected List<GameObject>	m_Objects = new List<GameObject>();
	List<bool>			m_bUsed = new List<bool>();

	public virtual void Init(GameObject source, int poolSize, int reallocSize)
	{
		Clean();

		m_Source = source;
		m_ReallocSize = reallocSize;

		if (m_Source == null)
		{
			Debug.LogError(GetType().Name + "::Init - Source is null");
			return;
		}

		Alloc(poolSize);
	}

	/// <summary>
	/// Called once for each new copy, before it is switched off.
	/// </summary>
	protected virtual void OnMade(GameObject obj)
	{
	}

	/// <summary>
	/// Called for a copy taken back with Push, before it is switched off.
	/// </summary>
	protected abstract void OnTakenBack(GameObject obj);

	void Alloc(int count)
	{
		for (int i = 0; i < count; ++i)
		{
			GameObject obj = Object.Instantiate(m_Source) as GameObject;
			if (obj == null)
			{
				continue;
			}

			OnMade(obj);

			obj.SetActive(false);

			m_Objects.Add(obj);
			m_bUsed.Add(false);
		}
	}

	/// <summary>
	/// Returns a free copy, switched on, or null when none is left and no more may be made.
	/// </summary>
	public GameObject Pop()
	{
		if (m_Source == null)
		{
			return null;
		}

		int idx = m_bUsed.IndexOf(false);
		if (idx < 0)
		{
			if (m_ReallocSize <= 0)
			{
				return null;
			}

			idx = m_Objects.Count;
			Alloc(m_ReallocSize);
			if (idx >= m_Objects.Count)
			{
				return null;
			}
		}

		m_bUsed[idx] = true;

		GameObject obj = m_Objects[idx];
		obj.SetActive(true);

		return obj;
	}

	/// <summary>
	/// Takes back a copy this pool handed out and switches it off. Returns false for an object
	/// that is not one of this pool's copies.
	/// </summary>
	public bool Push(GameObject obj)
	{
		int idx = m_Objects.IndexOf(obj);
		if (idx < 0)
		{
			return false;
		}

		OnTakenBack(obj);

		obj.SetActive(false);
		m_bUsed[idx] = false;

		return true;
	}

	/// <summary>
	/// Destroys every copy, in use or not, and forgets the source.
	/// </summary>
	public virtual void Clean()
	{
		for (int i = 0; i < m_Objects.Count; ++i)
		{
			if (m_Objects[i] != null)
			{
				Object.Destroy(m_Objects[i]);
			}
		}

		m_Objects.Clear();
		m_bUsed.Clear();

		m_Source = null;
	}
}
