/*
 * Tracks a car's progress around the waypoints of the scene's CarManager. Each physics step either
 * counts a waypoint as passed once the car comes within 8 units of it, or adds up the time during
 * which the distance to the next target has been growing.
 */
using UnityEngine;

namespace MISANOR.OneClickCarCreator {
    public class CarStats : MonoBehaviour
    {
        #region Public Vars
        public int numWayPointsPassed = 0;
        #endregion

        #region Private Vars
        private const float WAY_POINT_REACHED_DISTANCE = 8f;
        private CarManager carManager = null;
        private float lastDistance = 0f;
        private float wrongWayTime = 0f;
        #endregion

        #region Methods
        private void Awake()
        {
            this.carManager = FindObjectOfType(typeof(CarManager)) as CarManager;
        }
        public Transform GetNextTarget()
        {
            if (this.carManager.wayPointList.Count == 0)
            {
                return null;
            }
            // The count wraps around the list: with 12 waypoints and 13 passed, the target is
            // waypoint 1.
            return this.carManager.wayPointList[this.numWayPointsPassed % this.carManager.wayPointList.Count];
        }
        public float GetDistanceToNextTarget()
        {
            Transform target = this.GetNextTarget();
            return target ? Vector3.Distance(target.position, this.transform.position) : 0f;
        }
        /// <summary>
        /// The wrong-way time is measured in seconds of continuous moving away.
        /// </summary>
        public bool GetWrongWayMoreThanXSeconds(float s)
        {
            return this.wrongWayTime > s;
        }
        private void FixedUpdate()
        {
            float distance = this.GetDistanceToNextTarget();
            if (this.GetNextTarget() && distance < WAY_POINT_REACHED_DISTANCE)
            {
                this.numWayPointsPassed++;
                // Distance is measured again to the new target, so the next step compares
                // distances to one waypoint only.
                distance = this.GetDistanceToNextTarget();
            }
            else if (distance > this.lastDistance)
            {
                // Moving away adds time, and any step that gets closer resets it; with no
                // waypoints the distance stays 0, so the time stays reset.
                this.wrongWayTime += Time.deltaTime;
            }
            else
            {
                this.wrongWayTime = 0f;
            }
            this.lastDistance = distance;
        }
        #endregion
    }
}
