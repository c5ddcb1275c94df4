/*
 * Writes a string into the UI Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MISANOR.OneClickCarCreator {
    public class CartoonScoreBoard2D : MonoBehaviour
    {
        #region Methods
        public void SetText(string s)
        {
            this.GetComponent<Text>().text = s;
        }
        #endregion
    }
}
