using UnityEngine;

/// <summary>
/// HP gauge above a monster (a child of the monster). The gauge object is scaled along x to the
/// monster's remaining HP rate; the monster shows the bar once it is hit.
/// </summary>
public class MonHpBar : MonoBehaviour
{
	public GameObject		m_GaugeObj;		// HP 게이지

	protected _BaseCharacter	m_Owner = null;
	protected Vector3			m_GaugeBaseScale = Vector3.one;

	public void SetInfo(GameObject owner)
	{
		m_Owner = owner.GetComponent<_BaseCharacter>();

		if (m_GaugeObj != null)
		{
			m_GaugeBaseScale = m_GaugeObj.transform.localScale;
		}
	}

	/// <summary>
	/// Back to a full gauge, for a monster taken from the pool again.
	/// </summary>
	public void Reset()
	{
		SetGaugeRate(1f);
	}

	public void RefreshHpGauge()
	{
		if (m_Owner == null)
		{
			return;
		}

		float maxHp = m_Owner.GetStatusBase(EnumDefine.BaseStatT.MHP);
		if (maxHp <= 0f)
		{
			SetGaugeRate(0f);
			return;
		}

		float hp = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);
		SetGaugeRate(Mathf.Clamp(hp / maxHp, 0f, 1f));
	}

	protected void SetGaugeRate(float rate)
	{
		if (m_GaugeObj == null)
		{
			return;
		}

		Vector3 scale = m_GaugeBaseScale;
		scale.x = m_GaugeBaseScale.x * rate;
		m_GaugeObj.transform.localScale = scale;
	}
}
