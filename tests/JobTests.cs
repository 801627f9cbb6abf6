using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is global: the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job of the game, driven through the example's scene and commands.</summary>
public class JobTests
{
	/// <summary>The menu's start, the wake-up text skipped with Fire, and the panel gone again.</summary>
	internal static readonly string[] Started = { "click start", "wait 2", "hold fire 0.1", "wait 2.5" };
	/// <summary>
	/// Play replaces this log for each test; calling More before any Play finds it still null.
	/// </summary>
	static StringWriter log;

	/// <summary>Loads the example's scene afresh and runs the commands.</summary>
	internal static string[] Play(params string[] commands)
	{
		log = new StringWriter();
		Engine.Out = log;
		Scene.Build();
		return More(commands);
	}

	/// <summary>Runs more commands; gives every line printed since the scene was loaded.</summary>
	internal static string[] More(params string[] commands)
	{
		foreach (var command in commands) Scene.Run(command);
		// The log is split on '\n', and TrimEnd drops a trailing '\r', so lines compare equal
		// whatever the newline convention.
		return log.ToString().Split('\n').Select(line => line.TrimEnd()).ToArray();
	}

	internal static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	internal static Player Kitten => Scene.player.GetComponent<Player>();
	internal static Vector3 At(string name) => GameObject.Find(name).transform.position;
	internal static void Put(Vector3 position) => Scene.player.transform.position = position;
	internal static int Texts(string[] lines) => lines.Count(line => line.StartsWith("text: "));

	[Fact]
	public void StartGameTypesTheWakeUpTextOnceAfterOneAndAHalfSeconds()
	{
		// 1.4 s is 70 frames, which ends before the 1.5 s mark, so the text is still empty. The
		// 0.2 s that follows crosses that mark.
		var lines = Play("click start", "wait 1.4");
		Assert.Contains("menu: FadeOut", lines);
		Assert.True(Get<PlayerController>("player").enabled);
		Assert.True(string.IsNullOrEmpty(Get<Text>("MainText").text));
		More("wait 0.2");
		Assert.StartsWith("*", Get<Text>("MainText").text);
		// Eleven seconds lets the typing finish, and the test then pauses and starts again. Single
		// checks the whole log since the build, so restarting must not report the wake-up text a
		// second time.
		lines = More("wait 11", "hold cancel 0.1", "click start", "wait 11");
		Assert.Single(lines, line => line.StartsWith("text: *wakes up* Where am I?"));
	}

	[Fact]
	public void CancelPausesAndStartResumes()
	{
		Play(Started);
		var menu = Get<CanvasGroup>("menu");
		// Clearing this first makes the assertion below prove that pausing sets it.
		menu.interactable = false;
		var lines = More("hold cancel 0.1", "hold right 0.5");
		Assert.Contains("menu: FadeIn", lines);
		Assert.True(menu.interactable);
		Assert.False(Get<PlayerController>("player").enabled);
		// While paused, holding right moves nothing, so x stays at 0.
		Assert.Equal(0f, Scene.player.transform.position.x);
		More("click start", "hold right 0.5");
		// Speed 2 for 0.5 s moves the player 2 × 0.5 = 1.0 across.
		Assert.Equal(1f, Scene.player.transform.position.x, 3);
	}

	[Fact]
	public void WebsiteButtonOpensTheSiteAndQuitEndsTheGame()
	{
		var lines = Play("click website", "click quit");
		Assert.Contains("open URL http://www.pelviria.com", lines);
		Assert.Contains("quit", lines);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DirectionKeysWalkAtTheSpeedAndSetTheAnimationFlagsButNotWhileATextShows()
	{
		Play("click start", "wait 2", "hold right 0.5");
		// While the wake-up text is shown the player is frozen, so the first hold right moves
		// nothing.
		Assert.Equal(0f, Scene.player.transform.position.x);
		More("hold fire 0.1", "wait 2.5", "hold right 0.5");
		var anim = Get<Animator>("player");
		Assert.Equal(1f, Scene.player.transform.position.x, 3);
		Assert.True(anim.GetBool("walking_right"));
		More("hold up right 0.1");
		Assert.True(anim.GetBool("walking_up"));
		Assert.False(anim.GetBool("walking_right"));
		// With up and right held together, only walking_up is set. Moving 0.1 s at speed 2 gives
		// 0.2 in y.
		Assert.Equal(0.2f, Scene.player.transform.position.y, 3);
	}

	[Fact]
	public void AMessageIsTypedLetterByLetterWhileThePlayerIsFrozen()
	{
		Play("click start", "wait 3");
		var text = Get<Text>("MainText").text;
		var message = Get<AutoTypeText>("TextManager").message;
		Assert.StartsWith(text, message);
		// Typing is partway through: at least two letters have appeared, but not the whole
		// message.
		Assert.InRange(text.Length, 2, message.Length - 1);
		Assert.False(Get<PlayerController>("player").canMove);
		More("wait 0.5");
		Assert.True(Get<Text>("MainText").text.Length > text.Length);
		Assert.Contains("text: " + message, More("wait 10"));
	}

	[Fact]
	public void EachSceneryObjectShowsItsOwnTextOnEveryTouch()
	{
		Play(Started);
		foreach (var name in Scene.Scenery) {
			// The player is moved straight onto each object, and the fire key then clears the text
			// it showed.
			Put(At(name));
			More("hold fire 0.1");
		}
		// Moving 1 unit away ends the overlap (0.4 is needed to touch), so coming back enters the
		// ladder's trigger again.
		Put(At("ladder") + new Vector3(0f, 1f, 0f));
		More("wait 0.1");
		Put(At("ladder"));
		var lines = More("hold fire 0.1");
		// Skip(1) drops the wake-up text that Started produced.
		var texts = lines.Where(line => line.StartsWith("text: ")).Skip(1).ToArray();
		Assert.Equal(Scene.Scenery.Length, texts.Distinct().Count());
		// The ladder was touched twice, so its text appears twice, while every scenery text is
		// distinct.
		Assert.Equal(2, texts.Count(line => line.StartsWith("text: If not for your stubby legs")));
	}

	[Fact]
	public void OneTimeTextsShowOnTheFirstTouchAndTheTriggerIsGone()
	{
		var names = new[] { "magic_note", "skeletons", "see_freedom", "gold_look_back" };
		var before = Texts(Play(Started));
		foreach (var name in names) {
			Put(At(name));
			More("hold fire 0.1");
			Assert.Null(GameObject.Find(name));
		}
		// Counting against the log before these commands leaves exactly one new text per object.
		Assert.Equal(names.Length, Texts(More("wait 1")) - before);
	}

	[Fact]
	public void FoodIsEatenOnceEachAndTheEmptyFurnitureIsRaised()
	{
		var lines = Play(Started.Concat(new[] { "walk cupboard", "walk table", "walk meat", "walk kitchen_meat", "wait 10" }).ToArray());
		Assert.Equal(4, Kitten.foodEaten);
		// Five texts are expected: the wake-up text plus one for each of the four foods.
		Assert.Equal(5, Texts(lines));
		Assert.All(new[] { "cupboard", "table", "meat", "kitchen_meat" }, name => Assert.Null(GameObject.Find(name)));
		var shelves = GameObject.Find("empty_cupboard").GetComponentsInChildren<SpriteRenderer>();
		Assert.Equal(2, shelves.Length);
		Assert.All(shelves, sprite => Assert.Equal(6, sprite.sortingOrder));
		Assert.Equal(19, Get<SpriteRenderer>("empty_table").sortingOrder);
	}

	[Fact]
	public void ThePotionTurnsIntoMagicAtTheFireplace()
	{
		var lines = Play(Started.Concat(new[] { "walk magic_bottle" }).ToArray());
		Assert.Contains("sfx plays bottle at 0.8", lines);
		Assert.True(Kitten.hasPotion);
		Assert.Null(GameObject.Find("magic_bottle"));
		lines = More("walk fireplace", "hold fire 0.1");
		Assert.True(Kitten.hasMagic);
		Assert.Contains("sfx plays magic at 0.8", lines);
		Assert.NotNull(GameObject.Find("fire_jolt(Clone)"));
		Assert.NotNull(GameObject.Find("flash(Clone)"));
		Assert.Contains(lines, line => line.StartsWith("text: You throw the magic potion in the fire"));
	}

	[Fact]
	public void WithFoodAndMagicTheFloorBreaksAndTheScreenFadesAroundTheWarp()
	{
		Play(Started);
		// Food and magic are set directly so the test goes straight to the floor crack.
		Kitten.foodEaten = 4;
		Kitten.hasMagic = true;
		var fader = GameObject.FindGameObjectWithTag("Fader").GetComponent<CanvasGroup>();
		Assert.Equal(0f, fader.alpha);
		Assert.Contains("sfx plays break at 0.8", More("walk floor_crack"));
		var spawn = At("basement_spawn");
		var darkest = 0f;
		// The scene is stepped frame by frame until the player reaches the spawn's x, for at most
		// 200 frames (4 s). Darkest keeps the overlay's alpha from the frame before the warp,
		// which must be fully black.
		for (int i = 0; i < 200 && Scene.player.transform.position.x != spawn.x; i++) {
			darkest = fader.alpha;
			Scene.Frame();
		}
		Assert.Equal(1f, darkest);
		More("wait 1");
		Assert.Equal(0f, fader.alpha);
		Assert.Equal(spawn, Scene.player.transform.position);
		// The camera catches up to within 0.01 in y after the extra second of waiting.
		Assert.Equal(spawn.y, Camera.main.transform.position.y, 2);
	}

	[Fact]
	public void FireShootsAFireballAheadThatEndsAfterOneSecond()
	{
		Play(Started);
		Kitten.hasMagic = true;
		// 0.02 s is exactly one frame with fire held.
		Assert.Contains("sfx plays fireball at 0.3", More("hold fire 0.02"));
		var player = Scene.player.transform.position;
		var fireball = At("Fireball(Clone)");
		Assert.Equal(player.x, fireball.x);
		// With no direction held, the fireball appears 0.3 below the player, in the same column.
		Assert.Equal(player.y - 0.3f, fireball.y, 3);
		More("wait 1");
		Assert.Null(GameObject.Find("Fireball(Clone)"));
		More("hold right fire 0.02");
		// Holding right while firing sends the fireball to the player's right.
		Assert.True(At("Fireball(Clone)").x > Scene.player.transform.position.x);
	}

	[Fact]
	public void ARatChasesAndSendsThePlayerBackAndAFireballKillsIt()
	{
		Play(Started);
		var rat = At("rat");
		// Standing 1.8 above the rat draws it upwards toward the player within half a second.
		Put(rat + new Vector3(0f, 1.8f, 0f));
		More("wait 0.5");
		Assert.True(At("rat").y > rat.y);
		var lines = More("wait 3", "hold fire 0.1");
		Assert.Contains("sfx plays rat_hit at 0.8", lines);
		Assert.Contains("text: I'd better not let a rat touch me again or I'm surely done for.", lines);
		// The rat's touch sends the player back to the basement spawn.
		Assert.Equal(At("basement_spawn"), Scene.player.transform.position);

		More("wait 3.1");
		Kitten.hasMagic = true;
		// The default shot goes downward, as checked above, so firing from 1.5 above hits the rat.
		Put(At("rat") + new Vector3(0f, 1.5f, 0f));
		lines = More("hold fire 0.1", "wait 0.3");
		Assert.Contains("sfx plays rat_killed at 0.8", lines);
		Assert.Contains("rat: die", lines);
		// A dying rat is made kinematic and stays in the scene until removeRat runs 0.5 s after
		// its die trigger.
		Assert.True(Get<Rigidbody2D>("rat").isKinematic);
		Assert.Null(GameObject.Find("Fireball(Clone)"));
		More("wait 0.5");
		Assert.Null(GameObject.Find("rat"));
	}

	[Fact]
	public void TheExitShowsTheEndScreenWhereSubmitQuits()
	{
		Play(Started);
		Put(At("level_exit"));
		var lines = More("wait 0.1");
		var endScreen = Get<CanvasGroup>("GameEnd");
		Assert.Contains("GameEnd: EndGame", lines);
		Assert.False(Get<PlayerController>("player").enabled);
		Assert.True(endScreen.interactable && endScreen.blocksRaycasts);
		Assert.Equal(GameObject.Find("end_button_quit"), Get<EventSystem>("EventSystem").currentSelectedGameObject);
		// end_button_quit is selected, so Submit presses it through the example's button map and
		// the game quits.
		Assert.Contains("quit", More("hold submit 0.1"));
	}

	[Fact]
	public void TheCameraFollowsThePlayer()
	{
		Play(Started.Concat(new[] { "hold right 2", "wait 1" }).ToArray());
		var player = Scene.player.transform.position;
		Assert.Equal(player.x, Camera.main.transform.position.x, 2);
		Assert.Equal(player.y, Camera.main.transform.position.y, 2);
		// The camera follows in x and y and keeps a z offset of 10 behind the player.
		Assert.Equal(player.z - 10f, Camera.main.transform.position.z, 2);
		// Two seconds at speed 2 would cover 4 units; more than 3 shows the walk was not cut
		// short.
		Assert.True(player.x > 3f);
	}

	[Fact]
	public void TheMusicIntroPlaysAndTheLoopFollows()
	{
		var lines = Play();
		Assert.Contains("music_intro plays intro at 1", lines);
		Assert.Contains("music_loop plays loop in 13.193 s", lines);
	}
}
