/*
 * Sets up the category guide page for one watch model. It supplies seven categories and their
 * watch modes, the sizes of the category bar, a line illustration per category, and for each
 * category a set of balloons, plain labels and invisible tap areas placed around the watch center.
 * The three overrides depend on one another in order. InitializeView creates the content table,
 * the watch view and an empty mDetailLabels. SetLabels builds every view, adds it to its
 * category's detail layout and records it under a LabelId. LayoutLabels reads those records back
 * to compute absolute positions, selects the first category and then releases the dictionary. Tap
 * areas open setting sub-pages, and the title taps of the two DataRecall categories swap between
 * DataRecall1 and DataRecall2.
 */
using System;
using CASIO_UI_Kit;
using Xamarin.Forms;
using System.Collections.Generic;
using CASIO_Lib;

namespace EDIFICE
{
    /// <summary>
    /// 共通ガイドページ(カテゴリ表示)[QXMD1用]
    /// </summary>
    internal sealed class GuideCategoryPageQXMD1 : GuideCategoryPage
    {
        #region 定数

        /// <summary>カテゴリバークラスの高さ</summary>
        private const double CATEGORY_BAR_HEIGHT = 61.5;

        /// <summary>カテゴリバークラスの列数</summary>
        private const int CATEGORY_BAR_COLUMN = 3;

        /// <summary>カテゴリバークラスの行数</summary>
        private const int CATEGORY_BAR_ROW = 2;

        /// <summary>カテゴリーアイテム(タイトル)の高さ</summary>
        private const double CATEGORY_ITEM_HEIGHT = 30;

        /// <summary>カテゴリー(タイトル)のフォントサイズ</summary>
        private const double CATEGORY_FONT_SIZE = 11;

        /// <summary>ウオッチ画像の横幅</summary>
        private const double WATCH_WIDTH = 274;

        /// <summary>ウオッチ画像の高さ</summary>
        private const double WATCH_HEIGHT = 480;

        /// <summary>ラインイラスト画像の横幅</summary>
        private const double LINE_IMAGE_WIDTH = 290;

        /// <summary>ラインイラスト画像の高さ</summary>
        private const double LINE_IMAGE_HEIGHT = 422;

        /// <summary>詳細画面のボックスレイアウト判定ラインの左余白</summary>
        private const double LABEL_OFFSET_LEFT = 140;

        /// <summary>詳細画面のボックスレイアウト判定ラインの右余白</summary>
        private const double LABEL_OFFSET_RIGHT = 140;

        /// <summary>詳細画面のボックスレイアウト判定ラインの上余白</summary>
        private const double LABEL_OFFSET_TOP = 192;

        /// <summary>詳細画面のボックスレイアウト判定ラインの下余白</summary>
        private const double LABEL_OFFSET_BOTTOM = 192;

        /// <summary>ラインイラストとボックス間の間隔</summary>
        private const double LINE_BOX_SPACING = 3;

        /// <summary>ボックス間の間隔</summary>
        private const double BOX_BOX_SPACING = 5;

        /// <summary>詳細表示部の高さ</summary>
        private const double DETAIL_VIEW_HEIGHT = 480;
        #endregion

        /// <summary>カテゴリと表記ラベルのリソースIDのマッピング</summary>
        private static readonly List<CateId> mCategories = new List<CateId>() {
            CateId.WatchMode,
            CateId.StopWatch,
            CateId.DataRecall1,
            CateId.Timer,
            CateId.Alarm,
            CateId.WorldTime,
            CateId.DataRecall2
        };

        /// <summary>カテゴリに対応するウオッチモード</summary>
        private static readonly WatchView.WatchMode[] mWatchModes = new WatchView.WatchMode[] {
            WatchView.WatchMode.GuideCate_WatchMode,
            WatchView.WatchMode.GuideCate_StopWatch,
            WatchView.WatchMode.GuideCate_DataRecall1,
            WatchView.WatchMode.GuideCate_Timer,
            WatchView.WatchMode.GuideCate_Alarm,
            WatchView.WatchMode.GuideCate_WorldTime,
            WatchView.WatchMode.GuideCate_DataRecall2
        };

        /// <summary>
        /// 判定ラインラベルのID
        /// </summary>
        private enum LabelId
        {
            /// <summary>WatchMode > 判定ライン「短押し」(ボックス)</summary>
            WatchMode_BlnMode,
            /// <summary>WatchMode > 判定ライン「短押し」(機能説明)</summary>
            WatchMode_BlnSelectView,
            /// <summary>WatchMode > 判定ライン「短押し」(時刻調整画面)</summary>
            WatchMode_BlnTimeAdjustment,
            /// <summary>WatchMode > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            WatchMode_BlnTimeAdjustmentTapArea,
            /// <summary>WatchMode > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            WatchMode_BlnConnect,
            /// <summary>WatchMode > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            WatchMode_BlnConnectTapArea,
            /// <summary>WatchMode > 判定ライン「1.5秒以上長押し」(スマートフォンファインダ)</summary>
            WatchMode_BlnPhoneFinder,
            /// <summary>WatchMode > 判定ライン「短押し」(ホームタイム切替名称変更確認ダイアログ)</summary>
            WatchMode_BlnHomeTime,
            /// <summary>WatchMode > 判定ライン「短押し」(ライト点灯)</summary>
            WatchMode_BlnLight,
            /// <summary>WatchMode > ラベル「曜日」</summary>
            WatchMode_LblMonthDay,
            /// <summary>StopWatch > 判定ライン「短押し」(ボックス)</summary>
            StopWatch_BlnMode,
            /// <summary>StopWatch > 判定ライン「短押し」(ストップ/リセット)</summary>
            StopWatch_BlnStopReset,
            /// <summary>StopWatch > 判定ライン「短押し」(ストップ/リセットタップエリア)</summary>
            StopWatch_BlnStopResetTapArea,
            /// <summary>StopWatch > 判定ライン「短押し」(時刻調整画面)</summary>
            StopWatch_BlnTimeAdjustment,
            /// <summary>StopWatch > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            StopWatch_BlnTimeAdjustmentTapArea,
            /// <summary>StopWatch > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            StopWatch_BlnConnect,
            /// <summary>StopWatch > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            StopWatch_BlnConnectTapArea,
            /// <summary>StopWatch > 判定ライン「短押し」(スタート/ラップ)</summary>
            StopWatch_BlnStartLap,
            /// <summary>StopWatch > ラベル「スピードメーター」</summary>
            StopWatch_LblSpeedMeter,
            /// <summary>StopWatch > ラベル「ターゲットの時刻指示」</summary>
            StopWatch_LblTargetTime,
            /// <summary>StopWatch > ラベル「999分59秒」</summary>
            StopWatch_LblMinSec,
            /// <summary>DataRecall1 > 機能切替判定ライン「短押し」(ボックス)</summary>
            DataRecall1_BlnMode,
            /// <summary>DataRecall1 > 機能切替判定ライン「短押し」(表示切替)</summary>
            DataRecall1_BlnSelectView,
            /// <summary>DataRecall1 > 機能切替判定ライン「短押し」(表示切替タップエリア)</summary>
            DataRecall1_BlnSelectViewTapArea,
            /// <summary>DataRecall1 > 判定ライン「短押し」(時刻調整画面)</summary>
            DataRecall1_BlnTimeAdjustment,
            /// <summary>DataRecall1 > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            DataRecall1_BlnTimeAdjustmentTapArea,
            /// <summary>DataRecall1 > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            DataRecall1_BlnConnect,
            /// <summary>DataRecall1 > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            DataRecall1_BlnConnectTapArea,
            /// <summary>DataRecall1 > 判定ライン「長押し」(データレコール検索※早送りの説明)</summary>
            DataRecall1_BlnDataSearchPlusFF,
            /// <summary>DataRecall1 > 判定ライン「短押し」(データレコール検索※＋2NDラップNO.の説明)</summary>
            DataRecall1_BlnDataSearchPlus,
            /// <summary>DataRecall1 > ラベル「スピードメーター」</summary>
            DataRecall1_LblSpeedMeter,
            /// <summary>DataRecall1 > ラベル「ターゲットの時刻指示」</summary>
            DataRecall1_LblTargetTime,
            /// <summary>DataRecall1 > ラベル「LAPNUMBERグラフ」</summary>
            DataRecall1_LblLapNumber,
            /// <summary>Timer > 判定ライン「短押し」(ボックス)</summary>
            Timer_BlnMode,
            /// <summary>Timer > 判定ライン「短押し」(ストップ/リセット)</summary>
            Timer_BlnStopReset,
            /// <summary>Timer > 判定ライン「短押し」(時刻調整画面)</summary>
            Timer_BlnTimeAdjustment,
            /// <summary>Timer > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            Timer_BlnTimeAdjustmentTapArea,
            /// <summary>Timer > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            Timer_BlnConnect,
            /// <summary>Timer > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            Timer_BlnConnectTapArea,
            /// <summary>Timer > 判定ライン「短押し」(スタート)</summary>
            Timer_BlnStart,
            /// <summary>Timer > ラベル「タイマーモード」</summary>
            Timer_LblTimerMode,
            /// <summary>Timer > ラベル「時/分/秒」</summary>
            Timer_LblTimerHourMinSec,
            /// <summary>Alarm > 判定ライン「短押し」(ボックス)</summary>
            Alarm_BlnMode,
            /// <summary>Alarm > 判定ライン「短押し」(ON/OFF切り替え)</summary>
            Alarm_BlnSwapOnOff,
            /// <summary>Alarm > 判定ライン「短押し」(時刻調整画面)</summary>
            Alarm_BlnTimeAdjustment,
            /// <summary>Alarm > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            Alarm_BlnTimeAdjustmentTapArea,
            /// <summary>Alarm > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            Alarm_BlnConnect,
            /// <summary>Alarm > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            Alarm_BlnConnectTapArea,
            /// <summary>Alarm > 判定ライン「短押し」(選択)</summary>
            Alarm_BlnSelect,
            /// <summary>Alarm > ラベル「アラームモード」</summary>
            Alarm_LblAlarmMode,
            /// <summary>Alarm > ラベル「アラーム時刻」</summary>
            Alarm_LblAlarmTime,
            /// <summary>WorldTime > 判定ライン「短押し」(ボックス)</summary>
            WorldTime_BlnMode,
            /// <summary>WorldTime > 判定ライン「短押し」(表示都市変更)</summary>
            WorldTime_BlnCityName,
            /// <summary>WorldTime > 判定ライン「短押し」(時刻調整画面)</summary>
            WorldTime_BlnTimeAdjustment,
            /// <summary>WorldTime > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            WorldTime_BlnTimeAdjustmentTapArea,
            /// <summary>WorldTime > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            WorldTime_BlnConnect,
            /// <summary>WorldTime > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            WorldTime_BlnConnectTapArea,
            /// <summary>WorldTime > 判定ライン「長押し」(都市加算※早送りの説明)</summary>
            WorldTime_BlnCityPlusFF,
            /// <summary>WorldTime > 判定ライン「短押し」(都市加算※＋標準時差の説明)</summary>
            WorldTime_BlnCityPlus,
            /// <summary>WorldTime > ラベル「ワールドタイモード」</summary>
            WorldTime_LblWorldTimeMode,
            /// <summary>WorldTime > ラベル「ワールドタイ」</summary>
            WorldTime_LblWorldTime,
            /// <summary>DataRecall2 > 機能切替判定ライン「短押し」(ボックス)</summary>
            DataRecall2_BlnMode,
            /// <summary>DataRecall2 > 機能切替判定ライン「短押し」(表示切替)</summary>
            DataRecall2_BlnSelectView,
            /// <summary>DataRecall2 > 機能切替判定ライン「短押し」(表示切替タップエリア)</summary>
            DataRecall2_BlnSelectViewTapArea,
            /// <summary>DataRecall2 > 判定ライン「短押し」(時刻調整画面)</summary>
            DataRecall2_BlnTimeAdjustment,
            /// <summary>DataRecall2 > 判定ライン「短押し」(時刻調整画面タップエリア)</summary>
            DataRecall2_BlnTimeAdjustmentTapArea,
            /// <summary>DataRecall2 > 判定ライン「1.5秒以上長押し」(接続誘導)</summary>
            DataRecall2_BlnConnect,
            /// <summary>DataRecall2 > 判定ライン「1.5秒以上長押し」(接続誘導タップエリア)</summary>
            DataRecall2_BlnConnectTapArea,
            /// <summary>DataRecall2 > 判定ライン「長押し」(データレコール検索※早送りの説明)</summary>
            DataRecall2_BlnDataSearchPlusFF,
            /// <summary>DataRecall2 > 判定ライン「短押し」(データレコール検索※＋2NDラップNO.の説明)</summary>
            DataRecall2_BlnDataSearchPlus,
            /// <summary>DataRecall2 > ラベル「スピードメーター」</summary>
            DataRecall2_LblSpeedMeter,
            /// <summary>DataRecall2 > ラベル「ターゲットの時刻指示」</summary>
            DataRecall2_LblTargetTime,
            /// <summary>DataRecall2 > ラベル「ラップ−タイム」</summary>
            DataRecall2_LblLapTime
        }

        
        /// <summary>
        /// Lookup from LabelId to the view built for it, shared between the SetGuideLabels_*
        /// builders and the LayoutGuideLabels_* positioners. It is null until InitializeView
        /// creates it, SetLabels fills it, and LayoutLabels sets it back to null once every view
        /// has bounds. After that, any SetGuideLabels_* or LayoutGuideLabels_* call throws
        /// NullReferenceException. Each builder uses Dictionary.Add, so running a builder twice
        /// against the same dictionary throws ArgumentException on the first repeated key.
        /// </summary>
        private System.Collections.Generic.Dictionary<LabelId, View> mDetailLabels;

        /// <summary>端末依存処理ユーティリティ</summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aShowType">遷移元ページのタイプ(アプリ起動導線、ガイドメニュー導線)</param>
        public GuideCategoryPageQXMD1(GuideCategoryPage.ShowType aShowType)
            : base(aShowType)
        {
        }
        
        /// <summary>
        /// 表示する機能カテゴリ一覧を取得する
        /// </summary>
        /// <returns>機能カテゴリ一覧</returns>
        protected override List<GuideCategoryPage.CateId> Categories()
        {
            // Returns the shared static list itself, not a copy, so any change a caller makes
            // alters the category order for every instance of this page. It also shifts the
            // IndexOf results that the DataRecall title-tap handlers rely on. The list holds seven
            // entries, with DataRecall1 at index 2 and DataRecall2 at index 6. Seven is one more
            // than the three-by-two bar grid, which is why CategoryBarLayout places one item by
            // hand.
            return mCategories;
        }

        /// <summary>
        /// ウオッチモード一覧を取得する
        /// </summary>
        /// <returns>ウオッチモード一覧</returns>
        protected override WatchView.WatchMode[] WatchModes()
        {
            // Returns the shared static array of seven modes, written in the same order as
            // mCategories so that each position names the same category; for example index 2 is
            // GuideCate_DataRecall1 and index 6 is GuideCate_DataRecall2. Reordering one
            // collection without the other breaks that position-by-position match. As with
            // Categories, the array itself is handed out, so element writes by a caller are seen
            // by every instance.
            return mWatchModes;
        }

        /// <summary>
        /// 詳細表示部の高さを取得する
        /// </summary>
        /// <returns>詳細表示部の高さ</returns>
        protected override double DetailViewHeight()
        {
            // Returns 480. InitializeView uses the same constant as the watch view's height and
            // passes it to CalcWatchTopYpos, which subtracts half of it (240). Changing
            // DETAIL_VIEW_HEIGHT therefore resizes the detail area and also moves and resizes the
            // watch view.
            return DETAIL_VIEW_HEIGHT;
        }

        /// <summary>
        /// カテゴリバークラスの高さを取得する
        /// </summary>
        /// <returns>カテゴリバークラスの高さ</returns>
        protected override double CategoryBarHeight()
        {
            // Returns 61.5. CalcWatchTopYpos subtracts the same constant from every Y value it
            // produces, so changing the bar height shifts every illustration, the watch and every
            // label placed here by the same amount.
            return CATEGORY_BAR_HEIGHT;
        }

        /// <summary>
        /// カテゴリバークラスの列数を取得する
        /// </summary>
        /// <returns>カテゴリバークラスの列数</returns>
        protected override int CategoryBarColumn()
        {
            // Returns 3. CategoryBarLayout also divides by this constant to give the DataRecall2
            // item a width of one third of the bar.
            return CATEGORY_BAR_COLUMN;
        }

        /// <summary>
        /// カテゴリバークラスの行数を取得する
        /// </summary>
        /// <returns>カテゴリバークラスの行数</returns>
        protected override int CategoryBarRow()
        {
            // Returns 2. Two rows of three give six cells for seven categories. The item
            // repositioned in CategoryBarLayout gets a proportional height of 0.5, which is one
            // row out of two.
            return CATEGORY_BAR_ROW;
        }

        /// <summary>
        /// カテゴリーアイテム高さを取得する
        /// </summary>
        /// <returns>カテゴリーアイテム高さ</returns>
        protected override double CategoryItemHeight()
        {
            // Returns a fixed 30 as the height of each category item's title.
            return CATEGORY_ITEM_HEIGHT;
        }

        /// <summary>
        /// カテゴリアイテムのフォントサイズを取得する
        /// </summary>
        /// <returns>フォントサイズ</returns>
        protected override double CategoryFontSize()
        {
            // Returns 11 as the font size of the category titles. It is independent of
            // CATEGORY_ITEM_HEIGHT, so a larger font needs checking against the 30-unit item
            // height.
            return CATEGORY_FONT_SIZE;
        }

        /// <summary>
        /// Lets the base build the category bar, then changes only the bounds of the DataRecall2
        /// item. That item must already exist in mCategoryItems: otherwise GetValueOrDefault
        /// returns null and the AbsoluteLayout calls below throw.
        /// </summary>
        protected override AbsoluteLayout CategoryBarLayout()
        {
            // The base layout is kept and returned as is, so the only difference from the shared
            // bar is the one child changed below.
            AbsoluteLayout layout = base.CategoryBarLayout();

            //カテゴリーが7つなので位置調整
            CasioCheckboxContainer control = mCategoryItems.GetValueOrDefault(CateId.DataRecall2);

            // AbsoluteLayoutFlags.All makes every value in the rectangle below a proportion of the
            // bar rather than device units.
            AbsoluteLayout.SetLayoutFlags(control, AbsoluteLayoutFlags.All);
            // A proportional X of 1 puts the item's right edge on the bar's right edge, and a Y of
            // 0 puts it in the top row. Its size is 1/3 of the width and half the height. The
            // double casts make 1/3 evaluate to 0.333 instead of the integer result 0. On a bar
            // 360 wide and 61.5 high this gives a 120 by 30.75 cell at X (360 - 120) * 1 = 240 and
            // Y 0, the top-right cell of the grid.
            AbsoluteLayout.SetLayoutBounds(control, new Rectangle(1, 0, (double)1 / (double)CATEGORY_BAR_COLUMN, 0.5));

            return layout;
        }
        #region 実装

        /// <summary>
        /// Fills the per-category content table, creates the watch view and prepares an empty
        /// mDetailLabels. It must run before SetLabels, whose builders add to that dictionary.
        /// Every category gets the same 290 by 422 line illustration, centered horizontally and
        /// vertically centered on the watch center. DataRecall1 and DataRecall2 share the same name
        /// resource and image, so only the balloons built later tell them apart.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override void InitializeView()
        {
            // WatchCenterY is read once and reused for all eight placements below. It depends on
            // the contents area height at the time this runs: for a contents area 700 high it is
            // 420.
            double wYPos = WatchCenterY;

            // Each entry's ImagePosY is CalcWatchTopYpos(center, 422). With a center of 420 that
            // is 420 - 211 - 61.5 = 147.5 minus NAVIGATION_BAR_HEIGHT, so the illustration's
            // middle lines up with the watch center. Only X is proportional, so X 0.5 centers the
            // image horizontally while Y, width and height stay in device units.
            mGuideContent = new Dictionary<CateId, GuideContent>()
            {
                { CateId.WatchMode, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.guide_time_mode,
                    ImageSourceName = "qx_md1_guide_cate_jikoku",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.StopWatch, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.guide_stopwatch,
                    ImageSourceName = "qx_md1_guide_cate_sw",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.DataRecall1, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.stopwatch_data_recall,
                    ImageSourceName = "qx_md1_guide_cate_swdr",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.Timer, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.guide_timer,
                    ImageSourceName = "qx_md1_guide_cate_tm",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.Alarm, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.guide_alarm,
                    ImageSourceName = "qx_md1_guide_cate_al",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.WorldTime, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.guide_world_time,
                    ImageSourceName = "qx_md1_guide_cate_wt",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.DataRecall2, new GuideContent()
                {
                    CategoryName    = Resx.AppResources.stopwatch_data_recall,
                    ImageSourceName = "qx_md1_guide_cate_swdr",
                    ImagePosX       = 0.5,
                    ImagePosY       = CalcWatchTopYpos(wYPos, LINE_IMAGE_HEIGHT),
                    ImageWidth      = LINE_IMAGE_WIDTH,
                    ImageHeight     = LINE_IMAGE_HEIGHT,
                    LayoutFlags     = AbsoluteLayoutFlags.XProportional
                }}
            };

            // 腕時計モデル
            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXMD1, WatchView.WatchMode.GuideCategory);
            // The watch is 274 wide but uses DETAIL_VIEW_HEIGHT (480), not WATCH_HEIGHT, as its
            // height. Its top is therefore the center minus 240 minus both bar heights: with a
            // center of 420 that is 118.5 minus NAVIGATION_BAR_HEIGHT. X 0.5 centers it once the
            // next line makes X proportional.
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, CalcWatchTopYpos(wYPos, DETAIL_VIEW_HEIGHT), WATCH_WIDTH, DETAIL_VIEW_HEIGHT));
            // Only X is proportional, as for the illustration entries, so the watch and each
            // illustration share the same horizontal center at any page width.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // Created empty here for the SetGuideLabels_* builders to fill. Without it, the first
            // Add in SetLabels throws NullReferenceException.
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// Builds the views of all seven categories. Each builder adds its views to mDetailLayouts
        /// for its own category and records them in mDetailLabels under keys no other builder uses,
        /// so the order of these calls does not affect the dictionary. Each builder does assume
        /// that mDetailLayouts already has an entry for its category; if not, the indexer throws
        /// KeyNotFoundException on the first Add.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override void SetLabels()
        {
            // Adds ten WatchMode views: seven balloons, two tap areas and one plain label.
            SetGuideLabels_WatchMode();
            // Adds eleven StopWatch views, including three tap areas.
            SetGuideLabels_StopWatch();
            // Adds twelve DataRecall1 views; its selector balloon starts in state 0.
            SetGuideLabels_DataRecall1();
            // Adds nine Timer views with two tap areas.
            SetGuideLabels_Timer();
            // Adds nine Alarm views with two tap areas.
            SetGuideLabels_Alarm();
            // Adds ten WorldTime views with two tap areas.
            SetGuideLabels_WorldTime();
            // Adds twelve DataRecall2 views; its selector balloon starts in state 1.
            SetGuideLabels_DataRecall2();
        }

        /// <summary>
        /// Positions the views recorded by SetLabels, so it must run after SetLabels and before
        /// anything else clears mDetailLabels. Each LayoutGuideLabels_* method ends by making its
        /// category's detail background visible. When all seven have run, the first category is
        /// selected and the lookup is released.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override void LayoutLabels()
        {
            // Each positioner re-reads WatchCenterY, so a contents area that has changed size
            // since InitializeView places the labels against the new center while the watch keeps
            // its earlier bounds.
            LayoutGuideLabels_WatchMode();
            LayoutGuideLabels_StopWatch();
            LayoutGuideLabels_DataRecall1();
            LayoutGuideLabels_Timer();
            LayoutGuideLabels_Alarm();
            LayoutGuideLabels_WorldTime();
            LayoutGuideLabels_DataRecall2();

            // Passes index 0, which in mCategories is WatchMode, as the initial selection. This
            // comes after every category has been laid out, so the selected one already has its
            // bounds and a visible background.
            base.SwitchCategorySelector(0);

            // Drops the lookup once layout is done; the views stay reachable through
            // mDetailLayouts. From here on, any read of or Add to mDetailLabels throws
            // NullReferenceException, so SetLabels and LayoutLabels run only once for each
            // dictionary that InitializeView creates.
            mDetailLabels = null;
        }
        
        /// <summary>
        /// ウオッチビュー・群衆ラベルの中心のY座標
        /// </summary>
        private double WatchCenterY
        {
            // Puts the watch center at 60% of the contents area height, below the middle: a
            // contents area 700 high gives 420. As a property it reads the current height on every
            // access.
            get { return App.Model.Navigation.ContentsArea.Height * 0.6; }
        }

        /// <summary>
        /// ウオッチ画像の上端のY座標
        /// </summary>
        /// <param name="aCenterY">中心のY座標</param>
        /// <param name="aHeight">ウオッチ画像の高さ</param>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Turns a center Y in contents-area units into the top of a box of the given height,
            // measured from below the navigation bar and the category bar. Example with center 420
            // and height 422: 420 - 211 - NAVIGATION_BAR_HEIGHT - 61.5 = 147.5 -
            // NAVIGATION_BAR_HEIGHT. With a height of 0, as the LayoutGuideLabels_* methods pass,
            // it returns the center itself in that shifted frame. A small contents area can make
            // the result negative, which starts the box above the top of the area.
            return aCenterY - aHeight / 2 - CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
        }

        /// <summary>
        /// Builds the WatchMode views. Only view3 and view4 are TitleAndLinkNext balloons, and only
        /// those two get a CasioCompoundControl tap area. Each tap area is added right after its
        /// balloon. view5 and view6 align their text to End, and the others to Start.
        /// </summary>
        private void SetGuideLabels_WatchMode()
        {
            // The AutomationId strings are the handles UI automation uses to find these elements.
            // Renaming them changes what automated tests can locate, but it does not change layout
            // or behavior.
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_WatchModeView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            // The indexer throws KeyNotFoundException if the base has not created a detail layout
            // for WatchMode.
            mDetailLayouts[CateId.WatchMode].Children.Add(view1);

            // The detail text joins two resources with a newline and runs the result through
            // ReplaceLineCode before display.
            GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = GshockAppPage.ReplaceLineCode(string.Concat(Resx.AppResources.guide_switch_display, "\n", Resx.AppResources.guide_date_time)),
                DetailAutomationId = "ATLabel_WatchModeView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(view2);

            // The first balloon here of type TitleAndLinkNext. The tap area created next is the
            // part that receives the tap and opens the time-adjustment page.
            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_WatchModeView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(view3);

            // The control has no content of its own. LayoutGuideLabels_WatchMode later gives it
            // exactly view3's point, width and height so that it covers the balloon.
            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_WatchMode1"
            };
            // ShortPressArea_Clicked creates a new GuideTimeReceptionPageQXMD1 on every tap. The
            // same handler serves the time-adjustment tap area of every category.
            view3TapArea.Clicked += ShortPressArea_Clicked;
            // Added after view3, so in the AbsoluteLayout it is drawn above the balloon and
            // receives the touches that land on it. Adding it before the balloon would put the
            // balloon on top.
            mDetailLayouts[CateId.WatchMode].Children.Add(view3TapArea);

            // Uses the 1.5-second hold title and the connection text. Its tap area below routes to
            // LongPressArea_Clicked instead of the short-press handler.
            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_WatchModeView4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_WatchModeView4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_WatchMode2"
            };
            // LongPressArea_Clicked creates a new GuideBLEConnectionPageQXMD1 on each tap, as it
            // does for every category's connection balloon.
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.WatchMode].Children.Add(view4TapArea);

            // view5 and view6 align both title and detail to End, unlike the Start-aligned
            // balloons above. They are the two that the layout pass places with the BottomRight
            // helper.
            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_WatchModeView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_phone_finder,
                DetailAutomationId = "ATLabel_WatchModeView5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(view5);

            GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_home_time_name_confirmation_2,
                DetailAutomationId = "ATLabel_WatchModeView6Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(view6);

            // view7 is forced to a width of 40 in the layout pass, so its illumination text is
            // laid out within that width.
            GuideBalloonView view7 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView7Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_illumination,
                DetailAutomationId = "ATLabel_WatchModeView7Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(view7);

            // A plain label rather than a balloon: it has no title, takes the shared
            // GuideLabelStyle, and is measured by its text during layout.
            CasioLabel viewMonthDay = new CasioLabel()
            {
                AutomationId = "ATLabel_WatchModeLabel1",
                Text = Resx.AppResources.guide_date,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(viewMonthDay);

            // Records every view under its LabelId so that LayoutGuideLabels_WatchMode can find
            // it. Keys must match those read there: GetValueOrDefault returns null for a missing
            // key, and the first method call on the result throws NullReferenceException.
            mDetailLabels.Add(LabelId.WatchMode_BlnMode, view1);
            mDetailLabels.Add(LabelId.WatchMode_BlnSelectView, view2);
            mDetailLabels.Add(LabelId.WatchMode_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.WatchMode_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.WatchMode_BlnConnect, view4);
            mDetailLabels.Add(LabelId.WatchMode_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.WatchMode_BlnPhoneFinder, view5);
            mDetailLabels.Add(LabelId.WatchMode_BlnHomeTime, view6);
            mDetailLabels.Add(LabelId.WatchMode_BlnLight, view7);
            mDetailLabels.Add(LabelId.WatchMode_LblMonthDay, viewMonthDay);
        }

        /// <summary>
        /// Builds the eleven StopWatch views. Here view2 is also a TitleAndLinkNext balloon with
        /// its own tap area, so this category has three tap areas, each wired to a different
        /// handler.
        /// </summary>
        private void SetGuideLabels_StopWatch()
        {
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_StopWatchView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(view1);

            // The title is the confirm-settings resource, not the short-press one used by most
            // balloons here, and the detail uses the second stop/reset resource.
            GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_confirm_settings,
                TitleAutomationId = "ATLabel_StopWatchView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_stop_reset_2,
                DetailAutomationId = "ATLabel_StopWatchView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(view2);

            CasioCompoundControl view2TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_StopWatch1"
            };
            // View3TapArea_Clicked is subscribed only here, to the stop/reset balloon's tap area.
            // It opens GuideConfirmSettingQXMD1.
            view2TapArea.Clicked += View3TapArea_Clicked;
            mDetailLayouts[CateId.StopWatch].Children.Add(view2TapArea);

            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_StopWatchView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(view3);

            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_StopWatch2"
            };
            // Same time-adjustment handler as every other category.
            view3TapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.StopWatch].Children.Add(view3TapArea);

            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_StopWatchView4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_StopWatchView4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_StopWatch3"
            };
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.StopWatch].Children.Add(view4TapArea);

            // view5 is End-aligned and is placed later with the BottomRight helper at the shared
            // bottom offset.
            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_start_lap_2,
                DetailAutomationId = "ATLabel_StopWatchView5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(view5);

            // The three StopWatch labels are plain CasioLabels placed at literal offsets in the
            // layout pass, not at the shared LABEL_OFFSET values.
            CasioLabel viewSpeedometer = new CasioLabel()
            {
                AutomationId = "ATLabel_StopWatchLabel1",
                Text = Resx.AppResources.guide_speedometer,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(viewSpeedometer);

            // The resource goes through ReplaceLineCode before display, like several other texts
            // here.
            CasioLabel viewTargetTimeIndex = new CasioLabel()
            {
                AutomationId = "ATLabel_StopWatchLabel2",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_target_time_indicator_2),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(viewTargetTimeIndex);

            // The minute/second text also goes through ReplaceLineCode. Its width is measured
            // without padding in the layout pass, unlike the two labels before it.
            CasioLabel viewMinSec = new CasioLabel()
            {
                AutomationId = "ATLabel_StopWatchLabel3",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_stopwatch_min_s_1_10_1_1000),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(viewMinSec);

            // All eleven keys are new to the dictionary. Any key already added by another builder
            // would make Add throw ArgumentException.
            mDetailLabels.Add(LabelId.StopWatch_BlnMode, view1);
            mDetailLabels.Add(LabelId.StopWatch_BlnStopReset, view2);
            mDetailLabels.Add(LabelId.StopWatch_BlnStopResetTapArea, view2TapArea);
            mDetailLabels.Add(LabelId.StopWatch_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.StopWatch_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.StopWatch_BlnConnect, view4);
            mDetailLabels.Add(LabelId.StopWatch_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.StopWatch_BlnStartLap, view5);
            mDetailLabels.Add(LabelId.StopWatch_LblSpeedMeter, viewSpeedometer);
            mDetailLabels.Add(LabelId.StopWatch_LblTargetTime, viewTargetTimeIndex);
            mDetailLabels.Add(LabelId.StopWatch_LblMinSec, viewMinSec);
        }

        /// <summary>
        /// Builds the twelve DataRecall1 views. view2 is a GuideBalloonWithState rather than a
        /// GuideBalloonView, and its tap area switches to the DataRecall2 category instead of
        /// opening a page.
        /// </summary>
        private void SetGuideLabels_DataRecall1()
        {
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall1View1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_DataRecall1View1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(view1);

            // DataRecall1 and DataRecall2 use the same two detail strings in the same order. Only
            // the state index given to GuideBalloonWithState differs between them.
            string[] details = new string[]
            {
                Resx.AppResources.guide_lap_number,
                Resx.AppResources.guide_lap_time
            };
            // Index 0 selects the first entry of details for this category; DataRecall2 builds the
            // same balloon with index 1. Swapping the order of details would swap what the two
            // categories show.
            GuideBalloonWithState view2 = new GuideBalloonWithState(
                Resx.AppResources.guide_switch_display, details, 0)
            {
                TitleAutomationId = "ATLabel_DataRecall1View2Title",
                DetailAutomationId = "ATLabel_DataRecall1View2Detail",
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(view2);

            CasioCompoundControl view2TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall11"
            };
            // View2TapArea1_Clicked switches the page to DataRecall2, index 6 of mCategories,
            // rather than opening another page.
            view2TapArea.Clicked += View2TapArea1_Clicked;
            mDetailLayouts[CateId.DataRecall1].Children.Add(view2TapArea);

            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall1View3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_DataRecall1View3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(view3);

            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall12"
            };
            // The time-adjustment tap area here reuses ShortPressArea_Clicked.
            view3TapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.DataRecall1].Children.Add(view3TapArea);

            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_DataRecall1View4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_DataRecall1View4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall13"
            };
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.DataRecall1].Children.Add(view4TapArea);

            // The title uses the plain hold resource rather than the 1.5-second one, paired with
            // the fast-forward search text.
            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold,
                TitleAutomationId = "ATLabel_DataRecall1View5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_lap_data_search_fast_forward,
                DetailAutomationId = "ATLabel_DataRecall1View5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(view5);

            // The short-press counterpart of view5. The layout pass stacks it next to view5 with
            // BOX_BOX_SPACING between them.
            GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall1View6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.lap_data_search_plus,
                DetailAutomationId = "ATLabel_DataRecall1View6Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(view6);

            CasioLabel viewSpeedometer = new CasioLabel()
            {
                AutomationId = "ATLabel_DataRecall1Label1",
                Text = Resx.AppResources.guide_speedometer,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(viewSpeedometer);

            CasioLabel viewTargetTimeIndex = new CasioLabel()
            {
                AutomationId = "ATLabel_DataRecall1Label2",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_target_time_indicator_2),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(viewTargetTimeIndex);

            // Third label of DataRecall1. In DataRecall2 this slot holds a lap-time text instead.
            CasioLabel viewLapNumber = new CasioLabel()
            {
                AutomationId = "ATLabel_DataRecall1Label3",
                Text = Resx.AppResources.guide_lap_number_graph,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(viewLapNumber);

            // Twelve entries, one per view added above. The layout method reads back all twelve.
            mDetailLabels.Add(LabelId.DataRecall1_BlnMode, view1);
            mDetailLabels.Add(LabelId.DataRecall1_BlnSelectView, view2);
            mDetailLabels.Add(LabelId.DataRecall1_BlnSelectViewTapArea, view2TapArea);
            mDetailLabels.Add(LabelId.DataRecall1_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.DataRecall1_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.DataRecall1_BlnConnect, view4);
            mDetailLabels.Add(LabelId.DataRecall1_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.DataRecall1_BlnDataSearchPlusFF, view5);
            mDetailLabels.Add(LabelId.DataRecall1_BlnDataSearchPlus, view6);
            mDetailLabels.Add(LabelId.DataRecall1_LblSpeedMeter, viewSpeedometer);
            mDetailLabels.Add(LabelId.DataRecall1_LblTargetTime, viewTargetTimeIndex);
            mDetailLabels.Add(LabelId.DataRecall1_LblLapNumber, viewLapNumber);
        }

        /// <summary>
        /// Matches SetGuideLabels_DataRecall1 view for view, except that the state index is 1, the
        /// title tap goes to View2TapArea2_Clicked, and the third label uses the lap-time resource.
        /// </summary>
        private void SetGuideLabels_DataRecall2()
        {
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall2View1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_DataRecall2View1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(view1);

            string[] details = new string[]
            {
                Resx.AppResources.guide_lap_number,
                Resx.AppResources.guide_lap_time
            };
            // Index 1 selects the second entry of details, so this category shows the selector in
            // its other state.
            GuideBalloonWithState view2 = new GuideBalloonWithState(
                Resx.AppResources.guide_switch_display, details, 1)
            {
                TitleAutomationId = "ATLabel_DataRecall2View2Title",
                DetailAutomationId = "ATLabel_DataRecall2View2Detail",
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(view2);

            CasioCompoundControl view2TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall21"
            };
            // View2TapArea2_Clicked switches back to DataRecall1, index 2 of mCategories, so the
            // two title taps toggle between the categories.
            view2TapArea.Clicked += View2TapArea2_Clicked;
            mDetailLayouts[CateId.DataRecall2].Children.Add(view2TapArea);

            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall2View3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_DataRecall2View3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(view3);

            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall22"
            };
            view3TapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.DataRecall2].Children.Add(view3TapArea);

            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_DataRecall2View4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_DataRecall2View4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall23"
            };
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.DataRecall2].Children.Add(view4TapArea);

            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold,
                TitleAutomationId = "ATLabel_DataRecall2View5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_lap_data_search_fast_forward,
                DetailAutomationId = "ATLabel_DataRecall2View5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(view5);

            GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall2View6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.lap_data_search_plus,
                DetailAutomationId = "ATLabel_DataRecall2View6Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(view6);

            CasioLabel viewSpeedometer = new CasioLabel()
            {
                AutomationId = "ATLabel_DataRecall2Label1",
                Text = Resx.AppResources.guide_speedometer,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(viewSpeedometer);

            CasioLabel viewTargetTimeIndex = new CasioLabel()
            {
                AutomationId = "ATLabel_DataRecall2Label2",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_target_time_indicator_2),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(viewTargetTimeIndex);

            // The lap-time text goes through ReplaceLineCode and fills the slot that DataRecall1
            // uses for the lap-number graph label.
            CasioLabel viewLapTime = new CasioLabel()
            {
                AutomationId = "ATLabel_DataRecall2Label3",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_lap_time_min_s_1_10_1_1000),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(viewLapTime);

            // Keys use the DataRecall2_ prefix, so they do not collide with the DataRecall1
            // entries added earlier.
            mDetailLabels.Add(LabelId.DataRecall2_BlnMode, view1);
            mDetailLabels.Add(LabelId.DataRecall2_BlnSelectView, view2);
            mDetailLabels.Add(LabelId.DataRecall2_BlnSelectViewTapArea, view2TapArea);
            mDetailLabels.Add(LabelId.DataRecall2_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.DataRecall2_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.DataRecall2_BlnConnect, view4);
            mDetailLabels.Add(LabelId.DataRecall2_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.DataRecall2_BlnDataSearchPlusFF, view5);
            mDetailLabels.Add(LabelId.DataRecall2_BlnDataSearchPlus, view6);
            mDetailLabels.Add(LabelId.DataRecall2_LblSpeedMeter, viewSpeedometer);
            mDetailLabels.Add(LabelId.DataRecall2_LblTargetTime, viewTargetTimeIndex);
            mDetailLabels.Add(LabelId.DataRecall2_LblLapTime, viewLapTime);
        }

        /// <summary>
        /// Builds nine Timer views. Unlike StopWatch, the stop/reset balloon view2 is
        /// TitleAndLinkNone and gets no tap area, so only the time-adjustment and connection
        /// balloons can be tapped.
        /// </summary>
        private void SetGuideLabels_Timer()
        {
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_TimerView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Timer].Children.Add(view1);

            // The stop/reset detail uses the first stop/reset resource through ReplaceLineCode,
            // unlike StopWatch's second variant.
            GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_stop_reset),
                DetailAutomationId = "ATLabel_TimerView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Timer].Children.Add(view2);

            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_TimerView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Timer].Children.Add(view3);

            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Timer1"
            };
            view3TapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.Timer].Children.Add(view3TapArea);

            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_TimerView4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_TimerView4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Timer].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Timer2"
            };
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.Timer].Children.Add(view4TapArea);

            // The start balloon is End-aligned and is placed with the BottomRight helper.
            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_start,
                DetailAutomationId = "ATLabel_TimerView5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Timer].Children.Add(view5);

            // The timer-mode label aligns its text to End, and LayoutGuideLabels_Timer places it
            // with the BottomRight helper.
            CasioLabel viewTimerMode = new CasioLabel()
            {
                AutomationId = "ATLabel_TimerLabel1",
                Text = Resx.AppResources.guide_timer_mode,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.End
            };
            mDetailLayouts[CateId.Timer].Children.Add(viewTimerMode);

            // The layout pass fixes this label's width at 70, so its text wraps within 70 units.
            CasioLabel viewTimerHourMinSec = new CasioLabel()
            {
                AutomationId = "ATLabel_TimerLabel2",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_timer_h_min_s_1_10),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Timer].Children.Add(viewTimerHourMinSec);

            // Nine keys. There is no Timer_*StopResetTapArea key because no tap area is created
            // for view2.
            mDetailLabels.Add(LabelId.Timer_BlnMode, view1);
            mDetailLabels.Add(LabelId.Timer_BlnStopReset, view2);
            mDetailLabels.Add(LabelId.Timer_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.Timer_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.Timer_BlnConnect, view4);
            mDetailLabels.Add(LabelId.Timer_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.Timer_BlnStart, view5);
            mDetailLabels.Add(LabelId.Timer_LblTimerMode, viewTimerMode);
            mDetailLabels.Add(LabelId.Timer_LblTimerHourMinSec, viewTimerHourMinSec);
        }

        /// <summary>
        /// Same shape as the Timer builder: nine views, with tap areas only on view3 and view4.
        /// </summary>
        private void SetGuideLabels_Alarm()
        {
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_AlarmView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Alarm].Children.Add(view1);

            // The alarm on/off text goes through ReplaceLineCode. This balloon has no tap area.
            GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_alarm_on_off_2),
                DetailAutomationId = "ATLabel_AlarmView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Alarm].Children.Add(view2);

            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_AlarmView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Alarm].Children.Add(view3);

            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Alarm1"
            };
            view3TapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.Alarm].Children.Add(view3TapArea);

            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_AlarmView4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_AlarmView4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Alarm].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Alarm2"
            };
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.Alarm].Children.Add(view4TapArea);
            // The alarm-selection balloon is End-aligned and is placed at the shared bottom offset
            // on the BottomRight side.
            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_alarm_selection,
                DetailAutomationId = "ATLabel_AlarmView5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Alarm].Children.Add(view5);

            // End-aligned like the Timer mode label, and placed at the same literal offsets 36 and
            // 137.
            CasioLabel viewAlarmMode = new CasioLabel()
            {
                AutomationId = "ATLabel_AlarmLabel1",
                Text = Resx.AppResources.guide_alarm_mode,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.End
            };
            mDetailLayouts[CateId.Alarm].Children.Add(viewAlarmMode);

            CasioLabel viewAlarmTime = new CasioLabel()
            {
                AutomationId = "ATLabel_AlarmLabel2",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_alarm_time_2),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Alarm].Children.Add(viewAlarmTime);

            // Nine keys, matching the nine views added above.
            mDetailLabels.Add(LabelId.Alarm_BlnMode, view1);
            mDetailLabels.Add(LabelId.Alarm_BlnSwapOnOff, view2);
            mDetailLabels.Add(LabelId.Alarm_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.Alarm_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.Alarm_BlnConnect, view4);
            mDetailLabels.Add(LabelId.Alarm_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.Alarm_BlnSelect, view5);
            mDetailLabels.Add(LabelId.Alarm_LblAlarmMode, viewAlarmMode);
            mDetailLabels.Add(LabelId.Alarm_LblAlarmTime, viewAlarmTime);
        }

        /// <summary>
        /// Builds ten WorldTime views. view5 and view6 describe the city-plus button for a hold and
        /// a short press, and the layout pass stacks them together.
        /// </summary>
        private void SetGuideLabels_WorldTime()
        {
            GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_mode,
                DetailAutomationId = "ATLabel_WorldTimeView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(view1);

            // The city-name balloon is forced to a width of 100 in the layout pass.
            GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_city_name,
                DetailAutomationId = "ATLabel_WorldTimeView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(view2);

            GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView3Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_WorldTimeView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(view3);

            CasioCompoundControl view3TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_WorldTime1"
            };
            view3TapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.WorldTime].Children.Add(view3TapArea);

            GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_WorldTimeView4Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_WorldTimeView4Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(view4);

            CasioCompoundControl view4TapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_WorldTime2"
            };
            view4TapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.WorldTime].Children.Add(view4TapArea);

            GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold,
                TitleAutomationId = "ATLabel_WorldTimeView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_city_plus_fast,
                DetailAutomationId = "ATLabel_WorldTimeView5Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(view5);

            GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_city_plus,
                DetailAutomationId = "ATLabel_WorldTimeView6Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(view6);

            // Both WorldTime labels go through ReplaceLineCode. The mode label aligns to End and
            // the time label to Start.
            CasioLabel viewWorldTimeMode = new CasioLabel()
            {
                AutomationId = "ATLabel_WorldTimeLabel1",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_world_time_mode_2),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.End
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(viewWorldTimeMode);

            CasioLabel viewWorldTime = new CasioLabel()
            {
                AutomationId = "ATLabel_WorldTimeLabel2",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_world_time_2),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(viewWorldTime);

            // Ten keys, one per view added above.
            mDetailLabels.Add(LabelId.WorldTime_BlnMode, view1);
            mDetailLabels.Add(LabelId.WorldTime_BlnCityName, view2);
            mDetailLabels.Add(LabelId.WorldTime_BlnTimeAdjustment, view3);
            mDetailLabels.Add(LabelId.WorldTime_BlnTimeAdjustmentTapArea, view3TapArea);
            mDetailLabels.Add(LabelId.WorldTime_BlnConnect, view4);
            mDetailLabels.Add(LabelId.WorldTime_BlnConnectTapArea, view4TapArea);
            mDetailLabels.Add(LabelId.WorldTime_BlnCityPlusFF, view5);
            mDetailLabels.Add(LabelId.WorldTime_BlnCityPlus, view6);
            mDetailLabels.Add(LabelId.WorldTime_LblWorldTimeMode, viewWorldTimeMode);
            mDetailLabels.Add(LabelId.WorldTime_LblWorldTime, viewWorldTime);
        }

        /// <summary>
        /// Positions each WatchMode view in absolute units around the watch center. Each balloon is
        /// measured first. The size and an X/Y offset go to a ToScreenPositon* helper, and the
        /// returned point becomes the top-left of bounds whose size is AutoSize. Each tap area
        /// reuses the point of the balloon placed just before it, so it must be positioned before
        /// pt is overwritten.
        /// </summary>
        private void LayoutGuideLabels_WatchMode()
        {
            // A height of 0 makes CalcWatchTopYpos return the watch center itself in the detail
            // layout's frame: with a center of 420 that is 358.5 minus NAVIGATION_BAR_HEIGHT.
            // Every offset below is passed together with this value.
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            // pt is reused for every view; each tap area relies on it still holding its balloon's
            // point.
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnMode);
            // The measured size only feeds the anchor computation. The bounds below keep AutoSize,
            // so the balloon still sizes itself when laid out.
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            // The shared constants 140 (LABEL_OFFSET_LEFT) and 192 (LABEL_OFFSET_BOTTOM) are the
            // offsets. The other categories' mode balloons use the same pair, so they sit at the
            // same spot.
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            // Flags None makes all four rectangle values absolute and clears any proportional
            // flags set earlier on this view.
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnSelectView);
            double width2 = view2.GetWidth();
            double height2 = view2.GetHeight();
            // Same 140 horizontal offset as view1, but the TopLeft helper uses LABEL_OFFSET_TOP
            // (192) instead.
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width2, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            // TopRight with LABEL_OFFSET_RIGHT and LABEL_OFFSET_TOP, 140 and 192. The tap area
            // below uses the resulting pt.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            // Width and height are given explicitly instead of AutoSize, so the tap area matches
            // the balloon's measured size rather than its own size request.
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            // The Y offset is reduced by view3's height plus BOX_BOX_SPACING (5). If view3
            // measures 40 high, the offset becomes 192 - 40 - 5 = 147, so view4 sits next to view3
            // with a 5-unit gap.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            // Uses pt as just computed for view4 together with view4's measured size.
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnPhoneFinder);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            // BottomRight at 140 and 192, the mirror position of view1.
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view6 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnHomeTime);
            double width6 = view6.GetWidth();
            double height6 = view6.GetHeight();
            // Stacks view6 next to view5 the same way view4 stacks next to view3. If view5 is 36
            // high, the offset is 192 - 36 - 5 = 151.
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - height5 - BOX_BOX_SPACING, width6, height6);
            AbsoluteLayout.SetLayoutFlags(view6, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view6,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view7 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnLight);
            double view7Width = 40;
            // SetWidth fixes the balloon at 40 before it is positioned, and 40 is also what the
            // helper receives, so the anchor matches the forced width.
            view7.SetWidth(view7Width);

            double height7 = view1.GetHeight();
            // The literal offsets 15 and 134 place this balloon independently of the shared
            // constants, so changing LABEL_OFFSET_* does not move it.
            pt = ToScreenPositonTopLeft(wCenterYpos, 15, 134, view7Width, height7);
            AbsoluteLayout.SetLayoutFlags(view7, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view7,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewMonthDay = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_LblMonthDay);
            // The label's width comes from the base GetWidth, and its height from the platform
            // utility's GetHeight2 at that width, so the height is that of the text wrapped at the
            // measured width.
            double width8 = GuideCategoryPage.GetWidth(viewMonthDay);
            double height8 = mUtil.GetHeight2(viewMonthDay, width8);
            // Literal offsets 49 and 166 are also used by the Timer, Alarm and WorldTime labels
            // placed with TopLeft.
            pt = ToScreenPositonTopLeft(wCenterYpos, 49, 166, width8, height8);
            AbsoluteLayout.SetLayoutFlags(viewMonthDay, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewMonthDay,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.WatchMode);
            // Shown only after every WatchMode view has bounds. The background must exist in
            // mDetailBackground, or this line throws NullReferenceException.
            backView.IsVisible = true;
        }

        /// <summary>
        /// Follows the WatchMode pattern, with two differences. view3 and view4 are anchored with a
        /// Y offset of 177 instead of LABEL_OFFSET_TOP (192). Three labels are placed at literal
        /// offsets, and two of them are widened by 1 or 2 units before their height is measured.
        /// </summary>
        private void LayoutGuideLabels_StopWatch()
        {
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnMode);
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStopReset);
            double width2 = view2.GetWidth();
            double height2 = view2.GetHeight();
            // TopLeft at 140 and 192, as in WatchMode. The tap area that follows reuses this
            // point.
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width2, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view2tab
            View view2TapArea = mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStopResetTapArea);
            AbsoluteLayout.SetLayoutFlags(view2TapArea, AbsoluteLayoutFlags.None);
            // view2's own measured size, so the confirm-settings tap area covers the whole
            // stop/reset balloon.
            AbsoluteLayout.SetLayoutBounds(
                view2TapArea,
                new Rectangle(pt.X, pt.Y, width2, height2));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            // 177 is 15 less than LABEL_OFFSET_TOP. DataRecall1 and DataRecall2 use the same value
            // for their time-adjustment balloon.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, 177, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            // Stacked from 177 rather than 192: with view3 40 high, the offset is 177 - 40 - 5 =
            // 132.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, 177 - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStartLap);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewSpeedometer = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblSpeedMeter);
            // The +1 widens the measured width before GetHeight2. Both the height and the anchor
            // use the widened value; the bounds still use AutoSize.
            double width6 = GuideCategoryPage.GetWidth(viewSpeedometer) + 1;
            double height6 = mUtil.GetHeight2(viewSpeedometer, width6);
            // A negative X offset of -34 is passed as is, unlike the positive shared constants.
            // DataRecall1 and DataRecall2 place their speedometer label with the same values.
            pt = ToScreenPositonBottomLeft(wCenterYpos, -34, 126, width6, height6);
            AbsoluteLayout.SetLayoutFlags(viewSpeedometer, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewSpeedometer,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewTargetTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblTargetTime);
            // +2 widens this label. Its X offset, written as 63 + 17, is 80.
            double width7 = GuideCategoryPage.GetWidth(viewTargetTime) + 2;
            double height7 = mUtil.GetHeight2(viewTargetTime, width7);
            pt = ToScreenPositonBottomLeft(wCenterYpos, 63 + 17, 126, width7, height7);
            AbsoluteLayout.SetLayoutFlags(viewTargetTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewTargetTime,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewMinSec = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblMinSec);
            double width8 = GuideCategoryPage.GetWidth(viewMinSec);
            double height8 = mUtil.GetHeight2(viewMinSec, width8);
            // Literal offsets -7 and 212. The width is used unpadded.
            pt = ToScreenPositonTopLeft(wCenterYpos, -7, 212, width8, height8);
            AbsoluteLayout.SetLayoutFlags(viewMinSec, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewMinSec,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.StopWatch);
            // Shows the StopWatch background once its eleven views have bounds.
            backView.IsVisible = true;
        }

        /// <summary>
        /// Places the box column the same way as StopWatch, with 177 for view3. view2 is a
        /// GuideBalloonWithState, and its tap area covers only the title row.
        /// </summary>
        private void LayoutGuideLabels_DataRecall1()
        {
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnMode);
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            // The cast matches the type stored under this key by SetGuideLabels_DataRecall1.
            // Storing a different type there makes this cast throw InvalidCastException.
            GuideBalloonWithState view2 = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnSelectView);
            double width2 = view2.GetWidth();
            double height2 = view2.GetHeight();
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width2, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view2tab
            View view2TapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnSelectViewTapArea);
            // Only the title height is used, so taps on the detail rows fall outside the tap area.
            // A tap on the title switches to DataRecall2.
            double titleHeight = view2.GetTitleHeight();
            AbsoluteLayout.SetLayoutFlags(view2TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2TapArea,
                new Rectangle(pt.X, pt.Y, width2, titleHeight));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, 177, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            // With view3 40 high: 177 - 40 - 5 = 132, the same stacking as StopWatch.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, 177 - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnDataSearchPlusFF);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view6 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnDataSearchPlus);
            double width6 = view6.GetWidth();
            double height6 = view6.GetHeight();
            // view6 stacks next to view5: with view5 36 high, the offset is 192 - 36 - 5 = 151.
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - height5 - BOX_BOX_SPACING, width6, height6);
            AbsoluteLayout.SetLayoutFlags(view6, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view6,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewSpeedometer = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_LblSpeedMeter);
            // +1 padding and the offsets -34 and 126 are the same as for StopWatch's speedometer
            // label, so the label appears in the same place in both categories.
            double width7 = GuideCategoryPage.GetWidth(viewSpeedometer) + 1;
            double height7 = mUtil.GetHeight2(viewSpeedometer, width7);
            pt = ToScreenPositonBottomLeft(wCenterYpos, -34, 126, width7, height7);
            AbsoluteLayout.SetLayoutFlags(viewSpeedometer, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewSpeedometer,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewTargetTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_LblTargetTime);
            double width8 = GuideCategoryPage.GetWidth(viewTargetTime) + 2;
            double height8 = mUtil.GetHeight2(viewTargetTime, width8);
            pt = ToScreenPositonBottomLeft(wCenterYpos, 63 + 17, 126, width8, height8);
            AbsoluteLayout.SetLayoutFlags(viewTargetTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewTargetTime,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewLapNumber = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_LblLapNumber);
            double width9 = GuideCategoryPage.GetWidth(viewLapNumber);
            double height9 = mUtil.GetHeight2(viewLapNumber, width9);
            // The lap-number label uses the offsets 13 and 212 with its unpadded measured width.
            pt = ToScreenPositonTopLeft(wCenterYpos, 13, 212, width9, height9);
            AbsoluteLayout.SetLayoutFlags(viewLapNumber, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewLapNumber,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.DataRecall1);
            // Shows the DataRecall1 background after its twelve views have bounds.
            backView.IsVisible = true;
        }
        /// <summary>
        /// Identical to LayoutGuideLabels_DataRecall1 apart from the DataRecall2 keys, the lap-time
        /// label in the last slot, and the background it shows.
        /// </summary>
        private void LayoutGuideLabels_DataRecall2()
        {
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnMode);
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonWithState view2 = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnSelectView);
            double width2 = view2.GetWidth();
            double height2 = view2.GetHeight();
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width2, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view2tab
            View view2TapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnSelectViewTapArea);
            // The tap area is limited to the title height, as in DataRecall1. Here the tap returns
            // to DataRecall1.
            double titleHeight = view2.GetTitleHeight();
            AbsoluteLayout.SetLayoutFlags(view2TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2TapArea,
                new Rectangle(pt.X, pt.Y, width2, titleHeight));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, 177, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            // Stacked from 177, with view3's height plus 5 taken off.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, 177 - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnDataSearchPlusFF);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view6 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnDataSearchPlus);
            double width6 = view6.GetWidth();
            double height6 = view6.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - height5 - BOX_BOX_SPACING, width6, height6);
            AbsoluteLayout.SetLayoutFlags(view6, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view6,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewSpeedometer = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_LblSpeedMeter);
            double width7 = GuideCategoryPage.GetWidth(viewSpeedometer) + 1;
            double height7 = mUtil.GetHeight2(viewSpeedometer, width7);
            pt = ToScreenPositonBottomLeft(wCenterYpos, -34, 126, width7, height7);
            AbsoluteLayout.SetLayoutFlags(viewSpeedometer, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewSpeedometer,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewTargetTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_LblTargetTime);
            double width8 = GuideCategoryPage.GetWidth(viewTargetTime) + 2;
            double height8 = mUtil.GetHeight2(viewTargetTime, width8);
            pt = ToScreenPositonBottomLeft(wCenterYpos, 63 + 17, 126, width8, height8);
            AbsoluteLayout.SetLayoutFlags(viewTargetTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewTargetTime,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewLapTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_LblLapTime);
            double width9 = GuideCategoryPage.GetWidth(viewLapTime);
            double height9 = mUtil.GetHeight2(viewLapTime, width9);
            // Same offsets 13 and 212 as the lap-number label, so the two categories put their
            // third label in the same spot.
            pt = ToScreenPositonTopLeft(wCenterYpos, 13, 212, width9, height9);
            AbsoluteLayout.SetLayoutFlags(viewLapTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewLapTime,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.DataRecall2);
            // Shows the DataRecall2 background after its twelve views have bounds.
            backView.IsVisible = true;
        }
        /// <summary>
        /// Uses LABEL_OFFSET_TOP for view3 as WatchMode does. Only two tap areas are positioned
        /// because Timer's view2 has none. The hour/minute/second label gets a fixed width of 70,
        /// which is also written into its bounds.
        /// </summary>
        private void LayoutGuideLabels_Timer()
        {
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnMode);
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnStopReset);
            double width2 = view2.GetWidth();
            double height2 = view2.GetHeight();
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width2, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            // view4 stacks next to view3 from the shared 192 offset: with view3 40 high, that is
            // 147.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnStart);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewTimerMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblTimerMode);
            // +2 padding. BottomRight at the literal offsets 36 and 137 is shared with the Alarm
            // and WorldTime mode labels.
            double width6 = GuideCategoryPage.GetWidth(viewTimerMode) + 2;
            double height6 = mUtil.GetHeight2(viewTimerMode, width6);
            pt = ToScreenPositonBottomRight(wCenterYpos, 36, 137, width6, height6);
            AbsoluteLayout.SetLayoutFlags(viewTimerMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewTimerMode,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewTimerHourMinSec = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblTimerHourMinSec);
            double width7 = 70;
            // The fixed width of 70 is used three times: for GetHeight2, for the anchor, and as
            // the bounds width. The height measured at 70 therefore matches how the label is laid
            // out. Every other label keeps AutoSize for its width.
            double height7 = mUtil.GetHeight2(viewTimerHourMinSec, width7);
            pt = ToScreenPositonTopLeft(wCenterYpos, 49, 166, width7, height7);
            AbsoluteLayout.SetLayoutFlags(viewTimerHourMinSec, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewTimerHourMinSec,
                new Rectangle(pt.X, pt.Y,
                    width7,
                    AbsoluteLayout.AutoSize));
            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.Timer);
            // Shows the Timer background after its nine views have bounds.
            backView.IsVisible = true;
        }
        /// <summary>
        /// Uses the same offsets as LayoutGuideLabels_Timer for the five balloons and the mode
        /// label. The alarm-time label uses its measured width instead of a fixed one.
        /// </summary>
        private void LayoutGuideLabels_Alarm()
        {
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnMode);
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnSwapOnOff);
            double width2 = view2.GetWidth();
            double height2 = view2.GetHeight();
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width2, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            // Stacked from LABEL_OFFSET_TOP: 192 minus view3's height minus 5.
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnSelect);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewAlarmMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmMode);
            double width6 = GuideCategoryPage.GetWidth(viewAlarmMode) + 2;
            double height6 = mUtil.GetHeight2(viewAlarmMode, width6);
            // Same BottomRight offsets 36 and 137 and +2 padding as the Timer mode label.
            pt = ToScreenPositonBottomRight(wCenterYpos, 36, 137, width6, height6);
            AbsoluteLayout.SetLayoutFlags(viewAlarmMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewAlarmMode,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewAlarmTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmTime);
            double width7 = GuideCategoryPage.GetWidth(viewAlarmTime);
            double height7 = mUtil.GetHeight2(viewAlarmTime, width7);
            pt = ToScreenPositonTopLeft(wCenterYpos, 49, 166, width7, height7);
            AbsoluteLayout.SetLayoutFlags(viewAlarmTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewAlarmTime,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.Alarm);
            // Shows the Alarm background after its nine views have bounds.
            backView.IsVisible = true;
        }
        /// <summary>
        /// view2 is forced to a width of 100 before placement, as view7 is in WatchMode. view5 and
        /// view6 stack on the bottom side with the usual 5-unit spacing.
        /// </summary>
        private void LayoutGuideLabels_WorldTime()
        {
            double wCenterYpos = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;
            GuideBalloonView view1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnMode);
            double width1 = view1.GetWidth();
            double height1 = view1.GetHeight();
            pt = ToScreenPositonBottomLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height1);
            AbsoluteLayout.SetLayoutFlags(view1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view1,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //幅100で確定
            GuideBalloonView view2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityName);
            double view2Width = 100;
            view2.SetWidth(view2Width);

            // The height is read after SetWidth(100), so whatever SetWidth changes in the balloon
            // is in place before it is measured. The anchor is computed with 100 as the width.
            double height2 = view2.GetHeight();
            pt = ToScreenPositonTopLeft(wCenterYpos, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, view2Width, height2);
            AbsoluteLayout.SetLayoutFlags(view2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view2,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnTimeAdjustment);
            double width3 = view3.GetWidth();
            double height3 = view3.GetHeight();
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width3, height3);
            AbsoluteLayout.SetLayoutFlags(view3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view3tab
            View view3TapArea = mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnTimeAdjustmentTapArea);
            AbsoluteLayout.SetLayoutFlags(view3TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view3TapArea,
                new Rectangle(pt.X, pt.Y, width3, height3));

            GuideBalloonView view4 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnect);
            double width4 = view4.GetWidth();
            double height4 = view4.GetHeight();
            pt = ToScreenPositonTopRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP - height3 - BOX_BOX_SPACING, width4, height4);
            AbsoluteLayout.SetLayoutFlags(view4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            //view4tab
            View view4TapArea = mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(view4TapArea, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view4TapArea,
                new Rectangle(pt.X, pt.Y, width4, height4));

            GuideBalloonView view5 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlusFF);
            double width5 = view5.GetWidth();
            double height5 = view5.GetHeight();
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, width5, height5);
            AbsoluteLayout.SetLayoutFlags(view5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view5,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            GuideBalloonView view6 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlus);
            double width6 = view6.GetWidth();
            double height6 = view6.GetHeight();
            // With view5 36 high, the offset is 192 - 36 - 5 = 151, the same stacking used for the
            // other categories' bottom pairs.
            pt = ToScreenPositonBottomRight(wCenterYpos, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - height5 - BOX_BOX_SPACING, width6, height6);
            AbsoluteLayout.SetLayoutFlags(view6, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                view6,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewWorldTimeMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTimeMode);
            double width7 = GuideCategoryPage.GetWidth(viewWorldTimeMode) + 2;
            double height7 = mUtil.GetHeight2(viewWorldTimeMode, width7);
            // Same BottomRight offsets 36 and 137 as the Timer and Alarm mode labels, with +2
            // padding.
            pt = ToScreenPositonBottomRight(wCenterYpos, 36, 137, width7, height7);
            AbsoluteLayout.SetLayoutFlags(viewWorldTimeMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewWorldTimeMode,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));

            CasioLabel viewWorldTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTime);
            double width8 = GuideCategoryPage.GetWidth(viewWorldTime);
            double height8 = mUtil.GetHeight2(viewWorldTime, width8);
            pt = ToScreenPositonTopLeft(wCenterYpos, 49, 166, width8, height8);
            AbsoluteLayout.SetLayoutFlags(viewWorldTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                viewWorldTime,
                new Rectangle(pt.X, pt.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize));
            //詳細表示部レイアウトの表示
            View backView = mDetailBackground.GetValueOrDefault(CateId.WorldTime);
            // Shows the WorldTime background last; LayoutLabels then selects index 0.
            backView.IsVisible = true;
        }
        #endregion
        #region イベントハンドラ

        /// <summary>
        /// 「短押し エリア」クリック時のイベントハンドラ
        /// </summary>
        /// <param name="aSender">使用しない引数（CasioCompoundControl）</param>
        /// <param name="aArg">使用しない引数</param>
        private void ShortPressArea_Clicked(object aSender, EventArgs aArg)
        {
            // The sender is cast to CasioCompoundControl, which holds for every subscription here.
            // A new GuideTimeReceptionPageQXMD1 is created on each tap and passed to OnTapAction
            // together with the tapped control.
            OnTapAction((CasioCompoundControl)aSender, new GuideTimeReceptionPageQXMD1());
        }

        /// <summary>
        /// 「長押し エリア」クリック時のイベントハンドラ
        /// </summary>
        /// <param name="aSender">使用しない引数（CasioCompoundControl）</param>
        /// <param name="aArg">使用しない引数</param>
        private void LongPressArea_Clicked(object aSender, EventArgs aArg)
        {
            // Every connection tap area ends here, and a new GuideBLEConnectionPageQXMD1 is
            // created on each tap.
            OnTapAction((CasioCompoundControl)aSender, new GuideBLEConnectionPageQXMD1());
        }

        /// <summary>View3タップ時イベントハンドラ</summary>
        private void View3TapArea_Clicked(object aSender, EventArgs aArg)
        {
            // Reached only from StopWatch's stop/reset tap area. It creates a new
            // GuideConfirmSettingQXMD1 on each tap.
            OnTapAction((CasioCompoundControl)aSender, new GuideConfirmSettingQXMD1());
        }

        /// <summary>ViewのTitleタップ時イベントハンドラ（第1引数で第2引数の対象Viewが変わる）</summary>
        private void View2TapArea1_Clicked(object aSender, EventArgs aArg)
        {
            // データレコール切替前に第2機能カテゴリボックスを閉じておく（タイトルタップ時の不具合対応）
            HideCategorySelector();

            // 表示を切り替える(データレコール->データレコール(変形))(カテゴリ表示モード)
            int index = mCategories.IndexOf(CateId.DataRecall2);
            // mCategories.IndexOf(CateId.DataRecall2) is 6. If that category were removed from the
            // list, IndexOf would return -1 and that value would be passed to SwitchCategory.
            SwitchCategory(index, false);
        }

        /// <summary>ViewのTitleタップ時イベントハンドラ（第1引数で第2引数の対象Viewが変わる）</summary>
        private void View2TapArea2_Clicked(object aSender, EventArgs aArg)
        {
            // データレコール切替前に第2機能カテゴリボックスを閉じておく（タイトルタップ時の不具合対応）
            HideCategorySelector();

            // 表示を切り替える(データレコール(変形)->データレコール)(カテゴリ表示モード)
            int index = mCategories.IndexOf(CateId.DataRecall1);
            // mCategories.IndexOf(CateId.DataRecall1) is 2, so this undoes the switch made by
            // View2TapArea1_Clicked.
            SwitchCategory(index, false);
        }

        #endregion
    }
}
