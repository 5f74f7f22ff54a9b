/*
 * Builds a single-category guide screen for the QXMD1 watch's Bluetooth connection, placing a
 * watch view, a line image and several callouts around one shared watch center point.
 * InitializeView fills the content dictionary, positions the watch view and creates an empty label
 * map. SetLabels then builds the balloon, its tap area and three labels, adds them to the Detail
 * layout and records them in the map. LayoutLabels reads that map to measure and place each view,
 * then sets the map to null, so these steps only work in that order and only once per
 * InitializeView. Taps on the balloon area are forwarded to OnTapAction.
 */
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class GuideBLEConnectionPageQXMD1 : GuideSubPage
    {
        protected override string ScreenNameForAnalytics => ScreenNameResources.guide_connection;

        /// <summary>
        /// Watch view size; WATCH_HEIGHT also sets where the detail area ends in DetailViewHeight.
        /// </summary>
        private const double WATCH_WIDTH = 274;
        private const double WATCH_HEIGHT = 480;
        /// <summary>
        /// Line image size; it is centered on the same point as the watch, so with 422 against 480
        /// its top sits 29 units below the watch top.
        /// </summary>
        private const double LINE_IMAGE_WIDTH = 290;
        private const double LINE_IMAGE_HEIGHT = 422;
        /// <summary>
        /// Distances from the watch center to each callout anchor, handed to the
        /// GuideCategoryPage.ToScreenPositon* helpers in LayoutLabels.
        /// </summary>
        private const double LABEL_OFFSET_LEFT = 140;
        private const double LABEL_OFFSET_RIGHT = 140;
        private const double LABEL_OFFSET_TOP = 172;
        private const double LABEL_OFFSET_BOTTOM = 192;

        /// <summary>
        /// Only the Detail category exists, so every view on this page goes into
        /// mDetailLayouts[Detail].
        /// </summary>
        static readonly List<GuideCategoryPage.CateId> mCategories = new List<GuideCategoryPage.CateId>
        {
            GuideCategoryPage.CateId.Detail
        };

        /// <summary>
        /// Filled by SetLabels and read by LayoutLabels; null once LayoutLabels has run.
        /// </summary>
        Dictionary<LabelId, View> mDetailLabels;

        enum LabelId
        {
            BlnDisconnect,
            BlnDisconnectTapArea,
            LblDescription,
            LblConnecting,
            LblConnected
        }

        /// <summary>
        /// Watch center at 60% of the content area height, e.g. a content height of 600 gives 360.
        /// </summary>
        double WatchCenterY => App.Model.Navigation.ContentsArea.Height * 0.6;
        /// <summary>
        /// Turns a center and a height into a top y by subtracting half the height and both bar
        /// heights; e.g. center 360 and height 480 give 120 minus the two bar heights.
        /// </summary>
        static double CalcWatchTopYpos(double aCenterY, double aHeight) =>
            aCenterY - aHeight / 2 - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;

        protected override List<GuideCategoryPage.CateId> Categories()
        {
            return mCategories;
        }

        /// <summary>
        /// The detail area reaches exactly to the bottom edge of the watch view.
        /// </summary>
        protected override double DetailViewHeight()
        {
            return
                CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT)
                + WATCH_HEIGHT;
        }

        protected override void InitializeView()
        {
            Title = AppResources.guide_connection;

            // ImagePosX 0.5 with XProportional centers the image horizontally, while its Y stays
            // an absolute value.
            mGuideContent = new Dictionary<GuideCategoryPage.CateId, GuideCategoryPage.GuideContent>
            {
                { GuideCategoryPage.CateId.Detail, new GuideCategoryPage.GuideContent
                {
                    CategoryName = "",
                    ImageSourceName = "qx_md1_guide_connect",
                    ImagePosX = 0.5,
                    ImagePosY = CalcWatchTopYpos(WatchCenterY,    LINE_IMAGE_HEIGHT),
                    ImageWidth = LINE_IMAGE_WIDTH,
                    ImageHeight = LINE_IMAGE_HEIGHT,
                    LayoutFlags = AbsoluteLayoutFlags.XProportional,
                } },
            };

            // Uses the same centered X and the same center Y as the line image, so the two
            // overlap.
            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXMD1, WatchView.WatchMode.GuideDetail_Connect);

            var yPos = CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT);
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, yPos, WATCH_WIDTH, WATCH_HEIGHT));
            
            // Created empty here so that SetLabels can add to it.
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        protected override void SetLabels()
        {
            var wBlnDisconnect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkBack)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DetailView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_disconnect,
                DetailAutomationId = "ATLabel_DetailView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            // The tap area is added after the balloon, so it sits above the balloon and receives
            // its taps.
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(wBlnDisconnect);

            var wBlnDisconnectTapArea = new CasioCompoundControl { AutomationId = "ATControl_Detail1" };
            wBlnDisconnectTapArea.Clicked += View1TapArea_Clicked;
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(wBlnDisconnectTapArea);

            var wLblDescription = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_connected_pointing_at_position_bluetooth),
                AutomationId = "ATLabel_DetailLabel1",
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(wLblDescription);

            var wLblConnecting = new CasioLabel
            {
                Text = AppResources.guide_1_connecting,
                AutomationId = "ATLabel_DetailLabel2",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(wLblConnecting);

            var wLblConnected = new CasioLabel
            {
                Text = AppResources.guide_2_connected,
                AutomationId = "ATLabel_DetailLabel3",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(wLblConnected);

            // Add throws on a duplicate key, so SetLabels cannot run twice against the same map.
            mDetailLabels.Add(LabelId.BlnDisconnect, wBlnDisconnect);
            mDetailLabels.Add(LabelId.BlnDisconnectTapArea, wBlnDisconnectTapArea);
            mDetailLabels.Add(LabelId.LblDescription, wLblDescription);
            mDetailLabels.Add(LabelId.LblConnecting, wLblConnecting);
            mDetailLabels.Add(LabelId.LblConnected, wLblConnected);
        }

        protected override void LayoutLabels()
        {
            var iDependencyUtils = DependencyService.Get<IDependencyUtils>();

            // A height of 0 yields the watch center itself in page coordinates, the anchor for
            // every callout below.
            var yCenter = CalcWatchTopYpos(WatchCenterY, 0);

            var wBlnDisconnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnDisconnect);
            // The measured balloon size feeds the position helper and also sizes the tap area.
            var wWidthBlnDisconnect = wBlnDisconnect.GetWidth();
            var wHeightBlnDisconnect = wBlnDisconnect.GetHeight();
            var wPosBlnDisconnect = GuideCategoryPage.ToScreenPositonBottomRight(
                yCenter, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM,
                wWidthBlnDisconnect, wHeightBlnDisconnect);
            AbsoluteLayout.SetLayoutFlags(wBlnDisconnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(wBlnDisconnect, new Rectangle(
                wPosBlnDisconnect.X, wPosBlnDisconnect.Y,
                AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var wBlnDisconnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.BlnDisconnectTapArea);
            AbsoluteLayout.SetLayoutFlags(wBlnDisconnectTapArea, AbsoluteLayoutFlags.None);
            // Same origin and measured size as the balloon, so the tap area covers it exactly
            // while the balloon keeps AutoSize.
            AbsoluteLayout.SetLayoutBounds(wBlnDisconnectTapArea, new Rectangle(
                wPosBlnDisconnect.X, wPosBlnDisconnect.Y,
                wWidthBlnDisconnect, wHeightBlnDisconnect));

            var wLblDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription);
            AbsoluteLayout.SetLayoutFlags(wLblDescription, AbsoluteLayoutFlags.WidthProportional);
            // WidthProportional with width 1 stretches the description across the full width at an
            // absolute y of 45.
            AbsoluteLayout.SetLayoutBounds(wLblDescription, new Rectangle(0, 45, 1, AbsoluteLayout.AutoSize));

            var wLblConnecting = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblConnecting);
            // The width is widened by 3 before measuring the height; the bottom offset 192 - 30 =
            // 162 places this label 30 units closer to the center than the balloon.
            var wWidthLblConnecting = GuideCategoryPage.GetWidth(wLblConnecting) + 3;
            var wHeightLblConnecting = iDependencyUtils.GetHeight2(wLblConnecting, wWidthLblConnecting);
            var wPosLblConnecting = GuideCategoryPage.ToScreenPositonBottomLeft(
                yCenter, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM - 30,
                wWidthLblConnecting, wHeightLblConnecting);
            AbsoluteLayout.SetLayoutFlags(wLblConnecting, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(wLblConnecting, new Rectangle(
                wPosLblConnecting.X, wPosLblConnecting.Y,
                AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var wLblConnected = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblConnected);
            var wWidthLblConnected = GuideCategoryPage.GetWidth(wLblConnected);
            // No extra width here; this label hangs from the top-left anchor, 172 above the
            // center.
            var wHeightLblConnected = iDependencyUtils.GetHeight2(wLblConnected, wWidthLblConnected);
            var wPosLblConnected = GuideCategoryPage.ToScreenPositonTopLeft(
                yCenter, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                wWidthLblConnected, wHeightLblConnected);
            AbsoluteLayout.SetLayoutFlags(wLblConnected, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(wLblConnected, new Rectangle(
                wPosLblConnected.X, wPosLblConnected.Y,
                AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Releases the map; after this, both SetLabels and LayoutLabels would fail until
            // InitializeView creates a new one.
            mDetailLabels = null;
        }

        void View1TapArea_Clicked(object aSender, System.EventArgs aArg)
        {
            // The cast holds because only the balloon tap area subscribes to this handler.
            OnTapAction((CasioCompoundControl)aSender, null);
        }
    }
}
