/*
 * Builds a settings-style page with two tappable rows that hand the app's event logs to a platform
 * service obtained from DependencyService. Both click handlers build the same identifier string
 * from device and app information and pass it with the same date range and level filter. They
 * differ only in the call: LoadEventLogs for the text row, ExportEventLogs with an extra null
 * argument for the ZIP row. The page keeps no state between taps.
 */
using System;
using System.Text;
using CASIO_UI_Kit;
using CASIO_Lib;
using CasioEventLogger;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class AboutShareDiagnosticLogPage : GshockAppPage
    {
        public AboutShareDiagnosticLogPage()
        {
            Title = "診断ログ共有";

            // The label is a child of the row button, and the layout flags below size it by
            // proportion so it fills the whole row.
            CasioLabel lToTextLabel = new CasioLabel
            {
                AutomationId = "ATLabel_ToText",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = "イベントログをテキストとして共有",
            };
            AbsoluteLayout.SetLayoutFlags(lToTextLabel, AbsoluteLayoutFlags.All);
            // With AbsoluteLayoutFlags.All, the bounds (0, 0, 1, 1) read as fractions of the
            // parent, so the label covers the full button area.
            AbsoluteLayout.SetLayoutBounds(lToTextLabel, new Rectangle(0, 0, 1, 1));
            CasioSettingLineButton lToTextButton = new CasioSettingLineButton()
            {
                AutomationId = "ATButton_ToText",
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children = { lToTextLabel },
            };
            lToTextButton.Clicked += ToTextButton_Clicked;

            CasioLabel lToZipLabel = new CasioLabel
            {
                AutomationId = "ATLabel_ToZip",
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = "イベントログをZIP書庫として共有",
            };
            AbsoluteLayout.SetLayoutFlags(lToZipLabel, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lToZipLabel, new Rectangle(0, 0, 1, 1));
            CasioSettingLineButton lToZipButton = new CasioSettingLineButton()
            {
                AutomationId = "ATButton_ToZip",
                Style = SettingsStyle.SettingCellSingleStyle(),
                Children = { lToZipLabel },
            };
            lToZipButton.Clicked += ToZipButton_Clicked;

            // The first separator takes the settings line style, while the last one under the ZIP
            // row keeps its default style.
            StackLayout lStackLayout = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children =
                {
                    lToTextButton,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle(), },
                    lToZipButton,
                    new CasioSeparator()
                }
            };
            Content = lStackLayout;
        }

        private void ToTextButton_Clicked(object sender, EventArgs e)
        {
            // The identifier joins four values with underscores, so a model "ModelX" on OS "12"
            // running app "EDIFICE" 1.2 gives "ModelX_12_EDIFICE_1.2".
            StringBuilder lSB = new StringBuilder();
            lSB.Append(DeviceInfo.Model).Append("_").Append(DeviceInfo.VersionString).Append("_");
            lSB.Append(AppInfo.Name).Append("_").Append(AppInfo.VersionString);

            IDependencyUtils lUtils = DependencyService.Get<IDependencyUtils>();
            // The range runs from 1 January 2000 to the current local time, so in practice every
            // stored entry falls inside it. The predicate then keeps only Assert, Error and Fatal
            // entries.
            lUtils.LoadEventLogs(new DateTime(2000, 1, 1), DateTime.Now, lSB.ToString(), (CasioEventLog l) =>
             {
                 return l.Level == CasioEventLogLevel.Assert || l.Level == CasioEventLogLevel.Error || l.Level == CasioEventLogLevel.Fatal;
             });
        }

        private void ToZipButton_Clicked(object sender, EventArgs e)
        {
            StringBuilder lSB = new StringBuilder();
            lSB.Append(DeviceInfo.Model).Append("_").Append(DeviceInfo.VersionString).Append("_");
            lSB.Append(AppInfo.Name).Append("_").Append(AppInfo.VersionString);

            IDependencyUtils lUtils = DependencyService.Get<IDependencyUtils>();
            // This uses the same identifier, range and filter as the text handler, so both rows
            // select the same entries. Only the service method differs, plus the trailing null
            // argument.
            lUtils.ExportEventLogs(new DateTime(2000, 1, 1), DateTime.Now, lSB.ToString(), (CasioEventLog l) =>
            {
                return l.Level == CasioEventLogLevel.Assert || l.Level == CasioEventLogLevel.Error || l.Level == CasioEventLogLevel.Fatal;
            }, null);
        }
    }
}
