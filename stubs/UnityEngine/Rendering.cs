// Stands in for the Unity engine: cameras, renderers, materials, meshes, textures, particles and scene
// lighting. Nothing is drawn; the objects keep the values the game gives them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float m_FieldOfView = 60f;

		// The first active camera on an object tagged "MainCamera", as in Unity.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllSceneObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy)
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		public float fieldOfView
		{
			get { return m_FieldOfView; }
			set { m_FieldOfView = value; }
		}

		// Perspective projection onto a Screen.width x Screen.height screen; z is the distance in front.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad * 0.5f);
			float aspect = (float)Screen.width / Screen.height;
			if (Math.Abs(local.z) < 1E-06f)
				return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			float sx = local.x / (local.z * halfHeight * aspect);
			float sy = local.y / (local.z * halfHeight);
			return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float halfHeight = (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad * 0.5f);
			float aspect = (float)Screen.width / Screen.height;
			float sx = position.x / Screen.width * 2f - 1f;
			float sy = position.y / Screen.height * 2f - 1f;
			Vector3 direction = transform.rotation * new Vector3(sx * halfHeight * aspect, sy * halfHeight, 1f);
			return new Ray(transform.position, direction);
		}
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Shader shader { get; set; }
		public int renderQueue { get; set; }

		public void SetTexture(string propertyName, Texture texture)
		{
			m_Textures[propertyName] = texture;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			m_Offsets[propertyName] = offset;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_Colors[propertyName] = color;
		}
	}

	public class Renderer : Component
	{
		Material[] m_Materials;

		Material[] Own
		{
			get
			{
				if (m_Materials == null)
					m_Materials = new Material[] { new Material { name = name } };
				return m_Materials;
			}
		}

		/// <summary>
		/// material and materials give the same Material objects as sharedMaterials here; Unity
		/// copies the shared materials for this renderer the first time material or materials is
		/// read.
		/// </summary>
		public Material material
		{
			get { return Own.Length > 0 ? Own[0] : null; }
		}

		public Material[] materials
		{
			get { return (Material[])Own.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])Own.Clone(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public bool updateWhenOffscreen { get; set; }

		Transform[] m_Bones = new Transform[0];

		public Transform[] bones
		{
			get { return (Transform[])m_Bones.Clone(); }
			set { m_Bones = value == null ? new Transform[0] : (Transform[])value.Clone(); }
		}
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];

		public Mesh()
		{
			subMeshCount = 1;
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public int subMeshCount { get; private set; }

		/// <summary>
		/// useMatrices is ignored and vertices are copied untransformed, whereas Unity applies each
		/// instance's transform when it is true.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> all = new List<Vector3>();
			foreach (CombineInstance c in combine)
			{
				if (c.mesh != null)
					all.AddRange(c.mesh.m_Vertices);
			}
			m_Vertices = all.ToArray();
			subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
		}

		/// <summary>
		/// Does nothing, as this stub keeps no normals; Unity computes them from the mesh's
		/// triangles.
		/// </summary>
		public void RecalculateNormals()
		{
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
					m_Mesh = new Mesh { name = name };
				return m_Mesh;
			}
		}
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;

		public float startSize { get; set; }
		public float startSpeed { get; set; }

		public ParticleSystem()
		{
			startSize = 1f;
			startSpeed = 5f;
		}

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			m_Playing = true;
			if (withChildren)
				ForChildren(p => p.m_Playing = true);
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			m_Playing = false;
			if (withChildren)
				ForChildren(p => p.m_Playing = false);
		}

		public void Clear()
		{
		}

		public void Clear(bool withChildren)
		{
		}

		// Nothing is emitted here, so a system is alive while it plays.
		public bool IsAlive()
		{
			return IsAlive(true);
		}

		public bool IsAlive(bool withChildren)
		{
			if (m_Playing)
				return true;
			bool alive = false;
			if (withChildren)
				ForChildren(p => alive |= p.m_Playing);
			return alive;
		}

		void ForChildren(Action<ParticleSystem> action)
		{
			if (gameObject == null)
				return;
			foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>())
			{
				if (p != this)
					action(p);
			}
		}
	}

	public sealed class LightmapData
	{
	}

	public static class LightmapSettings
	{
		// The scenes' baked lighting: one blank lightmap, as a scene with its lighting baked holds at
		// least one (EtcStageManager keeps slot 0 while a gacha or cinema zone shows).
		static LightmapData[] s_Lightmaps = { new LightmapData() };

		public static LightmapData[] lightmaps
		{
			get { return (LightmapData[])s_Lightmaps.Clone(); }
			set { s_Lightmaps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
		}
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3,
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static FogMode fogMode { get; set; }
		public static float fogDensity { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
	}
}
