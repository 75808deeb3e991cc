/*
 * Fills a boss info panel for one stage and game mode. Init looks up the stage's boss record,
 * gathers the monster extra-skill records that the mode supplies, and turns their buff and debuff
 * IDs into icon entries, dropping entries whose sprite name is already present. It then writes the
 * boss name, description and attribute sprite. Finally it activates one icon object per entry and
 * passes each entry to that icon's SkillInfo. BuffDebuffList is public and rebuilt on every Init
 * call, and BossStatusUI builds entries of the same BuffDebuff shape for its own icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossInfoUI : MonoBehaviour
{
	public GameObject[] m_BuffIconobj;
	public UILabel m_LabelBossTitle;
	public UILabel m_LabelBossDesc;
	public UISprite m_sprAttribute;
	
    /// <summary>
    /// One icon entry. m_bBuff tells whether m_iBuffDebuffID is a BuffT or a DebuffT value, and
    /// m_strBuffName holds the sprite name derived from it, which is also the key used to drop
    /// duplicates.
    /// </summary>
    public class BuffDebuff
    {
        public bool m_bBuff;
        public string m_strBuffName;
        public int m_iBuffDebuffID;
    };
    public List<BuffDebuff> BuffDebuffList = new List<BuffDebuff>();

    private void Awake()
    {
        UIHelper.ResetUILabelContent(m_LabelBossTitle);
        UIHelper.ResetUILabelContent(m_LabelBossDesc);
    }

    private void OnDestroy()
    {
        for (int i = 0; i < m_BuffIconobj.Length; ++i)
        {
            m_BuffIconobj[i] = null;
        }
        m_BuffIconobj = null;
        m_LabelBossTitle = null;
        m_LabelBossDesc = null;
        m_sprAttribute = null;
    }

	public void Init(int stageID, EnumDefine.GameModeT gameModeT)
    {
        // Clearing first makes Init repeatable. Without it, entries from an earlier stage would
        // stay in the list and block same-named icons through the duplicate check below.
        BuffDebuffList.Clear();
		for(int i=0; i<m_BuffIconobj.Length; ++i)
		{
			m_BuffIconobj[i].gameObject.SetActive(false);
		}
		// When no boss record exists for this mode and stage, the list stays empty, the labels and
		// attribute sprite keep their previous content, and every icon ends hidden.
		BossInfoData data = FileManager.findBossInfoFromeId(gameModeT, stageID);
		if(data != null)
		{
            

			MobRefData refData = FileManager.findMobRefFromId(data.RefID);

			// The order of the AddRange calls matters, because the first record carrying a given
			// sprite name wins and list order becomes icon order. Most modes add boss, then elite,
			// then normal records, while TRAINING adds them in the reverse order.
			List<MonExSkillData> monExSkillDataList = new List<MonExSkillData>();
			if(gameModeT == EnumDefine.GameModeT.STORY)
            {
				List<MonExSkillData> norNorMonExSkillDataList = FileManager.findNorNorMonExSkillData(stageID);
				List<MonExSkillData> norEliteMonExSkillDataList = FileManager.findNorEliteMonExSkillData(stageID);
				List<MonExSkillData> norBossMonExSkillDataList = FileManager.findNorBossMonExSkillData(stageID);
                
                
				monExSkillDataList.AddRange(norBossMonExSkillDataList);
				monExSkillDataList.AddRange(norEliteMonExSkillDataList);
				monExSkillDataList.AddRange(norNorMonExSkillDataList);
            }
			else if(gameModeT == EnumDefine.GameModeT.ADVENT)
            {
				List<MonExSkillData> adventBossMonExSkillDataList = FileManager.findAdventBossMonExSkillData(stageID);
				
				monExSkillDataList.AddRange(adventBossMonExSkillDataList);
            }
			else if(gameModeT == EnumDefine.GameModeT.DAILY)
			{
				List<MonExSkillData> dailyNorMonExSkillDataList = FileManager.findDailyNorMonExSkillData(stageID);
				List<MonExSkillData> dailyEliteMonExSkillDataList = FileManager.findDailyEliteMonExSkillData(stageID);
				List<MonExSkillData> dailyBossMonExSkillDataList = FileManager.findDailyBossMonExSkillData(stageID);

                monExSkillDataList.AddRange(dailyBossMonExSkillDataList);
                monExSkillDataList.AddRange(dailyEliteMonExSkillDataList);
                monExSkillDataList.AddRange(dailyNorMonExSkillDataList);
			}
			else if(gameModeT == EnumDefine.GameModeT.RAID)
			{
				List<MonExSkillData> dgNorMonExSkillDataList = FileManager.findExDgNorMonExSkillData(stageID);
				List<MonExSkillData> dgEliteMonExSkillDataList = FileManager.findExDgEliteMonExSkillData(stageID);
				List<MonExSkillData> dgBossMonExSkillDataList = FileManager.findExDgBossMonExSkillData(stageID);

				monExSkillDataList.AddRange(dgBossMonExSkillDataList);
				monExSkillDataList.AddRange(dgEliteMonExSkillDataList);
				monExSkillDataList.AddRange(dgNorMonExSkillDataList);
			}
			else if(gameModeT == EnumDefine.GameModeT.TRAINING)
			{
				List<MonExSkillData> dgNorMonExSkillDataList = FileManager.findTrainNorMonExSkillData(stageID);
				List<MonExSkillData> dgEliteMonExSkillDataList = FileManager.findTrainEliteMonExSkillData(stageID);
				List<MonExSkillData> dgBossMonExSkillDataList = FileManager.findTrainBossMonExSkillData(stageID);
                
				monExSkillDataList.AddRange(dgNorMonExSkillDataList);
				monExSkillDataList.AddRange(dgEliteMonExSkillDataList);
				monExSkillDataList.AddRange(dgBossMonExSkillDataList);
			}
			else if(gameModeT == EnumDefine.GameModeT.POSADVENT)
            {
				// This mode looks its records up by PosAdventManager.m_ExSkillGroupID instead of
				// stageID, so that static value has to hold the right group before Init runs.
				List<MonExSkillData> norNorMonExSkillDataList = FileManager.findPosAdventNorMonExSkillData(PosAdventManager.m_ExSkillGroupID);
				List<MonExSkillData> norEliteMonExSkillDataList = FileManager.findPosAdventEliteMonExSkillData(PosAdventManager.m_ExSkillGroupID);
				List<MonExSkillData> norBossMonExSkillDataList = FileManager.findPosAdventBossMonExSkillData(PosAdventManager.m_ExSkillGroupID);
                
                
				monExSkillDataList.AddRange(norBossMonExSkillDataList);
				monExSkillDataList.AddRange(norEliteMonExSkillDataList);
				monExSkillDataList.AddRange(norNorMonExSkillDataList);
            }
			// Each record can yield one buff entry and one debuff entry, and -1 marks an absent
			// ID. Example: records (buff 3, debuff -1) and (buff 3, debuff 5) give two entries.
			// The buff comes from the first record and the debuff from the second, because the
			// second record's buff maps to the same sprite name.
			for(int i = 0; i < monExSkillDataList.Count; ++i)
            {
                BuffDebuff buffdebuff = new BuffDebuff();
                if (monExSkillDataList[i].BuffId != -1)
                {
                    buffdebuff.m_bBuff = true;
                    buffdebuff.m_iBuffDebuffID = monExSkillDataList[i].BuffId;
                    buffdebuff.m_strBuffName = PlayHelper.GetBuffSprName((EnumDefine.BuffT)monExSkillDataList[i].BuffId);
                    if (!BuffDebuffList.Exists(x => x.m_strBuffName == buffdebuff.m_strBuffName))
                    {
                        BuffDebuffList.Add(buffdebuff);
                    }
                }
                //Debuff  	
                if (monExSkillDataList[i].DebuffId != -1)
                {
                    // A new object is needed here, since changing the buff entry would alter the
                    // object already stored in the list.
                    buffdebuff = new BuffDebuff();
                    buffdebuff.m_bBuff = false;
                    buffdebuff.m_iBuffDebuffID = monExSkillDataList[i].DebuffId;
                    buffdebuff.m_strBuffName = PlayHelper.GetDebuffSprName((EnumDefine.DebuffT)monExSkillDataList[i].DebuffId);
                    if (!BuffDebuffList.Exists(x => x.m_strBuffName == buffdebuff.m_strBuffName))
                    {
                        BuffDebuffList.Add(buffdebuff);
                    }
                }
            }
			
			UIHelper.SetContent(m_LabelBossTitle, refData.Name);
			UIHelper.SetContent(m_LabelBossDesc, data.Desc,false);
		}

		if(m_sprAttribute != null && data != null)
		{
			// The mob list record's Attribut value, cast to int, is used directly as an index into
			// EnumDefine.m_AttributeTNames.
			MobListData mobListData = FileManager.findMobListFromId(data.RefID);
			int attributeIndex = (int)mobListData.Attribut;
			m_sprAttribute.spriteName = EnumDefine.m_AttributeTNames[attributeIndex];
		}

		for(int i=0; i<m_BuffIconobj.Length; ++i)
		{
			m_BuffIconobj[i].SetActive(false);
		}
        // Entries beyond the number of icon objects are not shown. With four entries and three
        // icons, only the first three appear.
        for (int i = 0; i < BuffDebuffList.Count; ++i)
		{
			if(i+1 <= m_BuffIconobj.Length)
			{
				m_BuffIconobj[i].SetActive(true);
                m_BuffIconobj[i].GetComponentInChildren<UISprite>().spriteName = BuffDebuffList[i].m_strBuffName;

                // SkillInfo receives the same entry, so the icon's sprite and its info come from
                // one list element.
                m_BuffIconobj[i].GetComponent<SkillInfo>().SetSkill(BuffDebuffList[i]);
			}
		}
	}

}
