/*
 * Runs a card-swiping screen with a row of text tabs along the bottom, a background image that
 * pans as cards change, and a watch view that follows each card's watch position through a spring.
 * CreateTabs builds the tab views once. InitializeLayout and InitializeTabLayout place everything
 * for CardIndex and reset leftover translations to zero. InitCardIndexAnimated then builds swipe
 * animations that translate the background, tabs, focus bar and watch away from that resting
 * layout toward the next card. The card page fade is a separate animation whose name is kept in
 * mCardAnimationName, so a later change or an abort can cancel it or match it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Rectangle = Xamarin.Forms.Rectangle;
using Size = Xamarin.Forms.Size;
using Color = Xamarin.Forms.Color;
using TextAlignment = Xamarin.Forms.TextAlignment;
using CASIO_Lib;
using CASIO_UI_Kit;
using WatchConstants = CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    public class CardNavigationControlQXMD1 : CardNavigationControl
    {
        public static readonly double TAB_BG_OPACITY = 0.2;
        /// <summary>
        /// Padding added on each side of a tab title, so each tab's layout box, and so its tap
        /// target in FindTab, is 20 units wider and taller than the measured text.
        /// </summary>
        private static readonly double TAB_TAP_MARGIN = 10;

        /// <summary>
        /// Only the aspect ratio is used, to scale the background image to the available height;
        /// the image is then wider than the screen and slides across it card by card.
        /// </summary>
        private static readonly Size BackgroundImageSize = new Size(960, 568);

        /// <summary>
        /// Horizontal shift of the whole tab row that brings the next tab's center to where the
        /// current tab's center was; it is negative when moving to a tab further right.
        /// </summary>
        private double mTabDx;

        private readonly IList<View> Tabs = new List<View>();
        /// <summary>
        /// Ticks every 16 ms and feeds TransitionAnimPosition into mWatchAnimation while a swipe is
        /// in progress.
        /// </summary>
        private AnimationTimer mAnimationTimer;
        private Spring mSpring;
        private CardAnimation mWatchAnimation;
        /// <summary>
        /// Time of day in milliseconds when the watch spring animation started; together with
        /// mWatchAnimationCount it tells how many 60 fps spring steps are still owed.
        /// </summary>
        private double mWatchAnimationTime;
        private int mWatchAnimationCount;

        /// <summary>
        /// Last size given to InitializeLayout, kept so card changes can run layout again without
        /// being passed a size.
        /// </summary>
        private double mWidth;
        private double mHeight;

        public CardNavigationControlQXMD1(GshockAppPage owner, IWatchProvider watchProvider,
            string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0)
            : base(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex)
        {
        }
        /// <summary>
        /// Builds the shared tab decorations and one label per card, measuring each title so
        /// InitializeTabLayout can size tabs without measuring again.
        /// </summary>
        protected override void CreateTabs()
        {
            // Border, gradient and focus bar are added before the labels, so they are drawn
            // underneath the tab text.
            TabBorder = new BoxView
            {
                BackgroundColor = Color.FromHex("#454b59"),
                InputTransparent = true
            };

            Children.Add(TabBorder);

            TabFocusBg = new CasioGradientView()
            {
                BackgroundColor = Color.Transparent,
                Opacity = 0.2,
                InputTransparent = true,
                GradientStartColor = Color.FromHex("#3471ef"),
                GradientEndColor = Color.FromRgba(0, 0, 0, 0),
                GradientDirection = CasioGradientView.Direction.TopToBottom,

            };

            Children.Add(TabFocusBg);

            TabFocus = new BoxView
            {
                BackgroundColor = Color.FromHex("#3471ea"),
                InputTransparent = true
            };

            Children.Add(TabFocus);

            int tabindex = 0;
            foreach (var card in CardItems)
            {
                // A card with a null or empty title throws, which aborts creation of the remaining
                // tabs.
                if (string.IsNullOrEmpty(card.TabTitle))
                {
                    throw new ArgumentException("Tab title must not be empty");
                }

                var tab = new CasioLabel
                {
                    AutomationId = $"ATLabel_Tab{tabindex}",
                    BackgroundColor = Color.Transparent,
                    Text = card.TabTitle,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = TAB_TEXT_SIZE
                };
                tabindex++;
                // The text height stored on the card is the font size rather than a measured
                // height.
                card.TabTitleWidth = MeasureLabelWidth(tab);
                card.TabTitleHeight = tab.FontSize;
                Children.Add(tab);

                // Tabs is filled in CardItems order, so a card index is also a tab index
                // everywhere else in this class.
                Tabs.Add(tab);
            }
        }

        /// <summary>
        /// Prepares a swipe from aPrevCardIndex to aCardIndex: both cards are disabled, the watch,
        /// background, tabs, tab colors and focus bar get swipe animations, and when animating, the
        /// previous card fades out through its own page animation.
        /// </summary>
        protected override void InitCardIndexAnimated(uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
        {
            base.InitCardIndexAnimated(aCardIndex, aPrevCardIndex, aNotAnimate);

            CardItem prevCard = CardItems[(int)aPrevCardIndex];
            CardItem nextCard = CardItems[(int)aCardIndex];

            if(!aNotAnimate)
            {
                // A page fade still running from an earlier change is cancelled before a new one
                // starts, so the two never drive the cards at once.
                if (mCardAnimationName != null)
                {
                    Log.Debug("", @"***** CardNavigationControlQXST8.InitCardIndexAnimated: AbortAnimation - 1");
                    Owner.AbortAnimation(mCardAnimationName);
                    mCardAnimationName = null;
                }

                nextCard.SetElementVisibilities(false, false);
            }

            prevCard.OnDisappearingStarted(false);
            Log.Debug("", @"***** prevCard.OnDisappearingStarted(false):" + aPrevCardIndex);

            ClockUpdater.UpdateClocks();
            nextCard.SetElementEnabled(false);
            prevCard.SetElementEnabled(false);

            var curTabView = Tabs[(int)aPrevCardIndex];
            var nextTabview = Tabs[(int)aCardIndex];
            var curTabRenderRect = curTabView.Bounds;
            var nextTabRenderRect = nextTabview.Bounds;
            // Example: current tab center X 160 and next tab center X 230 give mTabDx -70, sliding
            // every tab 70 to the left.
            mTabDx = -(nextTabRenderRect.Center.X - curTabRenderRect.Center.X);

            var nextTabRenderRectOffsetX = nextTabview.Bounds.Offset(mTabDx, 0);

            var diff = 20.0;

            // Only the width of this rectangle is read later: the next tab's box widened by 20 on
            // each side, the same widening InitializeTabLayout gives the focus bar, so the
            // animated bar ends at its resting width.
            var nextTabRenderBorderRectWidth = new Rectangle(
                nextTabRenderRectOffsetX.X - diff,
                TabBorder.Y - 0.5,
                nextTabRenderRectOffsetX.Width + diff * 2,
                2);

            // The watch view is laid out at the second card's watch bounds and reaches every
            // card's position by translation, the same scheme UpdateWatchPosition uses.
            Rectangle watchRect = CardItems[1].WatchBounds;
            AbsoluteLayout.SetLayoutBounds(WatchView, watchRect);

            var watchDx = nextCard.WatchBounds.X - prevCard.WatchBounds.X;
            var watchDy = nextCard.WatchBounds.Y - prevCard.WatchBounds.Y;

            mSpring = new Spring(0.06, 0.5, 0, 0);
            // Each progress call steps the spring toward the swipe offset scaled by p, one step
            // per elapsed 60 fps frame, so the spring's motion follows wall-clock time rather than
            // how often progress is reported.
            mWatchAnimation = new CardAnimation(0, 400.0 / SwipeAnimDuration, p =>
            {
                DateTime date = DateTime.Now;
                // Example: 50 ms after start this is 3 frames; with mWatchAnimationCount at 1, the
                // loop below runs 2 spring steps and brings the count to 3.
                var curWatchAnimationCount = (date.TimeOfDay.TotalMilliseconds - mWatchAnimationTime) * 60 / 1000.0;
                var frame = curWatchAnimationCount - mWatchAnimationCount;
                for (int i = 0; i < frame; i++)
                {
                    var offset = mSpring.Move(watchDx * p, watchDy * p);
                    // The spring offset is relative to the previous card's watch position, which
                    // is itself relative to the second card's bounds where the view is laid out.
                    WatchView.TranslationX = offset.X + prevCard.WatchBounds.X - watchRect.X;
                    WatchView.TranslationY = offset.Y + prevCard.WatchBounds.Y - watchRect.Y;
                    mWatchAnimationCount++;
                }
            }, 0, 1, Easing.Linear,
            () =>
            {
                DateTime date = DateTime.Now;
                // On start, the clock and step count are reset so the first progress call only
                // steps for frames elapsed since now.
                mWatchAnimationTime = date.TimeOfDay.TotalMilliseconds;
                mWatchAnimationCount = 1;
                var offset = mSpring.Move(0, 0);
                WatchView.TranslationX = offset.X + prevCard.WatchBounds.X - watchRect.X;
                WatchView.TranslationY = offset.Y + prevCard.WatchBounds.Y - watchRect.Y;
            },
            () =>
            {
                // On completion, one step is taken toward the full offset between the two cards'
                // watch positions.
                var offset = mSpring.Move(watchDx, watchDy);
                WatchView.TranslationX = offset.X + prevCard.WatchBounds.X - watchRect.X;
                WatchView.TranslationY = offset.Y + prevCard.WatchBounds.Y - watchRect.Y;
            },
            true
            );
            // The timer keeps calling mWatchAnimation between progress updates; see
            // AnimationTimerEventHandler.
            StartWatchMoveAnimationTimer();
            double scaleOfImage =
                BackgroundImageSize.Width / BackgroundImageSize.Height;
            double newWidthOfImage =
                Owner.Navigation.ContentsArea.Height * scaleOfImage;
            double bgPositionX;
            if (CardItems.Count > 1)
            {
                // Example: contents height 568 gives an image width of 960; with contents width
                // 320 and 3 cards each step is (960 - 320) / 2 = 320, so card 2 sits at X -640 and
                // the image's right edge meets the screen's right edge.
                bgPositionX = -((newWidthOfImage - Owner.Navigation.ContentsArea.Width) / (CardItems.Count - 1)) * CardIndex;
            }
            else
            {
                // With a single card the image is simply centered.
                bgPositionX = (Owner.Navigation.ContentsArea.Width - newWidthOfImage) / 2;
            }
            // Animated as a translation from the current layout X; InitializeLayout later moves
            // the layout bounds to the target and resets TranslationX to 0.
            var bgDx = bgPositionX - BackgroundView.X;

            var bgAnimation = new CardAnimation(0, 400.0 / SwipeAnimDuration,
                x =>
                {
                    BackgroundView.TranslationX = x;
                }, 0, bgDx, Easing.CubicOut);
            AddSwipeCardAnimation(bgAnimation);

            // All tabs move together by mTabDx, keeping their spacing.
            var tabDOAnimation = new CardAnimation(0, 400.0 / SwipeAnimDuration,
                x =>
                {
                    foreach (var tab in Tabs)
                    {
                        tab.TranslationX = x;
                    }
                }, 0, mTabDx, Easing.CubicInOut);
            AddSwipeCardAnimation(tabDOAnimation);


            // Crossfades text color for the two tabs involved in the change; every other tab stays
            // at UNFOCUS_COLOR.
            var tapTextAnim = new CardAnimation(0, 400.0 / SwipeAnimDuration,
                p =>
                {
                    for (int i = 0; i < Tabs.Count; i++)
                    {
                        var tab = Tabs[i] as CasioLabel;
                        if (tab != null)
                        {
                            Color tabPrevTextColor;
                            Color tabTextColor;
                            if (i == aCardIndex)
                            {
                                tabPrevTextColor = UNFOCUS_COLOR;
                                tabTextColor = FOCUS_COLOR;
                            }
                            else if (i == aPrevCardIndex)
                            {
                                tabPrevTextColor = FOCUS_COLOR;
                                tabTextColor = UNFOCUS_COLOR;
                            }
                            else
                            {
                                tabPrevTextColor = UNFOCUS_COLOR;
                                tabTextColor = UNFOCUS_COLOR;
                            }
                            Color textColor = tabTextColor;
                            if (tabPrevTextColor != tabTextColor)
                            {
                                // Linear per-channel blend: at p = 0.5 each RGBA channel is
                                // halfway between the old and new color.
                                var r = tabPrevTextColor.R + (tabTextColor.R - tabPrevTextColor.R) * p;
                                var g = tabPrevTextColor.G + (tabTextColor.G - tabPrevTextColor.G) * p;
                                var b = tabPrevTextColor.B + (tabTextColor.B - tabPrevTextColor.B) * p;
                                var a = tabPrevTextColor.A + (tabTextColor.A - tabPrevTextColor.A) * p;
                                textColor = Color.FromRgba(r, g, b, a);
                            }
                            tab.TextColor = textColor;
                        }
                    }
                }, 0, 1, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(tapTextAnim);

            // The focus bar's width is animated from its current width to the next tab's widened
            // width.
            var diffTabFocusWidth = nextTabRenderBorderRectWidth.Width - TabFocus.Width;
            var prevTabFocusWidth = TabFocus.Width;

            CardAnimation tabMoveAnimation = new CardAnimation(0, 400.0 / SwipeAnimDuration,
                p =>
                {
                    var moveWidth = prevTabFocusWidth + (diffTabFocusWidth * p);
                    // The bar is recentered on the control's width each frame, since the next tab
                    // will itself end up centered.
                    var reloc = new Rectangle((this.Width - moveWidth) / 2, TabFocus.Y, moveWidth, TabFocus.Height);
                    AbsoluteLayout.SetLayoutBounds(TabFocus, reloc);
                    var bgBounds = new Rectangle(reloc.Location, new Size(reloc.Width, TAB_HEIGHT));
                    AbsoluteLayout.SetLayoutBounds(TabFocusBg, bgBounds);
                }, 0, 1, Easing.Linear, null, null, true);
            AddSwipeCardAnimation(tabMoveAnimation);
            // Only when animating does the previous card fade out; the fade runs over the previous
            // card's PageHideAnimDuration at a 16 ms frame rate.
            if (!aNotAnimate)
            {
                nextCard.SetElementEnabled(false);
                prevCard.SetElementEnabled(false);
                uint prevCardHideAnimDuration = prevCard.PageHideAnimDuration;
                Xamarin.Forms.Animation anim = new Xamarin.Forms.Animation();
                anim.Add(0, 1, new Xamarin.Forms.Animation(
                    ((double p) =>
                    {
                        prevCard.AnimatePageCard(p);
                    }), 0, 1, Easing.Linear, () =>
                    {
                        // When the fade ends, the previous card is hidden and told it has
                        // disappeared, and the stored name is cleared so later changes do not try
                        // to abort it.
                        prevCard.OnTransitionAnimationFinished(false);
                        Log.Debug("", @"***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnTransitionAnimationFinished(false) " + aPrevCardIndex);
                        prevCard.SetElementVisibilities(false, false);
                        prevCard.OnDisappearingFinished();
                        Log.Debug("", @"***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnDisappearingFinished():" + aPrevCardIndex);
                        mCardAnimationName = null;
                    }));
                // The returned name is what later calls pass to AbortAnimation and what
                // OnAnimationAborted compares against.
                mCardAnimationName =
                    Owner.StartAnimation(anim, prevCardHideAnimDuration, Easing.Linear, null, (uint)16);
            }
            else
                nextCard.SetElementVisibilities(IsVisibleCardContent, false);
        }

        /// <summary>
        /// A running timer is stopped first, so only one timer ever feeds the watch animation from
        /// this call.
        /// </summary>
        public override void StartWatchMoveAnimationTimer()
        {
            StopWatchMoveAnimationTimer();
            mAnimationTimer = new AnimationTimer(16);
            mAnimationTimer.Elapsed += AnimationTimerEventHandler;
            mAnimationTimer.Start();
        }

        /// <summary>
        /// Clears the field after stopping, so a second call does nothing.
        /// </summary>
        public override void StopWatchMoveAnimationTimer()
        {
            if (mAnimationTimer != null)
            {
                mAnimationTimer.Stop();
                mAnimationTimer = null;
            }
        }

        /// <summary>
        /// Places the watch at the current card's position with no animation, as a translation from
        /// the second card's watch bounds where the view is laid out. Example: second card X 100
        /// and current card X 40 give TranslationX -60.
        /// </summary>
        public override void UpdateWatchPosition()
        {
            Rectangle srcBounds = this.CardItems[1].WatchBounds;
            Rectangle currentBounds = this.CardItems[(int)this.CardIndex].WatchBounds;
            this.WatchView.TranslationX = (currentBounds.X - srcBounds.X);
            this.WatchView.TranslationY = (currentBounds.Y - srcBounds.Y);
        }

        /// <summary>
        /// Each tick re-evaluates the watch animation at the current transition position, letting
        /// the spring catch up on frames elapsed since the previous tick.
        /// </summary>
        public void AnimationTimerEventHandler(Object source, EventArgs e)
        {
            if (mWatchAnimation != null)
            {
                mWatchAnimation.Animate(TransitionAnimPosition);
            }
        }
        /// <summary>
        /// When our own page fade is aborted, the card at CardIndex is still told its transition
        /// finished, so it is not left mid-transition; other names go to the base class.
        /// </summary>
        public override void OnAnimationAborted(string name)
        {
            if (name == mCardAnimationName)
            {
                var nextCard = CardItems[(int)CardIndex];
                nextCard.OnTransitionAnimationFinished(true);
            }
            else
                base.OnAnimationAborted(name);
        }
        /// <summary>
        /// Switches to a card without a swipe: cancels any running page fade, clamps the index,
        /// then either snaps the new card in (force) or fades it in over its PageShowAnimDuration.
        /// </summary>
        protected override void SetCardIndexImplNoAnim(uint index, bool force = false)
        {
            if (mCardAnimationName != null)
            {
                Log.Debug("", @"***** CardNavigationControlQXST8.SetCardIndexImplNoAnim: AbortAnimation - 2");
                Owner.AbortAnimation(mCardAnimationName);
                mCardAnimationName = null;
            }

            // Clamps into 0 to Count - 1: index 7 with 3 cards gives 2; with no cards Count - 1 is
            // -1 and the result is 0.
            uint newIndex = (uint)Math.Max(0, Math.Min(index, CardItems.Count - 1));
            var old = CardIndex;
            CardIndex = newIndex;
            // Forced: the old card disappears immediately, a full layout with init true snaps the
            // watch and tabs to the new card, and the clock updater is started if it is not
            // running.
            if (force)
            {
                var nextCard = CardItems[(int)CardIndex];
                var prevCard = CardItems[(int)old];

                if (CardIndex != old)
                {
                    prevCard.OnDisappearingStarted(false);
                    prevCard.OnDisappearingFinished();
                }
                nextCard.SetElementEnabled(true);
                nextCard.OnAppearingStarted(force);
                Log.Debug("", @"***** nextCard.OnAppearingStarted():" + CardIndex);
                InitializeLayout(mWidth, mHeight, true);
                nextCard.OnAppearingFinished();
                if (!ClockUpdater.IsRunning)
                {
                    ClockUpdater.UpdateClocks();
                    ClockUpdater.Start();
                }
            }
            else
            {
                // Same index: the card being replaced is taken from PrevCardIndex rather than old,
                // since old equals the new index.
                if (CardIndex == old)
                {
                    var nextCard = CardItems[(int)CardIndex];
                    var prevCard = CardItems[(int)PrevCardIndex];
                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(force);
                    Log.Debug("", @"***** nextCard.OnAppearingStarted():" + CardIndex);
                    // Transitions are set up with no swipe animation before the page fade, and the
                    // tabs are laid out for the new card at once.
                    InitTransitionAnimations(CardIndex, PrevCardIndex, true);
                    nextCard.AnimatePageCard(0);
                    InitializeTabLayout(mWidth, mHeight, false);
                    nextCard.SetElementVisibilities(IsVisibleCardContent, false);
                    prevCard.SetElementVisibilities(false, false);
                    uint nextCardShowAnimDuration = nextCard.PageShowAnimDuration;
                    ClockUpdater.UpdateClocks();
                    Xamarin.Forms.Animation anim = new Xamarin.Forms.Animation();
                    anim.Add(0, 1, new Xamarin.Forms.Animation(
                        ((double p) =>
                        {
                            nextCard.AnimatePageCard(p);
                        }), 0, 1, Easing.Linear, () =>
                        {
                            // After the fade a full layout runs again, moving background and watch
                            // to their final resting positions, before the card is told it has
                            // finished appearing.
                            InitializeLayout(mWidth, mHeight, false);
                            Log.Debug("", @"***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
                            nextCard.OnTransitionAnimationFinished(true);
                            Log.Debug("", @"***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
                            nextCard.OnAppearingFinished();
                            mCardAnimationName = null;
                            if (!ClockUpdater.IsRunning)
                            {
                                ClockUpdater.UpdateClocks();
                                ClockUpdater.Start();
                            }
                        }));

                    mCardAnimationName =
                            Owner.StartAnimation(anim, nextCardShowAnimDuration, Easing.Linear, null, (uint)16);
                }
                else
                {
                    var nextCard = CardItems[(int)CardIndex];
                    var prevCard = CardItems[(int)old];
                    nextCard.SetElementEnabled(true);
                    nextCard.OnAppearingStarted(false);
                    Log.Debug("", @"***** nextCard.OnAppearingStarted() :" + CardIndex);
                    InitTransitionAnimations(CardIndex, old, true);
                    nextCard.AnimatePageCard(0);
                    InitializeTabLayout(mWidth, mHeight, false);
                    nextCard.SetElementVisibilities(IsVisibleCardContent, false);
                    prevCard.SetElementVisibilities(false, false);
                    uint nextCardShowAnimDuration = nextCard.PageShowAnimDuration;
                    ClockUpdater.UpdateClocks();
                    Xamarin.Forms.Animation anim = new Xamarin.Forms.Animation();
                    anim.Add(0, 1, new Xamarin.Forms.Animation(
                        ((double p) =>
                        {
                            nextCard.AnimatePageCard(p);
                        }), 0, 1, Easing.Linear, () =>
                        {
                            InitializeLayout(mWidth, mHeight, false);
                            Log.Debug("", @"***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
                            nextCard.OnTransitionAnimationFinished(true);
                            Log.Debug("", @"***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
                            nextCard.OnAppearingFinished();
                            mCardAnimationName = null;
                            if (!ClockUpdater.IsRunning)
                            {
                                ClockUpdater.UpdateClocks();
                                ClockUpdater.Start();
                            }
                        }));
                    mCardAnimationName =
                            Owner.StartAnimation(anim, nextCardShowAnimDuration, Easing.Linear, null, (uint)16);
                }
            }
        }

        /// <summary>
        /// Shows content only for the card at aCardIndex, and then only when IsVisibleCardContent
        /// is set; every other card is hidden.
        /// </summary>
        private void SetElementVisibilities(uint aCardIndex)
        {
            for (int i = 0; i < CardItems.Count; i++)
            {
                var card = CardItems[i];
                card.SetElementVisibilities(i == aCardIndex && IsVisibleCardContent, false);
            }
        }

        /// <summary>
        /// Returns the first tab whose bounds contain the point, or -1 when none does; bounds
        /// include the tap margin added in InitializeTabLayout.
        /// </summary>
        protected override int FindTab(Point point)
        {
            int index = -1;
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (Tabs[i].Bounds.Contains(point))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Changes the opacity of the tab labels only; border and focus decorations are left as
        /// they are.
        /// </summary>
        public override void ChangeTabOpacity( double aOpacity)
        {
            for (int i = 0; i < Tabs.Count; i++)
            {
                var tab = Tabs[i];
                tab.Opacity = aOpacity;
            }
        }
        /// <summary>
        /// Lays out background, tabs and every card for CardIndex at the given size; with init true
        /// it also stops the watch timer and snaps the watch to the current card.
        /// </summary>
        public override void InitializeLayout(double width, double height, bool init)
        {
            mWidth = width;
            mHeight = height;
            // A swipe must cover half the width to count as a flick.
            FlickThreshold = (float)(width / 2);
            double scaleOfImage =
                BackgroundImageSize.Width / BackgroundImageSize.Height;
            double newWidthOfImage =
                height * scaleOfImage;

            double bgPositionX;
            if (CardItems.Count > 1)
            {
                bgPositionX = -((newWidthOfImage - width) / (CardItems.Count - 1)) * CardIndex;
            }
            else
            {
                bgPositionX = (width - newWidthOfImage) / 2;
            }
            var bgimageReloc = new Rectangle(bgPositionX, 0, newWidthOfImage, height);
            AbsoluteLayout.SetLayoutBounds(BackgroundView, bgimageReloc);
            // Resetting translation here folds any swipe translation into the new layout bounds.
            BackgroundView.TranslationX = 0;
            InitializeTabLayout(width, height, init);
            for (int i = 0; i < CardItems.Count; i++)
            {
                var card = CardItems[i];
                LayoutContents(card);
                card.SetElementVisibilities(i == CardIndex && IsVisibleCardContent, false);
            }
            if (init)
            {
                for (int i = 0; i < CardItems.Count; i++)
                {
                    CardItems[i].SetElementVisibilities(i == CardIndex && IsVisibleCardContent, false);
                }
                Log.Debug("", @"***** CardNavigationControlQXST8.InitializeLayout SetElementVisibilities - 1 - " + CardIndex);
                StopWatchMoveAnimationTimer();

                // Layout bounds come from the second card; UpdateWatchPosition then adds the
                // translation to the current card.
                Rectangle watchBounds = CardItems[1].WatchBounds;
                AbsoluteLayout.SetLayoutBounds(WatchView, watchBounds);
                UpdateWatchPosition();
            }
        }

        /// <summary>
        /// Centers the current tab and lines the others up to its left and right, sets focus and
        /// unfocus colors, and places the border line, focus bar and gradient under the current
        /// tab.
        /// </summary>
        private void InitializeTabLayout(double width, double height, bool init)
        {
            // Tab centers sit on one line near the bottom: with height 500 and TAB_HEIGHT 51, tabY
            // is 500 - 11 - 20 = 469.
            var tabY = height - 11 - ((TAB_HEIGHT - 11) / 2);
            Rectangle baseTabRelocrect = Rectangle.Zero;

            var currentCard = CardItems[(int)CardIndex];
            var currentTabWidth = currentCard.TabTitleWidth + TAB_TAP_MARGIN * 2;
            var currentTabHeight = currentCard.TabTitleHeight + TAB_TAP_MARGIN * 2;
            baseTabRelocrect = new Rectangle((width - currentTabWidth) / 2, tabY - (currentTabHeight / 2), currentTabWidth, currentTabHeight);
            var centeringTabRelocRect = baseTabRelocrect;

            // Spacing scales with width: at width 320 gap is 15 and tabGap is 44; as each tab box
            // carries 10 of padding per side, neighbouring boxes are placed 24 apart and the text
            // 44 apart.
            var gap = 15 * (width / 320);
            var tabGap = gap * 2 + 14;
            {
                // The current tab is centered with full opacity, and its translation from any
                // swipe is cleared.
                var tabTextView = Tabs[(int)CardIndex] as CasioLabel;

                tabTextView.TextColor = FOCUS_COLOR;

                tabTextView.Opacity = 1;
                AbsoluteLayout.SetLayoutBounds(tabTextView, baseTabRelocrect);

                tabTextView.TranslationX = 0;

            }

            // Tabs left of the current one are chained outward right to left, each placed from the
            // left edge of the one just placed.
            for (int i = (int)CardIndex - 1; i >= 0; i--)
            {
                var card = CardItems[i];
                var tabTextView = Tabs[i] as CasioLabel;

                tabTextView.TextColor = UNFOCUS_COLOR;

                var tabWidth = card.TabTitleWidth + TAB_TAP_MARGIN * 2;
                var tabHeight = card.TabTitleHeight + TAB_TAP_MARGIN * 2;

                baseTabRelocrect =
                    new Rectangle(baseTabRelocrect.Left - (tabGap - TAB_TAP_MARGIN * 2) - tabWidth, tabY - (tabHeight / 2), tabWidth, tabHeight);
                AbsoluteLayout.SetLayoutBounds(tabTextView, baseTabRelocrect);

                tabTextView.TranslationX = 0;

            }

            // The chain restarts at the centered tab so tabs to the right grow outward from it.
            baseTabRelocrect = centeringTabRelocRect;
            for (int i = (int)CardIndex + 1; i < CardItems.Count; i++)
            {
                var card = CardItems[i];
                var tabTextView = Tabs[i] as CasioLabel;

                tabTextView.TextColor = UNFOCUS_COLOR;

                var tabWidth = card.TabTitleWidth + TAB_TAP_MARGIN * 2;
                var tabHeight = card.TabTitleHeight + TAB_TAP_MARGIN * 2;

                baseTabRelocrect =
                    new Rectangle(
                        baseTabRelocrect.Right + (tabGap - TAB_TAP_MARGIN * 2),
                        tabY - (tabHeight / 2), tabWidth, tabHeight);
                AbsoluteLayout.SetLayoutBounds(tabTextView, baseTabRelocrect);

                tabTextView.TranslationX = 0;
            }

            // A 1-unit line across the full width at the top of the tab strip.
            var tabBorderRelocRect = new Rectangle(0, height - TAB_HEIGHT, width, 1);
            AbsoluteLayout.SetLayoutBounds(TabBorder, tabBorderRelocRect);

            // The focus bar is 2 tall, centered on the border line, and extends 20 past the
            // current tab box on each side, matching the width the swipe animation targets.
            var tabFocusRelocRect = new Rectangle(centeringTabRelocRect.X - 20, tabBorderRelocRect.Y - 0.5, centeringTabRelocRect.Width + 40, 2);
            AbsoluteLayout.SetLayoutBounds(TabFocus, tabFocusRelocRect);

            // The gradient hangs from the focus bar down through the whole tab strip height.
            var tabFocusBgRelocRect = new Rectangle(tabFocusRelocRect.Location, new Size(tabFocusRelocRect.Width, TAB_HEIGHT));
            AbsoluteLayout.SetLayoutBounds(TabFocusBg, tabFocusBgRelocRect);
        }
    }
}
