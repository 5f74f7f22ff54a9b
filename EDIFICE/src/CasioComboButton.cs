/*
 * A tappable layout holds a label and an icon arranged by the ButtonType chosen at construction.
 * The single type stretches the label over the whole area and puts the icon at the right edge,
 * centered vertically. Taps raise Clicked only while IsActive is true. Setting IsActive switches
 * the label between the two text colors and shows or hides the icon through its opacity.
 */
using System;

using Xamarin.Forms;
using CASIO_UI_Kit;

namespace EDIFICE
{
	public class CasioComboButton : AbsoluteLayout
	{
		#region Public Types

		public enum ButtonType
		{
			SideAlignedIconButton,
		} 

		public CasioLabel Label { get; private set; }

        public CasioImage Icon { get; private set; }

		/// <summary>
		/// These colors are read only when IsActive is assigned, so a change shows up at the next
		/// assignment.
		/// </summary>
		public Color ActivatedTextColor = Color.White;
		public Color InactivatedTextColor = Color.White;

        public CasioComboButton.ButtonType Type { get; private set; }

		public event EventHandler Clicked;

		#endregion

		#region Properties

		bool mIsActive;
		/// <summary>
		/// Every assignment, even of the same value, reapplies the colors and the icon opacity.
		/// Until the first assignment, the icon keeps its default opacity.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return mIsActive;
			}
			set
			{
				mIsActive = value;
				UpdateVisibilities();
			}
		}

		public double FontSize
		{
			get { return Label.FontSize; }
			set { Label.FontSize = value; }
		}

		#endregion

		#region -- Constructor/Initialization --

		public CasioComboButton(CasioComboButton.ButtonType buttonType)
		{
			Type = buttonType;

			tapRecognizer = new TapGestureRecognizer();
			tapRecognizer.Tapped += Recognizer_Tapped;

			GestureRecognizers.Add(tapRecognizer);

			InitializeLayout();
		}

		/// <summary>
		/// This creates Label and Icon for the chosen type; FontSize, layout and visibility updates
		/// all rely on them existing.
		/// </summary>
		void InitializeLayout()
		{
			switch (Type)
			{
				case ButtonType.SideAlignedIconButton:
					InitializeLayoutForSideAlignedIconButton();
					break;
			}
		}

		#endregion

		#region -- Gestures --

        readonly TapGestureRecognizer tapRecognizer;

		void Recognizer_Tapped(object sender, EventArgs e)
		{
			// Taps on an inactive button are dropped, and active taps forward the recognizer's
			// sender and arguments unchanged.
			if (IsActive)
				Clicked?.Invoke(sender, e);
		}

		#endregion

		#region -- Layout Initialization & Updating --

		void InitializeLayoutForSideAlignedIconButton()
		{
			Label = new CasioLabel
			{
				HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,

			};
			Children.Add(Label);

            Icon = new CasioImage();
			Children.Add(Icon);
		}

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			// The base layout runs first, then the type-specific bounds are applied on every
			// layout pass.
			base.LayoutChildren(x, y, width, height);

			switch (Type)
			{
				case ButtonType.SideAlignedIconButton:
					LayoutForSideAlignedIconButton(x, y, width, height);
					break;
			}
		}

		void LayoutForSideAlignedIconButton(double x, double y, double width, double height)
		{
			// This skips passes made before the button has a real size.
			if (width <= 0 || height <= 0)
				return;

			var labelLayout = new Rectangle(0, 0, width, height);
			AbsoluteLayout.SetLayoutBounds(Label, labelLayout);

			var iconSize = new Size(Icon.Width, Icon.Height);
			// The icon keeps its current rendered size and is right-aligned. For example, a 200 by
			// 40 button with a 24 by 24 icon gives bounds (176, 8, 24, 24).
			var iconLayout = new Rectangle(width - iconSize.Width, (height - iconSize.Height) / 2, iconSize.Width, iconSize.Height);
			AbsoluteLayout.SetLayoutBounds(Icon, iconLayout);
		}

		void UpdateVisibilities()
		{
			switch (Type)
			{
				case ButtonType.SideAlignedIconButton:
					UpdateVisibilitiesForSideAlignedIconButton();
					break;
			}
		}

		void UpdateVisibilitiesForSideAlignedIconButton()
		{
			if (IsActive)
			{
				Label.TextColor = ActivatedTextColor;
				Icon.Opacity = 1;
			}
			else
			{
				Label.TextColor = InactivatedTextColor;
				Icon.Opacity = 0;
			}
		}

		#endregion

	}

}
