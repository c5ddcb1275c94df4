/*
 * Keeps a difficulty choice from 0 to 5 that wraps at both ends and writes every change to
 * GameConfiguration.SELECTED_DIFFICULTY_INDEX. Start registers the instance in
 * DIFFICULTY_SELECTION_MANAGER and caches the child sound that ToLeft and ToRight play.
 */
using UnityEngine;

namespace ZENVOVIK {
    public class DifficultySelectionManager : MonoBehaviour
    {
        #region Singleton
        public static DifficultySelectionManager DIFFICULTY_SELECTION_MANAGER = null;
        #endregion

        #region Private vars
        private AudioSource sound_selectionChange = null;
        /// <summary>
        /// Seeded from the stored difficulty when the component is created, so the picker opens on
        /// the last stored choice.
        /// </summary>
        private int enabledIndex = MISANOR.OneClickCarCreator.GameConfiguration.SELECTED_DIFFICULTY_INDEX;
        #endregion

        #region Methods

        void Start()
        {
            DifficultySelectionManager.DIFFICULTY_SELECTION_MANAGER = this;

            this.sound_selectionChange = BasicFunctions.GetTransformInChildsByName(this.transform, "sound_selectionChange").GetComponent<AudioSource>();

            this.ThereIsAChange();
        }

        public int GetEnabledIndex() {
            return this.enabledIndex;
        }

        /// <summary>
        /// Six levels: stepping left from 0 gives 5, and stepping right from 5 gives 0.
        /// </summary>
        private void ThereIsAChange()
        {
            if (this.enabledIndex < 0)
            {
                this.enabledIndex = 5;
            }
            if (this.enabledIndex > 5)
            {
                this.enabledIndex = 0;
            }

            MISANOR.OneClickCarCreator.GameConfiguration.SELECTED_DIFFICULTY_INDEX = this.enabledIndex;
        }
        public void ToLeft()
        {
            this.sound_selectionChange.Play();

            this.enabledIndex--;
            this.ThereIsAChange();
        }
        public void ToRight()
        {
            this.sound_selectionChange.Play();

            this.enabledIndex++;
            this.ThereIsAChange();
        }

        void Update()
        {

        }
        #endregion
    }
}
