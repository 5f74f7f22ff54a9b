/*
 * Lets the user view, edit and send a stopwatch target distance for a connected watch, and shows a
 * matching circuit when one has exactly that distance. On the first appearance the page loads the
 * distance unit and circuit list, shows a loading overlay in Initial mode and asks the watch for
 * its STWSETTING record. The read response fills mBLEData and the entry, then chooses Default or
 * Matched mode. Edits to the entry, and a circuit picked on the selection page, re-run the match.
 * The send button appears while the entry differs from mBLEData.Distance, and the write response
 * decides what is stored and which alert is shown.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
	internal class StopwatchDistanceSettingPageQXN900 : GshockAppPage
	{
		/// <summary>
		/// Initial means the first read is still pending. Default means no circuit matches the
		/// distance, and Matched means one does. Sending means a write is in progress. Entry edits
		/// and the navigation bar button only act in Default and Matched, and the back key is
		/// blocked in Initial and Sending.
		/// </summary>
		private enum DisplayMode
		{
			Initial = 0,
			Default,
			Matched,
			Sending
		}

		private const double LEFT_MARGIN = 15.0;
		private const double RIGHT_MARGIN = 15.0;
		/// <summary>
		/// Every rewrite of the entry goes through this format, giving three decimals, e.g. 5.8
		/// becomes "5.800".
		/// </summary>
		private const string DISTANCE_FORMAT = "0.000";

		/// <summary>
		/// Parsing uses this fixed culture so that '.' is the decimal separator whatever the device
		/// locale is; commas are turned into '.' before parsing.
		/// </summary>
		private readonly static System.Globalization.CultureInfo CULTUREINFO_US = new System.Globalization.CultureInfo("en-US");

		private const WatchConstants.GattTarget SETTING_TYPE = WatchConstants.GattTarget.STWSETTING;

		private ConnectingWatch mWatch;
		private AppSettings mAppSettings;
		/// <summary>
		/// This holds the record from the last successful read. Its Distance is the baseline that
		/// TransitViewMode compares with mCurrentDistance, and the same object is written back on
		/// send.
		/// </summary>
		private WatchSettingForSTWTargetLastTimeData mBLEData;

		private DisplayMode mDisplayMode;

		private List<AppSettings.CircuitData> mCircuitList;
		/// <summary>
		/// This is the distance currently held by the entry, in the unit given by mDistanceUnit.
		/// </summary>
		private double mCurrentDistance;
		private AppSettings.DistanceUnit mDistanceUnit;
		/// <summary>
		/// This circuit is waiting to be shown; TransitViewMode(Matched) copies its flag and name
		/// and then sets it back to null.
		/// </summary>
		private AppSettings.CircuitData mCircuit2Show;
		/// <summary>
		/// This is set from outside the class. OnAppearingStarted applies it once in Default or
		/// Matched mode and then clears it.
		/// </summary>
		internal AppSettings.CircuitData SelectedCircuit { private get; set; }

		private CasioLabel mCaptionLabel;
		private CasioImage mFlagImage;
		private CasioLabel mCircuitLabel;
		private StopwatchLogBackedEntry mDistanceEntry;
		private CasioLabel mUnitLabel;
		private AbsoluteLayout mBottomMargin;

		private CasioImage mFigureImage;
		private CasioLabel mMessageLabel;

		private CasioButton mSendButton;
		private LoadingOverlay mLoadingOverlay;

		protected override string ScreenNameForAnalytics
		{
			get { return EDIFICE.Resx.ScreenNameResources.distance_setting; }
		}

		/// <summary>
		/// Watch events are subscribed only when aWatch is a ConnectingWatch; otherwise mWatch
		/// stays null and no read is requested. The unit stays Km until the Initial appearance
		/// loads the stored unit.
		/// </summary>
		public StopwatchDistanceSettingPageQXN900(IWatch aWatch)
		{
			Title = EDIFICE.Resx.AppResources.distance_setting;

			mWatch = aWatch as ConnectingWatch;
			if (mWatch != null)
			{
				mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse += Watch_OnWriteResponse;
			}
			mAppSettings = AppSettings.Instance;

			mDisplayMode = DisplayMode.Initial;

			mDistanceUnit = AppSettings.DistanceUnit.Km;

			NavigationBar.RightButtonTapped += NavigationBar_RightButtonTapped;

			AbsoluteLayout view = MakeDefaultView();
			AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds(view, new Rectangle(0.0, 0.0, 1.0, 1.0));
			base.Content = view;
		}

		/// <summary>
		/// The view teardown and the navigation bar unsubscription are queued to the main thread,
		/// while the watch handlers are detached directly here.
		/// </summary>
		~StopwatchDistanceSettingPageQXN900()
		{
			// 後始末
			Device.BeginInvokeOnMainThread(() =>
			{
				Content = null;
				DisposeView();

				if (NavigationBar != null)
				{
					NavigationBar.RightButtonTapped -= NavigationBar_RightButtonTapped;
				}
			});
			mCircuitList = null;

			if (mWatch != null)
			{
				mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse -= Watch_OnWriteResponse;
			}
		}

		protected override void OnAppearingStarted()
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnAppearingStarted()");

			base.OnAppearingStarted();

			// Removing the handlers and then adding them keeps exactly one subscription, whether
			// the constructor already subscribed or the page is reappearing after
			// OnDisappearingStarted removed them.
			if (mWatch != null)
			{
				mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse -= Watch_OnWriteResponse;
				mWatch.OnUpdatedResponse += Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse += Watch_OnWriteResponse;
			}

			switch (mDisplayMode)
			{
				// Only the first appearance requests a read. Later appearances, such as a return
				// from circuit selection, fall into Default or Matched.
				case DisplayMode.Initial:
					{
						if (mWatch != null)
						{
							mDistanceUnit = mAppSettings.GetDistanceUnit(mWatch.Identifier);
						}
						mCircuitList = mAppSettings.GetCircuitData();
						Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnAppearingFinished() : call to TransitViewMode(DisplayMode.Initial)");
						TransitViewMode(DisplayMode.Initial);
						// The result arrives in Watch_OnUpdatedResponse, which ends Initial mode.
						// With a null mWatch no read is sent, and the page stays in Initial.
						mWatch?.ReadCharacteristic(SETTING_TYPE);
						Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnAppearingStarted() : called mWatch.ReadCharacteristic()");
						break;
					}

				case DisplayMode.Default:
				case DisplayMode.Matched:
					{
						if (SelectedCircuit != null)
						{
							Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnAppearingFinished() : call to TransitViewMode(DisplayMode.Matched)");
							// Setting the entry text may run DistanceEntry_TextChanged, which
							// looks up a circuit by distance. mCircuit2Show is assigned afterwards
							// so that the circuit the user picked is the one shown, even when
							// several circuits share a distance.
							mCurrentDistance = (mDistanceUnit == AppSettings.DistanceUnit.Km) ? SelectedCircuit.DistanceInKM : SelectedCircuit.DistanceInMile;
							mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);
							mCircuit2Show = SelectedCircuit;
							TransitViewMode(DisplayMode.Matched);
							SelectedCircuit = null;
						}
						break;
					}
			}
		}

		protected override void OnAppearingFinished()
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnAppearingFinished() : mDisplayMode={0}", mDisplayMode);

			base.OnAppearingFinished();

			// A lost connection sends the user back to the home page as soon as this page has
			// appeared.
			if (App.Model.IsConnected == false)
			{
				App.Model.BackToHomePage();
				return;
			}
		}

		protected override void OnDisappearingStarted()
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnDisappearingStarted() : mDisplayMode={0}", mDisplayMode);

			// Unfocusing here lets DistanceEntry_Unfocused reformat the text before the page
			// leaves.
			mDistanceEntry.Unfocus();

			if (mWatch != null)
			{
				mWatch.OnUpdatedResponse -= Watch_OnUpdatedResponse;
				mWatch.OnWriteResponse -= Watch_OnWriteResponse;
			}

			base.OnDisappearingStarted();
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true consumes the back press. The base result is kept except in Initial
			// and Sending.
			bool result = base.OnBackButtonPressed();
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnBackButtonPressed()");
			switch (mDisplayMode)
			{
				case DisplayMode.Initial:
				case DisplayMode.Sending:
					{
						// BLE接続の切断を防ぐため、バックキーは無効とする
						result = true;
						break;
					}
				default:
					{
						// 特に何もしない
						break;
					}
			}
			return result;
		}

		private AbsoluteLayout MakeDefaultView()
		{
			IDependencyUtils utils = DependencyService.Get<IDependencyUtils>(DependencyFetchTarget.GlobalInstance);

			CasioTheme theme = App.Model.AppTheme();

			mCaptionLabel = new CasioLabel
			{
				AutomationId = "ATLabel_Caption",
				FontSize = 16,
				Text = EDIFICE.Resx.AppResources.distance_setting,
				IsVisible = false,
			};
			AbsoluteLayout.SetLayoutFlags(mCaptionLabel, AbsoluteLayoutFlags.XProportional);
			// The caption is centred horizontally (X proportional 0.5) and placed 27 units down
			// from the top.
			AbsoluteLayout.SetLayoutBounds(mCaptionLabel, new Rectangle(0.5, 27, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			mFlagImage = new CasioImage
			{
				VerticalOptions = LayoutOptions.Center,
				WidthRequest = 29,
				HeightRequest = 29,
				IsVisible = false,
			};
			mCircuitLabel = new CasioLabel
			{
				AutomationId = "ATLabel_Circuit",
				VerticalOptions = LayoutOptions.Center,
				FontSize = 16,
				IsVisible = false,
			};
			StackLayout ekImage = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 10,
				Children = { mFlagImage, mCircuitLabel },
			};
			AbsoluteLayout.SetLayoutFlags(ekImage, AbsoluteLayoutFlags.PositionProportional);
			AbsoluteLayout.SetLayoutBounds(ekImage, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			// The header height is the caption top offset 27, plus the caption height minus its
			// descent, plus a 20 gap; for example a height of 22 and a descent of 5 give 64.
			double heightC = utils.GetHeight2(mCaptionLabel, -1);
			double descentC = utils.GetFontMetricsDescent(mCaptionLabel.DesignFont, mCaptionLabel.FontSize);
			AbsoluteLayout ekCircuit = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 27 + heightC - descentC + 20,
				Children = { mCaptionLabel, ekImage },
			};

			mUnitLabel = new CasioLabel
			{
				AutomationId = "ATLabel_Unit",
				VerticalOptions = LayoutOptions.Center,
				DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR),
				FontSize = 26,
			};
			mDistanceEntry = new StopwatchLogBackedEntry(128, 37)
			{
				AutomationId = "ATEntry_Distance",
			};
			// DisposeView detaches both handlers again.
			mDistanceEntry.TextChanged += DistanceEntry_TextChanged;
			mDistanceEntry.Unfocused += DistanceEntry_Unfocused;

			StackLayout ekEntry = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 15,
				HorizontalOptions = LayoutOptions.Center,
				Children = { mDistanceEntry, mUnitLabel },
			};

			mBottomMargin = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 20,
			};

			StackLayout ekCase = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				BackgroundColor = Color.FromHex("#E61E2026"),
				Children = { ekCircuit, ekEntry, mBottomMargin },
			};

			mFigureImage = new CasioImage
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(0, 10, 0, 0),
				WidthRequest = 290,
				HeightRequest = 225,
				Source = "qx_n900_figure_distanceset",
			};
			mMessageLabel = new CasioLabel
			{
				AutomationId = "ATLabel_Message",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(LEFT_MARGIN, 30, RIGHT_MARGIN, 0),
				FontSize = 11,
				LineSpacingExtra = 3,
				Text = EDIFICE.Resx.AppResources.you_can_measure_the_average_speed,
			};

			StackLayout ekMessage = new StackLayout
			{
				Children = { ekCase, mFigureImage, mMessageLabel },
			};

			AbsoluteLayout.SetLayoutFlags(ekMessage, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(ekMessage, new Rectangle(0.0, 0.0, 1.0, AbsoluteLayout.AutoSize));

			mSendButton = new CasioButton
			{
				AutomationId = "ATButton_Send",
				Style = SettingsStyle.SettingButtonStyle(),
				VerticalOptions = LayoutOptions.End,
				Spacing = 15,
				BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_SEND_WATCH),
				FontSize = 14,
				TextColor = theme.GetTextColor(AppTheme.COLOR_SEND_WATCH),
				Source = ImageOfSendWatch(theme, WatchConstants.WatchModel.QXN900),
				Text = EDIFICE.Resx.AppResources.send_setting_to_watch,
				IsVisible = false,
			};
			mSendButton.Clicked += SendButton_Clicked;
			AbsoluteLayout.SetLayoutFlags(mSendButton, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
			// The button is pinned to the bottom (Y proportional 1.0) and spans the full width.
			AbsoluteLayout.SetLayoutBounds(mSendButton, new Rectangle(0.0, 1.0, 1.0, AbsoluteLayout.AutoSize));

			AbsoluteLayout ek = new AbsoluteLayout
			{
				Children = { ekMessage, mSendButton },
			};

			return ek;
		}

		protected override void OnSizeAllocated(double aWidth, double aHeight)
		{
			base.OnSizeAllocated(aWidth, aHeight);
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.OnSizeAllocated({0}, {1}) : mDistanceEntry.Decent={2}", aWidth, aHeight, mDistanceEntry.Decent);

			// Negative sizes are skipped, so the margin only changes on a real layout pass.
			if ((aWidth < 0) || (aHeight < 0))
			{
				return;
			}

			// The gap below the entry is 20 minus its Decent; for example a Decent of 6 gives 14.
			mBottomMargin.HeightRequest = 20 - mDistanceEntry.Decent;
		}

		private void NavigationBar_RightButtonTapped(object aSender, EventArgs aArg)
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.NavigationBar_RightButtonTapped()");
			// Circuit selection opens only in Default or Matched. Taps while the first read or a
			// send is pending do nothing.
			switch (mDisplayMode)
			{
				case DisplayMode.Default:
				case DisplayMode.Matched:
					{
						StopwatchCircuitSelectionPageQXN900 view = new StopwatchCircuitSelectionPageQXN900(mWatch, this);
						Navigation.Push(view, AppModel.CreateBackgroundView(), true, SlideUpAnimation);
						break;
					}
			}
		}

		private void DistanceEntry_TextChanged(object aSender, TextChangedEventArgs aArg)
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.DistanceEntry_TextChanged({0}) : mDisplayMode={1}", aArg.NewTextValue, mDisplayMode);
			switch (mDisplayMode)
			{
				case DisplayMode.Default:
				case DisplayMode.Matched:
					{
						// Examples: "12,5" becomes "12.5" and parses to 12.5. An empty string,
						// "abc", or "1,000.5" (which becomes "1.000.5") fails to parse and counts
						// as 0, because only a decimal point is allowed.
						string stringD = aArg.NewTextValue.Replace(',', '.');
						double newD;
						if (double.TryParse(stringD, System.Globalization.NumberStyles.AllowDecimalPoint, CULTUREINFO_US, out newD) == false)
						{
							newD = 0;
						}

						// Values of 1000 or more restore the previous text, which raises this
						// handler again with the old value. So 999.999 is accepted and "1000" is
						// reverted.
						if (1000 <= newD)
						{
							mDistanceEntry.Text = aArg.OldTextValue;
						}
						else
						{
							mCurrentDistance = newD;
							// A null result means no circuit has exactly this distance, so the
							// page shows the caption instead of a circuit.
							mCircuit2Show = FindCircuit(mCurrentDistance, mDistanceUnit);
							if (mCircuit2Show == null)
							{
								Log.Debug("", "StopwatchDistanceSettingPageQXN900.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Default)");
								TransitViewMode(DisplayMode.Default);
							}
							else
							{
								Log.Debug("", "StopwatchDistanceSettingPageQXN900.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Matched)");
								TransitViewMode(DisplayMode.Matched);
							}
						}
						break;
					}
			}
		}

		private void DistanceEntry_Unfocused(object aSender, FocusEventArgs aArg)
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.DistanceEntry_Unfocused({0}) : mDisplayMode={1}", aArg.IsFocused, mDisplayMode);
			switch (mDisplayMode)
			{
				case DisplayMode.Default:
				case DisplayMode.Matched:
					{
						// On leaving the entry the text is normalised, e.g. "5.8" becomes "5.800",
						// and text that parsed to 0 becomes "0.000".
						mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);
						break;
					}
			}
		}

		protected void SendButton_Clicked(object aSender, EventArgs aArg)
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.SendButton_Clicked() : call to TransitViewMode(DisplayMode.Sending)");
			// Sending mode shows the overlay, and the outcome comes back in Watch_OnWriteResponse.
			TransitViewMode(DisplayMode.Sending);

			// The edited value is written into the record from the last read, so the other fields
			// of that record go back unchanged.
			mBLEData.Distance = mCurrentDistance;
			mWatch.WriteCharacteristic(mBLEData);
			Log.Debug("", "AdjustHandsetPage.SendButton_Clicked() : called to mWatch.WriteCharacteristic()");

			var am = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			am.ActionStartBLECommunication(mWatch.ModelName, AdobeAnalytics.ReasonOfConnection.Setting, "event108");
		}

		private async void Watch_OnUpdatedResponse(object aSender, UpdatedResponseEventArgs aArg)
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.Watch_OnUpdatedResponse() : aArg.Result = {0}", aArg.Result);

			// Watch events are shared by every target, so responses for anything other than the
			// stopwatch setting are ignored.
			if (aArg.Target != WatchConstants.GattTarget.STWSETTING)
			{
				return;
			}

			if (aArg.Result == WatchConstants.GattResult.Success)
			{
				// After a successful read, the watch's distance becomes both the comparison
				// baseline and the stored value for this watch identifier.
				mBLEData = new WatchSettingForSTWTargetLastTimeData(aArg.Value);

				mCurrentDistance = mBLEData.Distance;
				if (mWatch != null)
				{
					mAppSettings.SetDistance(mWatch.Identifier, mCurrentDistance);
				}
				// On the first read mDisplayMode is still Initial, so the TextChanged raised here
				// does nothing; the mode is chosen just below.
				mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);

				mCircuit2Show = FindCircuit(mCurrentDistance, mDistanceUnit);
				if (mCircuit2Show == null)
				{
					Log.Debug("", "StopwatchDistanceSettingPageQXN900.Watch_OnUpdatedResponse() : call to TransitViewMode(DisplayMode.Default)");
					TransitViewMode(DisplayMode.Default);
				}
				else
				{
					Log.Debug("", "StopwatchDistanceSettingPageQXN900.Watch_OnUpdatedResponse() : call to TransitViewMode(DisplayMode.Matched)");
					TransitViewMode(DisplayMode.Matched);
				}
			}

			// The overlay exists only if Initial or Sending showed it. A false alert result sends
			// the user to the home page.
			if (mLoadingOverlay != null)
			{
				Navigation.HideOverlay(mLoadingOverlay);
				mLoadingOverlay = null;

				bool success = await DisplayReadResponseAlert(aArg.Result);
				if (!success)
				{
					App.Model.BackToHomePage();
				}
			}
		}

		private void Watch_OnWriteResponse(object aSender, WriteResponseEventArgs aArg)
		{
			Log.Debug("", "StopwatchDistanceSettingPageQXN900.Watch_OnWriteResponse() : aArg.Result = {0}", aArg.Result);

			if (aArg.Target != WatchConstants.GattTarget.STWSETTING)
			{
				return;
			}

			var am = AdobeAnalytics.AdobeMobileAnalytics.Instance;
			if (aArg.Result == WatchConstants.GattResult.Success)
			{
				var contextData = new Dictionary<string, string>();
				// SendButton_Clicked set this to the sent value, e.g. 5.8 km is reported as
				// "5.8km".
				double distance = mBLEData.Distance;
				string units = "km";
				// The unit text starts as "km" and is changed only for Mile.
				switch (mDistanceUnit)
				{
					case AppSettings.DistanceUnit.Km:
						units = "km";
						break;
					case AppSettings.DistanceUnit.Mile:
						units = "mile";
						break;
				}
				contextData.Add("speedometor", distance.ToString() + units);
				am.ActionSuccessBLECommunication(contextData, "event118");
				am.TrackState(AdobeAnalytics.AdobeTrackState.DistanceSettingg);
			}
			else
			{
				am.ActionFailedBLECommunication();
			}

			bool success;
			// On success the sent value is stored. On failure the baseline is reset to the stored
			// distance, so the send button stays visible while the entry still differs from it.
			if (aArg.Result == WatchConstants.GattResult.Success)
			{
				success = true;
				mAppSettings.SetDistance(mWatch.Identifier, mCurrentDistance);
			}
			else
			{
				success = false;

				mBLEData.Distance = mAppSettings.GetDistance(mWatch.Identifier);
			}

			mDistanceEntry.Text = mCurrentDistance.ToString(DISTANCE_FORMAT);

			// After a success the baseline equals mCurrentDistance, so the mode change hides the
			// send button. Because the previous mode was Sending, the caption and circuit
			// visibility are reset as well.
			mCircuit2Show = FindCircuit(mCurrentDistance, mDistanceUnit);
			if (mCircuit2Show == null)
			{
				Log.Debug("", "StopwatchDistanceSettingPageQXN900.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Default)");
				TransitViewMode(DisplayMode.Default);
			}
			else
			{
				Log.Debug("", "StopwatchDistanceSettingPageQXN900.DistanceEntry_TextChanged() : call to TransitViewMode(DisplayMode.Matched)");
				TransitViewMode(DisplayMode.Matched);
			}

			if (mLoadingOverlay != null)
			{
				// The overlay field is cleared only after the write alert has been shown and the
				// overlay removed, inside the callback passed with the success flag.
				mLoadingOverlay.RequestHide(async () =>
				{
					await DisplayWriteResponseAlert(aArg.Result);
					Navigation.HideOverlay(mLoadingOverlay);
					mLoadingOverlay = null;
				}, success);
			}
		}

		private void TransitViewMode(DisplayMode aMode)
		{
			// The previous mode lets Default and Matched change label visibility only when the
			// mode actually changes.
			DisplayMode oldMode = mDisplayMode;
			mDisplayMode = aMode;

			CasioTheme theme = App.Model.AppTheme();
			switch (aMode)
			{
				case DisplayMode.Initial:
					{
						NavigationBar.RightText = EDIFICE.Resx.AppResources.circuit;

						mCaptionLabel.IsVisible = true;
						// mDisplayMode is already Initial at this point, so the TextChanged raised
						// by this reset does nothing.
						mDistanceEntry.Text = 0.ToString(DISTANCE_FORMAT);
						mUnitLabel.Text = (mDistanceUnit == AppSettings.DistanceUnit.Km) ? EDIFICE.Resx.AppResources.km : EDIFICE.Resx.AppResources.mi;

						mFlagImage.IsVisible = false;
						mCircuitLabel.IsVisible = false;
						// The send button is hidden and shifted down by its own height.
						mSendButton.TranslationY = mSendButton.Height;
						mSendButton.IsVisible = false;

						if (mLoadingOverlay == null)
						{
							mLoadingOverlay = new LoadingOverlay();
							Navigation.ShowOverlay(mLoadingOverlay);
						}

						break;
					}

				case DisplayMode.Default:
					{
						if (oldMode != DisplayMode.Default)
						{
							mCaptionLabel.IsVisible = true;
							mFlagImage.IsVisible = false;
							mCircuitLabel.IsVisible = false;
						}

						// For example, with a baseline of 5.000 and an entry of 5.8 the button is
						// shown; going back to 5.000 hides it. The IsVisible checks keep a visible
						// button from being animated again.
						if (mCurrentDistance == mBLEData.Distance)
						{
							if (mSendButton.IsVisible)
							{
								HideSettingButtonAnimation(mSendButton);
								mSendButton.IsVisible = false;
							}
						}
						else
						{
							if (mSendButton.IsVisible == false)
							{
								mSendButton.IsVisible = true;
								ShowSettingButtonAnimation(mSendButton);
							}
						}

						break;
					}

				case DisplayMode.Matched:
					{
						// Flag and name are updated only when a circuit is waiting. Later Matched
						// calls without one keep the label already shown.
						if (mCircuit2Show != null)
						{
							mFlagImage.Source = mCircuit2Show.NationalFlag;
							mCircuitLabel.Text = mCircuit2Show.DisplayName;
							mCircuit2Show = null;
						}

						if (oldMode != DisplayMode.Matched)
						{
							mFlagImage.IsVisible = true;
							mCircuitLabel.IsVisible = true;
							mCaptionLabel.IsVisible = false;
						}

						// In this mode the button animation runs on every call, whatever the
						// current visibility.
						if (mCurrentDistance == mBLEData.Distance)
						{
							HideSettingButtonAnimation(mSendButton);
							mSendButton.IsVisible = false;
						}
						else
						{
							mSendButton.IsVisible = true;
							ShowSettingButtonAnimation(mSendButton);
						}

						break;
					}

				case DisplayMode.Sending:
					{
						// An overlay that already exists is reused rather than stacked.
						if (mLoadingOverlay == null)
						{
							mLoadingOverlay = new LoadingOverlay();
							Navigation.ShowOverlay(mLoadingOverlay);
						}
						break;
					}
			}
		}

		private void DisposeView()
		{
			// Drops the references to the view controls, and detaches the entry and button
			// handlers before dropping those two.
			mCaptionLabel = null;
			mFlagImage = null;
			mCircuitLabel = null;
			mUnitLabel = null;
			mBottomMargin = null;

			mFigureImage = null;
			mMessageLabel = null;

			if (mDistanceEntry != null)
			{
				mDistanceEntry.TextChanged -= DistanceEntry_TextChanged;
				mDistanceEntry.Unfocused -= DistanceEntry_Unfocused;
				mDistanceEntry = null;
			}

			if (mSendButton != null)
			{
				mSendButton.Clicked -= SendButton_Clicked;
				mSendButton = null;
			}
		}

		/// <summary>
		/// Returns the first circuit in mCircuitList whose distance, in the given unit, is exactly
		/// equal to aDistance, or null if there is none. For example 5.8 matches a DistanceInKM of
		/// 5.8, but 5.801 does not. mCircuitList is loaded during the Initial appearance.
		/// </summary>
		private AppSettings.CircuitData FindCircuit(double aDistance, AppSettings.DistanceUnit aDistanceUnit)
		{
			AppSettings.CircuitData cd;
			if (aDistanceUnit == AppSettings.DistanceUnit.Km)
			{
				cd = mCircuitList.Find(x => x.DistanceInKM == aDistance);
			}
			else
			{
				cd = mCircuitList.Find(x => x.DistanceInMile == aDistance);
			}
			return cd;
		}
	}
}
