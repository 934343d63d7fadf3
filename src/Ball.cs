using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour {
	
	public GameObject DieFx;	//Die 이펙트
	public GameObject GoalFx;	//Goal 이펙트
	public GameObject sn_star;	//별먹을때 이펙트
	public GameObject GameManagerObj;	//게임매니저 오브젝트
	public float jumpPower;		//점프력
	public float MoveSpeed;		//움직임속도
	float move_x;				//스피드를 뺀 순수한 방향높이 저장
	float MoveVector;			//가속도 센서값 저장
	GameObject GoalObj;			//Goal 오브젝트
	Vector3 newPos;
	GameObject NextPotal;		//다음 포탈

	// Use this for initialization
	void Start () {
		GameManagerObj = GameObject.Find("GameManager");  
		GoalObj = GameObject.Find("Goal");
		jumpPower = 5f;
	}

	void Update() {
		//마우스 터치를 하여 뛰기
		if (GameManager.manager.end == false) {
			if(Input.GetMouseButtonDown(0)  && GameManager.touch_){
				// Clear the velocity first so every jump reaches the same upward speed, even while
				// falling.
				rigidbody.velocity = new Vector3(0f, 0f, 0f);
				rigidbody.AddForce(0f, jumpPower, 0f, ForceMode.VelocityChange);
			}
		}

		//게임이 시작되지 않은 상태에서 공이 중력을 받도록
		if (Input.GetMouseButtonDown(0) && GameManager.manager.ready && GameManager.touch_) {	
			// The first tap also jumps through the block above. Clearing ready here turns on
			// steering.
			GameManager.manager.ready = false;
			gameObject.rigidbody.useGravity = true;
		}
		
		//공을 좌우로 이동
		if (GameManager.manager.ready == false) {
			if(GameManager.manager.keyboard){
				//방향키로 좌우 조종
				move_x = Input.GetAxisRaw("Horizontal") * MoveSpeed * Time.deltaTime;
				newPos = rigidbody.position + new Vector3(move_x, 0f, 0f);
				rigidbody.MovePosition(newPos);
			}else{
				//기울기 센서로 조종
				MoveVector = Input.acceleration.x * 4f;
				move_x = MoveVector * MoveSpeed * Time.deltaTime;
				newPos = rigidbody.position + new Vector3(move_x, 0f, 0f);
				rigidbody.MovePosition(newPos);
			}
		}
	}


	//닿으면
	void OnTriggerEnter(Collider hit){
		//Wall(벽)에 닿으면 사망
		if (hit.gameObject.tag == "Wall"){
			Instantiate (DieFx, transform.position, Quaternion.identity); //위치에, 회전에, 둘다 초기화
			GameManagerObj.SendMessage("die");
			gameObject.SetActive(false);
		}
		//Goal에 닿으면 클리어
		else if (hit.gameObject.tag == "Goal" && GameManager.manager.door) {
			Instantiate (GoalFx, GoalObj.transform.position, Quaternion.identity);
			GameManagerObj.SendMessage("clear");
			gameObject.SetActive(false);
		}
		//별에 닿으면 소멸
		else if (hit.gameObject.tag == "Star"){
			GameObject fx = Instantiate(sn_star) as GameObject;		//star먹을 때 효과
			Destroy(fx, 1f);
			GameManager.manager.StarNum--;
			hit.gameObject.SetActive(false);

			//필요한 스타를 다 먹으면 문열림
			if(GameManager.manager.StarNum == 0){
				GoalObj.transform.FindChild("Lock").gameObject.SetActive(false);
				GameManager.manager.door = true;
			}
		}
		//포탈에 닿으면 짝이 되는 포탈로 순간이동
			//순간 이동시 도착 포탈의 콜리전을 잠시 끄고 다시 킴
		else if (hit.gameObject.tag == "Potal"){
			GameObject group = hit.gameObject.transform.parent.gameObject;
			//1번이면 2번으로
			if(hit.gameObject.name =="1"){
				NextPotal = group.transform.FindChild("2").gameObject;
				transform.position = NextPotal.transform.position;
				// Turn off the arrival portal's collider so the ball does not trigger it on
				// landing and teleport straight back. PotalReset turns it on again after 0.2
				// seconds.
				NextPotal.collider.enabled = false;
				StartCoroutine("PotalReset");
			}
			//2번이면 1번으로
			else if(hit.gameObject.name =="2"){
				NextPotal = group.transform.FindChild("1").gameObject;
				transform.position = NextPotal.transform.position;
				NextPotal.collider.enabled = false;
				StartCoroutine("PotalReset");
			}
		}
	}
	
	IEnumerator PotalReset(){
		yield return new WaitForSeconds(0.2f);
		NextPotal.collider.enabled = true;
	}
}
