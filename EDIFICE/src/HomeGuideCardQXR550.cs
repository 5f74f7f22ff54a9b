/*
 * Builds the home card that shows the current watch's name, an instruction balloon with a pointer
 * image and a growing line, and a button that opens the guide. The constructor creates every view
 * and registers it as a card element. OnAppearingStarted fills the name and balloon text according
 * to the watch type. LayoutContents places everything relative to a watch body centred on the
 * card. InitTransitionAnimations stages staggered fades against PageShowAnimDuration,
 * OnTransitionAnimationFinished forces the end state, and DisposeItem unhooks the button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class HomeGuideCardQXR550 : CardItem
    {
        static readonly Color WATCH_NAME_TEXT_COLOR = Color.White;

        const double WATCH_NAME_TEXT_SIZE = 15;

        /// <summary>
        /// These are assigned to the base durations in the constructor; InitTransitionAnimations
        /// expresses its timings as fractions of PageShowAnimDuration.
        /// </summary>
        const uint SWIPE_ANIM_DURATION = 600;
        const uint PAGE_SHOW_ANIM_DURATION = 900;
        const uint PAGE_HIDE_ANIM_DURATION = 300;

        readonly GshockAppPage Owner;
        readonly IWatchProvider mWatchProvider;
        
        CasioLabel mWatchNameLabel;
        CasioBalloonView mBalloonView;
        CasioImage mPopPointer;
        CasioAnimatableImage mPopLine;
        HomeGuideUsageButton mShowGuideButton;

        IWatch Watch
        {
            // Asked of the provider on every access, so each read reflects whatever watch the
            // provider holds at that moment; null when there is no provider.
            get { return mWatchProvider != null ? mWatchProvider.GetWatch() : null; }
        }

        WatchView.WatchMode CurrentWatchMode
        {
            // Always the guide-top mode; it is used both to switch the watch view directly and to
            // fade into it.
            get { return WatchView.WatchMode.CasioMenu_GuideTop; }
        }

        public HomeGuideCardQXR550(GshockAppPage owner, IWatchProvider watchProvider)
        {
            Owner = owner;
            mWatchProvider = watchProvider;

            TabTitle = Resx.AppResources.guide_a;

            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            CasioTheme theme = App.Model.AppTheme();

            mWatchNameLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Nickname",
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                TextColor = WATCH_NAME_TEXT_COLOR,
                FontSize = WATCH_NAME_TEXT_SIZE,
                Text = "" // モデル名はバック処理後に変更
            };
            // Every view is wrapped in a CardItemElement here because LayoutContents later looks
            // up each element by its view through FindElement to set its bounds.
            Elements.Add( new CardItemElement() { View = mWatchNameLabel } );

            mBalloonView = new CasioBalloonView() {
                TitleAutomationID = "ATLabel_PopText1",
                MessageAutomationID = "ATLabel_PopDescription1"
            };
            Elements.Add(new CardItemElement() { View = mBalloonView });

            mPopPointer = new CasioImage() { Source = "cmn_figure_attention_connect" };
            Elements.Add(new CardItemElement() { View = mPopPointer });

            mPopLine = new CasioAnimatableImage(4, 135) { Source = "cmn_figure_attention_disconnect" };
            Elements.Add(new CardItemElement() { View = mPopLine });

            mShowGuideButton = new HomeGuideUsageButton(Resx.AppResources.view_guide)
            {
                AutomationId = "ATButton_Guide"
            };
            // Detached again in DisposeItem before the button reference is cleared.
            mShowGuideButton.Clicked += ShowGuideButton_Clicked;
            Elements.Add(new CardItemElement() { View = mShowGuideButton });
        }

        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // Only on a page transition is the watch view switched up front;
            // OnTransitionAnimationFinished applies the same mode again once the animation ends.
            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }

            string watchName = "";
            // Registered and connecting watches show their nickname, any other watch its short
            // model name, and no watch leaves the label empty.
            if (Watch != null)
            {
                if (Watch is RegisteredWatch) {
                    watchName = ((RegisteredWatch)Watch).NickName;
                } else if (Watch is ConnectingWatch) {
                    watchName = ((ConnectingWatch)Watch).NickName;
                } else {
                    watchName = WatchUtils.GetShortModelName(Watch.WatchModel);
                }
            }

            mWatchNameLabel.Text = watchName;

            string title, description;
            // Only a ConnectingWatch gets the cancel-connection text; every other case, null
            // included, gets the hold-to-connect text.
            if(Watch is ConnectingWatch)
            {
                title = Resx.AppResources.shortpress;
                description = Resx.AppResources.to_cancel_the_connection_please_press_connect_button;
            }
            else
            {
                title = Resx.AppResources.hold_2_s;
                description = Resx.AppResources.to_connect_the_watch_press_and_hold_r2;
            }
            mBalloonView.Title = title;
            mBalloonView.Message = description;
            // Called after both the title and the message are set.
            mBalloonView.UpdateLayout();

            // The tracked model value is the label text, so it is a nickname when one is shown and
            // empty when there is no watch.
            AdobeAnalytics.AdobeMobileAnalytics.Instance.TrackState(
                AdobeAnalytics.AdobeTrackState.WatchConnection, new Dictionary<string, string>
                {
                    { "app_watch_model", mWatchNameLabel.Text },
                });
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);
            
            double watchW = CardNavigation.WatchView.BODY_WIDTH;
            double watchH = CardNavigation.WatchView.BODY_HEIGHT;

            // The watch body is centred horizontally at half the card width and vertically at the
            // status bar plus 39% of the remaining content height. For example, a 20 status bar
            // and 620 content area give 600 × 0.39 = 234, so the centre is at 254.
            double bodyLeftMargin = parentWidth / 2;

            double contentHeight = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            double bodyTopMargin = CasioViewConstants.STATUS_BAR_HEIGHT + contentHeight * 0.39;

            // Offsets by half the body size so the rectangle is centred on that point.
            WatchBounds = new Rectangle(bodyLeftMargin - watchW / 2, bodyTopMargin - watchH / 2, watchW, watchH);

            // ウオッチ名称表示設定
            double nameLabelTop = CasioNavigationPage.ContentsAreaMargin.Top + 
                CasioViewConstants.STATUS_BAR_HEIGHT + 50;
            // The label spans the full width, and its height is the font size plus 10, which is 25
            // at size 15.
            FindElement(mWatchNameLabel).Bounds = new Rectangle(
                0, nameLabelTop, 
                parentWidth, mWatchNameLabel.FontSize + 10);

            // The balloon is 260 wide and centred on the body (−130), with its top 133 below the
            // body centre.
            Rectangle balloonBounds = new Rectangle(
                bodyLeftMargin - 130, bodyTopMargin + 133,
                260, 77);
            FindElement(mBalloonView).Bounds = balloonBounds;

            var lineWidth = mPopLine.DisplayingWidth;
            var lineHeight = mPopLine.DisplayingHeight;
            // Half the line width is subtracted from both x and y, so the line's top-left corner
            // sits up and to the left of the anchor point at the balloon's right edge minus 18,
            // and 64 below the body centre. With the balloon centred, that x is the body centre
            // plus 112.
            var lineOffset = lineWidth / 2;

            Rectangle popLineBounds = new Rectangle(
                balloonBounds.Right - 18 - lineOffset, 
                bodyTopMargin + 64 - lineOffset, 
                lineWidth, 
                lineHeight);

            FindElement(mPopLine).Bounds = popLineBounds;
            // The 55×55 pointer is centred exactly on the same anchor point as the line.
            FindElement(mPopPointer).Bounds = new Rectangle(
                balloonBounds.Right - 18 - 55 / 2.0, 
                bodyTopMargin + 64 - 55 / 2.0, 
                55, 55);

            bool is16_9Display = (App.ScreenType == App.AppScreenType.ScreenType16_9);

            double buttonW = mShowGuideButton.WidthRequest;
            double buttonH = mShowGuideButton.HeightRequest;
            double buttonX = (parentWidth - buttonW) / 2;
            // This is the button's top edge: the card height minus the tab bar, a 36 gap and the
            // button's own OffsetBottom.
            double buttonY = parentHeight
                - CardNavigationControl.TAB_HEIGHT
                - 36
                - mShowGuideButton.OffsetBottom;
            FindElement(mShowGuideButton).Bounds = new Rectangle(buttonX, buttonY, buttonW, buttonH);
        }
        
        protected override void DisposeItem()
        {
            mWatchNameLabel = null;
            mBalloonView = null;
            mPopPointer = null;
            mPopLine = null;

            // The handler is removed before the reference is nulled; base.DisposeItem runs last.
            mShowGuideButton.Clicked -= ShowGuideButton_Clicked;
            mShowGuideButton = null;

            base.DisposeItem();
        }

        public override void InitTransitionAnimations(bool aWillAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(aWillAppear, aAnimate);

            // All five views are listed here, including the pointer. OnTransitionAnimationFinished
            // lists the pointer separately.
            View[] viewArray = new View[]
            {
                mWatchNameLabel, mShowGuideButton, 
                mPopPointer, mPopLine, mBalloonView 
            };

            // Every view starts invisible. With PageShowAnimDuration 900, the menu, label and
            // button fade over 0–400, the pointer over 0–800, the line over 100–700, and the
            // balloon over 500–900, ending exactly at the end.
            if (aWillAppear)
            {
                foreach (View control in viewArray)
                {
                    control.Opacity = 0;
                }

                WatchView watchView = CardNavigation.WatchView;
                var casioMenuModeFadeInAnim = new CardAnimation(0, 400.0 / PageShowAnimDuration, (double o) =>
                {
                    watchView.FadeCasioMenuMode(CurrentWatchMode, o);
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(casioMenuModeFadeInAnim);

                var buttonFadeInAnim = new CardAnimation(0, 400.0 / PageShowAnimDuration, (double o) =>
                {
                    mWatchNameLabel.Opacity = o;
                    mShowGuideButton.Opacity = o;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(buttonFadeInAnim);

                // While connecting, the pointer gets no fade-in and stays at 0 opacity.
                if (!(Watch is ConnectingWatch))
                {
                    var pointerFadeInAnim = new CardAnimation(0, 800.0 / PageShowAnimDuration, (double o) =>
                    {
                        mPopPointer.Opacity = o;
                    }, 0, 1, Easing.Linear);
                    AddPageCardAnimation(pointerFadeInAnim);
                }

                var popLineFadeInAnim = new CardAnimation(100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, (double o) =>
                {
                    mPopLine.Opacity = o;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(popLineFadeInAnim);

                double popLineHeight = 72;
                // The clip is set to 10% of the height (7.2 of 72) before the animation starts. It
                // then grows to the full 72 with CubicOut easing, revealing the line from the top
                // down.
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, popLineHeight * 0.1);
                var popLineGrowthAnim = new CardAnimation(100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, (double h) =>
                {
                    var width = mPopLine.DisplayingWidth;
                    mPopLine.ClippingRect = new Rectangle(0, 0, width, h);
                }, 0.1 * popLineHeight, popLineHeight, Easing.CubicOut);
                AddPageCardAnimation(popLineGrowthAnim);

                var balloonFadeInAnim = new CardAnimation(500.0 / PageShowAnimDuration, 900.0 / PageShowAnimDuration, (double o) =>
                {
                    mBalloonView.Opacity = o;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(balloonFadeInAnim);
            }
            else
            {
                // Runs over the whole hide span. Math.Min keeps any view that is already dimmer
                // than the current value from brightening.
                var thisFadeOutAnim = new CardAnimation(0, 1.0, (double o) =>
                {
                    foreach (View view in viewArray)
                    {
                        view.Opacity = Math.Min(view.Opacity, o);
                    }
                }, 1, 0, Easing.Linear);
                AddPageCardAnimation(thisFadeOutAnim);
            }
        }

        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            // The pointer is left out here because its final opacity depends on the connection
            // state.
            View[] viewArray = new View[]
            {
                mWatchNameLabel,
                mShowGuideButton, mPopLine, mBalloonView
            };

            if (willAppear)
            {
                foreach (View control in viewArray)
                {
                    control.Opacity = 1;
                }
                var watch = Watch;
                var isConnecting = (watch is ConnectingWatch);
                mPopPointer.Opacity = (isConnecting ? 0 : 1);
                // Restores the full 72 clip and the menu mode in case the animation did not
                // deliver its final frame.
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, 72);
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }
            else
            {
                foreach (View control in viewArray)
                {
                    control.Opacity = 0;
                }
                mPopPointer.Opacity = 0;
            }
        }

        void ShowGuideButton_Clicked(object sender, EventArgs e)
        {
            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionShowGuide();

            // Analytics is logged first, then the guide category page for the current watch is
            // pushed onto the owner page's navigation.
            Owner.Navigation.Push(GuideCategoryPage.Create(Watch), AppModel.CreateBackgroundView(true));
        }
    }
}
