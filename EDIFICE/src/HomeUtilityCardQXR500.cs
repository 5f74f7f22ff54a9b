/*
 * Builds a home-screen card that lists a schedule-timer row, five alarm rows, a time-signal row
 * and a timer row next to a watch image, and opens a settings page when a row is tapped. Each row
 * is two elements: a view placed behind the watch that draws caption, value and chevron, and a
 * transparent button covering the strip right of the watch that takes the tap. When the card
 * appears with a connected watch, it reads the alarm characteristic, then the timer
 * characteristic, and only after the timer response fills and un-dims the row values. Child pages
 * receive the last read data plus a callback that replaces it. Layout stacks the rows in a block
 * centred on the watch's vertical centre, and the transition hooks fade the rows in.
 */
using System;
using System.Globalization; //CultureInfo

using Xamarin.Forms;
using AdobeAnalytics;

using CASIO_Lib;
using CASIO_UI_Kit;
using static CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    /// <summary>
    /// Card item whose row views and buttons are created once in the constructor, positioned in
    /// LayoutContents and released in DisposeItem; the watch data it shows comes from the response
    /// handler.
    /// </summary>
    class HomeUtilityCardQXR500 : CardItem
    {
        /// <summary>
        /// Fixed culture for the time strings, so the device's culture takes no part in formatting
        /// them.
        /// </summary>
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// Display-only row used for the alarms, the time signal and the timer: a caption on the
        /// left of the strip, a right-aligned value, a chevron and a no-data icon over a gradient
        /// background.
        /// </summary>
        private class InfoView : AbsoluteLayout
        {
            /// <summary>
            /// Selects fonts in DisplayMode and the chevron offset in LayoutContent; Signal changes
            /// the caption font, Timer shrinks the value font and moves the chevron further left.
            /// </summary>
            internal enum EDisplayMode { Alarm, Signal, Timer }

            /// <summary>
            /// Platform helper resolved through the Xamarin dependency service; LayoutDescription
            /// uses it to measure the value label's text width.
            /// </summary>
            private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

            // レイアウト用定数
            private const double BUTTON_WIDTH = 128.0;
            /// <summary>
            /// Distance from the right edge of the row to the right edge of the value label and of
            /// the no-data icon.
            /// </summary>
            private const double RIGHT_MARGIN = 15.0;
            private const double CHEVRON_MARGIN = 50.0;
            private const double CHEVRON_MARGIN_TIMER = 68.0;
            private const double CHEVRON_WIDTH = 10.0; //10[Pixel]
            private const double CHEVRON_HEIGHT = 15.0; //15[Pixel]
            private const double NODATA_WIDTH = 20.0;
            private const double NODATA_HEIGHT = 3.0;
            private const double DIMMED_OPACITY = 0.3; //0%~70%透過

            /// <summary>
            /// Set once through the object initializer in the card constructor; read again in
            /// LayoutContent for the chevron position.
            /// </summary>
            private EDisplayMode mDisplaymode;
            private CasioGradientView mBackground;
            private CasioLabel mCaption = null;
            private CasioImage mChevron;
            private CasioLabel mDescription = null;
            private CasioImage mNoDataIcon;
            /// <summary>
            /// Starts true, but the dimmed look is applied only when IsNoData is set or
            /// SetFadeAnimation runs, not in the constructor.
            /// </summary>
            private bool mIsNoData = true;

            /// <summary>
            /// Children are added in drawing order, so the gradient added first sits beneath the
            /// labels and images.
            /// </summary>
            public InfoView()
            {
                // The theme here supplies only the caption's text colour.
                CasioTheme watchMode = App.Model.AppTheme();
		
                // The row never takes touches itself; the card's separate transparent button in
                // the same strip handles taps.
                InputTransparent = true;
                // Horizontal gradient that is transparent over the left part of the row, where the
                // watch image sits, and becomes opaque from 80% of the width onward.
                mBackground = new CasioGradientView()
                {
                    GradientDirection = CasioGradientView.Direction.Horizontal,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[] { Color.Transparent, Color.FromHex("#00303239"), Color.FromHex("#FF303239"), Color.FromHex("#FF303239") },
                    GradientPoints = new double[] { 0.0, 0.34, 0.8, 1.0 }
                };
                Children.Add(mBackground);
		
                mCaption = new CasioLabel()
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    TextColor = watchMode.GetTextColor(AppTheme.COLOR_UTILITY_CHEVRON_BUTTON),
                    FontSize = 14.0
                };
                Children.Add(mCaption);
		
                mChevron = new CasioImage()
                {
                    Source = "cmn_cell_disclosure_indicator",
                    WidthRequest = CHEVRON_WIDTH,
                    HeightRequest = CHEVRON_HEIGHT
                };
                Children.Add(mChevron);
		
                mDescription = new CasioLabel()
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontSize = 17.0
                };
                Children.Add(mDescription);
		
                mNoDataIcon = new CasioImage()
                {
                    Source = "cmn_icon_utility_nodata",
                    WidthRequest = NODATA_WIDTH,
                    HeightRequest = NODATA_HEIGHT
                };
                Children.Add(mNoDataIcon);
            }

            /// <summary>
            /// The setter runs inside the object initializer after the constructor has built the
            /// labels, so both null checks pass in that path.
            /// </summary>
            internal EDisplayMode DisplayMode {
                get {
                    return mDisplaymode;
                }
                set {
                    mDisplaymode = value;
                    // Signal rows get a different caption font at 13; every other mode uses the
                    // bold font at 14, matching the constructor default.
                    if (mCaption != null) {
                        if (mDisplaymode == EDisplayMode.Signal) {
                            mCaption.DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6;
                            mCaption.FontSize = 13.0;
                        } else {
                            mCaption.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
                            mCaption.FontSize = 14.0;
                        }
                        Log.Debug("", "InfoView.DisplayMode({0}) : mCaption.FontSiz={1}",
                                                       mDisplaymode, mCaption.FontSize);
                    }
                    // Timer values such as "1:02'03" are longer than alarm times, so Timer uses 15
                    // instead of 17.
                    if (mDescription != null) {
                        if (mDisplaymode == EDisplayMode.Timer) {
                            mDescription.FontSize = 15.0;
                        } else {
                            mDescription.FontSize = 17.0;
                        }
                        Log.Debug("", "InfoView.DisplayMode({0}) : mDescription.FontSiz={1}",
                                                       mDisplaymode, mDescription.FontSize);
                    }
                }
            }

            internal string CaptionAutomationId {
                get {
                    return mCaption.AutomationId;
                }
                set {
                    mCaption.AutomationId = value;
                }
            }
            internal string CaptionFont {
                get {
                    return mCaption.DesignFont;
                }
                set {
                    mCaption.DesignFont = value;
                }
            }
            internal string CaptionText {
                get {
                    return mCaption.Text;
                }
                set {
                    mCaption.Text = value;
                }
            }
            internal string ValueAutomationId {
                get {
                    return mDescription.AutomationId;
                }
                set {
                    mDescription.AutomationId = value;
                }
            }
            internal string ValueText {
                get {
                    return mDescription.Text;
                }
                set {
                    mDescription.Text = value;
                }
            }
            /// <summary>
            /// Setting this reapplies the opacities at full strength through SetFadeAnimation(1.0),
            /// replacing any partial fade level on the children.
            /// </summary>
            internal bool IsNoData {
                get {
                    return mIsNoData;
                }
                set {
                    mIsNoData = value;
                    SetFadeAnimation(1.0);
                }
            }

            /// <summary>
            /// Positions the children for a row of the given width; the card calls it from
            /// LayoutContents with the full card width and the 45 row height.
            /// </summary>
            internal void LayoutContent(double aWidth, double aHeight)
            {
                Log.Debug("", "InfoView.LayoutContent({0}, {1})", aWidth, aHeight);

                //background
                AbsoluteLayout.SetLayoutFlags(mBackground, AbsoluteLayoutFlags.SizeProportional);
                // Size-proportional bounds (0, 0, 1, 1) make the gradient fill the whole row.
                AbsoluteLayout.SetLayoutBounds(mBackground, new Rectangle(0, 0, 1, 1));

                //chevron image
                double left = aWidth
                              - RIGHT_MARGIN
                              - ((mDisplaymode == EDisplayMode.Timer) ? CHEVRON_MARGIN_TIMER : CHEVRON_MARGIN)
                              - CHEVRON_WIDTH;
                // With YProportional, a y of 0.5 centres the chevron vertically; x stays absolute.
                // For a 375-wide row the chevron's left edge is 375 − 15 − 50 − 10 = 300, or 282
                // in Timer mode because of the 68 margin.
                AbsoluteLayout.SetLayoutFlags(mChevron, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mChevron, new Rectangle(left, 0.5, CHEVRON_WIDTH, CHEVRON_HEIGHT));

                //caption label
                left = aWidth - RIGHT_MARGIN - BUTTON_WIDTH;
                // The caption starts 128 left of the right margin, at 375 − 15 − 128 = 232 for a
                // 375-wide row, and sizes to its text.
                AbsoluteLayout.SetLayoutFlags(mCaption, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mCaption, new Rectangle(left, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

                //No data Icon
                left = aWidth - RIGHT_MARGIN - NODATA_WIDTH;
                // The no-data icon sits flush with the right margin, at 375 − 15 − 20 = 340 for a
                // 375-wide row.
                AbsoluteLayout.SetLayoutFlags(mNoDataIcon, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mNoDataIcon, new Rectangle(left, 0.5, NODATA_WIDTH, NODATA_HEIGHT));
			
                //description label
                LayoutDescription(aWidth, aHeight);
            }

            /// <summary>
            /// Right-aligns the value label by placing its left edge at its measured width before
            /// the right margin. If the text measures 45 in a 375-wide row, left is 360 − 45 = 315.
            /// It must run again after each text change, which is why the card calls it after every
            /// ValueText assignment.
            /// </summary>
            internal void LayoutDescription(double aWidth, double aHeight)
            {
                double right = aWidth
                               - RIGHT_MARGIN;
                // aHeight is not used; only the width decides the position.
                double left = right - mUtil.GetMeasureText(mDescription);
                AbsoluteLayout.SetLayoutFlags(mDescription, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mDescription, new Rectangle(left, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
		
            /// <summary>
            /// Applies a fade level aOpacity between 0 and 1 to the children according to
            /// mIsNoData; the row's own Opacity is left alone.
            /// </summary>
            internal void SetFadeAnimation(double aOpacity)
            {
                // With no data, caption and chevron show at 30% of the fade level (0.15 at a level
                // of 0.5), the value is hidden and the no-data icon takes the full level. With
                // data, the icon is hidden instead.
                if (mIsNoData) {
                    mCaption.Opacity = DIMMED_OPACITY * aOpacity;
                    mChevron.Opacity = DIMMED_OPACITY * aOpacity;
                    mDescription.Opacity = 0.0;
                    mNoDataIcon.Opacity = aOpacity;
                } else {
                    mCaption.Opacity = aOpacity;
                    mDescription.Opacity = aOpacity;
                    mChevron.Opacity = aOpacity;
                    mNoDataIcon.Opacity = 0.0;
                }
            }
        }

        /// <summary>
        /// Schedule-timer row: icon, fixed caption and chevron over the same gradient as InfoView.
        /// It has no value text and dims by its enabled state rather than by a no-data flag.
        /// </summary>
        internal class ScheduleTimerView : AbsoluteLayout
        {
            // レイアウト用定数
            private const double BUTTON_WIDTH = 130.0;
            private const double RIGHT_MARGIN = 15.0;
            private const double ICON_WIDTH = 25.0;
            private const double ICON_HEIGHT = 24.0;
            private const double CHEVRON_WIDTH = 10.0; //10[Pixel]
            private const double CHEVRON_HEIGHT = 15.0; //15[Pixel]
            private const double CAPTION_MARGIN = 6.0; // 12-14=NG / 8=Captionが左に移動する。
            private const double DIMMED_OPACITY = 0.3; //0%~70%透過

            private CasioGradientView mBackGround;
            private CasioLabel mCaption = null;
            private CasioImage mIcon;
            private CasioImage mChevron;

            internal string CaptionAutomationId {
                get {
                    return mCaption.AutomationId;
                }
                set {
                    mCaption.AutomationId = value;
                }
            }

            internal string Text {
                get {
                    return mCaption.Text;
                }
                set {
                    mCaption.Text = value;
                }
            }

            /// <summary>
            /// Wraps the view's IsEnabled and reapplies opacities at full level, so enabling or
            /// disabling the row also changes how bright it looks.
            /// </summary>
            internal bool IsEnable {
                get {
                    return IsEnabled;
                }
                set {
                    IsEnabled = value;
                    SetFadeAnimation(1.0);
                }
            }

            /// <summary>
            /// The caption text is fixed at construction; only its automation id is set from
            /// outside.
            /// </summary>
            public ScheduleTimerView()
            {
                mBackGround = new CasioGradientView()
                {
                    GradientDirection = CasioGradientView.Direction.Horizontal,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[] { Color.Transparent, Color.FromHex("#00303239"), Color.FromHex("#FF303239"), Color.FromHex("#FF303239") },
                    GradientPoints = new double[] { 0.0, 0.34, 0.8, 1.0 }
                };
                mIcon = new CasioImage()
                {
                    WidthRequest = ICON_WIDTH,
                    HeightRequest = ICON_HEIGHT,
                    Source = "qx_r500_watch_utility_scheduletimer"
                };
                mChevron = new CasioImage()
                {
                    WidthRequest = CHEVRON_WIDTH,
                    HeightRequest = CHEVRON_HEIGHT,
                    Source = "cmn_cell_disclosure_indicator"
                };
                mCaption = new CasioLabel()
                {
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontSize = 13.0,
                    TextColor = Color.FromHex("#3874E7"),
                    Text = EDIFICE.Resx.AppResources.schedule_timer_2_en
                };
                // Matches the 45 row height the card uses for this row in LayoutContents.
                HeightRequest = 45.0;

                Children.Add(mBackGround);
                Children.Add(mIcon);
                Children.Add(mChevron);
                Children.Add(mCaption);
                // iOSでは画面遷移時にAppTheme_iOSのコンストラクタを通してApp.Model.ThemeList[App.Model.WatchMode]が設定される。
                ICasioUIKit kit = Application.Current as ICasioUIKit;
                if (kit != null) {
                    ICasioTheme unusedAppTheme = kit.GetTheme();
                }
            }

            internal void LayoutContent(double aWidth, double aHeight)
            {
                //background
                AbsoluteLayout.SetLayoutFlags(mBackGround, AbsoluteLayoutFlags.SizeProportional);
                AbsoluteLayout.SetLayoutBounds(mBackGround, new Rectangle(0, 0, 1, 1));

                //chevron image
                double left = aWidth - RIGHT_MARGIN - CHEVRON_WIDTH;
                // For a 375-wide row the chevron's left edge is 375 − 15 − 10 = 350, flush with
                // the right margin, unlike InfoView, which adds a chevron margin.
                AbsoluteLayout.SetLayoutFlags(mChevron, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mChevron, new Rectangle(left, 0.5, CHEVRON_WIDTH, CHEVRON_HEIGHT));

                //icon image
                left = aWidth - RIGHT_MARGIN - BUTTON_WIDTH;
                // The icon starts 130 left of the right margin, at 230 for a 375-wide row.
                AbsoluteLayout.SetLayoutFlags(mIcon, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mIcon, new Rectangle(left, 0.5, ICON_WIDTH, ICON_HEIGHT));

                // The caption starts after the icon plus CAPTION_MARGIN: 230 + 25 + 6 = 261 for a
                // 375-wide row. With the fixed 83 width it ends at 344, leaving 6 before the
                // chevron at 350.
                const double CAPTION_WIDTH = 83.0;
                left = aWidth - RIGHT_MARGIN - BUTTON_WIDTH;
                left += ICON_WIDTH + CAPTION_MARGIN;
                AbsoluteLayout.SetLayoutFlags(mCaption, AbsoluteLayoutFlags.YProportional);
                AbsoluteLayout.SetLayoutBounds(mCaption, new Rectangle(left, 0.5, CAPTION_WIDTH, AbsoluteLayout.AutoSize));
            }

            /// <summary>
            /// Enabled rows show at the fade level; disabled rows show icon, chevron and caption at
            /// 30% of it.
            /// </summary>
            internal void SetFadeAnimation(double aOpacity)
            {
                if (IsEnabled) {
                    mIcon.Opacity = aOpacity;
                    mChevron.Opacity = aOpacity;
                    mCaption.Opacity = aOpacity;
                } else {
                    mIcon.Opacity = DIMMED_OPACITY * aOpacity;
                    mChevron.Opacity = DIMMED_OPACITY * aOpacity;
                    mCaption.Opacity = DIMMED_OPACITY * aOpacity;
                }
            }
        }

        /// <summary>
        /// Progress of the read sequence: NoData while waiting, AlarmRead after the alarm response,
        /// TimerRead after the timer response, Error for an unexpected successful target or a lost
        /// watch.
        /// </summary>
        private enum DataRetrievalState
        {
            NoData,
            AlarmRead,
            TimerRead,
            Error
        }

        /// <summary>
        /// Queried on each appearance and on each response, so the handler always works with the
        /// watch current at that moment.
        /// </summary>
        private readonly IWatchProvider mWatchProvider;
        /// <summary>
        /// Last state passed to SetDataRetrievalState; the disconnected branch of
        /// OnAppearingStarted sets the rows directly and leaves this unchanged.
        /// </summary>
        private DataRetrievalState mDataRetrievalState;
        /// <summary>
        /// Null until the first successful alarm read or page callback; it is handed as-is to the
        /// alarm and time-signal pages.
        /// </summary>
        private WatchSettingForALMData mALMData = null;
        private AlarmInfo mAlarmInfo1 = null;
        private AlarmInfo mAlarmInfo2 = null;
        private AlarmInfo mAlarmInfo3 = null;
        private AlarmInfo mAlarmInfo4 = null;
        private AlarmInfo mAlarmInfo5 = null;
        /// <summary>
        /// Null until the first timer read or timer page callback; UpdateTimerDescription skips the
        /// timer row while it is null.
        /// </summary>
        private WatchSettingForTMRData mTMRData = null;

        /// <summary>
        /// Also reused as the numerator of the fade animation's second argument in
        /// InitTransitionAnimations.
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 400; //[ms]
        private const uint PAGE_SHOW_ANIM_DURATION = 300; //[ms]
        private const uint PAGE_HIDE_ANIM_DURATION = 0; //[ms]

        /// <summary>
        /// Each row is a view-plus-button pair; the view is laid out across the whole card width
        /// and the button covers only the area right of the watch.
        /// </summary>
        private ScheduleTimerView mScheduleView = null;
        private CasioCompoundControl mScheduleButton;

        private InfoView mAlarmInfoView1 = null;
        private CasioCompoundControl mAlarmButton1;
        private InfoView mAlarmInfoView2 = null;
        private CasioCompoundControl mAlarmButton2;
        private InfoView mAlarmInfoView3 = null;
        private CasioCompoundControl mAlarmButton3;
        private InfoView mAlarmInfoView4 = null;
        private CasioCompoundControl mAlarmButton4;
        private InfoView mAlarmInfoView5 = null;
        private CasioCompoundControl mAlarmButton5;
        private InfoView mTimeSignalInfoView = null;
        private CasioCompoundControl mTimeSignalButton;
        private InfoView mTimerInfoView = null;
        private CasioCompoundControl mTimerButton;

        /// <summary>
        /// Response targets that drive the read sequence in ConnectingWatch_OnUpdatedResponse;
        /// alarm is read first, then timer.
        /// </summary>
        private const GattTarget ALARM_TYPE = GattTarget.ALARM;
        private const GattTarget TIMER_TYPE = GattTarget.TARGET_TIMER_SETTING;

        /// <summary>
        /// Adds the elements in pairs, each row view followed by its button. The initializer order
        /// matters: DisplayMode is set after the caption text, and it adjusts the caption font.
        /// </summary>
        public HomeUtilityCardQXR500(IWatchProvider watchProvider)
        {
            mWatchProvider = watchProvider;
            TabTitle = EDIFICE.Resx.AppResources.utility_a;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            //Schedule Timerタスク行
            mScheduleView = new ScheduleTimerView()
            {
                CaptionAutomationId = "ATLabel_ScheduleTimer"
            };
            // Row views are flagged IsBehindWatch; their buttons are added without it.
            Elements.Add(new CardItemElement() { View = mScheduleView, IsBehindWatch = true });
		
            // The button draws nothing itself, so the row view shows through; it carries the
            // automation id and the click handler.
            mScheduleButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_ScheduleTimer",
                BackgroundColor = Color.Transparent
            };
            // Every handler attached here is detached in DisposeItem.
            mScheduleButton.Clicked += ScheduleView_Clicked;
            Elements.Add(new CardItemElement() { View = mScheduleButton });
		
            // Alarm1 行
            mAlarmInfoView1 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm1",
                ValueAutomationId = "ATLabel_AlarmDescription1",
                CaptionText = EDIFICE.Resx.AppResources.alarm_1,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            // Alarm rows 1–5 differ only in their index, resource strings and automation ids.
            Elements.Add(new CardItemElement() { View = mAlarmInfoView1, IsBehindWatch = true });
		
            mAlarmButton1 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm1",
                BackgroundColor = Color.Transparent
            };
            mAlarmButton1.Clicked += MAlarmInfoView_Clicked1;
            Elements.Add(new CardItemElement() { View = mAlarmButton1 });
		
            // Alarm2 行
            mAlarmInfoView2 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm2",
                ValueAutomationId = "ATLabel_AlarmDescription2",
                CaptionText = EDIFICE.Resx.AppResources.alarm_2,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement() { View = mAlarmInfoView2, IsBehindWatch = true });
		
            mAlarmButton2 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm2",
                BackgroundColor = Color.Transparent
            };
            mAlarmButton2.Clicked += MAlarmInfoView_Clicked2;
            Elements.Add(new CardItemElement() { View = mAlarmButton2 });
		
            // Alarm3 行
            mAlarmInfoView3 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm3",
                ValueAutomationId = "ATLabel_AlarmDescription3",
                CaptionText = EDIFICE.Resx.AppResources.alarm_3,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement() { View = mAlarmInfoView3, IsBehindWatch = true });
		
            mAlarmButton3 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm3",
                BackgroundColor = Color.Transparent
            };
            mAlarmButton3.Clicked += MAlarmInfoView_Clicked3;
            Elements.Add(new CardItemElement() { View = mAlarmButton3 });
		
            // Alarm4 行
            mAlarmInfoView4 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm4",
                ValueAutomationId = "ATLabel_AlarmDescription4",
                CaptionText = EDIFICE.Resx.AppResources.alarm_4,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement() { View = mAlarmInfoView4, IsBehindWatch = true });
		
            mAlarmButton4 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm4",
                BackgroundColor = Color.Transparent
            };
            mAlarmButton4.Clicked += MAlarmInfoView_Clicked4;
            Elements.Add(new CardItemElement() { View = mAlarmButton4 });
		
            // Alarm5 行
            mAlarmInfoView5 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm5",
                ValueAutomationId = "ATLabel_AlarmDescription5",
                CaptionText = EDIFICE.Resx.AppResources.alarm_5,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement() { View = mAlarmInfoView5, IsBehindWatch = true });
		
            mAlarmButton5 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm5",
                BackgroundColor = Color.Transparent
            };
            mAlarmButton5.Clicked += MAlarmInfoView_Clicked5;
            Elements.Add(new CardItemElement() { View = mAlarmButton5 });
		
            // タイムシグナル・時報行
            mTimeSignalInfoView = new InfoView()
            {
                CaptionAutomationId = "ATLabel_TimeSignal",
                ValueAutomationId = "ATLabel_TimeSignalDescription",
                CaptionText = EDIFICE.Resx.AppResources.signal,
                DisplayMode = InfoView.EDisplayMode.Signal
            };
            Elements.Add(new CardItemElement() { View = mTimeSignalInfoView, IsBehindWatch = true });
		
            mTimeSignalButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_TimeSignal",
                BackgroundColor = Color.Transparent
            };
            mTimeSignalButton.Clicked += MTimeSignalView_Clicked;
            // The time-signal button sets IsBehindWatch to false explicitly; the other buttons
            // leave it at its default.
            Elements.Add(new CardItemElement() { View = mTimeSignalButton, IsBehindWatch = false });
		
            // Timer 行
            mTimerInfoView = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Timer",
                ValueAutomationId = "ATLabel_TimerDescription",
                CaptionText = EDIFICE.Resx.AppResources.timer_b,
                DisplayMode = InfoView.EDisplayMode.Timer
            };
            Elements.Add(new CardItemElement() { View = mTimerInfoView, IsBehindWatch = true });
		
            mTimerButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Timer",
                BackgroundColor = Color.Transparent
            };
            mTimerButton.Clicked += MTimerInfoView_Clicked;
            Elements.Add(new CardItemElement() { View = mTimerButton });
        }

        /// <summary>
        /// Records an analytics state, then pushes the schedule-timer settings page with a
        /// background view from AppModel. This row has no data from the watch.
        /// </summary>
        private void ScheduleView_Clicked(object sender, EventArgs e)
        {
            // Adobe Analytics
            var instance = AdobeMobileAnalytics.Instance;
            // The second argument to TrackState is null, so no extra data is sent with the state.
            instance.TrackState(AdobeTrackState.AdobeTrackStateUtilityScheduleTimerSetting, null);

            //遷移先ページの作成
            SettingsScheduleTimerPageQXR500 page = new SettingsScheduleTimerPageQXR500();
            //ページ遷移(非アニメーション)
            CardNavigation.Owner.Navigation.Push(
                page,
                AppModel.CreateBackgroundView(true),
                true);
        }

        /// <summary>
        /// Logs the alarm index to analytics and opens the alarm page for alarm 1 with the
        /// currently stored alarm data. That data may be null or from an earlier read if the
        /// current read has not finished. AlarmResultCallback lets the page hand back changed data.
        /// </summary>
        private void MAlarmInfoView_Clicked1(object sender, EventArgs e)
        {
            // Adobe Analytics
            var instance = AdobeMobileAnalytics.Instance;
            instance.ActionStartAlarmSeting(1);
            //遷移先ページの作成
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 1,
                                                         AlarmResultCallback,
                                                         EDIFICE.Resx.AppResources.alarm_1);
            // ページ遷移
            CardNavigation.Owner.Navigation.Push(page, true);
        }
        /// <summary>
        /// Same as the alarm 1 handler with index 2; alarms 3 to 5 follow the same pattern.
        /// </summary>
        private void MAlarmInfoView_Clicked2(object sender, EventArgs e)
        {
            var instance = AdobeMobileAnalytics.Instance;
            instance.ActionStartAlarmSeting(2);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 2,
                                                         AlarmResultCallback,
                                                         EDIFICE.Resx.AppResources.alarm_2);
            CardNavigation.Owner.Navigation.Push(page, true);
        }
        private void MAlarmInfoView_Clicked3(object sender, EventArgs e)
        {
            var instance = AdobeMobileAnalytics.Instance;
            instance.ActionStartAlarmSeting(3);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 3,
                                                         AlarmResultCallback,
                                                         EDIFICE.Resx.AppResources.alarm_3);
            CardNavigation.Owner.Navigation.Push(page, true);
        }
        private void MAlarmInfoView_Clicked4(object sender, EventArgs e)
        {
            var instance = AdobeMobileAnalytics.Instance;
            instance.ActionStartAlarmSeting(4);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 4,
                                                         AlarmResultCallback,
                                                         EDIFICE.Resx.AppResources.alarm_4);
            CardNavigation.Owner.Navigation.Push(page, true);
        }
        private void MAlarmInfoView_Clicked5(object sender, EventArgs e)
        {
            var instance = AdobeMobileAnalytics.Instance;
            instance.ActionStartAlarmSeting(5);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 5,
                                                         AlarmResultCallback,
                                                         EDIFICE.Resx.AppResources.alarm_5);
            CardNavigation.Owner.Navigation.Push(page, true);
        }

        /// <summary>
        /// The time-signal page shares the alarm data and AlarmResultCallback, because the signal
        /// flag is read from alarm 1's info. Unlike the alarm handlers, it records no analytics and
        /// passes null as the third argument.
        /// </summary>
        private void MTimeSignalView_Clicked(object sender, EventArgs e)
        {
            //遷移先ページの作成
            UtilityTimeSignalPage page = new UtilityTimeSignalPage(mALMData,
                                                         AlarmResultCallback, null);
            
            // ページ遷移
            CardNavigation.Owner.Navigation.Push(page, true);
        }

        /// <summary>
        /// Opens the timer page with the stored timer data; TimerResultCallback receives the
        /// result.
        /// </summary>
        private void MTimerInfoView_Clicked(object sender, EventArgs e)
        {
            //遷移先ページの作成
            UtilityTimerHMSPage page = new UtilityTimerHMSPage(mTMRData, TimerResultCallback);
            
            // ページ遷移
            CardNavigation.Owner.Navigation.Push(page, true);
        }
        
        /// <summary>
        /// Places the watch image and stacks the eight rows in a 377-high block centred on the
        /// watch's vertical centre. Each button's rectangle is advanced by the same steps as its
        /// row's top, so the two stay aligned.
        /// </summary>
        public override void LayoutContents(
            double parentWidth,
            double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            // Area above the rows: the shared status-bar height plus 41.
            double StatusBarHeight = CasioViewConstants.STATUS_BAR_HEIGHT + 41.0;

            // Content height left between that area and the card tab bar; its midpoint becomes the
            // watch's vertical centre.
            double height = App.Model.Navigation.ContentsArea.Height - StatusBarHeight - CardNavigationControl.TAB_HEIGHT;

            double w = CardNavigation.WatchView.BODY_WIDTH;
            double h = CardNavigation.WatchView.BODY_HEIGHT;

            const double WATCH_MARGIN_X = 11.0;
            // The watch centre sits at 11% of the card width: 41.25 for a 375-wide card.
            double x = parentWidth * (WATCH_MARGIN_X / 100.0);

            double y = StatusBarHeight + height / 2.0;

            // WatchBounds is centred on (x, y); its Right edge is later the left edge of every
            // button.
            WatchBounds = new Rectangle(
                x - w / 2.0,
                y - h / 2.0,
                w,
                h);

            // Rows are 45 high and spaced 46 apart, leaving a 1-unit gap; the schedule row and the
            // timer row each get 5 more.
            const double CARD_HEIGHT_1 = 45.0;
            const double CARD_HEIGHT_2 = 46.0;
            const double MARGIN_BOTTOM = 5.0;

            // The block height is 46 × 7 + 45 + 5 × 2 = 377, so the block starts 188.5 above y.
            // Row tops relative to it are 0, 51, 97, 143, 189, 235, 281 and 332, and the timer row
            // ends at 377.
            double top = y - (CARD_HEIGHT_2 * 7 + CARD_HEIGHT_1 + MARGIN_BOTTOM * 2) / 2.0;

            //Schdule Timer行
            Rectangle scheduleRect = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            FindElement(mScheduleView).Bounds = scheduleRect;
            mScheduleView.LayoutContent(parentWidth, CARD_HEIGHT_1);
            // Every button spans from the watch's right edge to the card's right edge and has the
            // row height.
            Rectangle schedule_inner = new Rectangle(WatchBounds.Right, top,
                                                             parentWidth - WatchBounds.Right, CARD_HEIGHT_1);
            FindElement(mScheduleButton).Bounds = schedule_inner;
            // 45 plus 6 puts alarm 1 at 51, matching the schedule row's 45 height, the 1 gap and
            // the extra 5.
            top += CARD_HEIGHT_1 + 6;
		
            FindElement(mAlarmInfoView1).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mAlarmInfoView1.LayoutContent(parentWidth, CARD_HEIGHT_1);
            // Offset returns a moved copy; each offset below must equal the matching top increment
            // or the buttons drift from their rows.
            Rectangle alm1_inner = schedule_inner.Offset(0, CARD_HEIGHT_1 + 6);
            FindElement(mAlarmButton1).Bounds = alm1_inner;
            // Alarms 2 to 5 and the signal row each advance by 46.
            top += CARD_HEIGHT_2;
		
            FindElement(mAlarmInfoView2).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mAlarmInfoView2.LayoutContent(parentWidth, CARD_HEIGHT_1);
            Rectangle alm2_inner = alm1_inner.Offset(0, CARD_HEIGHT_2);
            FindElement(mAlarmButton2).Bounds = alm2_inner;
            top += CARD_HEIGHT_2;

            FindElement(mAlarmInfoView3).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mAlarmInfoView3.LayoutContent(parentWidth, CARD_HEIGHT_1);
            Rectangle alm3_inner = alm2_inner.Offset(0, CARD_HEIGHT_2);
            FindElement(mAlarmButton3).Bounds = alm3_inner;
            top += CARD_HEIGHT_2;
		
            FindElement(mAlarmInfoView4).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mAlarmInfoView4.LayoutContent(parentWidth, CARD_HEIGHT_1);
            Rectangle alm4_inner = alm3_inner.Offset(0, CARD_HEIGHT_2);
            FindElement(mAlarmButton4).Bounds = alm4_inner;
            top += CARD_HEIGHT_2;
		
            FindElement(mAlarmInfoView5).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mAlarmInfoView5.LayoutContent(parentWidth, CARD_HEIGHT_1);
            Rectangle alm5_inner = alm4_inner.Offset(0, CARD_HEIGHT_2);
            FindElement(mAlarmButton5).Bounds = alm5_inner;
            top += CARD_HEIGHT_2;
		
            FindElement(mTimeSignalInfoView).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mTimeSignalInfoView.LayoutContent(parentWidth, CARD_HEIGHT_1);
            Rectangle signal_inner = alm5_inner.Offset(0, CARD_HEIGHT_2);
            FindElement(mTimeSignalButton).Bounds = signal_inner;
            // The timer row gets the extra 5 as well, at 281 + 51 = 332.
            top += CARD_HEIGHT_2 + 5;
		
            FindElement(mTimerInfoView).Bounds = new Rectangle(0, top, parentWidth, CARD_HEIGHT_1);
            mTimerInfoView.LayoutContent(parentWidth, CARD_HEIGHT_1);
            // The offset repeats the same 46 + 5 step used for top.
            Rectangle timer_inner = signal_inner.Offset(0, CARD_HEIGHT_2 + 5);
            FindElement(mTimerButton).Bounds = timer_inner;
        }

        /// <summary>
        /// Enables or disables the rows by connection and, when connected, starts the
        /// alarm-then-timer read. This runs on each appearance, so the data shown is re-read each
        /// time.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);
		
            // The watch menu mode is switched here only for page transitions; otherwise the
            // transition animation hooks handle it.
            if (isPageTransition) {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
		
            // Only a ConnectingWatch can be read; any other watch object, including null, takes
            // the disabled branch.
            IWatch aWatch = mWatchProvider.GetWatch();
            if (aWatch is ConnectingWatch) {
                mScheduleView.IsEnable = true;
                mScheduleButton.IsEnabled = true;
                mAlarmButton1.IsEnabled = true;
                mAlarmButton2.IsEnabled = true;
                mAlarmButton3.IsEnabled = true;
                mAlarmButton4.IsEnabled = true;
                mAlarmButton5.IsEnabled = true;
                mTimeSignalButton.IsEnabled = true;
                mTimerButton.IsEnabled = true;
			
                // Puts all rows into no-data before reading, so the dimmed look and no-data icons
                // show until the timer response arrives.
                SetDataRetrievalState(DataRetrievalState.NoData);
                ConnectingWatch cw = aWatch as ConnectingWatch;
                // The handler is removed once the timer response arrives, an unexpected target
                // comes in or the alarm or timer read fails.
                cw.OnUpdatedResponse += ConnectingWatch_OnUpdatedResponse;
                // Only the alarm read is started here; the handler requests the timer read after
                // the alarm response, so alarm info is always parsed before TimerRead fills the
                // rows.
                cw.ReadCharacteristic(ALARM_TYPE);
            } else {
                // The disconnected path disables every button and marks the rows no-data directly,
                // without going through SetDataRetrievalState.
                mScheduleView.IsEnable = false;
                mAlarmInfoView1.IsNoData = true;
                mAlarmInfoView2.IsNoData = true;
                mAlarmInfoView3.IsNoData = true;
                mAlarmInfoView4.IsNoData = true;
                mAlarmInfoView5.IsNoData = true;
                mTimeSignalInfoView.IsNoData = true;
                mTimerInfoView.IsNoData = true;
                mScheduleButton.IsEnabled = false;
                mAlarmButton1.IsEnabled = false;
                mAlarmButton2.IsEnabled = false;
                mAlarmButton3.IsEnabled = false;
                mAlarmButton4.IsEnabled = false;
                mAlarmButton5.IsEnabled = false;
                mTimeSignalButton.IsEnabled = false;
                mTimerButton.IsEnabled = false;
            }
        }
        
        /// <summary>
        /// Records the state and updates the rows to match. Only TimerRead shows values; AlarmRead
        /// keeps the rows dimmed; NoData and Error dim all rows.
        /// </summary>
        private void SetDataRetrievalState(DataRetrievalState state)
        {
            // DisposeItem nulls these views, so a response arriving after disposal stops here
            // without touching them or storing the state.
            if (mAlarmInfoView1 == null ||
                mAlarmInfoView2 == null ||
                mAlarmInfoView3 == null ||
                mAlarmInfoView4 == null ||
                mAlarmInfoView5 == null ||
                mTimeSignalInfoView == null ||
                mTimerInfoView == null) {
                Log.Debug("", "HomeUtilityCardQXR500.SetDataRetrievalState() : null exists");
                return;
            }

            mDataRetrievalState = state;
            switch (mDataRetrievalState) {
                case DataRetrievalState.NoData:
                    mAlarmInfoView1.IsNoData = true;
                    mAlarmInfoView2.IsNoData = true;
                    mAlarmInfoView3.IsNoData = true;
                    mAlarmInfoView4.IsNoData = true;
                    mAlarmInfoView5.IsNoData = true;
                    mTimeSignalInfoView.IsNoData = true;
                    mTimerInfoView.IsNoData = true;
                    break;
                // Reached only after an alarm response, so mAlarmInfo1–5 are set before
                // UpdateAlarmDescription dereferences them.
                case DataRetrievalState.TimerRead:
                    mAlarmInfoView1.IsNoData = false;
                    mAlarmInfoView2.IsNoData = false;
                    mAlarmInfoView3.IsNoData = false;
                    mAlarmInfoView4.IsNoData = false;
                    mAlarmInfoView5.IsNoData = false;
                    mTimeSignalInfoView.IsNoData = false;
                    mTimerInfoView.IsNoData = false;
                    // Text is set while IsNoData is already false; the value labels become visible
                    // at full opacity in the same pass.
                    UpdateAlarmDescription();
                    UpdateTimerDescription();
                    break;
                // Stores the state only; the rows stay in the no-data look until the timer read
                // finishes.
                case DataRetrievalState.AlarmRead:
                    break;
				// Handles Error; the same as NoData apart from the stored state.
				default:
                    mAlarmInfoView1.IsNoData = true;
                    mAlarmInfoView2.IsNoData = true;
                    mAlarmInfoView3.IsNoData = true;
                    mAlarmInfoView4.IsNoData = true;
                    mAlarmInfoView5.IsNoData = true;
                    mTimeSignalInfoView.IsNoData = true;
                    mTimerInfoView.IsNoData = true;
                    break;
            }
        }

        /// <summary>
        /// Responses that are not successful change no state. The rows then stay in no-data, and
        /// a failed alarm or timer read ends the sequence and removes the handler.
        /// </summary>
        private void ConnectingWatch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            // Looks the watch up again rather than casting sender; if the watch is no longer a
            // ConnectingWatch, cw is null and the unsubscribe steps are skipped.
            ConnectingWatch cw = mWatchProvider.GetWatch() as ConnectingWatch;
            // On failure only alarm and timer targets end the sequence; a failed response for any
            // other target leaves the handler subscribed.
            if (e.Result != GattResult.Success) {
                if (cw != null && (e.Target == ALARM_TYPE || e.Target == TIMER_TYPE)) {
                    cw.OnUpdatedResponse -= ConnectingWatch_OnUpdatedResponse;
                }
                return;
            }
            // A successful response for any target other than the three handled below counts as an
            // error and ends the sequence.
            switch (e.Target) {
                // The watch-condition response is ignored and keeps the handler subscribed.
                case GattTarget.GATT_TARGET_QXR500_B0_WATCH_CONDITION:
                    break;
                case ALARM_TYPE:
                    // Parses the raw value and caches alarms 1–5 for the row text and the signal
                    // flag.
                    mALMData = new WatchSettingForALMData(e.Value);
                    mAlarmInfo1 = mALMData.GetAlarmInfo(1);
                    mAlarmInfo2 = mALMData.GetAlarmInfo(2);
                    mAlarmInfo3 = mALMData.GetAlarmInfo(3);
                    mAlarmInfo4 = mALMData.GetAlarmInfo(4);
                    mAlarmInfo5 = mALMData.GetAlarmInfo(5);
                    // The timer read is requested before the state is stored; AlarmRead changes no
                    // visuals either way. Without a connected watch the sequence ends as Error,
                    // and the handler is not removed.
                    if (cw != null) {
                        cw.ReadCharacteristic(TIMER_TYPE);
                        SetDataRetrievalState(DataRetrievalState.AlarmRead);
                    } else {
                        SetDataRetrievalState(DataRetrievalState.Error);
                    }
                    break;
                // Final step of the sequence: the timer data is stored before TimerRead so
                // UpdateTimerDescription finds it.
                case TIMER_TYPE:
                    mTMRData = new WatchSettingForTMRData(e.Value);
                    SetDataRetrievalState(DataRetrievalState.TimerRead);
                    if (cw != null) {
                        cw.OnUpdatedResponse -= ConnectingWatch_OnUpdatedResponse;
                    }
                    break;
				
				default:
                    SetDataRetrievalState(DataRetrievalState.Error);
                    if (cw != null) {
                        cw.OnUpdatedResponse -= ConnectingWatch_OnUpdatedResponse;
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces the stored alarm data and re-caches alarms 1–5 from it. Row text is not rebuilt
        /// here; it is rebuilt on the next appearance's read, when TimerRead runs
        /// UpdateAlarmDescription. A null argument throws at the first GetAlarmInfo call.
        /// </summary>
        internal void AlarmResultCallback(WatchSettingForALMData alarmData)
        {
            mALMData = alarmData;
            mAlarmInfo1 = mALMData.GetAlarmInfo(1);
            mAlarmInfo2 = mALMData.GetAlarmInfo(2);
            mAlarmInfo3 = mALMData.GetAlarmInfo(3);
            mAlarmInfo4 = mALMData.GetAlarmInfo(4);
            mAlarmInfo5 = mALMData.GetAlarmInfo(5);
        }

        /// <summary>
        /// Builds each alarm row's value: the "off" text when the alarm's condition is OFF,
        /// otherwise its hour and minute, such as "7:05".
        /// </summary>
        private void UpdateAlarmDescription()
        {
            // Alarm Description
            mAlarmInfoView1.ValueText = (mAlarmInfo1.AlarmCondition == AlarmCondition.OFF) ? EDIFICE.Resx.AppResources.off_a : CreateTimeString(mAlarmInfo1.Hour, mAlarmInfo1.Minute);
            // Re-runs the right alignment with the row's current size, because the new text can
            // have a different width.
            mAlarmInfoView1.LayoutDescription(mAlarmInfoView1.Width, mAlarmInfoView1.Height);
            mAlarmInfoView2.ValueText = (mAlarmInfo2.AlarmCondition == AlarmCondition.OFF) ? EDIFICE.Resx.AppResources.off_a : CreateTimeString(mAlarmInfo2.Hour, mAlarmInfo2.Minute);
            mAlarmInfoView2.LayoutDescription(mAlarmInfoView2.Width, mAlarmInfoView2.Height);
            mAlarmInfoView3.ValueText = (mAlarmInfo3.AlarmCondition == AlarmCondition.OFF) ? EDIFICE.Resx.AppResources.off_a : CreateTimeString(mAlarmInfo3.Hour, mAlarmInfo3.Minute);
            mAlarmInfoView3.LayoutDescription(mAlarmInfoView3.Width, mAlarmInfoView3.Height);
            mAlarmInfoView4.ValueText = (mAlarmInfo4.AlarmCondition == AlarmCondition.OFF) ? EDIFICE.Resx.AppResources.off_a : CreateTimeString(mAlarmInfo4.Hour, mAlarmInfo4.Minute);
            mAlarmInfoView4.LayoutDescription(mAlarmInfoView4.Width, mAlarmInfoView4.Height);
            mAlarmInfoView5.ValueText = (mAlarmInfo5.AlarmCondition == AlarmCondition.OFF) ? EDIFICE.Resx.AppResources.off_a : CreateTimeString(mAlarmInfo5.Hour, mAlarmInfo5.Minute);
            mAlarmInfoView5.LayoutDescription(mAlarmInfoView5.Width, mAlarmInfoView5.Height);
            // The time-signal row shows on or off from alarm 1's Signal flag, since the signal
            // setting is stored with that alarm.
            mTimeSignalInfoView.ValueText = mAlarmInfo1.Signal ? EDIFICE.Resx.AppResources.on_a : EDIFICE.Resx.AppResources.off_a;
            mTimeSignalInfoView.LayoutDescription(mTimeSignalInfoView.Width, mTimeSignalInfoView.Height);
        }

        /// <summary>
        /// Stores the returned timer data only; the timer row text is rebuilt on the next
        /// TimerRead.
        /// </summary>
        internal void TimerResultCallback(WatchSettingForTMRData timerData)
        {
            mTMRData = timerData;
        }

        /// <summary>
        /// Writes the timer row as hours, minutes and seconds and re-aligns it.
        /// </summary>
        private void UpdateTimerDescription()
        {
            // Timer Description
            if (mTMRData != null) {
                // Timer 1 h 2 m 3 s gives "1:02'03".
                mTimerInfoView.ValueText = CreateTimeString(mTMRData.Hour, mTMRData.Minute, mTMRData.Second);
                mTimerInfoView.LayoutDescription(mTimerInfoView.Width, mTimerInfoView.Height);
            }
        }

        /// <summary>
        /// Hour without a leading zero, minutes padded to two digits: (7, 5) gives "7:05" and (13,
        /// 30) gives "13:30".
        /// </summary>
        private string CreateTimeString(uint aHour, uint aMin)
        {
            // "#0" prints at least one digit, so hour 0 gives "0".
            return String.Format(CULTUREINFO_US, "{0:#0}:{1:00}", aHour, aMin);
        }
		
        //HH︓MM'SS分クロノ
        private string CreateTimeString(uint aHour, uint aMin, uint aSec)
        {
            // Same as the two-part form with "'" and two-digit seconds appended: (0, 5, 9) gives
            // "0:05'09".
            return String.Format(CULTUREINFO_US, "{0:#0}:{1:00}'{2:00}", aHour, aMin, aSec);
        }
		
        /// <summary>
        /// Nulls the row views first, then detaches each button's click handler, then nulls the
        /// buttons, then calls the base. After this, SetDataRetrievalState returns early, and the
        /// transition hooks, which use the views without null checks, must not run.
        /// </summary>
        protected override void DisposeItem()
        {
            /***Scheduleビュー***/
            mScheduleView = null;
            /***Alarm1ビュー***/
            mAlarmInfoView1 = null;
            /***Alarm2ビュー***/
            mAlarmInfoView2 = null;
            /***Alarm3ビュー***/
            mAlarmInfoView3 = null;
            /***Alarm4ビュー***/
            mAlarmInfoView4 = null;
            /***Alarm5ビュー***/
            mAlarmInfoView5 = null;
            /***Signalビュー***/
            mTimeSignalInfoView = null;
            /***Timerビュー***/
            mTimerInfoView = null;

            /***Schduleビュー***/
            mScheduleButton.Clicked -= ScheduleView_Clicked;

            /***Alarm1ビュー***/
            mAlarmButton1.Clicked -= MAlarmInfoView_Clicked1;
            /***Alarm2ビュー***/
            mAlarmButton2.Clicked -= MAlarmInfoView_Clicked2;
            /***Alarm3ビュー***/
            mAlarmButton3.Clicked -= MAlarmInfoView_Clicked3;
            /***Alarm4ビュー***/
            mAlarmButton4.Clicked -= MAlarmInfoView_Clicked4;
            /***Alarm5ビュー***/
            mAlarmButton5.Clicked -= MAlarmInfoView_Clicked5;
            /***Signalビュー***/
            mTimeSignalButton.Clicked -= MTimeSignalView_Clicked;
            /***Timerビュー***/
            mTimerButton.Clicked -= MTimerInfoView_Clicked;

            /***Schduleビュー***/
            mScheduleButton = null;

            /***Alarm1ビュー***/
            mAlarmButton1 = null;
            /***Alarm2ビュー***/
            mAlarmButton2 = null;
            /***Alarm3ビュー***/
            mAlarmButton3 = null;
            /***Alarm4ビュー***/
            mAlarmButton4 = null;
            /***Alarm5ビュー***/
            mAlarmButton5 = null;
            /***Signalビュー***/
            mTimeSignalButton = null;
            /***Timerビュー***/
            mTimerButton = null;
		
            base.DisposeItem();
        }

        /// <summary>
        /// Prepares the fade-in for an appearing card: rows start invisible, and one animation
        /// raises their child fade level from 0 to 1 while another fades the watch into its utility
        /// menu mode. For a disappearing card the row views are hidden immediately.
        /// </summary>
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);
            // Built from the current fields, so the lambda below captures these seven views as
            // they are now.
            InfoView[] infoViews = new InfoView[]
            {
                mAlarmInfoView1, mAlarmInfoView2, mAlarmInfoView3, mAlarmInfoView4, mAlarmInfoView5, mTimeSignalInfoView, mTimerInfoView
            };

            WatchView watchView = CardNavigation.WatchView;
		
            // Children are set to fade level 0 and the row views' own Opacity to 0;
            // OnTransitionAnimationFinished restores the row views to 1.
            if (willAppear) {
                mScheduleView.SetFadeAnimation(0.0);
                foreach (InfoView infoView in infoViews) {
                    infoView.SetFadeAnimation(0.0);
                    infoView.Opacity = 0.0;
                }
			
                // The cast to double avoids integer division of the two uint durations: 400 / 300
                // gives 1.33 rather than 1.
                var anim = new CardAnimation(
                               0.0,
                               SWIPE_ANIM_DURATION / (double)PageShowAnimDuration,
                               (double o) => {
                                   mScheduleView.SetFadeAnimation(o);
                                   foreach (InfoView infoView in infoViews) {
                                       infoView.SetFadeAnimation(o);
                                   }
                               },
                               0.0, 1.0, Easing.Linear);
                // Each step calls SetFadeAnimation, so rows without data fade only to 30% while
                // rows with data reach full opacity.
                AddPageCardAnimation(anim);
                // Prepares the watch view before the animation that fades it into the utility menu
                // mode is registered.
                watchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_UtilityTop);
			
                // p runs from 0 to 1 with linear easing and is passed to the watch view's fade for
                // the utility menu mode.
                var watchAnim = new CardAnimation(
                                    0.0, 1.0,
                                    (double p) => {
                                        watchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop, p);
                                    },
                                    0.0, 1.0, Easing.Linear);
                AddPageCardAnimation(watchAnim);
            } else {
                // Disappearing only sets the views' own Opacity; the children keep their fade
                // levels.
                mScheduleView.Opacity = 0.0;
                foreach (InfoView infoView in infoViews) {
                    infoView.Opacity = 0.0;
                }
            }
        }
        /// <summary>
        /// Sets the final appearing state regardless of where the animations stopped: all row views
        /// fully opaque, children at their no-data or enabled level, the watch view opaque and in
        /// the utility menu mode.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear) {
                InfoView[] infoViews = new InfoView[]
                {
                    mAlarmInfoView1, mAlarmInfoView2, mAlarmInfoView3, mAlarmInfoView4, mAlarmInfoView5, mTimeSignalInfoView, mTimerInfoView
                };
			
                foreach (InfoView infoView in infoViews) {
                    infoView.Opacity = 1.0;
                    // SetFadeAnimation(1.0) keeps rows without data dimmed rather than forcing
                    // them to full brightness.
                    infoView.SetFadeAnimation(1.0);
                }
			
                mScheduleView.Opacity = 1.0;
                mScheduleView.SetFadeAnimation(1.0);

                WatchView watchView = CardNavigation.WatchView;
                // The watch view's opacity is restored here because the fade animation does not
                // set it back to 1.
                watchView.Opacity = 1.0;
                watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
        }
    }
}
