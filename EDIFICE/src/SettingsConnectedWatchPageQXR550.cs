/*
 * Builds the QXR550 settings page by supplying two button groups to the base
 * SettingsConnectedWatchPage. The app group holds tutorial, phone finder and automatic time
 * adjustment check buttons. The watch group holds five buttons for operation sound, connect time,
 * time adjustment, hand home positions and home-city summer time. Each button gets a local handler
 * that pushes the matching page onto this page's Navigation. The watch buttons are kept in fields
 * because ChangeButtonState toggles them, so it depends on CreateWatchGroupLayout having run
 * first.
 */
using System;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// [表示名：QXR550] 設定画面
    /// </summary>
    class SettingsConnectedWatchPageQXR550: SettingsConnectedWatchPage
    {
        /// <summary>
        /// Passed to AdjustHandsetPage.Create so the hand adjustment page is built for this watch
        /// model.
        /// </summary>
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR550;

        /// <summary>
        /// These five fields are assigned in CreateWatchGroupLayout and read by ChangeButtonState;
        /// they are null until the watch group has been created.
        /// </summary>
        private CasioSettingLineButton lineOperationSound;
        private CasioSettingLineButton lineConnectTime;
        private CasioSettingLineButton lineSynchroTime;
        private CasioSettingLineButton lineAdjustHandset;
        private CasioSettingLineButton lineSummerTime;

        #region 初期化
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="watch">接続中のイデアWatch</param>
        public SettingsConnectedWatchPageQXR550(IWatch watch) : base(watch)
        {
        }
        #endregion

        #region 実装
        /// <summary>
        /// Returns a title label stacked over a styled group box; Spacing 0 keeps the title
        /// directly on top of the group.
        /// </summary>
        protected override StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            /* APP */


            // APPTutorialボタン押下
            void onAppTutorialBtnClickedEvent(Object s, EventArgs a)
            {
                // Cleared before the push, so the flag is false whenever the walkthrough is opened
                // from settings.
                App.Model.IsShouldReturnHomeFromTF = false; // ホーム戻りはしない
                var walkThrough = new WalkthroughPageQXR550(false);
                // Unlike the other handlers, this push also passes a background view from
                // AppModel.CreateBackgroundView(false).
                this.Navigation.Push(walkThrough, AppModel.CreateBackgroundView(false), true);
            }

            void onAppPhoneFinderSettingsClickedEvent(Object s, EventArgs a)
            {
                var phoneFinder = new SettingsPhoneFinderPage();
                this.Navigation.Push(phoneFinder, true);
            }

            void onAutomaticTimeAdjustmentClickedEvent(Object s, EventArgs a)
            {
                var showPage = new SettingsAutoTimeAdjustmentTimePage();
                this.Navigation.Push(showPage, true);
            }

            // The title colour comes from the theme passed in by the base page.
            var groupTitleLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Apprication",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = Resx.AppResources.app,
            };

            var tutorialBtn = CreateLineButton(Resx.AppResources.tutorial, "WalkThrough");
            tutorialBtn.Clicked += onAppTutorialBtnClickedEvent;

            var phoneFinderBtn = CreateLineButton(Resx.AppResources.phone_finder_settings, "FindMe");
            phoneFinderBtn.Clicked += onAppPhoneFinderSettingsClickedEvent; ;

            var automaticTimeAdjustmentBtn = CreateLineButton(Resx.AppResources.operating_check_of_auto_time_adjustment_function, "AutomaticTimeAdjustment");
            automaticTimeAdjustmentBtn.Clicked += onAutomaticTimeAdjustmentClickedEvent;

            // Buttons are divided by separators styled with SettingLineSeparatorStyle, while the
            // default-style top and bottom separators frame the whole group.
            var appricationGroup = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                {
                    // Top separator
                    new CasioSeparator(),

                    // APP Tutorial
                    tutorialBtn,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },

                    // APP Phone finder settings
                    phoneFinderBtn,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },

                    // 自動時刻修正機能の動作確認
                    automaticTimeAdjustmentBtn,

                    // Bottom separator
                    new CasioSeparator(),
                }
            };

            // Group layout
            var settingApprication = new StackLayout()
            {
                Spacing = 0.0,
                Children =
                {
                    groupTitleLabel,
                    appricationGroup,
                }
            };

            return settingApprication;
        }

        /// <summary>
        /// Same title-over-group structure as the app group, but the buttons are also kept in
        /// fields for ChangeButtonState.
        /// </summary>
        protected override StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            /* WATCH */


            // WTオペレーション音ボタン押下
            void onWTOperationSoundClickedEvent(Object s, EventArgs a)
            {
                var showPage = new SettingsOperationSoundPage();
                this.Navigation.Push(showPage, true);
            }

            // WT接続時間ボタン押下
            void onWTConnectTimeClickedEvent(Object s, EventArgs a)
            {
                var showPage = new SettingsConnectTimePage();
                this.Navigation.Push(showPage, true);
            }

            // WT時刻あわせボタン押下
            void onWTSynchroTimeClickedEvent(Object s, EventArgs a)
            {
                var showPage = new SettingsSynchroTimePage();
                this.Navigation.Push(showPage, true);
            }

            // WT針調整ボタン押下
            void onWTAdjustHandsetClickedEvent(Object s, EventArgs a)
            {
                // Built through the factory with the model constant rather than a constructor like
                // the other pages.
                var showPage = AdjustHandsetPage.Create(WATCH_MODEL);
                this.Navigation.Push(showPage, true);
            }

            // WTホームサマータイム範囲設定ボタン押下
            void onWTSummerTimeClickedEvent(Object s, EventArgs a)
            {
                var showPage = new SettingsHomeTimePage();
                this.Navigation.Push(showPage, true);
            }


            var groupTitleLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Watch",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = Resx.AppResources.watch,
            };

            // Each field is assigned before its handler is attached, and all five are set before
            // the group is built.
            this.lineOperationSound = CreateLineButton(Resx.AppResources.set_the_operation_sound, "OperationSound");
            lineOperationSound.Clicked += onWTOperationSoundClickedEvent;

            this.lineConnectTime = CreateLineButton(Resx.AppResources.set_the_time_for_connecting, "ConnectTime");
            lineConnectTime.Clicked += onWTConnectTimeClickedEvent;

            this.lineSynchroTime = CreateLineButton(Resx.AppResources.time_adjustment, "SynchroTime");
            lineSynchroTime.Clicked += onWTSynchroTimeClickedEvent;

            this.lineAdjustHandset = CreateLineButton(Resx.AppResources.adjusting_the_home_positions, "AdjustHandset");
            lineAdjustHandset.Clicked += onWTAdjustHandsetClickedEvent;

            this.lineSummerTime = CreateLineButton(Resx.AppResources.summer_time_setting_for_home_time, "SummerTime");
            lineSummerTime.Clicked += onWTSummerTimeClickedEvent;

            // Child order is the on-screen order; separators sit only between buttons, with plain
            // ones at top and bottom.
            var watchGroup = new StackLayout
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                {
                    // Top separator
                    new CasioSeparator(),

                    // set the operation sound
                    lineOperationSound,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },

                    // set the time for connecting
                    lineConnectTime,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },

                    // 時刻あわせ
                    lineSynchroTime,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },

                    // 針調整
                    lineAdjustHandset,
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },

                    // 設定のホームサマータイム範囲
                    lineSummerTime,

                    // Bottom separator
                    new CasioSeparator(),
                }
            };

            // Group layout
            var settingWatch = new StackLayout()
            {
                Spacing = 0.0,
                Children =
                {
                    groupTitleLabel,
                    watchGroup,
                }
            };

            return settingWatch;
        }

        /// <summary>
        /// Watch buttons are enabled only while connected. Summer time additionally needs a known
        /// watch and, for a ConnectingWatch, a home-city DST period that is not AlwaysDst.
        /// </summary>
        protected override void ChangeButtonState(Boolean aConnectionStatus, IWatch aWatch)
        {
            /* ボタンの活性切替 */

            if (aConnectionStatus == false)
            {
                // Disconnected: all five watch buttons are disabled and the method returns before
                // any watch checks.
                lineOperationSound.IsEnabled = false;
                lineConnectTime.IsEnabled = false;
                lineSynchroTime.IsEnabled = false;
                lineAdjustHandset.IsEnabled = false;
                lineSummerTime.IsEnabled = false;
                return;
            }

            // Connected: all five are enabled first, and the checks below can only turn summer
            // time back off.
            lineOperationSound.IsEnabled = true;
            lineConnectTime.IsEnabled = true;
            lineSynchroTime.IsEnabled = true;
            lineAdjustHandset.IsEnabled = true;
            lineSummerTime.IsEnabled = true;

            if (aWatch == null)
            {
                // With no watch, summer time is disabled while the other four stay enabled.
                lineSummerTime.IsEnabled = false;
                return;
            }

            // 接続状態の場合は設定のサマータイムは、期間内の時のみ設定ボタンは使用可能とする
            var connectWatch = aWatch as ConnectingWatch;
            if (connectWatch == null)
            {
                // A watch that is not a ConnectingWatch returns here with summer time left
                // enabled, since the DST check needs its HTCity.
                return;
            }

            // HTCity and its DstPeriod are read without null checks, so a ConnectingWatch must
            // have both set. Example: a home city whose period type is AlwaysDst disables summer
            // time.
            if (connectWatch.HTCity.DstPeriod.Type == CityConstants.DstPeriodType.AlwaysDst)
            {
                lineSummerTime.IsEnabled = false;
                return;
            }
            // Any other period type ends with summer time enabled.
            lineSummerTime.IsEnabled = true;
        }
        #endregion
    }
}
