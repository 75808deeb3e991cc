/*
 * Picks one of two title-scene layouts when the scene object wakes, then forwards UI and network
 * events to whichever layout is active. Awake stores the choice in a static mode field and toggles
 * the two child GameObjects so only the chosen one is active. Each forwarding method reads that
 * mode and relays the call by name through SendMessage. The two popup getters instead fetch the
 * layout's component and ask it directly. Awake must have run before any forwarder is used, since
 * they all rely on the mode and on the serialized references.
 */
using UnityEngine;

public class TitleSceneMain : MonoBehaviour {

    public enum TitleSceneT : int
    {
        None = -1,
        Min = 0,
        NormalT = Min,
        Zalmevia_SelectServerT,
        Max,
    }
    /// <summary>
    /// Static, so the mode outlives this component and other code can read it through
    /// GetTitleSceneT; it stays None until Awake assigns it.
    /// </summary>
    private static TitleSceneT m_TitleSceneT = TitleSceneT.None;
    public static TitleSceneT GetTitleSceneT()
    {
        return m_TitleSceneT;
    }

    public GameObject m_TitleScene;
    public GameObject m_TitleSceneZalmevia;

	// Use this for initialization
    void Awake()
    {
        // This flag decides the layout: true activates the alternate server-select layout, false
        // the normal one.
        bool bZalmevia = false;
        if (GeneralDefine.m_UseServerSelect == true)
        {
        }

        if (bZalmevia == true)
        {
            m_TitleSceneT = TitleSceneT.Zalmevia_SelectServerT;
            m_TitleScene.SetActive(false);
            m_TitleSceneZalmevia.SetActive(true);
        }
        else
        {
            // Min shares the value 0 with NormalT, so this records normal mode.
            m_TitleSceneT = TitleSceneT.Min;
            m_TitleScene.SetActive(true);
            m_TitleSceneZalmevia.SetActive(false);
        }
    }
    void OnDestroy()
    {
        m_TitleScene = null;
        m_TitleSceneZalmevia = null;
    }

    /// <summary>
    /// Each forwarder relays by method name through Unity's SendMessage, which calls a matching
    /// method on every MonoBehaviour attached to the target object; renaming a receiver's method
    /// breaks the relay without any compile error.
    /// </summary>
    public void PushStartBtn()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("PushStartBtn");
        }
        else
        {
            m_TitleScene.SendMessage("PushStartBtn");
        }
    }
    public void PushNoticeBtn()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("PushNoticeBtn");
        }
        else
        {
            m_TitleScene.SendMessage("PushNoticeBtn");
        }
    }
    public void PushSeverSelectBtn()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("PushSeverSelectBtn");
        }
        else
        {
            m_TitleScene.SendMessage("PushSeverSelectBtn");
        }
    }
    public void CheckSelectServer()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("CheckSelectServer");
        }
        else
        {
            m_TitleScene.SendMessage("CheckSelectServer");
        }
    }
    public void ShowStipulationUI()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("ShowStipulationUI");
        }
        else
        {
            m_TitleScene.SendMessage("ShowStipulationUI");
        }
    }
    public void RecvLoginInfoEnd()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("RecvLoginInfoEnd");
        }
        else
        {
            m_TitleScene.SendMessage("RecvLoginInfoEnd");
        }
    }
    public void UpdateLabel_ChatServerConnecting()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("UpdateLabel_ChatServerConnecting");
        }
        else
        {
            m_TitleScene.SendMessage("UpdateLabel_ChatServerConnecting");
        }
    }
    /// <summary>
    /// The alternate layout has no handler for this event, so in that mode the call is only logged
    /// and nothing is relayed.
    /// </summary>
    public void PopupCancelUnregist()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            SDebug.Log("Error No Have Unregist In ZalmeVia : PopupCancelUnregist");
        }
        else
        {
            m_TitleScene.SendMessage("PopupCancelUnregist");
        }
    }
    public void RecvLogin()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("RecvLogin");
        }
        else
        {
            m_TitleScene.SendMessage("RecvLogin");
        }
    }
    public void OpenMaintencePopUp()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            m_TitleSceneZalmevia.SendMessage("OpenMaintencePopUp");
        }
        else
        {
            m_TitleScene.SendMessage("OpenMaintencePopUp");
        }
    }

    /// <summary>
    /// Unlike the forwarders, this needs a return value, so it looks up the active layout's
    /// component directly; it returns null when that component is missing.
    /// </summary>
    public GameObject GetPopUpBasicWebViewUI()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            TitleSceneZalmevia TSE = m_TitleSceneZalmevia.GetComponent<TitleSceneZalmevia>(); ;
            if (TSE != null)
            {
                return TSE.GetPopUpBasicWebViewUI();
            }
        }
        else
        {
            TitleScene TS = m_TitleScene.GetComponent<TitleScene>();
            if (TS != null)
            {
                return TS.GetPopUpBasicWebViewUI();
            }
        }
        return null;
    }
    /// <summary>
    /// Returns null after logging in alternate mode, and in normal mode when TitleScene is absent,
    /// so callers must check for null.
    /// </summary>
    public GameObject GetPopUpIDTransferUI()
    {
        if (m_TitleSceneT == TitleSceneT.Zalmevia_SelectServerT)
        {
            SDebug.Log("Error No Have Unregist In ZalmeVia : GetPopUpIDTransferUI");
        }
        else
        {
            TitleScene TS = m_TitleScene.GetComponent<TitleScene>();
            if (TS != null)
            {
                return TS.GetPopUpIDTransferUI();
            }
        }
        return null;
    }

    /// <summary>
    /// Empty because all setup happens in Awake, which Unity runs before any Start in the scene, so
    /// other components can already read the mode in their Start.
    /// </summary>
    void Start()
    {

    }
    void Update()
    {
    }
}
