using UnityEngine;

/// <summary>
/// Zone of a town: adds the portal colliders the town reads by index and the map object the town
/// hides while a full-screen UI is open.
/// </summary>
public class TownZone : BaseZone
{
	public SphereCollider[]	m_PortalCols;
	public GameObject		m_MapObj;

	public SphereCollider GetPortalCol(int idx)
	{
		if (m_PortalCols == null || idx < 0 || idx >= m_PortalCols.Length)
		{
			return null;
		}

		return m_PortalCols[idx];
	}

	public void SetShowMap(bool flag)
	{
		if (m_MapObj != null)
		{
			m_MapObj.SetActive(flag);
		}
	}
}
