using UnityEngine;
using System.Collections;

public class StarandSmok : MonoBehaviour
{

		//精灵组件。
		private tk2dSprite sp;
		//每次减少的透明度。
		private Color c;
		//星星旋转的角度。
		private Vector3 angle;

		void OnEnable ()
		{
				//获取精灵组件。
				sp = GetComponent<tk2dSprite> ();
				// A copy taken again from the pool comes back faded; show it whole.
				sp.color = new Color (sp.color.r, sp.color.g, sp.color.b, 1);
				//开始倒数。
				StartCoroutine ("KillTime");
				//每次减少的透明度。
				c = new Color (0, 0, 0, 0.1f);
				//初始化角度。
				angle = new Vector3 (0, 0, 3);
		}
	
		void Update ()
		{
				//每五帧减少一次透明度。
				if (Time.frameCount % 5 == 0) {
						//减少图片的透明度
						sp.color -= c;
				}
				//图片逆时针旋转
				transform.Rotate (angle);
		}
	
		//吧图片放入池中
		private void KillStars()
		{
				//吧图片放入池中
				this.Recycle<StarandSmok> ();
		}
	
		//倒数消失时间
		private IEnumerator KillTime()
		{
				//等待消亡时间。
				yield return new WaitForSeconds (0.3f);
				//把图片放回池中
				KillStars ();
		}
}
