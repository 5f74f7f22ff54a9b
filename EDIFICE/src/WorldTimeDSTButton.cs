/*
 * Draws a fixed 75 by 28 box: a translucent rounded frame with a centred white 12-point label over
 * it, and both children stretched over the whole control. Text reads and writes the label's text
 * directly, and the control itself handles no input.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// The summer-time button of a city (its text is the setting: auto, on or off); a tap
    /// changes the setting.
    /// </summary>
    public class WorldTimeDSTButton : CasioCompoundControl
    {
        private const double BUTTON_WIDTH = 75;
        private const double BUTTON_HEIGHT = 28;

        private readonly CasioLabel mLabel;

        public WorldTimeDSTButton()
        {
            WidthRequest = BUTTON_WIDTH;
            HeightRequest = BUTTON_HEIGHT;

            var frame = new CasioShapeView
            {
                Shape = CasioShapeView.ShapeType.RoundRectangle,
                CornerRadius = 4,
                Color = Color.FromRgba(255, 255, 255, 0.15),
            };
            // Proportional bounds of 0,0,1,1 with AbsoluteLayoutFlags.All make the frame fill the
            // control at any size.
            Children.Add(frame, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            mLabel = new CasioLabel
            {
                FontSize = 12,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            // Added after the frame so the label draws on top of it, with the same full-size
            // bounds.
            Children.Add(mLabel, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
        }

        public string Text
        {
            get => mLabel.Text;
            set => mLabel.Text = value;
        }
    }
}
