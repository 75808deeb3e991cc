/*
 * Holds one player's account, appearance, level, guild and equipment data for the town, plus the
 * position, hero and controller bound to it once shown there. The constructor fills every
 * equipment slot with an empty item, so no slot is null after construction, and the finalizer
 * clears them again.
 */
using UnityEngine;

public class TownPlayerInfo
{
    public uint m_AccountId;

    public EnumDefine.JobT m_JobT;

    public int m_HairIndex;
    public int m_FaceIndex;

    public bool m_bShowProfile;
    public string m_ProfilePath;

    public int m_Lv;
    public string m_NickName;

    public int m_GuildID;

    public string m_GuildName;
    public int m_GuildEmblemLayer1;
    public int m_GuildEmblemLayer2;

    /// <summary>
    /// Nine equipment slots and six costume slots; the constructor and finalizer loops use the
    /// literal counts 9 and 6, so resizing either array means changing those loops too.
    /// </summary>
    public _BaseItem[] m_EquipInfo = new _BaseItem[9];

    public _BaseItem[] m_CostumeEquipInfo = new _BaseItem[6];
    public _BaseItem[] m_PetEquipInfo = new _BaseItem[GeneralDefine.m_PetEquipCountMax];

    // town
    public Vector3 m_Position;
    public _BaseHero m_Hero;
    public TownUserHeroCtrl m_Ctrl;

    public TownPlayerInfo()
    {
        m_HairIndex = 1;
        m_FaceIndex = 1;
        for (int i = 0; i < 9; ++i)
        {
            m_EquipInfo[i] = new _BaseItem();
        }
        for (int i = 0; i < 6; ++i)
        {
            m_CostumeEquipInfo[i] = new _BaseItem();
        }
        // This loop runs on Length, so the pet slots follow GeneralDefine.m_PetEquipCountMax
        // without a separate count.
        for (int i = 0; i < m_PetEquipInfo.Length; i++)
        {
            m_PetEquipInfo[i] = new _BaseItem();
        }

        m_GuildName = string.Empty;

        m_GuildEmblemLayer1 = 0;
        m_GuildEmblemLayer2 = 0;

        m_Hero = null;
        m_Ctrl = null;
        m_Position = Vector3.zero;
    }
    ~TownPlayerInfo()
    {
        m_Hero = null;
        m_Ctrl = null;
        m_Position = Vector3.zero;
        for (int i = 0; i < 9; ++i)
        {
            m_EquipInfo[i] = null;
        }
        for (int i = 0; i < 6; ++i)
        {
            m_CostumeEquipInfo[i] = null;
        }
        for (int i = 0; i < m_PetEquipInfo.Length; i++)
        {
            m_PetEquipInfo[i] = null;
        }
    }
}
