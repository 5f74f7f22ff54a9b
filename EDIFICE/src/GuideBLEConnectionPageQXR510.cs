/*
 * Shows the QXR510 connection guide as a single Detail category. InitializeView sets the title,
 * the line-drawing entry and the watch view, and creates an empty label dictionary. SetLabels
 * builds the explanatory labels and two illustrations and records them in that dictionary.
 * LayoutLabels reads them back and places each one with AbsoluteLayout bounds. Every vertical
 * position hangs off one anchor, zeroYPos, which comes from the height of the top information
 * label, and the calls must run in that order because LayoutLabels clears the dictionary at the
 * end.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// BLE接続ガイド QXR510向け
    /// </summary>
    class GuideBLEConnectionPageQXR510 : GuideSubPage
    {
        const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR510;

        /// <summary>
        /// Categories returns only Detail, so mGuideContent, mDetailLayouts and mDetailBackground
        /// are used here only with that key.
        /// </summary>
        private static readonly List<GuideCategoryPage.CateId> mCategories = new List<GuideCategoryPage.CateId>
        {
            GuideCategoryPage.CateId.Detail
        };

        /// <summary>
        /// Resolved once per page and used in LayoutLabels to measure label heights.
        /// </summary>
        private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

        // guide詳細のラベルのインデックス
        enum LabelId
        {
            /// <summary>
            /// These are the keys for mDetailLabels, one for each view that SetLabels adds.
            /// </summary>
            Detail_LblInformation,
            LblConnecting,
            ImgConnecting,
            LblDescription1,
            LblConnected,
            ImgConnected,
            LblDescription2,
        }

        /// <summary>
        /// Filled by SetLabels, read by LayoutLabels, then set to null at the end of LayoutLabels.
        /// </summary>
        private Dictionary<LabelId, View> mDetailLabels;

        // 線画
        private const double LINE_IMAGE_WIDTH = 290;
        /// <summary>
        /// Size of the line drawing; its height is also used with CalcWatchTopYpos to center it
        /// vertically.
        /// </summary>
        private const double LINE_IMAGE_HEIGHT = 400;

        // 説明文表示位置
        private const double LABEL_OFFSET_LEFT = 139;       // 左から139pix
        /// <summary>
        /// These offsets are passed with zeroYPos to GuideCategoryPage.ToScreenPositonTopLeft.
        /// LABEL_OFFSET_TOP is the offset of the first step label, and each later label gets a
        /// smaller offset.
        /// </summary>
        private const double LABEL_OFFSET_TOP = 180;        // 上画像の下に180pix
        private const double LABEL_SPACING = 12;            // ラベル間12pix

        // 追加画像表示位置
        private const double BOX_BOX_SPACING = 16;           // 四角と四角の間16pix

        protected override string ScreenNameForAnalytics => EDIFICE.Resx.ScreenNameResources.guide_connection;

        public GuideBLEConnectionPageQXR510() : base() { }

        // 画面に表示するガイド画像を返す
        protected override List<GuideCategoryPage.CateId> Categories()
        {
            return mCategories;
        }

        // 各カテゴリの背景画像と合わせる
        protected override double DetailViewHeight()
        {
            // Content area height minus the status bar and navigation bar heights; for example,
            // 700 - 20 - 44 = 636.
            return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        /// <summary>
        /// Fixed center used only for the image entry in InitializeView; LayoutLabels computes its
        /// own center, zeroYPos.
        /// </summary>
        private double WatchCenterY => 324;
        /// <summary>
        /// Returns the top edge of an item of height aHeight centered on aCenterY: center 324 and
        /// height 400 give 324 - 200 = 124.
        /// </summary>
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            return aCenterY - aHeight / 2;
        }

        // 機能リストを初期化
        protected override void InitializeView()
        {
            Title = EDIFICE.Resx.AppResources.guide_connection;

            // 線画の中央
            double centerY = WatchCenterY;

            // 画面に表示するガイド画像を返す
            mGuideContent = new Dictionary<GuideCategoryPage.CateId, GuideCategoryPage.GuideContent>
             {                // 選択肢
                 {
                     GuideCategoryPage.CateId.Detail,
                     new GuideCategoryPage.GuideContent
                     {
                         CategoryName = "",
                         ImageSourceName = "qx_r510_guide_face_connect",
                         ImagePosX = 0.5,                // 中央
                         ImagePosY = CalcWatchTopYpos(centerY,
                                                      LINE_IMAGE_HEIGHT), // 中央より指定量上
                         ImageWidth = LINE_IMAGE_WIDTH,
                         ImageHeight = LINE_IMAGE_HEIGHT,
                         LayoutFlags = AbsoluteLayoutFlags.XProportional,      // 横中央基準
                     }
                 }
             };

            // The watch view is positioned in LayoutLabels using its BODY_WIDTH and BODY_HEIGHT.
            mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideDetail_Connect);

            // guide詳細画面のガイド文を格納する
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        // 説明文ラベルを生成
        protected override void SetLabels()
        {
            // 概要説明 
            var lbl_information = new CasioLabel
            {
                Text = GshockAppPage.ReplaceLineCode(EDIFICE.Resx.AppResources.guide_when_the_bluetooth_mark_blinks_at_2second_intervals_it_means_that_the_connection_is_being_cut_off + "\n" +
                                                     EDIFICE.Resx.AppResources.guide_when_the_bluetooth_mark_blinks_at_1second_intervals_it_means_that_the_watch_is_preparing_to_connect + "\n\n" +
                                                     EDIFICE.Resx.AppResources.guide_this_watch_cannot_be_connected_if_there_is_another_watch_displayed_in_the_app_screen + "\n\n" +
                                                     EDIFICE.Resx.AppResources.guide_to_deliberately_cut_off_the_connection_turn_on_the_airplane_mode_of_the_watch),
                AutomationId = "ATLabel_DetailLabel0",
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            // Every view built here goes into the Detail layout; LayoutLabels later gives each one
            // its bounds.
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(lbl_information);

            // top and bottom are reused for the second step's texts further down.
            string top = EDIFICE.Resx.AppResources.guide_1_connecting;
            var lbl_connecting = new CasioLabel { Text = top, AutomationId = "ATLabel_DetailLabel11", Style = GuideStyle.GuideLabelStyle(), HorizontalTextAlignment = TextAlignment.Start, };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(lbl_connecting);
            var img_connecting = new CasioImage { Source = "qx_r500_guide_face_connect_cnct" };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(img_connecting);
            string bottom = EDIFICE.Resx.AppResources.guide_cnct_display_blinks_at_1second_intervals;
            var lbl_connecting_guide = new CasioLabel { Text = bottom, AutomationId = "ATLabel_DetailLabel12", Style = GuideStyle.GuideLabelStyle(), HorizontalTextAlignment = TextAlignment.Start };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(lbl_connecting_guide);

            top = EDIFICE.Resx.AppResources.guide_2_connected;
            var lbl_connected = new CasioLabel { Text = top, AutomationId = "ATLabel_DetailLabel21", Style = GuideStyle.GuideLabelStyle(), HorizontalTextAlignment = TextAlignment.Start, };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(lbl_connected);
            var img_connected = new CasioImage { Source = "qx_r500_guide_face_connect_cnctok" };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(img_connected);
            bottom = EDIFICE.Resx.AppResources.guide_after_cnct_ok_is_displayed_the_display_returns_to_the_original_screen;
            var lbl_connected_guide = new CasioLabel { Text = bottom, AutomationId = "ATLabel_DetailLabel22", Style = GuideStyle.GuideLabelStyle(), HorizontalTextAlignment = TextAlignment.Start };
            mDetailLayouts[GuideCategoryPage.CateId.Detail].Children.Add(lbl_connected_guide);

            // Dictionary.Add throws on a duplicate key, so SetLabels can run only once for each
            // dictionary that InitializeView creates.
            mDetailLabels.Add(LabelId.Detail_LblInformation, lbl_information);
            mDetailLabels.Add(LabelId.LblConnecting, lbl_connecting);
            mDetailLabels.Add(LabelId.ImgConnecting, img_connecting);
            mDetailLabels.Add(LabelId.LblDescription1, lbl_connecting_guide);
            mDetailLabels.Add(LabelId.LblConnected, lbl_connected);
            mDetailLabels.Add(LabelId.ImgConnected, img_connected);
            mDetailLabels.Add(LabelId.LblDescription2, lbl_connected_guide);
        }
        protected override void LayoutLabels()
        {
            // Right limit for the two description labels, 15 short of the content width; their
            // widths become designWidth - pos.X.
            double designWidth = App.Model.Navigation.ContentsArea.Width - 15;

            // 時計のサイズに依存する寸法の読み出し
            var bodyWidth = mWatchView.BODY_WIDTH;
            var bodyHeight = mWatchView.BODY_HEIGHT;
            double widthAreaGuideDetail = App.Model.Navigation.ContentsArea.Width;

            // 文字列(上)の位置決め
            var labelTop = mDetailLabels.GetValueOrDefault(LabelId.Detail_LblInformation) as CasioLabel;
            Point pos = new Point(0, 35);
            AbsoluteLayout.SetLayoutFlags(labelTop, AbsoluteLayoutFlags.WidthProportional);
            // Width 1 with WidthProportional makes the top label span the full layout width at y =
            // 35, with automatic height.
            AbsoluteLayout.SetLayoutBounds(labelTop,
                                            new Rectangle(pos.X, pos.Y,
                                                          1, AbsoluteLayout.AutoSize));

            // 線画直前 = 上の文字列の先頭 + 文字列の高さ + 線画絵の相対位置
            double zeroYPos = 35 + mUtil.GetHeight2(labelTop, widthAreaGuideDetail) + 234;

            // 線画背景の設置
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // Centered horizontally by XProportional with 0.5, and vertically on zeroYPos.
            AbsoluteLayout.SetLayoutBounds(mWatchView,
                                            new Rectangle(0.5, CalcWatchTopYpos(zeroYPos, bodyHeight),
                                                          bodyWidth, bodyHeight));

            // 線画の設置
            var lineView = mDetailBackground.GetValueOrDefault(GuideCategoryPage.CateId.Detail) as CasioImage;
            AbsoluteLayout.SetLayoutFlags(lineView, AbsoluteLayoutFlags.XProportional);
            // Uses the same center point as the watch view, so the drawing and the watch body
            // share a midpoint.
            AbsoluteLayout.SetLayoutBounds(lineView,
                                            new Rectangle(0.5, CalcWatchTopYpos(zeroYPos, LINE_IMAGE_HEIGHT),
                                                          LINE_IMAGE_WIDTH, LINE_IMAGE_HEIGHT));
            ////////////////////////////////////////////////////////////////////////
            // 説明文

            // 接続しています
            var label11 = mDetailLabels.GetValueOrDefault(LabelId.LblConnecting) as CasioLabel;

            // ラベル本体の幅
            var widthLabel11 = GuideCategoryPage.GetWidth(label11);
            var heightLabel11 = mUtil.GetHeight2(label11, -1);    // 保険 幅指定での高さ調整をやめる
            // Converts the offsets, taken relative to zeroYPos, into the label's top-left point;
            // the bounds below keep width and height at AutoSize.
            pos = GuideCategoryPage.ToScreenPositonTopLeft(
                        zeroYPos,
                        LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP,
                        widthLabel11, heightLabel11);
            AbsoluteLayout.SetLayoutFlags(label11, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(label11,
                                          new Rectangle(pos.X, pos.Y,
                                                        AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 追加イラスト
            var image = mDetailLabels.GetValueOrDefault(LabelId.ImgConnecting);
            double imageWidth = 41;     // クロップ後のサイズ
            double imageHeight = 18;
            // The image sits at left offset 56. Its vertical offset adds half the height
            // difference to LABEL_OFFSET_TOP: with a 14-high label, 180 + (18 - 14) / 2 = 182.
            pos = GuideCategoryPage.ToScreenPositonTopLeft(
                        zeroYPos,
                        56, LABEL_OFFSET_TOP + (imageHeight - heightLabel11) / 2,
                        imageWidth, imageHeight);
            AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(image,
                                          new Rectangle(pos.X, pos.Y,
                                                        imageWidth, imageHeight));

            // 1秒間隔で点滅する。
            var label12 = mDetailLabels.GetValueOrDefault(LabelId.LblDescription1) as CasioLabel;
            var widthLabel12 = GuideCategoryPage.GetWidth(label12) + 1;    // 1pix余分に広げておかないと末尾の文字が事実上消えてしまう。
            var heightLabel12 = mUtil.GetHeight2(label12, widthLabel12);
            // The next offset in the stack subtracts the first label's height and the spacing: 180
            // - 14 - 12 = 154.
            var bottom = LABEL_OFFSET_TOP - heightLabel11 - LABEL_SPACING;
            pos = GuideCategoryPage.ToScreenPositonTopLeft(
                        zeroYPos,
                        LABEL_OFFSET_LEFT, bottom,
                        widthLabel12, heightLabel12);
            AbsoluteLayout.SetLayoutFlags(label12, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(label12,
                                          new Rectangle(pos.X, pos.Y,
                                                        designWidth - pos.X, AbsoluteLayout.AutoSize));

            // 接続しました 
            var label21 = mDetailLabels.GetValueOrDefault(LabelId.LblConnected) as CasioLabel;

            // ラベル本体の幅
            var widthLabel21 = GuideCategoryPage.GetWidth(label21);
            var heightLabel21 = mUtil.GetHeight2(label21, -1);    // 保険 幅指定での高さ調整をやめる
            // Continues the stack, with BOX_BOX_SPACING between the two steps: with heightLabel12
            // = 32, 154 - 32 - 16 = 106.
            bottom = LABEL_OFFSET_TOP - heightLabel11 - LABEL_SPACING - heightLabel12 - BOX_BOX_SPACING;
            pos = GuideCategoryPage.ToScreenPositonTopLeft(
                        zeroYPos,
                        LABEL_OFFSET_LEFT, bottom,
                        widthLabel21, heightLabel21);
            AbsoluteLayout.SetLayoutFlags(label21, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(label21,
                                          new Rectangle(pos.X, pos.Y,
                                                        AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // 追加イラスト
            image = mDetailLabels.GetValueOrDefault(LabelId.ImgConnected);
            imageWidth = 73;
            imageHeight = 18;
            // Same half-height adjustment as the first image, but based on bottom and
            // heightLabel21, with a 73-wide image.
            pos = GuideCategoryPage.ToScreenPositonTopLeft(
                        zeroYPos,
                        56, bottom + (imageHeight - heightLabel21) / 2,
                        imageWidth, imageHeight);
            AbsoluteLayout.SetLayoutFlags(image, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(image,
                                          new Rectangle(pos.X, pos.Y,
                                                        imageWidth, imageHeight));

            // 接続完了を確認した場合、次の画面が表示されます。
            var label22 = mDetailLabels.GetValueOrDefault(LabelId.LblDescription2) as CasioLabel;
            var widthLabel22 = GuideCategoryPage.GetWidth(label22) + 1;    // 1pix余分に広げておかないと末尾の文字が事実上消えてしまう。
            var heightLabel22 = mUtil.GetHeight2(label22, widthLabel22);
            // Last offset in the stack: with heightLabel21 = 14, 106 - 14 - 12 = 80.
            bottom = LABEL_OFFSET_TOP - heightLabel11 - LABEL_SPACING - heightLabel12 - BOX_BOX_SPACING - heightLabel21 - LABEL_SPACING;
            pos = GuideCategoryPage.ToScreenPositonTopLeft(
                        zeroYPos,
                        LABEL_OFFSET_LEFT, bottom,
                        widthLabel22, heightLabel22);
            AbsoluteLayout.SetLayoutFlags(label22, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(label22,
                                          new Rectangle(pos.X, pos.Y,
                                                        designWidth - pos.X, AbsoluteLayout.AutoSize));

            // After this, InitializeView and SetLabels must fill the dictionary again before
            // LayoutLabels can run a second time.
            mDetailLabels = null;
        }

        // サイトリンクボタンクリック時
        private async void OpenSite_Clicked(Object aSender, EventArgs aArg)
        {
            // Asks for confirmation first; choosing Cancel returns without opening anything.
            bool isOK = await DisplayAlert(null, EDIFICE.Resx.AppResources.display_dordario_site, EDIFICE.Resx.AppResources.ok, EDIFICE.Resx.AppResources.cancel);
            if (!isOK)
            {
                return;
            }
            // aSender must be an OpenWebSiteButton or the cast throws; its Url is handed to
            // Device.OpenUri.
            OpenWebSiteButton button = (OpenWebSiteButton)aSender;
            Device.OpenUri(new Uri(button.Url));
        }


    }
}
