/*
 * Fills one shop package tile from a ShopUI.ShopPackageInfo and runs its purchase flow.
 * SetPackageInfo sets the title, description, image and a price label styled per currency.
 * CheckUpdateLock, run there and again every frame from Update, shows a lock overlay once the
 * player's buy count reaches the package's purchase limit. PushBuyBtn sends real-money packages
 * through an age check before the package popup and other currencies straight to it. The popup's
 * OK calls BuyBtnOK, which checks balances and sends a server request, or for real money calls
 * BuyPackage to start an in-app purchase; in local test mode both paths only show a message.
 */
using System;
using UnityEngine;

public class ShopEvent_UnitUI : MonoBehaviour
{
	private GameObject m_ParentObj;

	private string m_ParentName;

	public UILabel m_LabelTitle;

	public UILabel m_LabelDescTop;

	public UISprite m_SpriteCenterImg;

	public UILabel m_LabelPriceNew;

	public UISprite m_SpritePurchase;

	public GameObject m_LockObj;

	/// <summary>
	/// Age bracket picked in the age dialog (1 adult, 2 youth, 3 child), held until ConfirmAge
	/// sends and stores it.
	/// </summary>
	private int m_CurentAge;

	/// <summary>
	/// Assigned by SetPackageInfo and read by CheckUpdateLock each frame, by PushBuyBtn and by the
	/// buy paths.
	/// </summary>
	private ShopUI.ShopPackageInfo m_PackageData;

	public void SetParentObj(GameObject obj)
	{
		this.m_ParentObj = obj;
	}

	public void SetParentName(string name)
	{
		this.m_ParentName = name;
	}

	public ShopUI.ShopPackageInfo GetPackageInfo()
	{
		return this.m_PackageData;
	}

	private void Awake()
	{
		UIHelper.ResetUILabelContent(this.m_LabelTitle);
		UIHelper.ResetUILabelContent(this.m_LabelDescTop);
		UIHelper.ResetUILabelContent(this.m_LabelPriceNew);
	}

	private void OnDestroy()
	{
		this.m_LabelTitle = null;
		this.m_LabelDescTop = null;
		this.m_SpriteCenterImg = null;
		this.m_LabelPriceNew = null;
		this.m_SpritePurchase = null;
		this.m_LockObj = null;
	}

	private void Start()
	{
	}

	private void SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT style)
	{
	}

	/// <summary>
	/// Literal backslash-n pairs in the data become real line breaks. Each currency branch picks a
	/// purchase icon and a gradient pair by index: GOLD 0, RUBY 1, MONEY 2, FSPOINT 3, DRAGONSCALES
	/// 4, DRAGONCLAW 5, DRAGONHEART 6, HALLOWEENCANDY 7, so both UIHelper colour arrays need eight
	/// entries. Any other price type leaves the icon and price label as they were.
	/// </summary>
	public void SetPackageInfo(ShopUI.ShopPackageInfo data)
	{
		this.m_PackageData = data;
		this.m_LabelTitle.text = data.m_Name.Replace("\\n", "\n").ToString();
		this.m_LabelDescTop.text = data.m_Desc.Replace("\\n", "\n").ToString();
		UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", data.m_AtlasName, "BasicUI.unity3d");
		this.m_SpriteCenterImg.atlas = atlas;
		this.m_SpriteCenterImg.spriteName = data.m_SpriteName;
		if (data.m_PriceT == EnumDefine.ShopPriceT.GOLD)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_002";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			// GeneralDefine.m_SB is a shared builder, so its length is reset to 0 before each use
			// to keep earlier text out. The cast to int drops any fraction, then {0:n0} adds group
			// separators: a price of 12500.7 becomes 12500 and shows as 12,500 in an en-US
			// culture.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[0];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[0];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.RUBY)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_001";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[1];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[1];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.MONEY)
		{
			// Real-money prices show no currency icon. The price is placed into the format string
			// of text ID 0xF5 without a cast, so that format decides how it appears.
			this.m_SpritePurchase.gameObject.SetActive(false);
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.Min);
			TextData textDataFromId = FileManager.findTextDataFromId(0xF5);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat(textDataFromId.desc, data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[2];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[2];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.FSPOINT)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_006";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[3];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[3];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.DRAGONSCALES)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_004";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[4];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[4];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.DRAGONCLAW)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_005";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[5];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[5];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.DRAGONHEART)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_003";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[6];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[6];
		}
		else if (data.m_PriceT == EnumDefine.ShopPriceT.HALLOWEENCANDY)
		{
			this.m_SpritePurchase.gameObject.SetActive(true);
			this.m_SpritePurchase.spriteName = "UI_ShopUnit_PurchaseImg_007";
			this.SetPriceLabelStyle(ShopEvent_UnitUI.PriceStyleT.SPRITE);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", (int)data.m_Price);
			this.m_LabelPriceNew.text = GeneralDefine.m_SB.Replace("\\n", "\n").ToString();
			this.m_LabelPriceNew.gradientTop = UIHelper.m_ShopPriceColorU[7];
			this.m_LabelPriceNew.gradientBottom = UIHelper.m_ShopPriceColorD[7];
		}
		// Runs the lock check at once, so the overlay matches the new package without waiting for
		// Update.
		this.CheckUpdateLock();
	}

	/// <summary>
	/// A limit of 3 with 3 bought locks the tile, and 2 bought unlocks it. The activeSelf checks
	/// mean SetActive is called only when the state actually changes, not on every frame.
	/// </summary>
	private void CheckUpdateLock()
	{
		int packageBuyCount = PlayerDataManager.GetPackageBuyCount(this.m_PackageData.m_No);
		if (this.m_PackageData.m_PurchaseMax <= packageBuyCount)
		{
			if (!this.m_LockObj.activeSelf)
			{
				this.m_LockObj.SetActive(true);
			}
		}
		else if (this.m_LockObj.activeSelf)
		{
			this.m_LockObj.SetActive(false);
		}
	}

	/// <summary>
	/// A locked tile ignores the press. The remaining-count check applies only when the limit is
	/// above zero: a limit of 5 with 5 bought leaves 0 and shows a popup instead.
	/// </summary>
	public void PushBuyBtn()
	{
		if (this.m_LockObj.activeSelf)
		{
			return;
		}
		int packageBuyCount = PlayerDataManager.GetPackageBuyCount(this.m_PackageData.m_No);
		int num = this.m_PackageData.m_PurchaseMax - packageBuyCount;
		if (this.m_PackageData.m_PurchaseMax > 0 && num <= 0)
		{
			UIHelper.PopupUI_SmallOk(0x1EA, null);
			return;
		}
		if (this.m_PackageData.m_PriceT == EnumDefine.ShopPriceT.MONEY)
		{
			// When GeneralDefine.m_bBuyRuby is false, real-money purchases stop at a popup.
			if (!GeneralDefine.m_bBuyRuby)
			{
				UIHelper.PopupUI_SmallOk(0x1B1, null);
			}
			else
			{
				// A stored value of 1 goes straight to the package popup. Any other value opens a
				// four-way dialog whose choices call the child, youth and adult handlers, or the
				// close handler.
				int num2 = PlayerDataManager.GetAgeVerification();
				if (num2 == 1)
				{
					PopUpPackageSelUI popUpPackageUI = UIHelper.GetPopUpPackageUI();
					if (popUpPackageUI != null)
					{
						popUpPackageUI.SetFunc(this.m_PackageData, new PopUpPackageSelUI.FuncOK(this.BuyBtnOK), null);
					}
				}
				else
				{
					UIHelper.PopupUI_SmallSellEX3(new PopUpSmallSelEXUI.FuncLR(this.AgeVerification_Child), new PopUpSmallSelEXUI.FuncLR(this.AgeVerification_Youth), new PopUpSmallSelEXUI.FuncLR(this.AgeVerification_Adult), new PopUpSmallSelEXUI.FuncLR(this.AgeVerificationClose), 0x32D, false, 0x32D, true, 0x32E, false, 0x32E, true, new object[0]);
				}
			}
		}
		else
		{
			PopUpPackageSelUI popUpPackageUI2 = UIHelper.GetPopUpPackageUI();
			if (popUpPackageUI2 != null)
			{
				popUpPackageUI2.SetFunc(this.m_PackageData, new PopUpPackageSelUI.FuncOK(this.BuyBtnOK), null);
			}
		}
	}

	/// <summary>
	/// Callback for the package popup's OK. Other currencies are checked against the player's
	/// balance as doubles, since m_Price is compared as one. Too little gold or FS points shows a
	/// popup and stops, while too few rubies offers a jump to the ruby tab. Types with no check
	/// here, such as DRAGONSCALES, go straight to the request, which carries the market ID, active
	/// job, platform and market. The buy count is not changed here.
	/// </summary>
	public void BuyBtnOK()
	{
		if (this.m_PackageData.m_PriceT == EnumDefine.ShopPriceT.MONEY)
		{
			this.BuyPackage();
		}
		else
		{
			if (this.m_PackageData.m_PriceT == EnumDefine.ShopPriceT.GOLD && (double)PlayerDataManager.GetGold() < this.m_PackageData.m_Price)
			{
				UIHelper.PopupUI_SmallOk(0x110, null);
				return;
			}
			if (this.m_PackageData.m_PriceT == EnumDefine.ShopPriceT.RUBY && (double)PlayerDataManager.GetRuby() < this.m_PackageData.m_Price)
			{
				UIHelper.PopupUI_SmallSellEX(null, new PopUpSmallSelEXUI.FuncLR(UIHelper.GoShopRubyTabFuncInLobby), 0x10C, false, 0x10C, true, 0x10D, false, null);
				return;
			}
			if (this.m_PackageData.m_PriceT == EnumDefine.ShopPriceT.FSPOINT && (double)PlayerDataManager.GetFSPoint() < this.m_PackageData.m_Price)
			{
				UIHelper.PopupUI_SmallOk(0x112, null);
				return;
			}
			if (DebugForTestUI.IsLocalTest())
			{
				UIHelper.PopupUI_SmallOk(0x1E8, null, new object[]
				{
					this.m_PackageData.m_Name
				});
			}
			else
			{
				string marketID = string.Empty;
				marketID = this.m_PackageData.MarketID;
				HttpSendHelper.Instance.SendMsg_Shop_Package(marketID, PlayerDataManager.GetActiveJobT(), (int)GeneralDefine.m_PlatformT, (int)GeneralDefine.m_MarketT, string.Empty, string.Empty);
			}
		}
	}

	/// <summary>
	/// Sends the chosen bracket to the server, stores it locally and then opens the package popup,
	/// so the purchase still waits for that popup's OK. Once 1 is stored, later presses skip the
	/// age dialog.
	/// </summary>
	private void ConfirmAge()
	{
		HttpSendHelper.Instance.SendMsg_updateAgeFlg(this.m_CurentAge);
		PlayerDataManager.SetAgeVerification(this.m_CurentAge);
		PopUpPackageSelUI popUpPackageUI = UIHelper.GetPopUpPackageUI();
		if (popUpPackageUI != null)
		{
			popUpPackageUI.SetFunc(this.m_PackageData, new PopUpPackageSelUI.FuncOK(this.BuyBtnOK), null);
		}
	}

	/// <summary>
	/// Each bracket handler stores its value and then asks for confirmation. The three differ only
	/// in that value and in the text IDs and flags passed to the dialog.
	/// </summary>
	private void AgeVerification_Adult()
	{
		this.m_CurentAge = 1;
		UIHelper.PopupUI_SmallSellEX(new PopUpSmallSelEXUI.FuncLR(this.ConfirmAge), new PopUpSmallSelEXUI.FuncLR(this.AgeVerificationClose), 0x12D, false, 0x12D, true, 0x333, false, new object[0]);
	}

	private void AgeVerification_Youth()
	{
		this.m_CurentAge = 2;
		UIHelper.PopupUI_SmallSellEX(new PopUpSmallSelEXUI.FuncLR(this.ConfirmAge), new PopUpSmallSelEXUI.FuncLR(this.AgeVerificationClose), 0x12D, false, 0x12D, true, 0x333, true, new object[0]);
	}

	private void AgeVerification_Child()
	{
		this.m_CurentAge = 3;
		UIHelper.PopupUI_SmallSellEX(new PopUpSmallSelEXUI.FuncLR(this.ConfirmAge), new PopUpSmallSelEXUI.FuncLR(this.AgeVerificationClose), 0x12D, false, 0x12D, true, 0x1473, false, new object[0]);
	}

	private void AgeVerificationClose()
	{
	}

	/// <summary>
	/// In local test mode the buy count is raised by one here, so the lock check sees the purchase.
	/// Otherwise IABManager starts a store purchase by market ID, and this method leaves the count
	/// alone.
	/// </summary>
	private void BuyPackage()
	{
		if (DebugForTestUI.IsLocalTest())
		{
			UIHelper.PopupUI_SmallOk(0x1E8, null, new object[]
			{
				this.m_PackageData.m_Name
			});
			int packageBuyCount = PlayerDataManager.GetPackageBuyCount(this.m_PackageData.m_No);
			PlayerDataManager.RefreshPackageBuyCount(this.m_PackageData.m_No, packageBuyCount + 1);
		}
		else
		{
			string marketID = string.Empty;
			marketID = this.m_PackageData.MarketID;
			IABManager.Instance.BuyProduct(marketID);
		}
	}

	/// <summary>
	/// Rechecks the lock every frame, so the tile locks as soon as the stored buy count reaches the
	/// limit.
	/// </summary>
	private void Update()
	{
		this.CheckUpdateLock();
	}

	/// <summary>
	/// Min and DEFAULT both equal 0, SPRITE is 1, and Max = 2 marks the end of the range.
	/// </summary>
	private enum PriceStyleT
	{
		None = -1,
		Min,
		DEFAULT = 0,
		SPRITE,
		Max = 2
	}
}
