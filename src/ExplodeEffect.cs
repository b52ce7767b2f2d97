/*
 * Plays burst effects from pooled sprites: each call spawns five copies at one point, tweens them
 * outward in five fixed directions, enlarges two picked at random and then drops all of them
 * slightly. Start must run before any Create call, since it builds the pools and the five-slot
 * arrays that spawning and showing share. CreateStars and Vectory fill stars and CreateSmoke fills
 * smokes, each call overwriting the previous references. temp1, temp2, tempx and tempy are reused
 * by both show methods.
 */
using UnityEngine;
using System.Collections;

public class ExplodeEffect : MonoBehaviour {
	//星星图片的数组
	private Transform[] stars;
	//星星1，2
	public Transform star1;
	public Transform star2;
	//烟雾图片的数组
	private Transform[] smokes;
	//烟雾
	public Transform smoke;
	//四个随机数，用来选取随机的图片变大
	private int temp1;
	private int temp2;
	private float tempx;
	private float tempy;
	// Use this for initialization
	void Start () {
		//把星星和烟雾图片放入池
		star1.CreatePool();
		star2.CreatePool();
		smoke.CreatePool();
		//实例化数组
		smokes=new Transform[5];
		stars=new Transform[5];
	}
	
	public void CreateStars(Vector3 position)
	{
		//修改位置高度 避免被水草遮挡
		 position = new Vector3(position.x,position.y,-1.2f);
		 //生成五个星星
		stars[0] = star1.Spawn(position);
		stars[1] = star2.Spawn(position);
		stars[2] = star1.Spawn(position);
		stars[3] = star2.Spawn(position);
		stars[4] = star1.Spawn(position);
		ShowStars();
		
	}
	public void CreateSmoke(Vector3 position)
	{	
		 position = new Vector3(position.x,position.y,-1.2f);
		for(int i=0;i<5;i++){
			//生成五个烟雾
					smokes[i] = smoke.Spawn(position);
		}
		//显示烟雾变大特效
		ShowSmoke();
	}
	
	// Update is called once per frame
	void Update () {
	}
	//显示星星特效
	private void ShowStars()
	{
		//产生两个随机数
		temp1=Random.Range (0,5);
		temp2=Random.Range (0,5);
		//当两个随机数相等的时候重新产生
		while(temp1==temp2)
		{
			temp2=Random.Range(0,5);
		}
		//移动
		tempx=Random.Range (40,50);
		tempy=Random.Range (40,50);
		iTween.MoveBy (stars[0].gameObject, iTween.Hash ("amount", new Vector3 (0, tempy, 0), "time", 0.2f));
		iTween.MoveBy (stars[1].gameObject, iTween.Hash ("amount", new Vector3 (tempx, 0, 0), "time", 0.2f));
		iTween.MoveBy (stars[2].gameObject, iTween.Hash ("amount", new Vector3 (-tempx, 0, 0), "time", 0.2f));
		iTween.MoveBy (stars[3].gameObject, iTween.Hash ("amount", new Vector3 (tempx/2, -tempy, 0), "time", 0.2f));
		iTween.MoveBy (stars[4].gameObject, iTween.Hash ("amount", new Vector3 (-tempx/2, -tempy, 0), "time", 0.2f));
		//变大
		iTween.ScaleTo(stars[temp1].gameObject,iTween.Hash("scale",new Vector3(2,2,1),"Time",0.2f));
		iTween.ScaleTo(stars[temp2].gameObject,iTween.Hash("scale",new Vector3(2,2,1),"Time",0.2f));
		//消亡
		for(int i=0;i<5;i++){
		// Rotation is reset so every copy starts upright before it moves.
		stars[i].gameObject.transform.rotation=Quaternion.identity;
				// The 0.2 second delay lets the outward move finish before each copy sinks by 20.
				iTween.MoveBy (stars[i].gameObject, iTween.Hash ("amount", new Vector3 (0, -20, 0), "time", 0.1f,"delay",0.2f));
				}
		
		}
	//烟雾变大特效
	private void ShowSmoke()
	{
		temp1=Random.Range (0,5);
		temp2=Random.Range (0,5);
				while(temp1==temp2)
				{
						temp2=Random.Range(0,5);
				}
		tempx=Random.Range (40,50);
		tempy=Random.Range (40,50);
		iTween.MoveBy (smokes[0].gameObject, iTween.Hash ("amount", new Vector3 (0, tempy, 0), "time", 0.2f));
		iTween.MoveBy (smokes[1].gameObject, iTween.Hash ("amount", new Vector3 (tempx, 0, 0), "time", 0.2f));
		iTween.MoveBy (smokes[2].gameObject, iTween.Hash ("amount", new Vector3 (-tempx, 0, 0), "time", 0.2f));
		iTween.MoveBy (smokes[3].gameObject, iTween.Hash ("amount", new Vector3 (tempx/2, -tempy, 0), "time", 0.2f));
		iTween.MoveBy (smokes[4].gameObject, iTween.Hash ("amount", new Vector3 (-tempx/2, -tempy, 0), "time", 0.2f));
		iTween.ScaleTo(smokes[temp1].gameObject,iTween.Hash("scale",new Vector3(1.5f,1.5f,1),"Time",0.2f));
		iTween.ScaleTo(smokes[temp2].gameObject,iTween.Hash("scale",new Vector3(1.5f,1.5f,1),"Time",0.2f));
		for(int i=0;i<5;i++){
				iTween.MoveBy (smokes[i].gameObject, iTween.Hash ("amount", new Vector3 (0, -20, 0), "time", 0.1f,"delay",0.2f));
				}
		
		}

	public IEnumerator Vectory()
	{
				// Endless loop meant for StartCoroutine: every half second it fires a star burst
				// at a random integer point, x from -250 to 249 and y from -200 to 199, until the
				// coroutine is stopped.
				while (true) {
						float x=Random.Range(-250,250);
						float y=Random.Range(-200,200);
						Vector3 temp=new Vector3(x,y,-2.1f);
						//生成五个星星，位置都是随机的
						stars[0] = star1.Spawn(temp);
						stars[1] = star2.Spawn(temp);
						stars[2] = star1.Spawn(temp);
						stars[3] = star2.Spawn(temp);
						stars[4] = star1.Spawn(temp);
						ShowStars ();
						yield return new  WaitForSeconds(0.5f);
				}
	}
}
