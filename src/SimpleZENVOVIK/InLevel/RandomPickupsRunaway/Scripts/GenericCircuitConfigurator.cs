/*
 * Holds an inspector-set lap count for a circuit, three by default.
 */
using UnityEngine;

namespace ZENVOVIK {
	public class GenericCircuitConfigurator : MonoBehaviour {
		
		public int lapNumber = 3;
		
	}
}
