/*
 * Builds the Xamarin.Forms styles for guide text: short labels at 10 top-aligned with no padding,
 * and descriptions at 12 with side margins and extra line spacing.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;


namespace EDIFICE
{
	/// <summary>
	/// ガイド用のスタイルクラス
	/// </summary>
	class GuideStyle
	{
		// ガイド文章余白
		private const double DESCRIPTION_RIGHTMARGIN = 15.0;
		private const double DESCRIPTION_LEFTMARGIN = 15.0;
		private const double DESCRIPTION_LINE_SPACING = 3.0;

		// StyleClass
		/// <summary>
		/// LABELのスタイルを作成する
		/// </summary>
		public static Style GuideLabelStyle()
		{
			// The style targets CasioLabel, so it applies only to labels of that exact type.
			Style vStyle = new Style(typeof(CasioLabel))
			{
				Setters =
				{
					new Setter
					{
						Property = Label.VerticalTextAlignmentProperty,
						Value = TextAlignment.Start
					},
					new Setter
					{
						Property = Label.FontSizeProperty,
						Value = 10.0,
					},
					new Setter
					{
						Property = CasioLabel.PaddingProperty,
						Value = new Thickness(0),
					}
				},
			};

			return vStyle;
		}

		public static Style GuideDescriptionStyle()
		{
			Style vStyle = new Style(typeof(CasioLabel))
			{
				Setters =
				{
					new Setter
					{
						Property = Label.FontSizeProperty,
						Value = 12.0,
					},
					new Setter
					{
						Property = View.MarginProperty,
						Value = new Thickness(DESCRIPTION_LEFTMARGIN, 0, DESCRIPTION_RIGHTMARGIN, 0)
					},
					new Setter
					{
						Property = CasioLabel.LineSpacingExtraProperty,
						Value = DESCRIPTION_LINE_SPACING
					}
				}
			};
			
			return vStyle;
		}

	}
}
