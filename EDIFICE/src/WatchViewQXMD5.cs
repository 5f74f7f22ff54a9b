/*
 * Draws and drives an animated watch face for one model: a body image, stacked face layers and
 * hands, each described by a part whose category fixes its size and offset on the face. The
 * constructor first fills per-mode part tables in InitWatchParts for the mode it is built in. It
 * then creates the body and one of the menu, hand-adjust, guide or Bluetooth faces, registering
 * views per display sub-mode and hand maps keyed by HandType. Later calls switch the shown
 * sub-mode, cross-fade between two sub-modes, or turn the hands from home and world times.
 * Date-wheel and weekday angles come from a 31-step division and a fixed table.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using CASIO_Lib;

using CASIO_UI_Kit;

namespace EDIFICE
{
    /// <summary>
    /// Per-instance state is a set of tables keyed by WatchMode that InitWatchParts fills once, for
    /// the mode given to the constructor, while every part description is a static object shared by
    /// all instances. Because the tables are instance fields that hold only a Default entry at the
    /// start, views built in different modes never see each other's entries.
    /// </summary>
    internal class WatchViewQXMD5 : WatchView
    {
        /// <summary>
        /// Size of the whole watch body. The two Outer parts copy these values as their Width and
        /// Height, and BODY_WIDTH and BODY_HEIGHT return them, so the body image and the reported
        /// body size agree at 274 by 480.
        /// </summary>
        internal const double MY_WIDTH = 274;
        internal const double MY_HEIGHT = 480;
        internal override double BODY_WIDTH { get { return MY_WIDTH; } }
        internal override double BODY_HEIGHT { get { return MY_HEIGHT; } }

        /// <summary>
        /// These three overrides return the static lists themselves, not copies, so any change made
        /// to a returned list would be seen by every instance of this view.
        /// </summary>
        protected override List<HandType> HandTypes() { return mHandTypes; }
        protected override List<HandType> FlashHandTypes() { return mFlashHandTypes; }
        protected override List<HandType> HandTypes4Copy() { return mHandTypes4Copy; }
        /// <summary>
        /// 180 is also the side of every Face, FaceBaseLayer, TokijiLayer and HomeTimeHands part,
        /// so the flash glass covers the same square as the full-face layers and the main hands.
        /// </summary>
        protected override double FlashGlassSize() { return 180; }
        /// <summary>
        /// Each layer table maps a display mode to the part drawn for it. At construction it holds
        /// only the Default key; InitWatchParts adds the white, blue or half-opacity variants for
        /// the sub-modes of the build mode, so a lookup for any other sub-mode finds only Default.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mFace_DateWheel = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Face_DateWheel } };
        /// <summary>
        /// The dial layer maps to a list rather than to one part, which is why it is created
        /// through CreatePartsFromList. The black dial comes first in the list, and both entries
        /// get the same 180-square centred box from their categories.
        /// </summary>
        private readonly Dictionary<WatchMode, List<WParts>> mFace_MojibanLayer = new Dictionary<WatchMode, List<WParts>> { { WatchMode.Default, new List<WParts> { mParts_Face_Timepiece_Black, mParts_Face_Timepiece } } };
        private readonly Dictionary<WatchMode, WParts> mFace_TokijiLayer = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Face_Tokiji_Inactive } };
        private readonly Dictionary<WatchMode, WParts> mFace_FuncBaseLayer = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Face_FuncBase } };
        private readonly Dictionary<WatchMode, WParts> mFace_WTBaseLayer = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Face_WTBase } };
        private readonly Dictionary<WatchMode, WParts> mFace_24hBaseLayer = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Face_HT24Base } };
        /// <summary>
        /// Hand tables follow the same shape. The category of each Default part decides which
        /// sub-dial it sits in; for example, the world-time AP part is a WorldTime24hHand and so is
        /// 25 square at offset (-40.5, 29).
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mHand_WorldTimeAP = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_WorldTimeAP } };
        private readonly Dictionary<WatchMode, WParts> mHand_Function = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_FuncHand } };
        private readonly Dictionary<WatchMode, WParts> mHand_WorldTimeHour12 = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_WorldTimeHour12 } };
        private readonly Dictionary<WatchMode, WParts> mHand_WorldTimeMinute = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_WorldTimeMinute } };
        /// <summary>
        /// The home 24-hour hand table gets no entry in the menu or Bluetooth cases of
        /// InitWatchParts, so in those modes it holds only its Default part.
        /// </summary>
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour24 = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_HomeTimeHour24 } };
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour12 = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_HomeTimeHour12 } };
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeMinute = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_HomeTimeMinute } };
        private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeSecond = new Dictionary<WatchMode, WParts> { { WatchMode.Default, mParts_Hand_HomeTimeSecond } };
        /// <summary>
        /// Unlike the other tables, the button table starts empty with no Default key.
        /// InitWatchParts fills it only for GuideCategory and GuideDetail_TimeRecept, each with the
        /// same two-button list.
        /// </summary>
        private readonly Dictionary<WatchMode, List<WParts>> mBody_Buttons = new Dictionary<WatchMode, List<WParts>>();
        /// <summary>
        /// Weekday angles for the function hand, in degrees; the steps between days are not even,
        /// so they are kept as a table rather than computed.
        /// </summary>
        private static readonly Dictionary<DayOfWeek, double> mWeekAngles = new Dictionary<DayOfWeek, double>
        {
            { DayOfWeek.Sunday, 237 },
            { DayOfWeek.Monday, 248 },
            { DayOfWeek.Tuesday, 261 },
            { DayOfWeek.Wednesday, 275 },
            { DayOfWeek.Thursday, 294 },
            { DayOfWeek.Friday, 309 },
            { DayOfWeek.Saturday, 326 },
        };

        /// <summary>
        /// Part whose size and offset on the face come from its category; categories not listed
        /// keep the base defaults.
        /// </summary>
        private class WPartsQXMD5 : WParts
        {
            /// <summary>
            /// Evaluated from the category fixed at construction, so a given part always gives the
            /// same answer. The home 24-hour hand and the world-time AP part count as flash hands
            /// even though they sit in sub-dials.
            /// </summary>
            internal override bool IsFlashHands
            {
                get
                {
                    // Only the four time-hand categories are treated as flash hands; the function
                    // hand and date wheel are not.
                    return mPartsCategory == PartsCate.WorldTime24hHand ||
                        mPartsCategory == PartsCate.WorldTimeHands ||
                        mPartsCategory == PartsCate.HomeTime24hHand ||
                        mPartsCategory == PartsCate.HomeTimeHands;
                }
            }
            /// <summary>
            /// The category sets size and offset here, before any object initializer on a new part
            /// runs, so a value set in an initializer wins. The two Outer parts rely on this to
            /// take the body size. Categories without a case, Outer among them, keep whatever the
            /// base constructor set.
            /// </summary>
            internal WPartsQXMD5(PartsCate aPartCategory) : base(aPartCategory)
            {
                switch (mPartsCategory)
                {
                    // The three full-face categories share one 180-square box at the face centre,
                    // so the dial, the marker layer and the base layer line up exactly.
                    case PartsCate.Face:
                    case PartsCate.FaceBaseLayer:
                    case PartsCate.TokijiLayer:
                        {
                            // Setting mSize first lets Width and Height copy it, so these parts
                            // stay square at 180.
                            mSize = 180;
                            OffsetX = 0;
                            OffsetY = 0;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                    case PartsCate.WorldTimeWindow:
                        {
                            // World-time parts sit 40.5 to the left of centre, the 24-hour window
                            // 40.5 above and the function window 40.5 below.
                            OffsetX = -40.5;
                            OffsetY = 0;
                            // The window sets Width and Height directly and leaves mSize alone, so
                            // unlike the hand cases it can be non-square: here 58 wide by 70 high.
                            Width = 58;
                            Height = 70;
                        }
                        break;
                    // World-time hands use a 50-square box on the same column as the world-time
                    // window, centred at (-40.5, 0), so they lie over the window's centre.
                    case PartsCate.WorldTimeHands:
                        {
                            mSize = 50;
                            OffsetX = -40.5;
                            OffsetY = 0;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                    // The 24-hour window and its hand share one 50-square box at (0, -40.5), so
                    // the hand is drawn right over its window.
                    case PartsCate.HomeTime24hWindow:
                    case PartsCate.HomeTime24hHand:
                        {
                            mSize = 50;
                            OffsetX = 0;
                            OffsetY = -40.5;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                    // The function window is 85 by 65 at (0, 40.5). The function hand below uses a
                    // 50-square box with the same centre, so its box lies inside the window's box
                    // on both axes.
                    case PartsCate.FunctionWindow:
                        {
                            OffsetX = 0;
                            OffsetY = 40.5;
                            Width = 85;
                            Height = 65;
                        }
                        break;
                    case PartsCate.FunctionHand:
                        {
                            mSize = 50;
                            OffsetX = 0;
                            OffsetY = 40.5;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                    case PartsCate.WorldTime24hHand:
                        {
                            // At 25 it is half the size of the 50-square box used by the other
                            // world-time hands.
                            mSize = 25;
                            OffsetX = -40.5;
                            // The world-time 24-hour hand shares the world-time column but sits 29
                            // below it.
                            OffsetY = 29;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                    // The main home hands use the full 180 face centred at the origin, the same
                    // box as the face layers, unlike the sub-dial hands.
                    case PartsCate.HomeTimeHands:
                        {
                            mSize = 180;
                            OffsetX = 0;
                            OffsetY = 0;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                    // Guide buttons use a 260 square, wider than the 180 face but narrower than
                    // the 274 body, centred like the face.
                    case PartsCate.GuideButton:
                        {
                            mSize = 260;
                            OffsetX = 0;
                            OffsetY = 0;
                            Width = mSize;
                            Height = mSize;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Outer has no case in the part constructor, so these two body parts get their size only
        /// from the initializer values.
        /// </summary>
        private static readonly WParts mParts_Body_Bg = new WPartsQXMD5(PartsCate.Outer)
        { ResId = PartsId.L1_w_bg, Width = MY_WIDTH, Height = MY_HEIGHT };
        /// <summary>
        /// The guide body names a different image but fills the same 274 by 480 box as the plain
        /// body.
        /// </summary>
        private static readonly WParts mParts_Body_Guide = new WPartsQXMD5(PartsCate.Outer)
        { ResId = PartsId.L1_w_guide_base, Width = MY_WIDTH, Height = MY_HEIGHT };

        /// <summary>
        /// Used only by the constructor's CreateParts_simple calls, which draw this base layer in
        /// the menu, adjust and Bluetooth modes but not in the guide modes.
        /// </summary>
        private static readonly WParts mParts_Face_BaseLayer = new WPartsQXMD5(PartsCate.FaceBaseLayer)
        { ResId = PartsId.L2_w_base };
        /// <summary>
        /// The plain date wheel is the Default entry of the wheel table, so it is the wheel held
        /// for the menu and Bluetooth faces; the white and half versions are listed for the adjust
        /// steps.
        /// </summary>
        private static readonly WParts mParts_Face_DateWheel = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L3_w_datewheel };
        private static readonly WParts mParts_Face_DateWheel_White = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L3_w_datewheel_white };
        private static readonly WParts mParts_Face_DateWheel_Blue = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L3_w_datewheel_blue };
        /// <summary>
        /// Each _Half part is its own object even though it names the same image as its
        /// full-opacity twin. Because the fade and visibility code tell parts apart by object or
        /// hash code, the pair count as two different parts.
        /// </summary>
        private static readonly WParts mParts_Face_DateWheel_Half = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L3_w_datewheel, Opacity = 0.5 };
        /// <summary>
        /// The black dial uses the FaceBaseLayer category while the normal dial uses Face. Both
        /// categories give the same 180 box, so the two dial images cover exactly the same square.
        /// </summary>
        private static readonly WParts mParts_Face_Timepiece_Black = new WPartsQXMD5(PartsCate.FaceBaseLayer)
        { ResId = PartsId.L4_w_mojiban_black };
        private static readonly WParts mParts_Face_Timepiece = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L4_w_mojiban };
        /// <summary>
        /// The half dial is the second entry of the adjust-mode dial list, paired with the black
        /// dial, which has no opacity set here.
        /// </summary>
        private static readonly WParts mParts_Face_Timepiece_Half = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L4_w_mojiban, Opacity = 0.5 };
        /// <summary>
        /// The marker layer comes in normal, white and half forms. The adjust steps pick white or
        /// half per step; in the menu and Bluetooth modes the table holds only the normal one,
        /// under the Default key.
        /// </summary>
        private static readonly WParts mParts_Face_Tokiji_Inactive = new WPartsQXMD5(PartsCate.TokijiLayer)
        { ResId = PartsId.L5_w_tokiji };
        private static readonly WParts mParts_Face_Tokiji_White = new WPartsQXMD5(PartsCate.TokijiLayer)
        { ResId = PartsId.L5_w_tokiji_white };
        private static readonly WParts mParts_Face_Tokiji_Half = new WPartsQXMD5(PartsCate.TokijiLayer)
        { ResId = PartsId.L5_w_tokiji, Opacity = 0.5 };
        private static readonly WParts mParts_Guide_BT = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L6_w_guide_ble };
        private static readonly WParts mParts_Guide_R = new WPartsQXMD5(PartsCate.Face)
        { ResId = PartsId.L6_w_guide_r };
        private static readonly WParts mParts_Face_FuncBase = new WPartsQXMD5(PartsCate.FunctionWindow)
        { ResId = PartsId.L8_w_base_mode };
        private static readonly WParts mParts_Face_FuncBase_White = new WPartsQXMD5(PartsCate.FunctionWindow)
        { ResId = PartsId.L8_w_base_mode_white };
        private static readonly WParts mParts_Face_FuncBase_Blue = new WPartsQXMD5(PartsCate.FunctionWindow)
        { ResId = PartsId.L8_w_base_mode_blue };
        private static readonly WParts mParts_Face_FuncBase_Half = new WPartsQXMD5(PartsCate.FunctionWindow)
        { ResId = PartsId.L8_w_base_mode, Opacity = 0.5 };
        /// <summary>
        /// World-time window parts carry the 58 by 70 box from their category. The blue one is the
        /// entry for the menu's world-time top screen.
        /// </summary>
        private static readonly WParts mParts_Face_WTBase = new WPartsQXMD5(PartsCate.WorldTimeWindow)
        { ResId = PartsId.L9_w_base_wt };
        private static readonly WParts mParts_Face_WTBase_White = new WPartsQXMD5(PartsCate.WorldTimeWindow)
        { ResId = PartsId.L9_w_base_wt_white };
        private static readonly WParts mParts_Face_WTBase_Blue = new WPartsQXMD5(PartsCate.WorldTimeWindow)
        { ResId = PartsId.L9_w_base_wt_blue };
        private static readonly WParts mParts_Face_WTBase_Half = new WPartsQXMD5(PartsCate.WorldTimeWindow)
        { ResId = PartsId.L9_w_base_wt, Opacity = 0.5 };
        /// <summary>
        /// The 24-hour window comes only in normal, white and half forms; there is no blue variant.
        /// </summary>
        private static readonly WParts mParts_Face_HT24Base = new WPartsQXMD5(PartsCate.HomeTime24hWindow)
        { ResId = PartsId.L10_w_base_24 };
        private static readonly WParts mParts_Face_HT24Base_White = new WPartsQXMD5(PartsCate.HomeTime24hWindow)
        { ResId = PartsId.L10_w_base_24_white };
        private static readonly WParts mParts_Face_HT24Base_Half = new WPartsQXMD5(PartsCate.HomeTime24hWindow)
        { ResId = PartsId.L10_w_base_24, Opacity = 0.5 };
        /// <summary>
        /// The AP parts are 25 square at (-40.5, 29), below the centre of the world-time window
        /// column.
        /// </summary>
        private static readonly WParts mParts_Hand_WorldTimeAP = new WPartsQXMD5(PartsCate.WorldTime24hHand)
        { ResId = PartsId.L11_w_hand_ap };
        private static readonly WParts mParts_Hand_WorldTimeAP_White = new WPartsQXMD5(PartsCate.WorldTime24hHand)
        { ResId = PartsId.L11_w_hand_ap_white };
        private static readonly WParts mParts_Hand_WorldTimeAP_Blue = new WPartsQXMD5(PartsCate.WorldTime24hHand)
        { ResId = PartsId.L11_w_hand_ap_blue };
        private static readonly WParts mParts_Hand_WorldTimeAP_Half = new WPartsQXMD5(PartsCate.WorldTime24hHand)
        { ResId = PartsId.L11_w_hand_ap, Opacity = 0.5 };
        /// <summary>
        /// The half function hand is the one part that ChangePartsVisibleProperty and FadeWatchMode
        /// single out, so its 0.5 opacity holds through mode switches and fades.
        /// </summary>
        private static readonly WParts mParts_Hand_FuncHand = new WPartsQXMD5(PartsCate.FunctionHand)
        { ResId = PartsId.L12_w_hand_mode };
        private static readonly WParts mParts_Hand_FuncHand_White = new WPartsQXMD5(PartsCate.FunctionHand)
        { ResId = PartsId.L12_w_hand_mode_white };
        private static readonly WParts mParts_Hand_FuncHand_Blue = new WPartsQXMD5(PartsCate.FunctionHand)
        { ResId = PartsId.L12_w_hand_mode_blue };
        private static readonly WParts mParts_Hand_FuncHand_Half = new WPartsQXMD5(PartsCate.FunctionHand)
        { ResId = PartsId.L12_w_hand_mode, Opacity = 0.5 };
        /// <summary>
        /// World-time hour and minute parts share the 50 box at (-40.5, 0), so both are centred on
        /// the same point.
        /// </summary>
        private static readonly WParts mParts_Hand_WorldTimeHour12 = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L13_w_hand_wt_h };
        private static readonly WParts mParts_Hand_WorldTimeHour12_White = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L13_w_hand_wt_h_white };
        private static readonly WParts mParts_Hand_WorldTimeHour12_Blue = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L13_w_hand_wt_h_blue };
        private static readonly WParts mParts_Hand_WorldTimeHour12_Half = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L13_w_hand_wt_h, Opacity = 0.5 };
        private static readonly WParts mParts_Hand_WorldTimeMinute = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L14_w_hand_wt_m };
        private static readonly WParts mParts_Hand_WorldTimeMinute_White = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L14_w_hand_wt_m_white };
        private static readonly WParts mParts_Hand_WorldTimeMinute_Blue = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L14_w_hand_wt_m_blue };
        private static readonly WParts mParts_Hand_WorldTimeMinute_Half = new WPartsQXMD5(PartsCate.WorldTimeHands)
        { ResId = PartsId.L14_w_hand_wt_m, Opacity = 0.5 };
        /// <summary>
        /// The home 24-hour hand shares the 50 box at (0, -40.5) with its window.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeHour24 = new WPartsQXMD5(PartsCate.HomeTime24hHand)
        { ResId = PartsId.L15_w_hand_24 };
        private static readonly WParts mParts_Hand_HomeTimeHour24_White = new WPartsQXMD5(PartsCate.HomeTime24hHand)
        { ResId = PartsId.L15_w_hand_24_white };
        private static readonly WParts mParts_Hand_HomeTimeHour24_Blue = new WPartsQXMD5(PartsCate.HomeTime24hHand)
        { ResId = PartsId.L15_w_hand_24_blue };
        private static readonly WParts mParts_Hand_HomeTimeHour24_Half = new WPartsQXMD5(PartsCate.HomeTime24hHand)
        { ResId = PartsId.L15_w_hand_24, Opacity = 0.5 };
        /// <summary>
        /// Home hour, minute and second hands all use the HomeTimeHands category, so all three
        /// share the full 180 face box and its centre.
        /// </summary>
        private static readonly WParts mParts_Hand_HomeTimeHour12 = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L16_w_hand_main_h };
        private static readonly WParts mParts_Hand_HomeTimeHour12_White = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L16_w_hand_main_h_white };
        private static readonly WParts mParts_Hand_HomeTimeHour12_Blue = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L16_w_hand_main_h_blue };
        private static readonly WParts mParts_Hand_HomeTimeHour12_Half = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L16_w_hand_main_h, Opacity = 0.5 };
        private static readonly WParts mParts_Hand_HomeTimeMinute = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L17_w_hand_main_m };
        private static readonly WParts mParts_Hand_HomeTimeMinute_White = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L17_w_hand_main_m_white };
        private static readonly WParts mParts_Hand_HomeTimeMinute_Blue = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L17_w_hand_main_m_blue };
        private static readonly WParts mParts_Hand_HomeTimeMinute_Half = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L17_w_hand_main_m, Opacity = 0.5 };
        private static readonly WParts mParts_Hand_HomeTimeSecond = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L18_w_hand_main_s };
        private static readonly WParts mParts_Hand_HomeTimeSecond_White = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L18_w_hand_main_s_white };
        private static readonly WParts mParts_Hand_HomeTimeSecond_Blue = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L18_w_hand_main_s_blue };
        private static readonly WParts mParts_Hand_HomeTimeSecond_Half = new WPartsQXMD5(PartsCate.HomeTimeHands)
        { ResId = PartsId.L18_w_hand_main_s, Opacity = 0.5 };
        /// <summary>
        /// Both button overlays are GuideButton parts and are drawn over the same 260 box. The
        /// guide tables list Button1 before Button4.
        /// </summary>
        private static readonly WParts mParts_Body_Button4 = new WPartsQXMD5(PartsCate.GuideButton)
        { ResId = PartsId.L19_w_guide_btns4 };
        private static readonly WParts mParts_Body_Button1 = new WPartsQXMD5(PartsCate.GuideButton)
        { ResId = PartsId.L20_w_guide_btns1 };

        /// <summary>
        /// Hand order used by the base class; the flash list leaves out the function hand and
        /// calendar, since those are not flash hands.
        /// </summary>
        private static readonly List<HandType> mHandTypes = new List<HandType> { HandType.SecondHand, HandType.HomeTimeMinute, HandType.HomeTimeHour, HandType.HomeTimeHour24, HandType.WorldTimeMinute, HandType.WorldTimeHour, HandType.WorldTimeAP, HandType.FunctionHand, HandType.Calendar };
        private static readonly List<HandType> mFlashHandTypes = new List<HandType> { HandType.SecondHand, HandType.HomeTimeMinute, HandType.HomeTimeHour, HandType.HomeTimeHour24, HandType.WorldTimeMinute, HandType.WorldTimeHour, HandType.WorldTimeAP };
        /// <summary>
        /// Holds the same nine hand types in the same order as mHandTypes, but as a separate list,
        /// so a change to one list does not reach the other.
        /// </summary>
        private static readonly List<HandType> mHandTypes4Copy = new List<HandType> { HandType.SecondHand, HandType.HomeTimeMinute, HandType.HomeTimeHour, HandType.HomeTimeHour24, HandType.WorldTimeMinute, HandType.WorldTimeHour, HandType.WorldTimeAP, HandType.FunctionHand, HandType.Calendar };

        /// <summary>
        /// Function-hand angles for menu screens, in degrees.
        /// </summary>
        private static class FuncHandAngles
        {
            /// <summary>
            /// The scales are ints turned into double angles in degrees. WT_ANGLE, 118, is where
            /// InitWatch_forCasioMenu parks the shared function hand for the world-time menu
            /// screen.
            /// </summary>
            const int AL_SCALE = 146;
            const int WT_SCALE = 118;
            internal const double AL_ANGLE = AL_SCALE;
            internal const double WT_ANGLE = WT_SCALE;
        }

        private static class DayWheelAngles
        {
            /// <summary>
            /// STEP_COUNT gives one wheel position per day of a 31-day month, and FIRST_SCALE 0
            /// puts day 1 at angle 0.
            /// </summary>
            const double DEGREE_CIRCLE = 360;
            const int STEP_COUNT = 31;
            const int FIRST_SCALE = 0;
            /// <summary>
            /// One step of the 31-position date wheel; the negative sign turns the wheel the
            /// opposite way to the hands as the day rises.
            /// </summary>
            internal const double SCALE_ANGLE = -DEGREE_CIRCLE / STEP_COUNT;
            /// <summary>
            /// Negated so a non-zero first scale would offset every day in the same direction as
            /// SCALE_ANGLE.
            /// </summary>
            internal const double FIRST_ANGLE = -FIRST_SCALE;
        }

        /// <summary>
        /// The constructor fills the part tables for the mode first, then builds the body and
        /// layers; the body is added before the face layers so the layers sit over it.
        /// </summary>
        public WatchViewQXMD5(WatchMode aWatchMode) : base(aWatchMode)
        {
            // Must run before the switch, since every InitWatch_ method reads the tables filled
            // here.
            InitWatchParts(mCurrentWatchMode);

            // Every branch creates mWatchBody before adding it, and all but the guide branches
            // create the face base layer first. Each branch then calls the builder that registers
            // that mode's views and hand maps.
            switch (mCurrentWatchMode)
            {
                // The menu body keeps the body part's own opacity, while the adjust branch below
                // sets a fixed 0.5.
                case WatchMode.CasioMenu:
                    mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = mParts_Body_Bg.Opacity
                    };
                    // The base face layer is created before the body is added, matching the order
                    // used in every face-showing mode.
                    CreateParts_simple(mParts_Face_BaseLayer);
                    AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                    InitWatch_forCasioMenu();
                    break;
                // The body is drawn at 0.5 opacity here, whatever mParts_Body_Bg.Opacity holds.
                case WatchMode.AdjustHand:
                    mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = 0.5
                    };
                    CreateParts_simple(mParts_Face_BaseLayer);
                    AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                    InitWatch_forAdjustHand();
                    break;
                // The guide body uses the other Outer part and no face base layer;
                // InitWatch_forGuideCategory then adds only the two button overlays.
                case WatchMode.GuideCategory:
                    mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Guide)
                    };
                    AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
                    InitWatch_forGuideCategory();
                    break;
                // The Bluetooth branch builds the same body and base layer as the menu branch,
                // then a single fixed face.
                case WatchMode.BtOnGuidance:
                    mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Bg),
                        Opacity = mParts_Body_Bg.Opacity
                    };
                    CreateParts_simple(mParts_Face_BaseLayer);
                    AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                    InitWatch_forBluetoothOn();
                    break;
                // Modes without their own builder draw the guide body plus any button overlays
                // listed for the mode.
                default:
                    // GuideDetail_TimeRecept and every other mode without a named case arrive
                    // here. Of those, only GuideDetail_TimeRecept gets buttons from
                    // InitWatchParts.
                    mWatchBody = new CasioImage
                    {
                        Source = GetImageSource(mParts_Body_Guide)
                    };
                    AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
                    InitWatch(mCurrentWatchMode);
                    break;
            }

            // The flash layer is added last, after all face parts, for every mode.
            AddChildrenRelativeWatchBodyForFlashLayer();
        }

        /// <summary>
        /// Stores both times and moves both hand sets of the mode now shown; the date wheel and
        /// weekday hand follow home time only.
        /// </summary>
        public override void Update(DateTime aHomeTime, DateTime aWorldTime)
        {
            // Both fields are stored before any hand moves, so they hold the latest times even
            // when the shown mode has no hand set and both adjust calls do nothing.
            mHomeCityDateTime = aHomeTime;
            mWorldCityDateTime = aWorldTime;
            // Home time goes first because it also turns the date wheel and function hand.
            AdJustHandsHomeTime(mCurrentWatchDisplayMode, aHomeTime);
            // World time is turned using the same display mode, so both sets of hands come from
            // one screen's map.
            AdJustHandsWorldTime(mCurrentWatchDisplayMode, aWorldTime);
        }

        /// <summary>
        /// Sets the function hand to a raw angle for the mode shown; nothing happens if that mode
        /// has no hand set.
        /// </summary>
        internal override void AdjustWeek(double aValue)
        {
            // Unlike Update, which looks the weekday up in mWeekAngles, this uses aValue as the
            // angle itself, so passing 237 puts the hand where Sunday would be.
            var handSet = GetHandMap(mCurrentWatchDisplayMode);
            if (handSet != null)
            {
                // Only the function hand moves; the date wheel and the other hands keep their
                // angles.
                ChangeImageAngle(handSet, HandType.FunctionHand, aValue);
            }
        }

        /// <summary>
        /// Live updates, with the home date's day of month, and the adjust steps, with a fixed day
        /// 5, both get the wheel angle from here.
        /// </summary>
        internal override double GetDateWheelAngle(int aDay)
        {
            // Each day turns the wheel by -360/31 ≈ -11.613 degrees from day 1, so day 1 gives 0,
            // day 5 gives about -46.45 and day 31 gives about -348.39; the day is not
            // range-checked, so 0 or 32 simply yields +11.613 or -360.
            return DayWheelAngles.FIRST_ANGLE + DayWheelAngles.SCALE_ANGLE * (aDay - 1);
        }

        /// <summary>
        /// The table angles rise from 237 for Sunday to 326 for Saturday, an 89-degree arc with
        /// steps of 11, 13, 14, 19, 15 and 17 degrees.
        /// </summary>
        internal override double GetCalendarAngle(DayOfWeek aDayOfWeek)
        {
            // The table holds all seven weekdays, so this lookup cannot throw for any DayOfWeek
            // value.
            return mWeekAngles[aDayOfWeek];
        }

        internal override void ChangeCasioMenuMode(WatchMode aWatchMode)
        {
            // Only a view built for the menu owns the menu hand sets, so any other view ignores
            // this call.
            if (mCurrentWatchMode != WatchMode.CasioMenu)
                return;

            Log.Debug("", "WatchViewQXMD5.ChangeDordarioMenuMode({0})", aWatchMode);

            // Update and AdjustWeek both pick their hand set from mCurrentWatchDisplayMode, so
            // setting it here makes the next tick move the hands of the newly shown screen.
            mCurrentWatchDisplayMode = aWatchMode;

            // Visibility and opacity are set before the fade state is reset, so the chosen mode
            // shows at once even if no fade follows.
            ChangePartsVisibleProperty(aWatchMode);

            // Resetting the stored pair to Default and nulling both maps forces the next
            // FadeWatchMode call to rebuild them for whatever pair it receives.
            mWatchModeFrom = WatchMode.Default;
            mWatchModeTo = WatchMode.Default;
            // The null-conditional makes the clear a no-op when no fade has run yet and the map is
            // already null.
            mImageFrom?.Clear();
            mImageFrom = null;
            mImageTo?.Clear();
            mImageTo = null;
            InitDigitArrayIndex(aWatchMode);
        }

        /// <summary>
        /// Cross-fades between two display modes as aProgress runs from 0 to 1; the per-mode image
        /// maps are rebuilt only when the pair of modes changes, so repeated calls during one fade
        /// only adjust opacity.
        /// </summary>
        protected override void FadeWatchMode(WatchMode aDisplayModeFrom, WatchMode aDisplayModeTo, double aProgress)
        {
            // A new from/to pair starts a new fade; the same pair on later frames reuses the maps
            // built here.
            if (mWatchModeFrom != aDisplayModeFrom || mWatchModeTo != aDisplayModeTo)
            {
                // After ChangeCasioMenuMode, both stored modes are Default and both maps are null.
                // A call with Default as both source and target therefore skips this rebuild and,
                // with the maps still null, changes nothing.
                mWatchModeFrom = aDisplayModeFrom;
                // A fresh map for each pair drops the views of the previous pair, so those views
                // keep whatever opacity the last frame of that fade gave them.
                mImageFrom = new Dictionary<int, CasioImage>();

                // Default as the source means no previous mode, so the source map stays empty and
                // everything in the target fades in.
                if (aDisplayModeFrom != WatchMode.Default && mModeChangeListMap.TryGetValue(aDisplayModeFrom, out var listFrom))
                {
                    // List order only decides insertion order. The lookups below go by key, so the
                    // order of parts in a mode's list does not change the fade.
                    for (var i = 0; i < listFrom.Count; i++)
                    {
                        var item = listFrom[i];
                        // Parts are keyed by the WParts object's hash code; a part listed twice
                        // for one mode would make Add throw.
                        mImageFrom.Add(item.Part.GetHashCode(), item.View);
                    }
                }

                // The target map is rebuilt in the same pass as the source map, so the two always
                // describe the same pair.
                mWatchModeTo = aDisplayModeTo;
                mImageTo = new Dictionary<int, CasioImage>();

                // If the target mode has no list, mImageTo stays empty and only the fade-out loop
                // below has any effect. It takes every source view to 1 - aProgress, and the half
                // function hand to 0.5 × (1 - aProgress).
                if (mModeChangeListMap.TryGetValue(aDisplayModeTo, out var listTo))
                {
                    for (var i = 0; i < listTo.Count; i++)
                    {
                        var item = listTo[i];
                        var hashcode = item.Part.GetHashCode();
                        // Same keying as the source map, so a part shared by both modes is found
                        // under one key.
                        mImageTo.Add(hashcode, item.View);
                        // Views shared with the source mode are already visible and are left as
                        // they are; only views new to the target are switched on before their
                        // opacity ramps up.
                        if (!mImageFrom.ContainsKey(hashcode))
                            item.View.IsVisible = true;
                    }
                }
            }

            // Both maps are non-null only after a fade has started; ChangeCasioMenuMode clears
            // them to null, which turns this step off until the next mode pair.
            if (mImageFrom != null && mImageTo != null)
            {
                // The half-opacity function hand fades against its own 0.5 base, so at progress
                // 0.4 it sits at 0.5 × 0.6 = 0.3 while fading out, rather than jumping to full
                // opacity.
                var halfPartHashCode = mParts_Hand_FuncHand_Half.GetHashCode();
                // halfOpacity is the 0.5 set on the part's initializer, read from the part on
                // every call rather than written here as a number.
                var halfOpacity = mParts_Hand_FuncHand_Half.Opacity;
                // Worked case at aProgress 0.25: a view held only by the source goes to 0.75, a
                // view held only by the target goes to 0.25, and a view held by both is left alone
                // by both loops. This method never sets IsVisible to false, so a view that has
                // faded out stays visible at opacity 0.
                foreach (var item in mImageFrom)
                {
                    // Checked before the shared-part test, so the half function hand is always
                    // scaled even when both modes hold it.
                    if (item.Key == halfPartHashCode)
                        item.Value.Opacity = halfOpacity * (1 - aProgress);
                    else if (!mImageTo.ContainsKey(item.Key))
                        item.Value.Opacity = 1 - aProgress;
                }
                // At aProgress 1, every target-only view reaches full opacity and the half
                // function hand reaches 0.5. At 0, the target-only views are visible but fully
                // transparent.
                foreach (var item in mImageTo)
                {
                    // Mirrors the fade-out: the half function hand rises from 0 to 0.5 over the
                    // fade.
                    if (item.Key == halfPartHashCode)
                        item.Value.Opacity = halfOpacity * aProgress;
                    else if (!mImageFrom.ContainsKey(item.Key))
                        item.Value.Opacity = aProgress;
                }
            }
        }

        /// <summary>
        /// Sets fixed reference angles rather than live time for each adjust step, then shows only
        /// that step's highlighted parts.
        /// </summary>
        internal override void ChangeAdjustHandMode(WatchMode aWatchMode)
        {
            // Only a view built for hand adjustment holds the adjust-step hand maps, so the call
            // is ignored on any other view.
            if (mCurrentWatchMode != WatchMode.AdjustHand)
                return;

            Log.Debug("", "WatchViewQXMD5.ChangeAdjustHandMode({0})", aWatchMode);

            mCurrentWatchDisplayMode = aWatchMode;

            // The hand set is looked up after mCurrentWatchDisplayMode is updated, so the angles
            // go to the hands of the step being entered.
            var beforeHandSet = GetHandMap(mCurrentWatchDisplayMode);
            // HandAngles built from only the type, without a time, supply the reference position
            // the hands are aligned to in each step.
            var homeTimeAngles = new HandAngles(HandAngles.HWType.HomeTime);
            // Both reference angle sets are built whatever the step. The Hand1_2_6 case never
            // reads worldTimeAngles.
            var worldTimeAngles = new HandAngles(HandAngles.HWType.WorldTime);
            // The switch reads the new display mode, so each case names the step being entered.
            switch (mCurrentWatchDisplayMode)
            {
                // This step leaves the world-time hands where they were and sets the rest to the
                // reference position.
                case WatchMode.AdjustHand_Execute_Hand1_2_6:
                    // This overload takes the map directly and turns only the four home hands.
                    // Unlike the WatchMode overload, it does not set the date wheel or the
                    // function hand, so the explicit calls that follow set those where a step
                    // needs them.
                    AdJustHandsHomeTime(beforeHandSet, homeTimeAngles);
                    // The function hand rests on the Sunday position and the date wheel on day 5
                    // (about -46.45 degrees) as the reference.
                    ChangeImageAngle(beforeHandSet, HandType.FunctionHand, GetCalendarAngle(DayOfWeek.Sunday));
                    ChangeImageAngle(beforeHandSet, HandType.DateWheel, GetDateWheelAngle(5));
                    break;
                // This step leaves the function hand where it was.
                case WatchMode.AdjustHand_Execute_Hand8:
                    // Hand8 sets the home hands, the world hands and the date wheel but not the
                    // function hand, whose window InitWatchParts shows in white for this step.
                    AdJustHandsHomeTime(beforeHandSet, homeTimeAngles);
                    AdJustHandsWorldTime(beforeHandSet, worldTimeAngles);
                    ChangeImageAngle(beforeHandSet, HandType.DateWheel, GetDateWheelAngle(5));
                    break;
                // This step leaves the date wheel where it was.
                case WatchMode.AdjustHand_Execute_Hand9:
                    // Hand9 sets every hand and the function hand but not the date wheel, the part
                    // this step shows in white.
                    AdJustHandsHomeTime(beforeHandSet, homeTimeAngles);
                    AdJustHandsWorldTime(beforeHandSet, worldTimeAngles);
                    ChangeImageAngle(beforeHandSet, HandType.FunctionHand, GetCalendarAngle(DayOfWeek.Sunday));
                    break;
                // Select, Hand3_4_5, Hand7 and any other step set every hand, the function hand
                // and the date wheel to the reference position.
                default:
                    AdJustHandsHomeTime(beforeHandSet, homeTimeAngles);
                    AdJustHandsWorldTime(beforeHandSet, worldTimeAngles);
                    ChangeImageAngle(beforeHandSet, HandType.FunctionHand, GetCalendarAngle(DayOfWeek.Sunday));
                    ChangeImageAngle(beforeHandSet, HandType.DateWheel, GetDateWheelAngle(5));
                    break;
            }

            // Visibility is switched without resetting opacity, unlike the menu and guide paths.
            ChangePartsVisiblePropertyWOOpacity(mCurrentWatchDisplayMode);
            InitDigitArrayIndex(aWatchMode);
        }

        /// <summary>
        /// Only a view built for the guide category responds. Unlike the menu path, it leaves the
        /// fade maps and the digit index untouched and only switches visibility.
        /// </summary>
        internal override void ChangeGuideCategory(WatchMode aWatchMode)
        {
            if (mCurrentWatchMode != WatchMode.GuideCategory)
                return;

            Log.Debug("", "WatchViewQXMD5.ChangeGuideCategory({0})", aWatchMode);
            mCurrentWatchDisplayMode = aWatchMode;
            ChangePartsVisibleProperty(mCurrentWatchDisplayMode);
        }

        /// <summary>
        /// Only modes without their own builder get here from the constructor, and GuideCategory
        /// has its own. So of the two button entries InitWatchParts adds, only
        /// GuideDetail_TimeRecept's is reached through this path.
        /// </summary>
        protected override void InitWatch(WatchMode aWatchMode)
        {
            mCurrentWatchDisplayMode = aWatchMode;
            // mBody_Buttons has no Default key, so a mode without an entry of its own finds
            // nothing under its key in this table.
            CreatePartsFromList(aWatchMode, mBody_Buttons);
        }

        /// <summary>
        /// Builds the menu face; layers are created bottom to top, so the creation order is the
        /// drawing order.
        /// </summary>
        protected override void InitWatch_forCasioMenu()
        {
            // The date wheel, dial, hour markers, function window, 24-hour window, function hand
            // and home 24-hour hand are created once and shared by all four menu screens.
            var DateWheel = CreateParts(WatchMode.CasioMenu, mFace_DateWheel);
            // The menu case of InitWatchParts adds no dial entry, so the dial table here holds
            // only the Default list: black dial, then normal dial.
            CreatePartsFromList(WatchMode.CasioMenu, mFace_MojibanLayer);
            // The marker, function-window and 24-hour window layers each get one view under the
            // menu key, shared by all screens. The world-time window is the exception and is made
            // once per screen.
            CreateParts(WatchMode.CasioMenu, mFace_TokijiLayer);
            CreateParts(WatchMode.CasioMenu, mFace_FuncBaseLayer);
            // Parts that change colour per screen are created once per menu screen so each screen
            // can show its own variant.
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_WTBaseLayer);
            // The 24-hour window has no menu-specific variant, so one view keyed to the menu mode
            // serves all four screens.
            CreateParts(WatchMode.CasioMenu, mFace_24hBaseLayer);
            // The world-time AP hand is made once per menu screen and each returned view is kept,
            // so each screen's hand map points at its own copy. Only the world-time top screen has
            // a blue entry in the table.
            var WorldTimeAP00 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_WorldTimeAP);
            var WorldTimeAP01 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_WorldTimeAP);
            var WorldTimeAP02 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_WorldTimeAP);
            var WorldTimeAP03 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_WorldTimeAP);
            // Created once under the menu key and placed in all four hand maps below.
            var FunctionHand = CreateParts(WatchMode.CasioMenu, mHand_Function);
            var WorldTimeHour120 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_WorldTimeHour12);
            var WorldTimeHour121 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_WorldTimeHour12);
            var WorldTimeHour122 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_WorldTimeHour12);
            var WorldTimeHour123 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_WorldTimeHour12);
            var WorldTimeMinute0 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_WorldTimeMinute);
            var WorldTimeMinute1 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_WorldTimeMinute);
            var WorldTimeMinute2 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_WorldTimeMinute);
            var WorldTimeMinute3 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_WorldTimeMinute);
            // Also one shared view; the menu adds no variant for the home 24-hour hand.
            var HomeTimeHour24 = CreateParts(WatchMode.CasioMenu, mHand_HomeTimeHour24);
            // Home hour, minute and second hands are made once per screen, since the tables give
            // the screens different variants.
            var HomeTimeHour120 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeHour12);
            var HomeTimeHour121 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeHour12);
            var HomeTimeHour122 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeHour12);
            var HomeTimeHour123 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeHour12);
            var HomeTimeMinute0 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeMinute);
            var HomeTimeMinute1 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeMinute);
            var HomeTimeMinute2 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeMinute);
            var HomeTimeMinute3 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeMinute);
            var HomeTimeSecond0 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeSecond);
            var HomeTimeSecond1 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeSecond);
            var HomeTimeSecond2 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeSecond);
            var HomeTimeSecond3 = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeSecond);

            // Each menu screen gets a full hand map; shared views appear in every map, so turning
            // one of them turns it on all screens.
            var Guide_Menu = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, DateWheel },
                { HandType.WorldTimeAP, WorldTimeAP00 },
                { HandType.WorldTimeHour, WorldTimeHour120 },
                { HandType.WorldTimeMinute, WorldTimeMinute0 },
                { HandType.FunctionHand, FunctionHand },
                { HandType.HomeTimeHour24, HomeTimeHour24 },
                { HandType.HomeTimeHour, HomeTimeHour120 },
                { HandType.HomeTimeMinute, HomeTimeMinute0 },
                { HandType.SecondHand, HomeTimeSecond0 },
            };
            // The key is the same sub-mode value that ChangeCasioMenuMode stores in
            // mCurrentWatchDisplayMode, which Update and AdjustWeek pass on to GetHandMap.
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_GuideTop, Guide_Menu);
            var StopWatch_Menu = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, DateWheel },
                { HandType.WorldTimeAP, WorldTimeAP01 },
                { HandType.WorldTimeHour, WorldTimeHour121 },
                { HandType.WorldTimeMinute, WorldTimeMinute1 },
                { HandType.FunctionHand, FunctionHand },
                { HandType.HomeTimeHour24, HomeTimeHour24 },
                { HandType.HomeTimeHour, HomeTimeHour121 },
                { HandType.HomeTimeMinute, HomeTimeMinute1 },
                { HandType.SecondHand, HomeTimeSecond1 },
            };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_StopWatchTop, StopWatch_Menu);
            var WorldTime_Menu = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, DateWheel },
                { HandType.WorldTimeAP, WorldTimeAP02 },
                { HandType.WorldTimeHour, WorldTimeHour122 },
                { HandType.WorldTimeMinute, WorldTimeMinute2 },
                { HandType.FunctionHand, FunctionHand },
                { HandType.HomeTimeHour24, HomeTimeHour24 },
                { HandType.HomeTimeHour, HomeTimeHour122 },
                { HandType.HomeTimeMinute, HomeTimeMinute2 },
                { HandType.SecondHand, HomeTimeSecond2 },
            };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_WorldTimeTop, WorldTime_Menu);
            // Only the world-time screen parks the function hand at its own angle; since that view
            // is shared, this also moves the hand on the other menu screens until the next update.
            ChangeImageAngle(WorldTime_Menu, HandType.FunctionHand, FuncHandAngles.WT_ANGLE);
            var Utility_Menu = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, DateWheel },
                { HandType.WorldTimeAP, WorldTimeAP03 },
                { HandType.WorldTimeHour, WorldTimeHour123 },
                { HandType.WorldTimeMinute, WorldTimeMinute3 },
                { HandType.FunctionHand, FunctionHand },
                { HandType.HomeTimeHour24, HomeTimeHour24 },
                { HandType.HomeTimeHour, HomeTimeHour123 },
                { HandType.HomeTimeMinute, HomeTimeMinute3 },
                { HandType.SecondHand, HomeTimeSecond3 },
            };
            mModeChangeHandSetMap.Add(WatchMode.CasioMenu_UtilityTop, Utility_Menu);
        }

        /// <summary>
        /// Builds a full copy of every layer and hand for each adjust step, so each step can carry
        /// its own white or half variants.
        /// </summary>
        protected override void InitWatch_forAdjustHand()
        {
            // Unlike the menu, the adjust steps share no views. Every layer and hand other than
            // the dial is created once per step under that step's key, six times in all.
            var AH00 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_DateWheel);
            var AH01 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_DateWheel);
            var AH02 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_DateWheel);
            var AH03 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_DateWheel);
            var AH04 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_DateWheel);
            var AH05 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_DateWheel);
            // The dial is created once for all adjust steps, from the AdjustHand entry with the
            // half dial.
            CreatePartsFromList(WatchMode.AdjustHand, mFace_MojibanLayer);
            // The marker, window and base layers are also created per step, but their views are
            // not kept, since no hand map refers to them.
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_TokijiLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_FuncBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_WTBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_24hBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mFace_24hBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mFace_24hBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mFace_24hBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mFace_24hBaseLayer);
            CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mFace_24hBaseLayer);
            // AH06 to AH35 hold the hand views in blocks of six, one per step in the order Select,
            // 1_2_6, 3_4_5, 7, 8, 9. AH00 to AH05 hold the date wheel the same way, and each map
            // below takes one view from every block.
            var AH06 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_WorldTimeAP);
            var AH07 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_WorldTimeAP);
            var AH08 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_WorldTimeAP);
            var AH09 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_WorldTimeAP);
            var AH0A = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_WorldTimeAP);
            var AH0B = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_WorldTimeAP);
            var AH0C = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_Function);
            var AH0D = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_Function);
            var AH0E = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_Function);
            var AH0F = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_Function);
            var AH10 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_Function);
            var AH11 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_Function);
            var AH12 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_WorldTimeHour12);
            var AH13 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_WorldTimeHour12);
            var AH14 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_WorldTimeHour12);
            var AH15 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_WorldTimeHour12);
            var AH16 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_WorldTimeHour12);
            var AH17 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_WorldTimeHour12);
            var AH18 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_WorldTimeMinute);
            var AH19 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_WorldTimeMinute);
            var AH1A = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_WorldTimeMinute);
            var AH1B = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_WorldTimeMinute);
            var AH1C = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_WorldTimeMinute);
            var AH1D = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_WorldTimeMinute);
            var AH1E = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour24);
            var AH1F = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeHour24);
            var AH20 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeHour24);
            var AH21 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeHour24);
            var AH22 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeHour24);
            var AH23 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeHour24);
            var AH24 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour12);
            var AH25 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeHour12);
            var AH26 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeHour12);
            var AH27 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeHour12);
            var AH28 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeHour12);
            var AH29 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeHour12);
            var AH2A = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeMinute);
            var AH2B = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeMinute);
            var AH2C = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeMinute);
            var AH2D = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeMinute);
            var AH2E = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeMinute);
            var AH2F = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeMinute);
            var AH30 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeSecond);
            var AH31 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2_6, mHand_HomeTimeSecond);
            var AH32 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3_4_5, mHand_HomeTimeSecond);
            var AH33 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand7, mHand_HomeTimeSecond);
            var AH34 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand8, mHand_HomeTimeSecond);
            var AH35 = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand9, mHand_HomeTimeSecond);

            // Maps each hand type to its view for the select step; every adjust-step map must hold
            // all nine hand types, or ChangeAdjustHandMode would find nothing to turn.
            var AdjustHand_0 = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, AH00 },
                { HandType.WorldTimeAP, AH06 },
                { HandType.WorldTimeHour, AH12 },
                { HandType.WorldTimeMinute, AH18 },
                { HandType.FunctionHand, AH0C },
                { HandType.HomeTimeHour24, AH1E },
                { HandType.HomeTimeHour, AH24 },
                { HandType.HomeTimeMinute, AH2A },
                { HandType.SecondHand, AH30 }
            };
            // The six maps differ only in which step's copies they hold. ChangeAdjustHandMode
            // fetches the map of the step being entered and turns only those copies.
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Select, AdjustHand_0);
            var AdjustHand_1 = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, AH01 },
                { HandType.WorldTimeAP, AH07 },
                { HandType.WorldTimeHour, AH13 },
                { HandType.WorldTimeMinute, AH19 },
                { HandType.FunctionHand, AH0D },
                { HandType.HomeTimeHour24, AH1F },
                { HandType.HomeTimeHour, AH25 },
                { HandType.HomeTimeMinute, AH2B },
                { HandType.SecondHand, AH31 }
            };
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, AdjustHand_1);
            var AdjustHand_2 = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, AH02 },
                { HandType.WorldTimeAP, AH08 },
                { HandType.WorldTimeHour, AH14 },
                { HandType.WorldTimeMinute, AH1A },
                { HandType.FunctionHand, AH0E },
                { HandType.HomeTimeHour24, AH20 },
                { HandType.HomeTimeHour, AH26 },
                { HandType.HomeTimeMinute, AH2C },
                { HandType.SecondHand, AH32 }
            };
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, AdjustHand_2);
            var AdjustHand_3 = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, AH03 },
                { HandType.WorldTimeAP, AH09 },
                { HandType.WorldTimeHour, AH15 },
                { HandType.WorldTimeMinute, AH1B },
                { HandType.FunctionHand, AH0F },
                { HandType.HomeTimeHour24, AH21 },
                { HandType.HomeTimeHour, AH27 },
                { HandType.HomeTimeMinute, AH2D },
                { HandType.SecondHand, AH33 }
            };
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand7, AdjustHand_3);
            var AdjustHand_4 = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, AH04 },
                { HandType.WorldTimeAP, AH0A },
                { HandType.WorldTimeHour, AH16 },
                { HandType.WorldTimeMinute, AH1C },
                { HandType.FunctionHand, AH10 },
                { HandType.HomeTimeHour24, AH22 },
                { HandType.HomeTimeHour, AH28 },
                { HandType.HomeTimeMinute, AH2E },
                { HandType.SecondHand, AH34 }
            };
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand8, AdjustHand_4);
            var AdjustHand_5 = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, AH05 },
                { HandType.WorldTimeAP, AH0B },
                { HandType.WorldTimeHour, AH17 },
                { HandType.WorldTimeMinute, AH1D },
                { HandType.FunctionHand, AH11 },
                { HandType.HomeTimeHour24, AH23 },
                { HandType.HomeTimeHour, AH29 },
                { HandType.HomeTimeMinute, AH2F },
                { HandType.SecondHand, AH35 }
            };
            mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand9, AdjustHand_5);
        }

        protected override void InitWatch_forGuideCategory()
        {
            // Creates the guide entry's parts, Button1 and then Button4, both 260 square at the
            // centre of the body.
            CreatePartsFromList(WatchMode.GuideCategory, mBody_Buttons);
        }

        /// <summary>
        /// Builds one fixed face for the Bluetooth guidance; the display mode is set here because
        /// this mode has no mode switching.
        /// </summary>
        protected override void InitWatch_forBluetoothOn()
        {
            mCurrentWatchDisplayMode = WatchMode.BtOnGuidance;
            // Every layer and hand is created once under the Bluetooth key, so each hand type has
            // exactly one view and there is one map.
            var DateWheel = CreateParts(WatchMode.BtOnGuidance, mFace_DateWheel);
            // The dial table gets no Bluetooth entry; it holds only the Default list.
            CreatePartsFromList(WatchMode.BtOnGuidance, mFace_MojibanLayer);
            CreateParts(WatchMode.BtOnGuidance, mFace_TokijiLayer);
            CreateParts(WatchMode.BtOnGuidance, mFace_FuncBaseLayer);
            CreateParts(WatchMode.BtOnGuidance, mFace_WTBaseLayer);
            CreateParts(WatchMode.BtOnGuidance, mFace_24hBaseLayer);
            var WorldTimeAP = CreateParts(WatchMode.BtOnGuidance, mHand_WorldTimeAP);
            var FunctionHand = CreateParts(WatchMode.BtOnGuidance, mHand_Function);
            var WorldTimeHour12 = CreateParts(WatchMode.BtOnGuidance, mHand_WorldTimeHour12);
            var WorldTimeMinute = CreateParts(WatchMode.BtOnGuidance, mHand_WorldTimeMinute);
            var HomeTimeHour24 = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour24);
            // Only the home hour, minute and second hands have a Bluetooth entry, their white
            // variants; the other tables keep only their Default entries for this mode.
            var HomeTimeHour12 = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour12);
            var HomeTimeMinute = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeMinute);
            var HomeTimeSecond = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeSecond);
            var BT_Guide = new Dictionary<HandType, CasioImage>
            {
                { HandType.DateWheel, DateWheel },
                { HandType.WorldTimeAP, WorldTimeAP },
                { HandType.WorldTimeHour, WorldTimeHour12 },
                { HandType.WorldTimeMinute, WorldTimeMinute },
                { HandType.FunctionHand, FunctionHand },
                { HandType.HomeTimeHour24, HomeTimeHour24 },
                { HandType.HomeTimeHour, HomeTimeHour12 },
                { HandType.HomeTimeMinute, HomeTimeMinute },
                { HandType.SecondHand, HomeTimeSecond },
            };
            // The map's key equals the display mode set at the top of this method, which is the
            // value Update passes on to GetHandMap.
            mModeChangeHandSetMap.Add(WatchMode.BtOnGuidance, BT_Guide);
        }

        /// <summary>
        /// Shows only the views registered for aWatchMode and hides every other mode's views; the
        /// key list is copied first so the map is read from a snapshot.
        /// </summary>
        protected override void ChangePartsVisibleProperty(WatchMode aWatchMode)
        {
            var modelist = new List<WatchMode>(mModeChangeListMap.Keys);
            // Iterating the snapshot by index means a change to the map's keys during the loop
            // does not change which modes are visited.
            for (var i = 0; i < modelist.Count; i++)
            {
                var mode = modelist[i];
                // TryGetValue skips any key that is no longer present when it is reached.
                if (mModeChangeListMap.TryGetValue(mode, out var list))
                {
                    // Opacity is looked up once per mode, though only the active mode's value is
                    // used.
                    var opacity = GetHandOpacity(mode);
                    // Every view of every mode is visited. A view registered under two modes ends
                    // up with the visibility set for whichever of them comes later in the key
                    // order.
                    foreach (var item in list)
                    {
                        // Hidden modes keep whatever opacity they had; only the active mode's
                        // opacity is reset here.
                        item.View.IsVisible = (mode == aWatchMode);
                        // The half function hand keeps the opacity it was built with; every other
                        // part of the active mode takes the mode's hand opacity.
                        if (item.Part != mParts_Hand_FuncHand_Half &&
                            mode == aWatchMode)
                        {
                            // Worked case: when the menu moves from the guide screen to the
                            // world-time screen, the guide screen's views are hidden with their
                            // opacity left as it was, and the world-time screen's views are shown
                            // at the mode's hand opacity.
                            item.View.Opacity = opacity;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the home hands to aDateTime and sets the date wheel from its day and the function
        /// hand from its weekday; a mode with no hand set is skipped.
        /// </summary>
        private void AdJustHandsHomeTime(WatchMode aWatchMode, DateTime aDateTime)
        {
            var HandSet = GetHandMap(aWatchMode);
            if (HandSet != null)
            {
                // The same DateTime feeds the hand angles and the wheel and weekday lookups, so
                // the date shown always matches the time the hands show.
                AdJustHandsHomeTime(HandSet, new HandAngles(aDateTime));
                // Day runs from 1 to 31, within the wheel's 31 steps. For a Wednesday the 5th,
                // this gives about -46.45 degrees for the wheel and 275 for the function hand.
                var day = GetDateWheelAngle(aDateTime.Day);
                var week = GetCalendarAngle(aDateTime.DayOfWeek);
                ChangeImageAngle(HandSet, HandType.DateWheel, day);
                ChangeImageAngle(HandSet, HandType.FunctionHand, week);
            }
        }

        /// <summary>
        /// Used by the live path above and by ChangeAdjustHandMode's reference angles. It moves
        /// only the four home hands and leaves the wheel and the function hand to the caller.
        /// </summary>
        private void AdJustHandsHomeTime(Dictionary<HandType, CasioImage> aHandSet, HandAngles aAngles)
        {
            // Each hand is looked up by HandType in the given map; every map built in this view
            // holds all nine types.
            ChangeImageAngle(aHandSet, HandType.HomeTimeHour24, aAngles.Hour24Angle);
            ChangeImageAngle(aHandSet, HandType.HomeTimeHour, aAngles.Hour12Angle);
            ChangeImageAngle(aHandSet, HandType.HomeTimeMinute, aAngles.MinuteAngle);
            ChangeImageAngle(aHandSet, HandType.SecondHand, aAngles.SecondAngle);
        }

        /// <summary>
        /// Turns the world-time hands to aDateTime; a mode with no hand set is skipped.
        /// </summary>
        private void AdJustHandsWorldTime(WatchMode aWatchMode, DateTime aDateTime)
        {
            var HandSet = GetHandMap(aWatchMode);
            if (HandSet != null)
            {
                // World time gets its own HandAngles, built from aDateTime; its date is not used
                // here.
                AdJustHandsWorldTime(HandSet, new HandAngles(aDateTime));
            }
        }

        private void AdJustHandsWorldTime(Dictionary<HandType, CasioImage> aHandSet, HandAngles aAngles)
        {
            // The world-time AP hand is driven by the 24-hour angle.
            ChangeImageAngle(aHandSet, HandType.WorldTimeAP, aAngles.Hour24Angle);
            // World time has no second hand in this view; only the AP, hour and minute hands move.
            ChangeImageAngle(aHandSet, HandType.WorldTimeHour, aAngles.Hour12Angle);
            ChangeImageAngle(aHandSet, HandType.WorldTimeMinute, aAngles.MinuteAngle);
        }

        /// <summary>
        /// Fills the per-mode part tables for the mode this view is built in; it must run before
        /// any Create call, since those read the tables.
        /// </summary>
        protected override void InitWatchParts(WatchMode aWatchMode)
        {
            // Only the build mode's entries are added, so a view built for the menu holds no
            // adjust-step entries, and the reverse. The tables are Dictionary fields, whose Add
            // throws on a key already present, so this must run once per instance; the constructor
            // calls it once.
            switch (aWatchMode)
            {
                case WatchMode.CasioMenu:
                    // In the menu only the world-time top screen uses blue world-time parts; the
                    // other menu screens fall back to nothing for these layers, so they are absent
                    // from their mode lists.
                    mFace_WTBaseLayer.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Face_WTBase_Blue);
                    mHand_WorldTimeAP.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_WorldTimeAP_Blue);
                    mHand_WorldTimeHour12.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_WorldTimeHour12_Blue);
                    mHand_WorldTimeMinute.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_WorldTimeMinute_Blue);
                    // The utility menu screen gets no white home-time hands, so those hands are
                    // missing from its hand set in the menu.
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
                // The Bluetooth face uses white for the home hour, minute and second hands; every
                // other part keeps its Default entry.
                case WatchMode.BtOnGuidance:
                    mHand_HomeTimeHour12.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeMinute.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeSecond.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeSecond_White);
                    break;
                // Each adjust step highlights the parts it moves in white and dims the rest to
                // half opacity; the tables below must list every adjust step, because each step's
                // hand map is built from them.
                case WatchMode.AdjustHand:
                    // 日付車
                    mFace_DateWheel.Add(WatchMode.AdjustHand_Select, mParts_Face_DateWheel_White);
                    // Half-opacity parts share the normal image with Opacity 0.5, so no separate
                    // dimmed image is needed.
                    mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_DateWheel_Half);
                    mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_DateWheel_Half);
                    mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_DateWheel_Half);
                    mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_DateWheel_Half);
                    // Hand9 shows the wheel in white like Select, while steps 1_2_6 to 8 dim it.
                    // Hand9 is also the step in ChangeAdjustHandMode that leaves the wheel's angle
                    // alone.
                    mFace_DateWheel.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_DateWheel_White);
                    // 文字盤レイヤ
                    mFace_MojibanLayer.Add(WatchMode.AdjustHand, new List<WParts> { mParts_Face_Timepiece_Black, mParts_Face_Timepiece_Half });
                    // 時字レイヤ
                    mFace_TokijiLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_Tokiji_Half);
                    // The marker layer is white only for Hand3_4_5 and Hand7, and at half opacity
                    // everywhere else, including Select.
                    mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_Tokiji_Half);
                    mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_Tokiji_White);
                    mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_Tokiji_White);
                    mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_Tokiji_Half);
                    mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_Tokiji_Half);
                    // 機能窓レイヤ
                    mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_FuncBase_Half);
                    mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_FuncBase_Half);
                    mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_FuncBase_Half);
                    mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_FuncBase_Half);
                    // The function window is white only for Hand8, the step whose case in
                    // ChangeAdjustHandMode leaves the function hand where it was.
                    mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_FuncBase_White);
                    mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_FuncBase_Half);
                    // 世界時窓レイヤ
                    mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_WTBase_Half);
                    // The world-time window is white only for Hand1_2_6, the step whose case
                    // leaves the world-time hands untouched.
                    mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_WTBase_White);
                    mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_WTBase_Half);
                    mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_WTBase_Half);
                    mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_WTBase_Half);
                    mFace_WTBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_WTBase_Half);
                    // 現地時刻24時間窓
                    mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_HT24Base_Half);
                    mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Face_HT24Base_Half);
                    // The 24-hour window is white only for Hand3_4_5.
                    mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Face_HT24Base_White);
                    mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Face_HT24Base_Half);
                    mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Face_HT24Base_Half);
                    mFace_24hBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Face_HT24Base_Half);
                    // 世界時24時間針
                    mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Select, mParts_Hand_WorldTimeAP_White);
                    // Select and Hand1_2_6 show all three world-time parts in white; the later
                    // steps dim them.
                    mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_WorldTimeAP_White);
                    mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_WorldTimeAP_Half);
                    mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_WorldTimeAP_Half);
                    mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_WorldTimeAP_Half);
                    mHand_WorldTimeAP.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_WorldTimeAP_Half);
                    // 機能針
                    mHand_Function.Add(WatchMode.AdjustHand_Select, mParts_Hand_FuncHand_White);
                    // The function hand is white for Select and Hand8 and uses the half part
                    // elsewhere. That half part keeps its 0.5 opacity through
                    // ChangePartsVisibleProperty and fades against 0.5 in FadeWatchMode.
                    mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_FuncHand_Half);
                    mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_FuncHand_Half);
                    mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_FuncHand_Half);
                    mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_FuncHand_White);
                    mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_FuncHand_Half);
                    // 世界時時針
                    mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_WorldTimeHour12_White);
                    mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_WorldTimeHour12_White);
                    mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_WorldTimeHour12_Half);
                    mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_WorldTimeHour12_Half);
                    mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_WorldTimeHour12_Half);
                    mHand_WorldTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_WorldTimeHour12_Half);
                    // 世界時分針
                    mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_WorldTimeMinute_White);
                    mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_WorldTimeMinute_White);
                    mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_WorldTimeMinute_Half);
                    mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_WorldTimeMinute_Half);
                    mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_WorldTimeMinute_Half);
                    mHand_WorldTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_WorldTimeMinute_Half);
                    // 現地時刻24時間針
                    mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour24_White);
                    // The home 24-hour, hour and minute hands are white for Select and Hand3_4_5
                    // and half elsewhere.
                    mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeHour24_Half);
                    mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeHour24_White);
                    mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeHour24_Half);
                    mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeHour24_Half);
                    mHand_HomeTimeHour24.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeHour24_Half);
                    // 現地時刻時針
                    mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeHour12_Half);
                    mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeHour12_White);
                    mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeHour12_Half);
                    mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeHour12_Half);
                    mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeHour12_Half);
                    // 現地時刻分針
                    mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeMinute_Half);
                    mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeMinute_White);
                    mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeMinute_Half);
                    mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeMinute_Half);
                    mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeMinute_Half);
                    // 現地時刻秒針
                    mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeSecond_White);
                    // The second hand is white only for Select and Hand7; in Hand7 it is the only
                    // hand shown in white.
                    mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand1_2_6, mParts_Hand_HomeTimeSecond_Half);
                    mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand3_4_5, mParts_Hand_HomeTimeSecond_Half);
                    mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand7, mParts_Hand_HomeTimeSecond_White);
                    mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand8, mParts_Hand_HomeTimeSecond_Half);
                    mHand_HomeTimeSecond.Add(WatchMode.AdjustHand_Execute_Hand9, mParts_Hand_HomeTimeSecond_Half);
                    break;
                case WatchMode.GuideCategory:
                    // The guide screens draw the same two button overlays, in this order.
                    mBody_Buttons.Add(WatchMode.GuideCategory, new List<WParts> { mParts_Body_Button1, mParts_Body_Button4 });
                    break;
                // This detail screen gets its buttons through the constructor's default branch and
                // InitWatch, not through a builder of its own.
                case WatchMode.GuideDetail_TimeRecept:
                    mBody_Buttons.Add(WatchMode.GuideDetail_TimeRecept, new List<WParts> { mParts_Body_Button1, mParts_Body_Button4 });
                    break;
            }
        }

        /// <summary>
        /// Maps each part id to its image resource name; every id used by a part above needs an
        /// entry here.
        /// </summary>
        protected override void InitWatchModelResources()
        {
            // The _Half parts reuse their twin's id, so they need no entries of their own. Blue
            // ids appear only where a blue part is defined, so the 24-hour window, marker and dial
            // ids have no blue entry.
            mPartsResources.Add(PartsId.L20_w_guide_btns1, "qx_md5_watch_guide_btns1");
            mPartsResources.Add(PartsId.L19_w_guide_btns4, "qx_md5_watch_guide_btns4");
            mPartsResources.Add(PartsId.L18_w_hand_main_s, "qx_md5_watch_hand_main_s_normal");
            mPartsResources.Add(PartsId.L18_w_hand_main_s_white, "qx_md5_watch_hand_main_s_white");
            mPartsResources.Add(PartsId.L18_w_hand_main_s_blue, "qx_md5_watch_hand_main_s_blue");
            mPartsResources.Add(PartsId.L17_w_hand_main_m, "qx_md5_watch_hand_main_m_normal");
            mPartsResources.Add(PartsId.L17_w_hand_main_m_white, "qx_md5_watch_hand_main_m_white");
            mPartsResources.Add(PartsId.L17_w_hand_main_m_blue, "qx_md5_watch_hand_main_m_blue");
            mPartsResources.Add(PartsId.L16_w_hand_main_h, "qx_md5_watch_hand_main_h_normal");
            mPartsResources.Add(PartsId.L16_w_hand_main_h_white, "qx_md5_watch_hand_main_h_white");
            mPartsResources.Add(PartsId.L16_w_hand_main_h_blue, "qx_md5_watch_hand_main_h_blue");
            mPartsResources.Add(PartsId.L15_w_hand_24, "qx_md5_watch_hand_24_normal");
            mPartsResources.Add(PartsId.L15_w_hand_24_white, "qx_md5_watch_hand_24_white");
            mPartsResources.Add(PartsId.L15_w_hand_24_blue, "qx_md5_watch_hand_24_blue");
            mPartsResources.Add(PartsId.L14_w_hand_wt_m, "qx_md5_watch_hand_wt_m_normal");
            mPartsResources.Add(PartsId.L14_w_hand_wt_m_white, "qx_md5_watch_hand_wt_m_white");
            mPartsResources.Add(PartsId.L14_w_hand_wt_m_blue, "qx_md5_watch_hand_wt_m_blue");
            mPartsResources.Add(PartsId.L13_w_hand_wt_h, "qx_md5_watch_hand_wt_h_normal");
            mPartsResources.Add(PartsId.L13_w_hand_wt_h_white, "qx_md5_watch_hand_wt_h_white");
            mPartsResources.Add(PartsId.L13_w_hand_wt_h_blue, "qx_md5_watch_hand_wt_h_blue");
            mPartsResources.Add(PartsId.L12_w_hand_mode, "qx_md5_watch_hand_week_normal");
            mPartsResources.Add(PartsId.L12_w_hand_mode_white, "qx_md5_watch_hand_week_white");
            mPartsResources.Add(PartsId.L12_w_hand_mode_blue, "qx_md5_watch_hand_week_blue");
            mPartsResources.Add(PartsId.L11_w_hand_ap, "qx_md5_watch_hand_ap_normal");
            mPartsResources.Add(PartsId.L11_w_hand_ap_white, "qx_md5_watch_hand_ap_white");
            mPartsResources.Add(PartsId.L11_w_hand_ap_blue, "qx_md5_watch_hand_ap_blue");
            mPartsResources.Add(PartsId.L10_w_base_24, "qx_md5_watch_base_24");
            mPartsResources.Add(PartsId.L10_w_base_24_white, "qx_md5_watch_base_24_white");
            mPartsResources.Add(PartsId.L9_w_base_wt, "qx_md5_watch_base_wt");
            mPartsResources.Add(PartsId.L9_w_base_wt_white, "qx_md5_watch_base_wt_white");
            mPartsResources.Add(PartsId.L9_w_base_wt_blue, "qx_md5_watch_base_wt_blue");
            mPartsResources.Add(PartsId.L8_w_base_mode, "qx_md5_watch_base_week");
            mPartsResources.Add(PartsId.L8_w_base_mode_white, "qx_md5_watch_base_week_white");
            mPartsResources.Add(PartsId.L8_w_base_mode_blue, "qx_md5_watch_base_week_blue");
            mPartsResources.Add(PartsId.L6_w_guide_ble, "qx_md5_watch_guide_bluetooth");
            mPartsResources.Add(PartsId.L6_w_guide_r, "qx_md5_watch_guide_connect_rmark");
            mPartsResources.Add(PartsId.L5_w_tokiji, "qx_md5_watch_tokiji");
            mPartsResources.Add(PartsId.L5_w_tokiji_white, "qx_md5_watch_tokiji_white");
            mPartsResources.Add(PartsId.L4_w_mojiban, "qx_md5_watch_mojiban");
            mPartsResources.Add(PartsId.L4_w_mojiban_black, "qx_md5_watch_mojiban_black");
            mPartsResources.Add(PartsId.L3_w_datewheel, "qx_md5_watch_datewheel_normal");
            mPartsResources.Add(PartsId.L3_w_datewheel_white, "qx_md5_watch_datewheel_white");
            mPartsResources.Add(PartsId.L3_w_datewheel_blue, "qx_md5_watch_datewheel_blue");
            mPartsResources.Add(PartsId.L2_w_base, "qx_md5_watch_base");
            mPartsResources.Add(PartsId.L1_w_bg, "qx_md5_watch_bg");
            mPartsResources.Add(PartsId.L1_w_guide_base, "qx_md5_guide_base");
            // The blank id has an empty resource name.
            mPartsResources.Add(PartsId.L0_w_blank, "");
        }
    }
}
