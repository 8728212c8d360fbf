// A stand-in of the Unity engine: nothing is rendered; what each frame's OnGUI draws is kept in GUI.drawn.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();

		internal override Component copy() {
			Renderer r = (Renderer) base.copy();
			r.material = new Material(material);
			return r;
		}
	}

	public class MeshRenderer : Renderer {}

	public class Material {
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material() {}

		public Material(Material source) {
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTexture(string name, Texture texture) { textures[name] = texture; }
		public Texture GetTexture(string name) { return textures.GetValueOrDefault(name); }
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { return offsets.GetValueOrDefault(name); }
		public void SetTextureScale(string name, Vector2 scale) { scales[name] = scale; }
		public Vector2 GetTextureScale(string name) { return scales.GetValueOrDefault(name, new Vector2(1f, 1f)); }
	}

	// a blank placeholder with a name
	public class Texture : Object {}

	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored here, unlike Unity, which makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) {}
	}

	public class Font : Object {
		public Font(string name) {
			this.name = name;
		}
	}

	// kind is "texture", "label", "button" or "graphics"; text is the label's, the button's or the texture's name
	public record GUIEntry(string kind, Rect rect, string text, Color color, Rect source);

	public static class GUI {
		public static readonly List<GUIEntry> drawn = new List<GUIEntry>();
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		internal static bool tapTaken;

		public static void DrawTexture(Rect position, Texture image) { draw("texture", position, image?.name, default); }
		/// <summary>
		/// The style is ignored here and by the Button overloads, unlike Unity, which lays out and
		/// draws the control with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { draw("label", position, text, default); }
		public static bool Button(Rect position, string text) { return button(position, text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return button(position, text); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return button(position, image?.name); }

		// true in the frame of a tap inside it, for the first button drawn under the tap
		static bool button(Rect position, string text) {
			draw("button", position, text, default);
			if (tapTaken || !Input.GetMouseButtonDown(0)) {
				return false;
			}
			N.Matrix4x4.Invert(matrix.m, out N.Matrix4x4 inverse);
			N.Vector2 p = N.Vector2.Transform(new N.Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y), inverse);
			tapTaken = position.Contains(new Vector2(p.X, p.Y));
			return tapTaken;
		}

		internal static void draw(string kind, Rect rect, string text, Rect source) {
			drawn.Add(new GUIEntry(kind, rect, text, color, source));
		}
	}

	public class GUIStyle {
		public static GUIStyle none { get { return new GUIStyle(); } }
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Graphics {
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color) {
			// The border arguments are ignored here, unlike Unity, which keeps those edges
			// unstretched.
			GUI.drawn.Add(new GUIEntry("graphics", screenRect, texture?.name, color, sourceRect));
		}
	}

	public class Event {
		public static Event current = new Event();
		/// <summary>
		/// Every OnGUI call sees a Repaint event here, unlike Unity, which also calls OnGUI for
		/// layout and input events.
		/// </summary>
		public EventType type = EventType.Repaint;
	}

	public enum EventType { Repaint }
}
