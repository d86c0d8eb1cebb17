// Stand-in for Unity's engine: immediate-mode GUI. Each OnGUI call is recorded for the frame (what was
// drawn, where, with its text), and buttons and text fields answer what the host clicked and typed.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyle(string theName) { name = theName; }
	}

	public class GUIContent
	{
		public string text;
		public string tooltip;
		public Texture image;
		public GUIContent(string theText, string theTooltip) { text = theText; tooltip = theTooltip; }
	}

	/// <summary>One drawn element: its kind (Label, Button, TextField, Texture), the screen rect, the text.</summary>
	public sealed class GUIRecord
	{
		public string kind;
		public Rect rect;
		public string text;
		public string tooltip;
		public Texture texture;
		public GUIStyle style;
		public int depth;
		internal int order;
	}

	public sealed class GUI
	{
		static readonly List<GUIRecord> itsFrame = new List<GUIRecord>();
		static readonly List<GUIRecord> itsCall = new List<GUIRecord>();
		static readonly Stack<Vector2> itsGroups = new Stack<Vector2>();
		static string itsClick;
		static string itsHover = "";
		static string itsTyped;

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static string tooltip = "";

		/// <summary>What the last frame drew, back to front.</summary>
		public static List<GUIRecord> Records { get; private set; } = new List<GUIRecord>();

		/// <summary>Host: the next frame's button with this caption, texture name or tooltip is clicked.</summary>
		public static void Click(string theCaption) { itsClick = theCaption; }
		/// <summary>Host: the next frame's text field holds this text.</summary>
		public static void Type(string theText) { itsTyped = theText; }

		/// <summary>The text the last frame drew, a line a row: labels as they are, buttons in brackets,
		/// text fields in braces; rows top to bottom, and elements on the same row share its line, left to right.</summary>
		public static string Text()
		{
			var aRows = new List<List<GUIRecord>>();
			foreach (GUIRecord aRecord in Records) {
				if (Shown(aRecord) == null) continue;
				List<GUIRecord> aRow = aRows.Find(r => Mathf.Abs(aRecord.rect.y - r[0].rect.y) < 0.5f);
				if (aRow == null) aRows.Add(aRow = new List<GUIRecord>());
				int anAfter = aRow.FindIndex(r => aRecord.rect.x < r.rect.x);
				aRow.Insert(anAfter < 0 ? aRow.Count : anAfter, aRecord);
			}
			aRows.Sort((a, b) => a[0].rect.y.CompareTo(b[0].rect.y));
			var aBuilder = new StringBuilder();
			foreach (List<GUIRecord> aRow in aRows) aBuilder.Append(string.Join(" ", aRow.ConvertAll(Shown))).Append("\n");
			return aBuilder.ToString();
		}

		static string Shown(GUIRecord theRecord)
		{
			string aText = theRecord.text;
			if (theRecord.kind == "Button") return string.IsNullOrEmpty(aText) ? null : "[" + aText + "]";
			if (theRecord.kind == "TextField") return "{" + aText + "}";
			return theRecord.kind != "Label" || string.IsNullOrEmpty(aText) ? null : aText;
		}

		public static void Label(Rect thePosition, string theText) { Record("Label", thePosition, theText, null, null); }
		public static void Label(Rect thePosition, string theText, GUIStyle theStyle) { Record("Label", thePosition, theText, null, null).style = theStyle; }
		public static void DrawTexture(Rect thePosition, Texture theImage) { Record("Texture", thePosition, null, null, theImage); }

		public static bool Button(Rect thePosition, string theText) { return Button(thePosition, theText, (GUIStyle)null); }
		public static bool Button(Rect thePosition, string theText, GUIStyle theStyle) { return Pressed(Styled(Record("Button", thePosition, Caption(theText, null, theStyle), null, null), theStyle)); }
		public static bool Button(Rect thePosition, Texture theImage, GUIStyle theStyle) { return Pressed(Record("Button", thePosition, theImage ? theImage.name : "", null, theImage)); }
		public static bool Button(Rect thePosition, GUIContent theContent, GUIStyle theStyle) { return Pressed(Record("Button", thePosition, Caption(theContent.text, theContent.tooltip, theStyle), theContent.tooltip, theContent.image)); }

		/// <summary>What a button shows: its text, else its tooltip, else its style's picture (the style's name).</summary>
		static string Caption(string theText, string theTooltip, GUIStyle theStyle)
		{
			if (!string.IsNullOrEmpty(theText)) return theText;
			if (!string.IsNullOrEmpty(theTooltip)) return theTooltip;
			return theStyle != null ? theStyle.name : "";
		}

		public static string TextField(Rect thePosition, string theText, int theMaxLength, GUIStyle theStyle)
		{
			if (itsTyped != null) {
				theText = itsTyped.Length > theMaxLength ? itsTyped.Substring(0, theMaxLength) : itsTyped;
				itsTyped = null;
			}
			Record("TextField", thePosition, theText, null, null);
			return theText;
		}

		public static void BeginGroup(Rect thePosition, string theText)
		{
			Vector2 anOrigin = itsGroups.Count > 0 ? itsGroups.Peek() : Vector2.zero;
			itsGroups.Push(new Vector2(anOrigin.x + thePosition.x, anOrigin.y + thePosition.y));
			if (!string.IsNullOrEmpty(theText)) Record("Label", new Rect(0, 0, thePosition.width, thePosition.height), theText, null, null);
		}

		public static void EndGroup() { if (itsGroups.Count > 0) itsGroups.Pop(); }

		static GUIRecord Styled(GUIRecord theRecord, GUIStyle theStyle) { theRecord.style = theStyle; return theRecord; }

		static GUIRecord Record(string theKind, Rect thePosition, string theText, string theTooltip, Texture theTexture)
		{
			Vector2 anOrigin = itsGroups.Count > 0 ? itsGroups.Peek() : Vector2.zero;
			// Only the two corners pass through the matrix, so under a turned matrix the record
			// keeps the rect between them, unlike Unity, which draws the control turned.
			Vector3 aMin = matrix.MultiplyPoint3x4(new Vector3(anOrigin.x + thePosition.x, anOrigin.y + thePosition.y, 0));
			Vector3 aMax = matrix.MultiplyPoint3x4(new Vector3(anOrigin.x + thePosition.x + thePosition.width, anOrigin.y + thePosition.y + thePosition.height, 0));
			var aRecord = new GUIRecord { kind = theKind, rect = new Rect(aMin.x, aMin.y, aMax.x - aMin.x, aMax.y - aMin.y), text = theText, tooltip = theTooltip, texture = theTexture };
			itsCall.Add(aRecord);
			if (!string.IsNullOrEmpty(theTooltip) && theTooltip == itsHover) tooltip = theTooltip;
			return aRecord;
		}

		/// <summary>
		/// A button reports a click only when the caption given to Click equals its text or
		/// tooltip, and the first such button drawn in the frame takes it, unlike Unity, which
		/// answers the mouse; the tooltip here follows the clicked button, where Unity's follows
		/// the hovered one.
		/// </summary>
		static bool Pressed(GUIRecord theRecord)
		{
			if (itsClick == null) return false;
			if (itsClick != theRecord.text && itsClick != theRecord.tooltip) return false;
			itsClick = null;
			itsHover = theRecord.tooltip ?? "";
			if (itsHover != "") tooltip = itsHover;
			return true;
		}

		internal static void BeginFrame() { itsFrame.Clear(); }

		internal static void BeginCall()
		{
			itsCall.Clear();
			itsGroups.Clear();
			matrix = Matrix4x4.identity;
			depth = 0;
			tooltip = "";
		}

		internal static void EndCall()
		{
			foreach (GUIRecord aRecord in itsCall) { aRecord.depth = depth; aRecord.order = itsFrame.Count; itsFrame.Add(aRecord); }
			itsCall.Clear();
		}

		internal static void EndFrame()
		{
			var aList = new List<GUIRecord>(itsFrame);
			aList.Sort((a, b) => a.depth != b.depth ? b.depth.CompareTo(a.depth) : a.order.CompareTo(b.order));
			Records = aList;
			itsClick = null;
			itsTyped = null;
		}

		internal static void Reset()
		{
			itsFrame.Clear();
			Records = new List<GUIRecord>();
			itsClick = null;
			itsTyped = null;
			itsHover = "";
		}
	}
}
