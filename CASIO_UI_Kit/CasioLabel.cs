using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A label in one of the app's design fonts, with truncation, extra line spacing and a
    /// minimum font size for fitting.
    /// </summary>
    public class CasioLabel : Label
    {
        public enum CasioLabelFontFamily
        {
            Default,
            Light,
            Roboto,
            Number,
            Title,
            ProFont,
            HelveticaNeue,
        }

        public enum CasioLabelTruncate
        {
            None,
            End,
            Middle,
        }

        public const string ThemeKey = "CasioLabel";

        /// <summary>
        /// Space the platform's label adds above the text.
        /// </summary>
        public const double CASIO_LABEL_TOP_MARGIN = 1;

        public const string TITLE = "Title";
        public const string HELVETICA_NEUE_BOLD = "HelveticaNeue-Bold";
        public const string HELVETICA_NEUE_LIGHT = "HelveticaNeue-Light";
        public const string HELVETICA_NEUE_MEDIUM = "HelveticaNeue-Medium";
        public const string HELVETICA_NEUE_REGULAR = "HelveticaNeue";
        public const string HIRA_KAKU_PRO_N_W6 = "HiraKakuProN-W6";
        public const string CO2_REGULAR = "CO2-Regular";
        public const string ROBOTO_LIGHT = "Roboto-Light";
        public const string ROBOTO_MEDIUM = "Roboto-Medium";
        public const string ROBOTO_REGULAR = "Roboto-Regular";
        public const string ROBOTO_BOLD = "Roboto-Bold";
        public const string OSWALD_MEDIUM = "Oswald-Medium";
        public const string OSWALD_DEMIBOLD = "Oswald-DemiBold";
        public const string CRIMSONTEXT_ROMAN = "CrimsonText-Roman";

        /// <summary>
        /// Share of the font size that lies below the baseline.
        /// </summary>
        private const double DESCENT_RATIO = 0.2;

        public static readonly BindableProperty LineSpacingExtraProperty =
            BindableProperty.Create(nameof(LineSpacingExtra), typeof(double), typeof(CasioLabel), 0.0,
                propertyChanged: (bindable, oldValue, newValue) => ((CasioLabel)bindable).UpdateLineHeight());

        private string mDesignFont;
        private CasioLabelTruncate mEllipsize = CasioLabelTruncate.None;

        public CasioLabel()
        {
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                TextColor = theme.GetTextColor(ThemeKey);
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == FontSizeProperty.PropertyName)
                {
                    UpdateLineHeight();
                }
            };
        }

        /// <summary>
        /// The design font's name; it is the label's font family.
        /// </summary>
        public string DesignFont
        {
            get { return mDesignFont; }
            set
            {
                mDesignFont = value;
                FontFamily = value;
            }
        }

        public CasioLabelFontFamily NonJapaneseFontFamily { get; set; }

        public CasioLabelTruncate Ellipsize
        {
            get { return mEllipsize; }
            set
            {
                mEllipsize = value;
                switch (value)
                {
                    case CasioLabelTruncate.End:
                        LineBreakMode = LineBreakMode.TailTruncation;
                        break;
                    case CasioLabelTruncate.Middle:
                        LineBreakMode = LineBreakMode.MiddleTruncation;
                        break;
                    default:
                        LineBreakMode = LineBreakMode.WordWrap;
                        break;
                }
            }
        }

        /// <summary>
        /// Extra space between lines, in points.
        /// </summary>
        public double LineSpacingExtra
        {
            get { return (double)GetValue(LineSpacingExtraProperty); }
            set { SetValue(LineSpacingExtraProperty, value); }
        }

        /// <summary>
        /// The smallest size the font may be shrunk to when fitting the text.
        /// </summary>
        public double MinimumFontSize { get; set; }

        private void UpdateLineHeight()
        {
            if (FontSize > 0 && LineSpacingExtra != 0)
            {
                LineHeight = 1 + LineSpacingExtra / FontSize;
            }
        }

        public double GetFontMetricDescent()
        {
            return FontSize * DESCENT_RATIO;
        }

        /// <summary>
        /// Width of the text in this label's font.
        /// </summary>
        public double GetMesureText(string text)
        {
            var label = new Label { Text = text, FontSize = FontSize, FontFamily = FontFamily, FontAttributes = FontAttributes };
            return label.Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Width;
        }

        /// <summary>
        /// Makes the label fill its AbsoluteLayout parent; returns the label.
        /// </summary>
        public View InAbsoluteLayout()
        {
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0, 0, 1, 1));
            return this;
        }
    }

    /// <summary>
    /// A label showing a date.
    /// </summary>
    public class CasioDateView : CasioLabel
    {
        public new const string ThemeKey = "CasioDateView";

        private const string FORMAT = "yyyy/MM/dd ddd";

        public void Update(DateTime time)
        {
            Text = time.ToString(FORMAT);
        }
    }
}
