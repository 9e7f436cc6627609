// Stand-in for the scene files that Unity would load: builds each scene the code loads, by name,
// with the objects its scripts look up and those scripts added to them. Textures are blank
// placeholders named after their object.
using System;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// A name with no scene here builds nothing, so the change of level leaves an empty scene.
	/// Unity instead refuses a level that is missing from the build and keeps the current one.
	/// </summary>
	public static void BUILD (string name) {
		if (name == "preload") NEW("preloader", null, typeof(preloader));
		for (int chapter = 1; chapter <= 5; chapter++)
			if (name == "episode_" + chapter + "_2") EPISODE();
		if (name == "RESULT") RESULT();
		if (name == "EXIT") EXIT();
		if (name == "MENU") MENU();
	}

	static GameObject NEW (string name, Transform parent, params Type[] components) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		foreach (Type component in components)
			g.AddComponent(component);
		return g;
	}

	static GameObject AT (GameObject g, float x, float y, float z) {
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	// A picture at (x, y) on the screen.
	static void PICTURE (string name, float x, float y, bool shown, Transform parent) {
		GameObject g = AT(NEW(name, parent, typeof(GUITexture)), x, y, 0);
		g.guiTexture.texture = new Texture { name = name };
		g.guiTexture.enabled = shown;
	}

	// A button's picture and, hidden, its pressed picture; the script places the button.
	static void BUTTON (string name, Transform parent) {
		PICTURE(name, 0, 0, true, parent);
		PICTURE(name + "_pressed", 0, 0, false, parent);
	}

	static void SOUNDS (params string[] names) {
		foreach (string name in names)
			NEW(name, null, typeof(AudioSource));
	}

	static GameObject BODY (string name, string tag, float radius, params Type[] components) {
		GameObject g = NEW(name, null, components);
		g.tag = tag;
		((Collider)g.AddComponent(typeof(Collider))).radius = radius;
		return g;
	}

	static void EPISODE () {
		GameObject player = BODY("Player", "Player", 1, typeof(Movement));
		NEW("model", player.transform);
		NEW("GameSpace", null, typeof(Interface), typeof(Bonus), typeof(Enemy), typeof(GameSpace2));
		AT(NEW("Timer", null, typeof(GUIText)), 0.5f, 0.95f, 0);
		AT(NEW("Perls", null, typeof(GUIText)), 0.8f, 0.95f, 0);
		for (int i = 1; i <= 5; i++)
			PICTURE("heart" + i, 0.25f + 0.05f * i, 0.95f, true, null);
		BUTTON("pause", null);
		BUTTON("finish", null);
		PICTURE("paused", 0.5f, 0.5f, false, null);
		SOUNDS("music", "click", "wrong", "perlsnd", "bonussnd", "tum");
		for (int i = 1; i <= 20; i++)
			AT(NEW("perl" + i, null, typeof(MeshRenderer), typeof(Spoil), typeof(PerlBeh)), 0, 0, 5 * i);
		AT(NEW("heart", null, typeof(MeshRenderer)), -10, 0, 10);
		AT(NEW("clock", null, typeof(MeshRenderer)), 10, 0, 10);
		AT(NEW("mask", null, typeof(MeshRenderer)), -10, 0, 30);
		AT(NEW("star", null, typeof(MeshRenderer)), 10, 0, 30);
		AT(NEW("star2", null, typeof(MeshRenderer)), 10, 1, 30);
		AT(BODY("monster1", "Enemy", 1.5f), 60, 0, 20);
		AT(BODY("monster2", "Enemy", 1.5f), 55, 0, 90);
		EnemyMovement chaser = (EnemyMovement)AT(BODY("monster3", "Enemy", 1.5f, typeof(EnemyMovement)), -60, 0, 50).GetComponent(typeof(EnemyMovement));
		chaser.Personage = player.transform;
		chaser.TUM = GameObject.Find("tum").audio;
		BODY("floor", "plane1", 200);
		AT(BODY("tree", "dec_par", 1, typeof(decor), typeof(MeshRenderer)), -80, 0.7f, -80);
		Mesh quad = new Mesh();
		quad.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) };
		quad.triangles = new[] { 0, 2, 1, 1, 2, 3 };
		Material stone = new Material { name = "stone" };
		Transform rocks = AT(NEW("rocks", null, typeof(CombineChildren)), 20, 0, -20).transform;
		for (int i = 0; i < 2; i++) {
			GameObject rock = AT(NEW("rock" + i, rocks, typeof(MeshFilter), typeof(MeshRenderer)), 20 + 3 * i, 0, -20);
			((MeshFilter)rock.GetComponent(typeof(MeshFilter))).sharedMesh = quad;
			rock.renderer.material = stone;
		}
	}

	static void RESULT () {
		NEW("Result", null, typeof(Result));
		Transform layout = NEW("LAYOUT", null).transform;
		PICTURE("result", 0.5f, 0.8f, true, layout);
		foreach (string button in new[] { "repeat", "next", "menu" })
			BUTTON(button, layout);
		PICTURE("victory", 0, 0, false, null);
		PICTURE("youlose", 0, 0, false, null);
		SOUNDS("music", "musiclose", "click", "wrong");
	}

	static void EXIT () {
		NEW("ExitScreen", null, typeof(ExitScreen));
		BUTTON("yes", null);
		BUTTON("no", null);
		PICTURE("exitrate", 0, 0, true, null);
		SOUNDS("click", "wrong");
	}

	// A layout per State, named after it, holding that screen's buttons and pictures.
	static void MENU () {
		NEW("Menu", null, typeof(Menu));
		Transform[] layout = new Transform[7];
		for (int s = 0; s < 7; s++) {
			layout[s] = NEW(((State)s).ToString(), null).transform;
			if (s > 0) BUTTON("back" + (State)s, layout[s]);
		}
		foreach (string button in new[] { "play", "options", "help", "authors", "gold", "exit" })
			BUTTON(button, layout[(int)State.Start]);
		for (int i = 1; i <= 5; i++)
			BUTTON("chapter" + i, layout[(int)State.Chapters]);
		for (int i = 1; i <= 20; i++)
			BUTTON("level" + i, layout[(int)State.Levels]);
		BUTTON("music", layout[(int)State.Options]);
		BUTTON("sfx", layout[(int)State.Options]);
		PICTURE("helpscreen", 0.5f, 0.5f, true, layout[(int)State.HelpScreen]);
		PICTURE("authorsscreen", 0.5f, 0.5f, true, layout[(int)State.AuthorsScreen]);
		PICTURE("goldscreen", 0.5f, 0.5f, true, layout[(int)State.Gold]);
		SOUNDS("click", "wrong");
	}
}
