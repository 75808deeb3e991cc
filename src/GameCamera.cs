/*
 * Keeps the gameplay camera rig at the main camera target plus an offset and plays shake, camera
 * and lens animations on separate child objects. Each LateUpdate runs in a set order: cinema/town
 * mode stops all movement, an active offset blend (SetCamMod) moves m_BaseOffset and m_BaseRot a
 * step, and then the rig is placed at the target unless focus-in has taken over. SetCinemaMode and
 * SetTownMode share one flag and one set of backup fields. Each call with true must be followed by
 * a call with false before the next true.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public GameObject m_ShakeObj; // 흔들릴 대상
    public GameObject m_CamLensObj; // 카메라 렌즈

    /// <summary>
    /// World-space offset from the camera target. Start seeds it from localPosition, but LateUpdate
    /// adds it to the target's world position.
    /// </summary>
    private Vector3 m_BaseOffset;
    private Quaternion m_BaseRot;
    private Camera m_Cam;
    private bool m_bFocusIn;

    // 흔드리지 않게 모드 변경시 사용.
    private bool m_bCinemaMode;
    private Vector3 m_BackupPos;
    private Quaternion m_BackupRot;

    // 카메라 보정 수치.
    private bool m_bCamMod;
    private float m_CamModTimer;
    private float m_CamModTimeMax;
    private Vector3 m_SrcCamModPos;
    private Vector3 m_DestCamModPos;
    private Quaternion m_SrcCamModRot;
    private Quaternion m_DestCamModRot;
    private Vector3 m_BackupTg;

    void Start()
    {
        m_BaseOffset = gameObject.transform.localPosition;
        m_BaseRot = gameObject.transform.localRotation;
        // The camera is looked up among children, so PlayCamAni, StopCamAni and StopAllAni need a
        // child Camera with an Animation component.
        m_Cam = gameObject.GetComponentInChildren<Camera>();
        m_bFocusIn = false;
        m_bCamMod = false;
        m_bCinemaMode = false;
    }

    public void SetBaseOffset(Vector3 baseOffset)
    {
        m_BaseOffset = baseOffset;
    }

    public void SetBaseRot(Quaternion baseRot)
    {
        m_BaseRot = baseRot;
        gameObject.transform.localRotation = m_BaseRot;
    }

    /// <summary>
    /// Blends from the current offset and rotation to the given ones over time seconds, driven by
    /// UpdateCamMod. A time of 0 or less snaps on the next LateUpdate, because the timer check
    /// passes at once.
    /// </summary>
    public void SetCamMod(Vector3 baseOffset, Quaternion baseRot, float time)
    {
        m_bCamMod = true;
        m_CamModTimer = 0.0f;
        m_CamModTimeMax = time;
        m_SrcCamModPos = m_BaseOffset;
        m_DestCamModPos = baseOffset;
        m_SrcCamModRot = m_BaseRot;
        m_DestCamModRot = baseRot;
    }

    public void PlayShakeAni(string aniName)
    {
        // Stopping first makes a repeated request restart the clip from its first frame.
        m_ShakeObj.animation.Stop(aniName);
        m_ShakeObj.animation.Play(aniName);
    }

    public void PlayCamAni(string aniName)
    {
        m_Cam.animation.Play(aniName);
    }

    public void PlayLensAni(string aniName)
    {
        m_CamLensObj.animation.CrossFade(aniName, 0.2f);
    }

    public void StopShakeAni()
    {
        m_ShakeObj.animation.Stop();
        // Resets the shake object to an identity local transform so no pose from a stopped clip
        // stays on the rig.
        m_ShakeObj.transform.localPosition = Vector3.zero;
        m_ShakeObj.transform.localRotation = Quaternion.identity;
        m_ShakeObj.transform.localScale = Vector3.one;
    }

    public void StopCamAni()
    {
        m_Cam.animation.Stop();
    }

    public void StopAllAni()
    {
        StopShakeAni();

        // The idle clip depends on the scene, so after StopAllAni the camera returns to the lobby
        // or in-game idle motion.
        if (PlayHelper.IsLobbyScene() == true)
        {
            m_Cam.animation.Play("Ani_CAM_LobbyIdle");
        }
        else
        {
            m_Cam.animation.Play("Ani_CAM_Idle");
        }
    }

    public void SetCinemaMode(bool flag)
    {
        m_bCinemaMode = flag;
        // 수행: 트랜스폼 수정.
        if (m_bCinemaMode)
        {
            // The current pose is saved so that SetCinemaMode(false) can restore it. A second true
            // in a row would save the already zeroed pose.
            m_BackupPos = gameObject.transform.localPosition;
            m_BackupRot = gameObject.transform.localRotation;

            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
        }
        else
        {
            gameObject.transform.localPosition = m_BackupPos;
            gameObject.transform.localRotation = m_BackupRot;
        }
    }
	
	public void SetTownMode(bool flag)
    {
        m_bCinemaMode = flag;
        // 수행: 트랜스폼 수정.
        if (m_bCinemaMode)
        {
            m_BackupPos = gameObject.transform.localPosition;
            m_BackupRot = gameObject.transform.localRotation;
			// Town mode also saves the target's world position, and the false branch writes it
			// back, so the target returns to where it was.
			m_BackupTg = ObjectManager.m_MainCamTarget.transform.position;

            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
        }
        else
        {
            gameObject.transform.localPosition = m_BackupPos;
            gameObject.transform.localRotation = m_BackupRot;
			ObjectManager.m_MainCamTarget.transform.position = m_BackupTg;
        }
    }


    public void SetFocusIn(Vector3 pos, Vector3 dir)
    {
        m_bFocusIn = true;

        // The view direction is turned 10 degrees around the up axis before use. The rig is then
        // put 5 units out along it, facing back toward pos.
        dir = (Quaternion.AngleAxis(-10.0f, Vector3.up) * dir);

        Vector3 newPos = pos + (dir * 5.0f);
        Quaternion newDir = Quaternion.LookRotation(-dir);
        gameObject.transform.localRotation = newDir;
        gameObject.transform.localPosition = newPos;
    }

    public void SetFocusOut()
    {
        m_bFocusIn = false;
        // Only the rotation is restored here. The position comes back on the next LateUpdate, once
        // the target-follow branch runs again.
        gameObject.transform.localRotation = m_BaseRot;
    }

    void LateUpdate()
    {
        // Cinema/town mode freezes the rig completely. Offset blending is paused as well, and its
        // timer does not advance.
        if (m_bCinemaMode)
        {
            return;
        }

        // 카메라 보정 적용
        if (m_bCamMod)
        {
            UpdateCamMod(Time.deltaTime);
        }

        // During focus-in the rig keeps the pose SetFocusIn gave it instead of following the
        // target.
        if (ObjectManager.m_MainCamTarget != null && m_bFocusIn == false)
        {
            Vector3 targetPos = ObjectManager.m_MainCamTarget.transform.position;
            targetPos += m_BaseOffset;

            gameObject.transform.position = targetPos;
        }
    }

    void UpdateCamMod(float delta)
    {
        m_CamModTimer += delta;
        // Once the timer reaches the duration, the destination values are written exactly, so the
        // blend ends on the requested pose and not on the last lerp step.
        if (m_CamModTimer >= m_CamModTimeMax)
        {
            m_CamModTimer = 0.0f;
            m_bCamMod = false;

            // hard set
            m_BaseOffset = m_DestCamModPos;
            m_BaseRot = m_DestCamModRot;
            gameObject.transform.localRotation = m_BaseRot;
            return;
        }

        // Example: with time 0.5 and 0.25 s elapsed, progress is 0.5, giving the midpoint of both
        // the offset and the rotation.
        float progress = (m_CamModTimer / m_CamModTimeMax);
        m_BaseOffset = Vector3.Lerp(m_SrcCamModPos, m_DestCamModPos, progress);
        m_BaseRot = Quaternion.Lerp(m_SrcCamModRot, m_DestCamModRot, progress);
        gameObject.transform.localRotation = m_BaseRot;
    }
}
