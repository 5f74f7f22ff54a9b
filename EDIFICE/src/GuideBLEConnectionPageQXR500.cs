/*
 * Builds the QXR500 Bluetooth connection guide page with a single Detail category. InitializeView
 * sets the background line image entry, the watch view and an empty mDetailLabels. SetLabels
 * creates the information text, two step labels with their watch-face images and two descriptions,
 * and records them by LabelId. LayoutLabels then places everything in an AbsoluteLayout around one
 * anchor, detailY, which lies 216 below the information text. The watch and line image are centred
 * vertically on detailY. Step rows are placed through GuideCategoryPage.ToScreenPositonTopLeft
 * from watch-local offsets. The calls must run in the order InitializeView, SetLabels,
 * LayoutLabels, because LayoutLabels clears mDetailLabels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using EDIFICE.Resx;
using static CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    internal class GuideBLEConnectionPageQXR500 : GuideSubPage
    {
        /// <summary>
        /// Keys under which SetLabels stores each created view so that LayoutLabels can fetch and
        /// place it.
        /// </summary>
        private enum LabelId
        {
            Detail_LblInformation,
            LblConnecting,
            ImgConnecting,
            LblDescription1,
            LblConnected,
            ImgConnected,
            LblDescription2,
        }

        // MARK: - Constant
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR500;
        /// <summary>
        /// Watch view size. Like the line image below, it is centred vertically on detailY through
        /// CalcWatchTopYpos.
        /// </summary>
        private const double WATCH_WIDTH = 274;
        private const double WATCH_HEIGHT = 480;
        private const double LINE_IMAGE_WIDTH = 290;
        private const double LINE_IMAGE_HEIGHT = 392;
        private const double LABEL_OFFSET_LEFT = 139;    // Description offset(in a wathc local coordinates)
        /// <summary>
        /// Watch-local vertical offset of the Connecting row. Each later row's offset is derived by
        /// subtracting the measured heights and spacings from it.
        /// </summary>
        private const double LABEL_OFFSET_TOP = 180;
        /// <summary>
        /// Gap between a step label's offset and the offset of its description.
        /// </summary>
        private const double LABEL_SPACING = 12;
        /// <summary>
        /// Extra gap between the first description and the Connected row.
        /// </summary>
        private const double BOX_BOX_SPACING = 16;

        protected override string ScreenNameForAnalytics => ScreenNameResources.guide_connection;

        /// <summary>
        /// Measures label heights through GetHeight2; LayoutLabels uses the results to compute
        /// positions.
        /// </summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        /// <summary>
        /// Filled by SetLabels, read by LayoutLabels and set to null at the end of LayoutLabels.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        // MARK: - Table

        private static readonly List<GuideCategoryPage.CateId> mCategories = new List<GuideCategoryPage.CateId>
        {
            GuideCategoryPage.CateId.Detail,
        };

        /// <summary>
        /// The page has only the Detail category.
        /// </summary>
        protected override List<GuideCategoryPage.CateId> Categories()
        {
            return mCategories;
        }

        protected override double DetailViewHeight()
        {
            // The detail area is the content area's height minus the status bar and navigation bar
            // heights.
            return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        protected override void InitializeView()
        {
            Title = AppResources.guide_connection;

            // Only sets the initial background position. With a 324 centre and a 392-high image,
            // ImagePosY is 324 - 196 = 128. LayoutLabels later sets the Detail background bounds
            // again from detailY.
            var watchCenterY = WatchCenterY;

            mGuideContent = new Dictionary<GuideCategoryPage.CateId, GuideCategoryPage.GuideContent>()
            {
                {
                    GuideCategoryPage.CateId.Detail, new GuideCategoryPage.GuideContent() {
                        CategoryName = "",
                        ImageSourceName = "qx_r500_guide_face_connect",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional,
                    }
                },
            };

            // Created here but sized and positioned only in LayoutLabels.
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideDetail_Connect);

            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// Fixed centre used only for the initial background entry in InitializeView.
        /// </summary>
        private double WatchCenterY => 324;

        /// <summary>
        /// Returns the top y that centres an element of height aHeight on aCenterY. For example,
        /// 324 and 392 give 128.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            return aCenterY - aHeight / 2;
        }

        protected override void SetLabels()
        {
            // Four guide strings joined with single and double line breaks, then passed through
            // ReplaceLineCode, form one information block at the top of the page.
            var detail0 = new CasioLabel {
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_when_the_bluetooth_mark_blinks_at_2second_intervals_it_means_that_the_connection_is_being_cut_off + "\n" 
                    + AppResources.guide_when_the_bluetooth_mark_blinks_at_1second_intervals_it_means_that_the_watch_is_preparing_to_connect + "\n\n"
                    + AppResources.guide_this_watch_cannot_be_connected_if_there_is_another_watch_displayed_in_the_app_screen + "\n\n"
                    + AppResources.guide_to_deliberately_cut_off_the_connection_turn_on_the_airplane_mode_of_the_watch),
                AutomationId = "ATLabel_DetailLabel0",
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            // Every view goes into the Detail layout here. Their positions are assigned later, in
            // LayoutLabels.
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detail0);

            var detail1 = new CasioLabel { Text = AppResources.guide_1_connecting };
            detail1.AutomationId = "ATLabel_DetailLabel11";
            detail1.Style = GuideStyle.GuideLabelStyle();
            detail1.HorizontalTextAlignment = TextAlignment.Start;
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detail1);

            // Watch-face image for the connecting step; LayoutLabels gives it a fixed 41×18 size.
            var detailImg1 = new CasioImage { Source = "qx_r500_guide_face_connect_cnct" };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detailImg1);

            var detail2 = new CasioLabel { Text = AppResources.guide_cnct_display_blinks_at_1second_intervals };
            detail2.AutomationId = "ATLabel_DetailLabel12";
            detail2.Style = GuideStyle.GuideLabelStyle();
            detail2.HorizontalTextAlignment = TextAlignment.Start;
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detail2);

            var detail3 = new CasioLabel { Text = AppResources.guide_2_connected };
            detail3.AutomationId = "ATLabel_DetailLabel21";
            detail3.Style = GuideStyle.GuideLabelStyle();
            detail3.HorizontalTextAlignment = TextAlignment.Start;
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detail3);

            // Watch-face image for the connected step; LayoutLabels gives it a fixed 73×18 size.
            var detailImg2 = new CasioImage { Source = "qx_r500_guide_face_connect_cnctok" };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detailImg2);

            var detail4 = new CasioLabel { Text = AppResources.guide_after_cnct_ok_is_displayed_the_display_returns_to_the_original_screen };
            detail4.AutomationId = "ATLabel_DetailLabel22";
            detail4.Style = GuideStyle.GuideLabelStyle();
            detail4.HorizontalTextAlignment = TextAlignment.Start;
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(detail4);

            // Dictionary.Add throws on a duplicate key, so each LabelId is stored once per fresh
            // dictionary.
            mDetailLabels.Add(LabelId.Detail_LblInformation, detail0);
            mDetailLabels.Add(LabelId.LblConnecting, detail1);
            mDetailLabels.Add(LabelId.ImgConnecting, detailImg1);
            mDetailLabels.Add(LabelId.LblDescription1, detail2);
            mDetailLabels.Add(LabelId.LblConnected, detail3);
            mDetailLabels.Add(LabelId.ImgConnected, detailImg2);
            mDetailLabels.Add(LabelId.LblDescription2, detail4);
        }

        protected override void LayoutLabels()
        {
            // Descriptions stretch to this right edge: their width is contentWidth - pos.X,
            // leaving a 15 margin.
            var contentWidth = App.Model.Navigation.ContentsArea.Width - 15;
            var detailWidth = App.Model.Navigation.ContentsArea.Width;

            // --------
            double detailY;
            {
                var view = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Detail_LblInformation);
                var pos = new Point(0, 35);
                // With WidthProportional, a width of 1 spans the whole layout, while the height
                // stays auto-sized.
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(pos.X, pos.Y,
                    1,
                    AbsoluteLayout.AutoSize));
                // The height is measured at the full content width so the anchor tracks the
                // wrapped text. A 100-high block gives detailY = 35 + 100 + 216 = 351.
                var informationHeight = mUtil.GetHeight2(view, detailWidth);
                detailY = 35 + informationHeight + 216;
            }

            // Watch

            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // Proportional x 0.5 centres the watch horizontally. Its top is detailY - 240, for
            // example 351 - 240 = 111.
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(
                0.5, CalcWatchTopYpos(detailY, WATCH_HEIGHT),
                WATCH_WIDTH, WATCH_HEIGHT));

            // Contents

            var lineImage = (CasioImage)mDetailBackground.GetValueOrDefault(GuideCategoryPage.CateId.Detail);
            AbsoluteLayout.SetLayoutFlags(lineImage, AbsoluteLayoutFlags.XProportional);
            // The line image is centred on the same anchor: its top is detailY - 196.
            AbsoluteLayout.SetLayoutBounds(lineImage, new Rectangle(
                        0.5, CalcWatchTopYpos(detailY, LINE_IMAGE_HEIGHT),
                        LINE_IMAGE_WIDTH, LINE_IMAGE_HEIGHT));

            // Connecting
            double connectingHeight;
            {
                var view = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblConnecting);
                var width = GuideCategoryPage.GetWidth(view);
                // Measured with -1 as the width argument; the same height drives the offsets of
                // the image and the description.
                connectingHeight = mUtil.GetHeight2(view, -1);
                // Converts the watch-local offsets (139, 180) into layout coordinates relative to
                // detailY.
                var pos = GuideCategoryPage.ToScreenPositonTopLeft(detailY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width, connectingHeight);
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(
                    pos.X, pos.Y,
                    AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            // Connecting -> Image
            {
                var view = mDetailLabels.GetValueOrDefault(LabelId.ImgConnecting);
                // The image has a fixed 41×18 size at local x 56. Its vertical offset shifts by
                // half the height difference from the label. A 24-high label gives 180 + (18 - 24)
                // / 2 = 177.
                var size = new Size(41, 18);
                var local = GuideCategoryPage.ToScreenPositonTopLeft(detailY, 56,
                    LABEL_OFFSET_TOP + (size.Height - connectingHeight) / 2,
                    size.Width, size.Height);

                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(
                    local.X,
                    local.Y,
                    size.Width, size.Height));
            }

            // Description
            double description1Height;
            {
                var view = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription1);
                // One unit is added to the measured width before measuring the height and
                // converting the position.
                var description1Width = GuideCategoryPage.GetWidth(view) + 1;
                description1Height = mUtil.GetHeight2(view, description1Width);
                // The offset drops by the Connecting height plus 12. With a 24-high label this
                // gives 180 - 24 - 12 = 144.
                var descriptionTop = LABEL_OFFSET_TOP - connectingHeight - LABEL_SPACING;

                var pos = GuideCategoryPage.ToScreenPositonTopLeft(detailY, LABEL_OFFSET_LEFT, descriptionTop, description1Width, description1Height);
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
                // The width runs to contentWidth so the text wraps before the right margin.
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(
                    pos.X, pos.Y,
                    contentWidth - pos.X, AbsoluteLayout.AutoSize));
            }

            // Connected
            double connectedHeight;
            double connectedTop;
            {
                var view = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblConnected);
                var width = GuideCategoryPage.GetWidth(view);
                connectedHeight = mUtil.GetHeight2(view, -1);
                // Continues the chain from the Connecting row. Heights of 24 and 40 give 180 - 24
                // - 12 - 40 - 16 = 88.
                connectedTop = LABEL_OFFSET_TOP - connectingHeight - LABEL_SPACING -
                    description1Height - BOX_BOX_SPACING;

                var pos = GuideCategoryPage.ToScreenPositonTopLeft(detailY, LABEL_OFFSET_LEFT, connectedTop, width, connectedHeight);
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(
                    pos.X, pos.Y,
                    AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            // Connected -> Image
            {
                var view = mDetailLabels.GetValueOrDefault(LabelId.ImgConnected);
                // Wider than the connecting image (73 vs 41), with the same half-height-difference
                // shift applied to connectedTop.
                var size = new Size(73, 18);
                var local = GuideCategoryPage.ToScreenPositonTopLeft(detailY, 56,
                    connectedTop + (size.Height - connectedHeight) / 2,
                    size.Width, size.Height);

                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(
                    local.X,
                    local.Y,
                    size.Width, size.Height));
            }

            // Description
            {
                var view = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription2);
                var description2Width = GuideCategoryPage.GetWidth(view) + 1;
                var description2Height = mUtil.GetHeight2(view, description2Width);
                // Follows the same rule as the first description, using the Connected row:
                // connectedTop - connectedHeight - 12.
                var descriptionTop = connectedTop - connectedHeight - LABEL_SPACING;

                var pos = GuideCategoryPage.ToScreenPositonTopLeft(detailY, LABEL_OFFSET_LEFT, descriptionTop, description2Width, description2Height);
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(view, new Rectangle(
                    pos.X, pos.Y,
                    contentWidth - pos.X, AbsoluteLayout.AutoSize));
            }

            // After this, the views are no longer reachable by LabelId. Layout cannot be redone
            // until the dictionary is rebuilt and refilled.
            mDetailLabels = null;
        }

        /// <summary>
        /// Shows an OK/Cancel alert and returns on Cancel. On OK, it opens the sender's Url with
        /// the platform's URI handler.
        /// </summary>
        private async void OpenSite_Clicked(object aSender, EventArgs aArg)
        {
            var msg = AppResources.display_dordario_site;
            var isOK = await DisplayAlert(null, msg, AppResources.ok, AppResources.cancel);
            if (!isOK)
            {
                return;
            }

            // The sender must be an OpenWebSiteButton, or the cast throws InvalidCastException.
            var button = (OpenWebSiteButton)aSender;
            Device.OpenUri(new Uri(button.Url));
        }
    }
}
