/*
 * Sets up the QXR550 guide screen for time adjustment and connection: a face image, the watch
 * view, three balloons for button-hold actions and one disconnect label, all on one Detail
 * category. InitializeView works out one watch centre line and uses it for both the image and the
 * watch view, and it creates the label dictionary. SetLabels builds the views, adds them to the
 * Detail layout and records them by id. LayoutLabels stacks the balloons upward from a bottom
 * offset, puts the label at a top offset and then clears the dictionary, so the three calls must
 * run in that order, once each.
 */
namespace EDIFICE
{
    internal class GuideTimeReceptionPageQXR550 : GuideSubPage
    {
        private const CASIO_Lib.WatchConstants.WatchModel WATCH_MODEL = CASIO_Lib.WatchConstants.WatchModel.QXR550;

        //Image Info
        private const double LINE_IMAGE_WIDTH = 290;
        /// <summary>
        /// Face image size; its height is centred on the watch centre line just like the watch
        /// view.
        /// </summary>
        private const double LINE_IMAGE_HEIGHT = 385;

        //Channel Detail
        private static readonly System.Collections.Generic.List<GuideCategoryPage.CateId> mCategories =
        new System.Collections.Generic.List<GuideCategoryPage.CateId>()
        {
            GuideCategoryPage.CateId.Detail,
        };

        /// <summary>
        /// Distances from the watch centre handed to the placement helpers: RIGHT is used for every
        /// view, BOTTOM is the starting offset for the balloon stack and TOP for the disconnect
        /// label.
        /// </summary>
        private const double LABEL_OFFSET_LEFT              = 140;
        private const double LABEL_OFFSET_RIGHT             = 140;
        private const double LABEL_OFFSET_TOP               = 191;
        private const double LABEL_OFFSET_BOTTOM            = 191;
        /// <summary>
        /// Gap left between two stacked balloons.
        /// </summary>
        private const double BOX_BOX_SPACING                = 3;

        private enum LabelId
        {
            BlnTimeAdjustment,
            BlnConnect,
            BlnPhoneFinder,
            LblDisconnect,
        }
        /// <summary>
        /// Exists from InitializeView until the end of LayoutLabels, which sets it to null.
        /// </summary>
        private System.Collections.Generic.Dictionary<LabelId, Xamarin.Forms.View> mDetailLabels;

        protected override string ScreenNameForAnalytics
        {
            get { return EDIFICE.Resx.ScreenNameResources.guide_connection; }
        }

        private double WatchCenterY
        {
            // Centre line at 56% of the contents height after the status bar. For example, a
            // height of 700 and a status bar of 20 give 680 * 0.56 = 380.8.
            get { return (App.Model.Navigation.ContentsArea.Height - CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56; }
        }

        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Top of a view of height aHeight centred on aCenterY, pushed down by the status bar.
            // For example, centre 380.8, height 385 and a status bar of 20 give 208.3. A height of
            // 0 gives the centre line on screen.
            return aCenterY - (aHeight / 2) + CASIO_UI_Kit.CasioViewConstants.STATUS_BAR_HEIGHT;
        }

        protected override System.Collections.Generic.List<EDIFICE.GuideCategoryPage.CateId> Categories()
        {
            return mCategories;
        }

        protected override double DetailViewHeight()
        {
            // Bottom edge of the watch view; valid only after InitializeView has created
            // mWatchView.
            return CalcWatchTopYpos(WatchCenterY, mWatchView.BODY_HEIGHT) + mWatchView.BODY_HEIGHT;
        }

        protected override void InitializeView()
        {
            ExpandContentToNavigationBar = true;

            Title = EDIFICE.Resx.AppResources.guide_time_adjustment_connection;

            // Taken once so the face image and the watch view share the same centre.
            double watch_center_y = WatchCenterY;

            //Image
            mGuideContent = new System.Collections.Generic.Dictionary<GuideCategoryPage.CateId, EDIFICE.GuideCategoryPage.GuideContent>()
            {
                {
                    GuideCategoryPage.CateId.Detail, new GuideCategoryPage.GuideContent()
                    {
                        CategoryName    = "",
                        ImageSourceName = "qx_r550_guide_face_connect",
                        ImagePosX       = 0.5,
                        ImagePosY       = CalcWatchTopYpos(watch_center_y, LINE_IMAGE_HEIGHT),
                        ImageWidth      = LINE_IMAGE_WIDTH,
                        ImageHeight     = LINE_IMAGE_HEIGHT,
                        LayoutFlags     = Xamarin.Forms.AbsoluteLayoutFlags.XProportional,
                    }
                },
            };

            //Watch
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideDetail_TimeRecept);
            double width = mWatchView.BODY_WIDTH;
            double height = mWatchView.BODY_HEIGHT;
            // XProportional with X = 0.5 centres the watch across the width; its Y is an absolute
            // top computed from the shared centre.
            Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(mWatchView, Xamarin.Forms.AbsoluteLayoutFlags.XProportional);
            Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(mWatchView, new Xamarin.Forms.Rectangle(0.5, CalcWatchTopYpos(watch_center_y, height), width, height));

            //Labels
            mDetailLabels = new System.Collections.Generic.Dictionary<LabelId, Xamarin.Forms.View>();
        }

        /// <summary>
        /// Every view goes into the Detail layout, which must already be in mDetailLayouts. Calling
        /// this twice before LayoutLabels would hit duplicate keys in Dictionary.Add and throw.
        /// </summary>
        protected override void SetLabels()
        {
            //--------------------
            //Give item
            //--------------------
            {
                // Each balloon pairs a hold-duration title with an action detail, both end-aligned
                // so the text lines up on the right.
                GuideBalloonView balloonTimeAdjustment = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
                {
                    Title                   = EDIFICE.Resx.AppResources.guide_hold_0_5s_b,
                    TitleAutomationId       = "ATLabel_DetailView1Title",
                    TitleHorizontalOptions  = Xamarin.Forms.LayoutOptions.End,
                    Detail                  = EDIFICE.Resx.AppResources.guide_time_adjustment,
                    DetailAutomationId      = "ATLabel_DetailView1Detail",
                    DetailHorizontalOptions = Xamarin.Forms.LayoutOptions.End,
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(balloonTimeAdjustment);

                GuideBalloonView balloonConnect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
                {
                    Title                   = EDIFICE.Resx.AppResources.guide_hold_2s_d,
                    TitleAutomationId       = "ATLabel_DetailView2Title",
                    TitleHorizontalOptions  = Xamarin.Forms.LayoutOptions.End,
                    Detail                  = EDIFICE.Resx.AppResources.guide_connection,
                    DetailAutomationId      = "ATLabel_DetailView2Detail",
                    DetailHorizontalOptions = Xamarin.Forms.LayoutOptions.End,
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(balloonConnect);

                GuideBalloonView balloonPhoneFinder = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
                {
                    Title                   = EDIFICE.Resx.AppResources.guide_hold_4s,
                    TitleAutomationId       = "ATLabel_DetailView3Title",
                    TitleHorizontalOptions  = Xamarin.Forms.LayoutOptions.End,
                    Detail                  = EDIFICE.Resx.AppResources.guide_phone_finder,
                    DetailAutomationId      = "ATLabel_DetailView3Detail",
                    DetailHorizontalOptions = Xamarin.Forms.LayoutOptions.End,
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(balloonPhoneFinder);

                CASIO_UI_Kit.CasioLabel label = new CASIO_UI_Kit.CasioLabel()
                {
                    Text                     = EDIFICE.Resx.AppResources.guide_disconnect,
                    AutomationId             = "ATLabel_DetailLabel1",
                    Style                    = GuideStyle.GuideLabelStyle(),
                    HorizontalTextAlignment  = Xamarin.Forms.TextAlignment.End,
                };
                mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(label);

                // Views are stored by id because LayoutLabels places them in a different order
                // than they were created.
                mDetailLabels.Add(LabelId.BlnTimeAdjustment, balloonTimeAdjustment);
                mDetailLabels.Add(LabelId.BlnConnect,        balloonConnect);
                mDetailLabels.Add(LabelId.BlnPhoneFinder,    balloonPhoneFinder);
                mDetailLabels.Add(LabelId.LblDisconnect,     label);
            }
        }

        protected override void LayoutLabels()
        {
            IDependencyUtils dependency = Xamarin.Forms.DependencyService.Get<IDependencyUtils>();
            // Height 0 makes the helper return the watch centre line in screen coordinates, the
            // reference for every offset below.
            double watchY = CalcWatchTopYpos(WatchCenterY, 0);
            Xamarin.Forms.Point position;
            // Running bottom offset, lowered after each balloon is placed so the next one sits
            // above it.
            double labelOffsetBottom = LABEL_OFFSET_BOTTOM;


            //--------------------
            //Give item
            //--------------------
            {
                // The phone-finder balloon goes first because its measured height sets where the
                // connect balloon can start.
                GuideBalloonView balloonPhoneFinder = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnPhoneFinder);
                double balloonPhoneFinderWidth  = balloonPhoneFinder.GetWidth();
                double balloonPhoneFinderHeight = balloonPhoneFinder.GetHeight();

                // Placed at the full bottom offset of 191, to the right of the watch centre.
                position              = GuideCategoryPage.ToScreenPositonBottomRight(watchY, LABEL_OFFSET_RIGHT, labelOffsetBottom, balloonPhoneFinderWidth, balloonPhoneFinderHeight);
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(balloonPhoneFinder, Xamarin.Forms.AbsoluteLayoutFlags.None);
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(balloonPhoneFinder, new Xamarin.Forms.Rectangle(position.X, position.Y,
                                                                                                     Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));

                GuideBalloonView balloonConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnConnect);
                double balloonConnectWidth  = balloonConnect.GetWidth();
                double balloonConnectHeight = balloonConnect.GetHeight();

                // Moves the offset up by one balloon plus the gap. With every balloon 40 high, the
                // three balloons get offsets 191, 148 and 105.
                labelOffsetBottom    -= (BOX_BOX_SPACING + balloonPhoneFinderHeight);
                position              = GuideCategoryPage.ToScreenPositonBottomRight(watchY, LABEL_OFFSET_RIGHT, labelOffsetBottom, balloonConnectWidth, balloonConnectHeight);
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(balloonConnect, Xamarin.Forms.AbsoluteLayoutFlags.None);
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(balloonConnect, new Xamarin.Forms.Rectangle(position.X, position.Y,
                                                                                                     Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));

                // Placed last, so it ends up at the top of the stack and its offset depends on
                // both balloon heights measured before it.
                GuideBalloonView balloonTimeAdjustment = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnTimeAdjustment);
                double balloonTimeAdjustmentWidth  = balloonTimeAdjustment.GetWidth();
                double balloonTimeAdjustmentHeight = balloonTimeAdjustment.GetHeight();

                // Second reduction, this time by the connect balloon's height plus the gap.
                labelOffsetBottom    -= (BOX_BOX_SPACING + balloonConnectHeight);
                position              = GuideCategoryPage.ToScreenPositonBottomRight(watchY, LABEL_OFFSET_RIGHT, labelOffsetBottom, balloonTimeAdjustmentWidth, balloonTimeAdjustmentHeight);
                // None flags make the helper's X and Y absolute coordinates, the same as for the
                // other views.
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(balloonTimeAdjustment, Xamarin.Forms.AbsoluteLayoutFlags.None);
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(balloonTimeAdjustment, new Xamarin.Forms.Rectangle(position.X, position.Y,
                                                                                                     Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));

                CASIO_UI_Kit.CasioLabel labelDisconnect = (CASIO_UI_Kit.CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDisconnect);
                // The text label is measured with the dependency service at its own width, unlike
                // the balloons, which report their own size.
                double disconnectWidth                  = GuideCategoryPage.GetWidth(labelDisconnect);
                double disconnectHeight                 = dependency.GetHeight2(labelDisconnect, disconnectWidth);
                // Positioned with the top offset, on the opposite side of the centre line from the
                // balloon stack, and kept separate from it.
                position                              = GuideCategoryPage.ToScreenPositonTopRight(watchY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, disconnectWidth, disconnectHeight);
                Xamarin.Forms.AbsoluteLayout.SetLayoutFlags(labelDisconnect, Xamarin.Forms.AbsoluteLayoutFlags.None);
                Xamarin.Forms.AbsoluteLayout.SetLayoutBounds(labelDisconnect, new Xamarin.Forms.Rectangle(position.X, position.Y,
                                                                                                     Xamarin.Forms.AbsoluteLayout.AutoSize, Xamarin.Forms.AbsoluteLayout.AutoSize));
            }

            // Drops the view references once placed; SetLabels or LayoutLabels would fail if run
            // again on this instance.
            mDetailLabels = null;
        }
    }
}
