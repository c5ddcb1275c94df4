/*
 * Inherits Displace's keyword switching unchanged under another component type.
 */
using UnityEngine;

namespace ZENVOVIK {
	[ExecuteInEditMode, RequireComponent(typeof(WaterBase))]
	
	public class GerstnerDisplace : Displace
	{

	}


}
