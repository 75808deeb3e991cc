/*
 * Shows an item result that closes itself on a timer. OnEnable plays a sound and starts a
 * countdown from m_fTime. Update plays a success or failure sound once when one second remains and
 * deactivates the object at zero. SetItem sets the icon, the label text and the success flag that
 * picks the sound.
 */
using UnityEngine;

public class Popup_SkillLevelUpUI : MonoBehaviour
{
	public float m_fTime;
	private float m_fCount;
    public UISprite m_sprItem;
    public UILabel m_LabelEffText;
    public UILabel m_LabelIconTitleText;
    private bool bSound;
    private bool m_bSuccess = true;

    public void SetItem(_BaseItem item, bool success, bool IsLimitBreak = false)
    {
        m_bSuccess = success;

        // If no item reference is found, the sprite keeps its previous atlas and image.
        ItemRefData itemRef = FileManager.findItemRefFromId(item.GetRefID());
        if (itemRef != null)
        {
            // 대표 이미지 설정
            UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", itemRef.Atlas, "BasicUI.unity3d");

            m_sprItem.atlas = atlas;
            m_sprItem.spriteName = itemRef.Icon;
        }

        // Both labels share one text ID: 5533 normally and 5535 for a limit break.
        if (!IsLimitBreak)
        {
            UIHelper.SetLabelContent(m_LabelEffText, 5533, false);
            UIHelper.SetLabelContent(m_LabelIconTitleText, 5533, false);
        }
        else
        {
            UIHelper.SetLabelContent(m_LabelEffText, 5535, false);
            UIHelper.SetLabelContent(m_LabelIconTitleText, 5535, false);
        }
    }

	void Awake()
	{
        UIHelper.ResetUILabelContent(m_LabelEffText);
        UIHelper.ResetUILabelContent(m_LabelIconTitleText);
	}

    void OnEnable()
    {
        bSound = false;
        SndManager.PlaySnd(66);
        m_fCount = m_fTime;
    }
    
	// Use this for initialization
	void Start () {
    }
	
	void Update () {
		m_fCount -= Time.deltaTime;

        // bSound limits the second sound to one play per enable. With m_fTime at 3 it plays about
        // two seconds in; with m_fTime at 1 or less it plays on the first frame.
        if (m_fCount <= 1f && bSound == false)
        {
            bSound = true;
            if (m_bSuccess == true)
            {
                SndManager.PlaySnd(64);

            }
            else
            {
                SndManager.PlaySnd(162);
            }
        }

		// Disabling stops Update; the next OnEnable resets the count and the sound flag.
		if( m_fCount <= 0 ) {
			gameObject.SetActive( false );
		}
	}
}
