/*
 * Each LateUpdate takes the camera rotation and the negated camera position times camScaleFactor,
 * so the cloud moves opposite to the camera.
 */
using UnityEngine;

// Simulate parallax
namespace Planets.Environments
{
	public class Cloud : MonoBehaviour
	{
		Cores.Cameras.Cam cam;

		[SerializeField] bool notFollowDeath = false;

		[SerializeField] float camScaleFactor = 1.0f;


		public void Start()
		{
			cam = DesignPatterns.Singleton<Cores.Cameras.Cam>.Instance;
		}

		public void LateUpdate()
		{
			// && binds before ||, so with notFollowDeath false the cloud always follows; with it
			// true it stops following in Death and PictureDeath.
			if (cam.Mode != Cores.Cameras.Cam.Modes.Death && cam.Mode != Cores.Cameras.Cam.Modes.PictureDeath || !notFollowDeath)
			{
				transform.rotation = cam.transform.rotation;
				transform.position = -cam.transform.position * camScaleFactor;
			}
		}
	}
}
