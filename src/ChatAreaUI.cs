/*
 * Drives a virtual scroll panel over a list of ChatUnitUI entries. Start calls Reflesh, which
 * clears the list and raises a flag. The next Update consumes the flag and calls
 * RequestGroupUserInfo. That call initialises the draggable panel with the list count and passes
 * RefreshGridItem as the callback that fills each visible row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Packet;

public class ChatAreaUI : MonoBehaviour 
{
    public UIDraggablePanel2 m_DraggablePanel2;

    bool m_bReflesh = false;

    List<ChatUnitUI> m_ChatUnitList = new List<ChatUnitUI>();

    void OnDestoy()
    {

    }

    // Use this for initialization
    void Start()
    {
        Reflesh();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bReflesh)
        {
            m_bReflesh = false;

            RequestGroupUserInfo();
        }
    }

    void Reflesh()
    {
        m_ChatUnitList.Clear();

        if (DebugForTestUI.IsLocalTest())
        {
            for (int i = 0; i < 5; i++)
            {
            }
        }
        else
        {

        }
        // Deferring the panel setup to Update gives it one frame after Start.
        m_bReflesh = true;
    }

    public void RequestGroupUserInfo()
    {
        if (m_ChatUnitList.Count > 0)
        {
            // The scroll position is reset only when there are entries.
            SetDisplayInfo(true);
        }
        else
        {
            SetDisplayInfo(false);
        }
    }

    void SetDisplayInfo(bool resetPos)
    {
        List<ChatUnitUI> OutList = null;
        OutList = m_ChatUnitList;
        m_DraggablePanel2.Init(OutList.Count, resetPos, RefreshGridItem);
    }

    public void RefreshGridItem(UIListItem item, int index)
    {
        List<ChatUnitUI> tempList = null ;

        tempList = m_ChatUnitList;

        // Guards an empty list. Otherwise index is used directly and must be below Count.
        if (tempList.Count <= 0)
            return;

        item.Target.SetActive(true);
        // SendMessage invokes SetInfo on the row object's components, passing the entry.
        item.Target.SendMessage("SetInfo", tempList[index]);
    }
}
