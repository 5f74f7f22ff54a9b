/*
 * Builds the connected-watch settings page for the QXMD5 model by overriding three hooks of
 * SettingsConnectedWatchPage. One hook builds an app group of two rows, another builds a watch
 * group of five rows, and the third enables or disables those five rows by connection state and by
 * the home city's DST type. Each row's click handler pushes a newly created settings page. The
 * watch rows are kept in fields: CreateWatchGroupLayout creates them and ChangeButtonState reads
 * them, so the group must be built before the state is changed.
 */
using System;
using CasioEventLogger;
using AdobeAnalytics;
using CASIO_UI_Kit;
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class SettingsConnectedWatchPageQXMD5 : SettingsConnectedWatchPage
    {
        #region Define
        /// <summary>
        /// Passed to AdjustHandsetPage.Create so that the handset-adjustment page is chosen for
        /// this model.
        /// </summary>
        const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXMD5;
        #endregion

        #region 内部変数
        /// <summary>
        /// Assigned in CreateWatchGroupLayout and toggled in ChangeButtonState; they stay null
        /// until the watch group has been built.
        /// </summary>
        private CasioSettingLineButton lineOperationSound;
        private CasioSettingLineButton lineConnectTime;
        private CasioSettingLineButton lineSynchroTime;
        private CasioSettingLineButton lineAdjustHandset;
        private CasioSettingLineButton lineSummerTime;
        #endregion

        #region コンストラクタ
        public SettingsConnectedWatchPageQXMD5(CASIO_Lib.IWatch watch) : base(watch)
        {
        }
        #endregion

        #region APPセクションBOXレイアウト作成
        /// <summary>
        /// Returns a title label stacked on a group of two rows; ChangeButtonState never touches
        /// these rows, so this class leaves them enabled whatever the connection state.
        /// </summary>
        protected override StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            //==========================================================================
            // APPセクションを作る
            //==========================================================================

            // グループ: アプリ
            CasioLabel appTitleLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Apprication",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = Resx.AppResources.app,
            };

            // 携帯電話の捜し方設定
            var phoneFinderSettingsButton = CreateLineButton(Resx.AppResources.phone_finder_settings, "FindMe");
            // Every click creates a fresh page instance, so nothing from an earlier visit carries
            // over.
            phoneFinderSettingsButton.Clicked += (s, a) =>
            {
                //携帯電話の捜し方設定
                var phoneFinderSettingsPage = new SettingsPhoneFinderPage();
                Navigation.Push(phoneFinderSettingsPage);
            };
            // 時刻自動調整機能の動作チェック
            var automaticTimeAdjustmentButton = CreateLineButton(Resx.AppResources.operating_check_of_auto_time_adjustment_function, "AutomaticTimeAdjustment");
            automaticTimeAdjustmentButton.Clicked += (s, a) =>
            {
                //時刻自動調整機能設定
                var autoTimeAdjustmentPage = new SettingsAutoTimeAdjustmentTimePage();
                Navigation.Push(autoTimeAdjustmentPage);
            };

            // APPセクションの作成
            var appGroup = new StackLayout()
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                {
                    new CasioSeparator(),
                    phoneFinderSettingsButton,
                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    automaticTimeAdjustmentButton,
                    new CasioSeparator()
                }
            };

            // Spacing 0 keeps the title directly on top of its group; plain separators close the
            // group at top and bottom, while styled line separators divide the rows.
            var stack = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    appTitleLabel,
                    appGroup
                }
            };

            return stack;
        }
        #endregion

        #region WATCHセクションBOXレイアウト作成
        /// <summary>
        /// Builds the watch section and stores its five rows in the fields, where ChangeButtonState
        /// can reach them.
        /// </summary>
        protected override StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            // グループ: 時計本体
            CasioLabel watchTitleLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_Watch",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = Resx.AppResources.watch,
            };

            // 操作音
            lineOperationSound = CreateLineButton(Resx.AppResources.set_the_operation_sound, "OperationSound");
            lineOperationSound.Clicked += (s, a) =>
            {
                var operationSoundPage = new SettingsOperationSoundPage();
                Navigation.Push(operationSoundPage);
            };

            // 接続時刻の設定
            lineConnectTime = CreateLineButton(Resx.AppResources.set_the_time_for_connecting, "ConnectTime");
            lineConnectTime.Clicked += (s, a) =>
            {
                var connectTimePage = new SettingsConnectTimePage();
                Navigation.Push(connectTimePage);
            };

            // 時刻合わせ
            lineSynchroTime = CreateLineButton(Resx.AppResources.time_adjustment, "SynchroTime");
            lineSynchroTime.Clicked += (s, a) =>
            {
                var synchroTimePage = new SettingsSynchroTimePage();
                Navigation.Push(synchroTimePage);
            };

            // ハンドセットの合わせ方
            lineAdjustHandset = CreateLineButton(Resx.AppResources.adjusting_the_home_positions, "AdjustHandset");
            lineAdjustHandset.Clicked += (s, a) =>
            {
                // Unlike the other rows, this page comes from a factory that takes the watch
                // model, not from a constructor.
                AdjustHandsetPage page = AdjustHandsetPage.Create(WATCH_MODEL);
                Navigation.Push(page);
            };

            // 時計（HOME）のサマータイム設定
            lineSummerTime = CreateLineButton(Resx.AppResources.summer_time_setting_for_home_time, "SummerTime");
            lineSummerTime.Clicked += (s, a) =>
            {
                var settingsHomeTimePage = new SettingsHomeTimePage();
                Navigation.Push(settingsHomeTimePage);
            };

            // WATCHセクションの作成
            var watchGroup = new StackLayout()
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                {
                    new CasioSeparator(),
                    lineOperationSound,
                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    lineConnectTime,
                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    lineSynchroTime,
                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    lineAdjustHandset,
                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    lineSummerTime,
                    new CasioSeparator()
                }
            };

            // Same title-over-group stacking as the app section.
            var stack = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    watchTitleLabel,
                    watchGroup
                }
            };

            return stack;
        }
        #endregion

        #region 機能ボタンの有効化
        /// <summary>
        /// Disconnected disables all five watch rows. Connected enables the four general rows and
        /// settles the summer-time row by the watch: a null watch disables it, a ConnectingWatch
        /// whose home city is AlwaysDst disables it, and any other ConnectingWatch enables it.
        /// </summary>
        protected override void ChangeButtonState(bool aConnectionStatus, IWatch aWatch)
        {
            if (aConnectionStatus == false)
            {
                lineOperationSound.IsEnabled = false;
                lineConnectTime.IsEnabled = false;
                lineSynchroTime.IsEnabled = false;
                lineAdjustHandset.IsEnabled = false;
                lineSummerTime.IsEnabled = false;
            }
            else
            {
                // 操作音
                lineOperationSound.IsEnabled = true;
                // 接続時刻の設定
                lineConnectTime.IsEnabled = true;
                // 時刻合わせ
                lineSynchroTime.IsEnabled = true;
                // ハンドセットの合わせ方
                lineAdjustHandset.IsEnabled = true;
                // Enabled before the checks below, so a non-null watch that is not a
                // ConnectingWatch leaves this row enabled.
                lineSummerTime.IsEnabled = true;
                if (aWatch != null)
                {
                    // 時計（HOME）のサマータイム設定
                    if (aWatch is ConnectingWatch watch)
                    {
                        // A home city that is always on DST has no summer time to set.
                        if (watch.HTCity.DstPeriod.Type == CityConstants.DstPeriodType.AlwaysDst)
                        {
                            lineSummerTime.IsEnabled = false;
                        }
                        else
                        {
                            lineSummerTime.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    // With no watch object there is no home city to read, so the row stays off
                    // even while connected.
                    lineSummerTime.IsEnabled = false;
                }
            }
        }
        #endregion
    }
}
