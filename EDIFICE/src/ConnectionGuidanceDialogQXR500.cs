/*
 * Builds the QXR500 connection-guidance popup. PopupContent fills the supplied RelativeLayout with
 * four views: a frame covering the whole popup, a balloon near the bottom, the watch image stacked
 * directly above the balloon, and a message label near the top. The balloon's width comes from the
 * base class's FrameSize. PopupLayout then asks the balloon to update its layout, so PopupContent
 * must run first or mBalloonView is still null.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;
using EDIFICE.Resx;

namespace EDIFICE
{
    internal class ConnectionGuidanceDialogQXR500 : ConnectionGuidanceDialog
    {
        // MARK: - Watch Image

        protected override string WatchImageSource => "qx_r500_dialogimage";

        /// <summary>
        /// Used as the fixed width and height constraints of the watch image added in PopupContent.
        /// </summary>
        protected override Size WatchSize => new Size(225, 250);

        // MARK: - Properties

        private CasioShapeView mFrame;
        private CasioLabel mMessageLabel;

        // MARK: - UIImageView

        private CasioImage mWatchImage;
        private CasioBalloonView mBalloonView;

        // MARK: - Constructor

        protected override string ConnectionGuidanceHoldSecond => AppResources.hold_2_s;

        public ConnectionGuidanceDialogQXR500()
        {
        }

        protected override void PopupContent(RelativeLayout aPopupLayout)
        {
            var theme = App.Model.AppTheme();

            mFrame = new CasioShapeView()
            {
                Shape = CasioShapeView.ShapeType.Rectangle,
                BorderWidth = 1,
                BorderRadius = 0.0f,
                CornerRadius = 0.0f,
                Color = Color.White
            };
            // The frame's origin is pinned at 0,0 and its size follows the parent, so it always
            // covers the whole popup.
            aPopupLayout.Children.Add(
                mFrame,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            mBalloonView = new CasioBalloonView()
            {
                TitleAutomationID = "ATLabel_guidance",
                MessageAutomationID = "ATLabel_caption",
                Title = ConnectionGuidanceHoldSecond,
                Message = ConnectionGuidanceDescription,
            };

            // The balloon is 30 narrower than the frame. For a 300-wide frame it is 270 wide, and
            // the x constraint centres it at 15. Its y of Height - 92 leaves a 15 gap below it.
            double balloonWidth = FrameSize.Width - 30;
            const double balloonHeight = 77;
            aPopupLayout.Children.Add(
                mBalloonView,
                Constraint.RelativeToParent(p => (p.Width - balloonWidth) / 2),
                Constraint.RelativeToParent(p => p.Height - (15 + balloonHeight)),
                Constraint.Constant(balloonWidth),
                Constraint.Constant(balloonHeight));

            mWatchImage = new CasioImage()
            {
                AutomationId = "ATImage_watch",
                Source = WatchImageSource,
            };

            // The y constraint puts the image's bottom edge exactly at the balloon's top (balloon
            // Y minus image height). It is recomputed relative to the balloon view, so the image
            // follows the balloon when it moves.
            aPopupLayout.Children.Add(
                mWatchImage,
                Constraint.RelativeToParent(p => (p.Width - mWatchImage.Width) / 2),
                Constraint.RelativeToView(mBalloonView, (p, v) => v.Y - mWatchImage.Height),
                Constraint.Constant(WatchSize.Width),
                Constraint.Constant(WatchSize.Height));

            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_message",
                HorizontalTextAlignment = TextAlignment.Start,
                Text = AppResources.this_operation_requires_connection_with_your_watch,
                FontSize = 12,
                TextColor = Color.White,
                LineSpacingExtra = 3,
            };

            var utils = DependencyService.Get<IDependencyUtils>();
            // The label's measured height plus 3 is multiplied by 4 below to reserve the label's
            // height. A measured 15 gives 4 × 18 = 72.
            var height = utils.GetHeight2(mMessageLabel, -1) + 3;

            aPopupLayout.Children.Add(
                mMessageLabel,
                Constraint.Constant(25),
                Constraint.Constant(25),
                Constraint.RelativeToParent(p => p.Width - 50),
                Constraint.Constant(4 * height));
        }

        protected override void PopupLayout()
        {
            // Relies on PopupContent having created mBalloonView.
            mBalloonView.UpdateLayout();
        }
    }
}
