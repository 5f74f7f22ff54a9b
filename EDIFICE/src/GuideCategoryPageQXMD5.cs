/*
 * Builds the QXMD5 guide category page with two categories, world time and stopwatch. Each
 * category shows a line image of the watch face, with balloons and labels placed around it. The
 * overrides hand the base GuideCategoryPage fixed settings: the category list, the matching watch
 * modes, the category bar's size and font, and the height left for the detail view. InitializeView
 * fills mGuideContent, places mWatchView around a center Y taken from the content area, and
 * creates mDetailLabels. SetLabels then builds every view, adds it to its category's detail layout
 * and records it in mDetailLabels by LabelId. LayoutLabels reads those views back, positions each
 * one relative to the watch center and then drops the dictionary, so the three must run in that
 * order.
 */
namespace EDIFICE
{
    using CASIO_Lib;
    using CASIO_UI_Kit;
    using System.Collections.Generic;
    using Xamarin.Forms;
    /// <summary>
    /// ガイド画面用カテゴリーページ
    /// </summary>
    internal sealed class GuideCategoryPageQXMD5 : GuideCategoryPage
    {
        //////////////////////////////
        // 定数
        //////////////////////////////

        /// <summary>
        /// カテゴリ選択バーの高さ
        /// </summary>
        private const double CATEGORY_BAR_HEIGHT = 31;

        /// <summary>
        /// カテゴリ選択バーの列数
        /// </summary>
        private const int CATEGORY_BAR_COLUMN = 2;

        /// <summary>
        /// カテゴリ選択バーの行数
        /// </summary>
        private const int CATEGORY_BAR_ROW = 1;

        /// <summary>
        /// カテゴリ選択バーの項目の高さ
        /// </summary>
        private const double CATEGORY_ITEM_HEIGHT = 30;

        /// <summary>
        /// カテゴリ選択バーのテキストサイズ
        /// </summary>
        private const double CATEGORY_FONT_SIZE = 11;

        //-----------------------
        // 時計配置
        //-----------------------
        /// <summary> 時計横幅 </summary>
        private const double WATCH_WIDTH  = 274;
        /// <summary> 時計高さ </summary>
        private const double WATCH_HEIGHT = 480;

        /// <summary> 線画の横幅 </summary>
        private const double LINE_IMAGE_WIDTH  = 290;
        /// <summary> 線画の高さ </summary>
        private const double LINE_IMAGE_HEIGHT = 382;

        /// <summary>
        /// Distances passed to the ToScreenPositon helpers together with the watch center. Top and
        /// bottom, 191, equal half of LINE_IMAGE_HEIGHT (382), while left and right are 140. A few
        /// placements below pass literal values in place of these.
        /// </summary>
        private const double LABEL_OFFSET_LEFT   = 140;
        private const double LABEL_OFFSET_RIGHT  = 140;
        private const double LABEL_OFFSET_TOP    = 191;
        private const double LABEL_OFFSET_BOTTOM = 191;

        /// <summary>
        /// Extra width added to some measured widths before positioning. The tap controls are sized
        /// with the measured width without it.
        /// </summary>
        private const double LINE_BOX_SPACING = 3;
        /// <summary>
        /// Subtracted, together with the first balloon's measured height, from the top offset of
        /// the second stopwatch balloon.
        /// </summary>
        private const double LABEL_SPACING = 5;

        /// <summary>
        /// 詳細画面が表示する項目
        /// </summary>
        private enum LabelId
        {
            /// <summary> BLNがデレキャンリーチしました </summary>
            WorldTime_BlnConnect,
            /// <summary> BLNがデレキャンリーチしました の周りのタップ領域 </summary>
            WorldTime_BlnConnectTapArea,
            /// <summary> ワールドタイムデータが更新されます </summary>
            WorldTime_LblWorldTime,
            /// <summary> 24時間針は基準都市... </summary>
            WorldTime_Lbl24HourHand,
            /// <summary> ストップウォッチの計測を開始... </summary>
            WorldTime_LblStopwatchStart,
            /// <summary> 曜日は2回押してすぐ... </summary>
            WorldTime_LblDayOfWeek,
            /// <summary> スタート/ストップが計測を開始しま </summary>
            StopWatch_BlnStartStop,
            /// <summary> 2秒間長押しでリセットし、モー </summary>
            StopWatch_BlnModeSwitching,
            /// <summary> 目標時間に到達とバイブで知らせま </summary>
            StopWatch_BlnTargetTime,
            /// <summary> 目標時間に到達とバイブで知らせま の周りのタップ領域 </summary>
            StopWatch_BlnTargetTimeTapArea,
            /// <summary> ストップウォッチの時と分の針は、... </summary>
            StopWatch_LblHourMinute,
            /// <summary> ストップウォッチの60秒針は、デ... </summary>
            StopWatch_LblSec,
            /// <summary> ラップ計測中の中／長押しでリセッ... </summary>
            StopWatch_LblLapReset,
        }

        //////////////////////////////
        // static
        //////////////////////////////

        /// <summary> カテゴリ設定 </summary>
        private static readonly List<CateId> mCategories = new List<CateId> {
            CateId.WorldTime, 
            CateId.StopWatch
        };

        /// <summary> ガイドの形式設定 </summary>
        private static readonly WatchView.WatchMode[] mWatchModes = new[] { 
            WatchView.WatchMode.GuideCate_WorldTime, 
            WatchView.WatchMode.GuideCate_StopWatch 
        };

        //////////////////////////////
        // member
        //////////////////////////////

        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        /// <summary> 詳細ビューが持つラベル </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        /// <summary>
        /// Recomputed on each read from the current ContentsArea height: the height below the
        /// status bar, scaled by 0.56. For example, 600 points below the status bar gives 336.
        /// InitializeView and both layout methods read it separately, so they agree only while the
        /// content area keeps its height.
        /// </summary>
        private double WatchCenterY => (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56;

        //////////////////////////////
        // method
        //////////////////////////////

        /// <summary>
        /// 中心位置と高さから時計の上端位置を求める
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Subtracts half the height to go from center to top, then the navigation bar and the
            // 31-point category bar, which are the same bars DetailViewHeight removes. With a
            // center of 336 and the 382-point line image this gives 336 − 191 −
            // NAVIGATION_BAR_HEIGHT − 31. With a height of 0, as the layout methods pass, it
            // returns the center itself in that frame.
            return aCenterY - aHeight / 2 - CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
        }

        /// <summary>
        /// Passes the show type to the base page unchanged; this class does its own view work in
        /// the overrides below.
        /// </summary>
        public GuideCategoryPageQXMD5(ShowType aShowType) : base(aShowType)
        {
        }

        protected override List<CateId> Categories()
        {
            // Returns the shared static list itself, not a copy, so a change made through it
            // affects every instance of this page. It lists WorldTime then StopWatch, in the same
            // order as mWatchModes.
            return mCategories;
        }

        protected override WatchView.WatchMode[] WatchModes()
        {
            // Like Categories, this returns the static array directly, so its elements can be
            // changed by whoever receives it.
            return mWatchModes;
        }

        protected override double DetailViewHeight()
        {
            // The content height minus the status bar, the navigation bar and the 31-point
            // category bar: a content height H leaves H − STATUS_BAR_HEIGHT −
            // NAVIGATION_BAR_HEIGHT − 31. CalcWatchTopYpos removes the same bars, so watch
            // placement and detail height share one frame.
            return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
        }

        /// <summary>
        /// These four overrides give the base page a fixed category bar: 31 points high, 2 columns
        /// in 1 row (room for the two entries in mCategories), 30-point items and 11-point text.
        /// </summary>
        protected override double CategoryBarHeight()
        {
            return CATEGORY_BAR_HEIGHT;
        }

        protected override int CategoryBarColumn()
        {
            return CATEGORY_BAR_COLUMN;
        }

        protected override int CategoryBarRow()
        {
            return CATEGORY_BAR_ROW;
        }

        protected override double CategoryItemHeight()
        {
            return CATEGORY_ITEM_HEIGHT;
        }

        protected override double CategoryFontSize()
        {
            return CATEGORY_FONT_SIZE;
        }

        /// <summary>
        /// Must run before SetLabels, because the mDetailLabels dictionary created at its end is
        /// where SetLabels records every view. LayoutLabels later sets that dictionary to null, so
        /// each SetLabels/LayoutLabels pass needs this method to run again first.
        /// </summary>
        protected override void InitializeView()
        {
            // Read once, so both guide images and the watch view are placed from the same center
            // even if the content area changes during this method. Both images carry X 0.5 with
            // the XProportional flag, and their Y is the center minus half of LINE_IMAGE_HEIGHT,
            // after the bar offsets.
            double centerY = WatchCenterY;

            //-----------------------
            // ガイドカテゴリ
            //-----------------------
            mGuideContent = new Dictionary<CateId, GuideContent>{
                { CateId.WorldTime,  new GuideContent{CategoryName = Resx.AppResources.guide_world_time,  ImageSourceName = "qx_md5_guide_face_wt", ImagePosX=0.5, ImagePosY=CalcWatchTopYpos(centerY, LINE_IMAGE_HEIGHT), ImageWidth=LINE_IMAGE_WIDTH, ImageHeight=LINE_IMAGE_HEIGHT, LayoutFlags = AbsoluteLayoutFlags.XProportional } },
                { CateId.StopWatch,  new GuideContent{CategoryName = Resx.AppResources.guide_stopwatch,     ImageSourceName = "qx_md5_guide_face_sw", ImagePosX=0.5, ImagePosY=CalcWatchTopYpos(centerY, LINE_IMAGE_HEIGHT), ImageWidth=LINE_IMAGE_WIDTH, ImageHeight=LINE_IMAGE_HEIGHT, LayoutFlags = AbsoluteLayoutFlags.XProportional } },
            };

            //-----------------------
            // 時計View
            //-----------------------
            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXMD5, WatchView.WatchMode.GuideCategory);
            // With only XProportional set, X 0.5 centers the 274-point-wide watch horizontally
            // while Y, width and height stay absolute. Its top uses half of WATCH_HEIGHT (240), so
            // the 480-point watch and the 382-point image share one vertical center.
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, CalcWatchTopYpos(centerY, WATCH_HEIGHT), WATCH_WIDTH, WATCH_HEIGHT));
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);

            //-----------------------
            // 詳細ラベル
            //-----------------------
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// 詳細画面用のラベルを作成する
        /// </summary>
        protected override void SetLabels()
        {
            // World time views are built first, then stopwatch views, each into its own category's
            // layout under distinct keys, so the order does not change placement. Calling this
            // twice on the same dictionary would throw, since Dictionary.Add rejects duplicate
            // keys.
            SetGuideLabels_WorldTime();
            SetGuideLabels_StopWatch();
        }

        /// <summary>
        /// 詳細画面用のラベルのレイアウトを調整する
        /// </summary>
        protected override void LayoutLabels()
        {
            // Reads every view recorded by SetLabels, so it must follow it. After
            // SwitchCategorySelector(0) the dictionary is set to null, so a second call without
            // InitializeView and SetLabels first would fail on the null dictionary.
            LayoutGuideLabels_WorldTime();
            LayoutGuideLabels_StopWatch();

            // 文字要素のレイアウト情報の設定
            SwitchCategorySelector(0);

            // 不要になったため。
            mDetailLabels = null;
        }

        /// <summary>
        /// Builds the world time category: one balloon whose detail joins three resource strings
        /// with newlines, a tap control, and four labels. The tap control is added after the
        /// balloon, so it comes later in the child order and sits above it.
        /// LayoutGuideLabels_WorldTime gives the tap control the balloon's origin and measured
        /// size.
        /// </summary>
        private void SetGuideLabels_WorldTime()
        {
            GuideBalloonView vView1 = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = ReplaceLineCode(Resx.AppResources.guide_time_adjustment + "\n" + Resx.AppResources.guide_connection  + "\n" + Resx.AppResources.guide_phone_finder),
                DetailAutomationId = "ATLabel_WorldTimeView1Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };

            mDetailLayouts[CateId.WorldTime].Children.Add(vView1);
            CasioCompoundControl vTapArea1 = new CasioCompoundControl{ AutomationId = "ATControl_WorldTime1" };
            vTapArea1.Clicked += WorldTime1TapArea_Clicked;
            mDetailLayouts[CateId.WorldTime].Children.Add(vTapArea1);

            // Left-aligned text, as are Label2 and Label4, while Label3 is right-aligned. Label4's
            // text is used as is and is not passed through ReplaceLineCode like the others.
            CasioLabel Label1 = new CasioLabel
            {
                Text = ReplaceLineCode(Resx.AppResources.guide_world_time_2)
                , AutomationId              = "ATLabel_WorldTimeLabel1"
                , Style                     = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment   = TextAlignment.Start,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(Label1);

            CasioLabel Label2 = new CasioLabel
            {
                Text = ReplaceLineCode(Resx.AppResources.guide_24_hour_hand)
                , AutomationId              = "ATLabel_WorldTimeLabel2"
                , Style                     = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment   = TextAlignment.Start,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(Label2);

            CasioLabel Label3 = new CasioLabel
            {
                Text = ReplaceLineCode(Resx.AppResources.guide_stopwatch + "\n" + Resx.AppResources.guide_start + "\n" + Resx.AppResources.guide_mode_switch_3)
                , AutomationId              = "ATLabel_WorldTimeLabel3"
                , Style                     = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment   = TextAlignment.End,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(Label3);

            CasioLabel Label4 = new CasioLabel
            {
                Text = Resx.AppResources.guide_day
                , AutomationId              = "ATLabel_WorldTimeLabel4"
                , Style                     = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment   = TextAlignment.Start,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(Label4);

            // These keys must match the ones read back in LayoutGuideLabels_WorldTime. A key left
            // out makes GetValueOrDefault return null there, and the first member access then
            // fails.
            mDetailLabels.Add(LabelId.WorldTime_BlnConnect, vView1);
            mDetailLabels.Add(LabelId.WorldTime_BlnConnectTapArea, vTapArea1);
            mDetailLabels.Add(LabelId.WorldTime_LblWorldTime, Label1);
            mDetailLabels.Add(LabelId.WorldTime_Lbl24HourHand, Label2);
            mDetailLabels.Add(LabelId.WorldTime_LblStopwatchStart, Label3);
            mDetailLabels.Add(LabelId.WorldTime_LblDayOfWeek, Label4);
        }

        /// <summary>
        /// Builds the stopwatch category: two titled balloons without links, one untitled balloon
        /// with a link at the bottom, a tap control for that third balloon, and three labels. As
        /// with world time, the tap control is added after the balloon it covers so it lies above
        /// it.
        /// </summary>
        private void SetGuideLabels_StopWatch()
        {
            GuideBalloonView vView1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView1Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_start_stop,
                DetailAutomationId = "ATLabel_StopWatchView1Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(vView1);

            GuideBalloonView vView2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold_2s,
                TitleAutomationId = "ATLabel_StopWatchView2Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_reset_mode_switch,
                DetailAutomationId = "ATLabel_StopWatchView2Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(vView2);

			// Only this balloon gets a tap control; the first two have neither a link nor a
			// control.
			GuideBalloonView vView3 = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
			{
				Detail = ReplaceLineCode(Resx.AppResources.guide_target_time_indicator_2),
				DetailAutomationId = "ATLabel_StopWatchView3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.StopWatch].Children.Add(vView3);

            // A click on it opens the target time indicator guide through
            // StopWatch1TapArea_Clicked.
            CasioCompoundControl vTapArea1 = new CasioCompoundControl { AutomationId = "ATControl_StopWatch1" };
            vTapArea1.Clicked += StopWatch1TapArea_Clicked;
			mDetailLayouts[CateId.StopWatch].Children.Add(vTapArea1);

            CasioLabel Label1 = new CasioLabel
            {
                Text = ReplaceLineCode(Resx.AppResources.guide_stopwatch_hours_minutes)
                , AutomationId = "ATLabel_StopWatchLabel1"
                , Style = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment = TextAlignment.Start,
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(Label1);

            CasioLabel Label2 = new CasioLabel
            {
                Text = Resx.AppResources.guide_stopwatch_seconds
                , AutomationId = "ATLabel_StopWatchLabel2"
                , Style = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment = TextAlignment.Start,
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(Label2);

            CasioLabel Label3 = new CasioLabel
            {
                Text = ReplaceLineCode(Resx.AppResources.guide_lap_reset + "\n" + Resx.AppResources.guide_during_reset_state_2 + "\n" + Resx.AppResources.guide_mode_switch)
                , AutomationId = "ATLabel_StopWatchLabel3"
                , Style = GuideStyle.GuideLabelStyle()
                , HorizontalTextAlignment = TextAlignment.End,
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(Label3);

            // Each view is stored under its LabelId so LayoutGuideLabels_StopWatch can fetch it
            // and cast it back. Balloons are cast to GuideBalloonView and labels to CasioLabel, so
            // storing another type under a key would throw InvalidCastException there.
            mDetailLabels.Add(LabelId.StopWatch_BlnStartStop, vView1);
            mDetailLabels.Add(LabelId.StopWatch_BlnModeSwitching, vView2);
            mDetailLabels.Add(LabelId.StopWatch_BlnTargetTime, vView3);
            mDetailLabels.Add(LabelId.StopWatch_BlnTargetTimeTapArea, vTapArea1);
            mDetailLabels.Add(LabelId.StopWatch_LblHourMinute, Label1);
            mDetailLabels.Add(LabelId.StopWatch_LblSec, Label2);
            mDetailLabels.Add(LabelId.StopWatch_LblLapReset, Label3);
        }

        /// <summary>
        /// Positions the world time views around the watch center, then makes the category's
        /// background visible. For each view, the width is measured and GetHeight2 computes the
        /// height for that width; both go to a ToScreenPositon helper. Only the resulting position
        /// is kept, since the bounds use AutoSize for width and height.
        /// </summary>
        private void LayoutGuideLabels_WorldTime()
        {
            // A height of 0 makes CalcWatchTopYpos return the watch center in detail-area
            // coordinates, not a top edge. Every offset below is measured from this point.
            double watchTopYpos = CalcWatchTopYpos(WatchCenterY, 0);

            //-----------------------
            // BLNがデレキャンリーチしました
            //-----------------------
            GuideBalloonView vView1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnect);
            double vView1Width  = vView1.GetWidth();
            double vView1Height = vView1.GetHeight();
            // The width passed for positioning includes LINE_BOX_SPACING, 3 more than the measured
            // width, while the tap control below uses the measured width.
            Point vView1Pos = ToScreenPositonBottomRight(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, vView1Width + LINE_BOX_SPACING, vView1Height);
            AbsoluteLayout.SetLayoutFlags(vView1, AbsoluteLayoutFlags.None);
            // Flags None makes X and Y absolute, and AutoSize lets the balloon take its own size
            // rather than the measured one.
            AbsoluteLayout.SetLayoutBounds(vView1, new Rectangle(vView1Pos.X, vView1Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // BLNがデレキャンリーチしました の周りのタップ領域
            //-----------------------
            View vView1TapArea = mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(vView1TapArea, AbsoluteLayoutFlags.None);
            // Unlike the balloon, the tap control gets the measured width and height explicitly at
            // the same origin, so it covers the balloon's box.
            AbsoluteLayout.SetLayoutBounds(vView1TapArea, new Rectangle(vView1Pos.X, vView1Pos.Y, vView1Width, vView1Height));

            //-----------------------
            // ワールドタイムデータが更新されます
            //-----------------------
            CasioLabel Label1 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTime);
            // One point is added to the measured width and the height is computed for that wider
            // width, so positioning uses the wider box. The label itself still sizes through
            // AutoSize.
            double Label1Width = GetWidth(Label1) + 1;
            double Label1Height = mUtil.GetHeight2(Label1, Label1Width);
            Point Label1Pos = ToScreenPositonBottomLeft(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, Label1Width, Label1Height);
            AbsoluteLayout.SetLayoutFlags(Label1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label1, new Rectangle(Label1Pos.X, Label1Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 24時間針は基準都市...
            //-----------------------
            CasioLabel Label2 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_Lbl24HourHand);
            // No extra width here, unlike Label1 and Label4.
            double Label2Width = GetWidth(Label2);
            double Label2Height = mUtil.GetHeight2(Label2, Label2Width);
            // Uses the top offset of 191; the other world time labels use the bottom offset or
            // literal values.
            Point Label2Pos = ToScreenPositonTopLeft(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, Label2Width, Label2Height);
            AbsoluteLayout.SetLayoutFlags(Label2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label2, new Rectangle(Label2Pos.X, Label2Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // ストップウォッチの計測を開始...
            //-----------------------
            CasioLabel Label3 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblStopwatchStart);
            // Widened by LINE_BOX_SPACING (3) rather than by 1 before the height is computed.
            double Label3Width = GetWidth(Label3) + LINE_BOX_SPACING;
            double Label3Height = mUtil.GetHeight2(Label3, Label3Width);
            Point Label3Pos = ToScreenPositonTopRight(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, Label3Width, Label3Height);
            AbsoluteLayout.SetLayoutFlags(Label3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label3, new Rectangle(Label3Pos.X, Label3Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 曜日は2回押してすぐ...
            //-----------------------
            CasioLabel Label4 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblDayOfWeek);
            double Label4Width = GetWidth(Label4) + 1;
            double Label4Height = mUtil.GetHeight2(Label4, Label4Width);
            // Literal offsets 24 and 120 take the place of LABEL_OFFSET_LEFT and
            // LABEL_OFFSET_BOTTOM, so this label does not move if those constants change.
            Point Label4Pos = ToScreenPositonBottomLeft(watchTopYpos, 24, 120, Label4Width, Label4Height);
            AbsoluteLayout.SetLayoutFlags(Label4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label4, new Rectangle(Label4Pos.X, Label4Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 背景
            //-----------------------

            // レイアウトを設定
            View vBackground = mDetailBackground.GetValueOrDefault(CateId.WorldTime);

            // Viewを表示
            vBackground.IsVisible = true;
        }

        /// <summary>
        /// Follows the same steps as the world time layout for the stopwatch views and ends by
        /// making the stopwatch background visible. The second balloon's position depends on the
        /// first balloon's measured height, so the first must be measured before it.
        /// </summary>
        private void LayoutGuideLabels_StopWatch()
        {
            double watchTopYpos = CalcWatchTopYpos(WatchCenterY, 0); // Cを中心に上下240ptが時計の幅だと考える

            //-----------------------
            // スタート/ストップが計測を開始します
            //-----------------------
            GuideBalloonView vView1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStartStop);
            double vView1Width = vView1.GetWidth();
            double vView1Height = vView1.GetHeight();
            Point vView1Pos = ToScreenPositonTopRight(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, vView1Width, vView1Height);
            AbsoluteLayout.SetLayoutFlags(vView1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(vView1, new Rectangle(vView1Pos.X, vView1Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 2秒間長押しでリセットし、モー
            //-----------------------
            GuideBalloonView vView2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnModeSwitching);
            double vView2Width = vView2.GetWidth();
            double vView2Height = vView2.GetHeight();
            // Places the second balloon relative to the first: the top offset shrinks by the first
            // balloon's height plus LABEL_SPACING. With a 40-point first balloon the offset
            // becomes 191 − 40 − 5 = 146.
            Point vView2Pos = ToScreenPositonTopRight(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP - vView1Height - LABEL_SPACING, vView2Width, vView2Height);
            AbsoluteLayout.SetLayoutFlags(vView2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(vView2, new Rectangle(vView2Pos.X, vView2Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 目標時間に到達とバイブで知らせま
            //-----------------------
            GuideBalloonView vView3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnTargetTime);
            double vView3Width = vView3.GetWidth();
            double vView3Height = vView3.GetHeight();
            // A left offset of −33 takes the place of the shared left offset. The width again
            // includes LINE_BOX_SPACING, while the tap control below gets the measured width.
            Point vView3Pos = ToScreenPositonBottomRight(watchTopYpos, -33, LABEL_OFFSET_BOTTOM, vView3Width + LINE_BOX_SPACING, vView3Height);
            AbsoluteLayout.SetLayoutFlags(vView3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(vView3, new Rectangle(vView3Pos.X, vView3Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 目標時間に到達とバイブで知らせま の周りのタップ領域
            //-----------------------
            View vView3TapArea = mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnTargetTimeTapArea);
            AbsoluteLayout.SetLayoutFlags(vView3TapArea, AbsoluteLayoutFlags.None);
            // Same origin as the third balloon and its measured size, so the tap control covers
            // that balloon.
            AbsoluteLayout.SetLayoutBounds(vView3TapArea, new Rectangle(vView3Pos.X, vView3Pos.Y, vView3Width, vView3Height));

            // Writes the tap control's AutomationId, position and size to the debug log with an
            // empty tag.
            Log.Debug("", "GuideCategoryPageQXMD5.LayoutGuideLabels_StopWatch() : AutomationId={0}, pos={1}, vView3Width={2}, vView3Height={3}", vView3TapArea.AutomationId, vView3Pos, vView3Width, vView3Height);

            //-----------------------
            // ストップウォッチの時と分の針は、...
            //-----------------------
            CasioLabel Label1 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblHourMinute);
            double Label1Width = GetWidth(Label1) + 1;
            double Label1Height = mUtil.GetHeight2(Label1, Label1Width);
            // A bottom offset of 116 replaces LABEL_OFFSET_BOTTOM for this label only.
            Point Label1Pos = ToScreenPositonBottomLeft(watchTopYpos, LABEL_OFFSET_LEFT, 116, Label1Width, Label1Height);
            AbsoluteLayout.SetLayoutFlags(Label1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label1, new Rectangle(Label1Pos.X, Label1Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // ストップウォッチの60秒針は、デ...
            //-----------------------
            CasioLabel Label2 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblSec);
            double Label2Width = GetWidth(Label2);
            double Label2Height = mUtil.GetHeight2(Label2, Label2Width);
            // Placed like the world time 24-hour label: measured width without padding, top-left
            // helper at the shared offsets.
            Point Label2Pos = ToScreenPositonTopLeft(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, Label2Width, Label2Height);
            AbsoluteLayout.SetLayoutFlags(Label2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label2, new Rectangle(Label2Pos.X, Label2Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // ラップ計測中の中／長押しでリセッ...
            //-----------------------
            CasioLabel Label3 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblLapReset);
            double Label3Width = GetWidth(Label3) + 1;
            double Label3Height = mUtil.GetHeight2(Label3, Label3Width);
            // Width padded by 1 as in Label1, then placed with the bottom-right helper at the
            // shared offsets.
            Point Label3Pos = ToScreenPositonBottomRight(watchTopYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, Label3Width, Label3Height);
            AbsoluteLayout.SetLayoutFlags(Label3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(Label3, new Rectangle(Label3Pos.X, Label3Pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            //-----------------------
            // 背景
            //-----------------------

            // レイアウトを設定
            View vBackground = mDetailBackground.GetValueOrDefault(CateId.StopWatch);

            // Viewを表示
            vBackground.IsVisible = true;
        }

        /// <summary>
        /// Worldタイム画面に遷移する
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aArg"></param>
        private void WorldTime1TapArea_Clicked(object aSender, System.EventArgs aArg)
        {
            // Each click creates a new GuideTimeReceptionPageQXMD5 and hands it, with the clicked
            // control, to the base OnTapAction. The cast relies on this handler being attached
            // only to the CasioCompoundControl created in SetGuideLabels_WorldTime.
            OnTapAction((CasioCompoundControl)aSender, new GuideTimeReceptionPageQXMD5());
        }

        /// <summary>
        /// 目標時間インジケーター画面に遷移する
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aArg"></param>
        private void StopWatch1TapArea_Clicked(object aSender, System.EventArgs aArg)
        {
            // Same pattern as WorldTime1TapArea_Clicked, creating a fresh
            // GuideTargetTimeIndicatorPageQXMD5 on each click for the control made in
            // SetGuideLabels_StopWatch.
            OnTapAction((CasioCompoundControl)aSender, new GuideTargetTimeIndicatorPageQXMD5());
        }
    }
}
