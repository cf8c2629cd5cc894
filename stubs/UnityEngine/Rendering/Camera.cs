// Stand-in for Unity's Camera and Graphics: a camera keeps its settings; rendering and blits do nothing.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1,
		DeferredLighting = 2,
		DeferredShading = 3,
	}

	public class Camera : Behaviour
	{
		[SerializeField] private float m_FieldOfView = 60f;
		[SerializeField] private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField] private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		[SerializeField] private int m_CullingMask = -1;
		[SerializeField] private RenderingPath m_RenderingPath = RenderingPath.UsePlayerSettings;
		private RenderTexture m_TargetTexture;

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
		public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public RenderingPath renderingPath { get { return m_RenderingPath; } set { m_RenderingPath = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

		// As in Unity: the other camera's settings, and its place in the world.
		public void CopyFrom(Camera other)
		{
			m_FieldOfView = other.m_FieldOfView;
			m_ClearFlags = other.m_ClearFlags;
			m_BackgroundColor = other.m_BackgroundColor;
			m_CullingMask = other.m_CullingMask;
			m_RenderingPath = other.m_RenderingPath;
			m_TargetTexture = other.m_TargetTexture;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		public void Render() { }

		public void RenderWithShader(Shader shader, string replacementTag) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}
}
