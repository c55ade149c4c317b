// Stand-in for Unity's UI Slider.
namespace UnityEngine.UI;

public class Slider : Component {
    public float value;
}
