using UnityEngine;

/// <summary>
/// State shared by every scene: the level being played, its counters, the sound switches and the
/// progress kept for the menu.
/// </summary>
public static class Global {

	public static bool isPaused = false;
	public static bool isWin = false;
	public static bool SFX = true;
	public static bool MUSIC = true;

	public static int HEALTH, PERLS, TARGET, TIME_FOR_LEVEL;
	public static int CHAPTER_CURRENT = 1;
	public static int LEVEL_CURRENT = 1;
	// Time.time at which the preloader passed half of its loading.
	public static float FPS;

	// Takes the current level's settings from the level table.
	public static void RELOAD () {
		Levels.RELOAD(CHAPTER_CURRENT, LEVEL_CURRENT);
		HEALTH = Levels.HEALTH;
		TIME_FOR_LEVEL = Levels.TIME;
		TARGET = Levels.TARGET;
	}

	// Opens a level of the current chapter; the highest level opened is kept.
	public static void CompleteLevel (int level) {
		if (level > LEVEL_OPENED(CHAPTER_CURRENT))
			PlayerPrefs.SetInt("level" + CHAPTER_CURRENT, level);
	}

	public static void CHAPTER_OPEN (int chapter) {
		PlayerPrefs.SetInt("chapter" + chapter, 1);
	}

	// The highest level opened in a chapter; level 1 always is.
	public static int LEVEL_OPENED (int chapter) {
		return PlayerPrefs.GetInt("level" + chapter, 1);
	}

	// Chapter 1 is always open.
	public static bool CHAPTER_OPENED (int chapter) {
		return chapter == 1 || PlayerPrefs.GetInt("chapter" + chapter) == 1;
	}
}
