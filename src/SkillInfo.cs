/*
 * Shows a buff/debuff description popup while this UI element is held, and hides it when released.
 * Start finds the popup through whichever scene root object is present. OnPress starts or stops a
 * timer, and Update shows the description once the press has lasted m_fTime seconds. SetSkill
 * supplies the buff/debuff data passed to the popup.
 */
using UnityEngine;

public class SkillInfo : MonoBehaviour
{
    public Vector3 m_posUI, m_UIScale;
    private PopUpSkillDescUI m_Skillinfosc;
    /// <summary>
    /// m_fTime is the hold threshold in seconds. m_fTimer accumulates frame time while m_IsOnTimer
    /// is set.
    /// </summary>
    private float m_fTime = 0.1f, m_fTimer = 0f;
    private bool m_IsOnTimer = false;
    private BossInfoUI.BuffDebuff m_Buffdebuff;

    public void SetSkill(BossInfoUI.BuffDebuff buffdebuff)
    {
        m_Buffdebuff = buffdebuff;
    }

	/// <summary>
	/// Clears the hold state so that re-enabling the object does not resume a half-finished press.
	/// </summary>
	void OnDisable() {
	    m_IsOnTimer = false;
		m_fTimer = 0f;
	}

	/// <summary>
	/// Each block probes one scene root by name. If several are present, the last match assigns
	/// m_Skillinfosc, so the block order decides which popup is used.
	/// </summary>
	void Start ()
    {
        {
            GameObject GoLobby = GameObject.Find("_LobbyScene");
            if (GoLobby != null)
            {                                
                LobbyScene lobbyScene = GoLobby.GetComponent<LobbyScene>();
                m_Skillinfosc = lobbyScene.GetSkillInfo().GetComponent<PopUpSkillDescUI>();
            }
        }

        {
            GameObject GoInGame = GameObject.Find("_GameScene");
            if (GoInGame != null)
            {                
                GameScene InGameScene = GoInGame.GetComponent<GameScene>();
                m_Skillinfosc = InGameScene.GetSkillInfo().GetComponent<PopUpSkillDescUI>();
            }
        }

        {
            GameObject GoPvp = GameObject.Find("_PvPScene");
            if (GoPvp != null)
            {                
                PvPScene PvPScene = GoPvp.GetComponent<PvPScene>();
                m_Skillinfosc = PvPScene.GetSkillInfo().GetComponent<PopUpSkillDescUI>();
            }
        }

        {
            GameObject GoPvp = GameObject.Find("_InfinityTowerScene");
            if (GoPvp != null)
            {                                
                InfinityTowerScene InfinityTowerScene = GoPvp.GetComponent<InfinityTowerScene>();
                m_Skillinfosc = InfinityTowerScene.GetSkillInfo().GetComponent<PopUpSkillDescUI>();
            }
        }

        {
            GameObject GoPvp = GameObject.Find("_TownScene");
            if (GoPvp != null)
            {                                
                TownScene TownScene = GoPvp.GetComponent<TownScene>();
                m_Skillinfosc = TownScene.GetSkillInfo().GetComponent<PopUpSkillDescUI>();
            }
        }

	}



    /// <summary>
    /// A press only arms the timer. A release also resets it and hides the popup, passing the same
    /// data and position values as the show call.
    /// </summary>
    void OnPress(bool isPressed)
    {
        m_IsOnTimer = isPressed;

        if (isPressed == false)
        {
            m_fTimer = 0f;
            {
                m_Skillinfosc.ShowDesc(false, m_Buffdebuff, gameObject, m_posUI, m_UIScale);
            }
        }
    }

    void Update()
    {
        if (m_IsOnTimer)
        {
            m_fTimer += Time.deltaTime;
            // Once the hold passes the threshold, ShowDesc(true, …) is called on every frame until
            // release. For example, at 60 fps the timer reaches 0.1 after about six frames.
            if (m_fTime <= m_fTimer)
            {
                {
                    m_Skillinfosc.ShowDesc(true, m_Buffdebuff, gameObject, m_posUI, m_UIScale);
                }
            }
        }
    }
}
