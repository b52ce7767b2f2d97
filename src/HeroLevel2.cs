/*
 * Drives one fish on a fish level. Its hp, size and poison state change on trigger contact with
 * pickup and trap circles and on collision with monsters, and GameController.instance carries out
 * each outcome. The start, game-over and level-pass events, subscribed only while enabled, set
 * isGameStart, which gates monster collisions. Pickups and traps share the can flag, which a
 * coroutine resets after canReset seconds, so one article at most takes effect in each 0.4 s
 * window. Poison starts a five-second countdown that kills the fish unless BeCured clears isPoison
 * first.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Scene uses these values as indices into fishSprites and casts (n - 2) % 3 to this type, so the
/// order matters.
/// </summary>
public enum FishType
{
	Hero,
	SuperFish,
	BabyFish
}
/// <summary>
/// A fish on the fish levels: takes pickups and traps as a monster does, is poisoned by poison
/// monsters, and on meeting a monster the side with more hp turns the other.
/// </summary>
public class HeroLevel2:MonoBehaviour
{
	public FishType ft = FishType.Hero;
	public int hp;
	public bool isChoosed;
	public bool isPoison;
	public bool isGameStart;
	bool can=true;
	float canReset=0.4f;
	Vector3 protectedSize;
	Vector3 reduceSize;
	DamageEffect dam;
	
	private void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.LevelPass += LevelPass;
		
		protectedSize=new Vector3(0.6f,0.6f,0);
		reduceSize=new Vector3(0.1f,0.1f,0);
		can=true;
		// An hp of 0 is raised to 1 each time the fish is enabled.
		if (hp==0)
		{
			hp=1;
		}
	}
	private void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.LevelPass -= LevelPass;
	}
	private void GameStart()
	{
		isGameStart=true;
	}
	private void GameOver()
	{
		isGameStart=false;
	}
	private void LevelPass()
	{
		isGameStart=false;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag=="First_Aid"&&can)
		{
			can=false;
			dam=FindObjectOfType<DamageEffect>();
			dam.GetArticleEffect(this.transform.position);
			transform.localScale+=protectedSize;
			// First aid adds 6 hp and grows the scale by 0.6 on x and y.
			hp=hp+6;
			StartCoroutine("CanUseArticle");
		}
		if(other.tag=="Trap"&&can)
		{
			can=false;
			dam=FindObjectOfType<DamageEffect>();
			dam.CreateDamage(this.transform.position,20);
			// A trap shrinks the scale by 0.2 on x and y and takes 3 hp, so a fish at 2 hp drops
			// to -1 and dies.
			transform.localScale-=reduceSize*2;
			hp=hp-3;
			if(hp<=0)
			{
				GameController.instance.HeroDie(gameObject,other);
			}
			StartCoroutine("CanUseArticle");
		}
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if(!isGameStart||other.gameObject.tag!="Monster")
		{
			return;
		}
		Monster1 monster=other.gameObject.GetComponent<Monster1>();
		// Poison is checked before any hp comparison, so it poisons whatever the hp; a Divide
		// monster loses only to strictly more hp.
		if(monster.mt==MonsterType.Poison)
		{
			isPoison=true;
			GetComponent<tk2dSprite>().SetSprite(PoisonedSprite());
			// Stopping first restarts the five-second countdown on every poison hit, so two
			// countdowns never run side by side.
			StopCoroutine("PoisonToDie");
			StartCoroutine("PoisonToDie");
		}
		else if(monster.mt==MonsterType.Divide)
		{
			if(hp>monster.hp)
			{
				GameController.instance.HeroMeetDivideMonster(monster);
			}
			else
			{
				GameController.instance.HerobeDivideMonster(gameObject);
			}
		}
		else if(hp>monster.hp)
		{
			GameController.instance.ChageMonstertoHero(gameObject,other.gameObject);
			// After the fish wins, the Level2Control on the current level's copy kills every
			// monster.
			GameObject.Find("Level"+GameController.instance.levelNum+"(Clone)").GetComponent<Level2Control>().KillAllMonster();
		}
		else if(hp<monster.hp)
		{
			GameController.instance.ChageHerotoMonster(gameObject,other.gameObject);
		}
		else
		{
			GameController.instance.ChageHeroAndMonster(gameObject,other.gameObject);
		}
	}
	public void BeCured()
	{
		isPoison=false;
		if(ft==FishType.Hero)
		{
			GetComponent<tk2dSprite>().SetSprite("Hero1");
		}
		else if(ft==FishType.SuperFish)
		{
			GetComponent<tk2dSprite>().SetSprite("SuperFish1");
		}
		else if(ft==FishType.BabyFish)
		{
			GetComponent<tk2dSprite>().SetSprite("BabyFish1");
		}
	}
	private string PoisonedSprite()
	{
		if(ft==FishType.SuperFish)
		{
			return "SupPoised";
		}
		if(ft==FishType.BabyFish)
		{
			return "BabyPoised";
		}
		return "ComPoised";
	}
	IEnumerator PoisonToDie()
	{
		yield return new WaitForSeconds(5);
		// Checked after the wait because BeCured may have cleared the poison in the meantime.
		if(isPoison)
		{
			GameController.instance.HeroBePoisToDie(gameObject);
		}
	}
	IEnumerator CanUseArticle()
	{
		yield return new WaitForSeconds(canReset);
		can=true;
	}
}
