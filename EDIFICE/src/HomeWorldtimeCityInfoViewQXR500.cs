/*
 * Shows one half of a time card: a caption, the city name, the date and a digital clock, for
 * either home time or world time, drawn over a translucent backing box. The constructor builds the
 * children, `SetCity` and `Update` fill in their text, and `LayoutContents` gives every child
 * absolute bounds. The date and clock are re-centred only when their text changes, tracked by
 * `mLastDate` and `mDigitalClockTextLength`. For home time every child is shifted right by 156 so
 * it sits in the right-hand column.
 */
using System;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using EDIFICE.Resx;

namespace EDIFICE
{
internal class HomeWorldtimeCityInfoViewQXR500 : AbsoluteLayout, ICasioClockView
{
	internal const double HEIGHT      = 165.0;
	/// <summary>
	/// The width every child is centred within, starting at x 0 for world time or x 156 for home
	/// time.
	/// </summary>
	internal const double INFO_AREA_WIDTH  = 148.0;
	
	internal static readonly Color HT_CITY_NAME_COLOR = Color.White;
	internal static readonly Color WT_CITY_NAME_COLOR = Color.FromHex("#3471ea");

	private const double CITY_NAME_TEXT_SIZE  = 18.0;
	private const double DATE_TEXT_SIZE       = 15.0;
	private const double CLOCK_TEXT_SIZE      = 42.0;

	/// <summary>
	/// Picks the colours, automation ids and x offset, and decides whether the disclosure icon
	/// exists.
	/// </summary>
	private readonly bool mIsHometime;

	internal CardNavigationControl CardNavigation { get; set; }
	internal CasioLabel Caption                      { get; private set; }
	internal CasioLabel CityNameLabel                { get; private set; }
	internal CasioImage DisclosureIcon               { get; private set; }
	internal CasioDateView DateView                  { get; private set; }
	internal CasioDigitalClockView ClockView           { get; private set; }
	internal BoxView BackgroundView                  { get; private set; }
	private string mLastDate = "";
	/// <summary>
	/// Starts at -1, which no text length can equal, so the first `UpdateDigitalClockLayout` call
	/// always places the clock.
	/// </summary>
	internal int mDigitalClockTextLength = -1;

	public HomeWorldtimeCityInfoViewQXR500( CardNavigationControl cardNavigation, bool isHometime ) : base()
	{
		mIsHometime = isHometime;

		BackgroundColor = Color.Transparent;

		BackgroundView = new BoxView() {
			BackgroundColor = Color.FromRgba( 0, 0, 0, 0.5 ),
			InputTransparent = true,
		};
		Children.Add( BackgroundView );
		
		var color = isHometime ? HT_CITY_NAME_COLOR : WT_CITY_NAME_COLOR;
		var caption = isHometime ? AppResources.home_time_big : AppResources.world_time_big;
		Caption = new CasioLabel
		{
			AutomationId = isHometime ? "ATLabel_HT" : "ATLabel_WT",
			DesignFont    = CasioLabel.HELVETICA_NEUE_BOLD,
			FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
			FontSize       = 13,
			TextColor      = color,
			Text           = caption,
		};
		Children.Add( Caption );

		CityNameLabel = new CasioLabel
		{
			AutomationId = isHometime ? "ATLabel_HTCity" : "ATLabel_WTCity",
			HorizontalTextAlignment = TextAlignment.Center,
			VerticalTextAlignment   = TextAlignment.Start,
			DesignFont              = CasioLabel.HELVETICA_NEUE_REGULAR,
			FontSize                = CITY_NAME_TEXT_SIZE,
			TextColor               = color,
			Ellipsize               = CasioLabel.CasioLabelTruncate.Middle,
			MaxLines                = 1,
			Text                    = "",
		};
		Children.Add( CityNameLabel );
		// Only world time gets the icon; for home time `DisclosureIcon` stays null, hence the null
		// checks later.
		if(!mIsHometime) {
			DisclosureIcon = new CasioImage() {
				AutomationId = "ATImage_Disclosure",
				Source = "cmn_cell_disclosure_indicator",
			};
			Children.Add( DisclosureIcon );
		}

		DateView = new CasioDateView {
			AutomationId            = isHometime ? "ATLabel_HTDate" : "ATLabel_WTDate",
			VerticalTextAlignment   = TextAlignment.Start,
			TextColor               = Color.White,
			DesignFont              = CasioLabel.HELVETICA_NEUE_REGULAR,
			FontSize                = DATE_TEXT_SIZE,
		};
		Children.Add( DateView );

		ClockView = new CasioDigitalClockView
		{
			AutomationId       = isHometime ? "ATLabel_HTClock" : "ATLabel_WTClock",
			HorizontalOptions  = LayoutOptions.CenterAndExpand,
			DesignFont         = CasioLabel.HELVETICA_NEUE_MEDIUM,
			TextColor          = Color.White,
			FontSize           = CLOCK_TEXT_SIZE,
			IsSecondTimeVisible = false,
		};
		Children.Add( ClockView );

		return;
    }

	internal void SetCity( City city )
	{
		CityNameLabel.Text = city.CityName;
		// Runs before `LayoutContents` so the measured widths come from the new date and clock
		// text.
		Update(city.CityTimeInfo.DateTime);
		LayoutContents(Width);
		DateView.IsVisible = city.IsVisibleDate;
		return;
	}

	internal void SetIsConnected( bool isConnected )
	{
		// When disconnected, the backing turns dark grey at 0.7 opacity and the contents fade to
		// 0.3.
		BackgroundView.BackgroundColor = isConnected ? Color.Transparent : Color.FromHex("#303239");
		BackgroundView.Opacity         = isConnected ? 1 : 0.7;
		double opacity = isConnected ? 1.0 : 0.3;
		Caption.Opacity         = opacity;
		CityNameLabel.Opacity   = opacity;
		DateView.Opacity        = opacity;
		ClockView.Opacity       = opacity;
		if(DisclosureIcon != null) {
			DisclosureIcon.IsVisible = isConnected;
			DisclosureIcon.IsEnabled = isConnected;
		}
		// Hiding or showing the icon changes where the caption goes, so the layout is redone.
		LayoutContents(Width);
	}

	internal void LayoutContents(double width)
	{
		var dependency = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance);

		double baseX = mIsHometime ? 156 : 0;

		// BackgroundView ---
		AbsoluteLayout.SetLayoutBounds( BackgroundView, new Rectangle( baseX, 0, INFO_AREA_WIDTH, HEIGHT ) );

		// Caption ---
		double captionWidth   = dependency.GetMeasureText(Caption);
		double captionHeight  = dependency.GetHeight2(Caption);
		Rectangle captionArea, discIconArea;
		if(DisclosureIcon != null && DisclosureIcon.IsVisible) {
			// Caption width plus a 10 gap plus the 10-wide icon. With a caption 80 wide, the total
			// is 100, so capX = baseX + (148 - 100) / 2 = baseX + 24, and the icon starts at capX
			// + 90.
			double allWidth = captionWidth + 10 + 10;
			double capX = baseX + (INFO_AREA_WIDTH - allWidth) / 2;
			captionArea = new Rectangle(capX, 23, captionWidth + 10, captionHeight);
			Caption.HorizontalTextAlignment = TextAlignment.Start;
			// The icon is 10 wide and DATE_TEXT_SIZE tall, centred vertically on the caption.
			discIconArea = new Rectangle(captionArea.Right, captionArea.Center.Y - DATE_TEXT_SIZE / 2, 10, DATE_TEXT_SIZE);
		}
		else {
			captionArea = new Rectangle(baseX, 23, INFO_AREA_WIDTH, AutoSize);
			Caption.HorizontalTextAlignment = TextAlignment.Center;
			discIconArea = Rectangle.Zero;
		}
		AbsoluteLayout.SetLayoutFlags (Caption, AbsoluteLayoutFlags.None);
		AbsoluteLayout.SetLayoutBounds( Caption, captionArea);

		if(DisclosureIcon != null) {
			AbsoluteLayout.SetLayoutFlags (DisclosureIcon, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds( DisclosureIcon, discIconArea);
		}

		// CityNameLabel ---
		var descent = dependency.GetFontMetricsDescent(CityNameLabel.DesignFont, CityNameLabel.FontSize);
		// With YProportional and y 1 the label sits at the bottom edge. A bottom margin of 105
		// minus the font descent puts its baseline 105 above that edge. The date (75) and clock
		// (23) use the same method.
		CityNameLabel.Margin = new Thickness( 0, 0, 0, (105) - descent );

		var nameArea = new Rectangle( baseX, 1, INFO_AREA_WIDTH, AutoSize );
		AbsoluteLayout.SetLayoutFlags (CityNameLabel, AbsoluteLayoutFlags.YProportional);
		AbsoluteLayout.SetLayoutBounds( CityNameLabel, nameArea );

		// DateView ---
		descent = dependency.GetFontMetricsDescent(DateView.DesignFont, DateView.FontSize);
		DateView.Margin = new Thickness( 0, 0, 0, 75 - descent );

		UpdateDateViewLayout(width);
		
		// ClockView ---
		descent = dependency.GetFontMetricsDescent(ClockView.DesignFont, ClockView.FontSize);
		ClockView.Margin = new Thickness( 0, 0, 0, 23 - descent );

		UpdateDigitalClockLayout();

		return;
	}

    private void UpdateDigitalClockLayout()
	{
		var clockText = ClockView.Text;
		// Only the length is compared, so new text of the same length keeps the previous x.
		if(mDigitalClockTextLength == clockText.Length) {
			return;
		}
		mDigitalClockTextLength = clockText.Length;

		double textWidth    = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance).GetMeasureText(ClockView.Text, ClockView.DesignFont, ClockView.FontSize);
		// Centres the measured text in the 148-wide area. A text 100 wide gives x = 24, or 180 for
		// home time.
		double x = (INFO_AREA_WIDTH - textWidth) / 2 + (mIsHometime ? 156 : 0);
		var dateViewArea = new Rectangle(x, 1, AutoSize, AutoSize);
		AbsoluteLayout.SetLayoutFlags(ClockView, AbsoluteLayoutFlags.YProportional);
		AbsoluteLayout.SetLayoutBounds(ClockView, dateViewArea);
		return;
	}

	private void UpdateDateViewLayout(double width)
	{
		// Width is -1 until the layout is sized, so placing is skipped then; `mLastDate` is left
		// unchanged, which lets a later call still place the date.
		if(width >= 0 && mLastDate != DateView.Text) {
			// center
			double baseX = mIsHometime ? 156 : 0;

			double textWidth    = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance).GetMeasureText(DateView);
			// Centres within half of the width passed in, not INFO_AREA_WIDTH. With width 312 and
			// text 80 wide, x = (156 - 80) / 2 = 38, plus 156 for home time gives 194.
			double x = ((width / 2.0) - textWidth) / 2 + baseX;
			var dateViewArea = new Rectangle( x, 1, AutoSize, AutoSize );
			AbsoluteLayout.SetLayoutFlags (DateView, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds( DateView, dateViewArea );
			mLastDate = DateView.Text;
		}
		return;
	}

	public void Update( DateTime aDateTime )
	{
		// The texts are updated first because both layout helpers measure the current text.
		DateView.Update(aDateTime);
		ClockView.Update(aDateTime);

		UpdateDigitalClockLayout();
		UpdateDateViewLayout(Width);
	}
}
}
