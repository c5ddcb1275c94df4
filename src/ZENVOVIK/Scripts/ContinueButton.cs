using UnityEngine;

namespace ZENVOVIK {
    public class ContinueButton : MonoBehaviour
    {
        #region Methods
        public void OnClick()
        {
            SceneConnector.SCENE_CONNECTOR.GoToNextLevel();
        }
        #endregion
    }
}
