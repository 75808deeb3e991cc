/*
 * Shows a notice label that lives across scene loads: PopUp scales it open, and when the open
 * tween ends, TweenCallbackOpenEnd starts the countdown. Update then counts m_RemainTime down each
 * frame and, once it drops below zero, scales the label closed; the close callback deactivates the
 * object. PopUp resets the time to three seconds, so SetRemainTime must come after it, and a value
 * of -1 keeps the notice up until SetHide is called.
 */
using UnityEngine;


public class GameStateNoticeUI : MonoBehaviour
{
    GameObject m_UIObj;

    bool m_CheckRemain;
    float m_RemainTime;
    /// <summary>
    /// Length of the open and close scale tweens in seconds.
    /// </summary>
    float m_AniEventTime;
    float m_DefaultRemainTime;

    public enum NoticeT
    {
        None = -1,
        Min = 0,

        TOP = Min,
        TOP2,

        BOTTOM,
        BOTTOM2,

        CENTER,
        
        Max,
    }


    void OnDestroy()
    {
        m_UIObj = null;
    }
    void Awake()
    {
        m_CheckRemain = false;
        m_UIObj = UIHelper.FindGameObject(base.gameObject, "Anchor(Top)/Label_Desc");
       
        // Keeps the notice object alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        m_AniEventTime = 0.2f;
        m_DefaultRemainTime = 3f;
        UIHelper.SetLabelContent(base.gameObject, "Anchor(Top)/Label_Desc", string.Empty);
    }

    void Start()
    {
        RefreshLabel();
    }

    public void RefreshLabel()
    {
    }


    void Update()
    {
        // A remaining time of exactly -1 stops the countdown.
        if(m_CheckRemain == true && m_RemainTime != -1f)
        {
            m_RemainTime -= Time.deltaTime;
            if (m_RemainTime < 0f)
            {
                m_CheckRemain = false;
                m_RemainTime = 0f;
                // Scales the label back from full size to (1, 0.3, 0.3), then
                // TweenCallbackCloseEnd deactivates the object.
                TweenHelper.PlayAniEventScale(m_UIObj, false, m_AniEventTime, new Vector3(1f,0.3f,0.3f), new Vector3(1f,1f,1f), this.gameObject, "TweenCallbackCloseEnd");
            }
        }
    }
    public void PopUp(int textID)
    {        
        // The countdown stays off until the open tween finishes.
        m_CheckRemain = false;
        m_RemainTime = m_DefaultRemainTime;
        TweenHelper.PlayAniEventScale(m_UIObj, true, m_AniEventTime, new Vector3(1f, 0.3f, 0.3f), new Vector3(1f, 1f, 1f), this.gameObject, "TweenCallbackOpenEnd");
        UIHelper.SetLabelContent(base.gameObject, "Anchor(Top)/Label_Desc", textID, false);
    }

    public void PopUp(string content)
    {
        m_CheckRemain = false;
        m_RemainTime = m_DefaultRemainTime;
        TweenHelper.PlayAniEventScale(m_UIObj, true, m_AniEventTime, new Vector3(1f, 0.3f, 0.3f), new Vector3(1f, 1f, 1f), this.gameObject, "TweenCallbackOpenEnd");
        UIHelper.SetLabelContent(base.gameObject, "Anchor(Top)/Label_Desc", content);
    }

    public void SetRemainTime(float time)
    {
        m_RemainTime = time;
    }

    public void SetHide()
    {        
        // Plays the same scale from full size down to (1, 0.3, 0.3) and deactivates the object at
        // the end, without waiting for the countdown.
        TweenHelper.PlayAniEventScale(m_UIObj, true, m_AniEventTime, new Vector3(1f, 1f, 1f), new Vector3(1f, 0.3f, 0.3f), this.gameObject, "TweenCallbackCloseEnd");
    }

	void TweenCallbackOpenEnd()
    {
        m_CheckRemain = true;
    }
    void TweenCallbackCloseEnd()
    {
        this.gameObject.SetActive(false);
    }
}
