/*
 * Builds a page with two buttons that pass the stored event logs on, either through a platform
 * text-sharing call or as a ZIP export. Both click handlers build the same file name from the
 * device model, OS version, app name and app version joined by underscores. Both then ask the
 * platform IDependencyUtils service to process logs from a fixed start up to the current time. The
 * ZIP path first writes the platform diagnostic text into the event log one line per entry, so
 * those lines are included in the export.
 */
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Essentials;

using CasioEventLogger;
using CASIO_UI_Kit;

namespace EDIFICE
{
    /// <summary>
    /// Debug page reached from the same menu family as the digital attention settings page.
    /// </summary>
    public class DordarioMenuEventLogPage : GshockAppPage
    {
        public DordarioMenuEventLogPage()
        {
            this.Title = "Event Log";
        }

        /// <summary>
        /// Rebuilds both buttons and the layout each time the page appears, replacing any earlier
        /// content.
        /// </summary>
        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            // Content

            //TEXT
            var toTextButton = new CasioSettingLineButton
            {
                AutomationId = "ATButton_toText",
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    new CasioLabel
                    {
                        AutomationId = "ATLabel_toText",
                        VerticalTextAlignment = TextAlignment.Center,
                        Text = "Share event logs as text",
                    }.InAbsoluteLayout(),
                }
            };
            // The handler is a method on this page, and it is attached to a new button on each
            // appearance.
            toTextButton.Clicked += ToTextButton_Clicked;

            //ZIP
            var toZipButton = new CasioSettingLineButton
            {
                AutomationId = "ATButton_toZip",
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children =
                {
                    new CasioLabel
                    {
                        AutomationId = "ATLabel_toZip",
                        VerticalTextAlignment = TextAlignment.Center,
                        Text = "Archive event logs to ZIP",
                    }.InAbsoluteLayout(),
                }
            };
            toZipButton.Clicked += ToZipButton_Clicked;

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    toTextButton,
                    toZipButton
                },
            };

            this.Content = layout;
        }

        private void ToTextButton_Clicked(object sender, EventArgs e)
        {
            //Create file name
            var fileNameFormat = new StringBuilder();
            // With model X, OS version 1.0, app name App and app version 2.3, the two appends give
            // X_1.0_App_2.3.
            fileNameFormat.Append(DeviceInfo.Model).Append("_").Append(DeviceInfo.VersionString).Append("_");
            fileNameFormat.Append(AppInfo.Name).Append("_").Append(AppInfo.VersionString);

            var dp = DependencyService.Get<IDependencyUtils>();
            // The range runs from a fixed start in the past to DateTime.Now, so it covers every
            // log entry timestamped up to the click; the final argument is passed as null.
            dp.LoadEventLogs(new DateTime(2000, 1, 1), DateTime.Now, fileNameFormat.ToString(), null);
        }

        private void ToZipButton_Clicked(object sender, EventArgs e)
        {
            //Create file name
            var fileNameFormat = new StringBuilder();
            fileNameFormat.Append(DeviceInfo.Model).Append("_").Append(DeviceInfo.VersionString).Append("_");
            fileNameFormat.Append(AppInfo.Name).Append("_").Append(AppInfo.VersionString);

            var dp = DependencyService.Get<IDependencyUtils>();

            // One event object is reused for every diagnostic line, with only its Info dictionary
            // changed between calls.
            CasioEventLog aEvent = new CasioEventLog();
            aEvent.Source = "DordarioMenuEventLogPage";
            aEvent.Target = "none";
            aEvent.Level = CasioEventLogLevel.Info;
            String diagString = dp.GetDiagnosticText();

            // Splitting on newline alone leaves any carriage returns in the lines, and a trailing
            // newline yields a final empty line that is also logged.
            String[] lines = diagString.Split('\n');
            foreach(String aLine in lines)
            {
                // Clearing first leaves only the current line under the Diag key when the event is
                // added.
                aEvent.Info.Clear();
                aEvent.Info["Diag"] = aLine;
                CasioEventLoggerUtil.GetLogger().AddEventLog(aEvent);
            }

            // Runs after the loop, so the export is requested only once every diagnostic line has
            // been handed to the logger.
            dp.ExportEventLogs(new DateTime(2000, 1, 1), DateTime.Now, fileNameFormat.ToString(), null, null);
        }
    }
}
