/*
 * Switches the global shader keywords WATER_VERTEX_DISPLACEMENT_ON and _OFF together, following
 * whether this component is enabled.
 */
using UnityEngine;

namespace ZENVOVIK {
	[ExecuteInEditMode, RequireComponent(typeof(WaterBase))]
	
	public class Displace : MonoBehaviour
	{
		/// <summary>
		/// Applies the keyword pair for the current enabled state directly, so the keywords also
		/// match for a component that starts disabled.
		/// </summary>
		public void Awake ()
		{
			if(this.enabled){
				this.OnEnable();
			}
			else{
				this.OnDisable();
			}
		}
		
		public void OnEnable (){
			Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
			Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		}
		
		public void OnDisable (){
			Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
			Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		}

	}


}
