/*
 * Click handler that sends the shared SceneConnector back to the previous level.
 */
using UnityEngine;

namespace ZENVOVIK {
    public class BackButton : MonoBehaviour
    {
        #region Methods
        public void OnClick()
        {
            SceneConnector.SCENE_CONNECTOR.GoToPreviousLevel();
        }
        #endregion
    }
}
