/*
 * Runs BattleManager.Update each frame while the Game object is active.
 */
using UnityEngine;

public class InfinityTowerScene_Game : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}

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
