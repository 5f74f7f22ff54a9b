/*
 * Builds the QXN900 form of the button guide page. It supplies seven categories with matching
 * watch modes, the category bar sizes, one guide image per category and a watch view. For each
 * category it also creates the balloons, tap areas and face labels that explain the buttons.
 * InitializeView builds the guide content and creates the label map. SetLabels then creates every
 * view and adds it both to its category's detail layout and to that map. LayoutLabels measures
 * each view, places it against a reference line taken from the contents area height, and clears
 * the map, so the three must run in that order.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// [UL][QXN900]ガイド：カテゴリ画面背景領域クラス
    /// </summary>
    internal sealed class GuideCategoryPageQXN900 : GuideCategoryPage
    {
        /// <summary> カテゴリバーの高さ[pt] </summary>
        private const double CATEGORY_BAR_HEIGHT = 61.5;
        /// <summary> カテゴリバーの列数 </summary>
        private const int CATEGORY_BAR_COLUMN = 3;
        /// <summary> カテゴリバーの行数 </summary>
        private const int CATEGORY_BAR_ROW = 2;
        /// <summary> カテゴリアイテムの高さ[pt] </summary>
        private const double CATEGORY_ITEM_HEIGHT = 30.0;
        /// <summary> カテゴリアイテムのフォントサイズ[pt] </summary>
        private const double CATEGORY_FONT_SIZE = 11.0;

        /// <summary>
        /// カテゴリの一覧
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId>()
        {
            CateId.WatchMode,
            CateId.StopWatch,
            CateId.DataRecall1,
            CateId.Timer,
            CateId.Alarm,
            CateId.WorldTime,
            CateId.DataRecall2,
        };

        /// <summary>
        /// カテゴリごとのウォッチモード
        /// </summary>
        private static readonly WatchView.WatchMode[] mWatchModes = new WatchView.WatchMode[]
        {
            WatchView.WatchMode.GuideCate_WatchMode,
            WatchView.WatchMode.GuideCate_StopWatch,
            WatchView.WatchMode.GuideCate_DataRecall1,
            WatchView.WatchMode.GuideCate_Timer,
            WatchView.WatchMode.GuideCate_Alarm,
            WatchView.WatchMode.GuideCate_WorldTime,
            WatchView.WatchMode.GuideCate_DataRecall2,
        };

        /// <summary> 時計の幅[pt] </summary>
        private const double WATCH_WIDTH = 274;
        /// <summary> 時計の高さ[pt] </summary>
        private const double WATCH_HEIGHT = 480;
        /// <summary> ラインと文章の画像の幅[pt] </summary>
        private const double LINE_IMAGE_WIDTH = 290;
        /// <summary> ラインと文章の画像の高さ[pt] </summary>
        private const double LINE_IMAGE_HEIGHT = 382;

        /// <summary> ラベル位置の付加分（左）[pt] </summary>
        private const double LABEL_OFFSET_LEFT = 140;
        /// <summary> ラベル位置の付加分（右）[pt] </summary>
        private const double LABEL_OFFSET_RIGHT = 140;
        /// <summary> ラベル位置の付加分（上）[pt] </summary>
        private const double LABEL_OFFSET_TOP = 192;
        /// <summary> ラベル位置の付加分（下）[pt] </summary>
        private const double LABEL_OFFSET_BOTTOM = 192;

        /// <summary> ボックスとラインの間隔[pt] </summary>
        private const double LINE_BOX_SPACING = 3;
        /// <summary> ボックスとボックスの間隔[pt] </summary>
        private const double BOX_BOX_SPACING = 3;

        /// <summary> 詳細領域の高さ[pt] </summary>
        private const double DETAIL_VIEW_HEIGHT = 480;

        /// <summary>
        /// ラベルのキー
        /// </summary>
        private enum LabelId
        {
            /// <summary>
            /// Keys for mDetailLabels, grouped by category in the same order as mCategories. Bln
            /// keys hold balloons, the TapArea keys hold CasioCompoundControl tap targets and Lbl
            /// keys hold CasioLabel face labels. The layout methods cast by that convention, so
            /// storing another type under a Bln or Lbl key makes the cast there throw
            /// InvalidCastException.
            /// </summary>
            WatchMode_BlnConnect,
            /// <summary>
            /// Each TapArea key is read back in layout and sized from the balloon stored under the
            /// matching BlnConnect key, so the two keys of a pair must refer to views in the same
            /// category.
            /// </summary>
            WatchMode_BlnConnectTapArea,
            WatchMode_BlnSelectView,            
            WatchMode_BlnMode,            
            WatchMode_BlnPhoneFinder,            
            WatchMode_BlnHomeTime,
            WatchMode_BlnLight,
            /// <summary>
            /// Lbl entries are positioned with the page's GetWidth and mUtil.GetHeight2 rather than
            /// the balloon measurement methods, which is why the layout methods cast them to
            /// CasioLabel.
            /// </summary>
            WatchMode_LblMonthDay,

            /// <summary>
            /// The stopwatch group has no select-view balloon; its stop/reset balloon takes the
            /// top-left slot that WatchMode, DataRecall1, DataRecall2 and WorldTime give to their
            /// second balloon.
            /// </summary>
            StopWatch_BlnMode,
            StopWatch_BlnStopReset,
            StopWatch_BlnConnect,
            StopWatch_BlnConnectTapArea,
            StopWatch_BlnStartLap,
            /// <summary>
            /// The speedometer label is the one stopwatch view placed left of the reference line,
            /// at a horizontal offset of -22.
            /// </summary>
            StopWatch_LblSpeedoMeter,
            StopWatch_LblMinSec,

            /// <summary>
            /// DataRecall1 and DataRecall2 are the only groups with a BlnSelectViewTapArea key; it
            /// holds the title-only tap area that switches to the other recall category.
            /// </summary>
            DataRecall1_BlnConnect,
            DataRecall1_BlnConnectTapArea,
            DataRecall1_BlnSelectView,
            DataRecall1_BlnSelectViewTapArea,
            DataRecall1_BlnMode,
            /// <summary>
            /// The FF key holds the hold-to-fast-forward balloon, whose measured height pushes the
            /// short-press balloon under the next key upward in layout.
            /// </summary>
            DataRecall1_BlnDataSearchPlusFF,
            DataRecall1_BlnDataSearchPlus,
            DataRecall1_LblLapNumber,

            /// <summary>
            /// The timer group has two face labels: a mode label laid out left of the reference
            /// line and an hour/minute/second label given a fixed width of 70.
            /// </summary>
            Timer_BlnConnect,
            Timer_BlnConnectTapArea,
            Timer_BlnStopReset,
            Timer_BlnMode,
            Timer_BlnStart,
            /// <summary>
            /// Laid out with a -62 horizontal offset and a bottom offset of 110 plus its own
            /// measured height.
            /// </summary>
            Timer_LblTimerMode,
            Timer_LblTimerHourMinSec,

            /// <summary>
            /// The alarm group follows the timer pattern; its mode label uses a -56 offset instead
            /// of -62.
            /// </summary>
            Alarm_BlnConnect,
            Alarm_BlnConnectTapArea,
            /// <summary>
            /// Holds the on/off balloon placed in the top-left slot with the shared label offsets.
            /// </summary>
            Alarm_BlnSwapOnOff,
            Alarm_BlnMode,
            Alarm_BlnSelect,
            Alarm_LblAlarmMode,
            Alarm_LblAlarmTime,

            /// <summary>
            /// The world time group has a stacked pair of city balloons on the right and a city
            /// name balloon whose width is fixed at 100 during layout.
            /// </summary>
            WorldTime_BlnConnect,
            WorldTime_BlnConnectTapArea,
            WorldTime_BlnCityName,
            WorldTime_BlnMode,
            WorldTime_BlnCityPlusFF,
            WorldTime_BlnCityPlus,
            WorldTime_LblWorldTimeMode,
            WorldTime_LblWorldTime,

            /// <summary>
            /// The enum lists DataRecall2_BlnMode before DataRecall2_BlnSelectView, while the
            /// DataRecall1 group has them the other way round; only the key values are used, so
            /// member order does not affect the map.
            /// </summary>
            DataRecall2_BlnConnect,
            DataRecall2_BlnConnectTapArea,
            DataRecall2_BlnMode,
            DataRecall2_BlnSelectView,
            DataRecall2_BlnSelectViewTapArea,            
            DataRecall2_BlnDataSearchPlusFF,
            DataRecall2_BlnDataSearchPlus,
            /// <summary>
            /// Holds the lap time label, which uses the same 43 and 134 offsets as the numeric
            /// labels of the other categories.
            /// </summary>
            DataRecall2_LblLapTime,
        }

        /// <summary>
        /// Computed on every read from the current contents area height. For example, a height of
        /// 700 gives 420.
        /// </summary>
        private double WatchCenterY
        {
            // With a contents area height of 0 the centre is 0, and every top edge derived from it
            // through CalcWatchTopYpos goes negative by the bar heights. Each LayoutGuideLabels
            // method reads this property again, so a height that changes after InitializeView
            // gives labels a different reference than the images and the watch.
            get
            {
                // 表示エリアの中央に置く
                return App.Model.Navigation.ContentsArea.Height * 0.6;
            }
        }
        /// <summary>
        /// Returns the top edge for an item of height aHeight whose centre sits on aCenterY, moved
        /// up by the navigation bar and the category bar. For example, with aCenterY 420 and
        /// aHeight 382, the result is 420 - 191 - NAVIGATION_BAR_HEIGHT - 61.5. With aHeight 0 it
        /// gives the shared reference line that the label layouts measure their offsets from.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // [視線移動調査対応]
            // 時計盤の位置は画面中央より上に─のバーの上に時刻セレクタがあるので
            // 全カテゴリ時計盤の真ん中あたりに「Mar  28[FRI]」のラベルが来るように位置調整
            return aCenterY - (aHeight / 2)
                - CasioViewConstants.NAVIGATION_BAR_HEIGHT
                - CATEGORY_BAR_HEIGHT;
        }

        /// <summary>
        /// Resolved through DependencyService when the page is constructed. It is used for platform
        /// text height measurement.
        /// </summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aShowType">表示タイプ</param>
        public GuideCategoryPageQXN900(
            ShowType aShowType)
            : base(aShowType)
        {
        }

        /// <summary>
        /// カテゴリの一覧
        /// </summary>
        protected override List<CateId> Categories()
        {
            // This is the shared static list, so anything that changes it changes it for every
            // instance. Its order must match mWatchModes entry by entry, because both are used per
            // category position.
            return mCategories;
        }

        /// <summary>
        /// カテゴリごとのウォッチモード
        /// </summary>
        protected override WatchView.WatchMode[] WatchModes()
        {
            // Index i here must correspond to index i of mCategories.
            return mWatchModes;
        }

        /// <summary>
        /// 詳細領域の高さ
        /// </summary>
        protected override double DetailViewHeight()
        {
            // This is 480, the same value as WATCH_HEIGHT, but the two are separate constants, so
            // changing one does not change the other.
            return DETAIL_VIEW_HEIGHT;
        }
        /// <summary>
        /// カテゴリバーの高さ[pt]
        /// </summary>
        protected override double CategoryBarHeight()
        {
            // CalcWatchTopYpos also subtracts CATEGORY_BAR_HEIGHT, so changing it moves the guide
            // images, the watch and every label by the same number of points, besides resizing the
            // bar.
            return CATEGORY_BAR_HEIGHT;
        }
        /// <summary>
        /// カテゴリバーの列数
        /// </summary>
        protected override int CategoryBarColumn()
        {
            // CategoryBarLayout divides by this constant to get DataRecall2's width, so a
            // different column count also changes that item's width.
            return CATEGORY_BAR_COLUMN;
        }
        /// <summary>
        /// カテゴリバーの行数
        /// </summary>
        protected override int CategoryBarRow()
        {
            // Three columns times two rows give six cells for seven categories, and
            // CategoryBarLayout sets DataRecall2's bounds itself after the base layout is built.
            return CATEGORY_BAR_ROW;
        }
        /// <summary>
        /// カテゴリアイテムの高さ[pt]
        /// </summary>
        protected override double CategoryItemHeight()
        {
            // It is returned to the base page unchanged; nothing else in this class reads it.
            return CATEGORY_ITEM_HEIGHT;
        }
        /// <summary>
        /// カテゴリアイテムのフォントサイズ[pt]
        /// </summary>
        protected override double CategoryFontSize()
        {
            // Passed straight to the base page; nothing else in this class reads it.
            return CATEGORY_FONT_SIZE;
        }
        /// <summary>
        /// カテゴリバーのレイアウトオプション
        /// </summary>
        protected override AbsoluteLayout CategoryBarLayout()
        {
            // The base layout is built first, and DataRecall2's item is then looked up in
            // mCategoryItems, so that item must exist by the time base.CategoryBarLayout returns.
            var layout = base.CategoryBarLayout();
            // DataRecall2 is the seventh item in a 3-column by 2-row bar. This places it with
            // proportional bounds in the right column of the top row: x 1.0, y 0.0, one third of
            // the width and half of the height.
            var control = mCategoryItems.GetValueOrDefault(CateId.DataRecall2);
            // GetValueOrDefault gives null when mCategoryItems has no DataRecall2 entry, and null
            // would then go to both layout calls, so this override depends on the base creating
            // that item. AbsoluteLayoutFlags.All makes all four bound values proportional to the
            // bar.
            AbsoluteLayout.SetLayoutFlags(control, AbsoluteLayoutFlags.All);
            // In proportional mode an x of 1.0 lines the item's right edge up with the bar's right
            // edge. Using CATEGORY_BAR_COLUMN keeps the width in step with the column count: with
            // 3 columns the width is 0.333 of the bar and the height is half of it.
            AbsoluteLayout.SetLayoutBounds(control, new Rectangle(1.0, 0.0, 1.0 / CATEGORY_BAR_COLUMN, 0.5));

            // The same layout object comes back, changed only in DataRecall2's bounds.
            return layout;
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        protected override void InitializeView()
        {
            // Read once so that every guide image and the watch view use the same centre value.
            var watchCenterY = WatchCenterY;

            // ガイド情報の初期化
            mGuideContent = new Dictionary<CateId, GuideContent>
            {
                {
                    CateId.WatchMode, new GuideContent
                    {
                        CategoryName = AppResources.guide_time_mode,
                        ImageSourceName = "qx_n900_guide_face_timemode",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.StopWatch, new GuideContent
                    {
                        CategoryName = AppResources.guide_stopwatch,
                        ImageSourceName = "qx_n900_guide_face_sw",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.DataRecall1, new GuideContent
                    {
                        CategoryName = AppResources.stopwatch_data_recall,
                        ImageSourceName = "qx_n900_guide_face_swdr1",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.Timer, new GuideContent
                    {
                        CategoryName = AppResources.guide_timer,
                        ImageSourceName = "qx_n900_guide_face_tm",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.Alarm, new GuideContent
                    {
                        CategoryName = AppResources.guide_alarm,
                        ImageSourceName = "qx_n900_guide_face_al",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.WorldTime, new GuideContent
                    {
                            CategoryName = AppResources.guide_world_time,
                            ImageSourceName = "qx_n900_guide_face_wt",
                            ImagePosX = 0.5,
                            ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                            ImageWidth = LINE_IMAGE_WIDTH,
                            ImageHeight = LINE_IMAGE_HEIGHT,
                            LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.DataRecall2, new GuideContent
                    {
                        CategoryName = AppResources.stopwatch_data_recall,
                        ImageSourceName = "qx_n900_guide_face_swdr2",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                }
            };

            // Watchビューの作成
            mWatchView = WatchView.Create(CASIO_Lib.WatchConstants.WatchModel.QXN900, WatchView.WatchMode.GuideCategory);
            // X is proportional (0.5 centres the watch horizontally). Y is absolute, computed from
            // WATCH_HEIGHT, so the watch and the line image (LINE_IMAGE_HEIGHT) get different top
            // edges around the same centre.
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, CalcWatchTopYpos(watchCenterY, WATCH_HEIGHT), WATCH_WIDTH, WATCH_HEIGHT));
            // Only X is proportional, so 274 × 480 is an absolute size and Y an absolute top.
            // Worked example: with a centre of 420 the watch top is 420 − 240 −
            // NAVIGATION_BAR_HEIGHT − 61.5. That is 49 points above the top of each 382-point
            // guide image (240 − 191), so the watch and the images share one centre.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);

            // The label map is created here, so InitializeView must run before SetLabels.
            // SetLabels uses Dictionary.Add, which throws if a LabelId is added twice.
            mDetailLabels = new Dictionary<LabelId, View>();
        }
        
        /// <summary>
        /// Holds every view created by SetLabels under its LabelId until LayoutLabels has placed
        /// it. It is null until InitializeView runs and null again once LayoutLabels ends, so a
        /// SetGuideLabels or LayoutGuideLabels method called outside that window throws
        /// NullReferenceException. The views stay in their category's detail layout after the map
        /// is dropped.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        /// <summary>
        /// ラベルの設定
        /// </summary>
        protected override void SetLabels()
        {
            // ウォッチモード
            SetGuideLabels_WatchMode();

            // ストップウォッチ
            SetGuideLabels_StopWatch();

            // データ呼出1
            SetGuideLabels_DataRecall1();

            // タイマー
            SetGuideLabels_Timer();

            // アラーム
            SetGuideLabels_Alarm();

            // ワールドタイム
            SetGuideLabels_WorldTime();

            // データ呼出2
            SetGuideLabels_DataRecall2();
        }

        /// <summary>
        /// ラベルのレイアウト
        /// </summary>
        protected override void LayoutLabels()
        {
            // ウォッチモード
            LayoutGuideLabels_WatchMode();

            // ストップウォッチ
            LayoutGuideLabels_StopWatch();

            // データ呼出1
            LayoutGuideLabels_DataRecall1();

            // タイマー
            LayoutGuideLabels_Timer();

            // アラーム
            LayoutGuideLabels_Alarm();

            // ワールドタイム
            LayoutGuideLabels_WorldTime();

            // データ呼出2
            LayoutGuideLabels_DataRecall2();

            // カテゴリセレクタのスイッチ
            SwitchCategorySelector(0);

            // mDetailLabels is only needed to carry views from SetLabels to LayoutLabels, so it is
            // dropped here. Calling LayoutLabels a second time without running SetLabels again
            // would dereference null.
            mDetailLabels = null;
        }

        #region ウォッチモードのガイド

        /// <summary>
        /// ウォッチモードカテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_WatchMode()
        {
            // Balloons are added to the category's detail layout here but only positioned later in
            // LayoutGuideLabels_WatchMode, which needs measured sizes.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_WatchModeView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // Each view goes into the WatchMode detail layout as soon as it is built, so the child
            // order follows creation order. The map entries are added together at the end of the
            // method.
            mDetailLayouts[CateId.WatchMode].Children.Add(balnMode);

            // The detail joins two resources with a newline first, and ReplaceLineCode is then
            // applied to the combined string, not to each part.
            var balSelectView = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_switch_display + "\n" + AppResources.guide_date_time),
                DetailAutomationId = "ATLabel_WatchModeView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // Added after the mode balloon; none of these balloons overlap the tap areas except
            // the connect balloon, which gets its own tap target below.
            mDetailLayouts[CateId.WatchMode].Children.Add(balSelectView);

            // No Title is set on this balloon type, only Detail and its automation id. The connect
            // balloon text is built the same way in all seven categories.
            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_WatchModeView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // The balloon is added before its tap area, and that order matters for the next child.
            mDetailLayouts[CateId.WatchMode].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_WatchMode1"
            };
            // The tap area has no visual content; it is sized over the connect balloon during
            // layout.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            // Added right after the connect balloon, so it comes later in the child list and is
            // drawn over it, which lets it take taps on the balloon.
            mDetailLayouts[CateId.WatchMode].Children.Add(connectTapArea);

            // The right-side balloons set the title and detail options to End, while the mode,
            // select-view and connect balloons above use Start.
            var balPhoneFinder = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_WatchModeView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_phone_finder,
                DetailAutomationId = "ATLabel_WatchModeView5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.WatchMode].Children.Add(balPhoneFinder);

            // This balloon and the stopwatch start/lap balloon are the only ones that also set
            // DetailHorizontalAlignment to End.
            var balHomeTime = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_home_time_name_confirmation),
                DetailAutomationId = "ATLabel_WatchModeView6Detail",
                DetailHorizontalOptions = LayoutOptions.End,
                DetailHorizontalAlignment = TextAlignment.End
            };
            // The home time balloon is stacked above the phone finder balloon during layout, so it
            // depends on phone finder's measured height.
            mDetailLayouts[CateId.WatchMode].Children.Add(balHomeTime);

            // Light is the one WatchMode balloon placed with fixed offsets of 107 and 134 instead
            // of the LABEL_OFFSET constants.
            var balLight = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WatchModeView7Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_illumination,
                DetailAutomationId = "ATLabel_WatchModeView7Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            // This is the last balloon added for WatchMode; the face label follows.
            mDetailLayouts[CateId.WatchMode].Children.Add(balLight);

            // The face label uses the shared guide label style with start-aligned text. Its size
            // is measured later through GetWidth and mUtil.GetHeight2, not through balloon
            // methods.
            var lblDate = new CasioLabel
            {
                Text = AppResources.guide_date,
                AutomationId = "ATLabel_WatchModeLabel1",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            // The label is a child of the detail layout like the balloons, and it is positioned
            // only in LayoutGuideLabels_WatchMode.
            mDetailLayouts[CateId.WatchMode].Children.Add(lblDate);

            // Each key must be added exactly once, because Add throws on a duplicate LabelId.
            mDetailLabels.Add(LabelId.WatchMode_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.WatchMode_BlnSelectView, balSelectView);
            mDetailLabels.Add(LabelId.WatchMode_BlnConnect, balConnect);
            // The tap area is stored under its own key so the layout can give it the position and
            // size worked out for WatchMode_BlnConnect.
            mDetailLabels.Add(LabelId.WatchMode_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.WatchMode_BlnPhoneFinder, balPhoneFinder);
            mDetailLabels.Add(LabelId.WatchMode_BlnHomeTime, balHomeTime);
            mDetailLabels.Add(LabelId.WatchMode_BlnLight, balLight);
            // After this call the map holds eight WatchMode entries, the most of any category
            // together with DataRecall1, DataRecall2 and WorldTime.
            mDetailLabels.Add(LabelId.WatchMode_LblMonthDay, lblDate);
        }

        /// <summary>
        /// ウォッチモードカテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_WatchMode()
        {
            // Passing a height of 0 makes CalcWatchTopYpos return the centre minus the navigation
            // bar and category bar heights. Every offset in this method is measured from that one
            // value. For a 700-point contents area it is 420 − NAVIGATION_BAR_HEIGHT − 61.5.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            // Reused for each view in turn, so each tap area must read it before the next
            // balloon's position replaces it.
            Point position;

            // モード
            var balnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnMode);
            // The balloon's own GetWidth and GetHeight give the size used for corner anchoring;
            // face labels later use a different measurement path.
            var balnModeWidth = balnMode.GetWidth();
            var balnModeHeight = balnMode.GetHeight();
            // Measured width and height are needed because the helper anchors the balloon by a
            // corner. The layout bounds themselves stay AutoSize.
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnModeWidth, balnModeHeight);
            // With flags None, X and Y are absolute points, matching the screen position the
            // helper returns.
            AbsoluteLayout.SetLayoutFlags(balnMode, AbsoluteLayoutFlags.None);
            // AutoSize lets the balloon take its natural size. The measured values above are used
            // only to work out the anchored position.
            AbsoluteLayout.SetLayoutBounds(balnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 表示切替方法
            var balSelectView = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnSelectView);
            var balSelectViewWidth = balSelectView.GetWidth();
            var balSelectViewHeight = balSelectView.GetHeight();
            // Uses the same LABEL_OFFSET_LEFT and LABEL_OFFSET_TOP as the mode balloon but the
            // TopLeft helper, so the two placements differ only in the corner the helper anchors.
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balSelectViewWidth, balSelectViewHeight);
            AbsoluteLayout.SetLayoutFlags(balSelectView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balSelectView, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 接続・時刻調整
            var balnConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnConnect);
            var balnConnectWidth = balnConnect.GetWidth();
            var balnConnectHeight = balnConnect.GetHeight();
            // LABEL_OFFSET_LEFT goes to the TopRight helper here. It equals LABEL_OFFSET_RIGHT
            // (both 140), so changing only one of them moves the connect balloons apart from the
            // other right-side balloons.
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnConnectWidth, balnConnectHeight);
            AbsoluteLayout.SetLayoutFlags(balnConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 接続タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnConnectTapArea);
            // The tap area needs flags None too, so that its bounds, which are the balloon's width
            // and height, are read as points rather than proportions.
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // The tap area reuses the position just computed for the connect balloon and takes its
            // measured size, so it must be set before position is reassigned.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, balnConnectWidth, balnConnectHeight));

            // フォンファインダー
            var balPhoneFinder = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnPhoneFinder);
            var balPhoneFinderWidth = balPhoneFinder.GetWidth();
            var balPhoneFinderHeight = balPhoneFinder.GetHeight();
            // Phone finder is the lower balloon of the stacked right-side pair. Its height feeds
            // the home time offset below, so it must be measured first.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, balPhoneFinderWidth, balPhoneFinderHeight);
            AbsoluteLayout.SetLayoutFlags(balPhoneFinder, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balPhoneFinder, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ホームタイム
            var balHomeTime = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnHomeTime);
            var balHomeTimeWidth = balHomeTime.GetWidth();
            var balHomeTimeHeight = balHomeTime.GetHeight();
            // Stacks this balloon above the phone finder balloon. The bottom offset is reduced by
            // that balloon's height plus BOX_BOX_SPACING. For example, with a height of 40 the
            // offset becomes 192 - 40 - 3 = 149.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - balPhoneFinderHeight - BOX_BOX_SPACING, balHomeTimeWidth, balHomeTimeHeight);
            // Home time gets absolute flags and AutoSize bounds like the balloon below it.
            AbsoluteLayout.SetLayoutFlags(balHomeTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balHomeTime, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ライト
            var balLight = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_BlnLight);
            var balLightWidth = balLight.GetWidth();
            var balLightHeight = balLight.GetHeight();
            // Fixed offsets put this balloon relative to the watch face itself rather than at the
            // shared label offsets.
            position = ToScreenPositonTopRight(watchTopY, 107, 134, balLightWidth, balLightHeight);
            AbsoluteLayout.SetLayoutFlags(balLight, AbsoluteLayoutFlags.None);
            // Light's bounds are set independently of the stacked pair, so it can overlap them if
            // the offsets are changed.
            AbsoluteLayout.SetLayoutBounds(balLight, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 月日
            var lblDate = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode_LblMonthDay);
            // The width comes from the page's GetWidth, and the height from the platform utility
            // measuring the text wrapped at that width.
            var lblDateWidth = GetWidth(lblDate);
            // Measuring at the exact width keeps the height consistent with the wrap the label
            // gets at AutoSize.
            var lblDateHeight = mUtil.GetHeight2(lblDate, lblDateWidth);
            // These fixed offsets of 43 and 134 are shared by the numeric labels in every
            // category, so they line up at the same spot on the face.
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblDateWidth, lblDateHeight);
            AbsoluteLayout.SetLayoutFlags(lblDate, AbsoluteLayoutFlags.None);
            // AutoSize is kept even though width and height were measured; the measured values
            // feed only the corner anchoring.
            AbsoluteLayout.SetLayoutBounds(lblDate, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 初期背景はウォッチモードページにしておく
            var firstDetailBackground = mDetailBackground.GetValueOrDefault(CateId.WatchMode);
            // The watch mode background is made visible as the initial page, before the other
            // categories lay out.
            firstDetailBackground.IsVisible = true;
        }

        #endregion

        #region ストップウォッチのガイド

        /// <summary>
        /// ストップウォッチカテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_StopWatch()
        {
            // StopWatch reuses the WatchMode pattern for the mode and connect balloons. Stop/reset
            // takes the top-left slot and a single start/lap balloon takes the right side.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_StopWatchView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // Children are added to the StopWatch detail layout in creation order, as in the other
            // categories.
            mDetailLayouts[CateId.StopWatch].Children.Add(balnMode);

            // The detail here uses guide_stop_reset as is, while the Timer stop/reset balloon
            // passes the same resource through ReplaceLineCode.
            var balnStopReset = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_stop_reset,
                DetailAutomationId = "ATLabel_StopWatchView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(balnStopReset);

            // The connect balloon's text and click handler are the same in all seven categories;
            // only the automation ids differ.
            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_StopWatchView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // Added before its tap area so the tap area comes later in the child order.
            mDetailLayouts[CateId.StopWatch].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_StopWatch2"
            };
            // The same handler as every other connect tap area, so a tap here also opens the time
            // reception guide.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            // The tap area has no bounds until LayoutGuideLabels_StopWatch copies the connect
            // balloon's position and size onto it.
            mDetailLayouts[CateId.StopWatch].Children.Add(connectTapArea);

            // The single right-side balloon sets DetailHorizontalAlignment to End, like the
            // WatchMode home time balloon.
            var balStartLap = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_start_lap,
                DetailAutomationId = "ATLabel_StopWatchView5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
                DetailHorizontalAlignment = TextAlignment.End
            };
            // No stacked partner follows, so layout gives this balloon the base bottom offset.
            mDetailLayouts[CateId.StopWatch].Children.Add(balStartLap);

            // The speedometer label is laid out left of the reference line at offset -22, with one
            // extra point of width.
            var lblSpeedoMeter = new CasioLabel
            {
                Text = AppResources.guide_speedometer,
                AutomationId = "ATLabel_StopWatchLabel1",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            // Added before the minute/second label; the two never depend on each other's size.
            mDetailLayouts[CateId.StopWatch].Children.Add(lblSpeedoMeter);

            // The text goes through ReplaceLineCode before it is set, so the height measured in
            // layout reflects the processed text.
            var lblMinSec = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_stopwatch_min_s_1_10_1_1000),
                AutomationId = "ATLabel_StopWatchLabel3",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(lblMinSec);

            // Seven StopWatch entries are added; a second SetLabels run on the same map would
            // throw on the first of these duplicate keys.
            mDetailLabels.Add(LabelId.StopWatch_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.StopWatch_BlnStopReset, balnStopReset);
            mDetailLabels.Add(LabelId.StopWatch_BlnConnect, balConnect);
            mDetailLabels.Add(LabelId.StopWatch_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.StopWatch_BlnStartLap, balStartLap);
            mDetailLabels.Add(LabelId.StopWatch_LblSpeedoMeter, lblSpeedoMeter);
            mDetailLabels.Add(LabelId.StopWatch_LblMinSec, lblMinSec);
        }

        /// <summary>
        /// ストップウォッチカテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_StopWatch()
        {
            // Recomputed from WatchCenterY, so it uses the contents area height at the time this
            // method runs.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point position;

            // モード
            var blnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnMode);
            var blnModeWidth = blnMode.GetWidth();
            var blnModeHeight = blnMode.GetHeight();
            // Mode balloons use the same BottomLeft call with the shared offsets in every
            // category, so they land in the same place on every page.
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, blnModeWidth, blnModeHeight);
            AbsoluteLayout.SetLayoutFlags(blnMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(blnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ストップ・リセット
            var blnStopReset = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStopReset);
            var blnStopResetWidth = blnStopReset.GetWidth();
            var blnStopResetHeight = blnStopReset.GetHeight();
            // The stop/reset balloon takes the TopLeft slot used by the select-view balloons
            // elsewhere.
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, blnStopResetWidth, blnStopResetHeight);
            AbsoluteLayout.SetLayoutFlags(blnStopReset, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(blnStopReset, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 接続・時刻調整
            var blnConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnConnect);
            var blnConnectWidth = blnConnect.GetWidth();
            var blnConnectHeight = blnConnect.GetHeight();
            // The connect balloon's anchored position is kept in position for the tap area two
            // lines below.
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, blnConnectWidth, blnConnectHeight);
            AbsoluteLayout.SetLayoutFlags(blnConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(blnConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 接続タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // The tap area takes the connect balloon's measured width and height as absolute
            // bounds instead of AutoSize, because the control has no content to size itself from.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, blnConnectWidth, blnConnectHeight));

            // スタート・ラップ
            var blnStartLap = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStartLap);
            var blnStartLapWidth = blnStartLap.GetWidth();
            var blnStartLapHeight = blnStartLap.GetHeight();
            // With only one right-side balloon, no bottom offset is reduced for stacking.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, blnStartLapWidth, blnStartLapHeight);
            AbsoluteLayout.SetLayoutFlags(blnStartLap, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(blnStartLap, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // スピードメーター
            var lblSpeedoMeter = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblSpeedoMeter);
            // One point is added to the measured width, and the height is then measured at that
            // width.
            var lblSpeedoMeterWidth = GetWidth(lblSpeedoMeter) + 1;
            // Example: a measured width of 80 gives a wrap width of 81, and GetHeight2 measures at
            // 81. The bounds still use AutoSize.
            var lblSpeedoMeterHeight = mUtil.GetHeight2(lblSpeedoMeter, lblSpeedoMeterWidth);
            // The negative horizontal offset places this label on the other side of the reference
            // line from the balloons.
            position = ToScreenPositonBottomLeft(watchTopY, -22, 134, lblSpeedoMeterWidth, lblSpeedoMeterHeight);
            AbsoluteLayout.SetLayoutFlags(lblSpeedoMeter, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblSpeedoMeter, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 分秒
            var lblMinSec = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblMinSec);
            var lblMinSecWidth = GetWidth(lblMinSec);
            var lblMinSecHeight = mUtil.GetHeight2(lblMinSec, lblMinSecWidth);
            // The minute/second label shares the 43 and 134 offsets with the other categories'
            // numeric labels.
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblMinSecWidth, lblMinSecHeight);
            AbsoluteLayout.SetLayoutFlags(lblMinSec, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblMinSec, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // This category's background is made visible after its labels are placed.
            var background = mDetailBackground.GetValueOrDefault(CateId.StopWatch);
            // Only this category's background is set; GetValueOrDefault gives null when there is
            // no StopWatch background, and the assignment would then throw.
            background.IsVisible = true;
        }

        #endregion

        #region データ呼出１のガイド

        /// <summary>
        /// データ呼出１カテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_DataRecall1()
        {
            // The DataRecall1 mode balloon differs from the others only in its automation ids.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall1View1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_DataRecall1View1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // Added to the DataRecall1 detail layout, which is separate from DataRecall2's even
            // though both use the same category name.
            mDetailLayouts[CateId.DataRecall1].Children.Add(balnMode);

            // ラップ番号、ラップタイム
            var stateWords = new string[] { AppResources.guide_lap_number, AppResources.guide_lap_time };
            // Initial state index 0 marks the lap number as the current view in this category.
            var balSelectView = new GuideBalloonWithState(AppResources.guide_switch_display, stateWords, 0)
            {
                TitleAutomationId = "ATLabel_DataRecall1View2Title",
                DetailAutomationId = "ATLabel_DataRecall1View2Detail"
            };
            // GuideBalloonWithState gets only the two automation ids here; its title and state
            // words come from the constructor.
            mDetailLayouts[CateId.DataRecall1].Children.Add(balSelectView);
            // This second tap area covers the state balloon's title and is separate from the
            // connect tap area created below.
            var selectViewTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall11"
            };
            // Tapping this title area jumps to DataRecall2.
            selectViewTapArea.Clicked += View2TapArea1_Clicked;
            // Added after the state balloon, so it lies over the balloon's title band once layout
            // sizes it.
            mDetailLayouts[CateId.DataRecall1].Children.Add(selectViewTapArea);

            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_DataRecall1View3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // The connect balloon is added before its tap area, keeping the tap area above it.
            mDetailLayouts[CateId.DataRecall1].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall12"
            };
            // Connect taps here open the time reception guide like the other categories; only the
            // select-view area switches categories.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.DataRecall1].Children.Add(connectTapArea);

            // The hold-to-fast-forward balloon; its measured height later pushes the short-press
            // search balloon upward.
            var balDataSearchPlusFF = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_hold,
                TitleAutomationId = "ATLabel_DataRecall1View5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_lap_data_search_fast_forward,
                DetailAutomationId = "ATLabel_DataRecall1View5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(balDataSearchPlusFF);

            // The short-press search balloon uses lap_data_search_plus, a resource without the
            // guide_ prefix, in both recall categories.
            var balDataSearchPlus = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall1View6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.lap_data_search_plus,
                DetailAutomationId = "ATLabel_DataRecall1View6Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(balDataSearchPlus);

            // The lap number label uses the same resource as the first state word given to the
            // select-view balloon.
            var lblLapNumber = new CasioLabel
            {
                Text = AppResources.guide_lap_number,
                AutomationId = "ATLabel_DataRecall1Label3",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall1].Children.Add(lblLapNumber);

            // Eight DataRecall1 entries, including both tap areas.
            mDetailLabels.Add(LabelId.DataRecall1_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.DataRecall1_BlnSelectView, balSelectView);
            mDetailLabels.Add(LabelId.DataRecall1_BlnSelectViewTapArea, selectViewTapArea);
            mDetailLabels.Add(LabelId.DataRecall1_BlnConnect, balConnect);
            mDetailLabels.Add(LabelId.DataRecall1_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.DataRecall1_BlnDataSearchPlusFF, balDataSearchPlusFF);
            mDetailLabels.Add(LabelId.DataRecall1_BlnDataSearchPlus, balDataSearchPlus);
            mDetailLabels.Add(LabelId.DataRecall1_LblLapNumber, lblLapNumber);
        }

        /// <summary>
        /// データ呼出１カテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_DataRecall1()
        {
            // Every recall layout starts from the same reference line, so the DataRecall1 and
            // DataRecall2 pages line up when switched.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point position;

            // モード
            var balnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnMode);
            var balnModeWidth = balnMode.GetWidth();
            var balnModeHeight = balnMode.GetHeight();
            // Same mode balloon placement as every other category.
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnModeWidth, balnModeHeight);
            AbsoluteLayout.SetLayoutFlags(balnMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 表示切替方法
            var balSelectView = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnSelectView);
            // The map entry is cast to GuideBalloonWithState because GetTitleHeight is needed
            // below; SetGuideLabels_DataRecall1 stores that type under this key.
            var balSelectViewWidth = balSelectView.GetWidth();
            var balSelectViewHeight = balSelectView.GetHeight();
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balSelectViewWidth, balSelectViewHeight);
            AbsoluteLayout.SetLayoutFlags(balSelectView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balSelectView, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 表示切替方法タップエリア
            var balSelectViewTapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnSelectViewTapArea);
            // The tap area covers only the title band of the balloon, not its detail text.
            var balSelectViewTitleHeight = balSelectView.GetTitleHeight(); // タイトル部分
            // Example: a balloon 150 wide with a 20-point title gets a 150 × 20 tap area at the
            // balloon's own position, so taps on the detail text below the title are not caught.
            AbsoluteLayout.SetLayoutFlags(balSelectViewTapArea, AbsoluteLayoutFlags.None);
            // The width matches the balloon; the height is the title height only.
            AbsoluteLayout.SetLayoutBounds(balSelectViewTapArea, new Rectangle(position.X, position.Y, balSelectViewWidth, balSelectViewTitleHeight));

            // 接続・時刻調整
            var balConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnConnect);
            var balConnectWidth = balConnect.GetWidth();
            var balConnectHeight = balConnect.GetHeight();
            // The connect balloon uses the TopRight helper with the shared offsets, as in the
            // other categories.
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balConnectWidth, balConnectHeight);
            AbsoluteLayout.SetLayoutFlags(balConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 接続タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // Set before position is reassigned for the fast-forward balloon, as in the other
            // categories.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, balConnectWidth, balConnectHeight));

            // データ呼出+送り（早送り）
            var balDataSearchPlusFF = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnDataSearchPlusFF);
            var balDataSearchPlusFFWidth = balDataSearchPlusFF.GetWidth();
            var balDataSearchPlusFFHeight = balDataSearchPlusFF.GetHeight();
            // The fast-forward balloon sits at the base bottom offset, and its height is kept for
            // the balloon stacked above it.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, balDataSearchPlusFFWidth, balDataSearchPlusFFHeight);
            AbsoluteLayout.SetLayoutFlags(balDataSearchPlusFF, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balDataSearchPlusFF, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // データ呼出+送り
            var balDataSearchPlus = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_BlnDataSearchPlus);
            var balDataSearchPlusWidth = balDataSearchPlus.GetWidth();
            var balDataSearchPlusHeight = balDataSearchPlus.GetHeight();
            // Stacked above the fast-forward balloon, using the same height plus spacing rule as
            // the other paired balloons.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - balDataSearchPlusFFHeight - BOX_BOX_SPACING, balDataSearchPlusWidth, balDataSearchPlusHeight);
            // The short-press balloon gets absolute flags and AutoSize bounds like its partner.
            AbsoluteLayout.SetLayoutFlags(balDataSearchPlus, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balDataSearchPlus, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ラップ番号数字
            var lblLapNumber = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall1_LblLapNumber);
            var lblLapNumberWidth = GetWidth(lblLapNumber);
            var lblLapNumberHeight = mUtil.GetHeight2(lblLapNumber, lblLapNumberWidth);
            // The lap number label uses the shared numeric position; its width is measured, not
            // fixed.
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblLapNumberWidth, lblLapNumberHeight);
            AbsoluteLayout.SetLayoutFlags(lblLapNumber, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblLapNumber, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // The DataRecall1 background is looked up by category, as in the other layout methods.
            var background = mDetailBackground.GetValueOrDefault(CateId.DataRecall1);
            // Set to visible here, like each category's background in its own layout method.
            background.IsVisible = true;
        }

        #endregion

        #region データ呼出２のガイド

        /// <summary>
        /// データ呼出２カテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_DataRecall2()
        {
            // The DataRecall2 mode balloon matches DataRecall1's apart from its automation ids.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall2View1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_DataRecall2View1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // Children go into the DataRecall2 detail layout in the same order as in DataRecall1.
            mDetailLayouts[CateId.DataRecall2].Children.Add(balnMode);

            // ラップ番号、ラップタイム
            var stateWords = new string[] { AppResources.guide_lap_number, AppResources.guide_lap_time };
            // Initial state index 1 marks the lap time as the current view, the counterpart of
            // DataRecall1.
            var balSelectView = new GuideBalloonWithState(AppResources.guide_switch_display, stateWords, 1)
            {
                TitleAutomationId = "ATLabel_DataRecall2View2Title",
                DetailAutomationId = "ATLabel_DataRecall2View2Detail"
            };
            // The state balloon gets the same title and state words as in DataRecall1; only the
            // starting index differs.
            mDetailLayouts[CateId.DataRecall2].Children.Add(balSelectView);
            // The title tap area for DataRecall2, sized in LayoutGuideLabels_DataRecall2 from
            // GetTitleHeight.
            var selectViewTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall21"
            };
            // Tapping this title area jumps to DataRecall1.
            selectViewTapArea.Clicked += View2TapArea2_Clicked;
            // Added after the state balloon so it lies over that balloon's title.
            mDetailLayouts[CateId.DataRecall2].Children.Add(selectViewTapArea);

            // Same connect balloon as the other categories.
            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_DataRecall2View3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_DataRecall22"
            };
            // Connect taps in DataRecall2 open the time reception guide, as elsewhere.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.DataRecall2].Children.Add(connectTapArea);


            // The fast-forward balloon matches DataRecall1's, including the hold title.
            var balDataSearchPlusFF = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_hold,
                TitleAutomationId = "ATLabel_DataRecall2View5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_lap_data_search_fast_forward,
                DetailAutomationId = "ATLabel_DataRecall2View5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(balDataSearchPlusFF);

            // The short-press search balloon is stacked above the fast-forward one in layout.
            var balDataSearchPlus = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DataRecall2View6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.lap_data_search_plus,
                DetailAutomationId = "ATLabel_DataRecall2View6Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(balDataSearchPlus);

            // The lap time label text goes through ReplaceLineCode, unlike DataRecall1's lap
            // number label.
            var lblLapTime = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_lap_time_min_s_1_10_1_1000),
                AutomationId = "ATLabel_DataRecall2Label3",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.DataRecall2].Children.Add(lblLapTime);

            // Eight DataRecall2 entries; the tap-area keys must match the ones
            // LayoutGuideLabels_DataRecall2 reads.
            mDetailLabels.Add(LabelId.DataRecall2_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.DataRecall2_BlnSelectView, balSelectView);
            mDetailLabels.Add(LabelId.DataRecall2_BlnSelectViewTapArea, selectViewTapArea);
            mDetailLabels.Add(LabelId.DataRecall2_BlnConnect, balConnect);
            mDetailLabels.Add(LabelId.DataRecall2_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.DataRecall2_BlnDataSearchPlusFF, balDataSearchPlusFF);
            mDetailLabels.Add(LabelId.DataRecall2_BlnDataSearchPlus, balDataSearchPlus);
            mDetailLabels.Add(LabelId.DataRecall2_LblLapTime, lblLapTime);
        }

        /// <summary>
        /// データ呼出２カテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_DataRecall2()
        {
            // The reference line is computed again here, so a contents height that changed since
            // the earlier categories gives DataRecall2 a different placement.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point position;

            // モード
            var balnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnMode);
            var balnModeWidth = balnMode.GetWidth();
            var balnModeHeight = balnMode.GetHeight();
            // Same mode balloon placement as DataRecall1, so the mode balloon does not move when
            // switching between the two.
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnModeWidth, balnModeHeight);
            AbsoluteLayout.SetLayoutFlags(balnMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 表示切替方法
            var balSelectView = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnSelectView);
            // Measured before the title height is read for the tap area.
            var balSelectViewWidth = balSelectView.GetWidth();
            var balSelectViewHeight = balSelectView.GetHeight();
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balSelectViewWidth, balSelectViewHeight);
            AbsoluteLayout.SetLayoutFlags(balSelectView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balSelectView, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 表示切替方法タップエリア
            var balSelectViewTapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnSelectViewTapArea);
            var balSelectViewTitleHeight = balSelectView.GetTitleHeight(); // タイトル部分
            // The tap area needs absolute flags, because its width and height are points taken
            // from the balloon.
            AbsoluteLayout.SetLayoutFlags(balSelectViewTapArea, AbsoluteLayoutFlags.None);
            // Same title-only tap area as in DataRecall1, but it switches back the other way.
            AbsoluteLayout.SetLayoutBounds(balSelectViewTapArea, new Rectangle(position.X, position.Y, balSelectViewWidth, balSelectViewTitleHeight));

            // 接続・時刻調整
            var balConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnConnect);
            var balConnectWidth = balConnect.GetWidth();
            var balConnectHeight = balConnect.GetHeight();
            // Connect balloon placement is the same as in DataRecall1.
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balConnectWidth, balConnectHeight);
            AbsoluteLayout.SetLayoutFlags(balConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 接続タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // The tap area copies the connect balloon's rectangle before position is reused.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, balConnectWidth, balConnectHeight));

            // データ呼出+送り（早送り）
            var balDataSearchPlusFF = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnDataSearchPlusFF);
            var balDataSearchPlusFFWidth = balDataSearchPlusFF.GetWidth();
            var balDataSearchPlusFFHeight = balDataSearchPlusFF.GetHeight();
            // The base bottom offset for the lower balloon of the stacked pair.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, balDataSearchPlusFFWidth, balDataSearchPlusFFHeight);
            AbsoluteLayout.SetLayoutFlags(balDataSearchPlusFF, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balDataSearchPlusFF, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // データ呼出+送り
            var balDataSearchPlus = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_BlnDataSearchPlus);
            var balDataSearchPlusWidth = balDataSearchPlus.GetWidth();
            var balDataSearchPlusHeight = balDataSearchPlus.GetHeight();
            // Stacked above the fast-forward balloon, with the offset reduced by its height plus
            // BOX_BOX_SPACING.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - balDataSearchPlusFFHeight - BOX_BOX_SPACING, balDataSearchPlusWidth, balDataSearchPlusHeight);
            AbsoluteLayout.SetLayoutFlags(balDataSearchPlus, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balDataSearchPlus, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ラップタイム数字
            var lblLapTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.DataRecall2_LblLapTime);
            var lblLapTimeWidth = GetWidth(lblLapTime);
            var lblLapTimeHeight = mUtil.GetHeight2(lblLapTime, lblLapTimeWidth);
            // The lap time label uses the shared numeric position with a measured width.
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblLapTimeWidth, lblLapTimeHeight);
            AbsoluteLayout.SetLayoutFlags(lblLapTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblLapTime, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // The DataRecall2 background is looked up the same way as the others.
            var background = mDetailBackground.GetValueOrDefault(CateId.DataRecall2);
            // LayoutLabels lays this category out last, after WorldTime.
            background.IsVisible = true;
        }

        #endregion

        #region タイマーのガイド

        /// <summary>
        /// タイマーカテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_Timer()
        {
            // The Timer mode balloon matches the other categories apart from its automation ids.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_TimerView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Timer].Children.Add(balnMode);

            // This stop/reset detail goes through ReplaceLineCode, while the StopWatch version
            // does not.
            var balnStopReset = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_stop_reset),
                DetailAutomationId = "ATLabel_TimerView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Timer].Children.Add(balnStopReset);

            // Same connect balloon as the other categories.
            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_TimerView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Timer].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Timer1"
            };
            // The connect tap area opens the time reception guide.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.Timer].Children.Add(connectTapArea);

            // The start balloon is the only right-side balloon for Timer, so layout does no
            // stacking.
            var balStart = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_TimerView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_start,
                DetailAutomationId = "ATLabel_TimerView5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.Timer].Children.Add(balStart);

            // The mode label sets no HorizontalTextAlignment, unlike the numeric label below, so
            // it keeps what the guide label style gives.
            var lblMode = new CasioLabel
            {
                Text = AppResources.guide_timer_mode_2,
                AutomationId = "ATLabel_TimerLabel1",
                Style = GuideStyle.GuideLabelStyle(),
            };
            mDetailLayouts[CateId.Timer].Children.Add(lblMode);

            // The timer digits label is measured in layout at a fixed width of 70 rather than its
            // own width.
            var lblSetTime = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_timer_h_min_s_1_10),
                AutomationId = "ATLabel_TimerLabel2",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Timer].Children.Add(lblSetTime);

            // Seven Timer entries, with one connect tap area and no select-view tap area.
            mDetailLabels.Add(LabelId.Timer_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.Timer_BlnStopReset, balnStopReset);
            mDetailLabels.Add(LabelId.Timer_BlnConnect, balConnect);
            mDetailLabels.Add(LabelId.Timer_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.Timer_BlnStart, balStart);
            mDetailLabels.Add(LabelId.Timer_LblTimerMode, lblMode);
            mDetailLabels.Add(LabelId.Timer_LblTimerHourMinSec, lblSetTime);
        }

        /// <summary>
        /// タイマーカテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_Timer()
        {
            // Same reference line as the other categories.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point position;

            // モード
            var balnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnMode);
            var balnModeWidth = balnMode.GetWidth();
            var balnModeHeight = balnMode.GetHeight();
            // Same mode balloon placement as elsewhere.
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnModeWidth, balnModeHeight);
            AbsoluteLayout.SetLayoutFlags(balnMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ストップ・リセット
            var balnStopReset = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnStopReset);
            var balnStopResetWidth = balnStopReset.GetWidth();
            var balnStopResetHeight = balnStopReset.GetHeight();
            // Stop/reset takes the TopLeft slot with the shared offsets.
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnStopResetWidth, balnStopResetHeight);
            AbsoluteLayout.SetLayoutFlags(balnStopReset, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnStopReset, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 接続・時刻調整
            var balnConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnConnect);
            var balnConnectWidth = balnConnect.GetWidth();
            var balnConnectHeight = balnConnect.GetHeight();
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnConnectWidth, balnConnectHeight);
            AbsoluteLayout.SetLayoutFlags(balnConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 接続タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // Sized from the connect balloon before position is reused for the start balloon.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, balnConnectWidth, balnConnectHeight));

            // スタート
            var balnStart = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnStart);
            var balnStartWidth = balnStart.GetWidth();
            var balnStartHeight = balnStart.GetHeight();
            // Base bottom offset with no stacked partner.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, balnStartWidth, balnStartHeight);
            AbsoluteLayout.SetLayoutFlags(balnStart, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnStart, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // タイマー(文字盤左下)
            var lblMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblTimerMode);
            // Two points are added before measuring the height, so the text fits its measured
            // width.
            var lblWidth = GetWidth(lblMode) + 2;
            // Example: a label measured at 60 is widened to 62. If GetHeight2 gives 14 at that
            // width, the bottom offset below becomes 110 + 14 = 124.
            var lblHeight = mUtil.GetHeight2(lblMode, lblWidth);
            // The bottom offset includes the label's own height, so the label's top lands 110
            // points from the reference.
            position = ToScreenPositonBottomLeft(watchTopY, -62, 110 + lblHeight, lblWidth, lblHeight);
            AbsoluteLayout.SetLayoutFlags(lblMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 設定時刻数字
            var lblSetTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblTimerHourMinSec);
            // A fixed width of 70 is used both for height measurement and in the layout bounds, so
            // the text wraps at that width instead of auto-sizing.
            var lblSetTimeWidth = 70.0;
            // Measured at exactly 70, the width the bounds below will force.
            var lblSetTimeHeight = mUtil.GetHeight2(lblSetTime, lblSetTimeWidth);
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblSetTimeWidth, lblSetTimeHeight);
            AbsoluteLayout.SetLayoutFlags(lblSetTime, AbsoluteLayoutFlags.None);
            // This is the only label with an absolute width in its bounds; the height stays
            // AutoSize and so follows the wrapped text.
            AbsoluteLayout.SetLayoutBounds(lblSetTime, new Rectangle(position.X, position.Y, lblSetTimeWidth, AbsoluteLayout.AutoSize));

            var background = mDetailBackground.GetValueOrDefault(CateId.Timer);
            // The Timer background is set to visible like the others.
            background.IsVisible = true;
        }

        #endregion

        #region アラームのガイド

        /// <summary>
        /// アラームカテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_Alarm()
        {
            // The Alarm mode balloon matches the other categories apart from its automation ids.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_AlarmView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Alarm].Children.Add(balnMode);

            // The on/off balloon takes the top-left slot, and its detail goes through
            // ReplaceLineCode.
            var balnSwapOnOff = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_alarm_on_off_2),
                DetailAutomationId = "ATLabel_AlarmView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Alarm].Children.Add(balnSwapOnOff);

            // Same connect balloon as the other categories.
            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_AlarmView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.Alarm].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Alarm1"
            };
            // Connect taps open the time reception guide.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.Alarm].Children.Add(connectTapArea);

            // The alarm selection balloon is the single right-side balloon for Alarm.
            var balSelect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_AlarmView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_alarm_selection,
                DetailAutomationId = "ATLabel_AlarmView5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.Alarm].Children.Add(balSelect);

            // Like the timer mode label, this one sets no HorizontalTextAlignment.
            var lblMode = new CasioLabel
            {
                Text = AppResources.guide_alarm_mode_2,
                AutomationId = "ATLabel_AlarmLabel1",
                Style = GuideStyle.GuideLabelStyle(),
            };
            mDetailLayouts[CateId.Alarm].Children.Add(lblMode);

            // The alarm time label text goes through ReplaceLineCode before it is measured.
            var lblAlarmTime = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_alarm_time),
                AutomationId = "ATLabel_AlarmLabel2",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Alarm].Children.Add(lblAlarmTime);

            // Seven Alarm entries, mirroring the Timer set.
            mDetailLabels.Add(LabelId.Alarm_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.Alarm_BlnSwapOnOff, balnSwapOnOff);
            mDetailLabels.Add(LabelId.Alarm_BlnConnect, balConnect);
            mDetailLabels.Add(LabelId.Alarm_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.Alarm_BlnSelect, balSelect);
            mDetailLabels.Add(LabelId.Alarm_LblAlarmMode, lblMode);
            mDetailLabels.Add(LabelId.Alarm_LblAlarmTime, lblAlarmTime);
        }

        /// <summary>
        /// アラームカテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_Alarm()
        {
            // Same reference line as the other categories.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point position;

            // モード
            var balnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnMode);
            var balnModeWidth = balnMode.GetWidth();
            var balnModeHeight = balnMode.GetHeight();
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnModeWidth, balnModeHeight);
            AbsoluteLayout.SetLayoutFlags(balnMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // オン・オフ切替
            var balnSwapOnOff = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnSwapOnOff);
            var balnSwapOnOffWidth = balnSwapOnOff.GetWidth();
            var balnSwapOnOffHeight = balnSwapOnOff.GetHeight();
            // The on/off balloon is placed with TopLeft and the shared offsets.
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnSwapOnOffWidth, balnSwapOnOffHeight);
            AbsoluteLayout.SetLayoutFlags(balnSwapOnOff, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnSwapOnOff, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 接続・時刻調整
            var balnConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnConnect);
            var balnConnectWidth = balnConnect.GetWidth();
            var balnConnectHeight = balnConnect.GetHeight();
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnConnectWidth, balnConnectHeight);
            AbsoluteLayout.SetLayoutFlags(balnConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 接続タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // Sized from the connect balloon before position is reassigned.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, balnConnectWidth, balnConnectHeight));

            // アラーム選択
            var balSelect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnSelect);
            var balSelectWidth = balSelect.GetWidth();
            var balSelectHeight = balSelect.GetHeight();
            // Base bottom offset for the single right-side balloon.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, balSelectWidth, balSelectHeight);
            AbsoluteLayout.SetLayoutFlags(balSelect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balSelect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // アラーム表示モード
            var lblMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmMode);
            // Widened by two points as with the timer mode label, and the height is measured at
            // the widened value.
            var lblWidth = GetWidth(lblMode) + 2;
            var lblHeight = mUtil.GetHeight2(lblMode, lblWidth);
            // The same rule as the timer mode label, with a -56 horizontal offset.
            position = ToScreenPositonBottomLeft(watchTopY, -56, 110 + lblHeight, lblWidth, lblHeight);
            AbsoluteLayout.SetLayoutFlags(lblMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // アラーム時刻数字
            var lblAlarmTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmTime);
            var lblAlarmTimeWidth = GetWidth(lblAlarmTime);
            var lblAlarmTimeHeight = mUtil.GetHeight2(lblAlarmTime, lblAlarmTimeWidth);
            // The alarm time label uses the shared numeric offsets.
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblAlarmTimeWidth, lblAlarmTimeHeight);
            AbsoluteLayout.SetLayoutFlags(lblAlarmTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblAlarmTime, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var background = mDetailBackground.GetValueOrDefault(CateId.Alarm);
            // The Alarm background is set to visible.
            background.IsVisible = true;
        }

        #endregion

        #region ワールドタイムのガイド

        /// <summary>
        /// ワールドタイムカテゴリのガイドラベルを設定する
        /// </summary>
        private void SetGuideLabels_WorldTime()
        {
            // The WorldTime mode balloon matches the others apart from its automation ids.
            var balnMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_mode,
                DetailAutomationId = "ATLabel_WorldTimeView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(balnMode);

            // The city name balloon gets its width forced to 100 in layout, unlike every other
            // balloon here.
            var balnCityName = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_city_name,
                DetailAutomationId = "ATLabel_WorldTimeView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(balnCityName);

            // Same connect balloon as the other categories.
            var balConnect = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_time_adjustment + "\n" + AppResources.guide_connection),
                DetailAutomationId = "ATLabel_WorldTimeView3Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(balConnect);
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_WorldTime1"
            };
            // Connect taps open the time reception guide.
            connectTapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.WorldTime].Children.Add(connectTapArea);


            // The fast-forward city balloon is the lower balloon of the right-side pair.
            var balCityPlusFF = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_hold,
                TitleAutomationId = "ATLabel_WorldTimeView5Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_city_plus_fast,
                DetailAutomationId = "ATLabel_WorldTimeView5Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(balCityPlusFF);

            // The short-press city balloon is stacked above it during layout.
            var balCityPlus = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_WorldTimeView6Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_city_plus,
                DetailAutomationId = "ATLabel_WorldTimeView6Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(balCityPlus);

            // The mode label text goes through ReplaceLineCode and sets no
            // HorizontalTextAlignment.
            var lblMode = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_world_time_mode_2),
                AutomationId = "ATLabel_WorldTimeLabel1",
                Style = GuideStyle.GuideLabelStyle(),
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(lblMode);

            // The world time digits label uses the shared numeric position in layout.
            var lblWorldTime = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_world_time),
                AutomationId = "ATLabel_WorldTimeLabel2",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(lblWorldTime);

            // Eight WorldTime entries, including the single connect tap area.
            mDetailLabels.Add(LabelId.WorldTime_BlnMode, balnMode);
            mDetailLabels.Add(LabelId.WorldTime_BlnCityName, balnCityName);
            mDetailLabels.Add(LabelId.WorldTime_BlnConnect, balConnect);
            mDetailLabels.Add(LabelId.WorldTime_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.WorldTime_BlnCityPlusFF, balCityPlusFF);
            mDetailLabels.Add(LabelId.WorldTime_BlnCityPlus, balCityPlus);
            mDetailLabels.Add(LabelId.WorldTime_LblWorldTimeMode, lblMode);
            mDetailLabels.Add(LabelId.WorldTime_LblWorldTime, lblWorldTime);
        }

        /// <summary>
        /// ワールドタイムカテゴリのガイドラベルをレイアウトする
        /// </summary>
        private void LayoutGuideLabels_WorldTime()
        {
            // Same reference line as the other categories.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point position;

            // モード
            var balnMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnMode);
            var balnModeWidth = balnMode.GetWidth();
            var balnModeHeight = balnMode.GetHeight();
            // Same mode balloon placement as elsewhere.
            position = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balnModeWidth, balnModeHeight);
            AbsoluteLayout.SetLayoutFlags(balnMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balnMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 都市名
            var balnCityName = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityName);
            // The width is fixed at 100 and applied to the balloon, so the height read next
            // reflects wrapping at that width.
            var balnCityNameWidth = 100; // 原稿で計算されていたので100で固定
            balnCityName.SetWidth(balnCityNameWidth);
            var balnCityNameHeight = balnCityName.GetHeight();
            // Uses the fixed width of 100, not a measured width, for the corner anchoring.
            position = ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                balnCityNameWidth, balnCityNameHeight);
            AbsoluteLayout.SetLayoutFlags(balnCityName, AbsoluteLayoutFlags.None);
            // The bounds stay AutoSize; the width of 100 comes from SetWidth on the balloon, not
            // from the layout rectangle.
            AbsoluteLayout.SetLayoutBounds(balnCityName, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 設定・時刻調整
            var balConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnect);
            var balConnectWidth = balConnect.GetWidth();
            var balConnectHeight = balConnect.GetHeight();
            // The connect balloon uses TopRight with the shared offsets.
            position = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, balConnectWidth, balConnectHeight);
            AbsoluteLayout.SetLayoutFlags(balConnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balConnect, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 設定タップエリア
            var blnConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(blnConnectTapArea, AbsoluteLayoutFlags.None);
            // Sized from the connect balloon before position is reused.
            AbsoluteLayout.SetLayoutBounds(blnConnectTapArea, new Rectangle(position.X, position.Y, balConnectWidth, balConnectHeight));

            // 都市＋送り（早送り）
            var balCityPlusFF = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlusFF);
            var balCityPlusFFWidth = balCityPlusFF.GetWidth();
            var balCityPlusFFHeight = balCityPlusFF.GetHeight();
            // The lower balloon of the pair sits at the base bottom offset.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, balCityPlusFFWidth, balCityPlusFFHeight);
            AbsoluteLayout.SetLayoutFlags(balCityPlusFF, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balCityPlusFF, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 都市＋送り
            var balCityPlus = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlus);
            var balCityPlusWidth = balCityPlus.GetWidth();
            var balCityPlusHeight = balCityPlus.GetHeight();
            // Stacked above the fast-forward city balloon by its height plus spacing.
            position = ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - balCityPlusFFHeight - BOX_BOX_SPACING, balCityPlusWidth, balCityPlusHeight);
            AbsoluteLayout.SetLayoutFlags(balCityPlus, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balCityPlus, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ワールドタイムモードラベル
            var lblMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTimeMode);
            // Widened by two points before the height is measured, as for the other mode labels.
            var lblWidth = GetWidth(lblMode) + 2;
            // 月日ラベルと１ピクセルずれているので補完
            var lblHeight = mUtil.GetHeight2(lblMode, lblWidth);
            // The same rule as the other mode labels, with a -50 horizontal offset.
            position = ToScreenPositonBottomLeft(watchTopY, -50, 110 + lblHeight, lblWidth, lblHeight);
            AbsoluteLayout.SetLayoutFlags(lblMode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblMode, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ワールドタイム数字
            var lblWorldTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTime);
            var lblWorldTimeWidth = GetWidth(lblWorldTime);
            var lblWorldTimeHeight = mUtil.GetHeight2(lblWorldTime, lblWorldTimeWidth);
            // The world time digits use the shared 43 and 134 offsets.
            position = ToScreenPositonTopLeft(watchTopY, 43, 134, lblWorldTimeWidth, lblWorldTimeHeight);
            AbsoluteLayout.SetLayoutFlags(lblWorldTime, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lblWorldTime, new Rectangle(position.X, position.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var background = mDetailBackground.GetValueOrDefault(CateId.WorldTime);
            // The WorldTime background is set to visible.
            background.IsVisible = true;
        }
        #endregion

        /// <summary>
        /// 時間のタップエリアクリック
        /// </summary>
        private void ShortPressArea_Clicked(object aSender, EventArgs aArg)
        {
            // Every connect tap area in every category opens the time reception guide page.
            OnTapAction((CasioCompoundControl)aSender, new GuideTimeReceptionPageQXN900());
        }

        /// <summary>
        /// データ呼出2タップエリア クリック
        /// ※1と2を入れ替える
        /// </summary>
        private void View2TapArea1_Clicked(object aSender, EventArgs aArg)
        {
            // Bound only to the tap area in DataRecall1's detail layout.
            HideCategorySelector();
            // The index is looked up rather than hard-coded, so reordering mCategories keeps the
            // switch correct.
            var index = mCategories.IndexOf(CateId.DataRecall2);
            // With mCategories as declared, index is 6. IndexOf would give -1 if DataRecall2 were
            // absent, and that value would go to SwitchCategory.
            SwitchCategory(index, false);
        }

        /// <summary>
        /// データ呼出1タップエリア クリック
        /// ※2と1を入れ替える
        /// </summary>
        private void View2TapArea2_Clicked(object aSender, EventArgs aArg)
        {
            // Hides the selector before switching, the same as the DataRecall1 handler.
            HideCategorySelector();
            // The selector is hidden first, then the page jumps to the other recall view.
            var index = mCategories.IndexOf(CateId.DataRecall1);
            // With mCategories as declared, DataRecall1 is at index 2, so the two recall handlers
            // switch between indexes 2 and 6 with the same false argument.
            SwitchCategory(index, false);
        }
    }
}
