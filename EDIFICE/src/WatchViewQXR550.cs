/*
 * Draws one watch model as stacked image parts whose tint, opacity and layout depend on the
 * WatchMode passed to the constructor. The constructor first adds mode-specific entries to the
 * per-part WatchMode dictionaries in InitWatchParts. One Init routine then turns those
 * dictionaries into CasioImage children and registers a HandType-to-image map for each display
 * sub-mode in mModeChangeHandSetMap. Later calls (Update, AdjustWeek, ChangeCasioMenuMode,
 * ChangeAdjustHandMode, ChangeGuideCategory) look up the map for mCurrentWatchDisplayMode and
 * rotate its images through ChangeImageAngle. Time hands take their angles from HandAngles, the
 * date wheel from a 31-step formula and the function hand from a weekday table. The nested
 * WPartsQXR550 constructor sets each part's size and offset by category.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using CasioImage = CASIO_UI_Kit.CasioImage;
using Log = CASIO_Lib.Log;
using HandType = CASIO_Lib.HandType;
using HandAngles = CASIO_Lib.HandAngles;

namespace EDIFICE
{
	/// <summary>
	/// クラス説明：QXR550時計/ライブ動作
	/// </summary>
	internal class WatchViewQXR550 : WatchView
	{
		/// <summary>
		/// Normal body size, used by BODY_WIDTH and BODY_HEIGHT outside the guide modes and as the
		/// Width and Height of the mParts_Body_Bg background part.
		/// </summary>
		private const double MY_WIDTH = 255.0;
		private const double MY_HEIGHT = 460.0;
		/// <summary>
		/// Guide body size, 35 units wider than the normal body (290 against 255) and equally tall;
		/// it also sizes the mParts_Body_Guide background part.
		/// </summary>
		private const double MY_WIDTH_GUIDE = 290.0;
		private const double MY_HEIGHT_GUIDE = 460.0;

		/// <summary>
		/// Chooses the body width from the mode fixed at construction, not from the display
		/// sub-mode, so the width stays the same when the CasioMenu or AdjustHand sub-modes change
		/// later.
		/// </summary>
		internal override double BODY_WIDTH
		{
			get
			{
				// GuideCategory, GuideDetail_TimeRecept and GuideDetail_TargetTime give 290; every
				// other mode falls through to the default and gets 255.
				switch (mCurrentWatchMode)
				{
					case WatchMode.GuideCategory:
					case WatchMode.GuideDetail_TimeRecept:
					case WatchMode.GuideDetail_TargetTime:
						return MY_WIDTH_GUIDE;
					default:
						break;
				}
				return MY_WIDTH;
			}
		}

		/// <summary>
		/// Mirrors BODY_WIDTH, but because MY_HEIGHT_GUIDE and MY_HEIGHT are both 460, every mode
		/// reports a height of 460 whichever branch is taken.
		/// </summary>
		internal override double BODY_HEIGHT
		{
			get
			{
				switch (mCurrentWatchMode)
				{
					case WatchMode.GuideCategory:
					case WatchMode.GuideDetail_TimeRecept:
						return MY_HEIGHT_GUIDE;
					default:
						break;
				}
				return MY_HEIGHT;
			}
		}


		/// <summary>
		/// 時刻針のリストを返す（通常時計、4時代針、フラッシュ針）
		/// </summary>
		/// <returns>指定モードの時刻針セット（通常時計）</returns>
		protected override List<HandType> HandTypes()
		{
			// Returns the shared static list itself, so every instance and every caller sees the
			// same List object.
			return mHandTypes;
		}

		/// <summary>
		/// 時刻針のリストを返す（指定フラッシュ針パーツのみ）
		/// </summary>
		/// <returns>指定モードの時刻針セット（フラッシュ針）</returns>
		protected override List<HandType> FlashHandTypes()
		{
			// The flash set is the normal set minus Function and Calendar, which lines up with
			// IsFlashHands in WPartsQXR550 excluding the FunctionHand category.
			return mFlashHandTypes;
		}

		/// <summary>
		/// コピー時に回転させる針の針セット
		/// </summary>
		protected override List<HandType> HandTypes4Copy()
		{
			// Returns the same nine hand types as HandTypes(), so the function hand and the
			// calendar also turn during a copy.
			return mHandTypes4Copy;
		}


		/// <summary>
		/// フラッシュ針 文字盤（チェッカーフラッグ）パーツのサイズを返す
		/// </summary>
		/// <returns>フラッシュ針 文字盤（チェッカーフラッグ）パーツのサイズ</returns>
		protected override double FlashGlassSize()
		{
			// 190 equals the mSize that WPartsQXR550 gives Face and TokijiLayer parts, so the
			// flash dial covers the same square as the dial layers.
			return 190.0;
		}


		//--------------------------------------------------
		// 暫定対応のため、下位クラスでのWatchPartsディクショナリ
		//--------------------------------------------------

		// ディジット：月
		private readonly Dictionary<WatchMode, WParts> mFace_DateWheel = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Face_DateWheel } };

		// ディジット：星型枠
		private readonly Dictionary<WatchMode, List<WParts>> mFace_MojibanLayer = new Dictionary<WatchMode, List<WParts>>
		{ { WatchMode.Default, new List<WParts> { mParts_Face_Timepiece_Black, mParts_Face_Timepiece } } };


		// ディジット：時
		private readonly Dictionary<WatchMode, WParts> mFace_TokijiLayer = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Face_Tokiji_Inactive } };

		// ベース画像：24h窓
		private readonly Dictionary<WatchMode, WParts> mFace_24hBaseLayer = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Face_HT24Base } };

		// ベース画像：世界時刻窓
		private readonly Dictionary<WatchMode, WParts> mFace_WTBaseLayer = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Face_WTBase } };

		// ベース画像：機能[SELECT]
		private readonly Dictionary<WatchMode, WParts> mFace_FuncBaseLayer = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Face_FuncBase } };


		// ホーム24時針（タイムライン）
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour24 = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_HomeTimeHour24 } };

		// 機能針（SELECT）
		private readonly Dictionary<WatchMode, WParts> mHand_Function = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_FuncHand } };

		// 世界時刻 AP
		private readonly Dictionary<WatchMode, WParts> mHand_WorldTimeAP = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_WorldTimeAP } };

		// 世界時刻 時
		private readonly Dictionary<WatchMode, WParts> mHand_WorldTimeHour12 = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_WorldTimeHour12 } };

		// 世界時刻 分
		private readonly Dictionary<WatchMode, WParts> mHand_WorldTimeMinute = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_WorldTimeMinute } };

		// ホーム時刻 時
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour12 = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_HomeTimeHour12 } };

		// ホーム時刻 分
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeMinute = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_HomeTimeMinute } };

		// ホーム時刻 秒
		private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeSecond = new Dictionary<WatchMode, WParts>
		{ { WatchMode.Default, mParts_Hand_HomeTimeSecond } };


		//--------------------------------------------------
		// WatchPartsの定数 月　QXR550 LIVE
		//--------------------------------------------------

		//--------------------
		// 体

		// 背景
		private static readonly WParts mParts_Body_Bg = new WPartsQXR550(PartsCate.Outer)
		{
			ResId = PartsId.L1_w_bg,
			Width = MY_WIDTH,
			Height = MY_HEIGHT
		};
		// 背景
		private static readonly WParts mParts_Body_Guide = new WPartsQXR550(PartsCate.Outer)
		{
			ResId = PartsId.L1_w_guide_base,
			Width = MY_WIDTH_GUIDE,
			Height = MY_HEIGHT_GUIDE
		};

		//--------------------
		// 文字板
		// ベースレイヤ
		private static readonly WParts mParts_Face_BaseLayer = new WPartsQXR550(PartsCate.FaceBaseLayer)
		{ ResId = PartsId.L2_w_base };
		// ディジット：月
		private static readonly WParts mParts_Face_DateWheel = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L3_w_datewheel };
		/// <summary>
		/// White date wheel, registered by InitWatchParts for the AdjustHand_Select and
		/// AdjustHand_Execute_Hand9 sub-modes, where the wheel is shown highlighted.
		/// </summary>
		private static readonly WParts mParts_Face_DateWheel_White = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L3_w_datewheel_white };
		private static readonly WParts mParts_Face_DateWheel_Blue = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L3_w_datewheel_blue };
		/// <summary>
		/// Uses the same image as the normal date wheel at half opacity. Variants that differ only
		/// in Opacity share one ResId and so one resource. This one is used in the Hand1_2_6,
		/// Hand3_4_5, Hand7 and Hand8 adjustment sub-modes.
		/// </summary>
		private static readonly WParts mParts_Face_DateWheel_Half = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L3_w_datewheel, Opacity = 0.5 };
		// ディジット：星型枠
		private static readonly WParts mParts_Face_Timepiece_Black = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L4_w_mojiban_black };
		/// <summary>
		/// Normal star-frame image. In mFace_MojibanLayer's Default list it comes after the black
		/// variant, and CreatePartsFromList builds both for the CasioMenu and BtOnGuidance faces.
		/// </summary>
		private static readonly WParts mParts_Face_Timepiece = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L4_w_mojiban };
		/// <summary>
		/// Half-opacity frame. It takes the place of the normal frame in the AdjustHand list, while
		/// the black variant in that list keeps full opacity.
		/// </summary>
		private static readonly WParts mParts_Face_Timepiece_Half = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L4_w_mojiban, Opacity = 0.5 };
		// ディジット：時
		private static readonly WParts mParts_Face_Tokiji_Inactive = new WPartsQXR550(PartsCate.TokijiLayer)
		{ ResId = PartsId.L5_w_tokiji };
		/// <summary>
		/// First white hour-marker layer, registered only for AdjustHand_Execute_Hand7.
		/// </summary>
		private static readonly WParts mParts_Face_Tokiji_White = new WPartsQXR550(PartsCate.TokijiLayer)
		{ ResId = PartsId.L5_w_tokiji_white };
		/// <summary>
		/// Second white hour-marker layer, registered only for AdjustHand_Execute_Hand3_4_5, so the
		/// marker highlight differs between those two sub-modes.
		/// </summary>
		private static readonly WParts mParts_Face_Tokiji_White2 = new WPartsQXR550(PartsCate.TokijiLayer)
		{ ResId = PartsId.L5_w_tokiji_white2 };
		/// <summary>
		/// Dimmed hour markers for AdjustHand_Select, Hand1_2_6, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Face_Tokiji_Half = new WPartsQXR550(PartsCate.TokijiLayer)
		{ ResId = PartsId.L5_w_tokiji, Opacity = 0.5 };
		// ベース画像：24h窓
		private static readonly WParts mParts_Face_HT24Base = new WPartsQXR550(PartsCate.HomeTime24hWindow)
		{ ResId = PartsId.L6_w_base_24 };
		/// <summary>
		/// White 24-hour window base, used only in AdjustHand_Execute_Hand3_4_5, together with the
		/// white 24-hour hand and white home hour and minute hands.
		/// </summary>
		private static readonly WParts mParts_Face_HT24Base_White = new WPartsQXR550(PartsCate.HomeTime24hWindow)
		{ ResId = PartsId.L6_w_base_24_white };
		/// <summary>
		/// Dimmed 24-hour window base for every other AdjustHand sub-mode.
		/// </summary>
		private static readonly WParts mParts_Face_HT24Base_Half = new WPartsQXR550(PartsCate.HomeTime24hWindow)
		{ ResId = PartsId.L6_w_base_24, Opacity = 0.5 };
		// ベース画像：世界時刻窓
		private static readonly WParts mParts_Face_WTBase = new WPartsQXR550(PartsCate.WorldTimeWindow)
		{ ResId = PartsId.L7_w_base_wt };
		/// <summary>
		/// White world-time window base, used only in AdjustHand_Execute_Hand1_2_6, where the three
		/// world-time hands are also white.
		/// </summary>
		private static readonly WParts mParts_Face_WTBase_White = new WPartsQXR550(PartsCate.WorldTimeWindow)
		{ ResId = PartsId.L7_w_base_wt_white };
		/// <summary>
		/// Blue world-time window base, registered for CasioMenu_WorldTimeTop together with the
		/// blue world-time hands.
		/// </summary>
		private static readonly WParts mParts_Face_WTBase_Blue = new WPartsQXR550(PartsCate.WorldTimeWindow)
		{ ResId = PartsId.L7_w_base_wt_blue };
		/// <summary>
		/// Dimmed world-time window base for AdjustHand_Select, Hand3_4_5, Hand7, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Face_WTBase_Half = new WPartsQXR550(PartsCate.WorldTimeWindow)
		{ ResId = PartsId.L7_w_base_wt, Opacity = 0.5 };
		// ベース画像：機能[SELECT]
		private static readonly WParts mParts_Face_FuncBase = new WPartsQXR550(PartsCate.FunctionWindow)
		{ ResId = PartsId.L8_w_base_mode };
		/// <summary>
		/// White function-window base, used only in AdjustHand_Execute_Hand8, matching the white
		/// function hand there.
		/// </summary>
		private static readonly WParts mParts_Face_FuncBase_White = new WPartsQXR550(PartsCate.FunctionWindow)
		{ ResId = PartsId.L8_w_base_mode_white };
		/// <summary>
		/// Dimmed function-window base for the other five AdjustHand sub-modes.
		/// </summary>
		private static readonly WParts mParts_Face_FuncBase_Half = new WPartsQXR550(PartsCate.FunctionWindow)
		{ ResId = PartsId.L8_w_base_mode, Opacity = 0.5 };
		// BLガイド
		private static readonly WParts mParts_Guide_BT_White = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L9_w_guide_bl_white };
		private static readonly WParts mParts_Guide_BT_Blue = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L9_w_guide_bl_blue };
		private static readonly WParts mParts_Guide_R_White = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L9_w_guide_r_white };
		private static readonly WParts mParts_Guide_R_Blue = new WPartsQXR550(PartsCate.Face)
		{ ResId = PartsId.L9_w_guide_r_blue };

		//--------------------
		// 時刻針
		// ホーム24時針（タイムライン）
		private static readonly WParts mParts_Hand_HomeTimeHour24 = new WPartsQXR550(PartsCate.HomeTime24hHand)
		{ ResId = PartsId.L10_w_hand_24 };
		/// <summary>
		/// White 24-hour hand, registered for AdjustHand_Select and AdjustHand_Execute_Hand3_4_5.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour24_White = new WPartsQXR550(PartsCate.HomeTime24hHand)
		{ ResId = PartsId.L10_w_hand_24_white };
		/// <summary>
		/// Dimmed 24-hour hand for Hand1_2_6, Hand7, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour24_Half = new WPartsQXR550(PartsCate.HomeTime24hHand)
		{ ResId = PartsId.L10_w_hand_24, Opacity = 0.5 };
		// 機能針（MODE）
		private static readonly WParts mParts_Hand_FuncHand = new WPartsQXR550(PartsCate.FunctionHand)
		{ ResId = PartsId.L11_w_hand_mode };
		/// <summary>
		/// White function hand, registered for AdjustHand_Select and AdjustHand_Execute_Hand8.
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand_White = new WPartsQXR550(PartsCate.FunctionHand)
		{ ResId = PartsId.L11_w_hand_mode_white };
		/// <summary>
		/// Dimmed function hand for Hand1_2_6, Hand3_4_5, Hand7 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Hand_FuncHand_Half = new WPartsQXR550(PartsCate.FunctionHand)
		{ ResId = PartsId.L11_w_hand_mode, Opacity = 0.5 };
		// 世界時刻 AP
		private static readonly WParts mParts_Hand_WorldTimeAP = new WPartsQXR550(PartsCate.WorldTime24hHand)
		{ ResId = PartsId.L12_w_hand_ap };
		/// <summary>
		/// White world-time 24-hour hand, registered for AdjustHand_Select and
		/// AdjustHand_Execute_Hand1_2_6.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeAP_White = new WPartsQXR550(PartsCate.WorldTime24hHand)
		{ ResId = PartsId.L12_w_hand_ap_white };
		/// <summary>
		/// Blue world-time 24-hour hand for CasioMenu_WorldTimeTop; the world hour and minute hands
		/// have blue variants used in the same sub-mode.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeAP_Blue = new WPartsQXR550(PartsCate.WorldTime24hHand)
		{ ResId = PartsId.L12_w_hand_ap_blue };
		/// <summary>
		/// Dimmed world-time 24-hour hand for Hand3_4_5, Hand7, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeAP_Half = new WPartsQXR550(PartsCate.WorldTime24hHand)
		{ ResId = PartsId.L12_w_hand_ap, Opacity = 0.5 };
		// 世界時刻 時
		private static readonly WParts mParts_Hand_WorldTimeHour12 = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L13_w_hand_wt_h };
		/// <summary>
		/// White world hour hand; like the 24-hour and minute world hands, it is white in
		/// AdjustHand_Select and Hand1_2_6.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeHour12_White = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L13_w_hand_wt_h_white };
		/// <summary>
		/// Blue world hour hand for CasioMenu_WorldTimeTop.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeHour12_Blue = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L13_w_hand_wt_h_blue };
		/// <summary>
		/// Dimmed world hour hand for the remaining four AdjustHand sub-modes.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeHour12_Half = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L13_w_hand_wt_h, Opacity = 0.5 };
		// 世界時刻 分
		private static readonly WParts mParts_Hand_WorldTimeMinute = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L14_w_hand_wt_m };
		/// <summary>
		/// White world minute hand, registered for AdjustHand_Select and Hand1_2_6.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeMinute_White = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L14_w_hand_wt_m_white };
		/// <summary>
		/// Blue world minute hand for CasioMenu_WorldTimeTop.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeMinute_Blue = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L14_w_hand_wt_m_blue };
		/// <summary>
		/// Dimmed world minute hand for Hand3_4_5, Hand7, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Hand_WorldTimeMinute_Half = new WPartsQXR550(PartsCate.WorldTimeHands)
		{ ResId = PartsId.L14_w_hand_wt_m, Opacity = 0.5 };


		// ホーム時刻 時
		private static readonly WParts mParts_Hand_HomeTimeHour12 = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L16_w_hand_main_h };
		/// <summary>
		/// White home hour hand. It is registered for CasioMenu_GuideTop, StopWatchTop and
		/// WorldTimeTop, for BtOnGuidance, and for AdjustHand_Select and Hand3_4_5.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour12_White = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L16_w_hand_main_h_white };
		/// <summary>
		/// Dimmed home hour hand for Hand1_2_6, Hand7, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeHour12_Half = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L16_w_hand_main_h, Opacity = 0.5 };
		// ホーム時刻 分
		private static readonly WParts mParts_Hand_HomeTimeMinute = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L17_w_hand_main_m };
		/// <summary>
		/// White home minute hand, registered for the same modes as the white home hour hand.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeMinute_White = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L17_w_hand_main_m_white };
		/// <summary>
		/// Dimmed home minute hand for the same four AdjustHand sub-modes as the dimmed hour hand.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeMinute_Half = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L17_w_hand_main_m, Opacity = 0.5 };
		// ホーム時刻 秒
		private static readonly WParts mParts_Hand_HomeTimeSecond = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L18_w_hand_main_s };
		/// <summary>
		/// White home second hand. It differs from the hour and minute hands in the AdjustHand
		/// case: it is white in Select and Hand7 rather than in Hand3_4_5. It is also used for the
		/// three CasioMenu tops and for BtOnGuidance.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeSecond_White = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L18_w_hand_main_s_white };
		/// <summary>
		/// Dimmed home second hand for Hand1_2_6, Hand3_4_5, Hand8 and Hand9.
		/// </summary>
		private static readonly WParts mParts_Hand_HomeTimeSecond_Half = new WPartsQXR550(PartsCate.HomeTimeHands)
		{ ResId = PartsId.L18_w_hand_main_s, Opacity = 0.5 };


		//--------------------
		// 針セット

		// 通常時計の時刻針
		private static readonly List<HandType> mHandTypes = new List<HandType>
		{
			HandType.HomeTimeSecond,
			HandType.HomeTimeMinute,
			HandType.HomeTimeHour12,
			HandType.HomeTimeHour24,
			HandType.WorldTimeMinute,
			HandType.WorldTimeHour12,
			HandType.WorldTimeAP,
			HandType.Function,
			HandType.Calendar
		};

		// フラッシュ針
		private static readonly List<HandType> mFlashHandTypes = new List<HandType>
		{
			HandType.HomeTimeSecond,
			HandType.HomeTimeMinute,
			HandType.HomeTimeHour12,
			HandType.HomeTimeHour24,
			HandType.WorldTimeMinute,
			HandType.WorldTimeHour12,
			HandType.WorldTimeAP
		};

		// コピー時に回転させる針
		private static readonly List<HandType> mHandTypes4Copy = new List<HandType>
		{
			HandType.HomeTimeSecond,
			HandType.HomeTimeMinute,
			HandType.HomeTimeHour12,
			HandType.HomeTimeHour24,
			HandType.WorldTimeMinute,
			HandType.WorldTimeHour12,
			HandType.WorldTimeAP,
			HandType.Function,
			HandType.Calendar
		};


		/// <summary>
		/// 曜日ごとの機能針の角度
		/// </summary>
		private static readonly Dictionary<DayOfWeek, double> mWeekAngles = new Dictionary<DayOfWeek, double>
		{
			{ DayOfWeek.Sunday,		237 },
			{ DayOfWeek.Monday,		248 },
			{ DayOfWeek.Tuesday,	261 },
			{ DayOfWeek.Wednesday,	275 },
			{ DayOfWeek.Thursday,	294 },
			{ DayOfWeek.Friday,		309 },
			{ DayOfWeek.Saturday,	326 }
		};

		/// <summary>
		/// Holds the constants that GetDateWheelAngle uses to turn a day of the month into a
		/// date-wheel rotation. The wheel is divided into 31 equal steps, one per day.
		/// </summary>
		private static class DayWheelAngles
		{
			/// <summary>
			/// Full turn in degrees, divided by STEP_COUNT to get the per-day step.
			/// </summary>
			private const double DEGREE_CIRCLE = 360.0;
			/// <summary>
			/// One step per possible day, so day 31 ends one step short of a full turn. That is 30
			/// × 360/31 ≈ 348.39 degrees of travel.
			/// </summary>
			private const int STEP_COUNT = 31;

			/// <summary>
			/// Step index shown at angle zero. With 0, day 1 sits at the wheel's unrotated
			/// position.
			/// </summary>
			private const int FIRST_SCALE = 0;

			/// <summary>
			/// About -11.613 degrees per day. The minus sign makes later days rotate the wheel
			/// opposite to positive angles, for example -23.23 for day 3.
			/// </summary>
			internal const double SCALE_ANGLE = -(DEGREE_CIRCLE / STEP_COUNT);
			/// <summary>
			/// Evaluates to zero because FIRST_SCALE is 0, so the date angle reduces to SCALE_ANGLE
			/// × (day − 1).
			/// </summary>
			internal const double FIRST_ANGLE = -FIRST_SCALE * SCALE_ANGLE;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WatchViewQXR550(WatchMode aWatchMode) : base(aWatchMode)
		{
			// Must run before the switch. It adds this mode's White, Half and Blue entries to the
			// instance part dictionaries that CreateParts and CreatePartsAndSetModChgLst read
			// below. Calling it twice on one instance would throw, because Dictionary.Add rejects
			// duplicate keys.
			InitWatchParts(mCurrentWatchMode);

			// Each branch picks a body image and attaches it at the origin before its Init routine
			// adds the dial and hand parts.
			switch (mCurrentWatchMode)
			{
				case WatchMode.CasioMenu:
					// The CasioMenu body uses the background part at its own Opacity; the face
					// base layer is created before the body is attached.
					mWatchBody = new CasioImage { Source = GetImageSource(mParts_Body_Bg), Opacity = mParts_Body_Bg.Opacity };
					CreateParts_simple(mParts_Face_BaseLayer);
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forCasioMenu();
					break;

				case WatchMode.AdjustHand:
					// The adjustment screen dims the background to 0.5 while the hand being set is
					// drawn with its white variant.
					mWatchBody = new CasioImage { Source = GetImageSource(mParts_Body_Bg), Opacity = 0.5 };
					CreateParts_simple(mParts_Face_BaseLayer);
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forAdjustHand();
					break;

				case WatchMode.GuideCategory:
					// The guide category screen uses the wider guide base and no face base layer.
					mWatchBody = new CasioImage { Source = GetImageSource(mParts_Body_Guide) };
					AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
					InitWatch_forGuideCategory();
					break;


				case WatchMode.BtOnGuidance:
					// BtOnGuidance builds the same body and base layer as CasioMenu; its parts are
					// added in InitWatch_forBluetoothOn.
					mWatchBody = new CasioImage { Source = GetImageSource(mParts_Body_Bg), Opacity = mParts_Body_Bg.Opacity };
					CreateParts_simple(mParts_Face_BaseLayer);
					AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
					InitWatch_forBluetoothOn();
					break;

				case WatchMode.GuideDetail_TimeRecept:
				case WatchMode.GuideDetail_TargetTime:
					// Both guide detail modes show only the guide body; InitWatch records the
					// display mode and creates no parts, so no hand map exists for these modes.
					mWatchBody = new CasioImage { Source = GetImageSource(mParts_Body_Guide) };
					AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
					InitWatch(mCurrentWatchMode);
					break;

				default:
					// Any other mode is treated like the guide detail modes, with a guide body and
					// only the display mode recorded.
					mWatchBody = new CasioImage { Source = GetImageSource(mParts_Body_Guide) };
					AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
					InitWatch(mCurrentWatchMode);
					break;
			}

			// Runs after every branch, once the body and the mode's parts have been added.
			AddChildrenRelativeWatchBodyForFlashLayer();
		}

		/// <summary>
		/// 画面更新（時刻針、カレンダー、文字盤）
		/// ライブ実装で使用
		/// </summary>
		/// <param name="aHomeTime">ホーム都市での現在時刻</param>
		/// <param name="aWorldTime">ワールドタイム都市での現在時刻</param>
		public override void Update(DateTime aHomeTime, DateTime aWorldTime)
		{
			// Both times are stored before any hand moves, so the base class holds the latest home
			// and world times even when no hand map exists for the display mode.
			mHomeCityDateTime = aHomeTime;
			mWorldCityDateTime = aWorldTime;

			// 時刻を同期する
			AdJustHandsHomeTime(mCurrentWatchDisplayMode, aHomeTime);
			// Home runs before world. Each call fetches the map for the current display mode and
			// returns without change if it is null. The home pass also sets the date wheel and the
			// weekday function hand.
			AdJustHandsWorldTime(mCurrentWatchDisplayMode, aWorldTime);
		}


		/// <summary>
		/// 機能針・日回転板 角度調整
		/// </summary>
		/// <param name="aValue">調整角（単位：度）</param>
		internal override void AdjustWeek(double aValue)
		{
			// The map is keyed by display sub-mode. It is null for modes that registered none,
			// such as the guide modes, and then nothing turns.
			var lHandMap = GetHandMap(mCurrentWatchDisplayMode);
			if (lHandMap != null)
			{
				// aValue goes to ChangeImageAngle the same way as the weekday angles from
				// GetCalendarAngle, for example 237 for Sunday.
				ChangeImageAngle(lHandMap, HandType.Function, aValue);
			}
		}

		/// <summary>
		/// 日付から日車角度を得る
		/// </summary>
		/// <returns>日車角度</returns>
		internal override double GetDateWheelAngle(int aDay)
		{
			// Day 1 gives 0. Day 5 gives 4 × -11.613 ≈ -46.45, and day 31 gives ≈ -348.39. The
			// input is not range-checked, so day 0 would give +11.613.
			return DayWheelAngles.FIRST_ANGLE + DayWheelAngles.SCALE_ANGLE * (aDay - 1);
		}

		/// <summary>
		/// 曜日から機能針の角度を得る
		/// </summary>
		/// <returns>機能針角度</returns>
		internal override double GetCalendarAngle(DayOfWeek aDayOfWeek)
		{
			// All seven DayOfWeek values are in the table. A value outside the enum throws
			// KeyNotFoundException. The gaps between days are uneven (11 to 19 degrees: 237, 248,
			// 261, 275, 294, 309, 326), so they are listed rather than computed.
			return mWeekAngles[aDayOfWeek];
		}


		/// <summary>
		/// CASIOメニューの時計針切り替え
		/// </summary>
		internal override void ChangeCasioMenuMode(WatchMode aWatchMode)
		{
			// Only a view built in CasioMenu mode has the CasioMenu sub-mode hand maps. Any other
			// view ignores the call.
			if (mCurrentWatchMode != WatchMode.CasioMenu)
			{
				return;
			}

			// Logs the requested sub-mode with an empty tag before anything changes.
			Log.Debug("", "WatchViewQXR550.ChangeCasioMenuMode({0})", aWatchMode);

			// Later Update and AdjustWeek calls use this sub-mode to pick which hand map they
			// rotate.
			mCurrentWatchDisplayMode = aWatchMode;

			// 新しいチラツキ防止手法
			ChangePartsVisibleProperty(aWatchMode);

			// 針画像のインデックス初期化
			mWatchModeFrom = WatchMode.Default;
			// Resets both ends of the image-switch state to Default, so the next transition starts
			// without a stale source or target mode.
			mWatchModeTo = WatchMode.Default;
			// The null-conditional avoids a NullReferenceException when no source image list
			// exists yet. The field is then nulled so the cleared list is not reused.
			mImageFrom?.Clear();
			mImageFrom = null;
			// Same reset for the target image list.
			mImageTo?.Clear();
			mImageTo = null;

			// Runs last, after visibility and transition state have been switched to the new
			// sub-mode.
			InitDigitArrayIndex(aWatchMode);
		}

		/// <summary>
		/// 時刻合わせの時計針切り替え
		/// </summary>
		internal override void ChangeAdjustHandMode(WatchMode aWatchMode)
		{
			// Only a view built in AdjustHand mode has the six adjustment hand maps, so any other
			// view returns at once.
			if (mCurrentWatchMode != WatchMode.AdjustHand)
			{
				return;
			}

			// Logs the requested sub-mode before the hand map is read.
			Log.Debug("", "WatchViewQXR550.ChangeAdjustHandMode({0})", aWatchMode);

			// Stored first, because the map lookup and the visibility change below both use it.
			mCurrentWatchDisplayMode = aWatchMode;

			// Fetches the hand map of the new sub-mode; every hand in it is turned to a fixed
			// reference position instead of the live time.
			var lHandMap = GetHandMap(mCurrentWatchDisplayMode);

			// 通常の角度
			var lHomeHandAngles = new HandAngles(HandAngles.HWType.HomeTime);
			// HandAngles built from HWType alone, not from a DateTime, give the fixed reference
			// angles for the home and world hand groups.
			var lWorldHandAngles = new HandAngles(HandAngles.HWType.WorldTime);

			// Each sub-mode leaves one group where it is and resets the rest. The group left alone
			// differs per case.
			switch (mCurrentWatchDisplayMode)
			{
				// Hand1_2_6 resets home hands, function hand and date wheel, but leaves the
				// world-time hands untouched.
				case WatchMode.AdjustHand_Execute_Hand1_2_6:
					AdJustHandsHomeTime(lHandMap, lHomeHandAngles);
					// Sunday maps to 237 degrees in mWeekAngles.
					ChangeImageAngle(lHandMap, HandType.Function, GetCalendarAngle(DayOfWeek.Sunday));
					// Day 5 gives 4 × -11.613 ≈ -46.45 degrees.
					ChangeImageAngle(lHandMap, HandType.Date, GetDateWheelAngle(5));
					break;
				// Hand8 resets home and world hands and the date wheel, but leaves the function
				// hand untouched.
				case WatchMode.AdjustHand_Execute_Hand8:
					AdJustHandsHomeTime(lHandMap, lHomeHandAngles);
					AdJustHandsWorldTime(lHandMap, lWorldHandAngles);
					ChangeImageAngle(lHandMap, HandType.Date, GetDateWheelAngle(5));
					break;
				// Hand9 resets home and world hands and the function hand, but leaves the date
				// wheel untouched.
				case WatchMode.AdjustHand_Execute_Hand9:
					AdJustHandsHomeTime(lHandMap, lHomeHandAngles);
					AdJustHandsWorldTime(lHandMap, lWorldHandAngles);
					ChangeImageAngle(lHandMap, HandType.Function, GetCalendarAngle(DayOfWeek.Sunday));
					break;
				// Select, Hand3_4_5, Hand7 and any other sub-mode reset every group: home, world,
				// function hand at 237 and date wheel at ≈ -46.45.
				default:
					AdJustHandsHomeTime(lHandMap, lHomeHandAngles);
					AdJustHandsWorldTime(lHandMap, lWorldHandAngles);
					ChangeImageAngle(lHandMap, HandType.Function, GetCalendarAngle(DayOfWeek.Sunday));
					ChangeImageAngle(lHandMap, HandType.Date, GetDateWheelAngle(5));
					break;
			}

			// Changes which sub-mode's images are visible only after their angles are set, and
			// leaves part opacities as they are.
			ChangePartsVisiblePropertyWOOpacity(mCurrentWatchDisplayMode);

			// Resets the digit index for the new sub-mode last, the same as in
			// ChangeCasioMenuMode.
			InitDigitArrayIndex(aWatchMode);
		}

		/// <summary>
		/// ガイドカテゴリーの時計針切り替え
		/// </summary>
		internal override void ChangeGuideCategory(WatchMode aWatchMode)
		{
			// Only a view built in GuideCategory mode reacts to this call.
			if (mCurrentWatchMode != WatchMode.GuideCategory)
			{
				return;
			}

			// Logs the requested guide sub-mode.
			Log.Debug("", "WatchViewQXR550.ChangeGuideCategory({0})", aWatchMode);

			// Unlike the other Change methods, no hands are turned and no transition state is
			// reset here.
			mCurrentWatchDisplayMode = aWatchMode;

			// Only the visibility of the parts changes.
			ChangePartsVisibleProperty(mCurrentWatchDisplayMode);
		}


		/// <summary>
		/// 針の初期化
		/// </summary>
		/// <param name="aWatchMode">針を初期化する時計のモード</param>
		protected override void InitWatch(WatchMode aWatchMode)
		{
			// Only records the display mode. No parts or hand map are created, so GetHandMap finds
			// nothing for this mode and Update moves no hands.
			mCurrentWatchDisplayMode = aWatchMode;
		}

		/// <summary>
		/// CASIOメニューの針の初期化
		/// </summary>
		protected override void InitWatch_forCasioMenu()
		{
			// ディジット：月
			var lHand_DateWheel = CreateParts(WatchMode.CasioMenu, mFace_DateWheel);

			// ディジット：星型枠（通常時のみ）
			CreatePartsFromList(WatchMode.CasioMenu, mFace_MojibanLayer);

			// ディジット：時
			CreateParts(WatchMode.CasioMenu, mFace_TokijiLayer);

			// ベース画像：24h窓
			CreateParts(WatchMode.CasioMenu, mFace_24hBaseLayer);
			// ベース画像：世界時刻窓
			CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_WTBaseLayer);
			// The world-time window base is built once per menu sub-mode: GuideTop, StopWatchTop,
			// WorldTimeTop and UtilityTop. The WorldTimeTop copy can then use the blue entry while
			// the others use the Default one.
			CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_WTBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_WTBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_WTBaseLayer);
			// ベース画像：機能[SELECT]
			CreateParts(WatchMode.CasioMenu, mFace_FuncBaseLayer);

			// ホーム24時針（タイムライン）
			var lHand_Hour24H = CreateParts(WatchMode.CasioMenu, mHand_HomeTimeHour24);

			// 機能針（MODE）
			var lHand_Func = CreateParts(WatchMode.CasioMenu, mHand_Function);

			// 世界時刻 AP
			var lHand_WorldTime_AP_H = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_WorldTimeAP);
			// Each menu sub-mode gets its own world 24-hour hand image. Only WorldTimeTop has a
			// non-Default (blue) entry in mHand_WorldTimeAP.
			var lHand_WorldTime_AP_S = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_WorldTimeAP);
			var lHand_WorldTime_AP_W = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_WorldTimeAP);
			var lHand_WorldTime_AP_U = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_WorldTimeAP);

			// 世界時刻 時
			var lHand_WorldTime_H_H = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_WorldTimeHour12);
			// Four world hour hands, one per menu sub-mode; blue for WorldTimeTop.
			var lHand_WorldTime_H_S = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_WorldTimeHour12);
			var lHand_WorldTime_H_W = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_WorldTimeHour12);
			var lHand_WorldTime_H_U = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_WorldTimeHour12);

			// 世界時刻 分
			var lHand_WorldTime_M_H = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_WorldTimeMinute);
			// Four world minute hands, one per menu sub-mode; blue for WorldTimeTop.
			var lHand_WorldTime_M_S = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_WorldTimeMinute);
			var lHand_WorldTime_M_W = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_WorldTimeMinute);
			var lHand_WorldTime_M_U = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_WorldTimeMinute);

			// ホーム時刻 時
			var lHand_Hour12_H = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeHour12);
			// Four home hour hands. InitWatchParts registers white entries for GuideTop,
			// StopWatchTop and WorldTimeTop, and UtilityTop has only the Default entry in the
			// dictionary.
			var lHand_Hour12_S = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeHour12);
			var lHand_Hour12_W = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeHour12);
			var lHand_Hour12_U = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeHour12);

			// ホーム時刻 分
			var lHand_Minute_H = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeMinute);
			// Four home minute hands with the same white and Default split as the hour hands.
			var lHand_Minute_S = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeMinute);
			var lHand_Minute_W = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeMinute);
			var lHand_Minute_U = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeMinute);

			// ホーム時刻 秒
			var lHand_Second_H = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeSecond);
			// Four home second hands with the same white and Default split.
			var lHand_Second_S = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeSecond);
			var lHand_Second_W = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeSecond);
			var lHand_Second_U = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeSecond);


			// The date wheel, function hand and 24-hour hand were created once, so all four maps
			// hold the same images for them. Rotating one of these in any sub-mode also moves it
			// in the other three.
			var lHandMap_Guide = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_H },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_H },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_H },
				{ HandType.Function,			lHand_Func },
				{ HandType.HomeTimeHour24,		lHand_Hour24H },
				{ HandType.HomeTimeHour12,		lHand_Hour12_H },
				{ HandType.HomeTimeMinute,		lHand_Minute_H },
				{ HandType.HomeTimeSecond,		lHand_Second_H }
			};
			// Dictionary.Add throws on a duplicate key. The constructor calls this routine once
			// per instance, so each sub-mode key is added once.
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_GuideTop, lHandMap_Guide);

			var lHandMap_StopWatch = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_S },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_S },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_S },
				{ HandType.Function,			lHand_Func },
				{ HandType.HomeTimeHour24,		lHand_Hour24H },
				{ HandType.HomeTimeHour12,		lHand_Hour12_S },
				{ HandType.HomeTimeMinute,		lHand_Minute_S },
				{ HandType.HomeTimeSecond,		lHand_Second_S }
			};
			// Map for StopWatchTop, pairing the shared images with the _S copies.
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_StopWatchTop, lHandMap_StopWatch);

			var lHandMap_WorldTime = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_W },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_W },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_W },
				{ HandType.Function,			lHand_Func },
				{ HandType.HomeTimeHour24,		lHand_Hour24H },
				{ HandType.HomeTimeHour12,		lHand_Hour12_W },
				{ HandType.HomeTimeMinute,		lHand_Minute_W },
				{ HandType.HomeTimeSecond,		lHand_Second_W }
			};
			// Map for WorldTimeTop, pairing the shared images with the blue-capable _W copies.
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_WorldTimeTop, lHandMap_WorldTime);

			var lHandMap_Utility = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_U },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_U },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_U },
				{ HandType.Function,			lHand_Func },
				{ HandType.HomeTimeHour24,		lHand_Hour24H },
				{ HandType.HomeTimeHour12,		lHand_Hour12_U },
				{ HandType.HomeTimeMinute,		lHand_Minute_U },
				{ HandType.HomeTimeSecond,		lHand_Second_U }
			};
			// Map for UtilityTop, pairing the shared images with the _U copies.
			mModeChangeHandSetMap.Add(WatchMode.CasioMenu_UtilityTop, lHandMap_Utility);
		}

		/// <summary>
		/// 時刻合せの針の初期化
		/// </summary>
		protected override void InitWatch_forAdjustHand()
		{
			// ディジット：月
			var lHand_DateWheel_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_DateWheel);
			// Unlike the menu, every AdjustHand sub-mode gets its own copy of every part,
			// including the date wheel. Each copy takes its White or Half variant from
			// mFace_DateWheel, and no image is shared between sub-maps.
			var lHand_DateWheel_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_DateWheel);
			var lHand_DateWheel_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_DateWheel);
			var lHand_DateWheel_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_DateWheel);
			var lHand_DateWheel_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_DateWheel);
			var lHand_DateWheel_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_DateWheel);

			// ディジット：星型枠（通常時のみ）
			CreatePartsFromList(WatchMode.AdjustHand, mFace_MojibanLayer);

			// ディジット：時
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_TokijiLayer);
			// Hour markers, one per sub-mode: white in Hand7, the second white layer in Hand3_4_5
			// and dimmed elsewhere.
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_TokijiLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_TokijiLayer);


			// ベース画像：24h窓
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_24hBaseLayer);
			// 24-hour window base, one per sub-mode: white only in Hand3_4_5.
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_24hBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_24hBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_24hBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_24hBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_24hBaseLayer);
			// ベース画像：世界時刻窓
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_WTBaseLayer);
			// World-time window base, one per sub-mode: white only in Hand1_2_6.
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_WTBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_WTBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_WTBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_WTBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_WTBaseLayer);
			// ベース画像：機能[SELECT]
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_FuncBaseLayer);
			// Function window base, one per sub-mode: white only in Hand8.
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_FuncBaseLayer);
			CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_FuncBaseLayer);


			// ホーム24時針（タイムライン）
			var lHand_Hour24H_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour24);
			// 24-hour hands per sub-mode; the variable names follow the sub-mode suffixes used in
			// the maps below.
			var lHand_Hour24H_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeHour24);
			var lHand_Hour24H_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeHour24);
			var lHand_Hour24H_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeHour24);
			var lHand_Hour24H_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeHour24);
			var lHand_Hour24H_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeHour24);

			// 機能針（MODE）
			var lHand_Func_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_Function);
			// Function hands per sub-mode: white in Select and Hand8.
			var lHand_Func_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_Function);
			var lHand_Func_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_Function);
			var lHand_Func_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_Function);
			var lHand_Func_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_Function);
			var lHand_Func_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_Function);

			// 世界時刻 AP
			var lHand_WorldTime_AP_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_WorldTimeAP);
			// World 24-hour hands per sub-mode: white in Select and Hand1_2_6.
			var lHand_WorldTime_AP_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_WorldTimeAP);
			var lHand_WorldTime_AP_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_WorldTimeAP);
			var lHand_WorldTime_AP_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_WorldTimeAP);
			var lHand_WorldTime_AP_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_WorldTimeAP);
			var lHand_WorldTime_AP_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_WorldTimeAP);

			// 世界時刻 時
			var lHand_WorldTime_H_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_WorldTimeHour12);
			// World hour hands per sub-mode, with the same white and dimmed split as the world
			// 24-hour hands.
			var lHand_WorldTime_H_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_WorldTimeHour12);
			var lHand_WorldTime_H_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_WorldTimeHour12);
			var lHand_WorldTime_H_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_WorldTimeHour12);
			var lHand_WorldTime_H_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_WorldTimeHour12);
			var lHand_WorldTime_H_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_WorldTimeHour12);

			// 世界時刻 分
			var lHand_WorldTime_M_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_WorldTimeMinute);
			// World minute hands per sub-mode, with the same split as the other world hands.
			var lHand_WorldTime_M_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_WorldTimeMinute);
			var lHand_WorldTime_M_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_WorldTimeMinute);
			var lHand_WorldTime_M_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_WorldTimeMinute);
			var lHand_WorldTime_M_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_WorldTimeMinute);
			var lHand_WorldTime_M_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_WorldTimeMinute);

			// ホーム時刻 時
			var lHand_Hour12_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour12);
			// Home hour hands per sub-mode: white in Select and Hand3_4_5.
			var lHand_Hour12_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeHour12);
			var lHand_Hour12_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeHour12);
			var lHand_Hour12_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeHour12);
			var lHand_Hour12_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeHour12);
			var lHand_Hour12_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeHour12);

			// ホーム時刻 分
			var lHand_Minute_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeMinute);
			// Home minute hands per sub-mode: white in Select and Hand3_4_5.
			var lHand_Minute_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeMinute);
			var lHand_Minute_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeMinute);
			var lHand_Minute_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeMinute);
			var lHand_Minute_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeMinute);
			var lHand_Minute_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeMinute);

			// ホーム時刻 秒
			var lHand_Second_Select = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeSecond);
			// Home second hands per sub-mode: white in Select and Hand7.
			var lHand_Second_Target = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeSecond);
			var lHand_Second_2P = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeSecond);
			var lHand_Second_W = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeSecond);
			var lHand_Second_Func_Am = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeSecond);
			var lHand_Second_Func = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeSecond);


			// Each of the six maps lists the same nine HandType keys with that sub-mode's own
			// images. ChangeAdjustHandMode can then turn one sub-mode's hands without moving the
			// others.
			var lHandMap_AdjustHand_Select = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel_Select },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_Select },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_Select },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_Select },
				{ HandType.Function,			lHand_Func_Select },
				{ HandType.HomeTimeHour24,		lHand_Hour24H_Select },
				{ HandType.HomeTimeHour12,		lHand_Hour12_Select },
				{ HandType.HomeTimeMinute,		lHand_Minute_Select },
				{ HandType.HomeTimeSecond,		lHand_Second_Select }
			};
			// One Add per sub-mode key; a second call of this routine on the same instance would
			// throw on the duplicate key.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Select, lHandMap_AdjustHand_Select);

			var lHandMap_AdjustHand_Execute_Hand1_2_6 = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel_Target },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_Target },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_Target },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_Target },
				{ HandType.Function,			lHand_Func_Target },
				{ HandType.HomeTimeHour24,		lHand_Hour24H_Target },
				{ HandType.HomeTimeHour12,		lHand_Hour12_Target },
				{ HandType.HomeTimeMinute,		lHand_Minute_Target },
				{ HandType.HomeTimeSecond,		lHand_Second_Target }
			};
			// Map for Hand1_2_6, where the world hands are highlighted.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, lHandMap_AdjustHand_Execute_Hand1_2_6);

			var lHandMap_AdjustHand_Execute_Hand3_4_5 = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel_2P },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_2P },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_2P },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_2P },
				{ HandType.Function,			lHand_Func_2P },
				{ HandType.HomeTimeHour24,		lHand_Hour24H_2P },
				{ HandType.HomeTimeHour12,		lHand_Hour12_2P },
				{ HandType.HomeTimeMinute,		lHand_Minute_2P },
				{ HandType.HomeTimeSecond,		lHand_Second_2P }
			};
			// Map for Hand3_4_5, where the home hour and minute hands and the 24-hour hand are
			// highlighted.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, lHandMap_AdjustHand_Execute_Hand3_4_5);

			var lHandMap_AdjustHand_Execute_Hand7 = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel_W },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_W },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_W },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_W },
				{ HandType.Function,			lHand_Func_W },
				{ HandType.HomeTimeHour24,		lHand_Hour24H_W },
				{ HandType.HomeTimeHour12,		lHand_Hour12_W },
				{ HandType.HomeTimeMinute,		lHand_Minute_W },
				{ HandType.HomeTimeSecond,		lHand_Second_W }
			};
			// Map for Hand7, where the home second hand and the first white marker layer are
			// highlighted.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand7, lHandMap_AdjustHand_Execute_Hand7);

			var lHandMap_AdjustHand_Execute_Hand8 = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel_Func_Am },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_Func_Am },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_Func_Am },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_Func_Am },
				{ HandType.Function,			lHand_Func_Func_Am },
				{ HandType.HomeTimeHour24,		lHand_Hour24H_Func_Am },
				{ HandType.HomeTimeHour12,		lHand_Hour12_Func_Am },
				{ HandType.HomeTimeMinute,		lHand_Minute_Func_Am },
				{ HandType.HomeTimeSecond,		lHand_Second_Func_Am }
			};
			// Map for Hand8, where the function hand and its window are highlighted.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand8, lHandMap_AdjustHand_Execute_Hand8);

			var lHandMap_AdjustHand_Execute_Hand9 = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel_Func },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP_Func },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H_Func },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M_Func },
				{ HandType.Function,			lHand_Func_Func },
				{ HandType.HomeTimeHour24,		lHand_Hour24H_Func },
				{ HandType.HomeTimeHour12,		lHand_Hour12_Func },
				{ HandType.HomeTimeMinute,		lHand_Minute_Func },
				{ HandType.HomeTimeSecond,		lHand_Second_Func }
			};
			// Map for Hand9, where the date wheel is highlighted.
			mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand9, lHandMap_AdjustHand_Execute_Hand9);
		}

		/// <summary>
		/// ガイドカテゴリーの針の初期化
		/// </summary>
		protected override void InitWatch_forGuideCategory()
		{
		}

		/// <summary>
		/// Bluetooth待受時の針の初期化
		/// </summary>
		protected override void InitWatch_forBluetoothOn()
		{
			// Set before the parts are built, so the first Update turns the BtOnGuidance map
			// registered at the end of this routine.
			mCurrentWatchDisplayMode = WatchMode.BtOnGuidance;

			// ディジット：月
			var lHand_DateWheel = CreateParts(WatchMode.BtOnGuidance, mFace_DateWheel);

			// ディジット：星型枠（通常時のみ）
			CreatePartsFromList(WatchMode.BtOnGuidance, mFace_MojibanLayer);

			// ディジット：時
			CreateParts(WatchMode.BtOnGuidance, mFace_TokijiLayer);

			// ベース画像：24h窓
			CreateParts(WatchMode.BtOnGuidance, mFace_24hBaseLayer);
			// ベース画像：世界時刻窓
			CreateParts(WatchMode.BtOnGuidance, mFace_WTBaseLayer);
			// ベース画像：機能[SELECT]
			CreateParts(WatchMode.BtOnGuidance, mFace_FuncBaseLayer);

			// ホーム24時針（タイムライン）
			var lHand_Hour24H = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour24);

			// 機能針（MODE）
			var lHand_Func = CreateParts(WatchMode.BtOnGuidance, mHand_Function);

			// 世界時刻 AP
			var lHand_WorldTime_AP = CreateParts(WatchMode.BtOnGuidance, mHand_WorldTimeAP);

			// 世界時刻 時
			var lHand_WorldTime_H = CreateParts(WatchMode.BtOnGuidance, mHand_WorldTimeHour12);

			// 世界時刻 分
			var lHand_WorldTime_M = CreateParts(WatchMode.BtOnGuidance, mHand_WorldTimeMinute);

			// ホーム時刻 時
			var lHand_Hour12 = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour12);

			// ホーム時刻 分
			var lHand_Minute = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeMinute);

			// ホーム時刻 秒
			var lHand_Second = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeSecond);


			// A single map for the one Bluetooth sub-mode. Each part exists once, with white home
			// hands from InitWatchParts and Default images for everything else.
			var lHandMap_Guide = new Dictionary<HandType, CasioImage>
			{
				{ HandType.Date,				lHand_DateWheel },
				{ HandType.WorldTimeAP,			lHand_WorldTime_AP },
				{ HandType.WorldTimeHour12,	lHand_WorldTime_H },
				{ HandType.WorldTimeMinute,	lHand_WorldTime_M },
				{ HandType.Function,			lHand_Func },
				{ HandType.HomeTimeHour24,		lHand_Hour24H },
				{ HandType.HomeTimeHour12,		lHand_Hour12 },
				{ HandType.HomeTimeMinute,		lHand_Minute },
				{ HandType.HomeTimeSecond,		lHand_Second }
			};
			// Keyed by BtOnGuidance, matching the display mode set at the top of this routine.
			mModeChangeHandSetMap.Add(WatchMode.BtOnGuidance, lHandMap_Guide);
		}

		#region 時刻合わせのパーツ
		/// <summary>
		/// ホーム都市の時計針（時/分/秒）の調整
		/// </summary>
		/// <param name="aWatchMode">合わせる時計のモード</param>
		/// <param name="aDateTime">ホーム都市の現在時刻</param>
		private void AdJustHandsHomeTime(WatchMode aWatchMode, DateTime aDateTime)
		{
			// Returns without change when the display mode has no hand map, as with the guide
			// modes.
			var lHandMap = GetHandMap(aWatchMode);
			if (lHandMap == null)
			{
				return;
			}

			// HandAngles computed from the DateTime supply the 24-hour, 12-hour, minute and second
			// angles in one object.
			AdJustHandsHomeTime(lHandMap, new HandAngles(aDateTime));

			// 日車を同期する
			var lAngle_Date = GetDateWheelAngle(aDateTime.Day);
			// The date wheel follows the home date. For example, day 15 gives 14 × -11.613 ≈
			// -162.58 degrees.
			ChangeImageAngle(lHandMap, HandType.Date, lAngle_Date);

			// 機能針の角度調整（曜日表示）
			var lAngle_Week = GetCalendarAngle(aDateTime.DayOfWeek);
			// The function hand shows the home weekday. For example, a Wednesday turns it to 275
			// degrees.
			ChangeImageAngle(lHandMap, HandType.Function, lAngle_Week);
		}

		/// <summary>
		/// ホーム都市の針の角度調整
		/// </summary>
		/// <param name="aHandSet">時刻合わせをする針セット</param>
		/// <param name="aAngles">合わせる時刻計算済み各針の角度</param>
		private void AdJustHandsHomeTime(Dictionary<HandType, CasioImage> aHandSet, HandAngles aAngles)
		{
			// ホーム都市針の時刻を合わせる（時/分/秒/AP時）
			ChangeImageAngle(aHandSet, HandType.HomeTimeHour24, aAngles.Hour24Angle);
			// Sets the 24-hour hand and the three main home hands from one HandAngles, so they
			// always show the same instant.
			ChangeImageAngle(aHandSet, HandType.HomeTimeHour12, aAngles.Hour12Angle);
			// Minute angle from the same HandAngles as the hour angles above.
			ChangeImageAngle(aHandSet, HandType.HomeTimeMinute, aAngles.MinuteAngle);
			// The second hand is turned on each call. The home hand group is the only one with a
			// seconds hand.
			ChangeImageAngle(aHandSet, HandType.HomeTimeSecond, aAngles.SecondAngle);
		}

		/// <summary>
		/// ワールド都市の時計針（時/分/秒）の調整
		/// </summary>
		/// <param name="aWatchMode">合わせる時計のモード</param>
		/// <param name="aDateTime">ワールド都市の現在時刻</param>
		private void AdJustHandsWorldTime(WatchMode aWatchMode, DateTime aDateTime)
		{
			// Same null check as the home pass: no map for the mode means no world hands move.
			var lHandSet = GetHandMap(aWatchMode);
			if (lHandSet == null)
			{
				return;
			}

			// The world pass builds its own HandAngles from the world time; no date or weekday is
			// applied from it.
			AdJustHandsWorldTime(lHandSet, new HandAngles(aDateTime));
		}

		/// <summary>
		/// ワールド都市の針の角度調整
		/// </summary>
		/// <param name="aHandSet">時刻合わせをする針セット</param>
		/// <param name="aAngles">合わせる時刻計算済み各針の角度</param>
		private void AdJustHandsWorldTime(Dictionary<HandType, CasioImage> aHandSet, HandAngles aAngles)
		{
			// ワールド都市針の時刻を合わせる（24h/12h/分）
			ChangeImageAngle(aHandSet, HandType.WorldTimeAP, aAngles.Hour24Angle);
			// The world 24-hour hand uses Hour24Angle, the same property as the home 24-hour hand,
			// so it turns once per day.
			ChangeImageAngle(aHandSet, HandType.WorldTimeHour12, aAngles.Hour12Angle);
			// The world group has no seconds hand, so SecondAngle is not used here.
			ChangeImageAngle(aHandSet, HandType.WorldTimeMinute, aAngles.MinuteAngle);
		}
		#endregion


		/// <summary>
		/// ウォッチパーツの初期化
		/// </summary>
		protected override void InitWatchParts(WatchMode aWatchMode)
		{
			// Adds entries only for CasioMenu, BtOnGuidance and AdjustHand. Every other mode
			// leaves each dictionary with just its Default entry.
			switch (aWatchMode)
			{
				case WatchMode.CasioMenu:
					// ワールドタイム
					mFace_WTBaseLayer.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Face_WTBase_Blue);
					// Only CasioMenu_WorldTimeTop gets blue world-time parts; the other menu
					// sub-modes keep the Default world images.
					mHand_WorldTimeAP.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_WorldTimeAP_Blue);
					mHand_WorldTimeHour12.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_WorldTimeHour12_Blue);
					mHand_WorldTimeMinute.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_WorldTimeMinute_Blue);

					// ガイド、ストップウォッチ、ワールドタイム
					mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeHour12_White);
					// The home hour hand is white in three menu sub-modes; UtilityTop gets no
					// entry here.
					mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeMinute_White);
					// Home minute hand, white for the same three menu sub-modes.
					mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeSecond.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeSecond_White);
					// Home second hand, white for the same three menu sub-modes.
					mHand_HomeTimeSecond.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeSecond_White);
					mHand_HomeTimeSecond.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeSecond_White);
					break;
				//------------------------------------------------------------
				// BT待受画面
				//------------------------------------------------------------
				case WatchMode.BtOnGuidance:
					// In the Bluetooth screen only the three main home hands turn white; every
					// other part uses its Default image.
					mHand_HomeTimeHour12.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeMinute.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeSecond.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeSecond_White);
					break;
				//------------------------------------------------------------
				// 時刻合わせ
				//------------------------------------------------------------
				case WatchMode.AdjustHand:
					// ディジット：月
					mFace_DateWheel.Add(WatchMode.AdjustHand_Select, mParts_Face_DateWheel_White);
					mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_DateWheel_Half);
					mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_DateWheel_Half);
					mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_DateWheel_Half);
					mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_DateWheel_Half);
					// The date wheel is white in Select and Hand9 and dimmed in the four other
					// sub-modes.
					mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_DateWheel_White);

					// ディジット：星型枠（通常時のみ）
					mFace_MojibanLayer.Add(WatchMode.AdjustHand,
						new List<WParts>
						{
							mParts_Face_Timepiece_Black,
							mParts_Face_Timepiece_Half
						}
					);

					// ディジット：時
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_Tokiji_Half);
					// Hour markers are dimmed in four sub-modes, white in Hand7 and the second
					// white layer in Hand3_4_5.
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_Tokiji_Half);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_Tokiji_White2);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_Tokiji_White);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_Tokiji_Half);
					mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_Tokiji_Half);

					// ベース画像：24h窓
					mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_HT24Base_Half);
					// The 24-hour window base is white only in Hand3_4_5.
					mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_HT24Base_Half);
					mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_HT24Base_White);
					mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_HT24Base_Half);
					mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_HT24Base_Half);
					mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_HT24Base_Half);
					// ベース画像：世界時刻窓
					mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_WTBase_Half);
					// The world window base is white only in Hand1_2_6.
					mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_WTBase_White);
					mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_WTBase_Half);
					mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_WTBase_Half);
					mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_WTBase_Half);
					mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_WTBase_Half);
					// ベース画像：機能[SELECT]
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_FuncBase_Half);
					// The function window base is white only in Hand8.
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_FuncBase_Half);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_FuncBase_Half);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_FuncBase_Half);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_FuncBase_White);
					mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_FuncBase_Half);


					// ホーム24時針（タイムライン）
					mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour24_White);
					// The 24-hour hand is white in Select and Hand3_4_5, like the home hour and
					// minute hands.
					mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeHour24_Half);
					mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeHour24_White);
					mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeHour24_Half);
					mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeHour24_Half);
					mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeHour24_Half);
					// 機能針（MODE）
					mHand_Function.Add(WatchMode.AdjustHand_Select, mParts_Hand_FuncHand_White);
					// The function hand is white in Select and Hand8.
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_FuncHand_Half);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_FuncHand_Half);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_FuncHand_Half);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_FuncHand_White);
					mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_FuncHand_Half);

					// 世界時刻 AP
					mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Select, mParts_Hand_WorldTimeAP_White);
					// The three world hands are white in Select and Hand1_2_6.
					mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_WorldTimeAP_White);
					mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_WorldTimeAP_Half);
					mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_WorldTimeAP_Half);
					mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_WorldTimeAP_Half);
					mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_WorldTimeAP_Half);
					// 世界時刻 時
					mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_WorldTimeHour12_White);
					// World hour hand, with the same split as the world 24-hour hand.
					mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_WorldTimeHour12_White);
					mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_WorldTimeHour12_Half);
					mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_WorldTimeHour12_Half);
					mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_WorldTimeHour12_Half);
					mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_WorldTimeHour12_Half);
					// 世界時刻 分
					mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_WorldTimeMinute_White);
					// World minute hand, with the same split.
					mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_WorldTimeMinute_White);
					mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_WorldTimeMinute_Half);
					mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_WorldTimeMinute_Half);
					mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_WorldTimeMinute_Half);
					mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_WorldTimeMinute_Half);

					// ホーム時刻 時
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour12_White);
					// Home hour hand, white in Select and Hand3_4_5.
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeHour12_Half);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeHour12_White);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeHour12_Half);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeHour12_Half);
					mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeHour12_Half);
					// ホーム時刻 分
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeMinute_White);
					// Home minute hand, with the same split as the home hour hand.
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeMinute_Half);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeMinute_White);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeMinute_Half);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeMinute_Half);
					mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeMinute_Half);
					// ホーム時刻 秒
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeSecond_White);
					// The home second hand is white in Select and Hand7 and dimmed in Hand3_4_5,
					// unlike the hour and minute hands.
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeSecond_Half);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeSecond_Half);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeSecond_White);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeSecond_Half);
					mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeSecond_Half);
					// Select is white for every hand; each Execute sub-mode highlights only its
					// own group.
					break;
			}
		}

		/// <summary>
		/// 時計モデル毎のウォッチパーツリソースの初期化（時計モデルの個数分必要）
		/// </summary>
		protected override void InitWatchModelResources()
		{
			// Maps each PartsId to an image resource name. Each ResId used by the parts above
			// needs an entry here for its image. Dictionary.Add throws on a duplicate key, so each
			// id is registered once.
			mPartsResources.Add(PartsId.L18_w_hand_main_s, "qx_r550_watch_hand_s");
			mPartsResources.Add(PartsId.L18_w_hand_main_s_white, "qx_r550_watch_hand_s_wh");
			mPartsResources.Add(PartsId.L18_w_hand_main_s_blue, "qx_r550_watch_hand_main_s_blue");

			// Main minute hand variants.
			mPartsResources.Add(PartsId.L17_w_hand_main_m, "qx_r550_watch_hand_m");
			mPartsResources.Add(PartsId.L17_w_hand_main_m_white, "qx_r550_watch_hand_m_wh");
			mPartsResources.Add(PartsId.L17_w_hand_main_m_blue, "qx_r550_watch_hand_main_m_blue");

			// Main hour hand variants.
			mPartsResources.Add(PartsId.L16_w_hand_main_h, "qx_r550_watch_hand_h");
			mPartsResources.Add(PartsId.L16_w_hand_main_h_white, "qx_r550_watch_hand_h_wh");
			mPartsResources.Add(PartsId.L16_w_hand_main_h_blue, "qx_r550_watch_hand_main_h_blue");

			// World minute hand variants.
			mPartsResources.Add(PartsId.L14_w_hand_wt_m, "qx_r550_watch_hand_wt_m");
			mPartsResources.Add(PartsId.L14_w_hand_wt_m_white, "qx_r550_watch_hand_wt_m_wh");
			mPartsResources.Add(PartsId.L14_w_hand_wt_m_blue, "qx_r550_watch_hand_wt_m_blue");

			// World hour hand variants.
			mPartsResources.Add(PartsId.L13_w_hand_wt_h, "qx_r550_watch_hand_wt_h");
			mPartsResources.Add(PartsId.L13_w_hand_wt_h_white, "qx_r550_watch_hand_wt_h_wh");
			mPartsResources.Add(PartsId.L13_w_hand_wt_h_blue, "qx_r550_watch_hand_wt_h_blue");

			// World 24-hour hand variants.
			mPartsResources.Add(PartsId.L12_w_hand_ap, "qx_r550_watch_hand_ap");
			mPartsResources.Add(PartsId.L12_w_hand_ap_white, "qx_r550_watch_hand_ap_wh");
			mPartsResources.Add(PartsId.L12_w_hand_ap_blue, "qx_r550_watch_hand_ap_blue");

			// The L11 mode ids are mapped to week-hand images, matching the function hand's use as
			// the weekday pointer in AdJustHandsHomeTime.
			mPartsResources.Add(PartsId.L11_w_hand_mode, "qx_r550_watch_hand_week");
			mPartsResources.Add(PartsId.L11_w_hand_mode_white, "qx_r550_watch_hand_week_wh");
			mPartsResources.Add(PartsId.L11_w_hand_mode_blue, "qx_r550_watch_hand_week_blue");

			// Home 24-hour hand variants.
			mPartsResources.Add(PartsId.L10_w_hand_24, "qx_r550_watch_hand_24");
			mPartsResources.Add(PartsId.L10_w_hand_24_white, "qx_r550_watch_hand_24_wh");
			mPartsResources.Add(PartsId.L10_w_hand_24_blue, "qx_r550_watch_hand_24_blue");

			// Guide images for the L9 ids.
			mPartsResources.Add(PartsId.L9_w_guide_bl_white, "qx_r550_watch_bl_wh");
			mPartsResources.Add(PartsId.L9_w_guide_bl_blue, "qx_r550_watch_bl_blue");
			mPartsResources.Add(PartsId.L9_w_guide_r_white, "qx_r550_watch_r_wh");
			mPartsResources.Add(PartsId.L9_w_guide_r_blue, "qx_r550_watch_r_blue");

			// The L8 mode-window ids are mapped to week-base images, the window under the weekday
			// function hand.
			mPartsResources.Add(PartsId.L8_w_base_mode, "qx_r550_watch_base_week");
			mPartsResources.Add(PartsId.L8_w_base_mode_white, "qx_r550_watch_base_week_wh");

			// World-time window base variants.
			mPartsResources.Add(PartsId.L7_w_base_wt, "qx_r550_watch_base_wt");
			mPartsResources.Add(PartsId.L7_w_base_wt_white, "qx_r550_watch_base_wt_wh");
			mPartsResources.Add(PartsId.L7_w_base_wt_blue, "qx_r550_watch_base_wt_blue");

			// 24-hour window base variants.
			mPartsResources.Add(PartsId.L6_w_base_24, "qx_r550_watch_base_24");
			mPartsResources.Add(PartsId.L6_w_base_24_white, "qx_r550_watch_base_24_wh");

			// Hour-marker layers: the normal layer and the two white layers used in Hand7 and
			// Hand3_4_5.
			mPartsResources.Add(PartsId.L5_w_tokiji, "qx_r550_watch_tokiji");
			mPartsResources.Add(PartsId.L5_w_tokiji_white, "qx_r550_watch_tokiji_wh1");
			mPartsResources.Add(PartsId.L5_w_tokiji_white2, "qx_r550_watch_tokiji_wh2");

			// Star-frame layers: the normal layer and the black layer that stays under it.
			mPartsResources.Add(PartsId.L4_w_mojiban, "qx_r550_watch_mojiban");
			mPartsResources.Add(PartsId.L4_w_mojiban_black, "qx_r550_watch_mojiban_black");


			// Date wheel variants. The half-opacity parts reuse L3_w_datewheel, so they need no id
			// of their own.
			mPartsResources.Add(PartsId.L3_w_datewheel, "qx_r550_watch_datewheel_normal");
			mPartsResources.Add(PartsId.L3_w_datewheel_white, "qx_r550_watch_datewheel_wh");
			mPartsResources.Add(PartsId.L3_w_datewheel_blue, "qx_r550_watch_datewheel_blue");

			// Face base layer used by the CasioMenu, AdjustHand and BtOnGuidance bodies.
			mPartsResources.Add(PartsId.L2_w_base, "qx_r550_watch_base");

			// Backgrounds for the normal body and the guide body.
			mPartsResources.Add(PartsId.L1_w_bg, "qx_r550_watch_bg");
			mPartsResources.Add(PartsId.L1_w_guide_base, "qx_r550_guide_base");

			mPartsResources.Add(PartsId.L0_w_blank, "");
		}


		#region 時計用固定生成クラス
		/// <summary>
		/// QXR550用ウォッチパーツ定義
		/// </summary>
		private class WPartsQXR550 : WParts
		{
			#region プロパティ
			/// <summary>
			/// フラッシュ針かどうか
			/// </summary>
			internal override bool IsFlashHands
			{
				// True for four hand categories, the world and home 12-hour and 24-hour groups.
				// FunctionHand and every window or face category give false.
				get
				{
					// Tests the category set in the base constructor, so the answer is fixed for
					// the life of the part.
					return (
						(mPartsCategory == PartsCate.WorldTime24hHand)
						|| (mPartsCategory == PartsCate.WorldTimeHands)
						|| (mPartsCategory == PartsCate.HomeTime24hHand)
						|| (mPartsCategory == PartsCate.HomeTimeHands)
					);
				}
			}
			#endregion


			/// <summary>
			/// コンストラクタ（パーツ種別ごとのサイズ・位置）
			/// </summary>
			/// <param name="aPartCategory">パーツ種別</param>
			internal WPartsQXR550(PartsCate aPartCategory) : base(aPartCategory)
			{
				// Runs after the base constructor has stored the category. An object initializer
				// on the caller's side runs after this body, so its Width and Height override the
				// values set here.
				switch (mPartsCategory)
				{
					case PartsCate.Face:
					case PartsCate.TokijiLayer:
						// Dial layers get 190, the same as FlashGlassSize, centred with no offset.
						mSize = 190;
						OffsetX = 0;
						OffsetY = 0;
						break;
					case PartsCate.FaceBaseLayer:
						// The face base layer is 180, slightly smaller than the 190 dial layers,
						// and centred.
						mSize = 180;
						OffsetX = 0;
						OffsetY = 0;
						break;
					case PartsCate.WorldTimeWindow:
						// The world-time window is 86 wide and shifted -40.5 along X, the same X
						// offset as the world hands.
						mSize = 86;
						OffsetX = -40.5;
						OffsetY = 0;
						break;
					case PartsCate.WorldTimeHands:
						// World hour and minute hands are 50 and use the -40.5 X offset, so they
						// turn over their window.
						mSize = 50;
						OffsetX = -40.5;
						OffsetY = 0;
						break;
					case PartsCate.HomeTime24hWindow:
					case PartsCate.HomeTime24hHand:
						// The 24-hour window and hand share size 50 and a -40.5 Y offset, so the
						// hand sits on its window.
						mSize = 50;
						OffsetX = 0;
						OffsetY = -40.5;
						break;
					case PartsCate.FunctionWindow:
						// The function window is 80 and shifted 40 along Y.
						mSize = 80;
						OffsetX = 0;
						OffsetY = 40;
						break;
					case PartsCate.FunctionHand:
						// The function hand is 50 and has the same 40 Y offset as its window.
						mSize = 50;
						OffsetX = 0;
						OffsetY = 40;
						break;
					case PartsCate.WorldTime24hHand:
						// The world 24-hour hand is the smallest part, at 24, placed at (-40.5,
						// 29): the world window's X offset with an extra Y shift.
						mSize = 24;
						OffsetX = -40.5;
						OffsetY = 29;
						break;
					case PartsCate.HomeTimeHands:
						// Home hands are 150 and centred, smaller than the 190 dial.
						mSize = 150;
						OffsetX = 0;
						OffsetY = 0;
						break;
					default:
						// Other categories, such as Outer, return before Width and Height are set.
						// The body parts supply those in their object initializers from the MY_
						// constants.
						return;
				}

				// Every sized part is square, with Width and Height both equal to mSize.
				Width = mSize;
				Height = mSize;
			}
		}
		#endregion
	}
}
