/*
 * Lets the player grow the hero by holding the left mouse button while play is running. While the
 * button is held, the hero shows a lit sprite and grows every fifth frame up to scale 5. Game
 * events switch a running flag on and off.
 */
using UnityEngine;

public class Level1Control : MonoBehaviour {
	public Transform hero;
	tk2dSprite herosprite;
	/// <summary>
	/// Starts true, so holding works before any GameStart event.
	/// </summary>
	bool isGameGoingOn = true;

	void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.LevelPass += LevelPass;
		GameEventManager.GamePause += GamePause;
		GameEventManager.GameResume += GameResume;
	}
	
	void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.LevelPass -= LevelPass;
		GameEventManager.GamePause -= GamePause;
		GameEventManager.GameResume -= GameResume;
	}
	
	void GameStart()
	{
		isGameGoingOn = true;
	}
	
	void GameOver()
	{
		isGameGoingOn = false;
	}

	void LevelPass()
	{
		isGameGoingOn = false;
	}

	void GamePause()
	{
		isGameGoingOn = false;
	}

	void GameResume()
	{
		isGameGoingOn = true;
	}

	// Use this for initialization
	void Start () {
		// Update reads herosprite every frame, so hero must carry a tk2dSprite.
		herosprite = hero.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isGameGoingOn && Input.GetMouseButton(0)) {
			herosprite.SetSprite("Hero1Light");
			// Runs on frames 5, 10, 15 and so on, adding 0.1 each time.
			if(Time.frameCount%5==0)
			{
				// A scale of 4.95 still passes and becomes 5.05, after which growth stops.
				if(hero.gameObject.transform.localScale.x<5)
				{
					GameController.instance.PlayBeBigMusic();
					hero.gameObject.transform.localScale+=new Vector3(0.1f, 0.1f, 0);
				}
			}
		}
		else if(herosprite.spriteId == 2)
		{
			// Runs only when the sprite id is 2.
			GameController.instance.StopPlay();
			herosprite.SetSprite("Hero1");
		}
	}
}
