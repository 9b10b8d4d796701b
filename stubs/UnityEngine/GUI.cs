// Stand-in for the Unity 4.6 engine: immediate-mode GUI, textures, GUITexture, cameras, the screen
// and resources. Nothing is rendered: each widget of the repaint pass adds a line to the screen
// record, and a button or toggle takes the frame's click when it lies inside its rect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum TextAnchor { MiddleCenter }

	public enum FontStyle { Italic }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public static class GUI {
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		internal static Vector2? click;
		static List<string> record;
		static Vector2 origin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		// One OnGUI pass over the behaviours: the input event's, or the repaint's, whose record it returns.
		internal static List<string> Pass(List<MonoBehaviour> behaviours, bool repaint) {
			record = repaint ? new List<string>() : null;
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.live) {
					matrix = new Matrix4x4();
					origin = new Vector2(0, 0);
					groups.Clear();
					behaviour.Call("OnGUI");
				}
			if (repaint)
				click = null;
			return record;
		}

		public static void BeginGroup(Rect position) {
			groups.Push(origin);
			origin = new Vector2(origin.x + position.x, origin.y + position.y);
		}

		public static void EndGroup() { origin = groups.Pop(); }

		public static bool Button(Rect position, string text, GUIStyle style) {
			Draw("Button", (style.normal.background != null) ? style.normal.background.name : text, position);
			return Take(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) {
			Draw("Toggle", (style.normal.background != null) ? style.normal.background.name : text, position);
			return Take(position) ? !value : value;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text, position); }

		public static void DrawTexture(Rect position, Texture image) {
			if (image == null)
				throw new ArgumentNullException("image", "DrawTexture was given no texture");
			Draw("DrawTexture", image.name, position);
		}

		static bool Take(Rect position) {
			if (record != null || click == null || !new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height).Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		static void Draw(string kind, string what, Rect r) {
			if (record != null)
				record.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.#},{3:0.#},{4:0.#},{5:0.#}{6}",
					kind, what, origin.x + r.x, origin.y + r.y, r.width, r.height, (matrix.angle != 0) ? " angle " + matrix.angle.ToString("0.##", CultureInfo.InvariantCulture) : ""));
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.angle += angle; }
	}

	// A screen-space texture; the scripts zero its transform, so pixelInset alone places it.
	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class Camera : Behaviour { }

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Resources {
		// A texture whose placeholder lies in the build output's Resources folder, else null.
		public static Object Load(string path) {
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}
