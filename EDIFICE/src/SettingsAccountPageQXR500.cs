/*
 * Lets the user pick which calendar accounts feed the watch schedule timer, either each one by
 * switch or all of them with one master switch, and pushes the choice to ScheduleTimerManager and
 * the connected watch. OnAppearingStarted builds the view tree. OnAppearingFinished fills the
 * account model through UpdateData, binds it and only then lets the master switch react. Each row
 * keeps the saved value (IsSelectToggled) beside the edited one (IsChangeToggled), and the page
 * keeps mSelectSwStatus beside mChangeSwStatus for the master switch. SendButtonIfNeed compares
 * these pairs after every edit to slide the send button in or out. The send button saves through
 * UpdateCurrentAccounts, which makes the edited values the new saved ones.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Settings page for the account selection; the rows are AccountListWithCheck items held in
    /// mAccountList, which outlives the views that OnDisappearingFinished discards.
    /// </summary>
    internal class SettingsAccountPageQXR500 : GshockAppPage
    {
        //---------------------------------------------------------------------------------
        // メンバ定数

        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        // ウォッチの設定タイプ。
        private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.SCHEDULE_TIMER;
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // メンバ変数

        /// <summary>
        /// 選択状態を保持するスイッチ.
        /// </summary>
        private bool mSelectSwStatus;

        /// <summary>
        /// 変更状態を保持するスイッチ.
        /// </summary>
        private bool mChangeSwStatus;

        /// <summary>
        /// 送信ボタン.
        /// </summary>
        private CasioButton mSendWatchButton;

        /// <summary>
        /// ローディングオーバーレイ.
        /// </summary>
        private LoadingOverlay mLoadingOverlay;

        /// <summary>
        /// 説明ラベル.
        /// </summary>
        private CasioLabel mLabelDescription;

        /// <summary>
        /// アカウント選択Layout.
        /// </summary>
        private Layout mLayoutAccount;

        /// <summary>
        /// アカウント選択一覧.
        /// </summary>
        private CasioListView mViewAccountList;

        /// <summary>
        /// 全てのアカウントスイッチ.
        /// </summary>
        private CasioSwitchCompat mAllAccountSwitch;

        /// <summary>
        /// アカウント選択一覧モデル.
        /// </summary>
        private ObservableCollection<AccountListWithCheck> mAccountList;

        /// <summary>
        /// 画面遷移アニメーション完了確認.
        /// </summary>
        private bool mAnimFlag;

        /// <summary>
        /// 送信ボタン表示.
        /// </summary>
        private bool mSettingButtonVisible;

        /// <summary>
        /// 送信ボタン表示制御の抑止.
        /// </summary>
        private bool mDisableSendButton;
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // プロパティ
        protected override string ScreenNameForAnalytics => ScreenNameResources.account_selection;
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // コンストラクタ
        public SettingsAccountPageQXR500()
        {
            Title = AppResources.account_selection;
        }
        //---------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
        // オーバーライドメソッド

        protected override void OnAppearingStarted()
        {
            // The whole view tree is rebuilt on each appearance, because OnDisappearingFinished
            // sets Content to null; only mAccountList and the state flags carry over.
            base.OnAppearingStarted();
            var theme = App.Model.AppTheme();

            var projectDependency = DependencyService.Get<IDependencyUtils>();
            double contentWidth = Navigation.ContentsArea.Width;
            double contentHeight = Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT;

            // ---- Accounts list
            mLabelDescription = new CasioLabel()
            {
                AutomationId = "ATLabel_Description1",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Margin = new Thickness(15, 45, 15, 35),
            };

            // Master "all accounts" switch; when on, every row switch is disabled rather than
            // toggled, so the individual choices are kept but greyed.
            mAllAccountSwitch = new CasioSwitchCompat
            {
                AutomationId = "ATSwitch_AllAccount",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 15, 0),
                TrackOnColor = theme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOnKey),
                TrackOffColor = theme.GetBackgroundColor(CasioSwitch.ThemeKeyTrackOffKey),
                TrackImageSource = theme.GetImageString(AppTheme.IMAGE_SWITCH_TRACK),
                ThumbImageSource = theme.GetImageString(AppTheme.IMAGE_SWITCH_THUMB),
            };
            // Only the enabled state of the rows changes here; their IsChangeToggled values are
            // left as the user set them and are still saved on send.
            mAllAccountSwitch.Toggled += (s, e) =>
            {
                // mAnimFlag is false until OnAppearingFinished has run UpdateData, so any Toggled
                // raised while the switch is set from saved state is ignored and not treated as a
                // user edit.
                if (!mAnimFlag)
                {
                    return;
                }
                mChangeSwStatus = e.Value;

                // Example: turning the switch on sets IsEnabledSwitch false on all rows, and the
                // bound cells lock their switches.
                for (var i = 0; i < mAccountList.Count; i++)
                {
                    var accountListWithCheck = mAccountList[i];
                    accountListWithCheck.IsEnabledSwitch = !mChangeSwStatus;
                }

                // 送信ボタンの表示有無を制御する.
                SendButtonIfNeed();
            };

            StackLayout allAccountView = new StackLayout()
            {
                HeightRequest = 43,
                Margin = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Children =
                {
                    new CasioLabel
                    {
                        AutomationId = "ATLabel_AllAccount",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        Margin = new Thickness(15, 0, 5, 0),
                        Text = AppResources.all_accounts,
                        FontSize = 13,
                    },
                    mAllAccountSwitch,
                },
            };
            // Rows are fixed-height (HasUnevenRows false), so the cell's height is rounded up to
            // whole units for RowHeight, e.g. 52.3 becomes 53.
            int cellheight = (int)Math.Ceiling(ScheduleTimerAccountCheckedCell.GetHeight());
            var dataTemplate = new DataTemplate(typeof(ScheduleTimerAccountCheckedCell));
            dataTemplate.SetBinding(ScheduleTimerAccountCheckedCell.RecordNumberProperty, nameof(AccountListWithCheck.RecordNumber));
            dataTemplate.SetBinding(ScheduleTimerAccountCheckedCell.AccountIDProperty, nameof(AccountListWithCheck.AccountID));
            dataTemplate.SetBinding(ScheduleTimerAccountCheckedCell.AccountNameProperty, nameof(AccountListWithCheck.AccountName));
            dataTemplate.SetBinding(ScheduleTimerAccountCheckedCell.IsLastCellProperty, nameof(AccountListWithCheck.IsLastCell));
            // TwoWay is what carries a user's tap on a row switch back into IsChangeToggled, whose
            // PropertyChanged then drives SendButtonIfNeed through ViewList_ItemPropertyChanged.
            dataTemplate.SetBinding(ScheduleTimerAccountCheckedCell.IsToggledProperty, new Binding(nameof(AccountListWithCheck.IsChangeToggled), BindingMode.TwoWay));
            dataTemplate.SetBinding(ScheduleTimerAccountCheckedCell.IsEnabledSwitchProperty, nameof(AccountListWithCheck.IsEnabledSwitch));

            mViewAccountList = new CasioListView
            {
                AutomationId = "ATList_View",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = false,
                RowHeight = cellheight,
                SelectionStyle = CasioListView.SelectionStyleState.None,
                ItemTemplate = dataTemplate,
                BackgroundColor = Color.Transparent,
            };
            // Size changes are forwarded to static cell properties, so every cell shares one
            // container size.
            mViewAccountList.SizeChanged += ViewList_SizeChanged;
            mViewAccountList.ItemTapped += ViewList_ItemTapped;
            mViewAccountList.ItemSelected += ViewList_ItemSelected;

            // Starts hidden; SendButtonIfNeed shows it with an animation only once an edit differs
            // from the saved state.
            mSendWatchButton = new CasioButton
            {
                AutomationId = "ATButton_Send",
                Style = SettingsStyle.SettingButtonStyle(),
                Text = AppResources.collaborate,
                FontSize = 14,
                TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
                IsVisible = false,
            };
            AbsoluteLayout.SetLayoutFlags(mSendWatchButton,
                                            AbsoluteLayoutFlags.XProportional |
                                            AbsoluteLayoutFlags.YProportional |
                                            AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mSendWatchButton,
                                            new Rectangle(0, 1, 1, AbsoluteLayout.AutoSize));
            // Saving order matters: UpdateCurrentAccounts writes the edits to the manager first,
            // then UpdateData reloads from the manager so the saved and edited values match and
            // the button hides.
            mSendWatchButton.Clicked += (s, e) =>
            {
                // 設定されたアカウント情報をQCに送信するとき
                //   loadingが表示されている間は、操作不可のオーバーレイ層を表示する。
                mLoadingOverlay = new LoadingOverlay();
                Navigation.ShowOverlay(mLoadingOverlay);

                // In demo mode nothing is written to the manager, yet the analytics count,
                // calendar sync request and watch update below still run.
                if (!App.Model.IsDemoMode)
                {
                    UpdateCurrentAccounts();
                    UpdateData();
                }

                // The count is read from the manager after saving, so it reflects the accounts
                // just stored.
                AdobeMobileAnalytics.Instance.ActionLinkAccounts(ScheduleTimerManager.Instance.GetCurrentAccounts().Count);

                DependencyService.Get<IDependencyUtils>().RequestSyncCalendarForScheduleTimerAccounts();

                // The watch schedule is updated only while a watch is connected; otherwise the
                // saved choice stays in the manager alone.
                if (BLEManager.Instance.ConnectingWatch != null)
                {
                    var instanceCW = BLEManager.Instance.ConnectingWatch;
                    ScheduleTimerManager.Instance.UpdateWatchSchedule(instanceCW.Identifier);
                }

                // The overlay is hidden through RequestHide's callback, and the field is cleared
                // there so OnDisappearingStarted does not hide it a second time.
                if (mLoadingOverlay != null)
                {
                    mLoadingOverlay.RequestHide(() =>
                    {
                        // ロード中を消す
                        Navigation.HideOverlay(mLoadingOverlay);
                        mLoadingOverlay = null;
                    }, true);
                }
            };

            // Hidden until UpdateData finds at least one account.
            mLayoutAccount = new StackLayout()
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children =
                {
                    new CasioSeparator(),
                    allAccountView,
                    new CasioSeparator()
                    {
                        Margin = new Thickness(0, 0, 0, 30),
                    },
                    new CasioSeparator(),
                    mViewAccountList,
                }
            };

            var contentsLayout = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Children =
                {
                    mLabelDescription,
                    mLayoutAccount,
                    mSendWatchButton,
                },
            };

            Content = contentsLayout;
        }

        /// <summary>
        ///  SIZE Changed.
        /// </summary>
        /// <param name="aSender">イベント発行センダー</param>
        /// <param name="aArg">イベント引数.</param>
        private void ViewList_SizeChanged(object aSender, EventArgs aArg)
        {
            // Pushes the list's current width and height to ScheduleTimerAccountCheckedCell for
            // its layout.
            Log.Debug("", "SettingsAccountPageQXR500.ViewList_SizeChanged()");

            // リストコンテナのサイズ変更通知.
            ScheduleTimerAccountCheckedCell.ContainerWidth = mViewAccountList.Width;
            ScheduleTimerAccountCheckedCell.ContainerHeight = mViewAccountList.Height;
        }

        /// <summary>
        ///  ItemTapped.
        /// </summary>
        /// <param name="aSender">イベント発行センダー</param>
        /// <param name="aArg">イベント引数.</param>
        private void ViewList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
        {
            // Rows are not selectable; taps are only logged, and row switches change state through
            // their own binding.
            Log.Debug("", "SettingsAccountPageQXR500.ViewList_ItemTapped()");
        }

        /// <summary>
        ///  ItemSelected.
        /// </summary>
        /// <param name="aSender">イベント発行センダー</param>
        /// <param name="aArg">イベント引数.</param>
        private void ViewList_ItemSelected(object aSender, SelectedItemChangedEventArgs aArg)
        {
            Log.Debug("", "SettingsAccountPageQXR500.ViewList_ItemSelected()");

            // IsSelcted ハイライト解除.
            var listView = (ListView)aSender;
            // Setting SelectedItem to null raises ItemSelected again with a null item; this check
            // ends that second call.
            if (listView.SelectedItem == null)
            {
                return;
            }
            // Clears the selection so no row stays highlighted.
            listView.SelectedItem = null;
        }

        private void ViewList_ItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Subscribed to each AccountListWithCheck in UpdateData; of the properties that
            // notify, only IsChangeToggled (a user or programmatic switch change) affects the send
            // button.
            Log.Debug("", "SettingsAccountPageQXR500.ViewList_ItemPropertyChanged()");

            // チェックボックスの値が変わる場合
            if (args.PropertyName == nameof(AccountListWithCheck.IsChangeToggled))
            {
                // 送信ボタンの表示有無を制御する.
                SendButtonIfNeed();
            }
        }

        protected override void OnAppearingFinished()
        {
            // UpdateData must run before ItemsSource is set: RecordNumber, IsLastCell and
            // IsSelectToggled raise no change notification, so cells see them only if they are set
            // before binding.
            base.OnAppearingFinished();

            // アカウント情報を画面表示用に取得.
            UpdateData();

            // アカウント項目Viewリストをモデルの最新化.
            mViewAccountList.ItemsSource = mAccountList;

            // 現在のウォッチ設定モードをQCに通知する.
            App.Model.SetWatchSettingMode();

            // From here on the master switch's Toggled handler acts on changes.
            mAnimFlag = true;
        }

        protected override void OnDisappearingStarted()
        {
            // Hides a loading overlay that is still showing when the page leaves, so it is not
            // left over another page.
            if (mLoadingOverlay != null)
            {
                Navigation.HideOverlay(mLoadingOverlay);
                mLoadingOverlay = null;
            }

            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();

            // Stops the master switch from reacting while the page is off screen and its views are
            // released.
            mAnimFlag = false;

            // このページが不要になったのでメモリを開放する
            Content = null;
        }

        //---------------------------------------------------------------------
        // プライベートメソッド

        /// <summary>
        /// アカウント情報を取得する.
        /// </summary>
        private void UpdateData()
        {
            // Reads the full account list and the currently linked accounts from the manager; in
            // demo mode the full list is replaced below.
            var manager = ScheduleTimerManager.Instance;
            List<ScheduleTimerAccountInfo> scheduleTimerAccountList = manager.GetAllAccounts();
            var currentAccountsList = manager.GetCurrentAccounts();

            // Demo mode uses fixed sample accounts; the iOS-only entry makes the list three long
            // on iOS and two elsewhere.
            if (App.Model.IsDemoMode)
            {
                scheduleTimerAccountList = new List<ScheduleTimerAccountInfo>();

                if (Device.RuntimePlatform == Device.iOS)
                {
                    var dummy = new ScheduleTimerAccountInfo();
                    dummy.AccountID = "1000";
                    dummy.AccountName = @"iCloud";
                    var info = new AccountListWithCheck(dummy);
                    // The implicit operator unwraps the AccountListWithCheck, so the list holds
                    // the plain sample ScheduleTimerAccountInfo.
                    scheduleTimerAccountList.Add(info);
                }

                var dummy002 = new ScheduleTimerAccountInfo();
                dummy002.AccountID = "1001";
                dummy002.AccountName = @"sample1@example.com";
                var info002 = new AccountListWithCheck(dummy002);
                scheduleTimerAccountList.Add(info002);

                var dummy003 = new ScheduleTimerAccountInfo();
                dummy003.AccountID = "1002";
                dummy003.AccountName = @"sample2@example.com";
                var info003 = new AccountListWithCheck(dummy003);
                scheduleTimerAccountList.Add(info003);
            }

            // The model is built only on the first call; later calls reuse the same items and
            // refresh their state, so accounts added to the manager afterwards do not appear here.
            if (mAccountList == null)
            {
                mAccountList = new ObservableCollection<AccountListWithCheck>();

                foreach (var account in scheduleTimerAccountList)
                {
                    var info = new AccountListWithCheck(account);
                    info.PropertyChanged += ViewList_ItemPropertyChanged;
                    mAccountList.Add(info);
                }
            }

            // Suppresses SendButtonIfNeed while rows are being reset, since each IsChangeToggled
            // assignment below raises PropertyChanged and would compare half-updated state.
            mDisableSendButton = true;

            if (mAccountList.Count > 0)
            {
                mLabelDescription.Text = AppResources.select_the_account_to_be_linked;
                mLayoutAccount.IsVisible = true;
                // Visibility is kept in step with mSettingButtonVisible here. Whether the button is
                // shown afterwards is decided by the mSettingButtonVisible animation path.
                mSendWatchButton.IsVisible = mSettingButtonVisible;

                // Saved and edited master states start equal, so the master switch alone never
                // shows the button here.
                var state = manager.IsCurrentAllAccounts;
                mAllAccountSwitch.IsToggled = state;
                mAllAccountSwitch.IsVisible = true;
                mSelectSwStatus = state;
                mChangeSwStatus = state;

                // A row counts as current when its AccountID matches any current account; the
                // check is linear for each row.
                for (var i = 0; i < mAccountList.Count; i++)
                {
                    var isCurrent = false;
                    var accountListWithCheck = mAccountList[i];
                    foreach (var currentAccount in currentAccountsList)
                    {
                        if (accountListWithCheck.AccountID == currentAccount.AccountID)
                        {
                            isCurrent = true;
                            break;
                        }
                    }

                    // RecordNumber is 1-based; with three rows they get 1, 2, 3 and only the third
                    // gets IsLastCell true.
                    accountListWithCheck.RecordNumber = i + 1;
                    accountListWithCheck.IsLastCell = (i == mAccountList.Count - 1);
                    // Saved and edited values are set equal, which is what makes SendButtonIfNeed
                    // hide the button after a reload.
                    accountListWithCheck.IsChangeToggled = isCurrent;
                    accountListWithCheck.IsSelectToggled = isCurrent;
                    // Rows are locked when the saved master switch is on, matching what the
                    // Toggled handler does.
                    accountListWithCheck.IsEnabledSwitch = !mChangeSwStatus;
                }
            }
            else
            {
                // With no accounts the list and button are hidden and only the explanation text is
                // shown.
                mLabelDescription.Text = AppResources.no_accounts_to_choose_from;
                mLayoutAccount.IsVisible = false;
                mSendWatchButton.IsVisible = false;
            }

            // Re-enabled before the single SendButtonIfNeed call that judges the fully reset
            // state.
            mDisableSendButton = false;

            // 送信ボタンの表示有無を制御する.
            SendButtonIfNeed();
        }

        /// <summary>
        /// カレントアカウント情報の更新.
        /// </summary>
        private void UpdateCurrentAccounts()
        {
            var manager = ScheduleTimerManager.Instance;

            // Guards the loop against intermediate evaluation, as in UpdateData.
            mDisableSendButton = true;
            // The master switch's edited value becomes its saved value.
            mSelectSwStatus = mChangeSwStatus;

            var currentAccountNameList = new List<string>();
            for (var i = 0; i < mAccountList.Count; i++)
            {
                var accountListWithCheck = mAccountList[i];
                // The manager gets the IDs of all rows toggled on, even while the master switch is
                // on; the master state is stored separately below.
                if (accountListWithCheck.IsChangeToggled) currentAccountNameList.Add(accountListWithCheck.AccountID);
                accountListWithCheck.IsSelectToggled = accountListWithCheck.IsChangeToggled;
            }

            // Example: rows A on, B off, C on gives the ID list [A, C], and each row's saved value
            // now equals its edited one.
            manager.UpdateCurrentAccounts(currentAccountNameList);
            manager.IsCurrentAllAccounts = mChangeSwStatus;
            mDisableSendButton = false;

            // 送信ボタンの表示有無を制御する.
            SendButtonIfNeed();
        }

        /// <summary>
        /// 送信ボタン表示/非表示制御.
        /// </summary>
        private void SendButtonIfNeed()
        {
            // Returns without any change while UpdateData or UpdateCurrentAccounts is rewriting
            // row state.
            if (mDisableSendButton) return;

            // The button is needed when any row or the master switch differs from its saved value;
            // the loop stops at the first differing row.
            bool accountsEqualFlag = true;
            for (var i = 0; i < mAccountList.Count; i++)
            {
                var accountListWithCheck = mAccountList[i];
                if (accountListWithCheck.IsChangeToggled != accountListWithCheck.IsSelectToggled)
                {
                    accountsEqualFlag = false;
                    break;
                }
            }
            // Example: saved A on, B off; toggling B on makes rows differ and shows the button,
            // and toggling B off again makes all equal and hides it.
            bool swEqualFlag = (mSelectSwStatus == mChangeSwStatus);
            if (swEqualFlag && accountsEqualFlag)
            {
                // 設定ボタンを表示しない.
                if (mSettingButtonVisible)
                {
                    // mSettingButtonVisible makes the show and hide animations run only on a
                    // change of state, not on every call.
                    HideSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = false;
                }
            }
            else
            {
                // 設定ボタンを表示する.
                if (!mSettingButtonVisible)
                {
                    ShowSettingButtonAnimation(mSendWatchButton);
                    mSettingButtonVisible = true;
                }
            }
        }
        //---------------------------------------------------------------------

        //-------------------------------------------------------------------------
        /// <summary>
        /// アカウント選択一覧項目モデル.
        /// </summary>
        class AccountListWithCheck : INotifyPropertyChanged
        {
            //-------------------------------
            // メンバ変数
            private readonly ScheduleTimerAccountInfo mSelf;

            private String mAccountID;

            private String mAccountName;

            private bool mIsLastCell;

            private bool mIsSelectToggled;

            private bool mIsChangeToggled;

            /// <summary>
            /// Rows start enabled; UpdateData and the master switch handler lock them when the
            /// master switch is on.
            /// </summary>
            private bool mIsEnabledSwitch = true;
            //-------------------------------

            //-------------------------------
            // プロパティ
            public int RecordNumber { get; set; }
            //-------------------------------

            //-------------------------------
            // イベント
            public event PropertyChangedEventHandler PropertyChanged;
            //-------------------------------

            //-------------------------------
            // コンストラクタ
            public AccountListWithCheck(ScheduleTimerAccountInfo aSource)
            {
                // The source object is kept by reference; AccountID and AccountName read and write
                // through it.
                mSelf = aSource;
                RecordNumber = 0;
                mAccountID = aSource.AccountID;
                mAccountName = aSource.AccountName;
                mIsLastCell = false;
                mIsChangeToggled = false;
                mIsSelectToggled = false;
                mIsEnabledSwitch = true;
            }
            //-------------------------------

            //-------------------------------
            // パブリックメソッド

            public static implicit operator ScheduleTimerAccountInfo(AccountListWithCheck aSelf)
            {
                // Returns the wrapped source object, so a row can be used wherever a
                // ScheduleTimerAccountInfo is expected.
                return aSelf.mSelf;
            }
            //-------------------------------

            //-------------------------------
            // プロパティ
            public string AccountID
            {
                // Setting AccountID changes the wrapped ScheduleTimerAccountInfo itself, not a
                // copy held by the row.
                get { return mSelf.AccountID; }
                set { mSelf.AccountID = value; }
            }

            public string AccountName
            {
                get { return mSelf.AccountName; }
                set { mSelf.AccountName = value; }
            }

            /// <summary>
            /// Raises no PropertyChanged, so a bound cell sees a new value only when its binding is
            /// applied.
            /// </summary>
            public bool IsLastCell
            {
                get { return mIsLastCell; }
                set { mIsLastCell = value; }
            }

            public bool IsChangeToggled
            {
                set
                {
                    // Notifies on every assignment, even of the same value, so the resets in
                    // UpdateData also reach ViewList_ItemPropertyChanged.
                    mIsChangeToggled = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsChangeToggled)));
                }
                get { return mIsChangeToggled; }
            }

            public bool IsSelectToggled
            {
                // Plain value with no notification; it feeds only the comparison in
                // SendButtonIfNeed and is never bound to a cell.
                set { mIsSelectToggled = value; }
                get { return mIsSelectToggled; }
            }

            /// <summary>
            /// switchコンポーネントが活性かどうか（true:切り替え可、false：切り替え不可）.
            /// </summary>
            public bool IsEnabledSwitch
            {
                set
                {
                    // Notifies so the bound cell switch is enabled or disabled as soon as the
                    // master switch changes.
                    mIsEnabledSwitch = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsEnabledSwitch)));
                }
                get { return mIsEnabledSwitch; }
            }
            //-------------------------------
             
        } // AccountListWithCheck
        //-------------------------------------------------------------------------

        //---------------------------------------------------------------------------------
    } // SettingsAccountPageQXR500
}
