// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI, textures and GUITextures,
// as the game's scripts and the host call them. Nothing is rendered: GUI records what each OnGUI
// call draws, so the host can list the screen, and a button is pressed by the frame's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode
	{
		ScaleToFit
	}

	public enum TextAnchor
	{
		UpperCenter,
		MiddleLeft
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		/// <summary>
		/// Stand-in only: the rect on screen, counted from the bottom-left, at transform.position x
		/// screen size + pixelInset.
		/// </summary>
		public Rect ScreenRect
		{
			get
			{
				Vector3 position = transform.position;
				return new Rect(position.x * Screen.width + pixelInset.x, position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return ScreenRect.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUIText : Component
	{
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle window = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Holds until the end of the OnGUI call.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.Rotation += angle;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static int depth;

		/// <summary>
		/// What the last frame drew, in screen rects, with the rotation in force.
		/// </summary>
		public static List<Drawing> Drawn = new List<Drawing>();
		internal static Vector2? Click;
		internal static bool Layout;
		internal static List<Rect> Windows = new List<Rect>();
		internal static float Rotation;
		static Vector2 WindowOrigin;
		static bool InWindow;

		public class Drawing
		{
			public string Kind;
			public string Name;
			public Rect Rect;
			public float Rotation;

			public override string ToString()
			{
				return string.Format("{0} {1} ({2:0.#}, {3:0.#}, {4:0.#}, {5:0.#})", Kind, Name, Rect.x, Rect.y, Rect.width, Rect.height)
					+ (Rotation == 0 ? "" : string.Format(" rotated {0:0.#}", Rotation));
			}
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("DrawTexture", image == null ? "" : image.name, position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}

		public static void Box(Rect position, Texture image)
		{
			Record("Box", image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", text, position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Texture2D face = style.normal.background;
			return Pressed(position, style.name + (face == null ? text : " " + face.name));
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Pressed(position, style.name + (image == null ? "" : " " + image.name));
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Record("Window", style.name, clientRect);
			if (Layout)
				Windows.Add(clientRect);
			WindowOrigin = new Vector2(clientRect.x, clientRect.y);
			InWindow = true;
			func(id);
			WindowOrigin = new Vector2(0, 0);
			InWindow = false;
			return clientRect;
		}

		static bool Pressed(Rect position, string name)
		{
			Rect rect = Record("Button", name, position);
			if (Layout || Click == null || !rect.Contains(Click.Value))
				return false;
			if (!InWindow && Windows.Exists(window => window.Contains(Click.Value)))
				return false;
			Click = null;
			return true;
		}

		static Rect Record(string kind, string name, Rect position)
		{
			Rect rect = new Rect(position.x + WindowOrigin.x, position.y + WindowOrigin.y, position.width, position.height);
			Drawn.Add(new Drawing { Kind = kind, Name = name, Rect = rect, Rotation = Rotation });
			return rect;
		}
	}
}
