/*
 * Shows status slots for the other players in the current game, plus a ruby counter. SetInfo and
 * SetInfo_Pvp fill m_PartyUnitObj slots in order from PlayerDataManager, skip the local player and
 * hide any slots left over. The other methods act only on active slots and reach each slot's
 * PartyStatus_UnitUI through SendMessage or GetComponent. Update shows the ruby count only while
 * some active slot shows a rebirth button.
 */
using UnityEngine;

public class PartyStatusUI : MonoBehaviour
{
    public GameObject m_CurRubyObj;
    public UILabel m_LabelCurRuby;
    public GameObject[] m_PartyUnitObj;
    public GameObject[] m_ShopBuffObjs;

    /// <summary>
    /// Holds the last ruby count written to the label, and Update rewrites the text only when the
    /// count changes. It starts at -1 so that a count of zero is still written the first time.
    /// </summary>
    private int m_PrevRuby = -1;

    /// <summary>
    /// All slots, the ruby display and the buff objects start hidden; SetInfo decides which slots
    /// appear.
    /// </summary>
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelCurRuby);

        m_CurRubyObj.SetActive(false);

        for (int i = 0; i < m_PartyUnitObj.Length; i++)
        {
            m_PartyUnitObj[i].SetActive(false);
        }

        ShowShopBuffObjs(false);
    }

    void OnDestroy()
    {
        m_CurRubyObj = null;
        m_LabelCurRuby = null;

        for (int i = 0; i < m_PartyUnitObj.Length; i++)
        {
            m_PartyUnitObj[i] = null;
        }
        m_PartyUnitObj = null;

        for (int i = 0; i < m_ShopBuffObjs.Length; i++)
        {
            m_ShopBuffObjs[i] = null;
        }
        m_ShopBuffObjs = null;
    }

    void ShowShopBuffObjs(bool flag)
    {
        for (int i = 0; i < m_ShopBuffObjs.Length; i++)
        {
            m_ShopBuffObjs[i].SetActive(flag);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Clears focus on every shown slot, then tells the local hero controller to drop its selected
    /// party hero.
    /// </summary>
    public void ResetFocus()
    {
        for (int i = 0; i < m_PartyUnitObj.Length; i++)
        {
            if (m_PartyUnitObj[i].activeSelf == false)
                continue;

            m_PartyUnitObj[i].SendMessage("SetFocus", false);
        }

        CtrlManager.m_MyHeroCtrl.SendMessage("ClearSelectPartyHero");
    }

    /// <summary>
    /// Shows the shop buff objects, then refreshes each active slot that has a PartyStatus_UnitUI.
    /// </summary>
    public void RefreshPartyBuffIcons()
    {
        ShowShopBuffObjs(true);

        for (int i = 0; i < m_PartyUnitObj.Length; i++)
        {
            PartyStatus_UnitUI script = m_PartyUnitObj[i].GetComponent<PartyStatus_UnitUI>();
            if (script == null)
                continue;

            if (m_PartyUnitObj[i].activeSelf == false)
                continue;

            script.RefreshMiniShopBuff();
        }
    }
    
    /// <summary>
    /// PARTY rooms tell other players apart by account ID. SINGLE rooms use job type, so any entry
    /// sharing the active job is skipped. Slots fill in order: with three players and the local one
    /// second, players 0 and 2 take slots 0 and 1 and the rest are hidden. Other room types fill
    /// nothing and hide every slot. There must be no more other players than slots.
    /// </summary>
    public void SetInfo()
    {
        int index = 0;

        if (PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.PARTY)
        {
            int playerNum = PlayerDataManager.GetGamePlayerNum();
            for (int i = 0; i < playerNum; i++)
            {
                PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfo(i);
                if (info.m_AccountId == PlayerDataManager.GetAccountID())
                    continue;

                m_PartyUnitObj[index].SetActive(true);
                m_PartyUnitObj[index].SendMessage("SetInfo", info);
                ++index;
            }
        }
        else if (PlayerDataManager.GetGameRoomT() == EnumDefine.GameRoomT.SINGLE)
        {
            int playerNum = PlayerDataManager.GetGamePlayerNum();
            for (int i = 0; i < playerNum; i++)
            {
                PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfo(i);
                if (info.m_JobT == PlayerDataManager.GetActiveJobT())
                    continue;

                m_PartyUnitObj[index].SetActive(true);
                m_PartyUnitObj[index].SendMessage("SetInfo", info);
                ++index;
            }
        }


        for (int i = index; i < m_PartyUnitObj.Length; i++)
        {
            m_PartyUnitObj[i].SetActive(false);
        }
    }

    /// <summary>
    /// First finds the local player's team ID, which stays 0 if the player is not found. It then
    /// shows only teammates when bMyTeam is true and only opponents when it is false.
    /// </summary>
    public void SetInfo_Pvp(bool bMyTeam)
    {
        int iIndex = 0;
        int iPlayerTeam = 0;

        int iPlayerNum = PlayerDataManager.GetGamePlayerNum();
        for (int i = 0; i < iPlayerNum; i++)
        {
            PlayerDataManager.GamePlayerInfo playerFrist = PlayerDataManager.GetGamePlayerInfo(i);
            if (playerFrist.m_AccountId == PlayerDataManager.GetAccountID())
            {
                iPlayerTeam = playerFrist.m_TeamId;
                break;
            }
        }

        
        for (int i = 0; i < iPlayerNum; i++)
        {
            PlayerDataManager.GamePlayerInfo playerSecond = PlayerDataManager.GetGamePlayerInfo(i);
            if (playerSecond.m_AccountId == PlayerDataManager.GetAccountID())
                continue;

            if (bMyTeam && playerSecond.m_TeamId != iPlayerTeam)
            {
                continue;
            }

            if (bMyTeam == false && playerSecond.m_TeamId == iPlayerTeam)
            {
                continue;
            }

            m_PartyUnitObj[iIndex].SetActive(true);
            m_PartyUnitObj[iIndex].SendMessage("SetInfo", playerSecond);
            
            // Only opponents pass this check, so only the enemy list gets red names.
            if (playerSecond.m_TeamId != iPlayerTeam)
            {
                m_PartyUnitObj[iIndex].SendMessage("SetRedName");
            }

            iIndex++;
        }


        for (int i = iIndex; i < m_PartyUnitObj.Length; i++)
        {
            m_PartyUnitObj[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides every active slot whose own or parent account matches the leaving account, so entries
    /// tied to that player disappear with it.
    /// </summary>
    public void ExitPartyMemberInPlay(int accountId)
	{
        for (int i = 0; i < m_PartyUnitObj.Length; i++)
        {
            if (m_PartyUnitObj[i].activeSelf == false)
                continue;

            PartyStatus_UnitUI script = m_PartyUnitObj[i].GetComponent<PartyStatus_UnitUI>();
            if ((script != null) && ((script.GetAccountId() == accountId) || (script.GetParentAccountId() == accountId)))
                m_PartyUnitObj[i].SetActive(false);
        }
    }

    bool CheckShowRuby()
    {
        for (int i = 0; i < m_PartyUnitObj.Length; i++)
        {
            if (m_PartyUnitObj[i].activeSelf == false)
                continue;

            PartyStatus_UnitUI script = m_PartyUnitObj[i].GetComponent<PartyStatus_UnitUI>();
            if ((script != null) && (script.IsShowRebirthBtn()))
                return true;
        }

        return false;
    }

	/// <summary>
	/// The ruby object is toggled only when its state differs. The shared GeneralDefine.m_SB is
	/// emptied by setting Length to 0 before reuse. "{0:n0}" adds group separators in the current
	/// culture, e.g. 12345 becomes "12,345" in an English culture.
	/// </summary>
	void Update()
    {
        if (CheckShowRuby())
        {
            if (m_CurRubyObj.activeSelf == false)
                m_CurRubyObj.SetActive(true);

            int curRuby = PlayerDataManager.GetRuby();
            if (m_PrevRuby != curRuby)
            {
                m_PrevRuby = curRuby;
                GeneralDefine.m_SB.Length = 0;
                GeneralDefine.m_SB.AppendFormat("{0:n0}", curRuby);
                m_LabelCurRuby.text = GeneralDefine.m_SB.ToString();
            }
        }
        else
        {
            if (m_CurRubyObj.activeSelf)
                m_CurRubyObj.SetActive(false);
        }
    }
}
