/*
 * Builds a two-category usage guide page, world time and stopwatch, placing balloons, text labels,
 * tap areas and a website button around a watch picture. The overridden hooks hand the base page
 * its category list, watch modes, bar sizes and detail-view height. InitializeView fills
 * mGuideContent, creates mWatchView and starts an empty mDetailLabels. SetLabels then creates
 * every control, adds it to mDetailLayouts and records it under a LabelId. LayoutLabels reads the
 * controls back, measures them, positions them relative to the watch center, selects category 0
 * and sets mDetailLabels to null. The three calls must run in that order, because the dictionary
 * is null before InitializeView and again after LayoutLabels.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;

namespace EDIFICE
{
    internal class GuideCategoryPageQXR550 : GuideCategoryPage
    {
        /// <summary>
        /// Keys for mDetailLabels, grouped by category. Each SetGuideLabels method adds one entry
        /// per key of its group, and the matching LayoutGuideLabels method looks the same keys up
        /// again to size and place the controls.
        /// </summary>
        private enum LabelId
        {
            WorldTime_BlnConnect,
            WorldTime_BlnConnectTapArea,
            WorldTime_LblWorldTime,
            WorldTime_Lbl24HourHand,
            WorldTime_LblStopwatchStart,
            WorldTime_LblDayOfWeek,
            WorldTime_BtnDetail,

            StopWatch_BlnStartStop,
            StopWatch_BlnModeSwitching,
            StopWatch_BlnTargetTime,
            StopWatch_BlnTargetTimeTapArea,
            StopWatch_LblHourMinute,
            StopWatch_LblSec,
            StopWatch_LblLapReset,
            StopWatch_BtnDetail
        }

        /// <summary>
        /// Holds the same categories as mWatchModes and in the same order: WorldTime first,
        /// StopWatch second.
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId>()
        {
            CateId.WorldTime,
            CateId.StopWatch,
        };

        private static readonly WatchView.WatchMode[] mWatchModes =
        {
            WatchView.WatchMode.GuideCate_WorldTime,
            WatchView.WatchMode.GuideCate_StopWatch
        };

        /// <summary>
        /// Copied into each OpenWebSiteButton together with WATCH_MODEL.
        /// </summary>
        private const string WATCH_MODULE = "5639";
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR550;

        /// <summary>
        /// Category bar height, reported through CategoryBarHeight and also subtracted in
        /// CalcWatchTopYpos and DetailViewHeight, so these values stay consistent.
        /// </summary>
        private const double CATEGORY_BAR_HEIGHT = 31;
        private const int CATEGORY_BAR_COLUMN = 2;
        private const int CATEGORY_BAR_ROW = 1;

        private const double CATEGORY_ITEM_HEIGHT = 30;
        private const double CATEGORY_FONT_SIZE = 11;

        /// <summary>
        /// Size of both guide face images; the 385 height also sets each image's top through
        /// CalcWatchTopYpos.
        /// </summary>
        private const double LINE_IMAGE_WIDTH = 290;
        private const double LINE_IMAGE_HEIGHT = 385;

        /// <summary>
        /// Horizontal and vertical distances from the watch-center anchor, handed to the
        /// ToScreenPositon helpers. Several labels replace them with literal offsets such as 116,
        /// 120 or -33.
        /// </summary>
        private const double LABEL_OFFSET_LEFT = 140;
        private const double LABEL_OFFSET_RIGHT = 140;
        private const double LABEL_OFFSET_TOP = 191;
        private const double LABEL_OFFSET_BOTTOM = 191;

        /// <summary>
        /// Extra width added to a box's measured width before its position is computed, for the
        /// right-aligned balloons and one label.
        /// </summary>
        private const double LINE_BOX_SPACING = 3;
        /// <summary>
        /// Vertical gap between the two stacked stopwatch balloons.
        /// </summary>
        private const double LABEL_SPACING = 5;

        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();
        /// <summary>
        /// Exists only between InitializeView and the end of LayoutLabels. Duplicate keys would
        /// make Add throw, so SetLabels can run only once per fresh dictionary.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        /// <summary>
        /// Watch center Y: 54% of the contents area height left after the status bar. For a
        /// contents height of 700 and a status bar of 20 this gives 680 * 0.54 = 367.2.
        /// </summary>
        private double WatchCenterY
        {
            get
            {
                return (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.54;
            }
        }

        /// <summary>
        /// Converts a center Y into the top edge of a box of aHeight centered on it, in coordinates
        /// that start below the navigation and category bars (the same two bars DetailViewHeight
        /// removes). A 385-high face image starts 192.5 above the center, minus the navigation bar
        /// height and 31. With aHeight 0 the result is the center itself in those coordinates.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            return aCenterY - (aHeight / 2) -
                CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
        }

        /// <summary>
        /// Only forwards the show type to the base page.
        /// </summary>
        public GuideCategoryPageQXR550(GuideCategoryPage.ShowType aShowType) : base(aShowType)
        {
        }

        protected override List<CateId> Categories() => mCategories;
        protected override WatchView.WatchMode[] WatchModes() => mWatchModes;

        /// <summary>
        /// Detail area height: contents area minus status bar, navigation bar and the 31-high
        /// category bar. The bottom buttons are placed against it.
        /// </summary>
        protected override double DetailViewHeight()
        {
            return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT -
                CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
        }

        protected override double CategoryBarHeight() => CATEGORY_BAR_HEIGHT;

        protected override int CategoryBarColumn() => CATEGORY_BAR_COLUMN;
        protected override int CategoryBarRow() => CATEGORY_BAR_ROW;

        protected override double CategoryItemHeight() => CATEGORY_ITEM_HEIGHT;
        protected override double CategoryFontSize() => CATEGORY_FONT_SIZE;

        /// <summary>
        /// Reads WatchCenterY once, so the images and mWatchView all share one center even if the
        /// contents area changes later.
        /// </summary>
        protected override void InitializeView()
        {
            var WATCH_CENTER_Y = WatchCenterY;

            // Both categories use identical image geometry and differ only in category name and
            // image resource. With the XProportional flag, ImagePosX 0.5 centers each image
            // horizontally, while Y stays absolute.
            mGuideContent = new Dictionary<CateId, GuideContent> {
                { CateId.WorldTime, new GuideContent{
                    CategoryName = AppResources.guide_world_time,
                    ImageSourceName = "qx_r550_guide_face_wt",
                    ImagePosX = 0.5,
                    ImagePosY = CalcWatchTopYpos(WATCH_CENTER_Y, LINE_IMAGE_HEIGHT),
                    ImageWidth = LINE_IMAGE_WIDTH,
                    ImageHeight = LINE_IMAGE_HEIGHT,
                    LayoutFlags = AbsoluteLayoutFlags.XProportional
                }},
                { CateId.StopWatch, new GuideContent{
                    CategoryName = AppResources.guide_stopwatch,
                    ImageSourceName = "qx_r550_guide_face_sw",
                    ImagePosX = 0.5,
                    ImagePosY = CalcWatchTopYpos(WATCH_CENTER_Y, LINE_IMAGE_HEIGHT),
                    ImageWidth = LINE_IMAGE_WIDTH,
                    ImageHeight = LINE_IMAGE_HEIGHT,
                    LayoutFlags = AbsoluteLayoutFlags.XProportional
                }}
            };

            // The watch view is placed with its own BODY_WIDTH and BODY_HEIGHT, not the image
            // size. CalcWatchTopYpos therefore centers it vertically on the same WATCH_CENTER_Y
            // even when the sizes differ.
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideCategory);
            var watch_width = mWatchView.BODY_WIDTH;
            var watch_height = mWatchView.BODY_HEIGHT;

            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(
                0.5,
                CalcWatchTopYpos(WATCH_CENTER_Y, watch_height),
                watch_width,
                watch_height
            ));

            // Must exist before SetLabels, whose Add calls would otherwise throw
            // NullReferenceException.
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// World time controls are created first, then stopwatch controls. Each goes into its own
        /// category's layout, so the order only affects dictionary insertion.
        /// </summary>
        protected override void SetLabels()
        {
            SetGuideLabels_WorldTime();
            SetGuideLabels_StopWatch();
        }

        /// <summary>
        /// Both layouts are placed before category 0 is selected. Clearing mDetailLabels afterwards
        /// releases the lookup table, so calling LayoutLabels again without InitializeView and
        /// SetLabels would fail on the null dictionary.
        /// </summary>
        protected override void LayoutLabels()
        {
            LayoutGuideLabels_WorldTime();
            LayoutGuideLabels_StopWatch();

            SwitchCategorySelector(0);

            mDetailLabels = null;
        }

        /// <summary>
        /// Creates the world time controls in this order: a balloon, a transparent tap control,
        /// four labels and a website button. Each is added to the WorldTime detail layout and then
        /// registered in mDetailLabels for LayoutGuideLabels_WorldTime.
        /// </summary>
        private void SetGuideLabels_WorldTime()
        {
            // Multi-line balloon text is built by joining resource strings with "\n" before
            // passing it through ReplaceLineCode.
            var art_1 = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = ReplaceLineCode(
                    AppResources.guide_time_adjustment + "\n" +
                    AppResources.guide_connection + "\n" +
                    AppResources.guide_phone_finder),
                DetailAutomationId = "ATLabel_WorldTimeView1Detail",
                DetailHorizontalOptions = LayoutOptions.End,
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(art_1);

            // Tap area with no content. LayoutGuideLabels_WorldTime gives it the balloon's
            // position and size, so a tap on the balloon raises WorldTime1TapArea_Clicked.
            var control_1 = new CasioCompoundControl
            {
                AutomationId = "ATControl_WorldTime1"
            };
            control_1.Clicked += WorldTime1TapArea_Clicked;
            mDetailLayouts[CateId.WorldTime].Children.Add(control_1);

            var lbl_1 = new CasioLabel
            {
                Text = ReplaceLineCode(AppResources.guide_world_time_2),
                AutomationId = "ATLabel_WorldTimeLabel1",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(lbl_1);

            var lbl_2 = new CasioLabel
            {
                Text = ReplaceLineCode(AppResources.guide_24_hour_hand),
                AutomationId = "ATLabel_WorldTimeLabel2",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(lbl_2);

            // Right-aligned text, matching its top-right placement in the layout step.
            var lbl_3 = new CasioLabel
            {
                Text = ReplaceLineCode(AppResources.guide_stopwatch + "\n" +
                    AppResources.guide_start + "\n" +
                    AppResources.guide_mode_switch_3),
                AutomationId = "ATLabel_WorldTimeLabel3",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.End
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(lbl_3);

            var lbl_4 = new CasioLabel
            {
                Text = AppResources.guide_day,
                AutomationId = "ATLabel_WorldTimeLabel4",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.WorldTime].Children.Add(lbl_4);

            // Module and Model are set here; OpenSite_Clicked later reads the button's Url.
            var btn_1 = new OpenWebSiteButton
            {
                AutomationId = "ATButton_WorldTimeDetail1",
                CaptionAutomationId = "ATLabel_WorldTimeDetail1",
                Module = WATCH_MODULE,
                Model = WATCH_MODEL
            };
            btn_1.Clicked += OpenSite_Clicked;
            mDetailLayouts[CateId.WorldTime].Children.Add(btn_1);

            mDetailLabels.Add(LabelId.WorldTime_BlnConnect, art_1);
            mDetailLabels.Add(LabelId.WorldTime_BlnConnectTapArea, control_1);
            mDetailLabels.Add(LabelId.WorldTime_LblWorldTime, lbl_1);
            mDetailLabels.Add(LabelId.WorldTime_Lbl24HourHand, lbl_2);
            mDetailLabels.Add(LabelId.WorldTime_LblStopwatchStart, lbl_3);
            mDetailLabels.Add(LabelId.WorldTime_LblDayOfWeek, lbl_4);
            mDetailLabels.Add(LabelId.WorldTime_BtnDetail, btn_1);
        }

        /// <summary>
        /// Builds the stopwatch guide: three balloons, one tap control over the third balloon,
        /// three labels and a website button. All go into the StopWatch detail layout and into
        /// mDetailLabels.
        /// </summary>
        private void SetGuideLabels_StopWatch()
        {
            // The first two balloons show a press-type title above the action text. Both use End
            // alignment because they are placed to the right of the watch.
            var art_1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_StopWatchView1Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_start_stop,
                DetailAutomationId = "ATLabel_StopWatchView1Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(art_1);

            var art_2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_hold_2s,
                TitleAutomationId = "ATLabel_StopWatchView2Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = AppResources.guide_reset_mode_switch,
                DetailAutomationId = "ATLabel_StopWatchView2Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(art_2);

            // Only this balloon gets a tap area, which leads to the target time indicator page.
            var art_3 = new GuideBalloonView(GuideBalloonView.WinType.NoTitleAndLinkAtBottom)
            {
                Detail = ReplaceLineCode(AppResources.guide_target_time_indicator_2),
                DetailAutomationId = "ATLabel_StopWatchView3Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(art_3);

            var control_1 = new CasioCompoundControl
            {
                AutomationId = "ATControl_StopWatch1"
            };
            control_1.Clicked += StopWatch1TapArea_Clicked;
            mDetailLayouts[CateId.StopWatch].Children.Add(control_1);

            var lbl_1 = new CasioLabel
            {
                Text = ReplaceLineCode(AppResources.guide_stopwatch_hours_minutes),
                AutomationId = "ATLabel_StopWatchLabel1",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(lbl_1);

            var lbl_2 = new CasioLabel
            {
                Text = AppResources.guide_stopwatch_seconds,
                AutomationId = "ATLabel_StopWatchLabel2",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(lbl_2);

            var lbl_3 = new CasioLabel
            {
                Text = ReplaceLineCode(AppResources.guide_lap_reset + "\n" +
                    AppResources.guide_during_reset_state_2 + "\n" +
                    AppResources.guide_mode_switch),
                AutomationId = "ATLabel_StopWatchLabel3",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.End
            };
            mDetailLayouts[CateId.StopWatch].Children.Add(lbl_3);

            var btn_1 = new OpenWebSiteButton
            {
                AutomationId = "ATButton_StopWatchDetail1",
                CaptionAutomationId = "ATLabel_StopWatchDetail1",
                Module = WATCH_MODULE,
                Model = WATCH_MODEL
            };
            btn_1.Clicked += OpenSite_Clicked;
            mDetailLayouts[CateId.StopWatch].Children.Add(btn_1);

            mDetailLabels.Add(LabelId.StopWatch_BlnStartStop, art_1);
            mDetailLabels.Add(LabelId.StopWatch_BlnModeSwitching, art_2);
            mDetailLabels.Add(LabelId.StopWatch_BlnTargetTime, art_3);
            mDetailLabels.Add(LabelId.StopWatch_BlnTargetTimeTapArea, control_1);
            mDetailLabels.Add(LabelId.StopWatch_LblHourMinute, lbl_1);
            mDetailLabels.Add(LabelId.StopWatch_LblSec, lbl_2);
            mDetailLabels.Add(LabelId.StopWatch_LblLapReset, lbl_3);
            mDetailLabels.Add(LabelId.StopWatch_BtnDetail, btn_1);
        }

        /// <summary>
        /// Every position is derived from the watch center in detail-view coordinates:
        /// CalcWatchTopYpos with height 0. The local deliberately shadows the WatchCenterY
        /// property, so the property is read through this.
        /// </summary>
        private void LayoutGuideLabels_WorldTime()
        {
            var WatchCenterY = CalcWatchTopYpos(this.WatchCenterY, 0);

            var art_1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnect);
            // The balloon is positioned using its width plus LINE_BOX_SPACING, but its bounds use
            // AutoSize, so the extra 3 only shifts the computed origin.
            var art_1_width = art_1.GetWidth();
            var art_1_height = art_1.GetHeight();
            var art_1_pos = ToScreenPositonBottomRight(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM,
                art_1_width + LINE_BOX_SPACING, art_1_height);
            AbsoluteLayout.SetLayoutFlags(art_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(art_1, new Rectangle(
                art_1_pos.X,
                art_1_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var control_1 = mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnConnectTapArea);
            AbsoluteLayout.SetLayoutFlags(control_1, AbsoluteLayoutFlags.None);
            // Same origin as the balloon and its measured width and height without the spacing, so
            // the transparent control covers the balloon for taps.
            AbsoluteLayout.SetLayoutBounds(control_1, new Rectangle(
                art_1_pos.X,
                art_1_pos.Y,
                art_1_width,
                art_1_height
            ));

            var lbl_1 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTime);
            // Width is padded by 1 and the height is measured at that padded width, so both values
            // fed to the position helper refer to the same width.
            var lbl_1_width = GetWidth(lbl_1) + 1;
            var lbl_1_height = mUtil.GetHeight2(lbl_1, lbl_1_width);
            var lbl_1_pos = ToScreenPositonBottomLeft(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM,
                lbl_1_width, lbl_1_height);
            AbsoluteLayout.SetLayoutFlags(lbl_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_1, new Rectangle(
                lbl_1_pos.X,
                lbl_1_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var lbl_2 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_Lbl24HourHand);
            var lbl_2_width = GetWidth(lbl_2);
            var lbl_2_height = mUtil.GetHeight2(lbl_2, lbl_2_width);
            var lbl_2_pos = ToScreenPositonTopLeft(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                lbl_2_width, lbl_2_height);
            AbsoluteLayout.SetLayoutFlags(lbl_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_2, new Rectangle(
                lbl_2_pos.X,
                lbl_2_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var lbl_3 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblStopwatchStart);
            // Padded by LINE_BOX_SPACING rather than 1 because this label sits top-right, next to
            // the watch's right side.
            var lbl_3_width = GetWidth(lbl_3) + LINE_BOX_SPACING;
            var lbl_3_height = mUtil.GetHeight2(lbl_3, lbl_3_width);
            var lbl_3_pos = ToScreenPositonTopRight(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                lbl_3_width, lbl_3_height);
            AbsoluteLayout.SetLayoutFlags(lbl_3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_3, new Rectangle(
                lbl_3_pos.X,
                lbl_3_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var lbl_4 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblDayOfWeek);
            var lbl_4_width = GetWidth(lbl_4) + 1;
            var lbl_4_height = mUtil.GetHeight2(lbl_4, lbl_4_width);
            // Uses literal offsets instead of the shared constants: 140 - 116 = 24 horizontally
            // and 120 vertically, which puts this label much closer to the center than the others.
            var lbl_4_pos = ToScreenPositonBottomLeft(WatchCenterY, LABEL_OFFSET_LEFT - 116, 120,
                lbl_4_width, lbl_4_height);
            AbsoluteLayout.SetLayoutFlags(lbl_4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_4, new Rectangle(
                lbl_4_pos.X,
                lbl_4_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var btn_1 = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BtnDetail);
            // Reuses lbl_4_pos as scratch for the button's Y: 12 above the bottom of the detail
            // area, minus the button's requested height. With a detail height of 500 and
            // HeightRequest 40, that gives 448.
            lbl_4_pos.Y = DetailViewHeight() - 12 - btn_1.HeightRequest;
            // XProportional with X 0.5 centers the button horizontally while its Y stays absolute.
            AbsoluteLayout.SetLayoutFlags(btn_1, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(btn_1, new Rectangle(
                0.5,
                lbl_4_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            // The background is shown only after every world time control has its bounds.
            var detail = mDetailBackground.GetValueOrDefault(CateId.WorldTime);
            detail.IsVisible = true;
        }

        /// <summary>
        /// Same approach as the world time layout: measure each control, convert its offset from
        /// the watch center into a position, and apply absolute bounds with AutoSize.
        /// </summary>
        private void LayoutGuideLabels_StopWatch()
        {
            var WatchCenterY = CalcWatchTopYpos(this.WatchCenterY, 0);

            var art_1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStartStop);
            var art_1_width = art_1.GetWidth();
            var art_1_height = art_1.GetHeight();
            // The first balloon sits top-right at the standard offsets and becomes the reference
            // for the second balloon.
            var art_1_pos = ToScreenPositonTopRight(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                art_1_width, art_1_height);
            AbsoluteLayout.SetLayoutFlags(art_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(art_1, new Rectangle(
                art_1_pos.X,
                art_1_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var art_2 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnModeSwitching);
            var art_2_width = art_2.GetWidth();
            var art_2_height = art_2.GetHeight();
            // The vertical offset is reduced by art_1's height plus LABEL_SPACING, so the balloons
            // stack without overlap. For example, a 40-high art_1 gives 191 - 40 - 5 = 146.
            var art_2_pos = ToScreenPositonTopRight(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP - art_1_height - LABEL_SPACING,
                art_2_width, art_2_height);
            AbsoluteLayout.SetLayoutFlags(art_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(art_2, new Rectangle(
                art_2_pos.X,
                art_2_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var art_3 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnTargetTime);
            var art_3_width = art_3.GetWidth();
            var art_3_height = art_3.GetHeight();
            // A negative horizontal offset of -33 shifts this bottom-right balloon across the
            // center line, unlike the other right-side boxes.
            var art_3_pos = ToScreenPositonBottomRight(WatchCenterY, -33, LABEL_OFFSET_BOTTOM,
                art_3_width + LINE_BOX_SPACING, art_3_height);
            AbsoluteLayout.SetLayoutFlags(art_3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(art_3, new Rectangle(
                art_3_pos.X,
                art_3_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var control_1 = mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnTargetTimeTapArea);
            AbsoluteLayout.SetLayoutFlags(control_1, AbsoluteLayoutFlags.None);
            // Matches the third balloon's origin and measured size, so its tap opens the target
            // time indicator guide.
            AbsoluteLayout.SetLayoutBounds(control_1, new Rectangle(
                art_3_pos.X,
                art_3_pos.Y,
                art_3_width,
                art_3_height
            ));

            var lbl_1 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblHourMinute);
            var lbl_1_width = GetWidth(lbl_1) + 1;
            var lbl_1_height = mUtil.GetHeight2(lbl_1, lbl_1_width);
            // Vertical offset 116 replaces LABEL_OFFSET_BOTTOM for the hours and minutes label.
            var lbl_1_pos = ToScreenPositonBottomLeft(WatchCenterY, LABEL_OFFSET_LEFT, 116,
                lbl_1_width, lbl_1_height);
            AbsoluteLayout.SetLayoutFlags(lbl_1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_1, new Rectangle(
                lbl_1_pos.X,
                lbl_1_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var lbl_2 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblSec);
            var lbl_2_width = GetWidth(lbl_2);
            var lbl_2_height = mUtil.GetHeight2(lbl_2, lbl_2_width);
            var lbl_2_pos = ToScreenPositonTopLeft(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                lbl_2_width, lbl_2_height);
            AbsoluteLayout.SetLayoutFlags(lbl_2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_2, new Rectangle(
                lbl_2_pos.X,
                lbl_2_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var lbl_3 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblLapReset);
            var lbl_3_width = GetWidth(lbl_3) + 1;
            var lbl_3_height = mUtil.GetHeight2(lbl_3, lbl_3_width);
            var lbl_3_pos = ToScreenPositonBottomRight(WatchCenterY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM,
                lbl_3_width, lbl_3_height);
            AbsoluteLayout.SetLayoutFlags(lbl_3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(lbl_3, new Rectangle(
                lbl_3_pos.X,
                lbl_3_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var btn_1 = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BtnDetail);
            // Same bottom placement as the world time button: DetailViewHeight minus 12 minus
            // HeightRequest, stored in lbl_3_pos as scratch.
            lbl_3_pos.Y = DetailViewHeight() - 12 - btn_1.HeightRequest;
            AbsoluteLayout.SetLayoutFlags(btn_1, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(btn_1, new Rectangle(
                0.5,
                lbl_3_pos.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            // Makes the stopwatch background visible once its controls are placed.
            var detail = mDetailBackground.GetValueOrDefault(CateId.StopWatch);
            detail.IsVisible = true;
        }

        /// <summary>
        /// The sender is cast to CasioCompoundControl, so this handler must only be attached to
        /// such controls. A new detail page instance is built for every tap.
        /// </summary>
        private void WorldTime1TapArea_Clicked(object aSender, EventArgs aArg)
        {
            OnTapAction((CasioCompoundControl)aSender, new GuideTimeReceptionPageQXR550());
        }

        private void StopWatch1TapArea_Clicked(object aSender, EventArgs aArg)
        {
            OnTapAction((CasioCompoundControl)aSender, new GuideTargetTimeIndicatorPageQXR550());
        }

        /// <summary>
        /// Asks for confirmation first. DisplayAlert returns true only for the OK button, so Cancel
        /// leaves the app without opening anything.
        /// </summary>
        private async void OpenSite_Clicked(object aSender, EventArgs aArg)
        {
            var message = AppResources.display_dordario_site;
            var ret = await DisplayAlert(null, message, AppResources.ok, AppResources.cancel);
            if (!ret) return;

            // The sender must be an OpenWebSiteButton whose Url is an absolute URI string,
            // otherwise the Uri constructor throws. Because this handler is async void, such an
            // exception is not returned to the event source.
            var target = (OpenWebSiteButton)aSender;
            Device.OpenUri(new Uri(target.Url));
        }
    }
}
