/*
 * Pooled bubble that, each time it is enabled, takes one of three sprites and starts at a random x
 * below the view. It then follows a ten-point wavy path upward while shrinking over four seconds,
 * and recycles itself when the move completes.
 */
using UnityEngine;
public class Bubble : MonoBehaviour
{
	Transform self;
	tk2dSprite selfSprit;
	Vector3[] ipth;
	void OnEnable()
	{
		selfSprit=GetComponent<tk2dSprite>();
		self=transform;
		RandomColor();
		RandomPath();
		BubbleFly();
	}
	void Update()
	{
	}
	private void RandomColor()
	{
		int rd=Random.Range(1,4);
		switch(rd)
		{
		case 1:
			selfSprit.SetSprite("气泡01");
			break;
		case 2:
			selfSprit.SetSprite("气泡02");
			break;
		case 3:
			selfSprit.SetSprite("气泡04");
			break;
		default:
			break;
		}
		
	}
	private void RandomPath()
	{
		float rd=Random.Range(-300,300);
		self.position=new Vector3(rd,-600,-2);
		ipth = new Vector3[10];
		for(int i=0;i<ipth.Length;i++)
		{
			rd=Random.Range(-100,100);
			// Points rise 150 units apart from y -600, so the last one sits at y 750. Each point
			// is shifted sideways by up to 100 from the start x.
			ipth[i]=new Vector3(self.position.x+rd,self.position.y+i*150,self.position.z);
		}
	}
	private void BubbleFly()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.1f,0.1f,1),"time",4f));
		iTween.MoveTo(gameObject,iTween.Hash("path",ipth,"time",4f,"oncomplete","DestorySelf","oncompletetarget",gameObject)); 
	}
	private void DestorySelf()
	{
		this.Recycle();
	}
}
