/*
 * Drives a card carousel with a row of text tabs along the bottom, a wide background image that
 * pans by card index, and a watch view that follows a spring toward each card's watch bounds.
 * CreateTabs builds the tab strip views once, and InitializeLayout and InitializeTabLayout place
 * everything for the current CardIndex. InitCardIndexAnimated registers swipe animations for the
 * background, tabs, tab colours and focus bar, and starts a 16 ms timer that steps the watch
 * spring. SetCardIndexImplNoAnim jumps to an index and then plays the card's show animation.
 * mCardAnimationName holds the running page animation so it can be aborted or recognised, and
 * mWidth and mHeight keep the size from the last InitializeLayout call for later relayouts.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using static CASIO_Lib.WatchConstants;



namespace EDIFICE
{
    /// <summary>
    /// WatchView is always laid out at CardItems[1].WatchBounds and moved to the current card by
    /// TranslationX/Y, so this control needs at least two card items.
    /// </summary>
    class CardNavigationControlQXMD5 : CardNavigationControl
    {
        /// <summary>
        /// Matches the 0.2 opacity given to TabFocusBg in CreateTabs.
        /// </summary>
        internal static readonly double TAB_BG_OPACITY = 0.2;

        /// <summary>
        /// Padding added on each side of a measured title to form a tab's rectangle, so a 60-wide
        /// title gets an 80-wide tab.
        /// </summary>
        static readonly double TAB_TAP_MARGIN = 10;
        /// <summary>
        /// Used only for its aspect ratio (960 / 568 ≈ 1.69): the background is drawn at full
        /// height, with width = height × ratio.
        /// </summary>
        static readonly Size BackgroundImageSize = new Size(960f, 568f);

        /// <summary>
        /// Horizontal shift that brings the next tab's centre onto the previous tab's centre during
        /// a swipe.
        /// </summary>
        double mTabDx;
        /// <summary>
        /// One label per card item, in the same order, so Tabs[i] belongs to CardItems[i].
        /// </summary>
        readonly IList<View> Tabs = new List<View>();
        AnimationTimer mAnimationTimer;
        Spring mSpring;
        CardAnimation mWatchAnimation;
        /// <summary>
        /// Time of day in milliseconds when the watch animation started; used to count elapsed 60
        /// Hz spring steps.
        /// </summary>
        double mWatchAnimationTime;
        /// <summary>
        /// Number of spring steps already applied since mWatchAnimationTime.
        /// </summary>
        int mWatchAnimationCount = 0;

        /// <summary>
        /// Size saved by InitializeLayout and reused when SetCardIndexImplNoAnim relays out the
        /// tabs and cards.
        /// </summary>
        double mWidth;
        double mHeight;

        public CardNavigationControlQXMD5(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0) : base(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex)
        {
        }

        /// <summary>
        /// Views are added in drawing order (underline, gradient, focus bar, labels), so labels
        /// render on top of the focus graphics. All views are input-transparent; taps are resolved
        /// by FindTab from tab bounds.
        /// </summary>
        protected override void CreateTabs()
        {
            // タブ下線
            TabBorder = new BoxView {
                BackgroundColor = Color.FromHex("#454b59"),
                InputTransparent = true
            };
            Children.Add(TabBorder);

            // タブ外背景
            TabFocusBg = new CasioGradientView {
                BackgroundColor = Color.Transparent,
                Opacity = 0.2,
                InputTransparent = true,
                GradientStartColor = Color.FromHex("#3471ef"),
                GradientEndColor = Color.FromRgba(0, 0, 0, 0),
                GradientDirection = CasioGradientView.Direction.TopToBottom
            };
            Children.Add(TabFocusBg);

            // タブフォーカスバー
            TabFocus = new BoxView {
                BackgroundColor = Color.FromHex("#3471ea"),
                InputTransparent = true
            };
            Children.Add(TabFocus);

            // Tabs
            var idx = 0;
            foreach (var cardItem in CardItems) {
                // An empty title throws after the underline and focus views, and any earlier
                // labels, have already been added.
                if (string.IsNullOrEmpty(cardItem.TabTitle)) { throw new ArgumentException("Tab title must not be empty"); }
                var tab = new CasioLabel {
                    AutomationId = String.Format("ATLabel_Tab{0}", idx),
                    BackgroundColor = Color.Transparent,
                    Text = cardItem.TabTitle,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = TAB_TEXT_SIZE
                };
                // Gives automation ids ATLabel_Tab0, ATLabel_Tab1, … in card order.
                idx++;

                // タブレイアウト位置調整に使用するため、初期化時に文字列の幅と高さを取得しておく
                cardItem.TabTitleWidth = MeasureLabelWidth(tab);
                // Height is taken from the font size, not from a measured height.
                cardItem.TabTitleHeight = tab.FontSize;

                Children.Add(tab);
                Tabs.Add(tab);
            }
        }

        /// <summary>
        /// Prepares one swipe from aPrevCardIndex to aCardIndex. The tab, colour, focus-bar and
        /// background animations are handed to AddSwipeCardAnimation. The watch moves on its own
        /// timer by sampling TransitionAnimPosition. When animating, the previous card's hide
        /// animation also runs as a named owner animation.
        /// </summary>
        protected override void InitCardIndexAnimated(uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
        {
            base.InitCardIndexAnimated(aCardIndex, aPrevCardIndex, aNotAnimate);

            CardItem prevCard = CardItems[(int)aPrevCardIndex];
            CardItem nextCard = CardItems[(int)aCardIndex];

            // Only the animated path cancels a running page animation and hides the next card's
            // content until the hide animation ends.
            if (!aNotAnimate) {
                // 実行中のアニメーションがあったらキャンセル
                if (mCardAnimationName != null) {
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated: AbortAnimation - 1");
                    Owner.AbortAnimation(mCardAnimationName);
                    mCardAnimationName = null;
                }
                //全カードのコンテンツ表示状態を初期化
                nextCard.SetElementVisibilities(false);
            }

            prevCard.OnDisappearingStarted(false);
            Log.Debug("", "***** prevCard.OnDisappearingStarted(false):" + aPrevCardIndex);
            ClockUpdater.UpdateClocks();

            // Both cards stay disabled while the transition runs; SetCardIndexImplNoAnim
            // re-enables the arriving card.
            nextCard.SetElementEnabled(false);
            prevCard.SetElementEnabled(false);

            // タブ
            var prevTab = Tabs[(int)aPrevCardIndex];
            var nextTab = Tabs[(int)aCardIndex];
            var prevTabBounds = prevTab.Bounds;
            var nextTabBounds = nextTab.Bounds;
            // Example: previous tab centre at 160 and next at 250 give mTabDx = -90, so the whole
            // row slides 90 left.
            mTabDx = -(nextTabBounds.Center.X - prevTabBounds.Center.X);
            var nextTabBoundsMoved = new Rectangle(nextTab.Bounds.X + mTabDx, nextTab.Bounds.Y, nextTab.Bounds.Width, nextTab.Bounds.Height);
            var tabRect = new Rectangle(nextTabBoundsMoved.X + TAB_TAP_MARGIN, nextTabBoundsMoved.Y + TAB_TAP_MARGIN, nextTabBoundsMoved.Width - TAB_TAP_MARGIN * 2, nextTabBoundsMoved.Height - TAB_TAP_MARGIN * 2);

            // タブ下線とフォーカスバー
            double spread = 20; // 左右5pくらいずつ広げる
            // Only the width of this rectangle is used: the next tab's width plus 20 on each side,
            // which is the target width for the focus bar.
            var prevTabFocusRect = new Rectangle(nextTabBoundsMoved.X - spread, TabBorder.Y - 0.5, nextTabBoundsMoved.Width + spread * 2, 2);

            // ウォッチ
            var nextWatchRect = CardItems[1].WatchBounds;

            // Laying WatchView out once at CardItems[1]'s bounds lets every card position be
            // reached by translation alone.
            AbsoluteLayout.SetLayoutBounds(WatchView, nextWatchRect); // 先に大きい方のサイズにしておいて、Translationで移動させる
            double watchDx = nextCard.WatchBounds.X - prevCard.WatchBounds.X;
            double watchDy = nextCard.WatchBounds.Y - prevCard.WatchBounds.Y;
            mSpring = new Spring(0.06, 5.0 / 10.0, 0, 0);
            mWatchAnimation = new CardAnimation(0, 400.0 / SwipeAnimDuration, (p) => {
                var now = DateTime.Now.TimeOfDay.TotalMilliseconds;
                // Elapsed milliseconds converted to 60 Hz ticks, e.g. 50 ms gives 3. With
                // mWatchAnimationCount at 1, the loop runs twice. A fractional difference such as
                // 2.5 runs three times, so the spring advances per elapsed tick regardless of
                // timer jitter.
                var curWatchAnimationCount = (now - mWatchAnimationTime) * 60f / 1000;
                var steps = curWatchAnimationCount - mWatchAnimationCount;
                for (int i = 0; i < steps; i++) {
                    var point = mSpring.Move(watchDx * p, watchDy * p);
                    // The spring point is relative to the previous card; adding that card's offset
                    // from the layout rect places the watch. A point of (0,0) means the watch sits
                    // exactly at prevCard.WatchBounds.
                    WatchView.TranslationX = point.X + (prevCard.WatchBounds.X - nextWatchRect.X);
                    WatchView.TranslationY = point.Y + (prevCard.WatchBounds.Y - nextWatchRect.Y);
                    mWatchAnimationCount++;
                }
            }, 0, 1, Easing.Linear,
            () => {
                // Start callback: resets the step clock and snaps the watch to the previous card's
                // position.
                mWatchAnimationTime = DateTime.Now.TimeOfDay.TotalMilliseconds;
                mWatchAnimationCount = 1;
                var point = mSpring.Move(0, 0);
                WatchView.TranslationX = point.X + (prevCard.WatchBounds.X - nextWatchRect.X);
                WatchView.TranslationY = point.Y + (prevCard.WatchBounds.Y - nextWatchRect.Y);
            }, () => {
                // End callback: drives the spring to the full offset so the watch finishes at the
                // next card's bounds.
                var point = mSpring.Move(watchDx, watchDy);
                WatchView.TranslationX = point.X + (prevCard.WatchBounds.X - nextWatchRect.X);
                WatchView.TranslationY = point.Y + (prevCard.WatchBounds.Y - nextWatchRect.Y);
            }, true);
            // The timer handler calls mWatchAnimation.Animate with TransitionAnimPosition every 16
            // ms until the timer is stopped.
            StartWatchMoveAnimationTimer();

            // 背景
            double bgMarginRate = 15.0 / 320.0;
            double bgMargin = bgMarginRate * Owner.Navigation.ContentsArea.Width;
            var imageRatio = BackgroundImageSize.Width / BackgroundImageSize.Height;
            var bgW = Owner.Navigation.ContentsArea.Height * imageRatio;
            double next_x;
            if (CardItems.Count > 1) {
                // The background overflow is spread evenly over the card steps. Example: content
                // 320×568 gives bgW 960 and overflow 640; with 3 cards each step is 320, so card 2
                // sits at x = -640. A single card is centred instead.
                next_x = -((bgW - Owner.Navigation.ContentsArea.Width) / (CardItems.Count - 1)) * CardIndex;
            } else {
                next_x = (Owner.Navigation.ContentsArea.Width - bgW) / 2;
            }
            // The pan is applied through TranslationX from 0 to this distance. InitializeLayout
            // later sets the bounds to the target and resets TranslationX to 0.
            double noKemsDx = next_x - BackgroundView.X;

            //文字盤画面を動かすアニメーション
            CardAnimation animBttm = new CardAnimation(0, 400.0 / SwipeAnimDuration, (x) =>
            {
                //文字盤画面アニメーション
                BackgroundView.TranslationX = x;
            },
            0, noKemsDx, Easing.CubicOut);

            AddSwipeCardAnimation(animBttm);

            // タブアニメーション
            CardAnimation animTab1 = new CardAnimation(0, 400.0 / SwipeAnimDuration, (x) => {
                // Every tab gets the same translation, so the row moves as one block.
                foreach (var tab in Tabs) tab.TranslationX = x;
            }, 0, mTabDx, Easing.CubicInOut);
            AddSwipeCardAnimation(animTab1);

            // タブ文字色アニメーション
            CardAnimation animTab2 = new CardAnimation(0, 400.0 / SwipeAnimDuration, (p) => {
                // Per channel, the colour is linearly interpolated from prevColor to nextColor by
                // p. The new tab fades to FOCUS_COLOR, the old tab fades to UNFOCUS_COLOR, and the
                // others stay unfocused.
                for (int i = 0; i < Tabs.Count; i = (i + 1)) {
                    var label = Tabs[i] as CasioLabel;
                    if (label == null) continue;
                    Color prevColor, nextColor;
                    if (i == aCardIndex) {
                        prevColor = UNFOCUS_COLOR;
                        nextColor = FOCUS_COLOR;
                    } else if (i == aPrevCardIndex) {
                        prevColor = FOCUS_COLOR;
                        nextColor = UNFOCUS_COLOR;
                    } else {
                        prevColor = UNFOCUS_COLOR;
                        nextColor = UNFOCUS_COLOR;
                    }
                    Color color = nextColor;
                    if (prevColor != nextColor) {
                        var p_r = prevColor.R + (nextColor.R - prevColor.R) * p;
                        var p_g = prevColor.G + (nextColor.G - prevColor.G) * p;
                        var p_b = prevColor.B + (nextColor.B - prevColor.B) * p;
                        var p_a = prevColor.A + (nextColor.A - prevColor.A) * p;
                        color = Color.FromRgba(p_r, p_g, p_b, p_a);
                    }
                    label.TextColor = color;
                }
            }, 0, 1, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(animTab2);

            // タブフォーカスバーアニメーション
            double diffTabFocusWidth = prevTabFocusRect.Width - TabFocus.Width;
            double prevTabFocusWidth = TabFocus.Width;
            CardAnimation animFocus = new CardAnimation(0, 400.0 / SwipeAnimDuration, (p) => {
                var w = prevTabFocusWidth + diffTabFocusWidth * p;
                var rect = new Rectangle((Width - w) / 2, TabFocus.Y, w, TabFocus.Height);
                AbsoluteLayout.SetLayoutBounds(TabFocus, rect);
                // The gradient background follows the bar's x and width and extends down
                // TAB_HEIGHT.
                var bgBounds = new Rectangle(rect.Location, new Size(rect.Width, TAB_HEIGHT));
                AbsoluteLayout.SetLayoutBounds(TabFocusBg, bgBounds);
            }, 0, 1, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(animFocus);

            // The hide animation runs for prevCard.PageHideAnimDuration at 16 ms ticks. Its finish
            // callback completes the old card's disappearing sequence and clears
            // mCardAnimationName, so a later abort no longer targets it.
            if (!aNotAnimate) {
                nextCard.SetElementEnabled(false);
                prevCard.SetElementEnabled(false);

                // ページを最後尾に隠すアニメーション
                var cardNavDuration = prevCard.PageHideAnimDuration;
                Animation ani = new Animation();
                ani.Add(0.0, 1.0,
                new Animation((p) => {
                    prevCard.AnimatePageCard(p);
                },
                0,
                1,
                Easing.Linear,
                () => {
                    prevCard.OnTransitionAnimationFinished(false);
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnTransitionAnimationFinished(false) " + aPrevCardIndex);

                    prevCard.SetElementVisibilities(false);

                    prevCard.OnDisappearingFinished();
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnDisappearingFinished():" + aPrevCardIndex);

                    // 画面終了
                    mCardAnimationName = null;
                }));

                // The returned name lets OnAnimationAborted and later transitions recognise and
                // abort this animation.
                mCardAnimationName = Owner.StartAnimation(ani, cardNavDuration, Easing.Linear, null, 16u);
            } else {
                // Without animation, the next card's content visibility follows
                // IsVisibleCardContent right away.
                nextCard.SetElementVisibilities(IsVisibleCardContent);
            }

        }

        /**
         * ウォッチアニメーション開始
         */
        public override void StartWatchMoveAnimationTimer()
        {
            // Stopping first means only the newly created timer stays referenced by
            // mAnimationTimer.
            StopWatchMoveAnimationTimer();
            mAnimationTimer = new AnimationTimer(16);
            mAnimationTimer.Elapsed += AnimationTimerEventHandler;
            mAnimationTimer.Start();
        }

        /**
         * ウォッチアニメーション停止
         */
        public override void StopWatchMoveAnimationTimer()
        {
            // Does nothing when no timer is running, so it can be called repeatedly.
            if (mAnimationTimer != null) {
                mAnimationTimer.Stop();
                mAnimationTimer = null;
            }
        }

        /**
         * ウォッチ位置調整
         */
        public override void UpdateWatchPosition()
        {
            // Translation is the difference from CardItems[1]'s bounds. Example: reference X 40
            // and current card X 100 give TranslationX 60.
            var srcBounds = CardItems[1].WatchBounds;
            var newBounds = CardItems[(int)CardIndex].WatchBounds;
            WatchView.TranslationX = newBounds.X - srcBounds.X;
            WatchView.TranslationY = newBounds.Y - srcBounds.Y;
        }

        /**
         * ウォッチアニメーションのイベントリスナ
         */
        public void AnimationTimerEventHandler(Object source, EventArgs e)
        {
            // mWatchAnimation stays null until the first animated transition, so early ticks do
            // nothing.
            if (mWatchAnimation != null) {
                mWatchAnimation.Animate(TransitionAnimPosition);
            }
        }
        
        /**
         * 画面遷移アニメーションキャンセル処理
         */
        public override void OnAnimationAborted(string name)
        {
            // An abort of this control's page animation still reports the current card's
            // transition as finished with true; other names go to the base handling.
            if (name == mCardAnimationName) {
                var nextCard = CardItems[(int)CardIndex];
                nextCard.OnTransitionAnimationFinished(true);
            } else {
                base.OnAnimationAborted(name);
            }
        }
        
		protected override void SetCardIndexImplNoAnim( uint index, bool force = false )
		{
            // 実行中のアニメーションがあったらキャンセル
            if (mCardAnimationName != null) {
                Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim: AbortAnimation - 2");
                Owner.AbortAnimation(mCardAnimationName);
                mCardAnimationName = null;
            }

            // Clamps the requested index; CardIndex is set from the clamped index.
            var newIndex = Math.Max(0, Math.Min(index, (uint)CardItems.Count - 1));
			var prevIndex = CardIndex;
			CardIndex = newIndex;

            // The forced path is synchronous. The old card disappears only if the index changed,
            // and InitializeLayout with init = true also snaps the watch without the spring. The
            // clock updater is then started if it was stopped.
            if (force) {
                var nextCard = CardItems[(int)CardIndex];
                var prevCard = CardItems[(int)prevIndex];

                if (CardIndex != prevIndex) {
                    prevCard.OnDisappearingStarted(false);
                    prevCard.OnDisappearingFinished();
                }

                nextCard.SetElementEnabled(true);

                nextCard.OnAppearingStarted(force);
                Log.Debug("", "***** nextCard.OnAppearingStarted():" + CardIndex);

                InitializeLayout(mWidth, mHeight, true);

                nextCard.OnAppearingFinished();

                if (!ClockUpdater.IsRunning) {
                    ClockUpdater.UpdateClocks();
                    ClockUpdater.Start();
                }
            } else {
                // The same-index branch replays the current card's show animation and hides
                // PrevCardIndex's content, not prevIndex's.
                if (CardIndex == prevIndex) {
                    CardItem nextCard = CardItems[(int)CardIndex];
                    CardItem prevCard = CardItems[(int)PrevCardIndex];

                    nextCard.SetElementEnabled(true);

                    nextCard.OnAppearingStarted(force);
                    Log.Debug("", "***** nextCard.OnAppearingStarted():" + CardIndex);

                    InitTransitionAnimations(CardIndex, PrevCardIndex, true);
                    nextCard.AnimatePageCard(0);
                    // Tabs snap to the new layout now, while card content is laid out again only
                    // when the show animation ends.
                    InitializeTabLayout(mWidth, mHeight, false);

                    //アニメーション中のウォッチはコンテンツを表示しない（特に表示速度を更新する場合があり、チラつくため）
                    nextCard.SetElementVisibilities(IsVisibleCardContent);
                    prevCard.SetElementVisibilities(false);

                    var cardNavDuration = nextCard.PageShowAnimDuration;

                    ClockUpdater.UpdateClocks();

                    // The completion callback finishes the appearing sequence in order: full
                    // layout, transition finished, appearing finished, name cleared, and the clock
                    // updater started if stopped.
                    Animation ani = new Animation();
                    ani.Add(0.0, 1.0,
                    new Animation((p) => {
                        //NOTE:OnAppearing中にページカードのアニメーションを実行すると同時にTransitionアニメーションを実行しなければならない
                        nextCard.AnimatePageCard(p);
                    },
                    0,
                    1,
                    Easing.Linear,
                    () => {
                        //カードコンテンツを表示
                        InitializeLayout(mWidth, mHeight, false);

                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
                        nextCard.OnTransitionAnimationFinished(true);

                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
                        nextCard.OnAppearingFinished();

                        mCardAnimationName = null;

                        if (!ClockUpdater.IsRunning) {
                            ClockUpdater.UpdateClocks();
                            ClockUpdater.Start();
                        }
                    }));

                    mCardAnimationName = Owner.StartAnimation(ani, cardNavDuration, Easing.Linear, null, 16u);

                } else {
                    CardItem nextCard = CardItems[(int)CardIndex];
                    CardItem prevCard = CardItems[(int)prevIndex];

                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(force);
                    Log.Debug("", "***** nextCard.OnAppearingStarted() :" + CardIndex);

                    // Same steps as the same-index branch, but the transition and hidden content
                    // use prevIndex, the index before clamping.
                    InitTransitionAnimations(CardIndex, prevIndex, true);
                    nextCard.AnimatePageCard(0);
                    InitializeTabLayout(mWidth, mHeight, false);
                    nextCard.SetElementVisibilities(IsVisibleCardContent);
                    //アニメーション中のウォッチはコンテンツを表示しない（特に表示速度を更新する場合があり、チラつくため）
                    prevCard.SetElementVisibilities(false);

                    var cardNavDuration = nextCard.PageShowAnimDuration;

                    ClockUpdater.UpdateClocks();

                    Animation ani = new Animation();
                    ani.Add(0.0, 1.0,
                    new Animation((p) => {
                        //NOTE:OnAppearing中にページカードのアニメーションを実行すると同時にTransitionアニメーションを実行しなければならない
                        nextCard.AnimatePageCard(p);
                    },
                    0,
                    1,
                    Easing.Linear,
                    () => {
                        //カードコンテンツを表示
                        InitializeLayout(mWidth, mHeight, false);
                        
                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
                        nextCard.OnTransitionAnimationFinished(true);

                        Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
                        nextCard.OnAppearingFinished();

                        mCardAnimationName = null;

                        if (!ClockUpdater.IsRunning) {
                            ClockUpdater.UpdateClocks();
                            ClockUpdater.Start();
                        }
                    }));

                    mCardAnimationName = Owner.StartAnimation(ani, cardNavDuration, Easing.Linear, null, 16u);

                }
            }
		}
        
        /**
         * 全カードに対し必要要素の表示を調整
         */
		private void SetElementVisibilities( uint aCardIndex )
		{
			for ( int i = 0 ; i < CardItems.Count ; i++ ) {
				var cardItem = CardItems[i];
				// Only the card at aCardIndex can show content, and only while
				// IsVisibleCardContent is true.
				cardItem.SetElementVisibilities( i == aCardIndex && IsVisibleCardContent );
			}
		}

        /**
         * 指定ポイントにのっているタブを探す
         */
        protected override int FindTab( Point point )
		{
			// Returns the first tab whose layout bounds contain the point, or -1 when none does.
			int index = -1;
			for ( int i = 0 ; i < Tabs.Count ; ++i ) {
				var tabBounds = Tabs[i].Bounds;
				if ( tabBounds.Contains( point ) ) {
					index = i;
					break;
				}
			}
			return index;
		}

		/// <summary>
		/// Changes only the tab labels; the underline and focus views keep their opacity.
		/// InitializeTabLayout resets the selected tab to 1.
		/// </summary>
		public override void ChangeTabOpacity(double aOpacity)
		{
			//全タブ
			for (int i = 0; i < Tabs.Count; ++i)
			{
				View tabObj = Tabs[i];
				//透明度変更
				tabObj.Opacity = aOpacity;
			}
		}

        // 初期化時にカード個別で調整が必要な箇所
        public override void InitializeLayout( double width, double height, bool init )
		{
			mWidth = width;
			mHeight = height;

			// A flick counts once it passes half the width, e.g. 160 on a 320-wide control.
			FlickThreshold = (float)(width / 2);

			// 背景
			var bgW = BackgroundImageSize.Width / BackgroundImageSize.Height * height;
			var bgSpread = (bgW - width) / (CardItems.Count - 1);
			Rectangle bgRect;

            if (CardItems.Count > 1) {
                // Same spreading as in InitCardIndexAnimated: card index × step to the left.
                bgRect = new Rectangle(-bgSpread * CardIndex, 0, bgW, height);
            } else {
                bgRect = new Rectangle((width - bgW) / 2, 0, bgW, height);
            }
			AbsoluteLayout.SetLayoutBounds(BackgroundView, bgRect);
			// Clears any pan left by a swipe animation, so the bounds alone now position the
			// background.
			BackgroundView.TranslationX = 0;

			// タブ
			InitializeTabLayout(width, height, init);

			// コンテンツ
			for (int i = 0; i < CardItems.Count; i++)
			{
				var cardItem = CardItems[i];
                LayoutContents(cardItem);
                cardItem.SetElementVisibilities(i == CardIndex && IsVisibleCardContent);
			}

            //　初回表示したとき
            if (init)
            {
                for (int i = 0; i < CardItems.Count; i++)
                {
                    // First display also drops the watch timer and places the watch directly, so
                    // no spring animation plays on the first show.
                    CardItems[i].SetElementVisibilities(i == CardIndex && IsVisibleCardContent);
                }
                Log.Debug("", "***** CardNavigationControlQXST8.InitializeLayout SetElementVisibilities - 1 - " + CardIndex);
                //初回表示では専用のアニメーションを実行させないために、座標を強制的に決定する
                StopWatchMoveAnimationTimer();
                var rect = CardItems[1].WatchBounds;
                AbsoluteLayout.SetLayoutBounds(WatchView, rect);
                UpdateWatchPosition(); 
            }
		}

        // 初期化時とカードインデックス変更時にタブ位置とタブ下線の調整
		private void InitializeTabLayout( double width, double height, bool init )
		{
			// 上下位置はタブの中心
			var y = height - 11 - ( TAB_HEIGHT - 11 ) / 2;
			
			// ライン
			var tabRect = Rectangle.Zero;
			
			// まず選択中タブの矩形を決める
			var curTabData = CardItems[(int)CardIndex];
			var curTabWidth = curTabData.TabTitleWidth + TAB_TAP_MARGIN * 2;
			var curTabHeight = curTabData.TabTitleHeight + TAB_TAP_MARGIN * 2;
            // Example: width 320 and a 60-wide title give an 80-wide tab at x = 120.
            tabRect = new Rectangle((width - curTabWidth) / 2, y - curTabHeight / 2, curTabWidth, curTabHeight);

			// 選択中タブの矩形を保存
			var curTabRect = tabRect;

			// 選択中タブの中心から TAB_OFFSET 分のオフセットで左右にタブを配置していく
			var tabMarginRate = 15.0 / 320.0; // 画像の大きいほうの320pを基準としたレイアウト調整用の画像上の左右余白。320pはxib上のImageOverrideSizeから取得したもの。

			double tabMargin = tabMarginRate * width;
			// At width 320 this is 15×2 + 14 = 44. Rectangles are spaced 44 - 20 = 24 apart, so
			// the title texts are 44 apart.
			double tabOffset = tabMargin * 2 + 14;

			// 中央
			var curTab = Tabs[(int)CardIndex];
			((CasioLabel)curTab).TextColor = FOCUS_COLOR;
			curTab.Opacity = 1;
			AbsoluteLayout.SetLayoutBounds(curTab, tabRect);
			curTab.TranslationX = 0; // アニメーション中だった場合の戻し

            // 左半分
			for ( int i = (int)CardIndex - 1 ; i >= 0 ; --i ) {
				var cardData = CardItems[i] as CardItem;
				var tab = Tabs[i] as CasioLabel;
				
				// タブの中心座標はひとつ前のタブから左にオフセットした座標
				tab.TextColor = UNFOCUS_COLOR;
				var cardTabWidth = cardData.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var cardTabHeight = cardData.TabTitleHeight + TAB_TAP_MARGIN * 2;
                // Example: previous left edge 120 and a 70-wide tab give x = 120 - 24 - 70 = 26.
                tabRect = new Rectangle(
					tabRect.Left - (tabOffset - TAB_TAP_MARGIN * 2) - cardTabWidth, // 右から左に置いているので左端はひとつ前のタブ
					y - cardTabHeight / 2,
					cardTabWidth,
                    cardTabHeight
					);

				// 矩形設定
				AbsoluteLayout.SetLayoutBounds( tab, tabRect );
				tab.TranslationX = 0; // アニメーション中だった場合の戻し
			}
			
			// ひとつ右に動かす
			tabRect = curTabRect;

            // 右半分
            for (int i = (int)CardIndex + 1 ; i < CardItems.Count ; ++i ) {
				var cardData = CardItems[i] as CardItem;
				var tab = Tabs[i] as CasioLabel;
				
				// ひとつ右のタブ
				tab.TextColor = UNFOCUS_COLOR;
				var cardTabWidth = cardData.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var cardTabHeight = cardData.TabTitleHeight + TAB_TAP_MARGIN * 2;
				// Mirror of the left side: each tab starts 24 past the right edge of the one
				// before it at width 320.
				tabRect = new Rectangle(
					tabRect.Right + (tabOffset - TAB_TAP_MARGIN * 2),
					y - cardTabHeight / 2,
					cardTabWidth,
					cardTabHeight
				);
						
				// 矩形設定
				AbsoluteLayout.SetLayoutBounds( tab, tabRect );
				tab.TranslationX = 0; // アニメーション中だった場合の戻し
            }

            // タブ下線
			var lineSpread = 20; // 左右5pくらいずつ広げる
            // One-pixel line across the full width at the top of the tab band.
            var lineRect = new Rectangle(0, height - TAB_HEIGHT, width, 1);
            AbsoluteLayout.SetLayoutBounds( TabBorder, lineRect );
            
            // タブフォーカスバー
            var focusRect = new Rectangle(
				curTabRect.X - lineSpread,
                lineRect.Y - 0.5,
                curTabRect.Width + lineSpread * 2,
				2
			);
			AbsoluteLayout.SetLayoutBounds( TabFocus, focusRect );
            var bgBounds = new Rectangle(focusRect.Location, new Size(focusRect.Width, TAB_HEIGHT));
            AbsoluteLayout.SetLayoutBounds( TabFocusBg, bgBounds );
		}
	}
}
