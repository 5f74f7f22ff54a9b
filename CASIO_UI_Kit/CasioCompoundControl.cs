using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// A tappable layout: a tap runs OnDown then OnClicked, which raises Clicked. Clicks within
    /// ButtonClickDisablePeriod milliseconds of the last one are dropped.
    /// </summary>
    public class CasioCompoundControl : AbsoluteLayout
    {
        public event EventHandler Clicked;

        /// <summary>
        /// The control is pressed (before Clicked, which comes on release).
        /// </summary>
        public event EventHandler Down;

        private DateTime mLastClick = DateTime.MinValue;

        public CasioCompoundControl()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => OnTapped();
            GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Milliseconds after a click during which further clicks are ignored.
        /// </summary>
        public int ButtonClickDisablePeriod { get; set; } = 300;

        private void OnTapped()
        {
            if (!IsEnabled)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            if ((now - mLastClick).TotalMilliseconds < ButtonClickDisablePeriod)
            {
                OnCancel();
                return;
            }
            mLastClick = now;
            Down?.Invoke(this, EventArgs.Empty);
            OnDown();
            OnClicked();
        }

        /// <summary>
        /// The control is pressed.
        /// </summary>
        public virtual void OnDown()
        {
        }

        /// <summary>
        /// The press ended on the control: raises Clicked.
        /// </summary>
        public virtual void OnClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The press ended without a click.
        /// </summary>
        public virtual void OnCancel()
        {
        }

        /// <summary>
        /// Sets the opacity of every child of the given layout.
        /// </summary>
        public static void SetOpacityChildren(View parent, double opacity)
        {
            if (parent is Layout<View> layout)
            {
                foreach (View child in layout.Children)
                {
                    child.Opacity = opacity;
                }
            }
        }
    }

    /// <summary>
    /// A button of an icon and a text side by side.
    /// </summary>
    public class CasioButton : CasioCompoundControl
    {
        public const string ThemeKey = "CasioButton";

        private readonly StackLayout mStack;
        private readonly CasioImage mImage;
        private readonly CasioLabel mLabel;

        public CasioButton()
        {
            mImage = new CasioImage { IsVisible = false, VerticalOptions = LayoutOptions.Center };
            mLabel = new CasioLabel { VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            mStack = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, HorizontalOptions = LayoutOptions.Center };
            mStack.Children.Add(mImage);
            mStack.Children.Add(mLabel);
            Children.Add(mStack, new Rectangle(0.5, 0.5, 1, 1), AbsoluteLayoutFlags.All);

            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                mLabel.TextColor = theme.GetTextColor(ThemeKey);
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
        }

        public string Text
        {
            get { return mLabel.Text; }
            set { mLabel.Text = value; }
        }

        public Color TextColor
        {
            get { return mLabel.TextColor; }
            set { mLabel.TextColor = value; }
        }

        public double FontSize
        {
            get { return mLabel.FontSize; }
            set { mLabel.FontSize = value; }
        }

        public string DesignFont
        {
            get { return mLabel.DesignFont; }
            set { mLabel.DesignFont = value; }
        }

        public CasioLabel.CasioLabelFontFamily NonJapaneseFontFamily
        {
            get { return mLabel.NonJapaneseFontFamily; }
            set { mLabel.NonJapaneseFontFamily = value; }
        }

        public TextAlignment HorizontalTextAlignment
        {
            get { return mLabel.HorizontalTextAlignment; }
            set
            {
                mLabel.HorizontalTextAlignment = value;
                mStack.HorizontalOptions = value == TextAlignment.Start ? LayoutOptions.Start : value == TextAlignment.End ? LayoutOptions.End : LayoutOptions.Center;
            }
        }

        public TextAlignment VerticalTextAlignment
        {
            get { return mLabel.VerticalTextAlignment; }
            set { mLabel.VerticalTextAlignment = value; }
        }

        public ImageSource Source
        {
            get { return mImage.Source; }
            set
            {
                mImage.Source = value;
                mImage.IsVisible = value != null;
            }
        }

        /// <summary>
        /// Space between the icon and the text.
        /// </summary>
        public double Spacing
        {
            get { return mStack.Spacing; }
            set { mStack.Spacing = value; }
        }
    }

    /// <summary>
    /// A button showing one image.
    /// </summary>
    public class CasioImageButton : CasioCompoundControl
    {
        public const string ThemeKey = "CasioImageButton";

        private readonly CasioImage mImage;

        public CasioImageButton()
        {
            mImage = new CasioImage();
            Children.Add(mImage, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
        }

        public ImageSource Source
        {
            get { return mImage.Source; }
            set { mImage.Source = value; }
        }
    }

    /// <summary>
    /// A row of a settings list; its children are given by the caller.
    /// </summary>
    public class CasioSettingLineButton : CasioCompoundControl
    {
        public const string ThemeKey = "CasioSettingLineButton";

        public CasioSettingLineButton()
        {
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
        }
    }

    public class CasioSettingButton : CasioCompoundControl
    {
        /// <summary>
        /// Strings of the kit's setting buttons. The kit holds no translations: a key is its text.
        /// </summary>
        public static class Localize
        {
            public static string GetString(string key)
            {
                return key;
            }
        }
    }

    /// <summary>
    /// A button of the navigation bar.
    /// </summary>
    public class CasioNavigationBarButton : CasioCompoundControl
    {
        public const string ThemeKey = "CasioNavigationBarButton";

        public CasioNavigationBarButton()
        {
            ButtonClickDisablePeriod = 500;
            ICasioTheme theme = KitTheme.Theme;
            if (theme != null)
            {
                BackgroundColor = theme.GetBackgroundColor(ThemeKey);
            }
        }
    }

    /// <summary>
    /// The button that leaves demo mode.
    /// </summary>
    public class CasioDemoEscapeButton : CasioCompoundControl
    {
        public const string ThemeKey = "CasioDemoEscapeButton";
    }
}
