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
		Engine.Builders ["Level1"] = () => Level (Bus);
		Engine.Builders ["Level2"] = () => Level (Tractor);
		Engine.Builders ["Level3"] = () => Level (Truck<ObjectCounterTruck>, true);
		Engine.Builders ["Level4"] = () => Level (Truck<ObjectCounterPickUp>, true);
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

	// The prefabs CanvasInstatiator and Instantiator put in; the blank ones are placeholders.
	static void Interface ()
	{
		Engine.Prefab ("Prefabs/Canvas", () => {
			var canvas = Obj ("Canvas");
			var controls = Obj ("BusCanvas", canvas);
			foreach (var control in new [] { "Brake", "Gas", "View", "Steering" })
				Obj (control, controls);
			Obj ("life", canvas).AddComponent<Text> ().text = "5";
			Obj ("time", canvas).AddComponent<Text> ();
			var fader = Obj ("ScreenFader", canvas);
			fader.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
			fader.AddComponent<ScreenFader> ();
			return canvas;
		});
		Engine.Prefab ("Prefabs/UIController", () => {
			var ui = Obj ("UIController");
			ui.AddComponent<UITriger> ();
			Obj ("Win", ui, active: false);
			Obj ("Lose", ui, active: false);
			return ui;
		});
		foreach (var blank in new [] { "CanvasCam", "EventSystem", "Ground Material Manager", "Main Camera" })
			Engine.Prefab ("Prefabs/" + blank, () => new GameObject (blank));
		Engine.Register ("crash", new AudioClip { name = "crash" });
	}

	// A level: the vehicle under the holder tagged Vehicals (for the trucks the prefab that
	// Instantiator puts in), three stops (pick, drop, then the final pick), their map dots, the
	// map marker, the arrow, the countdown and an obstacle.
	static void Level (System.Func<GameObject, GameObject> vehicle, bool trucks = false)
	{
		Interface ();
		if (trucks) {
			Engine.Prefab ("Prefabs/Trucks", () => Holder ("Trucks", vehicle));
			Obj ("Level").AddComponent<Instantiator> ();
		} else {
			Obj ("Level").AddComponent<CanvasInstatiator> ();
			Holder ("Vehicals", vehicle);
		}
		Obj ("MapDotPlayer");
		var control = Obj ("GameController");
		var stops = control.AddComponent<GameController> ().stops = new GameObject [3];
		control.AddComponent<timer> ().totalTime = 90;
		var map = Obj ("Map Sprites", null, 0, 500);
		string[] kinds = { "StopTriggerPick", "StopTriggerDrop", "StopTriggerPick" };
		for (int i = 0; i < 3; i++) {
			stops [i] = Obj ("Stop" + (i + 1), null, i == 0 ? 0 : 100, 0, i == 2 ? 200 : 100, i == 0);
			Box (Obj ("Trigger", stops [i], tag: kinds [i]), 10, 4, 10, true);
			Obj ("Sign", stops [i], 6);
			Obj ("Marker", stops [i], 0, 6);
			Obj (stops [i].name, map, stops [i].transform.position.x, 0, stops [i].transform.position.z);
		}
		Obj ("Finish", stops [2].transform.GetChild (0).gameObject);
		Obj ("arrow").AddComponent<arrow> ().goal = stops [0].transform;
		Box (Obj ("Obstacle", null, 50, 0, 0, tag: "hit"), 4, 4, 4);
	}

	static GameObject Holder (string name, System.Func<GameObject, GameObject> vehicle)
	{
		var holder = Obj (name, tag: "Vehicals");
		vehicle (holder).AddComponent<stickwith> ();
		return holder;
	}

	// A vehicle's body: a solid box with a Rigidbody.
	static GameObject Body (string name, GameObject holder)
	{
		var body = Obj (name, holder);
		Box (body, 2, 2, 4);
		body.AddComponent<Rigidbody> ();
		return body;
	}

	// The bed behind the cab, a trigger that counts the cargo, and the cargo group over it: two
	// items tagged goods, shown when picked.
	static void Bed<T> (GameObject vehicle, string cargo) where T : Component, new ()
	{
		var bed = Obj ("Bed", vehicle, 0, 1, -4);
		Box (bed, 3, 2, 3, true);
		bed.AddComponent<T> ();
		var group = Obj (cargo, vehicle, 0, 1, -4);
		for (int i = 0; i < 2; i++)
			Box (Obj ("Cargo" + i, group, i - 0.5f, 0, 0, false, "goods"), 0.5f, 0.5f, 0.5f);
	}

	// The bus: drop and pick passenger groups as children count-3 and count-2, each with two
	// passengers, their walk target and their parking spot; the passenger camera last.
	static GameObject Bus (GameObject holder)
	{
		var bus = Body ("Bus", holder);
		bus.AddComponent<PassengerPicker> ();
		foreach (var name in new [] { "PassengersIn", "PassengersOut" }) {
			var group = Obj (name, bus);
			var walkers = new [] { Obj (name + "0", group, 0, 0, -2, false), Obj (name + "1", group, 0, 0, 2, false) };
			var target = Obj ("Target", group, -30);
			Obj ("Seat", group);
			foreach (var walker in walkers)
				walker.AddComponent<PassengerMover> ().target = target.transform;
		}
		Obj ("PassengerCamera", bus, 0, 3, -6, false);
		return bus;
	}

	// The tractor: the physics tyres and the visual wheels RotateTractorTyre finds by name, and
	// Goods on its bed; a trolley waits parked at 20 0 0 with its hitch TrolyJ.
	static GameObject Tractor (GameObject holder)
	{
		var tractor = Body ("Tractor", holder);
		tractor.AddComponent<TractorPicker> ();
		tractor.AddComponent<MakeJoint> ();
		tractor.AddComponent<RotateTractorTyre> ();
		Obj ("BTire_RL", tractor, -1, 0, -1.5f).transform.localRotation = Quaternion.Euler (30, 0, 0);
		Obj ("BTire_FL", tractor, -1, 0, 1.5f).transform.localRotation = Quaternion.Euler (60, 0, 0);
		foreach (var wheel in new [] { "LB_Wheel_LOD2", "RB_Wheel_LOD2", "WL", "WR", "LF_Wheel_LOD2", "RF_Wheel_LOD2" })
			Obj (wheel, tractor);
		Bed<ObjectCounterTractor> (tractor, "Goods");
		var trolley = Obj ("Trolley", Obj ("Parking", null, 20));
		var body = trolley.AddComponent<Rigidbody> ();
		body.isKinematic = true;
		body.useGravity = false;
		Box (Obj ("TrolyJ", trolley), 2, 2, 2, true);
		return tractor;
	}

	// The truck: the bed with its counter, the cargo group as child count-2, its camera last.
	static GameObject Truck<T> (GameObject holder) where T : Component, new ()
	{
		var truck = Body ("Truck", holder);
		truck.AddComponent<TruckPicker> ();
		Bed<T> (truck, "Cargo");
		Obj ("TruckCamera", truck, 0, 3, -8);
		return truck;
	}
}
