// Stand-ins for renderer parts of the game: Blur (a camera image effect) and WaterBase (water). The code only
// finds and toggles them.
using UnityEngine;

namespace ZENVOVIK {
    public class Blur : MonoBehaviour { }

    public class WaterBase : MonoBehaviour { }
}
