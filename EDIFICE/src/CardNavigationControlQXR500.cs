/*
 * Lays out and animates a card-switching control: a row of text tabs along the bottom edge, a wide
 * background image that pans sideways, and a watch view that follows a spring toward each card's
 * watch position. CreateTabs builds one label per card, and a label's index in Tabs matches its
 * card's index in CardItems. InitializeLayout and InitializeTabLayout place everything for the
 * current CardIndex. InitCardIndexAnimated sets up swipe animations that move the views away from
 * that layout, and a later full layout pass resets their translations to zero. The watch motion is
 * driven by a 16 ms timer, separate from the other swipe animations.
 */
namespace EDIFICE
{
    using System;
    using System.Collections.Generic;

    using Xamarin.Forms;

    using CASIO_UI_Kit;
    using CASIO_Lib;

    internal class CardNavigationControlQXR500: CardNavigationControl
    {
        /// <summary>
        /// Holds the tab labels in card order, so Tabs[i] belongs to CardItems[i]. Lookups
        /// elsewhere depend on this.
        /// </summary>
        private readonly IList<View> Tabs = new List<View>();

        internal static readonly double TAB_BG_OPACITY = 0.2;
        private static readonly double TAB_TAP_MARGIN = 10;

        private static readonly Size BackgroundImageSize = new Size(960, 568);

        /// <summary>
        /// Horizontal shift that slides the whole tab row so the target tab lands where the
        /// previous tab's centre was.
        /// </summary>
        private double mTabDx;
        private AnimationTimer mAnimationTimer;
        private Spring mSpring;
        private CardAnimation mWatchAnimation;
        /// <summary>
        /// Time of day in milliseconds at which the watch animation started. It is used to work out
        /// how many 60 Hz spring steps are due.
        /// </summary>
        private double mWatchAnimationTime;
        private int mWatchAnimationCount;
        /// <summary>
        /// Size from the last InitializeLayout call. SetCardIndexImplNoAnim reuses it, so it stays
        /// 0 until a layout pass has run.
        /// </summary>
        private double mWidth;
        private double mHeight;

        public CardNavigationControlQXR500(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0) : base(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex)
        {
        }

        protected override void CreateTabs()
        {
            // The children are added in this order: the border, then the gradient, then the focus
            // bar, then the labels. The labels are therefore added last, after all the decoration
            // views.
            TabBorder = new BoxView
            {
                BackgroundColor = Color.FromHex("#454b59"),
                InputTransparent = true,
            };
            Children.Add(TabBorder);

            TabFocusBg = new CasioGradientView
            {
                BackgroundColor = Color.Transparent,
                Opacity = 0.2,
                InputTransparent = true,
                GradientStartColor = Color.FromHex("#3471ef"),
                GradientEndColor = Color.FromRgba(0, 0, 0, 0),
                GradientDirection = CasioGradientView.Direction.BOTTOM_TO_TOP,
            };
            Children.Add(TabFocusBg);

            TabFocus = new BoxView
            {
                BackgroundColor = Color.FromHex("#3471ea"),
                InputTransparent = true,
            };
            Children.Add(TabFocus);

            int index = 0;
            foreach (CardItem cardItem in CardItems)
            {
                // An empty title throws here, but labels for the cards before it have already been
                // added to Children and Tabs.
                if (string.IsNullOrEmpty(cardItem.TabTitle))
                {
                    throw new ArgumentException("Tab title must not be empty");
                }

                var label = new CasioLabel
                {
                    AutomationId = $"ATLabel_Tab{index}",
                    BackgroundColor = Color.Transparent,
                    Text = cardItem.TabTitle,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = TAB_TEXT_SIZE,
                };
                index++;

                // The measured width and the font size are stored on the card, and
                // InitializeTabLayout sizes every tab rectangle from them.
                cardItem.TabTitleWidth = MeasureLabelWidth(label);
                cardItem.TabTitleHeight = label.FontSize;

                Children.Add(label);
                Tabs.Add(label);
            }
        }

        protected override void InitCardIndexAnimated(uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
        {
            base.InitCardIndexAnimated(aCardIndex, aPrevCardIndex, aNotAnimate);

            CardItem prevCard = CardItems[(int)aPrevCardIndex];
            CardItem nextCard = CardItems[(int)aCardIndex];

            if (!aNotAnimate)
            {
                // A page hide or show animation still running from an earlier switch is aborted
                // first, so its finish callback cannot run during this new transition.
                if (mCardAnimationName != null)
                {
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated: AbortAnimation - 1");
                    Owner.AbortAnimation(mCardAnimationName);
                    mCardAnimationName = null;
                }
                
                nextCard.SetElementVisibilities(false, false);
            }

            prevCard.OnDisappearingStarted(false);
            Log.Debug("","***** prevCard.OnDisappearingStarted(false):" + aPrevCardIndex);
            ClockUpdater.UpdateClocks();

            nextCard.SetElementEnabled(false);
            prevCard.SetElementEnabled(false);

            View prevTab = Tabs[(int)aPrevCardIndex];
            View nextTab = Tabs[(int)aCardIndex];
            Rectangle prevBounds = prevTab.Bounds;
            Rectangle nextBounds = nextTab.Bounds;

            // The value is negative when moving right. For example, if the previous tab's centre
            // is at 160 and the next one's is at 240, mTabDx is -80, and every tab slides left by
            // 80.
            mTabDx = -(nextBounds.Center.X - prevBounds.Center.X);

            Rectangle tabOffsetBounds = nextTab.Bounds.Offset(mTabDx, 0);
            const double borderLength = 20;
            // This is the next tab's rectangle after the slide, widened by 20 on each side and 2
            // high. It matches the focus bar that InitializeTabLayout builds, so the end of the
            // animation agrees with the next layout pass.
            Rectangle borderBounds = new Rectangle(tabOffsetBounds.X - borderLength, TabBorder.Y - 0.5, tabOffsetBounds.Width + borderLength * 2, 2);
            // The watch is always laid out at card 1's watch rectangle, so this method needs at
            // least two cards. Per-card positions are expressed as translations away from that
            // rectangle.
            Rectangle watchRect = CardItems[1].WatchBounds;
            AbsoluteLayout.SetLayoutBounds(WatchView, watchRect);
            double watchDx = nextCard.WatchBounds.X - prevCard.WatchBounds.X;
            double watchDy = nextCard.WatchBounds.Y - prevCard.WatchBounds.Y;

            mSpring = new Spring(0.06, 0.5, 0.0, 0.0);
            // Each frame works out how many 60-per-second steps should have happened since the
            // start callback (elapsed ms × 60 / 1000). It then runs the missing steps, moving the
            // spring toward the eased fraction p of the total watch offset. This keeps the spring
            // speed tied to wall-clock time, not to how often frames arrive.
            mWatchAnimation = new CardAnimation(0, 400 / SwipeAnimDuration, (p) =>
            {
                DateTime now = DateTime.Now;
                double currentWatchAnimationCount = (now.TimeOfDay.TotalMilliseconds - mWatchAnimationTime) * 60 / 1000;
                double count = currentWatchAnimationCount - mWatchAnimationCount;
                for (int i = 0; i < count; i++)
                {
                    Point newPosition = mSpring.Move(watchDx * p, watchDy * p);
                    // The spring output is relative to the previous card's watch position. The
                    // added term turns it into a translation from card 1's rectangle, where the
                    // view is actually laid out.
                    WatchView.TranslationX = newPosition.X + (prevCard.WatchBounds.X - watchRect.X);
                    WatchView.TranslationY = newPosition.Y + (prevCard.WatchBounds.Y - watchRect.Y);

                    mWatchAnimationCount++;
                }
            }, 0, 1, Easing.Linear, () =>
            {
                DateTime now = DateTime.Now;
                mWatchAnimationTime = now.TimeOfDay.TotalMilliseconds;
                // The count starts at 1 because the start callback itself performs the first
                // spring step just below.
                mWatchAnimationCount = 1;

                Point newPosition = mSpring.Move(0, 0);
                WatchView.TranslationX = newPosition.X + (prevCard.WatchBounds.X - watchRect.X);
                WatchView.TranslationY = newPosition.Y + (prevCard.WatchBounds.Y - watchRect.Y);
            }, () =>
            {
                // The finish callback moves the spring toward the full offset, so the watch ends
                // at the target even if frames were skipped.
                Point newPosition = mSpring.Move(watchDx, watchDy);

                WatchView.TranslationX = newPosition.X + (prevCard.WatchBounds.X - watchRect.X);
                WatchView.TranslationY = newPosition.Y + (prevCard.WatchBounds.Y - watchRect.Y);
            }, true);
            // This starts the timer that calls mWatchAnimation.Animate with
            // TransitionAnimPosition. Without the timer, the spring animation is never driven.
            StartWatchMoveAnimationTimer();

            double backgroundIamgeRatio = BackgroundImageSize.Width / BackgroundImageSize.Height;
            double backgroundImageWidth = Owner.Navigation.ContentsArea.Height * backgroundIamgeRatio;
            double backgroundLeft;
            if (CardItems.Count > 1)
            {
                // The image overflow is split evenly across the card gaps. For example, with a
                // height of 568 and a width of 320, the image is 960 wide and overflows by 640.
                // With 3 cards each step is 320, so CardIndex 2 gives a left edge of -640.
                backgroundLeft = -((backgroundImageWidth - Owner.Navigation.ContentsArea.Width) / (CardItems.Count - 1)) * CardIndex;
            }
            else
            {
                // only 1 tab case
                backgroundLeft = (Owner.Navigation.ContentsArea.Width - backgroundImageWidth) / 2;
            }
            // The pan is applied as a TranslationX from the current layout X. InitializeLayout
            // later sets the bounds to the new left edge and resets the translation to 0.
            double backgroundDx = backgroundLeft - BackgroundView.X;

            CardAnimation backgroundImageAnimation = new CardAnimation(0, 400 / SwipeAnimDuration, (x) =>
            {
                BackgroundView.TranslationX = x;
            }, 0, backgroundDx, Easing.CubicOut, null, null, false);
            AddSwipeCardAnimation(backgroundImageAnimation);

            // All tabs share one translation from 0 to mTabDx, so they keep their spacing while
            // they slide.
            CardAnimation tabAnimation = new CardAnimation(0, 400 / SwipeAnimDuration, (x) =>
            {
                foreach (View tab in Tabs)
                {
                    tab.TranslationX = x;
                }
            }, 0, mTabDx, Easing.CubicInOut, null, null, false);
            AddSwipeCardAnimation(tabAnimation);

            // Each RGBA channel is interpolated linearly. The target tab fades from UNFOCUS_COLOR
            // to FOCUS_COLOR, the previous tab fades the other way, and every other tab stays
            // unfocused. At p = 0.5 the channels are halfway between the two colours. If both
            // indices are equal, the first branch wins.
            CardAnimation tabColorAnimation = new CardAnimation(0, 400 / SwipeAnimDuration, (p) =>
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    CasioLabel tab = Tabs[i] as CasioLabel;
                    if (tab != null)
                    {
                        Color unfocusColor, focusColor;
                        if (i == aCardIndex)
                        {
                            unfocusColor = UNFOCUS_COLOR;
                            focusColor = FOCUS_COLOR;
                        }
                        else if (i == aPrevCardIndex)
                        {
                            unfocusColor = FOCUS_COLOR;
                            focusColor = UNFOCUS_COLOR;
                        }
                        else
                        {
                            unfocusColor = UNFOCUS_COLOR;
                            focusColor = UNFOCUS_COLOR;
                        }

                        Color newFocusColor = focusColor;
                        if (unfocusColor != focusColor)
                        {
                            double r = unfocusColor.R + (focusColor.R - unfocusColor.R) * p;
                            double g = unfocusColor.G + (focusColor.G - unfocusColor.G) * p;
                            double b = unfocusColor.B + (focusColor.B - unfocusColor.B) * p;
                            double a = unfocusColor.A + (focusColor.A - unfocusColor.A) * p;

                            newFocusColor = Color.FromRgba(r, g, b, a);
                        }

                        tab.TextColor = newFocusColor;
                    }
                }
            }, 0.0, 1.0, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(tabColorAnimation);

            // The focus bar's width is interpolated from its current width to the width of
            // borderBounds, and it stays centred in the control's Width. The gradient background
            // follows the same x and width, with TAB_HEIGHT as its height.
            double diffTabFocusWidth = borderBounds.Width - TabFocus.Width;
            double prevTabFocusWidth = TabFocus.Width;
            CardAnimation tabFocusAnimation = new CardAnimation(0, 400 / SwipeAnimDuration, (p) =>
            {
                double newWidth = (prevTabFocusWidth + (diffTabFocusWidth * p));
                Rectangle focusBounds = new Rectangle((Width - newWidth) / 2, TabFocus.Y, newWidth, TabFocus.Height);
                AbsoluteLayout.SetLayoutBounds(TabFocus, focusBounds);

                var bgBounds = new Rectangle(focusBounds.Location, new Size(focusBounds.Width, TAB_HEIGHT));
                AbsoluteLayout.SetLayoutBounds(TabFocusBg, bgBounds);
            }, 0.0, 1.0, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(tabFocusAnimation);

            if (!aNotAnimate)
            {
                nextCard.SetElementEnabled(false);
                prevCard.SetElementEnabled(false);

                // Only the previous card is animated out here, over its PageHideAnimDuration. The
                // animation name is stored so that it can be aborted and so that
                // OnAnimationAborted can recognise it.
                uint duration = prevCard.PageHideAnimDuration;
                Animation animation = new Animation();
                animation.Add(0.0, 1.0, new Animation((p) =>
                {
                    prevCard.AnimatePageCard(p);
                }, 0, 1, Easing.Linear, () =>
                {
                    // On completion the previous card's callbacks run in this order: transition
                    // finished, then hidden, then disappearing finished. After that the name is
                    // cleared to show that no card animation is running.
                    prevCard.OnTransitionAnimationFinished(false);
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnTransitionAnimationFinished(false) " + aPrevCardIndex);
                    prevCard.SetElementVisibilities(false, false);

                    prevCard.OnDisappearingFinished();
                    Log.Debug("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnDisappearingFinished():" + aPrevCardIndex);

                    mCardAnimationName = null;
                }));
                mCardAnimationName = Owner.StartAnimation(animation, duration, Easing.Linear, null, 16);
            }
            else
            {
                // With no animation, the next card's content visibility is set right away,
                // following IsVisibleCardContent.
                nextCard.SetElementVisibilities(IsVisibleCardContent, false);
            }
        }

        public override void StartWatchMoveAnimationTimer()
        {
            // Any existing timer is stopped first, so repeated calls leave only one timer firing
            // the handler.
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

        public override void UpdateWatchPosition()
        {
            // The translation is measured from card 1's watch rectangle, the same base that
            // InitializeLayout and InitCardIndexAnimated give WatchView as its layout bounds.
            Rectangle watchRect = CardItems[1].WatchBounds;
            Rectangle cardWatchRect = CardItems[(int)CardIndex].WatchBounds;
            WatchView.TranslationX = cardWatchRect.X - watchRect.X;
            WatchView.TranslationY = cardWatchRect.Y - watchRect.Y;
        }

        public void AnimationTimerEventHandler(object source, System.EventArgs e)
        {
            if (mWatchAnimation != null)
            {
                // mWatchAnimation stays null until the first InitCardIndexAnimated call. Until
                // then, ticks do nothing.
                mWatchAnimation.Animate(TransitionAnimPosition);
            }
        }

        public override void OnAnimationAborted(string name)
        {
            // When the tracked card animation is aborted, only the current card is told its
            // transition finished. Other animation names go to the base class.
            if (name == mCardAnimationName)
            {
                CardItem card = CardItems[(int)CardIndex];
                card.OnTransitionAnimationFinished(true);
            }
            else
            {
                base.OnAnimationAborted(name);
            }
        }

        protected override void SetCardIndexImplNoAnim(uint index, bool force = false)
        {
            if (mCardAnimationName != null)
            {
                Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim: AbortAnimation - 2");
                Owner.AbortAnimation(mCardAnimationName);
                mCardAnimationName = null;
            }

            // The previous index is captured before CardIndex is overwritten, and the branches
            // below use it to pick the card to hide.
            uint prevCardIndex = CardIndex;
            CardIndex = index;

            // The forced path skips the show animation. It fires the disappearing callbacks only
            // if the index really changed, then relayouts with init = true, which also resets the
            // watch position and stops the watch timer.
            if (force)
            {
                CardItem nextCard = CardItems[(int)CardIndex];
                CardItem prevCard = CardItems[(int)prevCardIndex];

                if (CardIndex != prevCardIndex)
                {
                    prevCard.OnDisappearingStarted(false);
                    prevCard.OnDisappearingFinished();
                }

                nextCard.SetElementEnabled(true);
                nextCard.OnAppearingStarted(force);
                Log.Debug("","***** nextCard.OnAppearingStarted():" + CardIndex);

                // This uses the stored size, so a layout pass must already have run.
                InitializeLayout(mWidth, mHeight, true);

                nextCard.OnAppearingFinished();

                if (ClockUpdater.IsRunning == false)
                {
                    ClockUpdater.UpdateClocks();
                    ClockUpdater.Start();
                }
            }
            else
            {
                // When the index did not change, the card to hide is taken from the PrevCardIndex
                // property rather than the local prevCardIndex. Apart from that, this branch
                // matches the one below.
                if (CardIndex == prevCardIndex)
                {
                    CardItem nextCard = CardItems[(int)CardIndex];
                    CardItem prevCard = CardItems[(int)PrevCardIndex];

                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(force);
                    Log.Debug("","***** nextCard.OnAppearingStarted():" + CardIndex);

                    // The transition animations are prepared without animating.
                    // AnimatePageCard(0.0) then puts the card in its start state before its
                    // elements are shown.
                    InitTransitionAnimations(CardIndex, PrevCardIndex, true);
                    nextCard.AnimatePageCard(0.0);
                    // Only the tabs are laid out now, without init. The full layout runs when the
                    // show animation finishes.
                    InitializeTabLayout(mWidth, mHeight, false);

                    nextCard.SetElementVisibilities(IsVisibleCardContent, false);
                    prevCard.SetElementVisibilities(false, false);

                    uint duration = nextCard.PageShowAnimDuration;
                    ClockUpdater.UpdateClocks();

                    Animation animation = new Animation();
                    animation.Add(0.0, 1.0, new Animation((p) =>
                    {
                        nextCard.AnimatePageCard(p);
                    }, 0, 1, Easing.Linear, () =>
                    {
                        InitializeLayout(mWidth, mHeight, false);

                        Log.Debug("","***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
                        nextCard.OnTransitionAnimationFinished(true);
                        Log.Debug("","***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
                        nextCard.OnAppearingFinished();

                        mCardAnimationName = null;

                        if (ClockUpdater.IsRunning == false)
                        {
                            ClockUpdater.UpdateClocks();
                            ClockUpdater.Start();
                        }
                    }));
                    // The show animation lasts PageShowAnimDuration with a 16 ms rate. Its name is
                    // kept so that a later switch can abort it.
                    mCardAnimationName = Owner.StartAnimation(animation, duration, Easing.Linear, null, 16);
                }
                else
                {
                    CardItem nextCard = CardItems[(int)CardIndex];
                    CardItem prevCard = CardItems[(int)prevCardIndex];
                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(force);
                    Log.Debug("","***** nextCard.OnAppearingStarted() :" + CardIndex);

                    // The previous card here is the one recorded before CardIndex changed.
                    InitTransitionAnimations(CardIndex, prevCardIndex, true);
                    nextCard.AnimatePageCard(0.0);
                    InitializeTabLayout(mWidth, mHeight, false);

                    nextCard.SetElementVisibilities(IsVisibleCardContent, false);
                    prevCard.SetElementVisibilities(false, false);

                    uint duration = nextCard.PageShowAnimDuration;
                    ClockUpdater.UpdateClocks();

                    Animation animation = new Animation();
                    animation.Add(0.0, 1.0, new Animation((p) =>
                    {
                        nextCard.AnimatePageCard(p);
                    }, 0, 1, Easing.Linear, () =>
                    {
                        InitializeLayout(mWidth, mHeight, false);

                        Log.Debug("","***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
                        nextCard.OnTransitionAnimationFinished(true);
                        Log.Debug("","***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
                        nextCard.OnAppearingFinished();

                        mCardAnimationName = null;

                        if (ClockUpdater.IsRunning == false)
                        {
                            ClockUpdater.UpdateClocks();
                            ClockUpdater.Start();
                        }
                    }));
                    mCardAnimationName = Owner.StartAnimation(animation, duration, Easing.Linear, null, 16);
                }
            }
        }

        private void SetElementVisibilities(uint aCardIndex)
        {
            for (int i = 0; i < CardItems.Count; i++)
            {
                CardItem cardItem = CardItems[i];
                // Only the card at aCardIndex can be shown, and only while IsVisibleCardContent is
                // true.
                cardItem.SetElementVisibilities(i == aCardIndex && IsVisibleCardContent, false);
            }
        }

        /// <summary>
        /// Returns the index of the first tab whose layout Bounds contain the point, or -1 if none
        /// do.
        /// </summary>
        protected override int FindTab(Point point)
        {
            int index = -1;

            for (int i = 0; i < Tabs.Count; i++)
            {
                var tab = Tabs[i];
                if (tab.Bounds.Contains(point))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        public override void ChangeTabOpacity(double aOpacity)
        {
            // Only the tab labels change opacity. The border, focus bar and gradient keep their
            // own opacity.
            for (int i = 0; i < Tabs.Count; i++)
            {
                var tab = Tabs[i];
                tab.Opacity = aOpacity;
            }
        }

        public override void InitializeLayout(double width, double height, bool init)
        {
            mWidth = width;
            mHeight = height;

            // A flick has to travel half the control's width to count.
            FlickThreshold = (float)(width / 2);

            double backgroundIamgeRatio = BackgroundImageSize.Width / BackgroundImageSize.Height;
            // The image keeps its 960:568 aspect ratio and fills the full height. Its left edge
            // follows the same per-card stepping as the background animation in
            // InitCardIndexAnimated.
            double backgroundImageWidth = height * backgroundIamgeRatio;
            double backgroundLeft;
            if (CardItems.Count > 1)
            {
                backgroundLeft = -((backgroundImageWidth - width) / (CardItems.Count - 1)) * CardIndex;
            }
            else
            {
                // only 1 tab case
                backgroundLeft = (width - backgroundImageWidth) / 2;
            }

            Rectangle backgroundBounds = new Rectangle(backgroundLeft, 0, backgroundImageWidth, height);
            AbsoluteLayout.SetLayoutBounds(BackgroundView, backgroundBounds);
            // This clears any translation left by the swipe pan, since the new bounds already hold
            // the final position.
            BackgroundView.TranslationX = 0;

            InitializeTabLayout(width, height, init);

            for (int i = 0; i < CardItems.Count; i++)
            {
                CardItem card = CardItems[i];

                LayoutContents(card);
                card.SetElementVisibilities(i == CardIndex && IsVisibleCardContent, false);
            }

            // Only the init pass stops the watch timer and snaps the watch to the current card's
            // rectangle. A non-init pass leaves the watch wherever its animation put it.
            if (init)
            {
                for (int i = 0; i < CardItems.Count; i++)
                {
                    CardItem card = CardItems[i];
                    card.SetElementVisibilities(i == CardIndex && IsVisibleCardContent, false);
                }
                Log.Debug("","***** CardNavigationControlQXST8.InitializeLayout SetElementVisibilities - 1 - " + CardIndex);

                StopWatchMoveAnimationTimer();

                Rectangle watchRect = CardItems[1].WatchBounds;
                AbsoluteLayout.SetLayoutBounds(WatchView, watchRect);
                UpdateWatchPosition();
            }
        }

        private void InitializeTabLayout(double width, double height, bool init)
        {
            // This is the vertical centre line that every tab rectangle is centred on.
            double tabTop = height - 11f - ((TAB_HEIGHT - 11) / 2);
            Rectangle tabBounds = Rectangle.Zero;
            // Spacing scales with the width relative to 320. At a width of 320 the scale is 1.
            double scale = width / 320;

            Rectangle focusBounds;
            {
                CardItem card = CardItems[(int)CardIndex];
                // Each tab rectangle is its title size plus a tap margin of 10 on every side. The
                // focused tab is centred horizontally.
                double tabWidth = card.TabTitleWidth + TAB_TAP_MARGIN * 2;
                double tabHeight = card.TabTitleHeight + TAB_TAP_MARGIN * 2;
                tabBounds = new Rectangle((width - tabWidth) / 2, tabTop - (tabHeight / 2), tabWidth, tabHeight);

                focusBounds = tabBounds;
            }

            double TabMarginConstant = 15.0;
            double VelocityToIncreaseMarginRate = 14;
            // At scale 1 this is 15 × 2 + 14 = 44. Neighbouring rectangles are then placed 44 - 20
            // = 24 apart, so the visible gap between titles is 44.
            double tabMargin = (TabMarginConstant * scale) * 2 + VelocityToIncreaseMarginRate;

            // focused tab
            {
                CardItem card = CardItems[(int)CardIndex];
                // The cast always succeeds because CreateTabs puts only CasioLabel instances into
                // Tabs.
                CasioLabel tab = Tabs[(int)CardIndex] as CasioLabel;
                tab.TextColor = FOCUS_COLOR;
                tab.Opacity = 1.0;

                AbsoluteLayout.SetLayoutBounds(tab, tabBounds);
                // This resets the slide translation applied by the tab animation, because the new
                // bounds already put the focused tab in the centre.
                tab.TranslationX = 0;
            }

            // less indexed tab
            {
                // Tabs before the focused one are placed right to left, each to the left of the
                // one placed before it.
                for (int index = (int)CardIndex - 1; index >= 0; index--)
                {
                    CardItem card = CardItems[index];
                    CasioLabel tab = Tabs[index] as CasioLabel;
                    tab.TextColor = UNFOCUS_COLOR;

                    double tabWidth = card.TabTitleWidth + TAB_TAP_MARGIN * 2;
                    double tabHeight = card.TabTitleHeight + TAB_TAP_MARGIN * 2;
                    tabBounds = new Rectangle(tabBounds.Left - (tabMargin - TAB_TAP_MARGIN * 2) - tabWidth, tabTop - (tabHeight / 2), tabWidth, tabHeight);

                    AbsoluteLayout.SetLayoutBounds(tab, tabBounds);
                    tab.TranslationX = 0;
                }
            }

            // greater indexed tab
            {
                // The rightward chain starts again from the focused tab's rectangle, since the
                // leftward loop overwrote tabBounds.
                tabBounds = focusBounds;
                for (int index = (int)CardIndex + 1; index < CardItems.Count; index++)
                {
                    CardItem card = CardItems[index];
                    CasioLabel tab = Tabs[index] as CasioLabel;
                    tab.TextColor = UNFOCUS_COLOR;

                    double tabWidth = card.TabTitleWidth + TAB_TAP_MARGIN * 2;
                    double tabHeight = card.TabTitleHeight + TAB_TAP_MARGIN * 2;
                    tabBounds = new Rectangle(tabBounds.Right + (tabMargin - TAB_TAP_MARGIN * 2), tabTop - (tabHeight / 2), tabWidth, tabHeight);

                    AbsoluteLayout.SetLayoutBounds(tab, tabBounds);
                    tab.TranslationX = 0;
                }
            }

            // The border is a 1-high line TAB_HEIGHT above the bottom, the top of the tab strip.
            Rectangle bd = new Rectangle(0, height - TAB_HEIGHT, width, 1);
            AbsoluteLayout.SetLayoutBounds(TabBorder, bd);

            // The focus bar is 2 high and starts 0.5 above the border line. It is 20 wider than
            // the focused tab on each side, matching borderBounds in InitCardIndexAnimated.
            Rectangle focus = new Rectangle(focusBounds.X - 20, bd.Y - 0.5, focusBounds.Width + 20 * 2, 2);
            AbsoluteLayout.SetLayoutBounds(TabFocus, focus);

            // The gradient highlight starts at the focus bar's top-left corner and covers the tab
            // strip height below it.
            var bgBounds = new Rectangle(focus.Location, new Size(focus.Width, TAB_HEIGHT));
            AbsoluteLayout.SetLayoutBounds(TabFocusBg, bgBounds);
        }
    }
}
