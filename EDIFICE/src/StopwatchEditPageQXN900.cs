/*
 * Lets the user edit one saved stopwatch log: its title, its distance and its list of laps, where
 * removing a lap is folded back into the stored split times. The constructor turns the log's
 * cumulative split times into per-lap rows. It then builds a fixed header with the two entries, a
 * tappable lap list and a hidden delete footer, and fills the navigation bar. Tapping rows toggles
 * their Checked flag, which shows or hides the footer; the delete button merges each checked lap
 * into the next one and rebuilds the split list in mUpdateData. Nothing reaches the log until
 * Done, which writes title, distance and any new splits, saves through AppSettings and pops the
 * page; Cancel pops without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using CASIO_Lib;
using CASIO_UI_Kit;
using CasioEventLogger;
using EDIFICE.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EDIFICE
{
	internal class StopwatchEditPageQXN900 : GshockAppPage
	{
        /// <summary>
        /// Height of the delete footer and the distance it is moved down to hide; the lap list also
        /// loses this much height while the footer shows.
        /// </summary>
        private const int DELETE_BUTTON_HEIGHT = 60;
        /// <summary>
        /// Row height of the lap list; ListItemView also places its bottom separator from this
        /// value.
        /// </summary>
        private const int CELL_HEIGHT = 42;

        private const double LEFT_MARGIN = 15;
        private const double RIGHT_MARGIN = 20;
        private const double VERTICAL_MARGIN = 10;
        private const double SWITCH_LAYOUT_HEIGHT = 50;
        private const double IMAGE_VERTICAL_MARGIN = 17;
        /// <summary>
        /// Height of the header holding the title and distance rows; the same value, 130, is also
        /// the x offset where both entries begin.
        /// </summary>
        private const double CONTAINER_HEIGHT = 130;

        private const int NUMBER_DIGIT_TWO = 2;
        private const int NUMBER_DIGIT_THREE = 3;

        private const int TARGET_TIME_SETTING_LIMIT_IN_MILLIS = 30000;

        private IWatch mWatch = null;
        /// <summary>
        /// The log being edited; only FinishButton_Clicked writes to it, so leaving by Cancel keeps
        /// it as it was.
        /// </summary>
        private AppSettings.StopwatchLog mStopwatchLog = null;

        /// <summary>
        /// Split times rebuilt after a delete; stays null until the first delete, and Done replaces
        /// the stored split list only when it is set.
        /// </summary>
        private List<TimeSpan> mUpdateData = null;
        /// <summary>
        /// Per-lap rows shown by the list; it is also the list's ItemsSource, so removing items
        /// here and rebinding changes what is displayed.
        /// </summary>
        private List<LapTimeData> mViewContent;

        private CasioEntry mTitleEntry;
        private CasioEntry mDistanceEntry;

        private CasioListView mViewList;

        private FooterControl mFooterControl;

        /// <summary>
        /// Name of the running footer animation, or null when none runs; each animation's finish
        /// callback clears it, and it is used to abort one slide before starting the other.
        /// </summary>
        private string mFooterAnimationName;
        /// <summary>
        /// Target state of the footer rather than its current position: set at the start of a show
        /// or hide, so a repeated call in the same direction returns at once.
        /// </summary>
        private bool mFooterVisible;
        Animation mFooterAnimations = new Animation();

        /// <summary>
        /// Captured once when the type is first used; every parse on this page reads numbers with
        /// this culture's separators.
        /// </summary>
        private static readonly System.Globalization.CultureInfo CULTUREINFO = System.Globalization.CultureInfo.CurrentUICulture;
        
        /// <summary>
        /// Placeholder texts that CheckNumberEntry accepts as valid without parsing.
        /// </summary>
        private const string INVALID_ENTRY_TWO_DIGIT = "--";
        private const string INVALID_ENTRY_THREE_DIGIT = "---";

        public StopwatchEditPageQXN900(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog)
		{
            // Stored first because InitLayout reads the log's Title and Distance and
            // mWatch.Identifier.
            mStopwatchLog = aStopwatchLog;
            mWatch = aWatch;

            // Built before InitLayout because MakeLapTimeListView binds the list to mViewContent;
            // reversing the order would leave the list bound to null.
            mViewContent = MakeLapTimeData();
            InitLayout();
            InitNavigationBar();
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // The delete handler is attached on each appearance and detached in
            // OnDisappearingFinished, so a page shown again does not run it twice per click.
            mFooterControl.DeleteButton.Clicked += DeleteButton_Clicked;
        }

        protected override void OnDisappearingStarted()
        {
            // Taking focus away ends editing; for the distance entry this runs
            // OnDistanceEntryUnfocused, which turns an empty field into "0".
            mTitleEntry.Unfocus();
            mDistanceEntry.Unfocus();
            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            mFooterControl.DeleteButton.Clicked -= DeleteButton_Clicked;
            base.OnDisappearingFinished();
        }

        /// <summary>
        /// Builds the page as an AbsoluteLayout with three children: a header 130 high holding the
        /// title and distance rows, the lap list starting at y 135, and the delete footer anchored
        /// to the bottom. Sizes are taken from the navigation contents area.
        /// </summary>
        private void InitLayout()
        {
            var util = DependencyService.Get<IDependencyUtils>();
            var theme = App.Model.AppTheme();
            var width = App.Model.Navigation.ContentsArea.Width;

            var title = new CasioLabel()
            {
                AutomationId = "ATLabel_SW_Edit_Title",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN),
                Text = AppResources.title,
                FontSize = 13,
                MinimumFontSize = VERTICAL_MARGIN,
                WidthRequest = 100,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("7fffffff"),
                Ellipsize = CasioLabel.CasioLabelTruncate.End,
                MaxLines = 1
            };

            var titleEntry = new CasioEntry()
            {
                FontSize = 13,
                WidthRequest = width - LEFT_MARGIN - RIGHT_MARGIN - util.GetMeasureText(title) - 30,
                HeightRequest = 45f,
                TextColor = App.Model.AppTheme().GetTextColor(CasioEntry.ThemeKey),
                Text = mStopwatchLog.Title,
                Margin = new Thickness(VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                AutomationId = "ATEntry_SW_Edit_Title"
            };

            // Wraps the entry over a rounded background shape with corner radius 3; the row layout
            // positions this wrapper, not the entry itself.
            var titleEntryLayout = CreateEntryLayout(titleEntry, 3);

            mTitleEntry = titleEntry;

            var titleLayout = new RelativeLayout()
            {
                HeightRequest = 45.0f,
                Margin = new Thickness(0, 0, 0, 0)
            };
            titleLayout.Children.Add(title,
                                 Constraint.Constant(0),
                                 Constraint.Constant(0),
                                 Constraint.Constant(100),
                                 Constraint.Constant(65));
            // The entry column starts at x 130 and 10 from the top, and fills the rest of the row
            // less 10; on a 375-wide row that is 235 wide.
            titleLayout.Children.Add(titleEntryLayout,
                                Constraint.Constant(CONTAINER_HEIGHT),
                                Constraint.Constant(VERTICAL_MARGIN),
                                Constraint.RelativeToParent(p => p.Width - CONTAINER_HEIGHT - VERTICAL_MARGIN),
                                Constraint.Constant(45));

            var line = new CasioSeparator
            {
                BackgroundColor = App.Model.AppTheme().GetBackgroundColor(CasioSeparator.ThemeKey),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 0.5f,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(VERTICAL_MARGIN, 0, 0, 0)
            };

            var titleCell = new StackLayout()
            {
                HeightRequest = 65f,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Children = { titleLayout, line }
            };

            var distanceLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_SW_Edit_Distance",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN),
                Padding = new Thickness(0, 0, 0, 0),
                Text = AppResources.distance_setting,
                FontSize = 13,
                MinimumFontSize = VERTICAL_MARGIN,
                WidthRequest = 100,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("7fffffff"),
                Ellipsize = CasioLabel.CasioLabelTruncate.End,
                MaxLines = 1
            };

            var distanceEntry = new CasioEntry()
            {
                AutomationId = "ATEntry_SW_Edit_Distance",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = width - LEFT_MARGIN - RIGHT_MARGIN - util.GetMeasureText(distanceLabel),
                HeightRequest = 45f,
                Keyboard = Keyboard.Numeric,
                Margin = new Thickness(VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = CasioEntry.Alignment.Center,
                FontSize = 13,
                TextColor = App.Model.AppTheme().GetTextColor(CasioEntry.ThemeKey),
                Text = mStopwatchLog.Distance.ToString("F3"),
                RegexPattern = @"^\d{0,3}[,.]?\d{0,3}$"
            };

            var distanceEntryLayout = CreateEntryLayout(distanceEntry, 3);

            mDistanceEntry = distanceEntry;
            // Both handlers check the sender with FindCasioEntry and ignore any other entry.
            mDistanceEntry.TextChanged += OnDistanceEntryChanged;
            mDistanceEntry.Unfocused += OnDistanceEntryUnfocused;

            var settings = AppSettings.Instance;
            var distanceUnitLabel = new CasioLabel()
            {
                AutomationId = "ATLabel_SW_Edit_DistanceUnit",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(7.5, 0, VERTICAL_MARGIN, 0),
                Text = (settings.GetDistanceUnit(mWatch.Identifier) == AppSettings.DistanceUnit.Km) ? AppResources.km : AppResources.mi,
                FontSize = 13,
                WidthRequest = 25,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("7fffffff")
            };

            var distanceLayout = new RelativeLayout()
            {
                HeightRequest = 45.0f,
                Margin = new Thickness(0, 0, 0, 0)
            };
            distanceLayout.Children.Add(distanceLabel,
                                 Constraint.Constant(0),
                                 Constraint.Constant(0),
                                 Constraint.Constant(CONTAINER_HEIGHT),
                                 Constraint.Constant(65));
            // Narrower than the title entry by 50, which leaves the last 50 units of the row for
            // the unit label placed at parent width - 50.
            distanceLayout.Children.Add(distanceEntryLayout,
                                Constraint.Constant(CONTAINER_HEIGHT),
                                Constraint.Constant(VERTICAL_MARGIN),
                                Constraint.RelativeToParent(p => p.Width - CONTAINER_HEIGHT - VERTICAL_MARGIN - SWITCH_LAYOUT_HEIGHT),
                                Constraint.Constant(45));
            distanceLayout.Children.Add(distanceUnitLabel,
                                Constraint.RelativeToParent(p => p.Width - SWITCH_LAYOUT_HEIGHT),
                                Constraint.Constant(0),
                                Constraint.Constant(SWITCH_LAYOUT_HEIGHT),
                                Constraint.Constant(65));

            var distanceCell = new StackLayout()
            {
                HeightRequest = 65f,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Children = { distanceLayout }
            };

            mViewList = MakeLapTimeListView();

            // LayoutContent sizes the delete button. The bounds anchor the footer full width and
            // 60 high at the bottom. HideFooterAnimation(false) then moves it 60 down without
            // animation and marks it hidden, so the first checked row triggers a show.
            mFooterControl = new FooterControl() { BackgroundColor = Color.FromHex("787878") };
            mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, DELETE_BUTTON_HEIGHT);
            AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1, 1, DELETE_BUTTON_HEIGHT));
            HideFooterAnimation(false);

            var content = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_CELL),
                Spacing = 0,
                Children = { titleCell, distanceCell }
            };

            AbsoluteLayout.SetLayoutFlags(content, AbsoluteLayoutFlags.WidthProportional);
            // Header spans the full width (proportional 1) with an absolute height of 130 at the
            // top.
            AbsoluteLayout.SetLayoutBounds(content, new Rectangle(0, 0, 1, CONTAINER_HEIGHT));

            double height = App.Model.Navigation.ContentsArea.Height;
            AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
            // The list starts at y 135 and gets the contents height less 130, 48 and 12; e.g. 600
            // high gives 410. SendButtonIfNeed resets these bounds whenever the footer shows or
            // hides.
            AbsoluteLayout.SetLayoutBounds(mViewList, new Rectangle(0, 135, 1, height - CONTAINER_HEIGHT - 48 - 12));

            var rootLayout = new AbsoluteLayout
            {
                WidthRequest = App.Model.Navigation.ContentsArea.Width,
                Children = { content, mViewList, mFooterControl }
            };

            Content = rootLayout;
        }

        /// <summary>
        /// Turns cumulative split times into per-lap durations: each lap is its split minus the
        /// previous split, and the first lap is its split as is. E.g. splits 0:10, 0:25, 0:45 give
        /// laps 0:10, 0:15, 0:20 numbered "001" to "003". An empty split list gives no rows.
        /// </summary>
        private List<LapTimeData> MakeLapTimeData()
        {
            var result = new List<LapTimeData>();
            TimeSpan? prevTime = null;

            List<TimeSpan> splitTimeList;
            // In demo mode the demo list is used when present, falling back to the normal list;
            // FinishButton_Clicked writes back to the same list by the same null test.
            if (App.Model.IsDemoMode)
            {
                splitTimeList = mStopwatchLog.SplitTimeListForDemoMode ?? mStopwatchLog.SplitTimeList;
            }
            else
            {
                splitTimeList = mStopwatchLog.SplitTimeList;
            }

            for (int i = 0; i < splitTimeList.Count; i++)
            {
                var splitTime = splitTimeList[i];

                var item = new LapTimeData();
                item.LapNo = CreateLapNo(i + 1);
                item.LapTime = prevTime != null ? splitTime - prevTime.Value : splitTime;

                result.Add(item);
                prevTime = splitTime;
            }

            return result;
        }

        /// <summary>
        /// Left-pads the number with zeros to at least three characters: 7 becomes "007" and 42
        /// becomes "042", while 1234 stays "1234".
        /// </summary>
        private string CreateLapNo(int aNo)
        {
            var no = aNo.ToString();

            while (no.Length < NUMBER_DIGIT_THREE)
            {
                no = "0" + no;
            }

            return no;
        }

        /// <summary>
        /// Each row is a StopwatchDataListCell whose three bindable properties are bound by name to
        /// the LapTimeData properties; only Checked raises change events, so the other two reach a
        /// cell only when its binding context is set.
        /// </summary>
        private CasioListView MakeLapTimeListView()
        {
            var dataTemplate = new DataTemplate(typeof(StopwatchDataListCell));

            dataTemplate.SetBinding(StopwatchDataListCell.LapNoProperty, "LapNo");
            dataTemplate.SetBinding(StopwatchDataListCell.LapTimeProperty, "LapTime");
            dataTemplate.SetBinding(StopwatchDataListCell.CheckedProperty, "Checked");

            var list = new CasioListView()
            {
                AutomationId = "ATListView_SW_Edit",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowHeight = CELL_HEIGHT,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = dataTemplate,
                ItemsSource = mViewContent,
                SelectionStyle = CasioListView.SelectionStyleState.None
            };

            list.ItemTapped += DeleteList_ItemTapped;

            return list;
        }

        /// <summary>
        /// Tapping a row toggles its Checked mark rather than selecting it; clearing SelectedItem
        /// keeps no row highlighted, and SendButtonIfNeed then shows or hides the delete footer
        /// from the new set of checks.
        /// </summary>
        private void DeleteList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
        {
            mViewList.SelectedItem = null;

            // ItemsSource holds LapTimeData rows, so the tapped item is cast directly.
            var content = (LapTimeData)aArg.Item;

            content.Checked = !content.Checked;

            SendButtonIfNeed();
        }

        private CasioLabel CreateNumberLabel(string text, string automationId)
        {
            var label = new CasioLabel
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 16,
                Text = text,
                FontSize = 26,
                HorizontalTextAlignment = TextAlignment.Center,
                AutomationId = automationId
            };

            return label;
        }

        /// <summary>
        /// Stacks a rounded, themed background shape and the entry in one AbsoluteLayout, both
        /// sized proportionally to fill it; the shape is added first so it is drawn beneath the
        /// entry.
        /// </summary>
        private AbsoluteLayout CreateEntryLayout(CasioEntry entry, int radius)
        {
            var shape = new CasioShapeView()
            {
                BackgroundColor = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_STOPWATCH_TIME_ENTRY),
                Margin = new Thickness(0, 0, 0, 0),
                BorderWidth = 0,
                Shape = CasioShapeView.ShapeType.RoundRectangle,
                CornerRadius = radius
            };

            var entryArea = new AbsoluteLayout();
            entryArea.Children.Add(shape);
            AbsoluteLayout.SetLayoutFlags(shape, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(shape, new Rectangle(0, 0, 1, 1));

            entryArea.Children.Add(entry);
            AbsoluteLayout.SetLayoutFlags(entry, AbsoluteLayoutFlags.SizeProportional);
            AbsoluteLayout.SetLayoutBounds(entry, new Rectangle(0, 0, 1, 1));

            return entryArea;
        }

        /// <summary>
        /// Maps an event sender back to the distance entry; any other sender gives null, which both
        /// handlers treat as nothing to do.
        /// </summary>
        private CasioEntry FindCasioEntry(object sender)
        {
            if (mDistanceEntry == sender)
            {
                return mDistanceEntry;
            }

            return null;
        }

        private void OnDistanceEntryUnfocused(object sender, FocusEventArgs e)
        {
            var entry = FindCasioEntry(sender);

            if (entry == null)
            {
                return;
            }

            // An empty distance becomes "0" when focus leaves, so the text read on Done parses to
            // zero.
            if (entry.Text.Length == 0)
            {
                string defaultText = "0";
                entry.Text = defaultText;
            }
        }

        /// <summary>
        /// Keeps the distance text a number with at most three decimals by putting the previous
        /// text back when a new value breaks the rules. Parsing first uses the UI culture. On
        /// failure, the decimal separator is swapped and the text is parsed again, so "1.5" is
        /// accepted under a culture that writes "1,5", and the reverse.
        /// </summary>
        private void OnDistanceEntryChanged(object sender, TextChangedEventArgs e)
        {
            var entry = FindCasioEntry(sender);

            if (entry == null)
            {
                return;
            }

            string text = e.NewTextValue;
            double value = 0;
            bool isParseable = DoubleTryParse(text, out value);
            if (!isParseable)
            {
                string parseText = null;
                if (text.Contains("."))
                {
                    parseText = text.Replace('.', ',');
                }
                else if (text.Contains(","))
                {
                    parseText = text.Replace(',', '.');
                }
                // parseText stays null when the text holds neither separator; TryParse then fails,
                // and the text is reverted unless it is empty.
                isParseable = DoubleTryParse(parseText, out value);
                if (!isParseable)
                {
                    // An empty field fails both parses but is left empty here;
                    // OnDistanceEntryUnfocused fills in "0" later.
                    if (e.NewTextValue.Length > 0)
                    {
                        entry.Text = e.OldTextValue;
                    }
                    return;
                }
            }

            // IndexOf gives -1 for a missing separator, so the text is reverted when neither
            // separator falls within its last four characters. "1.2345" (length 6, dot at 1, 1 <
            // 2) is reverted, while "1.234" is kept. "1234" with no separator (-1 < 0) is
            // reverted, while "123" (-1 < -1 fails) is kept.
            if (text.IndexOf('.') < e.NewTextValue.Length - 4 && text.IndexOf(',') < e.NewTextValue.Length - 4)
            {
                if (e.NewTextValue.Length > 0)
                {
                    entry.Text = e.OldTextValue;
                }
                return;
            }
        }

        private static bool IntTryParse(string text, out int value)
        {
            // NumberStyles.Integer accepts only digits with an optional leading sign and
            // surrounding white space.
            return int.TryParse(text, NumberStyles.Integer, CULTUREINFO, out value);
        }

        private static bool DoubleTryParse(string text, out double value)
        {
            // NumberStyles.Float allows a decimal point but no group separators, so under a
            // dot-decimal culture "1,5" fails instead of reading as 15, which lets the separator
            // swap in the callers take over.
            return double.TryParse(text, NumberStyles.Float, CULTUREINFO, out value);
        }

        /// <summary>
        /// Accepts empty text and the dash placeholders. Otherwise it requires an integer in the UI
        /// culture that is no longer than digit characters; e.g. "12" passes for 2 digits, "123"
        /// fails for 2, and "1a" fails to parse.
        /// </summary>
        private bool CheckNumberEntry(string text, int digit, CasioEntry entry)
        {
            if (text == null || text.Length == 0)
            {
                return true;
            }

            if (text == INVALID_ENTRY_TWO_DIGIT || text == INVALID_ENTRY_THREE_DIGIT)
            {
                return true;
            }

            int value = 0;

            bool isParseable = IntTryParse(text, out value);

            if (!isParseable)
            {
                return false;
            }

            if (text.Length > digit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the footer when any row is checked and hides it otherwise. The list is resized so
        /// its bottom stays above the footer: with the footer shown, the list loses 60, e.g. a
        /// 600-high area gives 350 instead of 410. An empty list counts as nothing checked.
        /// </summary>
        private void SendButtonIfNeed()
        {
            var isChecked = false;

            // Reads the rows back from ItemsSource, which is set to mViewContent, a
            // List<LapTimeData>.
            var contents = mViewList.ItemsSource as List<LapTimeData>;
            foreach (var content in contents)
            {
                if (content.Checked)
                {
                    isChecked = true;
                }
            }

            if (isChecked)
            {
                ShowFooterAnimation(true);
                double height = App.Model.Navigation.ContentsArea.Height;
                AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(mViewList, new Rectangle(0, 135, 1, height - CONTAINER_HEIGHT - 48 - DELETE_BUTTON_HEIGHT - 12));
            }
            else
            {
                HideFooterAnimation(true);
                double height = App.Model.Navigation.ContentsArea.Height;
                AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(mViewList, new Rectangle(0, 135, 1, height - CONTAINER_HEIGHT - 48 - 12));
            }
        }

        /// <summary>
        /// Returns the text of value left-padded with zeros to two characters; as value is 0 this
        /// gives "00".
        /// </summary>
        private string PaddingZero(CasioEntry entry)
        {
            int value = 0;
            int totalWidth = 2;
            string result = value.ToString();
            return result.PadLeft(totalWidth, '0');
        }

        /// <summary>
        /// Puts the Edit title in the bar, Done on the right wired to FinishButton_Clicked, and
        /// Cancel on the left wired to CancelButton_Clicked.
        /// </summary>
        protected void InitNavigationBar()
        {
            var label = new CasioLabel
            {
                Text = AppResources.edit,
                FontSize = 16,
                AutomationId = "ATLabel_SW_Edit_NavigationCenter",
                Margin = new Thickness(0, 0, LEFT_MARGIN, 0)
            };
            label.DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT;
            NavigationBar.PushTitleView(label);

            var rightButton =
                new CasioCompoundControl()
                {
                    AutomationId = "ATButton_SW_Edit_NavigationRight",
                    Margin = new Thickness(0, 0, LEFT_MARGIN, 0),
                    Children = {
                        new CasioLabel() {
                            AutomationId = "ATLabel_SW_Edit_NavigationRight",
                            DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                            Text = AppResources.done,
                            FontSize = IMAGE_VERTICAL_MARGIN,
                            TextColor = Color.White
                        }
                    }
                };
            rightButton.Clicked += FinishButton_Clicked;
            NavigationBar.PushRightView(rightButton);

            var leftButton =
                new CasioCompoundControl()
                {
                    AutomationId = "ATButton_SW_Edit_NavigationLeft",
                    Margin = new Thickness(LEFT_MARGIN, 0, 0, 0),
                    Children = {
                        new CasioLabel() {
                            AutomationId = "ATLabel_SW_Edit_NavigationLeft",
                            DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
                            Text = AppResources.cancel,
                            FontSize = 13,
                            TextColor = Color.White
                        }
                    }
                };
            leftButton.Clicked += CancelButton_Clicked;
            NavigationBar.PushLeftView(leftButton);
        }

        /// <summary>
        /// Commits the edits to mStopwatchLog in order: splits (only after a delete), title, then
        /// distance. It then saves the log through AppSettings before leaving the page.
        /// </summary>
        private void FinishButton_Clicked(object sender, EventArgs e)
        {
            if (mUpdateData != null)
            {
                // Writes to the same list MakeLapTimeData read: the demo list when it exists in
                // demo mode, otherwise the normal list.
                if (App.Model.IsDemoMode)
                {
                    if (mStopwatchLog.SplitTimeListForDemoMode != null)
                    {
                        mStopwatchLog.SplitTimeListForDemoMode = mUpdateData;
                    }
                    else
                    {
                        mStopwatchLog.SplitTimeList = mUpdateData;
                    }
                }
                else
                {
                    mStopwatchLog.SplitTimeList = mUpdateData;
                }
            }

            mStopwatchLog.Title = mTitleEntry.Text;
            double newDistance = -1f;
            bool isParsed = DoubleTryParse(mDistanceEntry.Text, out newDistance);
            // On a first failure the decimal separator is swapped and the text parsed again, as in
            // OnDistanceEntryChanged; e.g. "2.5" becomes "2,5".
            if (!isParsed)
            {
                string inputText = null;
                if (mDistanceEntry.Text.Contains("."))
                {
                    inputText = mDistanceEntry.Text.Replace('.', ',');
                }
                else if (mDistanceEntry.Text.Contains(","))
                {
                    inputText = mDistanceEntry.Text.Replace(',', '.');
                }
                isParsed = DoubleTryParse(inputText, out newDistance);
            }

            // TryParse sets its out value to 0 when it fails, so only a negative result is skipped
            // here; a text that parses neither way is saved as 0.
            if (newDistance >= 0)
            {
                mStopwatchLog.Distance = newDistance;
            }

            var settings = AppSettings.Instance;
            // Saved before Pop, so the log is written before the page leaves.
            settings.UpdateStopWatchLog(mStopwatchLog);

            Navigation.Pop();
        }

        /// <summary>
        /// Leaves without touching mStopwatchLog, so the edits held in the entries, mViewContent
        /// and mUpdateData go away with the page.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            Navigation.Pop();
        }

        /// <summary>
        /// Removes the checked laps without changing the remaining split times, because each
        /// checked lap's duration is first added to the lap after it. The loop runs forward, so a
        /// run of checked laps carries its sum on: laps of 10, 15 and 20 s with the first two
        /// checked become 10, 25, 45, leaving one lap of 45 s that ends at the old third split. A
        /// checked last lap has no next lap, and its time is dropped.
        /// </summary>
        private void DeleteButton_Clicked(object sender, EventArgs e)
        {
            for (int i = 0; i < mViewContent.Count; i++)
            {
                var content = mViewContent[i];
                if (content.Checked && i != mViewContent.Count - 1)
                {
                    var nextContent = mViewContent[i + 1];
                    nextContent.LapTime += content.LapTime;
                }
            }

            mViewContent.RemoveAll(item => item.Checked == true);

            // Renumbers the remaining rows from "001" so the numbers stay consecutive after
            // removal.
            for (int i = 0; i < mViewContent.Count; i++)
            {
                var content = mViewContent[i];
                var index = i + 1;
                content.LapNo = CreateLapNo(index);
            }

            // LapNo and LapTime raise no change events, so the source is set to null and back to
            // make the list rebuild its cells with the new values.
            mViewList.BeginRefresh();
            mViewList.ItemsSource = null;
            mViewList.ItemsSource = mViewContent;
            mViewList.EndRefresh();

            // The checked rows are gone, so the footer is hidden directly instead of through
            // SendButtonIfNeed.
            HideFooterAnimation(true);

            // Kept until Done; each later delete replaces it with splits built from the current
            // rows.
            mUpdateData = MakeSplitTimeList(mViewContent);
        }

        /// <summary>
        /// Inverse of MakeLapTimeData, computed as a running sum of lap times: laps of 10 and 35 s
        /// give splits of 10 and 45 s. An empty list gives an empty list, which Done then stores as
        /// the split list.
        /// </summary>
        private List<TimeSpan> MakeSplitTimeList(List<LapTimeData> list)
        {
            List<TimeSpan> result = new List<TimeSpan>();

            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    result.Add(list[i].LapTime);
                }
                else
                {
                    result.Add(result[i - 1] + list[i].LapTime);
                }
            }

            return result;
        }

        /// <summary>
        /// With animation, slides the footer to its resting place over 200 ms; without it, puts the
        /// footer at TranslationY 0 at once and marks it visible.
        /// </summary>
        private void ShowFooterAnimation(bool aAnimation)
        {
            if (aAnimation)
            {
                double startY = 0;
                ShowFooterAnimation(mFooterControl, 200, startY);
            }
            else
            {
                mFooterControl.TranslationY = 0;
                mFooterVisible = true;
            }
        }

        /// <summary>
        /// Does nothing when the footer is already shown or showing. The callback multiplies the
        /// offset captured at the start by the animated value, so 1 leaves the footer where it was
        /// and 0 puts it at rest, with CubicOut easing.
        /// </summary>
        private void ShowFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            if (mFooterVisible) return;
            mFooterVisible = true;

            if (mFooterAnimationName != null)
            {
                // A running hide is aborted first; OnAnimationAborted then snaps the footer to the
                // position named by mFooterVisible, which is already set.
                AbortAnimation(mFooterAnimationName);
            }

            double startX = aFooter.TranslationX;
            double startY = aFooter.TranslationY;

            Action<double> callback = (v) =>
            {
                aFooter.TranslationX = v * startX;
                aFooter.TranslationY = v * startY;
            };

            mFooterAnimations = new Animation();
            CasioAnimUtils.AddAnimation(mFooterAnimations, callback,
                                aAnimLength, 0,
                                aAnimLength, 1,
                                0, Easing.CubicOut);

            // The finish callback clears the stored name, so a later show or hide knows there is
            // nothing to abort; frames are requested every 16 ms.
            mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null, () => { mFooterAnimationName = null; }, 16);
        }

        /// <summary>
        /// With animation, slides the footer 60 down over 200 ms; without it, sets TranslationY to
        /// 60 at once, which InitLayout uses for the initial hidden state.
        /// </summary>
        private void HideFooterAnimation(bool aAnimation)
        {
            if (aAnimation)
            {
                double finalYPos = DELETE_BUTTON_HEIGHT;
                HideFooterAnimation(mFooterControl, 200, finalYPos);
            }
            else
            {
                mFooterControl.TranslationY = DELETE_BUTTON_HEIGHT;
                mFooterVisible = false;
            }
        }

        /// <summary>
        /// Does nothing when the footer is already hidden or hiding. The callback maps the animated
        /// value onto 0 to aFinalYPos, so 0 is the resting place and 1 is 60 below it, out of the
        /// footer's 60-high slot at the bottom.
        /// </summary>
        private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos)
        {
            if (!mFooterVisible) return;
            mFooterVisible = false;

            if (mFooterAnimationName != null)
            {
                AbortAnimation(mFooterAnimationName);
            }

            Action<double> callback = (v) =>
            {
                aFooter.TranslationY = v * aFinalYPos;
            };

            mFooterAnimations = new Animation();
            CasioAnimUtils.AddAnimation(mFooterAnimations, callback,
                            aAnimLength, 0,
                            aAnimLength, 0,
                            1, Easing.CubicIn);

            mFooterAnimationName = StartAnimation(mFooterAnimations, aAnimLength, null, () => { mFooterAnimationName = null; }, 16);
        }

        /// <summary>
        /// When the current footer animation is aborted, the footer jumps to the end of the move
        /// that mFooterVisible names: 0 when shown and 60 when hidden, so an interrupted slide is
        /// not left halfway.
        /// </summary>
        protected override void OnAnimationAborted(string name)
        {
            base.OnAnimationAborted(name);
            if (name == mFooterAnimationName)
            {
                mFooterControl.TranslationY = mFooterVisible ? 0 : DELETE_BUTTON_HEIGHT;
            }
        }

        /// <summary>
        /// Row model for one lap. Only Checked raises a change event, which is enough for taps;
        /// changes to LapNo or LapTime need the list to be rebound, as the delete handler does.
        /// </summary>
        public class LapTimeData : INotifyPropertyChanged
        {
            private bool mChecked;

            public string LapNo { get; set; } = "";
            public TimeSpan LapTime { get; set; }

            public bool Checked
            {
                get { return mChecked; }
                set
                {
                    mChecked = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Checked"));
                    }
                }
            }

            public LapTimeData()
            {
                Checked = false;
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Bottom bar holding one Delete button, 60 high and as wide as the contents area; the
        /// page's appearing and disappearing hooks wire its Clicked event.
        /// </summary>
        private class FooterControl : AbsoluteLayout
        {
            public CasioCompoundControl DeleteButton { get; set; }

            public FooterControl()
            {
                CasioTheme theme = App.Model.AppTheme();

                double width = App.Model.Navigation.ContentsArea.Width;

                var title = new CasioLabel
                {
                    Text = AppResources.delete,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.FromHex("ffffff"),
                    FontSize = 14
                };
                AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.PositionProportional);
                // Centres the title in the button through proportional position 0.5, 0.5 at its
                // natural size.
                AbsoluteLayout.SetLayoutBounds(title, new Rectangle(0.5, 0.5, AutoSize, AutoSize));

                DeleteButton = new CasioCompoundControl()
                {
                    AutomationId = "ATButton_SW_Edit_FooterCenter",
                    Children = { title },
                    WidthRequest = width,
                    HeightRequest = DELETE_BUTTON_HEIGHT
                };

                Children.Add(DeleteButton);
            }

            /// <summary>
            /// Places DeleteButton at the footer's top left, using the width and height it
            /// requested in the constructor.
            /// </summary>
            public void LayoutContent(double aWidth, double aHeight)
            {
                var util = DependencyService.Get<IDependencyUtils>();
                AbsoluteLayout.SetLayoutFlags(DeleteButton, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(DeleteButton, new Rectangle(0, 0, DeleteButton.WidthRequest, DeleteButton.HeightRequest));
            }
        }

        /// <summary>
        /// List cell that copies its bound lap values into a ListItemView. All three values are
        /// pushed to the view whenever the binding context changes; after that only Checked is
        /// forwarded, as it is the only value a tap changes on a shown row.
        /// </summary>
        private class StopwatchDataListCell : CasioCell
        {
            internal static readonly BindableProperty LapNoProperty =
                BindableProperty.Create("LapNo", typeof(string), typeof(StopwatchDataListCell), "");
            internal string LapNo
            {
                get { return (string)GetValue(LapNoProperty); }
                set { SetValue(LapNoProperty, value); }
            }
            internal static readonly BindableProperty LapTimeProperty =
                BindableProperty.Create("LapTime", typeof(TimeSpan), typeof(StopwatchDataListCell), default(TimeSpan));
            internal TimeSpan LapTime
            {
                get { return (TimeSpan)GetValue(LapTimeProperty); }
                set { SetValue(LapTimeProperty, value); }
            }

            internal static readonly BindableProperty CheckedProperty =
                BindableProperty.Create("Checked", typeof(bool), typeof(StopwatchLogListCheckedCell), false);

            internal bool Checked
            {
                get { return (bool)GetValue(CheckedProperty); }
                set { SetValue(CheckedProperty, value); }
            }

            /// <summary>
            /// Passed to ListItemView.Relayout on each binding context change; both default to 0.
            /// </summary>
            internal static double ContainerWidth { private get; set; } = 0;
            internal static double ContainerHeight { private get; set; } = 0;

            internal static AppSettings.DistanceUnit DistanceUnit { private get; set; } =
                                                    AppSettings.DistanceUnit.Km;

            private ListItemView mContent;

            public StopwatchDataListCell()
            {
                mContent = new ListItemView();
                View = mContent;
            }

            /// <summary>
            /// Copies every bound value into the view and lays it out again, so each row shown gets
            /// its own number, time and mark.
            /// </summary>
            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                mContent.No = LapNo;
                mContent.LapTime = LapTime;
                mContent.Checked = Checked;
                mContent.Relayout(ContainerWidth, ContainerHeight);
            }

            protected override void OnPropertyChanged(string aPropertyName = null)
            {
                base.OnPropertyChanged(aPropertyName);

                if (aPropertyName == "Checked")
                {
                    mContent.Checked = Checked;
                }
            }

            /// <summary>
            /// Row layout inside a 42-high cell: check mark in the first 55 units, lap number from
            /// x 55 and lap time from x 111, with a separator along the bottom edge starting at x
            /// 55.
            /// </summary>
            private class ListItemView : AbsoluteLayout
            {

                private CasioLabel mNoLabel;
                private ColoredTimeLabel mLapTimeLabel;
                private CasioImage mCheckMark;
                private CasioSeparator mSeparator;

                private string mNo = "";
                private TimeSpan mLapTime;
                private bool mChecked;

                internal string No
                {
                    get { return mNo; }
                    // Each setter updates its control at once, so the stored field and the
                    // displayed text stay in step.
                    set { mNo = value; mNoLabel.Text = mNo; }
                }
                internal TimeSpan LapTime
                {
                    get { return mLapTime; }
                    set { mLapTime = value; mLapTimeLabel.Time = mLapTime; }
                }
                internal bool Checked
                {
                    get { return mChecked; }
                    set
                    {
                        mChecked = value;
                        // A checked row shows the delete mark image, and an unchecked row shows
                        // the select mark.
                        if (mChecked)
                        {
                            mCheckMark.Source = "cmn_list_delete_btn";
                        }
                        else
                        {
                            mCheckMark.Source = "cmn_list_select_btn";
                        }
                    }
                }

                public ListItemView()
                {
                    var theme = App.Model.AppTheme();

                    mNoLabel = new CasioLabel()
                    {
                        DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = IMAGE_VERTICAL_MARGIN,
                        TextColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                        Ellipsize = CasioLabel.CasioLabelTruncate.End,
                        MaxLines = 1
                    };

                    mLapTimeLabel = new ColoredTimeLabel()
                    {
                        DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
                        FontSize = IMAGE_VERTICAL_MARGIN,
                        HeadColor = Color.FromHex("333333"),
                        TailColor = theme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
                    };

                    mCheckMark = new CasioImage()
                    {
                        WidthRequest = 22,
                        HeightRequest = 22,
                    };

                    mSeparator = new CasioSeparator
                    {
                        HeightRequest = 0.5f,
                        BackgroundColor = theme.GetBackgroundColor(CasioSeparator.ThemeKey)
                    };

                    HorizontalOptions = LayoutOptions.FillAndExpand;
                    BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL);
                    Children.Add(mNoLabel);
                    Children.Add(mLapTimeLabel);
                    Children.Add(mCheckMark);
                    Children.Add(mSeparator);
                }

                /// <summary>
                /// Shared by every row view; fetched once when the type is first used.
                /// </summary>
                private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

                internal void Relayout(double aWidth, double aHeight)
                {
                    double width = App.Model.Navigation.ContentsArea.Width;

                    mNoLabel.HorizontalTextAlignment = TextAlignment.Center;
                    // Number column width is the measured text plus 10, enough for the three-digit
                    // numbers from CreateLapNo.
                    var noLabelWidth = mUtil.GetMeasureText(mNoLabel) + VERTICAL_MARGIN;
                    AbsoluteLayout.SetLayoutFlags(mNoLabel, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mNoLabel, new Rectangle(55, 0.5, noLabelWidth, AutoSize));

                    var lapTimeWidth = mLapTimeLabel.MinimumWidthRequest;
                    AbsoluteLayout.SetLayoutFlags(mLapTimeLabel, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mLapTimeLabel, new Rectangle(111, 0.5, lapTimeWidth, AutoSize));

                    // Centres the 22-wide mark in the 55-wide first column: (55 - 22) / 2 = 16.5.
                    double x = (55 - mCheckMark.WidthRequest) / 2;
                    AbsoluteLayout.SetLayoutFlags(mCheckMark, AbsoluteLayoutFlags.YProportional);
                    AbsoluteLayout.SetLayoutBounds(mCheckMark, new Rectangle(x, 0.5, AutoSize, AutoSize));

                    AbsoluteLayout.SetLayoutFlags(mSeparator, AbsoluteLayoutFlags.WidthProportional);
                    // Separator sits at y 41.5, so its 0.5 height ends on the bottom edge of the
                    // 42-high row.
                    AbsoluteLayout.SetLayoutBounds(mSeparator, new Rectangle(55, CELL_HEIGHT - 0.5, 1, AutoSize));

                    // Set only once per view, so the id keeps the first lap number shown, e.g.
                    // "ATListView_SW_Edit_001".
                    if (AutomationId == null)
                    {
                        AutomationId = "ATListView_SW_Edit_" + mNoLabel.Text;
                    }
                }
            }
        }
    }
}
