/*
 * Shows start and stop buttons for iOS ReplayKit screen recording. Awake deactivates the whole
 * object when the feature flag is off or ReplayKit is unavailable. Each frame, Update shows only
 * the button that matches the current recording state. Exceptions from the ReplayKit calls are
 * caught and logged rather than thrown.
 */
using UnityEngine;

using iOS = UnityEngine.iOS; // must inlcude this NameSpace

public class ReplayKitBtnUI : MonoBehaviour
{
	public UILabel m_LabelStart;
	public UILabel m_LabelStop;

	public GameObject m_StartBtnObj;
	public GameObject m_StopBtnObj;
	
	private bool m_bInit = false;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelStart);
		UIHelper.ResetUILabelContent(m_LabelStop);

		if(!GeneralDefine.m_UseIOSReplayKit || !iOS.ReplayKit.isAvailable)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDestroy()
	{
		m_LabelStart = null;
		m_LabelStop = null;
		m_StartBtnObj = null;
		m_StopBtnObj = null;
	}

	void Start()
	{
		UIHelper.SetContent(m_LabelStart, 933, false);
		UIHelper.SetContent(m_LabelStop, 933, true);
	}
	
	public void PushStartBtn()
	{
		if(GeneralDefine.m_UseIOSReplayKit == true)
		{
			try
			{
				if(iOS.ReplayKit.isAvailable)
				{
					// Checking isRecording first keeps a second press from starting a recording
					// that is already running.
					if(!iOS.ReplayKit.isRecording)
					{
						// The false argument starts recording without the microphone.
						iOS.ReplayKit.StartRecording(false);
					}
				}
			}
			catch(System.Exception ex)
			{
				string exceptionTS = ex.ToString();
				SDebug.Log("replaykit PushStartBtn: " + exceptionTS);
			}
		}
	}
	
	public void PushStopBtn()
	{
		if(GeneralDefine.m_UseIOSReplayKit == true)
		{
			try
			{
				if(iOS.ReplayKit.isAvailable)
				{
					if(iOS.ReplayKit.isRecording)
					{
						iOS.ReplayKit.StopRecording();
					}
				}	
			}
			catch(System.Exception ex)
			{
				string exceptionTS = ex.ToString();
				SDebug.Log("replaykit PushStopBtn : " + exceptionTS);
			}
		}
	}

	/// <summary>
	/// Polling every frame keeps the buttons in sync even when recording stops outside these
	/// handlers.
	/// </summary>
	void Update()
	{
		if(GeneralDefine.m_UseIOSReplayKit == true)
		{
			try
			{
				if(iOS.ReplayKit.isAvailable)
				{
					if(iOS.ReplayKit.isRecording)
					{
						m_StartBtnObj.SetActive(false);
						m_StopBtnObj.SetActive(true);
					}
					else
					{
						m_StartBtnObj.SetActive(true);
						m_StopBtnObj.SetActive(false);
					}
				}	
			}
			catch(System.Exception ex)
			{
				string exceptionTS = ex.ToString();
				SDebug.Log("replaykit update : " + exceptionTS);
			}
		}
	}
}
