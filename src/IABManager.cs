using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// In-app billing. A real-money product is bought from the store by its market id; a paid receipt is
/// kept in a slot and handed to the game server (BuyCash, PresentRuby for a gift, ShopPackage for a
/// package), which checks it and credits the player. The server's answer deletes the slot by
/// signature and consumes the store purchase. Purchases still owned at Init (an earlier run ended
/// before the server answered) are sent again and consumed as inventory.
/// An unpaid purchase sends nothing and credits nothing.
/// </summary>
public class IABManager
{
	private static IABManager gInstance = null;

	private static bool m_bInitBilling = false;

	// True while the receipts being answered are ones found in the store's inventory at Init.
	public static bool m_bIsInventoryConsume = false;

	// Receipts sent to the server and not answered yet.
	private List<BillingPurchase> m_IABSlots = new List<BillingPurchase>();

	public static IABManager Instance
	{
		get
		{
			if( gInstance == null )
			{
				gInstance = new IABManager();
			}
			return gInstance;
		}
	}

	public static bool IsInitBilling()
	{
		return m_bInitBilling;
	}

	public void Init()
	{
		m_bInitBilling = BillingStore.IsAvailable;
		if( m_bInitBilling == false )
		{
			SDebug.Log( "IAB : billing is not available" );
			ContinueLogin();
			return;
		}

		List<BillingPurchase> owned = BillingStore.GetOwnedPurchases();
		for( int i = 0; i < owned.Count; ++i )
		{
			if( m_IABSlots.Exists( x => x.signature == owned[i].signature ) )
				continue;

			m_bIsInventoryConsume = true;
			m_IABSlots.Add( owned[i] );
			SendReceipt( owned[i], 0 );
		}
		ContinueLogin();
	}

	/// <summary>
	/// The login list chain waits for the store setup (WaitFor_PostBoxList calls Init); once it is
	/// over, billing or not, the chain goes on with the friend lists: the platform's friends, else
	/// the guild, else the game friends (whose answer connects the chat server).
	/// </summary>
	private void ContinueLogin()
	{
		CommonHelper.RefreshLoginStatusLabel( 366, false );

		if( GeneralDefine.m_UseKakao || GeneralDefine.m_UseFaceBook )
		{
			HttpSendHelper.Instance.SendMsg_KakaoFriendList();
		}
		else if( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN )
		{
			HttpSendHelper.Instance.SendMsg_GuildInfo();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_FriendList();
		}
	}

	public void BuyProduct( string productID )
	{
		// A gift's recipient is taken for this purchase only, paid or not.
		int giftFriendID = CommonHelper.GetSetGiftFriendID;
		CommonHelper.GetSetGiftFriendID = 0;

		if( m_bInitBilling == false )
		{
			UIHelper.PopupUI_SmallOk( 456 );
			return;
		}

		BillingPurchase purchase = BillingStore.Purchase( productID );
		if( purchase == null )
		{
			SDebug.Log( "IAB : not paid : " + productID );
			return;
		}

		m_bIsInventoryConsume = false;
		m_IABSlots.Add( purchase );
		SendReceipt( purchase, giftFriendID );
	}

	public void Consume( string productID )
	{
		BillingStore.Consume( productID );
	}

	public void InventoryConsume( string productID )
	{
		BillingStore.Consume( productID );

		// Inventory consuming ends with the last receipt found at Init.
		if( m_IABSlots.Count == 0 )
		{
			m_bIsInventoryConsume = false;
		}
	}

	public void IABSlot_DeleteBySignature( string signature )
	{
		m_IABSlots.RemoveAll( x => x.signature == signature );
	}

	/// <summary>
	/// A ruby product of the shop table goes to BuyCash, or to PresentRuby when it is a gift; any
	/// other market id is a package.
	/// </summary>
	private void SendReceipt( BillingPurchase purchase, int giftFriendID )
	{
		int platform = (int)GeneralDefine.m_PlatformT;
		int market = (int)GeneralDefine.m_MarketT;

		ShopData shopData = FileManager.GetShopDataList().Find( x => x.MarketID == purchase.productId );
		if( shopData == null )
		{
			HttpSendHelper.Instance.SendMsg_Shop_Package( purchase.productId, PlayerDataManager.GetActiveJobT(), platform, market, purchase.originalJson, purchase.signature );
		}
		else if( giftFriendID > 0 )
		{
			HttpSendHelper.Instance.SendMsg_PresentRuby( giftFriendID, shopData.ID, platform, market, purchase.originalJson, purchase.signature );
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_BuyCash( shopData.ID, platform, market, purchase.originalJson, purchase.signature );
		}
	}
}
