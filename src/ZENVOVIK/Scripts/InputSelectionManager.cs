/*
 * Cycles the input mode through indices 0 to 2 when ToLeft or ToRight is called, playing a click
 * sound and writing the choice straight to GameConfiguration.SELECTED_INPUT_INDEX. Start registers
 * the instance as INPUT_SELECTION_MANAGER and applies the stored index.
 */
using UnityEngine;

namespace ZENVOVIK {
	public class InputSelectionManager : MonoBehaviour {
		
		public static InputSelectionManager INPUT_SELECTION_MANAGER = null;
		
		private int enabledIndex = MISANOR.OneClickCarCreator.GameConfiguration.SELECTED_INPUT_INDEX;
		private AudioSource sound_selectionChange;
		
		private void Start () {
			INPUT_SELECTION_MANAGER = this;
			this.sound_selectionChange = BasicFunctions.GetTransformInChildsByName(this.transform,"sound_selectionChange").GetComponent<AudioSource>();
			this.ThereIsAChange();
		}
		
		public int GetEnabledIndex(){
			return this.enabledIndex;
		}
		
		/// <summary>
		/// Wraps by single steps: -1 becomes 2 and 3 becomes 0. Any value above 2, such as 5,
		/// resets to 0.
		/// </summary>
		private void ThereIsAChange(){
			
			if(this.enabledIndex < 0){
				this.enabledIndex = 2;
			}
			
			if(this.enabledIndex > 2){
				this.enabledIndex = 0;
			}
			
			MISANOR.OneClickCarCreator.GameConfiguration.SELECTED_INPUT_INDEX = this.enabledIndex;
		}	
		public void ToLeft(){
			this.sound_selectionChange.Play();
			this.enabledIndex -= 1;
			this.ThereIsAChange();
		}
		public void ToRight(){
			this.sound_selectionChange.Play();
			this.enabledIndex += 1;
			this.ThereIsAChange();
		}
		
		private void Update () {
		
		}
	}
}
