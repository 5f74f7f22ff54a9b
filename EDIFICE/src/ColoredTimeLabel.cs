/*
 * A two-part label shows a TimeSpan as "HH:MM'SS.mmm". Leading zeros and separators go in one
 * label and the rest of the digits go in a second label, so the two parts can have different
 * colours. Setting Time rebuilds both texts and requests a relayout. LayoutChildren then places
 * the two labels side by side, using text widths measured through the dependency service.
 */
using System;
using Xamarin.Forms;
using CASIO_UI_Kit;

namespace EDIFICE
{
    public class ColoredTimeLabel : AbsoluteLayout
    {
        private CasioLabel HeadLabel { get; set; }
        private CasioLabel TailLabel { get; set; }

        /// <summary>
        /// Backing field for Time; the labels are built from it by UpdateLabels.
        /// </summary>
        private TimeSpan mTime = TimeSpan.Zero;
        public TimeSpan Time
        {
            set
            {
                // The labels are rebuilt and relaid only when the value actually changes, so
                // setting the same time repeatedly costs nothing.
                bool modified = TimeSpan.Compare(mTime, value) != 0;
                mTime = value;
                if (modified)
                {
                    UpdateLabels();
                    // Triggers LayoutChildren, which moves the tail label to match the head
                    // label's new measured width.
                    ForceLayout();
                }
            }
            get { return mTime; }
        }

        public Color HeadColor
        {
            set { HeadLabel.TextColor = value; }
            get { return HeadLabel.TextColor; }
        }

        public Color TailColor
        {
            set { TailLabel.TextColor = value; }
            get { return TailLabel.TextColor; }
        }

        public double FontSize
        {
            set
            {
                HeadLabel.FontSize = value;
                TailLabel.FontSize = value;
                ForceLayout();
            }
            // Both labels are always set together, so reading the head label's size is enough.
            get { return HeadLabel.FontSize; }
        }

        public string DesignFont
        {
            set
            {
                HeadLabel.DesignFont = value;
                TailLabel.DesignFont = value;
                ForceLayout();
            }
            get { return HeadLabel.DesignFont; }
        }
        public ColoredTimeLabel() : base()
        {
            HeadLabel = new CasioLabel()
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = 12,
                TextColor = Color.FromHex("#284d99")
            };
            TailLabel = new CasioLabel()
            {
                DesignFont = CasioLabel.HELVETICA_NEUE_REGULAR,
                FontSize = 12,
                TextColor = Color.White
            };
            Children.Add(HeadLabel);
            Children.Add(TailLabel);
            // Fills the labels for TimeSpan.Zero, so the whole "00:00'00.000" starts in the head
            // colour.
            UpdateLabels();
        }

        private void UpdateLabels()
        {
            // The hour part is capped at 99 so it stays two digits for durations of 100 hours or
            // more.
            int hour = Math.Min(99, (int)Math.Floor(Time.TotalHours));
            string time = $"{hour:D2}:{Time.Minutes:D2}'{Time.Seconds:D2}.{Time.Milliseconds:D3}";
            // Zero and negative times skip the split and put all text in the head label.
            if (Time.TotalMilliseconds > 0)
            {
                int index = 0;
                foreach (char c in time)
                {
                    if ('1' <= c && c <= '9')
                        break;
                    index++;
                }
                // The head is capped at 4 characters. For 00:05'12.345 the first nonzero digit is
                // at index 4, giving head "00:0" and tail "5'12.345". For 00:00'03.000 the scan
                // stops at 7 but is capped to 4. For 12:… the head is empty.
                index = Math.Min(4, index);
                HeadLabel.Text = time.Substring(0, index);
                TailLabel.Text = time.Substring(index);
            }
            else
            {
                HeadLabel.Text = time;
                TailLabel.Text = "";
            }

            var width1 = DependencyService.Get<IDependencyUtils>().GetMeasureText(HeadLabel);
            var width2 = DependencyService.Get<IDependencyUtils>().GetMeasureText(TailLabel);
            var height = HeadLabel.HeightRequest;
            // The minimum size is the sum of the two measured text widths, with the head label's
            // requested height.
            MinimumWidthRequest = width1 + width2;
            MinimumHeightRequest = height;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);
            // Layout passes with no size yet are skipped, leaving the previous bounds in place.
            if (width > 0 && height > 0)
            {
                var width1 = DependencyService.Get<IDependencyUtils>().GetMeasureText(HeadLabel);
                var width2 = DependencyService.Get<IDependencyUtils>().GetMeasureText(TailLabel);
                var height1 = HeadLabel.HeightRequest;
                var r1 = new Rectangle(0, 0, width1, height1);
                // The tail starts exactly where the head's measured text ends, so the two parts
                // read as one string.
                var r2 = new Rectangle(width1, r1.Y, width2, height1);
                AbsoluteLayout.SetLayoutBounds(HeadLabel, r1);
                AbsoluteLayout.SetLayoutBounds(TailLabel, r2);
            }
        }
    }
}
