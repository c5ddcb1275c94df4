/*
 * A chase camera: each physics step it eases toward a spot 6 units behind and 2 units above the
 * car's focus point and turns to look at that point. While carController is unset it does nothing.
 */
using UnityEngine;

namespace MISANOR.OneClickCarCreator {
    public class CarCamera : MonoBehaviour
    {
        #region Public Vars
        public static Vector3 CAMERA_FOCUS_POINT_BASE = new Vector3(0f, 1f, 0f);

        public CarController carController = null;
        #endregion

        #region Private Vars
        private const float DISTANCE_BEHIND = 6f;
        private const float HEIGHT_ABOVE = 2f;
        #endregion

        #region Protected Vars
        /// <summary>
        /// Each step covers this share of the remaining gap: a camera 10 units away is 9 units away
        /// after one step.
        /// </summary>
        protected float focusPercetange = 0.1f;
        #endregion

        #region Methods
        private void Start()
        {
            this.StartExtended();
        }
        /// <summary>
        /// A hook run once from Start, for subclasses.
        /// </summary>
        protected virtual void StartExtended()
        {
        }
        protected virtual void FixedUpdate()
        {
            if (this.carController)
            {
                Transform focusPoint = this.carController.GetCameraFocusPoint();
                Vector3 place = focusPoint.position - DISTANCE_BEHIND * this.carController.transform.forward + HEIGHT_ABOVE * Vector3.up;
                this.transform.position = Vector3.Lerp(this.transform.position, place, this.focusPercetange);
                this.transform.LookAt(focusPoint);
            }
        }
        #endregion
    }
}
