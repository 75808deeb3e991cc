/*
 * Moves a hero-select camera rig with the main camera target, using the rig's starting world
 * position as the offset. It plays shake and camera clips on child objects and falls back to
 * dedicated idle clips when asked to stop.
 */
using UnityEngine;

public class SelectHeroCamera : MonoBehaviour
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
    /// Rather than stopping, the shake object switches to its shake idle clip, so it keeps its
    /// resting motion.
    /// </summary>
    public void StopShakeAni()
    {
        m_ShakeObj.animation.Play("Ani_CAM_Shake_Idle");
    }

    /// <summary>
    /// A positive fadeTime crossfades into the clip over that many seconds, otherwise it plays at
    /// once.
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

    public void StopAllAni()
    {
        m_ShakeObj.animation.Stop();
        m_Cam.animation.Play("Ani_CAM_HeroSelect_Idle");
    }

    void LateUpdate()
    {
        // The offset captured in Start is added to the target's world position every frame, as
        // long as a target exists.
        if (ObjectManager.m_MainCamTarget != null)
        {
            Vector3 targetPos = ObjectManager.m_MainCamTarget.transform.position;
            targetPos += m_BaseOffset;

            gameObject.transform.position = targetPos;
        }
    }
}
