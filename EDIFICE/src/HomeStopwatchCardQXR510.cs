/*
 * Builds a home-screen card that shows the latest stopwatch log as a graph, with buttons to open
 * that log, open the full log list, and import logs from the watch. The card lays out its views
 * around the watch image and fades them in and out during page and connection transitions. A
 * non-null mLogImportOverlay means an import is in progress, and it is checked under lock(this).
 * mIsManualLogImport separates imports started by the button, which subscribe to WatchDataManager,
 * from imports started by the watch, which arrive through the public ForWatchEvent methods. Both
 * kinds finish in WatchDataTransmitCompleted, which merges records into AppSettings and then hides
 * the overlay, refreshes the card and clears the import state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_UI_Kit;
using Xamarin.Forms;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_Lib.Native;
using EDIFICE.Resx;

namespace EDIFICE
{
	/// <summary>
	/// ストップウオッチのカード
	/// </summary>
	class HomeStopwatchCardQXR510 : CardItem
	{
		/// <summary>
		/// タブのスワイプアニメーション速度
		/// </summary>
		const uint SWIPE_ANIM_DURATION = 600;
		/// <summary>
		/// タブ表示のアニメーション速度
		/// </summary>
		const uint PAGE_SHOW_ANIM_DURATION = 400;
		/// <summary>
		/// タブ非表示のアニメーション速度
		/// </summary>
		const uint PAGE_HIDE_ANIM_DURATION = 300;
		/// <summary>
		/// Home page that supplies navigation, overlays and the connection-state event. It is
		/// subscribed in the constructor and unsubscribed in DisposeItem.
		/// </summary>
		HomePageQXR510 mHomePage;
		/// <summary>
		/// Source of the current watch. GetWatch is called on every access and never cached, so the
		/// identifier and connection state always come from the watch the provider currently
		/// returns.
		/// </summary>
		IWatchProvider mWatchProvider;
		// ストップウオッチのグラフ
		CasioStopwatchGraphView mGraph;
		// 最終データの遷移ボタン
		CasioComboButton mLastDataButton;
		// 最終計測時間の表示
		CasioLabel mLastDataLabel;
		// ログ全件の遷移ボタン
		CasioComboButton mAllDataButton;
		// ログ転送のボタン
		CasioImageButton mLogImportButton;
		// ログ転送の際の読込中画面
		LoadingOverlay mLogImportOverlay;
		// ログ転送案内ダイアログ
		ConnectionGuidanceDialog mGuidanceDialog;
		// ログ転送のボタンが押されているか
		bool mIsManualLogImport = false;

		/// <summary>
		/// ウオッチと接続中か
		/// </summary>
		private bool IsConnected
		{
			// Only a ConnectingWatch counts as connected. Any other watch object, or null, reads
			// as disconnected.
			get { return mWatchProvider.GetWatch() is ConnectingWatch; }
		}
		/// <summary>
		/// ストップウオッチとラップタイムのログ一覧
		/// </summary>
		private List<AppSettings.StopwatchLog> StopwatchLogs
		{
			// Rereads the settings on every access, so HasLogData followed by StopwatchLogs
			// queries twice.
			get
			{
				AppSettings settings = AppSettings.Instance;
				// Passes -1 rather than an identifier returned by AddStopwatchLog. Callers treat
				// the result as the full list, with the last element as the most recent log.
				return settings.GetStopwatchLog(mWatchProvider.GetWatch().Identifier, -1);
			}
		}
		/// <summary>
		/// ログがあるか
		/// </summary>
		private bool HasLogData
		{
			get { return StopwatchLogs.Count > 0; }
		}

		// フェードアニメーションに使うView
		List<View> mFadingOutViews = new List<View>();
		/// <summary>
		/// Views to fade in. PrepareFadeInViews fills this list, and it is shared by the page-show
		/// animation, the connected animation and the transition-finished handler.
		/// </summary>
		List<View> mFadingInViews = new List<View>();

		/// <summary>
		/// Set after the first OnAppearingFinished or the first connected animation. It selects
		/// ConnectedAnimDuration, gates the fade-in reset on page transitions, and decides whether
		/// analytics gets a dictionary.
		/// </summary>
		bool mIsConnectedAnimInitialized = false;
		/// <summary>
		/// Limits page-state tracking to one call per card instance.
		/// </summary>
		bool mIsFirstTime = true;

		public HomeStopwatchCardQXR510(HomePageQXR510 homePage, IWatchProvider watchProvider)
		{
			mHomePage = homePage;
			mWatchProvider = watchProvider;
			TabTitle = AppResources.stopwatch;
			// This handler must be removed in DisposeItem, or the home page keeps calling a
			// disposed card.
			homePage.OnConnectionStateChanged += HomePage_OnConnectionStateChanged;

			SwipeAnimDuration = SWIPE_ANIM_DURATION;
			PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
			PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

			// Runs after the durations are set. It creates every element that LayoutContentsImpl
			// later looks up with FindElement.
			InitContent();
		}

		/// <summary>
		/// 破棄時の処理
		/// </summary>
		protected override void DisposeItem()
		{
			base.DisposeItem();
			// Closes any guidance overlay before unhooking the event, so no dialog outlives the
			// card.
			CloseDialog();
			mHomePage.OnConnectionStateChanged -= HomePage_OnConnectionStateChanged;
		}

		/// <summary>
		/// ウオッチとの接続状態が変わった
		/// </summary>
		private void HomePage_OnConnectionStateChanged(bool isConnected)
		{
			// ログ転送案内中だったら終了
			CloseDialog();
			// 切断されたら再描画
			if (!isConnected)
			{
				// On disconnect, reuses the appear-finish path. It resets the watch menu mode and
				// snaps any pending fade-in views to full opacity.
				OnTransitionAnimationFinished(true);
			}
		}

		/// <summary>
		/// ログ転送案内ダイアログの閉じるボタンが押された
		/// </summary>
		private void MGuidanceDialog_CloseButtonClicked(ConnectionGuidanceDialog sender)
		{
			CloseDialog();
		}

		/// <summary>
		/// ログ転送案内ダイアログを閉じる
		/// </summary>
		private void CloseDialog()
		{
			// The null check makes CloseDialog idempotent, because it is called from disposal,
			// disconnection, disappearing, the close button and ImportLog.
			if (mGuidanceDialog != null)
			{
				mGuidanceDialog.CloseButtonClicked -= MGuidanceDialog_CloseButtonClicked;
				mHomePage.Navigation.HideOverlay(mGuidanceDialog);
				mGuidanceDialog = null;
			}
		}

		/// <summary>
		/// コンテンツの初期化
		/// </summary>
		void InitContent()
		{
			// The graph size of 190 by 120 matches the rectangle that LayoutContentsImpl assigns.
			mGraph = new CasioStopwatchGraphView(false)
			{
				AutomationId = "ATGraph",
				DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.TargetTimeLap,
				WidthRequest = 190,
				HeightRequest = 120,
			};
			// Starts with an empty graph. UpdateContents replaces this data once a watch and logs
			// exist.
			mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData()
			{
				TargetTime = 0,
				Distance = 0,
				SplitTimeList = new List<long>()
			};
			// Elements are added in the order graph, last-data button, date label, all-data
			// button, import button.
			Elements.Add(new CardItemElement()
			{
				View = mGraph
			});

			Color activatedTextColor = Color.FromHex("#3471ea");
			Color inactivatedTextColor = Color.FromHex("#5e677a");

			CasioTheme Theme = App.Model.AppTheme();

			// 最終データ
			mLastDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
			mLastDataButton.Label.AutomationId = "ATButton_LastData";
			mLastDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
			mLastDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
			mLastDataButton.Label.Text = AppResources.last_data;
			mLastDataButton.Label.FontSize = 16;
			mLastDataButton.ActivatedTextColor = activatedTextColor;
			mLastDataButton.InactivatedTextColor = inactivatedTextColor;
			mLastDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
			mLastDataButton.Clicked += MLastDataButton_Clicked;
			Elements.Add(new CardItemElement()
			{
				View = mLastDataButton
			});
			// 最終計測時間
			mLastDataLabel = new CasioLabel()
			{
				AutomationId = "ATLabel_LastData",
				DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
				FontSize = 10,
				TextColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Start
			};
			Elements.Add(new CardItemElement()
			{
				View = mLastDataLabel
			});
			// ログ全件
			mAllDataButton = new CasioComboButton(CasioComboButton.ButtonType.SideAlignedIconButton);
			mAllDataButton.Label.AutomationId = "ATButton_AllData";
			mAllDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
			mAllDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
			mAllDataButton.Label.Text = AppResources.all_data;
			mAllDataButton.Label.FontSize = 16;
			mAllDataButton.ActivatedTextColor = activatedTextColor; ;
			mAllDataButton.InactivatedTextColor = inactivatedTextColor;
			mAllDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
			mAllDataButton.Clicked += MAllDataButton_Clicked;
			// The all-data button is always active. The last-data button's IsActive follows
			// HasLogData in UpdateContents.
			mAllDataButton.IsActive = true;
			Elements.Add(new CardItemElement()
			{
				View = mAllDataButton
			});

			// ログ転送
			mLogImportButton = new CasioImageButton()
			{
				AutomationId = "ATButton_LogImport",
				Source = "qx_md1_btn_logimport"
			};
			mLogImportButton.Clicked += MLogImportButton_Clicked;
			Elements.Add(new CardItemElement()
			{
				View = mLogImportButton
			});
		}

		/// <summary>
		/// パーツのレイアウト
		/// </summary>
		/// <param name="parentWidth">親の横幅</param>
		/// <param name="parentHeight">親の縦幅</param>
		public override void LayoutContents(double parentWidth, double parentHeight)
		{
			base.LayoutContents(parentWidth, parentHeight);
			LayoutContentsImpl(parentWidth, parentHeight);
		}

		/// <summary>
		/// コンテンツのレイアウト
		/// </summary>
		/// <param name="parentWidth">親の横幅</param>
		/// <param name="parentHeight">親の縦幅</param>
		private void LayoutContentsImpl(double parentWidth, double parentHeight)
		{
			double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
			double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
			// Centres the watch horizontally at 15% of the width. For example, with parentWidth
			// 400 the centre is 60, so the left edge is 60 minus half the body width.
			double WatchLeft = parentWidth * 0.15 - watchWidth / 2;
			double cardHeight = parentHeight - CasioViewConstants.STATUS_BAR_HEIGHT;
			// Centres the watch vertically in the area below the status bar.
			double WatchTop = CasioViewConstants.STATUS_BAR_HEIGHT + (cardHeight - watchHeight) / 2;
			WatchBounds = new Rectangle(WatchLeft, WatchTop, watchWidth, watchHeight);

			double itemRight = parentWidth - 15;
			double itemWidth = 111;

			// Sums the font sizes, spacings and the import-button height of the right-hand column,
			// so itemsTop centres that column on the watch centre.
			double contentsHeight = mLastDataButton.FontSize + AppStyle.SPACING_5 + mLastDataLabel.FontSize + AppStyle.SPACING_10
				+ 16 + AppStyle.SPACING_20 + AppStyle.EQ_003QR_ALARM_LIST_AREA_HEIGHT + 6;
			double itemsTop = WatchBounds.Center.Y - contentsHeight / 2;
			// Right-aligns the graph, with its bottom edge 98 above the watch centre.
			Rectangle graphBounds = new Rectangle(parentWidth - 190, WatchBounds.Center.Y - 98 - 120, 190, 120);
			FindElement(mGraph).Bounds = graphBounds;

			// Each following element is placed from the previous element's Bottom, minus twice the
			// label top margin.
			Rectangle lastDataBounds = new Rectangle(itemRight - itemWidth, itemsTop, itemWidth, mLastDataButton.FontSize + AppStyle.CASIO_L_BUTTON_V_MARGIN);
			FindElement(mLastDataButton).Bounds = lastDataBounds;

			Rectangle dateLabelBounds = new Rectangle(itemRight - 111, lastDataBounds.Bottom - (CasioLabel.CASIO_LABEL_TOP_MARGIN * 2) + AppStyle.SPACING_5 - (CasioLabel.CASIO_LABEL_TOP_MARGIN * 2), itemWidth, mLastDataLabel.FontSize);
			FindElement(mLastDataLabel).Bounds = dateLabelBounds;

			Rectangle allDataButtonBounds = new Rectangle(itemRight - 111, dateLabelBounds.Bottom + AppStyle.SPACING_10 - (CasioLabel.CASIO_LABEL_TOP_MARGIN * 2), itemWidth, mAllDataButton.FontSize + AppStyle.CASIO_L_BUTTON_V_MARGIN);
			FindElement(mAllDataButton).Bounds = allDataButtonBounds;

			// The import button is SPACING_1 wider than the other items and uses the alarm-list
			// area height.
			Rectangle logImportBounds = new Rectangle(itemRight - itemWidth,
				allDataButtonBounds.Bottom - (CasioLabel.CASIO_LABEL_TOP_MARGIN * 2) + AppStyle.SPACING_20,
				itemWidth + AppStyle.SPACING_1, AppStyle.EQ_003QR_ALARM_LIST_AREA_HEIGHT);
			FindElement(mLogImportButton).Bounds = logImportBounds;
		}

		/// <summary>
		/// OnAppearingの開始時の処理
		/// </summary>
		/// <param name="isPageTransition">ページの遷移に伴うアニメーションか</param>
		public override void OnAppearingStarted(bool isPageTransition = false)
		{
			base.OnAppearingStarted(isPageTransition);

			lock (this)
			{
				// ログ転送中だったら終了
				if (mLogImportOverlay != null)
				{
					// An overlay left from before the card disappeared is torn down here.
					// OnDisappearingStarted already removed the manager subscription, so
					// Manager_OnWatchDataTransmitCompleted will not end a manual import.
					OnLogImportCompleted();
				}
			}

			if (isPageTransition)
			{
				// On a page transition, the menu mode is switched at once. Only after the first
				// appearance are the fade-in views prepared and forced to full opacity.
				CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);
				if (mIsConnectedAnimInitialized)
				{
					PrepareFadeInViews();
					OnTransitionAnimationFinished(true);
				}
			}
			// コンテンツを更新する
			UpdateContents();

			// Page tracking is sent once per card instance, and it is skipped entirely when the
			// last connection ended with Demo.
			if (mIsFirstTime && (App.Model.LastKindOfConnection != CASIO_Lib.Native.KindOfConnection.Demo))
			{
				AdobeMobileAnalytics AdobeTracker = AdobeMobileAnalytics.Instance;
				Dictionary<string, string> activeDictionary = null;
				// Before the first connected animation, tracking carries the stopwatch_mode and
				// speedmeter keys with empty values. Otherwise it passes null.
				if (!mIsConnectedAnimInitialized)
				{
					activeDictionary = new Dictionary<string, string>();
					activeDictionary.Add("stopwatch_mode", "");
					activeDictionary.Add("speedmeter", "");
				}

				AdobeTracker.TrackState(AdobeTrackState.Stopwatch, activeDictionary);

				mIsFirstTime = false;
			}
		}

		/// <summary>
		/// OnAppearingの終了時の処理
		/// </summary>
		public override void OnAppearingFinished()
		{
			base.OnAppearingFinished();
			// From here on, ConnectedAnimDuration is the short 400 ms, and later page transitions
			// snap views opaque.
			mIsConnectedAnimInitialized = true;
			// ウォークスルーを処理する
			mHomePage.ShowWalkthroughPage(this);
		}

		/// <summary>
		/// OnDisappearingの開始時の処理
		/// </summary>
		/// <param name="isPageTransition">ページの遷移に伴うアニメーションか</param>
		public override void OnDisappearingStarted(bool isPageTransition = false)
		{
			base.OnDisappearingStarted(isPageTransition);
			// ログ転送案内を閉じる
			CloseDialog();
			WatchDataManager manager = WatchDataManager.Instance;
			// Unsubscribes so a manual import's completion is not handled while the card is
			// hidden. The overlay stays until the next OnAppearingStarted.
			manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
		}

		/// <summary>
		/// コンテンツを更新する
		/// </summary>
		private void UpdateContents()
		{
			// With no watch, nothing is updated, and the graph and labels keep their previous
			// values.
			if (mWatchProvider.GetWatch() != null)
			{
				mLastDataButton.IsActive = HasLogData;
				if (HasLogData)
				{
					// 最終ストップウオッチの情報
					List<AppSettings.StopwatchLog> logs = StopwatchLogs;
					// The last entry of the settings list is treated as the latest measurement.
					AppSettings.StopwatchLog stopwatchLog = logs[logs.Count - 1];
					// 最終計測時間
					mLastDataLabel.Text = stopwatchLog.DateDescription;
					mLastDataButton.Opacity = 1;
					mLastDataLabel.Opacity = 1;

					// サークルタイムの配列を、ミリ秒の配列に変換する
					List<long> splitTimeInSecondList = new List<long>();
					foreach (TimeSpan splitTime in stopwatchLog.SplitTimeList)
					{
						// Floors to whole milliseconds. For example, 1.2345 s gives
						// TotalMilliseconds 1234.5, which becomes 1234.
						splitTimeInSecondList.Add((long)Math.Floor(splitTime.TotalMilliseconds));
					}
					// グラフの表示データを作成する
					mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData()
					{
						TargetTime = ((long)Math.Floor(stopwatchLog.TargetTime.TotalMilliseconds)),
						Distance = ((long)Math.Floor(stopwatchLog.Distance)),
						SplitTimeList = splitTimeInSecondList
					};
				}
				else
				{
					// Hides with opacity 0 instead of removing the views, so their layout slots
					// remain.
					mLastDataButton.Opacity = 0;
					mLastDataLabel.Opacity = 0;
					// グラフの表示データを作成する
					mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData()
					{
						TargetTime = 0,
						Distance = 0,
						SplitTimeList = new List<long>()
					};
				}
			}
		}

		/// <summary>
		/// OnAppearingの開始時のフェードイン表示の準備をする
		/// </summary>
		private void PrepareFadeInViews()
		{
			// Cleared first so repeated calls do not duplicate entries. The last-data pair joins
			// only when logs exist, so hidden views stay at opacity 0 during fades.
			mFadingInViews.Clear();
			mFadingInViews.Add(mGraph);
			if (HasLogData)
			{
				mFadingInViews.Add(mLastDataButton);
				mFadingInViews.Add(mLastDataLabel);
			}
			mFadingInViews.Add(mAllDataButton);
			mFadingInViews.Add(mLogImportButton);
		}

		/// <summary>
		/// 遷移の開始
		/// </summary>
		/// <param name="willAppear">表示を開始(OnAppearing)するか ・false=非表示を開始(OnDisappearing)</param>
		/// <param name="aAnimate">アニメーションするか</param>
		public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
		{
			base.InitTransitionAnimations(willAppear, aAnimate);
			double ButtonOpacity = IsConnected ? 1 : 0.5;

			if (willAppear)
			{
				double currentDuration = SwipeAnimDuration;
				CardNavigation.WatchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_StopWatchTop);
				// メニューモードのアニメーション
				CardAnimation cardAnimWatchFrame = new CardAnimation(0, PAGE_SHOW_ANIM_DURATION / currentDuration,
					   (double val) =>
					   {
						   CardNavigation.WatchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop, val);
					   },
					   0, 1);
				this.AddPageCardAnimation(cardAnimWatchFrame);

				// 画面下部のアニメーション
				PrepareFadeInViews();

				// Uses the same fraction, so the bottom views fade in alongside the watch menu.
				double until = PAGE_SHOW_ANIM_DURATION / currentDuration;
				CardAnimation fadeInAnim = new CardAnimation(0.0, until, (double o) =>
				{
					foreach (View target in mFadingInViews)
					{
						target.Opacity = o;
					}
				}, 0.0, 1.0);
				this.AddPageCardAnimation(fadeInAnim);
			}
			else
			{
				// The fade-out list is rebuilt independently and runs over the whole swipe, from
				// opacity 1 to 0.
				mFadingOutViews.Clear();
				mFadingOutViews.Add(mGraph);
				if (HasLogData)
				{
					mFadingOutViews.Add(mLastDataButton);
					mFadingOutViews.Add(mLastDataLabel);
				}
				mFadingOutViews.Add(mAllDataButton);
				mFadingOutViews.Add(mLogImportButton);
				CardAnimation fadeOutAnim = new CardAnimation(0.0, 1.0, (double o) =>
				{
					foreach (View target in mFadingOutViews)
					{
						target.Opacity = o;
					}
				}, 1.0, 0);
				this.AddPageCardAnimation(fadeOutAnim);
			}
		}

		/// <summary>
		/// 遷移アニメーションの終了
		/// </summary>
		/// <param name="willAppear">表示を開始(OnAppearing)するか ・false=非表示を開始(OnDisappearing)</param>
		public override void OnTransitionAnimationFinished(bool willAppear)
		{
			base.OnTransitionAnimationFinished(willAppear);

			// 透明度を1にする
			if (willAppear)
			{
				double ButtonOpacity = IsConnected ? 1 : 0.5;
				CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_StopWatchTop);
				// Leaves every faded-in view fully opaque. The list is then cleared, so the next
				// animation rebuilds it.
				foreach (View target in mFadingInViews)
				{
					target.Opacity = 1;
				}
				mFadingInViews.Clear();
			}
		}

		internal uint ConnectedAnimDuration
		{
			// Returns 400 ms once initialised and 1200 ms before that.
			get { return (mIsConnectedAnimInitialized) ? PAGE_SHOW_ANIM_DURATION : 1200; }
		}

		internal void PrepareConnectedAnimation(Animation animations, uint duration)
		{
			PrepareFadeInViews();
			foreach (View target in mFadingInViews)
			{
				// Starts from 0 so the added animation fades from invisible.
				target.Opacity = 0;
			}

			// Fraction of the caller's total duration. For example, with duration 1200, the first
			// run gives 1200/1200 = 1.0 and later runs give 400/1200 ≈ 0.333.
			double until = (double)ConnectedAnimDuration / duration;
			animations.Add(0, until, new Animation((double o) =>
			{
				foreach (View target in mFadingInViews)
				{
					target.Opacity = o;
				}
			}, 0, 1));
			if (!mIsConnectedAnimInitialized)
			{
				mIsConnectedAnimInitialized = true;
			}
		}

		/// <summary>
		/// Snaps the prepared views opaque. The list is not cleared here.
		/// </summary>
		internal void OnConnectedAnimationCompleted()
		{
			foreach (View target in mFadingInViews)
			{
				target.Opacity = 1;
			}
		}

		/// <summary>
		/// 最終データボタンが押された
		/// </summary>
		private void MLastDataButton_Clicked(object sender, EventArgs e)
		{
			AdobeMobileAnalytics AdobeTracker = AdobeMobileAnalytics.Instance;
			AdobeTracker.ActionLastData();

			// Navigates only when logs exist, and then opens the newest one.
			if (HasLogData)
			{
				List<AppSettings.StopwatchLog> logs = StopwatchLogs;
				AppSettings.StopwatchLog stopwatchLog = logs [logs.Count - 1];

				// The detail page takes mHomePage.Watch, while the log list below takes the
				// provider's watch.
				StopwatchPage nextPage = StopwatchPage.Create(mHomePage.Watch, stopwatchLog);
				mHomePage.Navigation.Push(nextPage, AppModel.CreateBackgroundView(true), true);
			}
		}

		/// <summary>
		/// ログ全件ボタンが押された
		/// </summary>
		private void MAllDataButton_Clicked(object sender, EventArgs e)
		{
			AdobeMobileAnalytics AdobeTracker = AdobeMobileAnalytics.Instance;
			AdobeTracker.ActionAllData();

			// データを引き渡す
			StopwatchLogListPage logListPage = new StopwatchLogListPage(mWatchProvider.GetWatch());
			// Pushes through CardNavigation.Owner.Navigation, while the last-data button uses
			// mHomePage.Navigation.
			CardNavigation.Owner.Navigation.Push(logListPage, AppModel.CreateBackgroundView(true), true);
		}

		/// <summary>
		/// ログ転送ボタンが押された
		/// </summary>
		private void MLogImportButton_Clicked(object sender, EventArgs e)
		{
			AdobeMobileAnalytics AdobeTracker = AdobeMobileAnalytics.Instance;
			AdobeTracker.ActionLogImport();
			ImportLog();
		}

		/// <summary>
		/// ログインポート
		/// </summary>
		private void ImportLog()
		{
			lock (this)
			{
				// An existing overlay means an import is already running, so further presses are
				// ignored.
				if (mLogImportOverlay == null)
				{
					if (IsConnected)
					{
						// Set only with an overlay, because OnLogImportCompleted clears it only
						// when an overlay exists.
						mIsManualLogImport = true;
						mLogImportOverlay = new LoadingOverlay();
						// 読込中アイコン表示
						mHomePage.Navigation.ShowOverlay(mLogImportOverlay);

						// Demo mode runs a 2000 ms timer instead of a real transfer.
						if (App.Model.IsDemoMode)
						{
							// ウォッチによるデータ転送のシミュレーションをする
							Device.StartTimer(TimeSpan.FromMilliseconds(2000), OnWatchDataTransmitCompletedForDemo);
						}
						else
						{
							ConnectingWatch cWatch = mWatchProvider.GetWatch() as ConnectingWatch;
							// ウォッチからデータをもらいます
							WatchDataManager manager = WatchDataManager.Instance;
							// Subscribes before starting the transfer so the completion is not
							// missed. The handler removes itself when it fires.
							manager.OnWatchDataTransmitCompleted += Manager_OnWatchDataTransmitCompleted;
							manager.StartWatchDataTransmit(cWatch.Identifier, WatchData.StopWatch);
						}
					}
					else
					{
						// ログ転送案内ダイアログを出す
						CloseDialog();
						mGuidanceDialog = new ConnectionGuidanceDialogQXR510();
						mGuidanceDialog.CloseButtonClicked += MGuidanceDialog_CloseButtonClicked;

						mHomePage.Navigation.ShowOverlay(mGuidanceDialog);
					}
				}
			}
		}

		/// <summary>
		/// ウォッチからログ情報のデータが受け渡された時
		/// </summary>
		private void Manager_OnWatchDataTransmitCompleted(object sender
		                                                  , OnWatchDataTransmitCompletedEventArgs e)
		{
			{
				WatchDataManager manager = WatchDataManager.Instance;
				// Unsubscribes at once, so one manual import handles exactly one completion event.
				manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
			}
			WatchDataTransmitCompleted(sender, e);
		}

		/// <summary>
		/// データ取得後に表示情報を更新する
		/// </summary>
		private void WatchDataTransmitCompleted(object sender, OnWatchDataTransmitCompletedEventArgs e)
		{
			lock (this)
			{
				// ログ転送中でなければ終了
				if (mLogImportOverlay == null)
				{
					// Returns if the overlay was already removed, for example by
					// OnAppearingStarted.
					return;
				}
			}

			if (e.Success)
			{
				// Raw transfer bytes are decoded. Data that fails validation shows the no-data
				// message.
				WatchDataForLapMultiRecord decodedLogData = new WatchDataForLapMultiRecord(e.Value);
				if (decodedLogData.ValidData)
				{
					string watchId = mWatchProvider.GetWatch().Identifier;
					AppSettings appSettings = AppSettings.Instance;

					var recordList = decodedLogData.RecordList;
					if (recordList.Count > 0)
					{
						// Starts with the no-new-data message. It becomes data_imported once any
						// record is written.
						mLogImportOverlay.CompletionMessage = AppResources.there_is_no_new_data;
						foreach (WatchDataForSplit.Record splitRecord in recordList)
						{
							// 初期値の再セットしておきます。
							long importLogIdentifier = 0;
							// A record matches an existing log by identical start date. If its lap
							// total does not exceed the log's last split, it is skipped. For
							// example, if the existing last split is 300000 and the laps sum to
							// 300000, the record is skipped. A sum of 310000 instead overwrites
							// that log.
							var sumSplitTime = splitRecord.SplitList.Sum(sle => sle.LapTimeInMills);
							var logs = appSettings.GetStopwatchLog(watchId, -1);
							var log = logs.FirstOrDefault( element => element.DateTime == splitRecord.StartDate );
							var skipImp = false;
							var isMatch = false;

							if (log != null)
							{
								// ラップタイムの合計が既存ログの最終スプリット時間以下なら取り込まない
								var totalMilliseconds = (long) (log.SplitTimeList.Count == 0 ? 0 : log.SplitTimeList.Last().TotalMilliseconds);
								if (sumSplitTime <= totalMilliseconds)
								{
									skipImp = true;
								}
								else
								{
									importLogIdentifier = log.LogIdentifier;
									isMatch = true;
								}
							}

							if (!skipImp)
							{
								List<AppSettings.StopwatchLog> stopwatchLogs = new List<AppSettings.StopwatchLog>();
								if (!isMatch)
								{
									// A new log is added and then fetched by its returned
									// identifier. It is written only if exactly one log comes
									// back.
									importLogIdentifier = appSettings.AddStopwatchLog(watchId, splitRecord.StartDate, true);
									stopwatchLogs = appSettings.GetStopwatchLog(watchId, importLogIdentifier);
								}
								else
								{
									stopwatchLogs.Add(log);
								}

								if (stopwatchLogs.Count() == 1)
								{
									AppSettings.StopwatchLog stopwatchLog = stopwatchLogs.First();
									// Distance, unit and target time come from the watch's current
									// settings, not from the imported record.
									stopwatchLog.Distance = appSettings.GetDistance(watchId);               // 距離をセットします。
									stopwatchLog.DistanceUnit = appSettings.GetDistanceUnit(watchId);       // 距離の単位をセットします。
									stopwatchLog.TargetTime = appSettings.GetTargetTime(watchId);           // ターゲットタイムをセットします。
									stopwatchLog.Title = stopwatchLog.DateDescription;
									// The split list is replaced wholesale with the record's
									// SplitTimeInMills values.
									stopwatchLog.SplitTimeList.Clear();
									foreach (WatchDataForSplit.Record.Split lapTime in splitRecord.SplitList)
									{
										var sotpwatchLapTime = TimeSpan.FromMilliseconds(lapTime.SplitTimeInMills);
										stopwatchLog.SplitTimeList.Add(sotpwatchLapTime);
									}

									appSettings.UpdateStopWatchLog(stopwatchLog);
									mLogImportOverlay.CompletionMessage = AppResources.data_imported;
								}
							}
						}
					}
					else                    // 「データはありません」の表示をする。
					{
						mLogImportOverlay.CompletionMessage = AppResources.no_data;
					}
				}
				else            // 「データはありません」の表示をする。
				{
					mLogImportOverlay.CompletionMessage = AppResources.no_data;
				}
			}
			else
			{
				mLogImportOverlay.CompletionMessage = AppResources.data_transfer_failed;
			}

			// After the overlay finishes hiding, the callback refreshes the card and then clears
			// the import state.
			mLogImportOverlay.RequestHide(() =>
			{
				// コンテンツを更新する
				UpdateContents();

				OnLogImportCompleted();
			}, true);
		}

		/// <summary>
		/// ウオッチからのログ情報のデータ取得が始まった
		/// </summary>
		public void OnWatchDataTransmitStartedForWatchEvent(object sender
			, OnWatchDataTransmitStartedEventArgs e)
		{
			lock (this)
			{
				// A watch-started transfer gets an overlay only when no manual import is running
				// and none is shown.
				if (!mIsManualLogImport && mLogImportOverlay == null)
				{
					mLogImportOverlay = new LoadingOverlay();
					// 読込中アイコン表示
					mHomePage.Navigation.ShowOverlay(mLogImportOverlay);
				}
			}
		}

		/// <summary>
		/// ウオッチからログ情報のデータが受け渡された時
		/// </summary>
		public void OnWatchDataTransmitCompletedForWatchEvent(object sender
			, OnWatchDataTransmitCompletedEventArgs e)
		{
			// During a manual import, completion is handled through the manager subscription, so
			// this path skips it to avoid processing the data twice.
			if (!mIsManualLogImport)
			{
				WatchDataTransmitCompleted(sender, e);
			}
		}

		/// <summary>
		/// デモモードのデータ転送後表示情報を更新する
		/// </summary>
		private bool OnWatchDataTransmitCompletedForDemo()
		{
			lock (this)
			{
				// ログ転送中なら完了を表示する
				if (mLogImportOverlay != null)
				{
					// Demo completion only shows the done message. No log data is written.
					mLogImportOverlay.CompletionMessage = AppResources.done;
					mLogImportOverlay.RequestHide(() =>
					{
						// コンテンツを更新する
						UpdateContents();

						OnLogImportCompleted();
					}, true);
				}
			}

			// Returning false stops the timer from firing again.
			return false;
		}

		/// <summary>
		/// ログ転送完了時にログ転送オーバレイを非表示にする
		/// </summary>
		private void OnLogImportCompleted()
		{
			// This guard makes the method a no-op when no import is active. mIsManualLogImport is
			// reset only here.
			if (mLogImportOverlay != null)
			{
				// データ取得を終了する
				WatchDataManager manager = WatchDataManager.Instance;
				// Removing a handler that was never added has no effect, so this also works for
				// watch-started imports.
				manager.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

				// 読込中アイコンを非表示
				mHomePage.Navigation.HideOverlay(mLogImportOverlay);
				mLogImportOverlay = null;
				mIsManualLogImport = false;
			}
		}
	}
}
