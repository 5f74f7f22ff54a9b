/*
 * Reads the watch's auto-light flag and illumination duration and shows them as a switch and a
 * two-option radio group. If changed values are sent, it writes them back to the watch.
 * OnAppearingStarted builds the controls, and OnAppearingFinished shows an overlay and starts a
 * read of SETTING_TYPE. Watch_OnUpdatedResponse parses the reply into mBasicData, seeds both the
 * saved (mSelect*) and pending (mChange*) copies, and enables edit handling through mAnimFlag.
 * Edits update the pending copies, and SendButtonIfNeed shows the send button only while they
 * differ from the saved ones. The send click writes mBasicData, and Watch_OnWriteResponse promotes
 * the written values to saved.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using System;
using Xamarin.Forms;
using EDIFICE.Resx;
using AdobeAnalytics;

namespace EDIFICE
{
    /// <summary>
    /// Set illumination duration and auto light settings
    /// </summary>
    class SettingsLightPageQXR500: GshockAppPage
    {
        /// <summary>
        /// The same target is used for the read request and to filter responses, so both handlers
        /// ignore replies for any other target.
        /// </summary>
        const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;

        /// <summary>Screen name for Analytics</summary>
        protected override string ScreenNameForAnalytics => ScreenNameResources.light_settings;

        /// <summary>
        /// mSelect* hold the values last confirmed by the watch, either read or successfully
        /// written, while mChange* hold the user's pending choices.
        /// </summary>
        bool mSelectSwStatus;
        bool mChangeSwStatus;
        LightTimeSetting mSelectLightTimeSetting;
        LightTimeSetting mChangeLightTimeSetting;

        ConnectingWatch mWatch;
        /// <summary>
        /// Stays null until a read succeeds; edits, and so the send button, are only possible after
        /// that, because mAnimFlag is set in the same branch.
        /// </summary>
        WatchSettingForBasicData mBasicData;

        CasioSwitch mSwitch;
        CasioRadioGroupContainer mRadioGroup;
        /// <summary>
        /// These three arrays run in parallel: index i pairs a duration value, its caption and its
        /// radio index. For example, i = 1 gives Time_3sec, AppResources.s_3 and radio index 3.
        /// </summary>
        readonly LightTimeSetting[] LIGHTING_TIME_VALUES = {
            LightTimeSetting.Time_1_5sec,
            LightTimeSetting.Time_3sec
        };
        readonly string[] LIGHTING_TIME_CAPTIONS = {
            AppResources.s_1_5,
            AppResources.s_3
        };
        /// <summary>
        /// 1 and 3 are the positions of the two checkbox containers in CreateRadioGroup's child
        /// list, where separators sit at 0, 2 and 4. Reordering those children requires changing
        /// these numbers.
        /// </summary>
        readonly int[] RADIOGROUP_INDEXES = {
            1, 3   // 2 とか 4 とかを指定すると ちょっと余白が多くなる具合がおかしくなっていく…
        };

        CasioButton mSendWatchButton;
        LoadingOverlay mLoadingOverlay;

        /// <summary>
        /// Stays false until a successful read. While false, the switch and radio handlers ignore
        /// events, including the ones raised when the read result is pushed into the controls.
        /// </summary>
        bool mAnimFlag; // アニメ出来たかフラグ
        /// <summary>
        /// Tracks whether the send button is currently shown, so the show and hide animations run
        /// only on an actual transition.
        /// </summary>
        bool mSettingButtonVisible;

        public SettingsLightPageQXR500()
        {
            Title = AppResources.light_settings;
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            var theme = App.Model.AppTheme();

            // Without a connection no content is built at all; mWatch keeps whatever an earlier
            // appearance stored, or null, which OnAppearingFinished checks.
            if (App.Model.IsConnected)
            {   // ウォッチに繋がっていれば
                mWatch = BLEManager.Instance.ConnectingWatch;
            }
            else
            {   // ウォッチに繋がっていなければ
                return;
            }

            // 説明文
            var description1 = new CasioLabel
            {
                AutomationId = "ATLabel_Description1",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = AppResources.tilting_the_watch_will_automatically,
                Margin = new Thickness(15, 45, 15, 30)
            };

            // オートライトスイッチ
            mSwitch = new CasioSwitch
            {
                AutomationId = "ATSwitch_Light",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 15, 0),
                TrackOnColor = theme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor = theme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
            };
            // Setting IsToggled in Watch_OnUpdatedResponse also raises this event, but mAnimFlag
            // is still false at that point, so the saved value is not mistaken for a user edit.
            mSwitch.Toggled += (s, e) =>
            {
                if (!mAnimFlag)
                {   // ヌル対策
                    return;
                }
                mChangeSwStatus = e.Value;
                SendButtonIfNeed();
            };

            // オートライトスイッチのコンテナ
            var switchContainer = new StackLayout
            {
                HeightRequest = 45,
                Margin = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children = {
                    new CasioLabel {
                        AutomationId = "ATLabel_Switch",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        Margin = new Thickness(15, 0, 5, 0),
                        Text = AppResources.auto_light,
                        FontSize = 13
                    },
                    mSwitch,
                }
            };

            // 説明文
            var description2 = new CasioLabel
            {
                AutomationId = "ATLabel_Description2",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = AppResources.set_illumination_duration_a,
                Margin = new Thickness(15, 45, 15, 30)
            };
            AbsoluteLayout.SetLayoutFlags(description2, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(description2, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // ラジオグループ
            mRadioGroup = CreateRadioGroup(theme);
            AbsoluteLayout.SetLayoutFlags(mRadioGroup, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mRadioGroup, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));
            mRadioGroup.OnSelected += (s, e) =>
            {
                if (!mAnimFlag)
                {   // ヌル対策
                    return;
                }
                int id = mRadioGroup.SelectRadioIndex;
                // This maps the radio index back to a duration, e.g. SelectRadioIndex 3 → position
                // 1 in RADIOGROUP_INDEXES → LIGHTING_TIME_VALUES[1] = Time_3sec.
                mChangeLightTimeSetting = LIGHTING_TIME_VALUES[Array.IndexOf(RADIOGROUP_INDEXES, id)];
                SendButtonIfNeed();
            };

            // ウォッチに送信ボタン
            mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Text = AppResources.send_setting_to_watch,
                FontSize = 14,
                Source = ImageOfSendWatch(theme, mWatch.WatchModel),
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
            };
            AbsoluteLayout.SetLayoutFlags(mSendWatchButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            // Proportional position (0, 1) anchors the button to the bottom edge, and proportional
            // width 1 stretches it to the full width.
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton, new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));
            // The pending values are copied into mBasicData before the write result is known. On
            // failure, mSelect* still hold the old values, so the button stays visible for a
            // resend.
            mSendWatchButton.Clicked += (s, e) =>
            {
                // ローディング表示
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);

                // 通信して書き込み
                mBasicData.EnabledAutoLight = mChangeSwStatus;
                mBasicData.LightTimeSetting = mChangeLightTimeSetting;

                // CASIO Connectedゲーム用に記録しておく
                AppSettings.Instance.SetIsEnabledAutoLight(mWatch.Identifier, mChangeSwStatus);

                // Subscribing before WriteCharacteristic means the response cannot arrive
                // unobserved. The handler is removed again in the overlay's hide callback, or in
                // OnDisappearingStarted.
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
                mWatch.WriteCharacteristic(mBasicData);

                // BLE通信開始を記録
                AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
                // Only the start is recorded here; the success or failure counterpart is logged in
                // Watch_OnWriteResponse.
                analytics.ActionStartBLECommunication(mWatch.ModelName, ReasonOfConnection.SendSetting, "event108");
            };

            // 画面いっぱいを埋めつつこの中で動かしたい
            AbsoluteLayout ac = new AbsoluteLayout
            {
                Children =
                {
                    new StackLayout {
                        // Fixes the stack to the navigation contents width, so the proportional
                        // send button and the column line up.
                        WidthRequest = App.Model.Navigation.ContentsArea.Width,
                        Orientation = StackOrientation.Vertical,
                        Spacing = 0,
                        Children = { description1, new CasioSeparator(), switchContainer, new CasioSeparator(), description2, mRadioGroup }
                    },
                    mSendWatchButton   // 可視範囲外に配置
                }
            };

            // コンテンツ埋める
            var layout = ac;
            // Content is rebuilt on every appearance, because OnDisappearingFinished sets it to
            // null.
            Content = layout;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            // A fresh read, and a fresh subscription, happen on each appearance while connected.
            // OnDisappearingStarted removes the subscription so handlers do not accumulate.
            if (App.Model.IsConnected)
            {   // ウォッチに繋がっていれば
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);
                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
                mWatch.ReadCharacteristic(SETTING_TYPE);
            }
            else
            {   // ウォッチに繋がっていなければ
                // When disconnected but mWatch was kept from an earlier visit, the page stays with
                // its previous state instead of returning home.
                if (mWatch == null)
                {   // 前画面からつながってない場合につながっていない表示画面にしてもしょうがないのでここで抜ける
                    App.Model.BackToHomePage();
                    return;
                }
            }
        }

        /// <summary>
        /// Change_CharacteristicDescriptor（読み込み）応答イベントハンドラ
        /// </summary>
        async void Watch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            if (e.Target != SETTING_TYPE)
            {   // Basic Dataでなければ終了
                return;
            }

            // On a failed read the controls keep their defaults and mAnimFlag stays false, so user
            // edits are ignored.
            if (e.Result == WatchConstants.GattResult.Success)
            {   // データ取得成功なら
                // 渡された数値をクラスに変換
                mBasicData = new WatchSettingForBasicData(e.Value);

                // 現状値保持
                mSelectLightTimeSetting = mBasicData.LightTimeSetting;
                // Saved and pending copies start equal, so SendButtonIfNeed keeps the button
                // hidden until the user changes something.
                mChangeLightTimeSetting = mBasicData.LightTimeSetting;
                mSelectSwStatus = mBasicData.EnabledAutoLight;
                mChangeSwStatus = mBasicData.EnabledAutoLight;
                mSwitch.IsToggled = mSelectSwStatus;

                // 値を選択肢IDに変換
                int selectedIndex = Array.IndexOf(LIGHTING_TIME_VALUES, mSelectLightTimeSetting);
                // A duration not present in LIGHTING_TIME_VALUES displays as the first option (1.5
                // sec). The saved and pending fields still keep the watch's actual value.
                if (0 > selectedIndex)
                {   // 見つからなかった場合
                    selectedIndex = 0;
                }
                mRadioGroup.InitRadioButton(RADIOGROUP_INDEXES[selectedIndex]);

                mAnimFlag = true;
                // The flag is cleared without running the hide animation, on the assumption that
                // the button is not showing at this point.
                mSettingButtonVisible = false;  // 保存済みなのでボタンは見せない
            }

            // ローディング削除
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            // The alert is shown for both success and failure results. Only a false answer leaves
            // the page, returning home while connected.
            var retry = await DisplayReadResponseAlert(e.Result);
            if (!retry)
            {   // 再取得しないのならホーム画面へ戻る
                App.Model.BackToHomePageIsConnected();
            }
        }

        /// <summary>
        /// Change_CharacteristicDescriptor（書込み）応答イベントハンドラ
        /// </summary>
        void Watch_OnWriteResponse(object sender, WriteResponseEventArgs e)
        {
            if (e.Target != SETTING_TYPE)
            {   // Basic Dataでなければ終了
                return;
            }

            // Passed to RequestHide so the overlay can reflect whether the write was stored.
            bool savedData = false;
            if (e.Result == WatchConstants.GattResult.Success)
            {   // データ書き込み成功なら
                // ボタンは引っ込める
                if (mSettingButtonVisible)
                {
                    // Hides the button because the watch now matches the pending values; a later
                    // edit can show it again through SendButtonIfNeed.
                    HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }

                // ウォッチに保存された状態にする
                mSelectSwStatus = mBasicData.EnabledAutoLight;
                mSelectLightTimeSetting = mBasicData.LightTimeSetting;

                savedData = true;
            }
            else
            {
                // Undoes the locally recorded auto-light flag set in the click handler, restoring
                // the last value the watch confirmed.
                AppSettings.Instance.SetIsEnabledAutoLight(mWatch.Identifier, mSelectSwStatus);
            }

            AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
            if (e.Result == WatchConstants.GattResult.Success)
            {
                analytics.ActionSuccessBLECommunication(null, "event118");
                analytics.TrackState(AdobeTrackState.EditCompleted_ConfirmationDialogBox);
            }
            else
            {
                analytics.ActionFailedBLECommunication();
            }

            if (mLoadingOverlay != null)
            {
                // Unsubscribing, removing the overlay and showing the result alert all wait until
                // the overlay's hide sequence finishes. If the overlay was already cleared by
                // OnDisappearingStarted, none of this runs, and the handlers were already removed
                // there.
                mLoadingOverlay.RequestHide(async () =>
                {
                    mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                    Navigation.HideOverlay(mLoadingOverlay);
                    mLoadingOverlay = null;

                    await DisplayWriteResponseAlert(e.Result);
                }, savedData);
            }
        }

        /// <summary>
        /// この画面から抜ける前に呼ばれる
        /// </summary>
        protected override void OnDisappearingStarted()
        {
            // mWatch is null when the page first appeared without a connection, so there is
            // nothing to unsubscribe from.
            if (mWatch != null)
            {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            if (mLoadingOverlay != null)
            {
                // Removes an overlay left open by a pending read or write, so it does not stay on
                // top after navigation.
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            base.OnDisappearingStarted();
        }

        /// <summary>
        /// この画面から抜けたあとに呼ばれる
        /// </summary>
        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            // アニメフラグのOffにしておく（スイッチ切り替えたら色が変わる可能性があり、それを防止）
            mAnimFlag = false;

            // 中身（リソース）削除
            Content = null;
        }

        /// <summary>
        /// ラジオボタングループ生成
        /// </summary>
        /// <param name="aTheme">テーマ</param>
        CasioRadioGroupContainer CreateRadioGroup(ICasioTheme aTheme)
        {
            // ラジオイメージ
            CasioImage radioImage1 = new CasioImage { Style = SettingsStyle.SettingRadioImageStyle() };
            // Proportional x = 1 puts the check image at the right edge, and x = 0 for the label
            // puts it at the left; y = 0.5 centres both vertically in the row.
            AbsoluteLayout.SetLayoutBounds(radioImage1, new Rectangle(1f, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(radioImage1, AbsoluteLayoutFlags.PositionProportional);

            // ラジオラベル
            CasioLabel radioLabel1 = new CasioLabel
            {
                AutomationId = "ATLabel_Radio1",
                Text = LIGHTING_TIME_CAPTIONS[0],
                Style = SettingsStyle.SettingRadioLabelStyle(),
            };
            AbsoluteLayout.SetLayoutBounds(radioLabel1, new Rectangle(0f, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(radioLabel1, AbsoluteLayoutFlags.PositionProportional);

            CasioImage radioImage2 = new CasioImage { Style = SettingsStyle.SettingRadioImageStyle() };
            AbsoluteLayout.SetLayoutBounds(radioImage2, new Rectangle(1f, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(radioImage2, AbsoluteLayoutFlags.PositionProportional);

            CasioLabel radioLabel2 = new CasioLabel
            {
                AutomationId = "ATLabel_Radio2",
                Text = LIGHTING_TIME_CAPTIONS[1],
                Style = SettingsStyle.SettingRadioLabelStyle(),
            };
            AbsoluteLayout.SetLayoutBounds(radioLabel2, new Rectangle(0f, 0.5d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(radioLabel2, AbsoluteLayoutFlags.PositionProportional);

            // チェックボックスとラジオグループと親ラジオグループ
            CasioRadioGroupContainer radioGroup = new CasioRadioGroupContainer
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = aTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Margin = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Children = {
                    new CasioSeparator (),
                    new CasioCheckboxContainer {
                        AutomationId = "ATCheckbox_Radio1",
                        Style = SettingsStyle.SettingRadioContainerStyle(aTheme),
                        CheckedSource = App.Model.AppTheme().GetImageString(AppTheme.IMAGE_CELL_CHECK),
                        UncheckedSource = "",
                        CheckboxImage = radioImage1,
                        Children = { radioImage1, radioLabel1 }
                    },
                    new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() },
                    new CasioCheckboxContainer
                    {
                        AutomationId = "ATCheckbox_Radio2",
                        Style = SettingsStyle.SettingRadioContainerStyle(aTheme),
                        CheckedSource = App.Model.AppTheme().GetImageString(AppTheme.IMAGE_CELL_CHECK),
                        UncheckedSource = "",
                        CheckboxImage = radioImage2,
                        Children = { radioImage2, radioLabel2 }
                    },
                    new CasioSeparator (),
                }
            };

            // The child order — separator, row, separator, row, separator — is what makes
            // RADIOGROUP_INDEXES 1 and 3 point at the two rows.
            return radioGroup;
        }

        /// <summary> スイッチ かラジオボタンが変更されてたら送信ボタン表示、 元に戻ったら送信ボタン非表示 </summary>
        void SendButtonIfNeed()
        {
            var swOrgnValue = mSelectSwStatus;
            var swChangedValue = mChangeSwStatus;
            bool swEqualFlag = (swOrgnValue == swChangedValue);

            var lgOrgnValue = mSelectLightTimeSetting;
            var lgChangedValue = mChangeLightTimeSetting;
            bool lgEqualFlag = (lgOrgnValue == lgChangedValue);

            // For example, read values are switch on and 3 sec. Turning the switch off makes
            // swEqualFlag false and shows the button. Turning it back on makes both flags true and
            // hides the button again.
            if (swEqualFlag && lgEqualFlag)
            {   // 双方同じなら
                if (mSettingButtonVisible)
                { // 表示中ならば隠す
                    HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }
            }
            else
            {   // どちらか変化していて
                // The visibility flag guards both branches, so repeated edits in the same
                // direction do not replay the animation.
                if (!mSettingButtonVisible)
                {   // ボタンが隠れていたら表示する
                    ShowSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = true;
                }
            }
        }
    }
}
