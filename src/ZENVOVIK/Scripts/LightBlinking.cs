/*
 * Blinks the attached Light: the counter rises by 2 per second and wraps at 1, so the light is on
 * for the first half-second of each cycle, or the second half when inverse is set.
 */
using UnityEngine;

namespace ZENVOVIK {
	public class LightBlinking : MonoBehaviour {
		
		private float blinkCounter = 0f;
		public bool inverse = false;
		
		private void Update () {
			this.blinkCounter += 2f * Time.deltaTime;
			if(this.blinkCounter >= 1){
				this.blinkCounter = 0;
			}
			
			if(this.inverse){
				this.GetComponent<Light>().enabled = this.blinkCounter > 0.5f;
			}
			else{
				this.GetComponent<Light>().enabled = this.blinkCounter <= 0.5f;
			}
		}
		
		
	}
}
