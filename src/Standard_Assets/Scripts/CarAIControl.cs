using UnityEngine;

namespace MISANOR.OneClickCarCreator
{
	public class CarAIControl : MonoBehaviour
	{
		public bool advancedAIEnabled = false;
		public bool closedCircuitsAI = true;
		public float slowestTopSpeed = 40f;
		public float topSpeedPerDifficulty = 8f;

		private CarManager carManager = null;

		private void Awake()
		{
			this.carManager = FindObjectOfType(typeof(CarManager)) as CarManager;
		}

		// Steers to the car's next waypoint at a top speed that rises with the difficulty.
		private void FixedUpdate()
		{
			CarController carController = this.GetComponent<CarController>();
			CarStats carStats = this.GetComponent<CarStats>();
			int wayPointCount = this.carManager.wayPointList.Count;
			if (wayPointCount == 0 || (!this.closedCircuitsAI && carStats.numWayPointsPassed >= wayPointCount))
			{
				carController.Move(0f, 0f);
				return;
			}
			Vector3 direction = Quaternion.Inverse(this.transform.rotation) * (carStats.GetNextTarget().position - this.transform.position);
			float steering = Mathf.Clamp(Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg / 30f, -1f, 1f);
			float topSpeed = this.slowestTopSpeed + this.topSpeedPerDifficulty * GameConfiguration.SELECTED_DIFFICULTY_INDEX;
			carController.Move(steering, topSpeed / carController.maxSpeed);
		}
	}
}
