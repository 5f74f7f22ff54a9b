/*
 * Shows the latest stopwatch log for the current watch as a graph, with buttons to open that log
 * or the full log list, and a button that imports stopwatch logs from a connected watch. The
 * constructor builds the views and subscribes to the home page's connection event, and DisposeItem
 * removes that subscription. An import shows a LoadingOverlay, then either runs a 2-second demo
 * timer or subscribes to WatchDataManager and starts a transfer. The completion path merges the
 * received records into AppSettings, sets the overlay message, hides the overlay and refreshes the
 * card. mLogImportOverlay, checked under lock(this), marks an import in progress, and
 * mIsManualLogImport separates user-started imports from transfers the watch starts itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using CASIO_UI_Kit;
using CASIO_Lib;
using Adobe = AdobeAnalytics;
using CASIO_Lib.Native;








namespace EDIFICE
{
	class HomeStopwatchCardQXR500 : CardItem
	{
		
		/// <summary>
		/// Millisecond durations handed to the CardItem base in the constructor;
		/// PAGE_SHOW_ANIM_DURATION is also the connect fade length once the card has appeared once.
		/// </summary>
		const uint SWIPE_ANIM_DURATION= 600;
		const uint PAGE_SHOW_ANIM_DURATION = 400;
		const uint PAGE_HIDE_ANIM_DURATION = 300;

		
		/// <summary>
		/// Set with an `as` cast of the constructor's page, so it is null for any HomePage that is
		/// not a HomePageQXR500; every later use of the page goes through this field.
		/// </summary>
		HomePageQXR500 mHomePage;

		
		IWatchProvider mWatchProvider;

		
		CasioStopwatchGraphView mGraph;
		CasioComboButton mLastDataButton;
		CasioLabel mLastDataLabel;
		CasioComboButton mAllDataButton;
		CasioImageButton mLogImportButton;

		
		LoadingOverlay mLogImportOverlay;
		ConnectionGuidanceDialog mGuidanceDialog;
		/// <summary>
		/// True only while a user-started import runs; the watch-event handlers check it so a
		/// transfer the card itself asked for is neither given a second overlay nor processed
		/// twice.
		/// </summary>
		bool mIsManualLogImport;

		
		/// <summary>
		/// Connection is judged by the runtime type of the provider's watch, unlike the
		/// App.Model.IsConnected check in OnAppearingStarted.
		/// </summary>
		bool IsConnected => mWatchProvider.GetWatch () is ConnectingWatch;
		/// <summary>
		/// Re-read from AppSettings on every access; callers treat the last entry as the newest
		/// log.
		/// </summary>
		List<AppSettings.StopwatchLog> StopwatchLogs => AppSettings.Instance.GetStopwatchLog (mWatchProvider.GetWatch ().Identifier);
		bool HasLogData => StopwatchLogs.Count > 0;

		
		/// <summary>
		/// Views whose opacity the animation callbacks drive; refilled before each animation
		/// because the last-data pair is included only when logs exist.
		/// </summary>
		List<View> mFadingOutViews = new List<View> ();
		List<View> mFadingInViews = new List<View> ();
		/// <summary>
		/// Set after the first full appearance or first connect animation; it selects a 400 or 1200
		/// ms connect fade and whether re-entry snaps views to full opacity. It also decides
		/// whether analytics gets extra keys.
		/// </summary>
		bool mIsConnectedAnimInitialized;
		
		/// <summary>
		/// Limits analytics state tracking to the first appearance made outside a demo connection.
		/// </summary>
		bool mIsFirstTime = true;

		public HomeStopwatchCardQXR500 (HomePage homePage, IWatchProvider watchProvider)
		{
			mHomePage = homePage as HomePageQXR500;
			mWatchProvider = watchProvider;
			TabTitle = Resx.AppResources.stopwatch;

			
			// Subscribed through the parameter but removed through mHomePage in DisposeItem.
			homePage.OnConnectionStateChanged += HomePage_OnConnectionStateChanged;

			SwipeAnimDuration = SWIPE_ANIM_DURATION;
			PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
			PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

			InitContent ();
		}

		protected override void DisposeItem ()
		{
			base.DisposeItem ();

			
			// The dialog holds a handler pointing back at this card, so it is closed before the
			// card goes away.
			CloseDialog ();

			
			mHomePage.OnConnectionStateChanged -= HomePage_OnConnectionStateChanged;
		}

		#region Connecting
		void HomePage_OnConnectionStateChanged (bool isConnected)
		{
			
			CloseDialog ();

			
			// On disconnect, views left in the fade-in list, which the connect animation first
			// sets to 0, are forced back to opacity 1 and the list is cleared.
			if (!isConnected)
				OnTransitionAnimationFinished (true);
		}

		void MGuidanceDialog_CloseButtonClicked (ConnectionGuidanceDialog sender)
		{
			
			CloseDialog ();
		}

		/// <summary>
		/// Does nothing when no dialog is open; clearing the field lets ImportLog open a fresh
		/// dialog later.
		/// </summary>
		void CloseDialog ()
		{
			if (mGuidanceDialog != null)
			{
				
				mGuidanceDialog.CloseButtonClicked -= MGuidanceDialog_CloseButtonClicked;
				mHomePage.Navigation.HideOverlay (mGuidanceDialog);
				mGuidanceDialog = null;
			}
		}
		#endregion

		#region Content management
		void InitContent ()
		{
			mGraph = new CasioStopwatchGraphView (false)
			{
				AutomationId = "ATGraph",
				DisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap,
				WidthRequest = 190,
				HeightRequest = 120
			};
			// Empty data (zero target, zero distance, no splits) until UpdateContents loads the
			// latest log.
			mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData () {
				TargetTime = 0,
				Distance = 0,
				SplitTimeList = new List<long> ()
			};
			Elements.Add (new CardItemElement () { View = mGraph });

			var activatedTextColor = Color.FromHex ("#3471ea");
			var inactivatedTextColor = Color.FromHex ("#5e677a");
			CasioTheme theme = App.Model.AppTheme ();
			mLastDataButton = new CasioComboButton (CasioComboButton.ButtonType.SideAlignedIconButton);
			mLastDataButton.Label.AutomationId = "ATButton_LastData";
			mLastDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
			mLastDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
			mLastDataButton.Label.Text = Resx.AppResources.last_data;
			mLastDataButton.Label.FontSize = 16;
			mLastDataButton.ActivatedTextColor = activatedTextColor;
			mLastDataButton.InactivatedTextColor = inactivatedTextColor;
			mLastDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
			mLastDataButton.Clicked += MLastDataButton_Clicked;
			Elements.Add (new CardItemElement () { View = mLastDataButton });

			mLastDataLabel = new CasioLabel {
				AutomationId = "ATLabel_LastData",
				DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
				FontSize = 10,
				TextColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Start,
			};
			Elements.Add (new CardItemElement () { View = mLastDataLabel });

			mAllDataButton = new CasioComboButton (CasioComboButton.ButtonType.SideAlignedIconButton);
			mAllDataButton.Label.AutomationId = "ATButton_AllData";
			mAllDataButton.Label.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
			mAllDataButton.Label.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
			mAllDataButton.Label.Text = Resx.AppResources.all_data;
			mAllDataButton.Label.FontSize = 16;
			mAllDataButton.ActivatedTextColor = activatedTextColor;
			mAllDataButton.InactivatedTextColor = inactivatedTextColor;
			mAllDataButton.Icon.Source = "cmn_cell_disclosure_indicator";
			mAllDataButton.Clicked += MAllDataButton_Clicked;
			// The all-data button stays active; the last-data button's IsActive follows HasLogData
			// in UpdateContents.
			mAllDataButton.IsActive = true;
			Elements.Add (new CardItemElement () { View = mAllDataButton });

			mLogImportButton = new CasioImageButton {
				AutomationId = "ATButton_LogImport",
				Source = "qx_md1_btn_logimport",
			};
			mLogImportButton.Clicked += MLogImportButton_Clicked;
			Elements.Add (new CardItemElement () { View = mLogImportButton });
		}

		public override void LayoutContents (double parentWidth, double parentHeight)
		{
			base.LayoutContents (parentWidth, parentHeight);
			LayoutContentsImpl (parentWidth, parentHeight);
		}

		/// <summary>
		/// Places the watch body on the left and a 111-wide column of controls on the right,
		/// centred vertically on the watch.
		/// </summary>
		void LayoutContentsImpl (double parentWidth, double parentHeight)
		{
			double watchBodyWidth = CardNavigation.WatchView.BODY_WIDTH;
			double watchBodyHeight = CardNavigation.WatchView.BODY_HEIGHT;

			
			// Centres the watch body at 15% of the width; for a width of 375 its centre sits at x
			// = 56.25.
			double watchBodyX = (parentWidth * 0.15 - watchBodyWidth / 2);
			double statusBarHeight = CasioViewConstants.STATUS_BAR_HEIGHT;
			double usableHeight = parentHeight - statusBarHeight;
			double watchBodyY = statusBarHeight + (usableHeight - watchBodyHeight) / 2;
			WatchBounds = new Rectangle (watchBodyX, watchBodyY, watchBodyWidth, watchBodyHeight);

			double rightMargin = 15;
			// Column starts 15 + 111 in from the right edge; for a width of 375, xBase = 249.
			double xBase = parentWidth - rightMargin - 111;

			
			// Sum of item heights and gaps in the column; with font sizes 16 and 10 it is
			// 16+8+10+18+16+20+25.5+0+6 = 119.5, so the column starts 59.75 above the watch
			// centre.
			double contentsHeight = mLastDataButton.FontSize + 8 + mLastDataLabel.FontSize + 18 + 16 + 20 + 25.5 + 0 + 6;
			double itemsTop = WatchBounds.Center.Y - contentsHeight / 2;

			// Graph is flush with the right edge, its bottom 98 above the watch centre.
			Rectangle graphRect = new Rectangle (parentWidth - 190, WatchBounds.Center.Y - 98 - 120, 190, 120);
			FindElement (mGraph).Bounds = graphRect;

			Rectangle lastDataBounds = new Rectangle (xBase, itemsTop, 111, mLastDataButton.FontSize + 10);
			FindElement (mLastDataButton).Bounds = lastDataBounds;

			// The offsets net to −2, so the date label starts 2 above the last-data button's
			// bottom (a 26-high button at top T puts the label at T + 24).
			Rectangle dateLabelBounds = new Rectangle (xBase, lastDataBounds.Bottom - 5 + 8 - 5, 111, mLastDataLabel.FontSize + 0);
			FindElement (mLastDataLabel).Bounds = dateLabelBounds;

			// The all-data button starts 13 below the label's bottom.
			Rectangle allDataButtonBounds = new Rectangle (xBase, dateLabelBounds.Bottom + 18 - 5, 111, mAllDataButton.FontSize + 10);
			FindElement (mAllDataButton).Bounds = allDataButtonBounds;

			// The import button starts 15 below the all-data button's bottom and is 112 wide, one
			// more than the column.
			Rectangle logImportBounds = new Rectangle (xBase, allDataButtonBounds.Bottom - 5 + 20, 112, 25.5);
			FindElement (mLogImportButton).Bounds = logImportBounds;
		}



	
		#region Card event handler
		public override void OnAppearingStarted (bool isPageTransition = false)
		{
			base.OnAppearingStarted (isPageTransition);

			// The transfer-completed handler is removed when the card disappears, so an overlay
			// still present on return would never close; it is torn down here.
			lock (this)
			{
				if (mLogImportOverlay != null)
					OnLogImportCompleted ();
			}

			if (isPageTransition)
			{
				// On returning by page transition the watch view goes back to the stopwatch menu;
				// if the card has appeared before, its views are snapped to full opacity.
				CardNavigation.WatchView.ChangeCasioMenuMode (WatchView.WatchMode.CasioMenu_StopWatchTop);
				if (mIsConnectedAnimInitialized)
				{
					PrepareFadeInViews ();
					OnTransitionAnimationFinished (true);
				}
			}

			// Uses App.Model.IsConnected, not the watch-type check behind IsConnected.
			if (!App.Model.IsConnected)
				CardNavigation.WatchView.AdjustBatteryLevel (WatchConstants.BatteryLevel.Empty);

			
			UpdateContents ();

			if (mIsFirstTime && App.Model.LastKindOfConnection != KindOfConnection.Demo)
			{
				var adobe = Adobe.AdobeMobileAnalytics.Instance;
				Dictionary<string, string> content_access = null;
				// Before the first appearance finishes, the two context keys are sent with empty
				// values; afterwards the state is tracked with a null dictionary.
				if (!mIsConnectedAnimInitialized)
				{
					
					content_access = new Dictionary<string, string> ();
					content_access.Add ("stopwatch_mode", "");
					content_access.Add ("speedmeter", "");
				}
				adobe.TrackState (Adobe.AdobeTrackState.CONTENT_ACCESS, content_access);

				mIsFirstTime = false;
			}

			
			
		}

		public override void OnAppearingFinished ()
		{
			base.OnAppearingFinished ();
			// From here on, connect animations use the shorter 400 ms fade.
			mIsConnectedAnimInitialized = true;

			mHomePage.ShowWalkthroughPage (this);
		}

		public override void OnDisappearingStarted (bool isPageTransition = false)
		{
			base.OnDisappearingStarted (isPageTransition);

			
			
			// Leaving the card drops the pending manual-import subscription; its overlay stays
			// until the next OnAppearingStarted clears it.
			CloseDialog ();
			
			var watchDataManager_ = WatchDataManager.Instance;
			watchDataManager_.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;
		}
		#endregion

		#region Log import 
		/// <summary>
		/// Loads the newest log into the label and graph; does nothing when the provider returns no
		/// watch.
		/// </summary>
		private void UpdateContents ()
		{
			var iWatch = mWatchProvider.GetWatch ();
			if (iWatch != null)
			{
				mLastDataButton.IsActive = HasLogData;

				if (HasLogData)
				{
					var logs = StopwatchLogs;
					var data = logs[logs.Count - 1];
					mLastDataLabel.Text = data.DateDescription;
					mLastDataButton.Opacity = 1;
					mLastDataLabel.Opacity = 1;

					List<long> splitTimeList = new List<long>();
					foreach (TimeSpan split in data.SplitTimeList)
					{
						// TimeSpan to whole milliseconds, rounded down: 1234.56 ms becomes 1234.
						splitTimeList.Add((long)Math.Floor(split.TotalMilliseconds));
					}
					mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData () {
						TargetTime = (long)Math.Floor (data.TargetTime.TotalMilliseconds),
						Distance = (long)Math.Floor (data.Distance),
						SplitTimeList = splitTimeList
					};
				}
				else
				{
					// Hidden by opacity instead of removal, so the layout of the other controls
					// does not shift.
					mLastDataButton.Opacity = 0;
					mLastDataLabel.Opacity = 0;
					mGraph.Data = new CasioStopwatchGraphView.StopwatchGraphData () {
						TargetTime = 0,
						Distance = 0,
						SplitTimeList = new List<long> ()
					};
				}
			}
		}

		/// <summary>
		/// Graph, all-data and import buttons are always faded in; the last-data pair only when
		/// logs exist, matching the fade-out list below.
		/// </summary>
		void PrepareFadeInViews ()
		{
			mFadingInViews.Clear ();
			mFadingInViews.Add (mGraph);
			if (HasLogData)
			{
				mFadingInViews.Add (mLastDataButton);
				mFadingInViews.Add (mLastDataLabel);
			}
			mFadingInViews.Add (mAllDataButton);
			mFadingInViews.Add (mLogImportButton);
		}

		public override void InitTransitionAnimations (bool willAppear, bool aAnimate)
		{
			base.InitTransitionAnimations (willAppear, aAnimate);
			double fadedLevel = IsConnected ? 1.0 : 0.5;

			if (willAppear)
			{
				var duration = SwipeAnimDuration;
				CardNavigation.WatchView.Prepare4Transition (WatchView.WatchMode.CasioMenu_StopWatchTop);
				// The end value is 400.0 / duration, about 0.667 with the 600 ms swipe.
				var cardAnimWatchFrame = new CardAnimation (0, 400.0 / duration,
					(double value) => {
						CardNavigation.WatchView.FadeCasioMenuMode (WatchView.WatchMode.CasioMenu_StopWatchTop, value);
					});
				AddPageCardAnimation (cardAnimWatchFrame);

				PrepareFadeInViews ();

				var fadeInAnim = new CardAnimation (0, 400.0 / duration,
					(double value) => {
						foreach (View view in mFadingInViews)
						{
							view.Opacity = value;
						}
					});
				AddPageCardAnimation (fadeInAnim);
			}
			else
			{
				mFadingOutViews.Clear ();
				mFadingOutViews.Add (mGraph);
				if (HasLogData)
				{
					mFadingOutViews.Add (mLastDataButton);
					mFadingOutViews.Add (mLastDataLabel);
				}
				mFadingOutViews.Add (mAllDataButton);
				mFadingOutViews.Add (mLogImportButton);
				// Runs from full opacity (1) down to 0 over the whole span.
				var fadeOutAnim = new CardAnimation (0, 1,
					(double value) => {
						foreach (View view in mFadingOutViews)
						{
							view.Opacity = value;
						}
					},
					1, 0);
				AddPageCardAnimation (fadeOutAnim);
			}
		}

		public override void OnTransitionAnimationFinished (bool willAppear)
		{
			base.OnTransitionAnimationFinished (willAppear);
			if (willAppear)
			{
				double fadedLevel = IsConnected ? 1.0 : 0.5;
				CardNavigation.WatchView.ChangeCasioMenuMode (WatchView.WatchMode.CasioMenu_StopWatchTop);
				// Forcing opacity 1 and clearing the list leaves OnConnectedAnimationCompleted
				// nothing to touch afterwards.
				foreach (View view in mFadingInViews)
				{
					view.Opacity = 1;
				}
				mFadingInViews.Clear ();
			}
		}
		#endregion

		#region Connect animation
		/// <summary>
		/// 1200 ms for the first connect fade, then PAGE_SHOW_ANIM_DURATION (400 ms).
		/// </summary>
		internal uint ConnectedAnimDuration
		{
			get
			{
				if (mIsConnectedAnimInitialized)
					return PAGE_SHOW_ANIM_DURATION;
				else
					return 1200;
			}
		}

		/// <summary>
		/// Adds a fade-in child to the caller's Animation; finish is ConnectedAnimDuration /
		/// duration, so 1200 in a 2400 ms animation fades over its first half. Views are set to 0
		/// first so they don't show before the fade starts.
		/// </summary>
		internal void PrepareConnectedAnimation (Animation animations, uint duration)
		{
			PrepareFadeInViews ();
			foreach (View view in mFadingInViews)
			{
				view.Opacity = 0;
			}

			double begin = 0;
			double finish = (double)ConnectedAnimDuration / (double)duration;
			animations.Add (begin, finish,
				new Animation (
					(double value) => {
						foreach (View view in mFadingInViews)
						{
							view.Opacity = value;
						}
					},
					0, 1));
			if (!mIsConnectedAnimInitialized)
				mIsConnectedAnimInitialized = true;
		}

		/// <summary>
		/// Snaps any views still in the fade-in list to full opacity.
		/// </summary>
		internal void OnConnectedAnimationCompleted ()
		{
			foreach (View view in mFadingInViews)
			{
				view.Opacity = 1;
			}
		}
		#endregion

		
		void MLastDataButton_Clicked (object sender, EventArgs e)
		{
			
			var adobe = Adobe.AdobeMobileAnalytics.Instance;
			adobe.ActionLastData ();

			// The button is only hidden by opacity when there are no logs, so clicks are guarded
			// here; the newest (last) log is opened.
			if (HasLogData)
			{
				var logs = StopwatchLogs;
				var data = logs[logs.Count - 1];

				StopwatchPage stopwatchPage = StopwatchPage.Create (mHomePage.Watch, data);

				mHomePage.Navigation.Push (stopwatchPage, AppModel.CreateBackgroundView (true));
			}
		}

		void MAllDataButton_Clicked (object sender, EventArgs e)
		{
			
			var adobe = Adobe.AdobeMobileAnalytics.Instance;
			adobe.ActionAllData ();

			StopwatchLogListPage stopwatch = new StopwatchLogListPage (mWatchProvider.GetWatch ());

			// Pushed through CardNavigation.Owner rather than mHomePage like the last-data page.
			CardNavigation.Owner.Navigation.Push (stopwatch, AppModel.CreateBackgroundView (true));
		}

		void MLogImportButton_Clicked (object sender, EventArgs e)
		{
			
			var adobe = Adobe.AdobeMobileAnalytics.Instance;
			adobe.ActionLogImport ();

			ImportLog ();
		}

		/// <summary>
		/// A non-null overlay means an import is running, so repeat taps are ignored. When
		/// connected, the handler is subscribed before the transfer starts; when not, any open
		/// guidance dialog is replaced by a new one.
		/// </summary>
		private void ImportLog ()
		{
			lock (this)
			{
				if (mLogImportOverlay == null)
				{
					if (IsConnected)
					{
						mIsManualLogImport = true;
						mLogImportOverlay = new LoadingOverlay ();
						mHomePage.Navigation.ShowOverlay (mLogImportOverlay);
						if (App.Model.IsDemoMode)
						{
							// The callback returns false, so the timer fires once.
							Device.StartTimer (TimeSpan.FromMilliseconds (2000), OnWatchDataTransmitCompletedForDemo);
						}
						else
						{
							ConnectingWatch cWatch = mWatchProvider.GetWatch () as ConnectingWatch;

							var watchDataManager_ = WatchDataManager.Instance;
							watchDataManager_.OnWatchDataTransmitCompleted += Manager_OnWatchDataTransmitCompleted;
							watchDataManager_.StartWatchDataTransmit (cWatch.Identifier, WatchData.StopWatch);
						}
					}
					else
					{
						CloseDialog ();
						mGuidanceDialog = new ConnectionGuidanceDialogQXR500 ();
						mGuidanceDialog.CloseButtonClicked += MGuidanceDialog_CloseButtonClicked;
						mHomePage.Navigation.ShowOverlay (mGuidanceDialog);
					}
				}
			}
		}



		/// <summary>
		/// Unsubscribes first so each StartWatchDataTransmit yields a single processing pass.
		/// </summary>
		private void Manager_OnWatchDataTransmitCompleted (object sender, OnWatchDataTransmitCompletedEventArgs e)
		{
			var watchDataManager_ = WatchDataManager.Instance;
			watchDataManager_.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

			WatchDataTransmitCompleted (sender, e);
		}

		/// <summary>
		/// Shared by manual and watch-started transfers; with no overlay there is nothing to report
		/// to, so the result is dropped.
		/// </summary>
		private void WatchDataTransmitCompleted (object sender, OnWatchDataTransmitCompletedEventArgs e)
		{
			lock (this)
			{
				if (mLogImportOverlay == null)
				{
					
					return;
				}
			}

			if (e.Success)
			{
				var data = new WatchDataForLapMultiRecord (e.Value);
				if (data.ValidData)
				{
					string iWatchId = mWatchProvider.GetWatch ().Identifier;
					var settings = AppSettings.Instance;
					var records = data.RecordList;
					if (records.Count > 0)
					{
						// Starts as "no new data" and becomes "data imported" only when at least
						// one log is written.
						mLogImportOverlay.CompletionMessage = Resx.AppResources.there_is_no_new_data; 

						foreach (WatchDataForSplit.Record splitRecord in records)
						{
							long resultId = 0; 

							
							// Total time of the watch record as the sum of its laps, e.g. 30000 +
							// 31000 = 61000 ms.
							long watchLogTimeInMills = splitRecord.SplitList.Sum (sle => sle.LapTimeInMills);

							
							var logArray = settings.GetStopwatchLog (iWatchId);
							// Matches a saved log by start date; only the first match is
							// considered.
							var savedLog = logArray.FirstOrDefault (element => element.DateTime == splitRecord.StartDate);

							bool dataHasAlreadyImported = false;
							bool updateOnSavedLog = false;
							if (savedLog != null) 
							{
								
								// The saved log's last split is its total; an empty list counts as
								// 0. With 61000 saved, a 61000 record is skipped and a 90000
								// record updates the saved log.
								long savedLogTimeInMills = (savedLog.SplitTimeList.Count == 0) ? 0 : (long)savedLog.SplitTimeList.Last ().TotalMilliseconds;
								if (watchLogTimeInMills <= savedLogTimeInMills)
								{
									
									dataHasAlreadyImported = true;
								}
								else
								{
									
									resultId = savedLog.LogIdentifier;
									updateOnSavedLog = true;
								}
							}

							if (!dataHasAlreadyImported) 
							{
								
								List<AppSettings.StopwatchLog> watchLogArray = new List<AppSettings.StopwatchLog> ();
								if (!updateOnSavedLog)
								{
									
									// A new log is created and re-fetched by its id for filling
									// in.
									resultId = settings.AddStopwatchLog (iWatchId, splitRecord.StartDate, isValidData: true);

									
									watchLogArray = settings.GetStopwatchLog (iWatchId, resultId);
								}
								else
								{
									watchLogArray.Add (savedLog);
								}

								
								// Writes only when exactly one log came back; otherwise the record
								// is skipped and the message is left as is.
								if (watchLogArray.Count () == 1)
								{
									
									AppSettings.StopwatchLog watchLog = watchLogArray.First ();
									// Distance, unit and target come from the watch's current
									// settings, not from the record.
									watchLog.Distance = settings.GetDistance (iWatchId);
									watchLog.DistanceUnit = settings.GetDistanceUnit (iWatchId);
									watchLog.TargetTime = settings.GetTargetTime (iWatchId);
									watchLog.Title = watchLog.DateDescription;
									// Cleared and rebuilt so an updated log gets the watch's full
									// split list instead of appended entries.
									watchLog.SplitTimeList.Clear ();
									foreach (WatchDataForSplit.Record.Split item in splitRecord.SplitList)
									{
										TimeSpan split = TimeSpan.FromMilliseconds (item.SplitTimeInMills);
										watchLog.SplitTimeList.Add (split);
									}

									
									settings.UpdateStopWatchLog (watchLog);

									mLogImportOverlay.CompletionMessage = Resx.AppResources.data_imported; 
								}
							}
						}
					}
					else
					{
						mLogImportOverlay.CompletionMessage = Resx.AppResources.no_data; 
					}
				}
				else
				{
					mLogImportOverlay.CompletionMessage = Resx.AppResources.no_data; 
				}
			}
			else
			{
				mLogImportOverlay.CompletionMessage = Resx.AppResources.data_transfer_failed; 
			}

			// Hides the overlay with the message shown, then refreshes the card and resets import
			// state.
			mLogImportOverlay.RequestHide (() => {
				UpdateContents (); 
				OnLogImportCompleted ();
			}, true);
		}

		/// <summary>
		/// For transfers the watch starts; opens an overlay only when no manual import is running
		/// and none is shown.
		/// </summary>
		public void OnWatchDataTransmitStartedForWatchEvent (object sender, OnWatchDataTransmitStartedEventArgs e)
		{
			



			lock (this)
			{
				if (!mIsManualLogImport && mLogImportOverlay == null)
				{
					mLogImportOverlay = new LoadingOverlay ();
					mHomePage.Navigation.ShowOverlay (mLogImportOverlay);
				}
			}
		}

		public void OnWatchDataTransmitCompletedForWatchEvent (object sender, OnWatchDataTransmitCompletedEventArgs e)
		{
			


			// Manual imports are handled through Manager_OnWatchDataTransmitCompleted, so they are
			// skipped here.
			if (!mIsManualLogImport)
			{
				WatchDataTransmitCompleted (sender, e);
			}
		}

		#region For Demo
		/// <summary>
		/// The demo import writes no data; it only shows the "done" message and closes the overlay.
		/// Returning false stops the timer.
		/// </summary>
		bool OnWatchDataTransmitCompletedForDemo ()
		{
			lock (this)
			{
				if (mLogImportOverlay != null)
				{
					mLogImportOverlay.CompletionMessage = Resx.AppResources.done; 
					mLogImportOverlay.RequestHide (() => {
						UpdateContents (); 
						OnLogImportCompleted ();
					}, true);
				}
			}

			return false;
		}
		#endregion

		/// <summary>
		/// Does nothing without an overlay; removing the handler is harmless when it was never
		/// added. The manual flag is cleared so watch-started transfers are handled again.
		/// </summary>
		private void OnLogImportCompleted ()
		{
			if (mLogImportOverlay != null)
			{
				var watchDataManager_ = WatchDataManager.Instance;
				
				watchDataManager_.OnWatchDataTransmitCompleted -= Manager_OnWatchDataTransmitCompleted;

				mHomePage.Navigation.HideOverlay (mLogImportOverlay);
				mLogImportOverlay = null;
				
				mIsManualLogImport = false;
			}
		}
		#endregion
	}
}
