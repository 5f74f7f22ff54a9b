/*
 * Builds the QXMD5 hand-adjust screen. A nine-entry table pairs each index with a label, a hand
 * type and a watch mode, and the HandTupleAt override reads it. MakeDefaultView builds one
 * AbsoluteLayout around the caller's aReferenceY. It holds the watch drawing, a guide image, nine
 * numbered touch buttons in rows of five and four, a back/forward pair, two labels and a send
 * button. The back/forward pair, description label and send button start hidden, so the watch,
 * guide, touch rows and message show first. Every control goes into an inherited field, so other
 * code can reach it after the view is built.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    class AdjustHandsetPageQXMD5 : AdjustHandsetPage
    {
        /// <summary>
        /// Indexes straight into mHandTable, so valid indices run 0 to 8. Any other index throws
        /// IndexOutOfRangeException rather than returning a default tuple.
        /// </summary>
        protected override HandTuple HandTupleAt(int aIndex) { return mHandTable[aIndex]; }

        /// <summary>
        /// Entries 0, 1 and 5 share the hands_1_2_6 label and mode, and entries 2 to 4 share
        /// hands_3_4_5. Entries 7 and 8 share hands_8_9 but each has its own mode, and entry 6
        /// alone pairs HandType.None with the Hand7 mode. Reordering entries changes which tuple
        /// each index returns.
        /// </summary>
        readonly HandTuple[] mHandTable =
        {
            new HandTuple(EDIFICE.Resx.AppResources.hands_1_2_6, HandType.SecondHand, WatchView.WatchMode.AdjustHand_Execute_Hand1_2_6),
            new HandTuple(EDIFICE.Resx.AppResources.hands_1_2_6, HandType.HomeTimeMinute, WatchView.WatchMode.AdjustHand_Execute_Hand1_2_6),
            new HandTuple(EDIFICE.Resx.AppResources.hands_3_4_5, HandType.HomeTimeHour24, WatchView.WatchMode.AdjustHand_Execute_Hand3_4_5),
            new HandTuple(EDIFICE.Resx.AppResources.hands_3_4_5, HandType.HomeTimeHour, WatchView.WatchMode.AdjustHand_Execute_Hand3_4_5),
            new HandTuple(EDIFICE.Resx.AppResources.hands_3_4_5, HandType.SubSecondHand, WatchView.WatchMode.AdjustHand_Execute_Hand3_4_5),
            new HandTuple(EDIFICE.Resx.AppResources.hands_1_2_6, HandType.SubDialHand, WatchView.WatchMode.AdjustHand_Execute_Hand1_2_6),
            new HandTuple(""                                   , HandType.None , WatchView.WatchMode.AdjustHand_Execute_Hand7),
            new HandTuple(EDIFICE.Resx.AppResources.hands_8_9, HandType.DateWheel, WatchView.WatchMode.AdjustHand_Execute_Hand8),
            new HandTuple(EDIFICE.Resx.AppResources.hands_8_9, HandType.Calendar, WatchView.WatchMode.AdjustHand_Execute_Hand9)
        };

        public AdjustHandsetPageQXMD5() { }

        /// <summary>
        /// Y positions are absolute offsets from aReferenceY, and a proportional X of 0.5 centers
        /// an item horizontally. The layout is returned rather than attached, so the caller decides
        /// where it goes.
        /// </summary>
        protected override AbsoluteLayout MakeDefaultView(double aReferenceY)
        {
            var vContentsWidth = App.Model.Navigation.ContentsArea.Width;
            var vPageMargin = 15;
            // Leaves the 15 margin on both sides; for example, a 375-wide contents area gives 345.
            var vMessageWidth = vContentsWidth - vPageMargin - vPageMargin;
            var vTheme = App.Model.AppTheme();

            // WatchView
            mWatchView = WatchView.Create(WatchConstants.WatchModel.QXMD5, WatchView.WatchMode.AdjustHand);
            AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
            // Subtracting half the body height puts the watch body's vertical center on
            // aReferenceY.
            var vWatchY = aReferenceY - mWatchView.BODY_HEIGHT / 2;
            AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, vWatchY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // GuideImage
            mGuideImage = new CasioImage() {
                WidthRequest  = 235,
                HeightRequest = 260,
                Source = "qx_md5_zure_line"
            };
            AbsoluteLayout.SetLayoutFlags(mGuideImage, AbsoluteLayoutFlags.XProportional);
            // This is half of the 260 height, so the guide image is centered on aReferenceY and
            // spans aReferenceY - 130 to aReferenceY + 130.
            var vGuideImageY = aReferenceY - 130;
            AbsoluteLayout.SetLayoutBounds(mGuideImage, new Rectangle(0.5, vGuideImageY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // TouchUpper
            var vTouch1 = new CasioImageButton() { AutomationId="ATButton_Touch1", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn1" };
            // Each touch button gets its own handler, and none of these handlers is declared in
            // this class.
            vTouch1.Clicked += Touch1Icon_Clicked;
            var vTouch2 = new CasioImageButton() { AutomationId="ATButton_Touch2", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn2" };
            vTouch2.Clicked += Touch2Icon_Clicked;
            var vTouch3 = new CasioImageButton() { AutomationId="ATButton_Touch3", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn3" };
            vTouch3.Clicked += Touch3Icon_Clicked;
            var vTouch4 = new CasioImageButton() { AutomationId="ATButton_Touch4", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn4" };
            vTouch4.Clicked += Touch4Icon_Clicked;
            var vTouch5 = new CasioImageButton() { AutomationId="ATButton_Touch5", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn5" };
            vTouch5.Clicked += Touch5Icon_Clicked;
            mTouchUpper = new StackLayout() {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Children = {
                    vTouch1,
                    vTouch2,
                    vTouch3,
                    vTouch4,
                    vTouch5
                }
            };
            AbsoluteLayout.SetLayoutFlags(mTouchUpper, AbsoluteLayoutFlags.XProportional);
            // The row is 42 high, so its bottom edge lands at aReferenceY - 128. This mirrors the
            // lower row, whose top sits at aReferenceY + 128.
            var vTouchUpperY = aReferenceY - 128 - 42;
            AbsoluteLayout.SetLayoutBounds(mTouchUpper, new Rectangle(0.5, vTouchUpperY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // TouchLower
            var vTouch6 = new CasioImageButton() { AutomationId="ATButton_Touch6", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn6" };
            vTouch6.Clicked += Touch6Icon_Clicked;
            var vTouch7 = new CasioImageButton() { AutomationId="ATButton_Touch7", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn7" };
            vTouch7.Clicked += Touch7Icon_Clicked;
            var vTouch8 = new CasioImageButton() { AutomationId="ATButton_Touch8", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn8" };
            vTouch8.Clicked += Touch8Icon_Clicked;
            var vTouch9 = new CasioImageButton() { AutomationId="ATButton_Touch9", VerticalOptions=LayoutOptions.Center, WidthRequest=42, HeightRequest=42, Source="cmn_zure_btn9" };
            vTouch9.Clicked += Touch9Icon_Clicked;
            mTouchLower = new StackLayout() {
                Orientation = StackOrientation.Horizontal,
                Spacing = 34,
                Children = {
                    vTouch6,
                    vTouch7,
                    vTouch8,
                    vTouch9
                }
            };
            AbsoluteLayout.SetLayoutFlags(mTouchLower, AbsoluteLayoutFlags.XProportional);
            var vTouchLowerY = aReferenceY + 128;
            AbsoluteLayout.SetLayoutBounds(mTouchLower, new Rectangle(0.5, vTouchLowerY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // BackForeButton
            mBackButton = new CasioImageButton() {
                AutomationId="ATButton_Back",
                VerticalOptions=LayoutOptions.Center,
                WidthRequest=42,
                HeightRequest=42,
                ButtonClickDisablePeriod=0
            };
            // Presses are split by direction into BackButton_Down and ForeButton_Down. A release
            // on either button goes to the shared BackForeButton_Up.
            mBackButton.Down += BackButton_Down;
            mBackButton.Clicked += BackForeButton_Up;
            mForeButton = new CasioImageButton() {
                AutomationId="ATButton_Fore",
                VerticalOptions=LayoutOptions.Center,
                WidthRequest=42,
                HeightRequest=42,
                ButtonClickDisablePeriod=0
            };
            mForeButton.Down += ForeButton_Down;
            mForeButton.Clicked += BackForeButton_Up;
            mBackFore = new RelativeLayout { IsVisible = false };
            // vHSpacing becomes the exact horizontal gap between the back and forward buttons.
            var vHSpacing = mOblong ? 100 : 190;
            mBackFore.Children.Add(mBackButton,
                Constraint.RelativeToParent((parent) => { return (parent.Width / 2) - (vHSpacing / 2.0) - mBackButton.WidthRequest; }),
                Constraint.Constant(0)
            );
            mBackFore.Children.Add(mForeButton,
                Constraint.RelativeToParent((parent) => { return (parent.Width / 2) + (vHSpacing / 2.0); }),
                Constraint.Constant(0)
            );
            AbsoluteLayout.SetLayoutFlags(mBackFore, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // Oblong screens give 65 + 86 + 20 = 171 and others 65 + 66 + 10 = 141. Adding the 42
            // button height makes the strip 213 or 183 high.
            var vBackForeY = 65 + (mOblong ? 86 : 66) + (mOblong ? 20 : 10);
            var vBackForeHeight = vBackForeY + 42;
            // Full width and a Y of 1 anchor the strip to the bottom edge. Both buttons sit at Y 0
            // inside it, so their tops are vBackForeHeight above the page bottom.
            AbsoluteLayout.SetLayoutBounds(mBackFore, new Rectangle(0.5, 1, 1, vBackForeHeight));

            // MessageLabel
            mMessageLabel = new CasioLabel() {
                AutomationId = "ATLabel_Message",
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = EDIFICE.Resx.AppResources.tap_the_illustration
            };
            AbsoluteLayout.SetLayoutFlags(mMessageLabel, AbsoluteLayoutFlags.None);
            // With no proportional flags, X 15, Y 45 and the width are plain layout units.
            AbsoluteLayout.SetLayoutBounds(mMessageLabel, new Rectangle(vPageMargin, 45, vMessageWidth, AbsoluteLayout.AutoSize));

            // DescriptionLabel
            mDescriptionLabel = new CasioLabel() {
                AutomationId = "ATLabel_Description",
                FontSize = 12,
                LineSpacingExtra = 3,
                Text = EDIFICE.Resx.AppResources.after_using_the_button,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutFlags(mDescriptionLabel, AbsoluteLayoutFlags.YProportional);
            // A Y of 1 with YProportional bottom-aligns the 151-high label, while X and width stay
            // absolute at the page margin.
            AbsoluteLayout.SetLayoutBounds(mDescriptionLabel, new Rectangle(vPageMargin, 1, vMessageWidth, 151));

            // SendButton
            mSendButton = new CasioButton() {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Spacing = 15,
                BackgroundColor = vTheme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                FontSize = 14,
                TextColor = vTheme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                Source = GshockAppPage.ImageOfSendWatch(vTheme, WatchConstants.WatchModel.QXMD5),
                Text = EDIFICE.Resx.AppResources.send_setting_to_watch,
                IsVisible = false
            };
            mSendButton.Clicked += SendButton_Clicked;
            AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // The button spans the full width at the bottom, the same edge the description label
            // and the back/forward strip anchor to.
            AbsoluteLayout.SetLayoutBounds(mSendButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));

            // Child order sets the stacking: later children draw over earlier ones. So the guide
            // image covers the watch, and the send button sits on top of everything.
            return new AbsoluteLayout {
                Children = {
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
        }
    }
}
