// The stand-in for the game's Unity scene, which is not rebuilt: its objects are made in code from the
// real scripts in src/, with their Inspector values, and typed commands play the keys and the buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scene's static fields are set by Build, and Frame, Run and the helpers read them, so Build must
/// run before anything else here. Each Build replaces all of them along with the engine's world.
/// </summary>
public static class Scene
{
	/// <summary>Objects stand this far apart along the diagonal, on rows and columns of their own.</summary>
	const float Spacing = 1.5f;
	/// <summary>
	/// These are the only words a hold command accepts. Press turns the four directions into axis
	/// values and turns fire, cancel and submit into the buttons Fire, Cancel and Submit.
	/// </summary>
	static readonly string[] Keys = { "left", "right", "up", "down", "fire", "cancel", "submit" };
	/// <summary>
	/// Each of these names becomes a trigger with FlavourItemCollision, placed on its own diagonal
	/// slot. The tests walk this array, so adding a name here adds it to their checks.
	/// </summary>
	public static readonly string[] Scenery = {
		"ladder", "window", "gold", "book_shelf", "bed", "statue", "grate", "back_door", "stove", "piano", "mirror", "book_case",
		"note", "main_door", "sink", "sign_right", "sign_left", "fish", "boat", "shroom", "wood", "Skull_Murray", "river", "gold_ore"
	};

	public static GameObject player;
	static Dictionary<string, Action> buttons;
	static Text mainText;
	static AutoTypeText autoType;
	static EventSystem eventSystem;
	/// <summary>
	/// Holds the text of the previous frame, so Frame reports a finished message only once and not
	/// again while it stays on screen.
	/// </summary>
	static string shown;
	/// <summary>
	/// The index of the next free diagonal slot that Place hands out.
	/// </summary>
	static int row;

	public static void Build()
	{
		// The engine's scene, prefabs and input are emptied before anything is built. Row also
		// goes back to 0, so a rebuilt scene puts every object in the same place as before.
		Engine.Reset();
		row = 0;
		player = Place(new GameObject("player", typeof(Player), typeof(PlayerController), typeof(Rigidbody2D), typeof(Animator)) { tag = "Player" }, 0.1f, false);
		player.GetComponent<PlayerController>().speed = 2f;
		var follow = new GameObject("Main Camera", typeof(Camera), typeof(CameraFollow)) { tag = "MainCamera" }.GetComponent<CameraFollow>();
		follow.target = player.transform;
		follow.speed = 0.1f;

		autoType = new GameObject("TextManager", typeof(TextManager), typeof(AutoTypeText)).GetComponent<AutoTypeText>();
		new GameObject("TextPanel", typeof(Animator));
		mainText = new GameObject("MainText", typeof(Text)).GetComponent<Text>();
		// This starts equal to the empty text, so nothing counts as a message until one has been
		// typed.
		shown = mainText.text;
		Sound("sfx", null);
		Sound("music_intro", "intro");
		Sound("music_loop", "loop");
		new GameObject("music", typeof(Music));

		var menu = new GameObject("menu", typeof(MenuManager), typeof(Animator), typeof(CanvasGroup)).GetComponent<MenuManager>();
		var endScreen = new GameObject("GameEnd", typeof(EndGameManager), typeof(Animator), typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		// The end screen starts hidden and takes no input until EndGameManager shows it.
		endScreen.alpha = 0f;
		endScreen.interactable = endScreen.blocksRaycasts = false;
		new GameObject("end_button_quit");
		eventSystem = new GameObject("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
		new GameObject("fader", typeof(ScreenFader)) { tag = "Fader" };
		// Buttons are looked up by object name, both for click commands and for Submit on the
		// selected object. Start also fades the menu out.
		buttons = new Dictionary<string, Action> {
			["start"] = () => { menu.StartGame(); menu.FadeOut(); },
			["website"] = menu.openWebsite,
			["quit"] = menu.quitGame,
			["end_button_quit"] = menu.quitGame,
		};

		// The house
		Place(new GameObject("cupboard", typeof(CupBoard)));
		// The empty cupboard gets no slot and no collider. Its two sprites are attached with
		// SetParent, so GetComponentsInChildren on the parent finds both of them.
		var emptyCupboard = new GameObject("empty_cupboard");
		new GameObject("empty_cupboard_shelf", typeof(SpriteRenderer)).transform.SetParent(emptyCupboard.transform);
		new GameObject("empty_cupboard_door", typeof(SpriteRenderer)).transform.SetParent(emptyCupboard.transform);
		Place(new GameObject("table", typeof(Table)));
		new GameObject("empty_table", typeof(SpriteRenderer));
		Place(new GameObject("meat", typeof(Meat)));
		Place(new GameObject("kitchen_meat", typeof(KitchenMeat)));
		Place(new GameObject("magic_bottle", typeof(MagicBottle))).GetComponent<MagicBottle>().sound = new AudioClip("bottle");
		var fire = Place(new GameObject("fireplace", typeof(Fire))).GetComponent<Fire>();
		// Prefab takes each effect out of the scene and keeps it in Resources under its name, so
		// it stays inert until Fire clones it.
		fire.fireJoltEffect = Engine.Prefab(new GameObject("fire_jolt"));
		fire.flashEffect = Engine.Prefab(new GameObject("flash"));
		fire.magicSound = new AudioClip("magic");
		var crack = Place(new GameObject("floor_crack", typeof(FloorCrack))).GetComponent<FloorCrack>();
		crack.player = player;
		crack.sound_creak = new AudioClip("creak");
		crack.sound_break = new AudioClip("break");
		foreach (var name in Scenery) Place(new GameObject(name, typeof(FlavourItemCollision)));

		// The basement, further along the same line
		crack.warpTarget = Place(new GameObject("basement_spawn")).transform;
		Place(new GameObject("magic_note", typeof(MagicNote)));
		Place(new GameObject("skeletons", typeof(Skeletons)));
		Rat("rat");
		Place(new GameObject("see_freedom", typeof(SeeFreedom)));
		Place(new GameObject("gold_look_back", typeof(GoldLookBack)));
		Place(new GameObject("level_exit", typeof(LevelExit)));
		Rat("rat2");

		var fireball = new GameObject("Fireball", typeof(Projectile), typeof(Rigidbody2D), typeof(CircleCollider2D)) { tag = "Fireball" };
		// Projectile keeps its clip in a non-public field, so reflection is used to set it.
		typeof(Projectile).GetField("sound", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fireball.GetComponent<Projectile>(), new AudioClip("fireball"));
		fireball.GetComponent<Rigidbody2D>().mass = 0.02f;
		fireball.GetComponent<CircleCollider2D>().radius = 0.05f;
		Engine.Prefab(fireball);

		// One frame is run straight away, so every Awake and Start has run before the first
		// command.
		Frame();
	}

	static GameObject Place(GameObject go, float radius = 0.3f, bool trigger = true)
	{
		// For example, row 3 gives (4.5, -4.5). Neighbouring objects are about 2.1 apart, well
		// beyond the 0.3 + 0.1 that two circles need to touch.
		go.transform.position = new Vector3(row * Spacing, -row * Spacing, 0f);
		row++;
		var circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = trigger;
		return go;
	}

	static void Sound(string name, string clip)
	{
		new GameObject(name, typeof(AudioSource)).GetComponent<AudioSource>().clip = clip == null ? null : new AudioClip(clip);
	}

	static void Rat(string name)
	{
		var rat = Place(new GameObject(name, typeof(Rat), typeof(Animator)) { tag = "Enemy" }, 0.15f, false).GetComponent<Rat>();
		rat.soundHitPlayer = new AudioClip("rat_hit");
		rat.soundKilled = new AudioClip("rat_killed");
		rat.nextWaypointDistance = 0.2f;
		rat.GetComponent<Rigidbody2D>().drag = 4f;
		// When the die trigger fires, removeRat is sent to the rat 0.5 s later through the stub's
		// animation events.
		rat.GetComponent<Animator>().events["die"] = ("removeRat", 0.5f);
	}

	/// <summary>One frame of the game; Submit presses the selected button, and a message is shown once it stands whole.</summary>
	public static void Frame()
	{
		// Engine.Step clears the pressed-this-frame buttons, so a held Submit presses the selected
		// button in the first frame only.
		if (Input.GetButtonDown("Submit") && eventSystem.currentSelectedGameObject is GameObject selected && buttons.TryGetValue(selected.name, out var press))
			press();
		Engine.Step();
		// The text must have changed, must equal the whole message and must not be empty. For
		// "abc", the partial "ab" is skipped and "abc" is reported once.
		if (mainText.text != shown && mainText.text == autoType.message && mainText.text != string.Empty)
			Engine.Say("text: " + mainText.text);
		shown = mainText.text;
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The last word is read as a number with invariant culture. Anything that is not a number
		// gives -1, which fails the seconds checks below.
		var seconds = float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : -1f;
		if (words[0] == "click" && words.Length == 2 && buttons.ContainsKey(words[1])) {
			buttons[words[1]]();
		} else if (words[0] == "wait" && words.Length == 2 && seconds >= 0f) {
			Play(seconds, () => false);
		} else if (words[0] == "hold" && words.Length > 2 && seconds >= 0f && words[1..^1].All(Keys.Contains)) {
			foreach (var key in words[1..^1]) Press(key, true);
			Play(seconds, () => false);
			foreach (var key in words[1..^1]) Press(key, false);
		} else if (words[0] == "walk" && words.Length == 2) {
			var target = GameObject.Find(words[1]);
			if (target == null) {
				Engine.Say("no object named " + words[1]);
				return;
			}
			Walk(target);
		} else {
			Engine.Say("unknown command: " + line);
			return;
		}
		// Accepted commands end with this status line. Unknown commands and missing objects return
		// before it.
		var p = player.GetComponent<Player>();
		Engine.Say($"player {At(player)} camera {At(Camera.main.gameObject)} food {p.foodEaten} potion {p.hasPotion} magic {p.hasMagic}");
	}

	static string At(GameObject go) => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", go.transform.position.x, go.transform.position.y);

	static void Play(float seconds, Func<bool> done)
	{
		// The number of frames is seconds divided by 0.02, rounded; wait 1.4 runs 70 frames. The
		// loop also stops early on quit or when done reports true.
		for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Engine.quit && !done(); i++) Frame();
	}

	static void Press(string key, bool down)
	{
		if (key == "left" || key == "right") Input.SetAxis("Horizontal", down ? (key == "right" ? 1f : -1f) : 0f);
		else if (key == "up" || key == "down") Input.SetAxis("Vertical", down ? (key == "up" ? 1f : -1f) : 0f);
		else Input.SetButton(char.ToUpper(key[0]) + key.Substring(1), down);
	}

	/// <summary>Holds one direction key at a time, across first and then up or down, until the player touches the target or it is gone.</summary>
	static void Walk(GameObject target)
	{
		// Touching means the centres are closer than the two radii added together. A target
		// without a collider adds nothing, leaving only the player's 0.1.
		var reach = player.GetComponent<CircleCollider2D>().radius + (target.GetComponent<CircleCollider2D>()?.radius ?? 0f);
		string held = null;
		// The walk is capped at 60 s, which is 3000 frames.
		Play(60f, () => {
			var gap = target.transform.position - player.transform.position;
			// A destroyed target tests false here, so food that is eaten ends the walk.
			if (!target || gap.magnitude < reach) return true;
			// The player moves across until within 0.05 in x, then up or down. Only one axis is
			// ever held at a time.
			var key = Math.Abs(gap.x) > 0.05f ? (gap.x > 0f ? "right" : "left") : (gap.y > 0f ? "up" : "down");
			if (key != held) {
				if (held != null) Press(held, false);
				Press(held = key, true);
			}
			return false;
		});
		// The last direction key is released so that the next command starts with no input held.
		if (held != null) Press(held, false);
	}
}
