// The scenes Unity would read from scene files, built in code by the host when each one loads.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register ()
	{
		Engine.Scenes.Clear ();
		Engine.Scenes.AddRange (new [] { "Menu", "VehicleSelection", "LevelSelection", "Level1", "Level2", "Level3", "Level4" });
		Engine.Builders ["Menu"] = Menu;
		Engine.Builders ["VehicleSelection"] = () => Obj ("car").AddComponent<rotateCar> ();
		Engine.Builders ["LevelSelection"] = LevelSelect;
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		g.SetActive (active);
		return g;
	}

	static Collider Box (GameObject g, float x, float y, float z, bool trigger = false)
	{
		var box = g.AddComponent<Collider> ();
		box.size = new Vector3 (x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	// A sprite with a collider, 80 x 40 pixels, centred on screen point (x, y).
	static GameObject Button (string name, GameObject parent, float x, float y)
	{
		var b = Obj (name, parent, x, y);
		b.AddComponent<SpriteRenderer> ();
		Box (b, 80, 40, 1);
		return b;
	}

	static void Menu ()
	{
		var menu = Obj ("Menu1").AddComponent<Menu1> ();
		menu.Camra = Obj ("Main Camera", null, 0, 0, -10).AddComponent<Camera> ();
		var main = Obj ("main", menu.gameObject);
		Button ("play", main, 400, 300);
		Button ("store", main, 400, 200);
		Button ("mute", main, 640, 420);
		Button ("unmute", main, 740, 420);
		var loading = Obj ("loading", menu.gameObject, active: false);
		var fill = Obj ("slider", loading).AddComponent<slider> ();
		fill.circularSilder = fill.gameObject.AddComponent<Image> ();
		fill.time = 2;
		var quit = Obj ("quit", menu.gameObject, 0, 0, -1, false);
		Button ("confirm", quit, 300, 100);
		Button ("cancel", quit, 500, 100);
		menu.main = main.transform;
		menu.loading = loading.transform;
		menu.quit = quit.transform;
	}

	static void LevelSelect ()
	{
		Obj ("Main Camera", null, 0, 0, -10, tag: "MainCamera").AddComponent<Camera> ();
		var root = Obj ("LevelSelection");
		var ls = root.AddComponent<LevelSelection> ();
		ls.levels = Obj ("levels", root).transform;
		ls.Levels = new GameObject [4];
		for (int i = 0; i < 4; i++) {
			ls.Levels [i] = Button ("level" + (i + 1), ls.levels.gameObject, 160 + 160 * i, 300);
			Obj ("glow", ls.Levels [i]).AddComponent<Animation> ();
		}
		ls.leftButton = Button ("left", root, 40, 300);
		ls.rightButton = Button ("right", root, 760, 300);
		ls.backButton = Button ("back", root, 60, 40);
		ls.nextButton = Button ("next", root, 740, 40);
		ls.page1 = Obj ("page1", root);
		ls.page2 = Obj ("page2", root, active: false);
		ls.loading = Obj ("loading", root, active: false);
		ls.lockDialog = Obj ("lockDialog", root, 0, 0, -1, false);
		ls.lockDialog.AddComponent<Animation> ();
		ls.lockDialogOkButton = Button ("ok", ls.lockDialog, 400, 160);
		ls.RaceLeftText = Obj ("RaceLeftText", root).AddComponent<TextMesh> ();
		for (int i = 0; i < 3; i++)
			Obj ("race" + i, ls.RaceLeftText.gameObject).AddComponent<SpriteRenderer> ();
	}
}
