/*
 * A page that shows the privacy notice HTML in a web view, with an agree-all checkbox, two
 * optional consent checkboxes and an Ok button below it. The checkboxes and the button start
 * disabled, and a cover view over the button catches taps until EnableCheckbox makes them usable
 * and hides the cover. That happens when the web view is scrolled, after scrolling stops on
 * Android, or after five cover taps and a confirmed alert. Clicking Ok writes the privacy setting,
 * saves both optional choices and sends an analytics event. AgreementFinished is raised from the
 * write callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using AdobeAnalytics;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;
using static EDIFICE.AppTheme;

namespace EDIFICE
{
	internal class PrivacyNoticeAgreementPage : GshockAppPage
	{
		public delegate void AgreementFinishedHandler();
		/// <summary>
		/// The event starts with an empty handler, so raising it with no subscribers does not
		/// throw.
		/// </summary>
		public event AgreementFinishedHandler AgreementFinished = () => {};

		internal bool IsMandatoryEditable { get; private set; }

		private CasioWebView mWebView;
		private CasioSeparator mWebViewSeparator;
		private CasioCheckbox mAgreeAllCheckbox;
		private CasioSeparator mAgreeAllSeparator;
		/// <summary>
		/// Index order matters: 0 maps to IsOptionPermitExtra and 1 to IsOptionPermitMarketing,
		/// both here and in MOkButton_Clicked.
		/// </summary>
		private List<CasioCheckbox> mOptionalCheckboxes = new List<CasioCheckbox>();
		private PrivacyAgreeButton mOkButton;
		/// <summary>
		/// This view has the same bounds as the button and is added after it, so it lies on top and
		/// takes taps until SetOkButtonEnabled hides it.
		/// </summary>
		private View mOkButtonCover;
		private TapGestureRecognizer mTapRecognizer;
		/// <summary>
		/// Counts taps on the cover and is reset after every fifth tap.
		/// </summary>
		private int mTapCount;
		/// <summary>
		/// On Android, scroll events within 700 ms of this time are ignored.
		/// </summary>
		private DateTime mAppearedTime;
		private DateTime mLastScrollEventTime;

		/// <summary>
		/// Created lazily by the first qualifying Android scroll and disposed in Dispose.
		/// </summary>
		private Timer mScrollTimer;

		private static readonly Thickness CheckboxLabelMargin = new Thickness(10, 0, 0, 0);

		public PrivacyNoticeAgreementPage(bool isMandatoryEditable)
		{
			IsMandatoryEditable = isMandatoryEditable;
			Title = AppResources.privacy_notice;
			var privObj = AppModel.PrivacySetting;
			var settings = AppSettings.Instance;
			var theme = App.Model.AppTheme();

			mWebView = new CasioWebView { AutomationId = "ATWebView_Notice" };
			mWebView.BackgroundColor = theme.GetBackgroundColor(COLOR_CELL);
			mWebView.Source = new HtmlWebViewSource { Html = GetHtml() };
			mWebView.Scrolled += MWebView_Scrolled;
			mWebView.Navigating += MWebView_Navigating;

			mWebViewSeparator = new CasioSeparator() { BackgroundColor = theme.GetBackgroundColor(COLOR_PRIVACY_NOTICE_BASE_BORDER) };

			// Agree All checkbox
			var enableAll = settings.IsOptionPermitExtra && settings.IsOptionPermitMarketing;

			mAgreeAllCheckbox = new CasioCheckbox
			{
				CheckedImageSource = "cmn_gdpr_check",
				UncheckedImageSource = "cmn_gdpr_checkbox",
				Opacity = 0.5,
				IsEnabled = false,
				IsChecked = enableAll,
				Label =
				{
					AutomationId = "ATLabel_AgreeAll",
					Margin = CheckboxLabelMargin,
					FontSize = 12,
					LineSpacingExtra = 3.0,
					Text = AppResources.agree_to_all,
				},
			};
			mAgreeAllCheckbox.Tapped += MAgreeAllCheckbox_Tapped;

			mAgreeAllSeparator = new CasioSeparator { BackgroundColor = theme.GetBackgroundColor(CasioSeparator.ThemeKey) };

			// Optional checkboxes
			var names = new string[]
			{
				AppResources.i_agree_that_dordario_uses_my_personal_data_related_to_use_of_this_app_and_connected_watch, // 心地よい開発に使っていいで
				AppResources.i_agree_to_receive_casios_information_materials_about_casios_products_and_services, // マーケに利用していいで
			};
			// Each entry is the stored value for the name at the same index.
			var isCheckedArr = new bool[]
			{
				settings.IsOptionPermitExtra,
				settings.IsOptionPermitMarketing,
			};

			for (var i = 0; i < names.Length; i++)
			{
				var checkbox = new CasioCheckbox
				{
					AutomationId = "ATLabel_Optional" + i,
					CheckedImageSource = "cmn_gdpr_check",
					UncheckedImageSource = "cmn_gdpr_checkbox",
					Opacity = 0.5,
					IsChecked = isCheckedArr[i],
					IsEnabled = false,
					Label =
					{
						Margin = CheckboxLabelMargin,
						FontSize = 9,
						LineSpacingExtra = 3.0,
						Text = names[i],
					},
				};
				checkbox.Tapped += MCheckbox_Tapped;
				mOptionalCheckboxes.Add(checkbox);
			}

			mOkButton = new PrivacyAgreeButton
			{
				AutomationId = "ATButton_Ok",
				Text = AppResources.please_check_the_full_text,
				CurrentState = PrivacyAgreeButton.State.Disabled,
			};
			mOkButton.Clicked += MOkButton_Clicked;

			mOkButtonCover = new BoxView { AutomationId = "ATView_Cover", InputTransparent = false };
			mTapRecognizer = new TapGestureRecognizer { AutomationId = "ATRecognizer_Tap" };
			mTapRecognizer.Tapped += TapRecognizer_Tapped;
			mOkButtonCover.GestureRecognizers.Add(mTapRecognizer);

			// Later children are drawn above earlier ones, which puts the cover over the Ok
			// button.
			var root = new AbsoluteLayout
			{
				Children =
				{
					mWebView,
					mWebViewSeparator,
					mOkButton,
					mOkButtonCover,
					mAgreeAllCheckbox,
					mAgreeAllSeparator,
				},
			};

			foreach (var checkbox in mOptionalCheckboxes)
			{
				root.Children.Add(checkbox);
			}

			Content = root;
		}

		/// <summary>
		/// Detaches every handler that the constructor attached, then drops the references.
		/// </summary>
		public override void Dispose()
		{
			if (mScrollTimer != null)
			{
				mScrollTimer.Dispose();
				mScrollTimer = null;
			}

			if (mWebView != null)
			{
				mWebView.Scrolled -= MWebView_Scrolled;
				mWebView.Navigating -= MWebView_Navigating;
				mWebView = null;
			}

			if (mAgreeAllCheckbox != null)
			{
				mAgreeAllCheckbox.Tapped -= MAgreeAllCheckbox_Tapped;
				mAgreeAllCheckbox = null;
			}

			if (mOptionalCheckboxes != null)
			{
				foreach (CasioCheckbox checkbox in mOptionalCheckboxes)
				{
					checkbox.Tapped -= MCheckbox_Tapped;
				}

				mOptionalCheckboxes = null;
			}

			if (mOkButton != null)
			{
				mOkButton.Clicked -= MOkButton_Clicked;
				mOkButton = null;
			}

			if (mTapRecognizer != null)
			{
				mTapRecognizer.Tapped -= TapRecognizer_Tapped;
				mTapRecognizer = null;
			}

			mWebViewSeparator = null;
			mAgreeAllSeparator = null;
			mOkButtonCover = null;

			base.Dispose();
		}

		public override void OnSizeChanged()
		{
			base.OnSizeChanged();

			var size = this.PageContent.Bounds.Size;

			// The button and its cover share the bottom 65 units of the page.
			var okBounds = new Rectangle(0, size.Height - 65, size.Width, 65);
			AbsoluteLayout.SetLayoutBounds(mOkButton, okBounds);
			AbsoluteLayout.SetLayoutBounds(mOkButtonCover, okBounds);

			// Example at width 375: checkboxLabelWidth is 325, checkboxLeft is 45, checkboxWidth
			// is 330 and labelWidth is 295.
			var checkboxLabelWidth = size.Width - 30 - 20;
			var checkboxLeft = 35 + CheckboxLabelMargin.Left;
			var checkboxWidth = size.Width - checkboxLeft;
			var labelWidth = checkboxLabelWidth - CheckboxLabelMargin.Left - 20;
			// The agree-all label is measured at the wider width and the optional labels at
			// labelWidth; every height is floored at 20.
			var agreeAllLabelHeight = DependencyService.Get<IDependencyUtils>().GetHeight2(mAgreeAllCheckbox.Label, checkboxLabelWidth);
			agreeAllLabelHeight = Math.Max(agreeAllLabelHeight, 20);
			
			var optionalLabelHeights = new double[mOptionalCheckboxes.Count];

			for (var i = 0; i < mOptionalCheckboxes.Count; i++)
			{
				var height = DependencyService.Get<IDependencyUtils>().GetHeight2(mOptionalCheckboxes[i].Label, labelWidth);
				optionalLabelHeights[i] = Math.Max(height, 20);
			}

			// Layout works upward from 10 units above the button. Example: a height of 600 puts
			// the button top at 535, so this starts at 525.
			var top = okBounds.Top - 10;

			// Iterating backwards puts the last checkbox lowest, and each takes its label height
			// plus a 20 gap. With heights 30 and 40, index 1 gets top 465 and index 0 gets 415.
			for (var i = mOptionalCheckboxes.Count - 1; i >= 0; i--)
			{
				var height = optionalLabelHeights[i];
				top -= 20 + height;
				var rect = new Rectangle(
					checkboxLeft,
					top,
					checkboxWidth - 15,
					height);
				AbsoluteLayout.SetLayoutBounds(mOptionalCheckboxes[i], rect);
			}

			top -= 20;

			var agreeAllSeparatorBounds = new Rectangle(checkboxLeft, top, size.Width - checkboxLeft, 0.5);
			AbsoluteLayout.SetLayoutBounds(mAgreeAllSeparator, agreeAllSeparatorBounds);

			// Continuing the example with an agree-all height of 20: the separator sits at 395,
			// and the agree-all top becomes 395 − 0.5 − 15 − 20 = 359.5.
			top -= agreeAllSeparatorBounds.Height + 15 + agreeAllLabelHeight;
			var agreeAllBounds = new Rectangle(15, top, size.Width - 30, agreeAllLabelHeight);
			AbsoluteLayout.SetLayoutBounds(mAgreeAllCheckbox, agreeAllBounds);

			top -= 15;
			var webViewSeparatorBounds = new Rectangle(0, top, size.Width, 0.5);
			AbsoluteLayout.SetLayoutBounds(mWebViewSeparator, webViewSeparatorBounds);

			// The web view fills everything above its separator, which is 344.5 tall in the
			// example.
			var webViewBounds = new Rectangle(0, 0, size.Width, top);
			AbsoluteLayout.SetLayoutBounds(mWebView, webViewBounds);
		}

		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();
			mAppearedTime = DateTime.Now;

			// If the page is already scrolled when appearing finishes, controls are enabled at
			// once instead of waiting for a scroll event.
			if (mWebView.ScrollPosition.Y >= 1.0)
			{
				this.UpdateViewVisibilities();
			}

			// アクセス解析にDisplayPrivacyNoticeを送る.
			var adb = AdobeMobileAnalytics.Instance;
			adb.TrackState(AdobeTrackState.DisplayPrivacyNotice, null);
		}

		/// <summary>
		/// 「同意する」ボタンのカバーがタップされた
		/// </summary>
		private async void TapRecognizer_Tapped(object sender, EventArgs e)
		{
			var checkboxesEnabled = false;

			if (mOptionalCheckboxes.Count > 0)
			{
				// The first optional checkbox's IsEnabled stands for whether the controls have
				// already been unlocked; once they have, cover taps are ignored.
				checkboxesEnabled = mOptionalCheckboxes[0].IsEnabled;
			}

			if (checkboxesEnabled)
			{
				return;
			}

			mTapCount++;

			// On the fifth tap an OK/cancel alert is shown; OK unlocks the controls, and the
			// counter resets either way.
			if (mTapCount >= 5)
			{
				var result = await DisplayAlert(null, AppResources.please_check_the_full_text, AppResources.ok, AppResources.cancel);

				if (result)
				{
					mOkButton.CurrentState = PrivacyAgreeButton.State.Ready;
					EnableCheckbox();
				}

				mTapCount = 0;
			}
		}

		/// <summary>
		/// 「同意する」ボタンが押された
		/// </summary>
		private void MOkButton_Clicked(object sender, EventArgs e)
		{
			var privObj = AppModel.PrivacySetting;
			privObj.IsAnswered = true;
			// Mandatory consent and both analytics options are set to true whatever the checkboxes
			// show.
			privObj.Mandatory = true;
			privObj.OptionGoogleAnalytics = true;
			privObj.OptionAdobeAnalytics = true;

			App.Model.WritePrivacySetting(
				privObj,
				(success) =>
				{
					// This runs whether or not success is true.
					AgreementFinished();
				});

			var settings = AppSettings.Instance;
			// This reads indexes 0 and 1, matching the two checkboxes the constructor builds.
			settings.IsOptionPermitExtra = mOptionalCheckboxes[0].IsChecked;
			settings.IsOptionPermitMarketing = mOptionalCheckboxes[1].IsChecked;

			// アクセス解析にPrivacyNoticeを送る.
			var adb = AdobeMobileAnalytics.Instance;
			PrivactNotice privacynotice = new PrivactNotice();
			privacynotice.Analytics = mOptionalCheckboxes[0].IsChecked;
			privacynotice.Marketing = mOptionalCheckboxes[1].IsChecked;
			privacynotice.LocationInfo = true;
			adb.ActionConfirmPrivacyNotice(privacynotice);

			// The en-US culture keeps the digits and calendar independent of the device locale,
			// giving text like yyyy/MM/dd HH:mm:ss.
			string oneday = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
			AppSettings.Instance.FirstInstallTimeForThai = oneday;
		}

		/// <summary>
		/// すべて同意するチェックボックスがタップされた
		/// </summary>
		private void MAgreeAllCheckbox_Tapped(object sender, EventArgs e)
		{
			// Copies the agree-all box's current IsChecked value to every optional box.
			var isChecked = mAgreeAllCheckbox.IsChecked;

			foreach (CasioCheckbox cb in mOptionalCheckboxes)
			{
				cb.IsChecked = isChecked;
			}
		}

		/// <summary>
		/// いずれかのチェックボックスがタップされた
		/// </summary>
		private void MCheckbox_Tapped(object sender, EventArgs e)
		{
			// Agree-all ends up checked only if no optional box is unchecked.
			var allAreChecked = true;

			if (allAreChecked)
			{
				foreach (CasioCheckbox cb in mOptionalCheckboxes)
				{
					if (!cb.IsChecked)
					{
						allAreChecked = false;
						break;
					}
				}
			}

			mAgreeAllCheckbox.IsChecked = allAreChecked;
		}

		/// <summary>
		/// ブラウザのスクロールイベントが発生した
		/// </summary>
		/// <param name="scrollPosition"></param>
		private void MWebView_Scrolled(Point scrollPosition)
		{
			this.UpdateViewVisibilities();
		}

		internal static bool IsExternalUrlScheme(string url)
		{
			if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			if (url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// ブラウザが遷移しようとしている
		/// http だと外部ブラウザで開く
		/// </summary>
		private void MWebView_Navigating(object sender, WebNavigatingEventArgs e)
		{
			// The initial HTML load is allowed; external links open outside the app and cancel
			// in-page navigation; other URLs are left unchanged.
			if (e.Source is HtmlWebViewSource)
			{
				e.Cancel = false;
			}
			else if (IsExternalUrlScheme(e.Url))
			{
				Device.OpenUri(new Uri(e.Url));
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 最後まで読めたら「同意する」ボタンを有効にする
		/// </summary>
		private void UpdateViewVisibilities()
		{
			// Any vertical scroll of one unit or more unlocks the controls and stops a pending
			// timer.
			if (mWebView.ScrollPosition.Y >= 1.0)
			{
				mScrollTimer?.Stop();

				mOkButton.CurrentState = PrivacyAgreeButton.State.Ready;

				EnableCheckbox();
				return;
			}

			// The fallback below applies only on Android, while the page state is AppearingIndex,
			// and more than 700 ms after appearing.
			if (Device.RuntimePlatform != Device.Android)
			{
				return;
			}

			if (State != PageState.AppearingIndex)
			{
				return;
			}

			var delta = DateTime.Now - mAppearedTime;

			if (delta.TotalMilliseconds <= 700)
			{
				return;
			}

			mLastScrollEventTime = DateTime.Now;

			// A single timer ticks every 100 ms and acts once more than 200 ms have passed since
			// the last scroll. Example: ticks 100 and 200 ms after a scroll return early, and the
			// 300 ms tick proceeds. Because the field is not cleared after Stop, later scrolls do
			// not create another timer.
			if (mScrollTimer == null)
			{
				mScrollTimer = new Timer();
				mScrollTimer.Start(new TimeSpan(0, 0, 0, 0, 100), async () =>
				{
					delta = DateTime.Now - mLastScrollEventTime;

					if (delta.TotalMilliseconds <= 200)
					{
						return;
					}

					mScrollTimer.Stop();

					// The alert's result is ignored, so the controls are unlocked after either
					// button.
					await DisplayAlert(null, AppResources.please_check_the_full_text, AppResources.ok, " ");

					mOkButton.CurrentState = PrivacyAgreeButton.State.Ready;
					EnableCheckbox();
				});
			}
		}

		/// <summary>
		/// Enables every checkbox at full opacity, relabels the button and makes it clickable.
		/// </summary>
		private void EnableCheckbox()
		{
			var checkboxesEnabled = false;

			if (mOptionalCheckboxes.Count > 0)
			{
				checkboxesEnabled = mOptionalCheckboxes[0].IsEnabled;
			}

			mAgreeAllCheckbox.Opacity = 1.0;
			mAgreeAllCheckbox.IsEnabled = true;
			
			foreach (CasioCheckbox checkbox in mOptionalCheckboxes)
			{
				checkbox.Opacity = 1.0;
				checkbox.IsEnabled = true;
			}

			mOkButton.Text = AppResources.agree_and_continue;
			this.SetOkButtonEnabled(true);
		}

		private void SetOkButtonEnabled(bool enabled)
		{
			// Only transitions into or out of Enabled change anything, so disabling from Ready
			// leaves the cover and state as they are.
			if (enabled)
			{
				if (mOkButton.CurrentState != PrivacyAgreeButton.State.Enabled)
				{
					mOkButtonCover.IsVisible = false;
					mOkButton.CurrentState = PrivacyAgreeButton.State.Enabled;
				}
			}
			else
			{
				if (mOkButton.CurrentState == PrivacyAgreeButton.State.Enabled)
				{
					mOkButtonCover.IsVisible = true;
					mOkButton.CurrentState = PrivacyAgreeButton.State.Disabled;
				}
			}
		}

		private static string GetHtml()
		{
			var cultureName = CultureInfo.CurrentUICulture.Name;
			// The HTML comes from the platform dependency service, keyed by the current UI culture
			// name, for example "ja-JP".
			return DependencyService.Get<IDependencyUtils>().GetPrivacyNoticeHtml(cultureName);
		}
	}
}
