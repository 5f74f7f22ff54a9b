/*
 * Builds one side of a home/world time panel: a tinted box, a caption, the city name, a date and a
 * digital clock, all placed at absolute coordinates inside a fixed info area 148 wide and 165
 * high. The home-time variant is shifted right by 156 (148 + 8), so a home and a world instance
 * can sit side by side, and only the world-time variant gets a disclosure icon next to its
 * caption. SetCity and SetIsConnected both end in LayoutContents, which positions every child.
 * Update refreshes the date and clock text and re-centres each one only when its text has changed.
 * Every text width and font descent comes from IDependencyUtils through DependencyService, so that
 * service must be registered before any layout or update call.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class HomeWorldtimeCityInfoViewQXN900 : AbsoluteLayout, ICasioClockView
    {
        /// <summary>
        /// HEIGHT and INFO_AREA_WIDTH size the background box, and every x position below is
        /// computed inside an area of this width.
        /// </summary>
        public static readonly double HEIGHT = 165d;
        public static readonly double INFO_AREA_WIDTH = 148d;
        public static readonly Color HT_CITY_NAME_COLOR = Color.White;
        public static readonly Color WT_CITY_NAME_COLOR = Color.FromHex("#3471ea");

        private static readonly double CITY_NAME_TEXT_SIZE = 18d;
        private static readonly double DATE_TEXT_SIZE = 15d;
        private static readonly double CLOCK_TEXT_SIZE = 42d;

        /// <summary>
        /// Fixed in the constructor; it picks the x offset of the whole area and whether a
        /// disclosure icon exists.
        /// </summary>
        private readonly bool mIsHometime;
        /// <summary>
        /// Date text that was last laid out; UpdateDateViewLayout skips the measuring while
        /// DateView still shows this text.
        /// </summary>
        private string mLastDate = "";
        /// <summary>
        /// Starts at -1, which no text length can equal, so the first UpdateDigitalClockLayout
        /// always positions the clock. Only the length is compared: "9:05" to "9:06" keeps the old
        /// position, while "9:59" to "10:00" re-centres.
        /// </summary>
        internal int mDigitalClockTextLength = -1;

        public CardNavigationControl CardNavigation { get; set; }

        internal CasioLabel Caption { get; private set; }
        internal CasioLabel CityNameLabel { get; private set; }
        internal CasioImage DisclosureIcon { get; private set; }
        internal CasioDateView DateView { get; private set; }
        internal CasioDigitalClockView ClockView { get; private set; }
        internal BoxView BackgroundView { get; private set; }

        public HomeWorldtimeCityInfoViewQXN900(CardNavigationControl cardNavigation, bool isHometime)
        {
            mIsHometime = isHometime;
            BackgroundColor = Color.Transparent;

            // InputTransparent lets taps fall through the background box to whatever lies under
            // it.
            BackgroundView = new BoxView
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 127),
                InputTransparent = true,
            };
            Children.Add(BackgroundView);

            var color = isHometime ? HT_CITY_NAME_COLOR : WT_CITY_NAME_COLOR;

            Caption = new CasioLabel
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                FontSize = 13,
                TextColor = color,
                AutomationId = isHometime ? "ATLabel_HT" : "ATLabel_WT",
                Text = isHometime ? EDIFICE.Resx.AppResources.home_time_big : EDIFICE.Resx.AppResources.world_time_big,
            };
            Children.Add(Caption);

            CityNameLabel = new CasioLabel
            {
                Text = String.Empty,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = CITY_NAME_TEXT_SIZE,
                TextColor = color,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start,
                Ellipsize = CasioLabel.CasioLabelTruncate.End,
                MaxLines = 1,
                AutomationId = isHometime ? "ATLabel_HTCity" : "ATLabel_WTCity",
            };
            Children.Add(CityNameLabel);

            // Only the world-time view creates a DisclosureIcon; for home time it stays null,
            // which is why every later use checks it for null.
            if (!mIsHometime)
            {
                DisclosureIcon = new CasioImage { AutomationId = "ATImage_Disclosure", Source = "cmn_cell_disclosure_indicator" };
                Children.Add(DisclosureIcon);
            }

            DateView = new CasioDateView
            {
                TextColor = Color.White,
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = DATE_TEXT_SIZE,
                VerticalTextAlignment = TextAlignment.Start,
                AutomationId = isHometime ? "ATLabel_HTDate" : "ATLabel_WTDate"
            };
            Children.Add(DateView);

            ClockView = new CasioDigitalClockView
            {
                TextColor = Color.White,
                DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                FontSize = CLOCK_TEXT_SIZE,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsSecondTimeVisible = false,
                AutomationId = isHometime ? "ATLabel_HTClock" : "ATLabel_WTClock"
            };
            Children.Add(ClockView);
        }

        /// <summary>
        /// The city and its CityTimeInfo must be non-null. The name is set and Update is called
        /// before LayoutContents so that the positions are measured from the new text.
        /// </summary>
        public void SetCity(City city)
        {
            CityNameLabel.Text = city.CityName;

            Update(city.CityTimeInfo.DateTime);

            LayoutContents(Width);

            DateView.IsVisible = city.IsVisibleDate;
        }

        /// <summary>
        /// When disconnected, the box turns dark grey at 0.7 opacity, the texts fade to 0.3, and
        /// the icon is hidden and disabled. The relayout is needed because LayoutContents reads
        /// DisclosureIcon.IsVisible to choose where the caption goes.
        /// </summary>
        public void SetIsConnected(bool isConnected)
        {
            BackgroundView.BackgroundColor = isConnected ? Color.Transparent : Color.FromHex("#303239");
            BackgroundView.Opacity = isConnected ? 1d : 0.7d;

            if (!(DisclosureIcon is null))
            {
                DisclosureIcon.IsVisible = isConnected;
                DisclosureIcon.IsEnabled = isConnected;
            }

            var opacity = isConnected ? 1d : 0.3d;
            Caption.Opacity = opacity;
            CityNameLabel.Opacity = opacity;
            DateView.Opacity = opacity;
            ClockView.Opacity = opacity;
            LayoutContents(Width);
        }

        public void LayoutContents(double width)
        {
            // The area starts at x = 156 for home time and at x = 0 for world time.
            var infoAreaBeginPos = mIsHometime ? (INFO_AREA_WIDTH + 8d) : 0d;

            AbsoluteLayout.SetLayoutBounds(BackgroundView, new Rectangle(infoAreaBeginPos, 0, INFO_AREA_WIDTH, HEIGHT));

            var captionSize = new Size(DependencyService.Get<IDependencyUtils>().GetMeasureText(Caption), Caption.FontSize);
            double disclosureIconMargin = 10d;
            Size disclosureIconSize = new Size(10, 15);
            Rectangle captionBounds, disclosureIconBounds;
            // Caption and icon are centred together. For example, a caption measured at 80 gives a
            // total of 80 + 10 + 10 = 100, so x = (148 - 100) / 2 = 24 for world time. The caption
            // box spans 24 to 114 including the margin, and the 10×15 icon starts at 114, centred
            // vertically on the caption.
            if (!(DisclosureIcon is null) && DisclosureIcon.IsVisible)
            {
                var totalWidth = captionSize.Width + disclosureIconMargin + disclosureIconSize.Width;
                var x = infoAreaBeginPos + (INFO_AREA_WIDTH - totalWidth) / 2d;
                captionBounds = new Rectangle(x, 23d, captionSize.Width + disclosureIconMargin, captionSize.Height);
                disclosureIconBounds = new Rectangle(captionBounds.Right, captionBounds.Center.Y - disclosureIconSize.Height / 2, disclosureIconSize.Width, disclosureIconSize.Height);
                Caption.HorizontalTextAlignment = TextAlignment.Start;
            }
            else
            {
                // Without a visible icon, the caption box spans the whole area and its text is
                // centred inside it.
                captionBounds = new Rectangle(infoAreaBeginPos, 23d, INFO_AREA_WIDTH, Caption.FontSize);
                disclosureIconBounds = Rectangle.Zero;
                Caption.HorizontalTextAlignment = TextAlignment.Center;
            }
            AbsoluteLayout.SetLayoutBounds(Caption, captionBounds);
            if (!(DisclosureIcon is null))
            {
                AbsoluteLayout.SetLayoutBounds(DisclosureIcon, disclosureIconBounds);
            }

            // Each text view's bottom margin is a fixed value (105, 75 or 23) minus its font's
            // descent, so the space below the baseline is taken out of the spacing.
            double metricsDescent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(CityNameLabel.DesignFont, CityNameLabel.FontSize);
            CityNameLabel.Margin = new Thickness(0, 0, 0, 105 - metricsDescent);
            Rectangle cityNameBounds = new Rectangle(infoAreaBeginPos, 1, INFO_AREA_WIDTH, AutoSize);
            AbsoluteLayout.SetLayoutFlags(CityNameLabel, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(CityNameLabel, cityNameBounds);

            metricsDescent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(DateView.DesignFont, DateView.FontSize);
            DateView.Margin = new Thickness(0, 0, 0, 75 - metricsDescent);
            // The current width only gates whether the date is positioned; see
            // UpdateDateViewLayout.
            UpdateDateViewLayout(width);

            metricsDescent = DependencyService.Get<IDependencyUtils>().GetFontMetricsDescent(ClockView.DesignFont, ClockView.FontSize);
            ClockView.Margin = new Thickness(0, 0, 0, 23 - metricsDescent);
            UpdateDigitalClockLayout();
        }

        /// <summary>
        /// Centres the clock text in its area. For example, a text measured at 120 gives x = (148 -
        /// 120) / 2 = 14 for world time, or 14 + 156 = 170 for home time.
        /// </summary>
        private void UpdateDigitalClockLayout()
        {
            var len = ClockView.Text.Length;
            if (mDigitalClockTextLength != len)
            {
                mDigitalClockTextLength = len;
                var clockMeasureWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(ClockView.Text, ClockView.DesignFont, ClockView.FontSize);
                var clockBounds = new Rectangle((INFO_AREA_WIDTH - clockMeasureWidth) / 2d + (mIsHometime ? (INFO_AREA_WIDTH + 8) : 0), 1, AutoSize, AutoSize);
                AbsoluteLayout.SetLayoutFlags(ClockView, AbsoluteLayoutFlags.WidthProportional);  // To center hour and minute on clock display.
                AbsoluteLayout.SetLayoutBounds(ClockView, clockBounds);
            }
        }

        private void UpdateDateViewLayout(double width)
        {
            // !(width >= 0) is also true for NaN, and a Xamarin.Forms view reports -1 for Width
            // before its first layout. In those cases, and when the date text is unchanged,
            // nothing is moved.
            if (!(width >= 0) || mLastDate == DateView.Text) return;
            var infoAreaBeginPos = mIsHometime ? INFO_AREA_WIDTH + 8 : 0;
            var dateMeasureWidth = DependencyService.Get<IDependencyUtils>().GetMeasureText(DateView);
            // This centres the measured date inside INFO_AREA_WIDTH. Here x comes
            // from (INFO_AREA_WIDTH - measured) / 2 plus the area start.
            var x = (INFO_AREA_WIDTH - dateMeasureWidth) / 2 + infoAreaBeginPos;
            var dateBounds = new Rectangle(x, 1, AutoSize, AutoSize);
            AbsoluteLayout.SetLayoutFlags(DateView, AbsoluteLayoutFlags.WidthProportional);  // To center date on clock display.
            AbsoluteLayout.SetLayoutBounds(DateView, dateBounds);
            // The text is stored only after positioning, so a call that returned early is retried
            // on the next one.
            mLastDate = DateView.Text;
        }

        /// <summary>
        /// The texts are updated before the layout helpers run, because those helpers measure the
        /// new text.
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
