/*
 * Plays a rank-up result. Awake loads a PF_Strength_Item prefab under m_GuidePosMainItem and keeps
 * its StrengthItem_UnitUI, and SetInfo fills that item and starts a coroutine. After
 * m_DelayAniTime seconds the coroutine passes the item to the lobby's parts-result popup and
 * deactivates this popup.
 */
using UnityEngine;
using System.Collections;

public class Popup_RankUpUI : MonoBehaviour
{

    public UILabel m_LabelMainParts;
    GameObject m_MixingItemSrc;
	public GameObject	m_GuidePosMainItem;
    /// <summary>
    /// Seconds the coroutine waits before switching to the result popup; GetDelayAniTime returns
    /// it.
    /// </summary>
    float m_DelayAniTime = 3.0f;

    public float GetDelayAniTime()
    {
        return m_DelayAniTime;
    }

    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelMainParts);

        GameObject itemObj = null;
        UIHelper.LoadPrefabUIEx(m_GuidePosMainItem.transform, ref m_MixingItemSrc, ref itemObj, "UIs/__Basic/", "PF_Strength_Item", "BasicUI.unity3d");
        // If loading yields no object, m_BaseItemScript stays null, and SetInfo depends on it.
        if(itemObj != null)
        {
            m_BaseItemScript = itemObj.GetComponent<StrengthItem_UnitUI>();
        }
    }    


    void OnDestroy()
    {
        m_LabelMainParts = null;
        m_MixingItemSrc = null;
        m_GuidePosMainItem = null;
        m_BaseItemScript = null;
        m_BaseItem = null;
    }


    // Use this for initialization
    void Start()
    {
        UIHelper.SetContent(m_LabelMainParts, 760);
    }

    StrengthItem_UnitUI m_BaseItemScript;
    _BaseItem m_BaseItem;
    public void SetInfo( _BaseItem baseItem )
    {
        SndManager.PlaySnd(66);

        m_BaseItem = baseItem;

        m_BaseItemScript.SetInfo(baseItem);
        // The item is display-only in this popup.
        m_BaseItemScript.SetPushPossible(false);

        // Each call starts its own coroutine; StartCoroutine needs this object to be active.
        StartCoroutine(ResultAni_Start());
    }    

    IEnumerator ResultAni_Start()
    {
        yield return new WaitForSeconds(m_DelayAniTime);

        GameObject popUpPartsResultUI = null;
        Popup_PartsResultUI popUpPartsResultUIScript = null;

        // Each lookup step is null-checked. If the lobby object, its LobbyScene or the result
        // popup is missing, no result is shown, but this popup still hides.
        GameObject findGameObj = GameObject.Find("_LobbyScene");
        if (findGameObj != null)
        {
            LobbyScene lobbyScene = findGameObj.GetComponent<LobbyScene>();

            if (lobbyScene != null)
            {
                popUpPartsResultUI = lobbyScene.GetPopUpPartsResultUI();

                if (popUpPartsResultUI != null)
                {
                    popUpPartsResultUI.SetActive(true);

                    popUpPartsResultUIScript = popUpPartsResultUI.GetComponent<Popup_PartsResultUI>();

                    if (popUpPartsResultUIScript != null)
                    {
                        popUpPartsResultUIScript.SetResultT(Popup_PartsResultUI.ResultT.BYRANKUP);
                        // The item's IsLimitBreakOK result is passed as the third argument.
                        popUpPartsResultUIScript.SetSingleItem(m_BaseItem, false, m_BaseItem.IsLimitBreakOK() );
                        popUpPartsResultUIScript.ShowDCPrice(false);
                    }
                }
            }
        }

        gameObject.SetActive(false);
	}


    // Update is called once per frame
    void Update()
    {
	}

}
