/*
 * Stretches a four-vertex mesh between two objects as a chain, with a random width and a texture
 * re-picked at random every m_AniDelay seconds. SetChainInfo must follow Enable, which clears both
 * ends, and until then UpdateChain draws nothing. The chain is returned to the pool once its life
 * cap passes or after a linked character has been dead for m_RemoveDelay seconds.
 */
using UnityEngine;

public class ChainEff : BaseEff 
{
	public Texture[] m_Textures;
	public float m_MinWidth;
	public float m_MaxWidth;
	public float m_AniDelay;
	
	protected GameObject m_SrcObj;
	protected GameObject m_DestObj;

	protected _BaseCharacter m_SrcChar;
	protected _BaseCharacter m_DestChar;

	protected MeshFilter m_MeshFilter;

	protected float m_CurWidth;
	protected int m_CurTexIdx;
	protected int m_TexIdxMax;

	protected float m_RemoveTimer;
	const float m_RemoveDelay = 0.5f;

	public override void Init (int uid)
	{
		base.Init (uid);

		m_SrcObj = null;
		m_DestObj = null;
		
		m_MeshFilter = m_FBX.GetComponent<MeshFilter>();
		m_TexIdxMax = m_Textures.Length;
	}

	public override void Enable(Vector3 pos)
	{
		base.Enable(pos);

		m_SrcObj = null;
		m_DestObj = null;
		
		m_CurWidth = Random.Range(m_MinWidth, m_MaxWidth);
		// Random.Range with int bounds excludes the upper bound, so the index always falls within
		// m_Textures.
		m_CurTexIdx = Random.Range(0, m_TexIdxMax);
		
		m_Materials[0].SetTexture("_MainTex", m_Textures[m_CurTexIdx]);

		m_RemoveTimer = 0f;
	}

	public void SetChainInfo(GameObject src, GameObject dest)
	{
		m_SrcObj = src;
		m_DestObj = dest;

		m_SrcChar = m_SrcObj.GetComponent<_BaseCharacter>();
		m_DestChar = m_DestObj.GetComponent<_BaseCharacter>();
	}

	protected override void UpdateObj(float delta)
	{
		base.UpdateObj(delta);

		if((m_SrcChar != null && m_SrcChar.IsDead()) ||
		   (m_DestChar != null && m_DestChar.IsDead()))
		{
			// Grows only on frames where either end is dead; CheckDisable removes the chain once
			// it reaches 0.5 s.
			m_RemoveTimer += delta;
		}
		
		UpdateTexture(delta);
		UpdateChain(delta);
	}

	protected override void CheckDisable(float delta)
	{
		// Particle and animation state are ignored here, so without a life cap the chain stays
		// until the removal timer fires.
		bool bAlive = true;
		
		if(m_LifeTimeMax > 0f)
		{
			m_LifeTimer += delta;
			if(m_LifeTimer >= m_LifeTimeMax)
			{
				bAlive = false;
			}
			else
			{
				bAlive = true;
			}
		}

		if(m_RemoveTimer >= m_RemoveDelay)
		{
			bAlive = false;
		}
		
		if(!bAlive)
		{
			ObjectManager.PayBackEff(m_Id, gameObject);
		}
	}
	
	protected void UpdateTexture(float delta)
	{
		m_StateTimer += delta;
		
		if(m_StateTimer >= m_AniDelay)
		{
			m_StateTimer = 0f;
			
			m_CurTexIdx = Random.Range(0, m_TexIdxMax);
			
			m_Materials[0].SetTexture("_MainTex", m_Textures[m_CurTexIdx]);
		}

	}
	
	protected void UpdateChain(float delta)
	{
		if(m_SrcObj == null || m_DestObj == null)
		{
			return;
		}
		
		gameObject.transform.position = m_SrcObj.transform.position;

		Vector3[] vertex = m_MeshFilter.mesh.vertices;

		Vector3 targetDir = m_DestObj.transform.position - m_SrcObj.transform.position;
		// If both ends share one position, the direction normalizes to zero and all four vertices
		// collapse to a single point.
		targetDir.Normalize();
		Quaternion quaternion;
		
		// The effect sits at the source, so the vertices are offsets from it. For source (0,0,0),
		// destination (4,0,0) and width 2, vertices 0 and 3 become (0,0.5,-1) and (0,0.5,1), and
		// vertices 1 and 2 become (4,0.5,1) and (4,0.5,-1).
		quaternion = Quaternion.AngleAxis(90, Vector3.up);
		Vector3 pt = quaternion * targetDir;
		vertex[0] = pt * (m_CurWidth / 2f); vertex[0].y = 0.5f;

		quaternion = Quaternion.AngleAxis(-90, Vector3.up);
		pt = quaternion * targetDir;
		vertex[3] = pt * (m_CurWidth / 2f); vertex[3].y = 0.5f;

		targetDir = - targetDir;
		quaternion = Quaternion.AngleAxis(90, Vector3.up);
		pt = quaternion * targetDir;
		vertex[1] = m_DestObj.transform.position - m_SrcObj.transform.position + pt * (m_CurWidth / 2f); 
		vertex[1].y = 0.5f;

		quaternion = Quaternion.AngleAxis(-90, Vector3.up);
		pt = quaternion * targetDir;
		vertex[2] = m_DestObj.transform.position - m_SrcObj.transform.position + pt * (m_CurWidth / 2f); 
		vertex[2].y = 0.5f;

		m_MeshFilter.mesh.vertices = vertex;
		m_MeshFilter.mesh.RecalculateNormals();
	}
}
