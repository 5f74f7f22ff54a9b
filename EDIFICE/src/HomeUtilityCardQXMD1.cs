/*
 * Shows a home card with two rows, alarm and timer, drawn behind the watch image, each with a
 * transparent button laid over its caption and icon. A click on a row or its button pushes the
 * alarm list or timer page, but only while IsConnected holds. IsConnected is read again at click,
 * appear, layout and animation time, so rows and buttons follow the current state. On appearing,
 * each row slides a black cover aside and fades its caption in while the watch fades into the
 * utility menu mode. OnTransitionAnimationFinished then pins that final state.
 */
using System;
using CASIO_UI_Kit;
using Xamarin.Forms;
using EDIFICE.Resx;
using CASIO_Lib;

namespace EDIFICE
{
    class HomeUtilityCardQXMD1 : CardItem
    {
        /// <summary>
        /// Queried on every IsConnected read; the card keeps no connection flag of its own.
        /// </summary>
        readonly IWatchProvider mWatchProvider;

        InfoView mAlarmInfoView;
        InfoView mTimerInfoView;

        CasioButton mAlarmInfoButton;
        CasioButton mTimerInfoButton;

        /// <summary>
        /// True only when the provider's current watch object is a ConnectingWatch.
        /// </summary>
        bool IsConnected
        {
            get { return mWatchProvider.GetWatch() is ConnectingWatch; }
        }

        public HomeUtilityCardQXMD1(IWatchProvider watchProvider)
        {
            TabTitle = AppResources.utility_a;
            SwipeAnimDuration = 600;
            PageShowAnimDuration = 700;
            PageHideAnimDuration = 300;

            mWatchProvider = watchProvider;

            mAlarmInfoView = new InfoView(this);
            {
                mAlarmInfoView.Caption.AutomationId = "ATLabel_Alarm";
                mAlarmInfoView.Caption.Text = AppResources.alarm_b;
                mAlarmInfoView.Clicked += MAlarmInfoView_Clicked;
            }

            // The rows are marked IsBehindWatch, while the buttons added below are not.
            Elements.Add(new CardItemElement() { View = mAlarmInfoView, IsBehindWatch = true });

            mTimerInfoView = new InfoView(this);
            {
                mTimerInfoView.Caption.AutomationId = "ATLabel_Timer";
                mTimerInfoView.Caption.Text = AppResources.timer_b;
                mTimerInfoView.Clicked += MTimerInfoView_Clicked;
            }

            Elements.Add(new CardItemElement() { View = mTimerInfoView, IsBehindWatch = true });

            // Transparent hit area placed over the alarm caption and icon in LayoutContents. It
            // shares the row's handler, so either one starts the same navigation.
            mAlarmInfoButton = new CasioButton()
            {
                BackgroundColor = Color.Transparent,
            };
            mAlarmInfoButton.Clicked += MAlarmInfoView_Clicked;

            Elements.Add(new CardItemElement() { View = mAlarmInfoButton });

            mTimerInfoButton = new CasioButton()
            {
                BackgroundColor = Color.Transparent,
            };
            mTimerInfoButton.Clicked += MTimerInfoView_Clicked;

            Elements.Add(new CardItemElement() { View = mTimerInfoButton });
        }

        void MAlarmInfoView_Clicked(object sender, EventArgs e)
        {
            // When not connected the click is ignored, with no feedback.
            if (IsConnected) 
            {
                var page = new UtilityAlarmListPage();
                CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView());
            }
        }

        void MTimerInfoView_Clicked(object sender, EventArgs e)
        {
            if (IsConnected) 
            {
                var page = new UtilityTimerHMSPage();
                CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView());
            }
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            // Vertical placement uses the navigation contents height rather than parentHeight.
            double navHeight = App.Model.Navigation.ContentsArea.Height;

            base.LayoutContents(parentWidth, parentHeight);

            double watchWidth = CardNavigation.WATCH_WIDTH; 
            double watchHeight = CardNavigation.WATCH_HEIGHT; 

            // The watch is centred at 15% of the width and 48% of the nav height; for parentWidth
            // 375 its centre x is 56.25.
            WatchBounds = new Rectangle(
                parentWidth * 0.15 - watchWidth / 2, 
                navHeight * 0.48 - watchHeight / 2, 
                watchWidth, watchHeight);

            double lineSpace = 3;
            // Rows are 80 high with a 3-point gap centred on the watch centre. For centre Y 300
            // the alarm row spans 218.5 to 298.5 and the timer row spans 301.5 to 381.5.
            var alarmBounds = new Rectangle(0, WatchBounds.Center.Y - 80 - lineSpace / 2, parentWidth, 80);
            {
                // The row must be laid out before alarmInfoBounds is built, because that rectangle
                // reads the Caption and DisclosureIcon geometry.
                FindElement(mAlarmInfoView).Bounds = alarmBounds;
                mAlarmInfoView.LayoutContent(
                    alarmBounds.Width,
                    alarmBounds.Height
                );
            }

            // Pads the caption by 10 on every side. The width reaches past the caption by the
            // icon's right edge plus 20.
            var alarmInfoBounds = new Rectangle(
                alarmBounds.X + mAlarmInfoView.Caption.X - 10,
                alarmBounds.Y + mAlarmInfoView.Caption.Y - 10,
                mAlarmInfoView.Caption.Width + mAlarmInfoView.DisclosureIcon.X + mAlarmInfoView.DisclosureIcon.Width + 20,
                mAlarmInfoView.Caption.Height + 20);
            FindElement(mAlarmInfoButton).Bounds = alarmInfoBounds;

            var timerBounds = alarmBounds.Offset(0, alarmBounds.Height + lineSpace);
            {
                FindElement(mTimerInfoView).Bounds = timerBounds;
                mTimerInfoView.LayoutContent(
                    timerBounds.Width,
                    timerBounds.Height
                );
            }

            // Built from the alarm button rectangle shifted one row down, not from the timer
            // caption's own measurements.
            var timerInfoButtonBounds = alarmInfoBounds.Offset(0, alarmBounds.Height + lineSpace);
            FindElement(mTimerInfoButton).Bounds = timerInfoButtonBounds;
        }          

        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // The watch menu mode is switched only on page transitions. Button enabling is
            // refreshed on every appearing.
            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }

            mAlarmInfoButton.IsEnabled = IsConnected;
            mTimerInfoButton.IsEnabled = IsConnected;
        }

        #region Card animation

        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            // Position 0 leaves the cover unmoved and caption opacity at 0, since (0 − 2/7) × 1.4
            // clamps to 0. The row views themselves are reset to full opacity in case a hide
            // animation faded them.
            if (willAppear)
            {
                mAlarmInfoView.SetTransitionAnimationPosition(0);
                mTimerInfoView.SetTransitionAnimationPosition(0);
                mAlarmInfoView.Opacity = 1;
                mTimerInfoView.Opacity = 1;

                var infoAnimation = new CardAnimation(0, 1, (double p) =>
                {
                    mAlarmInfoView.SetTransitionAnimationPosition(p);
                    mTimerInfoView.SetTransitionAnimationPosition(p);
                }, 0, 1, null, null, null, false);
                AddPageCardAnimation(infoAnimation);

                // Prepares the watch view before its fade animation is registered.
                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_UtilityTop);
                // The end value 400 / PageShowAnimDuration is about 0.571 at 700, so changing
                // PageShowAnimDuration changes this value.
                var watchAnimation = new CardAnimation(0, 400.0 / PageShowAnimDuration, (double o) =>
                {
                    CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop, o);
                }, 0, 1, null, null, null, false);
                AddPageCardAnimation(watchAnimation);
                // Returning here keeps the hide animation out of the appear sequence.
                return;
            }

            // When hiding, only the two rows' opacity is animated; the cover and caption positions
            // stay as they were.
            var hideAnimation = new CardAnimation(0, 1, (double o) =>
            {
                mAlarmInfoView.Opacity = o;
                mTimerInfoView.Opacity = o;
            }, 1, 0, null, null, null, false);
            AddPageCardAnimation(hideAnimation);
        }

        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                // Position 1 is the end state: the cover is shifted by its full width, and caption
                // opacity is (1 − 2/7) × 1.4 = 1.
                mAlarmInfoView.SetTransitionAnimationPosition(1);
                mTimerInfoView.SetTransitionAnimationPosition(1);
                mAlarmInfoView.Opacity = 1;
                mTimerInfoView.Opacity = 1;
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
        }

        /// <summary>
        /// One tappable row: a gradient background, a black cover slid aside during the appear
        /// animation, a caption and a disclosure chevron.
        /// </summary>
        class InfoView : AbsoluteLayout
        {
            readonly HomeUtilityCardQXMD1 mOwner;
            double mWidth;

            readonly static Size IconSize = new Size(10, 15);
            /// <summary>
            /// Caption opacity factor used while not connected.
            /// </summary>
            readonly static double InactiveOpacity = 0.3;

            internal CasioGradientView BackgroundView { get; private set; }
            internal BoxView BackgroundCoverView { get; private set; }

            internal CasioLabel Caption { get; private set; }
            internal CasioImage DisclosureIcon { get; private set; }

            internal event EventHandler Clicked;

            public InfoView(HomeUtilityCardQXMD1 owner)
            {
                mOwner = owner; 

                var appTheme = App.Model.AppTheme();

                // Horizontal gradient that starts transparent and is fully opaque from 80% of the
                // width to the right edge.
                BackgroundView = new CasioGradientView()
                {
                    GradientDirection = CasioGradientView.Direction.Horizontal,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[4]{
                        Color.Transparent,
                        Color.FromHex("#00303239"),
                        Color.FromHex("#FF303239"),
                        Color.FromHex("#FF303239")
                    },
                    GradientPoints = new double[]{ 0, 0.34, 0.8, 1 },
                };
                // Children are added back to front, so the cover hides the gradient until it is
                // translated away.
                Children.Add(BackgroundView);

                BackgroundCoverView = new BoxView(){
                    BackgroundColor = Color.Black,
                };
                Children.Add(BackgroundCoverView);

                Caption = new CasioLabel()
                {
                    TextColor = appTheme.GetTextColor(AppTheme.COLOR_UTILITY_CHEVRON_BUTTON),
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontAttributes = FontAttributes.Italic | FontAttributes.Bold,
                    FontSize = 19,
                    HorizontalTextAlignment = TextAlignment.Center, 
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Children.Add(Caption);

                DisclosureIcon = new CasioImage()
                {
                    WidthRequest = IconSize.Width,
                    HeightRequest = IconSize.Height,
                    Source = "cmn_cell_disclosure_indicator",
                };
                Children.Add(DisclosureIcon);
            }

            internal void LayoutContent(double width, double height)
            {
                mWidth = width;

                var viewFrame = new Rectangle(0, 0, width, height);
                AbsoluteLayout.SetLayoutBounds(BackgroundView, viewFrame);
                AbsoluteLayout.SetLayoutBounds(BackgroundCoverView, viewFrame);

                /*
                 * (ON) < A >-------------------->  < ICON >
                 * ( OFF )< A > ---------------->  < ICON >
                 */

                double marginHorz = 20;

                // The icon's right edge sits 20 from the row's right edge, centred vertically; for
                // width 375 and height 80 it lands at (345, 32.5).
                var iconFrame = new Rectangle(
                    width - marginHorz - IconSize.Width,
                    (height - IconSize.Height) / 2,
                    IconSize.Width, IconSize.Height);
                AbsoluteLayout.SetLayoutBounds(DisclosureIcon, iconFrame);

                // Text width measured by the platform service, used to right-align the caption.
                var caption = DependencyService.Get<IDependencyUtils>().GetMeasureText(Caption);

                double captionXabs = 0;
                // When connected, the caption ends 15 left of the icon; otherwise it moves right
                // into the icon's slot, where the icon is shown at opacity 0. With width 375 and
                // caption 60, x is 270 connected and 295 otherwise.
                if (mOwner.IsConnected) {
                    captionXabs = width - marginHorz - IconSize.Width - 15 - caption;
                } else {
                    captionXabs = width - marginHorz - caption;    
                }

                double captionYabs = 0;
                // iOS centres on a measured text height; other platforms use font size plus the
                // absolute font descent.
                if (Device.RuntimePlatform == Device.iOS) {
                    var captionHeight = DependencyService.Get<IDependencyUtils>().GetHeight2(Caption, width);
                    captionYabs = iconFrame.Center.Y - captionHeight / 2;
                } else {
                    double desent = Math.Abs(Caption.GetFontMetricDescent());
                    captionYabs = iconFrame.Center.Y - (Caption.FontSize + desent) / 2;
                }

                // Width gets 10 extra beyond the measured text; height is the font size.
                var captionFrame = new Rectangle(
                    captionXabs, 
                    captionYabs, 
                    caption + 10, 
                    Caption.FontSize);
                AbsoluteLayout.SetLayoutBounds(Caption, captionFrame);
            }

            /// <summary>
            /// Maps animation progress to the cover offset and the caption and icon opacities. The
            /// cover reaches its full width at position 1/1.4 ≈ 0.714, then eases out cubically.
            /// The caption fades in linearly from 2/7 ≈ 0.286 to 1. At 0.5 the cover input is 0.7
            /// and caption opacity is (0.5 − 0.286) × 1.4 ≈ 0.3.
            /// </summary>
            internal void SetTransitionAnimationPosition(double position)
            {
                /*
                 *  f(x) = x           (0 <= x <= 1)
                 *         1           (1 < x)
                 */
                double cover1ViewPos = 1.4;
                double caption1ViewPos = 2.0 / 7.0;
                double cover1FinalViewPos = 1.4;

                double cover1Pos = Math.Min(1, cover1ViewPos * position);
                cover1Pos = Easing.CubicOut.Ease(cover1Pos);
                // The offset scales with the cover's current width, so it is only meaningful after
                // layout.
                double cover1Offset = this.BackgroundCoverView.Width * cover1Pos;
                this.BackgroundCoverView.TranslationX = cover1Offset;

                double caption1Opacity = Math.Min(1, Math.Max(0, (position - caption1ViewPos) * cover1FinalViewPos));
                // When disconnected the caption is capped at 0.3 and the icon stays hidden.
                double captionOpacity = mOwner.IsConnected ? 1.0 : InactiveOpacity;
                this.Caption.Opacity = captionOpacity * caption1Opacity;

                double icon1Opacity = caption1Opacity * (mOwner.IsConnected ? 1 : 0);
                this.DisclosureIcon.Opacity = icon1Opacity;
            }
        }

        #endregion

    }
}
