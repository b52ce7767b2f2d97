using UnityEngine;
using System.Collections;

public class DamageNum : MonoBehaviour
{
		//每次减少的透明度。
		private Color c;
		//精灵组件。
		private tk2dSprite sp;

		void OnEnable ()
		{
				//获取精灵组件。
				sp = GetComponent<tk2dSprite> ();
				// A copy taken again from the pool comes back faded; show it whole.
				sp.color = new Color (sp.color.r, sp.color.g, sp.color.b, 1);
				//初始化每次减少的透明度。
				c = new Color (0, 0, 0, 0.1f);
				//向上移动。
				iTween.MoveBy (gameObject, iTween.Hash ("amount", new Vector3 (0, 20, 0), "time", 0.3f, "easetype", iTween.EaseType.linear));
				//开始倒数毁灭时间。
				StartCoroutine ("DestoryDamage");
		}
	
		void Update ()
		{
				//每五帧减少一次透明度。
				if (Time.frameCount % 5 == 0) {
						sp.color -= c;
				}
		}
	
		/// <summary>
		/// 倒数毁灭时间。
		/// </summary>
		/// <returns>
		/// The destory damage.
		/// </returns>
		private IEnumerator DestoryDamage()
		{
				// The wait equals the 0.3 s rise, so the number goes back to the pool as the move
				// ends.
				yield return new WaitForSeconds (0.3f);
				//毁灭伤害
				this.Recycle<DamageNum> ();
		}
}
