/*
 * Drives a free-floating item's physics. On each enable it picks a random diagonal push of ±8000
 * per axis and a random spin sign, and GameStart turns on collision and dynamic physics and
 * applies that push. While started, Update spins the item and clamps its velocity. Border
 * collisions kick it back inward, and a collision with a Monster-tagged object spawns a star at
 * the contact point. GameOver stops the item and calls Recycle at once, whereas LevelPass stops it
 * and deactivates it one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArticleMove:MonoBehaviour {
	
	//是否开始了
	public bool isGameStart = false;
	
	private Vector3 rotateDirect;
	private Vector2 force;
	private int forceFactor = 8000;
	private tk2dSprite monster;
	private ChangetoSmoke cs;

	void Awake()
	{
	}

	void OnEnable(){
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.LevelPass += LevelPass;
		// These are rerolled on every enable, so a reused object gets a fresh push direction and
		// spin sign.
		float rotateNum = RandomNum();
		float fx = RandomNum();
		float fy = RandomNum();
		// Mass follows the x scale, so an item scaled to 2 is twice as heavy and accelerates half
		// as much under the same force.
		rigidbody2D.mass = transform.localScale.x * 1;
		force = new Vector2(fx * forceFactor, fy * forceFactor);
		rotateDirect = new Vector3(0, 0, rotateNum);
	}

	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.LevelPass -= LevelPass;
	}

	void GameStart(){
		//动物刚出现的时候还不能触碰
		collider2D.enabled = true;
		rigidbody2D.isKinematic = false;
		isGameStart = true;
		gameObject.rigidbody2D.AddForce(force);
	}

	void GameOver(){
		isGameStart = false;
		collider2D.enabled = false;
		rigidbody2D.isKinematic = true;
		this.Recycle();
	}

	void LevelPass(){
		isGameStart = false;
		collider2D.enabled = false;
		rigidbody2D.isKinematic = true;
		// Unlike GameOver, the object stays visible for one second before WaitToHideSelf
		// deactivates it.
		StartCoroutine("WaitToHideSelf");
	}

	void Start(){
		cs = FindObjectOfType<ChangetoSmoke>();
	}

    void Update() {
		if (isGameStart) {
			// Spins at 50 degrees per second in the sign of rotateNum.
			transform.Rotate(rotateDirect * Time.deltaTime * 50);
			SpeedControl();
		}
	}

	float RandomNum(){
		float p = 0;
		// Random.Range with int arguments returns -1, 0 or 1. A 0 is rerolled, so the result is
		// always 1 or -1.
		while (p == 0) {
			p = Random.Range(-1, 2);	
		}
		return (p > 0) ? 1 : -1;
	}

	void OnCollisionEnter2D(Collision2D other) {
		// Start may have found no ChangetoSmoke, so the lookup is retried here.
		if (cs == null) {
			cs = FindObjectOfType<ChangetoSmoke>();
		}
		if (other.transform.tag == "UpBorder") {
			// Each border adds a push of twice the initial force magnitude, directed away from
			// that wall. With force (8000, -8000), hitting UpBorder adds (0, -16000) whatever the
			// current direction.
			gameObject.rigidbody2D.AddForce(new Vector2(0, -Mathf.Abs(force.y) * 2));
		}
		if (other.transform.tag == "BottomBorder") {
			gameObject.rigidbody2D.AddForce(new Vector2(0, Mathf.Abs(force.y) * 2));
		}
		if (other.transform.tag == "RightBorder") {
			gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x) * 2, 0));
		}
		if (other.transform.tag == "LeftBorder") {
			gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x) * 2, 0));
		}
		if (other.gameObject.tag == "Monster") {
			cs.CreatStar(other.contacts[0].point);
		}
	}

	/// <summary>
	/// Only an exact stop on both axes triggers a new random push. Each axis is then clamped to
	/// [-100, 100], so a velocity of (150, -30) becomes (100, -30).
	/// </summary>
	void SpeedControl(){
		//限制速度
		if (gameObject.rigidbody2D.velocity.x == 0) {
			if (gameObject.rigidbody2D.velocity.y == 0) {
				float fx = RandomNum();
				float fy = RandomNum();
				gameObject.rigidbody2D.AddForce(new Vector2(fx * forceFactor, fy * forceFactor));
			}
		}
		if (gameObject.rigidbody2D.velocity.y > 100) {
			gameObject.rigidbody2D.velocity = new Vector2(gameObject.rigidbody2D.velocity.x, 100);
		}
		if (gameObject.rigidbody2D.velocity.y < -100) {
			gameObject.rigidbody2D.velocity = new Vector2(gameObject.rigidbody2D.velocity.x, -100);
		}
		if (gameObject.rigidbody2D.velocity.x > 100) {
			gameObject.rigidbody2D.velocity = new Vector2(100, gameObject.rigidbody2D.velocity.y);
		}
		if (gameObject.rigidbody2D.velocity.x < -100) {
			gameObject.rigidbody2D.velocity = new Vector2(-100, gameObject.rigidbody2D.velocity.y);
		}
	}

	void CollideRebound(Vector2 temp, Collision2D other){
		Vector2 otherVelocity = other.gameObject.rigidbody2D.velocity;
		if (temp.x >= 0 && temp.y >= 0) {
			gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x) * 2, -Mathf.Abs(force.y) * 2));
		} else if (temp.x >= 0 && temp.y < 0) {
			gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x) * 2, Mathf.Abs(force.y) * 2));
		} else if (temp.x < 0 && temp.y >= 0) {
			gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x * 2), -Mathf.Abs(force.y * 2)));
		} else if (temp.x < 0 && temp.y < 0) {
			gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x * 2), Mathf.Abs(force.y * 2)));
		}

		if (otherVelocity.x >= 0 && otherVelocity.y >= 0) {
			other.gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x * 2), -Mathf.Abs(force.y * 2)));
		} else if (otherVelocity.x >= 0 && otherVelocity.y < 0) {
			other.gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x * 2), Mathf.Abs(force.y * 2)));
		} else if (otherVelocity.x < 0 && otherVelocity.y >= 0) {
			other.gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x * 2), -Mathf.Abs(force.y * 2)));
		} else if (otherVelocity.x < 0 && otherVelocity.y < 0) {
			other.gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x * 2), Mathf.Abs(force.y * 2)));
		}
	}

	private IEnumerator WaitToHideSelf(){
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
	}
}
