/*
 * Drives the level select screen from a saved table of 38 levels, each row holding an index, an
 * unlocked flag and a star count. Awake loads or seeds the saved string into leve_Pass_Info, and
 * HandleLevelNumBt turns that table into button looks and click handlers. A click spawns the
 * chosen level and hands off to ButtonControl. Game start detaches the level buttons, and game
 * over or level pass both raise the stored stars, unlock the next level, save the table and read
 * it back.
 */
using UnityEngine;

/// <summary>
/// 选关场景按钮控制类。
/// </summary>
public class SelectLevelBtControl : MonoBehaviour
{
		//通关信息文件名称。
		private const string LEVEL_PASS_INFO = "levePassInfo";
		//通关信息内容。
		private const string LEVEL_PASS_VAlUE 
		= "0,1,0,1,0,0,2,0,0,3,0,0,4,0,0,5,0,0,6,0,0,7,0,0,8,0,0,9,0,0,10,0,0,11,0,0,12,0,0,13,0,0,14,0,0,15,0,0,16,0,0,17,0,0,18,0,0,19,0,0,20,0,0,21,0,0,22,0,0,23,0,0,24,0,0,25,0,0,26,0,0,27,0,0,28,0,0,29,0,0,30,0,0,31,0,0,32,0,0,33,0,0,34,0,0,35,0,0,36,0,0,37,0,0";
		//38个按钮。
		public tk2dUIItem[] levels;
		//38个关数。
		public tk2dTextMesh[] levelNum;
		//38个背景图片。
		public tk2dSlicedSprite[] lev_bt_pic;
		//开始游戏按钮。
		private tk2dUIItem levelStarBt;
		//实现存储关卡信息的二维数组。
		public int[,] leve_Pass_Info;

		private void Awake()
		{
				//实现存储关卡信息的数组，每小一个关卡。
				leve_Pass_Info = new int[38 , 3];
				SSWPrefs.Init("YOUR_GAME_ID");
				//通关信息存在则处理选关标签用到的数据，否则初始化存储通关信息的文件后处理选关。
				if (SSWPrefs.HasKey(LEVEL_PASS_INFO)) {
						ReadleLevelPassInfo();
				} else {
						//这里设置的是初始的通关信息，只有第一关可用。
						SSWPrefs.SetString (LEVEL_PASS_INFO, LEVEL_PASS_VAlUE);
						ReadleLevelPassInfo();
				}
		}

		void Start ()
		{
		}
	
		private void OnEnable()
		{
				//游戏开始事件
				GameEventManager.GameStart += GameStart;
				//游戏结束事件
				GameEventManager.GameOver += GameOver;
				//关卡通关事件
				GameEventManager.LevelPass += LevelPass;
		}
	

		private void OnDisable()
		{
				GameEventManager.GameStart -= GameStart;
				GameEventManager.GameOver -= GameOver;
				GameEventManager.LevelPass -= LevelPass;
		}
	

	
			#region  Event handler
		//游戏开始事件，关卡按钮是不可用。
		private void GameStart()
		{
				// Detaching every button stops levels from being chosen during play;
				// HandleLevelNumBt attaches them again.
				foreach (tk2dUIItem level in levels) {
						level.OnClickUIItem -= LevelOnClick;
				}
		}
	
		//游戏结束，根据通关存储信息重设通关信息，
		//然后处理选关场景关卡按钮。
		private void GameOver()
		{
				ReviseInfo ();
				ReadleLevelPassInfo ();
		}
	
		//游戏通关，根据通关存储信息重设通关信息，
		//然后处理选关场景关卡按钮。
		private void LevelPass()
		{
				ReviseInfo ();
				ReadleLevelPassInfo ();
		}
	
		#endregion
	
	
		/// <summary>
		/// 关数按钮触发事件。
		/// </summary>
		/// <param name='t'>
		/// T.
		/// </param>
		private void LevelOnClick(tk2dUIItem t)
		{
				//获取点击的按钮。
				int num = 1;
				// The button's position in levels gives the level number; if t is not found, num
				// stays 1.
				for (int i = 0; i < levels.Length; i++) {
						if (levels [i].Equals (t)) {
								num = i + 1;
						}
				}
				//修改数据中心的关数。
				GameController.instance.levelNum = num;
				//根据选择的关数生成对应的关数预制物体并修改名称。
				Transform[] levelsTemp = GameController.instance.levels;
				Instantiate (levelsTemp [num - 1]);
				// The clone is found by name, so this depends on the prefab being named Level plus
				// its number.
				Transform LevelTemp = GameObject.Find ("Level" + num + "(Clone)").transform;
				LevelTemp.parent = GameObject.Find ("PlayBg").transform;
				//隐藏选关场景，显示游戏场景。
				GetComponent<ButtonControl> ().LevelSelect ();
				//除第一关外都要添加开始按钮。
				if (num != 1) {
						levelStarBt = GameObject.Find ("Level\u001CStartButton").GetComponent<tk2dUIItem> ();
						levelStarBt.OnClick += LevelStartBtOnClick;
				}
		}
	
		//开始游戏按钮触发事件，只要显示游戏开始事件。
		private void LevelStartBtOnClick()
		{
				//隐藏开始游戏按钮。
				levelStarBt.gameObject.SetActive (false);
				//显示游戏开始事件。
				GameEventManager.TriggerGameStart ();
		}
	
		/// <summary>
		/// 处理选关标签。
		/// </summary>
		public void HandleLevelNumBt()
		{
				//遍历处理38个关数按钮。
				for (int i = 0; i < levels.Length; i++) {
						//获取按钮背景图片。
						tk2dSlicedSprite backGround = levels [i].transform.GetChild (0).GetComponent<tk2dSlicedSprite> ();
						//获取按钮象星星一样的小图片。
						Transform star = levels [i].transform.GetChild (1);
						//leve_Pass_Info[i, 1]是零代表没通关。
						if (leve_Pass_Info [i, 1] == 0) {
								//显示灰色背景图。
								backGround.SetSprite (2);
								//隐藏星星样小图片。
								star.gameObject.SetActive (false);
						}
						//否则代表已经通关。
						else {
								//显示背景图。
								backGround.SetSprite (16);
								//注册关数按钮触发事件。
								levels [i].OnClickUIItem -= LevelOnClick;
								// Removing before adding keeps one handler per button however
								// often this runs.
								levels [i].OnClickUIItem += LevelOnClick;
								//显示星星样小图片。
								star.gameObject.SetActive (true);
								//根据处理通关星级。
								switch (leve_Pass_Info [i, 2]) {
								// Star counts 1 to 3 replace the plain unlocked background; any
								// other value keeps sprite 16.
								case 1:
										backGround.SetSprite ("1Star");
										break;
								case 2:
										backGround.SetSprite ("2Star");
										break;
								case 3:
										backGround.SetSprite ("3Star");
										break;
								default:
										break;
								}
						}
				}
		}
	
		/// <summary>
		/// 读取通关存储信息,并把信息存储到数组中。
		/// </summary>
		public void ReadleLevelPassInfo()
		{
				//读取通关存储信息。
				string readInfo = SSWPrefs.getString(LEVEL_PASS_INFO);
				//把通关信息转换成字符串数组。
				string[] records = readInfo.Split(',');
				//获取通关信息字符串数组长度。
				int recordsLength = records.Length;
				//实现存储通关存储信息的数组的大小。
				int i = leve_Pass_Info.GetLength(0);
				int j = leve_Pass_Info.GetLength(1);
				//用下标下标处理通关信息字符串数组的下标不大于它的长度。
				int k = 0;
				//遍历38个关卡把通关存储信息转换出int存储到数据中心。
				for (int m = 0; m < i; m++) {
						for (int n = 0; n < j; n++) {
								// int.Parse throws on a non-numeric record; k stops at the last
								// record, so a short string fills the remaining cells with its
								// final value.
								leve_Pass_Info [m, n] = int.Parse (records [k]);
								if (k < recordsLength - 1) {
										k++;
								}
						}
				}
		}
	
		/// <summary>
		/// 游戏结束后，修改存储通关信息文件。
		/// </summary>
		private void ReviseInfo()
		{
				//获取游戏刚刚结束的关数。
				int num = GameController.instance.levelNum;
				//获取游戏刚刚获得的星数。
				int starNum = GameController.instance.starNum;
				//修改存储通关信息的数组。
				if (leve_Pass_Info [num - 1, 2] < starNum) {
						leve_Pass_Info [num - 1, 2] = starNum;
				}
				//当不是第38关的时候，该关下一关也改为通关。
				if (num != 38) {
						leve_Pass_Info [num, 1] = 1;
				}
				//保存存储通关信息的数组。
				SaveLevelPassInfo ();
		}
	
		/// <summary>
		/// 保存存储通关信息的数组。
		/// </summary>
		private void SaveLevelPassInfo()
		{
				//需要保存的字符串。
				string save = string.Empty;
				//获取数组的行数和列数。
				int i = leve_Pass_Info.GetLength (0);
				int j = leve_Pass_Info.GetLength (1);
				//遍历数组拼凑字符串。
				for (int m = 0; m < i; m++) {
						for (int n = 0; n < j; n++) {
								// Only the last cell skips the comma, giving the same
								// comma-separated layout that ReadleLevelPassInfo splits.
								if (m == i - 1 && n == j - 1) {
										save += leve_Pass_Info [m, n];
								} else {
										save += leve_Pass_Info [m, n] + ",";
								}       
						}
				}
				//把文件中的通关信息替换。
				if (SSWPrefs.HasKey(LEVEL_PASS_INFO)) {
						SSWPrefs.SetString (LEVEL_PASS_INFO, save);
				}
		}
}
