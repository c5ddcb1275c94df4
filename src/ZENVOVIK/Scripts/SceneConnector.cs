/*
 * Persistent level loader. It keeps one index, actualLevel, loads it by build index four frames
 * after each request, and fades out a loading image on a timer. GoToNextLevel and
 * GoToPreviousLevel step through levels 1 to 4, and after level 4 comes level 5 plus the selected
 * scene index. It also sets the screen resolution, plays music only in levels 1 to 4, and reloads
 * the current level on ReloadScene.
 */
using UnityEngine;
using MISANOR.OneClickCarCreator;

namespace ZENVOVIK {
	public class SceneConnector : MonoBehaviour {
		public static SceneConnector SCENE_CONNECTOR = null;
		
		private int counterBeforeLoad;
		private int actualLevel;
		private CartoonImage2D LoadingBG;
		private float counterBeforeRemovingLoadingScreen = 2f;
		
		public ConfigSaver config;
		
		private void Start () {
			DontDestroyOnLoad(this.transform.gameObject);
			
			
			SCENE_CONNECTOR = this;
			
			float idealAspect = 16f/9f;
			
			// 1024 wide and 1024 / (16/9) = 576 high, full screen.
			Screen.SetResolution(1024,(int)(1024f/idealAspect),true);
			
			ConfigSaver.LoadIfNotExists();
			this.LoadingBG = BasicFunctions.GetTransformInChildsByName(this.transform,"LoadingBG").GetComponent<CartoonImage2D>();
			
			this.GoToLevel(1,2f);
		}
		
		/// <summary>
		/// A positive loadingTime shows the loading image fully and holds it that many seconds
		/// after the load; 0 shows no loading image. Pause is cleared for the new level.
		/// </summary>
		private void GoToLevel(int l,float loadingTime){
			this.counterBeforeRemovingLoadingScreen = loadingTime;
			if(this.counterBeforeRemovingLoadingScreen > 0){
				this.LoadingBG.SetFading(1);
			}
			else{
				this.LoadingBG.SetFading(0);
			}
			
			this.actualLevel = l;
			this.counterBeforeLoad = 4;
			
			GameConfigurationExtended.PAUSE_MODE = false;
		}
		
		public void GoToPreviousLevel(){
			// Levels 2 to 4 step back with no loading screen; any other level, including a race,
			// returns to level 1 with a 2-second loading screen.
			if(this.actualLevel == 4){
				this.GoToLevel(3,0);
			}
			else if(this.actualLevel == 3){
				this.GoToLevel(2,0);
			}
			else if(this.actualLevel == 2){
				this.GoToLevel(1,0);
			}
			else{
				this.GoToLevel(1,2f);
			}
		}
		
		public void GoToNextLevel(){
			if(this.actualLevel == 1){
				this.GoToLevel(2,0);
			}
			else if(this.actualLevel == 2){
				this.GoToLevel(3,0);
			}
			else if(this.actualLevel == 3){
				this.GoToLevel(4,0);
			}
			else if(this.actualLevel == 4){
				// For example, a SELECTED_SCENE_INDEX of 2 loads level 7.
				this.GoToLevel(5 + GameConfigurationExtended.SELECTED_SCENE_INDEX,0.5f);
			}
			else{
				// From a race level (above 4) nothing loads; only pause is cleared.
				GameConfigurationExtended.PAUSE_MODE = false;
			}
		}
		
		
		private void HandleBasics(){
			if(MISANOR.OneClickCarCreator.GameConfiguration.LOW_QUALITY_MODE && Application.isPlaying ){
				
				float screenWidthForLowQuality = 800;
				// Low-quality mode uses 800 × 450.
				if(Screen.width != (int)screenWidthForLowQuality){
					float idealAspect = 16f/9f;
					Screen.SetResolution((int)screenWidthForLowQuality,(int)(screenWidthForLowQuality/idealAspect),true);
				}
				
			}
			
			if(CrossPlatformInputManager.GetButtonDown("ReloadScene")){
				this.GoToLevel(this.actualLevel,2f);
			}
		}
		
		
		private void Update () {
			DontDestroyOnLoad(this.transform.gameObject);
			
			// Counts down one per frame and loads at zero. Until then the else branch is skipped,
			// so the loading timer does not start.
			if(this.counterBeforeLoad > 0){
				this.counterBeforeLoad -= 1;
				
				if(this.counterBeforeLoad <= 0){
					this.counterBeforeLoad = 0;
					Application.LoadLevel(this.actualLevel);
				}
			}
			else{
				this.HandleBasics();
				this.GetComponent<AudioSource>().loop = true;
				// Music plays only in levels 1 to 4.
				this.GetComponent<AudioSource>().enabled = this.actualLevel <= 4;
				this.counterBeforeRemovingLoadingScreen -= Time.deltaTime;
			}
			
			// After the timer runs out, fading drops by 2 × frame time, and the image deactivates
			// once fading reaches zero.
			this.LoadingBG.gameObject.SetActive(this.LoadingBG.GetFading() > 0f);
			if(this.counterBeforeRemovingLoadingScreen <= 0){
				this.counterBeforeRemovingLoadingScreen = 0;
				this.LoadingBG.DecreaseFading(2f*Time.deltaTime);
			}
			
			
		}
	}
}
