/*
 * Groups small helpers for the PrefabEvolution types. GameObjectWrapper exposes a GameObject's own
 * active flag as a property. EvolvePrefab adds nothing to PEPrefabScript. PEHideFlagsUtility
 * provides extension methods that set or clear individual HideFlags bits. ExposedPropertyGroup
 * keeps its expanded state in a static dictionary keyed by Id, so every instance with the same Id
 * shares that state.
 */
using System ;
using System.Collections.Generic ;

using UnityEngine ;
using UnityEngine.SceneManagement ;

namespace PrefabEvolution
{
	public class GameObjectWrapper
	{
		public GameObject target ;

		public GameObjectWrapper (GameObject target)
		{
			this.target = target ;
		}

		public bool m_IsActive {
			// activeSelf ignores parents, so this returns true even when an inactive parent hides
			// the object.
			get { return target.activeSelf ; }
			set { target.SetActive (value) ; }
		}
	}

	[AddComponentMenu ("")]
	public class EvolvePrefab : PEPrefabScript
	{
	}

	internal static class PEHideFlagsUtility
	{
		internal static void HideFlagsSet (this UnityEngine.Object obj, HideFlags flags, bool value)
		{
			if (value) {
				obj.AddHideFlags (flags) ;
			} else {
				obj.RemoveHideFlags (flags) ;
			}
		}

		internal static void AddHideFlags (this UnityEngine.Object obj, HideFlags flags)
		{
			obj.hideFlags |= flags ;
		}

		internal static void RemoveHideFlags (this UnityEngine.Object obj, HideFlags flags)
		{
			// Clears only the given bits. For example, removing HideInHierarchy from
			// HideInHierarchy|NotEditable leaves NotEditable set.
			obj.hideFlags &= ~flags ;
		}
	}

	[Serializable]
	public class ExposedPropertyGroup : BaseExposedData
	{
		private bool expandedLoaded = false ;
		/// <summary>
		/// This dictionary is static, so it outlives every group instance and is shared by all
		/// groups with the same Id.
		/// </summary>
		public static Dictionary<int, bool> expandedDict = new Dictionary<int, bool> () ;
		private bool expanded = true ;
		public bool Expanded {
			get {
				if (!expandedLoaded) {
					// When Id has no entry, TryGetValue writes false into expanded, so a group
					// that was never stored reads as collapsed despite the true initializer.
					expandedDict.TryGetValue (Id, out expanded) ;
					expandedLoaded = true ;
				}

				return expanded ;
			}
			set {
				if (value == expanded) {
					return ;
				}

				// The true added here is replaced on the next line; it only ensures the key exists
				// before the indexer assignment.
				if (!expandedDict.ContainsKey (Id)) {
					expandedDict.Add (Id, true) ;
				}
				expandedDict [Id] = value ;
				expanded = value ;
			}
		}
	}
}
