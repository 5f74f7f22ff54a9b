// Stand-in for Mono.Android's Android.Graphics.Paint and Typeface. No font engine runs here: text is
// measured with Roboto's average advance (0.55 em) and its ascent/descent.
using System;
using Android.Content.Res;

namespace Android.Graphics
{
	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3
	}

	public class Typeface : Java.Lang.Object
	{
		private Typeface(string family, TypefaceStyle style)
		{
			Family = family;
			Style = style;
		}

		public string Family { get; }

		public TypefaceStyle Style { get; }

		public static Typeface SansSerif { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

		public static Typeface Default { get; } = SansSerif;

		public static Typeface Create(Typeface family, TypefaceStyle style)
		{
			return new Typeface((family ?? SansSerif).Family, style);
		}

		/// <summary>A typeface named after the font asset (the font file itself is not read).</summary>
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			return new Typeface(path, TypefaceStyle.Normal);
		}
	}

	public class Paint : Java.Lang.Object
	{
		internal const float AverageAdvance = 0.55f;

		public Paint()
		{
		}

		public virtual float TextSize { get; set; } = 12f;

		public virtual Typeface Typeface { get; private set; }

		public virtual Typeface SetTypeface(Typeface typeface)
		{
			Typeface = typeface;
			return typeface;
		}

		public virtual float MeasureText(string text)
		{
			return string.IsNullOrEmpty(text) ? 0f : text.Length * TextSize * AverageAdvance;
		}

		public virtual FontMetrics GetFontMetrics()
		{
			return new FontMetrics(-0.927f * TextSize, 0.244f * TextSize);
		}

		public class FontMetrics : Java.Lang.Object
		{
			public FontMetrics()
			{
			}

			internal FontMetrics(float ascent, float descent)
			{
				Ascent = ascent;
				Descent = descent;
			}

			public float Ascent { get; set; }

			public float Descent { get; set; }
		}
	}
}
