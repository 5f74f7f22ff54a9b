/*
 * Central coordinator for the app: it owns the navigation stack and turns watch connection,
 * air-data update, find-me, Bluetooth, location and privacy-setting events into page pushes and
 * pops, popups and theme changes. The constructor subscribes to the library, BLE manager, find-me
 * and location singletons, and Dispose removes those subscriptions. Until the EULA is agreed and
 * the privacy setting is answered, most handlers only log, or only record state.
 * OnConnectionStateUpdated is the hub: it keeps the previous connection state and the kind of
 * connection, and from them picks between the connecting, connected, failed and disconnected
 * paths. Other sections cover demo-mode entry and exit, the time-adjustment dialog schedule, and a
 * nested one-shot timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using CasioEventLogger;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Model of whole app things.
    /// </summary>
    public sealed class AppModel : IDisposable
    {
        /// <summary>
        /// GATT target read at the end of a connection. OnConnectedToWatch reads it for the
        /// CONFIRMED_POLLING, CONFIRMED_AIRDATA and SETTINGMODE_ASTFIND kinds.
        /// Watch_OnUpdatedResponseBasic reads it for the part-time and setting-mode kinds, after
        /// the connected page is shown.
        /// </summary>
        private const WatchConstants.GattTarget CHECK_TIME = WatchConstants.GattTarget.GATT_CLIENT_EVENT_CONFIG;

        private const WatchConstants.GattTarget BASIC_TYPE = WatchConstants.GattTarget.GATT_TIME_12_24;

        /// <summary>
        /// Last parsed 12/24-hour response, written by both read-chain handlers. Its 24-hour and
        /// auto-light values are copied into AppSettings, keyed by the watch identifier.
        /// </summary>
        private WatchSettingForBasicData mBasicData;
        /// <summary>
        /// Page save data passed to the constructor. When it is non-null the navigation stack is
        /// rebuilt from it instead of starting at the splash page.
        /// </summary>
        private List<CasioContentPageSaveData> mSaveData;

        /// <summary>
        /// Lazily called theme changed handler.
        /// </summary>
        /// <param name="newTheme">New theme.</param>
        public delegate void ThemeChangedHandler(ICasioTheme newTheme);

        /// <summary>
        /// Invoked when theme changed.
        /// </summary>
        public event ThemeChangedHandler ThemeChanged = a => { };

        /// <summary>
        /// Returns Whether the watch model or pmt is set gps.
        /// </summary>
        public static bool HasFeaturesGPS(WatchConstants.WatchModel watchModel)
        {
            return false;
        }

        /// <summary>
        /// Returns Whether the watch model has enable AirData.
        /// </summary>
        public static bool EnableAirDataModel(WatchConstants.WatchModel watchModel)
        {
            return true;
        }

        public bool IsBackFromTimeAdjustment { get; set; }

        /// <summary>
        /// Read by GoToFirstPage. When true, a time-adjustment notification click is consumed (its
        /// flag is cleared) without pushing the settings page.
        /// </summary>
        public bool IsRemovePagesWhenTimeAdjustmentPushClick { get; set; }

        public bool IsSettingPage { get; set; }

        /// <summary>
        /// Navigation to change page.
        /// </summary>
        public CasioNavigationPage Navigation
        {
            get
            {
                return mNavigation;
            }
        }
        private CasioNavigationPage mNavigation;

        /// <summary>
        /// Top page of the navigation stack (the last index), cast to GshockAppPage. It is null
        /// when navigation has been cleared, as Dispose does, or when the top page is not a
        /// GshockAppPage. The popup helpers use null-conditional calls on it for that reason.
        /// </summary>
        private GshockAppPage CurrentPage
        {
            get
            {
                if (Navigation == null)
                {
                    return null;
                }
                else
                {
                    return Navigation.PageAt(Navigation.CountPages - 1) as GshockAppPage;
                }
            }
        }

        /// <summary>
        /// Found whether watch was connected or not.
        /// </summary>
        public Boolean IsConnected
        {
            get
            {
                // True whenever the BLE manager holds a connecting watch, so it is also true while
                // the link is still in the CONNECTING state. IsConnectedStrictly is the tighter
                // test.
                return mBLEManager.ConnectingWatch != null;
            }
        }


        /// <summary>
        /// Found whether watch was strictly connected or not.
        /// </summary>
        public Boolean IsConnectedStrictly
        {
            get
            {
                // Needs a watch, the CONNECTED state, and an app-side kind other than CONFIRMED.
                // It tests the filtered mKindOfConnection, not the raw kind returned by
                // LastKindOfConnection.
                return mBLEManager.ConnectingWatch != null && mBLEManager.ConnectionState == ConnectionState.CONNECTED && mKindOfConnection != KindOfConnection.CONFIRMED;
            }
        }

        /// <summary>
        /// Current connecting watch information.
        /// </summary>
        public IWatch ConnectingWatch
        {
            get
            {
                return mBLEManager.ConnectingWatch;
            }
        }

        /// <summary>
        /// Read and cleared by OnConnectingToWatch. When its identifier matches the connecting
        /// watch, the ConnectingPage shows the short model name; otherwise it shows the watch
        /// nickname.
        /// </summary>
        public IWatch DetectWatch { get; set; }

        /// <summary>
        /// Current connection type for App
        /// </summary>
        private KindOfConnection mKindOfConnection = KindOfConnection.STANDBY;

        /// <summary>
        /// 処理前の接続タイプを返す
        /// </summary>
        /// <value>The last type of the kind of connection.</value>
        public KindOfConnection LastKindOfConnection
        {
            get
            {
                return mKindOfConnectionRaw;
            }
        }

        /// <summary>
        /// Unfiltered kind from the last CONNECTED event. OnConnectedToWatch stores it before
        /// filtering mKindOfConnection, and OnConnectingToWatch resets it to STANDBY.
        /// </summary>
        private KindOfConnection mKindOfConnectionRaw = KindOfConnection.STANDBY;

        /// <summary>
        /// Connection state seen before the current event. It is updated at the end of
        /// OnConnectionStateUpdated. On a DISCONNECTED event it tells a failed attempt (previous
        /// CONNECTING) from a real disconnect (previous CONNECTED).
        /// </summary>
        private ConnectionState mConnectionState;

        /// <summary>
        /// Manager of watches.
        /// </summary>
        private readonly Library mLibrary = Library.Instance;

        private readonly BLEManager mBLEManager = BLEManager.Instance;

        private readonly LocationManager mLocationManager = LocationManager.Instance;

        private FindMeManager mFindMeManager = FindMeManager.Instance;

        /// <summary>
        /// Whether the connecting watch is registered.
        /// </summary>
        private bool mIsConnectingWatchRegistered;

        /// <summary>
        /// Set when a DISCONNECTED event says the watch dropped for a software update. While it is
        /// set, a CONNECTING event for the same watch pushes no ConnectingPage. Any of these clear
        /// it: a CONNECTED or DISCONNECTED event, a different watch connecting, timer expiry, or an
        /// air-data completion or failure.
        /// </summary>
        private bool mIsDisconnectedForUpdateWatchSoft = false;

        /// <summary>
        /// Started by an update disconnect with a 60000 ms (60 second) wait. If no CONNECTING or
        /// DISCONNECTED event stops it first, AirDataTimerEventHandler reports the connection as
        /// failed.
        /// </summary>
        private StoppableTimer mUpdateWatchTimer;

        /// <summary>
        /// DISCONNECTED event args saved with the update timer, so the timer handler knows which
        /// watch to report as failed.
        /// </summary>
        private ConnectionStateUpdateEventArgs mAirDataConnection;

        /// <summary>
        /// Identifier of the watch whose update disconnect is pending. A CONNECTING event from any
        /// other identifier cancels the pending update state.
        /// </summary>
        private string mUpdateWatchIdentifier = string.Empty;

        /// <summary>
        /// Whether watch connect model is always connect.
        /// </summary>
        public bool IsAlwaysConnectWatchModel(WatchConstants.WatchModel aWatchModel)
        {
            return WatchUtils.IsAlwaysConnectWatchModel(aWatchModel);
        }

        /// <summary>
        /// Theme returned by AppTheme() and passed to ThemeChanged subscribers. The ChangeTheme
        /// overloads replace it, and Dispose sets it to null.
        /// </summary>
        private CasioTheme mAppTheme = new AppTheme();

        /// <summary>
        /// Get current theme.
        /// </summary>
        public CasioTheme AppTheme()
        {
            return mAppTheme;
        }

        /// <summary>
        /// Change theme depend on watch model.
        /// </summary>
        /// <param name="aWatchModel">Watch model.</param>
        public void ChangeTheme(WatchConstants.WatchModel aWatchModel)
        {
            bool isChange = false;

            isChange = false;
            mAppTheme = new AppTheme();

            if (isChange)
            {
                NotifyThemeChanged();
            }
        }

        public void ChangeTheme(CasioTheme aTheme)
        {
            bool isChange = false;

            mAppTheme = aTheme;


            if (isChange)
            {
                NotifyThemeChanged();
            }
        }

        /// <summary>
        /// Pushes the current mAppTheme to every ThemeChanged subscriber. The event starts with an
        /// empty lambda attached, so it can be invoked without a null check.
        /// </summary>
        public void NotifyThemeChanged()
        {
            ThemeChanged(mAppTheme);
        }

        /// <summary>
        /// Builds the navigation stack and wires all event sources. Each subscription made here has
        /// a matching removal in Dispose, so a new subscription needs a removal there as well.
        /// </summary>
        public AppModel(List<CasioContentPageSaveData> saveData)
        {
            Log.Debug(string.Empty, $"AppModel.AppModel| saveData is {(saveData == null? string.Empty: "not ")}null");

            mSaveData = saveData;

            // Starts from the BLE manager's current state and kind. This way the first state event
            // is compared with the real previous state instead of the enum defaults.
            mConnectionState = mBLEManager.ConnectionState;
            mKindOfConnection = mBLEManager.KindOfConnection;

            // CreateSplashBackgroundView also clears the static mBeforeView, so the next
            // CreateBackgroundView(false) call returns a fresh image instead of null.
            View background = CreateSplashBackgroundView();

            // With no save data the app starts fresh at the splash page. Otherwise
            // CasioNavigationPage restores its pages from the saved list.
            if (mSaveData == null)
            {
                mNavigation = new CasioNavigationPage(new SplashPage(), background, true);
            }
            else
            {
                mNavigation = new CasioNavigationPage(mSaveData, background);
            }

            mNavigation.PopDelay = 100;
            // Each background change chooses a theme through OnBackgroundChangedHandler: an image,
            // a non-black colour or a black colour each map to a different model theme.
            mNavigation.OnBackgroundChanged += new CasioNavigationPage.OnBackgroundChangedHandler(OnBackgroundChangedHandler);

            mBLEManager.OnBLEManagerStateUpdated += OnBLEManagerStateUpdated;
            mBLEManager.OnConnectionStateUpdated += OnConnectionStateUpdated;
            mBLEManager.OnWatchRegisteredUpdated += OnWatchRegisteredUpdated;
            mFindMeManager.OnFindMeStateUpdated += OnFindMeStateUpdated;

            mBLEManager.OnAirDataUpdateAsked += OnAirDataUpdateAsked;
            mBLEManager.OnAirDataCannotUpdated += OnAirDataCannotUpdated;
            mBLEManager.OnAirDataWriteProgressUpdated += OnAirDataWriteProgressUpdated;
            mBLEManager.OnAirDataUpdateCompleted += OnAirDataUpdateCompleted;

            // Clears the update-disconnect flag so the model starts without waiting for any watch
            // update.
            mIsDisconnectedForUpdateWatchSoft = false;


            mLocationManager.OnLocationManagerStateUpdated += OnLocationManagerStateUpdated;

            mLibrary.OnPrivacySettingCompleted += MLibrary_OnPrivacySettingCompleted;
        }

        /// <summary>
        /// Finalizer fallback. Dispose does not suppress finalization, so this always runs later,
        /// but mIsDisposed makes a second Dispose call a no-op.
        /// </summary>
        ~AppModel()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The guard makes Dispose idempotent. Unsubscribing twice is harmless, but the fields
            // are nulled only on the first call.
            if (!mIsDisposed)
            {
                mIsDisposed = true;

                mLibrary.OnPrivacySettingCompleted -= MLibrary_OnPrivacySettingCompleted;
                mBLEManager.OnBLEManagerStateUpdated -= OnBLEManagerStateUpdated;
                mBLEManager.OnConnectionStateUpdated -= OnConnectionStateUpdated;
                mBLEManager.OnWatchRegisteredUpdated -= OnWatchRegisteredUpdated;

                mFindMeManager.OnFindMeStateUpdated -= OnFindMeStateUpdated;

                mBLEManager.OnAirDataUpdateAsked -= OnAirDataUpdateAsked;
                mBLEManager.OnAirDataCannotUpdated -= OnAirDataCannotUpdated;
                mBLEManager.OnAirDataWriteProgressUpdated -= OnAirDataWriteProgressUpdated;
                mBLEManager.OnAirDataUpdateCompleted -= OnAirDataUpdateCompleted;

                mLocationManager.OnLocationManagerStateUpdated -= OnLocationManagerStateUpdated;

                // The native interface handler is removed only if an interface was assigned
                // through the NativeAppInterface setter, which is where it was added.
                if (mNativeAppInterface != null)
                {
                    mNativeAppInterface.AppEventHandler -= MNativeAppInterface_AppEventHandler;
                }

                // After this, Navigation is null, so CurrentPage returns null and the
                // null-conditional popup helpers do nothing.
                mAppTheme = null;
                mNativeAppInterface = null;
                mNavigation = null;

                IWatch connectingWatch = mBLEManager.ConnectingWatch;
            }
        }

        /// <summary>
        /// Handles on BLEManagerStateUpdated.
        /// </summary>
        private void OnBLEManagerStateUpdated(object sender, BLEManagerStateUpdateEventArgs e)
        {
            Log.Debug(string.Empty, "AppModel.OnBLEManagerStateUpdated() BLEManagerState={0}, LocationManagerState={1}",
            e.BLEManagerState.ToString(), mLocationManager.LocationManagerState.ToString());

            // While a ConnectingPage is on top, Bluetooth changes cause no navigation, so a
            // connection in progress keeps its page.
            if (CurrentPage is ConnectingPage)
            {
                return;
            }

            // Before the EULA and privacy prompts are answered, Bluetooth changes must not move
            // the user off those screens.
            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                return;
            }

            // Bluetooth off, or Bluetooth on while location is off and scanning needs location,
            // sends the user back to the first page with the matching popup. For example,
            // POWERED_ON with location OFF on a device that needs location for scanning takes this
            // branch. Any other state hides both popups.
            if (e.BLEManagerState == BLEManagerState.POWERED_OFF || (e.BLEManagerState == BLEManagerState.POWERED_ON && mLocationManager.LocationManagerState == LocationManagerState.OFF && mLocationManager.IsNeedLocationEnabledForScan))
            {
                BackToFirstPageForBtOffPopup();
            }
            else
            {
                HideBtOffPopup();
                HideLocationOffPopup();
            }
        }

        /// <summary>
        /// Handles on LocationManagerStateUpdated.
        /// </summary>
        private void OnLocationManagerStateUpdated(object sender, LocationManagerStateUpdateEventArgs e)
        {
            Log.Debug(string.Empty, "AppModel.OnLocationManagerStateUpdated() BLEManagerState={0}, LocationManagerState={1}",
            mBLEManager.BLEManagerState.ToString(), e.LocationManagerState.ToString());

            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                return;
            }

            // Same location rule as the Bluetooth handler, seen from the location side: Bluetooth
            // on, location off and location needed for scanning returns to the first page.
            if (mBLEManager.BLEManagerState == BLEManagerState.POWERED_ON && e.LocationManagerState == LocationManagerState.OFF && mLocationManager.IsNeedLocationEnabledForScan)
            {
                BackToFirstPageForBtOffPopup();
            }
            else if (mBLEManager.BLEManagerState == BLEManagerState.POWERED_OFF)
            {
                HideLocationOffPopup();
            }
            else
            {
                HideBtOffPopup();
                HideLocationOffPopup();
            }

        }

        /// <summary>
        /// True only for a non-null watch in the CONNECTED state whose model is always-connect. The
        /// model test goes through App.Model instead of this instance.
        /// </summary>
        private bool IsAlwaysConnectWatchModelConnectedState(global::CASIO_Lib.ConnectingWatch aConnectingWatch)
        {
            return aConnectingWatch != null && App.Model.IsAlwaysConnectWatchModel(aConnectingWatch.WatchModel) && aConnectingWatch.ConnectionState == global::CASIO_Lib.Native.ConnectionState.CONNECTED;
        }
        /// <summary>
        /// Part-time counterpart: a non-null CONNECTED watch whose model is not always-connect.
        /// OnConnectedToWatch uses the two tests to decide which kinds may overwrite
        /// mKindOfConnection.
        /// </summary>
        private bool IsParttimeConnectWatchModelConnectedState(global::CASIO_Lib.ConnectingWatch aConnectingWatch)
        {
            return aConnectingWatch != null && !IsAlwaysConnectWatchModel(aConnectingWatch.WatchModel) && aConnectingWatch.ConnectionState == global::CASIO_Lib.Native.ConnectionState.CONNECTED;
        }

        private bool IsWatchModelConnectedState(global::CASIO_Lib.ConnectingWatch aConnectingWatch)
        {
            return aConnectingWatch != null && aConnectingWatch.ConnectionState == global::CASIO_Lib.Native.ConnectionState.CONNECTED;
        }

        /// <summary>
        /// Hub for link state changes. It logs the event, drops events that must not disturb an
        /// existing always-connect session, and then dispatches CONNECTING, CONNECTED or
        /// DISCONNECTED to the page-flow methods. The DISCONNECTED case is split by the previous
        /// state in mConnectionState.
        /// </summary>
        private void OnConnectionStateUpdated(object sender, ConnectionStateUpdateEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated| Watch={e.Watch.ModelName}, Kind={e.KindOfConnection}, State={e.ConnectionState}, IsDisconnectedForUpdateWatchSoft={e.IsDisconnectedForUpdateWatchSoft}");

            // Every state change is written to the event log, with the event's watch and, when
            // present, the current connecting watch.
            CasioEventLogWatchInfo watchInfo = new CasioEventLogWatchInfo();
            watchInfo.Identifier = e.Watch.Identifier;
            watchInfo.Name = e.Watch.ModelName;

            CasioEventLog log = new CasioEventLog();
            log.Source = "AppModel";
            log.Target = "(none)";
            log.Level = CasioEventLogLevel.Debug;
            log.Wathes.Add(watchInfo);

            log.Info["Method"] = "OnConnectionStateUpdated";
            log.Info["KindOfConnection"] = $"{e.KindOfConnection}";
            log.Info["ConnectionState"] = $"{e.ConnectionState}";
            log.Info["IsDisconnectedForUpdateWatchSoft"] = $"{e.IsDisconnectedForUpdateWatchSoft}";
            if (mBLEManager.ConnectingWatch != null)
            {
                log.Info["ConnectingWatch"] = mBLEManager.ConnectingWatch.NickName ?? "";
                log.Info["IsAlwaysConnectWatchModelConnectedState"] = $"{IsAlwaysConnectWatchModelConnectedState(mBLEManager.ConnectingWatch)}";
            }
            CasioEventLoggerUtil.GetLogger().AddEventLog(log);

            // Before consent, only the state and kind are recorded. This keeps later comparisons
            // with the previous state correct without navigating.
            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                mConnectionState = e.ConnectionState;
                mKindOfConnection = e.KindOfConnection;
                return;
            }

            // When an always-connect watch is already connected, CONNECTING and DISCONNECTED
            // events return early, without updating mConnectionState, so its current pages stay in
            // place.
            if (IsAlwaysConnectWatchModelConnectedState(mBLEManager.ConnectingWatch))
            {
                Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated 2| IsAlwaysConnectWatchModelConnectedState Watch={e.Watch.ModelName}, Kind={e.KindOfConnection}, State={e.ConnectionState}");

                switch (e.ConnectionState)
                {
                    case ConnectionState.CONNECTING:
                    case ConnectionState.DISCONNECTED:
                    {
                        return;                        
                    }
                }
            }

            // Registration is recomputed on each event and read later by OnFailedToConnectWatch. A
            // watch removed from the registered list during the attempt is then seen as "was
            // registered, now is not".
            mIsConnectingWatchRegistered = mBLEManager.RegisteredWatches.Find(w => w.Identifier == e.Watch.Identifier) != null;

            var homePage = FindHomePage();
            // When the home page shows a part-time watch, CONNECTING and DISCONNECTED events from
            // a registered always-connect watch are ignored, so background traffic from that watch
            // does not replace the home page.
            if (homePage != null && !App.Model.IsAlwaysConnectWatchModel(homePage.Watch.WatchModel) && mIsConnectingWatchRegistered && App.Model.IsAlwaysConnectWatchModel(e.Watch.WatchModel))
            {
                Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated 3| homePage.WatchModel={homePage.Watch.WatchModel}, WatchModel={e.Watch.ModelName}, State={e.ConnectionState}, Kind={e.KindOfConnection}");
                switch (e.ConnectionState)
                {
                    case ConnectionState.CONNECTING:
                    case ConnectionState.DISCONNECTED:
                    {
                        return;
                    }
                }
            }

            switch (e.ConnectionState)
            {
                case ConnectionState.CONNECTING:
                {
                    // Leaves demo mode without popping pages; the ConnectingPage pushed next
                    // replaces the flow.
                    EscapeDemoMode(false);

                    DependencyService.Get<IDependencyUtils>().CloseExtraPage();
                    // A different watch connecting cancels the pending update wait. A reconnect of
                    // the updating watch keeps the flag, so OnConnectingToWatch is skipped for it
                    // below.
                    if(mIsDisconnectedForUpdateWatchSoft)
                    {
                        if(e.Watch.Identifier != mUpdateWatchIdentifier)
                        {
                            mIsDisconnectedForUpdateWatchSoft = false;
                        }
                    }

                    // The timer is stopped so it does not report a failure after the watch has
                    // started reconnecting.
                    if (mUpdateWatchTimer != null)
                    {
                        Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated StoppableTimer Stop1 Watch={e.Watch.ModelName}, Kind={e.KindOfConnection}, State={e.ConnectionState}");
                        mUpdateWatchTimer.Stop();
                        mUpdateWatchTimer = null;
                    }
                    if (!mIsDisconnectedForUpdateWatchSoft)
                    {
                        OnConnectingToWatch(e.Watch);
                    }
                }
                break;
                case ConnectionState.CONNECTED:
                {
                    // A completed connection ends any pending update wait before the connected
                    // flow runs.
                    mIsDisconnectedForUpdateWatchSoft = false;
                    OnConnectedToWatch(e.Watch, e.KindOfConnection);
                }
                break;
                case ConnectionState.DISCONNECTED:
                {
                    mIsDisconnectedForUpdateWatchSoft = false;
                    // Any disconnect first stops a running update timer. A new one is created
                    // below only when this disconnect is itself an update disconnect.
                    App.ProcessDigitalAttentionNextConnected = true;

                        if (mUpdateWatchTimer != null)
                        {
                            Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated StoppableTimer Stop2| Watch={e.Watch.ModelName}, Kind={e.KindOfConnection}, State={e.ConnectionState}");
                            mUpdateWatchTimer.Stop();
                            mUpdateWatchTimer = null;
                        }
                    
                    // An update disconnect does not navigate. It records the watch, keeps the
                    // event args for the failure report, and waits 60000 ms (60 seconds) for the
                    // watch to come back.
                    if(e.IsDisconnectedForUpdateWatchSoft)
                    {
                        Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated IsDisconnectedForUpdateWatchSoft2| Watch={e.Watch.ModelName}, Kind={e.KindOfConnection}, State={e.ConnectionState}, IsDisconnectedForUpdateWatchSoft={e.IsDisconnectedForUpdateWatchSoft}");
                        mIsDisconnectedForUpdateWatchSoft = true;
                        mUpdateWatchIdentifier = e.Watch.Identifier;
                        Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated StoppableTimer start1| Watch={e.Watch.ModelName}, Kind={e.KindOfConnection}, State={e.ConnectionState}");
                        mUpdateWatchTimer = new StoppableTimer(60000);
                        mUpdateWatchTimer.Handler += new StoppableTimer.OnMesureTextHandler(AirDataTimerEventHandler);
                        mUpdateWatchTimer.Start();
                        mAirDataConnection = e;
                    }
                    else
                    {
                        Log.Debug(string.Empty, $"AppModel.OnConnectionStateUpdated !IsDisconnectedForUpdateWatchSoft3| State={e.ConnectionState}, mConnectingState={mConnectionState}");
                        // Chosen by the previous state: CONNECTING means the attempt failed;
                        // CONNECTED means a live session ended; a previous DISCONNECTED causes no
                        // action, so repeated disconnect events do nothing.
                        if (mConnectionState == ConnectionState.CONNECTING)
                        {
                            OnFailedToConnectWatch(e.Watch);
                        }
                        else if (mConnectionState != ConnectionState.DISCONNECTED)
                            {
                                OnDisconnectedWatch (e.Watch);
                            }
                    }
                    break;
                }
            }

            // Stored last, so during this event mConnectionState still holds the state from before
            // it.
            mConnectionState = e.ConnectionState;
        }

        /// <summary>
        /// Handles on WatchRegisteredUpdated.
        /// </summary>
        private void OnWatchRegisteredUpdated(object sender, WatchRegisteredUpdateEventArgs e)
        {
            Log.Debug(string.Empty, "AppModel.OnWatchRegisteredUpdated()");
        }

        /// <summary>
        /// Runs when an update disconnect is not followed by a reconnect within 60 seconds. It
        /// reports the saved watch as failed and sets the previous state to DISCONNECTED, so a
        /// later DISCONNECTED event takes neither the failed nor the disconnected path again.
        /// </summary>
        private void AirDataTimerEventHandler(StoppableTimer sender)
        {
            Log.Debug(string.Empty, "AppModel.AirDataTimerEventHandler()");
            mUpdateWatchTimer = null;
            mIsDisconnectedForUpdateWatchSoft = false;

            OnFailedToConnectWatch(mAirDataConnection.Watch);

            mConnectionState = ConnectionState.DISCONNECTED;
        }
        /// <summary>
        /// Handles on AirDataUpdateAsked.
        /// </summary>
        private async void OnAirDataUpdateAsked(object sender, OnAirDataUpdateAskedEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");

            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                return;
            }
            // Cleared on every request, so only a ConnectingPage pushed by this request can later
            // send the user home on decline or failure.
            mIsCreateConnectedPage = false;
            // An always-connect watch that is already connected has no ConnectingPage on top, so
            // one is pushed to ask the user. Otherwise the question is only forwarded to a
            // ConnectingPage that is already there.
            if (IsAlwaysConnectWatchModelConnectedState(mBLEManager.ConnectingWatch))
            {
            // The awaited task only queues work on the main thread. It finishes before the user
            // answers, so the "end" log comes before the answer is known.
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked IsAlwaysConnectWatchModelConnectedState| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");
                    var connectingPage = CurrentPage as ConnectingPage;
                    if (connectingPage == null)
                    {
                        Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked Create ConnectingPage| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");
                        string shortModelName = WatchUtils.GetShortModelName(mBLEManager.ConnectingWatch.WatchModel);

                        App.Model.ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                        connectingPage = ConnectingPage.Create(mBLEManager.ConnectingWatch.WatchModel, shortModelName);
                        // CreateBackgroundView(false) returns null when a background view has
                        // already been recorded, so no new image is created for this push.
                        Navigation.Push(connectingPage, CreateBackgroundView(isCreateView: false), animated: false,
                                        animCreator: null, postPageAction: async () =>
                                        {
                                            Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked OnAirDataUpdateAsked| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");
                                            // Marks the page as created here, so
                                            // OnAirDataCannotUpdated also returns home for it.
                                            mIsCreateConnectedPage = true;
                                            var update = await connectingPage.OnAirDataUpdateAsked(e);
                                            if (mBLEManager.ConnectingWatch != null)
                                            {
                                                Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked SetAirDataUpdateAskResult| update={update}");
                                                // The answer is sent only if a watch is still
                                                // connecting, and it goes to that watch's identifier
                                                // with the AirData from the original request.
                                                mBLEManager.SetAirDataUpdateAskResult(mBLEManager.ConnectingWatch.Identifier, e.AirData, update);
                                            }
                                            // A declined update has nothing more to show on this
                                            // page, so the user is taken back to the home page of
                                            // the last connected watch.
                                            if (!update)
                                            {
                                                mIsCreateConnectedPage = false;
                                                BackToHomePage(mBLEManager.LastConnectedWatch);
                                            }
                                        }, noPopable: true);
                    }
                });
            });
            Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked end | Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");
            }
            else
            {
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Defaults to false, so with no ConnectingPage on top the update is refused
                    // without asking.
                    bool update =false;
                    var connectingPage = CurrentPage as ConnectingPage;
                    if (connectingPage != null)
                    {
                            update = await connectingPage.OnAirDataUpdateAsked(e);
                    }
                    if (mBLEManager.ConnectingWatch != null)
                    {
                        mBLEManager.SetAirDataUpdateAskResult(mBLEManager.ConnectingWatch.Identifier, e.AirData, update);
                    }
                });
            });
            Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateAsked end | Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");
            }
        }

        /// <summary>
        /// Handles on AirDataCannotUpdated.
        /// </summary>
        private void OnAirDataCannotUpdated(object sender, OnAirDataCannotUpdatedEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.OnAirDataCannotUpdated| Watch={e.Watch.ModelName}, AirData={e.AirData}, Reason={e.Reason}");

            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                return;
            }
            // A failed update ends the update-disconnect wait and removes any alerts from the top
            // page before the ConnectingPage reports the failure.
            mIsDisconnectedForUpdateWatchSoft = false;
            CurrentPage.DismissAlert();
            CurrentPage.DismissGlobalAlert();

            var connectingPage = CurrentPage as ConnectingPage;
            if (connectingPage != null)
            {
                connectingPage.OnAirDataCannotUpdated(e);
                Log.Debug(string.Empty, $"AppModel.OnAirDataCannotUpdated| mIsCreateConnectedPage={mIsCreateConnectedPage}");
                // Returns home only when the ConnectingPage was pushed by OnAirDataUpdateAsked; a
                // ConnectingPage from a normal connection stays.
                if (mIsCreateConnectedPage)
                {
                    mIsCreateConnectedPage = false;
                    BackToHomePage(mBLEManager.LastConnectedWatch);
                }
            }
        }

        /// <summary>
        /// Handles on AirDataWriteProgressUpdated.
        /// </summary>
        private void OnAirDataWriteProgressUpdated(object sender, OnAirDataWriteProgressUpdatedEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.OnAirDataWriteProgressUpdated| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");

            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                return;
            }
            // Logging only; progress is forwarded the same way for both kinds of model.
            if (IsAlwaysConnectWatchModelConnectedState(mBLEManager.ConnectingWatch))
            {
                Log.Debug(string.Empty, $"AppModel.OnAirDataWriteProgressUpdated IsAlwaysConnectWatchModelConnectedState| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");
            }
            // Progress reaches only a ConnectingPage on top; with any other top page it is
            // dropped.
            var connectingPage = CurrentPage as ConnectingPage;
            if (connectingPage != null)
            {
                connectingPage.OnAirDataWriteProgressUpdated(e);
            }
        }

        /// <summary>
        /// Handles on AirDataUpdateCompleted.
        /// </summary>
        private void OnAirDataUpdateCompleted(object sender, OnAirDataUpdateCompletedEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.OnAirDataUpdateCompleted| Watch={e.Watch.ModelName}, AirData={e.AirData.ToString()}");

            if (!AppSettings.Instance.IsEulaAgreed || !mLibrary.PrivacySetting.IsAnswered)
            {
                return;
            }
            // Completion ends the update-disconnect wait and clears alerts before the
            // ConnectingPage shows the result.
            mIsDisconnectedForUpdateWatchSoft = false;
            CurrentPage.DismissAlert();
            CurrentPage.DismissGlobalAlert();
            var connectingPage = CurrentPage as ConnectingPage;
            if (connectingPage != null)
            {
                connectingPage.OnAirDataUpdateCompleted(e);
            }
        }

        /// <summary>
        /// Resets both kinds of connection, clears what the top page shows, and pushes a
        /// ConnectingPage titled for the watch. Expects mBLEManager.ConnectingWatch to be non-null,
        /// since its identifier and nickname are read.
        /// </summary>
        private void OnConnectingToWatch(IWatch watch)
        {
            Log.Debug(string.Empty, $"AppModel.OnConnectingToWatch| Watch={watch.ModelName}"); 

            mKindOfConnection = KindOfConnection.STANDBY;
            mKindOfConnectionRaw = KindOfConnection.STANDBY;
            CurrentPage.DismissAlert();
            CurrentPage.DismissActionSheet();
            CurrentPage.HideOverlay();
            EscapeDemoMode(false);

            // Title choice: with no DetectWatch the nickname is used; with a DetectWatch of the
            // same identifier the short model name stays; with a different identifier the nickname
            // is used. DetectWatch is cleared afterwards, so each detection affects only one
            // connection.
            string shortModelName = WatchUtils.GetShortModelName(watch.WatchModel);
            if (DetectWatch != null)
            {
                if (DetectWatch.Identifier != mBLEManager.ConnectingWatch.Identifier)
                {
                    shortModelName = mBLEManager.ConnectingWatch.NickName;
                }
            }
            else
            {
                shortModelName = mBLEManager.ConnectingWatch.NickName;

            }
            DetectWatch = null;
            App.Model.ChangeTheme(watch.WatchModel);
            // CreateBackgroundView(true) always makes a new background and records it. The page
            // cannot be popped, so the user cannot back out of a connection in progress.
            Navigation.Push(ConnectingPage.Create(watch.WatchModel, shortModelName), CreateBackgroundView(isCreateView: true), animated: false, animCreator: null, postPageAction: null, noPopable: true);
        }

        private void OnConnectedToWatch(IWatch watch, KindOfConnection kindOfConnection)
        {
            Log.Debug(string.Empty, $"AppModel.OnConnectedToWatch| Watch={watch.ModelName}, Kind={kindOfConnection}");

            // The raw kind is always stored. The filtered mKindOfConnection below keeps its
            // previous value for kinds that do not fit the model's connection style.
            mKindOfConnectionRaw = kindOfConnection;

            if (IsAlwaysConnectWatchModelConnectedState(mBLEManager.ConnectingWatch))
            {
                // For a connected always-connect model, CONFIRMED, PARTTIME_ASTFIND and
                // ALWAYS_AIRDATA leave mKindOfConnection unchanged. The part-time branch skips
                // CONFIRMED_POLLING, CONFIRMED_AIRDATA and SETTINGMODE_ASTFIND. A watch that is in
                // neither connected state takes the kind as given.
                if (kindOfConnection != KindOfConnection.CONFIRMED && kindOfConnection != KindOfConnection.PARTTIME_ASTFIND && kindOfConnection != KindOfConnection.ALWAYS_AIRDATA)
                {
                    mKindOfConnection = kindOfConnection;
                }
            }
            else if (IsParttimeConnectWatchModelConnectedState(mBLEManager.ConnectingWatch))
            {
                if (kindOfConnection != KindOfConnection.CONFIRMED_POLLING && kindOfConnection != KindOfConnection.CONFIRMED_AIRDATA && kindOfConnection != KindOfConnection.SETTINGMODE_ASTFIND)
                {
                    mKindOfConnection = kindOfConnection;
                }
            }
            else
            {
                mKindOfConnection = kindOfConnection;
            }

            // Creates the app-side settings record for this watch identifier on every connection.
            AppSettings.Instance.AddWatchInfo(watch.Identifier);

            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            var isSelectedOptionAdobeAnalytics = mLibrary.PrivacySetting.OptionAdobeAnalytics;

            switch (kindOfConnection)
            {
                case KindOfConnection.FIRSTPAIRING:
                case KindOfConnection.ADDITIONALPAIRING:
                case KindOfConnection.PARTTIME_POLLING:
                case KindOfConnection.PARTTIME_AIRDATA:
                case KindOfConnection.SETTINGMODE_POLLING:
                case KindOfConnection.SETTINGMODE_AIRDATA:
                    {
                        // The reported kind comes from the filtered mKindOfConnection:
                        // FIRSTPAIRING or PARTTIME_POLLING report CONFIRMED, everything else
                        // reports NEW. For example, an ADDITIONALPAIRING connection reports NEW.
                        var kind = mKindOfConnection == KindOfConnection.FIRSTPAIRING || mKindOfConnection == KindOfConnection.PARTTIME_POLLING ? AdobeAnalytics.KindOfConnection.CONFIRMED : AdobeAnalytics.KindOfConnection.NEW;
                        analytics.ActionFinishBLEConnection(kind, isSelectedOptionAdobeAnalytics);

                        // These two models read a chain of settings before the connected page
                        // appears: first the 12/24-hour setting, then the stopwatch target in
                        // Watch_OnUpdatedResponseWithSTW. The page is shown once the last read
                        // succeeds, or as soon as a read in the chain fails.
                        if (watch.WatchModel == WatchConstants.WatchModel.QXMD1 || watch.WatchModel == WatchConstants.WatchModel.QXN900)
                        {
                            var connectingWatch = mBLEManager.ConnectingWatch;
                            // The handler is attached before the read is issued, so the response
                            // cannot arrive unobserved.
                            connectingWatch.OnUpdatedResponse += Watch_OnUpdatedResponseWithSTW;
                            connectingWatch.ReadCharacteristic(WatchConstants.GattTarget.GATT_TIME_12_24);
                        }
                        else if (watch.WatchModel == WatchConstants.WatchModel.QXMD5 || watch.WatchModel == WatchConstants.WatchModel.QXR500 || watch.WatchModel == WatchConstants.WatchModel.QXR550  || watch.WatchModel == WatchConstants.WatchModel.QXR510 )
                        {
                            var connectingWatch = mBLEManager.ConnectingWatch;
                            // These models read only the 12/24-hour setting.
                            // Watch_OnUpdatedResponseBasic then shows the connected page and may
                            // read CHECK_TIME.
                            connectingWatch.OnUpdatedResponse += Watch_OnUpdatedResponseBasic;
                            connectingWatch.ReadCharacteristic(WatchConstants.GattTarget.GATT_TIME_12_24);
                        }
                        else
                        {
                            Log.Debug(string.Empty, $"AppModel.OnConnectedToWatch 2| Watch={watch.ModelName}, Kind={kindOfConnection}");
                            var connectingPage = CurrentPage as ConnectingPage;
                            // Other models have no read chain, so the connected page is shown at
                            // once, if a ConnectingPage is on top.
                            connectingPage?.ShowConnectedPage(mKindOfConnection);
                        }
                        break;
                    }

                case KindOfConnection.PARTTIME_ASTFIND:
                case KindOfConnection.SETTINGMODE_ASTFIND:
                    {
                        Log.Debug(string.Empty, $"AppModel.OnConnectedToWatch 3| Watch={watch.ModelName}, Kind={kindOfConnection}");
                        analytics.ActionFinishBLEConnection(AdobeAnalytics.KindOfConnection.AST, true);
                        break;
                    }
                case KindOfConnection.ALWAYS_AIRDATA:
                case KindOfConnection.CONFIRMED_AIRDATA:
                    {
                        Log.Debug(string.Empty, $"AppModel.OnConnectedToWatch 4| Watch={watch.ModelName}, Kind={kindOfConnection}");
                        analytics.ActionFinishBLEConnection(AdobeAnalytics.KindOfConnection.RETURN, isSelectedOptionAdobeAnalytics);
                    }
                    break;
            }

            // The kinds that the part-time filter above skips still trigger the CHECK_TIME read.
            // The test uses the raw kind, not mKindOfConnection.
            if (kindOfConnection == KindOfConnection.CONFIRMED_POLLING || kindOfConnection == KindOfConnection.CONFIRMED_AIRDATA || kindOfConnection == KindOfConnection.SETTINGMODE_ASTFIND)
            {
                Log.Debug("", $"AppModel.OnConnectedToWatch| calling ConnectingWatch.ReadCharacteristic(CHECK_TIME)");
                mBLEManager.ConnectingWatch.ReadCharacteristic(CHECK_TIME);
            }
        }

        /// <summary>
        /// Handles on FindMeStateUpdated.
        /// </summary>
        private void OnFindMeStateUpdated(object sender, FindMeStateUpdateEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.OnFindMeStateUpdated| Start={e.Start}, InternalTrigger={e.InternalTrigger}");

            // Only starts triggered from inside the app show the popup. The flag records that this
            // model showed it, so that a stop event hides only popups shown here.
            if (e.Start)
            {
                if (e.InternalTrigger)
                {
                    OnFindMeState();
                    mIsFindMePopup = true;
                }
            }
            else
            {
                if (mIsFindMePopup)
                {
                    HideFindMePopup();
                    mIsFindMePopup = false;
                    // For a connected always-connect watch the popup is closed and the current
                    // page stays.
                    if (IsAlwaysConnectWatchModelConnectedState(mBLEManager.ConnectingWatch))
                    {
                        return;
                    }
                    // Returns to the home page of the watch being connected while CONNECTING, and
                    // otherwise to the last connected watch.
                    IWatch watch = mBLEManager.ConnectionState == ConnectionState.CONNECTING ? (IWatch)mBLEManager.ConnectingWatch : (IWatch)mBLEManager.LastConnectedWatch;
                    BackToHomePage(watch);
                }
            }
        }

        /// <summary>
        /// Handles on FindMeState.
        /// </summary>
        private async void OnFindMeState()
        {
            // The find-me analytics event is reported before the popup is awaited, so it is sent
            // even if the popup never closes.
            var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
            var isSelectedOptionAdobeAnalytics = mLibrary.PrivacySetting.OptionAdobeAnalytics;
            analytics.ActionFinishBLEConnection(AdobeAnalytics.KindOfConnection.FindMe, isSelectedOptionAdobeAnalytics);
            await ShowFindMePopup();
        }

        /// <summary>
        /// Watches the on updated response with STW.
        /// </summary>
        private void Watch_OnUpdatedResponseWithSTW(object sender, UpdatedResponseEventArgs e)
        {
            // Successful steps of the chain: a 12/24 response stores hour mode and auto-light and
            // then asks for STWSETTING; an STWSETTING response stores the stopwatch data, detaches
            // this handler, and finishes. Successful responses for any other target are ignored
            // while attached.
            if (e.Result == WatchConstants.GattResult.Success)
            {
                var watch = mBLEManager.ConnectingWatch;
                if (watch != null)
                {
                    if (e.Target == WatchConstants.GattTarget.GATT_TIME_12_24)
                    {
                        mBasicData = new WatchSettingForBasicData(e.Value);
                        AppSettings.Instance.SetIsSet24H(watch.Identifier, mBasicData.IsSet24H);
                        AppSettings.Instance.SetIsEnabledAutoLight(watch.Identifier, mBasicData.EnabledAutoLight);

                        // The next read is issued from inside the response handler; this is what
                        // makes the reads run one after the other.
                        watch.ReadCharacteristic(WatchConstants.GattTarget.STWSETTING);
                    }
                    else if (e.Target == WatchConstants.GattTarget.STWSETTING)
                    {
                        WatchSettingForSTWTargetLastTimeData watchData = new WatchSettingForSTWTargetLastTimeData(e.Value);
                        AppSettings.Instance.SetSTWTargetLastTimeSetType(watch.Identifier, watchData.STWTargetLastTimeSetType);
                        // The watch reports the target in milliseconds; for example 90000 becomes
                        // a TimeSpan of 1 minute 30 seconds.
                        TimeSpan targetTime = TimeSpan.FromMilliseconds(watchData.TargetTimeInMills);
                        AppSettings.Instance.SetTargetTime(watch.Identifier, targetTime);

                        AppSettings.Instance.SetDistance(watch.Identifier, watchData.Distance);

                        watch.OnUpdatedResponse -= Watch_OnUpdatedResponseWithSTW;

                        // The demo-mode virtual watch does not use the ConnectingPage. Demo
                        // stopwatch data is seeded, the QXMD1 theme is applied, and a home page is
                        // pushed directly.
                        if (watch.Identifier == "virtual_watch_identifier")
                        {
                            AppSettings.Instance.InitializeStopwatchDataForDemoMode(true);
                            App.Model.ChangeTheme(WatchConstants.WatchModel.QXMD1);
                            Navigation.Push(NewHomePage(true), CreateBackgroundView(true));
                        }
                        else
                        {
                            var connectingPage = CurrentPage as ConnectingPage;
                            connectingPage?.ShowConnectedPage(mKindOfConnection);
                        }
                    }
                }
                else
                {
                    // With no connecting watch nothing can be read or stored, so the flow only
                    // moves the ConnectingPage on.
                    var connectingPage = CurrentPage as ConnectingPage;
                    connectingPage?.ShowConnectedPage(mKindOfConnection);
                }
            }
            else if (e.Target == WatchConstants.GattTarget.GATT_TIME_12_24 || e.Target == WatchConstants.GattTarget.STWSETTING)
            {
                // A failed read ends the chain, so the ConnectingPage still moves on.
                var watch = mBLEManager.ConnectingWatch;
                if (watch != null)
                {
                    watch.OnUpdatedResponse -= Watch_OnUpdatedResponseWithSTW;
                }
                var connectingPage = CurrentPage as ConnectingPage;
                connectingPage?.ShowConnectedPage(mKindOfConnection);
            }
        }

        /// <summary>
        /// Single-step version of the read chain for models without stopwatch settings.
        /// </summary>
        private void Watch_OnUpdatedResponseBasic(object sender, UpdatedResponseEventArgs e)
        {
            Log.Debug(string.Empty, $"AppModel.Watch_OnUpdatedResponseBasic");

            if (e.Result == WatchConstants.GattResult.Success)
            {
                var watch = mBLEManager.ConnectingWatch;
                // A 12/24-hour response removes this handler, also a failed one. A failed response or
                // another target skips straight to showing the connected page below.
                if (watch != null && e.Target == WatchConstants.GattTarget.GATT_TIME_12_24)
                {
                    mBasicData = new WatchSettingForBasicData(e.Value);
                    AppSettings.Instance.SetIsSet24H(watch.Identifier, mBasicData.IsSet24H);
                    AppSettings.Instance.SetIsEnabledAutoLight(watch.Identifier, mBasicData.EnabledAutoLight);

                    // Detached before the demo branch, so the early return below does not leave
                    // the handler attached.
                    watch.OnUpdatedResponse -= Watch_OnUpdatedResponseBasic;

                    if (watch.Identifier == "virtual_watch_identifier")
                    {
                        Log.Debug(string.Empty, $"AppModel.Watch_OnUpdatedResponseBasic 2");

                        // Demo seeding with false, unlike the stopwatch chain's true, together
                        // with the QXMD5 theme.
                        AppSettings.Instance.InitializeStopwatchDataForDemoMode(false);
                        App.Model.ChangeTheme(WatchConstants.WatchModel.QXMD5);
                        Navigation.Push(NewHomePage(true), CreateBackgroundView(true));
                        return;
                    }
                }
            }
            else if (e.Target == WatchConstants.GattTarget.GATT_TIME_12_24 && mBLEManager.ConnectingWatch != null)
            {
                mBLEManager.ConnectingWatch.OnUpdatedResponse -= Watch_OnUpdatedResponseBasic;
            }

            var connectingPage = CurrentPage as ConnectingPage;
            connectingPage?.ShowConnectedPage(mKindOfConnection);

            // After the connected page, part-time and setting-mode kinds read CHECK_TIME. For
            // example, PARTTIME_POLLING reads it and FIRSTPAIRING does not. The demo branch
            // returns before this point and skips it.
            KindOfConnection kind = mKindOfConnection;
            if (kind == KindOfConnection.PARTTIME_POLLING || kind == KindOfConnection.PARTTIME_AIRDATA || kind == KindOfConnection.SETTINGMODE_POLLING || kind == KindOfConnection.SETTINGMODE_AIRDATA)
            {
                Log.Debug("", $"AppModel.Watch_OnUpdatedResponseBasic| calling ConnectingWatch.ReadCharacteristic(CHECK_TIME)");
                mBLEManager.ConnectingWatch.ReadCharacteristic(CHECK_TIME);
            }
        }

        /// <summary>
        /// Forwards the cancel to the BLE manager for the given watch and AirData.
        /// </summary>
        public void CancelAirDataUpdate(string identifier, AirData airData)
        {
            mBLEManager.CancelAirDataUpdate(identifier, airData);
        }

        /// <summary>
        /// Called when failed to connect watch.
        /// </summary>
        /// <param name="watch">Watch.</param>
        private async void OnFailedToConnectWatch(IWatch watch)
        {
            // Current registration, compared below with mIsConnectingWatchRegistered from the last
            // state event to decide where a failed attempt leads.
            RegisteredWatch registerdWatch = mBLEManager.RegisteredWatches.Find(w => w.Identifier == watch.Identifier);

            Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");  

            // Find-me connections (the AST kinds) are not counted as failed connections in
            // analytics.
            if (mKindOfConnection != KindOfConnection.PARTTIME_ASTFIND && mKindOfConnection != KindOfConnection.SETTINGMODE_ASTFIND)
            {
                var analytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                analytics.ActionFailedBLEConnection();
            }

            if (mIsConnectingWatchRegistered)
            {
                Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch1| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");

                // Registered before but not now means the watch was removed during the attempt.
                // Its app-side info is deleted and the user goes to another watch's home page, or
                // to model selection when no watch was connected before.
                if (registerdWatch == null)
                {
                    AppSettings.Instance.DeleteWatchInfo(watch.Identifier);

                    var registeredWatch = mBLEManager.LastConnectedWatch;
                    if (registeredWatch != null)
                    {
                        Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch3| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                        BackToHomePage(registeredWatch);
                    }
                    else
                    {
                        Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch2| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                        // Clears the pages behind the current one, then places ModelSelectPage at
                        // the bottom and pops down to it, so model selection is the only page
                        // left.
                        Navigation.RemoveAllBackgroundPages(() =>
                        {
                            ChangeTheme(WatchConstants.WatchModel.QXMD1);
                            Navigation.InsertPage(new ModelSelectPage(false), 0, background: CreateBackgroundView());
                            Navigation.Pop();
                        });
                    }
                }
                else
                {
                    Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch4| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                    // The watch is still registered, so the user goes back home; once home
                    // appears, a Bluetooth-off popup is shown if needed.
                    BackToHomePage(mBLEManager.LastConnectedWatch, homeAppearedTask: ShowBluetoothOffPopupIfNeed);
                }
            }
            else if (registerdWatch == null)
            {
                Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch5| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                
                // A never-registered watch (a new pairing) gets an alert first. The navigation
                // below waits until the user closes it.
                await CurrentPage.DisplayAlert(AppResources.failed_to_connect, AppResources.please_try_again, AppResources.ok);

                // Bluetooth on or unauthorized pops one page; any other Bluetooth state goes back
                // to the first page with the Bluetooth-off popup.
                if (mBLEManager.BLEManagerState == BLEManagerState.POWERED_ON)
                {
                    Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch5-1| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                    Navigation.Pop();
                }
                else if (mBLEManager.BLEManagerState == BLEManagerState.UNAUTHORIZED)
                {
                    Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch5-2| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                    Navigation.Pop();
                }
                else
                {
                    Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch5-3| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");
                    BackToFirstPageForBtOffPopup();
                }
            }
            else
            {
                Log.Debug(string.Empty, $"AppModel.OnFailedToConnectWatch6| Watch={watch.ModelName}, Registerd={registerdWatch != null}, mIsConnectingWatchRegistered={mIsConnectingWatchRegistered}");

                // Not registered at the last event but registered now means registration finished
                // during the attempt, so it continues as a first pairing.
                ConnectingPage connectingPage = CurrentPage as ConnectingPage;
                connectingPage?.ShowConnectedPage(KindOfConnection.FIRSTPAIRING);
            }
        }

        /// <summary>
        /// One-shot flag read by IsDisconnectedForSettingsPage. It is cleared on read, whatever its
        /// value.
        /// </summary>
        private bool mIsDisconnectedForSettingsPage = false;
        public void SetDisconnectedForSettingsPage()
        {
            mIsDisconnectedForSettingsPage = true;
        }
        /// <returns><c>true</c>, if disconnected for settings page was not set, <c>false</c> otherwise.</returns>
        private bool IsDisconnectedForSettingsPage()
        {
            // Returns the inverse of the flag and resets it. After SetDisconnectedForSettingsPage
            // the next call returns false and any later call returns true. OnDisconnectedWatch
            // passes this value as forcePop.
            bool ret =((mIsDisconnectedForSettingsPage) ? false : true);
            mIsDisconnectedForSettingsPage = false;
            return ret;
        }

        /// <summary>
        /// Called when disconnected watch.
        /// </summary>
        /// <param name="watch">Watch.</param>
        private void OnDisconnectedWatch(IWatch watch)
        {
            Log.Debug(string.Empty, $"AppModel.OnDisconnectedWatch| Watch={watch.ModelName}, mKindOfConnection={mKindOfConnection}");

            // Turns interaction back on, in case the session ended while the navigation was
            // blocked.
            Navigation.IsUserInteractionEnable = true;

            // The kind from the ended session decides where to go. STANDBY, CONFIRMED and
            // CONFIRMED_POLLING match no case and cause no navigation.
            switch (mKindOfConnection)
            {
                case KindOfConnection.FIRSTPAIRING:
                case KindOfConnection.ADDITIONALPAIRING:
                case KindOfConnection.PARTTIME_POLLING:
                case KindOfConnection.PARTTIME_AIRDATA:
                case KindOfConnection.SETTINGMODE_POLLING:
                case KindOfConnection.SETTINGMODE_AIRDATA:
                {
                    // A disconnect asked for by DisconnectWatch so another watch can be
                    // registered. The flag is used once and the stack goes back to model
                    // selection.
                    if (mIsDisconnectedForAnotherWatch)
                    {
                        mIsDisconnectedForAnotherWatch = false;
                        CasioContentPage existingPage = null;
                        // Scans bottom to top without breaking, so the last match, the
                        // ModelSelectPage nearest the top, is kept.
                        for (int i = 0; i < Navigation.CountPages; i++)
                        {
                            CasioContentPage page = Navigation.PageAt(i);
                            if (page.GetType().Equals(typeof(ModelSelectPage)))
                            {
                                existingPage = page;
                            }

                        }

                        if (existingPage == null)
                        {
                            // Both pages are inserted at index 0, so the home page ends below the
                            // model-select page, and the PopTo below lands on the home page.
                            Navigation.InsertPage(new ModelSelectPage(false), 0);

                            existingPage = NewHomePage(false);

                            Navigation.InsertPage(existingPage, 0);
                        }

                        Navigation.PopTo(existingPage, false, postPageAction: () =>
                        {
                            ShowBtDisconnectOverlayIfNeed();
                        }, forcePop: true);
                    }
                    else
                    {
                        if (IsShouldReturnHomeFromTF)
                        {
                            DependencyService.Get<IDependencyUtils>().CloseExtraPage();
                            IsShouldReturnHomeFromTF = false;
                        }

                        // A busy privacy-withdrawal page keeps its place; the disconnect does not
                        // move the user off it.
                        var page = FindPage(typeof(PrivacyNoticeWithdrawPage)) as PrivacyNoticeWithdrawPage;
                        if (page == null || !page.IsBusy)
                        {
                            // Bluetooth off causes no navigation here; the Bluetooth state handler
                            // handles that case.
                            if (mBLEManager.BLEManagerState == BLEManagerState.POWERED_ON)
                            {
                                if (mBLEManager.LastConnectedWatch != null)
                                {
                                    Log.Debug(string.Empty, $"AppModel.OnDisconnectedWatch 2 | BLEManager.LastConnectedWatch={mBLEManager.LastConnectedWatch}");
                                    // forcePop comes from the one-shot settings flag. Once home
                                    // has appeared, the disconnect overlay is shown if Bluetooth
                                    // is on.
                                    BackToHomePage(mBLEManager.LastConnectedWatch, homeAppearedTask: () => ShowBtDisconnectOverlayIfNeed(), forcePop: IsDisconnectedForSettingsPage());
                                }
                                else
                                {
                                    GoToFirstPage(false);
                                }
                            }
                        }
                    }
                }
                break;

                case KindOfConnection.PARTTIME_ASTFIND:
                case KindOfConnection.SETTINGMODE_ASTFIND:
                {
                    Log.Debug(string.Empty, $"AppModel.OnDisconnectedWatch 3 | BLEManager.LastConnectedWatch={mBLEManager.LastConnectedWatch}");
                    BackToHomePage(mBLEManager.LastConnectedWatch);
                }
                break;

                case KindOfConnection.ALWAYS_AIRDATA:
                case KindOfConnection.CONFIRMED_AIRDATA:
                {
                    Log.Debug(string.Empty, $"AppModel.OnDisconnectedWatch 4 | BLEManager.LastConnectedWatch={mBLEManager.LastConnectedWatch}");
                    // Air-data sessions return home and then show the get-time connect popup.
                    BackToHomePage(mBLEManager.LastConnectedWatch, homeAppearedTask: ShowGetTimeConnectPopup);
                }
                break;
            }

            // Reset for every kind, so a later disconnect without a new connection matches no case
            // above.
            mKindOfConnection = KindOfConnection.STANDBY;
        }

        /// <summary>
        /// The new background chooses the theme: an Image selects the QW_5001 theme, a BoxView-like
        /// view with a non-black colour selects QW_5002, and black selects QW_5000.
        /// </summary>
        private void OnBackgroundChangedHandler(View background)
        {
            if (background is Image)
            {
                App.Model.ChangeTheme(WatchConstants.WatchModel.QW_5001);
            }
            else if (background.BackgroundColor != Xamarin.Forms.Color.Black)
            {
                App.Model.ChangeTheme(WatchConstants.WatchModel.QW_5002);
            }
            else
            {
                App.Model.ChangeTheme(WatchConstants.WatchModel.QW_5000);
            }

        }

        /// <summary>
        /// Sets the watch setting mode.
        /// </summary>
        public void SetWatchSettingMode()
        {
            // Does nothing when no watch is connecting.
            if (ConnectingWatch != null)
            {
                mBLEManager.SetWatchSettingMode(ConnectingWatch.Identifier);
            }
        }

        /// <summary>
        /// Calls from a page other than HomePage are only logged as a warning; the setting mode is
        /// cleared anyway.
        /// </summary>
        public void ClearWatchSettingMode()
        {
            var onTopPage = mNavigation.PageAt(mNavigation.CountPages - 1);
            if (!(onTopPage is HomePage))
            {
                Log.Warn("Other", "BLEManager.ClearWatchSettingMode was called by unexpected page");
            }

            mBLEManager.ClearWatchSettingMode();
        }

        /// <summary>
        /// Updates the last connected watch.
        /// </summary>
        /// <param name="watch">Watch.</param>
        public void UpdateLastConnectedWatch(IWatch watch)
        {
            // Only RegisteredWatch instances are stored; any other IWatch is ignored.
            if (watch is RegisteredWatch)
            {
                mBLEManager.LastConnectedWatch = (RegisteredWatch)watch;
            }
        }

        /// <summary>
        /// False when no GshockAppPage is on top.
        /// </summary>
        private bool IsBtOffPopup()
        {
            return CurrentPage?.IsBtOffPopup() ?? false;
        }

        /// <summary>
        /// On a home page the default card is shown first, so the popup appears over it.
        /// </summary>
        private void ShowBtOffPopup()
        {
            ShowDefaultCard();
            CurrentPage?.ShowBtOffPopup();
        }
        private void HideBtOffPopup()
        {
            CurrentPage?.HideBtOffPopup();
        }

        private void ShowBtRebootOverlay()
        {
            CurrentPage?.ShowBtRebootOverlay();
        }
        private void HideBtRebootOverlay()
        {
            CurrentPage?.HideBtRebootOverlay();
        }
        private void ShowLocationOffPopup()
        {
            CurrentPage?.ShowLocationOffPopup();
        }
        private void HideLocationOffPopup()
        {
            // Hiding the location popup dismisses whatever alert the top page shows, not only the
            // location one.
            CurrentPage?.DismissAlert();
        }
        private void ShowBtDisconnectOverlay()
        {
            CurrentPage?.ShowBtDisconnectOverlay();
        }
        private void HideBtDisconnectOverlay()
        {
            CurrentPage?.HideBtDisconnectOverlay();
        }

        private void ShowGetTimeConnectPopup()
        {
            CurrentPage?.ShowGetTimeConnectPopup();
        }

        private Task ShowFindMePopup()
        {
            // Returns the page's popup task. With no GshockAppPage on top the null-conditional
            // call returns null instead of a task.
            return CurrentPage?.ShowFindMePopup();
        }
        private void HideFindMePopup()
        {
            // Like HideLocationOffPopup, this dismisses any current alert.
            CurrentPage?.DismissAlert();
        }

        /// <summary>
        /// Each ...IfNeed method hides the other Bluetooth and location indicators before showing
        /// its own, so at most one is visible. When Bluetooth is not off, the location check runs
        /// instead.
        /// </summary>
        public void ShowBluetoothOffPopupIfNeed()
        {
            var isShow = mBLEManager.BLEManagerState == BLEManagerState.POWERED_OFF;
            if (isShow)
            {
                HideLocationOffPopup();
                HideBtRebootOverlay();
                HideBtDisconnectOverlay();

                ShowBtOffPopup();
            }
            else
            {
                HideBtOffPopup();
                ShowLocationOffPopupIfNeed();
            }
        }

        /// <summary>
        /// Shows the reboot overlay only in the UNAUTHORIZED state and returns whether it was
        /// shown.
        /// </summary>
        public Boolean ShowBluetoothRebootPopupIfNeed()
        {
            var isShow = mBLEManager.BLEManagerState == BLEManagerState.UNAUTHORIZED;
            if (isShow)
            {
                HideLocationOffPopup();
                HideBtOffPopup();
                HideBtDisconnectOverlay();

                ShowBtRebootOverlay();
            }
            else
            {
                HideBtRebootOverlay();
            }

            return isShow;
        }

        public Boolean ShowLocationOffPopupIfNeed()
        {
            // Same condition as the Bluetooth and location handlers: Bluetooth on, location off,
            // and location needed for scanning.
            var isShow = mBLEManager.BLEManagerState == BLEManagerState.POWERED_ON && mLocationManager.LocationManagerState == LocationManagerState.OFF && mLocationManager.IsNeedLocationEnabledForScan;
            if (isShow)
            {
                HideBtRebootOverlay();
                HideBtOffPopup();
                HideBtDisconnectOverlay();

                ShowLocationOffPopup();
            }
            else
            {
                HideLocationOffPopup();
            }
            return isShow;
        }

        public Boolean ShowBtDisconnectOverlayIfNeed()
        {
            // The disconnect overlay is shown whenever Bluetooth is on; the caller decides that a
            // disconnect happened.
            var isShow = mBLEManager.BLEManagerState == BLEManagerState.POWERED_ON;
            if (isShow)
            {
                HideLocationOffPopup();
                HideBtOffPopup();
                HideBtRebootOverlay();

                ShowBtDisconnectOverlay();
            }
            else
            {
                HideBtDisconnectOverlay();
            }

            return isShow;
        }

        /// <summary>
        /// Go to Time Adjustment Page
        /// </summary>
        public void GotoTimeAdjustment()
        {
            SettingsAutoTimeAdjustmentTimePage page = new SettingsAutoTimeAdjustmentTimePage();
            Navigation.Push(page, true);
        }

        /// <summary>
        /// Go to Setting Page
        /// </summary>
        public void GotoSettingByClick()
        {
            // When disconnected, the settings page opens for the last connected watch, with its
            // theme and a background view. When connected, it opens for the connecting watch with
            // the current theme.
            if (!App.Model.IsConnected)
            {
                var theWatch = CASIO_Lib.BLEManager.Instance.LastConnectedWatch;
                App.Model.ChangeTheme(theWatch.WatchModel);
                var page = SettingsConnectedWatchPage.Create(theWatch, true);
                Navigation.Push(page, AppModel.CreateBackgroundView());
            }
            else
            {
                var theWatch = CASIO_Lib.BLEManager.Instance.ConnectingWatch;
                var page = SettingsConnectedWatchPage.Create(theWatch, true);
                Navigation.Push(page, true);
            }
        }

        /// <summary>
        /// Show Time Adjustment Dialog
        /// </summary>
        public bool ShowTimeAdjustmentDialog(bool isFirstFromPush)
        {
            var ret = false;

            var registeredWatchList = CASIO_Lib.BLEManager.Instance.RegisteredWatches;
            // With no registered watches the stored date is cleared, so the next schedule starts
            // from empty.
            if (registeredWatchList.Count == 0)
            {
                AppSettings.Instance.TimeAdjustmentTimeForThai = "";
                return ret;
            }
            bool isAllRegisteredWatchIsNoHistories = TimeUtil.IsAllRegisteredWatchNoHistories(registeredWatchList);
            if (isAllRegisteredWatchIsNoHistories)
            {
                return ret;
            }
            // True when the time-adjustment setting is off; the dialog is offered only then.
            bool flagTimeAdjustment = !AppSettings.Instance.TimeAdjustmentIsOn;
            string settingsDay = AppSettings.Instance.TimeAdjustmentTimeForThai;
            DateTime dtNow = DateTime.Now;
            // The hour as a string, parsed back with int.Parse below; for 14:05 it becomes 14.
            string strIntTimeNow = dtNow.Hour.ToString();
            // The first call with no stored date only records today as yyyy/MM/dd in en-US format
            // and shows nothing.
            if ("".Equals(settingsDay))
            {
                AppSettings.Instance.TimeAdjustmentTimeForThai = dtNow.ToString("yyyy/MM/dd", new CultureInfo("en-US"));
                return ret;
            }
            var weekFlag = TimeUtil.IsTimeAdjustmentWeekFromNow(settingsDay, dtNow.Date);
            // From a push, only the setting and the 13:00 threshold are checked. The normal path
            // also needs TimeUtil's week test against the stored date. For example, at 12:59
            // neither path shows the dialog; at 13:00 with the setting off, the push path does.
            if (isFirstFromPush)
            {
                if (flagTimeAdjustment && (int.Parse(strIntTimeNow) >= 13))
                {
                    var flagTimeAdjustmentNormal = TimeUtil.IsTimeAdjustmentNormal(dtNow, registeredWatchList);
                    IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
                    dependencyUtils.ShowTimeAdjustmentCheckDialog(flagTimeAdjustmentNormal);
                    // Storing today after showing the dialog restarts the week counted by
                    // IsTimeAdjustmentWeekFromNow.
                    AppSettings.Instance.TimeAdjustmentTimeForThai = dtNow.ToString("yyyy/MM/dd", new CultureInfo("en-US"));
                    ret = true;
                }
            }
            else
            {
                if (flagTimeAdjustment && weekFlag && (int.Parse(strIntTimeNow) >= 13))
                {
                    var flagTimeAdjustmentNormal = TimeUtil.IsTimeAdjustmentNormal(dtNow, registeredWatchList);
                    IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
                    dependencyUtils.ShowTimeAdjustmentCheckDialog(flagTimeAdjustmentNormal);
                    AppSettings.Instance.TimeAdjustmentTimeForThai = dtNow.ToString("yyyy/MM/dd", new CultureInfo("en-US"));
                    ret = true;
                }
            }
            return ret;

        }

        public void SetReconnectionEnabled(bool enable)
        {
            Log.Debug(string.Empty, $"AppModel.SetReconnectionEnabled| enable={enable}");

            if (enable)
            {
                // Turns automatic reconnection of registered watches on or off in the BLE manager.
                mBLEManager.RequestReconnectRegisteredWatches();
            }
            else
            {
                mBLEManager.RequestCancelReconnectRegisteredWatches();
            }
        }

        public static PrivacySetting PrivacySetting
        {
            get
            {
                // Always read from the library singleton, so every AppModel instance sees the same
                // setting.
                return CASIO_Lib.Library.Instance.PrivacySetting;
            }
        }

        /// <summary>
        /// Holds one pending completion callback. A second write before completion replaces it, and
        /// only the last callback is called.
        /// </summary>
        private Action<bool> mPrivacySettingFinished = null;
        public void WritePrivacySetting(PrivacySetting setting, Action<bool> finished = null)
        {
            mPrivacySettingFinished = finished;
            mLibrary.SetPrivacySetting(setting);
        }

        private void MLibrary_OnPrivacySettingCompleted(object sender, OnPrivacySettingCompletedEventArgs e)
        {
            if (mPrivacySettingFinished != null)
            {
                // The callback is cleared before it is called, so it can start a new write.
                // Completion events with no pending callback are ignored.
                Action<bool> finished = mPrivacySettingFinished;
                mPrivacySettingFinished = null;
                finished(e.Success);
            }
        }

        /// <summary>
        /// Disconnect from current watch for registering another watch.
        /// </summary>
        public void DisconnectWatchForAnotherWatch()
        {
            DisconnectWatch();
        }

        private void DisconnectWatch()
        {
            // The flag is set before the disconnect starts, so the DISCONNECTED event it causes
            // reaches the another-watch branch of OnDisconnectedWatch, which clears it.
            mIsDisconnectedForAnotherWatch = true;
            mBLEManager.DisconnectWatch();
        }

        private Boolean mIsDisconnectedForAnotherWatch = false;

        public void DeleteWatch(RegisteredWatch registeredWatch)
        {
            var identifier = registeredWatch.Identifier;
            // App-side settings for the identifier are removed first, then the library record.
            AppSettings.Instance.DeleteWatchInfo(identifier);
            registeredWatch.Delete();
        }

        /// <param name="aKindOfConnection">A kind of connection.</param>
        /// <param name="animated">If set to <c>true</c> animated.</param>
        /// <param name="animCreator">Animation creator.</param>
        public void GoToHomePageAfterConnected(KindOfConnection aKindOfConnection, Boolean animated, PageTransitionAnimationCreator animCreator = null)
        {
            Log.Debug(string.Empty, $"ConnectingPage.GoToHomePageAfterConnected| KindOfConnection={aKindOfConnection}");


            // A home page already on top is refreshed in place instead of pushing another.
            GshockAppPage topPage = CurrentPage;
            if (topPage is HomePage)
            {
                Log.Debug(string.Empty, $"ConnectingPage.GoToHomePageAfterConnected 1");
                CASIO_Lib.IWatch aWatch = mBLEManager.ConnectingWatch ?? (CASIO_Lib.IWatch)(mBLEManager.LastConnectedWatch);
                HomePage homePage = topPage as HomePage;
                homePage.UpdateView();
            }
            else
            {
                Log.Debug(string.Empty, $"ConnectingPage.GoToHomePageAfterConnected 2");
                // The home push runs only in the callback after the pages behind are removed. In
                // demo mode RemovePreviousPages returns without calling it.
                RemovePreviousPages(() =>
                {
                    Log.Debug(string.Empty, $"ConnectingPage.GoToHomePageAfterConnected 2-1");
                    if (mBLEManager.ConnectingWatch == null)
                    {
                        App.Model.ChangeTheme(mBLEManager.LastConnectedWatch.WatchModel);
                        // With no connecting watch, the last connected watch's home is shown.
                        // After it appears the background pages are removed and the Bluetooth-off
                        // popup is checked.
                        Navigation.Push(page: HomePage.Create(mBLEManager.LastConnectedWatch, false), background: AppModel.CreateBackgroundView(isCreateView: true), animated: animated, animCreator: animCreator, postPageAction: () => { this.RemovePrevisousPageAndShowBtOFFPopupIfNeed(); });
                    }
                    else
                    {
                        Log.Debug(string.Empty, $"ConnectingPage.GoToHomePageAfterConnected 2-2");

                        App.Model.ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                        // Only FIRSTPAIRING opens the home page as a new watch.
                        var isNewWatch = aKindOfConnection == KindOfConnection.FIRSTPAIRING;
                        Navigation.Push(HomePage.Create(mBLEManager.ConnectingWatch, isNewWatch), AppModel.CreateBackgroundView(true), animated: animated, animCreator: animCreator, postPageAction: Navigation.RemoveAllBackgroundPages);
                    }
                });
            }
        }

        private void RemovePrevisousPageAndShowBtOFFPopupIfNeed()
        {
            Navigation.RemoveAllBackgroundPages();
            ShowBluetoothOffPopupIfNeed();
        }

        public void BackToHomePageIsConnected()
        {
            // Connected: one pop returns to the page underneath. Otherwise the full home search in
            // BackToHomePage runs.
            if (IsConnected)
            {
                Navigation.Pop();
            }
            else
            {
                BackToHomePage();
            }
        }


        /// <summary>
        /// Four cases. A home page on top is refreshed and the watch argument is ignored. A home
        /// page lower in the stack for the same watch, or with no watch given, is popped to. A home
        /// page for a different watch gets a new home page inserted at its index, which is then
        /// popped to. No home page at all puts one at the bottom for the watch or the last
        /// connected watch; with neither, nothing happens.
        /// </summary>
        public void BackToHomePage(IWatch watch = null, Action homeAppearedTask = null, Boolean forcePop = false)
        {
            HomePage homePage = CurrentPage as HomePage;

            if (homePage == null)
            {
                homePage = FindHomePage();
                if (homePage == null)
                {
                    if (watch == null)
                    {
                        watch = mBLEManager.LastConnectedWatch;
                    }
                    if (watch != null)
                    {
                        ChangeTheme(watch.WatchModel);
                        var newPage = HomePage.Create(watch, false);
                        Navigation.InsertPage(newPage, 0, background: AppModel.CreateBackgroundView(true));
                        Navigation.PopTo(newPage, false, null, homeAppearedTask, forcePop);
                    }
                }
                else
                {
                    if (watch == null)
                    {
                        Navigation.PopTo(homePage, false, postPageAction: () => { homePage.UpdateView(); homeAppearedTask?.Invoke(); }, forcePop: forcePop);
                    }
                    else
                    {
                        if (homePage.Watch.Identifier == watch.Identifier)
                        {
                            Navigation.PopTo(homePage, false, postPageAction: () => { homePage.UpdateView(); homeAppearedTask?.Invoke(); }, forcePop: forcePop);
                        }
                        else
                        {
                            // Inserting at the old home page's index puts the new page there and
                            // moves the old one up; PopTo then removes the old one with everything
                            // above it.
                            uint homePageIdx = (uint)Navigation.PageIndex(homePage);
                            ChangeTheme(watch.WatchModel);
                            var newPage = HomePage.Create(watch, false);
                            Navigation.InsertPage(newPage, homePageIdx, background: AppModel.CreateBackgroundView(true));
                            Navigation.PopTo(newPage, false, null, homeAppearedTask, forcePop);
                        }
                    }
                }
            }
            else
            {
                homePage.UpdateView();
                homeAppearedTask?.Invoke();
            }
        }

        public void GoToFirstPage(Boolean aForceFirstPage = false)
        {
            // Library initialisation and the permission request run on every call, before the page
            // is chosen.
            IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
            dependencyUtils.InitLibrary();
            dependencyUtils.RequestAppPermissions();

            ConnectionState connectionState = mBLEManager.ConnectionState;
            switch (connectionState)
            {
                // Disconnected: the last connected watch's home page, or model selection when no
                // watch has connected, is placed at the bottom and popped to, followed by the
                // Bluetooth-off check.
                case ConnectionState.DISCONNECTED:
                    {
                        CasioContentPage page = null;
                        if (mBLEManager.LastConnectedWatch != null)
                        {
                            ChangeTheme(mBLEManager.LastConnectedWatch.WatchModel);
                            page = HomePage.Create(mBLEManager.LastConnectedWatch, false);
                            Navigation.InsertPage(page, 0, background: AppModel.CreateBackgroundView(true));
                        }
                        else
                        {
                            ChangeTheme(WatchConstants.WatchModel.QXMD1);
                            page = new ModelSelectPage(false);
                            Navigation.InsertPage(page, 0, background: AppModel.CreateBackgroundView(true));
                        }
                        Navigation.PopTo(page, false, null, ShowBluetoothOffPopupIfNeed);
                    }
                    break;
                case ConnectionState.CONNECTING:
                    {
                        // The kind is reset during a connection, since the CONNECTED event will
                        // set it again.
                        mKindOfConnection = KindOfConnection.STANDBY;
                        if (mBLEManager.ConnectingWatch != null)
                        {
                            ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                            Navigation.Push(ConnectingPage.Create(mBLEManager.ConnectingWatch.WatchModel, mBLEManager.ConnectingWatch.NickName), CreateBackgroundView());
                        }
                    }
                    break;
                case ConnectionState.CONNECTED:
                    {
                        GshockAppPage topPage = null;

                        // Starts as an empty delegate so the cases can add actions with +=.
                        Action doAfterAppeared = delegate { };

                        switch (mKindOfConnection)
                        {
                            case KindOfConnection.PARTTIME_POLLING:
                            case KindOfConnection.PARTTIME_AIRDATA:
                            case KindOfConnection.SETTINGMODE_POLLING:
                            case KindOfConnection.SETTINGMODE_AIRDATA:
                            {
                                // Part-time and setting-mode sessions push a home page only when
                                // forced; otherwise topPage stays null and nothing is pushed.
                                if (aForceFirstPage)
                                {
                                    ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                                    topPage = HomePage.Create(mBLEManager.ConnectingWatch, false);
                                    doAfterAppeared += Navigation.RemoveAllBackgroundPages;
                                }

                                break;
                            }
                            case KindOfConnection.FIRSTPAIRING:
                            case KindOfConnection.ADDITIONALPAIRING:
                            {
                                ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                                topPage = HomePage.Create(mBLEManager.ConnectingWatch, false);
                                doAfterAppeared += Navigation.RemoveAllBackgroundPages;
                            }
                            break;

                            case KindOfConnection.PARTTIME_ASTFIND:
                            case KindOfConnection.SETTINGMODE_ASTFIND:
                            {
                                ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                                topPage = HomePage.Create(mBLEManager.ConnectingWatch, false);
                                doAfterAppeared += Navigation.RemoveAllBackgroundPages;
                            }
                            break;

                            case KindOfConnection.ALWAYS_AIRDATA:
                            case KindOfConnection.CONFIRMED_AIRDATA:
                            {
                                ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                                topPage = HomePage.Create(mBLEManager.ConnectingWatch, false);
                                doAfterAppeared += Navigation.RemoveAllBackgroundPages;
                                doAfterAppeared += ShowGetTimeConnectPopup;

                                break;
                            }

                            case KindOfConnection.CONFIRMED:
                            {
                                ChangeTheme(mBLEManager.ConnectingWatch.WatchModel);
                                topPage = ConnectingPage.Create(mBLEManager.ConnectingWatch.WatchModel, mBLEManager.ConnectingWatch.NickName);
                                // A CONFIRMED session reopens the ConnectingPage and shows the
                                // find-me popup without awaiting it.
                                doAfterAppeared += () => { ShowFindMePopup(); };

                                break;
                            }

                            // Reaching CONNECTED with STANDBY or an unlisted kind throws; the
                            // state and kind are expected to agree.
                            case KindOfConnection.STANDBY:
                            {
                                throw new InvalidOperationException();
                            }

                            default:
                            {
                                throw new InvalidOperationException();
                            }
                        }

                        if (topPage != null)
                        {
                            Navigation.Push(topPage, CreateBackgroundView(true), false, null, doAfterAppeared);
                        }
                    }
                    break;
            }

            // Time-adjustment follow-ups run only outside demo mode and after a watch has
            // connected at least once. A notification click wins over a pending dialog. Each flag
            // is cleared once used, and each early return skips the weekly check.
            if (!App.Model.IsDemoMode && mBLEManager != null && mBLEManager.LastConnectedWatch != null)
            {
                if (AppSettings.Instance.IsTimeAdjustmentNotificationClick)
                {
                    if (!IsRemovePagesWhenTimeAdjustmentPushClick)
                    {
                        GotoSettingByClick();
                    }
                    AppSettings.Instance.IsTimeAdjustmentNotificationClick = false;
                    return;
                }

                if (AppSettings.Instance.TimeAdjustmentDialogShouldShow)
                {
                    ShowTimeAdjustmentDialog(true);
                    AppSettings.Instance.TimeAdjustmentDialogShouldShow = false;
                    return;
                }

                ShowTimeAdjustmentDialog(false);
            }
        }

        public void RemovePreviousPages(Action action = null)
        {
            // In demo mode nothing is removed and action is not called.
            if (mLibrary.RunningMode == CASIO_Lib.RunningMode.DEMO_MODE)
            {
                return;
            }

            Navigation.RemoveAllBackgroundPages(action);
        }

        private void BackToFirstPageForBtOffPopup()
        {
            // Demo mode is left without popping pages; the pop to the first page below replaces
            // them.
            EscapeDemoMode(false);

            // With any registered watch the first page is a HomePage, otherwise ModelSelectPage.
            // FindPageRev returns the match nearest the bottom of the stack.
            var pageType = mBLEManager.RegisteredWatches.Count > 0 ? typeof(HomePage) : typeof(ModelSelectPage);

            GshockAppPage page = FindPageRev(pageType);

            if (page == default(GshockAppPage))
            {
                GoToFirstPage();
            }
            else
            {
                // With only one page there is nothing to pop, so the page is refreshed and the
                // popup is shown in place.
                if (Navigation.CountPages == 1)
                {
                    if (page is HomePage)
                    {
                        var homePage = page as HomePage;
                        homePage.UpdateView();
                    }
                    ShowBluetoothOffPopupIfNeed();
                    return;
                }
                Navigation.PopTo(page, false, postPageAction: () => ShowBluetoothOffPopupIfNeed());
            }
        }

        public bool ExistsHomePage()
        {
            // Also false when navigation has been cleared by Dispose.
            return this.Navigation != null && this.FindHomePage() != null;
        }

        /// <summary>
        /// When connected, it uses the connecting watch. Otherwise it uses the registered entry for
        /// the last connected watch, or the first registered watch when that entry is gone. Expects
        /// LastConnectedWatch to be set and at least one registered watch to exist.
        /// </summary>
        private HomePage NewHomePage(bool isNewWatch)
        {
            if (mBLEManager.ConnectionState == ConnectionState.CONNECTED)
            {
                return HomePage.Create(mBLEManager.ConnectingWatch, isNewWatch);
            }
            else
            {
                var lastConnectedWatchIdentifier = mBLEManager.LastConnectedWatch.Identifier;
                var watch = mBLEManager.RegisteredWatches.Find(w => w.Identifier == lastConnectedWatchIdentifier);
                var targetWatch = watch == null ? mBLEManager.RegisteredWatches[0] : watch;

                return HomePage.Create(targetWatch, false);
            }
        }

        /// <summary>Find HomePage</summary>
        private HomePage FindHomePage()
        {
            // Searches from index 0 upward, so the HomePage nearest the bottom is returned.
            for (int i = 0; i < Navigation.CountPages; i++)
            {
                var checkPage = Navigation.PageAt(i);
                if (checkPage is HomePage) return checkPage as HomePage;
            }
            return null;
        }

        /// <summary>Find Page in current navigator List</summary>
        /// <param name="typeOfPage">Page type.</param>
        /// <returns>Page object. If not found then null</returns>
        public GshockAppPage FindPage(Type typeOfPage)
        {

            // Searches from the top of the stack down. The exact type or a subclass of typeOfPage
            // matches.
            for (int i = Navigation.CountPages - 1; i >= 0; i--)
            {
                var checkPage = Navigation.PageAt(i);
                if(checkPage.GetType().Equals(typeOfPage) || checkPage.GetType().GetTypeInfo().IsSubclassOf(typeOfPage))
                {
                    return checkPage as GshockAppPage;
                }
            }
            return null;
        }

        /// <summary>Find Page in current navigator List.Search from first page</summary>
        /// <param name="typeOfPage">Page type.</param>
        /// <returns>Page object. If not found then null</returns>
        public GshockAppPage FindPageRev(Type typeOfPage)
        {
            // Searches from index 0 upward, so the match nearest the bottom of the stack is
            // returned, whatever the method name suggests.
            for (int page = 0; page < Navigation.CountPages; page++)
            {
                var checkPage = Navigation.PageAt(page);
                bool isTypeEqual = checkPage.GetType().Equals(typeOfPage);
                bool isParentType = checkPage.GetType().GetTypeInfo().IsSubclassOf(typeOfPage);
                if (isTypeEqual || isParentType)
                {
                    return checkPage as GshockAppPage;
                }

            }
            return null;
        }


        /// <summary>
        /// mBeforeView records whether a background has been handed out. With isCreateView true a
        /// new image is always returned and recorded. With false a new image is returned only when
        /// none is recorded; otherwise null. For example, after CreateSplashBackgroundView clears
        /// it, the first false call returns an image and the second returns null.
        /// </summary>
        public static View CreateBackgroundView(Boolean isCreateView = false)
        {
            var theThemePath = App.Model?.AppTheme();
            View retView = null;
            retView = new CasioImage()
            {
                Source = "qx_md1_basic_bg",
                Aspect = Aspect.Fill
            };

            if (isCreateView)
            {
                mBeforeView = retView;
            }
            else
            {
                if (mBeforeView == null)
                {
                    mBeforeView = retView;
                }
                else
                {
                    retView = null;
                }
            }
            return retView;

        }

        /// <summary>
        /// Creates the splash background view.
        /// </summary>
        /// <returns>The splash background view.</returns>
        private static View CreateSplashBackgroundView()
        {
            mBeforeView = null;
            return new BoxView { BackgroundColor = Color.White };
        }

        /// <summary>
        /// Clears the recorded background, so the next CreateBackgroundView(false) returns a new
        /// image.
        /// </summary>
        public static View CreateHomeBackgroundView()
        {
            mBeforeView = null;
            return new BoxView { BackgroundColor = Color.Black };
        }

        /// <summary>
        /// Shows the default card.
        /// </summary>
        private void ShowDefaultCard()
        {
            var homePage = CurrentPage as HomePage;
            if (homePage != null)
            {
                homePage.ShowDefaultCard();
            }
        }

        /// <summary>
        /// Set through the NativeAppInterface property. The setter attaches the event handler and
        /// Dispose detaches it.
        /// </summary>
        private INativeAppInterface mNativeAppInterface;

        public INativeAppInterface NativeAppInterface
        {
            get
            {
                return mNativeAppInterface;
            }
            set
            {
                mNativeAppInterface = value;
                if (mNativeAppInterface != null)
                {
                    mNativeAppInterface.AppEventHandler += MNativeAppInterface_AppEventHandler;
                }
            }
        }

        /// <summary>
        /// The demo escape button is acted on only while navigation accepts user interaction, and
        /// then pops back out of the demo pages.
        /// </summary>
        private void MNativeAppInterface_AppEventHandler(NativeAppEvent eventId, EventArgs eventArgs)
        {
            if (eventId == NativeAppEvent.DemoEscapeButtonClick)
            {
                if (mNavigation.IsUserInteractionEnable)
                {
                    EscapeDemoMode();
                }
            }
        }

        public static readonly WatchConstants.WatchModel[] TARGET_WATCH_MODELS = new WatchConstants.WatchModel[]
                {
                     WatchConstants.WatchModel.QXMD1,
                     WatchConstants.WatchModel.QXN900,
                     WatchConstants.WatchModel.QXMD5 ,
                     WatchConstants.WatchModel.QXR500 ,
                     WatchConstants.WatchModel.QXR550,
                     WatchConstants.WatchModel.QXR510
                };

        public static readonly WatchConstants.WatchModel[] ENABLE_AIRDATA_MODELS = new WatchConstants.WatchModel[]
        {
            WatchConstants.WatchModel.QXMD1,
            WatchConstants.WatchModel.QXN900,
            WatchConstants.WatchModel.QXMD5 ,
            WatchConstants.WatchModel.QXR500 ,
            WatchConstants.WatchModel.QXR550,
            WatchConstants.WatchModel.QXR510
        };

        /// <summary>
        /// Does nothing if already in demo mode. The running mode is switched only from
        /// NORMAL_MODE. Reconnection is turned off and the escape button is shown. A FIRSTPAIRING
        /// connection is then replayed for the connecting watch, so the read chain for demo models
        /// ends by pushing the demo home page. Always returns true.
        /// </summary>
        public bool RequestDemoMode(CASIO_Lib.WatchConstants.WatchModel model)
        {
            if (mLibrary.RunningMode != RunningMode.DEMO_MODE)
            {
                if (mLibrary.RunningMode == RunningMode.NORMAL_MODE)
                {
                    mLibrary.SetRunningMode(RunningMode.DEMO_MODE, model);
                }

                CASIO_Lib.GTSManager.Instance.StartUpdate();

                SetReconnectionEnabled(false);

                NativeAppInterface?.HandleCommand(NativeAppCommand.StartDemoEscapeButton, null);

                OnConnectedToWatch(mBLEManager.ConnectingWatch, KindOfConnection.FIRSTPAIRING);
            }

            return true;
        }

        public void EscapeDemoMode(bool popPage = true)
        {
            // Runs for any mode other than NORMAL_MODE, but the running mode is reset only in
            // DEMO_MODE.
            if (mLibrary.RunningMode != RunningMode.NORMAL_MODE)
            {
                if (mLibrary.RunningMode == RunningMode.DEMO_MODE)
                {
                    mLibrary.ResetRunningMode();
                }

                if (popPage)
                {
                    int index = -1;

                    // Finds the topmost HomePage and targets the page just below it.
                    for (int i = Navigation.CountPages - 1; i >= 0; i--)
                    {
                        var page = Navigation.PageAt(i);
                        if (page is HomePage)
                        {
                            index = i - 1;
                            break;
                        }
                    }

                    // Pops only when that page is above index 0. For example, a HomePage at index
                    // 2 pops to index 1, while one at index 1 gives index 0 and only the extra
                    // page is closed.
                    if (index > 0)
                    {
                        var isForeground = Navigation.IsForeground;
                        Navigation.PopTo(Navigation.PageAt(index), isForeground, postPageAction: () => { DependencyService.Get<IDependencyUtils>().CloseExtraPage(); }, forcePop: true);
                    }
                    else
                    {
                        DependencyService.Get<IDependencyUtils>().CloseExtraPage();
                    }
                }

                // Reconnection is turned back on unless a model-select page is in the stack.
                var modelSelectPage = FindPageRev(typeof(ModelSelectPage)) as ModelSelectPage;
                if (modelSelectPage == null)
                {
                    SetReconnectionEnabled(true);
                }

                NativeAppInterface?.HandleCommand(NativeAppCommand.StopDemoEscapeButton, null);
            }
        }

        public Boolean IsDemoMode
        {
            get
            {
                return mLibrary.RunningMode == RunningMode.DEMO_MODE;
            }
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method and the evaluation of their arguments
        /// are removed in builds without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        internal void AssertDebug(Boolean cond, string message = null, Exception innerException = null)
        {
            if (!cond)
            {
                var stackInfo = "";
                if (Navigation != null)
                {
                    // The page stack and its history are attached as an inner exception, so a
                    // failed assertion shows the navigation state.
                    stackInfo = "PageStack: " + Navigation.DumpPageStack() + " * History: " + Navigation.DumpPageStackHistory();
                }

                Exception nested = new Exception(stackInfo, innerException);
                throw new Exception(message, nested);
            }
        }

        private static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// Static, so the record of the last handed-out background is shared by every AppModel
        /// instance and by the static background factories.
        /// </summary>
        private static View mBeforeView = null;

        /// <summary>
        /// One-shot delay timer: Start waits WaitTime milliseconds and then raises Handler unless
        /// Stop was called. Stop only suppresses the callback; the pending delay still runs.
        /// Calling Start again before an earlier delay ends sets the running flag again, so both
        /// delays fire.
        /// </summary>
        public class StoppableTimer
        {
            public int WaitTime { get; set; }

            private volatile bool mIsRunning;
            private volatile bool mBusy;

            public delegate void OnMesureTextHandler(StoppableTimer sender);

            public event OnMesureTextHandler Handler;

            protected virtual void OnTimerElapsed()
            {
                // mBusy stops a nested call while Handler is still running.
                if (mBusy) { return; }

                mBusy = true;
                if (Handler != null)
                {
                    Handler(this);
                }
                mBusy = false;

            }
            /// <summary>
            /// The wait is in milliseconds, as passed to Task.Delay; 60000 is one minute.
            /// </summary>
            public StoppableTimer(int aWaitTime)
            {
                WaitTime = aWaitTime;

            }

            /// <summary>
            /// Start the timer.
            /// </summary>
            public async void Start()
            {
                mBusy = false;
                mIsRunning = true;

                await Task.Delay(WaitTime);

                if (mIsRunning) OnTimerElapsed();
            }
            /// <summary>
            /// Stop the timer.
            /// </summary>
            public void Stop()
            {
                mIsRunning = false;
            }

            #region IDisposable Support
            private bool disposedValue = false; // 重複する呼び出しを検出するには

            /// <summary>
            /// Disposing only clears the running flag, which has the same effect as Stop.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        mIsRunning = false;
                    }
                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
            }
            #endregion

        }

        private void ShowFindMePopupNoWait()
        {
            ShowFindMePopup();
        }

        /// <summary>
        /// Set when OnAirDataUpdateAsked pushed its own ConnectingPage. A decline or a failed
        /// update then returns to the home page.
        /// </summary>
        private bool mIsCreateConnectedPage = false;
        /// <summary>
        /// True while a find-me popup started by the app is showing, so that only such a popup is
        /// hidden on a stop event.
        /// </summary>
        private bool mIsFindMePopup = false;

        private bool mIsDisposed = false;

        private bool mIsShouldReturnHomeFromTF = false;

        /// <summary>
        /// One-shot flag read by OnDisconnectedWatch, which closes the extra page and clears the
        /// flag.
        /// </summary>
        public bool IsShouldReturnHomeFromTF
        {
            get
            {
                return mIsShouldReturnHomeFromTF;
            }
            set
            {
                mIsShouldReturnHomeFromTF = value;
            }
        }

        public String AMapApiKey
        {
            get
            {
                // Returns the iOS string on iOS and the other string on every other platform.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return "YOUR_AMAP_IOS_API_KEY";
                }
                else
                {
                    return "YOUR_AMAP_ANDROID_API_KEY";
                }

            }
        }
    }
}
