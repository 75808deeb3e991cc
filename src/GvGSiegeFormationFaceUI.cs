/*
 * Draws one face icon of a formation layout. SetIcon writes the defender's nickname and shows only
 * the face sprite whose index matches the defender's job. When the buff flag is set, every sprite
 * is tinted white and the buff marker is shown; otherwise the sprites are gray and the marker is
 * hidden. A null defender leaves the icon unchanged.
 */
using UnityEngine;

public class GvGSiegeFormationFaceUI : MonoBehaviour
{
    public UILabel m_NickName;
    public UISprite[] m_FaceSpr;

    public GameObject m_ActivateBuffObj;

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_NickName);
    }

    public void SetIcon(GvGSiegeManager.DefenderInfo defender, bool activatebuff)
    {
        if (defender == null)
            return;

        m_NickName.text = defender.m_NickNmae;

        for (int i = 0; i < m_FaceSpr.Length; ++i)
        {
            if (activatebuff == true)
                m_FaceSpr[i].color = Color.white;
            else
                m_FaceSpr[i].color = Color.gray;

            if (i == (int)defender.m_JobT)
                m_FaceSpr[i].gameObject.SetActive(true);
            else
                m_FaceSpr[i].gameObject.SetActive(false);
        }

        if (activatebuff == true)
            m_ActivateBuffObj.SetActive(true);
        else
            m_ActivateBuffObj.SetActive(false);
    }

    private void OnDestroy()
    {
        m_NickName = null;
        m_ActivateBuffObj = null;

        for (int i = 0; i < m_FaceSpr.Length; ++i)
        {
            m_FaceSpr[i] = null;
        }
        m_FaceSpr = null;
    }
}
