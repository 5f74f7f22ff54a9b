/*
 * Shows a full-screen black overlay that asks the user to connect their watch. It has a close icon
 * in the top-left with a larger transparent tap target, and a fixed-size popup centered on screen.
 * The popup holds a message, a watch picture, a hold-time caption and an instruction to push a
 * button. The constructor builds the close controls and calls PopupContent to fill the popup.
 * LayoutChildren then places everything inside the area left by the navigation margins and status
 * bar, and calls the PopupLayout hook. Show must run before a close tap with no CloseButtonClicked
 * handler, because that path hides the overlay through the navigation page that Show stores.
 */
using System;
using CASIO_UI_Kit;
using CasioEventLogger;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    internal abstract class ConnectionGuidanceDialog : AbsoluteLayout, ICasioOverlay
    {
        /// <summary>
        /// Null until Show assigns it, and read only by the close handler's fallback path.
        /// </summary>
        private CasioNavigationPage mNavigation;
        private CasioImage mCloseImage;
        private CasioButton mCloseButton;
        private RelativeLayout mPopupLayout;
        private CasioShapeView mFrame;
        private CasioLabel mMessageLabel;
        private CasioImage mWatchImage;
        private CasioLabel mConnectionGuidanceCaption;
        private CasioLabel mConnectionGuidanceLabel;

        internal delegate void CloseButtonClickedHandler(ConnectionGuidanceDialog sender);

        /// <summary>
        /// When a handler is attached, it replaces the default hide on a close tap and makes back
        /// presses count as handled.
        /// </summary>
        internal event CloseButtonClickedHandler CloseButtonClicked = null;

        /// <summary>
        /// Popup size in layout units; labels are inset 25 on each side, so the default width of
        /// 270 leaves 220 for text.
        /// </summary>
        protected virtual Size FrameSize => new Size(270, 400);

        protected virtual Size WatchSize => new Size(225, 240);

        protected virtual string ConnectionGuidanceHoldSecond => AppResources.hold_15_s;

        protected virtual string ConnectionGuidanceDescription => AppResources.to_connect_please_push_this_button_on_the_watch;

        /// <summary>
        /// Read during base construction inside PopupContent, so an override must not depend on
        /// fields that the subclass constructor sets.
        /// </summary>
        protected abstract string WatchImageSource
        {
            get;
        }

        /// <summary>
        /// Children are added icon first, then button, then popup, so the transparent button sits
        /// above the icon and receives its taps. PopupContent is virtual and runs here, before any
        /// subclass constructor body.
        /// </summary>
        public ConnectionGuidanceDialog()
        {
            BackgroundColor = Color.Black;

            mCloseImage = new CasioImage() { Source = "cmn_btn_close" };
            Children.Add(mCloseImage);

            mCloseButton = new CasioButton() { AutomationId = "ATButton_close", BackgroundColor = Color.Transparent };
            mCloseButton.Clicked += MCloseButton_Clicked;
            Children.Add(mCloseButton);

            mPopupLayout = new RelativeLayout();
            Children.Add(mPopupLayout);

            PopupContent(mPopupLayout);
        }

        protected virtual void PopupContent(RelativeLayout aPopupLayout)
        {
            CasioTheme theme = App.Model.AppTheme();

            mFrame = new CasioShapeView()
            {
                Shape = CasioShapeView.ShapeType.RoundRectangle,
                BorderWidth = 1.0,
                BorderRadius = 0,
                CornerRadius = 0,
                Color = Color.White,
            };
            // The frame is stretched to the popup's full width and height.
            aPopupLayout.Children.Add(
                mFrame,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height; })
            );

            double labelWidth = FrameSize.Width - 50.0;

            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_message",
                HorizontalTextAlignment = TextAlignment.Start,
                Text = AppResources.this_operation_requires_connection_with_your_watch,
                FontSize = 12.0,
                TextColor = Color.White,
                LineSpacingExtra = 3,
            };

            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            // The measured height plus the extra line spacing is doubled, reserving room for two
            // lines; a measurement of 15 gives (15 + 3) * 2 = 36.
            double labelHeight = (utils.GetHeight2(mMessageLabel, -1) + mMessageLabel.LineSpacingExtra) * 2.0;

            aPopupLayout.Children.Add(
                mMessageLabel,
                Constraint.Constant(25),
                Constraint.Constant(25),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width - 50; }),
                Constraint.Constant(labelHeight)
            );

            mWatchImage = new CasioImage()
            {
                AutomationId = "ATImage_watch",
                Source = WatchImageSource,
            };
            // Centered horizontally using the image's own width and placed right below the message
            // area; no size constraints are given.
            aPopupLayout.Children.Add(
                mWatchImage,
                Constraint.RelativeToParent((RelativeLayout p) => { return (p.Width - mWatchImage.Width) / 2; }),
                Constraint.Constant(25.0 + labelHeight),
                null,
                null
            );

            mConnectionGuidanceLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_guidance",
                HorizontalTextAlignment = TextAlignment.Start,
                Text = ConnectionGuidanceDescription,
                FontSize = 12.0,
                TextColor = Color.White,
                LineSpacingExtra = 3,
            };

            // Fitting must happen before the measurement below so the reserved height matches the
            // final font size.
            GshockAppPage.FitFontSize(mConnectionGuidanceLabel, labelWidth, 3, 8.0, false);

            double connectionGuidanceHeight = utils.GetHeight2(mConnectionGuidanceLabel, labelWidth);

            // Anchored to the popup's bottom with a 25-unit gap, using the height measured above.
            aPopupLayout.Children.Add(
                mConnectionGuidanceLabel,
                Constraint.Constant(25),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height - 25 - connectionGuidanceHeight; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width - 50; }),
                Constraint.Constant(connectionGuidanceHeight)
            );

            mConnectionGuidanceCaption = new CasioLabel()
            {
                AutomationId = "ATLabel_caption",
                Text = ConnectionGuidanceHoldSecond,
                DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6,
                FontSize = 13,
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_POP_TEXT),
                HorizontalTextAlignment = TextAlignment.Start,
            };

            // Placed above the guidance label by 10 plus its font size, which is 23 with FontSize
            // 13, and recomputed whenever that label moves.
            aPopupLayout.Children.Add(
                mConnectionGuidanceCaption,
                Constraint.Constant(25),
                Constraint.RelativeToView(mConnectionGuidanceLabel, (RelativeLayout p, View v) => { return v.Y - 10 - mConnectionGuidanceCaption.FontSize; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width - 50; }),
                null
            );
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);
            // Zero-size passes are skipped so no bounds are computed from an empty area.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            Thickness margin = CasioNavigationPage.ContentsAreaMargin;
            // Content area after removing the margins and the status bar from the top; the status
            // bar height is taken off the height as well as added to the top.
            Rectangle actualArea = new Rectangle(margin.Left, margin.Top + CasioViewConstants.STATUS_BAR_HEIGHT, width - margin.HorizontalThickness, height - margin.VerticalThickness - CasioViewConstants.STATUS_BAR_HEIGHT);

            Rectangle closeImgRect = new Rectangle(actualArea.Left + 15, actualArea.Top + 14, 16, 16);
            AbsoluteLayout.SetLayoutBounds(mCloseImage, closeImgRect);

            const double CLOSE_BUTTON_SIZE = 44;
            // The 44-unit button is centered on the 16-unit icon: (44 - 16) / 2 = 14, so an icon
            // at (15, 14) gets a button at (1, 0).
            Rectangle closeButtonRect = new Rectangle(closeImgRect.X - (CLOSE_BUTTON_SIZE - 16) / 2, closeImgRect.Y - (CLOSE_BUTTON_SIZE - 16) / 2, CLOSE_BUTTON_SIZE, CLOSE_BUTTON_SIZE);
            AbsoluteLayout.SetLayoutBounds(mCloseButton, closeButtonRect);

            Size FRAME_SIZE = FrameSize;
            // Centers the popup in the content area; with an area width of 375, the left edge is
            // Left + (375 - 270) / 2 = Left + 52.5.
            Rectangle frameRect = new Rectangle(actualArea.Left + (actualArea.Width - FRAME_SIZE.Width) / 2.0, actualArea.Top + (actualArea.Height - FRAME_SIZE.Height) / 2.0,
                                                FRAME_SIZE.Width, FRAME_SIZE.Height);
            // No proportional flags, so the bounds are absolute units.
            AbsoluteLayout.SetLayoutFlags(mPopupLayout, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mPopupLayout, frameRect);

            // Subclass hook that runs after every layout pass, once the popup bounds are set.
            PopupLayout();
        }

        protected virtual void PopupLayout()
        {

        }

        private void MCloseButton_Clicked(object sender, EventArgs e)
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(this);
            }
            else
            {
                // Requires Show to have stored the navigation page.
                mNavigation.HideOverlay(this);
            }
        }

        // MARK: - ICasioOverlay

        public void Show(CasioNavigationPage aNavigation, AbsoluteLayout aParent)
        {
            mNavigation = aNavigation;
            // SizeProportional with size 1 makes the overlay as large as its parent, positioned at
            // the parent's origin.
            aParent.Children.Add(this, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.SizeProportional);
        }

        public void OnCancel()
        {

        }

        /// <summary>
        /// Returns true only when a CloseButtonClicked handler consumed the press; otherwise false,
        /// leaving back handling to the caller.
        /// </summary>
        public bool SendBackButtonPressed()
        {
            bool shown = false;
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(this);
                shown = true;
            }
            return shown;
        }

        public bool IsCancelAtPop()
        {
            return true;
        }
    }
}
