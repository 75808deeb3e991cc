/*
 * Plays a one-second progress animation, then sends a salvage request for the item given to
 * SetInfo and shows the item returned through RecvResult. Awake loads two item-display prefabs
 * under the guide objects and caches their InvenItem_UnitUI scripts, so it must run before SetInfo
 * or RecvResult. SetInfo hides both displays, clears the names and disables OK. RecvResult
 * re-enables OK and fills the first display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_PartsDecompUI : MonoBehaviour
{
    public GameObject m_ItemGuideObj_01;
    public GameObject m_ItemGuideObj_02;

    private GameObject m_ItemDspObj_01;
    private GameObject m_ItemDspObj_02;
    private InvenItem_UnitUI m_DspItemScript_01;
    private InvenItem_UnitUI m_DspItemScript_02;

    public UISlider m_ProgressBar;
    public UILabel m_LabelTitle;
    public UILabel m_LabelGainItem;
    public UILabel m_LabelGameItem_01;
    public UILabel m_LabelGameItem_02;
    public UILabel m_LabelOKBtn;

    public UIButton m_OKBtn;

    private _BaseItem m_BaseItem;

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelGainItem);
        UIHelper.ResetUILabelContent(m_LabelGameItem_01);
        UIHelper.ResetUILabelContent(m_LabelGameItem_02);
        UIHelper.ResetUILabelContent(m_LabelOKBtn);

        // Loads each display as a child of its guide; both start hidden until a result arrives.
        UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemGuideObj_01.transform, ref m_ItemDspObj_01);
        UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_ItemGuideObj_02.transform, ref m_ItemDspObj_02);
        m_ItemDspObj_01.SetActive(false);
        m_ItemDspObj_02.SetActive(false);
        m_DspItemScript_01 = m_ItemDspObj_01.GetComponent<InvenItem_UnitUI>();
        m_DspItemScript_02 = m_ItemDspObj_02.GetComponent<InvenItem_UnitUI>();
    }

    void OnDestroy()
    {
        m_ItemGuideObj_01   = null;
        m_ItemGuideObj_02   = null;

        m_ItemDspObj_01     = null;
        m_ItemDspObj_02     = null;
        m_DspItemScript_01  = null;
        m_DspItemScript_02  = null;

        m_ProgressBar       = null;
        m_LabelTitle        = null;
        m_LabelGainItem     = null;

        m_LabelGameItem_01  = null;
        m_LabelGameItem_02  = null;

        m_LabelOKBtn        = null;

        m_OKBtn             = null;

        m_BaseItem          = null;
    }

    void Start()
    {
        UIHelper.SetContent(m_LabelTitle, 5031, true);
        UIHelper.SetContent(m_LabelGainItem, 5032, false);
        UIHelper.SetContent(m_LabelOKBtn, 301, false);
    }

    public void SetInfo(_BaseItem baseItem)
    {
        m_BaseItem = baseItem;

        m_ItemDspObj_01.SetActive(false);
        m_ItemDspObj_02.SetActive(false);

        m_LabelGameItem_01.text = string.Empty;
        m_LabelGameItem_02.text = string.Empty;

        m_OKBtn.isEnabled = false;
        // The label color is set by hand so the text matches the disabled button.
        m_LabelOKBtn.color = m_OKBtn.disabledColor;
        StartCoroutine(ResultAni_Start());
    }
    /// <summary>
    /// Adds Time.deltaTime each frame and clamps at 1.0, so the bar fills over about one second.
    /// For example, at 60 fps each step adds about 0.0167, so it takes about 60 frames, and a last
    /// step reaching 1.01 is clamped to 1.0. The loop then breaks and the request is sent once.
    /// </summary>
    private IEnumerator ResultAni_Start()
    {
        SndManager.PlaySnd(66);
        float acumTime = 0.0f;
        while (true)
        {
            if (acumTime < 1.0f)
            {
                acumTime += Time.deltaTime;

                bool bEndTime = false;
                if (acumTime >= 1.0f)
                {
                    acumTime = 1.0f;
                    bEndTime = true;
                }

                m_ProgressBar.value = acumTime;

                if (bEndTime == true)
                {
                    break;
                }
            }

            yield return null;
        }
        // Uses the item stored by SetInfo; the OK button stays disabled until RecvResult is
        // called.
        HttpSendHelper.Instance.SendMsg_SalvageItem(m_BaseItem.GetUid());
    }

    public void RecvResult(_BaseItem recvItem_01, _BaseItem recvItem_02)
    {
        SndManager.PlaySnd(67);
        m_OKBtn.isEnabled = true;
        m_LabelOKBtn.color = m_OKBtn.defaultColor;

        // With a null first item the display stays hidden and the name stays empty, yet OK is
        // still enabled.
        if (recvItem_01 != null)
        {
            m_ItemDspObj_01.SetActive(true);
            m_DspItemScript_01.SetPushPossible(false);
            m_DspItemScript_01.SetHideGrade(true);
            m_DspItemScript_01.SetHideCompare(true);
            m_DspItemScript_01.SetHideLvInfo(true);
            m_DspItemScript_01.SetInfo(recvItem_01);
            m_DspItemScript_01.HideNewMark();
            // The name is shown only when the item's reference data is found by its ref id.
            ItemRefData tempRef = FileManager.findItemRefFromId(recvItem_01.GetRefID());
            if (tempRef != null)
            {
                m_LabelGameItem_01.text = tempRef.Name;
            }
        }
    }

    public void PushOKBtn()
    {
        // Only hides the popup; it makes no back-stack or sound call.
        gameObject.SetActive(false);
    }

    void Update()
    {
	}
}
