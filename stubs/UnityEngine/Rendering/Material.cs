// Stand-in for Unity's Shader and Material: a material keeps its shader and the property values set on it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private Shader() { }

		// Never null: a shader of that name.
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		private Material() { }

		public Material(Shader shader)
		{
			m_Shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			m_Shader = source.m_Shader;
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

		public void SetFloat(string name, float value) { floats[name] = value; }

		// As in Unity, integers are kept as floats.
		public void SetInt(string name, int value) { floats[name] = value; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }
	}
}
