/*
 * Draws one watch model as stacked image parts and keeps its hands and LCD digits in step with the
 * times it is given. Static WPartsQXR500 descriptors give each image its resource id, size and
 * offset. Per-instance dictionaries map each WatchMode to the descriptors drawn in that mode:
 * Default entries are set at field initialisation, and InitWatchParts adds the rest. The
 * constructor fills those dictionaries, builds the body image, then runs one InitWatch* builder
 * that creates views and registers hand sets. After that, Update, AdjustHand and the city and week
 * methods turn hands or swap images, and the Change*Mode methods choose which sub-mode's views are
 * visible.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Xamarin.Forms;
using static EDIFICE.WatchView;

namespace EDIFICE
{
    // QXR500モデル
    class WatchViewQXR500 : WatchView
    {
        // 固有WatchViewの幅
        internal const double MY_WIDTH = 274.0;

        // 固有WatchViewの高さ
        internal const double MY_HEIGHT = 480.0;

        /// <summary>
        /// Returns MY_WIDTH, 274. The background and guide-base descriptors also set Width 274 and
        /// Height 480 in their initializers, so the body image matches these dimensions.
        /// </summary>
        internal override double BODY_WIDTH
        {
            get { return MY_WIDTH; }
        }

        internal override double BODY_HEIGHT
        {
            get { return MY_HEIGHT; }
        }

        // 分針、時針、機能針
        private static readonly List<HandType> mHandTypes = new List<HandType>()
            { HandType.MinHome, HandType.Hour12Home, HandType.Function };

        // 分針、時針
        private static readonly List<HandType> mFlashHandTypes = new List<HandType>()
            { HandType.MinHome, HandType.Hour12Home };

        // 分針、時針
        private static readonly List<HandType> mHandTypes4Copy = new List<HandType>()
            { HandType.MinHome, HandType.Hour12Home };
        
        // デジタル文字置き換え（12個）
        private enum DigitPos
        {
            /// <summary>
            /// Each value is a slot index into the 12-element position arrays and into the
            /// PartAndView array taken from mModeChangeDigitArrayMap. Face parts store the same
            /// numbers in their DigitPos property. ChangeDigitalPartImage reads
            /// parts[(int)DigitPos.X] directly, so that array must hold each part at the slot its
            /// DigitPos names.
            /// </summary>
            AmPm = 0,
            /// <summary>
            /// A trailing 1 marks the tens digit and a trailing 0 the units digit. For an hour of
            /// 09, Hour1 receives 0 and Hour0 receives 9.
            /// </summary>
            Hour1 = 1,
            Hour0 = 2,
            Minute1 = 3,
            Minute0 = 4,
            Second1 = 5,
            Second0 = 6,
            Month1 = 7,
            Month0 = 8,
            Day1 = 9,
            Day0 = 10,
            /// <summary>
            /// Week is a single slot. Its value is a day number from 0 to 6 that indexes WeekDays,
            /// which begins at Sunday, not a decimal digit.
            /// </summary>
            Week = 11,
            /// <summary>
            /// NumDigit is the slot count, 12, not a slot of its own. It sizes the position array
            /// in ChangeDigitArrayImage and is returned by DigitalArraySize.
            /// </summary>
            NumDigit = 12
        }

        // デジタル文字切替ID
        private enum DigitalPart
        {
            /// <summary>
            /// Selects which slots ChangeDigitalPartImage rewrites. AmPm and Week map to one slot
            /// each and take the value as a direct index. The others map to a tens and units pair.
            /// </summary>
            AmPm,
            Hour,
            Minute,
            Second,
            Month,
            Day,
            Week
        }

        // 時刻表示
        private static readonly PartsId[] Digits =
        {
            PartsId.L31_w_num_00_left, PartsId.L31_w_num_01_left,
            PartsId.L31_w_num_02_left, PartsId.L31_w_num_03_left,
            PartsId.L31_w_num_04_left, PartsId.L31_w_num_05_left,
            PartsId.L31_w_num_06_left, PartsId.L31_w_num_07_left,
            PartsId.L31_w_num_08_left, PartsId.L31_w_num_09_left
        };

        // 時刻表示（青）
        private static readonly PartsId[] Digits_Blue =
        {
            PartsId.L31_w_num_00_left_blue, PartsId.L31_w_num_01_left_blue,
            PartsId.L31_w_num_02_left_blue, PartsId.L31_w_num_03_left_blue,
            PartsId.L31_w_num_04_left_blue, PartsId.L31_w_num_05_left_blue,
            PartsId.L31_w_num_06_left_blue, PartsId.L31_w_num_07_left_blue,
            PartsId.L31_w_num_08_left_blue, PartsId.L31_w_num_09_left_blue
        };

        // 時刻表示（0消去）
        private static readonly PartsId[] Digits_0Suppress =
        {
            PartsId.L0_w_blank, PartsId.L31_w_num_01_left,
            PartsId.L31_w_num_02_left, PartsId.L31_w_num_03_left,
            PartsId.L31_w_num_04_left, PartsId.L31_w_num_05_left,
            PartsId.L31_w_num_06_left, PartsId.L31_w_num_07_left,
            PartsId.L31_w_num_08_left, PartsId.L31_w_num_09_left
        };

        // 時刻表示（0消去、青）
        private static readonly PartsId[] Digits_0Suppress_Blue =
        {
            PartsId.L0_w_blank, PartsId.L31_w_num_01_left_blue,
            PartsId.L31_w_num_02_left_blue, PartsId.L31_w_num_03_left_blue,
            PartsId.L31_w_num_04_left_blue, PartsId.L31_w_num_05_left_blue,
            PartsId.L31_w_num_06_left_blue, PartsId.L31_w_num_07_left_blue,
            PartsId.L31_w_num_08_left_blue, PartsId.L31_w_num_09_left_blue
        };

        // 秒表示
        private static readonly PartsId[] Digits_Second =
        {
            PartsId.L31_w_num_00_right, PartsId.L31_w_num_01_right,
            PartsId.L31_w_num_02_right, PartsId.L31_w_num_03_right,
            PartsId.L31_w_num_04_right, PartsId.L31_w_num_05_right,
            PartsId.L31_w_num_06_right, PartsId.L31_w_num_07_right,
            PartsId.L31_w_num_08_right, PartsId.L31_w_num_09_right
        };

        // 秒表示（青）
        private static readonly PartsId[] Digits_Second_Blue =
        {
            PartsId.L31_w_num_00_right_blue, PartsId.L31_w_num_01_right_blue,
            PartsId.L31_w_num_02_right_blue, PartsId.L31_w_num_03_right_blue,
            PartsId.L31_w_num_04_right_blue, PartsId.L31_w_num_05_right_blue,
            PartsId.L31_w_num_06_right_blue, PartsId.L31_w_num_07_right_blue,
            PartsId.L31_w_num_08_right_blue, PartsId.L31_w_num_09_right_blue
        };

        // 曜日表示
        private static readonly PartsId[] WeekDays =
        {
            PartsId.L31_w_sunday, PartsId.L31_w_monday,
            PartsId.L31_w_tuesday, PartsId.L31_w_wednesday,
            PartsId.L31_w_thursday, PartsId.L31_w_friday,
            PartsId.L31_w_saturday
        };

        // 曜日表示（青）
        private static readonly PartsId[] WeekDays_Blue =
        {
            PartsId.L31_w_sunday_blue, PartsId.L31_w_monday_blue,
            PartsId.L31_w_tuesday_blue, PartsId.L31_w_wednesday_blue,
            PartsId.L31_w_thursday_blue, PartsId.L31_w_friday_blue,
            PartsId.L31_w_saturday_blue
        };

        // AM/PM表示
        private static readonly PartsId[] Time_AMPM =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_p
        };

        // AM/PM表示（白）
        private static readonly PartsId[] Time_AMPM_White =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_p_white
        };

        // AM/PM表示（青）
        private static readonly PartsId[] Time_AMPM_Blue =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_p_blue
        };

        // DST表示
        private static readonly PartsId[] DSTParts =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_dst
        };

        // DST表示（白）
        private static readonly PartsId[] DSTParts_White =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_dst_white
        };

        // DST表示（青）
        private static readonly PartsId[] DSTParts_Blue =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_dst_blue
        };

        // Bluetooth表示
        private static readonly PartsId[] BluetoothParts =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_ble
        };

        // Bluetooth表示（青）
        private static readonly PartsId[] BluetoothParts_Blue =
        {
            PartsId.L0_w_blank,
            PartsId.L31_w_lcd_ble_blue
        };

        #region < Body（ボディー） >

        // 背景
        private static readonly WParts mParts_Body_Bg =
            new WPartsQXR500(PartsCate.Outer)
            {
                ResId = PartsId.L1_w_bg,
                Width = 274.0,
                Height = 480.0
            };

        // @ガイド画面土台
        private static readonly WParts mParts_Body_Guide =
            new WPartsQXR500(PartsCate.Outer)
            {
                ResId = PartsId.L1_w_guide_base,
                Width = 274.0,
                Height = 480.0
            };

        // N ボタン1
        private static readonly WParts mParts_Body_Button1 =
            new WPartsQXR500(PartsCate.GuideButton)
            {
                ResId = PartsId.L20_w_guide_btns1,
            };

        // N ボタン2
        private static readonly WParts mParts_Body_Button2 =
            new WPartsQXR500(PartsCate.GuideButton)
            {
                ResId = PartsId.L21_w_guide_btns2,
            };

        // N ボタン3
        private static readonly WParts mParts_Body_Button3 =
            new WPartsQXR500(PartsCate.GuideButton)
            {
                ResId = PartsId.L22_w_guide_btns3,
            };

        // N ボタン
        private static readonly WParts mParts_Body_ButtonR =
            new WPartsQXR500(PartsCate.WatchOutSide)
            {
                ResId = PartsId.L19_w_guide_btnsr,
            };
        
        #endregion

        #region < Face（文字盤） >
        // 文字板 
        private static readonly WParts mParts_Face_Timepiece =
            new WPartsQXR500(PartsCate.Face)
            {
                ResId = PartsId.L4_w_mojiban,
            };

        // 文字板 
        private static readonly WParts mParts_Face_Timepiece_Half =
            new WPartsQXR500(PartsCate.Face)
            {
                ResId = PartsId.L4_w_mojiban,
                Opacity = 0.5
            };

        // 時皿非アクティブ 
        private static readonly WParts mParts_Face_Tokiji_Inactive =
            new WPartsQXR500(PartsCate.TokijiLayer)
            {
                ResId = PartsId.L5_w_tokiji,
            };
        
        // 時皿（白） 
        private static readonly WParts mParts_Face_Tokiji_White =
            new WPartsQXR500(PartsCate.TokijiLayer)
            {
                ResId = PartsId.L5_w_tokiji_white,
            };

        // 時皿（ハーフ）
        private static readonly WParts mParts_Face_Tokiji_Half =
            new WPartsQXR500(PartsCate.TokijiLayer)
            {
                ResId = PartsId.L5_w_tokiji,
                Opacity = 0.5
            };

        // LCD土台
        private static readonly WParts mParts_Face_LCD_Left =
            new WPartsQXR500(PartsCate.LCDWindowLeft)
            {
                ResId = PartsId.L8_w_base_lcd_left,
            };

        // LCD土台
        private static readonly WParts mParts_Face_LCD_Left_Blue =
            new WPartsQXR500(PartsCate.LCDWindowLeft)
            {
                ResId = PartsId.L8_w_base_lcd_left_blue,
            };

        // LCD土台
        private static readonly WParts mParts_Face_LCD_Left_Half =
            new WPartsQXR500(PartsCate.LCDWindowLeft)
            {
                ResId = PartsId.L8_w_base_lcd_left,
                Opacity = 0.5
            };

        // LCD土台
        private static readonly WParts mParts_Face_LCD_Right =
            new WPartsQXR500(PartsCate.LCDWindowRight)
            {
                ResId = PartsId.L9_w_base_lcd_right,
            };

        // LCD土台
        private static readonly WParts mParts_Face_LCD_Right_Blue =
            new WPartsQXR500(PartsCate.LCDWindowRight)
            {
                ResId = PartsId.L9_w_base_lcd_right_blue,
            };
        
        // LCD土台
        private static readonly WParts mParts_Face_LCD_Right_Half =
            new WPartsQXR500(PartsCate.LCDWindowRight)
            {
                ResId = PartsId.L9_w_base_lcd_right,
                Opacity = 0.5
            };
       

        // 機能基盤 
        private static readonly WParts mParts_Face_FuncBase =
            new WPartsQXR500(PartsCate.FunctionWindow)
            {
                ResId = PartsId.L10_w_base_mode,
            };

        // 機能基盤 
        private static readonly WParts mParts_Face_FuncBase_White =
            new WPartsQXR500(PartsCate.FunctionWindow)
            {
                ResId = PartsId.L10_w_base_mode_white,
            };

        // 機能基盤 
        private static readonly WParts mParts_Face_FuncBase_Blue =
            new WPartsQXR500(PartsCate.FunctionWindow)
            {
                ResId = PartsId.L10_w_base_mode_blue,
            };
        
        // 機能基盤 
        private static readonly WParts mParts_Face_FuncBase_Half =
            new WPartsQXR500(PartsCate.FunctionWindow)
            {
                ResId = PartsId.L10_w_base_mode,
                Opacity = 0.5
            };
        
        // DST
        private static readonly WParts mParts_Face_DST =
            new WPartsQXR500(PartsCate.TimeDST)
            {
                ResId = PartsId.L31_w_lcd_dst,
                AltImages = DSTParts
            };

        // DST
        private static readonly WParts mParts_Face_DST_Blue =
            new WPartsQXR500(PartsCate.TimeDST)
            {
                ResId = PartsId.L31_w_lcd_dst_blue,
                AltImages = DSTParts_Blue
            };

        // AM/PM
        private static readonly WParts mParts_Face_TimeP =
            new WPartsQXR500(PartsCate.TimeP)
            {
                ResId = PartsId.L31_w_lcd_p,
                AltImages = Time_AMPM,
                DigitPos = (int)DigitPos.AmPm
            };

        // AM/PM
        private static readonly WParts mParts_Face_TimeP_Blue =
            new WPartsQXR500(PartsCate.TimeP)
            {
                ResId = PartsId.L31_w_lcd_p_blue,
                AltImages = Time_AMPM_Blue,
                DigitPos = (int)DigitPos.AmPm
            };

        // BT
        private static readonly WParts mParts_Face_BT =
            new WPartsQXR500(PartsCate.LCDBluetooth)
            {
                ResId = PartsId.L31_w_lcd_ble,
            };

        // BT
        private static readonly WParts mParts_Face_BT_Blue =
            new WPartsQXR500(PartsCate.LCDBluetooth)
            {
                ResId = PartsId.L31_w_lcd_ble_blue,
                AltImages = BluetoothParts_Blue
            };

        // BT/白：OFF
        private static readonly WParts mParts_Face_BT_Swtch =
            new WPartsQXR500(PartsCate.LCDBluetooth)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = BluetoothParts
            };

        // 曜日
        private static readonly WParts mParts_Face_Week =
            new WPartsQXR500(PartsCate.FaceWeek)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = WeekDays,
                DigitPos = (int)DigitPos.Week
            };

        // 文字盤秒1
        private static readonly WParts mParts_Face_TimeS1_Blue =
            new WPartsQXR500(PartsCate.FaceSecond)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_Second_Blue,
                DigitPos = (int)DigitPos.Second1,
                OffsetX = 36.0
            };

        // 文字盤秒0
        private static readonly WParts mParts_Face_TimeS0_Blue =
            new WPartsQXR500(PartsCate.FaceSecond)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_Second_Blue,
                DigitPos = (int)DigitPos.Second0,
                OffsetX = 46.0
            };

        // 文字盤月
        private static readonly WParts mParts_Face_DateM1 =
            new WPartsQXR500(PartsCate.FaceDate)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_0Suppress,
                DigitPos = (int)DigitPos.Month1,
                OffsetX = -37.0
            };

        // 文字盤月
        private static readonly WParts mParts_Face_DateM0 =
            new WPartsQXR500(PartsCate.FaceDate)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits,
                DigitPos = (int)DigitPos.Month0,
                OffsetX = -25.0
            };

        // 文字盤：日付ドット
        private static readonly WParts mParts_Face_DateDot =
            new WPartsQXR500(PartsCate.DateDot)
            {
                ResId = PartsId.L31_w_lcd_dot
            };

        // 文字盤日
        private static readonly WParts mParts_Face_DateD1 =
            new WPartsQXR500(PartsCate.FaceDate)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits,
                DigitPos = (int)DigitPos.Day1,
                OffsetX = -7.0
            };

        // 文字盤日
        private static readonly WParts mParts_Face_DateD0 =
            new WPartsQXR500(PartsCate.FaceDate)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits,
                DigitPos = (int)DigitPos.Day0,
                OffsetX = 5.0
            };

        // 文字盤時
        private static readonly WParts mParts_Face_TimeH1_Blue =
            new WPartsQXR500(PartsCate.FaceTime)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_0Suppress_Blue,
                DigitPos = (int)DigitPos.Hour1,
                OffsetX = -37.0
            };

        // 文字盤時
        private static readonly WParts mParts_Face_TimeH0_Blue =
            new WPartsQXR500(PartsCate.FaceTime)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_Blue,
                DigitPos = (int)DigitPos.Hour0,
                OffsetX = -25.0
            };

        // 文字盤：時刻コロン
        private static readonly WParts mParts_Face_TimeColon_Blue =
            new WPartsQXR500(PartsCate.TimeColon)
            {
                ResId = PartsId.L31_w_lcd_colon_blue
            };

        // 文字盤分
        private static readonly WParts mParts_Face_TimeM1_Blue =
            new WPartsQXR500(PartsCate.FaceTime)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_Blue,
                DigitPos = (int)DigitPos.Minute1,
                OffsetX = -7.0
            };

        // 文字盤分
        private static readonly WParts mParts_Face_TimeM0_Blue =
            new WPartsQXR500(PartsCate.FaceTime)
            {
                ResId = PartsId.L0_w_blank,
                AltImages = Digits_Blue,
                DigitPos = (int)DigitPos.Minute0,
                OffsetX = 5.0
            };

        #endregion

        #region < Hand（針） >

        // 機能針／オリジナル
        private static readonly WParts mParts_Hand_FuncHand =
            new WPartsQXR500(PartsCate.FunctionHand)
            {
                ResId = PartsId.L12_w_hand_mode,
                DigitPos = 0
            };

        // 機能針／白
        private static readonly WParts mParts_Hand_FuncHand_White =
            new WPartsQXR500(PartsCate.FunctionHand)
            {
                ResId = PartsId.L12_w_hand_mode_white,
                DigitPos = 1
            };

        // 機能針／ハーフ
        private static readonly WParts mParts_Hand_FuncHand_Half =
            new WPartsQXR500(PartsCate.FunctionHand)
            {
                ResId = PartsId.L12_w_hand_mode,
                Opacity = 0.5,
                DigitPos = 2
            };

        // 機能針／世界時
        private static readonly WParts mParts_Hand_FuncHand_WT =
            new WPartsQXR500(PartsCate.FunctionHand)
            {
                ResId = PartsId.L12_w_hand_mode,
                DigitPos = 3
            };

        // 時刻針／時針
        private static readonly WParts mParts_Hand_HomeTimeHour12 =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L16_w_hand_main_h
            };

        // 時刻針／時針
        private static readonly WParts mParts_Hand_HomeTimeHour12_White =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L16_w_hand_main_h_white
            };

        // 時刻針／時針
        private static readonly WParts mParts_Hand_HomeTimeHour12_Blue =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L16_w_hand_main_h_blue
            };

        // 時刻針／時針
        private static readonly WParts mParts_Hand_HomeTimeHour12_Half =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L16_w_hand_main_h,
                Opacity = 0.5
            };

        // 時刻針／分針
        private static readonly WParts mParts_Hand_HomeTimeMinute =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L17_w_hand_main_m
            };

        // 時刻針／分針
        private static readonly WParts mParts_Hand_HomeTimeMinute_White =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L17_w_hand_main_m_white
            };

        // 時刻針／分針
        private static readonly WParts mParts_Hand_HomeTimeMinute_Blue =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L17_w_hand_main_m_blue
            };

        // 時刻針／分針
        private static readonly WParts mParts_Hand_HomeTimeMinute_Half =
            new WPartsQXR500(PartsCate.HomeTimeHands)
            {
                ResId = PartsId.L17_w_hand_main_m,
                Opacity = 0.5
            };
        
        #endregion

        /// <summary>
        /// LCD window bases per mode. Only Default is set here; InitWatchParts adds a blue pair for
        /// the world time menu sub-mode or a half-opacity pair for AdjustHand. The dictionaries are
        /// instance fields, so each view owns its own, while the part descriptors they hold are
        /// static and shared by every instance.
        /// </summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Bases =
            new Dictionary<WatchMode, List<WParts>>
            {
                {
                    WatchMode.Default,
                    new List<WParts>
                    {
                        mParts_Face_LCD_Left,
                        mParts_Face_LCD_Right,
                    }
                },
            };

        /// <summary>
        /// AM/PM and DST marks per mode. The Default list holds TimeP then DST. The lists
        /// InitWatchParts adds for the menu sub-modes hold DST, TimeP and a Bluetooth part, in that
        /// order.
        /// </summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Parts =
            new Dictionary<WatchMode, List<WParts>>
            {
                {
                    WatchMode.Default,
                    new List<WParts>
                    {
                        mParts_Face_TimeP,
                        mParts_Face_DST
                    }
                },
            };
            
        /// <summary>
        /// Weekday and date parts per mode, in this order: weekday, month tens and units, the dot,
        /// day tens and units. The world time menu sub-mode instead gets the blue seconds, hours,
        /// colon and minutes list from InitWatchParts.
        /// </summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Digital =
            new Dictionary<WatchMode, List<WParts>>
            {
                {
                    WatchMode.Default,
                    new List<WParts>
                    {
                        mParts_Face_Week,
                        mParts_Face_DateM1,
                        mParts_Face_DateM0,
                        mParts_Face_DateDot,
                        mParts_Face_DateD1,
                        mParts_Face_DateD0
                    }
                },
            };

        /// <summary>
        /// Dial layer per mode. InitWatchParts adds the half-opacity dial under AdjustHand.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mFace_MojibanLayer =
            new Dictionary<WatchMode, WParts>
            {
                {
                    WatchMode.Default,
                    mParts_Face_Timepiece
                }
            };

        /// <summary>
        /// Tokiji layer per mode. The Default entry uses the plain image. InitWatchParts adds half
        /// or white variants for the three hand-adjust sub-modes.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mFace_TokijiLayer =
            new Dictionary<WatchMode, WParts>
            {
                {
                    WatchMode.Default,
                    mParts_Face_Tokiji_Inactive
                }
            };

        /// <summary>
        /// Function-window base per mode. InitWatchParts adds half and white variants for the
        /// hand-adjust sub-modes.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mFace_FuncBaseLayer =
            new Dictionary<WatchMode, WParts>
            {
                {
                    WatchMode.Default,
                    mParts_Face_FuncBase
                }
            };

        /// <summary>
        /// Function hand per mode. The Default entry is the plain hand. Menu, Bluetooth and
        /// hand-adjust entries come from InitWatchParts.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mHand_Function =
            new Dictionary<WatchMode, WParts>
            {
                {
                    WatchMode.Default,
                    mParts_Hand_FuncHand
                },
            };

        /// <summary>
        /// Hour hand per mode. InitWatchParts adds white or half variants for menu, Bluetooth and
        /// hand-adjust sub-modes.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour12 =
            new Dictionary<WatchMode, WParts>
            {
                {
                    WatchMode.Default,
                    mParts_Hand_HomeTimeHour12
                }
            };

        /// <summary>
        /// Minute hand per mode. It follows the same pattern as the hour hand dictionary above.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeMinute =
            new Dictionary<WatchMode, WParts>
            {
                {
                    WatchMode.Default,
                    mParts_Hand_HomeTimeMinute
                }
            };

        /// <summary>
        /// Empty until InitWatchParts runs. Only the GuideCategory and GuideDetail_ScheduleTimer
        /// cases store button lists here, so the builders find buttons only under the
        /// guide-category sub-modes and GuideDetail_ScheduleTimer.
        /// </summary>
        private readonly Dictionary<WatchMode, List<WParts>> mBody_Buttons =
            new Dictionary<WatchMode, List<WParts>>();

        // Bluetoothのオン・オフ
        private bool mIsConnected;

        /// <summary>
        /// Bluetooth state shown by the Bluetooth marks registered in mBluetoothMarkMap. Reading it
        /// just returns the stored flag.
        /// </summary>
        internal override bool IsConnected
        {
            get
            {
                return mIsConnected;
            }
            set
            {
                // Writing the value it already holds does nothing. Only a real change stores the
                // flag and passes it to ChangeAlternativeImage for the registered Bluetooth marks.
                if (mIsConnected != value)
                {
                    mIsConnected = value;
                    ChangeAlternativeImage(mBluetoothMarkMap, mIsConnected);
                }
            }
        }

        /// <summary>
        /// Returns 12 (DigitPos.NumDigit). Every DigitPos slot index used in this class must stay
        /// below it.
        /// </summary>
        protected override int DigitalArraySize
        {
            get { return (int)DigitPos.NumDigit; }
        }

        /// <summary>
        /// Minute, hour and function hands make up every hand set this class registers. The flash
        /// and copy lists below contain only the minute and hour hands.
        /// </summary>
        protected override List<HandType> HandTypes()
        {
            return mHandTypes;
        }

        protected override List<HandType> FlashHandTypes()
        {
            return mFlashHandTypes;
        }

        protected override List<HandType> HandTypes4Copy()
        {
            return mHandTypes4Copy;
        }

        /// <summary>
        /// Returns 180, the same square size WPartsQXR500 gives the home-time hands, the face base
        /// layer and the tokiji layer.
        /// </summary>
        protected override double FlashGlassSize()
        {
            return 180.0;
        }

        /// <summary>
        /// One Bluetooth mark per mode, filled by AppendModeChangeDigitList and read by IsConnected
        /// and InitWatch_forCasioMenu. Dictionary.Add throws if a mode registers a second one.
        /// </summary>
        private Dictionary<WatchMode, PartAndView> mBluetoothMarkMap;

        /// <summary>
        /// The base constructor runs first and sets mCurrentWatchMode. This body then fills the
        /// mode dictionaries through InitWatchParts, picks the body image and one builder for that
        /// mode, and finally adds the flash layer.
        /// </summary>
        public WatchViewQXR500(WatchMode aWatchMode)
            : base(aWatchMode)
        {
            // 固有変数
            mModeDSTMarkMap = new Dictionary<WatchMode, PartAndView>();
            // Both mark maps are created before InitWatchParts and the builders.
            // AppendModeChangeDigitList writes into mBluetoothMarkMap, and the menu and Bluetooth
            // builders pass these maps to ChangeAlternativeImage, so both must already exist.
            mBluetoothMarkMap = new Dictionary<WatchMode, PartAndView>();

            // 共通
            InitWatchParts(mCurrentWatchMode);

            // 当該メソッド内でのみ参照される可変箇所のみこちらに記述
            switch (mCurrentWatchMode)
            {
                // Menu mode draws the plain background at the descriptor's own opacity.
                // InitWatch_forCasioMenu then builds all four menu sub-modes at once, and
                // ChangeCasioMenuMode later switches between them.
                case WatchMode.CasioMenu:
                    mWatchBody =
                        new CasioImage
                        {
                            Source = (ImageSource)GetImageSource(mParts_Body_Bg),
                            Opacity = mParts_Body_Bg.Opacity
                        };
                    // The body is added before the builder runs, so it is in place before any face
                    // or hand part is created.
                    AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                    InitWatch_forCasioMenu();
                    break;

                // 針位置調整モード
                case WatchMode.AdjustHand:
                    // Hand adjustment ignores mParts_Body_Bg.Opacity and fixes the background
                    // image at 0.5.
                    mWatchBody =
                        new CasioImage
                        {
                            Source = (ImageSource)GetImageSource(mParts_Body_Bg),
                            Opacity = 0.5
                        };
                    AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                    InitWatch_forAdjustHand();
                    break;

                // @ガイド機能インデックス
                case WatchMode.GuideCategory:
                    // Guide category uses the guide base image. Its builder creates the tokiji
                    // layer and buttons only, with no hands and no hand sets.
                    mWatchBody =
                        new CasioImage
                        {
                            Source = (ImageSource)GetImageSource(mParts_Body_Guide),
                            Opacity = mParts_Body_Guide.Opacity
                        };
                    AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
                    InitWatch_forGuideCategory();
                    break;

                // The Bluetooth guidance screen uses the plain background. Its builder creates one
                // unswitched set of face parts and hands.
                case WatchMode.BtOnGuidance:
                    mWatchBody =
                        new CasioImage
                        {
                            Source = (ImageSource)GetImageSource(mParts_Body_Bg),
                            Opacity = mParts_Body_Bg.Opacity
                        };
                    AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                    InitWatch_forBluetoothOn();
                    break;


                // All other modes, including GuideDetail_ScheduleTimer and GuideDetail_Connect,
                // use the guide base and InitWatch. InitWatch creates only the tokiji layer and
                // whatever button list InitWatchParts stored for that mode.
                default:
                    mWatchBody =
                        new CasioImage
                        {
                            Source = (ImageSource)GetImageSource(mParts_Body_Guide),
                            Opacity = mParts_Body_Guide.Opacity
                        };
                    AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
                    InitWatch(mCurrentWatchMode);
                    break;
            }

            // Runs once after the switch. Every branch assigns mWatchBody first, so the body
            // exists when this is called.
            AddChildrenRelativeWatchBodyForFlashLayer();
        }

        // 共通
        public override void Update(DateTime aHomeTime, DateTime aWorldTime)
        {
            // Both times are stored before drawing so that Prepare4Transition can redraw digits
            // later from the last values given.
            mHomeCityDateTime = aHomeTime;
            mWorldCityDateTime = aWorldTime;
            // Only hands and digits of the current display mode change. Both helpers do nothing
            // for a mode with no hand set or digit array registered.
            AdJustHandsHomeTime(mCurrentWatchDisplayMode, aHomeTime);
            ChangeDigitArrayImage(mCurrentWatchDisplayMode, aHomeTime, aWorldTime);
        }

        // 共通
        internal override void AdjustHand(HandType aHandType, double aValue)
        {
            // World-time hour, 24-hour, world-time minute and second inputs drive LCD digits
            // instead of hands. Every other hand type rotates the matching image in the current
            // mode's hand set.
            switch (aHandType)
            {
                // 時
                case HandType.Hour12World:
                    int hour = (int)aValue;
                    // 0 to 11 and 24 count as AM; 12 to 23 count as PM. For example, 13 gives
                    // am_pm 1 and 24 gives 0.
                    int am_pm = hour < 12 || hour == 24 ? 0 : 1;
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.AmPm, am_pm);
                    // Folds 1 to 24 into 1 to 12 and leaves 0 as 0. For example, 13 gives (12 %
                    // 12) + 1 = 1, 12 gives 11 % 12 + 1 = 12, and 24 gives 23 % 12 + 1 = 12.
                    hour = hour == 0 ? hour : (hour - 1) % 12 + 1;
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Hour, hour);
                    break;

                case HandType.Hour24:
                    // Wraps non-negative input into 0 to 23 without an AM/PM change. For example,
                    // 25 gives 1, shown as tens 0 and units 1.
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Hour, (int)aValue % 24);
                    break;
                
                // 分
                case HandType.MinWorld:
                    // Wraps into 0 to 59. For example, 75 gives 15.
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Minute, (int)aValue % 60);
                    break;

                // 秒
                case HandType.SecHand:
                    // Wraps into 0 to 59 and updates the seconds pair. Only some modes have
                    // seconds views, such as the world time menu sub-mode.
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Second, (int)aValue % 60);
                    break;
                
                default:
                    // GetHandMap can return null for a mode with no registered hand set, for
                    // example the guide category sub-modes. The rotation is then skipped.
                    Dictionary<HandType, CasioImage> handSet = GetHandMap(mCurrentWatchDisplayMode);
                    if (handSet != null)
                    {
                        ChangeImageAngle(handSet, aHandType, aValue);
                    }
                    break;
            }
        }

        // 共通
        internal override void AdjustWorldCity(City aCity)
        {
            // A null city changes nothing.
            if (aCity == null)
            {
                return;
            }
            Log.Debug("", "WatchViewQXR500.AdjustWorldCity() : Dst={0}",
                aCity.CityTimeInfo.Dst);
            // Only the world time menu sub-mode's DST mark follows the world city. AdjustHomeCity
            // updates every other entry, so the two methods never write the same mark.
            if (mModeDSTMarkMap.TryGetValue(WatchMode.CasioMenu_WorldTimeTop,
                out PartAndView parts))
            {
                ChangeAlternativeImage(parts, aCity.CityTimeInfo.Dst);
            }
        }

        // 共通
        internal override void AdjustHomeCity(City aCity)
        {
            if (aCity == null)
            {
                return;
            }
            Log.Debug("", "WatchViewQXR500.AdjustHomeCity() : Dst={0}",
                aCity.CityTimeInfo.Dst);
            bool dst = aCity.CityTimeInfo.Dst;
            // Sets each DST mark except the world time one to the home city's DST flag.
            foreach (KeyValuePair<WatchMode, PartAndView> kv in mModeDSTMarkMap)
            {
                if (kv.Key != WatchMode.CasioMenu_WorldTimeTop)
                {
                    ChangeAlternativeImage(kv.Value, dst);
                }
            }
        }

        // 共通
        internal override void AdjustWeek(double aValue)
        {
            // Wraps by 7 and uses the result as the WeekDays index, Sunday first. For example, 8
            // gives 1, the Monday image.
            ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Week, (int)aValue % 7);
        }

        // 共通
        internal override double GetFunctionAngle(int aUnit)
        {
            // Linear in the unit: -90 plus 2 degrees per unit. Unit 0 gives -90, unit 45 gives 0,
            // and unit 163 gives 236, which equals FuncHandAngles.WT_ANGLE.
            return FuncHandAngles.FUNC_START_ANGLE + FuncHandAngles.FUNC_STEP_ANGLE * aUnit;
        }

        // 共通
        internal override void Prepare4Transition(WatchMode aWatchMode)
        {
            // Resets digit indexes for the target mode, then redraws that mode's digits from the
            // times Update last stored. The target therefore shows current values as soon as it
            // becomes visible.
            InitDigitArrayIndex(aWatchMode);
            ChangeDigitArrayImage(aWatchMode,
                mHomeCityDateTime, mWorldCityDateTime);
        }

        // 共通
        internal override void ChangeCasioMenuMode(WatchMode aWatchMode)
        {
            // Applies only to a view built for the CasioMenu mode. A view built for any other mode
            // returns without changes.
            if (mCurrentWatchMode != WatchMode.CasioMenu)
            {
                return;
            }
            Log.Debug("", "WatchViewQXR500.ChangeCasioMenuMode({0})",
                aWatchMode);

            // Records the new display mode first, because later Update and AdjustHand calls pick
            // their hand set and digits by mCurrentWatchDisplayMode.
            mCurrentWatchDisplayMode = aWatchMode;
            ChangePartsVisibleProperty(aWatchMode);
            // Resets both from and to mode fields to Default.
            mWatchModeFrom = WatchMode.Default;
            mWatchModeTo = WatchMode.Default;
            // Clears each image collection and then drops the reference, so both fields end up
            // null.
            mImageFrom?.Clear();
            mImageFrom = null;
            mImageTo?.Clear();
            mImageTo = null;
            // Digit indexes are reset last, after the views of the new sub-mode have been made
            // visible.
            InitDigitArrayIndex(aWatchMode);
        }

        // 共通
        internal override void ChangeAdjustHandMode(WatchMode aWatchMode)
        {
            // Applies only to a view built for AdjustHand. Otherwise it returns without changes.
            if (mCurrentWatchMode != WatchMode.AdjustHand)
            {
                return;
            }
            Log.Debug("", "WatchViewQXR500.ChangeAdjustHandMode({0})",
                aWatchMode);
            mCurrentWatchDisplayMode = aWatchMode;
            Dictionary<HandType, CasioImage> handSet = GetHandMap(mCurrentWatchDisplayMode);
            // HandAnglesQXR500 for HomeTime computes its angles from the constant arguments in
            // CalcAngles(22, 8, 20). The hour and minute hands therefore go to one preset
            // position, not to the current time.
            HandAnglesQXR500 angles =
                new HandAnglesQXR500(HandAngles.HWType.HomeTime);
            AdJustHandsHomeTime(handSet, angles);
            // The Hand3 sub-mode leaves the function hand where it is. Every other sub-mode puts
            // it at GetFunctionAngle(0), which is -90.
            switch (mCurrentWatchDisplayMode)
            {
                // 機能針非表示
                case WatchMode.AdjustHand_Execute_Hand3:
                    break;

                // 機能針表示
                default:
                    ChangeImageAngle(handSet, HandType.Function,
                        GetFunctionAngle(0));
                    break;
            }

            // Uses ChangePartsVisiblePropertyWOOpacity rather than the ChangePartsVisibleProperty
            // override in this class. It then resets digit indexes for the new sub-mode.
            ChangePartsVisiblePropertyWOOpacity(mCurrentWatchDisplayMode);
            InitDigitArrayIndex(aWatchMode);
        }
        
        // 共通
        internal override void ChangeGuideCategory(WatchMode aWatchMode)
        {
            // Applies only to a view built for GuideCategory. It switches which sub-mode's button
            // views are visible.
            if (mCurrentWatchMode != WatchMode.GuideCategory)
            {
                return;
            }
            Log.Debug("", "WatchViewQXR500.ChangeGuideCategory({0})",
                aWatchMode);
            mCurrentWatchDisplayMode = aWatchMode;
            ChangePartsVisibleProperty(mCurrentWatchDisplayMode);
        }

        // 共通
        protected override void InitWatch(WatchMode aWatchMode)
        {
            // The display mode is set before parts are created. The tokiji layer and any button
            // list InitWatchParts stored under this mode are created; no hands or hand sets are
            // registered.
            mCurrentWatchDisplayMode = aWatchMode;
            CreateParts(aWatchMode, mFace_TokijiLayer);
            CreatePartsFromList(aWatchMode, mBody_Buttons);
        }

        // 共通
        protected override void InitWatch_forCasioMenu()
        {
            // 文字盤
            CreateParts(WatchMode.CasioMenu, mFace_MojibanLayer);
            // Dial and tokiji are created once for the whole menu. The LCD bases, marks, digits
            // and hands are created per sub-mode and put on mode-change lists, so
            // ChangePartsVisibleProperty can show one sub-mode at a time.
            CreateParts(WatchMode.CasioMenu, mFace_TokijiLayer);
            // Calls are grouped by layer, not by sub-mode. All four LCD bases come first, then the
            // single function base, then marks, digits and hands, and that sequence is the order
            // in which views are created.
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Bases);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Bases);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Bases);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Bases);
            
            // One function-window base is shared by all menu sub-modes and is not put on a
            // mode-change list.
            CreateParts(WatchMode.CasioMenu, mFace_FuncBaseLayer);
            // Each sub-mode gets its own DST, AM/PM and Bluetooth marks from the lists
            // InitWatchParts added.
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Parts);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Parts);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Parts);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Parts);
     
            // Only the world time sub-mode has its own digit list, the blue time digits. The other
            // three sub-modes have no entry of their own in mFace_LCD_Digital.
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Digital);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Digital);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Digital);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Digital);
            
            // The returned images are kept so they can be grouped into one hand set per sub-mode
            // below.
            CasioImage guide_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_Function);
            CasioImage stopWatch_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_Function);
            CasioImage worldTime_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_Function);
            CasioImage utility_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_Function);

            CasioImage guide_homeTimeHour12Hand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeHour12);
            CasioImage StopWatch_homeTimeHour12Hand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeHour12);
            CasioImage worldTime_homeTimeHour12Hand = 
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeHour12);
            CasioImage utility_homeTimeHour12Hand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeHour12);

            CasioImage guide_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeMinute);
            CasioImage stopWatch_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeMinute);
            CasioImage worldTime_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeMinute);
            CasioImage utility_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeMinute);

            // Each hand set maps the three hand types in mHandTypes to that sub-mode's images.
            // mModeChangeHandSetMap.Add throws if a sub-mode is registered twice.
            Dictionary<HandType, CasioImage> handSet_Guide =
                new Dictionary<HandType, CasioImage>()
                {
                    { HandType.Function, guide_funcHand },
                    { HandType.Hour12Home, guide_homeTimeHour12Hand },
                    { HandType.MinHome, guide_homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_GuideTop, handSet_Guide);
            // -90 is FuncHandAngles.FUNC_START_ANGLE, the same angle GetFunctionAngle(0) returns.
            ChangeImageAngle(handSet_Guide, HandType.Function, -90);

            Dictionary<HandType, CasioImage> handSet_StopWatch =
                new Dictionary<HandType, CasioImage>()
                {
                    { HandType.Function, stopWatch_funcHand },
                    { HandType.Hour12Home, StopWatch_homeTimeHour12Hand },
                    { HandType.MinHome, stopWatch_homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_StopWatchTop, handSet_StopWatch);
            ChangeImageAngle(handSet_StopWatch, HandType.Function, -90);

            Dictionary<HandType, CasioImage> handSet_WorldTime =
                new Dictionary<HandType, CasioImage>()
                {
                    { HandType.Function, worldTime_funcHand },
                    { HandType.Hour12Home, worldTime_homeTimeHour12Hand },
                    { HandType.MinHome, worldTime_homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_WorldTimeTop, handSet_WorldTime);
            // World time places the function hand at WT_ANGLE, 236 degrees, which is unit 163 in
            // GetFunctionAngle.
            ChangeImageAngle(handSet_WorldTime, HandType.Function,
                FuncHandAngles.WT_ANGLE);


            Dictionary<HandType, CasioImage> handSet_Utility =
                new Dictionary<HandType, CasioImage>()
                {
                    { HandType.Function, utility_funcHand },
                    { HandType.Hour12Home, utility_homeTimeHour12Hand },
                    { HandType.MinHome, utility_homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_UtilityTop, handSet_Utility);
            ChangeImageAngle(handSet_Utility, HandType.Function, -90);


            // Once every sub-mode exists, all DST marks and Bluetooth marks are set to the false
            // state.
            ChangeAlternativeImage(mModeDSTMarkMap, false);
            ChangeAlternativeImage(mBluetoothMarkMap, false);
        }

        // 共通
        protected override void InitWatch_forAdjustHand()
        {
            // 文字盤
            CreateParts(WatchMode.AdjustHand, mFace_MojibanLayer);
            // Each of the three hand-adjust sub-modes gets its own tokiji, function base and
            // hands. InitWatchParts chose the variants: half tokiji for Select and Hand3, white
            // for Hand1_2.
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mFace_TokijiLayer);
           
            // The LCD bases are created once under AdjustHand from the half-opacity list and are
            // not switched between sub-modes.
            CreatePartsFromList(WatchMode.AdjustHand, mFace_LCD_Bases);
            // Hand1_2 and Select get the half-opacity function base. Hand3 gets the white one.
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mFace_FuncBaseLayer);
            
            // 文字針
            CasioImage select_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_Function);
            CasioImage hand1and2_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_Function);
            CasioImage hand3_funcHand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_Function);

            CasioImage select_homeTimeHour12Hand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour12);
            CasioImage hand1and2_homeTimeHour12Hand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeHour12);
            CasioImage hand3_homeTimeHour12Hand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeHour12); 

            CasioImage select_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeMinute);
            CasioImage hand1and2_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeMinute);
            CasioImage hand3_homeTimeMinuteHand =
                CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeMinute);

            Dictionary<HandType, CasioImage> modeHand_AdjustHand_Select =
                new Dictionary<HandType, CasioImage>()
                {
                     { HandType.Function, select_funcHand },
                     { HandType.Hour12Home, select_homeTimeHour12Hand },
                     { HandType.MinHome, select_homeTimeMinuteHand }
                };
            // No angles are set here. ChangeAdjustHandMode places the hands when a sub-mode is
            // chosen.
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Select,
                modeHand_AdjustHand_Select);

            Dictionary<HandType, CasioImage> modeHand_AdjustHand_Pos1_2 =
                new Dictionary<HandType, CasioImage>()
                {
                     { HandType.Function, hand1and2_funcHand },
                     { HandType.Hour12Home, hand1and2_homeTimeHour12Hand },
                     { HandType.MinHome, hand1and2_homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(
                WatchMode.AdjustHand_Execute_Hand1_2,
                modeHand_AdjustHand_Pos1_2);

            Dictionary<HandType, CasioImage> modeHand_AdjustHand_Pos3 =
                new Dictionary<HandType, CasioImage>
                {
                     { HandType.Function, hand3_funcHand },
                     { HandType.Hour12Home, hand3_homeTimeHour12Hand },
                     { HandType.MinHome, hand3_homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(
                WatchMode.AdjustHand_Execute_Hand3,
                modeHand_AdjustHand_Pos3);
        }

        // 共通
        protected override void InitWatch_forGuideCategory()
        {
            // 文字盤
            CreateParts(WatchMode.GuideCategory, mFace_TokijiLayer);
            // Each guide sub-mode gets its own button views. WatchMode and WorldTime share the
            // four-part list that includes Button1; StopWatch, Timer and Alarm share a three-part
            // list without it.
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_WatchMode, mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_StopWatch, mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_Timer, mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_Alarm, mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_WorldTime, mBody_Buttons);

            // 針はない
        }

        // 共通
        protected override void InitWatch_forBluetoothOn()
        {
            // Unlike the menu builder, this one sets mCurrentWatchDisplayMode itself. It creates a
            // single set of parts with plain CreateParts and CreatePartsFromList, none of them on
            // mode-change lists.
            mCurrentWatchDisplayMode = WatchMode.BtOnGuidance;

            // 文字盤
            CreateParts(WatchMode.BtOnGuidance, mFace_MojibanLayer);
            CreateParts(WatchMode.BtOnGuidance, mFace_TokijiLayer);
            CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Bases);
            CreateParts(WatchMode.BtOnGuidance, mFace_FuncBaseLayer);
            CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Parts);
            CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Digital);

            // 針
            CasioImage funcHand =
                CreateParts(WatchMode.BtOnGuidance, mHand_Function);
            // All three hands use the white images that InitWatchParts stored under BtOnGuidance.
            CasioImage homeTimeHour12Hand =
                CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour12);
            CasioImage homeTimeMinuteHand =
                CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeMinute);

            // This is the only hand set for the view, registered under BtOnGuidance. Update finds
            // it because the display mode was set to the same key above.
            Dictionary<HandType, CasioImage> modeHand_Default =
                new Dictionary<HandType, CasioImage>()
                {
                    { HandType.Function, funcHand },
                    { HandType.Hour12Home, homeTimeHour12Hand },
                    { HandType.MinHome, homeTimeMinuteHand }
                };
            mModeChangeHandSetMap.Add(WatchMode.BtOnGuidance, modeHand_Default);
            // The function hand starts at -90, the GetFunctionAngle(0) position. The DST marks
            // start in the false state.
            ChangeImageAngle(modeHand_Default, HandType.Function, -90);
            ChangeAlternativeImage(mModeDSTMarkMap, false);

            // Resets this mode's digit indexes after the digit parts above exist.
            InitDigitArrayIndex(WatchMode.BtOnGuidance);
        }
        
        // 共通
        protected override void ChangePartsVisibleProperty(WatchMode aWatchMode)
        {
            // Loops over a copy of the keys. For every registered sub-mode it shows the views when
            // the key equals aWatchMode and hides them otherwise.
            List<WatchMode> keys =
                new List<WatchMode>(mModeChangeListMap.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                WatchMode key = keys[i];
                if (mModeChangeListMap.TryGetValue(key,
                    out List<PartAndView> vParts))
                {
                    // GetHandOpacity(key) is looked up once per sub-mode and applied only to that
                    // sub-mode's visible views.
                    double handOpacity = GetHandOpacity(key);
                    foreach (PartAndView part in vParts)
                    {
                        // 表示非表示
                        part.View.IsVisible = (key == aWatchMode);
                        // 透明度
                        if (part.Part != mParts_Hand_FuncHand_Half)
                        {
                            // Views of mParts_Hand_FuncHand_Half keep their existing opacity, and
                            // hidden views keep theirs as well.
                            if (key == aWatchMode)
                            {
                                part.View.Opacity = handOpacity;
                            }
                        }
                    }
                }
                
            }
        }

        // 共通
        private void AdJustHandsHomeTime(WatchMode aWatchMode, DateTime aDateTime)
        {
            // Looks up the hand set for the mode and turns it to the given time. A mode without a
            // hand set is skipped.
            Dictionary<HandType, CasioImage> handSet = GetHandMap(aWatchMode);
            if (handSet != null)
            {
                AdJustHandsHomeTime(handSet, new HandAngles(aDateTime));
            }
        }

        // 共通
        private void AdJustHandsHomeTime(Dictionary<HandType, CasioImage> aHandSet,
            HandAngles aAngles)
        {
            // Only the hour and minute hands are set. The function hand keeps whatever angle it
            // already had.
            ChangeImageAngle(aHandSet, HandType.Hour12Home, aAngles.Hour12Angle);
            ChangeImageAngle(aHandSet, HandType.MinHome, aAngles.MinuteAngle);
        }

        // 共通
        private void ChangeDigitArrayImage(WatchMode aWatchMode,
            DateTime aHomeTime, DateTime aWorldTime)
        {
            string dtHome;
            string dtWt;
            // Invariant abbreviated day names run Sun, Mon, Tue and onward, in the same
            // Sunday-first order as WeekDays, so the index found is the WeekDays slot.
            string[] weekdays = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;
            // Slots not written by the chosen branch stay 0. World time leaves the date slots at
            // 0, and home time leaves the time slots at 0.
            int[] position = new int[(int)DigitPos.NumDigit];
            // 世界時
            if (aWatchMode == WatchMode.CasioMenu_WorldTimeTop)
            {
                if (Is24HourClock)
                {
                    // The single 't' yields the first letter of the invariant AM/PM designator.
                    // For example, 13:05:09 formats as "P 13 05 09", so the hour digits sit at
                    // indexes 2 and 3, the minutes at 5 and 6, and the seconds at 8 and 9.
                    dtWt = aWorldTime.ToString("t HH mm ss", CultureInfo.InvariantCulture);
                    // AM/PM 24時間指定では非表示とする。
                    position[(int)DigitPos.AmPm] = 0;
                }
                else
                {
                    // 12-hour form. For example, 13:05:09 gives "P 01 05 09", so Hour1 is 0 and
                    // Hour0 is 1, and 'P' sets the AM/PM slot to 1.
                    dtWt = aWorldTime.ToString("t hh mm ss", CultureInfo.InvariantCulture);
                    // 'A' gives 0 and 'P' gives 1, choosing between the two entries of the AM/PM
                    // arrays.
                    position[(int)DigitPos.AmPm] = ("AP").IndexOf(dtWt[0]);
                }
                // IndexOf a digit character in "0123456789" equals its numeric value. For example,
                // '7' gives 7.
                position[(int)DigitPos.Hour1] = ("0123456789").IndexOf(dtWt[2]);
                position[(int)DigitPos.Hour0] = ("0123456789").IndexOf(dtWt[3]);
                position[(int)DigitPos.Minute1] = ("0123456789").IndexOf(dtWt[5]);
                position[(int)DigitPos.Minute0] = ("0123456789").IndexOf(dtWt[6]);
                position[(int)DigitPos.Second1] = ("0123456789").IndexOf(dtWt[8]);
                position[(int)DigitPos.Second0] = ("0123456789").IndexOf(dtWt[9]);
            }
            // 時刻
            else
            {
                // Home time formats as "P 03 07 Tue" for a PM time on day 7 of month 3 that is a
                // Tuesday. Month digits sit at 2 and 3, day digits at 5 and 6, and the day name
                // starts at 8.
                dtHome = aHomeTime.ToString("t MM dd ddd", CultureInfo.InvariantCulture);
                if (Is24HourClock)
                {
                    // AM/PM 24時間指定では非表示とする。
                    position[(int)DigitPos.AmPm] = 0;
                }
                else
                {
                    // In 12-hour mode the AM/PM slot comes from the designator letter at index 0,
                    // even though no hour digits are written here.
                    position[(int)DigitPos.AmPm] = ("AP").IndexOf(dtHome[0]);
                }
                // Month tens uses the zero-suppressed array. Month 3 gives tens index 0, the
                // L0_w_blank entry, and units index 3.
                position[(int)DigitPos.Month1] = ("0123456789").IndexOf(dtHome[2]);
                position[(int)DigitPos.Month0] = ("0123456789").IndexOf(dtHome[3]);
                position[(int)DigitPos.Day1] = ("0123456789").IndexOf(dtHome[5]);
                position[(int)DigitPos.Day0] = ("0123456789").IndexOf(dtHome[6]);
                // Substring(8) takes the abbreviated day. For example, "Tue" is found at 2 in the
                // invariant names, which selects the Tuesday image.
                position[(int)DigitPos.Week] = Array.IndexOf(weekdays, dtHome.Substring(8));
            }

            // A mode with no registered digit array is left untouched.
            if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode,
                    out PartAndView[] parts))
            {
                ChangeAlternativeImage(parts, position);
            }
        }

        // 共通
        private void ChangeDigitalPartImage(WatchMode aWatchMode,
            DigitalPart aPart, int aValue)
        {
            // "00" pads to at least two digits, and only the first two characters are read. For
            // example, 7 gives "07", so the positions are 0 and 7.
            string value = aValue.ToString("00");
            int[] position = new int[2];
            position[0] = ("0123456789").IndexOf(value[0]);
            position[1] = ("0123456789").IndexOf(value[1]);
            if (mModeChangeDigitArrayMap.TryGetValue(
                    aWatchMode, out PartAndView[] parts))
            {
                // target holds the one or two views to change, in the same order as position.
                PartAndView[] target = new PartAndView[2];
                switch (aPart)
                {
                    case DigitalPart.AmPm:
                        // AM/PM takes aValue itself as the index, 0 or 1. The second entry is null
                        // because the AM/PM mark has a single slot.
                        position[0] = aValue;
                        position[1] = 0;
                        target[0] = parts[(int)DigitPos.AmPm];
                        target[1] = null;
                        break;

                    // Hour 9 gives tens 0, which selects L0_w_blank in the zero-suppressed hour
                    // array, and units 9.
                    case DigitalPart.Hour:
                        target[0] = parts[(int)DigitPos.Hour1];
                        target[1] = parts[(int)DigitPos.Hour0];
                        break;

                    case DigitalPart.Minute:
                        target[0] = parts[(int)DigitPos.Minute1];
                        target[1] = parts[(int)DigitPos.Minute0];
                        break;

                    // Seconds views exist only in modes whose digit list includes them, such as
                    // the world time menu sub-mode.
                    case DigitalPart.Second:
                        target[0] = parts[(int)DigitPos.Second1];
                        target[1] = parts[(int)DigitPos.Second0];
                        break;

                    case DigitalPart.Month:
                        target[0] = parts[(int)DigitPos.Month1];
                        target[1] = parts[(int)DigitPos.Month0];
                        break;

                    case DigitalPart.Day:
                        target[0] = parts[(int)DigitPos.Day1];
                        target[1] = parts[(int)DigitPos.Day0];
                        break;

                    case DigitalPart.Week:
                        // The weekday index, for example 1 for Monday, goes straight into the
                        // single Week slot.
                        position[0] = aValue;
                        position[1] = 0;
                        target[0] = parts[(int)DigitPos.Week];
                        target[1] = null;
                        break;
                }
                // The two-entry arrays are applied together. For single-slot parts the second
                // entry is null.
                ChangeAlternativeImage(target, position);
            }
        }

        protected override void AppendModeChangeDigitList(WatchMode aWatchMode,
            WParts aPart, CasioImage aImage)
        {
            // Keeps the base registration and also records Bluetooth parts per mode. The cast
            // assumes every part passed here is a WPartsQXR500, as every descriptor in this class
            // is.
            base.AppendModeChangeDigitList(aWatchMode, aPart, aImage);
            WPartsQXR500 part = (WPartsQXR500)aPart;
            if (part.IsBluetoothPart)
            {
                PartAndView partAndView =
                    new PartAndView(aPart, aImage);
                // A second Bluetooth part for the same mode would make Add throw. Each menu
                // sub-mode list contains one Bluetooth part.
                mBluetoothMarkMap.Add(aWatchMode, partAndView);
            }

        }

        /// <summary>
        /// Adds per-mode entries to the instance dictionaries before any view is built. The
        /// constructor calls it once; a second call would throw on the duplicate keys passed to
        /// Dictionary.Add.
        /// </summary>
        protected override void InitWatchParts(WatchMode aWatchMode)
        {
            List<WParts> wList;
            switch (aWatchMode)
            {
                case WatchMode.CasioMenu:
                    // Only the world time sub-mode gets its own LCD bases, the blue pair.
                    mFace_LCD_Bases.Add(
                        WatchMode.CasioMenu_WorldTimeTop,
                        new List<WParts>
                        {
                            mParts_Face_LCD_Left_Blue,
                            mParts_Face_LCD_Right_Blue,
                        });
                    // GuideTop, StopWatchTop and UtilityTop use the same three parts: DST, AM/PM
                    // and the Bluetooth part built on L0_w_blank with BluetoothParts as
                    // alternatives. WorldTimeTop uses the blue set.
                    mFace_LCD_Parts.Add(
                        WatchMode.CasioMenu_GuideTop,
                        new List<WParts>
                        {
                            mParts_Face_DST,
                            mParts_Face_TimeP,
                            mParts_Face_BT_Swtch
                        });
                    mFace_LCD_Parts.Add(
                        WatchMode.CasioMenu_StopWatchTop,
                        new List<WParts>
                        {
                            mParts_Face_DST,
                            mParts_Face_TimeP,
                            mParts_Face_BT_Swtch
                        });
                    mFace_LCD_Parts.Add(
                        WatchMode.CasioMenu_WorldTimeTop,
                        new List<WParts>
                        {
                            mParts_Face_DST_Blue,
                            mParts_Face_TimeP_Blue,
                            mParts_Face_BT_Blue
                        });
                    mFace_LCD_Parts.Add(
                        WatchMode.CasioMenu_UtilityTop,
                        new List<WParts>
                        {
                            mParts_Face_DST,
                            mParts_Face_TimeP,
                            mParts_Face_BT_Swtch
                        });

                    // World time shows the time instead of the date: seconds, hours, colon and
                    // minutes, all blue. This list is what gives the seconds digits views at all.
                    wList =
                        new List<WParts>
                        {
                            mParts_Face_TimeS1_Blue,
                            mParts_Face_TimeS0_Blue,
                            mParts_Face_TimeH1_Blue,
                            mParts_Face_TimeH0_Blue,
                            mParts_Face_TimeColon_Blue,
                            mParts_Face_TimeM1_Blue,
                            mParts_Face_TimeM0_Blue,
                        };
                    mFace_LCD_Digital.Add(
                        WatchMode.CasioMenu_WorldTimeTop, wList);

                    // Only GuideTop and WorldTimeTop get their own function hand.
                    // mParts_Hand_FuncHand_WT uses the same image as the plain hand and differs
                    // only in DigitPos.
                    mHand_Function.Add(WatchMode.CasioMenu_GuideTop,
                        mParts_Hand_FuncHand_White);
                    mHand_Function.Add(WatchMode.CasioMenu_WorldTimeTop,
                        mParts_Hand_FuncHand_WT);

                    // GuideTop, StopWatchTop and WorldTimeTop get white hour and minute hands.
                    // UtilityTop has no entry of its own.
                    mHand_HomeTimeHour12.Add(
                        WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(
                        WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(
                        WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeHour12_White);

                    mHand_HomeTimeMinute.Add(
                        WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(
                        WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(
                        WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeMinute_White);
                    break;

                // The Bluetooth guidance screen gets white function, hour and minute hands. Its
                // face parts come only from the Default entries.
                case WatchMode.BtOnGuidance:
                    mHand_Function.Add(WatchMode.BtOnGuidance, mParts_Hand_FuncHand_White);
                    mHand_HomeTimeHour12.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeMinute.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeMinute_White);
                    break;

                // In Hand1_2 the tokiji and the hour and minute hands are white while the function
                // base and function hand are half opacity. Hand3 reverses this, and Select pairs
                // half tokiji and base with white hands.
                case WatchMode.AdjustHand:
                    mFace_MojibanLayer.Add(
                        WatchMode.AdjustHand,
                        mParts_Face_Timepiece_Half);
                    mFace_TokijiLayer.Add(
                        WatchMode.AdjustHand_Select,
                        mParts_Face_Tokiji_Half);
                    mFace_TokijiLayer.Add(
                        WatchMode.AdjustHand_Execute_Hand1_2,
                        mParts_Face_Tokiji_White);
                    mFace_TokijiLayer.Add(
                        WatchMode.AdjustHand_Execute_Hand3,
                        mParts_Face_Tokiji_Half);

                    mFace_LCD_Bases.Add(
                        WatchMode.AdjustHand,
                        new List<WParts>
                        {
                            mParts_Face_LCD_Left_Half,
                            mParts_Face_LCD_Right_Half
                        });
                    mFace_FuncBaseLayer.Add(
                        WatchMode.AdjustHand_Select,
                        mParts_Face_FuncBase_Half);
                    mFace_FuncBaseLayer.Add(
                        WatchMode.AdjustHand_Execute_Hand1_2,
                        mParts_Face_FuncBase_Half);
                    mFace_FuncBaseLayer.Add(
                        WatchMode.AdjustHand_Execute_Hand3,
                        mParts_Face_FuncBase_White);

                    mHand_Function.Add(
                        WatchMode.AdjustHand_Select,
                        mParts_Hand_FuncHand_White);
                    mHand_Function.Add(
                        WatchMode.AdjustHand_Execute_Hand1_2,
                        mParts_Hand_FuncHand_Half);
                    mHand_Function.Add(
                        WatchMode.AdjustHand_Execute_Hand3,
                        mParts_Hand_FuncHand_White);


                    mHand_HomeTimeHour12.Add(
                        WatchMode.AdjustHand_Select,
                        mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(
                        WatchMode.AdjustHand_Execute_Hand1_2,
                        mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(
                        WatchMode.AdjustHand_Execute_Hand3,
                        mParts_Hand_HomeTimeHour12_Half);

                    mHand_HomeTimeMinute.Add(
                        WatchMode.AdjustHand_Select,
                        mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(
                        WatchMode.AdjustHand_Execute_Hand1_2,
                        mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(
                        WatchMode.AdjustHand_Execute_Hand3,
                        mParts_Hand_HomeTimeMinute_Half);
                    break;

                case WatchMode.GuideCategory:
                    // One list instance is stored under two keys, so a change to it affects both
                    // sub-modes.
                    wList =
                        new List<WParts>
                        {
                            mParts_Body_Button1,
                            mParts_Body_Button2,
                            mParts_Body_Button3,
                            mParts_Body_ButtonR
                        };
                    mBody_Buttons.Add(WatchMode.GuideCate_WatchMode, wList);
                    mBody_Buttons.Add(WatchMode.GuideCate_WorldTime, wList);
                    // The second list leaves out Button1 and is shared by StopWatch, Timer and
                    // Alarm.
                    wList =
                        new List<WParts>
                        {
                            mParts_Body_Button2,
                            mParts_Body_Button3,
                            mParts_Body_ButtonR
                        };
                    mBody_Buttons.Add(WatchMode.GuideCate_StopWatch, wList);
                    mBody_Buttons.Add(WatchMode.GuideCate_Timer, wList);
                    mBody_Buttons.Add(WatchMode.GuideCate_Alarm, wList);
                    break;

                case WatchMode.GuideDetail_ScheduleTimer:
                    // The detail screen shows the same four buttons as the WatchMode and WorldTime
                    // categories. This is a separate list instance.
                    wList =
                        new List<WParts>
                        {
                            mParts_Body_Button1,
                            mParts_Body_Button2,
                            mParts_Body_Button3,
                            mParts_Body_ButtonR
                        };
                    mBody_Buttons.Add(WatchMode.GuideDetail_ScheduleTimer, wList);
                    break;

                // GuideDetail_Connect registers nothing, so the default constructor path creates
                // no buttons for it.
                case WatchMode.GuideDetail_Connect:
                    break;

                default:
                    break;
            }
        }

        protected override void InitWatchModelResources()
        {
            // Maps each PartsId to its resource name for GetImageSource. Dictionary.Add throws on
            // a repeated id, so each id may appear only once in this table.
            mPartsResources.Add(PartsId.L22_w_guide_btns3, "qx_r500_watch_guide_btns3");
            mPartsResources.Add(PartsId.L21_w_guide_btns2, "qx_r500_watch_guide_btns2");
            mPartsResources.Add(PartsId.L20_w_guide_btns1, "qx_r500_watch_guide_btns1");
            mPartsResources.Add(PartsId.L19_w_guide_btnsr, "qx_r500_watch_guide_btns_ryuzu");
            mPartsResources.Add(PartsId.L17_w_hand_main_m, "qx_r500_watch_hand_main_m_normal");
            mPartsResources.Add(PartsId.L17_w_hand_main_m_white, "qx_r500_watch_hand_main_m_white");
            mPartsResources.Add(PartsId.L17_w_hand_main_m_blue, "qx_r500_watch_hand_main_m_blue");
            mPartsResources.Add(PartsId.L16_w_hand_main_h, "qx_r500_watch_hand_main_h_normal");
            mPartsResources.Add(PartsId.L16_w_hand_main_h_white, "qx_r500_watch_hand_main_h_white");
            mPartsResources.Add(PartsId.L16_w_hand_main_h_blue, "qx_r500_watch_hand_main_h_blue");
            mPartsResources.Add(PartsId.L12_w_hand_mode, "qx_r500_watch_hand_mode_normal");
            mPartsResources.Add(PartsId.L12_w_hand_mode_white, "qx_r500_watch_hand_mode_normal_white");
            mPartsResources.Add(PartsId.L12_w_hand_mode_blue, "qx_r500_watch_hand_mode_normal_blue");
            mPartsResources.Add(PartsId.L10_w_base_mode, "qx_r500_watch_base_mode");
            mPartsResources.Add(PartsId.L10_w_base_mode_white, "qx_r500_watch_base_mode_white");
            mPartsResources.Add(PartsId.L10_w_base_mode_blue, "qx_r500_watch_base_mode_blue");
            // Left digit ids 00 to 09 back the Digits and zero-suppressed arrays; the right digit
            // ids below back Digits_Second.
            mPartsResources.Add(PartsId.L31_w_num_00_left, "qx_r500_watch_base_left_00");
            mPartsResources.Add(PartsId.L31_w_num_00_left_white, "qx_r500_watch_base_left_00_white");
            mPartsResources.Add(PartsId.L31_w_num_00_left_blue, "qx_r500_watch_base_left_00_blue");
            mPartsResources.Add(PartsId.L31_w_num_01_left, "qx_r500_watch_base_left_01");
            mPartsResources.Add(PartsId.L31_w_num_01_left_white, "qx_r500_watch_base_left_01_white");
            mPartsResources.Add(PartsId.L31_w_num_01_left_blue, "qx_r500_watch_base_left_01_blue");
            mPartsResources.Add(PartsId.L31_w_num_02_left, "qx_r500_watch_base_left_02");
            mPartsResources.Add(PartsId.L31_w_num_02_left_white, "qx_r500_watch_base_left_02_white");
            mPartsResources.Add(PartsId.L31_w_num_02_left_blue, "qx_r500_watch_base_left_02_blue");
            mPartsResources.Add(PartsId.L31_w_num_03_left, "qx_r500_watch_base_left_03");
            mPartsResources.Add(PartsId.L31_w_num_03_left_white, "qx_r500_watch_base_left_03_white");
            mPartsResources.Add(PartsId.L31_w_num_03_left_blue, "qx_r500_watch_base_left_03_blue");
            mPartsResources.Add(PartsId.L31_w_num_04_left, "qx_r500_watch_base_left_04");
            mPartsResources.Add(PartsId.L31_w_num_04_left_white, "qx_r500_watch_base_left_04_white");
            mPartsResources.Add(PartsId.L31_w_num_04_left_blue, "qx_r500_watch_base_left_04_blue");
            mPartsResources.Add(PartsId.L31_w_num_05_left, "qx_r500_watch_base_left_05");
            mPartsResources.Add(PartsId.L31_w_num_05_left_white, "qx_r500_watch_base_left_05_white");
            mPartsResources.Add(PartsId.L31_w_num_05_left_blue, "qx_r500_watch_base_left_05_blue");
            mPartsResources.Add(PartsId.L31_w_num_06_left, "qx_r500_watch_base_left_06");
            mPartsResources.Add(PartsId.L31_w_num_06_left_white, "qx_r500_watch_base_left_06_white");
            mPartsResources.Add(PartsId.L31_w_num_06_left_blue, "qx_r500_watch_base_left_06_blue");
            mPartsResources.Add(PartsId.L31_w_num_07_left, "qx_r500_watch_base_left_07");
            mPartsResources.Add(PartsId.L31_w_num_07_left_white, "qx_r500_watch_base_left_07_white");
            mPartsResources.Add(PartsId.L31_w_num_07_left_blue, "qx_r500_watch_base_left_07_blue");
            mPartsResources.Add(PartsId.L31_w_num_08_left, "qx_r500_watch_base_left_08");
            mPartsResources.Add(PartsId.L31_w_num_08_left_white, "qx_r500_watch_base_left_08_white");
            mPartsResources.Add(PartsId.L31_w_num_08_left_blue, "qx_r500_watch_base_left_08_blue");
            mPartsResources.Add(PartsId.L31_w_num_09_left, "qx_r500_watch_base_left_09");
            mPartsResources.Add(PartsId.L31_w_num_09_left_white, "qx_r500_watch_base_left_09_white");
            mPartsResources.Add(PartsId.L31_w_num_09_left_blue, "qx_r500_watch_base_left_09_blue");
            mPartsResources.Add(PartsId.L31_w_num_00_right, "qx_r500_watch_base_right_00");
            mPartsResources.Add(PartsId.L31_w_num_00_right_blue, "qx_r500_watch_base_right_00_blue");
            mPartsResources.Add(PartsId.L31_w_num_01_right, "qx_r500_watch_base_right_01");
            mPartsResources.Add(PartsId.L31_w_num_01_right_blue, "qx_r500_watch_base_right_01_blue");
            mPartsResources.Add(PartsId.L31_w_num_02_right, "qx_r500_watch_base_right_02");
            mPartsResources.Add(PartsId.L31_w_num_02_right_blue, "qx_r500_watch_base_right_02_blue");
            mPartsResources.Add(PartsId.L31_w_num_03_right, "qx_r500_watch_base_right_03");
            mPartsResources.Add(PartsId.L31_w_num_03_right_blue, "qx_r500_watch_base_right_03_blue");
            mPartsResources.Add(PartsId.L31_w_num_04_right, "qx_r500_watch_base_right_04");
            mPartsResources.Add(PartsId.L31_w_num_04_right_blue, "qx_r500_watch_base_right_04_blue");
            mPartsResources.Add(PartsId.L31_w_num_05_right, "qx_r500_watch_base_right_05");
            mPartsResources.Add(PartsId.L31_w_num_05_right_blue, "qx_r500_watch_base_right_05_blue");
            mPartsResources.Add(PartsId.L31_w_num_06_right, "qx_r500_watch_base_right_06");
            mPartsResources.Add(PartsId.L31_w_num_06_right_blue, "qx_r500_watch_base_right_06_blue");
            mPartsResources.Add(PartsId.L31_w_num_07_right, "qx_r500_watch_base_right_07");
            mPartsResources.Add(PartsId.L31_w_num_07_right_blue, "qx_r500_watch_base_right_07_blue");
            mPartsResources.Add(PartsId.L31_w_num_08_right, "qx_r500_watch_base_right_08");
            mPartsResources.Add(PartsId.L31_w_num_08_right_blue, "qx_r500_watch_base_right_08_blue");
            mPartsResources.Add(PartsId.L31_w_num_09_right, "qx_r500_watch_base_right_09");
            mPartsResources.Add(PartsId.L31_w_num_09_right_blue, "qx_r500_watch_base_right_09_blue");
            // Day ids run Sunday to Saturday, matching the WeekDays order that weekday indexes
            // select.
            mPartsResources.Add(PartsId.L31_w_sunday, "qx_r500_watch_base_right_su");
            mPartsResources.Add(PartsId.L31_w_sunday_blue, "qx_r500_watch_base_right_su_blue");
            mPartsResources.Add(PartsId.L31_w_monday, "qx_r500_watch_base_right_mo");
            mPartsResources.Add(PartsId.L31_w_monday_blue, "qx_r500_watch_base_right_mo_blue");
            mPartsResources.Add(PartsId.L31_w_tuesday, "qx_r500_watch_base_right_tu");
            mPartsResources.Add(PartsId.L31_w_tuesday_blue, "qx_r500_watch_base_right_tu_blue");
            mPartsResources.Add(PartsId.L31_w_wednesday, "qx_r500_watch_base_right_we");
            mPartsResources.Add(PartsId.L31_w_wednesday_blue, "qx_r500_watch_base_right_we_blue");
            mPartsResources.Add(PartsId.L31_w_thursday, "qx_r500_watch_base_right_th");
            mPartsResources.Add(PartsId.L31_w_thursday_blue, "qx_r500_watch_base_right_th_blue");
            mPartsResources.Add(PartsId.L31_w_friday, "qx_r500_watch_base_right_fr");
            mPartsResources.Add(PartsId.L31_w_friday_blue, "qx_r500_watch_base_right_fr_blue");
            mPartsResources.Add(PartsId.L31_w_saturday, "qx_r500_watch_base_right_sa");
            mPartsResources.Add(PartsId.L31_w_saturday_blue, "qx_r500_watch_base_right_sa_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_dot, "qx_r500_watch_base_left_dot");
            mPartsResources.Add(PartsId.L31_w_lcd_dot_white, "qx_r500_watch_base_left_dot_white");
            mPartsResources.Add(PartsId.L31_w_lcd_dot_blue, "qx_r500_watch_base_left_dot_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_colon, "qx_r500_watch_base_left_colon");
            mPartsResources.Add(PartsId.L31_w_lcd_colon_white, "qx_r500_watch_base_left_colon_white");
            mPartsResources.Add(PartsId.L31_w_lcd_colon_blue, "qx_r500_watch_base_left_colon_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_p, "qx_r500_watch_base_left_p");
            mPartsResources.Add(PartsId.L31_w_lcd_p_white, "qx_r500_watch_base_left_p_white");
            mPartsResources.Add(PartsId.L31_w_lcd_p_blue, "qx_r500_watch_base_left_p_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_dst, "qx_r500_watch_base_left_dst");
            mPartsResources.Add(PartsId.L31_w_lcd_dst_white, "qx_r500_watch_base_left_dst_white");
            mPartsResources.Add(PartsId.L31_w_lcd_dst_blue, "qx_r500_watch_base_left_dst_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_ble, "qx_r500_watch_base_left_bluetooth");
            mPartsResources.Add(PartsId.L31_w_lcd_ble_white, "qx_r500_watch_base_left_bluetooth_white");
            mPartsResources.Add(PartsId.L31_w_lcd_ble_blue, "qx_r500_watch_base_left_bluetooth_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_lt, "qx_r500_watch_base_left_lt");
            mPartsResources.Add(PartsId.L31_w_lcd_lt_white, "qx_r500_watch_base_left_lt_white");
            mPartsResources.Add(PartsId.L31_w_lcd_lt_blue, "qx_r500_watch_base_left_lt_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_airplane, "qx_r500_watch_base_left_airplane");
            mPartsResources.Add(PartsId.L31_w_lcd_airplane_white, "qx_r500_watch_base_left_airplane_white");
            mPartsResources.Add(PartsId.L31_w_lcd_airplane_blue, "qx_r500_watch_base_left_airplane_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_hnd, "qx_r500_watch_base_left_hnd");
            mPartsResources.Add(PartsId.L31_w_lcd_hnd_white, "qx_r500_watch_base_left_hnd_white");
            mPartsResources.Add(PartsId.L31_w_lcd_hnd_blue, "qx_r500_watch_base_left_hnd_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_alm, "qx_r500_watch_base_right_alm");
            mPartsResources.Add(PartsId.L31_w_lcd_alm_white, "qx_r500_watch_base_right_alm_white");
            mPartsResources.Add(PartsId.L31_w_lcd_alm_blue, "qx_r500_watch_base_right_alm_blue");
            mPartsResources.Add(PartsId.L31_w_lcd_sig, "qx_r500_watch_base_right_sig");
            mPartsResources.Add(PartsId.L31_w_lcd_sig_white, "qx_r500_watch_base_right_sig_white");
            mPartsResources.Add(PartsId.L31_w_lcd_sig_blue, "qx_r500_watch_base_right_sig_blue");
            mPartsResources.Add(PartsId.L9_w_base_lcd_right, "qx_r500_watch_base_right");
            mPartsResources.Add(PartsId.L9_w_base_lcd_right_white, "qx_r500_watch_base_right_white");
            mPartsResources.Add(PartsId.L9_w_base_lcd_right_blue, "qx_r500_watch_base_right_blue");
            mPartsResources.Add(PartsId.L8_w_base_lcd_left, "qx_r500_watch_base_left");
            mPartsResources.Add(PartsId.L8_w_base_lcd_left_white, "qx_r500_watch_base_left_white");
            mPartsResources.Add(PartsId.L8_w_base_lcd_left_blue, "qx_r500_watch_base_left_blue");
            mPartsResources.Add(PartsId.L5_w_tokiji, "qx_r500_watch_tokiji");
            mPartsResources.Add(PartsId.L5_w_tokiji_white, "qx_r500_watch_tokiji_white");
            mPartsResources.Add(PartsId.L4_w_mojiban, "qx_r500_watch_mojiban");
            mPartsResources.Add(PartsId.L2_w_base, "qx_r500_watch_base");
            mPartsResources.Add(PartsId.L1_w_bg, "qx_r500_watch_bg");
            mPartsResources.Add(PartsId.L1_w_guide_base, "qx_r500_guide_base");
            mPartsResources.Add(PartsId.L0_w_blank, "");
        }

        /// <summary>
        /// Part descriptor whose constructor sets size and offsets from its category. Object
        /// initializers on the static fields run after the constructor, so any Width, Height or
        /// OffsetX given there overrides these values, as with OffsetX 36 on the first seconds
        /// digit.
        /// </summary>
        private class WPartsQXR500 : WParts
        {
            // 機能針・時刻針
            internal override bool IsFlashHands =>
                mPartsCategory == PartsCate.FunctionHand
                || mPartsCategory == PartsCate.HomeTimeHands;

            // デジタル数字
            internal override bool IsDigitalDigit =>
                mPartsCategory == PartsCate.TimeP
                || (PartsCate.TimeS <= mPartsCategory && mPartsCategory <= PartsCate.DateM1);

            // 夏時間マーク
            internal override bool IsDSTPart =>
                mPartsCategory == PartsCate.TimeDST;

            // Bluetooth
            internal bool IsBluetoothPart =>
                mPartsCategory == PartsCate.LCDBluetooth;

            /// <summary>
            /// Categories not listed here, such as Outer and DateDot's neighbours handled
            /// elsewhere, keep the base defaults; the order of case labels has no effect.
            /// </summary>
            internal WPartsQXR500(PartsCate aPartCategory)
                : base(aPartCategory)
            {
                switch (mPartsCategory)
                {
                    default:
                        break;

                    // The dial is a 200 square centred with zero offsets.
                    case PartsCate.Face:
                        mSize = 200.0;
                        this.OffsetX = 0.0;
                        this.OffsetY = 0.0;
                        Width = mSize;
                        Height = mSize;
                        break;

                    // The function window and the function hand share one 70 square at offsets -30
                    // and 30, so both occupy the same box.
                    case PartsCate.FunctionWindow:
                    case PartsCate.FunctionHand:
                        mSize = 70.0;
                        this.OffsetX = -30.0;
                        this.OffsetY = 30.0;
                        Width = mSize;
                        Height = mSize;
                        break;

                    // Home-time hands, the face base layer and the tokiji layer are 180 squares,
                    // the same value FlashGlassSize returns.
                    case PartsCate.HomeTimeHands:
                    case PartsCate.FaceBaseLayer:
                    case PartsCate.TokijiLayer:
                        mSize = 180.0;
                        this.OffsetX = 0.0;
                        this.OffsetY = 0.0;
                        Width = mSize;
                        Height = mSize;
                        break;

                    // Guide button overlays are 260 squares with zero offsets.
                    case PartsCate.GuideButton:
                        mSize = 260.0;
                        this.OffsetX = 0.0;
                        this.OffsetY = 0.0;
                        Width = mSize;
                        Height = mSize;
                        break;

                    // The outside button part is 270 by 260 and sets no mSize.
                    case PartsCate.WatchOutSide:
                        this.OffsetX = 0.0;
                        this.OffsetY = 0.0;
                        Width = 270.0;
                        Height = 260.0;
                        break;

                    // The left LCD base and the Bluetooth, DST and AM/PM marks share one 79 by 39
                    // box at X 21 and Y -21. Both origin flags are set.
                    case PartsCate.LCDWindowLeft:
                    case PartsCate.LCDBluetooth:
                    case PartsCate.TimeDST:
                    case PartsCate.TimeP:
                        this.OffsetX = 21.0;
                        this.OffsetY = -21.0;
                        Width = 79.0;
                        Height = 39.0;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;

                    // The right LCD base is a 36 square at X 55 on the same Y as the left one.
                    case PartsCate.LCDWindowRight:
                        mSize = 36.0;
                        this.OffsetX = 55.0;
                        this.OffsetY = -21.0;
                        Width = mSize;
                        Height = mSize;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;

                    // Colon and date dot share X -16, between the tens pair at -37 and -25 and the
                    // units pair at -7 and 5 that the digit initializers set.
                    case PartsCate.TimeColon:
                    case PartsCate.DateDot:
                        this.OffsetX = -16.0;
                        this.OffsetY = -21.0;
                        Width = 9.0;
                        Height = 22.0;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;

                    // The weekday part is 23 by 19 at X 48 and Y -28.
                    case PartsCate.FaceWeek:
                        this.OffsetX = 48.0;
                        this.OffsetY = -28.0;
                        Width = 23.0;
                        Height = 19.0;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;

                    // Seconds digits are 8 wide. Their initializers place them at X 36 and 46, 10
                    // apart.
                    case PartsCate.FaceSecond:
                        this.OffsetX = 0.0;
                        this.OffsetY = -28.0;
                        Width = 8.0;
                        Height = 19.0;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;

                    // Hour, minute and date digits are 9 wide at Y -25. Their initializers space
                    // each pair 12 apart.
                    case PartsCate.FaceTime:
                    case PartsCate.FaceDate:
                        this.OffsetX = 0.0;
                        this.OffsetY = -25.0;
                        Width = 9.0;
                        Height = 22.0;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;
                }
            }
        }

        private class HandAnglesQXR500 : HandAngles
        {
            /// <summary>
            /// Only HomeTime is specialised, with CalcAngles(22, 8, 20). Other types keep whatever
            /// the base constructor produced.
            /// </summary>
            internal HandAnglesQXR500(HWType aType) : base(aType)
            {
                switch (aType)
                {
                    case HWType.HomeTime:
                        CalcAngles(22, 8, 20);
                        break;
                }
            }
        }

        // 機能針用
        private static class FuncHandAngles
        {
            /// <summary>
            /// STEP_COUNT steps of FUNC_STEP_ANGLE cover DEGREE_CIRCLE: 180 × 2 = 360.
            /// </summary>
            private const double DEGREE_CIRCLE = 360.0;  // 全360°
            private const int STEP_COUNT = 180;  // ステップ数
            private const int AL_SCALE = 152;  // アラーム暫定スケール

            private const int WT_SCALE = 163;  // 世界時スケール
            private const int FUNC_UNIT_SCALE = 1;

            /// <summary>
            /// GetFunctionAngle uses FUNC_START_ANGLE and FUNC_STEP_ANGLE as angle = -90 + 2 ×
            /// unit.
            /// </summary>
            internal const double FUNC_START_ANGLE = -90.0;  // 開始角度
            internal const double FUNC_STEP_ANGLE = 2.0;  // ステップ角度

            /// <summary>
            /// Equals FUNC_START_ANGLE + FUNC_STEP_ANGLE × AL_SCALE = -90 + 2 × 152 = 214.
            /// </summary>
            internal const double AL_ANGLE = 214.0;
            /// <summary>
            /// Equals -90 + 2 × WT_SCALE = -90 + 326 = 236. The world time menu sub-mode sets its
            /// function hand to this angle.
            /// </summary>
            internal const double WT_ANGLE = 236.0;
        }
    }
}
