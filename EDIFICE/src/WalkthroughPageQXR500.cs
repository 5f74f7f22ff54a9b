/*
 * Builds a walkthrough page of two full-screen cards: one on expanding what the watch can do, and
 * one on showing OS calendar information in the watch. CreateContents sizes both cards to the
 * navigation contents area and adds them in order; each card stacks a background, scaled artwork,
 * a title and a description. The constructor's first-time flag decides whether the navigation
 * bar's left button is visible and whether the cards return next-button text. Either card's next
 * button requests calendar permission. When permission is granted, it syncs calendars, updates the
 * connected watch's schedule and pushes an account settings page, and it pops the walkthrough as
 * soon as the request call returns.
 */
using AdobeAnalytics;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    internal class WalkthroughPageQXR500 : WalkthroughPage
    {
        protected override string ScreenNameForAnalytics => "walkthrough";

        /// <summary>
        /// Set once in the constructor and passed to both cards; true hides the left navigation
        /// button and gives the cards a next-button label.
        /// </summary>
        private readonly bool mFirstTime;

        /// <summary>
        /// Separate from mFirstTime: starts true and is cleared after the first
        /// OnAppearingFinished, so the analytics state is tracked once per page instance even if
        /// the page appears again.
        /// </summary>
        private bool mIsFirstTime = true;

        public WalkthroughPageQXR500(bool aFirstTime)
        {
            mFirstTime = aFirstTime;
            // The flag is assigned first so it is already set for anything Initialize runs;
            // CreateContents reads it when building the cards.
            Initialize();
        }

        /// <summary>
        /// Both cards get identical bounds at the origin, sized to the whole contents area; the
        /// order of the Elements.Add calls puts the expand card before the schedule timer card.
        /// </summary>
        protected override void CreateContents()
        {
            // These sizes are passed into each card's LayoutContent, so every point-based position
            // inside a card is computed from them.
            var width  = App.Model.Navigation.ContentsArea.Width;
            var height = App.Model.Navigation.ContentsArea.Height;

            var card1 = new ExpandYourWatchCard(this, mFirstTime);
            card1.LayoutContent(width, height);
            // No flags means the rectangle is in points, so each card covers exactly width by
            // height from the top-left corner.
            AbsoluteLayout.SetLayoutFlags(card1, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(card1, new Rectangle(0, 0, width, height));
            Elements.Add(card1);

            var card2 = new ScheduleTimerCard(this, mFirstTime);
            card2.LayoutContent(width, height);
            AbsoluteLayout.SetLayoutFlags(card2, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(card2, new Rectangle(0, 0, width, height));
            Elements.Add(card2);
        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();

            // Shown only when the walkthrough is not the first-time flow.
            NavigationBar.LeftButton.IsVisible = !mFirstTime;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            // The guard keeps repeat appearances of this same page from sending the state again.
            if (mIsFirstTime)
            {
                var analytics = AdobeMobileAnalytics.Instance;
                analytics.TrackState(AdobeTrackState.WalkthroughChargingWatch);
                mIsFirstTime = false;
            }
        }

        protected override void OnDisappearingStarted()
        {
            base.OnDisappearingStarted();
        }

        protected override void OnDisappearingFinished()
        {
            base.OnDisappearingFinished();
        }

        /// <summary>
        /// Adds nothing to the base behaviour; the page index change is handled there.
        /// </summary>
        protected override void OnPageChanging(int prevPageIndex, int nextPageIndex)
        {
            base.OnPageChanging(prevPageIndex, nextPageIndex);
        }

        #region Cards

        /// <summary>
        /// First card; keeps the owning page so its next button can pop it, and the first-time flag
        /// for its button label.
        /// </summary>
        private class ExpandYourWatchCard : WalkthroughCardItem
        {
            private readonly GshockAppPage mParent;
            private readonly bool          mFirstTime;

            public ExpandYourWatchCard(GshockAppPage parent, bool firstTime)
            {
                mParent    = parent;
                mFirstTime = firstTime;
            }

            public void LayoutContent(double width, double height)
            {
                // The title is placed 30 points below the combined status bar and navigation bar
                // heights.
                const double headerHeight = CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT + 30;

                // Background
                var backgroundImage = new CasioImage()
                {
                    Source = "qx_r500_walkthrough_bg_01_black.png",
                    Aspect = Aspect.AspectFill,
                };
                Children.Add(backgroundImage);
                // With All flags, the bounds (0, 0, 1, 1) are fractions of the card, so the
                // background fills it and AspectFill crops rather than letterboxes.
                AbsoluteLayout.SetLayoutFlags(backgroundImage, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(backgroundImage, new Rectangle(0, 0, 1, 1));

                var bg1Image = new CasioImage()
                {
                    Source = "qx_r500_walkthrough_bg_01",
                };
                Children.Add(bg1Image);

                // Artwork height keeps a 470:320 ratio to the card width, e.g. width 320 gives 470
                // and width 375 gives about 550.8. top centres that height in the card, shifts it
                // down by the status bar and raises it 12 points: height 600 and width 320 give
                // STATUS_BAR_HEIGHT + 65 - 12. If the image is taller than the card, the centring
                // term is negative.
                var imageScale  = 470.0 * width / 320.0;
                var top         = CasioViewConstants.STATUS_BAR_HEIGHT + (height - imageScale) / 2 - 12;
                AbsoluteLayout.SetLayoutFlags(bg1Image, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(bg1Image, new Rectangle(0, top, width, imageScale));

                var bg1text = new CasioImage()
                {
                    Source = "qx_r500_walkthrough_bg_01_text",
                };
                Children.Add(bg1text);
                AbsoluteLayout.SetLayoutFlags(bg1text, AbsoluteLayoutFlags.None);
                // Uses the same rectangle as bg1Image so the text artwork lines up with it, and is
                // added after it so it draws on top.
                AbsoluteLayout.SetLayoutBounds(bg1text, new Rectangle(0, top, width, imageScale));

                // Title
                var titleLabel = new CasioLabel()
                {
                    AutomationId        = "ATLabel_Title",
                    Text                = Resx.AppResources.expand_your_watch_en,
                    HorizontalTextAlignment = TextAlignment.Center,
                    DesignFont          = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize            = 20,
                    TextColor           = Color.White,
                    FontAttributes      = FontAttributes.Bold,
                };
                Children.Add(titleLabel);
                // XProportional and WidthProportional with X 0 and width 1 make the title span the
                // full card width, while Y stays in absolute points.
                AbsoluteLayout.SetLayoutFlags(titleLabel, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(titleLabel, new Rectangle(0, headerHeight, 1, AbsoluteLayout.AutoSize));

                // Description
                var summaryLabel = new CasioLabel()
                {
                    AutomationId        = "ATLabel_Description",
                    Text                = Resx.AppResources.have_fun_using_the_watch_with_a_variety_of_functions,
                    DesignFont          = CasioLabel.HIRA_KAKU_PRO_N_W6,
                    FontSize            = 12,
                    LineSpacingExtra    = 6,
                    TextColor           = Color.White,
                    HorizontalTextAlignment  = TextAlignment.Center,
                    Margin              = new Thickness(15, 0),
                };
                Children.Add(summaryLabel);
                // With only X proportional, the X of 0.5 centres the label while the Y of
                // height * 0.73 is read as points.
                var secondTitleY = height * 0.73;
                AbsoluteLayout.SetLayoutFlags(summaryLabel, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(summaryLabel, new Rectangle(0.5, secondTitleY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            /// <summary>
            /// Within the permission callback, the grant is reported to analytics and then
            /// rechecked. When granted, calendars are synced, the connected watch, if any, gets a
            /// schedule update and the settings page is pushed. When denied, only the analytics
            /// call runs. The Pop at the end does not wait for the callback.
            /// </summary>
            public override void MNextButton_Handler()
            {
                var vUtil = DependencyService.Get<IDependencyUtils>();

                vUtil.RequestCalendarPermissions(() => 
                {
                    AdobeMobileAnalytics.Instance.ActionAuthorizeLinkCalendar(vUtil.IsCalendarPermissions());

                    if (vUtil.IsCalendarPermissions()){

                        DependencyService.Get<IDependencyUtils>().RequestSyncCalendarForScheduleTimerAccounts();
                        // With no connected watch the schedule update is skipped, but the calendar
                        // sync above is still requested.
                        if (CASIO_Lib.BLEManager.Instance.ConnectingWatch != null)
                        {
                            var watch = CASIO_Lib.BLEManager.Instance.ConnectingWatch;
                            CASIO_Lib.ScheduleTimerManager.Instance.UpdateWatchSchedule(watch.Identifier);
                        }

                        // Navigation is dispatched to the main thread because the callback's
                        // thread is not fixed by this code.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            var page = new SettingsAccountPageQXR500();
                            App.Model.Navigation.Push(page, AppModel.CreateBackgroundView(), true);
                        });
                    }
                });
                // Removes the walkthrough without animation, whatever the permission outcome.
                mParent.Navigation.Pop(false);
            }


            public override string NextButtonText()
            {
                // Returns null outside the first-time flow and the skip label within it.
                return mFirstTime == false ? null : Resx.AppResources.skip;
            }

        }

        /// <summary>
        /// Second card, built like ExpandYourWatchCard but with its own images and texts, no
        /// separate text overlay image, and a start label.
        /// </summary>
        private class ScheduleTimerCard : WalkthroughCardItem
        {
            private readonly GshockAppPage mParent;
            private readonly bool          mFirstTime;

            public ScheduleTimerCard(GshockAppPage parent, bool firstTime)
            {
                mParent    = parent;
                mFirstTime = firstTime;
            }

            public void LayoutContent(double width, double height)
            {
                const double headerHeight = CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT + 30;

                // Background
                var backgroundImage = new CasioImage()
                {
                    Source = "qx_r500_walkthrough_bg_02_black.png",
                    Aspect = Aspect.AspectFill,
                };
                Children.Add(backgroundImage);
                AbsoluteLayout.SetLayoutFlags(backgroundImage, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(backgroundImage, new Rectangle(0, 0, 1, 1));

                var bg1Image = new CasioImage()
                {
                    Source = "qx_r500_walkthrough_bg_02",
                };
                Children.Add(bg1Image);

                // Same sizing as the first card: 470:320 height-to-width artwork, vertically
                // centred below the status bar and raised 12 points.
                var imageScale  = 470.0 * width / 320.0;
                var top         = CasioViewConstants.STATUS_BAR_HEIGHT + (height - imageScale) / 2 - 12;
                AbsoluteLayout.SetLayoutFlags(bg1Image, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(bg1Image, new Rectangle(0, top, width, imageScale));

                // Title
                var titleLabel = new CasioLabel()
                {
                    AutomationId            = "ATLabel_Title",
                    Text                    = Resx.AppResources.schedule_timer_1_en,
                    HorizontalTextAlignment = TextAlignment.Center,
                    DesignFont              = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize                = 20,
                    TextColor               = Color.White,
                    FontAttributes          = FontAttributes.Bold,
                };
                Children.Add(titleLabel);
                // X 0 and width 1 are proportional here, so the title spans the card's width; its
                // Y is in points at headerHeight.
                AbsoluteLayout.SetLayoutFlags(titleLabel, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(titleLabel, new Rectangle(0, headerHeight, 1, AbsoluteLayout.AutoSize));

                // Description
                var summaryLabel = new CasioLabel()
                {
                    AutomationId            = "ATLabel_Description",
                    Text                    = Resx.AppResources.display_os_calendar_information_in_the_watch,
                    FontSize                = 12,
                    LineSpacingExtra        = 6,
                    TextColor               = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin                  = new Thickness(15, 0),
                    DesignFont              = CasioLabel.HIRA_KAKU_PRO_N_W6,
                };
                Children.Add(summaryLabel);
                var secondTitleY = height * 0.73;
                AbsoluteLayout.SetLayoutFlags(summaryLabel, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(summaryLabel, new Rectangle(0.5, secondTitleY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }

            /// <summary>
            /// Same permission, sync, schedule update and push sequence as the first card's
            /// handler, with the same immediate Pop afterwards.
            /// </summary>
            public override void MNextButton_Handler()
            {

                var vUtil = DependencyService.Get<IDependencyUtils>();

                vUtil.RequestCalendarPermissions(() =>
                {
                    AdobeMobileAnalytics.Instance.ActionAuthorizeLinkCalendar(vUtil.IsCalendarPermissions());

                    if (vUtil.IsCalendarPermissions())
                    {

                        DependencyService.Get<IDependencyUtils>().RequestSyncCalendarForScheduleTimerAccounts();
                        if (CASIO_Lib.BLEManager.Instance.ConnectingWatch != null)
                        {
                            var watch = CASIO_Lib.BLEManager.Instance.ConnectingWatch;
                            CASIO_Lib.ScheduleTimerManager.Instance.UpdateWatchSchedule(watch.Identifier);
                        }

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            var page = new SettingsAccountPageQXR500();
                            App.Model.Navigation.Push(page, AppModel.CreateBackgroundView(), true);
                        });

                    }
                });
                mParent.Navigation.Pop(false);
            }

            public override string NextButtonText()
            {
                // Returns null outside the first-time flow and the start label within it.
                return mFirstTime == false ? null : Resx.AppResources.start_en;
            }


        }

        #endregion
    }
}
