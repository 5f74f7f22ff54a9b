/*
 * Builds the QXMD5 time-adjustment and connection guide screen: a watch view in time-reception
 * mode over a line image, three title-and-detail balloons stacked in a column, and a disconnect
 * label. As on the target-time page, every position derives from one watch center at 0.56 of the
 * content height below the status bar. Views pass through mDetailLabels: InitializeView creates
 * it, SetLabels fills it while adding each view to the detail layout, and LayoutLabels reads it to
 * place the views. LayoutLabels places the balloons from the bottom up, and each balloon's
 * position depends on the measured height of the one placed before it.
 */
using System.Collections.Generic;
using CASIO_UI_Kit;
using CASIO_Lib;
using Xamarin.Forms;
using static EDIFICE.GuideStyle;
using static EDIFICE.GuideCategoryPage;
using static CASIO_UI_Kit.DictionaryExtensions;

namespace EDIFICE
{
    class GuideTimeReceptionPageQXMD5 : GuideSubPage
    {
        // ********************* Constants *********************

        // --- size ---
        private const double WATCH_WIDTH      = 274.0;  // [dp]
        /// <summary>
        /// The watch and the line image are both centered on WatchCenterY. The watch's 480 height
        /// also sets where the detail area ends.
        /// </summary>
        private const double WATCH_HEIGHT     = 480.0;  // [dp]
        private const double LINE_IMAGE_WIDTH = 290.0;  // [dp]
        private const double LINE_IMAGE_HEIGHT= 382.0;  // [dp]

        // --- label offset ---
        private const double LABEL_OFFSET_LEFT  = 140.0;  // [dp]
        private const double LABEL_OFFSET_RIGHT = 140.0;  // [dp]
        /// <summary>
        /// LABEL_OFFSET_BOTTOM is where the balloon stack starts and LABEL_OFFSET_TOP anchors the
        /// disconnect label. Both are 191, and both are applied with watchOrigin: the lowest
        /// balloon through its bottom anchor and the label through its top anchor.
        /// </summary>
        private const double LABEL_OFFSET_TOP    = 191.0;  // [dp]
        private const double LABEL_OFFSET_BOTTOM = 191.0;  // [dp]
        /// <summary>
        /// Gap in dp. It is subtracted, together with the height of the balloon just placed, to get
        /// the next balloon's bottom offset.
        /// </summary>
        private const double BOX_BOX_SPACING = 3;

        // ********************* Fields *********************

        protected override string ScreenNameForAnalytics => Resx.ScreenNameResources.guide_connection;

        /// <summary>
        /// Bln keys hold GuideBalloonView and Lbl keys hold CasioLabel. LayoutLabels casts each
        /// entry by its key, so storing a different view type under a key would fail the cast.
        /// </summary>
        private enum LabelId
        {
            BlnTimeAdjustment,
            BlnConnect,
            BlnPhoneFinder,
            LblDisconnect,
        }

        /// <summary>
        /// Only the Detail category is listed; all balloons and the label go into that category's
        /// layout.
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId> { CateId.Detail };
        /// <summary>
        /// Lives from InitializeView until LayoutLabels has placed every view, and is then set to
        /// null.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        // Center position of watch.
        private double WatchCenterY => (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56;

        // Top Y position of a view of the given height centered on aCenterY (below the status bar).
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Example: with a content height of 800 and a status bar of 20, the center is 436.8
            // and a 480-high watch gets a top of 216.8. A height of 0 yields 456.8, the point used
            // as watchOrigin.
            return aCenterY - (aHeight / 2) + CasioViewConstants.STATUS_BAR_HEIGHT;
        }

        public GuideTimeReceptionPageQXMD5()
        {
        }

        // ********************* Implementation of virtual method which must be implemented by subclass *********************

        protected override List<CateId> Categories()
        {
            // Returns the shared static list itself, not a copy.
            return mCategories;
        }

        // ********************* Virtual methods *********************

        protected override double DetailViewHeight()
        {
            // The detail area ends at the watch's bottom edge, 216.8 + 480 = 696.8 in the example.
            return CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT) + WATCH_HEIGHT;
        }

        // Initial processing of view that needs to be initialized when constructing.
        protected override void InitializeView()
        {
            //----- Details -----
            ExpandContentToNavigationBar = true;
            Title = Resx.AppResources.guide_time_adjustment_connection;
            // The 382-high line image shares the watch's center; its top is 436.8 - 191 + 20 =
            // 265.8 in the example.
            mGuideContent = new Dictionary<CateId, GuideContent>
            {
                {
                    CateId.Detail,
                    new GuideContent{
                                CategoryName = "",
                                ImageSourceName = "qx_md5_guide_face_connect",
                                ImagePosX = 0.5,
                                ImagePosY = CalcWatchTopYpos(WatchCenterY, LINE_IMAGE_HEIGHT),
                                ImageWidth = LINE_IMAGE_WIDTH,
                                ImageHeight = LINE_IMAGE_HEIGHT,
                                LayoutFlags = AbsoluteLayoutFlags.XProportional
                            }
                }
            };

            // watch
            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXMD5, WatchView.WatchMode.GuideDetail_TimeRecept);
            // Horizontal centering comes from the proportional X of 0.5.
            var watchViewY = CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT);
            // X is the only proportional value; Y, width and height are device units.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, watchViewY, WATCH_WIDTH, WATCH_HEIGHT));

            // Starts empty for SetLabels to fill. Dictionary.Add throws on a repeated key, so
            // SetLabels must not run twice against this dictionary.
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// Creates the balloons in their top-to-bottom order on screen, with titles and details
        /// aligned to End to suit the bottom-right anchoring used in LayoutLabels.
        /// </summary>
        protected override void SetLabels()
        {
            //===================================================================
            // Balloon
            //

            // 1.Time adjustment
            var balloonTimeAdjustment = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold_0_5s_b,
                TitleAutomationId = "ATLabel_DetailView1Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_DetailView1Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            // Each view is added to the detail layout here; LayoutLabels only sets bounds and does
            // not add views.
            mDetailLayouts[CateId.Detail].Children.Add(balloonTimeAdjustment);

            // 2.Connect
            var balloonConnect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold_2s_d,
                TitleAutomationId = "ATLabel_DetailView2Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_connection,
                DetailAutomationId = "ATLabel_DetailView2Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloonConnect);

            // 3.PhoneFinder
            var balloonPhoneFinder = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = Resx.AppResources.guide_hold_4s,
                TitleAutomationId = "ATLabel_DetailView3Title",
                TitleHorizontalOptions = LayoutOptions.End,
                Detail = Resx.AppResources.guide_phone_finder,
                DetailAutomationId = "ATLabel_DetailView3Detail",
                DetailHorizontalOptions = LayoutOptions.End
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloonPhoneFinder);

            //===================================================================
            // Labels
            //

            var labelDisconnect = new CasioLabel() { Text = Resx.AppResources.guide_disconnect };
            labelDisconnect.AutomationId = "ATLabel_DetailLabel1";
            // Uses the guide label style with End alignment, so its text lines up with the
            // balloons' right-aligned text.
            labelDisconnect.Style = GuideStyle.GuideLabelStyle();
            labelDisconnect.HorizontalTextAlignment = TextAlignment.End;
            mDetailLayouts[CateId.Detail].Children.Add(labelDisconnect);


            // Registered after all four views are in the layout; LayoutLabels fetches them by
            // these keys.
            mDetailLabels.Add(LabelId.BlnTimeAdjustment, balloonTimeAdjustment);
            mDetailLabels.Add(LabelId.BlnConnect, balloonConnect);
            mDetailLabels.Add(LabelId.BlnPhoneFinder, balloonPhoneFinder);
            mDetailLabels.Add(LabelId.LblDisconnect, labelDisconnect);
        }

        // Layout Processing
        protected override void LayoutLabels()
        {
            // Used only for the disconnect label's height; the balloons measure themselves.
            var platform = DependencyService.Get<IDependencyUtils>();
            // A height of 0 gives the watch center in layout coordinates, which is the common
            // reference for every balloon and the label.
            var watchOrigin = CalcWatchTopYpos(WatchCenterY, 0.0);

            // Balloon placement
            // Each balloon is placed above the previous one, separated by BOX_BOX_SPACING.
            // Calculate the height of the balloon and layout it above the calculated height.
            //
            // 3.PhoneFinder balloon
            //
            double height;

            var balloonPhoneFinder = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnPhoneFinder);
            // The balloon's own measurements; its height is needed below to offset the connect
            // balloon.
            var balloonPhoneFinderWidth = balloonPhoneFinder.GetWidth();
            var balloonPhoneFinderHeight = balloonPhoneFinder.GetHeight();
            // height holds the vertical offset of the current balloon's bottom edge, starting at
            // LABEL_OFFSET_BOTTOM for the lowest balloon.
            height = LABEL_OFFSET_BOTTOM;
            // All three balloons use the same LABEL_OFFSET_LEFT and the bottom-right helper, so
            // their right edges line up; only height changes between them.
            var balloonPhoneFinderPointBottomRight = ToScreenPositonBottomRight(watchOrigin, LABEL_OFFSET_LEFT, height, balloonPhoneFinderWidth, balloonPhoneFinderHeight);
            // Flags None makes the computed point absolute, and AutoSize keeps the balloon at the
            // size it reported.
            AbsoluteLayout.SetLayoutFlags(balloonPhoneFinder, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloonPhoneFinder, new Rectangle(
                balloonPhoneFinderPointBottomRight.X,
                balloonPhoneFinderPointBottomRight.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));
            //
            // 2.Connect balloon
            //
            var balloonconnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnConnect);
            var balloonconnectWidth = balloonconnect.GetWidth();
            var balloonconnectHeight = balloonconnect.GetHeight();
            // Example: if phone finder is 60 high, height becomes 191 - (3 + 60) = 128, so
            // connect's bottom sits 3 above phone finder's top. The height subtracted is phone
            // finder's, the balloon just placed, not connect's own.
            height -= (BOX_BOX_SPACING + balloonPhoneFinderHeight);
            var balloonconnectPointBottomRight = ToScreenPositonBottomRight(watchOrigin, LABEL_OFFSET_LEFT, height, balloonconnectWidth, balloonconnectHeight);
            AbsoluteLayout.SetLayoutFlags(balloonconnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloonconnect, new Rectangle(
                balloonconnectPointBottomRight.X,
                balloonconnectPointBottomRight.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));
            //
            // 1.Time adjustment balloon
            //
            var balloonTimeAdjustment = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnTimeAdjustment);
            var balloonTimeAdjustmentWidth = balloonTimeAdjustment.GetWidth();
            var balloonTimeAdjustmentHeight = balloonTimeAdjustment.GetHeight();
            // Continuing the example: if connect is 70 high, 128 - (3 + 70) = 55. Reordering these
            // blocks would subtract the wrong balloon's height and break the spacing.
            height -= (BOX_BOX_SPACING + balloonconnectHeight);
            var balloonTimeAdjustmentPointBottomRight = ToScreenPositonBottomRight(watchOrigin, LABEL_OFFSET_LEFT, height, balloonTimeAdjustmentWidth, balloonTimeAdjustmentHeight);
            AbsoluteLayout.SetLayoutFlags(balloonTimeAdjustment, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloonTimeAdjustment, new Rectangle(
                balloonTimeAdjustmentPointBottomRight.X,
                balloonTimeAdjustmentPointBottomRight.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            //
            // Disconnect label
            //
            var labelDisconnect = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDisconnect);
            // The width is measured first, because the platform height is computed for that width.
            var disconnectWidth = GetWidth(labelDisconnect);
            var disconnectHeight = platform.GetHeight2(labelDisconnect, disconnectWidth);
            // Anchored by its top-right corner at the same horizontal offset as the balloons, so
            // its right edge lines up with theirs.
            var disconnectPointTopRight = ToScreenPositonTopRight(watchOrigin, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, disconnectWidth, disconnectHeight);
            // Like the balloons, absolute flags with AutoSize, so the label keeps the size it was
            // measured at.
            AbsoluteLayout.SetLayoutFlags(labelDisconnect, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(labelDisconnect, new Rectangle(
                disconnectPointTopRight.X,
                disconnectPointTopRight.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            // View placement done
            mDetailLabels = null;
        }
    }
}
