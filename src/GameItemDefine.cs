/*
 * Static item settings: parallel arrays pair each prefab path with a pool size, here gold with 20.
 */
using UnityEngine;

static public class GameItemDefine
{
	static public string m_PopAniName = "Ani_Item_Pop";
	static public string m_IdleAniName = "Ani_Coin_Idle";

	static public string[] m_ItemSrcPaths = new string[]
	{ 
		"GameItems/PF_GameItem_Gold"
	};

	static public int[] m_ItemPoolSizes = new int[]
	{ 
		20
	};
}
