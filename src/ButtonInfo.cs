using UnityEngine;

/// <summary>
/// Shows a tooltip popup after a button has been held for m_fTime seconds, and closes it when the
/// button is released.
/// </summary>
public class ButtonInfo : MonoBehaviour {

    public EnumDefine.TooltipInfoT m_ButtonType; //버튼의 툴팁타입
	
    //지정일시동안 마우스 오버했을 때 펼쳐줄 스크립트
	private PopUpDescUI m_Buttoninfosc;

	//마우스오버된 시간
	private float m_fTimer = 0.0f;
	//팝업창을 띄울지 말지 기준이 될 시간
	private float m_fTime = 0.5f;
	//마우스오버했는지 체크하는 불리언값
	private bool m_IsOnTimer = false;
	//버튼의 콜라이더상태가 꺼진상태인지 체크하는 불리언값
	private bool m_IsLock = false;
	//처음인지 체크해주는 불리언값
	private bool m_Isfirst = false;
	
	/*
     * 타운씬에 쓰이는 버튼들에 툴팁을 띄우기 위해 세팅해주는 함수
     */
	public void SetTooltipInfoT(EnumDefine.TooltipInfoT type)
	{
		m_ButtonType = type;
	}
	
	/*
     * 로비씬에 쓰이는 버튼들과 타운씬에 쓰이는 버튼들에 툴팁을 담당하는객체의 변수를 초기화 해주는 함수
     */
	void Start () 
	{
		// If both scene roots exist, the town scene's popup wins because it is assigned last. If
		// neither exists, m_Buttoninfosc stays null.
		GameObject curscene = null;
		//로비씬에서의 버튼일 경우 해당 스크립트 변수를 찾아 대입해줌
		curscene = GameObject.Find("_LobbyScene");
		if(curscene != null)
		{
			LobbyScene lobbyscript = curscene.GetComponent<LobbyScene>();
			m_Buttoninfosc = lobbyscript.GetButtonInfo().GetComponent<PopUpDescUI>();
		}
		
		//타운씬에서의 버튼일 경우 해당 스크립트 변수를 찾아 대입해줌
		curscene = GameObject.Find("_TownScene");
		if(curscene != null)
		{
			TownScene townscript = curscene.GetComponent<TownScene>();
			m_Buttoninfosc = townscript.GetButtonInfo().GetComponent<PopUpDescUI>();
		}
	}

	/*
     * 씬이 끝나면 타이머를 종료해주는 함수
     */
	void OnDisable()
	{
		m_IsOnTimer = false;
		m_fTimer = 0.0f;
	}

	/*
     * 마우스 오버체크하는 함수
     */
	void OnPress(bool isPressed)
	{
		if(this.m_ButtonType ==  EnumDefine.TooltipInfoT.NONE)
			return;
		
		m_IsOnTimer = isPressed;
		
		if(!isPressed)
		{
			//마우스가 떨어질 경우 담당객체의 스크립트의 닫히는 함수를 실행
			m_fTimer = 0.0f;
			m_Buttoninfosc.ShowDesc(false,m_ButtonType, this.gameObject);
		}
	}

	/*
     * 타이머를 체크해주는 갱신함수(프레임간 경과시간에 영향을 받음)
     */
	void Update () 
	{
		if(this.m_ButtonType == EnumDefine.TooltipInfoT.NONE )
			return;
		
		//마우스가 반응중일 경우
		if(m_IsOnTimer)
		{
			//첫시점일 경우 콜라이더 상태 체크
			if(!m_Isfirst)
			{
				if(this.gameObject.GetComponent<UIButton>() != null)
				{
					m_IsLock = !this.gameObject.GetComponent<UIButton>().enabled; 	
				}
				m_Isfirst = true;
			}
				
			if(!m_IsLock)
			{
				//버튼의 콜라이더활성화
				if(this.gameObject.GetComponent<UIButton>() != null)
				{
					// This re-enables the button each frame while it is held, unless it was locked
					// on the first press. The line below then disables it again once the tooltip
					// opens.
					this.gameObject.GetComponent<UIButton>().enabled = true;
				}
			}
			
			//마우스 오버한 시점의 총합산시간을 체크
			m_fTimer += Time.deltaTime;
			
			//총합산시간이 체크시점보다 클경우 담당객체의 스크립트의 윈도우 오픈함수를실행
			if(m_fTimer >= m_fTime)
			{
				//버튼의 콜라이더 비활성화
				if(this.gameObject.GetComponent<UIButton>() != null)
				{
					this.gameObject.GetComponent<UIButton>().enabled = false;
				}

				// This is called every frame while the button stays held after the threshold, not
				// only once.
				m_Buttoninfosc.ShowDesc(true,m_ButtonType, this.gameObject);
			}
		}
	}
	
}
