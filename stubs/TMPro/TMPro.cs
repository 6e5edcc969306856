// Stand-in for TextMeshPro (TMPro): holds text, colour, alpha and font size; renders nothing.
// GetRenderedValues estimates the text's size from its characters, as no glyphs are laid out.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : Graphic
	{
		string textValue = "";
		RectTransform rect;
		public float fontSize = 36f;
		public bool enableAutoSizing;
		public bool enableWordWrapping = true;
		public int maxVisibleCharacters = 99999;

		public virtual string text { get => textValue; set => textValue = value ?? ""; }
		public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }

		/// <summary>The text's box; the engine turns the object's Transform into it, here it is kept
		/// beside the Transform (a copy made by Instantiate gets its own).</summary>
		public RectTransform rectTransform
		{
			get
			{
				if (rect == null || rect.gameObject != gameObject)
				{
					var r = new RectTransform { sizeDelta = rect != null ? rect.sizeDelta : new Vector2(20, 5) };
					r.Attach(gameObject);
					rect = r;
				}
				return rect;
			}
		}

		public void ForceMeshUpdate() { }
		public Vector2 GetRenderedValues() => GetRenderedValues(true);

		/// <summary>Estimated size: glyphs half the font size wide and lines the font size high, in
		/// tenths of a unit; words wrap at the box's width.</summary>
		public Vector2 GetRenderedValues(bool onlyVisibleCharacters)
		{
			string plain = Regex.Replace(textValue, "<[^>]*>", "");
			if (plain.Length == 0) return Vector2.zero;
			float glyph = fontSize * 0.05f, lineHeight = fontSize * 0.1f;
			float box = enableWordWrapping ? rectTransform.sizeDelta.x : 0f;
			var widths = new List<float>();
			foreach (string line in plain.Split('\n'))
			{
				float w = 0;
				foreach (string word in line.Split(' '))
				{
					float ww = word.Length * glyph, add = w > 0 ? glyph + ww : ww;
					if (box > 0 && w > 0 && w + add > box) { widths.Add(w); w = ww; }
					else w += add;
				}
				widths.Add(w);
			}
			float max = 0;
			foreach (float w in widths) max = Math.Max(max, w);
			return new Vector2(max, widths.Count * lineHeight);
		}
	}

	public class TextMeshPro : TMP_Text { }
}
