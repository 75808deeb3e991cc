using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The arrows of the stage: one points the player's hero to the next waypoint, the other to the
/// nearest monster. Scenes hide them during cinemas, results and tutorials.
/// </summary>
public class GuideMonPosUI : MonoBehaviour
{
	public GameObject	m_GuidePosObj		= null;		// arrow to the next waypoint
	public GameObject	m_MonGuidePosObj	= null;		// arrow to the nearest monster

	static bool			m_bHideGuidePos		= false;
	static bool			m_bHideMonGuidePos	= false;

	GameObject			m_NextGuidePosObj	= null;

	public static void SetHideGuidePos(bool bHide)
	{
		m_bHideGuidePos = bHide;
	}

	public static void SetHideMonGuidePos(bool bHide)
	{
		m_bHideMonGuidePos = bHide;
	}

	/// <summary>
	/// The waypoint the arrow points to, or null.
	/// </summary>
	public GameObject GetNextGuidePosObj()
	{
		return m_NextGuidePosObj;
	}

	void OnDestroy()
	{
		m_GuidePosObj = null;
		m_MonGuidePosObj = null;
		m_NextGuidePosObj = null;
	}

	/// <summary>
	/// Turns the arrow about the vertical axis from the hero toward the target.
	/// </summary>
	static void PointArrow(GameObject arrowObj, Vector3 from, Vector3 to)
	{
		Vector3 dir = to - from;
		dir.y = 0f;
		if (dir.magnitude <= 0f)
		{
			return;
		}
		float angle = (float)(System.Math.Atan2(dir.x, dir.z) * 180.0 / System.Math.PI);
		arrowObj.transform.localRotation = Quaternion.AngleAxis(-angle, Vector3.forward);
	}

	void Update()
	{
		GameObject myHero = ObjectManager.m_MyHero;

		m_NextGuidePosObj = null;
		if (myHero != null)
		{
			WaypointTrig waypoint = PlayHelper.SearchNextWaypoint(myHero);
			if (waypoint != null)
			{
				m_NextGuidePosObj = waypoint.gameObject;
			}
		}

		if (m_GuidePosObj != null)
		{
			bool bShow = (m_bHideGuidePos == false && m_NextGuidePosObj != null);
			m_GuidePosObj.SetActive(bShow);
			if (bShow)
			{
				PointArrow(m_GuidePosObj, myHero.transform.position, m_NextGuidePosObj.transform.position);
			}
		}

		if (m_MonGuidePosObj != null)
		{
			GameObject nearMon = null;
			if (myHero != null && m_bHideMonGuidePos == false)
			{
				float nearDist = float.MaxValue;
				List<GameObject> monsters = ObjectManager.m_Monsters;
				for (int i = 0; i < monsters.Count; ++i)
				{
					if (monsters[i] == null || monsters[i].activeSelf == false)
					{
						continue;
					}
					float dist = Vector3.Distance(myHero.transform.position, monsters[i].transform.position);
					if (dist < nearDist)
					{
						nearDist = dist;
						nearMon = monsters[i];
					}
				}
			}

			m_MonGuidePosObj.SetActive(nearMon != null);
			if (nearMon != null)
			{
				PointArrow(m_MonGuidePosObj, myHero.transform.position, nearMon.transform.position);
			}
		}
	}
}
