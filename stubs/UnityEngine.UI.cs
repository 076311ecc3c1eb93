/*
 * Plain stand-in of Unity's UI components: a Text's text, an Image that is on or off, and a Button
 * whose click the host wires to a handler.
 */
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
