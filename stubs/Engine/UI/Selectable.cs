// Stand-in for Unity's UI Selectable, Button, Slider and Scrollbar (engine stub): plain state; the host presses buttons.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        // The target graphic, or (as the editor sets it up) the Image on the same object.
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        // A tap on the button: only an active, enabled, interactable button answers. Returns whether it did.
        public bool Press()
        {
            if (!interactable || !enabled || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable { }

    public class Scrollbar : Selectable { }
}
