using UnityEngine;

namespace Jboy
{
	/// <summary>
	/// The blessing buff shop of a waiting room: the next blessing step with its gold and ruby price.
	/// A single room buys through the web server, a party room through the room server; the reply
	/// goes to the room screen.
	/// </summary>
	public class PopUpSellBuff : MonoBehaviour
	{
		public UILabel		m_LabelTitle		= null;
		public UILabel		m_LabelDesc			= null;
		public UILabel		m_LabelGoldPrice	= null;
		public UILabel		m_LabelRubyPrice	= null;
		public UISprite		m_SprBuffImg		= null;
		public UIButton		m_BtnBuyGold		= null;
		public UIButton		m_BtnBuyRuby		= null;

		EnumDefine.GameRoomT m_GameRoomT		= EnumDefine.GameRoomT.None;
		MiniShopBlessingBuffData m_NextBuffData = null;

		const int BUY_GOLD = 0;
		const int BUY_RUBY = 1;

		void Awake()
		{
			UIHelper.ResetUILabelContent(m_LabelTitle);
			UIHelper.ResetUILabelContent(m_LabelDesc);
			UIHelper.ResetUILabelContent(m_LabelGoldPrice);
			UIHelper.ResetUILabelContent(m_LabelRubyPrice);
		}

		void OnDestroy()
		{
			m_LabelTitle = null;
			m_LabelDesc = null;
			m_LabelGoldPrice = null;
			m_LabelRubyPrice = null;
			m_SprBuffImg = null;
			m_BtnBuyGold = null;
			m_BtnBuyRuby = null;
			m_NextBuffData = null;
		}

		/// <summary>
		/// curBlessingID is the step already bought (0: none); the popup offers the next one. With
		/// bSoldOut every step is taken and nothing can be bought.
		/// </summary>
		public void SetRoomScript(EnumDefine.GameRoomT gameRoomT, int curBlessingID, bool bSoldOut)
		{
			m_GameRoomT = gameRoomT;
			m_NextBuffData = bSoldOut ? null : FileManager.findIfMiniShopBlessingBuffDataFromId(curBlessingID + 1);

			UIHelper.SetContent(m_LabelTitle, 5256, false);
			if (m_NextBuffData == null)
			{
				UIHelper.SetContent(m_LabelDesc, 5256, true);
				UIHelper.ResetUILabelContent(m_LabelGoldPrice);
				UIHelper.ResetUILabelContent(m_LabelRubyPrice);
				m_BtnBuyGold.isEnabled = false;
				m_BtnBuyRuby.isEnabled = false;
			}
			else
			{
				UIHelper.SetContent(m_LabelDesc, m_NextBuffData.Desc, false);
				m_LabelGoldPrice.text = m_NextBuffData.Gold.ToString("#,##0");
				m_LabelRubyPrice.text = m_NextBuffData.Ruby.ToString("#,##0");
				m_SprBuffImg.spriteName = m_NextBuffData.IconImgInRoom;
				m_BtnBuyGold.isEnabled = true;
				m_BtnBuyRuby.isEnabled = true;
			}

			UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
		}

		void Buy(int buyT)
		{
			if (m_NextBuffData == null)
			{
				return;
			}

			if (buyT == BUY_GOLD && PlayerDataManager.GetGold() < m_NextBuffData.Gold)
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopGoldTabFuncInLobby, 268, false, 896, false, 742, false);
				return;
			}
			if (buyT == BUY_RUBY && PlayerDataManager.GetRuby() < m_NextBuffData.Ruby)
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false, 268, true, 269, false);
				return;
			}

			if (m_GameRoomT == EnumDefine.GameRoomT.PARTY)
			{
				TcpSendHelper.Instance.sendMsg_BuyBlessingBuff(m_NextBuffData.ID, buyT);
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_BuyBlessingBuff(m_NextBuffData.ID, buyT);
			}
			PushCloseBtn();
		}

		public void PushBuyGoldBtn()
		{
			SndManager.PlaySnd(35);
			Buy(BUY_GOLD);
		}

		public void PushBuyRubyBtn()
		{
			SndManager.PlaySnd(35);
			Buy(BUY_RUBY);
		}

		public void PushCloseBtn()
		{
			UIHelper.BackRemove();
			gameObject.SetActive(false);
		}
	}
}
