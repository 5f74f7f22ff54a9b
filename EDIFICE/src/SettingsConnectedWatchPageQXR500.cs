/*
 * Builds the settings screen for a connected QXR500 watch by overriding three hooks of the base
 * settings page. Two of them build the app group and the watch group, each a title label above a
 * styled stack of tappable rows split by separators. The third switches rows on and off from the
 * connection state and the current watch. Each row's Clicked handler creates a new destination
 * page and pushes it. Rows that the state method needs are kept in fields, so both layout methods
 * must run before ChangeButtonState, or those fields are still null.
 */
using System;
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;

namespace EDIFICE
{
    /// <summary>
    /// 接続済み時計の設定ページ
    /// </summary>
    internal class SettingsConnectedWatchPageQXR500 : SettingsConnectedWatchPage
    {
        //--------------------------------------------------------------------------------
        // 定数
        //--------------------------------------------------------------------------------
        //時計機種
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR500;

        //--------------------------------------------------------------------------------
        // インスタンス参照用
        //--------------------------------------------------------------------------------
        //ボタンリスト
        private CasioSettingLineButton lineAccount = null;
        /// <summary>
        /// These watch-group rows stay null until CreateWatchGroupLayout assigns them, and
        /// ChangeButtonState sets IsEnabled on each of them, so both methods depend on the fields
        /// keeping the same rows.
        /// </summary>
        private CasioSettingLineButton lineWatchShowSettings = null;
        private CasioSettingLineButton lineOperationSound = null;
        private CasioSettingLineButton lineSynchroTime = null;
        private CasioSettingLineButton lineLight = null;
        private CasioSettingLineButton lineAdjustHandset = null;
        private CasioSettingLineButton lineSummerTime = null;

        //--------------------------------------------------------------------------------
        // 生成メソッド
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 時計設定ページPFを生成するコンストラクタ
        /// </summary>
        /// <param name="watch">表示させるIWatch</param>
        public SettingsConnectedWatchPageQXR500(IWatch watch) : base(watch)
        {
        }

        //--------------------------------------------------------------------------------
        // 派生クラスで上書きする可能性のあるメソッド
        //--------------------------------------------------------------------------------
        /// <summary>
        /// APPグループ行の各要素を生成する
        /// </summary>
        /// <param name="aTheme">タイトルカラーのtheme</param>
        /// <param name="aWatch">現在の時計</param>
        protected override StackLayout CreateAPPGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            //タイトル
            CasioLabel lblTitle = new CasioLabel()
            {
                AutomationId = "ATLabel_Apprication",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = AppResources.app
            };

            //各項目行
            CasioSettingLineButton lineAppTutorial = CreateLineButton(AppResources.tutorial, "WalkThrough");
            // Each handler builds a fresh page on every tap, so no page state is carried over from
            // an earlier visit.
            lineAppTutorial.Clicked += (s, a) =>
            {
                // The flag is cleared before the walkthrough is constructed and pushed, so the
                // page opened from settings already sees it as false.
                App.Model.IsShouldReturnHomeFromTF = false;
                WalkthroughPageQXR500 ptWalkthroug = new WalkthroughPageQXR500(false);
                // Unlike the plain pushes used by most rows, this one also passes a background
                // view created with false.
                Navigation.Push(ptWalkthroug, AppModel.CreateBackgroundView(false), true);
            };
            // Rows kept only as locals, like this one, are never reached by ChangeButtonState and
            // stay enabled whatever the connection state.
            CasioSettingLineButton lineUnit = CreateLineButton(AppResources.unit_setting, "Unit");
            lineUnit.Clicked += (s, a) =>
            {
                SettingsDistanceUnitPage pfDistanceUnit = new SettingsDistanceUnitPage();
                Navigation.Push(pfDistanceUnit, true);
            };

            //---------------------------------------------

            lineAccount = CreateLineButton(AppResources.account_selection, "Account");
            // lineAccount is a field rather than a local because ChangeButtonState sets its
            // enabled state from calendar permission.
            lineAccount.Clicked += (s, a) =>
            {
                //Android,iOSのアカウント設定一覧へ飛ぶ
                SettingsAccountPageQXR500 pfAccount = new SettingsAccountPageQXR500();
                // This push goes through App.Model.Navigation with a background view created with
                // true, not through the page's own Navigation used by the other rows.
                App.Model.Navigation.Push(
                                        pfAccount,
                                        AppModel.CreateBackgroundView(true),
                                        true);
            };

            //---------------------------------------------

            CasioSettingLineButton linePhoneFinder = CreateLineButton(AppResources.phone_finder_settings, "FindMe");
            linePhoneFinder.Clicked += (s, a) =>
            {
                SettingsPhoneFinderPage pfPF = new SettingsPhoneFinderPage();
                Navigation.Push(pfPF, true);
            };
            CasioSettingLineButton lineATC = CreateLineButton(AppResources.operating_check_of_auto_time_adjustment_function, "AutomaticTimeAdjustment");
            lineATC.Clicked += (s, a) =>
            {
                SettingsAutoTimeAdjustmentTimePage pfATC = new SettingsAutoTimeAdjustmentTimePage();
                Navigation.Push(pfATC, true);
            };

            // Children are listed in on-screen order: the outer separators use the default style
            // and the inner ones the line-separator style, so a new row needs a styled separator
            // placed between it and its neighbours.
            StackLayout layout = new StackLayout()
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                        {
                            new CasioSeparator(),

                            //チュートリアル
                            lineAppTutorial,
                            new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                            //ユニット設定
                            lineUnit,
                            new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                            //アカウント選択
                            lineAccount,
                            new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                            
                            //電話を見つける設定
                            linePhoneFinder,
                            new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                            //オートタイム調整
                            lineATC,

                            new CasioSeparator()
                        }
            };

            // Spacing 0 keeps the title directly against the group below it, with no gap added by
            // the outer stack.
            StackLayout appLayout = new StackLayout()
            {
                Spacing = 0
            };
            appLayout.Children.Add(lblTitle);
            appLayout.Children.Add(layout);

            // The result is always two children, the title label first and then the grouped rows.
            return appLayout;
        }

        /// <summary>
        /// 時計グループ行の各要素を生成する
        /// </summary>
        /// <param name="aTheme">タイトルカラーのtheme</param>
        /// <param name="aWatch">現在の時計</param>
        protected override StackLayout CreateWatchGroupLayout(ICasioTheme aTheme, IWatch aWatch)
        {
            //タイトル
            CasioLabel lblWatchTitle = new CasioLabel()
            {
                AutomationId = "ATLabel_Watch",
                Style = SettingsStyle.SettingGroupTitleStyle(),
                TextColor = aTheme.GetTextColor(AppTheme.COLOR_GROUP_TITLE),
                Text = AppResources.watch
            };

            //各項目行
            lineWatchShowSettings = CreateLineButton(AppResources.watch_display_settings, "WatchShowSettings");
            lineWatchShowSettings.Clicked += (s, a) =>
            {
                // A new display-settings page is created on every tap and pushed with the same
                // call shape as the other watch rows.
                SettingsDisplayWatchPageQXR500 pfDsetting = new SettingsDisplayWatchPageQXR500();
                Navigation.Push(pfDsetting, true);
            };

            lineOperationSound = CreateLineButton(AppResources.set_the_operation_sound, "OperationSound");
            lineOperationSound.Clicked += (s, a) =>
            {
                SettingsOperationSoundPage pfOpeSound = new SettingsOperationSoundPage();
                Navigation.Push(pfOpeSound, true);
            };

            // Time adjustment is the only watch row that ChangeButtonState leaves enabled while
            // the watch is disconnected.
            lineSynchroTime = CreateLineButton(AppResources.time_adjustment, "SynchroTime");
            lineSynchroTime.Clicked += (s, a) =>
            {
                //QXR500
                SettingsSynchroTimePage pfSynchroTime = new SettingsSynchroTimePage();
                Navigation.Push(pfSynchroTime, true);
            };

            lineLight = CreateLineButton(AppResources.light_settings, "Light");
            lineLight.Clicked += (s, a) =>
            {
                //QXR500
                SettingsLightPageQXR500 pfLight = new SettingsLightPageQXR500();
                Navigation.Push(pfLight, true);
            };

            lineAdjustHandset = CreateLineButton(AppResources.adjusting_the_home_positions, "AdjustHandset");
            lineAdjustHandset.Clicked += (s, a) =>
            {
                // This page comes from a factory keyed by the WATCH_MODEL constant rather than a
                // constructor, so the model sent to it is fixed as QXR500 for this page.
                AdjustHandsetPage pfAdjustHandset = AdjustHandsetPage.Create(WATCH_MODEL);
                Navigation.Push(pfAdjustHandset, true);
            };

            // ChangeButtonState can disable this row even while the watch is connected, depending
            // on the home city's DST period type.
            lineSummerTime = CreateLineButton(AppResources.summer_time_setting_for_home_time, "SummerTime");
            lineSummerTime.Clicked += (s, a) =>
            {
                SettingsHomeTimePage pfHome = new SettingsHomeTimePage();
                Navigation.Push(pfHome, true);
            };

            // The row order follows the same pattern as the app group, and it must agree with the
            // fields that ChangeButtonState toggles.
            StackLayout layout = new StackLayout()
            {
                Style = SettingsStyle.SettingGroupStyle(aTheme),
                Children =
                                {
                                    new CasioSeparator(),

                                    //ウォッチ表示設定(24/12＆フィット設定)
                                    lineWatchShowSettings,
                                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                                    //操作音
                                    lineOperationSound,
                                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                                    //時刻調整
                                    lineSynchroTime,
                                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                                    //照明設定
                                    lineLight,
                                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                                    //全針位置調整
                                    lineAdjustHandset,
                                    new CasioSeparator() { Style = SettingsStyle.SettingLineSeparatorStyle() },
                                    //Homeタイムのサマータイム設定
                                    lineSummerTime,

                                    new CasioSeparator()
                                }
            };

            // Built the same way as the app group wrapper: zero spacing, title first, then the
            // styled group.
            StackLayout watchLayout = new StackLayout()
            {
                Spacing = 0
            };
            watchLayout.Children.Add(lblWatchTitle);
            watchLayout.Children.Add(layout);

            return watchLayout;
        }

        /// <summary>
        /// ボタンの状態を変更
        /// </summary>
        /// <param name="aConnectionStatus">接続されているかどうか</param>
        /// <param name="aWatch">現在監視中のIWatch</param>
        protected override void ChangeButtonState(bool aConnectionStatus, IWatch aWatch)
        {
            // The whole method writes to the row fields, so it assumes both layout methods have
            // already filled them.
            if (aConnectionStatus == false)
            {
                //未接続時

                //ウォッチ設定/操作音/照明設定/針位置調整/Homeタイムのサマータイム設定はDisable
                lineWatchShowSettings.IsEnabled = false;
                lineOperationSound.IsEnabled = false;
                // Set to true on purpose while disconnected; every other watch row in this branch
                // is turned off.
                lineSynchroTime.IsEnabled = true;
                lineLight.IsEnabled = false;
                lineAdjustHandset.IsEnabled = false;
                lineSummerTime.IsEnabled = false;
            }
            else
            {
                //ウォッチ設定/操作音/時刻調整/照明設定/針位置調整はEnable
                lineWatchShowSettings.IsEnabled = true;
                lineOperationSound.IsEnabled = true;
                lineSynchroTime.IsEnabled = true;
                lineLight.IsEnabled = true;
                lineAdjustHandset.IsEnabled = true;
                // Summer time is first enabled like the rest; the checks below may switch it back
                // off, so these lines must stay before them.
                lineSummerTime.IsEnabled = true;

                // When connected but no watch object is passed in, only the summer-time row is
                // turned off, and the other watch rows stay enabled.
                if (aWatch != null)
                {
                    // A non-null watch that is not a ConnectingWatch skips this block, so the
                    // summer-time row keeps the true value set above.
                    if (aWatch is ConnectingWatch watch)
                    {
                        //サマータイムは、HomeCityと現在地が同一タイムゾーンの場合には設定できない
                        if (watch.HTCity.DstPeriod.Type == CityConstants.DstPeriodType.AlwaysDst)
                        {
                            // A home city that is always on DST has no summer time to set.
                            lineSummerTime.IsEnabled = false;
                        }
                        else
                        {
                            // For example, a home city whose DstPeriod type is anything other than
                            // AlwaysDst ends here with the row enabled; with AlwaysDst it ends
                            // disabled.
                            lineSummerTime.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    //時計が無い場合はFalse
                    lineSummerTime.IsEnabled = false;
                }
            }

            //アカウントの設定はCalendarに入れるようになっているのでCalendarにアクセスできるようになっていなければEnable=false
            var type = DependencyService.Get<IDependencyUtils>();
            // This runs after both branches, so the account row depends only on calendar
            // permission, whether or not a watch is connected. The IDependencyUtils implementation
            // is resolved through DependencyService on every call.
            lineAccount.IsEnabled = type.IsCalendarPermissions();
        }
    }
}
