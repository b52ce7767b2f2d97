/*
 * Handles level-two input. While the mouse button is held, the fish tagged "Hero1" nearest the
 * cursor is selected and shown with a highlighted sprite, and every third frame it grows at a pace
 * set by its fish type, gaining hp and sometimes being cured of poison. Releasing the button
 * restores its normal sprite and clears the selection. A click whose raycast hits an Article
 * triggers that article and blocks growth until a later click hits nothing. Game events switch the
 * running flag, rebuild the hero list and loop the end music, and an empty hero list raises game
 * over.
 */
using UnityEngine;
using System.Collections;

public class Level2Control : MonoBehaviour {
	
	private bool isGameStart = false;
	private bool isGameOverTriggered = false;
	private bool heroIsChosed = false;
	private bool heroIsPoison = false;
	private tk2dSprite herosprite;
	private Transform hero;
	private Transform[] heros;
	private Transform ft;
	/// <summary>
	/// Countdown to the next growth step. Each sampled frame subtracts 2 for Hero, 5 for SuperFish
	/// or 1 for BabyFish, and at zero or below it resets to 6. For example, a Hero goes 6→4→2→0 and
	/// grows every 9 frames, a SuperFish goes 6→1→-4 and grows every 6 frames, and a BabyFish grows
	/// every 18 frames.
	/// </summary>
	private int hpAddSpeed = 6;
	/// <summary>
	/// Counts growth steps of a poisoned fish; every tenth step cures it.
	/// </summary>
	private int cureSpeed = 10;
	/// <summary>
	/// Cleared when a click hits an Article, which stops the held button from growing anything.
	/// </summary>
	private bool canBecomeBig = true;

	private void OnEnable () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GamePause += GamePause;
		GameEventManager.GameResume += GameResume;
	}
	private void OnDisable () {
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GamePause -= GamePause;
		GameEventManager.GameResume -= GameResume;
	}
	private void GamePause () {
		isGameStart = false;
	}
	private void GameResume () {
		isGameStart = true;
	}
	private void GameStart () {
		// Stopping by name only works because GameOver starts the coroutine with the same string.
		StopCoroutine("PlayEndMusic");
		isGameStart = true;
		// Clearing the selection makes the next held frame pick a fresh nearest fish.
		hero = null;
		FindAllHero ();
	}
	private void GameOver () {
		StartCoroutine("PlayEndMusic");
		isGameStart = false;
	}
	void Start () {
		FindAllHero ();
	}

	void Update () {
		// isGameOverTriggered is never reset here, so game over fires at most once for the life of
		// this component.
		if (heros.Length == 0 && !isGameOverTriggered) {
			isGameOverTriggered = true;
			GameEventManager.TriggerGameOver();
		}

		ChoiceArticle ();

		if (isGameStart && canBecomeBig) {
			if (Input.GetMouseButton (0)) {
				// A pick happens only when nothing is held or the held object has lost its "Hero1"
				// tag, so one fish stays selected for the whole press.
				if(hero == null || hero.tag != "Hero1") {
					hpAddSpeed = 6;
					// Rescans first: a monster killed by a trap becomes a fish without a rescan.
					FindAllHero ();
					// Expects heros to hold at least one entry, because the search starts from
					// he[0].
					hero = FindHeroCloseToMouse(heros, Input.mousePosition);
				}
				herosprite = hero.GetComponent<tk2dSprite>();
				HeroLevel2 hl2 = hero.GetComponent<HeroLevel2> ();
				hl2.isChoosed = true;
				heroIsPoison = hl2.isPoison;
				if(hl2.ft == FishType.Hero) {
					if(!heroIsPoison)
						herosprite.SetSprite ("Hero1Light");
					else
						herosprite.SetSprite ("ComPoised_Light");
				}else 
				if(hl2.ft == FishType.SuperFish) {
					if(!heroIsPoison)
						herosprite.SetSprite ("SuperFishLight");
					else
						herosprite.SetSprite ("SupPoised_Light");
				}else 
				if(hl2.ft == FishType.BabyFish) {
					if(!heroIsPoison)
						herosprite.SetSprite ("BabyFishLight");
					else
						herosprite.SetSprite ("BabyPosied_Light");
				}
				
				// Growth is sampled every third frame and stops once the x scale reaches 5.
				if (Time.frameCount % 3 == 0) {
					if(hero.gameObject.transform.localScale.x < 5) {
						// The sound plays on every sampled frame, even when the countdown has not
						// yet reached zero.
						GameController.instance.PlayBeBigMusic();
						if(hl2.ft == FishType.Hero) {
							hpAddSpeed -= 2;
							if (hpAddSpeed <= 0) {
								hpAddSpeed = 6;
								CureHero(hl2);
								hero.gameObject.transform.localScale += new Vector3 (0.1f, 0.1f, 0f);
								hero.GetComponent<HeroLevel2> ().hp += 1;
							}
						}else
						if(hl2.ft == FishType.SuperFish) {
							hpAddSpeed -= 5;
							if (hpAddSpeed <= 0) {
								hpAddSpeed = 6;
								CureHero(hl2);
								hero.gameObject.transform.localScale += new Vector3 (0.1f, 0.1f, 0f);
								hero.GetComponent<HeroLevel2> ().hp += 1;
							}
						}else
						if(hl2.ft == FishType.BabyFish) {
							hpAddSpeed -= 1;
							if (hpAddSpeed <= 0) {
								hpAddSpeed = 6;
								CureHero(hl2);
								hero.gameObject.transform.localScale += new Vector3 (0.1f, 0.1f, 0f);
								hero.GetComponent<HeroLevel2> ().hp += 1;
							}
						}

					}
				}
			} else {
				if (hero != null && hero.tag == "Hero1") {
					HeroLevel2 hl2 = hero.GetComponent<HeroLevel2>();
					hl2.isChoosed = false;
					herosprite = hero.GetComponent<tk2dSprite> ();

					if(hl2.ft == FishType.Hero) {
						// The base sprite is restored only when the current sprite id matches. A
						// poisoned fish then gets its poisoned sprite in any case.
						if (herosprite.spriteId == 2) {
							herosprite.SetSprite ("Hero1");
						}
						if(hl2.isPoison)
							herosprite.SetSprite ("ComPoised");
					}else
					if(hl2.ft == FishType.SuperFish) {
						if (herosprite.spriteId == 14) {
							herosprite.SetSprite ("SuperFish1");
						}
						if(hl2.isPoison) 
							herosprite.SetSprite ("SupPoised");
					}else
					if(hl2.ft == FishType.BabyFish) {
						if (herosprite.spriteId == 8) {
							herosprite.SetSprite ("BabyFish1");
						}
						if(hl2.isPoison)
							herosprite.SetSprite ("BabyPoised");
					}
					heroIsChosed = false;

				}

			}
		}
		// Dropping the reference on release means the next press always searches again.
		if (Input.GetMouseButtonUp(0)) {
			hero = null;
		}
	}

	/// <summary>
	/// Counts down only for poisoned fish and calls BeCured on the selected hero every tenth call.
	/// </summary>
	private void CureHero(HeroLevel2 hl) {
		if (hl.isPoison) {
			cureSpeed --;
			if (cureSpeed == 0) {
				cureSpeed = 10;
				hero.GetComponent<HeroLevel2> ().BeCured ();
			}
		}
	}

	private void ChoiceArticle() {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 mousePosi = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(mousePosi);
			RaycastHit hit;

			// Casts up to 100 units against layer mask 1, which is only Unity's default layer.
			if(Physics.Raycast(ray, out hit, 100, 1)) {
				ft = hit.collider.gameObject.transform;
				if(ft.GetComponent<Article>() != null) {
					canBecomeBig = false;
					Article a = ft.GetComponent<Article>();
					a.ArticleBeTouched();
				}
			}
			else {
				// Only a click that hits nothing re-enables growth; a hit on a non-Article object
				// leaves the flag as it was.
				canBecomeBig = true;
			}
		}
	}

	/// <summary>
	/// Rebuilds the hero array from every object currently tagged "Hero1", so objects whose tag has
	/// changed drop out.
	/// </summary>
	public void FindAllHero () {
		var game = GameObject.FindGameObjectsWithTag("Hero1");
		heros = new Transform[game.Length];
		for(int i = 0; i < game.Length; i++) {
			heros[i] = game[i].GetComponent<Transform>();
		}
	}

	/// <summary>
	/// Raises level pass when the game controller reports zero monsters.
	/// </summary>
	public void KillAllMonster () {
		if (GameController.instance.FindAllMonsters() == 0) {
			GameEventManager.TriggerLevelPass();
		}
	}

	/// <summary>
	/// Compares squared x/y distances to the cursor in world space. On a tie the earlier entry is
	/// kept.
	/// </summary>
	private Transform FindHeroCloseToMouse(Transform[] he, Vector3 mousePosition) {
		mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
		Transform h = he[0];
		float minDistance = ((mousePosition.x - he[0].transform.position.x) * (mousePosition.x - he[0].transform.position.x)) + 
			((mousePosition.y - he[0].transform.position.y) * (mousePosition.y - he[0].transform.position.y));
		for(int i = 1; i < he.Length; i++) {
			float distance = ((mousePosition.x - he[i].transform.position.x) * (mousePosition.x - he[i].transform.position.x)) + 
				((mousePosition.y - he[i].transform.position.y) * (mousePosition.y - he[i].transform.position.y));  
			if (minDistance > distance) {
				h = he[i];
				minDistance = distance;
			}
		}
		return h;
	}

	private IEnumerator PlayInGameMusic() {
		while (true) {
			GameController.instance.PlayStartMusic();
			yield return new WaitForSeconds(33f);
		}
	}
	/// <summary>
	/// Replays the end music every 10 seconds until GameStart stops it.
	/// </summary>
	private IEnumerator PlayEndMusic() {
		while (true) {
			GameController.instance.PlayOverMusic();
			yield return new WaitForSeconds(10f);
		}
	}
}
