/*
 * Shows one list row with an image, a title and a distance formatted to three decimals in either
 * kilometres or miles, drawn by a private AbsoluteLayout. When the binding context changes, the
 * cell reads its bindable properties and picks the value for the current unit. It then pushes the
 * image, title and distance text into the inner view and asks that view to lay itself out. The
 * unit, width and height are static, so they are shared by every cell, and they are read only
 * during binding, so they must be set before rows are bound.
 */
using System;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// StopwatchCircuitListCell は StopwatchCircuitListView の行 View を表します。
	/// </summary>
	internal class StopwatchCircuitListCell
		: ViewCell
	{
		/// <summary>
		/// Defaults are null for the image, an empty string for the title and 0.0 for both
		/// distances, so an unbound distance shows as "0.000".
		/// </summary>
		internal static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("ImageSource", typeof(string), typeof(StopwatchCircuitListCell), null);
		internal static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(StopwatchCircuitListCell), "");
		internal static readonly BindableProperty DistanceInKMProperty = BindableProperty.Create("DistanceInKM", typeof(double), typeof(StopwatchCircuitListCell), 0.0);
		internal static readonly BindableProperty DistanceInMiProperty = BindableProperty.Create("DistanceInMi", typeof(double), typeof(StopwatchCircuitListCell), 0.0);

		/// <summary>
		/// Outside code can write these shared values but only this class can read them.
		/// </summary>
		internal static double ContainerWidth { private get; set; } = 0;
		internal static double ContainerHeight { private get; set; } = 0;
		internal static AppSettings.DistanceUnit DistanceUnit { private get; set; } = AppSettings.DistanceUnit.Km;

		private ListItemView mContent;

		internal string ImageSource
		{
			set { SetValue(ImageSourceProperty, value); }
			get { return (string)GetValue(ImageSourceProperty); }
		}

		internal string Title
		{
			set { SetValue(TitleProperty, value); }
			get { return (string)GetValue(TitleProperty); }
		}

		internal double DistanceInKM
		{
			set { SetValue(DistanceInKMProperty, value); }
			get { return (double)GetValue(DistanceInKMProperty); }
		}

		internal double DistanceInMi
		{
			set { SetValue(DistanceInMiProperty, value); }
			get { return (double)GetValue(DistanceInMiProperty); }
		}

		/// <summary>
		/// constructor
		/// </summary>
		public StopwatchCircuitListCell()
		{
			mContent = new ListItemView();
			this.View = mContent;
		}

		/// <summary>
		/// データをバインドする時
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			string distance;
			// Any unit other than Km takes the mile branch; for example, DistanceInKM 1.5 formats
			// as "1.500" followed by the localized km text.
			if ( DistanceUnit == AppSettings.DistanceUnit.Km )
			{
				// km
				distance = String.Format("{0:0.000} {1}", DistanceInKM, Resx.AppResources.km);
			}
			else
			{
				// mi
				distance = String.Format("{0:0.000} {1}", DistanceInMi, Resx.AppResources.mi);
			}
			mContent.ImageSource = this.ImageSource;
			mContent.Title = this.Title;
			mContent.Detail = distance;

			// This runs after Detail is set because Relayout measures the detail label's current
			// text to size the columns.
			mContent.Relayout(ContainerWidth, ContainerHeight);
		}

		/// <summary>
		/// Cell content
		/// </summary>
		private class ListItemView
			: AbsoluteLayout
		{
			private CASIO_UI_Kit.CasioImage mImage;
			private CASIO_UI_Kit.CasioLabel mTitleLabel;
			private CASIO_UI_Kit.CasioLabel mDetailLabel;
			private CASIO_UI_Kit.CasioSeparator mSeparator;

			private string mImageSource;
			internal string ImageSource
			{
				// The value is passed straight to the child control, and the field keeps it so
				// Relayout can log it.
				set { mImageSource = value; mImage.Source = mImageSource; }
				get { return mImageSource; }
			}

			private string mTitle = "";
			internal string Title
			{
				set { mTitle = value; mTitleLabel.Text = mTitle; }
				get { return mTitle; }
			}

			private string mDetail = "";
			internal string Detail
			{
				set { mDetail = value; mDetailLabel.Text = mDetail; }
				get { return mDetail; }
			}

			public ListItemView()
			{
				var theme = App.Model.AppTheme();
				mImage = new CASIO_UI_Kit.CasioImage { WidthRequest = 29, HeightRequest = 29, FitSize = CASIO_UI_Kit.CasioImage.FitSizeFlags.Width };

				mTitleLabel = new CASIO_UI_Kit.CasioLabel
				{
					DesignFont = theme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ),
					FontSize = 16,
					TextColor = theme.GetTextColor( AppTheme.COLOR_CELL_TEXT ),
					Ellipsize = CASIO_UI_Kit.CasioLabel.CasioLabelTruncate.End,
					MaxLines = 1
				};
				mDetailLabel = new CASIO_UI_Kit.CasioLabel
				{
					DesignFont = theme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ),
					FontSize = 16,
					TextColor = theme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT ),
				};
				mSeparator = new CASIO_UI_Kit.CasioSeparator { HeightRequest = 0.5f };

				this.HorizontalOptions = LayoutOptions.FillAndExpand;
				this.BackgroundColor = theme.GetBackgroundColor( AppTheme.COLOR_CELL );

				this.Children.Add(mImage);
				this.Children.Add(mTitleLabel);
				this.Children.Add(mDetailLabel);
				this.Children.Add(mSeparator);
			}

			internal void Relayout(double aWidth, double aHeight)
			{
				CASIO_Lib.Log.Debug("", "ListItemView.Relayout({0}, {1}) : mImageSource={2}", aWidth, aHeight, mImageSource);

				// The image sits at an absolute x of 15 and is vertically centred, since only Y is
				// proportional.
				AbsoluteLayout.SetLayoutFlags(mImage, AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(mImage, new Rectangle(15.0, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				// The measured detail text plus 14 of padding sets the detail column; measured
				// text of 80 gives 94.
				double labelWidth = mUtil.GetMeasureText(mDetailLabel) + 14;

				// Position-proportional bounds put x at 1.0 (the right edge) and y at 0.5 (the
				// middle).
				AbsoluteLayout.SetLayoutFlags(mDetailLabel, AbsoluteLayoutFlags.PositionProportional|AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(mDetailLabel, new Rectangle(1.0, 0.5, labelWidth, AbsoluteLayout.AutoSize));

				// The title runs from x 59 to a gap of 14 before the detail column; with a width
				// of 320 and a detail width of 94 it gets 320 - 59 - 94 - 14 = 153.
				labelWidth = aWidth - 59 - labelWidth - 14;

				AbsoluteLayout.SetLayoutFlags(mTitleLabel, AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(mTitleLabel, new Rectangle(59.0, 0.5, labelWidth, AbsoluteLayout.AutoSize));

				// The separator is right-aligned and 59 narrower than the row, so it starts under
				// the title; Y is absolute, so a height of 44 puts it at 43.5.
				labelWidth = aWidth - 59;
				double lineHeight = aHeight - mSeparator.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(mSeparator, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(mSeparator, new Rectangle(1.0, lineHeight, labelWidth, AbsoluteLayout.AutoSize));
			}

			/// <summary>
			/// ユーティリティ
			/// </summary>
			private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
		}
	}
}
