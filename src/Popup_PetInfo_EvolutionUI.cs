/*
 * Builds and fills the evolution panel of the pet info popup. Awake creates one PF_Inven_Item cell
 * for the pet and one per material guide position. SetInfo shows the pet, looks up the upgrade row
 * for its subtype and grade, and fills each required material's cell with owned and required
 * counts in green or red. It also shows the gold cost and enables the start button only when no
 * listed material is short. PushUpgradeBtn then either asks the parent to apply grade+1 locally or
 * sends the mix request to the server, so SetInfo must run after Awake and before the button is
 * used.
 */
using UnityEngine;


/// <summary>
/// 동료정보 팝업UI_진화 클래스
/// </summary>
public class Popup_PetInfo_EvolutionUI : MonoBehaviour
{
    public GameObject m_ParentObj;

    public UILabel m_LabelTitle;
    
    /// <summary>
    /// Passed by ref to every LoadPrefabUIEx call, for the pet cell and each material cell alike.
    /// </summary>
    private GameObject m_InvenItemSrc;

    public GameObject m_PetItemGuidePos;
    private GameObject m_PetItemObj;
    private InvenItem_UnitUI m_PetItemScript;

    public GameObject[] m_MaterialInfoGuidePos;
    private GameObject[] m_MaterialInfoObj;
    private InvenItem_UnitUI[] m_MaterialInfoScript;
    /// <summary>
    /// One reusable item per material slot, rewritten in place by SetInfo.
    /// </summary>
    private _BaseItem[] m_MaterialBaseItem;

    /// <summary>
    /// Per-slot labels: L gets the owned count, R the required count; all three take the red or
    /// green color.
    /// </summary>
    public UILabel[] m_LabelMatL;
    public UILabel[] m_LabelMatC;
    public UILabel[] m_LabelMatR;
    
    public UILabel m_LabelDesc;
    public UILabel m_LabelNeedGold;

    public UILabel m_LabelStartBtn;
    public UIButton m_BtnStart;

    public GameObject m_EffectObj;

    // Data
    protected _BaseItem m_BaseItem;
    
    #region StateFunc
    void OnEnable()
    {
       
    }
    
    void OnDisable()
    {
     
    }
    #endregion StateFunc

    #region MonoBehaviour
    void OnDestroy()
    {      
        m_ParentObj = null;
        m_LabelTitle = null;

        m_InvenItemSrc = null;
        m_PetItemGuidePos = null;
        m_PetItemObj = null;
        m_PetItemScript = null;

        // Nulls each array element and then the arrays themselves; the objects referenced are not
        // destroyed here.
        for(int i=0; i<m_MaterialInfoGuidePos.Length; i++)
        {
            m_MaterialInfoGuidePos[i] = null;
        }
        m_MaterialInfoGuidePos = null;
        
        for(int i=0; i<m_MaterialInfoObj.Length; i++)
        {
            m_MaterialInfoObj[i] = null;
        }
        m_MaterialInfoObj = null;

        for(int i=0; i<m_MaterialInfoScript.Length; i++)
        {
            m_MaterialInfoScript[i] = null;
        }
        m_MaterialInfoScript = null;

        for (int i = 0; i < m_MaterialBaseItem.Length; i++)
        {
            m_MaterialBaseItem[i] = null;
        }
        m_MaterialBaseItem = null;

        for (int i = 0; i < m_LabelMatL.Length; i++)
        {
            m_LabelMatL[i] = null;
        }
        m_LabelMatL = null;

        for (int i = 0; i < m_LabelMatC.Length; i++)
        {
            m_LabelMatC[i] = null;
        }
        m_LabelMatC = null;

        for (int i = 0; i < m_LabelMatR.Length; i++)
        {
            m_LabelMatR[i] = null;
        }
        m_LabelMatR = null;

        m_LabelDesc = null;
        m_LabelNeedGold = null;
        m_LabelStartBtn = null;
        m_BtnStart = null;

        m_EffectObj = null;
    }

	// Use this for initialization
	void Awake () 
    {
        UIHelper.ResetUILabelContent(m_LabelTitle);

        UIHelper.ResetUILabelContentArray(m_LabelMatL);
        UIHelper.ResetUILabelContentArray(m_LabelMatR);
        
        UIHelper.ResetUILabelContent(m_LabelDesc);
        UIHelper.ResetUILabelContent(m_LabelNeedGold);
        UIHelper.ResetUILabelContent(m_LabelStartBtn);

        // The pet cell goes under m_PetItemGuidePos. The material arrays below take
        // m_MaterialInfoGuidePos's length, so slot i of every array belongs to guide position i.
        UIHelper.LoadPrefabUIEx(m_PetItemGuidePos.transform, ref m_InvenItemSrc, ref m_PetItemObj, "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d", true);
          
        int materialInfoObjLength = m_MaterialInfoGuidePos.Length;
        m_MaterialInfoObj = new GameObject[materialInfoObjLength];
        m_MaterialInfoScript = new InvenItem_UnitUI[materialInfoObjLength];
        m_MaterialBaseItem = new _BaseItem[materialInfoObjLength];

        for (int i = 0; i < materialInfoObjLength; i++)
        {
            // Each slot gets its own _BaseItem up front so SetInfo can fill it by ref.
            m_MaterialBaseItem[i] = new _BaseItem();
        }

        for(int i=0; i<materialInfoObjLength; i++)
        {
            UIHelper.LoadPrefabUIEx(m_MaterialInfoGuidePos[i].transform, ref m_InvenItemSrc, ref m_MaterialInfoObj[i], "UIs/__Basic/", "PF_Inven_Item", "BasicUI.unity3d", true);
            m_MaterialInfoObj[i].SetActive(true);          
            m_MaterialInfoScript[i] = m_MaterialInfoObj[i].GetComponent<InvenItem_UnitUI>();
        }
        
        m_PetItemObj.SetActive(true);
        m_PetItemScript = m_PetItemObj.GetComponent<InvenItem_UnitUI>();
    }
    
	void Start () 
    {
        UIHelper.SetLabelContent(m_LabelTitle, 5382, true);
        UIHelper.SetLabelContent(m_LabelDesc, 5383, false);
        UIHelper.SetLabelContent(m_LabelStartBtn, 5384, false);
	}

    void Update()
    {
    }
    #endregion MonoBehaviour

    #region Public
    public void SetInfo(_BaseItem petItem)
    {
        if(petItem == null)
        {
            SDebug.Log("Error SetInfo : petItem is NULL");
            return;
        }

        // The pet cell shows the item but is set not pressable.
        m_BaseItem = petItem;
        m_PetItemScript.SetInfo(m_BaseItem);
        m_PetItemScript.SetPushPossible(false);

        int itemSubType = (int)m_BaseItem.GetItemSubType();
        int curGrade = m_BaseItem.GetGrade();
        PetUpgradeData petUpgradeData = FileManager.findPetUpgradeData(itemSubType, curGrade);
        // Without an upgrade row this returns before the material cells are hidden, so the cells,
        // counts and button state from the previous call stay as they were.
        if (petUpgradeData == null)
        {
            return;
        }
        
        ItemData itemData = null;

        for(int i=0; i<m_MaterialInfoObj.Length; i++)
        {
            m_MaterialInfoObj[i].SetActive(false);
        }

		// The button starts enabled and any short material disables it. Slots with an ID of 0 or
		// below, or an ID missing from the item table, are skipped and don't affect it.
		bool bEnableUpgrade = true;
        for (int i = 0; i < petUpgradeData.ItemID.Length; i++)
        {
            if (petUpgradeData.ItemID[i] <= 0)
            {
                continue;
            }

            itemData = FileManager.findItemFromId(petUpgradeData.ItemID[i], true);
            if(itemData == null)
            {
                continue;
            }           
      
            if (i < m_MaterialInfoObj.Length)
            {
                m_MaterialInfoObj[i].SetActive(true);
            }
            
            CommonHelper.SetBaseItembyItemID(petUpgradeData.ItemID[i], 0, ref m_MaterialBaseItem[i]);
            // Material cells get stack count -1, Reward display mode, press enabled, and
            // m_ParentObj as their backup object.
            m_MaterialBaseItem[i].SetStackCount(-1);
            m_MaterialInfoScript[i].SetInfo(m_MaterialBaseItem[i]);
            m_MaterialInfoScript[i].SetDspT(EnumDefine.InvenUnitDspT.Reward);
            m_MaterialInfoScript[i].SetPushPossible(true);
            m_MaterialInfoScript[i].SetBackupGameObj(m_ParentObj);
            
            if(i < m_LabelMatL.Length && i < m_LabelMatC.Length && i < m_LabelMatR.Length)
            {
                // Owned count is the number of Pet_EvolutionMat items with this ID. E.g. owning 3
                // of a required 5 writes 3 and 5 in red and disables the start button; owning 5 or
                // more writes them in green.
                int FindItemNum = ItemHelper.GetNumInvenItemByItemID(EnumDefine.ItemT.Pet_EvolutionMat, itemData.ID);
                m_LabelMatL[i].text = FindItemNum.ToString();
                m_LabelMatR[i].text = petUpgradeData.ItemNum[i].ToString();

                if (FindItemNum < petUpgradeData.ItemNum[i])
                {
                    bEnableUpgrade = false;
                    m_LabelMatL[i].color = Color.red;
                    m_LabelMatC[i].color = Color.red;
                    m_LabelMatR[i].color = Color.red;
                }
                else
                {
                    m_LabelMatL[i].color = Color.green;
                    m_LabelMatC[i].color = Color.green;
                    m_LabelMatR[i].color = Color.green;
                }
            }
        }

        GeneralDefine.m_SB.Length = 0;
        // The n0 format adds group separators with no decimals, e.g. 15000 shows as 15,000 under
        // an en-US culture. Gold isn't part of the enable check.
        GeneralDefine.m_SB.AppendFormat("{0:n0}", petUpgradeData.Gold);
        m_LabelNeedGold.text = GeneralDefine.m_SB.ToString();

        // The label takes the button's default or disabled color so the text matches whether the
        // button is enabled.
        if (bEnableUpgrade)
        {
            m_BtnStart.isEnabled = true;
            m_LabelStartBtn.color = m_BtnStart.defaultColor;
        }
        else
        {
            m_BtnStart.isEnabled = false;
            m_LabelStartBtn.color = m_BtnStart.disabledColor;
        }
    }
    #endregion Public

    #region private
    // Button
    public void PushUpgradeBtn()
    {
        // Only the grade limit is checked here; material counts are not rechecked and rely on
        // SetInfo having disabled the button.
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();

        if (m_BaseItem.GetGrade() >= GeneralDefine.m_MaxOpenPetGrade)
        {
            SndManager.PlaySnd(34);
            UIHelper.PopupUI_SmallOk(5389);
            UIManager.AddHideObjInCommonUI(UIManager.CommonUI.PopUpSmallOk, m_EffectObj);
            return;
        }

        // Local test passes the uid, grade+1, current gold and null to the parent's
        // RecvUpgradeBtn; otherwise the request goes to the server with the active job and the
        // uid.
        if (DebugForTestUI.IsLocalTest())
        {
            Popup_PetInfoUI petInfoUI = m_ParentObj.GetComponent<Popup_PetInfoUI>();
            petInfoUI.RecvUpgradeBtn(m_BaseItem.GetUid(), m_BaseItem.GetGrade() + 1, PlayerDataManager.GetGold(), null);
        }
        else
        {
            HttpSendHelper.Instance.SendMsg_MixPet(jobT, m_BaseItem.GetUid());
        }
    }
    #endregion private
}
