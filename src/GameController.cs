/*
 * Runs the play session for one level and drives the level's visuals and sounds. Other scripts
 * reach it through the static instance set in Awake. It listens to GameEventManager events to
 * freeze or restore time, restart the looping background music, and open either the game-over
 * panel or a level-pass panel. On a pass it awards stars, by restart count on ordinary levels or
 * by score on levels 9, 18, 27 and 36. Its public conversion methods turn objects into heroes or
 * monsters by swapping components, sprite, tag and collider, then ask the level's Level2Control to
 * rebuild its hero list.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;
public class GameController : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so if more than one controller exists, the last one to wake is the one
	/// other scripts reach.
	/// </summary>
	public static GameController instance;
	/*********DESIGN*********/
	public Transform gameOverPanel;
	public Transform passLevelPanel;
	public Transform com_Monster;
    public Transform star1;
    public Transform star2;
    public Transform star3;
	public Transform achievemrntName;
		
	public Transform minigStar1;
	public Transform minigStar2;
	public Transform minigStar3;
	public Transform miniGamePa_Panel;
	
	public Transform[] levels;
	
	public tk2dTextMesh levelNumText; 
	public tk2dTextMesh restartNumText;
	public tk2dTextMesh firstStar;
	public tk2dTextMesh secondStar;
	public tk2dTextMesh getScores;
	public tk2dTextMesh allScores;
	public tk2dTextMesh miniGameLevNum;
	
	/// <summary>
	/// Read by LevelPass to pick the panel, and used to build the name "Level{levelNum}(Clone)"
	/// that every conversion method looks up.
	/// </summary>
	public  int levelNum = 1; //CURRENT
	/// <summary>
	/// Only GetStar reads this restart count; fewer restarts earn more stars.
	/// </summary>
	public  int restartNum = 0;
	/*********DATA*********/
	public int startMonsterNum;
	public int startHeroNum;
	public int starNum;
	/// <summary>
	/// Reset to 0 by GameStart and compared against the per-level thresholds in MiniGameGetStar.
	/// </summary>
	public int scores;
	public bool isDieBacuseBomb;
	/*********MUSIC*********/
	public AudioClip title;
	public AudioClip bomb;
	public AudioClip startmusic;
	public AudioClip over;
	public AudioClip collide;
	public AudioClip bebig;
	public AudioClip button;
	public AudioClip ding;
	
	void Awake()
	{ 
		instance = this;
	}
	/// <summary>
	/// Shared by HeroDie and MonsterDie. A second hit reported with the same trap collider skips
	/// conversion, even if the first hit was handled by the other method.
	/// </summary>
	private Collider2D lastTrap;
	
	void Start () {
		EasySDK.CallInitAds(0);
		
		
	}
	
	void OnEnable()
	{
		// Each handler added here is removed in OnDisable, so a disabled or destroyed controller
		// stays out of the event delegates.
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
	
	void GamePause()
	{
		// A time scale of 0 also freezes physics and the scaled-time WaitForSeconds in
		// PlayInGameMusic, so the music loop waits too.
		Time.timeScale = 0;
	}
	
	void GameResume()
	{
		Time.timeScale = 1;
	}
	
	void GameStart()
	{
		//music control
		isDieBacuseBomb = false;
		scores  = 0;

		// Stopping by name before starting keeps a single music loop when GameStart fires again;
		// the string form of StopCoroutine only stops coroutines started with the string form.
		StopCoroutine("PlayInGameMusic");
		instance.StopPlay();
		StartCoroutine("PlayInGameMusic");
	}
	
	void GameOver()
	{
		
		//what happens when gameover
		// No stars for a lost level: SelectLevelBtControl's GameOver, run after this, saves starNum.
		starNum = 0;
		gameOverPanel.gameObject.SetActive(true);
		// Ends the music loop, but a clip that is already playing is not stopped here.
		StopCoroutine("PlayInGameMusic");
	}
	
	void LevelPass()
	{
		// Levels 9, 18, 27 and 36 use the mini-game panel. firstStar and secondStar show the same
		// 3-star and 2-star thresholds that MiniGameGetStar applies; at level 18, for example, 40
		// and 20 are shown, and a score of 25 earns 2 stars.
		switch (levelNum)
		{
				case 9 :
					miniGamePa_Panel.gameObject.SetActive(true);
					miniGameLevNum.text = "" +levelNum;
					getScores.text = "" + scores;
					allScores.text =""+ 20;
					firstStar.text = ""+20;
	    			secondStar.text = ""+10;
					MiniGameGetStar(9);
					break;
				case 18 :
					miniGamePa_Panel.gameObject.SetActive(true);
					miniGameLevNum.text = "" +levelNum;
					getScores.text = "" + scores;
					allScores.text =""+40;
					firstStar.text = ""+40;
	    			secondStar.text = ""+20;
					MiniGameGetStar(18);
					break;
				case 27 :
					miniGamePa_Panel.gameObject.SetActive(true);
					miniGameLevNum.text = "" +levelNum;
					getScores.text = "" + scores;
					allScores.text =""+42;
					firstStar.text = ""+42;
	    			secondStar.text = ""+21;
					MiniGameGetStar(27);
					break;
				case 36 :
					miniGamePa_Panel.gameObject.SetActive(true);
					miniGameLevNum.text = "" +levelNum;
					getScores.text = "" + scores;
					allScores.text =""+99;
					firstStar.text = ""+99;
	    			secondStar.text = ""+49;
					MiniGameGetStar(36);
					break;
				default:
					// Every other level shows the ordinary pass panel with its level number and
					// restart count.
					passLevelPanel.gameObject.SetActive(true);
					levelNumText.text = "" + levelNum;
					restartNumText.text = ""+restartNum;
	
			GetStar();
					break;
		}
		
	}
	
	void Update()
	{
	}
	
	//deal with heros become monsters
	public void HeroBePoisToDie(GameObject he)
	{
		// Turns a hero into a Poison monster. Destroy takes effect at the end of the frame, so a
		// fresh CircleCollider2D and Monster1 are added in place of the removed components, and
		// isGameStart is set so the new monster is active at once.
		he.GetComponent<tk2dSprite>().SetSprite("PosionMonster");
		Destroy(he.GetComponent<HeroLevel2>());
		Destroy(he.GetComponent<Collider2D>());
		he.AddComponent("CircleCollider2D");
		he.AddComponent("Monster1");
        he.transform.localScale = new Vector3(1f, 1f, 1f);
		he.GetComponent<Monster1>().isGameStart = true;
		he.GetComponent<Monster1>().mt = MonsterType.Poison;
		he.tag = "Monster";
		
		
		// Requires a live object named "Level{levelNum}(Clone)". GameObject.Find returns null
		// otherwise, and the GetComponent call then throws. The level's hero list must be rebuilt
		// because this object no longer carries the hero tag.
		GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
	}
	




	public void HeroDie(GameObject he,Collider2D trap)
	{
		// A hit from the same trap as the previous hit skips conversion, but the hero list below
		// is refreshed either way.
		if(lastTrap!=trap)
		{
			lastTrap = trap;
			he.GetComponent<tk2dSprite>().SetSprite("Monster1");
			Destroy(he.GetComponent<HeroLevel2>());
			Destroy(he.GetComponent<Collider2D>());
			he.AddComponent("CircleCollider2D");
			he.AddComponent("Monster1");
			he.transform.localScale = new Vector3(1f, 1f, 1f);
			he.GetComponent<Monster1>().isGameStart = true;
			he.tag = "Monster";
		}

		
		GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
	}
	
	public void MonsterDie(GameObject mo,Collider2D trap)
	{
		if(lastTrap!=trap)
		{
			lastTrap = trap;

			Monster1 divide = mo.GetComponent<Monster1>();
			
			// A Divide monster hit by a trap does not become a hero. It drops to Normal and spawns
			// one extra com_Monster under the "Monsters" object. The spawn keeps the prefab's own
			// position, because no position is set here.
			if(divide.mt!=MonsterType.Divide)
			{
			// Any other monster type becomes an active hero, with its collider rebuilt as a circle
			// and its scale reset to 1.
			mo.GetComponent<tk2dSprite>().SetSprite("Hero1");
			Destroy(mo.GetComponent<Monster1>());
			Destroy(mo.GetComponent<Collider2D>());
			mo.AddComponent("CircleCollider2D");
			mo.AddComponent("HeroLevel2");
			mo.GetComponent<HeroLevel2>().isGameStart = true;
			mo.transform.localScale = new Vector3(1f, 1f, 1f);
			mo.tag = "Hero1";
			}
			else
			{
				divide.mt = MonsterType.Normal;
				mo.GetComponent<tk2dSprite>().SetSprite("Monster1");
				Transform m = (Transform)(Instantiate(com_Monster));
				m.GetComponent<Monster1>().isGameStart = true;
				m.transform.parent= GameObject.Find("Monsters").transform;
			}
		}
	}
	
	public void HerobeDivideMonster(GameObject t)
	{
		// Acts only on objects tagged "Hero1". The existing collider and scale are kept; only the
		// behaviour, sprite, tag and monster type change.
		if(t.gameObject.tag =="Hero1")
		{
			Destroy(t.GetComponent<HeroLevel2>());
			t.AddComponent("Monster1");
			t.GetComponent<tk2dSprite>().SetSprite("DivideMonster");
			t.tag = "Monster";
			t.GetComponent<Monster1>().mt = MonsterType.Divide;
			t.GetComponent<Monster1>().isGameStart = true;
			GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
			
		}
	}
	/// <summary>
	/// Splits a Divide monster when a hero meets it. The monster reverts to Normal, and a new
	/// active monster appears at its exact position.
	/// </summary>
	public void HeroMeetDivideMonster(Monster1 divide)
	{
			divide.mt = MonsterType.Normal;
				divide.GetComponent<tk2dSprite>().SetSprite("Monster1");
				Transform m = (Transform)(Instantiate(com_Monster));
				m.transform.position = divide.transform.position;
				m.GetComponent<Monster1>().isGameStart = true;
				m.transform.parent= GameObject.Find("Monsters").transform;
				GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
	
	}
	
	public void ChageMonstertoHero(GameObject t1, GameObject t2)
	{
		// Velocities are read before any component is swapped, so the two bodies can exchange them
		// afterwards.
		Vector2 s1 = t1.GetComponent<Rigidbody2D>().velocity;
		Vector2 s2 = t2.GetComponent<Rigidbody2D>().velocity;
		
	// Only t2 is converted, and only when it is tagged "Monster". The velocity exchange and the
	// re-enabling of physics below run even when no conversion happens.
	if(t2.tag == "Monster")
	{
			
			
			t2.GetComponent<tk2dSprite>().SetSprite("Hero1");
			Destroy(t2.GetComponent<Monster1>());
			Destroy(t2.GetComponent<Collider2D>());
			t2.AddComponent("CircleCollider2D");
			t2.AddComponent("HeroLevel2");
			t2.GetComponent<HeroLevel2>().isGameStart = true;
			t2.tag = "Hero1";
			
	}
		t1.GetComponent<Rigidbody2D>().velocity = s2;
		t2.GetComponent<Rigidbody2D>().velocity = s1;
		
		// Both bodies leave this method non-kinematic with their colliders enabled.
		t1.GetComponent<Rigidbody2D>().isKinematic = false;
		t1.GetComponent<Collider2D>().enabled = true;
		t2.GetComponent<Rigidbody2D>().isKinematic = false;
		t2.GetComponent<Collider2D>().enabled = true;
		
	GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
		

  		// Only t2 has its scale reset and its rotation unlocked; t1 keeps its current scale and
  		// rotation setting.
  		t2.transform.localScale = new Vector3(1f, 1f, 1f);
		t2.GetComponent<Rigidbody2D>().fixedAngle = false;
	}
	
	public void ChageHerotoMonster(GameObject t1, GameObject t2)
	{
		Vector2 s1 = t1.GetComponent<Rigidbody2D>().velocity;
		Vector2 s2 = t2.GetComponent<Rigidbody2D>().velocity;
		
		
		
		// The mirror of ChageMonstertoHero: here only t1 is converted, when it is tagged "Hero1",
		// and it is t1 that gets its scale and rotation reset.
		if(t1.tag =="Hero1")
		{
			t1.GetComponent<tk2dSprite>().SetSprite("Monster1");
			Destroy(t1.GetComponent<HeroLevel2>());
			Destroy(t1.GetComponent<Collider2D>());
			t1.AddComponent("CircleCollider2D");
			t1.AddComponent("Monster1");
			t1.GetComponent<Monster1>().isGameStart = true;
			t1.tag = "Monster";
		}
	
		
		
		t1.GetComponent<Rigidbody2D>().velocity = s2;
		t2.GetComponent<Rigidbody2D>().velocity = s1;
		
		t1.GetComponent<Rigidbody2D>().isKinematic = false;
		t1.GetComponent<Collider2D>().enabled = true;
		t2.GetComponent<Rigidbody2D>().isKinematic = false;
		t2.GetComponent<Collider2D>().enabled = true;
		

		t1.transform.localScale = new Vector3(1f, 1f, 1f);
		t1.GetComponent<Rigidbody2D>().fixedAngle = false;
		
		GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
	
	}
	public void ChageHeroAndMonster(GameObject t1, GameObject t2)
	{
	Vector2 s1 = t1.GetComponent<Rigidbody2D>().velocity;
		Vector2 s2 = t2.GetComponent<Rigidbody2D>().velocity;
		
	
		// Both objects swap roles only when t1 is tagged "Hero1"; t2's tag is not checked before
		// it is made a hero.
		if(t1.tag =="Hero1")
		{
			t1.GetComponent<tk2dSprite>().SetSprite("Monster1");
			Destroy(t1.GetComponent<HeroLevel2>());
			Destroy(t1.GetComponent<Collider2D>());
			t1.AddComponent("CircleCollider2D");
			t1.AddComponent("Monster1");
			t1.GetComponent<Monster1>().isGameStart = true;
			t1.tag = "Monster";
		
		t2.GetComponent<tk2dSprite>().SetSprite("Hero1");
			Destroy(t2.GetComponent<Monster1>());
			Destroy(t2.GetComponent<Collider2D>());
			t2.AddComponent("CircleCollider2D");
			t2.AddComponent("HeroLevel2");
			t2.GetComponent<HeroLevel2>().isGameStart = true;
			t2.tag = "Hero1";
		}
		
		
		t1.GetComponent<Rigidbody2D>().velocity = s2;
		t2.GetComponent<Rigidbody2D>().velocity = s1;
		
		t1.GetComponent<Rigidbody2D>().isKinematic = false;
		t1.GetComponent<Collider2D>().enabled = true;
		t2.GetComponent<Rigidbody2D>().isKinematic = false;
		t2.GetComponent<Collider2D>().enabled = true;
		
		t1.transform.localScale = new Vector3(1f, 1f, 1f);
		t2.transform.localScale = new Vector3(1f, 1f, 1f);
		t1.GetComponent<Rigidbody2D>().fixedAngle = false;
		t2.GetComponent<Rigidbody2D>().fixedAngle = false;
		
		GameObject.Find("Level"+levelNum+"(Clone)").GetComponent<Level2Control>().FindAllHero();
	}


	/// <summary>
	/// FindGameObjectsWithTag returns active objects only, so inactive monsters are not counted.
	/// </summary>
	public int FindAllMonsters()
	{
		return GameObject.FindGameObjectsWithTag("Monster").Length;
	}
	void GetStar()
	{
		// Maps restarts to stars: 0 to 3 restarts give 3 stars, 4 to 9 give 2, and 10 or more give
		// 1. For example, restartNum = 5 fails the first test, matches the second and gives 2. A
		// negative count would also give 3.
		if(restartNum<4)
		{
			starNum =3;
		}
		if(restartNum>=4 && restartNum<=9)
		{
			starNum = 2;
		}
		if(restartNum>9)
		{
			starNum = 1;
		}
		CommonGetStar(starNum);
	}

	
	
	/// <summary>
	/// Maps an achievement key to a sprite on achievemrntName. Most keys equal their sprite names;
	/// "FirstLose" maps to "First Lose". An unknown key only prints "wrong" and leaves the sprite
	/// unchanged.
	/// </summary>
	public void Show(string name)
	{
		switch(name)
		{
				case "FirstLose":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("First Lose");
					break;
				
				case "AwesomeStart":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("AwesomeStart");
					break;
				
				case "BattleMaster":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("BattleMaster");
					break;
				
				case "Blowit":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("Blowit");
					break;
				
				case "First_aidKit":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("First_aidKit");
					break;

				case "Mini_gamemaster":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("Mini_gamemaster");
					break;

				case "AllStarsCollected":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("AllStarsCollected");
					break;
					
					
				case "SuperFishHero":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("SuperFishHero");
					break;
					
					
				case "BattleBaby":
					achievemrntName.GetComponent<tk2dSprite>().SetSprite("BattleBaby");
					break;
					
					default :
					print("wrong");
					break;
					
		}
		
	}


	#region MiniGame
		/// <summary>
		/// Top tier is at or above the first threshold and the middle tier is at or above half of
		/// it. At level 36 with 60 points, for example, 60 is at least 49 but below 99, which gives
		/// 2 stars.
		/// </summary>
		void MiniGameGetStar(int levenum)
	{
		switch(levenum)
		{
			case 9:
				if(scores>=20)
				{
					starNum = 3;
				}
				if(scores>=10 && scores<20)
				{
					starNum =2;
				}
				if(scores<10)
				{
					starNum = 1;
				}
				break;
				case 18:
				if(scores>=40)
				{
					starNum = 3;
				}
				if(scores>=20 && scores<40)
				{
					starNum =2;
				}
				if(scores<20)
				{
					starNum = 1;
				}
				break;
				case 27:
				if(scores>=42)
				{
					starNum = 3;
				}
				if(scores>=21 && scores<42)
				{
					starNum =2;
				}
				if(scores<21)
				{
					starNum = 1;
				}
				break;
				case 36:
				if(scores>=99)
				{
					starNum = 3;
				}
				if(scores>=49 && scores<99)
				{
					starNum =2;
				}
				if(scores<49)
				{
					starNum = 1;
				}
				break;
				// Any other level leaves starNum as it was, and that value is still passed on to
				// MiniGamGetStar.
				default:
				break;
		}
		MiniGamGetStar(starNum);
	}
	#endregion
	
	/// <summary>
	/// Stars start 0.8 s apart (1, 1.8, 2.6 s); each spins -1080 degrees, three full turns, in 0.6
	/// s while growing over 0.8 s. StarMusic plays the ding when a tween with an oncomplete
	/// finishes.
	/// </summary>
	void CommonGetStar(int i)
	{
		if(i==3)
		{
			iTween.RotateTo(star1.gameObject, 
			iTween.Hash("name","star1rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(star1.gameObject, 
			iTween.Hash("name","star1st",
			"scale",new Vector3(1.2f,1.2f,1f),
			"time",0.8f,
			"delay",1f));
			
			
			iTween.RotateTo(star2.gameObject, 
			iTween.Hash("name","star2rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1.8f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(star2.gameObject, 
			iTween.Hash("name","star2st",
			"scale",new Vector3(1.3f,1.3f,1f),
			"time",0.8f,
			"delay",1.8f));
			
			
			iTween.RotateTo(star3.gameObject, 
			iTween.Hash("name","star3rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",2.6f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(star3.gameObject, 
			iTween.Hash("name","star3st",
			"scale",new Vector3(1.5f,1.5f,1f),
			"time",0.8f,
			"delay",2.6f));
		}
		// With two stars, the second ding comes from star2's scale tween, which ends at 2.6 s
		// rather than at its spin's end at 2.4 s. Any value other than 1, 2 or 3 starts no tween
		// at all.
		if(i==2)
		{
			iTween.RotateTo(star1.gameObject, 
			iTween.Hash("name","star1rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(star1.gameObject, 
			iTween.Hash("name","star1st",
			"scale",new Vector3(1.2f,1.2f,1f),
			"time",0.8f,
			"delay",1f));
			
			
			iTween.RotateTo(star2.gameObject, 
			iTween.Hash("name","star2rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1.8f));
			
			iTween.ScaleTo(star2.gameObject, 
			iTween.Hash("name","star2st",
			"scale",new Vector3(1.3f,1.3f,1f),
			"time",0.8f,
			"delay",1.8f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
		}
		if(i==1)
		{
			iTween.RotateTo(star1.gameObject, 
			iTween.Hash("name","star1rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(star1.gameObject, 
			iTween.Hash("name","star1st",
			"scale",new Vector3(1.2f,1.2f,1f),
			"time",0.8f,
			"delay",1f));
			
		}
	}
	
		/// <summary>
		/// Uses the same delays and spin as CommonGetStar on the mini-game stars, with slightly
		/// larger scales. In both the 2-star and 3-star cases, the second star's ding is tied to
		/// its scale tween. The tween names are the same as those CommonGetStar uses.
		/// </summary>
		void MiniGamGetStar(int i)
	{
		if(i==3)
		{
			iTween.RotateTo(minigStar1.gameObject, 
			iTween.Hash("name","star1rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(minigStar1.gameObject, 
			iTween.Hash("name","star1st",
			"scale",new Vector3(1.25f,1.25f,1f),
			"time",0.8f,
			"delay",1f));
			
			
			iTween.RotateTo(minigStar2.gameObject, 
			iTween.Hash("name","star2rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1.8f));
			
			iTween.ScaleTo(minigStar2.gameObject, 
			iTween.Hash("name","star2st",
			"scale",new Vector3(1.35f,1.35f,1f),
			"time",0.8f,
			"delay",1.8f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			
			iTween.RotateTo(minigStar3.gameObject, 
			iTween.Hash("name","star3rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",2.6f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(minigStar3.gameObject, 
			iTween.Hash("name","star3st",
			"scale",new Vector3(1.55f,1.55f,1f),
			"time",0.8f,
			"delay",2.6f));
		}
		if(i==2)
		{
			iTween.RotateTo(minigStar1.gameObject, 
			iTween.Hash("name","star1rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(minigStar1.gameObject, 
			iTween.Hash("name","star1st",
			"scale",new Vector3(1.25f,1.25f,1f),
			"time",0.8f,
			"delay",1f));
			
			
			iTween.RotateTo(minigStar2.gameObject, 
			iTween.Hash("name","star2rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1.8f));
			
			iTween.ScaleTo(minigStar2.gameObject, 
			iTween.Hash("name","star2st",
			"scale",new Vector3(1.35f,1.35f,1f),
			"time",0.8f,
			"delay",1.8f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			starNum = 2;
		}
		if(i==1)
		{
			iTween.RotateTo(minigStar1.gameObject, 
			iTween.Hash("name","star1rt",
			"rotation",new Vector3(0,0,-1080),
			"time",0.6f,
			"delay",1f,
			"oncomplete","StarMusic",
			"oncompletetarget",gameObject));
			
			iTween.ScaleTo(minigStar1.gameObject, 
			iTween.Hash("name","star1st",
			"scale",new Vector3(1.25f,1.25f,1f),
			"time",0.8f,
			"delay",1f));
		}
	
	
	}
	
	
	/// <summary>
	/// Each of these wrappers plays one inspector-assigned clip through the shared
	/// EffectMusicController, so other scripts and tween callbacks can trigger sounds without
	/// holding the clips.
	/// </summary>
	public void PlayTitleMusic()
	{
		EffectMusicController.Instance.Play(title);
	}
	public void PlayButtonMusic()
	{
		EffectMusicController.Instance.Play(button);
	}
	
	public void PlayBeBigMusic()
	{
		EffectMusicController.Instance.Play(bebig);
	}
	public void PlayCollideMusic()
	{
		EffectMusicController.Instance.Play(collide);
	}
	public void PlayOverMusic()
	{
		EffectMusicController.Instance.Play(over);
	}
	public void PlayStartMusic()
	{
		EffectMusicController.Instance.Play(startmusic);
	}
	public void PlayBombMusic()
	{
		EffectMusicController.Instance.Play(bomb);
	}
	
	public void StopPlay()
	{
		EffectMusicController.Instance.Stop();
	}
	
	/// <summary>
	/// iTween calls this by its name string through "oncomplete", so renaming it would silently
	/// stop the star dings.
	/// </summary>
	public void StarMusic()
	{
		EffectMusicController.Instance.Play(ding);
	}
	
	
	/// <summary>
	/// Replays the title clip every 33 seconds of scaled time until GameStart or GameOver stops the
	/// loop by name. Because the wait is in scaled time, pausing delays the next replay.
	/// </summary>
	IEnumerator PlayInGameMusic()
	{
		while(true)
		{
		instance.PlayTitleMusic();
		yield return new WaitForSeconds(33f);
		}
	}
}
