/*
 * Shows a watch's home-time and world-time cities as two side-by-side panels under the shared
 * watch view, and runs the flow that swaps them on a connected watch. InitContent builds every
 * view once and adds it as a card element, LayoutContents places them, and the appearing,
 * disappearing and transition overrides reset opacity and reload the cities and the "time
 * adjusted" text from whatever watch the provider returns. A swap runs MSwapButton_Clicked, then
 * SwapButton, then ExecuteSwapHtWtAnimation, which plays a 6.5-second animation and leaves the
 * card in swap mode with the send and cancel controls showing. Send writes the swap to the watch,
 * and its write response starts the finish animation; cancel cross-fades a screenshot instead. The
 * three view lists, the two swap cities and the saved watch offset are shared state that finish,
 * cancel and RevertViewsAfterSwapAnimation all reset, and the revert also runs when the card
 * leaves or a swap animation is aborted.
 */
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace EDIFICE
{
	/// <summary>
	/// The constructor calls InitContent, so every view field below is non-null once construction
	/// ends. mOverlay, the swap cities and the animation names stay null outside a swap.
	/// </summary>
	internal class HomeWorldtimeCardQXR500 : CardItem
	{
		/// <summary>
		/// The swap icon is 22 by 14, and the padding of 11 and 15 set in InitContent makes 22 +
		/// 2*11 = 44 and 14 + 2*15 = 44, which matches the 44-point box LayoutContents gives the
		/// button.
		/// </summary>
		private const double SWAP_BUTTON_ICON_WIDTH = 22.0;

		private const double SWAP_BUTTON_ICON_HEIGHT = 14.0;

		private const double SWAP_BUTTON_SIZE = 44.0;

		private const double SEND_BUTTON_TEXT_SIZE = 14.0;

		private const double CANCEL_BUTTON_TEXT_SIZE = 13.0;

		/// <summary>
		/// Also used as the send button's height, so the send button's off-screen slot below the
		/// card is exactly this tall.
		/// </summary>
		private const double CANCEL_BUTTON_HEIGHT = 65.0;

		/// <summary>
		/// The three durations are handed to the base card in the constructor.
		/// </summary>
		private const uint SWIPE_ANIM_DURATION = 600u;

		private const uint PAGE_SHOW_ANIM_DURATION = 400u;

		private const uint PAGE_HIDE_ANIM_DURATION = 300u;

		/// <summary>
		/// The leading space separates the date from the localized "time adjusted" prefix it is
		/// appended to. "H" gives a 24-hour hour with no leading zero.
		/// </summary>
		private const string ADJUSTMENT_FORMAT = " MMM.dd,yyyy H:mm";

		private readonly IWatchProvider mWatchProvider;

		private readonly BLEManager mBLEManager = BLEManager.Instance;

		private CasioLabel mAdjustedLabel;

		private HomeWorldtimeCityInfoViewQXR500 mWtInfoView;

		private CasioImage mWtInfoViewBg;

		private HomeWorldtimeCityInfoViewQXR500 mHtInfoView;

		private CasioImage mHtInfoViewBg;

		private CasioImageButton mSwapButton;

		private CasioButton mWorldtimeButton;

		private CasioButton mSendButton;

		private CasioButton mCancelButton;

		private CasioLabel mMessageLabel;

		private BoxView mMaskView;

		private CasioImage mCancelView;

		private LoadingOverlay mOverlay;

		/// <summary>
		/// Month abbreviations in the adjusted-time label come from this culture, not from the
		/// device locale.
		/// </summary>
		private static readonly System.Globalization.CultureInfo CULTUREINFO_US = new System.Globalization.CultureInfo("en-US");

		/// <summary>
		/// Cleared after the first analytics state is sent, so the world-time-top state is tracked
		/// once per card instance and never in demo connections.
		/// </summary>
		private bool mIsFirstTime = true;

		/// <summary>
		/// Views faded out while in swap mode. Finish and revert bring them back to full opacity.
		/// </summary>
		private List<View> mFadedOutViews = new List<View>();

		/// <summary>
		/// Mask, cancel button and message label while in swap mode. While this list is non-empty,
		/// IsInSwapCity is true.
		/// </summary>
		private List<View> mFadedInViews = new List<View>();

		/// <summary>
		/// Filled at swap start and cleared with the other two lists.
		/// </summary>
		private List<View> mTranslatedViews = new List<View>();

		/// <summary>
		/// World and home cities captured when the swap animation starts. The finish animation and
		/// the revert put each one into the opposite panel.
		/// </summary>
		private City mWtCityForSwap;

		private City mHtCityForSwap;

		/// <summary>
		/// Names returned by HomePage.StartAnimation, compared in OnAnimationAborted and nulled
		/// when their animation completes. The cancel animation also stores its name in
		/// mSwapFinishAnimName.
		/// </summary>
		private string mSwapAnimName;

		private string mSwapFinishAnimName;

		/// <summary>
		/// Watch view TranslationY saved before the swap moves the watch down. Finish, cancel and
		/// revert restore it.
		/// </summary>
		private double mWatchTransYBeforeSwap;

		/// <summary>
		/// UTC creation time. It feeds the initial label and is the base time in demo mode.
		/// </summary>
		private DateTime mDateCreated;

		private CardNavigationControl mCardNavigation;

		/// <summary>
		/// Swap mode lasts from ExecuteSwapHtWtAnimation filling mFadedInViews until finish, cancel
		/// or revert clears the list.
		/// </summary>
		private bool IsInSwapCity => mFadedInViews.Count > 0;

		public override CardNavigationControl CardNavigation
		{
			get
			{
				return mCardNavigation;
			}
			set
			{
				mCardNavigation = value;
				// InitContent builds both info views before any CardNavigation exists, so they
				// receive null there, and this setter is how they get the real control.
				mHtInfoView.CardNavigation = mCardNavigation;
				mWtInfoView.CardNavigation = mCardNavigation;
			}
		}

		internal IWatch Watch
		{
			get
			{
				// Asked fresh on every access, so the type checks in this class see the provider's
				// current watch, which may be connecting, registered or null.
				if (mWatchProvider != null)
				{
					return mWatchProvider.GetWatch();
				}
				return null;
			}
		}

		/// <summary>
		/// Height below the status bar. The watch is centred at 33% of it normally and moved to 45%
		/// during a swap.
		/// </summary>
		private double SCREEN_HEIGHT => App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;

		public HomeWorldtimeCardQXR500(IWatchProvider watchProvider, GshockAppPage owner)
		{
			mWatchProvider = watchProvider;
			TabTitle = EDIFICE.Resx.AppResources.world_time_big;
			base.SwipeAnimDuration = SWIPE_ANIM_DURATION;
			base.PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
			// The constructor subscribes to time-state updates at creation.
			base.PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;
			// Handler for time-state updates; it compares against Watch.Identifier and does nothing
			// when there is no watch.
			mBLEManager.OnCurrentTimeStateUpdated += BLEManager_OnCurrentTimeStateUpdated;
			// Must be set before InitContent, because the adjusted label's initial text is built
			// from it.
			mDateCreated = DateTime.UtcNow;
			InitContent();
		}

		private void InitContent()
		{
			CasioTheme casioTheme = App.Model.AppTheme();
			// Black, input-transparent mask placed one full height below the card by
			// LayoutContents. The swap animation translates it up by its own height to cover the
			// screen while it fades in.
			mMaskView = new BoxView
			{
				BackgroundColor = Color.Black,
				InputTransparent = true
			};
			base.Elements.Add(new CardItemElement
			{
				View = mMaskView,
				IsBehindWatch = true
			});
			mAdjustedLabel = new CasioLabel
			{
				AutomationId = "ATLabel_TimeAdjusted",
				DesignFont = casioTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
				TextColor = Color.FromHex("#CCCCCC"),
				FontSize = 11.0,
				Text = EDIFICE.Resx.AppResources.time_adjusted + mDateCreated.ToLocalTime().ToString(ADJUSTMENT_FORMAT, CULTUREINFO_US)
			};
			base.Elements.Add(new CardItemElement
			{
				View = mAdjustedLabel
			});
			mWtInfoViewBg = new CasioImage
			{
				Source = "cmn_timebase_worldtime"
			};
			base.Elements.Add(new CardItemElement
			{
				View = mWtInfoViewBg
			});
			mHtInfoViewBg = new CasioImage
			{
				Source = "cmn_timebase_hometime",
				InputTransparent = true
			};
			base.Elements.Add(new CardItemElement
			{
				View = mHtInfoViewBg
			});
			// CardNavigation is still null at this point, so the CardNavigation setter passes in
			// the real control later.
			mHtInfoView = new HomeWorldtimeCityInfoViewQXR500(CardNavigation, isHometime: true)
			{
				InputTransparent = true
			};
			base.Elements.Add(new CardItemElement
			{
				View = mHtInfoView
			});
			mWtInfoView = new HomeWorldtimeCityInfoViewQXR500(CardNavigation, isHometime: false);
			base.Elements.Add(new CardItemElement
			{
				View = mWtInfoView
			});
			// Transparent hit area laid over the world-time panel. RefreshCityInfo shows it and
			// lets it take input only for a connected watch.
			mWorldtimeButton = new CasioButton
			{
				AutomationId = "ATImage_Disclosure",
				BackgroundColor = Color.Transparent
			};
			mWorldtimeButton.Clicked += MWorldtimeButton_Clicked;
			base.Elements.Add(new CardItemElement
			{
				View = mWorldtimeButton
			});
			// Placed just below the bottom edge by LayoutContents. It slides up by its own height
			// only at the end of the swap animation.
			mSendButton = new CasioButton
			{
				AutomationId = "ATButton_Send",
				Style = SettingsStyle.SettingButtonStyle(),
				BackgroundColor = casioTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
				FontSize = SEND_BUTTON_TEXT_SIZE,
				TextColor = casioTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				Source = casioTheme.GetImageString(AppTheme.IMAGE_SEND_WATCH_ANALOG),
				Text = EDIFICE.Resx.AppResources.send_setting_to_watch
			};
			mSendButton.Clicked += MSendButton_Clicked;
			base.Elements.Add(new CardItemElement
			{
				View = mSendButton
			});
			mCancelButton = new CasioButton
			{
				AutomationId = "ATButton_Cancel",
				BackgroundColor = Color.Transparent,
				Text = EDIFICE.Resx.AppResources.cancel,
				TextColor = casioTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
				FontSize = CANCEL_BUTTON_TEXT_SIZE,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				HeightRequest = CANCEL_BUTTON_HEIGHT,
				Spacing = 0.0
			};
			mCancelButton.Clicked += MCancelButton_Clicked;
			base.Elements.Add(new CardItemElement
			{
				View = mCancelButton
			});
			mMessageLabel = new CasioLabel
			{
				AutomationId = "ATLabel_Guide",
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				Text = EDIFICE.Resx.AppResources.switch_between_main_time_and_world_time,
				FontSize = 12.0,
				InputTransparent = true
			};
			base.Elements.Add(new CardItemElement
			{
				View = mMessageLabel
			});
			mSwapButton = new CasioImageButton
			{
				AutomationId = "ATButton_Swap",
				Source = "cmn_button_exchange_time",
				WidthRequest = SWAP_BUTTON_ICON_WIDTH,
				HeightRequest = SWAP_BUTTON_ICON_HEIGHT,
				Padding = new Thickness(11.0, 15.0)
			};
			mSwapButton.Clicked += MSwapButton_Clicked;
			base.Elements.Add(new CardItemElement
			{
				View = mSwapButton
			});
			// Receives a screenshot during cancel and is cross-faded out over the restored views.
			// It stays hidden at zero opacity otherwise.
			mCancelView = new CasioImage
			{
				Opacity = 0.0,
				IsVisible = false
			};
			base.Elements.Add(new CardItemElement
			{
				View = mCancelView
			});
		}

		public override void LayoutContents(double parentWidth, double parentHeight)
		{
			IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
			Log.Debug("", "HomeWorldtimeCardQXR500.LayoutContents({0}, {1})", parentWidth, parentHeight);
			base.LayoutContents(parentWidth, parentHeight);
			// The watch is centred horizontally, with its vertical centre at 33% of the screen
			// height below the status bar.
			double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
			double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
			double watchX = (parentWidth - watchWidth) / 2.0;
			double watchY = CasioViewConstants.STATUS_BAR_HEIGHT + 0.33 * SCREEN_HEIGHT - watchHeight / 2.0;
			base.WatchBounds = new Rectangle(watchX, watchY, watchWidth, watchHeight);
			// Top edge of the city panels. The panels are 165 high, so they end 62 above the
			// bottom; at parentHeight 800 this gives 573.
			double cardBottom = parentHeight - 62.0 - 165.0;
			double adjustViewWidth = 169.0;
			// The label's measured height places it 10 points above the panels.
			double adjustViewHeight = dependencyUtils.GetHeight2(mAdjustedLabel);
			double adjustViewX = (parentWidth - adjustViewWidth) / 2.0;
			double adjustViewY = cardBottom - 10.0 - adjustViewHeight;
			FindElement(mAdjustedLabel).Bounds = new Rectangle(adjustViewX, adjustViewY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
			double halfWidth = parentWidth / 2.0;
			double eachCityWidth = 148.0;
			double eachCityHeight = 165.0;
			// Two 148-wide panels with an 8-point gap, centred. At width 375, half is 187.5, wtX
			// is 35.5, and the home panel background starts at 35.5 + 156 = 191.5.
			double wtX = halfWidth - 4.0 - eachCityWidth;
			// Both info views span both panels, 304 wide, and receive that width in their
			// LayoutContents calls.
			Rectangle cityRect = new Rectangle(wtX, cardBottom, 2.0 * eachCityWidth + 8.0, eachCityHeight);
			FindElement(mWtInfoView).Bounds = cityRect;
			Rectangle wtRect = new Rectangle(wtX, cardBottom, eachCityWidth, eachCityHeight);
			FindElement(mWtInfoViewBg).Bounds = wtRect;
			FindElement(mWorldtimeButton).Bounds = wtRect;
			double swapButtonX = (parentWidth - SWAP_BUTTON_SIZE) / 2.0;
			// At 60.5 below the panel top, the 44-point swap button sits between the two panels at
			// mid-height, since 60.5 + 22 = 82.5 = 165 / 2.
			double swapButtonY = cardBottom + 60.5;
			Rectangle swapButtonRect = new Rectangle(swapButtonX, swapButtonY, SWAP_BUTTON_SIZE, SWAP_BUTTON_SIZE);
			FindElement(mSwapButton).Bounds = swapButtonRect;
			FindElement(mHtInfoView).Bounds = cityRect;
			FindElement(mHtInfoViewBg).Bounds = wtRect.Offset(eachCityWidth + 8.0, 0.0);
			mHtInfoView.LayoutContents(cityRect.Width);
			mWtInfoView.LayoutContents(cityRect.Width);
			// Starts fully below the visible area, at y = parentHeight.
			FindElement(mSendButton).Bounds = new Rectangle(0.0, parentHeight, parentWidth, CANCEL_BUTTON_HEIGHT);
			double cancelButtonY = 0.0 + CasioViewConstants.STATUS_BAR_HEIGHT;
			FindElement(mCancelButton).Bounds = new Rectangle(15.0, cancelButtonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);
			double messageLabelY = 80.0 + CasioViewConstants.STATUS_BAR_HEIGHT;
			// On 4:3 screens the guide text moves up by 30.
			if (App.ScreenType == App.AppScreenType.ScreenType4_3)
			{
				messageLabelY -= 30.0;
			}
			FindElement(mMessageLabel).Bounds = new Rectangle(15.0, messageLabelY, parentWidth - 30.0, AbsoluteLayout.AutoSize);
			// Full-size mask parked one screen height down, so translating it by -Height brings it
			// to y = 0.
			FindElement(mMaskView).Bounds = new Rectangle(0.0, parentHeight, parentWidth, parentHeight);
			FindElement(mCancelView).Bounds = new Rectangle(0.0, 0.0, parentWidth, parentHeight);
		}

		public override void OnAppearingStarted(bool isPageTransition = false)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingStarted({0})", isPageTransition);
			base.OnAppearingStarted(isPageTransition);
			// A swap left unfinished on a previous visit is reset before the cities are reloaded.
			// The reload then overwrites the swapped cities the revert leaves in the panels.
			if (IsInSwapCity)
			{
				RevertViewsAfterSwapAnimation();
			}
			RefreshTimeAdjusted();
			RefreshCityInfo();
			// Swap-mode controls are hidden by opacity here. OnAppearingFinished then also makes
			// them invisible.
			mCancelButton.Opacity = 0.0;
			mMaskView.Opacity = 0.0;
			mMessageLabel.Opacity = 0.0;
			mCancelView.IsVisible = false;
			if (isPageTransition)
			{
				// The watch view mode changes only for page transitions, not for card swipes.
				CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
			}
		}

		public override void OnAppearingFinished()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingFinished()");
			base.OnAppearingFinished();
			mCancelButton.IsVisible = false;
			mMessageLabel.IsVisible = false;
			mMaskView.IsVisible = false;
			bool isVisible = Watch is ConnectingWatch;
			// The swap button is visible only for a connected watch.
			mSwapButton.IsVisible = isVisible;
			if (mIsFirstTime && App.Model.LastKindOfConnection != KindOfConnection.Demo)
			{
				AdobeAnalytics.AdobeMobileAnalytics instance = AdobeAnalytics.AdobeMobileAnalytics.Instance;
				instance.TrackState(AdobeAnalytics.AdobeTrackState.A_ST_WORLD_TIME_TOP);
				mIsFirstTime = false;
			}
		}

		public override void OnDisappearingStarted(bool isPageTransition = false)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingStarted()");
			base.OnDisappearingStarted(isPageTransition);
			// Unsubscribing here stops a write response that arrives after the card leaves from
			// running the finish animation.
			if (Watch is ConnectingWatch connectingWatch)
			{
				connectingWatch.OnWriteResponse -= Watch_OnWriteResponse;
			}
			// Hiding and nulling the overlay also stops a later write response from starting the
			// finish animation, because that step is reached only through mOverlay.
			if (mOverlay != null)
			{
				CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
				mOverlay = null;
			}
		}

		public override void OnDisappearingFinished()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingFinished()");
			base.OnDisappearingFinished();
			if (IsInSwapCity)
			{
				RevertViewsAfterSwapAnimation();
			}
		}

		public override bool OnBackButtonPressed()
		{
			bool result = false;
			// In swap mode, back acts as cancel and consumes the press. Otherwise the base card
			// decides.
			if (CardNavigation.CurrentCard == this && IsInSwapCity)
			{
				MCancelButton_Clicked(null, null);
				result = true;
			}
			if (!result)
			{
				result = base.OnBackButtonPressed();
			}
			return result;
		}

		public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.InitTransitionAnimations({0})", willAppear);
			base.InitTransitionAnimations(willAppear, aAnimate);
			// Read once, so the whole transition uses the connection state at its start.
			bool isConnected = mWatchProvider.GetWatch() is ConnectingWatch;
			if (willAppear)
			{
				mAdjustedLabel.Opacity = 0.0;
				mWtInfoView.Opacity = 0.0;
				mHtInfoView.Opacity = 0.0;
				mWtInfoViewBg.Opacity = 0.0;
				mHtInfoViewBg.Opacity = 0.0;
				mSwapButton.Opacity = 0.0;
				// Only the appearing transition prepares and fades the watch view's menu mode.
				CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_WorldTimeTop);
				CardAnimation mainAnim = new CardAnimation(0.0, 1.0, delegate(double o)
				{
					mAdjustedLabel.Opacity = o;
					if (isConnected)
					{
						mWtInfoView.Opacity = o;
						mHtInfoView.Opacity = o;
						mWtInfoViewBg.Opacity = o;
						mHtInfoViewBg.Opacity = o;
						mSwapButton.Opacity = o;
					}
					else
					{
						// Without a connected watch, the city views reach at most half opacity,
						// and the backgrounds and swap button stay hidden.
						double opacity = 0.5 * o;
						mWtInfoView.Opacity = opacity;
						mHtInfoView.Opacity = opacity;
						mWtInfoViewBg.Opacity = 0.0;
						mHtInfoViewBg.Opacity = 0.0;
						mSwapButton.Opacity = 0.0;
					}
					CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, o);
				}, 0.0, 1.0, Easing.Linear, null, delegate
				{
					mAdjustedLabel.Opacity = 1.0;
					if (isConnected)
					{
						mWtInfoView.Opacity = 1.0;
						mHtInfoView.Opacity = 1.0;
						mWtInfoViewBg.Opacity = 1.0;
						mHtInfoViewBg.Opacity = 1.0;
						mSwapButton.Opacity = 1.0;
					}
					else
					{
						double opacity = 0.5;
						mWtInfoView.Opacity = opacity;
						mHtInfoView.Opacity = opacity;
						mWtInfoViewBg.Opacity = 0.0;
						mHtInfoViewBg.Opacity = 0.0;
						mSwapButton.Opacity = 0.0;
					}
				});
				AddPageCardAnimation(mainAnim);
			}
			else
			{
				// Same callback as the appearing case, but driven from 1 to 0, so everything fades
				// out.
				CardAnimation mainAnim = new CardAnimation(0.0, 1.0, delegate(double o)
				{
					mAdjustedLabel.Opacity = o;
					if (isConnected)
					{
						mWtInfoView.Opacity = o;
						mHtInfoView.Opacity = o;
						mWtInfoViewBg.Opacity = o;
						mHtInfoViewBg.Opacity = o;
						mSwapButton.Opacity = o;
					}
					else
					{
						double opacity = 0.5 * o;
						mWtInfoView.Opacity = opacity;
						mHtInfoView.Opacity = opacity;
						mWtInfoViewBg.Opacity = 0.0;
						mHtInfoViewBg.Opacity = 0.0;
						mSwapButton.Opacity = 0.0;
					}
				}, 1.0, 0.0, Easing.Linear, null, delegate
				{
					mAdjustedLabel.Opacity = 0.0;
					mWtInfoView.Opacity = 0.0;
					mHtInfoView.Opacity = 0.0;
					mWtInfoViewBg.Opacity = 0.0;
					mHtInfoViewBg.Opacity = 0.0;
					mSwapButton.Opacity = 0.0;
				});
				AddPageCardAnimation(mainAnim);
			}
		}

		public override void OnTransitionAnimationFinished(bool willAppear)
		{
			base.OnTransitionAnimationFinished(willAppear);
			if (willAppear)
			{
				// Pins the final appearing state. In the disconnected branch, the background and
				// swap button opacities are left as they are.
				CardNavigation.WatchView.Opacity = 1.0;
				bool isConnected = mWatchProvider.GetWatch() is ConnectingWatch;
				mAdjustedLabel.Opacity = 1.0;
				if (isConnected)
				{
					mWtInfoView.Opacity = 1.0;
					mHtInfoView.Opacity = 1.0;
					mWtInfoViewBg.Opacity = 1.0;
					mHtInfoViewBg.Opacity = 1.0;
					mSwapButton.Opacity = 1.0;
				}
				else
				{
					double opacity = 0.5;
					mWtInfoView.Opacity = opacity;
					mHtInfoView.Opacity = opacity;
				}
				CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
				mCancelView.IsVisible = false;
			}
		}

		private void RefreshTimeAdjusted()
		{
			// Demo mode casts Watch to ConnectingWatch without a check. It adds the home-city
			// offset in minutes to the UTC creation time, so a TimeZone of 540 shows creation time
			// plus 9 hours.
			if (App.Model.IsDemoMode)
			{
				ConnectingWatch connectingWatch = (ConnectingWatch)Watch;
				DateTime demoAdjustedTime = mDateCreated.AddMinutes(connectingWatch.HTCityTimeInfo.TimeZone);
				mAdjustedLabel.Text = EDIFICE.Resx.AppResources.time_adjusted + demoAdjustedTime.ToString(ADJUSTMENT_FORMAT, CULTUREINFO_US);
			}
			else if (Watch == null)
			{
				// With no watch, the label holds a single space instead of a time.
				mAdjustedLabel.Text = " ";
			}
			else
			{
				RegisteredWatch registeredWatch = null;
				CityTimeInfo cityTimeInfo = null;
				if (Watch is ConnectingWatch)
				{
					// A connecting watch takes its last-update time from the registered record
					// BLEManager keeps under the same identifier, and its offset from its own
					// home-city info.
					registeredWatch = mBLEManager.GetRegisteredWatch(Watch.Identifier);
					cityTimeInfo = ((ConnectingWatch)Watch).HTCityTimeInfo;
				}
				else if (Watch is RegisteredWatch)
				{
					registeredWatch = (RegisteredWatch)Watch;
					cityTimeInfo = registeredWatch.HTCityTimeInfo;
				}
				// If no registered record is found, the label keeps its previous text.
				if (registeredWatch != null)
				{
					// The home-city offset is added in minutes. An offset of -300 shows
					// LastUpdatedTime minus 5 hours.
					DateTime adjustedTime = registeredWatch.LastUpdatedTime.AddMinutes(cityTimeInfo.TimeZone);
					mAdjustedLabel.Text = EDIFICE.Resx.AppResources.time_adjusted + adjustedTime.ToString(ADJUSTMENT_FORMAT, CULTUREINFO_US);
				}
			}
			mAdjustedLabel.Opacity = 1.0;
		}

		private void RefreshCityInfo()
		{
			City htCity = null;
			City wtCity = null;
			bool isConnected = false;
			if (Watch != null)
			{
				if (Watch is ConnectingWatch)
				{
					isConnected = true;
					ConnectingWatch connectingWatch = Watch as ConnectingWatch;
					htCity = connectingWatch.HTCity;
					wtCity = connectingWatch.WTCity;
				}
				else if (Watch is RegisteredWatch)
				{
					RegisteredWatch registeredWatch = Watch as RegisteredWatch;
					htCity = registeredWatch.HTCity;
					wtCity = registeredWatch.WTCity;
				}
			}
			// The updater is stopped while clocks are re-registered, and restarted only if it was
			// running before, so a stopped updater stays stopped.
			bool isClockUpdaterRunning = CardNavigation.IsClockUpdaterRunning;
			CardNavigation.StopClockUpdater();
			if (htCity != null && wtCity != null)
			{
				mHtInfoView.SetCity(htCity);
				mWtInfoView.SetCity(wtCity);
				CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(htCity));
				CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(wtCity));
			}
			else
			{
				// Fallback cities looked up by fixed IDs are used when either city is missing,
				// including when there is no watch.
				City htDefCity = CityData.Instance.GetCity(281u);
				City wtDefCity = CityData.Instance.GetCity(202u);
				mHtInfoView.SetCity(htDefCity);
				mWtInfoView.SetCity(wtDefCity);
				CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(htDefCity));
				CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(wtDefCity));
			}
			mHtInfoView.SetIsConnected(isConnected);
			mWtInfoView.SetIsConnected(isConnected);
			mWorldtimeButton.IsVisible = isConnected;
			mWorldtimeButton.InputTransparent = !isConnected;
			// Panel backgrounds and the swap button show only for a connected watch.
			mHtInfoViewBg.Opacity = (isConnected ? 1.0 : 0.0);
			mWtInfoViewBg.Opacity = (isConnected ? 1.0 : 0.0);
			mSwapButton.Opacity = (isConnected ? 1.0 : 0.0);
			if (isClockUpdaterRunning)
			{
				CardNavigation.StartClockUpdater();
			}
		}

		private void MWorldtimeButton_Clicked(object sender, EventArgs e)
		{
			City htCity = null;
			City wtCity = null;
			if (Watch != null)
			{
				if (Watch is ConnectingWatch)
				{
					ConnectingWatch connectingWatch = Watch as ConnectingWatch;
					htCity = connectingWatch.HTCity;
					wtCity = connectingWatch.WTCity;
				}
				else if (Watch is RegisteredWatch)
				{
					RegisteredWatch registeredWatch = Watch as RegisteredWatch;
					htCity = registeredWatch.HTCity;
					wtCity = registeredWatch.WTCity;
				}
			}
			AdobeAnalytics.AdobeMobileAnalytics instance = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			// htCity and wtCity stay null without a watch, and a missing name is then passed as
			// null.
			instance.ActionStartWorldTimeSetting(htCity?.CityName, wtCity?.CityName);
			// Analytics is sent for every tap, but the world-time page opens only for a connected
			// watch outside swap mode.
			if (!IsInSwapCity && Watch is ConnectingWatch)
			{
				WorldtimePage page = new WorldtimePage();
				Image overlayBackground = new Image
				{
					BackgroundColor = Color.Black
				};
				CardNavigation.Owner.Navigation.Push(page, overlayBackground);
			}
		}

		private void MSwapButton_Clicked(object sender, EventArgs e)
		{
			// The swap button shows only for a connected watch. When BLEManager reports an
			// out-of-sync time state, the user must confirm before SwapButton runs.
			if (mBLEManager.IsDifferentWatchTimeState(Watch.Identifier))
			{
				DisplayDifferentWatchTimeAlert(SwapButton);
			}
			else
			{
				SwapButton();
			}
		}

		private async void SwapButton()
		{
			City htCity = null;
			City wtCity = null;
			if (Watch != null)
			{
				if (Watch is ConnectingWatch)
				{
					ConnectingWatch connectingWatch = Watch as ConnectingWatch;
					htCity = connectingWatch.HTCity;
					wtCity = connectingWatch.WTCity;
				}
				else if (Watch is RegisteredWatch)
				{
					RegisteredWatch registeredWatch = Watch as RegisteredWatch;
					htCity = registeredWatch.HTCity;
					wtCity = registeredWatch.WTCity;
				}
			}
			AdobeAnalytics.AdobeMobileAnalytics instance = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			// A missing city name is passed as null, as in MWorldtimeButton_Clicked.
			instance.ActionStartWorldTimeSwitching(htCity?.CityName, wtCity?.CityName);
			// A connected watch that does not allow city swapping gets an alert. A tap during an
			// ongoing swap is ignored.
			if (mWatchProvider.GetWatch() is ConnectingWatch watch)
			{
				if (!watch.EnabledSwapHTWTCity)
				{
					await CardNavigation.Owner.DisplayAlert("", EDIFICE.Resx.AppResources.city_swapping_is_not, EDIFICE.Resx.AppResources.ok);
				}
				else if (!IsInSwapCity)
				{
					ExecuteSwapHtWtAnimation();
				}
			}
		}

		private async void DisplayDifferentWatchTimeAlert(Action aCallback)
		{
			string title = EDIFICE.Resx.AppResources.time_is_out_of_sync;
			string message = EDIFICE.Resx.AppResources.the_time_displayed_in_the_application_may_differ_depending_on_the_operation_of_the_watch;
			// The callback runs only when the user picks yes. A no or a dismissed alert does
			// nothing.
			bool result = await CardNavigation.Owner.DisplayAlert(title, message, EDIFICE.Resx.AppResources.yes, EDIFICE.Resx.AppResources.no);
			if (result)
			{
				aCallback();
			}
		}

		private void MSendButton_Clicked(object sender, EventArgs e)
		{
			if (Watch is ConnectingWatch connectingWatch)
			{
				// The handler is attached before the write is issued, so the response cannot
				// arrive before the subscription exists.
				mOverlay = new LoadingOverlay();
				CardNavigation.Owner.Navigation.ShowOverlay(mOverlay);
				connectingWatch.OnWriteResponse += Watch_OnWriteResponse;
				connectingWatch.WriteSwapHTWTCity();
				AdobeAnalytics.AdobeMobileAnalytics instance = AdobeAnalytics.AdobeMobileAnalytics.Instance;
				instance.ActionStartBLECommunication(connectingWatch.ModelName, AdobeAnalytics.ReasonOfConnection.CHANGE_SETTING, "event108");
			}
		}

		private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
		{
			// Responses for other GATT targets are ignored and keep the handler subscribed.
			if (e.Target == WatchConstants.GattTarget.WT)
			{
				ConnectingWatch connectingWatch = Watch as ConnectingWatch;
				if (connectingWatch != null)
				{
					connectingWatch.OnWriteResponse -= Watch_OnWriteResponse;
				}
				if (mOverlay != null)
				{
					// The finish animation runs after the overlay hides whether or not the write
					// succeeded. Only the overlay's hide receives the success flag.
					bool isSuccess = e.Result == WatchConstants.GattResult.Success;
					mOverlay.RequestHide(delegate
					{
						CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
						mOverlay = null;
						ExecuteSwapHtWtFinishAnimation();
					}, isSuccess);
				}
				AdobeAnalytics.AdobeMobileAnalytics instance = AdobeAnalytics.AdobeMobileAnalytics.Instance;
				if (e.Result == WatchConstants.GattResult.Success)
				{
					// City names are read after the write, so they hold the swapped home and world
					// cities; the watch may be gone if the connection dropped before the response.
					Dictionary<string, string> trackStateData = new Dictionary<string, string>
					{
						{
							"after_ht_city",
							connectingWatch?.HTCity.CityName
						},
						{
							"after_wt_city",
							connectingWatch?.WTCity.CityName
						}
					};
					instance.ActionSuccessBLECommunication(null, "event118");
					instance.TrackState(AdobeAnalytics.AdobeTrackState.A_ST_HOME_TIMEBASE_CHANGED, trackStateData);
				}
				else
				{
					instance.ActionFailedBLECommunication();
				}
			}
		}

		private void MCancelButton_Clicked(object sender, EventArgs e)
		{
			// Called from OnBackButtonPressed with null arguments, which this handler never reads.
			if (IsInSwapCity)
			{
				ExecuteSwapHtWtCancelAnimation();
			}
		}

		private void BLEManager_OnCurrentTimeStateUpdated(object sender, OnCurrentTimeStateUpdatedEventArgs e)
		{
			string identifier = Watch?.Identifier;
			// Acts only on a finished (not started), successful update for the same watch that is
			// currently connected.
			if (!(e.Watch.Identifier != identifier) && !e.Start && e.Result == CurrentTimeStateUpdatedResult.Success && Watch is ConnectingWatch connectingWatch)
			{
				bool isClockUpdaterRunning = CardNavigation.IsClockUpdaterRunning;
				CardNavigation.StopClockUpdater();
				// Each difference check re-sets one panel from the watch's current city and
				// re-registers its clock, with the updater paused as in RefreshCityInfo.
				if (mBLEManager.IsDifferentWatchTimeStateHTCityOrDST(identifier))
				{
					City wTCity = connectingWatch.WTCity;
					mWtInfoView.SetCity(wTCity);
					CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(wTCity));
				}
				if (mBLEManager.IsDifferentWatchTimeStateBaseTime(identifier))
				{
					City hTCity = connectingWatch.HTCity;
					mHtInfoView.SetCity(hTCity);
					CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(hTCity));
				}
				if (isClockUpdaterRunning)
				{
					CardNavigation.StartClockUpdater();
				}
			}
		}

		public override void OnAnimationAborted(string name)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAnimationAborted({0})", name);
			base.OnAnimationAborted(name);
			// The cancel animation also stores its name in mSwapFinishAnimName, so aborting swap,
			// finish or cancel all lead to the revert.
			if (name == mSwapAnimName || name == mSwapFinishAnimName)
			{
				RevertViewsAfterSwapAnimation();
			}
		}

		private void ExecuteSwapHtWtFinishAnimation()
		{
			// If another card is current, the animation is skipped and the views are reset at
			// once.
			if (CardNavigation.CurrentCard != this)
			{
				RevertViewsAfterSwapAnimation();
				return;
			}
			HomePage homePage = CardNavigation.Owner as HomePage;
			homePage.IsUserInteractionEnable = false;
			RefreshTimeAdjusted();
			mWtInfoView.CityNameLabel.Opacity = 0.0;
			mWtInfoView.CityNameLabel.TranslationX = 0.0;
			mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR500.WT_CITY_NAME_COLOR;
			// Each panel gets the opposite city captured at swap start, so the world panel now
			// shows the former home city, and both panels fade in from zero.
			mWtInfoView.SetCity(mHtCityForSwap);
			mWtInfoView.DateView.Opacity = 0.0;
			mWtInfoView.DateView.TranslationX = 0.0;
			mWtInfoView.ClockView.Opacity = 0.0;
			mWtInfoView.ClockView.TranslationX = 0.0;
			mHtInfoView.CityNameLabel.Opacity = 0.0;
			mHtInfoView.CityNameLabel.TranslationX = 0.0;
			mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR500.HT_CITY_NAME_COLOR;
			mHtInfoView.SetCity(mWtCityForSwap);
			mHtInfoView.DateView.Opacity = 0.0;
			mHtInfoView.DateView.TranslationX = 0.0;
			mHtInfoView.ClockView.Opacity = 0.0;
			mHtInfoView.ClockView.TranslationX = 0.0;
			Animation animation = new Animation();
			// Every sub-animation spans 0 to 700/700 = 1, so all of them run together over the
			// full 700.
			uint duration = 700u;
			animation.Add(0.0, 700.0 / (double)duration, new Animation(delegate(double y)
			{
				mSendButton.TranslationY = y;
			}, mSendButton.TranslationY, 0.0, Easing.CubicOut));
			animation.Add(0.0, 700.0 / (double)duration, new Animation(delegate(double o)
			{
				foreach (View fadedOutView in mFadedOutViews)
				{
					// Math.Max only raises opacity, so faded-out views never get dimmer while
					// coming back.
					fadedOutView.Opacity = Math.Max(fadedOutView.Opacity, o);
				}
				homePage.NavigationBar.Opacity = o;
				foreach (View fadedInView in mFadedInViews)
				{
					fadedInView.Opacity = 1.0 - o;
				}
				CardNavigation.ChangeTabOpacity(o);
				CardNavigation.TabBorder.Opacity = o;
				CardNavigation.TabFocus.Opacity = o;
				CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR500.TAB_BG_OPACITY * o;
			}, 0.0, 1.0));
			animation.Add(0.0, 700.0 / (double)duration, new Animation(delegate(double x)
			{
				mWtInfoView.Caption.TranslationX = x;
			}, mWtInfoView.Caption.TranslationX, 0.0, Easing.CubicOut));
			animation.Add(0.0, 700.0 / (double)duration, new Animation(delegate(double o)
			{
				mWtInfoView.CityNameLabel.Opacity = o;
				mWtInfoView.DateView.Opacity = o;
				mWtInfoView.ClockView.Opacity = o;
				mHtInfoView.CityNameLabel.Opacity = o;
				mHtInfoView.DateView.Opacity = o;
				mHtInfoView.ClockView.Opacity = o;
			}, 0.0, 1.0, Easing.CubicOut));
			WatchView watchView = CardNavigation.WatchView;
			animation.Add(0.0, 700.0 / (double)duration, new Animation(delegate(double y)
			{
				// Moves the watch back from its lowered swap position to the saved pre-swap
				// offset.
				watchView.TranslationY = y;
			}, watchView.TranslationY, mWatchTransYBeforeSwap, Easing.CubicOut));
			mSwapFinishAnimName = homePage.StartAnimation(animation, duration, null, delegate
			{
				mSwapFinishAnimName = null;
				// Clearing the lists ends swap mode. The cities are then reloaded from the watch,
				// so the panels and watch view match what the watch now reports.
				mFadedInViews.Clear();
				mFadedOutViews.Clear();
				mTranslatedViews.Clear();
				if (mWatchProvider.GetWatch() is ConnectingWatch connectingWatch)
				{
					RefreshTimeAdjusted();
					CardNavigation.WatchView.AdjustHomeCity(connectingWatch.HTCity);
					CardNavigation.WatchView.AdjustWorldCity(connectingWatch.WTCity);
					mHtInfoView.SetCity(connectingWatch.HTCity);
					mWtInfoView.SetCity(connectingWatch.WTCity);
					CardNavigation.RegisterClock(mHtInfoView, new RawTimeProvider(connectingWatch.HTCity));
					CardNavigation.RegisterClock(mWtInfoView, new RawTimeProvider(connectingWatch.WTCity));
					CardNavigation.StartClockUpdater();
				}
				mHtCityForSwap = null;
				mWtCityForSwap = null;
				mMaskView.IsVisible = false;
				mCancelButton.IsVisible = false;
				mMessageLabel.IsVisible = false;
				mMaskView.TranslationY = 0.0;
				// Flick was disabled at the end of the swap animation and is re-enabled here
				// together with user interaction.
				homePage.IsUserInteractionEnable = true;
				CardNavigation.IsFlickEnable = true;
				CardNavigation.StartWatchMoveAnimationTimer();
			}, 30u);
		}

		private void ExecuteSwapHtWtCancelAnimation()
		{
			if (CardNavigation.CurrentCard != this)
			{
				RevertViewsAfterSwapAnimation();
				return;
			}
			// Interaction stays disabled until the cancel animation completes, or until the
			// capture fails and the views are reset.
			CardNavigation.Owner.IsUserInteractionEnable = false;
			Task<string> task = DependencyService.Get<IDependencyUtils>().CaptureScreen("worldtime_cencel.png");
			// The capture is awaited off the UI thread. Any exception is logged and leaves
			// captured null, and all view work is marshalled back to the main thread.
			Task.Run(async delegate
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				string captured = null;
				try
				{
					captured = await task;
				}
				catch (Exception ex)
				{
					Log.Debug("", "HomeWorldtimeCardQXR500.CaptureScreen failed: {0}", ex.Message);
				}
				Device.BeginInvokeOnMainThread(delegate
				{
					string result = captured;
					// If the capture fails, the views are reset at once and user interaction is
					// enabled again.
					if (result != null)
					{
						stopwatch.Stop();
						// Capture time, capped at 700 ms, is taken off the 1700 total and off the
						// 1000 used by the fade. A 300 ms capture gives 1400 and 700.
						uint processAnimTime = (uint)Math.Min(stopwatch.ElapsedMilliseconds, 700L);
						uint produceTime = 1700 - processAnimTime;
						HomePage homePage = CardNavigation.Owner as HomePage;
						Animation animation = new Animation();
						// The screenshot covers the card at full opacity, so the instant reset
						// done in the first callback below is not seen.
						mCancelView.Opacity = 1.0;
						mCancelView.Source = result;
						mCancelView.IsVisible = true;
						bool first = true;
						AnimUtils.AddAnimation(animation, delegate
						{
							// The flag makes the reset run once, on the first callback tick.
							// Without a connected watch the reset is skipped entirely.
							if (first)
							{
								first = false;
								if (!(mWatchProvider.GetWatch() is ConnectingWatch connectingWatch))
								{
									return;
								}
								mWtInfoView.CityNameLabel.TranslationX = 0.0;
								mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR500.WT_CITY_NAME_COLOR;
								mWtInfoView.DateView.TranslationX = 0.0;
								mWtInfoView.ClockView.TranslationX = 0.0;
								mHtInfoView.CityNameLabel.TranslationX = 0.0;
								mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR500.HT_CITY_NAME_COLOR;
								mHtInfoView.DateView.TranslationX = 0.0;
								mHtInfoView.ClockView.TranslationX = 0.0;
								mSendButton.TranslationY = 0.0;
								foreach (View fadedOutView in mFadedOutViews)
								{
									// The navigation bar and title image are skipped here because
									// the second animation fades them back in.
									if (fadedOutView != homePage.NavigationBar && fadedOutView != homePage.TitleImage)
									{
										fadedOutView.Opacity = 1.0;
									}
								}
								foreach (View fadedInView in mFadedInViews)
								{
									fadedInView.Opacity = 0.0;
								}
								CardNavigation.ChangeTabOpacity(1.0);
								CardNavigation.TabBorder.Opacity = 1.0;
								CardNavigation.TabFocus.Opacity = 1.0;
								CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR500.TAB_BG_OPACITY;
								mWtInfoView.Caption.TranslationX = 0.0;
								CardNavigation.WatchView.AdjustHomeCity(connectingWatch.HTCity);
								CardNavigation.WatchView.AdjustWorldCity(connectingWatch.WTCity);
								CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;
								mFadedInViews.Clear();
								mFadedOutViews.Clear();
								mTranslatedViews.Clear();
								CardNavigation.StartClockUpdater();
								mHtCityForSwap = null;
								mWtCityForSwap = null;
								mMaskView.IsVisible = false;
								mCancelButton.IsVisible = false;
								mMaskView.TranslationY = 0.0;
							}
						}, produceTime, 200.0, 100.0, 0.0, 1.0);
						AnimUtils.AddAnimation(animation, delegate(double v)
						{
							// As v runs from 1 to 0, the bar and title rise to full opacity while
							// the screenshot fades out, producing the cross-fade.
							homePage.NavigationBar.Opacity = 1.0 - v;
							homePage.TitleImage.Opacity = 1.0 - v;
							mCancelView.Opacity = v;
						}, produceTime, 1000 - processAnimTime, 700.0, 1.0, 0.0);
						mSwapFinishAnimName = homePage.StartAnimation(animation, produceTime, null, delegate
						{
							mSwapFinishAnimName = null;
							mCancelView.Source = null;
							CardNavigation.Owner.IsUserInteractionEnable = true;
							mCancelView.IsVisible = false;
							CardNavigation.IsFlickEnable = true;
							CardNavigation.StartWatchMoveAnimationTimer();
						}, 20u);
					}
					else
					{
						RevertViewsAfterSwapAnimation();
						CardNavigation.Owner.IsUserInteractionEnable = true;
					}
				});
			});
		}

		private void ExecuteSwapHtWtAnimation()
		{
			WatchView watchView = CardNavigation.WatchView;
			// The watch-move timer stays stopped through swap mode and is restarted by finish,
			// cancel or revert.
			CardNavigation.StopWatchMoveAnimationTimer();
			HomePage homePage = CardNavigation.Owner as HomePage;
			homePage.IsUserInteractionEnable = false;
			mMaskView.IsVisible = true;
			mCancelButton.IsVisible = true;
			mMessageLabel.IsVisible = true;
			// Moves the mask from its parked position below the card up to y = 0.
			mMaskView.TranslationY = 0.0 - mMaskView.Height;
			CardNavigation.StopClockUpdater();
			mFadedOutViews.Clear();
			mFadedOutViews.Add(homePage.NavigationBar);
			mFadedOutViews.Add(mAdjustedLabel);
			mFadedOutViews.Add(mSwapButton);
			mFadedOutViews.Add(mWtInfoView.DisclosureIcon);
			mFadedOutViews.Add(mHtInfoViewBg);
			mFadedOutViews.Add(mWtInfoViewBg);
			mFadedOutViews.Add(homePage.TitleImage);
			mFadedOutViews.Add(mHtInfoView.BackgroundView);
			mFadedOutViews.Add(mWtInfoView.BackgroundView);
			mFadedOutViews.Add(watchView.BodyImage);
			mFadedInViews.Clear();
			mFadedInViews.Add(mMaskView);
			mFadedInViews.Add(mCancelButton);
			mFadedInViews.Add(mMessageLabel);
			mTranslatedViews.Clear();
			mTranslatedViews.Add(CardNavigation.WatchView);
			mTranslatedViews.Add(mHtInfoView.CityNameLabel);
			mTranslatedViews.Add(mHtInfoView.DateView);
			mTranslatedViews.Add(mHtInfoView.ClockView);
			mTranslatedViews.Add(mWtInfoView.CityNameLabel);
			mTranslatedViews.Add(mWtInfoView.DateView);
			mTranslatedViews.Add(mWtInfoView.ClockView);
			mTranslatedViews.Add(mWtInfoView.Caption);
			mTranslatedViews.Add(mSendButton);
			uint all = 6500u;
			Animation animation = new Animation();
			// Assumed to be a ConnectingWatch, because SwapButton calls this only after that type
			// check.
			ConnectingWatch watch = mWatchProvider.GetWatch() as ConnectingWatch;
			mWtCityForSwap = watch.WTCity.Clone;
			mHtCityForSwap = watch.HTCity.Clone;
			double saveTime = 3500.0;
			int sec = -1;
			animation.Add(0.0 / (double)all, saveTime / (double)all, new Animation(delegate(double v)
			{
				// Over the first 3.5 s, the world panel and the second hand follow the live home
				// time, updating once per new second at 6 degrees per second.
				int second = watch.HTCityTimeInfo.DateTime.Second;
				if (sec != second)
				{
					mWtInfoView.Update(watch.WTCityTimeInfo.DateTime);
					sec = second;
					watchView.AdjustHand(HandType.Second, sec * 6);
				}
			}, 0.0, 1.0));
			animation.Add(200.0 / (double)all, 800.0 / (double)all, new Animation(delegate(double o)
			{
				homePage.NavigationBar.Opacity = o;
				homePage.TitleImage.Opacity = o;
				mAdjustedLabel.Opacity = o;
				mSwapButton.Opacity = o;
				mHtInfoViewBg.Opacity = o;
				mWtInfoViewBg.Opacity = o;
				mHtInfoView.BackgroundView.Opacity = o;
				mWtInfoView.BackgroundView.Opacity = o;
				// The chrome fades from 1 to 0 while the mask fades in from 0 to 1.
				mMaskView.Opacity = 1.0 - o;
				CardNavigation.TabBorder.Opacity = o;
				CardNavigation.TabFocus.Opacity = o;
				CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR500.TAB_BG_OPACITY * o;
				CardNavigation.ChangeTabOpacity(o);
			}, 1.0, 0.0));
			animation.Add(200.0 / (double)all, 800.0 / (double)all, new Animation(delegate(double o)
			{
				watchView.BodyImage.Opacity = o;
			}, 1.0, 0.5));
			mWatchTransYBeforeSwap = watchView.TranslationY;
			// Target position at 45% of the screen height. The translation is added to the saved
			// offset, so it runs from 0 to the target minus WatchBounds.Y.
			double animationEndMovingPiont = CasioViewConstants.STATUS_BAR_HEIGHT + 0.45 * SCREEN_HEIGHT - watchView.BODY_HEIGHT / 2.0;
			animation.Add(500.0 / (double)all, 1500.0 / (double)all, new Animation(delegate(double y)
			{
				watchView.TranslationY = mWatchTransYBeforeSwap + y;
			}, 0.0, animationEndMovingPiont - base.WatchBounds.Y, Easing.CubicOut));
			double elementWidth = 148.0;
			// Centres the caption inside a 148 panel. A caption 100 wide at X = 10 moves by (148 -
			// 100) / 2 - 10 = 14.
			double diff = (elementWidth - mWtInfoView.Caption.Width) / 2.0;
			double end = diff - mWtInfoView.Caption.X;
			animation.Add(500.0 / (double)all, 1500.0 / (double)all, new Animation(delegate(double x)
			{
				mWtInfoView.Caption.TranslationX = x;
			}, 0.0, end, Easing.CubicOut));
			animation.Add(500.0 / (double)all, 1500.0 / (double)all, new Animation(delegate(double o)
			{
				mCancelButton.Opacity = o;
				mMessageLabel.Opacity = o;
				mWtInfoView.DisclosureIcon.Opacity = 1.0 - o;
			}, 0.0, 1.0));
			// 148 + 8 = 156 is one panel plus the gap, so the two panels' contents trade places.
			double elementWidthWithMargin = elementWidth + 8.0;
			animation.Add(1800.0 / (double)all, 2500.0 / (double)all, new Animation(delegate(double x)
			{
				mWtInfoView.CityNameLabel.TranslationX = x;
				mHtInfoView.CityNameLabel.TranslationX = 0.0 - x;
			}, 0.0, elementWidthWithMargin, Easing.CubicOut));
			animation.Add(1800.0 / (double)all, 2500.0 / (double)all, new Animation(delegate(double v)
			{
				// The world name goes from (52,113,234) to (255,255,255), and the home name runs
				// the same ramp in reverse.
				int red = Math.Min(255, 52 + (int)(203.0 * v));
				int green = Math.Min(255, 113 + (int)(142.0 * v));
				int blue = Math.Min(255, 234 + (int)(21.0 * v));
				int red2 = Math.Min(255, 255 + (int)(-203.0 * v));
				int green2 = Math.Min(255, 255 + (int)(-142.0 * v));
				int blue2 = Math.Min(255, 255 + (int)(-21.0 * v));
				mWtInfoView.CityNameLabel.TextColor = Color.FromRgb(red, green, blue);
				mHtInfoView.CityNameLabel.TextColor = Color.FromRgb(red2, green2, blue2);
			}, 0.0, 1.0, Easing.CubicOut));
			animation.Add(2000.0 / (double)all, 2700.0 / (double)all, new Animation(delegate(double x)
			{
				mWtInfoView.DateView.TranslationX = x;
				mWtInfoView.ClockView.TranslationX = x;
				mHtInfoView.DateView.TranslationX = 0.0 - x;
				mHtInfoView.ClockView.TranslationX = 0.0 - x;
			}, 0.0, elementWidthWithMargin, Easing.CubicOut));
			// Both times are projected 3.5 s ahead, to when the hand animation starts.
			DateTime htTime = mHtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(saveTime);
			DateTime wtTime = mWtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(saveTime);
			int htSeconds = htTime.Hour * 60 * 60 + htTime.Minute * 60 + htTime.Second + 6;
			int wtSeconds = wtTime.Hour * 60 * 60 + wtTime.Minute * 60 + wtTime.Second + 6;
			// The home hands always run forward to the world time. Home 10:00:00 and world
			// 01:00:00 give 36006 and 3606, so the difference -32400 becomes 54000, and the world
			// hands move 32400.
			int htMovingSeconds = wtSeconds - htSeconds;
			if (htMovingSeconds < 0)
			{
				htMovingSeconds += 86400;
			}
			// At most 180 s of full turns plus the leftover seconds. With 54000 this gives 180 +
			// 0, three full turns of the second hand.
			double htSecondHandMoving = Math.Min(180, htMovingSeconds) + htMovingSeconds % 60;
			int wtMovingSeconds = htSeconds - wtSeconds;
			if (wtMovingSeconds < 0)
			{
				wtMovingSeconds += 86400;
			}
			HandType hourHand = watchView.Is24HourClock ? HandType.Hour24 : HandType.Hour12World;
			animation.Add(saveTime / (double)all, 4500.0 / (double)all, new Animation(delegate(double v)
			{
				// Home values are turned into angles: 6 degrees per minute, and 30 degrees per
				// hour on a 12-hour dial. The world-side values are passed on without scaling.
				double htSecond = (htSeconds + htMovingSeconds * v) % 86400.0;
				double htSecondHandMove = (htSeconds + htSecondHandMoving * v) % 60.0 * 6.0;
				double htMin = htSecond / 60.0 % 60.0 * 6.0;
				double htHour = htSecond / 60.0 / 60.0 % 12.0 * 30.0;
				watchView.AdjustHand(HandType.Second, htSecondHandMove);
				watchView.AdjustHand(HandType.MinHome, htMin);
				watchView.AdjustHand(HandType.Hour12Home, htHour);
				double wtSecond = (wtSeconds + wtMovingSeconds * v) % 86400.0;
				double wtMin = wtSecond / 60.0 % 60.0;
				double wtHour = wtSecond / 60.0 / 60.0;
				watchView.AdjustHand(HandType.SecHand, wtSecond % 60.0);
				watchView.AdjustHand(HandType.MinWorld, wtMin);
				watchView.AdjustHand(hourHand, wtHour);
			}, 0.0, 1.0, Easing.CubicInOut, delegate
			{
				// When the hand animation ends, the watch view and both panels already show the
				// swapped cities at the projected times.
				watchView.AdjustHomeCity(mWtCityForSwap);
				watchView.AdjustWorldCity(mHtCityForSwap);
				mHtInfoView.Update(htTime);
				mWtInfoView.Update(wtTime);
			}));
			animation.Add(4800.0 / (double)all, 5400.0 / (double)all, new Animation(delegate(double t)
			{
				// (1 - cos 2πt) / 2 rises from 0 to 1 at t = 0.5 and falls back to 0, so the hands
				// and face flash once.
				double highlightFactor = (1.0 - Math.Cos(Math.PI * 2.0 * t)) / 2.0;
				watchView.FlashHands(highlightFactor);
				watchView.FlashFace(highlightFactor);
			}, 0.0, 1.0, null, delegate
			{
				watchView.FlashHands(0.0);
				watchView.FlashFace(0.0);
			}));
			animation.Add(5800.0 / (double)all, 6500.0 / (double)all, new Animation(delegate(double y)
			{
				// Slides the send button up by its own height into view.
				mSendButton.TranslationY = y;
			}, 0.0, 0.0 - mSendButton.Height, Easing.CubicOut));
			mSwapAnimName = homePage.StartAnimation(animation, all, null, delegate
			{
				mSwapAnimName = null;
				homePage.IsUserInteractionEnable = true;
				// Interaction returns, but flicking stays off, so the card remains in swap mode
				// until send or cancel.
				CardNavigation.IsFlickEnable = false;
			}, 30u);
		}

		private void RevertViewsAfterSwapAnimation()
		{
			mWtInfoView.CityNameLabel.TranslationX = 0.0;
			mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR500.WT_CITY_NAME_COLOR;
			mWtInfoView.DateView.TranslationX = 0.0;
			mWtInfoView.ClockView.TranslationX = 0.0;
			// The panels are left showing the swapped cities. OnAppearingStarted follows the
			// revert with RefreshCityInfo to load the watch's actual cities.
			mWtInfoView.SetCity(mHtCityForSwap);
			mHtInfoView.CityNameLabel.TranslationX = 0.0;
			mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXR500.HT_CITY_NAME_COLOR;
			mHtInfoView.DateView.TranslationX = 0.0;
			mHtInfoView.ClockView.TranslationX = 0.0;
			mHtInfoView.SetCity(mWtCityForSwap);
			mSendButton.TranslationY = 0.0;
			foreach (View fadedOutView in mFadedOutViews)
			{
				fadedOutView.Opacity = 1.0;
			}
			// Set explicitly because the navigation bar may not be in mFadedOutViews when no swap
			// list was filled.
			CardNavigation.Owner.NavigationBar.Opacity = 1.0;
			foreach (View fadedInView in mFadedInViews)
			{
				fadedInView.Opacity = 0.0;
			}
			WatchView watchView = CardNavigation.WatchView;
			watchView.FlashHands(0.0);
			watchView.FlashFace(0.0);
			CardNavigation.ChangeTabOpacity(1.0);
			CardNavigation.TabBorder.Opacity = 1.0;
			CardNavigation.TabFocus.Opacity = 1.0;
			CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXR500.TAB_BG_OPACITY;
			mWtInfoView.Caption.TranslationX = 0.0;
			CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;
			mFadedInViews.Clear();
			mFadedOutViews.Clear();
			mTranslatedViews.Clear();
			// The clock updater restarts only for a connected watch. A registered watch only gets
			// its cities back on the watch view.
			if (mWatchProvider.GetWatch() is ConnectingWatch connectingWatch)
			{
				watchView.AdjustHomeCity(connectingWatch.HTCity);
				watchView.AdjustWorldCity(connectingWatch.WTCity);
				CardNavigation.StartClockUpdater();
			}
			else if (mWatchProvider.GetWatch() is RegisteredWatch registeredWatch)
			{
				watchView.AdjustHomeCity(registeredWatch.HTCity);
				watchView.AdjustWorldCity(registeredWatch.WTCity);
			}
			mHtCityForSwap = null;
			mWtCityForSwap = null;
			mMaskView.IsVisible = false;
			mCancelButton.IsVisible = false;
			mMessageLabel.IsVisible = false;
			mMaskView.TranslationY = 0.0;
			mSwapFinishAnimName = null;
			mCancelView.Source = null;
			mCancelView.IsVisible = false;
			CardNavigation.IsFlickEnable = true;
			CardNavigation.StartWatchMoveAnimationTimer();
		}
	}
}
