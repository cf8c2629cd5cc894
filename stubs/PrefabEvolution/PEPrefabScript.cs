// Stand-in for Prefab Evolution's PEPrefabScript: the editor tool's prefab marker; at run time it does nothing.
using UnityEngine;

namespace PrefabEvolution
{
	public class PEPrefabScript : MonoBehaviour
	{
	}
}
