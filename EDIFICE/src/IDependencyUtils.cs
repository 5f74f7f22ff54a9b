/*
 * Declares the platform-dependent services that shared code calls through one interface. These
 * cover text and control measurement for CasioLabel and CasioEntry, license and legal texts, image
 * capture and trimming, launchers for system settings and pickers, permission queries and
 * requests, crash reporting, dialogs, and event-log export. Several members report back
 * asynchronously, either through a returned Task<string> or through a callback the caller passes
 * in, rather than through a return value.
 */
using CASIO_UI_Kit;

namespace EDIFICE
{
    public interface IDependencyUtils {
        double GetMeasureText(CasioLabel aLabel);
        double GetMeasureText(string aText, string aDesignFont, double aFontSize);
        double GetMeasureText(string aText, string aDesignFont, CasioLabel.CasioLabelFontFamily aNonJapaneseFontFamily, double aFontSize);
        double GetFontMetricsDescent(string aDesignFont, double aFontSize);
        double GetFontMetricsDescent(string aDesignFont, CasioLabel.CasioLabelFontFamily aNonJapaneseFontFamily, double aFontSize);
        [System.Obsolete("GetHeight is deprecated, please use GetHeight2 instead.")]
        double GetHeight(CasioLabel aLabel, double aWidth);
        /// <summary>
        /// Both the width here and on GetEntryHeight default to -1 when the caller omits it.
        /// </summary>
        double GetHeight2(CasioLabel aLabel, double aWidth = -1);
        double GetEntryHeight(CasioEntry aEntry, double aWidth = -1);
        string GetOSSLicenseSummary();
        int GetOSSLicenseCount();
        /// <summary>
        /// Title and body are fetched one index at a time and paired with the total reported by
        /// GetOSSLicenseCount.
        /// </summary>
        string GetOSSLicenseTitle(int index);
        string GetOSSLicenseBody(int index);
        string GetEulaHtml(string cultureName);
        string GetPrivacyNoticeHtml(string cultureName);
        /// <summary>
        /// Asynchronous: the resulting string arrives through the task, so callers must await it
        /// before using the value.
        /// </summary>
        System.Threading.Tasks.Task<string> CreateWorldTimeMapSelectedMarker(
            string filename, string baseFilename, string centerFilename, string targetFilename);
        System.Threading.Tasks.Task<string> CaptureScreen(string filename);
        void SendAppDate(CASIO_Lib.CityTimeInfo htCityTimeInfo);

        void LaunchLocationSourceSettings();
        void LaunchBluetoothSettings();
        /// <summary>
        /// The selection is delivered later through ICasioMusicPicker.OnMusicPicked on the supplied
        /// callback, not returned from this call.
        /// </summary>
        void LunchMusicPicker(ICasioMusicPicker aCallback);
        void LunchShare(string aTitle, string aSharedTextForTargetTime);

        void CloseExtraPage();
        void InitLibrary();

        bool IsApplicationInForeground();
        bool IsMainPageInForeground();

        bool IsSetLocationInfo();
        bool IsSetLocationPermission();

        void LaunchApplicationDetailsSettings();

        void OpenCasioWatchApp();
        System.Threading.Tasks.Task<string> TrimImage(
            string srcImageResource, int left, int top, int width, int height, string dstFilename);
        void RequestAppPermissions();

        bool IsEnableLunchDemoModePage();
        void LunchPermissionPageForDemoMode(System.Action callback);


        bool IsCalendarPermissions();
        /// <summary>
        /// Unlike IsCalendarPermissions, this lets callers tell an undecided permission state apart
        /// from a granted or refused one.
        /// </summary>
        bool IsNotDeterminedCalendarPermissions();
        /// <summary>
        /// The callback is how the caller learns that the request has finished.
        /// </summary>
        void RequestCalendarPermissions(System.Action aCallback);
        void RequestSyncCalendarForScheduleTimerAccounts();

        double GetSplashScreenHeight();

        void EnableCrashlytics();
        void SendCrashlyticsLogException(System.Exception e);

        void ShowStoreCommentDialog();
        void ShowTimeAdjustmentCheckDialog(bool isTimeAdjustmentNormal);
        void ShowTimeAdjustmentTimeResolveDialog();
#pragma warning disable CA1054
        /// <summary>
        /// The filter is a predicate over CasioEventLogger.CasioEventLog entries, and both it and
        /// the completion callback default to null.
        /// </summary>
        void ExportEventLogs(System.DateTime aFromDate, System.DateTime aToDate, string aPrefix, System.Func<CasioEventLogger.CasioEventLog, bool> aFilter = null, System.Action aOnFinished = null);
        void LoadEventLogs(System.DateTime fromDate, System.DateTime toDate, string prefix, System.Func<CasioEventLogger.CasioEventLog, bool> filter = null);
        void SendTextToShare(string aText);
        string GetDiagnosticText();
#pragma warning restore
    }
}
