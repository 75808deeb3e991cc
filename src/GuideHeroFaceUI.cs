public class GuideHeroFaceUI : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject[] m_HeroProfile;              // 영웅들의 프로필

	void OnDestroy()
	{
		for (int i = 0; i < m_HeroProfile.Length; i++)
		{
			m_HeroProfile[i] = null;
		}

		m_HeroProfile = null;
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// 영웅 캐릭터 프로필을 설정한다.
	/// </summary>
	/// <param name="jobT">영웅의 직업.</param>
	public void SetFace(EnumDefine.JobT jobT)
	{
		// Only the profile whose index equals the job's value stays active.
		for(int i = 0 ; i < m_HeroProfile.Length ; i++)
		{
			if (i == (int)jobT )
				m_HeroProfile[i].SetActive(true);
			else
				m_HeroProfile[i].SetActive(false);
		}
	}

	/// <summary>
	/// 두 캐릭터 사이의 거리에 따라 초상화 크기를 설정한다.
	/// </summary>
	/// <param name="myHeroPos">나의 캐릭의 위치.</param>
	/// <param name="destHeroPos">찾는 캐릭의 위치.</param>
	public void SetScale(UnityEngine.Vector3 myHeroPos, UnityEngine.Vector3 destHeroPos)
	{
		UnityEngine.Vector3 dist = destHeroPos - myHeroPos;

		float mag = dist.magnitude;

		float scale = 1.0f;
		// Up to 10 units the scale is 1. From 10 to 30 it falls linearly, so 20 gives 1 - 10/80 =
		// 0.875, and 30 gives 0.75. Beyond 30 it stays at 0.75, so there is no jump.
		if( mag <= 10.0f )
		{
			scale = 1.0f;
		}
		else if( mag > 10.0f && mag <= 30.0f)
		{
			scale = 1.0f - ( mag - 10.0f )/80.0f;	
		}
		else
		{
			scale = 0.75f;
		}

		gameObject.transform.localScale = new UnityEngine.Vector3( scale, scale, scale);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
