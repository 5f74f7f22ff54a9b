using System;
using Xamarin.Forms;

namespace CASIO_UI_Kit
{
    /// <summary>
    /// Implemented by the app's Application: the kit asks it for the theme and for pages by name.
    /// </summary>
    public interface ICasioUIKit
    {
        ICasioTheme GetTheme();

        CasioContentPage CreateInstance(string className);
    }

    public interface ICasioClockView
    {
        void Update(DateTime time);
    }

    public interface ICasioTimeProvider
    {
        DateTime GetTime();
    }

    /// <summary>
    /// A watch face that CasioClockUpdater updates with the home and world times.
    /// </summary>
    public interface ICasioWatchView
    {
        void Update(DateTime home, DateTime world);
    }

    public interface IRadioGroupProperty
    {
    }

    public interface IRadioGroupObserver
    {
        void OnChangeButtonState(IRadioGroupProperty aCheckBox);
    }

    /// <summary>
    /// What a tap on a CasioCheckboxContainer does: Button reports it, RadioButton checks it,
    /// CheckBox toggles it.
    /// </summary>
    public enum CheckBoxMode
    {
        Button,
        RadioButton,
        CheckBox,
    }

    /// <summary>
    /// Access to the app's theme for the kit's own views.
    /// </summary>
    internal static class KitTheme
    {
        public static ICasioTheme Theme
        {
            get { return (Application.Current as ICasioUIKit)?.GetTheme(); }
        }
    }

    public static class CasioViewConstants
    {
        public const double STATUS_BAR_HEIGHT = 24;
        public const double NAVIGATION_BAR_HEIGHT = 56;
    }

    public static class CasioViewUtils
    {
        public static bool IsSameSize(double width1, double height1, double width2, double height2)
        {
            return Math.Abs(width1 - width2) < 0.5 && Math.Abs(height1 - height2) < 0.5;
        }
    }

    public static class CasioAnimUtils
    {
        /// <summary>
        /// Adds a child animation that runs from offset to offset+length of a total timeline.
        /// </summary>
        public static void AddAnimation(this Animation parent, Action<double> callback, double total, double offset, double length, double from, double to, Easing easing)
        {
            double begin = Math.Max(0, Math.Min(1, offset / total));
            double finish = Math.Max(begin, Math.Min(1, (offset + length) / total));
            parent.Add(begin, finish, new Animation(callback, from, to, easing));
        }
    }

    public static class CasioLayoutExtensions
    {
        /// <summary>
        /// Adds a child and returns the layout, so that children can be chained.
        /// </summary>
        public static T AddLayout<T>(this T layout, View view) where T : Layout<View>
        {
            layout.Children.Add(view);
            return layout;
        }
    }

    public static class ResXHelper
    {
    }

    public static class DictionaryExtensions
    {
    }
}

namespace CASIO_UI_Kit.Effects
{
    /// <summary>
    /// HomeWorldtimeCityInfoViewQXR510 names this namespace in a using and uses none of its types;
    /// a namespace exists only with a type in it.
    /// </summary>
    internal static class EffectsNamespace
    {
    }
}
