/*
 * Two clock parts. CasioDigitalClockView lays out hour, separator, minute and second labels in a
 * row, passes font and color settings on to them, and fills them from a DateTime through Update.
 * CasioClockUpdater keeps a list of watch views and, between Start and Stop, ticks once a second
 * through the Xamarin.Forms timer, reading home and world times from its providers and passing
 * both to each view. A generation counter ties each timer to the Start that made it, so Stop and a
 * new Start never leave two timers feeding the views.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A digital clock: hour, separator, minute and (optionally) seconds labels side by side,
    /// and a summer time image shown while IsEnableSummerTime is set.
    /// </summary>
    public class CasioDigitalClockView : StackLayout
    {
        public const string ThemeKey = "CasioDigitalClockView";

        /// <summary>
        /// Sample texts; GetMaxWidth measures with them and the separator label shows
        /// TEST_SEPARATOR.
        /// </summary>
        public const string TEST_HOUR1 = "8";
        public const string TEST_HOUR2 = "88";
        public const string TEST_MINUTE = "88";
        public const string TEST_SECOND = "88";
        public const string TEST_SEPARATOR = ":";

        private CasioImage mDstImage;
        private bool mIsEnableSummerTime;

        public CasioDigitalClockView()
        {
            Orientation = StackOrientation.Horizontal;
            Spacing = 0;
            HourView = new CasioLabel { VerticalOptions = LayoutOptions.End };
            SeparatorView = new CasioLabel { Text = TEST_SEPARATOR, VerticalOptions = LayoutOptions.End };
            MinuteView = new CasioLabel { VerticalOptions = LayoutOptions.End };
            SecondView = new CasioLabel { VerticalOptions = LayoutOptions.End, IsVisible = false };
            Children.Add(HourView);
            Children.Add(SeparatorView);
            Children.Add(MinuteView);
            Children.Add(SecondView);
            // Without a theme the labels keep their default colors.
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                TextColor = theme.GetTextColor(ThemeKey);
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
        }

        public CasioLabel HourView { get; private set; }

        public CasioLabel MinuteView { get; private set; }

        public CasioLabel SecondView { get; private set; }

        public CasioLabel SeparatorView { get; private set; }

        /// <summary>
        /// The time shown, as "H:mm" (and "ss" when seconds are visible).
        /// </summary>
        public string Text
        {
            get
            {
                string text = HourView.Text + SeparatorView.Text + MinuteView.Text;
                // For 9:05:07 with seconds visible this gives "9:05 07", the seconds after a
                // space.
                return IsSecondTimeVisible ? text + " " + SecondView.Text : text;
            }
        }

        public string DesignFont
        {
            get { return HourView.DesignFont; }
            set
            {
                HourView.DesignFont = value;
                SeparatorView.DesignFont = value;
                MinuteView.DesignFont = value;
                SecondView.DesignFont = value;
            }
        }

        public double FontSize
        {
            get { return HourView.FontSize; }
            // SecondView is left out; its size is set through SecondFontSize.
            set
            {
                HourView.FontSize = value;
                SeparatorView.FontSize = value;
                MinuteView.FontSize = value;
            }
        }

        public double SecondFontSize
        {
            get { return SecondView.FontSize; }
            set { SecondView.FontSize = value; }
        }

        public Color TextColor
        {
            get { return HourView.TextColor; }
            set
            {
                HourView.TextColor = value;
                SeparatorView.TextColor = value;
                MinuteView.TextColor = value;
                SecondView.TextColor = value;
            }
        }

        public bool IsSecondTimeVisible
        {
            get { return SecondView.IsVisible; }
            set { SecondView.IsVisible = value; }
        }

        public bool IsEnableSummerTime
        {
            get { return mIsEnableSummerTime; }
            set
            {
                mIsEnableSummerTime = value;
                // The value is kept even with no image, so SetDstImage can apply it later.
                if (mDstImage != null)
                {
                    mDstImage.IsVisible = value;
                }
            }
        }

        /// <summary>
        /// The image that shows summer time; it follows IsEnableSummerTime.
        /// </summary>
        public void SetDstImage(CasioImage image)
        {
            mDstImage = image;
            // Reapplies the stored value so the new image shows or hides at once.
            IsEnableSummerTime = mIsEnableSummerTime;
        }

        public void Update(DateTime time)
        {
            // The hour is not padded while minutes and seconds are: 9:05:07 shows 9, 05 and 07.
            HourView.Text = time.Hour.ToString();
            MinuteView.Text = time.Minute.ToString("00");
            SecondView.Text = time.Second.ToString("00");
        }

        public double GetFontMetricDescent()
        {
            return HourView.GetFontMetricDescent();
        }

        /// <summary>
        /// Width of the widest time the clock can show in its fonts.
        /// </summary>
        public double GetMaxWidth()
        {
            // Measured with the two-digit hour so the width fits every hour.
            double width = HourView.GetMesureText(TEST_HOUR2) + SeparatorView.GetMesureText(TEST_SEPARATOR) + MinuteView.GetMesureText(TEST_MINUTE);
            if (IsSecondTimeVisible)
            {
                width += SecondView.GetMesureText(TEST_SECOND);
            }
            return width;
        }
    }

    /// <summary>
    /// Once a second while running, passes the home and world times of its providers to every
    /// registered watch.
    /// </summary>
    public class CasioClockUpdater : IDisposable
    {
        private readonly ICasioTimeProvider mHome;
        private readonly ICasioTimeProvider mWorld;
        private readonly List<ICasioWatchView> mWatches = new List<ICasioWatchView>();
        /// <summary>
        /// Raised by each Start and each Stop; a timer callback compares it with the value captured
        /// at its Start.
        /// </summary>
        private int mGeneration;

        public CasioClockUpdater(ICasioTimeProvider home, ICasioTimeProvider world)
        {
            mHome = home;
            mWorld = world;
        }

        public bool IsRunning { get; private set; }

        public void RegisterWatch(ICasioWatchView watch)
        {
            // Null and already registered views are ignored, so each view is updated once per
            // tick.
            if (watch != null && !mWatches.Contains(watch))
            {
                mWatches.Add(watch);
            }
        }

        public void UnregisterWatch(ICasioWatchView watch)
        {
            mWatches.Remove(watch);
        }

        public void UpdateClocks()
        {
            // Without providers the home time is the local clock and the world time equals the
            // home time.
            DateTime home = mHome != null ? mHome.GetTime() : DateTime.Now;
            DateTime world = mWorld != null ? mWorld.GetTime() : home;
            // Iterates a copy, so a view may unregister itself from inside Update.
            foreach (ICasioWatchView watch in mWatches.ToArray())
            {
                watch.Update(home, world);
            }
        }

        public void Start()
        {
            if (IsRunning)
            {
                return;
            }
            IsRunning = true;
            int generation = ++mGeneration;
            // The first update comes one second after Start, not at once.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // Returning false ends this timer. Start, Stop, Start gives generations 1, 2, 3:
                // the first timer sees 1 against 3 on its next tick and stops, so only the newest
                // runs.
                if (!IsRunning || generation != mGeneration)
                {
                    return false;
                }
                UpdateClocks();
                return true;
            });
        }

        public void Stop()
        {
            IsRunning = false;
            // Raising the generation stops the running timer even if Start is called again before
            // its next tick.
            mGeneration++;
        }

        public void Dispose()
        {
            Stop();
            // Also forgets every registered view.
            mWatches.Clear();
        }
    }
}
