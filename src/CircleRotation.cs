/*
 * Spins its object about the z axis at 50 degrees per second while a game is running, tracking
 * that state through game events it subscribes to on enable and drops on disable.
 */
using UnityEngine;

public class CircleRotation : MonoBehaviour
{
		private bool isStart;

		private void OnEnable()
		{
			
				GameEventManager.GameStart += GameStart;
				GameEventManager.GameOver += GameOver;
				GameEventManager.LevelPass += LevelPass;
				GameEventManager.GamePause += GamePause;
				GameEventManager.GameResume += GameResume;

		}
	
		private void OnDisable()
		{
				GameEventManager.GameStart -= GameStart;
				GameEventManager.GameOver -= GameOver;
				GameEventManager.LevelPass -= LevelPass;
				GameEventManager.GamePause -= GamePause;
				GameEventManager.GameResume -= GameResume;
		}
	
	
		private void GameStart()
		{
				isStart = true;
		}
	
		private void GameOver()
		{
				isStart = false;
		}
	
		private void GamePause()
		{
				isStart = false;
		}
	
		private void GameResume()
		{
				isStart = true;
		}
	
		private void LevelPass()
		{
				isStart = false;
		}

		void Start ()
		{
	
		}
	
		void Update ()
		{
				if (isStart) {
						transform.Rotate (Vector3.back * Time.deltaTime * 50);
				} else {
						// When stopped, level 1 keeps spinning, so its circle turns even before a
						// start or during a pause.
						if (GameController.instance.levelNum == 1) {
								transform.Rotate (Vector3.back * Time.deltaTime * 50);
						}
				}
				
		}
}
