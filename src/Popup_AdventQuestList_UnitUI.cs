/*
 * Represents one row of the adventure quest list: it stores a quest's chapter, stage ID,
 * difficulty, entry flag and image, and draws stars, title and clear labels from them.
 * Popup_AdventQuestListUI calls the setters right after instantiating the row, before Unity runs
 * its Start, so Start can look up the stage title and the chapter's clear state. Tapping the row
 * goes through PushQuest, which plays a sound and asks the owning list to select it. The list then
 * toggles the selection marker through ShowSelect.
 */
using UnityEngine;

public class Popup_AdventQuestList_UnitUI : MonoBehaviour
{
	//------------------------------------------------------------------------------
	public GameObject[] m_objStar = null;
	public GameObject m_objSelect = null;
	public UISprite m_SpriteQuestListImg = null;
    public UILabel m_LabelCurrentState = null;
    public UILabel m_LabelTimeCount = null;
    public UILabel m_LabelQuestTitle = null;

	public UILabel m_LabelLevel = null;
	public UILabel m_LabelClear = null;

    /// <summary>
    /// The owning list popup, set by SetQuestMain. PushQuest calls back into it, so it must be set
    /// before the row can be tapped.
    /// </summary>
    private Popup_AdventQuestListUI m_QuestMain = null;
    /// <summary>
    /// Stored difficulty, read back by the list to set its stars and used by Start for the level
    /// label.
    /// </summary>
    private int m_StageDifT = 0;
    private bool m_IsEntry = false;
    private bool m_IsActive = false;
    private int m_iTimeCount = 0;
    private int m_iStageID = 0;
    /// <summary>
    /// Written only by SetStar as difficulty + 1, even when the range check then returns early. It
    /// stays 0 until SetStar runs.
    /// </summary>
    private int m_iStarCount = 0;
    private int m_iChapter = 0;
    private string m_strimg = null;

    float m_AcumFloatTimeForInt = 0.0f;
	//------------------------------------------------------------------------------
    void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelCurrentState);
        UIHelper.ResetUILabelContent(m_LabelTimeCount);
        UIHelper.ResetUILabelContent(m_LabelQuestTitle);

		UIHelper.ResetUILabelContent(m_LabelLevel);
		UIHelper.ResetUILabelContent(m_LabelClear);

		SetLocalize();
	}
	//------------------------------------------------------------------------------
	public void SetDifficulty(int _StageDifT)
	{
		m_StageDifT = _StageDifT;
	}
	//------------------------------------------------------------------------------
	public int GetDifficulty()
	{
		return m_StageDifT;
	}
	//------------------------------------------------------------------------------
	public void SetEntry(bool IsEntry)
	{
		m_IsEntry = IsEntry;
	}
	//------------------------------------------------------------------------------
	public bool GetEnty()
	{
		return m_IsEntry;
	}
	//------------------------------------------------------------------------------
	public void SetStageID(int id)
	{
		m_iStageID = id;
	}
	//------------------------------------------------------------------------------
	public int GetStageID()
	{
		return m_iStageID;
	}
	//------------------------------------------------------------------------------
    public int GetStartCount()
    {
        return m_iStarCount;
    }
	//------------------------------------------------------------------------------
    public void SetChapter(int chapter)
    {
        m_iChapter = chapter;
    }
	//------------------------------------------------------------------------------
    public int GetChapter()
    {
        return m_iChapter;
    }
	//------------------------------------------------------------------------------
    public void SetQuestImg(string strimg)
    {
        m_strimg = strimg;
        // The list sprite name is the base image name with an _01 suffix, while GetQuestImg
        // returns the base name.
        m_SpriteQuestListImg.spriteName = m_strimg + "_01";
    }
	//------------------------------------------------------------------------------
    public string GetQuestImg()
    {
        return m_strimg;
    }
	//------------------------------------------------------------------------------
	public void SetQuestMain(Popup_AdventQuestListUI main)
	{
		m_QuestMain = main;
	}
	//------------------------------------------------------------------------------
	public void SetStar(int StageDifT)
	{
        // Uses the same star rule as the list popup: -1 hides every star, difficulty d lights the
        // first d + 1, and a count beyond the number of star objects leaves them unchanged.
        if (StageDifT == -1)
        {
            for (int idx = 0; idx < m_objStar.Length; idx++)
            {
                m_objStar[idx].SetActive(false);
            }
            return;
        }

        m_iStarCount = (int)StageDifT + 1;
        if (m_iStarCount < 1 || m_iStarCount > m_objStar.Length)
        {
			return;
		}
		
        for (int idx = 0; idx < m_iStarCount; idx++)
		{
			m_objStar[idx].SetActive(true);
		}

        for (int idx = m_iStarCount; idx < m_objStar.Length; idx++)
		{
			m_objStar[idx].SetActive(false);
		}
	}
	//------------------------------------------------------------------------------
	void OnDestroy()
	{
		for (int i = 0; i < m_objStar.Length; i++)
		{
			m_objStar[i] = null;
		}
		m_objStar = null;
		m_objSelect = null;
		m_SpriteQuestListImg = null;
		m_LabelCurrentState = null;
		m_LabelTimeCount = null;
		m_LabelQuestTitle = null;
		m_QuestMain = null;
        m_SpriteQuestListImg = null;

		m_LabelLevel = null;
		m_LabelClear = null;
	}
	//------------------------------------------------------------------------------
    void Start()
    {
        // Runs after the setters, so the stage ID and chapter are already filled in.
        AdventData data = FileManager.findAdventDataFromId(m_iStageID);

		UIHelper.SetLabelContent(m_LabelQuestTitle, data.NameID);

		// With no clear record for the chapter and the active job, the clear and level labels are
		// hidden. Otherwise the level label shows difficulty + 1, so difficulty 2 gives LEVEL 3.
		if (PlayerDataManager.IsEmptyClearInfo(m_iChapter, EnumDefine.GameModeT.ADVENT, PlayerDataManager.GetActiveJobT()) == true)
		{
			this.m_LabelClear.gameObject.SetActive(false);
			this.m_LabelLevel.gameObject.SetActive(false);
		}
		else
		{
			this.m_LabelClear.gameObject.SetActive(true);
			this.m_LabelLevel.gameObject.SetActive(true);
			this.m_LabelLevel.text = "LEVEL " + (m_StageDifT + 1);
		}
    }
	//------------------------------------------------------------------------------
	public void SetLocalize()
	{
        UIHelper.SetLabelContent(m_LabelCurrentState, 739, false);
        UIHelper.SetLabelContent(m_LabelTimeCount, 739, true);

        TextData textdata = null;
        textdata = FileManager.findTextDataFromId(174);
        textdata = FileManager.findTextDataFromId(175);
        textdata = FileManager.findTextDataFromId(176);
	}
	//------------------------------------------------------------------------------
	public void PushQuest()
	{
        // Plays the tap sound. The list popup then deselects its previous row and selects this
        // one.
        SndManager.PlaySnd(161);
		m_QuestMain.SetCurrentQuest(this);
	}
	//------------------------------------------------------------------------------
	public void ShowSelect(bool isSelect)
	{
		m_objSelect.SetActive(isSelect);
	}
}
