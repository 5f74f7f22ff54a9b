/*
 * Builds the hand-alignment screen for the QXMD1 model. A four-entry table maps a hand index to a
 * label, a hand type and a watch-view mode, and MakeDefaultView builds one AbsoluteLayout around a
 * vertical reference coordinate. That layout holds the watch drawing, a guide image, two rows of
 * tap buttons, back/forward buttons, two labels and a send button. Click and press handlers are
 * wired to members this class does not declare, so they come from the base page. That also applies
 * to the fields the layout stores its controls in.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	internal class AdjustHandsetPageQXMD1 : AdjustHandsetPage
    {
		/// <summary>
		/// Entries 0 and 1 share a label and the Hand1_2 watch mode and differ only in hand type;
		/// entries 2 and 3 have empty labels.
		/// </summary>
		private readonly HandTuple[] mHandTable = 
        {
            new HandTuple(AppResources.hands_1_2, HandType.Hour12,  WatchView.WatchMode.AdjustHand_Execute_Hand1_2),
            new HandTuple(AppResources.hands_1_2, HandType.Minute,WatchView.WatchMode.AdjustHand_Execute_Hand1_2),
            new HandTuple("",                     HandType.HourN, WatchView.WatchMode.AdjustHand_Execute_Hand3),
            new HandTuple("",                     HandType.MinN,  WatchView.WatchMode.AdjustHand_Execute_Hand4)
        };

		/// <summary>
		/// There is no bounds check, so any index outside 0 to 3 throws IndexOutOfRangeException.
		/// </summary>
		protected override HandTuple HandTupleAt(int aIndex)
        {
            return mHandTable[aIndex];
        }

		public AdjustHandsetPageQXMD1() : base()
        {
		}

        protected override AbsoluteLayout MakeDefaultView(double aReferenceY)
        {
            // Content width minus a 15-unit margin on each side; for example 375 gives 345. This
            // matches the message label's X of 15.
            double width = App.Model.Navigation.ContentsArea.Width - 15d - 15d;
            CasioTheme theme = App.Model.AppTheme();

            mWatchView = new WatchViewQXMD1(WatchView.WatchMode.AdjustHand);
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // With XProportional and X of 0.5, the watch is centred horizontally, and subtracting
            // half its body height centres it vertically on aReferenceY. For example, a body
            // height of 260 and a reference of 300 give Y = 170.
            var vWatchY = aReferenceY - mWatchView.BODY_HEIGHT / 2;
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, vWatchY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mGuideImage = new CasioImage()
            {
                WidthRequest = 120d,
                HeightRequest = 260d,
                Source = "qx_md1_zure_line",
            };
            AbsoluteLayout.SetLayoutFlags(mGuideImage, AbsoluteLayoutFlags.XProportional);
            // 130 is half the 260 requested height, so the guide image is also centred vertically
            // on the reference.
            var vGuideImageY = aReferenceY - 130;
            AbsoluteLayout.SetLayoutBounds(mGuideImage, new Rectangle(0.5, vGuideImageY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var touch1 = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch1",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn1",
            };
            touch1.Clicked += Touch1Icon_Clicked;

            var touch2 = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch2",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn2",
            };
            touch2.Clicked += Touch2Icon_Clicked;
            
            // Spacing is 15 * 4 + 12 = 72 units between the two 42-unit buttons.
            mTouchUpper = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15d * 4 + 12d,
                Children =
                {
                    touch1, touch2,
                }
            };

            AbsoluteLayout.SetLayoutFlags(mTouchUpper, AbsoluteLayoutFlags.XProportional);
            // Subtracting the 42-unit button height places this row's bottom edge 128 units above
            // the reference. For a reference of 300, the row's top is at 130.
            var vTouchUpperY = aReferenceY - 128 - 42;
            AbsoluteLayout.SetLayoutBounds(mTouchUpper, new Rectangle(0.5, vTouchUpperY , AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var touch3 = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch3",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn3",
            };
            touch3.Clicked += Touch3Icon_Clicked;

            var touch4 = new CasioImageButton()
            {
                AutomationId = "ATButton_Touch4",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn4",
            };
            touch4.Clicked += Touch4Icon_Clicked;

            mTouchLower = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15d * 4 + 12d,
                Children =
                {
                    touch3, touch4,
                }
            };

            AbsoluteLayout.SetLayoutFlags(mTouchLower, AbsoluteLayoutFlags.XProportional);
            // This row's top edge sits 128 units below the reference, mirroring the upper row.
            var vTouchLowerY = aReferenceY + 128;
            AbsoluteLayout.SetLayoutBounds(mTouchLower, new Rectangle(0.5, vTouchLowerY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mBackButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Back",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                ButtonClickDisablePeriod = 0
            };
            // Each button has its own Down handler, but releasing either one goes through the same
            // BackForeButton_Up handler.
            mBackButton.Down += BackButton_Down;
            mBackButton.Clicked += BackForeButton_Up;

            mForeButton = new CasioImageButton()
            {
                AutomationId = "ATButton_Fore",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                ButtonClickDisablePeriod = 0
            };
            mForeButton.Down += ForeButton_Down;
            mForeButton.Clicked += BackForeButton_Up;

            // Starts hidden, as do the description label and the send button below.
            mBackFore = new RelativeLayout { IsVisible = false };

            double hSpacing = 100;
            // The back button's right edge sits hSpacing / 2 = 50 left of centre, and the forward
            // button's left edge sits 50 right of it. For a parent width of 345, the back button's
            // X is 172.5 - 50 - 42 = 80.5 and the forward button's X is 222.5.
            mBackFore.Children.Add(
                mBackButton,
                xConstraint: Constraint.RelativeToParent(parent => parent.Width / 2 - hSpacing / 2 - mBackButton.WidthRequest),
                yConstraint: Constraint.Constant(0d)
            );
            mBackFore.Children.Add(
                mForeButton,
                xConstraint: Constraint.RelativeToParent(parent => parent.Width / 2 + hSpacing / 2),
                yConstraint: Constraint.Constant(0d)
            );             
            // Proportional position (0.5, 1) with proportional width 1 stretches the row across
            // the full width and pins it to the bottom. The height of 213 is absolute.
            AbsoluteLayout.SetLayoutFlags(mBackFore, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            var height = 213d;
            AbsoluteLayout.SetLayoutBounds(mBackFore, new Rectangle(0.5, 1, 1, height ));

            mMessageLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Message",
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = AppResources.tap_the_illustration
            };

            // With no proportional flags, X, Y and width are absolute values, so the label starts
            // 15 in and 45 down, independent of aReferenceY.
            AbsoluteLayout.SetLayoutFlags(mMessageLabel, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mMessageLabel,
                new Rectangle(15d, 45d, width, AbsoluteLayout.AutoSize)
            );

            mDescriptionLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Description",
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = AppResources.after_using_the_button,
                IsVisible = false,
            };

            // Y of 1 with YProportional anchors the label to the bottom. X of 15, the computed
            // width and the height of 151 stay absolute.
            AbsoluteLayout.SetLayoutFlags(mDescriptionLabel, AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(mDescriptionLabel,
                new Rectangle(15d, 1, width, 151)
            );

            mSendButton = new CasioButton()
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Spacing = 15d,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                FontSize = 14,
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Source = ImageOfSendWatch(theme, WatchModelExtensions.QXMD1),
                Text = AppResources.send_setting_to_watch,
                IsVisible = false
            };
            mSendButton.Clicked += SendButton_Clicked;

            // Full width and bottom-anchored, so it shares the bottom area with the back/forward
            // row and the description label.
            AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mSendButton,
                new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize)
            );

            // Children added later are drawn above earlier ones, so the send button and labels
            // overlay the watch drawing wherever they overlap.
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
                },
            };
        }

    }
}
