using UnityEngine;

/// <summary>
/// Moves the player by the device: tilting sideways or touching the left or right fifth of the screen
/// turns, tilting forward or touching elsewhere runs.
/// </summary>
public class unityPlayerMove : MonoBehaviour {
    public static unityPlayerMove instance;

    public float inputVertical;
    public float inputHorizontal;

    public float runSpeed = 6.0f;       // world units a second
    public float turnSpeed = 90.0f;     // degrees a second

    private bool isStop = true;

    private Vector3 menuPosition;
    private Quaternion menuRotation;

    void Start() {
        instance = this.GetComponent<unityPlayerMove>();
        menuPosition = transform.position;
        menuRotation = transform.rotation;
    }

    public void GetPlayerPos() {
        if (Input.GetMouseButton(0)) {
            float x = Input.mousePosition.x;
            inputHorizontal = x < Screen.width / 5.0f ? -1 : x > Screen.width * 4 / 5.0f ? 1 : 0;
            inputVertical = inputHorizontal == 0 ? 1 : 0;
        }
        else {
            inputHorizontal = Input.acceleration.x;
            inputVertical = Input.acceleration.y;
        }
    }

    /// <summary>
    /// Turns and runs for this frame, on the ground and inside the map: the rounded cell under the
    /// player must stay a map cell.
    /// </summary>
    public void Move(float maxX, float maxZ) {
        transform.Rotate(new Vector3(0, inputHorizontal * turnSpeed * Time.deltaTime, 0));

        Vector3 pos = transform.position;
        float run = Mathf.Clamp01(inputVertical) * Time.deltaTime;
        Vector3 nextPos = pos + transform.forward * runSpeed * run;
        nextPos = pos + transform.forward * GameMgr.instance.calcMoveSpeed(runSpeed, nextPos, pos) * run;

        isStop = run == 0 || !isInMap(nextPos.x, maxX) || !isInMap(nextPos.z, maxZ);
        if (!isStop) {
            pos = nextPos;
        }
        pos.y = GameMgr.instance.Target.SampleHeight(pos);
        transform.position = pos;

        GetComponent<Animator>().SetBool("isRunning", !isStop);
    }

    bool isInMap(float value, float max) {
        float cell = Mathf.Round(value / GameMgr.tzoom);
        return cell >= 0 && cell < max / GameMgr.tzoom;
    }

    public Quaternion GetPlayerQuaterion() {
        return transform.rotation;
    }

    public Vector3 GetPlayerPosVector() {
        return transform.position;
    }

    public Vector3 GetplayerForVector() {
        return transform.forward;
    }

    public bool isPlayerStop() {
        return isStop;
    }

    public void stopInput() {
        inputVertical = 0;
        inputHorizontal = 0;
    }

    public void StopRunningAnim() {
        GetComponent<Animator>().SetBool("isRunning", false);
    }

    public void FinishGame() {
        stopInput();
        StopRunningAnim();
    }

    /// <summary>
    /// Back to the pose the player had in the menu, before the race.
    /// </summary>
    public void returnMenue() {
        transform.position = menuPosition;
        transform.rotation = menuRotation;
    }
}
