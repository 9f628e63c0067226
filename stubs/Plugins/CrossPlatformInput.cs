// Stand-in for Unity Standard Assets' CrossPlatformInputManager: named virtual axes kept in a dictionary.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        // An axis nobody has set rests at 0.
        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
