/*
 * Toggles the hero's auto-battle. OnPressBtn applies its guards and calls SetEnable with the
 * opposite state. SetEnable fetches the hero and its AI on first use, creates the effect once,
 * passes the state to SetAwake, and sets the sprite alpha and the effect and description
 * visibility. Awake must run before SetEnable because it looks up m_Sprite.
 */
using UnityEngine;

public class AutoPlayBtn : MonoBehaviour 
{	
	private _BaseHero m_Hero = null;
	private _HeroAiCtrl m_HeroAiCtrl = null;

	private UISprite m_Sprite = null;
	
	public GameObject m_AutoEffect = null;

	public GameObject m_AutoDescObj;

	public GameObject m_LockObj;
	
	private bool m_bEnable;
	
	private void OnEnable()
	{
		// OnDisable always hides the description, so it is shown again here only while auto is on.
		if(true == m_bEnable)
		{			
			m_AutoDescObj.SetActive(true);
		}
	}
	
	private void OnDisable()
	{
		m_AutoDescObj.SetActive(false);
	}
	
	private void OnDestroy()
	{
		m_Hero = null;
		m_HeroAiCtrl = null;

		m_Sprite = null;

		m_AutoEffect = null;
		
		m_AutoDescObj = null;

		m_LockObj = null;
	}
	
	public void SetEnable(bool flag)
	{
		m_bEnable = flag;
		
		if(null == m_Hero)
		{
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroAiCtrl = (_HeroAiCtrl)m_Hero.GetAiCtrl();
		}

		if(null == m_AutoEffect)
		{
			// Created only on first call and parented to this button, so later calls just show or
			// hide it.
			m_AutoEffect = FxManager.PlayEff(166, Vector3.zero, 0f);
			m_AutoEffect.transform.parent = this.gameObject.transform;
			m_AutoEffect.transform.localPosition = Vector3.zero;
			m_AutoEffect.transform.localRotation = Quaternion.identity;
			m_AutoEffect.transform.localScale = Vector3.one;
		}
		
		m_HeroAiCtrl.SetAwake(m_bEnable);
		
		if(true == m_bEnable)
		{
			m_Sprite.alpha = 1f;
			
			m_AutoEffect.SetActive(true);
			
			m_AutoDescObj.SetActive(true);
		}
		else // false == enable
		{
			m_Sprite.alpha = 0.5f;
			
			m_AutoEffect.SetActive(false);
			
			m_AutoDescObj.SetActive(false);
		}
	}

	private void Awake()
	{
		m_Sprite = this.gameObject.GetComponentInChildren<UISprite>();
		
		m_bEnable = false;
		m_Sprite.alpha = 0.5f;

		if(null != m_AutoEffect)
		{
			m_AutoEffect.SetActive(false);
		}
		
		m_AutoDescObj.SetActive(false);
	}
		
	// Use this for initialization
	private void Start () {
	
	}
	
	public void OnPressBtn()
	{

		// AutoRetryMacro수행중에는 AutoPlay를 수행하지 않는다.
		GameObject autoRetryMacroObj = GameObject.Find("_AutoRetryMacro");
		// While the macro runs, a press can still switch auto on, but it is ignored when auto is
		// already on.
		if(null != autoRetryMacroObj && AutoRetryMacro.Instance.IsRunning())
		{
			if(m_bEnable == true)
			{
				SDebug.Log("AutoRetryMacro is Running!");
				return;
			}
		}
		
		if(null == m_Hero)
		{
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();				
			m_HeroAiCtrl = (_HeroAiCtrl)m_Hero.GetAiCtrl();
		}
		
		// A dead hero or the JOK debuff blocks the toggle in both directions, and a notice is
		// shown.
		if( m_Hero.IsDead() )
		{			
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM,993/*오토전투 조건이 맞지 않습니다.*/, 0f);
			
			return;
		}
		
		// 조크 관련
		if( m_Hero.HasDebuff(EnumDefine.DebuffT.JOK ) )
		{			
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM,993/*오토전투 조건이 맞지 않습니다.*/, 0f);
			
			return;
		}		
		
		SetEnable(!m_bEnable);
		
		UIManager.SetAutoPlayEnable(m_bEnable);
	}
}
