/*
 * A CarCamera with focusPercetange set to 0.65. After each base FixedUpdate it retargets
 * carController to the manager's current car, so the base logic uses the previous step's car.
 */
using UnityEngine;
using MISANOR.OneClickCarCreator;

namespace ZENVOVIK {
	public class RaceCamera : CarCamera {
	
		protected override void StartExtended(){
			this.focusPercetange = 0.65f;
		}
		
		protected override void FixedUpdate () {
			base.FixedUpdate();
			
			if(MISANOR.OneClickCarCreator.GameConfiguration.LOW_QUALITY_MODE && Application.isPlaying ){
			}
			
			if(CarManagerExtended.CAR_MANAGER_EXTENDED){
				this.carController = CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController();
			}
		}
		
		
		
	}
}
