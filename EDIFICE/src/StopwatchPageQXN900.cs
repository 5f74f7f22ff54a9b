/*
 * Shows one saved stopwatch log on a detail page: a large time label, a summary panel with lap
 * count, total time and distance, a scrolling graph of the split list, and a bottom footer with a
 * split toggle, an all-data button and a share button. The constructor builds the navigation bar
 * and the layout once. Each time the page starts appearing, it re-attaches its handlers, fills the
 * navigation title from the log and calls UpdateData, which converts the splits to milliseconds
 * for the graph and refreshes the large label and the summary panel. Scrolling the graph slides
 * the footer in or out; mFooterVisible and mFooterAnimationName are shared by the show, hide and
 * abort paths, so starting a new footer animation aborts the running one. Wherever splits are
 * read, the demo-mode list replaces the recorded list when it is not null.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using Xamarin.Forms;
using CASIO_UI_Kit;
using CASIO_Lib;

namespace EDIFICE
{
	/// <summary>
	/// ストップウォッチログ詳細表示用画面
	/// </summary>
	internal class StopwatchPageQXN900 : StopwatchPage
	{
		// 定数
		private const double FOOTER_HEIGHT = 44;
		/// <summary>
		/// Width reserved for each side button of the navigation bar; twice this is taken off the
		/// contents width to size the centred title, e.g. 375 − 44 − 44 = 287.
		/// </summary>
		private const double NAV_BAR_BUTTON_WIDTH = 44;
		/// <summary>
		/// Line separator for the shared text; a fixed "\n" makes the output the same whatever the
		/// platform's own newline is.
		/// </summary>
		private static readonly string LF = "\n";
		/// <summary>
		/// Fixed en-US culture so that date, time and number formats in the shared text and the
		/// labels do not follow the device locale; for example, the month abbreviation in the title
		/// stays in English.
		/// </summary>
		private static readonly CultureInfo CULTUREINFO_US  = new CultureInfo("en-US");
		// 変数
		private IWatch mWatch;
		/// <summary>
		/// The log being shown; every displayed value, the shared text and the pages opened from
		/// the footer and the edit button all come from this object.
		/// </summary>
		private AppSettings.StopwatchLog mStopwatchLog;
		/// <summary>
		/// Edit button in the navigation bar; it is kept so that InitNavigationBar can pop it and
		/// detach its handler before creating a new one.
		/// </summary>
		private CasioCompoundControl mRightNavigationButton;
		/// <summary>
		/// Title view showing the log title, with its date and time beneath it; its properties are
		/// set in OnAppearingStarted and only reach the labels after UpdateContent.
		/// </summary>
		private NavigationTitle mNavigationTitle;
		/// <summary>
		/// Large time label under the navigation bar; UpdateTargetTime sets it to either the
		/// fastest lap or the target time, depending on mCurrentDisplayType.
		/// </summary>
		private ColoredTimeLabel mTargetTimeLabel;
		/// <summary>
		/// Summary panel at the top right showing the lap count, the total time and the distance.
		/// </summary>
		private InfoView mInfoView;
		/// <summary>
		/// Footer animation object; the show and hide methods replace it with a new one each time
		/// they start.
		/// </summary>
		private Animation mFooterAnimations = new Xamarin.Forms.Animation();
		/// <summary>
		/// Graph and list of the split data; it fills the space between the summary panel and the
		/// bottom edge, and its scroll event drives the footer.
		/// </summary>
		private CasioStopwatchGraphView mStopwatchGraphView;
		/// <summary>
		/// Bottom bar holding the split toggle, the all-data button and the share button; it
		/// overlays the graph with an 80% opaque black background.
		/// </summary>
		private FooterControl mFooterControl;
		/// <summary>
		/// Static, so the display mode is shared by every instance of this page; UpdateData applies
		/// it to the graph, and UpdateTargetTime uses it to choose what the large label shows.
		/// </summary>
		private static CasioStopwatchGraphView.StopwatchGraphDisplayType
			mCurrentDisplayType = CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;
		/// <summary>
		/// Name returned by StartAnimation for the running footer animation, or null when none is
		/// running; the finish callback clears it, and OnAnimationAborted compares against it
		/// before snapping the footer to 0 or 44.
		/// </summary>
		private string mFooterAnimationName;
        /// <summary>
        /// True while the footer is shown or sliding in. It is set when an animation starts, not
        /// when it ends, so repeated scroll events in the same direction return early instead of
        /// restarting the animation.
        /// </summary>
        private bool mFooterVisible;
        // プロパティ
        protected override string ScreenNameForAnalytics { get => EDIFICE.Resx.ScreenNameResources.sr_stw_log_detail; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aWatch">表示するウォッチ</param>
        /// <param name="aStopwatchLog">表示するストップウォッチログ</param>
        public StopwatchPageQXN900(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog)
		{
			// パラメータを登録
			mWatch = aWatch;
			// The log is kept by reference and re-read on every appearing, so changes made to this
			// object while the page is hidden show up when it returns.
			mStopwatchLog = aStopwatchLog;
			// ナビゲーションバー初期化
			InitNavigationBar();
			// 画面初期化
			InitLayout();
		}

		/// <summary>
		/// Runs on every appearing, including the return from the edit and all-data pages, so the
		/// title and the data are rebuilt each time from the current log.
		/// </summary>
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();
			// ウォッチが null
			if (mWatch == null)
			{
				// 処理終了
				return;
			}
			// イベント登録
			mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
			// Each handler is removed just before it is added, so that several appearings without
			// a matching disappearing never attach it twice; removing a handler that is not
			// attached does nothing.
			mFooterControl.SplitButton.Clicked += MFooterSplitButton_Clicked;
			mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
			mFooterControl.AllDataButton.Clicked +=  MFooterAllDataButton_Clicked;
			mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;
			mFooterControl.CsvButton.Clicked += MFooterCsvButton_Clicked;
			// The graph reports the scroll direction through this event, and
			// OnStopwatchListScrolled turns it into showing or hiding the footer.
			mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;
			mStopwatchGraphView.OnStopwatchListScrolled += OnStopwatchListScrolled;
			// タイトルにログデータを設定
			mNavigationTitle.Title = mStopwatchLog.Title;
			// The date comes through StopwatchLogDateTime, the same source the shared text uses,
			// so the two always agree.
			mNavigationTitle.DateTime = StopwatchLogDateTime();
			// Title and DateTime are plain properties; the labels change only when UpdateContent
			// copies them in and re-measures the date.
			mNavigationTitle.UpdateContent();
			// グラフ表示切り替え
			mStopwatchGraphView.DisplayType =  CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap;
			// データ更新
			UpdateData();
        }

		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();
		}
		protected override void OnDisappearingStarted()
		{
			// 基底処理
			base.OnDisappearingStarted();
		}
		/// <summary>
		/// Handlers are detached only once disappearing has finished, and OnAppearingStarted
		/// attaches them again; any new handler needs a matching pair in both places.
		/// </summary>
		protected override void OnDisappearingFinished()
		{
			// イベント登録抹消
			mStopwatchGraphView.OnStopwatchListScrolled -= OnStopwatchListScrolled;
			mFooterControl.SplitButton.Clicked -= MFooterSplitButton_Clicked;
			mFooterControl.AllDataButton.Clicked -= MFooterAllDataButton_Clicked;
			mFooterControl.CsvButton.Clicked -= MFooterCsvButton_Clicked;
			// 基底処理
			base.OnDisappearingFinished();
		}

		/// <summary>
		/// 画面初期化
		/// </summary>
		private void InitLayout()
		{
			// 各プラットフォームの依存サービスを取得
			IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();

			// テーマを取得
			ICasioTheme theme = App.Model.AppTheme();
			// ナビゲーションバーの下の領域の幅と高さ
			double contentsAreaWidth = App.Model.Navigation.ContentsArea.Width;
			// Full height under the navigation bar; the graph gets whatever remains after the
			// summary area and the status and navigation bar heights are taken off.
			double contentsAreaHeight = App.Model.Navigation.ContentsArea.Height;
			// ----ターゲットタイム----
			double targetY = 0;
			// テキスト高さ取得
			CasioLabel measureTargetLabel = new CasioLabel {
				DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM, FontSize = 25
			};
			double targetTimeHeight = utils.GetHeight2(measureTargetLabel , -1);
			// ディセントを取得
			double targetTimeDescent = utils.GetFontMetricsDescent(
				CasioLabel.HELVETICA_NEUE_MEDIUM, 25);
			// インフォビューの高さを取得
			double infoViewHeight = 23;
			// ラベルを作成
			double targetTimeY = targetY + 16;
			// Two-colour time label; the colours are fixed here, and the time itself is set later
			// by UpdateTargetTime.
			mTargetTimeLabel = new ColoredTimeLabel() {
				DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM, FontSize = 25,
				HeadColor = Color.FromRgb(54, 57, 63), TailColor = Color.White
			};
			AbsoluteLayout.SetLayoutFlags(mTargetTimeLabel, AbsoluteLayoutFlags.None);
			// Absolute position: 15 from the left and targetTimeY = 0 + 16 from the top, sized to
			// its own text.
			AbsoluteLayout.SetLayoutBounds(mTargetTimeLabel, new Rectangle(
				15, targetTimeY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			// -----インフォビュー-----
			double infoViewY = 8 + infoViewHeight + 16;
			mInfoView = new InfoView() {Margin = new Thickness(0, 0, 15, 0)};
			// XProportional with x = 1 puts the panel's right edge on the layout's right edge, and
			// the 15 right margin keeps it off the edge; its height is infoViewY = 8 + 23 + 16 =
			// 47.
			AbsoluteLayout.SetLayoutFlags(mInfoView, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mInfoView, new Rectangle(
				1, targetY, AbsoluteLayout.AutoSize, infoViewY));
			// Only the height matters to InfoView.UpdateContent; with 47 it computes remainHeight
			// 23 and a lower baseline at 39.
			mInfoView.LayoutContent(-1, infoViewY);
			// -----スプリットタイムグラフ-----
			targetY += infoViewY;
			// The graph starts at y = 47, just under the summary panel. For example, with a
			// contents height of 600 and the two bar constants summing to 64, it gets 600 − 47 −
			// 64 = 489.
			double remainHeight = contentsAreaHeight - targetY -
				CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
			// Starts with lap-only times to match the footer's initial IsSplit = false; the split
			// button keeps the two in step afterwards.
			mStopwatchGraphView = new CasioStopwatchGraphView(true)
			{
				TimeDisplayType = CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY,
				WidthRequest = contentsAreaWidth,
				HeightRequest = remainHeight
			};
			// A proportional width of 1 stretches the graph across the full layout width, while
			// its y and height stay absolute.
			AbsoluteLayout.SetLayoutFlags(mStopwatchGraphView, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(mStopwatchGraphView,  new Rectangle(
				0, targetY, 1, remainHeight));
			// ---- フッター ----
			mFooterControl = new FooterControl(App.Model.IsDemoMode) {
				BackgroundColor = Color.FromRgba(0, 0, 0, 0.80), IsSplit = false
			};
			// The footer buttons are positioned against the full contents width and the 44 footer
			// height.
			mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, FOOTER_HEIGHT);
			AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.PositionProportional |
									  AbsoluteLayoutFlags.WidthProportional);
			// A proportional y of 1 puts the footer's bottom edge at the bottom of the layout, and
			// a proportional width of 1 spans the full width; the height stays an absolute 44. The
			// immediate show call that follows sets TranslationY to 0 and the visible flag to
			// true, so the first scroll down hides the footer.
			AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1, 1, FOOTER_HEIGHT));
			// アニメーションを作成
			ShowFooterAnimation(false);
			// ---- 全体のレイアウト ----
			var layout = new AbsoluteLayout()
			{
				WidthRequest = App.Model.Navigation.ContentsArea.Width
			};
			// Children are drawn in the order they are added, so the graph goes first and the
			// label, the panel and finally the footer are drawn above it.
			layout.Children.Add(mStopwatchGraphView);
			layout.Children.Add(mTargetTimeLabel);
			layout.Children.Add(mInfoView);
			layout.Children.Add(mFooterControl);
			// The content is set only once here; later updates change properties of these same
			// views.
			Content = layout;
		}

		/// <summary>
		/// 編集ボタン クリック時の処理
		/// </summary>
		/// <param name="sender">センダー</param>
		/// <param name="e">イベント引数</param>
		private void MEditButton_Clicked(object sender, EventArgs e)
		{
			// ストップウォッチ編集画面に遷移
			Navigation.Push(new StopwatchEditPageQXN900(mWatch, mStopwatchLog));
		}

		/// <summary>
		/// フッター スプリットボタンがクリックされたときの処理
		/// </summary>
		/// <param name="sender">センダー</param>
		/// <param name="e">イベント引数</param>
		private void MFooterSplitButton_Clicked(object sender, EventArgs e)
		{
			// スプリットボタンの切り替え
			mFooterControl.IsSplit = !mFooterControl.IsSplit;
			// Flipping IsSplit first swaps the footer's on/off images, then the graph switches
			// between split and lap-only times to match.
			mStopwatchGraphView.TimeDisplayType = mFooterControl.IsSplit ?
				CasioStopwatchGraphView.StopwatchTimeDisplayType.SPLIT :
				CasioStopwatchGraphView.StopwatchTimeDisplayType.LAP_ONLY;
		}

		/// <summary>
		/// フッター 全体タイム選択ボタンがクリックされたとき
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		void MFooterAllDataButton_Clicked(object sender, EventArgs e)
		{
			// 全体タイム詳細画面に遷移
			Navigation.Push(new StopwatchAllDataPageQXN900(mStopwatchLog));
		}

		/// <summary>
		/// フッター CSVファイル共有ボタンがクリックされたとき
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		void MFooterCsvButton_Clicked(object sender, EventArgs e)
		{
			// 共有実行
			IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();			
			// Localised resource text, passed together with the CSV-style text to the platform
			// share service.
			String share = EDIFICE.Resx.AppResources.share ;
			// The text is built from mStopwatchLog at the moment of the tap, so it reflects the
			// log's current contents.
			utils.LunchShare(share, ConvertSharedTextForTargetTime(mStopwatchLog));
		}

		/// <summary>
		/// グラフフッターのアニメーションを行うかどうかを設定する
		/// </summary>
		/// <param name="scrollToUp">(上にスクロールしたか) true:上にスクロールした false:下にスクロールした</param>
		private void OnStopwatchListScrolled(bool scrollToUp)
		{
			// 上方向にスクロールしたか
			if (scrollToUp)
			{
				// フッター表示アニメーションで表示する
				ShowFooterAnimation(true);
			}
			else
			{
				// フッター非表示アニメーションで表示する
				HideFooterAnimation(true);
			}
		}

		/// <summary>
		/// ナビゲーションバー初期化
		/// </summary>
		protected void InitNavigationBar()
		{
			// 右ボタンを作成済み？
			if (mRightNavigationButton != null)
			{
				// ナビゲーションバーから消去
				NavigationBar.PopRightView();
				// イベント登録抹消
				mRightNavigationButton.Clicked -= MEditButton_Clicked;
				// Clearing the field makes the block below build a fresh button; in the
				// constructor the field is still null, so only that block runs.
				mRightNavigationButton = null;
			}
			// 右ボタン非生成？
			if (mRightNavigationButton == null)
			{
				// 編集ボタン作成
				mRightNavigationButton = new CasioCompoundControl()
				{
					AutomationId = "ATButton_NavigationRight",
					Margin = new Thickness(0, 0, 15, 0),
					Children =
					{
						new CasioLabel {
							AutomationId = "ATLabel_NavigationRight",
							DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
							Text = EDIFICE.Resx.AppResources.edit_a,
							FontSize = 17,
							TextColor = Color.White
						}
					}
				};
				// イベント登録
				mRightNavigationButton.Clicked += MEditButton_Clicked;
				// ナビゲーションバーに編集ボタンを登録
				NavigationBar.PushRightView(mRightNavigationButton);
			}
			// タイトルビューを生成済み
			if (mNavigationTitle != null)
			{
				// ナビゲーションバーから消去
				NavigationBar.PopTitleView();
				// ブッシュしたタイトルをクリーンアップ
				mNavigationTitle = null;
			}
			// タイトルビュー非生成？
			if (mNavigationTitle == null)
			{
				// ナビゲーションバーのタイトルを作成
				mNavigationTitle = new NavigationTitle();
				// This first UpdateContent fills the labels with no title yet and the current
				// time, which is the DateTime property's default; OnAppearingStarted sets the
				// log's values later.
				mNavigationTitle.UpdateContent();
				// After pushing, the title is centred in the bar by PositionProportional (0.5,
				// 0.5), and its width is the contents width minus one button width on each side,
				// e.g. 375 − 88 = 287.
				NavigationBar.PushTitleView(mNavigationTitle);
				// レイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mNavigationTitle, AbsoluteLayoutFlags.PositionProportional);
				// 表示領域の幅
				double navigationTitleWidth = App.Model.Navigation.ContentsArea.Width  -
					NAV_BAR_BUTTON_WIDTH -
					NAV_BAR_BUTTON_WIDTH;
				// 幅に合わせたタイトルラベルを表示領域の横の長さで生成する
				AbsoluteLayout.SetLayoutBounds(mNavigationTitle, new Rectangle(
					0.5, 0.5, navigationTitleWidth, AbsoluteLayout.AutoSize));
			}
		}

		/// <summary>
		/// データ更新
		/// </summary>
		private void UpdateData()
		{
			// ストップウォッチログからそれぞれの値を取得
			// ターゲットタイム
			TimeSpan targetTime = mStopwatchLog.TargetTime;
			// 距離
			double distance = mStopwatchLog.Distance;
			// スプリットタイムリストを Long のリストに変換する
			List<long> splitTimeList = new List<long>();
			// When the demo-mode list is not null it replaces the recorded splits;
			// UpdateTargetTime and the share text make the same choice, so all three agree.
			List<TimeSpan> src = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
			// With no list at all, the graph receives an empty list rather than null.
			if (src != null)
			{
				foreach (TimeSpan time in src)
				{
					// Splits are cumulative elapsed times, and each is truncated to whole
					// milliseconds, e.g. 1 min 5.4321 s becomes 65432.
					var splitTime = (long)time.TotalMilliseconds;
					splitTimeList.Add(splitTime);
				}
			}
			// データ作成
			mStopwatchGraphView.Data = new CasioStopwatchGraphView.StopwatchGraphData() {
				TargetTime = (int)targetTime.TotalMilliseconds,
				Distance = (long)(distance * 1000),
				SplitTimeList = splitTimeList
			};
			// ターゲットタイム 更新
			UpdateTargetTime();
			// インフォビュー 更新
			mInfoView.Time = mStopwatchLog.TotalTime;
			// The panel gets the distance unscaled, while the graph data above received it
			// multiplied by 1000 and truncated to a long, e.g. 5.25 becomes 5250.
			mInfoView.Distance = mStopwatchLog.Distance;
			AppSettings appSettings = AppSettings.Instance;
			// The unit is looked up by the watch identifier, which needs a non-null mWatch;
			// OnAppearingStarted returns before calling UpdateData when it is null.
			mInfoView.DistanceUnit = appSettings.GetDistanceUnit(mWatch.Identifier);
			mInfoView.Lap = mStopwatchLog.TotalLapCount;
			// UpdateContent both writes the texts and repositions every label, because the label
			// widths depend on the new texts.
			mInfoView.UpdateContent();
			// グラフの表示を設定
			mStopwatchGraphView.DisplayType = mCurrentDisplayType;
		}

		/// <summary>
		/// Sets the large label. In fastest-lap mode it shows the shortest lap, found from the
		/// differences between consecutive cumulative splits; otherwise it shows the log's target
		/// time.
		/// </summary>
		void UpdateTargetTime()
		{
			List<TimeSpan> timeList = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
			// Stays at 0 ticks when there are no splits, so the label then shows zero in
			// fastest-lap mode.
			long time = 0;
			// スプリットされているか
			if (timeList != null  &&  timeList.Count > 0)
			{
				// index only separates the first element from the rest; it is incremented once and
				// then stays 1.
				int index = 0;
				TimeSpan preTime = new TimeSpan();
				TimeSpan splitTime;
				// 最小時間を探す
				foreach (TimeSpan currTime in timeList)
				{
					// 先頭データより前？
					if (index < 1)
					{
						// 最初は合算するだけ
						time = currTime.Ticks;
						++index;
					}
					else
					{
						// ラップタイムを求める
						splitTime = currTime - preTime;
						// Example: splits 1:00, 2:10 and 3:05 give laps of 60 s (the first split
						// itself), 70 s and 55 s, so time ends as 55 s expressed in ticks.
						time = Math.Min(time, splitTime.Ticks);
					}
					// 継続用に前回値を保存しておく
					preTime = currTime;
				}
			}
			// グラフの表示タイプに合わせターゲットまたは、ラップのスプリットの値にする
			mTargetTimeLabel.Time = ( mCurrentDisplayType ==
									 CasioStopwatchGraphView.StopwatchGraphDisplayType.FastestLap) ?
				new TimeSpan(time) : mStopwatchLog.TargetTime;
		}

		/// <summary>
		/// 共有するテキスト生成
		/// </summary>
		/// <param name="aStopwatchLog">ストップウォッチログ</param>
		/// <returns>共有するテキスト</returns>
		private string ConvertSharedTextForTargetTime(AppSettings.StopwatchLog aStopwatchLog)
		{
            // TEXT用：StringBuilderを作成する
            StringBuilder sb = new StringBuilder();
            // Builds comma-separated text: a Title row, a Date row with date and time as two
            // fields, a Total time row, then a header and one row per lap.
            sb.Append("Title").Append(",");
            sb.Append(aStopwatchLog.Title);
			sb.Append(LF);
            sb.Append("Date").Append(",");
            var time = StopwatchLogDateTime();
            // The comma inside the format string makes the date and the time separate fields, as
            // yyyy/MM/dd,HH:mm:ss; the en-US culture keeps the "/" separator fixed.
            sb.Append(time.ToString("yyyy/MM/dd,", CULTUREINFO_US));
            sb.Append(time.ToString("HH:mm:ss", CULTUREINFO_US));
			sb.Append(LF);
            sb.Append("Total time").Append(",");
            // The total uses the compact panel format, which drops zero hours and minutes, unlike
            // the lap columns below, which always include hours.
            sb.Append(InfoView.CreateTimeString(aStopwatchLog.TotalTime));
			sb.Append(LF);
            // Same demo-or-recorded choice as UpdateData; the header and the lap rows appear only
            // when the list has entries.
            List<TimeSpan> timeList = (mStopwatchLog.SplitTimeListForDemoMode != null) ? mStopwatchLog.SplitTimeListForDemoMode : mStopwatchLog.SplitTimeList;
            if (timeList != null && timeList.Count > 0)
            {
                // Lap numbers start at 1, and preTime starts at zero, so the first lap time equals
                // the first split.
                int i = 1;
                TimeSpan preTime = new TimeSpan();
                sb.Append("Lap No.").Append(",");
                sb.Append("Lap time").Append(",");
                sb.Append("Split time");
                sb.Append(LF);
                foreach (TimeSpan currTime in timeList)
                {
                    // ラップタイムを求める
                    TimeSpan laptime = currTime - preTime;

                    // 行番号
                    sb.Append(i);
                    sb.Append(",");
                    // ラップタイム(差分タイムに変換)
                    sb.Append(CreateTimeString(laptime));
                    sb.Append(",");
                    // スプリットタイム
                    sb.Append(CreateTimeString(currTime));

					sb.Append(LF);

                    // 継続用に前回値を保存しておく
                    preTime = currTime;
                    i++;
                }
            }

            // 文字列を作成して返す
            return sb.ToString();
		}

		/// <summary>
		/// 経過時間を文字列に変換する
		/// </summary>
		/// <param name="aTime">経過時間</param>
		/// <returns>変換した文字列</returns>
		private string CreateTimeString(TimeSpan aTime)
		{
			// 時刻を文字列に変換する
			return String.Format(CULTUREINFO_US,
				// 0:00'00.000
				"{0:0}:{1:00}'{2:00}.{3:000}",
				// 0:00'00.000
				aTime.Hours, aTime.Minutes, aTime.Seconds, aTime.Milliseconds);
		}
		/// <summary>
		/// 差分時刻の文字化対応
		/// </summary>
		/// <param name="aTime">差の分の時間</param>
		/// <returns>文字化した差分時刻</returns>
		private string CreateDiffTimeString(TimeSpan aTime)
		{
			// Formats a signed difference: the sign is chosen first, then the magnitude is
			// formatted by InfoView.CreateTimeString, e.g. −5.25 s gives -5.250 and 75 s gives
			// +1'15.000.
			TimeSpan time;
			string diff;
			// 時刻がゼロ以降？
			if (aTime >= TimeSpan.Zero)
			{
				// プラス記号
				diff = "+";
				// Zero counts as positive, so an exact match shows +0.000.
				time = aTime;
			}
			else
			{
				// マイナス記号
				diff = "-";
				// マイナスを付ける前の値
				time = aTime.Negate();
			}
			// 時刻を文字列に変換する
			diff += InfoView.CreateTimeString(time);
			return diff;
		}

		/// <summary>
		/// ストップウォッチログの日時を取得する
		/// </summary>
		/// <returns>ストップウォッチログの日時</returns>
		private DateTime StopwatchLogDateTime()
		{
			// Single accessor for the log's date and time, used by both the navigation title and
			// the shared text.
			return mStopwatchLog.DateTime;
		}

		/// <summary>
		/// フッターを表示するアニメーション
		/// </summary>
		/// <param name="aAnimation">true:アニメーションあり false:アニメーションなし</param>
		private void ShowFooterAnimation(bool aAnimation)
		{
			// アニメーションするか？
			if (aAnimation)
			{
				// 表示するY座標
				double finalYPos = 0f;
				// アニメーションでタブを表示する
				ShowFooterAnimation(mFooterControl, 200,
									finalYPos);
			}
			else
			{
				// そのまま表示する
				mFooterControl.TranslationY = 0f;
				// 表示フラグを表示中に設定
				mFooterVisible = true;
			}
		}

        /// <summary>
        /// Slides the footer back to its resting place: the callback scales the starting
        /// translation by v, which runs from 1 to 0 over aAnimLength ms with CubicOut, so the
        /// footer moves from wherever it is, even part-way through a hide, to 0. Returns at once
        /// when it is already visible.
        /// </summary>
        private void ShowFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            // 表示中か
            if (mFooterVisible)
            {
                // このまま表示し処理を終了
                return;
            }
            // 表示中に設定
            mFooterVisible = true;
            // アニメーション中か
            if (mFooterAnimationName != null)
            {
                // アニメーションを終了
				AbortAnimation(mFooterAnimationName);
            }

            // サイズを求める
            double startX = aFooter.TranslationX;
            // The start offset is captured now, so an interrupted hide reverses from the footer's
            // current position rather than from the full 44.
            double startY = aFooter.TranslationY;
            // アニメーション
			System.Action<double> ShowFooterCallback = delegate(double v) {
                aFooter.TranslationX = v * startX;
                aFooter.TranslationY = v * startY;
            };
            // アニメーションを作成する
			mFooterAnimations = new Xamarin.Forms.Animation();
			// A single segment covering the whole length, driving the callback value from 1 (the
			// start offset) to 0 (fully shown).
			CasioAnimUtils.AddAnimation(mFooterAnimations, ShowFooterCallback,
                                  aAnimLength,
                                  0, aAnimLength,
                                  1,               // 表示
                                  0,               // 非表示
                                  Easing.CubicOut);
            // アニメーションを開始
			mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null,
												  delegate { mFooterAnimationName = null; },
												  16);
        }

		/// <summary>
		/// フッターを非表示にするアニメーション
		/// </summary>
		/// <param name="aAnimation">true:アニメーションあり false:アニメーションなし</param>
		private void HideFooterAnimation(bool aAnimation)
		{
			// アニメーションするか？
			if (aAnimation)
			{
				// 移動するY座標
				double finalYPos = FOOTER_HEIGHT;
				// アニメーションでタブを隠す
				HideFooterAnimation(mFooterControl, 200,
									finalYPos);
			}
			else
			{
				// そのまま非表示にする
				mFooterControl.TranslationY = FOOTER_HEIGHT;
				// 表示フラグを非表示中に設定
				mFooterVisible = false;
			}
		}

        /// <summary>
        /// Slides the footer down with CubicIn: the callback sets TranslationY = v × aFinalYPos,
        /// with v going from 0 to 1, i.e. 0 to 44 for FOOTER_HEIGHT, so it starts from 0. Returns
        /// at once when the footer is already hidden.
        /// </summary>
        private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            // 非表示中か
            if (!mFooterVisible)
            {
                // このまま非表示にして終了
                return;
            }
            // 非表示中に設定
            mFooterVisible = false;
            // アニメーション中か
            if (mFooterAnimationName != null)
            {
                // アニメーションを終了
				AbortAnimation(mFooterAnimationName);
            }
			// アニメーションで使用するコールバックメソッドを作成する
			System.Action<double> HideFooterCallback = delegate(double v) {
                // フッターコントロールの非表示アニメーションをする
                aFooter.TranslationY = v * aFinalYPos;
            };
            // アニメーションを作成する
			mFooterAnimations = new Xamarin.Forms.Animation();
			// The flag was already cleared, so a scroll up during this slide passes the check in
			// the show method, which aborts this animation and reverses from the current offset.
			CasioAnimUtils.AddAnimation(mFooterAnimations, HideFooterCallback,
                                  aAnimLength,
                                  0, aAnimLength,
                                        0,               // 表示
                                        1,               // 非表示
                                  Easing.CubicIn);
            // アニメーションを開始
			mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null,
												  delegate { mFooterAnimationName = null; },
												  16);
        }
		// アニメーションが中断された場合の処理
		protected override void OnAnimationAborted(string name)
		{
			// 基底処理
			base.OnAnimationAborted(name);
			// 中断したアニメーションが現在の使用中のアニメーションと同じか?
			if (name == mFooterAnimationName)
			{
				// 表示中ならば = 要素値を位置 0
				mFooterControl.TranslationY = (mFooterVisible) ? 0 : FOOTER_HEIGHT;
			}
		}

		/// <summary>
		/// フッターコントロール
		/// </summary>
		private class FooterControl : AbsoluteLayout
		{
			// 定数定義
			private const double BUTTON_SPACING = 15;

			// 変数定義
			// スプリットボタンが On 状態の画像
			private CasioImage mSplitOnImage;
			// スプリットボタンが Off 状態の画像
			private CasioImage mSplitOffImage;
			// スプリットボタンの On Off の状態
			private bool mIsSplit;

			// プロパティ定義
			/// <summary>
			/// スプリットボタン
			/// </summary>
			public CasioCompoundControl SplitButton { get; set; }
			/// <summary>
			/// 全体タイムボタン
			/// </summary>
			public CasioCompoundControl AllDataButton { get; set; }
			/// <summary>
			/// CSV共有ボタン
			/// </summary>
			public CasioCompoundControl CsvButton { get; set; }
			/// <summary>
			/// スプリットボタンがonかどうかの設定とゲット
			/// </summary>
			public bool IsSplit
			{
				get
				{
					return mIsSplit;
				}
				set
				{
					mIsSplit = value;
					// Exactly one of the two images is visible at a time; the setter relies on the
					// constructor having created both images before IsSplit is first set.
					mSplitOnImage.IsVisible = mIsSplit;
					mSplitOffImage.IsVisible = !mIsSplit;
				}
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public FooterControl(bool isDemoMode)
			{
				// テーマを取得
				CasioTheme theme = App.Model.AppTheme();

				// スプリットボタンの画像を作成
				mSplitOnImage = new CasioImage {
					Source = "qx_md1_sw_btn_spliton"
				};
				mSplitOffImage = new CasioImage {
					Source = "qx_md1_sw_btn_splitoff"
				};
				// スプリットボタンを作成
				SplitButton=new CasioCompoundControl()
				{
					AutomationId = "ATButton_FooterLeft",
					Children = {mSplitOnImage,mSplitOffImage},
					WidthRequest = 50,
					HeightRequest = 22,
					// 押しっぱなしの連続動作を防止
					ButtonClickDisablePeriod = 100 // ms
				};
				// Both split images are children of this one control, so the IsSplit setter only
				// needs to flip their visibility.
				Children.Add(SplitButton);
				// 全体タイムボタンを作成
				AllDataButton = new CasioCompoundControl()
				{
					AutomationId = "ATButton_FooterCenter",
					Children =
					{
						new CasioImage {
							Source = "qx_md1_sw_btn_alldata"
						}
					},
					WidthRequest = 62,
					HeightRequest = 10,
				};
				Children.Add(AllDataButton);
				// CSV共有ボタンを作成
				CsvButton = new CasioCompoundControl()
				{
					AutomationId = "ATButton_FooterRight",
					Children =
					{
						new CasioImage {
							// In demo mode the share button shows a different image and IsEnabled
							// is false.
							Source = (isDemoMode) ? "qx_md1_sw_btn_csv_demo"
													: "qx_md1_sw_btn_csv"
						}
					},
					WidthRequest = 20,
					HeightRequest = 27,
					// デモモード中は CSV 押下不可
					IsEnabled = !isDemoMode
				};
				Children.Add(CsvButton);
			}

			/// <summary>
			/// 各パーツの表示位置やサイズを変更する
			/// </summary>
			/// <param name="aWidth">幅</param>
			/// <param name="aHeight">キーの高さ</param>
			public void LayoutContent(double aWidth, double aHeight)
			{
				// 依存サービスを取得
				IDependencyUtils utils =
					DependencyService.Get<IDependencyUtils>();
				// スプリットボタン
				double splitButtonX = BUTTON_SPACING;
				// Each button is centred vertically in the footer as y = (height − button height)
				// / 2, e.g. (44 − 22) / 2 = 11 for the split button.
				double splitButtonY = (aHeight - SplitButton.HeightRequest) / 2;
				AbsoluteLayout.SetLayoutFlags(SplitButton,
											  AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(SplitButton, new Rectangle(
					splitButtonX, splitButtonY,
					SplitButton.WidthRequest, SplitButton.HeightRequest));
				// 全体タイムボタン
				double timeButtonX = (aWidth - AllDataButton.WidthRequest) / 2;
				// The all-data button is also centred horizontally, e.g. with width 375: (375 −
				// 62) / 2 = 156.5.
				double timeButtonY = (aHeight - AllDataButton.HeightRequest) / 2;
				AbsoluteLayout.SetLayoutFlags(AllDataButton,
											  AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(AllDataButton, new Rectangle(
					timeButtonX, timeButtonY,
					AllDataButton.WidthRequest, AllDataButton.HeightRequest));
				// CSV共有ボタン
				double shareButtonX =
					aWidth - CsvButton.WidthRequest - BUTTON_SPACING;
				// The share button is right-aligned with the same 15 spacing as the left button,
				// e.g. x = 375 − 20 − 15 = 340 and y = (44 − 27) / 2 = 8.5.
				double shareButtonY = (aHeight - CsvButton.HeightRequest) / 2;
				AbsoluteLayout.SetLayoutFlags(CsvButton,
											  AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(CsvButton, new Rectangle(
					shareButtonX, shareButtonY,
					CsvButton.WidthRequest, CsvButton.HeightRequest));
			}
		}

		/// <summary>
		/// ナビゲーションタイトル
		/// </summary>
		private class NavigationTitle : AbsoluteLayout
		{
			// 定数定義
			internal const double TITLE_LEFT_MARGIN = 45.0;  // タイトルビュー左マージン
			internal const double TITLE_RIGHT_MARGIN = 45.0; // タイトルビュー右マージン
															 // 変数定義
															 // タイトルラベル
			private CasioLabel mTitle;
			// 日付ラベル
			private CasioLabel mDate;
			// 時刻ラベル
			private CasioLabel mTime;
			// 日時レイアウト
			private AbsoluteLayout mDateTimeLayout;

			// プロパティ定義
			/// <summary>
			/// タイトル
			/// </summary>
			public string Title { get; set; }
			/// <summary>
			/// 日時
			/// </summary>
			public DateTime DateTime { get; set; } = DateTime.Now;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public NavigationTitle()
			{
				// 各プラットフォームの依存サービスを取得
				IDependencyUtils utils =
					DependencyService.Get<IDependencyUtils>();

				// テーマを取得
				CasioTheme theme = App.Model.AppTheme();
				// ナビゲーションタイトルを作成する
				mTitle = new CasioLabel
				{
					AutomationId = "ATNavigationLabel_Title",
					DesignFont = CasioLabel.TITLE,
					FontSize = 16,
					TextColor = Color.White,
					// 表示できるような幅がない時は..表示
					Ellipsize = CasioLabel.CasioLabelTruncate.End
				};
				// Title row at the top, centred horizontally by XProportional x = 0.5 and cut with
				// an ellipsis when it is too wide.
				Children.Add(mTitle);
				// レイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mTitle, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(mTitle, new Rectangle(0.5, 0,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// 日時レイアウト作成
				mDateTimeLayout = new AbsoluteLayout();
				// 日付作成
				mDate = new CasioLabel
				{
					AutomationId = "ATNavigationLabel_TitleDate",
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					FontSize = 10,
					TextColor = Color.White,
				};
				mDateTimeLayout.Children.Add(mDate);
				// 時刻に変更
				mTime = new CasioLabel
				{
					AutomationId = "ATNavigationLabel_TitleTime",
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					FontSize = 10,
					TextColor = Color.White,
				};
				mDateTimeLayout.Children.Add(mTime);
				// The date and the time sit in their own sub-layout, which is centred as one block
				// 22 below the top.
				Children.Add(mDateTimeLayout);
				// スペース
				double spaceHeight = 22;
				// レイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mDateTimeLayout, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(mDateTimeLayout, new Rectangle(0.5, spaceHeight,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			/// <summary>
			/// 値を更新する
			/// </summary>
			public void UpdateContent()
			{
				// 依存サービスを取得
				IDependencyUtils utils =
					DependencyService.Get<IDependencyUtils>();
				// タイトルラベルの新しいテキストを設定する
				mTitle.Text = Title;
				// 日付作成
				mDate.Text = DateTime.ToString("MMM.dd.yyyy", CULTUREINFO_US);
				// 時刻に変更
				mTime.Text = DateTime.ToString("HH:mm:ss", CULTUREINFO_US);
				// ラベル間の距離
				double spaceWidth = 10;
				// 日付の幅を取得
				double dateWidth = utils.GetMeasureText(mDate);
				// レイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mDate, AbsoluteLayoutFlags.None);
				// 再生タイトルビューセンター
				AbsoluteLayout.SetLayoutBounds(mDate, new Rectangle(0, 0, AbsoluteLayout.AutoSize,
					AbsoluteLayout.AutoSize));
				// The date text (three-letter English month, day, year) is measured after being
				// set, and the time label is placed at that width plus 10, so it reads date then
				// time; the measuring has to follow the text change.
				AbsoluteLayout.SetLayoutFlags(mTime, AbsoluteLayoutFlags.None);
				// 再生タイトルビューセンター
				AbsoluteLayout.SetLayoutBounds(mTime, new Rectangle(dateWidth + spaceWidth, 0,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
		}

		/// <summary>
		/// インフォビュー
		/// </summary>
		private class InfoView : AbsoluteLayout
		{
			// 定数定義
			private readonly Color TEXT_COLOR_TITLE = Color.FromRgb(123, 130, 142);
			private readonly Color TEXT_COLOR_VALUE = Color.White;

			// 変数定義
			// Totalタイトルラベル
			private CasioLabel mTotalLabel;
			// Lapタイトルラベル
			private CasioLabel mLapTitleLabel;
			// Lap値ラベル
			private CasioLabel mLapValueLabel;
			// Timeタイトルラベル
			private CasioLabel mTimeTitleLabel;
			// Time値ラベル
			private CasioLabel mTimeValueLabel;
			// Distanceタイトルラベル
			private CasioLabel mDistanceTitleLabel;
			// Distance値ラベル
			private CasioLabel mDistanceValueLabel;
			// スラッシュイメージ
			private CasioImage mSeparatorImage;
			// 幅
			private double mWidth;
			// 高さ
			private double mHeight;

			// プロパティ定義
			/// <summary>
			/// 距離 km 単位
			/// </summary>
			public double Distance { get; set; }
			/// <summary>
			/// 距離の単位
			/// </summary>
			public AppSettings.DistanceUnit DistanceUnit { get; set; }
			/// <summary>
			/// ラップ数
			/// </summary>
			public int Lap { get; set; }
			/// <summary>
			/// ラップタイム
			/// </summary>
			public TimeSpan Time { get; set; } = new TimeSpan(0);

			/// <summary>
			/// コンストラクタ
			/// </summary>
			public InfoView()
			{
				// テーマを取得
				CasioTheme theme = App.Model.AppTheme();
				// ---ラップ-----
				// ラップタイトルラベル
				mTotalLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelTotal",
					FontSize = 8,
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					TextColor = TEXT_COLOR_TITLE,
					Text = EDIFICE.Resx.AppResources.total
				};
				// The title label texts are fixed here; only the three value labels change in
				// UpdateContent.
				Children.Add(mTotalLabel);
				// ラップタイトルラベル
				mLapTitleLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelLapTitle",
					FontSize = 9,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE,
					Text = EDIFICE.Resx.AppResources.lap
				};
				Children.Add(mLapTitleLabel);
				// ラップ値ラベル
				mLapValueLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelLapValue",
					FontSize = 12,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE
				};
				Children.Add(mLapValueLabel);
				// -----タイム-----
				// タイムタイトルラベル
				mTimeTitleLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelTimeTitle",
					FontSize = 8,
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					TextColor = TEXT_COLOR_TITLE,
					Text = EDIFICE.Resx.AppResources.time
				};
				Children.Add(mTimeTitleLabel);
				// タイム値ラベル
				mTimeValueLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelTimeValue",
					FontSize = 10,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE
				};
				Children.Add(mTimeValueLabel);
				// ----距離----
				// 距離タイトルラベル
				mDistanceTitleLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelDistanceTitle",
					FontSize = 8,
					DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
					TextColor = TEXT_COLOR_TITLE,
					Text = EDIFICE.Resx.AppResources.distance
				};
				Children.Add(mDistanceTitleLabel);
				// 距離値ラベル
				mDistanceValueLabel = new CasioLabel() {
					AutomationId = "ATLabel_InfoPanelDistanceValue",
					FontSize = 10,
					DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
					TextColor = TEXT_COLOR_VALUE
				};
				Children.Add(mDistanceValueLabel);
				// スラッシュ
				mSeparatorImage = new CasioImage() {
					AutomationId = "ATImage_InfoPanelSeparator",
					Source = "qx_md1_sw_slash",
					WidthRequest = 12,
					HeightRequest = 19
				};
				// Slash image separating the lap block on the left from the time and distance
				// block on the right; its fixed 12 × 19 size is used directly in the layout.
				Children.Add(mSeparatorImage);
			}

			/// <summary>
			/// サイズ情報の設定
			/// </summary>
			/// <param name="aWidth">コンテンツ領域の幅</param>
			/// <param name="aHeight">高さ</param>
			public void LayoutContent(double aWidth, double aHeight)
			{
				// 幅と高さを保存
				mWidth = aWidth;
				// The stored height sets both baselines in UpdateContent.
				mHeight = aHeight;
				// Laying out also fills the texts, from the property defaults on this first call.
				UpdateContent();
			}

			/// <summary>
			/// 内容更新
			/// </summary>
			public void UpdateContent()
			{
				double targetX = 0;
				double targetY = 0;
				// 依存サービスを取得
				IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
				// 上下マージンを除いた高さ
				double remainHeight = mHeight - 16 - 8;
				// 表示の Y 座標ベース
				double baseY = remainHeight + 16;
				// ラップ値
				mLapValueLabel.Text = Lap.ToString(CULTUREINFO_US);
				// タイム値
				mTimeValueLabel.Text = CreateTimeString(Time);
				// 距離値
				mDistanceValueLabel.Text = CreateDistanceString(Distance) +
					 ((DistanceUnit == AppSettings.DistanceUnit.Km)
					 ? EDIFICE.Resx.AppResources.km : EDIFICE.Resx.AppResources.mi);
				// タイムラベルの高さ
				double timeHeight = utils.GetHeight2(mTimeValueLabel, -1);
				// タイムラベルのテキストサイズのディセント値を取得
				double timeDescent = 
					utils.GetFontMetricsDescent(mTimeValueLabel.DesignFont,
												mTimeValueLabel.FontSize);
				// タイムラベルの座標 Y
				double stringY = 16 + timeHeight - timeDescent;
				// ラップタイトルの文字幅を取得
				double totalWidth = utils.GetMeasureText(mTotalLabel);
				// ラップタイトルラベルの文字幅を取得
				double lapTitleWidth = utils.GetMeasureText(mLapTitleLabel);
				// ラップ値ラベルの幅を取得
				double lapValueWidth = utils.GetMeasureText(mLapValueLabel);
				// ラップの幅を求める
				double lapAreaWidth = Math.Max(totalWidth,
							 lapTitleWidth + 4 + lapValueWidth) + 4;
				// Totalラベルの高さを取得
				double totalHeight = utils.GetHeight2(mTotalLabel, -1);
				// Totalラベルのテキストサイズのディセント値を取得
				double totalDescent =
					utils.GetFontMetricsDescent(mTotalLabel.DesignFont,
												mTotalLabel.FontSize);
				// タイトルラベルの座標 X Y を求める
				targetX = 0;
				// Labels sit on two baselines: an upper one, stringY, derived from the time value
				// label, for the Total and Time rows, and a lower one, baseY, for the Lap and
				// Distance rows. Setting y = baseline − label height + descent puts a label's
				// baseline on that line, e.g. height 12 and descent 3 on baseline 30 give y = 21.
				targetY = stringY - totalHeight + totalDescent;
				// Totalラベルのレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mTotalLabel, AbsoluteLayoutFlags.None);
				// Totalラベルの座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mTotalLabel, new Rectangle(
					targetX, targetY,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// ラップタイトルラベルの高さを取得
				double lapTitleHeight = utils.GetHeight2(mLapTitleLabel, -1);
				// ラップタイトルラベルのテキストサイズのディセント値を取得
				double lapTitleDescent = utils.GetFontMetricsDescent(mLapTitleLabel.DesignFont, mLapTitleLabel.FontSize);
				// タイトルラベルの座標 X Y を求める
				targetX = 0;
				// With mHeight 47: remainHeight = 47 − 16 − 8 = 23 and baseY = 23 + 16 = 39, so
				// the lower row's baseline is 39 from the top.
				targetY = baseY - lapTitleHeight + lapTitleDescent;
				// ラップタイトルラベルのレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mLapTitleLabel, AbsoluteLayoutFlags.None);
				// ラップタイトルラベルの座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mLapTitleLabel, new Rectangle(
					targetX, targetY,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// ラップ値ラベルの高さを取得
				double lapValueHeight = utils.GetHeight2(mLapValueLabel, -1);
				// ラップ値ラベルのテキストサイズのディセント値を取得
				double lapValueDescent = utils.GetFontMetricsDescent(mLapValueLabel.DesignFont,
																	  mLapValueLabel.FontSize);
				// ラップ値ラベル座標 X Y を求める
				targetX = lapTitleWidth + 4;
				// The lap value follows its title after a gap of 4. The left block width,
				// lapAreaWidth, is the wider of the Total label and title + 4 + value, plus 4,
				// e.g. max(20, 15 + 4 + 10) + 4 = 33.
				targetY = baseY - lapValueHeight + lapValueDescent;
				// ラップタイトルビューレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mLapValueLabel, AbsoluteLayoutFlags.None);
				// ラップタイトルビュー座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mLapValueLabel,
											   new Rectangle(
												   targetX, targetY,
												   AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// -----タイム部分-----
				// 次の位置を求める
				targetX = lapAreaWidth;
				// 表示の高さベース
				targetY = 16 + (remainHeight - mSeparatorImage.HeightRequest) / 2;
				// スラッシュのレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mSeparatorImage, AbsoluteLayoutFlags.None);
				// スラッシュイメージのサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mSeparatorImage, new Rectangle(
					targetX, targetY,
					mSeparatorImage.WidthRequest, mSeparatorImage.HeightRequest));
				// 次の位置を求める
				lapAreaWidth = targetX + mSeparatorImage.WidthRequest + 4;
				// タイムタイトルラベルの文字幅を取得
				double timeTitleWidth = utils.GetMeasureText(mTimeTitleLabel);
				// タイムタイトルラベルの高さを取得
				double timeTitleHeight = utils.GetHeight2(mTotalLabel, -1);
				// タイムタイトルラベルのテキストサイズのディセント値を取得
				double timeTitleDescent = utils.GetFontMetricsDescent(
					mTimeTitleLabel.DesignFont, mTimeTitleLabel.FontSize);
				// タイトルラベルの座標 X Y を求める
				targetX = lapAreaWidth;
				// The right block starts after the slash plus 4, e.g. 33 + 12 + 4 = 49; the Time
				// and Distance titles both start there, so they line up.
				targetY = stringY - timeTitleHeight + timeTitleDescent;
				// タイムタイトルラベルのレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mTimeTitleLabel, AbsoluteLayoutFlags.None);
				// タイムタイトルラベルの座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mTimeTitleLabel, new Rectangle(
					targetX, targetY,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// タイム値ラベルの文字幅を取得
				double timeValueWidth = utils.GetMeasureText(mTimeValueLabel);
				// タイム値ラベル座標 X Y を求める
				targetX = lapAreaWidth + timeTitleWidth + 4;
				// The time value sits on the same upper baseline as its title, 4 after the title's
				// width.
				targetY = stringY - timeHeight + timeDescent;
				// タイムラベルレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mTimeValueLabel, AbsoluteLayoutFlags.None);
				// タイムラベル座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mTimeValueLabel, new Rectangle(
					targetX, targetY,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// ---距離---
				// 距離タイトルラベルの高さを取得
				double distanceTitleHeight = utils.GetHeight2(mDistanceTitleLabel, -1);
				// 距離タイトルラベルのテキストサイズのディセント値を取得
				double distanceTitleDescent = utils.GetFontMetricsDescent(
					mDistanceTitleLabel.DesignFont, mDistanceTitleLabel.FontSize);
				// 距離タイトルラベルの文字幅を取得
				double distanceTitleWidth = utils.GetMeasureText(mDistanceTitleLabel);
				// 距離タイトルラベルの座標 X Y を求める
				targetX = lapAreaWidth;
				targetY = baseY - distanceTitleHeight + distanceTitleDescent;
				// 距離タイトルラベルのレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mDistanceTitleLabel, AbsoluteLayoutFlags.None);
				// 距離タイトルラベルの座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mDistanceTitleLabel, new Rectangle(
					targetX, targetY,
					AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// 距離値ラベルの高さを取得
				double distanceValueHeight = utils.GetHeight2(
					mDistanceValueLabel, -1);
				// 距離値ラベルのテキストサイズのディセント値を取得
				double distanceValueDescent =
					utils.GetFontMetricsDescent(mDistanceValueLabel.DesignFont,
												mDistanceValueLabel.FontSize);
				// 距離値ラベルの文字幅を取得
				double distanceValueWidth = utils.GetMeasureText(mDistanceValueLabel);
				// 距離値ラベル座標 X Y を求める
				targetX = lapAreaWidth + distanceTitleWidth + 4;
				// The distance value sits 4 after its title on the lower baseline. Its text is the
				// n3 format in the current culture, e.g. 5.25 gives 5.250, followed by the km or
				// mi resource chosen by DistanceUnit.
				targetY = baseY - distanceValueHeight + distanceValueDescent;
				// 距離値ラベルレイアウト値を設定
				AbsoluteLayout.SetLayoutFlags(mDistanceValueLabel, AbsoluteLayoutFlags.None);
				// 距離値ラベル座標とサイズをレイアウトに設定
				AbsoluteLayout.SetLayoutBounds(mDistanceValueLabel,
											   new Rectangle(
												   targetX, targetY,
												   AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			/// <summary>
			/// 経過時間を文字列に変換する
			/// </summary>
			/// <param name="aTime">経過時間</param>
			/// <returns>変換した文字列</returns>
			public static string CreateTimeString(TimeSpan aTime)
			{
				// 表示単位によって表示フォーマットを切り替える
				string stringTime;
				// 1時間未満か？
				if (aTime.Hours == 0)
				{
					// 1分未満か？
					if (aTime.Minutes == 0)
					{
						// 0.000
						stringTime = String.Format(CULTUREINFO_US,
							// 0.000
							"{0:0}.{1:000}",
							// 0.000
							aTime.Seconds, aTime.Milliseconds);
					}
					else
					{
						// 0'00.000
						stringTime = String.Format(CULTUREINFO_US,
							// 0'00.000
							"{0:0}'{1:00}.{2:000}",
							// 0'00.000
							aTime.Minutes, aTime.Seconds, aTime.Milliseconds);
					}
				}
				else
				{
					// 0:00'00.000
					stringTime = String.Format(CULTUREINFO_US,
						//0:00'00.000
						"{0:0}:{1:00}'{2:00}.{3:000}",
						// 0:00'00.000
						aTime.Hours, aTime.Minutes, aTime.Seconds, aTime.Milliseconds);
				}
				// The format depends on the Hours and Minutes components: 45.2 s gives 45.200,
				// 75.5 s gives 1'15.500, and 1 h 2 min 3.004 s gives 1:02'03.004.
				return stringTime;
			}

			/// <summary>
			/// 距離を文字列に変換する
			/// </summary>
			/// <param name="aDistance">距離</param>
			/// <returns>変換した文字列</returns>
			private string CreateDistanceString(double aDistance)
			{
				// 0.000
				return aDistance.ToString("n3");
			}
		}
	}
}
