// Stand-in for Mono.Android's Android.Text.Layout, StaticLayout, TextPaint and TextUtils: line breaking
// and ellipsizing with the Paint's text measure.
using System;
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Text
{
	public class TextPaint : Paint
	{
	}

	public abstract class Layout : Java.Lang.Object
	{
		private readonly Alignment mAlignment;

		protected Layout(Alignment align)
		{
			mAlignment = align;
		}

		public abstract int LineCount { get; }

		public abstract float GetLineMax(int line);

		public Alignment GetAlignment() => mAlignment;

		public sealed class Alignment : Java.Lang.Enum
		{
			private Alignment(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static Alignment AlignNormal { get; } = new Alignment("ALIGN_NORMAL", 0);
		}
	}

	public class StaticLayout : Layout
	{
		private readonly List<float> mLineWidths = new List<float>();

		/// <summary>
		/// The spacingmult, spacingadd and includepad arguments are ignored, since only line widths
		/// are kept, whereas Android's StaticLayout uses them for line heights and positions.
		/// </summary>
		public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad) : base(align)
		{
			foreach (var paragraph in (source ?? string.Empty).Split('\n'))
			{
				BreakParagraph(paragraph, paint, width);
			}
		}

		public override int LineCount => mLineWidths.Count;

		public override float GetLineMax(int line) => mLineWidths[line];

		/// <summary>Greedy breaking at spaces; a word wider than the line is broken between characters.</summary>
		private void BreakParagraph(string paragraph, Paint paint, int width)
		{
			string line = string.Empty;
			foreach (var word in paragraph.Split(' '))
			{
				string candidate = line.Length == 0 ? word : line + " " + word;
				if (paint.MeasureText(candidate) <= width)
				{
					line = candidate;
					continue;
				}
				if (line.Length > 0)
				{
					mLineWidths.Add(paint.MeasureText(line));
				}
				line = word;
				while (line.Length > 1 && paint.MeasureText(line) > width)
				{
					int fit = 1;
					while (fit < line.Length && paint.MeasureText(line.Substring(0, fit + 1)) <= width)
					{
						fit++;
					}
					mLineWidths.Add(paint.MeasureText(line.Substring(0, fit)));
					line = line.Substring(fit);
				}
			}
			mLineWidths.Add(paint.MeasureText(line));
		}
	}

	public class TextUtils : Java.Lang.Object
	{
		private const string Ellipsis = "\u2026";

		/// <summary>
		/// The where argument is ignored and text is always cut at its end, unlike Android, which
		/// also honours START and MIDDLE.
		/// </summary>
		public static string Ellipsize(string text, TextPaint p, float avail, TruncateAt where)
		{
			if (text == null || p.MeasureText(text) <= avail)
			{
				return text;
			}
			for (int keep = text.Length - 1; keep > 0; keep--)
			{
				string shortened = text.Substring(0, keep) + Ellipsis;
				if (p.MeasureText(shortened) <= avail)
				{
					return shortened;
				}
			}
			return string.Empty;
		}

		public sealed class TruncateAt : Java.Lang.Enum
		{
			private TruncateAt(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static TruncateAt End { get; } = new TruncateAt("END", 2);
		}
	}
}
