using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result window: the best time and this run's time. Its button closes it, and closing calls
/// CallbackOnDestroy.
/// </summary>
public class ResultWindow : MonoBehaviour {
    public static ResultWindow instance;

    public Action CallbackOnDestroy;

    public static void CreateWindow(string[] texts) {
        GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/ResultWindow"));
        instance = obj.GetComponent<ResultWindow>();
        // Children: best caption, best time, time caption, this run's time, close button.
        obj.transform.GetChild(1).GetComponent<Text>().text = texts[0];
        obj.transform.GetChild(3).GetComponent<Text>().text = texts[1];
        obj.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => {
            Destroy(obj);
        });
    }

    void OnDestroy() {
        if (CallbackOnDestroy != null) {
            CallbackOnDestroy();
        }
    }
}
