/*
 * Drives the guild menu panel. It fills its labels from text ids, shows or hides the management
 * buttons by the player's member rank, and refreshes the player's guild exp and energy readouts
 * every frame. The button handlers play a sound and check guild state, fund, ruby or rank against
 * reference data. They then either open a confirm popup, whose OK callback checks again, or send a
 * menu change by SendMessage to the object named PF_GuildUI. In local test mode the OK callbacks
 * change GuildManager directly instead of sending an HTTP request, and Update redraws a label or
 * slider only when its cached value no longer matches.
 */
using UnityEngine;

public class GuildMenuUI : MonoBehaviour
{
	public GameObject m_GuildMasterChangeBtnObj;

	public GameObject m_GuildNameChangeBtnObj;

	public GameObject m_GuildEmblemChangeBtnObj;

	public GameObject m_GuildJoinListBtnObj;

	public UILabel m_LabelGuildMasterChange;

	public UILabel m_LabelGuildNameChange;

	public UILabel m_LabelGuildEmblemChange;

	public UILabel m_LabelGuildJoinList;
	
	// My Info
	public UILabel m_LabelMyInfoTitle;
	
	public UILabel m_LabelMyInfoExpT;
	
	public UILabel m_LabelMyInfoExpD;
	
	public UILabel m_LabelMyInfoEnergyT;
	
	public UILabel m_LabelMyInfoEnergyD;

	public UISlider m_SliderMyInfoEnergy;
	
	public UISlider m_SliderMyInfoGuildExp;
	
	public UILabel m_LabelMyInfoEnergyCharge;
	
	public UIButton m_BtnMyInfoEnergyCharge;
	
	public UILabel m_LabelMyInfoEnergyDesc;

	public UILabel m_LabelGuildLvUp;
	
	/// <summary>
	/// Member rank seen at the last button-visibility pass; Update rebuilds the four management
	/// buttons only when GuildManager reports a different rank.
	/// </summary>
	EnumDefine.GuildMemberT m_MemberT;

	/// <summary>
	/// Exp last written to the exp label; UpdateMyInfo sets it back to -1 on a level change so the
	/// label is redrawn against the new target.
	/// </summary>
	int m_PrevMyGuildExp = -1;

	/// <summary>
	/// Energy last written to the energy slider and label, reset to -1 together with the other
	/// caches.
	/// </summary>
	int m_PrevRemainGuildEnergy = -1;

	/// <summary>
	/// Despite its name this caches the personal guild exp last used for the exp slider, tracked
	/// apart from m_PrevMyGuildExp, which drives the text.
	/// </summary>
	int m_PrevRemainGuildExp = -1;

	/// <summary>
	/// Guild level the readouts were built for; it is 0 while the player has not joined.
	/// </summary>
	int m_GuildLevel = -1;
	

	/// <summary>
	/// Because this starts at None, the charge button is first re-evaluated once GuildManager
	/// reports a state other than None; until then the hidden state from Start holds.
	/// </summary>
	GuildManager.GuildState m_GuildState = GuildManager.GuildState.None;
	
	// Use this for initialization
	void Awake ()
	{
		// Clearing the labels here means no scene text shows before Start fills them from text
		// ids.
		UIHelper.ResetUILabelContent( m_LabelGuildMasterChange );
		UIHelper.ResetUILabelContent( m_LabelGuildNameChange );
		UIHelper.ResetUILabelContent( m_LabelGuildEmblemChange );
		UIHelper.ResetUILabelContent( m_LabelGuildJoinList );

		UIHelper.ResetUILabelContent( m_LabelMyInfoTitle );
		UIHelper.ResetUILabelContent( m_LabelMyInfoExpT );
		UIHelper.ResetUILabelContent( m_LabelMyInfoExpD );
		UIHelper.ResetUILabelContent( m_LabelMyInfoEnergyT );
		UIHelper.ResetUILabelContent( m_LabelMyInfoEnergyD );
		UIHelper.ResetUILabelContent( m_LabelMyInfoEnergyCharge );
		UIHelper.ResetUILabelContent( m_LabelMyInfoEnergyDesc );
		UIHelper.ResetUILabelContent( m_LabelGuildLvUp );
	}
	
	void OnDestroy()
	{
		m_GuildMasterChangeBtnObj = null;
		m_GuildNameChangeBtnObj = null;
		m_GuildEmblemChangeBtnObj = null;
		m_GuildJoinListBtnObj = null;
		m_LabelGuildMasterChange = null;
		m_LabelGuildNameChange = null;
		m_LabelGuildEmblemChange = null;
		m_LabelGuildJoinList = null;

		m_LabelMyInfoTitle = null;
		m_LabelMyInfoExpT = null;
		m_LabelMyInfoExpD = null;
		m_LabelMyInfoEnergyT = null;
		m_LabelMyInfoEnergyD = null;
		m_SliderMyInfoEnergy = null;
		m_SliderMyInfoGuildExp = null;
		m_LabelMyInfoEnergyCharge = null;
		m_BtnMyInfoEnergyCharge = null;
		m_LabelMyInfoEnergyDesc = null;
	}
	
	void Start ()
	{
		UIHelper.SetContent( m_LabelGuildMasterChange, 611 );
		UIHelper.SetContent( m_LabelGuildNameChange, 611, true );
		UIHelper.SetContent( m_LabelGuildEmblemChange, 612 );
		UIHelper.SetContent( m_LabelGuildJoinList, 618 );

		UIHelper.SetContent( m_LabelMyInfoTitle, 640 );
		UIHelper.SetContent( m_LabelMyInfoExpT, 640, true );
		UIHelper.SetContent( m_LabelMyInfoEnergyT, 641 );
		UIHelper.SetContent( m_LabelMyInfoEnergyCharge, 641, true );
		UIHelper.SetContent( m_LabelMyInfoEnergyDesc, 645 );
		UIHelper.SetContent( m_LabelGuildLvUp, 5267 );

		// Every action button starts hidden: UpdateMyInfo reveals the charge button once the
		// player has joined, and Update reveals the others by rank.
		m_BtnMyInfoEnergyCharge.gameObject.SetActive( false );
		
		m_GuildMasterChangeBtnObj.SetActive( false );
		m_GuildNameChangeBtnObj.SetActive( false );
		m_GuildEmblemChangeBtnObj.SetActive( false );
		m_GuildJoinListBtnObj.SetActive( false );
	}

	public void PushEntrustGuildMasterBtn()
	{
		SndManager.PlaySnd( 33 );
		
		// Only a joined guild master may open the entrust screen; for anyone else the press is
		// logged and ignored.
		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN ||
		    !GuildManager.IsGuildMaster() )
		{
			SDebug.Log( "Error" );
			return;
		}
		
		// The menu switch goes by message to PF_GuildUI, so this component holds no reference to
		// it; if no object has that name the press only logs.
		GameObject guildUIObj = GameObject.Find( "PF_GuildUI" );
		if( guildUIObj != null ) {
			guildUIObj.SendMessage( "ChangeMenuT", GuildUI.MenuT.EntrustGuildMasterInfo );
		}
		else {
			Debug.Log( "Error : Not Found PF_GuildUI" );
		}
	}

	/// <summary>
	/// OK callback of the name-change price popup. It checks the guild fund, not the player's
	/// money, against the GNRCN Min price and then asks PF_GuildUI to show the name entry popup; no
	/// rename is sent from here.
	/// </summary>
	private void GuildNameChangeBtnOK()
	{
		GlobalRefData guildNamePriceInfo = FileManager.findGlobalRefFromId("GNRCN");
		if( GuildManager.GetGuildFundNum() < (int)guildNamePriceInfo.Min )
		{
			UIHelper.PopupUI_SmallOk( 636 );
			return;
		}

		GameObject guildUIObj = GameObject.Find( "PF_GuildUI" );
		if( guildUIObj != null ) {
			guildUIObj.SendMessage( "ShowGuildNamePopUpUI" );
		}
		else {
			Debug.Log( "Error : Not Found PF_GuildUI" );
		}
	}
	
	public void PushGuildNameChangeBtn()
	{
		SndManager.PlaySnd( 33 );
		
		// The price is shown before anything is checked: the Min value is cut to an int and
		// formatted with group separators, so 12000.7 shows as 12,000 under an English culture.
		GlobalRefData guildNamePriceInfo = FileManager.findGlobalRefFromId("GNRCN");
		UIHelper.PopupUI_SmallSell( 613,
		                            GuildNameChangeBtnOK,
		                            null,
		                            ((int)guildNamePriceInfo.Min).ToString("#,##0") );
	}

	/// <summary>
	/// Emblem changes are paid from the player's ruby, not the guild fund; below the GNRCE Min
	/// price, a popup with a link to the ruby shop tab replaces the emblem request.
	/// </summary>
	void GuildEmblemChangeBtnOK()
	{
		GlobalRefData guildEmblemPriceInfo = FileManager.findGlobalRefFromId("GNRCE");
		if( PlayerDataManager.GetRuby() < (int)guildEmblemPriceInfo.Min )
		{
			UIHelper.PopupUI_SmallSellEX( null,
			                             UIHelper.GoShopRubyTabFuncInLobby,
			                             268,
			                             false,
			                             268,
			                             true,
			                             269,
			                             false );
			return;
		}
		
		GameObject guildUIObj = GameObject.Find( "PF_GuildUI" );
		if( guildUIObj != null ) {
			guildUIObj.SendMessage( "PushChangeEmblemBtn" );
		}
		else {
			Debug.Log( "Error : Not Found PF_GuildUI" );
		}
	}
	
	public void PushGuildEmblemChangeBtn()
	{
		SndManager.PlaySnd( 33 );
		
		GlobalRefData guildEmblemPriceInfo = FileManager.findGlobalRefFromId("GNRCE");
		// Unlike the name change, this popup gets the price and the player's current ruby as plain
		// ints rather than a formatted string.
		UIHelper.PopupUI_SmallSell( 614,
		                            GuildEmblemChangeBtnOK,
		                            null,
		                            (int)guildEmblemPriceInfo.Min,
		                            PlayerDataManager.GetRuby() );
	}
	
	public void PushJoinListBtn()
	{
		SndManager.PlaySnd( 33 );

		GuildMemberAuthorityInfoData guildMemberAuthInfo = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.GUILDREQUEST_CONFIRM );
		// Member types are compared as ints: the player must be at least the MemberLevel set for
		// GUILDREQUEST_CONFIRM, the same rule Update uses to show this button.
		if( (int)guildMemberAuthInfo.MemberLevel > (int)GuildManager.GetMemberT() ) {
			SDebug.Log( "Error" );
			return;
		}

		GameObject guildUIObj = GameObject.Find( "PF_GuildUI" );
		if( guildUIObj != null ) {
			guildUIObj.SendMessage( "ChangeMenuT", GuildUI.MenuT.RequestJoinListInfo );
		}
		else {
			Debug.Log( "Error : Not Found PF_GuildUI" );
		}
	}

	void GuildEnergyChargeBtnOK()
	{
		// The GEMC record is read two ways: Max is the ruby price of a charge, and Min is the
		// energy level counted as full, which the local test path sets directly.
		GlobalRefData guildEnergyInfo = FileManager.findGlobalRefFromId("GEMC");
		if( PlayerDataManager.GetRuby() < (int)guildEnergyInfo.Max )
		{
			UIHelper.PopupUI_SmallSellEX( null,
			                             UIHelper.GoShopRubyTabFuncInLobby,
			                             268,
			                             false,
			                             268,
			                             true,
			                             269,
			                             false );
			return;
		}

		if( DebugForTestUI.IsLocalTest() ) {
			GuildManager.SetRemainGuildEnergy( (int)guildEnergyInfo.Min );
			UIHelper.PopupUI_SmallOk( 644 );
		}
		else {
			HttpSendHelper.Instance.SendMsg_ChargeGuildExp( GuildManager.GetGuildID() );
		}
	}
	
	public void PushGuildEnergyChargeBtn()
	{
		SndManager.PlaySnd( 33 );
		
		// The checks run in order: not joined, already full, then the price popup. Energy counts
		// as full at GEMC Min, so with Min 100 and 100 remaining the charge is refused.
		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN ) {
			UIHelper.PopupUI_SmallOk( 646 );
			return;
		}
		
		GlobalRefData guildEnergyInfo = FileManager.findGlobalRefFromId("GEMC");
		if( GuildManager.GetRemainGuildEnergy() >= (int)guildEnergyInfo.Min ) {
			UIHelper.PopupUI_SmallOk( 642 );
			return;
		}
		
		UIHelper.PopupUI_SmallSell( 643,
		                            GuildEnergyChargeBtnOK,
		                            null,
		                            (int)guildEnergyInfo.Max );
	}

	public void PushGuildLevelUpBtn()
	{
		// With the guild at level 10 and a max of 10, the next level would be 11, so the max-level
		// message is shown and no level row is looked up.
		if( FileManager.MaxGuildLevel() < GuildManager.GetGuildLevel() + 1 )
		{
			UIHelper.PopupUI_SmallOk( 5283 );
			return;
		}
		
		GuildLevelInfoData curGuildLevelInfoData = FileManager.GetGuildLevelInfoData( GuildManager.GetGuildLevel() + 1 );

		// The popup shows the NeedGold of the next level's row, formatted with group separators.
		UIHelper.PopupUI_SmallSell( 5267,
		                           GuildLevelUp,
		                           null,
		                           curGuildLevelInfoData.NeedGold.ToString("#,##0") );
	}

	void GuildLevelUp()
	{		
		GuildLevelInfoData curGuildLevelInfoData = FileManager.GetGuildLevelInfoData( GuildManager.GetGuildLevel() + 1 );

		// Local test mode raises the level without checking exp or fund and asks PF_GuildUI to
		// reload its guild info. The server path first needs guild exp of at least the next
		// level's AcumExp and a fund of at least its NeedGold, then sends the target level.
		if( DebugForTestUI.IsLocalTest() ) {
			GuildManager.SetGuildLevel( GuildManager.GetGuildLevel() + 1 );
			GameObject guildUI_Obj = GameObject.Find( "PF_GuildUI" );
			if( guildUI_Obj != null ) {
				guildUI_Obj.SendMessage( "RecvGuildInfoBase" );
			}
			SDebug.Log( "GuildLvUp" );
		}
		else
		{
			if( GuildManager.GetGuildExp() < curGuildLevelInfoData.AcumExp ) {
				UIHelper.PopupUI_SmallOk( 5268 );
				return;
			}
			
			if( GuildManager.GetGuildFundNum() < curGuildLevelInfoData.NeedGold ) {
				UIHelper.PopupUI_SmallOk( 272 );
				return;
			}
			
			HttpSendHelper.Instance.SendMsg_LevelupGuild( GuildManager.GetGuildID(), GuildManager.GetGuildLevel() + 1 );
		}
	}

	/// <summary>
	/// Reads the player's guild numbers each frame and rewrites only the parts that changed; while
	/// the player has not joined, exp, energy and level are all taken as 0.
	/// </summary>
	void UpdateMyInfo()
	{
		int myGuildExp = 0;
		int remainGuildEnergy = 0;
		int guildLevel = 0;

		// The charge button is re-evaluated only on a state change: it is hidden first and shown
		// again only if the new state is JOIN.
		if( GuildManager.GetGuildState() != m_GuildState ) {
			m_GuildState = GuildManager.GetGuildState();

			m_BtnMyInfoEnergyCharge.gameObject.SetActive( false );

			if( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN ) {
				m_BtnMyInfoEnergyCharge.gameObject.SetActive( true );
			}
		}
		
		if( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN )
		{
			myGuildExp = GuildManager.GetMyGuildExp();
			remainGuildEnergy = GuildManager.GetRemainGuildEnergy();
			guildLevel = GuildManager.GetGuildLevel();
		}
		else
		{
			myGuildExp = 0;
			remainGuildEnergy = 0;
			guildLevel = 0;
		}

		// A level change moves the exp target, so all three caches go back to -1 and the blocks
		// below draw again against the new level's row.
		if( m_GuildLevel != guildLevel ) {
			m_GuildLevel = guildLevel;
			m_PrevMyGuildExp = -1;
			m_PrevRemainGuildEnergy = -1;
			m_PrevRemainGuildExp = -1;
		}
		
		if( m_PrevMyGuildExp != myGuildExp )
		{
			// The target is the next level's AcumExp, clamped to MaxGuildLevel so a guild at max
			// level uses its own row; 1500 exp against 3000 shows "1,500 / 3,000".
			GuildLevelInfoData curGuildLevelInfoData = FileManager.GetGuildLevelInfoData( Mathf.Min( guildLevel + 1, FileManager.MaxGuildLevel() ) );

			m_PrevMyGuildExp = myGuildExp;

			// GeneralDefine.m_SB is a shared StringBuilder, so it is emptied before each use and
			// read out straight after.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0:n0} / {1:n0}", m_PrevMyGuildExp, curGuildLevelInfoData.AcumExp );
			m_LabelMyInfoExpD.text = GeneralDefine.m_SB.ToString();
		}
		
		if( m_PrevRemainGuildEnergy != remainGuildEnergy )
		{
			m_PrevRemainGuildEnergy = remainGuildEnergy;

			GlobalRefData guildEnergyInfo = FileManager.findGlobalRefFromId("GEMC");
        
			// Energy is a percentage of GEMC Min: 45 remaining with Min 60 gives rate 75, a slider
			// value of 0.75 and the label "75%". The label truncates, so 74.9 shows as 74%.
			float rate = ( m_PrevRemainGuildEnergy * 100f )/ guildEnergyInfo.Min;
			m_SliderMyInfoEnergy.value = (float)( rate / 100 );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0}%", (int)rate );
			m_LabelMyInfoEnergyD.text = GeneralDefine.m_SB.ToString();
		}
		
		// This slider has its own cache but compares against the same personal exp as the label
		// above, so both change together.
		if( m_PrevRemainGuildExp != myGuildExp )
		{
			m_PrevRemainGuildExp = myGuildExp;
			
			GuildLevelInfoData curGuildLevelInfoData = FileManager.GetGuildLevelInfoData( Mathf.Min( guildLevel + 1, FileManager.MaxGuildLevel() ) );
			// The ratio is taken in double and narrowed to float only for the slider value.
			double myGuildExpD = (double)m_PrevRemainGuildExp;
			double accumeGuildExpD = (double)curGuildLevelInfoData.AcumExp;
			m_SliderMyInfoGuildExp.value = (float)( myGuildExpD / accumeGuildExpD );
		}
	}

	void Update ()
	{
		UpdateMyInfo();

		// This pass runs only on a rank change. Each of the four buttons is shown when the
		// player's member type, as an int, is at least the MemberLevel of its authority record and
		// hidden otherwise; the activeSelf checks skip SetActive calls that would change nothing.
		if( GuildManager.GetMemberT() != m_MemberT ) {
			m_MemberT = GuildManager.GetMemberT();

			GuildMemberAuthorityInfoData guildMemberAuthInfo = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.MAKE_MASTER );
			if( (int)guildMemberAuthInfo.MemberLevel <= (int)GuildManager.GetMemberT() ) {
				if( !m_GuildMasterChangeBtnObj.activeSelf ) {
					m_GuildMasterChangeBtnObj.SetActive( true );
				}
			}
			else {
				if( m_GuildMasterChangeBtnObj.activeSelf ) {
					m_GuildMasterChangeBtnObj.SetActive( false );
				}
			}

			
			guildMemberAuthInfo = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.GUILDREQUEST_CONFIRM );
			if( (int)guildMemberAuthInfo.MemberLevel <= (int)GuildManager.GetMemberT() ) {
				if( !m_GuildJoinListBtnObj.activeSelf ) {
					m_GuildJoinListBtnObj.SetActive( true );
				}
			}
			else {
				if( m_GuildJoinListBtnObj.activeSelf ) {
					m_GuildJoinListBtnObj.SetActive( false );
				}
			}


			guildMemberAuthInfo = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.CHANGE_GUILDNAME );
			if( (int)guildMemberAuthInfo.MemberLevel <= (int)GuildManager.GetMemberT() ) {
				if( !m_GuildNameChangeBtnObj.activeSelf ) {
					m_GuildNameChangeBtnObj.SetActive( true );
				}
			}
			else {
				if( m_GuildNameChangeBtnObj.activeSelf ) {
					m_GuildNameChangeBtnObj.SetActive( false );
				}
			}


			guildMemberAuthInfo = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.CHANGE_EMBLEM );
			if( (int)guildMemberAuthInfo.MemberLevel <= (int)GuildManager.GetMemberT() ) {
				if( !m_GuildEmblemChangeBtnObj.activeSelf ) {
					m_GuildEmblemChangeBtnObj.SetActive( true );
				}
			}
			else {
				if( m_GuildEmblemChangeBtnObj.activeSelf ) {
					m_GuildEmblemChangeBtnObj.SetActive( false );
				}
			}
		}
	}
}
