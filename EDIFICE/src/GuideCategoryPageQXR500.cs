/*
 * Builds a guide page for one watch model: a watch face for each mode, surrounded by balloons,
 * labels, tap areas and a detail button that explain the controls. InitializeView fills
 * mGuideContent with an image and its position for each of the seven categories, creates the watch
 * view and creates an empty mDetailLabels. SetLabels then builds each category's views, adds them
 * to that category's mDetailLayouts entry and records them in mDetailLabels under a LabelId.
 * LayoutLabels measures those views, positions them against the watch centre line, opens index 0
 * and sets mDetailLabels to null, so the three must run in that order. CategoryBarLayout builds a
 * two-row selector that shows five categories and keeps WatchMode2 and WatchMode3 hidden, while
 * the switch-display tap areas move between the three time-mode categories. Other tap areas track
 * an analytics state and open the connection or schedule timer guide pages, and the detail buttons
 * open a web page once the user confirms a dialog.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using AdobeAnalytics;
using Xamarin.Forms;
using EDIFICE.Resx;

namespace EDIFICE
{
	/// <summary>
	/// Guide page for one watch model. It shows a watch face for each mode and places balloon
	/// labels around it to explain the buttons. Labels are built in SetLabels and positioned in
	/// LayoutLabels.
	/// </summary>
	class GuideCategoryPageQXR500 : GuideCategoryPage
	{
		// カテゴリ
		private static readonly List<CateId> mCategories = new List<CateId>() 
		{ 
			CateId.WatchMode1,	// CATE_ID=0
			CateId.StopWatch,	// CATE_ID=1
			CateId.Timer,		// CATE_ID=2
			CateId.Alarm,		// CATE_ID=3
			CateId.WorldTime,	// CATE_ID=4
			CateId.WatchMode2,
			CateId.WatchMode3,
		};

		// 機種別コード
		private const string WATCH_MODULE = "5618";

		// 機種コード
		private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR500;

		// カテゴリ別の画面一覧
		private static readonly WatchView.WatchMode[] mWatchModes = new WatchView.WatchMode[] {
			WatchView.WatchMode.GuideCate_WatchMode,		// CATE_ID=0
			WatchView.WatchMode.GuideCate_StopWatch,		// CATE_ID=1
			WatchView.WatchMode.GuideCate_Timer,			// CATE_ID=2
			WatchView.WatchMode.GuideCate_Alarm,			// CATE_ID=3
			WatchView.WatchMode.GuideCate_WorldTime,		// CATE_ID=4
			WatchView.WatchMode.GuideCate_WatchMode,
			WatchView.WatchMode.GuideCate_WatchMode,
		};


		// カテゴリバーの高さ
		private const double CATEGORY_BAR_HEIGHT = 61.5;
		// カテゴリバーの分割数(横)
		private const int CATEGORY_BAR_COLUMN = 3;
		// カテゴリバーの分割数(縦)
		private const int CATEGORY_BAR_ROW = 2;
		// カテゴリ項目の高さ
		private const double CATEGORY_ITEM_HEIGHT = 30;
		// カテゴリ文字の大きさ
		private const double CATEGORY_FONT_SIZE = 11;

		// 腕時計の画像キャプチャの幅
		private const double WATCH_WIDTH = 274;
		// 腕時計の画像キャプチャの高さ
		private const double WATCH_HEIGHT = 480;
		// 腕時計の画像に書き込む文字列の幅
		private const double LINE_IMAGE_WIDTH = 290;
		// 腕時計の画像に書き込む文字列の高さ
		private const double LINE_IMAGE_HEIGHT = 392;

		// 機能説明文書き込み用オフセット量
		private const double LABEL_OFFSET_LEFT = 139;
		/// <summary>
		/// Left and right offsets are equal, so labels on both sides sit the same distance from the
		/// watch's centre line.
		/// </summary>
		private const double LABEL_OFFSET_RIGHT = 139;
		/// <summary>
		/// Used as a positive vertical offset by the stopwatch, timer and alarm layouts. It places
		/// the upper right balloon and the time label that sits 49 left of centre. The time-mode
		/// and world time layouts pass 166 for their upper items instead.
		/// </summary>
		private const double LABEL_OFFSET_TOP = 157;
		/// <summary>
		/// Offsets with a minus sign at the call sites place a label below the watch centre line;
		/// positive ones place it above.
		/// </summary>
		private const double LABEL_OFFSET_BOTTOMLEFT = 98;
		/// <summary>
		/// Passed negated for the description labels under the watch. Those labels sit 106, 139 or
		/// 78 left of centre, depending on the category and, for the time modes, on the display
		/// language.
		/// </summary>
		private const double LABEL_OFFSET_BOTTOMCENTER = 142;
		/// <summary>
		/// Passed negated for the lower right balloon in the stopwatch, timer, alarm and world time
		/// layouts. The world time fast-forward balloon subtracts a further measured height and
		/// spacing from it.
		/// </summary>
		private const double LABEL_OFFSET_BOTTOMRIGHT = 98;

		// 機能説明の矢印間のスペース
		private const double BOX_BOX_SPACING = 3;

		// ラベルのID
		private enum LabelId
		{
			// 時刻日付・モード
			WatchMode1_BlnMode,
			WatchMode1_BlnLight,
			WatchMode1_BlnSelectView,
			/// <summary>
			/// Ids ending in TapArea name the CasioCompoundControl placed over a balloon, not the
			/// balloon itself. The same holds for the connection and schedule timer pairs below.
			/// The layout code gives each one the balloon's position, so a tap on the balloon
			/// reaches that control's Clicked handler.
			/// </summary>
			WatchMode1_BlnSelectViewTapArea,
			WatchMode1_BlnPhoneFinder,
			WatchMode1_BlnConnect,
			WatchMode1_BlnConnectTapArea,
			WatchMode1_BlnScheduleTimer,
			WatchMode1_BlnScheduleTimerTapArea,
			/// <summary>
			/// Names the description label under the watch. All three time-mode layouts measure and
			/// place it at a fixed width of 180.
			/// </summary>
			WatchMode1_LblDescription,
			WatchMode1_LblMonthDayWeek,
			/// <summary>
			/// This is the last of the twelve WatchMode1 ids. WatchMode2 and WatchMode3 repeat the
			/// same twelve in the same order, differing only in prefix and in the name of the time
			/// label id.
			/// </summary>
			WatchMode1_BtnDetail,

			// 時刻日付・秒
			WatchMode2_BlnMode,
			WatchMode2_BlnLight,
			WatchMode2_BlnSelectView,
			WatchMode2_BlnSelectViewTapArea,
			WatchMode2_BlnPhoneFinder,
			WatchMode2_BlnConnect,
			WatchMode2_BlnConnectTapArea,
			WatchMode2_BlnScheduleTimer,
			WatchMode2_BlnScheduleTimerTapArea,
			WatchMode2_LblDescription,
			WatchMode2_LblMonthDaySec,
			WatchMode2_BtnDetail,

			// 時刻時分秒
			WatchMode3_BlnMode,
			WatchMode3_BlnLight,
			WatchMode3_BlnSelectView,
			WatchMode3_BlnSelectViewTapArea,
			WatchMode3_BlnPhoneFinder,
			WatchMode3_BlnConnect,
			WatchMode3_BlnConnectTapArea,
			WatchMode3_BlnScheduleTimer,
			WatchMode3_BlnScheduleTimerTapArea,
			WatchMode3_LblDescription,
			WatchMode3_LblHourMinSec,
			WatchMode3_BtnDetail,

			// ストップウォッチ
			StopWatch_BlnMode,
			/// <summary>
			/// The stopwatch, timer and alarm groups each hold six ids and no TapArea entries, so
			/// none of their balloons gets a tap handler.
			/// </summary>
			StopWatch_BlnLap,
			StopWatch_BlnStartStop,
			StopWatch_LblDescription,
			StopWatch_LblMinSec,
			StopWatch_BtnDetail,

			// タイマー
			Timer_BlnMode,
			Timer_BlnReset,
			Timer_BlnStartStop,
			Timer_LblDescription,
			Timer_LblTimerHourMinSec,
			Timer_BtnDetail,

			// アラーム
			Alarm_BlnMode,
			Alarm_BlnOnOff,
			Alarm_BlnSelect,
			Alarm_LblAlarmMode,
			Alarm_LblAlarmTime,
			Alarm_BtnDetail,

			// ワールドタイム
			WorldTime_BlnMode,
			/// <summary>
			/// Eight world time ids. The two city-plus balloons are laid out as a pair, with the
			/// fast-forward one offset by the measured height of the first.
			/// </summary>
			WorldTime_BlnSwapHTWT,
			WorldTime_BlnCityName,
			WorldTime_BlnCityPlus,
			WorldTime_BlnCityPlusFF,
			WorldTime_LblWorldTimeMode,
			WorldTime_LblWorldTime,
			WorldTime_BtnDetail,
		};

		// 詳細説明のラベル文字
		private Dictionary<LabelId, View> mDetailLabels;

		/// <summary>
		/// Fetched once per page from the global dependency instance. It measures label heights for
		/// a given width during layout.
		/// </summary>
		private readonly IDependencyUtils mUtil = DependencyService.Get<IDependencyUtils> (DependencyFetchTarget.GlobalInstance);

		/// <summary>
		/// Vertical centre of the watch, set at 56% of the content height below the status bar, so
		/// the watch sits slightly below the middle. For example, with 600 units below the status
		/// bar the centre is at 336.
		/// </summary>
		private double WatchCenterY
		{
			get
			{
				// Recomputed from ContentsArea on every access. InitializeView and each
				// LayoutGuideLabels_ method therefore read the height current at their own call,
				// and images and labels line up only while that height stays the same between
				// those calls.
				return (App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT) * 0.56;
			}
		}

		/// <summary>
		/// Turns a centre Y measured from below the status bar into the top Y of an item of height
		/// aHeight inside the detail area. The navigation bar and category bar above the detail
		/// area are subtracted. With aHeight 0 the result is the watch centre line itself, and the
		/// label layout methods use it that way as their reference.
		/// </summary>
		private static double CalcWatchTopYpos(double aCenterY, double aHeight)
		{
			// For example, a centre of 336 with aHeight 392 gives 336 - 196 = 140, less the
			// navigation bar height and the 61.5 category bar. That result is the top of a guide
			// image in detail-area coordinates.
			return aCenterY - aHeight / 2 - CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
		}

		/// <summary>
		/// All views are built by the base class through the overridden hooks, so the constructor
		/// passes only the show type.
		/// </summary>
		public GuideCategoryPageQXR500(ShowType aShowType) : base(aShowType)
		{
		}

		// カテゴリバーのレイアウト設定
		protected override AbsoluteLayout CategoryBarLayout()
		{
			// The bar has two rows: 2 items on top and 3 below, which covers the first five
			// categories. category_bar_count caps the visible items at 5. Any later category
			// becomes an invisible dummy.
			double category_bar_height = CategoryBarHeight();
			// Two top-row columns means the first two entries of mCategories, WatchMode1 and
			// StopWatch, land in the upper row at half width each.
			int category_bar_top_column = 2;
			int category_bar_column = CATEGORY_BAR_COLUMN;
			int category_bar_row = CATEGORY_BAR_ROW;
			// Indices 2 to 4, Timer, Alarm and WorldTime, fill the bottom row. Indices 5 and 6,
			// WatchMode2 and WatchMode3, reach the hidden branch in the loop.
			int category_bar_count = 5;

			// カテゴリ項目サイズ(1項目の比率)
			double category_top_width = 1.0 / category_bar_top_column;
			// With three columns, each bottom-row item is one third of the bar's width, while each
			// top-row item is one half.
			double category_width = 1.0 / category_bar_column;
			// With two rows this is 0.5, so every item, top or bottom, fills exactly one row of
			// the bar.
			double category_height = 1.0 / category_bar_row;

			// カテゴリ文字の大きさ
			double font_size = CategoryFontSize();

			// Every item and divider below is positioned inside this layout through proportional
			// bounds, so the grid follows the bar's width on any screen.
			AbsoluteLayout category_bar = new AbsoluteLayout
			{
				HeightRequest = category_bar_height,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			// カテゴリバーのレイアウトフラグを設定
			AbsoluteLayout.SetLayoutFlags(category_bar, AbsoluteLayoutFlags.WidthProportional);
			// Only the width is proportional, so the bar spans the full width while its height
			// stays at the absolute HeightRequest.
			AbsoluteLayout.SetLayoutBounds(category_bar, new Rectangle(0, 0, AbsoluteLayout.AutoSize, 1));

			// カテゴリ項目を作る
			for (int i = 0; i < Categories().Count; i++)
			{
				// カテゴリ項目フォントの作成
				CasioLabel label = new CasioLabel
				{
					AutomationId = "ATLabel_Cate" + (int)Categories()[i],
					Text = mGuideContent[Categories()[i]].CategoryName,
					NonJapaneseFontFamily = mGuideContent[Categories()[i]].NonJapaneseFontFamilyForCategory,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = font_size,
				};

				// The label fills its checkbox container, so the whole cell is the tap target.
				AbsoluteLayout.SetLayoutFlags(label, AbsoluteLayoutFlags.SizeProportional);
				AbsoluteLayout.SetLayoutBounds(label, new Rectangle(0, 0, 1, 1));
				// These dictionaries are keyed by category. Duplicate entries in mCategories would
				// throw here.
				mCategoryLabels.Add(Categories()[i], label);
				
				// カテゴリ項目
				CasioCheckboxContainer category = new CasioCheckboxContainer
				{
					AutomationId = "ATCheckbox_Cate" + (int)Categories()[i],
					StateMode = CheckBoxMode.RadioButton,
					RadioGroup = this,
				};
				
				// The container, not the label, receives the proportional bounds, goes into
				// mCategoryItems and is added to the bar. The label reaches the bar only as the
				// container's child.
				category.Children.Add(label);

				// カテゴリ項目のサイズ
				if (i < category_bar_top_column)
				{
					// Proportional X places the item so that 0 is flush left and 1 is flush right.
					// For the top row, i = 0 gives 0 and i = 1 gives 1, so the two half-width
					// items split the row.
					double xpos = (double)(i % category_bar_top_column) / (category_bar_top_column - 1);
					double ypos = 0;
					AbsoluteLayout.SetLayoutFlags(category, AbsoluteLayoutFlags.All);
					// Flags All make X, Y, width and height proportional. Each top cell is
					// therefore half the bar wide and half the bar tall and resizes with it.
					AbsoluteLayout.SetLayoutBounds(category, new Rectangle(xpos, ypos, category_top_width, category_height));
				}
				else if (i < category_bar_count)
				{
					// For the bottom row, i = 2, 3, 4 gives (i+1)%3 = 0, 1, 2, divided by 2: that
					// is 0, 0.5 and 1. This places the three third-width items left, centre and
					// right. Proportional Y of 1 puts them flush with the bottom.
					double xpos = ((i + 1) % CATEGORY_BAR_COLUMN) / ((double)CATEGORY_BAR_COLUMN - 1);
					double ypos = 1;
					AbsoluteLayout.SetLayoutFlags(category, AbsoluteLayoutFlags.All);
					// Same flags as the top row, but with one-third width. This keeps the three
					// bottom cells flush with each other between x positions 0, 0.5 and 1.
					AbsoluteLayout.SetLayoutBounds(category, new Rectangle(xpos, ypos, category_width, category_height));
				}
				else
				{
					// ダミー(本来は不要)
					double xpos = 0;
					double ypos = 0;
					// Categories beyond the visible five still need an entry in mCategoryItems and
					// mCategoryLabels for the base class. They are hidden so they take no visible
					// space.
					category.IsVisible = false;
					AbsoluteLayout.SetLayoutFlags(category, AbsoluteLayoutFlags.All);
					// The dummy reuses the top-row cell size at 0,0 and overlaps the first item's
					// cell. This has no visible effect because IsVisible was set to false just
					// above.
					AbsoluteLayout.SetLayoutBounds(category, new Rectangle(xpos, ypos, category_top_width, category_height));
				}

				// Every category is added here, hidden or not. mCategoryItems and mCategoryLabels
				// therefore each end with seven entries keyed by CateId.
				mCategoryItems.Add(Categories()[i], category);

				// カテゴリバーにカテゴリ項目追加
				category_bar.Children.Add(category);
			}

			// 境界線を書く(上段・下段の縦線)
			double width;
			// width and height are shared by all three separator loops and are reassigned before
			// each use, so no loop depends on values left by another.
			double height;
			// Vertical dividers of the top row. With 2 columns there is one divider, at x = 1/2.
			for (int i = 1; i < category_bar_top_column; i++)
			{
				CasioSeparator v_separator = new CasioSeparator();
				double x_pos = (double)i / category_bar_top_column;
				// Width stays absolute (0.5 units) because only X and height are proportional.
				// Height 0.5 is half the bar, which is one row.
				width = CATEGORY_BAR_COLUMN == 1 ? 1 : 0.5;
				height = CATEGORY_BAR_ROW == 1 ? 1 : 0.5;
				// Y stays absolute at 0, so the top-row divider starts at the bar's upper edge.
				// With proportional height 0.5 it stops at the row boundary.
				AbsoluteLayout.SetLayoutFlags(v_separator, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.HeightProportional);
				AbsoluteLayout.SetLayoutBounds(v_separator, new Rectangle(x_pos, 0, width, height));
				category_bar.Children.Add(v_separator);
			}

			// Vertical dividers of the bottom row, at x = 1/3 and 2/3. They are bottom-aligned by
			// proportional Y = 1 so they span only the lower row.
			for (int i = 1; i < CATEGORY_BAR_COLUMN; i++)
			{
				CasioSeparator v_separator = new CasioSeparator();
				double x_pos = (double)i / CATEGORY_BAR_COLUMN;
				width = CATEGORY_BAR_COLUMN == 1 ? 1 : 0.5;
				height = CATEGORY_BAR_ROW == 1 ? 1 : 0.5;
				AbsoluteLayout.SetLayoutFlags(v_separator, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.HeightProportional);
				AbsoluteLayout.SetLayoutBounds(v_separator, new Rectangle(x_pos, 1, width, height));
				category_bar.Children.Add(v_separator);
			}

			// 境界線を書く(左右)
			width = 1;
			// HeightProportional is not among the flags used below, so this 0.5 stays an absolute
			// height and each horizontal separator is a thin line half a unit tall.
			height = CATEGORY_BAR_ROW == 1 ? 1 : 0.5;
			// The <= bound gives CATEGORY_BAR_ROW + 1 lines. With two rows, i = 0, 1 and 2 give y
			// = 0, 0.5 and 1: the top edge, the row boundary and the bottom edge.
			for (int i = 0; i <= CATEGORY_BAR_ROW; i++)
			{
				CasioSeparator h_separator = new CasioSeparator();
				double y_pos = (double)i / CATEGORY_BAR_ROW;
				AbsoluteLayout.SetLayoutFlags(h_separator, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
				AbsoluteLayout.SetLayoutBounds(h_separator, new Rectangle(0, y_pos, width, height));
				// Width 1 is proportional here, so each horizontal line spans the whole bar.
				category_bar.Children.Add(h_separator);
			}
			// The returned bar has the absolute height 61.5 from HeightRequest. CalcWatchTopYpos
			// and DetailViewHeight subtract the same value.
			return category_bar;
		}
		/// <summary>
		/// The order of this list defines the category indices that SwitchCategorySelector and
		/// SwitchCategory use. Index 0 is the time mode that LayoutLabels opens first.
		/// </summary>
		protected override List<CateId> Categories()
		{
			// The static list itself is returned. Any change a caller makes to it is shared by
			// every instance of this page and by the IndexOf lookups in the switch handlers.
			return mCategories;
		}
		/// <summary>
		/// Both arrays hold seven entries in matching order. Entries 5 and 6, for WatchMode2 and
		/// WatchMode3, reuse the same watch screen as entry 0.
		/// </summary>
		protected override WatchView.WatchMode[] WatchModes()
		{
			return mWatchModes;
		}
		/// <summary>
		/// Subtracts the same navigation and category bars as CalcWatchTopYpos, so both work in
		/// detail-area coordinates. Every detail button takes this height as the bottom edge it
		/// keeps its 12-unit gap from.
		/// </summary>
		protected override double DetailViewHeight()
		{
			// Height left for the guide content below the status bar, navigation bar and category
			// bar. Detail buttons are anchored to the bottom of this area.
			return App.Model.Navigation.ContentsArea.Height - CasioViewConstants.STATUS_BAR_HEIGHT - CasioViewConstants.NAVIGATION_BAR_HEIGHT - CATEGORY_BAR_HEIGHT;
		}
		protected override double CategoryBarHeight()
		{
			return CATEGORY_BAR_HEIGHT;
		}
		/// <summary>
		/// CategoryBarLayout reads CATEGORY_BAR_COLUMN and CATEGORY_BAR_ROW directly rather than
		/// through these hooks. Changing a hook alone leaves the grid it builds unchanged.
		/// </summary>
		protected override int CategoryBarColumn()
		{
			return CATEGORY_BAR_COLUMN;
		}
		protected override int CategoryBarRow()
		{
			return CATEGORY_BAR_ROW;
		}
		protected override double CategoryItemHeight()
		{
			return CATEGORY_ITEM_HEIGHT;
		}
		/// <summary>
		/// CategoryBarLayout reads the font size through this hook and the bar height through
		/// CategoryBarHeight. It takes everything else from the constants.
		/// </summary>
		protected override double CategoryFontSize()
		{
			return CATEGORY_FONT_SIZE;
		}

		// カテゴリバーのレイアウト初期設定
		protected override void InitializeView()
		{
			// Read once so every guide image is placed against the same centre.
			double center_y = this.WatchCenterY;

			// カテゴリ毎のコンテンツ情報
			mGuideContent = new Dictionary<CateId, GuideContent>() 
			{ 
				// CATE_ID=0
				// 時刻日付・モード
				{ CateId.WatchMode1, new GuideContent()
					{ CategoryName = AppResources.guide_time_mode,								// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_timemode_01",							// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
				// 時刻日付・秒
				{ CateId.WatchMode2, new GuideContent()
					{ CategoryName = AppResources.guide_time_mode,								// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_timemode_02",							// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
				// 時刻時分秒
				{ CateId.WatchMode3, new GuideContent()
					{ CategoryName = AppResources.guide_time_mode,								// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_timemode_03",							// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
				// ストップウォッチ
				{ CateId.StopWatch, new GuideContent()
					{ CategoryName = AppResources.guide_stopwatch,								// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_sw",										// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
				// タイマー
				{ CateId.Timer, new GuideContent()
					{ CategoryName = AppResources.guide_timer,									// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_timer",									// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
				// アラーム
				{ CateId.Alarm, new GuideContent()
					{ CategoryName = AppResources.guide_alarm,									// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_alarm",									// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
				// ワールドタイム
				{ CateId.WorldTime, new GuideContent()
					{ CategoryName = AppResources.guide_world_time,								// カテゴリ項目
					  ImageSourceName = "qx_r500_guide_face_wt",										// 腕時計画像
					  ImagePosX = 0.5, ImagePosY = CalcWatchTopYpos(center_y, LINE_IMAGE_HEIGHT), ImageWidth = LINE_IMAGE_WIDTH, ImageHeight = LINE_IMAGE_HEIGHT,	// 腕時計画像位置サイズ
					  LayoutFlags = AbsoluteLayoutFlags.XProportional
					}
				},
			};

			// 腕時計部品作成
			mWatchView = WatchView.Create(WATCH_MODEL, WatchView.WatchMode.GuideCategory);
			// Proportional X 0.5 centres the watch view, just as ImagePosX 0.5 centres each guide
			// image. The 274 by 480 watch and the 290 by 392 images share the center_y read above,
			// so their centres coincide although their sizes differ.
			AbsoluteLayout.SetLayoutFlags(mWatchView, AbsoluteLayoutFlags.XProportional);
			// 腕時計画像の位置とサイズ
			AbsoluteLayout.SetLayoutBounds(mWatchView, new Rectangle(0.5, CalcWatchTopYpos(center_y,WATCH_HEIGHT), WATCH_WIDTH, WATCH_HEIGHT));

			// Must exist before SetLabels runs, because every SetGuideLabels_ method adds to it.
			mDetailLabels = new Dictionary<LabelId, View>();
		}

		// 説明画像に説明文書き込み用の表示部品の設定
		protected override void SetLabels()
		{
			// Each method adds its views to mDetailLayouts and records them in mDetailLabels.
			// LayoutLabels reads them back by LabelId, so this must run first. Running it twice
			// would throw on duplicate keys.
			SetGuideLabels_WatchMode1();
			// Each method writes only to its own category's mDetailLayouts entry and its own
			// LabelId group. The order of these calls does not change the result.
			SetGuideLabels_WatchMode2();
			SetGuideLabels_WatchMode3();
			SetGuideLabels_StopWatch();
			SetGuideLabels_Timer();
			SetGuideLabels_Alarm();
			// When this returns, mDetailLabels holds 12 + 12 + 12 + 6 + 6 + 6 + 8 = 62 entries,
			// one for each LabelId value.
			SetGuideLabels_WorldTime();
		}

		// 説明画像に説明文書き込み用の表示部品のレイアウト
		protected override void LayoutLabels()
		{
			// Each layout method finishes by making its category's background visible.
			LayoutGuideLabels_WatchMode1();
			// Each method reads only its own LabelId group, so the order of these calls is free.
			// All seven must finish before mDetailLabels is set to null below.
			LayoutGuideLabels_WatchMode2();
			LayoutGuideLabels_WatchMode3();
			LayoutGuideLabels_StopWatch();
			LayoutGuideLabels_Timer();
			LayoutGuideLabels_Alarm();
			// After the dictionary is cleared, the views stay reachable through mDetailLayouts. A
			// later LayoutLabels or SetLabels call would find mDetailLabels null.
			LayoutGuideLabels_WorldTime();

			// 開いたとき時刻日付モードの説明を表示
			SwitchCategorySelector(0);

			// 説明文書き込み部品のレイアウト設定が終わったらリストを解放
			mDetailLabels = null;
		}

		// 時刻日付・モードの説明文書き込み用の表示部品設定
		private void SetGuideLabels_WatchMode1()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode1View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_WatchMode1View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// Views are added to the category's layout here. Their positions are set later in
			// LayoutGuideLabels_WatchMode1 once their sizes can be measured.
			mDetailLayouts[CateId.WatchMode1].Children.Add(view1);

			// 短押しライト
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode1View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_illumination,
				DetailAutomationId = "ATLabel_WatchMode1View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// The layout fixes this light balloon's width at 40 and measures its height at that
			// width. The same balloon is built identically in all three time modes.
			mDetailLayouts[CateId.WatchMode1].Children.Add(view2);
			
			// 表示切替
			string[] btn_names = new string[] {AppResources.guide_date_day_of_the_week, AppResources.guide_date_seconds, AppResources.guide_h_min_s};
			// Index 0 marks the date-and-day-of-week entry as this mode's state. The same three
			// names are built in every time mode, so each balloon lists the same states and only
			// the marked index differs.
			GuideBalloonWithState view3 = new GuideBalloonWithState(AppResources.guide_switch_display, btn_names, 0)
			{
				TitleAutomationId = "ATLabel_WatchMode1View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				DetailAutomationId = "ATLabel_WatchMode1View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			// End alignment of title and detail matches the top-right anchor the layout uses for
			// this balloon, so its text lines up with the edge that stays fixed.
			mDetailLayouts[CateId.WatchMode1].Children.Add(view3);

			// 表示切替のタップエリア
			var switch_view_tap_area_1 = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode11",
			};
			// SwitchViewTapArea1_Clicked moves to WatchMode2. WatchMode2 and WatchMode3 continue
			// the cycle with their own handlers.
			switch_view_tap_area_1.Clicked += SwitchViewTapArea1_Clicked;
			// Added after view3, so it is drawn above that balloon in the AbsoluteLayout. It
			// receives taps on the title strip the layout gives it.
			mDetailLayouts[CateId.WatchMode1].Children.Add(switch_view_tap_area_1);
			
			// 5秒長押し
			GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_hold_5s,
				TitleAutomationId = "ATLabel_WatchMode1View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_phone_finder,
				DetailAutomationId = "ATLabel_WatchMode1View4Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			// The phone-finder balloon uses TitleAndLinkNone and gets no tap area. Its measured
			// height later becomes the base for stacking the connection and schedule balloons
			// above it.
			mDetailLayouts[CateId.WatchMode1].Children.Add(view4);

			// 接続
			GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = AppResources.guide_hold_2s,
				TitleAutomationId = "ATLabel_WatchMode1View5Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_connection,
				DetailAutomationId = "ATLabel_WatchMode1View5Detail",
				DetailHorizontalOptions = LayoutOptions.StartAndExpand
			};
			// view5 and view6 are built with TitleAndLinkNext, and each is followed by a tap area
			// that opens another guide page. view1, view2 and view4 use TitleAndLinkNone and get
			// none.
			mDetailLayouts[CateId.WatchMode1].Children.Add(view5);

			// 接続のタップエリア
			var long_press_area = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode12",
			};
			// The same handler serves all three time modes, so a tap in any of them opens the
			// connection guide page for this model.
			long_press_area.Clicked += LongPressArea_Clicked;
			// Added right after view5, so the tap area is drawn above that balloon.
			mDetailLayouts[CateId.WatchMode1].Children.Add(long_press_area);

			// スケジュールタイマー
			GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode1View6Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_schedule_timer,
				DetailAutomationId = "ATLabel_WatchMode1View6Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode1].Children.Add(view6);

			// スケジュールタイマーのタップエリア
			var short_press_area = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode13",
			};
			// Shared by all three time modes. A tap in any of them opens the schedule timer guide
			// page.
			short_press_area.Clicked += ShortPressArea_Clicked;
			// Added after view6, stacked above it for the same reason as the connection tap area.
			mDetailLayouts[CateId.WatchMode1].Children.Add(short_press_area);

			// 説明(スケジュールタイマー)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_current_time_remaining_minutes + "\n" + AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
				AutomationId = "ATLabel_WatchMode1Label1",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			// The two resource strings are joined with a newline, and the combined text goes
			// through ReplaceLineCode. The layout later wraps the result at a fixed width of 180.
			mDetailLayouts[CateId.WatchMode1].Children.Add(label_message1);
			
			// 時刻表示
			CasioLabel label_message2 = new CasioLabel
			{
				Text = AppResources.guide_date_day_of_the_week,
				AutomationId = "ATLabel_WatchMode1Label2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			// Shows btn_names[0], the same text that view3 marks as this mode's state.
			mDetailLayouts[CateId.WatchMode1].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_WatchMode1Detail1",
				CaptionAutomationId = "ATLabel_WatchMode1Detail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			// OpenSite_Clicked is shared by every category's detail button and takes the address
			// from whichever button raised the event.
			detail_button.Clicked += OpenSite_Clicked;
			// Added last, so the detail button is drawn above every other view of this category.
			mDetailLayouts[CateId.WatchMode1].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.WatchMode1_BlnMode, view1);
			// Every key is unique across all seven groups, so these Add calls succeed on the first
			// SetLabels run. The views themselves stay in mDetailLayouts after LayoutLabels clears
			// this dictionary.
			mDetailLabels.Add(LabelId.WatchMode1_BlnLight, view2);
			mDetailLabels.Add(LabelId.WatchMode1_BlnSelectView, view3);
			mDetailLabels.Add(LabelId.WatchMode1_BlnSelectViewTapArea, switch_view_tap_area_1);
			mDetailLabels.Add(LabelId.WatchMode1_BlnPhoneFinder, view4);
			mDetailLabels.Add(LabelId.WatchMode1_BlnConnect, view5);
			mDetailLabels.Add(LabelId.WatchMode1_BlnConnectTapArea, long_press_area);
			mDetailLabels.Add(LabelId.WatchMode1_BlnScheduleTimer, view6);
			mDetailLabels.Add(LabelId.WatchMode1_BlnScheduleTimerTapArea, short_press_area);
			mDetailLabels.Add(LabelId.WatchMode1_LblDescription, label_message1);
			mDetailLabels.Add(LabelId.WatchMode1_LblMonthDayWeek, label_message2);
			mDetailLabels.Add(LabelId.WatchMode1_BtnDetail, detail_button);
		}
		
		// 時刻日付・秒の説明文書き込み用の表示部品設定
		private void SetGuideLabels_WatchMode2()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode2View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_WatchMode2View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// The views are built in the same order and with the same settings as in
			// SetGuideLabels_WatchMode1. Only the automation ids, the state index, the switch
			// handler and the time label text differ.
			mDetailLayouts[CateId.WatchMode2].Children.Add(view1);

			// 短押しライト
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode2View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_illumination,
				DetailAutomationId = "ATLabel_WatchMode2View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(view2);
			
			// 表示切替
			string[] btn_names = new string[] {AppResources.guide_date_day_of_the_week, AppResources.guide_date_seconds, AppResources.guide_h_min_s};
			// Index 1 marks the date-and-seconds entry of btn_names as this mode's state.
			GuideBalloonWithState view3 = new GuideBalloonWithState(AppResources.guide_switch_display, btn_names, 1)
			{
				TitleAutomationId = "ATLabel_WatchMode2View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				DetailAutomationId = "ATLabel_WatchMode2View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(view3);

			// 表示切替のタップエリア
			var switch_view_tap_area_2 = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode21",
			};
			// Taps here advance to WatchMode3. The handler is separate from WatchMode1's so each
			// mode moves to a different next mode.
			switch_view_tap_area_2.Clicked += SwitchViewTapArea2_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(switch_view_tap_area_2);
			
			// 5秒長押し
			GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_hold_5s,
				TitleAutomationId = "ATLabel_WatchMode2View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_phone_finder,
				DetailAutomationId = "ATLabel_WatchMode2View4Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(view4);

			// 接続
			GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = AppResources.guide_hold_2s,
				TitleAutomationId = "ATLabel_WatchMode2View5Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_connection,
				DetailAutomationId = "ATLabel_WatchMode2View5Detail",
				DetailHorizontalOptions = LayoutOptions.StartAndExpand			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(view5);

			// 接続のタップエリア
			var long_press_area = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode22",
			};
			long_press_area.Clicked += LongPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(long_press_area);

			// スケジュールタイマー
			GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode2View6Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_schedule_timer,
				DetailAutomationId = "ATLabel_WatchMode2View6Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(view6);

			// スケジュールタイマーのタップエリア
			var short_press_area = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode23",
			};
			short_press_area.Clicked += ShortPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(short_press_area);

			// 説明(スケジュールタイマー)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_current_time_remaining_minutes + "\n" + AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
				AutomationId = "ATLabel_WatchMode2Label1",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			mDetailLayouts[CateId.WatchMode2].Children.Add(label_message1);
			
			// 時刻日付表示
			CasioLabel label_message2 = new CasioLabel
			{
				Text = AppResources.guide_date_seconds,
				AutomationId = "ATLabel_WatchMode2Label2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			// Shows btn_names[1], matching the state index 1 given to view3 above.
			mDetailLayouts[CateId.WatchMode2].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_WatchMode2Detail1",
				CaptionAutomationId = "ATLabel_WatchMode2Detail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			detail_button.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WatchMode2].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.WatchMode2_BlnMode, view1);
			mDetailLabels.Add(LabelId.WatchMode2_BlnLight, view2);
			mDetailLabels.Add(LabelId.WatchMode2_BlnSelectView, view3);
			mDetailLabels.Add(LabelId.WatchMode2_BlnSelectViewTapArea, switch_view_tap_area_2);
			mDetailLabels.Add(LabelId.WatchMode2_BlnPhoneFinder, view4);
			mDetailLabels.Add(LabelId.WatchMode2_BlnConnect, view5);
			mDetailLabels.Add(LabelId.WatchMode2_BlnConnectTapArea, long_press_area);
			mDetailLabels.Add(LabelId.WatchMode2_BlnScheduleTimer, view6);
			mDetailLabels.Add(LabelId.WatchMode2_BlnScheduleTimerTapArea, short_press_area);
			mDetailLabels.Add(LabelId.WatchMode2_LblDescription, label_message1);
			mDetailLabels.Add(LabelId.WatchMode2_LblMonthDaySec, label_message2);
			mDetailLabels.Add(LabelId.WatchMode2_BtnDetail, detail_button);
		}
		
		// 時刻時・分・秒・の説明文書き込み用の表示部品設定
		private void SetGuideLabels_WatchMode3()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode3View1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_WatchMode3View1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// Mirrors SetGuideLabels_WatchMode1 view for view. The differences are the automation
			// ids, state index 2, SwitchViewTapArea3_Clicked and the hours-minutes-seconds time
			// label.
			mDetailLayouts[CateId.WatchMode3].Children.Add(view1);

			// 短押しライト
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode3View2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_illumination,
				DetailAutomationId = "ATLabel_WatchMode3View2Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(view2);
			
			// 表示切替
			string[] btn_names = new string[] {AppResources.guide_date_day_of_the_week, AppResources.guide_date_seconds, AppResources.guide_h_min_s};
			// Index 2 marks the hours-minutes-seconds entry of btn_names as this mode's state.
			GuideBalloonWithState view3 = new GuideBalloonWithState(AppResources.guide_switch_display, btn_names, 2)
			{
				TitleAutomationId = "ATLabel_WatchMode3View3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				DetailAutomationId = "ATLabel_WatchMode3View3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(view3);

			// 表示切替のタップエリア
			var switch_view_tap_area_3 = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode31",
			};
			// Taps here go back to WatchMode1, closing the cycle 1 → 2 → 3 → 1.
			switch_view_tap_area_3.Clicked += SwitchViewTapArea3_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(switch_view_tap_area_3);
			
			// 5秒長押し
			GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_hold_5s,
				TitleAutomationId = "ATLabel_WatchMode3View4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_phone_finder,
				DetailAutomationId = "ATLabel_WatchMode3View4Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(view4);

			// 接続
			GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = AppResources.guide_hold_2s,
				TitleAutomationId = "ATLabel_WatchMode3View5Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_connection,
				DetailAutomationId = "ATLabel_WatchMode3View5Detail",
				DetailHorizontalOptions = LayoutOptions.StartAndExpand			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(view5);

			// 接続のタップエリア
			var long_press_area = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode32",
			};
			long_press_area.Clicked += LongPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(long_press_area);

			// スケジュールタイマー
			GuideBalloonView view6 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNext)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WatchMode3View6Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_schedule_timer,
				DetailAutomationId = "ATLabel_WatchMode3View6Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(view6);

			// スケジュールタイマーのタップエリア
			var short_press_area = new CasioCompoundControl
			{
				AutomationId = "ATControl_WatchMode33",
			};
			short_press_area.Clicked += ShortPressArea_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(short_press_area);

			// 説明(スケジュールタイマー)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_current_time_remaining_minutes + "\n" + AppResources.guide_over_indicated_when_the_scheduled_time_is_expected_to_exceed_120_minutes),
				AutomationId = "ATLabel_WatchMode3Label1",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			mDetailLayouts[CateId.WatchMode3].Children.Add(label_message1);
			
			// 時刻表示
			CasioLabel label_message2 = new CasioLabel
			{
				Text = AppResources.guide_h_min_s,
				AutomationId = "ATLabel_WatchMode3Label2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			// Shows btn_names[2], matching the state index 2 given to view3 above.
			mDetailLayouts[CateId.WatchMode3].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_WatchMode3Detail1",
				CaptionAutomationId = "ATLabel_WatchMode3Detail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			detail_button.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WatchMode3].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.WatchMode3_BlnMode, view1);
			mDetailLabels.Add(LabelId.WatchMode3_BlnLight, view2);
			mDetailLabels.Add(LabelId.WatchMode3_BlnSelectView, view3);
			mDetailLabels.Add(LabelId.WatchMode3_BlnSelectViewTapArea, switch_view_tap_area_3);
			mDetailLabels.Add(LabelId.WatchMode3_BlnPhoneFinder, view4);
			mDetailLabels.Add(LabelId.WatchMode3_BlnConnect, view5);
			mDetailLabels.Add(LabelId.WatchMode3_BlnConnectTapArea, long_press_area);
			mDetailLabels.Add(LabelId.WatchMode3_BlnScheduleTimer, view6);
			mDetailLabels.Add(LabelId.WatchMode3_BlnScheduleTimerTapArea, short_press_area);
			mDetailLabels.Add(LabelId.WatchMode3_LblDescription, label_message1);
			mDetailLabels.Add(LabelId.WatchMode3_LblHourMinSec, label_message2);
			mDetailLabels.Add(LabelId.WatchMode3_BtnDetail, detail_button);
		}
		
		// ストップウォッチの説明文書き込み用の表示部品設定
		private void SetGuideLabels_StopWatch()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_StopWatchView1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_StopWatchView1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// Only the mode balloon is start-aligned. The lap and start/stop balloons use End
			// options and are later anchored by their top-right corners on the right side.
			mDetailLayouts[CateId.StopWatch].Children.Add(view1);

			// ラップ/リセット
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_StopWatchView2Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_lap_reset_2),
				DetailAutomationId = "ATLabel_StopWatchView2Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			// The detail text goes through ReplaceLineCode, unlike the plain resource string used
			// in the mode balloon.
			mDetailLayouts[CateId.StopWatch].Children.Add(view2);
			
			// スタート/ストップ
			GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_StopWatchView3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_start_stop_2),
				DetailAutomationId = "ATLabel_StopWatchView3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
				DetailHorizontalAlignment = TextAlignment.End
			};
			// view3 also sets DetailHorizontalAlignment to End, so its detail text aligns to the
			// end inside the balloon. view2 leaves that property unset.
			mDetailLayouts[CateId.StopWatch].Children.Add(view3);

			// 説明(ストップウォッチ)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_linked_to_the_latest_lap_time_in_seconds + "\n" + AppResources.guide_over_indicated_if_time_exceeds_120_seconds),
				AutomationId = "ATLabel_StopWatchLabel1",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			// As in the time-mode descriptions, two resource strings are joined with a newline.
			// The layout measures this label's width from its text instead of fixing it.
			mDetailLayouts[CateId.StopWatch].Children.Add(label_message1);
			
			// 時刻表示(ストップウォッチ)
			CasioLabel label_message2 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_stopwatch_min_s_1_10_1_1000),
				AutomationId = "ATLabel_StopWatchLabel2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			mDetailLayouts[CateId.StopWatch].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_StopWatchDetail1",
				CaptionAutomationId = "ATLabel_StopWatchDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			detail_button.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.StopWatch].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.StopWatch_BlnMode, view1);
			mDetailLabels.Add(LabelId.StopWatch_BlnLap, view2);
			mDetailLabels.Add(LabelId.StopWatch_BlnStartStop, view3);
			mDetailLabels.Add(LabelId.StopWatch_LblDescription, label_message1);
			mDetailLabels.Add(LabelId.StopWatch_LblMinSec, label_message2);
			mDetailLabels.Add(LabelId.StopWatch_BtnDetail, detail_button);
		}
		
		// タイマーの説明文書き込み用の表示部品設定
		private void SetGuideLabels_Timer()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_TimerView1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_TimerView1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// Uses the same set of views as the stopwatch: a mode balloon, two end-aligned
			// balloons for the right side, a description, a time label and a detail button.
			mDetailLayouts[CateId.Timer].Children.Add(view1);

			// リセット
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_TimerView2Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_reset,
				DetailAutomationId = "ATLabel_TimerView2Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.Timer].Children.Add(view2);
			
			// スタート/ストップ
			GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_TimerView3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_start_stop_2),
				DetailAutomationId = "ATLabel_TimerView3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
				DetailHorizontalAlignment = TextAlignment.End
			};
			mDetailLayouts[CateId.Timer].Children.Add(view3);

			// 説明(タイマー)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_linked_to_the_timer_minutes +  "\n" + AppResources.over_indicated_if_time_exceeds_120_minutes),
				AutomationId = "ATLabel_TimerLabel1",
				Style = GuideStyle.GuideLabelStyle(),
			};
			// No HorizontalTextAlignment is set on this label, unlike label_message2 below. Its
			// alignment comes from GuideLabelStyle or the label's default.
			mDetailLayouts[CateId.Timer].Children.Add(label_message1);
			
			// 時刻表示(タイマー)
			CasioLabel label_message2 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_timer_h_min_s),
				AutomationId = "ATLabel_TimerLabel2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			mDetailLayouts[CateId.Timer].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_TimerDetail1",
				CaptionAutomationId = "ATLabel_TimerDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			detail_button.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.Timer].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.Timer_BlnMode, view1);
			mDetailLabels.Add(LabelId.Timer_BlnReset, view2);
			mDetailLabels.Add(LabelId.Timer_BlnStartStop, view3);
			mDetailLabels.Add(LabelId.Timer_LblDescription, label_message1);
			mDetailLabels.Add(LabelId.Timer_LblTimerHourMinSec, label_message2);
			mDetailLabels.Add(LabelId.Timer_BtnDetail, detail_button);
		}

		// アラームの説明文書き込み用の表示部品設定
		private void SetGuideLabels_Alarm()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_AlarmView1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_AlarmView1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// Follows the stopwatch pattern, except that the mode description below is a plain
			// resource string that does not go through ReplaceLineCode.
			mDetailLayouts[CateId.Alarm].Children.Add(view1);

			// アラームON/OFF
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_AlarmView2Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_alarm_on_off_2),
				DetailAutomationId = "ATLabel_AlarmView2Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.Alarm].Children.Add(view2);
			
			// 選択
			GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_AlarmView3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_alarm_selection,
				DetailAutomationId = "ATLabel_AlarmView3Detail",
				DetailHorizontalOptions = LayoutOptions.End
			};
			mDetailLayouts[CateId.Alarm].Children.Add(view3);

			// 説明(アラーム)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = AppResources.guide_alarm_mode,
				AutomationId = "ATLabel_AlarmLabel1",
				Style = GuideStyle.GuideLabelStyle(),
			};
			// As with the timer description, no HorizontalTextAlignment is set here.
			mDetailLayouts[CateId.Alarm].Children.Add(label_message1);
			
			// 時刻表示(アラーム)
			CasioLabel label_message2 = new CasioLabel
			{
				Text = AppResources.guide_alarm_time,
				AutomationId = "ATLabel_AlarmLabel2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			mDetailLayouts[CateId.Alarm].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_AlarmDetail1",
				CaptionAutomationId = "ATLabel_AlarmDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			detail_button.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.Alarm].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.Alarm_BlnMode, view1);
			mDetailLabels.Add(LabelId.Alarm_BlnOnOff, view2);
			mDetailLabels.Add(LabelId.Alarm_BlnSelect, view3);
			mDetailLabels.Add(LabelId.Alarm_LblAlarmMode, label_message1);
			mDetailLabels.Add(LabelId.Alarm_LblAlarmTime, label_message2);
			mDetailLabels.Add(LabelId.Alarm_BtnDetail, detail_button);
		}
		
		// ワールドタイムの説明文書き込み用の表示部品設定
		private void SetGuideLabels_WorldTime()
		{
			// 短押しモード
			GuideBalloonView view1 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WorldTimeView1Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = AppResources.guide_mode,
				DetailAutomationId = "ATLabel_WorldTimeView1Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// World time builds five balloons. The mode and swap balloons are start-aligned, and
			// the three city balloons are end-aligned for the right side.
			mDetailLayouts[CateId.WorldTime].Children.Add(view1);

			// ホームタイム/ワールドタイムの切替
			GuideBalloonView view2 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_hold_2s,
				TitleAutomationId = "ATLabel_WorldTimeView2Title",
				TitleHorizontalOptions = LayoutOptions.Start,
				Detail = GshockAppPage.ReplaceLineCode(AppResources.guide_home_time_world_time_swapping_vertical_2),
				DetailAutomationId = "ATLabel_WorldTimeView2Detail",
				DetailHorizontalOptions = LayoutOptions.Start,
			};
			// Uses the 2-second hold title, like the time modes' connection balloon, but has no
			// tap area. The layout fixes its width at 90.
			mDetailLayouts[CateId.WorldTime].Children.Add(view2);
			
			// 都市名表示
			GuideBalloonView view3 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WorldTimeView3Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_city_name,
				DetailAutomationId = "ATLabel_WorldTimeView3Detail",
				DetailHorizontalOptions = LayoutOptions.End,
				DetailHorizontalAlignment = TextAlignment.End
			};
			// This is the only world time balloon that also sets DetailHorizontalAlignment to End.
			mDetailLayouts[CateId.WorldTime].Children.Add(view3);
			
			// 都市名表示変更
			GuideBalloonView view4 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_short_press,
				TitleAutomationId = "ATLabel_WorldTimeView4Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_city_plus,
				DetailAutomationId = "ATLabel_WorldTimeView4Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(view4);
			
			// 都市名表示変更
			GuideBalloonView view5 = new GuideBalloonView(GuideBalloonView.WinType.TitleAndLinkNone)
			{
				Title = AppResources.guide_hold,
				TitleAutomationId = "ATLabel_WorldTimeView5Title",
				TitleHorizontalOptions = LayoutOptions.End,
				Detail = AppResources.guide_city_plus_fast,
				DetailAutomationId = "ATLabel_WorldTimeView5Detail",
				DetailHorizontalOptions = LayoutOptions.End,
			};
			// view5 differs from view4 only in its hold title and its fast-forward detail. The
			// layout places it relative to view4's measured height.
			mDetailLayouts[CateId.WorldTime].Children.Add(view5);

			// 説明(ワールドタイム)
			CasioLabel label_message1 = new CasioLabel
			{
				Text = GshockAppPage.ReplaceLineCode(AppResources.guide_world_time_mode_2),
				AutomationId = "ATLabel_WorldTimeLabel1",
				Style = GuideStyle.GuideLabelStyle(),
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(label_message1);
			
			// 時刻表示(ワールドタイム)
			CasioLabel label_message2 = new CasioLabel
			{
				Text = AppResources.guide_world_time,
				AutomationId = "ATLabel_WorldTimeLabel2",
				Style = GuideStyle.GuideLabelStyle(),
				HorizontalTextAlignment = TextAlignment.Start,
			};
			mDetailLayouts[CateId.WorldTime].Children.Add(label_message2);

			// 詳細説明ボタン
			OpenWebSiteButton detail_button = new OpenWebSiteButton()
			{
				AutomationId = "ATButton_WorldTimeDetail1",
				CaptionAutomationId = "ATLabel_WorldTimeDetail1",
				Module = WATCH_MODULE,
				Model = WATCH_MODEL,
			};
			detail_button.Clicked += OpenSite_Clicked;
			mDetailLayouts[CateId.WorldTime].Children.Add(detail_button);

			// 説明情報保存
			mDetailLabels.Add(LabelId.WorldTime_BlnMode, view1);
			mDetailLabels.Add(LabelId.WorldTime_BlnSwapHTWT, view2);
			mDetailLabels.Add(LabelId.WorldTime_BlnCityName, view3);
			mDetailLabels.Add(LabelId.WorldTime_BlnCityPlus, view4);
			mDetailLabels.Add(LabelId.WorldTime_BlnCityPlusFF, view5);
			mDetailLabels.Add(LabelId.WorldTime_LblWorldTimeMode, label_message1);
			mDetailLabels.Add(LabelId.WorldTime_LblWorldTime, label_message2);
			mDetailLabels.Add(LabelId.WorldTime_BtnDetail, detail_button);
		}

		// 時刻日付モードの画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_WatchMode1()
		{
			// Height 0 makes this the watch centre line. Every label offset below is measured from
			// it, so they all move together when the screen height changes.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			// pos is reused by every block. The detail button block assigns only its Y, and
			// because that button's X is proportional 0.5, the X left over from earlier blocks is
			// never used.
			Point pos;
			// finder_height and connect_height are declared outside the blocks so that heights
			// measured in one block are still available in the later blocks.
			double finder_height;
			double connect_height;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnMode);
				// The measured size is used only to compute the anchor position. The bounds below
				// use AutoSize, so the balloon keeps its own rendered size.
				double width = button.GetWidth();
				double height = button.GetHeight();
				// The label is anchored by its top-left corner at 139 left of centre and 98 below
				// it.
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				// Flags None makes every bounds value absolute, in the detail-area coordinates
				// that CalcWatchTopYpos produced.
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			// ライトは真上に
			{
				// 文字が変わっても、レイアウトに影響しないようにする。
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnLight);
				// A fixed width keeps the light balloon in the same place whatever length its
				// translated text has. Its height is measured after SetWidth so it reflects the
				// wrapping at 40 units.
				double width = 40;
				button.SetWidth(width);
				double height = button.GetHeight();
				// Offsets 14 and 166 put the light balloon near the centre line, above the watch.
				// The side balloons use 139 horizontally instead.
				pos = ToScreenPositonTopLeft(wath_top_y, 14, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				// The bounds use the same fixed width of 40, so the balloon renders at the width
				// its height was measured for.
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonWithState button = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnSelectView);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// Anchored by its top-right corner, so wider translations grow leftward away from
				// the right edge.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// タップ位置はタイトル部分だけに設定。
				View tap_position = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnSelectViewTapArea);
				// GetTitleHeight returns only the title part's height. The tap area shares the
				// balloon's top edge and width but stops where the title ends.
				double titleHeight = button.GetTitleHeight();
				AbsoluteLayout.SetLayoutFlags(tap_position, AbsoluteLayoutFlags.None);
				// The tap area is limited to the title height so the state list below the title
				// does not trigger the mode switch.
				AbsoluteLayout.SetLayoutBounds(tap_position, new Rectangle(pos.X, pos.Y, width, titleHeight));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnPhoneFinder);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// Kept so the connection and schedule balloons can be stacked relative to it. This
				// block must run before the two that follow.
				finder_height = height;
				// 196 is half of LINE_IMAGE_HEIGHT (392), so this balloon's bottom sits at the
				// image's top edge.
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnConnect);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// connect_height is read by the schedule timer block below, which stacks above
				// both earlier balloons.
				connect_height = height;
				// Stacked just above the phone finder balloon with a 3-unit gap. For example, a
				// finder height of 40 puts this bottom edge at 196 - 40 - 3 = 153 from the centre.
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196 - finder_height - BOX_BOX_SPACING, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				View long_press_area = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnConnectTapArea);
				AbsoluteLayout.SetLayoutFlags(long_press_area, AbsoluteLayoutFlags.None);
				// The tap area matches the balloon's measured bounds exactly so the whole balloon
				// is tappable.
				AbsoluteLayout.SetLayoutBounds(long_press_area, new Rectangle(pos.X, pos.Y, width, height));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnScheduleTimer);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// Stacked above both earlier balloons with two 3-unit gaps. With heights of 40 and
				// 30, the bottom edge is at 196 - 40 - 30 - 6 = 120.
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196 - finder_height - connect_height - BOX_BOX_SPACING - BOX_BOX_SPACING, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// The schedule tap area copies the balloon's position and measured size, exactly
				// as the connection tap area does.
				View short_press_area = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BlnScheduleTimerTapArea);
				AbsoluteLayout.SetLayoutFlags(short_press_area, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(short_press_area, new Rectangle(pos.X, pos.Y, width, height));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_LblDescription);
				// A fixed width of 180 lets the description wrap, and GetHeight2 measures the
				// wrapped height at that width.
				double width = 180;
				// GetHeight2 runs at width 180 before the label has bounds, so the height used for
				// anchoring matches the width applied in the bounds below.
				double height = mUtil.GetHeight2(button, width);
				// Japanese text starts further left (106 instead of 139). At 180 wide, the label
				// then ends 74 right of centre instead of 41.
				if (GshockAppPage.IsJapanese())
				{
					// 日本語場合
					pos = ToScreenPositonTopLeft(wath_top_y, 106, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				}
				else
				{
					// 日本語以外
					pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				}
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_LblMonthDayWeek);
				// A fixed width of 80 makes the label wrap within the space to the left of the
				// watch.
				double width = 80;
				double height = mUtil.GetHeight2(button, width);
				// The time label uses the same 139 and 166 offsets as the select-view balloon on
				// the opposite side, but is anchored by its top-left corner instead.
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WatchMode1_BtnDetail);
				// Keeps a 12-unit gap between the button and the bottom of the detail area. Only X
				// is proportional, so 0.5 centres it horizontally while Y stays absolute.
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			// GetValueOrDefault returns null when no background exists for WatchMode1, and the
			// next line would then throw. mDetailBackground must therefore already hold every
			// category when LayoutLabels runs.
			View background = (View)mDetailBackground.GetValueOrDefault(CateId.WatchMode1);
			// The category's background is shown only after its labels are positioned.
			background.IsVisible = true;
		}

		// 時刻日付・秒の画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_WatchMode2()
		{
			// Same as LayoutGuideLabels_WatchMode1 except for the WatchMode2 ids and the time
			// label, which is sized from its text.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			Point pos;
			double finder_height;
			double connect_height;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnMode);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			// ライトは真上に
			{
				// 文字が変わっても、レイアウトに影響しないようにする。
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnLight);
				// Uses the same fixed 40 as WatchMode1, so the light balloon sits in the same
				// place in all three time modes.
				double width = 40;
				button.SetWidth(width);
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, 14, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonWithState button = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnSelectView);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// タップ位置はタイトル部分だけに設定。
				View tap_position = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnSelectViewTapArea);
				// Named title_height here and titleHeight in the other two time modes. The tap
				// area covers the same title strip in each.
				double title_height = button.GetTitleHeight();
				AbsoluteLayout.SetLayoutFlags(tap_position, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(tap_position, new Rectangle(pos.X, pos.Y, width, title_height));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnPhoneFinder);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// The stacking that follows matches WatchMode1: a 196 base with finder and connect
				// heights and 3-unit gaps subtracted in turn.
				finder_height = height;
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnConnect);
				double width = button.GetWidth();
				double height = button.GetHeight();
				connect_height = height;
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196 - finder_height - BOX_BOX_SPACING, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				View long_press_area = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnConnectTapArea);
				AbsoluteLayout.SetLayoutFlags(long_press_area, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(long_press_area, new Rectangle(pos.X, pos.Y, width, height));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnScheduleTimer);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196 - finder_height - connect_height - BOX_BOX_SPACING - BOX_BOX_SPACING, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				View short_press_area = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BlnScheduleTimerTapArea);
				AbsoluteLayout.SetLayoutFlags(short_press_area, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(short_press_area, new Rectangle(pos.X, pos.Y, width, height));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_LblDescription);
				double width = 180;
				double height = mUtil.GetHeight2(button, width);
				// Same language branch as WatchMode1: 106 left of centre for Japanese,
				// LABEL_OFFSET_LEFT otherwise.
				if (GshockAppPage.IsJapanese())
				{
					// 日本語場合
					pos = ToScreenPositonTopLeft(wath_top_y, 106, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				}
				else
				{
					// 日本語以外
					pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				}
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_LblMonthDaySec);
				// The width is measured from the text here, whereas WatchMode1's equivalent label
				// uses a fixed 80. The layout is AutoSize, so the measured width is used only to
				// compute the anchor position.
				double width = GuideCategoryPage.GetWidth(button);
				// GetHeight2 receives the width measured from the text, so the height matches a
				// label laid out at its own measured width.
				double height = mUtil.GetHeight2(button, width);
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WatchMode2_BtnDetail);
				// The same 12-unit gap from the bottom of the detail area is used by every
				// category.
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			// As in every layout method, the background is shown only after all of the category's
			// views have bounds.
			View background = (View)mDetailBackground.GetValueOrDefault(CateId.WatchMode2);
			background.IsVisible = true;
		}

		// 時刻日付・分秒の画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_WatchMode3()
		{
			// Mirrors LayoutGuideLabels_WatchMode2, using the WatchMode3 ids.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			Point pos;
			double finder_height;
			double connect_height;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnMode);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			// ライトは真上に
			{
				// 文字が変わっても、レイアウトに影響しないようにする。
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnLight);
				double width = 40;
				button.SetWidth(width);
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, 14, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonWithState button = (GuideBalloonWithState)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnSelectView);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				// タップ位置はタイトル部分だけに設定。
				View tap_position = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnSelectViewTapArea);
				double titleHeight = button.GetTitleHeight();
				AbsoluteLayout.SetLayoutFlags(tap_position, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(tap_position, new Rectangle(pos.X, pos.Y, width, titleHeight));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnPhoneFinder);
				double width = button.GetWidth();
				double height = button.GetHeight();
				finder_height = height;
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnConnect);
				double width = button.GetWidth();
				double height = button.GetHeight();
				connect_height = height;
				// Stacked above the phone finder with the same 196 - height - 3 rule as the other
				// time modes.
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196 - finder_height - BOX_BOX_SPACING, width, height);
			AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				View long_press_area = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnConnectTapArea);
				AbsoluteLayout.SetLayoutFlags(long_press_area, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(long_press_area, new Rectangle(pos.X, pos.Y, width, height));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnScheduleTimer);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonBottomRight(wath_top_y, LABEL_OFFSET_RIGHT, 196 - finder_height - connect_height - BOX_BOX_SPACING - BOX_BOX_SPACING, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				View short_press_area = (View)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BlnScheduleTimerTapArea);
				AbsoluteLayout.SetLayoutFlags(short_press_area, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(short_press_area, new Rectangle(pos.X, pos.Y, width, height));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_LblDescription);
				double width = 180;
				double height = mUtil.GetHeight2(button, width);
				if (GshockAppPage.IsJapanese())
				{
					// 日本語場合
					pos = ToScreenPositonTopLeft(wath_top_y, 106, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				}
				else
				{
					// 日本語以外
					pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				}
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_LblHourMinSec);
				// Measured from its text as in WatchMode2. With the top-left anchor, a longer
				// translation widens the label away from that corner.
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WatchMode3_BtnDetail);
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			View background = (View)mDetailBackground.GetValueOrDefault(CateId.WatchMode3);
			background.IsVisible = true;
		}

		// ストップウォッチの画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_StopWatch()
		{
			// Stopwatch, timer and alarm share this structure: a mode balloon at -98 on the left,
			// balloons at 157 and -98 on the right, a description under the watch, a time label
			// above it and the detail button at the bottom.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			// No measured heights pass between blocks here, so unlike the time modes these blocks
			// do not depend on one another's order.
			Point pos;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnMode);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnLap);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// LABEL_OFFSET_TOP (157) places this balloon's top-right corner above the centre
				// line; the start/stop balloon goes below it at -98.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BlnStartStop);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// The start/stop balloon's top-right corner sits at the same -98 offset as the
				// mode balloon's top-left corner on the other side, so the two line up.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, -LABEL_OFFSET_BOTTOMRIGHT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblDescription);
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				// The width is measured from the text, unlike the time-mode descriptions, which
				// use a fixed 180. No language branch applies here.
				pos = ToScreenPositonTopLeft(wath_top_y, 106, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_LblMinSec);
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				// 49 left of centre and 157 above it, the same anchor the timer and alarm time
				// labels use.
				pos = ToScreenPositonTopLeft(wath_top_y, 49, LABEL_OFFSET_TOP, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.StopWatch_BtnDetail);
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			View background = (View)mDetailBackground.GetValueOrDefault(CateId.StopWatch);
			background.IsVisible = true;
		}

		// タイマーの画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_Timer()
		{
			// Same structure as LayoutGuideLabels_StopWatch with the timer ids. Only the time
			// label block differs, by adding one unit to its width.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			Point pos;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnMode);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnReset);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// The reset balloon is anchored like the stopwatch lap balloon, by its top-right
				// corner at LABEL_OFFSET_TOP.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Timer_BlnStartStop);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, -LABEL_OFFSET_BOTTOMRIGHT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblDescription);
				var width = GuideCategoryPage.GetWidth(button);
				var height = mUtil.GetHeight2(button, width);
				// 106 left of centre under the watch, the same anchor as the stopwatch
				// description.
				pos = ToScreenPositonTopLeft(wath_top_y, 106, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Timer_LblTimerHourMinSec);
				// One unit is added to the measured width, and that width is also applied to the
				// layout, so the text lays out with the width it was measured at plus one.
				double width = GuideCategoryPage.GetWidth(button) + 1;
				double height = mUtil.GetHeight2(button, width);
				pos = ToScreenPositonTopLeft(wath_top_y, 49, LABEL_OFFSET_TOP, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.Timer_BtnDetail);
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			View background = (View)mDetailBackground.GetValueOrDefault(CateId.Timer);
			background.IsVisible = true;
		}

		// アラームの画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_Alarm()
		{
			// Same structure as the stopwatch layout, except that the mode description sits at 78
			// left of centre instead of 106.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			Point pos;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnMode);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnOnOff);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, LABEL_OFFSET_TOP, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BlnSelect);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// The selection balloon takes the slot the stopwatch uses for start/stop:
				// top-right corner at 98 below centre.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, -LABEL_OFFSET_BOTTOMRIGHT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{

				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmMode);
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				// 78 left of centre, where the stopwatch and timer descriptions use 106. The world
				// time description uses 78 as well.
				pos = ToScreenPositonTopLeft(wath_top_y, 78, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.Alarm_LblAlarmTime);
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				pos = ToScreenPositonTopLeft(wath_top_y, 49, LABEL_OFFSET_TOP, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.Alarm_BtnDetail);
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			View background = (View)mDetailBackground.GetValueOrDefault(CateId.Alarm);
			background.IsVisible = true;
		}

		// ワールドタイムの画像説明文貼り付け部品のレイアウト設定
		private void LayoutGuideLabels_WorldTime()
		{
			// Unlike the other categories, world time fixes the widths of two balloons and places
			// the two city-plus balloons one after the other on the right.
			double wath_top_y = CalcWatchTopYpos(this.WatchCenterY, 0);

			Point pos;
			// Carries the city-plus balloon's measured height into the fast-forward block, so
			// those two blocks must keep their order.
			double city_plus_height;
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnMode);
				double width = button.GetWidth();
				double height = button.GetHeight();
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, -LABEL_OFFSET_BOTTOMLEFT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnSwapHTWT);
				// A fixed width of 90 makes the swap text wrap predictably. The height is measured
				// after SetWidth to match that wrapping.
				double width = 90;
				button.SetWidth(width);
				double height = button.GetHeight();
				// Offsets 16 and 166 put the swap balloon near the centre line above the watch,
				// close to where the light balloon sits at 14 in the time modes.
				pos = ToScreenPositonTopLeft(wath_top_y, 16, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityName);
				// A fixed width of 75 keeps the city name balloon in place regardless of text
				// length.
				double width = 75;
				button.SetWidth(width);
				double height = button.GetHeight();
				// Anchored by its top-right corner at 139 and 166, the slot the select-view
				// balloon takes in the time modes.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, width, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlus);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// Kept so the fast-forward balloon can be offset from this one. This block must
				// run before the next.
				city_plus_height = height;
				// Anchored like the stopwatch start/stop balloon, by its top-right corner at 98
				// below centre.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, -LABEL_OFFSET_BOTTOMRIGHT, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				GuideBalloonView button = (GuideBalloonView)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BlnCityPlusFF);
				double width = button.GetWidth();
				double height = button.GetHeight();
				// Offset from the city-plus balloon by its height plus a 3-unit gap. For example,
				// a height of 30 gives -98 - 30 - 3 = -131.
				pos = ToScreenPositonTopRight(wath_top_y, LABEL_OFFSET_RIGHT, -LABEL_OFFSET_BOTTOMRIGHT - city_plus_height - BOX_BOX_SPACING, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTimeMode);
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				// 78 left of centre, as in the alarm layout.
				pos = ToScreenPositonTopLeft(wath_top_y, 78, -LABEL_OFFSET_BOTTOMCENTER, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				var button = (CasioLabel)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_LblWorldTime);
				double width = GuideCategoryPage.GetWidth(button);
				double height = mUtil.GetHeight2(button, width);
				// Uses the 139 and 166 top-left anchor of the time modes' time label.
				pos = ToScreenPositonTopLeft(wath_top_y, LABEL_OFFSET_LEFT, 166, width, height);
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.None);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(pos.X, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}
			{
				OpenWebSiteButton button = (OpenWebSiteButton)mDetailLabels.GetValueOrDefault(LabelId.WorldTime_BtnDetail);
				pos.Y = DetailViewHeight() - 12 - button.HeightRequest;
				AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0.5, pos.Y, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			}

			View background = (View)mDetailBackground.GetValueOrDefault(CateId.WorldTime);
			background.IsVisible = true;
		}

		// 左下タッチ部分のイベント(スケジュール設定ページへ飛ぶ)
		private void ShortPressArea_Clicked(object aSender, EventArgs aArg)
		{
			// AdobeAnalytics追加
			AdobeMobileAnalytics adobe_analytics = AdobeMobileAnalytics.Instance;
			// The state is tracked before navigating, so it is recorded even if the guide page
			// fails to open.
			adobe_analytics.TrackState(AdobeTrackState.ACTIVATE_ID_40, null);

			// A new guide page instance is created on every tap.
			OnTapAction((CasioCompoundControl)aSender, new GuideScheduleTimerPageQXR500());
		}

		// 右下タッチ部分のイベント(BLE接続設定ページへ飛ぶ)
		private void LongPressArea_Clicked(object aSender, EventArgs aArg)
		{
			// AdobeAnalytics追加
			AdobeMobileAnalytics adobe_analytics = AdobeMobileAnalytics.Instance;
			// As in the schedule handler, the state is tracked before the page opens. Each of the
			// two handlers passes its own ACTIVATE_ID constant.
			adobe_analytics.TrackState(AdobeTrackState.ACTIVATE_ID_39, null);

			// The tapped control and a newly created connection guide page are handed to
			// OnTapAction, so each tap builds a fresh page.
			OnTapAction((CasioCompoundControl)aSender, new GuideBLEConnectionPageQXR500());
		}

		// 説明画面切り替えイベント(表示切替上のエリアタッチ位置押下時)
		private void SwitchViewTapArea1_Clicked(object aSender, EventArgs aArg)
		{
			// The selector is hidden before switching so it does not remain open over the new
			// mode.
			HideCategorySelector();
			// The index is looked up rather than hard-coded, so reordering mCategories keeps the
			// cycle correct. Removing WatchMode2 would give -1.
			int index = mCategories.IndexOf(CateId.WatchMode2);
			// With the list as declared, IndexOf(WatchMode2) is 5, a category whose bar item is
			// hidden. The second argument is false in all three switch handlers.
			SwitchCategory(index, false);
		}

		// 説明画面切り替えイベント(表示切替上のエリアタッチ位置押下時)
		private void SwitchViewTapArea2_Clicked(object aSender, EventArgs aArg)
		{
			// Same hide-then-switch order as SwitchViewTapArea1_Clicked.
			HideCategorySelector();
			// With the list as declared this is 6, the other hidden category.
			int index = mCategories.IndexOf(CateId.WatchMode3);
			SwitchCategory(index, false);
		}

		// 説明画面切り替えイベント(表示切替上のエリアタッチ位置押下時)
		private void SwitchViewTapArea3_Clicked(object aSender, EventArgs aArg)
		{
			HideCategorySelector();
			// This is 0, the category LayoutLabels opens first and the one with a visible top-row
			// item.
			int index = mCategories.IndexOf(CateId.WatchMode1);
			SwitchCategory(index, false);
		}

		// 下部ボタンを押したら確認後にWebサイトを開く
		private async void OpenSite_Clicked(object aSender, EventArgs aArg)
		{
			// async void matches the Clicked event signature while letting the handler await the
			// dialog. The code after the await resumes once the user answers.
			string caption = AppResources.display_dordario_site;

			// Cancelling returns before analytics, so only confirmed openings are tracked.
			bool select_ok = await this.DisplayAlert(null, caption, AppResources.ok, AppResources.cancel);
			// DisplayAlert returns true for the accept button, labelled with AppResources.ok, and
			// false for the cancel button.
			if (!select_ok)
			{
				return;
			}

			// AdobeAnalytics追加
			AdobeMobileAnalytics adobe_analytics = AdobeMobileAnalytics.Instance;
			adobe_analytics.ActionShowWebGuide();

			// The URL comes from the tapped button, which was built with WATCH_MODULE and
			// WATCH_MODEL. Every category's button therefore opens the same manual.
			OpenWebSiteButton detail_button = (OpenWebSiteButton)aSender;
			Device.OpenUri(new Uri(detail_button.Url));
		}
	}
}
