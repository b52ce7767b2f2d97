/*
 * Builds the whole scene in code before the first frame: camera, controllers, effect prefabs,
 * level-select buttons and thirty-eight level prefabs, with each script's public fields filled in
 * as an inspector would. Build creates objects through Make, turns templates into prefabs with
 * Engine.Prefab, then calls Engine.Load and runs one frame before telling every object it is not
 * paused. Sprites are chosen by name from shared string arrays, so each name must appear in the
 * array its sprite is given. Level(n) picks the layout: level 1 is the circle level, multiples of
 * nine are mini-games, and the rest are fish levels whose fish and monster types cycle with n.
 */
using UnityEngine;

/// <summary>
/// Builds the scene that the scripts expect, as Unity would load it: the objects, names, tags,
/// prefabs, inspector fields and sprite collections, with blank placeholder art. No game rule.
/// </summary>
public static class Scene
{
	// Fish and monsters share one collection: Hero1Light is 2, BabyFishLight 8, SuperFishLight 14.
	static readonly string[] fish = { "Hero1", "ComPoised", "Hero1Light", "ComPoised_Light", "Monster1", "StrongMonster", "BabyFish1", "BabyPoised", "BabyFishLight", "BabyPosied_Light", "DivideMonster", "GrowMonster", "SuperFish1", "SupPoised", "SuperFishLight", "SupPoised_Light", "PosionMonster" };
	static readonly string[] damage = { "20", "Level9GetScore", "Level9LoseScore", "GetArticle" };
	static readonly string[] badges = { "NoBadge", "First Lose", "AwesomeStart", "BattleMaster", "Blowit", "First_aidKit", "Mini_gamemaster", "AllStarsCollected", "SuperFishHero", "BattleBaby" };
	static readonly string[] ui = { "Panel", "Star", "StartButton", "Circle", "FirstAid", "Trap", "Bomb", "Smoke", "气泡01", "气泡02", "气泡04" };
	/// <summary>
	/// Monster looks up entry (int)type here, so entry k is the sprite for the monster type whose
	/// value is k.
	/// </summary>
	static readonly string[] monsterSprites = { "Monster1", "StrongMonster", "DivideMonster", "GrowMonster", "PosionMonster" };
	/// <summary>
	/// Fish looks up entry (int)type here, so the order must follow FishType: Hero, SuperFish,
	/// BabyFish.
	/// </summary>
	static readonly string[] fishSprites = { "Hero1", "SuperFish1", "BabyFish1" };

	public static void Build()
	{
		// Runs before any Make, so every object below is created after the reset.
		Engine.Reset();
		// Tagged MainCamera so Camera.main finds it. At z -10 a ray starts at -10, and a box at z
		// 0 with depth 1 lies 0 - 0.5 + 10 = 9.5 ahead, which passes Raycast's d >= 0 check.
		Make("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject music = Make("EffectMusicController", null, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<EffectMusicController>();
		BuildGameController();
		GameObject sdk = Make("EasySDK", null, 0, 0);
		sdk.AddComponent<EasySDK>().shareimg = new Texture2D(64, 64);
		sdk.AddComponent<Demo>();
		BuildLevelSelect();
		// Left empty here; Show prints its children as level objects.
		Make("PlayBg", null, 0, 0);
		GameObject smoke = Make("ChangetoSmoke", null, 0, 0);
		ChangetoSmoke cs = smoke.AddComponent<ChangetoSmoke>();
		// The ParticleSystem and Renderer share the smoke object, and the two materials are named
		// so Show can print which one is in use.
		cs.ps = smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<Renderer>();
		cs.star = new Material { name = "star" };
		cs.smoke = new Material { name = "smoke" };
		DamageEffect de = Make("DamageEffect", null, 0, 0).AddComponent<DamageEffect>();
		// Each effect is built once and turned into a prefab by Effect, which returns the prefab's
		// transform.
		de.damage = Effect<DamageNum>("Damage", damage, "20");
		de.miniGameDamage = Effect<DamageNum>("MiniGameDamage", damage, "Level9GetScore");
		de.getArticle = Effect<DamageNum>("GetArticle", damage, "GetArticle");
		ExplodeEffect ee = Make("ExplodeEffect", null, 0, 0).AddComponent<ExplodeEffect>();
		ee.star1 = Effect<StarandSmok>("Star1", ui, "Star");
		ee.star2 = Effect<StarandSmok>("Star2", ui, "Star");
		ee.smoke = Effect<StarandSmok>("Smoke", ui, "Smoke");
		for (int i = 1; i <= 3; i++) {
			GameObject bubble = Make("Bubble" + i, null, 0, 0);
			Sprite(bubble, ui, "气泡01");
			bubble.AddComponent<Bubble>();
		}
		// Every object and field is in place before Load and the first Frame are called.
		Engine.Load();
		Engine.Frame();
		// Unity tells the scripts once at launch that the app is not paused.
		foreach (GameObject go in Engine.Objects) {
			go.SendMessage("OnApplicationPause", false, SendMessageOptions.DontRequireReceiver);
		}
	}

	static void BuildGameController()
	{
		GameController gc = Make("GameController", null, 0, 0).AddComponent<GameController>();
		// Panels start inactive, and the texts and stars made as their children are then inactive
		// in the hierarchy too, so Find and Show skip them until the panel is shown.
		gc.gameOverPanel = Panel("GameOverPanel");
		gc.passLevelPanel = Panel("PassLevelPanel");
		gc.levelNumText = Text("LevelNumText", gc.passLevelPanel);
		gc.restartNumText = Text("RestartNumText", gc.passLevelPanel);
		// The three stars sit 100 apart at x -100, 0 and 100 from the panel.
		gc.star1 = Sprite(Make("Star1", gc.passLevelPanel, -100, 0), ui, "Star").transform;
		gc.star2 = Sprite(Make("Star2", gc.passLevelPanel, 0, 0), ui, "Star").transform;
		gc.star3 = Sprite(Make("Star3", gc.passLevelPanel, 100, 0), ui, "Star").transform;
		gc.miniGamePa_Panel = Panel("MiniGamePanel");
		gc.miniGameLevNum = Text("MiniGameLevNum", gc.miniGamePa_Panel);
		gc.getScores = Text("GetScores", gc.miniGamePa_Panel);
		gc.allScores = Text("AllScores", gc.miniGamePa_Panel);
		gc.firstStar = Text("FirstStar", gc.miniGamePa_Panel);
		gc.secondStar = Text("SecondStar", gc.miniGamePa_Panel);
		gc.minigStar1 = Sprite(Make("MiniStar1", gc.miniGamePa_Panel, -100, 0), ui, "Star").transform;
		gc.minigStar2 = Sprite(Make("MiniStar2", gc.miniGamePa_Panel, 0, 0), ui, "Star").transform;
		gc.minigStar3 = Sprite(Make("MiniStar3", gc.miniGamePa_Panel, 100, 0), ui, "Star").transform;
		// Starts on NoBadge at y 400; badges holds every name this sprite can switch to.
		gc.achievemrntName = Sprite(Make("Achievement", null, 0, 400), badges, "NoBadge").transform;
		// The monster template is made with no parent and 0 hp, then turned into a prefab.
		gc.com_Monster = Engine.Prefab(Monster(null, "Monster", MonsterType.Normal, 0, 0, 0));
		// levels[n - 1] holds level n, so index 0 is Level1; the 38 entries match the 38 buttons
		// made in BuildLevelSelect.
		gc.levels = new Transform[38];
		for (int n = 1; n <= 38; n++) {
			gc.levels[n - 1] = Engine.Prefab(Level(n));
		}
		// Each clip is a new AudioClip with only its name set.
		gc.title = Clip("title");
		gc.bomb = Clip("bomb");
		gc.startmusic = Clip("startmusic");
		gc.over = Clip("over");
		gc.collide = Clip("collide");
		gc.bebig = Clip("bebig");
		gc.button = Clip("button");
		gc.ding = Clip("ding");
	}

	// The buttons sit under a child panel, so the SelectLevel object stays active.
	static void BuildLevelSelect()
	{
		GameObject select = Make("SelectLevel", null, 0, 0);
		SelectLevelBtControl sl = select.AddComponent<SelectLevelBtControl>();
		ButtonControl bc = select.AddComponent<ButtonControl>();
		bc.levelSelectPanel = Make("LevelPanel", select.transform, 0, 0);
		// Sliced sprite 2 is the locked background, 16 the open one.
		string[] buttons = new string[17];
		// Unnamed slots are filled with ButtonN so the array has 17 entries and 1Star to 3Star
		// fall at indices 3 to 5.
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i] = "Button" + i;
		}
		buttons[2] = "LockedButton";
		buttons[3] = "1Star";
		buttons[4] = "2Star";
		buttons[5] = "3Star";
		buttons[16] = "OpenButton";
		sl.levels = new tk2dUIItem[38];
		for (int i = 0; i < 38; i++) {
			// Six buttons a row, 96 apart from x -240, with rows 110 apart going down from y 400;
			// i = 7 is row 1, column 1, at (-144, 290).
			GameObject button = Make("Level" + (i + 1) + "Button", bc.levelSelectPanel.transform, -240 + i % 6 * 96, 400 - i / 6 * 110);
			sl.levels[i] = button.AddComponent<tk2dUIItem>();
			// Each background gets the whole buttons array as its collection, so any of the 17
			// names can be picked by index.
			Make("Background", button.transform, 0, 0).AddComponent<tk2dSlicedSprite>().collection = buttons;
			Sprite(Make("Star", button.transform, 0, -30), ui, "Star");
		}
	}

	static Transform Level(int n)
	{
		GameObject level = Make("Level" + n, null, 0, 0);
		// Level 1 has only the hero low on screen and a rotating circle tagged Circle above it,
		// plus the start button.
		if (n == 1) {
			GameObject hero = Make("Hero", level.transform, 0, -300);
			Sprite(hero, fish, "Hero1");
			hero.AddComponent<CircleCollider2D>();
			hero.AddComponent<Rigidbody2D>();
			hero.AddComponent<Hero>();
			level.AddComponent<Level1Control>().hero = hero.transform;
			GameObject circle = Make("Circle", level.transform, 0, 200, "Circle");
			Sprite(circle, ui, "Circle");
			circle.AddComponent<CircleCollider2D>();
			circle.AddComponent<CircleRotation>();
			return level.transform;
		}
		// Levels 9, 18, 27 and 36 are mini-games; only 18 and 36 get two pairs placed in the
		// level, while all four get the pair template.
		if (n % 9 == 0) {
			MiniGameControl mg = level.AddComponent<MiniGameControl>();
			mg.time = Text("Time", level.transform);
			mg.scoreGet = Text("Score", level.transform);
			// The template uses an empty suffix, so its children are plain Fish and Monster.
			mg.miniGameObj = new[] { Engine.Prefab(Pair("MiniGamePair", null, 0, 0, "")) };
			if (n == 18 || n == 36) {
				Pair("Pair1", level.transform, -150, 150, "1");
				Pair("Pair2", level.transform, 150, -150, "2");
			}
		} else {
			level.AddComponent<Level2Control>();
			// Fish type and the second monster's type vary with the level.
			Fish(level.transform, "Fish1", (FishType)((n - 2) % 3), 3, -150, -200);
			Fish(level.transform, "Fish2", FishType.Hero, 2, 150, -200);
			Transform monsters = Make("Monsters", level.transform, 0, 0).transform;
			// Cycles Strong, Divide, Grow, Poison from level 2; level 7 gives (7 - 2) % 4 = 1,
			// Divide. Only a Strong second monster gets 4 hp, the rest 2.
			MonsterType second = new[] { MonsterType.Strong, MonsterType.Divide, MonsterType.Grow, MonsterType.Poison }[(n - 2) % 4];
			Monster(monsters, "Monster1", MonsterType.Normal, 2, -150, 200);
			Monster(monsters, "Monster2", second, second == MonsterType.Strong ? 4 : 2, 150, 200);
			// The first-aid circle is tagged First_Aid and the trap circle Trap, the tags
			// HeroLevel2 reacts to; the bomb gets no circle.
			Item(level.transform, "FirstAid", ArticleType.Normal, "First_Aid", -200, 0);
			Item(level.transform, "Trap", ArticleType.Trap, "Trap", 0, 0);
			Item(level.transform, "Bomb", ArticleType.Bomb, null, 200, 0);
			// The body and collider go on the moving parent, while the Article on its child is
			// flagged isMoving.
			GameObject moving = Make("MovingItem", level.transform, 0, -350);
			moving.AddComponent<Rigidbody2D>();
			moving.AddComponent<CircleCollider2D>();
			moving.AddComponent<ArticleMove>();
			Item(moving.transform, "Item", ArticleType.Normal, "First_Aid", 0, 0).isMoving = true;
			// Each border is tagged with its own name and sits at the level's centre.
			foreach (string border in new[] { "UpBorder", "BottomBorder", "LeftBorder", "RightBorder" }) {
				Make(border, level.transform, 0, 0, border).AddComponent<CircleCollider2D>();
			}
		}
		// The name holds a control character; Show prints it escaped and Find accepts the escaped
		// form.
		Sprite(Make("Level\u001CStartButton", level.transform, 0, -420), ui, "StartButton").gameObject.AddComponent<tk2dUIItem>();
		return level.transform;
	}

	static void Fish(Transform parent, string name, FishType type, int hp, float x, float y)
	{
		// Every fish is tagged Hero1 whatever its type; only the sprite follows the type.
		GameObject go = Make(name, parent, x, y, "Hero1");
		Sprite(go, fish, fishSprites[(int)type]);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		HeroLevel2 h = go.AddComponent<HeroLevel2>();
		h.ft = type;
		h.hp = hp;
	}

	static Transform Monster(Transform parent, string name, MonsterType type, int hp, float x, float y)
	{
		// Tagged Monster, the tag HeroLevel2 requires before it handles a collision.
		GameObject go = Make(name, parent, x, y, "Monster");
		Sprite(go, fish, monsterSprites[(int)type]);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		Monster1 m = go.AddComponent<Monster1>();
		m.mt = type;
		m.hp = hp;
		return go.transform;
	}

	// An item tapped through its box; its circle, off at first, is what touches fish and monsters.
	static Article Item(Transform parent, string name, ArticleType type, string circleTag, float x, float y)
	{
		GameObject go = Make(name, parent, x, y);
		Sprite(go, ui, type == ArticleType.Bomb ? "Bomb" : type == ArticleType.Trap ? "Trap" : "FirstAid");
		// The 60x60 BoxCollider is the kind Physics.Raycast checks, so taps reach the item through
		// it.
		go.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		Article a = go.AddComponent<Article>();
		a.at = type;
		a.tt2d = new Texture2D(4, 4);
		// A null tag, as for the bomb, means no circle and leaves a.Circle unset.
		if (circleTag != null) {
			GameObject circle = Make("Circle", go.transform, 0, 0, circleTag);
			Sprite(circle, ui, "Circle");
			// The circle's collider starts disabled.
			circle.AddComponent<CircleCollider2D>().enabled = false;
			a.Circle = circle.transform;
		}
		return a;
	}

	// A mini-game pair: a fish and a monster, each with a box to tap.
	static Transform Pair(string name, Transform parent, float x, float y, string suffix)
	{
		GameObject pair = Make(name, parent, x, y);
		GameObject f = Make("Fish" + suffix, pair.transform, 0, -30, "Hero1");
		Sprite(f, fish, "Hero1");
		// The 50x50 box is what a tap on the pair's fish or monster hits.
		f.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
		GameObject m = Make("Monster" + suffix, pair.transform, 0, 30, "Monster");
		Sprite(m, fish, "Monster1");
		m.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);
		return pair.transform;
	}

	static Transform Effect<T>(string name, string[] collection, string sprite) where T : Component
	{
		GameObject go = Make(name, null, 0, 0);
		Sprite(go, collection, sprite);
		go.AddComponent<T>();
		return Engine.Prefab(go.transform);
	}

	static Transform Panel(string name)
	{
		GameObject panel = Make(name, null, 0, 0);
		Sprite(panel, ui, "Panel");
		// Inactive from the start, so the panel and everything under it stay hidden until a script
		// shows it.
		panel.SetActive(false);
		return panel.transform;
	}

	static tk2dTextMesh Text(string name, Transform parent)
	{
		return Make(name, parent, 0, 0).AddComponent<tk2dTextMesh>();
	}

	static tk2dSprite Sprite(GameObject go, string[] collection, string sprite)
	{
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.collection = collection;
		s.SetSprite(sprite);
		return s;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// x and y are from the parent's position.
	static GameObject Make(string name, Transform parent, float x, float y, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		// The offset is added to the parent's world position, so Star1 at (-100, 0) under a panel
		// at the origin lands at (-100, 0, 0).
		go.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, y, 0);
		return go;
	}
}
