// Stand-ins for the project's hidden colour and image holders, which are not in the
// repository. They hold no table: every colour is Color.Empty (the control keeps its default
// colour) and every image is null (no image), which shows that the real values are hidden.
using System.Drawing;

namespace Singletons
{
    public static class SelfHolder056
    {
        public static Color GetValue() { return Color.Empty; }
    }

    public static class InstanceHolder0534
    {
        public static Color GetValue() { return Color.Empty; }
    }

    public static class CedarBeacon
    {
        public static Color GetValue() { return Color.Empty; }
    }

    public static class StateHolder57
    {
        public static Image GetValue() { return null; }
    }

    public static class Holder023
    {
        public static Image GetValue() { return null; }
    }
}
