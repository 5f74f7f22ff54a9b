/*
 * Shows a home-screen card with an alarm caption beside a watch image, and opens the alarm
 * settings page when it is tapped while the watch is connected. The constructor registers two
 * elements: a caption view flagged as behind the watch, and a transparent button flagged as in
 * front of it. LayoutContents places the watch and then both elements around the watch's vertical
 * centre. On appearing, InitTransitionAnimations registers animations that slide a black cover off
 * the caption and fade in the utility menu, and OnTransitionAnimationFinished sets their end
 * state. Connection is read from the watch provider on every IsConnected access, so button
 * enablement and caption styling follow the watch current at that moment.
 */
using System;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    class HomeUtilityCardQXMD5 : CardItem
    {
        const uint SWIPE_ANIM_DURATION = 600;
        /// <summary>
        /// PAGE_SHOW_ANIM_DURATION is also the divisor that turns the fixed 400 into the menu
        /// fade's end value in InitTransitionAnimations.
        /// </summary>
        const uint PAGE_SHOW_ANIM_DURATION = 700;
        const uint PAGE_HIDE_ANIM_DURATION = 300;

        readonly IWatchProvider mWatchProvider;

        /// <summary>
        /// True only when the provider's current watch is a ConnectingWatch. It is recomputed on
        /// each access, not cached.
        /// </summary>
        bool IsConnected => mWatchProvider.GetWatch() is ConnectingWatch;
        CaptionView mAlarmCaptionView;
        CasioCompoundControl mAlarmButton;

        public HomeUtilityCardQXMD5(IWatchProvider watchProvider)
            : base()
        {
            TabTitle = AppResources.utility_a;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            mWatchProvider = watchProvider;

            mAlarmCaptionView = new CaptionView(this);
            mAlarmCaptionView.Caption.AutomationId = "ATLabel_Alarm";
            mAlarmCaptionView.Caption.Text = AppResources.alarm_b;
            Elements.Add(new CardItemElement { View = mAlarmCaptionView, IsBehindWatch = true });

            // The button is transparent and sits in front of the caption, so it takes the taps
            // while the caption only draws.
            mAlarmButton = new CasioCompoundControl { AutomationId = "ATButton_Alarm", BackgroundColor = Color.Transparent};
            mAlarmButton.Clicked += MAlarmCaptionView_Clicked;
            Elements.Add(new CardItemElement { View = mAlarmButton, IsBehindWatch = false });
        }

        void MAlarmCaptionView_Clicked(object sender, EventArgs e)
        {
            // The button is disabled at appearing when not connected. This check also covers a
            // disconnect that happens after the card appeared.
            if (IsConnected)
            {
                AdobeAnalytics.AdobeMobileAnalytics tracking = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                tracking.ActionStartAlarmSeting(0);
                var newPage = new UtilityAlarmPage();
                View aBackgroundView = AppModel.CreateBackgroundView();
                CardNavigation.Owner.Navigation.Push(newPage, aBackgroundView);
            }
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            double w = CardNavigation.WatchView.BODY_WIDTH;
            double h = CardNavigation.WatchView.BODY_HEIGHT;

            double activeH = parentHeight - CasioViewConstants.STATUS_BAR_HEIGHT;
            // Puts the watch centre at 48% of the area below the status bar. For example, with
            // parentHeight 700 and a status bar of 20, activeH is 680 and the centre is 20 + 326.4
            // = 346.4.
            double bodyCenterY = CasioViewConstants.STATUS_BAR_HEIGHT + activeH * 0.48;

            // Centres the watch body horizontally at 15% of the parent width, so most of the row
            // to its right is free for the caption.
            WatchBounds = new Rectangle(parentWidth * 0.15 - w / 2, bodyCenterY - h / 2, w, h);

            // Alarm.
            var alarmBounds = new Rectangle(0, WatchBounds.Center.Y - 40, parentWidth, 80);
            // The caption is an 80-high, full-width strip centred on the watch centre.
            // LayoutContent runs immediately after, so the caption's inner layout uses these
            // dimensions.
            FindElement(mAlarmCaptionView).Bounds = alarmBounds;
            mAlarmCaptionView.LayoutContent(alarmBounds.Width, alarmBounds.Height);

            // The left edge is 10 left of the caption's X. The width parentWidth - X + 10 makes
            // the right edge land exactly on parentWidth, so the tap area spans the caption and
            // the icon.
            var alarmButtonBounds = new Rectangle(mAlarmCaptionView.Caption.X - 10, WatchBounds.Center.Y - 40, parentWidth - mAlarmCaptionView.Caption.X + 10, 80);
            FindElement(mAlarmButton).Bounds = alarmButtonBounds;
        }

        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);
            if (isPageTransition)
            {

                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
            // Enablement is re-evaluated on every appearing, whether or not it is a page
            // transition.
            mAlarmButton.IsEnabled = IsConnected;
        }

        protected override void DisposeItem()
        {
            mAlarmCaptionView = null;
            // Detaches the handler so the button no longer calls into this card after disposal.
            mAlarmButton.Clicked -= MAlarmCaptionView_Clicked;
            base.DisposeItem();
        }

        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            if (willAppear)
            {
                // Position 0 leaves the black cover over the gradient and the caption invisible,
                // so the first frame matches the animation's start.
                mAlarmCaptionView.SetTransitionAnimationPosition(0);
                mAlarmCaptionView.Opacity = 1;

                var anim = new CardAnimation(0, 1, p => {

                    mAlarmCaptionView.SetTransitionAnimationPosition(p);
                }, 0, 1);
                AddPageCardAnimation(anim);

                CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_UtilityTop);
                // With the default show duration of 700, the second argument is 400 / 700 ≈ 0.571.
                var animCasioMenu = new CardAnimation(0, 400.0 / PageShowAnimDuration, o => {

                    CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop, o);
                }, 0, 1);
                AddPageCardAnimation(animCasioMenu);
            }
            else
            {
                // Hiding only fades the caption's opacity from 1 to 0. The watch menu mode is not
                // changed here.
                var hideAnimation = new CardAnimation(0, 1, o => {

                    mAlarmCaptionView.Opacity = o;
                }, 1, 0);
                AddPageCardAnimation(hideAnimation);
            }
        }

        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            if (willAppear)
            {
                // Sets the same values the appear animations aim for, so the final look does not
                // depend on the last animation frame. It also switches the menu from fading to its
                // set mode.
                mAlarmCaptionView.SetTransitionAnimationPosition(1);
                mAlarmCaptionView.Opacity = 1;

                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
        }

        /// <summary>
        /// A layered absolute layout with, bottom to top, a gradient background, a black cover of
        /// equal size, the caption and the disclosure icon. Sliding the cover right reveals the
        /// gradient.
        /// </summary>
        class CaptionView : AbsoluteLayout
        {
            const double ICON_WIDTH = 10;
            const double ICON_HEIGHT = 15;
            const double INACTIVE_OPACITY = 0.3;

            HomeUtilityCardQXMD5 mOwner;
            double mWidth;

            internal CasioGradientView BackgroundView { get; private set; }
            internal BoxView BackgroundCoverView { get; private set; }
            internal CasioLabel Caption { get; private set; }
            internal CasioImage DisclosureIcon { get; private set; }

            public CaptionView(HomeUtilityCardQXMD5 owner)
            {
                mOwner = owner;

                CasioTheme theme = App.Model.AppTheme();

                // Horizontal gradient: transparent at the left edge, still fully transparent at
                // 0.34, and opaque from 0.8 to the right edge.
                BackgroundView = new CasioGradientView
                {
                    GradientDirection = CasioGradientView.Direction.Horizontal,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[] { Color.Transparent, Color.FromHex("#00303239"), Color.FromHex("#FF303239"), Color.FromHex("#FF303239") },
                    GradientPoints = new double[] { 0.0, 0.34, 0.8, 1.0 },
                };
                Children.Add(BackgroundView);

                BackgroundCoverView = new BoxView {BackgroundColor = Color.Black};
                Children.Add(BackgroundCoverView);

                Caption = new CasioLabel
                {
                    TextColor = theme.GetTextColor(AppTheme.COLOR_UTILITY_CHEVRON_BUTTON),
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontAttributes = FontAttributes.Italic | FontAttributes.Bold,
                    FontSize = 19,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Children.Add(Caption);

                DisclosureIcon = new CasioImage
                {
                    WidthRequest = ICON_WIDTH,
                    HeightRequest = ICON_HEIGHT,
                    Source = "cmn_cell_disclosure_indicator"
                };
                Children.Add(DisclosureIcon);
            }

            internal void LayoutContent(double width, double height)
            {
                IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

                mWidth = width;
                var bounds = new Rectangle(0, 0, width, height);

                AbsoluteLayout.SetLayoutFlags(BackgroundView, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(BackgroundView, bounds);

                AbsoluteLayout.SetLayoutFlags(BackgroundCoverView, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(BackgroundCoverView, bounds);

                // The icon is 20 in from the right edge and vertically centred. For width 375 and
                // height 80 it sits at (345, 32.5).
                var iconBounds = new Rectangle(width - 20 - ICON_WIDTH, (height - ICON_HEIGHT) / 2, ICON_WIDTH, ICON_HEIGHT);
                AbsoluteLayout.SetLayoutFlags(DisclosureIcon, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(DisclosureIcon, iconBounds);

                var captionWidth = utils.GetMeasureText(Caption);
                double captionLeft;
                // When connected, the caption ends before the icon with an extra ICON_HEIGHT gap.
                // Otherwise the icon is hidden and the caption shifts right into its space. For
                // width 375 and caption width 60, that gives 270 versus 295.
                if (mOwner.IsConnected)
                {
                    captionLeft = width - 20 - ICON_WIDTH - ICON_HEIGHT - captionWidth;
                }
                else
                {
                    captionLeft = width - 20 - captionWidth;
                }
                double captionTop;
                // On iOS the measured text height is centred on the icon's centre. Other platforms
                // centre FontSize plus the font descent instead.
                if (Device.RuntimePlatform == Device.iOS) {
                    captionTop = iconBounds.Center.Y - utils.GetHeight2(Caption, width) / 2;
                } else {
                    double descent = Caption.GetFontMetricDescent();
                    captionTop = iconBounds.Center.Y - (Caption.FontSize + descent)/ 2;
                }
                // The width adds ICON_WIDTH of slack beyond the measured text, and the height is
                // just the font size.
                var captionBounds = new Rectangle(captionLeft, captionTop, captionWidth + ICON_WIDTH, Caption.FontSize);
                AbsoluteLayout.SetLayoutFlags(Caption, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(Caption, captionBounds);
            }

            internal void SetTransitionAnimationPosition(double position)
            {
                // The cover moves 1.4 times faster than position, reaching its full width at
                // position 1 / 1.4 ≈ 0.714, with cubic-out easing.
                double p = Math.Min(1, 1.4 * position);
                p = Easing.CubicOut.Ease(p);
                BackgroundCoverView.TranslationX = BackgroundCoverView.Width * p;

                // The fade begins at position 2/7 ≈ 0.286 and reaches 1 exactly at position 1. At
                // position 0.5, the cover factor is 0.7 before easing and p2 is (0.5 - 0.286) *
                // 1.4 ≈ 0.3.
                double p2 = Math.Min(1, Math.Max(0, (position - 2 / 7.0) * 1.4));
                // Disconnected, the caption reaches only 0.3 opacity and the icon stays at 0.
                double opacity = mOwner.IsConnected ? p2 : INACTIVE_OPACITY * p2;
                Caption.Opacity = opacity;
                DisclosureIcon.Opacity = mOwner.IsConnected ? p2 : 0;
            }
        }
    }
}
