// The start: plays the Unity player's part on the stand-in in stubs/. It registers the resources and the three scenes,
// runs the game as an Android device, clicks the button named by each line typed and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Maps each button made by MakeButton to the name of the public ButtonManager method that Type
	/// invokes for it. Entries are never removed, so buttons from unloaded scenes stay here; Type
	/// skips them because a destroyed object compares equal to null.
	/// </summary>
	static Dictionary<GameObject, string> wiring = new Dictionary<GameObject, string> ();

	public static void Main ()
	{
		Setup ();
		// Set before the first frame, so every Awake and Start the game runs already sees Android.
		Application.platform = RuntimePlatform.Android;
		// LoadLevel only records the name. Run(0.5f) makes round(0.5 / 0.02) = 25 frames: the Home
		// scene is built at the end of the first one, and the other 24 let its behaviours start
		// and update before the screen is printed.
		Application.LoadLevel ("Home");
		Engine.Run (0.5f);
		Console.Write (Screen ());
		string line;
		// Quit is checked before reading, so no further line is read once the game has asked to
		// quit; the end of input also ends the loop.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			if (!Type (line.Trim ())) {
				Console.WriteLine ("No " + line.Trim () + " on screen");
			}
			Engine.Run (0.5f);
			Console.Write (Screen ());
		}
		if (Engine.quit) {
			Console.WriteLine ("The game has quit");
		}
	}

	// A button's name clicks it; "escape" holds the back key for a frame; "drag N" moves the list sideways.
	public static bool Type (string line)
	{
		if (line == "escape") {
			Engine.keys.Add (KeyCode.Escape);
			// Run(0.02f) is exactly one frame, so each Update sees the key held once. Removing the
			// key afterwards keeps it from counting as held in later frames.
			Engine.Run (0.02f);
			Engine.keys.Remove (KeyCode.Escape);
			return true;
		}
		if (line.StartsWith ("drag ")) {
			// Takes the first object that carries the list component. Only the LeaderBoard scene
			// adds one, so in other scenes a drag reports that nothing is on screen.
			ScroolViewLimitSpring list = Engine.objects.Select (g => g.GetComponent<ScroolViewLimitSpring> ()).FirstOrDefault (s => s != null);
			if (list == null) {
				return false;
			}
			Vector3 p = list.transform.localPosition;
			// The text after "drag " is parsed as the offset: "drag -120" moves x from 0 to -120.
			// Text that is not a number throws a FormatException out of Main.
			list.transform.localPosition = new Vector3 (p.x + float.Parse (line.Substring (5)), p.y, p.z);
			return true;
		}
		foreach (KeyValuePair<GameObject, string> button in wiring) {
			// Inactive buttons cannot be clicked, such as Mo before it is shown or anything under
			// a hidden cover. When several live buttons share a name, the first match in the map
			// wins.
			if (button.Key != null && button.Key.activeInHierarchy && button.Key.name == line) {
				// The method is looked up by name on ButtonManager and called with no arguments on
				// the clicked button's own ButtonManager.
				typeof (ButtonManager).GetMethod (button.Value).Invoke (button.Key.GetComponent<ButtonManager> (), null);
				return true;
			}
		}
		return false;
	}

	// The scene, each active object that shows a text or a sprite, and whether the music plays.
	public static string Screen ()
	{
		bool music = Engine.objects.Any (g => g.activeInHierarchy && g.GetComponent<AudioSource> () != null && g.GetComponent<AudioSource> ().isPlaying);
		StringBuilder screen = new StringBuilder ("== " + Application.loadedLevelName + ", music " + (music ? "plays" : "off") + "\n");
		// Only roots are walked, and Show recurses into their children. Prefabs registered as
		// resources have been taken out of the objects list, so they never appear.
		foreach (GameObject root in Engine.objects.Where (g => g.transform.parent == null)) {
			Show (root, "", screen);
		}
		return screen.ToString ();
	}

	static void Show (GameObject g, string path, StringBuilder screen)
	{
		// Stopping at an inactive object also skips its whole subtree, so starting from the roots
		// this prints exactly what is active in the hierarchy.
		if (!g.activeSelf) {
			return;
		}
		path += g.name;
		Text text = g.GetComponent<Text> ();
		Image image = g.GetComponent<Image> ();
		// && binds tighter than ||, so this matches a text, or an image that has a sprite. Output
		// looks like "  mo/xingau1 (-40, 0) [xingau1]".
		if (text != null || image != null && image.sprite != null) {
			Vector3 p = g.transform.localPosition;
			screen.AppendLine ("  " + path + " (" + p.x + ", " + p.y + ") " + (text != null ? "\"" + text.text + "\"" : "[" + image.sprite.name + "]"));
		}
		for (int i = 0; i < g.transform.childCount; i++) {
			Show (g.transform.GetChild (i).gameObject, path + "/", screen);
		}
	}

	public static void Setup ()
	{
		string[] art = { "bau", "ca", "cua", "ga", "nai", "tom" };
		for (int i = 0; i < art.Length; i++) {
			// Sprites/1 to Sprites/6 are named after art in order; for example, Sprites/4 is "ga".
			Engine.Resource ("Sprites/" + (i + 1), Blank (art [i]));
		}
		Engine.Resource ("Sprites/sound", Blank ("sound"));
		Engine.Resource ("Sprites/mute", Blank ("mute"));
		Engine.Resource ("Prefabs/cover", Picture ("cover", null, 0, 0));
		GameObject tien = Picture ("tien", null, 0, 0);
		tien.AddComponent<Canvas> ();
		tien.AddComponent<SortingOrder> ();
		// The label is attached before registration so that MakeAsset removes it from the scene
		// together with tien.
		Label ("money", tien.transform, 0, 0);
		Engine.Resource ("Prefabs/tien", tien);
		Engine.scenes ["Home"] = HomeScene;
		Engine.scenes ["Main"] = MainScene;
		Engine.scenes ["LeaderBoard"] = LeaderBoardScene;
	}

	static void HomeScene ()
	{
		GameObject manager = new GameObject ("HomeManager");
		manager.AddComponent<AudioSource> ();
		HomeManager home = manager.AddComponent<HomeManager> ();
		// AddComponent has already run the manager's Awake and OnEnable, so these fields are
		// filled after them but before Start, which the next frame calls.
		home.lbMoney = Label ("lbMoney", null, 0, 200);
		home.btnmute = MakeButton ("sound", null, "Sound", 200, 200);
		MakeButton ("Play", null, "Play", 0, 0);
		MakeButton ("LeaderBoard", null, "LeaderBoard", 0, -80);
		MakeButton ("FiveStar", null, "FiveStar", -200, 200);
		MakeButton ("Quit", null, "Quit", 0, -160);
		home.cover = Picture ("cover", null, 0, 0);
		MakeButton ("Agree", home.cover.transform, "Agree", -100, -50);
		MakeButton ("Remind", home.cover.transform, "Remind", 0, -50);
		MakeButton ("Cancel", home.cover.transform, "Cancel", 100, -50);
	}

	static void MainScene ()
	{
		GameObject manager = new GameObject ("GameManager");
		manager.AddComponent<AudioSource> ();
		manager.AddComponent<AdMobPlugin> ();
		GameManager game = manager.AddComponent<GameManager> ();
		game.open_sound = new AudioClip ();
		game.dice_sound = new AudioClip ();
		game.mo = Picture ("mo", null, 0, 100);
		for (int i = 1; i <= 6; i++) {
			// x = 40 * i - 140 places the anchors from -100 (i = 1) to 100 (i = 6), 40 apart.
			Thing ("anchor" + i, game.mo.transform, 40 * i - 140, -60);
		}
		game.xingau1 = Picture ("xingau1", game.mo.transform, -40, 0);
		game.xingau2 = Picture ("xingau2", game.mo.transform, 0, 0);
		game.xingau3 = Picture ("xingau3", game.mo.transform, 40, 0);
		game.up = Picture ("up", null, 0, 400);
		game.btnXoc = MakeButton ("Xoc", null, "Xoc", 0, -150);
		game.btnMo = MakeButton ("Mo", null, "Mo", 0, -150);
		// Mo starts hidden, so only Xoc can be typed at that spot until the game shows Mo.
		game.btnMo.SetActive (false);
		game.bau = MakeButton ("bau", null, "Bau", -150, -50);
		game.cua = MakeButton ("cua", null, "Cua", 0, -50);
		game.tom = MakeButton ("tom", null, "Tom", 150, -50);
		game.ca = MakeButton ("ca", null, "Ca", -150, -100);
		game.ga = MakeButton ("ga", null, "Ga", 0, -100);
		game.nai = MakeButton ("nai", null, "Nai", 150, -100);
		game.lbTotalScore = Label ("lbTotalScore", null, 0, -250);
		game.lbMoney = Label ("lbMoney", null, 200, 250);
		game.thongbao = Thing ("thongbao", null, 0, 0);
		Label ("text", game.thongbao.transform, 0, 0);
		game.thongbao.SetActive (false);
		game.bartien = Picture ("bartien", null, 0, -400);
		foreach (int menhGia in new[] { 1, 2, 5, 10, 20, 40 }) {
			// x = 5 * menhGia - 100 spreads the notes from -95 (1k) to 100 (40k). Typing "10k"
			// calls Money10k.
			GameObject button = MakeButton (menhGia + "k", game.bartien.transform, "Money" + menhGia + "k", 5 * menhGia - 100, 0);
			// The pressed and disabled sprites get names such as "20k pressed", so a swap shows up
			// in the printed screen.
			button.AddComponent<Button> ().spriteState = new SpriteState { pressedSprite = Blank (button.name + " pressed"), disabledSprite = Blank (button.name + " disabled") };
		}
		MakeButton ("CloseBarTien", game.bartien.transform, "CloseBarTien", 150, 0);
		MakeButton ("sound", null, "MainSound", 200, 200);
		MakeButton ("Home", null, "Home", -200, 200);
		string[] house = { "KoBau", "KoCua", "KoTom", "KoCa", "KoGa", "KoNai", "Next1Vong", "Next2Vong" };
		for (int i = 0; i < house.Length; i++) {
			// y = 150 - 30 * i lists the buttons from KoBau at 150 down to Next2Vong at -60.
			MakeButton (house [i], null, house [i], 300, 150 - 30 * i);
		}
		game.luatchoi = Picture ("luatchoi", null, 0, 0);
		MakeButton ("CancelRule", game.luatchoi.transform, "CancelRule", 100, 100);
	}

	static void LeaderBoardScene ()
	{
		GameObject manager = new GameObject ("LeaderBoardManager");
		manager.AddComponent<AudioSource> ();
		manager.AddComponent<LeaderBoardManager> ();
		// This is the only object in any scene with the scroll component, which is what "drag"
		// moves.
		Picture ("list", null, 0, 0).AddComponent<ScroolViewLimitSpring> ();
		MakeButton ("Home", null, "Home", -200, 200);
	}

	// A blank placeholder for the art.
	static Sprite Blank (string name)
	{
		Sprite sprite = new Sprite ();
		// Screen prints this name in brackets, so it identifies which art an image shows.
		sprite.name = name;
		return sprite;
	}

	static GameObject Thing (string name, Transform parent, float x, float y)
	{
		GameObject g = new GameObject (name);
		// The parent is set before the position, so the given x and y stay local to the parent.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	static GameObject Picture (string name, Transform parent, float x, float y)
	{
		GameObject g = Thing (name, parent, x, y);
		g.AddComponent<Image> ().sprite = Blank (name);
		return g;
	}

	static Text Label (string name, Transform parent, float x, float y)
	{
		return Thing (name, parent, x, y).AddComponent<Text> ();
	}

	// A button calls the ButtonManager method it is wired to, as the inspector's click event would.
	static GameObject MakeButton (string name, Transform parent, string method, float x, float y)
	{
		GameObject g = Picture (name, parent, x, y);
		g.AddComponent<ButtonManager> ();
		wiring [g] = method;
		return g;
	}
}
