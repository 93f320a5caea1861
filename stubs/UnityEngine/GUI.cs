// A stand-in for the Unity engine (UnityEngine), not Unity itself: each GUI call records what it draws in
// this frame, for the host to print, and reports the click that falls on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUISkin
	{
	}

	public class GUIStyle
	{
	}

	public class GUILayoutOption
	{
		internal float minHeight;
	}

	public class GUIContent
	{
		public Texture image;

		public GUIContent(Texture image)
		{
			this.image = image;
		}
	}

	/// <summary>One control drawn: its kind, its rect in window pixels (origin top left) and its text or texture name.</summary>
	public class Drawn
	{
		public string kind;
		public Rect rect;
		public string content;

		public override string ToString() { return string.Format("{0} {1} \"{2}\"", this.kind, this.rect, this.content); }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Color color;

		/// <summary>The controls drawn in the last frame, in drawing order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		private static readonly Stack<Rect> groups = new Stack<Rect>();
		private static bool clickUsed;

		internal static void Begin()
		{
			drawn.Clear();
			groups.Clear();
			clickUsed = false;
		}

		/// <summary>Records a control and tells whether this frame's click fell inside it; the first control to get the click uses it up.</summary>
		internal static bool Draw(string kind, Rect rect, string content)
		{
			foreach (Rect group in groups)
			{
				rect.x += group.x;
				rect.y += group.y;
			}
			drawn.Add(new Drawn { kind = kind, rect = rect, content = content });
			bool clicked = kind != "Box" && kind != "Label" && !clickUsed && Input.mousePressed && rect.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			clickUsed |= clicked;
			return clicked;
		}

		internal static string Name(Texture texture) { return texture == null ? string.Empty : texture.name; }

		/// <summary>xCount columns of equal cells; returns the cell clicked, else selected.</summary>
		internal static int Grid(Rect rect, int selected, string[] cells, int xCount)
		{
			int rows = (cells.Length + xCount - 1) / xCount;
			for (int i = 0; i < cells.Length; i++)
			{
				float width = rect.width / xCount, height = rect.height / rows;
				if (Draw("SelectionGrid", new Rect(rect.x + i % xCount * width, rect.y + i / xCount * height, width, height), cells[i]))
				{
					selected = i;
				}
			}
			return selected;
		}

		public static void BeginGroup(Rect position) { groups.Push(position); }
		public static void EndGroup() { groups.Pop(); }

		public static void Box(Rect position, string text) { Draw("Box", position, text); }
		public static void Box(Rect position, Texture image) { Draw("Box", position, Name(image)); }
		public static void Label(Rect position, string text) { Draw("Label", position, text); }
		public static bool Button(Rect position, Texture image) { return Draw("Button", position, Name(image)); }

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) { return Grid(position, selected, texts, xCount); }
		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount) { return Grid(position, selected, images.Select(Name).ToArray(), xCount); }
		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount) { return Grid(position, selected, content.Select(c => Name(c.image)).ToArray(), xCount); }
	}

	/// <summary>Places controls left to right from the area's corner, each as wide as its content.</summary>
	public static class GUILayout
	{
		private static Rect area;

		public static void BeginArea(Rect screenRect) { area = screenRect; }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption { minHeight = minHeight }; }

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options)
		{
			float cell = texts.Max(t => 8f * t.Length + 16f);
			return GUI.Grid(Place(cell * xCount, 20f, options), selected, texts, xCount);
		}

		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Draw("Button", Place(image.width, image.height, options), GUI.Name(image));
		}

		private static Rect Place(float width, float height, GUILayoutOption[] options)
		{
			Rect placed = new Rect(area.x, area.y, width, options.Select(o => o.minHeight).Append(height).Max());
			area.x += width;
			return placed;
		}
	}
}
