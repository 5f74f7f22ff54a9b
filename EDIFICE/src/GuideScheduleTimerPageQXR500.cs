/*
 * Builds the schedule-timer guide page for the QXR500 watch: a watch view with face line images,
 * plus balloons, description labels and invisible tap areas spread over three detail layouts
 * (Detail, Detail1, Detail2). InitializeView sets the images and watch bounds and creates an empty
 * view map. SetLabels appends every view to its layout in a fixed order and records each one in
 * that map by child index. LayoutLabels then measures and places each view against a shared
 * vertical reference taken from the contents-area height, and drops the map when it is done.
 * Detail1 and Detail2 are alternate views: tapping a select-view tap area swaps which one is
 * visible, while the connect and time-mode tap areas call OnTapAction.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Inherits mDetailLayouts, mGuideContent, mWatchView, KeepConnection and OnTapAction, which
    /// the methods below fill or call; none of them is declared in this class.
    /// </summary>
    internal class GuideScheduleTimerPageQXR500 : GuideSubPage
    {
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR500;
        /// <summary>
        /// The watch view (274 by 480) and the face line images (290 by 392) are both placed
        /// through CalcWatchTopYpos on the same centre, so the image top lands (480 - 392) / 2 = 44
        /// units below the watch top and their centres stay aligned whatever heights are used.
        /// </summary>
        private const double WATCH_WIDTH = 274.0;
        private const double WATCH_HEIGHT = 480.0;
        private const double LINE_IMAGE_WIDTH = 290.0;
        private const double LINE_IMAGE_HEIGHT = 392.0;
        /// <summary>
        /// Offsets handed, together with watchTopY, to the GuideCategoryPage placement helpers in
        /// LayoutLabels; LABEL_OFFSET_BOTTOM is also the base from which the stacked connect and
        /// time-mode balloon offsets subtract measured heights.
        /// </summary>
        private const double LABEL_OFFSET_LEFT = 139.0;
        private const double LABEL_OFFSET_RIGHT = 139.0;
        private const double LABEL_OFFSET_TOP = 144.0;
        private const double LABEL_OFFSET_BOTTOM = 196.0;
        /// <summary>
        /// Gap between the two top description labels, and the spacing subtracted between the
        /// phone-finder height and the connect balloon offset.
        /// </summary>
        private const double BOX_BOX_SPACING = 2.0;

        /// <summary>
        /// One static list shared by every instance and returned as is by Categories;
        /// SwitchCategory walks it, so a layout whose id is not listed here can never be shown or
        /// hidden by that method.
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId>
        {
            CateId.Detail, CateId.Detail1, CateId.Detail2
        };
        /// <summary>
        /// Keys for mDetailLabels. Each key must be added exactly once in SetLabels: Dictionary.Add
        /// throws ArgumentException on a repeat, and the indexer in LayoutLabels throws
        /// KeyNotFoundException on a missing key.
        /// </summary>
        private enum LabelId
        {
            Detail_LblInformation1,
            Detail_LblInformation2,
            Detail_BlnMode,
            Detail_BlnLight,
            Detail_BlnPhoneFinder,
            Detail_LblDescription,

            Detail1_BlnSelectView,
            Detail1_BlnSelectViewTapArea,
            Detail1_BlnConnect,
            Detail1_BlnConnectTapArea,
            Detail1_BlnTimeMode,
            Detail1_BlnTimeModeTapArea,
            Detail1_LblScheduleRemain,

            Detail2_BlnSelectView,
            Detail2_BlnSelectViewTapArea,
            Detail2_BlnConnect,
            Detail2_BlnConnectTapArea,
            Detail2_BlnTimeMode,
            Detail2_BlnTimeModeTapArea,
            Detail2_LblScheduleStart,
        }
        /// <summary>
        /// Lives only between the setup steps: created empty in InitializeView, filled in
        /// SetLabels, read and then set to null at the end of LayoutLabels, so a second
        /// LayoutLabels call would throw NullReferenceException.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        /// <summary>
        /// Resolved from DependencyService once, when the page is constructed; used only to measure
        /// label heights through GetHeight2.
        /// </summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public GuideScheduleTimerPageQXR500()
        {
        }

        /// <summary>
        ///  ページ名称
        /// </summary>
        /// <value>The name of the screen to display in the analytics.</value>
        protected override string ScreenNameForAnalytics
        {
            get { return ScreenNameResources.guide_schedule_timer; }
        }

        protected override List<CateId> Categories()
        {
            return mCategories;
        }

        protected override double DetailViewHeight()
        {
            // Height left after taking both the status bar and navigation bar off the contents
            // area; for example a contents height of 800 with bars of 20 and 44 gives 800 - 20 -
            // 44 = 736.
            return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        /// <summary>
        /// Vertical centre for the watch: 54% of the contents height below the status bar. With a
        /// contents height of 800 and a 20 status bar this is 780 * 0.54 = 421.2. It is recomputed
        /// on each read, so it follows the current ContentsArea.
        /// </summary>
        private double WatchCenterY
        {
            get
            {
                return (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.54;
            }
        }

        /// <summary>
        /// Turns a centre Y into a top Y for a view of the given height, then also takes off the
        /// navigation bar height. Example: centre 421.2, height 480 and a 44 bar give 421.2 - 240 -
        /// 44 = 137.2; with the 392 line image height the same centre gives 181.2.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            return aCenterY - (aHeight / 2) - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        /// <summary>
        /// Sets up the face images and the watch view before any label exists. It must run before
        /// SetLabels, because it creates the empty mDetailLabels that SetLabels fills.
        /// </summary>
        protected override void InitializeView()
        {
            Title = AppResources.guide_schedule_timer;
            // Read once, so the two face images and the watch view are all centred on the same
            // value even if ContentsArea changes meanwhile.
            var watchCenterYpos = WatchCenterY;

            // Only Detail1 and Detail2 get an entry in this dictionary. Each image is placed with
            // XProportional, an X of 0.5 and an absolute Y from CalcWatchTopYpos using the line
            // image height.
            mGuideContent = new Dictionary<CateId, GuideContent>
            {
                {
                    CateId.Detail1,
                    new GuideContent()
                    {
                        CategoryName = "",
                        ImageSourceName = "qx_r500_guide_face_scheduletimer_01",
                        ImagePosX = 0.5, // 0.5 = center
                        ImagePosY = CalcWatchTopYpos(watchCenterYpos, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.Detail2,
                    new GuideContent()
                    {
                        CategoryName = "",
                        ImageSourceName = "qx_r500_guide_face_scheduletimer_02",
                        ImagePosX = 0.5, // 0.5 = center
                        ImagePosY = CalcWatchTopYpos(watchCenterYpos, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                }
            };

            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideDetail_ScheduleTimer);
            // With XProportional, the X of 0.5 is a fraction in a Xamarin.Forms AbsoluteLayout and
            // centres the view horizontally, while Y, width and height stay in absolute units.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(
                mWatchView,
                new Rectangle(
                    0.5,
                    CalcWatchTopYpos(watchCenterYpos, WATCH_HEIGHT),
                    WATCH_WIDTH,
                    WATCH_HEIGHT
                )
            );

            // 説明ラベル情報(後ほど計算するのでここでは初期値検索用のKEYだけ設定)
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// Creates every label, balloon and tap area and appends them to the three detail layouts,
        /// then records them in mDetailLabels by child index. Views only get their content and
        /// handlers here; their sizes and positions come later from LayoutLabels.
        /// </summary>
        protected override void SetLabels()
        {
            // Shared by both state balloons: Detail1's balloon is built with index 0 and Detail2's
            // with index 1 of this two-item array.
            var states = new string[] { AppResources.guide_current_scheduled_end_time, AppResources.guide_next_scheduled_start_time };

            // 説明ラベル作成
            // 説明1)LCDにタイマー残量及びスケジュール時刻が表示出来る
            var label = new CasioLabel() { Text = AppResources.guide_the_current_scheduled_end_time_or_the_next_scheduled_start_time_is_displayed_on_the_lcd };
            label.AutomationId = "ATLabel_DetailLabel01";
            label.Style = GuideStyle.GuideDescriptionStyle();  //スタイル設定前に種別するならStyleClass
            label.HorizontalTextAlignment = TextAlignment.Start;
            // Detail child 1 (after the picture). The index mapping in SetLabels depends on this Add order.
            mDetailLayouts[CateId.Detail].Children.Add(label);

            // 説明2)メニューボタン長押しで表示モード切替
            label = new CasioLabel() { Text = AppResources.guide_use_the_function_hand_to_indicate_the_remaining_time_minutes };
            label.AutomationId = "ATLabel_DetailLabel02";
            label.Style = GuideStyle.GuideDescriptionStyle();  //スタイル設定前に種別するならStyleClass
            label.HorizontalTextAlignment = TextAlignment.Start;
            // Second description label. LayoutLabels copies label 1's fitted font size onto it, so
            // both read at one size.
            mDetailLayouts[CateId.Detail].Children.Add(label);

            // バルーン1(モードボタン短押し／機能)
            var balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone) { Title = AppResources.guide_short_press, TitleAutomationId = "ATLabel_DetailView1Title", TitleHorizontalOptions = LayoutOptions.Start, Detail = AppResources.guide_mode, DetailAutomationId = "ATLabel_DetailView1Detail", DetailHorizontalOptions = LayoutOptions.Start };
            // The mode, light and phone-finder balloons are added to the Detail layout only, where
            // they become children 3, 4 and 5.
            mDetailLayouts[CateId.Detail].Children.Add(balloon);

            // バルーン2(ライトボタン短押し／機能) 
            balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone) { Title = AppResources.guide_short_press, TitleAutomationId = "ATLabel_DetailView2Title", TitleHorizontalOptions = LayoutOptions.Start, Detail = AppResources.guide_illumination, DetailAutomationId = "ATLabel_DetailView2Detail", DetailHorizontalOptions = LayoutOptions.Start };
            mDetailLayouts[CateId.Detail].Children.Add(balloon);

            // バルーン4(ライトボタン５秒長押し／機能) 
            balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone) { Title = AppResources.guide_hold_5s, TitleAutomationId = "ATLabel_DetailView4Title", TitleHorizontalOptions = LayoutOptions.End, Detail = AppResources.guide_phone_finder, DetailAutomationId = "ATLabel_DetailView4Detail", DetailHorizontalOptions = LayoutOptions.End };
            // LayoutLabels reuses this balloon's measured height to offset the Detail1 and Detail2
            // connect and time-mode balloons, so it must keep being laid out before them.
            mDetailLayouts[CateId.Detail].Children.Add(balloon);

            // 説明2)メニューボタン長押しで表示モード切替
            label = new CasioLabel() { Text = GshockAppPage.ReplaceLineCode(AppResources.guide_current_time_remaining_minutes + "\n" + AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes) };
            label.AutomationId = "ATLabel_DetailLabel1";
            label.Style = GuideStyle.GuideLabelStyle();  //スタイル設定前に種別するならStyleClass
            label.HorizontalTextAlignment = TextAlignment.Start;
            // Sixth and last Detail child. LayoutLabels gives it a fixed width of 150.
            mDetailLayouts[CateId.Detail].Children.Add(label);

            // Detail1
            // バルーン3(ライト / 表示切替) 70 - 90
            var stateBalloon = new GuideBalloonWithState(AppResources.guide_switch_display, states, 0);
            stateBalloon.TitleAutomationId = "ATLabel_Detail1View3Title";
            stateBalloon.TitleHorizontalOptions = LayoutOptions.End;
            stateBalloon.DetailAutomationId = "ATLabel_Detail1View3Detail";
            stateBalloon.DetailHorizontalOptions = LayoutOptions.End;
            // Detail1 child 1 (after the picture). The index mapping in SetLabels depends on this Add order.
            mDetailLayouts[CateId.Detail1].Children.Add(stateBalloon);

            // バルーン3　タップ領域：
            {
                // An empty control used only as a hit target. Because it is a later child than its
                // balloon, it is drawn over that balloon and catches the tap. LayoutLabels sizes
                // it to the balloon's title height.
                var tapArea = new CasioCompoundControl();
                tapArea.AutomationId = "ATControl_Detail11";
                // Tapping here while Detail1 is shown switches to Detail2 and hides Detail1.
                tapArea.Clicked += SwitchViewTapArea1_Clicked;
                mDetailLayouts[CateId.Detail1].Children.Add(tapArea);
            }

            // バルーン5)コネクト機能
            balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext) { Title = AppResources.guide_hold_2s, TitleAutomationId = "ATLabel_Detail1View5Title", TitleHorizontalOptions = LayoutOptions.Start, Detail = AppResources.guide_connection, DetailAutomationId = "ATLabel_Detail1View5Detail", DetailHorizontalOptions = LayoutOptions.StartAndExpand };
            // Connect balloon, child 3 of Detail1; its tap area, child 4, is later sized to the
            // whole balloon.
            mDetailLayouts[CateId.Detail1].Children.Add(balloon);

            // バルーン5) タップ領域
            {
                var tapArea = new CasioCompoundControl();
                tapArea.AutomationId = "ATControl_Detail12";
                // Hands off to OnTapAction with a connection guide page; Detail2 wires its own
                // connect tap area to the same handler.
                tapArea.Clicked += LongPressArea_Clicked;
                mDetailLayouts[CateId.Detail1].Children.Add(tapArea);
            }

            // バルーン6)機能選択ボタン短押し
            balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext) { Title = AppResources.guide_short_press, TitleAutomationId = "ATLabel_Detail1View6Title", TitleHorizontalOptions = LayoutOptions.Start, Detail = AppResources.guide_time_mode, DetailAutomationId = "ATLabel_Detail1View6Detail", DetailHorizontalOptions = LayoutOptions.Start };
            // Time-mode balloon, child 5, followed by its tap area as child 6.
            mDetailLayouts[CateId.Detail1].Children.Add(balloon);

            // バルーン6) タップ領域
            {
                var tapArea = new CasioCompoundControl();
                tapArea.AutomationId = "ATControl_Detail13";
                // The time-mode tap area passes no page to OnTapAction.
                tapArea.Clicked += ShortPressArea_Clicked;
                mDetailLayouts[CateId.Detail1].Children.Add(tapArea);
            }

            // 説明3)現在のスケジュール開始時刻
            label = new CasioLabel() { Text = AppResources.guide_current_scheduled_end_time };
            // Last Detail1 child, index 7; LayoutLabels gives it a fixed width of 90.
            label.AutomationId = "ATLabel_Detail1Label2";
            label.Style = GuideStyle.GuideLabelStyle();  //スタイル設定前に種別するならStyleClass
            label.HorizontalTextAlignment = TextAlignment.Start; //明示的にしないと右端揃えになります
            mDetailLayouts[CateId.Detail1].Children.Add(label);

            // Detail2
            // バルーン3(ライト / 表示切替) 70 - 90
            stateBalloon = new GuideBalloonWithState(AppResources.guide_switch_display, states, 1);
            stateBalloon.TitleAutomationId = "ATLabel_Detail2View3Title";
            stateBalloon.TitleHorizontalOptions = LayoutOptions.End;
            stateBalloon.DetailAutomationId = "ATLabel_Detail2View3Detail";
            stateBalloon.DetailHorizontalOptions = LayoutOptions.End;
            // Detail2 child 1 (after the picture). The index mapping in SetLabels depends on this Add order.
            mDetailLayouts[CateId.Detail2].Children.Add(stateBalloon);

            // バルーン3　タップ領域
            {
                var tapArea = new CasioCompoundControl();
                tapArea.AutomationId = "ATControl_Detail21";
                // The reverse switch: it shows Detail1 and hides Detail2, so the two select-view
                // tap areas toggle between the views.
                tapArea.Clicked += SwitchViewTapArea2_Clicked;
                mDetailLayouts[CateId.Detail2].Children.Add(tapArea);
            }

            // バルーン5)コネクト機能
            balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext) { Title = AppResources.guide_hold_2s, TitleAutomationId = "ATLabel_Detail2View5Title", TitleHorizontalOptions = LayoutOptions.Start, Detail = AppResources.guide_connection, DetailAutomationId = "ATLabel_Detail2View5Detail", DetailHorizontalOptions = LayoutOptions.StartAndExpand };
            mDetailLayouts[CateId.Detail2].Children.Add(balloon);

            // バルーン5) タップ領域
            {
                var tapArea = new CasioCompoundControl();
                tapArea.AutomationId = "ATControl_Detail22";
                tapArea.Clicked += LongPressArea_Clicked;
                mDetailLayouts[CateId.Detail2].Children.Add(tapArea);
            }

            // バルーン6)機能選択ボタン短押し
            balloon = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext) { Title = AppResources.guide_short_press, TitleAutomationId = "ATLabel_Detail2View6Title", TitleHorizontalOptions = LayoutOptions.Start, Detail = AppResources.guide_time_mode, DetailAutomationId = "ATLabel_Detail2View6Detail", DetailHorizontalOptions = LayoutOptions.Start };
            mDetailLayouts[CateId.Detail2].Children.Add(balloon);

            // バルーン6) タップ領域
            {
                var tapArea = new CasioCompoundControl();
                tapArea.AutomationId = "ATControl_Detail23";
                tapArea.Clicked += ShortPressArea_Clicked;
                mDetailLayouts[CateId.Detail2].Children.Add(tapArea);
            }

            // 説明3)次のスケジュール開始時刻(点滅)
            label = new CasioLabel() { Text = AppResources.guide_next_scheduled_start_time };
            label.AutomationId = "ATLabel_Detail2Label2";
            label.Style = GuideStyle.GuideLabelStyle();  //スタイル設定前に種別するならStyleClass
            label.HorizontalTextAlignment = TextAlignment.Start; //明示的にしないと右端揃えになります
            mDetailLayouts[CateId.Detail2].Children.Add(label);

            // These indexes depend on the exact order of the Children.Add calls above. Child 0 of
            // each layout is its picture (GuideCategoryPage); then Detail has six children (1 to
            // 6), and Detail1 and Detail2 have seven each (1 to 7), in the order:
            // select-view balloon, its tap area, connect balloon, its tap area, time-mode balloon,
            // its tap area, then the label. If an Add is reordered or inserted, the casts in
            // LayoutLabels throw InvalidCastException or pick up the wrong view.
            mDetailLabels.Add(LabelId.Detail_LblInformation1, mDetailLayouts[CateId.Detail].Children[1]);
            mDetailLabels.Add(LabelId.Detail_LblInformation2, mDetailLayouts[CateId.Detail].Children[2]);
            mDetailLabels.Add(LabelId.Detail_BlnMode, mDetailLayouts[CateId.Detail].Children[3]);
            mDetailLabels.Add(LabelId.Detail_BlnLight, mDetailLayouts[CateId.Detail].Children[4]);
            mDetailLabels.Add(LabelId.Detail_BlnPhoneFinder, mDetailLayouts[CateId.Detail].Children[5]);
            mDetailLabels.Add(LabelId.Detail_LblDescription, mDetailLayouts[CateId.Detail].Children[6]);

            mDetailLabels.Add(LabelId.Detail1_BlnSelectView, mDetailLayouts[CateId.Detail1].Children[1]);
            mDetailLabels.Add(LabelId.Detail1_BlnConnect, mDetailLayouts[CateId.Detail1].Children[3]);
            mDetailLabels.Add(LabelId.Detail1_BlnConnectTapArea, mDetailLayouts[CateId.Detail1].Children[4]);
            mDetailLabels.Add(LabelId.Detail1_BlnTimeMode, mDetailLayouts[CateId.Detail1].Children[5]);
            mDetailLabels.Add(LabelId.Detail1_BlnTimeModeTapArea, mDetailLayouts[CateId.Detail1].Children[6]);
            // This entry is added out of child order. That does no harm, because entries are
            // fetched by key, but child index 2 must still be the select-view tap area.
            mDetailLabels.Add(LabelId.Detail1_BlnSelectViewTapArea, mDetailLayouts[CateId.Detail1].Children[2]);
            mDetailLabels.Add(LabelId.Detail1_LblScheduleRemain, mDetailLayouts[CateId.Detail1].Children[7]);

            mDetailLabels.Add(LabelId.Detail2_BlnSelectView, mDetailLayouts[CateId.Detail2].Children[1]);
            mDetailLabels.Add(LabelId.Detail2_BlnSelectViewTapArea, mDetailLayouts[CateId.Detail2].Children[2]);
            mDetailLabels.Add(LabelId.Detail2_BlnConnect, mDetailLayouts[CateId.Detail2].Children[3]);
            mDetailLabels.Add(LabelId.Detail2_BlnConnectTapArea, mDetailLayouts[CateId.Detail2].Children[4]);
            mDetailLabels.Add(LabelId.Detail2_BlnTimeMode, mDetailLayouts[CateId.Detail2].Children[5]);
            mDetailLabels.Add(LabelId.Detail2_BlnTimeModeTapArea, mDetailLayouts[CateId.Detail2].Children[6]);
            mDetailLabels.Add(LabelId.Detail2_LblScheduleStart, mDetailLayouts[CateId.Detail2].Children[7]);
        }

        /// <summary>
        /// Sizes and places every view recorded by SetLabels, then shows Detail1 and hides Detail2.
        /// It must run after SetLabels and only once, since it ends by setting mDetailLabels to
        /// null. Most balloons are measured first, and those sizes go to the GuideCategoryPage
        /// helpers, which return the position used in each view's bounds.
        /// </summary>
        protected override void LayoutLabels()
        {
            // With height 0, CalcWatchTopYpos gives the watch centre Y with the navigation bar
            // height taken off. Every balloon and label below is placed from this shared
            // reference through the GuideCategoryPage helpers, so changing it moves all callouts
            // together.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);

            // Reused for the positions of the two top labels, description 3 and both schedule
            // labels.
            Point queryPosition;
            // Full contents width, used as the width for fitting label 1's font size and for
            // measuring its height.
            var fullWidth = App.Model.Navigation.ContentsArea.Width;
            // 説明1)LCDにタイマー残量及びスケジュール時刻が表示出来る
            var labelDescription1 = (CasioLabel)mDetailLabels[LabelId.Detail_LblInformation1];
            // The font size is fitted before the height is measured, so the measurement uses it;
            // label 2 then copies the result.
            GshockAppPage.FitFontSize(labelDescription1, fullWidth, 2, 9, false);
            var fontSize = labelDescription1.FontSize;
            // Label 1 sits at a fixed Y of 34, independent of watchTopY.
            queryPosition = new Point(0.0, 34.0);
            // WidthProportional with a width of 1 stretches the label across the whole layout,
            // while X and Y stay absolute and the height is AutoSize.
            AbsoluteLayout.SetLayoutFlags(labelDescription1, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(
                labelDescription1,
                new Rectangle(queryPosition.X, queryPosition.Y, 1, AbsoluteLayout.AutoSize)
            );
            // Height measured at the full width, used to stack label 2 directly below label 1.
            var information1Height = mUtil.GetHeight2(labelDescription1, fullWidth);

            // 説明2)メニューボタン長押しで表示モード切替
            var labelDescription2 = (CasioLabel)mDetailLabels[LabelId.Detail_LblInformation2];
            labelDescription2.FontSize = fontSize;
            // Example: with label 1 measured 40 high, label 2 starts at 34 + 40 + 2 = 76.
            queryPosition = new Point(
                0.0,
                34.0 +
                information1Height +
                BOX_BOX_SPACING
            );
            AbsoluteLayout.SetLayoutFlags(labelDescription2, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(
                labelDescription2,
                new Rectangle(queryPosition.X, queryPosition.Y, 1, AbsoluteLayout.AutoSize)
            );

            //Detail
            // バルーン ON설정(左上)
            var balloon_Mode = (GuideBalloonView)mDetailLabels[LabelId.Detail_BlnMode];
            // Width and height are measured rather than fixed and are passed to the helper; the
            // bounds then use AutoSize for both.
            double balloonMode_width = balloon_Mode.GetWidth(); //補正推定値100
            double balloonMode_height = balloon_Mode.GetHeight();
            // Top-left helper with offsets LABEL_OFFSET_LEFT and -98 from watchTopY.
            var balloonPosition_Mode = GuideCategoryPage.ToScreenPositonTopLeft(
                watchTopY,
                LABEL_OFFSET_LEFT,
                -98,
                balloonMode_width,
                balloonMode_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_Mode, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon_Mode, new Rectangle(balloonPosition_Mode.X, balloonPosition_Mode.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // バルーン STOP설정(右上)
            var balloon_Light = (GuideBalloonView)mDetailLabels[LabelId.Detail_BlnLight];
            // A fixed width of 40 is set on the balloon before its height is read, and the same 40
            // is written into the bounds.
            double balloonLight_width = 40;  //補正推定値100
            balloon_Light.SetWidth(balloonLight_width);
            var balloonLight_height = balloon_Light.GetHeight();
            // Top-left helper with offsets 14 and LABEL_OFFSET_TOP.
            var balloonPosition_Light = GuideCategoryPage.ToScreenPositonTopLeft(
                watchTopY,
                14,
                LABEL_OFFSET_TOP,
                balloonLight_width,
                balloonLight_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_Light, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_Light,
                new Rectangle(
                    balloonPosition_Light.X,
                    balloonPosition_Light.Y,
                    balloonLight_width,
                    AbsoluteLayout.AutoSize)
            );

            // バルーン RESET(右上) 配置はここで確定
            var balloon_PhoneFider = (GuideBalloonView)mDetailLabels[LabelId.Detail_BlnPhoneFinder];
            double balloonPh_width = balloon_PhoneFider.GetWidth(); //補正推定値100
            var balloonPh_height = balloon_PhoneFider.GetHeight();
            // Bottom-right helper at LABEL_OFFSET_RIGHT and LABEL_OFFSET_BOTTOM. balloonPh_height
            // is also used later by the Detail1 and Detail2 stacks, even though this balloon
            // belongs to the Detail layout.
            var balloonPh_Positon = GuideCategoryPage.ToScreenPositonBottomRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                LABEL_OFFSET_BOTTOM,
                balloonPh_width,
                balloonPh_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_PhoneFider, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_PhoneFider, new Rectangle(
                    balloonPh_Positon.X,
                    balloonPh_Positon.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
                );

            // 説明3
            var labelDescription3 = (CasioLabel)mDetailLabels[LabelId.Detail_LblDescription];
            // Description 3 uses one fixed width of 150 for its height measurement, the helper
            // call and its bounds, so all three agree on its size.
            double ldd3_width = 150;
            var ldd3_height = mUtil.GetHeight2(labelDescription3, ldd3_width);
            // Top-left helper with offsets 106 and -142 from watchTopY.
            queryPosition = GuideCategoryPage.ToScreenPositonTopLeft(
                watchTopY,
                106,
                -142,
                ldd3_width,
                ldd3_height
            );

            AbsoluteLayout.SetLayoutFlags(labelDescription3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                labelDescription3,
                new Rectangle(
                    queryPosition.X,
                    queryPosition.Y,
                    ldd3_width,
                    AbsoluteLayout.AutoSize)
            );

            // Detail1
            // バルーン(回転ボタン)
            var balloon_rotate_1 = (GuideBalloonWithState)mDetailLabels[LabelId.Detail1_BlnSelectView];
            // A fixed width of 97 is applied before GetHeight, as with the light balloon, and the
            // measured height is passed to the helper.
            var balloonRot_width = 97.0;
            balloon_rotate_1.SetWidth(balloonRot_width);
            var balloonRot_height = balloon_rotate_1.GetHeight();
            // Top-right helper at LABEL_OFFSET_RIGHT with offset 171.
            var balloonRot_Position = GuideCategoryPage.ToScreenPositonTopRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                171,
                balloonRot_width,
                balloonRot_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_rotate_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_rotate_1,
                new Rectangle(
                    balloonRot_Position.X,
                    balloonRot_Position.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
            );

            // バルーン(回転ボタン) VIEW用のタップ領域
            var balloon_rotatetap_1 = (View)mDetailLabels[LabelId.Detail1_BlnSelectViewTapArea];
            // The tap area is a rectangle that starts at the balloon's position, 97 wide and only
            // as tall as the balloon's title.
            var balloonRotTap_height = balloon_rotate_1.GetTitleHeight();
            AbsoluteLayout.SetLayoutFlags(balloon_rotatetap_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_rotatetap_1,
                new Rectangle(
                    balloonRot_Position.X,
                    balloonRot_Position.Y,
                    balloonRot_width,
                    balloonRotTap_height)
            );

            // バルーン(コネクト) 配置はここで確定
            var balloon_connect_1 = (GuideBalloonView)mDetailLabels[LabelId.Detail1_BlnConnect];
            var balloonConn_width = balloon_connect_1.GetWidth(); //補正推定値100
            var balloonConn_height = balloon_connect_1.GetHeight();
            // Bottom offset is LABEL_OFFSET_BOTTOM less the phone-finder height and the 2 spacing;
            // with a phone-finder height of 40 that gives 196 - 40 - 2 = 154.
            var balloonConn_Positon = GuideCategoryPage.ToScreenPositonBottomRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                LABEL_OFFSET_BOTTOM - balloonPh_height - BOX_BOX_SPACING,
                balloonConn_width,
                balloonConn_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_connect_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_connect_1,
                new Rectangle(
                    balloonConn_Positon.X,
                    balloonConn_Positon.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
            );

            // バルーン(コネクト) コネクト用のタップ領域
            var balloon_connecttap_1 = (View)mDetailLabels[LabelId.Detail1_BlnConnectTapArea];
            // The connect tap area uses the balloon's helper position and its full measured width
            // and height.
            AbsoluteLayout.SetLayoutFlags(balloon_connecttap_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_connecttap_1,
                new Rectangle(
                    balloonConn_Positon.X,
                    balloonConn_Positon.Y,
                    balloonConn_width,
                    balloonConn_height)
                );

            // バルーン(モード) 配置はここで確定
            var balloon_mode_1 = (GuideBalloonView)mDetailLabels[LabelId.Detail1_BlnTimeMode];
            double balloonModTm_width = balloon_mode_1.GetWidth();  //補正推定値100
            double balloonModTm_height = balloon_mode_1.GetHeight();
            // This offset subtracts both the phone-finder and connect heights plus 4. With heights
            // of 40 and 36 it is 196 - 40 - 36 - 4 = 116, so the time-mode balloon moves with
            // whatever the connect balloon measures.
            var balloonModTm_Positon = GuideCategoryPage.ToScreenPositonBottomRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                LABEL_OFFSET_BOTTOM - balloonPh_height - balloonConn_height - 4,
                balloonModTm_width,
                balloonModTm_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_mode_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_mode_1,
                new Rectangle(
                    balloonModTm_Positon.X,
                    balloonModTm_Positon.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
            );

            // バルーン(モード) モード用のタップ領域
            var balloon_modetap_1 = (View)mDetailLabels[LabelId.Detail1_BlnTimeModeTapArea];
            // The time-mode tap area matches the balloon's position and its measured width and
            // height.
            AbsoluteLayout.SetLayoutFlags(balloon_modetap_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_modetap_1,
                new Rectangle(
                    balloonModTm_Positon.X,
                    balloonModTm_Positon.Y,
                    balloonModTm_width,
                    balloonModTm_height)
            );

            // 説明(残り時間)
            var labelSchedule_1 = (CasioLabel)mDetailLabels[LabelId.Detail1_LblScheduleRemain];
            // A fixed width of 90 is used for both the height measurement and the bounds; the
            // label is placed with the top-left helper at LABEL_OFFSET_LEFT and LABEL_OFFSET_TOP.
            double labelSchedule_width = 90;
            var labelSchedule_height = mUtil.GetHeight2(labelSchedule_1, labelSchedule_width);
            queryPosition = GuideCategoryPage.ToScreenPositonTopLeft(
                watchTopY,
                LABEL_OFFSET_LEFT,
                LABEL_OFFSET_TOP,
                labelSchedule_width,
                labelSchedule_height
            );
            AbsoluteLayout.SetLayoutFlags(labelSchedule_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                labelSchedule_1,
                new Rectangle(
                    queryPosition.X,
                    queryPosition.Y,
                    labelSchedule_width,
                    AbsoluteLayout.AutoSize)
            );

            // Detail2
            // バルーン(回転ボタン)
            var balloon_rotate_2 = (GuideBalloonWithState)mDetailLabels[LabelId.Detail2_BlnSelectView];
            // Detail2's select-view balloon gets the same fixed width of 97 and the same offsets
            // as in Detail1.
            var balloon_rotate_2_width = 97.0;
            balloon_rotate_2.SetWidth(balloon_rotate_2_width);
            var balloonRotate_2_height = balloon_rotate_2.GetHeight();
            var balloonRotate_2_Position = GuideCategoryPage.ToScreenPositonTopRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                171,
                balloonRot_width,
                balloonRot_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_rotate_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_rotate_2,
                new Rectangle(
                    balloonRotate_2_Position.X,
                    balloonRotate_2_Position.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
                );

            // バルーン(回転ボタン) VIEW用のタップ領域
            var balloon_rotatetap_2 = (View)mDetailLabels[LabelId.Detail2_BlnSelectViewTapArea];
            // The title height here is read from Detail2's own state balloon.
            var balloonRotTap_2_height = balloon_rotate_2.GetTitleHeight();
            AbsoluteLayout.SetLayoutFlags(balloon_rotatetap_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_rotatetap_2,
                new Rectangle(
                    balloonRotate_2_Position.X,
                    balloonRotate_2_Position.Y,
                    balloon_rotate_2_width,
                    balloonRotTap_2_height)
                );

            // バルーン(コネクト) 配置はここで確定
            var balloon_connect_2 = (GuideBalloonView)mDetailLabels[LabelId.Detail2_BlnConnect];
            double balloonConn_2_width = balloon_connect_2.GetWidth();  //補正推定値100
            double balloonConn_2_height = balloon_connect_2.GetHeight();
            // Same formula as in Detail1, built on the phone-finder height and Detail2's own
            // measured connect size.
            var balloonConn_2_Positon = GuideCategoryPage.ToScreenPositonBottomRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                LABEL_OFFSET_BOTTOM - balloonPh_height - BOX_BOX_SPACING,
                balloonConn_2_width,
                balloonConn_2_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_connect_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_connect_2,
                new Rectangle(
                    balloonConn_2_Positon.X,
                    balloonConn_2_Positon.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
            );

            // バルーン(コネクト) コネクト用のタップ領域
            var balloon_connecttap_2 = (View)mDetailLabels[LabelId.Detail2_BlnConnectTapArea];
            AbsoluteLayout.SetLayoutFlags(balloon_connecttap_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_connecttap_2,
                new Rectangle(
                    balloonConn_2_Positon.X,
                    balloonConn_2_Positon.Y,
                    balloonConn_2_width,
                    balloonConn_2_height)
                );


            // バルーン(モード) 配置はここで確定
            var balloon_mode_2 = (GuideBalloonView)mDetailLabels[LabelId.Detail2_BlnTimeMode];
            double balloonModTm_2_width = balloon_mode_2.GetWidth();  //補正推定値100
            double balloonModTm_2_height = balloon_mode_2.GetHeight();
            // Uses Detail2's connect height, so Detail2's time-mode balloon follows its own
            // connect balloon.
            var balloonModTm_2_Positon = GuideCategoryPage.ToScreenPositonBottomRight(
                watchTopY,
                LABEL_OFFSET_RIGHT,
                LABEL_OFFSET_BOTTOM - balloonPh_height - balloonConn_2_height - 4,
                balloonModTm_2_width,
                balloonModTm_2_height
            );
            AbsoluteLayout.SetLayoutFlags(balloon_mode_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_mode_2,
                new Rectangle(
                    balloonModTm_2_Positon.X,
                    balloonModTm_2_Positon.Y,
                    AbsoluteLayout.AutoSize,
                    AbsoluteLayout.AutoSize)
                );

            // バルーン(モード) モード用のタップ領域
            var balloon_modetap_2 = (View)mDetailLabels[LabelId.Detail2_BlnTimeModeTapArea];
            AbsoluteLayout.SetLayoutFlags(balloon_modetap_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                balloon_modetap_2,
                new Rectangle(
                    balloonModTm_2_Positon.X,
                    balloonModTm_2_Positon.Y,
                    balloonModTm_2_width,
                    balloonModTm_2_height)
            );

            //0630 説明(次のスケジュール開始時刻(現在時刻より60分後の時刻))
            var labelSchedule_2 = (CasioLabel)mDetailLabels[LabelId.Detail2_LblScheduleStart];
            // A fixed width of 90 is used for the measurement and the bounds of Detail2's schedule
            // label.
            double labelSchedule_2_width = 90;
            var labelSchedule_2_height = mUtil.GetHeight2(labelSchedule_2, labelSchedule_2_width);
            queryPosition = GuideCategoryPage.ToScreenPositonTopLeft(
                watchTopY,
                LABEL_OFFSET_LEFT,
                LABEL_OFFSET_TOP,
                labelSchedule_width,
                labelSchedule_height
                );
            AbsoluteLayout.SetLayoutFlags(labelSchedule_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(
                labelSchedule_2,
                new Rectangle(
                    queryPosition.X,
                    queryPosition.Y,
                    labelSchedule_2_width,
                    AbsoluteLayout.AutoSize)
                );

            // Starts with Detail1 visible and Detail2 hidden; through SwitchCategory this also
            // calls KeepConnection.
            SwitchCategory(CateId.Detail1, CateId.Detail2);

            // Drops the view map. From here on the views are reached only through their layouts,
            // and calling LayoutLabels again would fail on the null map.
            mDetailLabels = null;
        }


        /// <summary>
        /// 説明表示
        /// </summary>
        /// <param name="aSender">Sender.</param>
        /// <param name="aArg">Argument.</param>
        private void ShortPressArea_Clicked(object aSender, EventArgs aArg)
        {
            // Handles the time-mode tap areas in both views and passes the tapped control with no
            // page to OnTapAction; the cast throws InvalidCastException if the sender is not a
            // CasioCompoundControl.
            OnTapAction((CasioCompoundControl)aSender, null);
        }

        /// <summary>
        /// 説明表示
        /// </summary>
        /// <param name="aSender">Sender.</param>
        /// <param name="aArg">Argument.</param>
        private void LongPressArea_Clicked(object aSender, EventArgs aArg)
        {
            // Builds a new GuideBLEConnectionPageQXR500 on every tap and passes it to OnTapAction
            // together with the tapped control.
            OnTapAction((CasioCompoundControl)aSender, new GuideBLEConnectionPageQXR500());
        }

        /// <summary>
        /// 説明表示
        /// </summary>
        /// <param name="aSender">Sender.</param>
        /// <param name="aArg">Argument.</param>
        private void SwitchViewTapArea1_Clicked(object aSender, EventArgs aArg)
        {
            // Select-view tap area in Detail1: shows Detail2 and hides Detail1.
            SwitchCategory(CateId.Detail2, CateId.Detail1);
        }

        /// <summary>
        /// 説明表示
        /// </summary>
        /// <param name="aSender">Sender.</param>
        /// <param name="aArg">Argument.</param>
        private void SwitchViewTapArea2_Clicked(object aSender, EventArgs aArg)
        {
            // Select-view tap area in Detail2: shows Detail1 and hides Detail2, which is the same
            // state LayoutLabels sets at the start.
            SwitchCategory(CateId.Detail1, CateId.Detail2);
        }

        /// <summary>
        /// Shows an OK/Cancel alert and opens the sender's Url only when the answer is OK; on
        /// Cancel it returns before touching the sender.
        /// </summary>
        private async void OpenSite_Clicked(object aSender, EventArgs aArg)
        {
            var msg = AppResources.display_dordario_site;
            var answer = await DisplayAlert(null, msg, AppResources.ok, AppResources.cancel);

            if (!answer)
            {
                return;
            }

            // The sender must be an OpenWebSiteButton. Its Url goes to the Uri constructor, which
            // throws on a null or malformed string before Device.OpenUri is reached.
            var button = (OpenWebSiteButton)aSender;
            Device.OpenUri(new Uri(button.Url));
        }

        /// <summary>
        /// Walks Categories, shows the aShow layout and hides the aHide layout; ids outside that
        /// list are ignored. If both arguments are the same id, the hide check runs second and the
        /// layout ends hidden.
        /// </summary>
        private void SwitchCategory(CateId aShow, CateId aHide)
        {
            foreach (var id in Categories())
            {
                if (aShow == id)
                {
                    mDetailLayouts[id].IsVisible = true;
                }
                if (aHide == id)
                {
                    mDetailLayouts[id].IsVisible = false;
                }
            }

            // Called after every switch, including the initial one made by LayoutLabels.
            KeepConnection();
        }
    }
}
