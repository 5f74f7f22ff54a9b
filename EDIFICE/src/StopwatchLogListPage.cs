/*
 * Shows the stopwatch logs stored for one watch as a list and lets the user pick entries to
 * delete. The constructor builds one absolute layout holding a message label, a viewing list, a
 * check-mark list and a delete button, and TransitViewMode switches which of them is visible. Logs
 * are loaded from the shared settings model into a wrapper collection when the page appears with
 * no loaded content. That collection is the items source for both lists, so check marks set while
 * deleting are read back when the delete button is pressed. The navigation bar's right button
 * moves between viewing and deletion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CASIO_Lib;
using CASIO_UI_Kit;
using Log = CASIO_Lib.Log;
using AppResx = EDIFICE.Resx.AppResources;
using ScreenResx = EDIFICE.Resx.ScreenNameResources;

namespace EDIFICE
{
    /// <summary>
    /// Tracks the current display mode in mDisplayMode, and TransitViewMode compares it with the
    /// requested mode to decide whether the delete button needs animating.
    /// </summary>
    class StopwatchLogListPage : GshockAppPage
    {
        private readonly IWatch                                 mWatch;
        private readonly AppSettings                            mModel;
        /// <summary>
        /// Starts as Initial, so the first TransitViewMode call always sees a different old mode.
        /// </summary>
        private          DisplayMode                            mDisplayMode;
        /// <summary>
        /// Null means the logs must be reloaded on the next appearance; ViewList_ItemTapped clears
        /// it after opening a log so that returning from the detail page reloads the list.
        /// </summary>
        private          ObservableCollection<StopwatchLogWithCheck>   mLogContent;

        private CasioLabel   mMessageLabel;
        private CasioListView  mViewList;
        private CasioListView  mDeleteList;
        private CasioButton  mDeleteButton;



        protected override string ScreenNameForAnalytics
                => ScreenResx.log_list;

        /// <summary>
        /// Builds all child views once and stretches the layout over the whole page with
        /// proportional bounds of (0, 0, 1, 1); no logs are read until the page appears.
        /// </summary>
        public StopwatchLogListPage(IWatch aWatch)
                : base()
        {
            Title = AppResx.log_list;

            mWatch       = aWatch;
            mModel       = AppSettings.Instance;
            mDisplayMode = DisplayMode.Initial;
            mLogContent  = null;



            NavigationBar.RightButtonTapped += NavigationBar_RightButtonTapped;

            var content = MakeDefaultView();
            AbsoluteLayout.SetLayoutFlags(content, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(content, new Rectangle(0d, 0d, 1d, 1d));
            Content = content;

            return;
        }

        /*
         *  override for NavigationPage
         */

        protected override void OnAppearingStarted()
        {
            Log.Debug("", "StopwatchLogListPage.OnAppearingStarted()");

            base.OnAppearingStarted();

            // Loads only when no collection is held, so appearing again after a popup or alert
            // keeps the current mode and check marks.
            if(mLogContent == null)
            {
                mLogContent = GetStopwatchLog(mWatch.Identifier);
                if (mLogContent.Count <= 0)
                    TransitViewMode(DisplayMode.Empty);
                else
                    TransitViewMode(DisplayMode.Viewing);
            }

            return;
        }

        protected override void OnAppearingFinished()
        {
            Log.Debug("", "StopwatchLogListPage.OnAppearingFinished()");

            base.OnAppearingFinished();

            // Runs after the appearing animation, once per appearance, not only on the first load.
            App.Model.SetWatchSettingMode();

            return;
        }

        /// <summary>
        /// Calls the base handler first, then overrides its result with true while in deletion
        /// mode, so the back press is reported as handled instead of leaving the page with entries
        /// checked.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool done = base.OnBackButtonPressed();

            Log.Debug("", "StopwatchLogListPage.OnBackButtonPressed()");

            if(mDisplayMode == DisplayMode.Deletion)
                done = true;

            return done;
        }

        /// <summary>
        /// Detaches content and event handlers before base.Dispose runs, so no list or button event
        /// can reach this page after disposal.
        /// </summary>
        public override void Dispose()
        {
            Content = null;

            DisposeView();

            mLogContent = null;

            if(NavigationBar != null)
                NavigationBar.RightButtonTapped -= NavigationBar_RightButtonTapped;

            base.Dispose();

            return;
        }



        /// <summary>
        /// Both lists get the same bounds and overlap; only the one made visible by TransitViewMode
        /// is seen. The available height is the contents area minus the status bar and navigation
        /// bar, e.g. 700 - 20 - 44 = 636.
        /// </summary>
        private View MakeDefaultView()
        {
            var theme = App.Model.AppTheme();
            var height = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;

            mMessageLabel = new CasioLabel {
                AutomationId     = "ATLabel_Message",
                FontSize         = 12d,
                Text             = AppResx.no_data,
                IsVisible        = false
            };
            AbsoluteLayout.SetLayoutFlags(mMessageLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(mMessageLabel, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Row height is rounded up to a whole number, e.g. 71.2 becomes 72, so rows are never
            // shorter than the cell's own height.
            var    rowHeight = (int)Math.Ceiling(StopwatchLogListCell.GetHeight());
            var viewTemplate = new DataTemplate(typeof(StopwatchLogListCell));
            // Each binding path names a StopwatchLogWithCheck property, so renaming one of those
            // properties breaks the cell silently.
            viewTemplate.SetBinding(StopwatchLogListCell.RecordNumberProperty, "RecordNumber");
            viewTemplate.SetBinding(StopwatchLogListCell.IsValidDataProperty,  "IsValidData");
            viewTemplate.SetBinding(StopwatchLogListCell.LogIdentifierProperty,  "LogIdentifier");
            viewTemplate.SetBinding(StopwatchLogListCell.TitleProperty,        "Title");
            viewTemplate.SetBinding(StopwatchLogListCell.DateTimeProperty,     "DateTime");
            viewTemplate.SetBinding(StopwatchLogListCell.TotalTimeProperty,    "TotalTime");
            viewTemplate.SetBinding(StopwatchLogListCell.TotalLapProperty,     "TotalLapCount");

            mViewList = new CasioListView {
                AutomationId          = "ATList_View",
                HorizontalOptions     = LayoutOptions.FillAndExpand,
                VerticalOptions       = LayoutOptions.Start,
                HasUnevenRows         = false,
                RowHeight             = rowHeight,
                SelectionStyle        = CasioListView.SelectionStyleState.Highlighted,
                ItemTemplate          = viewTemplate
            };
            mViewList.SizeChanged += ViewList_SizeChanged;
            mViewList.ItemTapped  += ViewList_ItemTapped;
            AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(mViewList, new Rectangle(0d, 0d, 1d, height));

            var    deleteHeight = (int)Math.Ceiling(StopwatchLogListCheckedCell.GetHeight());
            var deleteTemplate = new DataTemplate(typeof(StopwatchLogListCheckedCell));
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.RecordNumberProperty, "RecordNumber");
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.IsValidDataProperty,  "IsValidData");
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.LogIdentifierProperty,  "LogIdentifier");
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.TitleProperty,        "Title");
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.DateTimeProperty,     "DateTime");
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.TotalTimeProperty,    "TotalTime");
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.TotalLapProperty,     "TotalLapCount");
            // Only the deletion template binds Checked, the one wrapper property that raises
            // PropertyChanged, so toggling a row updates its mark at once.
            deleteTemplate.SetBinding(StopwatchLogListCheckedCell.CheckedProperty,      "Checked");

            mDeleteList = new CasioListView {
                AutomationId          = "ATList_Delete",
                HorizontalOptions     = LayoutOptions.FillAndExpand,
                VerticalOptions       = LayoutOptions.Start,
                HasUnevenRows         = false,
                RowHeight             = deleteHeight,
                SelectionStyle        = CasioListView.SelectionStyleState.Highlighted,
                ItemTemplate          = deleteTemplate
            };
            mDeleteList.SizeChanged += DeleteList_SizeChanged;
            mDeleteList.ItemTapped  += DeleteList_ItemTapped;
            AbsoluteLayout.SetLayoutFlags(mDeleteList, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(mDeleteList, new Rectangle(0d, 0d, 1d, height));

            // Starts hidden; TransitViewMode later offsets it down by its own height, and a
            // positive TranslationY is then taken to mean the button is off screen.
            mDeleteButton = new CasioButton {
                AutomationId     = "ATButton_Delete",
                Style            = SettingsStyle.SettingButtonStyle(),
                BackgroundColor  = Color.FromHex("#787878"),
                FontSize         = 14d,
                Text             = AppResx.delete,
                IsVisible        = false
            };
            mDeleteButton.Clicked += DeleteButton_Clicked;
            // Y of 1 with YProportional anchors the button to the bottom edge at full width and
            // automatic height.
            AbsoluteLayout.SetLayoutFlags(mDeleteButton, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.YProportional);
            AbsoluteLayout.SetLayoutBounds(mDeleteButton, new Rectangle(0d, 1d, 1d, AbsoluteLayout.AutoSize));

            var content = new AbsoluteLayout {
                HorizontalOptions     = LayoutOptions.FillAndExpand,
                VerticalOptions       = LayoutOptions.FillAndExpand,
                Children = {
                    mMessageLabel,
                    mViewList,
                    mDeleteList,
                    mDeleteButton
                }
            };

            return content;            
        }

        /*
         *  event handler for NavigationBar
         */

        private void NavigationBar_RightButtonTapped(object aSender, EventArgs aArg)
        {
            Log.Debug("", "StopwatchLogListPage.NavigationBar_RightButtonTapped()");

            switch(mDisplayMode)
            {
            case DisplayMode.Viewing:
                TransitViewMode(DisplayMode.Deletion);
                break;
            case DisplayMode.Deletion:
                if (mLogContent.Count <= 0)
                    TransitViewMode(DisplayMode.Empty);
                else
                    TransitViewMode(DisplayMode.Viewing);
                break;
            }

            return;
        }

        /*
         *  event handler for List-View
         */

        private void ViewList_SizeChanged(object aSender, EventArgs aArg)
        {
            Log.Debug("", $"StopwatchLogListPage.ViewList_SizeChanged() : mViewList.Width={mViewList.Width}, mViewList.Height={mViewList.Height}");

            // These are static properties on the cell type, so each cell reads the latest list
            // size from one shared value rather than per instance.
            StopwatchLogListCell.ContainerWidth  = mViewList.Width;
            StopwatchLogListCell.ContainerHeight = mViewList.Height;

            return;
        }

        private void ViewList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
        {
            Log.Debug("", "StopwatchLogListPage.ViewList_ItemTapped()");

            // Clearing the selection removes the highlight and lets the same row fire ItemTapped
            // again on a later tap.
            mViewList.SelectedItem = null;

            var log = (StopwatchLogWithCheck)aArg.Item;
            // Entries with IsValidData false cannot be opened; the tap only clears the selection.
            if(log.IsValidData)
            {
                var page = StopwatchPage.Create(mWatch, log);
                Navigation.Push(page);

                // Forces OnAppearingStarted to reload the logs when this page shows again, since
                // the detail page may change them.
                mLogContent = null;
            }

            return;
        }

        /*
         *  event handler for Delete-List
         */

        private void DeleteList_SizeChanged(object aSender, EventArgs aArg)
        {
            Log.Debug("", $"StopwatchLogListPage.DeleteList_SizeChanged() : mDeleteList.Width={mDeleteList.Width}, mDeleteList.Height={mDeleteList.Height}");

            StopwatchLogListCheckedCell.ContainerWidth  = mDeleteList.Width;
            StopwatchLogListCheckedCell.ContainerHeight = mDeleteList.Height;

            return;
        }

        /// <summary>
        /// async void, so the slide animation finishes after the handler returns; a fast second tap
        /// can run while the first animation is still going.
        /// </summary>
        private async void DeleteList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
        {
            Log.Debug("", "StopwatchLogListPage.DeleteList_ItemTapped()");

            mDeleteList.SelectedItem = null;

            var log = (StopwatchLogWithCheck)aArg.Item;
            // The toggle writes to the same object held in mLogContent, so the Any check below
            // already sees the new state.
            log.Checked = !log.Checked;

            bool marked = mLogContent.Any(x => x.Checked);
            if(marked)
            {
                // Slides the button in only if it is currently off screen; after it arrives, the
                // list is shortened by 65 so the last rows are not covered, e.g. 636 - 65 = 571.
                if(mDeleteButton.TranslationY > 0d)
                {
                    mDeleteButton.IsVisible = true;
                    await mDeleteButton.TranslateTo(0d, 0d, 200, Easing.CubicOut);

                    var height = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT - 65d;
                    AbsoluteLayout.SetLayoutFlags(mDeleteList, AbsoluteLayoutFlags.SizeProportional);
                    AbsoluteLayout.SetLayoutBounds(mDeleteList, new Rectangle(0d, 0d, 1d, height));
                }
            }
            else
            {
                // Mirror of the show path: the list gets back its full height first, then the
                // button slides down by its own height and is hidden.
                if(mDeleteButton.TranslationY <= 0d)
                {
                    var height = App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT;
                    AbsoluteLayout.SetLayoutFlags(mDeleteList, AbsoluteLayoutFlags.SizeProportional);
                    AbsoluteLayout.SetLayoutBounds(mDeleteList, new Rectangle(0d, 0d, 1d, height));

                    await mDeleteButton.TranslateTo(0d, mDeleteButton.Height, 200, Easing.CubicIn);
                    mDeleteButton.IsVisible = false;
                }
            }

            return;
        }

        /*
         *  event handler for Delete-Button
         */

        private async void DeleteButton_Clicked(object aSender, EventArgs aArg)
        {
            Log.Debug("", "StopwatchLogListPage.DeleteButton_Clicked()");

            // DisplayAlert returns true for the first button (delete) and false for cancel, and
            // cancel leaves every check mark as it was.
            bool ret = await DisplayAlert(AppResx.log_list, AppResx.do_you_want_to_delete_the_data, AppResx.delete, AppResx.cancel);
            if(ret == false)
                return;

            var logs = new List<long>();
            // Collects identifiers instead of wrapper objects, since the removal in the model is
            // keyed by watch and log identifier.
            foreach(var log in mLogContent)
            {
                if(log.Checked)
                    logs.Add(log.LogIdentifier);
            }

            mModel.RemoveStopwatchLog(mWatch.Identifier, logs);

            // Reloads from the model instead of removing items locally, so numbering and order
            // come from GetStopwatchLog again and all new wrappers start unchecked.
            mLogContent = GetStopwatchLog(mWatch.Identifier);
            if(mLogContent.Count <= 0)
                TransitViewMode(DisplayMode.Empty);
            else
            {
                // Resetting to Initial makes TransitViewMode treat this as a fresh entry into
                // deletion mode; no entry is checked after the reload, so it slides the delete
                // button out.
                mDisplayMode = DisplayMode.Initial;
                TransitViewMode(DisplayMode.Deletion);
            }

            return;
        }

        /// <summary>
        /// mDisplayMode is updated before any await, so handlers that run during an animation
        /// already see the new mode. The steps after an await run once the 200 ms slide has
        /// finished.
        /// </summary>
        private async void TransitViewMode(DisplayMode aMode)
        {
            Log.Debug("", $"StopwatchLogListPage.TransitViewMode({aMode})");

            var oldMode = mDisplayMode;
            mDisplayMode = aMode;

            var theme = App.Model.AppTheme();

            switch(aMode)
            {
            case DisplayMode.Empty:
                // In every mode except Deletion the left navigation image comes from the current
                // theme; Deletion clears it.
                NavigationBar.LeftImage = theme.GetImageString(CasioNavigationBar.ThemeLeftImageKey);
                NavigationBar.RightText = null;

                mMessageLabel.IsVisible = true;
                mViewList.IsVisible   = false;
                mDeleteList.IsVisible = false;
                mDeleteButton.IsVisible = false;
                break;
            case DisplayMode.Viewing:
                NavigationBar.LeftImage = theme.GetImageString(CasioNavigationBar.ThemeLeftImageKey);
                NavigationBar.RightText = AppResx.delete;

                mViewList.IsVisible = true;
                mViewList.ItemsSource = mLogContent;

                // Coming from another mode with the button on screen, slides it out first. The
                // lines after this block then force it hidden and move it off screen whatever
                // happened before.
                if(oldMode != DisplayMode.Viewing)
                {
                    if(mDeleteButton.TranslationY <= 0d)
                    {
                        await mDeleteButton.TranslateTo(0d, mDeleteButton.Height, 200, Easing.CubicIn);
                        mDeleteButton.IsVisible = false;
                    }
                }

                mMessageLabel.IsVisible = false;
                mDeleteList.IsVisible   = false;
                mDeleteButton.IsVisible = false;
                // Leaves TranslationY at the button's height, so the TranslationY > 0 checks
                // elsewhere read it as hidden.
                mDeleteButton.TranslationY = mDeleteButton.Height;
                break;
            case DisplayMode.Deletion:
                NavigationBar.LeftImage = null;
                NavigationBar.RightText = AppResx.done;

                mDeleteList.IsVisible = true;
                // Shares the same collection as the viewing list, so check marks set earlier in
                // this page's life are still present when deletion mode is entered again.
                mDeleteList.ItemsSource = mLogContent;

                if(oldMode != DisplayMode.Deletion)
                {
                    // The button's on-screen state is matched to the current check marks only on
                    // entering the mode; later toggles are handled by DeleteList_ItemTapped.
                    bool marked = mLogContent.Any(x => x.Checked);
                    if(marked)
                    {
                        if(mDeleteButton.TranslationY > 0d)
                        {
                            mDeleteButton.IsVisible = true;
                            await mDeleteButton.TranslateTo(0d, 0d, 200, Easing.CubicOut);
                        }
                    }
                    else
                    {
                        if(mDeleteButton.TranslationY <= 0d)
                        {
                            await mDeleteButton.TranslateTo(0d, mDeleteButton.Height, 200, Easing.CubicIn);
                            mDeleteButton.IsVisible = false;
                        }
                    }
                }

                mMessageLabel.IsVisible = false;
                mViewList.IsVisible = false;
                break;
            }

            return;
        }

        /// <summary>
        /// Unhooks every handler added in MakeDefaultView; the label and button references are
        /// cleared here, while the list fields are left set.
        /// </summary>
        private void DisposeView()
        {
            mMessageLabel = null;

            if(mViewList != null)
            {
                mViewList.SizeChanged -= ViewList_SizeChanged;
                mViewList.ItemTapped  -= ViewList_ItemTapped;
            }

            if(mDeleteList != null)
            {
                mDeleteList.SizeChanged -= DeleteList_SizeChanged;
                mDeleteList.ItemTapped  -= DeleteList_ItemTapped;
            }

            if(mDeleteButton != null)
            {
                mDeleteButton.Clicked -= DeleteButton_Clicked;
                mDeleteButton = null;
            }

            return;
        }

        /*
         *  utility method
         */

        private ObservableCollection<StopwatchLogWithCheck> GetStopwatchLog(string aWatchIdentifier)
        {
            var logs = mModel.GetStopwatchLog(mWatch.Identifier, -1);
            var sortedLogs = logs.OrderByDescending(x =>x.DateTime);

            var obs = new ObservableCollection<StopwatchLogWithCheck>();
            int number = 0;
            foreach(var log in sortedLogs)
            {
                var wc = new StopwatchLogWithCheck(log) {RecordNumber = number++};
                obs.Add(wc);
            }

            return obs;
        }

        /// <summary>
        /// Reads the time zone from the watch's HTCityTimeInfo. Any IWatch that is not a
        /// ConnectingWatch is cast to RegisteredWatch, and that cast throws InvalidCastException
        /// for any other type.
        /// </summary>
        private int GetTimeZone()
        {
            int timeZone;

            if(mWatch is ConnectingWatch)
            {
                var w = (ConnectingWatch)mWatch;
                timeZone = w.HTCityTimeInfo.TimeZone;
            }
            else
            {
                var w = (RegisteredWatch)mWatch;
                timeZone = w.HTCityTimeInfo.TimeZone;
            }

            return timeZone;
        }



        #region Nested classes

        /// <summary>
        /// Initial exists only as a starting value that differs from the other modes, so
        /// TransitViewMode's first call, and the reset in DeleteButton_Clicked, count as a change
        /// of mode.
        /// </summary>
        private enum DisplayMode
        {
            Initial,
            Empty,
            Viewing,
            Deletion,
        }

        /// <summary>
        /// Wraps a stored log for list binding and adds a Checked flag kept only in the wrapper.
        /// Only Checked raises PropertyChanged, so changes to the other properties are not shown by
        /// cells already on screen.
        /// </summary>
        class StopwatchLogWithCheck : INotifyPropertyChanged
        {
            private readonly AppSettings.StopwatchLog mSelf;
            /// <summary>
            /// Copied from the source in the constructor, so setting DateTime changes only this
            /// wrapper. LogIdentifier and Title setters write through to the wrapped log.
            /// </summary>
            private          DateTime                 mDateTime = DateTime.MinValue;
            private          bool                     mChecked;

            public event PropertyChangedEventHandler PropertyChanged;

            // for ListView index
            public int RecordNumber    { get; set; }

            public bool IsValidData    => mSelf.IsValidData;

            public string WatchIdentifier  => mSelf.WatchIdentifier;

            public long LogIdentifier
            {
                get => mSelf.LogIdentifier;
                set => mSelf.LogIdentifier = value;
            }

            public string Title
            {
                get => mSelf.Title;
                set => mSelf.Title = value;
            }

            public DateTime DateTime
            {
                get => mDateTime;
                set => mDateTime = value;
            }

            public TimeSpan TotalTime  => mSelf.TotalTime;

            public int TotalLapCount   => mSelf.TotalLapCount;

            /// <summary>
            /// Raises PropertyChanged on every set, even when the value is unchanged, so the bound
            /// check mark always refreshes.
            /// </summary>
            public bool Checked
            {
                get => mChecked;
                set
                {
                    mChecked = value;
                    if(PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Checked"));
                }
            }

            public StopwatchLogWithCheck(AppSettings.StopwatchLog aSource)
            {
                mSelf       = aSource;
                mDateTime    = aSource.DateTime;
                // Goes through the property setter, but no handler can be attached yet during
                // construction, so no event is seen.
                Checked      = false;
            }

            /// <summary>
            /// Returns the wrapped log object itself, so code needing an AppSettings.StopwatchLog,
            /// like the StopwatchPage.Create call in ViewList_ItemTapped, can take the wrapper
            /// directly.
            /// </summary>
            public static implicit operator AppSettings.StopwatchLog(StopwatchLogWithCheck aSelf) => aSelf.mSelf;
        }

        #endregion
    }
}
