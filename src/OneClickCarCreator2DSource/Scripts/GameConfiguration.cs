namespace MISANOR.OneClickCarCreator {
    public class GameConfiguration
    {
        #region Public Vars
        public static bool LOW_QUALITY_MODE = false;
        public static int SELECTED_DIFFICULTY_INDEX = 0;
        public static int SELECTED_INPUT_INDEX = 0;
        #endregion
    }
}
