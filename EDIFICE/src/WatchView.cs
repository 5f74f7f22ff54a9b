/*
 * Draws a watch as stacked images in an AbsoluteLayout and switches them between display modes.
 * Create picks the model subclass, whose construction sizes the layout to the body, reads the
 * culture's clock style and calls InitWatchModelResources, which fills the image-name table that
 * every part's image is looked up in. The CreateParts family builds a CasioImage per WParts,
 * places it relative to the body centre and registers it in the per-mode part lists, digit arrays
 * and summer-time marks. ChangePartsVisibleProperty, FadeWatchMode, AdjustHand and the
 * alternative-image methods later read those tables. The flash layer copies only hands already in
 * the hand maps, so it is added last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CASIO_Lib;
using CASIO_UI_Kit;
using Xamarin.Forms;

namespace EDIFICE
{
    /// <summary>
    /// The animated picture of a watch: a body image with the face, windows, LCD digits and hands
    /// laid over it, one CasioImage per part. A view is built for one WatchMode (the home menu,
    /// hand adjustment, the guides, the Bluetooth guidance) and then shows one display mode of
    /// it at a time: the parts registered for a display mode (mModeChangeListMap) are shown and
    /// the others hidden, the hands of the display mode (mModeChangeHandSetMap) are turned to the
    /// time, and its LCD digits (mModeChangeDigitArrayMap) show the time as images.
    /// Parts are placed relative to the centre of the body by their WParts offsets.
    /// </summary>
    public abstract class WatchView : AbsoluteLayout, ICasioWatchView
    {
        #region Nested types

        /// <summary>
        /// AdjustHand is 0: the hand adjustment page starts in it and tests its display mode
        /// against 0.
        /// </summary>
        public enum WatchMode
        {
            AdjustHand,
            /// <summary>
            /// Default also serves as the fallback key of the per-mode part tables (see PartOf). As
            /// a fade source it means there are no parts to fade out. mWatchModeFrom and
            /// mWatchModeTo start at it.
            /// </summary>
            Default,
            CasioMenu,
            CasioMenu_GuideTop,
            CasioMenu_StopWatchTop,
            CasioMenu_WorldTimeTop,
            CasioMenu_UtilityTop,
            AdjustHand_Select,
            AdjustHand_Execute_Hand1_2,
            AdjustHand_Execute_Hand1_2_6,
            AdjustHand_Execute_Hand3,
            AdjustHand_Execute_Hand3_4_5,
            AdjustHand_Execute_Hand4,
            AdjustHand_Execute_Hand7,
            AdjustHand_Execute_Hand8,
            AdjustHand_Execute_Hand9,
            GuideCategory,
            GuideCate_WatchMode,
            GuideCate_StopWatch,
            GuideCate_DataRecall1,
            GuideCate_DataRecall2,
            GuideCate_Timer,
            GuideCate_Alarm,
            GuideCate_WorldTime,
            GuideDetail_Connect,
            GuideDetail_ConfirmStopReset,
            GuideDetail_ScheduleTimer,
            GuideDetail_TargetTime,
            GuideDetail_TimeRecept,
            BtOnGuidance
        }

        /// <summary>
        /// The image resources of the parts; each model maps them to its own images.
        /// </summary>
        public enum PartsId
        {
            /// <summary>
            /// An id is only a key: GetImageSource looks its file name up in mPartsResources, and
            /// an id with no entry gives a null image source, so that part shows nothing.
            /// </summary>
            L0_w_blank,
            L1_w_bg,
            L1_w_guide_base,
            L2_w_base,
            L3_w_datewheel,
            L3_w_datewheel_blue,
            L3_w_datewheel_white,
            L3_w_lcd_base,
            L3_w_lcd_base_blue,
            L4_w_mojiban,
            L4_w_mojiban_black,
            L4_w_tokiji,
            L4_w_tokiji_white,
            L5_w_base_lcd0,
            L5_w_base_lcd0_blue,
            L5_w_base_lcd9,
            L5_w_base_lcd9_blue,
            L5_w_base_mode,
            L5_w_base_mode_blue,
            L5_w_tokiji,
            L5_w_tokiji_white,
            L5_w_tokiji_white2,
            L6_w_base_24,
            L6_w_base_24_white,
            L6_w_guide_alarm,
            L6_w_guide_alarm_blue,
            L6_w_guide_ble,
            L6_w_guide_ble_blue,
            L6_w_guide_r,
            L6_w_guide_r_blue,
            L6_w_guide_timer,
            L6_w_guide_timer_blue,
            L6_w_guide_wt,
            L6_w_guide_wt_blue,
            L6_w_hand_mode,
            L6_w_hand_mode_blue,
            L6_w_hand_mode_white,
            L7_w_base_wt,
            L7_w_base_wt_blue,
            L7_w_base_wt_white,
            L7_w_lcd_alarm,
            L7_w_lcd_alarm_blue,
            L7_w_lcd_colon,
            L7_w_lcd_colon_blue,
            L7_w_lcd_dot,
            L7_w_lcd_dot_blue,
            L7_w_lcd_dst,
            L7_w_lcd_dst_blue,
            L7_w_lcd_hnd,
            L7_w_lcd_hnd_blue,
            L7_w_lcd_lt,
            L7_w_lcd_lt_blue,
            L7_w_lcd_p,
            L7_w_lcd_p_blue,
            L7_w_lcd_rec,
            L7_w_lcd_rec_blue,
            L7_w_lcd_sig,
            L7_w_lcd_sig_blue,
            L8_w_base_lcd,
            L8_w_base_lcd_blue,
            L8_w_base_lcd_left,
            L8_w_base_lcd_left_blue,
            L8_w_base_lcd_left_white,
            L8_w_base_mode,
            L8_w_base_mode_blue,
            L8_w_base_mode_white,
            L8_w_friday,
            L8_w_friday_blue,
            L8_w_monday,
            L8_w_monday_blue,
            L8_w_num_00,
            L8_w_num_00_blue,
            L8_w_num_01,
            L8_w_num_01_blue,
            L8_w_num_02,
            L8_w_num_02_blue,
            L8_w_num_03,
            L8_w_num_03_blue,
            L8_w_num_04,
            L8_w_num_04_blue,
            L8_w_num_05,
            L8_w_num_05_blue,
            L8_w_num_06,
            L8_w_num_06_blue,
            L8_w_num_07,
            L8_w_num_07_blue,
            L8_w_num_08,
            L8_w_num_08_blue,
            L8_w_num_09,
            L8_w_num_09_blue,
            L8_w_saturday,
            L8_w_saturday_blue,
            L8_w_sunday,
            L8_w_sunday_blue,
            L8_w_thursday,
            L8_w_thursday_blue,
            L8_w_tuesday,
            L8_w_tuesday_blue,
            L8_w_wednesday,
            L8_w_wednesday_blue,
            L8_w_wt_00_blue,
            L8_w_wt_01_blue,
            L8_w_wt_02_blue,
            L8_w_wt_03_blue,
            L8_w_wt_04_blue,
            L8_w_wt_05_blue,
            L8_w_wt_06_blue,
            L8_w_wt_07_blue,
            L8_w_wt_08_blue,
            L8_w_wt_09_blue,
            L8_w_wt_colon_blue,
            L9_w_base_lcd_right,
            L9_w_base_lcd_right_blue,
            L9_w_base_lcd_right_white,
            L9_w_base_wt,
            L9_w_base_wt_blue,
            L9_w_base_wt_white,
            L9_w_guide_bl_blue,
            L9_w_guide_bl_white,
            L9_w_guide_r_blue,
            L9_w_guide_r_white,
            L9_w_hand_main_h,
            L9_w_hand_main_h_blue,
            L9_w_hand_main_h_white,
            L10_w_base_24,
            L10_w_base_24_white,
            L10_w_base_mode,
            L10_w_base_mode_blue,
            L10_w_base_mode_white,
            L10_w_hand_24,
            L10_w_hand_24_blue,
            L10_w_hand_24_white,
            L10_w_hand_main_m,
            L10_w_hand_main_m_blue,
            L10_w_hand_main_m_white,
            L10_w_hand_mode,
            L10_w_hand_mode_blue,
            L10_w_hand_mode_white,
            L11_w_hand_ap,
            L11_w_hand_ap_blue,
            L11_w_hand_ap_white,
            L11_w_hand_main_h,
            L11_w_hand_main_h_blue,
            L11_w_hand_main_h_white,
            L11_w_hand_main_s,
            L11_w_hand_main_s_blue,
            L11_w_hand_main_s_white,
            L11_w_hand_mode,
            L11_w_hand_mode_blue,
            L11_w_hand_mode_white,
            L11_w_tokiji,
            L11_w_tokiji_white,
            L11_w_tokiji_white2,
            L12_w_guide_btnsr,
            L12_w_hand_ap,
            L12_w_hand_ap_blue,
            L12_w_hand_ap_white,
            L12_w_hand_main_m,
            L12_w_hand_main_m_blue,
            L12_w_hand_main_m_white,
            L12_w_hand_mode,
            L12_w_hand_mode_blue,
            L12_w_hand_mode_white,
            L13_w_guide_btns4,
            L13_w_hand_main_s,
            L13_w_hand_main_s_blue,
            L13_w_hand_main_s_white,
            L13_w_hand_wt_h,
            L13_w_hand_wt_h_blue,
            L13_w_hand_wt_h_white,
            L14_w_guide_btns3,
            L14_w_guide_btnsr,
            L14_w_hand_wt_m,
            L14_w_hand_wt_m_blue,
            L14_w_hand_wt_m_white,
            L15_w_guide_btns2,
            L15_w_guide_btns4,
            L15_w_hand_24,
            L15_w_hand_24_blue,
            L15_w_hand_24_white,
            L16_w_guide_btns1,
            L16_w_guide_btns3,
            L16_w_hand_main_h,
            L16_w_hand_main_h_blue,
            L16_w_hand_main_h_white,
            L17_w_guide_btns2,
            L17_w_hand_main_m,
            L17_w_hand_main_m_blue,
            L17_w_hand_main_m_white,
            L18_w_guide_btns1,
            L18_w_hand_main_s,
            L18_w_hand_main_s_blue,
            L18_w_hand_main_s_white,
            L19_w_guide_btns4,
            L19_w_guide_btnsr,
            L20_w_guide_btns1,
            L21_w_guide_btns2,
            L22_w_guide_btns3,
            L30_w_guide_alarm,
            L30_w_guide_connect,
            L30_w_guide_datarecall1,
            L30_w_guide_datarecall2,
            L30_w_guide_setting,
            L30_w_guide_stopwatch,
            L30_w_guide_timer,
            L30_w_guide_timeset,
            L30_w_guide_watchmode,
            L30_w_guide_worldtime,
            L31_w_friday,
            L31_w_friday_blue,
            L31_w_lcd_airplane,
            L31_w_lcd_airplane_blue,
            L31_w_lcd_airplane_white,
            L31_w_lcd_alm,
            L31_w_lcd_alm_blue,
            L31_w_lcd_alm_sig,
            L31_w_lcd_alm_sig_blue,
            L31_w_lcd_alm_white,
            L31_w_lcd_ble,
            L31_w_lcd_ble_blue,
            L31_w_lcd_ble_white,
            L31_w_lcd_colon,
            L31_w_lcd_colon_blue,
            L31_w_lcd_colon_white,
            L31_w_lcd_dot,
            L31_w_lcd_dot_blue,
            L31_w_lcd_dot_white,
            L31_w_lcd_dst,
            L31_w_lcd_dst_blue,
            L31_w_lcd_dst_white,
            L31_w_lcd_hnd,
            L31_w_lcd_hnd_blue,
            L31_w_lcd_hnd_white,
            L31_w_lcd_lt,
            L31_w_lcd_lt_blue,
            L31_w_lcd_lt_white,
            L31_w_lcd_p,
            L31_w_lcd_p_blue,
            L31_w_lcd_p_white,
            L31_w_lcd_sig,
            L31_w_lcd_sig_blue,
            L31_w_lcd_sig_white,
            L31_w_monday,
            L31_w_monday_blue,
            L31_w_num_00,
            L31_w_num_00_blue,
            L31_w_num_00_left,
            L31_w_num_00_left_blue,
            L31_w_num_00_left_white,
            L31_w_num_00_right,
            L31_w_num_00_right_blue,
            L31_w_num_01,
            L31_w_num_01_blue,
            L31_w_num_01_left,
            L31_w_num_01_left_blue,
            L31_w_num_01_left_white,
            L31_w_num_01_right,
            L31_w_num_01_right_blue,
            L31_w_num_02,
            L31_w_num_02_blue,
            L31_w_num_02_left,
            L31_w_num_02_left_blue,
            L31_w_num_02_left_white,
            L31_w_num_02_right,
            L31_w_num_02_right_blue,
            L31_w_num_03,
            L31_w_num_03_blue,
            L31_w_num_03_left,
            L31_w_num_03_left_blue,
            L31_w_num_03_left_white,
            L31_w_num_03_right,
            L31_w_num_03_right_blue,
            L31_w_num_04,
            L31_w_num_04_blue,
            L31_w_num_04_left,
            L31_w_num_04_left_blue,
            L31_w_num_04_left_white,
            L31_w_num_04_right,
            L31_w_num_04_right_blue,
            L31_w_num_05,
            L31_w_num_05_blue,
            L31_w_num_05_left,
            L31_w_num_05_left_blue,
            L31_w_num_05_left_white,
            L31_w_num_05_right,
            L31_w_num_05_right_blue,
            L31_w_num_06,
            L31_w_num_06_blue,
            L31_w_num_06_left,
            L31_w_num_06_left_blue,
            L31_w_num_06_left_white,
            L31_w_num_06_right,
            L31_w_num_06_right_blue,
            L31_w_num_07,
            L31_w_num_07_blue,
            L31_w_num_07_left,
            L31_w_num_07_left_blue,
            L31_w_num_07_left_white,
            L31_w_num_07_right,
            L31_w_num_07_right_blue,
            L31_w_num_08,
            L31_w_num_08_blue,
            L31_w_num_08_left,
            L31_w_num_08_left_blue,
            L31_w_num_08_left_white,
            L31_w_num_08_right,
            L31_w_num_08_right_blue,
            L31_w_num_09,
            L31_w_num_09_blue,
            L31_w_num_09_left,
            L31_w_num_09_left_blue,
            L31_w_num_09_left_white,
            L31_w_num_09_right,
            L31_w_num_09_right_blue,
            L31_w_saturday,
            L31_w_saturday_blue,
            L31_w_sec_00,
            L31_w_sec_00_blue,
            L31_w_sec_01,
            L31_w_sec_01_blue,
            L31_w_sec_02,
            L31_w_sec_02_blue,
            L31_w_sec_03,
            L31_w_sec_03_blue,
            L31_w_sec_04,
            L31_w_sec_04_blue,
            L31_w_sec_05,
            L31_w_sec_05_blue,
            L31_w_sec_06,
            L31_w_sec_06_blue,
            L31_w_sec_07,
            L31_w_sec_07_blue,
            L31_w_sec_08,
            L31_w_sec_08_blue,
            L31_w_sec_09,
            L31_w_sec_09_blue,
            L31_w_sunday,
            L31_w_sunday_blue,
            L31_w_thursday,
            L31_w_thursday_blue,
            L31_w_tuesday,
            L31_w_tuesday_blue,
            L31_w_wednesday,
            L31_w_wednesday_blue
        }

        /// <summary>
        /// Part categories. The models' IsDigitalDigit test ranges of this order: FaceWeek..TimeDST,
        /// TimeS..DateM1 and FaceSecond..DateDot hold the LCD digit categories; QXMD1's TimeP..FaceWeek
        /// cannot hold FaceTime and FaceDate as well, since FaceWeek..TimeDST must hold them.
        /// </summary>
        public enum PartsCate
        {
            /// <summary>
            /// Because models test ranges of this order, inserting or moving a member shifts what
            /// those ranges hold.
            /// </summary>
            Outer,
            WatchOutSide,
            FaceBaseLayer,
            Face,
            TokijiLayer,
            FunctionWindow,
            WorldTimeWindow,
            HomeTime24hWindow,
            LCDWindow,
            LCDWindow0,
            LCDWindow9,
            LCDWindowLeft,
            LCDWindowRight,
            LCDDisplay,
            LCDBluetooth,
            TimeColon,
            TimeP,
            TimeS,
            FaceWeek,
            FaceSecond,
            FaceTime,
            FaceDate,
            DateDot,
            DateM1,
            TimeDST,
            FunctionHand,
            HomeTime24hHand,
            HomeTimeHands,
            WorldTime24hHand,
            WorldTimeHands,
            GuideButton
        }

        /// <summary>
        /// One part of the watch picture: its image, size, opacity and offset from the centre of
        /// the body. AltImages are the images the part can switch to (digits, marks), DigitPos its
        /// slot in the digit array of a display mode. A size of -1 is the image's own size.
        /// </summary>
        public class WParts
        {
            protected double mSize;
            protected PartsCate mPartsCategory;

            /// <summary>
            /// Only the category is fixed at construction; every other property is settable and
            /// starts at the default shown below.
            /// </summary>
            public WParts(PartsCate aPartCategory)
            {
                mPartsCategory = aPartCategory;
            }

            public PartsId ResId { get; set; }
            /// <summary>
            /// A negative Width or Height makes AddChildrenRelativeWatchBody lay that side out at
            /// AbsoluteLayout.AutoSize and skip the centring shift, so the offset then places the
            /// part's left or top edge.
            /// </summary>
            public double Width { get; set; } = -1;
            public double Height { get; set; } = -1;
            /// <summary>
            /// Used as the starting opacity of the image and, in ChangePartsVisibleProperty,
            /// multiplied by the mode's opacity. FadeWatchMode writes its progress directly and
            /// ignores this value.
            /// </summary>
            public double Opacity { get; set; } = 1.0;
            public double OffsetX { get; set; }
            public double OffsetY { get; set; }
            /// <summary>
            /// SetAlternativeImage ignores an index outside this array, so a short or null array
            /// just leaves the view on its current image.
            /// </summary>
            public PartsId[] AltImages { get; set; }
            /// <summary>
            /// -1 marks a part that is not a digit. AppendModeChangeDigitList registers a part only
            /// when this lies in 0..DigitalArraySize-1 and AltImages is set.
            /// </summary>
            public int DigitPos { get; set; } = -1;

            /// <summary>
            /// The offset places this edge of the part instead of its centre.
            /// </summary>
            public bool IsTopOrigin { get; set; }
            /// <summary>
            /// When both IsTopOrigin and IsBottomOrigin are set the top one wins, and IsLeftOrigin
            /// likewise wins over IsRightOrigin. The flags have no effect on a side whose size is
            /// negative.
            /// </summary>
            public bool IsBottomOrigin { get; set; }
            public bool IsLeftOrigin { get; set; }
            public bool IsRightOrigin { get; set; }

            /// <summary>
            /// The base part has none of these roles; subclasses override the flags to claim one.
            /// </summary>
            internal virtual bool IsFlashHands => false;
            internal virtual bool IsDigitalDigit => false;
            /// <summary>
            /// A part returning true is stored as its display mode's summer-time mark, but only if
            /// the model has created mModeDSTMarkMap.
            /// </summary>
            internal virtual bool IsDSTPart => false;
        }

        /// <summary>
        /// Pairs a part description with the image built from it. The mode lists, digit arrays and
        /// summer-time marks all hold these, and FadeWatchMode matches parts across modes through
        /// Part.
        /// </summary>
        public class PartAndView
        {
            public PartAndView(WParts aPart, CasioImage aView)
            {
                Part = aPart;
                View = aView;
            }

            public WParts Part { get; }
            public CasioImage View { get; }
        }

        #endregion

        /// <summary>
        /// Image name of each part, filled by InitWatchModelResources.
        /// </summary>
        protected readonly Dictionary<PartsId, string> mPartsResources = new Dictionary<PartsId, string>();
        /// <summary>
        /// Hands of each display mode by hand type. GetHandMap returns null for a mode with no
        /// entry, and AdjustHand, Prepare4Transition and FlashHands then do nothing.
        /// </summary>
        protected readonly Dictionary<WatchMode, Dictionary<HandType, CasioImage>> mModeChangeHandSetMap = new Dictionary<WatchMode, Dictionary<HandType, CasioImage>>();
        /// <summary>
        /// Filled by CreatePartsAndSetModChgLst. A part in it is hidden whenever
        /// ChangePartsVisibleProperty shows another mode. Parts made with plain CreateParts are not
        /// listed and stay visible in every mode.
        /// </summary>
        protected readonly Dictionary<WatchMode, List<PartAndView>> mModeChangeListMap = new Dictionary<WatchMode, List<PartAndView>>();
        /// <summary>
        /// Each array has DigitalArraySize slots. A slot no part claimed stays null, which
        /// SetAlternativeImage skips.
        /// </summary>
        protected readonly Dictionary<WatchMode, PartAndView[]> mModeChangeDigitArrayMap = new Dictionary<WatchMode, PartAndView[]>();
        /// <summary>
        /// Summer-time mark of each display mode, when the model keeps one (set by the model).
        /// </summary>
        protected Dictionary<WatchMode, PartAndView> mModeDSTMarkMap;

        /// <summary>
        /// The page variant given to the constructor. The display mode starts equal to it.
        /// </summary>
        protected WatchMode mCurrentWatchMode;
        protected WatchMode mCurrentWatchDisplayMode;
        /// <summary>
        /// Together with mWatchModeFrom, this records the pair of modes the fade cache below was
        /// built for. The cache maps WParts hash codes to their views and is rebuilt only when that
        /// pair changes.
        /// </summary>
        protected WatchMode mWatchModeFrom = WatchMode.Default;
        protected WatchMode mWatchModeTo = WatchMode.Default;
        protected Dictionary<int, CasioImage> mImageFrom;
        protected Dictionary<int, CasioImage> mImageTo;
        protected CasioImage mWatchBody;
        /// <summary>
        /// Both times start at the local clock reading at construction, until the times are set
        /// again.
        /// </summary>
        protected DateTime mHomeCityDateTime = DateTime.Now;
        protected DateTime mWorldCityDateTime = DateTime.Now;

        protected const string EmptyResourceName = "";

        private bool mIsConnected;
        /// <summary>
        /// Null until AddChildrenRelativeWatchBodyForFlashLayer runs, so FlashFace does nothing
        /// before that.
        /// </summary>
        private BoxView mFlashGlass;
        /// <summary>
        /// Holds the lit copy of each original hand view. Keying by view gives one copy even when
        /// several display modes share that view.
        /// </summary>
        private readonly Dictionary<CasioImage, CasioImage> mFlashHandCopies = new Dictionary<CasioImage, CasioImage>();

        /// <summary>
        /// The view for the model's page variant; other models get the QXMD1 picture.
        /// </summary>
        public static WatchView Create(WatchConstants.WatchModel aWatchModel, WatchMode aWatchMode)
        {
            // Models without a case of their own, including QXMD1, get the QXMD1 view.
            switch (aWatchModel)
            {
                case WatchConstants.WatchModel.QXMD5:
                    return new WatchViewQXMD5(aWatchMode);
                case WatchConstants.WatchModel.QXN900:
                    return new WatchViewQXN900(aWatchMode);
                case WatchConstants.WatchModel.QXR500:
                    return new WatchViewQXR500(aWatchMode);
                case WatchConstants.WatchModel.QXR510:
                    return new WatchViewQXR510(aWatchMode);
                case WatchConstants.WatchModel.QXR550:
                    return new WatchViewQXR550(aWatchMode);
                case WatchConstants.WatchModel.QXMD1:
                default:
                    return new WatchViewQXMD1(aWatchMode);
            }
        }

        /// <summary>
        /// InitWatchModelResources is a virtual call from this base constructor. The override runs
        /// after the subclass's field initialisers but before its constructor body, so it cannot
        /// rely on anything that body sets.
        /// </summary>
        protected WatchView(WatchMode aWatchMode)
        {
            mCurrentWatchMode = aWatchMode;
            mCurrentWatchDisplayMode = aWatchMode;
            // The layout takes the body's size, so the body-centred coordinates of
            // AddChildrenRelativeWatchBody fall inside it.
            WidthRequest = BODY_WIDTH;
            HeightRequest = BODY_HEIGHT;
            // The picture never takes touches; they pass through to what lies beneath.
            InputTransparent = true;
            // In .NET patterns "H" is the 24-hour hour and "h" the 12-hour one. For example,
            // "HH:mm" gives true and "h:mm tt" gives false.
            Is24HourClock = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("H");
            InitWatchModelResources();
        }

        internal abstract double BODY_WIDTH { get; }
        internal abstract double BODY_HEIGHT { get; }

        /// <summary>
        /// The body image (the watch case).
        /// </summary>
        internal CasioImage BodyImage => mWatchBody;

        /// <summary>
        /// The LCD shows the time in 24-hour form.
        /// </summary>
        internal bool Is24HourClock { get; set; }

        internal virtual bool IsConnected
        {
            get => mIsConnected;
            set => mIsConnected = value;
        }

        /// <summary>
        /// Number of slots of the digit array of a display mode.
        /// </summary>
        protected virtual int DigitalArraySize => 0;

        #region Model parts

        public abstract void Update(DateTime aHomeTime, DateTime aWorldTime);

        protected abstract void InitWatchModelResources();
        protected abstract void InitWatchParts(WatchMode aWatchMode);
        protected abstract void InitWatch(WatchMode aWatchMode);
        protected abstract void InitWatch_forCasioMenu();
        protected abstract void InitWatch_forAdjustHand();
        protected abstract void InitWatch_forGuideCategory();
        protected abstract void InitWatch_forBluetoothOn();

        /// <summary>
        /// The hand types AdjustHand accepts. HandTypes4Copy lists the angles Prepare4Transition
        /// carries across modes, FlashHandTypes lists the hands that get a lit copy, and
        /// FlashGlassSize is the diameter of the lit disc.
        /// </summary>
        protected abstract List<HandType> HandTypes();
        protected abstract List<HandType> HandTypes4Copy();
        protected abstract List<HandType> FlashHandTypes();
        protected abstract double FlashGlassSize();

        internal abstract void ChangeCasioMenuMode(WatchMode aWatchMode);
        internal abstract void ChangeAdjustHandMode(WatchMode aWatchMode);
        internal abstract void ChangeGuideCategory(WatchMode aWatchMode);
        internal abstract void AdjustWeek(double aValue);

        #endregion

        #region Hands and marks

        /// <summary>
        /// Turns one hand of the display mode shown to aValue degrees.
        /// </summary>
        internal virtual void AdjustHand(HandType aHandType, double aValue)
        {
            // A hand is turned only if the model lists its type in HandTypes. A hand type present
            // in the map but not listed is ignored.
            Dictionary<HandType, CasioImage> handSet = GetHandMap(mCurrentWatchDisplayMode);
            if (handSet != null && HandTypes().Contains(aHandType))
            {
                ChangeImageAngle(handSet, aHandType, aValue);
            }
        }

        /// <summary>
        /// These setters do nothing here; a model that shows cities or battery state overrides
        /// them.
        /// </summary>
        internal virtual void AdjustHomeCity(City aCity)
        {
        }

        internal virtual void AdjustWorldCity(City aCity)
        {
        }

        internal virtual void AdjustBatteryLevel(WatchConstants.BatteryLevel aBatteryLevel)
        {
        }

        /// <summary>
        /// These angle helpers return 0 here, which leaves a part unturned. A model with such a
        /// dial or wheel overrides them.
        /// </summary>
        internal virtual double GetFunctionAngle(int aUnit)
        {
            return 0;
        }

        internal virtual double GetDateWheelAngle(int aDay)
        {
            return 0;
        }

        internal virtual double GetCalendarAngle(DayOfWeek aDayOfWeek)
        {
            return 0;
        }

        protected Dictionary<HandType, CasioImage> GetHandMap(WatchMode aWatchMode)
        {
            // On a miss TryGetValue leaves handSet null, so callers must handle null.
            mModeChangeHandSetMap.TryGetValue(aWatchMode, out Dictionary<HandType, CasioImage> handSet);
            return handSet;
        }

        protected void ChangeImageAngle(Dictionary<HandType, CasioImage> aHandSet, HandType aHandType, double aAngle)
        {
            // A missing hand type or a null image is skipped. Rotation is in degrees.
            if (aHandSet != null && aHandSet.TryGetValue(aHandType, out CasioImage image) && image != null)
            {
                image.Rotation = aAngle;
            }
        }

        /// <summary>
        /// Opacity of the parts of a display mode when it is shown.
        /// </summary>
        protected double GetHandOpacity(WatchMode aWatchMode)
        {
            // The value does not depend on the mode, so ChangePartsVisibleProperty ends up with
            // each part's own Opacity.
            return 1.0;
        }

        /// <summary>
        /// Switches a mark between its two images (AltImages[0] off, AltImages[1] on).
        /// </summary>
        protected void ChangeAlternativeImage(PartAndView aPartAndView, bool aOn)
        {
            // For example, aOn true shows AltImages[1]; a mark with only one image stays
            // unchanged.
            SetAlternativeImage(aPartAndView, aOn ? 1 : 0);
        }

        protected void ChangeAlternativeImage(Dictionary<WatchMode, PartAndView> aMarks, bool aOn)
        {
            // mModeDSTMarkMap may never be created, so a null map is simply ignored.
            if (aMarks == null)
            {
                return;
            }
            // Every mode's mark is switched together, including those of modes not shown.
            foreach (PartAndView partAndView in aMarks.Values)
            {
                ChangeAlternativeImage(partAndView, aOn);
            }
        }

        /// <summary>
        /// Shows AltImages[aIndexes[i]] on aParts[i]; null parts are skipped.
        /// </summary>
        protected void ChangeAlternativeImage(PartAndView[] aParts, int[] aIndexes)
        {
            // Pairs beyond the shorter array are ignored. For example, 4 parts and 6 indexes
            // update only the first 4 parts.
            int count = Math.Min(aParts.Length, aIndexes.Length);
            for (int i = 0; i < count; i++)
            {
                SetAlternativeImage(aParts[i], aIndexes[i]);
            }
        }

        private void SetAlternativeImage(PartAndView aPartAndView, int aIndex)
        {
            // A null slot, a part without AltImages or an out-of-range index leaves the view as it
            // is.
            PartsId[] images = aPartAndView?.Part.AltImages;
            if (images == null || aIndex < 0 || aIndex >= images.Length)
            {
                return;
            }
            // GetImageSource gives null when the id has no file name, which blanks the view.
            aPartAndView.View.Source = GetImageSource(images[aIndex]);
        }

        /// <summary>
        /// Puts every digit of the display mode back on its first image.
        /// </summary>
        protected void InitDigitArrayIndex(WatchMode aWatchMode)
        {
            // A mode with no registered digits is left alone.
            if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out PartAndView[] digits))
            {
                foreach (PartAndView digit in digits)
                {
                    SetAlternativeImage(digit, 0);
                }
            }
        }

        #endregion

        #region Display modes

        /// <summary>
        /// Shows the parts of aWatchMode at its opacity and hides those of the other modes.
        /// </summary>
        protected virtual void ChangePartsVisibleProperty(WatchMode aWatchMode)
        {
            // Visits the parts of every registered mode, not just those of the old and new modes.
            // A part shown in one mode is hidden in all others.
            foreach (KeyValuePair<WatchMode, List<PartAndView>> entry in mModeChangeListMap)
            {
                double opacity = GetHandOpacity(entry.Key);
                foreach (PartAndView partAndView in entry.Value)
                {
                    partAndView.View.IsVisible = (entry.Key == aWatchMode);
                    if (entry.Key == aWatchMode)
                    {
                        // This resets the opacity a fade may have left. For example, a part with
                        // Opacity 0.5 and a mode opacity of 1.0 gets 0.5.
                        partAndView.View.Opacity = partAndView.Part.Opacity * opacity;
                    }
                }
            }
        }

        /// <summary>
        /// Same as ChangePartsVisibleProperty, leaving the opacities as they are.
        /// </summary>
        protected void ChangePartsVisiblePropertyWOOpacity(WatchMode aWatchMode)
        {
            foreach (KeyValuePair<WatchMode, List<PartAndView>> entry in mModeChangeListMap)
            {
                foreach (PartAndView partAndView in entry.Value)
                {
                    // Only visibility changes, so the opacities a fade left behind remain.
                    partAndView.View.IsVisible = (entry.Key == aWatchMode);
                }
            }
        }

        /// <summary>
        /// Gets aWatchMode ready to be faded in: its hands take the angles of the mode shown.
        /// </summary>
        internal virtual void Prepare4Transition(WatchMode aWatchMode)
        {
            // Copying the shown mode's hand angles keeps the target's hands from jumping when the
            // target fades in.
            Dictionary<HandType, CasioImage> from = GetHandMap(mCurrentWatchDisplayMode);
            Dictionary<HandType, CasioImage> to = GetHandMap(aWatchMode);
            if (from == null || to == null)
            {
                return;
            }
            // Only the types in HandTypes4Copy are copied. A type missing from either map is
            // skipped.
            foreach (HandType handType in HandTypes4Copy())
            {
                if (from.TryGetValue(handType, out CasioImage image) && image != null)
                {
                    ChangeImageAngle(to, handType, image.Rotation);
                }
            }
        }

        /// <summary>
        /// Cross-fades from the menu mode shown to aWatchMode as aProgress goes from 0 to 1.
        /// </summary>
        internal void FadeCasioMenuMode(WatchMode aWatchMode, double aProgress)
        {
            // The display mode is not changed here. Repeated calls toward the same target
            // therefore reuse the cached part sets and only update opacities.
            FadeWatchMode(mCurrentWatchDisplayMode, aWatchMode, aProgress);
        }

        /// <summary>
        /// Parts of the target mode that the source mode doesn't show fade in, parts only the
        /// source mode shows fade out; shared parts stay.
        /// </summary>
        protected virtual void FadeWatchMode(WatchMode aDisplayModeFrom, WatchMode aDisplayModeTo, double aProgress)
        {
            // Parts are matched by the hash code of their WParts. A part object registered under
            // both modes counts as shared and its opacity is left as it is.
            if (mWatchModeFrom != aDisplayModeFrom || mWatchModeTo != aDisplayModeTo || mImageFrom == null || mImageTo == null)
            {
                mWatchModeFrom = aDisplayModeFrom;
                mWatchModeTo = aDisplayModeTo;
                mImageFrom = new Dictionary<int, CasioImage>();
                mImageTo = new Dictionary<int, CasioImage>();
                // With Default as the source, mImageFrom stays empty, so nothing fades out and
                // every target part fades in.
                if (aDisplayModeFrom != WatchMode.Default && mModeChangeListMap.TryGetValue(aDisplayModeFrom, out List<PartAndView> listFrom))
                {
                    foreach (PartAndView item in listFrom)
                    {
                        mImageFrom[item.Part.GetHashCode()] = item.View;
                    }
                }
                if (mModeChangeListMap.TryGetValue(aDisplayModeTo, out List<PartAndView> listTo))
                {
                    foreach (PartAndView item in listTo)
                    {
                        mImageTo[item.Part.GetHashCode()] = item.View;
                        if (!mImageFrom.ContainsKey(item.Part.GetHashCode()))
                        {
                            // Newly appearing parts are made visible once, when the cache is
                            // built. The opacity set below keeps them transparent at progress 0.
                            item.View.IsVisible = true;
                        }
                    }
                }
            }
            // Parts leaving fade out but keep IsVisible true. At progress 1 they are fully
            // transparent rather than hidden; ChangePartsVisibleProperty later hides them.
            foreach (KeyValuePair<int, CasioImage> item in mImageFrom)
            {
                if (!mImageTo.ContainsKey(item.Key))
                {
                    item.Value.Opacity = 1 - aProgress;
                }
            }
            // For example, at progress 0.25 parts that are leaving have opacity 0.75 and parts
            // that are arriving have 0.25.
            foreach (KeyValuePair<int, CasioImage> item in mImageTo)
            {
                if (!mImageFrom.ContainsKey(item.Key))
                {
                    item.Value.Opacity = aProgress;
                }
            }
        }

        #endregion

        #region Flash

        /// <summary>
        /// Lights the hands (0 dark .. 1 fully lit).
        /// </summary>
        internal void FlashHands(double aValue)
        {
            // Only hands of the shown display mode are lit.
            Dictionary<HandType, CasioImage> handSet = GetHandMap(mCurrentWatchDisplayMode);
            if (handSet == null)
            {
                return;
            }
            foreach (HandType handType in FlashHandTypes())
            {
                // Hands with no copy are skipped; a copy exists only if the hand was in the maps
                // when the flash layer was built.
                if (handSet.TryGetValue(handType, out CasioImage hand) && hand != null
                    && mFlashHandCopies.TryGetValue(hand, out CasioImage copy))
                {
                    // The copy is synced with the hand's rotation and visibility at each call. It
                    // keeps up with hand moves only while this is called.
                    copy.Rotation = hand.Rotation;
                    copy.IsVisible = hand.IsVisible;
                    copy.Opacity = aValue;
                }
            }
        }

        /// <summary>
        /// Lights the glass over the face (0 dark .. 1 fully lit).
        /// </summary>
        internal void FlashFace(double aValue)
        {
            if (mFlashGlass != null)
            {
                mFlashGlass.Opacity = aValue;
            }
        }

        /// <summary>
        /// Adds the flash layer above every part: a light disc of FlashGlassSize over the face and
        /// a copy of each flash hand, all dark until FlashFace / FlashHands.
        /// </summary>
        protected void AddChildrenRelativeWatchBodyForFlashLayer()
        {
            // The disc is centred on the body. A corner radius of half the size makes the square a
            // circle. For example, a size of 200 on a 400 by 400 body fills 100..300 on both axes.
            double size = FlashGlassSize();
            mFlashGlass = new BoxView
            {
                Color = Color.White,
                CornerRadius = size / 2,
                Opacity = 0,
                InputTransparent = true,
            };
            // Children added later are drawn above earlier ones, so the disc and copies cover
            // every part added before this call.
            Children.Add(mFlashGlass, new Rectangle((BODY_WIDTH - size) / 2, (BODY_HEIGHT - size) / 2, size, size));

            List<HandType> flashHandTypes = FlashHandTypes();
            foreach (Dictionary<HandType, CasioImage> handSet in mModeChangeHandSetMap.Values)
            {
                foreach (KeyValuePair<HandType, CasioImage> hand in handSet)
                {
                    // Null hands, hands not in FlashHandTypes, and views already copied under
                    // another mode are skipped.
                    if (hand.Value == null || !flashHandTypes.Contains(hand.Key) || mFlashHandCopies.ContainsKey(hand.Value))
                    {
                        continue;
                    }
                    var copy = new CasioImage { Source = hand.Value.Source, Opacity = 0, InputTransparent = true };
                    // The copy takes the original's layout bounds so it lies exactly over it. Its
                    // rotation is set later, in FlashHands.
                    Children.Add(copy, AbsoluteLayout.GetLayoutBounds(hand.Value));
                    mFlashHandCopies.Add(hand.Value, copy);
                }
            }
        }

        #endregion

        #region Creating parts

        protected ImageSource GetImageSource(WParts aPart)
        {
            return GetImageSource(aPart.ResId);
        }

        private ImageSource GetImageSource(PartsId aResId)
        {
            mPartsResources.TryGetValue(aResId, out string name);
            // A missing or empty name gives null, so the image is blank instead of failing to load
            // a file.
            return string.IsNullOrEmpty(name) ? null : ImageSource.FromFile(name);
        }

        /// <summary>
        /// Adds a view at the top-left corner of the body, at the part's size (the body itself).
        /// </summary>
        protected void AddChildrenOrigin(WParts aPart, View aView)
        {
            Children.Add(aView, new Rectangle(0, 0, aPart.Width, aPart.Height));
        }

        /// <summary>
        /// Adds a view at the place of its part: its centre (or the edge the part names) at the
        /// part's offset from the centre of the body.
        /// </summary>
        private void AddChildrenRelativeWatchBody(WParts aPart, View aView)
        {
            double width = aPart.Width;
            double height = aPart.Height;
            // Starts at the body centre plus the offset. For example, on a 400 by 400 body with
            // offset (20, -50), the point is (220, 150).
            double x = BODY_WIDTH / 2 + aPart.OffsetX;
            double y = BODY_HEIGHT / 2 + aPart.OffsetY;
            if (width >= 0)
            {
                // Continuing the example with a width of 100: a centred part gets x = 170, a
                // left-origin part x = 220, and a right-origin part x = 120.
                x -= aPart.IsLeftOrigin ? 0 : (aPart.IsRightOrigin ? width : width / 2);
            }
            // With a height of 60, a centred part gets y = 120, a top-origin part y = 150 and a
            // bottom-origin part y = 90.
            if (height >= 0)
            {
                y -= aPart.IsTopOrigin ? 0 : (aPart.IsBottomOrigin ? height : height / 2);
            }
            Children.Add(aView, new Rectangle(x, y,
                width >= 0 ? width : AbsoluteLayout.AutoSize,
                height >= 0 ? height : AbsoluteLayout.AutoSize));
        }

        /// <summary>
        /// Creates the image of a part and puts it on the picture.
        /// </summary>
        protected CasioImage CreateParts_simple(WParts aPart)
        {
            // The image is not put in any mode list, so by itself it stays visible in every
            // display mode.
            var image = new CasioImage
            {
                Source = GetImageSource(aPart),
                Opacity = aPart.Opacity,
                InputTransparent = true,
            };
            AddChildrenRelativeWatchBody(aPart, image);
            return image;
        }

        /// <summary>
        /// Creates a part of aWatchMode (its digits and marks are registered for the mode).
        /// </summary>
        protected CasioImage CreateParts(WatchMode aWatchMode, WParts aPart)
        {
            // PartOf returns null when a table has neither the mode nor Default, so a part the
            // model lacks is skipped and null is returned.
            if (aPart == null)
            {
                return null;
            }
            CasioImage image = CreateParts_simple(aPart);
            // Digits and the summer-time mark are registered even if the part is not in a mode
            // list.
            AppendModeChangeDigitList(aWatchMode, aPart, image);
            return image;
        }

        /// <summary>
        /// Creates the part the table holds for aWatchMode, or its Default part.
        /// </summary>
        protected CasioImage CreateParts(WatchMode aWatchMode, Dictionary<WatchMode, WParts> aParts)
        {
            return CreateParts(aWatchMode, PartOf(aWatchMode, aParts));
        }

        /// <summary>
        /// Creates a part that is shown only while aWatchMode is the display mode.
        /// </summary>
        protected CasioImage CreatePartsAndSetModChgLst(WatchMode aWatchMode, WParts aPart)
        {
            CasioImage image = CreateParts(aWatchMode, aPart);
            if (image != null)
            {
                // A mode's list is created at its first part.
                if (!mModeChangeListMap.TryGetValue(aWatchMode, out List<PartAndView> list))
                {
                    list = new List<PartAndView>();
                    mModeChangeListMap.Add(aWatchMode, list);
                }
                list.Add(new PartAndView(aPart, image));
            }
            return image;
        }

        protected CasioImage CreatePartsAndSetModChgLst(WatchMode aWatchMode, Dictionary<WatchMode, WParts> aParts)
        {
            return CreatePartsAndSetModChgLst(aWatchMode, PartOf(aWatchMode, aParts));
        }

        protected List<CasioImage> CreatePartsFromList(WatchMode aWatchMode, List<WParts> aParts)
        {
            var images = new List<CasioImage>();
            // A null list gives an empty result. Null entries produce null images, so the results
            // keep the same positions as aParts.
            foreach (WParts part in aParts ?? new List<WParts>())
            {
                images.Add(CreateParts(aWatchMode, part));
            }
            return images;
        }

        protected List<CasioImage> CreatePartsFromList(WatchMode aWatchMode, Dictionary<WatchMode, List<WParts>> aParts)
        {
            return CreatePartsFromList(aWatchMode, PartOf(aWatchMode, aParts));
        }

        protected List<CasioImage> CreatePartsFromListAndSetModChgLst(WatchMode aWatchMode, List<WParts> aParts)
        {
            var images = new List<CasioImage>();
            foreach (WParts part in aParts ?? new List<WParts>())
            {
                images.Add(CreatePartsAndSetModChgLst(aWatchMode, part));
            }
            return images;
        }

        protected List<CasioImage> CreatePartsFromListAndSetModChgLst(WatchMode aWatchMode, Dictionary<WatchMode, List<WParts>> aParts)
        {
            return CreatePartsFromListAndSetModChgLst(aWatchMode, PartOf(aWatchMode, aParts));
        }

        /// <summary>
        /// For example, with a table holding Default and CasioMenu_GuideTop, a call for
        /// CasioMenu_StopWatchTop returns the Default entry. A null table or a table with neither
        /// key gives null.
        /// </summary>
        private static T PartOf<T>(WatchMode aWatchMode, Dictionary<WatchMode, T> aParts) where T : class
        {
            if (aParts == null)
            {
                return null;
            }
            if (aParts.TryGetValue(aWatchMode, out T part))
            {
                return part;
            }
            aParts.TryGetValue(WatchMode.Default, out part);
            return part;
        }

        /// <summary>
        /// Registers the digits (in their slot of the digit array) and the summer-time mark of a
        /// display mode. A digit is a part with images to switch and a slot; the models'
        /// IsDigitalDigit ranges cannot all hold on one order of PartsCate.
        /// </summary>
        protected virtual void AppendModeChangeDigitList(WatchMode aWatchMode, WParts aPart, CasioImage aImage)
        {
            // All three tests must pass: images to switch, a slot of at least 0, and a slot below
            // DigitalArraySize.
            if (aPart.AltImages != null && aPart.DigitPos >= 0 && aPart.DigitPos < DigitalArraySize)
            {
                if (!mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out PartAndView[] digits))
                {
                    // The array is created at the mode's first digit. Slots that no part claims
                    // stay null.
                    digits = new PartAndView[DigitalArraySize];
                    mModeChangeDigitArrayMap.Add(aWatchMode, digits);
                }
                // A later part with the same slot replaces the earlier one.
                digits[aPart.DigitPos] = new PartAndView(aPart, aImage);
            }
            if (aPart.IsDSTPart && mModeDSTMarkMap != null)
            {
                // A later summer-time part of the same mode replaces the earlier one.
                mModeDSTMarkMap[aWatchMode] = new PartAndView(aPart, aImage);
            }
        }

        #endregion
    }
}
