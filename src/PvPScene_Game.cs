using UnityEngine;

/// <summary>
/// Game process of the PvP scene ("_PvPScene_Game"): runs the battle clocks while the match is
/// played. The clear check triggers end the match.
/// </summary>
public class PvPScene_Game : MonoBehaviour
{
	public void ProcessStart()
	{
	}

	public void ProcessEnd()
	{
	}

	void Update()
	{
		BattleManager.Update();
	}
}
