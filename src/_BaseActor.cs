using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every object that acts in a scene (characters, pets, bullets, effects, game items).
/// It holds the int-keyed state machine its subclasses drive (RegistState, then ChangeState, with
/// UpdateObj running the current state's update every frame), the model (m_FBX) with its
/// animations and the animation events registered on them, facing, team and the controllers
/// that steer it.
/// </summary>
public class _BaseActor : _BaseObject
{
	/// <summary>
	/// State ids shared across actors, named as the boss controllers use them. The values follow
	/// _BaseCharacter.eState (Idle 3, Die 13) and the raid boss list that starts at 15
	/// (Raid005_Monster.eState: OutIdle 22, Groggy 24); the boss-005 phases come right after it.
	/// </summary>
	public class EnumStateT
	{
		public const int Idle						= 3;
		public const int StDead						= 13;

		public const int OutIdle					= 22;	// 빈공중에 매달려 있는 상태
		public const int Groggy						= 24;	// 기절 상태

		public const int StBoss005Crack				= 26;
		public const int StBoss005CrackEx			= 27;
		public const int StBoss005MoveLaser			= 28;
		public const int StBoss005MoveLaserEx		= 29;
		public const int StBoss005DragonHeart		= 30;
		public const int StBoss005DragonHeartEx		= 31;
	}

	/// <summary>
	/// States of a pet model shown in a UI window: it idles there (S) and, once the player lets go of
	/// it, plays its lobby action (E), which returns it to the idle. They are the pet's lobby states.
	/// </summary>
	public enum eFSM_STATE
	{
		eFSM_EVENT_S_IDLE_INUI = (int)_BasePet.eState.LobbyIdle,
		eFSM_EVENT_E_IDLE_INUI = (int)_BasePet.eState.LobbyAction,
	}

	/// <summary>
	/// States a model takes in result windows, given to ChangeState without a cast: idle in the UI,
	/// and the action played when the pet is shown after an evolution.
	/// </summary>
	public class STATE
	{
		public const int UI_IDLE			= (int)eFSM_STATE.eFSM_EVENT_S_IDLE_INUI;
		public const int EVOLUTION			= (int)eFSM_STATE.eFSM_EVENT_E_IDLE_INUI;
	}

	/// <summary>
	/// One animation event: funcName is sent to the model at time seconds into the clip.
	/// </summary>
	protected class AniEvt
	{
		public string funcName;
		public float time;
	}

	// Object
	public GameObject m_FBX;
	public GameObject m_Shadow;

	// Controller
	protected _BaseCtrl m_Ctrl;
	protected _BaseAiCtrl m_AiCtrl;

	// Team
	protected int m_TeamId;

	// Direction
	protected Vector3 m_Direction;

	// State
	protected int m_CurState;
	protected int m_PrevState;
	protected float m_StateTimer;
	protected StateParam m_StateParam = new StateParam();
	protected Dictionary<int, StateFunc> m_StateFuncs = new Dictionary<int, StateFunc>();

	// Animation
	protected Dictionary<string, List<AniEvt>> m_AniEvts = new Dictionary<string, List<AniEvt>>();
	protected string m_CurAniName = string.Empty;
	protected float m_CurAniTime;
	protected bool m_bCurAniStart;
	protected bool m_bCurAniEnd;

	// Turn
	protected Quaternion m_TurnSrcRot;
	protected Quaternion m_TurnDestRot;
	protected Vector3 m_TurnDestDir;
	protected float m_TurnTimer;
	protected float m_TurnTime;

	// Material (Shine, Alpha)
	protected Material[] m_Materials = new Material[0];
	protected float m_ShineTimer;

	// Bullet
	protected int m_BulletUidCount;

	//--------------------------------------------------------------------------------
	// Get, Set
	//--------------------------------------------------------------------------------
	public _BaseCtrl GetCtrl()
	{
		return m_Ctrl;
	}

	public void SetCtrl(_BaseCtrl ctrl)
	{
		m_Ctrl = ctrl;
	}

	public _BaseAiCtrl GetAiCtrl()
	{
		return m_AiCtrl;
	}

	public void SetAiCtrl(_BaseAiCtrl aiCtrl)
	{
		m_AiCtrl = aiCtrl;
	}

	public int GetTeamId()
	{
		return m_TeamId;
	}

	/// <summary>
	/// Also reached by SendMessage("SetTeamId", id) when a spawner sets up the object.
	/// </summary>
	public virtual void SetTeamId(int teamId)
	{
		m_TeamId = teamId;
	}

	public Vector3 GetDirection()
	{
		return m_Direction;
	}

	public int GetCurState()
	{
		return m_CurState;
	}

	public int GetCurStateId()
	{
		return m_CurState;
	}

	/// <summary>
	/// Numbers the bullets this actor fires, so "name_Bullet_n" is unique while it lives.
	/// </summary>
	public int GetBulletUid()
	{
		return ++m_BulletUidCount;
	}

	//--------------------------------------------------------------------------------
	// Init
	//--------------------------------------------------------------------------------
	public override void Init(int uid)
	{
		base.Init(uid);

		// Like the message handlers, states and animation events are registered again by the
		// subclass after base.Init, so the tables start empty.
		m_StateFuncs.Clear();
		m_AniEvts.Clear();

		m_Ctrl = null;
		m_AiCtrl = null;

		m_TeamId = 0;
		m_Direction = gameObject.transform.localRotation * Vector3.forward;

		// 0 is no state; every registered state id is above it.
		m_CurState = 0;
		m_PrevState = 0;
		m_StateTimer = 0f;

		m_CurAniName = string.Empty;
		m_CurAniTime = 0f;
		m_bCurAniStart = false;
		m_bCurAniEnd = false;

		m_TurnTimer = 0f;
		m_TurnTime = 0f;

		m_ShineTimer = 0f;
		m_BulletUidCount = 0;

		// Materials of every renderer under the model, in renderer order; effects such as
		// ChainEff use the first one directly.
		List<Material> materials = new List<Material>();
		if (m_FBX != null)
		{
			Renderer[] renderers = m_FBX.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < renderers.Length; i++)
			{
				Material[] rendererMaterials = renderers[i].materials;
				for (int j = 0; j < rendererMaterials.Length; j++)
				{
					materials.Add(rendererMaterials[j]);
				}
			}
		}
		m_Materials = materials.ToArray();
	}

	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_StateTimer = 0f;
		m_TurnTime = 0f;
		m_ShineTimer = 0f;
	}

	//--------------------------------------------------------------------------------
	// State
	//--------------------------------------------------------------------------------
	protected void RegistState(int state, StateFunc.EnterFunc enter, StateFunc.UpdateFunc update = null, StateFunc.ExitFunc exit = null)
	{
		StateFunc stateFunc = new StateFunc();
		stateFunc.enterFunc = enter;
		stateFunc.updateFunc = update;
		stateFunc.exitFunc = exit;

		// A state registered twice replaces the first registration, so a subclass can take over
		// a state its base class set up.
		m_StateFuncs[state] = stateFunc;
	}

	/// <summary>
	/// Leaves the current state and enters the new one. The new state, the previous state and a
	/// zero timer are set before its enter func runs, so the enter func sees them and may itself
	/// change state again. A state with no registered funcs is still taken. Without a param the
	/// enter func gets a blank one (zero force...), as callers such as TutorialTrig_003 enter Die
	/// that way and Die_Enter reads it.
	/// </summary>
	public void ChangeState(int state, StateParam param = null)
	{
		if (param == null)
		{
			param = new StateParam();
		}

		if (m_StateFuncs.ContainsKey(m_CurState) && m_StateFuncs[m_CurState].exitFunc != null)
		{
			m_StateFuncs[m_CurState].exitFunc();
		}

		m_PrevState = m_CurState;
		m_CurState = state;
		m_StateTimer = 0f;

		if (m_StateFuncs.ContainsKey(state) && m_StateFuncs[state].enterFunc != null)
		{
			m_StateFuncs[state].enterFunc(param);
		}
	}

	protected override void UpdateObj(float delta)
	{
		base.UpdateObj(delta);

		UpdateTurn(delta);

		UpdateAniEvts(delta);

		UpdateShine(delta);

		// The update func keeps its own m_StateTimer; the base only resets it on a change.
		if (m_StateFuncs.ContainsKey(m_CurState) && m_StateFuncs[m_CurState].updateFunc != null)
		{
			m_StateFuncs[m_CurState].updateFunc(delta);
		}
	}

	//--------------------------------------------------------------------------------
	// Direction
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Faces dir at once and ends any turn in progress. A zero vector keeps the current facing.
	/// </summary>
	public void Look(Vector3 dir)
	{
		m_TurnTime = 0f;

		SetDirection(dir);
	}

	/// <summary>
	/// Turns to face targetPos (on the ground plane) over turnTime seconds; 0 or less turns at once.
	/// The default is the 0.2 seconds nearly all callers pass.
	/// </summary>
	public void Turn(Vector3 targetPos, float turnTime = 0.2f)
	{
		Vector3 destDir = targetPos - gameObject.transform.position;
		destDir.y = 0f;
		if (destDir == Vector3.zero)
		{
			return;
		}
		destDir.Normalize();

		if (turnTime <= 0f)
		{
			Look(destDir);
			return;
		}

		m_TurnSrcRot = gameObject.transform.rotation;
		m_TurnDestRot = Quaternion.LookRotation(destDir);
		m_TurnDestDir = destDir;
		m_TurnTimer = 0f;
		m_TurnTime = turnTime;
	}

	protected void UpdateTurn(float delta)
	{
		if (m_TurnTime <= 0f)
		{
			return;
		}

		m_TurnTimer += delta;
		if (m_TurnTimer >= m_TurnTime)
		{
			m_TurnTime = 0f;
			SetDirection(m_TurnDestDir);
			return;
		}

		Quaternion rot = Quaternion.Lerp(m_TurnSrcRot, m_TurnDestRot, m_TurnTimer / m_TurnTime);
		gameObject.transform.rotation = rot;
		m_Direction = rot * Vector3.forward;
	}

	protected void SetDirection(Vector3 dir)
	{
		if (dir == Vector3.zero)
		{
			return;
		}
		dir.Normalize();

		m_Direction = dir;
		gameObject.transform.rotation = Quaternion.LookRotation(dir);
	}

	//--------------------------------------------------------------------------------
	// Animation
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Registers funcName to be sent to the model when the clip aniName reaches time seconds.
	/// The model receives it with this actor's uid, as it would from an animation event, and its
	/// forwarder (HeroFBX, MonsterFBX ...) passes it on to this object. The same function may be
	/// registered several times on one clip.
	/// </summary>
	protected void RegistAniEvt(string aniName, string funcName, float time)
	{
		List<AniEvt> evts = null;
		if (!m_AniEvts.TryGetValue(aniName, out evts))
		{
			evts = new List<AniEvt>();
			m_AniEvts.Add(aniName, evts);
		}

		AniEvt evt = new AniEvt();
		evt.funcName = funcName;
		evt.time = time;
		evts.Add(evt);
	}

	/// <summary>
	/// Plays aniName at speed, crossfading over fadeTime (0 switches at once). The same clip still
	/// playing is kept where it is unless bRewind is set, which starts it again from the top.
	/// </summary>
	public void PlayAni(string aniName, float fadeTime = 0f, bool bRewind = false, float speed = 1f)
	{
		if (m_FBX == null || m_FBX.animation == null)
		{
			return;
		}

		Animation ani = m_FBX.animation;
		if (ani.GetClip(aniName) == null)
		{
			SDebug.Log("Not Found Animation: " + aniName + " in " + m_Name);
			return;
		}

		bool bSameAni = (m_CurAniName == aniName) && ani.IsPlaying(aniName);
		if (bSameAni && bRewind)
		{
			// Stop puts the clip back to its start, so the play below begins again.
			ani.Stop(aniName);
		}

		ani[aniName].speed = speed;

		if (fadeTime > 0f)
		{
			ani.CrossFade(aniName, fadeTime);
		}
		else
		{
			ani.Play(aniName);
		}

		if (!bSameAni || bRewind)
		{
			m_CurAniName = aniName;
			m_CurAniTime = 0f;
			m_bCurAniStart = true;
			m_bCurAniEnd = false;
		}
	}

	public void ChangeAniSpeed(string aniName, float speed)
	{
		if (m_FBX == null || m_FBX.animation == null || m_FBX.animation.GetClip(aniName) == null)
		{
			return;
		}

		m_FBX.animation[aniName].speed = speed;
	}

	/// <summary>
	/// Moves the played clip's clock on by delta at the clip's speed and sends every event whose
	/// time was passed. At its end a clip that is still playing wraps round (a looping clip), one
	/// that stopped sends nothing more.
	/// </summary>
	protected void UpdateAniEvts(float delta)
	{
		if (m_CurAniName == string.Empty || m_FBX == null || m_FBX.animation == null)
		{
			return;
		}

		List<AniEvt> evts = null;
		if (!m_AniEvts.TryGetValue(m_CurAniName, out evts))
		{
			return;
		}

		Animation ani = m_FBX.animation;
		AnimationClip clip = ani.GetClip(m_CurAniName);
		if (clip == null)
		{
			return;
		}

		if (m_bCurAniEnd)
		{
			return;
		}

		string aniName = m_CurAniName;
		float length = clip.length;
		float prevTime = m_CurAniTime;
		float curTime = prevTime + delta * ani[aniName].speed;
		// On the first frame of a clip an event at its very start is sent too.
		bool bFirst = m_bCurAniStart;
		m_bCurAniStart = false;

		for (int i = 0; i < evts.Count; i++)
		{
			AniEvt evt = evts[i];
			bool bPassed = (bFirst ? evt.time >= prevTime : evt.time > prevTime) && evt.time <= curTime;
			if (bPassed)
			{
				m_FBX.SendMessage(evt.funcName, m_Uid);

				// An event may start another clip; the rest belong to the clip that is over.
				if (m_CurAniName != aniName || m_bCurAniStart)
				{
					return;
				}
			}
		}

		if (curTime >= length)
		{
			if (length > 0f && ani.IsPlaying(aniName))
			{
				// Looping clip: go round and send the events of the next lap up to the new time.
				curTime -= length * Mathf.Floor(curTime / length);
				for (int i = 0; i < evts.Count; i++)
				{
					if (evts[i].time <= curTime)
					{
						m_FBX.SendMessage(evts[i].funcName, m_Uid);
						if (m_CurAniName != aniName || m_bCurAniStart)
						{
							return;
						}
					}
				}
			}
			else
			{
				m_bCurAniEnd = true;
			}
		}

		m_CurAniTime = curTime;
	}

	//--------------------------------------------------------------------------------
	// Material
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Lights the model up for time seconds, as a hit flash.
	/// </summary>
	public void ShineEff(float time)
	{
		m_ShineTimer = time;

		for (int i = 0; i < m_Materials.Length; i++)
		{
			m_Materials[i].SetColor("_ShineColor", Color.white);
		}
	}

	protected void UpdateShine(float delta)
	{
		if (m_ShineTimer <= 0f)
		{
			return;
		}

		m_ShineTimer -= delta;
		if (m_ShineTimer <= 0f)
		{
			m_ShineTimer = 0f;
			for (int i = 0; i < m_Materials.Length; i++)
			{
				m_Materials[i].SetColor("_ShineColor", Color.black);
			}
		}
	}

	/// <summary>
	/// Sets the model's transparency (1 opaque, 0 invisible); hide and show fade through it and
	/// a changed part calls it to match the rest of the body.
	/// </summary>
	public void RefreshAlpha(float alpha)
	{
		if (m_FBX == null)
		{
			return;
		}

		// Taken again from the renderers, since parts may have been swapped since Init.
		Renderer[] renderers = m_FBX.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++)
		{
			Material[] materials = renderers[i].materials;
			for (int j = 0; j < materials.Length; j++)
			{
				materials[j].SetColor("_Color", new Color(1f, 1f, 1f, alpha));
			}
		}
	}
}
