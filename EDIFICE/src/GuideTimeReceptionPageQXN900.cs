/*
 * Shows a one-category guide page in which a watch image and a line image are both centred on the
 * same point, with five annotations placed around that centre: two balloons, two status images and
 * a disconnect label. InitializeView creates the mDetailLabels dictionary, SetLabels fills it with
 * the five views, and LayoutLabels reads them back and then clears it. That shared dictionary
 * forces the order InitializeView, then SetLabels, then LayoutLabels. Every vertical position
 * comes from WatchCenterY through CalcWatchTopYpos.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using CASIO_UI_Kit;
using EDIFICE.Resx;

namespace EDIFICE
{
    class GuideTimeReceptionPageQXN900 : GuideSubPage
    {
        protected override string ScreenNameForAnalytics { get { return ScreenNameResources.guide_connection; } }

        #region 定数定義
        private const double WATCH_WIDTH = 274;
        private const double WATCH_HEIGHT = 480;

        private const double LINE_IMAGE_WIDTH = 290;
        private const double LINE_IMAGE_HEIGHT = 382;

        private const double LABEL_OFFSET_LEFT = 145;
        private const double LABEL_OFFSET_RIGHT = 140;
        private const double LABEL_OFFSET_TOP = 134;
        private const double LABEL_OFFSET_BOTTOM = 197;
        #endregion

        /// <summary>
        /// One static list shared by all instances. Categories returns this same object, so a
        /// change made through it is seen by every page of this type.
        /// </summary>
        private static readonly List<CateId> mCategories = new List<CateId>()
        {
            CateId.Detail
        };

        private Dictionary<LabelId, View> mDetailLabels;

        /// <summary>
        /// Recomputed on each read from the current content area top, so the value follows any
        /// later change to that area.
        /// </summary>
        private double WatchCenterY => App.Model.Navigation.ContentsArea.Top + 191;

        /// <summary>
        /// Keys under which SetLabels stores each annotation view so that LayoutLabels can fetch it
        /// back by role.
        /// </summary>
        private enum LabelId
        {
            BlnTimeAdjustment,
            ImgTimeAdjustment,
            BlnConnect,
            ImgConnect,
            LblDisconnect
        }

        /// <summary>
        /// Returns the top edge of an item of height aHeight centred on aCenterY, moved down by the
        /// status bar. For example, a centre of 300 and a height of 480 give 300 - 240 = 60, plus
        /// the status bar height.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            return (aCenterY - aHeight / 2) + CasioViewConstants.STATUS_BAR_HEIGHT;
        }

        public GuideTimeReceptionPageQXN900()
        {
        }

        protected override List<CateId> Categories()
        {
            return mCategories;
        }

        /// <summary>
        /// Adds the full watch height to the top of the shorter line image, not to the watch's own
        /// top. The line image top is 49 points lower than the watch top, since (480 - 382) / 2 =
        /// 49.
        /// </summary>
        protected override double DetailViewHeight()
        {
            return CalcWatchTopYpos(WatchCenterY, LINE_IMAGE_HEIGHT) + WATCH_HEIGHT;
        }

        protected override void InitializeView()
        {
            //common
            this.ExpandContentToNavigationBar = true;
            this.Title = AppResources.guide_time_adjustment_connection;
            mGuideContent = new Dictionary<CateId, GuideContent>()
            {
                { CateId.Detail, new GuideContent() {
                        CategoryName = "",//タイトル無し
                        ImageSourceName = "qx_n900_guide_face_connect",
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(WatchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,
                        ImageHeight = LINE_IMAGE_HEIGHT,
                        LayoutFlags = AbsoluteLayoutFlags.XProportional
                    }
                }
            };

            //watch
            mWatchView = WatchView.Create(CASIO_Lib.WatchConstants.WatchModel.QXN900, WatchView.WatchMode.GuideDetail_TimeRecept);
            // Uses the same centre as the line image in InitializeView, so the two images stay
            // concentric. Changing WATCH_HEIGHT or LINE_IMAGE_HEIGHT moves each top by half the
            // change.
            double watchViewY = CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT);
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            //中央にはX方向のオフセットの適用はしない仕様
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, watchViewY, WATCH_WIDTH, WATCH_HEIGHT));

            //labels
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        /// <summary>
        /// Each view is added to the Detail layout and also registered under its LabelId, so
        /// mDetailLayouts[CateId.Detail] and mDetailLabels must both exist before this runs.
        /// </summary>
        protected override void SetLabels()
        {
            //時報あわせ
            GuideBalloonView balloon0 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DetailView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_time_adjustment,
                DetailAutomationId = "ATLabel_DetailView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloon0);
            //時報あわせが成功したことを示す画像
            var image0 = new CasioImage() { Source = "qx_n900_guide_connect_setok" };
            mDetailLayouts[CateId.Detail].Children.Add(image0);
            //通信中
            GuideBalloonView balloon1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_hold_1_5s,
                TitleAutomationId = "ATLabel_DetailView2Title",
                TitleHorizontalOptions = LayoutOptions.Start,
                Detail = AppResources.guide_connection,
                DetailAutomationId = "ATLabel_DetailView2Detail",
                DetailHorizontalOptions = LayoutOptions.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(balloon1);
            //通信中を示す画像
            var image1 = new CasioImage() { Source = "qx_n900_guide_connect_connect" };
            mDetailLayouts[CateId.Detail].Children.Add(image1);
            //切断中ラベル
            var label = new CasioLabel()
            {
                Text = AppResources.guide_disconnect,
                AutomationId = "ATLabel_DetailLabel1",
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start
            };
            mDetailLayouts[CateId.Detail].Children.Add(label);

            // Dictionary.Add throws on a duplicate key. If mDetailLabels is null, as it is after
            // LayoutLabels, this call fails. A second SetLabels therefore needs a fresh dictionary
            // from InitializeView.
            mDetailLabels.Add(LabelId.BlnTimeAdjustment, balloon0);
            mDetailLabels.Add(LabelId.ImgTimeAdjustment, image0);
            mDetailLabels.Add(LabelId.BlnConnect, balloon1);
            mDetailLabels.Add(LabelId.ImgConnect, image1);
            mDetailLabels.Add(LabelId.LblDisconnect, label);
        }

        protected override void LayoutLabels()
        {
            var dependencyService = DependencyService.Get<IDependencyUtils>();
            // With a height of 0 the result is the watch centre plus the status bar, so every
            // offset below is measured from the watch centre, not from a top edge.
            double watchTopY = CalcWatchTopYpos(WatchCenterY, 0);
            Point viewPos;

            // 時報あわせ
            var balloon0 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnTimeAdjustment);
            var viewWidth0 = 84.0; //幅を固定しないと改行しない
            balloon0.SetWidth(viewWidth0);
            // The height is read after SetWidth so that it reflects the text wrapped at 84 points.
            var height = balloon0.GetHeight();
            // The balloon's own height is added to the bottom offset, the same pattern the images
            // below use with 160 + viewHeight.
            viewPos = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM + height, viewWidth0, height);
            AbsoluteLayout.SetLayoutFlags(balloon0, AbsoluteLayoutFlags.None);
            // AutoSize leaves the balloon's size to its content. With flags set to None, only the
            // absolute X and Y from viewPos are used.
            AbsoluteLayout.SetLayoutBounds(balloon0, new Rectangle(viewPos.X, viewPos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 時報あわせが成功したことを示す画像
            var image0 = mDetailLabels.GetValueOrDefault(LabelId.ImgTimeAdjustment);
            var viewWidth = 122.0;
            var viewHeight = 90.0;
            viewPos = ToScreenPositonBottomLeft(watchTopY, 0, 160 + viewHeight, viewWidth, viewHeight);
            AbsoluteLayout.SetLayoutFlags(image0, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(image0, new Rectangle(0.5, viewPos.Y, viewWidth, viewHeight));

            // 通信中
            var balloon1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnConnect);
            var viewWidth1 = 84.0; //幅を固定しないと改行しない
            balloon1.SetWidth(viewWidth1);
            var height1 = balloon1.GetHeight();
            // Here the bottom offset is LINE_IMAGE_WIDTH (290) plus the balloon height, not
            // LABEL_OFFSET_BOTTOM as for the first balloon.
            viewPos = ToScreenPositonBottomLeft(watchTopY, LABEL_OFFSET_LEFT, LINE_IMAGE_WIDTH + height1, viewWidth1, height1);
            AbsoluteLayout.SetLayoutFlags(balloon1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloon1, new Rectangle(viewPos.X, viewPos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            // 通信中を示す画像
            var image1 = mDetailLabels.GetValueOrDefault(LabelId.ImgConnect);
            viewWidth = 122;
            viewHeight = 90;
            // Gives 160 + 90 + 3 + 90 = 343, which is one image height plus a 3-point gap beyond
            // the first image's 250.
            viewPos = ToScreenPositonBottomLeft(watchTopY, 0, 160 + viewHeight + 3 + viewHeight, viewWidth, viewHeight);
            AbsoluteLayout.SetLayoutFlags(image1, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(image1, new Rectangle(0.5, viewPos.Y, viewWidth, viewHeight));
            // 切断中ラベル
            var label = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDisconnect);
            viewWidth = GetWidth(label);
            // Measured at the width from GetWidth, so the wrapped height matches the width the
            // label is laid out with.
            var labelHeight = dependencyService.GetHeight2(label, viewWidth);
            viewPos = ToScreenPositonTopRight(watchTopY, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, viewWidth, labelHeight);
            AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(label, new Rectangle(viewPos.X, viewPos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // From here mDetailLabels is null. Neither SetLabels nor LayoutLabels can run again
            // until InitializeView builds a new dictionary.
            mDetailLabels = null;
        }
    }
}
