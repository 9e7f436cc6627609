/*
 * Plays the game end to end under xUnit. Each test loads a scene, steps PlayerLoop.Frame by hand
 * and feeds input through the static Input fields. It then reads results from the Global counters,
 * the named objects' GUIText and GUITexture, and AudioSource.played. One frame is 0.02 s of game
 * time, so 50 frames make one second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads a scene by name and runs frames with input, as the example does.
public class GameTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test; the statics below
	/// would otherwise carry over from the previous test.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll();
		Global.CHAPTER_CURRENT = 1;
		Global.LEVEL_CURRENT = 1;
		Global.MUSIC = Global.SFX = true;
		Global.PERLS = 0;
		Movement.SPEED = 0;
		Input.held.Clear();
		Input.mouseHeld = false;
		Input.touches = new Touch[0];
		Application.isQuitting = false;
		AudioSource.played.Clear();
	}

	static void RUN (int frames) {
		for (int i = 0; i < frames; i++)
			PlayerLoop.Frame();
	}

	/// <summary>
	/// LoadLevel only records the name. The end of this frame tears down the old scene and builds
	/// the new one, whose scripts start on the next frame.
	/// </summary>
	static void LOAD (string scene) {
		Application.LoadLevel(scene);
		RUN(1);
	}

	// X and Y are fractions of the screen from the top left.
	static void CLICK (float x, float y) {
		Input.mousePosition = new Vector3(x * Screen.width, (1 - y) * Screen.height, 0);
		// The button is held for one frame and released on the next, so GetMouseButtonUp is true
		// on the second frame.
		Input.mouseHeld = true;
		RUN(1);
		Input.mouseHeld = false;
		RUN(1);
	}

	static void TOUCH (float x, int frames) {
		Input.touches = new[] { new Touch { position = new Vector2(x * Screen.width, 100) } };
		RUN(frames);
		Input.touches = new Touch[0];
	}

	static void HOLD (KeyCode key, int frames) {
		Input.held.Add(key);
		RUN(frames);
		Input.held.Remove(key);
		// The release frame clears the key from Input's state, so a following HOLD of the same key
		// counts as a fresh press.
		RUN(1);
	}

	static Transform PLACE (string name, float x, float z) {
		Transform t = GameObject.Find(name).transform;
		t.position = new Vector3(x, 0, z);
		return t;
	}

	static string TEXT (string name) => GameObject.Find(name).guiText.text;
	static bool SHOWN (string name) => GameObject.Find(name).guiTexture.enabled;
	static string SHOWS (string name) => GameObject.Find(name).guiTexture.texture.name;
	static Vector3 PLAYER => GameObject.Find("Player").transform.position;

	[Fact]
	public void TheLevelTableGivesHealthTimeAndTarget () {
		Global.RELOAD();
		Assert.Equal((5, 99, 10), (Global.HEALTH, Global.TIME_FOR_LEVEL, Global.TARGET));
		Global.LEVEL_CURRENT = 5;
		Global.RELOAD();
		Assert.Equal((5, 99, 17), (Global.HEALTH, Global.TIME_FOR_LEVEL, Global.TARGET));
		Global.CHAPTER_CURRENT = 5;
		Global.RELOAD();
		Assert.Equal((3, 60, 17), (Global.HEALTH, Global.TIME_FOR_LEVEL, Global.TARGET));
		Global.CHAPTER_CURRENT = 2;
		Global.LEVEL_CURRENT = 0;
		Global.RELOAD();
		Assert.Equal((3, 60, 17), (Global.HEALTH, Global.TIME_FOR_LEVEL, Global.TARGET));
	}

	[Fact]
	public void ProgressKeepsTheHighestLevelAndOpensChapters () {
		Global.CompleteLevel(5);
		// Only a higher level is written, so completing 3 after 5 leaves 5.
		Global.CompleteLevel(3);
		Assert.Equal(5, Global.LEVEL_OPENED(1));
		Assert.Equal(1, Global.LEVEL_OPENED(2));
		Assert.False(Global.CHAPTER_OPENED(3));
		Global.CHAPTER_OPEN(3);
		Assert.True(Global.CHAPTER_OPENED(3));
	}

	[Fact]
	public void ThePreloaderLoadsTheChaptersEpisodeAndTheLevelRuns () {
		Global.CHAPTER_CURRENT = 2;
		Global.FPS = 0;
		LOAD("preload");
		float start = Time.time, last = -1;
		preloader bar = (preloader)GameObject.Find("preloader").GetComponent(typeof(preloader));
		// The stub adds 0.25 to the load's progress each frame, so the scene switches within a few
		// frames; the bound of 10 stops the loop if it never does.
		for (int i = 0; i < 10 && Application.loadedLevelName == "preload"; i++) {
			RUN(1);
			Assert.True(bar.async.progress > last);
			last = bar.async.progress;
		}
		// Global.FPS must be set during the load, at least one frame after the preload scene was
		// built.
		Assert.InRange(Global.FPS, start + 0.01f, Time.time);
		Assert.Equal("episode_2_2", Application.loadedLevelName);
		RUN(1);
		Assert.Equal("00:99", TEXT("Timer"));
		Assert.Equal("0/18", TEXT("Perls"));
		RUN(50);
		Assert.Equal(1, Global.PERLS);
	}

	[Fact]
	public void ALevelStartsFromTheTableAndTheClockCountsDown () {
		LOAD("episode_1_2");
		RUN(1);
		Assert.Equal("0/10", TEXT("Perls"));
		Assert.Equal("00:99", TEXT("Timer"));
		Assert.True(SHOWN("heart5"));
		// 50 frames of 0.02 s make one second, so the clock ticks from 00:99 to 00:98.
		RUN(50);
		Assert.Equal("00:98", TEXT("Timer"));
		RUN(50);
		Assert.Equal("00:97", TEXT("Timer"));
		Global.CHAPTER_CURRENT = 3;
		LOAD("episode_3_2");
		RUN(1);
		Assert.True(SHOWN("heart4"));
		Assert.False(SHOWN("heart5"));
	}

	[Fact]
	public void DrivingSpeedsUpToACapTurnsAndBrakes () {
		LOAD("episode_1_2");
		RUN(60);
		Assert.Equal(0.2f, Movement.SPEED, 3);
		Transform player = GameObject.Find("Player").transform;
		HOLD(KeyCode.A, 10);
		// 10 frames of A end at 340 degrees, and 20 frames of D then end at 20, so each held frame
		// turns 2 degrees.
		Assert.Equal(340, player.eulerAngles.y, 1);
		HOLD(KeyCode.D, 20);
		Assert.Equal(20, player.eulerAngles.y, 1);
		HOLD(KeyCode.S, 80);
		Assert.InRange(Movement.SPEED, -0.045f, -0.02f);
		RUN(60);
		// A touch left of the middle turns like A, a touch right of it turns like D, and one in
		// the middle brakes like S.
		TOUCH(0.1f, 10);
		Assert.Equal(0, player.eulerAngles.y, 1);
		TOUCH(0.9f, 10);
		Assert.Equal(20, player.eulerAngles.y, 1);
		TOUCH(0.5f, 80);
		Assert.InRange(Movement.SPEED, -0.045f, -0.02f);
	}

	[Fact]
	public void EachPearlCountsOnceAndTheTargetWins () {
		LOAD("episode_1_2");
		RUN(45);
		Assert.InRange(PLAYER.z, 3, 7);
		Assert.Equal("1/10", TEXT("Perls"));
		for (int i = 0; i < 1000 && Application.loadedLevelName != "RESULT"; i++)
			RUN(1);
		Assert.Equal(10, Global.PERLS);
		RUN(1);
		Assert.Equal("victory", SHOWS("result"));
		Assert.Equal(2, Global.LEVEL_OPENED(1));
	}

	[Fact]
	public void EachBonusWorksOnce () {
		LOAD("episode_1_2");
		RUN(150);
		Global.HEALTH = 2;
		Interface.DAMAGE();
		PLACE("Player", -10, 10);
		RUN(1);
		// The heart bonus at (-10, 10) refills health to 5 and shows heart3 again. Setting 2 and
		// running another frame there leaves 2, so the bonus acts once.
		Assert.Equal(5, Global.HEALTH);
		Assert.True(SHOWN("heart3"));
		Global.HEALTH = 2;
		RUN(1);
		Assert.Equal(2, Global.HEALTH);

		PLACE("Player", 10, 10);
		RUN(2);
		// About 3 s have passed, so without the clock bonus at (10, 10) the timer would read near
		// 96.
		Assert.InRange(int.Parse(TEXT("Timer").Substring(3)), 98, 99);

		Transform monster = PLACE("monster1", 0, 40);
		PLACE("Player", -10, 30);
		RUN(1);
		monster.position = new Vector3(0, 0, 40);
		RUN(10);
		// Taking the mask at (-10, 30) marks the player invisible, and monster1, put back near it,
		// stays where it is for 10 frames.
		Assert.Equal(40, monster.position.z);
		Assert.False(Movement.isVisible);

		PLACE("Player", 10, 30);
		RUN(60);
		// The star bonus lifts speed past the 0.2 cap, and each of the four bonuses played
		// bonussnd once.
		Assert.True(Movement.SPEED > 0.25f);
		Assert.False(GameObject.Find("star2").renderer.enabled);
		Assert.Equal(4, AudioSource.played.Count(s => s == "bonussnd"));
	}

	[Fact]
	public void MonstersChaseHitAndWinWhenNoHeartsAreLeft () {
		Global.CHAPTER_CURRENT = 3;
		LOAD("episode_3_2");
		RUN(1);
		Transform monster = PLACE("monster1", 0, 35);
		Transform far = PLACE("monster2", 0, -45);
		RUN(10);
		Assert.True(monster.position.z < 35);
		Assert.Equal(-45, far.position.z);

		Global.HEALTH = 2;
		PLACE("monster1", 2.5f, PLAYER.z);
		RUN(1);
		Assert.Equal(1, Global.HEALTH);
		Assert.False(monster);
		Assert.False(SHOWN("heart2"));
		Transform model = GameObject.Find("model").transform;
		RUN(5);
		// After a hit, the model's scale reads 0 five frames later and 1 ten frames after that.
		Assert.Equal(0, model.localScale.x);
		RUN(10);
		Assert.Equal(1, model.localScale.x);

		RUN(100);
		PLACE("monster2", PLAYER.x, PLAYER.z);
		RUN(2);
		Assert.Equal(0, Global.HEALTH);
		Assert.Contains("tum", AudioSource.played);
		// Losing the last heart plays tum and goes to the result screen.
		Assert.Equal("RESULT", Application.loadedLevelName);
		RUN(30);
		Assert.Equal("youlose", SHOWS("result"));
		CLICK(0.75f, 0.5f);
		RUN(1);
		Assert.Contains("wrong", AudioSource.played);
		Assert.Equal("RESULT", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTheLevelAndFinishOrTimeUpEndsIt () {
		LOAD("episode_1_2");
		RUN(60);
		HOLD(KeyCode.Escape, 1);
		Assert.True(SHOWN("paused"));
		Assert.True(SHOWN("finish"));
		Vector3 at = PLAYER;
		string clock = TEXT("Timer");
		RUN(100);
		Assert.Equal(at, PLAYER);
		Assert.Equal(clock, TEXT("Timer"));
		CLICK(0.1f, 0.1f);
		Assert.False(SHOWN("paused"));
		CLICK(0.1f, 0.1f);
		// The pause button at (0.1, 0.1) toggles pause; once paused again, finish at (0.5, 0.7)
		// ends the level.
		CLICK(0.5f, 0.7f);
		Assert.Equal("RESULT", Application.loadedLevelName);

		Global.CHAPTER_CURRENT = 5;
		LOAD("episode_5_2");
		Input.held.Add(KeyCode.S);
		// 61 s of frames outruns chapter 5's 60-second clock.
		RUN(61 * 50);
		Assert.Equal("RESULT", Application.loadedLevelName);
	}

	[Fact]
	public void TheResultLeadsOnAfterItHasSlidIn () {
		Global.LEVEL_CURRENT = 20;
		Global.RELOAD();
		Global.PERLS = 20;
		LOAD("RESULT");
		HOLD(KeyCode.Escape, 1);
		Assert.Equal("RESULT", Application.loadedLevelName);
		Assert.Equal(1, Global.CHAPTER_CURRENT);
		Assert.True(Global.CHAPTER_OPENED(2));
		RUN(20);
		CLICK(0.75f, 0.5f);
		Assert.Equal("preload", Application.loadedLevelName);
		// Winning level 20 of chapter 1 opens chapter 2, and next then starts level 1 through the
		// preloader.
		Assert.Equal(1, Global.LEVEL_CURRENT);

		Global.PERLS = 0;
		LOAD("RESULT");
		RUN(20);
		CLICK(0.25f, 0.5f);
		Assert.Equal("preload", Application.loadedLevelName);
		Assert.Equal(1, Global.LEVEL_CURRENT);
		LOAD("RESULT");
		RUN(20);
		CLICK(0.5f, 0.6f);
		Assert.Equal("MENU", Application.loadedLevelName);
		LOAD("RESULT");
		RUN(20);
		HOLD(KeyCode.Escape, 1);
		Assert.Equal("MENU", Application.loadedLevelName);

		Global.CHAPTER_CURRENT = 5;
		Global.LEVEL_CURRENT = 20;
		Global.PERLS = 20;
		LOAD("RESULT");
		RUN(20);
		CLICK(0.75f, 0.5f);
		Assert.Equal("RESULT", Application.loadedLevelName);
	}

	[Fact]
	public void TheExitScreenQuitsGoesBackOrOpensTheStore () {
		LOAD("EXIT");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		CLICK(0.5f, 0.6f);
		Console.SetOut(console);
		Assert.Contains("https://play.google.com/store/apps/details?id=", output.ToString());
		CLICK(0.7f, 0.3f);
		Assert.Equal("MENU", Application.loadedLevelName);
		Assert.False(Application.isQuitting);
		LOAD("EXIT");
		RUN(1);
		CLICK(0.3f, 0.3f);
		// No at (0.7, 0.3) returns to the menu; yes at (0.3, 0.3) and Escape both quit.
		Assert.True(Application.isQuitting);
		Application.isQuitting = false;
		HOLD(KeyCode.Escape, 1);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void DecorationsAreScatteredAndOverlapsPruned () {
		LOAD("episode_1_2");
		GameObject tree = GameObject.Find("tree");
		for (int i = 0; i < 9; i++)
			UnityEngine.Object.Instantiate(tree, tree.transform.position, Quaternion.identity);
		RUN(1);
		GameObject[] copies = GameObject.FindGameObjectsWithTag("decor");
		Assert.NotEmpty(copies);
		// The ten dec_par trees remain, and the decor objects made from them lie within 70 of the
		// origin on x and z.
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("dec_par").Length);
		Assert.All(copies, c => Assert.InRange(c.transform.position.x, -70, 70));
		Assert.All(copies, c => Assert.InRange(c.transform.position.z, -70, 70));

		GameObject big = copies[0], small = copies[1];
		big.transform.position = small.transform.position = new Vector3(0, 0, -60);
		big.transform.localScale = new Vector3(2, 2, 2);
		small.transform.localScale = Vector3.one;
		RUN(2);
		Assert.True(big);
		// Of two decor objects at one point, the one of scale 2 is kept and the other is
		// destroyed.
		Assert.False(small);
	}

	[Fact]
	public void ChildMeshesAreCombinedAndPearlsSpin () {
		LOAD("episode_1_2");
		Transform pearl = GameObject.Find("perl1").transform;
		RUN(1);
		float turned = pearl.eulerAngles.y;
		Assert.InRange(turned, 3.1f, 4.2f);
		RUN(1);
		Assert.InRange(pearl.eulerAngles.y - turned, 3.1f, 4.2f);

		GameObject rocks = GameObject.Find("rocks");
		Mesh mesh = ((MeshFilter)rocks.GetComponent(typeof(MeshFilter))).mesh;
		// rock1's indices are shifted by rock0's four vertices. Its corner (1, 0, 1) sits at world
		// x 23, which is (4, 0, 1) seen from rocks at x 20, so the vertices are in the parent's
		// space.
		Assert.Equal(new[] { 0, 2, 1, 1, 2, 3, 4, 6, 5, 5, 6, 7 }, mesh.triangles);
		Assert.Equal(new Vector3(4, 0, 1), mesh.vertices[7]);
		Assert.Equal("stone", rocks.renderer.material.name);
		Assert.False(GameObject.Find("rock0").renderer.enabled);
		Assert.False(GameObject.Find("rock1").renderer.enabled);
	}

	[Fact]
	public void TheMenuLeadsIntoALevelAndOpensTheNextOnAWin () {
		LOAD("MENU");
		RUN(1);
		CLICK(0.5f, 0.15f);
		CLICK(0.3f, 0.5f);
		// Play is at (0.5, 0.15). Then locked chapter 2 at (0.3, 0.5) plays wrong and the Chapters
		// screen stays, and the same happens below with level 2.
		Assert.Equal("wrong", AudioSource.played.Last());
		Assert.Equal(0, GameObject.Find("Chapters").transform.position.x);
		CLICK(0.1f, 0.5f);
		CLICK(0.3f, 0.2f);
		Assert.Equal("wrong", AudioSource.played.Last());
		Assert.Equal(0, GameObject.Find("Levels").transform.position.x);
		CLICK(0.1f, 0.2f);
		Assert.Equal("preload", Application.loadedLevelName);
		for (int i = 0; i < 1000 && Application.loadedLevelName != "MENU"; i++) {
			RUN(1);
			if (Application.loadedLevelName == "RESULT") {
				RUN(20);
				CLICK(0.5f, 0.6f);
			}
		}
		RUN(1);
		CLICK(0.5f, 0.15f);
		CLICK(0.1f, 0.5f);
		CLICK(0.3f, 0.2f);
		Assert.Equal("preload", Application.loadedLevelName);
		Assert.Equal(2, Global.LEVEL_CURRENT);
	}

	[Fact]
	public void TheOptionsSwitchMusicAndSound () {
		LOAD("MENU");
		RUN(1);
		// Options is Start's second button, at y 0.15 + 0.13 = 0.28; the music and sfx boxes sit
		// at y 0.4 and 0.6.
		CLICK(0.5f, 0.28f);
		CLICK(0.5f, 0.4f);
		Assert.False(Global.MUSIC);
		CLICK(0.5f, 0.6f);
		Assert.False(Global.SFX);
		CLICK(0.5f, 0.6f);
		Assert.True(Global.SFX);
		Assert.Equal("sfx_pressed", SHOWS("sfx"));
		LOAD("episode_1_2");
		RUN(1);
		Assert.False(GameObject.Find("music").audio.enabled);
	}

	[Fact]
	public void TheMenusScreensOpenAndGoBack () {
		LOAD("MENU");
		RUN(1);
		// Start's buttons i = 2 to 4 sit at y 0.15 + 0.13 i, which gives 0.41, 0.54 and 0.67.
		foreach ((float y, string screen) in new[] { (0.41f, "HelpScreen"), (0.54f, "AuthorsScreen"), (0.67f, "Gold") }) {
			CLICK(0.5f, y);
			Assert.Equal(0, GameObject.Find(screen).transform.position.x);
			HOLD(KeyCode.Escape, 1);
			Assert.Equal(0, GameObject.Find("Start").transform.position.x);
		}
		CLICK(0.5f, 0.54f);
		CLICK(0.1f, 0.93f);
		Assert.Equal(0, GameObject.Find("Start").transform.position.x);
		CLICK(0.5f, 0.85f);
		Assert.Equal("EXIT", Application.loadedLevelName);
		LOAD("MENU");
		RUN(1);
		HOLD(KeyCode.Escape, 1);
		Assert.Equal("EXIT", Application.loadedLevelName);
	}
}
