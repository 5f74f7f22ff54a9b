/*
 * Shows the provided watch's name, a balloon telling the user which watch button to press, a
 * pointer and line leading to the balloon, and a button that opens the guide category page. The
 * constructor creates the five views and registers each as a card element. LayoutContents places
 * them around a watch centre point, and InitTransitionAnimations schedules fades whose start and
 * end are fractions of PageShowAnimDuration. OnTransitionAnimationFinished then forces the final
 * opacities. The balloon texts and pointer visibility depend on whether the current watch is a
 * ConnectingWatch, read afresh through the Watch property each time.
 */
using System;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
    internal class HomeGuideCardQXMD1 : CardItem
    {
        private static readonly Color WATCH_NAME_TEXT_COLOR = Color.White;

        private const double WATCH_NAME_TEXT_SIZE = 15.0;
        private const uint SWIPE_ANIM_DURATION = 600;
        private const uint PAGE_SHOW_ANIM_DURATION = 900;  // ページフェードイン
        private const uint PAGE_HIDE_ANIM_DURATION = 300;  // ページフェードアウト

        private readonly GshockAppPage Owner;
        private readonly IWatchProvider mWatchProvider;

        private CasioLabel mWatchNameLabel;
        private HomeGuideUsageButton mShowGuideButton;
        private CasioBalloonView mBalloonView;
        private CasioImage mPopPointer;
        private CasioAnimatableImage mPopLine;

        /// <summary>
        /// Queries the provider on every access, so each check of Watch in one method calls
        /// GetWatch again; it is null when no provider was given.
        /// </summary>
        private IWatch Watch
        {
            get
            {
                return (mWatchProvider == null) ? null : mWatchProvider.GetWatch();
            }
        }

        /// <summary>
        /// A constant mode, so the direct mode switch and the fade-in animation both target the
        /// guide top.
        /// </summary>
        private WatchView.WatchMode CurrentWatchMode
        {
            get
            {
                return WatchView.WatchMode.CasioMenu_GuideTop;
            }
        }

        /// <summary>
        /// Each view is wrapped in a CardItemElement here, and LayoutContents later finds its
        /// element again with FindElement by the same view.
        /// </summary>
        public HomeGuideCardQXMD1(GshockAppPage owner, IWatchProvider watchProvider)
        {
            Owner = owner;
            mWatchProvider = watchProvider;

            TabTitle = EDIFICE.Resx.AppResources.guide_a;
            SwipeAnimDuration = SWIPE_ANIM_DURATION;

            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            CasioTheme currentTheme = App.Model.AppTheme();

            mWatchNameLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Nickname",
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                TextColor = WATCH_NAME_TEXT_COLOR,
                FontSize = WATCH_NAME_TEXT_SIZE,
                Text = "",
            };
            Elements.Add(new CardItemElement() { View = mWatchNameLabel });

            mShowGuideButton = new HomeGuideUsageButton(EDIFICE.Resx.AppResources.view_guide)
            {
                AutomationId = "ATButton_Guide"
            };
            mShowGuideButton.Clicked += MShowGuideButton_Clicked;
            Elements.Add(new CardItemElement() { View = mShowGuideButton });

            mBalloonView = new CasioBalloonView()
            {
                TitleAutomationID = "ATLabel_PopText1",
                MessageAutomationID = "ATLabel_PopDescription1",
            };
            Elements.Add(new CardItemElement() { View = mBalloonView });

            mPopPointer = new CasioImage()
            {
                Source = "cmn_figure_attention_connect",
            };
            Elements.Add(new CardItemElement() { View = mPopPointer });

            mPopLine = new CasioAnimatableImage(4, 135)
            {
                Source = "cmn_figure_attention_disconnect",
            };
            Elements.Add(new CardItemElement() { View = mPopLine });
        }

        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);

            // On a page transition the balloon animation starts and the watch view switches mode
            // at once, matching what OnTransitionAnimationFinished does after a card transition.
            if (isPageTransition)
            {
                mBalloonView.StartAnimationIfNecessary();

                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }

            // Registered and connecting watches show their nickname, any other watch type shows
            // its short model name, and no watch leaves the label empty.
            string name = "";
            if (Watch != null)
            {
                if (Watch is RegisteredWatch)
                {
                    name = ((RegisteredWatch)Watch).NickName;
                } 
                else if (Watch is ConnectingWatch)
                {
                    name = ((ConnectingWatch)Watch).NickName;
                }
                else
                {
                    name = WatchUtils.GetShortModelName(Watch.WatchModel);
                }
            }
            mWatchNameLabel.Text = name;

            // A connecting watch gets the short-press title, the cancel message and no alternative
            // message; any other case, including no watch, gets the hold title, the connect
            // message and the stopwatch or timer notice. UpdateLayout runs after all three are
            // set.
            mBalloonView.Title = (Watch is ConnectingWatch) ? EDIFICE.Resx.AppResources.shortpress : EDIFICE.Resx.AppResources.hold_15_s;
            mBalloonView.Message = (Watch is ConnectingWatch) ? EDIFICE.Resx.AppResources.to_cancel_the_connection_please_press_connect_button : EDIFICE.Resx.AppResources.to_connect_please_push_this_button_on_the_watch;
            mBalloonView.AlternativeMessage = (Watch is ConnectingWatch) ? null : EDIFICE.Resx.AppResources.since_the_watch_cannot_be_connected_while_the_stopwatch_or_timer_is_running;
            mBalloonView.UpdateLayout();

            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            // The value sent as app_watch_model is the label text, so it is the nickname whenever
            // one was found.
            analytics.TrackState(AdobeAnalytics.AdobeTrackState.sr_edf_guide, new System.Collections.Generic.Dictionary<string, string>()
            {
                { "app_watch_model", mWatchNameLabel.Text },
            });
        }

        public override void OnDisappearingStarted(bool isPageTransition)
        {
            Log.Debug("", "HomeGuideCardQXMD1.OnDisappearingStarted({0})", isPageTransition);

            // The balloon animation is stopped before the base class handles disappearing.
            mBalloonView.StopAnimation();

            base.OnDisappearingStarted(isPageTransition);
        }

        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);

            double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;

            double centerX = parentWidth / 2.0;
            double contentAreaHeight = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            // The watch centre sits 39% of the way down the area below the status bar; for example
            // a 700-high content area with a 20 status bar gives 0.39 × 680 = 265.2 below the
            // status bar bottom.
            double centerY = CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT + contentAreaHeight * 0.39;
            WatchBounds = new Rectangle(centerX - watchWidth / 2, centerY - watchHeight / 2, watchWidth, watchHeight);

            // The name label spans the full width, starting 50 below the status bar bottom.
            double textTop = CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT + 50.0;
            FindElement(mWatchNameLabel).Bounds = new Rectangle(
                0,
                textTop,
                parentWidth,
                mWatchNameLabel.FontSize + 10 // 文字が切れてしまう環境の為、フォントサイズより少し大きめに確保
            );

            // 吹き出し、吹き出しポインタ、吹き出しエリア、ポインタの位置と大きさを、assetsの実装をほぼ流用しつつ再整理する
            Rectangle balloonBounds = new Rectangle(centerX - 130, centerY + 133, 260, 77);
            // The balloon is 260 wide, centred on centerX, with its top 133 below the watch
            // centre; a 375-wide parent puts it from 57.5 to 317.5.
            FindElement(mBalloonView).Bounds = balloonBounds;

            double linePW = mPopLine.DisplayingWidth;
            double linePH = mPopLine.DisplayingHeight;
            double lineHPW = linePW / 2.0;
            // The line is centred horizontally 4 inside the balloon's right edge, and its top sits
            // half its width above the watch centre.
            Rectangle lineBounds = new Rectangle(
                balloonBounds.Right - 4 - lineHPW,
                centerY - lineHPW,
                linePW,
                linePH
            );
            FindElement(mPopLine).Bounds = lineBounds;

            // The 55 by 55 pointer is centred on the same x as the line and vertically on the
            // watch centre.
            Rectangle pointerBounds = new Rectangle(
                balloonBounds.Right - 4 - 27.5,
                centerY - 27.5,
                55,
                55
            );
            FindElement(mPopPointer).Bounds = pointerBounds;

            double w = mShowGuideButton.WidthRequest;
            double h = mShowGuideButton.HeightRequest;
            double x = (parentWidth - w) / 2;
            // The button is centred horizontally and its top sits 36 plus its own OffsetBottom
            // above the tab bar.
            double y = parentHeight - CardNavigationControl.TAB_HEIGHT - 36 - mShowGuideButton.OffsetBottom;

            FindElement(mShowGuideButton).Bounds = new Rectangle(x, y, w, h);
        }

        protected override void DisposeItem()
        {
            mWatchNameLabel = null;
            // The handler is detached before the button reference is cleared; the reverse order
            // would dereference null.
            mShowGuideButton.Clicked -= MShowGuideButton_Clicked;
            mShowGuideButton = null;
            mBalloonView = null;
            mPopPointer = null;
            mPopLine = null;

            base.DisposeItem();
        }

        public override void InitTransitionAnimations(bool aWillAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(aWillAppear, aAnimate);

            // The pointer is kept out of this list because whether it is shown depends on the
            // watch state.
            View[] animTargetExcPop = {
                mWatchNameLabel,
                mShowGuideButton,
                mPopLine,
                mBalloonView
            };

            if (aWillAppear)
            {
                #region アニメーションの出現前の初期化

                foreach (View view in animTargetExcPop)
                {
                    view.Opacity = 0;
                }
                mPopPointer.Opacity = 0;

                #endregion

                #region 出現アニメーションの定義

                // 時計
                WatchView watchView = CardNavigation.WatchView;
                watchView.Prepare4Transition(CurrentWatchMode);
                // Times are given in milliseconds and divided by PageShowAnimDuration (900), so
                // 400 ms becomes the fraction 0.444 of the page animation.
                CardAnimation casioMenuModeFadeInAnim = new CardAnimation(0, 400.0 / PageShowAnimDuration, x =>
                {
                    watchView.FadeCasioMenuMode(CurrentWatchMode, x);
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(casioMenuModeFadeInAnim);

                // 押すポインタ（接続中の場合表示しない）
                if (!(Watch is ConnectingWatch))
                {
                    CardAnimation animPopPointer = new CardAnimation(0, 800.0 / PageShowAnimDuration, x =>
                    {
                        mPopPointer.Opacity = x;
                    }, 0, 1, Easing.Linear);
                    AddPageCardAnimation(animPopPointer);
                }

                // タイトルとガイドボタン
                CardAnimation buttonFadeInAnim = new CardAnimation(0, 400.0 / PageShowAnimDuration, x =>
                {
                    mWatchNameLabel.Opacity = x;
                    mShowGuideButton.Opacity = x;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(buttonFadeInAnim);

                // 吹き出し - ライン
                CardAnimation popLineFadeInAnim = new CardAnimation(100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, x =>
                {
                    mPopLine.Opacity = x;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(popLineFadeInAnim);
                double linePH = mPopLine.DisplayingHeight;
                // The clip starts at 10% of the line's height, so the line appears to extend from
                // its top; the growth animation widens the clip to the full height with CubicOut
                // easing.
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, linePH * 0.1);
                CardAnimation popLineGrowthAnim = new CardAnimation(100.0 / PageShowAnimDuration, 700.0 / PageShowAnimDuration, x =>
                {
                    mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, x);
                }, 0.1 * linePH, linePH, Easing.CubicOut);
                AddPageCardAnimation(popLineGrowthAnim);

                // 吹き出し - バルーン
                CardAnimation balloonFadeInAnim = new CardAnimation(500.0/ PageShowAnimDuration, 900.0 / PageShowAnimDuration, x =>
                {
                    mBalloonView.Opacity = x;
                }, 0, 1, Easing.Linear);
                AddPageCardAnimation(balloonFadeInAnim);

                #endregion
            }
            else
            {
                #region 消去アニメーションの定義

                // どれかひとつが1からスタートすれば、消える方のアニメーションは動く
                CardAnimation thisFadeOutAnim = new CardAnimation(0, 1, delegate(double x)
                {
                    foreach (View view in animTargetExcPop)
                    {
                        view.Opacity = Math.Min(view.Opacity, x);
                    }
                    mPopPointer.Opacity = Math.Min(mPopPointer.Opacity, x);
                }, 1, 0, Easing.Linear);
                AddPageCardAnimation(thisFadeOutAnim);

                #endregion
            }
        }

        /// <summary>
        /// Sets the end state whether or not the animations ran to completion, including the full
        /// line clip and a hidden pointer for a connecting watch.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);

            View[] animTargetExcPop = {
                mWatchNameLabel,
                mShowGuideButton,
                mPopLine,
                mBalloonView
            };

            if (willAppear)
            {
                foreach (View view in animTargetExcPop)
                {
                    view.Opacity = 1;
                }
                mPopPointer.Opacity = (Watch is ConnectingWatch) ? 0 : 1;

                double linePH = mPopLine.DisplayingHeight;
                mPopLine.ClippingRect = new Rectangle(0, 0, mPopLine.DisplayingWidth, linePH);

                mBalloonView.StartAnimationIfNecessary();

                CardNavigation.WatchView.ChangeCasioMenuMode(CurrentWatchMode);
            }
            else
            {
                // 非表示にする
                foreach (View view in animTargetExcPop)
                {
                    view.Opacity = 0;
                }
                mPopPointer.Opacity = 0;
            }
        }

        /// <summary>
        /// Records the guide action in analytics, then pushes the guide category page built for the
        /// current watch.
        /// </summary>
        void MShowGuideButton_Clicked(object sender, EventArgs e)
        {
            AdobeAnalytics.AdobeMobileAnalytics analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            analytics.ActionShowGuide();

            Owner.Navigation.Push(GuideCategoryPage.Create(Watch), AppModel.CreateBackgroundView(true));
        }
    }
}
