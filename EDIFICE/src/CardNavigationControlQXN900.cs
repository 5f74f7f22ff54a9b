/*
 * Lays out and animates a row of tab labels, a background image and a shared watch view for a set
 * of cards, and moves between cards with or without animation. CreateTabs builds one label per
 * card in card order, and the tab code relies on that index match. InitializeLayout and
 * InitializeTabLayout place everything for the current CardIndex and store the size for later
 * calls. InitCardIndexAnimated builds the swipe animations for the background, tabs, tab colours
 * and focus line, plus a spring-driven watch move that a 16 ms timer advances.
 * SetCardIndexImplNoAnim aborts any running page animation, switches CardIndex and plays the next
 * card's show animation. The name of that page animation is kept in mCardAnimationName so later
 * calls can abort it or recognise it.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
    public class CardNavigationControlQXN900 : CardNavigationControl
    {
        public static readonly double TAB_BG_OPACITY = 0.2;

        /// <summary>
        /// Padding added on each side of a tab title's measured size to make the tab's layout
        /// rectangle, so the rectangle is 20 units wider and taller than the text.
        /// </summary>
        private static readonly double TAB_TAP_MARGIN = 10.0;

        /// <summary>
        /// Pixel size of the background artwork; only its aspect ratio (960/568) is used to scale
        /// the image to the contents height.
        /// </summary>
        private static readonly Size BackgroundImageSize = new Size(960.0, 568.0);

        /// <summary>
        /// One label per card, in the same order as CardItems, so Tabs[i] always belongs to
        /// CardItems[i].
        /// </summary>
        private readonly IList<View> Tabs = new List<View>();

        /// <summary>
        /// Horizontal shift that brings the next tab's centre to where the previous tab's centre
        /// was; the tab slide animation moves every tab by this amount.
        /// </summary>
        private double mTabDx = 0;

        /// <summary>
        /// 16 ms timer that drives mWatchAnimation; held here so a restart can stop the previous
        /// one first.
        /// </summary>
        private AnimationTimer mAnimationTimer;

        private Spring mSpring;

        /// <summary>
        /// Watch move animation for the current transition; it is driven by the timer rather than
        /// added to the swipe animations.
        /// </summary>
        private CardAnimation mWatchAnimation;

        /// <summary>
        /// Time of day in milliseconds when the watch animation started; the spring step count is
        /// measured against it.
        /// </summary>
        private double mWatchAnimationTime;

        /// <summary>
        /// Number of spring steps taken since the watch animation started.
        /// </summary>
        private int mWatchAnimationCount;

        /// <summary>
        /// Last size passed to InitializeLayout, reused by SetCardIndexImplNoAnim, which receives
        /// no size of its own.
        /// </summary>
        private double mWidth = 0;

        private double mHeight = 0;

        public CardNavigationControlQXN900(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0) : base(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex)
        { }
        
        /// <summary>
        /// Creates the tab border line, the focus gradient and the focus line, then one centred
        /// label per card, and records each title's width and height for InitializeTabLayout.
        /// </summary>
        protected override void CreateTabs()
        {
            TabBorder = new BoxView()
            {
                BackgroundColor = Color.FromHex("#454b59"),
                InputTransparent = true,
                
            };
            // Children are added in drawing order: border, focus gradient and focus line first, so
            // the labels added after them draw on top.
            Children.Add(TabBorder);

            TabFocusBg = new CasioGradientView()
            {
                BackgroundColor = Color.Transparent,
                Opacity = 0.2,
                InputTransparent = true,
                GradientStartColor = Color.FromHex("#3471ef"),
                GradientEndColor = Color.FromRgba(0, 0, 0, 0),
                GradientDirection = CasioGradientView.Direction.RightToLeft,
            };
            Children.Add(TabFocusBg);

            TabFocus = new BoxView()
            {
                BackgroundColor = Color.FromHex("#3471ea"),
                InputTransparent = true,
            };
            Children.Add(TabFocus);

            int tabTitleAutomationIdCount = 0;
            foreach (CardItem item in CardItems)
            {
                // A card without a tab title stops construction here, because every card needs a
                // measurable label.
                if (string.IsNullOrEmpty(item.TabTitle))
                {
                    throw new ArgumentException("Tab title must not be empty");
                }

                CasioLabel label = new CasioLabel
                {
                    AutomationId = "ATLabel_Tab" + tabTitleAutomationIdCount,
                    BackgroundColor = Color.Transparent,
                    Text = item.TabTitle,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = CardNavigationControl.TAB_TEXT_SIZE,
                };
                tabTitleAutomationIdCount++;
                // Width is measured from the label itself, while the font size stands in for the
                // height; InitializeTabLayout adds TAB_TAP_MARGIN to both values.
                item.TabTitleWidth = MeasureLabelWidth(label);
                item.TabTitleHeight = label.FontSize;
                Children.Add(label);
                Tabs.Add(label);
            }
        }

        /// <summary>
        /// Sets up the transition from aPrevCardIndex to aCardIndex after the base setup: both
        /// cards are disabled, the watch spring and its timer start, and the background, tab slide,
        /// tab colour and focus line animations are queued. When aNotAnimate is false, the previous
        /// card's hide animation also starts and runs under mCardAnimationName.
        /// </summary>
        protected override void InitCardIndexAnimated(uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
        {
            base.InitCardIndexAnimated(aCardIndex, aPrevCardIndex, aNotAnimate);

            CardItem prevCard = CardItems[(int)aPrevCardIndex];
            CardItem nextCard = CardItems[(int)aCardIndex];

            if (!aNotAnimate)
            {
                // A page animation still running from an earlier change is aborted and forgotten
                // before a new one is started.
                if (mCardAnimationName != null)
                {
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated: AbortAnimation - 1");

                    Owner.AbortAnimation(mCardAnimationName);
                    mCardAnimationName = null;
                }

                nextCard.SetElementVisibilities(false, false);
            }

            prevCard.OnDisappearingStarted(false);

            Log.Debug("", "***** prevCard.OnDisappearingStarted(false):" + aPrevCardIndex);

            ClockUpdater.UpdateClocks();
            
            // Both cards stay disabled for the whole transition; SetCardIndexImplNoAnim enables
            // the next card again.
            nextCard.SetElementEnabled(false);
            prevCard.SetElementEnabled(false);
            
            View prevTab = Tabs[(int)aPrevCardIndex];
            View nextTab = Tabs[(int)aCardIndex];

            Rectangle prevTabFrame = prevTab.Bounds;
            Rectangle nextTabFrame = nextTab.Bounds;

            // prevTabFrame.Center nextTabFrame.Center を結ぶ点の直線上に tab の座標を動かす
            // その距離座標の差分を保持しておいて、そのまま avtivate の位置まで animation させる
            // タブをタップしたイベントで前後の処理を分岐させないと正しくアニメーションしなくなってしまうので注意
            mTabDx = -(nextTabFrame.Center.X - prevTabFrame.Center.X);
            
            // next tab frame with animation
            // MEMO: タブ選択を連打すると、連打前のタブの bounds.X がずれていることがあるので移動量を加算してあげる必要がある
            Rectangle nextTabFrameX = nextTab.Bounds.Offset(mTabDx, 0);

            // タブの bounds にマージンを取ったものを tab タップ判定領域にする
            Rectangle tabTouchRegion = new Rectangle(nextTabFrameX.X + TAB_TAP_MARGIN, nextTabFrameX.Y + TAB_TAP_MARGIN, nextTabFrameX.Width - TAB_TAP_MARGIN * 2, nextTabFrameX.Height - TAB_TAP_MARGIN * 2);

            // アクティブなタブの位置に aperture の下線を移動
            var lineMarginWidth = 20.0;
            Rectangle nextTabLineRect = new Rectangle(nextTabFrameX.X - lineMarginWidth, TabBorder.Y - 0.5, nextTabFrameX.Width + lineMarginWidth * 2, 2);

            // watch の frame
            // MEMO: AbsoluteLayoutLayout の bounds は assets の解析を行ってデバイスのサイズに応じたサイズ・位置に補正してすでに mCardItems に値として入っている
            Rectangle watchRect = CardItems[1].WatchBounds;
            // The watch view is always laid out at card 1's bounds and moved by translation, which
            // requires CardItems to hold at least two items. UpdateWatchPosition and
            // InitializeLayout use the same reference.
            AbsoluteLayout.SetLayoutBounds(this.WatchView, watchRect);

            // スプリングの直線から派生した動きをしなければ見栄えが悪いという要望
            // 本来の位置から移動する量を計算する
            double watchDx = nextCard.WatchBounds.X - prevCard.WatchBounds.X;
            double watchDy = nextCard.WatchBounds.Y - prevCard.WatchBounds.Y;
            
            // Init mWatchMove params
            mSpring = new Spring(0.06, 0.5, 0, 0);
            
            // Animation Update
            mWatchAnimation = new CardAnimation(0, 400 / (double)SwipeAnimDuration, new Action<double>((p) =>
            {
                DateTime now = DateTime.Now;
                // Elapsed milliseconds are converted to 60 Hz frames. For example, 50 ms after the
                // start, animTime is 3; with one step already counted, owedSteps is 2 and the loop
                // makes two Move calls, leaving the count at 3.
                double animTime = (now.TimeOfDay.TotalMilliseconds - mWatchAnimationTime) * 60 / 1000;
                double animCountLog = mWatchAnimationCount;
                double owedSteps = animTime - animCountLog;

                for (int i = 0; i < owedSteps; i++)
                {
                    var move = mSpring.Move(watchDx * p, watchDy * p);
                    // The spring output is relative to the previous card's position, so the
                    // watchRect offset is added back because the view itself sits at watchRect.
                    this.WatchView.TranslationX = move.X + (prevCard.WatchBounds.X - watchRect.X);
                    this.WatchView.TranslationY = move.Y + (prevCard.WatchBounds.Y - watchRect.Y);
                    mWatchAnimationCount++;
                }
            }), 0, 1, Easing.Linear,
            () => {
                // Start callback: records the start time, counts the first step and places the
                // watch at the spring's value for a zero target.
                DateTime now = DateTime.Now;
                mWatchAnimationTime = now.TimeOfDay.TotalMilliseconds;
                mWatchAnimationCount = 1;

                var move = mSpring.Move(0, 0);
                this.WatchView.TranslationX = move.X + (prevCard.WatchBounds.X - watchRect.X);
                this.WatchView.TranslationY = move.Y + (prevCard.WatchBounds.Y - watchRect.Y);
            },
            () => {
                // Finish callback: one last spring step toward the full move, leaving the watch at
                // the spring's output for the whole displacement.
                var move = mSpring.Move(watchDx, watchDy);
                this.WatchView.TranslationX = move.X + (prevCard.WatchBounds.X - watchRect.X);
                this.WatchView.TranslationY = move.Y + (prevCard.WatchBounds.Y - watchRect.Y);
            },
            true);

            // Starts the 16 ms timer whose handler feeds TransitionAnimPosition into
            // mWatchAnimation.
            StartWatchMoveAnimationTimer();

#region ---------- Background ----------

            double paddingWidth = 15.0 * (Owner.Navigation.ContentsArea.Width / 320.0);
            double bgImageAspect = BackgroundImageSize.Width / BackgroundImageSize.Height;
            double bgImageWidthOnDevice = Owner.Navigation.ContentsArea.Height * bgImageAspect;
            double bgImageXTarget;

            // The image is wider than the screen and is spread evenly across the cards. With
            // height 568 and width 320, the image is 960 wide; with 3 cards each index moves it
            // 320 left, so card 2 sits at -640 with its right edge on the screen edge. A single
            // card is centred instead, at (320-960)/2 = -320.
            if (CardItems.Count > 1)
            {
                bgImageXTarget = (-(bgImageWidthOnDevice - Owner.Navigation.ContentsArea.Width) / (CardItems.Count - 1)) * CardIndex;
            }
            else
            {
                bgImageXTarget = (Owner.Navigation.ContentsArea.Width - bgImageWidthOnDevice) / 2;
            }

            // Only TranslationX is animated, from 0 to the gap between the current and target X;
            // InitializeLayout later moves the layout bounds to the target and resets the
            // translation to 0.
            double dx = bgImageXTarget - BackgroundView.X;
            CardAnimation backgroundImageAnimation = new CardAnimation(0.0D, 400.0D / (double)SwipeAnimDuration, new Action<double>((x) =>
            {
                BackgroundView.TranslationX = x;
            }), 0.0D, dx, Easing.CubicOut);
            AddSwipeCardAnimation(backgroundImageAnimation);

            // Every tab slides by the same mTabDx. For example, with the previous centre at 160
            // and the next at 260, all tabs move 100 to the left, which centres the new tab.
            CardAnimation tabAnimation = new CardAnimation(0.0D, 400.0D / (double)SwipeAnimDuration, new Action<double>((x) =>
            {
                foreach (View tab in Tabs)
                {
                    tab.TranslationX = x;
                }
            }), 0.0D, mTabDx, Easing.CubicInOut);
            AddSwipeCardAnimation(tabAnimation);

# endregion
#region ---------- Tab ----------

            // Cross-fades tab text colours: the new tab goes from UNFOCUS_COLOR to FOCUS_COLOR,
            // the old tab goes the other way, and all other tabs keep UNFOCUS_COLOR.
            CardAnimation animTabColor = new CardAnimation(0, 400 / (double)SwipeAnimDuration, new Action<double>((p) =>
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    CasioLabel tab = Tabs[i] as CasioLabel;

                    if (tab == null)
                    {
                        continue;
                    }
                    
                    Color toColor, fromColor;

                     // 遷移先
                    if (i == (int)aCardIndex)
                    {
                        fromColor = UNFOCUS_COLOR;
                        toColor = FOCUS_COLOR;
                    }else
                    // 遷移元
                    if (i == (int)aPrevCardIndex)
                    {
                        fromColor = FOCUS_COLOR;
                        toColor = UNFOCUS_COLOR;
                    }else
                    // それ以外
                    {
                        fromColor = UNFOCUS_COLOR;
                        toColor = UNFOCUS_COLOR;
                    }
                    
                    Color color = toColor;
                    // Each RGBA channel is interpolated linearly by p; for example, a red channel
                    // going from 0.2 to 1.0 is 0.6 at p = 0.5.
                    if (fromColor != toColor)
                    {
                        var r = fromColor.R + (toColor.R - fromColor.R) * p;
                        var g = fromColor.G + (toColor.G - fromColor.G) * p;
                        var b = fromColor.B + (toColor.B - fromColor.B) * p;
                        var a = fromColor.A + (toColor.A - fromColor.A) * p;
                        color = Color.FromRgba(r, g, b, a);
                    }

                    tab.TextColor = color;
                }
            }), 0.0D, 1.0D, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(animTabColor); 
            
            // Grows or shrinks the focus line from its current width to the new tab's width plus
            // 20 on each side.
            double diffTabFocusWidth = nextTabLineRect.Width - TabFocus.Width;
            double prevTabFocusWidth = TabFocus.Width;

            CardAnimation animTextFocusAnim = new CardAnimation(0, 400 / (double)SwipeAnimDuration, new Action<double>((p) =>
            {
                double width = prevTabFocusWidth + diffTabFocusWidth * p;
                // The line stays centred on the control because the active tab is always laid out
                // at the centre; the gradient below it takes the same X and width at full tab
                // height.
                Rectangle bounds = new Rectangle((Width - width) / 2, TabFocus.Y, width, TabFocus.Height);
                AbsoluteLayout.SetLayoutBounds(TabFocus, bounds);
                
                // FocusBg CasioGradientView 対応
                Rectangle bgBounds = new Rectangle(bounds.Location, new Size(bounds.Width, CardNavigationControl.TAB_HEIGHT));
                AbsoluteLayout.SetLayoutBounds(TabFocusBg, bgBounds);

            }), 0.0D, 1.0D, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(animTextFocusAnim);          
                    
#endregion

            // When animated, the previous card's hide animation runs for its own
            // PageHideAnimDuration. Its end hides and finishes that card and clears
            // mCardAnimationName.
            if(!aNotAnimate)
            {
                nextCard.SetElementEnabled(false);
                prevCard.SetElementEnabled(false);
                uint prevDuration = prevCard.PageHideAnimDuration;

                var animPageAction = new Animation();
                animPageAction.Add(0, 1, new Animation(
                    (p) =>
                    {
                        prevCard.AnimatePageCard(p);
                    }, 0.0, 1.0, Easing.Linear, () =>
                    {
                        prevCard.OnTransitionAnimationFinished(false);
                        Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnTransitionAnimationFinished(false) " + aPrevCardIndex);

                        prevCard.SetElementVisibilities(false, false);
                        
                        prevCard.OnDisappearingFinished();
                        Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnDisappearingFinished():" + aPrevCardIndex);

                        // aperture.anim end
                        mCardAnimationName = null;
                    }));

                // The returned name is kept so that a later card change can abort this animation
                // and OnAnimationAborted can recognise it.
                mCardAnimationName = Owner.StartAnimation(animPageAction, prevDuration , Easing.Linear, () =>
                {
                    // animation completed, do nothing at the moment
                });
            }else
            {
                // Without animation, the next card's content is shown right away, but only if
                // IsVisibleCardContent is set.
                nextCard.SetElementVisibilities(IsVisibleCardContent, false);
            }
        }

        /// <summary>
        /// Any running timer is stopped first, so only one timer at a time drives the watch
        /// animation.
        /// </summary>
        public override void StartWatchMoveAnimationTimer()
        {
            StopWatchMoveAnimationTimer();

            mAnimationTimer = new AnimationTimer(16);
            mAnimationTimer.Elapsed += AnimationTimerEventHandler;
            mAnimationTimer.Start();
        }

        public override void StopWatchMoveAnimationTimer()
        {
            if (mAnimationTimer != null)
            {
                mAnimationTimer.Stop();
                mAnimationTimer = null;
            }
        }

        /// <summary>
        /// Places the watch for the current card by translating it from card 1's bounds, where it
        /// is laid out. For example, if card 1 has X 100 and the current card has X 40,
        /// TranslationX is -60.
        /// </summary>
        public override void UpdateWatchPosition()
        {
            // 前の watch.bounds derection で取得する
            Rectangle prevWatchFrame = CardItems[1].WatchBounds;
            Rectangle currWatchFrame = CardItems[(int)CardIndex].WatchBounds;

            this.WatchView.TranslationX = currWatchFrame.X - prevWatchFrame.X;
            this.WatchView.TranslationY = currWatchFrame.Y - prevWatchFrame.Y;
        }

        /// <summary>
        /// On each timer tick, the watch animation is advanced to the base class's current
        /// transition position; nothing happens before the first transition has been set up.
        /// </summary>
        public void AnimationTimerEventHandler(object source, EventArgs e)
        {
            if (mWatchAnimation != null)
            {
                mWatchAnimation.Animate(TransitionAnimPosition);
            }
        }

        /// <summary>
        /// If the aborted animation is this control's page animation, the card now at CardIndex is
        /// told its transition has finished; any other name goes to the base class.
        /// </summary>
        public override void OnAnimationAborted(string name)
        {
            if (name == mCardAnimationName)
            {
                CardItem nextCard = CardItems[(int)CardIndex];
                nextCard.OnTransitionAnimationFinished(true);
            }
            else
            {
                base.OnAnimationAborted(name);
            }
        }

        /// <summary>
        /// Switches CardIndex at once and aborts any page animation first. With force, the card
        /// change and layout finish synchronously. Without force, the next card is enabled, laid
        /// out at its start frame and given its show animation. At the end of that animation, the
        /// full layout runs and the clock updater starts if it is not running.
        /// </summary>
        protected override void SetCardIndexImplNoAnim(uint index, bool force = false)
        {
            if (mCardAnimationName != null)
            {
                Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim: AbortAnimation - 2");

                Owner.AbortAnimation(mCardAnimationName);
                mCardAnimationName = null;
            }

            uint prevIndex = Math.Max(0u, Math.Min(index, (uint)(CardItems.Count - 1)));

            // The old index is captured before CardIndex changes, because both branches need the
            // previous card.
            var prevCardIndex = CardIndex;
            CardIndex = index;

            if (force)
            {
                CardItem nextCard = CardItems[(int)CardIndex];
                CardItem prevCard = CardItems[(int)prevCardIndex];
                // The previous card's disappear calls are skipped when the index has not changed,
                // so the same card is not told it is both leaving and appearing.
                if (CardIndex != prevCardIndex)
                {
                    prevCard.OnDisappearingStarted(false);
                    prevCard.OnDisappearingFinished();
                }

                nextCard.SetElementEnabled(true);
                nextCard.OnAppearingStarted(force);

                Log.Debug("", "***** nextCard.OnAppearingStarted():" + CardIndex);

                // Passing init = true stops the watch timer and snaps the watch to the new card's
                // position.
                InitializeLayout(mWidth, mHeight, true);

                nextCard.OnAppearingFinished();

                // MEMO: .anim が再生されていないと、 warning が発生する
                if (!ClockUpdater.IsRunning)
                {
                    ClockUpdater.UpdateClocks();
                    ClockUpdater.Start();
                }
            }
            else
            {
                // hand limit 等の挙動を改善
                if (CardIndex == prevCardIndex)
                {
                    // Same index: the card is reshown with its show animation, while PrevCardIndex
                    // from the base class selects the card that gets hidden.
                    CardItem nextCard = CardItems[(int)CardIndex];
                    CardItem prevCard = CardItems[(int)PrevCardIndex];

                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(force);

                    Log.Debug("", "***** nextCard.OnAppearingStarted():" + CardIndex);

                    // The card's animation is reset to frame 0 before the tab layout and
                    // visibility change, so it starts from its first frame when it becomes
                    // visible.
                    InitTransitionAnimations(CardIndex, PrevCardIndex, true);
                    nextCard.AnimatePageCard(0.0);

                    // .anim の再生タイミング整理前に ClockUpdater.UpdateClocks(); を InitializeTabLayout の前に行う
                    InitializeTabLayout(mWidth, mHeight, false);

                    nextCard.SetElementVisibilities(IsVisibleCardContent, false);
                    prevCard.SetElementVisibilities(false, false);

                    // The show animation lasts as long as the incoming card's own
                    // PageShowAnimDuration.
                    uint duration = nextCard.PageShowAnimDuration;
                    
                    // MEMO: ClockUpdater.UpdateClocks(); をここに持ってくると、複数回の遷移で .anim が再生されない状態が発生したので戻す
                    ClockUpdater.UpdateClocks();

                    Animation animPageAction = new Animation();
                    animPageAction.Add(0, 1, new Animation((p) =>
                    {
                        nextCard.AnimatePageCard(p);
                    }, 0.0, 1.0, Easing.Linear, () =>
                    {
                        InitializeLayout(mWidth, mHeight, false);
                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);

                        nextCard.OnTransitionAnimationFinished(true);

                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);

                        nextCard.OnAppearingFinished();

                        // aperture.anim end
                        mCardAnimationName = null;

                        // MEMO: .anim が再生されていないと、 warning が発生する
                        if (!ClockUpdater.IsRunning)
                        {
                            ClockUpdater.UpdateClocks();
                            ClockUpdater.Start();
                        }
                    }));

                    // The name is stored like the hide animation's name, so the next card change
                    // or an abort can find it.
                    mCardAnimationName = Owner.StartAnimation(animPageAction, duration, Easing.Linear, () =>
                    {
                        // animation completed, do nothing at the moment
                    });
                }
                else
                {
                    // Different index: the same sequence as the branch above, with the locally
                    // captured prevCardIndex deciding which card is hidden.
                    CardItem nextCard = CardItems[(int)CardIndex];
                    CardItem prevCard = CardItems[(int)prevCardIndex];

                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(false);

                    Log.Debug("", "***** nextCard.OnAppearingStarted() :" + CardIndex);

                    InitTransitionAnimations(CardIndex, prevCardIndex, true);
                    nextCard.AnimatePageCard(0.0);

                    // .anim の再生タイミング整理前に ClockUpdater.UpdateClocks(); を InitializeTabLayout の前に行う
                    InitializeTabLayout(mWidth, mHeight, false);

                    nextCard.SetElementVisibilities(IsVisibleCardContent, false);
                    prevCard.SetElementVisibilities(false, false);

                    uint duration = nextCard.PageShowAnimDuration;

                    // MEMO: ClockUpdater.UpdateClocks(); をここに持ってくると .anim が再生されない状態が発生したので戻す
                    ClockUpdater.UpdateClocks();

                    Animation animPageAction = new Animation();
                    animPageAction.Add(0, 1, new Animation((p) =>
                    {
                        nextCard.AnimatePageCard(p);
                    }, 0.0, 1.0, Easing.Linear, () =>
                    {
                        InitializeLayout(mWidth, mHeight, false);
                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);

                        nextCard.OnTransitionAnimationFinished(true);

                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);

                        nextCard.OnAppearingFinished();

                        mCardAnimationName = null;

                        // MEMO: .anim が再生されていないと、 warning が発生する
                        if (!ClockUpdater.IsRunning)
                        {
                            ClockUpdater.UpdateClocks();
                            ClockUpdater.Start();
                        }
                    }));

                    mCardAnimationName = Owner.StartAnimation(animPageAction, duration, Easing.Linear, () =>
                    {
                        // animation completed, do nothing at the moment
                    });
                }
            }
        }

        /// <summary>
        /// Makes only the card at aCardIndex visible, and only when IsVisibleCardContent is set;
        /// every other card is hidden.
        /// </summary>
        private void SetElementVisibilities(uint aCardIndex)
        {
            for (int idx = 0; idx < CardItems.Count; idx++)
            {
                CardItem item = CardItems[idx];
                item.SetElementVisibilities((idx == aCardIndex) && IsVisibleCardContent, false);
            }
        }

        /// <summary>
        /// Returns the index of the first tab whose layout bounds contain the point, or -1 if none
        /// do.
        /// </summary>
        protected override int FindTab(Point point)
        {
            int tabIndex = -1;
            
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Bounds.Contains(point))
                {
                    tabIndex = i;
                    break;
                }
            }

            return tabIndex;
        }

        /// <summary>
        /// Only the tab labels change opacity; the border, focus line and gradient keep theirs.
        /// </summary>
        public override void ChangeTabOpacity(double aOpacity)
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                View tab = Tabs[i];
                
                // tab のスライドで error 発生中の対応
                tab.Opacity = aOpacity;
            }
        }

        /// <summary>
        /// Lays everything out for the current CardIndex and stores width and height for later use
        /// by SetCardIndexImplNoAnim. With init, the watch timer is also stopped and the watch is
        /// snapped into place.
        /// </summary>
        public override void InitializeLayout(double width, double height, bool init)
        {
            mWidth = width;
            mHeight = height;
            // A flick has to travel half the control's width to count.
            FlickThreshold = (float)(width / 2.0);

            // Background image
            double bgImageAspect = BackgroundImageSize.Width / BackgroundImageSize.Height;
            double bgImageWidthOnDevice = height * bgImageAspect;
            double bgImageXTarget;
            // Same position formula as the background animation in InitCardIndexAnimated, so the
            // animation's end matches the resting layout here.
            if (CardItems.Count > 1)
            {
                bgImageXTarget = (-(bgImageWidthOnDevice - width) / (CardItems.Count - 1)) * CardIndex;
            }
            else
            {
                bgImageXTarget = (width - bgImageWidthOnDevice) / 2;
            }
            Rectangle bgImageBounds = new Rectangle(bgImageXTarget, 0, bgImageWidthOnDevice, height);
            AbsoluteLayout.SetLayoutBounds(BackgroundView, bgImageBounds);
            // Clears any translation left over from a swipe animation, because the target X is now
            // set directly in the layout bounds.
            BackgroundView.TranslationX = 0;

            // Tab frame ( tab/tab-border/tab-aperture.anim )
            InitializeTabLayout(width, height, init);

            // CardItem
            for (int idx = 0; idx < CardItems.Count; idx++)
            {
                CardItem item = CardItems[idx];

                LayoutContents(item);

                item.SetElementVisibilities((idx == (int)CardIndex) && IsVisibleCardContent, false);
            }

            if( init )
            {
                for (int idx = 0; idx < CardItems.Count; idx++)
                {
                    CardItem item = CardItems[idx];

                    item.SetElementVisibilities((idx == (int)CardIndex) && IsVisibleCardContent, false);
                }

                Log.Debug("", "***** CardNavigationControlQXST8.InitializeLayout SetElementVisibilities - 1 - " + CardIndex);

                // The timer is stopped before the watch is placed, so a running spring step cannot
                // move it afterwards.
                StopWatchMoveAnimationTimer();

                Rectangle currWatchFrame = CardItems[1].WatchBounds;
                AbsoluteLayout.SetLayoutBounds(this.WatchView, currWatchFrame);
                UpdateWatchPosition();
            }
        }

        /// <summary>
        /// Places the active tab at the centre, the earlier tabs leftward and the later tabs
        /// rightward from it, in card order. It also sets their colours and draws the border, the
        /// focus line and the gradient under the active tab.
        /// </summary>
        private void InitializeTabLayout(double width, double height, bool init)
        {
            var offsetAdjuster = 11;
            // Vertical centre of the tabs inside the bottom TAB_HEIGHT strip, shifted by 11. For
            // example, with a TAB_HEIGHT of 51 it is height - 31.
            double centerPos = height - offsetAdjuster - (CardNavigationControl.TAB_HEIGHT - offsetAdjuster) / 2;

            Rectangle activeBounds = Rectangle.Zero;
            Rectangle focusBounds;

            // Old, Get Active tab bounds
            {
                CardItem prevItem = CardItems[(int)CardIndex];
                // The tab rectangle is the title's measured size plus TAB_TAP_MARGIN on each side,
                // centred horizontally.
                double tabWidth = prevItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
                double tabHeight = prevItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
                activeBounds = new Rectangle((width - tabWidth) / 2, centerPos - tabHeight / 2, tabWidth, tabHeight);
            }

            // Aperture animation
            focusBounds = activeBounds;

            // With width 320, paddingWidth is 15 and tabItemMargin is 44. Taking out the 20 of
            // margin inside the neighbouring rectangles leaves 24 between rectangles, so titles
            // end up 44 apart.
            double paddingWidth = 15.0 * (width / 320.0);
            double tabItemMargin = paddingWidth * 2 + 14;

            // Active item の座標調整
            CardItem activeItem = CardItems[(int)CardIndex];
            CasioLabel tab = Tabs[(int)CardIndex] as CasioLabel;
            // The cast succeeds because CreateTabs only adds CasioLabel views to Tabs.
            tab.TextColor = FOCUS_COLOR;
            tab.Opacity = 1.0;
            AbsoluteLayout.SetLayoutBounds(tab, activeBounds);
            // The translation from the tab slide animation is cleared, because the new layout
            // bounds already include that shift.
            tab.TranslationX = 0;

            // Prev item の座標調整
            for (int i = (int)CardIndex - 1; i >= 0; i--)
            {          
                CardItem prevItem = CardItems[i];
                CasioLabel prevTab = Tabs[i] as CasioLabel;
                prevTab.TextColor = UNFOCUS_COLOR;

                double tabWidth = prevItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
                double tabHeight = prevItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
                // Each earlier tab is placed to the left of the one after it, working outward from
                // the active tab.
                activeBounds = new Rectangle(activeBounds.Left - (tabItemMargin - TAB_TAP_MARGIN * 2) - tabWidth, centerPos - tabHeight / 2, tabWidth, tabHeight);
                AbsoluteLayout.SetLayoutBounds(prevTab, activeBounds);
                prevTab.TranslationX = 0;
            }

            // Next item の座標調整
            activeBounds = focusBounds;
            for (int i = (int)CardIndex + 1; i < CardItems.Count; i++)
            {
                CardItem nextItem = CardItems[i];
                CasioLabel nextTab = Tabs[i] as CasioLabel;
                nextTab.TextColor = UNFOCUS_COLOR;

                double tabWidth = nextItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
                double tabHeight = nextItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
                // Later tabs are placed to the right, again starting from the active tab's
                // rectangle saved in focusBounds.
                activeBounds = new Rectangle(activeBounds.Right + (tabItemMargin - TAB_TAP_MARGIN * 2), centerPos - tabHeight / 2, tabWidth, tabHeight);

                AbsoluteLayout.SetLayoutBounds(nextTab, activeBounds);
                nextTab.TranslationX = 0;
            }

            // One-unit-high border across the full width at the top of the tab strip.
            Rectangle tabOffsetFrame = new Rectangle(0, height - CardNavigationControl.TAB_HEIGHT, width, 1);
            AbsoluteLayout.SetLayoutBounds(TabBorder, tabOffsetFrame);

            var lineMarginWidth = 20.0;
            // Two-unit-high focus line centred on the border, extending 20 past the active tab's
            // rectangle on each side.
            Rectangle lineRect = new Rectangle(focusBounds.X - lineMarginWidth, tabOffsetFrame.Y - 0.5, focusBounds.Width + lineMarginWidth * 2, 2);
            AbsoluteLayout.SetLayoutBounds(TabFocus, lineRect);
            
            // FocusBg CasioGradientView 対応
            Rectangle bgBounds = new Rectangle(lineRect.Location, new Size(lineRect.Width, CardNavigationControl.TAB_HEIGHT));
            // The gradient starts at the focus line's top-left corner and fills the tab strip's
            // height at the same width.
            AbsoluteLayout.SetLayoutBounds(TabFocusBg, bgBounds);
        }
    }
}
