/*
 * A debris piece that Start snapshots (parent and local transform) and then resets to that state
 * while hidden via Parentize. Free gives it a random rotation and scale, moves it under a shared
 * "_MEAT_PIECES" container, shows it and throws its rigidbody along the hit direction. Once freed,
 * Update hides it again after about 1.5 seconds.
 */
using UnityEngine;
using MISANOR.OneClickCarCreator;

namespace ZENVOVIK
{
    public class MeatPiece : MonoBehaviour
    {
		private Transform originalFather;
		Vector3 basePosition = Vector3.zero;
		Vector3 baseScale = Vector3.zero;
		Quaternion baseRotation = Quaternion.identity;

		/// <summary>
		/// Lowest and highest factor applied to each axis of baseScale by Randomize.
		/// </summary>
		Vector2 scaleMultiplierRange = new Vector2(0.25f, 1.0f);

		private float disablingCounter = 1.5f;
		private bool needsToBeDisabled = false;

		void Start()
		{
			originalFather = this.transform.parent;
			basePosition = this.transform.localPosition;
			baseScale = this.transform.localScale;
			baseRotation = this.transform.localRotation;

			//Reset to original state
			Parentize();
		}

		void Update()
		{
			if (needsToBeDisabled)
			{
				// The check comes before the decrement, so hiding happens on the first frame after
				// the counter has passed zero.
				if (disablingCounter <= 0.0f)
				{
					this.gameObject.SetActive(false);
				}

				disablingCounter -= Time.deltaTime;
			}
		}

		public void Parentize()
		{
			this.transform.parent = originalFather;
			this.transform.localPosition = basePosition;
			this.transform.localScale = baseScale;
			this.transform.localRotation = baseRotation;
			this.gameObject.SetActive(false);
		}
		public void Free(Vector3 o, Vector3 p, float speed)
		{
			Randomize();

			GameObject container = BasicFunctions.CreateContainerIfNotExists("_MEAT_PIECES");
			this.transform.parent = container.transform;
			this.gameObject.SetActive(true);

			// o - p points from p to o, so the negation throws the piece away from o; at speed 60
			// the velocity is 0.4 * 60 = 24.
			Vector3 hitImpulse = -speed * (o - p).normalized;
			this.GetComponent<Rigidbody>().velocity = 0.4f * hitImpulse;
			this.needsToBeDisabled = true;
		}

		public void Randomize()
		{
			// Rotate is relative, so each call adds to the current rotation rather than replacing
			// it.
			this.transform.Rotate(new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));

			Vector3 multiplier = baseScale;
			multiplier.x *= UnityEngine.Random.Range(scaleMultiplierRange.x, scaleMultiplierRange.y);
			multiplier.y *= UnityEngine.Random.Range(scaleMultiplierRange.x, scaleMultiplierRange.y);
			multiplier.z *= UnityEngine.Random.Range(scaleMultiplierRange.x, scaleMultiplierRange.y);
			this.transform.localScale = multiplier;
		}
	}
}
