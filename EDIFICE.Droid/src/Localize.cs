/*
 * Maps the Android default locale to a .NET CultureInfo and makes it the current culture; the
 * assembly Dependency attribute registers the class with the Xamarin.Forms DependencyService under
 * ILocalize. SetLocale tries its own tag first and falls back to GetCurrentCultureInfo, which then
 * tries the bare language and finally "en".
 */
using System;
using System.Globalization;
using EDIFICE.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(Localize))]

namespace EDIFICE.Droid
{
	public class Localize : ILocalize
	{
		public void SetLocale()
		{
			var localeId = Java.Util.Locale.Default.ToString().Replace("_", "-");
			if (localeId.Substring(0, 2) == "pt")
			{
				localeId = "pt-BR";
			}
			CultureInfo ci = null;
			try
			{
				ci = new CultureInfo(localeId);
			}
			catch
			{
				ci = GetCurrentCultureInfo();
			}

			System.Threading.Thread.CurrentThread.CurrentCulture = ci;
			System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
			System.Console.WriteLine("SetLocale: " + ci.Name);
		}

		public void SetCurrentCultureInfo(string cultureName)
		{
			// Unlike SetLocale, an unknown name is not caught, so the CultureInfo constructor's
			// exception reaches the caller.
			CultureInfo.CurrentCulture = new CultureInfo(cultureName);
			CultureInfo.CurrentUICulture = new CultureInfo(cultureName);
			System.Console.WriteLine("SetLocale: " + cultureName);
		}

		public CultureInfo GetCurrentCultureInfo()
		{
			var androidLocale = Java.Util.Locale.Default;
			var netLanguage = androidLocale.ToString().Replace("_", "-");
			var lang = netLanguage.Substring(0, 2);
			if (lang == "pt")
			{
				netLanguage = "pt-BR";
			}
			else if (lang == "zh")
			{
				// Java writes scripted locales as, for example, "zh_CN_#Hans", which is not a
				// valid .NET name, so the tag is rebuilt from language and script as "zh-Hans".
				if (netLanguage.IndexOf('#') >= 0)
				{
					netLanguage = androidLocale.Language + "-" + androidLocale.Script;
				}
			}
			var res = default(CultureInfo);
			try
			{
				res = new CultureInfo(netLanguage);
			}
			catch
			{
				//try culture info with just language (no country)
				try
				{
					res = new CultureInfo(androidLocale.Language);
				}
				catch
				{
					//return some valid CultureInfo so the app does not crash
					res = new CultureInfo("en");
				}
			}
			return res;
		}
	}
}
