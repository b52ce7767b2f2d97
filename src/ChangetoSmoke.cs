/*
 * Moves one shared ParticleSystem to a 2D point at z -1.2 and restarts it as either a yellow star
 * burst or a white smoke puff by swapping color and material; Vectory keeps replaying the star
 * burst at random points.
 */
using UnityEngine;
using System.Collections;

public class ChangetoSmoke : MonoBehaviour
{

		public ParticleSystem ps;

		public Material star;

		public Material smoke;
	
		public void CreatStar(Vector2 pos)
		{
				ps.Stop ();
				ps.startColor = Color.yellow;
				ps.transform.position = new Vector3(pos.x,pos.y,-1.2f);
				ps.renderer.material = star;
				// Clear drops leftover particles so the star burst starts fresh; the smoke path
				// skips this.
				ps.Clear ();
				ps.Play ();
	
		}
	
		public void CreatSmoke(Vector2 pos)
		{
				ps.Stop ();
				ps.transform.position = new Vector3(pos.x,pos.y,-1.2f);
				ps.startColor = Color.white;
				ps.renderer.material = smoke;
				ps.Play ();
	
		}
	
		public IEnumerator Vectory()
		{
				while (true) {
						float x=Random.Range(-250,250);
						float y=Random.Range(-200,200);
						ps.transform.position=new Vector3(x,y,-2.1f);
						ps.Stop ();
						ps.startColor = Color.yellow;
						ps.renderer.material = star;
						ps.Clear ();
						ps.Play ();
						yield return new WaitForSeconds(0.6f);
				}
		}
	

}
