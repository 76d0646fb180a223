// Does the Unity engine's part for one level, with the stand-in in stubs/. Arguments: the scene to
// play, 1 or 2 (default 1), of a build of 3, and "trailer" for a level with a trailer. Each line of
// standard input is one frame of 0.5 s; its words are keys pressed (R, Escape) and what the rest of
// the game reports to the level (park, park-trailer, connect, crash, cargo).
using System;
using System.Linq;
using UnityEngine;

int played = args.Contains("2") ? 2 : 1;
Application.levelCount = 3;
Application.loadedLevel = played;
Time.deltaTime = 0.5f;

// the level's objects, as the scene holds them
GameObject car = new GameObject("Car") { tag = "car" };
Rigidbody body = car.AddComponent<Rigidbody>();
body.velocity = new Vector3(0, 0, 8);
car.AddComponent<Car>();
GUITexture pad = new GameObject("Connect Pad").AddComponent<GUITexture>();
if (args.Contains("trailer")){
	new GameObject("Trailer") { tag = "trailer" };
}
GameObject levelObject = new GameObject("Level");
game level = levelObject.AddComponent<game>();
level.timeLeft = 10;
level.timerDelay = 2;
level.skin = new GUISkin();
level.connectedTex = new Texture2D(1, 1) { name = "connected" };
level.disConnectedTex = new Texture2D(1, 1) { name = "disconnected" };
level.loadingTexture = new Texture2D(1, 1) { name = "loading" };
levelObject.SendMessage("Start");

int frame = 0;
string line;
while ((line = Console.ReadLine()) != null){
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	Input.keysDown.Clear();
	Input.keysUp.Clear();
	foreach (string word in words){
		if (Enum.TryParse(word, out KeyCode key)){
			Input.keysDown.Add(key);
			Input.keysUp.Add(key);
		}
	}
	level.carParked |= words.Contains("park");
	level.trailerParked |= words.Contains("park-trailer");
	level.connected |= words.Contains("connect");
	if (words.Contains("crash")) level.Crashed();
	if (words.Contains("cargo")) level.CargoLost();

	GUI.drawn.Clear();
	levelObject.SendMessage("Update");
	levelObject.SendMessage("OnGUI");
	Console.WriteLine("frame " + ++frame + ": " + string.Join("; ", GUI.drawn) + "; pad " + pad.texture.name + "; speed " + body.velocity.magnitude);
	if (Application.isLoadingLevel){
		Console.WriteLine("level " + Application.loadedLevel + " loaded; SavedLevel" + played + " = " + PlayerPrefs.GetInt("SavedLevel" + played));
		break;
	}
}
