// Stand-in for Unity's UI Button: the host presses it by invoking onClick.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : Component {
    public UnityEvent onClick = new UnityEvent();

    internal override Component Copy() {
        Button b = (Button)base.Copy();
        b.onClick = new UnityEvent();
        return b;
    }
}
