/*
 * A page lists every registered watch as a tappable row showing its nickname and an indicator
 * image. Tapping a row pushes a new DordarioMenuWatchDataDetailsPage for that watch. The list is
 * rebuilt from BLEManager's registered watches each time the page starts appearing, and it is
 * released when the page finishes disappearing. With no watches, a centered message cell is shown
 * between separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CASIO_UI_Kit;
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class DordarioMenuWatchDataPage : GshockAppPage
    {
        /// <summary>
        /// Snapshot of the registered watches, refreshed on every appearance.
        /// </summary>
        List<RegisteredWatch> mRegisteredWatches;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DordarioMenuWatchDataPage()
        {
            // The title is a fixed literal rather than a localized resource.
            Title = "Watch Data";

            StatusBarBackgroundVisible = true;
        }

        /// <summary>
        /// （非アニメーション中）ページの表示が開始された後に呼び出されます。 
        /// </summary>
        protected override
        void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            ICasioTheme theme = App.Model.AppTheme();
            // Re-read on each appearance so the rows match the current registrations.
            mRegisteredWatches = BLEManager.Instance.RegisteredWatches;

            //===============================================================
            // Init View.
            //===============================================================
            StackLayout outerLayout = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical
            };
            outerLayout.Children.Add(new BoxView() { Style = SettingsStyle.SettingGroupNoTitleStyle() });

            // The rows are added directly to outerLayout under a second name; no nested layout is
            // created.
            StackLayout deviceList = outerLayout;
            if (mRegisteredWatches.Count > 0)
            {
                foreach (RegisteredWatch watch in mRegisteredWatches)
                {
                    deviceList.Children.Add(CreateLineLayout(watch));
                }
                // Each row carries its own leading separator, so one extra separator closes the
                // list under the last row.
                deviceList.Children.Add(new CasioSeparator());
            }
            else
            {
                deviceList.Children.Add(new CasioSeparator());

                // no watch.
                CasioLabel labelNoWatch = new CasioLabel()
                {
                    BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_CELL),
                    HeightRequest = 100,
                    WidthRequest = App.Model.Navigation.ContentsArea.Width,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    Text = EDIFICE.Resx.AppResources.no_watch_is_currently_registered
                };
                deviceList.Children.Add(labelNoWatch);
                deviceList.Children.Add(new CasioSeparator());
            }

            ScrollView innerScroll = new ScrollView() { Content = deviceList };
            Content = innerScroll;
        }

        /// <summary>
        /// Wraps each button with a separator above it so the rows are divided from one another.
        /// </summary>
        public StackLayout CreateLineLayout(RegisteredWatch aRegisteredWatch)
        {
            return new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new CasioSeparator(),
                    // line
                    CreateLineButton(aRegisteredWatch),
                }
            };
        }

        public CasioSettingLineButton CreateLineButton(RegisteredWatch aRegisteredWatch)
        {
            // Built as the base type for adding the label, then cast back at the end to attach
            // Clicked; the cast always holds because the object is created as a
            // CasioSettingLineButton.
            AbsoluteLayout innerLayout = new CasioSettingLineButton()
            {
                Style = SettingsStyle.SettingCellSingleStyle()
            };

            StackLayout linelayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                Children =
                        {
                            new CasioLabel()
                            {
                                Style =SettingsStyle.SettingCellNameStyle(),
                                Text = aRegisteredWatch.NickName
                            },

                            new CasioImage()
                            {
                                Style = SettingsStyle.SettingCellIndicatorStyle(App.Model.AppTheme())
                            },
                        }
            };
            // Proportional flags with bounds 0,0,1,1 make the row stack fill the whole button, so
            // the label and indicator are vertically centered across the cell.
            AbsoluteLayout.SetLayoutFlags(linelayout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(linelayout, new Rectangle(0, 0, 1, 1));
            innerLayout.Children.Add(linelayout);
            CasioSettingLineButton outerLayout = (CasioSettingLineButton)innerLayout;

            // The handler captures this row's watch. Each tap builds a fresh details page, which
            // reads the watch's display data at that moment.
            outerLayout.Clicked += (object sender, EventArgs e) =>
            {
                DordarioMenuWatchDataDetailsPage page = new DordarioMenuWatchDataDetailsPage(aRegisteredWatch);
                Navigation.Push(page, true);
            };

            return outerLayout;
        }

        protected override
        void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
            // Drops the view tree; OnAppearingStarted builds a new one from the current watch
            // list.
            Content = null;
        }

        public override bool VerifyLayoutCompletion()
        {
            // Layout completion is judged by the base class's stack-layout check.
            return base.VerifyStackLayoutCompletion();
        }
    }
}
