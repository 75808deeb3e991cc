/*
 * Drives a one-shot friend-spawn button. Start shows the spawn friend's name and job portrait; a
 * press spawns the friend hero and starts a cooldown, and each frame the cooldown shrinks the
 * portrait fill. When the cooldown reaches zero, the spawned hero is passed to
 * PlayHelper.OnDeadSpawnedHero, so the cooldown also sets how long the friend stays in play.
 */
using UnityEngine;

public class FriendSpawnBtn : MonoBehaviour
{
	UITexture	m_MainTexture = null;
	public UITexture[] m_JobProfileTextureObj;
	public GameObject[]	m_JobProfileBackObj;
	public UILabel m_LabelName;

	_BaseHero	m_Hero;
	_HeroCtrl	m_HeroCtrl;

	/// <summary>
	/// Set on the first successful press and never cleared here, so the button spawns at most once.
	/// </summary>
	bool		m_bSpawned;
	float		m_CoolTimeMax;
	float		m_CurCoolTime;

	_BaseHero m_SpawnedHero;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);

		for (int i = 0; i < 3; ++i)
		{
			m_JobProfileTextureObj[i].gameObject.SetActive(false);
			m_JobProfileBackObj[i].SetActive(false);
		}
	}

	void OnDestroy()
	{
		m_MainTexture	= null;
		m_LabelName		= null;
		m_Hero			= null;
		m_HeroCtrl		= null;
		m_SpawnedHero	= null;
	}


	// Use this for initialization
	void Start()
	{
		m_CurCoolTime = 0.0f;
		m_bSpawned = false;
		m_SpawnedHero = null;

		// The global value is truncated to whole seconds, since the countdown subtracts
		// Time.deltaTime.
		m_CoolTimeMax	= (int)FileManager.findGlobalRefFromId("FRSP").Max;

		PlayerDataManager.GamePlayerInfo friend = PlayerDataManager.GetFriendSpawnInfo();

		if (friend != null)
		{
			m_LabelName.text = friend.m_NickName;

			for (int i = 0; i < 3; ++i)
			{
				if (i == (int)friend.m_JobT)
				{
					m_MainTexture = m_JobProfileTextureObj[i];
					m_MainTexture.fillAmount = 1.0f;
					m_JobProfileTextureObj[i].gameObject.SetActive(true);
					m_JobProfileBackObj[i].SetActive(true);
				}
				else
				{
					m_JobProfileTextureObj[i].gameObject.SetActive(false);
					m_JobProfileBackObj[i].SetActive(false);
				}

			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		UpdateCoolTime(Time.deltaTime);
	}
	public void ResetCoolTime()
	{
		if (m_CurCoolTime > 0.0f)
		{
			// A tiny positive remainder lets the next UpdateCoolTime pass run the expiry branch,
			// so ending early still clears the fill and removes the spawned hero.
			m_CurCoolTime = 0.01f;
		}
	}
	void UpdateCoolTime(float delta)
	{
		if (m_CurCoolTime > 0.0f)
		{
			m_CurCoolTime -= delta;

			if (m_CurCoolTime <= 0.0f)
			{
				m_CurCoolTime = 0.0f;

				if (m_MainTexture != null)
				{
					m_MainTexture.fillAmount = 0.0f;
				}

				if (m_SpawnedHero != null)
				{
					PlayHelper.OnDeadSpawnedHero(m_SpawnedHero);
				}
			}
			else
			{
				// Example: a maximum of 30 with 12 left gives a fill of 0.4.
				float normalized = m_CurCoolTime / m_CoolTimeMax;

				if (m_MainTexture != null)
				{
					m_MainTexture.fillAmount = normalized;
				}
			}
		}
	}
	public void OnPressBtn()
	{
		if (UIManager.m_bBtnBlock == true) return;
		if (m_bSpawned == true) return;

		// The local hero and its controller are fetched lazily on the first press.
		if (m_Hero == null || m_HeroCtrl == null)
		{
			m_Hero		= ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroCtrl	= (_HeroCtrl)m_Hero.GetCtrl();
		}

		if (m_HeroCtrl.IsAwake() == false) return;

		if (m_CurCoolTime > 0.0f) return;

		m_SpawnedHero = PlayHelper.SpawnFriendHero();

		m_bSpawned		= true;
		m_CurCoolTime	= m_CoolTimeMax;
	}

}
