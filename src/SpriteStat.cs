/*
 * Holds the types for a state machine: a parameter bag passed when a state is entered, a set of
 * enter, exit and update callbacks, and fixed-size stat arrays.
 */
using UnityEngine;

public class StateParam
{
	// State ids given to ChangeState by objects that name them here (_BaseCharacter.eState).
	public enum eState
	{
		Idle = 3,
		Die = 13,
	}

	public int iValue1;
	public float fValue1;
	public Vector3 vValue1;
	public bool bValue1;
}

public class StateFunc
{
	public delegate void EnterFunc( StateParam param );
	public EnterFunc enterFunc;

	public delegate void ExitFunc( );
	public ExitFunc exitFunc;

	public delegate void UpdateFunc( float delta );
	public UpdateFunc updateFunc;
}

public class CharStat
{
	public int[] GrowthEnc = new int[1];
	public string[] BaseStr = new string[8];
	public string[] OptStr = new string[222];
}
