/*
 * Adds a flickering Light to the camera-following Sun, lerping its intensity between the x and y
 * of stroboscopeLightIntensityRange.
 */
using UnityEngine;

namespace Planets.Environments
{
	public class SunStroboscope : Sun
	{
		Light m_light;
		
		[SerializeField] Vector2 stroboscopeLightIntensityRange = Vector2.up;
		[SerializeField] float stroboscopeSpeed = 1.0f;
		float randomTime;
		
		
		public void Awake()
		{
			// Random phase so several strobes do not flicker in step.
			randomTime = Random.Range(0.0f, Mathf.PI);
			m_light = GetComponent<Light>();
		}
		
		
		public void Update()
		{
			float time = Time.time * 10.0f * stroboscopeSpeed + randomTime;
			// The three waves can reach 1.125, so the clamp to -0.5..0.5 cuts the peaks; at time 0
			// the sum is 0.25, giving a progression of 0.75.
			float progression = 0.5f + Mathf.Max(Mathf.Min(0.375f * Mathf.Sin(time) + 0.5f * Mathf.Sin(time * 3) + 0.25f * Mathf.Cos(time * 5), 0.5f), -0.5f);
			
			m_light.intensity = Mathf.Lerp(stroboscopeLightIntensityRange.x, stroboscopeLightIntensityRange.y, progression);
		}
	}
}
