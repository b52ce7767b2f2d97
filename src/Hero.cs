/*
 * Marks level 1 as passed when this object's trigger touches a collider tagged "Circle" while the
 * game controller reports level 1. It does this by raising the level-pass event. Its event
 * handlers are subscribed on enable and removed on disable.
 */
using UnityEngine;

public class Hero : MonoBehaviour {

	public bool passLevel;
	public bool isChoosed;

	private void OnEnable () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.LevelPass += LevelPass;
	}
	private void OnDisable () {
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.LevelPass -= LevelPass;
	}
	private void GameStart () {
	}
	private void GameOver() {
		// Turning the collider off stops any further trigger callbacks, so the pass cannot fire
		// again after the round has ended.
		collider2D.enabled = false;
	}

	private void LevelPass() {
		collider2D.enabled = false;
	}
	
	// Use this for initialization
	void Start () {
		passLevel = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Circle" && GameController.instance.levelNum == 1) {
			Level1PlayWinWay();
		}
	}
	private void Level1PlayWinWay() {
		passLevel = true;
		GameEventManager.TriggerLevelPass();
	}
}
