/*
 * Fills the experience slider each frame from the battle hero level and the active job's stored
 * exp plus exp earned in battle, and hides itself in tutorial mode.
 */
using UnityEngine;

public class ExpBarUI : MonoBehaviour 
{
    public UISlider m_SliderHP;

    #region EVENT_FUNC

    void OnDestroy()
    {
        m_SliderHP = null;
    }

	void Start ()
    {
        if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TUTORIAL)
        {
            gameObject.SetActive(false);
        }
	}
    #endregion

    void Update () 
    {
        UpdateSlider();
    }

    void UpdateSlider()
    {
        EnumDefine.JobT jobT = PlayerDataManager.GetActiveJobT();
        PlayerDataManager.HeroInfo heroInfo = PlayerDataManager.GetHeroInfo(jobT);

        // 레벨.
        int level = 0;
        ulong exp = 0;
        level = BattleManager.GetHeroLvInBattle();
        // Exp earned in the battle is added on top of the stored exp before CommonHelper converts
        // level and exp to a slider value.
        exp = heroInfo.m_Exp + (ulong)BattleManager.GetExpInBattleApplyAddPercent();

        m_SliderHP.value = CommonHelper.GetValueForLvUpHero(level, exp);
    }
}
