/*
 * Reads a distance value from the connected watch, lets the user edit it or pick a circuit, and
 * writes it back. On first appearance the page loads the per-watch unit and the circuit list,
 * enters Initial mode with a loading overlay and requests a read. Watch_OnUpdatedResponse parses
 * the reply into mBLEData and moves to Default or Matched, depending on whether some circuit's
 * distance equals the value. Edits and circuit picks update mCurrentDistance, and TransitViewMode
 * shows the send button only while that differs from mBLEData.Distance. Sending writes mBLEData,
 * and Watch_OnWriteResponse stores or reverts the value and closes the overlay. mDisplayMode
 * decides which handlers act.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Xamarin.Forms;
using CASIO_Lib;
using AdobeAnalytics;
using CASIO_UI_Kit;
using Resx = EDIFICE.Resx;

namespace EDIFICE
{
	internal class StopwatchDistanceSettingPageQXMD1 : GshockAppPage
	{
        /// <summary>
        /// Set from outside the page; OnAppearingStarted applies it in Default or Matched mode and
        /// then clears it, so each selection is applied once.
        /// </summary>
        internal AppSettings.CircuitData SelectedCircuit { private get; set; }

        /// <summary>
        /// Fixed culture so '.' is always the decimal separator, whatever the device locale;
        /// DistanceEntry_TextChanged turns ',' into '.' before parsing with it.
        /// </summary>
        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");
        private const double LEFT_MARGIN = 15d;
        private const double RIGHT_MARGIN = 15d;
        /// <summary>
        /// Three decimals, e.g. 5.8 is shown as "5.800".
        /// </summary>
        private const string DISTANCE_FORMAT = "0.000";
        /// <summary>
        /// Target used for the read and the write, and the filter both response handlers apply
        /// before acting.
        /// </summary>
        private const WatchConstants.GattTarget SETTING_TYPE = (WatchConstants.GattTarget)24;

		/// <summary>
		/// 計測距離設定画面の表示モード
		/// </summary>
		private enum DisplayMode
		{
			Initial = 0,		// 初期表示状態
            /// <summary>
            /// Editable, with the value matching no circuit.
            /// </summary>
            Default = 1,
            Matched = 2,        // サーキットと合致
            Sending = 3,        // 送信中
        }

        protected override string ScreenNameForAnalytics => Resx.ScreenNameResources.distance_setting;

        private readonly ConnectingWatch mWatch;
        private readonly AppSettings mAppSettings;
        /// <summary>
        /// Last record read from the watch; only a successful read assigns it. Its Distance is the
        /// reference that TransitViewMode compares mCurrentDistance against to decide the send
        /// button.
        /// </summary>
        private WatchSettingForSTWTargetLastTimeData mBLEData;
        /// <summary>
        /// Gates the entry, navigation bar and back-button handlers: they act only in the modes
        /// they check.
        /// </summary>
        private DisplayMode mDisplayMode;
        /// <summary>
        /// Loaded on first appearance; FindCircuit searches it.
        /// </summary>
        private List<AppSettings.CircuitData> mCircuitList;

		// UI部品 //
		private CasioLabel mCaptionLabel;
		private CasioImage mFlagImage;
		private CasioLabel mCircuitLabel;
        private StopwatchLogBackedEntry mDistanceEntry;
		private CasioLabel mUnitLabel;
		private AbsoluteLayout mBottomMargin;
		private CasioImage mFigureImage;
		private CasioLabel mMessageLabel;
		private CasioButton mSendButton;
        /// <summary>
        /// Non-null while a read or write is pending; the response handlers hide and clear it, and
        /// its presence decides whether a result alert is shown.
        /// </summary>
        LoadingOverlay mLoadingOverlay;
		// UI部品ここまで

		/// <summary>
		/// 入力されている距離
		/// </summary>
		private double mCurrentDistance;

		/// <summary>
		/// 表示している距離単位
		/// </summary>
		private AppSettings.DistanceUnit mDistanceUnit;

		/// <summary>
		/// テキスト入力欄の上に表示するサーキットデータ
		/// </summary>
		private AppSettings.CircuitData mCircuit2Show;

		/// <summary>
		/// 計測距離設定画面のコンストラクタ
		/// </summary>
		/// <param name="aWatch">時計側機能モジュール</param>
		public StopwatchDistanceSettingPageQXMD1(IWatch aWatch)
		{
            Title = Resx.AppResources.distance_setting;

            // A watch of another type leaves mWatch null, so no handlers are attached and no read
            // is sent.
            mWatch = aWatch as ConnectingWatch;
		    if (mWatch != null) {
                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
            }

            mAppSettings = AppSettings.Instance;

			mDisplayMode = DisplayMode.Initial;

			// Kilometres until OnAppearingStarted loads the unit stored for this watch.
			mDistanceUnit = AppSettings.DistanceUnit.Km;

            NavigationBar.RightButtonTapped += NavigationBar_RightButtonTapped;

            AbsoluteLayout pageContents = MakeDefaultView();

            AbsoluteLayout.SetLayoutFlags(pageContents, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(pageContents, new Rectangle(0d, 0d, 1d, 1d));

            Content = pageContents;
        }

        /// <summary>
        /// ファイナライザ
        /// </summary>
        ~StopwatchDistanceSettingPageQXMD1()
        {
            // Views and handlers are released here, the views on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A finalizer runs off the UI thread, so detaching views and the navigation bar
                // handler is posted to the main thread.
                Content = null;
                DisposeView();

                if (NavigationBar != null) {
                    NavigationBar.RightButtonTapped -= NavigationBar_RightButtonTapped;
                }
            });

            mCircuitList = null;

            if (mWatch != null) {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }
         }

        protected override void OnAppearingStarted()
        {
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnAppearingStarted()");
            base.OnAppearingStarted();

            // Removing before adding keeps exactly one subscription each, since the constructor
            // already subscribed and removing a handler that is not attached does nothing.
            if (mWatch != null) {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
                mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse += Watch_OnWriteResponse;
            }

            switch (mDisplayMode) {
			case DisplayMode.Initial:
                // ページを新規に生成して最初に呼ばれるケースだけこちらを通る。
                if (mWatch != null) {
		            mDistanceUnit = mAppSettings.GetDistanceUnit(mWatch.Identifier);
		        }
				mCircuitList = mAppSettings.GetCircuitData();

				Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnAppearingFinished() : call to TransitViewMode(DisplayMode.Initial)");
				TransitViewMode(DisplayMode.Initial);
				// Sent after TransitViewMode(Initial) so the overlay is up before the response can
				// arrive.
				mWatch?.ReadCharacteristic(SETTING_TYPE, -1);
                Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnAppearingStarted() : called mWatch.ReadCharacteristic()");
				break;
			case DisplayMode.Default:
			case DisplayMode.Matched:
                // Null when the user returned without choosing, and the page is then left as it
                // was.
                if (SelectedCircuit != null) {
                    Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnAppearingFinished() : call to TransitViewMode(DisplayMode.Matched)");
                    // Takes the circuit's distance in the unit the page shows.
                    mCurrentDistance = (mDistanceUnit == AppSettings.DistanceUnit.Km) ? SelectedCircuit.DistanceInKM : SelectedCircuit.DistanceInMile;
                    // Setting Text can raise TextChanged, which runs FindCircuit itself; the next
                    // lines then force the chosen circuit into the label.
                    mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);

                    mCircuit2Show = SelectedCircuit;
			        TransitViewMode(DisplayMode.Matched);
                    // Cleared so a later appearance does not apply the same circuit again.
                    SelectedCircuit = null;
                }
				break;
			case DisplayMode.Sending:
				break;
			}
        }

        protected override void OnAppearingFinished()
        {
			Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnAppearingFinished() : mDisplayMode={0}", mDisplayMode);
			base.OnAppearingFinished();

            // With no connection there is nothing to read or write, so the page returns home.
            if (!App.Model.IsConnected) {
                App.Model.BackToHomePage(null, null, false);
                return;
            }
        }

        protected override void OnDisappearingStarted()
        {
			Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnDisappearingStarted() : mDisplayMode={0}", mDisplayMode);

            // Unfocusing raises Unfocused, which rewrites the entry in DISTANCE_FORMAT.
            mDistanceEntry.Unfocus();

            // Responses that arrive while another page covers this one are ignored;
            // OnAppearingStarted subscribes again.
            if (mWatch != null) {
                mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
                mWatch.OnWriteResponse -= Watch_OnWriteResponse;
            }

            base.OnDisappearingStarted();
        }

        protected override bool OnBackButtonPressed()
        {
            // The base handler runs first; returning true marks the press as handled, which keeps
            // the page open while reading or sending.
            bool result = base.OnBackButtonPressed();
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnBackButtonPressed()");
            // 初期表示中または送信中は戻らない
            if (mDisplayMode == DisplayMode.Initial || mDisplayMode == DisplayMode.Sending) {
                result = true;
            }
            return result;
        }

		//----------------------------------------------------------
		//   ビルド系プライベートメソッド
        //----------------------------------------------------------

        /// <summary>
        /// 計測距離設定画面で表示するview群を生成する
        /// </summary>
        /// <returns>計測距離設定画面で表示するview群</returns>
        private AbsoluteLayout MakeDefaultView()
        {
			var dependencyUtils = DependencyService.Get<IDependencyUtils>();
            CasioTheme theme = App.Model.AppTheme();

            // 画面見出し //
			mCaptionLabel = new CasioLabel {
                AutomationId = "ATLabel_Caption",
                FontSize = 16,
				Text = Resx.AppResources.distance_setting,
				IsVisible = false
			};

            AbsoluteLayout.SetLayoutFlags(mCaptionLabel, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mCaptionLabel, new Rectangle(0.5, 27d, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // サーキット表示 //
			mFlagImage = new CasioImage() {
				VerticalOptions = LayoutOptions.Center,
				WidthRequest = 29,
				HeightRequest = 29,
				IsVisible = false
			};

			mCircuitLabel = new CasioLabel() {
                AutomationId = "ATLabel_Circuit",
                VerticalOptions = LayoutOptions.Center,
				FontSize = 16,
				IsVisible = false
			};

            StackLayout circuitLayout = new StackLayout() {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
            };
			circuitLayout.Children.Add(mFlagImage);
			circuitLayout.Children.Add(mCircuitLabel);

            AbsoluteLayout.SetLayoutFlags(circuitLayout, AbsoluteLayoutFlags.PositionProportional);
			AbsoluteLayout.SetLayoutBounds(circuitLayout, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Label height minus font descent; the row height adds 27 above it and 20 below, e.g.
            // height 22 and descent 5 give 17 and a row of 64.
            double captionDescent = dependencyUtils.GetHeight2(mCaptionLabel, -1d) - dependencyUtils.GetFontMetricsDescent(mCaptionLabel.DesignFont, mCaptionLabel.FontSize);
			AbsoluteLayout captionRow = new AbsoluteLayout() {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
                HeightRequest = 27 + captionDescent + 20,
			};
			captionRow.Children.Add(mCaptionLabel);
			// The caption and the circuit row share this space; TransitViewMode shows one and
			// hides the other.
			captionRow.Children.Add(circuitLayout);

            // 距離の入力域 //

			mUnitLabel = new CasioLabel() {
                AutomationId = "ATLabel_Unit",
                VerticalOptions = LayoutOptions.Center,
				DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
				FontSize = 26
			};

            double unitDescent = dependencyUtils.GetFontMetricsDescent(mUnitLabel.DesignFont, mUnitLabel.FontSize);

			mDistanceEntry = new StopwatchLogBackedEntry(128, 37) {
                AutomationId = "ATEntry_Distance"
            };
			// Both handlers are detached again in DisposeView.
			mDistanceEntry.TextChanged += DistanceEntry_TextChanged;
			mDistanceEntry.Unfocused += DistanceEntry_Unfocused;

			StackLayout distanceRow = new StackLayout() {
				Orientation = StackOrientation.Horizontal,
				Spacing = 15,
				HorizontalOptions = LayoutOptions.Center
			};
			distanceRow.Children.Add(mDistanceEntry);
			distanceRow.Children.Add(mUnitLabel);

            // Its height is reset in OnSizeAllocated once the entry's Decent is known.
            mBottomMargin = new AbsoluteLayout() {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 20
            };

			StackLayout bottomRow = new StackLayout() {
				Orientation = StackOrientation.Vertical,
				Spacing = 0d,
                BackgroundColor = Color.FromHex("#E61E2026"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			bottomRow.Children.Add(captionRow);
			bottomRow.Children.Add(distanceRow);
			bottomRow.Children.Add(mBottomMargin);

            // 説明図と説明文 //

			mFigureImage = new CasioImage() {
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(0, 10, 0, 0),
				WidthRequest = 290,
				HeightRequest = 216,
                Source = "qx_md1_figure_distanceset"
            };

			mMessageLabel = new CasioLabel() {
                AutomationId = "ATLabel_Message",
                HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(LEFT_MARGIN, 30, RIGHT_MARGIN, 0),
				FontSize = 11,
                LineSpacingExtra = 3d,
				Text = Resx.AppResources.you_can_measure_the_average_speed
			};

            StackLayout allElements = new StackLayout();
            allElements.Children.Add(bottomRow);
            allElements.Children.Add(mFigureImage);
            allElements.Children.Add(mMessageLabel);

            AbsoluteLayout.SetLayoutFlags(allElements, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(allElements, new Rectangle(0, 0, 1, AbsoluteLayout.AutoSize));

            // [3] SENDボタン //

			mSendButton = new CasioButton() {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                VerticalOptions = LayoutOptions.End,
				Spacing = 15,
				BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
				FontSize = 14,
				TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				Source = ImageOfSendWatch(theme, (WatchConstants.WatchModel)10),
				Text = Resx.AppResources.send_setting_to_watch,
                IsVisible = false
			};
			// The button stays hidden until the entered value differs from the watch's value.
			mSendButton.Clicked += SendButton_Clicked;
            AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(mSendButton, new Rectangle(0d, 1d, 1d, AbsoluteLayout.AutoSize));

            // [4] 全レイアウト //
            AbsoluteLayout pageContents = new AbsoluteLayout();
            pageContents.Children.Add(allElements);
            pageContents.Children.Add(mSendButton);

            // [5] 結果 。//
            return pageContents;
        }

        protected override void OnSizeAllocated(double aWidth, double aHeight)
		{
			base.OnSizeAllocated(aWidth, aHeight);

            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.OnSizeAllocated({0}, {1}) : mDistanceEntry.Decent={2}", aWidth, aHeight, mDistanceEntry.Decent);

            // Negative sizes are skipped.
            if (aWidth < 0 || aHeight < 0) {
				return;
			}

			// 距離入力ボックスの枠線の底辺から20
            mBottomMargin.HeightRequest = 20 - mDistanceEntry.Decent;
        }

        /// <summary>
        /// ナビゲーションバー右側にあるボタンを押した
        /// </summary>
        private void NavigationBar_RightButtonTapped(object aSender, System.EventArgs aArg)
        {
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.NavigationBar_RightButtonTapped()");

			// The circuit page opens only in the editable modes; it receives this page so a choice
			// can come back through SelectedCircuit.
			switch (mDisplayMode) {
			case DisplayMode.Default:
			case DisplayMode.Matched:
				StopwatchCircuitSelectionPageQXMD1 circuitPage = new StopwatchCircuitSelectionPageQXMD1(mWatch, this);
				Navigation.Push(circuitPage, AppModel.CreateBackgroundView(true), true, GshockAppPage.SlideUpAnimation, null, false);
				break;
            }
        }

        /// <summary>
        /// 計測距離の数値が変化した
        /// </summary>
        /// <param name="aSender">計測距離のテキストエントリ</param>
        private void DistanceEntry_TextChanged(object aSender, TextChangedEventArgs aArg)
        {
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.DistanceEntry_TextChanged({0}) : mDisplayMode={1}", aArg.NewTextValue, mDisplayMode);

            // In Initial and Sending the entry text is set by code and must not change
            // mCurrentDistance, so those changes are ignored.
            if (mDisplayMode == DisplayMode.Default || mDisplayMode == DisplayMode.Matched) {
                // A comma is accepted as the decimal separator, e.g. "5,8" becomes "5.8" and
                // parses to 5.8.
                string distanceInput = aArg.NewTextValue.Replace(',', '.');
                // Only a decimal point is allowed, so signs, spaces or group separators fail;
                // failure, empty text included, gives 0.
                if (!double.TryParse(distanceInput, NumberStyles.AllowDecimalPoint, CULTUREINFO_US, out double distance)) {
                    distance = 0.0;
                }
                // Values of 1000 or more are refused by restoring the previous text, e.g. typing
                // "1000" after "100" shows "100" again; that assignment raises this handler once
                // more with the old text.
                if (distance >= 1000d) {
                    mDistanceEntry.Text = aArg.OldTextValue;
                    return;
                }
                mCurrentDistance = distance;
                // An exact match on the distance selects Matched mode; otherwise Default.
                mCircuit2Show = FindCircuit(mCurrentDistance, mDistanceUnit);
                if (mCircuit2Show == null) {

                    Log.Debug("", "StopwatchDistanceSettingPageQXMD1.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Default)");
                    TransitViewMode(DisplayMode.Default);
                } else {
                    Log.Debug("", "StopwatchDistanceSettingPageQXMD1.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Matched)");
				    TransitViewMode(DisplayMode.Matched);
                }
            }
        }

        /// <summary>
        /// 数値入力欄にフォーカスが無い
        /// </summary>
        /// <param name="aSender">計測距離のテキストエントリ</param>
        private void DistanceEntry_Unfocused(object aSender, FocusEventArgs aArg)
        {
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.DistanceEntry_Unfocused({0}) : mDisplayMode={1}", aArg.IsFocused, mDisplayMode);

            if (mDisplayMode == DisplayMode.Default || mDisplayMode == DisplayMode.Matched) {
                // Normalizes whatever was typed, e.g. "5.8" becomes "5.800" and unparsable text
                // becomes "0.000"; the assignment raises TextChanged, which parses the same value
                // again.
                mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);
            }
        }

        /// <summary>
        /// 距離を本体に通知ボタンを押した
        /// </summary>
        protected void SendButton_Clicked(object aSender, System.EventArgs aArg)
        {
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.SendButton_Clicked() : call to TransitViewMode(DisplayMode.Sending)");
            // Switching first shows the overlay and makes entry, navigation-bar and back input be
            // ignored until the write response.
            TransitViewMode(DisplayMode.Sending);

            // Only Distance is changed, so the write carries the rest of the record as last read.
            mBLEData.Distance = mCurrentDistance;

            mWatch.WriteCharacteristic(mBLEData);
            Log.Debug("", "AdjustHandsetPage.SendButton_Clicked() : called to mWatch.WriteCharacteristic()");

			AdobeMobileAnalytics analytics = AdobeMobileAnalytics.Instance;
			analytics.ActionStartBLECommunication(mWatch.ModelName, (ReasonOfConnection)4, "event108");
        }


		//----------------------------------------------------------
		//   接続中機能モジュールからの通知受信
		//----------------------------------------------------------
        /// <summary>
        /// 機能モジュールからの状態更新結果通知受信
        /// </summary>
        /// <param name="aSender">機能モジュール</param>
		/// <param name="aArg">設定項目、受信結果、値</param>
        private async void Watch_OnUpdatedResponse(object aSender, UpdatedResponseEventArgs aArg)
        {
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.Watch_OnUpdatedResponse() : aArg.Result = {0}", aArg.Result);

            // 対象外の設定項目の受信はスルーする
            if (aArg.Target != SETTING_TYPE) {
                return;
            }
            if (aArg.Result == WatchConstants.GattResult.Success) {
                // Only a successful read replaces mBLEData and the stored distance for this watch.
                mBLEData = new WatchSettingForSTWTargetLastTimeData(aArg.Value);
                mCurrentDistance = mBLEData.Distance;
                if (mWatch != null) {
			        mAppSettings.SetDistance(mWatch.Identifier, mCurrentDistance);
                }

			    // The mode is still Initial here, so the TextChanged this may raise is ignored.
			    mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);

			    // Leaving Initial here enables editing; after a failed read the mode stays
			    // Initial.
			    mCircuit2Show = FindCircuit(mCurrentDistance, mDistanceUnit);
			    if (mCircuit2Show == null) {
                    Log.Debug("", "StopwatchDistanceSettingPageQXMD1.Watch_OnUpdatedResponse() : call to TransitViewMode(DisplayMode.Default)");
				    TransitViewMode(DisplayMode.Default);
			    }
			    else {
                    Log.Debug("", "StopwatchDistanceSettingPageQXMD1.Watch_OnUpdatedResponse() : call to TransitViewMode(DisplayMode.Matched)");
				    TransitViewMode(DisplayMode.Matched);
			    }
            }

			// The overlay exists when Initial showed it; it is removed before the alert, and a
			// false result from the alert sends the user home.
			if (mLoadingOverlay != null) {
			    Navigation.HideOverlay(mLoadingOverlay);
			    mLoadingOverlay = null;
                bool result = await DisplayReadResponseAlert(aArg.Result);
				if (!result) {
				    App.Model.BackToHomePage(null, null, false);
				}
            }
		}

        /// <summary>
        /// 機能モジュールからの設定結果通知受信
        /// </summary>
        /// <param name="aSender">機能モジュール</param>
		/// <param name="aArg">設定項目、受信結果、値</param>
        private void Watch_OnWriteResponse(object aSender, WriteResponseEventArgs aArg)
		{
            Log.Debug("", "StopwatchDistanceSettingPageQXMD1.Watch_OnWriteResponse() : aArg.Result = {0}", aArg.Result);

            // 対象外の設定項目の受信はスルーする
            if (aArg.Target != SETTING_TYPE) {
                return;
            }
            // BLE通信ログ
            AdobeMobileAnalytics adobeAnalytics = AdobeMobileAnalytics.Instance;
            if (aArg.Result == WatchConstants.GattResult.Success) {
                // Context pairs the sent distance with a unit suffix, e.g. 5.8 in kilometres is
                // reported as "5.8km".
                Dictionary<string, string> contextData = new Dictionary<string, string> {
                    { "speedometor", mBLEData.Distance.ToString() + ((mDistanceUnit == AppSettings.DistanceUnit.Mile) ? "mile" : "km") }
                };
                adobeAnalytics.ActionSuccessBLECommunication(contextData, "event118");
                adobeAnalytics.TrackState((AdobeTrackState)7, null);
            }
            else {
                adobeAnalytics.ActionFailedBLECommunication();
            }

			// On success the sent value becomes the stored one. On failure mBLEData.Distance falls
			// back to the stored value, so with, e.g., stored 5.8 and a failed 6.0 the values
			// differ and the send button returns.
			if (aArg.Result == WatchConstants.GattResult.Success) {
				mAppSettings.SetDistance(mWatch.Identifier, mCurrentDistance);
			}
			else {
				mBLEData.Distance = mAppSettings.GetDistance(mWatch.Identifier);
			}

			// The mode is still Sending, so the TextChanged this may raise is ignored until
			// TransitViewMode below leaves Sending.
			mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);
			mCircuit2Show = FindCircuit(mCurrentDistance, mDistanceUnit);
			if (mCircuit2Show == null) {
                Log.Debug("", "StopwatchDistanceSettingPageQXMD1.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Default)");
				TransitViewMode(DisplayMode.Default);
			}
			else {
                Log.Debug("", "StopwatchDistanceSettingPageQXMD1.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Matched)");
                TransitViewMode(DisplayMode.Matched);
			}

			if (mLoadingOverlay != null) {
				// The callback awaits the result alert and then removes the overlay; the success
				// flag is passed along with it.
				mLoadingOverlay.RequestHide(async () => {
                    await DisplayWriteResponseAlert(aArg.Result);
				    Navigation.HideOverlay(mLoadingOverlay);
				    mLoadingOverlay = null;
				}, aArg.Result == WatchConstants.GattResult.Success);
			}
		}

		/// <summary>
		/// 表示モードを変更する
		/// </summary>
		/// <param name="aMode">モード</param>
		private void TransitViewMode(DisplayMode aMode)
		{
            // The previous mode lets Default and Matched skip visibility changes when the mode
            // does not change.
            DisplayMode previousMode = mDisplayMode;

			mDisplayMode = aMode;

            CasioTheme theme = App.Model.AppTheme();

			switch (aMode) {
			case DisplayMode.Initial:
                NavigationBar.RightText = Resx.AppResources.circuit;

				mCaptionLabel.IsVisible = true;

				// Shows zero until the read response supplies the watch's value.
				mDistanceEntry.Text = 0.ToString(DISTANCE_FORMAT);

				mUnitLabel.Text = (mDistanceUnit == AppSettings.DistanceUnit.Km) ? Resx.AppResources.km : Resx.AppResources.mi;

				mFlagImage.IsVisible = false;
				mCircuitLabel.IsVisible = false;

                // Shifted down by its own height while hidden.
                mSendButton.TranslationY = mSendButton.Height;
				mSendButton.IsVisible = false;

                if (mLoadingOverlay == null) {
				    mLoadingOverlay = new LoadingOverlay();
				    Navigation.ShowOverlay(mLoadingOverlay);
			    }
                break;
			case DisplayMode.Default:
                if (previousMode != DisplayMode.Default) {
					mCaptionLabel.IsVisible = true;
					mFlagImage.IsVisible = false;
					mCircuitLabel.IsVisible = false;
                }

				// 本体と合っているか
				if (mCurrentDistance == mBLEData.Distance) {
                    // The animations run only when visibility actually changes.
                    if (mSendButton.IsVisible) {
				        HideSettingButtonAnimation(mSendButton);
						mSendButton.IsVisible = false;
                    }
				}
				else {
					if (!mSendButton.IsVisible) {
						mSendButton.IsVisible = true;
						ShowSettingButtonAnimation(mSendButton);
					}
				}
                break;
			case DisplayMode.Matched:
				// mCircuit2Show is consumed and cleared; when it is null, the flag and name from
				// the last match stay.
				if (mCircuit2Show != null) {
					mFlagImage.Source = mCircuit2Show.NationalFlag;
					mCircuitLabel.Text = mCircuit2Show.DisplayName;
					mCircuit2Show = null;
				}
                if (previousMode != DisplayMode.Matched) {
				    mFlagImage.IsVisible = true;
				    mCircuitLabel.IsVisible = true;
				    mCaptionLabel.IsVisible = false;
                }

                // 本体と合っているか
                if (mCurrentDistance == mBLEData.Distance) {
                    HideSettingButtonAnimation(mSendButton);
					mSendButton.IsVisible = false;
				}
				else {
					mSendButton.IsVisible = true;
					ShowSettingButtonAnimation(mSendButton);
				}
				break;
			case DisplayMode.Sending:
                // Sending only adds the overlay; the other controls keep their state.
                if (mLoadingOverlay == null) {
				    mLoadingOverlay = new LoadingOverlay();
				    Navigation.ShowOverlay(mLoadingOverlay);
                }
				break;
			}
		}

		/// <summary>
		/// ビューを破棄する
		/// </summary>
		private void DisposeView()
		{
			// Drops the view references; the entry and button also lose their handlers, so they
			// hold no reference back to the page.
			mCaptionLabel = null;
			mFlagImage = null;
			mCircuitLabel = null;
			mUnitLabel = null;
			mBottomMargin = null;
			mFigureImage = null;
			mMessageLabel = null;

			if (mDistanceEntry != null) {
				mDistanceEntry.TextChanged -= DistanceEntry_TextChanged;
				mDistanceEntry.Unfocused -= DistanceEntry_Unfocused;
				mDistanceEntry = null;
			}

			if (mSendButton != null) {
				mSendButton.Clicked -= SendButton_Clicked;
				mSendButton = null;
			}
		}

		/// <summary>
		/// 入力された距離から該当するサーキットを返す
		/// </summary>
		/// <param name="aDistance">距離</param>
		/// <param name="aDistanceUnit">距離単位</param>
		/// <returns>サーキット、該当無しならnull</returns>
		private AppSettings.CircuitData FindCircuit(double aDistance, AppSettings.DistanceUnit aDistanceUnit)
		{
            // Exact equality on the column for the shown unit, so 5.807 km matches a circuit of
            // exactly 5.807 km but not one of 5.8071. Find returns the first match or null.
            if (aDistanceUnit == AppSettings.DistanceUnit.Km) {
				return mCircuitList.Find(x => (x.DistanceInKM == aDistance));
			}

			return mCircuitList.Find(x => (x.DistanceInMile == aDistance));
		}
	}
}
