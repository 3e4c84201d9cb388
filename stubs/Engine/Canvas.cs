// Stand-in for Unity's Canvas (engine stub): marks the root of a UI; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
