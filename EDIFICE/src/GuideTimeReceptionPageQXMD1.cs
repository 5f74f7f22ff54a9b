/*
 * Builds a QXMD1 guide page about time reception: a centred watch and line drawing, a tappable
 * balloon, a description and two step labels, placed in absolute layout coordinates anchored on
 * WatchCenterY. InitializeView sets the title, the guide content, the watch view and an empty
 * control dictionary. SetLabels creates the controls, adds them to the Detail layout and registers
 * them. LayoutLabels measures and places them, then discards the dictionary. Balloon and
 * step-label positions come from corner-based helpers measured from the watch's vertical centre,
 * and taps on the balloon area are handed to OnTapAction.
 */
using System;
using System.Collections.Generic;

using CasioEventLogger;
using AdobeAnalytics;
using CASIO_UI_Kit;
using static CASIO_Lib.WatchConstants;
using EDIFICE.Resx;

using Xamarin.Forms;

using WatchModel = CASIO_Lib.WatchConstants.WatchModel;

namespace EDIFICE
{
    class GuideTimeReceptionPageQXMD1 : GuideSubPage
    {

        // 時計サイズ、ベゼル表示時。
        private const double WATCH_WIDTH = 274;
        /// <summary>
        /// CalcWatchTopYpos subtracts half of 480, 240, from the centre to find the watch top. The
        /// 274 width is used unchanged with the centred x of 0.5.
        /// </summary>
        private const double WATCH_HEIGHT = 480;

        // 線画サイズ
        private const double LINE_IMAGE_WIDTH = 290; // 線画の幅
        /// <summary>
        /// A height of 422 centres the drawing vertically on WatchCenterY, with its top 211 above
        /// the anchor.
        /// </summary>
        private const double LINE_IMAGE_HEIGHT = 422; // 線画の高さ

        // ラベルの余白
        private const double LABEL_OFFSET_LEFT = 140;
        private const double LABEL_OFFSET_RIGHT = 140;
        /// <summary>
        /// Vertical distances from the watch's centre, passed with the horizontal offset of 140 to
        /// the corner helpers. The balloon uses 192, the connecting label 192 - 30 = 162, and the
        /// completed label 172.
        /// </summary>
        private const double LABEL_OFFSET_TOP = 172;
        private const double LABEL_OFFSET_BOTTOM = 192;

        private static readonly List<CateId> mCategories
            = new List<CateId>()
            {
                CateId.Detail
            };

        protected override string ScreenNameForAnalytics => ScreenNameResources.guide_connection;

        // 文言と画像コントロール
        private enum LabelId
        {
            BlnDisconnect,        // 吹き出し
            BlnDisconnectTapArea, // 吹き出しのタップ領域

            LblDescription,  // 説明
            LblConnecting,  // 接続中
            LblCompleted,   // 時刻取得完了
        }
        private Dictionary<LabelId, View> mDetailLabels;        // レイアウト用

        /// <summary>
        /// Vertical anchor recomputed from the current content height at each read; an area 800
        /// tall gives 480.
        /// </summary>
        private double WatchCenterY => (App.Model.Navigation.ContentsArea.Height * 0.6);

        // 時計の上端座標を取得（中央基準）
        // aHeight 時計サイズ（直線表示時は時計のサイズ。ベゼル表示時は、ガイド表示用に作ったベゼル含むビューのサイズ）
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Example: centre 480 with height 0 returns 480 less the bar heights, which
            // LayoutLabels uses as the watch's vertical centre. With height 480 it returns 240
            // less the bars, the watch top.
            return aCenterY - (aHeight / 2) - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        public GuideTimeReceptionPageQXMD1() : base() { }

        protected override List<CateId> Categories()
        {
            return mCategories;
        }

        // 詳細画面時の高さ（下部までの距離）
        protected override double DetailViewHeight()
        {
            // Top plus height is the watch bottom: 720 less the bar heights for centre 480.
            return CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT) + WATCH_HEIGHT;
        }

        /// <summary>
        /// 画面の生成
        /// </summary>
        protected override void InitializeView()
        {
            // タイトル
            Title = AppResources.guide_time_adjustment;

            // 線画
            // ガイドのデータを作成
            mGuideContent = new Dictionary<CateId, GuideContent>()
            {
                {
                    CateId.Detail, new GuideContent()
                    {
                        CategoryName = "",
                        ImageSourceName = "qx_md1_guide_timeset",
                        LayoutFlags = AbsoluteLayoutFlags.XProportional,
                        ImagePosX = 0.5,
                        ImagePosY = CalcWatchTopYpos(WatchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH, // 線画サイズ[Dp]
                        ImageHeight = LINE_IMAGE_HEIGHT
                    }
                }
            };

            // 時計画像の生成
            mWatchView = WatchView.Create(WatchModel.QXMD1, WatchView.WatchMode.GuideDetail_TimeRecept);

            // 時計画像の表示位置を設定
            var posY = CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT);
            // XProportional with x 0.5 centres the watch horizontally at any content width, while
            // y, width and height stay absolute.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mWatchView,
                    new Rectangle(0.5, posY, WATCH_WIDTH, WATCH_HEIGHT));

            // 文言と画像コントロール
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        ////////////////////////////////////
        /// ラベル系
        /// *** ufo header add
        ////////////////////////////////////

        /// <summary>
        /// ラベルを作って、AbsoluteLayoutに配置
        /// ＊座標は仮
        /// </summary>
        protected override void SetLabels()
        {
            // 吹き出し（説明＋ボタンへのリンク）
            // ボタンは固定なので、position="TopRight"
            GuideBalloonView balloonDisconnectLeft = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkBack)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DetailView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,

                Detail = AppResources.guide_disconnect,
                DetailAutomationId = "ATLabel_DetailView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            (mDetailLayouts[CateId.Detail].Children).Add(balloonDisconnectLeft);

            // タップ領域
            CasioCompoundControl tapArea = new CasioCompoundControl()
            {
                AutomationId = "ATControl_Detail1",
            };
            // Clicks go through View1TapArea_Clicked. The tap area is added after the balloon, so
            // it is the later child in the layout.
            tapArea.Clicked += View1TapArea_Clicked;
            (mDetailLayouts[CateId.Detail].Children).Add(tapArea);

            // ラベル
            var detailLabel1 = (new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel1",
                // *** aw header modify
                Text = GshockAppPage.ReplaceLineCode(AppResources.guide_time_is_obtained_from_the_smartphone),
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            });
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel1);

            // ラベル
            var detailLabel2 = (new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel2",
                // *** aw header modify
                Text = AppResources.guide_1_connecting,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            });
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel2);

            // ラベル
            var detailLabel3 = (new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel3",
                // *** aw header modify
                Text = AppResources.guide_2_time_obtained,
                Style = GuideStyle.GuideLabelStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            });
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel3);

            // Each key is added once. LayoutLabels reads the entries back with GetValueOrDefault
            // and casts them to their concrete control types.
            mDetailLabels.Add(LabelId.BlnDisconnect, balloonDisconnectLeft);
            mDetailLabels.Add(LabelId.BlnDisconnectTapArea, tapArea);

            mDetailLabels.Add(LabelId.LblDescription, detailLabel1);
            mDetailLabels.Add(LabelId.LblConnecting, detailLabel2);
            mDetailLabels.Add(LabelId.LblCompleted, detailLabel3);
        }

        /// <summary>
        /// ラベルの配置
        /// *** ufo footer modify
        /// </summary>
        protected override void LayoutLabels()
        {
            // プラットフォームごとの制御
            IDependencyUtils depUtils = DependencyService.Get<IDependencyUtils>();

            ///
            /// 吹き出し類をおいていく。最初に時計の上端左端に対して、5ドットごとに置いいて仮に目視できるような位置にしておく
            Point pos;

            ///
            /// 吹出し配置
            ///

            // 時計
            GuideBalloonView detailBalloon1 = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnDisconnect);

            double posX;
            double posY;
            double height = 0.0;

            // 時計 0を基準とした位置　Y軸
            double posOriginY = CalcWatchTopYpos(WatchCenterY, 0.0);

            ///
            /// 左
            ///
            double width1 = detailBalloon1.GetWidth();
            // The balloon's own width and height are read before it is placed, and the same pair
            // later sizes the tap area.
            height = detailBalloon1.GetHeight();
            // The bottom-right helper gets the centre anchor, offsets 140 and 192, and the
            // measured balloon size, so the point depends on the balloon's dimensions.
            pos = ToScreenPositonBottomRight(posOriginY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, width1, height);
            posX = pos.X;
            posY = pos.Y;

            // A. ラベル, B ボタンへの線と文字 短く押すと切断できます
            AbsoluteLayout.SetLayoutFlags(detailBalloon1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailBalloon1,
                    new Rectangle(posX, posY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // タップ領域
            View tapArea = (View)mDetailLabels.GetValueOrDefault(LabelId.BlnDisconnectTapArea);
            AbsoluteLayout.SetLayoutFlags(tapArea, AbsoluteLayoutFlags.None);
            // Unlike the balloon's AutoSize, the tap area gets the explicit measured width and
            // height, so both share one rectangle.
            AbsoluteLayout.SetLayoutBounds(tapArea, new Rectangle(posX, posY, width1, height));

            ///
            /// 説明文
            ///
            CasioLabel detailLabel1 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription);

            // Width 1 with WidthProportional spans the full layout width at an absolute y of 45.
            AbsoluteLayout.SetLayoutFlags(detailLabel1, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(detailLabel1,
                new Rectangle(0, 45, 1, AbsoluteLayout.AutoSize));

            ///
            /// 最下部1のラベル 接続中
            ///
            CasioLabel detailLabel2 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblConnecting);

            // Three units of padding are added to the measured width before the platform service
            // is asked for the height at that width. Both values then go to the bottom-left
            // helper.
            double width4 = GetWidth(detailLabel2) + 3;//デザインの余白を入れる。
            double height4 = depUtils.GetHeight2(detailLabel2, width4);
            pos = ToScreenPositonBottomLeft(posOriginY, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM - 30, width4, height4);

            AbsoluteLayout.SetLayoutFlags(detailLabel2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailLabel2,
                    new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));


            ///
            /// 最下部2のラベル 時刻取得完了
            ///
            CasioLabel detailLabel3 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblCompleted);

            // The completed label uses its unpadded width, and the top-based helper at offset 172
            // rather than the bottom-based one used above.
            double width5 = GetWidth(detailLabel3);
            double height5 = depUtils.GetHeight2(detailLabel3, width5);
            pos = ToScreenPositonTopLeft(posOriginY, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, width5, height5);

            AbsoluteLayout.SetLayoutFlags(detailLabel3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailLabel3,
                    new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // The dictionary is discarded after layout; running SetLabels again needs
            // InitializeView to recreate it.
            mDetailLabels = null;
        }

        /// <summary>
        /// 線画への直線タップ処理
        /// </summary>
        private void View1TapArea_Clicked(object aSender, EventArgs aArg)
        {
            // The sender is cast to CasioCompoundControl, which matches the tap area wired in
            // SetLabels, and null is passed as OnTapAction's second argument.
            OnTapAction((CasioCompoundControl)aSender, null);
        }
    }
}
