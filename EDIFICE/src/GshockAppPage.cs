using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Base of every page of the app. Navigation, the navigation bar (with its settings button),
    /// page states, animations and the page alert (ShowAlert / DismissAlert) are the kit's
    /// CasioContentPage; this class adds the app's own parts: the screen name for analytics, the
    /// read/write result alerts, the Bluetooth / location / find-me popups that AppModel shows on
    /// the top page, and the shared helpers the pages use.
    /// </summary>
    public class GshockAppPage : CasioContentPage
    {
        private const string SETTING_BUTTON_ANIM_NAME = "SettingButtonAnimation";
        private const uint SETTING_BUTTON_ANIM_DURATION = 250;

        private Task<bool> mBtOffPopup;
        private Task<bool> mBtRebootPopup;
        private Task<bool> mLocationPermissionPopup;
        private LoadingOverlay mBtDisconnectOverlay;
        private ActionSheetView mActionSheet;

        /// <summary>
        /// Transition of a page that comes up from the bottom (and goes back down on pop).
        /// </summary>
        public static PageTransitionAnimationCreator SlideUpAnimation { get; } = (entering, leaving, isPop) =>
        {
            if (isPop)
            {
                return new Animation(y => leaving.TranslationY = y, 0, leaving.Height);
            }
            return new Animation(y => entering.TranslationY = y, entering.Height, 0);
        };

        /// <summary>
        /// Pop transition that slides the top page down out of the screen.
        /// </summary>
        public static PageTransitionAnimationCreator PageSlideDownAnimation { get; } = (entering, leaving, isPop) =>
        {
            if (isPop && leaving != null)
            {
                return new Animation(y => leaving.TranslationY = y, 0, leaving.Height);
            }
            return new Animation(y => entering.TranslationY = y, -entering.Height, 0);
        };

        /// <summary>
        /// Transition of the home page after a connection: the new page fades in.
        /// </summary>
        public static PageTransitionAnimationCreator HomePageFadeInAnimation { get; } = (entering, leaving, isPop) =>
        {
            return new Animation(v => entering.Opacity = v, 0, 1, Easing.CubicIn);
        };

        /// <summary>
        /// Screen name reported when the page has appeared; null reports nothing.
        /// </summary>
        protected virtual string ScreenNameForAnalytics
        {
            get => null;
        }

        #region Lifecycle

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            string screenName = ScreenNameForAnalytics;
            if (!string.IsNullOrEmpty(screenName))
            {
                SendScreenTracker(screenName);
            }
        }

        /// <summary>
        /// For test automation: the page is on top of the stack and has finished appearing.
        /// Subclasses return VerifyStackLayoutCompletion().
        /// </summary>
        public virtual bool VerifyLayoutCompletion()
        {
            return VerifyStackLayoutCompletion();
        }

        protected bool VerifyStackLayoutCompletion()
        {
            if (Navigation == null || Navigation.CountPages == 0)
            {
                return false;
            }
            return (Navigation.PageAt(Navigation.CountPages - 1) == this)
                && (State == PageState.AppearingIndex);
        }

        #endregion

        #region Send button

        /// <summary>
        /// Slides a "send to watch" button at the bottom of the page up into view.
        /// </summary>
        protected void ShowSettingButtonAnimation(View aButton)
        {
            aButton.AbortAnimation(SETTING_BUTTON_ANIM_NAME);
            aButton.IsVisible = true;
            var anim = new Animation((y) => aButton.TranslationY = y, aButton.TranslationY, 0, Easing.CubicOut);
            anim.Commit(aButton, SETTING_BUTTON_ANIM_NAME, 16, SETTING_BUTTON_ANIM_DURATION);
        }

        /// <summary>
        /// Slides the button down out of the page.
        /// </summary>
        protected void HideSettingButtonAnimation(View aButton)
        {
            aButton.AbortAnimation(SETTING_BUTTON_ANIM_NAME);
            var anim = new Animation((y) => aButton.TranslationY = y, aButton.TranslationY, Math.Max(aButton.Height, 1), Easing.CubicIn);
            anim.Commit(aButton, SETTING_BUTTON_ANIM_NAME, 16, SETTING_BUTTON_ANIM_DURATION,
                finished: (v, c) => { if (!c) { aButton.IsVisible = false; } });
        }

        #endregion

        #region Alerts

        /// <summary>
        /// Page.DisplayAlert needs a Forms platform page, which a page of the kit's navigation is
        /// not; the alert is the kit's page alert, so DismissAlert closes it too.
        /// </summary>
        public new Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return ShowAlert(title, message, accept, cancel);
        }

        public new Task DisplayAlert(string title, string message, string cancel)
        {
            return ShowAlert(title, message, cancel);
        }

        /// <summary>
        /// An action sheet over the page: one row per button, then the cancel row. The task gives
        /// the text of the tapped row, or null when the sheet is dismissed.
        /// </summary>
        public new Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            DismissActionSheet();
            var sheet = new ActionSheetView(title, cancel, destruction, buttons);
            mActionSheet = sheet;
            sheet.Result.Task.ContinueWith((t) => Device.BeginInvokeOnMainThread(() =>
            {
                sheet.Navigation?.HideOverlay(sheet);
                if (mActionSheet == sheet)
                {
                    mActionSheet = null;
                }
            }));
            Navigation.ShowOverlay(sheet);
            return sheet.Result.Task;
        }

        public void DismissActionSheet()
        {
            ActionSheetView sheet = mActionSheet;
            mActionSheet = null;
            if (sheet != null)
            {
                sheet.Navigation?.HideOverlay(sheet);
                sheet.Result.TrySetResult(null);
            }
        }

        /// <summary>
        /// Closes the alert of every page in the stack, not only this one's.
        /// </summary>
        public void DismissGlobalAlert()
        {
            if (Navigation == null)
            {
                DismissAlert();
                return;
            }
            for (int i = 0; i < Navigation.CountPages; i++)
            {
                Navigation.PageAt(i).DismissAlert();
            }
        }

        /// <summary>
        /// After reading a setting from the watch: nothing to show on success (true); on failure
        /// tells the user and gives false, so the caller leaves the page.
        /// </summary>
        protected async Task<bool> DisplayReadResponseAlert(WatchConstants.GattResult aResult)
        {
            if (aResult == WatchConstants.GattResult.Success)
            {
                return true;
            }
            await ShowAlert(null, AppResources.failed_to_read, AppResources.ok);
            return false;
        }

        /// <summary>
        /// After writing a setting to the watch: tells the user when it failed.
        /// </summary>
        protected async Task DisplayWriteResponseAlert(WatchConstants.GattResult aResult)
        {
            if (aResult != WatchConstants.GattResult.Success)
            {
                await ShowAlert(null, AppResources.data_transfer_failed, AppResources.ok);
            }
        }

        #endregion

        #region Popups shown by AppModel

        private static bool IsOpen(Task<bool> aPopup)
        {
            return (aPopup != null) && !aPopup.IsCompleted;
        }

        public bool IsBtOffPopup()
        {
            return IsOpen(mBtOffPopup);
        }

        /// <summary>
        /// Asks the user to turn Bluetooth on; AppModel hides it when Bluetooth comes on.
        /// </summary>
        public virtual void ShowBtOffPopup()
        {
            if (!IsOpen(mBtOffPopup))
            {
                mBtOffPopup = ShowAlert(null, AppResources.activate_bluetooth_for_the_device, AppResources.ok);
            }
        }

        public void HideBtOffPopup()
        {
            if (IsOpen(mBtOffPopup))
            {
                DismissAlert();
            }
        }

        /// <summary>
        /// Bluetooth can't be used (not authorized): asks the user to set Bluetooth in the phone's
        /// settings; AppModel hides it when the state changes.
        /// </summary>
        public void ShowBtRebootOverlay()
        {
            if (!IsOpen(mBtRebootPopup))
            {
                mBtRebootPopup = ShowAlert(null, AppResources.set_bluetooth_in_the_setting, AppResources.ok);
            }
        }

        public void HideBtRebootOverlay()
        {
            if (IsOpen(mBtRebootPopup))
            {
                DismissAlert();
            }
        }

        public void ShowLocationOffPopup()
        {
            ShowAlert(null, AppResources.activate_location_for_the_device, AppResources.ok);
        }

        /// <summary>
        /// Covers the page while the watch is being disconnected; the link is already down when
        /// this shows, so after a second the cover ends with its finished mark and clears itself.
        /// </summary>
        public void ShowBtDisconnectOverlay()
        {
            if (mBtDisconnectOverlay == null)
            {
                var overlay = new LoadingOverlay();
                mBtDisconnectOverlay = overlay;
                Navigation.ShowOverlay(overlay);
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    overlay.RequestHide(() =>
                    {
                        if (mBtDisconnectOverlay == overlay)
                        {
                            HideBtDisconnectOverlay();
                        }
                    });
                    return false;
                });
            }
        }

        public void HideBtDisconnectOverlay()
        {
            if (mBtDisconnectOverlay != null)
            {
                Navigation.HideOverlay(mBtDisconnectOverlay);
                mBtDisconnectOverlay = null;
            }
        }

        /// <summary>
        /// The watch connected to take the time from the phone.
        /// </summary>
        public void ShowGetTimeConnectPopup()
        {
            ShowAlert(null, AppResources.guide_time_is_obtained_from_the_smartphone, AppResources.ok);
        }

        /// <summary>
        /// The watch is looking for the phone; the popup stays until the user closes it or the
        /// search ends (AppModel then calls DismissAlert).
        /// </summary>
        public Task ShowFindMePopup()
        {
            return ShowAlert(AppResources.findme, null, AppResources.ok);
        }

        public override void HideOverlay()
        {
            base.HideOverlay();
            HideBtDisconnectOverlay();
        }

        /// <summary>
        /// Asks for the location permission the app needs to find watches, when it is missing.
        /// </summary>
        protected void CheckLocationPermission()
        {
            IDependencyUtils utils = DependencyService.Get<IDependencyUtils>();
            if (utils == null || utils.IsSetLocationPermission() || IsOpen(mLocationPermissionPopup))
            {
                return;
            }
            mLocationPermissionPopup = ShowAlert(null, AppResources.this_app_uses_location_information, AppResources.to_smartphone_settings, AppResources.cancel);
            mLocationPermissionPopup.ContinueWith((t) =>
            {
                if (t.Result)
                {
                    Device.BeginInvokeOnMainThread(() => utils.LaunchApplicationDetailsSettings());
                }
            });
        }

        protected void HideLocationPermission()
        {
            if (IsOpen(mLocationPermissionPopup))
            {
                DismissAlert();
            }
        }

        #endregion

        /// <summary>
        /// Keeps the watch connected while the user edits its settings.
        /// </summary>
        protected void KeepConnection()
        {
            App.Model.SetWatchSettingMode();
        }

        /// <summary>
        /// Opens the CASIO WATCH+ app (its store page when it is not installed).
        /// </summary>
        protected void OpenCasioWatchApp()
        {
            DependencyService.Get<IDependencyUtils>()?.OpenCasioWatchApp();
        }

        /// <summary>
        /// Reports the screen to the library's screen tracker.
        /// </summary>
        protected void SendScreenTracker(string aScreenName)
        {
            CASIO_Lib.Analytics.Instance.SendScreenTracker(aScreenName);
        }

        #region Statics

        /// <summary>
        /// The texts write line breaks as a backslash and an n; they become real line breaks.
        /// </summary>
        public static string ReplaceLineCode(string aText)
        {
            return aText?.Replace("\\n", "\n");
        }

        /// <summary>
        /// Makes the label's font smaller, down to aMinFontSize, until its text fits aWidth in at
        /// most aMaxLines lines.
        /// </summary>
        public static void FitFontSize(Label aLabel, double aWidth, int aMaxLines, double aMinFontSize, bool aAllowEllipsis)
        {
            if (aLabel == null || string.IsNullOrEmpty(aLabel.Text) || aWidth <= 0)
            {
                return;
            }
            while (aLabel.FontSize > aMinFontSize)
            {
                SizeRequest size = aLabel.Measure(aWidth, double.PositiveInfinity);
                if (size.Request.Width <= aWidth && size.Request.Height <= aLabel.FontSize * 1.2 * aMaxLines)
                {
                    break;
                }
                aLabel.FontSize = Math.Max(aMinFontSize, aLabel.FontSize - 0.5);
            }
            aLabel.MaxLines = aMaxLines;
            aLabel.LineBreakMode = aAllowEllipsis ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap;
        }

        /// <summary>
        /// Icon of the "send to watch" button.
        /// </summary>
        public static ImageSource ImageOfSendWatch(ICasioTheme aTheme, WatchConstants.WatchModel aWatchModel)
        {
            return aTheme.GetImageString(AppTheme.IMAGE_SEND_WATCH_ANALOG);
        }

        /// <summary>
        /// Icon of a watch model in the watch lists.
        /// </summary>
        public static ImageSource ImageOfWatchModel(WatchConstants.WatchModel aWatchModel)
        {
            return "cmn_cell_icon_watch";
        }

        public static bool IsJapanese()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja";
        }

        #endregion

        /// <summary>
        /// The action sheet overlay of DisplayActionSheet.
        /// </summary>
        private class ActionSheetView : AbsoluteLayout, ICasioOverlay
        {
            public readonly TaskCompletionSource<string> Result = new TaskCompletionSource<string>();
            public new CasioNavigationPage Navigation;

            public ActionSheetView(string aTitle, string aCancel, string aDestruction, string[] aButtons)
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);

                var panel = new StackLayout { BackgroundColor = Color.White, Padding = new Thickness(20), Spacing = 12 };
                if (!string.IsNullOrEmpty(aTitle))
                {
                    panel.Children.Add(new Label { Text = aTitle, FontAttributes = FontAttributes.Bold, TextColor = Color.Black });
                }
                var rows = new List<string>();
                if (aDestruction != null)
                {
                    rows.Add(aDestruction);
                }
                rows.AddRange(aButtons ?? new string[0]);
                if (aCancel != null)
                {
                    rows.Add(aCancel);
                }
                foreach (string row in rows)
                {
                    var button = new Button { Text = row };
                    button.Clicked += (sender, e) => Result.TrySetResult(row);
                    panel.Children.Add(button);
                }
                Children.Add(panel, new Rectangle(0.5, 1, 1, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            }

            public void Show(CasioNavigationPage nav, AbsoluteLayout parent)
            {
                Navigation = nav;
                parent.Children.Add(this, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            }

            public void OnCancel()
            {
                Result.TrySetResult(null);
            }

            public bool SendBackButtonPressed()
            {
                Result.TrySetResult(null);
                return true;
            }

            public bool IsCancelAtPop()
            {
                return true;
            }
        }
    }
}
