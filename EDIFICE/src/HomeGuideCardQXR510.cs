/*
 * Builds a home card that shows the watch's nickname, an instruction balloon with a pointer and a
 * line image, and a button that opens the guide category page. The constructor creates each view
 * once and registers it as a card element. LayoutContents places the views around a watch body
 * centered 39% of the way down the content area. OnAppearingStarted fills in the nickname and
 * balloon text from the current watch. InitTransitionAnimations fades the views in or out, and
 * OnTransitionAnimationFinished sets their final opacities; for a ConnectingWatch the balloon text
 * differs and the pointer and line stay hidden.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class HomeGuideCardQXR510 : CardItem
    {


        private static readonly Color WATCH_NAME_TEXT_COLOR = Color.White;
        private const double WATCH_NAME_TEXT_SIZE = 15;
        /// <summary>
        /// The show duration of 900 is the divisor for every fade window in
        /// InitTransitionAnimations, so changing it rescales the fractions those windows use.
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 900;
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        private readonly GshockAppPage Owner;
        /// <summary>
        /// Queried on every read of Watch, so the card reflects the provider's current watch rather
        /// than one captured at construction; a null provider makes Watch null.
        /// </summary>
        private readonly IWatchProvider mWatchProvider;
        private CasioLabel mWatchNameLabel;
        private CasioBalloonView mBalloonView;
        private CasioImage mPopPointer;
        private CasioAnimatableImage mPopLine;
        private HomeGuideUsageButton mShowGuideButton;

        private IWatch Watch
        {
            get { return mWatchProvider?.GetWatch(); }
        }

        /// <summary>
        /// Fixed mode used to switch, prepare and fade the watch view, so the view shows the same
        /// menu mode whether the card appears by transition or by animation.
        /// </summary>
        private WatchView.WatchMode CurrentWatchMode
        {
            get { return WatchView.WatchMode.CasioMenu_GuideTop; }
        }

        public HomeGuideCardQXR510(GshockAppPage owner, IWatchProvider watchProvider)
        {
            this.Owner = owner;
            this.mWatchProvider = watchProvider;
            TabTitle = Resx.AppResources.guide_a;
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            var theme = App.Model.AppTheme();

            // ニックネーム
            mWatchNameLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Nickname",
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                TextColor = WATCH_NAME_TEXT_COLOR,
                FontSize = WATCH_NAME_TEXT_SIZE,
                Text = "",
            };
            // Each view is added as an element so LayoutContents can look it up with FindElement
            // and set its bounds.
            Elements.Add(new CardItemElement() { View = mWatchNameLabel });



            // 黒吹き出し
            mBalloonView = new CasioBalloonView()
            {
                TitleAutomationID = "ATLabel_PopText1",
                MessageAutomationID = "ATLabel_PopDescription1"
            };
            Elements.Add(new CardItemElement() { View = mBalloonView });

            // 吹き出し流し用画像
            mPopPointer = new CasioImage()
            {
                Source = "cmn_figure_attention_connect"
            };
            Elements.Add(new CardItemElement() { View = mPopPointer });

            // 黒吹き出し吹き出し用画像
            mPopLine = new CasioAnimatableImage(4, 135)
            {
                Source = "cmn_figure_attention_disconnect"
            };
            Elements.Add(new CardItemElement() { View = mPopLine });


            // 基本ガイドボタン
            mShowGuideButton = new HomeGuideUsageButton(EDIFICE.Resx.AppResources.view_guide)
            {
                AutomationId = "ATButton_Guide"
            };

            // Detached again in DisposeItem so the button does not keep the card alive through its
            // event.
            mShowGuideButton.Clicked += ShowGuideButton_Clicked;
            Elements.Add(new CardItemElement() { View = mShowGuideButton });
            
        }



        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // Only a page transition switches the watch view mode here; other appearances leave
            // the mode as it is.
            if (isPageTransition)
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);

            // 腕時計の表示
            string nickname = "";

            // A registered or connecting watch shows its nickname, any other watch shows its short
            // model name, and with no watch the label is set to an empty string.
            if (Watch != null)
            {
                if (Watch is RegisteredWatch registeredWatch)
                {
                    nickname = registeredWatch.NickName;
                }
                else if(Watch is ConnectingWatch connectingWatch)
                {
                    nickname = connectingWatch.NickName;
                }
                else
                {
                    nickname = WatchUtils.GetShortModelName(Watch.WatchModel);
                }
            }
            mWatchNameLabel.Text = nickname;

            // A connecting watch gets only a message with a null title; every other case,
            // including no watch, gets a title plus the instruction to press the button on the
            // watch.
            string upperText = null;
            string lowerText;

            // 表示メッセージ
            if (Watch is ConnectingWatch)
            {
                lowerText = Resx.AppResources.if_the_watch_is_not_used_for_a_period_of_time;
            }
            else
            {
                upperText = Resx.AppResources.hold_2_s;
                lowerText = Resx.AppResources.to_connect_please_push_this_button_on_the_watch;
            }
            mBalloonView.Title = upperText;
            mBalloonView.Message = lowerText;
            // Called after both Title and Message are assigned, so the balloon lays out once with
            // the new pair of texts.
            mBalloonView.UpdateLayout();

            //イベントログ採取
            AdobeAnalytics.AdobeMobileAnalytics.Instance.TrackState(AdobeAnalytics.AdobeTrackState.OpeningEvidenceGuide,
                new System.Collections.Generic.Dictionary<string, string>
                {
                    { "app_watch_model", mWatchNameLabel.Text }
                }
            );
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            var watchBodySize = CardNavigation.WatchView.BODY_WIDTH;
            var watchBodyHeight = CardNavigation.WatchView.BODY_HEIGHT;
            var screenCenterX = parentWidth / 2d;
            var contentsHeight = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            // The watch center sits 39% down the content area below the status bar; for example, a
            // 600 content height and a 20 status bar give 20 + 234 = 254.
            var watchCenterY = CasioViewConstants.STATUS_BAR_HEIGHT + contentsHeight * 0.39;
            // Centers the watch body horizontally on the parent and vertically on watchCenterY.
            WatchBounds = new Rectangle(screenCenterX - watchBodySize / 2, watchCenterY - watchBodyHeight / 2, watchBodySize, watchBodyHeight);

            // The label spans the full width 50 below the top margin and status bar, and is its
            // font size plus 10 tall, so 25 at size 15.
            var nickNameLabelTop = CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT + 50;
            FindElement(mWatchNameLabel).Bounds = new Rectangle(0, nickNameLabelTop,
                parentWidth, mWatchNameLabel.FontSize + 10);

            var baloonMarginRight = 25;
            // The balloon is 260 wide and centered (left edge at center minus 130), 77 tall, and
            // starts 133 below the watch center.
            var baloonSize = new Rectangle(screenCenterX - 130, watchCenterY + 133, 260, 77);
            FindElement(mBalloonView).Bounds = baloonSize;
            var popLineW = mPopLine.DisplayingWidth;
            var popLineH = mPopLine.DisplayingHeight;
            var popLineR = popLineW / 2.0;
            // The line and the pointer share one center point, 25 in from the balloon's right edge
            // and 64 below the watch center; with the balloon's right edge at center plus 130, x
            // is center plus 105.
            var popLineBounds = new Rectangle(baloonSize.Right - baloonMarginRight - popLineR, watchCenterY + 64 - popLineR, popLineW, popLineH);
            FindElement(mPopLine).Bounds = popLineBounds;
            var popPointerSize = 55.0;
            // The pointer is a 55 square, so its origin is offset by 27.5 in each direction from
            // the shared center point.
            var popPointerBounds = new Rectangle(baloonSize.Right - baloonMarginRight - (popPointerSize / 2.0), watchCenterY + 64 - (popPointerSize / 2.0), popPointerSize, popPointerSize);
            FindElement(mPopPointer).Bounds = popPointerBounds;

            // 基本ガイドボタン
            var isIPhoneXOrXR = App.ScreenType == App.AppScreenType.ScreenType16_9;
            var buttonW = mShowGuideButton.WidthRequest;
            var buttonH = mShowGuideButton.HeightRequest;
            var buttonX = (parentWidth - buttonW) / 2;
            // The button is anchored from the bottom: tab height, plus 36, plus the button's
            // OffsetBottom above the parent's bottom edge, and centered horizontally.
            var buttonY = parentHeight - CardNavigationControl.TAB_HEIGHT - 36 - mShowGuideButton.OffsetBottom;
            FindElement(mShowGuideButton).Bounds = new Rectangle(buttonX, buttonY, buttonW, buttonH);
        }

        protected override void DisposeItem()
        {
            mWatchNameLabel = null;
            mBalloonView = null;
            mPopPointer = null;
            mPopLine = null;
            // The click handler is removed before the field is cleared, because once
            // mShowGuideButton is null the subscription can no longer be reached.
            mShowGuideButton.Clicked -= ShowGuideButton_Clicked;
            mShowGuideButton = null;
            base.DisposeItem();
        }

        /// <summary>
        /// Start and end values are fractions of PageShowAnimDuration. On appear, the watch view,
        /// label and button fade over 0 to 400 (0 to 0.44), the pointer over 0 to 800, the line
        /// over 100 to 700, and the balloon over 500 to 900 (0.56 to 1.0).
        /// </summary>
        public override void InitTransitionAnimations(bool aWillAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(aWillAppear, aAnimate);

            View[] views = {
                mWatchNameLabel,
                mShowGuideButton,
                mBalloonView,
            };

            if (aWillAppear)
            {
                foreach (View view in views)
                    view.Opacity = 0;
                mPopPointer.Opacity = 0;
                mPopLine.Opacity = 0;

                var watchView = CardNavigation.WatchView;
                // The watch view is prepared for the mode before its fade animation is queued, so
                // FadeCasioMenuMode runs against a prepared view.
                watchView.Prepare4Transition(CurrentWatchMode);
                CardAnimation watchViewAnim = new CardAnimation(0, 400 / (double)PageShowAnimDuration, (o) =>
                {
                    watchView.FadeCasioMenuMode(CurrentWatchMode, o);
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(watchViewAnim);


                var uiAnim = new CardAnimation(0, 400 / (double)PageShowAnimDuration, (o) =>
                  {
                      mWatchNameLabel.Opacity = o;
                      mShowGuideButton.Opacity = o;
                  }, 0, 1, Easing.Linear);
                AddPageCardAnimation(uiAnim);

                // Only a watch that is not connecting gets the pointer and line animations; a
                // connecting watch leaves both at the opacity 0 set above.
                if (!(Watch is ConnectingWatch))
                {
                    var popPointeAnim = new CardAnimation(0 / (double)PageShowAnimDuration, 800 / (double)PageShowAnimDuration, (o) =>
                   {
                       mPopPointer.Opacity = o;
                   }, 0, 1, Easing.Linear);
                    AddPageCardAnimation(popPointeAnim);

                    var popLineFadeAnim = new CardAnimation(100 / (double)PageShowAnimDuration, 700 / (double)PageShowAnimDuration, (o) =>
                    {
                        mPopLine.Opacity = o;
                    }, 0, 1, Easing.Linear);
                    AddPageCardAnimation(popLineFadeAnim);

                    // クリッピングアニメーション
                    var popLineH = 72.0d;
                    // The clip starts at 10% of 72 (7.2) and grows to 72 with CubicOut, so the
                    // line is shown from the top downward while it fades in.
                    mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, popLineH * 0.1);
                    var popLineAnim = new CardAnimation(100 / (double)PageShowAnimDuration, 700 / (double)PageShowAnimDuration, (h) =>
                      {
                          mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, h);
                      }, popLineH * 0.1, popLineH, Easing.CubicOut);
                    AddPageCardAnimation(popLineAnim);
                }


                var balloonAnim = new CardAnimation(500 / (double)PageShowAnimDuration, 900 / (double)PageShowAnimDuration, (o) =>
                {
                    mBalloonView.Opacity = o;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(balloonAnim);
            }
            else
            {
                // On disappear, everything fades from 1 to 0 over the whole window; Math.Min keeps
                // a view that is already dimmer from brightening back up to the animated value.
                var uiAnim = new CardAnimation(0, 1, (o) =>
                {
                    foreach (View view in views)
                        view.Opacity = System.Math.Min(view.Opacity, o);
                    mPopPointer.Opacity = System.Math.Min(mPopPointer.Opacity, o);
                    mPopLine.Opacity = System.Math.Min(mPopLine.Opacity, o);
                }, 1, 0, Easing.Linear);
                AddPageCardAnimation(uiAnim);
            }
        }
        /// <summary>
        /// Sets the final opacities directly, so the end state holds whatever point the animations
        /// reached.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            View[] views = {
                mWatchNameLabel,
                mShowGuideButton,
                mBalloonView,
            };

            if (willAppear)
            {
                foreach (View view in views)
                    view.Opacity = 1;

                if (Watch is ConnectingWatch)
                {
                    mPopPointer.Opacity = 0;
                    mPopLine.Opacity = 0;
                }
                else
                {
                    mPopPointer.Opacity = 1;
                    mPopLine.Opacity = 1;
                    // Resets the clip to the full 72 height so the line is shown in full once the
                    // transition ends.
                    mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, 72.0);
                }

                // Puts the watch view into the guide menu mode after appearing, matching the mode
                // that was faded in.
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }
            else
            {
                foreach (View view in views)
                    view.Opacity = 0;
                mPopPointer.Opacity = 0;
                mPopLine.Opacity = 0;
            }
        }



        private void ShowGuideButton_Clicked(object sender, EventArgs e)
        {
            //イベントログ採取（基本ガイドボタンの押下）
            AdobeAnalytics.AdobeMobileAnalytics.Instance.ActionShowGuide();

            // Pushes the guide category page for the watch read at click time, together with a
            // newly created background view.
            Owner.Navigation.Push(GuideCategoryPage.Create(Watch), AppModel.CreateBackgroundView(isCreateView: true));
        }
    }
}
