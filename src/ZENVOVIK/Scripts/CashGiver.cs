/*
 * A pickup trigger worth 100 cash by default: a collider belonging to a car credits that car's
 * index through CarManagerExtended.
 */
using MISANOR.OneClickCarCreator;
using UnityEngine;

namespace ZENVOVIK {
    public class CashGiver : MonoBehaviour
    {
        #region Public Vars
        public int cash = 100;
        #endregion

        #region Methods
        // Hidden once a car takes it, until CarManagerExtended.ResetAllCashGivers shows it again.
        private void OnTriggerEnter(Collider other)
        {
            // Colliders with no CarController up their parent chain are ignored, and the pickup
            // stays.
            CarController carController = BasicFunctions.GetParentCarController(other.transform);
            if (carController)
            {
                CarManagerExtended.CAR_MANAGER_EXTENDED.IncreaseCash(this.cash, carController.index);
                this.gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
