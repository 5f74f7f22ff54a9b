/*
 * Shows the caption, city name, date and digital clock for either the home-time or the world-time
 * city inside an absolute layout. The constructor builds the child views once. SetCity and
 * SetIsConnected change content or appearance and then call LayoutContents to position every
 * child. Update refreshes the date and clock text and moves those two views only when their text
 * has changed in a way that affects placement. The home-time variant is drawn 156 units to the
 * right, and only the world-time variant has a disclosure icon beside its caption.
 */
using System;
using Xamarin.Forms;
using CasioEventLogger;
using CASIO_UI_Kit;
using CASIO_Lib;
using EDIFICE.Resx;
using CASIO_UI_Kit.Effects;

namespace EDIFICE
{
	internal class HomeWorldtimeCityInfoViewQXR510 : AbsoluteLayout, CASIO_UI_Kit.ICasioClockView
	{
		/// <summary>
		/// Height of the background box; the text rows are anchored to the layout's bottom edge by
		/// margins measured upward from it.
		/// </summary>
		internal const double HEIGHT = 165;
		
		internal const double INFO_AREA_WIDTH = 148;

		private const double CITY_NAME_TEXT_SIZE = 18.0;
		private const double DATE_TEXT_SIZE = 15;
		private const double CLOCK_TEXT_SIZE = 42.0;

		internal static readonly Color HT_CITY_NAME_COLOR = Color.White;
		internal static readonly Color WT_CITY_NAME_COLOR = Color.FromHex("#3471ea");

		private readonly bool mIsHometime;

		internal CardNavigationControl CardNavigation
		{
			get;
			set;
		}
		internal CasioLabel Caption { get; private set; }

		internal CasioLabel CityNameLabel { get; private set; }

		internal CasioImage DisclosureIcon { get; private set; }

		internal CasioDateView DateView { get; private set; }

		internal CasioDigitalClockView ClockView { get; private set; }

		internal BoxView BackgroundView { get; private set; }

		/// <summary>
		/// Date text that DateView was last positioned for; layout is recomputed only when the
		/// current text differs.
		/// </summary>
		private string mLastDate = "";
		/// <summary>
		/// Starts at -1 so the first UpdateDigitalClockLayout call always positions the clock,
		/// because no text length equals it.
		/// </summary>
		internal int mDigitalClockTextLength = -1;

		public HomeWorldtimeCityInfoViewQXR510(CardNavigationControl cardNavigation, bool isHometime)
		{
			mIsHometime = isHometime;

			BackgroundColor = Color.Transparent;

			BackgroundView = new BoxView()
			{
				BackgroundColor = Color.FromRgba(0, 0, 0, 0.5),
				InputTransparent = true,
			};
			Children.Add(BackgroundView);

			var captionColor = isHometime ? HT_CITY_NAME_COLOR : WT_CITY_NAME_COLOR;
			var captionText = isHometime ? AppResources.home_time_big : AppResources.world_time_big;

			Caption = new CasioLabel
			{
				AutomationId = isHometime ? "ATLabel_HT" : "ATLabel_WT",
				DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
				FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
				FontSize = 13,
				TextColor = captionColor,
				Text = captionText,
			};
			Children.Add(Caption);

			CityNameLabel = new CasioLabel
			{
				AutomationId = isHometime ? "ATLabel_HTCity" : "ATLabel_WTCity",
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
				FontSize = CITY_NAME_TEXT_SIZE,
				TextColor = captionColor,
				Ellipsize = CasioLabel.CasioLabelTruncate.End,
				MaxLines = 1,
				Text = "",
			};
			Children.Add(CityNameLabel);

			// DisclosureIcon stays null for the home-time variant, so later code checks it for
			// null before use.
			if (!mIsHometime)
			{
				DisclosureIcon = new CasioImage
				{
					AutomationId = "ATImage_Disclosure",
					Source = "cmn_cell_disclosure_indicator",
				};
				Children.Add(DisclosureIcon);
			}

			DateView = new CasioDateView
			{
				AutomationId = isHometime ? "ATLabel_HTDate" : "ATLabel_WTDate",
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.White,
				DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
				FontSize = DATE_TEXT_SIZE,
			};
			Children.Add(DateView);

			ClockView = new CasioDigitalClockView
			{
				AutomationId = isHometime ? "ATLabel_HTClock" : "ATLabel_WTClock",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
				TextColor = Color.White,
				FontSize = CLOCK_TEXT_SIZE,
				IsSecondTimeVisible = false,
			};
			Children.Add(ClockView);
		}

		internal void SetCity(City city)
		{
			CityNameLabel.Text = city.CityName;
			// Update runs before LayoutContents so that the layout measures the new date and clock
			// text.
			Update(city.CityTimeInfo.DateTime);
			LayoutContents(Width);
			DateView.IsVisible = city.IsVisibleDate;
		}

		internal void SetIsConnected(bool isConnected)
		{
			// When disconnected, the background becomes a dimmed dark gray and the content drops
			// to 0.3 opacity.
			BackgroundView.BackgroundColor = isConnected ? Color.Transparent : Color.FromHex("#303239");
			BackgroundView.Opacity = isConnected ? 1 : 0.7;

			var opacity = isConnected ? 1.0 : 0.3;
			Caption.Opacity = opacity;
			CityNameLabel.Opacity = opacity;
			DateView.Opacity = opacity;
			ClockView.Opacity = opacity;
			if (DisclosureIcon != null)
			{
				// Hiding the icon makes LayoutContents take the centered-caption branch, so the
				// caption moves back to the middle.
				DisclosureIcon.IsVisible = isConnected;
				DisclosureIcon.IsEnabled = isConnected;
			}
			LayoutContents(Width);
		}

		internal void LayoutContents(double width)
		{
			var depUtils = DependencyService.Get<IDependencyUtils>();

			// Home time occupies the area starting at x = 156, and world time starts at x = 0.
			var backgroundViewX = mIsHometime ? 156.0 : 0;
			AbsoluteLayout.SetLayoutBounds(BackgroundView, new Rectangle(backgroundViewX, 0, INFO_AREA_WIDTH, HEIGHT));

			//Caption
			Rectangle captionRectangle, disclosureIconRectangle;

			{
				var captionWidth = depUtils.GetMeasureText(Caption);
				var captionHeight = depUtils.GetHeight2(Caption, -1);

				if (DisclosureIcon != null && DisclosureIcon.IsVisible)
				{
					// The caption area is the caption width plus 10 of padding plus the 10-wide
					// icon, centered in 148. For a caption 80 wide, the area is 100 and x = (148 -
					// 100) / 2 = 24. The caption box is 90 wide, and the icon starts at x = 114.
					double captionAreaWidth = captionWidth + 10 + 10;
					var captionX = backgroundViewX + (INFO_AREA_WIDTH - captionAreaWidth) / 2;

					captionRectangle = new Rectangle(captionX, 23, captionWidth + 10, captionHeight);
					Caption.HorizontalTextAlignment = TextAlignment.Start;

					// Centers the 15-high icon on the caption's vertical center.
					var disclosureIconY = captionRectangle.Center.Y - 7.5;

					disclosureIconRectangle = new Rectangle(captionRectangle.Right, disclosureIconY, 10, DATE_TEXT_SIZE);
				}
				else
				{
					var captionX = backgroundViewX;
					// Without an icon, the caption spans the whole info width and centers its own
					// text.
					captionRectangle = new Rectangle(captionX, 23, INFO_AREA_WIDTH, AbsoluteLayout.AutoSize);
					Caption.HorizontalTextAlignment = TextAlignment.Center;

					disclosureIconRectangle = Rectangle.Zero;
				}
			}

			AbsoluteLayout.SetLayoutFlags(Caption, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(Caption, captionRectangle);
			if (DisclosureIcon != null)
			{
				AbsoluteLayout.SetLayoutFlags(DisclosureIcon, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(DisclosureIcon, disclosureIconRectangle);
			}

			var descent = depUtils.GetFontMetricsDescent(CityNameLabel.DesignFont, CityNameLabel.FontSize);
			// YProportional with y = 1 pins the label to the bottom. Subtracting the font descent
			// from the 105 bottom margin puts the text baseline 105 above the bottom edge. The
			// date (75) and clock (23) rows use the same scheme.
			CityNameLabel.Margin = new Thickness(0, 0, 0, 105 - descent);

			var cityNameRectangle = new Rectangle(backgroundViewX, 1, INFO_AREA_WIDTH, AbsoluteLayout.AutoSize);

			AbsoluteLayout.SetLayoutFlags(CityNameLabel, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(CityNameLabel, cityNameRectangle);

			//Date
			descent = depUtils.GetFontMetricsDescent(DateView.DesignFont, DateView.FontSize);
			DateView.Margin = new Thickness(0, 0, 0, 75 - descent);
			
			UpdateDateViewLayout(width);

			//Digital Clock
			descent = depUtils.GetFontMetricsDescent(ClockView.DesignFont, ClockView.FontSize);
			ClockView.Margin = new Thickness(0, 0, 0, 23 - descent);

			UpdateDigitalClockLayout();
		}


		private void UpdateDigitalClockLayout()
		{
			//----------------digital clock
			var digitalClockStr = ClockView.Text;
			// The clock is re-measured only when its character count changes, for example from
			// "9:05" to "10:05".
			if (mDigitalClockTextLength != digitalClockStr.Length)
			{
				mDigitalClockTextLength = digitalClockStr.Length;
				double clockTextWidth = DependencyService.Get<IDependencyUtils>()
					.GetMeasureText(ClockView.Text, ClockView.DesignFont, ClockView.FontSize);
				// Centers the measured text in the 148-wide area. A text width of 120 gives (148 -
				// 120) / 2 = 14, which becomes 170 after adding the home-time offset of 156.
				double clockX = (INFO_AREA_WIDTH - clockTextWidth) / 2 + (mIsHometime ? 156 : 0);
				Rectangle clockRectangle = new Rectangle(clockX, 1, AutoSize, AutoSize);
				AbsoluteLayout.SetLayoutFlags(ClockView, AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(ClockView, clockRectangle);
			}
		}

		private void UpdateDateViewLayout(double width)
		{
			//----------date
			if (width >= 0 && mLastDate != DateView.Text)
			{
				double backgroundX = mIsHometime ? 156 : 0;
				double dateViewWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(DateView);
				// Centers the date within half of the passed width rather than within
				// INFO_AREA_WIDTH. With width 304 and a date 100 wide, x = (152 - 100) / 2 + 156 =
				// 182 for home time.
				double dateViewX = (width / 2 - dateViewWidth) / 2 + backgroundX;
				Rectangle dateViewRectangle = new Rectangle(dateViewX, 1, AutoSize, AutoSize);
				AbsoluteLayout.SetLayoutFlags(DateView, AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(DateView, dateViewRectangle);
				mLastDate = DateView.Text;
			}
		}

		/// <summary>
		/// Refreshes both text views first so that the layout helpers compare and measure the new
		/// text.
		/// </summary>
		public void Update(DateTime aDateTime)
		{
			DateView.Update(aDateTime);
			ClockView.Update(aDateTime);

			UpdateDigitalClockLayout();
			UpdateDateViewLayout(Width);
		}
	}
}
