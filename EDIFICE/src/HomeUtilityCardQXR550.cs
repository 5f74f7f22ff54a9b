/*
 * Shows the utility home card: an alarm panel drawn behind the watch image and a transparent
 * button over it that opens the alarm page. LayoutContents places the watch at 15% of the width
 * and centers the 80-high panel on the watch's center. OnAppearingStarted treats only a
 * ConnectingWatch from the provider as having data; that choice sets the panel's dimmed state,
 * enables or disables the button and lays the caption out again. The transition methods drive the
 * panel's cover slide and caption fade through SetTransitionAnimationPosition, and
 * OnTransitionAnimationFinished sets the final state directly.
 */
namespace EDIFICE
{
    using CasioEventLogger;
    using CASIO_Lib;
    using CASIO_UI_Kit;
    using Xamarin.Forms;

    internal class HomeUtilityCardQXR550 : CardItem
    {
        /// <summary>
        /// Children are added back to front, so the black cover sits over the gradient, and the
        /// caption and chevron sit above both.
        /// </summary>
        class InfoView : AbsoluteLayout
        {
            internal string CaptionAutomationId
            {
                get { return mCaption.AutomationId; }
                set { mCaption.AutomationId = value; }
            }
            internal string CaptionText
            {
                get { return mCaption.Text; }
                set { mCaption.Text = value; }
            }
            /// <summary>
            /// Setting this resets opacities to full via SetFadeAnimation(1.0), which dims the
            /// caption to 0.3 and hides the chevron when there is no data. It does not move the
            /// caption, so LayoutContent must run afterwards to apply the no-data caption position.
            /// </summary>
            internal bool IsNoData
            {
                get { return mIsNoData; }
                set
                {
                    mIsNoData = value;
                    SetFadeAnimation(1.0);
                }
            }
            internal double TouchOffsetX
            {
                // Reads the caption's current X, so it is only meaningful after the caption has
                // been laid out. It returns a point 10 to the left of the caption's left edge.
                get { return mCaption.X - LEFT_MARGIN; }
            }

            private const double LEFT_MARGIN = 10.0;

            private const double CHEVRON_WIDTH = 10.0;
            private const double CHEVRON_HEIGHT = 15.0;
            private const double DIMMED_OPACITY = 0.3;

            CasioGradientView mBackground;
            BoxView mBackgroundCover;
            CasioLabel mCaption;
            CasioImage mChevron;

            /// <summary>
            /// Starts true, so the caption is dimmed and the chevron hidden until
            /// OnAppearingStarted decides the state.
            /// </summary>
            bool mIsNoData = true;

            public InfoView()
            {
                CasioTheme theme = App.Model.AppTheme();

                mBackground = new CasioGradientView
                {
                    GradientDirection = CasioGradientView.Direction.Horizontal,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[] {
                        Color.Transparent,
					    Color.FromHex("#00303239"),
					    Color.FromHex("#FF303239"),
					    Color.FromHex("#FF303239")
                    },
                    GradientPoints = new double[] { 0.0, 0.34, 0.8, 1.0 }
                };
                Children.Add(mBackground);
                mBackgroundCover = new BoxView
                {
                    BackgroundColor = Color.Black
                };
                Children.Add(mBackgroundCover);
                mCaption = new CasioLabel
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    TextColor = theme.GetTextColor(AppTheme.COLOR_UTILITY_CHEVRON_BUTTON),
                    FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                    FontSize = 19.0
                };
                Children.Add(mCaption);
                mChevron = new CasioImage
                {
                    Source = "cmn_cell_disclosure_indicator",
                    WidthRequest = CHEVRON_WIDTH,
                    HeightRequest = CHEVRON_HEIGHT
                };
                Children.Add(mChevron);
            }

            /// <summary>
            /// Every child uses absolute bounds (flags None). The gradient and the black cover both
            /// fill the whole panel.
            /// </summary>
            internal void LayoutContent(double width, double height)
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance);

                Rectangle frame = new Rectangle(0, 0, width, height);
                AbsoluteLayout.SetLayoutFlags(mBackground, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mBackground, frame);
                AbsoluteLayout.SetLayoutFlags(mBackgroundCover, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mBackgroundCover, frame);

                // The chevron sits 20 from the right edge and is centered vertically. For width
                // 375 and height 80 that gives x 345 and y 32.5.
                double chevronX = width - 20.0 - CHEVRON_WIDTH;
                double chevronY = (height - CHEVRON_HEIGHT) / 2.0;
                Rectangle chevronBounds = new Rectangle(chevronX, chevronY, CHEVRON_WIDTH, CHEVRON_HEIGHT);
                AbsoluteLayout.SetLayoutFlags(mChevron, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mChevron, chevronBounds);

                // caption label
                double captionWidth = utils.GetMeasureText(mCaption);
                double captionX;
                // With no data the chevron is hidden, so the caption moves right to sit 20 from
                // the edge. Otherwise it also leaves room for the chevron plus a 15 gap. For width
                // 375 and caption width 60, that is 295 versus 270.
                if (mIsNoData)
                {
                    captionX = width - 20.0 - captionWidth;
                }
                else
                {
                    captionX = width - 20.0 - CHEVRON_WIDTH - CHEVRON_HEIGHT - captionWidth;
                }

                double captionY;
                // On iOS the caption is centered on the chevron using its measured height.
                // Elsewhere it uses font size plus font descent.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    captionY = chevronBounds.Center.Y - utils.GetHeight2(mCaption, width) / 2.0;
                }
                else
                {
                    double descent = mCaption.GetFontMetricDescent();
                    captionY = chevronBounds.Center.Y - (mCaption.FontSize + descent) / 2.0;
                }
                // The width is padded by the chevron width, and the height is just the font size.
                Rectangle captionBounds = new Rectangle(captionX, captionY, captionWidth + CHEVRON_WIDTH, mCaption.FontSize);
                AbsoluteLayout.SetLayoutFlags(mCaption, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mCaption, captionBounds);
            }

            internal void SetTransitionAnimationPosition(double position)
            {
                // The cover reaches full travel at position 1/1.4 (about 0.714), eased with
                // CubicOut, and slides right by its own width to reveal the gradient. The fade
                // stays 0 until 0.2857 and rises linearly to exactly 1.0 at position 1.0. At
                // position 0.5, the cover input is 0.7 before easing and the fade is 0.3.
                double cover = System.Math.Min(1.0, 1.4 * position);
                cover = Easing.CubicOut.Ease(cover);
                mBackgroundCover.TranslationX = mBackgroundCover.Width * cover;
                double fadeout = System.Math.Min(1.0, System.Math.Max(0, (position - 0.2857142857142857) * 1.4));
                SetFadeAnimation(fadeout);
            }

            /// <summary>
            /// Scales the caption and chevron by aOpacity. In the no-data state the caption is
            /// capped at 0.3 times aOpacity and the chevron stays invisible.
            /// </summary>
            internal void SetFadeAnimation(double aOpacity)
            {
                if (mIsNoData)
                {
                    mCaption.Opacity = DIMMED_OPACITY * aOpacity;
                    mChevron.Opacity = 0.0;
                }
                else
                {
                    mCaption.Opacity = aOpacity;
                    mChevron.Opacity = aOpacity;
                }
            }
        }

        #region Fields

        const uint SWIPE_ANIM_DURATION = 600;
        const uint PAGE_SHOW_ANIM_DURATION = 700;
        const uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// The panel top is placed at the watch center minus 40, half of this height, so the panel
        /// is centered on the watch.
        /// </summary>
        const double PANEL_HEIGHT = 80.0;

        private readonly IWatchProvider mWatchProvider;
        private InfoView mAlarmInfoView;
        private CasioCompoundControl mAlarmButton;

        #endregion

        #region Constructors

        /// <summary>
        /// The info view is registered as behind the watch. The button is in front of it, so it
        /// receives taps over the panel.
        /// </summary>
        public HomeUtilityCardQXR550(IWatchProvider watchProvider)
        {
            mWatchProvider = watchProvider;
            TabTitle = EDIFICE.Resx.AppResources.utility_a;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            mAlarmInfoView = new InfoView
            {
                CaptionAutomationId = "ATLabel_Alarm",
                CaptionText = EDIFICE.Resx.AppResources.alarm_b
            };
            Elements.Add(new CardItemElement
            {
                View = mAlarmInfoView,
                IsBehindWatch = true
            });

            mAlarmButton = new CasioCompoundControl();
            mAlarmButton.AutomationId = "ATButton_Alarm";
            mAlarmButton.BackgroundColor = Color.Transparent;
            mAlarmButton.Clicked += MAlarmInfoView_Clicked;
            Elements.Add(new CardItemElement
            {
                View = mAlarmButton,
                IsBehindWatch = false
            });
        }

        #endregion

        #region event handler
        /// <summary>
        /// Records the alarm-setting analytics action, then pushes a new alarm page with a
        /// background view.
        /// </summary>
        private void MAlarmInfoView_Clicked(object sender, System.EventArgs e)
        {
            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionStartAlarmSeting(0);

            UtilityAlarmPage utilityAlarmPage = new UtilityAlarmPage();
            View background = AppModel.CreateBackgroundView(true);
            CardNavigation.Owner.Navigation.Push(utilityAlarmPage, background);
        }
        #endregion

        #region Methods

        /// <summary>
        /// The watch body is centered at 15% of the width and at 48% of the height below the status
        /// bar. For a width of 375, its center x is 56.25.
        /// </summary>
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            double bottomHeight = parentHeight - CasioViewConstants.STATUS_BAR_HEIGHT;
            double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
            double watchX = parentWidth * 0.15;
            double watchY = CasioViewConstants.STATUS_BAR_HEIGHT + bottomHeight * 0.48;
            WatchBounds = new Rectangle(watchX - (watchWidth / 2.0), watchY - (watchHeight / 2.0), watchWidth, watchHeight);

            Rectangle infoViewBounds = new Rectangle(0, WatchBounds.Center.Y - 40, parentWidth, PANEL_HEIGHT);
            FindElement(mAlarmInfoView).Bounds = infoViewBounds;
            // The panel is laid out here so the caption position is set before TouchOffsetX is
            // read below.
            mAlarmInfoView.LayoutContent(infoViewBounds.Width, infoViewBounds.Height);

            // The touch area runs from just left of the caption to the right edge and shares the
            // panel's vertical span. The watch area to the left is therefore not covered.
            Rectangle touchBounds = new Rectangle(mAlarmInfoView.TouchOffsetX, WatchBounds.Center.Y - 40, parentWidth - mAlarmInfoView.TouchOffsetX, PANEL_HEIGHT);
            FindElement(mAlarmButton).Bounds = touchBounds;
        }

        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }

            // Only a ConnectingWatch enables the alarm button. Any other result, including the
            // no-data case, disables it and dims the panel.
            IWatch watch = mWatchProvider.GetWatch();
            if (watch is ConnectingWatch)
            {
                mAlarmInfoView.IsNoData = false;
                mAlarmButton.IsEnabled = true;
            }
            else
            {
                mAlarmInfoView.IsNoData = true;
                mAlarmButton.IsEnabled = false;
            }

            // The caption is laid out again because its X depends on IsNoData, which was just
            // changed. This uses the content area width rather than a layout parameter.
            mAlarmInfoView.LayoutContent(App.Model.Navigation.ContentsArea.Width, PANEL_HEIGHT);
        }

        /// <summary>
        /// The click handler is unsubscribed before base cleanup.
        /// </summary>
        protected override void DisposeItem()
        {
            mAlarmInfoView = null;
            mAlarmButton.Clicked -= MAlarmInfoView_Clicked;
            base.DisposeItem();
        }

        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            if (willAppear)
            {
                // Position 0 leaves the cover unmoved over the panel and the caption and chevron
                // fully transparent, so the show animation starts from a blank panel.
                mAlarmInfoView.SetTransitionAnimationPosition(0.0);
                mAlarmInfoView.Opacity = 1.0;
                CardAnimation infoAnimation = new CardAnimation(0.0, 1.0, (p) => mAlarmInfoView.SetTransitionAnimationPosition(p), 0, 1.0);
                AddPageCardAnimation(infoAnimation);

                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_UtilityTop);
                // 400.0 / 700 is about 0.571, and it is used as the end of the watch fade's range.
                // The info animation, by contrast, runs to 1.0.
                double watchDuration = 400.0 / PageShowAnimDuration;
                CardAnimation watchAnimation = new CardAnimation(0.0, watchDuration, (o) => CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop, o), 0, 1.0);
                AddPageCardAnimation(watchAnimation);
            }
            else
            {
                // Hiding simply fades the whole info view from 1 to 0, without using the cover.
                CardAnimation hideAnimation = new CardAnimation(0.0, 1.0, (o) => mAlarmInfoView.Opacity = o, 1.0, 0.0);
                AddPageCardAnimation(hideAnimation);
            }
        }

        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                // Sets the end state directly: the cover is slid fully away, the caption and
                // chevron are at full or dimmed opacity, and the watch's utility menu mode is
                // applied.
                mAlarmInfoView.SetTransitionAnimationPosition(1.0);
                mAlarmInfoView.Opacity = 1.0;
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
        }
        #endregion
    }
}
