using UnityEngine;

/// <summary>
/// The state of one run: the course, the next checkpoint to reach, the clock, the player's cell and
/// how long the player has stood still.
/// </summary>
public class RealTimeData {
    public int courceid;
    public int terrainid;
    public int nextpostNo = 1;      // index 0 is the start
    public pTimer playtime = new pTimer();
    public int x;
    public int y;
    public float stoptime;

    public RealTimeData(int courceid, int terrainid) {
        this.courceid = courceid;
        this.terrainid = terrainid;
    }
}
