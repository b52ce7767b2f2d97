/*
 * Reacts to a touch on a game item according to its type. Normal and Trap items enable the
 * collider on Circle, shrink away in ten steps and are then passed to Recycle. A Bomb shakes the
 * camera, flashes the screen, fires the game-over and bomb events and plays the bomb sound. The
 * item also recycles itself when the GameOver or LevelPass events fire; it subscribes in OnEnable
 * and unsubscribes in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class Article:MonoBehaviour {
	
	public Texture2D tt2d;
	public ArticleType at;
	public Transform Circle;
	public bool isMoving = false;
	private Vector3 deltSize;
	private Transform ft;

	void OnEnable(){
		GameEventManager.GameOver += GameOver;
		GameEventManager.LevelPass += LevelPass;
	}

	void OnDisable(){
		GameEventManager.GameOver -= GameOver;
		GameEventManager.LevelPass -= LevelPass;
	}

	void GameOver(){
		this.Recycle();
	}

	void LevelPass(){
		this.Recycle();
	}

	void Start(){
		deltSize = new Vector3(0.1f, 0.1f, 1);
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Normal and Trap take the same path. A moving item shrinks and recycles its parent transform
	/// instead of itself.
	/// </summary>
	public void ArticleBeTouched(){
		
		if(at == ArticleType.Normal){
			Circle.collider2D.enabled = true;
			if(!isMoving){
				StartCoroutine("BeHitted");
			}else{
				StartCoroutine("MovingArticleBeHitted");
			}
		}
		if(at == ArticleType.Trap){
			Circle.collider2D.enabled = true;
			if(!isMoving){
				StartCoroutine("BeHitted");
			}else{
				StartCoroutine("MovingArticleBeHitted");
			}
		}
		if(at == ArticleType.Bomb){
			SceneShake();
			WhiteScren();
			GameEventManager.TriggerGameOver();
			GameEventManager.TriggerBomb();
			GameController.instance.isDieBacuseBomb = true;
			GameController.instance.PlayBombMusic();
		}
	}
	
	private void SceneShake(){
		iTween.ShakePosition(Camera.main.gameObject, 
							iTween.Hash("amount", new Vector3(30, 30, 0), 
										"time", 0.4f));		
	}
	
	private void WhiteScren(){
		iTween.CameraFadeAdd(tt2d);
		// The first fade reaches half opacity over 1 s. The second, delayed by 1 s, returns to 0
		// over 0.5 s, so the flash lasts about 1.5 s.
		iTween.CameraFadeTo(iTween.Hash("amount", 0.5f, 
										"time", 1f));
		iTween.CameraFadeTo(iTween.Hash("amount", 0,
										"time", 0.5f,
										"delay", 1));
	}
	
	private IEnumerator OverGame(){
		yield return new WaitForSeconds(1.5f);
	}
	
	private IEnumerator BeHitted(){
		int temp = 10;
		while(temp > 0){
			yield return new WaitForSeconds(0.04f);
			// Each of the 10 steps takes 0.1 off the x and y scale, so a scale of 1 reaches 0
			// after about 0.4 s.
			transform.localScale -= deltSize;
			temp--;
		}
		transform.Recycle();
	}
	
	private IEnumerator MovingArticleBeHitted(){
		int temp = 10;
		while(temp > 0){
			yield return new WaitForSeconds(0.03f);
			transform.parent.localScale -= deltSize;
			temp--;
		}
		transform.parent.Recycle();
	}
}
