/*
 * Handles the level-select screen's buttons: hiding the level panel, leaving a level, restarting
 * with the restart count kept, and raising pause and resume through GameEventManager. It reads and
 * resets GameController.instance's panels and counters, and has SelectLevelBtControl on the same
 * object refresh the buttons.
 */
using UnityEngine;

/// <summary>
/// The scene's button handler beside SelectLevelBtControl; scene buttons reach it by SendMessage.
/// </summary>
public class ButtonControl : MonoBehaviour
{
	//选关界面。
	public GameObject levelSelectPanel;

	void Start ()
	{
		GetComponent<SelectLevelBtControl> ().HandleLevelNumBt ();
	}

	//选了关卡，隐藏选关界面。
	public void LevelSelect ()
	{
		levelSelectPanel.SetActive (false);
	}

	//返回选关界面。
	public void BackToLevelSelect ()
	{
		// Finds the running level by its copy's name, such as Level3(Clone) for levelNum 3.
		Destroy (GameObject.Find ("Level" + GameController.instance.levelNum + "(Clone)"));
		GameController.instance.gameOverPanel.gameObject.SetActive (false);
		GameController.instance.passLevelPanel.gameObject.SetActive (false);
		GameController.instance.miniGamePa_Panel.gameObject.SetActive (false);
		GameController.instance.restartNum = 0;
		Time.timeScale = 1;
		levelSelectPanel.SetActive (true);
		GetComponent<SelectLevelBtControl> ().HandleLevelNumBt ();
	}

	//重玩本关，重玩次数加一。
	public void Restart ()
	{
		int num = GameController.instance.levelNum;
		int restartNum = GameController.instance.restartNum + 1;
		// The count is read before BackToLevelSelect zeroes it, then written back one higher.
		BackToLevelSelect ();
		GameController.instance.restartNum = restartNum;
		// Replays the same level by sending LevelOnClick that level's button, levels[num - 1].
		SendMessage ("LevelOnClick", GetComponent<SelectLevelBtControl> ().levels [num - 1]);
	}

	public void Pause ()
	{
		GameEventManager.TriggerGamePause ();
	}

	public void Resume ()
	{
		GameEventManager.TriggerGameResume ();
	}
}
