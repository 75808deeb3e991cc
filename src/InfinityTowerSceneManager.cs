/*
 * Switches the infinity tower scene between its Game and Result child objects. Init finds both
 * under _InfinityTowerScene, deactivates them and resets the state to None, and it must run before
 * ChangeProcess. ChangeProcess first ends the current process (ProcessEnd message, then
 * deactivate), then starts the new one (activate, then ProcessStart message).
 */
using UnityEngine;

public static class InfinityTowerSceneManager
{
	public enum eProcess
	{
        None    = -1,
		Min		= 1,
		Game	= 1,
		Result	= 2,
		Max		= 3
	}
	
	static GameObject[] m_Processes = null;

    static eProcess m_CurProcess = eProcess.None;
    public static eProcess GetCurProcess() { return m_CurProcess; }
	
	// Use this for initialization
	public static void Init()
	{
		// The array is sized to Max (3) and indexed by enum value, so index 0 stays empty, Game
		// uses 1 and Result uses 2.
		m_Processes = new GameObject[ (int)eProcess.Max ];
		
		m_Processes[ (int)eProcess.Game ]		= GameObject.Find( "_InfinityTowerScene" ).transform.FindChild( "_InfinityTowerScene_Game" ).gameObject;
		m_Processes[ (int)eProcess.Result ]		= GameObject.Find( "_InfinityTowerScene" ).transform.FindChild( "_InfinityTowerScene_Result" ).gameObject;

		for( int i = (int)eProcess.Min; i < (int)eProcess.Max; ++i )
		{
			m_Processes[ i ].SetActive( false );
		}

        m_CurProcess = eProcess.None;
	}
	
	public static void ChangeProcess( eProcess process )
	{
		if( m_CurProcess != eProcess.None )
			ProcessEnd( m_CurProcess );
		
		ProcessStart( process );

        m_CurProcess = process;
	}
	
	static void ProcessStart( eProcess process )
	{
		m_Processes[ (int)process ].SetActive(true);
		m_Processes[ (int)process ].SendMessage( "ProcessStart" );
	}

	static void ProcessEnd( eProcess process )
	{
		m_Processes[ (int)process ].SendMessage( "ProcessEnd" );
		m_Processes[ (int)process ].SetActive(false);
	}

    public static void StageClear()
    {        
        ChangeProcess( eProcess.Result );
    }
}
