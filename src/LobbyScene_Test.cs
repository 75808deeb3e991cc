/*
 * Two test handlers each load a named scene through ResetScene.LoadLevel with true; Start and
 * Update are empty.
 */
using UnityEngine;

public class LobbyScene_Test : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void PushGameSceneTest()
    {
        ResetScene.LoadLevel("GameScene_Test", true);
    }

    public void PushLobbySceneTest()
    {
        ResetScene.LoadLevel("03_LobbyScene_Test", true);
    }
}
