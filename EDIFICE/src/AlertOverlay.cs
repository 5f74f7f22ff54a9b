/*
 * Builds a modal alert with a dimmed layer, a close tap area and a white popup that holds a
 * description over two buttons. Set Description and the button messages first, then call
 * LayoutContent with the screen size. LayoutContent builds the dim layer and close area, then
 * calls the virtual PopupLayout, and only then centres the popup, because PopupLayout resets
 * PopupHeight from the measured label. The buttons call ExecOk and ExecCancel, and the close area
 * calls ExecErased.
 */
using System;
using CASIO_UI_Kit;
using EDIFICE;
using Realms;
using Xamarin.Forms;

namespace EDIFICE
{
	public class AlertOverlay : CasioPopupBase
	{
		private double mWidth;
		private double mHeight;
		private AbsoluteLayout mLayout;

		protected string mDescriptionText = null;
	 	protected string mLeftButtonMessage = null;
		protected string mRightButtonMessage = null;
		
		private TapGestureRecognizer mTapRecognizer;
		private bool mTapped;

		public CasioLabel LabelDescription { get; set; }

		/// <summary>
		/// Write-only. Before the layout is built the text is only stored for PopupLayout; once the
		/// label exists it is updated in place too.
		/// </summary>
		public string Description {
			set {
				mDescriptionText = value;
				if (LabelDescription != null) {
					LabelDescription.Text = value;
				}
			}
		}

		/// <summary>
		/// Both button messages are only stored, and PopupLayout reads them when it creates the
		/// buttons, so set them before LayoutContent.
		/// </summary>
		public string LeftButtonMessage {
			set {
				mLeftButtonMessage = value;
			}
		}

		public string RightButtonMessage {
			set {
				mRightButtonMessage = value;
			}
		}

		/// <summary>
		/// PopupLayout overwrites PopupHeight, so the 440 default holds only if an override of
		/// PopupLayout leaves it alone.
		/// </summary>
		public virtual double PopupWidth { get; set; } = 270; // dip
		public virtual double PopupHeight { get; set; } = 440; // dip

		public AlertOverlay()
		{
		}

		public void LayoutContent(double aWidth, double aHeight)
		{
			ICasioTheme theme = App.Model.AppTheme();
			IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();

			mWidth = aWidth;
			mHeight = aHeight;

			BackgroundColor = Color.FromRgba(0, 0, 0, 0.7);

			// すべての画面
			mLayout = new AbsoluteLayout { BackgroundColor = Color.FromRgba(0, 0, 0, 0.7) };
			Children.Add(mLayout);
			AbsoluteLayout.SetLayoutFlags(mLayout, AbsoluteLayoutFlags.None);
			// The dim layer starts below TopMargin (navigation margin plus status bar) and is as
			// tall as the given height.
			AbsoluteLayout.SetLayoutBounds(mLayout, new Rectangle(0, TopMargin(), mWidth, mHeight));

			// 閉じるのボタン画像
			CasioImage imgCloseButton = new CasioImage { Source = "cmn_btn_close" };
			AbsoluteLayout.SetLayoutFlags(imgCloseButton, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(imgCloseButton, new Rectangle(15, 15, 16, 16));
			mLayout.Children.Add(imgCloseButton);
			
			// 閉じるのボタン領域
			var viewClose = new BoxView();
			viewClose.AutomationId = "ATView_Close";
			AbsoluteLayout.SetLayoutFlags(viewClose, AbsoluteLayoutFlags.None);
			// The invisible tap area (x 10–36, y 0–46) encloses the 16×16 icon at x 15–31, y
			// 15–31, which gives a larger touch target.
			AbsoluteLayout.SetLayoutBounds(viewClose, new Rectangle(10, 0, 26, 46));
			mLayout.Children.Add(viewClose); 

			// ViewClose の Tap
			mTapRecognizer = new TapGestureRecognizer() { AutomationId = "ATRecognizer_Close" };
			mTapRecognizer.Tapped += delegate (object sender, EventArgs e) {
				// Only the first tap calls ExecErased, and nothing here resets mTapped.
				if (!mTapped) {
					mTapped = true;
					ExecErased();
				}
			};
			viewClose.GestureRecognizers.Add(mTapRecognizer);

			AbsoluteLayout popup = new AbsoluteLayout { BackgroundColor = Color.White };
			mLayout.Children.Add(popup);

			// Must run before the centring below, which uses the PopupHeight this sets.
			this.PopupLayout(popup);

			double x = (aWidth - PopupWidth - 1) / 2;
			double y = (aHeight - PopupHeight - 1) / 2;
			// Centres the popup: a 375-wide area with PopupWidth 270 gives x = 52.5.
			x = (aWidth - PopupWidth) / 2;
			y = (aHeight - PopupHeight) / 2;

			AbsoluteLayout.SetLayoutFlags(popup, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(popup, new Rectangle(x, y, PopupWidth, PopupHeight));
		}

		/// <summary>
		/// Overrides may fill the popup differently but must leave PopupHeight valid, since
		/// LayoutContent sizes and centres the popup with it right after.
		/// </summary>
		public virtual void PopupLayout(AbsoluteLayout aPanel)
		{
			ICasioTheme theme = App.Model.AppTheme();
			IDependencyUtils dependencyUtils = DependencyService.Get<IDependencyUtils>();
			double contentsWd = PopupWidth - 25 - 25;

			LabelDescription = new CasioLabel
			{ 
				AutomationId = "ATLabel_Description",
				Text = mDescriptionText,
				FontSize = 12,
				TextColor = Color.FromRgb(26, 26, 26),
				LineSpacingExtra = 3
			};

			aPanel.Children.Add(LabelDescription);

			var viewDecHeight = dependencyUtils.GetHeight2(LabelDescription, contentsWd);

			AbsoluteLayout.SetLayoutFlags(LabelDescription, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(LabelDescription, new Rectangle(25, 25, contentsWd, AbsoluteLayout.AutoSize));

			// Top margin 25 + label height + gap 15 + button row 50; a 40-high label inside the
			// 220-wide content (270 − 2×25) gives 130.
			PopupHeight = 25 + viewDecHeight + 15 + 50;

			// Button
			double buttonWidth = PopupWidth / 2;
			double buttonHeight = 50;

			var leftButton = new SimpleButton(mLeftButtonMessage, Color.FromRgb(26, 26, 26), "Left")
			{
				AutomationId = "ATButton_Left",
				BackgroundColor = Color.FromRgb(204, 204, 204),
			};

			// Left Button
			leftButton.Clicked += (sender, e) =>
			{
				ExecOk();
			};

			aPanel.Children.Add(leftButton);

			AbsoluteLayout.SetLayoutFlags(leftButton, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(leftButton, new Rectangle(0, PopupHeight - buttonHeight, buttonWidth, buttonHeight));

			leftButton.LayoutContent(buttonWidth, buttonHeight);

			var rightButton = new SimpleButton(mRightButtonMessage, Color.White, "Right")
			{
				AutomationId = "ATButton_Right",
				BackgroundColor = Color.FromRgb(204, 204, 204),
			};

			// Right Button
			rightButton.Clicked += (sender, e) =>
			{
				ExecCancel();
			};

			aPanel.Children.Add(rightButton);

			AbsoluteLayout.SetLayoutFlags(rightButton, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(rightButton, new Rectangle(buttonWidth + 0.5, PopupHeight - buttonHeight, buttonWidth - 0.5, buttonHeight));

			rightButton.LayoutContent(buttonWidth - 0.5, buttonHeight);
		}

		/// <summary>
		/// The hardware back button takes the same path as the right button.
		/// </summary>
		public override bool SendBackButtonPressed()
		{
			ExecCancel();
			return false;
		}

		private double TopMargin()
		{
			return CasioNavigationPage.ContentsAreaMargin.Top + CasioViewConstants.STATUS_BAR_HEIGHT;
		}

		private class SimpleButton : CasioCompoundControl
		{
			private CasioLabel ButtonLabel;

			public SimpleButton(string aText, Color aTextColor, string aAutoID)
			{
				CasioTheme theme = App.Model.AppTheme();

				Children.Add(ButtonLabel = new CasioLabel
				{
					AutomationId = "ATLabel_" + aAutoID,
					FontSize = 12,
					TextColor = aTextColor,
					Text = aText,
					Margin = new Thickness(10, 0)
				});
			}

			public void LayoutContent(double aWidth, double aHeight)
			{
				// Proportional X/Y at 0.5 with auto size centres the label whatever the button
				// width.
				AbsoluteLayout.SetLayoutFlags(ButtonLabel, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional);
				AbsoluteLayout.SetLayoutBounds(ButtonLabel, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				GshockAppPage.FitFontSize(ButtonLabel, aWidth, 2, 8, false);
			}
		}
	}
}
