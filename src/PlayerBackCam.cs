using UnityEngine;

public class PlayerBackCam : MonoBehaviour {
    public GameObject player;
    public Camera TargetCam; // 카메라 반드시 넣어줘
    public float upmode;
    public static PlayerBackCam instance; // 싱글톤
    public bool isUnderTerrain = false;

    public float scale = 2.0f;
    

    public float cameraSpeed = 0.01f;

    // Start is called before the first frame update
    void Start() {
        instance = this.GetComponent<PlayerBackCam>(); // 이 스크립트 인스턴스 저장

        TargetCam.transform.position = player.transform.position ;// 그리고 초기위치는 플레이어 위치
    }

    public void setInitialCam() {
        TargetCam.transform.position = player.transform.position + new Vector3(0, 10.0f, 0); // 그리고 초기위치는 플레이어 위치
    }

    // Update is called once per frame
    void Update() {
        // Before the game starts the camera orbits in front of the player, and after it starts it
        // chases from behind.
        if (!GameMgr.instance.isStart)
            charashotCam();
        else
            charaChaseCam();
    }

    private void charaChaseCam() {

        Vector3 pos;

        Vector3 pPos = player.transform.position; // 플레이어 위치
        Vector3 forVec = unityPlayerMove.instance.GetplayerForVector() * (-1.0f); // 앞이랑 반대가 캠 방향
        pos = pPos + scale * forVec; // 합쳐지고

        // When upmode is 1.4 the camera sits 0.1 above the player's origin instead of 1.5, while
        // the look-at target rises to 2.0.
        pos.y = pos.y + 1.5f - upmode; // 세로 길이도 추가

        if (isUnderTerrain) { // 터레인 안에서는
            // Under terrain the lift is added a second time, so the full offset becomes 3.4 - 2 *
            // upmode.
            pos.y = pos.y + 1.9f - upmode;
        }

        // 지수함수무브
        TargetCam.transform.position = Vector3.Lerp(TargetCam.transform.position, pos, cameraSpeed * Time.deltaTime);

        TargetCam.transform.LookAt(player.transform.position + new Vector3(0, upmode / 2.0f + 1.3f, 0)); // 카메라는 플레이어 애님으로 봐ㅐ
    }


    private void charashotCam() {

        Vector3 pos;

        Vector3 pPos = player.transform.position; // 플레이어 위치
        // Unlike the chase mode, the forward vector is not negated, so the camera faces the player
        // from the front.
        Vector3 forVec = unityPlayerMove.instance.GetplayerForVector(); // 앞쪽이 캠 방향
        pos = pPos + scale * forVec; // 합쳐지고

        pos.y = pos.y + 1.5f - upmode; // 세로 길이도 추가

      

        // 지수함수무브
        TargetCam.transform.position = Vector3.Lerp(TargetCam.transform.position, pos, cameraSpeed * Time.deltaTime);

        TargetCam.transform.LookAt(player.transform.position + new Vector3(0, 1.3f, 0)); // 카메라는 플레이어 애님으로 봐ㅐ
    }

    public Vector3 Getcamerapos() {
        // Returns this component's transform, not TargetCam's, so it only matches the camera when
        // the script sits on the camera object.
        return this.transform.position;
    }

    public Vector3 GetCamBackwardVector() {
        return unityPlayerMove.instance.GetplayerForVector() * (-1.0f);
    }

    public void onclick() {
        upmode = 1.4f;
    }
}
