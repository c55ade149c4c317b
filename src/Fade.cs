using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen cover. FadeOut makes it opaque, then clears it over the given seconds.
/// </summary>
public class Fade : MonoBehaviour {
    float fadeTime;
    float leftTime;

    public void FadeOut(float time) {
        fadeTime = time;
        leftTime = time;
        GetComponent<Image>().color = new Color(0, 0, 0, 1);
    }

    void Update() {
        if (leftTime <= 0) {
            return;
        }
        leftTime -= Time.deltaTime;
        GetComponent<Image>().color = new Color(0, 0, 0, Mathf.Max(leftTime, 0) / fadeTime);
    }
}
