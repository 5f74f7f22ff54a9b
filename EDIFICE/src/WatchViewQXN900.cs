/*
 * Renders one watch model's face as layered images. Static WParts definitions give each image its
 * resource id, layout and alternative images, and instance dictionaries map each WatchMode to the
 * parts shown in it. The constructor first calls InitWatchParts to add mode-specific entries to
 * those dictionaries. One of the InitWatch_* methods then creates the views through base-class
 * helpers and records each sub-mode's hand images in mModeChangeHandSetMap. Afterwards Update,
 * AdjustHand and the Adjust* methods turn hands and swap LCD digit images, while the Change*Mode
 * methods and FadeWatchMode switch or cross-fade between sub-mode views.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CASIO_Lib;
using Xamarin.Forms;
using static EDIFICE.WatchView;

namespace EDIFICE
{
    /// <summary>
    /// The part objects and PartsId arrays are static and shared by every instance. The per-mode
    /// dictionaries are instance fields, created fresh for each view and then extended by
    /// InitWatchParts, so modes added for one view do not appear in another. Static initializers
    /// run in text order, so each PartsId array has to stay above the parts that use it as
    /// AltImages; otherwise those parts would capture null. FuncHandAngles converts watch steps to
    /// degrees as steps × 360 / 180, two degrees per step; HomeTimeSecondAngles uses 360 / 60, six
    /// degrees per step.
    /// </summary>
    class WatchViewQXN900 : WatchView
    {
		/// <summary>
		/// Used for the background part and as the width of every GuideButton overlay, so the
		/// button guides span the whole body width.
		/// </summary>
		internal const double MY_WIDTH = 274;	// 幅(ダイアル表示時）
		/// <summary>
		/// Also the height of the background part; GuideButton overlays use their own height of
		/// 174.
		/// </summary>
		internal const double MY_HEIGHT = 480;	// 高さ(ダイアル表示時）

		/// <summary>
		/// DST表示パーツ
		/// </summary>
		private Dictionary<WatchMode, PartAndView> mDSTImageMap;

		/// <summary>
		/// 幅(ダイアル表示時）
		/// </summary>
		internal override double BODY_WIDTH { get { return MY_WIDTH; } }
		/// <summary>
		/// 高さ(ダイアル表示時）
		/// </summary>
		internal override double BODY_HEIGHT { get { return MY_HEIGHT; } }
		/// <summary>
		/// Each mode's digit image array has one slot per DigitPos value, twelve in all (AmPm
		/// through Week). ChangeDigitArrayImage builds its index array with the same length.
		/// </summary>
		protected override int DigitalArraySize { get { return (int)DigitPos.NumDigit; } }

		/// <summary>
		/// ハンドタイプ取得
		/// </summary>
		/// <returns>ハンドタイプリスト</returns>
		protected override List<HandType> HandTypes()
		{
			// Returns the shared static list itself, not a copy. It holds Second, Minute, Hour12
			// and NormalFunc, so callers of this list include the function hand, unlike
			// FlashHandTypes and HandTypes4Copy.
			return mHandTypes;
		}
		/// <summary>
		/// フラッシュハンドタイプ取得
		/// </summary>
		/// <returns>フラッシュハンドタイプリスト</returns>
		protected override List<HandType> FlashHandTypes()
		{
			// Same three hands as HandTypes4Copy but a separate list instance; both leave out
			// NormalFunc.
			return mFlashHandTypes;
		}
		/// <summary>
		/// 動画用ハンドタイプ取得
		/// </summary>
		/// <returns>動画用ハンドタイプリスト</returns>
		protected override List<HandType> HandTypes4Copy()
		{
			// Also returned without copying, so a caller that changes it changes it for every
			// instance.
			return mHandTypes4Copy;
		}
		/// <summary>
		/// フラッシュガラスパーツサイズ
		/// </summary>
		/// <returns>幅</returns>
		protected override double FlashGlassSize()
		{
			// A fixed 200 for this model, not derived from MY_WIDTH or MY_HEIGHT.
			return 200;
		}

		/// <summary>
		/// 時刻合わせモード ハンド４   文字盤土紀示レイヤ
		/// </summary>
		private readonly Dictionary<WatchMode, WParts> mFace_TokijiLayer = new Dictionary<WatchMode, WParts>
		{
			{ WatchMode.Default, mParts_Face_Tokiji_Inactive }
		};

		/// <summary>
		/// 文字盤機能ベースレイヤ
		/// </summary>
		private readonly Dictionary<WatchMode, WParts> mFace_FuncBaseLayer = new Dictionary<WatchMode, WParts>
		{
			{ WatchMode.Default,mParts_Face_FuncBase }
		};

		/// <summary>
		/// ベース LCDウィンドウ
		/// </summary>
		private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Bases = new Dictionary<WatchMode, List<WParts>>
		{
			{
				WatchMode.Default,
				new List<WParts>{mParts_Face_LCD0, mParts_Face_LCD9 }
			}
		};

		/// <summary>
		/// セット針
		/// </summary>
		private readonly Dictionary<WatchMode, List<WParts>> mFace_EffectLayer = new Dictionary<WatchMode, List<WParts>>
		{
			{
				WatchMode.Default,
				new List<WParts>{mParts_Guide_Timer, mParts_Guide_Alarm, mParts_Guide_WT, mParts_Guide_BT, mParts_Guide_R}
			}
		};

		/// <summary>
		/// DST、P  LCD表示
		/// </summary>
		private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Parts = new Dictionary<WatchMode, List<WParts>>
		{
			{
				WatchMode.Default,
				new List<WParts>{mParts_Face_DST, mParts_Face_TimeP }
			}
		};

		/// <summary>
		/// 曜日、日付0除外 LCD表示
		/// </summary>
		private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Digital = new Dictionary<WatchMode, List<WParts>>
		{
			{
				WatchMode.Default,
				new List<WParts>{mParts_Face_Week, mParts_Face_DateM1, mParts_Face_DateM0, mParts_Face_DateDot, mParts_Face_DateD1, mParts_Face_DateD0 }
			}
		};

		/// <summary>
		/// 機能針
		/// </summary>
		private readonly Dictionary<WatchMode, WParts> mHand_Function = new Dictionary<WatchMode, WParts>
		{
			{ WatchMode.Default, mParts_Hand_FuncHand }
		};

		/// <summary>
		/// 時針（12時）
		/// </summary>
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour12 = new Dictionary<WatchMode, WParts>
		{
			{ WatchMode.Default, mParts_Hand_HomeTimeHour12 }
		};

		/// <summary>
		/// 分針
		/// </summary>
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeMinute = new Dictionary<WatchMode, WParts>
		{
			{ WatchMode.Default, mParts_Hand_HomeTimeMinute }
		};

		/// <summary>
		/// 秒針
		/// </summary>
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeSecond = new Dictionary<WatchMode, WParts>
		{
			{ WatchMode.Default, mParts_Hand_HomeTimeSecond }
		};

		/// <summary>
		/// リューズ、プッシュボタン
		/// </summary>
		private readonly Dictionary<WatchMode, List<WParts>> mBody_Buttons = new Dictionary<WatchMode, List<WParts>>
		{
		};

		/// <summary>
		/// バッテリーレベル別針角度
		/// </summary>
		private static readonly Dictionary<WatchConstants.BatteryLevel, double> mBatteryAngles =
			new Dictionary<WatchConstants.BatteryLevel, double>
			{
				{ WatchConstants.BatteryLevel.Full,		FuncHandAngles.BATT_FULL_ANGLE },
				{ WatchConstants.BatteryLevel.High,		FuncHandAngles.BATT_FULL_ANGLE },
				{ WatchConstants.BatteryLevel.Middle,	FuncHandAngles.BATT_HIGH_ANGLE },
				{ WatchConstants.BatteryLevel.MiddleLow,FuncHandAngles.BATT_MID_ANGLE },
				{ WatchConstants.BatteryLevel.LowBuzzer,FuncHandAngles.BATT_MID_ANGLE },
				{ WatchConstants.BatteryLevel.Low,		FuncHandAngles.BATT_LOW_ANGLE },
				{ WatchConstants.BatteryLevel.Empty,	FuncHandAngles.BATT_EMPTY_ANGLE },
				{ WatchConstants.BatteryLevel.Unknown,	FuncHandAngles.BATT_EMPTY_ANGLE }
			};

		/// <summary>
		/// DST 代替リソース
		/// </summary>
		private static readonly PartsId[] DSTParts = { PartsId.L0_w_blank, PartsId.L7_w_lcd_dst };
		/// <summary>
		/// Blue DST 代替リソース
		/// </summary>
		private static readonly PartsId[] DSTParts_Blue = { PartsId.L0_w_blank, PartsId.L7_w_lcd_dst_blue };
		/// <summary>
		/// AMPM 代替リソース
		/// </summary>
		private static readonly PartsId[] Time_AMPM = {
			PartsId.L0_w_blank, PartsId.L7_w_lcd_p };
		/// <summary>
		/// Blue AMPM 代替リソース
		/// </summary>
		private static readonly PartsId[] Time_AMPM_Blue = {
			PartsId.L0_w_blank, PartsId.L7_w_lcd_p_blue };
		/// <summary>
		/// 曜日 代替リソース
		/// </summary>
		private static readonly PartsId[] WeekDays = { 
			PartsId.L8_w_sunday, PartsId.L8_w_monday, PartsId.L8_w_tuesday, PartsId.L8_w_wednesday, 
			PartsId.L8_w_thursday, PartsId.L8_w_friday, PartsId.L8_w_saturday };

		/// <summary>
		/// Blue 曜日 代替リソース
		/// </summary>
		private static readonly PartsId[] WeekDays_Blue = {
			PartsId.L8_w_sunday_blue, PartsId.L8_w_monday_blue, PartsId.L8_w_tuesday_blue, PartsId.L8_w_wednesday_blue,
			PartsId.L8_w_thursday_blue, PartsId.L8_w_friday_blue, PartsId.L8_w_saturday_blue };

		/// <summary>
		/// Blue 秒 代替リソース
		/// </summary>
		private static readonly PartsId[] Digits_Second_Blue = {
			PartsId.L8_w_wt_00_blue, PartsId.L8_w_wt_01_blue, PartsId.L8_w_wt_02_blue, PartsId.L8_w_wt_03_blue, PartsId.L8_w_wt_04_blue,
			PartsId.L8_w_wt_05_blue, PartsId.L8_w_wt_06_blue, PartsId.L8_w_wt_07_blue, PartsId.L8_w_wt_08_blue, PartsId.L8_w_wt_09_blue };

		/// <summary>
		/// 十時、日0除外　代替リソース
		/// </summary>
		private static readonly PartsId[] Digits_0Suppress = {
			PartsId.L0_w_blank, PartsId.L8_w_num_01, PartsId.L8_w_num_02, PartsId.L8_w_num_03, PartsId.L8_w_num_04,
			PartsId.L8_w_num_05, PartsId.L8_w_num_06, PartsId.L8_w_num_07, PartsId.L8_w_num_08, PartsId.L8_w_num_09
		};

		/// <summary>
		/// Blue　十時、日0除外　代替リソース
		/// </summary>
		private static readonly PartsId[] Digits_0Suppress_Blue = {
			PartsId.L0_w_blank, PartsId.L8_w_num_01_blue, PartsId.L8_w_num_02_blue, PartsId.L8_w_num_03_blue, PartsId.L8_w_num_04_blue,
			PartsId.L8_w_num_05_blue, PartsId.L8_w_num_06_blue, PartsId.L8_w_num_07_blue, PartsId.L8_w_num_08_blue, PartsId.L8_w_num_09_blue
		};

		/// <summary>
		/// 数字 代替 リソース
		/// </summary>
		private static readonly PartsId[] Digits = {
			PartsId.L8_w_num_00, PartsId.L8_w_num_01, PartsId.L8_w_num_02, PartsId.L8_w_num_03, PartsId.L8_w_num_04,
			PartsId.L8_w_num_05, PartsId.L8_w_num_06, PartsId.L8_w_num_07, PartsId.L8_w_num_08, PartsId.L8_w_num_09
		};
		/// <summary>
		/// Blue　数字　代替　リソース
		/// </summary>
		private static readonly PartsId[] Digits_Blue = {
			PartsId.L8_w_num_00_blue, PartsId.L8_w_num_01_blue, PartsId.L8_w_num_02_blue, PartsId.L8_w_num_03_blue, PartsId.L8_w_num_04_blue,
			PartsId.L8_w_num_05_blue, PartsId.L8_w_num_06_blue, PartsId.L8_w_num_07_blue, PartsId.L8_w_num_08_blue, PartsId.L8_w_num_09_blue
		};

		/// <summary>
		/// 本体　背景
		/// </summary>
		private static readonly WParts mParts_Body_Bg = new WPartsQXN900(PartsCate.Outer)
		{
			ResId = PartsId.L1_w_bg,
			Width = WatchViewQXN900.MY_WIDTH,
			Height = WatchViewQXN900.MY_HEIGHT,
		};

		/// <summary>
		/// 文字盤　時区表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_Tokiji_Inactive = new WPartsQXN900(PartsCate.TokijiLayer)
		{
			ResId = PartsId.L4_w_tokiji
		};

		/// <summary>
		/// ハンド４での時区表示	無効
		/// </summary>
		private static readonly WParts mParts_Face_Tokiji_White = new WPartsQXN900(PartsCate.TokijiLayer)
		{
			ResId = PartsId.L4_w_tokiji_white
		};

		/// <summary>
		/// ハンド１、２、３での時区表示		表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Face_Tokiji_Half = new WPartsQXN900(PartsCate.TokijiLayer)
		{
			ResId = PartsId.L4_w_tokiji,
			Opacity = 0.5
		};

		/// <summary>
		/// 文字盤機能ベース表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_FuncBase = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L5_w_base_mode
		};

		/// <summary>
		/// 文字盤機能ベース表示	表示色：青
		/// </summary>
		private static readonly WParts mParts_Face_FuncBase_Blue = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L5_w_base_mode_blue
		};

		/// <summary>
		/// ハンド１、２での文字盤機能ベース表示	表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Face_FuncBase_Half = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L5_w_base_mode,
			Opacity = 0.5
		};

		/// <summary>
		/// 文字盤　LCD0表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_LCD0 = new WPartsQXN900(PartsCate.LCDWindow0)
		{
			ResId = PartsId.L5_w_base_lcd0
		};

		/// <summary>
		/// 文字盤　LCD0表示	表示色：青
		/// </summary>
		private static readonly WParts mParts_Face_LCD0_Blue = new WPartsQXN900(PartsCate.LCDWindow0)
		{
			ResId = PartsId.L5_w_base_lcd0_blue
		};

		/// <summary>
		/// ハンド１、２でのLCD0表示		表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Face_LCD0_Half = new WPartsQXN900(PartsCate.LCDWindow0)
		{
			ResId = PartsId.L5_w_base_lcd0,
			Opacity = 0.5
		};

		/// <summary>
		/// 文字盤　LCD9表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_LCD9 = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L5_w_base_lcd9
		};

		/// <summary>
		/// 文字盤　LCD9表示	表示色：青
		/// </summary>
		private static readonly WParts mParts_Face_LCD9_Blue = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L5_w_base_lcd9_blue
		};

		/// <summary>
		/// ハンド１、２でのLCD9表示		表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Face_LCD9_Half = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L5_w_base_lcd9,
			Opacity = 0.5
		};

		/// <summary>
		/// タイマー機能ボタン PUSH6	表示色：白
		/// </summary>
		private static readonly WParts mParts_Guide_Timer = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_timer
		};

		/// <summary>
		/// タイマー機能ボタン PUSH6	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Guide_Timer_Blue = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_timer_blue
		};

		/// <summary>
		/// ハンド１でのタイマー機能ボタン PUSH6	表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Guide_Timer_Half = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_timer,
			Opacity = 0.5
		};

		/// <summary>
		/// アラーム機能ボタン PUSH5	表示色：白
		/// </summary>
		private static readonly WParts mParts_Guide_Alarm = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_alarm
		};

		/// <summary>
		/// アラーム機能ボタン PUSH5	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Guide_Alarm_Blue = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_alarm_blue
		};

		/// <summary>
		/// ハンド２でのアラーム機能ボタン PUSH5	表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Guide_Alarm_Half = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_alarm,
			Opacity = 0.5
		};

		/// <summary>
		/// ストップウォッチ機能ボタン PUSH4	表示色：白
		/// </summary>
		private static readonly WParts mParts_Guide_WT = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_wt
		};

		/// <summary>
		/// ストップウォッチ機能ボタン PUSH4	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Guide_WT_Blue = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_wt_blue
		};

		/// <summary>
		/// ハンド２でのストップウォッチ機能ボタン PUSH4	表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Guide_WT_Half = new WPartsQXN900(PartsCate.FunctionWindow)
		{
			ResId = PartsId.L6_w_guide_wt,
			Opacity = 0.5
		};

		/// <summary>
		/// Bluetooth機能ボタン PUSH3	表示色：白
		/// </summary>
		private static readonly WParts mParts_Guide_BT = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L6_w_guide_ble
		};

		/// <summary>
		/// Bluetooth機能ボタン PUSH3	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Guide_BT_Blue = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L6_w_guide_ble_blue
		};

		/// <summary>
		/// ハンド２でのBluetooth機能ボタン PUSH3	表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Guide_BT_Half = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L6_w_guide_ble,
			Opacity = 0.5
		};

		/// <summary>
		/// リトリート機能ボタン PUSH2	表示色：白
		/// </summary>
		private static readonly WParts mParts_Guide_R = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L6_w_guide_r
		};

		/// <summary>
		/// リトリート機能ボタン PUSH2	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Guide_R_Blue = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L6_w_guide_r_blue
		};

		/// <summary>
		/// ハンド２でのリトリート機能ボタン PUSH2	表示色：グレー
		/// </summary>
		private static readonly WParts mParts_Guide_R_Half = new WPartsQXN900(PartsCate.LCDWindow9)
		{
			ResId = PartsId.L6_w_guide_r,
			Opacity = 0.5
		};

		/// <summary>
		/// 文字盤　P表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_TimeP = new WPartsQXN900(PartsCate.TimeP)
		{
			ResId = PartsId.L7_w_lcd_p,
			AltImages = Time_AMPM,
			DigitPos = (int)DigitPos.AmPm
		};

		/// <summary>
		/// 文字盤　P表示	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeP_Blue = new WPartsQXN900(PartsCate.TimeP)
		{
			ResId = PartsId.L7_w_lcd_p_blue,
			AltImages = Time_AMPM_Blue,
			DigitPos = (int)DigitPos.AmPm
		};

		/// <summary>
		/// 文字盤　DST表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_DST = new WPartsQXN900(PartsCate.TimeDST)
		{
			ResId = PartsId.L7_w_lcd_dst,
			AltImages = DSTParts,
		};

		/// <summary>
		/// 文字盤　DST表示	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_DST_Blue = new WPartsQXN900(PartsCate.TimeDST)
		{
			ResId = PartsId.L7_w_lcd_dst_blue,
			AltImages = DSTParts_Blue,
		};

		/// <summary>
		/// ハンド１，２での照明表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_Light = new WPartsQXN900(PartsCate.LCDDisplay)
		{
			ResId = PartsId.L7_w_lcd_lt
		};

		/// <summary>
		/// ハンド１，２での照明表示	表示色：青
		/// </summary>
		private static readonly WParts mParts_Face_Light_Blue = new WPartsQXN900(PartsCate.LCDDisplay)
		{
			ResId = PartsId.L7_w_lcd_lt_blue
		};

		/// <summary>
		/// ハンド１での針表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_Hnd = new WPartsQXN900(PartsCate.LCDDisplay)
		{
			ResId = PartsId.L7_w_lcd_hnd
		};

		/// <summary>
		/// ハンド１での針表示	表示色：青
		/// </summary>
		private static readonly WParts mParts_Face_Hnd_Blue = new WPartsQXN900(PartsCate.LCDDisplay)
		{
			ResId = PartsId.L7_w_lcd_hnd
		};

		/// <summary>
		/// ハンド２での記録表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_Rec = new WPartsQXN900(PartsCate.LCDDisplay)
		{
			ResId = PartsId.L7_w_lcd_rec
		};

		/// <summary>
		/// ハンド２での記録表示	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_Rec_Blue = new WPartsQXN900(PartsCate.LCDDisplay)
		{
			ResId = PartsId.L7_w_lcd_rec_blue
		};

		/// <summary>
		/// 文字盤　曜日表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_Week = new WPartsQXN900(PartsCate.FaceWeek)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = WeekDays,
			DigitPos = (int)DigitPos.Week
		};

		/// <summary>
		/// 文字盤　秒表示	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeS1_Blue = new WPartsQXN900(PartsCate.FaceSecond)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_Second_Blue,
			DigitPos = (int)DigitPos.Second1,
			OffsetX = -5.5
		};
		/// <summary>
		/// 文字盤　秒表示	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeS0_Blue = new WPartsQXN900(PartsCate.FaceSecond)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_Second_Blue,
			DigitPos = (int)DigitPos.Second0,
			OffsetX = 5.5
		};

		/// <summary>
		/// 文字盤　月10桁　0除外表示	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_DateM1 = new WPartsQXN900(PartsCate.FaceDate)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_0Suppress,
			DigitPos = (int)DigitPos.Month1,
			OffsetX = -57
		};

		/// <summary>
		/// 文字盤　月1桁	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_DateM0 = new WPartsQXN900(PartsCate.FaceDate)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits,
			DigitPos = (int)DigitPos.Month0,
			OffsetX = -51
		};

		/// <summary>
		/// 文字盤　区切り文字	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_DateDot = new WPartsQXN900(PartsCate.DateDot)
		{
			ResId = PartsId.L7_w_lcd_dot,
		};

		/// <summary>
		/// 文字盤　日10桁	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_DateD1 = new WPartsQXN900(PartsCate.FaceDate)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits,
			DigitPos = (int)DigitPos.Day1,
			OffsetX = -40
		};

		/// <summary>
		/// 文字盤　日1桁	表示色：白
		/// </summary>
		private static readonly WParts mParts_Face_DateD0 = new WPartsQXN900(PartsCate.FaceDate)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits,
			DigitPos = (int)DigitPos.Day0,
			OffsetX = -34
		};

		/// <summary>
		/// 文字盤　時10桁 0除外表示	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeH1_Blue = new WPartsQXN900(PartsCate.FaceTime)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_0Suppress_Blue,
			DigitPos = (int)DigitPos.Hour1,
			OffsetX = -57
		};

		/// <summary>
		/// 文字盤　時1桁	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeH0_Blue = new WPartsQXN900(PartsCate.FaceTime)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_Blue,
			DigitPos = (int)DigitPos.Hour0,
			OffsetX = -51
		};

		/// <summary>
		/// 文字盤　時分区切りコロン	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeColon_Blue = new WPartsQXN900(PartsCate.TimeColon)
		{
			ResId = PartsId.L7_w_lcd_colon_blue
		};

		/// <summary>
		/// 文字盤　分10桁	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeM1_Blue = new WPartsQXN900(PartsCate.FaceTime)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_Blue,
			DigitPos = (int)DigitPos.Minute1,
			OffsetX = -40
		};

		/// <summary>
		/// 文字盤　分1桁	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Face_TimeM0_Blue = new WPartsQXN900(PartsCate.FaceTime)
		{
			ResId = PartsId.L0_w_blank,
			AltImages = Digits_Blue,
			DigitPos = (int)DigitPos.Minute0,
			OffsetX = -34
		};

		/// <summary>
		/// 機能針	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand = new WPartsQXN900(PartsCate.FunctionHand)
		{
			ResId = PartsId.L10_w_hand_mode,
			DigitPos = 0
		};

		/// <summary>
		/// 機能針	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand_White = new WPartsQXN900(PartsCate.FunctionHand)
		{
			ResId = PartsId.L10_w_hand_mode_white,
			DigitPos = 1
		};

		/// <summary>
		/// 機能針	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand_Blue = new WPartsQXN900(PartsCate.FunctionHand)
		{
			ResId = PartsId.L10_w_hand_mode_blue,
			DigitPos = 2
		};

		/// <summary>
		/// ハンド１，だ２での機能針	表示色：灰色
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand_Half = new WPartsQXN900(PartsCate.FunctionHand)
		{
			ResId = PartsId.L10_w_hand_mode,
			Opacity = 0.5,
			DigitPos = 3
		};

		/// <summary>
		/// ストップウォッチ機能針	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand_WT = new WPartsQXN900(PartsCate.FunctionHand)
		{
			ResId = PartsId.L10_w_hand_mode,
			DigitPos = 4
		};

		/// <summary>
		/// 時計として針（１２時間）	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour12 = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L11_w_hand_main_h,
		};
		/// <summary>
		/// 時計として針（１２時間）	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour12_White = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L11_w_hand_main_h_white,
		};

		/// <summary>
		/// 時計として針（１２時間）	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour12_Blue = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L11_w_hand_main_h_blue,
		};

		/// <summary>
		/// ハンド２での時計として針（１２時間）	表示色：灰色
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour12_Half = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L11_w_hand_main_h,
			Opacity = 0.5
		};

		/// <summary>
		/// 時計として針（分）	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeMinute = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L12_w_hand_main_m
		};

		/// <summary>
		/// 時計として針（分）	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeMinute_White = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L12_w_hand_main_m_white
		};

		/// <summary>
		/// 時計として針（分）	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeMinute_Blue = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L12_w_hand_main_m_blue
		};

		/// <summary>
		/// ハンド１，２での時計として針（分）	表示色：灰色
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeMinute_Half = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L12_w_hand_main_m,
			Opacity = 0.5,
		};

		/// <summary>
		/// 時計として針（秒）	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeSecond = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L13_w_hand_main_s
		};

		/// <summary>
		/// 時計として針（秒）	表示色：白
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeSecond_White = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L13_w_hand_main_s_white
		};

		/// <summary>
		/// 時計として針（秒）	表示色：浅葱色
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeSecond_Blue = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L13_w_hand_main_s_blue
		};

		/// <summary>
		/// ハンド２での時計として針（秒）	表示色：灰色
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeSecond_Half = new WPartsQXN900(PartsCate.HomeTimeHands)
		{
			ResId = PartsId.L13_w_hand_main_s,
			Opacity = 0.5
		};

		/// <summary>
		/// リューズボタン	表示色：白
		/// </summary>
		private static readonly WParts mParts_Body_ButtonR = new WPartsQXN900(PartsCate.GuideButton)
		{
			ResId = PartsId.L14_w_guide_btnsr,
		};

		/// <summary>
		/// ボタン４	表示色：白
		/// </summary>
		private static readonly WParts mParts_Body_Button4 = new WPartsQXN900(PartsCate.GuideButton)
		{
			ResId = PartsId.L15_w_guide_btns4,
		};

		/// <summary>
		/// ボタン３	表示色：白
		/// </summary>
		private static readonly WParts mParts_Body_Button3 = new WPartsQXN900(PartsCate.GuideButton)
		{
			ResId = PartsId.L16_w_guide_btns3,
		};

		/// <summary>
		/// ボタン２	表示色：白
		/// </summary>
		private static readonly WParts mParts_Body_Button2 = new WPartsQXN900(PartsCate.GuideButton)
		{
			ResId = PartsId.L17_w_guide_btns2,
		};

		/// <summary>
		/// ボタン１	表示色：白
		/// </summary>
		private static readonly WParts mParts_Body_Button1 = new WPartsQXN900(PartsCate.GuideButton)
		{
			ResId = PartsId.L18_w_guide_btns1,
		};

		/// <summary>
		/// 時計ハンドタイプ
		/// </summary>
		private static readonly List<HandType> mHandTypes = new List<HandType>
        {
            HandType.Second,
            HandType.Minute,
            HandType.Hour12,
            HandType.NormalFunc,
        };

		/// <summary>
		/// フラッシュハンドタイプ
		/// </summary>
		private static readonly List<HandType> mFlashHandTypes = new List<HandType>
		{
			HandType.Second,
			HandType.Minute,
			HandType.Hour12,
		};

		/// <summary>
		/// 動画用ハンドタイプ
		/// </summary>
		private static readonly List<HandType> mHandTypes4Copy = new List<HandType>
		{
			HandType.Second,
			HandType.Minute,
			HandType.Hour12,
		};

		/// <summary>
		/// LCD Parts class
		/// </summary>
		private class WPartsQXN900 : WParts
		{
			/// <summary>
			/// フラッシュ対象ハンドかどうか
			/// </summary>
			internal override bool IsFlashHands
			{ 
				// Parts in the FunctionHand and HomeTimeHands categories count as flash hands;
				// LCD, window and button parts do not.
				get { return mPartsCategory == PartsCate.FunctionHand || mPartsCategory == PartsCate.HomeTimeHands; } 
			}

			/// <summary>
			/// LCDパーツかどうか
			/// </summary>
			internal override bool IsDigitalDigit
			{
				// TimeP is tested on its own; the rest use a range check on PartsCate values.
				// Every category declared between FaceWeek and TimeDST in that enum therefore
				// counts as an LCD digit, and reordering the enum changes which parts get digit
				// handling.
				get { return mPartsCategory == PartsCate.TimeP || (mPartsCategory >= PartsCate.FaceWeek && mPartsCategory <= PartsCate.TimeDST); }
			}
			
			/// <summary>
			/// DST Arabicパーツかどうか
			/// </summary>
			internal override bool IsDSTPart
			{
				// Only TimeDST parts qualify; AppendModeChangeDigitList uses this to collect the
				// DST mark views into mDSTImageMap.
				get { return mPartsCategory == PartsCate.TimeDST; }
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="aPartCategory">パーツカテゴリ</param>
			internal WPartsQXN900(PartsCate aPartCategory) : base(aPartCategory)
			{
				// The switch sets layout defaults by category. Object initializers on the static
				// parts run after this constructor, so their OffsetX or Width values win. For
				// example, mParts_Face_DateM1 gets OffsetX 0 here as a FaceDate part and then -57
				// from its initializer. A category with no case, such as Outer for the background,
				// keeps what the base constructor set, plus its initializer values.
				switch (mPartsCategory)
				{
					// Function window parts share one 90×75 box anchored at its top-left corner
					// and shifted 12 to the left. These are the mode base and the timer, alarm and
					// stopwatch guides.
					case PartsCate.FunctionWindow:		// 機能ベース表示
						OffsetX = -12;
						OffsetY = 0;
						Width = 90;
						Height = 75;
						IsLeftOrigin = true;
						IsTopOrigin = true;
						break;
					// mSize is assigned before Width and Height so both get the same square size.
					// The 60-unit function hand is offset by 30 on each axis, half its size.
					case PartsCate.FunctionHand:		// 機能針
						mSize = 60;
						OffsetX = 30;
						OffsetY = 30;
						Width = mSize;
						Height = mSize;
						break;
					// The hour, minute and second hands share one 160-unit square at offset 0, so
					// all three are laid out on the same box.
					case PartsCate.HomeTimeHands:		// 時針
						mSize = 160;
						OffsetX = 0;
						OffsetY = 0;
						Width = mSize;
						Height = mSize;
						break;
					// Button guide overlays share one box the full body width and 174 high, with
					// no offset.
					case PartsCate.GuideButton:			// ボタン
						OffsetX = 0;
						OffsetY = 0;
						Width = WatchViewQXN900.MY_WIDTH;
						Height = 174;
						break;
					case PartsCate.FaceBaseLayer:		// 文字盤基本パーツ
						mSize = 150;
						OffsetX = 0;
						OffsetY = 0;
						Width = mSize;
						Height = mSize;
						break;
					// All three tokiji variants are 200-unit squares, so the plain, white and
					// half-opacity versions cover the same area.
					case PartsCate.TokijiLayer:			// 文字盤土紀示
						mSize = 200;
						OffsetX = 0;
						OffsetY = 0;
						Width = mSize;
						Height = mSize;
						break;
					// The LCD0 window base is a 60-unit square anchored at its bottom edge, with a
					// vertical offset of -20.
					case PartsCate.LCDWindow0:			// LCD表示
						mSize = 60;
						OffsetX = 0;
						OffsetY = -20;
						Width = mSize;
						Height = mSize;
						IsBottomOrigin = true;
						break;
					// These four categories share a 65×105 box anchored top-right at (-18, -52).
					// The LCD9 base, the BT and R guides, the LT, HND and REC indicators, the DST
					// mark and the P mark therefore draw over the same area and differ only in
					// image.
					case PartsCate.LCDWindow9:			// LCD表示
					case PartsCate.LCDDisplay:			// LCD表示
					case PartsCate.TimeDST:				// DST点滅
					case PartsCate.TimeP:				// AM/PM
						OffsetX = -18;
						OffsetY = -52;
						Width = 65;
						Height = 105;
						IsRightOrigin = true;
						IsTopOrigin = true;
						break;
					// The colon and the date dot share one 4×16 slot at OffsetX -46. That slot
					// sits between the hour or month pair (-57, -51) and the minute or day pair
					// (-40, -34) set by the FaceTime and FaceDate initializers.
					case PartsCate.TimeColon:		// 区切りコロン
					case PartsCate.DateDot:			// 区切りドット
						OffsetX = -46;
						OffsetY = -14;
						Width = 4;
						Height = 16;
						IsRightOrigin = true;
						IsTopOrigin = true;
						break;
					// The weekday label is 26×15, anchored at the bottom edge with OffsetY -43,
					// the same vertical offset as the seconds digits.
					case PartsCate.FaceWeek:		// 文字盤　曜日
						OffsetX = 0;
						OffsetY = -43;
						Width = 26;
						Height = 15;
						IsBottomOrigin = true;
						break;
					// Both seconds digits share this 9×15 box; their initializers shift the tens
					// to OffsetX -5.5 and the ones to +5.5.
					case PartsCate.FaceSecond:		// 文字盤　秒
						OffsetX = 0;
						OffsetY = -43;
						Width = 9;
						Height = 15;
						IsBottomOrigin = true;
						break;
					// Time and date digits use the same 5×16 box and vertical offset, and their
					// OffsetX values overlap: hour tens and month tens both sit at -57. This works
					// because the world time list holds only the time digits and the Default list
					// holds only the date digits, so no mode list contains both.
					case PartsCate.FaceTime:		// 文字盤　時・分
					case PartsCate.FaceDate:		// 文字盤　月・日
						OffsetX = 0;
						OffsetY = -14;
						Width = 5;
						Height = 16;
						IsRightOrigin = true;
						IsTopOrigin = true;
						break;
				}
			}
		}

		/// <summary>
		/// デジット位置
		/// </summary>
		private enum DigitPos
        {
			/// <summary>
			/// Each LCD part stores one of these values in its DigitPos. ChangeDigitArrayImage and
			/// ChangeDigitalPartImage use the same values to index the per-mode digit image array,
			/// so new positions have to go before NumDigit.
			/// </summary>
			AmPm = 0,
			Hour1,
			Hour0,
			Minute1,
			Minute0,
			Second1,
			Second0,
			Month1,
			Month0,
			Day1,
			Day0,
			Week,
			/// <summary>
			/// Not a position: its value, 12, is the slot count and sizes the digit arrays.
			/// </summary>
			NumDigit,
        }

		/// <summary>
		/// デジットパート
		/// </summary>
		private enum DigitalPart
        {
			/// <summary>
			/// Chooses a tens and ones pair of DigitPos slots in ChangeDigitalPartImage; AmPm and
			/// Week use a single slot.
			/// </summary>
			AmPm = 0,
			Hour,
			Minute,
			Second,
			Month,
			Day,
			Week
		}

		/// <summary>
		/// The function hand angles
		/// </summary>
		private static class FuncHandAngles
		{
			/// <summary>
			/// 1 周の度数
			/// </summary>
			private const double DEGREE_CIRCLE = 360.0f;
			/// <summary>
			/// 針1回転の移動ステップ数
			/// </summary>
			private const int STEP_COUNT = 180;
			/// <summary>
			/// バッテリーFULL表示時の針位置
			/// </summary>
			private const int BATT_FULL_SCALE = 138;
			/// <summary>
			/// バッテリーHIGH表示時の針位置
			/// </summary>
			private const int BATT_HIGH_SCALE = 132;
			/// <summary>
			/// バッテリーMID表示時の針位置
			/// </summary>
			private const int BATT_MID_SCALE = 126;
			/// <summary>
			/// バッテリーLOW表示時の針位置
			/// </summary>
			private const int BATT_LOW_SCALE = 120;
			/// <summary>
			/// バッテリーEMPTY表示時の針位置
			/// </summary>
			private const int BATT_EMPTY_SCALE = 114;
			/// <summary>
			/// タイマー機能ボタン表示時の針位置
			/// </summary>
			private const int TR_SCALE = 59;
			/// <summary>
			/// アラーム機能ボタン表示時の針位置
			/// </summary>
			private const int AL_SCALE = 67;
			/// <summary>
			/// ストップウォッチ機能ボタン表示時の針位置
			/// </summary>
			private const int WT_SCALE = 75;
			/// <summary>
			/// 機能ボタン1つめの針位置
			/// </summary>
			private const int FUNC_START_SCALE = 99;
			/// <summary>
			/// 機能ボタン1ステップの針位置の移動量
			/// </summary>
			private const int FUNC_UNIT_SCALE = 3;

			/// <summary>
			/// バッテリーFULL表示時の針位置
			/// </summary>
			internal const double BATT_FULL_ANGLE = BATT_FULL_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// バッテリーHIGH表示時の針位置
			/// </summary>
			internal const double BATT_HIGH_ANGLE = BATT_HIGH_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// バッテリーMID表示時の針位置
			/// </summary>
			internal const double BATT_MID_ANGLE = BATT_MID_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// バッテリーLOW表示時の針位置
			/// </summary>
			internal const double BATT_LOW_ANGLE = BATT_LOW_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// バッテリーEMPTY表示時の針位置
			/// </summary>
			internal const double BATT_EMPTY_ANGLE = BATT_EMPTY_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// タイマー機能ボタン表示時の針位置
			/// </summary>
			internal const double TR_ANGLE = TR_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// アラーム機能ボタン表示時の針位置
			/// </summary>
			internal const double AL_ANGLE = AL_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// ストップウォッチ機能ボタン表示時の針位置
			/// </summary>
			internal const double WT_ANGLE = WT_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// 機能ボタン1つめの針位置
			/// </summary>
			internal const double FUNC_START_ANGLE = FUNC_START_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// 機能ボタン1ステップの針位置の移動量
			/// </summary>
			internal const double FUNC_STEP_ANGLE = FUNC_UNIT_SCALE * DEGREE_CIRCLE / STEP_COUNT;
		}

		/// <summary>
		/// The Home Time second angles
		/// </summary>
		private static class HomeTimeSecondAngles
		{
			/// <summary>
			/// １周の度数
			/// </summary>
			private const double DEGREE_CIRCLE = 360.0f;
			/// <summary>
			/// 針1回転の移動ステップ数
			/// </summary>
			private const int STEP_COUNT = 60;
			/// <summary>
			/// 詳細案内終了後の秒針位置（詳細案内に入る前の位置と一致）
			/// </summary>
			private const int CONNECT_SCALE = 39;
			/// <summary>
			/// 時刻データ受信完了時の秒針位置
			/// </summary>
			private const int READY_SCALE = 41;

			/// <summary>
			/// 詳細案内終了後の秒針位置（詳細案内に入る前の位置と一致）
			/// </summary>
			internal const double CONNECT_ANGLE = CONNECT_SCALE * DEGREE_CIRCLE / STEP_COUNT;
			/// <summary>
			/// 時刻データ受信完了時の秒針位置
			/// </summary>
			internal const double READY_ANGLE = READY_SCALE * DEGREE_CIRCLE / STEP_COUNT;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		public WatchViewQXN900(WatchMode aWatchMode) : base(aWatchMode)
		{
			// Has to exist before any parts are created. AppendModeChangeDigitList adds to it, and
			// InitWatch_forCasioMenu and InitWatch_forBluetoothOn read it.
			mDSTImageMap = new Dictionary<WatchMode, PartAndView>();
			// Has to run before the InitWatch_* call below, because those methods read the
			// per-mode dictionaries and this adds the construction mode's entries to them.
			InitWatchParts(mCurrentWatchMode);

			// Each branch first creates the body background from mParts_Body_Bg and adds it before
			// the mode's own parts. Only the mode-specific init call differs, plus the body
			// opacity for AdjustHand.
			switch (mCurrentWatchMode)
			{
				case WatchMode.CasioMenu:
					mWatchBody = new CASIO_UI_Kit.CasioImage
					{
						Source = GetImageSource(mParts_Body_Bg),
						Opacity = mParts_Body_Bg.Opacity
					};
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forCasioMenu();
					break;
				// In hand adjustment mode the body is drawn at opacity 0.5, whatever the part's
				// own Opacity is.
				case WatchMode.AdjustHand:
					mWatchBody = new CASIO_UI_Kit.CasioImage
					{
						Source = GetImageSource(mParts_Body_Bg),
						Opacity = 0.50
					};
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forAdjustHand();
					break;
				case WatchMode.GuideCategory:
					mWatchBody = new CASIO_UI_Kit.CasioImage
					{
						Source = GetImageSource(mParts_Body_Bg),
						Opacity = mParts_Body_Bg.Opacity
					};
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forGuideCategory();
					break;
				case WatchMode.BtOnGuidance:
					mWatchBody = new CASIO_UI_Kit.CasioImage
					{
						Source = GetImageSource(mParts_Body_Bg),
						Opacity = mParts_Body_Bg.Opacity
					};
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forBluetoothOn();
					break;

				// Any mode not listed goes through InitWatch, which sets it as the display mode
				// and builds only the button guide parts listed for it in mBody_Buttons.
				default:
					mWatchBody = new CASIO_UI_Kit.CasioImage
					{
						Source = GetImageSource(mParts_Body_Bg),
						Opacity = mParts_Body_Bg.Opacity
					};
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch(mCurrentWatchMode);
					break;
			}

			// Runs last, once the body and the mode's parts exist.
			AddChildrenRelativeWatchBodyForFlashLayer();
		}

		/// <summary>
		/// 時刻別の時計レイアウト更新
		/// </summary>
		/// <param name="aHomeTime">ホームタイム時刻</param>
		/// <param name="aWorldTime">ワールドタイム時刻</param>
		public override void Update(DateTime aHomeTime, DateTime aWorldTime)
		{
			// Both times are kept so Prepare4Transition can redraw a target mode's digits without
			// being given new times.
			mHomeCityDateTime = aHomeTime;
			mWorldCityDateTime = aWorldTime;
			// Analog hands follow the home time only. The world time is used only for the digits,
			// and only in world time mode.
			AdJustHandsHomeTime(mCurrentWatchDisplayMode, aHomeTime);
			ChangeDigitArrayImage(mCurrentWatchDisplayMode, aHomeTime, aWorldTime);
		}

		/// <summary>
		/// 針調整
		/// </summary>
		/// <param name="aHandType">ハンドタイプ</param>
		/// <param name="aValue">調整値</param>
		internal override void AdjustHand(HandType aHandType, double aValue)
		{
			// Digit hand types swap LCD images; every other hand type turns the matching image in
			// the current display mode's hand set.
			switch (aHandType)
			{
				case HandType.HomeTimeDigit12:
					{
						int hour = (int)aValue;
						// Hours 0-11 and 24 select index 0, the blank entry of Time_AMPM; hours
						// 12-23 select index 1, the P image.
						int amPmIndex = ((hour < 12) || (hour == 24)) ? 0 : 1;
						ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.AmPm, amPmIndex);
						// Maps hours to 1-12 but leaves 0 unchanged. For example 13 → (12 % 12) +
						// 1 = 1, 12 → 12, 24 → (23 % 12) + 1 = 12, and 0 → 0.
						hour = (hour == 0) ? hour : ((hour - 1) % 12 + 1);
						ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Hour, hour);
					}
					break;
				case HandType.HomeTimeDigit24:
					// The value is truncated to int and then wrapped into 0-23, so 24.0 → 0.
					ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Hour, (int)aValue % 24);
					break;
				case HandType.HomeTimeMinute:
					// Minute and second values wrap at 60, so 61 → 1.
					ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Minute, (int)aValue % 60);
					break;
				case HandType.HomeTimeSecond:
					ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Second, (int)aValue % 60);
					break;
				default:
					// If the current display mode has no hand set, nothing is turned.
					Dictionary<HandType, CASIO_UI_Kit.CasioImage> handSet = GetHandMap(mCurrentWatchDisplayMode);
					if (handSet != null)
						ChangeImageAngle(handSet, aHandType, aValue);
					break;
			}
		}

		/// <summary>
		/// ワールド都市調整
		/// </summary>
		/// <param name="aCity">Cityクラス</param>
		internal override void AdjustWorldCity(City aCity)
        {
			// A null city is ignored.
			if (aCity == null)
				return;

			Log.Debug("", "WatchViewQXN900.AdjustWorldCity() : Dst={0}", aCity.CityTimeInfo.Dst);
			// World city DST only changes the DST mark registered for CasioMenu_WorldTimeTop. The
			// marks of all other modes follow the home city in AdjustHomeCity.
			if (mDSTImageMap.TryGetValue(WatchMode.CasioMenu_WorldTimeTop, out PartAndView dstParts))
				ChangeAlternativeImage(dstParts, aCity.CityTimeInfo.Dst);
		}

		/// <summary>
		/// ホームシティ調整
		/// </summary>
		/// <param name="aCity">Cityクラス</param>
		internal override void AdjustHomeCity(City aCity)
        {
			if (aCity == null)
				return;

			Log.Debug("", "WatchViewQXN900.AdjustHomeCity() : Dst={0}", aCity.CityTimeInfo.Dst);
			var value = aCity.CityTimeInfo.Dst;
			// Every DST mark except the world time one gets the home city's DST value, so this
			// method and AdjustWorldCity together cover every entry of mDSTImageMap.
			foreach (var dstElem in mDSTImageMap)
            {
				if (dstElem.Key != WatchMode.CasioMenu_WorldTimeTop)
					ChangeAlternativeImage(dstElem.Value, value);
			}
		}

		/// <summary>
		/// バッテリーレベル調整
		/// </summary>
		/// <param name="aBatteryLevel">バッテリーレベル</param>
		internal override void AdjustBatteryLevel(WatchConstants.BatteryLevel aBatteryLevel)
		{
			// Visits every mode with a registered hand set except world time, whose function hand
			// stays at WT_ANGLE. Angles come from mBatteryAngles at two degrees per step: Full and
			// High → 276°, Middle → 264°, MiddleLow and LowBuzzer → 252°, Low → 240°, Empty and
			// Unknown → 228°. A level missing from the map would give 0.0 through
			// GetValueOrDefault.
			foreach (WatchMode watchMode in mModeChangeHandSetMap.Keys)
			{
				Dictionary<HandType, CASIO_UI_Kit.CasioImage> handSet = GetHandMap(watchMode);
				// Modes whose hand map comes back null are skipped as well.
				if (handSet != null && watchMode != WatchMode.CasioMenu_WorldTimeTop)
					ChangeImageAngle(
						handSet,
						HandType.NormalFunc,
						mBatteryAngles.GetValueOrDefault(aBatteryLevel));
			}
		}

		/// <summary>
		/// 曜日調整
		/// </summary>
		/// <param name="aValue">曜日インデックス</param>
		internal override void AdjustWeek(double aValue)
		{
			// Adding 0.5 before truncating rounds to the nearest index, and the result wraps at 7:
			// 2.6 → 3, and 6.7 → 7 → 0. Index 0 is Sunday in both WeekDays arrays.
			ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Week, (int)(aValue + 0.5) % 7);
		}

		/// <summary>
		/// 機能針角度のカレント選択中時の角度を取得
		/// </summary>
		/// <param name="aUnit">回転数</param>
		internal override double GetFunctionAngle(int aUnit)
		{
			// The start is 99 steps (198°) and each unit adds 3 steps (6°), so unit 0 → 198° and
			// unit 2 → 210°.
			return FuncHandAngles.FUNC_START_ANGLE + FuncHandAngles.FUNC_STEP_ANGLE * aUnit;
		}

		/// <summary>
		/// 状態遷移する前の初期化
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		internal override void Prepare4Transition(WatchMode aWatchMode)
        {
			// Resets the target mode's digit indexes, then fills its digits from the last times
			// given to Update, so the mode shows current values before it appears.
			InitDigitArrayIndex(aWatchMode);
			ChangeDigitArrayImage(aWatchMode, mHomeCityDateTime, mWorldCityDateTime);
		}

		/// <summary>
		/// メニュー内の表示切り替え
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		internal override void ChangeCasioMenuMode(WatchMode aWatchMode)
		{
			// Only acts on a view built in CasioMenu mode, which is the only one with the menu
			// sub-mode parts.
			if (mCurrentWatchMode != WatchMode.CasioMenu)
				return;

			Log.Debug("", "WatchViewQXN900.ChangeCasioMenuMode({0})", aWatchMode);
			mCurrentWatchDisplayMode = aWatchMode;
			ChangePartsVisibleProperty(aWatchMode);
			// Resetting the fade pair and dropping both view maps makes the next FadeWatchMode
			// call rebuild its maps.
			mWatchModeFrom = mWatchModeTo = WatchMode.Default;
			mImageFrom?.Clear(); mImageFrom = null;
			mImageTo?.Clear(); mImageTo = null;
			InitDigitArrayIndex(aWatchMode);
		}

		/// <summary>
		/// Fades the watch mode
		/// </summary>
		/// <param name="aDisplayModeFrom">表示モードFrom</param>
		/// <param name="aDisplayModeTo">表示モードTo</param>
		/// <param name="aProgress">進捗度</param>
		protected override void FadeWatchMode(WatchMode aDisplayModeFrom, WatchMode aDisplayModeTo, double aProgress)
        {
			// The From and To view maps are rebuilt only when the mode pair changes, so repeated
			// calls during one fade only update opacities.
			if (mWatchModeFrom != aDisplayModeFrom || mWatchModeTo != aDisplayModeTo)
			{
				// 今回と前回のモード間でフェードモードが変化
				mWatchModeFrom = aDisplayModeFrom;
				mImageFrom = new Dictionary<int, CASIO_UI_Kit.CasioImage>();
				// With Default as the From mode the From map stays empty, so every To view counts
				// as new and fades in from 0.
				if (aDisplayModeFrom != WatchMode.Default)
				{
					if (mModeChangeListMap.TryGetValue(aDisplayModeFrom, out List<PartAndView> fromList))
					{
						for (int i = 0; i < fromList.Count; ++i)
						{
							var fromElem = fromList[i];
							// Keys are the part's hash code, so the same static WParts object used
							// in both modes gives the same key even though each mode has its own
							// view. Dictionary.Add throws if one mode's list holds the same part
							// twice.
							mImageFrom.Add(fromElem.Part.GetHashCode(), fromElem.View);
						}
					}
				}
				mWatchModeTo = aDisplayModeTo; 
				mImageTo = new Dictionary<int, CASIO_UI_Kit.CasioImage>();
				if (mModeChangeListMap.TryGetValue(aDisplayModeTo, out List<PartAndView> toList))
				{
					for (int i = 0; i < toList.Count; ++i)
					{
						var toElem = toList[i];
						int hash = toElem.Part.GetHashCode();
						mImageTo.Add(hash, toElem.View);
						// Only views of parts the From mode lacks are made visible here; views of
						// parts common to both modes are not touched.
						if (!mImageFrom.ContainsKey(hash))
							toElem.View.IsVisible = true;
					}
				}
			}

			// Both maps are null after ChangeCasioMenuMode until a call arrives with a mode pair
			// other than (Default, Default).
			if (mImageFrom != null && mImageTo != null)
			{
				// The half-opacity function hand is cross-faded in both loops, scaled by its 0.5,
				// even when both modes use it. Other parts fade only when one side lacks them. At
				// progress 0.25, a From-only view gets 0.75, a To-only view 0.25, and the half
				// hand 0.375 going out and 0.125 coming in.
				int hndFuncHash = mParts_Hand_FuncHand_Half.GetHashCode();
				double opacity = mParts_Hand_FuncHand_Half.Opacity;
				foreach (var fromElem in mImageFrom)
                {
					if (fromElem.Key == hndFuncHash)
						fromElem.Value.Opacity = opacity * (1.0 - aProgress);
					else if (!mImageTo.ContainsKey(fromElem.Key))
						fromElem.Value.Opacity = 1.0 - aProgress;
				}
				foreach (var toElem in mImageTo)
				{
					if (toElem.Key == hndFuncHash)
						toElem.Value.Opacity = opacity * aProgress;
					else if (!mImageFrom.ContainsKey(toElem.Key))
						toElem.Value.Opacity = aProgress;
				}
			}
		}

		/// <summary>
		/// 時刻合わせを要求されている針に合わせてフェード状態を切り替え
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		internal override void ChangeAdjustHandMode(WatchMode aWatchMode)
		{
			// Only acts on a view built in AdjustHand mode.
			if (mCurrentWatchMode != WatchMode.AdjustHand)
				return;

			Log.Debug("", "WatchViewQXN900.ChangeAdjustHandMode({0})", aWatchMode);
			mCurrentWatchDisplayMode = aWatchMode;

			Dictionary<HandType, CASIO_UI_Kit.CasioImage> handSet = GetHandMap(mCurrentWatchDisplayMode);
			// Hands are set to the fixed HomeTime angles of HandAngles, not to the current time.
			HandAngles handAngles = new HandAngles(HandAngles.HWType.HomeTime);
			AdJustHandsHomeTime(handSet, handAngles);

			// In every sub-mode except Hand4 the function hand moves to GetFunctionAngle(0), 198°;
			// in Hand4 it keeps its current angle.
			if(aWatchMode != WatchMode.AdjustHand_Execute_Hand4)
            {
				ChangeImageAngle(handSet, HandType.NormalFunc, GetFunctionAngle(0));
				Log.Debug("", "WatchViewQXN900.ChangeAdjustHandMode() : HandType=Function1, Angle={0}", GetFunctionAngle(0));
			}

			// Switches visibility without changing opacity, then resets the digit indexes for the
			// new sub-mode.
			ChangePartsVisiblePropertyWOOpacity(mCurrentWatchDisplayMode);
			InitDigitArrayIndex(aWatchMode);
		}

		/// <summary>
		/// リモコン機能説明モードへ切り替え
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		internal override void ChangeGuideCategory(WatchMode aWatchMode)
        {
			// Only acts on a view built in GuideCategory mode; it switches which category's button
			// images are visible.
			if (mCurrentWatchMode != WatchMode.GuideCategory)
				return;

			Log.Debug("", "WatchViewQXN900.ChangeGuideCategory({0})", aWatchMode);
			mCurrentWatchDisplayMode = aWatchMode;
			ChangePartsVisibleProperty(mCurrentWatchDisplayMode);
		}

		/// <summary>
		/// 文字盤作成
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		protected override void InitWatch(WatchMode aWatchMode)
        {
			mCurrentWatchDisplayMode = aWatchMode;
			// mBody_Buttons gets entries only from InitWatchParts, for the guide categories and
			// GuideDetail_TimeRecept.
			CreatePartsFromList(aWatchMode, mBody_Buttons);
        }

		/// <summary>
		/// メニュー内の文字盤作成
		/// </summary>
		protected override void InitWatch_forCasioMenu()
        {
			// The tokiji layer, the function base and the effect layer are created under CasioMenu
			// itself with the plain helpers. The LCD, digit and hand parts are created once per
			// sub-mode with the ...AndSetModChgLst helpers.
			CreateParts(WatchMode.CasioMenu, mFace_TokijiLayer);
			CreateParts(WatchMode.CasioMenu, mFace_FuncBaseLayer);
			// Only CasioMenu_WorldTimeTop has its own entry in the LCD base, LCD part and digit
			// dictionaries (blue variants added by InitWatchParts). The other three sub-modes have
			// no key there besides Default.
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Bases);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Bases);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Bases);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Bases);
			CreatePartsFromList(WatchMode.CasioMenu, mFace_EffectLayer);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Parts);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Parts);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Parts);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Parts);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Digital);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Digital);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Digital);
			CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Digital);
			// Each sub-mode gets its own function, hour, minute and second images, so each set can
			// be turned and faded separately. GuideTop, StopWatchTop and WorldTimeTop use white
			// hour, minute and second hands. The function hand is the WT variant in world time and
			// the half-opacity one in utility.
			CASIO_UI_Kit.CasioImage FuncHand1 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_Function);
			CASIO_UI_Kit.CasioImage FuncHand2 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_Function);
			CASIO_UI_Kit.CasioImage FuncHand3 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_Function);
			CASIO_UI_Kit.CasioImage FuncHand4 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_Function);
			CASIO_UI_Kit.CasioImage HourHand1 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage HourHand2 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage HourHand3 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage HourHand4 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage MinHand1 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage MinHand2 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage MinHand3 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage MinHand4 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage SecHand1 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeSecond);
			CASIO_UI_Kit.CasioImage SecHand2 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeSecond);
			CASIO_UI_Kit.CasioImage SecHand3 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeSecond);
			CASIO_UI_Kit.CasioImage SecHand4 =	CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeSecond);
			var guideSet = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand1 },
				{ HandType.Hour12, HourHand1 },
				{ HandType.Minute, MinHand1 },
				{ HandType.Second, SecHand1 }
			};
			// mModeChangeHandSetMap.Add throws on a repeated mode, so each sub-mode is registered
			// exactly once.
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_GuideTop, guideSet);
			var stopWatchSet = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand2 },
				{ HandType.Hour12, HourHand2 },
				{ HandType.Minute, MinHand2 },
				{ HandType.Second, SecHand2 }
			};
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_StopWatchTop, stopWatchSet);
			var worldTimeSet = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand3 },
				{ HandType.Hour12, HourHand3 },
				{ HandType.Minute, MinHand3 },
				{ HandType.Second, SecHand3 }
			};
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_WorldTimeTop, worldTimeSet);
			// The world time function hand is set to WT_ANGLE, 75 steps or 150°.
			// AdjustBatteryLevel skips this mode, so the angle stays there.
			ChangeImageAngle(worldTimeSet, HandType.NormalFunc, FuncHandAngles.WT_ANGLE);
			var utilitySet = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand4 },
				{ HandType.Hour12, HourHand4 },
				{ HandType.Minute, MinHand4 },
				{ HandType.Second, SecHand4 }
			};
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_UtilityTop, utilitySet);

			// Every DST mark registered while the parts were created starts switched off.
			ChangeAlternativeImage(mDSTImageMap, false);
		}

		/// <summary>
		/// 時刻あわせモードでの文字盤作成
		/// </summary>
		protected override void InitWatch_forAdjustHand()
        {
			// Each of the four adjustment sub-modes gets its own tokiji image: the half variant
			// for Select and Hand4, the white one for Hand1_2 and Hand3.
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, mFace_TokijiLayer);
			// Hand4 has no function base entry besides Default; the other three sub-modes use the
			// half-opacity base.
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, mFace_FuncBaseLayer);
			// The LCD bases and the guide layer are shared by all adjustment sub-modes and use the
			// half-opacity variants added under AdjustHand.
			CreatePartsFromList(WatchMode.AdjustHand, mFace_LCD_Bases);
			CreatePartsFromList(WatchMode.AdjustHand, mFace_EffectLayer);
			// Hand variants per sub-mode: Select all white; Hand1_2 white hour and minute with a
			// half second; Hand3 half hour and minute with a white second; Hand4 all three half.
			// The function hand is white in Select and Hand4 and half in Hand1_2 and Hand3.
			CASIO_UI_Kit.CasioImage FuncHand1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_Function);
			CASIO_UI_Kit.CasioImage FuncHand2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_Function);
			CASIO_UI_Kit.CasioImage FuncHand3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_Function);
			CASIO_UI_Kit.CasioImage FuncHand4 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, mHand_Function);
			CASIO_UI_Kit.CasioImage HourHand1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage HourHand2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage HourHand3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage HourHand4 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage MinHand1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage MinHand2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage MinHand3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage MinHand4 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage SecHand1 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeSecond);
			CASIO_UI_Kit.CasioImage SecHand2 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeSecond);
			CASIO_UI_Kit.CasioImage SecHand3 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeSecond);
			CASIO_UI_Kit.CasioImage SecHand4 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand4, mHand_HomeTimeSecond);
			var selectHand = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand1 },
				{ HandType.Hour12, HourHand1 },
				{ HandType.Minute, MinHand1 },
				{ HandType.Second, SecHand1 }
			};
			// Registering each set lets AdjustBatteryLevel, which walks mModeChangeHandSetMap,
			// reach every adjustment sub-mode's function hand.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Select, selectHand);
			Dictionary<HandType, CASIO_UI_Kit.CasioImage> hand1_2 = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand2 },
				{ HandType.Hour12, HourHand2 },
				{ HandType.Minute, MinHand2 },
				{ HandType.Second, SecHand2 }
			};
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand1_2, hand1_2);
			Dictionary<HandType, CASIO_UI_Kit.CasioImage> hand3 = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand3 },
				{ HandType.Hour12, HourHand3 },
				{ HandType.Minute, MinHand3 },
				{ HandType.Second, SecHand3 }
			};
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand3, hand3);
			var hand4 = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, FuncHand4 },
				{ HandType.Hour12, HourHand4 },
				{ HandType.Minute, MinHand4 },
				{ HandType.Second, SecHand4 }
			};
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand4, hand4);
		}

		/// <summary>
		/// モード名種類画面の文字盤作成
		/// </summary>
		protected override void InitWatch_forGuideCategory()
        {
			// Each guide category gets its own views of the button images. GuideCate_WatchMode
			// includes Button4; the other six categories share one list without it.
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_WatchMode, mBody_Buttons);
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_StopWatch, mBody_Buttons);
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_DataRecall1, mBody_Buttons);
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_DataRecall2, mBody_Buttons);
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_Timer, mBody_Buttons);
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_Alarm, mBody_Buttons);
			CreatePartsFromListAndSetModChgLst(WatchMode.GuideCate_WorldTime, mBody_Buttons);
        }

		/// <summary>
		/// BT接続時の文字盤作成
		/// </summary>
		protected override void InitWatch_forBluetoothOn()
        {
			// Unlike the menu init, this sets the display mode here, so Update, AdjustHand and
			// AdjustWeek target BtOnGuidance right away.
			mCurrentWatchDisplayMode = WatchMode.BtOnGuidance;
			// Every part is created under the single BtOnGuidance mode. Only the hour, minute and
			// second dictionaries have a BtOnGuidance entry (white variants); the others hold only
			// Default.
			CreateParts(WatchMode.BtOnGuidance, mFace_TokijiLayer);
			CreateParts(WatchMode.BtOnGuidance, mFace_FuncBaseLayer);
			CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Bases);
			CreatePartsFromList(WatchMode.BtOnGuidance, mFace_EffectLayer);
			CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Parts);
			CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Digital);
			CASIO_UI_Kit.CasioImage funcHand = CreateParts(WatchMode.BtOnGuidance, mHand_Function);
			CASIO_UI_Kit.CasioImage hour12 = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour12);
			CASIO_UI_Kit.CasioImage minute = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeMinute);
			CASIO_UI_Kit.CasioImage second = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeSecond);
			var handSet = new Dictionary<HandType, CASIO_UI_Kit.CasioImage>
			{
				{ HandType.NormalFunc, funcHand },
				{ HandType.Hour12, hour12 },
				{ HandType.Minute, minute },
				{ HandType.Second, second }
			};
			// Registered so AdjustBatteryLevel can move this mode's function hand.
			mModeChangeHandSetMap.Add(WatchMode.BtOnGuidance, handSet);

			// The function hand starts at BATT_FULL_ANGLE, 138 steps or 276°, until
			// AdjustBatteryLevel moves it.
			ChangeImageAngle(handSet, HandType.NormalFunc, FuncHandAngles.BATT_FULL_ANGLE);
			// Every DST mark starts off, and the digit indexes are reset for this mode.
			ChangeAlternativeImage(mDSTImageMap, false);
			InitDigitArrayIndex(WatchMode.BtOnGuidance);
        }

		/// <summary>
		/// パーツの表示切り替え
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		protected override void ChangePartsVisibleProperty(WatchMode aWatchMode)
		{
			// Loops over a snapshot of the mode keys; each mode's views are shown only when that
			// mode is aWatchMode and hidden otherwise.
			List<WatchMode> modeChangeKeys = new List<WatchMode>(mModeChangeListMap.Keys);
			for (int i = 0; i < modeChangeKeys.Count; ++i)
			{
				WatchMode curKey = modeChangeKeys[i];
				if (mModeChangeListMap.TryGetValue(curKey, out List<PartAndView> modeChgWatchPart))
				{
					// Visible views take the opacity GetHandOpacity gives for their mode, except
					// views of mParts_Hand_FuncHand_Half, which keep the opacity they already
					// have.
					double opacity = GetHandOpacity(curKey);
					foreach (var viewElem in modeChgWatchPart)
                    {
						viewElem.View.IsVisible = curKey == aWatchMode;
						if (viewElem.Part != mParts_Hand_FuncHand_Half &&
							curKey == aWatchMode)
                        {
							viewElem.View.Opacity = opacity;
						}
                    }
				}
			}
		}


		/// <summary>
		/// グラフィック針に現在地時刻に対する角度を設定
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		/// <param name="aDateTime">時刻時刻</param>
		private void AdJustHandsHomeTime(WatchMode aWatchMode, DateTime aDateTime)
        {
			// Does nothing when the mode has no hand set; otherwise the angles come from a
			// HandAngles built from the given time.
			Dictionary<HandType, CASIO_UI_Kit.CasioImage> handSet = GetHandMap(aWatchMode);
			if (handSet != null)
				AdJustHandsHomeTime(handSet, new HandAngles(aDateTime));
        }
		/// <summary>
		/// Turns only the hour, minute and second hands; the function hand is left where it is.
		/// </summary>
		private void AdJustHandsHomeTime(Dictionary<HandType, CASIO_UI_Kit.CasioImage> aHandSet, HandAngles aAngles )
        {
			ChangeImageAngle(aHandSet, HandType.Hour12, aAngles.Hour12Angle);
			ChangeImageAngle(aHandSet, HandType.Minute, aAngles.MinuteAngle);
			ChangeImageAngle(aHandSet, HandType.Second, aAngles.SecondAngle);
		}

		/// <summary>
		/// 画像の切り替え
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		/// <param name="aHomeTime">ローカル現在地時刻</param>
		/// <param name="aWorldTime">ワールドシティ時刻</param>
		private void ChangeDigitArrayImage(WatchMode aWatchMode, DateTime aHomeTime, DateTime aWorldTime)
		{
			// Invariant abbreviated day names run Sun through Sat from index 0, the same order as
			// the WeekDays image arrays.
			string[] dayNames = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;
			// Slots that are not written stay 0: the date and week slots in world time, and the
			// time slots otherwise.
			int[] indexArray = new int[(int)DigitPos.NumDigit];
			if (aWatchMode == WatchMode.CasioMenu_WorldTimeTop)
			{
				// ワールドタイム表示
				string timeString;
				if (Is24HourClock)
				{
					// Format "t HH mm ss" gives strings like "P 13 05 09". Index 0 is the first
					// letter of the AM/PM designator, hour digits are at 2-3, minutes at 5-6 and
					// seconds at 8-9. In 24-hour mode the P slot is forced to 0.
					timeString = aWorldTime.ToString("t HH mm ss", CultureInfo.InvariantCulture);
					indexArray[(int)DigitPos.AmPm] = 0;
				}
				else
				{
					// In 12-hour mode 13:05:09 becomes "P 01 05 09", giving P index 1 and hour
					// digits 0 and 1. The zero-suppressed hour tens image shows that 0 as a blank.
					timeString = aWorldTime.ToString("t hh mm ss", CultureInfo.InvariantCulture);
					indexArray[(int)DigitPos.AmPm] = "AP".IndexOf(timeString[0]);
				}
				// Each character is turned into a digit index by its position in "0123456789".
				indexArray[(int)DigitPos.Hour1] = "0123456789".IndexOf(timeString[2]);
				indexArray[(int)DigitPos.Hour0] = "0123456789".IndexOf(timeString[3]);
				indexArray[(int)DigitPos.Minute1] = "0123456789".IndexOf(timeString[5]);
				indexArray[(int)DigitPos.Minute0] = "0123456789".IndexOf(timeString[6]);
				indexArray[(int)DigitPos.Second1] = "0123456789".IndexOf(timeString[8]);
				indexArray[(int)DigitPos.Second0] = "0123456789".IndexOf(timeString[9]);
			}
			else
			{
				// ローカルタイム表示
				string timeString = aHomeTime.ToString("t MM dd ddd", CultureInfo.InvariantCulture);
				// The local string "t MM dd ddd" gives e.g. "P 03 07 Tue" for an afternoon on day
				// 7 of month 3 that falls on a Tuesday: month at 2-3, day at 5-6, and the weekday
				// name from 8 on.
				if (Is24HourClock)
				{
					indexArray[(int)DigitPos.AmPm] = 0;
				}
				else
				{
					indexArray[(int)DigitPos.AmPm] = "AP".IndexOf(timeString[0]);
				}
				// Month tens use Digits_0Suppress, so month 3 shows a blank and 3; day tens use
				// Digits and show a 0.
				indexArray[(int)DigitPos.Month1] = "0123456789".IndexOf(timeString[2]);
				indexArray[(int)DigitPos.Month0] = "0123456789".IndexOf(timeString[3]);
				indexArray[(int)DigitPos.Day1] = "0123456789".IndexOf(timeString[5]);
				indexArray[(int)DigitPos.Day0] = "0123456789".IndexOf(timeString[6]);
				// "Tue" gives index 2; a name not found in the list gives -1.
				indexArray[(int)DigitPos.Week] = Array.IndexOf(dayNames, timeString.Substring(8));
			}

			// Modes without a digit array are left unchanged.
			if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out PartAndView[] images))
				ChangeAlternativeImage(images, indexArray);
		}

		/// <summary>
		/// デジタル形式のパーツ変更
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		/// <param name="aPart">変更対象LCDパーツ</param>
		/// <param name="aValue">変更値</param>
		private void ChangeDigitalPartImage(WatchMode aWatchMode, DigitalPart aPart, int aValue)
        {
			// Formats to at least two digits, so 7 → "07" gives indexes 0 and 7. Only the first
			// two characters are read, so a value of 100 or more uses its first two digits.
			string value = aValue.ToString("00");
			int[] indexArray = new int[2];
			indexArray[0] = "0123456789".IndexOf(value[0]);
			indexArray[1] = "0123456789".IndexOf(value[1]);
			// A mode without a digit array is left unchanged.
			if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out PartAndView[] images))
            {
				PartAndView[] images2Chg = new PartAndView[2];
				switch (aPart)
                {
					// AmPm and Week pass aValue straight through as a single image index with an
					// empty second slot; the two-digit string is not used for them.
					case DigitalPart.AmPm:
						indexArray[0] = aValue;
						indexArray[1] = 0;
						images2Chg[0] = images[(int)DigitPos.AmPm];
						images2Chg[1] = null;
						break;
					case DigitalPart.Hour:
						images2Chg[0] = images[(int)DigitPos.Hour1];
						images2Chg[1] = images[(int)DigitPos.Hour0];
						break;
					case DigitalPart.Minute:
						images2Chg[0] = images[(int)DigitPos.Minute1];
						images2Chg[1] = images[(int)DigitPos.Minute0];
						break;
					case DigitalPart.Second:
						images2Chg[0] = images[(int)DigitPos.Second1];
						images2Chg[1] = images[(int)DigitPos.Second0];
						break;
					case DigitalPart.Month:
						images2Chg[0] = images[(int)DigitPos.Month1];
						images2Chg[1] = images[(int)DigitPos.Month0];
						break;
					case DigitalPart.Day:
						images2Chg[0] = images[(int)DigitPos.Day1];
						images2Chg[1] = images[(int)DigitPos.Day0];
						break;
					case DigitalPart.Week:
						indexArray[0] = aValue;
						indexArray[1] = 0;
						images2Chg[0] = images[(int)DigitPos.Week];
						images2Chg[1] = null;
						break;
				}
				// The two selected views get the two indexes in order, tens then ones.
				ChangeAlternativeImage(images2Chg, indexArray);
			}
		}

		/// <summary>
		/// LCD氷案を切り替えリストに登録
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		/// <param name="aPart">LCDパーツ</param>
		/// <param name="aImage">CasioImage</param>
		protected override void AppendModeChangeDigitList(WatchMode aWatchMode, WParts aPart, CASIO_UI_Kit.CasioImage aImage)
        {
			// Lets the base record the part first, then also records DST marks by mode for the
			// city adjust methods.
			base.AppendModeChangeDigitList(aWatchMode, aPart, aImage);

			// Every part defined in this class is a WPartsQXN900, so the cast holds for them.
			WPartsQXN900 partsQXN900 = (WPartsQXN900)aPart;
			if (partsQXN900.IsDSTPart)
            {
				PartAndView pav = new PartAndView(aPart, aImage);
				// mDSTImageMap.Add throws if a second DST part is registered for the same mode. In
				// the menu, each of the four sub-modes gets one DST part from mFace_LCD_Parts.
				mDSTImageMap.Add(aWatchMode, pav);
			}
		}

		/// <summary>
		/// 文字盤基本パーツ作成
		/// </summary>
		/// <param name="aWatchMode">時計表示モード</param>
		protected override void InitWatchParts(WatchMode aWatchMode)
        {
			// Adds entries only for the construction mode; the Default entries from the field
			// initializers are present in every case.
			List<WParts> lcdParts;
			switch (aWatchMode)
            {
				case WatchMode.CasioMenu:
					// World time uses blue LCD bases, blue DST and P marks, and the seconds, hour,
					// colon and minute digits, in place of the date layout the other menu
					// sub-modes get from Default.
					mFace_LCD_Bases.Add(WatchMode.CasioMenu_WorldTimeTop, new List<WParts>
					{
						mParts_Face_LCD0_Blue, mParts_Face_LCD9_Blue
					});
					mFace_LCD_Parts.Add(WatchMode.CasioMenu_WorldTimeTop, new List<WParts>
					{
						mParts_Face_DST_Blue, mParts_Face_TimeP_Blue
					});
					lcdParts = new List<WParts>
					{
						mParts_Face_TimeS1_Blue, mParts_Face_TimeS0_Blue, mParts_Face_TimeH1_Blue, mParts_Face_TimeH0_Blue,
						mParts_Face_TimeColon_Blue, mParts_Face_TimeM1_Blue, mParts_Face_TimeM0_Blue
					};
					mFace_LCD_Digital.Add(WatchMode.CasioMenu_WorldTimeTop, lcdParts);
					// The world time function hand uses the WT variant and the utility one the
					// half-opacity variant. GuideTop and StopWatchTop keep the Default function
					// hand.
					mHand_Function.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_FuncHand_WT);
					mHand_Function.Add(WatchMode.CasioMenu_UtilityTop, mParts_Hand_FuncHand_Half);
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
				case WatchMode.BtOnGuidance:
					mHand_HomeTimeHour12.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeMinute.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeSecond.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeSecond_White);
					break;
				case WatchMode.AdjustHand:
					// Select and Hand4 dim the tokiji layer to half opacity; Hand1_2 and Hand3 use
					// the white image.
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_Tokiji_Half);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Face_Tokiji_White);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Face_Tokiji_White);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Face_Tokiji_Half);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_FuncBase_Half);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Face_FuncBase_Half);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Face_FuncBase_Half);
					mFace_LCD_Bases.Add(WatchMode.AdjustHand, new List<WParts>
					{
						mParts_Face_LCD0_Half, mParts_Face_LCD9_Half
					});
					// All five guides are replaced by their half-opacity versions for the whole
					// adjustment mode.
					lcdParts = new List<WParts>
					{
						mParts_Guide_Timer_Half, mParts_Guide_Alarm_Half, mParts_Guide_WT_Half, mParts_Guide_BT_Half, mParts_Guide_R_Half
					};
					mFace_EffectLayer.Add(WatchMode.AdjustHand, lcdParts);
					mHand_Function.Add(WatchMode.AdjustHand_Select, mParts_Hand_FuncHand_White);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_FuncHand_Half);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_FuncHand_Half);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_FuncHand_White);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeHour12_Half);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_HomeTimeHour12_Half);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeMinute_Half);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_HomeTimeMinute_Half);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeSecond_White);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeSecond_Half);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeSecond_White);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand4, mParts_Hand_HomeTimeSecond_Half);
					break;
				case WatchMode.GuideCategory:
					// GuideCate_WatchMode lists all five button guides. The other six categories
					// share one list instance that leaves out Button4.
					lcdParts = new List<WParts>
					{
						mParts_Body_Button1, mParts_Body_Button2, mParts_Body_Button3, mParts_Body_Button4, mParts_Body_ButtonR
					};
					mBody_Buttons.Add(WatchMode.GuideCate_WatchMode, lcdParts);
					lcdParts = new List<WParts>
					{
						mParts_Body_Button1, mParts_Body_Button2, mParts_Body_Button3, mParts_Body_ButtonR
					};
					mBody_Buttons.Add(WatchMode.GuideCate_StopWatch, lcdParts);
					mBody_Buttons.Add(WatchMode.GuideCate_DataRecall1, lcdParts);
					mBody_Buttons.Add(WatchMode.GuideCate_DataRecall2, lcdParts);
					mBody_Buttons.Add(WatchMode.GuideCate_Timer, lcdParts);
					mBody_Buttons.Add(WatchMode.GuideCate_Alarm, lcdParts);
					mBody_Buttons.Add(WatchMode.GuideCate_WorldTime, lcdParts);
					break;
				case WatchMode.GuideDetail_TimeRecept:
					// Registered under its own mode so the default InitWatch path builds Button4
					// and the crown guide.
					mBody_Buttons.Add(
						WatchMode.GuideDetail_TimeRecept, 
						new List<WParts>
						{
							mParts_Body_Button4, mParts_Body_ButtonR
						});
					break;
			}
		}

		/// <summary>
		/// モデル別リソースファイル名称初期化
		/// </summary>
		protected override void InitWatchModelResources()
		{
			// Maps each PartsId used by this model to its image resource name. Dictionary.Add
			// throws on a repeated id, so each id may appear only once.
			mPartsResources.Add(PartsId.L18_w_guide_btns1, "qx_n900_watch_guide_btns1");
			mPartsResources.Add(PartsId.L17_w_guide_btns2, "qx_n900_watch_guide_btns2");
			mPartsResources.Add(PartsId.L16_w_guide_btns3, "qx_n900_watch_guide_btns3");
			mPartsResources.Add(PartsId.L15_w_guide_btns4, "qx_n900_watch_guide_btns4");
			mPartsResources.Add(PartsId.L14_w_guide_btnsr, "qx_n900_watch_guide_btnsr");
			mPartsResources.Add(PartsId.L13_w_hand_main_s, "qx_n900_watch_hand_s");
			mPartsResources.Add(PartsId.L13_w_hand_main_s_white, "qx_n900_watch_hand_s_white");
			mPartsResources.Add(PartsId.L13_w_hand_main_s_blue, "qx_n900_watch_hand_s_blue");
			mPartsResources.Add(PartsId.L12_w_hand_main_m, "qx_n900_watch_hand_m");
			mPartsResources.Add(PartsId.L12_w_hand_main_m_white, "qx_n900_watch_hand_m_white");
			mPartsResources.Add(PartsId.L12_w_hand_main_m_blue, "qx_n900_watch_hand_m_blue");
			mPartsResources.Add(PartsId.L11_w_hand_main_h, "qx_n900_watch_hand_h");
			mPartsResources.Add(PartsId.L11_w_hand_main_h_white, "qx_n900_watch_hand_h_white");
			mPartsResources.Add(PartsId.L11_w_hand_main_h_blue, "qx_n900_watch_hand_h_blue");
			mPartsResources.Add(PartsId.L10_w_hand_mode, "qx_n900_watch_hand_mode");
			mPartsResources.Add(PartsId.L10_w_hand_mode_white, "qx_n900_watch_hand_mode_white");
			mPartsResources.Add(PartsId.L10_w_hand_mode_blue, "qx_n900_watch_hand_mode_blue");
			mPartsResources.Add(PartsId.L8_w_sunday, "qx_n900_watch_12window_lcd_su");
			mPartsResources.Add(PartsId.L8_w_sunday_blue, "qx_n900_watch_12window_lcd_su_blue");
			mPartsResources.Add(PartsId.L8_w_monday, "qx_n900_watch_12window_lcd_mo");
			mPartsResources.Add(PartsId.L8_w_monday_blue, "qx_n900_watch_12window_lcd_mo_blue");
			mPartsResources.Add(PartsId.L8_w_tuesday, "qx_n900_watch_12window_lcd_tu");
			mPartsResources.Add(PartsId.L8_w_tuesday_blue, "qx_n900_watch_12window_lcd_tu_blue");
			mPartsResources.Add(PartsId.L8_w_wednesday, "qx_n900_watch_12window_lcd_we");
			mPartsResources.Add(PartsId.L8_w_wednesday_blue, "qx_n900_watch_12window_lcd_we_blue");
			mPartsResources.Add(PartsId.L8_w_thursday, "qx_n900_watch_12window_lcd_th");
			mPartsResources.Add(PartsId.L8_w_thursday_blue, "qx_n900_watch_12window_lcd_th_blue");
			mPartsResources.Add(PartsId.L8_w_friday, "qx_n900_watch_12window_lcd_fr");
			mPartsResources.Add(PartsId.L8_w_friday_blue, "qx_n900_watch_12window_lcd_fr_blue");
			mPartsResources.Add(PartsId.L8_w_saturday, "qx_n900_watch_12window_lcd_sa");
			mPartsResources.Add(PartsId.L8_w_saturday_blue, "qx_n900_watch_12window_lcd_sa_blue");
			mPartsResources.Add(PartsId.L8_w_wt_00_blue, "qx_n900_watch_12window_lcd_4w_0_blue");
			mPartsResources.Add(PartsId.L8_w_wt_01_blue, "qx_n900_watch_12window_lcd_4w_1_blue");
			mPartsResources.Add(PartsId.L8_w_wt_02_blue, "qx_n900_watch_12window_lcd_4w_2_blue");
			mPartsResources.Add(PartsId.L8_w_wt_03_blue, "qx_n900_watch_12window_lcd_4w_3_blue");
			mPartsResources.Add(PartsId.L8_w_wt_04_blue, "qx_n900_watch_12window_lcd_4w_4_blue");
			mPartsResources.Add(PartsId.L8_w_wt_05_blue, "qx_n900_watch_12window_lcd_4w_5_blue");
			mPartsResources.Add(PartsId.L8_w_wt_06_blue, "qx_n900_watch_12window_lcd_4w_6_blue");
			mPartsResources.Add(PartsId.L8_w_wt_07_blue, "qx_n900_watch_12window_lcd_4w_7_blue");
			mPartsResources.Add(PartsId.L8_w_wt_08_blue, "qx_n900_watch_12window_lcd_4w_8_blue");
			mPartsResources.Add(PartsId.L8_w_wt_09_blue, "qx_n900_watch_12window_lcd_4w_9_blue");
			mPartsResources.Add(PartsId.L8_w_num_00, "qx_n900_watch_9window_lcd_0");
			mPartsResources.Add(PartsId.L8_w_num_00_blue, "qx_n900_watch_9window_lcd_0_blue");
			mPartsResources.Add(PartsId.L8_w_num_01, "qx_n900_watch_9window_lcd_1");
			mPartsResources.Add(PartsId.L8_w_num_01_blue, "qx_n900_watch_9window_lcd_1_blue");
			mPartsResources.Add(PartsId.L8_w_num_02, "qx_n900_watch_9window_lcd_2");
			mPartsResources.Add(PartsId.L8_w_num_02_blue, "qx_n900_watch_9window_lcd_2_blue");
			mPartsResources.Add(PartsId.L8_w_num_03, "qx_n900_watch_9window_lcd_3");
			mPartsResources.Add(PartsId.L8_w_num_03_blue, "qx_n900_watch_9window_lcd_3_blue");
			mPartsResources.Add(PartsId.L8_w_num_04, "qx_n900_watch_9window_lcd_4");
			mPartsResources.Add(PartsId.L8_w_num_04_blue, "qx_n900_watch_9window_lcd_4_blue");
			mPartsResources.Add(PartsId.L8_w_num_05, "qx_n900_watch_9window_lcd_5");
			mPartsResources.Add(PartsId.L8_w_num_05_blue, "qx_n900_watch_9window_lcd_5_blue");
			mPartsResources.Add(PartsId.L8_w_num_06, "qx_n900_watch_9window_lcd_6");
			mPartsResources.Add(PartsId.L8_w_num_06_blue, "qx_n900_watch_9window_lcd_6_blue");
			mPartsResources.Add(PartsId.L8_w_num_07, "qx_n900_watch_9window_lcd_7");
			mPartsResources.Add(PartsId.L8_w_num_07_blue, "qx_n900_watch_9window_lcd_7_blue");
			mPartsResources.Add(PartsId.L8_w_num_08, "qx_n900_watch_9window_lcd_8");
			mPartsResources.Add(PartsId.L8_w_num_08_blue, "qx_n900_watch_9window_lcd_8_blue");
			mPartsResources.Add(PartsId.L8_w_num_09, "qx_n900_watch_9window_lcd_9");
			mPartsResources.Add(PartsId.L8_w_num_09_blue, "qx_n900_watch_9window_lcd_9_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_colon, "qx_n900_watch_9window_lcd_colon");
			mPartsResources.Add(PartsId.L7_w_lcd_colon_blue, "qx_n900_watch_9window_lcd_colon_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_dot, "qx_n900_watch_9window_lcd_dot");
			mPartsResources.Add(PartsId.L7_w_lcd_dot_blue, "qx_n900_watch_9window_lcd_dot_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_p, "qx_n900_watch_9window_p");
			mPartsResources.Add(PartsId.L7_w_lcd_p_blue, "qx_n900_watch_9window_p_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_dst, "qx_n900_watch_9window_dst");
			mPartsResources.Add(PartsId.L7_w_lcd_dst_blue, "qx_n900_watch_9window_dst_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_lt, "qx_n900_watch_12window_lt");
			mPartsResources.Add(PartsId.L7_w_lcd_lt_blue, "qx_n900_watch_12window_lt_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_hnd, "qx_n900_watch_12window_hnd");
			mPartsResources.Add(PartsId.L7_w_lcd_hnd_blue, "qx_n900_watch_12window_hnd_blue");
			mPartsResources.Add(PartsId.L7_w_lcd_rec, "qx_n900_watch_12window_rec");
			mPartsResources.Add(PartsId.L7_w_lcd_rec_blue, "qx_n900_watch_12window_rec_blue");
			mPartsResources.Add(PartsId.L6_w_guide_timer, "qx_n900_watch_4window_tr");
			mPartsResources.Add(PartsId.L6_w_guide_timer_blue, "qx_n900_watch_4window_tr_blue");
			mPartsResources.Add(PartsId.L6_w_guide_alarm, "qx_n900_watch_4window_al");
			mPartsResources.Add(PartsId.L6_w_guide_alarm_blue, "qx_n900_watch_4window_al_blue");
			mPartsResources.Add(PartsId.L6_w_guide_wt, "qx_n900_watch_4window_wt");
			mPartsResources.Add(PartsId.L6_w_guide_wt_blue, "qx_n900_watch_4window_wt_blue");
			mPartsResources.Add(PartsId.L6_w_guide_ble, "qx_n900_watch_9window_ble");
			mPartsResources.Add(PartsId.L6_w_guide_ble_blue, "qx_n900_watch_9window_ble_blue");
			mPartsResources.Add(PartsId.L6_w_guide_r, "qx_n900_watch_9window_r");
			mPartsResources.Add(PartsId.L6_w_guide_r_blue, "qx_n900_watch_9window_r_blue");
			mPartsResources.Add(PartsId.L5_w_base_lcd0, "qx_n900_watch_12window_base");
			mPartsResources.Add(PartsId.L5_w_base_lcd0_blue, "qx_n900_watch_12window_base_blue");
			mPartsResources.Add(PartsId.L5_w_base_lcd9, "qx_n900_watch_9window_base");
			mPartsResources.Add(PartsId.L5_w_base_lcd9_blue, "qx_n900_watch_9window_base_blue");
			mPartsResources.Add(PartsId.L5_w_base_mode, "qx_n900_watch_4window_base");
			mPartsResources.Add(PartsId.L5_w_base_mode_blue, "qx_n900_watch_4window_base_blue");
			mPartsResources.Add(PartsId.L4_w_tokiji, "qx_n900_watch_tokij");
			mPartsResources.Add(PartsId.L4_w_tokiji_white, "qx_n900_watch_tokij_white");
			mPartsResources.Add(PartsId.L2_w_base, "qx_n900_watch_base");
			mPartsResources.Add(PartsId.L1_w_bg, "qx_n900_watch_bg");
			mPartsResources.Add(PartsId.L0_w_blank, "");
		}
	}
}
