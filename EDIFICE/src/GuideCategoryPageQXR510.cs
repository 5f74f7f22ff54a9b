/*
 * Builds the QXR510 guide category page: a category bar, a guide image and watch view per
 * category, and the balloons, labels, tap areas and link buttons of each category's detail layout.
 * mCategories and mWatchModes are parallel tables that fix the category order. InitializeView
 * fills mGuideContent and creates mDetailLabels. The SetGuideLabels methods add views to
 * mDetailLayouts under LabelId keys, and the LayoutGuideLabels methods read those keys back to
 * place each view. LayoutLabels then selects category 0 and drops mDetailLabels, so creation must
 * come before layout. Tap handlers cycle the time modes, open the connect or schedule guide, or
 * open a web page after confirmation.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using CasioEventLogger;
using CASIO_Lib;
using System.Collections.Generic;
using CASIO_UI_Kit;
using AdobeAnalytics;

namespace EDIFICE
{
	/// <summary>
	/// QXR510モデルのガイドカテゴリページ
	/// </summary>
	class GuideCategoryPageQXR510 : GuideCategoryPage
	{
		/** 個々のWatchModuleに依存する定数 */
		const string WATCH_MODULE = "5638";
		/// <summary>
		/// WATCH_MODEL selects the body in WatchView.Create. It and WATCH_MODULE are also copied
		/// onto every OpenWebSiteButton, so changing either one affects both the watch drawing and
		/// all seven link buttons.
		/// </summary>
		const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR510;
		/// <summary>
		/// CATEGORY_BAR_HEIGHT enters three calculations: the bar's HeightRequest through
		/// CategoryBarHeight, the shift in CalcWatchTopYpos, and the remaining space in
		/// DetailViewHeight. Changing it resizes the tabs and moves every guide image, the watch
		/// body and every label by the same amount.
		/// </summary>
		const double CATEGORY_BAR_HEIGHT = 61.5;
		/// <summary>
		/// CATEGORY_BAR_COLUMN sets only the bottom tab row: its item width of 1/3 and its two
		/// dividers. The top row is fixed at two columns inside CategoryBarLayout. It also sets the
		/// visible limit there, 3 + 2 = 5 tabs.
		/// </summary>
		const int CATEGORY_BAR_COLUMN = 3;
		/// <summary>
		/// With two rows, each tab is half the bar high (itemHeight 0.5), and the horizontal
		/// divider loop draws row + 1 = 3 lines.
		/// </summary>
		const int CATEGORY_BAR_ROW = 2;
		const double CATEGORY_ITEM_HEIGHT = 30;
		/// <summary>
		/// Applied to every tab label through CategoryFontSize, hidden tabs included.
		/// </summary>
		const double CATEGORY_FONT_SIZE = 11;
		/// <summary>
		/// Every guide image in mGuideContent shares this width. Only the heights differ between
		/// the time modes and the other categories.
		/// </summary>
		const double LINE_IMAGE_WIDTH = 290;
		const double LINE_IMAGE_HEIGHT = 360;
		/// <summary>
		/// Because CalcWatchTopYpos removes half the height, a 400 high time-mode image starts 400
		/// / 2 − 360 / 2 = 20 higher than a 360 high image. Both stay centred on the same line.
		/// </summary>
		const double LINE_IMAGE_HEIGHT_TIMEMODE = 400;
		/// <summary>
		/// The label offsets are distances from topy that are handed to the ToScreenPositon
		/// helpers. Left and right are both 139.
		/// </summary>
		const double LABEL_OFFSET_LEFT = 139;
		const double LABEL_OFFSET_RIGHT = 139;
		/// <summary>
		/// LABEL_OFFSET_TOP (167) is the offset for every item placed with a top-left or top-right
		/// helper: the light, display-switch, LAP, RESET, OFF/ON, HT/WT and city-name balloons, and
		/// the second text label of each category.
		/// </summary>
		const double LABEL_OFFSET_TOP = 167;
		/// <summary>
		/// LABEL_OFFSET_BOTTOM (151) is used only by the alarm and world-time layouts. The time
		/// modes, stopwatch and timer use the literal 134 or the BOTTOMCENTER and BOTTOMRIGHT
		/// values instead.
		/// </summary>
		const double LABEL_OFFSET_BOTTOM = 151;
		const double LABEL_OFFSET_BOTTOMLEFT = 131;
		/// <summary>
		/// LABEL_OFFSET_BOTTOMCENTER (142) is the bottom offset of the first description label in
		/// the three time modes, the stopwatch and the timer.
		/// </summary>
		const double LABEL_OFFSET_BOTTOMCENTER = 142;
		/// <summary>
		/// LABEL_OFFSET_BOTTOMRIGHT (196) is the base of the right-hand stack in the time modes.
		/// The phone-finder balloon sits at this offset. The connect and schedule balloons are
		/// placed by subtracting measured heights from it.
		/// </summary>
		const double LABEL_OFFSET_BOTTOMRIGHT = 196;
		/// <summary>
		/// Each step up a stack subtracts the lower balloon's measured height plus this 3. Stacked
		/// boxes are therefore spaced by 3 when the measured heights match the drawn ones.
		/// </summary>
		const double BOX_BOX_SPACING = 3;

		/// <summary>
		/// The value is not cached. Each read uses the current ContentsArea height, so
		/// InitializeView and each LayoutGuideLabels method compute it again, and they agree only
		/// if the contents area has not changed between calls.
		/// </summary>
		double WatchCenterY
		{
			// The vertical centre of the watch sits at 56% of the contents height after the status
			// bar. For example, a 700 high area with a 20 status bar gives (700 - 20) * 0.56 =
			// 380.8.
			get { return (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56; }
		}

		/// <summary>
		/// This converts a centre Y into a top Y inside the detail area. It removes half the item
		/// height, the navigation bar and the category bar. With a centre of 380.8 and a height of
		/// 400 the result is 380.8 - 200 - 61.5 - NAVIGATION_BAR_HEIGHT. Passing a height of 0
		/// returns the centre line itself, which the layout methods use as their reference "topy".
		/// </summary>
		static double CalcWatchTopYpos(double aCenterY, double aHeight)
		{
			// The result is used as an absolute Y in layout bounds for the guide images and the
			// watch view. It is also the topy reference handed to every placement helper in the
			// layout methods.
			return aCenterY - aHeight / 2 - CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
		}

		// 個々の要素を参照するためのキー
		enum LabelId
		{
			// 時刻設定
			WatchMode1_BlnMode,					// ボタン「MODE」
			/// <summary>
			/// The enum is nested and private, and this class uses its members only as
			/// mDetailLabels keys, so member order and numeric values do not affect behaviour.
			/// </summary>
			WatchMode1_BlnLight,				// ボタン「ライト」

			/// <summary>
			/// Time-mode buttons with a tap area come in pairs: the balloon that shows the text,
			/// and a CasioCompoundControl registered under the matching TapArea key. Layout places
			/// the control at the balloon's position.
			/// </summary>
			WatchMode1_BlnSelectView,			// ボタン「表示切り替え」説明
			WatchMode1_BlnSelectViewTapArea,	// ボタン「表示切り替え」タップ領域

			/// <summary>
			/// The phone-finder balloon has no tap area. In layout it is the lowest box that the
			/// connect and schedule balloons stack on.
			/// </summary>
			WatchMode1_BlnPhoneFinder,			// ボタン「フォンファインダー」

			WatchMode1_BlnConnect,				// ボタン「接続」説明
			WatchMode1_BlnConnectTapArea,		// ボタン「接続」タップ領域
			
			WatchMode1_BlnScheduleTimer,		// ボタン「自動時刻調整」説明
			WatchMode1_BlnScheduleTimerTapArea,	// ボタン「自動時刻調整」タップ領域

			/// <summary>
			/// The description and second labels are CasioLabel views. Layout measures their
			/// heights through mUtil.GetHeight2 rather than through the balloon GetHeight.
			/// </summary>
			WatchMode1_LblDescription,			// ラベル「現在時刻の残り分数を～」
			WatchMode1_LblMonthDayWeek,			// ラベル「月日曜日」

			/// <summary>
			/// Each category's link button is an OpenWebSiteButton. Its key is read only to place
			/// it near the bottom of the detail area.
			/// </summary>
			WatchMode1_BtnDetail,				// 外部リンクボタン
	
			// 時刻設定2：秒
			WatchMode2_BlnMode,					// ボタン「MODE」
			/// <summary>
			/// The WatchMode2 keys mirror WatchMode1 one for one, except for the second label key,
			/// LblMonthDaySec.
			/// </summary>
			WatchMode2_BlnLight,				// ボタン「ライト」

			WatchMode2_BlnSelectView,			// ボタン「表示切り替え」説明
			WatchMode2_BlnSelectViewTapArea,	// ボタン「表示切り替え」タップ領域

			WatchMode2_BlnPhoneFinder,			// ボタン「フォンファインダー」

			WatchMode2_BlnConnect,				// ボタン「接続」説明
			WatchMode2_BlnConnectTapArea,		// ボタン「接続」タップ領域
			
			WatchMode2_BlnScheduleTimer,		// ボタン「自動時刻調整」説明
			WatchMode2_BlnScheduleTimerTapArea,	// ボタン「自動時刻調整」タップ領域

			WatchMode2_LblDescription,			// ラベル「現在時刻の残り分数を～」
			/// <summary>
			/// The layout method sizes this label from its measured text width, unlike the fixed 80
			/// used for WatchMode1.
			/// </summary>
			WatchMode2_LblMonthDaySec,			// ラベル「月日秒」

			WatchMode2_BtnDetail,				// 外部リンクボタン
	
			// 時刻設定3：時分秒
			WatchMode3_BlnMode,					// ボタン「MODE」
			WatchMode3_BlnLight,				// ボタン「ライト」

			WatchMode3_BlnSelectView,			// ボタン「表示切り替え」説明
			WatchMode3_BlnSelectViewTapArea,	// ボタン「表示切り替え」タップ領域

			WatchMode3_BlnPhoneFinder,			// ボタン「フォンファインダー」

			WatchMode3_BlnConnect,				// ボタン「接続」説明
			WatchMode3_BlnConnectTapArea,		// ボタン「接続」タップ領域
			
			WatchMode3_BlnScheduleTimer,		// ボタン「自動時刻調整」説明
			WatchMode3_BlnScheduleTimerTapArea,	// ボタン「自動時刻調整」タップ領域

			WatchMode3_LblDescription,			// ラベル「現在時刻の残り分数を～」
			/// <summary>
			/// This key holds a label whose variable in SetGuideLabels_WatchMode3 is named
			/// textMonthDayWeek. The key decides which view layout reads, not the variable name.
			/// </summary>
			WatchMode3_LblHourMinSec,			// ラベル「時分秒」

			WatchMode3_BtnDetail,				// 外部リンクボタン
	
			// ストップウォッチ
			StopWatch_BlnMode,					// ボタン「MODE」
			/// <summary>
			/// Stopwatch, timer and alarm each register three balloons, two labels and a link
			/// button, with no tap areas. In these categories only the link button has a Clicked
			/// handler.
			/// </summary>
			StopWatch_BlnLap,					// ボタン「LAP」
			StopWatch_BlnStartStop,				// ボタン「START/STOP」
			StopWatch_LblDescription,			// ラベル「ストップウォッチの計測時間を～」
			StopWatch_LblMinSec,				// ラベル「分秒」
			StopWatch_BtnDetail,				// 外部リンクボタン

			// タイマー
			Timer_BlnMode,						// ボタン「MODE」
			Timer_BlnReset,						// ボタン「RESET」
			Timer_BlnStartStop,					// ボタン「START/STOP」
			Timer_LblDescription,				// ラベル「タイマーの設定時間を～」
			Timer_LblTimerHourMinSec,			// ラベル「時分秒」
			Timer_BtnDetail,					// 外部リンクボタン

			// アラーム
			Alarm_BlnMode,						// ボタン「MODE」
			Alarm_BlnOnOff,						// ボタン「OFF/ON」
			Alarm_BlnSelect,					// ボタン「SELECT」
			Alarm_LblAlarmMode,					// ラベル「アラームモード」
			Alarm_LblAlarmTime,					// ラベル「アラーム時刻」
			Alarm_BtnDetail,					// 外部リンクボタン

			// ワールドタイム
			WorldTime_BlnMode,					// ボタン「MODE」
			/// <summary>
			/// World time registers five balloons, two labels and a link button, again without tap
			/// areas.
			/// </summary>
			WorldTime_BlnSwapHTWT,				// ボタン「HT/WT四方向」説明
			WorldTime_BlnCityName,				// ボタン「都市名切り替え」説明
			WorldTime_BlnCityPlus,				// ボタン「都市名＋」説明
			WorldTime_BlnCityPlusFF,			// ボタン「都市名＋早送り」説明
			WorldTime_LblWorldTimeMode,			// ラベル「ワールドタイムモード」
			WorldTime_LblWorldTime,				// ラベル「ワールドタイム」
			WorldTime_BtnDetail,				// 外部リンクボタン
		}

		/// <summary>
		/// This order is the category index used everywhere else. SwitchCategorySelector(0) opens
		/// the first entry, the tap handlers look entries up with IndexOf, and the bar layout
		/// decides visibility by position. mWatchModes must stay aligned entry for entry.
		/// </summary>
		static readonly List<CateId> mCategories = new List<CateId>
		{
			CateId.WatchMode1,
			CateId.StopWatch,
			CateId.Timer,
			CateId.Alarm,
			CateId.WorldTime,
			CateId.WatchMode2,
			CateId.WatchMode3,
		};

		/// <summary>
		/// This array is parallel to mCategories by index. The three time-mode categories all map
		/// to GuideCate_WatchMode, so the watch view shows the same mode for indexes 0, 5 and 6.
		/// </summary>
		static readonly WatchView.WatchMode[] mWatchModes = {
			WatchView.WatchMode.GuideCate_WatchMode,
			WatchView.WatchMode.GuideCate_StopWatch,
			WatchView.WatchMode.GuideCate_Timer,
			WatchView.WatchMode.GuideCate_Alarm,
			WatchView.WatchMode.GuideCate_WorldTime,
			WatchView.WatchMode.GuideCate_WatchMode,
			WatchView.WatchMode.GuideCate_WatchMode
		};

		/// <summary>
		/// This field is null until InitializeView creates it empty. The SetGuideLabels methods
		/// fill it, the LayoutGuideLabels methods read it, and LayoutLabels sets it back to null.
		/// Calling SetLabels before InitializeView fails on the null reference. Calling SetLabels
		/// twice without a fresh InitializeView throws ArgumentException at the first duplicate
		/// key, because Dictionary.Add rejects keys that are already present.
		/// </summary>
		Dictionary<LabelId, View> mDetailLabels = null;

		/// <summary>
		/// Resolved once per page instance through DependencyService when the field initializer
		/// runs. The layout methods use it only for GetHeight2, to measure text height at a given
		/// width.
		/// </summary>
		readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils>();

		/// <summary>
		/// All view construction is left to the overrides. The constructor only forwards the show
		/// type to the base page.
		/// </summary>
		public GuideCategoryPageQXR510(GuideCategoryPage.ShowType aShowType) : base(aShowType) {}

		/// <summary>
		/// Each call creates a new bar and new tab views, adding one label and one container per
		/// category to mCategoryLabels and mCategoryItems, keyed by category id.
		/// </summary>
		protected override AbsoluteLayout CategoryBarLayout()
		{
			// 項目数
			double height = CategoryBarHeight();
			// The top row uses two columns, not CATEGORY_BAR_COLUMN. The bottom row uses
			// CATEGORY_BAR_COLUMN (3).
			int column = 2;
			// Only the row count comes from the constant. The column count above is fixed at 2 for
			// the top row.
			int row = CATEGORY_BAR_ROW;
			// This limit is 2 + 3 = 5 visible items. Index 5 and above falls into the hidden
			// branch below.
			int limitColumn = CATEGORY_BAR_COLUMN + 2;
			// Item sizes are proportions of the bar: 1/2 wide for top-row tabs, 1/3 wide for
			// bottom-row tabs, and 1/2 high for both because there are two rows.
			double itemWidth = 1.0 / column;
			double limitItemWidth = 1.0 / CATEGORY_BAR_COLUMN;
			double itemHeight = 1.0 / row;
			double fontSize = CategoryFontSize();

			// The bar has a fixed HeightRequest of 61.5 and stretches horizontally. Its children
			// are positioned proportionally inside it, so the tabs rescale with the device width.
			AbsoluteLayout categoryBar = new AbsoluteLayout
			{
				HeightRequest = height,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			// These attached properties take effect only if the caller puts the bar into an
			// AbsoluteLayout. Other layouts ignore them.
			AbsoluteLayout.SetLayoutFlags(categoryBar, AbsoluteLayoutFlags.WidthProportional);
			AbsoluteLayout.SetLayoutBounds(categoryBar, new Rectangle(0.0, 0.0, AbsoluteLayout.AutoSize, 1.0));

			// 各カテゴリの配置
			int i=0;
			// The loop follows Categories(), so the counter i equals each id's index in
			// mCategories. That is the same index used by SwitchCategorySelector(0) and by the tap
			// handlers.
			foreach(CateId id in Categories())
			{
				// カテゴリラベル
				CasioLabel cateLabel = new CasioLabel
				{
					AutomationId = "ATLabel_Cate" + ((int)id).ToString(),
					Text = mGuideContent[id].CategoryName,
					NonJapaneseFontFamily = mGuideContent[id].NonJapaneseFontFamilyForCategory,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = fontSize
				};
				// The label fills its whole container through a proportional size of 1 × 1, so the
				// container's bounds decide where the text sits.
				AbsoluteLayout.SetLayoutFlags(cateLabel, AbsoluteLayoutFlags.SizeProportional);
				AbsoluteLayout.SetLayoutBounds(cateLabel, new Rectangle(0.0, 0.0, 1.0, 1.0));
				mCategoryLabels.Add(id, cateLabel);
                
				// カテゴリチェックボックスコンテナ
				CasioCheckboxContainer checkBoxContainer = new CasioCheckboxContainer
				{
					AutomationId = "ATCheckbox_Cate" + ((int)id).ToString(),
					StateMode = CheckBoxMode.RadioButton,
					RadioGroup = this
				};
				// The checkbox container, not the label, is positioned and added to the bar.
				// RadioButton mode with RadioGroup = this makes the page the group for all tabs.
				checkBoxContainer.Children.Add(cateLabel);
				// Categories fill the bar in list order: the first `column` (2) items share the
				// top row, the next three share the bottom row, and any further items are created
				// hidden. With the current list, WatchMode2 and WatchMode3 (indexes 5 and 6) get
				// no visible tab. They are reached only through the display-switch tap areas.
				if (i < column)
				{
					// The X value is proportional with `AbsoluteLayoutFlags.All`, so 0 pins the
					// item to the left edge and 1 pins it to the right edge. For i = 0 and 1 this
					// gives x = 0 and x = 1, each at half the bar width.
					double x = (double)(i % column) / (column - 1);
					double y = 0.0;
					AbsoluteLayout.SetLayoutFlags(checkBoxContainer, AbsoluteLayoutFlags.All);
					// With proportional X, the left edge is x × (barWidth − itemWidth). On a 300
					// wide bar each top tab is 150 wide, so x = 0 gives 0 and x = 1 gives 150.
					AbsoluteLayout.SetLayoutBounds(checkBoxContainer, new Rectangle(x, y, itemWidth, itemHeight));
				}
				else if(i < limitColumn)
				{
					// Bottom-row slots come from (i + 1) % 3 divided by 2. For i = 2, 3 and 4 this
					// gives 0, 0.5 and 1: left, centre and right, each a third of the bar wide.
					double x = (double)((i + 1) % CATEGORY_BAR_COLUMN) / (CATEGORY_BAR_COLUMN - 1);
					// Proportional Y puts the top edge at y × (barHeight − itemHeight). With y = 1
					// and half-height tabs on a 61.5 bar, the top is 30.75, which is where the
					// bottom row starts.
					double y = 1.0;
					AbsoluteLayout.SetLayoutFlags(checkBoxContainer, AbsoluteLayoutFlags.All);
					// On a 300 wide bar each bottom tab is 100 wide. x = 0.5 gives 0.5 × (300 −
					// 100) = 100 and x = 1 gives 200, so the three tabs meet edge to edge.
					AbsoluteLayout.SetLayoutBounds(checkBoxContainer, new Rectangle(x, y, limitItemWidth, itemHeight));
				}
				else
				{
					// Hidden items still need layout bounds. They are parked at the origin with
					// top-row sizing so they take no visible slot.
					double x = 0.0;
					double y = 0.0;
					// Hidden tabs are still registered in mCategoryItems and mCategoryLabels. A
					// lookup by id therefore finds a container for WatchMode2 and WatchMode3 as
					// well.
					checkBoxContainer.IsVisible = false;
					AbsoluteLayout.SetLayoutFlags(checkBoxContainer, AbsoluteLayoutFlags.All);
					AbsoluteLayout.SetLayoutBounds(checkBoxContainer, new Rectangle(x, y, itemWidth, itemHeight));
				}
				mCategoryItems.Add(id, checkBoxContainer);
				// Each tab is added before any separator, so the separators are later children and
				// are drawn over the tab containers.
				categoryBar.Children.Add(checkBoxContainer);
				i++;
			}

			// 1st line : vertical separator
			for (i = 1; i < column; i++)
			{
				// With column = 2, this loop runs once, for i = 1.
				CasioSeparator separator = new CasioSeparator();
				// There is one divider at x = 1/2 in the top half only. The height is proportional
				// at 0.5 and Y is absolute 0.
				double x = (double)i / column;
				// Width 0.5 is absolute because only X and height are proportional. The result is
				// a half-unit-wide line that spans the top half of the bar.
				AbsoluteLayout.SetLayoutFlags(separator, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.HeightProportional);
				AbsoluteLayout.SetLayoutBounds(separator, new Rectangle(x, 0, 0.5, 0.5));
				categoryBar.Children.Add(separator);
			}

			// 2nd line : vertical separator
			for (i = 1; i < CATEGORY_BAR_COLUMN; i++)
			{
				// This loop runs for i = 1 and 2, giving the two bottom-row dividers.
				CasioSeparator separator = new CasioSeparator();
				// There are two dividers at x = 1/3 and 2/3. Proportional Y = 1 with height 0.5
				// places them in the bottom half.
				double x = (double)i / CATEGORY_BAR_COLUMN;
				// Here Y is also proportional. y = 1 with height 0.5 puts the top at 1 × (61.5 −
				// 30.75) = 30.75, the bottom half, which matches the bottom tabs.
				AbsoluteLayout.SetLayoutFlags(separator, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.HeightProportional);
				AbsoluteLayout.SetLayoutBounds(separator, new Rectangle(x, 1, 0.5, 0.5));
				categoryBar.Children.Add(separator);
			}

			// horizontal separator
			for (i = 0; i <= row; i++)
			{
				// i runs through 0, 1 and 2: three lines for two rows.
				CasioSeparator separator = new CasioSeparator();
				// Three horizontal lines at proportional Y 0, 0.5 and 1 draw the top edge, the mid
				// line and the bottom edge.
				double y = (double)i / row;
				// Width 1.0 is proportional and spans the whole bar, while the height of 0.5 is
				// absolute. Proportional Y maps i = 2 to 1 × (61.5 − 0.5) = 61, the bottom edge.
				AbsoluteLayout.SetLayoutFlags(separator, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
				AbsoluteLayout.SetLayoutBounds(separator, new Rectangle(0.0, y, 1.0, 0.5));
				categoryBar.Children.Add(separator);
			}
			
			return categoryBar;
		}

		protected override List<CateId> Categories()
		{
			// This returns the shared static list itself, not a copy, so a caller that changes it
			// changes the order for every instance of this page.
			return mCategories;
		}

		protected override WatchView.WatchMode[] WatchModes()
		{
			// This returns the static array directly, so an element written through it changes the
			// watch mode for every instance.
			return mWatchModes;
		}

		/// <summary>
		/// Example: a 700 high contents area with a 20 status bar leaves 700 − 20 −
		/// NAVIGATION_BAR_HEIGHT − 61.5. Each link button's Y is this value minus 12 minus the
		/// button's HeightRequest.
		/// </summary>
		protected override double DetailViewHeight()
		{
			// This is the space left below the status bar, navigation bar and 61.5 high category
			// bar. The link buttons are placed 12 above its bottom.
			return (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT -  CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT);
		}

		protected override double CategoryBarHeight()
		{
			return CATEGORY_BAR_HEIGHT;
		}

		/// <summary>
		/// This reports 3, although CategoryBarLayout puts two tabs on the top row and three on the
		/// bottom.
		/// </summary>
		protected override int CategoryBarColumn()
		{
			return CATEGORY_BAR_COLUMN;
		}

		protected override int CategoryBarRow()
		{
			return CATEGORY_BAR_ROW;
		}

		/// <summary>
		/// This returns 30. The bar layout in this class sizes its tabs proportionally instead,
		/// giving 30.75 each on a 61.5 bar.
		/// </summary>
		protected override double CategoryItemHeight()
		{
			return CATEGORY_ITEM_HEIGHT;
		}

		protected override double CategoryFontSize()
		{
			return CATEGORY_FONT_SIZE;
		}

		/// <summary>
		/// The guide content must be filled before the category bar is built, because
		/// CategoryBarLayout reads CategoryName and fonts from mGuideContent for every id in
		/// Categories(). Every id in mCategories needs an entry here, or that lookup throws.
		/// </summary>
		protected override void InitializeView()
		{
			// The centre is read once, so the seven image entries and the watch view are all
			// computed from the same value, even if the contents area changes during this call.
			double watchCenterY = WatchCenterY;

			// The three time-mode images use LINE_IMAGE_HEIGHT_TIMEMODE (400) while the others use
			// LINE_IMAGE_HEIGHT (360). Each top Y is computed from its own height so that all
			// images stay centred on WatchCenterY.
			mGuideContent = new Dictionary<CateId, GuideContent>()
			{
				{ CateId.WatchMode1,	new GuideContent{ CategoryName = Resx.AppResources.guide_time_mode,			ImageSourceName = "qx_r510_guide_face_timemode_01",	ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT_TIMEMODE), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT_TIMEMODE, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} },
				{ CateId.WatchMode2,	new GuideContent{ CategoryName = Resx.AppResources.guide_time_mode,			ImageSourceName = "qx_r510_guide_face_timemode_02",	ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT_TIMEMODE), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT_TIMEMODE, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} },
				{ CateId.WatchMode3,	new GuideContent{ CategoryName = Resx.AppResources.guide_time_mode,			ImageSourceName = "qx_r510_guide_face_timemode_03",	ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT_TIMEMODE), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT_TIMEMODE, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} },
				{ CateId.StopWatch,		new GuideContent{ CategoryName = Resx.AppResources.guide_stopwatch,			ImageSourceName = "qx_r510_guide_face_sw",			ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH,	ImageHeight = LINE_IMAGE_HEIGHT, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} },
				{ CateId.Timer,			new GuideContent{ CategoryName = Resx.AppResources.guide_timer,				ImageSourceName = "qx_r510_guide_face_timer",		ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH,	ImageHeight = LINE_IMAGE_HEIGHT, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} },
				{ CateId.Alarm,			new GuideContent{ CategoryName = Resx.AppResources.guide_alarm,				ImageSourceName = "qx_r510_guide_face_alarm",		ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH,	ImageHeight = LINE_IMAGE_HEIGHT, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} },
				{ CateId.WorldTime,		new GuideContent{ CategoryName = Resx.AppResources.guide_world_time,		ImageSourceName = "qx_r510_guide_face_wt",			ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(watchCenterY, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH,	ImageHeight = LINE_IMAGE_HEIGHT, ImageOffsetX = 1.0, LayoutFlags = AbsoluteLayoutFlags.XProportional} }
			};

			// 時計本体
			mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideCategory);
			// BODY_WIDTH and BODY_HEIGHT come from the view just created. The watch is therefore
			// centred by its own size, while the images use 360 or 400.
			var bodyWidth = mWatchView.BODY_WIDTH;
			var bodyHeight = mWatchView.BODY_HEIGHT;
			// Only X is proportional: 0.5 centres the body across the width, while Y stays an
			// absolute top position taken from CalcWatchTopYpos.
			AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
			// The watch body is centred horizontally (proportional X 0.5) and vertically on
			// WatchCenterY using its own BODY_HEIGHT.
			AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, CalcWatchTopYpos(watchCenterY, bodyHeight), bodyWidth, bodyHeight));

			// 個々の説明文の設定
			mDetailLabels = new Dictionary<LabelId, View>();
		}

		/// <summary>
		/// Each SetGuideLabels method adds children to mDetailLayouts for its own category, so
		/// those layouts must already exist for all seven categories.
		/// </summary>
		protected override void SetLabels()
		{
			// カテゴリごとのラベルを設定
			SetGuideLabels_WatchMode1();
			// Each SetGuideLabels call writes only its own category's layout and its own LabelId
			// keys. The seven calls are independent, and their order does not change the result.
			SetGuideLabels_WatchMode2();
			SetGuideLabels_WatchMode3();
			SetGuideLabels_StopWatch();
			SetGuideLabels_Timer();
			SetGuideLabels_Alarm();
			SetGuideLabels_WorldTime();
		}

		/// <summary>
		/// The layout methods read the views registered by SetLabels through mDetailLabels. A
		/// missing key returns null from GetValueOrDefault and fails at the first member access.
		/// </summary>
		protected override void LayoutLabels()
		{
			// ラベルのレイアウト
			LayoutGuideLabels_WatchMode1();
			// Each layout method reads only its own category's keys and shows its own background.
			// The seven calls can run in any order, but all of them must finish before
			// mDetailLabels is cleared below.
			LayoutGuideLabels_WatchMode2();
			LayoutGuideLabels_WatchMode3();
			LayoutGuideLabels_StopWatch();
			LayoutGuideLabels_Timer();
			LayoutGuideLabels_Alarm();
			LayoutGuideLabels_WorldTime();

			// カテゴリーを初期化
			SwitchCategorySelector(0);
			// After this point the views are reachable only through mDetailLayouts. The per-label
			// dictionary is released and must not be used again.
			mDetailLabels = null;
		}

		/// <summary>
		/// ガイド：時刻設定1のラベルを作成
		/// </summary>
		void SetGuideLabels_WatchMode1()
		{
			// Every string below is read from Resx.AppResources when SetLabels runs, not when the
			// page is constructed.
			string automationIdPrefix;
			string resxCommonPress;
			string resxMode;
			string resxLight;
			string[] resxDispList;
			string resxPhoneFinder;
			string resxConnect;
			string resxScheduledTimeAdjust;
			string resxDayOfWeek;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_WatchMode1";
			// guide_short_press is the title of the MODE, light and schedule balloons. The
			// phone-finder and connect balloons use the hold-5s and hold-2s titles instead.
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxMode = Resx.AppResources.guide_mode;
			resxLight = Resx.AppResources.guide_illumination;
			// The list holds the three display states in the order WatchMode1, WatchMode2,
			// WatchMode3. The third constructor argument of GuideBalloonWithState picks the entry
			// for the current page (0 here).
			resxDispList = new string[3] { Resx.AppResources.guide_date_day_of_the_week, Resx.AppResources.guide_date_seconds, Resx.AppResources.guide_h_min_s };
			resxPhoneFinder = Resx.AppResources.guide_phone_finder;
			resxConnect = Resx.AppResources.guide_connection;
			resxScheduledTimeAdjust = Resx.AppResources.guide_schedule_timer;
			// resxDayOfWeek is the same resource as the first entry of resxDispList, so the second
			// label and the index-0 state show the same text.
			resxDayOfWeek = Resx.AppResources.guide_date_day_of_the_week;

			// TitleAndLinkNone is used for balloons without a tap target. The connect and schedule
			// balloons use TitleAndLinkNext, and each of them gets a tap area.
			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelMode);
			
			// ボタン「ライト」
			GuideBalloonView labelLight = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxLight,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start
			};
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelLight);
			
			// ボタン「表示切り替え」
			GuideBalloonWithState labelSelectView = new GuideBalloonWithState(Resx.AppResources.guide_switch_display, resxDispList, 0)
			{
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			// The display-switch balloon uses End options for both title and detail, which matches
			// its placement with the top-right helper during layout.
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelSelectView);

			// The tap area is a separate control, not a handler on the balloon. Layout later gives
			// it the balloon's position and width, with the title's height.
			CasioCompoundControl selectViewTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode11"
			};
			// Tapping this area steps the display cycle to WatchMode2. WatchMode2 steps to 3, and
			// 3 steps back to 1.
			selectViewTapArea.Clicked += SwitchViewTapArea1_Clicked;
			// The tap area is added after its balloon, so it is the later child and is drawn on
			// top of it within the title strip.
			mDetailLayouts[CateId.WatchMode1].Children.Add(selectViewTapArea);

			// ボタン「フォンファインダー」
			GuideBalloonView labelPhoneFinder = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = Resx.AppResources.guide_hold_5s,
				TitleAutomationId = automationIdPrefix + "View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxPhoneFinder,
				DetailAutomationId = automationIdPrefix + "View4Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			// The phone-finder balloon has no tap area. Its measured height decides where the two
			// balloons above it go.
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelPhoneFinder);

			// ボタン「接続」
			GuideBalloonView labelConnect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = Resx.AppResources.guide_hold_2s,
				TitleAutomationId = automationIdPrefix + "View5Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxConnect,
				DetailAutomationId = automationIdPrefix + "View5Detail",
				DetailHorizontalOptions = LayoutOptions.StartAndExpand
			};
			// The connect balloon's measured height also positions the schedule balloon, so the
			// length of its text moves the box above it.
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelConnect);

			// ボタン「接続」タップ領域
			CasioCompoundControl BLEConectionTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode12"
			};
			// The connect balloon ("hold 2s") opens the connection guide. The schedule-timer
			// balloon (short press) opens the schedule guide.
			BLEConectionTapArea.Clicked += LongPressArea_Clicked;
			// The tap area is added after labelConnect, so it lies over the connect balloon as the
			// later child.
			mDetailLayouts[CateId.WatchMode1].Children.Add(BLEConectionTapArea);

			// ボタン「自動時刻調整」
			GuideBalloonView labelScheduleTimer = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View6Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxScheduledTimeAdjust,
				DetailAutomationId = automationIdPrefix + "View6Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelScheduleTimer);
			
			// ボタン「自動時刻調整」タップ領域
			CasioCompoundControl labelScheduleTimerTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode13"
			};
			labelScheduleTimerTapArea.Clicked += ShortPressArea_Clicked;
			// The same overlay order applies here: balloon first, then tap area.
			mDetailLayouts[CateId.WatchMode1].Children.Add(labelScheduleTimerTapArea);
			
			// ラベル「現在時刻の残り分数を～」
			CasioLabel textDescription = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_current_time_remaining_minutes + "\n" + Resx.AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			// The two resource strings are joined with a newline first, so ReplaceLineCode
			// receives a single combined string.
			mDetailLayouts[CateId.WatchMode1].Children.Add(textDescription);

			// ラベル「月日曜日」
			CasioLabel textMonthDayWeek = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = resxDayOfWeek,
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			// The text here is resxDayOfWeek. WatchMode2 and WatchMode3 put date-seconds and
			// hour-minute-second text in this same slot.
			mDetailLayouts[CateId.WatchMode1].Children.Add(textMonthDayWeek);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_WatchMode1Detail1",
				CaptionAutomationId = "ATLabel_WatchMode1Detail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			// All seven link buttons share OpenSite_Clicked. The handler takes the URL from the
			// sender's Url property, so each button carries its own target.
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WatchMode1].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.WatchMode1_BlnMode,					labelMode);
			// Twelve keys are registered, one for each view created above, and
			// LayoutGuideLabels_WatchMode1 looks up every one of them. Add throws
			// ArgumentException if a key is already present.
			mDetailLabels.Add(LabelId.WatchMode1_BlnLight,					labelLight);
			mDetailLabels.Add(LabelId.WatchMode1_BlnSelectView,				labelSelectView);
			mDetailLabels.Add(LabelId.WatchMode1_BlnSelectViewTapArea,		selectViewTapArea);
			mDetailLabels.Add(LabelId.WatchMode1_BlnPhoneFinder,			labelPhoneFinder);
			mDetailLabels.Add(LabelId.WatchMode1_BlnConnect,				labelConnect);
			mDetailLabels.Add(LabelId.WatchMode1_BlnConnectTapArea,			BLEConectionTapArea);
			mDetailLabels.Add(LabelId.WatchMode1_BlnScheduleTimer,			labelScheduleTimer);
			mDetailLabels.Add(LabelId.WatchMode1_BlnScheduleTimerTapArea,	labelScheduleTimerTapArea);
			mDetailLabels.Add(LabelId.WatchMode1_LblDescription,			textDescription);
			mDetailLabels.Add(LabelId.WatchMode1_LblMonthDayWeek,			textMonthDayWeek);
			mDetailLabels.Add(LabelId.WatchMode1_BtnDetail,					btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：時刻設定2のラベルを作成
		/// </summary>
		void SetGuideLabels_WatchMode2()
		{
			// This method has the same structure as SetGuideLabels_WatchMode1. The differences are
			// the automation prefix, the state index 1, the SwitchViewTapArea2 handler, the
			// ATControl ids ending 21 to 23, and the date-seconds text in the second label.
			string automationIdPrefix;
			string resxCommonPress;
			string resxMode;
			string resxLight;
			string[] resxDispList;
			string resxPhoneFinder;
			string resxConnect;
			string resxScheduledTimeAdjust;
			string resxDateSec;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_WatchMode2";
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxMode = Resx.AppResources.guide_mode;
			resxLight = Resx.AppResources.guide_illumination;
			// This is the same list as in the other time modes, so index 1 here is the
			// guide_date_seconds entry.
			resxDispList = new string[3] { Resx.AppResources.guide_date_day_of_the_week, Resx.AppResources.guide_date_seconds, Resx.AppResources.guide_h_min_s };
			resxPhoneFinder = Resx.AppResources.guide_phone_finder;
			resxConnect = Resx.AppResources.guide_connection;
			resxScheduledTimeAdjust = Resx.AppResources.guide_schedule_timer;
			resxDateSec = Resx.AppResources.guide_date_seconds;

			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelMode);
			
			// ボタン「ライト」
			GuideBalloonView labelLight = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxLight,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelLight);
			
			// ボタン「表示切り替え」
			GuideBalloonWithState labelSelectView = new GuideBalloonWithState(Resx.AppResources.guide_switch_display, resxDispList, 1)
			{
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelSelectView);

			CasioCompoundControl selectViewTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode21"
			};
			// Tapping this area moves on to WatchMode3.
			selectViewTapArea.Clicked += SwitchViewTapArea2_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(selectViewTapArea);

			// ボタン「フォンファインダー」
			GuideBalloonView labelPhoneFinder = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = Resx.AppResources.guide_hold_5s,
				TitleAutomationId = automationIdPrefix + "View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxPhoneFinder,
				DetailAutomationId = automationIdPrefix + "View4Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelPhoneFinder);

			// ボタン「接続」
			GuideBalloonView labelConnect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = Resx.AppResources.guide_hold_2s,
				TitleAutomationId = automationIdPrefix + "View5Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxConnect,
				DetailAutomationId = automationIdPrefix + "View5Detail",
				DetailHorizontalOptions = LayoutOptions.StartAndExpand
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelConnect);

			// ボタン「接続」タップ領域
			CasioCompoundControl BLEConectionTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode22"
			};
			BLEConectionTapArea.Clicked += LongPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(BLEConectionTapArea);

			// ボタン「自動時刻調整」
			GuideBalloonView labelScheduleTimer = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View6Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxScheduledTimeAdjust,
				DetailAutomationId = automationIdPrefix + "View6Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelScheduleTimer);
			
			// ボタン「自動時刻調整」タップ領域
			CasioCompoundControl labelScheduleTimerTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode23"
			};
			labelScheduleTimerTapArea.Clicked += ShortPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(labelScheduleTimerTapArea);
			
			// ラベル「現在時刻の残り分数を～」
			CasioLabel textDescription = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_current_time_remaining_minutes + "\n" + Resx.AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(textDescription);

			// ラベル「月日秒」
			CasioLabel textMonthDayWeek = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = resxDateSec,
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(textMonthDayWeek);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_WatchMode2Detail1",
				CaptionAutomationId = "ATLabel_WatchMode2Detail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.WatchMode2_BlnMode,					labelMode);
			mDetailLabels.Add(LabelId.WatchMode2_BlnLight,					labelLight);
			mDetailLabels.Add(LabelId.WatchMode2_BlnSelectView,				labelSelectView);
			mDetailLabels.Add(LabelId.WatchMode2_BlnSelectViewTapArea,		selectViewTapArea);
			mDetailLabels.Add(LabelId.WatchMode2_BlnPhoneFinder,			labelPhoneFinder);
			mDetailLabels.Add(LabelId.WatchMode2_BlnConnect,				labelConnect);
			mDetailLabels.Add(LabelId.WatchMode2_BlnConnectTapArea,			BLEConectionTapArea);
			mDetailLabels.Add(LabelId.WatchMode2_BlnScheduleTimer,			labelScheduleTimer);
			mDetailLabels.Add(LabelId.WatchMode2_BlnScheduleTimerTapArea,	labelScheduleTimerTapArea);
			mDetailLabels.Add(LabelId.WatchMode2_LblDescription,			textDescription);
			// The variable named textMonthDayWeek holds the date-seconds text here. The key, not
			// the variable name, decides what the layout method reads.
			mDetailLabels.Add(LabelId.WatchMode2_LblMonthDaySec,			textMonthDayWeek);
			mDetailLabels.Add(LabelId.WatchMode2_BtnDetail,					btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：時刻設定3のラベルを作成
		/// </summary>
		void SetGuideLabels_WatchMode3()
		{
			// This method matches the other time modes except for the prefix, the state index 2,
			// the SwitchViewTapArea3 handler, and the hour-minute-second text in the second label.
			string automationIdPrefix;
			string resxCommonPress;
			string resxMode;
			string resxLight;
			string[] resxDispList;
			string resxPhoneFinder;
			string resxConnect;
			string resxScheduledTimeAdjust;
			string resxHourMinSec;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_WatchMode3";
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxMode = Resx.AppResources.guide_mode;
			resxLight = Resx.AppResources.guide_illumination;
			// Index 2 of this list is guide_h_min_s, the state that this page passes below.
			resxDispList = new string[3] { Resx.AppResources.guide_date_day_of_the_week, Resx.AppResources.guide_date_seconds, Resx.AppResources.guide_h_min_s };
			resxPhoneFinder = Resx.AppResources.guide_phone_finder;
			resxConnect = Resx.AppResources.guide_connection;
			resxScheduledTimeAdjust = Resx.AppResources.guide_schedule_timer;
			resxHourMinSec = Resx.AppResources.guide_h_min_s;

			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelMode);
			
			// ボタン「ライト」
			GuideBalloonView labelLight = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxLight,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelLight);
			
			// ボタン「表示切り替え」
			GuideBalloonWithState labelSelectView = new GuideBalloonWithState(Resx.AppResources.guide_switch_display, resxDispList, 2)
			{
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelSelectView);

			CasioCompoundControl selectViewTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode31"
			};
			// From the third time mode the cycle wraps back to WatchMode1.
			selectViewTapArea.Clicked += SwitchViewTapArea3_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(selectViewTapArea);

			// ボタン「フォンファインダー」
			GuideBalloonView labelPhoneFinder = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = Resx.AppResources.guide_hold_5s,
				TitleAutomationId = automationIdPrefix + "View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxPhoneFinder,
				DetailAutomationId = automationIdPrefix + "View4Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelPhoneFinder);

			// ボタン「接続」
			GuideBalloonView labelConnect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = Resx.AppResources.guide_hold_2s,
				TitleAutomationId = automationIdPrefix + "View5Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxConnect,
				DetailAutomationId = automationIdPrefix + "View5Detail",
				DetailHorizontalOptions = LayoutOptions.StartAndExpand
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelConnect);

			// ボタン「接続」タップ領域
			CasioCompoundControl BLEConectionTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode32"
			};
			BLEConectionTapArea.Clicked += LongPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(BLEConectionTapArea);

			// ボタン「自動時刻調整」
			GuideBalloonView labelScheduleTimer = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View6Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxScheduledTimeAdjust,
				DetailAutomationId = automationIdPrefix + "View6Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelScheduleTimer);
			
			// ボタン「自動時刻調整」タップ領域
			CasioCompoundControl labelScheduleTimerTapArea = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode33"
			};
			labelScheduleTimerTapArea.Clicked += ShortPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(labelScheduleTimerTapArea);
			
			// ラベル「現在時刻の残り分数を～」
			CasioLabel textDescription = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_current_time_remaining_minutes + "\n" + Resx.AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(textDescription);

			// ラベル「時分秒」
			CasioLabel textMonthDayWeek = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = resxHourMinSec,
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(textMonthDayWeek);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_WatchMode3Detail1",
				CaptionAutomationId = "ATLabel_WatchMode3Detail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.WatchMode3_BlnMode,					labelMode);
			mDetailLabels.Add(LabelId.WatchMode3_BlnLight,					labelLight);
			mDetailLabels.Add(LabelId.WatchMode3_BlnSelectView,				labelSelectView);
			mDetailLabels.Add(LabelId.WatchMode3_BlnSelectViewTapArea,		selectViewTapArea);
			mDetailLabels.Add(LabelId.WatchMode3_BlnPhoneFinder,			labelPhoneFinder);
			mDetailLabels.Add(LabelId.WatchMode3_BlnConnect,				labelConnect);
			mDetailLabels.Add(LabelId.WatchMode3_BlnConnectTapArea,			BLEConectionTapArea);
			mDetailLabels.Add(LabelId.WatchMode3_BlnScheduleTimer,			labelScheduleTimer);
			mDetailLabels.Add(LabelId.WatchMode3_BlnScheduleTimerTapArea,	labelScheduleTimerTapArea);
			mDetailLabels.Add(LabelId.WatchMode3_LblDescription,			textDescription);
			// The view is registered as LblHourMinSec, although its variable name says
			// month-day-week.
			mDetailLabels.Add(LabelId.WatchMode3_LblHourMinSec,				textMonthDayWeek);
			mDetailLabels.Add(LabelId.WatchMode3_BtnDetail,					btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：ストップウォッチのラベルを作成
		/// </summary>
		void SetGuideLabels_StopWatch()
		{
			// The stopwatch guide has three balloons, two labels and a link button, with no tap
			// areas. The MODE balloon matches the time modes, while LAP and START/STOP sit on the
			// right.
			string automationIdPrefix;
			string resxCommonPress;
			string resxMode;
			string resxLap;
			string resxStartStop;
			string resxMinSec;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_StopWatch";
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxMode = Resx.AppResources.guide_mode;
			// These three strings pass through ReplaceLineCode here. The press title and the MODE
			// text are used exactly as read.
			resxLap = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_lap_reset_2);
			resxStartStop = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_start_stop_2);
			resxMinSec = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_stopwatch_min_s_1_10_1_1000);

			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.StopWatch].Children.Add(labelMode);
			
			// ボタン「LAP」
			GuideBalloonView labelLap = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxLap,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			mDetailLayouts[CateId.StopWatch].Children.Add(labelLap);
			
			// ボタン「START/STOP」
			GuideBalloonView labelStartStop = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxStartStop,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
				DetailHorizontalAlignment = TextAlignment.End,
			};
			// Among the stopwatch balloons, DetailHorizontalAlignment End is set only on
			// START/STOP.
			mDetailLayouts[CateId.StopWatch].Children.Add(labelStartStop);

			// ラベル「ストップウォッチの計測時間を～」
			CasioLabel textDescription = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_linked_to_the_latest_lap_time_in_seconds + "\n" + Resx.AppResources.guide_over_indicated_if_time_exceeds_120_seconds),
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.StopWatch].Children.Add(textDescription);

			// ラベル「分秒」
			CasioLabel textMinSec = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = resxMinSec,
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.StopWatch].Children.Add(textMinSec);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_StopWatchDetail1",
				CaptionAutomationId = "ATLabel_StopWatchDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.StopWatch].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.StopWatch_BlnMode,		labelMode);
			// Six keys are registered here, matching the six lookups in
			// LayoutGuideLabels_StopWatch.
			mDetailLabels.Add(LabelId.StopWatch_BlnLap,			labelLap);
			mDetailLabels.Add(LabelId.StopWatch_BlnStartStop,	labelStartStop);
			mDetailLabels.Add(LabelId.StopWatch_LblDescription,	textDescription);
			mDetailLabels.Add(LabelId.StopWatch_LblMinSec,		textMinSec);
			mDetailLabels.Add(LabelId.StopWatch_BtnDetail,		btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：タイマーのラベルを作成
		/// </summary>
		void SetGuideLabels_Timer()
		{
			// This mirrors the stopwatch set with RESET in place of LAP. The description and the
			// hour-minute-second label both go through ReplaceLineCode.
			string automationIdPrefix;
			string resxCommonPress;
			string resxMode;
			string resxReset;
			string resxStartStop;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_Timer";
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxMode = Resx.AppResources.guide_mode;
			// guide_reset is used as read, while START/STOP goes through ReplaceLineCode.
			resxReset = Resx.AppResources.guide_reset;
			resxStartStop = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_start_stop_2);

			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.Timer].Children.Add(labelMode);
			
			// ボタン「RESET」
			GuideBalloonView labelReset = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxReset,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			mDetailLayouts[CateId.Timer].Children.Add(labelReset);
			
			// ボタン「START/STOP」
			GuideBalloonView labelStartStop = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxStartStop,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
				DetailHorizontalAlignment = TextAlignment.End,
			};
			mDetailLayouts[CateId.Timer].Children.Add(labelStartStop);

			// ラベル「タイマーの設定時間を～」
			CasioLabel textDescription = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_linked_to_the_timer_minutes + "\n" + Resx.AppResources.over_indicated_if_time_exceeds_120_minutes),
				Style = GuideStyle.GuideLabelStyle()
			};
			// This description sets no HorizontalTextAlignment, so its alignment comes from
			// GuideLabelStyle or the label default.
			mDetailLayouts[CateId.Timer].Children.Add(textDescription);

			// ラベル「時分秒」
			CasioLabel textTimerHourMinSec = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_timer_h_min_s),
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.Timer].Children.Add(textTimerHourMinSec);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_TimerDetail1",
				CaptionAutomationId = "ATLabel_TimerDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.Timer].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.Timer_BlnMode,			labelMode);
			// Six keys are registered here, matching the six lookups in LayoutGuideLabels_Timer.
			mDetailLabels.Add(LabelId.Timer_BlnReset,			labelReset);
			mDetailLabels.Add(LabelId.Timer_BlnStartStop,		labelStartStop);
			mDetailLabels.Add(LabelId.Timer_LblDescription,		textDescription);
			mDetailLabels.Add(LabelId.Timer_LblTimerHourMinSec,	textTimerHourMinSec);
			mDetailLabels.Add(LabelId.Timer_BtnDetail,			btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：アラームのラベルを作成
		/// </summary>
		void SetGuideLabels_Alarm()
		{
			// The alarm guide builds MODE, OFF/ON and SELECT balloons plus the mode and time
			// labels. Only the OFF/ON text passes through ReplaceLineCode.
			string automationIdPrefix;
			string resxCommonPress;
			string resxMode;
			string resxOnOff;
			string resxSelect;
			string resxAlarmTime;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_Alarm";
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxMode = Resx.AppResources.guide_mode;
			resxOnOff = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_alarm_on_off_2);
			resxSelect = Resx.AppResources.guide_alarm_selection;
			resxAlarmTime = Resx.AppResources.guide_alarm_time;

			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.Alarm].Children.Add(labelMode);
			
			// ボタン「OFF/ON」
			GuideBalloonView labelOnOff = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxOnOff,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			mDetailLayouts[CateId.Alarm].Children.Add(labelOnOff);
			
			// ボタン「SELECT」
			GuideBalloonView labelSelect = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxSelect,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.Alarm].Children.Add(labelSelect);

			// ラベル「アラームモード」
			CasioLabel textAlarmMode = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = Resx.AppResources.guide_alarm_mode,
				Style = GuideStyle.GuideLabelStyle()
			};
			// The alarm-mode text is read directly in the initializer and has no explicit text
			// alignment.
			mDetailLayouts[CateId.Alarm].Children.Add(textAlarmMode);

			// ラベル「アラーム時刻」
			CasioLabel textAlarmTime = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = resxAlarmTime,
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.Alarm].Children.Add(textAlarmTime);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_AlarmDetail1",
				CaptionAutomationId = "ATLabel_AlarmDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.Alarm].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.Alarm_BlnMode,			labelMode);
			// Six keys are registered here, each read by LayoutGuideLabels_Alarm.
			mDetailLabels.Add(LabelId.Alarm_BlnOnOff,			labelOnOff);
			mDetailLabels.Add(LabelId.Alarm_BlnSelect,			labelSelect);
			mDetailLabels.Add(LabelId.Alarm_LblAlarmMode,		textAlarmMode);
			mDetailLabels.Add(LabelId.Alarm_LblAlarmTime,		textAlarmTime);
			mDetailLabels.Add(LabelId.Alarm_BtnDetail,			btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：ワールドタイムのラベルを作成
		/// </summary>
		void SetGuideLabels_WorldTime()
		{
			// World time has five balloons. The HT/WT balloon uses the hold-2s title, the
			// fast-forward balloon uses the plain hold title, and the rest use the short-press
			// title.
			string automationIdPrefix;
			string resxCommonPress;
			string resxHold;
			string resxMode;
			string resxSwapHTWTFourDirection;
			string resxCityName;
			string resxCityPlus;
			string resxCityFF;
			string resxWorldTime;

			// ボタン「MODE」
			automationIdPrefix = "ATLabel_WorldTime";
			resxCommonPress = Resx.AppResources.guide_short_press;
			resxHold = Resx.AppResources.guide_hold;
			resxMode = Resx.AppResources.guide_mode;
			resxSwapHTWTFourDirection = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_home_time_world_time_swapping_vertical_2);
			resxCityName = Resx.AppResources.guide_city_name;
			resxCityPlus = Resx.AppResources.guide_city_plus;
			resxCityFF = Resx.AppResources.guide_city_plus_fast;
			resxWorldTime = Resx.AppResources.guide_world_time;

			GuideBalloonView labelMode = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = resxMode,
				DetailAutomationId = automationIdPrefix + "View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(labelMode);
			
			// ボタン「HT/WT四方向」
			GuideBalloonView labelSwapHTWT = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				TitleAutomationId = automationIdPrefix + "View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Title = Resx.AppResources.guide_hold_2s,
				Detail = resxSwapHTWTFourDirection,
				DetailAutomationId = automationIdPrefix + "View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(labelSwapHTWT);
			
			// ボタン「都市名」
			GuideBalloonView labelCityName= new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxCityName,
				DetailAutomationId = automationIdPrefix + "View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
				DetailHorizontalAlignment = TextAlignment.End
			};
			// Among the world-time balloons, only the city-name balloon sets End detail alignment.
			// Layout also fixes its width at 75.
			mDetailLayouts[CateId.WorldTime].Children.Add(labelCityName);
			
			// ボタン「都市名＋」
			GuideBalloonView labelCityPlus= new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxCommonPress,
				TitleAutomationId = automationIdPrefix + "View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxCityPlus,
				DetailAutomationId = automationIdPrefix + "View4Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(labelCityPlus);
			
			// ボタン「都市名＋早送り」
			GuideBalloonView labelCityPlusFF= new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = resxHold,
				TitleAutomationId = automationIdPrefix + "View5Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = resxCityFF,
				DetailAutomationId = automationIdPrefix + "View5Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			// The fast-forward balloon is a separate box. Layout stacks it above the city-plus
			// balloon.
			mDetailLayouts[CateId.WorldTime].Children.Add(labelCityPlusFF);
			
			// ラベル「ワールドタイムモード」
			CasioLabel textWorldTimeMode = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label1",
				Text = GshockAppPage.ReplaceLineCode(Resx.AppResources.guide_world_time_mode_2),
				Style = GuideStyle.GuideLabelStyle()
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(textWorldTimeMode);

			// ラベル「ワールドタイム」
			CasioLabel textWorldTime = new CasioLabel
			{
				AutomationId = automationIdPrefix + "Label2",
				Text = resxWorldTime,
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(textWorldTime);
			
			// 外部リンクボタン
			OpenWebSiteButton btnOpenWebSite = new OpenWebSiteButton
			{
				AutomationId = "ATButton_WorldTimeDetail1",
				CaptionAutomationId = "ATLabel_WorldTimeDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL
			};
			btnOpenWebSite.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WorldTime].Children.Add(btnOpenWebSite);
			
			// 個々のラベルを参照するディクショナリに追加
			mDetailLabels.Add(LabelId.WorldTime_BlnMode,			labelMode);
			// Eight keys are registered here, each read by LayoutGuideLabels_WorldTime.
			mDetailLabels.Add(LabelId.WorldTime_BlnSwapHTWT,		labelSwapHTWT);
			mDetailLabels.Add(LabelId.WorldTime_BlnCityName,		labelCityName);
			mDetailLabels.Add(LabelId.WorldTime_BlnCityPlus,		labelCityPlus);
			mDetailLabels.Add(LabelId.WorldTime_BlnCityPlusFF,		labelCityPlusFF);
			mDetailLabels.Add(LabelId.WorldTime_LblWorldTimeMode,	textWorldTimeMode);
			mDetailLabels.Add(LabelId.WorldTime_LblWorldTime,		textWorldTime);
			mDetailLabels.Add(LabelId.WorldTime_BtnDetail,			btnOpenWebSite);
		}		

		/// <summary>
		/// ガイド：時刻設定1のラベルを配置
		/// </summary>
		void LayoutGuideLabels_WatchMode1()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnMode);
			// labelMode comes from a cast that accepts null, so a missing key surfaces as a
			// NullReferenceException at SetWidth. A view of another type would already have thrown
			// InvalidCastException at the cast.
			double labelModeWidth = 40;
			// The width must be set before GetHeight, because the balloon height depends on how
			// the text wraps at 40.
			labelMode.SetWidth(labelModeWidth);
			double labelModeHeight = labelMode.GetHeight();
			// MODE uses the literal bottom offset 134 with LABEL_OFFSET_LEFT, so its vertical
			// place does not follow LABEL_OFFSET_BOTTOM.
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, 134, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			// The bounds use the same fixed 40 width that was used for measuring, with AutoSize
			// height.
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, labelModeWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「ライト」を配置
			GuideBalloonView labelLight = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnLight);
			double labelLightWidth = 40;
			labelLight.SetWidth(labelLightWidth);
			double labelLightHeight = labelLight.GetHeight();
			// The light balloon uses a literal left offset of 14 instead of LABEL_OFFSET_LEFT, so
			// it is positioned apart from the left-side labels at 139.
			pos = ToScreenPositonTopLeft(topy, 14, LABEL_OFFSET_TOP, labelLightWidth, labelLightHeight);
			AbsoluteLayout.SetLayoutFlags(labelLight, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelLight, new Rectangle(pos.X, pos.Y, labelLightWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「表示切り替え」を配置
			GuideBalloonWithState labelSelectView = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnSelectView);
			// No width is forced here, so GetWidth reports the balloon's natural width for its
			// text. The same width is reused for the tap area below.
			double labelSelectViewWidth = labelSelectView.GetWidth();
			double labelSelectViewHeight = labelSelectView.GetHeight();
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelSelectViewWidth, labelSelectViewHeight);
			AbsoluteLayout.SetLayoutFlags(labelSelectView, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelSelectView, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「表示切り替え」左のタップ領域
			var labelSelectViewTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnSelectViewTapArea);
			// The tap area takes only the title's height, so it covers the title strip at the
			// balloon's position and leaves the detail text outside.
			double labelSelecViewTapAreaHeight = labelSelectView.GetTitleHeight();
			AbsoluteLayout.SetLayoutFlags(labelSelectViewTapArea, AbsoluteLayoutFlags.None);
			// pos still holds the display-switch balloon's position at this point. This must run
			// before pos is reused for the phone finder.
			AbsoluteLayout.SetLayoutBounds(labelSelectViewTapArea, new Rectangle(pos.X, pos.Y, labelSelectViewWidth, labelSelecViewTapAreaHeight));
			
			// ボタン「フォンファインダー」を配置
			GuideBalloonView labelPhoneFinder = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnPhoneFinder);
			double labelPhoneFinderWidth = labelPhoneFinder.GetWidth();
			double labelPhoneFinderHeight = labelPhoneFinder.GetHeight();
			// The phone finder is placed at the full 196 offset. Its measured height is kept for
			// positioning the two boxes above.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOMRIGHT, labelPhoneFinderWidth, labelPhoneFinderHeight);
			AbsoluteLayout.SetLayoutFlags(labelPhoneFinder, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelPhoneFinder, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「接続」を配置
			GuideBalloonView labelConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnConnect);
			// The connect height is needed twice: for its own tap area and for the schedule
			// balloon's offset further down.
			double labelConnectWidth = labelConnect.GetWidth();
			double labelConnectHeight = labelConnect.GetHeight();
			// The connect balloon stacks on top of the phone finder balloon: its bottom offset is
			// 196 minus the finder height minus 3. With a finder 30 high this gives 163.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOMRIGHT - labelPhoneFinderHeight - BOX_BOX_SPACING, labelConnectWidth, labelConnectHeight);
			AbsoluteLayout.SetLayoutFlags(labelConnect, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelConnect, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「接続」タップ領域
			var labelConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnConnectTapArea);
			// This uses the same pos and measured size as the connect balloon, so it must be
			// placed before pos is reassigned.
			AbsoluteLayout.SetLayoutFlags(labelConnectTapArea, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelConnectTapArea, new Rectangle(pos.X, pos.Y, labelConnectWidth, labelConnectHeight));
			
			// ボタン「自動時刻調整」を配置
			GuideBalloonView labelScheduleTimer = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnScheduleTimer);
			double labelScheduleTimerWidth = labelScheduleTimer.GetWidth();
			double labelScheduleTimerHeight = labelScheduleTimer.GetHeight();
			// The schedule balloon stacks above the connect balloon. With finder and connect
			// heights of 30 and 40, this gives 196 - 30 - 3 - 40 - 3 = 120.
			double labelScheduleTimerBottomY = LABEL_OFFSET_BOTTOMRIGHT - labelPhoneFinderHeight - BOX_BOX_SPACING - labelConnectHeight - BOX_BOX_SPACING;
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, labelScheduleTimerBottomY, labelScheduleTimerWidth, labelScheduleTimerHeight);
			AbsoluteLayout.SetLayoutFlags(labelScheduleTimer, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelScheduleTimer, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「自動時刻調整」タップ領域タップ領域
			var labelScheduleTimerTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnScheduleTimerTapArea);
			AbsoluteLayout.SetLayoutFlags(labelScheduleTimerTapArea, AbsoluteLayoutFlags.None);
			// The tap area uses the same pos and measured size as the schedule balloon, so the tap
			// target matches the visible box.
			AbsoluteLayout.SetLayoutBounds(labelScheduleTimerTapArea, new Rectangle(pos.X, pos.Y, labelScheduleTimerWidth, labelScheduleTimerHeight));
			
			// ラベル「現在時刻の残り分数を～」を配置
			CasioLabel labelDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_LblDescription);
			// The description gets a fixed width of 180. The helper calls below pass no height
			// argument.
			double labelDescriptionWidth = 180;
			double labelDescriptionHeight = mUtil.GetHeight2(labelDescription, labelDescriptionWidth);
			// Japanese text shifts the description 33 further out than LABEL_OFFSET_LEFT (139 - 33
			// = 106).
			if (GshockAppPage.IsJapanese()) {
				pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT - 33, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			} else {
				pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			}
			AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.None);
			// The bounds keep the 180 width with AutoSize height, so the text wraps at the width
			// it was measured at.
			AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(pos.X, pos.Y, labelDescriptionWidth, AbsoluteLayout.AutoSize));
			
			// ラベル「月日曜日」を配置
			CasioLabel labelMonthDayWeek = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_LblMonthDayWeek);
			// A fixed 80 width is used here. WatchMode2 and WatchMode3 measure this label from its
			// text instead.
			double labelMonthDayWeekWidth = 80;
			double labelMonthDayWeekHeight = mUtil.GetHeight2(labelMonthDayWeek, labelMonthDayWeekWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelMonthDayWeekWidth, labelMonthDayWeekHeight);
			AbsoluteLayout.SetLayoutFlags(labelMonthDayWeek, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMonthDayWeek, new Rectangle(pos.X, pos.Y, labelMonthDayWeekWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BtnDetail);
			// Only Y is taken from pos here. The button is centred by proportional X 0.5 and sits
			// 12 above the bottom of the detail area, whatever pos held before.
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// 背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.WatchMode1);
			// GetValueOrDefault gives null when no background is registered for the category, and
			// this assignment would then throw. Each of the seven layout methods sets its own
			// category's background visible in this way.
			background.IsVisible = true;
		}		

		/// <summary>
		/// ガイド：時刻設定2のラベルを配置
		/// </summary>
		void LayoutGuideLabels_WatchMode2()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnMode);
			// Every balloon and tap area is placed exactly as in WatchMode1, so the boxes stay in
			// the same spots as the three time modes cycle.
			double labelModeWidth = 40;
			labelMode.SetWidth(labelModeWidth);
			double labelModeHeight = labelMode.GetHeight();
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, 134, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, labelModeWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「ライト」を配置
			GuideBalloonView labelLight = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnLight);
			double labelLightWidth = 40;
			labelLight.SetWidth(labelLightWidth);
			double labelLightHeight = labelLight.GetHeight();
			pos = ToScreenPositonTopLeft(topy, 14, LABEL_OFFSET_TOP, labelLightWidth, labelLightHeight);
			AbsoluteLayout.SetLayoutFlags(labelLight, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelLight, new Rectangle(pos.X, pos.Y, labelLightWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「表示切り替え」を配置
			GuideBalloonWithState labelSelectView = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnSelectView);
			double labelSelectViewWidth = labelSelectView.GetWidth();
			double labelSelectViewHeight = labelSelectView.GetHeight();
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelSelectViewWidth, labelSelectViewHeight);
			AbsoluteLayout.SetLayoutFlags(labelSelectView, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelSelectView, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「表示切り替え」左のタップ領域
			var labelSelectViewTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnSelectViewTapArea);
			double labelSelecViewTapAreaHeight = labelSelectView.GetTitleHeight();
			AbsoluteLayout.SetLayoutFlags(labelSelectViewTapArea, AbsoluteLayoutFlags.None);
			// The tap area again covers the title strip of this page's display-switch balloon, at
			// the balloon's measured width.
			AbsoluteLayout.SetLayoutBounds(labelSelectViewTapArea, new Rectangle(pos.X, pos.Y, labelSelectViewWidth, labelSelecViewTapAreaHeight));
			
			// ボタン「フォンファインダー」を配置
			GuideBalloonView labelPhoneFinder = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnPhoneFinder);
			double labelPhoneFinderWidth = labelPhoneFinder.GetWidth();
			double labelPhoneFinderHeight = labelPhoneFinder.GetHeight();
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOMRIGHT, labelPhoneFinderWidth, labelPhoneFinderHeight);
			AbsoluteLayout.SetLayoutFlags(labelPhoneFinder, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelPhoneFinder, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「接続」を配置
			GuideBalloonView labelConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnConnect);
			double labelConnectWidth = labelConnect.GetWidth();
			double labelConnectHeight = labelConnect.GetHeight();
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOMRIGHT - labelPhoneFinderHeight - BOX_BOX_SPACING, labelConnectWidth, labelConnectHeight);
			AbsoluteLayout.SetLayoutFlags(labelConnect, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelConnect, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「接続」タップ領域
			var labelConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnConnectTapArea);
			AbsoluteLayout.SetLayoutFlags(labelConnectTapArea, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelConnectTapArea, new Rectangle(pos.X, pos.Y, labelConnectWidth, labelConnectHeight));
			
			// ボタン「自動時刻調整」を配置
			GuideBalloonView labelScheduleTimer = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnScheduleTimer);
			double labelScheduleTimerWidth = labelScheduleTimer.GetWidth();
			double labelScheduleTimerHeight = labelScheduleTimer.GetHeight();
			double labelScheduleTimerBottomY = LABEL_OFFSET_BOTTOMRIGHT - labelPhoneFinderHeight - BOX_BOX_SPACING - labelConnectHeight - BOX_BOX_SPACING;
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, labelScheduleTimerBottomY, labelScheduleTimerWidth, labelScheduleTimerHeight);
			AbsoluteLayout.SetLayoutFlags(labelScheduleTimer, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelScheduleTimer, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「自動時刻調整」タップ領域タップ領域
			var labelScheduleTimerTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnScheduleTimerTapArea);
			AbsoluteLayout.SetLayoutFlags(labelScheduleTimerTapArea, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelScheduleTimerTapArea, new Rectangle(pos.X, pos.Y, labelScheduleTimerWidth, labelScheduleTimerHeight));
			
			// ラベル「現在時刻の残り分数を～」を配置
			CasioLabel labelDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_LblDescription);
			double labelDescriptionWidth = 180;
			double labelDescriptionHeight = mUtil.GetHeight2(labelDescription, labelDescriptionWidth);
			// The inset depends on language as in WatchMode1: 106 for Japanese and 139 otherwise.
			if (GshockAppPage.IsJapanese()) {
				pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT - 33, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			} else {
				pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			}
			AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(pos.X, pos.Y, labelDescriptionWidth, AbsoluteLayout.AutoSize));
			
			// ラベル「月日秒」を配置
			CasioLabel labelMonthDay = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_LblMonthDaySec);
			// This label has no fixed width, unlike the 80 used for WatchMode1. The measured text
			// width drives its top-left placement and AutoSize sizing.
			double labelMonthDayWidth = GetWidth(labelMonthDay);
			double labelMonthDayHeight = mUtil.GetHeight2(labelMonthDay, labelMonthDayWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelMonthDayWidth, labelMonthDayHeight);
			AbsoluteLayout.SetLayoutFlags(labelMonthDay, AbsoluteLayoutFlags.None);
			// The bounds use AutoSize width here, so the measured width only affects the computed
			// position, not the drawn width.
			AbsoluteLayout.SetLayoutBounds(labelMonthDay, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BtnDetail);
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// 背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.WatchMode2);
			background.IsVisible = true;
		}		

		/// <summary>
		/// ガイド：時刻設定3のラベルを配置
		/// </summary>
		void LayoutGuideLabels_WatchMode3()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnMode);
			// This repeats the WatchMode2 placement. Only the keys, the hour-minute-second label
			// and the background id differ.
			double labelModeWidth = 40;
			labelMode.SetWidth(labelModeWidth);
			double labelModeHeight = labelMode.GetHeight();
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, 134, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, labelModeWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「ライト」を配置
			GuideBalloonView labelLight = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnLight);
			double labelLightWidth = 40;
			labelLight.SetWidth(labelLightWidth);
			double labelLightHeight = labelLight.GetHeight();
			pos = ToScreenPositonTopLeft(topy, 14, LABEL_OFFSET_TOP, labelLightWidth, labelLightHeight);
			AbsoluteLayout.SetLayoutFlags(labelLight, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelLight, new Rectangle(pos.X, pos.Y, labelLightWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「表示切り替え」を配置
			GuideBalloonWithState labelSelectView = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnSelectView);
			double labelSelectViewWidth = labelSelectView.GetWidth();
			double labelSelectViewHeight = labelSelectView.GetHeight();
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelSelectViewWidth, labelSelectViewHeight);
			AbsoluteLayout.SetLayoutFlags(labelSelectView, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelSelectView, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「表示切り替え」左のタップ領域
			var labelSelectViewTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnSelectViewTapArea);
			double labelSelecViewTapAreaHeight = labelSelectView.GetTitleHeight();
			AbsoluteLayout.SetLayoutFlags(labelSelectViewTapArea, AbsoluteLayoutFlags.None);
			// The tap area is sized from this page's display-switch balloon, since its state text
			// can measure differently from the other pages.
			AbsoluteLayout.SetLayoutBounds(labelSelectViewTapArea, new Rectangle(pos.X, pos.Y, labelSelectViewWidth, labelSelecViewTapAreaHeight));
			
			// ボタン「フォンファインダー」を配置
			GuideBalloonView labelPhoneFinder = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnPhoneFinder);
			double labelPhoneFinderWidth = labelPhoneFinder.GetWidth();
			double labelPhoneFinderHeight = labelPhoneFinder.GetHeight();
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOMRIGHT, labelPhoneFinderWidth, labelPhoneFinderHeight);
			AbsoluteLayout.SetLayoutFlags(labelPhoneFinder, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelPhoneFinder, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「接続」を配置
			GuideBalloonView labelConnect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnConnect);
			double labelConnectWidth = labelConnect.GetWidth();
			double labelConnectHeight = labelConnect.GetHeight();
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOMRIGHT - labelPhoneFinderHeight - BOX_BOX_SPACING, labelConnectWidth, labelConnectHeight);
			AbsoluteLayout.SetLayoutFlags(labelConnect, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelConnect, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「接続」タップ領域
			var labelConnectTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnConnectTapArea);
			AbsoluteLayout.SetLayoutFlags(labelConnectTapArea, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelConnectTapArea, new Rectangle(pos.X, pos.Y, labelConnectWidth, labelConnectHeight));
			
			// ボタン「自動時刻調整」を配置
			GuideBalloonView labelScheduleTimer = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnScheduleTimer);
			double labelScheduleTimerWidth = labelScheduleTimer.GetWidth();
			double labelScheduleTimerHeight = labelScheduleTimer.GetHeight();
			double labelScheduleTimerBottomY = LABEL_OFFSET_BOTTOMRIGHT - labelPhoneFinderHeight - BOX_BOX_SPACING - labelConnectHeight - BOX_BOX_SPACING;
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, labelScheduleTimerBottomY, labelScheduleTimerWidth, labelScheduleTimerHeight);
			AbsoluteLayout.SetLayoutFlags(labelScheduleTimer, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelScheduleTimer, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「自動時刻調整」タップ領域タップ領域
			var labelScheduleTimerTapArea = mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnScheduleTimerTapArea);
			AbsoluteLayout.SetLayoutFlags(labelScheduleTimerTapArea, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelScheduleTimerTapArea, new Rectangle(pos.X, pos.Y, labelScheduleTimerWidth, labelScheduleTimerHeight));
			
			// ラベル「現在時刻の残り分数を～」を配置
			CasioLabel labelDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_LblDescription);
			double labelDescriptionWidth = 180;
			double labelDescriptionHeight = mUtil.GetHeight2(labelDescription, labelDescriptionWidth);
			if (GshockAppPage.IsJapanese()) {
				pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT - 33, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			} else {
				pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			}
			AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(pos.X, pos.Y, labelDescriptionWidth, AbsoluteLayout.AutoSize));
			
			// ラベル「時分秒」を配置
			CasioLabel labelMonthDay = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_LblHourMinSec);
			// The width is measured from the text, as in WatchMode2, and then used only for
			// positioning.
			double labelMonthDayWidth = GetWidth(labelMonthDay);
			double labelMonthDayHeight = mUtil.GetHeight2(labelMonthDay, labelMonthDayWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelMonthDayWidth, labelMonthDayHeight);
			AbsoluteLayout.SetLayoutFlags(labelMonthDay, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMonthDay, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BtnDetail);
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// 背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.WatchMode3);
			background.IsVisible = true;
		}		

		/// <summary>
		/// ガイド：ストップウォッチのラベルを配置
		/// </summary>
		void LayoutGuideLabels_StopWatch()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnMode);
			// MODE uses the same fixed 40 width and 134 offset as the time modes, so its balloon
			// stays in place between these tabs.
			double labelModeWidth = 40;
			labelMode.SetWidth(labelModeWidth);
			double labelModeHeight = labelMode.GetHeight();
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, 134, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, labelModeWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「LAP」を配置
			GuideBalloonView labelLap = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnLap);
			// LAP is measured at its natural width and placed at 139 / 167, the slot the
			// display-switch balloon uses in the time modes.
			double labelLapWidth = labelLap.GetWidth();
			double labelLapHeight = labelLap.GetHeight();
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelLapWidth, labelLapHeight);
			AbsoluteLayout.SetLayoutFlags(labelLap, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelLap, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「START/STOP」を配置
			GuideBalloonView labelStartStop = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStartStop);
			double labelStartStopWidth = labelStartStop.GetWidth();
			double labelStartStopHeight = labelStartStop.GetHeight();
			// START/STOP sits at the right-hand bottom offset 134, matching MODE's 134 on the
			// left.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, 134, labelStartStopWidth, labelStartStopHeight);
			AbsoluteLayout.SetLayoutFlags(labelStartStop, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelStartStop, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「ストップウォッチの計測時間を～」を配置
			CasioLabel labelDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblDescription);
			// The description is measured from its text instead of being given 180 as in the time
			// modes, and its bounds use AutoSize width.
			double labelDescriptionWidth = GetWidth(labelDescription);
			double labelDescriptionHeight = mUtil.GetHeight2(labelDescription, labelDescriptionWidth);
			// These descriptions always use the 33 inset, with no language check as in the time
			// modes.
			pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT - 33, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「分秒」を配置
			CasioLabel labelMinSec = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblMinSec);
			double labelMinSecWidth = GetWidth(labelMinSec);
			double labelMinSecHeight = mUtil.GetHeight2(labelMinSec, labelMinSecWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelMinSecWidth, labelMinSecHeight);
			AbsoluteLayout.SetLayoutFlags(labelMinSec, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMinSec, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BtnDetail);
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			//背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.StopWatch);
			background.IsVisible = true;
		}		

		/// <summary>
		/// ガイド：タイマーのラベルを配置
		/// </summary>
		void LayoutGuideLabels_Timer()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnMode);
			// A width of 40 is set for measuring, but the bounds below use AutoSize width, so the
			// drawn width is not pinned to 40 as it is in the other 40-wide MODE placements.
			double labelModeWidth = 40;
			labelMode.SetWidth(labelModeWidth);
			double labelModeHeight = labelMode.GetHeight();
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, 134, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「RESET」を配置
			GuideBalloonView labelReset = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnReset);
			double labelResetWidth = labelReset.GetWidth();
			double labelResetHeight = labelReset.GetHeight();
			// RESET takes the top-right slot at 139 / 167.
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelResetWidth, labelResetHeight);
			AbsoluteLayout.SetLayoutFlags(labelReset, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelReset, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「START/STOP」を配置
			GuideBalloonView labelStartStop = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnStartStop);
			double labelStartStopWidth = labelStartStop.GetWidth();
			double labelStartStopHeight = labelStartStop.GetHeight();
			// This call omits the height argument, unlike the stopwatch version at bottom offset
			// 134.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, 98, labelStartStopWidth);
			AbsoluteLayout.SetLayoutFlags(labelStartStop, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelStartStop, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「タイマーの設定時間を～」を配置
			CasioLabel labelDescription = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblDescription);
			double labelDescriptionWidth = GetWidth(labelDescription);
			double labelDescriptionHeight = mUtil.GetHeight2(labelDescription, labelDescriptionWidth);
			pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT - 33, LABEL_OFFSET_BOTTOMCENTER, labelDescriptionWidth);
			AbsoluteLayout.SetLayoutFlags(labelDescription, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelDescription, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「時分秒」を配置
			CasioLabel labelTimerHourMinSec = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblTimerHourMinSec);
			// The one extra unit of width is kept in the bounds, so the text measured at that
			// width is also laid out at it.
			double labelTimerHourMinSecWidth = GetWidth(labelTimerHourMinSec)+ 1;
			// The height is measured at the widened width, so the position computed next accounts
			// for the extra unit.
			double labelTimerHourMinSecHeight = mUtil.GetHeight2(labelTimerHourMinSec, labelTimerHourMinSecWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelTimerHourMinSecWidth, labelTimerHourMinSecHeight);
			AbsoluteLayout.SetLayoutFlags(labelTimerHourMinSec, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelTimerHourMinSec, new Rectangle(pos.X, pos.Y, labelTimerHourMinSecWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.Timer_BtnDetail);
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			//背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.Timer);
			background.IsVisible = true;
		}		

		/// <summary>
		/// ガイド：アラームのラベルを配置
		/// </summary>
		void LayoutGuideLabels_Alarm()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnMode);
			// Unlike the time modes, stopwatch and timer, the alarm MODE balloon gets no fixed
			// width. Its natural width and the 151 offset decide where it goes.
			double labelModeWidth = labelMode.GetWidth();
			double labelModeHeight = labelMode.GetHeight();
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「OFF/ON」を配置
			GuideBalloonView labelOnOff = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnOnOff);
			double labelOnOffWidth = labelOnOff.GetWidth();
			double labelOnOffHeight = labelOnOff.GetHeight();
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelOnOffWidth, labelOnOffHeight);
			AbsoluteLayout.SetLayoutFlags(labelOnOff, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelOnOff, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「SELECT」を配置
			GuideBalloonView labelSelect = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnSelect);
			double labelSelectWidth = labelSelect.GetWidth();
			double labelSelectHeight = labelSelect.GetHeight();
			// SELECT mirrors MODE on the right at the same 151 offset.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, labelSelectWidth, labelSelectHeight);
			AbsoluteLayout.SetLayoutFlags(labelSelect, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelSelect, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「アラームモード」を配置
			CasioLabel labelAlarmMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmMode);
			// The +1 widens the width used for measuring the height and for centring. The bounds
			// themselves use AutoSize.
			double labelAlarmModeWidth = GetWidth(labelAlarmMode)+ 1;
			double labelAlarmModeHeight = mUtil.GetHeight2(labelAlarmMode, labelAlarmModeWidth);
			// The X offset of 0 centres this label on the watch axis at the shared bottom offset
			// of 151.
			pos = ToScreenPositonBottomCenter(topy, 0, LABEL_OFFSET_BOTTOM, labelAlarmModeWidth, labelAlarmModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelAlarmMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelAlarmMode, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「アラーム時刻」を配置
			CasioLabel labelAlarmTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmTime);
			double labelAlarmTimeWidth = GetWidth(labelAlarmTime);
			double labelAlarmTimeHeight = mUtil.GetHeight2(labelAlarmTime, labelAlarmTimeWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelAlarmTimeWidth, labelAlarmTimeHeight);
			AbsoluteLayout.SetLayoutFlags(labelAlarmTime, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelAlarmTime, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BtnDetail);
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			//背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.Alarm);
			background.IsVisible = true;
		}		

		/// <summary>
		/// ガイド：ワールドタイムのラベルを配置
		/// </summary>
		void LayoutGuideLabels_WorldTime()
		{
			// 時計本体の位置を計算
			double topy = CalcWatchTopYpos(WatchCenterY, 0);

			// ボタン「MODE」を配置
			GuideBalloonView labelMode = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnMode);
			// MODE is placed as in the alarm layout: natural width at bottom offset 151.
			double labelModeWidth = labelMode.GetWidth();
			double labelModeHeight = labelMode.GetHeight();
			Point pos = ToScreenPositonBottomLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_BOTTOM, labelModeWidth, labelModeHeight);
			AbsoluteLayout.SetLayoutFlags(labelMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelMode, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「HT/WT四方向」を配置
			GuideBalloonView labelSelectHTWT = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnSwapHTWT);
			double labelSelectHTWTWidth = 90;
			// These fixed widths (90 here, 75 for the city-name balloon) are set before measuring,
			// so the balloon wraps its text to them.
			labelSelectHTWT.SetWidth(labelSelectHTWTWidth);
			double labelSelectHTWTHeight = labelSelectHTWT.GetHeight();
			// The HT/WT balloon uses a literal left offset of 16 at the top offset 167.
			pos = ToScreenPositonTopLeft(topy, 16, LABEL_OFFSET_TOP, labelSelectHTWTWidth, labelSelectHTWTHeight);
			AbsoluteLayout.SetLayoutFlags(labelSelectHTWT, AbsoluteLayoutFlags.None);
			// The bounds keep the 90 width, so the drawn text wraps as it was measured, and the
			// height follows the content.
			AbsoluteLayout.SetLayoutBounds(labelSelectHTWT, new Rectangle(pos.X, pos.Y, labelSelectHTWTWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「都市名切り替え」を配置
			GuideBalloonView labelCityName = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityName);
			double labelCityNameWidth = 75;
			labelCityName.SetWidth(labelCityNameWidth);
			double labelCityNameHeight = labelCityName.GetHeight();
			// The city-name balloon takes the top-right slot at its 75 width.
			pos = ToScreenPositonTopRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, labelCityNameWidth, labelCityNameHeight);
			AbsoluteLayout.SetLayoutFlags(labelCityName, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelCityName, new Rectangle(pos.X, pos.Y, labelCityNameWidth, AbsoluteLayout.AutoSize));
			
			// ボタン「都市名＋」を配置
			GuideBalloonView labelCityPlus = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlus);
			double labelCityPlusWidth = labelCityPlus.GetWidth();
			double labelCityPlusHeight = labelCityPlus.GetHeight();
			// City-plus is the lower box of the right-hand stack at 151. Its measured height
			// positions the fast-forward box above it.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM, labelCityPlusWidth, labelCityPlusHeight);
			AbsoluteLayout.SetLayoutFlags(labelCityPlus, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelCityPlus, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「都市名＋早送り」を配置
			GuideBalloonView labelCityPlusFF = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlusFF);
			double labelCityPlusFFWidth = labelCityPlusFF.GetWidth();
			double labelCityPlusFFHeight = labelCityPlusFF.GetHeight();
			// City-plus-fast-forward stacks above city-plus: its bottom is 151 minus the city-plus
			// height minus 3.
			pos = ToScreenPositonBottomRight(topy, LABEL_OFFSET_RIGHT, LABEL_OFFSET_BOTTOM - labelCityPlusHeight - BOX_BOX_SPACING, labelCityPlusFFWidth, labelCityPlusFFHeight);
			AbsoluteLayout.SetLayoutFlags(labelCityPlusFF, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelCityPlusFF, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「ワールドタイムモード」を配置
			CasioLabel labelWorldTimeMode = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTimeMode);
			double labelWorldTimeModeWidth = GetWidth(labelWorldTimeMode);
			double labelWorldTimeModeHeight = mUtil.GetHeight2(labelWorldTimeMode, labelWorldTimeModeWidth);
			// The X offset of -14 moves this label 14 to one side of the centre axis, at bottom
			// offset 143 rather than LABEL_OFFSET_BOTTOM.
			pos = ToScreenPositonBottomCenter(topy, -14, 143, labelWorldTimeModeWidth);
			AbsoluteLayout.SetLayoutFlags(labelWorldTimeMode, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelWorldTimeMode, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ラベル「ワールドタイム」を配置
			CasioLabel labelWorldTime = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTime);
			double labelWorldTimeWidth = GetWidth(labelWorldTime);
			double labelWorldTimeHeight = mUtil.GetHeight2(labelWorldTime, labelWorldTimeWidth);
			pos = ToScreenPositonTopLeft(topy, LABEL_OFFSET_LEFT, LABEL_OFFSET_TOP, labelWorldTimeWidth, labelWorldTimeHeight);
			AbsoluteLayout.SetLayoutFlags(labelWorldTime, AbsoluteLayoutFlags.None);
			AbsoluteLayout.SetLayoutBounds(labelWorldTime, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			// ボタン「外部リンクボタン」
			OpenWebSiteButton btnDetail = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BtnDetail);
			pos.Y = DetailViewHeight() - 12 - btnDetail.HeightRequest;
			AbsoluteLayout.SetLayoutFlags(btnDetail, AbsoluteLayoutFlags.XProportional);
			AbsoluteLayout.SetLayoutBounds(btnDetail, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			
			//背景を表示
			View background = mDetailBackground.GetValueOrDefault(CateId.WorldTime);
			background.IsVisible = true;
		}		

		#region User Input Proceeding
		/// <summary>
		/// This handler opens the schedule-timer guide for the tapped area. A new guide page object
		/// is created on every tap.
		/// </summary>
		void ShortPressArea_Clicked(object aSender, EventArgs aArg)
		{
			// スケジュールタイマーガイドを表示
			AdobeMobileAnalytics adobe = AdobeMobileAnalytics.Instance;
			// The analytics state is recorded before the page opens, so it is logged even if
			// OnTapAction does not navigate.
			adobe.TrackState(AdobeTrackState.guideSchedule);

			// The sender is always a CasioCompoundControl, because this handler is attached only
			// to those tap areas.
			OnTapAction((CasioCompoundControl)aSender, new GuideScheduleTimerPageQXR510());
		}
		/// <summary>
		/// Wired to the connect tap areas of all three time modes. It logs the connect state and
		/// passes a new connection guide page to OnTapAction.
		/// </summary>
		void LongPressArea_Clicked(object aSender, EventArgs aArg)
		{
			// 接続ガイドを表示
			AdobeMobileAnalytics adobe = AdobeMobileAnalytics.Instance;
			adobe.TrackState(AdobeTrackState.guideConnect);

			OnTapAction((CasioCompoundControl)aSender, new GuideBLEConnectionPageQXR510());
		}
		
		/// <summary>
		/// Wired to the WatchMode1 display-switch area. With the current list, IndexOf returns 5.
		/// The sender and the event arguments are not read.
		/// </summary>
		void SwitchViewTapArea1_Clicked(object aSender, EventArgs aArg)
		{
			HideCategorySelector();
			// The target is looked up by id, not by a fixed index, so reordering mCategories keeps
			// the cycle working. Removing an id from the list would give -1.
			var index = mCategories.IndexOf(CateId.WatchMode2);
			// HideCategorySelector runs first so the selector is closed before the category
			// changes.
			SwitchCategory(index, false);
		}
		/// <summary>
		/// Wired to the WatchMode2 area. With the current list, IndexOf returns 6 for WatchMode3.
		/// </summary>
		void SwitchViewTapArea2_Clicked(object aSender, EventArgs aArg)
		{
			HideCategorySelector();
			var index = mCategories.IndexOf(CateId.WatchMode3);
			SwitchCategory(index, false);
		}
		/// <summary>
		/// Wired to the WatchMode3 area. WatchMode1 is at index 0, the same index LayoutLabels
		/// selects first.
		/// </summary>
		void SwitchViewTapArea3_Clicked(object aSender, EventArgs aArg)
		{
			HideCategorySelector();
			var index = mCategories.IndexOf(CateId.WatchMode1);
			SwitchCategory(index, false);
		}
		/// <summary>
		/// The handler is async void because it is an event handler. The awaited DisplayAlert
		/// returns true only when the accept button is pressed and false for cancel.
		/// </summary>
		async void OpenSite_Clicked(object aSender, EventArgs aArg)
		{
			// The user must confirm before leaving the app. On cancel nothing is logged or opened.
			var result = await DisplayAlert(null, Resx.AppResources.display_dordario_site, Resx.AppResources.ok, Resx.AppResources.cancel);
			if (!result) { return; }
			// Webサイト表示を通知
			AdobeMobileAnalytics adobe = AdobeMobileAnalytics.Instance;
			// After confirmation the web-guide action is logged, then the URL is read from the
			// tapped button. The Uri constructor throws for a null or malformed Url, and in an
			// async void handler that exception is raised on the UI context rather than returned
			// to a caller.
			adobe.ActionShowWebGuide();
			//リンクボタンの情報を取得する
			OpenWebSiteButton btn = (OpenWebSiteButton)aSender;
			// Webサイトへの外部リンクを開く
			Device.OpenUri(new Uri(btn.Url));
		}
		#endregion
	}
}
