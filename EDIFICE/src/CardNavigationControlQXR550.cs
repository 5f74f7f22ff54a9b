/*
 * Runs a card pager that shows a row of text tabs along the bottom, a single shared watch view and
 * a background image wider than the screen, and animates all of them when the selected card
 * changes. CreateTabs builds the tab strip's border, focus bar, focus gradient and one label per
 * card. InitializeLayout and InitializeTabLayout then place everything for the current CardIndex,
 * with the selected tab centred and the others packed to its left and right. InitCardIndexAnimated
 * registers swipe animations for the background, tabs, tab colours and focus width, and moves the
 * watch with a spring stepped from a timer. SetCardIndexImplNoAnim switches cards with only the
 * card's own show animation. mCardAnimationName holds the running page animation so that a later
 * switch can abort it first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CASIO_UI_Kit;
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
	internal class CardNavigationControlQXR550 : CardNavigationControl
	{
		/// <summary>
		/// Opacity of the gradient drawn behind the focused tab.
		/// </summary>
		internal static readonly double TAB_BG_OPACITY = 0.2;
		/// <summary>
		/// Padding added on every side of a tab title so the tab box is a larger tap target for
		/// FindTab. InitializeTabLayout subtracts it again from the spacing, so the visible gap
		/// between titles stays `space`.
		/// </summary>
		private static readonly double TAB_TAP_MARGIN = 10;
		/// <summary>
		/// Only the aspect ratio is used: the background is scaled to the content height, so its
		/// width is height * 960 / 568.
		/// </summary>
		private static readonly Size BackgroundImageSize = new Size(960, 568);
		/// <summary>
		/// One label per CardItem in the same order, so a card index is also a tab index.
		/// </summary>
		private readonly IList<View> Tabs = new List<View>();
		/// <summary>
		/// Shift that brings the next tab's centre to where the previous tab's centre was. Example:
		/// previous centre 160, next centre 300 gives -140.
		/// </summary>
		private double mTabDx;
		private AnimationTimer mAnimationTimer;
		private Spring mSpring;
		private CardAnimation mWatchAnimation;
		/// <summary>
		/// Time of day in milliseconds at which the watch spring animation was reset;
		/// mWatchAnimationCount counts the spring steps applied since then.
		/// </summary>
		private double mWatchAnimationTime;
		private int mWatchAnimationCount;
		/// <summary>
		/// Last size given to InitializeLayout, reused by SetCardIndexImplNoAnim, which has no size
		/// of its own.
		/// </summary>
		private double mWidth;
		private double mHeight;

		public CardNavigationControlQXR550(GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0) :
			base(owner, watchProvider, backgroundImage, cardItems, defaultItemIndex)
		{
		}

		/// <summary>
		/// Children are added border first, then gradient, then focus bar, then labels, so the
		/// labels draw on top. The decorative views are InputTransparent so taps pass through to
		/// the tabs.
		/// </summary>
		protected override void CreateTabs()
		{
			BoxView borderView = new BoxView()
			{
				BackgroundColor = Color.FromHex("#454b59"),
				InputTransparent = true,
			};
			TabBorder = borderView;
			Children.Add(TabBorder);

			CasioGradientView tabFocusBg = new CasioGradientView()
			{
				BackgroundColor = Color.Transparent,
				Opacity = TAB_BG_OPACITY,
				InputTransparent = true,
				GradientStartColor = Color.FromHex("#3471ef"),
				GradientEndColor = Color.FromRgba(0, 0, 0, 0),
				GradientDirection = CasioGradientView.Direction.BOTTOM_TO_TOP,
			};
			TabFocusBg = tabFocusBg;
			Children.Add(TabFocusBg);

			BoxView focus = new BoxView()
			{
				BackgroundColor = Color.FromHex("#3471ea"),
				InputTransparent = true,
			};
			TabFocus = focus;
			Children.Add(TabFocus);

			int i = 0;
			foreach (CardItem item in CardItems)
			{
				if (string.IsNullOrEmpty(item.TabTitle))
				{
					throw new ArgumentException("Tab title must not be empty");
				}
				CasioLabel tab = new CasioLabel
				{
					AutomationId = string.Format("ATLabel_Tab{0}", i),
					BackgroundColor = Color.Transparent,
					Text = item.TabTitle,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = TAB_TEXT_SIZE
				};
				i++;
				// Width is measured once here, and the height is taken from the font size rather
				// than measured. InitializeTabLayout sizes every tab box from these two values.
				item.TabTitleWidth = MeasureLabelWidth(tab);
				item.TabTitleHeight = tab.FontSize;

				Children.Add(tab);
				Tabs.Add(tab);
			}
		}

		/// <summary>
		/// Starts a swipe from aPrevCardIndex to aCardIndex by disabling both cards, registering
		/// the background, tab, colour and focus animations and starting the watch spring. Unless
		/// aNotAnimate is set, it also plays the previous card's hide animation.
		/// </summary>
		protected override void InitCardIndexAnimated(uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
		{
			base.InitCardIndexAnimated(aCardIndex, aPrevCardIndex, aNotAnimate);

			CardItem prevCard = CardItems[(int)aPrevCardIndex];
			CardItem nextCard = CardItems[(int)aCardIndex];

			if (!aNotAnimate)
			{
				// A page animation still running from an earlier switch is aborted first, so its
				// finish callback cannot act on cards that are now changing.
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

			nextCard.SetElementEnabled(false);
			prevCard.SetElementEnabled(false);

			View prevTab = Tabs[(int)aPrevCardIndex];
			View nextTab = Tabs[(int)aCardIndex];

			Rectangle prevTabRect = prevTab.Bounds;
			Rectangle nextTabRect = nextTab.Bounds;
			// Tabs are laid out with the previous card centred, so moving every tab by mTabDx
			// centres the new one.
			mTabDx = -(nextTabRect.Center.X - prevTabRect.Center.X);

			Rectangle tabOffsetBounds = nextTab.Bounds.Offset(mTabDx, 0);

			double tabFocusMargin = 20;
			// Only this rectangle's Width is used later, as the target width of the focus bar: the
			// new tab's width plus 20 on each side.
			Rectangle borderBounds = new Rectangle(
				tabOffsetBounds.X - tabFocusMargin,
				TabBorder.Y - 0.5,
				tabOffsetBounds.Width + tabFocusMargin * 2,
				2);

			// The watch view is laid out at card 1's WatchBounds and every card's position is
			// expressed as a translation from there, so at least two cards must exist.
			Rectangle watchRect = CardItems[1].WatchBounds;
			AbsoluteLayout.SetLayoutBounds(this.WatchView, watchRect);

			double watchDx = nextCard.WatchBounds.X - prevCard.WatchBounds.X;
			double watchDy = nextCard.WatchBounds.Y - prevCard.WatchBounds.Y;
			mSpring = new Spring(0.06, 0.5, 0, 0);
			mWatchAnimation = new CardAnimation(
				0.0, 400.0 / SwipeAnimDuration, (p) =>
				{
					DateTime now = DateTime.Now;
					// Counts 1/60 s frames since the reset and applies only the ones still
					// missing, so the number of spring steps follows elapsed time rather than how
					// often the timer fires. Example: reset sets the count to 1; 50 ms later the
					// frame count is 3, addOn is 2, and two steps run toward watchDx * p.
					double currentWatchAnimationCount = ((now.TimeOfDay.TotalMilliseconds - mWatchAnimationTime) * 60) / 1000;
					double addOn = currentWatchAnimationCount - mWatchAnimationCount;
					for (int i = 0; i < addOn; i++)
					{
						Point point = mSpring.Move(watchDx * p, watchDy * p);
						// The spring position is relative to the previous card's watch spot.
						// Adding that spot's offset from the reference rectangle puts the watch at
						// the previous card at (0,0) and at the next card at (watchDx, watchDy).
						WatchView.TranslationX = point.X + (prevCard.WatchBounds.X - watchRect.X);
						WatchView.TranslationY = point.Y + (prevCard.WatchBounds.Y - watchRect.Y);
						mWatchAnimationCount++;
					}
				}, 0, 1, Easing.Linear, () =>
				{
					// Resets the step clock and the count, then places the watch at the previous
					// card's position.
					DateTime now = DateTime.Now;
					mWatchAnimationTime = now.TimeOfDay.TotalMilliseconds;
					mWatchAnimationCount = 1;
					Point point = mSpring.Move(0, 0);
					WatchView.TranslationX = point.X + (prevCard.WatchBounds.X - watchRect.X);
					WatchView.TranslationY = point.Y + (prevCard.WatchBounds.Y - watchRect.Y);
				}, () =>
				{
					// Moves the spring toward the full displacement, i.e. the next card's watch
					// position.
					Point point = mSpring.Move(watchDx, watchDy);
					WatchView.TranslationX = point.X + (prevCard.WatchBounds.X - watchRect.X);
					WatchView.TranslationY = point.Y + (prevCard.WatchBounds.Y - watchRect.Y);
				},
				repeat: true);
			StartWatchMoveAnimationTimer();

			// Pans the background so the first card shows its left edge and the last card its
			// right edge. Example: content 375 x 600 gives an image width of about 1014; with 3
			// cards each step is about 319.5, so card 2 sits at about -639. With one card the
			// image is centred.
			double imageAsp = BackgroundImageSize.Width / BackgroundImageSize.Height;
			double backgroundImageWidth = Owner.Navigation.ContentsArea.Height * imageAsp;
			double bgX;
			if (CardItems.Count > 1)
			{
				bgX = -((backgroundImageWidth - Owner.Navigation.ContentsArea.Width) / (CardItems.Count - 1)) * CardIndex;
			}
			else
			{
				bgX = (Owner.Navigation.ContentsArea.Width - backgroundImageWidth) / 2;
			}
			// The animation only translates from 0 to dx. InitializeLayout later moves the bounds
			// to bgX and resets TranslationX to 0.
			double dx = bgX - BackgroundView.X;

			CardAnimation bgRectAnim = new CardAnimation(
				0.0, 400.0 / SwipeAnimDuration, (x) =>
				{
					BackgroundView.TranslationX = x;
				}, 0, dx, Easing.CubicOut, null, null,
				false);
			AddSwipeCardAnimation(bgRectAnim);

			// All tabs slide together by mTabDx, which keeps their spacing.
			CardAnimation tabAnim = new CardAnimation(
				0.0, 400.0 / SwipeAnimDuration, (x) =>
				{
					foreach (View tab in Tabs)
					{
						tab.TranslationX = x;
					}
				}, 0, mTabDx, Easing.CubicInOut, null, null,
				false);
			AddSwipeCardAnimation(tabAnim);

			CardAnimation prevCardAnim = new CardAnimation(
				0.0, 400.0 / SwipeAnimDuration, (p) =>
				{
					// Only the new and previous tabs change colour; any other tab keeps
					// UNFOCUS_COLOR. Views that are not Labels are skipped.
					for (int i = 0; i < Tabs.Count; ++i)
					{
						var label = Tabs[i] as Label;
						if (label == null)
						{
							continue;
						}
						Color from;
						Color to;
						if (i == aCardIndex)
						{
							from = UNFOCUS_COLOR;
							to = FOCUS_COLOR;
						}
						else if (i == aPrevCardIndex)
						{
							from = FOCUS_COLOR;
							to = UNFOCUS_COLOR;
						}
						else
						{
							from = UNFOCUS_COLOR;
							to = UNFOCUS_COLOR;
						}
						Color current = to;
						if (from != to)
						{
							// Each channel is interpolated linearly; at p = 0.5 the colour is
							// halfway between FOCUS_COLOR and UNFOCUS_COLOR.
							double r = from.R + (to.R - from.R) * p;
							double g = from.G + (to.G - from.G) * p;
							double b = from.B + (to.B - from.B) * p;
							double a = from.A + (to.A - from.A) * p;
							current = Color.FromRgba(r, g, b, a);
						}
						label.TextColor = current;
					}
				}, 0, 1, Easing.Linear, null, null, true);
			AddSwipeCardAnimation(prevCardAnim);

			// The focus bar changes from its current width to the new tab's width plus margins. It
			// stays horizontally centred because the selected tab always ends up centred. The
			// gradient follows it at TAB_HEIGHT tall.
			double diffTabFocusWidth = borderBounds.Width - TabFocus.Width;
			double prevTabFocusWidth = TabFocus.Width;
			CardAnimation tabFocusRectAnim = new CardAnimation(
				0.0, 400.0 / SwipeAnimDuration, (p) =>
				{
					double tabFocusWidth = prevTabFocusWidth + diffTabFocusWidth * p;
					Rectangle tabFocusRect = new Rectangle(
						(Width - tabFocusWidth) / 2,
						TabFocus.Y,
						tabFocusWidth,
						TabFocus.Height);
					AbsoluteLayout.SetLayoutBounds(TabFocus, tabFocusRect);

					Rectangle tabFocusBgRect = new Rectangle(
						tabFocusRect.Location,
						new Size(tabFocusRect.Width, TAB_HEIGHT));
					AbsoluteLayout.SetLayoutBounds(TabFocusBg, tabFocusBgRect);
				}, 0, 1, Easing.Linear, null, null, true);
			AddSwipeCardAnimation(tabFocusRectAnim);

			// The previous card's hide animation runs through the owner. Its finish callback hides
			// that card, completes its disappearing sequence and clears mCardAnimationName.
			if (!aNotAnimate)
			{
				nextCard.SetElementEnabled(false);
				prevCard.SetElementEnabled(false);

				uint duration = prevCard.PageHideAnimDuration;
				Animation animation = new Animation();
				animation.Add(0, 1,
					new Animation((p) =>
				{
						prevCard.AnimatePageCard(p);
					}, 0, 1, Easing.Linear, () =>
					{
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
				// Without animation the new card's content is shown at once, following
				// IsVisibleCardContent.
				nextCard.SetElementVisibilities(IsVisibleCardContent, false);
			}
		}

		/// <summary>
		/// Any existing timer is stopped first, so only one timer feeds AnimationTimerEventHandler.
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
		/// Places the watch at the current card's spot as a translation from card 1's rectangle.
		/// Example: card 1 at X 100 and current card at X 140 gives TranslationX 40.
		/// </summary>
		public override void UpdateWatchPosition()
		{
			Rectangle originalWatchRect = CardItems[1].WatchBounds;
			Rectangle watchRect = CardItems[(int)CardIndex].WatchBounds;
			WatchView.TranslationX = watchRect.X - originalWatchRect.X;
			WatchView.TranslationY = watchRect.Y - originalWatchRect.Y;
		}

		/// <summary>
		/// Each tick advances the watch animation to the current TransitionAnimPosition; before the
		/// first swipe mWatchAnimation is null and nothing moves.
		/// </summary>
		public void AnimationTimerEventHandler(object source, EventArgs e)
		{
			if (mWatchAnimation != null)
			{
				mWatchAnimation.Animate(TransitionAnimPosition);
			}
		}

		/// <summary>
		/// If the aborted animation is this control's page animation, the current card is told its
		/// transition finished with true; any other name goes to the base handler.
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
		/// Switches to index without the swipe. With force set, it finishes the previous card
		/// immediately and lays everything out. Otherwise it re-lays the tabs and plays the new
		/// card's show animation, completing the layout in the finish callback.
		/// </summary>
		protected override void SetCardIndexImplNoAnim(uint index, bool force = false)
		{
			if (mCardAnimationName != null)
			{
				Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim: AbortAnimation - 2");
				Owner.AbortAnimation(mCardAnimationName);
				mCardAnimationName = null;
			}

			uint prevCardIndex = CardIndex;
			// CardIndex is set before any layout call because the layout methods read it.
			CardIndex = index;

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
				Log.Debug("", "***** nextCard.OnAppearingStarted():" + CardIndex);
				// init = true also stops the watch timer and snaps the watch to this card.
				InitializeLayout(mWidth, mHeight, true);
				nextCard.OnAppearingFinished();
				// Clocks are refreshed and started only when the updater is not already running.
				if (!ClockUpdater.IsRunning)
				{
					ClockUpdater.UpdateClocks();
					ClockUpdater.Start();
				}
			}
			else
			{
				if (CardIndex == prevCardIndex)
				{
					CardItem nextCard = CardItems[(int)CardIndex];
					// On this same-index path the previous card comes from the PrevCardIndex
					// property, not the local prevCardIndex, which equals CardIndex here.
					CardItem prevCard = CardItems[(int)PrevCardIndex];
					nextCard.SetElementEnabled(true);
					nextCard.OnAppearingStarted(force);
					Log.Debug("", "***** nextCard.OnAppearingStarted():" + CardIndex);
					InitTransitionAnimations(CardIndex, PrevCardIndex, true);
					// Puts the card at the start of its show animation before it becomes visible.
					nextCard.AnimatePageCard(0);
					// Only the tabs are re-laid now; the full layout runs when the show animation
					// finishes.
					InitializeTabLayout(mWidth, mHeight, false);
					nextCard.SetElementVisibilities(IsVisibleCardContent, false);
					prevCard.SetElementVisibilities(false, false);

					uint duration = nextCard.PageShowAnimDuration;
					ClockUpdater.UpdateClocks();
					Animation animation = new Animation();
					animation.Add(0, 1,
						new Animation((p) =>
						{
							nextCard.AnimatePageCard(p);
						}, 0, 1, Easing.Linear, () =>
						{
							InitializeLayout(mWidth, mHeight, false);
							Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
							nextCard.OnTransitionAnimationFinished(true);
							Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
							nextCard.OnAppearingFinished();
							mCardAnimationName = null;
							if (!ClockUpdater.IsRunning)
							{
								ClockUpdater.UpdateClocks();
								ClockUpdater.Start();
							}
						}));
					mCardAnimationName = Owner.StartAnimation(animation, duration, Easing.Linear, null, 16);
				}
				else
				{
					CardItem nextCard = CardItems[(int)CardIndex];
					CardItem prevCard = CardItems[(int)prevCardIndex];
					nextCard.SetElementEnabled(true);
					nextCard.OnAppearingStarted(false);
					Log.Debug("", "***** nextCard.OnAppearingStarted() :" + CardIndex);
					InitTransitionAnimations(CardIndex, prevCardIndex, true);
					nextCard.AnimatePageCard(0);
					InitializeTabLayout(mWidth, mHeight, false);
					nextCard.SetElementVisibilities(IsVisibleCardContent, false);
					prevCard.SetElementVisibilities(false, false);

					uint duration = nextCard.PageShowAnimDuration;
					ClockUpdater.UpdateClocks();
					Animation animation = new Animation();
					animation.Add(0, 1,
						new Animation((p) =>
						{
							nextCard.AnimatePageCard(p);
						}, 0, 1, Easing.Linear, () =>
						{
							InitializeLayout(mWidth, mHeight, false);
							Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
							nextCard.OnTransitionAnimationFinished(true);
							Log.Debug("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
							nextCard.OnAppearingFinished();
							mCardAnimationName = null;
							if (!ClockUpdater.IsRunning)
							{
								ClockUpdater.UpdateClocks();
								ClockUpdater.Start();
							}
						}));
					mCardAnimationName = Owner.StartAnimation(animation, duration, Easing.Linear, null, 16);
				}
			}
		}

		/// <summary>
		/// Shows content only on the card at aCardIndex, following IsVisibleCardContent, and hides
		/// it on all other cards.
		/// </summary>
		private void SetElementVisibilities(uint aCardIndex)
		{
			for (int i = 0; i < CardItems.Count; i++)
			{
				CardItem item = CardItems[i];
				item.SetElementVisibilities(
					(i == aCardIndex) ? IsVisibleCardContent : false,
					false);
			}
		}

		/// <summary>
		/// Returns the index of the first tab whose bounds, padding included, contain the point, or
		/// -1 when none does.
		/// </summary>
		protected override int FindTab(Point point)
		{
			int hit = -1;
			for (int i = 0; i < Tabs.Count; i++)
			{
				if (Tabs[i].Bounds.Contains(point))
				{
					hit = i;
					break;
				}
			}
			return hit;
		}

		public override void ChangeTabOpacity(double aOpacity)
		{
			for (int i = 0; i < Tabs.Count; i++)
			{
				View tab = Tabs[i];
				tab.Opacity = aOpacity;
			}
		}

		/// <summary>
		/// Stores the size and sets the flick threshold to half the width, for example 187.5 for a
		/// width of 375.
		/// </summary>
		public override void InitializeLayout(double width, double height, bool init)
		{
			mWidth = width;
			mHeight = height;
			FlickThreshold = (float)(width / 2);

			double imageAsp = BackgroundImageSize.Width / BackgroundImageSize.Height;
			double backgroundImageWidth = height * imageAsp;
			double bgX;
			if (CardItems.Count > 1)
			{
				bgX = -((backgroundImageWidth - width) / (CardItems.Count - 1)) * CardIndex;
			}
			else
			{
				bgX = (width - backgroundImageWidth) / 2;
			}
			Rectangle bgRect = new Rectangle(bgX, 0, backgroundImageWidth, height);
			AbsoluteLayout.SetLayoutBounds(BackgroundView, bgRect);
			// The new bounds already include the pan, so any translation left by a swipe is
			// cleared.
			BackgroundView.TranslationX = 0;

			InitializeTabLayout(width, height, init);

			for (int i = 0; i < CardItems.Count; ++i)
			{
				CardItem card = CardItems[i];
				LayoutContents(card);
				card.SetElementVisibilities(
					(i == CardIndex) ? IsVisibleCardContent : false, false);
			}

			// On initial layout the watch timer is stopped and the watch is placed directly at the
			// current card.
			if (init)
			{
				for (int i = 0; i < CardItems.Count; i++)
				{
					CardItem item = CardItems[i];
					item.SetElementVisibilities(
						(i == CardIndex) ? IsVisibleCardContent : false, false);
				}
				Log.Debug("", "***** CardNavigationControlQXST8.InitializeLayout SetElementVisibilities - 1 - " + CardIndex);

				StopWatchMoveAnimationTimer();
				Rectangle watchRect = CardItems[1].WatchBounds;
				AbsoluteLayout.SetLayoutBounds(WatchView, watchRect);
				UpdateWatchPosition();
			}
		}

		private void InitializeTabLayout(double width, double height, bool init)
		{
			double tabY = height - 11 - (TAB_HEIGHT - 11) / 2;
			Rectangle tabRect = Rectangle.Zero;

			Rectangle curTabRect;
			double space;
			{
				CardItem curCardItem = CardItems[(int)CardIndex];
				var curTabWidth = curCardItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var curTabHeight = curCardItem.TabTitleHeight + TAB_TAP_MARGIN * 2;

				tabRect = new Rectangle((width - curTabWidth) / 2, tabY - curTabHeight / 2, curTabWidth, curTabHeight);
				curTabRect = tabRect;

				// Spacing scales with width against a 320 base: width 320 gives a margin of 15 and
				// a space of 44, and width 375 gives about 17.6 and 49.2.
				double spaceMargin = 15 * (width / 320);
				space = spaceMargin * 2 + 14;

				View tab = Tabs[(int)CardIndex];
				// The cast holds because CreateTabs adds only CasioLabel views to Tabs.
				var label = (CasioLabel)tab;
				label.TextColor = FOCUS_COLOR;
				tab.Opacity = 1;
				AbsoluteLayout.SetLayoutBounds(tab, tabRect);
				tab.TranslationX = 0;

				// Tabs left of the current one are placed from right to left, each ending one gap
				// before the previous rectangle's left edge.
				for (int i = (int)CardIndex - 1; i >= 0; i--)
				{
					CardItem prevItem = CardItems[i];
					View prevTab = Tabs[i];
					label = (CasioLabel)prevTab;
					label.TextColor = UNFOCUS_COLOR;

					var tabWidth = prevItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
					var tabHeight = prevItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
					tabRect = new Rectangle(tabRect.Left - (space - TAB_TAP_MARGIN * 2) - tabWidth, tabY - tabHeight / 2, tabWidth, tabHeight);
					AbsoluteLayout.SetLayoutBounds(prevTab, tabRect);
					prevTab.TranslationX = 0;
				}
			}
			// Placement to the right restarts from the current tab's rectangle.
			tabRect = curTabRect;
			for (int i = (int)CardIndex + 1; i < CardItems.Count; i++)
			{
				CardItem nextItem = CardItems[i];
				View nextTab = Tabs[i];
				var label = (CasioLabel)nextTab;
				label.TextColor = UNFOCUS_COLOR;

				var tabWidth = nextItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var tabHeight = nextItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
				tabRect = new Rectangle(tabRect.Right + (space - TAB_TAP_MARGIN * 2), tabY - tabHeight / 2, tabWidth, tabHeight);
				AbsoluteLayout.SetLayoutBounds(nextTab, tabRect);
				nextTab.TranslationX = 0;
			}

			// A 1-unit line marks the top of the tab strip. The 2-unit focus bar sits 0.5 above it
			// to straddle the line, and the gradient extends TAB_HEIGHT down from the bar.
			Rectangle borderRect = new Rectangle(0, height - TAB_HEIGHT, width, 1);
			AbsoluteLayout.SetLayoutBounds(TabBorder, borderRect);

			double tabFocusMargin = 20;
			Rectangle tabFocusRect = new Rectangle(
				curTabRect.X - tabFocusMargin,
				borderRect.Y - 0.5,
				curTabRect.Width + tabFocusMargin * 2,
				2);
			AbsoluteLayout.SetLayoutBounds(TabFocus, tabFocusRect);

			Rectangle tabFocusBgRect = new Rectangle(
				tabFocusRect.Location,
				new Size(tabFocusRect.Width, TAB_HEIGHT));
			AbsoluteLayout.SetLayoutBounds(TabFocusBg, tabFocusBgRect);
		}
	}
}
