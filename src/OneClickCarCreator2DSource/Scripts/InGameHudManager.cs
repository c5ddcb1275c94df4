/*
 * Registers the instance that woke last as INGAME_HUD_MANAGER. The base GetStartingIndicatorsOut
 * always answers true, and subclasses may override it.
 */
using UnityEngine;

namespace MISANOR.OneClickCarCreator {
    public class InGameHudManager : MonoBehaviour
    {
        #region Singleton
        public static InGameHudManager INGAME_HUD_MANAGER = null;
        #endregion

        #region Methods
        private void Awake()
        {
            InGameHudManager.INGAME_HUD_MANAGER = this;
        }
        public virtual bool GetStartingIndicatorsOut()
        {
            return true;
        }
        #endregion
    }
}
