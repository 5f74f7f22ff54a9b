/*
 * Shows a TimeSpan as a row of number fields and writes typed values back into it. The constructor
 * calls the virtual BuildFields, which adds fields and separators in display order through
 * AddField and AddSeparator. It then calls ShowTime, which writes the current value into every
 * field through Show. Subclasses extend both methods to add seconds, or to add a year, month and
 * day ahead of the hour. Typed text flows from a field's TextChanged into Time, and a change to
 * Time flows back through the bindable property's callback to ShowTime; a flag set during Show
 * keeps these two paths from feeding each other.
 */
using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A time picker: hour and minute number fields. Time changes when a field is typed.
    /// </summary>
    public class CasioTimePickerView : StackLayout
    {
        /// <summary>
        /// Only a change to a different value reaches this callback, which then rewrites every
        /// field from the new value.
        /// </summary>
        public static readonly BindableProperty TimeProperty =
            BindableProperty.Create(nameof(Time), typeof(TimeSpan), typeof(CasioTimePickerView), TimeSpan.Zero,
                propertyChanged: (bindable, oldValue, newValue) => ((CasioTimePickerView)bindable).ShowTime());

        private string mDesignFont;
        private double mFontSize = 17;
        private Color mNumberColor = Color.Default;
        /// <summary>
        /// True only while Show writes a field, so the TextChanged that the write raises is not
        /// taken as typing.
        /// </summary>
        private bool mShowing;

        public CasioTimePickerView()
        {
            Orientation = StackOrientation.Horizontal;
            Spacing = 2;
            // BuildFields and ShowTime are virtual, so a subclass's overrides run here during base
            // construction; its field initializers have already run, but its constructor body has
            // not.
            BuildFields();
            ShowTime();
        }

        public TimeSpan Time
        {
            get { return (TimeSpan)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        public string DesignFont
        {
            get { return mDesignFont; }
            // Each of these setters restyles every child at once; fields added later get the
            // current values through the Style call in AddField.
            set { mDesignFont = value; Restyle(); }
        }

        public double FontSize
        {
            get { return mFontSize; }
            set { mFontSize = value; Restyle(); }
        }

        public Color NumberColor
        {
            get { return mNumberColor; }
            set { mNumberColor = value; Restyle(); }
        }

        protected Entry HourField { get; private set; }

        protected Entry MinuteField { get; private set; }

        protected virtual void BuildFields()
        {
            // Each callback rebuilds Time and keeps the parts it doesn't set: with Time 10:30:15,
            // typing 7 in the hour field gives 07:30:15.
            HourField = AddField(0, 23, v => Time = new TimeSpan(v, Time.Minutes, Time.Seconds));
            AddSeparator(":");
            MinuteField = AddField(0, 59, v => Time = new TimeSpan(Time.Hours, v, Time.Seconds));
        }

        protected virtual void ShowTime()
        {
            Show(HourField, Time.Hours);
            Show(MinuteField, Time.Minutes);
        }

        /// <summary>
        /// Adds a number field for min..max; a typed value in range is passed to onChanged.
        /// </summary>
        protected Entry AddField(int min, int max, Action<int> onChanged)
        {
            // MaxLength is the digit count of max, but at least 2: it is 2 for 23 and 59, and 4
            // for 2099. Show relies on it to pick the zero padding.
            var field = new Entry { Keyboard = Keyboard.Numeric, MaxLength = Math.Max(2, max.ToString().Length) };
            field.TextChanged += (sender, e) =>
            {
                // Text that isn't a number or is out of range, such as 75 in a minute field,
                // changes nothing here and stays in the field until the field loses focus.
                if (!mShowing && int.TryParse(e.NewTextValue, out int value) && value >= min && value <= max)
                {
                    onChanged(value);
                }
            };
            // Losing focus rewrites all fields from Time, which drops any rejected text.
            field.Unfocused += (sender, e) => ShowTimeNow();
            Children.Add(field);
            Style(field);
            return field;
        }

        protected void AddSeparator(string text)
        {
            var label = new Label { Text = text, VerticalTextAlignment = TextAlignment.Center };
            Children.Add(label);
            Style(label);
        }

        protected void Show(Entry field, int value)
        {
            if (field == null)
            {
                return;
            }
            mShowing = true;
            // Fields four digits wide are padded to four digits and the others to two: 7 shows as
            // 07, and 5 in a year field shows as 0005.
            field.Text = value.ToString(field.MaxLength > 2 ? "0000" : "00");
            mShowing = false;
        }

        protected void ShowTimeNow()
        {
            ShowTime();
        }

        private void Restyle()
        {
            foreach (View child in Children)
            {
                Style(child);
            }
        }

        /// <summary>
        /// Separators are labels and get the same font, size and colour as the fields; other child
        /// types are left as they are.
        /// </summary>
        private void Style(View view)
        {
            if (view is Entry entry)
            {
                entry.FontFamily = mDesignFont;
                entry.FontSize = mFontSize;
                entry.TextColor = mNumberColor;
            }
            else if (view is Label label)
            {
                label.FontFamily = mDesignFont;
                label.FontSize = mFontSize;
                label.TextColor = mNumberColor;
            }
        }
    }

    /// <summary>
    /// A time picker with hours, minutes and seconds.
    /// </summary>
    public class CasioTimePickerView2 : CasioTimePickerView
    {
        private Entry mSecondField;

        protected override void BuildFields()
        {
            // The seconds field goes after the hour and minute fields, so the base fields are
            // added first.
            base.BuildFields();
            AddSeparator(":");
            mSecondField = AddField(0, 59, v => Time = new TimeSpan(Time.Hours, Time.Minutes, v));
        }

        protected override void ShowTime()
        {
            base.ShowTime();
            Show(mSecondField, Time.Seconds);
        }
    }

    /// <summary>
    /// A date and time picker: year, month, day, hour and minute. A field that repeats (every
    /// year, month or day) is disabled. Time is the hour and minute; it is reported changed on
    /// any field's change.
    /// </summary>
    public class CasioTimePickerView3 : CasioTimePickerView
    {
        private Entry mYearField;
        private Entry mMonthField;
        private Entry mDayField;
        private int mStartYear = DateTime.Now.Year;
        private int mStartMonth = DateTime.Now.Month;
        private int mStartDay = DateTime.Now.Day;

        public int StartYear
        {
            get { return mStartYear; }
            // The setter raises the change notice under the Time property's name, although Time
            // itself is unchanged. The fields are not rewritten until ShowTime runs, for example
            // through UpdateTime.
            set { mStartYear = value; OnPropertyChanged(TimeProperty.PropertyName); }
        }

        public int StartMonth
        {
            get { return mStartMonth; }
            set { mStartMonth = value; OnPropertyChanged(TimeProperty.PropertyName); }
        }

        public int StartDay
        {
            get { return mStartDay; }
            set { mStartDay = value; OnPropertyChanged(TimeProperty.PropertyName); }
        }

        public int StartHour
        {
            get { return Time.Hours; }
            // Setting the hour or the minute this way zeroes the seconds: with Time 08:15:40,
            // StartHour = 9 gives 09:15:00.
            set { Time = new TimeSpan(value, Time.Minutes, 0); }
        }

        public int StartMinute
        {
            get { return Time.Minutes; }
            set { Time = new TimeSpan(Time.Hours, value, 0); }
        }

        public bool IsEnableYear
        {
            // This property is write-only: it turns the year field on or off. It needs BuildFields
            // to have run, which the constructor ensures.
            set { mYearField.IsEnabled = value; }
        }

        public bool IsEnableMonth
        {
            set { mMonthField.IsEnabled = value; }
        }

        public bool IsEnableDay
        {
            set { mDayField.IsEnabled = value; }
        }

        /// <summary>
        /// The last day a date can have: of that month of that year when both are fixed, of that
        /// month in a leap year when only the month is fixed, else 31.
        /// </summary>
        public static int MaxDay(int year, int month, bool isYearFixed, bool isMonthFixed)
        {
            // A month that isn't fixed, or that lies outside 1..12, gives 31. The range check also
            // keeps DaysInMonth from throwing on a bad month.
            if (!isMonthFixed || month < 1 || month > 12)
            {
                return 31;
            }
            // DaysInMonth accepts only years 1..9999; other years take the leap-year fallback
            // below.
            if (isYearFixed && year >= 1 && year <= 9999)
            {
                return DateTime.DaysInMonth(year, month);
            }
            // 2000 is a leap year, so February gives 29: MaxDay(0, 2, false, true) is 29, while
            // MaxDay(2023, 2, true, true) is 28.
            return DateTime.DaysInMonth(2000, month);
        }

        /// <summary>
        /// Shows the Start* values in the fields.
        /// </summary>
        public void UpdateTime()
        {
            ShowTime();
        }

        protected override void BuildFields()
        {
            // The date fields are added before the base hour and minute fields, so the screen
            // shows year/month/day and then hour:minute.
            mYearField = AddField(2000, 2099, v => StartYear = v);
            AddSeparator("/");
            mMonthField = AddField(1, 12, v => StartMonth = v);
            AddSeparator("/");
            mDayField = AddField(1, 31, v => StartDay = v);
            AddSeparator(" ");
            base.BuildFields();
        }

        protected override void ShowTime()
        {
            base.ShowTime();
            Show(mYearField, mStartYear);
            Show(mMonthField, mStartMonth);
            Show(mDayField, mStartDay);
        }
    }
}
