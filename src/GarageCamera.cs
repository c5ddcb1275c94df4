/*
 * Keeps the camera aimed at its parent every frame and, when animationSpline is set, moves it
 * around its starting local position along a six-point spline loop that starts and ends at zero
 * offset, with corners 0.25 units out in X and Y.
 */
using UnityEngine;

namespace ZENVOVIK {
	public class GarageCamera : MonoBehaviour {
	
		public bool animationSpline;
		private GenericSplineFunction splineCamera;
		
		private Vector3 originalPosition = Vector3.zero;
		
		private void Start () {
			this.originalPosition = this.transform.localPosition;
			
			if(this.animationSpline){
				this.splineCamera = new GenericSplineFunction();
				this.splineCamera.AddPoint(new Vector3(0f, 0f, 0f),false);
				this.splineCamera.AddPoint(0.25f*new Vector3(-1f, 1f, 0f),false);
				this.splineCamera.AddPoint(0.25f*new Vector3(-1f, -1f, 0f),false);
				this.splineCamera.AddPoint(0.25f*new Vector3(1f, 1f, 0f),false);
				this.splineCamera.AddPoint(0.25f*new Vector3(1f, -1f, 0f),false);
				this.splineCamera.AddPoint(new Vector3(0f, 0f, 0f),true);
			}
			
		
		}
		
		private void Update () {
			this.transform.LookAt(this.transform.parent.transform);
			
			if(this.animationSpline){
				// The offset is applied before the spline advances by 200 × frame time, so each
				// frame shows the point that the previous frame's step reached.
				this.transform.localPosition = this.originalPosition + this.splineCamera.GetActualPoint();
				this.splineCamera.Update(200f * Time.deltaTime);
			}
		}
	}
}
