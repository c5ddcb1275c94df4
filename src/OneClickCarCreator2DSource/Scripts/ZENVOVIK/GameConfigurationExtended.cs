/*
 * Adds static selection and pause state to GameConfiguration, shared by the menu pickers and the
 * race manager.
 */
using MISANOR.OneClickCarCreator;
using UnityEngine;

namespace ZENVOVIK {
    public class GameConfigurationExtended : GameConfiguration
    {
        #region Public Vars
        public static int SELECTED_CAR_INDEX = 0;
        public static int SELECTED_SCENE_INDEX = 0;

        public static bool PAUSE_MODE = false;
        #endregion
    }
}
