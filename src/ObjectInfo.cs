using UnityEngine;


public class ObjectInfo:MonoBehaviour {
    public int id;  // 개성
    public int score;   // 점수
    public GameObject player;
    
    public delegate void triggerCallback(int value, GameObject obj); // 충돌시 호출할 델리게이트함수 타입명
    public triggerCallback delegateMethod;

    

    void OnTriggerEnter(Collider other) { // 충돌시 자동 실행되는 이벤트 함수
        if (other.gameObject == player) { // 플레이어 캐릭터와 충돌시
            // Called with no null check, so a player touch with no delegateMethod registered
            // throws here.
            delegateMethod(id, this.gameObject); // 등록된 델리게이트 함수를 호출하여 id와 자신 객체 얻어감
        }
    }

    public void ThrowObj() {
        // Adds 20 units per second upward to whatever velocity the body already has; requires a
        // Rigidbody on this object.
        this.GetComponent<Rigidbody>().velocity += new Vector3(0, 20f,0);
    }
}
