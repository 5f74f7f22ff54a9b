namespace EDIFICE
{
    /// <summary>
    /// Spacings of the app's layouts.
    /// </summary>
    static class AppStyle
    {
        public const double SPACING_1 = 1.0;
        public const double SPACING_5 = 5.0;
        public const double SPACING_10 = 10.0;
        public const double SPACING_20 = 20.0;

        /// <summary>
        /// Space above and below the text of a large text button.
        /// </summary>
        public const double CASIO_L_BUTTON_V_MARGIN = 10.0;

        /// <summary>
        /// Height of a list button area on a home card.
        /// </summary>
        public const double EQ_003QR_ALARM_LIST_AREA_HEIGHT = 40.0;
    }
}
