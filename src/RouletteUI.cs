/*
 * Runs a spin-for-reward screen with a strip of twelve slots showing random rewards, a list of
 * every reward, and a win popup. OnEnable refreshes the price, spin count and slots each time the
 * screen opens. A spin goes from PushSpinBtn through a confirmation popup to SpinOk, then to
 * SendMsg_RouletteResult, which sets m_IsPlayingRoulette to block further spins and closing.
 * Request_RouletteResult stores the result, writes the won reward into slot 9 and starts the stop
 * animations. AnimationNoti then shows the popup, clears the flag and rereads the counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouletteUI : MonoBehaviour 
{
	public UILabel[] m_LabelLuckyRoulette;
	public UILabel	 m_LabelRewardList;

	public UILabel	 m_LabelDayOneFree;

	public UILabel[] m_LabelRouletteSpin;
	public UILabel	 m_LabelRubyPrice;
	public UILabel	 m_LabelCurrentMyRuby;

	public UILabel 	m_LabelSelect;
	public UILabel[] m_LabelRouletteRewardTitle;
	public UILabel	 m_LabelRouletteRewardDesc;

	public UILabel	m_LabelMyRubyInfo;


	public GameObject m_objRouletteSlot;
	public GameObject m_objRewardSlot;
	public GameObject m_objRouletteGrid;
	public GameObject m_objRewardGrid;
	public GameObject[] m_objSpinBtn;

	/// <summary>
	/// FREE while free spins remain, otherwise RUBY; its integer value also picks the visible
	/// button in m_objSpinBtn.
	/// </summary>
	private RouletteState						m_curRouletteState;
	private int									m_CurRouletteCount;

	private int 								m_iRubyPrice;
	/// <summary>
	/// Slot count of the strip; SetWinRewardSlot writes index 9, so this must stay above 9.
	/// </summary>
	private int MAX_SLOT 									= 12;
	/// <summary>
	/// Horizontal spacing between roulette slots, so slot 11 sits at x = 2750.
	/// </summary>
	private float m_fSlotWitds 								= 250f;
	private float m_fRewardWitds							= 200f;
	/// <summary>
	/// True from sending a spin until AnimationNoti runs; while set it blocks PushSpinBtn and
	/// closing the screen.
	/// </summary>
	private bool 								m_IsPlayingRoulette;

	/// <summary>
	/// Kept from Request_RouletteResult so AnimationNoti can show the same reward in the popup.
	/// </summary>
	private NetMessages.RouletteAns 			m_winRewardInfo;
	private List<Roulette_UnitUI> 				m_RouletteList = new List<Roulette_UnitUI>();
	private List<RewardRoulette_UnitUI> 		m_RewardList = new List<RewardRoulette_UnitUI>();

	public GameObject m_objWinPopup;
	public Roulette_UnitUI m_winReward;
	public ParticleSystem m_RewardEff;
	public Animation m_aniSpin;
	public Animation m_aniPointSpin;	
	//=====================================================
	// 				초기화 및 시작
	//=====================================================		
	
	void Awake()
	{
		UIHelper.ResetUILabelContentArray(m_LabelLuckyRoulette);
		UIHelper.ResetUILabelContent(m_LabelRewardList);

		UIHelper.ResetUILabelContent(m_LabelDayOneFree);

		UIHelper.ResetUILabelContentArray(m_LabelRouletteSpin);
		UIHelper.ResetUILabelContent(m_LabelRubyPrice);	
		UIHelper.ResetUILabelContent(m_LabelCurrentMyRuby);

		UIHelper.ResetUILabelContent(m_LabelSelect);
		UIHelper.ResetUILabelContentArray(m_LabelRouletteRewardTitle);
		UIHelper.ResetUILabelContent(m_LabelRouletteRewardDesc);

		UIHelper.ResetUILabelContent(m_LabelMyRubyInfo);
	}
	
	void OnEnable()
	{
		// Registers PushCloseBtn on this object as the back-button handler while the screen is
		// open.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");

		//dragview scrollview position script가 없기때문에 resetposition 예외적으로 처리중.
		m_objRewardGrid.GetComponent<UIDraggablePanel2>().ResetPosition();
		
		// The popup is hidden first, then price and count are read and the slots get new random
		// rewards; the reward list is built only on the first enable.
		SetLabel();
		SetRubyPrice();
		SetRouletteCount();
		//다른 페이지 올갔다가 왔을때 무조건 리셋인가.
		SetRoulette();
		SetReward();
	}

	void OnDestroy()
	{
		m_LabelSelect							= null;
		m_LabelRouletteRewardDesc				= null;
		m_LabelMyRubyInfo						= null;
		
		for(int i = 0; i <  m_LabelRouletteRewardTitle.Length; i++)
		{	
			m_LabelRouletteRewardTitle[i]		= null;
		}
		m_LabelRouletteRewardTitle				= null;
		
		m_LabelCurrentMyRuby					= null;
			
		m_RewardEff								= null;

		m_winReward								= null;
		m_objWinPopup							= null;

		m_aniPointSpin							= null;
		m_aniSpin								= null;
		
		m_objRouletteSlot						= null;
		m_objRewardSlot							= null; 
		m_objRouletteGrid						= null;
		m_objRewardGrid							= null;
	
		m_RouletteList							= null;
		m_RewardList							= null;

		m_LabelRewardList						= null;
		m_LabelRewardList						= null;
		m_LabelDayOneFree						= null;		

		for(int i = 0; i <  m_LabelLuckyRoulette.Length; i++)
		{	
			m_LabelLuckyRoulette[i]				= null;
		}
		m_LabelLuckyRoulette					= null;

		for(int i = 0; i <  m_LabelRouletteSpin.Length; i++)
		{	
			m_LabelRouletteSpin[i]				= null;
		}
		m_LabelRouletteSpin						= null;

		for(int i = 0; i <  m_objSpinBtn.Length; i++)
		{	
			m_objSpinBtn[i]						= null;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < m_LabelLuckyRoulette.Length; i++ )
		{
			UIHelper.SetContent(m_LabelLuckyRoulette[i], 674, false);
		}

		for (int i = 0; i < m_LabelRouletteSpin.Length; i++ )
		{
			UIHelper.SetContent(m_LabelRouletteSpin[i], 676, false);
		}
		UIHelper.SetContent(m_LabelMyRubyInfo, 941, false);

		UIHelper.SetContent(m_LabelRewardList, 675, false);
		UIHelper.SetContent(m_LabelSelect, 301, false);
		UIHelper.SetContent(m_LabelRouletteRewardDesc, 942, false);
		for(int i = 0; i <  m_LabelRouletteRewardTitle.Length; i++ )
		{	
			UIHelper.SetContent(m_LabelRouletteRewardTitle[i], 941, true);
		}
	}


	//=====================================================
	// 				Function
	//=====================================================	
	private void SetRubyPrice()
	{ 
		GlobalRefData globalref = FileManager.findGlobalRefFromId("RTINFO");
		// The spin price comes from the Max field of the global entry keyed RTINFO, truncated to
		// int.
		m_iRubyPrice = (int) ( globalref.Max );
		m_LabelRubyPrice.text = m_iRubyPrice.ToString(); 
		m_LabelCurrentMyRuby.text = PlayerDataManager.GetRuby().ToString();
	}

	private void SetRouletteCount()
	{
		m_CurRouletteCount = PlayerDataManager.GetRouletteCount();

		m_LabelCurrentMyRuby.text = PlayerDataManager.GetRuby().ToString();

		// Any remaining free spin selects FREE; zero or fewer selects RUBY.
		bool tmp = m_CurRouletteCount > 0 ? true : false; 
		SetRouletteState(tmp);
		SetRouletCountLabel(m_CurRouletteCount);
	}


	private void SetLabel()
	{
		// Activating and then hiding at once leaves the popup closed; the first activation also
		// runs its components' Awake.
		m_objWinPopup.SetActive(true);
		m_objWinPopup.SetActive(false);
	}

	private void SetRouletCountLabel(int rc)
	{
		UIHelper.SetContentArgs(m_LabelDayOneFree, 677, false, rc);
	}

	private void SetRoulette()
	{
		// The first call instantiates MAX_SLOT slots, and later calls reuse them and only pick new
		// rewards.
		if(m_RouletteList.Count == 0)
		{
			for(int i = 0; i < MAX_SLOT ; i++ )
			{
				GameObject newslot = (GameObject) GameObject.Instantiate(m_objRouletteSlot);
				Roulette_UnitUI slot = newslot.GetComponent<Roulette_UnitUI>();
				newslot.transform.parent = m_objRouletteGrid.transform;
				newslot.transform.localPosition = new Vector3(i * m_fSlotWitds, 0, 0);
				newslot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);												
				int listlength = FileManager.GetRouletteRewardList().Count;
				// Integer Random.Range excludes the upper bound, so with 5 rewards the ID is 1 to
				// 5; reward IDs are expected to run from 1 to the list length.
				int rewardid = Random.Range(1, listlength+1);
				RouletteRewardData rewardinfo = FileManager.fineRouletteDataFromId(rewardid);
				slot.SetItme(rewardinfo);
				m_RouletteList.Add(slot);			
			}
		}
		else
		{
			for(int i = 0; i < MAX_SLOT ; i++ )
			{
				Roulette_UnitUI slot = m_RouletteList[i];
				int listlength = FileManager.GetRouletteRewardList().Count;
				int rewardid = Random.Range(1, listlength+1);
				RouletteRewardData rewardinfo = FileManager.fineRouletteDataFromId(rewardid);
				slot.SetItme(rewardinfo);
			}
		}
	}

	private void SetReward()
	{
		// Built only once; later enables do not reread the reward table.
		if(m_RewardList.Count > 0)
			return;

		int listlength = FileManager.GetRouletteRewardList().Count;
		for(int i = 0; i < listlength; i++ )
		{
			GameObject newslot = (GameObject) GameObject.Instantiate(m_objRewardSlot);
			RewardRoulette_UnitUI slot = newslot.GetComponent<RewardRoulette_UnitUI>();
			newslot.transform.parent = m_objRewardGrid.transform;
			newslot.transform.localPosition = new Vector3(i * m_fRewardWitds, 0, 0);
			newslot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// Reward IDs are taken as 1 through the list length, in list order.
			RouletteRewardData rewardinfo = FileManager.fineRouletteDataFromId(i + 1);
			slot.SetItme(rewardinfo);
			m_RewardList.Add(slot);		
		}
	}

	private void SetRouletteState( bool IsFree )
	{
		if(IsFree)
		{
			m_curRouletteState = RouletteState.FREE;
		}
		else
		{
			m_curRouletteState = RouletteState.RUBY;
		}

		for (int i = 0; i < m_objSpinBtn.Length; i++ )
		{
			m_objSpinBtn[i].SetActive(false);
		}
		// The button at the state's integer value is the only one left visible.
		m_objSpinBtn[(int)m_curRouletteState].SetActive(true);
	}






	public void PushSpinBtn()
	{
		if( m_IsPlayingRoulette ) 
			return;

		if (m_curRouletteState == RouletteState.RUBY)
		{
			// RUBY asks with the current ruby and price, and FREE asks with the remaining free
			// spins; the flag check above ignores presses during a spin.
			UIHelper.PopupUI_SmallSell(694, SpinOk, SpinCancel, new object[]{ PlayerDataManager.GetRuby(), m_iRubyPrice });
		}
		else
		{
			UIHelper.PopupUI_SmallSell(695, SpinOk, SpinCancel, new object[]{ m_CurRouletteCount });
		}
	}			
	
	private void SpinOk()
	{
		if( m_curRouletteState == RouletteState.RUBY )
		{
			// With too little ruby, a shop prompt opens instead, and no spin starts.
			if( PlayerDataManager.GetRuby() < m_iRubyPrice )
			{
				UIHelper.PopupUI_SmallSellEX(null, UIHelper.GoShopRubyTabFuncInLobby, 268, false , 268, true, 269, false);
				return;
			}		
		}
		
		//custumize되서 추가 됨.
		SendMsg_RouletteResult(m_curRouletteState);
	}
	
	private void SpinCancel()
	{
	}	
	

	public void PushCloseBtn()
	{
		//처음, 윈창만, 페이지만, 다가진 상태.
		//조심할점은 창이 다른페이지 밑에 숨어있을수 있을수 있다는것이다.		
		if( m_objWinPopup.activeSelf )
		{
			m_objWinPopup.SetActive(false);
		}
		else
		{
			if( m_IsPlayingRoulette )
				return;

			UIHelper.BackRemove();
			gameObject.SetActive(false);
		}
	}

		
//=====================================================
// 				ROULETTE MSG, HAPPEN ANIMAITON NOTI CALLBACK
//=====================================================	


	public void PushConfirm()
	{
		m_objWinPopup.SetActive(false);
	}

	private void SendMsg_RouletteResult( RouletteState rs )
	{ 
		SndManager.PlaySnd(66);
		// The flag is set before the request, so repeated presses are ignored until AnimationNoti
		// clears it.
		m_IsPlayingRoulette = true;
		//우선 조작 하지 못하게.

		if(!DebugForTestUI.IsLocalTest())
		{
			HttpSendHelper.Instance.SendMsg_Roulette( (int)rs);
		}
		else
		{
			// The local test path builds a fixed result for reward 1 and handles it at once,
			// without the scroll animations.
			NetMessages.RouletteAns tmp;
			tmp = new NetMessages.RouletteAns();
			tmp.rewardid = 1;
			tmp.type = (int)m_curRouletteState;
			Request_RouletteResult(tmp);
			SetRoulette();

			return;
		}
		
		// Scroll animations play while the server result is pending, and the slots get new random
		// rewards behind them.
		m_aniSpin.Play("Ani_UI_Roulette_Scroll");
		m_aniPointSpin.Play("Ani_UI_RoulettePoint_Scroll");		

		SetRoulette();
	}
		
	private void Request_RouletteResult(NetMessages.RouletteAns RewardInfo)
	{
		PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.ROULETTE_PLAY, 1, 0 );
		//강제 루비 갱신
		if( RewardInfo.type == 0)
		{
			PlayerDataManager.SetRouletteCount(RewardInfo.count); 
		}
		else
		{
			PlayerDataManager.SetRuby(RewardInfo.count);
		}

		MailBoxUI.SetForceNewMark();

		m_winRewardInfo = RewardInfo;

		SetWinRewardSlot(RewardInfo);

		//장막같은 느낌으로 애니메이션에서 처리한다.
		m_aniSpin.Play("Ani_UI_Roulette_Stop");
		m_aniPointSpin.Play("Ani_UI_RoulettePoint_Stop");
	}

	private void SetWinRewardSlot(NetMessages.RouletteAns RewardInfo)
	{
		RouletteRewardData rewardinfo = FileManager.fineRouletteDataFromId(RewardInfo.rewardid);
		// The won reward is written into slot 9 of the strip.
		Roulette_UnitUI slot = m_RouletteList[9].GetComponent<Roulette_UnitUI>();
		slot.SetItme(rewardinfo);

	}

	//rouletteCtrl 안에서 애니메이션 이벤트 노티로 가동..
	private void AnimationNoti()
	{
		// Runs from an animation event. It opens the popup with the stored reward and plays
		// effects and sound. It then unlocks spinning and refreshes the count, state, button and
		// ruby label.
		m_objWinPopup.SetActive(true);
		RouletteRewardData rewardinfo = FileManager.fineRouletteDataFromId(m_winRewardInfo.rewardid);
		m_winReward.SetItme(rewardinfo);

		m_RewardEff.Play();

		FxManager.PlayFlashEff();
		SndManager.PlaySnd(64);

		m_IsPlayingRoulette = false;
		SetRouletteCount();
	}

	//외부에서 나갈때 체크 하는 함수.
	public bool IsPlayingAndShowResult()
	{
		// True while a spin runs or the win popup is up, so outside callers can hold off leaving
		// the screen.
		if( m_IsPlayingRoulette )
			return true;

		if( m_objWinPopup != null)
		{
			if( m_objWinPopup.activeSelf )
				return true;
		}

		return false;
	}


}
