/*
 * Shared constant: the length of each unlock array that ConfigSaver saves, for cars and tracks
 * alike.
 */
namespace ZENVOVIK {
    public static class BasicDefines
    {
        #region Public Vars
        public const int MAX_SAVED_CARS = 16;
        #endregion
    }
}
