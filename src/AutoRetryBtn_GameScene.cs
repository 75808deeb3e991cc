/*
 * Lets the player view and stop the auto-retry macro in the game scene. OnEnable shows the macro
 * button only if an object named "_AutoRetryMacro" exists, and it always starts with the option
 * panel hidden. PushMacroBtn refreshes the check marks and toggles the panel. PushAutoRetry asks
 * for confirmation, and the StopMacro callback turns the macro off, passing both check marks.
 */
using UnityEngine;

public class AutoRetryBtn_GameScene : MonoBehaviour {
	
	public GameObject m_AutoRetryMacroBtn = null;
	public UILabel m_LabelAutoRetry;
	public UILabel m_LabelAutoRevive;
	public GameObject m_CheckOptionObj = null;
	public GameObject m_CheckMarkAutoRetry = null;
	public GameObject m_CheckMarkAutoRevive = null;
	
	bool m_bShowCheckOptionflag;


	// Use this for initialization
	void Awake () {
		
		UIHelper.ResetUILabelContent(m_LabelAutoRetry);
		UIHelper.ResetUILabelContent(m_LabelAutoRevive);
	}
	
	void OnEnable()
	{
		GameObject autoRetryMacroObj = GameObject.Find("_AutoRetryMacro");
		if(null != autoRetryMacroObj)
		{
			m_AutoRetryMacroBtn.SetActive(true);
			// The panel is hidden on every enable, whatever its state before.
			m_bShowCheckOptionflag = false;
			m_CheckOptionObj.SetActive(m_bShowCheckOptionflag);
		}
		else
		{
			m_AutoRetryMacroBtn.SetActive(false);
			m_bShowCheckOptionflag = false;
			m_CheckOptionObj.SetActive(m_bShowCheckOptionflag);
		}
	}

	void Start()
	{		
		UIHelper.SetLabelContent(m_LabelAutoRetry, 5425, false);		
		UIHelper.SetLabelContent(m_LabelAutoRevive, 5425, true);
	}

	void OnDisable()
	{
		
	}
	
	void OnDestroy()
	{
		m_AutoRetryMacroBtn = null;
		m_LabelAutoRetry = null;
		m_LabelAutoRevive = null;
		m_CheckOptionObj = null;
		m_CheckMarkAutoRetry = null;
		m_CheckMarkAutoRevive = null;	
	}
	
	void SetCheckMarks()
	{
		// AutoRetry Check Mark Instatntiate
		m_CheckMarkAutoRetry.SetActive( AutoRetryMacro.Instance.IsRunning());
		
		// Auto Revive Check Mark Instantitate
		m_CheckMarkAutoRevive.SetActive(false);	// 아직 Revive 기능은 구현 안됨.
	}
	
	public void PushMacroBtn()
	{
		// Check Marksm Instatntiate
		SetCheckMarks();
				
		if(false == m_bShowCheckOptionflag)
		{
			m_bShowCheckOptionflag = true;		
			m_CheckOptionObj.SetActive(m_bShowCheckOptionflag);
		}
		else
		{
			m_bShowCheckOptionflag = false;
			m_CheckOptionObj.SetActive(m_bShowCheckOptionflag);
		}
	}
	
	public void PushAutoRetry()
	{		
		// Nothing happens without the macro object. On confirm the popup calls StopMacro, and no
		// callback is given for the other choice.
		if( GameObject.Find("_AutoRetryMacro") != null )
		{			
			//팝업 메시지창, 확인버튼 누르면 on, off 스위칭 콜백됨			
			UIHelper.PopupUI_SmallSell(5426/*자동 재시작 기능을 해제하시겠습니까?*/, StopMacro, null, false);			
		}
	}
	
	public void PushAutoRevive()
	{
	}
	
	// Set Off the Auto Retry Function
	void StopMacro()
	{
		//팝업 콜백됨
		AutoRetryMacro.Instance.MacroOFF(m_CheckMarkAutoRetry, m_CheckMarkAutoRevive);			
	}
	
	void Update()
	{
	}
}
