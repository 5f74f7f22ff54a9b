/*
 * A tappable control that shows a centred label over its whole area and maps a three-value state
 * onto theme colours. The constructor reads the colours once from the application's theme, and
 * CurrentState then picks the background, the text colour and the label opacity. Press handling
 * dims the whole control to 0.7 and restores full opacity on click or cancel.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// Privacy notice agreement page’s Ok button.
	/// </summary>
	internal class PrivacyAgreeButton : CasioCompoundControl
	{
		/// <summary>
		/// Disabled uses the disabled background and text colours; Ready keeps the disabled
		/// background but shows the enabled text colour at 30% opacity; Enabled uses both enabled
		/// colours at full opacity.
		/// </summary>
		internal enum State
		{
			Disabled,
			Ready,
			Enabled,
		}

		/// <summary>
		/// These four colours are assigned only when Application.Current implements ICasioUIKit;
		/// otherwise they keep their default values.
		/// </summary>
		private readonly Color mEnabledBackground;
		private readonly Color mDisabledBackground;
		private readonly Color mEnabledText;
		private readonly Color mDisabledText;

		private CasioLabel mLabel;
		private State mState;

		internal string Text
		{
			get { return mLabel.Text; }
			set { mLabel.Text = value; }
		}

		internal Color TextColor
		{
			get { return mLabel.TextColor; }
			set { mLabel.TextColor = value; }
		}

		internal State CurrentState
		{
			get { return mState; }
			set
			{
				// The setter changes appearance only; it does not touch IsEnabled or input
				// handling.
				mState = value;
				switch (value)
				{
					case State.Disabled:
						BackgroundColor = mDisabledBackground;
						mLabel.TextColor = mDisabledText;
						mLabel.Opacity = 1.0;
						break;

					case State.Ready:
						this.BackgroundColor = mDisabledBackground;
						mLabel.TextColor = mEnabledText;
						mLabel.Opacity = 0.3;
						break;

					case State.Enabled:
						BackgroundColor = mEnabledBackground;
						mLabel.TextColor = mEnabledText;
						mLabel.Opacity = 1.0;
						break;
				}
			}
		}

		public PrivacyAgreeButton()
		{
			mLabel = new CasioLabel
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 14,
				MinimumFontSize = 8,
				MaxLines = 2,
				LineSpacingExtra = 3.0,
				InputTransparent = true,
			};
			Children.Add(mLabel);

			// Without the theme interface, CurrentState is never assigned here, so mState stays at
			// its default (Disabled) and no colours are applied.
			if (Application.Current is ICasioUIKit gshockUiKit)
			{
				var theme = gshockUiKit.GetTheme();
				mEnabledBackground = theme.GetBackgroundColor(AppTheme.COLOR_SEND_BUTTON);
				mDisabledBackground = theme.GetBackgroundColor(AppTheme.COLOR_SEND_DISABLED);
				mEnabledText = theme.GetTextColor(AppTheme.COLOR_SEND_BUTTON);
				mDisabledText = theme.GetTextColor(AppTheme.COLOR_SEND_DISABLED);
				mLabel.DesignFont = theme.GetDesignFont(AppTheme.FONT_ALPHA_REGULAR);

				CurrentState = State.Disabled;
			}
		}

		public override void OnDown()
		{
			// Dimming happens before the base call, while OnCancel and OnClicked restore opacity
			// after theirs.
			Opacity = 0.7;
			SetOpacityChildren(this, 0.7f);
			base.OnDown();
		}

		public override void OnCancel()
		{
			base.OnCancel();
			Opacity = 1.0;
			SetOpacityChildren(this, 1.0f);
		}

		public override void OnClicked()
		{
			base.OnClicked ();
			Opacity = 1.0;
			SetOpacityChildren(this, 1.0f);
		}

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			base.LayoutChildren(x, y, width, height);
			// The label is given the control's full size, so its centred text sits in the middle
			// of the whole button.
			AbsoluteLayout.SetLayoutBounds(mLabel, new Rectangle(0, 0, width, height));
		}
	}
}
