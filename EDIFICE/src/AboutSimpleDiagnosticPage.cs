/*
 * Shows a diagnostic text from the platform service in a scrollable label, with a share button
 * pinned to the bottom. The text is fetched once in the constructor, and sharing sends whatever
 * the label holds at the time of the tap. OnSizeChanged splits the page height between the scroll
 * view and a fixed 65-unit button. SimpleShareButton is a themed compound control that dims itself
 * while pressed.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using CasioEventLogger;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class AboutSimpleDiagnosticPage : GshockAppPage
    {

        private CasioLabel mContentView = null;
        private ScrollView mScrollView = null;
        private SimpleShareButton mShareButton = null;

        public AboutSimpleDiagnosticPage()
        {
            IDependencyUtils lDependencyUtils = DependencyService.Get<IDependencyUtils>();
            Title = "簡易診断情報";

            CasioTheme lTheme = App.Model.AppTheme();

            AbsoluteLayout lLayout = new AbsoluteLayout { };

            // The text is read only here, so it stays the same for the life of the page even if
            // the diagnostics change later.
            string lInfo = lDependencyUtils.GetDiagnosticText();

            mContentView = new CasioLabel
            {
                AutomationId = "ATEntry_Information",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = lTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Padding = new Thickness(15),
                FontSize = 12,
                Text = lInfo,
            };
            mScrollView = new ScrollView
            {
                Content = mContentView,
            };
            lLayout.Children.Add(mScrollView);

            mShareButton = new SimpleShareButton
            {
                AutomationId = "ATButton_Share",
                Text = "共有",
            };
            mShareButton.Clicked += ShareButton_Clicked;
            lLayout.Children.Add(mShareButton);

            Content = lLayout;
        }

        /// <summary>
        /// Dispose unhooks the click handler before dropping the button reference, so the button no
        /// longer holds a link back to this page.
        /// </summary>
        public override void Dispose()
        {
            mScrollView = null;
            mContentView = null;
            if (mShareButton != null)
            {
                mShareButton.Clicked -= ShareButton_Clicked;
                mShareButton = null;
            }
            base.Dispose();
        }

        public override void OnSizeChanged()
        {
            base.OnSizeChanged();
            // The layout is recomputed from the page content size each time the size changes, so
            // it follows rotation and resizing.
            Size lSize = PageContent.Bounds.Size;
            AbsoluteLayout.SetLayoutFlags(mShareButton, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);
            // X and Y are proportional, so Y = 1 pins the button to the bottom edge. The width
            // fills the page, and the height is an absolute 65.
            AbsoluteLayout.SetLayoutBounds(mShareButton, new Rectangle(0, 1, 1, 65));

            AbsoluteLayout.SetLayoutFlags(mScrollView, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);
            // The scroll view height is the content height minus the button, so a 600-unit page
            // gives a 535-unit scroll area above the button.
            AbsoluteLayout.SetLayoutBounds(mScrollView, new Rectangle(0, 0, 1, lSize.Height - 65));
        }

        private void ShareButton_Clicked(object sender, System.EventArgs e)
        {
            IDependencyUtils lDependencyUtils = DependencyService.Get<IDependencyUtils>();
            string lInfo = mContentView.Text;
            lDependencyUtils.SendTextToShare(lInfo);
        }
    }

    internal class SimpleShareButton : CasioCompoundControl
    {
        CasioLabel mLabel;

        /// <summary>
        /// The new modifier hides the inherited Text member, so setting Text through this type
        /// changes only the inner label.
        /// </summary>
        internal new string Text
        {
            get
            {
                return mLabel.Text;
            }
            set
            {
                mLabel.Text = value;
            }
        }

        public SimpleShareButton()
        {
            // InputTransparent lets touches on the label reach the compound control, so OnDown and
            // OnClicked fire even when the text itself is tapped.
            mLabel = new CasioLabel
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                FontSize = 14
            };
            Children.Add(mLabel);

            // The theme colours and font are applied only when the running Application implements
            // ICasioUIKit. Otherwise the button keeps its default look.
            if (Application.Current is CASIO_UI_Kit.ICasioUIKit lCasioUIKit)
            {
                CASIO_UI_Kit.ICasioTheme lCasioTheme = lCasioUIKit.GetTheme();
                BackgroundColor = lCasioTheme.GetBackgroundColor(AppTheme.COLOR_SEND_BUTTON);
                mLabel.DesignFont = lCasioTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR);
                mLabel.TextColor = lCasioTheme.GetTextColor(AppTheme.COLOR_SEND_BUTTON);
            }
        }

        /// <summary>
        /// Pressing dims the control and its children to 0.7. OnCancel and OnClicked restore full
        /// opacity, so every press ends undimmed.
        /// </summary>
        public override void OnDown()
        {
            Opacity = 0.7f;
            SetOpacityChildren(this, 0.7f);
            base.OnDown();
        }

        public override void OnCancel()
        {
            base.OnCancel();
            Opacity = 1;
            SetOpacityChildren(this, 1.0f);
        }

        public override void OnClicked()
        {
            base.OnClicked();
            Opacity = 1;
            SetOpacityChildren(this, 1.0f);
        }

        protected override void LayoutChildren(double aX, double aY, double aWidth, double aHeight)
        {
            base.LayoutChildren(aX, aY, aWidth, aHeight);
            // Only width and height are proportional, so x and y of 0 are absolute and the label
            // fills the control from its top-left corner.
            AbsoluteLayout.SetLayoutFlags(mLabel, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
            AbsoluteLayout.SetLayoutBounds(mLabel, new Rectangle(0, 0, 1, 1));
        }
    }
}
