using UnityEngine;

/// <summary>
/// 伤害数字特效。
/// </summary>
public class DamageEffect : MonoBehaviour
{
		/// <summary>
		/// The damage and miniGameDamage pools are made in Start; getArticle gets no pool here.
		/// </summary>
		public Transform damage;
		public Transform miniGameDamage;
		public Transform getArticle;
		private Transform damageTemp;
	
		void Start ()
		{
				//吧数字放到池中。
				damage.CreatePool ();
				miniGameDamage.CreatePool ();
		}
	
		/// <summary>
		/// 生成得到物体的数字。
		/// </summary>
		/// <param name='position'>
		/// Position.
		/// </param>
		public void GetArticleEffect (Vector3 position)
		{
				//从池中取出伤害图片。	
				damageTemp=getArticle.Spawn(position);
				//显示伤害特效。
				ShowDamage ();
		}
		
		/// <summary>
		/// 生成迷你游戏伤害。
		/// </summary>
		/// <param name='position'>
		/// Position.
		/// </param>
		/// <param name='num'>
		/// Number.
		/// </param>
		public void MiniGameCreateDamage (Vector3 position,int num)
		{
			//从池中取出伤害图片。	
			damageTemp=miniGameDamage.Spawn(position);
			// A value of -1 shows the level 9 lose sprite; any other value shows the prefab's sprite.
			if(num==-1){
				damageTemp.GetComponent<tk2dSprite>().SetSprite("Level9LoseScore");
			}else{
				damageTemp.GetComponent<tk2dSprite>().SetSprite(miniGameDamage.GetComponent<tk2dSprite>().spriteId);
			}
			//显示伤害特效。
			ShowDamage ();
		}
		
		/// <summary>
		/// 生成伤害。
		/// </summary>
		/// <param name='position'>
		/// Position.
		/// </param>
		/// <param name='num'>
		/// Number.
		/// </param>
		public void CreateDamage (Vector3 position, int num)
		{
				//从池中取出伤害图片。
				damageTemp = damage.Spawn (position);
				//修改伤害图片对应的数字。
				damageTemp.GetComponent<tk2dSprite> ().SetSprite (num + string.Empty);
				//显示伤害特效。
				ShowDamage ();
		}
	
		//伤害特效。
		private void ShowDamage ()
		{
				//移动特效。
				iTween.MoveBy (damageTemp.gameObject, iTween.Hash ("amount", new Vector3 (0, 20, 0), "time", 0.2f));
		}
	
}
