using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with its saved progress in a fresh folder, and plays it
/// through the host's actions.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("SSWPREFS_DIR", folder);
		Console.SetOut(output);
	}

	protected string PrefsFile
	{
		get { return Path.Combine(folder, "YOUR_GAME_ID.prefs"); }
	}

	// Starts the program anew, as a new process would: no handlers left from the last run.
	protected void Start(bool allOpen = false)
	{
		if (allOpen) {
			File.WriteAllText(PrefsFile, "levePassInfo=" + string.Join(",", Enumerable.Range(0, 38).Select(i => i + ",1,0")));
		}
		foreach (FieldInfo f in typeof(GameEventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) {
			f.SetValue(null, null);
		}
		UnityEngine.Random.seed = 1;
		Scene.Build();
	}

	// Opens level n from the select screen and, past level 1, presses its start button.
	protected void Play(int n)
	{
		Do("click Level" + n + "Button");
		if (n != 1) {
			Do("click Level\\u001CStartButton");
		}
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines) {
			Host.Do(line);
		}
	}

	protected int Count(string text)
	{
		return output.ToString().Split('\n').Count(l => l.Trim() == text);
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	protected GameObject Find(string path)
	{
		return Host.Find(path);
	}

	protected T Get<T>(string path) where T : Component
	{
		return Host.Find(path).GetComponent<T>();
	}

	protected string Sprite(string path)
	{
		tk2dBaseSprite s = Get<tk2dBaseSprite>(path);
		return s.collection[s.spriteId];
	}

	protected string Text(string path)
	{
		return Get<tk2dTextMesh>(path).text;
	}

	protected int Hp(string path)
	{
		HeroLevel2 fish = Get<HeroLevel2>(path);
		return fish != null ? fish.hp : Get<Monster1>(path).hp;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}
}
