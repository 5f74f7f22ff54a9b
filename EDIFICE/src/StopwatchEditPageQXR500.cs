/*
 * Shows an edit screen for one saved stopwatch log, letting the user rename it, change its
 * distance and delete laps before saving. The constructor turns the log's cumulative split times
 * into per-lap rows, builds the layout and then fills the navigation bar. Tapping a row toggles
 * its check mark, and the footer delete button slides in while any row is checked. Deleting merges
 * each checked lap's time into the next row and keeps the rebuilt split list in a pending field.
 * Done writes the pending splits, title and distance back to the log and saves it; Cancel just
 * pops the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE {
	/// <summary>
	/// Edit page whose layout depends on the contents area size read once at construction, so
	/// bounds are fixed values rather than responses to resizing.
	/// </summary>
	class StopwatchEditPageQXR500 : GshockAppPage {
		const double DELETE_BUTTON_HEIGHT = 60;
		const int CELL_HEIGHT = 42;
		const double LEFT_MARGIN = 15;
		const double RIGHT_MARGIN = 20;
		const double VERTICAL_MARGIN = 10;
		const double SWITCH_LAYOUT_HEIGHT = 50;
		const double IMAGE_VERTICAL_MARGIN = 17;
		const double TITLE_HEIGHT = 65;
		const double DISTANCE_HEIGHT = 65;
		/// <summary>
		/// Height of the title row plus the distance row, 65 + 65 = 130; it is also used as an x
		/// offset and as the list's top reference.
		/// </summary>
		const double CONTAINER_HEIGHT = TITLE_HEIGHT + DISTANCE_HEIGHT;
		/// <summary>
		/// Captured once when the type is initialised, so later UI culture changes do not affect
		/// parsing here.
		/// </summary>
		static readonly CultureInfo CULTUREINFO = CultureInfo.CurrentUICulture;

		private IWatch mWatch;

		private AppSettings.StopwatchLog mStopwatchLog;

		/// <summary>
		/// Row model for one lap: LapTime is the lap's own duration, not the cumulative split.
		/// </summary>
		internal class LapTimeData : INotifyPropertyChanged {
			public string LapNo { get; set; } = "";
			public TimeSpan LapTime { get; set; }

			private bool mChecked;
			public bool Checked {
				get {
					return this.mChecked;
				}
				set {
					// Only Checked raises PropertyChanged, so toggling a row updates its cell in
					// place; LapNo and LapTime changes need the list to be reset to show.
					this.mChecked = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Checked"));
				}
			}

			public LapTimeData() {
				this.Checked = false;
			}

			public event PropertyChangedEventHandler PropertyChanged;
		}

		/// <summary>
		/// Cumulative split times rebuilt after a delete; stays null until a delete happens, which
		/// tells FinishButton_Clicked whether the split list needs writing.
		/// </summary>
		List<TimeSpan> mUpdateData;
		
		/// <summary>
		/// Same list instance that the list view uses as ItemsSource; deletes edit it in place.
		/// </summary>
		List<LapTimeData> mViewContent;

		CasioEntry mTitleEntry;

		CasioEntry mDistanceEntry;

		CasioListView mViewList;
		FooterControl mFooterControl;

		/// <summary>
		/// Current footer slide animation and its running name; the name is null when nothing is
		/// running.
		/// </summary>
		Animation mFooterAnimations = new Animation();

		String mFooterAnimationName;
		/// <summary>
		/// True when the footer is shown or sliding in; the animation methods use it to ignore
		/// repeated requests in the same direction.
		/// </summary>
		bool mFooterVisible;

		public StopwatchEditPageQXR500(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog) {
			this.mStopwatchLog = aStopwatchLog;
			this.mWatch = aWatch;

			// Rows must exist before InitLayout, because MakeLapTimeListView binds them as the
			// list's items.
			this.mViewContent = this.MakeLapTimeData();

			this.InitLayout();

			this.InitNavigationBar();
		}

		protected override void OnAppearingStarted() {
			base.OnAppearingStarted();

			// Subscribed on each appearance and removed when disappearing finishes, so one delete
			// tap runs the handler once even after the page reappears.
			this.mFooterControl.DeleteButton.Clicked += this.DeleteButton_Clicked;
		}

		protected override void OnDisappearingStarted() {
			// Both entries lose focus before the page starts leaving.
			this.mTitleEntry.Unfocus();
			this.mDistanceEntry.Unfocus();
			base.OnDisappearingStarted();
		}

		protected override void OnDisappearingFinished() {
			this.mFooterControl.DeleteButton.Clicked -= this.DeleteButton_Clicked;

			base.OnDisappearingFinished();
		}

		public override void Dispose() {
			// Detaches the row tap handler and pops the three navigation bar views that
			// InitNavigationBar pushed.
			if (null != this.mViewList) {
				this.mViewList.ItemTapped -= this.DeleteList_ItemTapped;
				this.mViewList = null;
			}

			if (this.NavigationBar != null) {
				this.NavigationBar.PopTitleView();
				this.NavigationBar.PopLeftView();
				this.NavigationBar.PopRightView();
			}

			base.Dispose();
		}

		private void InitLayout() {
			IDependencyUtils lDepends = DependencyService.Get<IDependencyUtils>();
			ICasioTheme lTheme = App.Model.AppTheme();

			double lWidth = App.Model.Navigation.ContentsArea.Width;

			CasioLabel lTitleLabel = new CasioLabel {
				AutomationId	   = "ATLabel_SW_Edit_Title",
				HorizontalOptions  = LayoutOptions.Start,
				VerticalOptions	   = LayoutOptions.Center,
				Margin			   = new Thickness(LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN),
				Text			   = AppResources.title,
				FontSize		   = 13,
				MinimumFontSize	   = VERTICAL_MARGIN,
				WidthRequest	   = 100,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor		   = Color.FromHex("7fffffff"),
				Ellipsize		   = CasioLabel.CasioLabelTruncate.End,
				MaxLines		   = 1,
			};

			// Width leaves room for both margins, the measured label text and a further 30 units.
			CasioEntry lEntry = new CasioEntry {
				FontSize			   = 13,
				WidthRequest		   = lWidth - LEFT_MARGIN - RIGHT_MARGIN - lDepends.GetMeasureText(lTitleLabel) - 30,
				HeightRequest		   = 45,
				TextColor			   = App.Model.AppTheme().GetTextColor(CasioEntry.ThemeKey),
				Text				   = mStopwatchLog.Title,
				Margin				   = new Thickness(VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0),
				HorizontalOptions	   = LayoutOptions.Start,
				VerticalOptions		   = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				AutomationId = "ATEntry_SW_Edit_Title"
			};

			// Wraps the entry in a rounded background of radius 3 that fills the same bounds.
			AbsoluteLayout lEntryLayout = this.CreateEntryLayout(lEntry, 3);
			mTitleEntry = lEntry;

			RelativeLayout lTitleRootLayout = new RelativeLayout {
				HeightRequest		   = 45,
				Margin				   = new Thickness(0, 0, 0, 0),
			};
			lTitleRootLayout.Children.Add(lTitleLabel,
											Constraint.Constant(0), Constraint.Constant(0),
											Constraint.Constant(100), Constraint.Constant(TITLE_HEIGHT));
			// Entry starts at x = 130 and is 10 units down; its width is the parent width minus
			// 130 and minus 10 more on the right.
			lTitleRootLayout.Children.Add(lEntryLayout,
											Constraint.Constant(CONTAINER_HEIGHT), Constraint.Constant(VERTICAL_MARGIN),
											Constraint.RelativeToParent((p) => { return p.Width - CONTAINER_HEIGHT - VERTICAL_MARGIN; }),
											Constraint.Constant(45));

			CasioSeparator lLine = new CasioSeparator{
				HeightRequest			 = 0.5,
				HorizontalOptions		 = LayoutOptions.FillAndExpand,
				VerticalOptions			 = LayoutOptions.End,
				Margin					 = new Thickness(VERTICAL_MARGIN, 0, 0, 0),
				BackgroundColor			 = App.Model.AppTheme().GetBackgroundColor(CasioSeparator.ThemeKey),
			};

			StackLayout lTitleLayout = new StackLayout{
				HeightRequest		 = TITLE_HEIGHT,
				Orientation			 = StackOrientation.Vertical,
				HorizontalOptions	 = LayoutOptions.FillAndExpand,
				VerticalOptions		 = LayoutOptions.Center,
				Spacing				 = 0,
				Children			 = {
							lTitleRootLayout,
							lLine,
						},
			};

			CasioLabel lDistanceLabel = new CasioLabel {
				AutomationId	   = "ATLabel_SW_Edit_Distance",
				HorizontalOptions  = LayoutOptions.Start,
				VerticalOptions	   = LayoutOptions.Center,
				Margin			   = new Thickness(LEFT_MARGIN, VERTICAL_MARGIN, RIGHT_MARGIN, VERTICAL_MARGIN),
				Padding			   = new Thickness(0, 0, 0, 0),
				Text			   = AppResources.distance_setting,
				FontSize		   = 13,
				MinimumFontSize	   = VERTICAL_MARGIN,
				WidthRequest	   = 100,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor		   = Color.FromHex("7fffffff"),
				Ellipsize		   = CasioLabel.CasioLabelTruncate.End,
				MaxLines		   = 1,
			};

			// Distance text is formatted with three decimals, for example 5 becomes 5.000 in a
			// culture using a dot; the separator follows the current culture while parsing uses
			// the UI culture, which is why the handlers also retry with the other separator.
			CasioEntry lDistanceEntry = new CasioEntry{
				AutomationId = "ATEntry_SW_Edit_Distance",
				HorizontalOptions			= LayoutOptions.Start,
				VerticalOptions				= LayoutOptions.CenterAndExpand,
				WidthRequest				= lWidth - LEFT_MARGIN - RIGHT_MARGIN - lDepends.GetMeasureText(lDistanceLabel),
				HeightRequest				= 45,
				Keyboard					= Keyboard.Numeric,
				Margin						= new Thickness(VERTICAL_MARGIN, 0, VERTICAL_MARGIN, 0),
				HorizontalTextAlignment		= TextAlignment.Start,
				VerticalTextAlignment		= CasioEntry.Alignment.Center,
				FontSize					= 13,
				TextColor					= App.Model.AppTheme().GetTextColor(CasioEntry.ThemeKey),
				Text						= mStopwatchLog.Distance.ToString("F3"),
				RegexPattern				= @"^\d{0,3}[,.]?\d{0,3}$"
			};

			AbsoluteLayout lDistanceEntryLayout = this.CreateEntryLayout(lDistanceEntry, 3);
			mDistanceEntry = lDistanceEntry;
			mDistanceEntry.TextChanged += this.OnDistanceEntryChanged;
			mDistanceEntry.Unfocused += this.OnDistanceEntryUnfocused;

			AppSettings lSettings = AppSettings.Instance;
			// Unit text is chosen from the distance unit stored for this watch's identifier: km
			// for Km, otherwise mi.
			CasioLabel lDistanceUnitLabel = new CasioLabel {
				AutomationId = "ATLabel_SW_Edit_DistanceUnit",
				HorizontalOptions  = LayoutOptions.Start,
				VerticalOptions	   = LayoutOptions.Center,
				Margin			   = new Thickness(7.5, 0, VERTICAL_MARGIN, 0),
				Text			   = lSettings.GetDistanceUnit(this.mWatch.Identifier) == AppSettings.DistanceUnit.Km ? AppResources.km : AppResources.mi,
				FontSize		   = 13,
				WidthRequest	   = 25,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor		   = Color.FromHex("7fffffff"),
			};

			RelativeLayout lDistanceTitleRootLayout = new RelativeLayout {
				HeightRequest	= 45,
				Margin			= new Thickness(0, 0, 0, 0),
			};
			lDistanceTitleRootLayout.Children.Add(lDistanceLabel,
													Constraint.Constant(0), Constraint.Constant(0),
													Constraint.Constant(CONTAINER_HEIGHT), Constraint.Constant(DISTANCE_HEIGHT));
			lDistanceTitleRootLayout.Children.Add(lDistanceEntryLayout,
													Constraint.Constant(CONTAINER_HEIGHT),
													Constraint.Constant(VERTICAL_MARGIN),
													Constraint.RelativeToParent((p) => { return p.Width - CONTAINER_HEIGHT - VERTICAL_MARGIN - SWITCH_LAYOUT_HEIGHT; }),
													Constraint.Constant(45));
			// Unit label occupies the rightmost 50 units; the distance entry above is narrowed by
			// the same 50 so they do not overlap.
			lDistanceTitleRootLayout.Children.Add(lDistanceUnitLabel, 
													Constraint.RelativeToParent((p) => { return p.Width - SWITCH_LAYOUT_HEIGHT; }),
													Constraint.Constant(0),
													Constraint.Constant(SWITCH_LAYOUT_HEIGHT),
													Constraint.Constant(DISTANCE_HEIGHT));

			StackLayout lDistanceTitleLayout = new StackLayout{
				HeightRequest		 = DISTANCE_HEIGHT,
				Orientation			 = StackOrientation.Vertical,
				HorizontalOptions	 = LayoutOptions.FillAndExpand,
				VerticalOptions		 = LayoutOptions.Center,
				Children			 = {
							lDistanceTitleRootLayout,
						},
			};

			this.mViewList = this.MakeLapTimeListView();

			mFooterControl = new FooterControl(){ BackgroundColor = Color. FromHex("787878")};
			mFooterControl.LayoutContent(App.Model.Navigation.ContentsArea.Width, DELETE_BUTTON_HEIGHT);

			// Footer is anchored to the bottom edge (proportional y of 1) at full width and a
			// fixed 60 height.
			AbsoluteLayout.SetLayoutFlags(mFooterControl, AbsoluteLayoutFlags.XProportional|AbsoluteLayoutFlags.WidthProportional|AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(mFooterControl, new Rectangle(0, 1, 1, DELETE_BUTTON_HEIGHT));
			// Starts hidden without animation: TranslationY of 60 pushes the footer below the
			// bottom edge and clears the visible flag.
			this.HideFooterAnimation(false);

			StackLayout layout = new StackLayout{
				Orientation			 = StackOrientation.Vertical,
				HorizontalOptions	 = LayoutOptions.FillAndExpand,
				VerticalOptions		 = LayoutOptions.FillAndExpand,
				BackgroundColor      = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_CELL),
				Spacing				 = 0,
				Children			 = {
							lTitleLayout,
							lDistanceTitleLayout
						},
			};

			AbsoluteLayout.SetLayoutFlags(layout, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(layout, new Rectangle(0, 0, 1, CONTAINER_HEIGHT));

			double lHeight = App.Model.Navigation.ContentsArea.Height;
			// List sits at y = 135 below the 130-high top block; its height is the contents height
			// minus 130, 48 and 12, with no footer room since nothing is checked yet.
			AbsoluteLayout.SetLayoutFlags(mViewList, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(mViewList, new Rectangle(0,
																	135,
																	1,
																	lHeight - CONTAINER_HEIGHT - 48 - 12));

			AbsoluteLayout lLayout = new AbsoluteLayout {
				WidthRequest = App.Model.Navigation.ContentsArea.Width,
				Children = {
						layout,
						mViewList,
						mFooterControl,
				}
			};

			this.Content = lLayout;
		}

		/// <summary>
		/// Converts cumulative splits into per-lap durations by subtracting the previous split.
		/// Example: splits 1:00, 2:30, 4:00 give laps 1:00, 1:30, 1:30, numbered 001 to 003.
		/// </summary>
		private List<LapTimeData> MakeLapTimeData() {
			List<LapTimeData> result = new List<LapTimeData>();

			TimeSpan? lPrevLap = null;
			List<TimeSpan> splitTimeList;
			// In demo mode the demo split list is read when present, otherwise the normal list;
			// FinishButton_Clicked chooses the same way so edits go back to the list that was
			// read.
			if (App.Model.IsDemoMode) {
				if(this.mStopwatchLog.SplitTimeListForDemoMode != null) {
					splitTimeList = this.mStopwatchLog.SplitTimeListForDemoMode;
				} else {
					splitTimeList = this.mStopwatchLog.SplitTimeList;
				}
			} else {
				splitTimeList = this.mStopwatchLog.SplitTimeList;
			}
			for (int k = 0; k < splitTimeList.Count; k++) {
				TimeSpan lLap = splitTimeList[k];
				LapTimeData lLaplist = new LapTimeData();
				lLaplist.LapNo = this.CreateLapNo(k + 1);
				lLaplist.LapTime = (lPrevLap.HasValue ? lLap - lPrevLap.Value : lLap);
				result.Add(lLaplist);

				lPrevLap = lLap;
			}

			return result;
		}

		/// <summary>
		/// Left-pads with zeros to three characters: 7 becomes 007, 42 becomes 042; numbers of four
		/// or more digits are left unchanged.
		/// </summary>
		private string CreateLapNo(int aNo) {
			String lLapNo = aNo.ToString();
			while (lLapNo.Length < 3) {
				lLapNo = '0' + lLapNo;
			}

			return lLapNo;
		}

		/// <summary>
		/// Each row binds LapNo, LapTime and Checked from a LapTimeData item into a
		/// StopwatchDataListCell.
		/// </summary>
		private CasioListView MakeLapTimeListView() {
			DataTemplate lTemplate = new DataTemplate(typeof(StopwatchDataListCell));
			lTemplate.SetBinding(StopwatchDataListCell.LapNoProperty, "LapNo");
			lTemplate.SetBinding(StopwatchDataListCell.LapTimeProperty, "LapTime");
			lTemplate.SetBinding(StopwatchDataListCell.CheckedProperty, "Checked");

			CasioListView lCasioListView = new CasioListView{
				AutomationId = "ATListView_SW_Edit",
				HorizontalOptions   = LayoutOptions.FillAndExpand,
				RowHeight		    = CELL_HEIGHT,
				SeparatorVisibility = SeparatorVisibility.None,
				ItemTemplate	    = lTemplate,
				SelectionStyle	    = CasioListView.SelectionStyleState.None,
			};

			lCasioListView.ItemsSource = this.mViewContent;
			lCasioListView.ItemTapped += this.DeleteList_ItemTapped;

			return lCasioListView;
		}

		void DeleteList_ItemTapped(object aSender, ItemTappedEventArgs aArg) {
			// Clears the selection so no row stays highlighted; the check mark is the only
			// selection state the page uses.
			this.mViewList.SelectedItem = null;
			LapTimeData item = (LapTimeData)aArg.Item;
			item.Checked = !item.Checked;
			// Recomputes footer visibility and list height from all rows after each toggle.
			this.SendButtonIfNeed();
		}

		private AbsoluteLayout CreateEntryLayout(CasioEntry entry, int radius) {
			CasioShapeView shapeView = new CasioShapeView() {
				BackgroundColor = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_STOPWATCH_TIME_ENTRY),
				BorderWidth = 0,
				CornerRadius = radius,
				Margin = new Thickness(0, 0, 0, 0),
				Shape = CasioShapeView.ShapeType.RoundRectangle
			};

			AbsoluteLayout container = new AbsoluteLayout();
			container.Children.Add(shapeView);
			AbsoluteLayout.SetLayoutFlags(shapeView, AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds(shapeView, new Rectangle(0, 0, 1, 1));

			container.Children.Add(entry);
			AbsoluteLayout.SetLayoutFlags(entry, AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds(entry, new Rectangle(0, 0, 1, 1));

			return container;
		}

		/// <summary>
		/// Returns the distance entry only when it raised the event; any other sender gives null
		/// and the handlers do nothing.
		/// </summary>
		private CasioEntry FindCasioEntry(object sender) {
			if (this.mDistanceEntry == sender) {
				return this.mDistanceEntry;
			}
			return null;
		}

		private void OnDistanceEntryUnfocused(object sender, FocusEventArgs e) {
			CasioEntry entry = this.FindCasioEntry(sender);
			if (entry == null) {
				return;
			}

			// An emptied distance field becomes 0 when focus leaves it.
			if (entry.Text.Length == 0) {
				string number = "0";
				entry.Text = number;
			}
		}
		
		/// <summary>
		/// Rejects an edit by restoring the previous text. Text that fails parsing with both
		/// separators is reverted, except the empty string, which is allowed while typing.
		/// </summary>
		private void OnDistanceEntryChanged(Object sender, TextChangedEventArgs e) {
			CasioEntry entry = this.FindCasioEntry(sender);
			if (entry == null) {
				return;
			}
			
			String inputTxt = e.NewTextValue;
			Double inputNum = 0.0f;

			bool ret = DoubleTryParse(inputTxt, out inputNum);

			if (!ret) {
				String parseText = null;
				
				// Swaps the separator and tries again, so 1,5 and 1.5 both parse whichever
				// separator the UI culture expects; text with neither separator gives null, which
				// fails.
				if (inputTxt.Contains(".")){
					parseText = inputTxt.Replace('.', ',');
				} else if (inputTxt.Contains(",")) {
					parseText = inputTxt.Replace(',', '.');
				}

				ret = DoubleTryParse(parseText, out inputNum);
				if (!ret) {
					if (e.NewTextValue.Length > 0) {
						entry.Text = e.OldTextValue;
					}
					return;
				}
			}
			// IndexOf gives -1 when a separator is absent. Text is reverted when neither separator
			// lies within its last four characters: 12.3456 (dot at 2, length 7, 2 < 3) is
			// reverted, 12.345 is kept, and with no separator 1234 (-1 < 0) is reverted while 123
			// is kept.
			if (inputTxt.IndexOf('.') < e.NewTextValue.Length - 4 && inputTxt.IndexOf(',') < e.NewTextValue.Length - 4) {
				if (e.NewTextValue.Length > 0) {
					entry.Text = e.OldTextValue;
				}
				return;
			}
		}

		private static bool IntTryParse(String text, out Int32 value) {
			return Int32.TryParse(text, NumberStyles.Integer, CULTUREINFO, out value);
		}

		private static bool DoubleTryParse(String text, out Double value) {
			return Double.TryParse(text, NumberStyles.Float, CULTUREINFO, out value);
		}

		/// <summary>
		/// Shows the footer if at least one row is checked, otherwise hides it, and resizes the
		/// list to match.
		/// </summary>
		private void SendButtonIfNeed() {
			bool lChecked = false;

			List<LapTimeData> list = (List<LapTimeData>)this.mViewList.ItemsSource;
			foreach (LapTimeData data in list) {
				if (data.Checked) {
					lChecked = true;
				}
			}

			if (lChecked) {
				this.ShowFooterAnimation(true);

				double height = App.Model.Navigation.ContentsArea.Height;
				AbsoluteLayout.SetLayoutFlags(this.mViewList, AbsoluteLayoutFlags.WidthProportional);
				// With the footer shown the list loses another 60 units of height so its last rows
				// are not covered by the delete button.
				AbsoluteLayout.SetLayoutBounds(this.mViewList, new Rectangle(0,
																		135,
																		1,
																		height - CONTAINER_HEIGHT - 48 - DELETE_BUTTON_HEIGHT - 12));
			} else {
				this.HideFooterAnimation(true);

				double height = App.Model.Navigation.ContentsArea.Height;
				AbsoluteLayout.SetLayoutFlags(this.mViewList, AbsoluteLayoutFlags.WidthProportional);
				AbsoluteLayout.SetLayoutBounds(mViewList, new Rectangle(0,
																		135,
																		1,
																		height - CONTAINER_HEIGHT - 48 - 12));
			}
		}

		/// <summary>
		/// Pushes the title, Done and Cancel views onto the navigation bar; Dispose pops all three.
		/// </summary>
		protected void InitNavigationBar() {
			CasioLabel lTitleLabel = new CasioLabel() {
				AutomationId = "ATLabel_SW_Edit_NavigationCenter",
				Text = AppResources.edit,
				FontSize = 16,
				Margin = new Thickness(0, 0, LEFT_MARGIN, 0),
				DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
			};

			this.NavigationBar.PushTitleView(lTitleLabel);

			CasioCompoundControl lRightButtonControl = new CasioCompoundControl{
				AutomationId = "ATButton_SW_Edit_NavigationRight",
				Margin = new Thickness(0, 0, LEFT_MARGIN, 0),
				Children = {
					new CasioLabel {
						AutomationId = "ATLabel_SW_Edit_NavigationRight",
						DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
						Text = AppResources.done,
						FontSize = 17,
						TextColor = Color.White
					}
				}
			};
			lRightButtonControl.Clicked += this.FinishButton_Clicked;
			this.NavigationBar.PushRightView(lRightButtonControl);

			CasioCompoundControl lLeftButtonControl = new CasioCompoundControl{
				AutomationId = "ATButton_SW_Edit_NavigationLeft",
				Margin = new Thickness(LEFT_MARGIN, 0, 0, 0),
				Children = {
					new CasioLabel {
						AutomationId = "ATLabel_SW_Edit_NavigationLeft",
						DesignFont = CasioLabel.HELVETICA_NEUE_LIGHT,
						Text = AppResources.cancel,
						FontSize = 13,
						TextColor = Color.White
					}
				}
			};
			lLeftButtonControl.Clicked += this.CancelButton_Clicked;
			this.NavigationBar.PushLeftView(lLeftButtonControl);
		}

		/// <summary>
		/// Commits the edits and closes the page.
		/// </summary>
		private void FinishButton_Clicked(Object sender, EventArgs e) {
			// Split times are replaced only after a delete, written to the same list
			// MakeLapTimeData read from.
			if (this.mUpdateData != null) {
				if (App.Model.IsDemoMode) {
					if (this.mStopwatchLog.SplitTimeListForDemoMode != null) {
						this.mStopwatchLog.SplitTimeListForDemoMode = this.mUpdateData;
					} else {
						this.mStopwatchLog.SplitTimeList = this.mUpdateData;
					}
				} else {
					this.mStopwatchLog.SplitTimeList = this.mUpdateData;
				}
			}

			// The title is always overwritten with the entry's current text, even if unchanged.
			this.mStopwatchLog.Title = this.mTitleEntry.Text;

			double lDistance = -1;
			// Parses the distance with the UI culture, then retries with the separator swapped, as
			// the text handler does.
			bool ret = DoubleTryParse(this.mDistanceEntry.Text, out lDistance);
			if (!ret) {
				String inputText = null;

				if (this.mDistanceEntry.Text.Contains(".")) {
					inputText = this.mDistanceEntry.Text.Replace('.', ',');
				} else if (this.mDistanceEntry.Text.Contains(",")) {
					inputText = this.mDistanceEntry.Text.Replace(',', '.');
				}

				ret = DoubleTryParse(inputText, out lDistance);
			}
			// Only non-negative values are written to the log's distance.
			if (lDistance >= 0) {
				this.mStopwatchLog.Distance = lDistance;
			}

			AppSettings lSettings = AppSettings.Instance;

			// DBにsave
			lSettings.UpdateStopWatchLog(this.mStopwatchLog);

			this.Navigation.Pop();
		}

		private void CancelButton_Clicked(Object sender, EventArgs e) {
			this.Navigation.Pop();
		}

		/// <summary>
		/// Removes checked laps while keeping the remaining cumulative times. Each checked lap's
		/// duration is added to the following row before removal. Example: laps 1:00, 1:30, 1:30
		/// with the second checked become 1:00, 3:00, whose splits 1:00, 4:00 match the original
		/// first and third splits.
		/// </summary>
		private void DeleteButton_Clicked(Object sender, EventArgs e) {
			for (int i = 0; i < this.mViewContent.Count; i++) {
				LapTimeData data = this.mViewContent[i];
				if (data.Checked) {
					// A checked last lap has no following row, so its time is dropped and the
					// total shrinks. For consecutive checked laps the forward loop carries the sum
					// along, since each receiving row is processed next.
					if (i != (this.mViewContent.Count - 1)) {
						LapTimeData nextData = this.mViewContent[i + 1];
						nextData.LapTime += data.LapTime;
					}
				}
			}

			mViewContent.RemoveAll((item) => { return item.Checked; });

			// Renumbers the remaining rows from 001 so numbers stay consecutive.
			for (int i = 0; i < this.mViewContent.Count; i++) {
				LapTimeData item = this.mViewContent[i];
				item.LapNo = this.CreateLapNo(i + 1);
			}
			
			this.mViewList.BeginRefresh();
			// The items source is set to null and back because LapNo and LapTime changes and
			// removals raise no notifications, so the list must rebuild its cells.
			this.mViewList.ItemsSource = null;
			this.mViewList.ItemsSource = this.mViewContent;
			this.mViewList.EndRefresh();
			// After deletion no remaining row is checked, so this hides the footer and restores
			// the full list height.
			this.SendButtonIfNeed();

			// Kept pending until Done; Cancel leaves the log untouched.
			this.mUpdateData = this.MakeSplitTimeList(mViewContent);
		}

		/// <summary>
		/// Inverse of MakeLapTimeData: a running sum of lap durations. Example: 1:00, 3:00 gives
		/// 1:00, 4:00; an empty list gives an empty list.
		/// </summary>
		private List<TimeSpan> MakeSplitTimeList(List<LapTimeData> list) {
			List<TimeSpan> result = new List<TimeSpan>();

			for (int i = 0; i < list.Count; i++) {
				if (i == 0) {
					result.Add(list[i].LapTime);
				} else {
					result.Add(result[i-1] + list[i].LapTime);
				}
			}

			return result;
		}

		/// <summary>
		/// With animation the footer slides to TranslationY 0 over 200 ms; without it the footer
		/// jumps there and the flag is set directly.
		/// </summary>
		private void ShowFooterAnimation(bool aAnimation) {
			if (aAnimation) {
				double lFinalYPos = 0;
				this.ShowFooterAnimation(this.mFooterControl, 200, lFinalYPos);
				return;
			}

			this.mFooterControl.TranslationY = 0;
			this.mFooterVisible = true;
		}

		/// <summary>
		/// Does nothing if the footer is already visible. The flag is set before aborting any
		/// running hide animation, so an abort handled by OnAnimationAborted places the footer at
		/// the shown position.
		/// </summary>
		private void ShowFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos) {
			if (this.mFooterVisible) {
				return;
			}
			this.mFooterVisible = true;

			if (this.mFooterAnimationName != null) {
				this.AbortAnimation(this.mFooterAnimationName);
			}

			double startX = aFooter.TranslationX;
			double startY = aFooter.TranslationY;
			// Scales the translation held at the start by the animated value, so as that value
			// falls toward zero the footer reaches its resting place.
			Action<double> lCallback = (v) => {
				aFooter.TranslationX = v * startX;
				aFooter.TranslationY = v * startY;
			};

			this.mFooterAnimations = new Animation();
			CasioAnimUtils.AddAnimation(this.mFooterAnimations, lCallback, aAnimLength, 0, aAnimLength, 1, 0, Easing.CubicOut);
			// Runs at a 16 ms frame rate; the finish callback clears the running name so later
			// requests need not abort anything.
			this.mFooterAnimationName = this.StartAnimation(this.mFooterAnimations, aAnimLength, null, () => {
				this.mFooterAnimationName = null;
			}, 16);
		}

		/// <summary>
		/// With animation the footer slides down by 60 over 200 ms; without it the footer jumps
		/// below the edge and the flag is cleared directly.
		/// </summary>
		private void HideFooterAnimation(bool aAnimation) {
			if (aAnimation) {
				double lFinalYPos = DELETE_BUTTON_HEIGHT;
				this.HideFooterAnimation(this.mFooterControl, 200, lFinalYPos);
				return;
			}

			this.mFooterControl.TranslationY = DELETE_BUTTON_HEIGHT;
			this.mFooterVisible = false;
		}

		/// <summary>
		/// Does nothing if the footer is already hidden; otherwise clears the flag first and aborts
		/// any running show animation.
		/// </summary>
		private void HideFooterAnimation(View aFooter, uint aAnimLength, double aFinalYPos) {
			if (!this.mFooterVisible) {
				return;
			}
			this.mFooterVisible = false;

			if (this.mFooterAnimationName != null) {
				this.AbortAnimation(this.mFooterAnimationName);
			}

			// Translation is the animated value times 60, so a value rising to 1 moves the footer
			// fully below the bottom edge.
			Action<double> lCallback = (v) => {
				aFooter.TranslationY = v * aFinalYPos;
			};

			this.mFooterAnimations = new Animation();
			CasioAnimUtils.AddAnimation(this.mFooterAnimations, lCallback, aAnimLength, 0, aAnimLength, 0, 1, Easing.CubicIn);
			this.mFooterAnimationName = this.StartAnimation(this.mFooterAnimations, aAnimLength, null, () => {
				this.mFooterAnimationName = null;
			}, 16);
		}

		/// <summary>
		/// When the running footer animation is aborted, the footer snaps to the position that
		/// matches the visible flag: 0 when shown, 60 below when hidden.
		/// </summary>
		protected override void OnAnimationAborted(string name) {
			base.OnAnimationAborted(name);
			if (name == this.mFooterAnimationName) {
				this.mFooterControl.TranslationY = this.mFooterVisible ? 0 : DELETE_BUTTON_HEIGHT;
			}
		}

		/// <summary>
		/// Bottom bar holding a single full-width, 60-high delete button with a centred label.
		/// </summary>
		private class FooterControl : AbsoluteLayout {
			public CasioCompoundControl DeleteButton { get; set; }

			public FooterControl() {
				CasioTheme theme = App.Model.AppTheme();
				double width = App.Model.Navigation.ContentsArea.Width;

				CasioLabel lLabel = new CasioLabel() {
					Text = AppResources.delete,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					TextColor = Color.FromHex("ffffff"),
					FontSize = 14,
				};
				AbsoluteLayout.SetLayoutFlags(lLabel, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(lLabel, new Rectangle(0.5, 
																	0.5,
																	AbsoluteLayout.AutoSize,
																	AbsoluteLayout.AutoSize));

				this.DeleteButton = new CasioCompoundControl{
					AutomationId = "ATButton_SW_Edit_FooterCenter",
					Children = {
						lLabel
					},
					WidthRequest = width,
					HeightRequest = DELETE_BUTTON_HEIGHT,
				};
				this.Children.Add(this.DeleteButton);
			}

			/// <summary>
			/// Places the delete button at the top-left of the bar using its own requested width
			/// and height.
			/// </summary>
			public void LayoutContent(double aWidth, double aHeight) {
				IDependencyUtils lDepends = DependencyService.Get<IDependencyUtils>();

				AbsoluteLayout.SetLayoutFlags(this.DeleteButton, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(this.DeleteButton, new Rectangle(0,
																			0,
																			this.DeleteButton.WidthRequest,
																			this.DeleteButton.HeightRequest));
			}
		}

		/// <summary>
		/// List cell that copies its bound values into a ListItemView drawing the check mark, lap
		/// number, lap time and separator.
		/// </summary>
		private class StopwatchDataListCell : CasioCell {
			internal static readonly BindableProperty LapNoProperty = BindableProperty.Create("LapNo", typeof(string), typeof(StopwatchDataListCell), "", BindingMode.OneWay);
			internal string LapNo {
				get { return (string)base.GetValue(LapNoProperty); }
				set { base.SetValue(LapNoProperty, value); }
			}

			internal static readonly BindableProperty LapTimeProperty = BindableProperty.Create("LapTime", typeof(TimeSpan), typeof(StopwatchDataListCell), new TimeSpan(), BindingMode.OneWay);
			internal TimeSpan LapTime {
				get { return (TimeSpan)base.GetValue(LapTimeProperty); }
				set { base.SetValue(LapTimeProperty, value); }
			}

			internal static readonly BindableProperty CheckedProperty = BindableProperty.Create("Checked", typeof(bool), typeof(StopwatchLogListCheckedCell), false, BindingMode.OneWay);
			internal bool Checked {
				get { return (bool)base.GetValue(CheckedProperty); }
				set { base.SetValue(CheckedProperty, value); }
			}

			internal static double ContainerWidth { private get; set; } = 0;
			internal static double ContainerHeight { private get; set; } = 0;
			internal static AppSettings.DistanceUnit DistanceUnit { private get; set; } = AppSettings.DistanceUnit.Km;

			private ListItemView mContent;

			public StopwatchDataListCell() {
				this.mContent = new ListItemView();
				this.View = this.mContent;
			}

			/// <summary>
			/// On a new binding context all three values are pushed into the view and the view is
			/// laid out again.
			/// </summary>
			protected override void OnBindingContextChanged() {
				base.OnBindingContextChanged();

				this.mContent.No = this.LapNo;
				this.mContent.LapTime = this.LapTime;
				this.mContent.Checked = this.Checked;

				this.mContent.Relayout(ContainerWidth, ContainerHeight);
			}

			/// <summary>
			/// Only Checked is forwarded on later changes, since it is the only row property that
			/// raises notifications.
			/// </summary>
			protected override void OnPropertyChanged(String aPropertyName = null) {
				base.OnPropertyChanged(aPropertyName);
				if(aPropertyName == "Checked") {
					this.mContent.Checked = this.Checked;
				}
			}

			private class ListItemView : AbsoluteLayout {
				private static readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

				internal string No { 
					get {
						return this.mNo;
					}
					set {
						this.mNo = value;
						this.mNoLabel.Text = this.mNo;
					}
				}
				internal TimeSpan LapTime {
					get {
						return this.mLapTime;
					}
					set {
						this.mLapTime = value;
						this.mLapTimeLabel.Time = this.mLapTime;
					}
				}
				internal bool Checked {
					get {
						return this.mChecked;
					}
					set {
						this.mChecked = value;
						// A checked row shows the delete image and an unchecked row the select
						// image.
						if(this.mChecked){
							this.mCheckMark.Source = "cmn_list_delete_btn";
						} else {
							this.mCheckMark.Source = "cmn_list_select_btn";
						}
					}
				}

				private string mNo = "";

				private CasioLabel       mNoLabel;
				private ColoredTimeLabel mLapTimeLabel;
				private CasioImage		 mCheckMark;
				private CasioSeparator   mSeparator;

				private TimeSpan mLapTime;
				private bool     mChecked;

				public ListItemView() {
					CasioTheme lTheme = App.Model.AppTheme();

					this.mNoLabel = new CasioLabel {
						DesignFont = lTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
						FontSize = StopwatchEditPageQXR500.IMAGE_VERTICAL_MARGIN,
						TextColor = lTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),

						Ellipsize = CasioLabel.CasioLabelTruncate.End,
						MaxLines = 1
					};

					this.mLapTimeLabel = new ColoredTimeLabel {
						DesignFont		= lTheme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
						FontSize		= StopwatchEditPageQXR500.IMAGE_VERTICAL_MARGIN,
						HeadColor		= Color.FromHex("333333"),
						TailColor		= lTheme.GetTextColor(AppTheme.COLOR_CELL_TEXT),
					};

					this.mCheckMark = new CasioImage {
						WidthRequest = 22,
						HeightRequest = 22,
					};
					
					this.mSeparator = new CasioSeparator {
						HeightRequest			 = 0.5,
						BackgroundColor			 = lTheme.GetBackgroundColor(CasioSeparator.ThemeKey),
					};

					this.HorizontalOptions  = LayoutOptions.FillAndExpand;
					this.BackgroundColor    = lTheme.GetBackgroundColor(AppTheme.COLOR_CELL);

					this.Children.Add(this.mNoLabel);
					this.Children.Add(this.mLapTimeLabel);
					this.Children.Add(this.mCheckMark);
					this.Children.Add(this.mSeparator);
				}

				/// <summary>
				/// Lays out fixed columns: the check mark centred in the first 55 units, the number
				/// from x = 55 and the lap time from x = 111, all centred vertically.
				/// </summary>
				internal void Relayout(double aWidth, double aHeight) {
					double width = App.Model.Navigation.ContentsArea.Width;

					this.mNoLabel.HorizontalTextAlignment = TextAlignment.Center;
					// Number width is its measured text plus 10, so it depends on the text already
					// set by No.
					double noLabelWidth = mUtil.GetMeasureText(this.mNoLabel) + VERTICAL_MARGIN;
					AbsoluteLayout.SetLayoutFlags(this.mNoLabel,
												  AbsoluteLayoutFlags.YProportional);
					AbsoluteLayout.SetLayoutBounds(this.mNoLabel, 
												   new Rectangle(55,
																	0.5,
																	noLabelWidth,
																	AbsoluteLayout.AutoSize));

					noLabelWidth = this.mLapTimeLabel.MinimumWidthRequest;
					AbsoluteLayout.SetLayoutFlags(this.mLapTimeLabel,
												  AbsoluteLayoutFlags.YProportional);
					AbsoluteLayout.SetLayoutBounds(this.mLapTimeLabel,
												   new Rectangle(111,
																	0.5,
																	noLabelWidth,
																	AbsoluteLayout.AutoSize));
					
					// With the 22-wide image this gives (55 - 22) / 2 = 16.5, centring the mark in
					// the left column.
					double left = (55 - this.mCheckMark.WidthRequest ) / 2;
					AbsoluteLayout.SetLayoutFlags(this.mCheckMark,
												  AbsoluteLayoutFlags.YProportional);
					AbsoluteLayout.SetLayoutBounds(this.mCheckMark,
												   new Rectangle(left,
																	0.5,
																	AbsoluteLayout.AutoSize,
																	AbsoluteLayout.AutoSize));

					AbsoluteLayout.SetLayoutFlags(this.mSeparator, AbsoluteLayoutFlags.WidthProportional);
					// Separator starts at x = 55 and sits at y = 42 - 0.5 = 41.5, the bottom of a
					// 42-high row.
					AbsoluteLayout.SetLayoutBounds(this.mSeparator, new Rectangle(55, CELL_HEIGHT - 0.5, 1, AbsoluteLayout.AutoSize));

					// The automation id is set only the first time, from the lap number text at
					// that moment.
					if (this.AutomationId == null) {
						this.AutomationId = "ATListView_SW_Edit_" + this.mNoLabel.Text;
					}
				}
			}
		}
	}
}
