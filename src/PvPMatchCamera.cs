/*
 * Keeps a PvP match camera rig at the main camera target, shifted by the rig's starting world
 * position used as an offset. It also plays shake and camera animations on a child object and on
 * the child camera.
 */
using UnityEngine;

public class PvPMatchCamera : MonoBehaviour
{
    public GameObject m_ShakeObj; // 흔들릴 대상

    private Vector3 m_BaseOffset;
    private Camera m_Cam;

    void Start()
    {
        m_BaseOffset = gameObject.transform.position;
        m_Cam = gameObject.GetComponentInChildren<Camera>();
    }

    public void PlayShakeAni(string aniName)
    {
        m_ShakeObj.animation.Stop(aniName);
        m_ShakeObj.animation.Play(aniName);
    }

    /// <summary>
    /// A positive fadeTime blends into the clip over that many seconds. Zero or less switches to it
    /// at once.
    /// </summary>
    public void PlayCamAni(string aniName, float fadeTime = 0.0f)
    {
        if (fadeTime > 0)
        {
            m_Cam.animation.CrossFade(aniName, fadeTime);
        }
        else
        {
            m_Cam.animation.Play(aniName);
        }
    }

    /// <summary>
    /// Stops the shake and puts the camera back on its idle clip.
    /// </summary>
    public void StopAllAni()
    {
        m_ShakeObj.animation.Stop();
        m_Cam.animation.Play("Ani_CAM_Idle");
    }

    void LateUpdate()
    {
        // With no camera target set, the rig stays where it last was.
        if (ObjectManager.m_MainCamTarget != null)
        {
            Vector3 targetPos = ObjectManager.m_MainCamTarget.transform.position;
            targetPos += m_BaseOffset;
			
            gameObject.transform.position = targetPos;
        }
    }
}
