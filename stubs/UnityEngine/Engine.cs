// Stand-in for the Unity engine: screen, input, application, and the renderer as console lines.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Screen {
		public static int width = 1200, height = 800;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying = true;
		// The level asked for; the host loads it when the frame ends.
		public static string levelToLoad;

		public static void LoadLevel(string name) {
			Console.WriteLine("load " + name);
			levelToLoad = name;
		}

		public static void Quit() {
			Console.WriteLine("quit");
			isPlaying = false;
		}
	}

	public static class Input {
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		public static Vector3 mousePosition;

		// The host says each frame what is held: "Jump" (space), "Cancel" (Escape), "mouse0" (left button).
		public static void Hold(params string[] buttons) {
			before = held;
			held = new HashSet<string>(buttons);
		}

		public static bool GetButton(string button) { return held.Contains(button); }
		public static bool GetButtonUp(string button) { return before.Contains(button) && !held.Contains(button); }
		public static bool GetMouseButton(int button) { return GetButton("mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return GetButton("mouse" + button) && !before.Contains("mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return GetButtonUp("mouse" + button); }
	}

	public class GUIStyle {
		public int fontSize;
	}

	public static class GUI {
		public static void Label(Rect place, string text, GUIStyle style) {
			Console.WriteLine("label \"" + text + "\" size " + style.fontSize + " at " + place.x + ", " + place.y);
		}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { Console.WriteLine("gizmo " + color + " " + from + " to " + to); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine("log " + message); }
	}
}
