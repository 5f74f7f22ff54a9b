/*
 * Shows a city's daylight-saving period as a caption, a line with the date range or a
 * no-DST/always-DST text, and a button showing the city's DST setting, all placed in an absolute
 * layout. The owning view assigns City and then calls Update with the current time. Update
 * rebuilds the texts, opacity and button state only at second zero, when more than a minute has
 * passed since the last refresh, or when the DST setting has changed. Setting City or IsVisible
 * resets the last refresh time, so the next Update always redraws. Button clicks are passed on
 * through DSTButtonClicked.
 */
using System;
using System.Globalization;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;
using static CASIO_Lib.CityConstants;

namespace EDIFICE
{
    class WorldTimeDstInfoView : ContentView, ICasioClockView
    {
        public City City
        {
            get { return mCity; }
            set
            {
                mCity = value;
                // DateTime.MinValue makes the next Update's millisecond difference far larger than
                // 60000, so a new city is drawn on the next Update.
                mLastUpdateTime = DateTime.MinValue;
            }
        }
        internal WorldTimeDSTButton SummertimeButton
        {
            get
            {
                return mSummertimeButton;
            }
        }

        public event EventHandler DSTButtonClicked;

        private const double TEXT_SIZE = 11.0;
        private const double BOTTOM_MARGIN = 15.0;
        private static readonly string FONT_NAME = CasioLabel.HELVETICA_NEUE_REGULAR;
        /// <summary>
        /// Dates are formatted with a fixed en-US culture, so the digits and separators in the
        /// range do not change with the device culture.
        /// </summary>
        private readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        private City mCity = null;
        private CasioLabel mSummertimeRange = null;
        private WorldTimeDSTButton mSummertimeButton = null;
        private DateTime mLastUpdateTime = DateTime.MinValue;
        /// <summary>
        /// Compared with City.DstSetting in Update to catch a setting change between refreshes. It
        /// starts at the enum's default value.
        /// </summary>
        private DstSetting mLastDstSetting;

        public WorldTimeDstInfoView(double width, bool isChina)
        {
            InputTransparent = true;
            var theme = App.Model.AppTheme();

            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            // The descent puts the range line right below the caption: y = (TEXT_SIZE - descent) +
            // BOTTOM_MARGIN. For example, a descent of 2.5 gives 8.5 + 15 = 23.5.
            double descent = utils.GetFontMetricsDescent(FONT_NAME, TEXT_SIZE);

            var dstCaption = new CasioLabel
            {
                DesignFont = FONT_NAME,
                FontSize = TEXT_SIZE,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_HOME_SUMMERTIME),
                Text = AppResources.summer_time_dst
            };
            dstCaption.AutomationId = "ATLabel_DstCaption";
            AbsoluteLayout.SetLayoutBounds(dstCaption, new Rectangle(BOTTOM_MARGIN, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            
            // The rule-format text is only a placeholder until the first Update that passes its
            // checks replaces it.
            mSummertimeRange = new CasioLabel
            {
                DesignFont = FONT_NAME,
                FontSize = TEXT_SIZE,
                TextColor = theme.GetTextColor(AppTheme.COLOR_WORLD_HOME_SUMMERTIME),
                Text = AppResources.dst_setting_rule_format
            };
            mSummertimeRange.AutomationId = "ATLabel_DstRule";
            AbsoluteLayout.SetLayoutBounds(mSummertimeRange, new Rectangle(BOTTOM_MARGIN, (TEXT_SIZE - descent) + BOTTOM_MARGIN, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mSummertimeButton = new WorldTimeDSTButton
            {
                IsVisible = false
            };
             
            mSummertimeButton.AutomationId = "ATButton_Dst";
            mSummertimeButton.Clicked += MSummertimeButton_Clicked;
            // The button is 75 by 28 and right-aligned within the width passed in. For example, a
            // width of 375 gives x = 375 - 15 - 75 = 285.
            AbsoluteLayout.SetLayoutBounds(
                mSummertimeButton,
                new Rectangle(width - BOTTOM_MARGIN - 75,
                              0,
                              75,
                              28));
            
            var layout = new AbsoluteLayout
            {
                Children = { dstCaption, mSummertimeRange, mSummertimeButton}
            };
            // The China variant replaces the themed text colors with black after the labels are
            // built.
            if (isChina) { 
                dstCaption.TextColor = Color.Black;
                mSummertimeRange.TextColor = Color.Black;
            }
            Content = layout;
        }
        
        /// <summary>
        /// The finalizer removes the click handler added in the constructor.
        /// </summary>
        ~WorldTimeDstInfoView()
        {
            mSummertimeButton.Clicked -= MSummertimeButton_Clicked;
        }

        /// <summary>
        /// Two rows, each (TEXT_SIZE - descent) + BOTTOM_MARGIN high, the same step used to place
        /// the range label. For example, a descent of 2.5 gives (8.5 + 15) * 2 = 47.
        /// </summary>
        public static double GetViewHeight()
        {
            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            double descent = utils.GetFontMetricsDescent(FONT_NAME, TEXT_SIZE);
            return ((TEXT_SIZE - descent) + BOTTOM_MARGIN) * 2;
        }

        /// <summary>
        /// Hides the base IsVisible, so the refresh reset runs only when the property is set
        /// through a WorldTimeDstInfoView reference.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }
            set
            {
                base.IsVisible = value;
                mLastUpdateTime = DateTime.MinValue;
            }
        }

        public void Update(DateTime aDateTime)
        {
            if (City == null)
            {
                return;
            }

            // Elapsed milliseconds since the last refresh. Math.Abs in the check below makes a
            // backward jump in time trigger a refresh too.
            long diff = (aDateTime.Ticks - mLastUpdateTime.Ticks) / TimeSpan.TicksPerMillisecond;

            // For example, a last refresh at 10:00:30 and a call at 10:01:31 gives diff = 61000,
            // which is over 60000, so the view redraws. Calls at second zero redraw every minute
            // whatever the difference.
            if (aDateTime.Second == 0 || Math.Abs(diff) > 60000 || City.DstSetting != mLastDstSetting)
            {
                var period = City.DstPeriod;
                // Cities with no DST or permanent DST show a fixed text at half opacity.
                if (period.Type == DstPeriodType.NoDst)
                {
                    mSummertimeRange.Text = AppResources.no_dst;
                    mSummertimeRange.Opacity = 0.5;
                }
                else if (period.Type == DstPeriodType.AlwaysDst)
                {
                    mSummertimeRange.Text = AppResources.dst;
                    mSummertimeRange.Opacity = 0.5;
                }
                else
                {
                    string format = AppResources.yyyy_mm_dd;
                    string beginString = period.Begin.ToString(format, CULTUREINFO_US);
                    string endString = period.End.ToString(format, CULTUREINFO_US);
                    string rangeSeparator = AppResources.utc_range_separator;
                    mSummertimeRange.Text = $"{beginString} {rangeSeparator} {endString}";
                    // Only the automatic setting shows the range at full opacity. A manual On or
                    // Off dims it.
                    if (City.DstSetting == DstSetting.Auto)
                    {
                        mSummertimeRange.Opacity = 1.0;
                    }
                    else
                    {
                        mSummertimeRange.Opacity = 0.5;
                    }
                }

                // An unknown setting leaves the button text as it was.
                switch (City.DstSetting)
                {
                    case DstSetting.Auto:
                        mSummertimeButton.Text = AppResources.auto;
                        break;
                    case DstSetting.On:
                        mSummertimeButton.Text = AppResources.on_a;
                        break;
                    case DstSetting.Off:
                        mSummertimeButton.Text = AppResources.off_a;
                        break;
                    default:
                        break;
                }

                // EnabledDstSetting controls both whether the button is shown and whether it can
                // be pressed.
                var canEnabledSummertime = City.EnabledDstSetting;
                mSummertimeButton.IsVisible = canEnabledSummertime;
                mSummertimeButton.IsEnabled = canEnabledSummertime;
                // The time and setting are stored only after a redraw, so the checks above compare
                // against the last drawn state.
                mLastUpdateTime = aDateTime;
                mLastDstSetting = City.DstSetting;
            }
        }

        /// <summary>
        /// Forwards the button as the sender, not this view.
        /// </summary>
        private void MSummertimeButton_Clicked(object sender, EventArgs e)
        {
            DSTButtonClicked?.Invoke(sender, e);
        }
    }
}
