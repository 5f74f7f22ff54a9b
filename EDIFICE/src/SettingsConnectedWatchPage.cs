using System;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Settings of one watch: a WATCH group of rows that open the watch's settings pages (usable
    /// only while the watch is connected) and an APP group of the app's settings for it. Each
    /// model builds its groups; this page lays them out and switches the rows with the
    /// connection.
    /// </summary>
    internal abstract class SettingsConnectedWatchPage : GshockAppPage
    {
        private const double ROW_HEIGHT = 44;

        private readonly IWatch mWatch;
        private bool mFollowConnection;

        protected abstract StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch);

        protected abstract StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch);

        /// <summary>
        /// Enables the watch rows while the watch is connected, disables them otherwise.
        /// </summary>
        protected abstract void ChangeButtonState(bool aConnectionStatus, IWatch aWatch);

        /// <param name="aFollowConnection">The rows follow the watch connecting and disconnecting while the page is shown.</param>
        public static SettingsConnectedWatchPage Create(IWatch aWatch, bool aFollowConnection)
        {
            SettingsConnectedWatchPage page;
            switch (aWatch.WatchModel)
            {
                case WatchConstants.WatchModel.QXMD5:
                    page = new SettingsConnectedWatchPageQXMD5(aWatch);
                    break;
                case WatchConstants.WatchModel.QXN900:
                    page = new SettingsConnectedWatchPageQXN900(aWatch);
                    break;
                case WatchConstants.WatchModel.QXR500:
                    page = new SettingsConnectedWatchPageQXR500(aWatch);
                    break;
                case WatchConstants.WatchModel.QXR510:
                    page = new SettingsConnectedWatchPageQXR510(aWatch);
                    break;
                case WatchConstants.WatchModel.QXR550:
                    page = new SettingsConnectedWatchPageQXR550(aWatch);
                    break;
                case WatchConstants.WatchModel.QXMD1:
                default:
                    page = new SettingsConnectedWatchPageQXMD1(aWatch);
                    break;
            }
            page.mFollowConnection = aFollowConnection;
            return page;
        }

        /// <summary>
        /// A row of a settings group: its name and the "&gt;" of a row that opens a page.
        /// </summary>
        public static CasioSettingLineButton CreateLineButton(string aLabel, string aAutomationId)
        {
            var button = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + aAutomationId,
                Style = SettingsStyle.SettingCellSingleStyle(),
            };
            var name = new CasioLabel
            {
                AutomationId = "ATLabel_" + aAutomationId,
                Style = SettingsStyle.SettingCellNameStyle(),
                Text = aLabel,
            };
            var indicator = new CasioImage
            {
                Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme()),
            };
            button.Children.Add(name, new Rectangle(0, 0, 0.85, 1), AbsoluteLayoutFlags.All);
            button.Children.Add(indicator, new Rectangle(1, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional);
            return button;
        }

        protected SettingsConnectedWatchPage(IWatch watch)
        {
            mWatch = watch;
            Title = AppResources.connected_watch;

            ICasioTheme theme = App.Model.AppTheme();
            var layout = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    CreateWatchGroupLayout(theme, watch),
                    CreateAPPGroupLayout(theme, watch),
                },
            };
            Content = new ScrollView { Content = layout };
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            UpdateButtonState();
            if (mFollowConnection)
            {
                BLEManager.Instance.OnConnectionStateUpdated -= OnConnectionStateUpdated;
                BLEManager.Instance.OnConnectionStateUpdated += OnConnectionStateUpdated;
            }
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            if (Navigation == null || Navigation.PageIndex(this) < 0)
            {
                BLEManager.Instance.OnConnectionStateUpdated -= OnConnectionStateUpdated;
            }
        }

        private void OnConnectionStateUpdated(object sender, ConnectionStateUpdateEventArgs e)
        {
            Device.BeginInvokeOnMainThread(UpdateButtonState);
        }

        /// <summary>
        /// The watch of the page counts as connected while it is the connected watch.
        /// </summary>
        private void UpdateButtonState()
        {
            ConnectingWatch connecting = BLEManager.Instance.ConnectingWatch;
            bool connected = (connecting != null) && (connecting.Identifier == mWatch.Identifier)
                && (connecting.ConnectionState == ConnectionState.CONNECTED);
            ChangeButtonState(connected, connected ? connecting : mWatch);
        }
    }
}
