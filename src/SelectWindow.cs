using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question with two buttons: the first calls back true, the second false, and either closes the
/// window.
/// </summary>
public class SelectWindow : MonoBehaviour {
    public delegate void Callback(bool retvalue);

    public static void CreateWindow(string[] buttons, string title, Callback callback) {
        GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/SelectWindow"));
        // Children: the title, then the two buttons, each with its label.
        obj.transform.GetChild(0).GetComponent<Text>().text = title;
        for (int i = 0; i < 2; i++) {
            bool retvalue = i == 0;
            Transform button = obj.transform.GetChild(i + 1);
            button.GetChild(0).GetComponent<Text>().text = buttons[i];
            button.GetComponent<Button>().onClick.AddListener(() => {
                Destroy(obj);
                callback(retvalue);
            });
        }
    }
}
