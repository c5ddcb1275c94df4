/*
 * Scene picker. It cycles an index over the inspector list of scene sprites with wraparound,
 * writes it to GameConfigurationExtended.SELECTED_SCENE_INDEX (SceneConnector adds it to 5 to
 * choose the race level), and returns the current sprite. It also unlocks tracks in the saved
 * config and reports share-button presses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZENVOVIK {
	public class SceneSelectionManager : MonoBehaviour {
		
		public static SceneSelectionManager SCENE_SELECTION_MANAGER = null;
		
		public List<Sprite> selectableSceneList = new List<Sprite>();
		private int enabledIndex = 0;
		private AudioSource sound_selectionChange;
		
		private void Start () {
			SCENE_SELECTION_MANAGER = this;
			ConfigSaver.LoadIfNotExists();
			this.sound_selectionChange = BasicFunctions.GetTransformInChildsByName(this.transform,"sound_selectionChange").GetComponent<AudioSource>();
			this.ThereIsAChange();
		}
		
		public bool GetFacebookButtonPressed(){
			Debug.Log("facebook button");
			// Calls ButtonExists first, so GetButtonDown is only queried for a registered
			// ShareOnFacebook button.
			return MISANOR.OneClickCarCreator.CrossPlatformInputManager.ButtonExists("ShareOnFacebook") && MISANOR.OneClickCarCreator.CrossPlatformInputManager.GetButtonDown("ShareOnFacebook");
		}
		
		public void UnlockStageByIndex(int index){
			ConfigSaver.LoadIfNotExists();
			// Marks the track as 1 and saves only when it was 0, so repeated calls skip the save;
			// index must lie within listOfUnlockedTracks.
			if(ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedTracks[index] == 0){
				ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedTracks[index] = 1;
				ConfigSaver.CONFIG_SAVER.SaveConfig();
			}
		}
		
		public Sprite GetActualSceneSprite(){
			return this.selectableSceneList[this.enabledIndex];
		}
		
		/// <summary>
		/// With three sprites, -1 wraps to 2 and 3 wraps to 0.
		/// </summary>
		private void ThereIsAChange(){
			
			if(this.enabledIndex < 0){
				this.enabledIndex = this.selectableSceneList.Count - 1;
			}
			
			if(this.enabledIndex > this.selectableSceneList.Count - 1){
				this.enabledIndex = 0;
			}
			
			GameConfigurationExtended.SELECTED_SCENE_INDEX = this.enabledIndex;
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
