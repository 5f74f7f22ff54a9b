/*
 * Builds a home card that shows the watch's schedule timer, five alarms, the time signal and the
 * timer. Each item is a row drawn behind the watch image, paired with a transparent tap target to
 * the right of the watch. When the card appears with a ConnectingWatch, it subscribes to response
 * events and reads the alarm characteristic. The alarm response triggers the timer read, and the
 * timer response fills in every row and unsubscribes. Taps open setting pages that receive the
 * cached data and a callback that stores edits back here.
 */
using System;
using System.Globalization;
using AdobeAnalytics;
using CasioEventLogger;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Every row is registered in Elements in the constructor and looked up again with FindElement
    /// in LayoutContents. A view must therefore be added here before layout can position it, and
    /// layout, animation and disposal all name the same fields.
    /// </summary>
    internal class HomeUtilityCardQXR510 : CardItem
    {
        // property
        static readonly CultureInfo CULTUREINFO_US = new CultureInfo("en-US");

        /// <summary>
        /// Durations handed to the CardItem base. InitTransitionAnimations also divides
        /// SWIPE_ANIM_DURATION by PageShowAnimDuration.
        /// </summary>
        private const uint SWIPE_ANIM_DURATION = 400;
        private const uint PAGE_SHOW_ANIM_DURATION = 300;
        private const uint PAGE_HIDE_ANIM_DURATION = 0;

        /// <summary>
        /// The two characteristics, read in sequence with alarm first and timer second. They also
        /// serve as case labels in ConnectingWatch_OnUpdatedResponse, which requires them to be
        /// constants.
        /// </summary>
        private const WatchConstants.GattTarget ALARM_TYPE = WatchConstants.GattTarget.ALARM;
        private const WatchConstants.GattTarget TIMER_TYPE = WatchConstants.GattTarget.TARGET_TIMER_SETTING;

        /// <summary>
        /// Progress of the read sequence. It is written only by SetDataRetrievalState, which also
        /// sets the rows' no-data look.
        /// </summary>
        private DataRetrievalState mDataRetrievalState = DataRetrievalState.NoData;
        /// <summary>
        /// The last alarm data read from the watch or returned by AlarmResultCallback. It is null
        /// until the first alarm read succeeds, and it is passed as it stands to the alarm pages
        /// and the time signal page.
        /// </summary>
        private WatchSettingForALMData mALMData;
        /// <summary>
        /// Per-slot infos taken from mALMData with GetAlarmInfo(1U) to GetAlarmInfo(5U), and
        /// refreshed together wherever mALMData is replaced. mAlarmInfo1 also supplies the time
        /// signal row's text.
        /// </summary>
        private AlarmInfo mAlarmInfo1;
        private AlarmInfo mAlarmInfo2;
        private AlarmInfo mAlarmInfo3;
        private AlarmInfo mAlarmInfo4;
        private AlarmInfo mAlarmInfo5;
        /// <summary>
        /// Timer data from the second read or from TimerResultCallback. While it is null,
        /// UpdateTimerDescription leaves the timer row text unchanged.
        /// </summary>
        private WatchSettingForTMRData mTMRData;

        private ScheduleTimerView mScheduleView;
        /// <summary>
        /// Queried on every appearance and on every response, so each step acts on whichever watch
        /// the provider returns at that moment.
        /// </summary>
        private readonly IWatchProvider mWatchProvider;

        /// <summary>
        /// Each row pairs an InfoView drawn behind the watch with a transparent
        /// CasioCompoundControl that takes the taps, because InfoView sets InputTransparent.
        /// </summary>
        private CasioCompoundControl mScheduleButton;

        private InfoView mAlarmInfoView1; // 1
        private CasioCompoundControl mAlarmButton1;

        private InfoView mAlarmInfoView2; // 2
        private CasioCompoundControl mAlarmButton2;

        private InfoView mAlarmInfoView3; // 3
        private CasioCompoundControl mAlarmButton3;

        private InfoView mAlarmInfoView4; // 4
        private CasioCompoundControl mAlarmButton4;

        private InfoView mAlarmInfoView5; // 5
        private CasioCompoundControl mAlarmButton5;

        private InfoView mTimeSignalInfoView;
        private CasioCompoundControl mTimeSignalButton;

        private InfoView mTimerInfoView;
        private CasioCompoundControl mTimerButton;

        // constructor
        public HomeUtilityCardQXR510(IWatchProvider watchProvider)
        {
            // The durations go to the base card first. The rows are then added in top-to-bottom
            // order, each display view followed by its button.
            mWatchProvider = watchProvider;
            TabTitle = Resx.AppResources.utility_a;
            SwipeAnimDuration = SWIPE_ANIM_DURATION;
            PageShowAnimDuration = PAGE_SHOW_ANIM_DURATION;
            PageHideAnimDuration = PAGE_HIDE_ANIM_DURATION;

            mScheduleView = new ScheduleTimerView()
            {
                CaptionAutomationId = "ATLabel_ScheduleTimer"
            };
            // Only the row view is marked IsBehindWatch. LayoutContents places the matching button
            // element to the right of the watch bounds instead.
            Elements.Add(new CardItemElement()
            {
                View = mScheduleView,
                IsBehindWatch = true
            });
            mScheduleButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_ScheduleTimer",
                BackgroundColor = Color.Transparent
            };
            // Subscribed here and removed in DisposeItem. Every alarm, signal and timer button
            // below follows the same pairing, so a new button needs both halves.
            mScheduleButton.Clicked += ScheduleView_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mScheduleButton
            });

            // DisplayMode comes last in the initializer and runs after the constructor has created
            // mCaption and mDescription, so its setter can apply the alarm fonts.
            mAlarmInfoView1 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm1",
                ValueAutomationId = "ATLabel_AlarmDescription1",
                CaptionText = Resx.AppResources.alarm_1,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoView1,
                IsBehindWatch = true
            });
            mAlarmButton1 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm1",
                BackgroundColor = Color.Transparent,
            };
            mAlarmButton1.Clicked += MAlarmInfoView_Clicked1;
            Elements.Add(new CardItemElement()
            {
                View = mAlarmButton1
            });

            mAlarmInfoView2 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm2",
                ValueAutomationId = "ATLabel_AlarmDescription2",
                CaptionText = Resx.AppResources.alarm_2,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoView2,
                IsBehindWatch = true
            });
            mAlarmButton2 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm2",
                BackgroundColor = Color.Transparent,
            };
            mAlarmButton2.Clicked += MAlarmInfoView_Clicked2;
            Elements.Add(new CardItemElement()
            {
                View = mAlarmButton2
            });

            mAlarmInfoView3 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm3",
                ValueAutomationId = "ATLabel_AlarmDescription3",
                CaptionText = Resx.AppResources.alarm_3,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoView3,
                IsBehindWatch = true
            });
            mAlarmButton3 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm3",
                BackgroundColor = Color.Transparent,
            };
            mAlarmButton3.Clicked += MAlarmInfoView_Clicked3;
            Elements.Add(new CardItemElement()
            {
                View = mAlarmButton3
            });

            mAlarmInfoView4 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm4",
                ValueAutomationId = "ATLabel_AlarmDescription4",
                CaptionText = Resx.AppResources.alarm_4,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoView4,
                IsBehindWatch = true
            });
            mAlarmButton4 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm4",
                BackgroundColor = Color.Transparent,
            };
            mAlarmButton4.Clicked += MAlarmInfoView_Clicked4;
            Elements.Add(new CardItemElement()
            {
                View = mAlarmButton4
            });

            mAlarmInfoView5 = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Alarm5",
                ValueAutomationId = "ATLabel_AlarmDescription5",
                CaptionText = Resx.AppResources.alarm_5,
                DisplayMode = InfoView.EDisplayMode.Alarm
            };
            Elements.Add(new CardItemElement()
            {
                View = mAlarmInfoView5,
                IsBehindWatch = true
            });
            mAlarmButton5 = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Alarm5",
                BackgroundColor = Color.Transparent,
            };
            mAlarmButton5.Clicked += MAlarmInfoView_Clicked5;
            Elements.Add(new CardItemElement()
            {
                View = mAlarmButton5
            });

            // Signal mode switches the caption to HIRA_KAKU_PRO_N_W6 at size 13. The value label
            // keeps the size 17 used by alarm rows.
            mTimeSignalInfoView = new InfoView()
            {
                CaptionAutomationId = "ATLabel_TimeSignal",
                ValueAutomationId = "ATLabel_TimeSignalDescription",
                CaptionText = Resx.AppResources.signal,
                DisplayMode = InfoView.EDisplayMode.Signal
            };
            Elements.Add(new CardItemElement()
            {
                View = mTimeSignalInfoView,
                IsBehindWatch = true
            });
            mTimeSignalButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_TimeSignal",
                BackgroundColor = Color.Transparent
            };
            mTimeSignalButton.Clicked += MTimeSignalView_Clicked;
            // This button sets IsBehindWatch to false explicitly. The other buttons leave the
            // property unset.
            Elements.Add(new CardItemElement()
            {
                View = mTimeSignalButton,
                IsBehindWatch = false
            });

            // Timer mode uses a smaller value font and a wider chevron margin, which leaves room
            // for the longer h:mm'ss text.
            mTimerInfoView = new InfoView()
            {
                CaptionAutomationId = "ATLabel_Timer",
                ValueAutomationId = "ATLabel_TimerDescription",
                CaptionText = Resx.AppResources.timer_b,
                DisplayMode = InfoView.EDisplayMode.Timer
            };
            Elements.Add(new CardItemElement()
            {
                View = mTimerInfoView,
                IsBehindWatch = true
            });
            mTimerButton = new CasioCompoundControl()
            {
                AutomationId = "ATButton_Timer",
                BackgroundColor = Color.Transparent
            };
            mTimerButton.Clicked += MTimerInfoView_Clicked;
            Elements.Add(new CardItemElement()
            {
                View = mTimerButton
            });
        }

        /// <summary>
        /// Opens the schedule timer settings page on top of a background view. Unlike the other
        /// rows, it passes no cached data and no callback.
        /// </summary>
        void ScheduleView_Clicked(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.TrackState(AdobeTrackState.HOME_UTILITY_SCHEDULETIMER);
            SettingsScheduleTimerPageQXR500 scheduleTimerPage = new SettingsScheduleTimerPageQXR500();

            CardNavigation.Owner.Navigation.Push(scheduleTimerPage, AppModel.CreateBackgroundView());
        }

        /// <summary>
        /// Tracks the tap, then opens the alarm page for slot 1 with the cached mALMData and
        /// AlarmResultCallback. The four handlers below differ only in the slot number and the
        /// title. If the alarm read has not finished, mALMData is still null or holds the previous
        /// read.
        /// </summary>
        void MAlarmInfoView_Clicked1(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionStartAlarmSeting(1);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 1U, AlarmResultCallback, Resx.AppResources.alarm_1);
            CardNavigation.Owner.Navigation.Push(page);
        }
        void MAlarmInfoView_Clicked2(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionStartAlarmSeting(2);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 2U, AlarmResultCallback, Resx.AppResources.alarm_2);
            CardNavigation.Owner.Navigation.Push(page);
        }
        void MAlarmInfoView_Clicked3(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionStartAlarmSeting(3);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 3U, AlarmResultCallback, Resx.AppResources.alarm_3);
            CardNavigation.Owner.Navigation.Push(page);
        }
        void MAlarmInfoView_Clicked4(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionStartAlarmSeting(4);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 4U, AlarmResultCallback, Resx.AppResources.alarm_4);
            CardNavigation.Owner.Navigation.Push(page);
        }
        void MAlarmInfoView_Clicked5(object sender, EventArgs e)
        {
            AdobeMobileAnalytics.Instance.ActionStartAlarmSeting(5);
            UtilityAlarmPage page = new UtilityAlarmPage(mALMData, 5U, AlarmResultCallback, Resx.AppResources.alarm_5);
            CardNavigation.Owner.Navigation.Push(page);
        }
        /// <summary>
        /// The time signal page edits the same alarm data as the alarm pages, so it also reports
        /// back through AlarmResultCallback.
        /// </summary>
        void MTimeSignalView_Clicked(object sender, EventArgs e)
        {
            UtilityTimeSignalPage page = new UtilityTimeSignalPage(mALMData, AlarmResultCallback);
            CardNavigation.Owner.Navigation.Push(page);
        }

        /// <summary>
        /// Passes mTMRData, which is null before the first timer read, and receives edits through
        /// TimerResultCallback.
        /// </summary>
        void MTimerInfoView_Clicked(object sender, EventArgs e)
        {
            UtilityTimerHMSPage page = new UtilityTimerHMSPage(mTMRData, TimerResultCallback);
            CardNavigation.Owner.Navigation.Push(page);
        }
        // from CardItem class
        public override void LayoutContents(double parentWidth, double parentHeight)
        {
            base.LayoutContents(parentWidth, parentHeight);
            // aScreenCenter is the midpoint of the band between a top strip (the status bar plus
            // 41) and the tab bar at the bottom of the contents area.
            double aScreenCenter = CasioViewConstants.STATUS_BAR_HEIGHT + 41 + (App.Model.Navigation.ContentsArea.Height - (CasioViewConstants.STATUS_BAR_HEIGHT + 41) - CardNavigationControl.TAB_HEIGHT) / 2;
            // set bounds for watch
            double watchWidth = CardNavigation.WatchView.BODY_WIDTH;
            double watchHeight = CardNavigation.WatchView.BODY_HEIGHT;
            // The watch centre sits at 11% of the width, for example 41.25 for a width of 375.
            // WatchBounds is that centre minus half the body size in each direction.
            double watchXPos = parentWidth * 0.11;

            double watchYPos = aScreenCenter;
            WatchBounds = new Rectangle(watchXPos - (watchWidth / 2), watchYPos - (watchHeight / 2), watchWidth, watchHeight);

            // The stack has eight 45-high rows with gaps of 6, 1, 1, 1, 1, 1 and 6, so it spans 8
            // × 45 + 17 = 377. Starting 188.5 above the watch centre puts the middle of the stack
            // on that centre.
            double y = watchYPos - 188.5;

            FindElement(mScheduleView).Bounds = new Rectangle(0, y, parentWidth, 45);
            // The row gets the same width and height as its element bounds, because it positions
            // its children from these arguments rather than from its own size.
            mScheduleView.LayoutContent(parentWidth, 45);
            // Buttons run from the watch's right edge to the card's right edge, so they do not
            // cover the watch image.
            Rectangle scheduleButtonBound = new Rectangle(WatchBounds.Right, y, parentWidth - WatchBounds.Right, 45);
            FindElement(mScheduleButton).Bounds = scheduleButtonBound;

            // Each y step and the matching button Offset use the same amount: 51 after a gap of 6
            // and 46 after a gap of 1. This keeps every button level with its row, and changing
            // one without the other misaligns them.
            y += 45 + 6;
            FindElement(mAlarmInfoView1).Bounds = new Rectangle(0, y, parentWidth, 45);
            mAlarmInfoView1.LayoutContent(parentWidth, 45);
            // Offset yields a rectangle moved down by 51, which is the 45-high row plus the 6 gap.
            Rectangle alarmButton1Bound = scheduleButtonBound.Offset(0, 51);
            FindElement(mAlarmButton1).Bounds = alarmButton1Bound;

            y += 45 + 1;
            FindElement(mAlarmInfoView2).Bounds = new Rectangle(0, y, parentWidth, 45);
            mAlarmInfoView2.LayoutContent(parentWidth, 45);
            Rectangle alarmButton2Bound = alarmButton1Bound.Offset(0, 46);
            FindElement(mAlarmButton2).Bounds = alarmButton2Bound;

            y += 45 + 1;
            FindElement(mAlarmInfoView3).Bounds = new Rectangle(0, y, parentWidth, 45);
            mAlarmInfoView3.LayoutContent(parentWidth, 45);
            Rectangle alarmButton3Bound = alarmButton2Bound.Offset(0, 46);
            FindElement(mAlarmButton3).Bounds = alarmButton3Bound;

            y += 45 + 1;
            FindElement(mAlarmInfoView4).Bounds = new Rectangle(0, y, parentWidth, 45);
            mAlarmInfoView4.LayoutContent(parentWidth, 45);
            Rectangle alarmButton4Bound = alarmButton3Bound.Offset(0, 46);
            FindElement(mAlarmButton4).Bounds = alarmButton4Bound;

            y += 45 + 1;
            FindElement(mAlarmInfoView5).Bounds = new Rectangle(0, y, parentWidth, 45);
            mAlarmInfoView5.LayoutContent(parentWidth, 45);
            Rectangle alarmButton5Bound = alarmButton4Bound.Offset(0, 46);
            FindElement(mAlarmButton5).Bounds = alarmButton5Bound;

            y += 45 + 1;
            FindElement(mTimeSignalInfoView).Bounds = new Rectangle(0, y, parentWidth, 45);
            mTimeSignalInfoView.LayoutContent(parentWidth, 45);
            Rectangle timeSignalButtonBound = alarmButton5Bound.Offset(0, 46);
            FindElement(mTimeSignalButton).Bounds = timeSignalButtonBound;
            // The 6 gap before the timer row mirrors the gap after the schedule row. The timer
            // button's offset of 51 below must change with it.
            y += 45 + 6;
            FindElement(mTimerInfoView).Bounds = new Rectangle(0, y, parentWidth, 45);
            mTimerInfoView.LayoutContent(parentWidth, 45);
            Rectangle timerButtonBound = timeSignalButtonBound.Offset(0, 51);
            FindElement(mTimerButton).Bounds = timerButtonBound;
        }

        /// <summary>
        /// Runs on every appearance. A ConnectingWatch enables all buttons and restarts the read
        /// sequence; any other watch disables the buttons and shows every row as having no data.
        /// </summary>
        public override void OnAppearingStarted(bool isPageTransition = false)
        {
            base.OnAppearingStarted(isPageTransition);
            // The watch image is switched to the utility menu mode here only when the appearance
            // is a page transition.
            if (isPageTransition)
            {
                CardNavigation.WatchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
            IWatch watch = mWatchProvider.GetWatch();
            if (watch is ConnectingWatch)
            {
                // Buttons are enabled before any data arrives, so a tap can open a page while the
                // reads are still running.
                mScheduleView.IsEnable = true;
                mScheduleButton.IsEnabled = true;
                mAlarmButton1.IsEnabled = true;
                mAlarmButton2.IsEnabled = true;
                mAlarmButton3.IsEnabled = true;
                mAlarmButton4.IsEnabled = true;
                mAlarmButton5.IsEnabled = true;
                mTimeSignalButton.IsEnabled = true;
                mTimerButton.IsEnabled = true;
                // read alarm setting
                SetDataRetrievalState(DataRetrievalState.NoData);
                ConnectingWatch connectingWatch = watch as ConnectingWatch;
                // The handler is added on every appearance. It removes itself after the timer read,
                // an unexpected target or a failed alarm or timer read.
                connectingWatch.OnUpdatedResponse += ConnectingWatch_OnUpdatedResponse;
                // The response to this alarm read arrives in ConnectingWatch_OnUpdatedResponse,
                // and that handler issues the timer read. Rows stay dimmed from the NoData state
                // set above until the timer response.
                connectingWatch.ReadCharacteristic(ALARM_TYPE, -1);
            }
            else
            {
                // The schedule row dims through IsEnable, while the other rows dim through
                // IsNoData. The buttons are disabled so that no settings page opens without a
                // connection.
                mScheduleView.IsEnable = false;
                mAlarmInfoView1.IsNoData = true;
                mAlarmInfoView2.IsNoData = true;
                mAlarmInfoView3.IsNoData = true;
                mAlarmInfoView4.IsNoData = true;
                mAlarmInfoView5.IsNoData = true;
                mTimeSignalInfoView.IsNoData = true;
                mTimerInfoView.IsNoData = true;
                mScheduleButton.IsEnabled = false;
                mAlarmButton1.IsEnabled = false;
                mAlarmButton2.IsEnabled = false;
                mAlarmButton3.IsEnabled = false;
                mAlarmButton4.IsEnabled = false;
                mAlarmButton5.IsEnabled = false;
                mTimeSignalButton.IsEnabled = false;
                mTimerButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Records the new state and sets the rows' look. NoData and Error dim every row, and
        /// TimerRead clears no-data and writes the alarm, signal and timer texts. AlarmRead only
        /// records the state, so the rows stay dimmed between the two reads.
        /// </summary>
        private void SetDataRetrievalState(DataRetrievalState state)
        {
            // DisposeItem nulls these views. A response that arrives after disposal returns here
            // and leaves the state field unchanged; mScheduleView is not part of this check.
            if (mAlarmInfoView1 == null ||
                mAlarmInfoView2 == null ||
                mAlarmInfoView3 == null ||
                mAlarmInfoView4 == null ||
                mAlarmInfoView5 == null ||
                mTimeSignalInfoView == null ||
                mTimerInfoView == null)
            {
                Log.Debug("", "HomeUtilityCardQXR510.SetDataRetrievalState() : null exists");
                return;
            }

            mDataRetrievalState = state;
            switch (mDataRetrievalState)
            {
                case DataRetrievalState.NoData:
                    mAlarmInfoView1.IsNoData = true;
                    mAlarmInfoView2.IsNoData = true;
                    mAlarmInfoView3.IsNoData = true;
                    mAlarmInfoView4.IsNoData = true;
                    mAlarmInfoView5.IsNoData = true;
                    mTimeSignalInfoView.IsNoData = true;
                    mTimerInfoView.IsNoData = true;
                    break;
                case DataRetrievalState.TimerRead:
                    mAlarmInfoView1.IsNoData = false;
                    mAlarmInfoView2.IsNoData = false;
                    mAlarmInfoView3.IsNoData = false;
                    mAlarmInfoView4.IsNoData = false;
                    mAlarmInfoView5.IsNoData = false;
                    mTimeSignalInfoView.IsNoData = false;
                    mTimerInfoView.IsNoData = false;
                    // UpdateAlarmDescription dereferences mAlarmInfo1 to mAlarmInfo5, so TimerRead
                    // must only be set after an alarm read or AlarmResultCallback has filled them.
                    UpdateAlarmDescription();
                    UpdateTimerDescription();
                    break;
                case DataRetrievalState.AlarmRead:
                    break;
                case DataRetrievalState.Error:
                default:
                    mAlarmInfoView1.IsNoData = true;
                    mAlarmInfoView2.IsNoData = true;
                    mAlarmInfoView3.IsNoData = true;
                    mAlarmInfoView4.IsNoData = true;
                    mAlarmInfoView5.IsNoData = true;
                    mTimeSignalInfoView.IsNoData = true;
                    mTimerInfoView.IsNoData = true;
                    break;
            }
        }

        /// <summary>
        /// Handles each response while subscribed. A CONNECTION_PARAMETER response is ignored and
        /// keeps the handler attached, and an alarm response parses the data and requests the timer
        /// read. A timer response parses the data, updates the rows and detaches, and any other
        /// successful target sets Error and detaches.
        /// </summary>
        void ConnectingWatch_OnUpdatedResponse(object sender, UpdatedResponseEventArgs e)
        {
            // The watch is fetched again rather than taken from sender. If the provider no longer
            // returns a ConnectingWatch, no further read is issued and the handler cannot detach
            // itself here.
            ConnectingWatch connectingWatch = mWatchProvider.GetWatch() as ConnectingWatch;
            // A response that is not OK changes no state and issues no further read. A failed
            // alarm or timer read ends the sequence, so the handler detaches.
            if (e.Result == WatchConstants.GattResult.Success)
            {
                switch (e.Target)
                {
                    case WatchConstants.GattTarget.TARGET_CONNECTION_PARAMETER:
                        break;
                    case ALARM_TYPE:
                        {
                            // The raw response value is parsed into alarm data, and all five slot
                            // infos are refreshed from it before the timer read is requested.
                            mALMData = new WatchSettingForALMData(e.Value);
                            mAlarmInfo1 = mALMData.GetAlarmInfo(1U);
                            mAlarmInfo2 = mALMData.GetAlarmInfo(2U);
                            mAlarmInfo3 = mALMData.GetAlarmInfo(3U);
                            mAlarmInfo4 = mALMData.GetAlarmInfo(4U);
                            mAlarmInfo5 = mALMData.GetAlarmInfo(5U);

                            if(connectingWatch != null)
                            {
                                // The timer read is issued before the state is set to AlarmRead.
                                // AlarmRead changes no view, so the rows remain dimmed until the
                                // timer response.
                                connectingWatch.ReadCharacteristic(TIMER_TYPE, -1);
                                SetDataRetrievalState(DataRetrievalState.AlarmRead);
                            }
                            else
                            {
                                // Without a ConnectingWatch the timer read cannot be issued, so
                                // the sequence stops here with every row dimmed.
                                SetDataRetrievalState(DataRetrievalState.Error);
                            }
                        }
                        break;
                    case TIMER_TYPE:
                        {
                            // mTMRData must be assigned before SetDataRetrievalState, so that
                            // UpdateTimerDescription sees the new data.
                            mTMRData = new WatchSettingForTMRData(e.Value);
                            SetDataRetrievalState(DataRetrievalState.TimerRead);

                            if (connectingWatch != null)
                            {
                                // Detaching ends the sequence. The next appearance subscribes
                                // again and restarts from the alarm read.
                                connectingWatch.OnUpdatedResponse -= ConnectingWatch_OnUpdatedResponse;
                            }
                        }
                        break;
                    default:
                        {
                            // A successful response for any other target dims every row.
                            SetDataRetrievalState(DataRetrievalState.Error);
                            if (connectingWatch != null)
                            {
                                connectingWatch.OnUpdatedResponse -= ConnectingWatch_OnUpdatedResponse;
                            }
                        }
                        break;
                }
            }
            else if (connectingWatch != null && (e.Target == ALARM_TYPE || e.Target == TIMER_TYPE))
            {
                connectingWatch.OnUpdatedResponse -= ConnectingWatch_OnUpdatedResponse;
            }
        }

        /// <summary>
        /// Called by the alarm and time signal pages with edited data. It replaces the cached data
        /// and the five slot infos but writes no view text, so the rows show the new values only
        /// when SetDataRetrievalState(TimerRead) runs again. A null argument fails at the first
        /// GetAlarmInfo call.
        /// </summary>
        internal void AlarmResultCallback(WatchSettingForALMData alarmData)
        {
            mALMData = alarmData;
            mAlarmInfo1 = mALMData.GetAlarmInfo(1U);
            mAlarmInfo2 = mALMData.GetAlarmInfo(2U);
            mAlarmInfo3 = mALMData.GetAlarmInfo(3U);
            mAlarmInfo4 = mALMData.GetAlarmInfo(4U);
            mAlarmInfo5 = mALMData.GetAlarmInfo(5U);
        }

        /// <summary>
        /// An alarm row shows the off text when its condition is OFF, and otherwise its hour and
        /// minute: 6 and 5 give 6:05. The time signal row takes the Signal flag from slot 1 only.
        /// LayoutDescription follows each text change because the value's x position depends on the
        /// measured text width.
        /// </summary>
        void UpdateAlarmDescription()
        {
            mAlarmInfoView1.ValueText = mAlarmInfo1.AlarmCondition == AlarmCondition.OFF ? Resx.AppResources.off_a : CreateTimeString(mAlarmInfo1.Hour, mAlarmInfo1.Minute);
            mAlarmInfoView1.LayoutDescription(mAlarmInfoView1.Width, mAlarmInfoView1.Height);
            mAlarmInfoView2.ValueText = mAlarmInfo2.AlarmCondition == AlarmCondition.OFF ? Resx.AppResources.off_a : CreateTimeString(mAlarmInfo2.Hour, mAlarmInfo2.Minute);
            mAlarmInfoView2.LayoutDescription(mAlarmInfoView2.Width, mAlarmInfoView2.Height);
            mAlarmInfoView3.ValueText = mAlarmInfo3.AlarmCondition == AlarmCondition.OFF ? Resx.AppResources.off_a : CreateTimeString(mAlarmInfo3.Hour, mAlarmInfo3.Minute);
            mAlarmInfoView3.LayoutDescription(mAlarmInfoView3.Width, mAlarmInfoView3.Height);
            mAlarmInfoView4.ValueText = mAlarmInfo4.AlarmCondition == AlarmCondition.OFF ? Resx.AppResources.off_a : CreateTimeString(mAlarmInfo4.Hour, mAlarmInfo4.Minute);
            mAlarmInfoView4.LayoutDescription(mAlarmInfoView4.Width, mAlarmInfoView4.Height);
            mAlarmInfoView5.ValueText = mAlarmInfo5.AlarmCondition == AlarmCondition.OFF ? Resx.AppResources.off_a : CreateTimeString(mAlarmInfo5.Hour, mAlarmInfo5.Minute);
            mAlarmInfoView5.LayoutDescription(mAlarmInfoView5.Width, mAlarmInfoView5.Height);
            mTimeSignalInfoView.ValueText = mAlarmInfo1.Signal ? Resx.AppResources.on_a : Resx.AppResources.off_a;
            mTimeSignalInfoView.LayoutDescription(mTimeSignalInfoView.Width, mTimeSignalInfoView.Height);
        }

        /// <summary>
        /// Stores the edited timer data only. The timer row text is rewritten at the next
        /// TimerRead, which happens on a later appearance.
        /// </summary>
        internal void TimerResultCallback(WatchSettingForTMRData timerData)
        {
            mTMRData = timerData;
        }

        void UpdateTimerDescription()
        {
            if (mTMRData != null)
            {
                // The timer is formatted as h:mm'ss, so 0, 5 and 0 give 0:05'00.
                mTimerInfoView.ValueText = CreateTimeString(mTMRData.Hour, mTMRData.Minute, mTMRData.Second);
                mTimerInfoView.LayoutDescription(mTimerInfoView.Width, mTimerInfoView.Height);
            }
        }

        /// <summary>
        /// "#0" prints the hour unpadded but with at least one digit, and "00" pads the minute: 0
        /// and 7 give 0:07, 12 and 30 give 12:30.
        /// </summary>
        string CreateTimeString(uint aHour, uint aMin)
        {
            return string.Format(CULTUREINFO_US, "{0:#0}:{1:00}", aHour, aMin);
        }

        /// <summary>
        /// The timer format adds a quote before the padded seconds: 1, 2 and 3 give 1:02'03.
        /// </summary>
        string CreateTimeString(uint aHour, uint aMin, uint aSec)
        {
            return string.Format(CULTUREINFO_US, "{0:#0}:{1:00}\'{2:00}", aHour, aMin, aSec);
        }

        /// <summary>
        /// Drops the row views, then unhooks the click handlers before nulling the buttons, because
        /// unhooking dereferences them. The base cleanup runs last. Afterwards
        /// SetDataRetrievalState returns early, since the views are null.
        /// </summary>
        protected override void DisposeItem()
        {
            mScheduleView = null;

            mAlarmInfoView1 = null;
            mAlarmInfoView2 = null;
            mAlarmInfoView3 = null;
            mAlarmInfoView4 = null;
            mAlarmInfoView5 = null;
            mTimeSignalInfoView = null;
            mTimerInfoView = null;

            // Remove event listeners
            mScheduleButton.Clicked -= ScheduleView_Clicked;
            mAlarmButton1.Clicked -= MAlarmInfoView_Clicked1;
            mAlarmButton2.Clicked -= MAlarmInfoView_Clicked2;
            mAlarmButton3.Clicked -= MAlarmInfoView_Clicked3;
            mAlarmButton4.Clicked -= MAlarmInfoView_Clicked4;
            mAlarmButton5.Clicked -= MAlarmInfoView_Clicked5;
            mTimeSignalButton.Clicked -= MTimeSignalView_Clicked;
            mTimerButton.Clicked -= MTimerInfoView_Clicked;

            mScheduleButton = null;
            mAlarmButton1 = null;
            mAlarmButton2 = null;
            mAlarmButton3 = null;
            mAlarmButton4 = null;
            mAlarmButton5 = null;
            mTimeSignalButton = null;
            mTimerButton = null;

            base.DisposeItem();
        }

        /// <summary>
        /// On appear, each row is reset to fade 0, two card animations are queued, and the watch is
        /// prepared for the utility menu mode. On disappear, the row containers are only set to
        /// opacity 0.
        /// </summary>
        public override void InitTransitionAnimations(bool willAppear, bool aAnimate)
        {
            base.InitTransitionAnimations(willAppear, aAnimate);

            InfoView[] infoViews = new InfoView[] {
                mAlarmInfoView1, mAlarmInfoView2, mAlarmInfoView3, mAlarmInfoView4,
                mAlarmInfoView5, mTimeSignalInfoView, mTimerInfoView,
            };
            // infoViews lists the same seven rows as OnTransitionAnimationFinished; the schedule
            // row is handled separately in both places.
            var watchView = CardNavigation.WatchView;
            if (willAppear)
            {
                mScheduleView.SetFadeAnimation(0);
                foreach (var view in infoViews)
                {
                    view.SetFadeAnimation(0);
                    // The InfoView containers stay at opacity 0 while the animation runs, because
                    // the delegate only calls SetFadeAnimation. OnTransitionAnimationFinished sets
                    // them back to 1.
                    view.Opacity = 0;
                }
                // The cast forces floating-point division: 400 / 300 gives about 1.33 rather than
                // the integer 1.
                CardAnimation anim = new CardAnimation(0, (double)SWIPE_ANIM_DURATION / PageShowAnimDuration, delegate (double o)
                {
                    mScheduleView.SetFadeAnimation(o);
                    foreach (var view in infoViews)
                    {
                        view.SetFadeAnimation(o);
                    }
                });
                AddPageCardAnimation(anim);
                // Prepare4Transition is called before the watch fade is queued, with the same mode
                // that the fade and OnTransitionAnimationFinished use.
                watchView.Prepare4Transition(WatchView.WatchMode.CasioMenu_UtilityTop);
                CardAnimation watchAnim = new CardAnimation(0, 1, delegate (double p)
                {
                    watchView.FadeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop, p);
                });
                AddPageCardAnimation(watchAnim);
            }
            else
            {
                mScheduleView.Opacity = 0;
                foreach (var view in infoViews)
                {
                    view.Opacity = 0;
                }
            }
        }

        /// <summary>
        /// Sets every row and the watch to full opacity and switches the watch to its final mode.
        /// The card ends fully shown whatever value the fade animation last reached.
        /// </summary>
        public override void OnTransitionAnimationFinished(bool willAppear)
        {
            base.OnTransitionAnimationFinished(willAppear);
            if (willAppear)
            {
                InfoView[] infoViews = new InfoView[] {
                    mAlarmInfoView1, mAlarmInfoView2, mAlarmInfoView3, mAlarmInfoView4,
                    mAlarmInfoView5, mTimeSignalInfoView, mTimerInfoView,
                };

                foreach(var view in infoViews)
                {
                    view.Opacity = 1;
                    view.SetFadeAnimation(1);
                }
                mScheduleView.Opacity = 1;
                mScheduleView.SetFadeAnimation(1);
                var watchView = CardNavigation.WatchView;
                watchView.Opacity = 1;
                watchView.ChangeCasioMenuMode(WatchView.WatchMode.CasioMenu_UtilityTop);
            }
        }

        /// <summary>
        /// A single row: gradient background, right-aligned caption, chevron, right-aligned value
        /// and a no-data icon. It takes no input, because the card's separate button handles taps.
        /// IsNoData and SetFadeAnimation decide which parts are visible.
        /// </summary>
        private class InfoView : AbsoluteLayout
        {
            internal enum EDisplayMode
            {
                Alarm,
                Signal,
                Timer
            }
            /// <summary>
            /// Horizontal layout constants, in the same units as the card bounds. Each position is
            /// measured leftward from the right edge less RIGHT_MARGIN.
            /// </summary>
            private const double BUTTON_WIDTH = 128;
            private const double RIGHT_MARGIN = 15;
            private const double CHEVRON_MARGIN = 50;
            private const double CHEVRON_MARGIN_TIMER = 68;
            private const double CHEVRON_WIDTH = 10;
            private const double CHEVRON_HEIGHT = 15;
            private const double NODATA_WIDTH = 20;
            private const double NODATA_HEIGHT = 3;

            /// <summary>
            /// The factor applied to the caption and chevron opacity while a row has no data.
            /// </summary>
            private const double DIMMED_OPACITY = 0.3;

            private EDisplayMode mDisplaymode;
            /// <summary>
            /// The setter changes fonts only on labels that already exist, so it has effect only
            /// after construction, as in the card's initializers. Signal takes a different caption
            /// font at 13, and Timer a smaller value font of 15.
            /// </summary>
            internal EDisplayMode DisplayMode
            {
                get
                {
                    return mDisplaymode;
                }
                set
                {
                    mDisplaymode = value;
                    if(mCaption != null)
                    {
                        if(mDisplaymode == EDisplayMode.Signal)
                        {
                            mCaption.DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6;
                            mCaption.FontSize = 13;
                        }
                        else
                        {
                            mCaption.DesignFont = CasioLabel.HELVETICA_NEUE_BOLD;
                            mCaption.FontSize = 14;
                        }
                        Log.Debug("", "InfoView.DisplayMode({0}) : mCaption.FontSiz={1}", mDisplaymode, mCaption.FontSize);
                    }
                    if (mDescription != null)
                    {
                        if (mDisplaymode == EDisplayMode.Timer)
                        {
                            mDescription.FontSize = 15;
                        }
                        else
                        {
                            mDescription.FontSize = 17;
                        }
                        Log.Debug("", "InfoView.DisplayMode({0}) : mDescription.FontSiz={1}", mDisplaymode, mDescription.FontSize);
                    }
                }
            }
            /// <summary>
            /// These pass-through properties rely on the labels created in the constructor and fail
            /// if used before it finishes.
            /// </summary>
            internal string CaptionAutomationId
            {
                get
                {
                    return mCaption.AutomationId;
                }
                set
                {
                    mCaption.AutomationId = value;
                }
            }
            internal string CaptionFont
            {
                get
                {
                    return mCaption.DesignFont;
                }
                set
                {
                    mCaption.DesignFont = value;
                }
            }

            internal string CaptionText
            {
                get
                {
                    return mCaption.Text;
                }
                set
                {
                    mCaption.Text = value;
                }
            }

            internal string ValueAutomationId
            {
                get
                {
                    return mDescription.AutomationId;
                }
                set
                {
                    mDescription.AutomationId = value;
                }
            }

            internal string ValueText
            {
                get
                {
                    return mDescription.Text;
                }
                set
                {
                    mDescription.Text = value;
                }
            }

            /// <summary>
            /// A platform service resolved once per row. LayoutDescription uses it to measure the
            /// value text's width.
            /// </summary>
            private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

            private CasioGradientView mBackground;
            private CasioLabel mCaption;
            private CasioImage mChevron;
            private CasioLabel mDescription;
            private CasioImage mNoDataIcon;

            /// <summary>
            /// Setting IsNoData reapplies the visibility through SetFadeAnimation(1.0). This
            /// replaces any partial fade level that an animation has applied.
            /// </summary>
            private bool mIsNoData = true;
            internal bool IsNoData
            {
                get
                {
                    return mIsNoData;
                }
                set
                {
                    mIsNoData = value;
                    SetFadeAnimation(1.0);
                }
            }

            public InfoView()
            {
                var theme = App.Model.AppTheme();

                // The row takes no input, so the card's button for this row handles the taps.
                InputTransparent = true;
                // The gradient runs from transparent at the top to the opaque colour from 80% of
                // the height down. ScheduleTimerView uses the same stops.
                mBackground = new CasioGradientView()
                {
                    GradientDirection = CasioGradientView.Direction.TopToBottom,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[] {
                        Color.Transparent,
                        Color.FromHex("#00303239"),
                        Color.FromHex("#FF303239"),
                        Color.FromHex("#FF303239"),
                    },
                    GradientPoints = new double[] {
                        0,
                        0.34f,
                        0.8f,
                        1.0f
                    }
                };
                Children.Add(mBackground);
                mCaption = new CasioLabel()
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    TextColor = theme.GetTextColor(AppTheme.COLOR_UTILITY_CHEVRON_BUTTON),
                    FontSize = 14
                };
                Children.Add(mCaption);
                mChevron = new CasioImage()
                {
                    Source = "cmn_cell_disclosure_indicator",
                    WidthRequest = CHEVRON_WIDTH,
                    HeightRequest = CHEVRON_HEIGHT
                };
                Children.Add(mChevron);
                mDescription = new CasioLabel()
                {
                    HorizontalTextAlignment = TextAlignment.End,
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontSize = 17,
                };
                Children.Add(mDescription);

                mNoDataIcon = new CasioImage()
                {
                    Source = "cmn_icon_utility_nodata",
                WidthRequest = NODATA_WIDTH,
                HeightRequest = NODATA_HEIGHT
            }; 
            Children.Add(mNoDataIcon);
        }

        internal void LayoutContent(double aWidth, double aHeight)
        {
            Log.Debug("", "InfoView.LayoutContent({0}, {1})", aWidth, aHeight);
            SetLayoutFlags(mBackground, AbsoluteLayoutFlags.All);
            SetLayoutBounds(mBackground, new Rectangle(0, 0, 1, 1));
            // For a width of 375, the chevron sits at 375 − 15 − 50 − 10 = 300, or at 282 in Timer
            // mode with its wider margin.
            double chevronX = aWidth - RIGHT_MARGIN - ((mDisplaymode == EDisplayMode.Timer) ? CHEVRON_MARGIN_TIMER : CHEVRON_MARGIN) - CHEVRON_WIDTH;

            SetLayoutFlags(mChevron, AbsoluteLayoutFlags.YProportional);
            SetLayoutBounds(mChevron, new Rectangle(chevronX, 0.5, CHEVRON_WIDTH, CHEVRON_HEIGHT));
            // For a width of 375 the caption starts at 375 − 15 − 128 = 232. YProportional with
            // 0.5 centres each child vertically.
            double captionX = aWidth - RIGHT_MARGIN - BUTTON_WIDTH;

            SetLayoutFlags(mCaption, AbsoluteLayoutFlags.YProportional);
            SetLayoutBounds(mCaption, new Rectangle((captionX), 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
                // The no-data icon is right-aligned, so for a width of 375 it starts at 375 − 15 −
                // 20 = 340.
                double iconX = aWidth - RIGHT_MARGIN - NODATA_WIDTH;
                SetLayoutFlags(mNoDataIcon, AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(mNoDataIcon, new Rectangle(iconX, 0.5, NODATA_WIDTH, NODATA_HEIGHT));

            LayoutDescription(aWidth, aHeight);
        }

        /// <summary>
        /// Right-aligns the value by measuring its text: a 40-wide text at a width of 375 starts at
        /// 375 − 15 − 40 = 320. Call it again after changing ValueText.
        /// </summary>
        internal void LayoutDescription(double aWidth, double aHeight)
        {
            double descriptionWidth = mUtil.GetMeasureText(mDescription);
            double descriptionX = aWidth - RIGHT_MARGIN - descriptionWidth;
            SetLayoutFlags(mDescription, AbsoluteLayoutFlags.YProportional);
            SetLayoutBounds(mDescription, new Rectangle(descriptionX, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
        }

        /// <summary>
        /// Scales each part by aOpacity. With no data, the caption and chevron reach only 0.3 of
        /// it, the value is hidden and the no-data icon shows. With data, the value shows and the
        /// icon is hidden.
        /// </summary>
        internal void SetFadeAnimation(double aOpacity)
        {
            if (mIsNoData)
            {
                mCaption.Opacity = DIMMED_OPACITY * aOpacity;
                mChevron.Opacity = DIMMED_OPACITY * aOpacity;
                mDescription.Opacity = 0;
                mNoDataIcon.Opacity = aOpacity;
            }
            else
            {
                mCaption.Opacity = aOpacity;
                mDescription.Opacity = aOpacity;
                mChevron.Opacity = aOpacity;
                mNoDataIcon.Opacity = 0;
            }
        }
    }

        /// <summary>
        /// The top row for the schedule timer: an icon, a fixed caption and a chevron over the same
        /// gradient as InfoView. It has no no-data state and dims through IsEnable instead.
        /// </summary>
        internal class ScheduleTimerView : AbsoluteLayout
        {
            private const double BUTTON_WIDTH = 130;
            private const double RIGHT_MARGIN = 15;
            private const double ICON_WIDTH = 25;
            private const double ICON_HEIGHT = 24;
            private const double CHEVRON_WIDTH = 10;
            private const double CHEVRON_HEIGHT = 15;
            private const double CAPTION_MARGIN = 6;

            private const double DIMMED_OPACITY = 0.3;

            private CasioGradientView mBackGround;
            private CasioLabel mCaption;
            private CasioImage mIcon;
            private CasioImage mChevron;

            internal string CaptionAutomationId
            {
                get
                {
                    return mCaption.AutomationId;
                }
                set
                {
                    mCaption.AutomationId = value;
                }
            }
            internal string Text
            {
                get
                {
                    return mCaption.Text;
                }
                set
                {
                    mCaption.Text = value;
                }
            }

            /// <summary>
            /// Wraps IsEnabled so that each change also reapplies the dimmed or full look at full
            /// fade.
            /// </summary>
            internal bool IsEnable
            {
                get
                {
                    return IsEnabled;
                }
                set
                {
                    IsEnabled = value;
                    SetFadeAnimation(1.0);
                }
            }

            public ScheduleTimerView()
            {
                mBackGround = new CasioGradientView()
                {
                    GradientDirection = CasioGradientView.Direction.TopToBottom,
                    GradientMultiColorMode = true,
                    GradientColors = new Color[] {
                        Color.Transparent,
                        Color.FromHex("#00303239"),
                        Color.FromHex("#FF303239"),
                        Color.FromHex("#FF303239"),
                    },
                    GradientPoints = new double[] {
                        0,
                        0.34f,
                        0.8f,
                        1.0f
                    }
                };

                mIcon = new CasioImage()
                {
                    WidthRequest = ICON_WIDTH,
                    HeightRequest = ICON_HEIGHT,
                    Source = "qx_r500_watch_utility_scheduletimer"
                };

                mChevron = new CasioImage()
                {
                    WidthRequest = CHEVRON_WIDTH,
                    HeightRequest = CHEVRON_HEIGHT,
                    Source = "cmn_cell_disclosure_indicator"
                };
                mCaption = new CasioLabel()
                {
                    DesignFont = CasioLabel.HELVETICA_NEUE_BOLD,
                    FontSize = 13,
                    TextColor = Color.FromHex("#3874E7"),
                    Text = Resx.AppResources.schedule_timer_2_en,
                };

                // A fixed height that matches the 45-high bounds LayoutContents gives this row.
                HeightRequest = 45;

                Children.Add(mBackGround);
                Children.Add(mIcon);
                Children.Add(mChevron);
                Children.Add(mCaption);

                var casioApp = Application.Current as ICasioUIKit;
                if (casioApp != null)
                {
                    var theme = casioApp.GetTheme();
                }
            }

            internal void LayoutContent(double aWidth, double aHeight)
            {
                SetLayoutFlags(mBackGround, AbsoluteLayoutFlags.All);
                SetLayoutBounds(mBackGround, new Rectangle(0, 0, 1, 1));
                // For a width of 375, the chevron sits at 375 − 15 − 10 = 350, at the far right of
                // the row.
                double chevronX = aWidth - RIGHT_MARGIN - CHEVRON_WIDTH;

                SetLayoutFlags(mChevron, AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(mChevron, new Rectangle(chevronX, 0.5, CHEVRON_WIDTH, CHEVRON_HEIGHT));
                double iconX = aWidth - RIGHT_MARGIN - BUTTON_WIDTH;

                SetLayoutFlags(mIcon, AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(mIcon, new Rectangle(iconX, 0.5, ICON_WIDTH, ICON_HEIGHT));
                double captionWidth = 83;
                // For a width of 375, the icon starts at 230 and the caption at 230 + 25 + 6 =
                // 261. With its fixed width of 83, the caption ends at 344, before the chevron at
                // 350.
                double captionX = aWidth - RIGHT_MARGIN - BUTTON_WIDTH + ICON_WIDTH + CAPTION_MARGIN;

                SetLayoutFlags(mCaption, AbsoluteLayoutFlags.YProportional);
                SetLayoutBounds(mCaption, new Rectangle(captionX, 0.5, captionWidth, AbsoluteLayout.AutoSize));
            }

            /// <summary>
            /// Keys on IsEnabled rather than a data flag: enabled parts take aOpacity, disabled
            /// parts 0.3 of it. The background is not faded here.
            /// </summary>
            internal void SetFadeAnimation(double aOpacity)
            {
                if (IsEnabled)
                {
                    mIcon.Opacity = aOpacity;
                    mChevron.Opacity = aOpacity;
                    mCaption.Opacity = aOpacity;
                }
                else
                {
                    mIcon.Opacity = DIMMED_OPACITY * aOpacity;
                    mChevron.Opacity = DIMMED_OPACITY * aOpacity;
                    mCaption.Opacity = DIMMED_OPACITY * aOpacity;
                }
            }
        }

        /// <summary>
        /// States of the alarm-then-timer read. Error covers a missing ConnectingWatch during the
        /// chain and a response for an unexpected target.
        /// </summary>
        enum DataRetrievalState
        {
            NoData,
            AlarmRead,
            TimerRead,
            Error
        }
    }
}
