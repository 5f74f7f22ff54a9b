/*
 * Builds the QXR510 form of the connection guidance popup. PopupContent fills the popup layout
 * with four children: a white frame over the whole area, a title balloon near the bottom, the
 * watch image resting on the balloon, and a message area near the top-left. PopupLayout then
 * refreshes the balloon once the layout is settled. The image name and the hold-time title come
 * from the two overridden properties, while FrameSize, WatchSize and the description come from the
 * base dialog.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// 機能説明のダイアログ　QXR510向け
    /// </summary>
    class ConnectionGuidanceDialogQXR510 : ConnectionGuidanceDialog
    {
        private CasioShapeView mFrame;
        private CasioLabel mMessageLabel;
        private CasioImage mWatchImage;
        /// <summary>
        /// All four views are created in PopupContent; PopupLayout uses mBalloonView, so
        /// PopupContent has to run first.
        /// </summary>
        private CasioBalloonView mBalloonView;

        protected override string WatchImageSource => "qx_r510_dialogimage";
        /// <summary>
        /// Used as the balloon title in PopupContent.
        /// </summary>
        protected override string ConnectionGuidanceHoldSecond => EDIFICE.Resx.AppResources.hold_2_s;

        public ConnectionGuidanceDialogQXR510() : base() { }

        // ポップアップの子を作成する
        protected override void PopupContent(RelativeLayout aPopupLayout)
        {
            CasioTheme theme = App.Model.AppTheme();

            // 白背景
            mFrame = new CasioShapeView
            {
                Shape = CasioShapeView.ShapeType.RoundRectangle,
                BorderWidth = 1,
                BorderRadius = 0,
                CornerRadius = 0,
                Color = Color.White
            };
            // Pinned at (0,0) and sized to the whole parent; it is added first, so the later
            // children are drawn over it.
            aPopupLayout.Children.Add(mFrame,
                                     Constraint.Constant(0),
                                     Constraint.Constant(0),
                                     Constraint.RelativeToParent(p => p.Width),
                                     Constraint.RelativeToParent(p => p.Height));

            // The balloon keeps a 15 margin on each side of the frame: a 300-wide frame gives a
            // 270-wide balloon centered at x = 15.
            double balloonWidth = FrameSize.Width - 30;
            double balloonHeight = 77;

            // タイトル吹き出しエリア
            mBalloonView = new CasioBalloonView
            {
                TitleAutomationID = "ATLabel_guidance",
                MessageAutomationID = "ATLabel_caption",
                Title = ConnectionGuidanceHoldSecond,
                Message = ConnectionGuidanceDescription,
                WidthRequest = balloonWidth,
                HeightRequest = balloonHeight
            };
            // The y constraint leaves 15 below the balloon; in a 400-high popup it sits at 400 -
            // (15 + 77) = 308.
            aPopupLayout.Children.Add(mBalloonView,
                                     Constraint.RelativeToParent(p => (p.Width - balloonWidth) / 2),
                                     Constraint.RelativeToParent(p => p.Height - (15 + balloonHeight)),
                                     Constraint.Constant(balloonWidth),
                                     Constraint.Constant(balloonHeight));

            //時計画像
            mWatchImage = new CasioImage
            {
                AutomationId = "ATImage_watch",
                Source = WatchImageSource
            };

            // The image is centered using its own rendered width, and its y is the balloon's top
            // minus the image height, so its bottom edge meets the balloon. It must be added after
            // mBalloonView, which this constraint refers to.
            aPopupLayout.Children.Add(mWatchImage,
                                     Constraint.RelativeToParent(p => (p.Width - mWatchImage.Width) / 2),
                                     Constraint.RelativeToView(mBalloonView, (p, v) => v.Y - mWatchImage.Height),
                                     Constraint.Constant(WatchSize.Width),
                                     Constraint.Constant(WatchSize.Height));


            // 案内文
            // mMessageLabelは、CasioBalloonViewと同じ背景色にしている。
            mMessageLabel = new CasioLabel
            {
                AutomationId = "ATLabel_message",
                HorizontalTextAlignment = TextAlignment.Start,
                Text = EDIFICE.Resx.AppResources.this_operation_requires_connection_with_your_watch,
                FontSize = 12,
                TextColor = Color.White,
                LineSpacingExtra = 3
            };

            // The label is measured with -1 as the width argument, and the layout below reserves
            // four times this height for the text.
            var height = DependencyService.Get<IDependencyUtils>().GetHeight2(mMessageLabel, -1) + 3;  // 3.0は行間

            // The label starts 25 in from the top-left and stops 25 short of the right edge, so it
            // is 250 wide in a 300-wide popup.
            aPopupLayout.Children.Add(mMessageLabel,
                                     Constraint.Constant(25),
                                     Constraint.Constant(25),
                                     Constraint.RelativeToParent(p => p.Width - 50),
                                     Constraint.Constant(4 * height)
                                     );
        }

        // レイアウト確定後、ポップアップの子のサイズを調整する
        protected override void PopupLayout()
        {
            // Relies on mBalloonView having been created by PopupContent.
            mBalloonView.UpdateLayout();
        }
    }
}
