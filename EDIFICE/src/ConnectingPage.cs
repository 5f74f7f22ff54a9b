/*
 * A full-screen connecting page shows the watch name, a logo and a ring of 24 segment images whose
 * brightness sweeps around while a connection is made. ShowConnectedPage then runs a timed
 * completion sequence and hands off to the home page. During an air-data transfer, the AirData
 * handlers swap that view for a dark overlay with a progress bar and an optional cancel button.
 * They track which view is shown in mIsShowAirDataProgress. Both animations are committed on the
 * page under named handles, so leaving the page or restarting the connecting animation can abort
 * them by name.
 */
using System;
using CASIO_Lib;
using CASIO_Lib.Native;
using CASIO_UI_Kit;
using Xamarin.Forms;
using EDIFICE.Resx;
using System.Threading.Tasks;

namespace EDIFICE
{
    /// <summary>
    /// Base page for the connecting screen; Create is the only construction path shown, and it
    /// returns the ConnectingPageQXMD1 subclass.
    /// </summary>
    abstract class ConnectingPage : GshockAppPage
    {
        /// <summary>
        /// Length in milliseconds given to Commit for the connecting animation: 600000 ms, which is
        /// ten minutes.
        /// </summary>
        const uint ANIM_CONNECTING_MAX_TIME = 600000;

        static string ANIMATION_CONNECTING_HANDLE = "ANIMATION_CONNECTING";

        /// <summary>
        /// Total length in milliseconds of the completion timeline; the last step starts at 1900
        /// and runs 300, ending at exactly 2200.
        /// </summary>
        const uint ANIM_COMPLETE_MAX_TIME = 2200;

        static string ANIMATION_COMPLETE_HANDLE = "ANIMATION_COMPLETE";

        /// <summary>
        /// Number of ring segments; 24 segments at 15 degrees each cover the full 360 degrees.
        /// </summary>
        const int IMAGE_NUM = 24;

        const uint CIRCLE_WIDTH = 125;
        const uint CIRCLE_HEIGHT = 125;

        /// <summary>
        /// Opacity is worked out on a 0–100 scale and divided by this value; ALPHA_MIN_RANGE is the
        /// floor each segment never drops below, so a segment is never dimmer than 0.2.
        /// </summary>
        const double ALPHA_MAX_RANGE = 100;
        const double ALPHA_MIN_RANGE = 20;

        /// <summary>
        /// Set through an object initializer after the constructor has run, so it is still default
        /// while InitContent builds the views and is first read in OnAppearingFinished.
        /// </summary>
        public WatchConstants.WatchModel WatchModel { get; set; }

        View mWatchName;
        View mLogo;
        AbsoluteLayout mLoadingLayout;
        //base view
        CasioImage[] mImage = new CasioImage[IMAGE_NUM];
        //fadeout view
        CasioImage mLoadingB;
        //complete view
        CasioImage mLoadingC;

        CasioLabel mLabelConnect;
        CasioLabel mLabelComplete;
        AbsoluteLayout mLayoutAirData;
        BoxView mAirDataBackground;
        CasioFlipAnimationImage mFlipAnimationImage;
        /// <summary>
        /// Full width of the progress bar in layout units; UpdateProgress scales
        /// mProgressForeground against it.
        /// </summary>
        double WIDTH_PROGRESS = 200;
        View mProgressForeground;
        CasioButton mAirDataCancelButton;

        /// <summary>
        /// Records whether the air-data overlay is currently shown, so ShowAirDataProgress can
        /// detect a change of state.
        /// </summary>
        bool mIsShowAirDataProgress = false;
        /// <summary>
        /// Watch identifier and data kind remembered from the latest MapRom or SonyFirm progress
        /// event; the cancel button passes them to CancelAirDataUpdate.
        /// </summary>
        string mAirDataCancelIdentifier;
        AirData mAirDataCancel;

        /// <summary>
        /// Usable height below the status bar; the vertical positions in InitContent are fractions
        /// of it offset by the status bar height.
        /// </summary>
        static double CONTENTS_AREA_HEIGHT
        {
            get { return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT; }
        }

        protected override string ScreenNameForAnalytics
        {
            get { return ScreenNameResources.sr_connecting; }
        }

        /// <summary>
        /// Read from the constructor via InitContent, so an override runs before the subclass
        /// constructor body and must not depend on state that the body assigns.
        /// </summary>
        protected virtual ImageSource ImageLogoSource
        {
            get { return "cmn_figure_logo_connect";  }
        }

        protected ConnectingPage(string watchName)
        {
            ExpandContentToNavigationBar = true;
			// Builds every view once; later methods only change visibility, opacity, transforms
			// and bounds on these fields.
			Content = InitContent(watchName);
        }

        public static ConnectingPage Create(WatchConstants.WatchModel aWatchModel, string name)
        {
            return new ConnectingPageQXMD1(name) { WatchModel = aWatchModel };
        }

        Layout InitContent(string watchName)
        {
            var theme = App.Model.AppTheme();

			// With XProportional, the X of 0.5 centres each view horizontally, while Y stays an
			// absolute value computed from CONTENTS_AREA_HEIGHT.
			mWatchName = new CasioLabel() { 
                AutomationId = "ATLabel_WatchName",
                Text = watchName, 
                FontSize = 15
            };

            AbsoluteLayout.SetLayoutFlags(mWatchName, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mWatchName, new Rectangle(0.5, CasioViewConstants.STATUS_BAR_HEIGHT + CONTENTS_AREA_HEIGHT*0.14, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Vertical centre shared by the logo and ring, at 44% of the contents area; for a
            // 600-unit area it lies 264 below the status bar.
            double centerY = CasioViewConstants.STATUS_BAR_HEIGHT + CONTENTS_AREA_HEIGHT*0.44;
            // Half of the logo's 56-unit height, so the logo is centred on centerY.
            double offset = centerY - 28;

            mLogo = new CasioImage() { Source = ImageLogoSource };
            AbsoluteLayout.SetLayoutFlags(mLogo, AbsoluteLayoutFlags.XProportional);
            AbsoluteLayout.SetLayoutBounds(mLogo, new Rectangle(0.5, offset, 56, 56));

            // This centres the ring on centerY.
            offset = centerY - CIRCLE_HEIGHT/2.0;

            // base view
			mLoadingLayout = new AbsoluteLayout();
			AbsoluteLayout.SetLayoutFlags(mLoadingLayout, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mLoadingLayout, new Rectangle(0.5, offset, CIRCLE_WIDTH, CIRCLE_HEIGHT));
            // Each segment fills the whole 125×125 box and differs only in rotation: segment i
            // sits at 15·i + 7.5 degrees, e.g. 7.5, 22.5, …, 352.5, with AddRotateAnimA driving
            // its opacity.
            for (int i = 0; i < IMAGE_NUM; ++i)
            {
                mImage[i] = new CasioImage() { Source = "cmn_figure_loading_connect", Rotation = 15 * i + 7.5 };

                AbsoluteLayout.SetLayoutFlags(mImage[i], AbsoluteLayoutFlags.None);
                AbsoluteLayout.SetLayoutBounds(mImage[i], new Rectangle(0, 0, CIRCLE_WIDTH, CIRCLE_HEIGHT));
                mLoadingLayout.Children.Add(mImage[i]);
            }

            // fadeout view
            mLoadingB = new CasioImage() { Source = "cmn_figure_loading_connect_anime", Opacity = 0 };
			AbsoluteLayout.SetLayoutFlags(mLoadingB, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mLoadingB, new Rectangle(0.5, offset, CIRCLE_WIDTH, CIRCLE_HEIGHT));

            // complete view
            mLoadingC = new CasioImage() { Source = "cmn_figure_loading_connect_fix", Opacity = 0 };
			AbsoluteLayout.SetLayoutFlags(mLoadingC, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mLoadingC, new Rectangle(0.5, offset, CIRCLE_WIDTH, CIRCLE_HEIGHT));

			// Labels
			offset = centerY + CIRCLE_WIDTH/2.0 + 30;

			mLabelConnect = new CasioLabel() { AutomationId = "ATLabel_Connect", FontSize = 13, Text = AppResources.conncet };
			AbsoluteLayout.SetLayoutFlags(mLabelConnect, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mLabelConnect, new Rectangle(0.5, offset, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			// Has no text until ShowConnectedPage picks one, and stays invisible until the
			// completion timeline raises its opacity.
			mLabelComplete = new CasioLabel() { AutomationId = "ATLabel_Complete", FontSize = 13, Opacity = 0, Margin = new Thickness(0, 0, 0, 0) };
			AbsoluteLayout.SetLayoutFlags(mLabelComplete, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mLabelComplete, new Rectangle(0.5, offset, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Airdata progress
			mAirDataBackground = new BoxView()
			{
                IsVisible = false, 
				BackgroundColor = Color.FromRgb(0, 0, 0)};
			AbsoluteLayout.SetLayoutFlags(mAirDataBackground, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(mAirDataBackground, new Rectangle(0, 0, 1, 1));

			// Centred box for the progress view; its height reuses ALPHA_MAX_RANGE, i.e. 100
			// units, and its width equals WIDTH_PROGRESS.
			mLayoutAirData = new AbsoluteLayout() { IsVisible = false };
			AbsoluteLayout.SetLayoutFlags(mLayoutAirData, (AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional));
			AbsoluteLayout.SetLayoutBounds(mLayoutAirData, new Rectangle(0.5, 0.5, WIDTH_PROGRESS, ALPHA_MAX_RANGE));

			CasioImage imgBar = new CasioImage() { Source = "cmn_figure_progressbar" };
			AbsoluteLayout.SetLayoutFlags(imgBar, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(imgBar, new Rectangle(0.5, 0, 134, 38));
			mLayoutAirData.Children.Add(imgBar);

			// Repeat count 0 is passed as is; visibility of this image is toggled separately in
			// ShowAirDataProgress.
			mFlipAnimationImage = new CasioFlipAnimationImage()
			{
				AutomationId = "ATImage_AirDataProgress",
				FlipAnimationSource = "cmn_pbar",
				FlipAnimationImageCount = 6,
				FlipAnimationDuration = 1200,
				FlipAnimationRepeatCount = 0 };

			mFlipAnimationImage.HeightRequest = 4;
			mFlipAnimationImage.WidthRequest = 49;
			AbsoluteLayout.SetLayoutFlags(mFlipAnimationImage, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(mFlipAnimationImage, new Rectangle(0.5, 17, mFlipAnimationImage.WidthRequest, mFlipAnimationImage.HeightRequest));
			mLayoutAirData.Children.Add(mFlipAnimationImage);

			var dataTransferInProgress = new CasioLabel()
			{
				AutomationId = "ATLabel_UpdatingAirData",
				Text = AppResources.data_transfer_in_progress,
				FontSize = 12,
				TextColor = Color.White,
			};
			AbsoluteLayout.SetLayoutFlags(dataTransferInProgress, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(dataTransferInProgress, new Rectangle(0.5, 63, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			mLayoutAirData.Children.Add(dataTransferInProgress);

			// Faint full-width track along the bottom of the progress box; mProgressForeground is
			// drawn over it and starts at full width until UpdateProgress resizes it.
			BoxView imgBarOverlay = new BoxView()
			{
				BackgroundColor = Color.FromRgba(255, 255, 255, 0.3),
			};
			AbsoluteLayout.SetLayoutFlags(imgBarOverlay, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(imgBarOverlay, new Rectangle(0, 1, WIDTH_PROGRESS, 4));
			mLayoutAirData.Children.Add(imgBarOverlay);

			mProgressForeground = new BoxView()
			{
				BackgroundColor = Color.White
			};
			AbsoluteLayout.SetLayoutFlags(mProgressForeground, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(mProgressForeground, new Rectangle(0, 1, WIDTH_PROGRESS, 4));
			mLayoutAirData.Children.Add(mProgressForeground);

			mAirDataCancelButton = new CasioButton()
			{
                IsVisible = false,
				AutomationId = "ATButton_AirDataCancel",
				Text = AppResources.cancel,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = Color.White,
				BackgroundColor = Color.FromRgb(85, 85, 85),
				FontSize = 14,
				Margin = new Thickness(15, 0, 15, 15)
			};
			// Spans the page width and sits at the bottom, 50 high, with margins inset from the
			// edges.
			AbsoluteLayout.SetLayoutFlags(mAirDataCancelButton, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(mAirDataCancelButton, new Rectangle(0, 1, 1, 50));
			// Disabling after one click keeps repeated taps from sending further cancel requests;
			// ShowAirDataProgress re-enables it only when the overlay changes state.
			mAirDataCancelButton.Clicked += (sender, args) => {
				App.Model.CancelAirDataUpdate(mAirDataCancelIdentifier, mAirDataCancel);
				mAirDataCancelButton.IsEnabled = false;
			};

			AbsoluteLayout.SetLayoutFlags(dataTransferInProgress, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(dataTransferInProgress, new Rectangle(0.5, 63, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Child order sets draw order: the black background and progress view come after the
            // connecting views so they cover them, and the cancel button is drawn on top.
            return new AbsoluteLayout()
            {
                BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_BACKGROUND_OVERLAY),
                Children = { mLogo, mLoadingLayout, mLoadingB, mLoadingC, mWatchName, mLabelConnect, mLabelComplete, mAirDataBackground, mLayoutAirData, mAirDataCancelButton }
            };
        }

        /// <summary>
        /// Toggles between the connecting view and the air-data overlay. The cancel button is
        /// always hidden here, so callers that want it shown must set its visibility after this
        /// call.
        /// </summary>
        private void ShowAirDataProgress(bool aShow)
        {
			mLoadingLayout.IsVisible = !aShow;
			mLoadingB.IsVisible = !aShow;
			mLoadingC.IsVisible = !aShow;
			mLogo.IsVisible = !aShow;
			mWatchName.IsVisible = !aShow;
			mLabelConnect.IsVisible = !aShow;
			mLabelComplete.IsVisible = !aShow;

			mAirDataBackground.IsVisible = aShow;
			mLayoutAirData.IsVisible = aShow;
			mFlipAnimationImage.IsVisible = aShow;
            mAirDataCancelButton.IsVisible = false;

            // Re-enables cancel only on a transition, so a click that disabled it stays in effect
            // across repeated progress events in the same transfer.
            if (mIsShowAirDataProgress != aShow )
            {
                mAirDataCancelButton.IsEnabled = true;
            }

            mIsShowAirDataProgress = aShow;
        }

		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();
			SendScreenTracker(ScreenNameResources.sr_connecting);
		}

        protected override void OnAppearingFinished()
        {
            base.OnAppearingFinished();

            // The page expands under the navigation bar, and its content is hidden once the page
            // has appeared.
            NavigationBar.Content.IsVisible = false;

			AdobeAnalytics.AdobeMobileAnalytics instance = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			string modelName = WatchUtils.GetModelName(WatchModel);
			instance.ActionStartBLEConnection(modelName);

            // The connecting animation starts only after the page has finished appearing.
            StartConnectingAnimation();
        }

        protected override void OnDisappearingFinished()
        {
            // Stops both named animations so their update callbacks and the completion finish
            // action do not run after the page is gone.
            AbortAnimation(ANIMATION_CONNECTING_HANDLE);
            AbortAnimation(ANIMATION_COMPLETE_HANDLE);

            base.OnDisappearingFinished();
        }

        /// <summary>
        /// Chooses the completion text by connection kind and then plays the completion timeline.
        /// Once it finishes, the app goes to the home page with the same connection kind.
        /// </summary>
        public void ShowConnectedPage(KindOfConnection aKindOfConnection)
        {
			SendScreenTracker(ScreenNameResources.sr_connected);

			if (aKindOfConnection == KindOfConnection.FIRSTPAIRING || aKindOfConnection == KindOfConnection.ADDITIONALPAIRING)
            {
                mLabelComplete.Text = AppResources.registration_was_successful;
            }
            else
            {
                mLabelComplete.Text = AppResources.connection_completed;
            }

			Action<double, bool> finish = (t1, t2) => { 
                App.Model.GoToHomePageAfterConnected(aKindOfConnection, true, HomePageFadeInAnimation);
			};

			// The offset argument is 0; StartCompleteAnimation builds its timeline from its own
			// local offset.
			StartCompleteAnimation(finish, 0);
        }

        /// <summary>
        /// Resolves to DisplayAlert's result: true when the user taps yes. AirData kinds not listed
        /// keep the generic watch ROM message.
        /// </summary>
        public async Task<bool> OnAirDataUpdateAsked(OnAirDataUpdateAskedEventArgs e)
        {
    		string message = AppResources.confirmation_message_of_the_watch_rom_update;

            switch( e.AirData )
            {    
            case AirData.WatchRom:
                message = AppResources.confirmation_message_of_the_watch_rom_update_3;
                break;
            case AirData.MapRom:
                message = AppResources.confirmation_message_of_the_map_update;
                break;
            case AirData.SonyFirm:
                message = AppResources.confirmation_message_of_the_sonyfirm_update;
                break;
            case AirData.CasioFirm:
                message = AppResources.confirmation_message_of_the_casiofirm_update;
                break;
            }
			

			// Clears any global alert first so this confirmation is not stacked under another
			// dialog.
			DismissGlobalAlert();
            return await DisplayAlert( AppResources.do_you_want_to_update, message, AppResources.yes, AppResources.no);

        }

        public void OnAirDataCannotUpdated(OnAirDataCannotUpdatedEventArgs e)
        {
            Log.Debug(string.Empty, "ConnectingPage.OnAirDataCannotUpdated| Watch={0}, AirData={1}", e.Watch.ModelName, e.AirData);

			string message = AppResources.cannot_update_the_watch_software;

			// Reasons not listed keep the default message; the two battery-related reasons share
			// one branch and add a hint that depends on whether the data is WatchRom.
			switch (e.Reason)
			{
                case AirDataCannotUpdatedReason.CannotCheckForUpdate:
                    message = AppResources.cannot_update_the_watch_software;
                    break;

                case AirDataCannotUpdatedReason.NotEnoughTempOrBatteryLevel:
                case AirDataCannotUpdatedReason.NotEnoughBatteryLevel:
                    if( e.AirData == AirData.WatchRom )
                    {
                        message = AppResources.cannot_update_the_watch_software + AppResources.applib_please_connect_the_wtch_in_suitable_temperature_condition;
                    }
                    else
                    {
                        message = AppResources.cannot_update_the_watch_software + AppResources.applib_please_connect_the_wtch_in_suitable_battery_temperature_condition;
                    }
                    break;
			}

			// Returns to the connecting view before the alert is shown, so the overlay does not
			// stay up behind the dialog.
			ShowAirDataProgress(false);
            DismissGlobalAlert();
            ShowAlert(null, message, AppResources.yes);
            mIsShowAirDataProgress = false;

            return;
        }

        /// <summary>
        /// Progress is on a 0–100 scale. Below 100 the overlay is shown, and at 100 or more it is
        /// left as it is while the bar still updates.
        /// </summary>
        public void OnAirDataWriteProgressUpdated(OnAirDataWriteProgressUpdatedEventArgs e)
        {
            Log.Debug(string.Empty, "AppModel.OnAirDataWriteProgressUpdated| Watch={0}, AirData={1}, Progress={2}", e.Watch.ModelName, e.AirData, e.Progress);

			if (e.Progress < 100)
			{
				ShowAirDataProgress(true);
			}

			// Only MapRom and SonyFirm transfers offer cancel, and only while progress is between
			// 1 and 94 inclusive; this runs after ShowAirDataProgress, which would otherwise hide
			// the button again.
			if (e.AirData == AirData.MapRom || e.AirData == AirData.SonyFirm )
			{
                mAirDataCancelIdentifier = e.Watch.Identifier;
                mAirDataCancel = e.AirData;
                mAirDataCancelButton.IsVisible = (e.Progress >= 1 && e.Progress <= 94);
            }
            else
            {
                mAirDataCancelButton.IsVisible = false;
            }

            // Converts percent to a fraction, e.g. Progress 50 gives 0.5, so UpdateProgress sets a
            // foreground width of 100.
            UpdateProgress(e.Progress / ALPHA_MAX_RANGE);
        }

        public async void OnAirDataUpdateCompleted(OnAirDataUpdateCompletedEventArgs e)
        {
            Log.Debug(string.Empty, "AppModel.OnAirDataUpdateCompleted| Watch={0}, AirData={1}", e.Watch.ModelName, e.AirData);

			string message;

            // Success text depends on data kind: TimeZoneRom gets its own message, and every other
            // kind gets the generic software message.
            if (e.Success)
            {
				if (e.AirData == AirData.TimeZoneRom)
                {
					message = AppResources.the_time_zone_data_was_updated;
                }
                else
                {
                    message = AppResources.the_watch_software_updated;
                }
            }
            else
            {
                message = AppResources.cannot_update_the_watch_software;
            }

            ShowAirDataProgress(false);
            DismissGlobalAlert();
            ShowAlert(null, message, AppResources.yes);
            mIsShowAirDataProgress = false;

            return;
        }

        /// <summary>
        /// Re-sets the bounds with the new width while keeping Y proportional at 1, so the bar
        /// stays pinned to the bottom of the progress box, e.g. 0.25 gives width 50.
        /// </summary>
        void UpdateProgress(double aProgress)
        {
			var progressForegroundWidth = WIDTH_PROGRESS * aProgress;
			AbsoluteLayout.SetLayoutFlags(mProgressForeground, AbsoluteLayoutFlags.YProportional);
			AbsoluteLayout.SetLayoutBounds(mProgressForeground, new Rectangle(0, 1, progressForegroundWidth, 4));
        }

        /// <summary>
        /// Resets the opacities the completion timeline changes, so the ring can restart cleanly
        /// after an earlier completion run. Any running animation under either handle is aborted
        /// first.
        /// </summary>
        public void StartConnectingAnimation()
        {
            AbortAnimation(ANIMATION_CONNECTING_HANDLE);
            AbortAnimation(ANIMATION_COMPLETE_HANDLE);

            Animation loading_A = new Animation();
            mLoadingB.Scale = 1.2;
            mLoadingB.Opacity = 0;
            mLoadingC.Opacity = 0;
			mLoadingLayout.Opacity = 1;

            // Each segment gets its own index as phase offset, so the brightest point moves from
            // segment to segment around the ring.
            for (int index = 0; index < IMAGE_NUM; ++index )
            {
                double offset = index;
                AddRotateAnimA(loading_A, index, offset);
            }

            Action<double> loading_Update_B = (v) =>
            {
                // Adds a fixed 220-degree phase and wraps into 0–360; for example, v = 200 gives a
                // rotation of 60.
                mLoadingB.Rotation = ((v + 220) % 360);
            };

            AnimUtils.AddLoopAnimation(loading_A, loading_Update_B, ANIM_CONNECTING_MAX_TIME, 0, 1000, 1000, 0, 360, Easing.Linear);

            // start
            loading_A.Commit(this, ANIMATION_CONNECTING_HANDLE, 20, ANIM_CONNECTING_MAX_TIME, null, null, null);

        }

        /// <summary>
        /// The numbers after the start time in each AddAnimation call read as duration, from value
        /// and to value, in line with the timeline comments. The connect label and ring fade out
        /// from 0 to 300 while mLoadingB fades in and shrinks. The complete label and mLoadingC
        /// appear from 500, and everything fades out from 1900 to 2200.
        /// </summary>
        public void StartCompleteAnimation(Action<double, bool> aFinish, double aOffset )
        {
            uint max_count = ANIM_COMPLETE_MAX_TIME;
            uint offset = 0;

            max_count += offset;
			Animation loading_B = new Animation();

            mLoadingB.Scale = 1.2;

			//alpha  0 ~ 300
			Action<double> loading_Update_Connect_A = (v) => {
                mLabelConnect.Opacity = v;
                mLoadingLayout.Opacity = v;
                // Cross-fade: when the ring's opacity is v, mLoadingB gets 1 − v, e.g. 0.25 and
                // 0.75 halfway through.
                mLoadingB.Opacity = (1 - v);
            };
            AnimUtils.AddAnimation( loading_B, loading_Update_Connect_A, max_count, offset,
			300, 1, 0, Easing.Linear);

			//margin 0~ 300
			Action<double> loading_Update_Connect_B = (v) => {
                mLabelConnect.TranslationY = (v);
            };

            AnimUtils.AddAnimation( loading_B, loading_Update_Connect_B, max_count, offset, 
			300, 0, -5, Easing.CubicInOut);

            // scale 0 ~ 300
			Action<double> loading_Update_Complete_A = (v) => {
                mLoadingB.Scale = ( v );
            };

            AnimUtils.AddAnimation( loading_B, loading_Update_Complete_A, max_count, offset,
			300, 1.2, 1, Easing.CubicOut);

            // margin 500~ 800
			Action<double> loading_Update_Complete_B = (v) => {
                mLabelComplete.TranslationY = (v);
            };

            AnimUtils.AddAnimation( loading_B, loading_Update_Complete_B, max_count, offset + 500,
			300, 5, 0, Easing.CubicInOut);

			//alpha 500~ 800
			Action<double> loading_Update_Complete_C = (v) => {
                mLabelComplete.Opacity = (v);
            };

            AnimUtils.AddAnimation( loading_B, loading_Update_Complete_C, max_count, offset + 500,
			300, 0, 1, Easing.Linear);

            //alpha  500 ~ 900
            Action<double> loading_Update_Complete_D = (v) => {
                mLoadingC.Opacity = ( v );
            };

            AnimUtils.AddAnimation( loading_B, loading_Update_Complete_D, max_count, offset + 500,
			400, 0, 1, Easing.CubicIn);

            //complete 1900 ~ 2200
			Action<double> loading_Update_Complete_E = (v) => {
				mWatchName.Opacity = (v);
				mLogo.Opacity = v;
				mLoadingC.Opacity = (v);
				// Forced to 0 on every tick of the final fade, so mLoadingB vanishes at once
				// rather than fading with the other views.
				mLoadingB.Opacity = (0);
				mLabelComplete.Opacity = (v);
            };
			AnimUtils.AddAnimation(loading_B, loading_Update_Complete_E, max_count, offset + 1900,
			300, 1, 0, Easing.Linear);

            // handle
            loading_B.Commit(this, ANIMATION_COMPLETE_HANDLE, 20, max_count, null, ( arg1, arg2 ) => { aFinish(arg1, arg2); }, null);
        }

        /// <summary>
        /// Drives one segment's opacity from a looping value v in the range 0–24, shifted by its
        /// offset. cycle = (24 − offset + v) mod 24 and alpha = max(80 − 2·(cycle·80/24), 0).
        /// Opacity is (20 + alpha)/100, so cycle 0 gives 1.0, cycle 6 gives 0.6, and cycle 12 or
        /// more gives the 0.2 floor.
        /// </summary>
        void AddRotateAnimA(Animation aAnimation, int aParts, double aOffsetVal)
        {
            Action<double> update = (v) =>
            {
                double range = 80;
                // Adding IMAGE_NUM before the modulo keeps the result non-negative when aOffsetVal
                // exceeds v.
                double cycle = (IMAGE_NUM - aOffsetVal + v) % IMAGE_NUM;
                double move = cycle * range / IMAGE_NUM;
                double alpha = range - move * 2;
                alpha = Math.Max(alpha, 0);
                double out_alpha = ALPHA_MIN_RANGE + alpha;
                mImage[aParts].Opacity = out_alpha / ALPHA_MAX_RANGE;
            };

            AnimUtils.AddLoopAnimation(aAnimation, update, ANIM_CONNECTING_MAX_TIME, 0, 1000, 1000, 0, IMAGE_NUM, Easing.Linear);
        }

        /// <summary>
        /// Returning true marks the hardware back press as handled, so the user cannot leave this
        /// page with the back button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
