/*
 * The page builds its views only while a watch is connected, then starts a one-second clock and
 * may read the watch's city behind a loading overlay. The row list and mRowCityNos are rebuilt
 * together, so a tapped row's index finds its city number. ShowCity is the single place that
 * brings the info view, map and send button in line with the model's chosen city. A send adds a
 * sending view over the page and waits for the model's result event. OnDisappearingFinished
 * unhooks every handler and drops the model and the content, so the next appearance rebuilds
 * everything.
 */
using System;
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// ワールドタイム都市の選択ページ.
	/// The map shows the chosen city, the info view its time; the list holds the watch's recent
	/// cities and then every city of the map, narrowed by the search entry. Tapping a row chooses
	/// the city; "set this city to the watch" writes it through WorldtimePageModel.SendWorldtimeCity
	/// while WorldtimeSendingView plays over the map.
	/// </summary>
	internal class WorldtimePage : GshockAppPage
	{
		private const double MAP_HEIGHT = 200;

		// 接続中の時計.
		private ConnectingWatch mWatch = null;
		/// <summary>
		/// Null until a connected OnAppearingStarted and again after OnDisappearingFinished; the
		/// handlers test it so that late events do nothing.
		/// </summary>
		private WorldtimePageModel mModel = null;

		private CasioWorldtimeMapView mMapView;
		private WorldtimeCityInfoView mCityInfoView;
		private Entry mSearchEntry;
		private ListView mCityList;
		private CasioButton mSendButton;
		private AbsoluteLayout mRootLayout;
		/// <summary>
		/// Non-null exactly while a send is on screen; SendButton_Clicked and
		/// Model_WorldtimeCitySent both rely on this.
		/// </summary>
		private WorldtimeSendingView mSendingView = null;
		private LoadingOverlay mLoadingOverlay = null;

		// 地図上の都市(全都市).
		private List<CasioWorldtimeMapView.CityInfo> mMapCities;
		// 一覧の行に対応する都市番号.
		private List<int> mRowCityNos = new List<int>();
		// 時計表示の更新中.
		private bool mClockRunning = false;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.world_time; }
		}

		public WorldtimePage()
		{
			Title = AppResources.world_time;
		}

		/**
		 * 遷移開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			// Without a connection no content is built; OnAppearingFinished sends the user home.
			if( !App.Model.IsConnected ){
				return;
			}
			mWatch = BLEManager.Instance.ConnectingWatch;
			mModel = new WorldtimePageModel();
			// Both handlers are removed in OnDisappearingFinished before the model is disposed.
			mModel.WorldtimeLoaded += Model_WorldtimeLoaded;
			mModel.WorldtimeCitySent += Model_WorldtimeCitySent;

			CasioTheme lTheme = App.Model.AppTheme();
			double lWidth = App.Model.Navigation.ContentsArea.Width;

			// 地図.
			mMapCities = mModel.CreateCitiesForMapView();
			mMapView = new CasioWorldtimeMapView() {
				HeightRequest	= MAP_HEIGHT,
				Cities			= mMapCities
			};

			// 都市情報.
			mCityInfoView = new WorldtimeCityInfoView( lWidth, false );
			mCityInfoView.City = mModel.WTCity;
			mCityInfoView.ViewType = WorldtimeCityInfoView.InfoViewType.WTCitySelected;

			// 都市の検索.
			mSearchEntry = new Entry() {
				AutomationId	= "ATEntry_SearchCity",
				Placeholder		= AppResources.search_city
			};
			mSearchEntry.TextChanged += SearchEntry_TextChanged;

			// 都市一覧.
			mCityList = new ListView() {
				AutomationId		= "ATList_City",
				VerticalOptions		= LayoutOptions.FillAndExpand
			};
			mCityList.ItemSelected += CityList_ItemSelected;

			// 送信ボタン(選んだ都市が時計と違う間だけ表示).
			mSendButton = new CasioButton {
				AutomationId	= "ATButton_Send",
				Style	= SettingsStyle.SettingButtonStyle(),
				Text	= AppResources.set_this_city_to_the_watch,
				FontSize	= 14,
				Source	= ImageOfSendWatch( lTheme, mWatch.WatchModel ),
				TextColor			= lTheme.GetTextColor( AppTheme.COLOR_SEND_WATCH ),
				BackgroundColor		= lTheme.GetBackgroundColor( AppTheme.COLOR_SEND_WATCH ),
				IsVisible			= false
			};
			mSendButton.Clicked += SendButton_Clicked;

			var lStack = new StackLayout() {
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					mMapView,
					mCityInfoView,
					mSearchEntry,
					mCityList,
					mSendButton
				}
			};
			// The stack fills the root layout, so a sending view added later with the same bounds
			// covers it exactly.
			AbsoluteLayout.SetLayoutFlags( lStack, AbsoluteLayoutFlags.All );
			AbsoluteLayout.SetLayoutBounds( lStack, new Rectangle( 0, 0, 1, 1 ) );

			mRootLayout = new AbsoluteLayout() {
				Children = { lStack }
			};
			Content = mRootLayout;

			// This must come after mSearchEntry and mMapCities exist, because UpdateCityList reads
			// both; the list is filled again once the watch's city has been read.
			UpdateCityList();
			ShowCity();
		}

		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();

			// Null here only when OnAppearingStarted returned early for lack of a connection.
			if( mModel == null ){
				// ホームページに戻る.
				App.Model.BackToHomePage( null, null, false );
				return;
			}
			StartClock();

			// 時計からワールドタイム都市を読む(読める機種のみ).
			if( mModel.NeedsLoadWorldtimeWhenInitialized ){
				mLoadingOverlay = new LoadingOverlay();
				Navigation.ShowOverlay( mLoadingOverlay );
				mModel.LoadWorldtime();
			}
		}

		/**
		 * ワールドタイム都市を読み込んだ.
		 */
		private async void Model_WorldtimeLoaded( bool aSuccess )
		{
			// The overlay is hidden before the mModel check, so it is cleared even if the page was
			// already torn down.
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay( mLoadingOverlay );
				mLoadingOverlay = null;
			}
			if( mModel == null ){
				return;
			}
			UpdateCityList();
			ShowCity();

			// A false answer from the alert sends the user back to the home page.
			var ret = await DisplayReadResponseAlert( aSuccess ? WatchConstants.GattResult.Success : WatchConstants.GattResult.Failure );
			if( ret == false ){
				App.Model.BackToHomePage();
			}
		}

		/**
		 * 一覧を作り直す: 時計の履歴、続いて地図の全都市(検索語で絞り込み).
		 */
		private void UpdateCityList()
		{
			// A null entry text counts as empty, which matches every city.
			string lSearch = mSearchEntry.Text ?? "";
			var lNames = new List<string>();
			// Cleared along with the names so that row i and mRowCityNos[i] always describe the
			// same city.
			mRowCityNos.Clear();

			// History rows come first and skip entries with no city; a city can appear twice, once
			// from history and once from the map. Example: with history [Tokyo], map [London,
			// Tokyo] and search "lon", the only row is London.
			foreach( var lHistory in mModel.History ){
				if( lHistory.City == null || !Matches( lHistory.City.CityName, lSearch ) ){
					continue;
				}
				lNames.Add( lHistory.City.CityName );
				mRowCityNos.Add( (int)lHistory.City.CityNo );
			}
			foreach( var lCity in mMapCities ){
				if( !Matches( lCity.CityName, lSearch ) ){
					continue;
				}
				lNames.Add( lCity.CityName );
				mRowCityNos.Add( lCity.CityNo );
			}
			mCityList.ItemsSource = lNames;
		}

		private static bool Matches( string aCityName, string aSearch )
		{
			// An empty search matches even a null name; otherwise it is a case-insensitive
			// substring test, so "tok" matches "Tokyo".
			return aSearch.Length == 0 || ( aCityName != null && aCityName.IndexOf( aSearch, StringComparison.OrdinalIgnoreCase ) >= 0 );
		}

		private void SearchEntry_TextChanged( object sender, TextChangedEventArgs e )
		{
			if( mModel != null ){
				UpdateCityList();
			}
		}

		/**
		 * 一覧の行が選ばれた.
		 */
		private void CityList_ItemSelected( object sender, SelectedItemChangedEventArgs e )
		{
			if( e.SelectedItem == null || e.SelectedItemIndex < 0 || e.SelectedItemIndex >= mRowCityNos.Count ){
				return;
			}
			mModel.SetWTCityNo( mRowCityNos[e.SelectedItemIndex] );
			// Clearing the selection lets the same row be tapped again.
			mCityList.SelectedItem = null;
			ShowCity();
		}

		/**
		 * 選んだ都市を地図と都市情報に表示し、送信ボタンの表示を決める.
		 */
		private void ShowCity()
		{
			City lCity = mModel.WTCity;
			mCityInfoView.City = lCity;
			// A city number of 0 leaves the map where it is.
			if( lCity.CityNo != 0 ){
				mMapView.MoveTo( lCity.Latitude, lCity.Longitude, 0, true, 1300, lCity.CityTimeInfo.TimeZone );
			}
			// The button appears only when no send is running and the city or its summer-time
			// setting differs from the watch's. Example: same city number, with the setting
			// changed from auto to on, makes it visible.
			mSendButton.IsVisible = !mModel.IsSending
				&& ( lCity.CityNo != mModel.OriginalWTCity.CityNo || lCity.DstSetting != mModel.OriginalWTCity.DstSetting );
		}

		/**
		 * 時計表示を1秒ごとに更新する(ページ表示中).
		 */
		private void StartClock()
		{
			if( mClockRunning ){
				return;
			}
			mClockRunning = true;
			// Returning false ends the timer, and it also clears the flag so that StartClock can
			// start a new one.
			Device.StartTimer( TimeSpan.FromSeconds( 1 ), () => {
				if( !mClockRunning || mModel == null ){
					mClockRunning = false;
					return false;
				}
				mCityInfoView.Update( mModel.WTCity.CityTimeInfo.DateTime );
				return true;
			});
		}

		/**
		 * 送信ボタン押下: 選んだ都市を時計に送る.
		 */
		private void SendButton_Clicked( object sender, EventArgs e )
		{
			// A second tap while a send is running does nothing.
			if( mModel.IsSending || mSendingView != null ){
				return;
			}
			mSendButton.IsVisible = false;

			// The sending view fades the map in over the cover it is given; here the map is
			// always shown, so a cover that is not on screen is passed.
			mSendingView = new WorldtimeSendingView( this, new BoxView(), mModel.OriginalWTCity, true, mModel.WTCity, false );
			AbsoluteLayout.SetLayoutFlags( mSendingView, AbsoluteLayoutFlags.All );
			AbsoluteLayout.SetLayoutBounds( mSendingView, new Rectangle( 0, 0, 1, 1 ) );
			// Added after the stack, so it draws above the map and list.
			mRootLayout.Children.Add( mSendingView );
			mSendingView.StartView( 0, mMapView, 0 );

			// Started only once the sending view is on screen; the outcome arrives through
			// Model_WorldtimeCitySent.
			mModel.SendWorldtimeCity();
		}

		/**
		 * ワールドタイム都市の送信結果.
		 */
		private async void Model_WorldtimeCitySent( WatchConstants.GattResult aResult )
		{
			// A result that arrives with no sending view, for instance after teardown, is ignored.
			if( mSendingView == null ){
				return;
			}
			if( aResult == WatchConstants.GattResult.Success ){
				// On success, the list and button are refreshed only after the finishing animation
				// calls back.
				mSendingView.FinishView( () => {
					RemoveSendingView();
					UpdateCityList();
					ShowCity();
				});
				return;
			}
			// On failure, the view is removed at once and ShowCity decides again whether the
			// button shows before the alert.
			RemoveSendingView();
			ShowCity();
			await DisplayWriteResponseAlert( aResult );
		}

		private void RemoveSendingView()
		{
			if( mSendingView != null ){
				mRootLayout.Children.Remove( mSendingView );
				mSendingView.Dispose();
				mSendingView = null;
			}
		}

		/**
		 * 遷移を閉じる時のコールバックです.
		 */
		protected override void OnDisappearingStarted()
		{
			// Ends the clock timer at its next tick.
			mClockRunning = false;
			if( mLoadingOverlay != null ){
				Navigation.HideOverlay( mLoadingOverlay );
				mLoadingOverlay = null;
			}

			base.OnDisappearingStarted();
		}

		/**
		 * 遷移完了閉じきった時のコールバックです.
		 */
		protected override void OnDisappearingFinished()
		{
			base.OnDisappearingFinished();

			if( mModel != null ){
				mModel.WorldtimeLoaded -= Model_WorldtimeLoaded;
				mModel.WorldtimeCitySent -= Model_WorldtimeCitySent;
				mModel.Dispose();
				mModel = null;
			}
			if( mSearchEntry != null ){
				mSearchEntry.TextChanged -= SearchEntry_TextChanged;
			}
			if( mCityList != null ){
				mCityList.ItemSelected -= CityList_ItemSelected;
			}
			RemoveSendingView();
			// Dropping the content means the next OnAppearingStarted rebuilds all the views.
			Content = null;
		}
	}
}
