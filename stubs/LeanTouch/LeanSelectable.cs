// Stand-in for Lean Touch's LeanSelectable: a component that fingers could select; nothing selects it here.
using UnityEngine;

namespace Lean.Touch
{
	public class LeanSelectable : MonoBehaviour
	{
	}
}
