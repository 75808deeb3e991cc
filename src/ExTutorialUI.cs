/*
 * Shows a tutorial popup whose labels come from m_TextIds. On each enable it hides the content and
 * the full-screen button, then Update reveals the content after 0.5 seconds and the button after 1
 * second; pressing the button hides the popup and sends the stored method name to the close
 * handler.
 */
using UnityEngine;

/// <summary>
/// 튜토리얼 UI
/// </summary>
public class ExTutorialUI : MonoBehaviour 
{
    public GameObject m_ItemRoot;
    public UILabel[] m_Labels;
    public int[] m_TextIds;

    public GameObject m_ScreenBtn;

    protected int m_Id;                         // 식별자.

    protected float m_ActiveTimer;              // 팝업 애니매이션 후 UI활성화.
    protected float m_BtnActiveTimer;           // 팝업 애니매이션 후 UI활성화.

    protected GameObject m_CloseHandler;
    protected string m_CloseHanlderFuncName;

    #region EVENT_FUNC

    void Awake()
    {
        UIHelper.ResetUILabelContentArray(m_Labels);
    }

    void OnEnable()
    {
        // Resets timers and clears the close handler on every enable, so SetCloseHandler and
        // SetCloseHandlerFuncName must be called after the popup is activated.
        m_ItemRoot.SetActive(false);
        m_ActiveTimer = 0.5f;

        m_ScreenBtn.SetActive(false);
        m_BtnActiveTimer = 1.0f;
        m_CloseHandler = null;
        m_CloseHanlderFuncName = string.Empty;
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_Labels.Length; ++i)
            m_Labels[i] = null;
        m_Labels = null;
        m_TextIds = null;
    }
    #endregion

    public void SetBtnAtiveTimer(float time)
    {
        m_BtnActiveTimer = 2.0f;
    }

    public void SetId(int id)
    {
        m_Id = id;
    }

    public void SetCloseHandler(GameObject closeHandler)
    {
        m_CloseHandler = closeHandler;
    }

    public void SetCloseHandlerFuncName(string funcName)
    {
        m_CloseHanlderFuncName = funcName;
    }

    void Start () 
    {
        // Pairs labels with text ids by index; labels beyond the id array keep the empty content
        // Awake gave them.
        for (int i = 0; i < m_Labels.Length; ++i)
        {
            if (i < m_TextIds.Length)
            {
                UIHelper.SetLabelContent(m_Labels[i], m_TextIds[i], false);
            }
        }
	}

    void Update()
    {
        if (m_ItemRoot.activeSelf == false)
        {
            UpdateActive(Time.deltaTime);
        }

        if (m_ScreenBtn.activeSelf == false)
        {
            UpdateScreenBtnActive(Time.deltaTime);
        }
    }

    /// <summary>
    /// Called only while the content is hidden; clamps at zero and reveals it, after which Update
    /// stops calling it.
    /// </summary>
    protected void UpdateActive(float delta)
    {
        m_ActiveTimer -= delta;
        if (m_ActiveTimer <= 0.0f)
        {
            m_ActiveTimer = 0.0f;
            m_ItemRoot.SetActive(true);
        }
    }

    protected void UpdateScreenBtnActive(float delta)
    {
        m_BtnActiveTimer -= delta;
        if (m_BtnActiveTimer <= 0.0f)
        {
            m_BtnActiveTimer = 0.0f;
            m_ScreenBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivates first, then notifies the handler; nothing is sent when no handler was set since
    /// the last enable.
    /// </summary>
    public void PushScreen()
    {
        gameObject.SetActive(false);

        if (m_CloseHandler != null)
        {
            m_CloseHandler.SendMessage(m_CloseHanlderFuncName);
        }
    }
}
