// A plain stand-in for the Unity engine, which can't run here and is not rebuilt. It holds only the
// members that src/ calls and the few that the host (example/) and the tests need to do the
// engine's part. There is no physics and no real drawing: GUI keeps each draw call as a line of
// text in GUI.drawn, which the host prints and the tests read.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class HideInInspector : Attribute {}

	public enum KeyCode { R, Escape }

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height){
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
		public override string ToString (){
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3 (float x, float y, float z){
			this.x = x; this.y = y; this.z = z;
		}
		public float magnitude { get { return MathF.Sqrt(x*x + y*y + z*z); } }
	}

	public class Object {
		public string name;
	}

	// blank placeholders: there is no art here
	public class Texture : Object {}

	public class Texture2D : Texture {
		public Texture2D (int width, int height){}
	}

	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {}

	public class GUITexture : Component {
		public Texture texture;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	public class GameObject : Object {
		// the objects of the current scene; the host or a test clears it to start a new one
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		private readonly List<Component> components = new List<Component>();

		public GameObject (string name){
			this.name = name;
			scene.Add(this);
		}

		// as in the engine, a new component is woken at once
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			Call(component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components){
				if (component is T found) return found;
			}
			return null;
		}

		// calls the method on each component that has it, private or not
		public void SendMessage (string methodName){
			foreach (Component component in components.ToArray()){
				Call(component, methodName);
			}
		}

		private static void Call (Component component, string methodName){
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public static GameObject Find (string name){
			return scene.Find(o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag){
			return scene.Find(o => o.tag == tag);
		}
	}

	public static class Application {
		// set by the host: the build's number of scenes and the scene being played
		public static int levelCount;
		public static int loadedLevel;
		// a load was asked for; the host finishes it at the end of the frame
		public static bool isLoadingLevel;

		public static void LoadLevel (int index){
			loadedLevel = index;
			isLoadingLevel = true;
		}
	}

	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt (string key, int value){
			ints[key] = value;
		}

		public static int GetInt (string key){
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void DeleteAll (){
			ints.Clear();
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Input {
		// set by the host for the current frame
		public static readonly List<KeyCode> keysDown = new List<KeyCode>();
		public static readonly List<KeyCode> keysUp = new List<KeyCode>();

		public static bool GetKeyDown (KeyCode key){
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key){
			return keysUp.Contains(key);
		}
	}

	public class GUIStyle {
		public string name;
		public static implicit operator GUIStyle (string name){
			return new GUIStyle { name = name };
		}
	}

	// a placeholder: the styles it would hold are only named here
	public class GUISkin : Object {}

	public static class GUI {
		public static GUISkin skin;
		// what was drawn, a line a call, in order
		public static readonly List<string> drawn = new List<string>();

		public static void Label (Rect position, string text, GUIStyle style){
			drawn.Add("label " + style.name + " \"" + text + "\" " + position);
		}

		public static void DrawTexture (Rect position, Texture image){
			drawn.Add("texture " + image.name + " " + position);
		}
	}
}
