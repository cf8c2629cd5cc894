// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour and an EventSystem that never has a pointer over the UI (nothing is drawn).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		// The first live EventSystem of the scene, or null when there is none.
		public static EventSystem current
		{
			get
			{
				EventSystem[] all = FindObjectsOfType<EventSystem>();
				return all.Length > 0 ? all[0] : null;
			}
		}

		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}
