using System;
using System.Collections.Generic;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Adjusting the home positions of the hands: the user taps a hand on the picture (touch
    /// icons), moves it with the back / fore buttons (held down it keeps moving) until it
    /// points at 12 o'clock, and sends the corrections to the watch. Each model lists its hands
    /// (HandTupleAt) and builds its view (MakeDefaultView).
    /// </summary>
    internal abstract class AdjustHandsetPage : GshockAppPage
    {
        /// <summary>
        /// A hand the user can pick: its label, the hand, and the watch view's mode that shows it.
        /// </summary>
        protected class HandTuple
        {
            public HandTuple(string aLabel, HandType aHand, WatchView.WatchMode aMode)
            {
                Label = aLabel;
                Hand = aHand;
                Mode = aMode;
            }

            public string Label { get; }
            public HandType Hand { get; }
            public WatchView.WatchMode Mode { get; }
        }

        private const double STEP_ANGLE = 6.0;
        private const int STEP_INTERVAL_MS = 100;
        private const double BACK_FORE_AREA_HEIGHT = 213.0;
        private const double OBLONG_ASPECT = 1.9;

        protected WatchView mWatchView;
        protected CasioImageButton mBackButton;
        protected CasioImageButton mForeButton;
        protected CasioButton mSendButton;
        protected RelativeLayout mBackFore;
        protected CasioLabel mDescriptionLabel;
        protected CasioLabel mMessageLabel;
        protected CasioImage mGuideImage;
        protected Layout<View> mTouchUpper;
        protected Layout<View> mTouchLower;

        /// <summary>
        /// AdjustHand until a hand is picked, then the mode of the picked hand.
        /// </summary>
        protected WatchView.WatchMode mDisplayMode = WatchView.WatchMode.AdjustHand;

        /// <summary>
        /// The screen is tall for its width: the models place their buttons closer.
        /// </summary>
        protected bool mOblong;

        private HandTuple mSelectedHand;
        private int mStepDirection;
        private int mStepGeneration;
        private readonly Dictionary<HandType, int> mSteps = new Dictionary<HandType, int>();
        private ConnectingWatch mWritingWatch;

        protected abstract HandTuple HandTupleAt(int aIndex);

        protected abstract AbsoluteLayout MakeDefaultView(double aReferenceY);

        protected override string ScreenNameForAnalytics => ScreenNameResources.adjusting_the_home_positions;

        public static AdjustHandsetPage Create(WatchConstants.WatchModel aWatchModel)
        {
            switch (aWatchModel)
            {
                case WatchConstants.WatchModel.QXMD5:
                    return new AdjustHandsetPageQXMD5();
                case WatchConstants.WatchModel.QXN900:
                    return new AdjustHandsetPageQXN900();
                case WatchConstants.WatchModel.QXR500:
                    return new AdjustHandsetPageQXR500();
                case WatchConstants.WatchModel.QXR510:
                    return new AdjustHandsetPageQXR510();
                case WatchConstants.WatchModel.QXR550:
                    return new AdjustHandsetPageQXR550();
                case WatchConstants.WatchModel.QXMD1:
                default:
                    return new AdjustHandsetPageQXMD1();
            }
        }

        protected AdjustHandsetPage()
        {
            Title = AppResources.adjusting_the_home_positions;

            Rectangle area = App.Model.Navigation.ContentsArea;
            mOblong = (area.Width > 0) && (area.Height / area.Width >= OBLONG_ASPECT);

            // The watch is centred in the space above the step buttons.
            double referenceY = (area.Height - BACK_FORE_AREA_HEIGHT) / 2 + 45;
            Content = MakeDefaultView(referenceY);
            mWatchView.ChangeAdjustHandMode(WatchView.WatchMode.AdjustHand_Select);
        }

        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();
            StopStepping();
        }

        #region Picking a hand

        protected void Touch1Icon_Clicked(object sender, EventArgs e) { SelectHand(0); }
        protected void Touch2Icon_Clicked(object sender, EventArgs e) { SelectHand(1); }
        protected void Touch3Icon_Clicked(object sender, EventArgs e) { SelectHand(2); }
        protected void Touch4Icon_Clicked(object sender, EventArgs e) { SelectHand(3); }
        protected void Touch5Icon_Clicked(object sender, EventArgs e) { SelectHand(4); }
        protected void Touch6Icon_Clicked(object sender, EventArgs e) { SelectHand(5); }
        protected void Touch7Icon_Clicked(object sender, EventArgs e) { SelectHand(6); }
        protected void Touch8Icon_Clicked(object sender, EventArgs e) { SelectHand(7); }
        protected void Touch9Icon_Clicked(object sender, EventArgs e) { SelectHand(8); }

        /// <summary>
        /// Shows the picked hand on the picture and the step buttons to move it.
        /// </summary>
        private void SelectHand(int aIndex)
        {
            KeepConnection();
            mSelectedHand = HandTupleAt(aIndex);
            mDisplayMode = mSelectedHand.Mode;
            mWatchView.ChangeAdjustHandMode(mSelectedHand.Mode);

            mTouchUpper.IsVisible = false;
            mTouchLower.IsVisible = false;
            mGuideImage.IsVisible = false;
            mBackFore.IsVisible = true;
            mDescriptionLabel.IsVisible = true;
            mSendButton.IsVisible = true;
            if (!string.IsNullOrEmpty(mSelectedHand.Label))
            {
                mMessageLabel.Text = mSelectedHand.Label;
            }
        }

        #endregion

        #region Moving the hand

        protected void BackButton_Down(object sender, EventArgs e)
        {
            StartStepping(-1);
        }

        protected void ForeButton_Down(object sender, EventArgs e)
        {
            StartStepping(1);
        }

        protected void BackForeButton_Up(object sender, EventArgs e)
        {
            StopStepping();
        }

        /// <summary>
        /// Moves the picked hand one step now and then one step each interval until the button
        /// is released.
        /// </summary>
        private void StartStepping(int aDirection)
        {
            if (mSelectedHand == null)
            {
                return;
            }
            KeepConnection();
            mStepDirection = aDirection;
            int generation = ++mStepGeneration;
            Step();
            Device.StartTimer(TimeSpan.FromMilliseconds(STEP_INTERVAL_MS), () =>
            {
                if (generation != mStepGeneration || mStepDirection == 0)
                {
                    return false;
                }
                Step();
                return true;
            });
        }

        private void StopStepping()
        {
            mStepDirection = 0;
            mStepGeneration++;
        }

        private void Step()
        {
            HandType hand = mSelectedHand.Hand;
            mSteps.TryGetValue(hand, out int steps);
            steps += mStepDirection;
            mSteps[hand] = steps;
            mWatchView.AdjustHand(hand, steps * STEP_ANGLE);
        }

        #endregion

        #region Sending

        /// <summary>
        /// Sends the steps each hand was moved; when the watch has taken them the page closes.
        /// </summary>
        protected void SendButton_Clicked(object sender, EventArgs e)
        {
            StopStepping();
            ConnectingWatch watch = BLEManager.Instance.ConnectingWatch;
            if (watch == null)
            {
                return;
            }
            mWritingWatch = watch;
            watch.OnWriteResponse += Watch_OnWriteResponse;
            watch.WriteCharacteristic(new WatchSettingForHandSet(new Dictionary<HandType, int>(mSteps)));

            AdobeMobileAnalytics.Instance.ActionStartBLECommunication(watch.ModelName, ReasonOfConnection.HandSetSetting);
        }

        private void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != WatchConstants.GattTarget.HAND_SET)
            {
                return;
            }
            Device.BeginInvokeOnMainThread(async () =>
            {
                mWritingWatch.OnWriteResponse -= Watch_OnWriteResponse;
                mWritingWatch = null;
                if (e.Result == WatchConstants.GattResult.Success)
                {
                    AdobeMobileAnalytics.Instance.ActionSuccessBLECommunication();
                    mSteps.Clear();
                    Navigation.Pop();
                }
                else
                {
                    AdobeMobileAnalytics.Instance.ActionFailedBLECommunication();
                    await DisplayWriteResponseAlert(e.Result);
                }
            });
        }

        #endregion
    }
}
