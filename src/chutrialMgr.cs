using UnityEngine;

/// <summary>
/// Where the tutorial is: the message shown, the step whose delay has ended, whether a delay is
/// pending, and the message window.
/// </summary>
public class chutrialMgr {
    public int chutrialStep;
    public int befchutrialStep;
    public bool isPlay;
    public GameObject messagewin;
}
