/*
 * Stopwatch that adds Time.deltaTime to time while started; it advances only when another script
 * calls timeUpdate each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class pTimer : MonoBehaviour {

    public float time;
    private bool isCount = false;

    public void timeUpdate() {
        if (isCount == true) { 
            time += Time.deltaTime;
        }
    }
    public void countStart() {
        isCount = true;
    }
    public void countStop() {
        isCount = false;
    }
    public void countReset() {
        time = 0;
    }
}
