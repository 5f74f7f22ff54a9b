/*
 * Shows the watch's battery level as a theme image and can make it blink. Setting BatteryLevel
 * looks the level up in IMAGE_KEYS and asks the app theme for that image.
 * StartAnimationIfNecessary starts a repeating opacity blink, but only for Low, Empty or Charge
 * and only if no blink is running. The blink runs until StopAnimation aborts it, so callers pair
 * the two.
 */
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Battery level of the connected watch, at the left of the home page's navigation bar. A low
    /// or charging battery blinks.
    /// </summary>
    internal class BatteryIndicatorView : CasioImage
    {
        public delegate void OnBatteryAnimationHandler(BatteryIndicatorView sender);

        private const string BLINK_ANIM_NAME = "BatteryIndicatorBlink";
        /// <summary>
        /// One full fade-out and fade-in cycle, in milliseconds.
        /// </summary>
        private const uint BLINK_DURATION = 1000;

        /// <summary>
        /// A level missing from this table would make UpdateImage throw KeyNotFoundException. Full
        /// and High share an image, and so do Empty and Charge.
        /// </summary>
        private static readonly Dictionary<WatchConstants.BatteryLevel, string> IMAGE_KEYS = new Dictionary<WatchConstants.BatteryLevel, string>
        {
            { WatchConstants.BatteryLevel.Unknown, AppTheme.IMAGE_BATTERY_UNKNOWN },
            { WatchConstants.BatteryLevel.Full, AppTheme.IMAGE_BATTERY_LEVEL1 },
            { WatchConstants.BatteryLevel.High, AppTheme.IMAGE_BATTERY_LEVEL1 },
            { WatchConstants.BatteryLevel.MiddleHigh, AppTheme.IMAGE_BATTERY_LEVEL2 },
            { WatchConstants.BatteryLevel.Middle, AppTheme.IMAGE_BATTERY_LEVEL3 },
            { WatchConstants.BatteryLevel.MiddleLow, AppTheme.IMAGE_BATTERY_LEVEL4 },
            { WatchConstants.BatteryLevel.LowBuzzer, AppTheme.IMAGE_BATTERY_LEVEL5 },
            { WatchConstants.BatteryLevel.Low, AppTheme.IMAGE_BATTERY_LEVEL5_CHARGETRY },
            { WatchConstants.BatteryLevel.Empty, AppTheme.IMAGE_BATTERY_LEVEL5_CHARGENOW },
            { WatchConstants.BatteryLevel.Charge, AppTheme.IMAGE_BATTERY_LEVEL5_CHARGENOW },
        };

        private WatchConstants.BatteryLevel mBatteryLevel = WatchConstants.BatteryLevel.Unknown;

        /// <param name="aOwner">The page whose navigation bar shows the indicator.</param>
        public BatteryIndicatorView(HomePage aOwner)
        {
            AutomationId = "ATImage_Battery";
            Margin = new Thickness(9, 0, 0, 0);
            VerticalOptions = LayoutOptions.Center;
            // mBatteryLevel is still Unknown here, so the indicator starts with the
            // unknown-battery image.
            UpdateImage();
        }

        public WatchConstants.BatteryLevel BatteryLevel
        {
            get => mBatteryLevel;
            set
            {
                // Only the image changes here; a running blink keeps going until StopAnimation is
                // called.
                mBatteryLevel = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// Blinks when the battery needs charging; aHandler is told when the blinking starts.
        /// </summary>
        public void StartAnimationIfNecessary(OnBatteryAnimationHandler aHandler)
        {
            // The early return also skips aHandler, so the handler is told only when a new blink
            // actually starts.
            if (!NeedsCharging() || this.AnimationIsRunning(BLINK_ANIM_NAME))
            {
                return;
            }
            var blink = new Animation();
            // With a 1000 ms cycle, opacity falls from 1 to 0.2 over 500 ms and then climbs back
            // over the next 500 ms.
            blink.Add(0, 0.5, new Animation((v) => Opacity = v, 1, 0.2));
            blink.Add(0.5, 1, new Animation((v) => Opacity = v, 0.2, 1));
            // Frames come every 16 ms. The repeat callback always returns true, so the blink loops
            // until aborted, and the finished callback puts opacity back at 1.
            blink.Commit(this, BLINK_ANIM_NAME, 16, BLINK_DURATION, Easing.Linear, (v, c) => Opacity = 1, () => true);
            aHandler?.Invoke(this);
        }

        public void StopAnimation()
        {
            this.AbortAnimation(BLINK_ANIM_NAME);
            Opacity = 1;
        }

        private bool NeedsCharging()
        {
            return mBatteryLevel == WatchConstants.BatteryLevel.Low
                || mBatteryLevel == WatchConstants.BatteryLevel.Empty
                || mBatteryLevel == WatchConstants.BatteryLevel.Charge;
        }

        private void UpdateImage()
        {
            Source = App.Model.AppTheme().GetImageString(IMAGE_KEYS[mBatteryLevel]);
        }
    }
}
