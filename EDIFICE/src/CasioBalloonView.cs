/*
 * A fixed-size balloon view draws a bordered shape behind a title and a message, plus an optional
 * alternative message, and can crossfade between the two texts. Setting AlternativeMessage to a
 * non-null value turns on alternate mode. UpdateLayout places the labels from their current texts
 * and resets their opacities, and StartAnimationIfNecessary then runs the crossfade. Each finished
 * cycle starts the next one while mRepeating stays true. StopAnimation clears that flag, aborts
 * the running cycle and shows the title and message again.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
	internal class CasioBalloonView : AbsoluteLayout
	{
		/// <summary>
		/// One full crossfade cycle in milliseconds. With the animation segments below, each fade
		/// takes 500 ms, the title and message show for 4.5 s and the alternative shows for 4.5 s.
		/// </summary>
		private const uint ANIMATION_DURATION = 10000;
		/// <summary>
		/// The animation is committed and aborted under this name, so a restart replaces a running
		/// cycle instead of adding a second one.
		/// </summary>
		private const string ANIMATION_HANDLE = "ANIMATION_CROSSFADE";

		private CasioShapeView mShapeView;
		private CasioLabel mTitle;
		private CasioLabel mMessage;
		private CasioLabel mAlternative;

		/// <summary>
		/// True whenever AlternativeMessage holds a non-null string; it gates both the placement of
		/// the alternative label and the crossfade.
		/// </summary>
		private bool mAlernate;
		/// <summary>
		/// True while each completed cycle should schedule the next one; only StopAnimation clears
		/// it.
		/// </summary>
		private bool mRepeating;

		internal string TitleAutomationID
		{
			get { return mTitle.AutomationId; }
            set { mTitle.AutomationId = value; }
		}

		internal string Title
		{
			get { return mTitle.Text; }
            set { mTitle.Text = value; }
		}

        internal CasioLabel.CasioLabelFontFamily TitleNonJapaneseFontFamily
        {
            get { return mTitle.NonJapaneseFontFamily; }
            set { mTitle.NonJapaneseFontFamily = value; }
        }

		internal string MessageAutomationID
		{
			get { return mMessage.AutomationId; }
            set { mMessage.AutomationId = value; }
		}

		internal string Message
		{
			get { return mMessage.Text; }
            set { mMessage.Text = value; }
		}

        internal CasioLabel.CasioLabelFontFamily MessageNonJapaneseFontFamily
        {
            get { return mMessage.NonJapaneseFontFamily; }
            set { mMessage.NonJapaneseFontFamily = value; }
        }

		internal string AlternativeMessage
		{
			get { return mAlternative.Text; }
			// A null value turns alternate mode off for later UpdateLayout and
			// StartAnimationIfNecessary calls, while an empty string still turns it on.
			set { mAlternative.Text = value; mAlernate = value != null; }
		}

		public CasioBalloonView()
		{
            var theme = App.Model.AppTheme();

			// UpdateLayout centers the text inside this 260 by 77 request and fits the message to
			// its width.
			WidthRequest = 260;
			HeightRequest = 77;

            mShapeView = new CasioShapeView()
            {
                BorderWidth = 1
            };
            mShapeView.BackgroundColor = theme.GetBackgroundColor(AppTheme.COLOR_GUIDE_POP_BACKGROUND);
            mShapeView.Color = theme.GetTextColor(AppTheme.COLOR_GUIDE_POP_TEXT);
            AbsoluteLayout.SetLayoutFlags(mShapeView, AbsoluteLayoutFlags.All);
            // Proportional bounds (0, 0, 1, 1) stretch the border shape over the whole balloon.
            AbsoluteLayout.SetLayoutBounds(mShapeView, new Rectangle(0, 0, 1, 1));
            Children.Add(mShapeView);

			mTitle = new CasioLabel()
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                DesignFont = theme.GetDesignFont(AppTheme.FONT_HIRA_W6),
                TextColor = theme.GetTextColor(AppTheme.COLOR_GUIDE_POP_TEXT),
				Margin = new Thickness(15, 0, 15, 0),
				FontSize = 12,
			};
            Children.Add(mTitle);

			mMessage = new CasioLabel()
			{
                Margin = new Thickness(15, 0),
				FontSize = 11,
				LineSpacingExtra = 3,
			};
			Children.Add(mMessage);

			mAlternative = new CasioLabel()
			{
                Margin = new Thickness(15, 0),
				FontSize = 11,
				LineSpacingExtra = 3,
			};
			Children.Add(mAlternative);
		}

        /// <summary>
        /// Call this after setting Title and Message, because both are measured here. With no
        /// title, the message is centered vertically at full width. With a title, the message font
        /// is fitted to the width, then both heights are measured and the pair is centered as one
        /// block.
        /// </summary>
        internal void UpdateLayout()
        {
            if (mTitle.Text == null)
            {
                AbsoluteLayout.SetLayoutFlags(mMessage, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(mMessage, new Rectangle(0, 0.5, 1, AbsoluteLayout.AutoSize));
            }
            else
            {
                // This runs before the measurement below, so the height it reads reflects the
                // fitted message.
                GshockAppPage.FitFontSize(mMessage, WidthRequest, 3, 8, false);
                var dependencyUtils = DependencyService.Get<IDependencyUtils>();
                var titleHeight = dependencyUtils.GetHeight2(mTitle, WidthRequest);
                var textHeight = dependencyUtils.GetHeight2(mMessage, WidthRequest);

                // For example, a title height of 16.5 and a message height of 30 give (77 - 15 -
                // 10 - 30) / 2 = 11, which leaves 11 units above the title. The message then
                // starts at 11 + 16.5 + 8.5 = 36 and ends at 66, leaving 11 units below. If the
                // text is taller than 77, start becomes negative.
                double start = (HeightRequest - (titleHeight - 1.5) - 10 - textHeight) / 2;
                AbsoluteLayout.SetLayoutFlags(mTitle, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(mTitle, new Rectangle(0, start, 1, AbsoluteLayout.AutoSize));

                double y = start + titleHeight + 8.5;
                AbsoluteLayout.SetLayoutFlags(mMessage, AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(mMessage, new Rectangle(0, y, 1, AbsoluteLayout.AutoSize));
            }

            if (mAlernate)
            {
                // The alternative is centered over the same area as the title and message, and the
                // crossfade opacities decide which of them is seen.
                AbsoluteLayout.SetLayoutFlags(mAlternative, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
                AbsoluteLayout.SetLayoutBounds(mAlternative, new Rectangle(0, 0.5, 1, AbsoluteLayout.AutoSize));
            }

            // This shows the title and message fully and hides the alternative. Without it, the
            // alternative would draw over them at its default opacity.
            FadeAnimation(0);
        }

        internal void StartAnimationIfNecessary()
        {
            // Without an alternative message there is nothing to crossfade, so nothing starts.
            if (mAlernate)
            {
                this.AbortAnimation(ANIMATION_HANDLE);
                mRepeating = true;

                var animation = new Animation();
                // Progress from 0.45 to 0.50 fades the alternative in, and 0.95 to 1.00 fades it
                // back out. Each cycle therefore ends in the same state it started from.
                animation.Add(0.45, 0.50, new Animation(o => FadeAnimation(o), 0, 1, Easing.Linear));
                animation.Add(0.95, 1.00, new Animation(o => FadeAnimation(o), 1, 0, Easing.Linear));
                animation.Commit(this, ANIMATION_HANDLE, 16, ANIMATION_DURATION, Easing.Linear,
                                 (arg1, arg2) =>
                                 {
                                     // The second argument reports cancellation, so an aborted
                                     // cycle does not restart. A cycle that finished normally
                                     // restarts only while StopAnimation has not been called.
                                     if (mRepeating && !arg2)
                                     {
                                         StartAnimationIfNecessary();
                                     }
                                 });
            }
        }

        internal void StopAnimation()
        {
            // If nothing is repeating, there is no cycle to abort and the opacities are left as
            // they are.
            if (mRepeating)
            {
                mRepeating = false;
                this.AbortAnimation(ANIMATION_HANDLE);
                FadeAnimation(0);
            }
        }

        /// <summary>
        /// A value of 0 shows only the title and message, and 1 shows only the alternative. For
        /// example, 0.3 gives the title and message an opacity of 0.7 and the alternative 0.3.
        /// </summary>
        private void FadeAnimation(double aOpacity)
        {
            mTitle.Opacity = 1 - aOpacity;
            mMessage.Opacity = 1 - aOpacity;
            mAlternative.Opacity = aOpacity;
        }

	}
}
