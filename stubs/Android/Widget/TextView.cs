// Stand-in for Mono.Android's Android.Widget.TextView, EditText and Button: text with its size, font,
// lines and padding, measured by StaticLayout (nothing is drawn).
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		private readonly TextPaint mPaint = new TextPaint();
		private int mMaxLines = int.MaxValue;
		private bool mSingleLine;
		private bool mHorizontallyScrolling;
		private StaticLayout mLayout;

		public TextView(Context context) : base(context)
		{
			mPaint.TextSize = 14f * context.Resources.DisplayMetrics.Density;
		}

		protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public string Text { get; set; } = string.Empty;

		public virtual TextPaint Paint => mPaint;

		public virtual Typeface Typeface
		{
			get => mPaint.Typeface;
			set => mPaint.SetTypeface(value);
		}

		public virtual float TextSize => mPaint.TextSize;

		public virtual GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;

		/// <summary>
		/// Stored but not applied when measuring, unlike Android, which ellipsizes the laid-out
		/// lines.
		/// </summary>
		public virtual TextUtils.TruncateAt Ellipsize { get; set; }

		public virtual bool IncludeFontPadding { get; private set; } = true;

		public virtual float LineSpacingExtra { get; private set; }

		public virtual float LineSpacingMultiplier { get; private set; } = 1f;

		public virtual bool AllCaps { get; private set; }

		public virtual Color TextColor { get; private set; }

		/// <summary>The layout of the last measure, or null before the view is measured.</summary>
		public Layout Layout => mLayout;

		public virtual void SetTextSize(ComplexUnitType unit, float size)
		{
			// Every unit but Px is scaled by Density here, whereas Android scales Sp by
			// ScaledDensity and also converts points, inches and millimetres.
			float scale = unit == ComplexUnitType.Px ? 1f : Context.Resources.DisplayMetrics.Density;
			mPaint.TextSize = size * scale;
		}

		public virtual void SetTextColor(Color color) => TextColor = color;

		public virtual void SetAllCaps(bool allCaps) => AllCaps = allCaps;

		public virtual void SetIncludeFontPadding(bool includepad) => IncludeFontPadding = includepad;

		public virtual void SetLineSpacing(float add, float mult)
		{
			LineSpacingExtra = add;
			LineSpacingMultiplier = mult;
		}

		public virtual void SetMaxLines(int maxLines) => mMaxLines = maxLines;

		public virtual void SetSingleLine(bool singleLine) => mSingleLine = singleLine;

		public virtual void SetHorizontallyScrolling(bool whether) => mHorizontallyScrolling = whether;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			bool exactWidth = MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly;
			string text = AllCaps ? (Text ?? string.Empty).ToUpperInvariant() : Text;
			// An AT_MOST width neither wraps nor caps the text here, whereas Android's TextView
			// wraps to that width and measures no wider.
			int wrapWidth = exactWidth && !mSingleLine && !mHorizontallyScrolling ? Math.Max(1, MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight) : int.MaxValue;
			mLayout = new StaticLayout(text, mPaint, wrapWidth, Layout.Alignment.AlignNormal, LineSpacingMultiplier, LineSpacingExtra, IncludeFontPadding);
			int lines = Math.Min(mLayout.LineCount, mSingleLine ? 1 : mMaxLines);
			var metrics = mPaint.GetFontMetrics();
			float lineHeight = (metrics.Descent - metrics.Ascent) * LineSpacingMultiplier + LineSpacingExtra;
			int height = (int)Math.Ceiling(lines * lineHeight - LineSpacingExtra) + PaddingTop + PaddingBottom;
			float widest = 0;
			for (int i = 0; i < mLayout.LineCount; i++)
			{
				widest = Math.Max(widest, mLayout.GetLineMax(i));
			}
			int width = exactWidth ? MeasureSpec.GetSize(widthMeasureSpec) : (int)Math.Ceiling(widest) + PaddingLeft + PaddingRight;
			SetMeasuredDimension(width, MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : height);
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}
}
