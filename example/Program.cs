using System;
using System.Linq;
using UnityEngine;

// The host's part: loads "MENU" as Unity loads the first scene, then plays the input lines
// (key K N, press K, click X Y, touch X Y N, wait N) and prints what is on screen after each.
public static class Program {

	public static void Main () {
		Application.LoadLevel("MENU");
		RUN(1);
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			AudioSource.played.Clear();
			if (word[0] == "key" || word[0] == "press") {
				KeyCode key = Enum.Parse<KeyCode>(word[1]);
				Input.held.Add(key);
				RUN(word[0] == "key" ? int.Parse(word[2]) : 1);
				Input.held.Remove(key);
			}
			if (word[0] == "click") {
				Input.mousePosition = PIXEL(word[1], word[2]);
				Input.mouseHeld = true;
				RUN(1);
				Input.mouseHeld = false;
				RUN(1);
			}
			if (word[0] == "touch") {
				Vector3 at = PIXEL(word[1], word[2]);
				Input.touches = new[] { new Touch { position = new Vector2(at.x, at.y) } };
				RUN(int.Parse(word[3]));
				Input.touches = new Touch[0];
			}
			if (word[0] == "wait") RUN(int.Parse(word[1]));
			PRINT();
		}
	}

	// X and Y are fractions of the screen from the top left.
	static Vector3 PIXEL (string x, string y) => new Vector3(float.Parse(x) * Screen.width, (1 - float.Parse(y)) * Screen.height, 0);

	static void RUN (int frames) {
		for (int i = 0; i < frames && !Application.isQuitting; i++)
			PlayerLoop.Frame();
	}

	static void PRINT () {
		string pictures = string.Join(" ", GameObject.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>()
			.Where(t => t.enabled && t.transform.position.x >= 0 && t.transform.position.x <= 1 && t.transform.position.y >= 0 && t.transform.position.y <= 1)
			.Select(t => t.texture.name == t.name ? t.name : t.name + "=" + t.texture.name));
		string texts = string.Join(" ", GameObject.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Select(t => t.name + " " + t.text));
		GameObject player = GameObject.Find("Player");
		Console.WriteLine("frame " + Time.frameCount + " " + Application.loadedLevelName + " | " + pictures + " | " + texts
			+ (player ? " | player " + player.transform.position : "") + " | health " + Global.HEALTH + " perls " + Global.PERLS
			+ " | sounds " + string.Join(" ", AudioSource.played));
	}
}
