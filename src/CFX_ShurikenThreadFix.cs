/*
 * Holds back emission on the active particle systems in this object and its children for the first
 * frame after enabling. It then turns emission back on and restarts each system with its children.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;

	private void OnEnable()
	{
		this.systems = base.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particleSystem in this.systems)
		{
			// EmissionModule is a handle, so setting enabled on this copy changes the system
			// itself.
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = false;
		}
		base.StartCoroutine("WaitFrame");
	}

	private IEnumerator WaitFrame()
	{
		yield return null;
		foreach (ParticleSystem particleSystem in this.systems)
		{
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = true;
			particleSystem.Play(true);
		}
		yield break;
	}
}
