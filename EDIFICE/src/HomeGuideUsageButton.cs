using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// The "view guide" button of the home guide card: a framed text.
    /// </summary>
    public class HomeGuideUsageButton : CasioCompoundControl
    {
        private const double BUTTON_WIDTH = 150;
        private const double BUTTON_HEIGHT = 36;

        public HomeGuideUsageButton(string aText)
        {
            WidthRequest = BUTTON_WIDTH;
            HeightRequest = BUTTON_HEIGHT;

            var frame = new CasioShapeView
            {
                Shape = CasioShapeView.ShapeType.RoundRectangle,
                CornerRadius = BUTTON_HEIGHT / 2,
                Color = Color.FromRgba(255, 255, 255, 0.15),
            };
            Children.Add(frame, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            var label = new CasioLabel
            {
                Text = aText,
                FontSize = 12,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            Children.Add(label, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
        }

        /// <summary>
        /// How far above its usual place (above the card's tab bar) the card puts the button.
        /// </summary>
        public double OffsetBottom { get; set; } = 0;
    }
}
