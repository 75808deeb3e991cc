/*
 * Shows one skill cell in the guild skill upgrade grid. The parent screen calls SetInfo and
 * SetSkillUpgradeUI on it, a tap reports back through PushSelf, and the parent toggles its
 * highlight with SetSelect and refreshes it with UpdateInfo.
 */
using UnityEngine;

public class GuildSkillUpgrade_UnitUI : MonoBehaviour {

	GuildManager.GSkillInfo m_SkillInfo;

	GameObject m_SkillUpgradeObj;

	public GameObject m_SelectObj;
	public UISprite m_SprBack;
	public UILabel m_LabelLv;
	public GameObject m_LvBGObj;


	public GuildManager.GSkillInfo GetSkillInfo()
	{
		return m_SkillInfo;
	}



	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelLv);
	}

	void OnDestroy()
	{
		m_SkillInfo = null;
		m_SkillUpgradeObj = null;
		m_SelectObj = null;
		m_SprBack = null;
		m_LabelLv = null;
		m_LvBGObj = null;
	}

	void Start()
	{

	}

	public void SetInfo(GuildManager.GSkillInfo skillInfo)
	{
		// Null info is logged and ignored, keeping any earlier info.
		if (skillInfo == null)
		{
			SDebug.Log("Error : SetInfo null");
			return;
		}

		m_SkillInfo = skillInfo;

		GuildSkillTreeData skillTreeData = FileManager.findGuildSkillTreeData(m_SkillInfo.m_Id);
		m_SprBack.spriteName = skillTreeData.IconName;

		// Both branches show the level background; level 4 reads "Lv 4".
		if (m_SkillInfo.m_Lv > 0)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", "Lv ", m_SkillInfo.m_Lv);
			m_LabelLv.text = GeneralDefine.m_SB.ToString();
			m_LvBGObj.SetActive(true);
		}
		else
		{
			m_LabelLv.text = "Lv 0";
			m_LvBGObj.SetActive(true);
		}

	}

	public void SetSkillUpgradeUI(GameObject skillUpgradeObj)
	{
		m_SkillUpgradeObj = skillUpgradeObj;
	}

	public void PushSelf()
	{
		m_SkillUpgradeObj.SendMessage("SelectSkill", this.gameObject);
	}

	/// <summary>
	/// Re-renders from the stored info object, so it shows whatever level that object holds now.
	/// </summary>
	public void UpdateInfo()
	{
		SetInfo(m_SkillInfo);
	}

	public void SetSelect(bool bSelect)
	{
		if (bSelect)
		{
			m_SelectObj.SetActive(true);
		}
		else
		{
			m_SelectObj.SetActive(false);
		}
	}

	void Update()
	{

	}


}
