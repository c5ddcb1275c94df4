/*
 * Drives the scene-selection screen from shared state. Each frame it mirrors the sprite offered by
 * the SceneSelectionManager singleton. It also shows either the continue button or the locked
 * marker, based on the saved unlock flag at SELECTED_SCENE_INDEX. Start loads the saved config
 * first because Update reads it from the first frame.
 */
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.UI;

namespace ZENVOVIK
{
    public class SceneSelectionHud : MonoBehaviour
    {
        private CartoonImage2D ActualSelectedScene = null;
        private GameObject ContinueButton = null;
        private GameObject LockedTrack = null;
        private GameObject FacebookButton = null;

        void Start()
        {
            ConfigSaver.LoadIfNotExists();

            this.ActualSelectedScene = BasicFunctions.GetTransformInChildsByName(this.transform, "ActualSelectedScene").GetComponent<CartoonImage2D>();
            this.ContinueButton = BasicFunctions.GetTransformInChildsByName(this.transform, "ContinueButton").gameObject;
            // All three objects start hidden, and Update sets their real state each frame.
            this.ContinueButton.SetActive(false);

            this.LockedTrack = BasicFunctions.GetTransformInChildsByName(this.transform, "LockedTrack").gameObject;
            this.LockedTrack.SetActive(false);

            this.FacebookButton = BasicFunctions.GetTransformInChildsByName(this.transform, "FacebookButton").gameObject;
            this.FacebookButton.SetActive(false);

        }
        void Update()
        {
            // Comparing sprites means the scale animation restarts once per selection change
            // rather than every frame.
            if (SceneSelectionManager.SCENE_SELECTION_MANAGER && this.ActualSelectedScene.GetImageComponent().sprite != SceneSelectionManager.SCENE_SELECTION_MANAGER.GetActualSceneSprite())
            {
                this.ActualSelectedScene.RestartScaleAnimation();
                this.ActualSelectedScene.GetImageComponent().sprite = SceneSelectionManager.SCENE_SELECTION_MANAGER.GetActualSceneSprite();
            }

            // A flag of 1 means unlocked, and any other value counts as locked.
            bool trackUnlocked = ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedTracks[GameConfigurationExtended.SELECTED_SCENE_INDEX] == 1;
            
            this.ContinueButton.SetActive(trackUnlocked);
            this.LockedTrack.SetActive(!trackUnlocked);
            
            if (!trackUnlocked)
            {
                // Locked tracks are tinted to 25% grey with full alpha.
                this.ActualSelectedScene.GetImageComponent().color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
            }
            else
            {
                this.ActualSelectedScene.GetImageComponent().color = Color.white;
            }

            // The Facebook button appears only beside a locked track.
            FacebookButton.SetActive(!trackUnlocked);
        }
    }
}
