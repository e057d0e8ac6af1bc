// Part of the plain stand-in for the Unity engine: the immediate-mode GUI.
// It draws nothing; it writes a transcript of what was drawn (with GUI.color's alpha where below 1) and answers with the input the host queued.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public string name { get; set; } = "";
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyle() { }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
	}

	public class GUILayoutOption
	{
		internal readonly string kind;
		internal readonly float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
		public override string ToString() { return kind + "=" + GUIHost.Num(value); }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static GUISkin skin { get; set; }

		/// <summary>
		/// This button draws nothing and reads no mouse, unlike Unity's. It counts as clicked only
		/// when the host queued its id, which is the text, or the style name when the text is
		/// empty.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			bool clicked = GUIHost.Clicked(GUIHost.Id(text, style));
			GUIHost.Write("Button", text, true, GUIHost.StyleName(style), null, position);
			return clicked;
		}

		public static void Box(Rect position, string text)
		{
			GUIHost.Write("Box", text, true, null, null, position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			GUIHost.Write("Texture", null, false, image != null ? image.name : null, null, position);
		}

		/// <summary>
		/// This stub ignores the scale mode, while Unity uses it to fit the image into the
		/// rectangle.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		public static void BeginGroup(Rect position)
		{
			GUIHost.Write("Group", null, false, null, null, position);
			Vector2 o = GUIHost.Offset;
			GUIHost.groups.Push(new Vector2(o.x + position.x, o.y + position.y));
		}

		public static void EndGroup()
		{
			if (GUIHost.groups.Count > 0) GUIHost.groups.Pop();
		}

		public static void Label(Rect position, Texture image)
		{
			GUIHost.Write("Label", null, false, image != null ? image.name : null, null, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			GUIHost.Write("Label", text, true, GUIHost.StyleName(style), null, position);
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("height", height); }

		/// <summary>
		/// This stub runs the window function once, right away, and returns the rect unchanged.
		/// Unity lays the window out and can return a moved or resized rect.
		/// </summary>
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			GUIHost.Write("Window", text, true, null, null, screenRect);
			if (func != null) func(id);
			return screenRect;
		}

		/// <summary>
		/// This stub always returns the position it was given. Unity returns the position after the
		/// user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			bool clicked = GUIHost.Clicked(GUIHost.Id(text, style));
			GUIHost.Write("Button", text, true, GUIHost.StyleName(style), null, null);
			return clicked;
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, null, options); }

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			bool result = GUIHost.Clicked(GUIHost.Id(text, style)) ? !value : value;
			GUIHost.Write("Toggle", text, false, GUIHost.StyleName(style), result ? " on" : " off", null);
			return result;
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return Toggle(value, text, null, options); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			float result = value;
			if (GUIHost.passSlider.HasValue)
			{
				float lo = Math.Min(leftValue, rightValue), hi = Math.Max(leftValue, rightValue);
				result = Math.Clamp(GUIHost.passSlider.Value, lo, hi);
			}
			GUIHost.Write("Slider", null, false, null, " value=" + result.ToString("F2", CultureInfo.InvariantCulture), null);
			return result;
		}

		public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options)
		{
			int count = texts != null ? texts.Length : 0;
			string styleName = GUIHost.StyleName(style);
			int result = selected;
			for (int i = 0; i < count; i++)
			{
				string id = string.IsNullOrEmpty(texts[i]) ? styleName + ":" + i.ToString(CultureInfo.InvariantCulture) : texts[i];
				if (GUIHost.Clicked(id)) { result = i; break; }
			}
			GUIHost.Write("Toolbar", null, false, styleName, " selected=" + result.ToString(CultureInfo.InvariantCulture) + " of " + count.ToString(CultureInfo.InvariantCulture), null);
			return result;
		}

		public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
		{
			string result = text;
			if (GUIHost.passText != null)
			{
				result = GUIHost.passText;
				if (maxLength >= 0 && result.Length > maxLength) result = result.Substring(0, maxLength);
			}
			GUIHost.Write("TextField", text, false, null, " value=\"" + result + "\"", null);
			return result;
		}

		public static void BeginArea(Rect screenRect) { GUIHost.Write("Area", null, false, null, null, screenRect); }
		public static void EndArea() { }
		/// <summary>
		/// These layout calls do nothing in this stub, unlike Unity, which arranges the controls
		/// that follow them. Layout controls here are therefore written without a position.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }

		public static void Label(Texture image, params GUILayoutOption[] options)
		{
			GUIHost.Write("Label", null, false, image != null ? image.name : null, null, null);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUIHost.Write("Label", text, true, GUIHost.StyleName(style), null, null);
		}

		public static void Label(string text, params GUILayoutOption[] options) { Label(text, null, options); }

		/// <summary>
		/// This stub adds no space, unlike Unity.
		/// </summary>
		public static void Space(float pixels) { }
	}

	public static class GUIHost
	{
		static readonly List<string> queuedClicks = new List<string>();
		static float? queuedSlider;
		static string queuedText;
		static readonly List<string> passClicks = new List<string>();
		internal static float? passSlider;
		internal static string passText;
		static List<string> current = new List<string>();
		static IReadOnlyList<string> last = Array.Empty<string>();
		internal static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static IReadOnlyList<string> Transcript { get { return last; } }

		public static void Click(string id) { queuedClicks.Add(id ?? ""); }
		public static void SetSlider(float value) { queuedSlider = value; }
		public static void SetText(string value) { queuedText = value; }

		public static void BeginFrame()
		{
			current = new List<string>();
			passClicks.Clear();
			passClicks.AddRange(queuedClicks);
			queuedClicks.Clear();
			passSlider = queuedSlider;
			queuedSlider = null;
			passText = queuedText;
			queuedText = null;
		}

		public static void EndFrame()
		{
			passClicks.Clear();
			passSlider = null;
			passText = null;
			last = current.AsReadOnly();
			current = new List<string>();
			GUI.color = Color.white;
			GUI.depth = 0;
			groups.Clear();
		}

		public static void Reset()
		{
			queuedClicks.Clear();
			queuedSlider = null;
			queuedText = null;
			passClicks.Clear();
			passSlider = null;
			passText = null;
			current = new List<string>();
			last = Array.Empty<string>();
			groups.Clear();
			GUI.color = Color.white;
			GUI.depth = 0;
			GUI.skin = null;
		}

		internal static Vector2 Offset { get { return groups.Count > 0 ? groups.Peek() : new Vector2(0f, 0f); } }

		internal static string StyleName(GUIStyle style) { return style != null && style.name != null ? style.name : ""; }

		internal static string Id(string text, GUIStyle style) { return string.IsNullOrEmpty(text) ? StyleName(style) : text; }

		internal static bool Clicked(string id)
		{
			foreach (string c in passClicks)
				if (string.Equals(c, id, StringComparison.Ordinal)) return true;
			return false;
		}

		internal static string Num(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

		internal static void Write(string kind, string text, bool quoteEmpty, string name, string extra, Rect? position)
		{
			var sb = new StringBuilder(kind);
			if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text).Append('"');
			else if (quoteEmpty) sb.Append(" \"\"");
			if (!string.IsNullOrEmpty(name)) sb.Append(" [").Append(name).Append(']');
			if (extra != null) sb.Append(extra);
			if (position.HasValue)
			{
				Rect r = position.Value;
				Vector2 o = Offset;
				sb.Append(" @(").Append(Num(r.x + o.x)).Append(", ").Append(Num(r.y + o.y)).Append(", ")
					.Append(Num(r.width)).Append(", ").Append(Num(r.height)).Append(')');
			}
			if (GUI.color.a < 1f) sb.Append(" alpha=").Append(GUI.color.a.ToString("0.###", CultureInfo.InvariantCulture));
			current.Add(sb.ToString());
		}
	}
}
