/*
 * Fills the stage title label when the scene starts, using the current stage ID and game mode from
 * PlayerDataManager. Raid, daily and advent stages show "[difficulty] name" and hide the
 * chapter-stage number labels. Training and POSADVENT stages show only the name and also hide
 * them. All other modes show "[difficulty] name" plus the chapter and stage numbers from the story
 * stage table.
 */
using UnityEngine;

public class GSStageName : MonoBehaviour
{
    private UILabel m_LabelName;
    private UILabel m_LabelChapter;
    private UILabel m_LabelDot;
    private UILabel m_LabelStage;

	/// <summary>
	/// Labels are looked up by child path under this object, so the child names must match. The dot
	/// label is found but not reset.
	/// </summary>
	void Awake()
    {        
        m_LabelName = UIHelper.FindLabel(gameObject, "Label_StageName");        
        m_LabelChapter = UIHelper.FindLabel(gameObject, "StageNumber/Label_01");
        m_LabelDot = UIHelper.FindLabel(gameObject, "StageNumber/Label_02");
        m_LabelStage = UIHelper.FindLabel(gameObject, "StageNumber/Label_03");

        UIHelper.ResetUILabelContent(m_LabelName);  // 초기화
        UIHelper.ResetUILabelContent(m_LabelChapter);  // 초기화        
        UIHelper.ResetUILabelContent(m_LabelStage);    // 초기화

        UIHelper.SetLabelContent(gameObject, "Label_StageName", string.Empty);
    }
    
	private void OnDestroy()
	{	
		// Reference Resources
        m_LabelChapter = null;
        m_LabelStage = null;
	}

    // Use this for initialization
    void Start()
    {
        // Stage ID and game mode must already be set when Start runs, since the table lookups use
        // them directly.
        int stageID = PlayerDataManager.GetStageID();        
        EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();

        if(gameModeT == EnumDefine.GameModeT.RAID || gameModeT == EnumDefine.GameModeT.DAILY || gameModeT == EnumDefine.GameModeT.ADVENT)
        {
            int diff = -1;
            int nameId = -1;

            // Each mode reads difficulty and name ID from its own data table; diff and nameId stay
            // -1 if no branch sets them.
            if (gameModeT == EnumDefine.GameModeT.RAID)
            {
                RaidData rbd = FileManager.findRaidDataFromId(stageID);
                diff = rbd.Diff;
                nameId = rbd.NameID;
            }
            else if (gameModeT == EnumDefine.GameModeT.ADVENT)
            {
                AdventData rbd = FileManager.findAdventDataFromId(stageID);
                diff = rbd.Diff;
                nameId = rbd.NameID;
            }
            else if (gameModeT == EnumDefine.GameModeT.DAILY)
            {
                DailyDungeonData rbd = FileManager.findDailyDungeonDataFromId(stageID);
                diff = rbd.Diff;
                nameId = rbd.NameID;
            }
            else if (gameModeT == EnumDefine.GameModeT.POSADVENT)
            {
                PosAdventData rbd = FileManager.findPosAdventData(stageID);
                diff = (int)rbd.Diff;
                nameId = rbd.NameID;
            }

            // Difficulty is clamped into 0 through m_SpecialDungeonMaxLevel - 1 before indexing
            // the difficulty text table; e.g. with a maximum of 5, diff 7 becomes 4 and -1 becomes
            // 0.
            int index = diff;
            if (index < 0)
            {
                index = 0;
            }
            else if (index >= GeneralDefine.m_SpecialDungeonMaxLevel)
            {
                index = GeneralDefine.m_SpecialDungeonMaxLevel - 1;
            }

            TextData textDiff = FileManager.findTextDataFromId(EnumDefine.m_SpecialDungeonDifTID[index]);
            TextData text = FileManager.findTextDataFromId(nameId);
            // The shared StringBuilder is emptied first so text from another caller does not carry
            // over.
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("[{0}] {1}", textDiff.name, text.name);
            UIHelper.SetLabelContent(gameObject, "Label_StageName", GeneralDefine.m_SB.ToString());

            m_LabelChapter.gameObject.SetActive(false);
            m_LabelStage.gameObject.SetActive(false);
            m_LabelDot.gameObject.SetActive(false);
        }
        else if (gameModeT == EnumDefine.GameModeT.TRAINING)
        {
            TrainingTowerStageData tbd = FileManager.findTrainingTowerStageDataFromId(stageID, true);
            TextData text = FileManager.findTextDataFromId(tbd.NameID);
            UIHelper.SetLabelContent(gameObject, "Label_StageName", text.name);

            m_LabelChapter.gameObject.SetActive(false);
            m_LabelStage.gameObject.SetActive(false);
            m_LabelDot.gameObject.SetActive(false);
        }
        else if (gameModeT == EnumDefine.GameModeT.POSADVENT)
        {
            PosAdventData stageData = FileManager.findPosAdventData(stageID);
            TextData text = FileManager.findTextDataFromId(stageData.NameID);
            UIHelper.SetLabelContent(gameObject, "Label_StageName", text.name);

            m_LabelChapter.gameObject.SetActive(false);
            m_LabelStage.gameObject.SetActive(false);
            m_LabelDot.gameObject.SetActive(false);
        }
        else
        {
            StageData stageData = FileManager.findStageDataFromId(stageID, true);

            // Story difficulty is clamped to 0 through 2 before indexing m_StoryStageDifTID; e.g.
            // 5 becomes 2.
            int index = (int)stageData.StageDifT;
            if (index < 0)
            {
                index = 0;
            }
            else if (index >= 3)
            {
                index = 2;
            }

            TextData textDiff = FileManager.findTextDataFromId(EnumDefine.m_StoryStageDifTID[index]);
            TextData text = FileManager.findTextDataFromId(stageData.NameID);
            GeneralDefine.m_SB.Length = 0;
            GeneralDefine.m_SB.AppendFormat("[{0}] {1}", textDiff.name, text.name);
            UIHelper.SetLabelContent(gameObject, "Label_StageName", GeneralDefine.m_SB.ToString());

            // Only chapter and stage numbers are written; the dot label keeps whatever text it
            // already has.
            m_LabelChapter.text = stageData.Chapter.ToString();
            m_LabelStage.text = stageData.Stage.ToString();
        }
    }

    /// <summary>
    /// Overwrites the title after Start. It uses the label found in Awake, so it must be called
    /// after Awake.
    /// </summary>
    public void SetStageName(string name)
    {
        UIHelper.SetContent(m_LabelName, name);
    }

    // Update is called once per frame
    void Update()
    {

    }


}
