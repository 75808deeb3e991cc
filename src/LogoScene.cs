/*
 * Plays the startup logo sequence and then moves on to "01_PatchScene". Awake makes sure system
 * initialisation has run and fits both cameras to the screen. Start hides every logo object, shows
 * the background, attaches the common UI and starts the LogoStep coroutine, which times the logo
 * and hands off. Update ticks the sound manager every frame, and OnDestroy drops the inspector
 * references.
 */
using UnityEngine;
using System.Collections;

public class LogoScene : MonoBehaviour
{
    public Camera m_UICam;
    public Camera m_WorldCam;

    public GameObject m_ScreenBG;

    public GameObject m_KakaoLogo;
    public GameObject m_PublisherLogo;
    public GameObject m_JalvaZaLogo;
    public GameObject m_JalvaZaLogoGlobal;

    bool m_bUseJalvaZaLogo = true;

    static bool m_bRetrunLogoScene = false;

    void OnDestroy()
	{
        m_UICam = null;
        m_WorldCam = null;

        m_ScreenBG = null;

        m_KakaoLogo = null;
        m_PublisherLogo = null;
        m_JalvaZaLogo = null;
        m_JalvaZaLogoGlobal = null;
	}

    void Awake()
    {
        // 초기화 필요한 스크립트가 없는 경우를 대비해 InitSystem 호출한다.
        // CheckSystemInit는 내부에서 InitSystem이 한번만 실행되도록 한다.
        InitScene.CheckSystemInit(Application.loadedLevelName);
        CommonHelper.SetScreenAdjust(m_UICam, m_WorldCam);
    }

    void Start()
    {
        Time.timeScale = 1f;
        
        m_KakaoLogo.SetActive(false);
        m_PublisherLogo.SetActive(false);
        m_JalvaZaLogo.SetActive(false);
        m_JalvaZaLogoGlobal.SetActive(false);
        m_ScreenBG.SetActive(true);
        // The background tween here passes 1f then 0f; the one in LogoStep passes the same two
        // values in the opposite order.
        TweenHelper.PlayAlpha(m_ScreenBG, true, 0.5f, 1f, 0f);

        UIManager.AttachCommonUIAll(GameObject.Find("UI Root/Camera"));
        
        StartCoroutine(LogoStep());
    }

    IEnumerator LogoStep()
    {
        // With the flag set, the path waits 1s, plays sound 127, then waits 2s, and the fade adds
        // 1s more, so about 4s pass before the load. With it cleared, only the 1s fade wait
        // remains.
        if( m_bUseJalvaZaLogo )
        {
            m_JalvaZaLogo.SetActive(true);
            yield return new WaitForSeconds(1f);
            SndManager.PlaySnd(127);
            yield return new WaitForSeconds(2f);
        }

        TweenHelper.PlayAlpha(m_ScreenBG, true, 1f, 0f, 1f);
        yield return new WaitForSeconds(1f);

        // The title process is reserved before the load so that it is already set when the patch
        // scene takes over.
        TitleScene.ReserveProcess(TitleScene.eProcess.Min);
        m_bRetrunLogoScene = true;
        ResetScene.LoadLevel("01_PatchScene");
    }

	/// <summary>
	/// Sound timing advances only through this per-frame call, because this scene has no other
	/// driver.
	/// </summary>
	void Update()
	{
		SndManager.Update(Time.deltaTime);
	}
}
