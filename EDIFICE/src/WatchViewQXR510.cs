/*
 * Draws one watch model on screen from layered image parts. The constructor picks a top mode,
 * fills the per-mode part maps in InitWatchParts, and then builds the body and one copy of each
 * layer per sub-mode through the matching InitWatch_for method. Mode-change calls such as
 * ChangeCasioMenuMode set the display sub-mode and show only the parts registered for it. Update,
 * AdjustHand and the city methods then turn hands and swap LCD digit, DST and Bluetooth images in
 * that sub-mode. Static WParts fields fix each part's image, alternative images and position, and
 * the nested WPartsQXR510 supplies geometry by category.
 */
namespace EDIFICE
{
using System;
using System.Collections.Generic;

using CASIO_Lib;
using CASIO_UI_Kit;

using Xamarin.Essentials;
using Xamarin.Forms;

using HandType = CASIO_Lib.HandType;

/// <summary>
/// Most of the maps and helpers used here (mModeChangeListMap, mModeChangeHandSetMap,
/// mModeChangeDigitArrayMap, ChangeAlternativeImage, the CreateParts family) are not declared in
/// this class and are inherited from WatchView. This class decides which parts exist in each
/// sub-mode and how times and values become image indexes.
/// </summary>
class WatchViewQXR510 : WatchView
{
    /// <summary>
    /// The 260 by 460 body size feeds BODY_WIDTH and BODY_HEIGHT and also sizes the two Outer body
    /// parts, because the Outer category gets no geometry in WPartsQXR510.
    /// </summary>
    const double MY_WIDTH = 260;
    const double MY_HEIGHT = 460;

    /// <summary>
    /// Holds one Bluetooth mark part per sub-mode, filled by AppendModeChangeDigitList as parts are
    /// registered; IsConnected and InitWatch_forCasioMenu pass the whole map to
    /// ChangeAlternativeImage, so every sub-mode's mark is switched together.
    /// </summary>
    Dictionary<WatchMode, PartAndView> mBluetoothMarkMap;
    /// <summary>
    /// Only the IsConnected setter changes this value after construction.
    /// </summary>
    bool mIsConnected;

    /// <summary>
    /// Each layer map starts with only a WatchMode.Default entry. InitWatchParts adds the
    /// per-sub-mode variants for the chosen top mode, and it must do so before any InitWatch_for
    /// method reads the maps. Keys are sub-modes, and values are the part or part list to build for
    /// that sub-mode.
    /// </summary>
    private readonly Dictionary<WatchMode, WParts> mFace_MojibanLayer = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Face_Timepiece },
    };
    private readonly Dictionary<WatchMode, WParts> mFace_LCD_Base = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Face_LCD },
    };
    /// <summary>
    /// The Default LCD marks are the P mark and the DST mark, with no Bluetooth mark. The CasioMenu
    /// sub-modes get three-mark lists from InitWatchParts instead.
    /// </summary>
    private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Parts = new Dictionary<WatchMode, List<WParts>>()
    {
        { WatchMode.Default, new List<WParts>() {
            mParts_Face_TimeP,
            mParts_Face_DST,
        } },
    };
    /// <summary>
    /// The Default digit list shows month, date dot, day and seconds. The WorldTimeTop sub-mode is
    /// given an hour:minute:second list in InitWatchParts, matching the two branches of
    /// ChangeDigitArrayImage.
    /// </summary>
    private readonly Dictionary<WatchMode, List<WParts>> mFace_LCD_Digital = new Dictionary<WatchMode, List<WParts>>()
    {
        { WatchMode.Default, new List<WParts> {
            mParts_Face_DateM1,
            mParts_Face_DateM0,
            mParts_Face_DateDot,
            mParts_Face_DateD1,
            mParts_Face_DateD0,
            mParts_Face_TimeS1,
            mParts_Face_TimeS0,
        } },
    };
    private readonly Dictionary<WatchMode, WParts> mFace_FuncBaseLayer = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Face_FuncBase },
    };
    private readonly Dictionary<WatchMode, WParts> mFace_TokijiLayer = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Face_Tokiji_Inactive },
    };
    /// <summary>
    /// The WorldTimeTop and AdjustHand sub-modes get their own function-hand variants from
    /// InitWatchParts; the other sub-modes have no entry of their own.
    /// </summary>
    private readonly Dictionary<WatchMode, WParts> mHand_Function = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Hand_FuncHand },
    };
    private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeHour12 = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Hand_HomeTimeHour12 },
    };
    private readonly Dictionary<WatchMode, WParts> mHand_HomeTimeMinute = new Dictionary<WatchMode, WParts>()
    {
        { WatchMode.Default, mParts_Hand_HomeTimeMinute },
    };

    internal override double BODY_WIDTH   { get { return MY_WIDTH;    } }
    internal override double BODY_HEIGHT  { get { return MY_HEIGHT;   } }

    internal override bool IsConnected
    {
        get { return mIsConnected; }
        set
        {
            // The setter redraws only on a real change. The mark starts hidden in
            // InitWatch_forCasioMenu, which matches the initial false.
            if (mIsConnected != value)
            {
                mIsConnected = value;
                // The whole per-mode map is passed, so the marks of sub-modes that are hidden at
                // the moment also change and show the right state after a mode switch.
                ChangeAlternativeImage(mBluetoothMarkMap, mIsConnected);
            }
        }
    }

    /// <summary>
    /// InitWatchParts must run before the switch, because the InitWatch_for methods read the layer
    /// maps it extends. Both mark maps are created first, because part registration
    /// (AppendModeChangeDigitList) and the resets at the end of InitWatch_forCasioMenu use them.
    /// </summary>
    public
    WatchViewQXR510(WatchMode aWatchMode) : base(aWatchMode)
    {
        mModeDSTMarkMap = new Dictionary<WatchMode, PartAndView>();
        mBluetoothMarkMap = new Dictionary<WatchMode, PartAndView>();
        InitWatchParts(mCurrentWatchMode);

        // Each branch sets the body image, adds the face base layer where that mode has one,
        // places the body at its origin and then builds the mode's parts. GuideCategory and every
        // unlisted mode use the guide body and no face base layer.
        switch (mCurrentWatchMode)
        {
            case WatchMode.CasioMenu:
                this.mWatchBody = new CasioImage()
                {
                    Source  = GetImageSource(mParts_Body_Bg),
                    Opacity = mParts_Body_Bg.Opacity,
                };
                CreateParts_simple(mParts_Face_BaseLayer);
                AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                InitWatch_forCasioMenu();
                break;
            case WatchMode.AdjustHand:
                // In hand adjustment the body is drawn at a fixed 0.5 opacity instead of the
                // part's own Opacity value.
                this.mWatchBody = new CasioImage()
                {
                    Source  = GetImageSource(mParts_Body_Bg),
                    Opacity = 0.5,
                };
                CreateParts_simple(mParts_Face_BaseLayer);
                AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                InitWatch_forAdjustHand();
                break;
            case WatchMode.GuideCategory:
                this.mWatchBody = new CasioImage()
                {
                    Source  = GetImageSource(mParts_Body_Guide),
                    Opacity = mParts_Body_Guide.Opacity,
                };
                AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
                InitWatch_forGuideCategory();
                break;
            case WatchMode.BtOnGuidance:
                this.mWatchBody = new CasioImage()
                {
                    Source  = GetImageSource(mParts_Body_Bg),
                    Opacity = mParts_Body_Bg.Opacity,
                };
                CreateParts_simple(mParts_Face_BaseLayer);
                AddChildrenOrigin(mParts_Body_Bg, mWatchBody);
                InitWatch_forBluetoothOn();
                break;
            // Any mode not listed above gets only the guide body; InitWatch records the display
            // mode and builds no face, LCD or hand parts.
            default:
                this.mWatchBody = new CasioImage()
                {
                    Source  = GetImageSource(mParts_Body_Guide),
                    Opacity = mParts_Body_Guide.Opacity,
                };
                AddChildrenOrigin(mParts_Body_Guide, mWatchBody);
                InitWatch(mCurrentWatchMode);
                break;
        }
        AddChildrenRelativeWatchBodyForFlashLayer(); // ストロボ発光レイヤを表示する。

    } /// WatchViewQXR510

    /// <summary>
    /// DigitPos.NumDigit counts the slots from AmPm (0) to Week (11), so the digit array has 12
    /// entries.
    /// </summary>
    protected override int DigitalArraySize { get { return (int)DigitPos.NumDigit; } }

    /// <summary>
    /// These are the three hand types, the same three keys that every hand set built in this class
    /// holds.
    /// </summary>
    override protected List<HandType> HandTypes()
    {
        return mHandTypes;
    } /// HandTypes

    /// <summary>
    /// Only the minute and hour hands are listed here; the function hand is left out, as it is in
    /// HandTypes4Copy.
    /// </summary>
    override protected List<HandType> FlashHandTypes()
    {
        return mFlashHandTypes;
    } /// FlashHandTypes

    override protected List<HandType> HandTypes4Copy()
    {
        return mHandTypes4Copy;
    } /// HandTypes4Copy

    /// <summary>
    /// This value equals the 200 size that WPartsQXR510 gives the Face category.
    /// </summary>
    override protected double FlashGlassSize()
    {
        return 200;
    }

    /// <summary>
    /// Stores both times for Prepare4Transition, then turns the hour and minute hands of the
    /// current display sub-mode and redraws its LCD digits. The world time affects only the digits
    /// of WorldTimeTop.
    /// </summary>
    public override void Update(DateTime aHomeTime, DateTime aWorldTime)
    {
        mHomeCityDateTime  = aHomeTime;
        mWorldCityDateTime = aWorldTime;
        AdJustHandsHomeTime(mCurrentWatchDisplayMode, aHomeTime);
        ChangeDigitArrayImage(mCurrentWatchDisplayMode, aHomeTime, aWorldTime);
    } /// Update

    /// <summary>
    /// The digital hand types write into the LCD parts of the current display sub-mode. Every other
    /// type turns the analog hand of that type in the sub-mode's hand set, and nothing happens when
    /// the sub-mode has no hand set.
    /// </summary>
    internal override void AdjustHand(HandType aHandType, double aValue)
    {
        switch (aHandType)
        {
            case HandType.AmPm:
                {
                    // The cast truncates toward zero, so 13.9 counts as hour 13.
                    var lIntValue = (int)aValue;
                    // aValue is taken as an hour from 0 to 24. Hours 0 to 11 and 24 give 0 (AM)
                    // and hours 12 to 23 give 1 (PM), which is the index into Time_AMPM, whose
                    // index 1 is the P mark.
                    var lAmPm = (lIntValue < 12 || lIntValue == 24) ? 0 : 1;
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.AmPm, lAmPm);

                    // Turns the hour into a 1 to 12 display hour but leaves 0 as 0. For example,
                    // 13 gives (12 % 12) + 1 = 1, 12 gives 12, and 24 gives 12 shown as AM.
                    lIntValue = (lIntValue == 0) ? lIntValue : (lIntValue - 1) % 12 + 1;
                    ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Hour, lIntValue);
                }
                break;
            case HandType.Hour:
                // C# % keeps the sign of its left operand, so a negative value stays negative. Its
                // '-' character then gives index -1 when ChangeDigitalPartImage splits the value
                // into digits.
                ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Hour, (int)aValue % 24);
                break;
            case HandType.Minute1:
                ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Minute, (int)aValue % 60);
                break;
            case HandType.Second1:
                ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Second, (int)aValue % 60);
                break;
            default:
                var lHandMap = GetHandMap(mCurrentWatchDisplayMode);
                if(lHandMap != null)
                {
                    ChangeImageAngle(lHandMap, aHandType, aValue);
                }
                break;
        }
    } /// AdjustHand

    /// <summary>
    /// A null city is ignored. Only the WorldTimeTop DST mark follows the world city's DST flag,
    /// and nothing changes if that sub-mode has no DST mark registered.
    /// </summary>
    override internal void AdjustWorldCity(City aCity)
    {
        if (aCity == null) { return; }
        Log.Debug("", "WatchViewQXR510.AdjustWorldCity() : Dst={0}", aCity.CityTimeInfo.Dst);
        PartAndView lPartAndView;
        if (mModeDSTMarkMap.TryGetValue(WatchMode.CasioMenu_WorldTimeTop, out lPartAndView))
        {
            ChangeAlternativeImage(lPartAndView, aCity.CityTimeInfo.Dst);
        }
    } /// AdjustWorldCity

    /// <summary>
    /// Applies the home city's DST flag to the DST mark of every sub-mode except WorldTimeTop,
    /// which AdjustWorldCity sets.
    /// </summary>
    override internal void AdjustHomeCity(City aCity)
    {
        if (aCity == null) { return; }
        Log.Debug("", "WatchViewQXR510.AdjustHomeCity() : Dst={0}", aCity.CityTimeInfo.Dst);
        var lDst = aCity.CityTimeInfo.Dst;
        foreach (var lModeDstMark in mModeDSTMarkMap)
        {
            if (lModeDstMark.Key != WatchMode.CasioMenu_WorldTimeTop)
            {
                ChangeAlternativeImage(lModeDstMark.Value, lDst);
            }
        }
    } /// AdjustHomeCity

    /// <summary>
    /// For non-negative input, aValue % 7 gives 0 to 6. ChangeDigitalPartImage uses that number
    /// directly as the image index of the single Week part, not split into two digits.
    /// </summary>
    override internal void AdjustWeek(double aValue)
    {
        ChangeDigitalPartImage(mCurrentWatchDisplayMode, DigitalPart.Week, (int)aValue % 7);
    } /// AdjustWeek

    /// <summary>
    /// Maps unit steps linearly to degrees: -120 plus 2 degrees per unit. Unit 0 gives -120, and
    /// unit 163 gives 206, the WT_ANGLE position.
    /// </summary>
    override internal double GetFunctionAngle(int aUnit)
    {
        return FuncHandAngles.FUNC_START_ANGLE + FuncHandAngles.FUNC_STEP_ANGLE * aUnit;
    } /// GetFunctionAngle

    /// <summary>
    /// Redraws the target sub-mode's digits from the times that Update last stored. Before the
    /// first Update call, both stored times are still default(DateTime), so every field shows as
    /// zero.
    /// </summary>
    override internal void Prepare4Transition(WatchMode aWatchMode)
    {
        InitDigitArrayIndex(aWatchMode);
        ChangeDigitArrayImage(aWatchMode, mHomeCityDateTime, mWorldCityDateTime);
    } /// Prepare4Transition
    
    #region change watch display mode
    /// <summary>
    /// This acts only when the view was built for CasioMenu, so a sub-mode key from another top
    /// mode is never applied here.
    /// </summary>
    override internal void ChangeCasioMenuMode(WatchMode aWatchMode)
    {
        if (mCurrentWatchMode != WatchMode.CasioMenu) { return; }
        Log.Debug("", "WatchViewQXR510.ChangeDordarioMenuMode({0})", aWatchMode);
        // Setting the display sub-mode first makes later Update, AdjustHand and AdjustWeek calls
        // write to this sub-mode's parts.
        mCurrentWatchDisplayMode = aWatchMode;
        ChangePartsVisibleProperty(aWatchMode);
			
        //---- Normal and Dial
        mWatchModeFrom = WatchMode.Default;
        mWatchModeTo   = WatchMode.Default;
        // Each image list is cleared before its reference is dropped, so the next transition
        // starts with no cached images. The ?. operator skips lists that are already null.
        mImageFrom?.Clear();
        mImageFrom = null;
        mImageTo?.Clear();
        mImageTo = null;
        InitDigitArrayIndex(aWatchMode);
    } /// ChangeCasioMenuMode

    /// <summary>
    /// This acts only for a view built in AdjustHand. The hour and minute hands go back to the
    /// home-time defaults of HandAngles. The function hand is set to 216 degrees in every sub-mode
    /// except AdjustHand_Execute_Hand3, where it keeps its current angle.
    /// </summary>
    override internal void ChangeAdjustHandMode(WatchMode aWatchMode)
    {
        if(mCurrentWatchMode != WatchMode.AdjustHand) { return; }

        Log.Debug("", "WatchViewQXR510.ChangeAdjustHandMode({0})", aWatchMode);
        mCurrentWatchDisplayMode = aWatchMode;
        var lHandMap = GetHandMap(mCurrentWatchDisplayMode);

        // aWatchMode に調整針があれば他の針を初期値に設定する。
        //  ※ 設定秒数の針を初期値にすることを前提にコードを書いている。
        var lDefaultAngles = new HandAngles(HandAngles.HWType.HomeTime);
        AdJustHandsHomeTime(lHandMap, lDefaultAngles);
        switch (mCurrentWatchDisplayMode)
        {
            case WatchMode.AdjustHand_Execute_Hand3:
                break;
            default:
                ChangeImageAngle(lHandMap, HandType.Function, 216);
                break;
        }
        ChangePartsVisiblePropertyWOOpacity(mCurrentWatchDisplayMode);
        InitDigitArrayIndex(aWatchMode);
    } /// ChangeAdjustHandMode

    /// <summary>
    /// This acts only for a view built in GuideCategory. InitWatch_forGuideCategory registers no
    /// parts itself, so the visibility pass has nothing of this class's to switch.
    /// </summary>
    override internal void ChangeGuideCategory(WatchMode aWatchMode)
    {
        if (mCurrentWatchMode != WatchMode.GuideCategory) { return; }
        Log.Debug("", "WatchViewQXR510.ChangeGuideCategory({0})", aWatchMode);
        mCurrentWatchDisplayMode = aWatchMode;
        ChangePartsVisibleProperty(mCurrentWatchDisplayMode);
    } /// ChangeGuideCategory

    #endregion
    /// <summary>
    /// Used for modes with no builder of their own; it only records the display sub-mode.
    /// </summary>
    override protected void InitWatch(WatchMode aWatchMode)
    {
        mCurrentWatchDisplayMode = aWatchMode;
    } /// InitWatch

    /// <summary>
    /// Builds the LCD and hand layers once for each CasioMenu sub-mode (GuideTop, StopWatchTop,
    /// WorldTimeTop, UtilityTop) and registers each copy under its sub-mode, so
    /// ChangePartsVisibleProperty can show one set at a time. The dial, function base and
    /// TokijiLayer parts are created once under CasioMenu rather than per sub-mode.
    /// </summary>
    override protected void InitWatch_forCasioMenu()
    {
        //---- Modechange設定が無いものはそのまま貼る。
        CreateParts(WatchMode.CasioMenu, mFace_MojibanLayer);

        // 一時時計モードなどの初めの構造 - LCD部
        CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Base);
        CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Base);
        CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Base);
        CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Base);

        // 一時時計モードなどの初めの構造 - LCD部映像(_ManyParts)
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Parts);
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Parts);
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Parts);
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Parts);

        // Each sub-mode gets its own copy of the marks and digits. WorldTimeTop receives the blue
        // variants because InitWatchParts gave it its own entries.
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mFace_LCD_Digital);
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mFace_LCD_Digital);
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mFace_LCD_Digital);
        CreatePartsFromListAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mFace_LCD_Digital);

        CreateParts(WatchMode.CasioMenu, mFace_FuncBaseLayer);
        CreateParts(WatchMode.CasioMenu, mFace_TokijiLayer);

        // 機能針、ホーム都市針
        CasioImage lFuncHandGuide      = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_Function);
        CasioImage lFuncHandStopWatch  = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_Function);
        CasioImage lFuncHandWorldTime  = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_Function);
        CasioImage lFuncHandUtility    = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_Function);

        CasioImage lHomeTimeH12_Guide     = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeHour12);
        CasioImage lHomeTimeH12_StopWatch = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeHour12);
        CasioImage lHomeTimeH12_WorldTime = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeHour12);
        CasioImage lHomeTimeH12_Utility   = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeHour12);

        CasioImage lHomeTimeM_Guide     = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_GuideTop, mHand_HomeTimeMinute);
        CasioImage lHomeTimeM_StopWatch = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_StopWatchTop, mHand_HomeTimeMinute);
        CasioImage lHomeTimeM_WorldTime = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_WorldTimeTop, mHand_HomeTimeMinute);
        CasioImage lHomeTimeM_Utility   = CreatePartsAndSetModChgLst(WatchMode.CasioMenu_UtilityTop, mHand_HomeTimeMinute);

        // The keys match mHandTypes, so each sub-mode's hand set holds exactly this model's three
        // hands.
        var lGuideHandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHandGuide },
            { HandType.Hour12,   lHomeTimeH12_Guide },
            { HandType.Minute,   lHomeTimeM_Guide },
        };
        // Dictionary.Add throws on a duplicate key, so each sub-mode gets exactly one hand set and
        // this method can run only once per view.
        mModeChangeHandSetMap.Add(WatchMode.CasioMenu_GuideTop, lGuideHandSets);
        ChangeImageAngle(lGuideHandSets, HandType.Function, FuncHandAngles.FUNC_START_ANGLE);

        var lStopWatchHandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHandStopWatch },
            { HandType.Hour12,   lHomeTimeH12_StopWatch },
            { HandType.Minute,   lHomeTimeM_StopWatch },
        };
        mModeChangeHandSetMap.Add(WatchMode.CasioMenu_StopWatchTop, lStopWatchHandSets);
        ChangeImageAngle(lStopWatchHandSets, HandType.Function, FuncHandAngles.FUNC_START_ANGLE);

        var lWorldTimeHandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHandWorldTime },
            { HandType.Hour12,   lHomeTimeH12_WorldTime },
            { HandType.Minute,   lHomeTimeM_WorldTime },
        };
        mModeChangeHandSetMap.Add(WatchMode.CasioMenu_WorldTimeTop, lWorldTimeHandSets);
        // The world-time function hand starts at WT_ANGLE (206 degrees); the other three sub-modes
        // start at FUNC_START_ANGLE (-120 degrees).
        ChangeImageAngle(lWorldTimeHandSets, HandType.Function, FuncHandAngles.WT_ANGLE);

        var lUtilityHandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHandUtility },
            { HandType.Hour12,   lHomeTimeH12_Utility },
            { HandType.Minute,   lHomeTimeM_Utility },
        };
        mModeChangeHandSetMap.Add(WatchMode.CasioMenu_UtilityTop, lUtilityHandSets);
        ChangeImageAngle(lUtilityHandSets, HandType.Function, FuncHandAngles.FUNC_START_ANGLE);

        // The DST marks stay off until AdjustHomeCity or AdjustWorldCity supplies a city.
        ChangeAlternativeImage(mModeDSTMarkMap, false);
        ChangeAlternativeImage(mBluetoothMarkMap, false);
    } /// InitWatch_forCasioMenu

    /// <summary>
    /// Builds the dial and LCD base once for AdjustHand, using the half-opacity variants from
    /// InitWatchParts. It then builds one function base, one TokijiLayer part and three hands for
    /// each adjust sub-mode: Select, Execute_Hand1_2 and Execute_Hand3. No LCD digits or marks are
    /// built in this mode, and the hand angles are left for ChangeAdjustHandMode to set.
    /// </summary>
    override protected void InitWatch_forAdjustHand()
    {
        //---- Modechange設定が不要なものはのは最初から貼る。
        // 時刻調整モードの初めの構造 - 文字盤
        CreateParts(WatchMode.AdjustHand, mFace_MojibanLayer);
        
        // 時刻調整モードの初めの構造 - LCD部
        CreateParts(WatchMode.AdjustHand, mFace_LCD_Base);

        // 時刻調整モードの初めの構造 - LCD部映像
        CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_FuncBaseLayer);
        CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mFace_FuncBaseLayer);
        CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mFace_FuncBaseLayer);

        // 時刻調整モードの初めの構造 - 文字盤映像
        CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mFace_TokijiLayer);
        CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mFace_TokijiLayer);
        CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mFace_TokijiLayer);

        // 機能針
        CasioImage lFuncHand_Select   = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_Function);
        CasioImage lFuncHand_1_2      = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_Function);
        CasioImage lFuncHand_3        = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_Function);

        CasioImage lHomeTimeH12_Select   = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeHour12);
        CasioImage lHomeTimeH12_1_2      = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeHour12);
        CasioImage lHomeTimeH12_3        = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeHour12);

        CasioImage lHomeTimeM_Select     = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Select, mHand_HomeTimeMinute);
        CasioImage lHomeTimeM_1_2        = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand1_2, mHand_HomeTimeMinute);
        CasioImage lHomeTimeM_3          = CreatePartsAndSetModChgLst(WatchMode.AdjustHand_Execute_Hand3, mHand_HomeTimeMinute);

        var lSelectHandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHand_Select },
            { HandType.Hour12,   lHomeTimeH12_Select },
            { HandType.Minute,   lHomeTimeM_Select },
        };
        // The three hand sets follow the part choices made in InitWatchParts. In Execute_Hand3 the
        // function hand is white and the hour and minute hands are half-opacity; in
        // Execute_Hand1_2 the function hand is half-opacity and the hour and minute hands are
        // white.
        mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Select, lSelectHandSets);

        var lExecute12HandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHand_1_2 },
            { HandType.Hour12,   lHomeTimeH12_1_2 },
            { HandType.Minute,   lHomeTimeM_1_2 },
        };
        mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand1_2, lExecute12HandSets);

        var lExecute3HandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHand_3 },
            { HandType.Hour12,   lHomeTimeH12_3 },
            { HandType.Minute,   lHomeTimeM_3 },
        };
        mModeChangeHandSetMap.Add(WatchMode.AdjustHand_Execute_Hand3, lExecute3HandSets);
    } /// InitWatch_forAdjustHand

    /// <summary>
    /// Builds nothing, so a GuideCategory view shows only the guide body image and the flash layer
    /// added by the constructor.
    /// </summary>
    override protected void InitWatch_forGuideCategory()
    {
    } /// InitWatch_forGuideCategory

    /// <summary>
    /// Builds a single fixed layout for BtOnGuidance, using CreateParts and CreatePartsFromList
    /// instead of the ModChgLst variants. The display sub-mode is set first to BtOnGuidance, the
    /// same key under which the hand set is registered below.
    /// </summary>
    override protected void InitWatch_forBluetoothOn()
    {
        mCurrentWatchDisplayMode = WatchMode.BtOnGuidance;

        //---- Modechange設定が無いものはそのまま貼る。
        CreateParts(WatchMode.BtOnGuidance, mFace_MojibanLayer);
        
		CreateParts(WatchMode.BtOnGuidance, mFace_LCD_Base);
		// InitWatchParts gives these two maps no BtOnGuidance entry, so only their Default lists
		// are present when these calls run.
		CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Parts);
		CreatePartsFromList(WatchMode.BtOnGuidance, mFace_LCD_Digital);
        CreateParts(WatchMode.BtOnGuidance, mFace_FuncBaseLayer);
        CreateParts(WatchMode.BtOnGuidance, mFace_TokijiLayer);

        // 機能針、ホーム都市針
        CasioImage lFuncHandGuide      = CreateParts(WatchMode.BtOnGuidance, mHand_Function);
        CasioImage lHomeTimeH12_Guide  = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeHour12);
        CasioImage lHomeTimeM_Guide    = CreateParts(WatchMode.BtOnGuidance, mHand_HomeTimeMinute);

        var lGuideHandSets = new Dictionary<HandType, CasioImage>() {
            { HandType.Function, lFuncHandGuide },
            { HandType.Hour12,   lHomeTimeH12_Guide },
            { HandType.Minute,   lHomeTimeM_Guide },
        };
        mModeChangeHandSetMap.Add(WatchMode.BtOnGuidance, lGuideHandSets);
        ChangeImageAngle(lGuideHandSets, HandType.Function, FuncHandAngles.FUNC_START_ANGLE);

        // The DST marks start off until a city is applied.
        ChangeAlternativeImage(mModeDSTMarkMap, false);

        //---- Digital
        InitDigitArrayIndex(WatchMode.BtOnGuidance);
    } /// InitWatch_forBluetoothOn

    /// <summary>
    /// Shows only the parts registered under aWatchMode and hides the registered parts of every
    /// other sub-mode; parts that are not in mModeChangeListMap are left untouched. Shown parts
    /// take the opacity that GetHandOpacity returns for their sub-mode, read once per key.
    /// </summary>
    override protected void ChangePartsVisibleProperty(WatchMode aWatchMode)
    {
        var lKeys = new List<WatchMode>(mModeChangeListMap.Keys);
        for (var i = 0; i < lKeys.Count; i++)
        {
            var lKey = lKeys[i];
            if (mModeChangeListMap.TryGetValue(lKey, out var lPartsAndViewList))
            {
                var lOpacity = GetHandOpacity(lKey);
                foreach (var lPartsAndView in lPartsAndViewList)
                {
                    // 表示非表示を設定
                    lPartsAndView.View.IsVisible = (lKey == aWatchMode);
                    // This compares references against the static part, so only the
                    // mParts_Hand_FuncHand_Half instance keeps its own 0.5 opacity; other
                    // half-opacity parts are overwritten.
                    if ((lPartsAndView.Part != mParts_Hand_FuncHand_Half)
                        && (lKey == aWatchMode))
                    {
                        // 半透明調整
                        lPartsAndView.View.Opacity = lOpacity;
                    }
                }
            }
        }
    } /// ChangePartsVisibleProperty

    #region adjust hands and LCD
    /// <summary>
    /// Turns the hour and minute hands of the given sub-mode to the angles for aDateTime. A
    /// sub-mode without a hand set is skipped.
    /// </summary>
    void AdJustHandsHomeTime(WatchMode aWatchMode, DateTime aDateTime)
    {
        var lHandMap = GetHandMap(aWatchMode);
        if (lHandMap != null)
        {
            AdJustHandsHomeTime(lHandMap, new HandAngles(aDateTime));
        }
    } /// AdJustHandsHomeTime

    /// <summary>
    /// Only the Hour12 and Minute entries are turned; the Function entry keeps its angle.
    /// </summary>
    void AdJustHandsHomeTime(Dictionary<HandType, CasioImage> aHandSet, HandAngles aAngles)
    {
        ChangeImageAngle(aHandSet, HandType.Hour12, aAngles.Hour12Angle);
        ChangeImageAngle(aHandSet, HandType.Minute, aAngles.MinuteAngle);
    } /// AdJustHandsHomeTime
    #endregion
    
    #region LCD
    /// <summary>
    /// Turns a time into one image index per DigitPos slot and passes the whole array to the
    /// sub-mode's digit parts. Both format strings put the fields at fixed character places: place
    /// 0 is the first letter of the AM/PM designator, and places 2-3, 5-6 and 8-9 hold the three
    /// two-digit fields. Slots that a branch does not set stay 0.
    /// </summary>
    void ChangeDigitArrayImage(WatchMode aWatchMode, DateTime aHomeTime, DateTime aWorldTime)
    {
        string sDigits;
        var lDigits = new int[(int)DigitPos.NumDigit];
        switch (aWatchMode)
        {
            // World time shows hour:minute:second. In 12-hour display, 14:05:09 formats as "P 02
            // 05 09", giving AmPm 1, Hour1 0, Hour0 2, Minute1 0, Minute0 5, Second1 0 and Second0
            // 9. The leading hour 0 then picks the blank entry of Digits_0Suppress_Blue.
            case WatchMode.CasioMenu_WorldTimeTop:
                // Time
                if (Is24HourClock)
                {
                    // InvariantCulture fixes the designator to AM/PM and the digits to ASCII, so
                    // the fixed character places and the "AP" lookup hold whatever the device
                    // locale is.
                    sDigits = aWorldTime.ToString("t HH mm ss", System.Globalization.CultureInfo.InvariantCulture);
                    lDigits[(int)DigitPos.AmPm] = (int)DigitPos.AmPm; // 0
                }
                else
                {
                    sDigits = aWorldTime.ToString("t hh mm ss", System.Globalization.CultureInfo.InvariantCulture);
                    // "AP".IndexOf turns the designator letter into 0 for A and 1 for P, the two
                    // indexes of Time_AMPM_Blue.
                    lDigits[(int)DigitPos.AmPm] = "AP".IndexOf(sDigits[0]);
                }
                lDigits[(int)DigitPos.Hour1]    = "0123456789".IndexOf(sDigits[2]);
                lDigits[(int)DigitPos.Hour0]    = "0123456789".IndexOf(sDigits[3]);
                lDigits[(int)DigitPos.Minute1]  = "0123456789".IndexOf(sDigits[5]);
                lDigits[(int)DigitPos.Minute0]  = "0123456789".IndexOf(sDigits[6]);
                lDigits[(int)DigitPos.Second1]  = "0123456789".IndexOf(sDigits[8]);
                lDigits[(int)DigitPos.Second0]  = "0123456789".IndexOf(sDigits[9]);
                // Other digits do not change by the mode.
                break;
            default:
                // The other sub-modes show month, day and seconds of the home time. For example,
                // month 12, day 3 and second 7 at an AM hour format as "A 12 03 07", giving Month1
                // 1, Month0 2, Day1 0, Day0 3, Second1 0 and Second0 7. Month1 uses
                // Digits_0Suppress, so month 3 shows a blank instead of 0, while Day1 uses Digits
                // and shows its 0.
                sDigits = aHomeTime.ToString("t MM dd ss", System.Globalization.CultureInfo.InvariantCulture);
                if (Is24HourClock)
                {
                    lDigits[(int)DigitPos.AmPm] = (int)DigitPos.AmPm; // 0
                }
                else
                {
                    lDigits[(int)DigitPos.AmPm] = "AP".IndexOf(sDigits[0]);
                }
                lDigits[(int)DigitPos.Month1]   = "0123456789".IndexOf(sDigits[2]);
                lDigits[(int)DigitPos.Month0]   = "0123456789".IndexOf(sDigits[3]);
                lDigits[(int)DigitPos.Day1]     = "0123456789".IndexOf(sDigits[5]);
                lDigits[(int)DigitPos.Day0]     = "0123456789".IndexOf(sDigits[6]);
                lDigits[(int)DigitPos.Second1]  = "0123456789".IndexOf(sDigits[8]);
                lDigits[(int)DigitPos.Second0]  = "0123456789".IndexOf(sDigits[9]);
                break;
        }

        // Nothing is drawn for a sub-mode that has no registered digit parts.
        if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out var lPartsOfDigits))
        {
            ChangeAlternativeImage(lPartsOfDigits, lDigits);
        }
    } /// ChangeDigitArrayImage

    /// <summary>
    /// Writes one two-place field. aValue is formatted with "00" and each character becomes an
    /// image index, so 7 becomes 0 and 7. For AmPm and Week the raw value is the only index and the
    /// second place gets no part. Nothing happens when the sub-mode has no digit parts.
    /// </summary>
    void ChangeDigitalPartImage(WatchMode aWatchMode, DigitalPart aPart, int aValue)
    {
        var sValue = aValue.ToString("00");
        var lDigit = new int[2];
        lDigit[0] = "0123456789".IndexOf(sValue[0]);
        lDigit[1] = "0123456789".IndexOf(sValue[1]);
        if (mModeChangeDigitArrayMap.TryGetValue(aWatchMode, out var lPartsOfDigits))
        {
            var lPartsForDigit = new PartAndView[2];
            switch (aPart)
            {
                case DigitalPart.AmPm:
                    lDigit[0] = aValue;
                    lDigit[1] = 0;
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.AmPm];
                    lPartsForDigit[1] = null;
                    break;
                case DigitalPart.Hour:
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.Hour1];
                    lPartsForDigit[1] = lPartsOfDigits[(int)DigitPos.Hour0];
                    break;
                case DigitalPart.Minute:
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.Minute1];
                    lPartsForDigit[1] = lPartsOfDigits[(int)DigitPos.Minute0];
                    break;
                case DigitalPart.Second:
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.Second1];
                    lPartsForDigit[1] = lPartsOfDigits[(int)DigitPos.Second0];
                    break;
                case DigitalPart.Month:
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.Month1];
                    lPartsForDigit[1] = lPartsOfDigits[(int)DigitPos.Month0];
                    break;
                case DigitalPart.Day:
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.Day1];
                    lPartsForDigit[1] = lPartsOfDigits[(int)DigitPos.Day0];
                    break;
                case DigitalPart.Week:
                    lDigit[0] = aValue;
                    lDigit[1] = 0;
                    lPartsForDigit[0] = lPartsOfDigits[(int)DigitPos.Week];
                    lPartsForDigit[1] = null;
                    break;
            }
            // Two parts and two indexes are passed; for AmPm and Week the second part is null.
            ChangeAlternativeImage(lPartsForDigit, lDigit);
        }
    } /// ChangeDigitalPartImage

    /// <summary>
    /// Extends the base registration: after base.AppendModeChangeDigitList runs, Bluetooth-category
    /// parts are also stored by sub-mode so that IsConnected can switch them. The cast needs every
    /// registered part to be a WPartsQXR510, which every static part in this class is. Add throws
    /// if one sub-mode registers a second Bluetooth part.
    /// </summary>
    override protected void AppendModeChangeDigitList(WatchMode aWatchMode, WParts aPart, CasioImage aImage)
    {
        base.AppendModeChangeDigitList(aWatchMode, aPart, aImage);
        var lMyPart = (WPartsQXR510)aPart;
        if (lMyPart.IsBluetoothPart)
        {
            var lPartAndView = new PartAndView(aPart, aImage);
            mBluetoothMarkMap.Add(aWatchMode, lPartAndView);
        }
    } /// AppendModeChangeDigitList
    #endregion
	
    #region init settings
    /// <summary>
    /// Adds the per-sub-mode part variants for the top mode being built. The constructor calls it
    /// once, before the InitWatch_for methods. A second call would throw, because Dictionary.Add
    /// rejects keys that are already present. GuideCategory and all other modes add nothing and use
    /// only the Default entries.
    /// </summary>
    override protected void InitWatchParts(WatchMode aWatchMode)
    {
        switch (aWatchMode)
        {
            case WatchMode.CasioMenu:
                // WorldTimeTop uses the blue LCD base, blue marks and blue hour:minute:second
                // digits, where the other CasioMenu sub-modes use the Default date digits.
                mFace_LCD_Base.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Face_LCD_Blue);
                // GuideTop, StopWatchTop and UtilityTop get the switchable Bluetooth mark,
                // mParts_Face_BT_Swtch, next to the DST and P marks.
                mFace_LCD_Parts.Add(WatchMode.CasioMenu_GuideTop, new List<WParts>() {
                    mParts_Face_DST, mParts_Face_TimeP, mParts_Face_BT_Swtch,
                });
                mFace_LCD_Parts.Add(WatchMode.CasioMenu_StopWatchTop, new List<WParts>() {
                    mParts_Face_DST, mParts_Face_TimeP, mParts_Face_BT_Swtch,
                });
                mFace_LCD_Parts.Add(WatchMode.CasioMenu_WorldTimeTop, new List<WParts>() {
                    mParts_Face_DST_Blue, mParts_Face_TimeP_Blue, mParts_Face_BT_Blue,
                });
                mFace_LCD_Parts.Add(WatchMode.CasioMenu_UtilityTop, new List<WParts>() {
                    mParts_Face_DST, mParts_Face_TimeP, mParts_Face_BT_Swtch,
                });
                var lWorldTimeDigits = new List<WParts>() {
                    mParts_Face_TimeH1_Blue,
                    mParts_Face_TimeH0_Blue,
                    mParts_Face_TimeColon_Blue,
                    mParts_Face_TimeM1_Blue,
                    mParts_Face_TimeM0_Blue,
                    mParts_Face_TimeS1_Blue,
                    mParts_Face_TimeS0_Blue,
                };
                mFace_LCD_Digital.Add(WatchMode.CasioMenu_WorldTimeTop, lWorldTimeDigits);
                mHand_Function.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_FuncHand_WT);
                // White hour and minute hands go to GuideTop, StopWatchTop and WorldTimeTop;
                // UtilityTop is given no entry here.
                mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeHour12_White);
                mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeHour12_White);
                mHand_HomeTimeHour12.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeHour12_White);
                mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_GuideTop, mParts_Hand_HomeTimeMinute_White);
                mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_StopWatchTop, mParts_Hand_HomeTimeMinute_White);
                mHand_HomeTimeMinute.Add(WatchMode.CasioMenu_WorldTimeTop, mParts_Hand_HomeTimeMinute_White);
                break;
            case WatchMode.AdjustHand:
                // AdjustHand builds the dial and LCD base at half opacity. For each adjust
                // sub-mode, the function base, TokijiLayer and hands get the white, white2 or half
                // variant listed here, and the hand sets built in InitWatch_forAdjustHand follow
                // the same choices.
                mFace_MojibanLayer.Add(WatchMode.AdjustHand, mParts_Face_Timepiece_Half);
                mFace_LCD_Base.Add(WatchMode.AdjustHand, mParts_Face_LCD_Half);
                mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_FuncBase_Half);
                mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Face_FuncBase_Half);
                mFace_FuncBaseLayer.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Face_FuncBase_White);
                mFace_TokijiLayer.Add(WatchMode.AdjustHand_Select, mParts_Face_Tokiji_Half);
                mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Face_Tokiji_White2);
                mFace_TokijiLayer.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Face_Tokiji_Half);
                mHand_Function.Add(WatchMode.AdjustHand_Select, mParts_Hand_FuncHand_White);
                mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_FuncHand_Half);
                mHand_Function.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_FuncHand_White);
                mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeHour12_White);
                mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeHour12_White);
                mHand_HomeTimeHour12.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeHour12_Half);
                mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Select, mParts_Hand_HomeTimeMinute_White);
                mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand1_2, mParts_Hand_HomeTimeMinute_White);
                mHand_HomeTimeMinute.Add(WatchMode.AdjustHand_Execute_Hand3, mParts_Hand_HomeTimeMinute_Half);
                break;
            case WatchMode.BtOnGuidance:
                mHand_HomeTimeHour12.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeHour12_White);
                mHand_HomeTimeMinute.Add(WatchMode.BtOnGuidance, mParts_Hand_HomeTimeMinute_White);
                break;
        }
    } /// InitWatchParts

    /// <summary>
    /// Maps every PartsId that the parts of this class use to its image resource name.
    /// Dictionary.Add throws if an id is already present, so this can fill a given resource map
    /// only once.
    /// </summary>
    override protected void InitWatchModelResources()
    {
        mPartsResources.Add(PartsId.L17_w_hand_main_m,        "qx_r510_watch_hand_main_m_normal");
        mPartsResources.Add(PartsId.L17_w_hand_main_m_white,  "qx_r510_watch_hand_main_m_wh");
        mPartsResources.Add(PartsId.L16_w_hand_main_h,        "qx_r510_watch_hand_main_h_normal");
        mPartsResources.Add(PartsId.L16_w_hand_main_h_white,  "qx_r510_watch_hand_main_h_wh");
        mPartsResources.Add(PartsId.L12_w_hand_mode,          "qx_r510_watch_hand_mode");
        mPartsResources.Add(PartsId.L12_w_hand_mode_white,    "qx_r510_watch_hand_mode_wh");
        mPartsResources.Add(PartsId.L11_w_tokiji,             "qx_r510_watch_base_tokiji");
        mPartsResources.Add(PartsId.L11_w_tokiji_white,       "qx_r510_watch_base_tokiji_wh");
        mPartsResources.Add(PartsId.L11_w_tokiji_white2,      "qx_r510_watch_base_tokiji_wh2");
        mPartsResources.Add(PartsId.L10_w_base_mode,          "qx_r510_watch_base_mode");
        mPartsResources.Add(PartsId.L10_w_base_mode_white,    "qx_r510_watch_base_mode_wh");
        mPartsResources.Add(PartsId.L31_w_num_00,             "qx_r510_watch_lcd_num00");
        mPartsResources.Add(PartsId.L31_w_num_00_blue,        "qx_r510_watch_lcd_num00_blue");
        mPartsResources.Add(PartsId.L31_w_num_01,             "qx_r510_watch_lcd_num01");
        mPartsResources.Add(PartsId.L31_w_num_01_blue,        "qx_r510_watch_lcd_num01_blue");
        mPartsResources.Add(PartsId.L31_w_num_02,             "qx_r510_watch_lcd_num02");
        mPartsResources.Add(PartsId.L31_w_num_02_blue,        "qx_r510_watch_lcd_num02_blue");
        mPartsResources.Add(PartsId.L31_w_num_03,             "qx_r510_watch_lcd_num03");
        mPartsResources.Add(PartsId.L31_w_num_03_blue,        "qx_r510_watch_lcd_num03_blue");
        mPartsResources.Add(PartsId.L31_w_num_04,             "qx_r510_watch_lcd_num04");
        mPartsResources.Add(PartsId.L31_w_num_04_blue,        "qx_r510_watch_lcd_num04_blue");
        mPartsResources.Add(PartsId.L31_w_num_05,             "qx_r510_watch_lcd_num05");
        mPartsResources.Add(PartsId.L31_w_num_05_blue,        "qx_r510_watch_lcd_num05_blue");
        mPartsResources.Add(PartsId.L31_w_num_06,             "qx_r510_watch_lcd_num06");
        mPartsResources.Add(PartsId.L31_w_num_06_blue,        "qx_r510_watch_lcd_num06_blue");
        mPartsResources.Add(PartsId.L31_w_num_07,             "qx_r510_watch_lcd_num07");
        mPartsResources.Add(PartsId.L31_w_num_07_blue,        "qx_r510_watch_lcd_num07_blue");
        mPartsResources.Add(PartsId.L31_w_num_08,             "qx_r510_watch_lcd_num08");
        mPartsResources.Add(PartsId.L31_w_num_08_blue,        "qx_r510_watch_lcd_num08_blue");
        mPartsResources.Add(PartsId.L31_w_num_09,             "qx_r510_watch_lcd_num09");
        mPartsResources.Add(PartsId.L31_w_num_09_blue,        "qx_r510_watch_lcd_num09_blue");
        mPartsResources.Add(PartsId.L31_w_sec_00,             "qx_r510_watch_lcd_sec00");
        mPartsResources.Add(PartsId.L31_w_sec_00_blue,        "qx_r510_watch_lcd_sec00_blue");
        mPartsResources.Add(PartsId.L31_w_sec_01,             "qx_r510_watch_lcd_sec01");
        mPartsResources.Add(PartsId.L31_w_sec_01_blue,        "qx_r510_watch_lcd_sec01_blue");
        mPartsResources.Add(PartsId.L31_w_sec_02,             "qx_r510_watch_lcd_sec02");
        mPartsResources.Add(PartsId.L31_w_sec_02_blue,        "qx_r510_watch_lcd_sec02_blue");
        mPartsResources.Add(PartsId.L31_w_sec_03,             "qx_r510_watch_lcd_sec03");
        mPartsResources.Add(PartsId.L31_w_sec_03_blue,        "qx_r510_watch_lcd_sec03_blue");
        mPartsResources.Add(PartsId.L31_w_sec_04,             "qx_r510_watch_lcd_sec04");
        mPartsResources.Add(PartsId.L31_w_sec_04_blue,        "qx_r510_watch_lcd_sec04_blue");
        mPartsResources.Add(PartsId.L31_w_sec_05,             "qx_r510_watch_lcd_sec05");
        mPartsResources.Add(PartsId.L31_w_sec_05_blue,        "qx_r510_watch_lcd_sec05_blue");
        mPartsResources.Add(PartsId.L31_w_sec_06,             "qx_r510_watch_lcd_sec06");
        mPartsResources.Add(PartsId.L31_w_sec_06_blue,        "qx_r510_watch_lcd_sec06_blue");
        mPartsResources.Add(PartsId.L31_w_sec_07,             "qx_r510_watch_lcd_sec07");
        mPartsResources.Add(PartsId.L31_w_sec_07_blue,        "qx_r510_watch_lcd_sec07_blue");
        mPartsResources.Add(PartsId.L31_w_sec_08,             "qx_r510_watch_lcd_sec08");
        mPartsResources.Add(PartsId.L31_w_sec_08_blue,        "qx_r510_watch_lcd_sec08_blue");
        mPartsResources.Add(PartsId.L31_w_sec_09,             "qx_r510_watch_lcd_sec09");
        mPartsResources.Add(PartsId.L31_w_sec_09_blue,        "qx_r510_watch_lcd_sec09_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_dot,            "qx_r510_watch_lcd_dot");
        mPartsResources.Add(PartsId.L31_w_lcd_dot_blue,       "qx_r510_watch_lcd_dot_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_colon,          "qx_r510_watch_lcd_colon");
        mPartsResources.Add(PartsId.L31_w_lcd_colon_blue,     "qx_r510_watch_lcd_colon_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_p,              "qx_r510_watch_lcd_p");
        mPartsResources.Add(PartsId.L31_w_lcd_p_blue,         "qx_r510_watch_lcd_p_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_dst,            "qx_r510_watch_lcd_dst");
        mPartsResources.Add(PartsId.L31_w_lcd_dst_blue,       "qx_r510_watch_lcd_dst_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_ble,            "qx_r510_watch_lcd_bl");
        mPartsResources.Add(PartsId.L31_w_lcd_ble_blue,       "qx_r510_watch_lcd_bl_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_lt,             "qx_r510_watch_lcd_lt");
        mPartsResources.Add(PartsId.L31_w_lcd_lt_blue,        "qx_r510_watch_lcd_lt_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_airplane,       "qx_r510_watch_lcd_fly");
        mPartsResources.Add(PartsId.L31_w_lcd_airplane_blue,  "qx_r510_watch_lcd_fly_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_hnd,            "qx_r510_watch_lcd_hnd");
        mPartsResources.Add(PartsId.L31_w_lcd_hnd_blue,       "qx_r510_watch_lcd_hnd_blue");
        mPartsResources.Add(PartsId.L31_w_lcd_alm_sig,        "qx_r510_watch_lcd_alm_sig");
        mPartsResources.Add(PartsId.L31_w_lcd_alm_sig_blue,   "qx_r510_watch_lcd_alm_sig_blue");
        mPartsResources.Add(PartsId.L8_w_base_lcd,            "qx_r510_watch_base_lcd");
        mPartsResources.Add(PartsId.L8_w_base_lcd_blue,       "qx_r510_watch_base_lcd_blue");
        mPartsResources.Add(PartsId.L4_w_mojiban,             "qx_r510_watch_base_mojiban");
        mPartsResources.Add(PartsId.L2_w_base,                "qx_r510_watch_base");
        mPartsResources.Add(PartsId.L1_w_bg,                  "qx_r510_watch_bg");
        mPartsResources.Add(PartsId.L1_w_guide_base,          "qx_r510_guide_base");
        mPartsResources.Add(PartsId.L0_w_blank,               "");
    } /// InitWatchModelResources

    /// <summary>
    /// In these two-entry tables, index 0 is the blank image and index 1 is the mark, so an index
    /// of 0 or 1 hides or shows the mark. They are declared above the WParts fields that use them
    /// because static fields are initialized in textual order; if they were moved below, AltImages
    /// would be assigned null.
    /// </summary>
    static readonly PartsId[] DSTParts = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_lcd_dst,
    };
    static readonly PartsId[] DSTParts_Blue = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_lcd_dst_blue,
    };
    static readonly PartsId[] Time_AMPM = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_lcd_p,
    };
    static readonly PartsId[] Time_AMPM_Blue = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_lcd_p_blue,
    };
    static readonly PartsId[] BluetoothParts = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_lcd_ble,
    };
    static readonly PartsId[] BluetoothParts_Blue = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_lcd_ble_blue,
    };
    /// <summary>
    /// Ten-entry tables indexed by a digit from 0 to 9; the seconds places use their own image set,
    /// separate from the other digits.
    /// </summary>
    static readonly PartsId[] Digits_Second = new PartsId[]
    {
        PartsId.L31_w_sec_00, PartsId.L31_w_sec_01, PartsId.L31_w_sec_02, PartsId.L31_w_sec_03, PartsId.L31_w_sec_04,
        PartsId.L31_w_sec_05, PartsId.L31_w_sec_06, PartsId.L31_w_sec_07, PartsId.L31_w_sec_08, PartsId.L31_w_sec_09,
    };
    static readonly PartsId[] Digits_Second_Blue = new PartsId[]
    {
        PartsId.L31_w_sec_00_blue, PartsId.L31_w_sec_01_blue, PartsId.L31_w_sec_02_blue, PartsId.L31_w_sec_03_blue, PartsId.L31_w_sec_04_blue,
        PartsId.L31_w_sec_05_blue, PartsId.L31_w_sec_06_blue, PartsId.L31_w_sec_07_blue, PartsId.L31_w_sec_08_blue, PartsId.L31_w_sec_09_blue,
    };
    /// <summary>
    /// Leading-digit tables: index 0 is the blank image instead of a zero, so "03" shows as a blank
    /// followed by 3. They are used for Month1 and for the world-time Hour1.
    /// </summary>
    static readonly PartsId[] Digits_0Suppress = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_num_01, PartsId.L31_w_num_02, PartsId.L31_w_num_03, PartsId.L31_w_num_04, PartsId.L31_w_num_05,
        PartsId.L31_w_num_06, PartsId.L31_w_num_07, PartsId.L31_w_num_08, PartsId.L31_w_num_09,
    };
    static readonly PartsId[] Digits_0Suppress_Blue = new PartsId[]
    {
        PartsId.L0_w_blank,
        PartsId.L31_w_num_01_blue, PartsId.L31_w_num_02_blue, PartsId.L31_w_num_03_blue, PartsId.L31_w_num_04_blue, PartsId.L31_w_num_05_blue,
        PartsId.L31_w_num_06_blue, PartsId.L31_w_num_07_blue, PartsId.L31_w_num_08_blue, PartsId.L31_w_num_09_blue,
    };
    /// <summary>
    /// Full digit tables with a visible zero, used for the places where 0 must show, such as Day1
    /// and Minute1.
    /// </summary>
    static readonly PartsId[] Digits = new PartsId[]
    {
        PartsId.L31_w_num_00, PartsId.L31_w_num_01, PartsId.L31_w_num_02, PartsId.L31_w_num_03, PartsId.L31_w_num_04,
        PartsId.L31_w_num_05, PartsId.L31_w_num_06, PartsId.L31_w_num_07, PartsId.L31_w_num_08, PartsId.L31_w_num_09,
    };
    static readonly PartsId[] Digits_Blue = new PartsId[]
    {
        PartsId.L31_w_num_00_blue, PartsId.L31_w_num_01_blue, PartsId.L31_w_num_02_blue, PartsId.L31_w_num_03_blue, PartsId.L31_w_num_04_blue,
        PartsId.L31_w_num_05_blue, PartsId.L31_w_num_06_blue, PartsId.L31_w_num_07_blue, PartsId.L31_w_num_08_blue, PartsId.L31_w_num_09_blue,
    };
    /// <summary>
    /// Slot numbers of the digit array that ChangeDigitArrayImage builds and that
    /// ChangeDigitalPartImage indexes into. NumDigit (12) is the array length, not a slot.
    /// </summary>
    enum DigitPos
    {
        AmPm = 0,   // 0 or non
        Hour1,      // 0-1
        Hour0,      // 0-9
        Minute1,    // 0-5
        Minute0,    // 0-9
        Second1,    // 0-5
        Second0,    // 0-9
        Month1,     // 0-1
        Month0,     // 0-9
        Day1,       // 0-3
        Day0,       // 0-9
        Week,       // 0-6: [SUN-SAT]
        NumDigit,
    }
    /// <summary>
    /// Chooses which slot or pair of slots ChangeDigitalPartImage writes.
    /// </summary>
    enum DigitalPart
    {
        AmPm = 0,
        Hour,
        Minute,
        Second,
        Month,
        Day,
        Week,
    }

    /// <summary>
    /// These are the hand types of every hand set built in this class.
    /// </summary>
    static readonly List<HandType> mHandTypes = new List<HandType>()
    {
        HandType.Minute,
        HandType.Hour12,
        HandType.Function,
    };
    static readonly List<HandType> mFlashHandTypes = new List<HandType>()
    {
        HandType.Minute,
        HandType.Hour12,
    };
    static readonly List<HandType> mHandTypes4Copy = new List<HandType>()
    {
        HandType.Minute,
        HandType.Hour12,
    };

    /// <summary>
    /// The Outer category gets no geometry from WPartsQXR510, so the width and height come from
    /// this initializer alone.
    /// </summary>
    static readonly WParts mParts_Body_Bg
        = new WPartsQXR510(PartsCate.Outer)
            { ResId   = PartsId.L1_w_bg
                , Width   = WatchViewQXR510.MY_WIDTH
                , Height  = WatchViewQXR510.MY_HEIGHT
            };
    static readonly WParts mParts_Body_Guide
        = new WPartsQXR510(PartsCate.Outer)
            { ResId   = PartsId.L1_w_guide_base
                , Width   = WatchViewQXR510.MY_WIDTH
                , Height  = WatchViewQXR510.MY_HEIGHT
            };
    static readonly WParts mParts_Face_BaseLayer
        = new WPartsQXR510(PartsCate.FaceBaseLayer)
            { ResId   = PartsId.L2_w_base
            };
    static readonly WParts mParts_Face_Timepiece
        = new WPartsQXR510(PartsCate.Face)
            { ResId   = PartsId.L4_w_mojiban
            };
    /// <summary>
    /// Half variants reuse the normal image with Opacity 0.5. The object initializer runs after the
    /// WPartsQXR510 constructor, so any value set here overrides the category default.
    /// </summary>
    static readonly WParts mParts_Face_Timepiece_Half
        = new WPartsQXR510(PartsCate.Face)
            { ResId   = PartsId.L4_w_mojiban, Opacity = 0.5
            };
    static readonly WParts mParts_Face_LCD
        = new WPartsQXR510(PartsCate.LCDWindow)
            { ResId   = PartsId.L8_w_base_lcd
            };
    static readonly WParts mParts_Face_LCD_Blue
        = new WPartsQXR510(PartsCate.LCDWindow)
            { ResId   = PartsId.L8_w_base_lcd_blue
            };
    static readonly WParts mParts_Face_LCD_Half
        = new WPartsQXR510(PartsCate.LCDWindow)
            { ResId   = PartsId.L8_w_base_lcd,
              Opacity = 0.5
            };
	static readonly WParts mParts_Face_DST
        = new WPartsQXR510(PartsCate.TimeDST)
            { ResId   = PartsId.L31_w_lcd_dst,
              AltImages = DSTParts
            };
    static readonly WParts mParts_Face_DST_Blue
        = new WPartsQXR510(PartsCate.TimeDST)
            { ResId   = PartsId.L31_w_lcd_dst_blue,
              AltImages = DSTParts_Blue
            };
    static readonly WParts mParts_Face_TimeP
        = new WPartsQXR510(PartsCate.TimeP)
            { ResId   = PartsId.L31_w_lcd_p,
              AltImages = Time_AMPM,
              DigitPos  = (int)DigitPos.AmPm
            };
    static readonly WParts mParts_Face_TimeP_Blue
        = new WPartsQXR510(PartsCate.TimeP)
            { ResId   = PartsId.L31_w_lcd_p_blue,
              AltImages = Time_AMPM_Blue,
              DigitPos  = (int)DigitPos.AmPm
            };
    static readonly WParts mParts_Face_BT
        = new WPartsQXR510(PartsCate.LCDBluetooth)
            { ResId   = PartsId.L31_w_lcd_ble
            };
    static readonly WParts mParts_Face_BT_Blue
        = new WPartsQXR510(PartsCate.LCDBluetooth)
            { ResId   = PartsId.L31_w_lcd_ble_blue,
              AltImages = BluetoothParts_Blue,
            };
    /// <summary>
    /// This part starts with the blank image, and its AltImages let the Bluetooth state switch the
    /// mark on and off.
    /// </summary>
    static readonly WParts mParts_Face_BT_Swtch
        = new WPartsQXR510(PartsCate.LCDBluetooth)
            { ResId   = PartsId.L0_w_blank,
              AltImages = BluetoothParts
            };
    /// <summary>
    /// The seconds digits are 7 wide and sit 9 apart (-57.5 and -48.5); each one's OffsetX
    /// overrides the FaceSecond default.
    /// </summary>
    static readonly WParts mParts_Face_TimeS1
        = new WPartsQXR510(PartsCate.FaceSecond)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Second,
              DigitPos  = (int)DigitPos.Second1,
              OffsetX   = -57.5,
            };
    static readonly WParts mParts_Face_TimeS0
        = new WPartsQXR510(PartsCate.FaceSecond)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Second,
              DigitPos  = (int)DigitPos.Second0,
              OffsetX   = -48.5,
            };
    static readonly WParts mParts_Face_TimeS1_Blue
        = new WPartsQXR510(PartsCate.FaceSecond)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Second_Blue,
              DigitPos  = (int)DigitPos.Second1,
              OffsetX   = -57.5,
            };
    static readonly WParts mParts_Face_TimeS0_Blue
        = new WPartsQXR510(PartsCate.FaceSecond)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Second_Blue,
              DigitPos  = (int)DigitPos.Second0,
              OffsetX   = -48.5,
            };
    /// <summary>
    /// Month and day digits are 8 wide and sit 8 apart in each pair (-25.5 and -17.5, then -4.5 and
    /// 3.5). The 13 gap between the pairs holds the 5-wide date dot at -12.5. The world-time hour
    /// and minute digits use the same places around the colon.
    /// </summary>
    static readonly WParts mParts_Face_DateM1
        = new WPartsQXR510(PartsCate.FaceDate)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_0Suppress,
              DigitPos  = (int)DigitPos.Month1,
              OffsetX   = -25.5,
            };
    static readonly WParts mParts_Face_DateM0
        = new WPartsQXR510(PartsCate.FaceDate)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits,
              DigitPos  = (int)DigitPos.Month0,
              OffsetX   = -17.5,
            };
    static readonly WParts mParts_Face_DateDot
        = new WPartsQXR510(PartsCate.DateDot)
            { ResId   = PartsId.L31_w_lcd_dot
            };
    static readonly WParts mParts_Face_DateD1
        = new WPartsQXR510(PartsCate.FaceDate)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits,
              DigitPos  = (int)DigitPos.Day1,
              OffsetX   = -4.5,
            };
    static readonly WParts mParts_Face_DateD0
        = new WPartsQXR510(PartsCate.FaceDate)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits,
              DigitPos  = (int)DigitPos.Day0,
              OffsetX   = 3.5,
            };
    /// <summary>
    /// The world-time hour and minute use the FaceTime category with the same box as the date
    /// digits, so only the image tables and DigitPos slots differ from the month and day parts.
    /// </summary>
    static readonly WParts mParts_Face_TimeH1_Blue
        = new WPartsQXR510(PartsCate.FaceTime)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_0Suppress_Blue,
              DigitPos  = (int)DigitPos.Hour1,
              OffsetX   = -25.5,
            };
    static readonly WParts mParts_Face_TimeH0_Blue
        = new WPartsQXR510(PartsCate.FaceTime)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Blue,
              DigitPos  = (int)DigitPos.Hour0,
              OffsetX   = -17.5,
            };
    static readonly WParts mParts_Face_TimeColon_Blue
        = new WPartsQXR510(PartsCate.TimeColon)
            { ResId   = PartsId.L31_w_lcd_colon_blue
            };
    static readonly WParts mParts_Face_TimeM1_Blue
        = new WPartsQXR510(PartsCate.FaceTime)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Blue,
              DigitPos  = (int)DigitPos.Minute1,
              OffsetX   = -4.5,
            };
    static readonly WParts mParts_Face_TimeM0_Blue
        = new WPartsQXR510(PartsCate.FaceTime)
            { ResId   = PartsId.L0_w_blank,
              AltImages = Digits_Blue,
              DigitPos  = (int)DigitPos.Minute0,
              OffsetX   = 3.5,
            };
    static readonly WParts mParts_Face_FuncBase
        = new WPartsQXR510(PartsCate.FunctionWindow)
            { ResId   = PartsId.L10_w_base_mode
            };
    static readonly WParts mParts_Face_FuncBase_White
        = new WPartsQXR510(PartsCate.FunctionWindow)
            { ResId   = PartsId.L10_w_base_mode_white
            };
    static readonly WParts mParts_Face_FuncBase_Half
        = new WPartsQXR510(PartsCate.FunctionWindow)
            { ResId   = PartsId.L10_w_base_mode, Opacity = 0.5
            };
    static readonly WParts mParts_Face_Tokiji_Inactive
        = new WPartsQXR510(PartsCate.TokijiLayer)
            { ResId   = PartsId.L11_w_tokiji,
            };
    static readonly WParts mParts_Face_Tokiji_White
        = new WPartsQXR510(PartsCate.TokijiLayer)
            { ResId   = PartsId.L11_w_tokiji_white,
            };
    static readonly WParts mParts_Face_Tokiji_White2
        = new WPartsQXR510(PartsCate.TokijiLayer)
            { ResId   = PartsId.L11_w_tokiji_white2
            };
    static readonly WParts mParts_Face_Tokiji_Half
        = new WPartsQXR510(PartsCate.TokijiLayer)
            { ResId   = PartsId.L11_w_tokiji, Opacity = 0.5
            };
    static readonly WParts mParts_Hand_FuncHand
        = new WPartsQXR510(PartsCate.FunctionHand)
            { ResId   = PartsId.L12_w_hand_mode,
              DigitPos  = 0
            };
    static readonly WParts mParts_Hand_FuncHand_White
        = new WPartsQXR510(PartsCate.FunctionHand)
            { ResId   = PartsId.L12_w_hand_mode_white,
              DigitPos  = 1
            };
    static readonly WParts mParts_Hand_FuncHand_Half
        = new WPartsQXR510(PartsCate.FunctionHand)
            { ResId   = PartsId.L12_w_hand_mode,
              Opacity = 0.5,
              DigitPos  = 2
            };
    static readonly WParts mParts_Hand_FuncHand_WT
        = new WPartsQXR510(PartsCate.FunctionHand)
            { ResId       = PartsId.L12_w_hand_mode,
              DigitPos  = 3
            };
    static readonly WParts mParts_Hand_HomeTimeHour12
        = new WPartsQXR510(PartsCate.HomeTimeHands)
            { ResId   = PartsId.L16_w_hand_main_h,
            };
    static readonly WParts mParts_Hand_HomeTimeHour12_White
        = new WPartsQXR510(PartsCate.HomeTimeHands)
            { ResId   = PartsId.L16_w_hand_main_h_white,
            };
    static readonly WParts mParts_Hand_HomeTimeHour12_Half
        = new WPartsQXR510(PartsCate.HomeTimeHands)
            { ResId   = PartsId.L16_w_hand_main_h,
              Opacity = 0.5,
            };
    static readonly WParts mParts_Hand_HomeTimeMinute
        = new WPartsQXR510(PartsCate.HomeTimeHands)
            { ResId   = PartsId.L17_w_hand_main_m,
            };
    static readonly WParts mParts_Hand_HomeTimeMinute_White
        = new WPartsQXR510(PartsCate.HomeTimeHands)
            { ResId   = PartsId.L17_w_hand_main_m_white,
            };
    static readonly WParts mParts_Hand_HomeTimeMinute_Half
        = new WPartsQXR510(PartsCate.HomeTimeHands)
            { ResId   = PartsId.L17_w_hand_main_m,
              Opacity = 0.5,
            };

    /// <summary>
    /// The constructor sets size, offset and anchor edges from the category. The properties sort
    /// categories into flash hands, digital digits, DST marks and Bluetooth marks for the view
    /// code.
    /// </summary>
    class WPartsQXR510 : WParts
    {
        /// <summary>
        /// Only the function-hand and home-time-hand categories count as flash hands.
        /// </summary>
        internal override bool IsFlashHands => (mPartsCategory == PartsCate.FunctionHand)
                                               || (mPartsCategory == PartsCate.HomeTimeHands);
        /// <summary>
        /// Besides TimeP, any category whose enum value lies from FaceSecond to DateDot inclusive
        /// counts as a digit, so the result depends on the declaration order of PartsCate.
        /// </summary>
        internal override bool IsDigitalDigit  => (mPartsCategory == PartsCate.TimeP)
                                                  || ((mPartsCategory >= PartsCate.FaceSecond)
                                                      && (mPartsCategory <= PartsCate.DateDot));
        /// <summary>
        /// DST marks are found by category alone, so both the normal and the blue DST parts
        /// qualify.
        /// </summary>
        internal override bool IsDSTPart => (mPartsCategory == PartsCate.TimeDST);
        /// <summary>
        /// AppendModeChangeDigitList reads this to collect the Bluetooth marks.
        /// </summary>
        internal bool IsBluetoothPart => (mPartsCategory == PartsCate.LCDBluetooth);

        internal
        WPartsQXR510(PartsCate aPartCategory)
        : base(aPartCategory)
        {
            // Square categories set mSize and use it for both width and height. Mark, separator
            // and digit categories set an explicit box and anchor edges instead. Categories with
            // no case, such as Outer, get nothing here.
            switch (mPartsCategory)
            {
                case PartsCate.Face:
                    mSize = 200;
                    OffsetX = 0.0;
                    OffsetY = 0.0;
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.FunctionWindow:
                    mSize = 90;
                    OffsetX = 0.0;
                    // The function window and the function hand share OffsetY 42.5, so the 60-wide
                    // hand is placed at the same offset as the 90-wide window.
                    OffsetY = 42.5;
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.FunctionHand:
                    mSize = 60;
                    OffsetX = 0.0;
                    OffsetY = 42.5;
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.HomeTimeHands:
                    mSize = 140;
                    OffsetX = 0.0;
                    OffsetY = 0.0;
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.FaceBaseLayer:
                    mSize = 180;
                    OffsetX = 0.0;
                    OffsetY = 0.0;
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.TokijiLayer:
                    mSize = 190;
                    OffsetX = 0.0;
                    OffsetY = 0.0;
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.WatchOutSide:
                    OffsetX = 0.0;
                    OffsetY = 0.0;
                    Width = WatchViewQXR510.MY_WIDTH + 10;
                    Height = WatchViewQXR510.MY_WIDTH;
                    break;
                case PartsCate.LCDWindow:
                    mSize = 90;
                    // The LCD window is 90 square, moved 24.5 left and 20.5 up from the default
                    // place.
                    OffsetX = -24.5;
                    OffsetY = -20.5; 
                    Width = mSize;
                    Height = mSize;
                    break;
                case PartsCate.LCDBluetooth:
                case PartsCate.TimeDST:
                case PartsCate.TimeP:
                    // The DST, P and Bluetooth marks share one 45 by 35 box anchored at its
                    // top-left corner, so all three fall in the same LCD area.
                    OffsetX = -59.5; // -60.0 +0.5
                    OffsetY = -42.5; // -21.0 -21.5
                    Width = 45;
                    Height = 35;
                    IsLeftOrigin = true;
                    IsTopOrigin = true;
                    break;
                case PartsCate.TimeColon:
                case PartsCate.DateDot:
                    // The colon and the date dot share a 5 by 15 box anchored at its top-right
                    // corner.
                    OffsetX = -12.5;
                    OffsetY = -50.5;
                    Width = 5;
                    Height = 15;
                    IsRightOrigin = true;
                    IsTopOrigin = true;
                    break;
                case PartsCate.FaceSecond:
                    OffsetX = -57.5; // -58.0 +0.5
                    OffsetY = 7.5; // 8.0 -0.5
                    Width = 7;
                    Height = 15;
                    IsLeftOrigin = true;
                    IsBottomOrigin = true;
                    break;
				default:
					// FaceTime and FaceDate digits default to an 8 by 15 box anchored at its
					// top-right corner; each digit part overrides OffsetX for its place.
					if((mPartsCategory == PartsCate.FaceTime) || (mPartsCategory == PartsCate.FaceDate))
                    {
						OffsetX = 3.5; // 3.0 +0.5
                        OffsetY = -50.5; // -49.5 -1
						Width = 8;
						Height = 15;
						IsRightOrigin = true;
						IsTopOrigin = true;
					}
					break;
            }
        } /// WPartsQXR510
    } /// class WPartsQXR510

    /// <summary>
    /// One step is 1 × 360 / 180 = 2 degrees from a start of -120. So AL_ANGLE is -120 + 2 × 152 =
    /// 184 and WT_ANGLE is -120 + 2 × 163 = 206.
    /// </summary>
    static class FuncHandAngles
    {
        private const double DEGREE_CIRCLE = 360.0;
        private const int STEP_COUNT = 180;
        private const int AL_SCALE = 152;
        private const int WT_SCALE = 163;
        private const int FUNC_UNIT_SCALE = 1;

        internal const double FUNC_START_ANGLE = -120.0;
        /// <summary>
        /// This expression evaluates to 2.0, because the int scale times the double 360.0 gives
        /// 360.0 before the division by 180.
        /// </summary>
        internal const double FUNC_STEP_ANGLE  = FUNC_UNIT_SCALE * DEGREE_CIRCLE / STEP_COUNT;
        internal const double AL_ANGLE = FUNC_START_ANGLE + FUNC_STEP_ANGLE * AL_SCALE;
        internal const double WT_ANGLE = FUNC_START_ANGLE + FUNC_STEP_ANGLE * WT_SCALE;

        internal const double ADJUST_ANGLE = 216.0;
    } /// class FuncHandAngles
    #endregion
} /// class WatchViewQXR510
}
