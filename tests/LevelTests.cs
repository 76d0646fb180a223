using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays a level as the engine would: it builds the scene's objects, sends Start, then
// Update and OnGUI a frame at a time, and reads what GUI drew, PlayerPrefs and Application.
public class LevelTests {

	private readonly Rigidbody body;
	private readonly GUITexture pad;
	private readonly GameObject levelObject;
	private readonly game level;
	private readonly Texture2D connected = new Texture2D(1, 1) { name = "connected" };
	private readonly Texture2D disconnected = new Texture2D(1, 1) { name = "disconnected" };

	/// <summary>
	/// The static lists and settings outlive a test, so they are cleared here; the level's Awake
	/// runs inside AddComponent, before the fields below are set.
	/// </summary>
	public LevelTests (){
		GameObject.scene.Clear();
		PlayerPrefs.DeleteAll();
		Application.levelCount = 3;
		Application.loadedLevel = 1;
		Application.isLoadingLevel = false;
		Time.deltaTime = 0.5f;
		GameObject car = new GameObject("Car") { tag = "car" };
		body = car.AddComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, 5);
		car.AddComponent<Car>();
		pad = new GameObject("Connect Pad").AddComponent<GUITexture>();
		levelObject = new GameObject("Level");
		level = levelObject.AddComponent<game>();
		level.timeLeft = 60;
		level.timerDelay = 1;
		level.connectedTex = connected;
		level.disConnectedTex = disconnected;
		level.loadingTexture = new Texture2D(1, 1) { name = "loading" };
	}

	/// <summary>
	/// Each key counts as both pressed and released in the same frame, and Update runs before
	/// OnGUI, as in the host.
	/// </summary>
	private void Frame (params KeyCode[] keys){
		Input.keysDown.Clear();
		Input.keysUp.Clear();
		Input.keysDown.AddRange(keys);
		Input.keysUp.AddRange(keys);
		GUI.drawn.Clear();
		levelObject.SendMessage("Update");
		levelObject.SendMessage("OnGUI");
	}

	// plays frames until a load is asked for and gives how many it took
	private int FramesUntilLoad (){
		// Only frames played here are counted, so a result of 2 means the load was asked for in
		// the second frame after the call.
		int frames = 0;
		while (!Application.isLoadingLevel && frames < 20){
			Frame();
			frames++;
		}
		return frames;
	}

	/// <summary>
	/// Takes the second word of each drawn line, the style name of a label or the name of a
	/// texture: "label time \"02:05\" ..." gives "time".
	/// </summary>
	private static bool Drew (string name){
		return GUI.drawn.Any(d => d.Split(' ')[1] == name);
	}

	[Fact]
	public void CountdownShowsMinutesAndSeconds (){
		level.timeLeft = 125.7f;
		levelObject.SendMessage("Start");
		Frame();
		Assert.StartsWith("label time \"02:05\"", GUI.drawn[0]);
	}

	[Fact]
	public void OutOfTimeStopsTheCarAndReloadsAfterTheDelay (){
		level.timeLeft = 0;
		levelObject.SendMessage("Start");
		Frame();
		Assert.True(Drew("outoftime"));
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.False(Application.isLoadingLevel);
		// The reload is expected two frames after the out-of-time frame, with timerDelay 1 and
		// frames of 0.5 s.
		Assert.Equal(2, FramesUntilLoad());
		// A failed level reloads the scene being played, index 1, not the next one.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Drew("loading"));
	}

	[Fact]
	public void CrashShowsOnlyTheCrashedScreenAndReloads (){
		level.timeLeft = 0;
		levelObject.SendMessage("Start");
		// With timeLeft 0 as well, this checks that the crashed screen replaces the out-of-time
		// one.
		level.Crashed();
		Frame();
		Assert.True(Drew("crashed"));
		Assert.False(Drew("outoftime"));
		FramesUntilLoad();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CargoLostShowsItsScreenAndReloads (){
		levelObject.SendMessage("Start");
		level.CargoLost();
		Frame();
		Assert.True(Drew("cargolost"));
		Assert.Equal(2, FramesUntilLoad());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ParkedCarSavesAndLoadsTheNextLevel (){
		levelObject.SendMessage("Start");
		level.carParked = true;
		Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("SavedLevel1"));
		Assert.True(Drew("clear"));
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.False(Application.isLoadingLevel);
		FramesUntilLoad();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LastLevelWrapsToTheHomeScene (){
		// Scene 2 is the last of a build of 3, so completion wraps to scene 0, while the save key
		// still uses the played scene, 2.
		Application.loadedLevel = 2;
		levelObject.SendMessage("Start");
		level.carParked = true;
		FramesUntilLoad();
		Assert.Equal(2, PlayerPrefs.GetInt("SavedLevel2"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void FailureWinsOverCompletion (){
		levelObject.SendMessage("Start");
		level.CargoLost();
		level.carParked = true;
		FramesUntilLoad();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void HudShowsParkingAndConnection (){
		levelObject.SendMessage("Start");
		Frame();
		Assert.True(Drew("nexchange"));
		Assert.Same(disconnected, pad.texture);
		level.carParked = true;
		level.connected = true;
		Frame();
		Assert.True(Drew("xchange"));
		Assert.Same(connected, pad.texture);
	}

	[Fact]
	public void RReloadsAtOnce (){
		levelObject.SendMessage("Start");
		Frame(KeyCode.R);
		Assert.True(Application.isLoadingLevel);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Drew("loading"));
	}

	[Fact]
	public void TrailerLevelNeedsCarAndTrailerParked (){
		new GameObject("Trailer") { tag = "trailer" };
		levelObject.SendMessage("Start");
		Frame();
		Assert.True(Drew("curved3"));
		level.connected = true;
		level.carParked = true;
		Frame();
		Assert.True(Drew("curved1"));
		Assert.False(Drew("clear"));
		// With the trailer not yet parked nothing is saved, and GetInt gives 0 for a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("SavedLevel1"));
		level.trailerParked = true;
		Frame();
		Assert.True(Drew("curved2"));
		Assert.True(Drew("clear"));
		Assert.Equal(1, PlayerPrefs.GetInt("SavedLevel1"));
		FramesUntilLoad();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void EscapeTogglesHelp (){
		levelObject.SendMessage("Start");
		Frame(KeyCode.Escape);
		Assert.True(Drew("help"));
		Frame();
		Assert.True(Drew("help"));
		// A second Escape hides the help again; the frame without keys above shows it stays drawn
		// between presses.
		Frame(KeyCode.Escape);
		Assert.False(Drew("help"));
	}
}
