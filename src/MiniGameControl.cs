/*
 * Runs the timed mini-game levels 9, 18, 27 and 36 with a 40-second countdown and click scoring.
 * Clicks whose raycast hits a "Monster" add a point and spawn a star. Hits on "Hero1" take a point
 * away and shake the camera. Levels 9 and 27 also recycle the clicked object's parent, and they
 * start a spawner that places pooled objects at a random corner every 0.3 s. Game events set the
 * flags that ShowTime uses to carry elapsed time across pauses. After 39.99 s the score goes to
 * the game controller and level pass is raised, and that event stops spawning and timing.
 */
using UnityEngine;
using System.Collections;

public class MiniGameControl : MonoBehaviour {
	public Transform[] miniGameObj;

	public int score;
	public Transform ft;
	public tk2dTextMesh time;
	public tk2dTextMesh scoreGet;

	private ChangetoSmoke cs;
	private DamageEffect dam;
	private int levelNum;
	private float t;
	private float temptime;
	private float gametime;
	private bool gamestart;
	private bool gamepause;
	private bool gameover;
	private bool resume;
	private bool iskeeptime;
	private bool isGameStart = false;
	private float ti;

	/// <summary>
	/// These are the four spawn corners at x ±290 and y ±380, pulled to z -0.5.
	/// </summary>
	private Vector3[] orin_Posit  = new Vector3[4]; 
	private void OnEnable () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GamePause += GamePause;
		GameEventManager.GameResume += GameResume;
		GameEventManager.LevelPass += LevePass;
	}
	private void OnDisable () {
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GamePause -= GamePause;
		GameEventManager.LevelPass -= LevePass;
		GameEventManager.GameResume -= GameResume;
	}

	private void GameStart () {
		isGameStart = true;
		gamestart = true;
		// After a finished round the timer restarts from zero. Otherwise resume mode is used,
		// which adds the time saved at pause to the new elapsed time.
		if (gameover) {
			gametime = 0;
		}else {
			resume = true;
		}
		switch(levelNum) {
		case 9:
			StartCoroutine("CreatFishAndMonster");
			break;
		case 18:
			break;
		case 27:
			StartCoroutine("CreatFishAndMonster");
			break;
		default:
			break;
		}
		t = Time.time;
		gamepause = false;
		gameover = false;
		keepTime ();
	}

	private void GameResume () {
		t = Time.time;
		isGameStart = true;
		gamestart = true;
		if (gameover) {
			gametime = 0;
		}else {
			resume = true;
		}
		gamepause = false;
		keepTime ();
	}

	private void GamePause () {
		isGameStart = false;
		// Saves the elapsed time so resuming continues from it. For example, pausing at 12.5 s
		// gives gametime = Time.time - t + 12.5 after the resume.
		temptime = gametime;
		gamepause = true;
	}

	private void LevePass () {
		// Unity's overloaded equality reports a destroyed component as null, so the handler does
		// nothing if it runs after destruction.
		if (this != null) {
			StopCoroutine("CreatFishAndMonster");
			isGameStart = false;
			gamestart = false;
			gameover = true;
			resume = false;
			t = Time.time;
			iskeeptime = false;
		}
	}

	private void Awake () {
		for (int i = 0; i < miniGameObj.Length; i++) {
			// Pools are built in Awake so they exist before GameStart runs the spawner.
			miniGameObj[i].CreatePool ();
		}
		orin_Posit[0] = new Vector3(-290f, 380f, 0) + new Vector3(0f, 0f, -0.5f);
		orin_Posit[1] = new Vector3(-290f, -380f, 0) + new Vector3(0f, 0f, -0.5f);
		orin_Posit[2] = new Vector3(290f, -380f, 0) + new Vector3(0f, 0f, -0.5f);
		orin_Posit[3] = new Vector3(290f, 380f, 0) + new Vector3(0f, 0f, -0.5f);
	}

	void Start () {
		cs = FindObjectOfType<ChangetoSmoke>();
		dam = FindObjectOfType<DamageEffect>();
		// Read once here; both the spawner switch and the per-frame touch switch use it.
		levelNum = GameController.instance.levelNum;
	}

	private void keepTime () {
		gamestart = true;
		iskeeptime = true;
	}

	void Update () {
		if (isGameStart && !gameover) {
			ShowTime ();
			switch(levelNum) {
			case 9:
				MiniGame1Touch();
					break;
			case 18:
				MiniGame2Touch();
					break;
			case 27:
				MiniGame1Touch();
					break;
			case 36:
				MiniGame2Touch();
					break;
			default:
					break;
			}

			ShowScore ();
		}
	}

	private void MiniGame2Touch () {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 mousePos = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(mousePos);
			// The ray uses screen coordinates, and the converted world position is used only to
			// place effects.
			mousePos = Camera.main.ScreenToWorldPoint (mousePos);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, 100, 1))
			{
				ft = hit.collider.gameObject.transform;
				if(ft.tag == "Hero1") {
					SceneShake();
					Vector3 pos = new Vector3(mousePos.x, mousePos.y, -1.5f);
					dam.MiniGameCreateDamage(pos, -1);
					score -= 1;
				}
				if(ft.tag == "Monster") {
					Vector3 pos = new Vector3(mousePos.x, mousePos.y, -1.5f);
					dam.MiniGameCreateDamage(pos, 1);
					cs.CreatStar(mousePos);
					score += 1;
				}
			}
		}
	}

	private void MiniGame1Touch () {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 mousePos = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(mousePos);
			mousePos = Camera.main.ScreenToWorldPoint (mousePos);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, 100, 1))
			{
				ft = hit.collider.gameObject.transform;
				if(ft.tag == "Hero1") {
					// Returns the hit object's parent, the spawned root, to its pool.
					ObjectPoolExtensions.Recycle(ft.parent);
					SceneShake();
					Vector3 pos = new Vector3(mousePos.x, mousePos.y, -1.5f);
					dam.MiniGameCreateDamage(pos, -1);
					score -= 1;
				}
				if(ft.tag == "Monster") {
					ObjectPoolExtensions.Recycle(ft.parent);
					Vector3 pos = new Vector3(mousePos.x, mousePos.y, -1.5f);
					dam.MiniGameCreateDamage(pos, 1);
					cs.CreatStar(pos);
					score += 1;
				}
			}
		}
	}

	private void ShowTime () {
		ti = Time.time;
		// On the first frame after a start or resume, the reference time is reset to now.
		if(gamestart) {
			t = Time.time;
			gamestart = false;
		}else {
			ti = t;
		}
		// This check uses the previous frame's gametime because the value is updated further down.
		if (gametime > 39.99 && !gameover) {
			GameController.instance.scores = score;
			GameEventManager.TriggerLevelPass();
		}

		if(!gamepause && !resume) {
			gametime = Time.time - ti;
		}
		if (!gamepause && resume) {
			gametime = Time.time - t + temptime;
		}
		if (iskeeptime) {
			// Shows the remaining time. For example, a gametime of 12.34 displays "27.7".
			time.text = (40 - gametime).ToString ("0.0");
		}else {
			time.text = (40.0).ToString ("0.0");
		}
	}
	private void ShowScore () {
		// Pads the score to three digits, so 7 becomes "007" and 42 becomes "042".
		if(score < 10) {
			scoreGet.text = "00" + score;
		}else if (score >= 10 & score < 100) {
			scoreGet.text = "0" + score;
		}else {
			scoreGet.text = string.Empty + score;
		}
	}

	private void SceneShake () {
		// Shakes the main camera by up to 30 units in x and y for 0.4 s.
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(30f, 30f, 0f), "time", 0.4f));
	}

	private IEnumerator CreatFishAndMonster() {
		Transform pa = FindObjectOfType<MiniGameControl> ().transform;
		while (true) {
			// The integer overload excludes the upper bound, so the result picks one of corners
			// 0–3.
			int temp = Random.Range(0, 4);
			// Every spawn uses the first prefab in miniGameObj.
			Transform son = miniGameObj[0].Spawn(orin_Posit[temp]);
			// Spawned objects are parented under the MiniGameControl found in the scene.
			son.parent = pa;
			yield return new WaitForSeconds(0.3f);
		}
	}
	private IEnumerator PlayInGameMusic() {
		while (true) {
			GameController.instance.PlayOverMusic();
			yield return new WaitForSeconds(33f);
		}
	}
}
