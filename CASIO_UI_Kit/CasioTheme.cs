using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    public enum BaseThemeColor
    {
        BLACK,
        WHITE,
    }

    /// <summary>
    /// Colours, fonts, images, texts and sizes by theme key.
    /// </summary>
    public interface ICasioTheme
    {
        Color GetTextColor(string themeKey);

        Color GetBackgroundColor(string themeKey);

        string GetDesignFont(string themeKey);

        /// <summary>
        /// An image resource name, or null for no image.
        /// </summary>
        string GetImageString(string themeKey);

        string GetText(string themeKey);

        double GetSize(string themeKey);

        BaseThemeColor GetBaseThemeColor(string themeKey);
    }

    /// <summary>
    /// Base of the app's themes.
    /// </summary>
    public abstract class CasioTheme : ICasioTheme
    {
        /// <summary>Height of a standard list cell.</summary>
        public const double HEIGHT_STANDARD_CELL = 44;

        public abstract Color GetTextColor(string themeKey);

        public abstract Color GetBackgroundColor(string themeKey);

        public abstract string GetDesignFont(string themeKey);

        public abstract string GetImageString(string themeKey);

        public abstract string GetText(string themeKey);

        public abstract double GetSize(string themeKey);

        public abstract BaseThemeColor GetBaseThemeColor(string themeKey);
    }
}
