/*
 * Shows a two-button purchase popup that outlives scene loads, because Awake marks its object
 * DontDestroyOnLoad. A caller fills the price with SetPrice, the texts with SetDescContent and the
 * button setters, and the two actions with SetFunc, which also registers Close for the back
 * button. Pressing either button closes the popup first and then invokes that side's stored
 * delegate.
 */
using UnityEngine;

public class Popup_PurchaseUI : MonoBehaviour {

    /// <summary>
    /// Min and Gold share 0, and Max follows Ruby as 2, which matches the length of m_BuyObj.
    /// </summary>
    public enum BuyT : int
    {
        None = -1,

        Min = 0,

        Gold = 0,
        Ruby = 1,

        Max,
    }

    public delegate void FuncLR();


    public UILabel m_LabelPrice;
    public UILabel m_LabelDesc;
    public UILabel m_LeftBtnDesc;
    public UILabel m_RightBtnDesc;
    public GameObject[] m_BuyObj = new GameObject[2];		// 0:골드 1:루비

    /// <summary>
    /// Run after Close by the matching button; a null delegate makes that button only close the
    /// popup.
    /// </summary>
    public FuncLR   m_FuncLeftBtn;
    public FuncLR   m_FuncRightBtn;


	// Use this for initialization
	void Awake () {
        UIHelper.ResetUILabelContent(m_LabelPrice);
        UIHelper.ResetUILabelContent(m_LabelDesc);

        UIHelper.ResetUILabelContent(m_LeftBtnDesc);
        UIHelper.ResetUILabelContent(m_RightBtnDesc);

		// 현재 Scene 글로벌 UI로 올림
		// 결제후 다른 Scene으로 넘어가는 상황이 닐어나면 해당 씬에서 Destroy 해 줘야한다.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Called from OnDestroy; because it is virtual protected, a subclass can override it.
    /// </summary>
    virtual protected void Destroy()
    {
        m_LabelPrice = null;
        m_LabelDesc = null;
        m_LeftBtnDesc = null;
        m_RightBtnDesc = null;

        for (int i = 0; i < m_BuyObj.Length; i++)
        {
            m_BuyObj[i] = null;
        }
        m_BuyObj = null;
        m_FuncLeftBtn = null;
        m_FuncRightBtn = null;
    }

    void OnDestroy()
    {
        Destroy();
    }

	// Use this for initialization
	void Start () {
		RefreshLabel();
	}

	public void RefreshLabel() {
	}

	public void SetPrice( BuyT buyT, int price ) {
        // Gold shows object 0 and Ruby shows object 1. None or Max leaves both objects as they
        // were, but the price is still written.
        if (buyT == BuyT.Gold)
        {
            m_BuyObj[0].SetActive(true);
            m_BuyObj[1].SetActive(false);
        }
		else if( buyT == BuyT.Ruby ) {
			m_BuyObj[0].SetActive(false);
			m_BuyObj[1].SetActive(true);
		}
        // GeneralDefine.m_SB is a shared StringBuilder, so it is emptied first. The n0 format adds
        // group separators and no decimals: 12500 becomes "12,500" under an en-US culture.
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat("{0:n0}", price);
        m_LabelPrice.text = GeneralDefine.m_SB.ToString();
	}

    public void SetDescContent(int textID, bool isDesc, params object[] descArgs)
    {
        // A call that passes no extra arguments gets an empty params array, not null, so it still
        // takes this branch. The else branch runs only when null is passed explicitly.
        if (descArgs != null)
        {
            UIHelper.SetContentArgs(m_LabelDesc, textID, isDesc, descArgs);
        }
        else
        {
            UIHelper.SetContent(m_LabelDesc, textID, isDesc);
        }
    }

    public void SetDescContent(string descStr)
    {
        UIHelper.SetContent(m_LabelDesc, descStr);
    }

	public void SetLeftBtnContent( int textID, bool isDesc, params object[] descArgs ) {
        if (descArgs != null)
        {
            UIHelper.SetContentArgs(m_LeftBtnDesc, textID, isDesc, descArgs);
        }
        else
        {
            UIHelper.SetContent(m_LeftBtnDesc, textID, isDesc);
        }
    }

	public void SetRightBtnContent( int textID, bool isDesc, params object[] descArgs ) {
        if (descArgs != null)
        {
            UIHelper.SetContentArgs(m_RightBtnDesc, textID, isDesc, descArgs);
        }
        else
        {
            UIHelper.SetContent(m_RightBtnDesc, textID, isDesc);
        }
    }

    public void SetFunc(FuncLR funcL, FuncLR funcR)
    {
        // Each SetFunc call registers this object's Close as the back-button target.
        UIHelper.SetObjForBackBtn(null, null, gameObject, "Close");

        m_FuncLeftBtn = funcL;
        m_FuncRightBtn = funcR;
    }

    //팝업을 닫아준다. 
    public void Close() {

        UIHelper.BackRemove();
        
        gameObject.SetActive( false );
    }

    //Active , 리스트에 끼어넣는다.
    public void SetActive(bool bActive)
    {
        // Does nothing when already in the requested state. Hiding goes through Close, so the
        // back-button entry is removed; showing only activates.
        if (gameObject.activeSelf != bActive)
        {
            if (!bActive)
            {
                Close();
            }
            else
            {
                gameObject.SetActive(bActive);
            }
        }
    }

    public void PushLeftBtn()
	{
		Close();

        // The delegate runs after the popup is already inactive.
        if (m_FuncLeftBtn != null)
        {
            m_FuncLeftBtn();
        }
	}

	public void PushRightBtn()
	{
		Close();

        if (m_FuncRightBtn != null)
        {
            m_FuncRightBtn();
        }
	}

	// Update is called once per frame
	void Update () {
	}

}
