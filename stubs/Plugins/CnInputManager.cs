// Stand-in for the on-screen joystick package (CnControls): an axis keeps the value the joystick
// last set for it, 0 before.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        /// <summary>The device side: the joystick moves the axis.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }
}
