using System;
using System.Globalization;
using CASIO_Lib;
using CASIO_Lib.Native;
using Xamarin.Forms;

namespace EDIFICE.Managers.AutoTest
{
	/// <summary>
	/// What MainActivity's exported AutoTest_* methods do for a test driver. Each returns a short
	/// text: the state asked for, "OK" once done, or "NG: ..." when it cannot be done. The watch
	/// library offers no way to fake watch results (connection outcomes, check results, battery
	/// level, histories), so those requests answer "NG".
	/// </summary>
	public static class AutoTestUtils
	{
		private const string OK = "OK";

		/// <summary>The cultures the app ships its texts in, in the order SetNextCultureInfo walks them.</summary>
		private static readonly string[] CULTURE_NAMES = { "en-US", "ja-JP", "de-DE", "es-ES", "fr-FR", "it-IT", "pt-BR", "zh-Hans" };

		public static string AutoTest_RunningMode()
		{
			return Library.Instance.RunningMode.ToString();
		}

		public static string AutoTest_SetRunningMode(string watchModel)
		{
			if (!Enum.TryParse(watchModel, true, out WatchConstants.WatchModel model))
			{
				return NG($"unknown watch model {watchModel}");
			}
			Library.Instance.SetRunningMode(RunningMode.DEMO_MODE, model);
			return Library.Instance.RunningMode.ToString();
		}

		public static string AutoTest_ResetRunningMode()
		{
			Library.Instance.ResetRunningMode();
			return Library.Instance.RunningMode.ToString();
		}

		public static string AutoTest_RegisteredWatch(string watchModel, string watchId)
		{
			RegisteredWatch watch = BLEManager.Instance.GetRegisteredWatch(watchId);
			return (watch != null && string.Equals(watch.ModelName, watchModel, StringComparison.OrdinalIgnoreCase)) ? OK : NG($"{watchModel} {watchId} is not registered");
		}

		public static string AutoTest_OnNewWatchFound(string watchModel, string watchId)
		{
			return NotSupported(nameof(AutoTest_OnNewWatchFound));
		}

		public static string AutoTest_OnNewWatchNotFound()
		{
			return NotSupported(nameof(AutoTest_OnNewWatchNotFound));
		}

		/// <summary>Connects to the watch; a failing or failing-but-registered outcome cannot be made.</summary>
		public static string AutoTest_ConnectNewWatch(string watchModel, string watchId, bool success, bool registered)
		{
			if (!success)
			{
				return NotSupported(nameof(AutoTest_ConnectNewWatch));
			}
			BLEManager.Instance.ConnectWatch(watchId);
			return OK;
		}

		/// <summary>The connection state of the watch (DISCONNECTED when another watch or none is connecting).</summary>
		public static string AutoTest_ConnectingWatch(string watchModel, string watchId, bool b)
		{
			ConnectingWatch watch = BLEManager.Instance.ConnectingWatch;
			return (watch != null && watch.Identifier == watchId) ? watch.ConnectionState.ToString() : ConnectionState.DISCONNECTED.ToString();
		}

		public static string AutoTest_ConnectedWatch(string watchModel, string watchId, bool success, bool unregistered, int n)
		{
			return NotSupported(nameof(AutoTest_ConnectedWatch));
		}

		public static string AutoTest_DisconnectWatch(string watchModel, string watchId)
		{
			BLEManager.Instance.DisconnectWatch(watchId);
			return OK;
		}

		public static string AutoTest_ManualSynchroTime(string watchModel, string watchId)
		{
			BLEManager.Instance.ForcedTimeAdjust(watchId);
			return OK;
		}

		public static string AutoTest_AutoSynchroTime(string watchModel, string watchId)
		{
			return NotSupported(nameof(AutoTest_AutoSynchroTime));
		}

		public static string AutoTest_FindPhone(string watchModel, string watchId)
		{
			return NotSupported(nameof(AutoTest_FindPhone));
		}

		public static string AutoTest_WriteSettingsFailed()
		{
			return NotSupported(nameof(AutoTest_WriteSettingsFailed));
		}

		public static string AutoTest_WriteSettingsMovingHand()
		{
			return NotSupported(nameof(AutoTest_WriteSettingsMovingHand));
		}

		public static string AutoTest_SetTimeAdjustmentHistoriesOnCurrentConnectingWatch(int count)
		{
			return NotSupported(nameof(AutoTest_SetTimeAdjustmentHistoriesOnCurrentConnectingWatch));
		}

		public static string AutoTest_SetCheckBatteryResult(bool support)
		{
			return NotSupported(nameof(AutoTest_SetCheckBatteryResult));
		}

		public static string AutoTest_SetCheckSolarCellResult(bool support)
		{
			return NotSupported(nameof(AutoTest_SetCheckSolarCellResult));
		}

		public static string AutoTest_SetCheckMagneticFieldResult()
		{
			return NotSupported(nameof(AutoTest_SetCheckMagneticFieldResult));
		}

		public static string AutoTest_SetBatteryLevelOnCurrentConnectingWatch(int batteryLevel)
		{
			return NotSupported(nameof(AutoTest_SetBatteryLevelOnCurrentConnectingWatch));
		}

		public static string AutoTest_BleStatus()
		{
			return BLEManager.Instance.BLEManagerState.ToString();
		}

		public static string AutoTest_BleOff()
		{
			return NotSupported(nameof(AutoTest_BleOff));
		}

		public static string AutoTest_BleOn()
		{
			return NotSupported(nameof(AutoTest_BleOn));
		}

		public static string AutoTest_CultureInfo()
		{
			return CultureInfo.CurrentUICulture.Name;
		}

		public static string AutoTest_SetCultureInfo(string cultureName)
		{
			DependencyService.Get<ILocalize>().SetCurrentCultureInfo(cultureName);
			return CultureInfo.CurrentUICulture.Name;
		}

		/// <summary>Switches to the culture after the current one in CULTURE_NAMES (the first one after the last, or from any other).</summary>
		public static string AutoTest_SetNextCultureInfo()
		{
			int index = Array.IndexOf(CULTURE_NAMES, CultureInfo.CurrentUICulture.Name);
			return AutoTest_SetCultureInfo(CULTURE_NAMES[(index + 1) % CULTURE_NAMES.Length]);
		}

		public static string AutoTest_SetNextTransmitWatchData()
		{
			return NotSupported(nameof(AutoTest_SetNextTransmitWatchData));
		}

		public static string AutoTest_SetCountryCode(string countryCode)
		{
			return NotSupported(nameof(AutoTest_SetCountryCode));
		}

		public static string AutoTest_GetCountryCode()
		{
			return Java.Util.Locale.Default.Country;
		}

		private static string NotSupported(string name)
		{
			return NG($"{name} is not supported by the watch library");
		}

		private static string NG(string reason)
		{
			return "NG: " + reason;
		}
	}
}
