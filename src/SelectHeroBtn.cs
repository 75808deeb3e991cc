/*
 * Handles one button on the hero selection screen. Each button carries the job it stands for, or
 * None for the back button. A press finds the tagged main camera once and skips repeats of the
 * last choice through a static counter shared by all buttons. A job press moves the camera to the
 * chosen hero and hides the description, lobby and back objects. It then puts the chosen hero into
 * its selected state and the other heroes into ready states. A None press returns the camera to
 * the idle shot with a hand-held shake.
 */
using UnityEngine;

public class SelectHeroBtn : MonoBehaviour
{
    private GameObject  m_CamObj;
    private SelectHeroCamera m_Cam;

    public EnumDefine.JobT m_HeroJobType;

    public GameObject   m_DescWRObj;
    public GameObject   m_DescACObj;
    public GameObject   m_DescWZObj;
    public GameObject   m_BackBtnObj;
    public GameObject   m_GoLobbyObj;


    public UILabel  m_LabelName;

    //=============================================================================================
    public static   int m_PrevSelCount;

    //================================================================================
    void Awake()
    {
        UIHelper.ResetUILabelContent( m_LabelName );

        // Because the field is static, every button's Awake resets the shared value. -99 matches
        // no selCount, so the first press after loading always goes through.
        m_PrevSelCount      = -99;

        // The label's string index follows the job enum, so a job with value 2 reads string 4002.
        int strIdx = 4000+(int)m_HeroJobType;
        UIHelper.SetContent( m_LabelName, strIdx );
    }

    void OnDestroy()
    {
        m_DescWRObj     = null;
        m_DescACObj     = null;
        m_DescWZObj     = null;

        m_BackBtnObj    = null;
        m_GoLobbyObj    = null;

        m_CamObj        = null;
        m_Cam           = null;
        m_LabelName     = null;
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Moves each hero other than ignoreJobT into its ready state only if it is not there already,
    /// so it is not restarted. Passing None, as the back button does, resets all three heroes.
    /// </summary>
    void ChangeHerosToReady( EnumDefine.JobT ignoreJobT )
    {
        _BaseHero   playHero    = null;

        if( ignoreJobT!=EnumDefine.JobT.Min )
        {
            playHero = PlayHelper.GetCharSelectScene().GetMyHero( EnumDefine.JobT.Min );

            if( playHero.GetCurState()!=46 )   //ready
                playHero.ChangeState( 46, null );
        }

        if( ignoreJobT!=EnumDefine.JobT.AC )
        {
            playHero = PlayHelper.GetCharSelectScene().GetMyHero( EnumDefine.JobT.AC );

            if( playHero.GetCurState()!=43 )
                playHero.ChangeState( 43, null );
        }

        if( ignoreJobT!=EnumDefine.JobT.WZ )
        {
            playHero = PlayHelper.GetCharSelectScene().GetMyHero( EnumDefine.JobT.WZ );

            if( playHero.GetCurState()!=43 )
                playHero.ChangeState( 43, null );
        }
    }

    //================================================================================
    public void OnPressBtn()
    {
        if( m_CamObj==null)
        {
            m_CamObj    = GameObject.FindWithTag("MainCamObj");
            m_Cam       = m_CamObj.GetComponent<SelectHeroCamera>();
        }

        //-----------------------------------------------
        int selCount = 0;

        // Each job maps to its own count. Any other job keeps 0 and is treated the same as WZ by
        // the repeat check.
        if( m_HeroJobType==EnumDefine.JobT.Min )
            selCount = 1;
        else if( m_HeroJobType==EnumDefine.JobT.AC )
            selCount = 2;
        else if( m_HeroJobType==EnumDefine.JobT.WZ )
            selCount = 0;
        else if( m_HeroJobType==EnumDefine.JobT.None )
            selCount = 3;

        // Pressing the same choice twice in a row does nothing. Because m_PrevSelCount is shared,
        // this holds even across different buttons with the same job.
        if( m_PrevSelCount==selCount )
            return;

        m_PrevSelCount = selCount;
        //-----------------------------------------------

        if( m_HeroJobType==EnumDefine.JobT.Min )   //Warrior
        {
            SndManager.PlaySnd( 35 );
			SndManager.PlayHeroSelectSnd( EnumDefine.JobT.Min );

            m_Cam.PlayCamAni( "Ani_CAM_SelectWarrior", 0.2f );
            m_Cam.StopShakeAni();

            m_DescWRObj.SetActive( false );
            m_DescACObj.SetActive( false );
            m_DescWZObj.SetActive( false );

            m_GoLobbyObj.SetActive( false );
            m_BackBtnObj.SetActive( false );

            _BaseHero playHr = PlayHelper.GetCharSelectScene().GetMyHero( m_HeroJobType );

            playHr.ChangeState( 47, null );

            // Passing the chosen job keeps the state just set on it from being overwritten.
            ChangeHerosToReady( m_HeroJobType );

            // This method hides the bottom buttons here, and its back branch does not show them
            // again.
            PlayHelper.GetCharSelectScene().m_BottmBtns.SetActive( false );
            PlayHelper.GetCharSelectScene().ResetHeroTransforms();
        }

        if( m_HeroJobType==EnumDefine.JobT.AC )   //Archer
        {
            SndManager.PlaySnd( 35 );
			SndManager.PlayHeroSelectSnd( EnumDefine.JobT.AC );

            m_Cam.PlayCamAni( "Ani_CAM_SelectArcher", 0.2f );
            m_Cam.StopShakeAni();

            m_DescWRObj.SetActive( false );
            m_DescACObj.SetActive( false );
            m_DescWZObj.SetActive( false );

            m_GoLobbyObj.SetActive( false );
            m_BackBtnObj.SetActive( false );

            _BaseHero playHr = PlayHelper.GetCharSelectScene().GetMyHero( m_HeroJobType );

            playHr.ChangeState( 44, null );

            ChangeHerosToReady( m_HeroJobType );

            PlayHelper.GetCharSelectScene().m_BottmBtns.SetActive( false );
            PlayHelper.GetCharSelectScene().ResetHeroTransforms();
        }

        if( m_HeroJobType==EnumDefine.JobT.WZ )   //Wizard
        {
            SndManager.PlaySnd( 35 );
			SndManager.PlayHeroSelectSnd( EnumDefine.JobT.WZ );

            m_Cam.PlayCamAni( "Ani_CAM_SelectWizard", 0.2f );
            m_Cam.StopShakeAni();

            m_DescWRObj.SetActive( false );
            m_DescACObj.SetActive( false );
            m_DescWZObj.SetActive( false );

            m_GoLobbyObj.SetActive( false );
            m_BackBtnObj.SetActive( false );

            _BaseHero playHr = PlayHelper.GetCharSelectScene().GetMyHero( m_HeroJobType );
            playHr.ChangeState( 44, null );

            ChangeHerosToReady( m_HeroJobType );

            PlayHelper.GetCharSelectScene().m_BottmBtns.SetActive( false );
            PlayHelper.GetCharSelectScene().ResetHeroTransforms();
        }

        if( m_HeroJobType==EnumDefine.JobT.None )   //Back
        {
            SndManager.PlaySnd( 24 );

            m_Cam.PlayCamAni( "Ani_CAM_HeroSelect_Idle", 0.2f );
            m_Cam.PlayShakeAni( "Ani_CAM_HandHeld_001" );

            // Unlike the job branches, this leaves the description, lobby and back objects as they
            // are and reverts every hero, not only those not chosen.
            ChangeHerosToReady( EnumDefine.JobT.None );           
        }
    }

}//public class SelectHeroBtn : MonoBehaviour
