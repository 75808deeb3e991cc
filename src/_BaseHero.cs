/*
 * Drives one hero in play. Init builds the equipment slots, skill lists and animation events, then
 * binds each hero state to its enter, update and exit callbacks and each network command to an
 * OnMsg_ handler. A received message places the hero and stores what the next state needs, such as
 * move direction, combo index, item-skill trigger type or pet slot, and then calls ChangeState,
 * whose callbacks drive animation, rigidbody velocity and timers. Equipment, skill and guild-skill
 * changes all lead into RefreshATT_DEF and RefreshOption, which rebuild attack, defense and every
 * option from the level table, parts, costumes, skills, guild skills and set effects. Item
 * passives are summed by scanning equipped part skills and pet passive ids, and they feed debuff
 * blocking, rush attacks and option bonuses. UpdateObj ticks the invulnerability timer, MP regen,
 * eye blinking and debuff cooldowns each frame, while Enable and Disable reset per-life state and
 * return effects and the player card.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Hero character built on _BaseCharacter. It owns equipment parts, skill and guild-skill tables,
/// pets, face and eye-blink textures, and weapon effects. It registers the hero states and the
/// network message handlers in Init.
/// </summary>
public class _BaseHero : _BaseCharacter
{
	/***** Member Fields - Seriablizable ************************************************************/
	public GameObject[]						m_WeaponNodes;
	/// <summary>
	/// Holds the dust ParticleSystem. Init caches it in m_DustEff; Move, MoveTo and Rush start it,
	/// and Idle, Down, Die, Win and Lose stop it.
	/// </summary>
	public GameObject						m_DustObj;
	/// <summary>
	/// Init takes this object's SphereCollider as m_WeaponCol, the collider used for melee hits and
	/// as the range of the rush passive search.
	/// </summary>
	public GameObject						m_Weapon;
	/// <summary>
	/// Init takes this object's BoxCollider as m_BulletWeaponCol. Idle_Enter and Attack_Exit switch
	/// it off.
	/// </summary>
	public GameObject						m_BulletWeapon;
	/// <summary>
	/// Init takes this object's BoxCollider as m_ItemSkillWeaponCol. Idle_Enter and Attack_Exit
	/// switch it off.
	/// </summary>
	public GameObject						m_ItemSkillWeapon;

	public float							m_AutoAttackRange;

	/// <summary>
	/// Returned by GetCenterDummy. The town enter, town exit and training effects are spawned at
	/// its position.
	/// </summary>
	public GameObject						m_DummyNode;
	/// <summary>
	/// Parent transform for the effect played by PlayActiveSkillExEff, so that effect follows the
	/// hero.
	/// </summary>
	public GameObject						m_HeadDummy;
	/// <summary>
	/// Outline shader that SetOutLineShader swaps in. When it is null, that method changes nothing
	/// at all.
	/// </summary>
	public Shader							m_Shader;
	/// <summary>
	/// GetHeadDummy returns this object rather than m_HeadDummy, so markers asked for at the head
	/// attach here.
	/// </summary>
	public GameObject						m_DebuffDummy;

	/// <summary>
	/// Indexed by pet slot. A pet whose slot has a node uses that node's local position as its
	/// spring anchor and the node's world position as its start position.
	/// </summary>
	public GameObject[]						m_PetNodes;


	/***** Member Fields - Non Seriablizable ********************************************************/
	// Account Data
	protected int							m_AccountId;
	protected string						m_NickName;
	protected string						m_GuildName;

	protected int							m_MarkFront;
	protected int							m_MarkBack;
	
	// Match Data
	protected int							m_BattleId;

	// Character Data
	protected EnumDefine.JobT				m_JobT;
	/// <summary>
	/// One _BaseParts per PartsT value, created in Init and then filled or cleared in place. The
	/// object in a slot is not replaced afterwards, so the stat loops index it without null checks.
	/// </summary>
	protected _BaseParts[]					m_Parts;
	/// <summary>
	/// One costume slot per ItemSubType value up to COS_Max, also created once in Init.
	/// </summary>
	protected _BaseParts[]					m_CostumeParts;
	protected List<_BaseParts>				m_SubParts = new List<_BaseParts>();		// 사용중인 Sub Parts
	/// <summary>
	/// Index 0 holds the trail effect under Point_Trail_0 and index 1 the one under Point_Trail_1.
	/// </summary>
	protected GameObject[]					m_TrailEffs = new GameObject[2];
	/// <summary>
	/// Same layout as m_TrailEffs, but for weapon-strength effects. PayBackWeaponEff stops and
	/// clears both entries.
	/// </summary>
	protected GameObject[]					m_WeaponEffs = new GameObject[2];
	protected List<GameObject>				m_SetItemEffList = new List<GameObject>();	// 세트아이템 Ef

	protected ParticleSystem				m_DustEff;
	/// <summary>
	/// Combo index from the last Attack message. OnAttackMoveStart and IsPossibleNextCombo use it
	/// as the column of their per-job tables.
	/// </summary>
	protected int							m_CurAttackIdx;
	protected EnumDefine.SkillID			m_CurSkillId;
	protected float							m_CurSkillTimeMax;
	
	// Skill Data
	private List<HeroSkillInfo>[]			m_SkillInfo;
	/// <summary>
	/// Switched off by Idle_Enter and Attack_Exit. The rush passives set its radius to 4 before
	/// searching for targets.
	/// </summary>
	protected SphereCollider				m_WeaponCol;
	protected BoxCollider					m_BulletWeaponCol;
	protected BoxCollider					m_ItemSkillWeaponCol;
	protected float							m_CurSkillRange;

	// Status
	protected float							m_AccumAttackedRate;
	/// <summary>
	/// Remaining invulnerability seconds, kept only in the encoded form from AhHelper.EncFloat, so
	/// every read goes through DecToFloat. Enable sets 0, Rebirth_Enter sets 3 and UpdateObj counts
	/// it down.
	/// </summary>
	protected string						m_IronTimerStr;

	// Face
	protected Material						m_FaceMat;
	/// <summary>
	/// Turned on by EnableBlinkEyes. Init turns it off again.
	/// </summary>
	protected bool							m_bBlinkEyes = false;
	/// <summary>
	/// Index 0 is the open-eye face and index 1 the closed-eye face, both loaded by ChangeFace.
	/// Blinking swaps between the two, and the social exits restore index 0.
	/// </summary>
	protected Texture[]						m_BlinkEyesTextures = new Texture[2];
	/// <summary>
	/// Seconds until the next face swap while blinking.
	/// </summary>
	protected float							m_BlinkTimer;
	/// <summary>
	/// 0 while the eyes are open and 1 while they are closed. It also indexes m_BlinkEyesTextures.
	/// </summary>
	protected int							m_CurFaceIdx;
	/// <summary>
	/// Social face textures keyed by post name. LoadSocialFace fills it, the town social states
	/// read it and Enable clears it.
	/// </summary>
	protected Dictionary<string, Texture>	m_SocialFaceInfo = new Dictionary<string, Texture>();
	private int								m_HairIndex = 1;
	private int								m_FaceIndex = 1;

	// Shader
	private Shader[]						m_DefaltShader = new Shader[5];           // 무기 두개 장착했을때의 배열
	/// <summary>
	/// Original shader of each weapon node's material, saved before the outline shader replaces it
	/// and written back when the outline is removed.
	/// </summary>
	private Shader[]						m_DefaltWPShader = new Shader[2];
	private bool[]							m_bSetDefalt = new bool[5];
	private bool[]							m_bSetWPDefalt = new bool[2];

	// Player Card
	protected PlayerCard					m_PlayerCard;

	// Attack Ani Speed
	protected float							m_CurAttackAniSpeed;
	/// <summary>
	/// Clip name and play speed of the current combo attack, both set together by OnMsg_Attack.
	/// </summary>
	protected string						m_CurAttackAniName;
	
	// Item Skill
	protected EnumDefine.ItemSkillTrigType	m_CurItemSkillTrigType;

	// Debuff Cool Time
	protected List<DebuffCoolTimeInfo> 		m_DebuffCoolTimeInfoList = new List<DebuffCoolTimeInfo>();

	// Movetime
	protected float							m_CurRushDistance;
	/// <summary>
	/// Point where the raycast at the start of Rush, Slide, Down or StunSlide hit a map collider.
	/// Each update snaps the hero here once the distance travelled passes m_MaxRushDistance.
	/// </summary>
	protected Vector3						m_CulledRushPosition;
	/// <summary>
	/// Position at the previous update, used to add up the distance travelled each frame.
	/// </summary>
	protected Vector3						m_PrevRushPosition;
	/// <summary>
	/// Distance from the start position to the raycast hit point. Rush_Update clamps only when this
	/// is above 0.
	/// </summary>
	protected float							m_MaxRushDistance;

	// Guild Skill
	private List<GuildManager.GSkillInfo>	m_GuildSkillInfo = new List<GuildManager.GSkillInfo>();

	// Town
	protected int							m_CurTownSocialId;
	/// <summary>
	/// Number of clip parts for the current town social action, taken from
	/// HeroDefine.m_TownSocialAniCount.
	/// </summary>
	protected int							m_CurTownSocialAniCount;
	/// <summary>
	/// Time left in the first social clip before TownSocialReady_Update moves on to the loop.
	/// </summary>
	protected float							m_TownSocialTimer;

	// Pet
	protected List<_BasePet>				m_EquipedPets = new List<_BasePet>();
	/// <summary>
	/// Position in m_EquipedPets of the pet whose skill is playing, set by OnMsg_PetSkill.
	/// </summary>
	protected int							m_CurPetSlotId;
	protected int							m_CurPetSkillId;
	/// <summary>
	/// Length of the pet skill effect. PetSkill_Update leaves the state once the state timer
	/// reaches it.
	/// </summary>
	protected float							m_CurPetSkillTimeMax;

	// Mini Shop
	private int								m_MiniShopRandomBuffID = 0;
	private int								m_MiniShopBlessingBuffID;
	/// <summary>
	/// Mini-shop buff ids added on top of options by ApplyOptByWaitRoom and ApplyOptByPartyRoom.
	/// Init clears the list.
	/// </summary>
	private List<int>						m_MiniShopBuffIDs = new List<int>();

	// Party Room
	private List<int>						m_ApplyRandomBuffIds = new List<int>();

	// Reserve Re
	private bool							m_bReserveHairSet = false;
	/// <summary>
	/// Set when ChangeFace runs before InitFaceMat has found the face material, so that InitFaceMat
	/// applies the open-eye face afterwards.
	/// </summary>
	private bool							m_bReserveFaceSet = false;

	
	/// <summary>
	/// These values share m_CurState with the StateEnum.Hero states registered in Init, so they
	/// start at 14 and must never overlap those values.
	/// </summary>
	public enum eState
	{
		Rush = 14,
		Rebirth,
		Attack,
		ItemSkillBuff,
		ItemSkillDebuff,
		ItemSkillAttack,
		PetSkill,
		PetSkillFinish,
		JumpOut,
		JumpHold,
		JumpIn,
		SocialAction,
		Win,
		EnterTown,
		ExitTown,
		Hide,
		Show,
		Lose,
		TownSocialReady,
		TownSocialLoop,
		EnterTraining,
		/// <summary>
		/// One past EnterTraining. The aliases below reuse existing values and add no states.
		/// </summary>
		Max,

		// Names the triggers use for the states above.
		Idle = (int)_BaseCharacter.eState.Idle,
		Awake = Rebirth,				// 기상: "Wake" 애니메이션으로 일어남
		/// <summary>
		/// Skill shares the value of Attack, so both names select the same registered state.
		/// </summary>
		Skill = Attack,
		WIN = Win,
		/// <summary>
		/// DEAD shares the value of Lose, whose state plays the "Loss" clip. It is not the Die
		/// state.
		/// </summary>
		DEAD = Lose,					// 패배
	}
	/***** Public Methods ***************************************************************************/

	// Get, Set - Job Type
	public EnumDefine.JobT GetJobT()
	{
		return m_JobT;
	}

	public void SetMiniShopRandomBuffID(int id)
	{
		m_MiniShopRandomBuffID = id;
	}

	public int GetMiniShopRandomBuffID()
	{
		return m_MiniShopRandomBuffID;
	}

	public void AddMiniShopBuffID(int id)
	{
		m_MiniShopBuffIDs.Add(id);
	}

	/// <summary>
	/// Returns the live list, so changes a caller makes reach the buffs applied by the room
	/// methods.
	/// </summary>
	public List<int> GetMiniShopBuffIDs()
	{
		return m_MiniShopBuffIDs;
	}

	// Get - Hair Index
	public int GetHairIndex()
	{
		return m_HairIndex;
	}

	// Get - Weapon's Attribute
	public override EnumDefine.DmgAttT GetAttAttributT()
	{

		// The result stays Min when the weapon slot holds null.
		EnumDefine.DmgAttT retAttT = EnumDefine.DmgAttT.Min;
		if (m_Parts[(int)EnumDefine.PartsT.WP] != null)
		{
			retAttT = m_Parts[(int)EnumDefine.PartsT.WP].GetAttributeT();
		}

		// A weapon attribute outside [0, Max) falls back to Min. Buffs are checked afterwards and
		// override the weapon.
		if ((int)retAttT < 0 || (int)retAttT >= (int)EnumDefine.DmgAttT.Max)
			retAttT = EnumDefine.DmgAttT.Min;

		// The checks run in order PS, IC, FR, TD, and the last matching buff wins. With both WP_PS
		// and WP_TD active, the result is TD.
		if (HasBuff(EnumDefine.BuffT.WP_PS))
			retAttT = EnumDefine.DmgAttT.PS;

		if (HasBuff(EnumDefine.BuffT.WP_IC))
			retAttT = EnumDefine.DmgAttT.IC;

		if (HasBuff(EnumDefine.BuffT.WP_FR))
			retAttT = EnumDefine.DmgAttT.FR;

		if (HasBuff(EnumDefine.BuffT.WP_TD))
			retAttT = EnumDefine.DmgAttT.TD;

		return retAttT;
	}

	// Get - Hero Marker
	public override GameObject GetHeadDummy()
	{
		return m_DebuffDummy;
	}
	
	public override GameObject GetCenterDummy()
	{
		return m_DummyNode;
	}

	// Get, Set - Charctor Town Social Id
	public void SetCurTownSocialId(int id)
	{
		m_CurTownSocialId = id;
	}

	public int GetCurTownSocialId()
	{
		return m_CurTownSocialId;
	}

	// Get - Hero Status
	public float GetAccumAttackedRate()
	{
		return m_AccumAttackedRate;
	}

	public void ResetAccumAttackedRate()
	{
		// Enable calls this. OnMsg_Attacked adds to the rate on each hit outside the tutorial, so
		// it measures damage taken since the last reset.
		m_AccumAttackedRate = 0.0f;
	}

	public GameObject[] GetWeaponNodes()
	{
		return m_WeaponNodes;
	}


	// Set, Get - Account Id
	public void SetAccountId(int id)
	{
		m_AccountId = id;
	}

	public int GetAccountId()
	{
		return m_AccountId;
	}

	// Set, Get - Nick Name
	public void SetNickName(string name)
	{
		m_NickName = name;
	}

	public string GetNickName()
	{
		return m_NickName;
	}

	// Set, Get - Guild Name
	public void SetGuildName(string name)
	{
		m_GuildName = name;
	}

	public string GetGuildName()
	{
		return m_GuildName;
	}

	// Set, Get - Battle Id
	public void SetBattleId(int id)
	{
		m_BattleId = id;
	}
	
	public int GetMarkBack()
	{
		return m_MarkBack;
	}
	
	public int GetMarkFront()
	{
		return m_MarkFront;
	}
	
	public void SetMarkBack(int id)
	{
		m_MarkBack = id;
	}
	
	public void SetMarkFront(int id)
	{
		m_MarkFront = id;
	}
	
	public int GetBattleId()
	{
		return m_BattleId;
	}

	// Set, Get - PlayerCard
	public void SetPlayerCard(PlayerCard playerCard)
	{
		m_PlayerCard = playerCard;
	}

	public PlayerCard GetPlayerCard()
	{
		return m_PlayerCard;
	}

	/// <summary>
	/// Returns false in this class. UpdateObj uses it to pause MP regen, so it only matters when a
	/// subclass overrides it.
	/// </summary>
	public virtual bool IsSkillState()
	{
		return false;
	}

	public virtual bool IsSkillState(EnumDefine.SkillID skillId)
	{
		return false;
	}

	/// <summary>
	/// Besides the three item-skill states, the ActiveSkillEx trigger type also counts, because
	/// OnMsg_ItemSkill changes no state for it. Idle_Enter and Enable set the trigger type back to
	/// None.
	/// </summary>
	public virtual bool IsItemSkillState()
	{
		if (m_CurState == (int)eState.ItemSkillBuff)
			return true;
		if (m_CurState == (int)eState.ItemSkillAttack)
			return true;
		if (m_CurState == (int)eState.ItemSkillDebuff)
			return true;
		if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
			return true;
		return false;
	}

	public virtual bool IsPetSkillState()
	{
		if (m_CurState == (int)eState.PetSkill)
			return true;
		if (m_CurState == (int)eState.PetSkillFinish)
			return true;
		return false;
	}

	/// <summary>
	/// Unlike IsItemSkillState, only the three item-skill states count here. The ActiveSkillEx
	/// trigger type does not.
	/// </summary>
	public virtual bool IsIronState()
	{
		if (m_CurState == (int)eState.ItemSkillBuff)
			return true;
		if (m_CurState == (int)eState.ItemSkillDebuff)
			return true;
		if (m_CurState == (int)eState.ItemSkillAttack)
			return true;
		return false;
	}
	
	/// <summary>
	/// Only stores the index. Nothing on the model is reloaded here.
	/// </summary>
	public void ChangeHair(int hairIndex)
	{
		m_HairIndex = hairIndex;
		m_bReserveHairSet = false;
	}

	/// <summary>
	/// Remembers the face index for LoadSocialFace, then loads both blink textures for it.
	/// </summary>
	public void ChangeFace(int faceIndex)
	{
		m_FaceIndex = faceIndex;
		// The last argument picks the open-eye name (true) or the closed-eye name (false) for this
		// face and job.
		string openFaceName = FileManager.findChFaceData(faceIndex, m_JobT, true);
		string closeFaceName = FileManager.findChFaceData(faceIndex, m_JobT, false);
		AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo("Heros_Face.unity3d");
		if (bundleInfo != null)
		{
			// The bundle address is the patch URL followed by the bundle name, and it is fetched
			// with the bundle's version.
			string url = NetworkHelper.patchUrl + bundleInfo.name;
			AssetBundle assetBundle = AssetBundleManager.getAssetBundle(url, bundleInfo.version);
			m_BlinkEyesTextures [0] = assetBundle.Load (openFaceName, typeof(Texture2D)) as Texture2D;
			m_BlinkEyesTextures [1] = assetBundle.Load (closeFaceName, typeof(Texture2D)) as Texture2D;
		} else
		{
			SDebug.Log ("Error Get BundleInfo Error : Heros_Face.unity3d");
		}

		// If the face material is not found yet, the texture is applied later by InitFaceMat.
		if (m_FaceMat != null)
			m_FaceMat.SetTexture("_MainTex", m_BlinkEyesTextures[0]);
		else
			m_bReserveFaceSet = true;
	}
	
	/// <summary>
	/// The texture name is the open-eye face name, an underscore and the post name, using the face
	/// index last set by ChangeFace.
	/// </summary>
	public void LoadSocialFace(string postName)
	{
		// Each post name is loaded once. A null result from a missing bundle is cached as well and
		// never retried.
		if (m_SocialFaceInfo.ContainsKey(postName) == true)
			return;

		string openFaceName = FileManager.findChFaceData(m_FaceIndex, m_JobT, true);
		Texture resTexture = null;
		AssetBundleManager.BundleInfo bundleInfo = AssetBundleManager.GetBundleInfo("Heros_Face.unity3d");
		if (bundleInfo != null)
		{
			string url = NetworkHelper.patchUrl + bundleInfo.name;
			AssetBundle assetBundle = AssetBundleManager.getAssetBundle(url, bundleInfo.version);
			string texturePath = openFaceName + "_" + postName;
			resTexture = assetBundle.Load (texturePath, typeof(Texture2D)) as Texture2D;
		} else {
			SDebug.Log ("Error Get BundleInfo Error : Heros_Face.unity3d");
		}
		m_SocialFaceInfo.Add(postName, resTexture); 
	}
	
	public void SetOutLineShader(bool IsOutLine)
	{
		// Outline colour written into each material's _OutlineColor property.
		Color vec4 = new Color(0.19f, 0.27f, 0.30f, 1.0f);

		if (m_Shader != null)
		{
			// Each index i also indexes the 5-entry m_DefaltShader and m_bSetDefalt arrays, so the
			// mesh must have at most 5 materials.
			for (int i = 0; i < this.m_FBX.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
			{

				if (IsOutLine == true)
				{
					if (m_bSetDefalt [i] == false) {
						m_DefaltShader [i] = this.m_FBX.GetComponent<SkinnedMeshRenderer>().materials [i].shader;
					}
					// The shader is replaced on the renderer's instanced materials, not on the
					// shared ones.
					this.m_FBX.GetComponent<SkinnedMeshRenderer>().materials[i].shader = m_Shader;
					this.m_FBX.GetComponent<SkinnedMeshRenderer>().materials[i].SetColor("_OutlineColor", vec4);
				}
				else
				{
					// Restores the shader saved for this material index when the outline was
					// applied.
					this.m_FBX.GetComponent<SkinnedMeshRenderer>().materials[i].shader = m_DefaltShader[i]; 
				}
			}
			
			// Index i also indexes the 2-entry weapon shader arrays, so at most 2 weapon nodes are
			// handled.
			for( int i = 0; i < m_WeaponNodes.Length; i++ )
			{
				// Nodes with no MeshRenderer below them are left unchanged.
				if( m_WeaponNodes[i].transform.GetComponentInChildren<MeshRenderer>() == null )
					continue;

				if (IsOutLine == true)
				{
					if (m_bSetWPDefalt [i] == false) {
						m_DefaltWPShader [i] = m_WeaponNodes [i].transform.GetComponentInChildren<MeshRenderer> ().material.shader;
					}
					m_WeaponNodes[i].transform.GetComponentInChildren<MeshRenderer>().material.shader = m_Shader;
				}
				else
				{
					m_WeaponNodes[i].transform.GetComponentInChildren<MeshRenderer>().material.shader = m_DefaltWPShader[i];
				}
			}
		}
	}



	/***** Protected, Private Methods ***************************************************************/
	
	// Init FaceMat
	public void InitFaceMat()
	{
		SkinnedMeshRenderer skinnedMeshRenderer = this.m_FBX.GetComponent<SkinnedMeshRenderer>();
		if (skinnedMeshRenderer == null)
		{
			Debug.LogError("Not Found SkinnedMeshRenderer");
		}
		else
		{
			for (int i = 0; i < skinnedMeshRenderer.sharedMaterials.Length; i++)
			{
				// The first shared material whose name contains "Face" is taken, and the match is
				// case-sensitive.
				if (skinnedMeshRenderer.sharedMaterials[i].name.IndexOf("Face") >= 0)
				{
					// Because this is a shared material, textures set through m_FaceMat show on
					// every renderer that uses the same material.
					m_FaceMat = skinnedMeshRenderer.sharedMaterials[i];
					break;
				}
			}

			if (m_FaceMat == null)
			{
				Debug.LogError("Not Found Face Material");
			}
		}

		// Applies the face that ChangeFace reserved while no material was known yet.
		if (m_FaceMat != null && m_bReserveFaceSet)
		{
			m_FaceMat.SetTexture("_MainTex", m_BlinkEyesTextures[0]);
		}
	}

	// Enable Blink Eyes
	public void EnableBlinkEyes()
	{
		m_bBlinkEyes = true;
		// Blinking starts with the eyes open.
		m_CurFaceIdx = 0;
		// The first blink comes after 3 to 4 seconds.
		m_BlinkTimer = UnityEngine.Random.Range(3.0f, 4.0f);
	}
	
	public void SetTrailEff()
	{
		// In town, only the local hero gets weapon trails.
		if (PlayHelper.IsTownMode() == true && PlayHelper.IsMyHero(GetName()) == false)
			return;

		// The grade of the part in slot 0 picks the trail effect id.
		int grade = m_Parts [0].GetGrade ();
		int effId = EffDefine.FindWeaponTrailEffID (grade);
		
		// This overload of GetComponentsInChildren skips inactive objects, so a disabled trail
		// point gets no effect.
		Transform[] transforms = this.gameObject.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < transforms.Length; i++) {
			if (transforms [i].name == "Point_Trail_0" || transforms [i].name == "Point_Trail_1") {
				// Each effect is parented to its trail point with zero local offset, identity
				// rotation and unit scale, so it moves with the weapon.
				GameObject eff = FxManager.PlayEff(effId, Vector3.zero, 0.0f);
				eff.transform.parent = transforms[i];
				eff.transform.localPosition = Vector3.zero;
				eff.transform.localRotation = Quaternion.identity;
				eff.transform.localScale = Vector3.one;
				if (transforms [i].name == "Point_Trail_0") {
					m_TrailEffs [0] = eff;
				}
				if (transforms [i].name == "Point_Trail_1") {
					m_TrailEffs [1] = eff;
				}
			}
		}
	}

	public void PayBackTrailEff()
	{
		// Null entries are skipped, so a second call after a clear stops nothing.
		if (m_TrailEffs [0] != null) {
			FxManager.StopEff(m_TrailEffs [0]);
			m_TrailEffs [0] = null;
		}
		if (m_TrailEffs [1] != null) {
			FxManager.StopEff(m_TrailEffs [1]);
			m_TrailEffs [1] = null;
		}
	}

	public void PayBackWeaponEff()
	{
		if (m_WeaponEffs [0] != null) {
			FxManager.StopEff(m_WeaponEffs [0]);
			m_WeaponEffs [0] = null;
		}
		if (m_WeaponEffs [1] != null) {
			FxManager.StopEff(m_WeaponEffs [1]);
			m_WeaponEffs [1] = null;
		}
	}

	public void SetSetItemEff(bool bForceSet = false)
	{
		// No set effect is shown in preview mode.
		if (PartsManager.GetPreviewMode() == true)
			return;

		// In town, only the local hero shows set effects.
		if (PlayHelper.IsTownMode() == true && PlayHelper.IsMyHero(GetName()) == false)
			return;

		Transform[] ts = this.gameObject.GetComponentsInChildren<Transform>();
		bool bSuccess = false;
		int effId = 0;
		for (int i = 0; i < ts.Length; i++)
		{
			// The set effect is attached under the "Dummy_Center" transform.
			if (ts[i].name == "Dummy_Center")
			{
				bool bSet = true;
				bool bMax = true;
				int resId = -1;
				// Weapon and face are excluded from the set check. Grade 6 or higher everywhere
				// gives the max effect, and grade 5 or higher gives the normal one.
				for (int j = 0; j < (int)EnumDefine.PartsT.BP; j++)
				{
					if (j == (int)EnumDefine.PartsT.WP || j == (int)EnumDefine.PartsT.FC)
						continue;

					if (m_Parts[j] == null)
					{
						bSet = false;
						bMax = false;
					}

					if (m_Parts[j].GetGrade() < 5)
						bSet = false;

					if (m_Parts[j].GetGrade() < 6)
						bMax = false;
				}

				if (bMax)
				{
					// Index 1 of m_SetItemEffID is the max effect and index 0 the normal one.
					effId = EffDefine.m_SetItemEffID[1];
				}
				else if(bSet)
				{
					effId = EffDefine.m_SetItemEffID[0];
				}

				// An id of 0 means no set condition was met.
				bSuccess = (effId != 0);
				// bForceSet plays the effect even when no set condition is met.
				if (bForceSet)
					bSuccess = true;

				// Old set effects are stopped before a new one is added.
				if (m_SetItemEffList.Count != 0)
				{
					for (int k = 0; k < m_SetItemEffList.Count; k++)
					{
						if (m_SetItemEffList[k] != null)
						{
							FxManager.StopEff(m_SetItemEffList[k]);
						}

						m_SetItemEffList.Remove(m_SetItemEffList[k]);
					}
				}

				if (bSuccess)
				{
					GameObject obj = null;
					// Played as a story effect and parented under the centre dummy with a zero
					// local transform.
					obj = FxManager.PlayStoryEff(effId, Vector3.zero, 0.0f);
					obj.transform.parent = ts[i];
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
					m_SetItemEffList.Add(obj);
					// Resetting the id means a later Dummy_Center match needs its own set
					// condition to get an effect.
					effId = 0;
				}
			}
		}
	}

	public void SetWeaponStrengthEff(bool bForceSet = false)
	{
		if (PartsManager.GetPreviewMode() == true)
			return;

		if (PlayHelper.IsTownMode() == true && PlayHelper.IsMyHero(GetName()) == false)
			return;

		Transform[] ts = this.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < ts.Length; i++)
		{
			if (ts[i].name == "Point_Trail_0" || ts[i].name == "Point_Trail_1")
			{
				EnumDefine.DmgAttT attT = EnumDefine.DmgAttT.None;
				EnumDefine.QualityT qualityT = EnumDefine.QualityT.None;
				// The forced case shows the effect for a TD, LEGEND weapon, whatever is actually
				// equipped.
				if (bForceSet)
				{
					attT = EnumDefine.DmgAttT.TD;
					qualityT = EnumDefine.QualityT.LEGEND;
				}
				else
				{
					// Otherwise the attribute and quality of the part in slot 0 pick the effect.
					attT = m_Parts[0].GetAttributeT();
					qualityT = (EnumDefine.QualityT)m_Parts[0].GetQuality();
				}
				int effId = EffDefine.FindWeaponStrengthEffID(m_JobT, qualityT, attT);
				// An id of -1 means there is no weapon-strength effect for this job, quality and
				// attribute.
				bool bSuccess = (effId != -1);
				if (bForceSet)
					bSuccess = true;

				if (bSuccess)
				{
					GameObject obj = null;
					obj = FxManager.PlayStoryEff(effId, Vector3.zero, 0.0f);
					obj.transform.parent = ts[i];
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;

					if (ts[i].name == "Point_Trail_0")
					{
						// Stored so that PayBackWeaponEff can stop it later.
						m_WeaponEffs[0] = obj;
					}
					else if (ts[i].name == "Point_Trail_1")
					{
						m_WeaponEffs[1] = obj;
					}
				}
			}
		}
	}

	public void SetAutoPlay(bool flag)
	{
		// Without an AI controller this does nothing.
		if (m_AiCtrl != null)
		{
			m_AiCtrl.SetAwake(flag);
		}
	}

	public bool IsAutoPlay()
	{
		// A hero without an AI controller reports that auto play is off.
		if (m_AiCtrl == null)
			return false;

		return m_AiCtrl.IsAwake();
	}

	public SphereCollider GetWeaponCol()
	{
		return m_WeaponCol;
	}

	public void HideInTown()
	{
		// Pets are hidden before the hero and shown after it.
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			m_EquipedPets[i].gameObject.SetActive(false);
		}

		this.gameObject.SetActive(false);
	}

	public void ShowInTown()
	{
		this.gameObject.SetActive(true);
		
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			m_EquipedPets[i].gameObject.SetActive(true);
		}
	}

	public override void Init( int uid )
	{
		// The base class is set up first, because the rest uses fields it prepares, such as m_FBX.
		base.Init(uid);
		
		m_ObjType = EnumDefine.ObjType.Min;

		// The three weapon objects must be assigned in the inspector, since their colliders are
		// read without null checks.
		m_WeaponCol = m_Weapon.GetComponent<SphereCollider>();
		m_BulletWeaponCol = m_BulletWeapon.GetComponent<BoxCollider>();
		m_ItemSkillWeaponCol = m_ItemSkillWeapon.GetComponent<BoxCollider>();
		
		m_bBlinkEyes = false;
		m_Parts = new _BaseParts[(int)EnumDefine.PartsT.Max];
		for (int i = 0; i < (int)EnumDefine.PartsT.Max; i++)
		{
			// Every slot gets an empty part, so EquipParts, RefreshATT_DEF and RefreshOption index
			// m_Parts without null checks.
			m_Parts[i] = new _BaseParts();
		}

		m_CostumeParts = new _BaseParts[(int)EnumDefine.ItemSubType.COS_Max];
		for (int i = 0; i < (int)EnumDefine.ItemSubType.COS_Max; i++)
		{
			m_CostumeParts[i] = new _BaseParts ();
		}

		// Two skill lists are kept, indexed by SkillTreeJobData.Type, so that field must be 0 or
		// 1.
		m_SkillInfo = new List<HeroSkillInfo>[2];
		for (int i = 0; i < 2; i++)
		{
			m_SkillInfo[i] = new List<HeroSkillInfo>();
		}

		for (int i = 0; i < m_TrailEffs.Length; i++)
		{
			m_TrailEffs [i] = null;
		}

		for (int i = 0; i < m_WeaponEffs.Length; i++)
		{
			m_WeaponEffs [i] = null;
		}

		m_MiniShopRandomBuffID = 0;
		m_MiniShopBuffIDs.Clear();

		// Skill Info
		int skillTreeNum = FileManager.GetNumSkillTreeJobFromId(m_JobT);

		for (int i = 0; i < skillTreeNum; i++)
		{
			SkillTreeJobData data = FileManager.findSkillTreeJobFromNum(m_JobT, i);
			HeroSkillInfo skillInfo = new HeroSkillInfo();
			skillInfo.skillTreeId = data.SkillTreeID;
			m_SkillInfo[(int)data.Type].Add(skillInfo);
		}

		// Fx 
		m_DustEff = m_DustObj.GetComponent<ParticleSystem>();		

		// Tells the model object which hero owns it.
		m_FBX.SendMessage("SetParent", this.gameObject);

		m_EquipedPets.Clear();

		// Lobby1
		RegistAniEvt("Lobby1", "OnJumpOutEnd", m_FBX.animation.GetClip("Lobby1").length);
		
		// Lobby3
		RegistAniEvt("Lobby3", "OnJumpInEnd", m_FBX.animation.GetClip("Lobby3").length);
		// OnJumpInHit fires 0.76 s into Lobby3, before the clip's end event.
		RegistAniEvt("Lobby3", "OnJumpInHit", 0.76f);

		// Social Action
		for(int i = 0; i < HeroDefine.m_SocialAniNames.Length; i++)
		{
			// Every social clip ends with OnSocialActionEnd at its full length. These clips, like
			// the town and pet clips below, are read without a null check, so the model must
			// contain all of them.
			RegistAniEvt(HeroDefine.m_SocialAniNames[i], "OnSocialActionEnd", m_FBX.animation.GetClip(HeroDefine.m_SocialAniNames[i]).length);
		}

		// TownMap Action
		RegistAniEvt("EnterTown", "OnEnterTownEnd", m_FBX.animation.GetClip("EnterTown").length);
		RegistAniEvt("ExitTown", "OnExitTownEnd", m_FBX.animation.GetClip("ExitTown").length);
		RegistAniEvt("EnterTraining", "OnEnterTrainingEnd", m_FBX.animation.GetClip("EnterTraining").length);

		// Pet Skill 
		RegistAniEvt("PetSkill_1", "OnPetSkillStartEnd", m_FBX.animation.GetClip("PetSkill_1").length);
		RegistAniEvt("PetSkill_3", "OnPetSkillFinishEnd", m_FBX.animation.GetClip("PetSkill_3").length);
		// OnPetSkillFinishHit fires 0.83 s into PetSkill_3.
		RegistAniEvt("PetSkill_3", "OnPetSkillFinishHit", 0.83f);

		// Attacked
		if (m_FBX.animation.GetClip("Attacked") != null)
		{
			// Attacked is optional. Its hit event at 0.16 s is registered only when the clip
			// exists.
			RegistAniEvt("Attacked", "OnAttackedHit", 0.16f);
		}
		
		// A null callback means the state has no callback of that kind. Item-skill, jump, social
		// and result states have only an enter callback, so an animation event or a message must
		// move the hero out of them.
		RegistState((int)StateEnum.Hero.eState.Idle,				new StateFunc.EnterFunc(Idle_Enter),				null,										new StateFunc.ExitFunc(Idle_Exit));
		RegistState((int)StateEnum.Hero.eState.Move,				new StateFunc.EnterFunc(Move_Enter),				new StateFunc.UpdateFunc(Move_Update),		null);
		RegistState((int)StateEnum.Hero.eState.MoveTo,				new StateFunc.EnterFunc(MoveTo_Enter),				new StateFunc.UpdateFunc(MoveTo_Update),	null);
		RegistState((int)StateEnum.Hero.eState.Stiff,				new StateFunc.EnterFunc(Stiff_Enter),				new StateFunc.UpdateFunc(Stiff_Update),		null);
		RegistState((int)StateEnum.Hero.eState.Slide,				new StateFunc.EnterFunc(Slide_Enter),				new StateFunc.UpdateFunc(Slide_Update),		new StateFunc.ExitFunc(Slide_Exit));
		RegistState((int)StateEnum.Hero.eState.Down,				new StateFunc.EnterFunc(Down_Enter),				new StateFunc.UpdateFunc(Down_Update),		new StateFunc.ExitFunc(Down_Exit) );
		RegistState((int)StateEnum.Hero.eState.StunSlide,			new StateFunc.EnterFunc(StunSlide_Enter),			new StateFunc.UpdateFunc(StunSlide_Update),	new StateFunc.ExitFunc(StunSlide_Exit));
		RegistState((int)StateEnum.Hero.eState.Stun,				new StateFunc.EnterFunc(Stun_Enter),				new StateFunc.UpdateFunc(Stun_Update),		new StateFunc.ExitFunc(Stun_Exit));
		RegistState((int)StateEnum.Hero.eState.CriticalStiff,		new StateFunc.EnterFunc(CriticalStiff_Enter),		new StateFunc.UpdateFunc(CriticalStiff_Update),	null);
		RegistState((int)StateEnum.Hero.eState.Die,					new StateFunc.EnterFunc(Die_Enter),					new StateFunc.UpdateFunc(Die_Update),		null);
		RegistState((int)eState.Rush,								new StateFunc.EnterFunc(Rush_Enter),				new StateFunc.UpdateFunc(Rush_Update),		new StateFunc.ExitFunc(Rush_Exit));
		RegistState((int)eState.Rebirth,							new StateFunc.EnterFunc(Rebirth_Enter),				null,										null);
		RegistState((int)eState.Attack,								new StateFunc.EnterFunc(Attack_Enter),				new StateFunc.UpdateFunc(Attack_Update),		new StateFunc.ExitFunc(Attack_Exit));
		RegistState((int)eState.ItemSkillBuff,						new StateFunc.EnterFunc(ItemSkillBuff_Enter),		null,										null);
		RegistState((int)eState.ItemSkillDebuff,					new StateFunc.EnterFunc(ItemSkillDebuff_Enter),		null,										null);
		RegistState((int)eState.ItemSkillAttack,					new StateFunc.EnterFunc(ItemSkillAttack_Enter),		null,										null);
		RegistState((int)eState.PetSkill,							new StateFunc.EnterFunc(PetSkill_Enter),			new StateFunc.UpdateFunc(PetSkill_Update),	null);
		RegistState((int)eState.PetSkillFinish,						new StateFunc.EnterFunc(PetSkillFinish_Enter),		null,										null);
		RegistState((int)eState.JumpOut,							new StateFunc.EnterFunc(JumpOut_Enter),				null,										null);
		RegistState((int)eState.JumpHold,							new StateFunc.EnterFunc(JumpHold_Enter),			null,										null);
		RegistState((int)eState.JumpIn,								new StateFunc.EnterFunc(JumpIn_Enter),				null,										null);
		RegistState((int)eState.SocialAction,						new StateFunc.EnterFunc(SocialAction_Enter),		null,										null);
		RegistState((int)eState.Win,								new StateFunc.EnterFunc(Win_Enter),					null,										null);
		RegistState((int)eState.EnterTown,							new StateFunc.EnterFunc(EnterTown_Enter),			null,										null);
		RegistState((int)eState.ExitTown,							new StateFunc.EnterFunc(ExitTown_Enter),			null,										null);
		RegistState((int)eState.Hide,								new StateFunc.EnterFunc(Hide_Enter),				new StateFunc.UpdateFunc(Hide_Update),		null);
		RegistState((int)eState.Show,								new StateFunc.EnterFunc(Show_Enter),				new StateFunc.UpdateFunc(Show_Update),		null);
		RegistState((int)eState.Lose,								new StateFunc.EnterFunc(Lose_Enter),				null,										null);
		RegistState((int)eState.TownSocialReady,					new StateFunc.EnterFunc(TownSocialReady_Enter),		new StateFunc.UpdateFunc(TownSocialReady_Update),	new StateFunc.ExitFunc(TownSocialReady_Exit));
		RegistState((int)eState.TownSocialLoop,						new StateFunc.EnterFunc(TownSocialLoop_Enter),		null,										new StateFunc.ExitFunc(TownSocialLoop_Exit));
		RegistState((int)eState.EnterTraining,						new StateFunc.EnterFunc(EnterTraining_Enter),		null,										null);

		// Message Handler
		RegistMsgHandler((int)eCmd.Idle,		new _BaseObject.OnMsgFunc(OnMsg_Idle));
		// Each command id maps to one handler, which casts the received BaseMsgData to its own
		// message type. A message of another type makes that cast throw.
		RegistMsgHandler((int)eCmd.Move,		new _BaseObject.OnMsgFunc(OnMsg_Move));
		RegistMsgHandler((int)eCmd.MoveTo,		new _BaseObject.OnMsgFunc(OnMsg_MoveTo));
		RegistMsgHandler((int)eCmd.Attacked,	new _BaseObject.OnMsgFunc(OnMsg_Attacked));
		RegistMsgHandler((int)eCmd.AttackedEff,	new _BaseObject.OnMsgFunc(OnMsg_AttackedEff));
		RegistMsgHandler((int)eCmd.Die,			new _BaseObject.OnMsgFunc(OnMsg_Die));
		RegistMsgHandler((int)eCmd.LevelUp,		new _BaseObject.OnMsgFunc(OnMsg_LevelUp));
		RegistMsgHandler((int)eCmd.Rush,		new _BaseObject.OnMsgFunc(OnMsg_Rush));
		RegistMsgHandler((int)eCmd.Rebirth,		new _BaseObject.OnMsgFunc(OnMsg_Rebirth));
		RegistMsgHandler((int)eCmd.Attack,		new _BaseObject.OnMsgFunc(OnMsg_Attack));
		RegistMsgHandler((int)eCmd.ItemSkill,	new _BaseObject.OnMsgFunc(OnMsg_ItemSkill));
		RegistMsgHandler((int)eCmd.PetSkill,	new _BaseObject.OnMsgFunc(OnMsg_PetSkill));
		RegistMsgHandler((int)eCmd.TrigAction,	new _BaseObject.OnMsgFunc(OnMsg_TrigAction));
		RegistMsgHandler((int)eCmd.CreateBullet,new _BaseObject.OnMsgFunc(OnMsg_CreateBullet));
		RegistMsgHandler((int)eCmd.CreateBullets,new _BaseObject.OnMsgFunc(OnMsg_CreateBullets));
		RegistMsgHandler((int)eCmd.CreateMultiBullet,new _BaseObject.OnMsgFunc(OnMsg_CreateMultiBullet));
		RegistMsgHandler((int)eCmd.Buff,		new _BaseObject.OnMsgFunc(OnMsg_Buff));
		RegistMsgHandler((int)eCmd.Debuff,		new _BaseObject.OnMsgFunc(OnMsg_Debuff));
		RegistMsgHandler((int)eCmd.RemoveBuff,	new _BaseObject.OnMsgFunc(OnMsg_RemoveBuff));
		RegistMsgHandler((int)eCmd.RemoveDebuff,new _BaseObject.OnMsgFunc(OnMsg_RemoveDebuff));
		RegistMsgHandler((int)eCmd.RemoveAllBuff,new _BaseObject.OnMsgFunc(OnMsg_RemoveAllBuff));
		RegistMsgHandler((int)eCmd.RemoveAllDebuff,new _BaseObject.OnMsgFunc(OnMsg_RemoveAllDebuff));
		RegistMsgHandler((int)eCmd.RemoveBuffList,new _BaseObject.OnMsgFunc(OnMsg_RemoveBuffList));
		RegistMsgHandler ((int)eCmd.RemoveDebuffList,new _BaseObject.OnMsgFunc(OnMsg_RemoveDebuffList));
		RegistMsgHandler((int)eCmd.StuffBuff,		new _BaseObject.OnMsgFunc(OnMsg_StuffBuff));
		RegistMsgHandler((int)eCmd.CreateMonsters,	new _BaseObject.OnMsgFunc(OnMsg_CreateMonsters));
	}
	
	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);
		
		// A freshly enabled hero starts with no invulnerability time left.
		m_IronTimerStr = AhHelper.EncFloat(0.0f);
		ResetAccumAttackedRate();
		
		// Only the reference is dropped here. Disable is where the card goes back to the pool.
		m_PlayerCard = null;
		m_CurTownSocialId = 0;
		// No item-skill trigger carries over into a new life.
		m_CurItemSkillTrigType = EnumDefine.ItemSkillTrigType.None;
		m_CurPetSlotId = 0;
		m_CurPetSkillId = 0;
		// Social faces are loaded again on demand by LoadSocialFace.
		m_SocialFaceInfo.Clear();
		m_DebuffCoolTimeInfoList.Clear();
	}

	public override void Disable()
	{
		m_DebuffCoolTimeInfoList.Clear();

		// Effects and the player card are returned before the base class disables the object.
		PayBackWeaponEff();
		PayBackTrailEff();

		if (m_PlayerCard != null)
		{
			ObjectManager.PayBackPlayerCard(m_PlayerCard.gameObject);
			m_PlayerCard = null;
		}

		base.Disable();
	}

	public void ClearEquipedPet()
	{
		// Only empties the list. The pet objects stay where they are.
		m_EquipedPets.Clear();
	}

	public void EquipPetbyScript(_BasePet addPet)
	{
		// Adds an existing pet without loading, spawning or placing it.
		m_EquipedPets.Add(addPet);
	}

	public void EquipPet(int petId, int grade, int lv, int slotIdx, bool bForBattle = true)
	{
		// Load resource
		if (ObjectManager.IsLoadedPetSource(petId, grade) == false)
		{
			// Pet resources and pet controllers are loaded with one instance each, only when not
			// loaded yet.
			ObjectManager.LoadPetSource(petId, grade, 1);
		}

		if (CtrlManager.IsLoadedPetCtrlSource(petId, grade) == false)
		{
			CtrlManager.LoadPetCtrlSource(petId, grade, 1);
		}

		// Issue
		string name = m_Name + "_Pet_" + ObjectManager.GetMonUid().ToString();
		GameObject petObj = ObjectManager.IssuePet(petId, grade, name);
		_BasePet petScript = petObj.GetComponent<_BasePet>();
		// The pet fights on the hero's team and reports this hero as its owner.
		petScript.SetTeamId(this.GetTeamId());
		petScript.SetOwnerHero(this);
		petScript.SetInfo(lv, grade);

		// Enable
		Vector3 pos = this.gameObject.transform.position;

		// A pet gets a spring joint and a start position only when a node exists for its slot.
		// Otherwise it appears at the hero's position.
		if (m_PetNodes.Length > 0 && slotIdx < m_PetNodes.Length)
		{
			SpringJoint sj = petObj.GetComponent<SpringJoint>();
			// The joint ties the pet to the hero's rigidbody at the slot node's local offset.
			sj.connectedBody = this.gameObject.rigidbody;
			sj.connectedAnchor = m_PetNodes[slotIdx].transform.localPosition;

			pos = m_PetNodes[slotIdx].transform.position;
			// The slot index is sent only in this branch. RefreshEquipedPetState reads it back to
			// reposition the pet.
			petObj.SendMessage("SetSlotIdx", slotIdx);
		}

		petObj.SendMessage("Enable", pos);
		petObj.SendMessage("Look", this.GetDirection());
		// The list keeps equip order, and that position is the slot id used by GetEquipedPet and
		// by the pet skill states.
		m_EquipedPets.Add(petObj.GetComponent<_BasePet>());

		if (bForBattle)
		{
			// A controller is issued only for battle pets, so pets equipped with bForBattle false
			// have none.
			GameObject ctrl = CtrlManager.IssuePetCtrl(petObj);

			// Auto
			if (PlayHelper.IsMyHero(m_Name))
			{
				// Only the local hero's pets run their controller.
				ctrl.SendMessage("SetAwake", true);
			}
			
			// Pet Max Bullet Count
			PetShootBulletSkill[] skills = petObj.GetComponentsInChildren<PetShootBulletSkill>();
			for (int i = 0; i < skills.Length; i++)
			{
				if (ObjectManager.IsLoadedBulletSource(skills[i].m_BulletId) == false)
				{
					// Bullets for each pet shooting skill are preloaded five at a time when
					// missing.
					ObjectManager.LoadBulletSource(skills[i].m_BulletId, 5);
				}
			}
		}
	}

	public void RefreshEquipedPetState()
	{
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			int slotIdx = m_EquipedPets[i].GetSlotIdx();
			if (m_PetNodes.Length > 0 && slotIdx < m_PetNodes.Length)
			{
				// Pets whose slot has a node are moved onto it and stop colliding with doors.
				m_EquipedPets[i].transform.position = m_PetNodes[slotIdx].transform.position;
				PlayHelper.IgnoreDoorCollison(m_EquipedPets[i].gameObject, true);
			}
		}
	}

	public _BasePet GetEquipedPet(int slotId)
	{
		// The slot id here is the position in the equipped list, not the spring-joint node index.
		if (slotId < 0 || slotId >= m_EquipedPets.Count)
			return null;

		return m_EquipedPets[slotId];
	}

	public List<_BasePet> GetEquipedPetList()
	{
		return m_EquipedPets;
	}

	public override EnumDefine.AttackedEffT ResearchAttEffType(EnumDefine.AttackedEffT srcType)
	{
		// A downed hero returns Min. Rush, item-skill and pet-skill states ignore hit reactions
		// (None).
		if (m_CurState == (int)StateEnum.Hero.eState.Down)
		{
			return EnumDefine.AttackedEffT.Min;
		}

		if (m_CurState == (int)eState.Rush)
		{
			return EnumDefine.AttackedEffT.None;
		}

		if (m_CurState == (int)eState.ItemSkillBuff)
		{
			return EnumDefine.AttackedEffT.None;
		}

		if (m_CurState == (int)eState.ItemSkillDebuff)
		{
			return EnumDefine.AttackedEffT.None;
		}

		if (m_CurState == (int)eState.ItemSkillAttack)
		{
			return EnumDefine.AttackedEffT.None;
		}

		if (m_CurState == (int)eState.PetSkill)
		{
			return EnumDefine.AttackedEffT.None;
		}

		if (m_CurState == (int)eState.PetSkillFinish)
		{
			return EnumDefine.AttackedEffT.None;
		}

		return base.ResearchAttEffType(srcType);
	}

	// 콤보 중 다음 조작이 들어온 경우, 콤보인덱스에 따라 캔슬 타이밍 확인.
	public virtual bool IsPossibleNextCombo(int attackIdx)
	{
		// If not attack state, return false
		if (m_CurState != (int)eState.Attack)
		{
			return false;
		}

		// Example: a table entry of 0.3 allows the next combo once the state timer, advanced by
		// Attack_Update, reaches 0.3.
		int jobIdx = (int)m_JobT;
		// A negative hit time in the table means this combo step can never be cancelled into the
		// next one. Otherwise the next combo is allowed once the state timer reaches that time.
		if (HeroDefine.m_AttackHits[jobIdx, attackIdx] >= 0.0f &&
			m_StateTimer >= HeroDefine.m_AttackHits[jobIdx, attackIdx])
		{
			return true;
		}

		return false;
	}

	// 상태머신을 통해 확인되는 일반 피격
	public override bool IsPossibleAttacked()
	{
		// The iron (invulnerability) timer is stored as an encoded string and must be decoded on
		// every read. Any positive remainder blocks normal hits.
		if (AhHelper.DecToFloat(m_IronTimerStr) > 0.0f)
		{
			return false;
		}

		if (m_CurState == (int)eState.Rush)
		{
			return false;
		}

		if (m_CurState == (int)eState.Rebirth)
		{
			return false;
		}

		if (m_CurState == (int)eState.Win)
		{
			return false;
		}

		if (m_CurState == (int)eState.Lose)
		{
			return false;
		}

		if (m_CurState == (int)eState.ItemSkillBuff)
		{
			return false;
		}

		if (m_CurState == (int)eState.ItemSkillDebuff)
		{
			return false;
		}

		if (m_CurState == (int)eState.ItemSkillAttack)
		{
			return false;
		}

		if (m_CurState == (int)eState.PetSkill)
		{
			return false;
		}

		if (m_CurState == (int)eState.PetSkillFinish)
		{
			return false;
		}

		return base.IsPossibleAttacked();
	}

	public override bool IsPossibleAttackedPetSuperSkill()
	{
		if (AhHelper.DecToFloat(m_IronTimerStr) > 0.0f)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.Rebirth)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.Win)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.Lose)
		{
			return false;
		}
		
		// Only the iron timer and the Rebirth, Win and Lose states are checked here. Rush,
		// item-skill and pet-skill states stay hittable by a pet super skill.
		return base.IsPossibleAttacked();
	}

	/// <summary>
	/// ItemSkillDebuff is not in this list, so a skill can start from that state.
	/// </summary>
	public override bool IsPossibleSkill()
	{
		if (m_CurState == (int)eState.Rush)
		{
			return false;
		}

		if (m_CurState == (int)eState.Rebirth)
		{
			return false;
		}
	
		if (m_CurState == (int)eState.ItemSkillBuff)
		{
			return false;
		}

		if (m_CurState == (int)eState.ItemSkillAttack)
		{
			return false;
		}

		if (m_CurState == (int)eState.PetSkill)
		{
			return false;
		}

		if (m_CurState == (int)eState.PetSkillFinish)
		{
			return false;
		}

		return base.IsPossibleSkill();
	}

	/// <summary>
	/// Blocks exactly the same states and debuffs as IsPossiblePetSkill.
	/// </summary>
	public virtual bool IsPossibleItemSkill()
	{
		if (m_CurState == (int)eState.Rush)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.Rebirth)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.ItemSkillBuff)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.ItemSkillAttack)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.PetSkill)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.PetSkillFinish)
		{
			return false;
		}

		// Both die values are checked, since SelfDamage and OnMsg_Attacked enter
		// CharacterState.Die while OnMsg_Die enters the hero Die state.
		if (m_CurState == (int)EnumDefine.CharacterState.Die)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Die)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Slide)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Down)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Stun)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.CriticalStiff)
		{
			return false;
		}
		
		if (HasDebuff(EnumDefine.DebuffT.FER))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.SLP))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.STN))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.CHM))
			return false;

		return true;
	}
	
	public virtual bool IsPossiblePetSkill()
	{
		if (m_CurState == (int)eState.Rush)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.Rebirth)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.ItemSkillBuff)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.ItemSkillAttack)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.PetSkill)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.PetSkillFinish)
		{
			return false;
		}
		
		if (m_CurState == (int)EnumDefine.CharacterState.Die)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Die)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Slide)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Down)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.Stun)
		{
			return false;
		}
		
		if (m_CurState == (int)StateEnum.Hero.eState.CriticalStiff)
		{
			return false;
		}
		
		if (HasDebuff(EnumDefine.DebuffT.FER))
			return false;

		if (HasDebuff(EnumDefine.DebuffT.SLP))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.STN))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.CHM))
			return false;
		
		return true;
	}
	
	public bool IsPossiblePotion()
	{
		if (m_CurState == (int)StateEnum.Hero.eState.Die)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// CHM does not stop movement, though it does stop attacks, item skills and pet skills.
	/// </summary>
	public bool IsPossibleMove()
	{
		if (HasDebuff(EnumDefine.DebuffT.FER))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.SLP))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.STN))
			return false;
		
		return true;
	}

	/// <summary>
	/// Unlike IsPossibleSkill, the Attack state also blocks MoveTo.
	/// </summary>
	public override bool IsPossibleMoveTo()
	{
		if (m_CurState == (int)eState.Rush)
		{
			return false;
		}

		if (m_CurState == (int)eState.Rebirth)
		{
			return false;
		}

		if (m_CurState == (int)eState.Attack)
		{
			return false;
		}

		if (m_CurState == (int)eState.ItemSkillBuff)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.ItemSkillAttack)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.PetSkill)
		{
			return false;
		}
		
		if (m_CurState == (int)eState.PetSkillFinish)
		{
			return false;
		}

		return base.IsPossibleMoveTo();
	}

	public virtual bool IsPossibleGetItem()
	{
		return true;
	}

	public virtual bool IsPossibleRush()
	{
		if (HasDebuff(EnumDefine.DebuffT.FER))
			return false;

		if (HasDebuff(EnumDefine.DebuffT.SLP))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.STN))
			return false;

		// Rush can only start from Idle, Stiff, Slide, Move, MoveTo or Attack.
		if (m_CurState == (int)StateEnum.Hero.eState.Idle || 
			m_CurState == (int)StateEnum.Hero.eState.Stiff ||
			m_CurState == (int)StateEnum.Hero.eState.Slide ||
			m_CurState == (int)StateEnum.Hero.eState.Move ||
			m_CurState == (int)StateEnum.Hero.eState.MoveTo ||
			m_CurState == (int)eState.Attack)
		{
			return true;
		}

		return false;
	}

	public bool IsPossibleAttack()
	{
		if (HasDebuff(EnumDefine.DebuffT.FER))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.SLP))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.STN))
			return false;
		
		if (HasDebuff(EnumDefine.DebuffT.CHM))
			return false;
		
		return true;
	}

	/// <summary>
	/// Each debuff type has its own block passive, and a roll happens only for the type asked
	/// about, so one call makes at most one roll after the base check.
	/// </summary>
	public override bool IsBlockDebuff(EnumDefine.DebuffT debuffId)
	{
		if (base.IsBlockDebuff(debuffId))
			return true;

		if (debuffId == EnumDefine.DebuffT.CTU && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_CTU))
			return true;

		if (debuffId == EnumDefine.DebuffT.NMR && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_NMR))
			return true;

		if (debuffId == EnumDefine.DebuffT.UDD && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_UDD))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.GDG && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_GDG))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.ATH && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_ATH))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.ETR && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_ETR))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.HNG && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_HNG))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.FER && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_FER))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.VAN && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_VAN))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.SLC && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_SLC))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.BOD && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_BOD))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.NMB && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_NMB))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.CS && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_CS))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.BLD && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_BLD))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.SLP && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_SLP))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.STN && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_STN))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.ALB && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_ALB))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.SLW && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_SLW))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.POS && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_POS))
			return true;
		
		// CommonDebuffMin, the debuff OnMsg_Attacked adds for PS damage, is blocked by the BR_PS
		// passive.
		if (debuffId == EnumDefine.DebuffT.CommonDebuffMin && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_PS))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.BOW && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_BOW))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.FGT && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_FGT))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.BOA && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_BOA))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.CHM && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_CHM))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.FR && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_FR))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.WEK && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_WEK))
			return true;
		
		if (debuffId == EnumDefine.DebuffT.MCU && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_MCU))
			return true;

		if (debuffId == EnumDefine.DebuffT.SOD && IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_SOD))
		{
			return true;
		}

		return false;
	}

	private bool IsSucessBlockDebuffFromItemPassive(EnumDefine.ItemPassiveSkillID passiveId)
	{
		float fAccValue = GetItemPassiveAccumRefValue1((int)passiveId);
		// The passive with id 10110 is added to every per-debuff block chance, so it raises the
		// chance of blocking any debuff type.
		fAccValue += GetItemPassiveAccumRefValue1(10110);	// 상시발동

		// The roll is a percentage from 1 to 100 inclusive, and the accumulated value is truncated
		// to an int. Example: 25 + 10 = 35 blocks on rolls 1..35, which is 35%. A value of 100 or
		// more always blocks, and anything below 1 never does.
		if (fAccValue > 0f)
		{
			int random = UnityEngine.Random.Range(1, 101);
			if (random <= (int)fAccValue)
				return true;
		}
		
		return false;
	}
	
	public override bool IsBlockAttackedEff(EnumDefine.AttackedEffT attEffT)
	{
		if (base.IsBlockAttackedEff(attEffT))
		{
			return true;
		}

		if (attEffT == EnumDefine.AttackedEffT.DWN && IsSucessBlockAttEffFromItemPassive(EnumDefine.ItemPassiveSkillID.BR_DOWN))
		{
			return true;
		}

		return false;
	}
	
	private bool IsSucessBlockAttEffFromItemPassive(EnumDefine.ItemPassiveSkillID passiveId)
	{
		float fAccValue = GetItemPassiveAccumRefValue1((int)passiveId);
		
		if (fAccValue > 0f)
		{
			int random = UnityEngine.Random.Range(1, 101);
			// Uses the same 1..100 percentage roll as the debuff block, but without the extra
			// passive 10110.
			if (random <= (int)fAccValue)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// VAN and POS block MP regen. UpdateObj checks this before calling UpdateMPA.
	/// </summary>
	public bool IsPossibleMPA()
	{
		if (HasDebuff(EnumDefine.DebuffT.VAN))
			return false;

		if (HasDebuff(EnumDefine.DebuffT.POS))
			return false;
		
		return true;
	}

	public override bool IsPossibleDebuff(EnumDefine.DebuffT type)
	{
		BaseDebuff findOne = m_Debuffs.Find(delegate(BaseDebuff debuff)
		{
			return debuff.GetDebuffType() == type;
		});

		// A debuff type that is already active cannot be applied a second time.
		if (findOne != null)
			return false;

		DebuffCoolTimeInfo findOne1 = m_DebuffCoolTimeInfoList.Find(delegate(DebuffCoolTimeInfo info)
		{
			return info.type == type;
		});

		if (findOne1 != null && findOne1.coolTime > 0f)
			return false;

		return true;
	}

	private void SetMaxHPMPForRebirth()
	{
		int wGrowth = GetGrowth(EnumDefine.GrowthT.Min);
		ChBasicStatData chStatData = FileManager.findChBasicStatFromId(wGrowth);
		// Revival refills HP and MP to their max.
		SetStatusBase(EnumDefine.BaseStatT.Min, GetStatusBase(EnumDefine.BaseStatT.MHP));
		SetStatusBase(EnumDefine.BaseStatT.MP, GetStatusBase(EnumDefine.BaseStatT.MMP));
	}

	public override float GetStatusBase(EnumDefine.BaseStatT baseType)
	{
		float ret = base.GetStatusBase(baseType);

		// MP 스텟에 더해줌.
		if (baseType == EnumDefine.BaseStatT.MMP)
		{
			float fAddAcc = 0f;
			// The pets' MAG stats add to max MP, so equipping or removing pets changes MMP.
			for (int i = 0; i < m_EquipedPets.Count; ++i)
			{
				fAddAcc += m_EquipedPets[i].GetStatusBase(EnumDefine.PetBaseStatT.MAG);
			}
			
			ret += fAddAcc;
		}
		
		return ret;
	}

	public void Init_HP_MP(int level)
	{
		// Row of the basic stat table for this level.
		ChBasicStatData pStatData = FileManager.findChBasicStatFromId(level);

		// The MP regen rate comes from the global ref "HMPC".
		SetStatusBase(EnumDefine.BaseStatT.MPC, FileManager.findGlobalRefFromId("HMPC").Max);
		
		// Only WR, AC and WZ are handled. Any other job keeps its previous HP and MP values.
		if ( (int)m_JobT == (int)EnumDefine.JobT.WR )
		{
			SetStatusBase(EnumDefine.BaseStatT.MHP, pStatData.GetWR_HP());
			SetStatusBase(EnumDefine.BaseStatT.MMP, pStatData.GetWR_MP());
			// BaseStatT.Min serves as current HP here (set from MHP and checked for death
			// elsewhere), and MP as current MP, so a level reset fills both to their new maxima.
			SetStatusBase(EnumDefine.BaseStatT.Min, GetStatusBase(EnumDefine.BaseStatT.MHP));
			SetStatusBase(EnumDefine.BaseStatT.MP, GetStatusBase(EnumDefine.BaseStatT.MMP));
		}
		else if (m_JobT == EnumDefine.JobT.AC)
		{
			SetStatusBase(EnumDefine.BaseStatT.MMP, pStatData.GetAC_MP());
			SetStatusBase(EnumDefine.BaseStatT.MHP, pStatData.GetAC_HP());
			SetStatusBase(EnumDefine.BaseStatT.Min, GetStatusBase(EnumDefine.BaseStatT.MHP));
			SetStatusBase(EnumDefine.BaseStatT.MP, GetStatusBase(EnumDefine.BaseStatT.MMP));
		}
		else if (m_JobT == EnumDefine.JobT.WZ)
		{
			SetStatusBase(EnumDefine.BaseStatT.MHP, pStatData.GetWZ_HP());
			SetStatusBase(EnumDefine.BaseStatT.MMP, pStatData.GetWZ_MP());
			SetStatusBase(EnumDefine.BaseStatT.Min, GetStatusBase(EnumDefine.BaseStatT.MHP));
			SetStatusBase(EnumDefine.BaseStatT.MP, GetStatusBase(EnumDefine.BaseStatT.MMP));
		}
	}

	
	// Set Status By Level
	public override void SetStatusByLevel( int level )
	{
		// Level MHP,MP Setting
		Init_HP_MP(level);
		
		// Level ATT, DEF Setting
		RefreshATT_DEF();
	}
	
	// Equip Parts
	public void EquipParts( EnumDefine.ItemT itemT, EnumDefine.ChEquipT equipT, _BaseItem recvItem )
	{
		_BaseParts equipParts = null;
		// Equip types 100..102 are sub parts. A null item is ignored for them, and every call
		// appends a new entry to m_SubParts instead of replacing an old one.
		if ((int)equipT >= 100 && (int)equipT < 103)
		{
			if (recvItem == null )
				return;

			equipParts = new _BaseParts();
			equipParts.SetSubParts(true);
			m_SubParts.Add(equipParts);
		}
		else if( (int)itemT == (int)EnumDefine.ItemT.Parts )
		{
			// The equip type is used directly as the parts index.
			equipParts = m_Parts[(int)equipT];
		}
		else if( itemT == EnumDefine.ItemT.Costume )
		{
			if( (int)equipT >= (int)EnumDefine.ItemSubType.COS_Max )
			{
				Debug.Log("Error : Costume EquipT : " + equipT);
				return;
			}
			equipParts = m_CostumeParts[(int)equipT];
		}

		// A null item empties the slot and refreshes stats. The HP/MP shift below is not applied
		// on this path.
		if( recvItem == null )
		{
			equipParts.Clear();
			RefreshATT_DEF();
			RefreshOption();
			return;
		}

		// Only Parts and Costume items are accepted. Any other type leaves the slot as it was, so
		// a sub-part entry already added above stays in the list.
		if ((int)recvItem.GetItemType() != (int)EnumDefine.ItemT.Parts && recvItem.GetItemType() != EnumDefine.ItemT.Costume)
		{
			SDebug.Log ("EquipParts Error - ItemTpe : " + recvItem.GetItemType().ToString ());
			return;
		}

		// MHP and MMP are captured before the change so that current HP/MP can be shifted by the
		// same amount afterwards.
		float currMHP = GetStatusBase (EnumDefine.BaseStatT.MHP);
		float currMMP = GetStatusBase (EnumDefine.BaseStatT.MMP);

		// Parts Base Info
		equipParts.SetData(
			recvItem.GetPartsType(),
			recvItem.GetAtt(),
			recvItem.GetDef(),
			recvItem.GetRefID(),
			recvItem.GetGrade(),
			recvItem.GetUpgrade(),
			recvItem.GetQuality(),
			recvItem.GetAttributeT(),
			recvItem.IsShowVisual(),
			(int)recvItem.GetItemSubType(),
			recvItem.GetItemSkillType(),
			recvItem.GetItemSkillLevel(),
			recvItem.GetSetOptionID());
		
		// Parts Main Opt
		equipParts.ClearMainOption();
		// Old options are cleared first, so equipping the same slot again does not stack them.
		equipParts.ClearRankOption();
		equipParts.ClearSubOption();

		List<_BaseOption> mainList = recvItem.GetMainOptionList();
		for( int i = 0; i < mainList.Count; i++ )
		{
			equipParts.AddMainOption(mainList[i]);					    	
		}
		
		// Parts Rank Opt
		equipParts.SetRankOptOpenV(recvItem.GetRankOptOpenV());

		List<_BaseOption> rankList = recvItem.GetRankOptionList();
		for( int j = 0; j < rankList.Count; j++ )
		{
			equipParts.AddRankOption(rankList[j]);
		}
		
		// Parts Sub Opt
		List<_BaseOption> subList = recvItem.GetSubOptionList();
		for( int k = 0; k < subList.Count; k++ )
		{
			equipParts.AddSubOption(subList[k]);
		}

		// Parts Rune MainOpt
		List<_BaseOption> rMainList = recvItem.GetRuneMainOptionList();
		for( int l = 0; l < rMainList.Count; l++ )
		{
			equipParts.AddRuneMainOption(rMainList[l]);					    	
		}

		// Parts Rune SubOpt
		List<_BaseOption> rSubList = recvItem.GetRuneSubOptionList();
		for (int l = 0; l < rSubList.Count; l++)
		{
			equipParts.AddRuneSubOption(rSubList[l]);
		}

		// Parts Rune SetOpt
		List<_BaseOption> rSetList = recvItem.GetRuneSetOptionList();
		for (int l = 0; l < rSetList.Count; l++)
		{
			equipParts.AddRuneSetOption(rSetList[l]);
		}

		// Parts Rune ExOpt
		List<_BaseOption> rExList = recvItem.GetRuneExOptionList();
		for (int l = 0; l < rExList.Count; l++)
		{
			equipParts.AddRuneExOption(rExList[l]);
		}

		
		// Stats are rebuilt only after all options are copied, so the new max HP and MP include
		// them.
		RefreshATT_DEF();
		RefreshOption();
		
		float revisedMHP = GetStatusBase (EnumDefine.BaseStatT.MHP);
		float revisedMMP = GetStatusBase (EnumDefine.BaseStatT.MMP);

		// Current HP/MP move by the change in max, so the missing amount is kept. Example: MHP
		// going 1000→1200 with HP 700 gives HP 900. Unequipping can lower current HP the same way.
		float tmp1 = revisedMHP - currMHP;
		float tmp2 = revisedMMP - currMMP;
		
		SetStatusBase(EnumDefine.BaseStatT.Min, GetStatusBase(EnumDefine.BaseStatT.Min) + tmp1);
		SetStatusBase(EnumDefine.BaseStatT.MP, GetStatusBase(EnumDefine.BaseStatT.MP) + tmp2);
	}
	
	public void UnEquipParts( EnumDefine.ChEquipT equipT )
	{
		// Same shift as in EquipParts. Example: MHP going 1200→1000 with HP 900 gives HP 700.
		float currMHP = GetStatusBase (EnumDefine.BaseStatT.MHP);
		float currMMP = GetStatusBase (EnumDefine.BaseStatT.MMP);

		m_Parts[(int)equipT].Clear();
		RefreshATT_DEF();
		RefreshOption();
		
		float revisedMHP = GetStatusBase (EnumDefine.BaseStatT.MHP);
		float revisedMMP = GetStatusBase (EnumDefine.BaseStatT.MMP);

		float tmp1 = revisedMHP - currMHP;
		float tmp2 = revisedMMP - currMMP;

		SetStatusBase(EnumDefine.BaseStatT.Min, GetStatusBase(EnumDefine.BaseStatT.Min) + tmp1);
		SetStatusBase(EnumDefine.BaseStatT.MP, GetStatusBase(EnumDefine.BaseStatT.MP) + tmp2);
	}
	
	public void RefreshATT_DEF()
	{
		// The growth value picks the basic stat row.
		int growthTID = GetGrowth(EnumDefine.GrowthT.Min);
		ChBasicStatData pStatData = FileManager.findChBasicStatFromId( growthTID );
		
		float currAtt = 0;
		float currDef = 0;

		// Jobs other than WR, AC and WZ start from 0 attack and 0 defense.
		if ((int)m_JobT == (int)EnumDefine.JobT.WR)
		{
			currAtt = pStatData.GetWR_ATT();
			currDef = pStatData.GetWR_DEF();
		}
		else if (m_JobT == EnumDefine.JobT.AC)
		{
			currAtt = pStatData.GetAC_ATT();
			currDef = pStatData.GetAC_DEF();
		}
		else if (m_JobT == EnumDefine.JobT.WZ)
		{
			currAtt = pStatData.GetWZ_ATT();
			currDef = pStatData.GetWZ_DEF();
		}

		// Attack and defense are rebuilt from the level table on every call. Nothing accumulates
		// between calls.
		for ( int i = 0; i < (int) EnumDefine.PartsT.Max; i++ )
		{
			// The BOW debuff drops the weapon's attack and defense entirely. BOA drops helmet,
			// upper, lower and back.
			if (HasDebuff(EnumDefine.DebuffT.BOW) && i == (int)EnumDefine.PartsT.WP)
				continue;
			
			if (HasDebuff(EnumDefine.DebuffT.BOA) && 
			    (i == (int)EnumDefine.PartsT.HM || i == (int)EnumDefine.PartsT.UP || i == (int)EnumDefine.PartsT.LW || i == (int)EnumDefine.PartsT.BK))
			    continue;
			
			// The part's item skill level serves as its training level, and 0 means no training
			// bonus.
			int iTrainingLevel = m_Parts[i].GetItemSkillLevel();
			if (iTrainingLevel > 0)
			{
				EnumDefine.PartsT trainingTarget = m_Parts[i].GetPartsT();
				// The training bonus is a percentage of the part's own value, added on top of it.
				// Example: ATT 200 with a bonus of 15 adds 30, giving 230 from this part.
				float trainingOptValue = FileManager.findItemTrainingBonusValue(trainingTarget, iTrainingLevel) * 0.01f;
				
				if ( (int)trainingTarget == (int)EnumDefine.PartsT.WP )
				{
					currAtt += m_Parts[i].GetATT() * trainingOptValue;
				}
				else if ( trainingTarget == EnumDefine.PartsT.HM || trainingTarget == EnumDefine.PartsT.FC ||
				          trainingTarget == EnumDefine.PartsT.UP || trainingTarget == EnumDefine.PartsT.LW ||
				          trainingTarget == EnumDefine.PartsT.BK )
				{
					currDef += m_Parts[i].GetDEF() * trainingOptValue;
				}
			}

			currAtt += m_Parts[i].GetATT();
			currDef += m_Parts[i].GetDEF();
		}

		for (int i = 0; i < m_SubParts.Count; i++)
		{
			float trainingOptValue = 0;

			// The factor is 0 here, so sub parts add nothing to attack or defense.
			currAtt += m_SubParts[i].GetATT() * trainingOptValue;
			currDef += m_SubParts[i].GetDEF() * trainingOptValue;
		}
		
		SetStatusBase (EnumDefine.BaseStatT.ATT, currAtt);
		SetStatusBase (EnumDefine.BaseStatT.DEF, currDef);
	}

	private bool IsCostumeSetBuff()
	{
		// A global switch can turn costume set buffs off entirely.
		if (GeneralDefine.m_UseCostumeSetBuff == false)
			return false;

		// 귀걸이는 검사하지 않는다.
		for (int i = 0; i < (int)EnumDefine.ItemSubType.COS_Max; i++)
		{
			if (i == (int)EnumDefine.ItemSubType.COS_BP)
				continue;

			// A value of -1 marks an empty slot. Any empty costume slot other than COS_BP cancels
			// the buff.
			if (m_CostumeParts[i].GetCostumeSubT() == -1)
				return false;
		}

		return true;
	}
	
	protected virtual void RefreshOption()
	{
		// Every option type is recomputed from scratch: parts and runes, costumes, skill, guild
		// skill and set effects. The total replaces the old status option value.
		for (int i = 0; i < (int)EnumDefine.OptT.Max; i++)
		{
			float currValue = 0f;
			for (int j = 0; j < (int)EnumDefine.PartsT.Max; j++)
			{
				currValue += m_Parts[j].GetOptionValue((EnumDefine.OptT)i);
				currValue += m_Parts[j].GetRuneOptionValue((EnumDefine.OptT)i);
			}

			// The costume-set multiplier (global ref "CSBR") scales only the costume options.
			// Equipment options are not affected.
			float useCostumeSetValue = 1f;
			bool bIsCostumeSetBuff = IsCostumeSetBuff();
			if (bIsCostumeSetBuff)
			{
				GlobalRefData grData = FileManager.findGlobalRefFromId("CSBR");
				useCostumeSetValue = grData.Min;
			}

			for (int j = 0; j < (int)EnumDefine.ItemSubType.COS_Max; j++)
			{
				// Example: a costume option of 10 with a multiplier of 1.5 adds 15.
				currValue += m_CostumeParts[j].GetOptionValue((EnumDefine.OptT)i) * useCostumeSetValue;
			}

			// Only the first skill entry whose option type matches adds its upPercent.
			HeroSkillInfo info = GetSkillInfo((EnumDefine.OptT)i);
			if (info != null)
			{
				currValue += info.upPercent;
			}

			// Guild Skill
			GuildManager.GSkillInfo gInfo = GetGuildSkillInfo((EnumDefine.OptT)i);
			if (gInfo != null)
			{
				// The base-data id comes from the guild skill id together with its level.
				int id = FileManager.GetGuildSkillBaseID(gInfo.m_Id, gInfo.m_Lv);
				GuildSkillBaseData data = FileManager.findGuildSkillBaseData(id);
				if (data != null)
				{
					currValue += data.UpPercent;
				}
			}

			// Set Option
			currValue += GetPartsSetOption((EnumDefine.OptT)i);

			SetStatusOption((EnumDefine.OptT)i, currValue);
		}
	}

	private float GetPartsSetOption(EnumDefine.OptT optionType)
	{
		// A global switch can turn set effects off, which gives 0 for every option.
		if (GeneralDefine.m_bUsePartsSetEffect == false)
			return 0f;

		float changeValue = 0f;

		// UD - 999
		// HM - 100, FC - 101, UP - 102, LW - 103, BK - 104
		// BP - 500, BH - 501, BD - 502
		int[] accValues = new int[5];
		// Three groups of parallel arrays hold a set id, its grade and how many pieces share that
		// pair. There are five slots for weapon, helmet, upper, lower and back, three for BP, BH
		// and BD, and five for costumes.
		int[] accGrades = new int[5];
		int[] accCounts = new int[5];
		for (int i = 0; i < accValues.Length; i++)
		{
			accValues[i] = 0;
			accGrades[i] = 0;
			accCounts[i] = 0;
		}

		int[] accValues2 = new int[3];
		int[] accGrades2 = new int[3];
		int[] accCounts2 = new int[3];
		for (int i = 0; i < accValues2.Length; i++)
		{
			accValues2[i] = 0;
			accGrades2[i] = 0;
			accCounts2[i] = 0;
		}


		int[] accValues3 = new int[5];
		int[] accGrades3 = new int[5];
		int[] accCounts3 = new int[5];
		for (int i = 0; i < accValues3.Length; i++)
		{
			accValues3[i] = 0;
			accGrades3[i] = 0;
			accCounts3[i] = 0;
		}

		for (int i = 0; i < (int)EnumDefine.PartsT.Max; i++)
		{
			int accGrade = m_Parts[i].GetGrade();
			int accValue = m_Parts[i].GetSetOptionID();
			// A set id of 0 or less means the part belongs to no set.
			if (accValue <= 0)
				continue;

			// Equip Value and Count Accumulation
			if (i == (int)EnumDefine.PartsT.WP || i == (int)EnumDefine.PartsT.HM ||
			    i == (int)EnumDefine.PartsT.UP || i == (int)EnumDefine.PartsT.LW ||
			    i == (int)EnumDefine.PartsT.BK)
			{
				// The part goes into the first empty slot or into the slot with the same set id
				// and grade. Example: upper, lower and back in set 7 at grade 5 fill one slot with
				// count 3, and a set-7 weapon at grade 6 takes a second slot.
				for (int j = 0; j < accValues.Length; j++)
				{
					if (accValues[j] <= 0)
					{
						accValues[j] = accValue;
						accGrades[j] = accGrade;
						accCounts[j] = 1;
						break;
					}
					else if(accValues[j] == accValue && accGrades[j] == accGrade)
					{
						accCounts[j] += 1;
						break;
					}
				}
			}
			else if (i == (int)EnumDefine.PartsT.BP || i == (int)EnumDefine.PartsT.BH ||
			         i == (int)EnumDefine.PartsT.BD)
			{
				for (int j = 0; j < accValues2.Length; j++)
				{
					if (accValues2[j] <= 0)
					{
						accValues2[j] = accValue;
						accGrades2[j] = accGrade;
						accCounts2[j] = 1;
						break;
					}
					else if(accValues2[j] == accValue && accGrades2[j] == accGrade)
					{
						accCounts2[j] += 1;
						break;
					}
				}
			}
		}

		// Costume
		for (int i = 0; i < (int)EnumDefine.ItemSubType.COS_Max; i++)
		{
			// Costume pieces all count as grade 1, so costumes group by set id alone.
			int accGrade = 1;
			int accValue = m_CostumeParts[i].GetSetOptionID();
			if (accValue <= 0)
				continue;
			
			// Equip Value and Count Accumulation
			if (i == (int)EnumDefine.PartsT.WP || i == (int)EnumDefine.PartsT.HM ||
			    i == (int)EnumDefine.PartsT.UP || i == (int)EnumDefine.PartsT.LW ||
			    i == (int)EnumDefine.PartsT.BK)
			{
				for (int j = 0; j < accValues3.Length; j++)
				{
					if (accValues3[j] <= 0)
					{
						accValues3[j] = accValue;
						accGrades3[j] = accGrade;
						accCounts3[j] = 1;
						break;
					}
					else if(accValues3[j] == accValue && accGrades3[j] == accGrade)
					{
						accCounts3[j] += 1;
						break;
					}
				}
			}
		}

		// Get Option Set Effect
		// Sets of same item
		for (int i = 0; i < accValues.Length; i++)
		{
			// A lone piece gives no set effect.
			if (accValues[i] > 0 && accCounts[i] > 1)
			{
				// Every tier from the piece count down to 2 is applied and summed. Example: 4
				// matching pieces apply the 4-, 3- and 2-piece effects.
				for (int j = accCounts[i]; j > 1; j--)
				{
					// Check UP, DOWN Set
					int targetOptId = FileManager.GetPartsSetEffectID(accValues[i], m_JobT, accGrades[i], j);
					if (targetOptId == (int)optionType)
					{
						changeValue += FileManager.GetPartsSetEffectValue(accValues[i], m_JobT, accGrades[i], j);
					}

					// Check Attack Speed
					if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
					    optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
					    optionType == EnumDefine.OptT.TD_UPR)
					{
						// A set effect with id 221 counts for all five UPR options, and one with
						// id 107 for all five DOWNR options. RefreshOption asks for every option,
						// so that value reaches each of the five.
						if (targetOptId == 221)
						{
							changeValue += FileManager.GetPartsSetEffectValue(accValues[i], m_JobT, accGrades[i], j);
						}
					}

					// Check Move Speed
					if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
					    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
					    optionType == EnumDefine.OptT.TD_DOWNR)
					{
						if (targetOptId == 107)
						{
							changeValue += FileManager.GetPartsSetEffectValue(accValues[i], m_JobT, accGrades[i], j);
						}
					} 
				}
			}
		}

		for (int i = 0; i < accValues2.Length; i++)
		{
			// Accessory sets follow the same tier rules as the equipment sets.
			if (accValues2[i] > 0 && accCounts2[i] > 1)
			{
				for (int j = accCounts2[i]; j > 1; j--)
				{
					// Check UP, DOWN Set
					int targetOptId = FileManager.GetPartsSetEffectID(accValues2[i], m_JobT, accGrades2[i], j);
					if (targetOptId == (int)optionType)
					{
						changeValue += FileManager.GetPartsSetEffectValue(accValues2[i], m_JobT, accGrades2[i], j);
					}
					
					// Check Attack Speed
					if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
					    optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
					    optionType == EnumDefine.OptT.TD_UPR)
					{
						if (targetOptId == 221)
						{
							changeValue += FileManager.GetPartsSetEffectValue(accValues2[i], m_JobT, accGrades2[i], j);
						}
					}
					
					// Check Move Speed
					if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
					    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
					    optionType == EnumDefine.OptT.TD_DOWNR)
					{
						if (targetOptId == 107)
						{
							changeValue += FileManager.GetPartsSetEffectValue(accValues2[i], m_JobT, accGrades2[i], j);
						}
					} 
				}
			}
		}


		// Costume Set
		for (int i = 0; i < accValues3.Length; i++)
		{
			// Costume sets follow the same tier rules, grouped by set id alone.
			if (accValues3[i] > 0 && accCounts3[i] > 1)
			{
				for (int j = accCounts3[i]; j > 1; j--)
				{
					// Check UP, DOWN Set
					int targetOptId = FileManager.GetPartsSetEffectID(accValues3[i], m_JobT, accGrades3[i], j);
					if (targetOptId == (int)optionType)
					{
						changeValue += FileManager.GetPartsSetEffectValue(accValues3[i], m_JobT, accGrades3[i], j);
					}
					
					// Check Attack Speed
					if (optionType == EnumDefine.OptT.ND_UPR || optionType == EnumDefine.OptT.PD_UPR ||
					    optionType == EnumDefine.OptT.ID_UPR || optionType == EnumDefine.OptT.FD_UPR ||
					    optionType == EnumDefine.OptT.TD_UPR)
					{
						if (targetOptId == 221)
						{
							changeValue += FileManager.GetPartsSetEffectValue(accValues3[i], m_JobT, accGrades3[i], j);
						}
					}
					
					// Check Move Speed
					if (optionType == EnumDefine.OptT.ND_DOWNR || optionType == EnumDefine.OptT.PD_DOWNR ||
					    optionType == EnumDefine.OptT.ID_DOWNR || optionType == EnumDefine.OptT.FD_DOWNR ||
					    optionType == EnumDefine.OptT.TD_DOWNR)
					{
						if (targetOptId == 107)
						{
							changeValue += FileManager.GetPartsSetEffectValue(accValues3[i], m_JobT, accGrades3[i], j);
						}
					} 
				}
			}
		}

		return changeValue;
	}

	// 대기실에서의 스텟셋팅
	public void ApplyOptByWaitRoom()
	{
		// 미니숍 축복 버프 - 야생체험
		if (m_MiniShopRandomBuffID > 0)
		{
			MiniShopBlessingBuffData miniData = FileManager.findIfMiniShopBlessingBuffDataFromId(m_MiniShopRandomBuffID);
			if (miniData != null)
			{
				for (int i = 0; i < miniData.OptID.Length; i++)
				{
					// Negative option ids in a blessing entry are skipped.
					if (miniData.OptID [i] >= 0)
					{
						// Bonuses are added to the current option value, so they last only until
						// RefreshOption rebuilds the options.
						float currOptionValue = GetStatusOption((EnumDefine.OptT)miniData.OptID [i]);
						SetStatusOption((EnumDefine.OptT)miniData.OptID [i], currOptionValue + miniData.OptValue [i]);
					}
				}
			}
		}

		// 미니숍 버프
		for (int i = 0; i < m_MiniShopBuffIDs.Count; i++)
		{
			if (m_MiniShopBuffIDs[i] > 0)
			{
				MiniShopBuffData miniData = FileManager.findIfMiniShopBuffDataFromId(m_MiniShopBuffIDs[i]);
				if (miniData != null && miniData.OptID >= 0)
				{
					float currOptionValue = GetStatusOption((EnumDefine.OptT)miniData.OptID);
					SetStatusOption((EnumDefine.OptT)miniData.OptID, currOptionValue + miniData.GetOptValue());
				}
			}
		}

		// MHP is read after the options change and written as current HP, so the hero starts the
		// room at full HP.
		float currMHP = GetStatusBase (EnumDefine.BaseStatT.MHP);
		
		// Opt에 의해서 변화된 MHP를 Base에 저장한다.
		SetStatusBase (EnumDefine.BaseStatT.Min, currMHP);
	}

	// 파티룸에서의 스텟셋팅
	public void ApplyOptByPartyRoom()
	{
		// 미니숍 축복 버프 - 미니숍에 사용한 id만 사용.
		m_ApplyRandomBuffIds.Clear();
		int playerCnt = PlayerDataManager.GetGamePlayerNum();
		for (int i = 0; i < playerCnt; i++)
		{
			PlayerDataManager.GamePlayerInfo gpNum = PlayerDataManager.GetGamePlayerInfo(i);
			if (gpNum.m_RandomBuffId > 0)
			{
				// A blessing id chosen by several players is applied only once.
				bool bExist = m_ApplyRandomBuffIds.Exists(delegate(int curId)
				{
					return curId == gpNum.m_RandomBuffId;
				});

				if (bExist == false)
				{
					m_ApplyRandomBuffIds.Add(gpNum.m_RandomBuffId);
				}
			}
		}

		for (int i = 0; i < m_ApplyRandomBuffIds.Count; i++)
		{
			MiniShopBlessingBuffData miniData = FileManager.findIfMiniShopBlessingBuffDataFromId(m_ApplyRandomBuffIds[i]);
			if (miniData != null)
			{
				for (int j = 0; j < miniData.OptID.Length; j++)
				{
					float currOptionValue = GetStatusOption((EnumDefine.OptT)miniData.OptID[j]);
					SetStatusOption((EnumDefine.OptT)miniData.OptID[j], currOptionValue + miniData.OptValue[j]);
				}
			}
		}

		// 미니숍 버프
		for (int i = 0; i < m_MiniShopBuffIDs.Count; i++)
		{
			if (m_MiniShopBuffIDs[i] > 0)
			{
				MiniShopBuffData miniData = FileManager.findIfMiniShopBuffDataFromId(m_MiniShopBuffIDs[i]);
				if (miniData != null && miniData.OptID >= 0)
				{
					float currOptionValue = GetStatusOption((EnumDefine.OptT)miniData.OptID);
					SetStatusOption((EnumDefine.OptT)miniData.OptID, currOptionValue + miniData.GetOptValue());
				}
			}
		}
		
		float currMHP = GetStatusBase (EnumDefine.BaseStatT.MHP);
		
		// Opt에 의해서 변화된 MHP를 Base에 저장한다.
		SetStatusBase (EnumDefine.BaseStatT.Min, currMHP);
	}

	protected override float GetOptUpValueFromItemPassiveSkill(EnumDefine.OptT optionType)
	{
		float retValue = 0f;

		if (optionType == EnumDefine.OptT.HPU)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_HP);
		}
		else if (optionType == EnumDefine.OptT.MPU)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_MP);
		}
		else if(optionType == EnumDefine.OptT.ATTR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_ATT);

			for (int i = 0; i < m_Debuffs.Count; i++)
			{
				EnumDefine.DebuffT curType = m_Debuffs[i].GetDebuffType();
				// GetItemPassiveAccumRefValue1_OnDebuff checks its own debuff ids and does not
				// read curType, so each pass returns the same sum. With 3 active debuffs, that sum
				// is added 3 times.
				retValue += GetItemPassiveAccumRefValue1_OnDebuff((int)EnumDefine.ItemPassiveSkillID.UP_ATT_ON_DEBUFF, curType);
			}
		}
		else if (optionType == EnumDefine.OptT.DEFR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DEF);
			
			for (int i = 0; i < m_Debuffs.Count; i++)
			{
				EnumDefine.DebuffT curType = m_Debuffs[i].GetDebuffType();
				retValue += GetItemPassiveAccumRefValue1_OnDebuff((int)EnumDefine.ItemPassiveSkillID.UP_DEF_ON_DEBUFF, curType);
			}
		}
		else if (optionType == EnumDefine.OptT.CR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_CR);
		}
		else if (optionType == EnumDefine.OptT.HITR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_HITR);
		}
		else if (optionType == EnumDefine.OptT.CDR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_CDR);
		}
		else if (optionType == EnumDefine.OptT.ASR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_ASR);
		}
		else if (optionType == EnumDefine.OptT.DOGR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DOGR);
		}
		else if (optionType == EnumDefine.OptT.ND_UPR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_ND_UP);
			// UP_UP_ALL adds to every UPR option, and UP_DOWN_ALL below adds to every DOWNR
			// option.
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_UP_ALL);
		}
		else if (optionType == EnumDefine.OptT.PD_UPR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_PD_UP);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_UP_ALL);
		}
		else if (optionType == EnumDefine.OptT.ID_UPR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_ID_UP);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_UP_ALL);
		}
		else if (optionType == EnumDefine.OptT.FD_UPR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_FD_UP);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_UP_ALL);
		}
		else if (optionType == EnumDefine.OptT.TD_UPR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_TD_UP);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_UP_ALL);
		}
		else if (optionType == EnumDefine.OptT.ND_DOWNR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_ND_DOWN);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DOWN_ALL);
		}
		else if (optionType == EnumDefine.OptT.PD_DOWNR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_PD_DOWN);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DOWN_ALL);
		}
		else if (optionType == EnumDefine.OptT.ID_DOWNR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_ID_DOWN);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DOWN_ALL);
		}
		else if (optionType == EnumDefine.OptT.FD_DOWNR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_FD_DOWN);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DOWN_ALL);
		}
		else if (optionType == EnumDefine.OptT.TD_DOWNR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_TD_DOWN);
			retValue += GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_DOWN_ALL);
		}
		else if (optionType == EnumDefine.OptT.MSR)
		{
			retValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UP_MSR);
		}
		
		// Set-option passives apply to any option type, including types that have no branch above.
		retValue += GetItemPassiveAccumRefValue2_SetOpt(optionType);

		return retValue;
	}

	public int GetPartsID(EnumDefine.ChEquipT equipT)
	{
		_BaseParts data = null;
		// A visible costume at the same slot index takes priority over the equipped part.
		if ((int)equipT < (int)EnumDefine.ItemSubType.COS_Max)
		{
			data = m_CostumeParts[(int)equipT];
			if (data != null && data.IsShowVisual())
			{
				return data.GetPartsID();
			}
		}

		data = m_Parts[(int)equipT];
		// -1 means nothing visible is in the slot.
		if (data == null || data.IsShowVisual() == false)
			return -1;

		return data.GetPartsID();
	}

	public int GetPartsSkillType(EnumDefine.ChEquipT equipT)
	{
		if (m_Parts[(int)equipT] == null)
			return 0;

		return m_Parts[(int)equipT].GetItemSkillType();
	}

	public int GetPartsSkillLevel(EnumDefine.ChEquipT equipT)
	{
		if (m_Parts[(int)equipT] == null)
			return 0;

		return m_Parts[(int)equipT].GetItemSkillLevel();
	}

	public float GetItemPassiveAccumRefValue1(int passiveId)
	{
		float accValue = 0f;

		//Weapon, Hat Face, Upper, Lower, Back, Pendant(none), Ring(none)
		int tmpSkillType = 0;
		int tmpSkillLevel = 0;
		// Slot index 0 is never read in these passive sums. Pets always count as level 1.
		for (int i = 1; i < (int)EnumDefine.ChEquipT.Max; i++)
		{
			// A skill type of 0 or less means the part has no item skill.
			tmpSkillType = GetPartsSkillType((EnumDefine.ChEquipT)i);
			if (tmpSkillType <= 0)
				continue;

			ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
			if (tmpData == null)
				continue;

			// The item skill's RefValue1 names the passive it provides, and the upgrade row for
			// the part's level supplies the amount. Example: two parts with this passive at 10 and
			// 15 give 25.
			if ((int)tmpData.RefValue1 == passiveId)
			{
				tmpSkillLevel = GetPartsSkillLevel((EnumDefine.ChEquipT)i);
				ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
				if (tmpData2 != null)
				{
					accValue += tmpData2.RefValue1;
					// 생드래곤 날개 Lv.10 추가 옵션 확인
					accValue += GetAddItemPassiveAccumRefValue1((EnumDefine.ItemPassiveSkillID)passiveId, tmpSkillLevel);
				}
			}
		}

		// Pet
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			// Every passive id of every equipped pet is checked the same way, at level 1.
			int[] petSkillIds = m_EquipedPets[i].GetPassiveIds();
			for (int j = 0; j < petSkillIds.Length; j++)
			{
				tmpSkillType = petSkillIds[j];
				tmpSkillLevel = 1;	// Pet은 레벨이 없다.

				if (tmpSkillType <= 0)
					continue;
				
				ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
				if (tmpData == null)
					continue;
				
				if ((int)tmpData.RefValue1 == passiveId)
				{
					ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
					if (tmpData2 != null)
					{
						accValue += tmpData2.RefValue1;
						// 생드래곤 날개 Lv.10 추가 옵션 확인
						accValue += GetAddItemPassiveAccumRefValue1((EnumDefine.ItemPassiveSkillID)passiveId, tmpSkillLevel);
					}
				}
			}
		}
		
		return accValue;
	}

	public float GetItemPassiveAccumRefValue1_OnDebuff(int passiveId, EnumDefine.DebuffT debuff)
	{
		float accValue = 0f;
		
		//Weapon, Hat Face, Upper, Lower, Back, Pendant(none), Ring(none)
		int tmpSkillType = 0;
		int tmpSkillLevel = 0;
		for (int i = 1; i < (int)EnumDefine.ChEquipT.Max; i++)
		{
			tmpSkillType = GetPartsSkillType((EnumDefine.ChEquipT)i);
			if (tmpSkillType <= 0)
				continue;
			
			ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
			if (tmpData == null)
				continue;
			
			if ((int)tmpData.RefValue1 == passiveId)
			{
				tmpSkillLevel = GetPartsSkillLevel((EnumDefine.ChEquipT)i);
				ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
				if (tmpData2 != null)
				{
					// For parts, RefValue2 must be at least 100 to count as a debuff id. For pets,
					// RefValue2 is used as a debuff id without that check.
					if ((int)tmpData2.RefValue2 >= 100 && HasDebuff((EnumDefine.DebuffT)((int)tmpData2.RefValue2)))
					{
						accValue += tmpData2.RefValue1;
					}
				}
			}
		}

		// Pet
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			int[] petSkillIds = m_EquipedPets[i].GetPassiveIds();
			for (int j = 0; j < petSkillIds.Length; j++)
			{
				tmpSkillType = petSkillIds[j];
				tmpSkillLevel = 1;	// Pet은 레벨이 없다.
				
				if (tmpSkillType <= 0)
					continue;
				
				ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
				if (tmpData == null)
					continue;
				
				if ((int)tmpData.RefValue1 == passiveId)
				{
					ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
					if (tmpData2 != null)
					{
						if (HasDebuff((EnumDefine.DebuffT)((int)tmpData2.RefValue2)))
						{
							accValue += tmpData2.RefValue1;
						}
					}
				}
			}
		}
		
		return accValue;
	}

	// 스크롤로 추가옵션을 얻은 후 기존 옵션과 합쳐짐. 이를 따로 관리하기 위한 함수.
	private float GetAddItemPassiveAccumRefValue1(EnumDefine.ItemPassiveSkillID passiveId, int level)
	{
		float retValue = 0f;

		// 생드래곤 날개 10단계 추가 옵션
		if (level < 10)
			return retValue;

		// Passive ids with no branch here add nothing.
		if (passiveId == EnumDefine.ItemPassiveSkillID.BR_NMR)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_NMR);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_UDD)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_UDD);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_GDG)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_GDG);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_ATH)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_ATH);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_ETR)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_ETR);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_HNG)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_HNG);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_FER)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_FER);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_VAN)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_VAN);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_SLC)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_SLC);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_BOD)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_BOD);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_NMB)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_NMB);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_CS)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_CS);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_BLD)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_BLD);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_STN)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_STN);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_ALB)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_ALB);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_SLW)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_SLW);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_POS)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_POS);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_PS)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_PS);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_BOW)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_BOW);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_FGT)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_FGT);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_BOA)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_BOA);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_CHM)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_CHM);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_FR)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_FR);
		}
		else if (passiveId == EnumDefine.ItemPassiveSkillID.BR_MCU)
		{
			retValue += GetStatusOption(EnumDefine.OptT.RUP_BR_MCU);
		}

		return retValue;
	}

	public float GetItemPassiveAccumRefValue2(int passiveId)
	{
		float accValue = 0f;
		
		//Weapon, Hat Face, Upper, Lower, Back, Pendant(none), Ring(none)
		int tmpSkillType = 0;
		int tmpSkillLevel = 0;
		// Same scan as GetItemPassiveAccumRefValue1, but it sums RefValue2 and adds no level-10
		// bonus.
		for (int i = 1; i < (int)EnumDefine.ChEquipT.Max; i++)
		{
			tmpSkillType = GetPartsSkillType((EnumDefine.ChEquipT)i);
			if (tmpSkillType <= 0)
				continue;
			
			ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
			if (tmpData == null)
				continue;
			
			if ((int)tmpData.RefValue1 == passiveId)
			{
				tmpSkillLevel = GetPartsSkillLevel((EnumDefine.ChEquipT)i);
				ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
				if (tmpData2 != null)
				{
					accValue += tmpData2.RefValue2;
				}
			}
		}

		// Pet
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			int[] petSkillIds = m_EquipedPets[i].GetPassiveIds();
			for (int j = 0; j < petSkillIds.Length; j++)
			{
				tmpSkillType = petSkillIds[j];
				tmpSkillLevel = 1;	// Pet은 레벨이 없다.
				
				if (tmpSkillType <= 0)
					continue;
				
				ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
				if (tmpData == null)
					continue;
				
				if ((int)tmpData.RefValue1 == passiveId)
				{
					ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
					if (tmpData2 != null)
					{
						accValue += tmpData2.RefValue2;
					}
				}
			}
		}

		return accValue;
	}

	public float GetItemPassiveAccumRefValue2_SetOpt(EnumDefine.OptT opt)
	{
		float accValue = 0f;
		
		//Weapon, Hat Face, Upper, Lower, Back, Pendant(none), Ring(none)
		int tmpSkillType = 0;
		int tmpSkillLevel = 0;
		for (int i = 1; i < (int)EnumDefine.ChEquipT.Max; i++)
		{
			tmpSkillType = GetPartsSkillType((EnumDefine.ChEquipT)i);
			if (tmpSkillType <= 0)
				continue;
			
			ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
			if (tmpData == null)
				continue;
			
			// Only UP_Setting skills count. Their upgrade row names the option in RefValue1 and
			// gives the amount in RefValue2.
			if ((int)tmpData.RefValue1 == (int)EnumDefine.ItemPassiveSkillID.UP_Setting)
			{
				tmpSkillLevel = GetPartsSkillLevel((EnumDefine.ChEquipT)i);
				ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
				if (tmpData2 != null)
				{
					if ((int)tmpData2.RefValue1 == (int)opt)
					{
						accValue += tmpData2.RefValue2;
					}
				}
			}
		}

		// Pet
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			int[] petSkillIds = m_EquipedPets[i].GetPassiveIds();
			for (int j = 0; j < petSkillIds.Length; j++)
			{
				tmpSkillType = petSkillIds[j];
				tmpSkillLevel = 1;	// Pet은 레벨이 없다.
				
				if (tmpSkillType <= 0)
					continue;
				
				ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
				if (tmpData == null)
					continue;
				
				if ((int)tmpData.RefValue1 == (int)EnumDefine.ItemPassiveSkillID.UP_Setting)
				{
					ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
					if (tmpData2 != null)
					{
						if ((int)tmpData2.RefValue1 == (int)opt)
						{
							accValue += tmpData2.RefValue2;
						}
					}
				}
			}
		}
		
		return accValue;
	}

	public float GetItemPassiveAccumRefValue3(int passiveId)
	{
		float accValue = 0f;
		
		//Weapon, Hat Face, Upper, Lower, Back, Pendant(none), Ring(none)
		int tmpSkillType = 0;
		int tmpSkillLevel = 0;
		// Same scan again, summing RefValue3.
		for (int i = 1; i < (int)EnumDefine.ChEquipT.Max; i++)
		{
			tmpSkillType = GetPartsSkillType((EnumDefine.ChEquipT)i);
			if (tmpSkillType <= 0)
				continue;
			
			ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
			if (tmpData == null)
				continue;
			
			if ((int)tmpData.RefValue1 == passiveId)
			{
				tmpSkillLevel = GetPartsSkillLevel((EnumDefine.ChEquipT)i);
				ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
				if (tmpData2 != null)
				{
					accValue += tmpData2.RefValue3;
				}
			}
		}

		// Pet
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			int[] petSkillIds = m_EquipedPets[i].GetPassiveIds();
			for (int j = 0; j < petSkillIds.Length; j++)
			{
				tmpSkillType = petSkillIds[j];
				tmpSkillLevel = 1;	// Pet은 레벨이 없다.
				
				if (tmpSkillType <= 0)
					continue;
				
				ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
				if (tmpData == null)
					continue;
				
				if ((int)tmpData.RefValue1 == passiveId)
				{
					ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
					if (tmpData2 != null)
					{
						accValue += tmpData2.RefValue3;
					}
				}
			}
		}
		
		return accValue;
	}

	// 생드래곤 날개와 같이 한번만 계산하면 되는 스킬을 대비.
	public float GetItemPassiveFirstRefValue3(int passiveId)
	{
		//Weapon, Hat Face, Upper, Lower, Back, Pendant(none), Ring(none)
		int tmpSkillType = 0;
		int tmpSkillLevel = 0;
		// Parts are checked before pets, and the first match returns at once, so a second item
		// with the same passive adds nothing.
		for (int i = 1; i < (int)EnumDefine.ChEquipT.Max; i++)
		{
			tmpSkillType = GetPartsSkillType((EnumDefine.ChEquipT)i);
			if (tmpSkillType <= 0)
				continue;
			
			ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
			if (tmpData == null)
				continue;
			
			if ((int)tmpData.RefValue1 == passiveId)
			{
				tmpSkillLevel = GetPartsSkillLevel((EnumDefine.ChEquipT)i);
				ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
				if (tmpData2 != null)
				{
					return tmpData2.RefValue3;
				}
			}
		}
		
		// Pet
		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			int[] petSkillIds = m_EquipedPets[i].GetPassiveIds();
			for (int j = 0; j < petSkillIds.Length; j++)
			{
				tmpSkillType = petSkillIds[j];
				tmpSkillLevel = 1;	// Pet은 레벨이 없다.
				
				if (tmpSkillType <= 0)
					continue;
				
				ItemSkillData tmpData = FileManager.findItemSkillFromId(tmpSkillType);
				if (tmpData == null)
					continue;
				
				if ((int)tmpData.RefValue1 == passiveId)
				{
					ItemSkillUpgradeInfoData tmpData2 = FileManager.findItemSkillUpgradeInfoFromeId(tmpSkillType, tmpSkillLevel);
					if (tmpData2 != null)
					{
						return tmpData2.RefValue3;
					}
				}
			}
		}

		return 0f;
	}

	public bool HasExOption(EnumDefine.OptT optType)
	{
		// Only the first 9 parts are checked for the extra option.
		for (int i = 0; i < 9; i++)
		{
			if (m_Parts[i] != null && m_Parts[i].IsExistExOption(optType))
				return true;
		}

		return false;
	}

	// Skill
	public void SetSkillInfo(int skillTreeID, int level)
	{
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < m_SkillInfo[i].Count; j++)
			{
				if( m_SkillInfo[i][j].skillTreeId == skillTreeID )
				{
					m_SkillInfo[i][j].level = level;
					
					//   - skillTreeId -> skillBaseId
					SkillTreeJobData skillTreeData = FileManager.findSkillTreeJobFromId(m_JobT, m_SkillInfo[i][j].skillTreeId);
					
					// Set Type
					m_SkillInfo[i][j].skillT = skillTreeData.Type;
					
					//   - skillBaseId -> SkillData, OptionData
					if (level > 0)
					{
						// SkillBaseID is indexed by level - 1, so level 1 reads element 0. Level 0
						// means the skill is not learned.
						m_SkillInfo[i][j].skillBaseId = skillTreeData.SkillBaseID[level - 1];
					}
					else
					{
						m_SkillInfo[i][j].skillBaseId = 0;
					}
					
					//   - Set SkillInfo
					if (level > 0)
					{
						// Skill base data is read for the level's base id and must exist, since no
						// null check follows.
						SkillBaseData skillData = FileManager.findSkillBaseFromId(m_SkillInfo[i][j].skillBaseId);
						
						m_SkillInfo[i][j].skillEnumID = skillData.EnumID;
						m_SkillInfo[i][j].optT = skillData.OptT;
						m_SkillInfo[i][j].upPercent = skillData.GetUpPercent();
					}
					else
					{
						m_SkillInfo[i][j].skillEnumID = EnumDefine.SkillID.None;
						m_SkillInfo[i][j].optT = EnumDefine.OptT.None;
						m_SkillInfo[i][j].upPercent = 0;
					}

					RefreshATT_DEF();
					RefreshOption();

					// Skill tree ids are unique across both lists. Stats are refreshed only when a
					// match is found.
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the derived fields but keeps skillTreeId, so SetSkillInfo can still find each entry.
	/// skillBaseId stays as it was, and options are not refreshed here.
	/// </summary>
	public void ResetSkillInfo( )
	{
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < m_SkillInfo[i].Count; j++)
			{
				m_SkillInfo[i][j].skillEnumID = EnumDefine.SkillID.None;
				m_SkillInfo[i][j].optT = EnumDefine.OptT.None;
				m_SkillInfo[i][j].upPercent = 0;
				m_SkillInfo[i][j].level = 0;
				m_SkillInfo[i][j].dmgAttType = EnumDefine.DmgAttT.None;
			}
		}
	}

	/// <summary>
	/// Returns the first match. Asking for SkillID.None returns the first unlearned entry.
	/// </summary>
	public HeroSkillInfo GetSkillInfo(EnumDefine.SkillID id)
	{
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < m_SkillInfo[i].Count; j++)
			{
				if (m_SkillInfo[i][j].skillEnumID == id)
				{
					return m_SkillInfo[i][j];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Only the first matching entry is changed.
	/// </summary>
	public void ModifySkillDmgAttType(EnumDefine.SkillID id, EnumDefine.DmgAttT dmgAttT)
	{
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < m_SkillInfo[i].Count; j++)
			{
				if (m_SkillInfo[i][j].skillEnumID == id)
				{
					m_SkillInfo[i][j].dmgAttType = dmgAttT;
					return;
				}
			}
		}
	}

	public HeroSkillInfo GetSkillInfo(EnumDefine.OptT optT)
	{
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < m_SkillInfo[i].Count; j++)
			{
				if (m_SkillInfo[i][j].optT == optT)
				{
					return m_SkillInfo[i][j];
				}
			}
		}
		return null;
	}

	public void SetGuildSkillInfo(int skillTreeID, int level)
	{
		GuildManager.GSkillInfo skillInfo = m_GuildSkillInfo.Find(delegate (GuildManager.GSkillInfo x)
		{
			return x.m_Id == skillTreeID;
		});
		
		// A new tree id is added, and a known one has its level updated, so the list holds one
		// entry per tree id.
		if (skillInfo == null)
		{
			GuildManager.GSkillInfo newSkill = new GuildManager.GSkillInfo();
			newSkill.m_Id = skillTreeID;
			newSkill.m_Lv = level;
			m_GuildSkillInfo.Add(newSkill);
		}
		else
		{
			skillInfo.m_Id = skillTreeID;
			skillInfo.m_Lv = level;
		}

		RefreshATT_DEF();
		RefreshOption();
	}

	public void ResetSubPartsInfo()
	{
		for (int i = 0; i < m_SubParts.Count; i++)
		{
			m_SubParts[i] = null;
		}

		m_SubParts.Clear();
	}

	public int GetSubPartsNum()
	{
		return m_SubParts.Count;
	}

	public void ResetGuildSkillInfo()
	{
		// Stats are not refreshed here, so guild-skill options stay in the status until the next
		// RefreshOption.
		for (int i = 0; i < m_GuildSkillInfo.Count; i++)
		{
			m_GuildSkillInfo[i] = null;
		}

		m_GuildSkillInfo.Clear();
	}

	public GuildManager.GSkillInfo GetGuildSkillInfo(EnumDefine.OptT optT)
	{
		for (int i = 0; i < m_GuildSkillInfo.Count; i++)
		{
			// Guild skills below level 1 are skipped and contribute no option.
			if (m_GuildSkillInfo[i].m_Lv < 1)
				continue;

			int id = FileManager.GetGuildSkillBaseID(m_GuildSkillInfo[i].m_Id, m_GuildSkillInfo[i].m_Lv);
			// The base data for every guild skill of level 1 or more must exist, since OptT is
			// read without a null check.
			GuildSkillBaseData data = FileManager.findGuildSkillBaseData(id);
			if (data.OptT == optT)
			{
				return m_GuildSkillInfo[i];
			}
		}

		return null;
	}
	
	/// <summary>
	/// Removing any debuff, forced or not, starts or restarts its block cooldown. IsPossibleDebuff
	/// then refuses that type until the cooldown reaches 0.
	/// </summary>
	protected override void OnRemoveDebuff(EnumDefine.DebuffT type, bool bForceRemove)
	{
		// Every removal restarts the cooldown at the global value, whether or not a cooldown was
		// already running.
		float coolTime = GeneralDefine.m_DebuffBlockCoolTime;

		DebuffCoolTimeInfo findInfo = m_DebuffCoolTimeInfoList.Find(delegate(DebuffCoolTimeInfo info)
		{
			return info.type == type;
		});

		if (findInfo != null)
		{
			findInfo.coolTime = coolTime;
		}
		else
		{
			DebuffCoolTimeInfo addInfo = new DebuffCoolTimeInfo();
			addInfo.type = type;
			addInfo.coolTime = coolTime;
			m_DebuffCoolTimeInfoList.Add(addInfo);
		}
	}

	protected void PlayAttackedVoc()
	{
		// Picks one of two attacked voices at random (Range with an int upper bound is exclusive).
		int randomVocIdx = UnityEngine.Random.Range(0, 2);
		// The first index of the voice table is the hero id.
		SndManager.PlaySnd(HeroDefine.m_AttackedVocIds[GetId(), randomVocIdx], this.gameObject);
	}

	protected void PlayActiveSkillExEff(EnumDefine.DmgAttT attT)
	{
		// Attributes other than PS, IC, FR and TD keep this first id.
		int effId = 191;

		if (attT == EnumDefine.DmgAttT.PS)
		{
			effId = 192;
		}
		else if (attT == EnumDefine.DmgAttT.IC)
		{
			effId = 193;
		}
		else if (attT == EnumDefine.DmgAttT.FR)
		{
			effId = 194;
		}
		else if (attT == EnumDefine.DmgAttT.TD)
		{
			effId = 195;
		}

		// Played with a time of 2.5 and attached to the head dummy so it follows the hero.
		GameObject obj = FxManager.PlayEff(effId, this.gameObject.transform.position, 2.5f);
		obj.transform.parent = m_HeadDummy.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
	}
	
	// OnDamage
	public override void SelfDamage(float damage, float resultHp, int effId, int numEffId)
	{
		base.SelfDamage(damage, resultHp, effId, numEffId);

		PlayAttackedVoc();

		int intDmg = (int)-damage;
		if (intDmg == 0)
			intDmg = 1;

		// The number effect shows the raw damage value passed in.
		GameObject obj = FxManager.PlayEff(numEffId, this.gameObject.transform.position + Vector3.up, 0.0f);
		obj.SendMessage("SetValue", damage);
		
		// The received result HP replaces the local value. Damage is not subtracted here.
		SetStatusBase(EnumDefine.BaseStatT.Min, resultHp);
		
		// HP is truncated to an int, so 0.5 HP already counts as dead.
		if ((int)GetStatusBase(EnumDefine.BaseStatT.Min) <= 0)
		{
			ChangeState((int)EnumDefine.CharacterState.Die);
			
			// Only the controlling side's controller is told about the death.
			if (m_Ctrl.IsAwake())
			{
				_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
				ctrl.OnDead();
			}
			return;
		}

		if (PlayHelper.IsPvPMode())
		{
			// PvP score is added only when the hero survives the hit.
			PvPManager.AddScorePrivate(GetName(), damage, true);
		}
	}

	public override void SelfMpDamage(float mpDamage, float resultMp, int effId)
	{
		base.SelfMpDamage(mpDamage, resultMp, effId);

		PlayAttackedVoc();

		int intDmg = (int)-mpDamage;
		if (intDmg == 0)
			intDmg = 1;

		SetStatusBase(EnumDefine.BaseStatT.MP, resultMp);
	}
	
	protected override void UpdateObj(float delta)
	{
		base.UpdateObj(delta);
		
		// Iron State Timer Update
		float ironTimer = AhHelper.DecToFloat(m_IronTimerStr);
		if (ironTimer > 0.0f)
		{
			ironTimer -= delta;
			// Clamped so the stored remainder does not go below 0.
			if (ironTimer < 0.0f)
				ironTimer = 0.0f;
			m_IronTimerStr = AhHelper.EncFloat(ironTimer);
		}
		
		// MP regen only runs for the local hero, and not during skills or item skills.
		// MPA-blocking debuffs (VAN, POS) also stop it.
		if (PlayHelper.IsMyHero(GetName()) && IsSkillState() == false && IsItemSkillState() == false)
		{
			if (IsPossibleMPA())
			{
				UpdateMPA(delta);
			}
		}

		// Update Blink Eyes, except during town social actions
		if (m_bBlinkEyes && m_CurState != (int)eState.TownSocialReady && m_CurState != (int)eState.TownSocialLoop)
		{
			UpdateBlinkEyes(delta);
		}

		// Update Debuff Cool Time
		UpdateDebuffCoolTimes(delta);
	}

	protected void UpdateDebuffCoolTimes(float delta)
	{
		// Iterates backwards so that RemoveAt does not skip the next entry.
		for (int i = m_DebuffCoolTimeInfoList.Count - 1; i >= 0; i--)
		{
			// Example: a 3 s cooldown with 0.5 s frames is removed on the sixth update.
			m_DebuffCoolTimeInfoList[i].coolTime -= delta;
			if (m_DebuffCoolTimeInfoList[i].coolTime <= 0f)
			{
				m_DebuffCoolTimeInfoList.RemoveAt(i);
			}
		}
	}
	
	protected void UpdateMPA(float delta)
	{
		if (IsDead())
			return;

		float currRegainMP = GetStatusBase(EnumDefine.BaseStatT.MP);
		float currMMP = GetStatusBase(EnumDefine.BaseStatT.MMP);

		// When MP is already exactly full, the regen lookup is skipped.
		if (currRegainMP == currMMP)
			return;
		
		// The regen per MRT seconds is MMP * MPC%. Example: MMP 200 and MPC 5 give 10 per MRT
		// period. With an MRT of 1 and a delta of 0.02, that is 0.2 MP this frame, capped at MMP.
		float currMPCPerSec = currMMP * (GetStatusBase (EnumDefine.BaseStatT.MPC) / 100f);		
		if (currMPCPerSec > 0)
		{
			GlobalRefData grd = FileManager.findGlobalRefFromId("MRT");
			currMPCPerSec *= (delta / grd.Max);
			
			if (currRegainMP < currMMP)
			{
				if( currRegainMP + currMPCPerSec > currMMP )
				{
					currRegainMP = currMMP;
				}
				else
				{
					currRegainMP += currMPCPerSec;
				}
				SetStatusBase (EnumDefine.BaseStatT.MP, currRegainMP);
			}
		}
	}

	protected void UpdateBlinkEyes(float delta)
	{
		m_BlinkTimer -= delta;
		if (m_BlinkTimer <= 0f)
		{
			// Eyes stay closed for 0.1 s, then stay open for 1 to 5 s.
			if (m_CurFaceIdx == 0)
			{
				m_CurFaceIdx = 1;
				m_BlinkTimer = 0.1f;
			}
			else
			{
				m_CurFaceIdx = 0;
				m_BlinkTimer = UnityEngine.Random.Range(1f, 5f);
			}
			
			if (m_FaceMat != null)
				m_FaceMat.SetTexture("_MainTex", m_BlinkEyesTextures[m_CurFaceIdx]);
		}
	}

	public override void RemoveDebuff(EnumDefine.DebuffT type)
	{
		GameObject clone = null;
		// The removal effect on the status UI plays only for the local hero, and only while that
		// UI is active.
		if (PlayHelper.IsMyHero(this.gameObject))
		{
			clone = GameObject.Find("MyStatusUI");
			if (clone != null && clone.activeSelf)
			{
				MyStatusUI msui = clone.GetComponent<MyStatusUI>();
				if (msui != null)
				{
					msui.PlayRemoveDebuffEff(type);
				}
			}
		}
		
		base.RemoveDebuff(type);
	}

	protected void ResearchRangeSkillHit(SphereCollider weaponCol)
	{
		// The shared hit list is cleared first, so afterwards it holds only this search's targets.
		m_HitEnemys.Clear();

		Vector3 pos = weaponCol.transform.position;
		float range = weaponCol.radius;
		float dist = 0f;

		// Targets within range of the weapon collider's centre plus their body radius are hit.
		// Same-team and unhittable targets are skipped.
		for (int i = 0; i < ObjectManager.m_Monsters.Count; i++)
		{
			_BaseMonster pOtherHeroScript = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if (pOtherHeroScript.GetTeamId() == this.GetTeamId())
				continue;

			if (!pOtherHeroScript.IsPossibleAttacked())
				continue;

			dist = Vector3.Distance (pos, pOtherHeroScript.gameObject.transform.position);
			// Example: a range of 4 and a target 5 away with a body radius of 1.5 gives 3.5, which
			// counts as a hit.
			dist -= pOtherHeroScript.GetBodyRadius();
			if (dist <= range) 
			{
				m_HitEnemys.Add(pOtherHeroScript);
			}
		}

		for( int i = 0; i < ObjectManager.m_Heros.Count; i++ ) 
		{
			_BaseHero pOtherHeroScript = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			// The hero itself has its own team id, so this check skips it.
			if (pOtherHeroScript.GetTeamId() == this.GetTeamId())
				continue;

			if (!pOtherHeroScript.IsPossibleAttacked())
				continue;

			dist = Vector3.Distance(pos, pOtherHeroScript.gameObject.transform.position);
			dist -= pOtherHeroScript.GetBodyRadius();
			if (dist <= range) 
			{
				m_HitEnemys.Add(pOtherHeroScript);
			} 
		}
	}
	
	// For AnimationEvents.

	// Sound Events
	public void OnRunLeft()
	{
		// Muted heroes play no footsteps.
		if (m_bMute)
			return;
		
		SndManager.PlaySnd(15, this.gameObject);
	}

	public void OnRunRight()
	{
		if (m_bMute)
			return;
		
		SndManager.PlaySnd(16, this.gameObject);
	}

	public void OnWakeEnd()
	{
		// Rebirth has no update callback, so leaving it depends on an event such as this one.
		ChangeState((int)StateEnum.Hero.eState.Idle);
	}

	// Town Ani Events
	public void OnJumpOutEnd()
	{
		// Facing left plays the left slot effect. Any other facing plays the right one.
		if (m_Direction.x < 0)
		{
			FxManager.PlayLeftCharSlotEff(m_JobT);
		}
		else
		{
			FxManager.PlayRightCharSlotEff(m_JobT);
		}

		// Lobby2 has no end event, so the hero holds in JumpHold until something else changes the
		// state.
		ChangeState((int)eState.JumpHold);
	}

	public void OnJumpInEnd()
	{
		ChangeState((int)StateEnum.Hero.eState.Idle);

		// The lobby scene, when present, is told to restore the character's rotation.
		GameObject lobbyObj = GameObject.Find("_LobbyScene");
		if (lobbyObj != null)
		{
			lobbyObj.SendMessage("SetRollbackCharRot");
		}
	}

	public void OnJumpInHit()
	{
		// No landing effect or camera shake plays while the party UI is open.
		GameObject findObj = GameObject.Find("PF_WaitRoom_PartyUI");
		if (findObj != null)
			return;

		Vector3 groundPos = this.gameObject.transform.position;
		groundPos.y -= 0.2f;
		GameObject effObj = FxManager.PlayEff(3, groundPos, 0.0f);
		effObj.SendMessage("SetEffScale", 0.3f);
		ObjectManagerInUI.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small");
	}

	public void OnSocialActionEnd()
	{
		// The end event is ignored unless the hero is still in SocialAction, so a state entered
		// after the action is not cut short.
		if (m_CurState == (int)eState.SocialAction)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
		}
	}

	// TownMap Ani Events
	public void OnEnterTownEnd()
	{
		ChangeState((int)StateEnum.Hero.eState.Idle);
	}

	public void OnExitTownEnd()
	{
		GameObject townObj = GameObject.Find("_TownScene");
		if (townObj != null)
		{
			// The town scene drops the hero before the hero is returned to the pool.
			townObj.SendMessage("OnRemoveTownHero", this);
		}

		SndManager.PlaySnd(21, this.gameObject);
		FxManager.PlayEff(9, m_DummyNode.transform.position, 0.0f);
		
		ObjectManager.PayBackHero(GetId(), this.gameObject);
	}

	public void OnEnterTrainingEnd()
	{
		ChangeState((int)StateEnum.Hero.eState.Idle);
	}

	// Ani End Events
	public void OnAttackEnd()
	{
		// A dead hero stays in its death state.
		if (IsDead() == true)
			return;

		// Only Hero Action.
		if (m_Ctrl.IsAwake())
		{
			_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
			ctrl.OnAttackEnd();
		}

		ChangeState((int)StateEnum.Hero.eState.Idle);
	}

	public void OnAttackMoveStart()
	{
		// Speed comes from the table row for the hero id and the current combo index, applied
		// along the facing direction.
		float moveSpeed = HeroDefine.m_AttackMoveSpeeds[GetId(), m_CurAttackIdx];
		this.gameObject.rigidbody.velocity = GetDirection() * moveSpeed;
	}

	public void OnAttackMoveEnd()
	{
		this.gameObject.rigidbody.velocity = Vector3.zero;
	}

	public void OnSkillEnd()
	{
		if (IsDead() == true)
			return;

		ChangeState((int)StateEnum.Hero.eState.Idle);
	}

	// Attacked Ani Event
	public void OnAttackedHit()
	{
		if (m_CurState == (int)StateEnum.Hero.eState.CriticalStiff)
		{
			// Slows the Attacked clip to 0.2 speed only during CriticalStiff, so that pose holds
			// longer than a normal stiff.
			ChangeAniSpeed("Attacked", 0.2f);
		}
	}

	// Pet Skill Event

	public void OnPetSkillHit()
	{
		// Camera shakes and the super skill run only on the controlling side, not for spawned team
		// objects.
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
			// The slot id is bounds-checked against the pet list before the super skill fires.
			if (m_CurPetSlotId < m_EquipedPets.Count)
			{
				m_EquipedPets[m_CurPetSlotId].OnSuperSkillOn();
			}
		}
	}
	
	public void OnPetSkillCamHit()
	{
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
		}
	}

	public void OnPetSkillStartEnd()
	{
		// Chains PetSkill_1 into PetSkill_2 without a state change. PetSkill_Update decides when
		// the skill ends.
		PlayAni("PetSkill_2", 0f, false, 1f);
	}

	public void OnPetSkillFinishEnd()
	{
		ChangeState((int)StateEnum.Hero.eState.Idle);
	}

	public void OnPetSkillFinishHit()
	{
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small");
		}
	}

	/***** Protected, Private Methods - Message Handlers ********************************************/
	// Message Handlers
	public void OnMsg_Idle( BaseMsgData baseData )
	{
		if (IsDead()) return;

		Idle_MsgData msgData = (Idle_MsgData)baseData;
		
		Vector3 pos = msgData.pos.Get();
		// The height is flattened to 0.
		pos.y = 0f;
		this.gameObject.transform.position = pos;
		Look(msgData.dir.Get());
		
		ChangeState((int)StateEnum.Hero.eState.Idle);
	}
	
	public void OnMsg_Move( BaseMsgData baseData )
	{
		if (IsDead()) return;

		Move_MsgData msgData = (Move_MsgData)baseData;
		
		Vector3 pos = msgData.pos.Get();
		Vector3 dir = msgData.dir.Get();
		
		// If the received position differs from the local one, the hero steers toward it at the
		// received speed (the magnitude of dir). Below 0.01 apart, the received direction is used
		// as is.
		Vector3 revDir = pos - this.gameObject.transform.position;
		// Example: with the local position 1 unit behind the received one and a dir of length 5,
		// the velocity points toward the received position with length 5.
		if (revDir.magnitude < 0.01f)
		{
			revDir = dir;
			Look(revDir);
		}
		else
		{
			revDir.Normalize();
			revDir *= dir.magnitude;
			Turn(pos, 0.2f);
		}
		
		m_MoveDirection = revDir;
		ChangeState((int)StateEnum.Hero.eState.Move);
	}
	
	public void OnMsg_MoveTo( BaseMsgData baseData )
	{
		if (IsDead()) return;

		MoveTo_MsgData msgData = (MoveTo_MsgData)baseData;
		
		// The hero is placed at the sent position, and MoveTo_Update then walks it to targetPos.
		this.gameObject.transform.position = msgData.pos.Get();
		Turn (msgData.targetPos.Get(), 0.2f);
		
		m_MoveToPos = msgData.targetPos.Get();
		ChangeState((int)StateEnum.Hero.eState.MoveTo);
	}

	public void OnMsg_Attacked( BaseMsgData baseData )
	{
		if (IsDead()) return;

		Attacked_MsgData msgData = (Attacked_MsgData)baseData;

		// 상대방 Hit Effect
		if (PlayHelper.IsMyHero(msgData.sender))
		{
			// The combo UI counts hits dealt by the local hero.
			UIManager.m_ComboUI.SendMessage("OnEnemyHit");
		}

		PlayAttackedVoc();
		// The screen hit effect plays only on the controlling side.
		if (m_Ctrl.IsAwake() && !m_Ctrl.IsSpawedTeamObj())
		{
			FxManager.PlayAttackedEff();
		}

		if (HasDebuff(EnumDefine.DebuffT.SLP))
		{
			// Being hit ends sleep.
			RemoveDebuff(EnumDefine.DebuffT.SLP);
		}

		/////////////////////////////////////
		// A part of OnDamage
		EnumDefine.DmgAttT attT = (EnumDefine.DmgAttT)msgData.attType;
		EnumDefine.AttackedEffT attackedEffT = (EnumDefine.AttackedEffT)msgData.attackedEffType;
		PlayAttackedEff(msgData.forceOrigin.Get(), PlayHelper.GetAttackedEffId(attT, attackedEffT));

		Vector3 dmgPos = this.gameObject.transform.position + Vector3.up;

		if (msgData.isDOG)
		{
			FxManager.PlayEff(37, dmgPos, 0.0f);
		}

		GameObject dmgObj = null;
		if (msgData.isCR)
		{
			// Critical hits use their own number effect. Other hits use the number effect for
			// ObjType.Min and DmgAttT.Min.
			dmgObj = FxManager.PlayEff(36, dmgPos, 0.0f);
			dmgObj.SendMessage ("SetValue", (int)msgData.dmg);
		}
		else
		{
			int numEffId = PlayHelper.GetDamageNumEffId (EnumDefine.ObjType.Min, EnumDefine.DmgAttT.Min);
			dmgObj = FxManager.PlayEff (numEffId, dmgPos, 0.0f);
			dmgObj.SendMessage ("SetValue", (int)msgData.dmg);
		}

		if (msgData.isBlockAttackedEff && msgData.attackedEffType == (int)EnumDefine.AttackedEffT.DWN)
		{
			// A down that the hero blocked shows an extra effect one unit above the damage number.
			FxManager.PlayEff(205, dmgPos + Vector3.up, 0.0f);
		}

		// 상성 데미지가 있는 경우, 상성 데미지 OnDamage
		if (msgData.admg > 0)
		{
			int admgNumEffId = PlayHelper.GetDamageNumEffId(EnumDefine.ObjType.MON, attT);
			Vector3 revisedAdmgPos = this.gameObject.transform.position + new Vector3(0f, 0.5f, 0f);
			// Elemental damage is shown as a separate number, 0.5 above the hero's feet.
			GameObject admgNumObj = FxManager.PlayEff(admgNumEffId, revisedAdmgPos, 0.0f);
			admgNumObj.SendMessage("SetValue", (int)msgData.admg);
		}

		if (PlayHelper.IsPvPMode())
		{
			// The hit report includes the lingering elemental damage, but the private score does
			// not.
			PvPManager.OnHitEnemy(msgData.sender, msgData.dmg + msgData.admg + msgData.admgDebuff);
			PvPManager.AddScorePrivate(msgData.sender, msgData.dmg + msgData.admg, false);
		}

		
		// 상성 데미지 유지 시간이 있는 경우, 상성 데미지를 유지 OnDamageDebuff
		if (msgData.admgDebuff > 0)
		{
			float debuffValue = msgData.forceDebuffTime;

			// When no forced debuff time is given, each element uses its default duration. Ice
			// applies a fixed rate instead of the damage value.
			if (attT == EnumDefine.DmgAttT.PS)
			{
				if (debuffValue <= 0f)
				{
					debuffValue = GeneralDefine.m_PoisonDebuffTime;
				}

				AddDebuff(EnumDefine.DebuffT.CommonDebuffMin, debuffValue, msgData.admgDebuff, 0.0f);
			}
			else if (attT == EnumDefine.DmgAttT.IC)
			{
				if (debuffValue <= 0f)
				{
					debuffValue = GeneralDefine.m_IceDebuffTime;
				}

				// Ice passes the global ice rate as its value instead of admgDebuff.
				AddDebuff(EnumDefine.DebuffT.IC, debuffValue, GeneralDefine.m_IceDebuffRate, 0.0f);
			}
			else if (attT == EnumDefine.DmgAttT.FR)
			{
				if (debuffValue <= 0f)
				{
					debuffValue = GeneralDefine.m_FireDebuffTime;
				}

				AddDebuff(EnumDefine.DebuffT.FR, debuffValue, msgData.admgDebuff, 0.0f);
			}
			else if (attT == EnumDefine.DmgAttT.TD)
			{
				if (debuffValue <= 0f)
				{
					debuffValue = GeneralDefine.m_ThunderDebuffTime;
				}

				AddDebuff(EnumDefine.DebuffT.TD, debuffValue, msgData.admgDebuff, 0.0f);
			}
		}
		
		
		
		// In the tutorial, a lethal hit restores HP to max, so the hero never dies there.
		if (PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.TUTORIAL)
		{
			if (msgData.resultHp <= 0)
			{
				float currMHP = GetStatusBase(EnumDefine.BaseStatT.MHP);
				
				SetStatusBase(EnumDefine.BaseStatT.Min, currMHP);
			}
			else
			{
				SetStatusBase(EnumDefine.BaseStatT.Min, msgData.resultHp);
			}
		}
		else
		{
			float heroMHP = GetStatusBase(EnumDefine.BaseStatT.MHP);
			// Adds the share of max HP lost. Example: 300 damage on 1000 MHP adds 0.3.
			float dmgRate = msgData.dmg / heroMHP;
			
			m_AccumAttackedRate += dmgRate;
			
			SetStatusBase(EnumDefine.BaseStatT.Min, msgData.resultHp);
		}
		
		
		if ((int)GetStatusBase(EnumDefine.BaseStatT.Min) <= 0)
		{
			ChangeState((int)EnumDefine.CharacterState.Die);
			
			if (m_Ctrl.IsAwake())
			{
				_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
				ctrl.OnDead();
			}
			return;
		}

		// The controller hears about the hit only if the hero survived it.
		if (m_Ctrl.IsAwake())
		{
			_HeroCtrl ctrl = (_HeroCtrl)m_Ctrl;
			ctrl.OnAttacked(msgData);
		}
	}

	public void OnMsg_AttackedEff( BaseMsgData baseData )
	{
		if (IsDead()) return;

		AttackedEff_MsgData msgData = (AttackedEff_MsgData)baseData;
		
		// The attacked-effect time from the message is used when it is positive. Otherwise each
		// type below falls back to a per-job default.
		m_AttackedEffTimeMax = msgData.attackedEffTime;
		
		if (msgData.attackedEffType == (int)EnumDefine.AttackedEffT.STF)
		{
			if (m_AttackedEffTimeMax <= 0f)
			{
				m_AttackedEffTimeMax = HeroDefine.m_StiffTimes[(int)m_JobT];
			}
			Turn (msgData.forceOrigin.Get(), 0.1f);
			ChangeState ((int)StateEnum.Hero.eState.Stiff);
		}
		else if( msgData.attackedEffType == (int)EnumDefine.AttackedEffT.SLD )
		{
			if (m_AttackedEffTimeMax <= 0f)
			{
				m_AttackedEffTimeMax = HeroDefine.m_SlideTimes[(int)m_JobT];
			}
			Turn (msgData.forceOrigin.Get(), 0.1f);
			// The push force reaches Slide_Enter through the shared state parameter.
			m_StateParam.vValue1 = msgData.force.Get();
			ChangeState((int)StateEnum.Hero.eState.Slide, m_StateParam);
		}
		else if( msgData.attackedEffType == (int)EnumDefine.AttackedEffT.DWN )
		{
			if (m_AttackedEffTimeMax <= 0f)
			{
				m_AttackedEffTimeMax = HeroDefine.m_DownTimes[(int)m_JobT];
			}
			Turn (msgData.forceOrigin.Get(), 0.1f);
			m_StateParam.vValue1 = msgData.force.Get(); 
			ChangeState((int)StateEnum.Hero.eState.Down, m_StateParam);
		}
		else if( msgData.attackedEffType == (int)EnumDefine.AttackedEffT.STN )
		{
			// A stun takes its length straight from the message, with no job default.
			Turn (msgData.forceOrigin.Get(), 0.1f);
			m_StateParam.vValue1 = msgData.force.Get();

			// A stun arriving during a stun only ever lengthens the remaining duration and never
			// shortens it.
			if (m_CurState == (int)StateEnum.Hero.eState.Stun)
			{
				if (m_AttackedEffTimeMax > m_StunTimeMax )
				{
					m_StunTimeMax = m_AttackedEffTimeMax;
				}
			}
			else
			{
				m_StunTimeMax = m_AttackedEffTimeMax;
			}
			// Every stun starts with the 0.3 s StunSlide before the Stun state.
			ChangeState((int)StateEnum.Hero.eState.StunSlide, m_StateParam);
		}
		else if( msgData.attackedEffType == (int)EnumDefine.AttackedEffT.CRS)
		{
			if (m_AttackedEffTimeMax <= 0f)
			{
				// A critical stiff uses the normal stiff times as its default.
				m_AttackedEffTimeMax = HeroDefine.m_StiffTimes[(int)m_JobT];
			}
			Turn (msgData.forceOrigin.Get(), 0.1f);
			ChangeState ((int)StateEnum.Hero.eState.CriticalStiff);
		}
	}

	public void OnMsg_Die( BaseMsgData baseData )
	{
		if (IsDead()) return;

		Die_MsgData msgData = (Die_MsgData)baseData;

		this.gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());

		ChangeState((int)StateEnum.Hero.eState.Die);
    }
    
    public void OnMsg_LevelUp( BaseMsgData baseData )
    {
		if (IsDead()) return;

		LevelUp_MsgData msgData = (LevelUp_MsgData)baseData;
		
		this.gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());

		SetLevel(msgData.level);

		// The shared player record is updated so that other screens see the new level.
		PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfoByAccountID(m_AccountId);
		if (info != null)
		{
			info.m_Lv = msgData.level;
		}
		else
		{
			SDebug.Log("Error : Not Found GamePlayerInfo. AccountID : " + m_AccountId);
		}
    }

	public void OnMsg_Rush(BaseMsgData baseData)
	{
		if (IsDead()) return;

		Rush_MsgData msgData = (Rush_MsgData)baseData;
		
		this.gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());
		
		// Rush_Enter reads m_MoveDirection for its velocity and its wall raycast, so it is set
		// before the state change.
		m_MoveDirection = msgData.dir.Get();
		ChangeState((int)eState.Rush);
	}
	
	public void OnMsg_Rebirth(BaseMsgData baseData)
	{
		// There is no dead check here, since rebirth applies to a dead hero.
		Rebirth_MsgData msgData = (Rebirth_MsgData)baseData;
		
		this.gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());
		
		PlayHelper.RefreshTrigs();
		ChangeState((int)eState.Rebirth);

		// PlayerDataManager.GamePlayerInfo Revive
		int accId = int.Parse(GetName());
		// GetName() is parsed as the account id, so a hero whose name is not a decimal integer
		// makes int.Parse throw before this lookup.
		PlayerDataManager.GamePlayerInfo info = PlayerDataManager.GetGamePlayerInfoByAccountID(accId);
		if (info != null)
		{
			info.m_bRevive = true;
			SDebug.Log("Revived : " + info.m_NickName);

			// PlayHelper - Revived Hero
			PlayHelper.OnRebirthHero(GetName());
		}	
	}
	
	public void OnMsg_Attack(BaseMsgData baseData)
	{
		if (IsDead()) return;

		Attack_MsgData msgData = (Attack_MsgData)baseData;
		
		this.gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());

		// Combo animations are named from 1, so attack index 0 plays "Combo1".
		string attackAniName = "Combo" + (msgData.attackIdx + 1).ToString();
		// ASR is a percentage added to normal speed. Example: ASR 20 gives a play speed of 1.2.
		float playSpeed = (1f + GetStatusOption(EnumDefine.OptT.ASR) / 100f);
		// The animation starts here, because Attack_Enter does nothing in this class.
		PlayAni(attackAniName, 0f, false, playSpeed);

		m_CurAttackAniName = attackAniName;
		m_CurAttackAniSpeed = playSpeed;

		// The combo index feeds OnAttackMoveStart and IsPossibleNextCombo.
		m_CurAttackIdx = msgData.attackIdx;
		ChangeState((int)eState.Attack);
	}

	public void OnMsg_ItemSkill(BaseMsgData baseData)
	{
		if (IsDead())
			return;

		ItemSkill_MsgData msgData = (ItemSkill_MsgData)baseData;

		this.gameObject.transform.position = msgData.pos.Get();
		// Stored before the state change, because the item-skill enter callbacks pick their clip
		// by this value.
		m_CurItemSkillTrigType = (EnumDefine.ItemSkillTrigType)msgData.trigType;
		// An ActiveSkillEx trigger keeps the current facing and does not enter an item-skill
		// state.
		if (m_CurItemSkillTrigType != EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			Look(msgData.dir.Get());
		}

		if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.AttackToDebuffEnemy)
		{
			ChangeState((int)eState.ItemSkillAttack);
		}
		else if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ActiveSkillEx)
		{
			// The item skill of the ChEquipT.Min slot drives the trigger.
			int partsSkillType = GetPartsSkillType(EnumDefine.ChEquipT.Min);
			if (partsSkillType > 0)
			{
				ItemSkillData skillData = FileManager.findItemSkillFromId(partsSkillType);
				if (skillData != null)
				{
					// For ActiveSkillEx, RefValue2 of the item skill gives the effect attribute
					// and RefValue1 the skill that the controller then uses.
					PlayActiveSkillExEff((EnumDefine.DmgAttT)skillData.RefValue2);

					if(m_Ctrl.IsAwake())
					{
						_HeroCtrl hCtrl = (_HeroCtrl)m_Ctrl;
						hCtrl.OnUseActiveSkill((EnumDefine.SkillID)skillData.RefValue1, true);
					}
				}
			}
		}
		else if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.SuperAttackToOne)
		{
			int partsSkillType = GetPartsSkillType(EnumDefine.ChEquipT.Min);
			if (partsSkillType > 0)
			{
				ItemSkillData skillData = FileManager.findItemSkillFromId(partsSkillType);
				if (skillData != null)
				{
					PlayActiveSkillExEff((EnumDefine.DmgAttT)skillData.RefValue2);
				}
			}

			ChangeState((int)eState.ItemSkillAttack);
		}
		else if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.SuperAttackToMonGrade)
		{
			int partsSkillType = GetPartsSkillType(EnumDefine.ChEquipT.Min);
			if (partsSkillType > 0)
			{
				ItemSkillData skillData = FileManager.findItemSkillFromId(partsSkillType);
				if (skillData != null)
				{
					PlayActiveSkillExEff((EnumDefine.DmgAttT)skillData.RefValue2);
				}
			}

			ChangeState((int)eState.ItemSkillAttack);
		}
		else if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.SuperAttack)
		{
			int partsSkillType = GetPartsSkillType(EnumDefine.ChEquipT.Min);
			if (partsSkillType > 0)
			{
				ItemSkillData skillData = FileManager.findItemSkillFromId(partsSkillType);
				if (skillData != null)
				{
					PlayActiveSkillExEff((EnumDefine.DmgAttT)skillData.RefValue2);
				}
			}

			ChangeState((int)eState.ItemSkillAttack);
		}
		else if (m_CurItemSkillTrigType == EnumDefine.ItemSkillTrigType.ApplyDebuff)
		{
			ChangeState((int)eState.ItemSkillDebuff);
		}
		else
		{
			// Any other trigger type is treated as a buff.
			ChangeState((int)eState.ItemSkillBuff);
		}
	}

	public void OnMsg_PetSkill(BaseMsgData baseData)
	{
		if (IsDead())
			return;

		PetSkill_MsgData msgData = (PetSkill_MsgData)baseData;

		// PetSkill_Enter indexes m_EquipedPets with this value without a bounds check, so it must
		// be below the pet count.
		m_CurPetSlotId = msgData.petSlotId;
		m_CurPetSkillId = msgData.petSkillId;

		this.gameObject.transform.position = msgData.pos.Get();
		Look(msgData.dir.Get());
		
		ChangeState((int)eState.PetSkill);
	}
	
	public void OnMsg_TrigAction(BaseMsgData baseData)
	{
		// Triggers run whether or not the hero is alive.
		TrigAction_MsgData msgData = (TrigAction_MsgData)baseData;
		
		BaseZone curZone = PlayHelper.GetCurZoneScript();
		if (curZone != null)
		{
			HeroEnterTrig trig = curZone.GetHeroEnterTrig(msgData.strId);
			if (trig != null)
			{
				trig.DoProcAction();
			}
		}
	}
	
	public void OnMsg_CreateBullet(BaseMsgData baseData)
	{
		CreateBullet_MsgData msgData = (CreateBullet_MsgData)baseData;
		
		// Bullet names combine the hero name and a per-hero bullet uid.
		string name = m_Name + "_Bullet_" + GetBulletUid().ToString();
		GameObject bullet = ObjectManager.IssueBullet(msgData.bulletId, name);
		HeroBullet pBulletScript = bullet.GetComponent<HeroBullet>();
		pBulletScript.Shoot(GetTeamId(), m_Name, msgData.pos.Get(), msgData.dir.Get(), msgData.damageRate, msgData.dropDelay);
		pBulletScript.SetScale(msgData.scale);
		pBulletScript.SetAttackedEffTime(msgData.attackedEffTime);
		pBulletScript.SetAttackerType((EnumDefine.AttackerType)msgData.attackerType);
		pBulletScript.SetAttackerEffInfo((EnumDefine.AttackerEffType)msgData.attackerEffType, msgData.attackerEffParam1);
		
		// AttackedEffT.Min in the message means the bullet keeps its own attacked effect.
		if (msgData.attackedEffType != (int)EnumDefine.AttackedEffT.Min)
		{
			pBulletScript.SetAttackedEffType((EnumDefine.AttackedEffT)msgData.attackedEffType);
		}
		
		// Force Attribute Type
		EnumDefine.DmgAttT forceAttTDmgType = (EnumDefine.DmgAttT)msgData.forceDmgAttType;
		// A forced attribute overrides the bullet's damage attribute, using the given rate and
		// debuff time.
		if( forceAttTDmgType != EnumDefine.DmgAttT.None )
		{
			pBulletScript.SetForceDmgInfo(forceAttTDmgType, msgData.forceAttTDmgUPRate, msgData.forceDebuffTime);
		}
		
		// A controller is issued for every bullet, but it is only woken on the owning side.
		GameObject bCtrl = CtrlManager.IssueBulletCtrl(bullet);
		
		// Only the local hero, or a spawned team object, drives its bullets' controllers.
		if (PlayHelper.IsMyHero(this.gameObject) || m_Ctrl.IsSpawedTeamObj())
		{
			bCtrl.SendMessage("SetAwake", true);
		}
	}
	
	public void OnMsg_CreateBullets(BaseMsgData baseData)
	{
		CreateBullets_MsgData msgData = (CreateBullets_MsgData)baseData;

		// One bullet per direction, all from the same position, with no scale and no drop delay.
		for (int i = 0; i < msgData.dirs.Length; i++)
		{
			string name = m_Name + "_Bullet_" + GetBulletUid().ToString();
			GameObject bullet = ObjectManager.IssueBullet(msgData.bulletId, name);
			HeroBullet pBulletScript = bullet.GetComponent<HeroBullet>();
			pBulletScript.Shoot(GetTeamId(), m_Name, msgData.pos.Get(), msgData.dirs[i].Get(), msgData.damageRate, 0.0f);
			pBulletScript.SetAttackedEffTime(msgData.attackedEffTime);
			pBulletScript.SetAttackerType((EnumDefine.AttackerType)msgData.attackerType);
			pBulletScript.SetAttackerEffInfo((EnumDefine.AttackerEffType)msgData.attackerEffType, msgData.attackerEffParam1);
			
			if (msgData.attackedEffType != (int)EnumDefine.AttackedEffT.Min)
			{
				pBulletScript.SetAttackedEffType((EnumDefine.AttackedEffT)msgData.attackedEffType);
			}
			
			// Force Attribute Type
			EnumDefine.DmgAttT forceAttTDmgType = (EnumDefine.DmgAttT)msgData.forceDmgAttType;
			if (forceAttTDmgType != EnumDefine.DmgAttT.None)
			{
				pBulletScript.SetForceDmgInfo(forceAttTDmgType, msgData.forceAttTDmgUPRate, msgData.forceDebuffTime);
			}

			GameObject bCtrl = CtrlManager.IssueBulletCtrl(bullet);
			
			if (PlayHelper.IsMyHero(this.gameObject) || m_Ctrl.IsSpawedTeamObj())
			{
				bCtrl.SendMessage("SetAwake", true);
			}
		}
	}

	public void OnMsg_CreateMultiBullet(BaseMsgData baseData)
	{
		// server
		// pet, skill, item skill
		
		CreateMultiBullet_MsgData msgData = (CreateMultiBullet_MsgData)baseData;
		
		// positions and dirs are read with the same index, so positions must be at least as long
		// as dirs.
		for (int i = 0; i < msgData.dirs.Length; i++)
		{
			string name = m_Name + "_Bullet_" + GetBulletUid().ToString();
			GameObject bullet = ObjectManager.IssueBullet(msgData.bulletId, name);
			HeroBullet pBulletScript = bullet.GetComponent<HeroBullet>();
			pBulletScript.Shoot(GetTeamId(), m_Name, msgData.positions[i].Get(), msgData.dirs[i].Get(), msgData.damageRate, 0.0f);
			pBulletScript.SetAttackedEffTime(msgData.attackedEffTime);
			pBulletScript.SetAttackerType((EnumDefine.AttackerType)msgData.attackerType);
			pBulletScript.SetAttackerEffInfo((EnumDefine.AttackerEffType)msgData.attackerEffType, msgData.attackerEffParam1);
			
			if (msgData.attackedEffType != (int)EnumDefine.AttackedEffT.Min)
			{
				pBulletScript.SetAttackedEffType((EnumDefine.AttackedEffT)msgData.attackedEffType);
			}
			
			// Force Attribute Type
			EnumDefine.DmgAttT forceAttTDmgType = (EnumDefine.DmgAttT)msgData.forceDmgAttType;
			if (forceAttTDmgType != EnumDefine.DmgAttT.None)
			{
				pBulletScript.SetForceDmgInfo(forceAttTDmgType, msgData.forceAttTDmgUPRate, msgData.forceDebuffTime);
			}
			
			GameObject bCtrl = CtrlManager.IssueBulletCtrl(bullet);
			
			// Multi-bullets are driven only for the local hero, with no team-object exception.
			if (PlayHelper.IsMyHero(this.gameObject))
			{
				bCtrl.SendMessage("SetAwake", true);
			}
		}
	}
	
	public void OnMsg_Debuff(BaseMsgData baseData)
	{
		Debuff_MsgData msgData = (Debuff_MsgData)baseData;
		
		// A blocked debuff only shows the block effect at the hero and adds nothing.
		if (msgData.isBlock)
		{
			GameObject effObj = FxManager.PlayEff(181, Vector3.zero, 0.0f);
			effObj.SendMessage("SetDebuffType", (EnumDefine.DebuffT)msgData.debuffId);
			effObj.SendMessage("RefreshPosition", this);
		}
		else
		{
			float debuffValue = msgData.value;
			
			// AddDebuff can return null, and the checks below skip that case.
			BaseDebuff addDebuff = AddDebuff((EnumDefine.DebuffT)msgData.debuffId, msgData.time, debuffValue, msgData.value2);
			if (addDebuff != null && addDebuff.GetDebuffType() == EnumDefine.DebuffT.SOD)
			{
				// SOD, SLC and BOD debuffs record which sender applied them.
				Debuff_StepOfDespair curDebuff = (Debuff_StepOfDespair)addDebuff;
				if (curDebuff != null)
				{
					curDebuff.SetAttacker(msgData.sender);
				}
			}

			if (addDebuff != null && addDebuff.GetDebuffType() == EnumDefine.DebuffT.SLC)
			{
				Debuff_Silence curDebuff = (Debuff_Silence)addDebuff;
				if (curDebuff != null)
				{
					curDebuff.SetAttacker(msgData.sender);
				}
			}

			if (addDebuff != null && addDebuff.GetDebuffType() == EnumDefine.DebuffT.BOD)
			{
				Debuff_BreathOfDeath curDebuff = (Debuff_BreathOfDeath)addDebuff;
				if (curDebuff != null)
				{
					curDebuff.SetAttacker(msgData.sender);
				}
			}
		}
	}

	public void OnMsg_StuffBuff(BaseMsgData baseData)
	{
		StuffBuff_MsgData msgData =  (StuffBuff_MsgData)baseData;

		EnumDefine.StuffBuffID stuffBuffID = (EnumDefine.StuffBuffID)msgData.stuffBuffId;
		StuffBuffData data = FileManager.findStuffBuffData(stuffBuffID);

		if (data == null)
		{
			SDebug.Log("Not Found StuffBuffData: " + stuffBuffID);
			return;
		}

		// The pickup effect plays at the position given in the message.
		FxManager.PlayEff(187, msgData.pos.Get(), 0f);

		// Example: MHP 1000 and Param1 30 add 300 HP, capped at MHP. MP_UP below works the same
		// way on MP.
		if (stuffBuffID == EnumDefine.StuffBuffID.Min)
		{
			float currHP = GetStatusBase(EnumDefine.BaseStatT.Min);
			float maxHP = GetStatusBase(EnumDefine.BaseStatT.MHP);
			float plusHP = maxHP * (data.Param1 / 100f);
			currHP += plusHP;

			if (currHP > maxHP)
			{
				currHP = maxHP;
			}

			SetStatusBase(EnumDefine.BaseStatT.Min, currHP);

			FxManager.PlayEff(183, this.gameObject.transform.position, 0f);
		}
		else if (stuffBuffID == EnumDefine.StuffBuffID.MP_UP)
		{
			float currMP = GetStatusBase(EnumDefine.BaseStatT.MP);
			float maxMP = GetStatusBase(EnumDefine.BaseStatT.MMP);
			float plusMP = maxMP * (data.Param1 / 100f);
			currMP += plusMP;
			
			if (currMP > maxMP)
			{
				currMP = maxMP;
			}

			SetStatusBase(EnumDefine.BaseStatT.MP, currMP);

			FxManager.PlayEff(184, this.gameObject.transform.position, 0f);
		}
		else if (stuffBuffID == EnumDefine.StuffBuffID.GOLD_UP)
		{
			FxManager.PlayEff(185, this.gameObject.transform.position, 0f);

			// Gold and time rewards are added only on the controlling side, so they are counted
			// once.
			if (m_Ctrl.IsAwake())
			{
				BattleManager.AddStuffBuffGold(data.Param1);
			}
		}
		else if (stuffBuffID == EnumDefine.StuffBuffID.TM_UP)
		{
			FxManager.PlayEff(186, this.gameObject.transform.position, 0f);

			if (m_Ctrl.IsAwake())
			{
				BattleManager.AddStuffBuffTime(data.Param1);
			}
		}
	}
	
	public void OnMsg_CreateMonsters(BaseMsgData baseData)
	{
		CreateMonsters_MsgData msgData = (CreateMonsters_MsgData)baseData;
		
		if (ObjectManager.IsLoadedMonSource(msgData.monId) == false)
		{
			// Sources and controllers are loaded for the whole group when not loaded yet.
			ObjectManager.LoadMonSource(msgData.monId, msgData.monCount);
		}
		
		if (CtrlManager.IsLoadedMonCtrlSource(msgData.monId) == false)
		{
			CtrlManager.LoadMonCtrlSource(msgData.monId, msgData.monCount);
		}
		
		Vector3 basePos = msgData.basePos.Get();
		Vector3 createPos = Vector3.zero;
		
		float deltaAngle = 0f;
		// Monsters are spread evenly on a circle around the base position. Example: a count of 4
		// places them 90° apart. A count of 0 creates none.
		float perAngle = 360f / msgData.monCount;
		// The first monster sits radius units along baseDir, and each next one is rotated a
		// further step about the Y axis.
		Vector3 vector = msgData.baseDir.Get() * msgData.radius;
		for (int i = 0; i < msgData.monCount; i++)
		{
			Quaternion quat = Quaternion.AngleAxis(deltaAngle, Vector3.up);
			Vector3 vec = quat * vector;
			
			createPos = basePos + vec;
			deltaAngle += perAngle;
			
			string name = "Monster_" + ObjectManager.GetMonUid().ToString();
			GameObject mon = ObjectManager.IssueMon(msgData.monId, name, (EnumDefine.MonGrade)msgData.monGrade);
			// Monsters join the hero's team.
			mon.SendMessage("SetTeamId", GetTeamId());
			
			// Stage 에서 몬스터 레벨 지정한 경우
			if (BattleManager.GetStageMobLv() > 0)
			{
				mon.SendMessage("SetLevel", BattleManager.GetStageMobLv());
			}
			else
			{
				mon.SendMessage("SetLevel", msgData.monLv);
			}
			
			mon.SendMessage("Enable", createPos);
			mon.SendMessage("Look", msgData.baseDir.Get());
			
			mon.SendMessage("SetMonStatusUI");
			
			GameObject monCtrl = CtrlManager.IssueMonCtrl(mon);
			
			// Only the super peer runs the spawned monsters' AI.
			if (PlayHelper.IsSuperPeer())
			{
				monCtrl.SendMessage("SetAwake", true);
			}
		}
	}
	
	/***** Member Methods - States ******************************************************************
	 * 상태 함수 리스트
	 * 
	 * - Idle
	 * - Move
	 * - MoveTo
	 * - Stiff (반격 경직)
	 * - Slide (날림)
	 * - Down  (다운)
	 * - Stun  (스턴)
	 * - CrittialStiff(치명경직)
	 * 
	 * 
	 * - Die
	 * - Rush
	 * - Rebirth
	 * - Attack
	 * - ItemSkillBuff
	 * - ItemSkillDebuff
	 * - ItemSkillAttack
	 * - PetSkill
	 * 
	 * 
	 * - JumpOut
	 * - JumpHold
	 * - JumpIn
	 * - SocialAction
	* 
	 * - Win
	* 
	 * - EnterTown
	 * - ExitTown
	 * - Hide
	 * - Show
	* 
	 * - Lose
	 ***********************************************************************************************/
	
	// Idle - 가만히 기다리는 상태
	public virtual void Idle_Enter(StateParam param)
	{
		float aniT = 0.2f;
		// There is no crossfade after an attack, so the idle pose starts immediately.
		if (m_PrevState == (int)eState.Attack)
		{
			aniT = 0f;
		}

		PlayAni("Idle", aniT, false, 1f);

		m_DustEff.Stop();
		
		// The hero stops and all weapon colliders are switched off.
		this.gameObject.rigidbody.velocity = Vector3.zero;
		m_WeaponCol.enabled = false;
		m_BulletWeaponCol.enabled = false;
		m_ItemSkillWeaponCol.enabled = false;
		// Ends any ActiveSkillEx trigger, which has no state of its own.
		m_CurItemSkillTrigType = EnumDefine.ItemSkillTrigType.None;

		for (int i = 0; i < m_TrailEffs.Length; i++)
		{
			if (m_TrailEffs[i] != null)
			{
				// Trails are hidden while idle, and Idle_Exit shows them again.
				m_TrailEffs[i].SetActive(false);
			}
		}
	}

	public void Idle_Exit()
	{
		for (int i = 0; i < m_TrailEffs.Length; i++)
		{
			if (m_TrailEffs[i] != null)
			{
				m_TrailEffs[i].SetActive(true);
			}
		}
	}
	
	// Move
	public void Move_Enter(StateParam param)
	{
		float moveSpeed = 100f;

		if (PlayHelper.IsPvPMode())
		{
			// MS is treated as a percentage bonus. Example: +20 plays the move animation at 1.2×
			// speed.
			moveSpeed = 100f + GetStatusBaseP(EnumDefine.BaseStatT.MS, true);
		}
		else
		{
			moveSpeed = 100f + GetStatusBaseP(EnumDefine.BaseStatT.MS, false);
		}

		PlayAni("Move", 0.2f, false, moveSpeed / 100f);
		if (!m_DustEff.isPlaying)
			m_DustEff.Play ();
	}
	
	public void Move_Update(float delta)
	{
		// Velocity is the direction vector times MS, so the length of the direction scales the
		// speed. OnMsg_Move sets that length from the received direction.
		this.gameObject.rigidbody.velocity = m_MoveDirection * GetStatusBase(EnumDefine.BaseStatT.MS);
	}
	
	// MoveTo
	public void MoveTo_Enter(StateParam param)
	{
		float moveSpeed = 100f;
		
		if (PlayHelper.IsPvPMode())
		{
			moveSpeed = 100f + GetStatusBaseP(EnumDefine.BaseStatT.MS, true);
		}
		else
		{
			moveSpeed = 100f + GetStatusBaseP(EnumDefine.BaseStatT.MS, false);
		}

		PlayAni("Move", 0.2f, false, moveSpeed / 100f);
		if (!m_DustEff.isPlaying)
			m_DustEff.Play ();
	}

	public void MoveTo_Update(float delta)
	{
		if (IsDead()) return;

		// Arriving within 0.1 units ends the move.
		if (Vector3.Distance(this.gameObject.transform.position, m_MoveToPos) <= 0.1f)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
			return;
		}
		
		Vector3 dir = m_MoveToPos - this.gameObject.transform.position;
		dir.Normalize();

		this.gameObject.rigidbody.velocity = dir * GetStatusBase(EnumDefine.BaseStatT.MS);
	}

	// Stiff - 경직
	public void Stiff_Enter(StateParam param)
	{
		PlayAni("Attacked", 0f, true, 1f);
	}

	public void Stiff_Update(float delta)
	{
		if (IsDead()) return;

		m_StateTimer += delta;

		if( m_StateTimer >= m_AttackedEffTimeMax )
		{
			ChangeState( (int)StateEnum.Hero.eState.Idle );
			return;
		}
	}
	
	// Slide (날림)
	public void Slide_Enter(StateParam param)
	{
		// The message's force vector becomes the starting velocity.
		Vector3 dir = param.vValue1;
		this.gameObject.rigidbody.velocity = dir;
		
		PlayAni("Attacked", 0f, true, 1f);
		
		Vector3 revisedDir = dir;
		revisedDir.Normalize();
		
		RaycastHit hit;
		// The raycast looks up to 100 units along the push on the "MapCol" layer to find the
		// nearest wall.
		if (Physics.Raycast(this.gameObject.transform.position, revisedDir, out hit, 100, 1 << LayerMask.NameToLayer("MapCol")))
		{
			m_CulledRushPosition = hit.point;
			m_MaxRushDistance = Vector3.Distance(this.gameObject.transform.position, hit.point);
			m_PrevRushPosition = this.gameObject.transform.position;
			m_CurRushDistance = 0f;
		}
	}
	
	public void Slide_Update(float delta)
	{
		if (IsDead()) return;

		// Distance travelled is accumulated each frame. Once it passes the distance to the wall
		// found by the raycast, the hero snaps to the hit point so it cannot pass through map
		// colliders.
		float moveDist = Vector3.Distance(this.gameObject.transform.position, m_PrevRushPosition);
		m_CurRushDistance += moveDist;
		
		if (m_CurRushDistance > m_MaxRushDistance)
		{
			// Example: a wall found 2.0 away and 2.1 travelled put the hero on the hit point.
			this.gameObject.transform.position = m_CulledRushPosition;
		}
		
		m_PrevRushPosition = this.gameObject.transform.position;
		
		m_StateTimer += delta;

		if (m_StateTimer >= m_AttackedEffTimeMax)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
			return;
		}
	}

	public void Slide_Exit()
	{
		this.gameObject.rigidbody.velocity = Vector3.zero;
	}
	
	// Down (다운)
	public void Down_Enter(StateParam param)
	{
		// 먼지
		m_DustEff.Stop();

		// 밀림
		Vector3 dir = param.vValue1;
		this.gameObject.rigidbody.velocity = dir;

		PlayAni("Down", 0.1f, true, 1f);
		
		Vector3 revisedDir = dir;
		revisedDir.Normalize();
		
		RaycastHit hit;
		if (Physics.Raycast(this.gameObject.transform.position, revisedDir, out hit, 100, 1 << LayerMask.NameToLayer("MapCol")))
		{
			m_CulledRushPosition = hit.point;
			m_MaxRushDistance = Vector3.Distance(this.gameObject.transform.position, hit.point);
			m_PrevRushPosition = this.gameObject.transform.position;
			m_CurRushDistance = 0f;
		}
	}

	public void Down_Update(float delta)
	{
		if (IsDead()) return;

		float moveDist = Vector3.Distance(this.gameObject.transform.position, m_PrevRushPosition);
		m_CurRushDistance += moveDist;
		
		if (m_CurRushDistance > m_MaxRushDistance)
		{
			this.gameObject.transform.position = m_CulledRushPosition;
		}
		
		m_PrevRushPosition = this.gameObject.transform.position;
		
		m_StateTimer += delta;
		
		if (m_StateTimer >= m_AttackedEffTimeMax)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
			return;
		}
	}

	public void Down_Exit()
	{
		this.gameObject.rigidbody.velocity = Vector3.zero;
	}
	
	// Stun Slide (스턴 날림)
	public void StunSlide_Enter( StateParam param )
	{
		Vector3 dir = param.vValue1;
		this.gameObject.rigidbody.velocity = dir;
		
		PlayAni("Attacked", 0f, true, 1f);
		
		Vector3 revisedDir = dir;
		revisedDir.Normalize();
		
		RaycastHit hit;
		if (Physics.Raycast(this.gameObject.transform.position, revisedDir, out hit, 100, 1 << LayerMask.NameToLayer("MapCol")))
		{
			m_CulledRushPosition = hit.point;
			m_MaxRushDistance = Vector3.Distance(this.gameObject.transform.position, hit.point);
			m_PrevRushPosition = this.gameObject.transform.position;
			m_CurRushDistance = 0f;
		}
	}

	public void StunSlide_Update(float delta)
	{
		float moveDist = Vector3.Distance(this.gameObject.transform.position, m_PrevRushPosition);
		m_CurRushDistance += moveDist;
		
		if (m_CurRushDistance > m_MaxRushDistance)
		{
			this.gameObject.transform.position = m_CulledRushPosition;
		}
		
		m_PrevRushPosition = this.gameObject.transform.position;
		
		m_StateTimer += delta;
		
		// The stun slide always lasts 0.3 s before the actual stun starts.
		if (m_StateTimer >= 0.3f)
		{
			ChangeState((int)StateEnum.Hero.eState.Stun);
			return;
		}
	}
	
	public void StunSlide_Exit( )
	{
		this.gameObject.rigidbody.velocity = Vector3.zero;
	}

	// Stun (스턴)
	public void Stun_Enter( StateParam param )
	{
		PlayAni("Idle", 0.2f, false, 1f);
		this.gameObject.rigidbody.velocity = Vector3.zero;
		Vector3 effPos = this.gameObject.transform.position;
		effPos.y += 2f;
		// The stun effect lasts as long as the stun and appears 2 units above the hero.
		m_StunEff = FxManager.PlayEff(93, effPos, m_StunTimeMax);
	}
	
	public void Stun_Update(float delta)
	{
		m_StateTimer += delta;

		if (m_StateTimer >= m_StunTimeMax )
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
			return;
		}
	}
	
	public void Stun_Exit()
	{
		// Unity objects convert to false once destroyed, so an effect that has already ended is
		// not stopped again.
		if ((bool)m_StunEff)
		{
			FxManager.StopEff(m_StunEff);
			m_StunEff = null;
		}
	}

	// CriticalStiff - 치명경직
	public void CriticalStiff_Enter(StateParam param)
	{
		PlayAni("Attacked", 0f, true, 1f);
	}
	
	public void CriticalStiff_Update(float delta)
	{
		if (IsDead()) return;

		m_StateTimer += delta;
		
		if( m_StateTimer >= m_AttackedEffTimeMax )
		{
			ChangeState( (int)StateEnum.Hero.eState.Idle );
			return;
		}
	}

	// Die
	IEnumerator Ready_DeadUI()
	{
		// The dead UI waits 2 seconds and then appears only for the local hero.
		yield return new WaitForSeconds(2f);

		if (PlayHelper.IsMyHero(GetName()))
		{
			UIHelper.ShowDeadUI ();
		}
	}

	public void Die_Enter(StateParam param)
	{
		int randomVocIdx = UnityEngine.Random.Range(0, 2);
		SndManager.PlaySnd(HeroDefine.m_DieVocIds[GetId(), randomVocIdx], this.gameObject);

		PlayAni("Die", 0.2f, false, 1f);
		m_DustEff.Stop();

		// HP is forced to 0, and all buffs and debuffs are removed on death.
		SetStatusBase(EnumDefine.BaseStatT.Min, 0f);
		RemoveAllDebuffs();
		RemoveAllBuffs();

		PlayHelper.OnDeadHero(this);

		StartCoroutine(Ready_DeadUI());
	}

	public void Die_Update(float delta)
	{
		m_StateTimer += delta;

		if (m_StateTimer >= 2f)
		{
			return;
		}
	}
	
	// Rush
	public void Rush_Enter(StateParam param)
	{
		SndManager.PlaySnd(HeroDefine.m_RushSndIds[GetId()], this.gameObject);
		SndManager.PlaySnd(HeroDefine.m_RushVocIds[GetId()], this.gameObject);

		PlayAni("Rush", 0f, true, 1f);
		
		if (!m_DustEff.isPlaying)
			m_DustEff.Play ();
		
		// While rushing, the hero passes through elite body monsters. Rush_Exit restores the
		// collision.
		PlayHelper.IgnoreCollisionToEliteBodyMonsters(this.gameObject, true);
		
		float rushDistRate = GeneralDefine.m_RushDistanceRate;
		float upRushDistRate = GetStatusOption(EnumDefine.OptT.RS_DT_UP);
		if (upRushDistRate > 0f)
		{
			float actRate = upRushDistRate / 100f;
			// RS_DT_UP is a percentage increase on the base rush rate. Example: +20 makes the rate
			// 1.2 times the base.
			rushDistRate += rushDistRate * actRate;
		}
		
		// Example: MS 5 and a rush rate of 2 give a speed of 10 along m_MoveDirection.
		this.gameObject.rigidbody.velocity = m_MoveDirection * GetStatusBase(EnumDefine.BaseStatT.MS) * rushDistRate;
		
		RaycastHit hit;
		// The raycast uses m_MoveDirection unnormalized, so it must be set before this state is
		// entered.
		if (Physics.Raycast(this.gameObject.transform.position, m_MoveDirection, out hit, 100, 1 << LayerMask.NameToLayer("MapCol")))
		{
			m_CulledRushPosition = hit.point;
			m_MaxRushDistance = Vector3.Distance(this.gameObject.transform.position, hit.point);
			m_PrevRushPosition = this.gameObject.transform.position;
			m_CurRushDistance = 0f;
		}

		// Play Hero, Check Item Passive Attack Rush
		if ((int)ObjectManager.GetEffectListT() == (int)EnumDefine.MyControlT.Player)
		{
			CheckRushAttack();
		}
	}

	private void CheckRushAttack()
	{
		float fAccValue = 0f;
		float fAccValue2 = 0f;
		float fFirstValue3 = 0f;

		// 焰
		fAccValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UO_FIRE);
		// Each of the five rush passives is checked on its own, so several can hit in one rush.
		fAccValue2 = GetItemPassiveAccumRefValue2((int)EnumDefine.ItemPassiveSkillID.UO_FIRE);
		fFirstValue3 = GetItemPassiveFirstRefValue3((int)EnumDefine.ItemPassiveSkillID.UO_FIRE);
		if( fAccValue > 0f )
		{
			SndManager.PlaySnd(38, this.gameObject);
			GameObject obj = null;
			obj = FxManager.PlayEff(20, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 2f);
			FxManager.PlayEff(190, this.gameObject.transform.position, 0f);
			
			// Character's Weapon Col change
			m_WeaponCol.radius = 4f;
			
			ResearchRangeSkillHit (m_WeaponCol);
			
			if (m_Ctrl != null && m_Ctrl.IsAwake())
			{
				_HeroCtrl hCtrl = (_HeroCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; i++ )
				{
					// Each target gets one rush hit with the passive's attribute, its RefValue1
					// and RefValue2 sums and its first RefValue3 as an int. UO_FIRE hits carry the
					// Min attribute.
					hCtrl.OnRushAttackHit(m_HitEnemys[i], EnumDefine.DmgAttT.Min, fAccValue, fAccValue2, (int)fFirstValue3);
				}
			}
			// The list is cleared so that the next passive searches again.
			m_HitEnemys.Clear();
		}

		// 漩
		fAccValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UO_WATER);
		fAccValue2 = GetItemPassiveAccumRefValue2((int)EnumDefine.ItemPassiveSkillID.UO_WATER);
		fFirstValue3 = GetItemPassiveFirstRefValue3((int)EnumDefine.ItemPassiveSkillID.UO_WATER);
		if( fAccValue > 0f )
		{
			SndManager.PlaySnd(38, this.gameObject);
			GameObject obj = null;
			obj = FxManager.PlayEff(20, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 2f);
			obj = FxManager.PlayEff(177, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 1.5f);
			
			// Character's Weapon Col change
			m_WeaponCol.radius = 4f;
			
			ResearchRangeSkillHit (m_WeaponCol);
			
			if (m_Ctrl != null && m_Ctrl.IsAwake())
			{
				_HeroCtrl hCtrl = (_HeroCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; i++ )
				{
					// UO_WATER hits carry the PS attribute.
					hCtrl.OnRushAttackHit(m_HitEnemys[i], EnumDefine.DmgAttT.PS, fAccValue, fAccValue2, (int)fFirstValue3);
				}
			}
			m_HitEnemys.Clear();
		}

		// 雷
		fAccValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UO_THUNDER);
		fAccValue2 = GetItemPassiveAccumRefValue2((int)EnumDefine.ItemPassiveSkillID.UO_THUNDER);
		fFirstValue3 = GetItemPassiveFirstRefValue3((int)EnumDefine.ItemPassiveSkillID.UO_THUNDER);
		if( fAccValue > 0f )
		{
			SndManager.PlaySnd(38, this.gameObject);
			GameObject obj = null;
			obj = FxManager.PlayEff(20, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 2f);
			FxManager.PlayEff(121, this.gameObject.transform.position, 0f);
			
			// Character's Weapon Col change
			m_WeaponCol.radius = 4f;
			
			ResearchRangeSkillHit (m_WeaponCol);
			
			if (m_Ctrl != null && m_Ctrl.IsAwake())
			{
				_HeroCtrl hCtrl = (_HeroCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; i++ )
				{
					// UO_THUNDER hits carry the IC attribute.
					hCtrl.OnRushAttackHit(m_HitEnemys[i], EnumDefine.DmgAttT.IC, fAccValue, fAccValue2, (int)fFirstValue3);
				}
			}
			m_HitEnemys.Clear();
		}

		// 風
		fAccValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UO_WIND);
		fAccValue2 = GetItemPassiveAccumRefValue2((int)EnumDefine.ItemPassiveSkillID.UO_WIND);
		fFirstValue3 = GetItemPassiveFirstRefValue3((int)EnumDefine.ItemPassiveSkillID.UO_WIND);
		if( fAccValue > 0f )
		{
			SndManager.PlaySnd(38, this.gameObject);
			GameObject obj = null;
			obj = FxManager.PlayEff(21, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 2f);
			FxManager.PlayEff(120, this.gameObject.transform.position, 0f);
			
			// Character's Weapon Col change
			m_WeaponCol.radius = 4f;
			
			ResearchRangeSkillHit (m_WeaponCol);
			
			if (m_Ctrl != null && m_Ctrl.IsAwake())
			{
				_HeroCtrl hCtrl = (_HeroCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; i++ )
				{
					// UO_WIND hits carry the FR attribute.
					hCtrl.OnRushAttackHit(m_HitEnemys[i], EnumDefine.DmgAttT.FR, fAccValue, fAccValue2, (int)fFirstValue3);
				}
			}
			m_HitEnemys.Clear();
		}

		// 光
		fAccValue = GetItemPassiveAccumRefValue1((int)EnumDefine.ItemPassiveSkillID.UO_LIGHT);
		fAccValue2 = GetItemPassiveAccumRefValue2((int)EnumDefine.ItemPassiveSkillID.UO_LIGHT);
		fFirstValue3 = GetItemPassiveFirstRefValue3((int)EnumDefine.ItemPassiveSkillID.UO_LIGHT);
		if( fAccValue > 0f )
		{
			SndManager.PlaySnd(38, this.gameObject);
			GameObject obj = null;
			obj = FxManager.PlayEff(20, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 2f);
			obj = FxManager.PlayEff(176, this.gameObject.transform.position, 0f);
			obj.SendMessage("SetEffScale", 1.5f);
			
			// Character's Weapon Col change
			m_WeaponCol.radius = 4f;
			
			ResearchRangeSkillHit (m_WeaponCol);
			
			if (m_Ctrl != null && m_Ctrl.IsAwake())
			{
				_HeroCtrl hCtrl = (_HeroCtrl)m_Ctrl;
				for( int i = 0; i < m_HitEnemys.Count; i++ )
				{
					// UO_LIGHT hits carry the TD attribute.
					hCtrl.OnRushAttackHit(m_HitEnemys[i], EnumDefine.DmgAttT.TD, fAccValue, fAccValue2, (int)fFirstValue3);
				}
			}
			m_HitEnemys.Clear();
		}
	}
	
	public void Rush_Update(float delta)
	{
		if (IsDead()) return;

		Vector3 pos = this.gameObject.transform.position;
		float moveDist = Vector3.Distance(pos, m_PrevRushPosition);
		m_CurRushDistance += moveDist;
		
		// Rush only clamps when a wall was found (distance > 0).
		if (m_MaxRushDistance > 0f && m_CurRushDistance > m_MaxRushDistance)
		{
			this.gameObject.transform.position = m_CulledRushPosition;
		}
		
		m_PrevRushPosition = this.gameObject.transform.position;
		
		m_StateTimer += delta;
		
		// A rush lasts 0.5 s.
		if (m_StateTimer >= 0.5f)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
			return;
		}
	}
	
	public void Rush_Exit()
	{
		// The controller is told the rush ended before velocity and collisions are reset.
		if( m_Ctrl != null && m_Ctrl.IsAwake() )
		{
			_HeroCtrl heroCtrl = (_HeroCtrl)m_Ctrl;
			heroCtrl.OnRushEnd();
		}

		this.gameObject.rigidbody.velocity = Vector3.zero;
		PlayHelper.IgnoreCollisionToEliteBodyMonsters(this.gameObject, false);
	}
	
	// Rebirth
	public void Rebirth_Enter(StateParam param)
	{		
		// 체력 변경
		SetMaxHPMPForRebirth();
		
		FxManager.PlayEff(41, this.gameObject.transform.position, 0f);
		SndManager.PlaySnd(60, this.gameObject);

		// Gives 3 seconds of invulnerability after revival, counted down in UpdateObj.
		m_IronTimerStr = AhHelper.EncFloat(3.0f);

		PlayAni("Wake", 0.2f, false, 1f);
	}

	// Attack
	public virtual void Attack_Enter(StateParam param) 
	{
	}

	public void Attack_Update(float delta)
	{
		// Only the timer runs here. IsPossibleNextCombo reads it, and the OnAttackEnd event leaves
		// the state.
		m_StateTimer += delta;
	}

	public void Attack_Exit()
	{
		m_WeaponCol.enabled = false;
		m_BulletWeaponCol.enabled = false;
		m_ItemSkillWeaponCol.enabled = false;
		m_DustEff.Stop();
	}

	public virtual void ItemSkillBuff_Enter(StateParam param)
	{
		// The clip is chosen by the trigger type stored by OnMsg_ItemSkill.
		PlayAni(HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType], 0f, false, 1f);
	}

	public virtual void ItemSkillDebuff_Enter(StateParam param)
	{
		PlayAni(HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType], 0f, false, 1f);
	}

	public virtual void ItemSkillAttack_Enter(StateParam param)
	{
		PlayAni(HeroDefine.m_ItemSkillAniNames[(int)m_CurItemSkillTrigType], 0f, false, 1f);
	}

	// Pet Skill
	public virtual void PetSkill_Enter(StateParam param)
	{
		PlayAni("PetSkill_1", 0f, false, 1f);
		m_CurPetSkillTimeMax = 0f;

		// The pet at the slot attacks while its super skill plays.
		m_EquipedPets[m_CurPetSlotId].ChangeState((int)_BasePet.eState.Attack);

		PetRangeAttackSkill skill = m_EquipedPets[m_CurPetSlotId].GetSuperSkill();
		if (skill != null)
		{
			GameObject skillEff = FxManager.PlayEff(skill.m_HitEffId, this.gameObject.transform.position, 0f);
			skillEff.SendMessage("Look", GetDirection());
			PetSkillEff petSkillEff = skillEff.GetComponent<PetSkillEff>();
			// The effect calls back OnPetSkillHit and OnPetSkillCamHit on this hero.
			petSkillEff.SetHandler(this.gameObject, "OnPetSkillHit", "OnPetSkillCamHit");

			if (petSkillEff != null)
			{
				m_CurPetSkillTimeMax = petSkillEff.GetTotalPlayTime();
			}
		}
			
		if (m_Ctrl.IsAwake() && m_Ctrl.IsSpawedTeamObj() == false)
		{
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_PetSkill");

			// Move Camera Target
			Vector3 targetPosForce = Vector3.zero;
			// The camera target is pushed opposite to the hero's facing on x.
			if (m_Direction.x >= 0f)
			{
				targetPosForce.x = -1f;
			}
			else
			{
				targetPosForce.x = 1f;
			}
			targetPosForce.z = -targetPosForce.z;
			ObjectManager.m_MainCamTarget.rigidbody.AddForce(targetPosForce * 800f);
		}
	}

	public void PetSkill_Update(float delta)
	{
		m_StateTimer += delta;
		
		// The finish time comes from the pet's skill effect. Without a super skill it stays 0, so
		// the state finishes on the next update.
		if (m_StateTimer >= m_CurPetSkillTimeMax)
		{
			m_EquipedPets[m_CurPetSlotId].ChangeState((int)_BasePet.eState.Idle);
			ChangeState((int)eState.PetSkillFinish);
			return;
		}
	}

	public void PetSkillFinish_Enter(StateParam param)
	{
		// OnPetSkillFinishEnd, registered at the end of this clip, returns the hero to Idle.
		PlayAni("PetSkill_3", 0f, false, 1f);
		SndManager.PlaySnd(10, this.gameObject); // Windy
	}

	// Town Map
	// Jump Out
	public void JumpOut_Enter(StateParam param)
	{
		// OnJumpOutEnd, registered at the end of Lobby1, moves the hero on to JumpHold.
		PlayAni("Lobby1", 0.2f, false, 1f);
	}

	public void JumpHold_Enter(StateParam param)
	{
		PlayAni("Lobby2", 0.2f, false, 1f);
	}
	
	// Jump In
	public void JumpIn_Enter(StateParam param)
	{
		// OnJumpInEnd ends this clip, and OnJumpInHit fires partway through it.
		PlayAni("Lobby3", 0.2f, false, 1f);
	}

	public void SocialAction_Enter(StateParam param)
	{
		// A random social clip plays, and each one has an end event back to Idle.
		int randomIdx = UnityEngine.Random.Range(0, HeroDefine.m_SocialAniNames.Length);
		PlayAni(HeroDefine.m_SocialAniNames[randomIdx], 0f, true, 1f);

		SndManager.PlayHeroTouchSnd(m_JobT);
	}

	// Map Result
	public void Win_Enter(StateParam param)
	{
		m_DustEff.Stop();
		
		Look(-Vector3.forward);
		PlayAni("Lobby7", 0f, true, 1f);
		
		SndManager.PlayHeroWinSnd(m_JobT);
	}

	// Town Map
	public void EnterTown_Enter(StateParam param)
	{
		// OnEnterTownEnd, at the end of this clip, returns the hero to Idle.
		PlayAni("EnterTown", 0f, true, 1f);

		FxManager.PlayEff(9, m_DummyNode.transform.position, 0.0f);
		SndManager.PlaySnd(21, this.gameObject);

		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			FxManager.PlayEff(9, m_EquipedPets[i].transform.position, 0.0f);
		}
	}
	
	public void ExitTown_Enter(StateParam param)
	{
		PlayAni("ExitTown", 0.2f, false, 1f);

		for (int i = 0; i < m_EquipedPets.Count; i++)
		{
			FxManager.PlayEff(9, m_EquipedPets[i].transform.position, 0f);
			// Pets go back to the pool here, before OnExitTownEnd returns the hero.
			ObjectManager.PayBackPet(m_EquipedPets[i].GetId(), m_EquipedPets[i].GetGrade(), m_EquipedPets[i].gameObject);
		}
	}

	public void EnterTraining_Enter(StateParam param)
	{
		PlayAni("EnterTraining", 0f, true, 1f);
		
		FxManager.PlayEff(9, m_DummyNode.transform.position, 0.0f);
		SndManager.PlaySnd(21, this.gameObject);
	}

	public void Hide_Enter(StateParam param)
	{
	}

	public void Hide_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);
			// The object is deactivated only after the state change.
			this.gameObject.SetActive(false);
			return;
		}
		
		// The hide fade runs over 1 second, with alpha going from 1 to 0. The object is then
		// deactivated.
		float alpha = 1f - m_StateTimer;
		RefreshAlpha(alpha);
	}


	public void Show_Enter(StateParam param)
	{
		// The object is activated before the fade starts, because Show_Update does not run on an
		// inactive object.
		this.gameObject.SetActive(true);
		
		PlayAni("Idle", 0.2f, true, 1f);
	}
	
	public void Show_Update(float delta)
	{
		m_StateTimer += delta;

		if (m_StateTimer >= 1)
		{
			// Alpha is set to exactly 1 at the end.
			RefreshAlpha(1f);
			ChangeState((int)StateEnum.Hero.eState.Idle);
			return;
		}
		
		// The show fade takes 1 second, from alpha 0 to 1.
		float alpha = m_StateTimer;
		RefreshAlpha(alpha);
	}

	// Lose
	public void Lose_Enter(StateParam param)
	{
		m_DustEff.Stop();
		
		Look(-Vector3.forward);
		PlayAni("Loss", 0f, true, 1f);
	}

	public void TownSocialReady_Enter(StateParam param)
	{
		// Town social ids start at 1, and 0 means none. Out-of-range ids fall back to Idle.
		int curAniIdx = m_CurTownSocialId - 1;
		if (curAniIdx < 0 || curAniIdx >= HeroDefine.m_TownSocialAniNames.Length)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);

			return;
		}

		SndManager.PlaySnd(171, this.gameObject);

		// Weapons are hidden for the social action. The Ready and Loop exits show them again.
		for (int i = 0; i < m_WeaponNodes.Length; i++)
		{
			if (m_WeaponNodes [i] != null)
			{
				m_WeaponNodes [i].SetActive (false);
			}
		}

		m_CurTownSocialAniCount = HeroDefine.m_TownSocialAniCount[curAniIdx];

		// Multi-part actions play "<name>1" once and then loop "<name>2". Single-part actions go
		// straight to the loop, using "<name>1".
		if (m_CurTownSocialAniCount > 1)
		{
			// The shared StringBuilder is reset before each use.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", HeroDefine.m_TownSocialAniNames[curAniIdx], 1);
			// The length of the first clip sets how long Ready waits before the loop starts.
			m_TownSocialTimer = m_FBX.animation.GetClip(GeneralDefine.m_SB.ToString()).length;
			PlayAni(GeneralDefine.m_SB.ToString(), 0.2f, false, 1f);
		}
		else
		{
			ChangeState((int)eState.TownSocialLoop);
		}

		// Face
		if (m_FaceMat != null && m_SocialFaceInfo.ContainsKey(HeroDefine.m_TownSocialFaceNames[curAniIdx]) == true)
		{
			// The face from LoadSocialFace's cache is applied. A cached null is applied as well.
			m_FaceMat.SetTexture("_MainTex", m_SocialFaceInfo[HeroDefine.m_TownSocialFaceNames[curAniIdx]]);
		}
	}

	public void TownSocialReady_Update(float delta)
	{
		m_TownSocialTimer -= delta;
		if (m_TownSocialTimer <= 0f)
		{
			ChangeState((int)eState.TownSocialLoop);
		}
	}

	public void TownSocialReady_Exit()
	{
		// Weapons hidden by the social enter callbacks come back here.
		for (int i = 0; i < m_WeaponNodes.Length; i++)
		{
			if (m_WeaponNodes [i] != null)
			{
				m_WeaponNodes [i].SetActive (true);
			}
		}

		// Face
		if (m_FaceMat != null)
		{
			// The open-eye face comes back.
			m_FaceMat.SetTexture("_MainTex", m_BlinkEyesTextures[0]);
		}
	}

	public void TownSocialLoop_Enter(StateParam param)
	{
		// Same range check as in the Ready state.
		int curAniIdx = m_CurTownSocialId - 1;
		if (curAniIdx < 0 || curAniIdx >= HeroDefine.m_TownSocialAniNames.Length)
		{
			ChangeState((int)StateEnum.Hero.eState.Idle);

			return;
		}

		for (int i = 0; i < m_WeaponNodes.Length; i++)
		{
			if (m_WeaponNodes [i] != null)
			{
				m_WeaponNodes [i].SetActive (false);
			}
		}

		if (m_CurTownSocialAniCount > 1)
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", HeroDefine.m_TownSocialAniNames[curAniIdx], 2);
			PlayAni(GeneralDefine.m_SB.ToString(), 0.2f, false, 1f);
		}
		else
		{
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0}{1}", HeroDefine.m_TownSocialAniNames[curAniIdx], 1);
			PlayAni(GeneralDefine.m_SB.ToString(), 0.2f, false, 1f);
		}

		// Face
		if (m_FaceMat != null && m_SocialFaceInfo.ContainsKey(HeroDefine.m_TownSocialFaceNames[curAniIdx]) == true)
		{
			m_FaceMat.SetTexture("_MainTex", m_SocialFaceInfo[HeroDefine.m_TownSocialFaceNames[curAniIdx]]);
		}
	}

	public void TownSocialLoop_Exit()
	{
		for (int i = 0; i < m_WeaponNodes.Length; i++)
		{
			if (m_WeaponNodes [i] != null)
			{
				m_WeaponNodes [i].SetActive (true);
			}
		}

		// Face
		if (m_FaceMat != null)
		{
			m_FaceMat.SetTexture("_MainTex", m_BlinkEyesTextures[0]);
		}
	}
}
