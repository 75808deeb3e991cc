/*
 * Static helper that spawns pooled visual effects through ObjectManager, either at a world
 * position or parented under the UI camera, and returns them to the matching pool when they are
 * stopped. Reset is meant to run once a scene is loaded. It drops queued effects and caches
 * particle systems from named scene objects, which PlayHeroSkillEff, PlayAttackedEff and
 * PlayFlashEff later replay. ReserveEff queues delayed effects that Update counts down and fires
 * through PlayEff, so Update has to be called every frame. Lobby aura effects are kept in two
 * fields so the Stop methods can pause what the Play methods started.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One queued delayed effect, created by ReserveEff and consumed by Update. Its delay is reduced by
/// the delta passed to Update, and a negative sndId means no sound is played with it.
/// </summary>
public class ReserveEffInfo
{
	public float		delay;
	public int			effId;
	public Vector3		pos;
	public float		lifeTimeMax;

	public int		sndId;

	public ReserveEffInfo()
	{
	}
}

public static class FxManager
{
	private static ParticleSystem[]			m_SkillEff;
	private static ParticleSystem[]			m_AttackedEff;
	private static ParticleSystem[]			m_FlashEff;
	private static GameObject				m_LeftHeroSlotEff;
	private static GameObject				m_RightHeroSlotEff;

    private static bool						m_bInit = false;

    /// <summary>
    /// Pending delayed effects. Update removes each entry in the same call in which its delay
    /// reaches zero or below.
    /// </summary>
    private static List<ReserveEffInfo>		m_ReserveEffInfos = new List<ReserveEffInfo>();

    // Effects shared by the buff and debuff objects (ids into EffDefine.m_EffSrcPaths).
    public static int						m_DefWeaponToXBuffEff = 14;		// 무기 속성 버프 걸림
    public static int						m_StunEff = 171;				// 기절
    public static int						m_CantMoveEff = 218;			// 공포: 이동 불가
    public static int						m_HealReducedEff = 219;			// 회복 감소
    public static int						m_WeaponToFire = 220;			// 무기 화염 속성
    public static int						m_WeaponToIce = 221;			// 무기 냉기 속성
    public static int						m_WeaponToPoison = 222;			// 무기 독 속성
    public static int						m_WeaponToThunder = 223;		// 무기 전격 속성


    /// <summary>
    /// Only sets m_bInit, and every later call returns early with no further effect.
    /// </summary>
    public static void Init()
	{
		if( m_bInit )
		{
			return;
		}

		m_bInit = true;
	}

	/// <summary>
	/// A cached array is replaced only when its named object exists in the current scene; otherwise
	/// it keeps its previous value. The aura references are dropped without pausing the effects or
	/// returning them to a pool.
	/// </summary>
	public static void Reset()
	{
		m_ReserveEffInfos.Clear();

		GameObject obj = GameObject.Find("PF_Eff_CH_SkillStart");
		if( obj )
		{
			m_SkillEff = obj.GetComponentsInChildren<ParticleSystem>();
		}
		
		obj = GameObject.Find("PF_Eff_CH_Attacked");
		if( obj )
		{
			m_AttackedEff = obj.GetComponentsInChildren<ParticleSystem>();
		}

		obj = GameObject.Find("PF_Eff_FlashBack");
		if( obj )
		{
			m_FlashEff = obj.GetComponentsInChildren<ParticleSystem>();
		}

		m_LeftHeroSlotEff = null;
		m_RightHeroSlotEff = null;
	}

	public static void PlayCotentsOpenEff(int textId)
	{
		// Plays sound 169 and story effect 58 as a 2D effect for 3 seconds, then passes textId to
		// the ContentsOpenEff component on the spawned object.
		SndManager.PlaySnd(169);
		GameObject obj = PlayStoryEff2D(58, 3.0f);
		ContentsOpenEff eff = obj.GetComponent<ContentsOpenEff>();
		eff.SetTextInfo(textId);
	}

	/// <summary>
	/// Takes an instance from the regular pool, then uses messages to enable it at pos and set its
	/// lifetime cap. If the pool yields none, it returns null before any message is sent.
	/// </summary>
	public static GameObject PlayEff(int effId, Vector3 pos, float lifeTimeMax=0.0f)
	{
		GameObject eff = ObjectManager.IssueEff(effId);
		if( eff == null )
			return null;

		eff.SendMessage("Enable", pos);
		eff.SendMessage("SetLifeTimeMax", lifeTimeMax);
		return eff;
	}

	public static GameObject PlayStoryEff(int effId, Vector3 pos, float lifeTimeMax=0.0f)
	{
		GameObject eff = ObjectManager.IssueStoryEff(effId);
		if( eff == null )
			return null;

		eff.SendMessage("Enable", pos);
		eff.SendMessage("SetLifeTimeMax", lifeTimeMax);
		// Marks the instance as a story effect, so StopEff later returns it to the story pool
		// instead of the regular one.
		eff.SendMessage("SetStoryEff", true);
		return eff;
	}

	public static GameObject PlayStoryEff2D(int effId, float lifeTimeMax=0.0f)
	{
		// GameObject.Find with a path returns only active objects, so nothing is spawned while the
		// UI camera is missing or inactive.
		GameObject toPlayObj = GameObject.Find("UI Root/Camera");
		if( toPlayObj == null )
			return null;

		GameObject eff = ObjectManager.IssueStoryEff(effId);
		if( eff == null )
			return null;

		eff.SendMessage("Enable", Vector3.zero);
		eff.SendMessage("SetLifeTimeMax", lifeTimeMax);
		eff.SendMessage("SetStoryEff", true);

		// Parenting under the UI camera and resetting the local transform puts the effect at the
		// camera's origin with unit scale, whatever the pooled object's earlier placement.
		eff.transform.parent = toPlayObj.transform;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		eff.transform.localScale = Vector3.one;

		return eff;
	}

	public static GameObject PlayEff2D(int effId, float lifeTimeMax=0.0f)
	{
		GameObject toPlayObj = GameObject.Find("UI Root/Camera");
		if( toPlayObj == null )
			return null;

		GameObject eff = ObjectManager.IssueEff(effId);
		if( eff == null )
			return null;

		eff.SendMessage("Enable", Vector3.zero);
		eff.SendMessage("SetLifeTimeMax", lifeTimeMax);

		eff.transform.parent = toPlayObj.transform;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		eff.transform.localScale = Vector3.one;

		return eff;
	}

	public static GameObject PlayEff2DTop(int effId, float lifeTimeMax=0.0f)
	{
		// Same as PlayEff2D, but the effect is parented under the top anchor below the UI camera.
		GameObject toPlayObj = GameObject.Find("UI Root/Camera/Anchor(Top)");
		if( toPlayObj == null )
			return null;

		GameObject eff = ObjectManager.IssueEff(effId);
		if( eff == null )
			return null;

		eff.SendMessage("Enable", Vector3.zero);
		eff.SendMessage("SetLifeTimeMax", lifeTimeMax);

		eff.transform.parent = toPlayObj.transform;
		eff.transform.localPosition = Vector3.zero;
		eff.transform.localRotation = Quaternion.identity;
		eff.transform.localScale = Vector3.one;

		return eff;
	}

	public static GameObject PlayEff2D(int effId, Vector3 pos, float lifeTimeMax=0.0f)
	{
		GameObject toPlayObj = GameObject.Find("UI Root/Camera");
		if( toPlayObj == null )
			return null;

		GameObject eff = ObjectManager.IssueEff(effId);
		if( eff == null )
			return null;
		eff.SendMessage("Enable", Vector3.zero);
		eff.SendMessage("SetLifeTimeMax", lifeTimeMax);

		eff.transform.parent = toPlayObj.transform;
		// Enable still receives zero, so this local position relative to the UI camera sets the
		// final placement. For example, a pos of (0,100,0) puts the effect 100 units above the
		// camera origin in its local space.
		eff.transform.localPosition = pos;
		eff.transform.localRotation = Quaternion.identity;
		eff.transform.localScale = Vector3.one;

		return eff;
	}

	public static void PlayHeroSkillEff()
	{
		// Relies on Reset having found PF_Eff_CH_SkillStart, because the array is only assigned
		// there. Play(true) also starts each system's child systems.
		for( int index=0; index<m_SkillEff.Length; index++ )
		{
			m_SkillEff[index].Play(true);
		}
	}

	public static void PlayAttackedEff()
	{
		for( int index=0; index<m_AttackedEff.Length; index++ )
		{
			m_AttackedEff[index].Play(true);
		}
	}
	
	public static void PlayFlashEff()
	{
		for( int index=0; index<m_FlashEff.Length; index++ )
		{
			m_FlashEff[index].Play(true);
		}
	}

	/// <summary>
	/// Looks up the LobbyScene component and spawns the aura whose id is stored at the job's enum
	/// value in HeroDefine.m_AuraEffIds, attached to aura node 0. Nothing happens if the scene
	/// object or the node is absent.
	/// </summary>
	public static void PlayLeftCharSlotEff(EnumDefine.JobT jobT)
	{
		GameObject obj = GameObject.Find("_LobbyScene");
		if( obj )
		{
			LobbyScene lobbyScene = obj.GetComponent<LobbyScene>();
			if( lobbyScene.m_HeroAuraNodes[0] )
			{
				m_LeftHeroSlotEff = PlayEff( HeroDefine.m_AuraEffIds[(int)jobT], Vector3.zero);
				// Reparenting with a zeroed local transform makes the aura follow the node
				// exactly.
				m_LeftHeroSlotEff.transform.parent = lobbyScene.m_HeroAuraNodes[0].transform;
				m_LeftHeroSlotEff.transform.localPosition = Vector3.zero;
				m_LeftHeroSlotEff.transform.localRotation = Quaternion.identity;
				m_LeftHeroSlotEff.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Pauses the instance stored by the last PlayLeftCharSlotEff call instead of returning it to
	/// the pool. It relies on that call having run since Reset cleared the field.
	/// </summary>
	public static void StopLeftCharSlotEff()
	{
		m_LeftHeroSlotEff.SendMessage("Pause");
	}

	/// <summary>
	/// Mirror of the left version, using aura node 1 and m_RightHeroSlotEff.
	/// </summary>
	public static void PlayRightCharSlotEff(EnumDefine.JobT jobT)
	{
		GameObject obj = GameObject.Find("_LobbyScene");
		if( obj )
		{
			LobbyScene lobbyScene = obj.GetComponent<LobbyScene>();
			if( lobbyScene.m_HeroAuraNodes[1] )
			{
				m_RightHeroSlotEff = PlayEff( HeroDefine.m_AuraEffIds[(int)jobT], Vector3.zero);
				m_RightHeroSlotEff.transform.parent = lobbyScene.m_HeroAuraNodes[1].transform;
				m_RightHeroSlotEff.transform.localPosition = Vector3.zero;
				m_RightHeroSlotEff.transform.localRotation = Quaternion.identity;
				m_RightHeroSlotEff.transform.localScale = Vector3.one;
			}
		}
	}

	public static void StopRightCharSlotEff()
	{
		m_RightHeroSlotEff.SendMessage("Pause");
	}

	/// <summary>
	/// The default sndId of -1 fails the sndId &gt;= 0 test in Update, so no sound is played.
	/// </summary>
	public static void ReserveEff(float delay, int effId, Vector3 pos, float lifeTimeMax=0.0f, int sndId=-1)
	{
		ReserveEffInfo info = new ReserveEffInfo();
		info.delay = delay;
		info.effId = effId;
		info.pos = pos;
		info.lifeTimeMax = lifeTimeMax;
		info.sndId = sndId;

		m_ReserveEffInfos.Add(info);
	}

	/// <summary>
	/// GetComponentsInChildren covers obj itself and its descendants. Every BaseEff with a matching
	/// id is stopped, not just the first one.
	/// </summary>
	public static void StopChildEffs(GameObject obj, int effId)
	{
		if( obj == null )
		{
			return;
		}

		BaseEff[] eff = obj.GetComponentsInChildren<BaseEff>();
		for( int i=0; i<eff.Length; i++ )
		{
			if( eff[i].GetId() == effId )
			{
				StopEff(eff[i].gameObject);
			}
		}
	}

	/// <summary>
	/// Returns false only for a null argument. The pool is chosen by IsStoryEff, which PlayStoryEff
	/// and PlayStoryEff2D set, so the instance goes back to the pool it came from.
	/// </summary>
	public static bool StopEff(GameObject eff)
	{
		if( eff == null )
		{
			return false;
		}

		BaseEff baseEff = eff.GetComponent<BaseEff>();
		// Detaching first keeps the pooled instance from staying under, and moving with, the
		// object it was attached to.
		eff.transform.parent = null;

		if( baseEff.IsStoryEff() )
		{
			ObjectManager.PayBackStoryEff(baseEff.GetId(), eff);
		}
		else
		{
			ObjectManager.PayBackEff(baseEff.GetId(), eff);
		}
		return true;
	}

	public static void Update(float delta)
	{
		// Iterating backwards lets RemoveAt drop the current entry without shifting any entry
		// still to be visited. Example: a delay of 0.5 with deltas of 0.3 gives 0.2 after the
		// first call and -0.1 after the second, when the effect plays and is removed.
		for( int index=m_ReserveEffInfos.Count-1; index>=0; index-- )
		{
			m_ReserveEffInfos[index].delay -= delta;
			if( m_ReserveEffInfos[index].delay <= 0.0f )
			{
				GameObject eff = PlayEff( m_ReserveEffInfos[index].effId,
										  m_ReserveEffInfos[index].pos,
										  m_ReserveEffInfos[index].lifeTimeMax );

				if( m_ReserveEffInfos[index].sndId >= 0 )
				{
					// The spawned effect object is passed to the sound call along with the sound
					// id.
					SndManager.PlaySnd(m_ReserveEffInfos[index].sndId, eff);
				}
				m_ReserveEffInfos.RemoveAt(index);
			}		
		}
	}
}
