/*
 * Shows a world-time city's name, country, date, digital clock, UTC offset label, DST icon and, in
 * the selected mode, a nested DST info view, all placed in an absolute layout. The Default and
 * WTCitySelected modes differ in which children are visible, the clock font sizes and the total
 * height. GetViewHeight computes that height with the same spacing the layout methods use, and
 * ViewType sets HeightRequest from it. Assigning City fills the texts and runs Update, which
 * refreshes the children and rebuilds the offset text, forcing a relayout when that text or the
 * number of hour digits changes. Otherwise, layout runs only when the mode or size changes,
 * tracked by mNeedsLayout. Update and LayoutChildren read City directly, so City must be set
 * before they run.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class WorldtimeCityInfoView : ContentView, ICasioClockView
    {
        public enum InfoViewType
        {
            Default,
            WTCitySelected,
        }

        public InfoViewType ViewType
        {
            get
            {
                return mViewType;
            }

            set
            {
                // A layout is requested only on a real mode change. LayoutViews below does nothing
                // when the mode is unchanged and no other change is pending.
                mNeedsLayout = mViewType != value;
                mViewType = value;

                // ViewHeight reads the mViewType just stored, so the height request matches the
                // new mode.
                switch (mViewType)
                {
                    case InfoViewType.Default:
                        HeightRequest = ViewHeight;
                        break;
                    case InfoViewType.WTCitySelected:
                        HeightRequest = ViewHeight;
                        break;
                }
                LayoutViews();
            }
        }

        public City City
        {
            get { return mCity; }
            set
            {
                // The value must be non-null, because UpdateCity and the next line read its
                // properties.
                mCity = value;
                UpdateCity();
                mTimezoneLabel.IsVisible = mCity.IsVisibleDate;
            }
        }

        /// <summary>
        /// The nested DST view is shown and positioned only in the WTCitySelected layout.
        /// </summary>
        public WorldTimeDstInfoView DstInfoView { get; private set; }

        private const double CITY_NAME_TEXT_MIN_SIZE = 20.0;
        private const double TIMEZONE_LEFT_MARGIN = 15.0;
        private const double TIMEZONE_RIGHT_MARGIN = 5.0;
        private const double DST_INFO_TOP_MARGIN = 20.0;
        private static readonly string FONT_NAME = CasioLabel.HELVETICA_NEUE_REGULAR;

        private InfoViewType mViewType = InfoViewType.Default;
        private City mCity = null;
        private AbsoluteLayout mLayout = null;

        private CasioLabel mCityCaption = null;
        private CasioLabel mCountryCaption = null;
        private CasioDateView mDateView = null;
        private CasioDigitalClockView mClockView = null;
        private CasioLabel mTimezoneLabel = null;
        private CasioImage mDstIndicator = null;
        private CasioImage mTopBorder = null;
        private BoxView mDstBorder = null;

        /// <summary>
        /// Starts true so the first LayoutViews call always places the children.
        /// </summary>
        private bool mNeedsLayout = true;
        /// <summary>
        /// -1 marks that no size has been recorded yet. LayoutChildren compares the current size
        /// against these values.
        /// </summary>
        private double mOldWidth = -1;
        private double mOldHeight = -1;
        /// <summary>
        /// Update forces a relayout when the hour moves between one and two digits.
        /// </summary>
        private int mOldHourDigits = 1; // 0-9:1, 10-23:2
        public WorldtimeCityInfoView(double width, bool isChina)
        {
            InputTransparent = true;
            CasioTheme theme = App.Model.AppTheme();

            BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_WORLD_INFO_BACKGROUND);

            var topBorder = theme.GetImageString(AppTheme.IMAGE_WORLD_INFO_TOP_BAR);
            // The top bar image is optional. When the theme has none, mTopBorder stays null, and
            // both the layouts and GetViewHeight leave out its 4-unit height.
            if (!string.IsNullOrEmpty(topBorder))
            {
                mTopBorder = new CasioImage
                {
                    Source = topBorder
                };
            }

            var cityNameSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_CITY_NAME);
            mCityCaption = new CasioLabel
            {
                DesignFont = FONT_NAME,
                FontSize = cityNameSize,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
                MinimumFontSize = CITY_NAME_TEXT_MIN_SIZE,
                MaxLines = 1,
                Ellipsize = CasioLabel.CasioLabelTruncate.Middle,
            };
            mCityCaption.AutomationId = "ATLabel_City";
            
            mCountryCaption = new CasioLabel
            {
                DesignFont = FONT_NAME,
                FontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_COUNTRY_NAME),
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
                MaxLines = 1,
                Ellipsize = CasioLabel.CasioLabelTruncate.Middle,
            };
            mCountryCaption.AutomationId = "ATLabel_Country";
            
            mDateView = new CasioDateView
            {
                DesignFont = FONT_NAME,
                FontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DATE),
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT)
            };
            mDateView.AutomationId = "ATLabel_Date";

            mClockView = new CasioDigitalClockView
            {
                DesignFont = FONT_NAME,
                FontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK),
                IsSecondTimeVisible = true,
                SecondFontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK_SECOND),
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
            };
            mClockView.AutomationId = "ATClock";

            // Aligns the seconds label with the hour label at the clock's initial font sizes. The
            // layout methods repeat this after changing those sizes.
            LayoutClockView();

            mTimezoneLabel = new CasioLabel
            {
                DesignFont = FONT_NAME,
                FontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_TIMEZONE),
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_AREA_TEXT),
                Text = "",
            };
            mTimezoneLabel.AutomationId = "ATLabel_Timezone";

            var dstImage = theme.GetImageString(AppTheme.IMAGE_DST);

            // The China variant uses black text and a fixed DST icon name instead of the themed
            // ones.
            if (isChina)
            {
                mCityCaption.TextColor = Color.Black;
                mCountryCaption.TextColor = Color.Black;
                mDateView.TextColor = Color.Black;
                mClockView.TextColor = Color.Black;
                mTimezoneLabel.TextColor = Color.Black;
                dstImage = "alb_icon_dst";
            }
            mDstIndicator = new CasioImage{
                Aspect = Aspect.Fill,
                Source = dstImage,
                
            };
            mDstIndicator.AutomationId = "ATImage_Dst";

            mDstBorder = new BoxView
            {
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_WORLD_DST_BORDER)
            };
            DstInfoView = new WorldTimeDstInfoView(width, isChina);
            // The DST icon is passed to the clock view and is also added to this layout, where the
            // layout methods position it.
            mClockView.SetDstImage(mDstIndicator);

            mLayout = new AbsoluteLayout
            {
                Children = { mCityCaption, mCountryCaption, mDateView, mClockView, mTimezoneLabel, mDstIndicator, mDstBorder, DstInfoView }
            };

            // Inserting at index 0 makes the top bar the first child, so every other child is
            // drawn over it.
            if (mTopBorder != null)
            {
                mLayout.Children.Insert(0, mTopBorder);
            }

            Content = mLayout;
        }

        /// <summary>
        /// The spacing mirrors the layout methods. With a top bar, Default mode is 4 + 15 +
        /// cityName + 20 + clock + 15; for example, sizes of 30 and 50 give 134. The selected mode
        /// adds the country, date, the 10/20/10/20 gaps and the DST view height.
        /// </summary>
        public static double GetViewHeight(InfoViewType type)
        {
            var theme = App.Model.AppTheme();
            var cityNameSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_CITY_NAME);
            // With no top bar, the bar height becomes 0 and the gap becomes 7.5, matching the
            // cityNameOffset of 7.5 used in the layouts.
            var topBarHeight = 4.0;
            var spaceHeight = TIMEZONE_LEFT_MARGIN;
            if (string.IsNullOrEmpty(theme.GetImageString(AppTheme.IMAGE_WORLD_INFO_TOP_BAR)))
            {
                topBarHeight = 0;
                spaceHeight /= 2;
            }

            if (type == InfoViewType.Default)
            {
                var clockSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK);
                return topBarHeight + spaceHeight + cityNameSize + DST_INFO_TOP_MARGIN
                        + clockSize + TIMEZONE_LEFT_MARGIN;
            }
            else
            {
                var countrySize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_COUNTRY_NAME);
                var dateSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DATE);
                var clockSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK);

                return topBarHeight + spaceHeight + cityNameSize
                    + 10.0 + countrySize + DST_INFO_TOP_MARGIN
                    + dateSize + 10.0 + clockSize + 20.0
                    + WorldTimeDstInfoView.GetViewHeight();
            }
        }

        /// <summary>
        /// Recomputed from the theme on each read, so it always reflects the current mode.
        /// </summary>
        public double ViewHeight
        {
            get
            {
                return GetViewHeight(ViewType);
            }
        }

        /// <summary>
        /// DstInfoView.City is set before Update. Its setter resets the DST view's refresh time, so
        /// the Update below redraws the DST view for the new city, using the city's own time.
        /// </summary>
        private void UpdateCity()
        {
            mCityCaption.Text = City.CityName;
            mCountryCaption.Text = City.CountryName;
            DstInfoView.City = City;

            Update(City.CityTimeInfo.DateTime);
        }

        /// <summary>
        /// The size change is ORed into mNeedsLayout so that a pending mode change is not lost. The
        /// size and hour digits are stored only after laying out.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);

            mNeedsLayout |= !CasioViewUtils.IsSameSize(mOldWidth, mOldHeight, width, height);
            LayoutViews();

            mOldWidth = width;
            mOldHeight = height;
            mOldHourDigits = ((City.CityTimeInfo.DateTime.Hour < 10) ? 1 : 2);
        }

        /// <summary>
        /// forceLayout lets Update relayout when only the offset text or the hour width changed.
        /// </summary>
        public void LayoutViews(bool  forceLayout = false)
        {
            if (mNeedsLayout || forceLayout)
            {
                mNeedsLayout = false;
                switch (ViewType)
                {
                    case InfoViewType.Default:
                        ApplyDefaultLayout();
                        break;
                    case InfoViewType.WTCitySelected:
                        ApplyWTCitySelectedLayout();
                        break;

                }
            }
        }

        /// <summary>
        /// Default mode hides the country, date, divider and DST view. It stacks the top bar, city
        /// name and clock, with the offset label and DST icon to the right of the clock.
        /// </summary>
        private void ApplyDefaultLayout()
        {
            mCountryCaption.IsVisible = false;
            mDateView.IsVisible = false;
            mDstBorder.IsVisible = false;

            DstInfoView.IsVisible = false;

            var theme = App.Model.AppTheme();

            mClockView.FontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK);
            mClockView.SecondFontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK_SECOND);

            Rectangle topBarBounds = Rectangle.Zero;
            // The city name sits 7.5 from the top, or 15 below the 4-unit top bar when there is
            // one.
            double cityNameOffset = 7.5;
            if (mTopBorder != null)
            {
                topBarBounds = new Rectangle(TIMEZONE_LEFT_MARGIN, 0, 40, 4);
                AbsoluteLayout.SetLayoutBounds(mTopBorder, topBarBounds);
                cityNameOffset = TIMEZONE_LEFT_MARGIN;
            }

            // A width of Width - 30 leaves the 15-unit left margin on the right as well.
            Rectangle cityNameBounds = new Rectangle(TIMEZONE_LEFT_MARGIN, topBarBounds.Bottom + cityNameOffset, Width - 30, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mCityCaption, cityNameBounds);

            var clockWidth = mClockView.GetMaxWidth();
            // The clock starts 20 below the city name's font size. Its width is the clock's
            // maximum width, so the offset label does not shift as the digits change.
            Rectangle clockBounds = new Rectangle(cityNameBounds.X, cityNameBounds.Y + mCityCaption.FontSize + 20.0, clockWidth, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mClockView, clockBounds);

            var timezoneWidth = mTimezoneLabel.GetMesureText(mTimezoneLabel.Text);
            var clockDescent = mClockView.GetFontMetricDescent();
            var tzDecent = mTimezoneLabel.GetFontMetricDescent();
            var tzFontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_TIMEZONE);
            // Height of the DST icon in layout units. It also raises the offset label in the next
            // calculation.
            var dstSize = 12;

            // The timezone label is raised by the DST icon height from the clock's baseline, using
            // descents, so that its text sits on the clock baseline; the clock bottom is taken from
            // clockBounds and the clock's measured height at its current font size.
            var tzY = clockBounds.Y + mClockView.Measure(clockWidth, double.PositiveInfinity).Request.Height - clockDescent - dstSize + tzDecent;
            Rectangle tzBounds = new Rectangle(clockBounds.Right + TIMEZONE_LEFT_MARGIN, tzY, timezoneWidth, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mTimezoneLabel, tzBounds);
            // Centers the icon on the offset text's font size. For example, a font size of 16
            // gives dstY = tzY - (12 - 16) / 2 = tzY + 2.
            var dstY = tzY - (dstSize - tzFontSize) / 2.0;
            Rectangle dstBounds = new Rectangle(tzBounds.Right + TIMEZONE_RIGHT_MARGIN, dstY, 28, dstSize);
            AbsoluteLayout.SetLayoutBounds(mDstIndicator, dstBounds);

            // Runs again because the clock font sizes were just changed, which moves the seconds
            // baseline.
            LayoutClockView();
        }

        /// <summary>
        /// The selected mode shows every child and stacks the city name, country (10 below), date
        /// (20 below), clock (10 below) and DST view, using the same steps as GetViewHeight.
        /// </summary>
        private void ApplyWTCitySelectedLayout()
        {
            mCountryCaption.IsVisible = true;
            mDateView.IsVisible = true;
            mDstBorder.IsVisible = true;
            DstInfoView.IsVisible = true;

            var theme = App.Model.AppTheme();
            mClockView.FontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK);
            mClockView.SecondFontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK_SECOND);

            Rectangle topBarBounds = Rectangle.Zero;
            double cityNameOffset = 7.5;
            if (mTopBorder != null)
            {
                topBarBounds = new Rectangle(TIMEZONE_LEFT_MARGIN, 0, 40, 4);
                AbsoluteLayout.SetLayoutBounds(mTopBorder, topBarBounds);
                cityNameOffset = TIMEZONE_LEFT_MARGIN;
            }

            Rectangle cityNameBounds = new Rectangle(TIMEZONE_LEFT_MARGIN, topBarBounds.Bottom + cityNameOffset, Width - 30, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mCityCaption, cityNameBounds);

            Rectangle countryBounds = new Rectangle(cityNameBounds.Left, cityNameBounds.Y + theme.GetSize(AppTheme.SIZE_WORLD_INFO_CITY_NAME) + 10.0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mCountryCaption, countryBounds);

            Rectangle dateBounds = new Rectangle(countryBounds.Left, countryBounds.Y + theme.GetSize(AppTheme.SIZE_WORLD_INFO_COUNTRY_NAME) + DST_INFO_TOP_MARGIN, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mDateView, dateBounds);
            double clockY = dateBounds.Y + theme.GetSize(AppTheme.SIZE_WORLD_INFO_DATE) + 10.0;

            var clockWidth = mClockView.GetMaxWidth();
            Rectangle clockBounds = new Rectangle(dateBounds.X, clockY, clockWidth, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mClockView, clockBounds);
            
            var timezoneWidth = mTimezoneLabel.GetMesureText(mTimezoneLabel.Text);
            var clockDescent = mClockView.GetFontMetricDescent();
            var tzDecent = mTimezoneLabel.GetFontMetricDescent();
            var tzFontSize = theme.GetSize(AppTheme.SIZE_WORLD_INFO_TIMEZONE);
            var dstSize = 12;

            var tzY = clockBounds.Y + mClockView.Measure(clockWidth, double.PositiveInfinity).Request.Height - clockDescent - dstSize + tzDecent;
            Rectangle tzBounds = new Rectangle(clockBounds.Right + TIMEZONE_LEFT_MARGIN, tzY, timezoneWidth, AbsoluteLayout.AutoSize);
            AbsoluteLayout.SetLayoutBounds(mTimezoneLabel, tzBounds);
            var dstY = tzY - (dstSize - tzFontSize) / 2.0;
            Rectangle dstBounds = new Rectangle(tzBounds.Right + TIMEZONE_RIGHT_MARGIN, dstY, 28, dstSize);
            AbsoluteLayout.SetLayoutBounds(mDstIndicator, dstBounds);

            // The DST view starts 20 below the clock's font size, the same 20 that GetViewHeight
            // adds.
            double dstInfoY = clockY + theme.GetSize(AppTheme.SIZE_WORLD_INFO_SELECTED_MODE_CLOCK) + 20.0;

            // The DST view takes the full width and whatever height is left, which is ViewHeight -
            // dstInfoY.
            Rectangle dstViewBounds = new Rectangle(0, dstInfoY,
                                                    Width, ViewHeight - dstInfoY);
            AbsoluteLayout.SetLayoutBounds(DstInfoView, dstViewBounds);

            // A divider 0.5 high sits 10 above the DST view, with the same 15-unit side margins as
            // the city name.
            Rectangle dstBorderBounds = new Rectangle(TIMEZONE_LEFT_MARGIN, dstInfoY - 10, Width - 30, 0.5);
            AbsoluteLayout.SetLayoutBounds(mDstBorder, dstBorderBounds);

            LayoutClockView();
        }

        public void Update(DateTime aDateTime)
        {
            CityTimeInfo cityTimeInfo = City.CityTimeInfo;

            mDateView.Update(aDateTime);
            // The clock's summer-time flag comes from the city's time info, not from the time
            // passed in.
            mClockView.IsEnableSummerTime = cityTimeInfo.Dst;
            mClockView.Update(aDateTime);
            DstInfoView.Update(aDateTime);

            // The digit count comes from the city's own time, the same value LayoutChildren
            // stores.
            int hourDigits = ((City.CityTimeInfo.DateTime.Hour < 10) ? 1 : 2);
            bool needsRelayout = hourDigits != mOldHourDigits;
            mOldHourDigits = hourDigits;

            var timezoneString = "";
            var utcString = Resx.AppResources.utc;
            // TimeZone is in minutes. With whole hours, the format gives for example 540 → "+9",
            // -300 → "-5" and 0 → "+0".
            var minutes = Math.Abs(cityTimeInfo.TimeZone % 60);
            if (minutes == 0)
            {
                timezoneString = utcString + (cityTimeInfo.TimeZone / 60).ToString("+##;-##;+0");
            }
            else
            {
                // Integer division truncates toward zero. For example, 330 gives 5 and 30, so
                // "+5:30", and -210 gives -3 and 30, so the negated hours print as "-3:30".
                var hours = cityTimeInfo.TimeZone / 60;
                if (cityTimeInfo.TimeZone >= 0)
                {
                    timezoneString = utcString + String.Format("+{0:#0}:{1:00}", hours, minutes);
                }
                else
                {
                    timezoneString = utcString + String.Format("-{0:#0}:{1:00}", -hours, minutes);
                }
            }

            // The label's width feeds tzBounds and the DST icon position, so a changed text needs
            // a relayout.
            if (timezoneString != mTimezoneLabel.Text)
            {
                mTimezoneLabel.Text = timezoneString;
                needsRelayout = true;
            }

            if (needsRelayout)
            {
                LayoutViews(true);
            }
        }

        /// <summary>
        /// Pushes the seconds label down so its baseline matches the hour baseline. The top margin
        /// is (hourH - secondH) - (hourDescent - secondDescent); for example, 60/12 against 30/6
        /// gives 30 - 6 = 24.
        /// </summary>
        private void LayoutClockView()
        {
            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

            if (mClockView != null)
            {
                CasioLabel hourLabel = mClockView.HourView;
                CasioLabel secondLabel = mClockView.SecondView;
                // Start alignment makes the seconds text begin at the label top, so the margin
                // alone sets its height on screen.
                secondLabel.VerticalTextAlignment = TextAlignment.Start;

                double hourDescent = utils.GetFontMetricsDescent(hourLabel.FontFamily, hourLabel.FontSize);
                double hourH = utils.GetHeight2(hourLabel);
                double secondDescent = utils.GetFontMetricsDescent(secondLabel.FontFamily, secondLabel.FontSize);
                double secondH = utils.GetHeight2(secondLabel);
                secondLabel.Margin = new Thickness(0, (hourH - secondH) - (hourDescent - secondDescent), 0, 0);

                // Forces the clock to lay out again so the new margin takes effect.
                mClockView.ForceLayout();
            }
        }
    }
}
