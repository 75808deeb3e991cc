/*
 * Plays a pet skill as a chain of animation clips on the model. Each clip's end raises OnAniEnd,
 * which starts the next clip. Optional timed events forward hit and camera-hit moments as messages
 * to a handler object chosen with SetHandler. The effect goes back to its pool once the chain has
 * run out, or, when a lifetime is set, once the lifetime expires.
 */
using UnityEngine;

public class PetSkillEff : BaseEff
{
    public string[] m_AniNames;
    public string[] m_HitCamAniNames;
    public float[] m_HitCamTimes;
    public string m_HitAniName;
    public float m_HitAniTime;

    protected int m_CurAniIdx;
    protected float m_TotalPlayTime;

    protected GameObject m_HandlerObj;
    protected string m_AniHitHandlerName;
    protected string m_CamHitHandlerName;

    public override void Init(int uid)
    {
        base.Init(uid);

        // Register Animation Event
        m_FBX.SendMessage("SetParent", gameObject);

        m_TotalPlayTime = 0.0f;

        for (int i = 0; i < m_AniNames.Length; i++)
        {
            float len = m_FBX.animation.GetClip(m_AniNames[i]).length;
            RegistAniEvt(m_AniNames[i], "OnAniEnd", len);
            // The total is the sum of all chain clip lengths and is exposed through
            // GetTotalPlayTime.
            m_TotalPlayTime += len;
        }

        // An empty hit clip name means no hit event is registered.
        if (m_HitAniName.Length > 0)
        {
            RegistAniEvt(m_HitAniName, "OnAniHit", m_HitAniTime);
        }

        // Camera-hit names and times are paired by index, so both arrays need the same length.
        if (m_HitCamAniNames.Length != m_HitCamTimes.Length)
        {
            Debug.LogError("No match HitCamNiNames and HitCamTimes");
        }

        for (int i = 0; i < m_HitCamAniNames.Length; i++)
        {
            RegistAniEvt(m_HitCamAniNames[i], "OnCamHit", m_HitCamTimes[i]);
        }
    }

    public float GetTotalPlayTime()
    {
        return m_TotalPlayTime;
    }

    public void SetHandler(GameObject handlerObj, string aniHitFunc, string camHitFunc)
    {
        m_HandlerObj = handlerObj;
        m_AniHitHandlerName = aniHitFunc;
        m_CamHitHandlerName = camHitFunc;
    }

    public override void Enable(Vector3 pos)
    {
        base.Enable(pos);

        // Stops every animation left over from a previous use before starting the chain from clip
        // 0.
        for (int i = 0; i < m_Animations.Length; i++)
        {
            m_Animations[i].Stop();
        }

        m_CurAniIdx = 0;
        PlayAni(m_AniNames[m_CurAniIdx], 0, false, 1.0f);
    }

    protected override void CheckDisable(float delta)
    {
        // 파티클 시스템이 끝났으면 Disalbe시킨다.
        bool isAlive = false;
        for (int i = 0; i < m_PSystems.Length; i++)
        {
            if (m_PSystems[i].IsAlive())
            {
                isAlive = true;
                break;
            }
        }

        // While chain clips remain, the effect stays active. Once OnAniEnd has moved past the last
        // clip, it may be paid back.
        if (m_CurAniIdx >= m_AniNames.Length)
        {
            isAlive = false;
        }
        else
        {
            // Chain is still playing, so the effect stays out of the pool.
            isAlive = true;
        }

        // A positive m_LifeTimeMax overrides the chain check: the effect lives exactly until the
        // timer reaches it.
        if (m_LifeTimeMax > 0)
        {
            m_LifeTimer += delta;

            if (m_LifeTimer >= m_LifeTimeMax)
            {
                isAlive = false;
            }
            else
            {
                isAlive = true;
            }
        }

        if (false == isAlive)
        {
            // Story effects and ordinary effects are paid back to separate pools.
            if (m_bStoryEff)
            {
                ObjectManager.PayBackStoryEff(m_Id, gameObject);
            }
            else
            {
                ObjectManager.PayBackEff(m_Id, gameObject);
            }
        }
    }

    // animation event message
    public void OnAniEnd()
    {
        m_CurAniIdx++;
        // After the last clip the index ends equal to the clip count, which is the condition
        // CheckDisable waits for.
        if (m_CurAniIdx < m_AniNames.Length)
        {
            PlayAni(m_AniNames[m_CurAniIdx], 0, true, 1.0f);
        }
    }

    public void OnCamHit()
    {
        // Without a handler set, hit events are dropped. The handler's method is found by the name
        // given to SetHandler.
        if (m_HandlerObj != null)
        {
            m_HandlerObj.SendMessage(m_CamHitHandlerName);
        }
    }

    public void OnAniHit()
    {
        if (m_HandlerObj != null)
        {
            m_HandlerObj.SendMessage(m_AniHitHandlerName);
        }
    }
}
