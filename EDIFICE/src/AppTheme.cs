/*
 * Supplies the app's visual theme through the CasioTheme base type. Seven private tables map
 * string keys to text colours, background colours, font names, image names, text, a base list
 * colour and numeric sizes. The keys are the public constants declared here plus ThemeKey fields
 * of the UI kit's controls. The constructor fills every table once, and each Get override is a
 * single indexer lookup into one table. A key with no entry in the table being asked throws
 * KeyNotFoundException rather than falling back, so a key needs an entry in each table it is read
 * through.
 */
using System;
using System.Collections.Generic;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// Overrides seven lookup methods of CasioTheme, one per table. Since the class is not partial
    /// and its fields are private, only the constructor below ever writes the tables.
    /// </summary>
    public class AppTheme : CasioTheme
    {
        #region Color Theme

        /// <summary>
        /// Colour keys. Lookups compare the string values, not the field names, so two constants
        /// holding the same string address the same entry. Putting both into one table makes its
        /// collection initializer throw ArgumentException during construction. The same rule covers
        /// the kit's ThemeKey values that share a table with these constants.
        /// </summary>
        public static readonly string COLOR_SEND_BUTTON = "COLOR_SEND_BUTTON";
        /// <summary>
        /// Both send keys have white text, so only the background tells the states apart. Enabled
        /// is "#3874E6" = (56, 116, 230); disabled is "#112345" = 0x11, 0x23, 0x45 = (17, 35, 69).
        /// </summary>
        public static readonly string COLOR_SEND_DISABLED = "COLOR_SEND_DISABLED";
        public static readonly string COLOR_SEND_WATCH = "COLOR_SEND_WATCH";

        public static readonly string COLOR_GROUP_TITLE = "COLOR_GROUP_TITLE";
        public static readonly string COLOR_CELL = "COLOR_CELL";

        public static readonly string COLOR_CELL_TEXT = "COLOR_CELL_TEXT";
        public static readonly string COLOR_CELL_SUBTEXT = "COLOR_CELL_SUBTEXT";
        public static readonly string COLOR_CELL_BLUETEXT = "COLOR_CELL_BLUETEXT";
        public static readonly string COLOR_CELL_FATALTEXT = "COLOR_CELL_FATALTEXT";

        public static readonly string COLOR_DESCRIPTION_TEXT = "COLOR_DESCRIPTION_TEXT";

        public static readonly string COLOR_BACKGROUND_OVERLAY = "COLOR_BACKGROUND_OVERLAY";

        public static readonly string COLOR_SETTING_LINE_BUTTONS = "COLOR_SETTING_LINE_BUTTONS";

        public static readonly string COLOR_GUIDE_POP_BACKGROUND = "COLOR_GUIDE_POP_BACKGROUND";
        public static readonly string COLOR_GUIDE_POP_TEXT = "COLOR_GUIDE_POP_TEXT";

        /// <summary>
        /// Text is white for both keys, so on and off differ only by background. ON is (52, 113,
        /// 234) at alpha 255, fully opaque; OFF is (30, 32, 38) at alpha 230, about 0.90 opacity.
        /// </summary>
        public static readonly string COLOR_GUIDE_CATE_ON = "COLOR_GUIDE_CATE_ON";
        public static readonly string COLOR_GUIDE_CATE_OFF = "COLOR_GUIDE_CATE_OFF";

        /// <summary>
        /// Of the four balloon keys, only the title changes with the void state: TITLE is white and
        /// TITLE_VOID is (52, 113, 234). DETAIL and DETAIL_VOID are both white.
        /// </summary>
        public static readonly string COLOR_GUIDE_BALLOON_TITLE = "COLOR_GUIDE_BALLOON_TITLE";
        public static readonly string COLOR_GUIDE_BALLOON_TITLE_VOID = "COLOR_GUIDE_BALLOON_TITLE_VOID";
        public static readonly string COLOR_GUIDE_BALLOON_DETAIL = "COLOR_GUIDE_BALLOON_DETAIL";
        public static readonly string COLOR_GUIDE_BALLOON_DETAIL_VOID = "COLOR_GUIDE_BALLOON_DETAIL_VOID";

        public static readonly string COLOR_POPUP = "COLOR_POPUP";
        public static readonly string COLOR_POPUP_BASE = "COLOR_POPUP_BASE";

        public static readonly string COLOR_BACKGROUND_ENTRY = "COLOR_BACKGROUND_ENTRY";

        public static readonly string COLOR_WORLD_GROUP_TITLE = "COLOR_WORLD_GROUP_TITLE";
        public static readonly string COLOR_WORLD_CELL_TEXT = "COLOR_WORLD_CELL_TEXT";
        public static readonly string COLOR_WORLD_CELL_SUBTEXT = "COLOR_WORLD_CELL_SUBTEXT";
        public static readonly string COLOR_WORLD_LIST_INDEX = "COLOR_WORLD_LIST_INDEX";
        public static readonly string COLOR_WORLD_AREA_TEXT = "COLOR_WORLD_AREA_TEXT";
        public static readonly string COLOR_WORLD_AREA_SUBTEXT = "COLOR_WORLD_AREA_SUBTEXT";
        public static readonly string COLOR_WORLD_AREA_BACKGROUND = "COLOR_WORLD_AREA_BACKGROUND";
        public static readonly string COLOR_WORLD_AREA_BORDER = "COLOR_WORLD_AREA_BORDER";
        public static readonly string COLOR_WORLD_INFO_BACKGROUND = "COLOR_WORLD_INFO_BACKGROUND";
        /// <summary>
        /// HOME_UNSELECT (65, 68, 83) and HOME_SELECTED (22, 74, 185) are entries in mTextColor
        /// only. GetBackgroundColor with either key throws.
        /// </summary>
        public static readonly string COLOR_WORLD_HOME_UNSELECT = "COLOR_WORLD_HOME_UNSELECT";
        public static readonly string COLOR_WORLD_HOME_SELECTED = "COLOR_WORLD_HOME_SELECTED";
        public static readonly string COLOR_WORLD_DST_BORDER = "COLOR_WORLD_DST_BORDER";
        public static readonly string COLOR_WORLD_HOME_TIMEZONE = "COLOR_WORLD_HOME_TIMEZONE";
        /// <summary>
        /// Read as text this key gives white; read as background it gives (51, 116, 230). The two
        /// getters return different colours for one key.
        /// </summary>
        public static readonly string COLOR_WORLD_HOME_DST = "COLOR_WORLD_HOME_DST";
        public static readonly string COLOR_WORLD_HOME_SUMMERTIME = "COLOR_WORLD_HOME_SUMMERTIME";
        /// <summary>
        /// Built with the integer FromRgba overload, where alpha is out of 255. 128 / 255 is about
        /// 0.50 opacity over grey (204, 204, 204).
        /// </summary>
        public static readonly string COLOR_WORLD_ALTER_TEXT = "COLOR_WORLD_ALTER_TEXT";

        public static readonly string COLOR_NAVIGATIONBAR_SEPARATOR = "COLOR_NAVIGATIONBAR_SEPARATOR";

        public static readonly string COLOR_SLIDER_THUMB = "COLOR_SLIDER_THUMB";
        public static readonly string COLOR_SLIDER_MIN_TRACK = "COLOR_SLIDER_MIN_TRACK";
        public static readonly string COLOR_SLIDER_MAX_TRACK = "COLOR_SLIDER_MAX_TRACK";

        /// <summary>
        /// This field and the next two hold strings that differ from their field names:
        /// COLOR_WORLD_BACKGROUND, COLOR_WORLD_DOT_CITY and COLOR_WORLD_DOT_SEA. Only the value
        /// takes part in lookups, so callers must pass the field itself, not a string spelled from
        /// the field name.
        /// </summary>
        public static readonly string COLOR_WORLD_MAP_BACKGROUND = "COLOR_WORLD_BACKGROUND";
        public static readonly string COLOR_WORLD_MAP_DOT_CITY = "COLOR_WORLD_DOT_CITY";
        public static readonly string COLOR_WORLD_MAP_DOT_SEA = "COLOR_WORLD_DOT_SEA";
        public static readonly string COLOR_WORLD_MAP_SELECTED_CITY = "COLOR_WORLD_MAP_SELECTED_CITY";
        public static readonly string COLOR_WORLD_MAP_SELECTED_CITY_BASE = "COLOR_WORLD_MAP_SELECTED_CITY_BASE";
        public static readonly string COLOR_WORLD_MAP_CITY = "COLOR_WORLD_MAP_CITY";
        public static readonly string COLOR_WORLD_MAP_CITY_BASE = "COLOR_WORLD_MAP_CITY_BASE";
        public static readonly string COLOR_WORLD_LOADING_COVER = "COLOR_WORLD_LOADING_COVER";
        public static readonly string COLOR_WORLD_SENDING_TEXT = "COLOR_WORLD_SENDING_TEXT";

        public static readonly string COLOR_UNSET_BUTTON = "COLOR_UNSET_BUTTON";

        public static readonly string COLOR_STATUS_CARD_TEXT = "COLOR_STATUS_CARD_TEXT";
        public static readonly string COLOR_STATUS_CHEVRON_BUTTON = "COLOR_STATUS_CHEVRON_BUTTON";
        /// <summary>
        /// Both status tab keys exist only in mBackgroundColor: active (227, 11, 32), inactive (32,
        /// 32, 32).
        /// </summary>
        public static readonly string COLOR_STATUS_PAGE_TAB_ACTIVE = "COLOR_STATUS_PAGE_TAB_ACTIVE";
        public static readonly string COLOR_STATUS_PAGE_TAB_INACTIVE = "COLOR_STATUS_PAGE_TAB_INACTIVE";
        public static readonly string COLOR_STATUS_ADJUST_TEXT = "COLOR_STATUS_ADJUST_TEXT";
        public static readonly string COLOR_STATUS_ADJUST_UNDER = "COLOR_STATUS_ADJUST_UNDER";
        public static readonly string COLOR_STATUS_ADJUST_SEPARATOR = "COLOR_STATUS_ADJUST_SEPARATOR";
        public static readonly string COLOR_STATUS_CHARGE_UNDER = "COLOR_STATUS_CHARGE_UNDER";
        public static readonly string COLOR_STATUS_UPDATE_SEPARATOR = "COLOR_STATUS_UPDATE_SEPARATOR";
        public static readonly string COLOR_STATUS_UPDATE_LIST_HEADER = "COLOR_STATUS_UPDATE_LIST_HEADER";

        public static readonly string COLOR_UTILITY_CHEVRON_BUTTON = "COLOR_UTILITY_CHEVRON_BUTTON";
        public static readonly string COLOR_UTILITY_ALARM_TAB_SELECT_BORDER = "COLOR_UTILITY_ALARM_TAB_SELECT_BORDER";
        public static readonly string COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER = "COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER";
        public static readonly string COLOR_UTILITY_ALARM_TAB_SELECT_FACE = "COLOR_UTILITY_ALARM_TAB_SELECT_FACE";
        public static readonly string COLOR_UTILITY_ALARM_TAB_FACE = "COLOR_UTILITY_ALARM_TAB_FACE";
        public static readonly string COLOR_UTILITY_ALARM_NAME = "COLOR_UTILITY_ALARM_NAME";

        public static readonly string COLOR_STOPWATCH_PAGE_TAB_ACTIVE = "COLOR_STOPWATCH_PAGE_TAB_ACTIVE";
        public static readonly string COLOR_STOPWATCH_PAGE_TAB_INACTIVE = "COLOR_STOPWATCH_PAGE_TAB_INACTIVE";
        public static readonly string COLOR_STOPWATCH_TIME_ENTRY = "COLOR_STOPWATCH_TIME_ENTRY";
        /// <summary>
        /// The three stopwatch text keys are white at different alphas. Color.White.R, G and B are
        /// doubles of 1.0, so the double FromRgba overload is chosen and alpha runs from 0 to 1.
        /// INACTIVE is 0.5 and INVALID is 0.25. An integer such as 128 written in those calls would
        /// still bind to the double overload and would not mean 128 / 255.
        /// </summary>
        public static readonly string COLOR_STOPWATCH_TEXT_ACTIVE = "COLOR_STOPWATCH_TEXT_ACTIVE";
        public static readonly string COLOR_STOPWATCH_TEXT_INACTIVE = "COLOR_STOPWATCH_TEXT_INACTIVE";
        public static readonly string COLOR_STOPWATCH_TEXT_INVALID = "COLOR_STOPWATCH_TEXT_INVALID";


        /// <summary>
        /// In mBackgroundColor this key uses FromHex("464954") without a leading '#'. The six
        /// digits read as 0x46, 0x49, 0x54 = (70, 73, 84), the same colour as
        /// CasioSeparator.ThemeKey and COLOR_NAVIGATIONBAR_SEPARATOR.
        /// </summary>
        public static readonly string COLOR_PRIVACY_NOTICE_BASE_BORDER = "COLOR_PRIVACY_NOTICE_BASE_BORDER";
        #endregion

        /// <summary>
        /// Text colours by key. A key may also appear in mBackgroundColor for the same element, but
        /// the tables are independent. COLOR_CELL, for example, is only in mBackgroundColor, so
        /// GetTextColor(COLOR_CELL) throws.
        /// </summary>
        private Dictionary<string, Color> mTextColor;
        /// <summary>
        /// Background colours by key. Kit ThemeKey values and local constants sit side by side
        /// here, so all their string values must differ or construction fails.
        /// </summary>
        private Dictionary<string, Color> mBackgroundColor;


        #region Design Font

        /// <summary>
        /// Font keys. Several resolve to one font: FONT_ALPHA_REGULAR, FONT_WORLD_CITY_NAME,
        /// FONT_CITY_VIEW_UTC and the sending date and time keys all map to
        /// CasioLabel.HELVETICA_NEUE_REGULAR. Changing one entry leaves the others as they are.
        /// </summary>
        public static readonly string FONT_HIRA_W6 = "FONT_HIRA_W6";

        public static readonly string FONT_CO2_REGULAR = "FONT_CO2_REGULAR";

        public static readonly string FONT_ALPHA_REGULAR = "FONT_ALPHA_REGULAR";
        public static readonly string FONT_ALPHA_MEDIUM = "FONT_ALPHA_MEDIUM";
        public static readonly string FONT_ALPHA_LIGHT = "FONT_ALPHA_LIGHT";

        public static readonly string FONT_WORLD_CITY_NAME = "FONT_WORLD_CITY_NAME";

        public static readonly string FONT_CITY_VIEW = "FONT_CITY_VIEW";
        public static readonly string FONT_CITY_VIEW_UTC = "FONT_CITY_VIEW_UTC";
        public static readonly string FONT_CITY_VIEW_SUMMERTIME = "FONT_CITY_VIEW_SUMMERTIME";
        public static readonly string FONT_WORLD_HOME_SUMMERTIME = "FONT_WORLD_HOME_SUMMERTIME";

        public static readonly string FONT_WORLD_SENDING_DATE = "FONT_WORLD_SENDING_DATE";
        public static readonly string FONT_WORLD_SENDING_TIME = "FONT_WORLD_SENDING_TIME";
        public static readonly string FONT_WORLD_SENDING_CITY_NAME = "FONT_WORLD_SENDING_CITY_NAME";

        /// <summary>
        /// Font key to font name. The value is the CasioLabel constant as stored, and GetDesignFont
        /// returns it unchanged.
        /// </summary>
        private Dictionary<string, string> mDesignFont;

        #endregion

        #region Image String

        /// <summary>
        /// Image keys. GetImageString returns the name string held for a key, not an image object.
        /// </summary>
        public static readonly string IMAGE_SEND_WATCH_ANALOG = "IMAGE_SEND_WATCH_ANALOG";

        public static readonly string IMAGE_ADJUST_GUIDE = "IMAGE_ADJUST_GUIDE";
        public static readonly string IMAGE_ANOTHER_EDIFICE_MODEL = "IMAGE_ANOTHER_EDIFICE_MODEL";

        public static readonly string IMAGE_DST = "IMAGE_DST";
        public static readonly string IMAGE_WORLD_HOME_DST = "IMAGE_WORLD_HOME_DST";

        public static readonly string IMAGE_SETTING_INDICATOR = "IMAGE_SETTING_INDICATOR";
        public static readonly string IMAGE_SETTING_INDICATOR_WHITE = "IMAGE_SETTING_INDICATOR_WHITE";

        public static readonly string IMAGE_CELL_CHECK = "IMAGE_CELL_CHECK";

        public static readonly string IMAGE_SOUND_OFF = "IMAGE_SOUND_OFF";
        public static readonly string IMAGE_SOUND_MAX = "IMAGE_SOUND_MAX";

        public static readonly string IMAGE_WATCH_ANOTHER_WATCH = "IMAGE_WATCH_ANOTHER_WATCH";
        public static readonly string IMAGE_DISCONNECT = "IMAGE_DISCONNECT";
        public static readonly string IMAGE_WORLD_MARKER = "IMAGE_WORLD_MARKER";
        public static readonly string IMAGE_WORLD_FAVORITE = "IMAGE_WORLD_FAVORITE";
        public static readonly string IMAGE_WORLD_FAVORITE_SELECTED = "IMAGE_WORLD_FAVORITE_SELECTED";

        public static readonly string IMAGE_BARBUTTON_LIST = "IMAGE_BARBUTTON_LIST";
        public static readonly string IMAGE_BARBUTTON_SEARCH = "IMAGE_BARBUTTON_SEARCH";
        public static readonly string IMAGE_BARBUTTON_SETTING = "IMAGE_BARBUTTON_SETTING";
        public static readonly string IMAGE_BARBUTTON_EXCHANGE = "IMAGE_BARBUTTON_EXCHANGE";
        public static readonly string IMAGE_BARBUTTON_CLOSE = "IMAGE_BARBUTTON_CLOSE";

        /// <summary>
        /// In mImageString the level number and the name suffix run in opposite directions. UNKNOWN
        /// maps to _0, LEVEL1 to _6, LEVEL4 to _3, LEVEL5 to _2 and LEVEL5_CHARGENOW to _1. LEVEL5
        /// and LEVEL5_CHARGETRY share the _2 name, so those two states show the same image.
        /// </summary>
        public static readonly string IMAGE_BATTERY_UNKNOWN = "IMAGE_BATTERY_UNKNOWN";
        public static readonly string IMAGE_BATTERY_LEVEL1 = "IMAGE_BATTERY_LEVEL1";
        public static readonly string IMAGE_BATTERY_LEVEL2 = "IMAGE_BATTERY_LEVEL2";
        public static readonly string IMAGE_BATTERY_LEVEL3 = "IMAGE_BATTERY_LEVEL3";
        public static readonly string IMAGE_BATTERY_LEVEL4 = "IMAGE_BATTERY_LEVEL4";
        public static readonly string IMAGE_BATTERY_LEVEL5 = "IMAGE_BATTERY_LEVEL5";
        public static readonly string IMAGE_BATTERY_LEVEL5_CHARGETRY = "IMAGE_BATTERY_LEVEL5_CHARGETRY";
        public static readonly string IMAGE_BATTERY_LEVEL5_CHARGENOW = "IMAGE_BATTERY_LEVEL5_CHARGENOW";

        public static readonly string IMAGE_WORLD_SELECT_BASE = "IMAGE_WORLD_SELECT_BASE";
        public static readonly string IMAGE_WORLD_LOADING_DIAL = "IMAGE_WORLD_LOADING_DIAL";
        public static readonly string IMAGE_WORLD_CITY_NAME_BASE_RIGHT = "IMAGE_WORLD_CITY_NAME_BASE_RIGHT";
        public static readonly string IMAGE_WORLD_CITY_NAME_BASE_LEFT = "IMAGE_WORLD_CITY_NAME_BASE_LEFT";
        public static readonly string IMAGE_WORLD_INFO_TOP_BAR = "IMAGE_WORLD_INFO_TOP_BAR";
        public static readonly string IMAGE_WORLD_ALTER_BACKGROUND = "IMAGE_WORLD_ALTER_BACKGROUND";
        public static readonly string IMAGE_NAVIGATION_BAR_BG = "IMAGE_NAVIGATION_BAR_BG";

        public static readonly string IMAGE_STATUS_GRAPH_POINT = "IMAGE_STATUS_GRAPH_POINT";

        public static readonly string IMAGE_SWITCH_TRACK = "IMAGE_SWITCH_TRACK";
        public static readonly string IMAGE_SWITCH_THUMB = "IMAGE_SWITCH_THUMB";

        /// <summary>
        /// Image key to image name. Five entries hold null as their value, and GetImageString
        /// returns that null. A key with no entry at all throws instead, so callers see two
        /// distinct outcomes.
        /// </summary>
        private Dictionary<string, string> mImageString;

        #endregion

        #region Text

        /// <summary>
        /// Fixed text by key. It holds only the two entries set in the constructor.
        /// </summary>
        private Dictionary<string, string> mText;
        #endregion


        #region BaseThemeColor

        /// <summary>
        /// Base colour scheme per control key. Only CasioListView.ThemeKey is present, so any other
        /// key throws.
        /// </summary>
        private Dictionary<string, BaseThemeColor> mBaseThemeColor;
        #endregion


        #region Size

        /// <summary>
        /// Size keys. All values are doubles, and their unit is up to the caller: most are whole
        /// numbers, while SIZE_WORLD_LOADING_COVER_ALPHA is 0.5.
        /// </summary>
        public static readonly string SIZE_WORLD_SELECTED_CITY_NAME = "SIZE_WORLD_SELECTED_CITY_NAME";
        /// <summary>
        /// The field is named SIZE_WORLD_CITY_NAME but its key string is
        /// SIZE_WORLD_FOCUSED_CITY_NAME. Lookups use the string, so the field must be passed, not a
        /// string spelled from its name.
        /// </summary>
        public static readonly string SIZE_WORLD_CITY_NAME = "SIZE_WORLD_FOCUSED_CITY_NAME";
        public static readonly string SIZE_WORLD_LOADING_COVER_ALPHA = "SIZE_WORLD_LOADING_COVER_ALPHA";
        public static readonly string SIZE_WORLD_SENDING_TIME = "SIZE_WORLD_SENDING_TIME";
        public static readonly string SIZE_WORLD_SENDING_ALTER_CITY_NAME = "SIZE_WORLD_SENDING_ALTER_CITY_NAME";
        public static readonly string SIZE_WORLD_INFO_CITY_NAME = "SIZE_WORLD_INFO_CITY_NAME";
        public static readonly string SIZE_WORLD_INFO_COUNTRY_NAME = "SIZE_WORLD_INFO_COUNTRY_NAME";
        public static readonly string SIZE_WORLD_INFO_DATE = "SIZE_WORLD_INFO_DATE";
        public static readonly string SIZE_WORLD_INFO_TIMEZONE = "SIZE_WORLD_INFO_TIMEZONE";
        public static readonly string SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK = "SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK";
        public static readonly string SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK_SECOND = "SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK_SECOND";
        /// <summary>
        /// The selected-mode clock sizes match the default-mode ones, 50 for the clock and 25 for
        /// seconds. Each pair is a separate entry, so editing one mode does not change the other.
        /// </summary>
        public static readonly string SIZE_WORLD_INFO_SELECTED_MODE_CLOCK = "SIZE_WORLD_INFO_SELECTED_MODE_CLOCK";
        public static readonly string SIZE_WORLD_INFO_SELECTED_MODE_CLOCK_SECOND = "SIZE_WORLD_INFO_SELECTED_MODE_CLOCK_SECOND";

        /// <summary>
        /// Size by key, stored as doubles.
        /// </summary>
        private Dictionary<string, double> mSize;
        #endregion




        /// <summary>
        /// Builds all seven tables in one pass. Collection initializers call Dictionary.Add, so a
        /// duplicate key in any table aborts construction with ArgumentException before any getter
        /// can be used. Values taken from other code, the kit's ThemeKey and font constants and
        /// AppResources.cancel, are read at this moment. Each AppTheme instance builds its own
        /// tables.
        /// </summary>
        public AppTheme()
        {
            // Keys shared with mBackgroundColor, such as COLOR_SEND_BUTTON, COLOR_POPUP and
            // COLOR_GUIDE_CATE_ON, describe the text of the same element that the other table
            // colours behind it. COLOR_POPUP text is white, drawn over a (51, 51, 51) popup
            // background.
            mTextColor = new Dictionary<string, Color>
            {
                { CasioLabel.ThemeKey, Color.White },
                { CasioButton.ThemeKey, Color.White },
                { CasioDateView.ThemeKey, Color.White },
                { CasioDigitalClockView.ThemeKey, Color.White },
                { CasioEntry.ThemeKey, Color.White },
                { CasioHomeStatusGraphView.ThemeKey_Label, Color.Black },

                // send button
                { COLOR_SEND_BUTTON, Color.White },

                // send button : disabled
                { COLOR_SEND_DISABLED, Color.White },

                // watch
                { COLOR_SEND_WATCH, Color.White },

                // group title text
                { COLOR_GROUP_TITLE, Color.FromRgb(204, 204, 204) },

                // cell text
                { COLOR_CELL_TEXT, Color.White },

                // cell sub text
                { COLOR_CELL_SUBTEXT, Color.FromRgb(123, 130, 143) },

                // cell blue text
                { COLOR_CELL_BLUETEXT, Color.FromRgb(52, 113, 234)},

                // cell fatal error text
                { COLOR_CELL_FATALTEXT, Color.FromRgb(52, 113, 234) },

                // description text
                { COLOR_DESCRIPTION_TEXT, Color.White },

                // header text
                { CasioNavigationBar.ThemeKey, Color.FromRgb(255, 255, 255) },

                // header indicator
                { CasioNavigationBar.ThemeIndicatorColor, Color.White },

                // search text
                { CasioSearchBar.ThemeKey, Color.White },

                // search icon
                { CasioSearchBar.ThemeIconSearchColorKey, Color.White },

                // search placeholder
                { CasioSearchBar.ThemePlaceholderColorKey, Color.FromRgba(255, 255, 255, 76) },

                // popup text
                { COLOR_POPUP, Color.White },


                // world : group title text
                { COLOR_WORLD_GROUP_TITLE, Color.White },

                // world : list text
                { COLOR_WORLD_CELL_TEXT, Color.White },

                // world : list cell sub text
                { COLOR_WORLD_CELL_SUBTEXT, Color.FromRgb(204, 204, 204) },

                // world : index text
                { COLOR_WORLD_LIST_INDEX, Color.White },

                // world : city text
                { COLOR_WORLD_AREA_TEXT, Color.White },

                // world : city sub  text
                { COLOR_WORLD_AREA_SUBTEXT, Color.FromRgb(153, 153, 153) },

                // world : WorldHome city select
                { COLOR_WORLD_HOME_UNSELECT, Color.FromRgb(65, 68, 83) },

                // world : WorldHome city select
                { COLOR_WORLD_HOME_SELECTED, Color.FromRgb(22, 74, 185) },

                // world : info timezone
                { COLOR_WORLD_HOME_TIMEZONE, Color.White },

                // world : info dst
                { COLOR_WORLD_HOME_DST, Color.White },

                // world : info summertime
                { COLOR_WORLD_HOME_SUMMERTIME, Color.FromRgb(204, 204, 204) },

                // world : loading city text
                { COLOR_WORLD_ALTER_TEXT, Color.FromRgba(204, 204, 204, 128) },

                // alarm list category text color
                { COLOR_GUIDE_CATE_ON, Color.White },
                { COLOR_GUIDE_CATE_OFF, Color.White },

                // guide pop text color
                { COLOR_GUIDE_POP_TEXT, Color.FromRgb(52, 113, 234) },

                // top→hands adjustment : Balloon
                { COLOR_GUIDE_BALLOON_TITLE, Color.White },
                { COLOR_GUIDE_BALLOON_TITLE_VOID, Color.FromRgb(52, 113, 234) },
                { COLOR_GUIDE_BALLOON_DETAIL, Color.White },
                { COLOR_GUIDE_BALLOON_DETAIL_VOID, Color.White },

                // Setting : unset button
                { COLOR_UNSET_BUTTON, Color.White },

                // Status : card text
                { COLOR_STATUS_CARD_TEXT, Color.Black },

                // Status : chevron button
                { COLOR_STATUS_CHEVRON_BUTTON, Color.FromRgb(227, 11, 32) },

                // Status : Hands Adjustment text
                { COLOR_STATUS_ADJUST_TEXT, Color.White },

                // Status : Update Software header text
                { COLOR_STATUS_UPDATE_LIST_HEADER, Color.White },

                // Utility : dualtimer chevron button
                { COLOR_UTILITY_CHEVRON_BUTTON, Color.FromRgb(52, 113, 234) },

                // World Mode
                { COLOR_WORLD_MAP_SELECTED_CITY, Color.White },
                { COLOR_WORLD_MAP_CITY, Color.White },
                { COLOR_WORLD_SENDING_TEXT, Color.White },

                // Stopwatch
                { COLOR_STOPWATCH_TEXT_ACTIVE, Color.White },
                { COLOR_STOPWATCH_TEXT_INACTIVE, Color.FromRgba(Color.White.R, Color.White.G, Color.White.B, 0.5)},
                { COLOR_STOPWATCH_TEXT_INVALID, Color.FromRgba(Color.White.R, Color.White.G, Color.White.B, 0.25)},
            };

            // Background table. "#3874E6" parses as 0x38, 0x74, 0xE6 = (56, 116, 230), the same
            // colour that CasioButton.ThemeKey, COLOR_SEND_WATCH and COLOR_UNSET_BUTTON get from
            // FromRgb. COLOR_WORLD_DST_BORDER repeats it in lower case, so these entries stay
            // equal only while edited together. With integer alphas out of 255,
            // COLOR_BACKGROUND_OVERLAY's 178 is about 0.70 opacity black, and COLOR_CELL's 230 is
            // about 0.90.
            mBackgroundColor = new Dictionary<string, Color>
            {
                { CasioLabel.ThemeKey, Color.Transparent },
                { CasioButton.ThemeKey, Color.FromRgb(56, 116, 230) },
                { CasioDateView.ThemeKey, Color.Transparent },
                { CasioDigitalClockView.ThemeKey, Color.Transparent },
                { CasioEntry.ThemeKey, Color.Transparent },

                // image button
                { CasioImageButton.ThemeKey, Color.Transparent },

                // common color for separator
                { CasioSeparator.ThemeKey, Color.FromRgb(70, 73, 84) },

                // color for unselect background
                { CasioSettingLineButton.ThemeKey, Color.FromRgba(30, 32, 38, 230) },

                // navigation button
                { CasioNavigationBarButton.ThemeKey, Color.Transparent },

                { CasioSwitch.ThemeKeyTrackOnKey, Color.FromRgb(56, 116, 230)},
                { CasioSwitch.ThemeKeyTrackOffKey, Color.Black},

                // graph
                { CasioGraphImage.ThemeKey, Color.FromRgba(86, 86, 86, 255) },
                { CasioGraphImage.ThemeKeyOffset, Color.FromRgb(32, 32, 32) },
                { CasioGraphView.ThemeKeyLine, Color.FromRgb(157, 157, 157) },
                { CasioGraphView.ThemeKeyCurrent, Color.FromRgb(227, 11, 32) },
                { CasioHomeStatusGraphView.ThemeKey_CurrentLine, Color.FromRgb(227, 11, 32) },

                // button color
                { COLOR_SEND_BUTTON, Color.FromHex("#3874E6")},

                // button color
                { COLOR_SEND_DISABLED, Color.FromHex("#112345")},

                // general settings view
                { COLOR_SETTING_LINE_BUTTONS, Color.Transparent},

                // send watch view
                { COLOR_SEND_WATCH, Color.FromRgb(56, 116, 230) },

                // cell normal color
                { COLOR_CELL, Color.FromRgba(30, 32, 38, 230) },

                // background overlay color
                { COLOR_BACKGROUND_OVERLAY, Color.FromRgba(0, 0, 0, 178) },

                // navigation bar / footer
                { CasioNavigationBar.ThemeKey, Color.Transparent },


                // navigation bar / footer separator
                { COLOR_NAVIGATIONBAR_SEPARATOR, Color.FromRgb(70, 73, 84) },

                // search bar padding
                { CasioSearchBar.ThemeKey, Color.FromRgb(56, 59, 64) },

                // alarm list category on color
                { COLOR_GUIDE_CATE_ON, Color.FromRgba(52, 113, 234, 255) },

                // alarm list category off color
                { COLOR_GUIDE_CATE_OFF, Color.FromRgba(30, 32, 38, 230)},

                // guide pop background color
                { COLOR_GUIDE_POP_BACKGROUND, Color.FromRgba(103, 110, 117, 51) },

                // popup background
                { COLOR_POPUP, Color.FromRgb(51, 51, 51) },

                // popup cell
                { COLOR_POPUP_BASE, Color.Transparent},

                // Entry Bar background
                { COLOR_BACKGROUND_ENTRY, Color.FromRgb(68, 68, 68) },

                // world : group title background
                { COLOR_WORLD_GROUP_TITLE, Color.FromRgb(82, 87, 95) },

                // world : city background
                { COLOR_WORLD_AREA_BACKGROUND, Color.FromRgb(30, 32, 38) },

                // world : city border
                { COLOR_WORLD_AREA_BORDER, Color.Black },

                // world : info background
                { COLOR_WORLD_INFO_BACKGROUND, Color.Transparent },

                // world : info dst
                { COLOR_WORLD_HOME_DST, Color.FromRgb(51, 116, 230) },

                // world : dst border
                { COLOR_WORLD_DST_BORDER, Color.FromHex("#3874e6")},

                // unset button color
                { COLOR_UNSET_BUTTON, Color.FromRgb(56, 116, 230) },

                // slider color design
                { COLOR_SLIDER_THUMB, Color.White },
                { COLOR_SLIDER_MIN_TRACK, Color.FromRgb(52, 113, 234) },
                { COLOR_SLIDER_MAX_TRACK, Color.FromRgb(204, 204, 204) },

                // world map background
                { COLOR_WORLD_MAP_BACKGROUND, Color.Black },
                { COLOR_WORLD_MAP_DOT_SEA, Color.Black },
                { COLOR_WORLD_MAP_DOT_CITY, Color.White },
                { COLOR_WORLD_MAP_SELECTED_CITY_BASE, Color.Transparent},
                { COLOR_WORLD_MAP_CITY_BASE, Color.Transparent},
                { COLOR_WORLD_LOADING_COVER, Color.Black },

                // Status : page tab
                { COLOR_STATUS_PAGE_TAB_ACTIVE, Color.FromRgb(227, 11, 32) },
                { COLOR_STATUS_PAGE_TAB_INACTIVE, Color.FromRgb(32, 32, 32) },

                // Status : hands adjustment background
                { COLOR_STATUS_ADJUST_UNDER, Color.FromRgb(32, 32, 32) },

                // Status : hands adjustment separator
                { COLOR_STATUS_ADJUST_SEPARATOR, Color.FromRgb(89, 84, 79) },

                // Status : charge Process background
                { COLOR_STATUS_CHARGE_UNDER, Color.FromRgb(32, 32, 32) },

                // Status : update firmware
                { COLOR_STATUS_UPDATE_SEPARATOR, Color.FromRgb(68, 68, 68) },
                { COLOR_STATUS_UPDATE_LIST_HEADER, Color.FromRgb(51, 51, 51) },

                // Utility : Alarm color design
                { COLOR_UTILITY_ALARM_TAB_SELECT_BORDER, Color.FromRgb(52, 113, 234) },
                { COLOR_UTILITY_ALARM_TAB_UNSELECT_BORDER, Color.FromRgb(70, 73, 84) },
                { COLOR_UTILITY_ALARM_TAB_SELECT_FACE, Color.Transparent },
                { COLOR_UTILITY_ALARM_TAB_FACE, Color.FromRgba(30, 32, 38, 229) },
                { COLOR_UTILITY_ALARM_NAME, Color.FromRgb(55, 58, 63) },

                // Utility : stopwatch color design
                { COLOR_STOPWATCH_PAGE_TAB_ACTIVE, Color.FromRgb(52, 113, 234) },
                { COLOR_STOPWATCH_PAGE_TAB_INACTIVE, Color.FromRgb(30, 32, 38) },
                { COLOR_STOPWATCH_TIME_ENTRY, Color.FromRgb(55, 58, 63)},

                // privacy notice color design
                { COLOR_PRIVACY_NOTICE_BASE_BORDER, Color.FromHex("464954") }
            };

            // Each value is a CasioLabel font constant. FONT_CITY_VIEW, FONT_CITY_VIEW_SUMMERTIME,
            // FONT_WORLD_HOME_SUMMERTIME, FONT_ALPHA_MEDIUM and FONT_WORLD_SENDING_CITY_NAME all
            // map to the medium weight.
            mDesignFont = new Dictionary<string, string>
            {
                { FONT_HIRA_W6, CasioLabel.HIRA_KAKU_PRO_N_W6 },

                { FONT_CO2_REGULAR, CasioLabel.CO2_REGULAR },

                { FONT_ALPHA_REGULAR, CasioLabel.HELVETICA_NEUE_REGULAR },
                { FONT_ALPHA_MEDIUM, CasioLabel.HELVETICA_NEUE_MEDIUM },
                { FONT_ALPHA_LIGHT, CasioLabel.HELVETICA_NEUE_LIGHT },

                { FONT_WORLD_CITY_NAME, CasioLabel.HELVETICA_NEUE_REGULAR },

                { FONT_CITY_VIEW, CasioLabel.HELVETICA_NEUE_MEDIUM },
                { FONT_CITY_VIEW_UTC, CasioLabel.HELVETICA_NEUE_REGULAR },
                { FONT_CITY_VIEW_SUMMERTIME, CasioLabel.HELVETICA_NEUE_MEDIUM },
                { FONT_WORLD_HOME_SUMMERTIME, CasioLabel.HELVETICA_NEUE_MEDIUM },

                { FONT_WORLD_SENDING_DATE, CasioLabel.HELVETICA_NEUE_REGULAR },
                { FONT_WORLD_SENDING_TIME, CasioLabel.HELVETICA_NEUE_REGULAR },
                { FONT_WORLD_SENDING_CITY_NAME, CasioLabel.HELVETICA_NEUE_MEDIUM },
            };

            // Null values are stored for CasioNavigationBar.ThemeRightImageKey, both city name
            // bases, the world info top bar and the navigation bar background. Those keys
            // therefore return null rather than throw. IMAGE_WATCH_ANOTHER_WATCH and
            // IMAGE_BARBUTTON_EXCHANGE map to the same name, cmn_barbutton_exchange.
            mImageString = new Dictionary<string, string>
            {
                { CasioNavigationBar.ThemeLeftImageKey, "cmn_barbutton_back" },
                { CasioNavigationBar.ThemeRightImageKey, null },
                { CasioDemoEscapeButton.ThemeKey, "cmn_icon_close_demo" },

                // send watch icon
                { IMAGE_SEND_WATCH_ANALOG, "cmn_button_icon_send_watch" },
                { IMAGE_ANOTHER_EDIFICE_MODEL, "cmn_icon_cwp" },
                { IMAGE_ADJUST_GUIDE, "qx_sb1_zure_line" },
                { IMAGE_DST, "cmn_icon_dst" },
                { IMAGE_WORLD_HOME_DST, "cmn_selectbox_icon" },

                // General settings
                { IMAGE_SETTING_INDICATOR, "cmn_cell_disclosure_indicator" },
                { IMAGE_SETTING_INDICATOR_WHITE, "cmn_cell_disclosure_indicator_white" },

                // cell check
                { IMAGE_CELL_CHECK, "cmn_cell_check" },

                // Sound icon
                { IMAGE_SOUND_OFF, "cmn_cell_icon_sound_off" },
                { IMAGE_SOUND_MAX, "cmn_cell_icon_sound" },

                // Setting
                { IMAGE_WATCH_ANOTHER_WATCH, "cmn_barbutton_exchange"},

                // header button
                { IMAGE_BARBUTTON_LIST, "cmn_barbutton_list" },
                { IMAGE_BARBUTTON_SETTING, "cmn_barbutton_setting" },
                { IMAGE_BARBUTTON_EXCHANGE, "cmn_barbutton_exchange" },

                // close button
                { IMAGE_BARBUTTON_CLOSE, "cmn_btn_close"},

                // battery indicator icon
                { IMAGE_BATTERY_UNKNOWN, "cmn_icon_battery_0" },
                { IMAGE_BATTERY_LEVEL1, "cmn_icon_battery_6" },
                { IMAGE_BATTERY_LEVEL2, "cmn_icon_battery_5" },
                { IMAGE_BATTERY_LEVEL3, "cmn_icon_battery_4" },
                { IMAGE_BATTERY_LEVEL4, "cmn_icon_battery_3" },
                { IMAGE_BATTERY_LEVEL5, "cmn_icon_battery_2" },
                { IMAGE_BATTERY_LEVEL5_CHARGETRY, "cmn_icon_battery_2" },
                { IMAGE_BATTERY_LEVEL5_CHARGENOW, "cmn_icon_battery_1" },

                // Search Icon
                { CasioSearchBar.ThemeCancelButtonImageKey, "cmn_icon_close_search" },

                //world icon
                { IMAGE_DISCONNECT, "cmn_figure_disconnect" },
                { IMAGE_WORLD_MARKER, "cmn_figure_map_mark" },
                { IMAGE_WORLD_SELECT_BASE, "cmn_figure_map_select" },
                { IMAGE_WORLD_LOADING_DIAL, "cmn_figure_loading_connect" },
                { IMAGE_WORLD_CITY_NAME_BASE_RIGHT, null },
                { IMAGE_WORLD_CITY_NAME_BASE_LEFT, null },

                // World favorite highlight icon
                { IMAGE_WORLD_FAVORITE, "cmn_icon_cell_favorite" },
                { IMAGE_WORLD_FAVORITE_SELECTED, "cmn_icon_cell_favorite_selected" },

                // World info page top bar
                { IMAGE_WORLD_INFO_TOP_BAR, null },

                // World alter background
                { IMAGE_WORLD_ALTER_BACKGROUND, "cmn_edifice_nomap_bg" },

                // World navigation top bar
                { IMAGE_NAVIGATION_BAR_BG, null },

                // Status graph point
                { IMAGE_STATUS_GRAPH_POINT, "cmn_graph_point_red" },

                // switch control image
                { IMAGE_SWITCH_TRACK, "qx_r500_switch_compat" },
                { IMAGE_SWITCH_THUMB, "cmn_btn_swich" },
            };

            // AppResources.cancel is read once here. This instance keeps that string even if the
            // resource culture changes later; only a new AppTheme picks up the change.
            mText = new Dictionary<string, string>
            {
                { CasioDemoEscapeButton.ThemeKey, "解除" },
                { CasioNavigationBar.ThemeCancelTextKey, AppResources.cancel }
            };

            // BaseThemeColor.BLACK is the only scheme set, and only for list views.
            mBaseThemeColor = new Dictionary<string, BaseThemeColor>
            {
                { CasioListView.ThemeKey, BaseThemeColor.BLACK },
            };

            // Integer literals such as 10 convert implicitly to double, so SIZE_WORLD_CITY_NAME is
            // stored as 10.0. The 0.5 alpha entry needs no conversion.
            mSize = new Dictionary<string, double>
            {
                //world : citybox
                { SIZE_WORLD_CITY_NAME, 10},

                // world map
                { SIZE_WORLD_SELECTED_CITY_NAME, 12},
                { SIZE_WORLD_LOADING_COVER_ALPHA, 0.5},

                // world sending
                { SIZE_WORLD_SENDING_TIME, 42},
                { SIZE_WORLD_SENDING_ALTER_CITY_NAME, 20},

                // world info
                { SIZE_WORLD_INFO_CITY_NAME, 20},
                { SIZE_WORLD_INFO_COUNTRY_NAME, 12},
                { SIZE_WORLD_INFO_DATE, 15},
                { SIZE_WORLD_INFO_TIMEZONE, 11},
                { SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK, 50},
                { SIZE_WORLD_INFO_DEFAULT_MODE_CLOCK_SECOND, 25},
                { SIZE_WORLD_INFO_SELECTED_MODE_CLOCK, 50},
                { SIZE_WORLD_INFO_SELECTED_MODE_CLOCK_SECOND, 25 },
            };
        }

        /// <summary>
        /// Dictionary indexer lookup with no default. A key absent from mTextColor throws
        /// KeyNotFoundException, and a null key throws ArgumentNullException.
        /// </summary>
        public override Color GetTextColor(string aThemeKey)
        {
            return mTextColor[aThemeKey];
        }

        /// <summary>
        /// Same lookup against mBackgroundColor. Map, tab and border keys exist only here, so
        /// passing them to GetTextColor throws even though this call succeeds.
        /// </summary>
        public override Color GetBackgroundColor(string aThemeKey)
        {
            return mBackgroundColor[aThemeKey];
        }

        /// <summary>
        /// Returns the font name string for the key. Keys absent from mDesignFont, including any
        /// colour or image key, throw KeyNotFoundException.
        /// </summary>
        public override string GetDesignFont(string aThemeKey)
        {
            return mDesignFont[aThemeKey];
        }

        /// <summary>
        /// Three results are possible: a name, null for the five null entries, or
        /// KeyNotFoundException for a key not in mImageString. Callers must handle the null case
        /// separately from the missing case.
        /// </summary>
        public override string GetImageString(string aThemeKey)
        {
            return mImageString[aThemeKey];
        }

        /// <summary>
        /// Only CasioDemoEscapeButton.ThemeKey and CasioNavigationBar.ThemeCancelTextKey resolve.
        /// Any other key throws, as there is no fallback text.
        /// </summary>
        public override string GetText(string aThemeKey)
        {
            return mText[aThemeKey];
        }

        /// <summary>
        /// Succeeds only for CasioListView.ThemeKey and returns BaseThemeColor.BLACK. Every other
        /// key throws KeyNotFoundException.
        /// </summary>
        public override BaseThemeColor GetBaseThemeColor(string aThemeKey)
        {
            return mBaseThemeColor[aThemeKey];
        }

        /// <summary>
        /// Returns the stored double. SIZE_WORLD_LOADING_COVER_ALPHA yields 0.5 and
        /// SIZE_WORLD_SENDING_TIME yields 42.0. A key without an entry throws rather than returning
        /// 0.
        /// </summary>
        public override double GetSize(string aThemeKey)
        {
            return mSize[aThemeKey];
        }

    }

}
