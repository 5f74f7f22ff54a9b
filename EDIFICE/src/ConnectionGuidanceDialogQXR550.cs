/*
 * Builds the connection-guidance popup for one watch model by filling in the base dialog's hooks:
 * an image name, two resource strings, content construction and layout. PopupContent stacks four
 * views on a relative layout: a full-size white frame, a message label near the top, a balloon
 * near the bottom, and the watch image directly above the balloon. PopupLayout refreshes the
 * balloon, so it relies on PopupContent having run first, because mBalloonView is only assigned
 * there.
 */
using CasioEventLogger;
using Xamarin.Forms;
using Xamarin.Essentials;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
    internal class ConnectionGuidanceDialogQXR550 : ConnectionGuidanceDialog
    {
        private CasioShapeView mFrame;
        private CasioLabel mMessageLabel;
        private CasioImage mWatchImage;
        private CasioBalloonView mBalloonView;

        protected override string WatchImageSource => "qx_r550_dialogimage";

        protected override string ConnectionGuidanceHoldSecond
        {
            get
            {
                return Resx.AppResources.hold_2_s;
            }
        }

        protected override string ConnectionGuidanceDescription
        {
            get
            {
                return Resx.AppResources.to_connect_the_watch_press_and_hold_r2;
            }
        }

        public ConnectionGuidanceDialogQXR550() : base()
        {
        }

        protected override void PopupContent(RelativeLayout aPopupLayout)
        {
            CasioTheme lCasioTheme=App.Model.AppTheme();
            mFrame = new CasioShapeView
            {
                Shape = CasioShapeView.ShapeType.Rectangle,
                BorderWidth = 1,
                BorderRadius = 0,
                CornerRadius = 0,
                Color = Color.White,
            };
            aPopupLayout.Children.Add(mFrame,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(p => p.Width),
                Constraint.RelativeToParent(p => p.Height));

            // The balloon is 30 narrower than the base FrameSize width, which leaves 15 on each
            // side once it is centred; for example, a width of 300 gives 270.
            var balloonWidth = FrameSize.Width -30;
            var balloonHeight = 77d;
            
            mBalloonView = new CasioBalloonView
            {
                TitleAutomationID = "ATLabel_guidance",
                MessageAutomationID = "ATLabel_caption",
                Title = ConnectionGuidanceHoldSecond,
                Message = ConnectionGuidanceDescription,
                WidthRequest = balloonWidth,
                HeightRequest = balloonHeight,
            };
            // The bottom edge sits 15 above the parent's bottom. For a parent height of 400 and a
            // balloon height of 77, y = 400 - (15 + 77) = 308.
            aPopupLayout.Children.Add(mBalloonView,
                Constraint.RelativeToParent(p => (p.Width - balloonWidth) / 2),
                Constraint.RelativeToParent(p => p.Height - (15 + balloonHeight)),
                Constraint.Constant(balloonWidth),
                Constraint.Constant(balloonHeight));
            
            mWatchImage = new CasioImage
            {
                AutomationId = "ATImage_watch",
                Source = WatchImageSource
            };
            // The image's Y follows the balloon's Y, so the image's bottom edge meets the
            // balloon's top. Centring uses the image's own current Width and Height rather than
            // the WatchSize constants.
            aPopupLayout.Children.Add(mWatchImage,
                Constraint.RelativeToParent(p => (p.Width - mWatchImage.Width) / 2),
                Constraint.RelativeToView(mBalloonView, (p, v) => v.Y - mWatchImage.Height),
                Constraint.Constant(WatchSize.Width - 0),
                Constraint.Constant(WatchSize.Height - 0));
            
            mMessageLabel = new CasioLabel
            {
                AutomationId = "ATLabel_message",
                HorizontalTextAlignment = TextAlignment.Start,
                Text = Resx.AppResources.this_operation_requires_connection_with_your_watch,
                FontSize = 12,
                TextColor = Color.White,
                LineSpacingExtra = 3,
            };

            var dependencyUtils = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance);
            // The measured single-line height plus the 3 of LineSpacingExtra gives the pitch of
            // one line. The label's height below reserves room for four such lines.
            var lineSpacing = dependencyUtils.GetHeight2(mMessageLabel, -1d) + 3;
            // The label is inset 25 from the left and top and is 50 narrower than the parent, so
            // it keeps an equal 25 margin on both sides.
            aPopupLayout.Children.Add(mMessageLabel,
                Constraint.Constant(25),
                Constraint.Constant(25),
                Constraint.RelativeToParent(p => p.Width - 50),
                Constraint.Constant(4 * lineSpacing));
        }

        protected override void PopupLayout()
        {
            mBalloonView.UpdateLayout();
        }

    }
}
