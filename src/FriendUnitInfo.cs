using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One hero of a visited player as the player-info reply describes it: job, look, level, worn
/// items, runes, pets and skills, with the guild the player belongs to. basehero is the lobby hero
/// object that shows it.
/// </summary>
public class FriendUnitInfo
{
	public EnumDefine.JobT							JobT				= EnumDefine.JobT.None;
	public _BaseHero								basehero			= null;
	public string									Name				= string.Empty;
	public int										iLv					= 1;
	public int										m_HairIndex			= 1;
	public int										m_FaceIndex			= 1;

	public List<_BaseItem>							eitem				= new List<_BaseItem>();
	public List<_BaseItem>							m_SubPartsInfo		= new List<_BaseItem>();
	public List<_BaseItem>							ecostumeitem		= new List<_BaseItem>();
	public List<_BaseItem>							epetitem			= new List<_BaseItem>();
	public List<_BaseItem>							m_RuneItemInfo		= new List<_BaseItem>();
	public List<PlayerDataManager.SkillInfo>		skillInfo			= new List<PlayerDataManager.SkillInfo>();
	public List<GuildManager.GSkillInfo>			m_GuildSkillInfo	= new List<GuildManager.GSkillInfo>();

	public string									guildName			= string.Empty;
	public int										iguildmMark1		= 0;
	public int										iguildmMark2		= 0;
}
