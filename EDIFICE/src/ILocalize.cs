/*
 * Contract for applying the locale and for setting or reading the current culture by name.
 */
using System.Globalization;

namespace EDIFICE
{
    public interface ILocalize
    {
        void SetLocale();
        void SetCurrentCultureInfo(string cultureName);
        CultureInfo GetCurrentCultureInfo();
    }
}
