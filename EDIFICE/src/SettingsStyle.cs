/*
 * Builds the Xamarin.Forms styles that the settings screens assign to their rows, separators,
 * group titles, descriptions, radio choices and send button. Each method creates a new Style on
 * every call. The shared constants keep every element on the same 15-unit left inset and most rows
 * at the same 44-unit height. Colors come either from App.Model's current theme, read when the
 * method runs, or from a theme passed in. In both cases the color is fixed in the Style once it is
 * built, so a theme change needs new styles.
 */
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Styles of the settings lists: groups of rows with a title, rows, separators, radio rows and
    /// the "send to watch" button.
    /// </summary>
    class SettingsStyle
    {
        /// <summary>
        /// Height of a plain row and of a radio choice; the send button has its own constant with
        /// the same value.
        /// </summary>
        private const double CELL_HEIGHT = 44.0;
        /// <summary>
        /// Inset shared by row padding, separator margin, title and description margins and the
        /// indicator's right margin, so texts and lines start at the same x.
        /// </summary>
        private const double CELL_MARGIN = 15.0;
        /// <summary>
        /// Used both by a group title and by the transparent box that stands in for it, so groups
        /// with and without a title start at the same height.
        /// </summary>
        private const double GROUP_TITLE_HEIGHT = 36.0;
        private const double SEND_BUTTON_HEIGHT = 44.0;

        /// <summary>
        /// Line between two rows, indented like the row texts.
        /// </summary>
        public static Style SettingLineSeparatorStyle()
        {
            // The 1-unit line starts 15 units in, the same as the row's left padding, so it runs
            // under the row texts and leaves the left edge of the group unbroken.
            return new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1.0 },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(CELL_MARGIN, 0, 0, 0) },
                },
            };
        }

        /// <summary>
        /// Name of a row.
        /// </summary>
        public static Style SettingCellNameStyle()
        {
            // The color is read from App.Model.AppTheme() now, so App.Model must already be set; a
            // style built before a theme change keeps the old color.
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 14.0 },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.TextColorProperty, Value = App.Model.AppTheme().GetTextColor(AppTheme.COLOR_CELL_TEXT) },
                },
            };
        }

        /// <summary>
        /// Status text at the right of a row (the current value).
        /// </summary>
        public static Style SettingCellStatusStyle()
        {
            // End alignment puts the value against the label's right side; size and vertical
            // centering match the row name so both sit on one line in the 44-unit row.
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 14.0 },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.End },
                    new Setter { Property = Label.TextColorProperty, Value = App.Model.AppTheme().GetTextColor(AppTheme.COLOR_CELL_SUBTEXT) },
                },
            };
        }

        /// <summary>
        /// Watch icon at the left of a row.
        /// </summary>
        public static Style SettingCellImageStyle()
        {
            // A 30-unit icon centered in a 44-unit row leaves 7 units above and 7 below.
            return new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 30.0 },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 30.0 },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                },
            };
        }

        /// <summary>
        /// The "&gt;" at the right of a row that opens another page.
        /// </summary>
        public static Style SettingCellIndicatorStyle(ICasioTheme aTheme)
        {
            // The image comes from the theme argument, not from App.Model. EndAndExpand pushes the
            // indicator to the far end of a horizontal row, and the right margin mirrors the row's
            // left inset, because the row style pads only the left side.
            return new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile(aTheme.GetImageString(AppTheme.IMAGE_SETTING_INDICATOR)) },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.EndAndExpand },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, CELL_MARGIN, 0) },
                },
            };
        }

        /// <summary>
        /// A row of a group (a setting line button or a layout of its own).
        /// </summary>
        public static Style SettingCellSingleStyle()
        {
            // Targets the Layout base type, so it can be assigned to any layout. Only the left
            // side is padded; content that reaches the right edge sets its own margin, as the
            // indicator style does.
            return new Style(typeof(Layout))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = CELL_HEIGHT },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(CELL_MARGIN, 0, 0, 0) },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = App.Model.AppTheme().GetBackgroundColor(AppTheme.COLOR_CELL) },
                },
            };
        }

        /// <summary>
        /// A group of rows.
        /// </summary>
        public static Style SettingGroupStyle(ICasioTheme aTheme)
        {
            // Zero spacing keeps rows and 1-unit separators touching. The background is the same
            // cell color as a row, so any gap between children still looks like part of the group.
            return new Style(typeof(StackLayout))
            {
                Setters =
                {
                    new Setter { Property = StackLayout.SpacingProperty, Value = 0.0 },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = aTheme.GetBackgroundColor(AppTheme.COLOR_CELL) },
                },
            };
        }

        /// <summary>
        /// Title above a group.
        /// </summary>
        public static Style SettingGroupTitleStyle()
        {
            // End alignment plus the 6-unit bottom margin places the text just above the first row
            // of the group; the left margin lines it up with the row names.
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12.0 },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = GROUP_TITLE_HEIGHT },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.End },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(CELL_MARGIN, 0, CELL_MARGIN, 6) },
                },
            };
        }

        /// <summary>
        /// The space above a group that has no title.
        /// </summary>
        public static Style SettingGroupNoTitleStyle()
        {
            // Same 36-unit height as a title; transparent, so the page background shows through.
            return new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = GROUP_TITLE_HEIGHT },
                    new Setter { Property = BoxView.ColorProperty, Value = Color.Transparent },
                },
            };
        }

        /// <summary>
        /// Explanation text below a group.
        /// </summary>
        public static Style DescriptionTextStyle()
        {
            // Targets CasioLabel, so it is meant for that control, as the time adjustment page
            // uses it. The 8-unit top and bottom margins keep the text apart from the group above
            // it.
            return new Style(typeof(CasioLabel))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 12.0 },
                    new Setter { Property = Label.TextColorProperty, Value = App.Model.AppTheme().GetTextColor(AppTheme.COLOR_DESCRIPTION_TEXT) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(CELL_MARGIN, 8, CELL_MARGIN, 8) },
                    new Setter { Property = CasioLabel.LineSpacingExtraProperty, Value = 3.0 },
                },
            };
        }

        /// <summary>
        /// One choice of a radio group.
        /// </summary>
        public static Style SettingRadioContainerStyle(ICasioTheme aTheme)
        {
            // Unlike a plain row, this pads both sides by 15, so content at either end keeps the
            // same distance from the edge.
            return new Style(typeof(Layout))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = CELL_HEIGHT },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(CELL_MARGIN, 0, CELL_MARGIN, 0) },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = aTheme.GetBackgroundColor(AppTheme.COLOR_CELL) },
                },
            };
        }

        /// <summary>
        /// Text of a radio choice: same size, centering and App.Model text color, read at call
        /// time, as SettingCellNameStyle.
        /// </summary>
        public static Style SettingRadioLabelStyle()
        {
            return new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 14.0 },
                    new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.TextColorProperty, Value = App.Model.AppTheme().GetTextColor(AppTheme.COLOR_CELL_TEXT) },
                },
            };
        }

        /// <summary>
        /// The check mark of a radio choice.
        /// </summary>
        public static Style SettingRadioImageStyle()
        {
            // Sets only the size; position in the choice row is left to the layout that holds the
            // image.
            return new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 22.0 },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 22.0 },
                },
            };
        }

        /// <summary>
        /// The "send to watch" button at the bottom of a settings page.
        /// </summary>
        public static Style SettingButtonStyle()
        {
            // Sets only the height; text, image and colors are set by the page that creates the
            // button.
            return new Style(typeof(Layout))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = SEND_BUTTON_HEIGHT },
                },
            };
        }
    }
}
