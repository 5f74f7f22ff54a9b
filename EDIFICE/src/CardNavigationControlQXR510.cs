/*
 * Runs a card carousel with a tab strip along the bottom edge. Tab labels are built once from the
 * card titles and laid out with the current card's tab centred. On a card change, a set of swipe
 * animations slides the background and the tabs, blends the tab text colours and resizes the focus
 * bar, while a timer steps a spring that carries the watch view toward the next card's watch
 * position. The watch view keeps layout bounds taken from the second card and is moved only
 * through translation. Tabs must be created before any layout, because tabs are indexed by card
 * index; InitializeLayout stores the size that SetCardIndexImplNoAnim later reuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using CASIO_UI_Kit;
using CASIO_Lib;


namespace EDIFICE
{
	internal class CardNavigationControlQXR510 : CardNavigationControl
	{
		internal static readonly double TAB_BG_OPACITY = 0.2;

		private static readonly Size BackgroundImageSize = new Size (960, 568);

		/// <summary>
		/// Horizontal shift that brings the next tab's centre to where the previous tab's centre
		/// was, for example prev centre 160 and next centre 240 give -80; every tab is translated
		/// by this amount during the swipe.
		/// </summary>
		private double mTabDx;

		/// <summary>
		/// Timer that drives the watch spring; StartWatchMoveAnimationTimer replaces it and
		/// StopWatchMoveAnimationTimer clears it.
		/// </summary>
		private AnimationTimer mAnimationTimer;

		private Spring mSpring;
		/// <summary>
		/// Animation that the timer handler advances from TransitionAnimPosition; its callback
		/// steps mSpring to move the watch view.
		/// </summary>
		private CardAnimation mWatchAnimation;

		/// <summary>
		/// Padding added on each side of a tab title, so the tab's bounds, which FindTab also
		/// hit-tests, are larger than the text by twice this value in each direction.
		/// </summary>
		private static readonly double TAB_TAP_MARGIN = 10;


		/// <summary>
		/// Time of day in milliseconds at which the watch animation started; elapsed time from it
		/// sets how many spring steps are due.
		/// </summary>
		private double mWatchAnimationTime;
		/// <summary>
		/// Spring steps already applied since the watch animation started; the callback adds only
		/// the missing steps.
		/// </summary>
		private int mWatchAnimationCount;

		/// <summary>
		/// Last size given to InitializeLayout, kept so card switches can lay out again without a
		/// new size.
		/// </summary>
		private double mWidth;
		private double mHeight;

		/// <summary>
		/// One label per card, in the same order as CardItems, so a card index is also a tab index.
		/// </summary>
		private readonly IList<View> Tabs = new List<View> ();

		public CardNavigationControlQXR510 (GshockAppPage owner, IWatchProvider watchProvider, string backgroundImage, IList<CardItem> cardItems, uint defaultItemIndex = 0) : base (owner, watchProvider, backgroundImage, cardItems, defaultItemIndex)
		{
		}

		protected override void CreateTabs ()
		{
			// Line on the tab.
			TabBorder = new BoxView {
				BackgroundColor = Color.FromHex ("#454b59"),
				InputTransparent = true,
			};
			// Children are added in this order, so the focus gradient and its bar are stacked
			// above the border line and the labels above them.
			Children.Add (TabBorder);

			// Focused area of the tab.
			TabFocusBg = new CasioGradientView {
				BackgroundColor = Color.Transparent,
				Opacity = TAB_BG_OPACITY,
				InputTransparent = true,
				GradientStartColor = Color.FromHex ("#3471ef"),
				GradientEndColor = Color.FromRgba (0, 0, 0, 0),
				GradientDirection = CasioGradientView.Direction.TopToBottom,
			};
			Children.Add (TabFocusBg);

			// Border of the focused area of the tab.
			TabFocus = new BoxView {
				BackgroundColor = Color.FromHex ("#3471ea"),
				InputTransparent = true,
			};
			Children.Add (TabFocus);

			// Labels of tabs.
			int idx = 0;
			// Each label's measured width and font size are stored on its card;
			// InitializeTabLayout later sizes the tabs from these values.
			foreach (CardItem cardItem in CardItems) {
				if (string.IsNullOrEmpty (cardItem.TabTitle)) {
					// An empty title would give a zero-width tab, so creation stops here instead.
					throw new ArgumentException ("Tab title must not be empty");
				}
				var label = new CasioLabel {
					AutomationId = string.Format ("ATLabel_Tab{0}", idx),
					BackgroundColor = Color.Transparent,
					Text = cardItem.TabTitle,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = TAB_TEXT_SIZE,
				};
				idx++;

				cardItem.TabTitleWidth = MeasureLabelWidth (label);
				cardItem.TabTitleHeight = label.FontSize;
			
				Children.Add (label);
				Tabs.Add (label);
			}
		}

		protected override void InitCardIndexAnimated (uint aCardIndex, uint aPrevCardIndex, bool aNotAnimate)
		{
			// The base class runs first; its effect on CardIndex is what the background offset
			// further down reads.
			base.InitCardIndexAnimated (aCardIndex, aPrevCardIndex, aNotAnimate);
			var prevCard = CardItems [(int)aPrevCardIndex];
			var nextCard = CardItems [(int)aCardIndex];

			if (!aNotAnimate) {
				// A page animation still running from an earlier switch is aborted and forgotten
				// before the new one starts, so two page animations never drive the cards at once.
				if (mCardAnimationName != null) {
					Log.Debug ("", "***** CardNavigationControlQXST8.InitCardIndexAnimated: AbortAnimation - 1");
					Owner.AbortAnimation (mCardAnimationName);
					mCardAnimationName = null;
				}
				nextCard.SetElementVisibilities (false);
			}

			// Update elements for disappearing and hiding.
			prevCard.OnDisappearingStarted (false);

			Log.Debug ("", "***** prevCard.OnDisappearingStarted(false):" + aPrevCardIndex);

			// Both cards are disabled during the transition, and they are disabled again in the
			// animated branch below.
			ClockUpdater.UpdateClocks ();
			nextCard.SetElementEnabled (false);
			prevCard.SetElementEnabled (false);

			// Tab.
			var prevTab = this.Tabs [(int)aPrevCardIndex];
			var nextTab = this.Tabs [(int)aCardIndex];
			var prevBounds = prevTab.Bounds;
			var nextBounds = nextTab.Bounds;
			// The sign is flipped because the tab strip moves opposite to the direction of the
			// focus change.
			this.mTabDx = -(nextBounds.Center.X - prevBounds.Center.X);
			var tabOffsetBounds = nextTab.Bounds.Offset (this.mTabDx, 0);
			var borderLength = 20.0;
			// This bar is 20 units wider than the shifted tab on each side; only its width is
			// used, as the target width of the focus bar.
			var borderBounds = new Rectangle (tabOffsetBounds.X - borderLength, this.TabBorder.Y - 0.5, tabOffsetBounds.Width + borderLength * 2, 2);

			// The watch view is pinned to the second card's watch bounds, so CardItems must hold
			// at least two items; every other position is expressed as a translation from this
			// rectangle.
			var sWatchRect = CardItems[1].WatchBounds;
			AbsoluteLayout.SetLayoutBounds(WatchView, sWatchRect);


			var dWatchRect = nextCard.WatchBounds;
			var watchDx = dWatchRect.X - prevCard.WatchBounds.X;
			var watchDy = dWatchRect.Y - prevCard.WatchBounds.Y;

			// A new spring is created for each transition, so no motion carries over from an
			// earlier switch.
			this.mSpring = new Spring (0.06, 0.5, 0, 0);

			this.mWatchAnimation = new CardAnimation (0, 400.0 / this.SwipeAnimDuration, (double aPos) => {
				var now = DateTime.Now;
				// Elapsed milliseconds times 60/1000 give the number of steps due at 60 per
				// second; for example, 100 ms elapsed means 6 steps are due, and only those not
				// yet counted are run.
				var currentWatchAnimationCount = (now.TimeOfDay.TotalMilliseconds - this.mWatchAnimationTime) * 60.0 / 1000;
				var addOn = currentWatchAnimationCount - this.mWatchAnimationCount;
				for (int i = 0; i < addOn; i++) {
					var res = mSpring.Move (watchDx * aPos, watchDy * aPos);
					// The spring result is an offset from the previous card's watch position, so
					// the previous card's offset from the pinned rectangle is added back.
					WatchView.TranslationX = res.X + (prevCard.WatchBounds.X - sWatchRect.X);
					WatchView.TranslationY = res.Y + (prevCard.WatchBounds.Y - sWatchRect.Y);

					mWatchAnimationCount++;
				}
			}, 0, 1, Easing.Linear, () => {
				// The start callback records the start time and counts one step for the spring
				// move made here.
				var now = DateTime.Now;
				this.mWatchAnimationTime = now.TimeOfDay.TotalMilliseconds;
				this.mWatchAnimationCount = 1;

				var res = mSpring.Move (0, 0);
				WatchView.TranslationX = res.X + (prevCard.WatchBounds.X - sWatchRect.X);
				WatchView.TranslationY = res.Y + (prevCard.WatchBounds.Y - sWatchRect.Y);
			}, () => {
				// The end callback moves the spring with the full distance, so the watch is aimed
				// at the next card's position whatever the position reached by then.
				var res = mSpring.Move (watchDx, watchDy);
				WatchView.TranslationX = res.X + (prevCard.WatchBounds.X - sWatchRect.X);
				WatchView.TranslationY = res.Y + (prevCard.WatchBounds.Y - sWatchRect.Y);
			}, true);
			StartWatchMoveAnimationTimer();

			// Gradient area.
			var imageMargin = 15 * (this.Owner.Navigation.ContentsArea.Width / 320.0);
			var assetRatio = BackgroundImageSize.Width / BackgroundImageSize.Height;
			var imageWidth = this.Owner.Navigation.ContentsArea.Height * assetRatio;
			double backgroundLeft;
			// With several cards, the wide image is shifted by equal steps per card. With one
			// card, it is centred.
			if (this.CardItems.Count > 1)
				backgroundLeft = -((imageWidth - this.Owner.Navigation.ContentsArea.Width) / (this.CardItems.Count - 1)) * this.CardIndex;
			else
				backgroundLeft = (this.Owner.Navigation.ContentsArea.Width - imageWidth) / 2;
			// The animation moves the image by translation from its current left edge to the new
			// one; InitializeLayout later moves the image itself there and clears the translation.
			var dx = backgroundLeft - this.BackgroundView.X;
			var backgroundAnimation = new CardAnimation (0, 400.0 / this.SwipeAnimDuration, (double aPos) => {
				this.BackgroundView.TranslationX = aPos;
			}, 0, dx, Easing.CubicOut, null, null, false);
			AddSwipeCardAnimation (backgroundAnimation);

			// Tab.
			var tabAnimation = new CardAnimation (0.0, 400.0 / this.SwipeAnimDuration, (double aPos) => {
				// Every tab gets the same translation, so the gaps between tabs stay the same
				// while the strip slides.
				foreach (var tab in this.Tabs) {
					tab.TranslationX = aPos;
				}
			}, 0, this.mTabDx, Easing.CubicInOut, null, null, false);
			AddSwipeCardAnimation (tabAnimation);
			var tabColorAnimation = new CardAnimation (0, 400.0 / this.SwipeAnimDuration, (double aPos) => {
				for (int i = 0; i < this.Tabs.Count; i++) {
					if (Tabs [i] is CasioLabel tab) {
						// Text color.
						Color colorS;
						Color colorE;
						// Only the newly focused tab and the previous one change colour; all the
						// others stay unfocused throughout.
						if (i == aCardIndex) {
							colorS = UNFOCUS_COLOR;
							colorE = FOCUS_COLOR;
						} else if (i == aPrevCardIndex) {
							colorS = FOCUS_COLOR;
							colorE = UNFOCUS_COLOR;
						} else {
							colorS = UNFOCUS_COLOR;
							colorE = UNFOCUS_COLOR;
						}

						var nextColor = colorE;
						// Each channel is blended linearly, so at aPos 0.5 the colour is halfway
						// between the start and end colours.
						if (colorS != colorE) {
							double r = colorS.R + (colorE.R - colorS.R) * aPos;
							double g = colorS.G + (colorE.G - colorS.G) * aPos;
							double b = colorS.B + (colorE.B - colorS.B) * aPos;
							double a = colorS.A + (colorE.A - colorS.A) * aPos;
							nextColor = Color.FromRgba (r, g, b, a);
						}
						tab.TextColor = nextColor;
					}
				}
			}, 0, 1, Easing.Linear, null, null, true);
			AddSwipeCardAnimation (tabColorAnimation);

			// Focused area of the tab.
			double diffTabFocusWidth = borderBounds.Width - TabFocus.Width;
			var prevTabFocusWidth = this.TabFocus.Width;
			var animTabFocus = new CardAnimation (0, 400.0 / this.SwipeAnimDuration, (double aPos) => {
				var nextwidth = prevTabFocusWidth + diffTabFocusWidth * aPos;
				var newRect = new Rectangle ((this.Width - nextwidth) / 2, this.TabFocus.Y, nextwidth, this.TabFocus.Height);
				AbsoluteLayout.SetLayoutBounds (this.TabFocus, newRect);

				// The gradient behind the focus bar follows the bar's left edge and width, with
				// the full tab height.
				var bgBounds = new Rectangle (newRect.Location, new Size (newRect.Width, TAB_HEIGHT));
				AbsoluteLayout.SetLayoutBounds (this.TabFocusBg, bgBounds);
			}, 0, 1, Easing.Linear, null, null, true);
			AddSwipeCardAnimation (animTabFocus);

			// When animating, the previous card's hide animation runs on the owner. When it
			// finishes, the card is made invisible, its disappearance completes, and the stored
			// name is cleared so a later abort has nothing to stop.
			if (!aNotAnimate) {
				nextCard.SetElementEnabled (false);
				prevCard.SetElementEnabled (false);

				var duration = prevCard.PageHideAnimDuration;
				var anim = new Animation ();
				anim.Add (0, 1, new Animation (delegate (double aPos) {
					prevCard.AnimatePageCard (aPos);
				}, 0, 1, Easing.Linear
					, () => {
						prevCard.OnTransitionAnimationFinished (false);

						Log.Debug ("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnTransitionAnimationFinished(false) " + aPrevCardIndex);

						prevCard.SetElementVisibilities (false);

						prevCard.OnDisappearingFinished ();

						Log.Debug ("", "***** CardNavigationControlQXST8.InitCardIndexAnimated prevCard.OnDisappearingFinished():" + aPrevCardIndex);

						mCardAnimationName = null;
					}
				));
				mCardAnimationName = Owner.StartAnimation (anim, duration, Easing.Linear);
			} else {
				// With no animation, the next card is shown at once, as far as
				// IsVisibleCardContent allows.
				nextCard.SetElementVisibilities (IsVisibleCardContent);
			}
		}

		public override void StartWatchMoveAnimationTimer ()
		{
			// Any timer already running is stopped first, so only one timer stays active.
			StopWatchMoveAnimationTimer ();

			mAnimationTimer = new AnimationTimer (16);
			mAnimationTimer.Elapsed += AnimationTimerEventHandler;
			mAnimationTimer.Start ();
		}

		public override void StopWatchMoveAnimationTimer ()
		{
			if (mAnimationTimer != null) {
				mAnimationTimer.Stop ();
				mAnimationTimer = null;
			}
		}

		/// <summary>
		/// Puts the watch view at the current card's watch position with no animation, as a
		/// translation from the second card's bounds.
		/// </summary>
		public override void UpdateWatchPosition ()
		{
			// Original coordinates.
			var sWatchRect = CardItems [1].WatchBounds;
			// New coordinates.
			var dWatchRect = CardItems [(int)CardIndex].WatchBounds;

			WatchView.TranslationX = dWatchRect.X - sWatchRect.X;
			WatchView.TranslationY = dWatchRect.Y - sWatchRect.Y;
		}

		/// <summary>
		/// Each tick advances the watch animation to the current transition position; before any
		/// transition has set mWatchAnimation, ticks do nothing.
		/// </summary>
		public void AnimationTimerEventHandler (object source, EventArgs e)
		{
			if (mWatchAnimation != null) {
				mWatchAnimation.Animate (TransitionAnimPosition);
			}
		}

		public override void OnAnimationAborted (string name)
		{
			// The page animation started by this class is handled here by completing the current
			// card's transition with true; any other animation name goes to the base class.
			if (name == this.mCardAnimationName) {
				var card = CardItems [(int)CardIndex];
				card.OnTransitionAnimationFinished (true);
			} else {
				base.OnAnimationAborted (name);
			}
		}

		protected override void SetCardIndexImplNoAnim (uint index, bool force = false)
		{
			// A page animation still running is aborted so that its completion callback cannot act
			// on a card that is no longer current.
			if (this.mCardAnimationName != null) {
				CASIO_Lib.Log.Debug ("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim: AbortAnimation - 2");
				Owner.AbortAnimation (this.mCardAnimationName);
				this.mCardAnimationName = null;
			}

			uint clampedIndex = Math.Max (0, Math.Min (index, (uint)(CardItems.Count - 1)));
			uint prevCardIndex = CardIndex;

			// The requested index is stored as given.
			CardIndex = index;
			// Forced switches skip animation: the old card finishes disappearing, and the new card
			// is opened and fully laid out at once.
			if (force) {
				CardItem nextCard = CardItems [(int)CardIndex];
				CardItem prevCard = CardItems [(int)prevCardIndex];

				if (CardIndex != prevCardIndex) {
					// Close the screen once first.
					// Need to notify the current screen that the screen will change.
					// Otherwise, the current screen on mute may continue to do so.
					prevCard.OnDisappearingStarted (false);
					prevCard.OnDisappearingFinished ();
				}

				// Open.
				nextCard.SetElementEnabled (true);
				nextCard.OnAppearingStarted (force);
				CASIO_Lib.Log.Debug ("", "***** nextCard.OnAppearingStarted():" + CardIndex);
				InitializeLayout (mWidth, mHeight, true);
				nextCard.OnAppearingFinished ();
				// The clock updater is started only if it is not already running, so repeated
				// switches do not start it twice.
				if (!ClockUpdater.IsRunning) {
					ClockUpdater.UpdateClocks ();
					ClockUpdater.Start ();
				}
				return;
			}

			// Same index: the show animation is replayed. PrevCardIndex is hidden here, not the
			// card at prevCardIndex.
			if (CardIndex == prevCardIndex) {
				CardItem nextCard = CardItems [(int)CardIndex];
				CardItem prevCard = CardItems [(int)PrevCardIndex];

				nextCard.SetElementEnabled (true);
				nextCard.OnAppearingStarted (force);
				CASIO_Lib.Log.Debug ("", "***** nextCard.OnAppearingStarted():" + CardIndex);
				// In this same-index branch the transition set-up gets the stored PrevCardIndex,
				// unlike the other branch, which passes the local previous index.
				InitTransitionAnimations (CardIndex, PrevCardIndex, true);
				// The card starts at animation position 0, its fully hidden end, before it becomes
				// visible, so the show animation begins from there.
				nextCard.AnimatePageCard (0);
				InitializeTabLayout (mWidth, mHeight, false);
				nextCard.SetElementVisibilities (IsVisibleCardContent);
				prevCard.SetElementVisibilities (false);

				uint duration = nextCard.PageShowAnimDuration;
				ClockUpdater.UpdateClocks ();
				Animation animation = new Animation ();
				animation.Add (0, 1, new Animation (delegate (double aPos) {
					nextCard.AnimatePageCard (aPos);
				}, 0, 1, Easing.Linear
					, () => {
						// After the show animation, the full layout runs again without init, so
						// the watch view and its timer are left as they are.
						InitializeLayout (mWidth, mHeight, false);

						CASIO_Lib.Log.Debug ("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
						nextCard.OnTransitionAnimationFinished (true);
						CASIO_Lib.Log.Debug ("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
						nextCard.OnAppearingFinished ();
						mCardAnimationName = null;
						if (!ClockUpdater.IsRunning) {
							ClockUpdater.UpdateClocks ();
							ClockUpdater.Start ();
						}
					}
				));
				mCardAnimationName = Owner.StartAnimation (animation, duration, Easing.Linear);
				return;
			}

			// CardIndex != prevCardIndex.
			{
				// Same sequence as the same-index branch, but the previous card is the one shown
				// before this call.
				CardItem nextCard = CardItems [(int)CardIndex];
				CardItem prevCard = CardItems [(int)prevCardIndex];

				nextCard.SetElementEnabled (true);
				nextCard.OnAppearingStarted (false);

				CASIO_Lib.Log.Debug ("", "***** nextCard.OnAppearingStarted() :" + CardIndex);
				InitTransitionAnimations (CardIndex, prevCardIndex, true);
				nextCard.AnimatePageCard (0);
				InitializeTabLayout (mWidth, mHeight, false);
				nextCard.SetElementVisibilities (IsVisibleCardContent);
				prevCard.SetElementVisibilities (false);

				uint duration = nextCard.PageShowAnimDuration;
				ClockUpdater.UpdateClocks ();
				Animation animation = new Animation ();
				animation.Add (0, 1, new Animation (delegate (double aPos) {
					nextCard.AnimatePageCard (aPos);
				}, 0, 1, Easing.Linear
					, () => {
						InitializeLayout (mWidth, mHeight, false);

						CASIO_Lib.Log.Debug ("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnTransitionAnimationFinished(true):" + CardIndex);
						nextCard.OnTransitionAnimationFinished (true);
						CASIO_Lib.Log.Debug ("", "***** CardNavigationControlQXST8.SetCardIndexImplNoAnim OnAppearingFinished():" + CardIndex);
						nextCard.OnAppearingFinished ();
						mCardAnimationName = null;
						if (!ClockUpdater.IsRunning) {
							ClockUpdater.UpdateClocks ();
							ClockUpdater.Start ();
						}
					}
				));
				mCardAnimationName = Owner.StartAnimation (animation, duration, Easing.Linear);
			}
		}

		/// <summary>
		/// Sets the card element visible for the card witch is not playing animation.
		/// </summary>
		/// <param name="aCardIndex">Index of card.</param>
		private void SetElementVisibilities (uint aCardIndex)
		{
			for (int i = 0; i < this.CardItems.Count; i++) {
				var card = this.CardItems [i];
				// Only the card at aCardIndex may be visible, and only if IsVisibleCardContent
				// allows it; every other card is hidden.
				card.SetElementVisibilities (i == aCardIndex && IsVisibleCardContent);
			}
		}

		protected override int FindTab (Point point)
		{
			// Returns the index of the first tab whose bounds contain the point, or -1 when no tab
			// does.
			int tab = -1;
			for (int i = 0; i < this.Tabs.Count; i++) {
				if (this.Tabs[i].Bounds.Contains(point)) {
					tab = i;
					break;
				}
			}

			return tab;
		}

		/// <summary>
		/// Sets the Tab label opacity.
		/// </summary>
		/// <param name="aOpacity">Opacity.</param>
		public override void ChangeTabOpacity(double aOpacity)
		{
			for (int i = 0; i < this.Tabs.Count; i++) {
				View tabView = this.Tabs [i];
				tabView.Opacity = aOpacity;
			}
		}

		public override void InitializeLayout (double width, double height, bool init)
		{
			this.mWidth = width;
			this.mHeight = height;
			// A flick must cover half the control's width; for example, 160 on a 320-wide control.
			this.FlickThreshold = (float)(width / 2.0);

			// Background.
			var assetRatio = BackgroundImageSize.Width / BackgroundImageSize.Height;
			// The image keeps its aspect ratio at full height: a height of 568 gives a width of
			// 960.
			var imageWidth = height * assetRatio;	// Single image width.

			double backgroundLeft;
			if (this.CardItems.Count > 1)
				backgroundLeft = -((imageWidth - width) / (this.CardItems.Count - 1)) * this.CardIndex;
			else
				backgroundLeft = (width - imageWidth) / 2;
			var backgroundRect = new Rectangle (backgroundLeft, 0, imageWidth, height);
			AbsoluteLayout.SetLayoutBounds (this.BackgroundView, backgroundRect);
			// The translation left over from the swipe animation is cleared, since the layout
			// bounds now hold the final position.
			this.BackgroundView.TranslationX = 0;

			// Tab.
			InitializeTabLayout (width, height, init);

			for (int i = 0; i < CardItems.Count; i++) {
				CardItem cardItem = CardItems [i];
				LayoutContents (cardItem);
				cardItem.SetElementVisibilities (i == CardIndex && IsVisibleCardContent);
			}
			// On init, the watch timer is stopped and the watch view is pinned again and placed at
			// the current card without animation.
			if (init) {
				for (int i = 0; i < CardItems.Count; i++) {
					CardItems [i].SetElementVisibilities (i == CardIndex && IsVisibleCardContent);
				}
				CASIO_Lib.Log.Debug ("", "***** CardNavigationControlQXST8.InitializeLayout SetElementVisibilities - 1 - " + CardIndex);

				StopWatchMoveAnimationTimer ();
				var fromWatchRect = CardItems [1].WatchBounds;
				AbsoluteLayout.SetLayoutBounds (WatchView, fromWatchRect);
				UpdateWatchPosition ();
			}
		}

		private void InitializeTabLayout (double width, double height, bool init)
		{
			// Tab.
			double tabPosY = height - 11 - (TAB_HEIGHT - 11) / 2;
			// Focused area of the tab.
			var workRect = Rectangle.Zero;
			{
				CardItem cardItem = CardItems [(int)CardIndex];
				// The current tab is centred horizontally, sized as its title plus the tap margin
				// on each side.
				var tabw = cardItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var tabh = cardItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
				workRect = new Rectangle ((width - tabw) / 2, tabPosY - tabh / 2, tabw, tabh);
			}
			var tabFocusRect = workRect;

			// The gap between tab rectangles is tabMargin less the two tap margins. At width 320
			// this gives 15, then 44, so the visible gap is 24.
			double gimmick = 15 * (width / 320.0);
			double tabMargin = gimmick * 2 + 14;

			CardItem nextCard = CardItems [(int)CardIndex];
			var nextTab = this.Tabs[(int)CardIndex] as CasioLabel;
			nextTab.TextColor = FOCUS_COLOR;
			nextTab.Opacity = 1;
			AbsoluteLayout.SetLayoutBounds (nextTab, workRect);
			nextTab.TranslationX = 0;

			// Tabs before the current one are placed leftward from it, each right of its left
			// neighbour by the same gap.
			for (int idx = (int)CardIndex - 1; idx >= 0; idx--) {
				CardItem cardItem = CardItems [idx];
				var tab = this.Tabs[idx] as CasioLabel;
				tab.TextColor = UNFOCUS_COLOR;
				var tabw = cardItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var tabh = cardItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
				workRect = new Rectangle (workRect.Left - (tabMargin - TAB_TAP_MARGIN * 2) - tabw, tabPosY - tabh / 2, tabw, tabh);
				AbsoluteLayout.SetLayoutBounds (tab, workRect);
				tab.TranslationX = 0;
			}

			// Rightward placement starts again from the current tab's rectangle.
			workRect = tabFocusRect;
			for (int idx = (int)CardIndex + 1; idx < CardItems.Count; idx++) {
				CardItem cardItem = CardItems [idx];
				var tab = this.Tabs[idx] as CasioLabel;
				tab.TextColor = UNFOCUS_COLOR;
				var tabw = cardItem.TabTitleWidth + TAB_TAP_MARGIN * 2;
				var tabh = cardItem.TabTitleHeight + TAB_TAP_MARGIN * 2;
				workRect = new Rectangle (workRect.Right + (tabMargin - TAB_TAP_MARGIN * 2), tabPosY - tabh / 2, tabw, tabh);
				AbsoluteLayout.SetLayoutBounds (tab, workRect);
				tab.TranslationX = 0;
			}

			// The border line is one unit high and sits at the top of the tab area.
			var tabLineRect = new Rectangle (0, height - TAB_HEIGHT, width, 1);
			AbsoluteLayout.SetLayoutBounds(TabBorder, tabLineRect);

			// The focus bar extends 20 units beyond the focused tab on each side and lies centred
			// on the border line, matching the bar width that InitCardIndexAnimated animates
			// toward.
			var gradientRect = new Rectangle (tabFocusRect.X - 20, tabLineRect.Y - 0.5, tabFocusRect.Width + 40, 2);
			AbsoluteLayout.SetLayoutBounds (TabFocus, gradientRect);
			var bgBounds = new Rectangle (gradientRect.Location, new Size (gradientRect.Width, TAB_HEIGHT));
			AbsoluteLayout.SetLayoutBounds (TabFocusBg, bgBounds);
		}
	}
}
