/*
 * Runs the guild lobby screen. It has a left panel that shows either a create-guild form or one
 * guild's details, and a right side that switches between a main menu and several list panels. The
 * left panel's mode is chosen from GuildManager's state, or from a ranking entry passed to
 * RecvGuildInfo, and SetLeftGuild renders whichever mode is current. Most buttons follow the same
 * path: check the state, open a confirmation popup, and on OK either change GuildManager directly
 * (under DebugForTestUI local test) or send a request through HttpSendHelper. The matching Recv
 * method then updates GuildManager and re-renders through RecvGuildInfoBase. Awake clears the
 * labels, Start fills the fixed texts, and Start's final ChangeMenuT(MenuT.Min) is what first
 * renders the left panel.
 */
using UnityEngine;

public class GuildUI : MonoBehaviour 
{
	

	/// <summary>
	/// Modes for the left panel, read by SetLeftGuild's switch. Min and CreateGuild are the same
	/// value. None, the starting value, and Max match no case, so rendering in those modes only
	/// clears the name input.
	/// </summary>
	private enum LeftGuildInfoT {
		None = -1 ,
		Min = 0,
		CreateGuild = Min,
		GuildRequest,
		MyGuildInMaster,
		MyGuildInSubMaster,
		MyGuildInMember,
		OtherGuildHaveGuild,
		OtherGuildNotHaveGuild,
		Max
	}

	/// <summary>
	/// Which right-side panel is active. ChangeMenuT and PushBackBtn switch on it, and MainMenu is
	/// the same value as Min. None and Max have no case in either method, so setting them only
	/// records the value.
	/// </summary>
	public enum MenuT {
		None = -1,
		Min = 0,
		MainMenu = Min,
		AllGuildInfo,
		MyGuildInfo,
		RequestJoinListInfo,
		EntrustGuildMasterInfo,
		PvPGuildRankInfo,
		Max
	}


	/// <summary>
	/// Each title/value label pair below gets its fixed text once in Start, with its value label
	/// left empty. SetLeftGuild later writes the value label for every mode.
	/// </summary>
	public UILabel m_LabelGuildMenu = null;
	public UILabel m_LabelGuildMenuS = null;

	/// <summary>
	/// Shown only in the create mode. The name typed here is sent or stored by CreateGuildBtnOK,
	/// and PushCreateGuildBtn checks its length.
	/// </summary>
	public GameObject m_GuildNameObjInCreate = null;
	public UIInput m_InputGuildNameInCreate = null;
	public UILabel m_LabelGuildNameInCreate = null;

	/// <summary>
	/// Shown in every mode except create, where the guild's name and level are displayed instead of
	/// edited.
	/// </summary>
	public GameObject m_GuildNameObjInDsp = null;
	public UILabel m_LabelGuildNameInDsp = null;
	public UILabel m_LabelGuildLevelInDsp = null;

	public UILabel m_LabelRankingT = null;
	public UILabel m_LabelRankingD = null;

	public UILabel m_LabelExpT = null;
	public UILabel m_LabelExpD = null;

	public UILabel m_GuildMasterT = null;
	public UILabel m_GuildMasterD = null;

	public UILabel m_LabelMemberNumT = null;
	public UILabel m_LabelMemberNumD = null;

	public UILabel m_LabelFundNumT = null;
	public UILabel m_LabelFundNumD = null;

	/// <summary>
	/// Create mode shows this message block. Every other mode shows the member message block below
	/// it instead.
	/// </summary>
	public GameObject m_GuildMsgObjInCreate = null;
	public UILabel m_LabelGuildMsg01InCreate = null;
	public UILabel m_LabelGuildMsg02InCreate = null;


	public GameObject m_GuildMsgObjInMember = null;
	public UILabel m_LabelGuildMsgInMember = null;

	/// <summary>
	/// The edit-message button. It is enabled only when the player's member type passes the
	/// CHANGE_GUILDINFO authority check in SetLeftGuild, and disabled in the request and
	/// other-guild modes.
	/// </summary>
	public UIButton m_BtnGuildMsg = null;

	public UILabel m_LabelCreateEmblemBtn = null;

	/// <summary>
	/// Action button captions. Start sets them, and Awake clears them first.
	/// </summary>
	public UILabel m_LabelCreateGuild = null;
	public UILabel m_LabelDeleteGuild = null;
	public UILabel m_LabelJoinGuild = null;
	public UILabel m_LabelAwayGuild = null;
	public UILabel m_LabelCancelJoinGuild = null;

	public UILabel m_LabelAllGuildInfo = null;
	public UILabel m_LabelMyGuildInfo = null;
	public UILabel m_LabelGuildSkillInfo = null;
	public UILabel m_LabelGuildBattle = null;

	/// <summary>
	/// Action button roots. Each SetLeftGuild case decides which are visible. Create mode shows
	/// only create, request mode only cancel-join, another guild's panel shows join only when the
	/// player has no guild, and the own-guild modes show either delete or leave.
	/// </summary>
	public GameObject m_CreateGuildObj = null;
	public GameObject m_DeleteGuildObj = null;
	public GameObject m_JoinGuildObj = null;
	public GameObject m_AwayGuildObj = null;
	public GameObject m_CancelJoinGuildObj = null;


	/// <summary>
	/// The emblem-create button appears only in create mode (and in RecvRefreshGuildEmblem when not
	/// joined). The emblem display appears in every mode.
	/// </summary>
	public GameObject m_EmblemCreateObj = null;
	public GameObject m_EmblemDspObj = null;



	/// <summary>
	/// Root objects for the right-side panels. ChangeMenuT keeps exactly one of the six active for
	/// each valid MenuT.
	/// </summary>
	public GameObject m_MainMenuObj = null;

	public GameObject m_AllGuildRankingObj = null;
	public GameObject m_PvpGuildRankingObj = null;
	public GameObject m_MyGuildInfoObj = null;
	public GameObject m_RequestJoinListObj = null;
	public GameObject m_EntrustGuildMasterListObj = null;
	/// <summary>
	/// Toggled by the LEVELUP authority check in the own-guild modes, and hidden in all other
	/// modes.
	/// </summary>
	public GameObject m_GuildLevelUpObj = null;

	/// <summary>
	/// Their spriteName comes from EnumDefine's two emblem name arrays, indexed by the guild's two
	/// emblem layer values. An index outside either array throws.
	/// </summary>
	public UISprite m_EmblemLayer_Back = null;
	public UISprite m_EmblemLayer_Front = null;


	/// <summary>
	/// Starts as None and is set by RecvGuildInfoBase or RecvGuildInfo. SetLeftGuild renders from
	/// it, and Update only refreshes when it equals MyGuildInMaster.
	/// </summary>
	private LeftGuildInfoT	  	m_LeftGuildInfoT = LeftGuildInfoT.None;
	/// <summary>
	/// Starts as None. It is set by ChangeMenuT and read by PushBackBtn to decide between leaving
	/// the screen and returning to the main menu.
	/// </summary>
	private MenuT				m_CurMenuT = MenuT.None;


	/// <summary>
	/// Source/instance pair passed by ref to UIHelper.LoadPrefabUIEx. Both stay null until
	/// GetGuildCreateEmblemUI finds the UI root.
	/// </summary>
	private GameObject			m_GuildCreateEmblemSrc = null;
	private GameObject 			m_GuildCreateEmblemUI = null;

	/// <summary>
	/// Same lazy pair for the guild skill screen, filled by GetGuildSkillUI.
	/// </summary>
	private GameObject			m_GuildSkillUISrc = null;
	private GameObject 			m_GuildSkillUI = null;

	/// <summary>
	/// Popups that Start hides. Later button handlers reopen them.
	/// </summary>
	public GameObject			m_GuildMsgPopupUI = null;
	public GameObject			m_GuildNamePopupUI = null;

	public GameObject			m_GuildFundPopupUI = null;


	/// <summary>
	/// Start shows these by content type, but in the own-guild modes SetLeftGuild overrides that
	/// with the MEMBER_EXTEND and GUILDFUND authority checks.
	/// </summary>
	public GameObject 			m_GuildExtendMemberObj = null;
	public GameObject 			m_GuildFundObj = null;
	public UILabel				m_LabelGuildExtendMember = null;
	public UILabel				m_LabelGuildFund = null;

	/// <summary>
	/// Shown only when GeneralDefine.m_GuildContentT is not 0. Nothing else in this class changes
	/// it.
	/// </summary>
	public GameObject 			m_MyInfoObj = null;


	/// <summary>
	/// The ranking entry last passed to RecvGuildInfo, and null before that. The two other-guild
	/// modes, the join flow and RecvJoinGuild all read its fields, so they require RecvGuildInfo to
	/// have run first.
	/// </summary>
	private GuildRankingUI.GuildRankUnit	m_OrtherGuildInfo = null;


	/// <summary>
	/// Clears every text label so nothing from the prefab shows before Start writes real content.
	/// </summary>
	void Awake()
	{	
		UIHelper.ResetUILabelContent( m_LabelGuildMenu );
		UIHelper.ResetUILabelContent( m_LabelGuildMenuS );

		UIHelper.ResetUILabelContent( m_LabelGuildNameInCreate );
		
		UIHelper.ResetUILabelContent( m_LabelGuildNameInDsp );
		UIHelper.ResetUILabelContent( m_LabelGuildLevelInDsp );

		UIHelper.ResetUILabelContent( m_LabelRankingT );
		UIHelper.ResetUILabelContent( m_LabelRankingD );

		UIHelper.ResetUILabelContent( m_LabelExpT );
		UIHelper.ResetUILabelContent( m_LabelExpD );

		UIHelper.ResetUILabelContent( m_LabelFundNumT );
		UIHelper.ResetUILabelContent( m_LabelFundNumD );

		UIHelper.ResetUILabelContent( m_GuildMasterT );
		UIHelper.ResetUILabelContent( m_GuildMasterD );

		UIHelper.ResetUILabelContent( m_LabelMemberNumT );
		UIHelper.ResetUILabelContent( m_LabelMemberNumD );

		UIHelper.ResetUILabelContent( m_LabelGuildMsg01InCreate );
		UIHelper.ResetUILabelContent( m_LabelGuildMsg02InCreate );

		UIHelper.ResetUILabelContent( m_LabelGuildMsgInMember );

		UIHelper.ResetUILabelContent( m_LabelCreateEmblemBtn );

		UIHelper.ResetUILabelContent( m_LabelCreateGuild );
		UIHelper.ResetUILabelContent( m_LabelDeleteGuild );
		UIHelper.ResetUILabelContent( m_LabelJoinGuild );
		UIHelper.ResetUILabelContent( m_LabelAwayGuild );
		UIHelper.ResetUILabelContent( m_LabelCancelJoinGuild );

		UIHelper.ResetUILabelContent( m_LabelAllGuildInfo );
		UIHelper.ResetUILabelContent( m_LabelMyGuildInfo );
		UIHelper.ResetUILabelContent( m_LabelGuildSkillInfo );
		UIHelper.ResetUILabelContent( m_LabelGuildBattle );
		UIHelper.ResetUILabelContent( m_LabelGuildExtendMember );

		UIHelper.ResetUILabelContent( m_LabelGuildFund );
	}

	void OnEnable()
	{
		// Runs on every enable, not just the first. The emblem and skill screens deactivate this
		// object, so the back-button target (this object and its PushBackBtn method) is handed to
		// UIHelper again whenever the screen comes back.
		UIHelper.SetObjForBackBtn( null , null , this.gameObject , "PushBackBtn" );	
	}

	/// <summary>
	/// Drops every reference held by this component, including the lazily loaded prefab pairs and
	/// the stored ranking entry.
	/// </summary>
	void OnDestroy()
	{	
		m_LabelGuildMenu = null;
		m_LabelGuildMenuS = null;

		m_GuildNameObjInCreate = null;
		m_InputGuildNameInCreate = null;
		m_LabelGuildNameInCreate = null;

		m_GuildNameObjInDsp = null;
		m_LabelGuildNameInDsp = null;
		m_LabelGuildLevelInDsp = null;

		m_LabelRankingT = null;
		m_LabelRankingD = null;

		m_LabelExpT = null;
		m_LabelExpD = null;

		m_LabelFundNumD = null;
		m_LabelFundNumT = null;

		m_GuildMasterT = null;
		m_GuildMasterD = null;

		m_LabelMemberNumT = null;
		m_LabelMemberNumD = null;

		m_GuildMsgObjInCreate = null;
		m_LabelGuildMsg01InCreate = null;
		m_LabelGuildMsg02InCreate = null;

		m_GuildMsgObjInMember = null;
		m_LabelGuildMsgInMember = null;

		m_BtnGuildMsg = null;

		m_LabelCreateEmblemBtn = null;

		m_LabelCreateGuild = null;
		m_LabelDeleteGuild = null;
		m_LabelJoinGuild = null;
		m_LabelAwayGuild = null;
		m_LabelCancelJoinGuild = null;

		m_LabelAllGuildInfo = null;
		m_LabelMyGuildInfo = null;
		m_LabelGuildSkillInfo = null;
		m_LabelGuildBattle = null;

		m_CreateGuildObj = null;
		m_DeleteGuildObj = null;
		m_JoinGuildObj = null;
		m_AwayGuildObj = null;
		m_CancelJoinGuildObj = null;

		m_EmblemCreateObj = null;
		m_EmblemDspObj = null;

		m_MainMenuObj = null;
		
		m_AllGuildRankingObj = null;
		m_PvpGuildRankingObj = null;
		m_MyGuildInfoObj = null;
		m_RequestJoinListObj = null;
		m_EntrustGuildMasterListObj = null;
		m_GuildLevelUpObj = null;
		
		m_EmblemLayer_Back = null;
		m_EmblemLayer_Front = null;

		m_GuildCreateEmblemSrc = null;
		m_GuildCreateEmblemUI = null;

		m_GuildSkillUISrc = null;
		m_GuildSkillUI = null;

		m_GuildMsgPopupUI = null;
		m_GuildNamePopupUI = null;

		m_GuildFundPopupUI = null;
		
		m_GuildExtendMemberObj = null;
		m_GuildFundObj = null;
		m_LabelGuildExtendMember = null;
		
		m_MyInfoObj = null;

		m_OrtherGuildInfo = null;

		m_LabelGuildFund = null;

	}


	/// <summary>
	/// Fills the fixed label texts and hides the popups. It then applies the content-type
	/// visibility and finally opens the main menu, which renders the left panel for the first time.
	/// </summary>
	void Start()
	{	
		UIHelper.SetContent( m_LabelGuildMenu , 572 , false );
		UIHelper.SetContent( m_LabelGuildMenuS , 572 , false );

		UIHelper.SetContent( m_LabelGuildNameInCreate , 572 , true );
		

		// Value labels start empty. SetLeftGuild fills them, or sets "-" in create mode.
		UIHelper.SetContent( m_LabelRankingT , 573 , false );
		UIHelper.SetContent( m_LabelRankingD , string.Empty );

		UIHelper.SetContent( m_LabelExpT , 574 , false );
		UIHelper.SetContent( m_LabelExpD , string.Empty );


		UIHelper.SetContent( m_LabelFundNumT , 5258 , false );
		UIHelper.SetContent( m_LabelFundNumD , string.Empty );

		UIHelper.SetContent( m_GuildMasterT , 647 , true );
		UIHelper.SetContent( m_GuildMasterD , string.Empty );

		UIHelper.SetContent( m_LabelMemberNumT , 574 , true );
		UIHelper.SetContent( m_LabelMemberNumD , string.Empty );

		UIHelper.SetContent( m_LabelGuildMsg01InCreate , 596 , false );

		// The GNGCG entry's Min, cast to int, is shown here as a format argument.
		// PushCreateGuildBtn compares the same value against the player's gold.
		GlobalRefData t_GlobalRefData = FileManager.findGlobalRefFromId("GNGCG");

		UIHelper.SetContentArgs( m_LabelGuildMsg02InCreate , 596 , true , new object[] { (int)t_GlobalRefData.Min } );

		UIHelper.SetContent( m_LabelCreateEmblemBtn , 591 , true );

		UIHelper.SetContent( m_LabelCreateGuild , 579 , false );
		UIHelper.SetContent( m_LabelDeleteGuild , 579 , true );
		UIHelper.SetContent( m_LabelJoinGuild , 576 , false );
		UIHelper.SetContent( m_LabelAwayGuild , 576 , true );
		UIHelper.SetContent( m_LabelCancelJoinGuild , 607 , false );

		UIHelper.SetContent( m_LabelAllGuildInfo , 577 , false );
		UIHelper.SetContent( m_LabelMyGuildInfo , 577 , true );

		// The skill-info caption gets the same id with a different flag depending on the content
		// type. PushGuildSkillInfoBtn also does nothing when the type is 0.
		if( GeneralDefine.m_GuildContentT == 0)
		{
			UIHelper.SetContent( m_LabelGuildSkillInfo , 578 , true );
		}
		else
		{
			UIHelper.SetContent( m_LabelGuildSkillInfo , 578 , false );
		}

		UIHelper.SetContent( m_LabelGuildBattle , 5281 , false );

		UIHelper.SetContent( m_LabelGuildExtendMember , 632 , true );
		UIHelper.SetContent( m_LabelGuildFund , 5258 , true );

		// Local-test path. It seeds GuildManager with sample values and renders them. The state is
		// Min, so the left panel shows the create form, and the sample name and numbers only
		// surface if the state is changed later.
		if( DebugForTestUI.IsLocalTest() == true )
		{
			GuildManager.Reset();

			GuildManager.SetGuildState( GuildManager.GuildState.Min );
			GuildManager.SetGuildMasterName( PlayerDataManager.GetNickName() );
			GuildManager.SetUsedSkillPoint( 2 );
			GuildManager.SetRemainSkillPoint( 2 );
			GuildManager.SetCurMemberNum( 10 );
			GuildManager.SetMaxMemberNum( 20 );
			GuildManager.SetGuildName( "SP Guild" );
			GuildManager.SetGuildRanking( 2341 );

			GuildManager.SetGuildExp( 23498324 );

			GuildManager.SetGuildExp( 23498324 );
	
			GuildManager.SetGuildTitleMsg( "Hello" );

			RecvGuildInfoBase();
		}

		// The three popups start hidden whatever the prefab's saved state. The fund, message and
		// name buttons activate them on demand.
		m_GuildMsgPopupUI.SetActive( false );
		m_GuildNamePopupUI.SetActive( false );
		m_GuildFundPopupUI.SetActive( false );


		// Content type 0 hides level, ranking, experience, fund, the extend/fund buttons and the
		// personal info block. Any other value shows them all.
		if( GeneralDefine.m_GuildContentT == 0 )
		{
			m_LabelGuildLevelInDsp.gameObject.SetActive( false );

			m_LabelRankingT.gameObject.SetActive( false );
			m_LabelRankingD.gameObject.SetActive( false );
			
			m_LabelExpT.gameObject.SetActive( false );
			m_LabelExpD.gameObject.SetActive( false );

			m_LabelFundNumT.gameObject.SetActive( false );
			m_LabelFundNumD.gameObject.SetActive( false );

			m_GuildExtendMemberObj.SetActive( false );
			m_GuildFundObj.SetActive( false );

			m_MyInfoObj.SetActive( false );
		}
		else
		{
			m_LabelGuildLevelInDsp.gameObject.SetActive( true );
			
			m_LabelRankingT.gameObject.SetActive( true );
			m_LabelRankingD.gameObject.SetActive( true );
			
			m_LabelExpT.gameObject.SetActive( true );
			m_LabelExpD.gameObject.SetActive( true );

			m_LabelFundNumT.gameObject.SetActive( true );
			m_LabelFundNumD.gameObject.SetActive( true );
			

			m_GuildExtendMemberObj.SetActive( true );
			m_GuildFundObj.SetActive( true );
			
			m_MyInfoObj.SetActive( true );
		}

		// Must run last. It activates the main menu and calls RecvGuildInfoBase, whose
		// SetLeftGuild can re-show the extend and fund buttons by authority even after the
		// content-type block hid them.
		ChangeMenuT( MenuT.Min );



	}	

	/// <summary>
	/// Renders the left panel for the current m_LeftGuildInfoT. The three own-guild cases run
	/// identical code, so which of them is chosen only changes the result through GetMemberT in the
	/// authority checks. The two other-guild cases differ only in which action button appears.
	/// </summary>
	void SetLeftGuild()
	{	
		// The name input is cleared on every render, so leaving and returning to create mode
		// always starts with an empty name.
		m_InputGuildNameInCreate.value = string.Empty;

		TextData t_TextData = null;

		switch( m_LeftGuildInfoT )
		{
		// Create mode. It shows the name input and creation message, puts "-" in every value
		// label, and shows both emblem objects. The emblem sprites use GuildManager's layers, so
		// an emblem picked before creation is already shown.
		case LeftGuildInfoT.Min:
			
			m_GuildNameObjInCreate.SetActive( true );
			m_GuildNameObjInDsp.SetActive( false );
			m_GuildMsgObjInCreate.SetActive( true );
			m_GuildMsgObjInMember.SetActive( false );

			m_GuildExtendMemberObj.SetActive( false );
			m_GuildFundObj.SetActive( false );

			m_GuildLevelUpObj.SetActive( false );

			UIHelper.SetContent( m_LabelRankingD , "-" );
			UIHelper.SetContent( m_LabelExpD , "-" );

			UIHelper.SetContent( m_LabelFundNumD , "-" );

			UIHelper.SetContent( m_GuildMasterD , "-" );
			UIHelper.SetContent( m_LabelMemberNumD , "-" );

			// Puts the create label's text back, since the input it sits beside was just emptied.
			UIHelper.SetContent( m_LabelGuildNameInCreate , 572 , true );

		
			m_EmblemCreateObj.SetActive( true );
			m_EmblemDspObj.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[GuildManager.GetGuildEmblemLayer1()];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[GuildManager.GetGuildEmblemLayer2()];

			
			m_CreateGuildObj.SetActive( true );
			m_DeleteGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( false );
			m_AwayGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( false );

			break;


		// Request mode. It shows the guild the player asked to join, using the GuildManager values
		// that RecvJoinGuild copied in. Message editing is off and only the cancel-join button is
		// visible.
		case LeftGuildInfoT.GuildRequest:

			m_GuildNameObjInCreate.SetActive( false );
			m_GuildNameObjInDsp.SetActive( true );
			m_GuildMsgObjInCreate.SetActive( false );
			m_GuildMsgObjInMember.SetActive( true );

			m_GuildExtendMemberObj.SetActive( false );
			m_GuildFundObj.SetActive( false );

			m_GuildLevelUpObj.SetActive( false );


			m_BtnGuildMsg.isEnabled = false;


			UIHelper.SetContent( m_LabelGuildNameInDsp , GuildManager.GetGuildName() );

			t_TextData = FileManager.findTextDataFromId( 595 );

			// GeneralDefine.m_SB is a shared StringBuilder. Its Length is reset to 0 before each
			// use and the result is copied out with ToString before the next reuse. For example,
			// the text named by id 595 followed by level 3 gives "<that text> 3".
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0} {1}" , new object[] { t_TextData.name , GuildManager.GetGuildLevel() } );
			UIHelper.SetContent( m_LabelGuildLevelInDsp , GeneralDefine.m_SB.ToString() );

			// The ranking is passed as an argument to text 573 rather than written as a bare
			// number.
			UIHelper.SetContentArgs( m_LabelRankingD , 573 , true , new object[] { GuildManager.GetGuildRanking() } );
			UIHelper.SetContent( m_LabelExpD , GuildManager.GetGuildExp().ToString() );

			// "#,##0" groups thousands and drops decimals. For example, 1234567 becomes
			// "1,234,567" under a culture that uses comma separators.
			UIHelper.SetContent( m_LabelFundNumD , GuildManager.GetGuildFundNum().ToString("#,##0") );

			m_GuildMasterD.text = GuildManager.GetGuildMasterName();

			GeneralDefine.m_SB.Length	= 0 ;
			// Member count as current/maximum, for example 10 and 20 give "10/20".
			GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { GuildManager.GetCurMemberNum() , GuildManager.GetMaxMemberNum() } );

			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );
			

			m_EmblemCreateObj.SetActive( false );
			m_EmblemDspObj.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[GuildManager.GetGuildEmblemLayer1()];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[GuildManager.GetGuildEmblemLayer2()];
			
			
			m_CreateGuildObj.SetActive( false );
			m_DeleteGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( false );
			m_AwayGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( true );

			break;

		// Own guild. Each feature is enabled when the authority table's MemberLevel for it is at
		// most the player's GetMemberT() value. For example, MemberLevel 2 with member type 3
		// enables it, while member type 1 does not.
		case LeftGuildInfoT.MyGuildInMaster:

			m_GuildNameObjInCreate.SetActive( false );
			m_GuildNameObjInDsp.SetActive( true );
			m_GuildMsgObjInCreate.SetActive( false );
			m_GuildMsgObjInMember.SetActive( true );

			GuildMemberAuthorityInfoData t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.CHANGE_GUILDINFO );
			if( t_GuildMemberAuthorityInfoData.MemberLevel <= GuildManager.GetMemberT() )
			{
				// Only players who may edit see the placeholder text 575 in place of an empty
				// message. Others see the message as stored, even if empty.
				if( GuildManager.GetGuildTitleMsg() == string.Empty )
				{
					UIHelper.SetContent( m_LabelGuildMsgInMember , 575 , false );
				}
				else
				{
					UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );
				}
				
				m_BtnGuildMsg.isEnabled = true;
			}
			else
			{
				UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );				
				m_BtnGuildMsg.isEnabled = false;
			}

			// The DEACTIVETE check picks exactly one of delete and leave. Players who pass it get
			// delete, and all others get leave.
			t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.DEACTIVETE );
			if( t_GuildMemberAuthorityInfoData.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_AwayGuildObj.SetActive( false );
				m_DeleteGuildObj.SetActive( true );
			}
			else
			{
				m_AwayGuildObj.SetActive( true );
				m_DeleteGuildObj.SetActive( false );
			}
			
			
			t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.MEMBER_EXTEND );
			if( t_GuildMemberAuthorityInfoData.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildExtendMemberObj.SetActive( true );
			}
			else
			{
				m_GuildExtendMemberObj.SetActive( false );
			}
			
			
			t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.GUILDFUND );
			if( t_GuildMemberAuthorityInfoData.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildFundObj.SetActive( true );
			}
			else
			{
				m_GuildFundObj.SetActive( false );
			}


			t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.LEVELUP );
			if( t_GuildMemberAuthorityInfoData.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildLevelUpObj.SetActive( true );
			}
			else
			{
				m_GuildLevelUpObj.SetActive( false );
			}
			
			
			UIHelper.SetContent( m_LabelGuildNameInDsp , GuildManager.GetGuildName() );

			t_TextData = FileManager.findTextDataFromId( 595 );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0} {1}" , new object[] { t_TextData.name , GuildManager.GetGuildLevel() } );
			UIHelper.SetContent( m_LabelGuildLevelInDsp , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContentArgs( m_LabelRankingD , 573 , true , new object[] { GuildManager.GetGuildRanking() } );
			UIHelper.SetContent( m_LabelExpD , GuildManager.GetGuildExp().ToString() );

			UIHelper.SetContent( m_LabelFundNumD , GuildManager.GetGuildFundNum().ToString("#,##0") );

			m_GuildMasterD.text = GuildManager.GetGuildMasterName();

			GeneralDefine.m_SB.Length	= 0 ;
			GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { GuildManager.GetCurMemberNum() , GuildManager.GetMaxMemberNum() } );

			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );
			
			m_EmblemCreateObj.SetActive( false );
			m_EmblemDspObj.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[GuildManager.GetGuildEmblemLayer1()];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[GuildManager.GetGuildEmblemLayer2()];

			
			// Create, join and cancel-join are hidden here. Delete and leave were already set by
			// the DEACTIVETE check above.
			m_CreateGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( false );

			break;

		// Same rendering as the master case. A sub master differs only if GetMemberT() passes or
		// fails different authority rows.
		case LeftGuildInfoT.MyGuildInSubMaster:

			m_GuildNameObjInCreate.SetActive( false );
			m_GuildNameObjInDsp.SetActive( true );
			m_GuildMsgObjInCreate.SetActive( false );
			m_GuildMsgObjInMember.SetActive( true );

			GuildMemberAuthorityInfoData t_GuildMemberAuthorityInfoData2 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.CHANGE_GUILDINFO );
			if( t_GuildMemberAuthorityInfoData2.MemberLevel <= GuildManager.GetMemberT() )
			{
				if( GuildManager.GetGuildTitleMsg() == string.Empty )
				{
					UIHelper.SetContent( m_LabelGuildMsgInMember , 575 , false );
				}
				else
				{
					UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );
				}
				m_BtnGuildMsg.isEnabled = true;
			}
			else
			{
				UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );
				m_BtnGuildMsg.isEnabled = false;
			}


			t_GuildMemberAuthorityInfoData2 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.DEACTIVETE );
			if( t_GuildMemberAuthorityInfoData2.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_AwayGuildObj.SetActive( false );
				m_DeleteGuildObj.SetActive( true );
			}
			else
			{
				m_AwayGuildObj.SetActive( true );
				m_DeleteGuildObj.SetActive( false );
			}
			
			t_GuildMemberAuthorityInfoData2 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.MEMBER_EXTEND );
			if( t_GuildMemberAuthorityInfoData2.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildExtendMemberObj.SetActive( true );
			}
			else
			{
				m_GuildExtendMemberObj.SetActive( false );
			}
			
			
			t_GuildMemberAuthorityInfoData2 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.GUILDFUND );
			if( t_GuildMemberAuthorityInfoData2.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildFundObj.SetActive( true );
			}
			else
			{
				m_GuildFundObj.SetActive( false );
			}

			t_GuildMemberAuthorityInfoData2 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.LEVELUP );
			if( t_GuildMemberAuthorityInfoData2.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildLevelUpObj.SetActive( true );
			}
			else
			{
				m_GuildLevelUpObj.SetActive( false );
			}			
			
			
			UIHelper.SetContent( m_LabelGuildNameInDsp , GuildManager.GetGuildName() );

			t_TextData = FileManager.findTextDataFromId( 595 );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0} {1}" , new object[] { t_TextData.name , GuildManager.GetGuildLevel() } );
			UIHelper.SetContent( m_LabelGuildLevelInDsp , GeneralDefine.m_SB.ToString() );


			UIHelper.SetContentArgs( m_LabelRankingD , 573 , true , new object[] { GuildManager.GetGuildRanking() } );
			UIHelper.SetContent( m_LabelExpD , GuildManager.GetGuildExp().ToString() );

			UIHelper.SetContent( m_LabelFundNumD , GuildManager.GetGuildFundNum().ToString("#,##0") );
			
			m_GuildMasterD.text = GuildManager.GetGuildMasterName();

			GeneralDefine.m_SB.Length	= 0 ;
			GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { GuildManager.GetCurMemberNum() , GuildManager.GetMaxMemberNum() } );

			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );
			
			m_EmblemCreateObj.SetActive( false );
			m_EmblemDspObj.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[GuildManager.GetGuildEmblemLayer1()];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[GuildManager.GetGuildEmblemLayer2()];

			
			m_CreateGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( false );

			break;


		// Same rendering again. For an ordinary member, the authority rows' MemberLevel values
		// decide which buttons appear.
		case LeftGuildInfoT.MyGuildInMember:

			m_GuildNameObjInCreate.SetActive( false );
			m_GuildNameObjInDsp.SetActive( true );
			m_GuildMsgObjInCreate.SetActive( false );
			m_GuildMsgObjInMember.SetActive( true );


			GuildMemberAuthorityInfoData t_GuildMemberAuthorityInfoData3 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.CHANGE_GUILDINFO );
			if( t_GuildMemberAuthorityInfoData3.MemberLevel <= GuildManager.GetMemberT() )
			{
				if( GuildManager.GetGuildTitleMsg() == string.Empty )
				{
					UIHelper.SetContent( m_LabelGuildMsgInMember , 575 , false );
				}
				else
				{
					UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );
				}
				m_BtnGuildMsg.isEnabled = true;
			}
			else
			{
				UIHelper.SetContent( m_LabelGuildMsgInMember , GuildManager.GetGuildTitleMsg() );
				m_BtnGuildMsg.isEnabled = false;
			}
			
			
			t_GuildMemberAuthorityInfoData3 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.DEACTIVETE );
			if( t_GuildMemberAuthorityInfoData3.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_AwayGuildObj.SetActive( false );
				m_DeleteGuildObj.SetActive( true );
			}
			else
			{
				m_AwayGuildObj.SetActive( true );
				m_DeleteGuildObj.SetActive( false );
			}
			
			t_GuildMemberAuthorityInfoData3 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.MEMBER_EXTEND );
			if( t_GuildMemberAuthorityInfoData3.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildExtendMemberObj.SetActive( true );
			}
			else
			{
				m_GuildExtendMemberObj.SetActive( false );
			}
			
			
			t_GuildMemberAuthorityInfoData3 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.GUILDFUND );
			if( t_GuildMemberAuthorityInfoData3.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildFundObj.SetActive( true );
			}
			else
			{
				m_GuildFundObj.SetActive( false );
			}

			t_GuildMemberAuthorityInfoData3 = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.LEVELUP );
			if( t_GuildMemberAuthorityInfoData3.MemberLevel <= GuildManager.GetMemberT() )
			{
				m_GuildLevelUpObj.SetActive( true );
			}
			else
			{
				m_GuildLevelUpObj.SetActive( false );
			}			
			
			
			UIHelper.SetContent( m_LabelGuildNameInDsp , GuildManager.GetGuildName() );

			t_TextData = FileManager.findTextDataFromId( 595 );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0} {1}" , new object[] { t_TextData.name , GuildManager.GetGuildLevel() } );
			UIHelper.SetContent( m_LabelGuildLevelInDsp , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContentArgs( m_LabelRankingD , 573 , true , new object[] { GuildManager.GetGuildRanking() } );
			UIHelper.SetContent( m_LabelExpD , GuildManager.GetGuildExp().ToString() );

			UIHelper.SetContent( m_LabelFundNumD , GuildManager.GetGuildFundNum().ToString("#,##0") );

			m_GuildMasterD.text = GuildManager.GetGuildMasterName();

			GeneralDefine.m_SB.Length	= 0 ;
			GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { GuildManager.GetCurMemberNum() , GuildManager.GetMaxMemberNum() } );

			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );
			
			m_EmblemCreateObj.SetActive( false );
			m_EmblemDspObj.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[GuildManager.GetGuildEmblemLayer1()];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[GuildManager.GetGuildEmblemLayer2()];

			
			m_CreateGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( false );

			break;

		// Another guild while the player is in one. Every value comes from m_OrtherGuildInfo, no
		// action button is shown, and message editing is off.
		case LeftGuildInfoT.OtherGuildHaveGuild:

			m_GuildNameObjInCreate.SetActive( false );
			m_GuildNameObjInDsp.SetActive( true );
			m_GuildMsgObjInCreate.SetActive( false );
			m_GuildMsgObjInMember.SetActive( true );

			m_GuildExtendMemberObj.SetActive( false );
			m_GuildFundObj.SetActive( false );

			m_GuildLevelUpObj.SetActive( false );

			m_BtnGuildMsg.isEnabled = false;

			UIHelper.SetContent( m_LabelGuildNameInDsp , m_OrtherGuildInfo.m_Name );

			t_TextData = FileManager.findTextDataFromId( 595 );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0} {1}" , new object[] { t_TextData.name , m_OrtherGuildInfo.m_Lv } );
			UIHelper.SetContent( m_LabelGuildLevelInDsp , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContentArgs( m_LabelRankingD , 573 , true , new object[] { m_OrtherGuildInfo.m_Ranking } );
			UIHelper.SetContent( m_LabelExpD , m_OrtherGuildInfo.m_Exp.ToString() );

			UIHelper.SetContent( m_LabelFundNumD , m_OrtherGuildInfo.m_TotalGuildFund.ToString("#,##0") );

			m_GuildMasterD.text = m_OrtherGuildInfo.m_MasterName;

			GeneralDefine.m_SB.Length	= 0 ;
			GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { m_OrtherGuildInfo.m_CurMemberNum , m_OrtherGuildInfo.m_MaxMemberNum } );

			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContent( m_LabelGuildMsgInMember , m_OrtherGuildInfo.m_TitleMsg );
			

			m_EmblemCreateObj.SetActive( false );
			m_EmblemDspObj.SetActive( true );
			// Emblem indices come from the ranking entry, not from GuildManager.
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[m_OrtherGuildInfo.m_EmblemLayer1];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[m_OrtherGuildInfo.m_EmblemLayer2];

			
			m_CreateGuildObj.SetActive( false );
			m_DeleteGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( false );
			m_AwayGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( false );

			break;


		// Another guild while the player has none or only a pending request. It renders like the
		// previous case but shows the join button.
		case LeftGuildInfoT.OtherGuildNotHaveGuild:

			m_GuildNameObjInCreate.SetActive( false );
			m_GuildNameObjInDsp.SetActive( true );
			m_GuildMsgObjInCreate.SetActive( false );
			m_GuildMsgObjInMember.SetActive( true );

			m_GuildExtendMemberObj.SetActive( false );
			m_GuildFundObj.SetActive( false );

			m_GuildLevelUpObj.SetActive( false );

			m_BtnGuildMsg.isEnabled = false;

			UIHelper.SetContent( m_LabelGuildNameInDsp , m_OrtherGuildInfo.m_Name );

			t_TextData = FileManager.findTextDataFromId( 595 );

			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat( "{0} {1}" , new object[] { t_TextData.name , m_OrtherGuildInfo.m_Lv } );
			UIHelper.SetContent( m_LabelGuildLevelInDsp , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContentArgs( m_LabelRankingD , 573 , true , new object[] { m_OrtherGuildInfo.m_Ranking } );
			UIHelper.SetContent( m_LabelExpD , m_OrtherGuildInfo.m_Exp.ToString() );

			UIHelper.SetContent( m_LabelFundNumD , m_OrtherGuildInfo.m_TotalGuildFund.ToString("#,##0") );

			m_GuildMasterD.text = m_OrtherGuildInfo.m_MasterName;

			GeneralDefine.m_SB.Length	= 0 ;
			GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { m_OrtherGuildInfo.m_CurMemberNum , m_OrtherGuildInfo.m_MaxMemberNum } );

			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );

			UIHelper.SetContent( m_LabelGuildMsgInMember , m_OrtherGuildInfo.m_TitleMsg );
			

			m_EmblemCreateObj.SetActive( false );
			m_EmblemDspObj.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[m_OrtherGuildInfo.m_EmblemLayer1];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[m_OrtherGuildInfo.m_EmblemLayer2];

			
			m_CreateGuildObj.SetActive( false );
			m_DeleteGuildObj.SetActive( false );
			m_JoinGuildObj.SetActive( true );
			m_AwayGuildObj.SetActive( false );
			m_CancelJoinGuildObj.SetActive( false );

			break;


		}


	}

	/// <summary>
	/// Maps GuildManager's own state to a left-panel mode and renders it. JOIN checks master first,
	/// then sub master, and otherwise uses member. A state not listed here keeps the previous mode
	/// but still re-renders.
	/// </summary>
	public void RecvGuildInfoBase()
	{	
		switch( GuildManager.GetGuildState() )
		{
		case GuildManager.GuildState.Min:
			m_LeftGuildInfoT = LeftGuildInfoT.Min;
			break;

		case GuildManager.GuildState.JOIN:
			if( GuildManager.IsGuildMaster() == true )
			{
				m_LeftGuildInfoT = LeftGuildInfoT.MyGuildInMaster;
			}
			else if( GuildManager.IsSubGuildMaster() == true )
			{
				m_LeftGuildInfoT = LeftGuildInfoT.MyGuildInSubMaster;
			}
			else
			{
				m_LeftGuildInfoT = LeftGuildInfoT.MyGuildInMember;
			}
			break;

		case GuildManager.GuildState.REQUEST:
			m_LeftGuildInfoT = LeftGuildInfoT.GuildRequest;
			break;
		}

		SetLeftGuild();
	}

	/// <summary>
	/// Stores the chosen ranking entry and picks a mode against the player's own state. Both Min
	/// and REQUEST give the join-capable view, so a player with a pending request can still see the
	/// join button for other guilds.
	/// </summary>
	public void RecvGuildInfo( GuildRankingUI.GuildRankUnit info )
	{
		m_OrtherGuildInfo = info;

		switch( GuildManager.GetGuildState() )
		{
		case GuildManager.GuildState.Min:
			m_LeftGuildInfoT = LeftGuildInfoT.OtherGuildNotHaveGuild;
			break;

		case GuildManager.GuildState.JOIN:

			// Own guild is recognised by name equality, not by ID. There is no sub-master branch
			// here, so a sub master gets MyGuildInMember, which renders the same way as the other
			// own-guild modes.
			if( GuildManager.GetGuildName() == info.m_Name )
			{
				if( GuildManager.IsGuildMaster() == true )
				{
					m_LeftGuildInfoT = LeftGuildInfoT.MyGuildInMaster;
				}
				else
				{
					m_LeftGuildInfoT = LeftGuildInfoT.MyGuildInMember;
				}
			}
			else
			{
				m_LeftGuildInfoT = LeftGuildInfoT.OtherGuildHaveGuild;
			}

			break;

		case GuildManager.GuildState.REQUEST:
			m_LeftGuildInfoT = LeftGuildInfoT.OtherGuildNotHaveGuild;
			break;
		}

		SetLeftGuild();
	}


	/// <summary>
	/// Records the menu and shows exactly one panel. The target panel is activated first and then
	/// receives its reset message before its request message, so each list is emptied before new
	/// data is asked for.
	/// </summary>
	public void ChangeMenuT( MenuT menuT )
	{
		m_CurMenuT = menuT;

		switch( m_CurMenuT )
		{
		// The main menu also re-renders the left panel from the player's own state. Any
		// other-guild view chosen from a ranking list is replaced on return.
		case MenuT.Min:

				m_MainMenuObj.SetActive( true );

				m_AllGuildRankingObj.SetActive( false );
				m_PvpGuildRankingObj.SetActive( false );
				m_MyGuildInfoObj.SetActive( false );
				m_RequestJoinListObj.SetActive( false );
				m_EntrustGuildMasterListObj.SetActive( false );

				RecvGuildInfoBase();

				break;

		// The all-guild and PvP panels receive the same two messages with GUILD_RANK. They differ
		// only in which object receives them.
		case MenuT.AllGuildInfo:

				m_MainMenuObj.SetActive( false );

				m_PvpGuildRankingObj.SetActive( false );
				m_MyGuildInfoObj.SetActive( false );
				m_RequestJoinListObj.SetActive( false );
				m_EntrustGuildMasterListObj.SetActive( false );

				m_AllGuildRankingObj.SetActive( true );
				m_AllGuildRankingObj.SendMessage( "ResetGuildRankList" );
				m_AllGuildRankingObj.SendMessage( "RequestGuildRankInfo" , EnumDefine.GuildRankT.GUILD_RANK );

				break;

		case MenuT.MyGuildInfo:

				m_MainMenuObj.SetActive( false );

				m_AllGuildRankingObj.SetActive( false );
				m_PvpGuildRankingObj.SetActive( false );
				m_RequestJoinListObj.SetActive( false );
				m_EntrustGuildMasterListObj.SetActive( false );

				m_MyGuildInfoObj.SetActive( true );
				m_MyGuildInfoObj.SendMessage( "ResetGuildMemberList" );
				m_MyGuildInfoObj.SendMessage( "RequestGuildMemberInfo" );

				break;

		case MenuT.RequestJoinListInfo:

				m_MainMenuObj.SetActive( false );

				m_AllGuildRankingObj.SetActive( false );
				m_PvpGuildRankingObj.SetActive( false );
				m_MyGuildInfoObj.SetActive( false );
				m_EntrustGuildMasterListObj.SetActive( false );

				m_RequestJoinListObj.SetActive( true );
				m_RequestJoinListObj.SendMessage( "ResetRequestJoinList" );
				m_RequestJoinListObj.SendMessage( "Request_RequestJoinListInfo" );

				break;


		case MenuT.EntrustGuildMasterInfo:

				m_MainMenuObj.SetActive( false );

				m_AllGuildRankingObj.SetActive( false );
				m_PvpGuildRankingObj.SetActive( false );
				m_MyGuildInfoObj.SetActive( false );
				m_RequestJoinListObj.SetActive( false );

				m_EntrustGuildMasterListObj.SetActive( true );
				m_EntrustGuildMasterListObj.SendMessage( "ResetEntrustGuildMasterList" );
				m_EntrustGuildMasterListObj.SendMessage( "RequestEntrustGuildMasterInfo" );
				
				break;

		case MenuT.PvPGuildRankInfo:
			
	            m_MainMenuObj.SetActive( false );
				
				m_AllGuildRankingObj.SetActive( false );
				m_MyGuildInfoObj.SetActive( false );
				m_RequestJoinListObj.SetActive( false );
				m_EntrustGuildMasterListObj.SetActive( false );

	            m_PvpGuildRankingObj.SetActive( true );
	            m_PvpGuildRankingObj.SendMessage( "ResetGuildRankList" );
	            m_PvpGuildRankingObj.SendMessage( "RequestGuildRankInfo" , EnumDefine.GuildRankT.GUILD_RANK );
				break;

		}
	
	}


	/// <summary>
	/// Looks up "UI Root/Camera" on every call and passes the stored pair to LoadPrefabUIEx. If the
	/// root is missing, the stored instance is returned as is, which may be null.
	/// </summary>
	private GameObject GetGuildSkillUI()
	{		
		GameObject uiRootObj = GameObject.Find("UI Root/Camera");
		if ( uiRootObj != null ) 
		{
			UIHelper.LoadPrefabUIEx ( uiRootObj.transform , ref m_GuildSkillUISrc , ref m_GuildSkillUI , "UIs/__Basic/__LobbySceneUI/__GuildUI/" , "PF_GuildSkillUpgradeUI" , "BasicUI.unity3d" , true );
		} 
		return m_GuildSkillUI;
	}


	/// <summary>
	/// Same lazy load for the emblem editor prefab. Both emblem buttons call it before using
	/// m_GuildCreateEmblemUI.
	/// </summary>
	private GameObject GetGuildCreateEmblemUI()
	{		
		GameObject uiRootObj = GameObject.Find("UI Root/Camera");
		if ( uiRootObj != null ) 
		{
			UIHelper.LoadPrefabUIEx ( uiRootObj.transform , ref m_GuildCreateEmblemSrc , ref m_GuildCreateEmblemUI , "UIs/__Basic/__LobbySceneUI/__GuildUI/" , "PF_GuildCreateMarkUI" , "BasicUI.unity3d" , true );
		} 
		return m_GuildCreateEmblemUI;
	}


	/// <summary>
	/// Re-shows the emblem sprites from GuildManager. The create button is hidden only in the JOIN
	/// state, matching the create/other split in SetLeftGuild.
	/// </summary>
	public void RecvRefreshGuildEmblem()
	{
		if( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN )
		{
			m_EmblemCreateObj.SetActive( false );
		}
		else
		{
			m_EmblemCreateObj.SetActive( true );
		}


		m_EmblemDspObj.SetActive( true );
		m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[GuildManager.GetGuildEmblemLayer1()];
		m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[GuildManager.GetGuildEmblemLayer2()];		
	}


	/// <summary>
	/// At the main menu, back tells "_LobbyScene" (if found) to show its main UI, removes this
	/// screen's back registration and hides it. From any sub-panel it returns to the main menu, and
	/// None does nothing.
	/// </summary>
	public void PushBackBtn()
	{
		switch( m_CurMenuT )
		{
		case MenuT.Min:
				GameObject t_MainMenuUI = GameObject.Find( "_LobbyScene" );
				if( t_MainMenuUI != null )
				{
					t_MainMenuUI.SendMessage( "ShowMainUI" );
				}

				UIHelper.BackRemove();
				this.gameObject.SetActive( false );
				break;


		case MenuT.AllGuildInfo:
		case MenuT.MyGuildInfo:
		case MenuT.RequestJoinListInfo:
		case MenuT.EntrustGuildMasterInfo:
		case MenuT.PvPGuildRankInfo:
				ChangeMenuT( MenuT.Min );
				break;

		}

	}
	
	/// <summary>
	/// Confirm callback for extending the member limit. The current level is found from the max
	/// member count and the next level's NeedGold is compared with the guild fund. For example, a
	/// fund of 50,000 against NeedGold 100,000 shows popup 636 and stops.
	/// </summary>
	void ExtendMemberBtnOK()
	{
		GuildMemberLevelInfoData t_CurGuildMemberLevelInfoData = FileManager.GetGuildMemberLevelInfoDataFromMemberCount( GuildManager.GetMaxMemberNum() );
		GuildMemberLevelInfoData t_NextGuildMemberLevelInfoData = FileManager.GetGuildMemberLevelInfoData( t_CurGuildMemberLevelInfoData.Lv + 1 );

		if( GuildManager.GetGuildFundNum() < t_NextGuildMemberLevelInfoData.NeedGold )
		{
			UIHelper.PopupUI_SmallOk( 636 );

			return;
		}

		// In local test the limit grows by 10 at once (20 becomes 30), which Update then shows for
		// a master. Otherwise only the request is sent.
		if( DebugForTestUI.IsLocalTest() == true )
		{
			GuildManager.SetMaxMemberNum( GuildManager.GetMaxMemberNum() + 10 );

			UIHelper.PopupUI_SmallOk( 635 , null , new object[] { GuildManager.GetMaxMemberNum() } );
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_ExtendGuildMember( GuildManager.GetGuildID() );
		}
	}

	/// <summary>
	/// Checks the MEMBER_EXTEND authority, then the JOIN state, then whether a next level exists,
	/// and only then opens the cost confirmation. The sound plays even when a check fails.
	/// </summary>
	public void PushExtendMemberBtn()
	{
		SndManager.PlaySnd( 33 );

		GuildMemberLevelInfoData t_GuildMemberLevelInfoData = FileManager.GetGuildMemberLevelInfoDataFromMemberCount( GuildManager.GetMaxMemberNum() );

		GuildMemberAuthorityInfoData t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.MEMBER_EXTEND );
		if( t_GuildMemberAuthorityInfoData.MemberLevel > GuildManager.GetMemberT() )
		{
			SDebug.Log( "Error" );
			return;
		}
				
		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN )
		{
			SDebug.Log( "Error" );
			return;
		}


		// For example, at level 3 with a table maximum of 3, 3 + 1 > 3, so the player gets popup
		// 633 and no confirmation.
		if( t_GuildMemberLevelInfoData.Lv + 1 > FileManager.GetMaxGuildMemberLevel() )
		{
			UIHelper.PopupUI_SmallOk( 633 );

			return;
		}

		GuildMemberLevelInfoData t_NextGuildMemberLevelInfoData = FileManager.GetGuildMemberLevelInfoData( t_GuildMemberLevelInfoData.Lv + 1 );

		// The confirmation shows the next level's cost, formatted with thousands grouping, and its
		// member count. ExtendMemberBtnOK runs only if it is accepted.
		UIHelper.PopupUI_SmallSell( 634 , ExtendMemberBtnOK , null , new object[] { t_NextGuildMemberLevelInfoData.NeedGold.ToString("#,##0") , t_NextGuildMemberLevelInfoData.MemberCnt } );
	}


	/// <summary>
	/// No state check here. Whether this button is reachable is decided by the GUILDFUND authority
	/// check in SetLeftGuild, and the popup initialises itself on Init.
	/// </summary>
	public void PushGuildFundBtn()
	{
		m_GuildFundPopupUI.SetActive( true );
		m_GuildFundPopupUI.SendMessage( "Init" );
	}
	
	/// <summary>
	/// Opens the emblem editor in create mode and hides this screen. If the prefab cannot be
	/// loaded, nothing changes and this screen stays visible.
	/// </summary>
	public void PushCreateEmblemBtn()
	{
		SndManager.PlaySnd( 33 );

		GetGuildCreateEmblemUI();
		if( m_GuildCreateEmblemUI != null )
		{
			m_GuildCreateEmblemUI.SetActive( true );
			m_GuildCreateEmblemUI.SendMessage( "SetPopupT" , GuildCreateEmblemUI.PopupT.INCREATE );
			m_GuildCreateEmblemUI.SendMessage( "SetListInfo" );
			
			this.gameObject.SetActive( false );
		}
	}
	
	
	/// <summary>
	/// Same as the create button but sends INCHANGE, so the editor works on the existing guild's
	/// emblem.
	/// </summary>
	public void PushChangeEmblemBtn()
	{
		SndManager.PlaySnd( 33 );

		GetGuildCreateEmblemUI();
		if( m_GuildCreateEmblemUI != null )
		{
			m_GuildCreateEmblemUI.SetActive( true );
			m_GuildCreateEmblemUI.SendMessage( "SetPopupT" , GuildCreateEmblemUI.PopupT.INCHANGE );
			m_GuildCreateEmblemUI.SendMessage( "SetListInfo" );
			
			this.gameObject.SetActive( false );
		}		
	}
	
	/// <summary>
	/// Repeats the CHANGE_GUILDINFO check that enabled the button, so the popup opens only for
	/// players who pass it.
	/// </summary>
	public void PushGuildMsgBtn()
	{
		GuildMemberAuthorityInfoData t_GuildMemberAuthorityInfoData = FileManager.GetGuildMemberAuthorityInfoData( EnumDefine.GuildAuthorityT.CHANGE_GUILDINFO );
		if( t_GuildMemberAuthorityInfoData.MemberLevel <= GuildManager.GetMemberT() )
		{
			m_GuildMsgPopupUI.SetActive( true );
		}
		else
		{
			SDebug.Log( "Error" );
			return;
		}
	}
	


	/// <summary>
	/// Re-renders from the player's own state, which after a creation is JOIN as master.
	/// </summary>
	public void RecvCreateGuild()
	{
		RecvGuildInfoBase();
	}
	

	/// <summary>
	/// Confirm callback for creating a guild. In local test it resets GuildManager and fills it as
	/// a new level-1 guild with this player as master, 1 member, the GMMN entry's Min as the member
	/// limit, one unused skill point and zero fund. Otherwise it sends the emblem layers and the
	/// typed name.
	/// </summary>
	void CreateGuildBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() == true )
		{
			GlobalRefData t_GlobalRefData = FileManager.findGlobalRefFromId("GMMN");

			GuildManager.Reset();

			GuildManager.SetGuildState( GuildManager.GuildState.JOIN );
			GuildManager.SetGuildMasterName( PlayerDataManager.GetNickName() );
			GuildManager.SetGuildName( m_InputGuildNameInCreate.value );
			GuildManager.SetGuildLevel( 1 );
			GuildManager.SetGuildExp( 0 );
			GuildManager.SetGuildRanking( 0 );

			GuildManager.SetGuildEmblemLayer1( GuildManager.GetGuildEmblemLayer1() );
			GuildManager.SetGuildEmblemLayer2( GuildManager.GetGuildEmblemLayer2() );

			GuildManager.SetCurMemberNum( 1 );
			GuildManager.SetMaxMemberNum( (int)t_GlobalRefData.Min );


			GuildManager.SetGuildTitleMsg( string.Empty );
			GuildManager.SetRemainSkillPoint( 1 );
			GuildManager.SetUsedSkillPoint( 0 );
			GuildManager.SetGuildFundNum( 0 );

			GuildManager.SetMemberT( EnumDefine.GuildMemberT.GUILDMASTER );

			UIHelper.PopupUI_SmallOk( 603 , null , new object[] { m_InputGuildNameInCreate.value } );
			RecvCreateGuild();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_CreateGuild( GuildManager.GetGuildEmblemLayer1() , GuildManager.GetGuildEmblemLayer2() , m_InputGuildNameInCreate.value );
		}
	}
	
	
	/// <summary>
	/// Validates in order: no current guild or request, a name of at least 2 characters, no
	/// disallowed word, and enough gold. Each failure shows its own popup and stops.
	/// </summary>
	public void PushCreateGuildBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GuildManager.GetGuildState() != GuildManager.GuildState.Min )
		{
			SDebug.Log( "Error" );
			return;
		}

		// For example, "A" (length 1) is rejected with popup 594. An empty name also gets the
		// create label's text restored.
		if( m_InputGuildNameInCreate.value.Length < 2 )
		{
			if ( m_InputGuildNameInCreate.value.Length <= 0 ) 
			{ 				
				UIHelper.SetContent( m_LabelGuildNameInCreate , 572 , true );
			}
			
			
			UIHelper.PopupUI_SmallOk( 594 );

			return;
		}

		// A non-empty result means the name was refused, and that string is shown inside popup
		// 418.
		string t_CheckStr = FileManager.NoRegistNick_Check( m_InputGuildNameInCreate.value );
		if ( t_CheckStr != string.Empty )
		{
			UIHelper.PopupUI_SmallOk( 418 , null , new object[] { t_CheckStr } );
			return;
		}

		GlobalRefData t_GlobalRefData = FileManager.findGlobalRefFromId("GNGCG");
		// Compares the player's gold with the same GNGCG value that Start printed in the creation
		// message.
		if( PlayerDataManager.GetGold() < (int)t_GlobalRefData.Min )
		{
			UIHelper.PopupUI_SmallOk( 602 );
			return;
		}

		UIHelper.PopupUI_SmallSell( 598 , CreateGuildBtnOK , null , new object[] { m_InputGuildNameInCreate.value } );
	}
	

	/// <summary>
	/// Applies a disband. The guild name is read before GuildManager.Reset so popup 604 can still
	/// name the guild, and the panel then drops back to the create form.
	/// </summary>
	public void RecvDeleteGuild()
	{
		m_InputGuildNameInCreate.value = string.Empty;

		string t_GuildName = GuildManager.GetGuildName();

		GuildManager.Reset();

		UIHelper.PopupUI_SmallOk( 604 , null , new object[] { t_GuildName } );

		RecvGuildInfoBase();
	}
	
	/// <summary>
	/// In local test the disband is applied at once. Otherwise the current guild ID is sent.
	/// </summary>
	void DeleteGuildBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() == true )
		{
			RecvDeleteGuild();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_DisbandGuild( GuildManager.GetGuildID() );
		}
	}
	
	
	/// <summary>
	/// Only a master in JOIN state may continue, and only when the GVG step is 0 or GVG_Play. Any
	/// other step shows popup 5342 instead of the confirmation.
	/// </summary>
	public void PushDeleteGuildBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN || GuildManager.IsGuildMaster() == false )
		{
			SDebug.Log( "Error" );
			return;
		}

		if ( ( PlayerDataManager.GetGVGStep() == 0 ) || ( PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_Play ) )
		{
			UIHelper.PopupUI_SmallSell( 599 , DeleteGuildBtnOK , null , new object[] { GuildManager.GetGuildName() } );
		}
		else
		{
			UIHelper.PopupUI_SmallOk( 5342 );
		}
	}
	

	/// <summary>
	/// Applies a join request by copying every field of the chosen ranking entry into GuildManager
	/// with state REQUEST and zero skill points. The panel then re-renders in request mode, so the
	/// cancel button appears.
	/// </summary>
	public void RecvJoinGuild()
	{
		UIHelper.PopupUI_SmallOk( 605 , null , new object[] { m_OrtherGuildInfo.m_Name } );
	
		GuildManager.SetGuildState( GuildManager.GuildState.REQUEST );
		
		GuildManager.SetGuildID( m_OrtherGuildInfo.m_ID );
		
		GuildManager.SetGuildMasterName( m_OrtherGuildInfo.m_MasterName );
		GuildManager.SetGuildName( m_OrtherGuildInfo.m_Name );
		GuildManager.SetGuildLevel( m_OrtherGuildInfo.m_Lv );
		GuildManager.SetGuildExp( m_OrtherGuildInfo.m_Exp );
		GuildManager.SetGuildRanking( m_OrtherGuildInfo.m_Ranking );
		
		GuildManager.SetGuildEmblemLayer1( m_OrtherGuildInfo.m_EmblemLayer1 );
		GuildManager.SetGuildEmblemLayer2( m_OrtherGuildInfo.m_EmblemLayer2 );
		
		GuildManager.SetCurMemberNum( m_OrtherGuildInfo.m_CurMemberNum );
		GuildManager.SetMaxMemberNum( m_OrtherGuildInfo.m_MaxMemberNum );
		GuildManager.SetGuildTitleMsg( m_OrtherGuildInfo.m_TitleMsg );
		GuildManager.SetRemainSkillPoint( 0 );
		GuildManager.SetUsedSkillPoint( 0 );
		GuildManager.SetGuildFundNum( m_OrtherGuildInfo.m_TotalGuildFund );

		RecvGuildInfoBase();
	}
	
	/// <summary>
	/// Sends the chosen guild's ID together with the "acctid" value from SPlayerPrefs. In local
	/// test it applies the request directly.
	/// </summary>
	void JoinGuildBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() == true )
		{
			RecvJoinGuild();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_JoinGuildMember( m_OrtherGuildInfo.m_ID , SPlayerPrefs.GetInt( "acctid" ) );
		}
	}
	
	
	/// <summary>
	/// Blocked only for JOIN, so a player with a pending request can confirm a new request to
	/// another guild.
	/// </summary>
	public void PushJoinGuildBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GuildManager.GetGuildState() == GuildManager.GuildState.JOIN )
		{
			SDebug.Log( "Error" );
			return;
		}
		
		UIHelper.PopupUI_SmallSell( 601 , JoinGuildBtnOK , null , new object[] { m_OrtherGuildInfo.m_Name } );
	}
	
	/// <summary>
	/// Same pattern as a disband: keep the name, reset GuildManager, show popup 609 and re-render
	/// the create form.
	/// </summary>
	void RecvCancelJoinGuild()
	{
		string t_GuildName = GuildManager.GetGuildName();

		GuildManager.Reset();

		UIHelper.PopupUI_SmallOk( 609 , null , new object[] { t_GuildName } );

		RecvGuildInfoBase();
	}
	
	void CancelJoinGuildBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() == true )
		{
			RecvCancelJoinGuild();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_CancelJoinGuild( GuildManager.GetGuildID() );
		}
	}
	
	
	/// <summary>
	/// Only valid while a request is pending. The confirmation names the requested guild from
	/// GuildManager.
	/// </summary>
	public void PushCancelJoinGuildBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GuildManager.GetGuildState() != GuildManager.GuildState.REQUEST )
		{
			SDebug.Log( "Error" );
			return;
		}
		
		UIHelper.PopupUI_SmallSell( 608 , CancelJoinGuildBtnOK , null , new object[] { GuildManager.GetGuildName() } );
	}
	
	/// <summary>
	/// Leaving resets GuildManager like a disband but shows popup 606.
	/// </summary>
	void RecvAwayGuild()
	{
		string t_GuildName = GuildManager.GetGuildName();


		GuildManager.Reset();

		UIHelper.PopupUI_SmallOk( 606 , null , new object[] { t_GuildName } );

		RecvGuildInfoBase();
	}
	
	void AwayGuildBtnOK()
	{
		if( DebugForTestUI.IsLocalTest() == true )
		{
			RecvAwayGuild();
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_LeaveGuild( GuildManager.GetGuildID() );
		}
	}
	
	
	/// <summary>
	/// Requires JOIN and the same GVG step rule as deleting. A blocked step shows popup 5341.
	/// </summary>
	public void PushAwayGuildBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN )
		{
			SDebug.Log( "Error" );
			return;
		}
		
		if ( ( PlayerDataManager.GetGVGStep() == 0 ) || ( PlayerDataManager.GetGVGStep() == EnumDefine.GVGStep.GVG_Play ) )
		{
			UIHelper.PopupUI_SmallSell( 600 , AwayGuildBtnOK , null , new object[] { GuildManager.GetGuildName() } );
		}
		else
		{
			UIHelper.PopupUI_SmallOk( 5341 );
		}
	}
	
	/// <summary>
	/// No state check, since the all-guild ranking is open to players with or without a guild.
	/// </summary>
	public void PushAllGuildInfoBtn()
	{
		SndManager.PlaySnd( 33 );

		ChangeMenuT( MenuT.AllGuildInfo );

	}
	
	/// <summary>
	/// Players not in JOIN state get popup 597 instead of the member list.
	/// </summary>
	public void PushMyGuildInfoBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN )
		{
			UIHelper.PopupUI_SmallOk( 597 );
			return;
		}
		
		ChangeMenuT( MenuT.MyGuildInfo );
	}


	/// <summary>
	/// Lazily loads the skill screen, tells it to build its list and hides this screen. If the
	/// prefab is unavailable, nothing happens.
	/// </summary>
	public void RecvGuildSkillInfo()
	{
		GetGuildSkillUI();
		if( m_GuildSkillUI != null )
		{
			m_GuildSkillUI.SetActive( true );
			m_GuildSkillUI.SendMessage( "SetListInfo" );
			this.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Does nothing but play the sound when the content type is 0. Local test, or a player with
	/// guild ID 0 or not in JOIN state, opens the screen without a request. Otherwise the guild's
	/// skill list is requested with IN_GUILDUI.
	/// </summary>
	public void PushGuildSkillInfoBtn()
	{
		SndManager.PlaySnd( 33 );

		if( GeneralDefine.m_GuildContentT == 0 )
		{
			return;
		}
		
		if( DebugForTestUI.IsLocalTest() == true )
		{
			RecvGuildSkillInfo();
		}
		else
		{
			if( ( GuildManager.GetGuildID() == 0 ) || ( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN ) )
			{
				RecvGuildSkillInfo();
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_GuildSkillList( GuildManager.GetGuildID() , EnumDefine.RequestGuildSkillListT.IN_GUILDUI );
			}
		}
	}

	/// <summary>
	/// Opens the PvP ranking panel with no state check.
	/// </summary>
	public void PushGuildBattleBtn()
	{
		SndManager.PlaySnd( 33 );

		ChangeMenuT( MenuT.PvPGuildRankInfo );
	}


	/// <summary>
	/// Passes a joined master, or a sub master in any state. It then copies the new message into
	/// the label and forwards RecvChangeGuildMsg to the message popup.
	/// </summary>
	public void RecvChangeGuildMsg()
	{
		if( ( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN || GuildManager.IsGuildMaster() == false ) && GuildManager.IsSubGuildMaster() == false )
		{
			SDebug.Log( "Error" );
			return;
		}		
		
		m_LabelGuildMsgInMember.text = GuildManager.GetGuildTitleMsg();
		m_GuildMsgPopupUI.SendMessage( "RecvChangeGuildMsg" );
	}

	/// <summary>
	/// Only a master in JOIN state passes. The name label is updated, the name popup receives
	/// PushCancelBtn, and popup 616 shows the new name.
	/// </summary>
	public void RecvChangeGuildName()
	{
		if( GuildManager.GetGuildState() != GuildManager.GuildState.JOIN || GuildManager.IsGuildMaster() == false )
		{
			SDebug.Log( "Error" );
			return;
		}

		m_LabelGuildNameInDsp.text = GuildManager.GetGuildName();
		m_GuildNamePopupUI.SendMessage( "PushCancelBtn" );
		UIHelper.PopupUI_SmallOk( 616 , null , new object[] { GuildManager.GetGuildName() } );
	}

	/// <summary>
	/// Only activates the name popup. Permission is checked when the result arrives in
	/// RecvChangeGuildName.
	/// </summary>
	public void ShowGuildNamePopUpUI()
	{
		m_GuildNamePopupUI.SetActive( true );
	}


	/// <summary>
	/// Runs the typed name through CommonHelper with the input's characterLimit and writes the
	/// result back into the field.
	/// </summary>
	public void onChangeInput_CreateGuildName()
	{
        m_InputGuildNameInCreate.value = CommonHelper.onChange_CheckName( m_InputGuildNameInCreate.value , m_InputGuildNameInCreate.characterLimit );
    }


	/// <summary>
	/// While the master view is shown, rebuilds "current/max" every frame and writes the label only
	/// when the text changed. For example, a local extend from 20 to 30 turns "10/20" into "10/30"
	/// without a full re-render.
	/// </summary>
	void Update()
	{
		if( m_LeftGuildInfoT != LeftGuildInfoT.MyGuildInMaster )
		{
			return;
		}

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( "{0}/{1}", new object[] { GuildManager.GetCurMemberNum() , GuildManager.GetMaxMemberNum() } );
		if ( GeneralDefine.m_SB.ToString() != m_LabelMemberNumD.text ) 
		{ 
			UIHelper.SetContent( m_LabelMemberNumD , GeneralDefine.m_SB.ToString() );
		}		
	}
}
