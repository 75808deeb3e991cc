/*
 * Shows the player's guild emblem as a back sprite layer and a front one. It polls GuildManager's
 * guild state each frame and rebuilds only when the state changes. When joined, each sprite name
 * comes from an emblem name table indexed by the guild's layer number; in the None state both
 * layers are hidden.
 */
using UnityEngine;

public class GuildPlayerMark : MonoBehaviour
{
	bool m_isGuildJoin = false;
	
	public UISprite m_EmblemLayer_Back;
	public UISprite m_EmblemLayer_Front;
	GuildManager.GuildState m_GuildState = GuildManager.GuildState.None;
	
	void Start ()
	{
		SetEmblem( GuildManager.GetGuildState() );
	}
	
	void Update ()
	{
		if( m_GuildState != GuildManager.GetGuildState() ) {
			SetEmblem( GuildManager.GetGuildState() );
		}
	}
	
	void SetEmblem( GuildManager.GuildState guildState )
	{
		if( guildState == GuildManager.GuildState.JOIN ) {
			m_EmblemLayer_Back.gameObject.SetActive( true );
			m_EmblemLayer_Front.gameObject.SetActive( true );
			m_EmblemLayer_Back.spriteName = EnumDefine.m_EmblemLayer01_Name[ GuildManager.GetGuildEmblemLayer1() ];
			m_EmblemLayer_Front.spriteName = EnumDefine.m_EmblemLayer02_Name[ GuildManager.GetGuildEmblemLayer2() ];
		}
		else if( guildState == GuildManager.GuildState.None ) {
			m_EmblemLayer_Back.gameObject.SetActive( false );
			m_EmblemLayer_Front.gameObject.SetActive( false );
		}
		
		m_GuildState = guildState;
	}

	void OnDestroy()
	{
		m_EmblemLayer_Back = null;
		m_EmblemLayer_Front = null;
	}
}
