// The host's part of CubeStacker, where Unity would load the game's scenes: it builds the scenes that the
// scripts expect and runs one frame per line of standard input (see README.md for the line format).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects by hand, wiring references into the scripts' fields, and drives the
/// engine. Start resets the engine and loads a scene. Each Frame applies a line's input, runs one
/// engine frame, prints what changed and loads any level a script asked for. Shown texts and the
/// button list are kept between frames so that only changes are printed.
/// </summary>
public static class Game
{
	/// <summary>
	/// Last printed text per object name. It is cleared on each load, so every text of a new scene
	/// prints on its first frame. Texts on objects that share a name share one entry.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// The button list last printed, already joined. It is empty after a load, so a scene that
	/// draws no buttons prints no buttons line.
	/// </summary>
	static string buttons = "";

	public static void Main(string[] args)
	{
		// With no argument the menu loads; any name other than menu or singleplayer builds the
		// multiplayer scene.
		Start(args.Length > 0 ? args[0] : "menu");
		// Every line runs one frame, even an empty one; the end of input ends the run.
		for (string line; (line = Console.ReadLine()) != null;) Frame(line);
	}

	public static void Start(string scene)
	{
		// Only Start resets time, gravity, input and network state; a level that a script loads
		// through Load keeps them.
		Engine.Reset();
		Load(scene);
	}

	static void Load(string scene)
	{
		// GameObject's constructor puts each new object in the scene, so the old scene must be
		// cleared before the builders run.
		Engine.Clear();
		shown.Clear();
		buttons = "";
		Console.WriteLine("scene: " + scene);
		if (scene == "menu") Menu();
		else if (scene == "singleplayer") SinglePlayer();
		else Multiplayer();
	}

	// One frame: what the player does in it, comma-separated; then what changed on the screen.
	public static void Frame(string line)
	{
		var show = new List<string>();
		// Items are trimmed and empty ones are dropped, so a line holding only "," still runs a
		// frame, with no input.
		foreach (var item in line.Split(',').Select(s => s.Trim()).Where(s => s != ""))
		{
			// The split gives at most three words, so in "set Name some text" the text keeps its
			// spaces; only three-word items look up an active object by that name.
			var w = item.Split(' ', 3);
			GameObject g = w.Length == 3 ? GameObject.Find(w[1]) : null;
			// The first match wins. Any item with '=' sets an axis, e.g. "Horizontal=0.5". "show
			// Name" drops its five leading characters. A send or set on a missing or inactive
			// object only prints a notice. A set fills a Slider if the object has one, else its
			// Text. Any other item is held as a key or button name for this frame.
			if (item.Contains('=')) Input.axes[item.Split('=')[0].Trim()] = float.Parse(item.Split('=')[1]);
			else if (w[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
			else if (w[0] == "click") GUI.click = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
			else if (w[0] == "show") show.Add(item.Substring(5));
			else if ((w[0] == "send" || w[0] == "set") && g == null) Console.WriteLine("no " + w[1] + " on the screen");
			else if (w[0] == "send") g.SendMessage(w[2]);
			else if (w[0] == "set" && g.GetComponent<Slider>() != null) g.GetComponent<Slider>().value = float.Parse(w[2]);
			else if (w[0] == "set") g.GetComponent<Text>().text = w[2];
			else Input.held.Add(item);
		}
		// Runs after all input is set and before the screen is read, so the output shows this
		// frame's result.
		Engine.Frame();
		foreach (var t in GameObject.scene.Select(o => o.GetComponent<Text>()).Where(t => t != null))
		{
			// A disabled Text, or one under an inactive parent, prints "(hidden)"; WeightText does
			// so while NextBlockMenu is inactive.
			var now = t.enabled && t.gameObject.activeInHierarchy ? t.text : "(hidden)";
			if (shown.TryGetValue(t.gameObject.name, out var before) && before == now) continue;
			Console.WriteLine(t.gameObject.name + ": " + now);
			shown[t.gameObject.name] = now;
		}
		// The joined list of this frame's buttons is printed only when it differs from the last
		// one printed.
		if (string.Join("; ", GUI.buttons) != buttons) Console.WriteLine("buttons: " + (buttons = string.Join("; ", GUI.buttons)));
		// Every object whose name was asked for is printed, active or not, so clones that share a
		// name each get a line.
		foreach (var o in GameObject.scene.Where(o => show.Contains(o.name))) Show(o);
		// The new scene is built after this frame's output; its first frame runs on the next line.
		if (Application.levelToLoad != null) Load(Application.levelToLoad);
	}

	/// <summary>
	/// Writes one line per object: its world transform, then each listed component it has, with a
	/// sound only while it plays.
	/// </summary>
	static void Show(GameObject o)
	{
		var t = o.transform;
		var s = $"{o.name}: position {t.position} scale {t.localScale} rotation {t.eulerAngles}";
		if (t.parent != null) s += " parent " + t.parent.gameObject.name;
		if (o.GetComponent<Renderer>() is Renderer r) s += " colour " + r.material.color;
		if (o.GetComponent<MeshFilter>() is MeshFilter m) s += " mesh " + m.mesh?.name;
		if (o.GetComponent<Rigidbody>() is Rigidbody b) s += $" mass {b.mass} kinematic {b.isKinematic} {b.interpolation} velocity {b.velocity}";
		if (o.GetComponent<FixedJoint>() is FixedJoint j) s += " joined to " + j.connectedBody?.gameObject.name;
		if (o.GetComponent<Collider>()?.material is PhysicMaterial p) s += " material " + p.name;
		if (o.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) s += $" playing {a.clip.name} at pitch {a.pitch:0.##}";
		if (o.GetComponent<Camera>() is Camera c) s += $" camera {(c.enabled ? "on" : "off")} fieldOfView {c.fieldOfView}";
		Console.WriteLine(s);
	}

	/// <summary>
	/// The parent is set before the local position and scale, so x, y, z and scale are relative to
	/// the parent and overwrite what the parent setter computed.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, float scale = 1)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localScale = new Vector3(scale, scale, scale);
		return g;
	}

	/// <summary>
	/// Returns the new component, not the object.
	/// </summary>
	static T Add<T>(string name, float x, float y, float z, GameObject parent = null) where T : Component, new() =>
		Make(name, x, y, z, parent).AddComponent<T>();

	/// <summary>
	/// Each clip lasts two seconds, so isPlaying stays true for 100 frames at 0.02 of unscaled time
	/// per frame.
	/// </summary>
	static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n, length = 2 }).ToArray();

	// A block prefab as the game's blocks are: Placeable, with a body, a box, a sound and the block scripts.
	static GameObject Block(string name, float x = 0)
	{
		// Built in the scene, then taken out by Engine.Prefab, so it exists only as a template for
		// Instantiate. x tilts it about the x axis, as with the cone's 270 degrees, and the mesh
		// is named like the block.
		var b = Make(name, 0, 0, 0);
		b.tag = "Placeable";
		b.transform.rotation = Quaternion.Euler(x, 0, 0);
		b.AddComponent<MeshFilter>().mesh = new Mesh { name = name };
		b.AddComponent<Renderer>();
		b.AddComponent<Collider>();
		b.AddComponent<Rigidbody>();
		b.AddComponent<AudioSource>().clip = Clips("hit")[0];
		b.AddComponent<collisionSound>();
		b.AddComponent<placedObjectScript>();
		return Engine.Prefab(b);
	}

	/// <summary>
	/// Only the multiplayer cube gets the MenuItem tag; the MainCamera tag lets Camera.main find
	/// the camera.
	/// </summary>
	static void Menu()
	{
		var camera = Make("Main Camera", 0, 1, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var multiplayer = Make("MultiplayerCube", -2, 1, 0, null, 2);
		multiplayer.tag = "MenuItem";
		var singlePlayer = Make("singlePlayerCube", 2, 1, 0, null, 2);
		foreach (var cube in new[] { multiplayer, singlePlayer })
		{
			cube.AddComponent<Collider>();
			cube.AddComponent<Renderer>();
		}
		var move = camera.AddComponent<smoothCameraMove>();
		move.leftAnchor = Make("LeftAnchor", -3, 1, -10);
		move.rightAnchor = Make("RightAnchor", 3, 1, -10);
		move.lookAt = Make("LookAt", 0, 1, 0);
		move.hitObject = multiplayer;
		move.cubeSound = Make("CubeSound", 0, 0, 0);
		move.cubeSound.AddComponent<AudioSource>().clip = new AudioClip { name = "cube", length = 0.5f };
		move.singlePlayerText = Make("singlePlayerText", 0, 0, 0);
		move.singlePlayerText.AddComponent<Text>().text = "Single Player";
		// The single-player label starts inactive, so it prints "(hidden)" until a script
		// activates it.
		move.singlePlayerText.SetActive(false);
		var music = Make("Music", 0, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<musicPlayer>().music = Clips("menu 1", "menu 2", "menu 3");
		var spawn = Add<spawnScript>("Spawner", 0, 0, 0);
		spawn.cubePrefab = Block("Cube");
		spawn.spawnArea = Make("SpawnArea", 0, 20, 20);
	}

	static void SinglePlayer()
	{
		var camera = Make("FirstPersonCharacter", 0, 2, -8);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// The placer rides 3 units in front of the camera as its child; the preview below is given
		// this same Mesh instance.
		var placer = Make("placeCube", 0, 0, 3, camera);
		placer.AddComponent<MeshFilter>().mesh = new Mesh { name = "Cube" };
		placer.AddComponent<Renderer>();
		placer.AddComponent<AudioSource>().clip = Clips("place")[0];
		var place = placer.AddComponent<sPlaceCube>();
		place.currentPlacement = Block("Cube");
		place.firstPerson = camera;
		var rotate = Add<objectRotate>("preview", 3, -2, 5, camera);
		rotate.gameObject.AddComponent<MeshFilter>().mesh = placer.GetComponent<MeshFilter>().mesh;
		rotate.placer = placer;
		// The preview's cube and the placer's current block are the same prefab object.
		rotate.cube = place.currentPlacement;
		rotate.sphere = Block("Sphere");
		rotate.cylinder = Block("Cylinder");
		rotate.cone = Block("Cone", 270);
		rotate.cubeMesh = rotate.cube.GetComponent<MeshFilter>().mesh;
		rotate.sphereMesh = rotate.sphere.GetComponent<MeshFilter>().mesh;
		rotate.cylinderMesh = rotate.cylinder.GetComponent<MeshFilter>().mesh;
		rotate.coneMesh = rotate.cone.GetComponent<MeshFilter>().mesh;
		var plane = Make("mainPlane", 0, -0.5f, 0);
		plane.transform.localScale = new Vector3(20, 1, 20);
		plane.AddComponent<MeshCollider>();
		Add<Text>("Text 1", 0, 0, 0);
		Add<getObjects>("ObjectCount", 0, 0, 0).gameObject.AddComponent<Text>();
		var pause = Add<pauseScript>("Pause", 0, 0, 0);
		pause.pauseMenu = Make("PauseMenu", 0, 0, 0);
		// Starts at 9.81, the magnitude of the gravity that Engine.Reset sets.
		Add<Slider>("GravitySlider", 0, 0, 0, pause.pauseMenu).value = 9.81f;
		pause.timeMachineText = Add<Text>("TimeText", 0, 0, 0, pause.pauseMenu).gameObject;
		pause.quitButton = Make("QuitButton", 0, 0, 0, pause.pauseMenu);
		// Hiding the menu makes its children inactive in the hierarchy too. Until it shows, "set
		// GravitySlider" prints that it is not on the screen and TimeText prints "(hidden)".
		pause.pauseMenu.SetActive(false);
		pause.mainPlane = plane;
		pause.noFrictionMaterial = new PhysicMaterial { name = "NoFriction" };
		var blockMenu = Add<nextPlacedBlockMenu>("BlockMenu", 0, 0, 0);
		blockMenu.nextBlockMenu = Make("NextBlockMenu", 0, 0, 0);
		Add<Slider>("Weight", 0, 0, 0, blockMenu.nextBlockMenu).value = 1;
		Add<Text>("WeightText", 0, 0, 0, blockMenu.nextBlockMenu).text = "Weight 1";
		blockMenu.nextBlockMenu.SetActive(false);
		blockMenu.pauseScriptReference = pause.gameObject;
		// Both fields point at the placer object.
		blockMenu.placeCubeScript = blockMenu.otherScript = placer;
	}

	/// <summary>
	/// No player is in the scene at start: the player, its camera and its placer become a prefab at
	/// the end. Only the ground, the texts and the Network object remain.
	/// </summary>
	static void Multiplayer()
	{
		// A box of 50 by 1 by 50 centred at -0.5, so its top is at y = 0.
		Make("Ground", 0, -0.5f, 0).AddComponent<Collider>().transform.localScale = new Vector3(50, 1, 50);
		Add<Text>("objectToPlace", 0, 0, 0).text = "cube";
		var sticky = Add<Text>("sticky", 0, 0, 0);
		sticky.text = "sticky";
		// The sticky label prints "(hidden)" while disabled.
		sticky.enabled = false;
		Add<Text>("numObjects", 0, 0, 0);
		var player = Make("Player", 0, 0, 0);
		player.AddComponent<CharacterController>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<NetworkView>();
		player.AddComponent<playerBehaviours>();
		var camera = Make("PlayerCamera", 0, 0.5f, 0, player);
		camera.tag = "MainCamera";
		// The camera starts disabled, so Camera.main finds no camera until a script enables it.
		camera.AddComponent<Camera>().enabled = false;
		camera.AddComponent<AudioSource>();
		camera.AddComponent<cameraScript>().music = Clips("game 1", "game 2");
		player.AddComponent<playerMovement>().thisCamera = camera;
		var placer = Make("Placer", 0, 0, 2, camera, 0.5f);
		placer.AddComponent<MeshFilter>();
		placer.AddComponent<Renderer>();
		placer.AddComponent<AudioSource>().clip = Clips("place")[0];
		placer.AddComponent<NetworkView>();
		placer.AddComponent<Collider>().isTrigger = true;
		var place = placer.AddComponent<placeCube>();
		place.playerObject = player;
		place.firstPersonCamera = camera;
		// cubePrefab and cube name the same prefab.
		place.cubePrefab = place.cube = Block("Cube");
		place.sphere = Block("Sphere");
		place.cylinder = Block("Cylinder");
		// The block prefabs get NetworkViews, so Network.Instantiate gives each copy's view its
		// own ID.
		foreach (var b in new[] { place.cube, place.sphere, place.cylinder }) b.AddComponent<NetworkView>();
		placer.GetComponent<MeshFilter>().mesh = place.cube.GetComponent<MeshFilter>().mesh;
		// Engine.Prefab removes the player and all its children from the scene.
		Add<NetworkScript>("Network", 0, 0, 0).playerPrefab = Engine.Prefab(player);
	}
}
