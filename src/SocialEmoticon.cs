/*
 * Shows one emoticon out of a set of child objects and plays an activation animation on this
 * object, either looping or once.
 */
using UnityEngine;

public class SocialEmoticon : MonoBehaviour 
{
    public GameObject[] m_TypeObjs;

	// Use this for initialization
	void OnEnable () {
	    
	}

    void OnDisable()
    {

    }

    void OnDestroy()
    {
        for (int i = 0; i < m_TypeObjs.Length; i++)
            m_TypeObjs [i] = null;
        m_TypeObjs = null;
    }

    public void SetEmoticon(int emoticonId, bool bLoop = false)
    {
        // Ids start at 1, so id 3 selects m_TypeObjs[2]. Id 0, a negative id, or any id past the
        // array length returns at once and leaves the shown emoticon as it was.
        int btnTypeIdx = emoticonId - 1;

        if (btnTypeIdx < 0 || btnTypeIdx >= m_TypeObjs.Length)
        {
            return;
        }

        for (int i = 0; i < m_TypeObjs.Length; i++)
        {
            m_TypeObjs[i].SetActive(false);
        }

        m_TypeObjs[btnTypeIdx].SetActive(true);

        if(bLoop)
            this.gameObject.animation.Play("Ani_UI_EmoticonActive_Loop");
        else
            this.gameObject.animation.Play("Ani_UI_EmoticonActive");
    }
    
	// Update is called once per frame
	protected void Update () {
	    
	}
}
