/*
 * Shows one selectable front-layer sprite in the emblem picker's second grid. SetInfo stores an
 * index and shows its sprite, logging and ignoring indexes outside the array. PushSelf plays a
 * sound and sends the stored index to the picker's SelectLayer02.
 */
using UnityEngine;

public class GuildEmblemLayer02_Unit : MonoBehaviour
{
    GameObject m_CreateEmblemUIObj;

    /// <summary>
    /// Stays -1 until SetInfo receives a valid index. PushSelf sends whatever value it holds.
    /// </summary>
    int m_MarkIndex = -1;

    public UISprite m_SpriteMark;

    private void OnDestroy()
    {
        m_CreateEmblemUIObj = null;

        m_SpriteMark = null;
    }

    private void Start()
    {
    }

    public void SetCreateEmblemUI(GameObject obj)
    {
        m_CreateEmblemUIObj = obj;
    }

    public void SetInfo(int index)
    {
        if (index < 0 || index >= EnumDefine.m_EmblemLayer02_Name.Length)
        {
            SDebug.Log("Error Index : " + index);
            return;
        }

        m_MarkIndex = index;

        m_SpriteMark.spriteName = EnumDefine.m_EmblemLayer02_Name[index];
    }

    public void PushSelf()
    {
        // Does nothing until SetCreateEmblemUI has set the picker object.
        if (m_CreateEmblemUIObj != null)
        {
            SndManager.PlaySnd(26);
            m_CreateEmblemUIObj.SendMessage("SelectLayer02", m_MarkIndex);
        }
    }

    private void Update()
    {
    }
}
