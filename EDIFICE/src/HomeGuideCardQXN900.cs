/*
 * Builds a home-screen card with the watch nickname, a button that opens the guide, and a balloon
 * whose pointer and line mark the watch button to press. The constructor creates the five views
 * and registers them as card elements. LayoutContents finds each element and places it around a
 * centre line at 39% of the content height. InitTransitionAnimations schedules fades as fractions
 * of PageShowAnimDuration, and OnTransitionAnimationFinished forces the end state whether or not
 * those fades completed. OnAppearingStarted sets the texts by watch type and reports the shown
 * name to analytics. The pointer is hidden whenever the current watch is a ConnectingWatch.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using CASIO_UI_Kit;
using AdobeAnalytics;
using EDIFICE.Resx;
using CASIO_Lib;

namespace EDIFICE
{
    internal class HomeGuideCardQXN900 : CardItem
    {
        private static readonly Color WATCH_NAME_TEXT_COLOR = Color.White;
        private const double WATCH_NAME_TEXT_SIZE = 15.0;

        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 900;	//移動+フェードなので画面推移より少し長めに
        private const uint PAGE_HIDE_ANIM_DURATION = 300;

        /// <summary>
        /// Its Navigation is used to push the guide category page when the button is clicked.
        /// </summary>
        private readonly GshockAppPage Owner;
        private readonly IWatchProvider mWatchProvider;
        private CASIO_UI_Kit.CasioLabel mWatchNameLabel = null;
        private HomeGuideUsageButton mShowGuideButton = null;
        private CasioBalloonView mBalloonView = null;
        private CasioImage mPopPointer = null;
        private CasioAnimatableImage mPopLine = null;

        /// <summary>
        /// Asks the provider again on every read and returns null when there is no provider. Two
        /// reads within one method can therefore see different watches if the provider's answer
        /// changes.
        /// </summary>
        private IWatch Watch
        {
            get
            {
                if (mWatchProvider != null)
                {
                    return mWatchProvider.GetWatch();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// One fixed mode, used both when fading the watch view in and when switching its menu
        /// mode.
        /// </summary>
        private WatchView.WatchMode CurrentWatchMode => WatchView.WatchMode.CasioMenu_GuideTop;

        public HomeGuideCardQXN900(GshockAppPage owner, IWatchProvider watchProvider)
        {
            Owner = owner;
            mWatchProvider = watchProvider;

            TabTitle = AppResources.guide_a;
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            var theme = App.Model.AppTheme();

            //ウォッチニックネーム
            mWatchNameLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Nickname",
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                TextColor = WATCH_NAME_TEXT_COLOR,
                FontSize = WATCH_NAME_TEXT_SIZE,
                Text = ""
            };
            // Elements registered here are fetched again through FindElement in LayoutContents to
            // receive their bounds.
            Elements.Add(new CardItemElement() { View = mWatchNameLabel });

            // Show Guide ボタン
            mShowGuideButton = new HomeGuideUsageButton(AppResources.view_guide);
            mShowGuideButton.AutomationId = "ATButton_Guide";
            mShowGuideButton.Clicked += MShowGuideButton_Clicked;
            Elements.Add(new CardItemElement() { View = mShowGuideButton });

            mBalloonView = new CasioBalloonView() { TitleAutomationID = "ATLabel_PopText1", MessageAutomationID = "ATLabel_PopDescription1" };
            Elements.Add(new CardItemElement() { View = mBalloonView });

            mPopPointer = new CasioImage() { Source = "cmn_figure_attention_connect" };
            Elements.Add(new CardItemElement() { View = mPopPointer });

            mPopLine = new CasioAnimatableImage(4, 135) { Source = "cmn_figure_attention_disconnect" };
            Elements.Add(new CardItemElement() { View = mPopLine });
        }

        /// <summary>
        /// Texts and analytics are refreshed on every appearance. The balloon animation and the
        /// watch view mode are touched only on a page transition.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            //表示条件に変更がある場合のみ実施する
            if (isPageTransition)
            {
                mBalloonView.StartAnimationIfNecessary();
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }
            //ウォッチの表示
            string watchName = "";
            // A registered or connecting watch shows its nickname, and any other watch shows its
            // short model name. The label stays empty when there is no watch.
            if (Watch != null)
            {
                if (Watch is CASIO_Lib.RegisteredWatch)
                {
                    watchName = ((CASIO_Lib.RegisteredWatch)Watch).NickName;
                }
                else if (Watch is CASIO_Lib.ConnectingWatch)
                {
                    watchName = ((CASIO_Lib.ConnectingWatch)Watch).NickName;
                }
                else
                {
                    watchName = CASIO_Lib.WatchUtils.GetShortModelName(Watch.WatchModel);
                }
            }
            mWatchNameLabel.Text = watchName;

            string title, message, altMessage;
            // A connecting watch gets the cancel instructions with no alternative message. Every
            // other case, including no watch, gets the hold-to-connect text plus the stopwatch or
            // timer note.
            if (Watch is CASIO_Lib.ConnectingWatch)
            {
                title = AppResources.shortpress;
                message = AppResources.to_cancel_the_connection_please_press_connect_button;
                altMessage = null;
            }
            else
            {
                title = AppResources.hold_15_s;
                message = AppResources.to_connect_please_push_this_button_on_the_watch;
                altMessage = AppResources.since_the_watch_cannot_be_connected_while_the_stopwatch_or_timer_is_running;
            }
            mBalloonView.Title = title;
            mBalloonView.Message = message;
            mBalloonView.AlternativeMessage = altMessage;

            // Called after all three texts are set, so the layout uses the final strings.
            mBalloonView.UpdateLayout();

            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            Dictionary<string, string> appInfo = new Dictionary<string, string>();
            // Sends the label text as shown, so the value is a nickname when one exists and an
            // empty string when there is no watch.
            appInfo.Add("app_watch_model", mWatchNameLabel.Text);
            analytics.TrackState(AdobeTrackState.home, appInfo);
        }

        public override void OnDisappearingStarted(bool isPageTransition)
        {
            Log.Debug("", "HomeGuideCardQXN900.OnDisappearingStarted({0})", isPageTransition);

            mBalloonView.StopAnimation();
            base.OnDisappearingStarted(isPageTransition);
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            //ウォッチ
            var w = CardNavigation.WatchView.BODY_WIDTH;
            var h = CardNavigation.WatchView.BODY_HEIGHT;
            var x = parentWidth / 2;
            var contentsAreaHeight = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            // The centre line is the top margin plus the status bar, plus 39% of the content
            // height without the status bar. For example, a margin and status bar of 64 with 600
            // of content gives 64 + 234 = 298.
            var centerHeight = (CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT) + contentsAreaHeight * 0.39;
            var y = centerHeight - (h) / 2.0;
            // Centres the watch body horizontally on parentWidth / 2 and vertically on
            // centerHeight.
            WatchBounds = new Rectangle(x - w / 2, y, w, h);

            //ウォッチモデルニックネーム
            var watchModelNickNameY = CASIO_UI_Kit.CasioNavigationPage.ContentsAreaMargin.Top + CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT + 50;
            // Spans the full width at 50 points below the top margin and status bar, with height =
            // font size + 10, which is 25 at the default size.
            FindElement(mWatchNameLabel).Bounds = new Rectangle(0, watchModelNickNameY, parentWidth, mWatchNameLabel.FontSize + 10);

            //吹き出し
            var balloonRect = new Rectangle(x - 130, centerHeight + 133, 260, 77);
            FindElement(mBalloonView).Bounds = balloonRect;

            //矢印の線位置
            var popLineW = mPopLine.DisplayingWidth;
            var popLineH = mPopLine.DisplayingHeight;
            // The line's top sits half of its displayed width above the centre line.
            var popLineY = centerHeight - popLineW / 2;
            Rectangle popLineBounds = new Rectangle(balloonRect.Right - 4 - popLineW / 2, popLineY, popLineW, popLineH);
            FindElement(mPopLine).Bounds = popLineBounds;

            //矢印位置
            var arrowSize = 55.0;
            // A 55-point square centred vertically on the centre line.
            var arrowY = centerHeight - arrowSize / 2;
            Rectangle arrowBounds = new Rectangle(balloonRect.Right - 4 - arrowSize / 2, arrowY, arrowSize, arrowSize);
            FindElement(mPopPointer).Bounds = arrowBounds;

            //View Guideボタン
            var buttonW = mShowGuideButton.WidthRequest;
            var buttonH = mShowGuideButton.HeightRequest;
            var buttonX = (parentWidth - buttonW) / 2;
            // Anchored to the bottom: the tab height, 36 points and the button's OffsetBottom are
            // taken from parentHeight.
            var buttonY = parentHeight - CardNavigationControl.TAB_HEIGHT - 36 - mShowGuideButton.OffsetBottom;
            FindElement(mShowGuideButton).Bounds = new Rectangle(buttonX, buttonY, buttonW, buttonH);
        }

        /// <summary>
        /// The click handler is detached before the button reference is dropped. After this the
        /// view fields are null, so the layout and animation methods must not run.
        /// </summary>
        protected override void DisposeItem()
        {
            mWatchNameLabel = null;
            mShowGuideButton.Clicked -= MShowGuideButton_Clicked;
            mShowGuideButton = null;
            mBalloonView = null;
            mPopPointer = null;
            mPopLine = null;
            base.DisposeItem();
        }

        /// <summary>
        /// With PageShowAnimDuration at 900, the watch mode, label and button fade over 0 to 0.444
        /// (400 ms), the pointer over 0 to 0.889, the line over 0.111 to 0.778, and the balloon
        /// over 0.556 to 1.0.
        /// </summary>
        public override void InitTransitionAnimations(bool aWillAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(aWillAppear, aAnimate);

            var views = new View[] { mWatchNameLabel, mShowGuideButton, mPopLine, mBalloonView };
            if (aWillAppear)
            {
                foreach (View v in views)
                {
                    v.Opacity = 0;
                }
                mPopPointer.Opacity = 0;

                var watchView = CardNavigation.WatchView;
                watchView.Prepare4Transition(CurrentWatchMode);

                var casioMenuModeFadeInAnim = new CardAnimation(0.0, 400.0 / PageShowAnimDuration, (o) =>
                {
                    watchView.FadeCasioMenuMode(CurrentWatchMode, o);
                });
                AddPageCardAnimation(casioMenuModeFadeInAnim);

                // The pointer is animated only when the watch is not connecting. Otherwise it
                // keeps the opacity of 0 set above.
                if (Watch is ConnectingWatch == false)
                {
                    var popPointerAnimation = new CardAnimation(0.0, 800.0 / PageShowAnimDuration, (o) =>
                    {
                        mPopPointer.Opacity = o;
                    });
                    AddPageCardAnimation(popPointerAnimation);
                }

                var buttonFadeInAnim = new CardAnimation(0.0, 400.0 / PageShowAnimDuration, (o) =>
                {
                    mWatchNameLabel.Opacity = o;
                    mShowGuideButton.Opacity = o;
                });
                AddPageCardAnimation(buttonFadeInAnim);
                
                //矢印の線の表示
                var popLineFadeInAnim = new CardAnimation(100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, (o) =>
                {
                    mPopLine.Opacity = o;
                });
                AddPageCardAnimation(popLineFadeInAnim);
                var popLineHeight = mPopLine.DisplayingHeight;
                // The line starts clipped to 10% of its height. The growth animation below widens
                // the clip from 0.1 to 1.0 of the height with CubicOut easing, so the line extends
                // downward from its top edge.
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, popLineHeight * 0.1);
                var popLineGrowthAnim = new CardAnimation(100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, (h) =>
                {
                    mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, h);
                }, 0.1 * popLineHeight, popLineHeight, Easing.CubicOut);
                AddPageCardAnimation(popLineGrowthAnim);
                
                var balloonFadeInAnim = new CardAnimation(500.0 / PageShowAnimDuration, 900.0 / PageShowAnimDuration, (o) =>
                {
                    mBalloonView.Opacity = o;
                });
                AddPageCardAnimation(balloonFadeInAnim);
            }
            else
            {
                // Runs from 1 to 0 over the whole hide duration. Math.Min means a view never
                // becomes more opaque than it already is, so a pointer hidden at 0 stays at 0.
                var thisFadeOutAnim = new CardAnimation(0.0, 1.0, (o) =>
                {
                    foreach (View v in views)
                    {
                        v.Opacity = Math.Min(v.Opacity, o);
                    }
                    mPopPointer.Opacity = Math.Min(mPopPointer.Opacity, o);
                }, 1.0, 0.0);
                AddPageCardAnimation(thisFadeOutAnim);
            }
        }

        /// <summary>
        /// Sets the final state directly, so it also corrects any view left partly faded or clipped
        /// when the animations did not finish.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            var views = new View[] { mWatchNameLabel, mShowGuideButton, mPopLine, mBalloonView };
            if (willAppear)
            {
                foreach (View v in views)
                {
                    v.Opacity = 1;
                }
                // Matches the pointer rule in InitTransitionAnimations: hidden for a connecting
                // watch, fully shown otherwise.
                mPopPointer.Opacity = (Watch is ConnectingWatch) ? 0.0 : 1.0;

                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, mPopLine.DisplayingHeight);

                //表示条件に変更がある場合のみ実施する
                mBalloonView.StartAnimationIfNecessary();
                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }
            else
            {
                foreach (View v in views)
                {
                    v.Opacity = 0;
                }
                mPopPointer.Opacity = 0;
            }
        }
        
        private void MShowGuideButton_Clicked(object sender, EventArgs e)
        {

            //Adobe ActionShowGuide
            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            analytics.ActionShowGuide();

            // Passes the current Watch, which can be null when the provider returns none.
            Owner.Navigation.Push(GuideCategoryPage.Create(Watch), AppModel.CreateBackgroundView(true));
        }
    }
}
