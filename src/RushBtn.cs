/*
 * Drives the rush button for the player's own hero. Each frame it caches the hero and its
 * controller from ObjectManager.m_MyHero if needed, then turns the remaining rush cool time into
 * the sprite's fill. A press repeats the IsPossibleTrigger checks, showing a bottom notice for the
 * cool time and rush checks, before calling OnUseRush.
 */
using UnityEngine;

public class RushBtn : MonoBehaviour
{
    public UISprite m_Sprite;                    // for Hero Rush Btn Control
    public GameObject m_EffCoolTimeEnd;
    
    private _BaseHero   m_Hero;
    private _HeroCtrl   m_HeroCtrl;

    private bool m_bUseRush;

    public bool IsPossibleTrigger()
    {
        // Looked up lazily here, so this works even before the first Update has cached the hero.
        if( (m_Hero==null) || (m_HeroCtrl==null) )
        {
            m_Hero      = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
            m_HeroCtrl  = (_HeroCtrl)m_Hero.GetCtrl();
        }

        if( m_HeroCtrl.IsAwake()==false )
            return false;

        if( m_HeroCtrl.GetCurRushCoolTime() > 0 )
            return false;

        if( m_Hero.IsPossibleRush()==false )
            return false;

        return true;
    }

    void OnDestroy()
    {
		m_Hero      = null;
		m_HeroCtrl  = null;
		m_Sprite    = null;
		m_EffCoolTimeEnd = null;
	}

	// Use this for initialization
	void Start()
    {
        // The effect stays hidden until OnReadyRushBtn switches it on.
        m_EffCoolTimeEnd.SetActive(false);
        
        m_Sprite.fillAmount = 1.0f;
        
        m_bUseRush  = false;
	}
	
	// Update is called once per frame
	void Update()
    {
        if ((m_Hero == null) || (m_HeroCtrl == null))
        {
            m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
            m_HeroCtrl = (_HeroCtrl)m_Hero.GetCtrl();
        }

		UpdateCoolTime( Time.deltaTime );
	}

    public void OnReadyRushBtn()
    {
        m_EffCoolTimeEnd.SetActive(true);
        m_EffCoolTimeEnd.SendMessage("Play");
        SndManager.PlaySnd(117);
    }
    
	void UpdateCoolTime( float delta )
    {
        float curCoolTime = m_HeroCtrl.GetCurRushCoolTime();
        // The fill grows as the cool time runs down. With 3 of 10 seconds left, the ratio is 0.3
        // and the fill is 0.7. At zero the button is full.
        float percentage  = curCoolTime/m_HeroCtrl.GetMaxRushCoolTime();
        
        m_Sprite.fillAmount = 1.0f-percentage;
    }
    
    public void OnPressBtn()
    {
        if( UIManager.m_bBtnBlock == true )
            return;
        
        // Unlike IsPossibleTrigger, this does not look the hero up, so presses before the first
        // Update are ignored.
        if ((m_Hero == null) || (m_HeroCtrl == null))
            return;

        if( m_HeroCtrl.IsAwake()==false )
            return;

        if( m_HeroCtrl.GetCurRushCoolTime() > 0 )
        {
            UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 302 );
            return;
        }

        if( m_Hero.IsPossibleRush()==false )
        {
            UIHelper.GameStateNotice( GameStateNoticeUI.NoticeT.BOTTOM, 439 );

            return;
        }

        m_HeroCtrl.OnUseRush();
    }

}//public class RushBtn : MonoBehaviour
