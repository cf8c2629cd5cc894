/*
 * Each LateUpdate, outside the Death and PictureDeath modes, puts the object at the camera's
 * position and rotation, so it holds still in view while the camera moves.
 */
using UnityEngine;

// Simulate parallax
namespace Planets.Environments
{
	public class Sun : MonoBehaviour
	{
		protected Cores.Cameras.Cam cam;
		
	
		public void Start()
		{
			cam = DesignPatterns.Singleton<Cores.Cameras.Cam>.Instance;
		}
		
		public void LateUpdate()
		{
			if (cam.Mode != Cores.Cameras.Cam.Modes.Death && cam.Mode != Cores.Cameras.Cam.Modes.PictureDeath)
			{
				transform.position = cam.transform.position;
				transform.rotation = cam.transform.rotation;
			}
		}
	}
}
