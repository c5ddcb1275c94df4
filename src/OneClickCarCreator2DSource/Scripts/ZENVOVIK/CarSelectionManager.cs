/*
 * Runs a car picker. On start it gathers every CarController in the scene, sorts them by their
 * index field and records where each one starts. ToLeft and ToRight play a sound, step a wrapping
 * selection and call ThereIsAChange. ThereIsAChange keeps only the chosen car active and publishes
 * its list position in GameConfigurationExtended.SELECTED_CAR_INDEX. Holding the UnlockCar input
 * asks CarManagerExtended to buy the current car.
 */
using System.Collections.Generic;
using System.Linq;
using MISANOR.OneClickCarCreator;
using UnityEngine;

namespace ZENVOVIK {
    public class CarSelectionManager : MonoBehaviour
    {
        private List<CarController> carUserControlList = new List<CarController>();
        /// <summary>
        /// Parallel to carUserControlList after sorting, so entry i is where car i is put back when
        /// hidden.
        /// </summary>
        private List<Vector3> originalCarPositionList = new List<Vector3>();
        private int enabledIndex = 0;
        private AudioSource sound_selectionChange = null;
        void Start()
        {
            List<Object> carsFound = Object.FindObjectsOfType(typeof(CarController)).ToList();
            for (int actualCarFound = 0; actualCarFound < carsFound.Count; actualCarFound++)
            {
                this.carUserControlList.Add(carsFound[actualCarFound] as CarController);

                if (GameConfiguration.LOW_QUALITY_MODE)
                {
                    BasicFunctions.DisableAllShadowsForThisTransform(this.carUserControlList[actualCarFound].transform);
                }
            }
            // Sorting by index makes list positions match CarManagerExtended's sorted list, since
            // both read SELECTED_CAR_INDEX as a position.
            this.carUserControlList = this.carUserControlList.OrderBy(x => x.index).ToList();
            this.originalCarPositionList = this.carUserControlList.Select(x => x.transform.position).ToList();

            this.sound_selectionChange = BasicFunctions.GetTransformInChildsByName(this.transform, "sound_selectionChange").GetComponent<AudioSource>();

            this.ThereIsAChange();
        }
        /// <summary>
        /// Wraps at both ends. With 3 cars, ToLeft from 0 gives -1, which becomes 2, and ToRight
        /// from 2 gives 3, which becomes 0. Hidden cars go back to their recorded start, so a car
        /// that moved while shown starts there again.
        /// </summary>
        private void ThereIsAChange()
        {
            if (this.enabledIndex < 0)
            {
                this.enabledIndex = this.carUserControlList.Count - 1;
            }
            if (this.enabledIndex > this.carUserControlList.Count - 1)
            {
                this.enabledIndex = 0;
            }

            for (int actualCar = 0; actualCar < this.carUserControlList.Count; actualCar++)
            {
                this.carUserControlList[actualCar].gameObject.SetActive(actualCar == this.enabledIndex);
                if (actualCar != this.enabledIndex)
                {
                    this.carUserControlList[actualCar].transform.position = this.originalCarPositionList[actualCar];
                }
            }

            GameConfigurationExtended.SELECTED_CAR_INDEX = this.enabledIndex;
        }
        public void ToLeft()
        {
            this.sound_selectionChange.Play();

            this.enabledIndex--;
            this.ThereIsAChange();
        }
        public void ToRight()
        {
            this.sound_selectionChange.Play();

            this.enabledIndex++;
            this.ThereIsAChange();
        }

        void Update()
        {
            // Runs every frame the button is held. UnlockActualCarController only charges while
            // the car is still marked locked, so holding the button buys once.
            if (CrossPlatformInputManager.ButtonExists("UnlockCar") && CrossPlatformInputManager.GetButton("UnlockCar")) { Debug.Log("UnlockCar");
                if (CarManagerExtended.CAR_MANAGER_EXTENDED)
                {
                    CarManagerExtended.CAR_MANAGER_EXTENDED.UnlockActualCarController();
                }
            }
        }
    }
}
