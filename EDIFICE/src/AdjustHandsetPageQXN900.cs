/*
 * Builds the hand-adjustment screen for the QXN900 on top of AdjustHandsetPage by supplying a hand
 * table and the default view. MakeDefaultView places the watch illustration, guide image and two
 * rows of touch buttons around a caller-given reference Y. It also adds a back/forward pair, two
 * labels and a send button, storing them all in fields inherited from the base page. The
 * description label, send button and back/forward strip start hidden, and the handlers they are
 * wired to come from the base page.
 */
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;

namespace EDIFICE
{
    internal
    class AdjustHandsetPageQXN900 : AdjustHandsetPage
    {
        /// <summary>
        /// Entries 0 to 3 are looked up by HandTupleAt; each pairs a text resource with a HandType
        /// and the WatchView mode for that hand. Entries 0 and 1 share text and mode and differ
        /// only in HandType, while 2 and 3 carry empty text.
        /// </summary>
        readonly HandTuple[] mHandTable =
        {
            new HandTuple( AppResources.hands_1_2, HandType.STONE, WatchView.WatchMode.AdjustHand_Execute_Hand1_2 ),
            new HandTuple( AppResources.hands_1_2, HandType.SHORT, WatchView.WatchMode.AdjustHand_Execute_Hand1_2 ),
            new HandTuple( ""                    , HandType.LONG,  WatchView.WatchMode.AdjustHand_Execute_Hand3 ),
            new HandTuple( ""                    , HandType.TRIP,  WatchView.WatchMode.AdjustHand_Execute_Hand4 ),
        };

        /// <summary>
        /// Returns the table entry without a range check, so an index outside 0..3 throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override HandTuple HandTupleAt( int aIndex ) { return mHandTable[ aIndex ]; }

        public
        AdjustHandsetPageQXN900() : base()
        {
        }

        protected override AbsoluteLayout MakeDefaultView( double aReferenceY )
        {
            // Leaves a 15-point margin on each side: a 375-wide content area gives labels 345 wide
            // starting at x 15.
            double lTextWidth    = App.Model.Navigation.ContentsArea.Width - 15.0 * 2;
            CasioTheme lTheme    = App.Model.AppTheme();

            mWatchView = WatchView.Create( WatchConstants.WatchModel.QXN900, WatchView.WatchMode.AdjustHand );
            AbsoluteLayout.SetLayoutFlags( mWatchView, AbsoluteLayoutFlags.XProportional );
            // Subtracting half the body height centers the watch vertically on the reference Y;
            // XProportional with X 0.5 centers it horizontally.
            double lWatchViewHeight = ( mWatchView.BODY_HEIGHT ) / 2.0;
            double lWatchViewTop    = aReferenceY - ( lWatchViewHeight );
            AbsoluteLayout.SetLayoutBounds( mWatchView, new Rectangle( 0.5, lWatchViewTop, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );
 
            mGuideImage = new CasioImage
            {
                Source        = "qx_n900_zure_line",
                WidthRequest  = 126,
                HeightRequest = 260,
            };
            AbsoluteLayout.SetLayoutFlags( mGuideImage, AbsoluteLayoutFlags.XProportional );
            // Subtracting half the 260 requested height centers the guide image on the same line:
            // reference 300 gives a top of 170 and a bottom of 430.
            double lGuideImageTop    = aReferenceY - 130 ;
            AbsoluteLayout.SetLayoutBounds( mGuideImage, new Rectangle( 0.5, lGuideImageTop, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

            CasioImageButton lTouch1Icon = new CasioImageButton
            {
                AutomationId  = "ATButton_Touch1",
                Source        = "cmn_zure_btn1",
                VerticalOptions =  LayoutOptions.Center,
                WidthRequest  = 42,
                HeightRequest = 42,
            };

            lTouch1Icon.Clicked += Touch1Icon_Clicked;

            CasioImageButton lTouch2Icon = new CasioImageButton
            {
                AutomationId    = "ATButton_Touch2",
                Source          = "cmn_zure_btn2",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest    =  42,
                HeightRequest   = 42
            };
            lTouch2Icon.Clicked += Touch2Icon_Clicked;

            // With 72 points between two 42-point buttons the row is 156 wide and is centered by X
            // 0.5.
            mTouchUpper = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing     = 72,
                Children    =
                {
                    lTouch1Icon,
                    lTouch2Icon
                }
            };
            AbsoluteLayout.SetLayoutFlags( mTouchUpper, AbsoluteLayoutFlags.XProportional );
            // The row's bottom sits 128 above the reference, one button height below its top:
            // reference 300 gives 130 to 172.
            double lTouchUpXTop    = aReferenceY - 128 - 42;
            AbsoluteLayout.SetLayoutBounds( mTouchUpper, new Rectangle( 0.5, lTouchUpXTop, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

            CasioImageButton lTouch3Icon = new CasioImageButton
            {
                AutomationId  = "ATButton_Touch3",
                Source        = "cmn_zure_btn3",
                VerticalOptions =  LayoutOptions.Center,
                WidthRequest  = 42,
                HeightRequest = 42
            };
            lTouch3Icon.Clicked += Touch3Icon_Clicked;

            CasioImageButton lTouch4Icon = new CasioImageButton
            {
                AutomationId    = "ATButton_Touch4",
                Source          = "cmn_zure_btn4",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest    =  42,
                HeightRequest   = 42
            };
            lTouch4Icon.Clicked += Touch4Icon_Clicked;

            mTouchLower = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing     = 72,
                Children    =
                {
                    lTouch3Icon,
                    lTouch4Icon,
                }
            };
            AbsoluteLayout.SetLayoutFlags( mTouchLower, AbsoluteLayoutFlags.XProportional );
            // Mirrors the upper row below the reference: reference 300 gives 428 to 470.
            double lTouchLowY    = aReferenceY + 128;
            AbsoluteLayout.SetLayoutBounds( mTouchLower, new Rectangle( 0.5, lTouchLowY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize ) );

            mBackButton = new CasioImageButton
            {
                AutomationId    = "ATButton_Back",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest    = 42,
                HeightRequest   = 42,
            };
            mBackButton.ButtonClickDisablePeriod = 0;
            // Pressing back or forward goes to its own Down handler, while releasing either
            // reaches the shared BackForeButton_Up.
            mBackButton.Down    += BackButton_Down;
            mBackButton.Clicked += BackForeButton_Up;

            mForeButton = new CasioImageButton
            {
                AutomationId    = "ATButton_Fore",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest    = 42,
                HeightRequest   = 42,
            };
            mForeButton.ButtonClickDisablePeriod = 0;
            mForeButton.Down    += ForeButton_Down;
            mForeButton.Clicked += BackForeButton_Up;

            mBackFore = new RelativeLayout
            {
                IsVisible = false,
            };
            // Keeps a 100-point gap around the center: back's X is width / 2 - 50 - 42, and fore's
            // is width / 2 + 50. For a 360-wide parent, back spans 88 to 130 and fore spans 230 to
            // 272.
            double lHSpacing = 100;
            mBackFore.Children.Add( mBackButton, Xamarin.Forms.Constraint.RelativeToParent( ( parent ) =>
                {
                    return parent.Width / 2 - lHSpacing / 2 - mBackButton.WidthRequest;
                } ), Xamarin.Forms.Constraint.Constant( 0 ) );
            mBackFore.Children.Add( mForeButton, Xamarin.Forms.Constraint.RelativeToParent( ( parent ) =>
                {
                    return parent.Width / 2 + lHSpacing / 2;
                } ), Xamarin.Forms.Constraint.Constant( 0 ) );

            // X 0.5, Y 1 and width 1 make the strip full width, 213 tall and anchored to the page
            // bottom, with both buttons at its top edge.
            AbsoluteLayout.SetLayoutFlags( mBackFore, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
            double lBackForeHeight    = 213.0;
            AbsoluteLayout.SetLayoutBounds( mBackFore, new Rectangle( 0.5, 1, 1, lBackForeHeight ) );




            mMessageLabel = new CasioLabel
            {
                AutomationId    = "ATLabel_Message",
                Text            = AppResources.tap_the_illustration,
                FontSize        = 12,
                LineSpacingExtra = 3,
            };
            AbsoluteLayout.SetLayoutFlags( mMessageLabel, AbsoluteLayoutFlags.None );
            AbsoluteLayout.SetLayoutBounds( mMessageLabel, new Rectangle( 15, 45, lTextWidth, AbsoluteLayout.AutoSize ) );


            mDescriptionLabel = new CasioLabel
            {
                AutomationId    = "ATLabel_Description",
                Text            = AppResources.after_using_the_button,
                FontSize        = 12,
                IsVisible       = false,
                LineSpacingExtra = 3,
            };

            // Only Y is proportional: Y 1 pins the 151-tall label to the bottom, while x 15 and
            // the computed width stay absolute.
            AbsoluteLayout.SetLayoutFlags( mDescriptionLabel, AbsoluteLayoutFlags.YProportional );
            AbsoluteLayout.SetLayoutBounds( mDescriptionLabel, new Rectangle( 15, 1, lTextWidth , 151 ) );

            mSendButton = new CasioButton
            {
                AutomationId    = "ATButton_Send",
                Style           = SettingsStyle.SettingButtonStyle(),
                Text            = AppResources.send_setting_to_watch,
                FontSize        = 14,
                Spacing         = 15,
                BackgroundColor = lTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH ),
                TextColor       = lTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
                Source          = GshockAppPage.ImageOfSendWatch( lTheme, WatchConstants.WatchModel.QXN900 ),
                IsVisible       = false,
            };

            mSendButton.Clicked += SendButton_Clicked;

            AbsoluteLayout.SetLayoutFlags( mSendButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional );
            // X 0, Y 1 and width 1 give a full-width button at the bottom whose height comes from
            // its content.
            AbsoluteLayout.SetLayoutBounds( mSendButton, new Rectangle( 0, 1, 1, AbsoluteLayout.AutoSize ) );

            // Later children are drawn over earlier ones, so where they overlap the labels and
            // send button lie above the watch and touch buttons.
            return new AbsoluteLayout
            {
                Children =
                {
                    mWatchView,
                    mGuideImage,
                    mTouchUpper,
                    mTouchLower,
                    mBackFore,
                    mMessageLabel,
                    mDescriptionLabel,
                    mSendButton,
                }
            };
        }
    }
}
