// Stand-in for Unity's UI Shadow and GraphicRaycaster (engine stub): a text's shadow colour; whether a canvas takes taps.
namespace UnityEngine.UI
{
    public class Shadow : Behaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class GraphicRaycaster : Behaviour { }
}
