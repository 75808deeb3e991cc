/*
 * Static store for the local player's guild. It holds basic guild fields, set from outside through
 * getter and setter pairs, a list of guild skill levels keyed by id, and the account ids of sub
 * masters. The role checks combine this data with PlayerDataManager: the master is matched by
 * nickname and sub masters by account id, and both checks need the state to be JOIN. SetGuildState
 * also reports membership to TapjoyHelper as "1" or "0". Reset returns every field to its initial
 * value and empties both lists.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GuildManager
{
	/// <summary>
	/// NOTJOIN shares the value 0 with Min, so the Min used as the initial and Reset state means
	/// NOTJOIN. JOIN is 1, REQUEST is 2 and Max is 3.
	/// </summary>
	public enum GuildState : int
	{
		None = -1,
		Min = 0,

		NOTJOIN	= 0,					// 미가입
		JOIN,							// 가입
		REQUEST,						// 가입신청

		Max
	}

	/// <summary>
	/// Here NORMAL has no explicit value and follows Min, so NORMAL is 1, ENTRUST 2, PVPGUILDENTRY
	/// 3 and Max 4. None (-1) is the stored default.
	/// </summary>
	public enum RequestGuildMemberT : int
	{
		None = -1,
		Min = 0,

		NORMAL,							// (일반)멤버 선택
		ENTRUST,						// 위임(길드장 위임)
		PVPGUILDENTRY,					// PVPGuild 에서 씀

		Max
	}

	/// <summary>
	/// One guild skill entry. The constructor and Reset set both id and level to -1, while
	/// GetSkillInfo and ResetSkillInfo use level 0.
	/// </summary>
	public class GSkillInfo
	{
		public int	m_Id;
		public int	m_Lv;

		public GSkillInfo()
		{
			m_Id = -1;
			m_Lv = -1;		//학습X
		}

		public void Reset()
		{
			m_Id = -1;
			m_Lv = -1;
		}
	}

	/// <summary>
	/// Data for one guild member row. The profile texture and its load step are private and reached
	/// only through the accessors below.
	/// </summary>
	public class GMember
	{
		public int					m_AccountId;
		public string				m_ProfilePath;
		private EnumDefine.LoadStepT m_TexLoadStep;
		private Texture2D			m_ProfileTexture2D;
		public bool					m_ShowProfile = false;
		public string				m_KakaoName;
		public string				m_Name;
		public EnumDefine.JobT		m_JobT;
		public int					m_Level;
		public int					m_PvpLevel = 1;
		public int					m_LastConnectSec;
		public int					m_OnOff;
		public bool					m_MessageBlocked;
		public int					m_GuildExp;
		public int					m_GuildFundNum;

		public GMember()
		{
		}

		public EnumDefine.LoadStepT GetTexLoadStep()
		{
			return m_TexLoadStep;
		}
		public void SetTexLoadStep(EnumDefine.LoadStepT step)
		{
			m_TexLoadStep = step;
		}

		public Texture2D GetProfileTexture()
		{
			return m_ProfileTexture2D;
		}
		public void SetProfileTexture(Texture2D tex)
		{
			m_ProfileTexture2D = tex;
		}

	}

	/// <summary>
	/// Entries are keyed by m_Id. SetSkillInfo and GetSkillInfo look an id up before adding it, so
	/// together they add at most one entry per id.
	/// </summary>
	private	static List<GuildManager.GSkillInfo> m_SkillList					= new List<GuildManager.GSkillInfo>();
	/// <summary>
	/// SetSubMasterAccountList replaces this by reference, so after that call this field is the
	/// caller's own list.
	/// </summary>
	private static List<int> m_SubMasterAccountList = new List<int>();					// 길드 부장 계정아이디 목록

	private static GuildManager.GuildState m_GuildState				= GuildManager.GuildState.Min;
	private static int m_ID											= 0;
	private static string m_MasterName							= string.Empty;
	private static string m_Name									= string.Empty;
	private static int m_Lv											= 0;
	private static int m_Exp										= 0;
	private static int m_Ranking									= 0;
	private static int m_EmblemLayer1								= 0;		// 길드 마크
	private static int m_EmblemLayer2								= 0;		// 길드 마크
	private static string m_TitleMsg							= string.Empty;
	private static int m_CurMemberNum								= 0;
	private static int m_MaxMemberNum								= 0;
	private static int m_SkillPointRemain							= 0;
	private static int m_SkillPointUsed								= 0;
	private static int m_MyGuildExp									= 0;		// 길드 기여도 (보유)
	private static int m_RemainGuildEnergy							= 0;
	private static double m_TotalGuildFundNum						= 0;		// 길드 자원 (보유)
	private static GuildManager.RequestGuildMemberT m_RequestGuildMemberT	= GuildManager.RequestGuildMemberT.None;
	private static EnumDefine.GuildMemberT	m_MemberT				= EnumDefine.GuildMemberT.None;

	public static GuildManager.GuildState GetGuildState()
	{
		return m_GuildState;
	}

	public static void SetGuildID(int id)
	{
		m_ID = id;
	}

	public static int GetGuildID()
	{
		return m_ID;
	}

	public static void SetGuildMasterName(string name)
	{
		m_MasterName = name;
	}

	public static string GetGuildMasterName()
	{
		return m_MasterName;
	}

	public static void SetGuildName(string name)
	{
		m_Name = name;
	}
	public static string GetGuildName()
	{
		return m_Name;
	}
	public static void SetGuildLevel(int lv)
	{
		m_Lv = lv;
	}
	public static int GetGuildLevel()
	{
		return m_Lv;
	}
	public static void SetGuildExp(int exp)
	{
		m_Exp = exp;
	}
	public static int GetGuildExp()
	{
		return m_Exp;
	}
	public static void SetGuildRanking(int ranking)
	{
		m_Ranking = ranking;
	}
	public static int GetGuildRanking()
	{
		return m_Ranking;
	}
	public static void SetGuildEmblemLayer1(int index)		// 길드 마크
	{
		m_EmblemLayer1 = index;
	}
	public static int GetGuildEmblemLayer1()				// 길드 마크
	{
		return m_EmblemLayer1;
	}
	public static void SetGuildEmblemLayer2(int index)		// 길드 마크
	{
		m_EmblemLayer2 = index;
	}
	public static int GetGuildEmblemLayer2()				// 길드 마크
	{
		return m_EmblemLayer2;
	}
	public static void SetGuildTitleMsg(string msg)
	{
		m_TitleMsg = msg;
	}
	public static string GetGuildTitleMsg()
	{
		return m_TitleMsg;
	}
	public static void SetCurMemberNum(int num)
	{
		m_CurMemberNum = num;
	}
	public static int GetCurMemberNum()
	{
		return m_CurMemberNum;
	}
	public static void SetMaxMemberNum(int num)
	{
		m_MaxMemberNum = num;
	}
	public static int GetMaxMemberNum()
	{
		return m_MaxMemberNum;
	}
	public static void SetGuildFundNum(double num)
	{
		m_TotalGuildFundNum = num;
	}
	public static double GetGuildFundNum()
	{
		return m_TotalGuildFundNum;
	}
	public static void SetRemainSkillPoint(int remain)
	{
		m_SkillPointRemain = remain;
	}
	public static int GetRemainSkillPoint()
	{ 
		return m_SkillPointRemain;
	}
	public static void SetUsedSkillPoint(int used)
	{
		m_SkillPointUsed = used;
	}
	public static int GetUsedSkillPoint()
	{ 
		return m_SkillPointUsed;
	}

	public static void SetMemberT(EnumDefine.GuildMemberT memberT)
	{
		m_MemberT = memberT;
	}

	public static EnumDefine.GuildMemberT GetMemberT()
	{
		return m_MemberT;
	}

	public static void SetMyGuildExp(int myExp)
	{
		m_MyGuildExp = myExp;
	}

	public static int GetMyGuildExp()
	{
		return m_MyGuildExp;
	}

	public static void SetRemainGuildEnergy(int remainValue)
	{
		m_RemainGuildEnergy = remainValue;
	}

	public static int GetRemainGuildEnergy()
	{
		return m_RemainGuildEnergy;
	}

	/// <summary>
	/// Stores the given list itself, not a copy. Later changes by either side, including the Clear
	/// in Reset, affect both.
	/// </summary>
	public static void SetSubMasterAccountList(List<int> list)
	{
		m_SubMasterAccountList = list;
	}

	/// <summary>
	/// Returns the live list, so any caller that modifies it changes the stored data.
	/// </summary>
	public static List<int> GetSubMasterAccountList()
	{
		return m_SubMasterAccountList;
	}

	public static void SetRequestGuildMemberType(RequestGuildMemberT type)
	{
		m_RequestGuildMemberT = type;
	}
	public static RequestGuildMemberT GetRequestGuildMemberType()
	{
		return m_RequestGuildMemberT;
	}

	/// <summary>
	/// Returns the live skill list, not a copy.
	/// </summary>
	public static List<GuildManager.GSkillInfo> GetGuildSkillListInfo()
	{
		return m_SkillList;
	}


	public static void Reset()
	{
		m_GuildState			= GuildManager.GuildState.Min;
		m_ID					= 0;
		m_MasterName			= string.Empty;
		m_Name					= string.Empty;
		m_Lv					= 0;
		m_Exp					= 0;
		m_Ranking				= 0;
		m_EmblemLayer1			= 0;
		m_EmblemLayer2			= 0;
		m_TitleMsg				= string.Empty;
		m_CurMemberNum			= 0;
		m_MaxMemberNum			= 0;
		m_SkillPointRemain		= 0;
		m_SkillPointUsed		= 0;
		m_MyGuildExp			= 0;
		m_RemainGuildEnergy		= 0;
		m_TotalGuildFundNum		= 0;
		m_RequestGuildMemberT	= GuildManager.RequestGuildMemberT.None;
		m_MemberT = EnumDefine.GuildMemberT.None;
		// Entries are zeroed and then the list is cleared. The list cleared is whichever instance
		// SetSubMasterAccountList stored last.
		for (int i = 0; i < m_SubMasterAccountList.Count; i++)				// 부장 사용
		{
			m_SubMasterAccountList[i] = 0;
		}
		m_SubMasterAccountList.Clear();										// 부장 사용
		for (int i = 0; i < m_SkillList.Count; i++)
		{
			m_SkillList[i] = null;
		}
		m_SkillList.Clear();
	}

	public static void ClearSkillList()
	{
		for( int i=0; i<m_SkillList.Count; ++i )
		{
			m_SkillList[i] = null;
		}
		m_SkillList.Clear();
	}

	/// <summary>
	/// Updates the first entry with this id or appends a new one. For example, calling
	/// SetSkillInfo(5, 2) twice leaves one entry for id 5 at level 2.
	/// </summary>
	public static void SetSkillInfo(int id, int lv)
	{
		GuildManager.GSkillInfo info = m_SkillList.Find(x => x.m_Id == id);

		if (info == null)
		{
			GuildManager.GSkillInfo newInfo = new GuildManager.GSkillInfo();
			newInfo.m_Id = id;
			newInfo.m_Lv = lv;
			m_SkillList.Add(newInfo);
		}
		else
		{
			info.m_Id = id;
			info.m_Lv = lv;
		}
	}

	/// <summary>
	/// A missing id is added at level 0 and returned, so a lookup never returns null but can grow
	/// the list.
	/// </summary>
	public static GuildManager.GSkillInfo GetSkillInfo(int id)
	{
		GuildManager.GSkillInfo info = m_SkillList.Find(x => x.m_Id == id);

		if (info == null)
		{
			GuildManager.GSkillInfo newInfo = new GuildManager.GSkillInfo();
			newInfo.m_Id = id;
			newInfo.m_Lv = 0;
			m_SkillList.Add(newInfo);
			return newInfo;
		}
		return info;
	}

	/// <summary>
	/// Keeps every entry and its id and sets only the levels to 0, unlike ClearSkillList, which
	/// removes the entries.
	/// </summary>
	public static void ResetSkillInfo()
	{
		for (int i = 0; i < m_SkillList.Count; ++i)
		{
			m_SkillList[i].m_Lv = 0;
		}
	}

	/// <summary>
	/// Compares the player's nickname with the stored master name as strings. Outside JOIN it
	/// returns false whatever the name.
	/// </summary>
	public static bool IsGuildMaster()
	{
		if (GetGuildState() == GuildState.JOIN)
		{
			if (PlayerDataManager.GetNickName() == m_MasterName)
			{
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Scans the whole list without stopping at a match. It returns true only when the state is
	/// JOIN and the player's account id is in the list.
	/// </summary>
	public static bool IsSubGuildMaster()
	{
		bool bIsSubMaster = false;
		for (int i = 0; i < GetSubMasterAccountList().Count; ++i)		// 부장 추가
		{
			if (GetGuildState() == GuildState.JOIN)
			{
				if (GetSubMasterAccountList()[i] == PlayerDataManager.GetAccountID())
				{
					bIsSubMaster = true;
				}
			}
		}
		return bIsSubMaster;
	}
	/// <summary>
	/// Checks only whether the given account id is in the list, without looking at the guild state.
	/// </summary>
	public static bool IsSubGuildMaster(int Accout)
	{
		bool bIsSubMaster = false;
		for (int i = 0; i < GetSubMasterAccountList().Count; ++i)		// 부장 추가
		{
			if (GetSubMasterAccountList()[i] == Accout)
			{
				bIsSubMaster = true;
			}
		}
		return bIsSubMaster;
	}

	/// <summary>
	/// The cohort value depends only on whether the new state is JOIN. NOTJOIN, REQUEST and None
	/// all send "0".
	/// </summary>
	public static void SetGuildState(GuildManager.GuildState state)
	{
		m_GuildState = state;

		if( m_GuildState == GuildManager.GuildState.JOIN )
		{
			TapjoyHelper.SetUserCohortVariable(TapjoyHelper.CohortT.GUILD, "1");
		}
		else
		{
			TapjoyHelper.SetUserCohortVariable(TapjoyHelper.CohortT.GUILD, "0");
		}
	}

	/// <summary>
	/// Returns false when FileManager has no data for the authority type. Otherwise it compares
	/// enum values and returns true only when the data's MemberLevel is strictly below the player's
	/// m_MemberT, so equal values give false.
	/// </summary>
	public static bool AuthorityCheck(EnumDefine.GuildAuthorityT type)
	{
		GuildMemberAuthorityInfoData Data = FileManager.GetGuildMemberAuthorityInfoData(type);
		if (Data == null)
		{
			return false;
		}

		if (Data.MemberLevel < m_MemberT)
		{
			return true;
		}
		return false;
	}
}
