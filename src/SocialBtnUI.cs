/*
 * Keeps a "new" mark in step with pending social requests by checking every frame. The mark starts
 * hidden in Awake. Each Update shows it when the game-ready accept list or the group chat invite
 * list has entries, and hides it when both are empty.
 */
using UnityEngine;

public class SocialBtnUI : MonoBehaviour
{
    public GameObject m_NewMarkObj;

    // Use this for initialization
    void Awake()
    {
        if(m_NewMarkObj != null)
        {
            m_NewMarkObj.SetActive(false);
        }
    }

    void OnDestroy()
    {
        m_NewMarkObj = null;
    }

	// Use this for initialization
	void Start () {
	
	}

    private void NewMarkUpDate()
    {
        //ゲストフレにくるんでいる人がいるか
        {
            var arryGameAccept = PlayerDataManager.GetGameReadyAcceptInfoList();
            // The accept list is checked first, and a non-empty one shows the mark and skips the
            // invite check. A null accept list counts as empty.
            if(arryGameAccept != null && arryGameAccept.Count > 0)
            {
                m_NewMarkObj.SetActive(true);
                return;
            }
        }

        //ゲストフレどっからも申請されていない状態
        //パーティ招待来ているか
        {
            var arryInvit = PlayerDataManager.GetGroupChatInviteList();
            if(arryInvit.Count != 0)
            {
                m_NewMarkObj.SetActive(true);
                return;
            }
        }

        m_NewMarkObj.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        NewMarkUpDate();
	}
}
