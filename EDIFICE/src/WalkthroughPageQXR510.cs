/*
 * Builds a two-card walkthrough page and wires its buttons to the calendar permission flow.
 * CreateContents sizes both cards to the navigation contents area, lays out each card's images and
 * labels, and adds them to Elements in display order. Both cards share the same next-button logic:
 * they request calendar permission and pop this page at once. If permission is granted, the
 * callback requests a calendar sync, refreshes the connected watch's schedule and pushes the
 * account settings page on the main thread. The first-time flag passed to the constructor decides
 * the back button's visibility and the next button's text.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    class WalkthroughPageQXR510 : WalkthroughPage
    {
        /// <summary>
        /// Caller's first-run flag, copied into each card; it is separate from mIsFirstTime, which
        /// only tracks whether analytics has fired.
        /// </summary>
        private readonly bool mFirstTime;

        protected override string ScreenNameForAnalytics { get { return ScreenNameResources.sr_walkthrough; } }
        /// <summary>
        /// Starts true and is cleared after the first OnAppearingFinished, so the walkthrough state
        /// is tracked once per page instance even if the page appears again.
        /// </summary>
        private bool mIsFirstTime = true;
        public WalkthroughPageQXR510(bool aFirstTime)
        {
            // The flag is assigned before Initialize() so it already holds the caller's value for
            // anything the base initialisation reaches, including CreateContents if it is invoked
            // there.
            mFirstTime = aFirstTime;
            Initialize();
        }

        protected override void CreateContents()
        {
            // Both cards get the same absolute size, the full contents area, and sit at the
            // origin, so they overlap and take their order from when they are added.
            double vWidth = App.Model.Navigation.ContentsArea.Width;
            double vHeight = App.Model.Navigation.ContentsArea.Height;

            ExpandYourWatchCard vExpandYourWatchCard = new ExpandYourWatchCard(this, mFirstTime);
            vExpandYourWatchCard.LayoutContent(vWidth, vHeight);
            AbsoluteLayout.SetLayoutFlags(vExpandYourWatchCard, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(vExpandYourWatchCard, new Rectangle(0, 0, vWidth, vHeight));
            Elements.Add(vExpandYourWatchCard);



            ScheduleTimerCard vScheduleTimerCard = new ScheduleTimerCard(this, mFirstTime);
            vScheduleTimerCard.LayoutContent(vWidth, vHeight);
            AbsoluteLayout.SetLayoutFlags(vScheduleTimerCard, AbsoluteLayoutFlags.None);
            AbsoluteLayout.SetLayoutBounds(vScheduleTimerCard, new Rectangle(0, 0, vWidth, vHeight));
            Elements.Add(vScheduleTimerCard);

        }

        protected override void OnAppearingStarted()
        {
            base.OnAppearingStarted();
            // On first run the back button is hidden, so the user leaves only through a card's
            // button; on later visits it is shown.
            NavigationBar.LeftButton.IsVisible = !mFirstTime;
        }

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();
            if (mIsFirstTime) {
                AdobeAnalytics.AdobeMobileAnalytics vAdobeMobileAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                vAdobeMobileAnalytics.TrackState(AdobeAnalytics.AdobeTrackState.Walkthrough);
                mIsFirstTime = false;
            }
        }

        /// <summary>
        /// First card; its button text is skip on first run.
        /// </summary>
        private class ExpandYourWatchCard : WalkthroughCardItem
        {
            private readonly GshockAppPage mParent;
            private readonly bool mFirstTime;

            public ExpandYourWatchCard(GshockAppPage aParent, bool aFirstTime)
            {
                mParent = aParent;
                mFirstTime = aFirstTime;
            }

            public void LayoutContent(double aWidth, double aHeight)
            {
                // Top offset for the title: status bar plus navigation bar plus a 30-unit gap.
                double vDefaultHFieldSize = CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT + 30;
                CasioImage vCardBackground = new CasioImage
                {
                    Source = "qx_r510_walkthrough_bg_01"
                };
                Children.Add(vCardBackground);
                // Keeps the artwork at a 320:470 aspect ratio across the full width; for example,
                // a width of 320 gives 470 and a width of 375 gives about 550.8.
                double vImageFitHeight = 470 * aWidth / 320;
                // Centres the artwork vertically below the status bar and then lifts it by 12.
                // With a height of 568 and a width of 320, (568 - 470) / 2 - 12 = 37, so the top
                // is at STATUS_BAR_HEIGHT + 37. When the artwork is taller than the area, the
                // offset becomes negative.
                double vWalkthroughY = CasioViewConstants.STATUS_BAR_HEIGHT + ((aHeight - vImageFitHeight) / 2) - 12;
                AbsoluteLayout.SetLayoutFlags(vCardBackground, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(vCardBackground, new Rectangle(0, vWalkthroughY, aWidth, vImageFitHeight));

                // Inserted before the artwork, so this full-card layer is drawn behind it, as on the
                // second card.
                CasioImage vCardTextBackground = new CasioImage
                {
                    Source = "qx_r500_walkthrough_bg_01_black",
                    Aspect = Aspect.Fill
                };
                Children.Insert(0, vCardTextBackground);
                AbsoluteLayout.SetLayoutFlags(vCardTextBackground, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(vCardTextBackground, new Rectangle(0, 0, 1, 1));

                // Text artwork uses the same bounds as the background artwork, so the two overlay
                // exactly.
                CasioImage vCardBackgroundWihtText = new CasioImage
                {
                    Source = "qx_r500_walkthrough_bg_01_text"
                };
                Children.Add(vCardBackgroundWihtText);
                AbsoluteLayout.SetLayoutFlags(vCardBackgroundWihtText, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(vCardBackgroundWihtText, new Rectangle(0, vWalkthroughY, aWidth, vImageFitHeight));

                CasioLabel vTitleLabel = new CasioLabel
                {
                    Text = AppResources.expand_your_watch_en,
                    AutomationId = "ATLabel_Title",
                    HorizontalTextAlignment = TextAlignment.Center,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 20,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold
                };
                Children.Add(vTitleLabel);
                // Only the width is proportional: 1 spans the full card width, while X = 0 and the
                // Y offset stay in absolute units.
                AbsoluteLayout.SetLayoutFlags(vTitleLabel, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(vTitleLabel, new Rectangle(0, vDefaultHFieldSize, 1, AbsoluteLayout.AutoSize));

                CasioLabel vDescriptionLabel = new CasioLabel
                {
                    Text = AppResources.have_fun_using_the_watch_with_a_variety_of_functions,
                    AutomationId = "ATLabel_Description",
                    DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6,
                    FontSize = 12,
                    LineSpacingExtra = 6,
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(15, 0)
                };
                Children.Add(vDescriptionLabel);
                // With only X proportional, 0.5 centres the label. Y stays absolute, so the
                // label's top sits 180 units below the card's vertical middle.
                double vDescBottomPosY = aHeight * 0.5 + 180;
                AbsoluteLayout.SetLayoutFlags(vDescriptionLabel, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(vDescriptionLabel, new Rectangle(0.5, vDescBottomPosY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            /// <summary>
            /// Pop(false) runs right after the permission request is issued, without waiting for
            /// the callback. When the callback runs, it navigates through App.Model rather than
            /// through this card's parent page.
            /// </summary>
            public override void MNextButton_Handler()
            {
                IDependencyUtils vUtil = DependencyService.Get<IDependencyUtils>();
                vUtil.RequestCalendarPermissions(() =>
                {
                    AdobeAnalytics.AdobeMobileAnalytics vAdobeMobileAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                    // Records whether permission was granted before branching on it, so denials
                    // are reported as well.
                    vAdobeMobileAnalytics.ActionAuthorizeLinkCalendar(vUtil.IsCalendarPermissions());
                    if (vUtil.IsCalendarPermissions())
                    {
                        DependencyService.Get<IDependencyUtils>().RequestSyncCalendarForScheduleTimerAccounts();
                        // The schedule update only happens when a watch is connected; otherwise
                        // only the calendar sync request is made.
                        if (BLEManager.Instance.ConnectingWatch != null)
                        {
                            ConnectingWatch vWatch = BLEManager.Instance.ConnectingWatch;
                            ScheduleTimerManager.Instance.UpdateWatchSchedule(vWatch.Identifier);
                        }
                        // The push is marshalled onto the main thread because the callback's
                        // thread is set by RequestCalendarPermissions and is not guaranteed to be
                        // the UI thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SettingsAccountPageQXR500 vSettingsAccountPage = new SettingsAccountPageQXR500();
                            App.Model.Navigation.Push(vSettingsAccountPage, AppModel.CreateBackgroundView(true), true);
                        });
                    }
                });
                mParent.Navigation.Pop(false);
            }
            public override string NextButtonText()
            {
                // A null text is returned whenever this is not the first run; the first card's
                // text is skip only on first run.
                if (!mFirstTime)
                {
                    return null;
                }
                return AppResources.skip;
            }
        }
        /// <summary>
        /// Second card; it mirrors the first card's layout and button flow, but uses its own
        /// artwork and texts and shows start on first run.
        /// </summary>
        private class ScheduleTimerCard : WalkthroughCardItem
        {
            private readonly GshockAppPage mParent;
            private readonly bool mFirstTime;

            public ScheduleTimerCard(GshockAppPage aParent, bool aFirstTime)
            {
                mParent = aParent;
                mFirstTime = aFirstTime;
            }

            public void LayoutContent(double aWidth, double aHeight)
            {
                double vDefaultHFieldSize = CasioViewConstants.STATUS_BAR_HEIGHT + CasioViewConstants.NAVIGATION_BAR_HEIGHT + 30;

                CasioImage vCardTextBackground = new CasioImage
                {
                    Source = "qx_r500_walkthrough_bg_02_black",
                    Aspect = Aspect.Fill
                };
                // This full-card layer is added first, so it sits beneath the artwork and labels
                // added after it. The All flags with bounds (0, 0, 1, 1) stretch it over the whole
                // card whatever its size.
                Children.Add(vCardTextBackground);
                AbsoluteLayout.SetLayoutFlags(vCardTextBackground, AbsoluteLayoutFlags.All);
                AbsoluteLayout.SetLayoutBounds(vCardTextBackground, new Rectangle(0, 0, 1, 1));

                CasioImage vCardBackground = new CasioImage
                {
                    Source = "qx_r510_walkthrough_bg_02"
                };
                Children.Add(vCardBackground);
                // Same 320:470 fit as the first card, so both artworks line up when the cards are
                // swapped.
                double vImageFitHeight = 470 * aWidth / 320;
                double vWalkthroughY = CasioViewConstants.STATUS_BAR_HEIGHT + ((aHeight - vImageFitHeight) / 2) - 12;
                AbsoluteLayout.SetLayoutFlags(vCardBackground, AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(vCardBackground, new Rectangle(0, vWalkthroughY, aWidth, vImageFitHeight)); 

                CasioLabel vTitleLabel = new CasioLabel
                {
                    Text = AppResources.schedule_timer_1_en,
                    AutomationId = "ATLabel_Title",
                    HorizontalTextAlignment = TextAlignment.Center,
                    DesignFont = CasioLabel.HELVETICA_NEUE_MEDIUM,
                    FontSize = 20,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold
                };
                Children.Add(vTitleLabel);
                AbsoluteLayout.SetLayoutFlags(vTitleLabel, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(vTitleLabel, new Rectangle(0, vDefaultHFieldSize, 1, AbsoluteLayout.AutoSize));

                CasioLabel vDescriptionLabel = new CasioLabel
                {
                    Text = AppResources.display_os_calendar_information_in_the_watch,
                    AutomationId = "ATLabel_Description",
                    Margin = new Thickness(15, 0),
                    FontSize = 12,
                    LineSpacingExtra = 6,
                    TextColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    DesignFont = CasioLabel.HIRA_KAKU_PRO_N_W6
                };
                Children.Add(vDescriptionLabel);
                // Absolute Y below the middle; for a height of 568 the label's top is at 284 + 180
                // = 464.
                double vDescBottomPosY = aHeight * 0.5 + 180;
                AbsoluteLayout.SetLayoutFlags(vDescriptionLabel, AbsoluteLayoutFlags.XProportional);
                AbsoluteLayout.SetLayoutBounds(vDescriptionLabel, new Rectangle(0.5, vDescBottomPosY, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            /// <summary>
            /// The same flow as the first card: the permission request, the immediate pop and the
            /// conditional sync, schedule update and push. Changes to one handler need matching
            /// changes to the other.
            /// </summary>
            public override void MNextButton_Handler()
            {
                IDependencyUtils vUtil = DependencyService.Get<IDependencyUtils>();
                vUtil.RequestCalendarPermissions(() =>
                {
                    AdobeAnalytics.AdobeMobileAnalytics vAdobeMobileAnalytics = AdobeAnalytics.AdobeMobileAnalytics.Instance;
                    vAdobeMobileAnalytics.ActionAuthorizeLinkCalendar(vUtil.IsCalendarPermissions());
                    if (vUtil.IsCalendarPermissions())
                    {
                        DependencyService.Get<IDependencyUtils>().RequestSyncCalendarForScheduleTimerAccounts();
                        if (BLEManager.Instance.ConnectingWatch != null)
                        {
                            ConnectingWatch vWatch = BLEManager.Instance.ConnectingWatch;
                            ScheduleTimerManager.Instance.UpdateWatchSchedule(vWatch.Identifier);
                        }
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SettingsAccountPageQXR500 vSettingsAccountPage = new SettingsAccountPageQXR500();
                            App.Model.Navigation.Push(vSettingsAccountPage, AppModel.CreateBackgroundView(true), true);
                        });
                    }
                });
                // The page is popped without animation whether or not permission is later granted.
                mParent.Navigation.Pop(false);
            }

            public override string NextButtonText()
            {
                // When this is not the first run, null is returned instead of the start text.
                if (!mFirstTime)
                {
                    return null;
                }
                return AppResources.start_en;
            }
        }
    }
}
