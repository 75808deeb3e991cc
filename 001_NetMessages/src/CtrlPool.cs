using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of controller objects (_BaseCtrl and its kinds) made from one source. Copies are made
/// once and switched on and off; CtrlManager calls the controller's Init(id, targetName) after
/// Pop, so the pool itself gives no uid. When every copy is out, Pop makes reallocSize more.
/// </summary>
public class CtrlPool
{
	GameObject			m_Source = null;
	int					m_ReallocSize = 0;

	List<GameObject>	m_Ctrls = new List<GameObject>();
	List<bool>			m_bUsed = new List<bool>();

	public CtrlPool()
	{
	}

	public void Init(GameObject source, int poolSize, int reallocSize)
	{
		Clean();

		m_Source = source;
		m_ReallocSize = reallocSize;

		if (m_Source == null)
		{
			Debug.LogError("CtrlPool::Init - Source is null");
			return;
		}

		Alloc(poolSize);
	}

	void Alloc(int count)
	{
		for (int i = 0; i < count; ++i)
		{
			GameObject ctrl = Object.Instantiate(m_Source) as GameObject;
			if (ctrl == null)
			{
				continue;
			}

			ctrl.SetActive(false);

			m_Ctrls.Add(ctrl);
			m_bUsed.Add(false);
		}
	}

	/// <summary>
	/// Returns a free controller, switched on, or null when none is left and no more may be made.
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

			idx = m_Ctrls.Count;
			Alloc(m_ReallocSize);
			if (idx >= m_Ctrls.Count)
			{
				return null;
			}
		}

		m_bUsed[idx] = true;

		GameObject ctrl = m_Ctrls[idx];
		ctrl.SetActive(true);

		return ctrl;
	}

	/// <summary>
	/// Takes back a controller this pool handed out; it is put to sleep and switched off. Returns
	/// false for one that is not from this pool.
	/// </summary>
	public bool Push(GameObject ctrl)
	{
		int idx = m_Ctrls.IndexOf(ctrl);
		if (idx < 0)
		{
			return false;
		}

		_BaseCtrl baseCtrl = ctrl.GetComponent<_BaseCtrl>();
		if (baseCtrl != null)
		{
			baseCtrl.SetAwake(false);
		}

		ctrl.SetActive(false);
		m_bUsed[idx] = false;

		return true;
	}

	public void Clean()
	{
		for (int i = 0; i < m_Ctrls.Count; ++i)
		{
			if (m_Ctrls[i] != null)
			{
				Object.Destroy(m_Ctrls[i]);
			}
		}

		m_Ctrls.Clear();
		m_bUsed.Clear();

		m_Source = null;
	}
}
