/*
 * Extends CarManager for races. Load collects every CarController sorted by index, builds parallel
 * lists of AI, stats and name labels, then reads prices and names from text assets.
 * GameConfigurationExtended.SELECTED_CAR_INDEX, a position in that sorted list, picks the player's
 * car, and the saved ConfigSaver parameters hold cash and per-car unlock flags. Lap, position and
 * race-over queries come from waypoint counts. Update sets driving, AI and labels each frame and,
 * after a new lap, re-enables every CashGiver.
 */
using System.Collections.Generic;
using System.Linq;
using MISANOR.OneClickCarCreator;
using UnityEngine;

namespace ZENVOVIK {
    public class CarManagerExtended : CarManager{
        
         #region Singleton
        /// <summary>
        /// Set in Load; GetWeAreOnRaceOver and other scripts reach the manager through it.
        /// </summary>
        public static CarManagerExtended CAR_MANAGER_EXTENDED = null;
        #endregion

        #region Public Vars
        /// <summary>
        /// Copied into each car's CarAIControl once in Load, so later changes are not pushed to the
        /// cars.
        /// </summary>
        public bool closedCircuitsAI = true;
        public bool nighScene = false;
        /// <summary>
        /// When true, Update stops driving and AI, hides name labels and mirrors each car's lock
        /// state with LockedObject.
        /// </summary>
        public bool showMode = false;
        public bool advancedAIEnabled = false;
        
        public Material LockedObjectMaterial;
        public Font objectNamerFont = null;
        public Material objectNamerFontMaterial = null;

        public TextAsset nameTextFile = null;
        public TextAsset priceTextFile = null;

        /// <summary>
        /// Cash collected by the player's car in this scene only; the saved total is raised
        /// alongside it.
        /// </summary>
        public int actualEarnedCash = 0;
        #endregion

        #region Private Vars
        private List<CarController> carControllerList = new List<CarController>();
        private List<CarAIControl> carAIControlList = new List<CarAIControl>();
        /// <summary>
        /// Starts in the same order as carControllerList, but GetActualCarRacePosition re-sorts it
        /// by progress, so its positions then stop matching car positions.
        /// </summary>
        private List<CarStats> carStatsList = new List<CarStats>();
        private List<ObjectNamer> objectNamerList = new List<ObjectNamer>();
        private List<string> nameListForCars = new List<string>();
        private List<int> priceListForCars = new List<int>();
        private List<CashGiver> cashGiversList = new List<CashGiver>();

        /// <summary>
        /// Raised by GetActualCarLapsCounter when a new lap begins and consumed in Update, so the
        /// reset runs outside the lap query.
        /// </summary>
        private bool weHaveToResetAllCashGivers = false;
        /// <summary>
        /// Last lap value seen, kept so a rise can be detected between calls.
        /// </summary>
        private int lastLapCounter = 0;

        private GenericCircuitConfigurator circuitConfigurator = null;
        #endregion

        #region Methods

        /// <summary>
        /// Order matters here. The controller list is sorted before the AI, stats and namer lists
        /// are built, so all four share one position per car. Prices and names are read before the
        /// labels that use them are created.
        /// </summary>
        protected override void Load() {

            CarManagerExtended.CAR_MANAGER_EXTENDED = this;

            ConfigSaver.LoadIfNotExists();

            List<Object> carsFound = Object.FindObjectsOfType(typeof(CarController)).ToList();
            for (int actualCarFound = 0; actualCarFound < carsFound.Count; actualCarFound++)
            {
                this.carControllerList.Add(carsFound[actualCarFound] as CarController);
                this.carControllerList[actualCarFound].GetCameraFocusPoint().localPosition = CarCamera.CAMERA_FOCUS_POINT_BASE;
                this.carControllerList[actualCarFound].SetSceneTimeType(!this.nighScene);
            }
            this.carControllerList = this.carControllerList.OrderBy(x => x.index).ToList();

            for (int actualCar = 0; actualCar < this.carControllerList.Count; actualCar++)
            {
                this.carAIControlList.Add(this.carControllerList[actualCar].gameObject.GetComponent<CarAIControl>());
                this.carAIControlList[actualCar].advancedAIEnabled = advancedAIEnabled;
                this.carAIControlList[actualCar].closedCircuitsAI = this.closedCircuitsAI;
            }
            for (int actualCar = 0; actualCar < this.carControllerList.Count; actualCar++)
            {
                this.carStatsList.Add(this.carControllerList[actualCar].gameObject.GetComponent<CarStats>());
            }

            List<Object> cashGiverFound = Object.FindObjectsOfType(typeof(CashGiver)).ToList();
            for (int actualCashGiver = 0; actualCashGiver < cashGiverFound.Count; actualCashGiver++)
            {
                this.cashGiversList.Add(cashGiverFound[actualCashGiver] as CashGiver);
            }

            this.GetCarPriceListFromDisk(); 
            this.GetCarNameListFromDisk();

            for (int actualCar = 0; actualCar < this.carControllerList.Count; actualCar++)
            {
                ObjectNamer objectNamer = this.carControllerList[actualCar].gameObject.AddComponent<ObjectNamer>();
                objectNamer.index = this.carControllerList[actualCar].index;
                // Names are taken by position from the processed name list, not matched to the
                // car's index.
                objectNamer.nameToShow = this.nameListForCars[actualCar];
                objectNamer.font = this.objectNamerFont;
                objectNamer.fontMaterial = this.objectNamerFontMaterial;
                this.objectNamerList.Add(objectNamer);
            }

            this.circuitConfigurator = FindObjectOfType(typeof(GenericCircuitConfigurator)) as GenericCircuitConfigurator;

            // In low-quality mode, only the selected car loses its shadows.
            if (GameConfiguration.LOW_QUALITY_MODE)
            {
                BasicFunctions.DisableAllShadowsForThisTransform(this.carControllerList[GameConfigurationExtended.SELECTED_CAR_INDEX].transform);
            }
        }
        private void GetCarPriceListFromDisk()
        {
            for (int actualLine = 0; actualLine < BasicDefines.MAX_SAVED_CARS; actualLine++)
            {
                this.priceListForCars.Add(999999);
            }

            if (this.priceTextFile)
            {
                string priceListString = this.priceTextFile.text;
                List<string> priceListStringSplit = priceListString.Split('\n').ToList();
                for (int actualLine = 0; actualLine < priceListStringSplit.Count; actualLine++)
                {
                    int price = 888888;
                    if (!int.TryParse(priceListStringSplit[actualLine], out price))
                    {
                        price = 888888;
                    }
                    this.priceListForCars[actualLine] = price;
                }
            }
        }
        /// <summary>
        /// Lines from the name asset come first. If fewer than 13 entries exist, blank lines
        /// included, the 13 built-in names are appended after them. Distinct then drops repeats,
        /// keeping first occurrences, before the list is passed to BasicFunctions.Shuffle.
        /// </summary>
        private void GetCarNameListFromDisk()
        {
            if (this.nameTextFile)
            {
                string nameListString = this.nameTextFile.text;
                List<string> nameListStringSplit = nameListString.Split('\n').ToList();
                for (int actualLine = 0; actualLine < nameListStringSplit.Count; actualLine++)
                {
                    this.nameListForCars.Add(nameListStringSplit[actualLine]);
                }
            }
            if (this.nameListForCars.Count < 13)
            {
                this.nameListForCars.Add("ROCKET");
                this.nameListForCars.Add("COMET");
                this.nameListForCars.Add("BOLT");
                this.nameListForCars.Add("NOVA");
                this.nameListForCars.Add("SUPERB");

                this.nameListForCars.Add("DR WHO");
                this.nameListForCars.Add("SUPERMAN");
                this.nameListForCars.Add("SPIDER PORK");
                this.nameListForCars.Add("SPOCK");
                this.nameListForCars.Add("DASH");

                this.nameListForCars.Add("MR CHICKEN");
                this.nameListForCars.Add("BANE");
                this.nameListForCars.Add("MAD MAX");
            }

             //Remove duplicates
            this.nameListForCars = this.nameListForCars.Distinct().ToList();
            BasicFunctions.Shuffle<string>(this.nameListForCars);
        }
        /// <summary>
        /// Reads the static instance rather than this, so it returns false whenever no manager has
        /// loaded.
        /// </summary>
        public bool GetWeAreOnRaceOver()
        {
            return CarManagerExtended.CAR_MANAGER_EXTENDED && CarManagerExtended.CAR_MANAGER_EXTENDED.GetRaceOver();
        }
        public void ResetAllCashGivers()
        {
            if (!this.GetWeAreOnRaceOver())
            {
                for (int actualCashGiver = 0; actualCashGiver < this.cashGiversList.Count; actualCashGiver++)
                {
                    this.cashGiversList[actualCashGiver].gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Laps are whole waypoint rounds: with 10 waypoints and 25 passed, integer division gives
        /// lap 2. Going from lap 1 to 2 raises the cash-giver reset flag, but reaching lap 0 never
        /// does. Every caller, including GetRaceOver, updates lastLapCounter. With no waypoints the
        /// result is 0, with no division.
        /// </summary>
        public int GetActualCarLapsCounter()
        {
            if (this.wayPointList.Count() > 0)
            {
                CarStats carStats = this.GetActualCarStats();
                int actualLap = carStats.numWayPointsPassed / this.wayPointList.Count();
                if (actualLap > this.lastLapCounter && actualLap > 0)
                {
                    this.weHaveToResetAllCashGivers = true;
                }
                this.lastLapCounter = actualLap;

                return actualLap;
            }
            else
            {
                return 0;
            }
        }
        public int GetActualTotalLaps()
        {
            if (this.circuitConfigurator)
            {
                return this.circuitConfigurator.lapNumber;
            }
            return 3;
        }
        public int GetActualCarCount()
        {
            return this.carStatsList.Count;
        }
        /// <summary>
        /// An out-of-range selection is reset to 0 in the shared static, so later readers see the
        /// corrected value.
        /// </summary>
        public CarStats GetActualCarStats()
        {
            if (GameConfigurationExtended.SELECTED_CAR_INDEX >= this.carControllerList.Count)
            {
                GameConfigurationExtended.SELECTED_CAR_INDEX = 0;
            }
            return this.carControllerList[GameConfigurationExtended.SELECTED_CAR_INDEX].gameObject.GetComponent<CarStats>();
        }
        public CarController GetActualCarController()
        {
            if (GameConfigurationExtended.SELECTED_CAR_INDEX >= this.carControllerList.Count)
            {
                GameConfigurationExtended.SELECTED_CAR_INDEX = 0;
            }
            return this.carControllerList[GameConfigurationExtended.SELECTED_CAR_INDEX];
        }
        public void UnlockActualCarController()
        {
            // Only a car still marked 0 is charged, so repeated calls charge once. The change is
            // saved at once.
            if (ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars[GameConfigurationExtended.SELECTED_CAR_INDEX] == 0)
            {
                ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash -= this.GetActualCarControllerPrice();
                ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars[GameConfigurationExtended.SELECTED_CAR_INDEX] = 1;
                ConfigSaver.CONFIG_SAVER.SaveConfig();
            }
        }
        public bool GetActualCarControllerIsUnLockable()
        {
            // True when the car is locked and the saved cash covers its price; for example, 500
            // cash against a price of 500 is enough.
            return this.GetActualCarControllerIsLocked() && !(ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash < this.GetActualCarControllerPrice());
        }
        public bool GetActualCarControllerIsLocked()
        {
            return ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars[GameConfigurationExtended.SELECTED_CAR_INDEX] == 0;
        }
        public int GetActualCarControllerPrice()
        {
            return this.priceListForCars[GameConfigurationExtended.SELECTED_CAR_INDEX];
        }
        public bool GetActualCarControlledLocked()
        {
            return this.GetActualCarControlledLockedByIndex(GameConfigurationExtended.SELECTED_CAR_INDEX);
        }
        public bool GetActualCarControlledLockedByIndex(int ind)
        {
            return ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars[ind] == 0;
        }
        public int GetActualCarRacePosition()
        {
            // Sorts ascending by waypoints passed, then by 99999 minus the distance to the next
            // target, so among equal counts the car nearest its target comes last. The last entry
            // leads: with 4 cars, index 3 gives position 1 and index 0 gives position 4.
            this.carStatsList = this.carStatsList.OrderBy(x => x.numWayPointsPassed).ThenBy(i => 99999 - i.GetDistanceToNextTarget()).ToList();
            int result = 0;
            for (int actualCar = 0; actualCar < this.carStatsList.Count; actualCar++)
            {
                if (this.carStatsList[actualCar].gameObject == this.carControllerList[GameConfigurationExtended.SELECTED_CAR_INDEX].gameObject)
                {
                    result = this.carStatsList.Count - actualCar;
                }
            }

            return result;

        }
        /// <summary>
        /// The race is over once the starting indicators are out and, if a circuit configurator
        /// exists, the player has reached its lap number. Without a configurator, the first
        /// condition alone decides.
        /// </summary>
        public bool GetRaceOver()
        {
            bool raceOver = true;
            if (!InGameHudManager.INGAME_HUD_MANAGER.GetStartingIndicatorsOut())
            {
                raceOver = false;
            }
            if (this.circuitConfigurator && this.GetActualCarLapsCounter() < this.circuitConfigurator.lapNumber)
            {
                raceOver = false;
            }
            return raceOver;
        }
        /// <summary>
        /// carIndex is compared with the CarController.index field, not a list position. Cash from
        /// other cars is ignored, and each accepted amount is saved immediately.
        /// </summary>
        public void IncreaseCash(int newCash, int carIndex)
        {
            if (this.GetActualCarController().index == carIndex)
            {
                this.actualEarnedCash += newCash;
                ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash += newCash;
                ConfigSaver.CONFIG_SAVER.SaveConfig();
            }
        }
        private void Update()
        {
            // Show mode freezes every car and syncs LockedObject with the saved flags. A car
            // priced 0 or less is marked unlocked in the config, but only in memory here.
            if (this.showMode)
            {
                for (int a = 0; a < this.carControllerList.Count; a++)
                {
                    this.carControllerList[a].driveAllowed = false;
                    this.carAIControlList[a].enabled = false;

                    if (this.priceListForCars[a] <= 0)
                    {
                        ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars[a] = 1;
                    }

                    if (this.GetActualCarControlledLockedByIndex(a))
                    {
                        if (!this.carControllerList[a].gameObject.GetComponent<LockedObject>())
                        {
                            this.carControllerList[a].gameObject.AddComponent<LockedObject>();
                        }
                    }
                    else
                    {
                        if (this.carControllerList[a].gameObject.GetComponent<LockedObject>())
                        {
                            // DestroyImmediate removes the component within this frame, so the
                            // next GetComponent check no longer finds it.
                            DestroyImmediate(this.carControllerList[a].gameObject.GetComponent<LockedObject>());
                        }
                    }
                }
            }
            for (int a = 0; a < this.carControllerList.Count; a++)
            {
                if (InGameHudManager.INGAME_HUD_MANAGER)
                {
                    // This loop runs after the show-mode block, so it sets the final values each
                    // frame. Cars may drive only outside show mode and after the starting
                    // indicators are out.
                    this.carControllerList[a].driveAllowed = (!this.showMode && InGameHudManager.INGAME_HUD_MANAGER.GetStartingIndicatorsOut());
                    // Rivals get AI once the start is done. After the race ends, AI is enabled for
                    // every car, including the player's.
                    this.carAIControlList[a].enabled = (!this.showMode && (this.GetRaceOver() || (a != GameConfigurationExtended.SELECTED_CAR_INDEX && InGameHudManager.INGAME_HUD_MANAGER.GetStartingIndicatorsOut())));
                }
                // Labels show on every car except the player's.
                this.objectNamerList[a].enabled =  (!this.showMode && !(a == GameConfigurationExtended.SELECTED_CAR_INDEX));
            }
            // The flag is cleared before the reset, so one new lap triggers exactly one reset.
            if (this.weHaveToResetAllCashGivers)
            {
                this.weHaveToResetAllCashGivers = false;
                this.ResetAllCashGivers();
            }
        }
        #endregion
    }



        
}
