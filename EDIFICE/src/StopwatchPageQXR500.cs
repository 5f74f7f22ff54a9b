/*
 * Shows the saved detail of one stopwatch log. At the top is a label with the fastest lap or the
 * target time. Beside it is a panel with total time, lap count and distance, and below both are a
 * graph and list of split times and a footer with split-toggle, all-data and CSV-share buttons.
 * The constructor builds the navigation bar and layout, but nothing is filled from the log until
 * OnAppearingStarted wires the handlers and calls UpdateData; OnDisappearingFinished unhooks them
 * again. Scroll events from the graph view drive footer show and hide animations, coordinated
 * through mFooterVisible and mFooterAnimationName. Wherever split times are read, the demo-mode
 * list wins over the real list whenever it is non-null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;
using CasioUIKit = CASIO_UI_Kit;

namespace EDIFICE
{

    /// <summary>QXシリーズ ストップウォッチ記録詳細画面</summary>
	class StopwatchPageQXR500 : StopwatchPage
    {
		#region constants
		/// <summary>
		/// Height of the footer bar, and also the TranslationY offset that moves it fully below the
		/// bottom edge when hidden.
		/// </summary>
		private const double FOOTER_HEIGHT = 44;
		/// <summary>
		/// Width reserved on each side of the navigation title, so the title gets the content width
		/// minus 88.
		/// </summary>
		private const double NAV_BAR_BUTTON_WIDTH = 44;

		/// <summary>
		/// Row separator for the shared CSV text; a fixed "\n" whatever the platform.
		/// </summary>
		private const string LF = "\n";
		#endregion // constants

		#region variables
        /// <summary>
        /// A null watch makes OnAppearingStarted return before wiring handlers or filling data;
        /// UpdateData reads its Identifier to pick the distance unit.
        /// </summary>
        private IWatch mWatch;
		private AppSettings.StopwatchLog mStopwatchLog;
		/// <summary>
		/// Fixed culture so counts, dates and times in the title, info panel and CSV do not change
		/// with the device locale; static so the nested views can use it too.
		/// </summary>
		private static readonly System.Globalization.CultureInfo CULTUREINFO_US = new System.Globalization.CultureInfo("en-US");
		private CasioCompoundControl mRightNavigationButton;
		private NavigationTitle mNavigationTitle;
		private ColoredTimeLabel mTargetTimeLabel;
		private InfoView mInfoView;
		private CasioStopwatchGraphView mStopwatchGraphView;
		private FooterControl mFooterControl;

		// アニメーション用
		private Animation mFooterAnimations = new Animation();
		/// <summary>
		/// Name of the footer animation that is running, or null; used to abort it before starting
		/// another and to recognise it in OnAnimationAborted.
		/// </summary>
		private string mFooterAnimationName;

		/// <summary>
		/// Target state of the footer, set when an animation starts rather than when it ends, so
		/// repeated scroll events in the same direction return early.
		/// </summary>
		private bool mFooterVisible = false;

		/// <summary>
		/// Static, so it is shared by every instance of this page; it is only read here, and it
		/// decides both the graph's DisplayType and what mTargetTimeLabel shows.
		/// </summary>
		private static CasioStopwatchGraphView.StopwatchGraphDisplayType mCurrentDisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;
        #endregion // variables

		protected override string ScreenNameForAnalytics
		{
			// Screen name reported to analytics for this page.
			get { return ScreenNameResources.sr_stw_log_detail; }
		}

        #region constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StopwatchPageQXR500(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog)
		{
			// Only stores the inputs and builds the views; the log's data reaches the views later,
			// in OnAppearingStarted.
			mWatch = aWatch;
			mStopwatchLog = aStopwatchLog;

			// ナビゲーションバー
			InitNavigationBar();
			// レイアウト生成
			InitLayout();
		}
		#endregion // constructors

		#region override methods
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			// Without a watch, no handlers are attached and the views keep their empty initial
			// content.
			if (mWatch == null) return;

			// Footer
			mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
			// Each handler is removed before it is added, so appearing several times never
			// attaches a handler twice.
			mFooterControl.SplitButton.Clicked += MFooterSplitButton_Clicked;
			mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
			mFooterControl.AllDataButton.Clicked += MFooterAllDataButton_Clicked;
			mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;
			mFooterControl.CsvButton.Clicked += MFooterCsvButton_Clicked;

			// 操作
			mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;
			// Scrolling the list up shows the footer and scrolling down hides it, through
			// OnStopwatchListScrolled.
			mStopwatchGraphView.OnStopwatchListScrolled += OnStopwatchListScrolled;

			// 内容再生成
			mNavigationTitle.Title = mStopwatchLog.Title;
			mNavigationTitle.DateTime = StopwatchLogDateTime();
			mNavigationTitle.UpdateContent();

			// UpdateData overwrites DisplayType with mCurrentDisplayType at its end; with the
			// shown code both values are FastestLap.
			mStopwatchGraphView.DisplayType= CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;
			UpdateData();
		}

		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();
		}

		protected override void OnDisappearingStarted()
		{
			base.OnDisappearingStarted();
        }

		/// <summary>
		/// Detaches the four handlers that OnAppearingStarted attached, so a hidden page no longer
		/// reacts to scrolls or footer taps; the edit button's handler stays attached.
		/// </summary>
		protected override void OnDisappearingFinished()
		{
			mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;
			mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
			mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
			mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;

			base.OnDisappearingFinished();
		}

		#endregion // override methods

		#region private methods

		/// <summary>
		/// Stacks the views from the top: the target label at y 16, the right-aligned info panel 47
		/// high, the graph filling the rest, and the footer pinned to the bottom over the graph.
		/// </summary>
		private void InitLayout()
		{
			var dependencyUtils = DependencyService.Get<IDependencyUtils>();
			var theme = App.Model.AppTheme();
			var width = App.Model.Navigation.ContentsArea.Width;
			var height = App.Model.Navigation.ContentsArea.Height;
			var topY = 0.0;

			// 目標時間設定
			var targetHeight = dependencyUtils.GetHeight2(new CasioUIKit.CasioLabel { DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM, FontSize = 25 }, -1);
			var targetDescent = dependencyUtils.GetFontMetricsDescent(CasioLabel.HELVETICA_NEUE_MEDIUM, 25);
			var targetTimeViewHeight = 23;
			double targetY = topY + 16;
			mTargetTimeLabel = new ColoredTimeLabel
			{
				DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
				FontSize = 25,
				HeadColor = Color.FromRgb(54, 57, 63),
				TailColor = Color.White
			};

			AbsoluteLayout.SetLayoutFlags(mTargetTimeLabel, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(mTargetTimeLabel, new Rectangle(15, targetY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			// 8 + 23 + 16 = 47, so topY becomes 47 and the graph starts right below the info
			// panel.
			var infoAreaHeight = 8 + targetTimeViewHeight + 16;
			mInfoView = new InfoView { Margin = new Thickness(0, 0, 15, 0) };
			// An X-proportional x of 1 right-aligns the panel, and its 15 right margin keeps it
			// off the edge.
			AbsoluteLayout.SetLayoutFlags(mInfoView, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mInfoView, new Rectangle(1, topY, AbsoluteLayout.AutoSize, infoAreaHeight));
			// Width -1 is passed on; only the height matters to InfoView's layout.
			mInfoView.LayoutContent(-1, infoAreaHeight);
			topY += infoAreaHeight;

			// The graph takes what remains after the info panel, the status bar and the navigation
			// bar.
			var graphHeight = height - topY - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
			mStopwatchGraphView = new CasioStopwatchGraphView(true)
			{
				TimeDisplayType = CasioUIKit.CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY,
				WidthRequest = width,
				HeightRequest = graphHeight
			};
			// Width-proportional width 1 makes the graph span the full layout width.
			AbsoluteLayout.SetLayoutFlags(mStopwatchGraphView, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(mStopwatchGraphView, new Rectangle(0, topY, 1, graphHeight));

			mFooterControl = new FooterControl(App.Model.IsDemoMode)
			{
				BackgroundColor = Color.FromRgba(0, 0, 0, 0.8),
				IsSplit = false
			};
			// Buttons are placed using the absolute content width; PositionProportional with y 1
			// then pins the footer to the bottom edge.
			mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, FOOTER_HEIGHT);
			AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1, 1, FOOTER_HEIGHT));

			// The non-animated path sets TranslationY to 0 and mFooterVisible to true, so the
			// footer starts visible.
			ShowFooterAnimation(false);

			// Children later in the list draw on top, so the footer covers the bottom of the
			// graph, and the label and info panel sit over its top.
			var rootLayout = new AbsoluteLayout
			{
				WidthRequest = App.Model.Navigation.ContentsArea.Width,
				Children =
				{
					mStopwatchGraphView, mTargetTimeLabel,mInfoView, mFooterControl,
					}
			};
			Content = rootLayout;
		}

		/// <summary>
		/// 編集ボタンがクリックされた
		/// </summary>
		private void MEditButton_Clicked(object sender, EventArgs e)
		{
			// 編集画面へ
			var stopwatchEditPage = new StopwatchEditPageQXR500(mWatch, mStopwatchLog);
			// Opens the edit page with the same watch and log objects; when this page appears
			// again, OnAppearingStarted rereads the log.
			Navigation.Push(stopwatchEditPage);
		}

		/// <summary>
		/// スプリットボタンがクリックされた
		/// </summary>
		private void MFooterSplitButton_Clicked(object sender, EventArgs e)
		{
			// The IsSplit setter swaps the on/off images, and the graph switches between SPLIT and
			// LAP_ONLY time display to match.
			var isSplit = mFooterControl.IsSplit;
			mFooterControl.IsSplit = !isSplit;
			mStopwatchGraphView.TimeDisplayType = mFooterControl.IsSplit ? CasioStopwatchGraphView.StopwatchTimeDisplayType.SPLIT
																		 : CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY;
		}

		/// <summary>
		/// 全データボタンがクリックされた
		/// </summary>
		private void MFooterAllDataButton_Clicked(object sender, EventArgs e)
		{
			// The all-data page receives only the log, not the watch.
			var stopwatchAllDataPage = new StopwatchAllDataPage(mStopwatchLog);
			Navigation.Push(stopwatchAllDataPage);
		}

		/// <summary>
		/// CSVボタンがクリックされた
		/// </summary>
		private void MFooterCsvButton_Clicked(object sender, EventArgs e)
		{
			var dependencyUtils = DependencyService.Get<IDependencyUtils>();

			var subject = AppResources.share;

			// Opens the platform share sheet with a localised subject and the CSV text built from
			// the current log.
			dependencyUtils.LunchShare(subject, ConvertSharedTextForTargetTime(mStopwatchLog));
		}

		/// <summary>
		/// スプリットタイム一覧がスクロールされた
		/// </summary>
		private void OnStopwatchListScrolled(bool scrollToUp)
		{
			// Both directions animate; a repeat in the same direction is a no-op because of the
			// mFooterVisible guards.
			if (scrollToUp)
			{
				ShowFooterAnimation(true);
			}
			else
			{
				HideFooterAnimation(true);
			}
		}

		// ナビゲーションバー設定
		protected void InitNavigationBar()
		{
			// If a button already exists, it is popped from the bar and its handler removed before
			// a new one is made, so repeated calls leave no duplicate views or handlers.
			if (mRightNavigationButton != null)
			{
				NavigationBar.PopRightView();
				mRightNavigationButton.Clicked -= MEditButton_Clicked;
				mRightNavigationButton = null;
			}
			// Always true after the block above, so a fresh button is always created and pushed.
			if (mRightNavigationButton == null)
			{
				mRightNavigationButton = new CasioCompoundControl
				{
					AutomationId = "ATButton_NavigationRight",
					Margin = new Thickness(0, 0, 15, 0),
					Children =
					{
						new CasioLabel
						{
							AutomationId = "ATLabel_NavigationRight",
							DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
							Text = AppResources.edit_a,
							FontSize = 17,
							TextColor = Color.White
						}
					}
				};
				// Attached here rather than in OnAppearingStarted, so this handler survives the
				// page disappearing.
				mRightNavigationButton.Clicked += MEditButton_Clicked;
				NavigationBar.PushRightView(mRightNavigationButton);
			}

			// タイトル
			if (mNavigationTitle != null)
			{
				// Same replace-then-create pattern as the right button.
				NavigationBar.PopTitleView();
				mNavigationTitle = null;
			}
			if (mNavigationTitle == null)
			{
				mNavigationTitle = new NavigationTitle();
				// At this point Title is null and DateTime is the creation time;
				// OnAppearingStarted sets the log's values and updates again.
				mNavigationTitle.UpdateContent();
				NavigationBar.PushTitleView(mNavigationTitle);
				AbsoluteLayout.SetLayoutFlags(mNavigationTitle, AbsoluteLayoutFlags.PositionProportional);
				// Content width minus 44 on each side, centred by the 0.5, 0.5 proportional
				// position.
				var titleViewWidth = App.Model.Navigation.ContentsArea.Width - (NAV_BAR_BUTTON_WIDTH * 2);
				AbsoluteLayout.SetLayoutBounds(mNavigationTitle, new Rectangle(0.5, 0.5, titleViewWidth, AbsoluteLayout.AutoSize));
			}
		}

		// データ更新
		private void UpdateData()
		{
			var targetTime = mStopwatchLog.TargetTime;
			var distance = mStopwatchLog.Distance;

			var splitTimeList = new List<long>();

			// Even an empty demo list takes precedence over the real list, because only null is
			// checked.
			var source = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;

			if (source != null)
			{
				foreach (var splitTime in source)
				{
					// Casting the double to long truncates the fraction, e.g. 1234.56 ms becomes
					// 1234.
					var splitTimInMsec = (long)splitTime.TotalMilliseconds;
					splitTimeList.Add(splitTimInMsec);
				}
			}

			// The target time is narrowed to int milliseconds, so its range ends at int.MaxValue
			// ms, about 24.8 days; the distance is scaled by 1000 and truncated, e.g. 5.2505
			// becomes 5250.
			mStopwatchGraphView.Data = new CasioStopwatchGraphView.StopwatchGraphData
			{
				TargetTime = (int)targetTime.TotalMilliseconds,
				Distance = (long)(distance * 1000),
				SplitTimeList = splitTimeList
			};

			// 目標時間と距離
			UpdateTargetTime();

			// StopWatch
			mInfoView.Time = mStopwatchLog.TotalTime;
			mInfoView.Distance = mStopwatchLog.Distance;
			var appSettings = AppSettings.Instance;
			// The unit is stored per watch identifier; mWatch is non-null here because
			// OnAppearingStarted returned early otherwise.
			mInfoView.DistanceUnit = appSettings.GetDistanceUnit(mWatch.Identifier);
			mInfoView.Lap = mStopwatchLog.TotalLapCount;
			// Re-runs the info panel layout so positions follow the new text widths.
			mInfoView.UpdateContent();

			// Set last, after the data it presents has been assigned.
			mStopwatchGraphView.DisplayType = mCurrentDisplayType;
		}

		// 目標時間更新
		private void UpdateTargetTime()
		{
			// Finds the shortest lap as the smallest gap between consecutive splits. Splits 60 s,
			// 125 s and 180 s give laps of 60, 65 and 55 s, so 55 s is shown. A null or empty list
			// leaves 0, shown as zero time.
			var source = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;

			long distance = 0;

			if (source != null && source.Count > 0)
			{
				// The previous split starts at zero, so the first lap equals the first split,
				// which is also the starting minimum.
				var timeSpanPrev = new TimeSpan();
				distance = source[0].Ticks;
				foreach (var splitTime in source)
				{
					var diff = splitTime - timeSpanPrev;
					distance = Math.Min(distance, diff.Ticks);
					timeSpanPrev = splitTime;
				}
			}

			// The label shows the best lap only in FastestLap mode; in any other mode it shows
			// the log's target time.
			mTargetTimeLabel.Time = mCurrentDisplayType == CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap ? new TimeSpan(distance) : mStopwatchLog.TargetTime;
		}

		/// <summary>
		/// 共有用文字列作成
		/// </summary>
		/// <param name="aStopwatchLog">ストップウォッチのログ情報</param>
		private string ConvertSharedTextForTargetTime(AppSettings.StopwatchLog aStopwatchLog)
		{
			// Builds the CSV body: Title, Date, and Total time rows, then a header and one row per
			// lap when splits exist.
			var text = new StringBuilder();

			text.AppendFormat("Title,{0}{1}", aStopwatchLog.Title, LF);

			// The date format ends in a comma, so the date and the time become two separate CSV
			// fields on the Date row.
			var dateTime = aStopwatchLog.DateTime;

			//日付取得

			text.AppendFormat("Date,{0}{1}{2}", dateTime.ToString("yyyy/MM/dd,", CULTUREINFO_US), dateTime.ToString("HH:mm:ss", CULTUREINFO_US), LF);

			//経過時間取得
			text.AppendFormat("Total time,{0}{1}", InfoView.CreateTimeString(aStopwatchLog.TotalTime), LF);

			// The splits come from the mStopwatchLog field rather than the parameter; at the only
			// call site they are the same object.
			var source = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;

			// With no splits, the text ends after the Total time row, with no lap header.
			if (source != null && source.Count > 0)
			{
				text.Append("Lap No.,Lap time,Split time").Append(LF);
				var count = 1;
				TimeSpan prevSplittime = new TimeSpan();

				foreach (var splitTime in source)
				{
					// Splits of 1'00.000 and 2'05.500 produce rows "1,0:01'00.000,0:01'00.000" and
					// "2,0:01'05.500,0:02'05.500".
					var lapTime = splitTime - prevSplittime;
					text.AppendFormat("{0},{1},{2}{3}"
									 , /*lapNo*/ count
									 , /*laptime*/CreateTimeString(lapTime)
									 , /*splitTime*/CreateTimeString(splitTime)
									 , LF);

					prevSplittime = splitTime;
					count++;
				}
			}

			return text.ToString();
		}

		private string CreateTimeString(TimeSpan aTime)
		{
			// Always starts with a whole hour count that folds in days, e.g. 1 day 2 h 3 min 4.5 s
			// gives "26:03'04.500" and 65.5 s gives "0:01'05.500"; unlike
			// InfoView.CreateTimeString, it never drops the hour field.
			return (aTime.Days * 24 + aTime.Hours).ToString() + aTime.ToString("\\:mm\\'ss\\.fff", CULTUREINFO_US);

		}

		/// <summary>
		/// 日時指定 取得
		/// </summary>
		private DateTime StopwatchLogDateTime()
		{
			// Returns the log's own timestamp for the navigation title.
			return mStopwatchLog.DateTime;
		}

		/// <summary>
		/// The animated path runs a 200 ms (400 / 2) slide to 0; the plain path snaps to 0 and sets
		/// the flag directly, skipping the visibility guard.
		/// </summary>
		private void ShowFooterAnimation(bool aAnimation)
		{
			if (aAnimation)
			{
				double footerYNormal = 0;
				ShowFooterAnimation(mFooterControl, (uint)(400 / 2), footerYNormal);
			}
            else
            {
				mFooterControl.TranslationY = 0;
				mFooterVisible = true;
			}
        }

		/// <summary>
		/// ボタンを表示するアニメーション
		/// </summary>
		/// <param name="aFooter"></param>
		/// <param name="aAnimLength"></param>
		/// <param name="aFinalYPos"></param>
		private void ShowFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
		{
			// Already visible or sliding in: nothing to do.
			if (mFooterVisible)
			{
				return;
			}
			// Flipped before aborting, so OnAnimationAborted snaps the old animation to the new
			// target.
			mFooterVisible = true;

			if (mFooterAnimationName != null)
			{
				AbortAnimation(mFooterAnimationName);
			}

			// The lambda scales the starting offset by v, so the footer rests at 0 when v is 0;
			// from 44, v = 0.5 puts it at 22. If a hide was cut short, it slides in from wherever
			// it stopped.
			var startX = aFooter.TranslationX;
			var startY = aFooter.TranslationY;
			Action<double> animation = (v) =>
			{
				aFooter.TranslationX = v * startX;
				aFooter.TranslationY = v * startY;
			};

			mFooterAnimations = new Animation();
			CasioAnimUtils.AddAnimation(mFooterAnimations, animation, aAnimLength, 0, aAnimLength, 1, 0, Easing.CubicOut);

			// The completion callback clears the name, so only a running animation is ever
			// aborted.
			mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null, () =>
			{
				mFooterAnimationName = null;
			});
		}

		/// <summary>
		/// Hide button.
		/// </summary>
		/// <param name="aAnimation"></param>
		private void HideFooterAnimation(bool aAnimation)
		{
			// The animated path slides down to FOOTER_HEIGHT over 200 ms; the plain path snaps
			// there and clears the flag without the guard.
			if (aAnimation)
			{
				double footerYShow = FOOTER_HEIGHT;
				HideFooterAnimation(mFooterControl, (uint)(400 / 2), footerYShow);
			}
            else
            {
				mFooterControl.TranslationY = FOOTER_HEIGHT;
				mFooterVisible = false;
			}
		}

		/// <summary>
		/// ボタンを隠すアニメーション
		/// </summary>
		/// <param name="aFooter"></param>
		/// <param name="aAnimLength">アニメーション</param>
		/// <param name="aFinalYPos"></param>
		private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
		{
			// Already hidden or sliding out: nothing to do.
			if (!mFooterVisible)
			{
				return;
			}
			// Flipped before aborting, matching the show path.
			mFooterVisible = false;

			if (mFooterAnimationName != null)
			{
				AbortAnimation(mFooterAnimationName);
			}

            Action<double> animation;
            animation = (v) =>
			{
				// Unlike the show lambda, this ignores the current offset: v 0 puts the footer at
				// 0, v 1 at 44, and v 0.5 at 22.
				aFooter.TranslationY = v * aFinalYPos;
			};

			mFooterAnimations = new Animation();
			CasioAnimUtils.AddAnimation(mFooterAnimations, animation, aAnimLength, 0, aAnimLength, 0, 1, Easing.CubicIn);

			mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null, () =>
			{
				mFooterAnimationName = null;
			});
		}

		/// <summary>
		/// When the footer animation is cut short, the footer snaps to the resting position for
		/// mFooterVisible: 0 when visible, FOOTER_HEIGHT when hidden.
		/// </summary>
		protected override void OnAnimationAborted(string name)
		{
			base.OnAnimationAborted(name);
			if (name == mFooterAnimationName)
			{
				mFooterControl.TranslationY = mFooterVisible ? 0 : FOOTER_HEIGHT;
			}
		}
#endregion // private methods

#region inner classes

        /// <summary>
        /// Footer bar with the split toggle at the left, the all-data button centred, and the CSV
        /// button at the right; LayoutContent must be called with the bar's size to place them.
        /// </summary>
        class FooterControl : AbsoluteLayout
        {
            #region constants
            #endregion // constants
            #region variables
            public CasioCompoundControl SplitButton { get; set; }
            public CasioCompoundControl AllDataButton { get; set; }
            public CasioCompoundControl CsvButton { get; set; }

            private CasioImage mSplitOnImage;
            private CasioImage mSplitOffImage;

            private bool mIsSplit = false;

            /// <summary>
            /// Shows exactly one of the two split images; both are created in the constructor, so
            /// setting this afterwards is always possible.
            /// </summary>
            public bool IsSplit
            {
                get { return mIsSplit; }
                set
                {
                    mIsSplit = value;
                    mSplitOnImage.IsVisible = mIsSplit;
                    mSplitOffImage.IsVisible = !mIsSplit;
                }
            }
            #endregion // variables

            #region constructors
            /// <summary>
            /// In demo mode the CSV button gets a demo image and is disabled, so sharing cannot
            /// start.
            /// </summary>
            public FooterControl(bool isDemoMode)
            {
                CasioTheme theme = App.Model.AppTheme();

                mSplitOnImage = new CasioImage
                {
                    Source = "qx_md1_sw_btn_spliton"
                };
                mSplitOffImage = new CasioImage
                {
                    Source = "qx_md1_sw_btn_splitoff"
                };
                SplitButton = new CasioCompoundControl
                {
                    AutomationId = "ATButton_FooterLeft",
                    Children =
                    {
                        mSplitOnImage,
                        mSplitOffImage,
                    },
                    WidthRequest = 50,
                    HeightRequest = 22,
                    ButtonClickDisablePeriod = 100
                };
                // The order of the Children.Add calls sets the drawing order; the buttons do not
                // overlap, so it has no visible effect.
                Children.Add(SplitButton);
                AllDataButton = new CasioCompoundControl
                {
                    AutomationId = "ATButton_FooterCenter",
                    Children =
                    {
                        new CasioImage
                        {
                            Source = "qx_md1_sw_btn_alldata"
                        }
                    },
                    WidthRequest = 62,
                    HeightRequest = 10
                };
                Children.Add(AllDataButton);

                CsvButton = new CasioCompoundControl
                {
                    AutomationId = "ATButton_FooterRight",
                    Children =
                    {
                        new CasioImage
                        {
                            Source = isDemoMode ? "qx_md1_sw_btn_csv_demo" : "qx_md1_sw_btn_csv"
                        }
                    },
                    WidthRequest = 20,
                    HeightRequest = 27,
                    IsEnabled = !isDemoMode
                };
                Children.Add(CsvButton);
            }
            #endregion // constructors

            #region public methods

            /// <summary>
            /// With width 375 and height 44: split at (15, 11), all-data at (156.5, 17), CSV at
            /// (340, 8.5); each button is vertically centred by its own HeightRequest.
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
            {
                var dependencyUtils = DependencyService.Get<IDependencyUtils>();

                var offsetPad = 15;


                double x = offsetPad;
                var y = (aHeight - SplitButton.HeightRequest) / 2;
                SetLayoutFlags(SplitButton, AbsoluteLayoutFlags.None);
                SetLayoutBounds(SplitButton, new Rectangle(x
                                                          , y
                                                          , SplitButton.WidthRequest
                                                          , SplitButton.HeightRequest));

                x = (aWidth - AllDataButton.WidthRequest) / 2;
                y = (aHeight - AllDataButton.HeightRequest) / 2;
                SetLayoutFlags(AllDataButton, AbsoluteLayoutFlags.None);
                SetLayoutBounds(AllDataButton, new Rectangle(x
                                                            , y
                                                            , AllDataButton.WidthRequest
                                                            , AllDataButton.HeightRequest));

                x = aWidth - CsvButton.WidthRequest - 15;
                y = (aHeight - CsvButton.HeightRequest) / 2;
                SetLayoutFlags(CsvButton, AbsoluteLayoutFlags.None);
                SetLayoutBounds(CsvButton, new Rectangle(x
                                                       , y
                                                       , CsvButton.WidthRequest
                                                       , CsvButton.HeightRequest));
            }
            #endregion // public methods
        }

#region ナビゲーションバー
        /// <summary>
        /// Two-line navigation title: the log title centred on top, with the date and time side by
        /// side on a row starting 22 below it.
        /// </summary>
        class NavigationTitle : AbsoluteLayout
		{
            #region constants
            internal const double TITLE_LEFT_MARGIN = 45;
			internal const double TITLE_RIGHT_MARGIN = 45;
            #endregion // constants
            #region variables
            public string Title { get; set; }
			/// <summary>
			/// Defaults to the creation time until OnAppearingStarted assigns the log's date.
			/// </summary>
			public DateTime DateTime { get; set; } = DateTime.Now;

			private CasioLabel mTitle;
			private CasioLabel mDate;
			private CasioLabel mTime;
			private AbsoluteLayout mDateTimeLayout;
            #endregion // variables

            #region constructors
            public NavigationTitle()
			{
				var dependencyUtils = DependencyService.Get<IDependencyUtils>();

				CasioTheme theme = App.Model.AppTheme();

				// タイトル
				mTitle = new CasioLabel
				{
					AutomationId = "ATNavigationLabel_Title",
					DesignFont = CasioLabel.TITLE,
					FontSize = 16,
					TextColor = Color.White,
					Ellipsize = CasioUIKit.CasioLabel.CasioLabelTruncate.End
				};
				Children.Add(mTitle);
				AbsoluteLayout.SetLayoutFlags(mTitle, AbsoluteLayoutFlags.XProportional);
				// An X-proportional x of 0.5 centres the title horizontally at the top.
				AbsoluteLayout.SetLayoutBounds(mTitle, new Rectangle(0.5, 0.0, AutoSize, AutoSize));

				// 日付時刻
				mDateTimeLayout = new AbsoluteLayout();
				mDate = new CasioLabel
				{
					AutomationId = "ATNavigationLabel_TitleDate",
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					FontSize = 10,
					TextColor = Color.White
				};
				mDateTimeLayout.Children.Add(mDate);
				mTime = new CasioLabel
				{
					AutomationId = "ATNavigationLabel_TitleTime",
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					FontSize = 10,
					TextColor = Color.White
				};
				mDateTimeLayout.Children.Add(mTime);
				Children.Add(mDateTimeLayout);

				var titleHeight = 22;
				AbsoluteLayout.SetLayoutFlags(mDateTimeLayout, AbsoluteLayoutFlags.XProportional);
				// Fixed 22 offset puts the date/time row under the title line.
				AbsoluteLayout.SetLayoutBounds(mDateTimeLayout, new Rectangle(0.5, titleHeight, AutoSize, AutoSize));
			}
			#endregion // constructors

			#region public methods
			/// <summary>
			/// Formats with the US culture, so the month abbreviation is English whatever the
			/// device language, then places the time 10 to the right of the date's measured width.
			/// </summary>
			public void UpdateContent()
			{
				var dependencyUtils = DependencyService.Get<IDependencyUtils>();

				mTitle.Text = Title;
				mDate.Text = DateTime.ToString("MMM.dd.yyyy", CULTUREINFO_US);
				mTime.Text = DateTime.ToString("HH:mm:ss", CULTUREINFO_US);

				var dateLeft = dependencyUtils.GetMeasureText(mDate);

				AbsoluteLayout.SetLayoutFlags(mDate, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mDate, new Rectangle(0, 0, AutoSize, AutoSize));

				AbsoluteLayout.SetLayoutFlags(mTime, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTime, new Rectangle(dateLeft + 10, 0, AutoSize, AutoSize));
            }
            #endregion // public methods
        }
        #endregion // ナビゲーションバー

        /// <summary>
        /// Info panel with a left column (total caption over the lap title and value) and a right
        /// column (time over distance), split by a slash image. Top-row labels share one baseline,
        /// lapBaseline, and bottom-row labels share lineBottom.
        /// </summary>
        class InfoView : AbsoluteLayout
		{
			#region constants
			private readonly Color TEXT_COLOR_TITLE = Color.FromRgb(123, 130, 142);
            private readonly Color TEXT_COLOR_VALUE = Color.White;
			#endregion // constants
			#region variables
			/// <summary>
			/// Shown as "00.000" until UpdateData assigns the log's total time.
			/// </summary>
			public TimeSpan Time { get; set; } = new TimeSpan(0);
			public double Distance { get; set; }
			public AppSettings.DistanceUnit DistanceUnit { get; set; }
			public int Lap { get; set; }

			private CasioLabel mTotalLabel;

			private CasioLabel mLapTitleLabel;
			private CasioLabel mLapValueLabel;

			private CasioLabel mTimeTitleLabel;
			private CasioLabel mTimeValueLabel;

			private CasioLabel mDistanceTitleLabel;
			private CasioLabel mDistanceValueLabel;

			private CasioImage mSeparatorImage;

			private double mWidth;
			private double mHeight;
			#endregion // variables

			#region constructors
			public InfoView()
			{
				CasioTheme theme = App.Model.AppTheme();

				// Total

				mTotalLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelTotal",
					FontSize = 8,
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					TextColor = TEXT_COLOR_TITLE,
					Text = AppResources.total
				};
				Children.Add(mTotalLabel);

				// Lap

				mLapTitleLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelLapTitle",
					FontSize = 9,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE,
					Text = AppResources.lap
				};
				Children.Add(mLapTitleLabel);
				mLapValueLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelLapValue",
					FontSize = 12,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE
				};
				Children.Add(mLapValueLabel);

				// Time

				mTimeTitleLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelTimeTitle",
					FontSize = 8,
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					TextColor = TEXT_COLOR_TITLE,
					Text = AppResources.time
				};
				Children.Add(mTimeTitleLabel);
				mTimeValueLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelTimeValue",
					FontSize = 10,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE
				};
				Children.Add(mTimeValueLabel);

				// Distance

				mDistanceTitleLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelDistanceTitle",
					FontSize = 8,
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					TextColor = TEXT_COLOR_TITLE,
					Text = AppResources.distance
				};
				Children.Add(mDistanceTitleLabel);
				mDistanceValueLabel = new CasioLabel
				{
					AutomationId = "ATLabel_InfoPanelDistanceValue",
					FontSize = 10,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE
				};
				Children.Add(mDistanceValueLabel);

				// Separater

				mSeparatorImage = new CasioImage
				{
					AutomationId = "ATImage_InfoPanelSeparator",
					Source = "qx_md1_sw_slash",
					WidthRequest = 12,
					HeightRequest = 19
				};
				Children.Add(mSeparatorImage);
			}
            #endregion // constructors

            #region public methods
            /// <summary>
            /// Stores the size that UpdateContent relies on; with a height of 0, lineHeight would
            /// be 0 - 16 - 8 = -24, so this must run first.
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
			{
				mWidth = aWidth;
				mHeight = aHeight;

				UpdateContent();
			}

			public void UpdateContent()
			{
				var dependencyUtils = DependencyService.Get<IDependencyUtils>();

				// With the page's height of 47: lineTop 16, lineHeight 23, lineBottom 39.
				var lineTop = 16;
				var lineHeight = mHeight - lineTop - 8;
				var lineBottom = lineTop + lineHeight;

				mLapValueLabel.Text = Lap.ToString(CULTUREINFO_US);
				mTimeValueLabel.Text = CreateTimeString(Time);
				// The distance uses "n3" in the current culture, not CULTUREINFO_US, e.g. 1234.5
				// becomes "1,234.500" in en-US, followed by the km or mi suffix.
				mDistanceValueLabel.Text = CreateDistanceString(Distance) + ((DistanceUnit == AppSettings.DistanceUnit.Km) ? AppResources.km : AppResources.mi);

				// Time

				var timeTitleHeight = dependencyUtils.GetHeight2(mTimeTitleLabel, -1);
				var timeTitleDescent = dependencyUtils.GetFontMetricsDescent(mTimeTitleLabel.DesignFont, mTimeTitleLabel.FontSize);
				// Baseline of the top row, from the time caption's top edge plus its height minus
				// its descent.
				var lapBaseline = lineTop + timeTitleHeight - timeTitleDescent;

				// Total

				var totalWidth = dependencyUtils.GetMeasureText(mTotalLabel);

				// Lap

				var lapTitleWidth = dependencyUtils.GetMeasureText(mLapTitleLabel);
				var lapValueWidth = dependencyUtils.GetMeasureText(mLapValueLabel);

				// The slash goes 4 past the wider of the total caption and "lap title + 4 + lap
				// value"; widths 30 and 20 + 4 + 10 = 34 give 38.
				var separatorX = Math.Max(totalWidth, lapTitleWidth + 4 + lapValueWidth) + 4;

				var totalHeight = dependencyUtils.GetHeight2(mTotalLabel, -1);
				var totalDescent = dependencyUtils.GetFontMetricsDescent(mTotalLabel.DesignFont, mTotalLabel.FontSize);

				double x = 0;
				// Subtracting the height and adding back the descent puts the label's baseline on
				// lapBaseline.
				var y = lapBaseline - totalHeight + totalDescent;
				AbsoluteLayout.SetLayoutFlags(mTotalLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTotalLabel, new Rectangle(x, y, AutoSize, AutoSize));

				var lapTitleHeight = dependencyUtils.GetHeight2(mLapTitleLabel, -1);
				var lapTitleDescent = dependencyUtils.GetFontMetricsDescent(mLapTitleLabel.DesignFont, mLapTitleLabel.FontSize);

				// Bottom-row labels are placed so their baselines sit on lineBottom.
				y = lineBottom - lapTitleHeight + lapTitleDescent;
				AbsoluteLayout.SetLayoutFlags(mLapTitleLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mLapTitleLabel, new Rectangle(x, y, AutoSize, AutoSize));

				var lapValueHeight = dependencyUtils.GetHeight2(mLapValueLabel, -1);
				var lapValueDescent = dependencyUtils.GetFontMetricsDescent(mLapValueLabel.DesignFont, mLapValueLabel.FontSize);

				x = lapTitleWidth + 4;
				y = lineBottom - lapValueHeight + lapValueDescent;
				AbsoluteLayout.SetLayoutFlags(mLapValueLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mLapValueLabel, new Rectangle(x, y, AutoSize, AutoSize));

				// Separator

				x = separatorX;
				// Centres the 19-high slash in the line area: 16 + (23 - 19) / 2 = 18.
				y = 16 + (lineHeight - mSeparatorImage.HeightRequest) / 2;
				AbsoluteLayout.SetLayoutFlags(mSeparatorImage, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mSeparatorImage, new Rectangle(x, y, mSeparatorImage.WidthRequest, mSeparatorImage.HeightRequest));
				// The right column starts 4 past the slash, e.g. 38 + 12 + 4 = 54.
				separatorX += mSeparatorImage.WidthRequest + 4;

				var timeTitleWidth = dependencyUtils.GetMeasureText(mTimeTitleLabel);
				// Measured on mTotalLabel, which has the same font and size as the time caption,
				// so the height is the same.
				var timeTitleLabelHeight = dependencyUtils.GetHeight2(mTotalLabel, -1);
				var timeTitleLabelDescent = dependencyUtils.GetFontMetricsDescent(mTimeTitleLabel.DesignFont, mTimeTitleLabel.FontSize);

				x = separatorX;
				y = lapBaseline - timeTitleLabelHeight + timeTitleLabelDescent;
				AbsoluteLayout.SetLayoutFlags(mTimeTitleLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTimeTitleLabel, new Rectangle(x, y, AutoSize, AutoSize));

				var timeValueWidth = dependencyUtils.GetMeasureText(mTimeValueLabel);

				x = separatorX + timeTitleWidth + 4;
				// Uses the caption's metrics, so the value's top lines up with the caption's top
				// rather than sharing its baseline.
				y = lapBaseline - timeTitleHeight + timeTitleDescent;
				AbsoluteLayout.SetLayoutFlags(mTimeValueLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mTimeValueLabel, new Rectangle(x, y, AutoSize, AutoSize));

				var distanceTitleHeight = dependencyUtils.GetHeight2(mDistanceTitleLabel, -1);
				var distanceTitleDescent = dependencyUtils.GetFontMetricsDescent(mDistanceTitleLabel.DesignFont, mDistanceTitleLabel.FontSize);
				var distanceTitleWidth = dependencyUtils.GetMeasureText(mDistanceTitleLabel);

				x = separatorX;
				y = lineBottom - distanceTitleHeight + distanceTitleDescent;
				AbsoluteLayout.SetLayoutFlags(mDistanceTitleLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mDistanceTitleLabel, new Rectangle(x, y, AutoSize, AutoSize));

				var distanceValueHeight = dependencyUtils.GetHeight2(mDistanceValueLabel, -1);
				var distanceValueDescent = dependencyUtils.GetFontMetricsDescent(mDistanceValueLabel.DesignFont, mDistanceValueLabel.FontSize);
				var distanceValueWidth = dependencyUtils.GetMeasureText(mDistanceValueLabel);

				x = separatorX + distanceTitleWidth + 4;
				y = lineBottom - distanceValueHeight + distanceValueDescent;
				AbsoluteLayout.SetLayoutFlags(mDistanceValueLabel, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(mDistanceValueLabel, new Rectangle(x, y, AutoSize, AutoSize));
			}
			#endregion // public methods

			#region private methods
			/// <summary>
			/// Drops leading fields by size: 45.2 s gives "45.200", 3 min 5.1 s gives "03'05.100",
			/// 1 h 2 min 3 s gives "1:02'03.000", and 1 day 2 h gives "26:00'00.000", with days
			/// folded into hours.
			/// </summary>
			internal static string CreateTimeString(TimeSpan aTime)
			{
				if (aTime.Days > 0)
				{
					return (aTime.Days * 24 + aTime.Hours).ToString() + aTime.ToString("\\:mm\\'ss\\.fff", CULTUREINFO_US);
				}
                else if (aTime.Hours > 0)
                {
                    return aTime.ToString("h\\:mm\\'ss\\.fff", CULTUREINFO_US);
                }
                else if (aTime.Minutes > 0)
				{
					return aTime.ToString("mm\\'ss\\.fff", CULTUREINFO_US);
				}
                else
                {
                    return aTime.ToString("ss\\.fff", CULTUREINFO_US);
                }
			}

			private string CreateDistanceString(double aDistance)
			{
				// Three decimals with group separators in the current culture.
				return aDistance.ToString("n3");
			}
			#endregion // private methods
		}
		#endregion // inner classes
	}
}
