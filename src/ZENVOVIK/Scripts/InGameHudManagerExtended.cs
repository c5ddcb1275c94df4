/*
 * Drives the in-race HUD from the CarManagerExtended singleton and the global PAUSE_MODE flag. On
 * the first Update it finds its named child objects once. After that, every frame it sets time
 * scale, camera blur, button visibility and the pause or race-over panels from the pause flag, and
 * a race-over state forces pause on. After a one-second delay, a countdown steps an index from 3
 * down to -1 once per second and shows the matching start image and sound; from go onward the
 * score panel slides into view. While a car controller exists, it writes lap, position, distance,
 * damage, cash, wrong-way and speed to score boards.
 */
using UnityEngine;
using System.Collections.Generic;
using MISANOR.OneClickCarCreator;

namespace ZENVOVIK {
	public class InGameHudManagerExtended : InGameHudManager {
	   

		private GameObject InGameContainer;
		private GameObject ScoresContainer;
		private CartoonScoreBoard2D ActualLapsScore;
		private CartoonScoreBoard2D ActualCarSpeed;
		private CartoonScoreBoard2D ActualCarPositionScore;
		private CartoonScoreBoard2D ActualDistanceToNextTarget;
		private CartoonScoreBoard2D ActualDamageLevel;
		private CartoonScoreBoard2D ActualEarnedCash;
		
		private CartoonScoreBoard2D WrongWay;
		
		private CartoonScoreBoard2D RaceOverRacePosition;
		private CartoonScoreBoard2D RaceOverActualCash;
		private CartoonScoreBoard2D RaceOverTotalCash;
		
		private CartoonImage2D PauseBG;
		private CartoonImage2D RaceOverBG;
		
		private BackButton BackButton;
		private ContinueButton ContinueButton;
		
		/// <summary>
		/// Seconds before the countdown begins. startIndicatorIndex indexes StartIndicatorList and
		/// StartSoundList, which are filled in matching order, so index 0 is StartIndicator_0 with
		/// sound_go and index 3 is StartIndicator_3 with sound_3.
		/// </summary>
		private float timeBeforeStartAnything = 1f;
		private float startIndicatorIndex= 3;
		private List<CartoonImage2D> StartIndicatorList = new List<CartoonImage2D>();
		
		private float counterBetweenStartIndicators = 1f;
		private int lastSpeed = 0;
		/// <summary>
		/// Scales only the displayed speed; the change threshold is tested on the raw integer
		/// speed.
		/// </summary>
		public float visualSpeedMultiplier = 1f;
		
		private Transform InputButtons;
		private Transform SteeringButtons;
		private Transform ExtraButtons;
		
		/// <summary>
		/// Finishing position for the race-over panel; it holds 99 until the first frame reads the
		/// real position.
		/// </summary>
		private int lastPosition = 99;
		
		public override bool GetStartingIndicatorsOut(){
			return this.startIndicatorIndex < 0;
		}
		
		private List<AudioSource> StartSoundList = new List<AudioSource>();
		private AudioSource sound_raceOver;
		
		
		
		private bool haveToLoad = true;
		/// <summary>
		/// The haveToLoad guard makes the lookups run once. Update calls this first, so every field
		/// is set before it is used, and each name must match a child in this hierarchy.
		/// </summary>
		private void Load(){
			if(this.haveToLoad){
				this.haveToLoad = false;
				this.InGameContainer = BasicFunctions.GetTransformInChildsByName(this.transform,"InGameContainer").gameObject;
				this.ScoresContainer = BasicFunctions.GetTransformInChildsByName(this.transform,"ScoresContainer").gameObject;
				
				// The score panel starts at y = 600 and slides down to 0 once the countdown
				// reaches go.
				this.ScoresContainer.transform.localPosition = new Vector3(0,600,0);
				
				this.InGameContainer = BasicFunctions.GetTransformInChildsByName(this.transform,"InGameContainer").gameObject;
				this.ActualLapsScore = BasicFunctions.GetTransformInChildsByName(this.transform,"ActualLapsScore").GetComponent<CartoonScoreBoard2D>();
				this.ActualCarSpeed = BasicFunctions.GetTransformInChildsByName(this.transform,"ActualCarSpeed").GetComponent<CartoonScoreBoard2D>();
				this.ActualCarPositionScore = BasicFunctions.GetTransformInChildsByName(this.transform,"ActualCarPositionScore").GetComponent<CartoonScoreBoard2D>();
				this.ActualDistanceToNextTarget = BasicFunctions.GetTransformInChildsByName(this.transform,"ActualDistanceToNextTarget").GetComponent<CartoonScoreBoard2D>();
				this.ActualDamageLevel = BasicFunctions.GetTransformInChildsByName(this.transform,"ActualDamageLevel").GetComponent<CartoonScoreBoard2D>();
				this.ActualEarnedCash = BasicFunctions.GetTransformInChildsByName(this.transform,"ActualEarnedCash").GetComponent<CartoonScoreBoard2D>();
				
				this.WrongWay = BasicFunctions.GetTransformInChildsByName(this.transform,"WrongWay").GetComponent<CartoonScoreBoard2D>();
				this.WrongWay.gameObject.SetActive(false);
				
				this.StartIndicatorList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"StartIndicator_0 ").GetComponent<CartoonImage2D>());
				this.StartIndicatorList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"StartIndicator_1").GetComponent<CartoonImage2D>());
				this.StartIndicatorList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"StartIndicator_2").GetComponent<CartoonImage2D>());
				this.StartIndicatorList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"StartIndicator_3").GetComponent<CartoonImage2D>());
				
				this.BackButton = BasicFunctions.GetTransformInChildsByName(this.transform,"BackButton").GetComponent<BackButton>();
				this.ContinueButton = BasicFunctions.GetTransformInChildsByName(this.transform,"ContinueButton").GetComponent<ContinueButton>();
				
				this.StartSoundList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"sound_go").GetComponent<AudioSource>());
				this.StartSoundList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"sound_1").GetComponent<AudioSource>());
				this.StartSoundList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"sound_2").GetComponent<AudioSource>());
				this.StartSoundList.Add(BasicFunctions.GetTransformInChildsByName(this.transform,"sound_3").GetComponent<AudioSource>());
				
				this.sound_raceOver = BasicFunctions.GetTransformInChildsByName(this.transform,"sound_raceOver").GetComponent<AudioSource>();
				
				
				// Each indicator's animation is reset, its object hidden and its image enabled, so
				// the countdown only has to switch objects on and off.
				for(int i=0;i<this.StartIndicatorList.Count;i++){
					this.StartIndicatorList[i].RestartScaleAnimation();
					this.StartIndicatorList[i].gameObject.SetActive(false);
					this.StartIndicatorList[i].GetImageComponent().enabled = true;
				}
				
				this.PauseBG = BasicFunctions.GetTransformInChildsByName(this.transform,"PauseBG").GetComponent<CartoonImage2D>();
				
				this.RaceOverBG = BasicFunctions.GetTransformInChildsByName(this.transform,"RaceOverBG").GetComponent<CartoonImage2D>();
				this.RaceOverRacePosition = BasicFunctions.GetTransformInChildsByName(this.transform,"RaceOverRacePosition").GetComponent<CartoonScoreBoard2D>();
				this.RaceOverActualCash = BasicFunctions.GetTransformInChildsByName(this.transform,"RaceOverActualCash").GetComponent<CartoonScoreBoard2D>();
				this.RaceOverTotalCash = BasicFunctions.GetTransformInChildsByName(this.transform,"RaceOverTotalCash").GetComponent<CartoonScoreBoard2D>();
				
				this.InputButtons = BasicFunctions.GetTransformInChildsByName(this.transform,"InputButtons");
				this.SteeringButtons = BasicFunctions.GetTransformInChildsByName(this.transform,"SteeringButtons");
				this.ExtraButtons = BasicFunctions.GetTransformInChildsByName(this.transform,"ExtraButtons");
			}
		}
		
		private void Update () {
			this.Load();
			
			if(CarManagerExtended.CAR_MANAGER_EXTENDED){
				bool weAreOnRaceOver = CarManagerExtended.CAR_MANAGER_EXTENDED.GetWeAreOnRaceOver();
				
				// Escape toggles pause, while the Pause button can only set it.
				if(Input.GetKeyDown(KeyCode.Escape)){
					GameConfigurationExtended.PAUSE_MODE = !GameConfigurationExtended.PAUSE_MODE;
				}
				if(CrossPlatformInputManager.GetButtonDown("Pause")){
					GameConfigurationExtended.PAUSE_MODE = true;
				}
				
				// A normal pause sets timeScale to 0, which also zeroes Time.deltaTime and freezes
				// the countdown and panel slide. After race over, time keeps running behind the
				// results. Blur is switched only if the main camera has it.
				if(GameConfigurationExtended.PAUSE_MODE){
					if(weAreOnRaceOver){
						Time.timeScale = 1f;
					}
					else{
						Time.timeScale = 0f;
					}
                    if(Camera.main.GetComponent<Blur>()){
                        Camera.main.GetComponent<Blur>().enabled = true;
                    }
				}
				else{
					Time.timeScale = 1f;
                    if(Camera.main.GetComponent<Blur>()){
                        Camera.main.GetComponent<Blur>().enabled = false;
                    }
				}
				
				
				
				if(this.InputButtons){
					this.InputButtons.gameObject.SetActive(!GameConfigurationExtended.PAUSE_MODE);
				}
				
				if(this.SteeringButtons){
					// Steering buttons appear only for input mode 0, the index chosen in
					// InputSelectionManager.
					this.SteeringButtons.gameObject.SetActive(!GameConfigurationExtended.PAUSE_MODE && GameConfiguration.SELECTED_INPUT_INDEX == 0);
				}
				
				if(this.ExtraButtons){
					this.ExtraButtons.gameObject.SetActive(!GameConfigurationExtended.PAUSE_MODE);
				}
				

				// Set after this frame's time-scale and button choices, so the paused branch with
				// timeScale 1 takes effect from the next frame.
				if(weAreOnRaceOver){
					GameConfigurationExtended.PAUSE_MODE = true;
				}
				
				
				
				// The live HUD hides while paused. The pause background shows only for a normal
				// pause; the race-over background and three result boards show only after race
				// over.
				this.InGameContainer.SetActive(!GameConfigurationExtended.PAUSE_MODE);
				this.PauseBG.GetImageComponent().enabled = GameConfigurationExtended.PAUSE_MODE && !weAreOnRaceOver;
				this.RaceOverBG.GetImageComponent().enabled = GameConfigurationExtended.PAUSE_MODE && weAreOnRaceOver ;
				this.RaceOverRacePosition.gameObject.SetActive(GameConfigurationExtended.PAUSE_MODE && weAreOnRaceOver);
				this.RaceOverActualCash.gameObject.SetActive(GameConfigurationExtended.PAUSE_MODE && weAreOnRaceOver);
				this.RaceOverTotalCash.gameObject.SetActive(GameConfigurationExtended.PAUSE_MODE && weAreOnRaceOver);
				
				// Uses the position stored on the previous frame, which stops updating once the
				// race is over, so the board keeps the finishing position.
				this.RaceOverRacePosition.SetText(this.lastPosition+"st");
				this.RaceOverActualCash.SetText("Race Cash "+CarManagerExtended.CAR_MANAGER_EXTENDED.actualEarnedCash.ToString()+"$");
				this.RaceOverTotalCash.SetText("Total Cash "+ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash.ToString()+"$");
				
				if(!weAreOnRaceOver){
					this.lastPosition = CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarRacePosition();
				}
				
				
				this.BackButton.gameObject.SetActive(GameConfigurationExtended.PAUSE_MODE);
				this.ContinueButton.gameObject.SetActive(GameConfigurationExtended.PAUSE_MODE && !weAreOnRaceOver);
				this.sound_raceOver.gameObject.SetActive(weAreOnRaceOver);
				
				// Trace, starting at t = 0: the delay ends at about t = 1 s and index 3 shows.
				// Each second counterBetweenStartIndicators runs out and the index drops, giving 2
				// at 2 s, 1 at 3 s, 0 (go) at 4 s, and -1 at 5 s, when no indicator shows.
				if(this.timeBeforeStartAnything <= 0f){
					this.timeBeforeStartAnything = 0;
					if(this.counterBetweenStartIndicators <= 0){
						this.counterBetweenStartIndicators = 1f;
						this.startIndicatorIndex -= 1;
						if(this.startIndicatorIndex <= -1){
							this.startIndicatorIndex = -1;
						}
					}
					this.counterBetweenStartIndicators -= Time.deltaTime;
					
					
					for(int i=0;i<this.StartIndicatorList.Count;i++){
						this.StartIndicatorList[i].gameObject.SetActive(i == this.startIndicatorIndex);
						this.StartSoundList[i].gameObject.SetActive(i == this.startIndicatorIndex);
					}
					
					// The panel moves down at 600 units/s toward 0, which takes one second from
					// 600, and up at 1800 units/s back to 600 on race over. One frame's step can
					// pass the bound, and the next frame clamps it.
					if(this.startIndicatorIndex <= 0){
						
						Vector3 displacementVector3 = this.ScoresContainer.transform.localPosition;
						
						if(weAreOnRaceOver){
							if(displacementVector3.y < 600){
								displacementVector3.y += 1800f * Time.deltaTime;
							}
							else{
								displacementVector3.y = 600f;
							}
						}
						else{
							if(displacementVector3.y > 0f){
								displacementVector3.y -= 600 * Time.deltaTime;
							}
							else{
								displacementVector3.y = 0f;
							}
						}
						
						
						this.ScoresContainer.transform.localPosition = displacementVector3;
					}
					
				}
				
				if(CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController()){
					
					this.ActualLapsScore.SetText("Lap "+CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarLapsCounter().ToString()+"/"+CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualTotalLaps().ToString());
					this.ActualCarPositionScore.SetText(CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarRacePosition().ToString()+"/"+CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarCount().ToString());
					
					this.ActualDistanceToNextTarget.SetText(((int)(CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController().GetComponent<CarStats>().GetDistanceToNextTarget())).ToString()+" m");
					this.ActualDamageLevel.SetText(((int)CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController().GetDamageLevel()).ToString()+"%");
					
					this.ActualEarnedCash.SetText(CarManagerExtended.CAR_MANAGER_EXTENDED.actualEarnedCash.ToString() + "$");
					
					
					this.WrongWay.gameObject.SetActive(CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController().GetComponent<CarStats>().GetWrongWayMoreThanXSeconds(2f));
					
					// The text changes only when the integer speed moves at least 2 from the last
					// shown value. From 50, a reading of 51 is ignored, while 52 shows 52 ×
					// visualSpeedMultiplier MPH.
					int speedChange = Mathf.Abs((int)CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController().CurrentSpeed - lastSpeed);
					
					if(speedChange > 1.9f){
						this.lastSpeed = (int)CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController().CurrentSpeed;
						this.ActualCarSpeed.SetText( (this.visualSpeedMultiplier * this.lastSpeed).ToString() +" MPH");
					}
				}
				
				this.timeBeforeStartAnything -= Time.deltaTime;
			}
		}
		
		
	}
}
