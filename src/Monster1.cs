/*
 * Physics monster that listens to game events only while enabled. On game start it gets a random
 * diagonal push and spins, borders push it back inward, and its speed is kept within ±100 per
 * axis. First-aid triggers grow it and add hp, while traps shrink and hurt it, with `can` blocking
 * repeats for 0.4 seconds. Level pass freezes it and hides it a second later, and Bomb recycles
 * it.
 */
using UnityEngine;
using System.Collections;
public enum MonsterType
{
	Normal,
	Strong,
	Divide,
	Grow,
	Poison
}
public class Monster1:MonoBehaviour
{
	public MonsterType mt = MonsterType.Normal ;
	public int hp;
	public int forceFactor=20000;
	public float originSizex;
	public bool passLevel;
	public bool isChoosed;
	Vector3 rotateDirect;
	Vector2 force;
	public bool isGameStart;
	public bool isGameOver;
	bool can=true;
	Vector3 protectedSize;
	Vector3 reduceSize;
	float canReset=0.4f;
	
	ChangetoSmoke cs;
	private void Awake()
	{
	}
	private void OnEnable()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.LevelPass += LevelPass;
		GameEventManager.Bomb+=Bomb;
		
		// protectedSize is both the first-aid growth step and the minimum scale enforced in
		// FixedUpdate.
		protectedSize=new Vector3(0.6f,0.6f,1);
		reduceSize=new Vector3(0.1f,0.1f,0);
		passLevel=false;
		// CanUseArticle stops when the monster is disabled, so a pooled monster starts able again.
		can=true;
		
		// An hp of zero, as on an unset or reused monster, becomes 1.
		if (hp==0)
		{
			hp=1;
		}
		float rotateNum=RandomNum(); 
		float fx=RandomNum();
		float fy=RandomNum();
		rigidbody2D.mass=transform.localScale.x*1;
		// Each component is ±forceFactor, e.g. (20000, -20000), so the launch is always diagonal.
		force=new Vector2(fx*forceFactor,fy*forceFactor);
		rotateDirect=new Vector3(0,0,rotateNum);
		originSizex=transform.localScale.x;
		
		
		
	}
	private void OnDisable()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.LevelPass -= LevelPass;
		GameEventManager.Bomb-=Bomb;
	}
	private void GameStart()
	{
		collider2D.enabled=true;
		rigidbody2D.isKinematic=false;
		isGameStart=true;
		gameObject.rigidbody2D.AddForce(force);
		
		if(mt==MonsterType.Grow)
		{
			
			StartCoroutine("MonsterGrowing");
		}
		
	}
	private void LevelPass()
	{
		// Unity's overloaded null check catches a destroyed object whose handler is still
		// subscribed.
		if(this!=null)
		{
			isGameStart=false;
			if(GetComponent<Collider2D>()!=null)
			{
				collider2D.enabled=false;
			}
			if(GetComponent<Rigidbody2D>()!=null)
			{
				rigidbody2D.isKinematic=true;
			}
			StartCoroutine("WaitToHideSelf");
		}
		
		
	}
	private void GameOver()
	{
		isGameOver=true;
	}
	private void Bomb()
	{
		this.Recycle();
	}
	private void Start()
	{	
		
		cs=FindObjectOfType<ChangetoSmoke>();		
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// Both branches test `can`, so when first aid fires, a trap handled in the same call is
		// skipped.
		if(tag!="Stone"&&other.tag=="First_Aid"&&can)
		{
			can=false;
			dam=FindObjectOfType<DamageEffect>();
			dam.GetArticleEffect(this.transform.position);
			transform.localScale+=protectedSize;			
			hp=hp+6;
			StartCoroutine("CanUseArticle");
		}
		if(tag!="Stone"&&other.tag=="Trap"&&can)
		{
			
			can=false;
			dam=FindObjectOfType<DamageEffect>();
			dam.CreateDamage(this.transform.position,20);
			transform.localScale-=reduceSize*2;
			hp=hp-3;
			if(hp<=0)
			{
				GameController.instance.MonsterDie(gameObject,other);
				// After the death is reported, the scene's level object is found by its clone
				// name, e.g. "Level3(Clone)", and told to kill every monster.
				GameObject.Find("Level"+GameController.instance.levelNum+"(Clone)").GetComponent<Level2Control>().KillAllMonster();
			}
			StartCoroutine("CanUseArticle");
		}
		
	}
	DamageEffect dam;
	void FixedUpdate()
	{
		if(transform.localScale.x<0.6f)
		{
			// Any x below 0.6 resets the whole scale to exactly (0.6, 0.6, 1).
			transform.localScale=protectedSize;
		}
		if(isGameOver)
		{
			SpeedControl();
		}
	}
	void Update()
	{
		if(isGameStart)
		{
			transform.Rotate(rotateDirect*Time.deltaTime*50);
			SpeedControl ();
		}
	}
	private float RandomNum()
	{
		float num=0;
		// Integer Random.Range(-1,2) yields -1, 0 or 1, and 0 is rejected, so the result is ±1.
		while(num==0)
		{
			num=Random.Range(-1,2);
		}
		return num>0?1:-1;
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if(cs==null)
		{
			cs=FindObjectOfType<ChangetoSmoke>();
		}
		
		if(other.transform.tag=="UpBorder")
		{
			// Each border pushes away with twice the launch magnitude on that axis, whatever the
			// current velocity.
			gameObject.rigidbody2D.AddForce(new Vector2(0,-Mathf.Abs(force.y)*2));
			
		}
		if(other.transform.tag=="BottomBorder")
		{
			gameObject.rigidbody2D.AddForce(new Vector2(0,Mathf.Abs(force.y)*2));
			
		}
		if(other.transform.tag=="RightBorder")
		{
			gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x)*2,0));
			
		}
		if(other.transform.tag=="LeftBorder")
		{
			gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x)*2,0));
			
		}
		if(other.gameObject.tag=="Monster")
		{
			cs.CreatStar(other.contacts[0].point);
			
		}
		
		
		
		
	}
	
	/// <summary>
	/// Tests are signed, so any velocity with both components under 10 is multiplied by 5 before
	/// clamping. For example, (-30, 4) becomes (-150, 20), which clamps to (-100, 20).
	/// </summary>
	private void SpeedControl()
	{
		if(gameObject.rigidbody2D.velocity.x<10)
		{
			if(gameObject.rigidbody2D.velocity.y<10)
			{
				float temp_X=gameObject.rigidbody2D.velocity.x;
				float temp_Y=gameObject.rigidbody2D.velocity.y;
				gameObject.rigidbody2D.velocity=new Vector2(temp_X*5,temp_Y*5);
			}
		}
		
		if(gameObject.rigidbody2D.velocity.y>100)
		{
			gameObject.rigidbody2D.velocity=new Vector2(gameObject.rigidbody2D.velocity.x,100);
		}
		if(gameObject.rigidbody2D.velocity.y<-100)
		{
			gameObject.rigidbody2D.velocity=new Vector2(gameObject.rigidbody2D.velocity.x,-100);
		}
		if(gameObject.rigidbody2D.velocity.x>100)
		{
			gameObject.rigidbody2D.velocity=new Vector2(100,gameObject.rigidbody2D.velocity.y);
		}
		if(gameObject.rigidbody2D.velocity.x<-100)
		{
			gameObject.rigidbody2D.velocity=new Vector2(-100,gameObject.rigidbody2D.velocity.y);
		}
		
		
		
	}
	
	
	/// <summary>
	/// For each body, the push opposes the quadrant of its velocity, using this monster's force at
	/// double magnitude. Zero components count as positive.
	/// </summary>
	private void CollideRebound(Vector2 temp,Collision2D other)
	{
		Vector2 tempother=other.gameObject.rigidbody2D.velocity;
		if(temp.x>=0&&temp.y>=0)
		{
			gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x)*2,-Mathf.Abs(force.y)*2));
		}
		else if(temp.x>=0&&temp.y<0)
		{
			gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x)*2,Mathf.Abs(force.y)*2));
			
		}
		else if(temp.x<0&&temp.y>=0)
		{
			gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x*2),-Mathf.Abs(force.y*2)));
		}
		else if(temp.x<0&&temp.y<0)
		{
			gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x*2),Mathf.Abs(force.y*2)));
		}
		if(tempother.x>=0&&tempother.y>=0)
		{
			other.gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x*2),-Mathf.Abs(force.y*2)));
		}
		else if(tempother.x>=0&&tempother.y<0)
		{
			other.gameObject.rigidbody2D.AddForce(new Vector2(-Mathf.Abs(force.x*2),Mathf.Abs(force.y*2)));
			
		}
		else if(tempother.x<0&&tempother.y>=0)
		{
			other.gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x*2),-Mathf.Abs(force.y*2)));
		}
		else if(tempother.x<0&&tempother.y<0)
		{
			other.gameObject.rigidbody2D.AddForce(new Vector2(Mathf.Abs(force.x*2),Mathf.Abs(force.y*2)));
		}
		
		
	}
	IEnumerator WaitToHideSelf()
	{
		yield return new WaitForSeconds(1);
		// Deactivating runs OnDisable, which unsubscribes the event handlers.
		gameObject.SetActive(false);
	}
	IEnumerator MonsterGrowing()
	{
		// The loop never exits by itself and ends only when the object is deactivated, which stops
		// its coroutines. Every 2.7 seconds, while x is below 4, the monster grows by 0.2 and
		// gains 1 hp.
		while(true)
		{
			yield return new WaitForSeconds(2.7f);
			if(transform.localScale.x<4)
			{
				transform.localScale+=reduceSize*2;
				hp+=1;
			}
		}
	}
	IEnumerator CanUseArticle()
	{
		yield return new WaitForSeconds(canReset);
		// Re-arms trigger handling canReset seconds after a hit or pickup.
		can=true;
		
	}
	/// <summary>
	/// Public coroutine, so the caller must start it. After 0.4 seconds it restores the base sprite
	/// for the monster's type.
	/// </summary>
	public IEnumerator ChangeBackMonsterSprite()
	{
		yield return new WaitForSeconds(0.4f);
		if(mt==MonsterType.Normal)
		{
			GetComponent<tk2dSprite>().SetSprite("Monster1");
		}
		else if(mt==MonsterType.Strong)
		{
			GetComponent<tk2dSprite>().SetSprite("StrongMonster");
		}
		else if(mt==MonsterType.Divide)
		{
			GetComponent<tk2dSprite>().SetSprite("DivideMonster");
		}
		else if(mt==MonsterType.Grow)
		{
			GetComponent<tk2dSprite>().SetSprite("GrowMonster");
		}
		else if(mt==MonsterType.Poison)
		{
			GetComponent<tk2dSprite>().SetSprite("PosionMonster");
		}
	}
}
