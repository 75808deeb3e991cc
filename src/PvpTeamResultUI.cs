/*
 * Shows the end-of-match team result. Start sets fixed captions, hides every result slot, sorts
 * the player list by team score, then fills one slot per player with its 1-based rank while
 * finding the local player's position. The headline shows either the top player or the local
 * player, and the flash effect is replayed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpTeamResultUI : MonoBehaviour {
	
	#region Variables
	
	// Edit in the Editor
	public GameObject 	m_FlashBackObj;
	public UILabel 		m_LabelTitle;
	public UILabel 		m_LabelWinnerNum;
	public UILabel 		m_LabelWinnerD;
	public UILabel 		m_LabelWinnerName;
	public UILabel 		m_LabelExitBtn;
	public GameObject[] m_ResultInfoObj; 
	
	#endregion Variables
	
	void Awake ()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelWinnerNum );
		UIHelper.ResetUILabelContent( m_LabelWinnerD );
		UIHelper.ResetUILabelContent( m_LabelWinnerName );
		UIHelper.ResetUILabelContent( m_LabelExitBtn );
	}
	void OnDestroy()
	{
		m_FlashBackObj = null;
		m_LabelTitle = null;
		m_LabelWinnerNum = null;
		m_LabelWinnerD = null;
		m_LabelWinnerName = null;
		m_LabelExitBtn = null;
		
		for(int i = 0 ; i < m_ResultInfoObj.Length ; ++i)
			m_ResultInfoObj[i] = null;
		
		m_ResultInfoObj = null;
	}
	
	void Start () 
	{
		UIHelper.SetContent( m_LabelTitle , 514 , true);
		UIHelper.SetContent( m_LabelWinnerD , 221 , true);
		UIHelper.SetContent( m_LabelExitBtn , 458 , false);

		for(int i = 0 ; i < m_ResultInfoObj.Length ; ++i)
		{
			m_ResultInfoObj[i].SetActive( false );
		}

		List<PlayerDataManager.GamePlayerInfo> curList = PlayerDataManager.GetGamePlayerInfoList();
		// List.Sort reorders the returned list in place, highest score first.
		curList.Sort( SortByPvpTeamScore );
		
		// Stays 0 if the local account is not in the list, so the headline would then show rank 1.
		int myRank = 0;
		
		for(int i = 0 ; i < curList.Count ; ++i)
		{
			if(curList[i].m_AccountId == PlayerDataManager.GetAccountID())
				myRank = i;
		
			m_ResultInfoObj[i].SetActive( true );  // activate result object.
			PvpTeamResult_UnitUI result = m_ResultInfoObj[i].GetComponent<PvpTeamResult_UnitUI>();
			if(result != null)
			{
				result.SetInfo( i + 1 , curList[i]);
			}
		}
		
		if(GeneralDefine.m_bShowPvpVictoryMsg)
		{
			// show the first one as the winner.
			m_LabelWinnerNum.text = "1";
			
			if(curList.Count > 0)
				m_LabelWinnerName.text = curList[0].m_NickName;
			else
				m_LabelWinnerName.text = string.Empty;
		}
		else
		{
			int nMyRank = myRank + 1;
			m_LabelWinnerNum.text = nMyRank.ToString();
			m_LabelWinnerName.text = PlayerDataManager.GetNickName();		
		}
				
		// Flash Active.
		m_FlashBackObj.SetActive(false);
		// Turning the flash object off and then on again makes it pass through enable again even
		// if it was already active.
		m_FlashBackObj.SetActive(true);
	}
	
	public static int SortByPvpTeamScore(PlayerDataManager.GamePlayerInfo t1 , PlayerDataManager.GamePlayerInfo t2)
	{	
		// Null entries sort after all players; equal scores return 0, and List.Sort is not stable,
		// so tied players may come out in either order.
		if( t1 == null && t2 == null ) 
				return 0;
		if( t1 == null ) 
				return 1;
		if(t2 == null ) 
				return -1;
		
		if(t1.m_PvpTeamScore > t2.m_PvpTeamScore) 
			return -1;
		else if(t1.m_PvpTeamScore < t2.m_PvpTeamScore) 
			return 1;
		
		return 0;
	}
	
	public void PushExitBtn()
	{
		// to lobby all equip reload
		ResetScene.LoadLevel("03_LobbyScene" , true);
	}
	
	void Update () 
	{
	
	}
}
