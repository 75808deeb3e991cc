/*
 * One row of the gift list. SetShopData stores the product, and SetInfo stores the friend and
 * draws the name with either a profile image loaded over the network or a job icon. The gift
 * button records the friend's id and starts a purchase of the stored product's market id, so
 * SetShopData must have run before a press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PresentRuby_UnitUI : cUIScrollListBase
{
	public GameObject[]				m_JobProfileObj = null;
	public GameObject				m_UITextureProfileObj;
	public UITexture				m_UITextureProfile;
	public GameObject				m_JobProfileParentObj;
	public UILabel					m_LabelName;
		

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
	}

	void OnDestroy()
	{
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_JobProfileParentObj = null;

		for(int i=0; i<m_JobProfileObj.Length; i++)
		{
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;

		m_LabelName = null;
	}


	private IEnumerator LoadProfileImg()
	{
		// Downloads the profile picture; the texture is applied only on success, and the request
		// is disposed either way.
		WWW www = new WWW(m_Usetinfo.m_ProfilePath);
		yield return www;

		if (string.IsNullOrEmpty(www.error)) {
			// 에러 없이 정상적으로 로드 했을 경우
			m_UITextureProfile.mainTexture = www.texture;		
		}
		else {
			// 로드 중에 에러가 발생 했을 경우
			SDebug.Log("Image Load Error : " + www.error + ", path :" + m_Usetinfo.m_ProfilePath);
		}

		www.Dispose();
		www = null;
	}	

	//===============================================================

	ShopData m_ShopData;

	PlayerDataManager.GameFriendInfo m_Usetinfo;
	void SetShopData(ShopData _shopdata)
	{
		m_ShopData = _shopdata;
	}
	void SetInfo(PlayerDataManager.GameFriendInfo _info)
	{
		m_Usetinfo = _info;

		if(GeneralDefine.m_bUseProfileImg == true )
		{
			m_UITextureProfileObj.SetActive(true);
			m_JobProfileParentObj.SetActive(false);

			// The image is requested only when the friend allows it and a path exists; otherwise
			// the texture stays as it was.
			if( m_Usetinfo.m_ShowProfile && !string.IsNullOrEmpty(m_Usetinfo.m_ProfilePath) ) {
				StartCoroutine(LoadProfileImg());
			}	
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
			m_JobProfileParentObj.SetActive(true);

			// Shows only the icon whose index equals the friend's job; m_JobProfileObj needs at
			// least JOB_T.MAX entries.
			for( int i=0; i<(int)(GeneralDefine.JOB_T.MAX); i++ )
			{
				if( i == (int)(m_Usetinfo.m_JobT) )
				{
					m_JobProfileObj[i].SetActive(true);
				}
				else
				{
					m_JobProfileObj[i].SetActive(false);
				}	
			}
		}

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( "{0}", _info.m_Name );
		m_LabelName.text = GeneralDefine.m_SB.ToString();
		
	}

	// =========

	public void PushGiftBtn()
	{
		// Without billing set up, a popup is shown and no purchase starts.
		if( IABManager.IsInitBilling() == false )
		{
			UIHelper.PopupUI_SmallOk( 456 );
			return;
		}

		// Puts the recipient's id in the shared CommonHelper field before the purchase call.
		CommonHelper.GetSetGiftFriendID = m_Usetinfo.m_Id;

		string key = string.Empty;

		key = m_ShopData.MarketID;

		IABManager.Instance.BuyProduct( key );
	}
}
