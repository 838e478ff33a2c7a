// Stand-in for the on-screen stick's input manager of Unity's standard assets, written from its
// callers: each virtual axis keeps the value the stick last set, 0 before. The host sets it.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        // The host's part: the stick moved.
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Reset() => axes.Clear();
    }
}
