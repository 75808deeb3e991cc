/*
 * Runs a pooled visual effect built from its child particle systems and animations. Init caches
 * those components and each system's starting size and speed, so it must run before Enable. Enable
 * rescales and plays them and arms the sound schedule. Each UpdateObj fires any due sound and
 * then, unless m_bDontPayback is set, lets CheckDisable hand the object back to ObjectManager.
 * SetStoryEff must be called after Enable, because Enable clears the flag.
 */
using UnityEngine;

public class BaseEff : _BaseActor
{
	public bool m_IsMaxLayer;
	public bool m_IsBillboard;
	/// <summary>
	/// When true, CheckDisable never runs, so the effect is never returned by itself and its life
	/// timer does not advance.
	/// </summary>
	public bool m_bDontPayback = false;
	
	protected ParticleSystem[] m_PSystems;
	protected Animation[] m_Animations;
	
	public float m_EffScale = 1f;
	protected float[] m_BaseStartSizes;
	protected float[] m_BaseStartSpeeds;

	protected float m_LifeTimer;
	protected float m_LifeTimeMax;

	public int[] m_SndIds;
	public float[] m_SndTimes;
	protected int m_NextSndIdx;
	protected float m_CurSndTimer;

	protected bool m_bStoryEff;
	
	public override void Init(int uid)
	{
		base.Init(uid);

		m_PSystems = GetComponentsInChildren<ParticleSystem>();
		m_Animations = GetComponentsInChildren<Animation>();

		m_BaseStartSizes = new float[m_PSystems.Length];
		m_BaseStartSpeeds = new float[m_PSystems.Length];

		for(int i = 0; i < m_PSystems.Length; i ++)
		{
			m_BaseStartSizes[i] = m_PSystems[i].startSize;
			m_BaseStartSpeeds[i] = m_PSystems[i].startSpeed;
		}

		// Moves every material on child mesh renderers and particle renderers to one fixed render
		// queue.
		if(m_IsMaxLayer)
		{
			MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
			for(int i = 0; i < meshRenderers.Length; i ++)
			{
				for(int j = 0; j < meshRenderers[i].materials.Length; j ++)
				{
					meshRenderers[i].materials[j].renderQueue = 1000001;
				}
			}

			for(int i = 0; i < m_PSystems.Length; i ++)
			{
				for(int j = 0; j < m_PSystems[i].renderer.materials.Length; j ++)
				{
					m_PSystems[i].renderer.materials[j].renderQueue = 1000001;
				}
			}
		}

		// Only Init clears the life cap and Enable does not, so a value from SetLifeTimeMax
		// carries over to later uses of this pooled object.
		m_LifeTimeMax = 0f;
	}

	public void SetStoryEff(bool flag)
	{
		m_bStoryEff = flag;
	}

	public bool IsStoryEff()
	{
		return m_bStoryEff;
	}

	public override void Enable (Vector3 pos)
	{
		base.Enable (pos);

		SetEffScale(m_EffScale);

		for(int i = 0;i < m_PSystems.Length;i++)
		{
			m_PSystems[i].Play();
		}

		for(int i = 0;i < m_Animations.Length;i++)
		{
			m_Animations[i].Play();
		}

		m_LifeTimer = 0f;

		m_NextSndIdx = -1;
		m_CurSndTimer = 0f;

		m_bStoryEff = false;

		// If the sound and time arrays differ in length, an error is logged and m_NextSndIdx stays
		// -1, so no sound plays; the rest of Enable has already run.
		if(m_SndIds.Length > 0)
		{
			if(m_SndIds.Length != m_SndTimes.Length)
			{
				Debug.LogError("Not Matched SndId & SndTimes in BaseEff");
				return;
			}

			m_NextSndIdx = 0;
		}
	}

	public override void Disable ()
	{
		base.Disable();

		for(int i = 0;i < m_PSystems.Length;i++)
		{
			m_PSystems[i].Stop(true);
			m_PSystems[i].Clear(true);
		}

		for(int i = 0;i < m_Animations.Length;i++)
		{
			m_Animations[i].Stop();
		}
	}

	public void ReStart()
	{
		for(int i = 0;i < m_PSystems.Length;i++)
		{
			m_PSystems[i].Play(true);
		}
	}

	public void Pause()
	{
		for(int i = 0;i < m_PSystems.Length;i++)
		{
			m_PSystems[i].Stop(true);
		}
	}

	public void SetEffScale(float scale)
	{
		for(int i = 0; i < m_PSystems.Length; i ++)
		{
			// Scales from the baselines captured in Init, so calls do not compound: a base size of
			// 2 becomes 3 at scale 1.5 and goes back to 2 at scale 1.
			m_PSystems[i].startSize = m_BaseStartSizes[i] * scale;
			m_PSystems[i].startSpeed = m_BaseStartSpeeds[i] * scale;
		}
	}

	public void SetLifeTimeMax(float timeMax)
	{
		m_LifeTimeMax = timeMax;
	}

	void LateUpdate() 
	{  
		if(m_IsBillboard && Camera.main != null)
		{
			gameObject.transform.rotation = Camera.main.transform.rotation;
		}
	}

	protected override void UpdateObj(float delta)
	{
		base.UpdateObj(delta);

		if(m_NextSndIdx >= 0)
		{
			UpdateSnds(delta);
		}

		if(!m_bDontPayback)
			CheckDisable(delta);
	}

	protected void UpdateSnds(float delta)
	{
		m_CurSndTimer += delta;
		// Times are counted from Enable, not between sounds. With times {0.2, 0.5} the first sound
		// plays at 0.2 s and the second at 0.5 s, and at most one sound fires per frame.
		if(m_CurSndTimer >= m_SndTimes[m_NextSndIdx])
		{
			SndManager.PlaySnd(m_SndIds[m_NextSndIdx]);

			m_NextSndIdx ++;

			if(m_NextSndIdx >= m_SndIds.Length)
			{
				m_NextSndIdx = -1;
			}
		}
	}

	protected virtual void CheckDisable(float delta)
	{
		bool bAlive = false;

		for(int i = 0; i < m_PSystems.Length; i ++)
		{
			if(m_PSystems[i].IsAlive(true))
			{
				bAlive = true;
				break;
			}
		}

		if(!bAlive)
		{
			for(int i = 0; i < m_Animations.Length; i ++)
			{
				if(m_Animations[i].isPlaying)
				{
					bAlive = true;
					break;
				}
			}

		}

		// A positive life cap overrides both liveness checks: the effect lasts exactly until the
		// timer reaches the cap, whether or not its particles or animations are still running.
		if(m_LifeTimeMax > 0f)
		{
			m_LifeTimer += delta;
			if(m_LifeTimer >= m_LifeTimeMax)
			{
				bAlive = false;
			}
			else
			{
				bAlive = true;
			}
		}
		
		if(!bAlive)
		{
			if(m_bStoryEff)
			{
				ObjectManager.PayBackStoryEff(m_Id, gameObject);
			}
			else
			{
				ObjectManager.PayBackEff(m_Id, gameObject);
			}
		}
	}
}
