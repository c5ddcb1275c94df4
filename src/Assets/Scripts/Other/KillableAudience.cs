/*
 * Each audience member starts with a random mirror, heading and animation speed, and spawns two
 * hidden meat pieces and a hidden blood object. When a collider with a car controller in its
 * parents enters the trigger, it plays a random scream and shows the blood, and one time in five
 * it launches the meat. The hit also sets disableForever. From then on, Update hides the body and
 * turns off the collider for good. The same hiding happens at any time while the main camera is
 * more than 100 units away.
 */
using System.Collections.Generic;
using UnityEngine;
using MISANOR.OneClickCarCreator;

namespace ZENVOVIK
{
    public class KillableAudience : MonoBehaviour
    {
		public GameObject MeatPiecePrefab;
		public GameObject BloodPrefab;
		public List<AudioClip> screamList = new List<AudioClip>();
		private GameObject blood;
		private List<GameObject> meatList = new List<GameObject>();
		private bool disableForever = false;
		/// <summary>
		/// Seconds the blood stays visible after a hit; Update only counts it down once
		/// disableForever is set.
		/// </summary>
		private float counterBeforeDisableBlood = 1.0f;

		private GameObject Audience;
		private GameObject Bip008;
		private GameObject Shadow;

		void Start()
		{
			Audience = BasicFunctions.GetTransformInChildsByName(this.transform, "Audience").gameObject;
			Bip008 = BasicFunctions.GetTransformInChildsByName(this.transform, "Bip008").gameObject;
			Shadow = BasicFunctions.GetTransformInChildsByName(this.transform, "Shadow").gameObject;
			Shadow.SetActive(false);

			Animation animation = GetComponent<Animation>();
			Vector3 aux = this.transform.localScale;

			//Some random values
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				// Range(0, 100) with ints yields 0 to 99, so the model is mirrored half the time.
				aux.x = -aux.x;
			}
			this.transform.localScale = aux;
			this.transform.Rotate(UnityEngine.Random.Range(0, 360) * Vector3.up);
			animation["Realistic_Audience_all"].speed = UnityEngine.Random.Range(0.5f, 1.0f);

			//Instantiate meat
			for (int i = 0; i < 2; ++i)
			{
				GameObject piece = Instantiate(MeatPiecePrefab);
				// Pieces wait 0.8 and 1.6 units above the audience position until freed.
				piece.transform.position = this.transform.position + 0.8f * (i + 1) * Vector3.up;
				meatList.Add(piece);
			}

			//Instantiate blood
			blood = Instantiate(BloodPrefab);
			blood.transform.position = this.transform.position - 0.5f * Vector3.up;
			blood.SetActive(false);
		}

		void OnTriggerEnter(Collider col)
		{
			CarController carController = BasicFunctions.GetParentCarController(col.transform);
			if (carController)
			{
				//Meat
				if (UnityEngine.Random.Range(0, 100) < 20)
				{
					for (int i = 0; i < meatList.Count; ++i)
					{
						// The integer Range(2, 6) gives 2 to 5, so a car at CurrentSpeed 30
						// launches pieces at 60 to 150 before MeatPiece scales it down.
						meatList[i].GetComponent<MeatPiece>().Free(col.transform.position, this.transform.position, UnityEngine.Random.Range(2, 6) * carController.CurrentSpeed);
					}
				}
				
				//Scream and put blood
				this.GetComponent<AudioSource>().PlayOneShot(screamList[UnityEngine.Random.Range(0, screamList.Count)]);
				// Never cleared, so the audience stays hidden and its collider off after one hit.
				this.disableForever = true;
				this.blood.SetActive(true);
			}
		}

		void Update()
		{
			//Distance
			bool disableAudience = (Vector3.Distance(Camera.main.transform.position, this.transform.position) > 100.0f);

			//Fall down
			if (this.disableForever)
			{
				disableAudience = true;

				// The counter is set to zero and then decremented again, so it stays just below
				// zero and the blood is hidden again every later frame.
				if (this.counterBeforeDisableBlood <= 0.0f)
				{
					this.blood.SetActive(false);
					this.counterBeforeDisableBlood = 0.0f;
				}

				this.counterBeforeDisableBlood -= Time.deltaTime;
			}

			//Disabling if needed
			this.gameObject.GetComponent<Collider>().enabled = !disableAudience;

			Audience.SetActive(!disableAudience);
			Bip008.SetActive(!disableAudience);
		}
	}
}
