// Stand-in for Plugin.BreachDetector: whether the stand-in phone is rooted is its hardware value
// "rooted" (yes, no, or unknown when it can't tell).
using Hardware;

namespace Plugin.BreachDetector
{
    public interface IBreachDetector
    {
        bool? IsRooted();
    }

    public static class CrossBreachDetector
    {
        public static bool IsSupported => true;

        public static IBreachDetector Current { get; } = new BreachDetector();

        class BreachDetector : IBreachDetector
        {
            public bool? IsRooted() => Values.Is("rooted", "unknown") ? (bool?)null : Values.Is("rooted", "yes");
        }
    }
}
