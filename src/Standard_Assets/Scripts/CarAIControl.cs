/*
 * Drives the computer cars. Each physics step it steers toward the car's CarStats target, using
 * the same angle-to-steering scale as Program.Drive, and asks for the difficulty's top speed as a
 * fraction of the car's maxSpeed.
 */
using UnityEngine;

namespace MISANOR.OneClickCarCreator
{
	public class CarAIControl : MonoBehaviour
	{
		public bool advancedAIEnabled = false;
		public bool closedCircuitsAI = true;

		private const float SLOWEST_TOP_SPEED = 40f;
		private const float TOP_SPEED_PER_DIFFICULTY = 8f;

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
			// The car stops when there are no waypoints, and on open circuits once every waypoint
			// has been passed.
			if (wayPointCount == 0 || (!this.closedCircuitsAI && carStats.numWayPointsPassed >= wayPointCount))
			{
				carController.Move(0f, 0f);
				return;
			}
			Vector3 direction = Quaternion.Inverse(this.transform.rotation) * (carStats.GetNextTarget().position - this.transform.position);
			float steering = Mathf.Clamp(Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg / 30f, -1f, 1f);
			// Difficulty 0 gives a top speed of 40 and difficulty 2 gives 56; with a maxSpeed of
			// 80 that asks for 0.7.
			float topSpeed = SLOWEST_TOP_SPEED + TOP_SPEED_PER_DIFFICULTY * GameConfiguration.SELECTED_DIFFICULTY_INDEX;
			carController.Move(steering, topSpeed / carController.maxSpeed);
		}
	}
}
