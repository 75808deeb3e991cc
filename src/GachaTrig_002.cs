using UnityEngine;

/// <summary>
/// Reveal of a pet draw in the gacha zone: the summon animation plays, then the pet result popup
/// is shown and told this trigger, so its OK and buy-again buttons come back here. OK leaves the
/// zone for the gacha screen again.
/// </summary>
public class GachaTrig_002 : _BaseTrig
{
	public GameObject	m_CircleObj		= null;		// the summoning circle
	public float		m_SummonTime	= 2.5f;		// seconds of the summon animation

	enum eState
	{
		Ready = 0,
		Summon,
		Result,
		End,
	}

	GameObject			m_ResultPopup	= null;

	public override void Init()
	{
		base.Init();

		RegistState((int)eState.Ready, null);
		RegistState((int)eState.Summon, Summon_Enter, Summon_Update);
		RegistState((int)eState.Result, Result_Enter);
		RegistState((int)eState.End, End_Enter);

		ChangeState((int)eState.Ready);
	}

	void OnDestroy()
	{
		m_CircleObj = null;
		m_ResultPopup = null;
	}

	public void StartGacha(GameObject resultPopup)
	{
		m_ResultPopup = resultPopup;
		ChangeState((int)eState.Summon);
	}

	protected override void UpdateTrig(float delta)
	{
		base.UpdateTrig(delta);
		m_StateTimer += delta;
	}

	void Summon_Enter(StateParam param)
	{
		if (m_CircleObj != null)
		{
			m_CircleObj.SetActive(true);
			TweenHelper.PlayAni(m_CircleObj, true);
		}
		SndManager.PlaySnd(SndDefine.Popup_Pet_UIEntrance);
	}

	void Summon_Update(float delta)
	{
		if (m_StateTimer >= m_SummonTime)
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

		Popup_PetSummonResultUI petResult = m_ResultPopup.GetComponent<Popup_PetSummonResultUI>();
		if (petResult != null)
		{
			petResult.SetGachaTrigPet(this);
			petResult.OnResult();
			return;
		}

		Popup_GachaStraightResultUI straightResult = m_ResultPopup.GetComponent<Popup_GachaStraightResultUI>();
		if (straightResult != null)
		{
			straightResult.SetGachaTrigPet(this);
			straightResult.PlayStart();
		}
	}

	void End_Enter(StateParam param)
	{
		if (m_CircleObj != null)
		{
			m_CircleObj.SetActive(false);
		}
		m_ResultPopup = null;
		EtcStageManager.DisableGachaZone();

		// GachaUI.RecvBuy hid the gacha screen for the draw.
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj != null)
		{
			lobbyObj.GetComponent<LobbyScene>().GetGachaUI().SetActive(true);
		}
	}

	public void OnPressOk()
	{
		ChangeState((int)eState.End);
	}

	public void OnAddBuy()
	{
		ChangeState((int)eState.Summon);
	}
}
