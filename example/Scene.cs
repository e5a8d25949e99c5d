// Builds the game's one scene in code, as Unity's scene load would: every object under an inactive
// root, wired, then the roots that start active are activated. Art and sound are blank
// placeholders (a name and a size); the stage layout is one plain layout used for all 18 stages.
using System.Collections.Generic;
using System.Linq;
using Batch;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class GameScene
{
	public const string GameId = "com.zalretec.waterga";

	/// <summary>
	/// Sizes are world units at 100 pixels per unit with a centred pivot: Art("Ball", 0.5f, 0.5f)
	/// makes a 50 by 50 texture whose sprite is 0.5 units across.
	/// </summary>
	static Sprite Art(string name, float width, float height)
	{
		Sprite sprite = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// A null parent makes a root, which starts inactive so none of its components wakes before the
	/// scene is wired; Build lets Host.Load switch on the roots meant to start active.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, Sprite sprite = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		else go.transform.parent = parent;
		// Set after the parent, since parenting keeps the world position; x and y are therefore
		// relative to the parent.
		go.transform.localPosition = new Vector3(x, y, 0);
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = sprite;
		if (parent != null && !active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Sprite and box collider of one size, both named after the button; with trigger the collider
	/// reports overlaps instead of blocking.
	/// </summary>
	static GameObject Button(string name, Transform parent, float x, float y, float width, float height, bool trigger = false)
	{
		GameObject go = Make(name, parent, x, y, Art(name, width, height));
		go.AddComponent<BoxCollider2D>().isTrigger = trigger;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>
	/// Makes count objects in a row, numbered from 1 and step apart, all with the sprite name
	/// given: Children(t, "Star", 3, -0.3f, -0.3f, 0.3f, ...) gives Star1 to Star3 at x -0.3, 0 and
	/// 0.3.
	/// </summary>
	static Transform[] Children(Transform parent, string name, int count, float x, float y, float step, float width, float height)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + (i + 1), parent, x + i * step, y, Art(name, width, height)).transform).ToArray();
	}

	/// <summary>Builds the scene, activates it and runs its first frame; the roots MenuScreen,
	/// LevelScreen, MainGame and the guide screen (Tutorial) start inactive.</summary>
	public static void Build()
	{
		var active = new List<GameObject>();

		GameObject camera = Make("Main Camera", null);
		Add<Camera>(camera).orthographicSize = 5;
		camera.transform.position = new Vector3(0, 0, -10);

		// z 5 puts it behind the start screen at 4 and everything at 0, with the camera at z -10
		// looking along +z.
		GameObject menuBG = Make("BG", null, 0, 0, Art("MenuBackground", 5.6f, 10));
		menuBG.transform.localPosition = new Vector3(0, 0, 5);
		GameObject manager = Make("ScreenManager", null);
		GameObject gameCenter = Make("GameCenter", null);
		Add<GameCenter>(gameCenter);

		// Story: the intro panels, transparent until they fade in.
		GameObject story = Make("Story", null);
		Story intro = Add<Story>(story);
		intro.sprite = Enumerable.Range(0, 3).Select(i => Make("Panel" + (i + 1), story.transform, 0, 3 - 3 * i, Art("Panel" + (i + 1), 5, 2.8f)).transform).ToArray();
		foreach (Transform panel in intro.sprite) panel.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

		// Sound and music toggles, outside the menu so they keep running.
		AudioClip[] audios = new[] { ("Menu", 60f), ("Game", 60f), ("Hit", 0.2f), ("Lose", 1f), ("Spike", 0.5f), ("Red", 0.3f) }
			.Select(a => AudioClip.Create(a.Item1, (int)(a.Item2 * 44100), 1, 44100, false)).ToArray();
		Sprite soundOn = Art("SoundOn", 0.6f, 0.6f), soundOff = Art("SoundOff", 0.6f, 0.6f), musicOn = Art("MusicOn", 0.6f, 0.6f), musicOff = Art("MusicOff", 0.6f, 0.6f);
		var toggles = new List<GameObject>();
		foreach ((string name, float x) in new[] { ("Sound", 1.4f), ("Music", 2.2f) })
		{
			GameObject toggle = Make(name, null, x, -4.4f);
			Add<SpriteRenderer>(toggle);
			Add<BoxCollider2D>(toggle).size = new Vector2(0.6f, 0.6f);
			SoundManager sound = Add<SoundManager>(toggle);
			sound.SoundOn = soundOn; sound.SoundOff = soundOff; sound.MusicOn = musicOn; sound.MusicOff = musicOff;
			sound.Audios = audios;
			toggles.Add(toggle);
		}

		// The menu.
		GameObject menu = Make("MenuScreen", null);
		Add<MenuButton>(Make("startScreen", menu.transform, 0, 0, Art("startScreen", 5.6f, 10)));
		menu.transform.Find("startScreen").localPosition = new Vector3(0, 0, 4);
		foreach ((string name, float y) in new[] { ("Start", 1f), ("Guide", -0.5f), ("Score", -2f) })
		{
			MenuButton button = Add<MenuButton>(Button(name, menu.transform, 0, y, 1.6f, 0.6f));
			// Each button holds all three On/Off pairs and starts on the Off sprite named after
			// it, such as StartOff.
			button.GetComponent<SpriteRenderer>().sprite = Art(name + "Off", 1.6f, 0.6f);
			button.StartOn = Art("StartOn", 1.6f, 0.6f); button.StartOff = Art("StartOff", 1.6f, 0.6f);
			button.GuideOn = Art("GuideOn", 1.6f, 0.6f); button.GuideOff = Art("GuideOff", 1.6f, 0.6f);
			button.ScoreOn = Art("ScoreOn", 1.6f, 0.6f); button.ScoreOff = Art("ScoreOff", 1.6f, 0.6f);
			button.BG = menuBG.transform;
			Add<ButtonEffect>(button.gameObject);
		}
		GameObject hide = Button("MenuHide", menu.transform, -2, -4.2f, 0.7f, 0.7f);
		hide.transform.localPosition = new Vector3(-2, -4.2f, -0.1f);
		MenuHideDisplay display = Add<MenuHideDisplay>(hide);
		display.CenterBtn = Make("Arrow", hide.transform, 0, 0, Art("Arrow", 0.4f, 0.4f)).transform;
		display.FrameBtn = Make("Frame", hide.transform, 0, -1.28f, Art("Frame", 0.8f, 2.5f)).transform;
		display.FrameBtn.localPosition = new Vector3(0, -1.28f, 0.2f);
		// Rate and More are children of the menu, not of MenuHide, placed below it in its column
		// at x -2.
		display.Button = new[] { ("Rate", -3.2f), ("More", -2.3f) }.Select(b =>
		{
			GameObject go = Button(b.Item1, menu.transform, -2, b.Item2, 0.6f, 0.6f);
			Add<MenuButton>(go);
			return go.transform;
		}).ToArray();

		// The guide screen, named Tutorial as ScreenManager looks it up.
		GameObject guide = Make("Tutorial", null);
		Add<MenuButton>(Make("GuideText", guide.transform, 0, 1, Art("GuideText", 5, 5)));
		MenuButton gotit = Add<MenuButton>(Button("Gotit", guide.transform, 0, -3.5f, 1.6f, 0.6f));
		gotit.GotitOn = Art("GotitOn", 1.6f, 0.6f); gotit.GotitOff = Art("GotitOff", 1.6f, 0.6f);

		// Level selection: a map of tiles made from an inactive template.
		GameObject levels = Make("LevelScreen", null);
		LevelSelection selection = Add<LevelSelection>(levels);
		// The stage count is the row count of Goal.GoalUnlock, as is main.Stage's length, so the
		// map and the game agree.
		selection.NumberOfStages = Goal.GoalUnlock.GetLength(0);
		selection.Map = Make("Map", levels.transform).transform;
		GameObject sample = Button("Sample", selection.Map, 0, 0, 1, 0.8f);
		// Deactivated before its component, label and stars are added, so none of them wakes;
		// Sample is only a template.
		sample.SetActive(false);
		selection.Sample = sample.transform;
		LevelObject tile = Add<LevelObject>(sample);
		tile.MouseDown = Art("TileDown", 1, 0.8f); tile.MouseUp = Art("TileUp", 1, 0.8f);
		tile.BG = menuBG.transform;
		Add<TextMesh>(Make("Label", sample.transform));
		tile.Stars = Children(sample.transform, "Star", 3, -0.3f, -0.3f, 0.3f, 0.25f, 0.25f);
		foreach ((string name, bool left) in new[] { ("Prev", true), ("Next", false) })
		{
			GameObject page = Button(name, levels.transform, 0, -2.6f, 0.6f, 0.6f);
			GameScreenFix fix = Add<GameScreenFix>(page);
			fix.OnLeftSide = left; fix.MarginX = 0.1f;
		}
		Button("Back", levels.transform, 0, -3.8f, 1.2f, 0.6f);
		// Looks the three buttons up by name, so they must stay direct children of LevelScreen
		// named Prev, Next and Back; a missing one makes Find return null and this line throw.
		foreach (LevelButton pageButton in new[] { "Prev", "Next", "Back" }.Select(n => Add<LevelButton>(levels.transform.Find(n).gameObject)))
		{
			pageButton.LevelScreen = levels.transform;
			pageButton.Map = selection.Map;
		}
		foreach (Transform box in Children(levels.transform, "Box", 2, 0, 0, 0, 0.3f, 0.3f)) Add<LevelBoxEffect>(box.gameObject);
		GameObject drop = Make("Drop", levels.transform, 1.8f, 0, Art("Drop", 0.2f, 0.3f));
		Add<Animator>(drop);
		Add<FallingWaterEffect>(drop).sprite = Art("Drop", 0.2f, 0.3f);

		BuildGame(out GameObject game);

		ScreenManager screens = Add<ScreenManager>(manager);
		screens.Screens = new[] { menu.transform, levels.transform, game.transform, guide.transform };

		// Ads, the offer plug-in and the promotions.
		GameObject ads = Make("AD_Controller", null);
		AD_Controller controller = Add<AD_Controller>(ads);
		controller.BatchPlugin = Add<BatchPlugin>(ads);
		controller.text1 = Add<Text>(Make("Message", ads.transform));
		controller.text1.enabled = false;
		GameObject cross = Make("CrossPromote", null);
		Add<CrossPromote>(cross).AD = controller;
		controller.promote = cross;

		GameObject back = Make("BackPromote", null);
		BackPromote promote = Add<BackPromote>(back);
		// Carrying this game's id lets the promotion lists pass over its own entry.
		promote.currentid = GameId;
		promote.panel = Make("Panel", back.transform, 0, 0, Art("PromotePanel", 5, 6));
		promote.panel.transform.localPosition = new Vector3(0, 0, -1);
		promote.text1 = Add<Text>(Make("Title", promote.panel.transform, 0, 2.2f));
		promote.text2 = Add<Text>(Make("Des", promote.panel.transform, 0, -1.2f));
		foreach ((string name, float x, float y, float size) in new[] { ("ticon", 0f, 0.5f, 1.5f), ("download", -1f, -2.2f, 0.8f), ("exit", 1f, -2.2f, 0.8f) })
			Add<BackPromoteButton>(Button(name, promote.panel.transform, x, y, size, size)).backpromote = promote;
		promote.icon = promote.panel.transform.Find("ticon").gameObject;
		promote.panel.SetActive(false);

		// Scenery seen over every screen.
		GameObject effect = Make("Effect", null);
		foreach (Transform bubble in Children(effect.transform, "Bubble", 2, -1, -3, 2, 0.3f, 0.3f))
		{
			Add<Animator>(bubble.gameObject);
			Add<Bubble>(bubble.gameObject);
		}

		// MenuScreen, LevelScreen, MainGame and Tutorial are left out, so they stay inactive after
		// loading.
		active.AddRange(new[] { camera, menuBG, manager, gameCenter, story });
		active.AddRange(toggles);
		active.AddRange(new[] { ads, cross, back, effect });
		Host.Load(active.ToArray());
		Host.Frame();
	}

	static void BuildGame(out GameObject game)
	{
		game = Make("MainGame", null);
		MainGame main = Add<MainGame>(game);
		main.Speed = 2;
		main.Platform = Enumerable.Range(1, 6).Select(i => Art("Platform" + i, 1, 0.5f)).ToArray();

		GameObject background = Make("Background", game.transform);
		Background tiles = Add<Background>(background);
		tiles.BG01 = Make("BG01", background.transform, 0, 0, Art("GameBackground", 6, 10)).transform;
		// Each second piece starts one width from the first: BG02 6 to the right, Cloud02 3 to the
		// right, WaterStrip2 6 to the left, so each pair joins without a gap.
		tiles.BG02 = Make("BG02", background.transform, 6, 0, Art("GameBackground", 6, 10)).transform;
		main.Background = background.transform;
		Clouds clouds = Add<Clouds>(Make("Clouds", game.transform));
		clouds.Speed = 0.3f;
		clouds.Cloud01 = Make("Cloud01", clouds.transform, 0, 1, Art("Cloud", 3, 1)).transform;
		clouds.Cloud02 = Make("Cloud02", clouds.transform, 3, 1, Art("Cloud", 3, 1)).transform;
		WaterEffect water = Add<WaterEffect>(Make("WaterStrip", game.transform, 0, -4.2f, Art("WaterStrip", 6, 0.6f)));
		water.Speed = 0.5f;
		water.Duplicate = Make("WaterStrip2", game.transform, -6, -4.2f, Art("WaterStrip", 6, 0.6f)).transform;

		// The stages: one plain layout, with enough gems for each stage's third goal.
		main.Stage = new Transform[Goal.GoalUnlock.GetLength(0)];
		for (int s = 0; s < main.Stage.Length; s++)
		{
			Transform stage = Make("Stage" + (s + 1), game.transform, 0, 0, null, false).transform;
			main.Stage[s] = stage;
			Add<BoxCollider2D>(Make("obs1", stage, 1.5f, -2, main.Platform[0]));
			// Platforms are 1 by 0.5, stretched by scale: obs1 spans -1.5 to 4.5, obs2 6 to 26.5,
			// and obs3 rests on obs2's top at -1.75.
			stage.Find("obs1").localScale = new Vector3(6, 1, 1);
			Add<BoxCollider2D>(Make("obs2", stage, 16.25f, -2, main.Platform[0]));
			stage.Find("obs2").localScale = new Vector3(20.5f, 1, 1);
			Add<BoxCollider2D>(Make("obs3", stage, 12, -1.5f, main.Platform[0]));
			stage.Find("obs3").localScale = new Vector3(0.4f, 1, 1);
			// The 1.5 wide tagg at 5.25 exactly fills the gap between obs1 and obs2, from 4.5 to
			// 6.
			GameObject hole = Make("Hole", stage, 5.25f, -2.5f);
			Button("tagg", hole.transform, 0, 0, 1.5f, 0.3f, true);
			Button("water", hole.transform, 7, -0.4f, 30, 0.2f, true);
			int gems = Goal.GoalUnlock[s, 2];
			// Gems are spread from x 1 up to below 18, short of the Portal at 20: with 4 gems, x
			// is 1, 5.25, 9.5 and 13.75; a count of 0 makes none.
			for (int i = 0; i < gems; i++) Button("dim" + (i + 1), stage, 1 + 17f * i / gems, 0.4f, 0.15f, 4, true);
			Make("flag", stage, 0, -1.2f, Art("Flag", 0.3f, 0.6f));
			Button("Portal", stage, 20, 0, 0.5f, 4, true);
			Make("Complete", stage, 22, 0, Art("Complete", 0.5f, 0.5f));
		}

		GameObject player = Make("Player", game.transform);
		PlayerController controller = Add<PlayerController>(player);
		controller.MoveSpeed = 2;
		controller.JumpSpeed = 8;
		Add<BoxCollider2D>(player).size = new Vector2(0.4f, 0.4f);
		controller.Ball = Make("Ball", player.transform, 0, 0, Art("Ball", 0.5f, 0.5f)).transform;
		Add<Animator>(controller.Ball.gameObject);
		main.Player = player.transform;

		GameObject spikes = Make("Spikes", game.transform, 0, 0, Art("Spikes", 0.5f, 10));
		Button("spikes", spikes.transform, 0, 0, 0.5f, 10, true);
		main.Spikes = spikes.transform;

		GameObject board = Make("ScoreBoard", game.transform, 0, 0, Art("ScoreBoard", 2, 1));
		Add<Scoreboard>(board);
		main.ScoreBoard = board.transform;
		main.CurrentScore = Make("CurrentScore", board.transform, -0.4f, 0).transform;
		main.HighScore = Make("HighScore", board.transform, 0.4f, 0).transform;
		main.StageLable = Make("StageLabel", board.transform, 0, -0.7f).transform;
		foreach (Transform label in new[] { main.CurrentScore, main.HighScore, main.StageLable }) Add<TextMesh>(label.gameObject);
		main.Unlock = Children(board.transform, "Unlock", 3, -0.6f, 0.7f, 0.6f, 0.4f, 0.4f);
		foreach (Transform star in main.Unlock) Add<UnlockEffect>(star.gameObject);

		// The result screen.
		Sprite Sprite(string name) => Art(name, 1.4f, 0.6f);
		main.Over = Sprite("Over"); main.Complete = Sprite("Complete");
		main.RetryOn = Sprite("RetryOn"); main.RetryOff = Sprite("RetryOff");
		main.NextOn = Sprite("NextOn"); main.NextOff = Sprite("NextOff");
		main.MenuOn = Sprite("MenuOn"); main.MenuOff = Sprite("MenuOff");
		GameObject over = Make("GameOver", game.transform, 0, 0, Art("ResultPanel", 5, 7), false);
		GameOver result = Add<GameOver>(over);
		Make("Title", Make("UI", over.transform, 0, 2.5f).transform, 0, 0, Sprite("Title"));
		result.Title = Make("Sign", over.transform, 0, 1.8f, Sprite("Sign")).transform;
		result.LostSign = Make("LostSign", over.transform, 0, 0.8f, Sprite("LostSign")).transform;
		result.Stars = Children(over.transform, "Star", 3, -1, 1, 1, 0.6f, 0.6f);
		result.WinSprite = Sprite("Win"); result.LostSprite = Sprite("Lost");
		GameOver retry = Add<GameOver>(Button("Retry", over.transform, -1, -2, 1.4f, 0.6f));
		GameOver quit = Add<GameOver>(Button("Menu", over.transform, 1, -2, 1.4f, 0.6f));
		quit.MenuOn = main.MenuOn; quit.MenuOff = main.MenuOff;
		quit.GetComponent<SpriteRenderer>().sprite = main.MenuOff;
		main.StageLable2 = Make("StageLabel", over.transform, 0, 3.2f).transform;
		Add<TextMesh>(main.StageLable2.gameObject);
		main.LostGame = over.transform;

		// The pause overlay, holding the in-game tutorial.
		GameObject pause = Make("Pause", game.transform, 0, 0, Art("PauseOverlay", 5.6f, 10), false);
		main.Pause = pause.transform;
		GameObject lesson = Make("GameTutorial", pause.transform);
		Tutorial tutorial = Add<Tutorial>(lesson);
		tutorial.Text = Children(lesson.transform, "Text", 4, 0, 2, 0, 4, 1);
		tutorial.RightHand = Make("RightHand", lesson.transform, 0, -1, Art("Hand", 0.5f, 0.5f)).transform;
		tutorial.LeftHand = Make("LeftHand", lesson.transform, 0, -1, Art("Hand", 0.5f, 0.5f)).transform;
		tutorial.Ball = Make("Ball", lesson.transform, 0, 0, Art("Ball", 0.5f, 0.5f)).transform;
		tutorial.Water = Make("Water", lesson.transform, 0.8f, 0.5f, Art("Drop", 0.2f, 0.3f)).transform;
		tutorial.Tagg = Make("Tagg", lesson.transform, 1.5f, 0, Art("Tagg", 0.4f, 0.4f)).transform;
		tutorial.End = Make("End", lesson.transform, 1, 0, Art("Portal", 0.5f, 1)).transform;
		tutorial.Label = Make("Label", lesson.transform, 0, 3, Art("TutorialLabel", 3, 0.6f)).transform;
		// Every part of the in-game tutorial starts hidden, though GameTutorial itself stays
		// active under the inactive Pause.
		foreach (Transform part in Host.Children(lesson.transform)) part.gameObject.SetActive(false);

		// Water drops and mice are copied from these inactive templates.
		GameObject random = Make("RandObject", game.transform);
		main.RandObject = random.transform;
		main.Mouse = Make("MouseTemplate", random.transform, 0, -1.6f, Art("Mouse", 0.4f, 0.3f)).transform;
		main.FallingWater = Make("WaterTemplate", random.transform, 0, 4, Art("Drop", 0.2f, 0.3f)).transform;
		// Deactivated so the templates stay hidden and idle once MainGame is switched on.
		foreach (Transform template in new[] { main.Mouse, main.FallingWater })
		{
			Add<BoxCollider2D>(template.gameObject).isTrigger = true;
			Add<RandomObject>(template.gameObject);
			Add<Animator>(template.gameObject);
			template.gameObject.SetActive(false);
		}
	}
}
