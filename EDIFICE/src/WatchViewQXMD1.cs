/*
 * Draws one watch model as stacked image parts and keeps them in step with the time, the battery
 * level and the city DST flags. Static WPartsQXMD1 descriptors (resource id, size, offsets,
 * opacity, alternative images) are grouped per WatchMode in instance dictionaries, each of which
 * has a Default entry from its field initializer. The constructor first lets InitWatchParts add
 * the entries for the requested mode and then runs exactly one init routine, which turns those
 * dictionaries into images, registers a hand set per display mode in mModeChangeHandSetMap and
 * collects DST parts in mDSTImageMap through AppendModeChangeDigitList. Afterwards Update turns
 * the three home-time hands and rewrites the digit images of the current display mode, the Adjust
 * methods change single hands, digits, the function hand or DST marks, and the Change...Mode
 * methods switch the visible display mode. InitWatchParts has to run before the init routine,
 * because the creation calls read the entries it adds.
 */
namespace EDIFICE
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using CASIO_Lib;
    using CASIO_UI_Kit;
    using Xamarin.Forms;

    /// <summary>
    /// WatchViewのサブクラスです。QXMD1用の表示処理を行います。
    ///   WatchView
    ///     WatchView_37
    ///     ・・・
    ///     WatchView_1271
    ///     WatchView_QF1_IQF1_MQF1_NVF1QB10TNVF10B10T_1
    ///     ・・・
    ///     WatchView_QXMD1
    ///     ・・・
    ///     WatchView_GMW5610_1
    ///     WatchView_G9300_1
    /// </summary>
    internal class WatchViewQXMD1 : WatchView
    {
        #region フィールド変数
        /// <summary>電池レベルと機能針角度の紐づけ</summary>
        private static readonly Dictionary<WatchConstants.BatteryLevel, double> mBatteryAngles = new Dictionary<WatchConstants.BatteryLevel, double>()
        {
            { WatchConstants.BatteryLevel.Full, 298 },
            { WatchConstants.BatteryLevel.High, 298 },
            { WatchConstants.BatteryLevel.MiddleHigh, 284 },
            { WatchConstants.BatteryLevel.Middle, 270 },
            { WatchConstants.BatteryLevel.MiddleLow, 270 },
            { WatchConstants.BatteryLevel.Low, 256 },
            { WatchConstants.BatteryLevel.Empty, 242 },
            { WatchConstants.BatteryLevel.Charge, 242 },
        };

        /// <summary>Width[px]</summary>
        internal const double MY_WIDTH = 274;

        /// <summary>Height[px]</summary>
        internal const double MY_HEIGHT = 480;

        /// <summary>
        /// Two-entry image table for the DST mark: index 0 is the blank part and index 1 the mark
        /// itself. It is the AltImages of mParts_Face_DST, so an alternative-image index of 0 or 1
        /// selects blank or mark.
        /// </summary>
        private static readonly PartsId[] DSTParts = new PartsId[]
        {
            PartsId.L0_w_blank, PartsId.L7_w_lcd_dst,
        };

        /// <summary>
        /// Blue counterpart of DSTParts with the same blank-then-mark order, used by
        /// mParts_Face_DST_Blue, the DST part of the WorldTimeTop screen.
        /// </summary>
        private static readonly PartsId[] DSTParts_Blue = new PartsId[]
        {
            PartsId.L0_w_blank, PartsId.L7_w_lcd_dst_blue,
        };

        /// <summary>
        /// AM/PM indicator table indexed by the AmPm digit: 0 shows nothing, 1 shows the P mark.
        /// ChangeDigitArrayImage writes 1 only for a 12-hour clock in the afternoon, since
        /// "AP".IndexOf maps 'A' to 0 and 'P' to 1. A 24-hour clock always writes 0 and so always
        /// shows the blank part.
        /// </summary>
        private static readonly PartsId[] Time_AMPM = new PartsId[]
        {
            PartsId.L0_w_blank, PartsId.L7_w_lcd_p,
        };

        /// <summary>
        /// Blue AM/PM table with the same order, 0 blank and 1 the P mark; mParts_Face_TimeP_Blue
        /// uses it in the WorldTimeTop LCD part list.
        /// </summary>
        private static readonly PartsId[] Time_AMPM_Blue = new PartsId[]
        {
            PartsId.L0_w_blank, PartsId.L7_w_lcd_p_blue,
        };

        /// <summary>
        /// Weekday images ordered Sunday to Saturday. The order must match
        /// CultureInfo.InvariantCulture AbbreviatedDayNames, which also starts at "Sun", because
        /// ChangeDigitArrayImage uses the position of the formatted day name as the index into this
        /// table. AdjustWeek's rounded value modulo 7 indexes it the same way, with 0 being Sunday.
        /// </summary>
        private static readonly PartsId[] WeekDays = new PartsId[]
        {
            PartsId.L8_w_sunday,
            PartsId.L8_w_monday,
            PartsId.L8_w_tuesday,
            PartsId.L8_w_wednesday,
            PartsId.L8_w_thursday,
            PartsId.L8_w_friday,
            PartsId.L8_w_saturday,
        };

        /// <summary>
        /// Blue weekday images in the same Sunday-first order as WeekDays, so any index that is
        /// valid for one table is valid for the other.
        /// </summary>
        private static readonly PartsId[] WeekDays_Blue = new PartsId[]
        {
            PartsId.L8_w_sunday_blue,
            PartsId.L8_w_monday_blue,
            PartsId.L8_w_tuesday_blue,
            PartsId.L8_w_wednesday_blue,
            PartsId.L8_w_thursday_blue,
            PartsId.L8_w_friday_blue,
            PartsId.L8_w_saturday_blue,
        };

        /// <summary>
        /// Digit table for the month tens position, where index 0 is the blank part instead of a
        /// zero image. A month formatted as "07" gives tens index 0 and draws nothing, while "12"
        /// gives index 1 and draws a one, so single-digit months appear without a leading zero.
        /// </summary>
        private static readonly PartsId[] Digits_Date_0Suppress = new PartsId[]
        {
            PartsId.L0_w_blank,
            PartsId.L8_w_num_01,
            PartsId.L8_w_num_02,
            PartsId.L8_w_num_03,
            PartsId.L8_w_num_04,
            PartsId.L8_w_num_05,
            PartsId.L8_w_num_06,
            PartsId.L8_w_num_07,
            PartsId.L8_w_num_08,
            PartsId.L8_w_num_09,
        };

        /// <summary>
        /// Full 0–9 digit table for the month units and both day positions; because the day tens
        /// digit also uses it, a day formatted as "05" still shows its leading zero.
        /// </summary>
        private static readonly PartsId[] Digits_Date = new PartsId[]
        {
            PartsId.L8_w_num_00,
            PartsId.L8_w_num_01,
            PartsId.L8_w_num_02,
            PartsId.L8_w_num_03,
            PartsId.L8_w_num_04,
            PartsId.L8_w_num_05,
            PartsId.L8_w_num_06,
            PartsId.L8_w_num_07,
            PartsId.L8_w_num_08,
            PartsId.L8_w_num_09,
        };

        /// <summary>
        /// Blue digit table for the world-time hour tens position, with index 0 blank: a 12-hour
        /// time of "09" draws only the 9, while "10" draws both digits.
        /// </summary>
        private static readonly PartsId[] Digits_Time_0Suppress_Blue = new PartsId[]
        {
            PartsId.L0_w_blank,
            PartsId.L8_w_wt_01_blue,
            PartsId.L8_w_wt_02_blue,
            PartsId.L8_w_wt_03_blue,
            PartsId.L8_w_wt_04_blue,
            PartsId.L8_w_wt_05_blue,
            PartsId.L8_w_wt_06_blue,
            PartsId.L8_w_wt_07_blue,
            PartsId.L8_w_wt_08_blue,
            PartsId.L8_w_wt_09_blue,
        };

        /// <summary>
        /// Blue 0–9 table for hour units, minutes and seconds on the world-time display; a zero in
        /// any of these positions is drawn, so 10:07:00 keeps all its zeros after the hour tens.
        /// </summary>
        private static readonly PartsId[] Digits_Time_Blue = new PartsId[]
        {
            PartsId.L8_w_wt_00_blue,
            PartsId.L8_w_wt_01_blue,
            PartsId.L8_w_wt_02_blue,
            PartsId.L8_w_wt_03_blue,
            PartsId.L8_w_wt_04_blue,
            PartsId.L8_w_wt_05_blue,
            PartsId.L8_w_wt_06_blue,
            PartsId.L8_w_wt_07_blue,
            PartsId.L8_w_wt_08_blue,
            PartsId.L8_w_wt_09_blue,
        };

        /// <summary>
        /// Background of the whole view. Its category Outer has no case in the WPartsQXMD1
        /// constructor switch, so its size comes only from this initializer and equals the
        /// BODY_WIDTH and BODY_HEIGHT the view reports. The constructor builds mWatchBody from this
        /// part in every mode.
        /// </summary>
        private static readonly WParts mParts_Body_Bg = new WPartsQXMD1(PartsCate.Outer)
        {
            ResId = PartsId.L1_w_bg,
            Width = MY_WIDTH,
            Height = MY_HEIGHT,
        };

        /// <summary>文字盤部品</summary>
        private static readonly WParts mParts_Face_LCD = new WPartsQXMD1(PartsCate.LCDWindow)
        {
            ResId = PartsId.L3_w_lcd_base,
        };
        /// <summary>
        /// Blue LCD base; InitWatchParts registers it only for the WorldTimeTop menu screen, and
        /// the other three menu screens have no entry of their own in mFace_LCD_Base.
        /// </summary>
        private static readonly WParts mParts_Face_LCD_Blue = new WPartsQXMD1(PartsCate.LCDWindow)
        {
            ResId = PartsId.L3_w_lcd_base_blue,
        };

        /// <summary>文字盤部品</summary>
        private static readonly WParts mParts_Face_LCD_Half = new WPartsQXMD1(PartsCate.LCDWindow)
        {
            ResId = PartsId.L3_w_lcd_base,
            Opacity = 0.5,
        };

        /// <summary>TokijiLayerParts</summary>
        private static readonly WParts mParts_Face_Tokiji_Inactive = new WPartsQXMD1(PartsCate.TokijiLayer)
        {
            ResId = PartsId.L4_w_tokiji,
        };

        /// <summary>TokijiLayerParts</summary>
        private static readonly WParts mParts_Face_Tokiji_White = new WPartsQXMD1(PartsCate.TokijiLayer)
        {
            ResId = PartsId.L4_w_tokiji_white,
        };

        /// <summary>文字盤部品</summary>
        private static readonly WParts mParts_Face_Tokiji_Half = new WPartsQXMD1(PartsCate.TokijiLayer)
        {
            ResId = PartsId.L4_w_tokiji,
            Opacity = 0.5,
        };

        /// <summary>文字盤部品</summary>
        private static readonly WParts mParts_Face_FuncBase = new WPartsQXMD1(PartsCate.FunctionWindow)
        {
            ResId = PartsId.L5_w_base_mode,
        };
        /// <summary>
        /// Blue function-window base with the same FunctionWindow geometry as mParts_Face_FuncBase:
        /// 80 px square, OffsetX 0 and OffsetY 42.5 from the constructor.
        /// </summary>
        private static readonly WParts mParts_Face_FuncBase_Blue = new WPartsQXMD1(PartsCate.FunctionWindow)
        {
            ResId = PartsId.L5_w_base_mode_blue,
        };

        /// <summary>文字盤部品</summary>
        private static readonly WParts mParts_Face_FuncBase_Half = new WPartsQXMD1(PartsCate.FunctionWindow)
        {
            ResId = PartsId.L5_w_base_mode,
            Opacity = 0.5,
        };

        /// <summary>文字盤部品</summary>
        private static readonly WParts mParts_Hand_FuncHand = new WPartsQXMD1(PartsCate.FunctionHand)
        {
            ResId = PartsId.L6_w_hand_mode,
        };
        /// <summary>
        /// Function hand for the WorldTimeTop menu screen: the same image as mParts_Hand_FuncHand,
        /// but with DigitPos set to 1, the only hand part in this class that sets DigitPos.
        /// </summary>
        private static readonly WParts mParts_Hand_FuncHand_WT = new WPartsQXMD1(PartsCate.FunctionHand)
        {
            ResId = PartsId.L6_w_hand_mode,
            DigitPos = 1,
        };
        /// <summary>
        /// White function hand; InitWatchParts assigns it to the AdjustHand_Select and
        /// AdjustHand_Execute_Hand4 steps.
        /// </summary>
        private static readonly WParts mParts_Hand_FuncHand_White = new WPartsQXMD1(PartsCate.FunctionHand)
        {
            ResId = PartsId.L6_w_hand_mode_white,
        };
        /// <summary>
        /// Blue function hand with the same 50 px FunctionHand geometry as the plain one.
        /// </summary>
        private static readonly WParts mParts_Hand_FuncHand_Blue = new WPartsQXMD1(PartsCate.FunctionHand)
        {
            ResId = PartsId.L6_w_hand_mode_blue,
        };
        /// <summary>
        /// Half-transparent function hand, assigned to the AdjustHand_Execute_Hand1_2 and
        /// AdjustHand_Execute_Hand3 steps.
        /// </summary>
        private static readonly WParts mParts_Hand_FuncHand_Half = new WPartsQXMD1(PartsCate.FunctionHand)
        {
            ResId = PartsId.L6_w_hand_mode,
            Opacity = 0.5,
        };

        /// <summary>
        /// AM/PM indicator that starts on the blank image and switches through Time_AMPM. DigitPos
        /// 0 is the value of DigitPos.AmPm, the first member of that enum.
        /// </summary>
        private static readonly WParts mParts_Face_TimeP = new WPartsQXMD1(PartsCate.TimeP)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Time_AMPM,
            DigitPos = 0,
        };
        /// <summary>
        /// Blue AM/PM indicator. Its TimeP category makes IsDigitalDigit true, and it sits in the
        /// WorldTimeTop LCD part list, the only list here that holds an AM/PM mark.
        /// </summary>
        private static readonly WParts mParts_Face_TimeP_Blue = new WPartsQXMD1(PartsCate.TimeP)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Time_AMPM_Blue,
            DigitPos = 0,
        };

        /// <summary>
        /// DST mark whose TimeDST category makes IsDSTPart true, so AppendModeChangeDigitList
        /// records its image in mDSTImageMap under the mode it is created for. It starts on the
        /// mark image; the menu and Bluetooth-guidance init routines pass false for every DST entry
        /// once all parts exist.
        /// </summary>
        private static readonly WParts mParts_Face_DST = new WPartsQXMD1(PartsCate.TimeDST)
        {
            ResId = PartsId.L7_w_lcd_dst,
            AltImages = DSTParts,
        };
        /// <summary>
        /// Blue DST mark of the WorldTimeTop screen; AdjustWorldCity updates only this entry, while
        /// AdjustHomeCity updates all the others.
        /// </summary>
        private static readonly WParts mParts_Face_DST_Blue = new WPartsQXMD1(PartsCate.TimeDST)
        {
            ResId = PartsId.L7_w_lcd_dst_blue,
            AltImages = DSTParts_Blue,
        };

        /// <summary>
        /// Light indicator. Like every LCDDisplay part it gets a 120 × 40 box with bottom origin
        /// and OffsetY −20 from the constructor, so all indicators of one list share the same box.
        /// </summary>
        private static readonly WParts mParts_Face_Light = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_lt,
        };
        private static readonly WParts mParts_Face_Light_Blue = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_lt_blue,
        };

        /// <summary>
        /// Alarm indicator, the first entry of the Default LCD part list.
        /// </summary>
        private static readonly WParts mParts_Face_Alarm = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_alarm,
        };
        private static readonly WParts mParts_Face_Alarm_Blue = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_alarm_blue,
        };

        /// <summary>
        /// Rec indicator with the shared LCDDisplay geometry.
        /// </summary>
        private static readonly WParts mParts_Face_Rec = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_rec,
        };
        private static readonly WParts mParts_Face_Rec_Blue = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_rec_blue,
        };

        /// <summary>
        /// Sig indicator, second in the Default LCD part list after the alarm.
        /// </summary>
        private static readonly WParts mParts_Face_Sig = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_sig,
        };
        private static readonly WParts mParts_Face_Sig_Blue = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_sig_blue,
        };

        private static readonly WParts mParts_Face_Hnd = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_hnd,
        };
        private static readonly WParts mParts_Face_Hnd_Blue = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_hnd,
        };

        /// <summary>
        /// Date dot with the shared LCDDisplay box; it is the last entry of the Default LCD part
        /// list, after the DST mark.
        /// </summary>
        private static readonly WParts mParts_Face_DateDot = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_dot,
        };
        private static readonly WParts mParts_Face_DateDot_Blue = new WPartsQXMD1(PartsCate.LCDDisplay)
        {
            ResId = PartsId.L7_w_lcd_dot_blue,
        };

        /// <summary>
        /// Month tens digit. The date digits sit at OffsetX −36, −25, −7 and 4: 11 px apart within
        /// a pair for 10 px wide digits, with an 18 px step from month to day. These values replace
        /// the OffsetX of 0 set by the FaceDate constructor case, because object initializers run
        /// after the constructor.
        /// </summary>
        private static readonly WParts mParts_Face_DateM1 = new WPartsQXMD1(PartsCate.FaceDate)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Date_0Suppress,
            DigitPos = (int)DigitPos.Month1,
            OffsetX = -36,
        };

        /// <summary>
        /// Month units digit, always drawn from Digits_Date, so month 10 shows its 0.
        /// </summary>
        private static readonly WParts mParts_Face_DateM0 = new WPartsQXMD1(PartsCate.FaceDate)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Date,
            DigitPos = (int)DigitPos.Month0,
            OffsetX = -25,
        };

        /// <summary>
        /// Day tens digit; unlike the month tens it uses Digits_Date, so days 1–9 show a leading 0.
        /// </summary>
        private static readonly WParts mParts_Face_DateD1 = new WPartsQXMD1(PartsCate.FaceDate)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Date,
            DigitPos = (int)DigitPos.Day1,
            OffsetX = -7,
        };

        /// <summary>
        /// Day units digit, the right-most date position at OffsetX 4.
        /// </summary>
        private static readonly WParts mParts_Face_DateD0 = new WPartsQXMD1(PartsCate.FaceDate)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Date,
            DigitPos = (int)DigitPos.Day0,
            OffsetX = 4,
        };

        /// <summary>
        /// Weekday image. It sets no OffsetX, so it keeps the 41 px offset and 33 × 18 size from
        /// the FaceWeek constructor case. Its slot DigitPos.Week is filled by ChangeDigitArrayImage
        /// or AdjustWeek.
        /// </summary>
        private static readonly WParts mParts_Face_Week = new WPartsQXMD1(PartsCate.FaceWeek)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = WeekDays,
            DigitPos = (int)DigitPos.Week,
        };

        /// <summary>
        /// World-time hour tens digit. The six time digits sit at −29/−16, 2/15 and 30/43: 13 px
        /// apart within a pair for 12 px wide digits. The colon, at −11 from the TimeColon case,
        /// lies between the hour and minute pairs.
        /// </summary>
        private static readonly WParts mParts_Face_TimeH1_Blue = new WPartsQXMD1(PartsCate.FaceTime)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Time_0Suppress_Blue,
            DigitPos = (int)DigitPos.Hour1,
            OffsetX = -29,
        };
        /// <summary>
        /// Hour units digit; with Digits_Time_Blue a zero here is drawn, as in "10".
        /// </summary>
        private static readonly WParts mParts_Face_TimeH0_Blue = new WPartsQXMD1(PartsCate.FaceTime)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Time_Blue,
            DigitPos = (int)DigitPos.Hour0,
            OffsetX = -16,
        };

        /// <summary>
        /// Fixed colon image; it sets no AltImages and no DigitPos, unlike the digits around it.
        /// </summary>
        private static readonly WParts mParts_Face_TimeColon_Blue = new WPartsQXMD1(PartsCate.TimeColon)
        {
            ResId = PartsId.L8_w_wt_colon_blue,
        };

        /// <summary>
        /// Minute tens digit, from the full 0–9 table, so 7 minutes shows as 07.
        /// </summary>
        private static readonly WParts mParts_Face_TimeM1_Blue = new WPartsQXMD1(PartsCate.FaceTime)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Time_Blue,
            DigitPos = (int)DigitPos.Minute1,
            OffsetX = 2,
        };

        /// <summary>
        /// Minute units digit at OffsetX 15.
        /// </summary>
        private static readonly WParts mParts_Face_TimeM0_Blue = new WPartsQXMD1(PartsCate.FaceTime)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Time_Blue,
            DigitPos = (int)DigitPos.Minute0,
            OffsetX = 15,
        };

        /// <summary>
        /// Second tens digit; the seconds pair starts 15 px right of the minute units.
        /// </summary>
        private static readonly WParts mParts_Face_TimeS1_Blue = new WPartsQXMD1(PartsCate.FaceTime)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Time_Blue,
            DigitPos = (int)DigitPos.Second1,
            OffsetX = 30,
        };

        /// <summary>
        /// Second units, the right-most time digit at OffsetX 43.
        /// </summary>
        private static readonly WParts mParts_Face_TimeS0_Blue = new WPartsQXMD1(PartsCate.FaceTime)
        {
            ResId = PartsId.L0_w_blank,
            AltImages = Digits_Time_Blue,
            DigitPos = (int)DigitPos.Second0,
            OffsetX = 43,
        };

        /// <summary>
        /// Plain hour hand, the Default entry of mHand_HomeTimeHour12. HomeTimeHands parts are 148
        /// px square with no offset, and IsFlashHands is true for them.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeHour12 = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L9_w_hand_main_h,
        };
        /// <summary>
        /// White hour hand, used by the GuideTop, StopWatchTop and WorldTimeTop menu screens, by
        /// BtOnGuidance and by the Select and Execute_Hand1_2 adjustment steps.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeHour12_White = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L9_w_hand_main_h_white,
        };
        /// <summary>
        /// Blue hour hand with the shared HomeTimeHands geometry.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeHour12_Blue = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L9_w_hand_main_h_blue,
        };
        /// <summary>
        /// Half-transparent hour hand for the AdjustHand_Execute_Hand3 and AdjustHand_Execute_Hand4
        /// steps.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeHour12_Half = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L9_w_hand_main_h,
            Opacity = 0.5,
        };

        /// <summary>
        /// Plain minute hand, the Default entry of mHand_HomeTimeMinute.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeMinute = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L10_w_hand_main_m,
        };
        /// <summary>
        /// White minute hand, assigned to the same modes as the white hour hand.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeMinute_White = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L10_w_hand_main_m_white,
        };
        private static readonly WParts mParts_Hand_HomeTimeMinute_Blue = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L10_w_hand_main_m_blue,
        };
        /// <summary>
        /// Half-transparent minute hand for the Execute_Hand3 and Execute_Hand4 steps.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeMinute_Half = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L10_w_hand_main_m,
            Opacity = 0.5,
        };

        /// <summary>
        /// Plain second hand, the Default entry of mHand_HomeTimeSecond.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeSecond = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L11_w_hand_main_s,
        };
        /// <summary>
        /// White second hand. In AdjustHand it is used for Select and Execute_Hand3, while
        /// Execute_Hand1_2 and Execute_Hand4 get the half-transparent one, a different pattern from
        /// the hour and minute hands.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeSecond_White = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L11_w_hand_main_s_white,
        };
        private static readonly WParts mParts_Hand_HomeTimeSecond_Blue = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L11_w_hand_main_s_blue,
        };
        /// <summary>
        /// Half-transparent second hand for the Execute_Hand1_2 and Execute_Hand4 steps.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeSecond_Half = new WPartsQXMD1(PartsCate.HomeTimeHands)
        {
            ResId = PartsId.L11_w_hand_main_s,
            Opacity = 0.5,
        };

        /// <summary>
        /// Guide button overlays share the GuideButton geometry: the full view width of 274 px, 174
        /// px high, with no offset.
        /// </summary>
        private static readonly WParts mParts_Body_ButtonR = new WPartsQXMD1(PartsCate.GuideButton)
        {
            ResId = PartsId.L12_w_guide_btnsr,
        };

        /// <summary>
        /// Button overlay that only the GuideCate_WatchMode button list contains.
        /// </summary>
        private static readonly WParts mParts_Body_Button4 = new WPartsQXMD1(PartsCate.GuideButton)
        {
            ResId = PartsId.L13_w_guide_btns4,
        };

        private static readonly WParts mParts_Body_Button3 = new WPartsQXMD1(PartsCate.GuideButton)
        {
            ResId = PartsId.L14_w_guide_btns3,
        };

        /// <summary>
        /// Button overlay that is also the single button entry for GuideDetail_ConfirmStopReset.
        /// </summary>
        private static readonly WParts mParts_Body_Button2 = new WPartsQXMD1(PartsCate.GuideButton)
        {
            ResId = PartsId.L15_w_guide_btns2,
        };

        /// <summary>
        /// Button overlay that begins both guide-category button lists.
        /// </summary>
        private static readonly WParts mParts_Body_Button1 = new WPartsQXMD1(PartsCate.GuideButton)
        {
            ResId = PartsId.L16_w_guide_btns1,
        };

        /// <summary>
        /// Guide explanation layers use the Face geometry, 210 px square with no offset;
        /// InitWatchParts gives each GuideCate_ mode exactly one of them through
        /// mFace_MojibanLayer.
        /// </summary>
        private static readonly WParts mParts_Guide_WatchMode = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_watchmode,
        };
        private static readonly WParts mParts_Guide_StopWatch = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_stopwatch,
        };
        private static readonly WParts mParts_Guide_DataRecall1 = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_datarecall1,
        };
        private static readonly WParts mParts_Guide_DataRecall2 = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_datarecall2,
        };
        private static readonly WParts mParts_Guide_Timer = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_timer,
        };
        private static readonly WParts mParts_Guide_Alarm = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_alarm,
        };
        private static readonly WParts mParts_Guide_WorldTime = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_worldtime,
        };
        /// <summary>
        /// Explanation layer that InitWatchParts assigns to GuideDetail_TimeRecept.
        /// </summary>
        private static readonly WParts mParts_Guide_TimeSet = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_timeset,
        };
        /// <summary>
        /// Explanation layer that InitWatchParts assigns to GuideDetail_ConfirmStopReset.
        /// </summary>
        private static readonly WParts mParts_Guide_Setting = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_setting,
        };
        /// <summary>
        /// Explanation layer that InitWatchParts assigns to GuideDetail_Connect.
        /// </summary>
        private static readonly WParts mParts_Guide_Connect = new WPartsQXMD1(PartsCate.Face)
        {
            ResId = PartsId.L30_w_guide_connect,
        };

        /// <summary>
        /// All hand types of this view, returned by HandTypes(). Function is the only one of the
        /// four that is left out of the two lists below.
        /// </summary>
        private static readonly List<HandType> mHandTypes = new List<HandType>
        {
            HandType.Second, HandType.Minute, HandType.Hour12, HandType.Function,
        };

        /// <summary>
        /// Hand types returned by FlashHandTypes(): the three home-time hands, without the function
        /// hand.
        /// </summary>
        private static readonly List<HandType> mFlashHandTypes = new List<HandType>
        {
            HandType.Second, HandType.Minute, HandType.Hour12,
        };

        /// <summary>
        /// Hand types returned by HandTypes4Copy(); the same three types as mFlashHandTypes, held
        /// in a separate list instance.
        /// </summary>
        private static readonly List<HandType> mHandTypes4Copy = new List<HandType>
        {
            HandType.Second, HandType.Minute, HandType.Hour12,
        };

        /// <summary>品番とDST画像の紐づけ情報</summary>
        private Dictionary<WatchMode, PartAndView> mDSTImageMap;

        /// <summary>Face_LCD(ベース)</summary>
        private readonly Dictionary<WatchMode, WParts> mFace_LCD_Base = new Dictionary<WatchMode, WParts>()
        {
            { WatchMode.Default, mParts_Face_LCD },
        };

        /// <summary>Face_トキジレイヤー</summary>
        private readonly Dictionary<WatchMode, WParts> mFace_TokijiLayer = new Dictionary<WatchMode, WParts>()
        {
            { WatchMode.Default, mParts_Face_Tokiji_Inactive },
        };

        /// <summary>Face_機能窓・機能針(裏板)</summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_FuncBaseLayer = new Dictionary<WatchMode, List<WParts>>()
        {
            {
                WatchMode.Default,
                new List<WParts>()
                {
                    mParts_Face_FuncBase,
                }
            },
        };

        /// <summary>Face_機能窓・機能針(飾り)</summary>
        private readonly Dictionary<WatchMode, WParts> mHand_Function = new Dictionary<WatchMode, WParts>()
        {
            { WatchMode.Default, mParts_Hand_FuncHand },
        };

        /// <summary>Face_ＬＣＤ(文字)</summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Parts = new Dictionary<WatchMode, List<WParts>>()
        {
            {
                WatchMode.Default,
                new List<WParts>()
                {
                    mParts_Face_Alarm, mParts_Face_Sig, mParts_Face_Light, mParts_Face_DST, mParts_Face_DateDot,
                }
            },
        };

        /// <summary>Face_ＬＣＤ(デジタル)</summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Digital = new Dictionary<WatchMode, List<WParts>>()
        {
            {
                WatchMode.Default,
                new List<WParts>()
                {
                    mParts_Face_DateM1, mParts_Face_DateM0, mParts_Face_DateD1, mParts_Face_DateD0, mParts_Face_Week,
                }
            },
        };

        /// <summary>ホームタイム時針</summary>
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour12 = new Dictionary<WatchMode, WParts>()
        {
            { WatchMode.Default, mParts_Hand_HomeTimeHour12 },
        };

        /// <summary>ホームタイム分針</summary>
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeMinute = new Dictionary<WatchMode, WParts>()
        {
            { WatchMode.Default, mParts_Hand_HomeTimeMinute },
        };

        /// <summary>ホームタイム秒重心針</summary>
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeSecond = new Dictionary<WatchMode, WParts>()
        {
            { WatchMode.Default, mParts_Hand_HomeTimeSecond },
        };

        /// <summary>モード変更ボタン</summary>
        private readonly Dictionary<WatchMode, List<WParts>> mBody_Buttons = new Dictionary<WatchMode, List<WParts>>();

        /// <summary>文字盤説明レイヤー</summary>
        private readonly Dictionary<WatchMode, WParts> mFace_MojibanLayer = new Dictionary<WatchMode, WParts>();
        #endregion フィールド変数

        #region プロパティ
        /// <summary>Width[px]</summary>
        internal override double BODY_WIDTH => MY_WIDTH;

        /// <summary>Height[px]</summary>
        internal override double BODY_HEIGHT => MY_HEIGHT;

        /// <summary>デジタル表示の桁数</summary>
        protected override int DigitalArraySize => (int)(DigitPos.NumDigit);
        #endregion プロパティ

        #region コンストラクタ
        /// <summary>コンストラクタ</summary>
        /// <param name="aWatchMode">Watchモード</param>
        public WatchViewQXMD1(WatchMode aWatchMode)
            : base(aWatchMode)
        {
            // Assigned only after the base constructor has returned, so the field is still null
            // during any virtual call made from there. The readonly dictionaries are already built
            // at that point, because field initializers run first. It must exist before
            // InitWatchParts and the init routine below, since AppendModeChangeDigitList adds to
            // it and the init routines read it.
            mDSTImageMap = new Dictionary<WatchMode, PartAndView>();

            // Watchパーツを初期化
            InitWatchParts(mCurrentWatchMode);

            // モード別にViewを作成
            switch (mCurrentWatchMode)
            {
                // Every branch builds mWatchBody from the same background part and then calls one
                // init routine; only the routine and, for AdjustHand, the opacity differ.
                case WatchMode.CasioMenu:
                    this.mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = mParts_Body_Bg.Opacity,
                    };
                    this.AddChildrenOrigin(mParts_Body_Bg, this.mWatchBody);
                    // Builds a separate set of parts for each of the four menu screens, each with
                    // its own hand set.
                    InitWatch_forCasioMenu();
                    break;

                case WatchMode.AdjustHand:
                    // A fixed 0.5 opacity dims the body during hand adjustment, instead of the
                    // part's own opacity that the other branches use.
                    this.mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = 0.5,
                    };
                    this.AddChildrenOrigin(mParts_Body_Bg, this.mWatchBody);
                    // Builds per-step parts and hand sets for the four AdjustHand display modes.
                    InitWatch_forAdjustHand();
                    break;

                case WatchMode.GuideCategory:
                    this.mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = mParts_Body_Bg.Opacity,
                    };
                    this.AddChildrenOrigin(mParts_Body_Bg, this.mWatchBody);
                    // Builds button overlays and explanation layers per GuideCate_ mode; this
                    // routine creates no hands.
                    InitWatch_forGuideCategory();
                    break;

                case WatchMode.BtOnGuidance:
                    this.mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = mParts_Body_Bg.Opacity,
                    };
                    this.AddChildrenOrigin(mParts_Body_Bg, this.mWatchBody);
                    // Builds a single face for BtOnGuidance and sets its function hand to the
                    // full-battery angle.
                    InitWatch_forBluetoothOn();
                    break;

                default:
                    this.mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = mParts_Body_Bg.Opacity,
                    };
                    this.AddChildrenOrigin(mParts_Body_Bg, this.mWatchBody);
                    // Any other mode, for example a GuideDetail_ mode, goes through InitWatch with
                    // the mode itself as the display mode.
                    InitWatch(mCurrentWatchMode);
                    break;
            }

            // Runs once after whichever branch was taken, when all parts of the chosen mode exist.
            AddChildrenRelativeWatchBodyForFlashLayer();
        }
        #endregion コンストラクタ

        #region publicメソッド
        /// <summary>針・LCDを更新</summary>
        /// <param name="aHomeTime">ホームタイム</param>
        /// <param name="aWorldTime">ワールドタイム</param>
        public override void Update(DateTime aHomeTime, DateTime aWorldTime)
        {
            // Both times are stored so that Prepare4Transition can later redraw the digits of
            // another mode without new input.
            this.mHomeCityDateTime = aHomeTime;
            this.mWorldCityDateTime = aWorldTime;

            // 針を更新する
            AdJustHandsHomeTime(this.mCurrentWatchDisplayMode, aHomeTime);

            // デジタル部品を更新する
            ChangeDigitArrayImage(this.mCurrentWatchDisplayMode, aHomeTime, aWorldTime);
        }

        /// <summary>各部品の針調整</summary>
        /// <param name="aHandType">針種別</param>
        /// <param name="aValue">表示値</param>
        internal override void AdjustHand(HandType aHandType, double aValue)
        {
            // Four hand types are shown as digits rather than as rotated images; every other type
            // rotates the matching image in the current display mode's hand set.
            switch (aHandType)
            {
                case HandType.AmPm:
                    // Worked example: aValue 13 gives ampm 1 and hour ((13 − 1) % 12) + 1 = 1; 12
                    // gives PM and 12; 24 gives AM and 12. A value of 0 gives AM and stays 0,
                    // because the zero check keeps it out of the formula. The int cast drops any
                    // fraction.
                    var hour = (int)aValue;
                    var ampm = (hour < 12 || hour == 24) ? 0 : 1;
                    ChangeDigitalPartImage(this.mCurrentWatchDisplayMode, DigitalPart.AmPm, ampm);
                    hour = (hour == 0) ? hour : ((hour - 1) % 12) + 1;
                    ChangeDigitalPartImage(this.mCurrentWatchDisplayMode, DigitalPart.Hour, hour);
                    break;

                case HandType.Hour24:
                    // Hours wrap at 24 before being split into two digits, so 25 shows as "01".
                    ChangeDigitalPartImage(this.mCurrentWatchDisplayMode, DigitalPart.Hour, (int)aValue % 24);
                    break;

                case HandType.WorldMinute:
                    // Minutes wrap at 60 and go to the minute digit pair of the current display
                    // mode.
                    ChangeDigitalPartImage(this.mCurrentWatchDisplayMode, DigitalPart.Minute, (int)aValue % 60);
                    break;

                case HandType.HomeSecond:
                    // The second value, wrapped at 60, goes to the second digit pair of the
                    // current display mode.
                    ChangeDigitalPartImage(this.mCurrentWatchDisplayMode, DigitalPart.Second, (int)aValue % 60);
                    break;

                default:
                    Dictionary<HandType, CasioImage> handSet = GetHandMap(this.mCurrentWatchDisplayMode);
                    // A null hand set leaves every hand untouched; the GuideCategory and InitWatch
                    // paths add no hand set to mModeChangeHandSetMap.
                    if (handSet != null)
                    {
                        ChangeImageAngle(handSet, aHandType, aValue);
                    }
                    break;
            }
        }

        /// <summary>ワールドシティ、画像を変更</summary>
        /// <param name="aCity">都市情報</param>
        internal override void AdjustWorldCity(City aCity)
        {
            // A null city changes nothing and is not logged.
            if (aCity == null)
            {
                return;
            }

            // CityTimeInfo is dereferenced here, so it must not be null once a city is given.
            Log.Debug("CasioWatch_QXMD1", "WatchViewQXMD1.AdjustWorldCity() : Dst={0}", new object[] { aCity.CityTimeInfo.Dst });
            PartAndView dst;
            // Only the WorldTimeTop DST entry follows the world city. TryGetValue fails, and
            // nothing changes, when no DST part was registered for that mode; only the menu init
            // routine creates parts for it.
            if (mDSTImageMap.TryGetValue(WatchMode.CasioMenu_WorldTimeTop, out dst))
            {
                ChangeAlternativeImage(dst, aCity.CityTimeInfo.Dst);
            }
        }

        /// <summary>ホームシティ、画像を変更</summary>
        /// <param name="aCity">都市情報</param>
        internal override void AdjustHomeCity(City aCity)
        {
            if (aCity == null)
            {
                return;
            }

            Log.Debug("CasioWatch_QXMD1", "WatchViewQXMD1.AdjustHomeCity() : Dst={0}", new object[] { aCity.CityTimeInfo.Dst });
            // Every DST part except the WorldTimeTop one follows the home city, so the world-time
            // screen and the other screens can show different DST states at the same time.
            bool dst = aCity.CityTimeInfo.Dst;
            foreach (KeyValuePair<WatchMode, PartAndView> kvp in mDSTImageMap)
            {
                if (kvp.Key != WatchMode.CasioMenu_WorldTimeTop)
                {
                    ChangeAlternativeImage(kvp.Value, dst);
                }
            }
        }

        /// <summary>電池マーク、画像を変更</summary>
        /// <param name="aBatteryLevel">電池レベル</param>
        internal override void AdjustBatteryLevel(WatchConstants.BatteryLevel aBatteryLevel)
        {
            // Walks every display mode that has a hand set and moves its function hand to the
            // battery angle, skipping WorldTimeTop, whose function hand stays at the WT_ANGLE set
            // in InitWatch_forCasioMenu.
            foreach (WatchMode wm in mModeChangeHandSetMap.Keys)
            {
                if (wm != WatchMode.CasioMenu_WorldTimeTop)
                {
                    Dictionary<HandType, CasioImage> handSet = GetHandMap(wm);
                    if (handSet != null)
                    {
                        // mBatteryAngles holds the same angles as FuncHandAngles: Full and High
                        // 298° (149 steps × 360 / 180), MiddleHigh 284°, Middle and MiddleLow
                        // 270°, Low 256°, Empty and Charge 242°. A level missing from the table
                        // makes GetValueOrDefault return 0°.
                        ChangeImageAngle(handSet, HandType.Function, mBatteryAngles.GetValueOrDefault(aBatteryLevel));
                    }
                }
            }
        }

        /// <summary>曜日を表示</summary>
        /// <param name="aValue">値</param>
        internal override void AdjustWeek(double aValue)
        {
            // Adds 0.5 before the int cast to round to the nearest day, then wraps at 7: 2.6
            // becomes 3, Wednesday, and 6.5 becomes 7 % 7 = 0, Sunday. A value below −0.5 gives a
            // negative index, because the cast truncates toward zero and C# % keeps the sign of
            // the dividend.
            ChangeDigitalPartImage(this.mCurrentWatchDisplayMode, DigitalPart.Week, (int)(aValue + 0.5) % 7);
        }

        /// <summary>画面遷移演出用の準備処理</summary>
        /// <param name="aWatchMode">遷移先モード</param>
        internal override void Prepare4Transition(WatchMode aWatchMode)
        {
            // Resets the target mode's digit indices first, then redraws its digits from the times
            // last passed to Update.
            InitDigitArrayIndex(aWatchMode);
            ChangeDigitArrayImage(aWatchMode, this.mHomeCityDateTime, this.mWorldCityDateTime);
        }
        #endregion publicメソッド

        #region protectedメソッド
        /// <summary>針種別一覧</summary>
        /// <returns>針種別</returns>
        protected override List<HandType> HandTypes()
        {
            // Returns the shared static list itself, not a copy, so a change a caller makes to it
            // would reach every instance of this view.
            return mHandTypes;
        }

        /// <summary>フラッシュ表示する針種別一覧</summary>
        /// <returns>針種別</returns>
        protected override List<HandType> FlashHandTypes()
        {
            // Returns the shared static list of the three home-time hands.
            return mFlashHandTypes;
        }

        /// <summary>コピー対象の針種別一覧</summary>
        /// <returns>針種別</returns>
        protected override List<HandType> HandTypes4Copy()
        {
            // Returns the shared static list of hand types to copy.
            return mHandTypes4Copy;
        }

        /// <summary>フラッシュ用ガラスの大きさ</summary>
        /// <returns>大きさ[px]</returns>
        protected override double FlashGlassSize()
        {
            // Fixed 200 px, the same size as the square TokijiLayer parts.
            return 200;
        }

        /// <summary>View作成(CasioMenu)</summary>
        /// <param name="aWatchMode">Watchモード</param>
        internal override void ChangeCasioMenuMode(WatchMode aWatchMode)
        {
            // Ignored unless this view was built for the menu mode, since only
            // InitWatch_forCasioMenu creates the menu screens and their parts.
            if (this.mCurrentWatchMode != WatchMode.CasioMenu)
            {
                return;
            }

            Log.Debug("CasioWatch_QXMD1", "WatchViewQXMD1.ChangeCasioMenuMode({0})", new object[] { aWatchMode });
            var previousMode = this.mCurrentWatchDisplayMode;
            this.mCurrentWatchDisplayMode = aWatchMode;

            ChangePartsVisibleProperty(aWatchMode);

            // Clears any pending transition: both end modes go back to Default, and the from/to
            // image lists are emptied and dropped; the null-conditional calls allow them to be
            // null already.
            this.mWatchModeFrom = WatchMode.Default;
            this.mWatchModeTo = WatchMode.Default;
            this.mImageFrom?.Clear();
            this.mImageFrom = null;
            this.mImageTo?.Clear();
            this.mImageTo = null;

            // The digit indices of the new screen are reset last, after visibility and transition
            // state.
            InitDigitArrayIndex(aWatchMode);
        }

        /// <summary>View作成(AdjustHand)</summary>
        /// <param name="aWatchMode">Watchモード</param>
        internal override void ChangeAdjustHandMode(WatchMode aWatchMode)
        {
            // Ignored unless this view was built for AdjustHand, the only mode whose init routine
            // creates the adjustment steps.
            if (this.mCurrentWatchMode != WatchMode.AdjustHand)
            {
                return;
            }

            Log.Debug("CasioWatch_QXMD1", "WatchViewQXMD1.ChangeAdjustHandMode({0})", new object[] { aWatchMode });

            // 針表示位置を現在時針位置にしておく
            this.mCurrentWatchDisplayMode = aWatchMode;
            // The new step's hands are set to the angles of HandAngles.HWType.HomeTime, not to the
            // current time, before visibility changes.
            Dictionary<HandType, CasioImage> handSet = GetHandMap(this.mCurrentWatchDisplayMode);
            var angles = new HandAngles(HandAngles.HWType.HomeTime);
            AdJustHandsHomeTime(handSet, angles);

            // Every step except Execute_Hand4 parks the function hand at GetFunctionAngle(0); in
            // Execute_Hand4 it keeps whatever angle it had.
            switch (this.mCurrentWatchDisplayMode)
            {
                case WatchMode.AdjustHand_Execute_Hand4:
                    break;

                default:
                    ChangeImageAngle(handSet, HandType.Function, GetFunctionAngle(0));
                    break;
            }

            // モード変更リストに登録されているPartsを実行します（View情報だけ更新する）。
            ChangePartsVisiblePropertyWOOpacity(this.mCurrentWatchDisplayMode);

            // Digit indices of the new step are reset last.
            InitDigitArrayIndex(aWatchMode);
        }

        /// <summary>ガイド項目選択へ戻る</summary>
        /// <param name="aWatchMode">Watchモード</param>
        internal override void ChangeGuideCategory(WatchMode aWatchMode)
        {
            // Ignored unless this view was built for GuideCategory, the only mode whose init
            // routine creates the GuideCate_ parts.
            if (this.mCurrentWatchMode != WatchMode.GuideCategory)
            {
                return;
            }

            Log.Debug("CasioWatch_QXMD1", "WatchViewQXMD1.ChangeGuideCategory({0})", new object[] { aWatchMode });

            this.mCurrentWatchDisplayMode = aWatchMode;

            // Only visibility changes here; guide categories have no hands or digits to reset.
            ChangePartsVisibleProperty(this.mCurrentWatchDisplayMode);
        }

        /// <summary>View作成</summary>
        /// <param name="aWatchMode">Watchモード</param>
        protected override void InitWatch(WatchMode aWatchMode)
        {
            // The display mode is set first; only four layers are built, and nothing is added to
            // mModeChangeHandSetMap here.
            this.mCurrentWatchDisplayMode = aWatchMode;

            // Tokiji layer, function base, buttons and explanation layer are created in this
            // order; for a GuideDetail_ mode InitWatchParts has added its own button list and
            // explanation layer beforehand.
            CreateParts(aWatchMode, this.mFace_TokijiLayer);
            CreatePartsFromList(aWatchMode, this.mFace_FuncBaseLayer);
            CreatePartsFromList(aWatchMode, this.mBody_Buttons);
            CreateParts(aWatchMode, this.mFace_MojibanLayer);
        }

        /// <summary>View作成(CasioMenu)</summary>
        protected override void InitWatch_forCasioMenu()
        {
            // 基板
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mFace_LCD_Base);
            // Each menu screen gets its own LCD base; WorldTimeTop takes the blue one added by
            // InitWatchParts, and the other three have no entry of their own.
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mFace_LCD_Base);
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mFace_LCD_Base);
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mFace_LCD_Base);

            // 目立ち針
            CreateParts(WatchMode.CasioMenu, this.mFace_TokijiLayer);

            // 機能窓
            CreatePartsFromList(WatchMode.CasioMenu, this.mFace_FuncBaseLayer);

            // 機能針
            CasioImage handFunctionGuide = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mHand_Function);
            // One function hand per screen; the returned images are collected into the hand sets
            // below.
            CasioImage handFunctionSw = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mHand_Function);
            CasioImage handFunctionWt = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mHand_Function);
            CasioImage handFunctionTl = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mHand_Function);

            // ＬＣＤ(文字類)
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mFace_LCD_Parts);
            // LCD indicator lists per screen; WorldTimeTop gets the blue list with the AM/PM mark,
            // which also puts its blue DST part into mDSTImageMap.
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mFace_LCD_Parts);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mFace_LCD_Parts);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mFace_LCD_Parts);

            // ＬＣＤ(デジタル)
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mFace_LCD_Digital);
            // Digit lists per screen: the Default date-and-weekday list, or for WorldTimeTop the
            // blue hour, colon, minute and second list.
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mFace_LCD_Digital);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mFace_LCD_Digital);
            CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mFace_LCD_Digital);

            // ホームタイム針
            CasioImage handHomeTimeHour12Guide = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mHand_HomeTimeHour12);
            // Hour, minute and second hands per screen; GuideTop, StopWatchTop and WorldTimeTop
            // have white hands registered, while UtilityTop has no entry of its own.
            CasioImage handHomeTimeHour12Sw = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mHand_HomeTimeHour12);
            CasioImage handHomeTimeHour12Wt = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mHand_HomeTimeHour12);
            CasioImage handHomeTimeHour12Tl = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mHand_HomeTimeHour12);

            CasioImage handHomeTimeMinuteGuide = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeMinuteSw = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeMinuteWt = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeMinuteTl = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mHand_HomeTimeMinute);

            CasioImage handHomeTimeSecondGuide = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, this.mHand_HomeTimeSecond);
            CasioImage handHomeTimeSecondSw = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, this.mHand_HomeTimeSecond);
            CasioImage handHomeTimeSecondWt = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, this.mHand_HomeTimeSecond);
            CasioImage handHomeTimeSecondTl = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, this.mHand_HomeTimeSecond);

            var handSetGuide = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionGuide },

                { HandType.Hour12, handHomeTimeHour12Guide },
                { HandType.Minute, handHomeTimeMinuteGuide },
                { HandType.Second, handHomeTimeSecondGuide },
            };
            // Dictionary.Add throws on a repeated key, so this routine can run only once per
            // instance.
            this.mModeChangeHandSetMap.Add(WatchMode.CasioMenu_GuideTop, handSetGuide);

            var handSetSw = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionSw },

                { HandType.Hour12, handHomeTimeHour12Sw },
                { HandType.Minute, handHomeTimeMinuteSw },
                { HandType.Second, handHomeTimeSecondSw },
            };
            this.mModeChangeHandSetMap.Add(WatchMode.CasioMenu_StopWatchTop, handSetSw);

            var handSetWt = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionWt },

                { HandType.Hour12, handHomeTimeHour12Wt },
                { HandType.Minute, handHomeTimeMinuteWt },
                { HandType.Second, handHomeTimeSecondWt },
            };
            this.mModeChangeHandSetMap.Add(WatchMode.CasioMenu_WorldTimeTop, handSetWt);
            // WT_ANGLE = 76 × 360 / 180 = 152°; AdjustBatteryLevel skips this screen, so its
            // function hand stays at this angle.
            ChangeImageAngle(handSetWt, HandType.Function, FuncHandAngles.WT_ANGLE);

            var handSetTl = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionTl },

                { HandType.Hour12, handHomeTimeHour12Tl },
                { HandType.Minute, handHomeTimeMinuteTl },
                { HandType.Second, handHomeTimeSecondTl },
            };
            this.mModeChangeHandSetMap.Add(WatchMode.CasioMenu_UtilityTop, handSetTl);

            // Once every screen's DST part exists, all DST entries are set with false in one call.
            ChangeAlternativeImage(this.mDSTImageMap, false);
        }

        /// <summary>View作成(AdjustHand)</summary>
        protected override void InitWatch_forAdjustHand()
        {
            // 基板
            CreateParts(WatchMode.AdjustHand, this.mFace_LCD_Base);

            // 目立ち針
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, this.mFace_TokijiLayer);
            // Tokiji layer per step: half-transparent for Select and Execute_Hand4, white for
            // Execute_Hand1_2 and Execute_Hand3.
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, this.mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, this.mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, this.mFace_TokijiLayer);

            // 機能窓
            CreatePartsFromListAndSetModChgLst(WatchMode.AdjustHand_Select, this.mFace_FuncBaseLayer);
            // Function base per step; InitWatchParts adds the shared half-transparent list for
            // Select, Execute_Hand1_2 and Execute_Hand3, but not for Execute_Hand4.
            CreatePartsFromListAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, this.mFace_FuncBaseLayer);
            CreatePartsFromListAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, this.mFace_FuncBaseLayer);
            CreatePartsFromListAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, this.mFace_FuncBaseLayer);

            // 機能針
            CasioImage handFunctionSl = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, this.mHand_Function);
            // Function hand per step: white for Select and Execute_Hand4, half-transparent for the
            // two middle steps.
            CasioImage handFunctionT1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, this.mHand_Function);
            CasioImage handFunctionT2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, this.mHand_Function);
            CasioImage handFunctionT3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, this.mHand_Function);

            // ホームタイム針
            CasioImage handHomeTimeHour12Sl = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, this.mHand_HomeTimeHour12);
            // Home-time hands per step; the white and half-transparent variants come from
            // InitWatchParts and differ from hand to hand.
            CasioImage handHomeTimeHour12T1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, this.mHand_HomeTimeHour12);
            CasioImage handHomeTimeHour12T2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, this.mHand_HomeTimeHour12);
            CasioImage handHomeTimeHour12T3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, this.mHand_HomeTimeHour12);

            CasioImage handHomeTimeMinuteSl = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeMinuteT1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeMinuteT2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeMinuteT3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, this.mHand_HomeTimeMinute);

            CasioImage handHomeTimeSecondSl = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, this.mHand_HomeTimeSecond);
            CasioImage handHomeTimeSecondT1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, this.mHand_HomeTimeSecond);
            CasioImage handHomeTimeSecondT2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, this.mHand_HomeTimeSecond);
            CasioImage handHomeTimeSecondT3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, this.mHand_HomeTimeSecond);

            var handSetSl = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionSl },

                { HandType.Hour12, handHomeTimeHour12Sl },
                { HandType.Minute, handHomeTimeMinuteSl },
                { HandType.Second, handHomeTimeSecondSl },
            };
            // One hand set per AdjustHand step; ChangeAdjustHandMode later looks up the set of the
            // step it switches to and sets its angles.
            this.mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Select, handSetSl);

            var handSetT1 = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionT1 },

                { HandType.Hour12, handHomeTimeHour12T1 },
                { HandType.Minute, handHomeTimeMinuteT1 },
                { HandType.Second, handHomeTimeSecondT1 },
            };
            this.mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand1_2, handSetT1);

            var handSetT2 = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionT2 },

                { HandType.Hour12, handHomeTimeHour12T2 },
                { HandType.Minute, handHomeTimeMinuteT2 },
                { HandType.Second, handHomeTimeSecondT2 },
            };
            this.mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand3, handSetT2);

            var handSetT3 = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunctionT3 },

                { HandType.Hour12, handHomeTimeHour12T3 },
                { HandType.Minute, handHomeTimeMinuteT3 },
                { HandType.Second, handHomeTimeSecondT3 },
            };
            this.mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand4, handSetT3);
        }

        /// <summary>View作成(GuideCategory)</summary>
        protected override void InitWatch_forGuideCategory()
        {
            // 目立ち針
            CreateParts(WatchMode.GuideCategory, this.mFace_TokijiLayer);

            // 機能窓
            CreatePartsFromList(WatchMode.GuideCategory, this.mFace_FuncBaseLayer);

            // モード変更ボタン
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_WatchMode, this.mBody_Buttons);
            // StopWatch through WorldTime share one four-button list instance, while WatchMode has
            // its own five-button list.
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_StopWatch, this.mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_DataRecall1, this.mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_DataRecall2, this.mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_Timer, this.mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_Alarm, this.mBody_Buttons);
            CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_WorldTime, this.mBody_Buttons);

            // 文字盤説明レイヤー
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_WatchMode, this.mFace_MojibanLayer);
            // One explanation layer per guide category, created under the same modes as the
            // buttons above.
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_StopWatch, this.mFace_MojibanLayer);
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_DataRecall1, this.mFace_MojibanLayer);
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_DataRecall2, this.mFace_MojibanLayer);
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_Timer, this.mFace_MojibanLayer);
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_Alarm, this.mFace_MojibanLayer);
            CreatePartsAndSetModChgLst(WatchMode.GuideCate_WorldTime, this.mFace_MojibanLayer);

        }

        /// <summary>Bluetooth接続案内</summary>
        protected override void InitWatch_forBluetoothOn()
        {
            // Set first because the hand set and the digit-index reset below use it as their key.
            mCurrentWatchDisplayMode = WatchMode.BtOnGuidance;

            // 基板
            CreateParts(WatchMode.BtOnGuidance, this.mFace_LCD_Base);

            // 目立ち針
            CreateParts(WatchMode.BtOnGuidance, this.mFace_TokijiLayer);

            // 機能窓
            CreatePartsFromList(WatchMode.BtOnGuidance, this.mFace_FuncBaseLayer);

            // 機能針
            CasioImage handFunction = CreateParts(WatchMode.BtOnGuidance, this.mHand_Function);

            // ＬＣＤ(文字類)
            CreatePartsFromList(WatchMode.BtOnGuidance, this.mFace_LCD_Parts);

            // ＬＣＤ(デジタル)
            CreatePartsFromList(WatchMode.BtOnGuidance, this.mFace_LCD_Digital);

            // ホームタイム針
            CasioImage handHomeTimeHour12 = CreateParts(WatchMode.BtOnGuidance, this.mHand_HomeTimeHour12);
            CasioImage handHomeTimeMinute = CreateParts(WatchMode.BtOnGuidance, this.mHand_HomeTimeMinute);
            CasioImage handHomeTimeSecond = CreateParts(WatchMode.BtOnGuidance, this.mHand_HomeTimeSecond);

            var handSet = new Dictionary<HandType, CasioImage>()
            {
                { HandType.Function, handFunction },

                { HandType.Hour12, handHomeTimeHour12 },
                { HandType.Minute, handHomeTimeMinute },
                { HandType.Second, handHomeTimeSecond },
            };
            mModeChangeHandSetMap.Add(mCurrentWatchDisplayMode, handSet);
            // BATT_FULL_ANGLE = 149 × 360 / 180 = 298°, the same angle that mBatteryAngles gives
            // for Full and High.
            ChangeImageAngle(handSet, HandType.Function, FuncHandAngles.BATT_FULL_ANGLE);

            // All DST entries are set with false once every part exists.
            ChangeAlternativeImage(mDSTImageMap, false);
            // Digit indices are reset last, after every digit part exists.
            InitDigitArrayIndex(mCurrentWatchDisplayMode);
        }

        #region private
        /// <summary>デジタル時計コンテンツを書き換える。</summary>
        /// <param name="aWatchMode">Watchモード</param>
        /// <param name="aHomeTime">ホームタイム</param>
        /// <param name="aWorldTime">ワールドタイム</param>
        private void ChangeDigitArrayImage(WatchMode aWatchMode, DateTime aHomeTime, DateTime aWorldTime)
        {
            string homeTime;
            string worldTime;
            string[] downNames = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;
            // One slot per DigitPos. Slots not written below stay 0: the date slots in the
            // world-time branch and the time slots in the other branch.
            var digitIndex = new int[(int)DigitPos.NumDigit];

            // Only WorldTimeTop shows a time of day, taken from the world time; every other mode
            // shows the home date and weekday.
            if (aWatchMode == WatchMode.CasioMenu_WorldTimeTop)
            {
                if (Is24HourClock)
                {
                    // The custom specifier t writes the first letter of the AM/PM designator, 'A'
                    // or 'P' in the invariant culture, so the fixed layout is letter, space, hour,
                    // space, minute, space, second.
                    worldTime = aWorldTime.ToString("t HH mm ss", CultureInfo.InvariantCulture);
                    // With a 24-hour clock the AM/PM slot is 0, the blank image.
                    digitIndex[(int)DigitPos.AmPm] = 0;
                }
                else
                {
                    worldTime = aWorldTime.ToString("t hh mm ss", CultureInfo.InvariantCulture);
                    // Example: 14:05:09 on a 12-hour clock formats as "P 02 05 09", giving AmPm 1,
                    // Hour1 0 (the blank image in the zero-suppressed table) and Hour0 2.
                    digitIndex[(int)DigitPos.AmPm] = "AP".IndexOf(worldTime[0]);
                }
                // Characters 2–3, 5–6 and 8–9 hold hour, minute and second; IndexOf on
                // "0123456789" turns each digit character into its value.
                digitIndex[(int)DigitPos.Hour1] = "0123456789".IndexOf(worldTime[2]);
                digitIndex[(int)DigitPos.Hour0] = "0123456789".IndexOf(worldTime[3]);
                digitIndex[(int)DigitPos.Minute1] = "0123456789".IndexOf(worldTime[5]);
                digitIndex[(int)DigitPos.Minute0] = "0123456789".IndexOf(worldTime[6]);
                digitIndex[(int)DigitPos.Second1] = "0123456789".IndexOf(worldTime[8]);
                digitIndex[(int)DigitPos.Second0] = "0123456789".IndexOf(worldTime[9]);
            }
            else
            {
                // Example: Tuesday 7 March formats as "03 07 Tue", with month digits at 0–1, day
                // digits at 3–4 and the day name from position 6.
                homeTime = aHomeTime.ToString("MM dd ddd", CultureInfo.InvariantCulture);
                digitIndex[(int)DigitPos.Month1] = "0123456789".IndexOf(homeTime[0]);
                digitIndex[(int)DigitPos.Month0] = "0123456789".IndexOf(homeTime[1]);
                digitIndex[(int)DigitPos.Day1] = "0123456789".IndexOf(homeTime[3]);
                digitIndex[(int)DigitPos.Day0] = "0123456789".IndexOf(homeTime[4]);
                // Array.IndexOf finds "Tue" at 2 in the invariant abbreviated names; a name that
                // is not found would give −1.
                digitIndex[(int)DigitPos.Week] = Array.IndexOf(downNames, homeTime.Substring(6));
            }

            PartAndView[] map;
            // A mode without a registered digit array is left unchanged.
            if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out map))
            {
                ChangeAlternativeImage(map, digitIndex);
            }
        }

        /// <summary>デジタル時計コンテンツを書き換える。</summary>
        /// <param name="aWatchMode">Watchモード</param>
        /// <param name="aPart">属性</param>
        /// <param name="aValue">値</param>
        private void ChangeDigitalPartImage(WatchMode aWatchMode, DigitalPart aPart, int aValue)
        {
            // "00" pads to two digits: 7 becomes "07" and gives indexes 0 and 7. Only the first
            // two characters are read, so 123 would give 1 and 2.
            string value = aValue.ToString("00");
            int[] digitIndex = new int[2];
            digitIndex[0] = "0123456789".IndexOf(value[0]);
            digitIndex[1] = "0123456789".IndexOf(value[1]);

            PartAndView[] map;
            if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out map))
            {
                // views pairs the tens and units images of the chosen field; its order must match
                // digitIndex, tens first.
                PartAndView[] views = new PartAndView[2];
                switch (aPart)
                {
                    case DigitalPart.AmPm:
                        // For AmPm and Week the value itself is the image index of a single part;
                        // the second slot is null with index 0.
                        digitIndex[0] = aValue;
                        digitIndex[1] = 0;
                        // map is indexed by DigitPos, so each mode's digit array must follow that
                        // enum's order.
                        views[0] = map[(int)DigitPos.AmPm];
                        views[1] = null;
                        break;
                    case DigitalPart.Hour:
                        views[0] = map[(int)DigitPos.Hour1];
                        views[1] = map[(int)DigitPos.Hour0];
                        break;
                    case DigitalPart.Minute:
                        views[0] = map[(int)DigitPos.Minute1];
                        views[1] = map[(int)DigitPos.Minute0];
                        break;
                    case DigitalPart.Second:
                        views[0] = map[(int)DigitPos.Second1];
                        views[1] = map[(int)DigitPos.Second0];
                        break;
                    case DigitalPart.Month:
                        views[0] = map[(int)DigitPos.Month1];
                        views[1] = map[(int)DigitPos.Month0];
                        break;
                    case DigitalPart.Day:
                        views[0] = map[(int)DigitPos.Day1];
                        views[1] = map[(int)DigitPos.Day0];
                        break;
                    case DigitalPart.Week:
                        digitIndex[0] = aValue;
                        digitIndex[1] = 0;
                        views[0] = map[(int)DigitPos.Week];
                        views[1] = null;
                        break;
                }

                // An aPart outside the switch leaves both views null.
                ChangeAlternativeImage(views, digitIndex);
            }
        }

        /// <summary>針を調整する</summary>
        /// <param name="aHandSet">針セット</param>
        /// <param name="aAngles">表示角度</param>
        private void AdJustHandsHomeTime(Dictionary<HandType, CasioImage> aHandSet, HandAngles aAngles)
        {
            // Only the three home-time hands turn; the function hand keeps its angle.
            ChangeImageAngle(aHandSet, HandType.Hour12, aAngles.Hour12Angle);
            ChangeImageAngle(aHandSet, HandType.Minute, aAngles.MinuteAngle);
            ChangeImageAngle(aHandSet, HandType.Second, aAngles.SecondAngle);
        }

        /// <summary>針を調整する</summary>
        /// <param name="aWatchMode">Watchモード</param>
        /// <param name="aDateTime">時刻</param>
        private void AdJustHandsHomeTime(WatchMode aWatchMode, DateTime aDateTime)
        {
            Dictionary<HandType, CasioImage> handSet = GetHandMap(aWatchMode);
            if (handSet != null)
            {
                // Angles are computed only when the mode has a hand set.
                var angles = new HandAngles(aDateTime);
                AdJustHandsHomeTime(handSet, angles);
            }
        }

        /// <summary>パーツとビューの関連を取る</summary>
        /// <param name="aWatchMode">Watchモード</param>
        /// <param name="aPart">パーツ</param>
        /// <param name="aImage">ビュー</param>
        protected override void AppendModeChangeDigitList(WatchMode aWatchMode, WParts aPart, CasioImage aImage)
        {
            // The base bookkeeping runs first; DST parts are then also recorded in mDSTImageMap.
            base.AppendModeChangeDigitList(aWatchMode, aPart, aImage);

            // The cast throws InvalidCastException for a part of another WParts type; every part
            // declared in this class is a WPartsQXMD1.
            var part = (WPartsQXMD1)aPart;
            if (part.IsDSTPart)
            {
                var item = new PartAndView(aPart, aImage);
                // Dictionary.Add throws if a mode gets a second DST part; each LCD part list holds
                // only one DST mark.
                mDSTImageMap.Add(aWatchMode, item);
            }
        }

        /// <summary>Watchパーツの初期化</summary>
        /// <param name="aWatchMode">Watchモード</param>
        protected override void InitWatchParts(WatchMode aWatchMode)
        {
            List<WParts> list;

            // Adds only the entries the given mode needs on top of the Default entries from the
            // field initializers; a mode without a case adds nothing.
            switch (aWatchMode)
            {
                case WatchMode.CasioMenu:
                    // 文字盤部品
                    this.mFace_LCD_Base.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Face_LCD_Blue);
                    // The world-time screen gets the function hand variant with DigitPos 1.
                    this.mHand_Function.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_FuncHand_WT);

                    //機能窓
                    list = new List<WParts>()
                    {
                        mParts_Face_Alarm_Blue, mParts_Face_Sig_Blue, mParts_Face_Light_Blue, mParts_Face_DST_Blue, mParts_Face_TimeP_Blue,
                    };
                    // The blue indicator list, the only list that includes the AM/PM mark, becomes
                    // the WorldTimeTop entry.
                    this.mFace_LCD_Parts.Add(WatchMode.CasioMenu_WorldTimeTop, list);
                    list = new List<WParts>()
                    {
                        mParts_Face_TimeH1_Blue, mParts_Face_TimeH0_Blue, mParts_Face_TimeColon_Blue,
                        mParts_Face_TimeM1_Blue, mParts_Face_TimeM0_Blue, mParts_Face_TimeS1_Blue, mParts_Face_TimeS0_Blue,
                    };
                    // The blue time-of-day digits become the WorldTimeTop digit list, matching the
                    // world-time branch of ChangeDigitArrayImage.
                    this.mFace_LCD_Digital.Add(WatchMode.CasioMenu_WorldTimeTop, list);

                    // 目立ち針
                    mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeHour12_White);

                    mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeMinute_White);

                    mHand_HomeTimeSecond.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeSecond_White);
                    mHand_HomeTimeSecond.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeSecond_White);
                    mHand_HomeTimeSecond.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeSecond_White);
                    break;

                // Bluetooth guidance only adds white home-time hands; its other parts come from
                // the Default entries.
                case WatchMode.BtOnGuidance:
                    // 針
                    mHand_HomeTimeHour12.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeMinute.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeSecond.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeSecond_White);
                    break;

                case WatchMode.AdjustHand:
                    // 文字盤部品
                    this.mFace_LCD_Base.Add(WatchMode.AdjustHand, mParts_Face_LCD_Half);

                    //目立ち針
                    this.mFace_TokijiLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_Tokiji_Half);
                    // Execute_Hand1_2 and Execute_Hand3 get the white Tokiji layer, the other two
                    // steps the half-transparent one.
                    this.mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Face_Tokiji_White);
                    this.mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Face_Tokiji_White);
                    this.mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Face_Tokiji_Half);

                    // 機能窓
                    list = new List<WParts>()
                    {
                        mParts_Face_FuncBase_Half
                    };
                    // One list instance is shared by three steps; Execute_Hand4 gets no
                    // function-base entry of its own.
                    this.mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Select, list);
                    this.mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2, list);
                    this.mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3, list);

                    // 機能針
                    this.mHand_Function.Add(WatchMode.AdjustHand_Select, mParts_Hand_FuncHand_White);
                    // Half-transparent function hand for the two middle steps.
                    this.mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_FuncHand_Half);
                    this.mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_FuncHand_Half);
                    this.mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_FuncHand_White);

                    // ホームタイム針
                    this.mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour12_White);
                    // Hour and minute hands are white for Select and Execute_Hand1_2 and
                    // half-transparent for the last two steps.
                    this.mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeHour12_White);
                    this.mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeHour12_Half);
                    this.mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_HomeTimeHour12_Half);
                    this.mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeMinute_White);
                    this.mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeMinute_White);
                    this.mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeMinute_Half);
                    this.mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_HomeTimeMinute_Half);
                    this.mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeSecond_White);
                    // The second hand alternates instead: half-transparent for Execute_Hand1_2 and
                    // Execute_Hand4.
                    this.mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeSecond_Half);
                    this.mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeSecond_White);
                    this.mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_HomeTimeSecond_Half);
                    break;

                case WatchMode.GuideCategory:
                    // モード変更ボタン
                    list = new List<WParts>()
                    {
                        mParts_Body_Button1, mParts_Body_Button2, mParts_Body_Button3, mParts_Body_Button4, mParts_Body_ButtonR,
                    };
                    // Only the watch-mode category shows Button4.
                    this.mBody_Buttons.Add(WatchMode.GuideCate_WatchMode, list);
                    list = new List<WParts>()
                    {
                        mParts_Body_Button1, mParts_Body_Button2, mParts_Body_Button3, mParts_Body_ButtonR,
                    };
                    // This one list instance is shared by six guide categories.
                    this.mBody_Buttons.Add(WatchMode.GuideCate_StopWatch, list);
                    this.mBody_Buttons.Add(WatchMode.GuideCate_DataRecall1, list);
                    this.mBody_Buttons.Add(WatchMode.GuideCate_DataRecall2, list);
                    this.mBody_Buttons.Add(WatchMode.GuideCate_Timer, list);
                    this.mBody_Buttons.Add(WatchMode.GuideCate_Alarm, list);
                    this.mBody_Buttons.Add(WatchMode.GuideCate_WorldTime, list);

                    // 文字盤説明レイヤー
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_WatchMode, mParts_Guide_WatchMode);
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_StopWatch, mParts_Guide_StopWatch);
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_DataRecall1, mParts_Guide_DataRecall1);
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_DataRecall2, mParts_Guide_DataRecall2);
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_Timer, mParts_Guide_Timer);
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_Alarm, mParts_Guide_Alarm);
                    mFace_MojibanLayer.Add(WatchMode.GuideCate_WorldTime, mParts_Guide_WorldTime);
                    break;

                // Each guide-detail mode gets one button overlay and one explanation layer, later
                // built by InitWatch.
                case WatchMode.GuideDetail_TimeRecept:
                    // モード変更ボタン
                    mBody_Buttons.Add(WatchMode.GuideDetail_TimeRecept, new List<WParts>()
                    {
                        mParts_Body_ButtonR
                    });

                    // 文字盤説明レイヤー
                    mFace_MojibanLayer.Add(WatchMode.GuideDetail_TimeRecept, mParts_Guide_TimeSet);
                    break;

                case WatchMode.GuideDetail_Connect:
                    // モード変更ボタン
                    mBody_Buttons.Add(WatchMode.GuideDetail_Connect, new List<WParts>()
                    {
                        mParts_Body_ButtonR
                    });

                    // 文字盤説明レイヤー
                    mFace_MojibanLayer.Add(WatchMode.GuideDetail_Connect, mParts_Guide_Connect);
                    break;

                // ConfirmStopReset uses Button2 and the setting explanation layer.
                case WatchMode.GuideDetail_ConfirmStopReset:
                    // モード変更ボタン
                    mBody_Buttons.Add(WatchMode.GuideDetail_ConfirmStopReset, new List<WParts>()
                    {
                        mParts_Body_Button2
                    });

                    // 文字盤説明レイヤー
                    mFace_MojibanLayer.Add(WatchMode.GuideDetail_ConfirmStopReset, mParts_Guide_Setting);
                    break;
            }
        }

        /// <summary>リソースを登録する</summary>
        protected override void InitWatchModelResources()
        {
            // Common
            this.mPartsResources.Add(PartsId.L30_w_guide_watchmode, "qx_md1_guide_face_jikoku");
            // Maps each PartsId used by the parts above to a resource name; Dictionary.Add throws
            // on a repeated id, so each id may appear only once.
            this.mPartsResources.Add(PartsId.L30_w_guide_stopwatch, "qx_md1_guide_face_sw");
            this.mPartsResources.Add(PartsId.L30_w_guide_datarecall1, "qx_md1_guide_face_swdr1");
            this.mPartsResources.Add(PartsId.L30_w_guide_datarecall2, "qx_md1_guide_face_swdr2");
            this.mPartsResources.Add(PartsId.L30_w_guide_timer, "qx_md1_guide_face_tm");
            this.mPartsResources.Add(PartsId.L30_w_guide_alarm, "qx_md1_guide_face_al");
            this.mPartsResources.Add(PartsId.L30_w_guide_worldtime, "qx_md1_guide_face_wt");
            this.mPartsResources.Add(PartsId.L30_w_guide_timeset, "qx_md1_guide_face_timeset");
            this.mPartsResources.Add(PartsId.L30_w_guide_connect, "qx_md1_guide_face_connect");
            this.mPartsResources.Add(PartsId.L30_w_guide_setting, "qx_md1_guide_face_setting");

            this.mPartsResources.Add(PartsId.L16_w_guide_btns1, "qx_md1_watch_guide_btns1");
            this.mPartsResources.Add(PartsId.L15_w_guide_btns2, "qx_md1_watch_guide_btns2");
            this.mPartsResources.Add(PartsId.L14_w_guide_btns3, "qx_md1_watch_guide_btns3");
            this.mPartsResources.Add(PartsId.L13_w_guide_btns4, "qx_md1_watch_guide_btns4");
            this.mPartsResources.Add(PartsId.L12_w_guide_btnsr, "qx_md1_watch_guide_btnsr");

            // 共通
            this.mPartsResources.Add(PartsId.L11_w_hand_main_s, "qx_md1_watch_hand_s");
            this.mPartsResources.Add(PartsId.L11_w_hand_main_s_white, "qx_md1_watch_hand_s_white");
            this.mPartsResources.Add(PartsId.L11_w_hand_main_s_blue, "qx_md1_watch_hand_s_blue");
            this.mPartsResources.Add(PartsId.L10_w_hand_main_m, "qx_md1_watch_hand_m");
            this.mPartsResources.Add(PartsId.L10_w_hand_main_m_white, "qx_md1_watch_hand_m_white");
            this.mPartsResources.Add(PartsId.L10_w_hand_main_m_blue, "qx_md1_watch_hand_m_blue");
            this.mPartsResources.Add(PartsId.L9_w_hand_main_h, "qx_md1_watch_hand_h");
            this.mPartsResources.Add(PartsId.L9_w_hand_main_h_white, "qx_md1_watch_hand_h_white");
            this.mPartsResources.Add(PartsId.L9_w_hand_main_h_blue, "qx_md1_watch_hand_h_blue");

            this.mPartsResources.Add(PartsId.L8_w_sunday, "qx_md1_face_su");
            this.mPartsResources.Add(PartsId.L8_w_monday, "qx_md1_face_mo");
            this.mPartsResources.Add(PartsId.L8_w_tuesday, "qx_md1_face_tu");
            this.mPartsResources.Add(PartsId.L8_w_wednesday, "qx_md1_face_we");
            this.mPartsResources.Add(PartsId.L8_w_thursday, "qx_md1_face_th");
            this.mPartsResources.Add(PartsId.L8_w_friday, "qx_md1_face_fr");
            this.mPartsResources.Add(PartsId.L8_w_saturday, "qx_md1_face_sa");
            this.mPartsResources.Add(PartsId.L8_w_sunday_blue, "qx_md1_face_su_blue");
            this.mPartsResources.Add(PartsId.L8_w_monday_blue, "qx_md1_face_mo_blue");
            this.mPartsResources.Add(PartsId.L8_w_tuesday_blue, "qx_md1_face_tu_blue");
            this.mPartsResources.Add(PartsId.L8_w_wednesday_blue, "qx_md1_face_we_blue");
            this.mPartsResources.Add(PartsId.L8_w_thursday_blue, "qx_md1_face_th_blue");
            this.mPartsResources.Add(PartsId.L8_w_friday_blue, "qx_md1_face_fr_blue");
            this.mPartsResources.Add(PartsId.L8_w_saturday_blue, "qx_md1_face_sa_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_00, "qx_md1_watch_num_00");
            this.mPartsResources.Add(PartsId.L8_w_num_01, "qx_md1_watch_num_01");
            this.mPartsResources.Add(PartsId.L8_w_num_02, "qx_md1_watch_num_02");
            this.mPartsResources.Add(PartsId.L8_w_num_03, "qx_md1_watch_num_03");
            this.mPartsResources.Add(PartsId.L8_w_num_04, "qx_md1_watch_num_04");
            this.mPartsResources.Add(PartsId.L8_w_num_05, "qx_md1_watch_num_05");
            this.mPartsResources.Add(PartsId.L8_w_num_06, "qx_md1_watch_num_06");
            this.mPartsResources.Add(PartsId.L8_w_num_07, "qx_md1_watch_num_07");
            this.mPartsResources.Add(PartsId.L8_w_num_08, "qx_md1_watch_num_08");
            this.mPartsResources.Add(PartsId.L8_w_num_09, "qx_md1_watch_num_09");
            this.mPartsResources.Add(PartsId.L8_w_num_00_blue, "qx_md1_watch_num_00_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_01_blue, "qx_md1_watch_num_01_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_02_blue, "qx_md1_watch_num_02_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_03_blue, "qx_md1_watch_num_03_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_04_blue, "qx_md1_watch_num_04_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_05_blue, "qx_md1_watch_num_05_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_06_blue, "qx_md1_watch_num_06_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_07_blue, "qx_md1_watch_num_07_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_08_blue, "qx_md1_watch_num_08_blue");
            this.mPartsResources.Add(PartsId.L8_w_num_09_blue, "qx_md1_watch_num_09_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_00_blue, "qx_md1_face_wt_00_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_01_blue, "qx_md1_face_wt_01_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_02_blue, "qx_md1_face_wt_02_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_03_blue, "qx_md1_face_wt_03_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_04_blue, "qx_md1_face_wt_04_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_05_blue, "qx_md1_face_wt_05_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_06_blue, "qx_md1_face_wt_06_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_07_blue, "qx_md1_face_wt_07_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_08_blue, "qx_md1_face_wt_08_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_09_blue, "qx_md1_face_wt_09_blue");
            this.mPartsResources.Add(PartsId.L8_w_wt_colon_blue, "qx_md1_face_wt_colon_blue");

            this.mPartsResources.Add(PartsId.L7_w_lcd_dot, "qx_md1_watch_lcd_dot");
            this.mPartsResources.Add(PartsId.L7_w_lcd_p, "qx_md1_watch_lcd_p");
            this.mPartsResources.Add(PartsId.L7_w_lcd_dst, "qx_md1_watch_lcd_dst");
            this.mPartsResources.Add(PartsId.L7_w_lcd_lt, "qx_md1_watch_lcd_lt");
            this.mPartsResources.Add(PartsId.L7_w_lcd_alarm, "qx_md1_watch_lcd_alm");
            this.mPartsResources.Add(PartsId.L7_w_lcd_rec, "qx_md1_watch_lcd_rec");
            this.mPartsResources.Add(PartsId.L7_w_lcd_sig, "qx_md1_watch_lcd_sig");
            this.mPartsResources.Add(PartsId.L7_w_lcd_hnd, "qx_md1_watch_lcd_hnd");
            this.mPartsResources.Add(PartsId.L7_w_lcd_dot_blue, "qx_md1_watch_lcd_dot_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_p_blue, "qx_md1_watch_lcd_p_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_dst_blue, "qx_md1_watch_lcd_dst_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_lt_blue, "qx_md1_watch_lcd_lt_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_alarm_blue, "qx_md1_watch_lcd_alm_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_rec_blue, "qx_md1_watch_lcd_rec_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_sig_blue, "qx_md1_watch_lcd_sig_blue");
            this.mPartsResources.Add(PartsId.L7_w_lcd_hnd_blue, "qx_md1_watch_lcd_hnd_blue");

            this.mPartsResources.Add(PartsId.L6_w_hand_mode, "qx_md1_watch_hand_mode");
            this.mPartsResources.Add(PartsId.L6_w_hand_mode_white, "qx_md1_watch_hand_mode_white");
            this.mPartsResources.Add(PartsId.L6_w_hand_mode_blue, "qx_md1_watch_hand_mode_blue");
            this.mPartsResources.Add(PartsId.L5_w_base_mode, "qx_md1_watch_mode_base");
            this.mPartsResources.Add(PartsId.L5_w_base_mode_blue, "qx_md1_watch_mode_blue");

            this.mPartsResources.Add(PartsId.L4_w_tokiji, "qx_md1_watch_tokij");
            this.mPartsResources.Add(PartsId.L4_w_tokiji_white, "qx_md1_watch_tokij_white");

            this.mPartsResources.Add(PartsId.L3_w_lcd_base, "qx_md1_watch_lcd_base");
            this.mPartsResources.Add(PartsId.L3_w_lcd_base_blue, "qx_md1_watch_lcd_base_blue");

            this.mPartsResources.Add(PartsId.L2_w_base, "qx_md1_watch_base");

            this.mPartsResources.Add(PartsId.L1_w_bg, "qx_md1_watch_bg");

            // The blank part maps to EmptyResourceName; the zero-suppressed tables, the two-entry
            // alternative tables and the parts whose ResId is L0_w_blank all use this id.
            this.mPartsResources.Add(PartsId.L0_w_blank, EmptyResourceName);
        }
        #endregion private
        #endregion protectedメソッド

        #region クラス
        /// <summary>デジタル表示の桁位置</summary>
        private enum DigitPos
        {
            /// <summary>
            /// First digit slot, value 0, the same value the TimeP parts set as DigitPos.
            /// </summary>
            AmPm,

            /// <summary>
            /// Hour tens; the suffix 1 marks the tens digit, filled from worldTime[2].
            /// </summary>
            Hour1,

            /// <summary>
            /// Hour units, filled from worldTime[3].
            /// </summary>
            Hour0,

            /// <summary>
            /// Minute tens, filled from worldTime[5].
            /// </summary>
            Minute1,

            /// <summary>
            /// Minute units, filled from worldTime[6].
            /// </summary>
            Minute0,

            /// <summary>
            /// Second tens, filled from worldTime[8].
            /// </summary>
            Second1,

            /// <summary>
            /// Second units, filled from worldTime[9].
            /// </summary>
            Second0,

            /// <summary>
            /// Month tens, filled from homeTime[0].
            /// </summary>
            Month1,

            /// <summary>
            /// Month units, filled from homeTime[1].
            /// </summary>
            Month0,

            /// <summary>
            /// Day tens, filled from homeTime[3].
            /// </summary>
            Day1,

            /// <summary>
            /// Day units, filled from homeTime[4].
            /// </summary>
            Day0,

            /// <summary>
            /// Weekday index 0–6, Sunday first.
            /// </summary>
            Week,

            /// <summary>
            /// Number of slots, 12; it sizes digitIndex and DigitalArraySize.
            /// </summary>
            NumDigit,
        }

        /// <summary>デジタル表示の属性</summary>
        private enum DigitalPart
        {
            /// <summary>
            /// Selects the AmPm slot alone, with the value used directly as its image index.
            /// </summary>
            AmPm,

            /// <summary>
            /// Selects the Hour1 and Hour0 pair.
            /// </summary>
            Hour,

            /// <summary>
            /// Selects the Minute1 and Minute0 pair.
            /// </summary>
            Minute,

            /// <summary>
            /// Selects the Second1 and Second0 pair.
            /// </summary>
            Second,

            /// <summary>
            /// Selects the Month1 and Month0 pair.
            /// </summary>
            Month,

            /// <summary>
            /// Selects the Day1 and Day0 pair.
            /// </summary>
            Day,

            /// <summary>
            /// Selects the Week slot alone, with the value used directly as its image index.
            /// </summary>
            Week,
        }

        /// <summary>WatchPartsクラス</summary>
        private class WPartsQXMD1 : WParts
        {
            #region プロパティ
            /// <summary>
            /// Function and home-time hands count as flash hands.
            /// </summary>
            internal override bool IsFlashHands => (mPartsCategory == PartsCate.FunctionHand || mPartsCategory == PartsCate.HomeTimeHands);
            /// <summary>
            /// Depends on the declared order of PartsCate: every category whose value lies from
            /// TimeP to FaceWeek counts as a digital digit.
            /// </summary>
            internal override bool IsDigitalDigit => (mPartsCategory == PartsCate.TimeP || (mPartsCategory >= PartsCate.TimeP && mPartsCategory <= PartsCate.FaceWeek));
            /// <summary>
            /// Only TimeDST parts enter mDSTImageMap through AppendModeChangeDigitList.
            /// </summary>
            internal override bool IsDSTPart => (this.mPartsCategory == PartsCate.TimeDST);
            #endregion

            #region コンストラクタ
            /// <summary>コンストラクタ</summary>
            /// <param name="aPartCategory">パーツ種別</param>
            internal WPartsQXMD1(PartsCate aPartCategory)
                : base(aPartCategory)
            {
                // Sets defaults per category; the object initializers in the field declarations
                // run after this constructor and override them, as with the digit OffsetX values.
                // Categories without a case, such as Outer, keep the base defaults.
                switch (mPartsCategory)
                {
                    case PartsCate.Face: // < 大きさ >
                        // Guide explanation layers, 210 px square with no offset.
                        mSize = 210;
                        OffsetX = 0;
                        OffsetY = 0;
                        Width = mSize;
                        Height = mSize;
                        break;
                    case PartsCate.FunctionWindow: // < 機能窓 >
                        mSize = 80;
                        OffsetX = 0;
                        // Function window and function hand use the same offsets, OffsetX 0 and
                        // OffsetY 42.5, with 80 px and 50 px sizes.
                        OffsetY = 42.5;
                        Width = mSize;
                        Height = mSize;
                        break;
                    case PartsCate.FunctionHand: // < 機能針 >
                        mSize = 50;
                        OffsetX = 0;
                        OffsetY = 42.5;
                        Width = mSize;
                        Height = mSize;
                        break;
                    case PartsCate.HomeTimeHands: // < ホームタイム針 >
                        // Home-time hands are 148 px square with no offset.
                        mSize = 148;
                        OffsetX = 0;
                        OffsetY = 0;
                        Width = mSize;
                        Height = mSize;
                        break;
                    case PartsCate.GuideButton: // < ガイド ボタン >
                        OffsetX = 0;
                        OffsetY = 0;
                        // Full view width rather than a square size; mSize is not set for buttons.
                        Width = MY_WIDTH;
                        Height = 174;
                        break;
                    case PartsCate.FaceBaseLayer: // < レイヤー種別 >
                        // Face base layers, 150 px square with no offset.
                        mSize = 150;
                        OffsetX = 0;
                        OffsetY = 0;
                        Width = mSize;
                        Height = mSize;
                        break;
                    case PartsCate.TokijiLayer: // < レイヤー種別 >
                        // Tokiji layers, 200 px square, the same as FlashGlassSize.
                        mSize = 200;
                        OffsetX = 0;
                        OffsetY = 0;
                        Width = mSize;
                        Height = mSize;
                        break;
                    // All four categories share one 120 × 40 box with bottom origin and OffsetY
                    // −20, so indicators, DST and AM/PM marks lie on top of each other.
                    case PartsCate.LCDWindow:
                    case PartsCate.LCDDisplay:
                    case PartsCate.TimeDST:
                    case PartsCate.TimeP:
                        mSize = 0;
                        OffsetX = 0;
                        OffsetY = -20;
                        Width = 120;
                        Height = 40;
                        IsBottomOrigin = true;
                        break;
                    case PartsCate.TimeColon:
                        mSize = 0;
                        // Colon of 4 × 18 px, right- and bottom-anchored, at OffsetX −11 between
                        // the hour and minute pairs.
                        OffsetX = -11;
                        OffsetY = -28;
                        Width = 4;
                        Height = 18;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;
                    case PartsCate.FaceWeek:
                        mSize = 0;
                        // Weekday image of 33 × 18 px at OffsetX 41; the weekday part sets no
                        // OffsetX of its own, so this value is used.
                        OffsetX = 41;
                        OffsetY = -28;
                        Width = 33;
                        Height = 18;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;
                    case PartsCate.FaceTime:
                        mSize = 0;
                        // Time digits: 12 × 18 px, right- and bottom-anchored, OffsetY −28; each
                        // field initializer supplies its own OffsetX.
                        OffsetX = 0;
                        OffsetY = -28;
                        Width = 12;
                        Height = 18;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;
                    case PartsCate.FaceDate:
                        mSize = 0;
                        // Date digits: 10 × 18 px, 2 px narrower than time digits, at the same
                        // OffsetY −28.
                        OffsetX = 0;
                        OffsetY = -28;
                        Width = 10;
                        Height = 18;
                        IsRightOrigin = true;
                        IsBottomOrigin = true;
                        break;
                }
            }
            #endregion
        }

        /// <summary>針角度計算クラス(機能針表示値)</summary>
        private static class FuncHandAngles
        {
            /// <summary>[deg]</summary>
            private const double DEGREE_CIRCLE = 360;

            /// <summary>[pcs]</summary>
            private const int STEP_COUNT = 180;

            /// <summary>[pcs]</summary>
            private const int BATT_FULL_SCALE = 149;

            /// <summary>[pcs]</summary>
            private const int BATT_HIGH_SCALE = 142;

            /// <summary>[pcs]</summary>
            private const int BATT_MID_SCALE = 135;

            /// <summary>[pcs]</summary>
            private const int BATT_LOW_SCALE = 128;

            /// <summary>[pcs]</summary>
            private const int BATT_EMPTY_SCALE = 121;

            /// <summary>[pcs]</summary>
            private const int TR_SCALE = 54;

            /// <summary>[pcs]</summary>
            private const int AL_SCALE = 65;

            /// <summary>[pcs]</summary>
            private const int WT_SCALE = 76;

            /// <summary>[pcs]</summary>
            private const int AL_START_SCALE = 90;

            /// <summary>[pcs]</summary>
            private const int AL_UNIT_SCALE = 3;

            /// <summary>[deg] フル充電時の針表示角度</summary>
            internal const double BATT_FULL_ANGLE = ((double)BATT_FULL_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double BATT_HIGH_ANGLE = ((double)BATT_HIGH_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double BATT_MID_ANGLE = ((double)BATT_MID_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double BATT_LOW_ANGLE = ((double)BATT_LOW_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double BATT_EMPTY_ANGLE = ((double)BATT_EMPTY_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double TR_ANGLE = ((double)TR_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double AL_ANGLE = ((double)AL_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double WT_ANGLE = ((double)WT_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double AL_START_ANGLE = ((double)AL_START_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double AL_MINUTE_ANGLE = 0.6;
        }

        /// <summary>ホームタイム秒針角度</summary>
        private static class HomeTimeSecondAngles
        {
            /// <summary>[deg]</summary>
            private const double DEGREE_CIRCLE = 360;

            /// <summary>[pcs]</summary>
            private const int STEP_COUNT = 60;

            /// <summary>[pcs]</summary>
            private const int CONNECT_SCALE = 42;

            /// <summary>[pcs]</summary>
            private const int READY_SCALE = 38;

            /// <summary>[deg]</summary>
            internal const double CONNECT_ANGLE = ((double)CONNECT_SCALE * DEGREE_CIRCLE) / STEP_COUNT;

            /// <summary>[deg]</summary>
            internal const double READY_ANGLE = ((double)READY_SCALE * DEGREE_CIRCLE) / STEP_COUNT;
        }
        #endregion   クラス
    }
}
