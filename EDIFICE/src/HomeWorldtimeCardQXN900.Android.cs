/*
 * Shows a home-time panel and a world-time panel under a watch view, and lets a connected watch
 * swap its home and world cities. InitContent builds the card's elements once and LayoutContents
 * positions them. The appearing hooks read the cities from the current watch and register both
 * panels as clocks. The swap button starts a long scripted preview (ExecuteSwapHtWtAnimation) that
 * leaves send and cancel controls on screen. Send writes to the watch and ends with
 * ExecuteSwapHtWtFinishAnimation after the write response; cancel fades back over a screenshot.
 * The three view lists, the two swap cities and the saved watch offset are shared by these steps,
 * and RevertViewsAfterSwapAnimation restores all of them at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
	/// <summary>
	/// A card item whose elements are added to the base Elements collection and sized in
	/// LayoutContents; its swap mode lasts from ExecuteSwapHtWtAnimation until the finish, cancel
	/// or revert step clears the view lists.
	/// </summary>
	class HomeWorldtimeCardQXN900 : CardItem
	{
		/// <summary>
		/// Durations in milliseconds, handed to the base class in the constructor for swipe,
		/// page-show and page-hide transitions.
		/// </summary>
		private const uint SWIPE_ANIM_DURATION = 600U;
		private const uint PAGE_SHOW_ANIM_DURATION = 400U;
		private const uint PAGE_HIDE_ANIM_DURATION = 300U;
		/// <summary>
		/// The swap icon is 22 x 14 but is padded out to a 44 x 44 touch area: (44 - 22) / 2 = 11
		/// on each side and (44 - 14) / 2 = 15 above and below.
		/// </summary>
		private static readonly double SWAP_BUTTON_ICON_WIDTH = 22.0;
		private static readonly double SWAP_BUTTON_ICON_HEIGHT = 14.0;
		private static readonly double SWAP_BUTTON_SIZE = 44.0;
		private static readonly double SEND_BUTTON_TEXT_SIZE = 14.0;
		private static readonly double CANCEL_BUTTON_TEXT_SIZE = 13.0;
		/// <summary>
		/// Also used in LayoutContents to work out the cancel button's Y so that its top-aligned
		/// text lands at a fixed baseline.
		/// </summary>
		private static readonly double CANCEL_BUTTON_HEIGHT = 65.0;

		private readonly IWatchProvider mWatchProvider;
		/// <summary>
		/// Views faded out when a swap starts; every later step puts them back to full opacity.
		/// </summary>
		private readonly List<View> mFadedOutViews = new List<View>();
		/// <summary>
		/// Views faded in during a swap (mask, cancel button, message); a non-empty list is what
		/// IsInSwapCity reports as swap mode.
		/// </summary>
		private readonly List<View> mFadedInViews = new List<View>();
		private readonly List<View> mTranslatedViews = new List<View>();

		private HomeWorldtimeCityInfoViewQXN900 mWtInfoView;
		private CasioImage mWtInfoViewBg;
		private HomeWorldtimeCityInfoViewQXN900 mHtInfoView;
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
		/// Cities read from the watch when the swap starts; the finish and revert steps give each
		/// one to the opposite panel, and they are set back to null afterwards.
		/// </summary>
		private City mWtCityForSwap;
		private City mHtCityForSwap;
		/// <summary>
		/// Names returned by StartAnimation, kept so OnAnimationAborted can tell whether the
		/// aborted animation was a swap animation; each is reset to null when its animation
		/// completes.
		/// </summary>
		private string mSwapAnimName;
		private string mSwapFinishAnimName;
		/// <summary>
		/// The watch view's TranslationY before the swap moved it down, restored by the finish,
		/// cancel and revert steps.
		/// </summary>
		private double mWatchTransYBeforeSwap;

		private CardNavigationControl mCardNavigation;

		/// <summary>
		/// True from the moment ExecuteSwapHtWtAnimation fills mFadedInViews until a finish, cancel
		/// or revert step clears it, even while the preview is still running.
		/// </summary>
		private bool IsInSwapCity
		{
			get
			{
				return mFadedInViews.Count > 0;
			}
		}

		public override CardNavigationControl CardNavigation
		{
			get
			{
				return mCardNavigation;
			}
			set
			{
				// Both info views are created in InitContent before any navigation control exists,
				// so this setter is where they receive it; InitContent must therefore have run
				// before this is assigned.
				mCardNavigation = value;
				mHtInfoView.CardNavigation = mCardNavigation;
				mWtInfoView.CardNavigation = mCardNavigation;
			}
		}

		/// <summary>
		/// Asks the provider on every access, so two reads in one method can return different
		/// watches; null when there is no provider.
		/// </summary>
		public CASIO_Lib.IWatch Watch
		{
			get
			{
				if (mWatchProvider != null)
				{
					return mWatchProvider.GetWatch();
				}
				return null;
			}
		}

		public HomeWorldtimeCardQXN900(IWatchProvider watchProvider, GshockAppPage owner)
		{
			mWatchProvider = watchProvider;
			TabTitle = Resx.AppResources.world_time_big;
			SwipeAnimDuration = SWIPE_ANIM_DURATION;
			PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
			PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;
			// Must come last: the durations are set first, and the CardNavigation setter depends
			// on the info views created here.
			InitContent();
		}

		private void InitContent()
		{
			// Adds every element in a fixed order; only the mask is flagged to sit behind the
			// watch.
			Log.Debug("", "HomeWorldtimeCardQXST8.InitContent()");
			var appTheme = App.Model.AppTheme();

			// Mask view (hide clock during animation)
			mMaskView = new BoxView();
			// The black mask ignores touches and starts one card height below the visible area
			// (see LayoutContents); the swap animation raises it and fades it in.
			mMaskView.BackgroundColor = Color.Black;
			mMaskView.InputTransparent = true;
			Elements.Add(new CardItemElement()
			{
				View = mMaskView,
				IsBehindWatch = true
			});

			mWtInfoViewBg = new CasioImage()
			{
				Source = "cmn_timebase_worldtime"
			};
			Elements.Add(new CardItemElement()
			{
				View = mWtInfoViewBg
			});
			// The home-time background ignores touches, so the only tappable target in the info
			// row is the world-time button over the left half.
			mHtInfoViewBg = new CasioImage()
			{
				Source = "cmn_timebase_hometime",
				InputTransparent = true
			};
			Elements.Add(new CardItemElement()
			{
				View = mHtInfoViewBg
			});

			// Home time city info
			mHtInfoView = new HomeWorldtimeCityInfoViewQXN900(mCardNavigation, true);
			// The home panel ignores touches, while the world panel, created next, does not.
			mHtInfoView.InputTransparent = true;
			Elements.Add(new CardItemElement()
			{
				View = mHtInfoView,
			});
			mWtInfoView = new HomeWorldtimeCityInfoViewQXN900(mCardNavigation, false);
			Elements.Add(new CardItemElement()
			{
				View = mWtInfoView,
			});

			// World time city info button
			mWorldtimeButton = new CasioButton()
			{
				AutomationId = "ATImage_Disclosure",
				BackgroundColor = Color.Transparent
			};
			mWorldtimeButton.Clicked += MWorldtimeButton_Clicked;
			Elements.Add(new CardItemElement()
			{
				View = mWorldtimeButton
			});

			// Send to watch button
			mSendButton = new CasioButton()
			{
				AutomationId = "ATButton_Send",
				Style = SettingsStyle.SettingButtonStyle(),
				BackgroundColor = appTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
				FontSize = SEND_BUTTON_TEXT_SIZE,
				TextColor = appTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				Source = appTheme.GetImageString(AppTheme.IMAGE_SEND_WATCH_ANALOG),
				Text = Resx.AppResources.send_setting_to_watch
			};
			mSendButton.Clicked += MSendButton_Clicked;
			Elements.Add(new CardItemElement()
			{
				View = mSendButton
			});

			// Cancel button
			mCancelButton = new CasioButton()
			{
				AutomationId = "ATButton_Cancel",
				BackgroundColor = Color.Transparent,
				Text = Resx.AppResources.cancel,
				TextColor = appTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
				FontSize = CANCEL_BUTTON_TEXT_SIZE,
				VerticalTextAlignment = TextAlignment.Start,
				HorizontalTextAlignment = TextAlignment.Start,
				HeightRequest = CANCEL_BUTTON_HEIGHT,
				Spacing = 0
			};
			mCancelButton.Clicked += MCancelButton_Clicked;
			Elements.Add(new CardItemElement()
			{
				View = mCancelButton
			});

			// Message
			mMessageLabel = new CasioLabel()
			{
				AutomationId = "ATLabel_Guide",
				Text = Resx.AppResources.switch_between_main_time_and_world_time,
				TextColor = appTheme.GetTextColor(CasioLabel.ThemeKey),
				FontSize = 12,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				InputTransparent = true
			};
			Elements.Add(new CardItemElement()
			{
				View = mMessageLabel
			});

			// Swap button
			mSwapButton = new CasioImageButton()
			{
				AutomationId = "ATButton_Swap",
				Source = "cmn_button_exchange_time",
				WidthRequest = SWAP_BUTTON_ICON_WIDTH,
				HeightRequest = SWAP_BUTTON_ICON_HEIGHT,
				Padding = new Thickness((SWAP_BUTTON_SIZE - SWAP_BUTTON_ICON_WIDTH) / 2, (SWAP_BUTTON_SIZE - SWAP_BUTTON_ICON_HEIGHT) / 2)
			};
			mSwapButton.Clicked += MSwapButton_Clicked;
			Elements.Add(new CardItemElement()
			{
				View = mSwapButton
			});

			// 変更中の文字盤用
			mCancelView = new CasioImage()
			{
				Opacity = 0.0,
				IsVisible = false
			};
			// Holds a screen capture during the cancel animation; it stays hidden and transparent
			// until then.
			Elements.Add(new CardItemElement() {
					View = mCancelView,
			});
		}

		/// <summary>
		/// Places the watch and the bottom info row; values are in layout units, relative to this
		/// card.
		/// </summary>
		public override void LayoutContents(double parentWidth, double parentHeight)
		{
			var contentsAreaHeight = App.Model.Navigation.ContentsArea.Height;
			Log.Debug("", "HomeWorldtimeCardQXN900.LayoutContents({0}, {1})", parentWidth, parentHeight);

			base.LayoutContents(parentWidth, parentHeight);

			// The watch is centred horizontally, and its centre sits at 33% of the navigation
			// contents area height, not of parentHeight.
			WatchBounds = new Rectangle(
				(parentWidth - CardNavigation.WATCH_WIDTH) / 2,
				contentsAreaHeight * 0.33f - CardNavigation.WATCH_HEIGHT / 2,
				CardNavigation.WATCH_WIDTH,
				CardNavigation.WATCH_HEIGHT);

			// The info row ends 62 units above the card's bottom edge.
			var infoRectY = parentHeight - 62 - HomeWorldtimeCityInfoViewQXN900.HEIGHT;
			var centerX = parentWidth / 2;

			// Homeworldtime info
			var infoRectWidth = HomeWorldtimeCityInfoViewQXN900.INFO_AREA_WIDTH;
			var infoRectHeight = HomeWorldtimeCityInfoViewQXN900.HEIGHT;
			// The two panels are each INFO_AREA_WIDTH wide with an 8-unit gap centred on the card;
			// e.g. with width 375 and a panel width of 150, x = 187.5 - 4 - 150 = 33.5 and the
			// full row spans 308 units.
			var infoRectX = centerX - 4 - infoRectWidth;
			// Both info views take the full two-panel row; each draws its own content at its own
			// side, while the backgrounds and the world button take one half each.
			var infoRect = new Rectangle(infoRectX, infoRectY, infoRectWidth * 2 + 8, infoRectHeight);
			this.FindElement(mWtInfoView).Bounds = infoRect;

			// Worldtime info
			var wtInfoRect = new Rectangle(infoRectX, infoRectY, infoRectWidth, infoRectHeight);
			// The world background and its tap button take the left half; the home background, set
			// below, is the same rectangle moved right by one panel plus the 8-unit gap.
			FindElement(mWtInfoViewBg).Bounds = wtInfoRect;
			FindElement(mWorldtimeButton).Bounds = wtInfoRect;

			// Swap button
			var swapButtonRect = new Rectangle(
				(parentWidth - SWAP_BUTTON_SIZE) / 2,
				infoRectY + (HomeWorldtimeCityInfoViewQXN900.HEIGHT - SWAP_BUTTON_SIZE) / 2,
				SWAP_BUTTON_SIZE,
				SWAP_BUTTON_SIZE);
			// The 44-unit swap button is centred on the card and vertically within the info row,
			// so it sits over the gap between the panels.
			FindElement(mSwapButton).Bounds = swapButtonRect;

			// Hometime info
			this.FindElement(mHtInfoView).Bounds = infoRect;

			// Hometime info background
			FindElement(mHtInfoViewBg).Bounds = wtInfoRect.Offset(infoRectWidth + 8, 0);

			// Each info view lays out its children across the full row width it was given.
			this.mHtInfoView.LayoutContents(infoRect.Width);
			this.mWtInfoView.LayoutContents(infoRect.Width);

			var leftMargin = 15;
			var rightMargin = 15;

			// The send button is placed just below the visible card (y = parentHeight); the swap
			// animation raises it by its own height and the finish step slides it back.
			FindElement(mSendButton).Bounds = new Rectangle(0, parentHeight, parentWidth, 65);

			// With height 65 and text size 13 this is 39 - 26 - 13 + STATUS_BAR_HEIGHT, which
			// works out to the status bar height itself.
			var cancelButtonY = 39 - (CANCEL_BUTTON_HEIGHT - CANCEL_BUTTON_TEXT_SIZE) / 2 - CANCEL_BUTTON_TEXT_SIZE + CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT;
			FindElement(mCancelButton).Bounds = new Rectangle(leftMargin, cancelButtonY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize);

			// The guide text sits 80 units below the status bar, or 50 on 4:3 screens.
			var messageLabelY = 80 + CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT;
			if (App.ScreenType == App.AppScreenType.ScreenType4_3)
			{
				messageLabelY -= 30;
			}
			FindElement(mMessageLabel).Bounds = new Rectangle(leftMargin, messageLabelY, parentWidth - leftMargin - rightMargin, AbsoluteLayout.AutoSize);

			// Mask
			this.FindElement(mMaskView).Bounds = new Rectangle(0, parentHeight, parentWidth, parentHeight);
			// The mask above is placed a full card height below the card and raised by
			// TranslationY = -Height during a swap; the cancel view covers the card exactly so the
			// screenshot lines up with the live views.
			this.FindElement(mCancelView).Bounds = new Rectangle(0, 0, parentWidth, parentHeight);
		}

		/// <summary>
		/// Runs before the card shows: it leaves any unfinished swap mode, reloads cities from the
		/// watch and hides the swap-mode overlays.
		/// </summary>
		public override void OnAppearingStarted(bool isPageTransition = false)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingStarted({0})", isPageTransition);
			base.OnAppearingStarted(isPageTransition);

			// A swap can still be marked as active if the card was left mid-preview; reverting
			// first makes RefreshCityInfo start from the normal layout.
			if (IsInSwapCity)
			{
				RevertViewsAfterSwapAnimation();
			}

			RefreshCityInfo();

			mCancelButton.Opacity = 0.0;
			mMaskView.Opacity = 0.0;
			mMessageLabel.Opacity = 0.0;
			mCancelView.IsVisible = false;

			// On a page transition the watch view is put straight into the world-time menu mode at
			// full fade.
			if (isPageTransition)
			{
				CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, 1.0);
				CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
			}

			// Any watch that is not a ConnectingWatch gets an unknown battery level.
			if (!(mWatchProvider.GetWatch() is ConnectingWatch))
			{
				CardNavigation.WatchView.AdjustBatteryLevel(CASIO_Lib.WatchConstants.BatteryLevel.Unknown);
			}
		}

		/// <summary>
		/// After appearing, the swap-mode controls are hidden outright, and the swap button is
		/// visible only while a ConnectingWatch is present.
		/// </summary>
		public override void OnAppearingFinished()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAppearingFinished()");
			base.OnAppearingFinished();

			mCancelButton.IsVisible = false;
			mMessageLabel.IsVisible = false;
			mMaskView.IsVisible = false;
			var isConnected = Watch is ConnectingWatch;
			mSwapButton.IsVisible = isConnected;
		}

		/// <summary>
		/// Detaches the write-response handler and closes any loading overlay. Without the overlay,
		/// Watch_OnWriteResponse will not start the finish animation, and OnDisappearingFinished
		/// reverts a pending swap instead.
		/// </summary>
		public override void OnDisappearingStarted(bool isPageTransition = false)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingStarted()");
			base.OnDisappearingStarted(isPageTransition);

			// オーバーレイを閉じる
			var conn = Watch as ConnectingWatch;
			if (conn != null)
			{
				conn.OnWriteResponse -= Watch_OnWriteResponse;
			}
			if (mOverlay != null)
			{
				CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
				mOverlay = null;
			}
		}

		/// <summary>
		/// Leaves any swap mode still active, so the card is in its normal layout when it is next
		/// shown.
		/// </summary>
		public override void OnDisappearingFinished()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnDisappearingFinished()");
			base.OnDisappearingFinished();

			if (IsInSwapCity)
			{
				RevertViewsAfterSwapAnimation();
			}
		}

		/// <summary>
		/// While a swap preview is shown on the current card, Back acts like the cancel button and
		/// is consumed; otherwise the base class decides.
		/// </summary>
		public override bool OnBackButtonPressed()
		{
			var ret = false;
			if (CardNavigation.CurrentCard == this && IsInSwapCity)
			{
				MCancelButton_Clicked(null, null);
				ret = true;
			}

			if (!ret)
			{
				ret = base.OnBackButtonPressed();
			}

			return ret;
		}

		/// <summary>
		/// Queues the fade used when the card is pushed or popped; the ConnectingWatch check is
		/// taken once, before the animation runs.
		/// </summary>
		public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.InitTransitionAnimations({0})", willAppear);
			base.InitTransitionAnimations(willAppear, aAnimate);

			var isConnected = mWatchProvider.GetWatch() is ConnectingWatch;
			if (willAppear)
			{
				// Appearing: the five views start hidden and fade in with the watch face; the
				// first trailing callback sets all five back to 0 and the second sets their shown
				// state.
				CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_WorldTimeTop);
				mWtInfoView.Opacity = 0.0;
				mHtInfoView.Opacity = 0.0;
				mWtInfoViewBg.Opacity = 0.0;
				mHtInfoViewBg.Opacity = 0.0;
				mSwapButton.Opacity = 0.0;
				var anim = new CardAnimation(
					0.0,
					1.0,
					(o) =>
					{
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
							// Without a connected watch the panels reach only half opacity (0.5 *
							// 1.0 at the end), and the backgrounds and swap button stay hidden.
							var opc = 0.5 * o;
							mWtInfoView.Opacity = opc;
							mHtInfoView.Opacity = opc;
							mWtInfoViewBg.Opacity = 0.0;
							mHtInfoViewBg.Opacity = 0.0;
							mSwapButton.Opacity = 0.0;
						}
						// The watch face's world-time menu mode fades in on the same value.
						CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop, o);
					},
					0.0,
					1.0,
					null,
					() =>
					{
						if (isConnected)
						{
							mWtInfoView.Opacity = 0.0;
							mHtInfoView.Opacity = 0.0;
							mWtInfoViewBg.Opacity = 0.0;
							mHtInfoViewBg.Opacity = 0.0;
							mSwapButton.Opacity = 0.0;
						}
						else
						{
							var opc = 0.0;
							mWtInfoView.Opacity = opc;
							mHtInfoView.Opacity = opc;
							mWtInfoViewBg.Opacity = 0.0;
							mHtInfoViewBg.Opacity = 0.0;
							mSwapButton.Opacity = 0.0;
						}
					},
					() =>
					{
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
							const double opc = 0.5;
							mWtInfoView.Opacity = opc;
							mHtInfoView.Opacity = opc;
							mWtInfoViewBg.Opacity = 0.0;
							mHtInfoViewBg.Opacity = 0.0;
							mSwapButton.Opacity = 0.0;
						}
						mCardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
					});
				AddPageCardAnimation(anim);
			}
			else
			{
				// Disappearing: the same per-value callback, but the value pair that follows is
				// 1.0 then 0.0 instead of 0.0 then 1.0. The first trailing callback sets all five
				// views to 1 and the second sets them to 0.
				var anim = new CardAnimation(
					0.0,
					1.0,
					(o) =>
					{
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
							var opc = 0.5 * o;
							mWtInfoView.Opacity = opc;
							mHtInfoView.Opacity = opc;
							mWtInfoViewBg.Opacity = 0.0;
							mHtInfoViewBg.Opacity = 0.0;
							mSwapButton.Opacity = 0.0;
						}
					},
					1.0,
					0.0,
					null,
					() =>
					{
						mWtInfoView.Opacity = 1.0;
						mHtInfoView.Opacity = 1.0;
						mWtInfoViewBg.Opacity = 1.0;
						mHtInfoViewBg.Opacity = 1.0;
						mSwapButton.Opacity = 1.0;
					},
					() =>
					{
						mWtInfoView.Opacity = 0.0;
						mHtInfoView.Opacity = 0.0;
						mWtInfoViewBg.Opacity = 0.0;
						mHtInfoViewBg.Opacity = 0.0;
						mSwapButton.Opacity = 0.0;
					});
				AddPageCardAnimation(anim);
			}
		}

		/// <summary>
		/// Forces the final appeared state in case the animation did not reach it. When no
		/// ConnectingWatch is present only the panels are set (to 0.5), and the backgrounds and
		/// swap button keep the values they already had.
		/// </summary>
		public override void OnTransitionAnimationFinished(bool willAppear)
		{
			base.OnTransitionAnimationFinished(willAppear);

			if (willAppear)
			{
				CardNavigation.WatchView.Opacity = 1.0;
				var isConnected = mWatchProvider.GetWatch() is ConnectingWatch;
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
					const double opc = 0.5;
					mWtInfoView.Opacity = opc;
					mHtInfoView.Opacity = opc;
				}
				mCardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_WorldTimeTop);
                mCancelView.IsVisible = false;
			}
		}

		/// <summary>
		/// Loads home and world cities from a connecting or registered watch, then rebinds both
		/// panels as clocks and sets which controls are shown.
		/// </summary>
		private void RefreshCityInfo()
		{
			City htCity = null;
			City wtCity = null;

			var isConnected = false;
			if (Watch != null)
			{
				if (Watch is ConnectingWatch)
				{
					isConnected = true;
					var cw = Watch as ConnectingWatch;
					htCity = cw.HTCity;
					wtCity = cw.WTCity;
				}
				else if (Watch is RegisteredWatch)
				{
					var rw = Watch as RegisteredWatch;
					htCity = rw.HTCity;
					wtCity = rw.WTCity;
				}
			}

			// The clock updater is stopped while the clocks are unregistered and registered again,
			// and is restarted only if it was running before.
			var isClockUpdaterRunning = CardNavigation.IsClockUpdaterRunning;
			CardNavigation.StopClockUpdater();

			CardNavigation.UnregisterClock(mHtInfoView);
			CardNavigation.UnregisterClock(mWtInfoView);

			// Both cities are needed; if either is missing, which includes no watch, both panels
			// fall back to two fixed entries from CityData.
			if (htCity != null && wtCity != null)
			{
				mHtInfoView.SetCity(htCity);
				mWtInfoView.SetCity(wtCity);
				CardNavigation.RegisterClock(mHtInfoView, htCity);
				CardNavigation.RegisterClock(mWtInfoView, wtCity);
			}
			else
			{
				// 非接続時のデフォルト値
				var htDefCity = CityData.Instance.GetCity(281);
				var wtDefCity = CityData.Instance.GetCity(202);
				mHtInfoView.SetCity(htDefCity);
				mWtInfoView.SetCity(wtDefCity);
				CardNavigation.RegisterClock(mHtInfoView, htDefCity);
				CardNavigation.RegisterClock(mWtInfoView, wtDefCity);
			}

			// Only a ConnectingWatch counts as connected; a RegisteredWatch supplies cities but
			// leaves the panels in their unconnected look.
			mHtInfoView.SetIsConnected(isConnected);
			mWtInfoView.SetIsConnected(isConnected);

			// When not connected, the swap button and both backgrounds are hidden, and the
			// world-time button is hidden and lets touches pass through.
			mSwapButton.Opacity = isConnected ? 1.0 : 0.0;
			mWorldtimeButton.IsVisible = isConnected;
			mWorldtimeButton.InputTransparent = !isConnected;
			mHtInfoViewBg.Opacity = isConnected ? 1 : 0;
			mWtInfoViewBg.Opacity = isConnected ? 1 : 0;
			mSwapButton.Opacity = isConnected ? 1 : 0;

			if (isClockUpdaterRunning)
			{
				CardNavigation.StartClockUpdater();
			}
		}

		/// <summary>
		/// Records the current cities for analytics, then opens the world-time page.
		/// </summary>
		private void MWorldtimeButton_Clicked(object sender, EventArgs e)
		{
			City htCity = null;
			City wtCity = null;

			if (Watch != null)
			{
				if (Watch is ConnectingWatch)
				{
					var cw = Watch as ConnectingWatch;
					htCity = cw.HTCity;
					wtCity = cw.WTCity;
				}
				else if (Watch is RegisteredWatch)
				{
					var rw = Watch as RegisteredWatch;
					htCity = rw.HTCity;
					wtCity = rw.WTCity;
				}
			}

			var amAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			// A city that is not known is reported as null, before the connection check below.
			amAnalytics.ActionStartWorldTimeSetting(htCity?.CityName, wtCity?.CityName);

			// ワールドタイムページ遷移
			if (!IsInSwapCity && this.Watch is ConnectingWatch)
			{
				WorldtimePage page = new WorldtimePage();
				Image overlay = new Image() { BackgroundColor = Color.Black };
				CardNavigation.Owner.Navigation.Push(page, overlay, true, null);
			}
		}

		/// <summary>
		/// Records analytics for any watch, but only a ConnectingWatch can start a swap. If it does
		/// not allow swapping an alert is shown, and a second tap during a preview is ignored.
		/// </summary>
		private async void MSwapButton_Clicked(object sender, EventArgs e)
		{
			City htCity = null;
			City wtCity = null;

			if (Watch != null)
			{
				if (Watch is ConnectingWatch)
				{
					var cw = Watch as ConnectingWatch;
					htCity = cw.HTCity;
					wtCity = cw.WTCity;
				}
				else if (Watch is RegisteredWatch)
				{
					var rw = Watch as RegisteredWatch;
					htCity = rw.HTCity;
					wtCity = rw.WTCity;
				}
			}
			var amAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			amAnalytics.ActionStartWorldTimeSwitching(htCity?.CityName, wtCity?.CityName);
			var watch = mWatchProvider.GetWatch() as ConnectingWatch;
			if (watch != null)
			{
				if (!watch.EnabledSwapHTWTCity)
				{
					await CardNavigation.Owner.DisplayAlert("",
					Resx.AppResources.city_swapping_is_not,
					Resx.AppResources.ok);
				}
				else if (!IsInSwapCity)
				{
					ExecuteSwapHtWtAnimation();
				}
			}
		}

		/// <summary>
		/// Starts the write of the swapped cities: a loading overlay is shown and the handler is
		/// attached before the write is issued, so the response cannot arrive unhandled. Without a
		/// ConnectingWatch the tap does nothing.
		/// </summary>
		private void MSendButton_Clicked(object sender, EventArgs e)
		{
			var watch = Watch as ConnectingWatch;
			if (watch != null)
			{
				mOverlay = new LoadingOverlay();
				CardNavigation.Owner.Navigation.ShowOverlay(mOverlay);

				watch.OnWriteResponse += Watch_OnWriteResponse;
				watch.WriteSwapHTWTCity();
				var amAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
				amAnalytics.ActionStartBLECommunication(watch.ModelName, AdobeAnalytics.ReasonOfConnection.WorldtimeSetting, "event108");

			}
		}

		/// <summary>
		/// Handles only responses for the world-time target and detaches itself on the first one,
		/// so each send is handled once.
		/// </summary>
		private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
		{
			if (e.Target == WatchConstants.GattTarget.WT)
			{
				var watch = Watch as ConnectingWatch;
				if (watch != null)
				{
					watch.OnWriteResponse -= Watch_OnWriteResponse;
				}

				// The overlay's hide request gets the success flag, and its callback runs the
				// finish animation; if OnDisappearingStarted has already closed the overlay, no
				// finish animation runs here.
				if (mOverlay != null)
				{
					var isSuccess = e.Result == WatchConstants.GattResult.Success;
					mOverlay.RequestHide(() =>
					{
						CardNavigation.Owner.Navigation.HideOverlay(mOverlay);
						mOverlay = null;
						ExecuteSwapHtWtFinishAnimation();
					}, isSuccess);
				}
				var avAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
				// On success, the cities now on the watch are reported as the home and world
				// cities after the update.
				if (e.Result == WatchConstants.GattResult.Success)
				{

					var dic = new Dictionary<string, string>();
					dic.Add("after_ht_city", watch?.HTCity.CityName);
					dic.Add("after_wt_city", watch?.WTCity.CityName);
					avAnalytics.ActionSuccessBLECommunication(null, "event118");
					avAnalytics.TrackState(AdobeAnalytics.AdobeTrackState.HomeCityWorldCityUpdateChanged, dic);
				}
				else
				{
					avAnalytics.ActionFailedBLECommunication();
				}
			}
		}

		/// <summary>
		/// Ignored unless a swap preview is active.
		/// </summary>
		private void MCancelButton_Clicked(object sender, EventArgs e)
		{
			if (IsInSwapCity)
			{
				ExecuteSwapHtWtCancelAnimation();
			}
		}

		/// <summary>
		/// If the swap preview, the finish animation or the cancel animation is aborted (the cancel
		/// animation also stores its name in mSwapFinishAnimName), the views are restored at once.
		/// </summary>
		public override void OnAnimationAborted(string name)
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.OnAnimationAborted({0})", name);
			base.OnAnimationAborted(name);

			if (name == mSwapAnimName || name == mSwapFinishAnimName)
			{
				RevertViewsAfterSwapAnimation();
			}
		}

		/// <summary>
		/// Plays the step after a write response: the send button slides away, the faded controls
		/// return and the watch moves back. Input is blocked until it completes.
		/// </summary>
		private void ExecuteSwapHtWtFinishAnimation()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.ExecuteSwapHtWtFinishAnimation()");

			// When another card is current, nothing is animated and all views are restored at
			// once.
			if (CardNavigation.CurrentCard != this)
			{
				RevertViewsAfterSwapAnimation();
				return;
			}

			CardNavigation.Owner.IsUserInteractionEnable = false;

			// The panel offsets and colours are reset at once, and each panel gets the opposite
			// pre-swap city, so the panels show the previewed result while the rest animates.
			mWtInfoView.CityNameLabel.TranslationX = 0.0;
			mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXN900.WT_CITY_NAME_COLOR;
			mWtInfoView.DateView.TranslationX = 0.0;
			mWtInfoView.ClockView.TranslationX = 0.0;
			mWtInfoView.SetCity(mHtCityForSwap);


			mHtInfoView.CityNameLabel.TranslationX = 0.0;
			mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXN900.HT_CITY_NAME_COLOR;
			mHtInfoView.DateView.TranslationX = 0.0;
			mHtInfoView.ClockView.TranslationX = 0.0;
			mHtInfoView.SetCity(mWtCityForSwap);

			var anim = new Animation();

			//sendボタン消える
			uint sendMoveDuration = 700;

			// The send button slides from its raised offset back to 0.
			anim.Add(0.0, (float)sendMoveDuration / sendMoveDuration,
										new Animation(
											y => mSendButton.TranslationY = y,
											mSendButton.TranslationY,
											0.0,
											Easing.CubicOut));

			anim.Add(0.0, (float)sendMoveDuration / sendMoveDuration,
										new Animation(
											o =>
											{
											// Math.Max keeps views from dimming below their
											// current opacity; for example the watch body, left at
											// 0.5, stays at 0.5 until o passes it. The swap-mode
											// overlays fade out as 1 - o.
											foreach (var v in mFadedOutViews)
												{
													v.Opacity = Math.Max(v.Opacity, o);
												}
												CardNavigation.Owner.NavigationBar.Opacity = o;
												foreach (var v in mFadedInViews)
												{
													v.Opacity = 1.0 - o;
												}
												CardNavigation.ChangeTabOpacity(o);
												CardNavigation.TabBorder.Opacity = o;
												CardNavigation.TabFocus.Opacity = o;
												CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXN900.TAB_BG_OPACITY * o;
											},
											0,
											1.0));

			anim.Add(0.0, (float)sendMoveDuration / sendMoveDuration,
										new Animation(
											x => mWtInfoView.Caption.TranslationX = x,
											mWtInfoView.Caption.TranslationX,
											0.0,
											Easing.CubicOut));

			var watchHolder = mWatchProvider.GetWatch() as ConnectingWatch;

			var watchView = CardNavigation.WatchView;

			// The watch view returns from its lowered offset to the value saved before the swap.
			anim.Add(0.0, (float)sendMoveDuration / sendMoveDuration,
										new Animation(
											y => watchView.TranslationY = y,
											watchView.TranslationY,
											mWatchTransYBeforeSwap,
											Easing.CubicOut));

			// Completion clears the view lists, which ends swap mode. It then takes the watch's
			// current cities for both the watch view and the panels and restarts the clocks.
			mSwapFinishAnimName = CardNavigation.Owner.StartAnimation(anim,
																															 sendMoveDuration,
																															 null,
																															 () =>
			{
				mSwapFinishAnimName = null;
				mFadedInViews.Clear();
				mFadedOutViews.Clear();
				mTranslatedViews.Clear();

				// Clocks are registered again only when a ConnectingWatch is present; the rest of
				// the cleanup and StartWatchMoveAnimationTimer always run.
				if (watchHolder != null)
				{
					CardNavigation.WatchView.AdjustHomeCity(watchHolder.HTCity);
					CardNavigation.WatchView.AdjustWorldCity(watchHolder.WTCity);
					mHtInfoView.SetCity(watchHolder.HTCity);
					mWtInfoView.SetCity(watchHolder.WTCity);
					CardNavigation.RegisterClock(mHtInfoView, watchHolder.HTCity);
					CardNavigation.RegisterClock(mWtInfoView, watchHolder.WTCity);
					CardNavigation.StartClockUpdater();
				}
				mHtCityForSwap = null;
				mWtCityForSwap = null;
				mMaskView.IsVisible = false;
				mCancelButton.IsVisible = false;
				mMessageLabel.IsVisible = false;
				mMaskView.TranslationY = 0.0;
				CardNavigation.Owner.IsUserInteractionEnable = true;
				CardNavigation.IsFlickEnable = true;

				// Restarts the watch-move timer that ExecuteSwapHtWtAnimation stopped.
				CardNavigation.StartWatchMoveAnimationTimer();
			},
			repeat: 30);

		}

		/// <summary>
		/// Cancels the preview by covering the screen with a capture, resetting the live views
		/// under it and fading the capture out, all within about 1700 ms.
		/// </summary>
		private void ExecuteSwapHtWtCancelAnimation()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.ExecuteSwapHtWtCancelAnimation()");

			if (CardNavigation.CurrentCard != this)
			{
				RevertViewsAfterSwapAnimation();
				return;
			}

			CardNavigation.Owner.IsUserInteractionEnable = false;

			// The capture starts at once; the worker below waits for it and measures how long it
			// took.
			var imageSaveTask = DependencyService.Get<IDependencyUtils>().CaptureScreen("worldtime_cencel.png");

			Task.Run(async () =>
			{
				var sw = new Stopwatch();
				sw.Start();

				string path = null;
				try
				{
					// A failed capture leaves the path null, which takes the immediate-revert
					// branch.
					path = await imageSaveTask;
				}
				catch (Exception)
				{
				}

				// The capture ends on a worker thread; views may only be touched on the main
				// thread. If the path is null the views are reverted at once and input is enabled.
				Device.BeginInvokeOnMainThread(() =>
				{
					if (path != null)
					{
						sw.Stop();

						// The capture time, capped at 700 ms, is taken out of a 1700 ms budget: a
						// 250 ms capture leaves finishDuration 1450, and one of 900 ms is capped
						// to 700 and leaves 1000.
						var revertDuration = (uint)Math.Min((uint)sw.ElapsedMilliseconds, 700);
						var finishDuration = 1700 - revertDuration;

						var homePage = CardNavigation.Owner as HomePage;

						var anim = new Animation();

						// The capture is shown fully opaque on top so the live views can be reset
						// below it without a visible jump.
						mCancelView.Opacity = 1.0;
						mCancelView.Source = path;
						mCancelView.IsVisible = true;

						// The callback runs on every frame of its animation, but the flag limits
						// the reset to its first call.
						var isAdjusted = false;
						Action<double> adjustWatchHandsWithoutTimer = (v) =>
						{
							if (!isAdjusted)
							{
								isAdjusted = true;

								var connectingWatch = mWatchProvider.GetWatch() as ConnectingWatch;
								// Without a connecting watch the one-time reset stops here and the
								// views keep their swap state.
								if (connectingWatch == null)
								{
									return;
								}

								mWtInfoView.CityNameLabel.TranslationX = 0.0;
								mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXN900.WT_CITY_NAME_COLOR;
								mWtInfoView.DateView.TranslationX = 0.0;
								mWtInfoView.ClockView.TranslationX = 0.0;

								mHtInfoView.CityNameLabel.TranslationX = 0.0;
								mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXN900.HT_CITY_NAME_COLOR;
								mHtInfoView.DateView.TranslationX = 0.0;
								mHtInfoView.ClockView.TranslationX = 0.0;

								mSendButton.TranslationY = 0.0;

								foreach (var view in mFadedOutViews)
								{
									// The navigation bar and title image are left out here because
									// updateNavi fades them back in.
									if (view != CardNavigation.Owner.NavigationBar &&
									view != homePage.TitleImage)
									{
										view.Opacity = 1.0;
									}
								}

								foreach (var view in mFadedInViews)
								{
									view.Opacity = 0.0;
								}

								CardNavigation.ChangeTabOpacity(1.0);
								CardNavigation.TabBorder.Opacity = 1.0;
								CardNavigation.TabFocus.Opacity = 1.0;
								CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXN900.TAB_BG_OPACITY;

								mWtInfoView.Caption.TranslationX = 0.0;
								CardNavigation.WatchView.AdjustHomeCity(connectingWatch.HTCity);
								CardNavigation.WatchView.AdjustWorldCity(connectingWatch.WTCity);
								CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

								mFadedInViews.Clear();
								mFadedOutViews.Clear();
								mTranslatedViews.Clear();

								CardNavigation.RegisterClock(mHtInfoView, connectingWatch.HTCity);
								CardNavigation.RegisterClock(mWtInfoView, connectingWatch.WTCity);
								CardNavigation.StartClockUpdater();
								mHtCityForSwap = null;
								mWtCityForSwap = null;
								mMaskView.IsVisible = false;
								mCancelButton.IsVisible = false;
								mMaskView.TranslationY = 0.0;
							}
						};
						// Added to the same parent animation, timed within finishDuration, so the
						// reset happens early under the still opaque capture.
						AnimUtils.AddAnimation(
							anim,
							adjustWatchHandsWithoutTimer,
							finishDuration,
							200,
							100,
							0.0,
							1.0,
							Easing.Linear);

						// The value runs from 1 to 0: at 1 the navigation bar and title are hidden
						// and the capture is opaque, and at 0 they are fully shown and the capture
						// is transparent, a crossfade from the capture to the live screen.
						Action<double> updateNavi = (v) =>
						{
							CardNavigation.Owner.NavigationBar.Opacity = 1.0 - v;
							homePage.TitleImage.Opacity = 1.0 - v;
							mCancelView.Opacity = v;
						};
						// Starting at 1000 - revertDuration means that the longer the capture
						// took, the earlier the crossfade begins.
						AnimUtils.AddAnimation(
							anim,
							updateNavi,
							finishDuration,
							1000 - revertDuration,
							700,
							1.0,
							0.0,
							Easing.Linear);

						// Completion clears and hides the capture, re-enables input and flicking,
						// and restarts the watch-move timer.
						mSwapFinishAnimName = CardNavigation.Owner.StartAnimation(
							anim,
							finishDuration,
							null,
							() =>
							{
								mSwapFinishAnimName = null;

								mCancelView.Source = null;

								CardNavigation.Owner.IsUserInteractionEnable = true;
								mCancelView.IsVisible = false;
								CardNavigation.IsFlickEnable = true;
								CardNavigation.StartWatchMoveAnimationTimer();
							},
							20);

					}
					else
					{
						// Without a capture the views are restored at once, with no fade.
						RevertViewsAfterSwapAnimation();
						CardNavigation.Owner.IsUserInteractionEnable = true;
					}
				});
			});
		}

		/// <summary>
		/// Plays a 6500 ms preview of the swapped cities on the watch and panels, then leaves the
		/// send and cancel controls waiting for the user. Clocks, the watch-move timer and input
		/// are stopped so that only the animation moves hands and panels.
		/// </summary>
		private void ExecuteSwapHtWtAnimation()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.ExecuteSwapHtWtAnimation()");

			var watchView = CardNavigation.WatchView;

			CardNavigation.StopWatchMoveAnimationTimer();
			CardNavigation.Owner.IsUserInteractionEnable = false;
			mMaskView.IsVisible = true;
			mCancelButton.IsVisible = true;
			mMessageLabel.IsVisible = true;
			// Raises the mask by its own height from its place below the card, so that it covers
			// the card; it is faded in below.
			mMaskView.TranslationY = -mMaskView.Height;

			CardNavigation.StopClockUpdater();
			CardNavigation.UnregisterClock(mHtInfoView);
			CardNavigation.UnregisterClock(mWtInfoView);

			// The lists record what every later step must restore; filling mFadedInViews is what
			// puts the card into swap mode.
			mFadedOutViews.Clear();
			mFadedOutViews.Add(CardNavigation.Owner.NavigationBar);
			mFadedOutViews.Add(mSwapButton);
			mFadedOutViews.Add(mWtInfoView.DisclosureIcon);
			// The page is used as a HomePage for its title image here and in the cancel animation.
			var homePage = CardNavigation.Owner as HomePage;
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

			// WT側の文字盤への切り替え
			uint totalDuration = 6500;
			var anim = new Animation();

			var watch = mWatchProvider.GetWatch() as ConnectingWatch;
			// Taken from a ConnectingWatch, which the caller has already checked for.
			mWtCityForSwap = watch.WTCity.Clone;
			mHtCityForSwap = watch.HTCity.Clone;

			// 数秒間、Nowの情報を表示

			var waitDuration3sec = 3500.0;

			// Starting at -1 makes the first frame always update.
			var sec = -1;
			anim.Add(// 秒ごとに情報更新
											(0f / totalDuration), (waitDuration3sec / totalDuration),
											new Animation(
												v =>
												{
													// Redraws only when the home time's second changes.
													// The main second hand moves 6 degrees per second
													// (second 15 gives 90), and the sub-dial shows the
													// world time.
													var newSec = watch.HTCityTimeInfo.DateTime.Second;
													if (sec != newSec)
													{
														mHtInfoView.Update(watch.HTCityTimeInfo.DateTime);
														mWtInfoView.Update(watch.WTCityTimeInfo.DateTime);
														sec = newSec;
														watchView.AdjustHand(HandType.Second, sec * 6.0);
														var moreLocalTime = watch.WTCityTimeInfo.DateTime;
														watchView.AdjustHand(HandType.HomeTimeMinute, moreLocalTime.Minute);
														var hourType = watchView.Is24HourClock ? HandType.HomeTimeDigit24 : HandType.HomeTimeDigit12;
														watchView.AdjustHand(hourType, moreLocalTime.Hour);
														watchView.AdjustHand(HandType.HomeTimeSecond, moreLocalTime.Second);
														watchView.AdjustWorldCity(watch.WTCity);
													}
												},
												0.0,
												1.0,
												null,
												null));

			//NAVIBARと左右上部矢印とページャーをフェードアウト。(モーダルは隠さない)
			anim.Add(200f / (float)totalDuration, (float)(200 + 600) / (float)totalDuration,
						new Animation(
							o =>
							{
								CardNavigation.Owner.NavigationBar.Opacity = o;
								homePage.TitleImage.Opacity = o;
								mSwapButton.Opacity = o;
								mHtInfoViewBg.Opacity = o;
								mWtInfoViewBg.Opacity = o;
								mHtInfoView.BackgroundView.Opacity = o;
								mWtInfoView.BackgroundView.Opacity = o;
								mMaskView.Opacity = 1.0 - o;
							CardNavigation.ChangeTabOpacity(o);
								CardNavigation.TabBorder.Opacity = o;
								CardNavigation.TabFocus.Opacity = o;
								CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXN900.TAB_BG_OPACITY * o;
							},
							1.0, // opacity
							0.0));

			// Over the same interval the watch body dims to half opacity, not to zero.
			anim.Add(200f / (float)totalDuration, (float)(200 + 600) / (float)totalDuration,
						new Animation(
							o =>
							{
								watchView.BodyImage.Opacity = o;
							},
							1.0, // opacity
							0.5));

			// The watch moves from its layout Y down to a centre at 42% of the navigation height;
			// e.g. with both heights 600 and a watch height of 300, 102 - 48 gives a move of 54.
			mWatchTransYBeforeSwap = watchView.TranslationY;
			var watchWillY = CardNavigation.Height * 0.42f - CardNavigation.WATCH_HEIGHT / 2;
			var watchMoveAmount = watchWillY - WatchBounds.Y;
			anim.Add(500f / (float)totalDuration, (float)(500 + 1000) / (float)totalDuration,
						new Animation(
							y => watchView.TranslationY = mWatchTransYBeforeSwap + y,
							0.0,
							watchMoveAmount,
							Easing.CubicOut));

			//ワールドタイムを中央に動かす。
			var rightSpace = HomeWorldtimeCityInfoViewQXN900.INFO_AREA_WIDTH;

			// The caption is centred within one panel width, measured from its current X.
			var moveCenterX = (rightSpace - mWtInfoView.Caption.Width) / 2;
			var worldMoveAmount = moveCenterX - mWtInfoView.Caption.X;
			anim.Add(500f / (float)totalDuration, (float)(500 + 1000) / (float)totalDuration,
						new Animation(
							x => mWtInfoView.Caption.TranslationX = x,
							0.0,
							worldMoveAmount,
							Easing.CubicOut));
			anim.Add(500f / (float)totalDuration, (float)(500 + 1000) / (float)totalDuration,
						new Animation(
							o =>
							{
							// Cancel and guide fade in while the disclosure icon fades out, from
							// 500 to 1500 ms.
							mCancelButton.Opacity = o;
								mMessageLabel.Opacity = o;
								mWtInfoView.DisclosureIcon.Opacity = 1.0 - o;
							},
							0.0, // opacity
							1.0));

			//ワールドタイム移動
			var updatePosition = rightSpace + 8.0;
			// One panel width plus the 8-unit gap: the world city name slides right into the home
			// panel and the home name slides left, so they trade places.
			anim.Add(1800f / (float)totalDuration, (float)(1800 + 700) / (float)totalDuration,
						new Animation(
							x =>
							{
								mWtInfoView.CityNameLabel.TranslationX = x;
								mHtInfoView.CityNameLabel.TranslationX = -x;
							},
							0.0,
							updatePosition,
							Easing.CubicOut));

			anim.Add(1800f / (float)totalDuration, (float)(1800 + 700) / (float)totalDuration,
						new Animation(
							v =>
							{
								// The world name goes from (52, 113, 234) to white and the home
								// name from white to (52, 113, 234); at v = 0.5 the world name is
								// (153, 184, 244) after integer truncation.
								var mcol = Math.Min(255, 52 + (int)(203.0 * v));
								var gcol = Math.Min(255, 113 + (int)(142.0 * v));
								var bcol = Math.Min(255, 234 + (int)(21.0 * v));

								var hma = Math.Min(255, 255 + (int)(-203.0 * v));
								var hga = Math.Min(255, 255 + (int)(-142.0 * v));
								var hba = Math.Min(255, 255 + (int)(-21.0 * v));


								mWtInfoView.CityNameLabel.TextColor = Color.FromRgb(mcol, gcol, bcol);
								mHtInfoView.CityNameLabel.TextColor = Color.FromRgb(hma, hga, hba);

							},
							0.0,
							1.0,
							Easing.CubicOut));

			//日時移動
			anim.Add(2000f / (float)totalDuration, (float)(2000 + 700) / (float)totalDuration,
						new Animation(
							x =>
							{
								// The date and clock views of both panels trade places the same
								// way, starting 200 ms after the names.
								mWtInfoView.DateView.TranslationX = x;
								mWtInfoView.ClockView.TranslationX = x;
								mHtInfoView.DateView.TranslationX = -x;
								mHtInfoView.ClockView.TranslationX = -x;
							},
							0.0,
							updatePosition,
							Easing.CubicOut));

			//目的の時間を計算
			DateTime ht = mHtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(waitDuration3sec);
			DateTime wt = mWtCityForSwap.CityTimeInfo.DateTime.AddMilliseconds(waitDuration3sec);

			// Seconds since midnight, plus 6.
			var HtSeconds = ((ht.Hour) * 60 * 60) + (ht.Minute * 60) + ht.Second + 6;
			var WtSeconds = ((wt.Hour) * 60 * 60) + (wt.Minute * 60) + wt.Second + 6;

			// The forward distance, wrapped into one day: home 10:00:00 and world 08:00:00 give
			// 28806 - 36006 = -7200, plus 86400 = 79200.
			var htMovingSeconds = WtSeconds - HtSeconds;
			if (htMovingSeconds < 0)
			{

				htMovingSeconds += 86400;
			}

			// The second hand turns for at most 180 s plus the remainder of a minute: 79200 gives
			// 180 + 0, three full turns, and 79230 gives 180 + 30.
			var htSecondHandMoving = Math.Min(180, htMovingSeconds) + (htMovingSeconds % 60);
			var wtMovingSeconds = HtSeconds - WtSeconds;
			if (wtMovingSeconds < 0)
			{
				wtMovingSeconds += 86400;
			}


			anim.Add(3500f / (float)totalDuration, (float)(3500 + 1000) / (float)totalDuration,
					new Animation(
					v =>
					{
						// Positions are in degrees: the minute hand advances 6 per minute and the
						// hour hand 30 per hour, both continuously. At v = 0 with 36006 seconds,
						// the hour hand is at about 300 degrees.
						var movingHt = (HtSeconds + htMovingSeconds * v) % 86400;
						var movingHtSecondHand = (HtSeconds + htSecondHandMoving * v) % 60 * 6;
						var movingHtMinuteHand = ((movingHt / 60) % 60) * 6;
						var movingHtHourHand = ((movingHt / 60 / 60) % 12) * 30;
						watchView.AdjustHand(HandType.Second, movingHtSecondHand);
						watchView.AdjustHand(HandType.Minute, movingHtMinuteHand);
						watchView.AdjustHand(HandType.Hour12, movingHtHourHand);

						// The sub-dial moves from the world time forward to the home time, with
						// whole minutes and hours.
						var movingWt = (WtSeconds + wtMovingSeconds * v) % 86400;
						var movingWtMinuteHand = Math.Floor(movingWt / 60 % 60);
						var movingWtHourHand = Math.Floor(movingWt / 60 / 60);

						watchView.AdjustHand(HandType.HomeTimeMinute, movingWtMinuteHand);
						var hourType = watchView.Is24HourClock ? HandType.HomeTimeDigit24 : HandType.HomeTimeDigit12;
						watchView.AdjustHand(hourType, movingWtHourHand);
						watchView.AdjustHand(HandType.HomeTimeSecond, movingWt % 60);
					},
					0.0,
					1.0,
					Easing.CubicInOut,
					() =>
					{
						// When the spin ends, the watch view shows the world city as home and the
						// home city as world, and both panels show their target times.
						watchView.AdjustHomeCity(mWtCityForSwap);
						watchView.AdjustWorldCity(mHtCityForSwap);
						mHtInfoView.Update(ht);
						mWtInfoView.Update(wt);
					}));

			anim.Add(4800f / (float)totalDuration, (float)(4800 + 600) / (float)totalDuration,
					new Animation(
					t =>
					{
						// cos がちらつかせるための処理
						var ct = (1.0 - Math.Cos(2.0 * Math.PI * t)) / 2.0;
						// ct is 0 at t = 0 and at t = 1 and peaks at 1 when t = 0.5, so the hands
						// and face flash once; the completion sets both back to 0.
						watchView.FlashHands(ct);
						watchView.FlashFace(ct);
					},
					0.0,
					1.0,
					null,
					() =>
					{
						watchView.FlashHands(0.0);
						watchView.FlashFace(0.0);
					}));

			//sendボタン表示
			anim.Add(5800f / (float)totalDuration, (float)(5800 + 700) / (float)totalDuration,
										new Animation(
											y => mSendButton.TranslationY = y,
											0.0,
											-mSendButton.Height,
											Easing.CubicOut));

			// Completion returns input but keeps card flicking off until a finish or cancel step
			// turns it back on.
			mSwapAnimName = CardNavigation.Owner.StartAnimation(anim,
																															 totalDuration,
																															 null,
																															 () =>
			{
				mSwapAnimName = null;
				CardNavigation.Owner.IsUserInteractionEnable = true;

				CardNavigation.IsFlickEnable = false;
			},
			repeat: 30);
		}

		/// <summary>
		/// Restores every swap change at once with no animation; it is used on abort, when the card
		/// is not current, when a capture fails, and when the card appears or disappears with swap
		/// mode still on.
		/// </summary>
		private void RevertViewsAfterSwapAnimation()
		{
			Log.Debug("", "HomeWorldtimeCardQXST8.RevertViewsAfterSwapAnimation()");

			mWtInfoView.CityNameLabel.TranslationX = 0.0;
			mWtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXN900.WT_CITY_NAME_COLOR;
			mWtInfoView.DateView.TranslationX = 0.0;
			mWtInfoView.ClockView.TranslationX = 0.0;
			// Like the finish step, each panel gets the opposite pre-swap city; RefreshCityInfo or
			// the clock registration below then replaces it with the watch's current cities.
			mWtInfoView.SetCity(mHtCityForSwap);


			mHtInfoView.CityNameLabel.TranslationX = 0.0;
			mHtInfoView.CityNameLabel.TextColor = HomeWorldtimeCityInfoViewQXN900.HT_CITY_NAME_COLOR;
			mHtInfoView.DateView.TranslationX = 0.0;
			mHtInfoView.ClockView.TranslationX = 0.0;
			mHtInfoView.SetCity(mWtCityForSwap);

			mSendButton.TranslationY = 0.0;

			// Every faded view returns to full opacity, including the watch body and the
			// navigation bar, whose opacity is also set directly on the next line.
			foreach (var v in mFadedOutViews)
			{
				v.Opacity = 1.0;
			}
			CardNavigation.Owner.NavigationBar.Opacity = 1.0;

			foreach (var v in mFadedInViews)
			{
				v.Opacity = 0.0;
			}

			var watchView = CardNavigation.WatchView;
			watchView.FlashHands(0.0);
			watchView.FlashFace(0.0);

			CardNavigation.ChangeTabOpacity(1.0);
			CardNavigation.TabBorder.Opacity = 1.0;
			CardNavigation.TabFocus.Opacity = 1.0;
			CardNavigation.TabFocusBg.Opacity = CardNavigationControlQXN900.TAB_BG_OPACITY;

			mWtInfoView.Caption.TranslationX = 0.0;
			CardNavigation.WatchView.TranslationY = mWatchTransYBeforeSwap;

			mFadedInViews.Clear();
			mFadedOutViews.Clear();
			mTranslatedViews.Clear();

			// Only a ConnectingWatch gets its clocks registered again and the updater restarted; a
			// RegisteredWatch only sets the watch view's cities.
			var watchHolder = mWatchProvider.GetWatch() as ConnectingWatch;
			if (watchHolder != null)
			{
				watchView.AdjustHomeCity(watchHolder.HTCity);
				watchView.AdjustWorldCity(watchHolder.WTCity);
				CardNavigation.RegisterClock(mHtInfoView, watchHolder.HTCity);
				CardNavigation.RegisterClock(mWtInfoView, watchHolder.WTCity);
				CardNavigation.StartClockUpdater();
			}
			else
			{
				var registeredWatch = mWatchProvider.GetWatch() as RegisteredWatch;
				if (registeredWatch != null)
				{
					watchView.AdjustHomeCity(registeredWatch.HTCity);
					watchView.AdjustWorldCity(registeredWatch.WTCity);
				}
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
			// Flicking and the watch-move timer are turned back on, both of which the swap preview
			// had disabled.
			CardNavigation.IsFlickEnable = true;
			CardNavigation.StartWatchMoveAnimationTimer();
		}
	}
}
