// Stand-in for Unity's Camera (engine stub): the view's pixel rectangle and aspect, nothing drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        Rect? rectSet;
        float? aspectSet;

        // The whole screen until set.
        public Rect pixelRect { get => rectSet ?? new Rect(0, 0, Screen.width, Screen.height); set => rectSet = value; }

        // Follows the pixel rectangle until set.
        public float aspect { get => aspectSet ?? pixelRect.width / pixelRect.height; set => aspectSet = value; }
    }
}
