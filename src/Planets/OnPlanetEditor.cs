/*
 * Places the object on a sphere of the Universe's PlanetRadius from latitude and longitude in
 * degrees, turns its up axis away from the center and spins it by rotation about that axis. The
 * step methods add to an angle, bring it back into range and reapply through Update.
 */
using UnityEngine;
using DesignPatterns;
using Universes;

namespace Planets
{
	[SelectionBase, MonoBehaviorEditMode(false, true)]
	public class OnPlanetEditor : MonoBehaviorEditMode
	{
		[SerializeField, Range(-90.0f, 90.0f)] float latitude = 90.0f;
		[SerializeField, Range(-180.0f, 180.0f)] float longitude = 0.0f;
		[SerializeField, Range(-180.0f, 180.0f)] float rotation = 0.0f;
		
		
		public float Latitude => latitude;
		public float Longitude => longitude;
		public float Rotation => rotation;


		// Execute if latitude, longitude or rotation changes
		public void UpdateLatitude(float _value)
		{
			// Latitude is clamped at the poles rather than wrapped.
			latitude += _value;
			if (latitude > 90.0f)
			{
				latitude = 90.0f;
			}
			else if (latitude < -90.0f)
			{
				latitude = -90.0f;
			}
			
			Update();
		}
		
		public void UpdateLongitude(float _value)
		{
			// One correction only: 170 plus 30 gives 200, then -160; steps within ±360 stay in
			// range.
			longitude += _value;
			if (longitude > 180.0f)
			{
				longitude -= 360.0f;
			}
			else if (longitude < -180.0f)
			{
				longitude += 360.0f;
			}
			
			Update();
		}
		
		public void UpdateRotation(float _value)
		{
			rotation += _value;
			if (rotation > 180.0f)
			{
				rotation -= 360.0f;
			}
			else if (rotation < -180.0f)
			{
				rotation += 360.0f;
			}
			
			Update();
		}
		public void RandomRotation()
		{
			rotation = Random.Range(-180.0f, 180.0f);
			Update();
		}

		public void RandomTransform()
		{
			latitude = Random.Range(-90.0f, 90.0f);
			longitude = Random.Range(-180.0f, 180.0f);
			rotation = Random.Range(-180.0f, 180.0f);
			Update();
		}


		// Update planet
		public void Update()
		{
			if (SingleMonoBehavior<Universe>.Exist())
			{
				float size = SingleMonoBehavior<Universe>.Instance.PlanetRadius;
				
				// Set position where it touch the planet
				transform.position = Quaternion.Euler(-latitude, longitude, 0.0f) * Vector3.forward * size;
				
				// Set rotation directtion of the up vector
				Vector3 positionAtRotation = Quaternion.Euler(-latitude + 30.0f, longitude, 0.0f) * Vector3.forward * size - transform.position;
				// The vector to a second surface point 30 degrees lower in latitude gives a
				// heading; it is turned by rotation degrees about the surface normal and used as
				// forward, with the normal as up hint.
				Quaternion lookDirection = Quaternion.LookRotation(Quaternion.AngleAxis(rotation, transform.position) * positionAtRotation, transform.position);
				
				// Set right angle
				Quaternion normalUp = Quaternion.FromToRotation(lookDirection * Vector3.up, transform.position);
				// positionAtRotation is a chord, not a tangent, so LookRotation leaves up slightly
				// off the normal; this turn aligns up exactly with the position direction.
				transform.rotation = normalUp * lookDirection;
			}
		}
	}
}
