/*
 * A rigidbody car that, while its CarAIControl is disabled, FixedUpdate steers from the Horizontal
 * and Vertical input axes. Move turns the body and eases forward speed toward a target while
 * keeping vertical velocity. Collisions add impact speed to a damage level capped at 100.
 * CurrentSpeed reports the body's speed in miles per hour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MISANOR.OneClickCarCreator
{
	public enum SpeedType
	{
		MPH,
		KPH
	};

	// Custom enum to allow for the 3 available
	// drive type options
	public enum CarDriveType
	{
		FrontWheelDrive,
		RearWheelDrive,
		FourWheelDrive
	}

	public class CarController : MonoBehaviour
	{
		/// <summary>
		/// Converts metres per second to miles per hour.
		/// </summary>
		private const float MPH_PER_METRE_PER_SECOND = 2.23693629f;
		private const float ACCELERATION = 10f;
		private const float MAX_STEER_ANGLE = 90f;

		public int index = 0;
		public bool driveAllowed = false;
		/// <summary>
		/// Top speed in miles per hour, reached at accel 1.
		/// </summary>
		public float maxSpeed = 90f;

		private float damageLevel = 0f;

		public float CurrentSpeed
		{
			// A velocity of 10 m/s gives about 22.4.
			get { return this.GetComponent<Rigidbody>().velocity.magnitude * MPH_PER_METRE_PER_SECOND; }
		}

		public Transform GetCameraFocusPoint()
		{
			return ZENVOVIK.BasicFunctions.GetTransformInChildsByName(this.transform, "CameraFocusPoint");
		}

		public void SetSceneTimeType(bool day)
		{
			foreach (Light carLight in this.GetComponentsInChildren<Light>())
			{
				carLight.enabled = !day;
			}
		}

		public float GetDamageLevel()
		{
			return this.damageLevel;
		}

		// Steers and throttles while drive is allowed, else brakes to a stop; accel is a part of maxSpeed. Falling speed is kept.
		public void Move(float steering, float accel)
		{
			if (!this.driveAllowed)
			{
				steering = 0f;
				accel = 0f;
			}
			Rigidbody body = this.GetComponent<Rigidbody>();
			// A steering value of 1 turns the car 90 degrees per second.
			this.transform.Rotate(steering * MAX_STEER_ANGLE * Time.deltaTime * Vector3.up);
			// maxSpeed 90 at accel 1 targets 90 / 2.237 ≈ 40.2 m/s; speed moves at most 10 m/s per
			// second from the current forward component, dropping any sideways velocity.
			float speed = Mathf.MoveTowards(Vector3.Dot(body.velocity, this.transform.forward), accel * this.maxSpeed / MPH_PER_METRE_PER_SECOND, ACCELERATION * Time.deltaTime);
			body.velocity = speed * this.transform.forward + body.velocity.y * Vector3.up;
		}

		private void FixedUpdate()
		{
			if (!this.GetComponent<CarAIControl>().enabled)
			{
				this.Move(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"));
			}
		}

		private void OnCollisionEnter(Collision collision)
		{
			// Damage 95 plus a relative speed of 12 is capped at 100.
			this.damageLevel = Mathf.Min(100f, this.damageLevel + collision.relativeVelocity.magnitude);
		}
	}
}
