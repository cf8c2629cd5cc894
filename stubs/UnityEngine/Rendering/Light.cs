// Stand-in for Unity's Light: keeps its intensity; nothing is lit.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		[SerializeField] private float m_Intensity = 1f;

		public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
	}
}
