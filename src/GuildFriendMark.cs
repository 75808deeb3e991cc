/*
 * Shows a guild emblem next to a friend entry, or hides it when no guild name is given.
 */
using UnityEngine;

public class GuildFriendMark : MonoBehaviour
{
    public UISprite m_EmblemLayer_Back;
    public UISprite m_EmblemLayer_Front;

    private void Awake()
    {
        // Starts hidden, because an empty name turns both layers off.
        SetMark(string.Empty, 0, 0);
    }

    public void SetMark(string strGuildname, int iback, int ifront)
    {
        // A non-empty name shows both layers and uses iback and ifront as indexes into the two
        // sprite name arrays. For example, 0 and 0 pick the first sprite of each.
        if (strGuildname.Length == 0)
        {
            m_EmblemLayer_Back.gameObject.SetActive(false);
            m_EmblemLayer_Front.gameObject.SetActive(false);
        }
        else
        {
            m_EmblemLayer_Back.gameObject.SetActive(true);
            m_EmblemLayer_Front.gameObject.SetActive(true);

            m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[iback];
            m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[ifront];
        }
    }

    private void OnDestroy()
    {
        m_EmblemLayer_Back = null;
        m_EmblemLayer_Front = null;
    }
}
