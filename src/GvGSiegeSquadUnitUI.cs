/*
 * Draws one siege squad card: its name, current formation, optional additional buff and six
 * defender slots. Setinfo loads the defender prefabs into GuidePos, records the guild side, squad
 * index and parent screen, then calls RefreshSquad to read that squad's data from GvGSiegeManager.
 * Press and Release handlers show and hide a shared description popup. The two Push handlers hide
 * the parent screen and open its formation or buff-list sub-screen, and they support either a
 * GvGSiegeReadyUI or a GvGSiegePlayUI as the parent.
 */
using UnityEngine;

public class GvGSiegeSquadUnitUI : MonoBehaviour
{
    /// <summary>
    /// Holds six guide positions, one for each slot in m_SiegeDefenceUnit; more than six would
    /// overflow that array in Setinfo.
    /// </summary>
    public GameObject[] GuidePos = new GameObject[6];
    public UILabel m_LabelSquadName;
    public UILabel m_LabelCurFormName;
    public UILabel m_LabelFormationChangeBtn;
    public UILabel m_LabweldaRenderNameDesc;
    public UILabel m_LabelIsBattle;
    public UILabel m_LabelOwnedMedalDesc;
	public UILabel m_LabelBuyAdditionalBuffBtn;
    public UISprite m_SprAdditionalBuffIcon;
    public UILabel m_LabelAdditionalBuffIcon;
	public UIButton m_BtnForm;
	public UIButton m_BtnBuff;

    public GameObject m_PopupDescSkill;

    private GameObject m_SiegeDefenceUnitSrc;
    private GameObject[] m_SiegeDefenceUnit = new GameObject[6];

    /// <summary>
    /// Kept from the last successful lookup in RefreshSquad, and null until the first one succeeds.
    /// </summary>
    private GvGSiegeManager.SquadInfo m_Info;
    private bool m_IsMyGuild = true;
    private GameObject m_Parent;
    private int m_SquadNum;

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelSquadName);
        UIHelper.ResetUILabelContent(m_LabelCurFormName);
        UIHelper.ResetUILabelContent(m_LabelFormationChangeBtn);
        UIHelper.ResetUILabelContent(m_LabweldaRenderNameDesc);
        UIHelper.ResetUILabelContent(m_LabelIsBattle);
        UIHelper.ResetUILabelContent(m_LabelOwnedMedalDesc);
        UIHelper.ResetUILabelContent(m_LabelBuyAdditionalBuffBtn);
        UIHelper.ResetUILabelContent(m_LabelAdditionalBuffIcon);
    }

    /// <summary>
    /// Colour parameters equal to Color.black or to the default all-zero Color mean "keep the
    /// label's current gradient". Any other value overrides the top or bottom gradient of the squad
    /// name label.
    /// </summary>
    public void Setinfo(GameObject parentUI, int squadNum, bool myguild = true, Color gradientTop = new Color(), Color gradientBottom = new Color())
    {
        // Init Defender Unit
        for (int i = 0; i < GuidePos.Length; i++)
        {
            // Called on every Setinfo, including each refresh from GvGSiegeReadyUI.OnEnable. The
            // existing slot object is passed by ref, so the helper receives the current instance
            // each time.
            UIHelper.LoadPrefabUIEx(GuidePos[i].transform,
                ref m_SiegeDefenceUnitSrc, 
                ref m_SiegeDefenceUnit[i],
                "UIs/__Basic/__LobbySceneUI/__GuildUI/GvG_Siege/",
                "PF_GvG_Siege_Defender_UnitUI",
                "BasicUI.unity3d",
                true);
        }

        if (gradientTop != Color.black && gradientTop != new Color())
        {
            m_LabelSquadName.gradientTop = gradientTop;
        }

        if (gradientBottom != Color.black && gradientBottom != new Color())
        {
            m_LabelSquadName.gradientBottom = gradientBottom;
        }

        m_SquadNum = squadNum;
        m_IsMyGuild = myguild;
        // These three fields must be set before RefreshSquad below, which reads all of them.
        m_Parent = parentUI;

        m_PopupDescSkill.SetActive(false);
		RefreshSquad();
    }

	void Start ()
    {
        // Relies on Setinfo having stored m_SquadNum before Start runs. The index is shown
        // one-based, so squad 0 appears as 1.
        TextData txtData = FileManager.findTextDataFromId(5562);
        GeneralDefine.m_SB.Length = 0;
        GeneralDefine.m_SB.AppendFormat(txtData.desc, m_SquadNum + 1);
        m_LabelSquadName.text = GeneralDefine.m_SB.ToString(); 
        UIHelper.SetLabelContent(m_LabelFormationChangeBtn, 5559, true);
        UIHelper.SetLabelContent(m_LabweldaRenderNameDesc, 5564, true);
        UIHelper.SetLabelContent(m_LabelIsBattle, 5565);
        UIHelper.SetLabelContent(m_LabelOwnedMedalDesc, 5565, true);
        UIHelper.SetLabelContent(m_LabelBuyAdditionalBuffBtn, 5559);
	}

    private void OnDestroy()
	{
		m_LabelSquadName = null;
		m_LabelCurFormName = null;
		m_LabelFormationChangeBtn = null;
		m_LabweldaRenderNameDesc = null;
        m_LabelIsBattle = null;
        m_LabelOwnedMedalDesc = null;
		m_LabelBuyAdditionalBuffBtn = null;
		m_BtnForm = null;
		m_BtnBuff = null;

        for (int i = 0; i < GuidePos.Length; ++i)
        {
            GuidePos[i] = null;
        }
        GuidePos = null;

        m_SiegeDefenceUnitSrc = null;
        for (int i = 0; i < m_SiegeDefenceUnit.Length; ++i)
        {
            m_SiegeDefenceUnit[i] = null;
        }
        m_SiegeDefenceUnit = null;

        m_Info = null;

        m_SprAdditionalBuffIcon = null;
        m_LabelAdditionalBuffIcon = null;

        m_PopupDescSkill = null;
    }

    /// <summary>
    /// Assumes every slot object exists. A slot without a GvGSiegeDefenderUnitUI component is
    /// skipped, and each slot i from 0 to 5 gets its own defender index.
    /// </summary>
    public void RefreshDefendersInfoInSquad()
    {
        for (int i = 0; i < m_SiegeDefenceUnit.Length; ++i)
        {
            GvGSiegeDefenderUnitUI siegeDefendUnit = m_SiegeDefenceUnit[i].GetComponent<GvGSiegeDefenderUnitUI>();
            if (siegeDefendUnit != null)
            {
                siegeDefendUnit.SetDefenderinfo(m_IsMyGuild, m_SquadNum, i);
            }
        }
    }

	public void RefreshSquad()
    {
        // The formation and buff buttons are hidden only in the Progress state and shown in every
        // other state.
        if( GvGSiegeManager.GetState() == EnumDefine.GVGSiegeState.Progress )
		{
			m_BtnForm.gameObject.SetActive(false);
			m_BtnBuff.gameObject.SetActive(false);
		}
		else
		{
			m_BtnForm.gameObject.SetActive(true);
			m_BtnBuff.gameObject.SetActive(true);
		}

		// If the lookup returns null, m_Info keeps whatever squad it held before, and the code
		// below reads that squad.
		if (GvGSiegeManager.GetSiegeGuildInfo(m_IsMyGuild).GetSquadInfo(m_SquadNum) != null)
		{
			m_Info = GvGSiegeManager.GetSiegeGuildInfo(m_IsMyGuild).GetSquadInfo(m_SquadNum); 
		}

        if (m_Info.GetFormationData() != null)
        {
            GeneralDefine.m_SB.Length = 0;
            // For example, a formation at level 3 is shown as "Lv.3" followed by its name. With no
            // formation, a fixed text entry is shown instead.
            GeneralDefine.m_SB.AppendFormat("Lv.{0} {1}", m_Info.GetFormationData().FormLv, m_Info.GetFormationData().Name);
            m_LabelCurFormName.text = GeneralDefine.m_SB.ToString();
        }
        else
        {
            UIHelper.SetLabelContent(m_LabelCurFormName, 5611);
        }

        if (m_Info.GetAdditionalBuff() != null)
        {
            m_SprAdditionalBuffIcon.gameObject.SetActive(true);
            m_LabelAdditionalBuffIcon.gameObject.SetActive(true);

            // The buff's numeric id is cast straight to EnumDefine.BuffT to choose the icon
            // sprite.
            m_SprAdditionalBuffIcon.spriteName = PlayHelper.GetBuffSprName((EnumDefine.BuffT)m_Info.GetAdditionalBuff().BuffId);
            m_LabelAdditionalBuffIcon.text = m_Info.GetAdditionalBuff().Name;
        }
        else
        {
            m_SprAdditionalBuffIcon.gameObject.SetActive(false);
            m_LabelAdditionalBuffIcon.gameObject.SetActive(false);
        }

        RefreshDefendersInfoInSquad();
    }

    /// <summary>
    /// The popup stays visible until ReleaseFormIcon hides it, giving a press-and-hold description.
    /// </summary>
    public void PressFormIcon()
    {
        m_PopupDescSkill.SetActive(true);
        PopUpSkillDescUI popUp = m_PopupDescSkill.GetComponent<PopUpSkillDescUI>();
        popUp.ShowDesc_SiegeForm(true, 
            m_IsMyGuild, 
            m_SquadNum, 
            gameObject, 
            new Vector3(0, 270, 0),
		    Vector3.one);
    }

    public void ReleaseFormIcon()
    {
        m_PopupDescSkill.SetActive(false);
    }

    public void PressBuffIcon()
    {
        // With no additional buff there is nothing to describe, so no popup opens. ReleaseBuffIcon
        // repeats the same check.
        if (m_Info.GetAdditionalBuff() == null)
        {
            return;
        }

        m_PopupDescSkill.SetActive(true);
        PopUpSkillDescUI popUp = m_PopupDescSkill.GetComponent<PopUpSkillDescUI>();
        popUp.ShowDesc_SiegeAdditionalBuff(true,
            m_IsMyGuild,
            m_SquadNum,
            gameObject, 
            new Vector3(0, -160, 0),
		    Vector3.one);
    }

    public void ReleaseBuffIcon()
    {
        if (m_Info.GetAdditionalBuff() == null)
        {
            return;
        }
        
        m_PopupDescSkill.SetActive(false);
    }

    /// <summary>
    /// Does nothing without a parent. Otherwise it hides the parent, shows that parent's formation
    /// screen and hands it the parent, the guild flag and this squad index.
    /// </summary>
    public void PushFormationInfoBtn()
	{
        if (m_Parent == null)
        {
            return;
        }

        // The parent's type decides which getter supplies the formation object. A parent with
        // neither component is ignored.
        if (m_Parent.GetComponent<GvGSiegeReadyUI>() != null)
        {
            m_Parent.SetActive(false);
            GvGSiegeReadyUI siegeReadyUI = m_Parent.GetComponent<GvGSiegeReadyUI>();

            GameObject siegeFormInfoObj = siegeReadyUI.GetSiegeFormInfoUIObj();
            if (siegeFormInfoObj != null)
            {
                siegeFormInfoObj.SetActive(true);
                GvGSiegeFormationInfoUI siegeFormInfoUI = siegeFormInfoObj.GetComponent<GvGSiegeFormationInfoUI>();
                siegeFormInfoUI.SetInfo(m_Parent, m_IsMyGuild, m_SquadNum);
            }
        }
        else if (m_Parent.GetComponent<GvGSiegePlayUI>() != null)
        {
            m_Parent.SetActive(false);
            GvGSiegePlayUI siegePlayUI = m_Parent.GetComponent<GvGSiegePlayUI>();

            GameObject siegeFormInfoObj = siegePlayUI.GetSiegeFormInfoUIObj();
            if (siegeFormInfoObj != null)
            {
                siegeFormInfoObj.SetActive(true);
                GvGSiegeFormationInfoUI siegeFormInfoUI = siegeFormInfoObj.GetComponent<GvGSiegeFormationInfoUI>();
                siegeFormInfoUI.SetInfo(m_Parent, m_IsMyGuild, m_SquadNum);
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as PushFormationInfoBtn, but the buff list comes only from a
    /// GvGSiegeReadyUI.
    /// </summary>
    public void PushAdditionalBuffBtn()
    {
        if (m_Parent == null)
        {
            return;
        }

        if (m_Parent.GetComponent<GvGSiegeReadyUI>() != null)
        {
            m_Parent.SetActive(false);
            GvGSiegeReadyUI siegeReadyUI = m_Parent.GetComponent<GvGSiegeReadyUI>();

            GameObject siegeBuffListObj = siegeReadyUI.GetSiegeBuffListUIObj();
            if (siegeBuffListObj != null)
            {
                siegeBuffListObj.SetActive(true);
                GvGSiegeBuyAdditionalBuffUI siegebuffList = siegeBuffListObj.GetComponent<GvGSiegeBuyAdditionalBuffUI>();
                siegebuffList.SetInfo(m_Parent, m_IsMyGuild, m_SquadNum);
            }
        }
        else if (m_Parent.GetComponent<GvGSiegePlayUI>() != null)
        {
            // The play screen holds no buff list, so there it stays shown and nothing opens.
            GvGSiegeReadyUI siegeReadyUI = m_Parent.GetComponent<GvGSiegeReadyUI>();

            GameObject siegeBuffListObj = siegeReadyUI != null ? siegeReadyUI.GetSiegeBuffListUIObj() : null;
            if (siegeBuffListObj != null)
            {
                m_Parent.SetActive(false);
                siegeBuffListObj.SetActive(true);
                GvGSiegeBuyAdditionalBuffUI siegebuffList = siegeBuffListObj.GetComponent<GvGSiegeBuyAdditionalBuffUI>();
                siegebuffList.SetInfo(m_Parent, m_IsMyGuild, m_SquadNum);
            }
        }
    }
}
