/*
 * Lists the player's cleared adventure quests as rows in a scroll area and shows the selected
 * quest's stars, title, image and reward items. Each time the popup is enabled, SetAdventInfoList
 * destroys the old rows, instantiates one Popup_AdventQuestList_UnitUI per cleared chapter and
 * selects the first one. Selection goes through SetCurrentQuest, which marks the row and raises a
 * flag. The next Update then reads that row and refreshes the enter button, stars and reward grid
 * through SetStar and SetInfo. The back button returns to the lobby scene, and the enter button
 * hands the selected stage ID to the lobby's special dungeon process.
 */
using UnityEngine;
using System.Collections.Generic;

public class Popup_AdventQuestListUI : MonoBehaviour
{
	//------------------------------------------------------------------------------
	public UILabel m_LabelQuestType = null;
	public UILabel m_LabelReward = null;
	public UILabel m_LabelEnter = null;
    public UILabel m_LabelCurrentState = null;
    public UILabel m_LabelTimeCount = null;
	public UILabel m_LabelQuestTitle = null;
    public UISprite m_SpriteQuestImg = null;

	public GameObject m_ClearQuestListUnit = null;

    public GameObject m_objNew = null;

    public GameObject m_objClear = null;

    public GameObject[] m_objStar = null;

	public GameObject m_objEnterBtn = null;

	public UIButton m_EnterBtn = null;

    public GameObject m_QuestScrol = null;
	public GameObject m_InvenItem = null;

	public GameObject m_NormalRewardGridObj		= null;

	public UIScrollView m_NormalRewardScrollView	= null;
	/// <summary>
	/// Holds the reward item built from the first part/quality/attribute/job combination of each
	/// drop. SetInfo clears and refills it, and SetNormalRewardListInfo draws these items first in
	/// the grid.
	/// </summary>
	private List<_BaseItem>		m_NormalRewardItemList			= new List<_BaseItem>();
	/// <summary>
	/// Holds the items for every other combination of those variants for each drop. They are drawn
	/// after the normal items in the same grid.
	/// </summary>
	private List<_BaseItem>		m_NormalRewardRandomItemList	= new List<_BaseItem>();
	private int m_Chapter = 0;
	private EnumDefine.StageDifT m_DifficultT = EnumDefine.StageDifT.Easy;
	private List<PlayerDataManager.ClearAdventInfo> m_AdventInfoList = new List<PlayerDataManager.ClearAdventInfo>();
    /// <summary>
    /// Row objects created by SetAdventInfoList, kept so the next rebuild can destroy them before
    /// adding new ones.
    /// </summary>
    private List<GameObject> m_objQuestList = new List<GameObject>();

	float m_AcumFloatTimeForInt = 0.0f;
    /// <summary>
    /// Set by SetCurrentQuest and consumed once by Update, so several selections within one frame
    /// lead to a single refresh that uses the last selected row.
    /// </summary>
    bool m_ChangeCurrentQuest = false;

    /// <summary>
    /// The currently selected row. It stays null until a row is selected, and Update,
    /// SetCurrentQuest and PushEntryAdventQuest read it.
    /// </summary>
    private Popup_AdventQuestList_UnitUI m_CurQuestInfo = null;

    /// <summary>
    /// Vertical step between rows, -115 units. Row i sits at y = i * -115, so the third row (i = 2)
    /// is placed at -230.
    /// </summary>
    private float m_fSlotHeight = -40f - 75f;
	//------------------------------------------------------------------------------
	void Awake()
    {

		UIHelper.ResetUILabelContent(m_LabelQuestType);
		UIHelper.ResetUILabelContent(m_LabelReward);
		UIHelper.ResetUILabelContent(m_LabelEnter);
        UIHelper.ResetUILabelContent(m_LabelCurrentState);
        UIHelper.ResetUILabelContent(m_LabelTimeCount);
	    UIHelper.ResetUILabelContent(m_LabelQuestTitle);
	}
	//------------------------------------------------------------------------------
	void Start()
    {
		SetLocalize();
	}
	//------------------------------------------------------------------------------
	void OnEnable()
    {
		// Registers PushBackBtn as the handler the back button calls while this popup is open.
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");

		// Rebuilding the rows here selects the first one, which sets m_ChangeCurrentQuest so the
		// next Update fills in the stars and rewards.
		SetAdventInfoList();

		// Hidden until Update shows it from the selected row's entry flag. When no row exists, it
		// stays hidden.
		m_objEnterBtn.SetActive(false);
        
		// Only when private advent tickets are in use does the enter button depend on the ticket
		// count: it is enabled with at least one ticket and disabled at zero. The label color
		// copies the button's matching color.
		if (GeneralDefine.m_bUseAdventPrivateTicket)
		{
			if (PlayerDataManager.GetAdventTicket() > 0)
			{
				m_EnterBtn.isEnabled = true;
				m_LabelEnter.color = m_EnterBtn.defaultColor;
			}
			else
			{
				m_EnterBtn.isEnabled = false;
				m_LabelEnter.color = m_EnterBtn.disabledColor;
			}	
		}
    }
	//------------------------------------------------------------------------------
	void OnDestroy()
    {
		m_SpriteQuestImg = null;

		m_objNew = null;
		m_objClear = null;

		m_objEnterBtn = null;
		m_EnterBtn = null;

        m_QuestScrol = null;

		m_LabelQuestTitle = null;
		m_LabelQuestType = null;
		m_LabelReward = null;
		m_LabelEnter = null;
        m_LabelCurrentState = null;
        m_LabelTimeCount = null;

		m_ClearQuestListUnit = null;
		m_InvenItem	= null;

		m_NormalRewardGridObj		= null;

		m_NormalRewardScrollView	= null;

		// On destroy, both reward lists are emptied and dropped along with the serialized
		// references.
		if (m_NormalRewardItemList != null)
		{
			for (int i = 0; i < m_NormalRewardItemList.Count; i++)
            {
				m_NormalRewardItemList[i] = null;
			}
			m_NormalRewardItemList.Clear();
		}
		m_NormalRewardItemList = null;

		if (m_NormalRewardRandomItemList != null)
		{
			for (int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
			{
				m_NormalRewardRandomItemList[i] = null;
			}
			m_NormalRewardRandomItemList.Clear();
		}
		m_NormalRewardRandomItemList = null;

		for (int i = 0; i < m_objStar.Length; i++)
		{
			m_objStar[i] = null;
		}
		m_objStar = null;
	}
	//------------------------------------------------------------------------------
	void Update()
    {
        if (m_ChangeCurrentQuest)
        {
            // Cleared first so the refresh runs once per selection.
            m_ChangeCurrentQuest = false;

            // The enter button follows the row's entry flag, which SetAdventInfoList sets to true
            // in both of its branches.
            m_objEnterBtn.SetActive(m_CurQuestInfo.GetEnty());
            SetStar(m_CurQuestInfo.GetDifficulty());
            SetInfo(m_CurQuestInfo.GetStageID());
        }

	}
    //------------------------------------------------------------------------------
    void SetLocalize()
	{
        UIHelper.SetLabelContent(m_LabelQuestType, 737, false);
        UIHelper.SetLabelContent(m_LabelReward, 738, true);
        UIHelper.SetLabelContent(m_LabelEnter, 738, false);

        UIHelper.SetLabelContent(m_LabelCurrentState, 739, false);
        UIHelper.SetLabelContent(m_LabelTimeCount, 739, true);

        TextData textdata = null;
        textdata = FileManager.findTextDataFromId(174);
        textdata = FileManager.findTextDataFromId(175);
        textdata = FileManager.findTextDataFromId(176);
	}
	//------------------------------------------------------------------------------
    void SetStar(int StageDifT)
	{
        // A difficulty of -1 hides every star.
        if (StageDifT == -1)
        {
            for (int idx = 0; idx < m_objStar.Length; idx++)
            {
                m_objStar[idx].SetActive(false);
            }
            return;
        }
        // Difficulty 0 shows one star. With three star objects, difficulty 1 lights stars 0 and 1
        // and hides star 2.
        int iStarCount = (int)StageDifT + 1;
        // A count outside 1..m_objStar.Length returns without touching the stars, so they keep
        // what they showed before.
        if (iStarCount < 1 || iStarCount > m_objStar.Length)
        {
			return;
		} 
        
        for (int idx = 0; idx < iStarCount; idx++)
		{
			m_objStar[idx].SetActive(true);
		}

        for (int idx = iStarCount; idx < m_objStar.Length; idx++)
		{
			m_objStar[idx].SetActive(false);
		}
	}
	//------------------------------------------------------------------------------	
	void SetInfo(int iStageID)
	{
        // Looks up the stage's adventure data. Its RewardID selects the reward table, and its
        // NameID and QuestImg fill the title and picture.
        AdventData AdvData = FileManager.findAdventDataFromId(iStageID);

		//
		// 아이템 리워드 리스트 처리.
		//
		if (m_NormalRewardItemList != null)
		{
			for (int i = 0; i < m_NormalRewardItemList.Count; i++)
			{
				m_NormalRewardItemList[i] = null;
			}
			m_NormalRewardItemList.Clear();
		}

		if (m_NormalRewardRandomItemList != null)
		{
			for (int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
			{
				m_NormalRewardRandomItemList[i] = null;
			}
			m_NormalRewardRandomItemList.Clear();
		}

		AdventRewardList AdventReward = FileManager.findAdventRewardData(AdvData.RewardID);
		ItemData itemData = null;
		// ItemDropID and ItemDropCount are read at the same index, and entries of zero or below
		// are skipped.
		for (int i = 0; i < AdventReward.ItemDropID.Length; i++)
		{
			if (AdventReward.ItemDropID[i] > 0)
			{
				int iItemInGs = 0;
                // The drop ID is converted for the ADVENT clear type before the item lookup, and
                // SetRewardInfo ignores a null lookup result.
                iItemInGs = FileManager.GetConvertItemInGsEvent(AdventReward.ItemDropID[i], EnumDefine.StageClearT.ADVENT);
				
				itemData = FileManager.findItemFromId(iItemInGs, false);
				SetRewardInfo(itemData, AdventReward.ItemDropCount[i]);
			}
		}
		SetNormalRewardListInfo();

        UIHelper.SetLabelContent(m_LabelQuestTitle, AdvData.NameID, false);
        // The detail image uses QuestImg as is, while each row adds an _01 suffix to the same
        // name.
        m_SpriteQuestImg.spriteName = AdvData.QuestImg;
	}
	//------------------------------------------------------------------------------
	void SetRewardInfo(ItemData itemData, int num)
	{
		// An item that was not found adds nothing to either reward list.
		if (itemData == null)
		{
			return;
		}

		List<EnumDefine.PartsT>		PartsT		= new List<EnumDefine.PartsT>();
		List<EnumDefine.QualityT>	QualityT	= new List<EnumDefine.QualityT>();
		List<EnumDefine.DmgAttT>	AttributeT	= new List<EnumDefine.DmgAttT>();
		List<EnumDefine.JobT>		JobT		= new List<EnumDefine.JobT>();

		// 정보 저장.
		ItemHelper.GetItemPartsInfos(itemData.Parts, PartsT);
		ItemHelper.GetItemQualityInfos(itemData.Quality, QualityT);
		ItemHelper.GetItemAttributeInfos(itemData.Att, AttributeT);
		ItemHelper.GetItemJobInfos(itemData.Job, JobT);

		// One _BaseItem is built for every combination of the four lists. With 2 parts, 1 quality,
		// 1 attribute and 3 jobs that makes 6 items, each carrying the same id, stack count and
		// amount num at level 1.
		for (int j = 0; j < PartsT.Count; j++)
		{
			for (int k = 0; k < QualityT.Count; k++)
			{
				for (int q = 0; q < AttributeT.Count; q++)
				{
					for (int m = 0; m < JobT.Count; m++)
					{
						_BaseItem item = new _BaseItem();

						// _BaseItem 정보 세팅.
						item.SetPartsType(PartsT[j]);
						item.SetId(itemData.ID);
						item.SetItemType((EnumDefine.ItemT)itemData.Type);
						item.SetItemSubType(itemData.SubType);
						item.SetQuality(QualityT[k]);
						item.SetAttributeT(AttributeT[q]);
						item.SetJobType(JobT[m]);
						item.SetGrade(itemData.Grade);
						item.SetRefID(itemData.Ref);
						item.SetStackCount(num);
						item.SetLevel(1);
						item.SetAmount(num);
						item.SetLastInfo(false);
						item.SetItemSkillType(itemData.SkillType);

						// Only the first combination counts as the normal reward, and the other 5
						// in that example go to the random list. If any of the four lists is
						// empty, no item is made.
						if (j == 0 && k == 0 && q == 0 && m == 0)
						{
							m_NormalRewardItemList.Add(item);
						}
						else
						{
							m_NormalRewardRandomItemList.Add(item);
						}
					}					
				}
			}
		}
	}
	//------------------------------------------------------------------------------
	void SetNormalRewardListInfo()
	{
		// Without a grid object nothing is drawn, and the lists keep their contents.
		if (m_NormalRewardGridObj == null)
		{
			return;
		}

		// The grid is sized to the combined count so each item has a child cell.
		UIHelper.MakeGridNum(m_NormalRewardGridObj, m_NormalRewardItemList.Count + m_NormalRewardRandomItemList.Count, m_InvenItem, false);

		// One running child index covers both loops: normal items take cells 0..n-1, and random
		// items continue from n.
		int m = 0;
		for (int i = 0; i < m_NormalRewardItemList.Count; i++)
		{
			_BaseItem item = m_NormalRewardItemList[i];
			GameObject RewardCell = m_NormalRewardGridObj.transform.GetChild(m++).gameObject;
			RewardCell.SetActive(true);
			RewardCell.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);

			InvenItem_UnitUI uiInvenItem = RewardCell.GetComponent<InvenItem_UnitUI>();
			uiInvenItem.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			uiInvenItem.SetInfo(item);
		}
		for (int i = 0; i < m_NormalRewardRandomItemList.Count; i++)
		{
			_BaseItem item = m_NormalRewardRandomItemList[i];
			GameObject RewardCell = m_NormalRewardGridObj.transform.GetChild(m++).gameObject;
			RewardCell.SetActive(true);
			RewardCell.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);

			InvenItem_UnitUI uiInvenItem = RewardCell.GetComponent<InvenItem_UnitUI>();
			uiInvenItem.SetDspT(EnumDefine.InvenUnitDspT.Reward);
			uiInvenItem.SetInfo(item);
		}

		// After the cells are filled, the grid is laid out again and the scroll view springs back
		// to its origin.
		m_NormalRewardGridObj.GetComponent<UIGrid>().Reposition();

		SpringPanel.Begin(m_NormalRewardScrollView.gameObject, new Vector3(0, 0, 0), 8f);
	}
    //------------------------------------------------------------------------------
    public void SetCurrentQuest(Popup_AdventQuestList_UnitUI info)
    {
        // Unmarks the previous row before marking the new one, so at most one row shows its
        // selection.
        if (m_CurQuestInfo != null)
        {
            m_CurQuestInfo.ShowSelect(false);
        }
        info.ShowSelect(true);

        // The new marker shows when the row's chapter has no clear record for the player's active
        // job.
        bool bisEmpty = PlayerDataManager.IsEmptyClearInfo(info.GetChapter(), EnumDefine.GameModeT.ADVENT, PlayerDataManager.GetActiveJobT());
        m_objNew.SetActive(bisEmpty);

        m_CurQuestInfo = info;
        m_ChangeCurrentQuest = true;
    }
    //------------------------------------------------------------------------------
    void SetAdventInfoList()
    {
        List<PlayerDataManager.ClearAdventInfo> adventInfo = PlayerDataManager.GetCurrentClearAdvent();

        // Destroys the previous rows first so reopening the popup does not stack duplicate rows.
        if (m_objQuestList != null)
        {
            for (int i = 0; i < m_objQuestList.Count; i++)
                Object.DestroyObject(m_objQuestList[i]);
            m_objQuestList.Clear();
        }

        // In normal play, one row is made per entry of the current clear-advent list. The local
        // test path builds a single row instead.
        if (DebugForTestUI.IsLocalTest() == false )
        {
            for (int i = 0; i < adventInfo.Count; i++)
            {
                PlayerDataManager.ClearAdventInfo unit = adventInfo[i];

                // Each row shows the stage given by the last difficulty recorded for that chapter
                // and the active job. Its stars come from that stage's Diff.
                int iStage = PlayerDataManager.GetLastDifficultyInfo(unit.m_iChapter, EnumDefine.GameModeT.ADVENT, PlayerDataManager.GetActiveJobT());
                GameObject readyObj = (GameObject)(Instantiate(m_ClearQuestListUnit));
                Popup_AdventQuestList_UnitUI uiInfo = readyObj.GetComponent<Popup_AdventQuestList_UnitUI>();

                AdventData data = FileManager.findAdventDataFromId(iStage);

                uiInfo.SetChapter(unit.m_iChapter);
                uiInfo.SetStageID(iStage);
                uiInfo.SetEntry(true);
                uiInfo.SetDifficulty(data.Diff);
                uiInfo.SetStar(data.Diff);
                uiInfo.SetQuestMain(this);
                uiInfo.SetQuestImg(data.QuestImg);

                // The row is parented under the scroll content before its local position and scale
                // are set, so it is placed relative to the list.
                readyObj.transform.parent = m_QuestScrol.transform;
                readyObj.transform.localPosition = new Vector3(0, (i) * m_fSlotHeight, 0);
                readyObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                m_objQuestList.Add(readyObj);

                // The first row becomes the selection, so an empty list leaves no row selected.
                if (i == 0) SetCurrentQuest(uiInfo);
            }
        }
        else
        {
            // The local test uses a fixed stage ID with difficulty 0, shown as one star.
            int iStageID = 4; // 로컬 테스트용  - 가장 기본 형태.
            GameObject readyObj = (GameObject)(Instantiate(m_ClearQuestListUnit));
            Popup_AdventQuestList_UnitUI uiInfo = readyObj.GetComponent<Popup_AdventQuestList_UnitUI>();

            AdventData data = FileManager.findAdventDataFromId(iStageID);
            uiInfo.SetChapter(data.Chapter);
            uiInfo.SetStageID(data.ID);
            uiInfo.SetQuestImg(data.QuestImg);
            uiInfo.SetEntry(true);
            uiInfo.SetDifficulty(0);
            uiInfo.SetStar(0);
            uiInfo.SetQuestMain(this);

            readyObj.transform.parent = m_QuestScrol.transform;
            readyObj.transform.localPosition = new Vector3(0, (0) * m_fSlotHeight, 0);
            readyObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            m_objQuestList.Add(readyObj);

            SetCurrentQuest(uiInfo);
        }
        // Resets the scroll panel's position after the rebuild.
        m_QuestScrol.GetComponent<UIDraggablePanel2>().ResetPosition();
    }
    //------------------------------------------------------------------------------
    public void PushBackBtn()
    {
        // Removes this popup's back-button entry, tells the lobby scene through SendMessage that
        // it is returning, then hides the popup.
        UIHelper.BackRemove();

        GameObject lobbyobj = GameObject.Find("_LobbyScene");
        lobbyobj.SendMessage("PushBackFromRaid");

        this.gameObject.SetActive(false);
    }
    //------------------------------------------------------------------------------
    public void PushEntryAdventQuest()
    {
        // Entry happens only if the lobby scene object is found. The lobby receives the selected
        // stage ID with the ADVENT mode, and the popup hides afterwards.
        GameObject lobbyobj = GameObject.Find("_LobbyScene");
        if (lobbyobj != null)
        {
            LobbyScene lobby = lobbyobj.GetComponent<LobbyScene>();
            lobby.PushSpecialDungeonProcess(m_CurQuestInfo.GetStageID(), EnumDefine.GameModeT.ADVENT, true);

            this.gameObject.SetActive(false);
        }
    }
}
