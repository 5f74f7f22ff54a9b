/*
 * Sets up the QXR550 guide screen that shows the target-time indicator: a face image, a watch view
 * and three text labels on one Detail category. InitializeView computes a single watch centre line
 * and uses it to place the face image and the watch view, and it creates the label dictionary.
 * SetLabels then builds the labels, adds them to the Detail layout and records them by id.
 * LayoutLabels positions them against the watch centre and clears the dictionary, so the three
 * calls must run in that order and only once each.
 */
namespace EDIFICE
{
    internal class GuideTargetTimeIndicatorPageQXR550 : GuideSubPage
    {
        private const CASIO_Lib.WatchConstants.WatchModel WATCH_MODEL = CASIO_Lib.WatchConstants.WatchModel.QXR550;

        //Image Info
        private const double LINE_IMAGE_WIDTH = 290;
        private const double LINE_IMAGE_HEIGHT = 385;

        //Channel Detail
        private static readonly System.Collections.Generic.List<GuideCategoryPage.CateId> mCategories =
        new System.Collections.Generic.List<GuideCategoryPage.CateId>()
        {
            GuideCategoryPage.CateId.Detail,
        };

        /// <summary>
        /// Offsets handed to the GuideCategoryPage placement helpers: LEFT places the slow label,
        /// RIGHT the fast label, VERTICAL is used for both.
        /// </summary>
        private const double LABEL_OFFSET_LEFT = -40;
        private const double LABEL_OFFSET_RIGHT = -40;
        private const double LABEL_OFFSET_VERTICAL = -4;

        private enum LabelId
        {
            LblDescription,
            LblFast,
            LblSlow,
        }
        /// <summary>
        /// Created in InitializeView, filled in SetLabels, read and then set to null in
        /// LayoutLabels; it only lives from setup until layout.
        /// </summary>
        private System.Collections.Generic.Dictionary<LabelId, Xamarin.Forms.View> mDetailLabels;

        protected override string ScreenNameForAnalytics
        {
            get { return EDIFICE.Resx.ScreenNameResources.guide_target_time_indicator; }
        }

        /// <summary>
        /// Centre line at 56% of the contents height minus the status bar. For example, a height of
        /// 700 and a status bar of 20 give (700 - 20) * 0.56 = 380.8.
        /// </summary>
        private double WatchCenterY
        {
            get { return (App.Model.Navigation.ContentsArea.Height - CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56; }
        }

        /// <summary>
        /// Top edge for a view of the given height centred on aCenterY, shifted down by the status
        /// bar. For example, centre 380.8, height 385 and a status bar of 20 give 380.8 - 192.5 +
        /// 20 = 208.3. With a height of 0 it returns the centre line in screen coordinates.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            return aCenterY - (aHeight / 2) + CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT;
        }

        protected override System.Collections.Generic.List<EDIFICE.GuideCategoryPage.CateId> Categories()
        {
            return mCategories;
        }

        /// <summary>
        /// Bottom edge of the watch view, i.e. its top plus its height; it needs mWatchView, which
        /// InitializeView assigns.
        /// </summary>
        protected override double DetailViewHeight()
        {
            return CalcWatchTopYpos(WatchCenterY, mWatchView.BODY_HEIGHT) + mWatchView.BODY_HEIGHT;
        }

        protected override void InitializeView()
        {
            ExpandContentToNavigationBar = true;

            Title = EDIFICE.Resx.AppResources.guide_target_time_indicator;

            // Read once so the image and the watch view are centred on the same line.
            double watch_center_y = WatchCenterY;

            //Image
            mGuideContent = new System.Collections.Generic.Dictionary<GuideCategoryPage.CateId, EDIFICE.GuideCategoryPage.GuideContent>()
            {
                {
                    GuideCategoryPage.CateId.Detail, new GuideCategoryPage.GuideContent()
                    {
                        CategoryName    = "",
                        ImageSourceName = "qx_r550_guide_face_targettime",
                        ImagePosX       = 0.5,
                        ImagePosY       = CalcWatchTopYpos(watch_center_y, LINE_IMAGE_HEIGHT),
                        ImageWidth      = LINE_IMAGE_WIDTH,
                        ImageHeight     = LINE_IMAGE_HEIGHT,
                        LayoutFlags     = Xamarin.Forms.AbsoluteLayoutFlags.XProportional,
                    }
                },
            };

            //Watch
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideDetail_TargetTime);
            double width = mWatchView.BODY_WIDTH;
            double height = mWatchView.BODY_HEIGHT;
            // XProportional with X = 0.5 centres the watch horizontally, whatever its width, while
            // Y stays an absolute position below the status bar.
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(mWatchView, Xamarin.Forms.AbsoluteLayoutFlags.XProportional);
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(mWatchView, new Xamarin.Forms.Rectangle(0.5, CalcWatchTopYpos(watch_center_y, height), width, height));

            //Labels
            mDetailLabels = new System.Collections.Generic.Dictionary<LabelId, Xamarin.Forms.View>();
        }

        /// <summary>
        /// Adds each label to the Detail layout, which must already exist in mDetailLayouts. A
        /// second call before LayoutLabels makes Dictionary.Add throw on the duplicate ids.
        /// </summary>
        protected override void SetLabels()
        {
            //--------------------
            //Give item
            //--------------------
            {
                CASIO_UI_Kit.CasioLabel label = new CASIO_UI_Kit.CasioLabel()
                {
                    Text                     = EDIFICE.Resx.AppResources.displays_the_difference_between_previous_lap_and_lap_time,
                    AutomationId             = "ATLabel_DetailLabel1",
                    Style                    = GuideStyle.GuideDescriptionStyle(),
                    HorizontalTextAlignment  = Xamarin.Forms.TextAlignment.Start,
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(label);

                CASIO_UI_Kit.CasioLabel fast = new CASIO_UI_Kit.CasioLabel()
                {
                    Text                     = EDIFICE.Resx.AppResources.guide_fast,
                    AutomationId             = "ATLabel_DetailLabel2",
                    HorizontalTextAlignment  = Xamarin.Forms.TextAlignment.End,
                    FontSize                 = 12,
                    TextColor                = Xamarin.Forms.Color.FromHex("#3471EA"),
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(fast);

                CASIO_UI_Kit.CasioLabel slow = new CASIO_UI_Kit.CasioLabel()
                {
                    Text                     = EDIFICE.Resx.AppResources.guide_slow,
                    AutomationId             = "ATLabel_DetailLabel3",
                    HorizontalTextAlignment  = Xamarin.Forms.TextAlignment.Start,
                    FontSize                 = 12,
                    TextColor                = Xamarin.Forms.Color.FromHex("#D10000"),
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(slow);

                // Each label is recorded by id so LayoutLabels can find it again without searching
                // the layout's children.
                mDetailLabels.Add(LabelId.LblDescription, label);
                mDetailLabels.Add(LabelId.LblFast, fast);
                mDetailLabels.Add(LabelId.LblSlow, slow);
            }
        }

        protected override void LayoutLabels()
        {
            IDependencyUtils dependency = Xamarin.Forms.DependencyService.Get<IDependencyUtils>();
            // Screen y of the bottom of the navigation bar: contents top plus status bar plus
            // navigation bar.
            double navigationBarBottom = App.Model.Navigation.ContentsArea.Top + CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT + CASIO_UI_Kit.CasioViewConstants.NAVIGATION_BAR_HEIGHT;
            // Height 0 turns the helper into the watch centre line in screen coordinates, which is
            // the reference for the fast and slow labels.
            double watchY = CalcWatchTopYpos(WatchCenterY, 0);
            Xamarin.Forms.Point position;

            //--------------------
            //Give item
            //--------------------
            {
                CASIO_UI_Kit.CasioLabel label = (CASIO_UI_Kit.CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription);
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(label, Xamarin.Forms.AbsoluteLayoutFlags.WidthProportional);
                // Description spans the full width (width 1.0 under WidthProportional) 45 units
                // below the navigation bar, with its height sized to the text.
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(label, new Xamarin.Forms.Rectangle(0.0, navigationBarBottom + 45,
                                                                                                1.0, Xamarin.Forms.AbsoluteLayout.AutoSize));

                CASIO_UI_Kit.CasioLabel labelFast   = (CASIO_UI_Kit.CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblFast);
                // The label's width and height are measured first so the helper can offset the
                // label by its real size.
                double lblWidthFast                 = GuideCategoryPage.GetWidth(labelFast);
                double lblHeightFast                = dependency.GetHeight2(labelFast, lblWidthFast);
                position                            = GuideCategoryPage.ToScreenPositonTopRight(watchY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_VERTICAL, lblWidthFast, lblHeightFast);
                // Flags are reset to None so the computed X and Y are taken as absolute
                // coordinates.
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(labelFast, Xamarin.Forms.AbsoluteLayoutFlags.None);
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(labelFast, new Xamarin.Forms.Rectangle(position.X, position.Y,
                                                                                                     Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));

                CASIO_UI_Kit.CasioLabel labelSlow   = (CASIO_UI_Kit.CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblSlow);
                double lblWidthSlow                 = GuideCategoryPage.GetWidth(labelSlow);
                double lblHeightSlow                = dependency.GetHeight2(labelSlow, lblWidthSlow);
                position                            = GuideCategoryPage.ToScreenPositonTopLeft(watchY, LABEL_OFFSET_LEFT, LABEL_OFFSET_VERTICAL, lblWidthSlow, lblHeightSlow);
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(labelSlow, Xamarin.Forms.AbsoluteLayoutFlags.None);
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(labelSlow, new Xamarin.Forms.Rectangle(position.X, position.Y,
                                                                                                     Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));
            }

            // Releases the label references after layout; any further SetLabels or LayoutLabels
            // call would fail on the null dictionary.
            mDetailLabels = null;
        }
    }
}
