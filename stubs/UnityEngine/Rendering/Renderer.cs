// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer) and Mesh: they keep their material, mesh and sprite; nothing is drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
	}

	public class Renderer : Component
	{
		[SerializeField] private Material m_Material;
		[SerializeField] private bool m_Enabled = true;
		private Material instance;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_Material != null && m_Material != instance)
				{
					instance = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					m_Material = instance;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] private Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}
}
