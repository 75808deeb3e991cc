/*
 * A gacha popup showing two shop entries side by side. Init loads a shop-unit prefab under each
 * guide object and marks both as rare-gacha buys. SetShopData fills the first entry with the given
 * product and the second with the product whose id is that product's PackageID, then sets the
 * titles by product type. m_bInit makes Init run once, whether Start or SetShopData reaches it
 * first. While enabled, the popup holds a back-button entry: OnEnable adds it, OnDisable removes
 * it, and PushBack only hides the popup.
 */
using UnityEngine;
using System;

public class PopupGachaUI : MonoBehaviour
{
	#region variable
	// bool
	bool								m_bInit = false;
	
	// GameObject - UIGameObject
	public GameObject					m_ItemGuideObj_01;
	public GameObject					m_ItemGuideObj_02;
	
	/// <summary>
	/// Passed by ref to both prefab loads, so the second call receives whatever the first one
	/// stored there.
	/// </summary>
	GameObject							m_ItemDspObjSrc;
	
	GameObject							m_ItemDspObj_01;
	GameObject							m_ItemDspObj_02;
	
	Shop_UnitUI							m_DspItemScript_01;
	Shop_UnitUI							m_DspItemScript_02;

	// Array
	public UILabel[]					m_LabelTitle;
	public UILabel						m_LabelCancel;

	/// <summary>
	/// Null until SetShopData is called; SetLocalize then falls back to the default title.
	/// </summary>
	ShopData							m_ShopData;
	#endregion
	
	#region Message
	void Awake()
	{
		UIHelper.ResetUILabelContentArray(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelCancel);
	}
	
	void OnDestroy()
	{
		m_ItemGuideObj_01 = null;
		m_ItemGuideObj_02 = null;
		
		m_ItemDspObjSrc = null;
		
		m_ItemDspObj_01 = null;
		m_ItemDspObj_02 = null;
		
		m_DspItemScript_01 = null;
		m_DspItemScript_02 = null;
		
		for(int i=0; i<m_LabelTitle.Length; ++i)
		{
			m_LabelTitle[i] = null;
		}
		
		m_LabelTitle = null;
		
		m_LabelCancel = null;
	}

	void Init()
	{
		// Guards against loading the prefabs twice when SetShopData runs before Start, or when
		// both call Init.
		if(m_bInit == false)
		{
			m_bInit = true;
			
			UIHelper.LoadPrefabUIEx(m_ItemGuideObj_01.transform, ref m_ItemDspObjSrc, ref m_ItemDspObj_01, "UIs/__Basic/", "PF_Shop_Unit", "BasicUI.unity3d", true);
			UIHelper.LoadPrefabUIEx(m_ItemGuideObj_02.transform, ref m_ItemDspObjSrc, ref m_ItemDspObj_02, "UIs/__Basic/", "PF_Shop_Unit", "BasicUI.unity3d", true);
			
			m_ItemDspObj_01.SetActive(true);
			m_ItemDspObj_02.SetActive(true);
			
			m_DspItemScript_01 = m_ItemDspObj_01.GetComponent<Shop_UnitUI>();
			m_DspItemScript_02 = m_ItemDspObj_02.GetComponent<Shop_UnitUI>();
			
			// Both entries are put into rare-gacha buy mode once, at load time, rather than per
			// SetShopData call.
			m_DspItemScript_01.SetBuyRareGacha(true);
			m_DspItemScript_02.SetBuyRareGacha(true);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		UIHelper.SetContent(m_LabelCancel, 301, true);	//OK

		Init();
	}
	
	void OnEnable()
	{		
		// Paired with BackRemove in OnDisable, so each time the popup opens and closes, exactly
		// one back entry is added and then removed.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBack");
	}
	
	void OnDisable()
	{
		UIHelper.BackRemove();
	}
	#endregion
	
	#region Function
	void SetLocalize()
	{
		// Every title label gets the same text id: one for COLLABOGACHA, one for PET, and a shared
		// default for any other type or for no shop data.
		if(m_ShopData != null)
		{
			if(m_ShopData.ProductT == EnumDefine.ShopProductT.COLLABOGACHA)
			{
				//5278 콜라보가챠
				for(int i=0; i<m_LabelTitle.Length; ++i)
				{
					UIHelper.SetLabelContent(m_LabelTitle[i],5278,false);
				}
			}
			else if(m_ShopData.ProductT == EnumDefine.ShopProductT.PET)
			{
				//5419 펫가챠
				for(int i=0; i<m_LabelTitle.Length; ++i)
				{
					UIHelper.SetLabelContent(m_LabelTitle[i],5419,false);
				}
			}
			else
			{
				//892, 희귀가챠
				for(int i=0; i<m_LabelTitle.Length; ++i)
				{
					UIHelper.SetLabelContent(m_LabelTitle[i],892,false);
				}
			}
		}
		else
		{
			//892, 희귀가챠
			for(int i=0; i<m_LabelTitle.Length; ++i)
			{
				UIHelper.SetLabelContent(m_LabelTitle[i],892,false);
			}			
		}
		
	}
	
	void SetShopData(ShopData shopdata)
	{
		// SetShopData can arrive before Start; this loads the two entries first so the messages
		// below have receivers.
		if(!m_bInit)
		{
			Init();
		}
		
		// Stored so that SetLocalize can choose the title for this product type.
		m_ShopData = shopdata;

		// Looked up by name; GameObject.Find returns null when no active object has that name, and
		// that null is then passed on as the parent.
		GameObject shopuiobj = GameObject.Find("PF_GachaUI");
		
		// Each branch sends the same setup to both entries. CheckStepUpGacha_ToolTip goes to the
		// three PREMIUM types and COLLABOGACHA but not to PET. For any other type neither entry is
		// updated, yet the titles below still change.
		if(shopdata.ProductT == EnumDefine.ShopProductT.PREMIUM_ACC)
		{
			m_ItemDspObj_01.SendMessage("SetInfo", shopdata);
			m_ItemDspObj_01.SendMessage("SetParentObj", shopuiobj);					
			m_ItemDspObj_01.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_01.SendMessage("SetActive_SimpleBuyBtnObj", false);
			m_ItemDspObj_01.SendMessage("CheckStepUpGacha_ToolTip");
		
			// The second entry shows the shop record whose id is this product's PackageID.
			int packageid = shopdata.PackageID;
			ShopData cur_shopdata = FileManager.findIfShopDataFromId(packageid);							
				
			m_ItemDspObj_02.SendMessage("SetInfo", cur_shopdata);
			m_ItemDspObj_02.SendMessage("SetParentObj", shopuiobj);
			m_ItemDspObj_02.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_02.SendMessage("SetActive_SimpleBuyBtnObj", false);
			m_ItemDspObj_02.SendMessage("CheckStepUpGacha_ToolTip");
		}
		else if(shopdata.ProductT == EnumDefine.ShopProductT.PREMIUM_WP)
		{
			m_ItemDspObj_01.SendMessage("SetInfo", shopdata);
			m_ItemDspObj_01.SendMessage("SetParentObj", shopuiobj);					
			m_ItemDspObj_01.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_01.SendMessage("SetActive_SimpleBuyBtnObj", false);
			m_ItemDspObj_01.SendMessage("CheckStepUpGacha_ToolTip");
		
			int packageid = shopdata.PackageID;
			ShopData cur_shopdata = FileManager.findIfShopDataFromId(packageid);							
				
			m_ItemDspObj_02.SendMessage("SetInfo", cur_shopdata);
			m_ItemDspObj_02.SendMessage("SetParentObj", shopuiobj);
			m_ItemDspObj_02.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_02.SendMessage("SetActive_SimpleBuyBtnObj", false);
			m_ItemDspObj_02.SendMessage("CheckStepUpGacha_ToolTip");
		}
		else if(shopdata.ProductT == EnumDefine.ShopProductT.PREMIUM_DEF)
		{
			m_ItemDspObj_01.SendMessage("SetInfo", shopdata);
			m_ItemDspObj_01.SendMessage("SetParentObj", shopuiobj);					
			m_ItemDspObj_01.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_01.SendMessage("SetActive_SimpleBuyBtnObj", false);
			m_ItemDspObj_01.SendMessage("CheckStepUpGacha_ToolTip");
		
			int packageid = shopdata.PackageID;
			ShopData cur_shopdata = FileManager.findIfShopDataFromId(packageid);							
				
			m_ItemDspObj_02.SendMessage("SetInfo", cur_shopdata);
			m_ItemDspObj_02.SendMessage("SetParentObj", shopuiobj);
			m_ItemDspObj_02.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_02.SendMessage("SetActive_SimpleBuyBtnObj", false);
			m_ItemDspObj_02.SendMessage("CheckStepUpGacha_ToolTip");
		}
		else if(shopdata.ProductT == EnumDefine.ShopProductT.COLLABOGACHA)
		{
			m_ItemDspObj_01.SendMessage("SetInfo", shopdata);
			m_ItemDspObj_01.SendMessage("SetParentObj", shopuiobj);					
			m_ItemDspObj_01.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_01.SendMessage("SetActive_SimpleBuyBtnObj", false);
			
			m_ItemDspObj_01.SendMessage("CheckStepUpGacha_ToolTip");
		
			int packageid = shopdata.PackageID;
			ShopData cur_shopdata = FileManager.findIfShopDataFromId(packageid);							
				
			m_ItemDspObj_02.SendMessage("SetInfo", cur_shopdata);
			m_ItemDspObj_02.SendMessage("SetParentObj", shopuiobj);
			m_ItemDspObj_02.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_02.SendMessage("SetActive_SimpleBuyBtnObj", false);
			
			m_ItemDspObj_02.SendMessage("CheckStepUpGacha_ToolTip");
		}
		else if(shopdata.ProductT == EnumDefine.ShopProductT.PET)
		{
			m_ItemDspObj_01.SendMessage("SetInfo", shopdata);
			m_ItemDspObj_01.SendMessage("SetParentObj", shopuiobj);					
			m_ItemDspObj_01.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_01.SendMessage("SetActive_SimpleBuyBtnObj", false);
		
			int packageid = shopdata.PackageID;
			ShopData cur_shopdata = FileManager.findIfShopDataFromId(packageid);							
				
			m_ItemDspObj_02.SendMessage("SetInfo", cur_shopdata);
			m_ItemDspObj_02.SendMessage("SetParentObj", shopuiobj);
			m_ItemDspObj_02.SendMessage("SetParentName", "Gacha");
			m_ItemDspObj_02.SendMessage("SetActive_SimpleBuyBtnObj", false);
		}
	
		// Both entries' titles are overwritten with the same text id after SetInfo has run, so
		// SetInfo's own titles do not remain.
		UIHelper.SetContent(m_DspItemScript_01.m_LabelTitle,5181, false); //추천
		UIHelper.SetContent(m_DspItemScript_02.m_LabelTitle,5181, true); //추천

		SetLocalize();
	}
	#endregion
	
	#region Event
	public void PushBack()
	{
		// Hiding triggers OnDisable, which removes the back-button entry.
		gameObject.SetActive(false);
	}
	#endregion
}
