// Stand-in for Mono.Android's Android.Views.View, ViewGroup and their layout parameters: a view tree
// without drawing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
	public enum LayerType
	{
		None = 0,
		Software = 1,
		Hardware = 2
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 1073741824,
		AtMost = -2147483648
	}

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		Left = 3,
		Right = 5,
		CenterVertical = 16,
		Top = 48,
		Bottom = 80,
		CenterHorizontal = 1,
		Center = 17
	}

	public class View : Java.Lang.Object
	{
		private ViewGroup.LayoutParams mLayoutParameters;

		public View(Context context)
		{
			Context = context;
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler Click;

		public Context Context { get; }

		public virtual int Id { get; set; } = -1;

		public ViewGroup Parent { get; internal set; }

		public virtual string ContentDescription { get; set; }

		public virtual bool DrawingCacheEnabled { get; set; }

		public virtual Bitmap DrawingCache { get; private set; }

		public virtual Drawable Background { get; private set; }

		public virtual LayerType LayerType { get; private set; }

		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }

		public int MeasuredWidth { get; private set; }

		public int MeasuredHeight { get; private set; }

		public virtual ViewGroup.LayoutParams LayoutParameters
		{
			get => mLayoutParameters;
			set => mLayoutParameters = value;
		}

		public virtual View RootView
		{
			get
			{
				View view = this;
				while (view.Parent != null)
				{
					view = view.Parent;
				}
				return view;
			}
		}

		public virtual View FindViewById(int id)
		{
			return Id == id ? this : null;
		}

		public virtual bool PerformClick()
		{
			if (Click == null)
			{
				return false;
			}
			Click(this, EventArgs.Empty);
			return true;
		}

		public virtual void SetBackground(Drawable background)
		{
			Background = background;
		}

		/// <summary>
		/// The paint argument is ignored, while Android uses it when composing the layer.
		/// </summary>
		public virtual void SetLayerType(LayerType layerType, Paint paint)
		{
			LayerType = layerType;
		}

		public virtual void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		/// <summary>Measures the view; a plain view is its exact spec size, otherwise its padding.</summary>
		public void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		/// <summary>
		/// An AT_MOST spec gives the padding sum here, while Android's default OnMeasure takes the
		/// spec size for AT_MOST just as for EXACTLY.
		/// </summary>
		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension(
				MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(widthMeasureSpec) : PaddingLeft + PaddingRight,
				MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : PaddingTop + PaddingBottom);
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public virtual void BuildDrawingCache(bool autoScale)
		{
			// The cache is a blank bitmap of at least 1x1 pixels, whereas Android draws the view
			// into it.
			DrawingCache = Bitmap.CreateBitmap(Math.Max(1, MeasuredWidth), Math.Max(1, MeasuredHeight), Bitmap.Config.Argb8888);
		}

		public virtual void DestroyDrawingCache()
		{
			DrawingCache = null;
		}

		public class MeasureSpec : Java.Lang.Object
		{
			private const int ModeMask = unchecked((int)0xC0000000);

			public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
			{
				return (size & ~ModeMask) | ((int)mode & ModeMask);
			}

			public static MeasureSpecMode GetMode(int measureSpec)
			{
				return (MeasureSpecMode)(measureSpec & ModeMask);
			}

			public static int GetSize(int measureSpec)
			{
				return measureSpec & ~ModeMask;
			}
		}
	}

	public interface IViewManager : IJavaObject
	{
		void AddView(View view, ViewGroup.LayoutParams @params);

		void RemoveView(View view);
	}

	public abstract class ViewGroup : View, IViewManager
	{
		private readonly List<View> mChildren = new List<View>();

		protected ViewGroup(Context context) : base(context)
		{
		}

		protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual int ChildCount => mChildren.Count;

		public virtual View GetChildAt(int index)
		{
			return index >= 0 && index < mChildren.Count ? mChildren[index] : null;
		}

		public virtual void AddView(View child)
		{
			// A child without layout parameters is added with null here, while Android's ViewGroup
			// first generates default ones.
			AddView(child, child.LayoutParameters);
		}

		public virtual void AddView(View child, LayoutParams @params)
		{
			if (child.Parent != null)
			{
				throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
			}
			child.LayoutParameters = @params;
			child.Parent = this;
			mChildren.Add(child);
		}

		public virtual void RemoveView(View view)
		{
			if (mChildren.Remove(view))
			{
				view.Parent = null;
			}
		}

		public virtual void RemoveAllViews()
		{
			foreach (var child in mChildren)
			{
				child.Parent = null;
			}
			mChildren.Clear();
		}

		public override View FindViewById(int id)
		{
			if (Id == id)
			{
				return this;
			}
			foreach (var child in mChildren)
			{
				var found = child.FindViewById(id);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}
}
