using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns monsters in steps over the spawn time, at fixed or randomised positions.
/// </summary>
public class FloorTypeMonSpawnSkill : MonsterSkill
{
    public float m_SpawnTime;			// spawn time
    public string m_ReadyAniName = string.Empty;		// ready animation
    public int m_ReadySndId = -1;		// ready sound
    public EnumDefine.AttackedEffT m_AttEffT;		// attacked effect type
    public int m_HitEffId = -1;			// hit effect id
    public int m_HitSndId = -1;			// hit sound id
    public int m_AttackedSndId = -1;	// attacked hit sound id
    public float[] m_ExtraSkillHitTimes;		// skill extra event hit times
	public string m_SkillEndAniName;	// skill end animation name
	public float m_SkillEndHitTime;		// skill end hit time
	public int m_EndHitEffId = -1;		// end hit effect id
	public int m_EndHitSndId = -1;		// end hit sound id

    // monster information
    public int[] m_MonIds;
    /// <summary>
    /// Grades are read alongside monster ids, so both arrays are expected to match in length.
    /// </summary>
    public EnumDefine.MonGrade[] m_MonGrades;

    // spawn position setting
    public bool m_IsRandomSpawn;
    /// <summary>
    /// Only used when random spawn is set; dead heroes fall back to the caster position.
    /// </summary>
    public bool m_NearHeros;	// spawn near with heros set
    /// <summary>
    /// Also the divisor for the hit time, so zero gives an infinite or NaN hit time.
    /// </summary>
    public int m_MonSpawnPosCount;
    /// <summary>
    /// Filled by Init only in random mode; otherwise it must be populated in the inspector.
    /// </summary>
    public List<GameObject> m_MonSpawnPosQueue = new List<GameObject>();

    public override void Init()
    {
        base.Init();

        // Spreads spawns evenly over the spawn time, e.g. 3 s over 6 positions gives a hit every
        // 0.5 s.
        m_SkillHitTime = m_SpawnTime / m_MonSpawnPosCount;

        // Random mode builds its own child positions; Init must run only once or the queue grows.
        if (m_IsRandomSpawn) {
            for (int i = 0; i < m_MonSpawnPosCount; ++i) {
                GameObject spawnPos = new GameObject("SpawnPos_" + i);
                spawnPos.transform.parent = transform;
                spawnPos.transform.localPosition = Vector3.zero;
                spawnPos.transform.localRotation = Quaternion.identity;
                spawnPos.transform.localScale = Vector3.one;
                m_MonSpawnPosQueue.Add(spawnPos);
            }
        }
    }

    /// <summary>
    /// Repositions each spawn point before a spawn; does nothing for fixed positions.
    /// </summary>
    public void SetSpawnPos()
    {
        if (!m_IsRandomSpawn)
            return;

        for (int i = 0; i < m_MonSpawnPosCount; ++i) {
            // spawn near with heros
            if (m_NearHeros) {
                // Picks from m_Heros but checks m_HeroScripts, so both lists must share order and
                // length.
                int heroIdx = Random.Range(0, ObjectManager.m_Heros.Count);
                if ( ObjectManager.m_HeroScripts[heroIdx].GetCurState() != (int)EnumDefine.ObjectState.die )
                    m_MonSpawnPosQueue[i].transform.position = ObjectManager.m_Heros[heroIdx].transform.position;
                else
                    m_MonSpawnPosQueue[i].transform.position = gameObject.transform.position;
            }
            else {
                // Without hero targeting every point starts at the caster and is then pushed out
                // below.
                m_MonSpawnPosQueue[i].transform.position = gameObject.transform.position;
            }
            // set rotation & scale
            m_MonSpawnPosQueue[i].transform.localRotation = Quaternion.identity;
            // Rotation and scale are reset so the random turn below starts from identity each
            // time.
            m_MonSpawnPosQueue[i].transform.localScale = Vector3.one;

            // set random direction
            m_MonSpawnPosQueue[i].transform.Rotate(Vector3.up, Random.Range(0, 360));

            // set collider position
            int layerMask = 1 << 16;
            RaycastHit hitResult;
            float hitRate = 0f;
            if (Physics.Raycast(m_MonSpawnPosQueue[i].transform.position,
                                m_MonSpawnPosQueue[i].transform.forward,
                                out hitResult, 100.0f, layerMask)) {
                // Moves a random tenth step toward the hit, e.g. a 20 unit hit gives 0, 2, ... or
                // 18 units; a miss leaves the point in place.
                hitRate = hitResult.distance * 0.1f * Random.Range(0, 10);
                m_MonSpawnPosQueue[i].transform.position += m_MonSpawnPosQueue[i].transform.forward * hitRate;
            }
        }
    }
}
