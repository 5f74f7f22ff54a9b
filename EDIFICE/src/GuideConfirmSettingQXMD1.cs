/*
 * Builds a QXMD1 guide page showing the watch beside a line drawing, with a balloon, three short
 * labels, a description and a second drawing, all placed in absolute layout coordinates. Every
 * position is derived from one vertical anchor, WatchCenterY. InitializeView sets the title, the
 * guide content, the watch view and an empty control dictionary. SetLabels creates each control,
 * adds it to the Detail layout and registers it in that dictionary. LayoutLabels then looks each
 * control up to assign its bounds and drops the dictionary, so the three overrides must run in
 * that order.
 */
using System.Collections.Generic;

using CASIO_UI_Kit;
using static CASIO_Lib.WatchConstants;
using AdobeAnalytics;
using EDIFICE.Resx;

using Xamarin.Forms;

using WatchModel = CASIO_Lib.WatchConstants.WatchModel;

namespace EDIFICE
{
    ////////////////////
    /// 機能ガイド QXMD1の設定確認
    ////////////////////
    class GuideConfirmSettingQXMD1 : GuideSubPage
    {
        // 時計サイズ、ベゼル表示時。
        private const double WATCH_WIDTH = 274;
        /// <summary>
        /// The watch view is 274 by 480, so CalcWatchTopYpos subtracts half its height, 240, from
        /// the centre to find its top edge.
        /// </summary>
        private const double WATCH_HEIGHT = 480;

        // 線画サイズ
        private const double LINE_IMAGE_WIDTH = 150;   // 線画の幅
        /// <summary>
        /// A height of 274 gives a half-height of 137 when the drawing's top and bottom edges are
        /// derived from WatchCenterY.
        /// </summary>
        private const double LINE_IMAGE_HEIGHT = 274;   // 線画の高さ

        // ラベルの余白
        private const double BALLOON_LEFT_MARGIN = 50;      // バルーン左マージン
        /// <summary>
        /// OFFSET1 and OFFSET2 are added in turn to a running posY, so with OFFSET1 at 0 the second
        /// label lands 54 below the drawing top.
        /// </summary>
        private const double BALLOON_TOP_OFFSET1 = 0;       // ラベルTOPオフセット
        private const double BALLOON_TOP_OFFSET2 = 54;      // ラベルTOPオフセット
        private const double BALLOON_TOP_OFFSET3 = 120;     // ラベルTOPオフセット
        private const double BALLOON_TOP_OFFSET4 = 221;     // ラベルTOPオフセット
        /// <summary>
        /// Absolute y of the full-width description label, independent of the watch anchor.
        /// </summary>
        private const double DESCRIPTION1_MARGIN_TOP = 45;  // 説明テキスト上マージン

        // カテゴリ
        private static readonly List<CateId> mCategories
            = new List<CateId>()
            {
                CateId.Detail
            };

        protected override string ScreenNameForAnalytics => ScreenNameResources.guide_confirm_settings_split_reset;

        // 文言と画像コントロール
        private Dictionary<LabelId, View> mDetailLabels;        // レイアウト用

        /// <summary>
        /// Vertical anchor at 60% of the content height: an area 800 tall gives 480. As a computed
        /// property, it follows the current ContentsArea height at each read.
        /// </summary>
        private double WatchCenterY => (App.Model.Navigation.ContentsArea.Height * 0.6);

        // 時計の上端座標を取得（中央基準）
        // aHeight 時計サイズ（直線表示時は時計のサイズ。ベゼル表示時は、ガイド表示用に作ったベゼル含むビューのサイズ）
        private static double CalcWatchTopYpos(double aCenterY, double aHeight)
        {
            // Converts a centre and a height into a top edge in layout coordinates, then removes
            // the status and navigation bar heights. Example: centre 480 and height 480 give 480 -
            // 240 = 240, less both bars. A negative height yields the bottom edge instead, which
            // ToScreenPositonBottom relies on.
            return aCenterY - (aHeight / 2) - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
        }

        public GuideConfirmSettingQXMD1() : base() { }

        /// <summary>
        /// The page only ever uses CateId.Detail, the sole key in mGuideContent and the only one
        /// read from mDetailLayouts.
        /// </summary>
        protected override List<CateId> Categories()
        {
            return mCategories;
        }

        // 詳細画面時の高さ（下部までの距離）
        protected override double DetailViewHeight()
        {
            // Top edge plus full height is the watch's bottom edge: with centre 480 it is 240 +
            // 480 = 720, less the bar heights.
            return CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT) + WATCH_HEIGHT;
        }

        /// <summary>
        /// 画面の生成
        /// </summary>
        protected override void InitializeView()
        {
            // タイトル
            Title = AppResources.guide_confirm_settings_split_reset;

            // ガイドのデータを作成
            mGuideContent = new Dictionary<CateId, GuideContent>()
            {
                {
                    CateId.Detail, new GuideContent()
                    {
                        CategoryName = "",
                        ImageSourceName = "qx_md1_guide_setting1",
                        LayoutFlags = AbsoluteLayoutFlags.XProportional,
                        ImagePosX = 1,
                        ImagePosY = CalcWatchTopYpos(WatchCenterY, LINE_IMAGE_HEIGHT),
                        ImageWidth = LINE_IMAGE_WIDTH,                                              // 線画サイズ[Dp]
                        ImageHeight = LINE_IMAGE_HEIGHT
                    }
                }
            };

            // 時計画像の生成
            mWatchView = WatchView.Create(WatchModel.QXMD1, WatchView.WatchMode.GuideDetail_ConfirmStopReset);

            // 時計画像の表示位置を設定
            var posX = (App.Model.Navigation.ContentsArea.Width - 137);
            // posX is the content width minus 137, half of WATCH_WIDTH, so the watch's horizontal
            // centre falls on the right edge of the content area. posY puts its vertical centre on
            // WatchCenterY.
            var posY = CalcWatchTopYpos(WatchCenterY, WATCH_HEIGHT);

            // Flags None make all four bound values absolute, unlike the XProportional guide
            // image.
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mWatchView,
                    new Rectangle(posX, posY, WATCH_WIDTH, WATCH_HEIGHT));

            // 文言と画像コントロール
            mDetailLabels = new Dictionary<LabelId, View>();
        }

        ////////////////////////////////////
        /// ラベル系
        /// *** ufo header add
        ////////////////////////////////////

        // 文言やラベルの要素
        private enum LabelId
        {
            /// <summary>
            /// Keys for the controls that SetLabels registers and LayoutLabels reads back. Each is
            /// added once, since Dictionary.Add throws on a repeated key.
            /// </summary>
            BlnConfirmSetting,  // 吹き出し＋リンク付

            LblFastestLap,
            LblTargetTime,

            LblDescription1,    // 説明

            LblLastLap,

            ImgDescription,     // 線画
        }

        /// <summary>
        /// ラベルを作って、AbsoluteLayoutに配置
        /// ＊座標は仮
        /// </summary>
        protected override void SetLabels()
        {
            // 吹き出し（説明＋ボタンへのリンク）
            // ボタンは固定なので、position="TopRight"
            GuideBalloonView balloonConfirmSetting = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
            {
                Title = AppResources.guide_short_press,
                TitleAutomationId = "ATLabel_DetailView1Title",
                TitleHorizontalOptions = LayoutOptions.Start,

                Detail = AppResources.guide_confirm_settings,
                DetailAutomationId = "ATLabel_DetailView1Detail",
                DetailHorizontalOptions = LayoutOptions.Start,
            };
            (mDetailLayouts[CateId.Detail].Children).Add(balloonConfirmSetting);

            // ラベル
            var detailLabel2 = new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel2",
                Text = AppResources.guide_for_the_fastest_lap,
                FontSize = 10,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel2);

            // ラベル
            var detailLabel3 = new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel3",
                Text = AppResources.guide_for_the_target_time,
                FontSize = 10,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel3);

            // ラベル
            var detailLabel4 = new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel4",
                Text = AppResources.guide_for_the_last_lap,
                FontSize = 10,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel4);

            // The description text goes through ReplaceLineCode before display and uses the shared
            // guide description style.
            var detailLabel1Text = AppResources.guide_you_can_check_the_details_of_the_target_time_indicator_set_from_your_smartphone_when_operating_the_stopwatch_it_is_a_stop_reset_button;
            var detailLabel1 = new CasioLabel()
            {
                AutomationId = "ATLabel_DetailLabel1",
                Text = GshockAppPage.ReplaceLineCode(detailLabel1Text),
                Style = GuideStyle.GuideDescriptionStyle(),
                HorizontalTextAlignment = TextAlignment.Start,
            };
            (mDetailLayouts[CateId.Detail].Children).Add(detailLabel1);

            // 線画イメージ
            var detailImg0 = new CasioImage()
            {
                Source = "qx_md1_guide_setting2",
            };
            // The fixed height of 200 is read back by LayoutLabels to raise this image from the
            // first drawing's bottom edge, so their bottoms coincide.
            detailImg0.WidthRequest = 100;
            detailImg0.HeightRequest = 200;
            (mDetailLayouts[CateId.Detail].Children).Add(detailImg0);

            // Registration follows adding every control to the layout. LayoutLabels casts each
            // looked-up entry, so every key it reads must be registered here.
            mDetailLabels.Add(LabelId.BlnConfirmSetting, balloonConfirmSetting);

            mDetailLabels.Add(LabelId.LblFastestLap, detailLabel2);
            mDetailLabels.Add(LabelId.LblTargetTime, detailLabel3);
            mDetailLabels.Add(LabelId.LblLastLap, detailLabel4);
            mDetailLabels.Add(LabelId.LblDescription1, detailLabel1);

            mDetailLabels.Add(LabelId.ImgDescription, detailImg0);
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
            ///
            double posX;
            double posY;

            ///
            /// 吹出し配置
            ///
            // 時計 0を基準とした位置　X軸
            Point posOriginA = ToScreenPositonTop(BALLOON_LEFT_MARGIN, 0.0, 0.0, LINE_IMAGE_WIDTH, LINE_IMAGE_HEIGHT);
            // posOriginA is the top-left of a drawing-sized box at x 50. With centre 480 its y is
            // 480 - 137 = 343, less the bar heights.
            posX = posOriginA.X;
            posY = posOriginA.Y;

            // A. ラベル　短く押すと設定を確認できます
            GuideBalloonView balloonConfirmSetting = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.BlnConfirmSetting);
            // The balloon sits at the drawing top plus 0, and the next label adds 54 to this
            // running value.
            posY = posY + BALLOON_TOP_OFFSET1;

            // AutoSize width and height let each control size itself; only its position is fixed
            // here.
            AbsoluteLayout.SetLayoutFlags(balloonConfirmSetting, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(balloonConfirmSetting,
                    new Rectangle(posX, posY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // B. 最速ラップ用設定ができます
            // -----
            CasioLabel detailLabel2 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblFastestLap);
            posY = posY + BALLOON_TOP_OFFSET2;

            AbsoluteLayout.SetLayoutFlags(detailLabel2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailLabel2,
                    new Rectangle(posX, posY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // C. 目標ラップ用設定ができます
            // -----
            CasioLabel detailLabel3 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblTargetTime);

            // These two labels ignore the running posY and are placed 120 and 221 below
            // posOriginA.Y, the drawing top.
            AbsoluteLayout.SetLayoutFlags(detailLabel3, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailLabel3,
                    new Rectangle(posX, posOriginA.Y + BALLOON_TOP_OFFSET3, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // D. 最終ラップ用設定ができます
            // -----
            CasioLabel detailLabel4 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblLastLap);

            AbsoluteLayout.SetLayoutFlags(detailLabel4, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailLabel4,
                    new Rectangle(posX, posOriginA.Y + BALLOON_TOP_OFFSET4 , AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            ///
            ///
            /// 説明文
            ///
            CasioLabel detailLabel1 = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.LblDescription1);

            // WidthProportional with width 1 stretches the description across the full layout
            // width, while x 0 and y 45 stay absolute.
            AbsoluteLayout.SetLayoutFlags(detailLabel1, AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(detailLabel1,
                new Rectangle(0, DESCRIPTION1_MARGIN_TOP, 1, AbsoluteLayout.AutoSize));

            ///
            /// 線画
            ///
            CasioImage detailImage = (CasioImage)mDetailLabels.GetValueOrDefault(LabelId.ImgDescription);

            // 線画下端に対して5Dpx間隔に仮の位置決め。
            posOriginA = ToScreenPositonBottom(BALLOON_LEFT_MARGIN, 0.0, detailImage.HeightRequest, LINE_IMAGE_WIDTH, LINE_IMAGE_HEIGHT);

            // The origin is the drawing's bottom edge raised by the image's HeightRequest of 200.
            // With centre 480 that is 480 + 137 - 200 = 417 less the bar heights, at x 50.
            AbsoluteLayout.SetLayoutFlags(detailImage, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(detailImage,
                    new Rectangle(posOriginA.X, posOriginA.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // After layout the controls are reachable only through mDetailLayouts. Running
            // SetLabels again requires InitializeView to recreate the dictionary first.
            mDetailLabels = null;
        }

        // *** ufo header add
        // TopLeftのX=aXOffset, Y=0を基準として、AbsoluteLayoutの座標（topLeft原点）を換算する。
        // aXOffset 左マージン
        // aX H方向の表示位置
        // aY V方向の表示位置。上方向に正の値
        // aSizeWidth aSizeHeight 表示物のサイズ
        private Point ToScreenPositonTop(double aXOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
        {
            // With aY 0 this is the top edge of a box of aSizeHeight centred on WatchCenterY. aY
            // is added to it, so a positive value moves the point down the screen.
            double posY = CalcWatchTopYpos(WatchCenterY, aSizeHeight);
            return new Point(aXOffset + aX, posY + aY);
        }

        // *** ufo header add
        // BottomLeftのX=aXOffset, Y = 0を基準として、AbsoluteLayoutの座標(topLeft原点)を換算する
        // aXOffset 左マージン
        // aX H方向の表示位置
        // aY V方向の表示位置。上方向に正の値
        // aSizeWidth aSizeHeight 表示物のサイズ
        private Point ToScreenPositonBottom(double aXOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
        {
            // 時計の下端座標 ＊水平線は下端
            double posY = CalcWatchTopYpos(WatchCenterY, -aSizeHeight);
            // Negating the height makes CalcWatchTopYpos return the box's bottom edge (centre plus
            // half height), and subtracting aY moves the point up. For height 274 and aY 200 the
            // result is centre + 137 - 200, less the bars.
            return new Point(aXOffset + aX, posY - aY);
        }
    }
}
