/*
 * Builds a home card with two rows, alarm and timer. Each row is an InfoView drawn behind the
 * watch, with a transparent CasioButton laid over its caption. The row and its button both open
 * the matching utility page, but only while the watch provider returns a ConnectingWatch.
 * LayoutContents places the watch, stacks the rows around its vertical centre and sizes the
 * buttons from the row's caption and icon. The transition hooks slide the rows in or fade them
 * out, and OnTransitionAnimationFinished sets the end state. Connection state is read fresh at
 * each use, so captions, icons and button enablement follow it only when layout, appearing or
 * animation runs.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class HomeUtilityCardQXN900 : CardItem
    {
        readonly IWatchProvider mWatchProvider;

        InfoView mAlarmInfoView;
        InfoView mTimerInfoView;
        CasioButton mAlarmInfoButton;
        CasioButton mTimerInfoButton;

        /// <summary>
        /// Checks the provider's current watch on every access instead of caching it. Both the card
        /// and its InfoViews therefore see the state at the moment of the call.
        /// </summary>
        bool IsConnected
        {
            get
            {
                return mWatchProvider.GetWatch() is ConnectingWatch;
            }
        }

        public HomeUtilityCardQXN900(IWatchProvider watchProvider)
        {
            TabTitle = EDIFICE.Resx.AppResources.utility_a;

            SwipeAnimDuration = 600;
            PageShowAnimDuration = 700;
            PageHideAnimDuration = 300;

            mWatchProvider = watchProvider;

            // Each row is added with IsBehindWatch set, while the two buttons added later are not.
            mAlarmInfoView = new InfoView(this);
            mAlarmInfoView.Caption.AutomationId = "ATLabel_Alarm";
            mAlarmInfoView.Caption.Text = EDIFICE.Resx.AppResources.alarm_b;
            mAlarmInfoView.Clicked += MAlarmInfoView_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoView,
                IsBehindWatch = true,
            });
           
            mTimerInfoView = new InfoView(this);
            mTimerInfoView.Caption.AutomationId = "ATLabel_Timer";
            mTimerInfoView.Caption.Text = EDIFICE.Resx.AppResources.timer_b;
            mTimerInfoView.Clicked += MTimerInfoView_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mTimerInfoView,
                IsBehindWatch = true,
            });


            // The transparent buttons share the rows' click handlers. They get their size only
            // from LayoutContents.
            mAlarmInfoButton = new CasioButton() { BackgroundColor = Color.Transparent };
            mAlarmInfoButton.Clicked += MAlarmInfoView_Clicked;

            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoButton,
            });

            mTimerInfoButton = new CasioButton() { BackgroundColor = Color.Transparent };
            mTimerInfoButton.Clicked += MTimerInfoView_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mTimerInfoButton,
            });
        }

        /// <summary>
        /// Does nothing unless connected. Otherwise it pushes a new alarm list page on every click,
        /// with a background view from AppModel.
        /// </summary>
        void MAlarmInfoView_Clicked(object sender, EventArgs e)
        {
            if (IsConnected)
            {
                var page = new UtilityAlarmListPage();
                CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
            }
        }

        /// <summary>
        /// Does nothing unless connected. Otherwise it pushes a new timer page on every click, in
        /// the same way as the alarm handler.
        /// </summary>
        void MTimerInfoView_Clicked(object sender, EventArgs e)
        {
            if (IsConnected)
            {
                var page = new UtilityTimerHMSPage();
                CardNavigation.Owner.Navigation.Push(page, AppModel.CreateBackgroundView(true));
            }
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            // The watch's vertical position comes from the app navigation's contents area height,
            // not from parentHeight.
            var navHeight = App.Model.Navigation.ContentsArea.Height;

            base.LayoutContents(parentWidth, parentHeight);

            var watchWidth = CardNavigation.WATCH_WIDTH;
            var watchHeight = CardNavigation.WATCH_HEIGHT;

            // Centres the watch at 15% of parentWidth and 48% of navHeight. For example, with
            // parentWidth 400 the watch centre X is 60.
            WatchBounds = new Rectangle(
                parentWidth * 0.15f - watchWidth / 2,
                navHeight * 0.48 - watchHeight / 2,
                watchWidth,
                watchHeight
            );

            // Rows are 80 high with a 3 gap, split evenly around the watch centre. With centre Y
            // 300, the alarm row spans 218.5 to 298.5 and the timer row spans 301.5 to 381.5.
            double spacing = 3;
            var alarmBounds = new Rectangle(
                0,
                WatchBounds.Center.Y - 80 - spacing / 2,
                parentWidth,
                80
            );

            FindElement(mAlarmInfoView).Bounds = alarmBounds;
            mAlarmInfoView.LayoutContent(alarmBounds.Width, alarmBounds.Height);

            // Pads the caption by 10 on each side. The width adds the caption width, the icon's X
            // and the icon width. Only Y adds the row's offset, because the row's X is 0.
            var alarmInfoButtonBounds = new Rectangle(
                mAlarmInfoView.Caption.X - 10,
                alarmBounds.Y + mAlarmInfoView.Caption.Y - 10,
                mAlarmInfoView.Caption.Width + mAlarmInfoView.DisclosureIcon.X + mAlarmInfoView.DisclosureIcon.Width + 20,
                mAlarmInfoView.Caption.Height + 20
            );

            FindElement(mAlarmInfoButton).Bounds = alarmInfoButtonBounds;


            var timerBounds = alarmBounds.Offset(
                0,
                alarmBounds.Height + spacing
            );

            FindElement(mTimerInfoView).Bounds = timerBounds;
            mTimerInfoView.LayoutContent(timerBounds.Width, timerBounds.Height);


            // Shifts the alarm button down by one row step, so the timer button copies the alarm
            // button's size instead of measuring the timer caption.
            var timerInfoButtonBounds = alarmInfoButtonBounds.Offset(
                0,
                alarmBounds.Height + spacing
            );

            FindElement(mTimerInfoButton).Bounds = timerInfoButtonBounds;
        }

        /// <summary>
        /// Changes the watch menu mode only during a page transition. Button enablement is
        /// refreshed on every appearance.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }

            mAlarmInfoButton.IsEnabled = IsConnected;
            mTimerInfoButton.IsEnabled = IsConnected;
        }

        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            if (willAppear)
            {
                // Resets the rows to the start of the slide and to full opacity, since an earlier
                // hide animation may have left their opacity at 0.
                mAlarmInfoView.SetTransitionAnimationPosition(0);
                mTimerInfoView.SetTransitionAnimationPosition(0);
                mAlarmInfoView.Opacity = 1;
                mTimerInfoView.Opacity = 1;

                var infoAnimation = new CardAnimation(0, 1,
                    (p) =>
                    {
                        // Pushes the same progress value to both rows so they animate together.
                        mAlarmInfoView.SetTransitionAnimationPosition(p);
                        mTimerInfoView.SetTransitionAnimationPosition(p);
                    },
                    0, 1
                );
                AddPageCardAnimation(infoAnimation);

                // Prepares the watch for the utility menu mode before the fade animation below
                // drives it.
                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_UtilityTop);

                // The second argument scales with PageShowAnimDuration. With 700 it is 400/700,
                // about 0.571.
                var watchAnimation = new CardAnimation(0, 400.0 / PageShowAnimDuration,
                    (f) =>
                    {
                        CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop, f);
                    },
                    0, 1
                );
                AddPageCardAnimation(watchAnimation);
            }
            else
            {
                var hideAnimation = new CardAnimation(0, 1,
                    (f) =>
                    {
                        // Writes the animated value straight into both rows' opacity. The range
                        // given is 1 to 0.
                        mAlarmInfoView.Opacity = f;
                        mTimerInfoView.Opacity = f;
                    },
                    1, 0
                );
                AddPageCardAnimation(hideAnimation);
            }
        }

        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            // On appear, this snaps the rows to their final position and full opacity and sets the
            // watch mode, so the end state does not depend on the last animation frame. On hide it
            // adds nothing.
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                mAlarmInfoView.SetTransitionAnimationPosition(1);
                mTimerInfoView.SetTransitionAnimationPosition(1);
                mAlarmInfoView.Opacity = 1;
                mTimerInfoView.Opacity = 1;
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
        }

        /// <summary>
        /// A row made of a gradient background, a black cover over it, a caption and a disclosure
        /// icon. During a transition the cover slides right to reveal the gradient.
        /// </summary>
        class InfoView : AbsoluteLayout
        {
            static readonly Size IconSize = new Size(10, 15);
            static readonly double InactiveOpacity = 0.3;

            readonly HomeUtilityCardQXN900 mOwner;
            double mWidth;

            internal event EventHandler Clicked;

            internal CasioGradientView BackgroundView { get; private set; }
            internal BoxView BackgroundCoverView { get; private set; }
            internal CasioLabel Caption { get; private set; }
            internal CasioImage DisclosureIcon { get; private set; }

            public InfoView(HomeUtilityCardQXN900 owner)
            {
                mOwner = owner;
                
                var appTheme = App.Model.AppTheme();

                BackgroundView = new CasioGradientView {
                    GradientDirection = CasioGradientView.Direction.Horizontal,
                    GradientMultiColorMode = true,
                    
                    GradientColors = new []{ Color.Transparent, Color.FromHex("#00303239"), Color.FromHex("#FF303239"), Color.FromHex("#FF303239") },
                    GradientPoints = new double[] { 0.0, 0.34, 0.8, 1.0 },
                };
                Children.Add(BackgroundView);

                // Uses the same bounds as the background. SetTransitionAnimationPosition moves it
                // right by its own width.
                BackgroundCoverView = new BoxView() { BackgroundColor = Color.Black };
                Children.Add(BackgroundCoverView);

                Caption = new CasioLabel()
                {
                    TextColor = appTheme.GetTextColor(AppTheme.COLOR_UTILITY_CHEVRON_BUTTON),
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                    FontSize = 19,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Children.Add(Caption);

                DisclosureIcon = new CasioImage()
                {
                    WidthRequest = IconSize.Width,
                    HeightRequest = IconSize.Height,
                    Source = "cmn_cell_disclosure_indicator"
                };
                Children.Add(DisclosureIcon);
            }

            internal void LayoutContent(double width, double height)
            {
                mWidth = width;

                var layoutBounds = new Rectangle(0, 0, width, height);
                SetLayoutBounds(BackgroundView, layoutBounds);
                SetLayoutBounds(BackgroundCoverView, layoutBounds);

                var leftMargin = 20;
                // Right-aligns the icon 20 from the edge and centres it vertically. For example, a
                // 400 by 80 row puts it at (370, 32.5).
                var iconBounds = new Rectangle(width - leftMargin - IconSize.Width, (height - IconSize.Height) / 2, IconSize.Width, IconSize.Height);
                SetLayoutBounds(DisclosureIcon, iconBounds);

                var caption_width = DependencyService.Get<IDependencyUtils>().GetMeasureText(Caption);
                double x;

                // When connected, the caption ends 15 left of the icon. Otherwise it ends at the
                // margin, since the icon is hidden. For example, with width 400 and caption width
                // 60, x is 295 when connected and 320 otherwise.
                if (mOwner.IsConnected)
                {
                    x = width - leftMargin - IconSize.Width - 15 - caption_width;
                }
                else
                {
                    x = width - leftMargin - caption_width;
                }

                double y;
                Rectangle captionBounds;

                // iOS measures the caption height at the full row width, while other platforms use
                // font size plus the absolute descent. Both cases give bounds FontSize high and 10
                // wider than the measured text.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    double captionHeight = DependencyService.Get<IDependencyUtils>().GetHeight2(Caption, width);
                    y = iconBounds.Center.Y - captionHeight / 2;
                    captionBounds = new Rectangle(x, y, caption_width + 10, Caption.FontSize);
                } 
                else
                {
                    double fontMetricDescent = Math.Abs(Caption.GetFontMetricDescent());
                    double captionHeight = Caption.FontSize + fontMetricDescent;
                    y = iconBounds.Center.Y - captionHeight / 2;
                    captionBounds = new Rectangle(x, y, caption_width + 10, Caption.FontSize);
                }

                SetLayoutBounds(Caption, captionBounds);
            }

            /// <summary>
            /// Expects position from 0 to 1. The cover's progress is min(1, 1.4·p) eased with
            /// CubicOut, so it reaches the end at p ≈ 0.714.
            /// </summary>
            internal void SetTransitionAnimationPosition(double position)
            {
                var cover1ViewPos = 1.4;

                var caption1ViewPos = 4 / 14.0;
                var cover1FinalViewPos = 14 / 10.0;

                var cover1Pos = Math.Min(1.0, cover1ViewPos * position);
                cover1Pos = Easing.CubicOut.Ease(cover1Pos);

                BackgroundCoverView.TranslationX = BackgroundCoverView.Width * cover1Pos;

                // Opacity is clamp((p − 4/14) × 1.4). It stays 0 until p ≈ 0.286 and reaches
                // exactly 1 at p = 1. For example, p = 0.5 gives 0.3.
                var caption1Opacity = Math.Min(1.0, Math.Max(0.0, (position - caption1ViewPos) * cover1FinalViewPos));

                // When disconnected, the caption is scaled to 0.3 and the icon is fully hidden.
                var baseOpacity = mOwner.IsConnected ? 1 : InactiveOpacity;
                Caption.Opacity = baseOpacity * caption1Opacity;

                var iconOpacity = mOwner.IsConnected ? 1 : 0;
                DisclosureIcon.Opacity = iconOpacity * caption1Opacity;
            }
        }
    }
}
