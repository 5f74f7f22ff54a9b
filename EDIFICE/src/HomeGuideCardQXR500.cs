/*
 * Provides the guide card on the home screen. It shows the watch's name, a balloon hint about
 * connecting, a pointer and a line drawn toward the watch image, and a button that opens the guide
 * pages. The constructor creates these views and registers them as card elements. LayoutContents
 * places them around a watch body centred at 39% of the content area below the status bar.
 * OnAppearingStarted refreshes the name and balloon text from the current watch, and the two
 * transition methods fade the views in or out. They then set final opacities that depend on
 * whether the watch is a ConnectingWatch.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CasioLib = CASIO_Lib;

namespace EDIFICE
{
    internal class HomeGuideCardQXR500 : CardItem
    {
        /// <summary>
        /// Returns null without a provider; otherwise it asks the provider on every read, so one
        /// method may fetch the watch several times.
        /// </summary>
        private CasioLib.IWatch Watch
        {
            get
            {
                if (mWatchProvider == null)
                {
                    return null;
                }
                return mWatchProvider.GetWatch ();
            }
        }

        /// <summary>
        /// The fixed watch-view menu mode used both when the card appears and when its transition
        /// animations run.
        /// </summary>
        private WatchView.WatchMode CurrentWatchMode
        {
            get
            {
                return WatchView.WatchMode.CasioMenu_GuideTop;
            }
        }

        public HomeGuideCardQXR500 (GshockAppPage owner, IWatchProvider watchProvider)
        {
            // Owner is kept so the guide button can push pages onto its navigation.
            this.Owner = owner;
            this.mWatchProvider = watchProvider;

            TabTitle = EDIFICE.Resx.AppResources.guide_a;
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            CasioTheme style = App.Model.AppTheme ();

            mWatchNameLabel = new CasioLabel () {
                AutomationId = "ATLabel_Nickname",
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                TextColor = WATCH_NAME_TEXT_COLOR,
                FontSize = WATCH_NAME_TEXT_SIZE,
                Text = ""
            };
            // Each view is wrapped in a CardItemElement, so LayoutContents later finds its element
            // through FindElement to assign its bounds.
            Elements.Add (new CardItemElement { View = mWatchNameLabel });

            mBalloonView = new CasioBalloonView () {
                TitleAutomationID = "ATLabel_PopText1",
                MessageAutomationID = "ATLabel_PopDescription1" };
            Elements.Add (new CardItemElement { View = mBalloonView });

            mPopPointer = new CasioImage () { Source = "cmn_figure_attention_connect" };
            Elements.Add (new CardItemElement { View = mPopPointer });

            // The line image is clipped and grown during the appear animation rather than only
            // faded, which is why it is an animatable image.
            mPopLine = new CasioAnimatableImage (4, 135) { Source = "cmn_figure_attention_disconnect" };
            Elements.Add (new CardItemElement { View = mPopLine });

            mShowGuideButton = new HomeGuideUsageButton (EDIFICE.Resx.AppResources.view_guide) { AutomationId = "ATButton_Guide" };
            // The handler is removed again in DisposeItem before the button reference is dropped.
            mShowGuideButton.Clicked += ShowGuideButton_Clicked;
            Elements.Add (new CardItemElement { View = mShowGuideButton });
        }

        public override void OnAppearingStarted (bool isPageTransition = false)
        {
            base.OnAppearingStarted (isPageTransition);

            if (isPageTransition) {
                // The watch view mode is switched here only on a page transition; otherwise the
                // mode is applied when the transition animation finishes.
                CardNavigation.WatchView.ChangeCasioMenuMode (CurrentWatchMode);
            }

            string watchName = "";
            // The name comes from the nickname for registered and connecting watches, and from the
            // short model name for any other watch type; with no watch the label is cleared to an
            // empty string.
            if (Watch != null)
            {
                if (Watch is CasioLib.RegisteredWatch)
                {
                    watchName = ((CasioLib.RegisteredWatch)Watch).NickName;
                }
                else if (Watch is CasioLib.ConnectingWatch)
                {
                    watchName = ((CasioLib.ConnectingWatch)Watch).NickName;
                }
                else
                {
                    watchName = CasioLib.WatchUtils.GetShortModelName (Watch.WatchModel);
                }
            }
            mWatchNameLabel.Text = watchName;

            string title, message;
            // While a watch is connecting, the balloon drops its title and shows only the
            // idle-timeout message; otherwise it tells the user to hold the watch button.
            if (Watch is CasioLib.ConnectingWatch) {
                title = null;
                message = EDIFICE.Resx.AppResources.if_the_watch_is_not_used_for_a_period_of_time;
            } else {
                title = EDIFICE.Resx.AppResources.hold_2_s;
                message = EDIFICE.Resx.AppResources.to_connect_please_push_this_button_on_the_watch;
            }
            mBalloonView.Title = title;
            mBalloonView.Message = message;
            // The layout is refreshed after both texts change, because the title may now be null.
            mBalloonView.UpdateLayout ();

            var am = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            System.Collections.Generic.Dictionary<string,string> data = new System.Collections.Generic.Dictionary<string,string> ();
            // The analytics model value is the label text just set, so it is the nickname or model
            // name, or empty when there is no watch.
            data.Add ("app_watch_model", mWatchNameLabel.Text);
            am.TrackState (AdobeAnalytics.AdobeTrackState.GUIDE_TOP, data);
        }

        public override void LayoutContents (double parentWidth, double parentHeight)
        {
            base.LayoutContents (parentWidth, parentHeight);

            double watchBodyWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchBodyHeight = CardNavigation.WatchView.BODY_HEIGHT;
            double x = parentWidth / 2.0;
            double contentAreaHeightWithoutStatusbar = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;
            // The watch centre sits 39% of the way down the area below the status bar; e.g. with a
            // 640 content height and a 20 status bar, y = 20 + 620 × 0.39 = 261.8.
            double y = CasioViewConstants.STATUS_BAR_HEIGHT + contentAreaHeightWithoutStatusbar * 0.39;

            WatchBounds = new Rectangle (x - watchBodyWidth/2, y - watchBodyHeight/2, watchBodyWidth, watchBodyHeight);

            // The name label sits 50 below the status bar plus the contents margin, and its height
            // is the font size plus 10, so 25 for the 15-point font.
            double top = CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT + 50;
            FindElement(mWatchNameLabel).Bounds = new Rectangle(0, top, parentWidth, mWatchNameLabel.FontSize + 10);

            double popWidth = 260;
            double popHeight = 77;
            // The 260×77 balloon is centred horizontally on the watch and placed 133 below its
            // centre; e.g. x = 187.5 gives popX = 57.5.
            double popX = x - popWidth / 2;
            double popY = y + 133;
            Rectangle popBounds = new Rectangle (popX, popY, popWidth, popHeight);
            FindElement(mBalloonView).Bounds = popBounds;

            double lineW = mPopLine.DisplayingWidth;
            double lineH = mPopLine.DisplayingHeight;
            double halfLineW = lineW / 2;
            // The line is centred horizontally 18 in from the balloon's right edge, and its top is
            // 64 below the watch centre minus half the line's width.
            Rectangle rect = new Rectangle (popBounds.Right - 18 - halfLineW,  y + 64 - halfLineW, lineW, lineH);
            FindElement(mPopLine).Bounds = rect;

            double popPointerW = 55;
            double popPointerH = 55;
            // The 55×55 pointer shares the line's centre point, so the line appears to run from
            // the pointer.
            Rectangle rectPop = new Rectangle (popBounds.Right - 18 - popPointerW/2, y + 64 - popPointerH/2, popPointerW, popPointerH);
            FindElement(mPopPointer).Bounds = rectPop;

            bool is16_9 = App.ScreenType == App.AppScreenType.ScreenType16_9;
            double width = mShowGuideButton.WidthRequest;
            double height = mShowGuideButton.HeightRequest;
            double buttonX = (parentWidth - width)/2;
            // The button is centred horizontally and lifted above the tab bar by 36 plus the
            // button's own bottom offset.
            double buttonY = parentHeight - CardNavigationControl.TAB_HEIGHT - 36 - mShowGuideButton.OffsetBottom;

            FindElement(mShowGuideButton).Bounds = new Rectangle (buttonX, buttonY, width, height);
        }
            
        protected override void DisposeItem ()
        {
            mWatchNameLabel = null;
            mBalloonView = null;
            mPopPointer = null;
            mPopLine = null;

            // The Clicked handler is removed before the button reference is cleared, so the button
            // no longer holds this card through the handler.
            mShowGuideButton.Clicked -= this.ShowGuideButton_Clicked;
            mShowGuideButton = null;
            base.DisposeItem ();
        }

        public override void InitTransitionAnimations (bool aWillAppear, bool aAnimate)
        {
            base.InitTransitionAnimations (aWillAppear, aAnimate);

            // The pointer and line are not in this array because, unlike these three views, they
            // are animated only for a watch that is not connecting.
            View[] views = {
                mWatchNameLabel,
                mShowGuideButton,
                mBalloonView
            };

            if (aWillAppear) {
                foreach (View v in views) {
                    // Every view starts fully transparent so each fade-in below begins from zero.
                    v.Opacity = 0;
                }
                mPopPointer.Opacity = 0;
                mPopLine.Opacity = 0;

                var watchView = CardNavigation.WatchView;
                watchView.Prepare4Transition (CurrentWatchMode);

                {   // アニメーション：WatchView
                    // The first two arguments are offsets divided by PageShowAnimDuration (900),
                    // so 400 becomes about 0.44 of the show animation.
                    var anim = new CardAnimation (0, 400d / PageShowAnimDuration,
                                                  o => {
                        watchView.FadeCasioMenuMode (CurrentWatchMode, o);
                    }, 0, 1);
                    AddPageCardAnimation (anim);
                }
                {   // アニメーション：テキスト
                    var anim = new CardAnimation (0, 400d / PageShowAnimDuration, o => {
                        mWatchNameLabel.Opacity = o;
                        mShowGuideButton.Opacity = o;
                    }, 0, 1);
                    AddPageCardAnimation (anim);
                }

                // アニメーション：WatchViewにポップアップ
                if (!(Watch is CasioLib.ConnectingWatch)) {
                    // アニメーション：ポインター出現
                    {
                        var anim = new CardAnimation (0, 800d / PageShowAnimDuration,
                                                      o => {
                            mPopPointer.Opacity = o;
                        }, 0, 1);
                        AddPageCardAnimation (anim);
                    }
                    
                    // アニメーション：ボタン線出現
                    {
                        // The line fades in between 100/900 and 700/900, starting after the
                        // pointer has begun to appear.
                        var anim = new CardAnimation (100d / PageShowAnimDuration, 700d / PageShowAnimDuration,
                                                      o => {
                            mPopLine.Opacity = o;
                        }, 0, 1);
                        AddPageCardAnimation (anim);
                    }
                    {
                        double height = 36 * 2.0;
                        // The clip starts at 10% of 72, i.e. 7.2, and grows to the full 72 with a
                        // cubic ease-out, so the line appears to extend.
                        mPopLine.ClippingRect = new Rectangle (0, 0, mPopLine.DisplayingWidth, height * 0.1);
                        var anim = new CardAnimation (100d / PageShowAnimDuration, 700d / PageShowAnimDuration,
                                                      h => {
                            mPopLine.ClippingRect = new Rectangle (0, 0, mPopLine.DisplayingWidth, h);
                        }, height * 0.1, height, Easing.CubicOut);
                        AddPageCardAnimation (anim);
                    }
                }
                {
                    // The balloon fades in last, from 500/900 to 900/900 (about 0.56 to 1), after
                    // the watch view and text.
                    var anim = new CardAnimation (500d / PageShowAnimDuration, 900d / PageShowAnimDuration,
                                                  o => {
                        mBalloonView.Opacity = o;
                    }, 0, 1);
                    AddPageCardAnimation (anim);
                }
            } else {
                // When hiding, one animation drives opacity from 1 to 0, and Math.Min keeps any
                // view from getting brighter; e.g. a pointer already at 0 stays at 0.
                var anim = new CardAnimation (0, 1,
                                              o => {
                    foreach (var v in views) {
                        v.Opacity = Math.Min (v.Opacity, o);
                    }
                    mPopPointer.Opacity = Math.Min (mPopPointer.Opacity, o);
                    mPopLine.Opacity = Math.Min (mPopLine.Opacity, o);
                }, 1, 0);
                this.AddPageCardAnimation (anim);
            }
        }

        public override void OnTransitionAnimationFinished (bool willAppear)
        {
            base.OnTransitionAnimationFinished (willAppear);

            View[] views = {
                mWatchNameLabel,
                mShowGuideButton,
                mBalloonView
            };

            // Final opacities are set directly here, so the end state holds even if an animation
            // did not reach its last frame.
            if (willAppear) {
                foreach (View v in views) {
                    v.Opacity = 1;
                }
                if (Watch is CasioLib.ConnectingWatch) {
                    mPopPointer.Opacity = 0;
                    mPopLine.Opacity = 0;
                } else {
                    mPopPointer.Opacity = 1;
                    mPopLine.Opacity = 1;
                    // Sets the full 72-high clip that the growing-line animation ends on.
                    mPopLine.ClippingRect = new Rectangle (0, 0, mPopLine.DisplayingWidth, 72);
                }
                // The watch view mode is applied again at the end of every appear transition.
                CardNavigation.WatchView.ChangeCasioMenuMode (CurrentWatchMode);
            } else {
                foreach (View v in views) {
                    v.Opacity = 0;
                }
                mPopPointer.Opacity = 0;
                mPopLine.Opacity = 0;
            }

        }
        #region fields & properties

        const double WATCH_NAME_TEXT_SIZE = 15;
      	/// <summary>
      	/// White text for the watch name label.
      	/// </summary>
      	static readonly Color WATCH_NAME_TEXT_COLOR = Color.White;
        const uint SWIPE_ANIM_DURATION = 600;
        /// <summary>
        /// The divisor for every appear-animation offset in InitTransitionAnimations.
        /// </summary>
        const uint PAGE_SHOW_ANIM_DURATION = 900;
        const uint PAGE_HIDE_ANIM_DURATION = 300;

        readonly GshockAppPage Owner;
        /// <summary>
        /// The source that the Watch property reads on every access.
        /// </summary>
        readonly IWatchProvider mWatchProvider;

        CasioLabel mWatchNameLabel;
        CasioBalloonView mBalloonView;
        CasioImage mPopPointer;
        CasioAnimatableImage mPopLine;

        HomeGuideUsageButton mShowGuideButton = null;

        #endregion

        #region event handler

        void ShowGuideButton_Clicked (object sender, EventArgs e)
        {
            var am = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            am.ActionShowGuide ();
            // Logs the guide action first, then pushes the guide category page built for the
            // current watch, which may be null if the provider returns none.
            Owner.Navigation.Push (GuideCategoryPage.Create (Watch), AppModel.CreateBackgroundView (true));
        }
        #endregion
    }
}
