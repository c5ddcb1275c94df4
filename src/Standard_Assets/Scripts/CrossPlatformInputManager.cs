/*
 * A static input store shared by every caller: each button keeps the frame it was pressed in, and
 * each axis keeps the last value set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MISANOR.OneClickCarCreator
{
	// Virtual buttons and axes, set by the on-screen controls.
	public static class CrossPlatformInputManager
	{
		private static Dictionary<string, int> buttonDownFrames = new Dictionary<string, int>();
		private static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetButtonDown(string name)
		{
			buttonDownFrames[name] = Time.frameCount;
		}

		public static void SetButtonUp(string name)
		{
			// Releasing keeps the key with a negative frame, so ButtonExists stays true while
			// GetButton turns false.
			buttonDownFrames[name] = int.MinValue;
		}

		public static bool ButtonExists(string name)
		{
			return buttonDownFrames.ContainsKey(name);
		}

		public static bool GetButton(string name)
		{
			return ButtonExists(name) && buttonDownFrames[name] >= 0;
		}

		// True in the one frame after the press.
		public static bool GetButtonDown(string name)
		{
			// A press in frame 10 reads true only while frameCount is 11.
			return ButtonExists(name) && buttonDownFrames[name] == Time.frameCount - 1;
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static float GetAxis(string name)
		{
			float value;
			// An axis that was never set reads as 0.
			axes.TryGetValue(name, out value);
			return value;
		}
	}
}
