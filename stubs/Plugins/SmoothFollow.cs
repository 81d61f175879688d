// Stand-in for the standard assets' camera follow script: the game only switches it on and off.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour { }
}
