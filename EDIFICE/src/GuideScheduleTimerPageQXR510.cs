/*
 * Builds a guide sub-page that explains the schedule timer on one watch model by showing a watch
 * face with labels, balloons and invisible tap areas placed around it. InitializeView sets the
 * page title, registers one face image for each of the Detail1 and Detail2 categories, places the
 * watch view and creates mDetailLabels. SetLabels then builds every view, adds it to the layout of
 * its category and records it in mDetailLabels under a LabelId. LayoutLabels reads those views
 * back, positions each one against a shared reference Y, shows Detail1, hides Detail2 and drops
 * the dictionary. After that, tap areas switch between the two views or pass the tapped control to
 * OnTapAction.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class GuideScheduleTimerPageQXR510 : GuideSubPage
    {
        /// <summary>
        /// Resolved once for each page instance through DependencyService; this class uses it only
        /// for GetHeight2, which measures how tall a label is at a given width.
        /// </summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
        /// <summary>
        /// Passed to WatchView.Create in InitializeView to choose which watch body is drawn.
        /// </summary>
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR510;

        // 画像
        private const double LINE_IMAGE_WIDTH = 290;
        /// <summary>
        /// Size of the Detail1 and Detail2 face images; the height is also passed to
        /// CalcWatchTopYpos so the image is centred on WatchCenterY.
        /// </summary>
        private const double LINE_IMAGE_HEIGHT = 400;

        // 説明文のオフセット
        private const double LABEL_OFFSET_LEFT   = 139;
        /// <summary>
        /// Base offsets handed to the GuideCategoryPage.ToScreenPositon* helpers; LayoutLabels adds
        /// or subtracts fixed amounts per element, for example LABEL_OFFSET_BOTTOM - 63 = 133 for
        /// the mode balloon.
        /// </summary>
        private const double LABEL_OFFSET_RIGHT  = 139;
        private const double LABEL_OFFSET_TOP    = 144;
        private const double LABEL_OFFSET_BOTTOM = 196;

        // グループとグループの間のマージン
        private const double BOX_BOX_SPACING = 2;

        /// <summary>
        /// Static, so every instance shares one list; SwitchCategory walks it in this order, and
        /// only Detail1 and Detail2 are ever passed to SwitchCategory, so this code never changes
        /// the visibility of the Detail layout.
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId>() { CateId.Detail, CateId.Detail1, CateId.Detail2 };

        /// <summary>
        /// Lives only between InitializeView, which creates it, SetLabels, which fills it, and
        /// LayoutLabels, which reads it and then sets it to null; anything that reads it must run
        /// inside that window.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        /// <summary>
        /// Keys for mDetailLabels; the prefix names the category layout the view was added to, and
        /// the TapArea entries are transparent controls that LayoutLabels lays over their matching
        /// balloon.
        /// </summary>
        private enum LabelId
        {
            // Detail
            Detail_LblInformation1, //<-- スケジュール完了までの残り時間を液晶上側に表示
            Detail_LblInformation2, //<-- スケジュール完了までの残り時間を液晶下側に表示
            Detail_BlnMode, 
            Detail_BlnLight,
            Detail_BlnPhoneFinder,
            Detail_LblDescription,

            // Detail1
            Detail1_BlnSelectView,          //<-- 残時間で表示 ↓
            Detail1_BlnSelectViewTapArea,   //<-- ↑
            Detail1_BlnConnect,
            Detail1_BlnConnectTapArea,      //<-- 表示の切り替え操作エリア
            Detail1_BlnTimeMode,
            Detail1_BlnTimeModeTapArea,     //<-- モード切り替え操作エリア
            Detail1_LblScheduleRemain,      //<-- 残り時間例

            // Detail2
            Detail2_BlnSelectView,          //<-- スケジュール完了時刻で表示 ↓
            Detail2_BlnSelectViewTapArea,   //<-- ↑
            Detail2_BlnConnect,
            Detail2_BlnConnectTapArea,      //<-- 表示の切り替え操作エリア
            Detail2_BlnTimeMode,
            Detail2_BlnTimeModeTapArea,     //<-- モード切り替え操作エリア
            Detail2_LblScheduleStart       //<-- 残り時間例
        }

        /// <summary>
        /// Supplies the screen name used for the analytics report.
        /// </summary>
        override protected string ScreenNameForAnalytics   // 解析レポート用の画面名
        {
            get
            {
                return Resx.ScreenNameResources.guide_schedule_timer;
            }
        }

        // 解説時計の表示上の中心Y位置
        private double WatchCenterY        
        {
            get
            {
                // Puts the watch centre at 58% of the height below the status bar; with a contents
                // height of 700 and a status bar of 20 it would be 680 * 0.58 = 394.4.
                return (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.58;
            }
        }

        // 解説時計の表示上の左上の位置を計算する
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Turns a centre Y and a height into a top Y, corrected by the navigation bar height;
            // with centre 394.4 and height 400 it gives 194.4 minus the bar height, and with
            // height 0 it gives the centre line minus the bar height.
            return aCenterY - (aHeight / 2) - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        // このサブページで使うカテゴリ一覧
        protected override List<CateId> Categories()
        {
            // Returns the shared static list itself, not a copy, so a caller that changes it
            // changes it for every instance.
            return mCategories;
        }

        // ガイドの各utilの高さを取得する
        protected override double DetailViewHeight()
        {
            // Height left for detail content once both the status bar and the navigation bar are
            // taken off the contents area.
            return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        // ガイドの各要素を作るロジック
        protected override void InitializeView()
        {
            // Sets the page title from the resources.
            Title = Resx.AppResources.guide_schedule_timer;
            // Read once so the two face images and the watch view are all centred on the same Y.
            var watchCenterY = WatchCenterY;

            // Only Detail1 and Detail2 get an entry, so the Detail category has no face image
            // here; X = 0.5 with XProportional centres the image horizontally, while Y, width and
            // height stay absolute.
            mGuideContent = new Dictionary<CateId, GuideContent>
            {
                {
                    CateId.Detail1, new GuideContent
                    {
                        CategoryName = "",
                        ImageSourceName = "qx_r510_guide_face_scheduletimer_01",
                        ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT, LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                },
                {
                    CateId.Detail2, new GuideContent
                    {
                        CategoryName = "",
                        ImageSourceName = "qx_r510_guide_face_scheduletimer_02",
                        ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT, LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                }
            };

            // Placed by the same rule as the images: proportional X 0.5 for horizontal centring
            // and an absolute top Y from CalcWatchTopYpos using the body height, so its centre
            // also sits at watchCenterY.
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideDetail_ScheduleTimer);
            double watchViewWidth  = mWatchView.BODY_WIDTH;
            double watchViewHeight = mWatchView.BODY_HEIGHT;
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, CalcWatchTopYpos(watchCenterY, watchViewHeight), watchViewWidth, watchViewHeight));

            // Must exist before SetLabels, whose Add calls would otherwise have nothing to add to.
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        // ガイドを構成するViewの配置
        protected override void SetLabels()
        {
            // Shared by both state balloons, which pick their entry by index, so the order of the
            // two strings decides which balloon shows which one.
            string[] states = { Resx.AppResources.guide_current_scheduled_end_time, Resx.AppResources.guide_next_scheduled_start_time };

            var information1 = new CasioLabel
            {
                AutomationId = "ATLabel_DetailLabel01",
                Text = Resx.AppResources.guide_the_current_scheduled_end_time_or_the_next_scheduled_start_time_is_displayed_on_the_lcd,
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            // Each view is added to the layout of its category here; LayoutLabels only sets its
            // position later.
            mDetailLayouts[CateId.Detail].Children.Add(information1);

            var information2 = new CasioLabel
            {
                AutomationId = "ATLabel_DetailLabel02",
                Text = Resx.AppResources.guide_use_the_function_hand_to_indicate_the_remaining_time_minutes,
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(information2);

            // Short press on the mode button; LayoutLabels fixes its width at 40 and anchors it
            // bottom-left.
            var balloon1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title                   = Resx.AppResources.guide_short_press,
                TitleAutomationId       = "ATLabel_DetailView1Title",
                TitleHorizontalOptions  = LayoutOptions.Start,
                Detail                  = Resx.AppResources.guide_mode,
                DetailAutomationId      = "ATLabel_DetailView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloon1);

            // Short press for the light; LayoutLabels anchors it near the top-left with an X
            // offset of 14.
            var balloon2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title                   = Resx.AppResources.guide_short_press,
                TitleAutomationId       = "ATLabel_DetailView2Title",
                TitleHorizontalOptions  = LayoutOptions.Start,
                Detail                  = Resx.AppResources.guide_illumination,
                DetailAutomationId      = "ATLabel_DetailView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloon2);

            // Hold for the phone finder; right-aligned because LayoutLabels anchors it
            // bottom-right, and its measured height is reused to stack the connection balloons
            // above it.
            var balloon4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title                   = Resx.AppResources.guide_hold_5s,
                TitleAutomationId       = "ATLabel_DetailView4Title",
                TitleHorizontalOptions  = LayoutOptions.End,
                Detail                  = Resx.AppResources.guide_phone_finder,
                DetailAutomationId      = "ATLabel_DetailView4Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloon4);

            // The two description resources are joined with a newline before ReplaceLineCode is
            // applied to the combined text.
            var description = new CasioLabel
            {
                AutomationId = "ATLabel_DetailLabel1",
                Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_current_time_remaining_minutes + "\n" + Resx.AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(description);

            // State index 0 selects states[0], the current scheduled end time.
            var balloon5 = new GuideBalloonWithState(Resx.AppResources.guide_switch_display, states, 0)
            {
                TitleAutomationId       = "ATLabel_Detail1View3Title",
                TitleHorizontalOptions  = LayoutOptions.End,
                DetailAutomationId      = "ATLabel_Detail1View3Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Detail1].Children.Add(balloon5);

            // Has no content of its own; LayoutLabels sizes it to the title strip of balloon5 so
            // the tap lands on the switch title.
            var selectViewTapArea1 = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail11",
            };
            // Shows Detail2 and hides Detail1, moving the page from the end-time view to the
            // start-time view.
            selectViewTapArea1.Clicked += SwitchViewTapArea1_Clicked;
            mDetailLayouts[CateId.Detail1].Children.Add(selectViewTapArea1);

            // TitleAndLinkNext balloon; its tap area, added next, opens the connection guide.
            var balloon6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_2s,
                TitleAutomationId = "ATLabel_Detail1View5Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_Detail1View5Detail",
                DetailHorizontalOptions = LayoutOptions.StartAndExpand
            };
            mDetailLayouts[CateId.Detail1].Children.Add(balloon6);
            var connectArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail12",
            };
            // Passes a newly built connection guide page to OnTapAction.
            connectArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.Detail1].Children.Add(connectArea);

            // TitleAndLinkNext balloon for the time-mode press; its tap area, added next, passes
            // no page.
            var balloon7 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title                   = Resx.AppResources.guide_short_press,
                TitleAutomationId       = "ATLabel_Detail1View6Title",
                TitleHorizontalOptions  = LayoutOptions.Start,
                Detail                  = Resx.AppResources.guide_time_mode,
                DetailAutomationId      = "ATLabel_Detail1View6Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Detail1].Children.Add(balloon7);
            var modeArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail13",
            };
            // Passes null as the page to OnTapAction.
            modeArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.Detail1].Children.Add(modeArea);

            // Label for the Detail1 view; LayoutLabels gives it a width of 90 and measures its
            // height at that width.
            var detailDescription1 = new CasioLabel
            {
                AutomationId = "ATLabel_Detail1Label2",
                Text = Resx.AppResources.guide_current_scheduled_end_time,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Detail1].Children.Add(detailDescription1);

            // State index 1 selects states[1], the next scheduled start time.
            var balloon8 = new GuideBalloonWithState(Resx.AppResources.guide_switch_display, states, 1)
            {
                TitleAutomationId       = "ATLabel_Detail2View3Title",
                TitleHorizontalOptions  = LayoutOptions.End,
                DetailAutomationId      = "ATLabel_Detail2View3Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Detail2].Children.Add(balloon8);

            // Mirrors selectViewTapArea1 for Detail2 and is placed over the title of balloon8.
            var selectViewTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail21",
            };
            // Shows Detail1 and hides Detail2, so the two switch areas toggle between the views.
            selectViewTapArea.Clicked += SwitchViewTapArea2_Clicked;
            mDetailLayouts[CateId.Detail2].Children.Add(selectViewTapArea);

            var balloon9 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title = Resx.AppResources.guide_hold_2s,
                TitleAutomationId = "ATLabel_Detail2View5Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_Detail2View5Detail",
                DetailHorizontalOptions = LayoutOptions.StartAndExpand
            };
            mDetailLayouts[CateId.Detail2].Children.Add(balloon9);
            // Shares LongPressArea_Clicked with connectArea, so both views open the same
            // connection guide.
            var connectTapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail22",
            };
            connectTapArea.Clicked += LongPressArea_Clicked;
            mDetailLayouts[CateId.Detail2].Children.Add(connectTapArea);

            var balloon10 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
            {
                Title                   = Resx.AppResources.guide_short_press,
                TitleAutomationId       = "ATLabel_Detail2View6Title",
                TitleHorizontalOptions  = LayoutOptions.Start,
                Detail                  = Resx.AppResources.guide_time_mode,
                DetailAutomationId      = "ATLabel_Detail2View6Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Detail2].Children.Add(balloon10);
            // Shares ShortPressArea_Clicked with modeArea.
            var tapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail23",
            };
            tapArea.Clicked += ShortPressArea_Clicked;
            mDetailLayouts[CateId.Detail2].Children.Add(tapArea);

            var detailDescription = new CasioLabel
            {
                AutomationId = "ATLabel_Detail2Label2",
                Text = Resx.AppResources.guide_next_scheduled_start_time,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Detail2].Children.Add(detailDescription);

            // Dictionary.Add throws on a duplicate key, so each LabelId must be registered once;
            // the 20 Add calls below cover all 20 enum values, and LayoutLabels casts each entry
            // back to the type added here.
            mDetailLabels.Add(LabelId.Detail_LblInformation1, information1);
            mDetailLabels.Add(LabelId.Detail_LblInformation2, information2);
            mDetailLabels.Add(LabelId.Detail_BlnMode, balloon1);
            mDetailLabels.Add(LabelId.Detail_BlnLight, balloon2);
            mDetailLabels.Add(LabelId.Detail_BlnPhoneFinder, balloon4);
            mDetailLabels.Add(LabelId.Detail_LblDescription, description);

            mDetailLabels.Add(LabelId.Detail1_BlnSelectView, balloon5);
            mDetailLabels.Add(LabelId.Detail1_BlnConnect, balloon6);
            mDetailLabels.Add(LabelId.Detail1_BlnConnectTapArea, connectArea);
            mDetailLabels.Add(LabelId.Detail1_BlnTimeMode, balloon7);
            mDetailLabels.Add(LabelId.Detail1_BlnTimeModeTapArea, modeArea);
            mDetailLabels.Add(LabelId.Detail1_BlnSelectViewTapArea, selectViewTapArea1);
            mDetailLabels.Add(LabelId.Detail1_LblScheduleRemain, detailDescription1);

            mDetailLabels.Add(LabelId.Detail2_BlnSelectView, balloon8);
            mDetailLabels.Add(LabelId.Detail2_BlnSelectViewTapArea, selectViewTapArea);
            mDetailLabels.Add(LabelId.Detail2_BlnConnect, balloon9);
            mDetailLabels.Add(LabelId.Detail2_BlnConnectTapArea, connectTapArea);
            mDetailLabels.Add(LabelId.Detail2_BlnTimeMode, balloon10);
            mDetailLabels.Add(LabelId.Detail2_BlnTimeModeTapArea, tapArea);
            mDetailLabels.Add(LabelId.Detail2_LblScheduleStart, detailDescription);
        }

        // ラベルのレイアウト計算
        protected override void LayoutLabels()
        {
            // A height of 0 makes this the centre line minus the navigation bar, not a true top
            // edge; every offset below is measured from this Y.
            var watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point pt;

            // The full width, used both to fit the font of the first information label and to
            // measure its height.
            var screenWidth = App.Model.Navigation.ContentsArea.Width;

            // 説明文1
            var lblInformation1 = mDetailLabels.GetValueOrDefault(LabelId.Detail_LblInformation1) as CasioLabel;

            // 説明文2
            var lblInformation2 = mDetailLabels.GetValueOrDefault(LabelId.Detail_LblInformation2) as CasioLabel;
            // Sizes the first information label's font against the screen width; information2
            // copies the result so both lines match.
            GshockAppPage.FitFontSize(lblInformation1, screenWidth, 2, 9, false);

            var fontSize = lblInformation1.FontSize;
            // A width of 1 with WidthProportional spans the whole width at a fixed Y of 35.
            pt = new Point(0, 35);
            AbsoluteLayout.SetLayoutFlags(lblInformation1, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(lblInformation1, new Rectangle(pt.X, pt.Y, 1, AbsoluteLayout.AutoSize));

            // Measured at the screen width so information2 can be stacked below it; a height of 40
            // gives 35 + 40 + 2 = 77 as its Y.
            var information1Height = mUtil.GetHeight2(lblInformation1, screenWidth);
            lblInformation2.FontSize = fontSize;
            pt = new Point(0, 35 + information1Height + BOX_BOX_SPACING);
            AbsoluteLayout.SetLayoutFlags(lblInformation2, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(lblInformation2, new Rectangle(pt.X, pt.Y, 1, AbsoluteLayout.AutoSize));

            // 説明文3
            var balloon = mDetailLabels.GetValueOrDefault(LabelId.Detail_BlnMode) as GuideBalloonView;
            // The width is set before GetHeight so the measured height reflects the text wrapped
            // at 40.
            double balloonWidth = 40;
            balloon.SetWidth(balloonWidth);
            var balloonHeight = balloon.GetHeight();
            // Bottom-left anchor at left offset 139 and bottom offset 196 - 63 = 133 from the
            // reference Y.
            pt = GuideCategoryPage.ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM - 63,
                                                             balloonWidth, balloonHeight);
            AbsoluteLayout.SetLayoutFlags(balloon, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon, new Rectangle(pt.X, pt.Y, balloonWidth, AbsoluteLayout.AutoSize));

            // 説明文4
            var balloonLight = mDetailLabels.GetValueOrDefault(LabelId.Detail_BlnLight) as GuideBalloonView;
            double balloonLightWidth = 40;
            balloonLight.SetWidth(balloonLightWidth);
            var balloonLightHeight = balloonLight.GetHeight();

            // Top-left anchor with a small left offset of 14 and top offset 144, placing it apart
            // from the mode balloon.
            pt = GuideCategoryPage.ToScreenPositonTopLeft(watchTopY, 14,
                                                          LABEL_OFFSET_TOP,
                                                          balloonLightWidth, balloonLightHeight);

            AbsoluteLayout.SetLayoutFlags(balloonLight, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloonLight, new Rectangle(pt.X, pt.Y, balloonLightWidth, AbsoluteLayout.AutoSize));

            // 説明文5
            var balloonPhone = mDetailLabels.GetValueOrDefault(LabelId.Detail_BlnPhoneFinder) as GuideBalloonView;
            // Keeps its natural size, so both width and height come from the balloon rather than
            // being set.
            var balloonPhoneWidth = balloonPhone.GetWidth();
            var balloonPhoneHeight = balloonPhone.GetHeight();

            // Bottom-right anchor at right offset 139 and bottom offset 196; the Detail1 and
            // Detail2 balloons stack above this one.
            pt = GuideCategoryPage.ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT,
                                                              LABEL_OFFSET_BOTTOM,
                                                              balloonPhoneWidth, balloonPhoneHeight);

            AbsoluteLayout.SetLayoutFlags(balloonPhone, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloonPhone, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 説明文
            var description         = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Detail_LblDescription);
            // Fixed at 150 wide and measured at that width; anchored top-left at 139 - 33 = 106
            // and 144 - 286 = -142.
            double descriptionWidth = 150;
            var descriptionHeight   = mUtil.GetHeight2(description, descriptionWidth);
            pt = GuideCategoryPage.ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT - 33,
                                                               LABEL_OFFSET_TOP - 286,
                                                               descriptionWidth, descriptionHeight);
            AbsoluteLayout.SetLayoutFlags(description, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(description, new Rectangle(pt.X, pt.Y, descriptionWidth, AbsoluteLayout.AutoSize));

            // 説明文
            var balloon1              = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.Detail1_BlnSelectView);
            // Set to 97 wide before measuring; anchored top-right at top offset 144 + 27 = 171.
            double balloon1Width      = 97;
            balloon1.SetWidth(balloon1Width);
            var balloon1Height        = balloon1.GetHeight();
            pt = GuideCategoryPage.ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_RIGHT,
                                                           LABEL_OFFSET_TOP + 27,
                                                           balloon1Width, balloon1Height);

            AbsoluteLayout.SetLayoutFlags(balloon1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon1, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var tapArea1            = mDetailLabels.GetValueOrDefault(LabelId.Detail1_BlnSelectViewTapArea);
            // Only the title height is used, so the tap area covers the switch title and not the
            // state text below it.
            var tapArea1Height      = balloon1.GetTitleHeight();
            AbsoluteLayout.SetLayoutFlags(tapArea1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(tapArea1, new Rectangle(pt.X, pt.Y, balloon1Width, tapArea1Height));

            var balloon2              = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Detail1_BlnConnect);
            var balloon2Width         = balloon2.GetWidth();
            var balloon2Height        = balloon2.GetHeight();
            // Stacked above the phone-finder balloon; with a phone height of 50 the bottom offset
            // is 196 - 50 - 2 = 144.
            pt = GuideCategoryPage.ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT,
                                                              LABEL_OFFSET_BOTTOM - balloonPhoneHeight - BOX_BOX_SPACING,
                                                              balloon2Width, balloon2Height);

            AbsoluteLayout.SetLayoutFlags(balloon2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon2, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var tapArea2 = mDetailLabels.GetValueOrDefault(LabelId.Detail1_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(tapArea2, AbsoluteLayoutFlags.None);
            // Covers the whole balloon, using the balloon's own width and height at its top-left
            // point.
            AbsoluteLayout.SetLayoutBounds(tapArea2, new Rectangle(pt.X, pt.Y, balloon2Width, balloon2Height));

            var balloon3              = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Detail1_BlnTimeMode);
            var balloon3Width         = balloon3.GetWidth();
            var balloon3Height        = balloon3.GetHeight();
            // Stacked one step higher; with phone height 50 and connection height 40 the bottom
            // offset is 196 - 50 - 40 - 4 = 102.
            pt = GuideCategoryPage.ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT,
                                                              LABEL_OFFSET_BOTTOM - balloonPhoneHeight - balloon2Height - 4,
                                                              balloon3Width, balloon3Height);

            AbsoluteLayout.SetLayoutFlags(balloon3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon3, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            var tapArea3 = mDetailLabels.GetValueOrDefault(LabelId.Detail1_BlnTimeModeTapArea);
            AbsoluteLayout.SetLayoutFlags(tapArea3, AbsoluteLayoutFlags.None);
            // Covers the whole time-mode balloon so any tap on it reaches ShortPressArea_Clicked.
            AbsoluteLayout.SetLayoutBounds(tapArea3, new Rectangle(pt.X, pt.Y, balloon3Width, balloon3Height));

            var detailDescription          = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Detail1_LblScheduleRemain);
            // Fixed at 90 wide, measured at that width and anchored top-left at offsets 139 and
            // 144.
            double detailDescriptionWidth  = 90;
            var detailDescriptionHeight    = mUtil.GetHeight2(detailDescription, detailDescriptionWidth);
            pt = GuideCategoryPage.ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT,
                                                          LABEL_OFFSET_TOP,
                                                          detailDescriptionWidth, detailDescriptionHeight);
            AbsoluteLayout.SetLayoutFlags(detailDescription, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailDescription, new Rectangle(pt.X, pt.Y, detailDescriptionWidth, AbsoluteLayout.AutoSize));

            // 説明文
            var balloon4              = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.Detail2_BlnSelectView);
            // Detail2 repeats the Detail1 positions; only one of the two is visible at a time, so
            // the same places are reused.
            double balloon4Width      = 97;
            balloon4.SetWidth(balloon4Width);
            var balloon4Height        = balloon4.GetHeight();

            pt = GuideCategoryPage.ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP + 27, balloon1Width, balloon1Height);

            AbsoluteLayout.SetLayoutFlags(balloon4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon4, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var tapArea4            = mDetailLabels.GetValueOrDefault(LabelId.Detail2_BlnSelectViewTapArea);
            // As in Detail1, only the title strip of the state balloon is tappable.
            var tapArea4Height      = balloon4.GetTitleHeight();
            AbsoluteLayout.SetLayoutFlags(tapArea4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(tapArea4, new Rectangle(pt.X, pt.Y, balloon4Width, tapArea4Height));

            var balloon5              = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Detail2_BlnConnect);
            var balloon5Width         = balloon5.GetWidth();
            var balloon5Height        = balloon5.GetHeight();
            // Same bottom offset as the Detail1 connection balloon: 196 minus the phone-finder
            // height minus 2.
            pt = GuideCategoryPage.ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT,
                                                              LABEL_OFFSET_BOTTOM - balloonPhoneHeight - BOX_BOX_SPACING,
                                                              balloon5Width, balloon5Height);
            AbsoluteLayout.SetLayoutFlags(balloon5, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon5, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var tapArea5 = mDetailLabels.GetValueOrDefault(LabelId.Detail2_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(tapArea5, AbsoluteLayoutFlags.None);
            // The tap area takes the connection balloon's own size at the same top-left point.
            AbsoluteLayout.SetLayoutBounds(tapArea5, new Rectangle(pt.X, pt.Y, balloon5Width, balloon5Height));

            var balloon6              = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Detail2_BlnTimeMode);
            var balloon6Width         = balloon6.GetWidth();
            var balloon6Height        = balloon6.GetHeight();
            // Same stacking as Detail1, using this view's connection balloon height.
            pt = GuideCategoryPage.ToScreenPositonBottomRight(watchTopY, LABEL_OFFSET_RIGHT,
                                                              LABEL_OFFSET_BOTTOM - balloonPhoneHeight - balloon5Height - 4,
                                                              balloon6Width, balloon6Height);

            AbsoluteLayout.SetLayoutFlags(balloon6, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon6, new Rectangle(pt.X, pt.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var tapArea6 = mDetailLabels.GetValueOrDefault(LabelId.Detail2_BlnTimeModeTapArea);
            AbsoluteLayout.SetLayoutFlags(tapArea6, AbsoluteLayoutFlags.None);
            // Covers the whole Detail2 time-mode balloon.
            AbsoluteLayout.SetLayoutBounds(tapArea6, new Rectangle(pt.X, pt.Y, balloon6Width, balloon6Height));

            var detailDescription2           = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Detail2_LblScheduleStart);
            // Written as a double literal to match the width type used for Detail1.
            var detailDescription2Width      = 90d;
            var detailDescription2Height     = mUtil.GetHeight2(detailDescription2, detailDescription2Width);
            pt = GuideCategoryPage.ToScreenPositonTopLeft(watchTopY, LABEL_OFFSET_LEFT,
                                                          LABEL_OFFSET_TOP,
                                                          detailDescriptionWidth, detailDescriptionHeight);
            AbsoluteLayout.SetLayoutFlags(detailDescription2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailDescription2, new Rectangle(pt.X, pt.Y, detailDescription2Width, AbsoluteLayout.AutoSize));

            // Sets the starting state: Detail1 is visible and Detail2 is hidden.
            SwitchCategory(CateId.Detail1, CateId.Detail2);

            // Drops the dictionary once layout is done; the views stay alive as children of
            // mDetailLayouts.
            mDetailLabels = null;
        }

        /// <summary>
        /// Forwards the tapped control to OnTapAction with no page.
        /// </summary>
        private void ShortPressArea_Clicked(object aSender, EventArgs aArg)
        {
            OnTapAction((CasioCompoundControl) aSender, null);
        }

        /// <summary>
        /// Builds a new connection guide page on every tap and hands it to OnTapAction with the
        /// control.
        /// </summary>
        private void LongPressArea_Clicked(object aSender, EventArgs aArg)
        {
            OnTapAction((CasioCompoundControl)aSender, new GuideBLEConnectionPageQXR510());
        }

        /// <summary>
        /// Shows Detail2 and hides Detail1.
        /// </summary>
        private void SwitchViewTapArea1_Clicked(object aSender, EventArgs aArg)
        {
            SwitchCategory(CateId.Detail2, CateId.Detail1);
        }

        /// <summary>
        /// Shows Detail1 and hides Detail2.
        /// </summary>
        private void SwitchViewTapArea2_Clicked(object aSender, EventArgs aArg)
        {
            SwitchCategory(CateId.Detail1, CateId.Detail2);
        }

        /// <summary>
        /// Asks for confirmation first; only when the user accepts is the sender cast to
        /// OpenWebSiteButton and its Url opened, so the sender must be that type.
        /// </summary>
        private async void OpenSite_Clicked(object aSender, EventArgs aArg)
        {
            string tMessage = Resx.AppResources.display_dordario_site;
            // DisplayAlert returns true for the accept button and false for cancel.
            var tAnswer = await DisplayAlert(null, tMessage, Resx.AppResources.ok, Resx.AppResources.cancel);
            if (!tAnswer)
            {
                return;
            }
            var tBtn = (OpenWebSiteButton)aSender;
            Device.OpenUri(new Uri(tBtn.Url));
        }

        /// <summary>
        /// Changes only categories in Categories(); if the same category were passed as both
        /// arguments it would end hidden because the hide check runs second, and KeepConnection
        /// runs after every switch.
        /// </summary>
        private void SwitchCategory(CateId aShow, CateId aHide)
        {
            foreach (CateId cat in Categories())
            {
                if (aShow == cat)
                {
                    mDetailLayouts[cat].IsVisible = true;
                }
                if (aHide == cat)
                {
                    mDetailLayouts[cat].IsVisible = false;
                }
            }
            KeepConnection();
        }
    }
}
