/*
 * Shows a watch's history of warnings (lack of charge, possible battery or solar cell
 * deterioration, possible magnetic influence) for the last month. Each time the page starts to
 * appear, InitLayout sets a cutoff one month before the watch's home-time city clock and removes
 * older entries from the app settings. It then reads the remaining list and builds either a
 * scrolling list of rows or a single "no entries" message. CreateListItem and CreateButton build
 * the rows, placing the date and title labels at explicit positions measured through a platform
 * dependency service. Content is cleared when the page finishes disappearing, so the layout is
 * rebuilt on every appearance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;
using static CASIO_UI_Kit.CasioSettingButton;

namespace EDIFICE
{
    public class SettingsGuidanceListPage : GshockAppPage
    {
        /// <summary>
        /// Watch given to the constructor; CreateThreshold casts it according to the connection
        /// state.
        /// </summary>
        private IWatch mWatch;

        protected override string ScreenNameForAnalytics => "DUMMY";

        public SettingsGuidanceListPage(IWatch aWatch)
        {
            Title = Localize.GetString("DUMMY");
            mWatch = aWatch;
        }

        /// <summary>
        /// Old entries are removed before the list is read, so the list only holds entries on or
        /// after the cutoff.
        /// </summary>
        private void InitLayout()
        {
            var threshold = CreateThreshold(mWatch);
            AppSettings.Instance.RemoveOldDAHistory(mWatch.Identifier, threshold);
            var list = AppSettings.Instance.GetDAHistoryList(mWatch.Identifier);
            // An empty list gets the message layout instead of an empty block of rows.
            if (list.Count > 0)
            {
                Content = CreateLayout(list);
            }
            else
            {
                Content = CreateNoListLayout();
            }
        }

        /// <summary>
        /// Stacks the description, the rows and a 30-unit blank inside a scroll view, so a long
        /// history can scroll.
        /// </summary>
        private ScrollView CreateLayout(List<AppSettings.DAHistoryInfo> list)
        {
            var myTheme = App.Model.AppTheme();

            var lbDescription = new CasioLabel
            {
                AutomationId = "ATLabel_Description",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = Localize.GetString("DUMMY"),
                Margin = new Thickness(15, 45, 15, 20),
            };

			var listView = CreateListItem(list);

			var blank = new BoxView { HeightRequest = 30 };

			StackLayout stackLayout = new StackLayout
            {
                Spacing = 0
            };
            stackLayout.Children.Add(lbDescription);
            stackLayout.Children.Add(listView);
            stackLayout.Children.Add(blank);

            ScrollView scrollView = new ScrollView
            {
                Content = stackLayout
            };

            return scrollView;
        }

        private ScrollView CreateNoListLayout()
        {
            var myTheme = App.Model.AppTheme();

            var lbDescription = new CasioLabel
            {
                AutomationId = "ATLabel_Description",
                LineSpacingExtra = 3,
                Style = SettingsStyle.DescriptionTextStyle(),
                Text = Localize.GetString("DUMMY"),
                Margin = new Thickness(15, 45, 15, 20),
            };

			var noList = new CasioLabel
			{
				Margin = new Thickness(15, 30, 15, 30),
				Text = Localize.GetString("DUMMY"),
				FontSize = 13,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
			};

			StackLayout stackLayout = new StackLayout
            {
                Spacing = 0
            };
            stackLayout.Children.Add(lbDescription);
            stackLayout.Children.Add(noList);

            ScrollView scrollView = new ScrollView
            {
                Content = stackLayout
            };

            return scrollView;
        }

        /// <summary>
        /// AddMonths(-1) clamps the day to the end of the target month, so the 31st of a month that
        /// follows a 30-day month maps to the 30th.
        /// </summary>
        private DateTime CreateThreshold(IWatch aWatch)
        {
            // The watch must be a ConnectingWatch while connected and a RegisteredWatch otherwise;
            // `as` gives null for any other type, and the member access then throws.
            if (App.Model.IsConnected)
            {
                var watch = aWatch as ConnectingWatch;
                return watch.HTCity.CityTimeInfo.DateTime.AddMonths(-1);
            }
            else
            {
                var watch = aWatch as RegisteredWatch;
                return watch.HTCity.CityTimeInfo.DateTime.AddMonths(-1);
            }
        }

        /// <summary>
        /// Full separators go above the first row and below the last, and line-style separators go
        /// between rows; automation numbers start at 1.
        /// </summary>
        private StackLayout CreateListItem(List<AppSettings.DAHistoryInfo> sourceItems)
        {
            ICasioTheme myTheme = App.Model.AppTheme();
            StackLayout stackLayout = new StackLayout
            {
                BackgroundColor = myTheme.GetBackgroundColor(AppTheme.COLOR_CELL),
                Spacing = 0
            };

			if (sourceItems != null && sourceItems.Count > 0)
			{
				// With one item, that row is both first and last, so it gets a full separator on
				// each side.
				if (sourceItems.Count == 1)
				{
					stackLayout.Children.Add(new CasioSeparator());
					stackLayout.Children.Add(CreateButton(sourceItems[0], 1));
					stackLayout.Children.Add(new CasioSeparator());
				}
				else
				{
					// Three items give ids 1, 2 and 3 in this order: full separator, row 1, line,
					// row 2, line, row 3, full separator.
					int autoMationId = 1;
					var first = sourceItems[0];
					var last = sourceItems[sourceItems.Count - 1];
					foreach (var item in sourceItems)
					{
						if (item == first)
						{
							stackLayout.Children.Add(new CasioSeparator());
							stackLayout.Children.Add(CreateButton(item, autoMationId));
							stackLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() });
							autoMationId++;
						}
						else if (item == last)
						{
							// The counter is not incremented here because the last row uses the
							// final number.
							stackLayout.Children.Add(CreateButton(item, autoMationId));
							stackLayout.Children.Add(new CasioSeparator());
						}
						else
						{
							stackLayout.Children.Add(CreateButton(item, autoMationId));
							stackLayout.Children.Add(new CasioSeparator { Style = SettingsStyle.SettingLineSeparatorStyle() });
							autoMationId++;
						}
					}
				}
			}

            return stackLayout;
        }

        /// <summary>
        /// Builds one row with a date label, a title label below it and a disclosure arrow on the
        /// right. The label width is the content width minus 50 (margins of 15, 5, 15 and 15). For
        /// example, a width of 375 gives labels 325 wide; with a date height of 12 and a title
        /// height of 16, the title starts at 29.5 and the row is 56 high.
        /// </summary>
        private CasioSettingLineButton CreateButton(AppSettings.DAHistoryInfo info, int aAutoMationID)
        {
            ICasioTheme myTheme = App.Model.AppTheme();
            IDependencyUtils impl = DependencyService.Get<IDependencyUtils>();

            var lbAutoMationDate = new CasioLabel
            {
                FontSize = 10,
                TextColor = myTheme.GetTextColor(AppTheme.COLOR_CELL_SUBTEXT),
                Text = CreateDataTime(info.DateTime),
            };

            var lbAutoMationTitle = new CasioLabel
            {
                AutomationId = "ATLabel_" + aAutoMationID,
                LineSpacingExtra = 3,
                FontSize = 13,
                Text = CreateTitle(info.Type),
            };

            var AutomationIndicator = new CasioImage { Source = "cmn_cell_disclosure_indicator" };

            var al = new AbsoluteLayout();
			double width = App.Model.Navigation.ContentsArea.Width - 15 - 5 - 15 - 15;
            // Heights are measured up front because an absolute layout places each child at
            // explicit bounds, and the title's position depends on the date's height.
            var dateHeight = impl.GetHeight2(lbAutoMationDate, width);
            AbsoluteLayout.SetLayoutBounds(lbAutoMationDate, new Rectangle(15, 10.5, width, dateHeight));
            al.Children.Add(lbAutoMationDate);

            var titleY = 10.5 + dateHeight + 7;

            var titleHeight = impl.GetHeight2(lbAutoMationTitle, width);
            AbsoluteLayout.SetLayoutBounds(lbAutoMationTitle, new Rectangle(15, titleY, width, titleHeight));
            al.Children.Add(lbAutoMationTitle);

            // With the Y flag set, a y of 0.5 centres the 15x12 arrow vertically; its x leaves 15
            // units of right margin.
            AbsoluteLayout.SetLayoutFlags(AutomationIndicator, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(AutomationIndicator, new Rectangle(App.Model.Navigation.ContentsArea.Width - 15 - 15, 0.5, 15, 12));
            al.Children.Add(AutomationIndicator);

            var height = 10.5 + dateHeight + 7 + titleHeight + 10.5;
            // These flags make x, y and width proportional: a width of 1 spans the parent, while
            // the height stays at the computed absolute value.
            AbsoluteLayout.SetLayoutFlags(al, AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(al, new Rectangle(0, 0, 1, height));

            CasioSettingLineButton button = new CasioSettingLineButton
            {
                AutomationId = "ATButton_" + aAutoMationID,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            button.Children.Add(al);

            return button;
        }

        /// <summary>
        /// Any type without a case gets an empty title.
        /// </summary>
        private string CreateTitle(AppSettings.DAHistory.DisplayType type)
        {
            switch (type)
            {
                case AppSettings.DAHistory.DisplayType.LackOfCharge:
                    return Localize.GetString("DUMMY");
                case AppSettings.DAHistory.DisplayType.PossibilityOfBatteryDeterioration:
                    return Localize.GetString("DUMMY");
                case AppSettings.DAHistory.DisplayType.PossibilityOfSolarCellDeterioration:
                    return Localize.GetString("DUMMY");
                case AppSettings.DAHistory.DisplayType.PossibilityOfMagneticInfluence:
                    return Localize.GetString("DUMMY");
                default:
                    return "";
            }
        }

        /// <summary>
        /// The invariant culture keeps the slashes and colon literal whatever the device locale is;
        /// HH gives 24-hour time.
        /// </summary>
        private string CreateDataTime(DateTime dateTime)
        {
            CultureInfo provider = CultureInfo.InvariantCulture;
            return dateTime.ToString("yyyy/MM/dd HH:mm", provider);
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // The navigation bar is made fully opaque before the content is rebuilt.
            NavigationBar.Opacity = 1;
            InitLayout();
        }

        protected override void OnDisappearingFinished()
        {
            // Dropping the content releases the views; the next appearance rebuilds them from the
            // current history.
            Content = null;
            base.OnDisappearingFinished();
        }
    }
}
