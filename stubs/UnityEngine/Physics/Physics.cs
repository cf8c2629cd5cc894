// Stand-in for Unity's Physics queries: overlap tests against the enabled colliders of active objects, filtered by layer mask.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		UseGlobal = 0,
		Ignore = 1,
		Collide = 2
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static bool queriesHitTriggers { get; set; } = true;

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider collider in Candidates(layerMask, queryTriggerInteraction))
				if (collider.OverlapsSphere(position, radius))
					hits.Add(collider);
			return hits.ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			foreach (Collider collider in Candidates(layerMask, queryTriggerInteraction))
				if (collider.OverlapsSphere(position, radius))
					return true;
			return false;
		}

		public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			foreach (Collider collider in Candidates(layermask, queryTriggerInteraction))
				if (collider.OverlapsBox(center, halfExtents, orientation))
					return true;
			return false;
		}

		public static bool CheckBox(Vector3 center, Vector3 halfExtents) => CheckBox(center, halfExtents, Quaternion.identity);

		static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			bool triggers = queryTriggerInteraction == QueryTriggerInteraction.Collide
				|| queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				if (collider == null || !collider.enabled || !collider.gameObject.activeInHierarchy)
					continue;
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				if (collider.isTrigger && !triggers)
					continue;
				yield return collider;
			}
		}
	}
}
