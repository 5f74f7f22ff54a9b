/*
 * Builds the QXMD5 target-time guide screen: a watch view in target-time mode over a line image, a
 * description at the top, and two colored labels, fast and slow, placed from the watch position.
 * Every vertical position derives from one watch center, 0.56 of the content height below the
 * status bar, so the watch, the line image and the label reference point share a center. The
 * labels pass through mDetailLabels: InitializeView creates the dictionary, SetLabels fills it and
 * adds each label to the detail layout, and LayoutLabels reads the entries back to place them.
 * SetLabels therefore depends on InitializeView having run, and LayoutLabels depends on SetLabels.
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
    class GuideTargetTimeIndicatorPageQXMD5 : GuideSubPage
    {
        // ********************* Constants *********************

        // --- size ---
        private const double WATCH_WIDTH      = 274.0;  // [dp]
        /// <summary>
        /// Both the watch and the line image are centered on WatchCenterY, so these heights decide
        /// how far each reaches above and below that center; the watch, at 480, is the taller and
        /// sets the detail height.
        /// </summary>
        private const double WATCH_HEIGHT     = 480.0;  // [dp]
        private const double LINE_IMAGE_WIDTH = 290.0;  // [dp]
        private const double LINE_IMAGE_HEIGHT= 382.0;  // [dp]
        // --- label offset ---
        private const double LABEL_OFFSET_LEFT     = -40.0;  // [dp]
        private const double LABEL_OFFSET_RIGHT    = -40.0;  // [dp]
        /// <summary>
        /// LABEL_OFFSET_LEFT and LABEL_OFFSET_VERTICAL are passed with watchOrigin to both the fast
        /// and slow position helpers in LayoutLabels; changing them moves both labels together.
        /// </summary>
        private const double LABEL_OFFSET_VERTICAL =  -9.0;  // [dp]
        // ********************* Fields *********************

        protected override string ScreenNameForAnalytics => Resx.ScreenNameResources.guide_target_time_indicator;

        /// <summary>
        /// Keys under which SetLabels stores each label, so that LayoutLabels can fetch it and cast
        /// it back to CasioLabel.
        /// </summary>
        private enum LabelId
        {
            LblDescription,
            LblFast,
            LblSlow,
        }

        /// <summary>
        /// Only the Detail category is listed, and every view on this page is added to, and
        /// positioned in, that category's layout.
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId> { CateId.Detail };
        /// <summary>
        /// Holds the labels from their creation in SetLabels until LayoutLabels places them, then
        /// is set to null; the layout keeps the labels as children.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        // Center position of watch.
        private double WatchCenterY => (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56;

        // Top Y position of a view of the given height centered on aCenterY (below the status bar).
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
          // Example: with a content height of 800 and a status bar of 20, WatchCenterY is (800 -
          // 20) * 0.56 = 436.8, so a 480-high watch gets a top of 436.8 - 240 + 20 = 216.8. With
          // aHeight 0 the result is the center shifted by the status bar, 456.8.
          return aCenterY - (aHeight / 2) + CasioViewConstants.STATUS_BAR_HEIGHT;
        }

        public GuideTargetTimeIndicatorPageQXMD5()
        {
        }

        // ********************* Implementation of virtual method which must be implemented by subclass *********************

        protected override List<CateId> Categories()
        {
            // Returns the static list itself rather than a copy, so every instance of this page
            // shares it.
            return mCategories;
        }

        // ********************* Virtual methods *********************

        protected override double DetailViewHeight()
        {
            // The detail area ends at the watch's bottom edge: in the example above, 216.8 + 480 =
            // 696.8. The shorter line image shares the watch's center, so it ends above that edge.
            return CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT) + WATCH_HEIGHT;
        }

        // Initial processing of view that needs to be initialized when constructing.
        protected override void InitializeView()
        {
            //----- Details -----
            ExpandContentToNavigationBar = true;
            Title = Resx.AppResources.guide_target_time_indicator;
            // The line image uses the same center as the watch; at 382 high its top in the example
            // is 436.8 - 191 + 20 = 265.8, which is 49 below the watch's top. It carries the same
            // XProportional flag as the watch below.
            mGuideContent = new Dictionary<CateId, GuideContent>
            {
                {
                    CateId.Detail,
                    new GuideContent{
                                CategoryName = "",
                                ImageSourceName = "qx_md5_guide_face_targettime",
                                ImagePosX = 0.5,
                                ImagePosY = CalcWatchTopYpos(WatchCenterY, LINE_IMAGE_HEIGHT),
                                ImageWidth = LINE_IMAGE_WIDTH,
                                ImageHeight = LINE_IMAGE_HEIGHT,
                                LayoutFlags = AbsoluteLayoutFlags.XProportional
                            }
                }
            };

            // watch
            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXMD5, WatchView.WatchMode.GuideDetail_TargetTime);
            // X is the proportional 0.5 that centers the watch horizontally.
            var watchViewY = CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT);
            // Only X is read as a proportion; Y, width and height stay in absolute device units.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, watchViewY, WATCH_WIDTH, WATCH_HEIGHT));

            // Starts empty and is filled by SetLabels. Dictionary.Add throws on a repeated key, so
            // running SetLabels twice against this dictionary would fail.
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        protected override void SetLabels()
        {
            //===================================================================
            // Labels
            //

            var labelDescription = new CasioLabel() { Text = Resx.AppResources.displays_the_difference_between_previous_lap_and_lap_time };
            labelDescription.AutomationId = "ATLabel_DetailLabel1";
            labelDescription.Style = GuideStyle.GuideDescriptionStyle();
            labelDescription.HorizontalTextAlignment = TextAlignment.Start;
            mDetailLayouts[CateId.Detail].Children.Add(labelDescription);

            // The fast and slow labels get a fixed size of 12 and their own colors instead of a
            // guide style. Fast uses End alignment and slow uses Start, which matches the
            // top-right and top-left helpers used to place them.
            var labelFast = new CasioLabel() { Text = Resx.AppResources.guide_fast };
            labelFast.AutomationId = "ATLabel_DetailLabel2";
            labelFast.HorizontalTextAlignment = TextAlignment.End;
            labelFast.FontSize = 12;
            labelFast.TextColor = Xamarin.Forms.Color.FromHex("#3471EA");
            mDetailLayouts[CateId.Detail].Children.Add(labelFast);

            var labelSlow = new CasioLabel() { Text = Resx.AppResources.guide_slow };
            labelSlow.AutomationId = "ATLabel_DetailLabel3";
            labelSlow.HorizontalTextAlignment = TextAlignment.Start;
            labelSlow.FontSize = 12;
            labelSlow.TextColor = Xamarin.Forms.Color.FromHex("#D10000");
            mDetailLayouts[CateId.Detail].Children.Add(labelSlow);


            // Registered only after all three labels are in the layout; LayoutLabels looks them up
            // by these keys.
            mDetailLabels.Add(LabelId.LblDescription, labelDescription);
            mDetailLabels.Add(LabelId.LblFast, labelFast);
            mDetailLabels.Add(LabelId.LblSlow, labelSlow);
        }

        // Layout Processing
        protected override void LayoutLabels()
        {
            // The platform service supplies each label's height for a given width, so the size is
            // known before the label's anchor point is computed.
            var platform = DependencyService.Get<IDependencyUtils>();
            // Top of the area below the status and navigation bars; the description sits a fixed
            // 45 below it, independent of where the watch is.
            var top = App.Model.Navigation.ContentsArea.Top + CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT;
            // With a height of 0 this returns the watch center in layout coordinates (456.8 in the
            // earlier example), which is the reference point for the fast and slow labels.
            var watchOrigin = CalcWatchTopYpos(WatchCenterY, 0.0);

            //
            // Description (top)
            //
            var labelDescriptionPosition = 45.0;

            var labelDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription);
            // WidthProportional with a width of 1.0 stretches the description across the full
            // width, and AutoSize lets its height follow the wrapped text.
            AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(
                0.0,
                top + labelDescriptionPosition,
                1.0,
                AbsoluteLayout.AutoSize
            ));

            var labelFast = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblFast);
            // The width is measured first, because the platform height is computed for that width.
            // Both sizes go to the anchor helper, whose result is used as the label's top-left
            // position.
            var fastWidth = GetWidth(labelFast);
            var fastHeight = platform.GetHeight2(labelFast, fastWidth);
            var fastPointTop = ToScreenPositonTopRight(watchOrigin, LABEL_OFFSET_LEFT, LABEL_OFFSET_VERTICAL, fastWidth, fastHeight);
            // Flags None makes the returned point absolute. AutoSize keeps the label at its
            // natural size, the same size that was measured for the anchor.
            AbsoluteLayout.SetLayoutFlags(labelFast, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(labelFast, new Rectangle(
                fastPointTop.X,
                fastPointTop.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            var labelSlow = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblSlow);
            var slowWidth = GetWidth(labelSlow);
            var slowHeight = platform.GetHeight2(labelSlow, slowWidth);
            // Same offsets as the fast label, but this uses the top-left helper instead of the
            // top-right one, so the two labels are anchored from opposite corners.
            var slowPointTop = ToScreenPositonTopLeft(watchOrigin, LABEL_OFFSET_LEFT, LABEL_OFFSET_VERTICAL, slowWidth, slowHeight);
            AbsoluteLayout.SetLayoutFlags(labelSlow, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(labelSlow, new Rectangle(
                slowPointTop.X,
                slowPointTop.Y,
                AbsoluteLayout.AutoSize,
                AbsoluteLayout.AutoSize
            ));

            // View placement done
            mDetailLabels = null;
        }
    }
}
