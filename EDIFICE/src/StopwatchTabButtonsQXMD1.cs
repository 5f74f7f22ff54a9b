/*
 * Lays out three equal-width tabs with two thin separator lines in a strip 32 units high, coloured
 * from the application theme. A tap on a tab that is not the current one is passed on as one of
 * three events. The highlight moves only when a caller sets ActiveButton. That setter swaps fonts
 * and text colours at once, then fades the two affected backgrounds between the theme's active and
 * inactive colours. A nested control wraps a centred label and exposes its font and text colour.
 */
using System;
using Xamarin.Forms;
using CASIO_UI_Kit;

namespace EDIFICE
{
	class StopwatchTabButtonsQXMD1 : AbsoluteLayout
	{
		#region Members
		const double FONT_SIZE = 12.0;

		readonly Color ActiveBgColor;
		readonly Color InactiveBgColor;
		readonly Color ActiveTextColor;
		readonly Color InactiveTextColor;

		/// <summary>
		/// Starts as TargetTime, yet the constructor paints every tab with the inactive colours, so
		/// no tab looks selected until ActiveButton is first set.
		/// </summary>
		Active mActive        = Active.TargetTime;
		TabButton mTargetTime = null;
		TabButton mFastestLap = null;
		TabButton mLastLap    = null;
		#endregion

		#region Constructor/Destructor
		public StopwatchTabButtonsQXMD1()
		{
			CASIO_UI_Kit.ICasioUIKit UIKit = Application.Current as CASIO_UI_Kit.ICasioUIKit;
			CASIO_UI_Kit.ICasioTheme theme = UIKit.GetTheme();
			ActiveTextColor   = theme.GetTextColor( AppTheme.COLOR_STOPWATCH_TEXT_ACTIVE );
			InactiveTextColor = theme.GetTextColor( AppTheme.COLOR_STOPWATCH_TEXT_INACTIVE );

			mFastestLap = new TabButton( Resx.AppResources.fastest_lap, "ATButton_TabFastestLap", InactiveTextColor );
			mFastestLap.Clicked += FastestLap_Clicked;
			AbsoluteLayout.SetLayoutFlags( mFastestLap, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional );
			// With XProportional, x is (parentWidth - childWidth) * X, so X values of 0, 0.5 and 1
			// put these third-width tabs at the left, centre and right.
			AbsoluteLayout.SetLayoutBounds( mFastestLap, new Rectangle( 0.00, 0, 1 / 3.0, 32 ) );

			mTargetTime = new TabButton( Resx.AppResources.target_time, "ATButton_TabTargetTime", InactiveTextColor );
			mTargetTime.Clicked += TargetTime_Clicked;
			AbsoluteLayout.SetLayoutFlags( mTargetTime, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional );
			AbsoluteLayout.SetLayoutBounds( mTargetTime, new Rectangle( 0.50, 0, 1 / 3.0, 32 ) );

			mLastLap = new TabButton( Resx.AppResources.last_lap, "ATButton_TabLastLap", InactiveTextColor );
			mLastLap.Clicked += LastLap_Clicked;
			AbsoluteLayout.SetLayoutFlags( mLastLap, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional );
			AbsoluteLayout.SetLayoutBounds( mLastLap, new Rectangle( 1.00, 0, 1 / 3.0, 32 ) );

			CasioSeparator separator1 = new CasioSeparator();
			AbsoluteLayout.SetLayoutFlags( separator1, AbsoluteLayoutFlags.XProportional );
			// Width 0.5 is absolute because WidthProportional is not set, so x = (W - 0.5) / 3;
			// for W = 300.5 the line starts at 100, on the first tab boundary.
			AbsoluteLayout.SetLayoutBounds( separator1, new Rectangle( 1 / 3.0, 0, 0.50, 32 ) );

			CasioSeparator separator2 = new CasioSeparator();
			AbsoluteLayout.SetLayoutFlags( separator2, AbsoluteLayoutFlags.XProportional );
			AbsoluteLayout.SetLayoutBounds( separator2, new Rectangle( 2 / 3.0, 0, 0.50, 32 ) );

			// Matches the fixed 32-unit height given to every tab and separator.
			HeightRequest = 32;

			Children.Add( mFastestLap );
			Children.Add( mTargetTime );
			Children.Add( mLastLap );
			Children.Add( separator1 );
			Children.Add( separator2 );

			if ( UIKit != null )
			{
				ActiveBgColor = theme.GetBackgroundColor( AppTheme.COLOR_STOPWATCH_PAGE_TAB_ACTIVE );
				InactiveBgColor = theme.GetBackgroundColor( AppTheme.COLOR_STOPWATCH_PAGE_TAB_INACTIVE );
				mTargetTime.BackgroundColor = InactiveBgColor;
				mFastestLap.BackgroundColor = InactiveBgColor;
				mLastLap.BackgroundColor    = InactiveBgColor;
				separator1.BackgroundColor  = theme.GetBackgroundColor( CasioSeparator.ThemeKey );
				separator2.BackgroundColor  = theme.GetBackgroundColor( CasioSeparator.ThemeKey );
			}
		}

		/// <summary>
		/// Detaches the three click handlers that the constructor attached.
		/// </summary>
		~StopwatchTabButtonsQXMD1()
		{
			mTargetTime.Clicked -= TargetTime_Clicked;
			mFastestLap.Clicked -= FastestLap_Clicked;
			mLastLap.Clicked    -= LastLap_Clicked;

			mTargetTime = null;
			mFastestLap = null;
			mLastLap    = null;
		}
		#endregion

		#region Properties
		public enum Active
		{
			TargetTime,
			FastestLap,
			LastLap,
		}

		/// <summary>
		/// The setter reads mActive before overwriting it, so it can find both the tab losing the
		/// highlight and the tab gaining it. If value equals the current tab, both refer to the
		/// same button, and the bold font and active text colour are applied last.
		/// </summary>
		public Active ActiveButton
		{
			get
			{
				return mActive;
			}
			set
			{
				TabButton inactive = null;
				TabButton active   = null;

				switch ( mActive )
				{
					case Active.FastestLap:
						inactive = mFastestLap;
					break;

					case Active.LastLap:
						inactive = mLastLap;
					break;

					case Active.TargetTime:
					default:
						inactive = mTargetTime;
					break;
				}

				mActive = value;

				switch ( mActive )
				{
					case Active.FastestLap:
						active = mFastestLap;
					break;

					case Active.LastLap:
						active = mLastLap;
					break;

					case Active.TargetTime:
					default:
						active = mTargetTime;
					break;
				}

				// Fonts and text colours change at once, with no animation; only the backgrounds
				// are animated below.
				inactive.DesignFont  = CasioLabel.HELVETICA_NEUE_REGULAR;
				inactive.TextColor   = this.InactiveTextColor;
				active.DesignFont    = CasioLabel.HELVETICA_NEUE_BOLD;
				active.TextColor     = this.ActiveTextColor;

				Animation animation = new Animation();

				if ( inactive != null )
				{
					Action<double> action = (v) =>
					{
						// v runs from 0 to 1, so this tab fades from the active to the inactive
						// colour; with ActiveBgColor.R 1.0, InactiveBgColor.R 0.2 and v 0.5, r =
						// 0.5 * (0.2 - 1.0) + 1.0 = 0.6.
						double r = ( v * ( InactiveBgColor.R - ActiveBgColor.R ) + ActiveBgColor.R );
						double g = ( v * ( InactiveBgColor.G - ActiveBgColor.G ) + ActiveBgColor.G );
						double b = ( v * ( InactiveBgColor.B - ActiveBgColor.B ) + ActiveBgColor.B );
						inactive.BackgroundColor = Color.FromRgb( r, g, b );
					};

					AnimUtils.AddAnimation( animation, action, 100, 0.0, 100, 0.0, 1.0, Easing.Linear );
				}

				if ( active != null )
				{
					Action<double> action = (v) =>
					{
						// Mirror of the blend above, running from the inactive colour to the
						// active colour for the newly selected tab.
						double r = ( v * ( ActiveBgColor.R - InactiveBgColor.R ) + InactiveBgColor.R );
						double g = ( v * ( ActiveBgColor.G - InactiveBgColor.G ) + InactiveBgColor.G );
						double b = ( v * ( ActiveBgColor.B - InactiveBgColor.B ) + InactiveBgColor.B );
						active.BackgroundColor = Color.FromRgb( r, g, b );
					};

					AnimUtils.AddAnimation( animation, action, 100, 0.0, 100, 0.0, 1.0, Easing.Linear );
				}

				// Runs both colour fades together on this layout, with a 20 ms frame rate, a 100
				// ms length and linear easing.
				animation.Commit( this, "ActiveButton", 20, 100, Easing.Linear, null, null );
			}
		}
		#endregion

		#region Events
		public event EventHandler TargetTimeClicked;
		public event EventHandler FastestLapClicked;
		public event EventHandler LastLapClicked;
		#endregion

		#region Methods (Internal)
		/// <summary>
		/// Only raises the event and leaves mActive untouched, so a subscriber must set
		/// ActiveButton to move the highlight; tapping the tab that is already active raises
		/// nothing.
		/// </summary>
		void TargetTime_Clicked( object aSender, EventArgs aArg )
		{
			if ( mActive != Active.TargetTime )
			{
				if ( TargetTimeClicked != null )
				{
					TargetTimeClicked( this, aArg );
				}
			}
		}

		void FastestLap_Clicked( object aSender, EventArgs aArg )
		{
			if ( mActive != Active.FastestLap )
			{
				if ( FastestLapClicked != null )
				{
					FastestLapClicked( this, aArg );
				}
			}
		}

		void LastLap_Clicked( object aSender, EventArgs aArg )
		{
			if ( mActive != Active.LastLap )
			{
				if ( LastLapClicked != null )
				{
					LastLapClicked( this, aArg );
				}
			}
		}
		#endregion

		#region Tab Button class
		/// <summary>
		/// Transparent container whose only child is a caption label; the outer layout sets its
		/// background.
		/// </summary>
		class TabButton : CasioCompoundControl
		{
			CasioLabel Caption;

			internal string DesignFont
			{
				get
				{
					return Caption.DesignFont;
				}
				set
				{
					Caption.DesignFont = value;
				}
			}
			internal Color TextColor
			{
				get
				{
					return Caption.TextColor;
				}
				set
				{
					Caption.TextColor = value;
				}
			}

			/// <summary>
			/// The label uses the regular font and the given colour at FONT_SIZE, and is centred
			/// both ways.
			/// </summary>
			public TabButton( string aText, string aAutoID, Color textColor )
			{
                CasioTheme casioTheme = App.Model.AppTheme();

                BackgroundColor = Color.Transparent;

				Caption = new CasioLabel()
				{
					AutomationId   = aAutoID,
					DesignFont     = CasioLabel.HELVETICA_NEUE_REGULAR,
					FontSize       = FONT_SIZE,
					Text           = aText,
					TextColor      = textColor,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center
				};
				Children.Add( Caption );
				// Proportional bounds of (0.5, 0.5, 1, 1) make the caption fill the whole button,
				// so the centred text sits in the middle of the tab.
				AbsoluteLayout.SetLayoutFlags( Caption, AbsoluteLayoutFlags.All );
				AbsoluteLayout.SetLayoutBounds( Caption, new Rectangle( 0.5, 0.5, 1.0, 1.0 ) );
			}
		}
		#endregion
	}
}
