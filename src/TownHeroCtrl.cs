/*
 * Drives the local player's hero in town. Each UpdateCtrl reads the on-screen stick into a flat
 * direction, optionally shows a direction marker, then lets the base class run the handler
 * registered for the current state. The IDLE, MOVE and TOWN_SOCIAL_LOOP handlers turn stick input
 * into move messages, and MOVE also sends a periodic position report to the town. Separately,
 * LateUpdate handles taps: a press arms a short window, and a release inside it raycasts for an
 * NPC or another hero to open its card. The NPC talk flag both zeroes the stick and blocks taps.
 */
using UnityEngine;

public class TownHeroCtrl : _BaseCtrl
{
	protected _BaseHero m_Hero;

	protected Vector3 m_JoyDir;
	/// <summary>
	/// Seconds between position reports sent to the town while the stick is held in MOVE.
	/// </summary>
	protected float m_SendMoveTimeMax = 1.0f;
	/// <summary>
	/// Accumulated in Move_Update; the IDLE and social-loop handlers set it to the max so that the
	/// first MOVE frame reports at once.
	/// </summary>
	protected float m_SendMoveTimer;
	
	protected GameObject m_HeroDirMarker;
	
	protected bool m_bNpcTalk;
	/// <summary>
	/// Tap window: set to 0.5 on press and counted down to zero; a release while it is still above
	/// zero counts as a tap, so a release 0.3 s after the press is accepted and one after 0.6 s is
	/// not.
	/// </summary>
	protected float m_CharTouchTimer;
	/// <summary>
	/// While above zero, new presses and releases are ignored; it is counted down to zero in
	/// LateUpdate.
	/// </summary>
	protected float m_CharTouchCoolTime;
	
	public override void Init(int id, string targetName)
	{
		base.Init(id, targetName);
		
		// The owner script must be a _BaseHero, or this cast throws.
		m_Hero = (_BaseHero)m_OwnerScript;
		
		VCAnalogJoystickBase joy = VCAnalogJoystickBase.GetInstance("stick");
		if (joy != null)
		{		
			// With the fixed-joypad option the stick stays visible in place; otherwise it appears
			// where touched and hides when released.
			if (OptionUI.GetFixedJoypad() > 0)
			{
				joy.visibleWhenNotActive = true;
				joy.positionAtTouchLocation = false;				
			}
			else
			{
				joy.visibleWhenNotActive = false;
				joy.positionAtTouchLocation = true;				
			}
			
		}
		
		m_JoyDir = Vector3.zero;
		m_HeroDirMarker = null;
		
		m_bNpcTalk = false;
		m_CharTouchTimer = 0.0f;
		m_CharTouchCoolTime = 0.0f;
		
		
		RegistStateHandler((int)_BaseCtrl.CtrlState.IDLE, Idle_Update);
		RegistStateHandler((int)_BaseCtrl.CtrlState.MOVE, Move_Update);
		RegistStateHandler((int)_BaseCtrl.CtrlState.MOVETO, MoveTo_Update);
		
		RegistStateHandler((int)_BaseCtrl.CtrlState.TOWN_SOCIAL_LOOP, TownSocialLoop_Update);
	}
	
	public void SetCharTouchCoolTime(float time)
	{
		m_CharTouchCoolTime = time;
	}
	
	public void OnNpcTalkStart()
	{
		m_bNpcTalk = true;
	}
	
	public void OnNpcTalkEnd()
	{
		m_bNpcTalk = false;
	}

	public void OnSocialAction()
	{
		m_CharTouchTimer = 0.0f;
	}

	public void OnEmoticon()
	{
		m_CharTouchTimer = 0.0f;
	}
	
	protected bool IsAvailJoyDir()
	{
		// Dead zone: (0.3, 0, 0.3) has magnitude of about 0.42 and counts as no input.
		if (m_JoyDir.magnitude > 0.5f)
			return true;
		return false;
	}
	
	protected Vector3 GetJoyDir()
	{
		return m_JoyDir;
	}
	
	
	protected override void UpdateCtrl(float delta)
	{
		// 조이스틱의 아날로그 입력값을 받아서 히어로의 최종 이동방향을 결정하자.
		UpdateJoyState(delta);
		
		// 디버깅을 위한 영웅 이동방향 마커 표시/안표시 상태 변경
		if (OptionUI.GetDisplayDir() > 0)
		{
			UpdateHeroDirMarker(delta);
		}
		
		base.UpdateCtrl(delta);
	}
	
	void LateUpdate()
	{
		// The cooldown is decremented and clamped before the touch check, so it expires on the
		// same frame it reaches zero.
		m_CharTouchCoolTime -= Time.deltaTime;
		if (m_CharTouchCoolTime < 0.0f)
			m_CharTouchCoolTime = 0.0f;
		
		UpdateCharacterTouch(Time.deltaTime);
	}
	
	/// <summary>
	/// Returns true when any blocking window is open: a small popup, the Base_Max menu, the mini
	/// chat, either GvG popup found by object name, or a town sub UI.
	/// </summary>
	private bool IsPopUp_SubWindow()
	{

		if (UIHelper.IsPopup_CommonUI(UIManager.CommonUI.PopUpSmallOk) ||
			UIHelper.IsPopup_CommonUI(UIManager.CommonUI.PopUpSmallSel) ||
			UIHelper.IsPopup_CommonUI(UIManager.CommonUI.PopUpSmallSelEX)
		)
		{
			return true;
		}

		GameObject baseMenuObj = UIManager.GetCommonUI(UIManager.CommonUI.Base_Max);
		if (baseMenuObj != null)
		{
			if (baseMenuObj.activeSelf == true)
				return true;
		}
		
		GameObject chattingUI = UIManager.GetCommonUI(UIManager.CommonUI.ChatUI_Mini);
		if (chattingUI != null)
		{
			if (chattingUI.activeSelf == true)
				return true;
		}
		
		GameObject gvgEntryPopup = GameObject.Find("PF_GvGEntry_PopupUI");
		if (gvgEntryPopup != null)
		{
			if (gvgEntryPopup.activeSelf)
				return true;
		}
		
		GameObject gvgRivalPopup = GameObject.Find("PF_GvGRival_PopupUI");
		if (gvgRivalPopup != null)
		{
			if (gvgRivalPopup.activeSelf)
				return true;
		}
		
		
		TownScene town = PlayHelper.GetTownScene();
		if (town != null)
		{
			if (town.IsActiveSubUI() == true)
				return true;
		}
		

		return false;
	}
	
	protected void UpdateCharacterTouch(float delta)
	{
		// 캐릭터 터치 및 조작 가능한 UI 를 터치한 후 Touch up을 했는지... 상태 업데이트
		m_CharTouchTimer -= delta;
		if (m_CharTouchTimer < 0.0f)
			m_CharTouchTimer = 0.0f;
			
		// During NPC talk or cooldown the press and release are not read at all, though the tap
		// window keeps counting down.
		if (m_bNpcTalk == true)
			return;
			
		if (m_CharTouchCoolTime > 0.0f)
			return;
		
		if (Input.GetMouseButtonDown(0))
		{
			m_CharTouchTimer = 0.5f;
		}

		if (Input.GetMouseButtonUp(0))
		{
			TownScene town = PlayHelper.GetTownScene();
			
			// 작은 팝업같은 고정 정보 보이는 창은 터치를 몇번이건 할 수 있다.
			if (town != null)
			{
				// Card popups are hidden on every release, before checking whether it was a tap.
				town.HidePlayerCardPopups();
			}
			
			// 터치 시간이 터무니 없이 크다면 캐릭터를 조작하려는 것이 아니다.
			if (m_CharTouchTimer <= 0.0f)
				return;
	
			// An open window consumes the tap without touching any character.
			if (IsPopUp_SubWindow() == true)
			{
				m_CharTouchTimer = 0.0f;
				return;
			}
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			// NPCs are tested first, so an NPC with an active card wins over a hero on the same
			// ray.
			if (Physics.Raycast(ray, out hit, 1000.0f, 1 << LayerMask.NameToLayer("MonBody")))
			{
				Npc001_Monster npc = hit.collider.gameObject.GetComponent<Npc001_Monster>();
				if (npc != null)
				{
					if (npc.IsActiveNpcCard() && town != null)
					{
						town.OnNpcTalkStart(npc);
						m_CharTouchTimer = 0.0f;
						return;
					}						
				}
			}
			
			if (Physics.Raycast(ray, out hit, 1000.0f, 1 << LayerMask.NameToLayer("HeroBody")))
			{
				_BaseHero hero = hit.collider.gameObject.GetComponent<_BaseHero>();
				// A tap on one's own hero is consumed and does nothing.
				if (hero.GetAccountId() == ObjectManager.m_MyHeroScript.GetAccountId())
				{
					m_CharTouchTimer = 0.0f;
					return;
				}
				
				
				PlayerCard card = hero.GetPlayerCard();
				// The card only opens when it is active and a town scene exists; otherwise the tap
				// window is left to expire.
				if (card != null && card.gameObject.activeSelf)
				{
					if (town != null)
					{
						town.SetBaseHero(hero);
						card.m_PlayerInfo.SetInfoState(true, false);
						m_CharTouchTimer = 0.0f;
					}
				}
			}
		}
	}
	
	protected void UpdateJoyState(float delta)
	{
		if (m_bNpcTalk == true)
		{
			m_JoyDir = Vector3.zero;
			return;
		}
		
		VCAnalogJoystickBase joy = VCAnalogJoystickBase.GetInstance("stick");
		if (joy != null && joy.gameObject.activeSelf)
		{
			m_JoyDir.x = joy.AxisX;
			// Stick Y maps to world Z and height is zeroed, so the direction lies on the ground
			// plane.
			m_JoyDir.y = 0.0f;
			m_JoyDir.z = joy.AxisY;
		}
		else
		{
			m_JoyDir = Vector3.zero;
		}
	}
	
	protected void UpdateHeroDirMarker(float delta)
	{
		if (m_HeroDirMarker == null)
		{
			// Created once, then parented to the hero with an identity local transform so it
			// follows the hero; later frames only toggle it with the stick input.
			int indiEffId = 8;
			
			m_HeroDirMarker = FxManager.PlayEff(indiEffId, Vector3.zero, 0.0f);
			m_HeroDirMarker.transform.parent = m_Hero.gameObject.transform;
			m_HeroDirMarker.transform.localPosition = Vector3.zero;
			m_HeroDirMarker.transform.localRotation = Quaternion.identity;
			m_HeroDirMarker.transform.localScale = Vector3.one;
		}
		
		if (IsAvailJoyDir())
		{
			if (m_HeroDirMarker.activeSelf == false)
				m_HeroDirMarker.SetActive(true);
		}
		else
		{
			if (m_HeroDirMarker.activeSelf == true)
				m_HeroDirMarker.SetActive(false);
		}
	}
	
	public virtual void Idle_Update(float delta)
	{
		
		// 조이스틱 인풋이 들어왔다면. 이동으로 상태전환 할 준비를 한다. 
		if (IsAvailJoyDir())
		{
			// 한번 전환 되었으니 바로 한번 보는 상황을 만들기 위해.. 타이머 초기화
			m_SendMoveTimer = m_SendMoveTimeMax;
			
			// Sent every frame while the stick is held in this state.
			SendObjMsgHelper.SendMsg_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
		}
	}

	public virtual void Move_Update(float delta)
	{
		// 플레이어 조이스틱 방향 Input 이 존재하면 이동한다.
		if (IsAvailJoyDir())
		{
			// 플레이어의 이동정보를 전송할 경우 전송 타이머를 초기화 한다.
			m_SendMoveTimer += delta;
			// With the max at 1.0 and delta 0.016, the first frame after entering from IDLE
			// reaches 1.016 and reports, then the timer restarts at 0 and the next report comes
			// about 63 frames later.
			if (m_SendMoveTimer >= m_SendMoveTimeMax)
			{
				m_SendMoveTimer = 0.0f;
				SendObjMsgHelper.SendMsgToTown_MoveTo(m_Hero.transform.position);
			}
			
			SendObjMsgHelper.SendMsg_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(), m_Hero.transform.position);
		}
		else
		{
			// With no stick input, an idle message is sent every frame with the hero's current
			// facing.
			SendObjMsgHelper.SendMsgToTown_Idle(m_Hero.GetName(), m_Hero.GetName(), m_Hero.GetDirection(), m_Hero.transform.position);
		}
	}
	
	/// <summary>
	/// MOVETO has no behaviour for the local hero.
	/// </summary>
	public virtual void MoveTo_Update(float delta)
	{
	}
	
	public void TownSocialLoop_Update(float delta)
	{
		// 조이스틱 인풋이 들어왔다면. 이동으로 상태전환 할 준비를 한다. 
		if (IsAvailJoyDir())
		{
			// 한번 전환 되었으니 바로 한번 보는 상황을 만들기 위해.. 타이머 초기화
			m_SendMoveTimer = m_SendMoveTimeMax;
			
			SendObjMsgHelper.SendMsg_Move(m_Hero.GetName(), m_Hero.GetName(), GetJoyDir(),m_Hero.transform.position);
		}
	}
	
}
