/*
 * Makes a UI image pop in and fade. RestartScaleAnimation shrinks it to nothing, and each frame
 * grows it back to the scale it had at Awake over a quarter second. The fade methods set the alpha
 * of the Image's colour, kept within 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MISANOR.OneClickCarCreator {
    public class CartoonImage2D : MonoBehaviour
    {
        #region Private Vars
        private const float SCALE_ANIMATION_TIME = 0.25f;
        private Image image = null;
        private Vector3 originalScale = Vector3.one;
        private float scaleAnimation = 1f;
        private float fading = 1f;
        #endregion

        #region Methods
        private void Awake()
        {
            this.originalScale = this.transform.localScale;
        }
        public Image GetImageComponent()
        {
            if (!this.image)
            {
                // The Image is looked up the first time it is needed and kept for later calls.
                this.image = this.GetComponent<Image>();
            }
            return this.image;
        }
        public void RestartScaleAnimation()
        {
            this.scaleAnimation = 0f;
            this.transform.localScale = Vector3.zero;
        }
        public void SetFading(float f)
        {
            // The clamp means repeated DecreaseFading calls stop at 0 instead of going negative.
            this.fading = Mathf.Clamp01(f);
            Color color = this.GetImageComponent().color;
            color.a = this.fading;
            this.GetImageComponent().color = color;
        }
        public float GetFading()
        {
            return this.fading;
        }
        public void DecreaseFading(float d)
        {
            this.SetFading(this.fading - d);
        }
        private void Update()
        {
            // At 60 frames a second each frame adds about 1/15, so full size comes after about 15
            // frames, and Min holds it at 1.
            this.scaleAnimation = Mathf.Min(1f, this.scaleAnimation + Time.deltaTime / SCALE_ANIMATION_TIME);
            this.transform.localScale = this.scaleAnimation * this.originalScale;
        }
        #endregion
    }
}
