/*
 * Shows a scrollable list of six watch models; tapping one asks App.Model to start demo mode for
 * that model. When the page finishes appearing, user interaction is turned back on and
 * CheckLunchPermission runs. If the platform service reports that the demo page cannot be
 * launched, the user is asked whether to open a permission page. Cancelling, or still lacking
 * permission after that page closes, pops this page. The mCheckedLunchPermission flag keeps the
 * check to one run until a model row is tapped, which clears it so the next appearance checks
 * again.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    class SettingsDemoModePage : GshockAppPage
    {
        /// <summary>
        /// Set on the first run of CheckLunchPermission and cleared by every model row's Clicked
        /// handler, so the permission prompt is shown at most once between demo-mode requests.
        /// </summary>
        bool mCheckedLunchPermission;

        protected override string ScreenNameForAnalytics
        {
            get
            {
                return ScreenNameResources.demo_mode;
            }
        }

        public SettingsDemoModePage()
        {

            Title = AppResources.demo_mode;
            Content = InitLayout();
        }

        ScrollView InitLayout()
        {
            CasioTheme appTheme = App.Model.AppTheme();

            CasioSettingLineButton buttonModelGA500 = CreateModelLineButton(WatchConstants.WatchModel.GA500);
            CasioSettingLineButton buttonModelGA200 = CreateModelLineButton(WatchConstants.WatchModel.GA200);
            CasioSettingLineButton buttonModelPRW6600 = CreateModelLineButton(WatchConstants.WatchModel.PRW6600);
            CasioSettingLineButton buttonModelPRW6900 = CreateModelLineButton(WatchConstants.WatchModel.PRW6900);
            CasioSettingLineButton buttonModelWSDF30 = CreateModelLineButton(WatchConstants.WatchModel.WSDF30);
            CasioSettingLineButton buttonModelWSDF20 = CreateModelLineButton(WatchConstants.WatchModel.WSDF20);

            // Spacing 0 keeps rows and separators flush. The order is a top spacer, a full-width
            // separator, the six rows split by line-style separators, a closing separator and a
            // 38-unit bottom spacer.
            StackLayout lay = new StackLayout { Spacing = 0 }
                .AddLayout(new BoxView
                {
                    Style = SettingsStyle.SettingGroupNoTitleStyle()
                })
                .AddLayout(new CasioSeparator())
                .AddLayout(buttonModelGA500)
                .AddLayout(new CasioSeparator()
                {
                    Style = SettingsStyle.SettingLineSeparatorStyle()
                })
                .AddLayout(buttonModelGA200)
                .AddLayout(new CasioSeparator()
                {
                    Style = SettingsStyle.SettingLineSeparatorStyle()
                })
                .AddLayout(buttonModelPRW6600)
                .AddLayout(new CasioSeparator()
                {
                    Style = SettingsStyle.SettingLineSeparatorStyle()
                })
                .AddLayout(buttonModelPRW6900)
                .AddLayout(new CasioSeparator()
                {
                    Style = SettingsStyle.SettingLineSeparatorStyle()
                })
                .AddLayout(buttonModelWSDF30)
                .AddLayout(new CasioSeparator()
                {
                    Style = SettingsStyle.SettingLineSeparatorStyle()
                })
                .AddLayout(buttonModelWSDF20)
                .AddLayout(new CasioSeparator())
                .AddLayout(new BoxView { HeightRequest = 38 });

            // Wrapping the stack in a ScrollView lets the list scroll when it is taller than the
            // screen.
            return new ScrollView { Content = lay };
        }

        /// <summary>
        /// Runs from OnAppearingFinished and returns at once if the flag is already set.
        /// </summary>
        async void CheckLunchPermission()
        {
            if (mCheckedLunchPermission)
            {
                return;
            }
            // The flag is set before the await, so another OnAppearingFinished during the alert
            // cannot open a second alert.
            mCheckedLunchPermission = true;
            IDependencyUtils utils = Xamarin.Forms.DependencyService.Get<IDependencyUtils>();

            // The alert is shown only when the platform service says the demo page cannot be
            // launched.
            if (!utils.IsEnableLunchDemoModePage())
            {
                var text = AppResources.to_show_the_demo_mode;
                bool bOK = await DisplayAlert(null, text, AppResources.ok, AppResources.cancel);
                {
                    if (bOK)
                    {
                        // The callback runs after the permission page and checks again; if
                        // launching is still not enabled, the page pops itself.
                        utils.LunchPermissionPageForDemoMode(() =>
                        {
                            if (!utils.IsEnableLunchDemoModePage())
                            {
                                this.Navigation.Pop();
                            }
                        });
                    }
                    else
                    {
                        // Cancelling the alert leaves the page because demo mode cannot be shown
                        // without the permission.
                        this.Navigation.Pop();
                    }
                }
            }
        }

        public override bool VerifyLayoutCompletion()
        {
            return VerifyStackLayoutCompletion();
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // Taps are blocked while the page is appearing and allowed again in
            // OnAppearingFinished.
            IsUserInteractionEnable = false;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            IsUserInteractionEnable = true;
            // Runs after interaction is re-enabled, so any alert appears only once the page is
            // fully shown.
            CheckLunchPermission();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
        }

        CasioSettingLineButton CreateModelLineButton(WatchConstants.WatchModel aWatchModel)
        {
            string modelName = WatchUtils.GetShortModelName(aWatchModel);

            StackLayout buttonContainer = new StackLayout { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center }
                .AddLayout(new CasioLabel
                {
                    AutomationId = "ATLabel_" + modelName, //自動テスト用に追加
                    Text = modelName,
                    Style = SettingsStyle.SettingCellNameStyle()
                })
                .AddLayout(new CasioImage
                {
                    Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                });

            // Flags All with bounds (0, 0, 1, 1) make the row content fill the button's full width
            // and height proportionally.
            AbsoluteLayout.SetLayoutFlags(buttonContainer, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(buttonContainer, new Rectangle(0, 0, 1, 1));
            var customCasioCompoundControl = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + modelName, //自動テスト用に追加
                Style = SettingsStyle.SettingCellSingleStyle()
            };
            customCasioCompoundControl.Children.Add(buttonContainer);
            customCasioCompoundControl.Clicked += (s, e) =>
            {
                // Clearing the flag makes the permission check run again the next time the page
                // finishes appearing.
                mCheckedLunchPermission = false;
                App.Model.RequestDemoMode(aWatchModel);
            };
            return customCasioCompoundControl;

        }
    }
}
