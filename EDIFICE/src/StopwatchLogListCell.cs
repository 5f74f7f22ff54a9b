/*
 * Shows one stopwatch log entry as a Xamarin.Forms list row. The list's binding context fills the
 * cell's bindable properties, and on each context change the cell copies them into one private
 * absolute layout that turns them into labels and places them by pixel position. ContainerWidth
 * and ContainerHeight are static and shared by every cell, so they need to be set before rows are
 * bound or measured; they start at 0. GetHeight measures a placeholder row with the same layout
 * code so the list can learn the row height before any real data exists.
 */
using System;

using System.Globalization;

using Xamarin.Forms;

using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
	internal class StopwatchLogListCell : ViewCell
	{
		/// <summary>
		/// All seven properties are one-way, so values flow from the binding context into the cell
		/// and are read back only in OnBindingContextChanged.
		/// </summary>
		internal static readonly BindableProperty RecordNumberProperty =
			BindableProperty.Create( "RecordNumber", typeof( int ), typeof( StopwatchLogListCell ), 0, BindingMode.OneWay );

		internal static readonly BindableProperty IsValidDataProperty =
			BindableProperty.Create( "IsValidData", typeof( bool ), typeof( StopwatchLogListCell ), false, BindingMode.OneWay );

		internal static readonly BindableProperty LogIdentifierProperty =
			BindableProperty.Create( "LogIdentifier", typeof( long ), typeof( StopwatchLogListCell ), (long) 0, BindingMode.OneWay );

		internal static readonly BindableProperty TitleProperty =
			BindableProperty.Create( "Title", typeof( string ), typeof( StopwatchLogListCell ), "", BindingMode.OneWay );

		internal static readonly BindableProperty DateTimeProperty =
			BindableProperty.Create( "DateTime", typeof( DateTime ), typeof( StopwatchLogListCell ), DateTime.MinValue, BindingMode.OneWay );

		internal static readonly BindableProperty TotalTimeProperty =
			BindableProperty.Create( "TotalTime", typeof( TimeSpan ), typeof( StopwatchLogListCell ), TimeSpan.MinValue, BindingMode.OneWay );

		internal static readonly BindableProperty TotalLapProperty =
			BindableProperty.Create( "TotalLap", typeof( int ), typeof( StopwatchLogListCell ), 0, BindingMode.OneWay );


		internal int RecordNumber
		{
			get => (int) GetValue( RecordNumberProperty );
			set => SetValue( RecordNumberProperty, value );
		}

		internal bool IsValidData
		{
			get => (bool) GetValue( IsValidDataProperty );
			set => SetValue( IsValidDataProperty, value );
		}

		internal long LogIdentifier
		{
			get => (long) GetValue( LogIdentifierProperty );
			set => SetValue( LogIdentifierProperty, value );
		}

		internal string Title
		{
			get => (string) GetValue( TitleProperty );
			set => SetValue( TitleProperty, value );
		}

		internal DateTime DateTime
		{
			get => (DateTime) GetValue( DateTimeProperty );
			set => SetValue( DateTimeProperty, value );
		}

		internal TimeSpan TotalTime
		{
			get => (TimeSpan) GetValue( TotalTimeProperty );
			set => SetValue( TotalTimeProperty, value );
		}

		internal int TotalLap
		{
			get => (int) GetValue( TotalLapProperty );
			set => SetValue( TotalLapProperty, value );
		}

		/// <summary>
		/// Setters are public to the assembly but getters are private, so outside code can only
		/// push the list's size in. With the default width of 0, Relayout computes a title width of
		/// 0 - 15 - 38 = -53.
		/// </summary>
		internal static double ContainerWidth { private get; set; } = 0.0;
		internal static double ContainerHeight { private get; set; } = 0.0;

		/// <summary>
		/// Builds a throwaway row with a one-space title and the current date and time, so each
		/// label holds one line of text to measure, and returns its Relayout height. The logged
		/// LogIdentifier is always 0 here because the placeholder never sets it.
		/// </summary>
		internal static double GetHeight()
		{
			DateTime lNow = DateTime.Now;
			ListItemView lView = new ListItemView { Title = " ", DatePart = lNow.Date, TimePart = lNow.TimeOfDay, TotalTime = lNow.TimeOfDay, TotalLap = 0 };
			double lHeight = lView.Relayout( ContainerWidth, ContainerHeight );
			CASIO_Lib.Log.Debug( "", "StopwatchLogListCell.GetHeight() Relayout({0}, {1}) : LogIdentifier={2}, Height={3}", ContainerWidth, ContainerHeight, lView.LogIdentifier, lHeight );
			return lHeight;
		}

		/// <summary>
		/// Each cell owns exactly one content view for its whole life and reuses it for every
		/// binding context it is given.
		/// </summary>
		private ListItemView mContent = new ListItemView();

		public StopwatchLogListCell()
		{
			View = mContent;
		}

		/// <summary>
		/// The base call comes first so the bindable properties already hold the new context's
		/// values before they are copied. Relayout runs last because label positions depend on the
		/// measured widths of the text just set; its returned height is not used here.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			DateTime lDateTime = DateTime;
			// The id is assigned only while it is still null, so a recycled cell keeps the id
			// built from the first RecordNumber it showed.
			if ( mContent.AutomationId == null )
			{
				mContent.AutomationId = $"ATList_View{RecordNumber}";
			}
			mContent.IsValidData = IsValidData;
			mContent.LogIdentifier = LogIdentifier;
			mContent.Title = Title;
			// The single DateTime is split so the date and the time of day go to separate labels.
			mContent.DatePart = lDateTime.Date;
			mContent.TimePart = lDateTime.TimeOfDay;
			mContent.TotalTime = TotalTime;
			mContent.TotalLap = TotalLap;
			double lHeight = mContent.Relayout( ContainerWidth, ContainerHeight );
		}

		private class ListItemView : AbsoluteLayout
		{
			/// <summary>
			/// Both colours are read once from the theme in the constructor. The invalid colour is
			/// the same subtext colour the total and lap labels use.
			/// </summary>
			private readonly Color mValidColor;                // ラベル文字色
			private readonly Color mInvalidColor;
			/// <summary>
			/// A fixed en-US culture keeps date and time text independent of the device locale.
			/// </summary>
			private readonly static CultureInfo CULTUREINFO_US = new CultureInfo( "en-US" );   // DateTime 変換用書式

			/// <summary>
			/// Shared by every row; supplies the text height, descent and width measurements that
			/// Relayout positions labels with.
			/// </summary>
			private readonly static IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

			private CasioLabel mTitleLabel;
			private CasioLabel mDateLabel;
			private CasioLabel mTimeLabel;
			private CasioLabel mTotalCaption;
			private CasioLabel mTotalLabel;
			private CasioLabel mLapCaption;
			private CasioLabel mLapLabel;
			private CasioImage mChevron;
			private CasioSeparator mSeparator;

			private bool mIsValidData = false;
			/// <summary>
			/// Only the title, date and time labels change colour; the chevron is shown for valid
			/// rows and hidden otherwise. The setter needs the labels the constructor creates.
			/// </summary>
			internal bool IsValidData
			{
				get { return mIsValidData; }
				set
				{
					mIsValidData = value;
					if ( mIsValidData )
					{
						mTitleLabel.TextColor = mValidColor;
						mDateLabel.TextColor = mValidColor;
						mTimeLabel.TextColor = mValidColor;
						mChevron.IsVisible = true;
					}
					else
					{
						mTitleLabel.TextColor = mInvalidColor;
						mDateLabel.TextColor = mInvalidColor;
						mTimeLabel.TextColor = mInvalidColor;
						mChevron.IsVisible = false;
					}
				}
			}

			private long mLogIdentifier = 0;
			internal long LogIdentifier
			{
				get { return mLogIdentifier; }
				set { mLogIdentifier = value; }
			}

			private string mTitle = "";
			internal string Title
			{
				get { return mTitle; }
				set { mTitle = value; mTitleLabel.Text = mTitle; }
			}

			private DateTime mDatePart = DateTime.MinValue;
			internal DateTime DatePart
			{
				get { return mDatePart; }
				// The date pattern comes from the app's resource strings and is applied with the
				// en-US culture.
				set { mDatePart = value; mDateLabel.Text = mDatePart.ToString( EDIFICE.Resx.AppResources.ms_mmm_dd_yyyy, CULTUREINFO_US ); }
			}

			private TimeSpan mTimePart = TimeSpan.MinValue;
			internal TimeSpan TimePart
			{
				get { return mTimePart; }
				// The "c" format of a time of day prints hh:mm:ss, for example 13:05:09, and adds
				// a fraction only when there are sub-second ticks, such as 13:05:09.1234567.
				set { mTimePart = value; mTimeLabel.Text = mTimePart.ToString( "c", CULTUREINFO_US ); }
			}

			private TimeSpan mTotalTime = TimeSpan.MinValue;
			internal TimeSpan TotalTime
			{
				get { return mTotalTime; }
				// Days are folded into the hour count so totals over a day keep counting hours.
				// For 1 day 2 h 3 min 4.5 s this gives 26 followed by :03'04.500, that is
				// 26:03'04.500. The hour part is not zero-padded.
				set { mTotalTime = value; mTotalLabel.Text = ( mTotalTime.Days * 24 + mTotalTime.Hours ).ToString() + mTotalTime.ToString( @"\:mm\'ss\.fff", CULTUREINFO_US ); }
			}

			private int mTotalLap = 0;
			internal int TotalLap
			{
				get { return mTotalLap; }
				set { mTotalLap = value; mLapLabel.Text = mTotalLap.ToString(); }
			}

			public ListItemView()
			{
				// The app model's theme must be available whenever a row view is built, and that
				// happens as soon as a cell is constructed.
				CasioTheme lTheme = App.Model.AppTheme();
				mValidColor = lTheme.GetTextColor( AppTheme.COLOR_CELL_TEXT );
				mInvalidColor = lTheme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT );

				mTitleLabel = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_HIRA_W6 ), NonJapaneseFontFamily = CasioLabel.CasioLabelFontFamily.Default, FontSize = 15, Ellipsize = CasioLabel.CasioLabelTruncate.End, MaxLines = 1 };
				mDateLabel = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ), FontSize = 14 };
				mTimeLabel = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ), FontSize = 14 };
				mTotalCaption = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ), FontSize = 10, TextColor = lTheme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT ), Text = EDIFICE.Resx.AppResources.total + " " };
				mTotalLabel = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ), FontSize = 13, TextColor = lTheme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT ) };
				mLapCaption = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ), FontSize = 10, TextColor = lTheme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT ), Text = EDIFICE.Resx.AppResources.lap + " " };
				mLapLabel = new CasioLabel { DesignFont = lTheme.GetDesignFont( AppTheme.FONT_ALPHA_REGULAR ), FontSize = 13, TextColor = lTheme.GetTextColor( AppTheme.COLOR_CELL_SUBTEXT ) };
				// The chevron's fixed 10 x 15 request is what Relayout uses to centre it in the
				// right-hand column.
				mChevron = new CasioImage { WidthRequest = 10, HeightRequest = 15, Source = "cmn_cell_disclosure_indicator" };
				mSeparator = new CasioSeparator { HeightRequest = 0.5 };

				HorizontalOptions = LayoutOptions.FillAndExpand;
				BackgroundColor = lTheme.GetBackgroundColor( AppTheme.COLOR_CELL );
				Children.Add( mTitleLabel );
				Children.Add( mDateLabel );
				Children.Add( mTimeLabel );
				Children.Add( mTotalCaption );
				Children.Add( mTotalLabel );
				Children.Add( mLapCaption );
				Children.Add( mLapLabel );
				Children.Add( mChevron );
				// Children are added in this order, so the separator is the last one added.
				Children.Add( mSeparator );
			}                                 // コンストラクタ

			#region Public Method

			// 引数は親ビューの幅, 高さ
			internal double Relayout( double aWidth, double aHeight )
			{
				// Rows are stacked from the top: title, then date and time, then total and lap.
				// Each row's top is the previous top plus that label's height minus its font
				// descent plus a gap. The left margin is 15 and a 38-wide column on the right is
				// kept for the chevron.
				double lBaseX, lBaseY;

				lBaseX = 15;
				lBaseY = 13;
				double lWidth = aWidth - 15 - 38;

				// Title
				AbsoluteLayout.SetLayoutFlags( mTitleLabel, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mTitleLabel, new Rectangle( lBaseX, lBaseY, lWidth, AbsoluteLayout.AutoSize ) );

				// Date
				lBaseX = 15;
				// The next row sits 8 below the title's baseline. This descent call also passes
				// the non-Japanese font family, unlike the other rows.
				lBaseY = lBaseY + mUtil.GetHeight2( mTitleLabel, -1 ) - mUtil.GetFontMetricsDescent( mTitleLabel.DesignFont, mTitleLabel.NonJapaneseFontFamily, mTitleLabel.FontSize ) + 8;
				AbsoluteLayout.SetLayoutFlags( mDateLabel, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mDateLabel, new Rectangle( lBaseX, lBaseY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				// Time
				lBaseX = lBaseX + mUtil.GetMeasureText( mDateLabel ) + 10;
				AbsoluteLayout.SetLayoutFlags( mTimeLabel, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mTimeLabel, new Rectangle( lBaseX, lBaseY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				// Total TimeLabel
				lBaseX = 15;
				lBaseY = lBaseY + mUtil.GetHeight2( mDateLabel, -1 ) - mUtil.GetFontMetricsDescent( mDateLabel.DesignFont, mDateLabel.FontSize ) + 10;
				// This is the baseline of the total-time label, its top plus its height minus its
				// descent. The captions and the separator are positioned from it.
				double lTotalTimeBaseY = lBaseY + mUtil.GetHeight2( mTotalLabel, -1 ) - mUtil.GetFontMetricsDescent( mTotalLabel.DesignFont, mTotalLabel.FontSize );

				// Total caption
				// Total Caption の baseline が Total TimeLabel の baseline に合うように調整
				double lCaptionDescent = mUtil.GetHeight2( mTotalCaption, -1 ) - mUtil.GetFontMetricsDescent( mTotalCaption.DesignFont, mTotalCaption.FontSize );
				AbsoluteLayout.SetLayoutFlags( mTotalCaption, AbsoluteLayoutFlags.None );
				// The caption's top is this baseline minus the caption's own height-to-baseline
				// distance, so the smaller caption text sits on the same baseline as the larger
				// value.
				AbsoluteLayout.SetLayoutBounds( mTotalCaption, new Rectangle( lBaseX, lTotalTimeBaseY - lCaptionDescent, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				// Total Time
				lBaseX = lBaseX + mUtil.GetMeasureText( mTotalCaption );
				AbsoluteLayout.SetLayoutFlags( mTotalLabel, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mTotalLabel, new Rectangle( lBaseX, lBaseY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				// Lap Number
				lBaseX = lBaseX + mUtil.GetMeasureText( mTotalLabel ) + 10;
				AbsoluteLayout.SetLayoutFlags( mLapCaption, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mLapCaption, new Rectangle( lBaseX, lTotalTimeBaseY - lCaptionDescent, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				lBaseX = lBaseX + mUtil.GetMeasureText( mLapCaption );
				AbsoluteLayout.SetLayoutFlags( mLapLabel, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mLapLabel, new Rectangle( lBaseX, lBaseY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );


				// Separator
				// 横幅は最大まで, 高さは cell の高さ分下げる. 下に 13 points 余裕を取りたいので
				// 13 points 下げた位置に配置する.
				lBaseX = 0;
				// The separator line goes 13 below the totals baseline, and the returned row
				// height counts from there.
				lBaseY = lTotalTimeBaseY + 13;
				AbsoluteLayout.SetLayoutFlags( mSeparator, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional );
				// YProportional 1 pins the separator to the bottom edge of the layout, and
				// WidthProportional 1 makes it span the full width.
				AbsoluteLayout.SetLayoutBounds( mSeparator, new Rectangle( lBaseX, 1, 1, AbsoluteLayout.AutoSize ) );
				double lHeight = lBaseY + mSeparator.HeightRequest;

				// Chevron
				lBaseX = aWidth - ( 38 - mChevron.WidthRequest ) / 2 - mChevron.WidthRequest;
				lBaseY = ( lBaseY - mChevron.HeightRequest ) / 2;
				AbsoluteLayout.SetLayoutFlags( mChevron, AbsoluteLayoutFlags.None );
				AbsoluteLayout.SetLayoutBounds( mChevron, new Rectangle( lBaseX, lBaseY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

				// The final height is the totals baseline plus 13, plus the 0.5 separator, plus a
				// further 0.5.
				return lHeight + 0.5;
			}                                 // メソッド

			#endregion Public Method

		}                                     // private class
	}
}
