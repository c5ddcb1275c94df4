/*
 * On Awake it takes the direct children of the object named WayPoints, in child order, as the
 * circuit's waypoints, then calls the Load hook. With no such object the list stays empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MISANOR.OneClickCarCreator {
    public class CarManager : MonoBehaviour
    {
        #region Public Vars
        public List<Transform> wayPointList = new List<Transform>();
        #endregion

        #region Methods
        private void Awake()
        {
            GameObject wayPoints = GameObject.Find("WayPoints");
            if (wayPoints)
            {
                foreach (Transform wayPoint in wayPoints.transform)
                {
                    this.wayPointList.Add(wayPoint);
                }
            }
            this.Load();
        }
        protected virtual void Load()
        {
        }
        #endregion
    }
}
