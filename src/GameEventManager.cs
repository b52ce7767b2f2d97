/// <summary>
/// The game's events; scripts subscribe in OnEnable and the Trigger methods raise them.
/// </summary>
public static class GameEventManager
{
	/// <summary>
	/// Handlers take no arguments and return nothing.
	/// </summary>
	public delegate void GameEvent();

	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
	public static event GameEvent LevelPass;
	public static event GameEvent GamePause;
	public static event GameEvent GameResume;
	public static event GameEvent Bomb;

	public static void TriggerGameStart()
	{
		// With no subscriber the event is null, and calling it would throw NullReferenceException,
		// so the check skips the call.
		if (GameStart != null) {
			GameStart();
		}
	}

	public static void TriggerGameOver()
	{
		if (GameOver != null) {
			GameOver();
		}
	}

	public static void TriggerLevelPass()
	{
		if (LevelPass != null) {
			LevelPass();
		}
	}

	/// <summary>
	/// ButtonControl's Pause and Resume raise this event and the next.
	/// </summary>
	public static void TriggerGamePause()
	{
		if (GamePause != null) {
			GamePause();
		}
	}

	public static void TriggerGameResume()
	{
		if (GameResume != null) {
			GameResume();
		}
	}

	public static void TriggerBomb()
	{
		if (Bomb != null) {
			Bomb();
		}
	}
}
