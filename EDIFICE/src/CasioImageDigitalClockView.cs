/*
 * Shows a time as a horizontal row of digit images, with a separate colon image between the hours
 * and the minutes. Each digit's source is a base string followed by a two-digit number. The
 * ClockType fixed at construction decides whether seconds images exist and how a leading zero in
 * the hour is shown. Update stores a time, reassigns every digit source and re-lays out the row.
 * GetWidth adds up the current child widths and spacing.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using CASIO_UI_Kit;
namespace EDIFICE
{
    public class CasioImageDigitalClockView : StackLayout, ICasioClockView
    {
		const string FORMAT_SEPARATOR = ":";

        static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// SetTheme looks up the background color under this key.
        /// </summary>
        public static readonly string ThemeKey = "CasioDigitalClockView";

        string mDigitImageSourceBase;

        CasioImage mHourView1;
        CasioImage mHourView2;
        CasioImage mColonView;
        CasioImage mMinuteView1;
        CasioImage mMinuteView2;
        CasioImage mSecondView1;
        CasioImage mSecondView2;

        public ClockType Type { get; private set; }

        DateTime mTime = DateTime.Now;

        public enum ClockType
        {
            HMMSS,
            HHMM,
            HMM, 
        }

        public CasioImageDigitalClockView(string digitImageSourceBase, string colonImageSource, ClockType type)
        {
            Type = type;
            mDigitImageSourceBase = digitImageSourceBase;
            Orientation = StackOrientation.Horizontal;
            VerticalOptions = LayoutOptions.End;
            Spacing = 0;
            // HHMM and HMM put 2 units between images, while HMMSS packs them with no gap.
            if (Type == ClockType.HHMM || Type == ClockType.HMM) { Spacing = 2; }
            mHourView1 = new CasioImage();
            mHourView2 = new CasioImage();
            mColonView = new CasioImage { Source = colonImageSource };
            mMinuteView1 = new CasioImage();
            mMinuteView2 = new CasioImage();
            Children.Add(mHourView1);
            Children.Add(mHourView2);
            Children.Add(mColonView);
            Children.Add(mMinuteView1);
            Children.Add(mMinuteView2);
            // Seconds images exist only for HMMSS; otherwise these fields stay null, and GetWidth
            // and OnTimeChanged check for that.
            if (Type == ClockType.HMMSS)
            {
                mSecondView1 = new CasioImage();
                mSecondView2 = new CasioImage();
                Children.Add(mSecondView1);
                Children.Add(mSecondView2);
            }
            Initialize();

            // A theme is applied only when the running Application implements ICasioUIKit.
            var app = Application.Current as CASIO_UI_Kit.ICasioUIKit;
            if (app != null)
            {
                SetTheme(app.GetTheme());
            }
        }

        /// <summary>
        /// This gives every digit a source from the construction-time clock before the first
        /// Update.
        /// </summary>
        protected void Initialize()
        {
            OnTimeChanged(mTime);
        }

        /// <summary>
        /// A utility method that returns the width of this view.
        /// </summary>
        public double GetWidth()
        {
            double width = 0;

            // The leading hour digit counts only when visible. HMM hides it by opacity, so its
            // width still counts there.
            if (mHourView1.IsVisible) { width += mHourView1.Width + Spacing; }
            width += mHourView2.Width + Spacing;
            width += mColonView.Width + Spacing;
            width += mMinuteView1.Width + Spacing;
            width += mMinuteView2.Width;
            // The first seconds digit adds spacing on both sides of itself, matching the gaps
            // between the other images.
            if (mSecondView1 != null) { width += Spacing + mSecondView1.Width + Spacing; }
            if (mSecondView2 != null) { width += mSecondView2.Width; }
            return width;
        }

        void OnTimeChanged(DateTime aTime)
        {
            // For example, 9:05:07 gives a tens-of-hours value of 0, an hour digit of 9, minute
            // digits 0 and 5, and second digits 0 and 7.
            int hour = aTime.Hour / 10;
            mHourView1.Source = ToImageSourceFromNumber(hour);
            if (Type == ClockType.HMMSS)
            {
                // HMMSS removes a zero tens-of-hours digit from the row, so 9:05:07 becomes one
                // image narrower.
                mHourView1.IsVisible = (hour == 0 ? false : true);
            }
            else
            {
                mHourView1.IsVisible = true;
                if (Type == ClockType.HMM)
                {
                    // HMM keeps a zero tens-of-hours slot but makes it transparent, so the other
                    // digits keep their positions. HHMM shows the zero.
                    mHourView1.Opacity = (hour == 0 ? 0 : 1);
                }
            }
            mHourView2.Source = ToImageSourceFromNumber(aTime.Hour % 10);

            mMinuteView1.Source = ToImageSourceFromNumber(aTime.Minute / 10);
            mMinuteView2.Source = ToImageSourceFromNumber(aTime.Minute % 10);

            if (mSecondView1 != null) { mSecondView1.Source = ToImageSourceFromNumber(aTime.Second / 10); }
            if (mSecondView2 != null) { mSecondView2.Source = ToImageSourceFromNumber(aTime.Second % 10); }

			// The children are laid out again in the current bounds right away. Invalidating also
			// asks for a new measure, because the row's width can change with the leading digit.
			Layout(Bounds);
            InvalidateLayout();
        }

        public void Update(DateTime aDateTime)
        {
            // Stores the time before redrawing the digits from it.
            mTime = aDateTime;
            OnTimeChanged(aDateTime);
        }

		public void UpdateLayout()
		{
			InvalidateLayout();
		}

		public Xamarin.Forms.Color ColorFilter { get; set; }

        public void SetTheme(ICasioTheme aTheme)
        {
            BackgroundColor = aTheme.GetBackgroundColor(ThemeKey);
        }

        string ToImageSourceFromNumber(int aNum)
        {
            // The number is padded to two digits, so a base of "num" and 7 gives "num07".
            return string.Format("{0}{1:00}", mDigitImageSourceBase, aNum);
        }
    }
}
