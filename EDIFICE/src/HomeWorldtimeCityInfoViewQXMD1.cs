/*
 * Draws one home-time or world-time city panel: a caption, the city name, a date and a digital
 * clock over a tinted box, all placed by absolute bounds inside a fixed 148-wide info area. The
 * home-time panel sits 156 units to the right (148 plus an 8 gap), and the world-time panel sits
 * at zero. Only the world-time panel gets a disclosure arrow beside its caption. SetCity feeds a
 * city in, Update refreshes the date and clock, and SetIsConnected dims or restores everything.
 * Each of them ends by re-placing children, because positions depend on measured text widths and
 * on whether the arrow is shown.
 */
using System;

using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;
using CasioEventLogger;

namespace EDIFICE
{
	internal class HomeWorldtimeCityInfoViewQXMD1 : AbsoluteLayout, ICasioClockView
	{
		/// <summary>
		/// Height and width of the tinted info box; the width is also used to centre the caption
		/// row, the city name and the clock.
		/// </summary>
		public static readonly double HEIGHT = 165;
		public static readonly double INFO_AREA_WIDTH = 148;

		public static readonly Color HT_CITY_NAME_COLOR = Color.White;
		public static readonly Color WT_CITY_NAME_COLOR = Color.FromHex("#3471ea");

		private static readonly double CITY_NAME_TEXT_SIZE = 18;
		private static readonly double DATE_TEXT_SIZE = 15;
		private static readonly double CLOCK_TEXT_SIZE = 42;

		private readonly bool mIsHometime;
		/// <summary>
		/// Date text last used to place DateView; placement is skipped while the text stays the
		/// same.
		/// </summary>
		private string mLastDate = "";
		/// <summary>
		/// Length of the clock text last used to place ClockView. The initial -1 makes the first
		/// call measure. Later calls measure again only when the length changes, so a new time
		/// string of the same length keeps the old x.
		/// </summary>
		internal int mDigitalClockTextLength = -1;

		public CardNavigationControl CardNavigation { get; set; }

		internal CasioLabel Caption { get; private set; }
		internal CasioLabel CityNameLabel { get; private set; }
		internal CasioImage DisclosureIcon { get; private set; }
		internal CasioDateView DateView { get; private set; }
		internal CasioDigitalClockView ClockView { get; private set; }
		internal BoxView BackgroundView { get; private set; }

		public HomeWorldtimeCityInfoViewQXMD1(CardNavigationControl cardNavigation, bool isHometime)
		{
			mIsHometime = isHometime;

			this.BackgroundColor = Color.Transparent;

			// Semi-transparent black box behind the info area; InputTransparent lets taps pass
			// through it.
			this.BackgroundView = new BoxView()
			{
				BackgroundColor = Color.FromRgba(0, 0, 0, 127),
				InputTransparent = true
			};
			this.Children.Add(this.BackgroundView);

			Color color = isHometime ? HT_CITY_NAME_COLOR : WT_CITY_NAME_COLOR;
			this.Caption = new CasioLabel()
			{
				DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
				FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
				FontSize = 13,
				TextColor = color
			};
			this.Caption.AutomationId = isHometime ? "ATLabel_HT" : "ATLabel_WT";
			this.Caption.Text = isHometime ? EDIFICE.Resx.AppResources.home_time_big : EDIFICE.Resx.AppResources.world_time_big;
			this.Children.Add(this.Caption);

			this.CityNameLabel = new CasioLabel()
			{
				Text = String.Empty,
				DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
				FontSize = CITY_NAME_TEXT_SIZE,
				TextColor = color,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				Ellipsize = CasioLabel.CasioLabelTruncate.End,
				MaxLines = 1
			};
			this.CityNameLabel.AutomationId = isHometime ? "ATLabel_HTCity" : "ATLabel_WTCity";
			this.Children.Add(this.CityNameLabel);

			// Only the world-time panel gets the arrow, so DisclosureIcon stays null for home time
			// and every later use checks for null.
			if (!mIsHometime)
			{
				this.DisclosureIcon = new CasioImage()
				{
					AutomationId = "ATImage_Disclosure",
					Source = "cmn_cell_disclosure_indicator"
				};
				this.Children.Add(this.DisclosureIcon);
			}

			this.DateView = new CasioDateView()
			{
				TextColor = Color.White,
				DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
				FontSize = DATE_TEXT_SIZE,
				VerticalTextAlignment = TextAlignment.Start
			};
			this.DateView.AutomationId = isHometime ? "ATLabel_HTDate" : "ATLabel_WTDate";
			this.Children.Add(this.DateView);

			this.ClockView = new CasioDigitalClockView()
			{
				TextColor = Color.White,
				DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
				FontSize = CLOCK_TEXT_SIZE,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				IsSecondTimeVisible = false
			};
			this.ClockView.AutomationId = isHometime ? "ATLabel_HTClock" : "ATLabel_WTClock";
			this.Children.Add(this.ClockView);
		}

		public void SetCity(City city)
		{
			// City Name
			this.CityNameLabel.Text = city.CityName;

			// Update runs before LayoutContents so the date and clock already hold this city's
			// text when they are measured and centred.
			this.Update(city.CityTimeInfo.DateTime);
			this.LayoutContents(this.Width);

			this.DateView.IsVisible = city.IsVisibleDate;
		}

		public void SetIsConnected(bool isConnected)
		{
			// When disconnected, the box turns dark gray at 0.7 opacity and all text drops to 0.3;
			// the arrow is hidden and disabled so it cannot be tapped.
			this.BackgroundView.BackgroundColor = isConnected ? Color.Transparent : Color.FromHex("#303239");
			this.BackgroundView.Opacity = isConnected ? 1 : 0.7;

			if (this.DisclosureIcon != null)
			{
				this.DisclosureIcon.IsVisible = isConnected;
				this.DisclosureIcon.IsEnabled = isConnected;
			}

			double alpha = isConnected ? 1 : 0.3;
			this.Caption.Opacity = alpha;
			this.CityNameLabel.Opacity = alpha;
			this.DateView.Opacity = alpha;
			this.ClockView.Opacity = alpha;

			// Relayout is needed because LayoutContents centres the caption differently depending
			// on whether the arrow is visible.
			this.LayoutContents(this.Width);
		}

		public void LayoutContents(double width)
		{
			// Left edge of the info area: 156 for home time (148 width plus an 8 gap), 0 for world
			// time.
			double info_area_x = mIsHometime ? INFO_AREA_WIDTH + 8 : 0;

			AbsoluteLayout.SetLayoutBounds(this.BackgroundView, new Rectangle(info_area_x, 0, INFO_AREA_WIDTH, HEIGHT));

			Size captionTextSize = new Size(DependencyService.Get<IDependencyUtils>().GetMeasureText(Caption), Caption.FontSize);
			Rectangle captionRect;

			Size disclosureSize = new Size(10, 15);
			Rectangle iconRect;
			// With the arrow shown, the caption and arrow are centred as one row. For 80-wide
			// caption text the row is 80+10+10 = 100 wide, so caption_x is info_area_x + 24. The
			// caption box is 90 wide, and the 10×15 arrow starts at its right edge, centred on its
			// middle.
			if (this.DisclosureIcon != null && this.DisclosureIcon.IsVisible)
			{
				double caption_width = captionTextSize.Width + 10 + disclosureSize.Width;
				double caption_x = info_area_x + (INFO_AREA_WIDTH - caption_width) / 2;
				captionRect = new Rectangle(caption_x, 23, captionTextSize.Width + 10, captionTextSize.Height);
				iconRect = new Rectangle(captionRect.Right, captionRect.Center.Y - disclosureSize.Height / 2,
										 disclosureSize.Width, disclosureSize.Height);
				this.Caption.HorizontalTextAlignment = TextAlignment.Start;
			}
			else
			{
				// Without the arrow, the caption spans the whole info area and is centred by its
				// text alignment; the icon gets a zero rectangle.
				captionRect = new Rectangle(info_area_x, 23, INFO_AREA_WIDTH, this.Caption.FontSize);
				iconRect = Rectangle.Zero;
				this.Caption.HorizontalTextAlignment = TextAlignment.Center;
			}

			AbsoluteLayout.SetLayoutBounds(this.Caption, captionRect);

			if (this.DisclosureIcon != null)
			{
				AbsoluteLayout.SetLayoutBounds(this.DisclosureIcon, iconRect);
			}

			double descent;
			descent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(this.CityNameLabel.DesignFont, this.CityNameLabel.FontSize);
			// A Y of 1 with YProportional pins the label to the layout's bottom edge. The bottom
			// margin, 105 minus the font descent, sets how high it sits. The date and clock use 75
			// and 23 the same way, so the three rows stack upward from the bottom.
			this.CityNameLabel.Margin = new Thickness(0, 0, 0, 105.0 - descent);
			Rectangle cityNameRect = new Rectangle(info_area_x, 1, INFO_AREA_WIDTH, AutoSize);
			AbsoluteLayout.SetLayoutFlags(this.CityNameLabel, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(this.CityNameLabel, cityNameRect);

			descent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(this.DateView.DesignFont, this.DateView.FontSize);
			this.DateView.Margin = new Thickness(0, 0, 0, 75.0 - descent);
			// The margin is set on every call. The date bounds are recomputed only when its text
			// has changed, and the clock bounds only when its text length has changed.
			this.UpdateDateViewLayout(width);

			descent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(this.ClockView.DesignFont, this.ClockView.FontSize);
			this.ClockView.Margin = new Thickness(0, 0, 0, 23.0 - descent);
			this.UpdateDigitalClockLayout();
		}

		private void UpdateDigitalClockLayout()
		{
			string text = this.ClockView.Text;
			if (mDigitalClockTextLength != text.Length)
			{
				mDigitalClockTextLength = text.Length;

				double width = DependencyService.Get<IDependencyUtils>().GetMeasureText(this.ClockView.Text, this.ClockView.DesignFont, this.ClockView.FontSize);
				// Centres the measured clock text within the info area, shifted by 156 for home
				// time.
				double x = (INFO_AREA_WIDTH - width) / 2 + (mIsHometime ? INFO_AREA_WIDTH + 8 : 0);
				Rectangle clockRect = new Rectangle(x, 1, AutoSize, AutoSize);
				AbsoluteLayout.SetLayoutFlags(this.ClockView, AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(this.ClockView, clockRect);
			}
		}

		private void UpdateDateViewLayout(double width)
		{
			// Width is -1 until Xamarin.Forms lays the view out, so this guard postpones
			// placement. mLastDate is left unchanged in that case, so the next call with a real
			// width still places the date.
			if (width >= 0 && mLastDate != this.DateView.Text)
			{
				double x_offset = mIsHometime ? INFO_AREA_WIDTH + 8 : 0;

				double dateWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(this.DateView);
				// Centres the date within half of the given width rather than within
				// INFO_AREA_WIDTH. With width 312 and a 100-wide date, x = (156 - 100) / 2 = 28,
				// plus 156 for home time.
				double x = (width / 2 - dateWidth) / 2 + x_offset;
				Rectangle clockRect = new Rectangle(x, 1, AutoSize, AutoSize);
				AbsoluteLayout.SetLayoutFlags(this.DateView, AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(this.DateView, clockRect);

				mLastDate = this.DateView.Text;
			}
		}

		public void Update(DateTime aDateTime)
		{
			// Both views get their new text first, then are re-placed, because placement measures
			// that new text.
			this.DateView.Update(aDateTime);
			this.ClockView.Update(aDateTime);
			this.UpdateDigitalClockLayout();
			this.UpdateDateViewLayout(this.Width);
		}
	}
}
