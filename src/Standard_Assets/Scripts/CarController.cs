using UnityEngine;
using UnityEngine.UI;

namespace MISANOR.OneClickCarCreator
{
	public enum SpeedType
	{
		MPH,
		KPH
	};

	// Custom enum to allow for the 3 available
	// drive type options
	public enum CarDriveType
	{
		FrontWheelDrive,
		RearWheelDrive,
		FourWheelDrive
	}
}
