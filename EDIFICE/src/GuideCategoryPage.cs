/*
 * Builds a guide page with a grid of category buttons along the top and, below it, a scrollable
 * area holding an optional watch view and one hidden detail layer per category. The static Create
 * picks a subclass by watch model, and that subclass supplies the categories, watch modes, sizes,
 * content and labels through the abstract members. Construction runs InitializeView, then builds
 * the content (CategoryBarLayout, the detail layers, SetLabels), then shows the first category,
 * then LayoutLabels. A tapped button comes back through OnChangeButtonState, and SwitchCategory
 * then recolours the bar, moves the watch view to the matching mode and fades in the matching
 * layer. Static helpers turn offsets measured from the horizontal centre into points, and GetWidth
 * measures the widest line of a label.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Realms;

using Xamarin.Forms;

using EDIFICE.Resx;

namespace EDIFICE
{
	/// <summary>
	/// The page registers itself as the radio group of every category button, so each button change
	/// calls OnChangeButtonState.
	/// </summary>
	internal abstract class GuideCategoryPage : GshockAppPage, IRadioGroupObserver
	{
		// MODELS
		internal enum ShowType
		{
			/// <summary>
			/// With ModalSlideUp the navigation bar shows the close image and going back pops with
			/// PageSlideDownAnimation. Push pops with the default animation.
			/// </summary>
			ModalSlideUp,
			Push,
		};

		// カテゴリー一覧:
		//          共通：                         Dyect                        WatchView
		internal enum CateId {               // | DLC           | GWS         | <---  mIcons
			WatchMode,						//　|               |             | WatchMode
			WatchMode1,					    // | RESCUE        | WATCH       | WatchMode1
			WatchMode2,					    //　| SUNRISE       | TIME        | ---------------
			WatchMode3,					    // | SUNSET        | DIGITAL     | ---------------
			StopWatch,				        //  | CHRONOGRAPH 　 | CHRONOGRAPH | StopWatch
			DataRecall1,			        //  | MEMORY       　| MEMORY      | DataRecall
			DataRecall2,			        //  | RECALL       　| RECALL      | DataRecall
			Timer,					        //  | TIMER        　| TIMER       | Timer
			Alarm,					        //  | AlARM         | ALARM       | Alarm
			WorldTime,				        //  | TIME          | TIME        | WorldTime
			Detail,					        //  |　HOMETIME 　　　| HOMETIME    | Detail
			Detail1,				        //  | CONFIG       　| CONFIG      | Detail
			Detail2         		        //  | PROGRESS  　　　| ---------   | Detail
		};
		// モデル共通
		protected Dictionary<CateId, GuideContent> mGuideContent;
		/// <summary>
		/// Optional. When a subclass sets it in InitializeView, it is added to the scroll content
		/// before the detail layers, so it is drawn beneath them.
		/// </summary>
		protected WatchView mWatchView;
		/// <summary>
		/// Holds one layer per category, filled by InitializeContentLayout. Once a switch settles,
		/// only the selected layer is visible.
		/// </summary>
		protected Dictionary<CateId, AbsoluteLayout> mDetailLayouts;
		protected const double CATEGORY_V_SEPARATOR_WIDTH = 0.5;
		protected const double CATEGORY_H_SEPARATOR_HEIGHT = 0.5;
		private const double POSITION_RIGHT_MARGIN = 1;
		private const string ANIMATION_HANDLE = "ANIMATION_GUIDE_CATEGORY";

		private ShowType mShowType;
		/// <summary>
		/// Holds a position in Categories(), not a CateId value. The same position also indexes
		/// WatchModes().
		/// </summary>
		private int mCateSelectIndex;
		protected abstract void SetLabels();
		protected abstract void LayoutLabels();
		protected abstract void InitializeView();
		protected abstract List<CateId> Categories();  // カテゴリー一覧 上部のカテゴリーバーの順での一覧
		/// <summary>
		/// Indexed with the same position as Categories() whenever mWatchView is set, so it needs
		/// an entry for each category position that can be selected.
		/// </summary>
		protected abstract WatchView.WatchMode[] WatchModes();
		protected abstract double DetailViewHeight();
		protected abstract double CategoryBarHeight();
		/// <summary>
		/// Together with CategoryBarRow this fixes the grid. Categories past column*row still get a
		/// button, but it stays hidden.
		/// </summary>
		protected abstract int CategoryBarColumn();
		protected abstract int CategoryBarRow();
		protected abstract double CategoryItemHeight();
		protected abstract double CategoryFontSize();

		protected Dictionary<CateId, CasioLabel> mCategoryLabels;
		protected Dictionary<CateId, CasioCheckboxContainer> mCategoryItems;
		/// <summary>
		/// Set only during construction. InitializePage sets it to null after LayoutLabels, so only
		/// InitializeView, SetLabels and LayoutLabels can use it.
		/// </summary>
		protected Dictionary<CateId, Xamarin.Forms.View> mDetailBackground;


		protected override string ScreenNameForAnalytics => ScreenNameResources.guide;

		//保持用変数追加◆
		private bool mIsBackToPrevPage = false;


		#region LibraryMethod

		/// <summary>
		/// カテゴリページの生成
		/// </summary>
		/// <param name="aWatch">ウォッチ</param>
		/// <returns>GuideCategoryPage</returns>
		public static GuideCategoryPage Create(IWatch aWatch)
		{
			// A page created from a watch is always pushed, never shown as a slide-up modal.
			return Create(aWatch.WatchModel, ShowType.Push);
		}
		/// <summary>
		/// カテゴリページの生成
		/// </summary>
		/// <param name="aWatchModel">ウォッチモデル</param>
		/// <param name="aShowType">表示方法</param>
		/// <returns>GuideCategoryPage</returns>
		public static GuideCategoryPage Create(WatchConstants.WatchModel aWatchModel, ShowType aShowType)
		{
			// Any model not listed here gets the QXMD1 page.
			switch (aWatchModel)
			{
				case WatchConstants.WatchModel.QXMD1:
					return new GuideCategoryPageQXMD1(aShowType);
				case WatchConstants.WatchModel.QXN900:
					return new GuideCategoryPageQXN900(aShowType);
				case WatchConstants.WatchModel.QXMD5:
					return new GuideCategoryPageQXMD5(aShowType);
				case WatchConstants.WatchModel.QXR500:
					return new GuideCategoryPageQXR500(aShowType);
				case WatchConstants.WatchModel.QXR550:
					return new GuideCategoryPageQXR550(aShowType);
				case WatchConstants.WatchModel.QXR510:
					return new GuideCategoryPageQXR510(aShowType);
				default:
					return new GuideCategoryPageQXMD1(aShowType);
			}
		}


		#endregion

		#region Constructor / Initialize
		/// <summary>
		/// InitializePage calls abstract members from the base constructor, so they run before the
		/// body of the subclass constructor.
		/// </summary>
		protected GuideCategoryPage(ShowType aShowType)
		{
			InitializePage(aShowType);
		}

		//変更・追加部分◆
		public void OnChangeButtonState(IRadioGroupProperty aCheckBox)
		{
			// Finds where the tapped container sits in Categories() and switches to that position
			// with a fade.
			int vSelectIndex = -1;
			foreach (CateId vCateId in Categories())
			{
				if (aCheckBox.Equals(mCategoryItems[vCateId]))
				{
					vSelectIndex = Categories().IndexOf(vCateId);
				}
			}
			SwitchCategory(vSelectIndex, true);
		}

		/// <summary>
		/// Holds the data for one category. CategoryBarLayout reads the name and font, and each
		/// detail layer uses the image fields for its background picture. LayoutFlags sets how the
		/// position and size values are read, and ImageOffsetX is applied as TranslationX.
		/// </summary>
		internal class GuideContent
		{
			internal string CategoryName { get; set; }
			internal CasioLabel.CasioLabelFontFamily NonJapaneseFontFamilyForCategory { get; set; }
			internal string ImageSourceName { get; set; }
			internal double ImagePosX { get; set; }
			internal double ImagePosY { get; set; }
			internal double ImageWidth { get; set; }
			internal double ImageHeight { get; set; }
			internal double ImageOffsetX { get; set; }
			internal AbsoluteLayoutFlags LayoutFlags { get; set; }
		}

		/// <summary>
		/// ページの初期化
		/// </summary>
		private void InitializePage(ShowType aShowType)
		{
			CasioTheme vTheme = App.Model.AppTheme();
			mShowType = aShowType;

			//ラベル等の生成
			Title = AppResources.guide;

			mCategoryLabels = new Dictionary<CateId, CasioLabel>();
			mCategoryItems = new Dictionary<CateId, CasioCheckboxContainer>();
			mDetailLayouts = new Dictionary<CateId, AbsoluteLayout>();
			mDetailBackground = new Dictionary<CateId, Xamarin.Forms.View>();
			// InitializeView has to fill mGuideContent before this point. The category bar reads
			// it with the indexer, so every category in Categories() needs an entry there, while a
			// detail layer can do without one.
			InitializeView();

			if (mShowType == ShowType.ModalSlideUp)
			{
				// Only the modal style changes the left image. The tap handler below is attached
				// in both styles.
				NavigationBar.LeftImage = vTheme.GetImageString(AppTheme.IMAGE_BARBUTTON_CLOSE);
			}
			NavigationBar.LeftButtonTapped += NavigationBar_LeftButtonTapped;

			// Fills the label, button and layer dictionaries that the switch and LayoutLabels
			// steps below rely on.
			Content = InitializeContentLayout();

			// mCateSelectIndex is still 0 here, so the first category in Categories() shows
			// without animation and without highlighting. LayoutLabels runs after it, so the
			// layers a sub-guide shows there stay shown.
			SwitchCategoryDetail(false);
			LayoutLabels();

			// Drops the background-image map. The images themselves stay inside their detail
			// layers.
			mDetailBackground = null;
		}
		#endregion

		#region View Initialize
		/// <summary>
		/// ページのレイアウト初期化
		/// </summary>
		private AbsoluteLayout InitializeContentLayout()
		{
			// The scroll area gets whatever height is left below the category bar.
			double vContentsHeight = App.Model.Navigation.ContentsArea.Height;
			double vCategoryBarHeight = CategoryBarHeight();

			// Background
			Xamarin.Forms.View vBackground = AppModel.CreateBackgroundView(true);
			// Size-proportional bounds of (0,0,1,1) stretch the background over the whole page.
			AbsoluteLayout.SetLayoutFlags(vBackground, AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds(vBackground, new Rectangle(0, 0, 1, 1));

			//カテゴリーレイアウト
			AbsoluteLayout vCategoryBar = CategoryBarLayout();
			AbsoluteLayout.SetLayoutFlags(vCategoryBar, AbsoluteLayoutFlags.WidthProportional);
			// The bar spans the full width, and its height is an absolute value from
			// CategoryBarHeight.
			AbsoluteLayout.SetLayoutBounds(vCategoryBar, new Rectangle(0, 0, 1, vCategoryBarHeight));

			//内容詳細を表示するレイアウト
			double vDetailViewHeight = DetailViewHeight();

			AbsoluteLayout vScrollContent = new AbsoluteLayout();
			vScrollContent.HorizontalOptions = LayoutOptions.FillAndExpand;
			if (mWatchView != null)
			{
				vScrollContent.Children.Add(mWatchView);
			}

			foreach (CateId vCateId in Categories())
			{
				// The layer starts hidden. The first SwitchCategoryDetail makes only the first
				// category's layer visible.
				AbsoluteLayout vDetailItemLayout = new AbsoluteLayout(); // WatchView
				vDetailItemLayout.IsVisible = false;
				mDetailLayouts.Add(vCateId, vDetailItemLayout);

				// A category with no entry in mGuideContent (a sub-guide's shared layer) has no
				// picture.
				GuideContent vContent = mGuideContent.GetValueOrDefault(vCateId) ?? new GuideContent();

				var vImageBackground = new CasioImage();
				vImageBackground.Source = vContent.ImageSourceName;
				vImageBackground.IsVisible = false;
				// Each layer gets its own picture, added first so anything SetLabels adds later is
				// drawn above it.
				vImageBackground.TranslationX = vContent.ImageOffsetX;
				AbsoluteLayout.SetLayoutFlags(vImageBackground, vContent.LayoutFlags);
				AbsoluteLayout.SetLayoutBounds(vImageBackground, new Rectangle(vContent.ImagePosX, vContent.ImagePosY, vContent.ImageWidth, vContent.ImageHeight));
				mDetailBackground.Add(vCateId, vImageBackground);
				vDetailItemLayout.Children.Add(vImageBackground);

				AbsoluteLayout.SetLayoutFlags(vDetailItemLayout, AbsoluteLayoutFlags.WidthProportional);
				// Every layer sits at the top of the scroll content, so all of them overlap one
				// another.
				AbsoluteLayout.SetLayoutBounds(vDetailItemLayout, new Rectangle(0, 0, 1, vDetailViewHeight));
				vScrollContent.Children.Add(vDetailItemLayout);
			}

			// Runs once the detail layers exist, so the subclass can add its labels to
			// mDetailLayouts.
			SetLabels();

			ScrollView vScrollView = new ScrollView();
			vScrollView.HorizontalOptions = LayoutOptions.FillAndExpand;
			vScrollView.VerticalOptions = LayoutOptions.FillAndExpand;
			vScrollView.Content = vScrollContent;
			AbsoluteLayout.SetLayoutFlags(vScrollView, AbsoluteLayoutFlags.WidthProportional);
			// Example: a contents height of 600 and a bar height of 80 give a scroll view 520
			// high, starting at y 80.
			AbsoluteLayout.SetLayoutBounds(vScrollView, new Rectangle(0, vCategoryBarHeight, 1, vContentsHeight - vCategoryBarHeight));

			AbsoluteLayout vLayout = new AbsoluteLayout();
			vLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			vLayout.VerticalOptions = LayoutOptions.FillAndExpand;
			// Children added later are drawn on top, so the order is background, then bar, then
			// scroll view.
			vLayout.Children.Add(vBackground);
			vLayout.Children.Add(vCategoryBar);
			vLayout.Children.Add(vScrollView);

			return vLayout;
		}

		/// <summary>
		/// Lays out one CasioCheckboxContainer per category in a grid of CategoryBarColumn by
		/// CategoryBarRow cells, then draws separator lines between them.
		/// </summary>
		protected virtual AbsoluteLayout CategoryBarLayout() //virtual追加
		{
			double vCategoryBarHeight = CategoryBarHeight();
			// カテゴリ 行列の数
			int vColumn = CategoryBarColumn();
			int vRow = CategoryBarRow();
			int vCellCount = vColumn * vRow;

			// Each cell takes 1/columns of the width and 1/rows of the height, both as
			// proportions.
			double vCategoryViewWidth = 1 / (double)vColumn;
			double vCategoryViewHeight = 1 / (double)vRow;
			double vCategoryFontSize = CategoryFontSize();

			AbsoluteLayout vCategoryBar = new AbsoluteLayout()
			{
				HeightRequest = vCategoryBarHeight,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			int vItemCounter = 0;
			foreach (CateId vCateId in Categories())
			{
				//----------
				CasioLabel vLabel = new CasioLabel()
				{
					// Window Automation Id タイトル
					AutomationId = "ATLabel_Cate" + ((int)vCateId).ToString(), // 比較処理により、この文字列は変更不可
					Text = mGuideContent[vCateId].CategoryName,
					NonJapaneseFontFamily = mGuideContent[vCateId].NonJapaneseFontFamilyForCategory,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = vCategoryFontSize,
					MinimumFontSize = vCategoryFontSize - 1
				};
				AbsoluteLayout.SetLayoutFlags(vLabel, AbsoluteLayoutFlags.SizeProportional);
				AbsoluteLayout.SetLayoutBounds(vLabel, new Rectangle(0, 0, 1, 1));
				mCategoryLabels.Add(vCateId, vLabel);
				//----------
				CasioCheckboxContainer vCheckbox = new CasioCheckboxContainer()
				{
					// Window Automation Id 表示名
					AutomationId = "ATCheckbox_Cate" + ((int)vCateId).ToString(), // 比較処理により、この文字列は変更不可					
					StateMode = CheckBoxMode.Button,
					RadioGroup = this, //変更部分◆

				};

				vCheckbox.Children.Add(vLabel);
				//アイテム毎のRectangle
				double vOriginX = 0, vOriginY = 0;
				// A proportional origin runs from 0 to 1 across the free space, so dividing by
				// (count - 1) puts the first cell at 0 and the last at 1. Example: 3 columns, 2
				// rows, item 4 gives X = (4 % 3) / 2 = 0.5 and Y = (4 / 3) / 1 = 1, which is the
				// middle cell of the bottom row.
				if (vItemCounter < vCellCount)
				{
					// With a single column or row, the origin stays 0, which also avoids dividing
					// by zero.
					if (vColumn > 1)
					{
						vOriginX = ((double)(vItemCounter % vColumn) / (double)(vColumn - 1));
					}
					if (vRow > 1)
					{
						vOriginY = ((double)(vItemCounter / vColumn) / (double)(vRow - 1));
					}
				}
				else
				{
					// A hidden item keeps its label and container in the maps, so switching code
					// can still reach it.
					vCheckbox.IsVisible = false;
				}
				AbsoluteLayout.SetLayoutFlags(vCheckbox, AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(vCheckbox, new Rectangle(vOriginX, vOriginY, vCategoryViewWidth, vCategoryViewHeight));

				mCategoryItems.Add(vCateId, vCheckbox);
				vCategoryBar.Children.Add(vCheckbox);

				vItemCounter++;
			}

			//Separatorの追加
			for (int i = 1; i < vColumn; i++)
			{
				// Vertical lines sit at i/columns of the width and are an absolute 0.5 wide and as
				// tall as the bar.
				CasioSeparator vSeparator = new CasioSeparator();
				double vSepOriginX = (double)i / (double)vColumn;
				AbsoluteLayout.SetLayoutFlags(vSeparator,
					AbsoluteLayoutFlags.XProportional);
				AbsoluteLayout.SetLayoutBounds(vSeparator,
					new Rectangle(vSepOriginX, 0, CATEGORY_V_SEPARATOR_WIDTH, vCategoryBarHeight));
				vCategoryBar.Children.Add(vSeparator);
			}

			// The loop runs up to i == rows, so there is also a line at the bottom edge of the
			// bar.
			for (int i = 1; i <= vRow; i++)
			{
				CasioSeparator vSeparator = new CasioSeparator();
				double vSepOriginY = (double)i / (double)vRow;
				AbsoluteLayout.SetLayoutFlags(vSeparator,
					AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
				AbsoluteLayout.SetLayoutBounds(vSeparator,
					new Rectangle(0, vSepOriginY, 1, CATEGORY_H_SEPARATOR_HEIGHT));
				vCategoryBar.Children.Add(vSeparator);
			}

			return vCategoryBar;
		}
		#endregion

		#region Calc Position
		// スクリーン座標
		internal static Point ToScreenPositonTopRight(double aYOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
		{
			// Each helper takes X from the horizontal centre of the contents area and Y from
			// aYOffset. Example: width 360, aX 50, width 80 gives x = 180 + 50 - 80 - 1 = 149, and
			// y = aYOffset - aY.
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX + aX - (aSizeWidth) - POSITION_RIGHT_MARGIN;
			double y = aYOffset - (aY);
			return new Point(x, y);
		}
		internal static Point ToScreenPositonTopLeft(double aYOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX - (aX);
			double y = aYOffset - (aY);
			return new Point(x, y);
		}
		/// <summary>
		/// The bottom variants add aY to aYOffset, so the point moves down.
		/// </summary>
		internal static Point ToScreenPositonBottomRight(double aYOffset, double aX, double aY, double aSizeWidth)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX + aX - (aSizeWidth) - POSITION_RIGHT_MARGIN;
			double y = aYOffset + (aY);
			return new Point(x, y);
		}
		/// <summary>
		/// Subtracting aSizeHeight gives the top-left corner of a box whose bottom edge sits at
		/// aYOffset + aY.
		/// </summary>
		internal static Point ToScreenPositonBottomRight(double aYOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX + aX - (aSizeWidth) - POSITION_RIGHT_MARGIN;
			double y = aYOffset + (aY) - (aSizeHeight);
			return new Point(x, y);
		}
		internal static Point ToScreenPositonBottomLeft(double aYOffset, double aX, double aY, double aSizeWidth)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX - (aX);
			double y = aYOffset + (aY);
			return new Point(x, y);
		}
		internal static Point ToScreenPositonBottomLeft(double aYOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX - (aX);
			double y = aYOffset + (aY) - (aSizeHeight);
			return new Point(x, y);
		}
		/// <summary>
		/// Centres the box on centre + aX. Example: width 360, aX 0, width 100 gives x = 130.
		/// </summary>
		internal static Point ToScreenPositonBottomCenter(double aYOffset, double aX, double aY, double aSizeWidth)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX + aX - ((aSizeWidth) / 2);
			double y = aYOffset + (aY);
			return new Point(x, y);
		}
		internal static Point ToScreenPositonBottomCenter(double aYOffset, double aX, double aY, double aSizeWidth, double aSizeHeight)
		{
			double centerX = App.Model.Navigation.ContentsArea.Width / 2;
			double x = centerX + aX - ((aSizeWidth) / 2);
			double y = aYOffset + (aY) - (aSizeHeight);
			return new Point(x, y);
		}

		#endregion

		#region Action
		/// <summary>
		/// A null next page means going back one step instead of forward.
		/// </summary>
		protected void OnTapAction(CasioCompoundControl tapped_control, GshockAppPage next_page)
		{
			if (next_page == null)
			{
				Navigation.Pop(true);
			}
			else
			{
				Navigation.Push(next_page);
			}
		}

		/// <summary>
		/// カテゴリー表示にて、チェックされている物が変わった時
		/// </summary>
		/// <param name="aSelectIndex">String該当ボタン</param>
		/// <param name="aAnimate">アニメーションをするかどうか</param>
		protected void SwitchCategory(int aSelectIndex, bool aAnimate)
		{
			// Picking the category that is already selected does nothing, and KeepConnection is
			// not called either.
			if (aSelectIndex != mCateSelectIndex)

			{
				SwitchCategorySelector(aSelectIndex);
				SwitchCategoryDetail(aAnimate);

				KeepConnection();
			}
		}

		/// <summary>
		/// Hides the button of the current category. SwitchCategorySelector makes the selected
		/// button visible again.
		/// </summary>
		protected void HideCategorySelector()
		{
			CateId vCateId = Categories()[mCateSelectIndex];

			mCategoryItems[vCateId].IsVisible = false;
		}

		/// <summary>
		/// カテゴリーバーの変更
		/// </summary>
		protected void SwitchCategorySelector(int aCateSelectIndex)
		{
			CasioTheme vTheme = App.Model.AppTheme();

			Color vSelectTextColor = vTheme.GetTextColor(AppTheme.COLOR_GUIDE_CATE_ON);
			Color vUnSelectTextColor = vTheme.GetTextColor(AppTheme.COLOR_GUIDE_CATE_OFF);

			Color vSelectBackgroundColor = vTheme.GetBackgroundColor(AppTheme.COLOR_GUIDE_CATE_ON);
			Color vUnSelectBackgroundColor = vTheme.GetBackgroundColor(AppTheme.COLOR_GUIDE_CATE_OFF);

			// The index is stored first, because the watch-mode lookup below and the
			// SwitchCategoryDetail that follows both read it.
			mCateSelectIndex = aCateSelectIndex;
			CateId vSelectCateId = Categories()[mCateSelectIndex];
			foreach (CateId vCateId in Categories())
			{
				mCategoryLabels[vCateId].TextColor =
					(vCateId == vSelectCateId ? vSelectTextColor : vUnSelectTextColor);
				mCategoryItems[vCateId].BackgroundColor =
					(vCateId == vSelectCateId ? vSelectBackgroundColor : vUnSelectBackgroundColor);

				//Hidden for Casio Button Button 参加【Start】
				if (vCateId == vSelectCateId)
				{
					mCategoryItems[vCateId].IsVisible = true;
					if (mWatchView != null)
					{
						// The watch view follows the selection using the parallel WatchModes()
						// entry.
						mWatchView.ChangeGuideCategory(WatchModes()[mCateSelectIndex]);
					}
				}

				//Hidden for Casio Button Button 参加【End】
			}
		}

		/// <summary>
		/// 詳細説明ビューの切り替えアクション
		/// </summary>
		/// <param name="isFadeAnimation">切り替えにフェードアニメーションをつける場合はTrue</param>
		private void SwitchCategoryDetail(bool isFadeAnimation)
		{
			// Stops any fade still running under this handle before a new switch starts.
			AbortAnimation(ANIMATION_HANDLE);

			if (isFadeAnimation)
			{
				uint VDuration = 100;

				//flag visible
				CateId vShowCateId = Categories()[mCateSelectIndex];
				foreach (CateId vCateId in Categories())
				{
					// Layers already on screen start at full opacity and hidden ones at 0. The
					// target layer is then made visible so it can fade in.
					mDetailLayouts[vCateId].Opacity = (mDetailLayouts[vCateId].IsVisible) ? 1.0 : 0.0;
					if (vShowCateId == vCateId)
					{
						mDetailLayouts[vCateId].IsVisible = true;
					}
				}

				Animation vAnimation = new Animation();
				Action<double> vAction = (v) =>
				{
					foreach (CateId vCateId in Categories())
					{
						// At v = 0.4 the target layer is at 0.4 and every other layer is at 0.6,
						// so the previous layer fades out while the new one fades in.
						mDetailLayouts[vCateId].Opacity = (vShowCateId == vCateId) ? v : (1.0 - v);
					}
				};
				AnimUtils.AddAnimation(vAnimation, vAction, VDuration
					, 0, 1000, 0, 1, Easing.Linear);
				// Runs at a 20 ms rate over VDuration (100 ms). The finished callback hides every
				// layer except the target, so only one stays visible.
				vAnimation.Commit(this, ANIMATION_HANDLE
					, 20, VDuration, null, (arg1, arg2) =>
					{
						//flag hidden Clear
						foreach (CateId vCateId in Categories())
						{
							mDetailLayouts[vCateId].IsVisible = (vShowCateId == vCateId);
						}
					}, null);
			}
			else
			{
				// The path without a fade shows the selected layer at full opacity and hides all
				// the others at once.
				CateId vCateId = Categories()[mCateSelectIndex];
				foreach (CateId vChangeCateId in Categories())
				{
					if (vCateId == vChangeCateId)
					{
						mDetailLayouts[vChangeCateId].IsVisible = true;
						mDetailLayouts[vChangeCateId].Opacity = 1.0;
					}
					else
					{
						mDetailLayouts[vChangeCateId].IsVisible = false;
					}
				}

			}
		}
		#endregion // Action

		#region MethodOverride
		/// <summary>
		/// Navigation Bar (Left Button) がタップされた時
		/// </summary>
		private void NavigationBar_LeftButtonTapped(object sender, EventArgs e)
		{
			// OnBackButtonPressed に処理をまかせる
			OnBackButtonPressed();
		}

		/// <summary>
		/// [戻る] ボタンがタップされた時
		/// </summary>
		/// <returns>true: [戻る] 処理をオーバーライドしたとき
		/// <para>fasle: [戻る] 処理をオーバーライドしていないとき (オーバーライドしない場合、このメソッドはコールされません)</para></returns>
		protected override bool OnBackButtonPressed()
		{
			// Detaches the handler, so a later tap on the left button no longer reaches this
			// method.
			NavigationBar.LeftButtonTapped -= NavigationBar_LeftButtonTapped;
			//ビューを切り離すフラグ
			mIsBackToPrevPage = true;
			if (mShowType == ShowType.ModalSlideUp)
			{
				Navigation.Pop(true, PageSlideDownAnimation);
			}
			else
			{
				Navigation.Pop(true);
			}
			// Returning true means the page has handled the back action itself.
			return true;
		}

		/// <summary>
		/// Appearing イベント終了後の処理
		/// <para>(画面が Appear した後に行いたい処理があればこのメソッドをオーバーライドして記述する)</para>
		/// </summary>
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();
			App.Model.SetWatchSettingMode();
		}

		/// <summary>
		/// Disappearing イベント終了後の処理
		/// <para>(画面が Disappear した後に行いたい処理があればこのメソッドをオーバーライドして記述する)</para>
		/// </summary>
		protected override void OnDisappearingFinished()
		{
			//パージする
			if (mIsBackToPrevPage == true)
			{
				// Clears the page only after a back navigation. When another page is pushed on
				// top, the content is kept for when the user returns.
				mWatchView = null;
				Content = null;
			}
			base.OnDisappearingFinished();
		}

		/// <summary>
		/// ページ全体の Layout が完了しているかを判定する
		/// </summary>
		/// <returns>true: 完了<para>false: 未完了</para></returns>
		public override bool VerifyLayoutCompletion()
		{
			// Leaves the layout check to VerifyStackLayoutCompletion.
			return VerifyStackLayoutCompletion();
		}
		#endregion // MethodOverride

		/// <summary>
		/// Returns WidthRequest when one is set, since -1 means none. Otherwise it measures each
		/// line split on "\n" and keeps the widest, rounded down. Example: "AB\nCDEF" is measured
		/// as "AB" and "CDEF", and the larger width is returned.
		/// </summary>
		internal static double GetWidth(CasioLabel aLabel)
		{
			IDependencyUtils vUtils = DependencyService.Get<IDependencyUtils>();

			string vFont = aLabel.DesignFont;
			double vFontSize = aLabel.FontSize;

			double vMaxWidth = 0;
			if (aLabel.WidthRequest > -1)
			{
				vMaxWidth = aLabel.WidthRequest;
			}
			else
			{
				string vTargetString = aLabel.Text;

				int vIndex;
				double vWidth;
				// Each pass measures the text before the next newline, then keeps only the rest.
				// The last line is measured after the loop.
				while ((vIndex = vTargetString.IndexOf("\n")) >= 0)
				{
					string vSubString = vTargetString.Substring(0, vIndex);
					vTargetString = vTargetString.Substring(vIndex + "\n".Length);
					vWidth = Math.Floor(vUtils.GetMeasureText(vSubString, vFont, vFontSize));
					vMaxWidth = Math.Max(vWidth, vMaxWidth);
				}

				vWidth = Math.Floor(vUtils.GetMeasureText(vTargetString, vFont, vFontSize));
				vMaxWidth = Math.Max(vWidth, vMaxWidth);
			}

			return vMaxWidth;
		}
	}
}
