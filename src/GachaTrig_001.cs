using UnityEngine;

/// <summary>
/// Reveal of an equipment or costume draw in the gacha zone: the open animation plays, then the
/// result popup is shown and told this trigger, so its OK, next and buy-again buttons come back
/// here. OK leaves the zone.
/// </summary>
public class GachaTrig_001 : _BaseTrig
{
	public GameObject	m_BoxObj		= null;		// the box that opens
	public float		m_OpenTime		= 2.0f;		// seconds of the open animation
	public float		m_NextTime		= 1.0f;		// seconds of the reveal of each further item

	enum eState
	{
		Ready = 0,
		Open,
		Next,
		Result,
		End,
	}

	GameObject			m_ResultPopup	= null;

	public override void Init()
	{
		base.Init();

		RegistState((int)eState.Ready, null);
		RegistState((int)eState.Open, Open_Enter, Open_Update);
		RegistState((int)eState.Next, Next_Enter, Next_Update);
		RegistState((int)eState.Result, Result_Enter);
		RegistState((int)eState.End, End_Enter);

		ChangeState((int)eState.Ready);
	}

	void OnDestroy()
	{
		m_BoxObj = null;
		m_ResultPopup = null;
	}

	public void StartGacha(GameObject resultPopup)
	{
		m_ResultPopup = resultPopup;
		ChangeState((int)eState.Open);
	}

	/// <summary>
	/// Ticks even in the lobby, where the battle triggers stay paused.
	/// </summary>
	protected override void UpdateTrig(float delta)
	{
		base.UpdateTrig(delta);
		m_StateTimer += delta;
	}

	void Open_Enter(StateParam param)
	{
		if (m_BoxObj != null)
		{
			m_BoxObj.SetActive(true);
			TweenHelper.PlayAni(m_BoxObj, true);
		}
		SndManager.PlaySnd(159);
	}

	void Open_Update(float delta)
	{
		if (m_StateTimer >= m_OpenTime)
		{
			ChangeState((int)eState.Result);
		}
	}

	void Next_Enter(StateParam param)
	{
		SndManager.PlaySnd(159);
	}

	void Next_Update(float delta)
	{
		if (m_StateTimer >= m_NextTime)
		{
			ChangeState((int)eState.Result);
		}
	}

	void Result_Enter(StateParam param)
	{
		if (m_ResultPopup == null)
		{
			return;
		}
		m_ResultPopup.SetActive(true);

		Popup_GachaStraightResultUI straightResult = m_ResultPopup.GetComponent<Popup_GachaStraightResultUI>();
		if (straightResult != null)
		{
			straightResult.SetGachaTrig(this);
			straightResult.PlayStart();
			return;
		}

		Popup_PartsResultUI partsResult = m_ResultPopup.GetComponent<Popup_PartsResultUI>();
		if (partsResult != null)
		{
			partsResult.SetGachaTrig(this);
			partsResult.OnResult();
		}
	}

	void End_Enter(StateParam param)
	{
		if (m_BoxObj != null)
		{
			m_BoxObj.SetActive(false);
		}
		m_ResultPopup = null;
		EtcStageManager.DisableGachaZone();
	}

	/// <summary>
	/// The result popup was closed: the zone is left.
	/// </summary>
	public void OnPressOk()
	{
		ChangeState((int)eState.End);
	}

	/// <summary>
	/// Another draw was bought from the result popup: the reveal plays again for it.
	/// </summary>
	public void OnAddBuy()
	{
		ChangeState((int)eState.Open);
	}

	/// <summary>
	/// The popup moved to the item at index; its reveal plays before the popup shows again.
	/// </summary>
	public void OnNext(int index)
	{
		ChangeState((int)eState.Next);
	}
}
