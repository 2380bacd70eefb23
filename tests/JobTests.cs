using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base class that gives each test class short helpers for feeding frames and finding the objects
/// it checks.
/// </summary>
public class Play
{
	/// <summary>
	/// Runs one frame per string, in order, so each string is the whole input of its frame.
	/// </summary>
	public static void Run(params string[] lines)
	{
		foreach (var line in lines) Game.Frame(line);
	}

	/// <summary>
	/// Repeats one input line for n frames; a key in it counts as held every frame, but as pressed
	/// only in the first, since Input.GetKeyDown needs it absent from the previous frame.
	/// </summary>
	public static void Frames(int n, string line = "")
	{
		for (var i = 0; i < n; i++) Game.Frame(line);
	}

	/// <summary>
	/// Every placed or spawned block carries the "Placeable" tag, so this counts all blocks in the
	/// scene.
	/// </summary>
	public static GameObject[] Blocks => GameObject.FindGameObjectsWithTag("Placeable");
	public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
}

public class MenuTests : Play
{
	[Fact]
	public void HoverTurnsTheCubeRedPlaysTheSoundOnceAndFire1LoadsMain()
	{
		Game.Start("menu");
		// One frame with the mouse over the multiplayer cube is enough to turn it red and start
		// its sound.
		Run("mouse 300 300");
		var sound = GameObject.Find("CubeSound").GetComponent<AudioSource>();
		Assert.Equal(Color.red, GameObject.Find("MultiplayerCube").GetComponent<Renderer>().material.color);
		Assert.True(sound.isPlaying);
		// Time.unscaledTime advances 0.02 per frame, so 30 frames are 0.6 seconds, after which the
		// hover sound is expected to have stopped even though the mouse stays on the cube.
		Frames(30, "mouse 300 300");
		Assert.False(sound.isPlaying);
		// A Network object in the scene is taken as proof that the main scene was loaded.
		Run("mouse 300 300, Fire1");
		Assert.NotNull(GameObject.Find("Network"));
		Assert.Equal(0, Engine.exceptions);
	}

	[Fact]
	public void SinglePlayerCubeShowsTheTextUntilTheMouseMovesOffAndFire1LoadsSinglePlayer()
	{
		Game.Start("menu");
		Run("mouse 500 300");
		var cube = GameObject.Find("singlePlayerCube").GetComponent<Renderer>().material;
		Assert.Equal(Color.red, cube.color);
		Assert.NotNull(GameObject.Find("singlePlayerText"));
		// Moving the mouse off the cube resets its colour to white and removes the text object.
		Run("mouse 400 0");
		Assert.Equal(Color.white, cube.color);
		Assert.Null(GameObject.Find("singlePlayerText"));
		// The first frame re-enters the hover, the second clicks; the placeCube object shows the
		// single-player scene loaded.
		Run("mouse 500 300", "mouse 500 300, Fire1");
		Assert.NotNull(GameObject.Find("placeCube"));
		Assert.Equal(0, Engine.exceptions);
	}

	[Fact]
	public void CameraGlidesToTheLeftAnchorThenTheRightOneAfterSixSeconds()
	{
		Game.Start("menu");
		// At timeScale 1 each frame adds 0.02 to Time.time, so 299 frames is 5.98 seconds, just
		// before the six-second switch; 100 more frames carry it past.
		Frames(299);
		var camera = GameObject.Find("Main Camera").transform;
		Assert.True(camera.position.x < -2.9f);
		Assert.Equal(16.7f, camera.eulerAngles.y, 0.1f);
		Frames(100);
		Assert.True(camera.position.x > 0);
	}

	[Fact]
	public void JumpPushesThePlaceableBlocksUp()
	{
		Game.Start("menu");
		// Twenty frames give the spawner time to drop blocks before Jump is pressed.
		Frames(20);
		var blocks = Blocks;
		Run("Jump");
		Assert.All(blocks, b => Assert.True(b.GetComponent<Rigidbody>().velocity.y > 5));
	}

	[Fact]
	public void MusicStartsAnotherClipOnlyOnceTheLastHasEnded()
	{
		Game.Start("menu");
		Run("");
		var music = GameObject.Find("Music").GetComponent<AudioSource>();
		// Play sets the end time to unscaledTime + 0.5, so the clip plays for 25 frames: still
		// current after 20 and replaced after 30.
		var clip = music.clip = new AudioClip { length = 0.5f };
		music.Play();
		Frames(20);
		Assert.Same(clip, music.clip);
		Frames(10);
		Assert.NotSame(clip, music.clip);
		Assert.True(music.isPlaying);
	}
}

public class SandboxTests : Play
{
	[Fact]
	public void PlaceCopiesTheChosenShapeAtThePlacerWithItsScaleAndARandomColour()
	{
		Game.Start("singleplayer");
		// The empty frames between the Place presses make the second Place a new press rather than
		// a held key, so it places a second block.
		Run("2", "", "Place", "", "Place");
		var placer = GameObject.Find("placeCube");
		var blocks = Blocks;
		Assert.Equal(2, blocks.Length);
		Assert.All(blocks, b => Assert.Equal("Sphere(Clone)", b.name));
		// Blocks are expected at the placer's z and scale, but each with its own random colour.
		Assert.Equal(placer.transform.position.z, blocks[0].transform.position.z);
		Assert.Equal(placer.transform.localScale, blocks[0].transform.localScale);
		Assert.NotEqual(blocks[0].GetComponent<Renderer>().material.color, blocks[1].GetComponent<Renderer>().material.color);
		Assert.True(placer.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("2 Objects", Text("ObjectCount"));
		Assert.Equal(0, Engine.exceptions);
	}

	[Fact]
	public void PhysicsOffPlacesKinematicBlocksUntilToggledBack()
	{
		Game.Start("singleplayer");
		// The first send turns physics off and the second turns it back on, so only the block
		// placed between them is kinematic.
		Run("send placeCube disablePhysics, Place", "send placeCube disablePhysics", "Place");
		Assert.Equal(new[] { true, false }, Blocks.Select(b => b.GetComponent<Rigidbody>().isKinematic));
	}

	[Fact]
	public void ScrollMovesThePlacerAlongTheViewAndANegativeScaleIsSetBack()
	{
		Game.Start("singleplayer");
		// Axis values are consumed per frame: the scroll of 1 moves the placer to z = -2 and a
		// Scale axis of 1 grows it from 1 to 1.2.
		Run("Mouse ScrollWheel=1", "Scale=1");
		var placer = GameObject.Find("placeCube").transform;
		Assert.Equal(-2f, placer.position.z, 0.01f);
		Assert.Equal(1.2f, placer.localScale.x, 0.01f);
		// A Scale axis of -8 would make the scale negative, so the placer is expected to be set
		// back to 0.1.
		Run("Scale=-8", "");
		Assert.Equal(0.1f, placer.localScale.x, 0.01f);
	}

	[Fact]
	public void SpamBlocksThrowsBlocksUpThatFallBackToRestOnThePlane()
	{
		Game.Start("singleplayer");
		// Three held frames each throw one block upward faster than 50.
		Frames(3, "Spam Blocks");
		Assert.All(Blocks, b => Assert.True(b.GetComponent<Rigidbody>().velocity.y > 50));
		// After 700 frames (14 seconds) the same three blocks are expected to lie at rest on the
		// plane.
		Frames(700);
		Assert.Equal(3, Blocks.Length);
		Assert.All(Blocks, b => Assert.Equal(0f, b.GetComponent<Rigidbody>().velocity.y));
	}

	[Fact]
	public void NumberKeysChooseTheShapeForPreviewPlacerAndNextBlock()
	{
		Game.Start("singleplayer");
		var preview = GameObject.Find("preview");
		var placer = GameObject.Find("placeCube");
		Run("4");
		Assert.Equal("Cone", placer.GetComponent<sPlaceCube>().currentPlacement.name);
		Assert.Equal("Cone", preview.GetComponent<MeshFilter>().mesh.name);
		// The cone preview is turned to x = 270 degrees, and the turn is undone when another shape
		// is chosen.
		Assert.Equal(270f, preview.transform.eulerAngles.x, 0.1f);
		Run("3", "");
		Assert.Equal("Cylinder", placer.GetComponent<MeshFilter>().mesh.name);
		Assert.NotEqual(270f, preview.transform.eulerAngles.x, 0.1f);
	}

	[Fact]
	public void ABlockPlayingItsSoundOnlyOnAFastContactNotWhilePlaying()
	{
		Game.Start("singleplayer");
		Run("Place");
		var audio = Blocks[0].GetComponent<AudioSource>();
		// After 40 frames the falling block has struck the plane hard enough to sound.
		Frames(40);
		Assert.True(audio.isPlaying);
		Frames(150);
		Assert.False(audio.isPlaying);
		audio.Play();
		audio.pitch = 7;
		// The sound is already playing when the contact arrives, so the pitch of 7 must survive
		// untouched.
		Blocks[0].GetComponent<collisionSound>().OnCollisionStay(new Collision { relativeVelocity = new Vector3(0, 9, 0) });
		Assert.Equal(7, audio.pitch);
	}

	[Fact]
	public void BlocksBelowHeightZeroAreRemoved()
	{
		Game.Start("singleplayer");
		// A scroll of 10 pushes the placer far enough that its block falls below height zero
		// within 100 frames.
		Run("Mouse ScrollWheel=10", "Place");
		Frames(100);
		Assert.Empty(Blocks);
		Run("Mouse ScrollWheel=-10", "send placeCube disablePhysics, Place");
		// The block is kinematic, so positions set by hand stay put; y = 0 keeps it, while y =
		// -0.01 removes it, so only heights strictly below zero count.
		Blocks[0].transform.position = new Vector3(0, 0, 0);
		Run("");
		Assert.Single(Blocks);
		Blocks[0].transform.position = new Vector3(0, -0.01f, 0);
		Run("");
		Assert.Empty(Blocks);
	}

	[Fact]
	public void SpawnerDropsAGreenBlockEverySpawnRateWithinItsArea()
	{
		Game.Start("menu");
		// Eleven frames are 0.22 seconds of game time, in which the spawner is expected to drop
		// three green blocks.
		Frames(11);
		Assert.Equal(3, Blocks.Length);
		Assert.All(Blocks, b => Assert.Equal(Color.green, b.GetComponent<Renderer>().material.color));
		Assert.All(Blocks, b => Assert.InRange(b.transform.position.x, -20, 20));
		Assert.All(Blocks, b => Assert.InRange(b.transform.position.z, 10, 30));
	}
}

public class PauseTests : Play
{
	[Fact]
	public void EscapeStopsTimeAndEscapeAgainRestoresTheScaleSetBefore()
	{
		Game.Start("singleplayer");
		// The Scale Time axis of -0.5 brings timeScale from 1 to 0.5; escape then pauses it at 0,
		// which also stops Time.time since deltaTime scales with it.
		Run("Scale Time=-0.5", "escape");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("GravitySlider"));
		// The empty frame lets the second escape count as a new press.
		Run("", "escape");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Null(GameObject.Find("GravitySlider"));
	}

	[Fact]
	public void ScaleTimeBelowOneInterpolatesEveryBlockAndTheNextOnesUntilBackAtOne()
	{
		Game.Start("singleplayer");
		// The first block exists before the scale drops, so the test checks that blocks already
		// placed are switched to interpolation too.
		Run("Place", "Scale Time=-0.5", "Place");
		Assert.Equal("Time Scale : 0.5", Text("Text 1"));
		Assert.All(Blocks, b => Assert.Equal(RigidbodyInterpolation.Interpolate, b.GetComponent<Rigidbody>().interpolation));
		Run("Scale Time=0.5", "Place");
		Assert.All(Blocks, b => Assert.Equal(RigidbodyInterpolation.None, b.GetComponent<Rigidbody>().interpolation));
	}

	[Fact]
	public void ChangeTimeTakesTheScaleTypedIntoTheTimeField()
	{
		Game.Start("singleplayer");
		// The time field is set while paused; closing the menu keeps the typed 0.25 rather than
		// the scale from before the pause.
		Run("Place", "escape", "set TimeText 0.25, send Pause changeTime", "escape");
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(RigidbodyInterpolation.Interpolate, Blocks[0].GetComponent<Rigidbody>().interpolation);
		Run("", "escape", "set TimeText 2, send Pause changeTime", "escape");
		Assert.Equal(2, Time.timeScale);
		Assert.Equal(RigidbodyInterpolation.None, Blocks[0].GetComponent<Rigidbody>().interpolation);
	}

	[Fact]
	public void WorldControlsChangeFrictionGravityPhysicsAndBlocks()
	{
		Game.Start("singleplayer");
		var plane = GameObject.Find("mainPlane").GetComponent<MeshCollider>();
		Run("send Pause noFriction");
		Assert.Equal("NoFriction", plane.material.name);
		Run("send Pause noFriction");
		Assert.Null(plane.material);
		// Gravity is read from the slider only while the pause menu is open, then physics is
		// frozen for every spammed block.
		Run("escape", "set GravitySlider 20, send Pause changeGravity", "escape", "Spam Blocks", "send Pause disablePhysicsForAll");
		Assert.Equal(-20, Physics.gravity.y);
		var block = Blocks[0].transform;
		var y = block.position.y;
		Frames(5);
		// With physics off the block's height stays exactly the same over five frames.
		Assert.Equal(y, block.position.y);
		Run("send Pause enablePhysicsForAll", "");
		Assert.True(block.position.y > y);
		Run("send Pause destroyAllGameObjects", "");
		Assert.Equal("0 Objects", Text("ObjectCount"));
		// quitGame is expected to return to the menu, where the multiplayer cube exists again.
		Run("send Pause quitGame", "");
		Assert.NotNull(GameObject.Find("MultiplayerCube"));
	}

	[Fact]
	public void QOpensTheBlockMenuWhereChangeMassSetsTheNextBlocksWeight()
	{
		Game.Start("singleplayer");
		// The block menu pauses time like escape does and, once closed, restores the 0.5 set
		// before it.
		Run("Scale Time=-0.5", "q");
		Assert.Equal(0, Time.timeScale);
		Run("set Weight 5, send BlockMenu changeMass");
		Assert.Equal("Weight 5", Text("WeightText"));
		Run("q", "Place");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(5, Blocks[0].GetComponent<Rigidbody>().mass);
	}
}

public class MultiplayerTests : Play
{
	static GameObject StartServer()
	{
		// Clicking at (150, 150) starts the server; the extra empty frame lets the lobby go away
		// before the player is looked up.
		Game.Start("main");
		Run("click 150 150", "");
		return GameObject.Find("Player(Clone)");
	}

	[Fact]
	public void StartServerRegistersTheRoomAndSpawnsThisPlayerWhileTheLobbyGoes()
	{
		Game.Start("main");
		Run("");
		// GUI.buttons is cleared before each OnGUI pass, so its count is the lobby buttons drawn
		// in that frame alone.
		Assert.Equal(2, GUI.buttons.Count);
		Run("click 150 150");
		Assert.Equal(new Vector3(0, 5, 0), GameObject.Find("Player(Clone)").transform.position);
		Run("");
		Assert.Equal("CubeStackerRoom", MasterServer.hosts["CubeStacker"].Single().gameName);
		Assert.Empty(GUI.buttons);
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, Engine.exceptions);
	}

	[Fact]
	public void ARoomOfAnotherServerIsListedAndClickingItJoinsAndSpawns()
	{
		Game.Start("main");
		// The host is registered in this process before the host list is requested, so the lobby
		// can list it.
		MasterServer.RegisterHost("CubeStacker", "OtherRoom");
		Run("click 150 300", "click 450 150", "");
		Assert.True(Network.isClient);
		Assert.NotNull(GameObject.Find("Player(Clone)"));
	}

	[Fact]
	public void TheOwnPlayerTurnsTiltsWithinSixtyDegreesWalksJumpsAndResizes()
	{
		var player = StartServer().transform;
		Run("Mouse Y=0.5");
		// A Mouse Y of 0.5 tilts the camera to -0.5, that is 359.5 degrees; a Mouse Y of 100 is
		// clamped to -60, that is 300.
		Assert.Equal(359.5f, Camera.main.transform.localRotation.eulerAngles.x, 0.1f);
		Run("Mouse X=90, Mouse Y=100");
		Assert.Equal(90, player.eulerAngles.y, 0.1f);
		Assert.Equal(300, Camera.main.transform.localRotation.eulerAngles.x, 0.1f);
		var x = player.position.x;
		Run("Vertical=1, Space, Y");
		// Facing 90 degrees, one frame of Vertical = 1 is expected to move the player 0.14 along
		// x.
		Assert.Equal(x + 0.14f, player.position.x, 0.01f);
		var rise = player.GetComponent<Rigidbody>().velocity.y;
		Assert.True(rise > 0);
		Run("Space");
		Assert.True(player.GetComponent<Rigidbody>().velocity.y < rise);
		Assert.Equal(1.01f, player.localScale.x, 0.001f);
		// Y and H act on each frame they are held: 1.01 shrinks by 0.01 twice to 0.99.
		Run("H", "H");
		Assert.Equal(0.99f, player.localScale.x, 0.001f);
	}

	[Fact]
	public void AnotherPlayersCopyNeitherMovesNorPlaces()
	{
		Game.Start("main");
		// The copy is made with Object.Instantiate, so its NetworkView is not marked as this
		// player's own, and it must ignore input.
		var other = (GameObject)Object.Instantiate(GameObject.Find("Network").GetComponent<NetworkScript>().playerPrefab, new Vector3(), Quaternion.identity);
		Run("", "Mouse X=90, Vertical=1, e");
		Assert.Equal(new Vector3(), other.transform.eulerAngles);
		// No enabled camera tagged MainCamera remains, so Camera.main is null.
		Assert.Null(Camera.main);
		Assert.Empty(Blocks);
	}

	[Fact]
	public void KeysPickTheShapeAndEPlacesANetworkedCopyCounted()
	{
		StartServer();
		Run("2", "e");
		var placer = GameObject.Find("Placer");
		var block = Blocks.Single();
		Assert.Equal("sphere", Text("objectToPlace"));
		Assert.Equal("Sphere(Clone)", block.name);
		Assert.Equal(placer.transform.localScale, block.transform.localScale);
		Assert.True(block.GetComponent<NetworkView>().isMine);
		Assert.True(placer.GetComponent<AudioSource>().isPlaying);
		Run("");
		Assert.Equal("1 objects", Text("numObjects"));
		// F held for three frames adds three blocks to the one placed with e, making four.
		Frames(3, "F");
		Assert.Equal(4, Blocks.Length);
	}

	[Fact]
	public void StickyModeJoinsANewBlockToTheTouchedPlaceableOnly()
	{
		StartServer();
		// q turns sticky mode on; the first block touches no placeable, so it gets no joint.
		Run("q", "e");
		Assert.Null(Blocks.Single().GetComponent<FixedJoint>());
		var first = Blocks.Single();
		Run("", "e");
		var joined = Blocks.Single(b => b != first);
		Assert.Same(first.GetComponent<Rigidbody>(), joined.GetComponent<FixedJoint>().connectedBody);
		Assert.Same(first.transform, joined.transform.parent);
		// The second q turns sticky mode off, so blocks placed afterwards get no joint.
		Run("q", "e");
		Assert.False(GameObject.Find("sticky").GetComponent<Text>().enabled);
		Assert.All(Blocks.Skip(2), b => Assert.Null(b.GetComponent<FixedJoint>()));
	}

	[Fact]
	public void TAndGScaleThePlacerFasterWithShiftAndControlZoomsIn()
	{
		StartServer();
		var placer = GameObject.Find("Placer").transform;
		Run("T", "LeftShift, T", "G", "Mouse ScrollWheel=1");
		Assert.Equal(0.59f, placer.localScale.x, 0.001f);
		Assert.Equal(5, placer.localPosition.z, 0.01f);
		// The camera is zoomed to field of view 10 only while LeftControl is held, and returns to
		// 60 on release.
		Run("LeftControl", "LeftControl");
		Assert.Equal(10, Camera.main.fieldOfView);
		Run("");
		Assert.Equal(60, Camera.main.fieldOfView);
	}
}
