// Stand-in for Unity's Screen (engine stub): the phone's size in pixels, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
