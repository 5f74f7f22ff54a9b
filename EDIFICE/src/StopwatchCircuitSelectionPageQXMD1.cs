/*
 * Lists the circuits stored in the app settings and hands the tapped one back to the calling
 * distance-setting page. The constructor builds the list view, and the first OnAppearingStarted
 * switches from Initial to Viewing, which sets the cancel text, puts the watch's distance unit on
 * the cell type and binds the list. A tap stores the item in the caller's SelectedCircuit and pops
 * the page, while back sets it to null and pops with a slide-down animation. The finalizer
 * detaches the list handlers on the main thread.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * ストップウォッチ サーキット種別選択ページ.
	 */
	internal class StopwatchCircuitSelectionPageQXMD1 : GshockAppPage
	{
		
		/**
		 * 表示モード.
		 */
		private enum DisplayMode
		{
			Initial = 0,	// 初期状態.
			Viewing,		// 表示.
		}
		
		private readonly IWatch				mWatch;			// 接続中の時計.
		private readonly StopwatchDistanceSettingPageQXMD1	mCallerPage;	// コール元.
		private readonly AppSettings		mModel;			// アプリケーション設定モデル.
		private readonly List<AppSettings.CircuitData>	mViewContent;	// リストデータ.
		
		/// <summary>
		/// Starts as Initial and only TransitViewMode changes it, so the list is bound once.
		/// </summary>
		private DisplayMode			mDisplayMode;		// 表示モード.

		private CasioListView		mViewList;			// リストビュー.

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.select_circuit; }
		}

		/**
		 * コンストラクタ.
		 */
		public StopwatchCircuitSelectionPageQXMD1( IWatch aWatch, StopwatchDistanceSettingPageQXMD1 aCaller )
		{
			Title = AppResources.select_circuit;

			mWatch = aWatch;
			mCallerPage = aCaller;
			mModel = AppSettings.Instance;
	
			// 時計に紐付いたデータを取得.
			mViewContent = mModel.GetCircuitData();
			mDisplayMode = DisplayMode.Initial;
			
			View	lView = MakeDefaultView();
			AbsoluteLayout.SetLayoutFlags(lView, AbsoluteLayoutFlags.SizeProportional);
			AbsoluteLayout.SetLayoutBounds(lView, new Rectangle(0, 0, 1, 1));

			Content = lView;
		}

		/**
		 * デストラクタ.
		 */
		~StopwatchCircuitSelectionPageQXMD1()
		{
			// The finalizer can run off the UI thread, so view cleanup is queued onto the main
			// thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				Content	= null;
				DisposeView();
			});
		}

		
		/**
		 * 表示開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			Log.Debug( "", "StopwatchCircuitSelectionPageQXMD1.OnAppearingStarted()" );
			
			base.OnAppearingStarted();

			// Only the first appearance binds the list; later appearances keep the current state.
			if( mDisplayMode == DisplayMode.Initial ){
				TransitViewMode( DisplayMode.Viewing );
			}
		}

		
		/**
		 * 表示終了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			Log.Debug( "", "StopwatchCircuitSelectionPageQXMD1.OnAppearingFinished()" );

			base.OnAppearingFinished();
		}


		/**
		 * 戻るボタン.
		 */
		protected override bool OnBackButtonPressed()
		{
			base.OnBackButtonPressed();
			Log.Debug( "", "StopwatchCircuitSelectionPageQXMD1.OnBackButtonPressed()" );

			// A null selection tells the caller that no circuit was chosen.
			if( mCallerPage != null )
				mCallerPage.SelectedCircuit = null;
			Navigation.Pop( true, PageSlideDownAnimation, null );
			// Returning true marks the back press as handled, so only this custom pop runs.
			return true;
		}

		// 画面生成メソッド.
		private View MakeDefaultView ()
		{
			var template = new DataTemplate (typeof(StopwatchCircuitListCell));
			// Binding paths name properties of the CircuitData items placed in ItemsSource.
			template.SetBinding (StopwatchCircuitListCell.ImageSourceProperty, "NationalFlag");
			template.SetBinding (StopwatchCircuitListCell.TitleProperty, "DisplayName");
			template.SetBinding (StopwatchCircuitListCell.DistanceInKMProperty,"DistanceInKM");
			template.SetBinding (StopwatchCircuitListCell.DistanceInMiProperty,"DistanceInMile");

			mViewList = new CasioListView {
				AutomationId = "ATList_View",
				HorizontalOptions	= LayoutOptions.FillAndExpand,
				RowHeight =	44,
				SeparatorVisibility	= SeparatorVisibility.None,
				ItemTemplate		= template
				};
			mViewList.SizeChanged += ViewList_SizeChanged;
			mViewList.ItemTapped += ViewList_ItemTapped;

			return mViewList;
		}
		
		/**
		 * リストビューの描画サイズが変化したコール.
		 */
		private void ViewList_SizeChanged(object aSender, EventArgs aArg)
		{
			Log.Debug( "", "StopwatchCircuitSelectionPageQXMD1.ViewList_SizeChanged() : mViewList.Width={0}, mViewList.Height={1}", mViewList.Width, mViewList.Height );
			
			// Cell sizes are static and shared by every cell, so each resize updates all rows.
			StopwatchCircuitListCell.ContainerWidth = mViewList.Width;
			StopwatchCircuitListCell.ContainerHeight = mViewList.RowHeight;
		}

		/**
		 * リストビューが選択された.
		 */
		private void ViewList_ItemTapped(object aSender, ItemTappedEventArgs aArg)
		{
			Log.Debug( "", "StopwatchCircuitSelectionPageQXMD1.ViewList_ItemTapped()" );
			
			if( mCallerPage != null )
				mCallerPage.SelectedCircuit = (AppSettings.CircuitData)aArg.Item;
			
			Navigation.Pop( true );
		}
		
		
		/**
		 * ビュー表示モードを切り替えます.
		 */
		private void TransitViewMode( DisplayMode aMode )
		{
			DisplayMode		lCurMode = mDisplayMode;
			mDisplayMode = aMode;
			
			var	lTheme	= App.Model.AppTheme();
			
			// ここは Viewing になることがあります.
			if( aMode == DisplayMode.Viewing ){
				
				NavigationBar.LeftText = AppResources.cancel;	// キャンセル.
				
				// 以前のモードが Viewing だったら何もしない.
				if( lCurMode == DisplayMode.Viewing ){
					// Guards against rebinding when the mode is already Viewing.
					return;
				}

				// 距離の単位を時計から取得.
				StopwatchCircuitListCell.DistanceUnit = mModel.GetDistanceUnit(mWatch.Identifier);

				mViewList.ItemsSource = mViewContent;
			}
		}

		/**
		 * ビューの破棄.
		 */
		private void DisposeView()
		{
			if( mViewList != null ){
				mViewList.SizeChanged -= ViewList_SizeChanged;
				mViewList.ItemTapped -= ViewList_ItemTapped;
			}
		}
	}
}
