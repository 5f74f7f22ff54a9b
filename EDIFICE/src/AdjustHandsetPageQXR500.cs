/*
 * Builds the QXR500 hand-adjustment screen by overriding two hooks of AdjustHandsetPage:
 * HandTupleAt answers from a fixed three-entry table, and MakeDefaultView returns an absolute
 * layout. Every element is placed relative to the caller's aReferenceY, so the watch, guide image
 * and touch rows stay aligned with one another whatever that value is. The back/fore pair,
 * description label and send button all start hidden, and nothing in this file shows them. Once
 * the page has appeared, a warning alert is shown when mDisplayMode is 0.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class AdjustHandsetPageQXR500 : AdjustHandsetPage
    {
        /// <summary>
        /// One entry per hand step. The first two share the hands_1_2 label and the Hand1_2 watch
        /// mode and differ only in hand type, and the date entry has an empty label.
        /// </summary>
        readonly HandTuple[] mHandTable = new HandTuple[]
        {
            new HandTuple(Resx.AppResources.hands_1_2, HandType.FirstPersonalIndicator1_2hands, WatchView.WatchMode.AdjustHand_Execute_Hand1_2),
            new HandTuple(Resx.AppResources.hands_1_2, HandType.FirstPersonalIndicator2, WatchView.WatchMode.AdjustHand_Execute_Hand1_2),
            new HandTuple("", HandType.Date, WatchView.WatchMode.AdjustHand_Execute_Hand3),
        };

        protected override HandTuple HandTupleAt(int aIndex)
        {
            // There is no bounds check: an index outside 0..2 throws IndexOutOfRangeException.
            return mHandTable[aIndex];
        }

        public AdjustHandsetPageQXR500()
        {
        }

        protected override AbsoluteLayout MakeDefaultView(double aReferenceY)
        {
            // Content width minus a 15-point margin on each side, so labels placed at x=15 end 15
            // points from the right edge.
            double effectiveWith = App.Model.Navigation.ContentsArea.Width - 15 - 15;

            CasioTheme theme = App.Model.AppTheme();

            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXR500, WatchView.WatchMode.AdjustHand);
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // X is proportional, so 0.5 centers it, but Y is absolute, so subtracting half the
            // body height puts the watch body's center on aReferenceY.
            double watchViewPosY = aReferenceY - mWatchView.BODY_HEIGHT / 2;
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, watchViewPosY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mGuideImage = new CasioImage
            {
                WidthRequest = 235,
                HeightRequest = 260,
                Source = "qx_r500_zure_line"
            };
            AbsoluteLayout.SetLayoutFlags(mGuideImage, AbsoluteLayoutFlags.XProportional);
            // 130 is half of the 260 height, so the guide image is also centered on aReferenceY.
            double guidePosY = aReferenceY - 130;
            AbsoluteLayout.SetLayoutBounds(mGuideImage, new Rectangle(0.5, guidePosY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var touch1 = new CasioImageButton
            {
                AutomationId = "ATButton_Touch1",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn1"
            };
            touch1.Clicked += Touch1Icon_Clicked;

            var touch2 = new CasioImageButton
            {
                AutomationId = "ATButton_Touch2",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn2"
            };
            touch2.Clicked += Touch2Icon_Clicked;

            // 31 / 0.5 is a double division giving 62, so each row is 42 + 62 + 42 = 146 wide.
            mTouchUpper = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 31 / 0.5,
                Children = { touch1, touch2 }
            };
            AbsoluteLayout.SetLayoutFlags(mTouchUpper, AbsoluteLayoutFlags.XProportional);
            // The top is at aReferenceY - 170, so the 42-high buttons end 128 above the reference,
            // mirroring the lower row, which starts 128 below it.
            AbsoluteLayout.SetLayoutBounds(mTouchUpper, new Rectangle(0.5, aReferenceY - 128 - 42, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var touch3 = new CasioImageButton
            {
                AutomationId = "ATButton_Touch3",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                Source = "cmn_zure_btn3"
            };
            touch3.Clicked += Touch3Icon_Clicked;

            // This invisible filler is the size of a button and keeps the lower row 146 wide, so
            // when both rows are centered touch3 lines up under touch1.
            var spacer = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42
            };

            mTouchLower = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 31 / 0.5,
                Children = { touch3, spacer }
            };
            AbsoluteLayout.SetLayoutFlags(mTouchLower, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mTouchLower, new Rectangle(0.5, aReferenceY + 128, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            mBackButton = new CasioImageButton
            {
                AutomationId = "ATButton_Back",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                ButtonClickDisablePeriod = 0
            };
            // Press and release are wired separately, and both buttons send their release to one
            // shared handler.
            mBackButton.Down += BackButton_Down;
            mBackButton.Clicked += BackForeButton_Up;

            mForeButton = new CasioImageButton
            {
                AutomationId = "ATButton_Fore",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 42,
                HeightRequest = 42,
                ButtonClickDisablePeriod = 0
            };
            mForeButton.Down += ForeButton_Down;
            mForeButton.Clicked += BackForeButton_Up;

            mBackFore = new RelativeLayout
            {
                IsVisible = false
            };

            var horizontalSpacing = 100.0;
            // X = center - (50 + 42) puts the back button's right edge 50 left of center. The fore
            // button's left edge below is 50 right of center, leaving a 100-point gap.
            mBackFore.Children.Add(mBackButton,
                Constraint.RelativeToParent(parent => parent.Width / 2 - (horizontalSpacing / 2 + mBackButton.WidthRequest)),
                Constraint.Constant(0));
            mBackFore.Children.Add(mForeButton,
                Constraint.RelativeToParent(parent => parent.Width / 2 + horizontalSpacing / 2),
                Constraint.Constant(0));

            // The row spans the full width and is 213 high, and a proportional Y of 1 pins it to
            // the bottom of the page.
            AbsoluteLayout.SetLayoutFlags(mBackFore, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.PositionProportional);
            double height = 213;
            AbsoluteLayout.SetLayoutBounds(mBackFore, new Rectangle(0.5, 1, 1, height));

            mMessageLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Message",
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = Resx.AppResources.tap_the_illustration
            };
            AbsoluteLayout.SetLayoutFlags(mMessageLabel, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(mMessageLabel, new Rectangle(15, 45, effectiveWith, AbsoluteLayout.AutoSize));

            mDescriptionLabel = new CasioLabel
            {
                AutomationId = "ATLabel_Description",
                FontSize = 12,
                LineSpacingExtra = 3,
                IsVisible = false,
                Text = Resx.AppResources.after_using_the_button
            };
            AbsoluteLayout.SetLayoutFlags(mDescriptionLabel, AbsoluteLayoutFlags.YProportional);
            // With YProportional, a Y of 1 bottom-aligns this 151-high label, so it shares the
            // bottom area with the send button.
            AbsoluteLayout.SetLayoutBounds(mDescriptionLabel, new Rectangle(15, 1, effectiveWith, 151));

            mSendButton = new CasioButton
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Spacing = 15,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                FontSize = 14,
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Source = GshockAppPage.ImageOfSendWatch(theme, WatchConstants.WatchModel.QXR500),

                Text = Resx.AppResources.send_setting_to_watch,
                IsVisible = false
            };
            mSendButton.Clicked += SendButton_Clicked;

            AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mSendButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));

            // Children later in the list draw above earlier ones, so the send button sits over the
            // description label and the back/fore row where they overlap.
            var view = new AbsoluteLayout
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
                    mSendButton
                }
            };
            return view;
        }

        protected override async void OnAppearingFinished()
        {
            Log.Debug("", $"{nameof(AdjustHandsetPageQXR500)}.{nameof(OnAppearingFinished)}()");

            base.OnAppearingFinished();
            // Base handling runs first. The alert appears only when mDisplayMode is 0, and because
            // this method is async void, no caller waits for the alert to close.
            if (mDisplayMode == 0)
            {
                await DisplayAlert(null, Resx.AppResources.button_operations_of_the_watch_are_disabled_when_adjusting_the_home_positions, Resx.AppResources.ok);
            }
        }
    }
}
