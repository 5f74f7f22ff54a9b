/*
 * Shows a description, a row that opens the platform sound picker, and a label with the sound
 * currently stored in FindMeManager. The picker calls OnMusicPicked with the chosen items, and the
 * first item replaces the stored sound and the label text.
 */
using System.Collections.Generic;
using CASIO_Lib;
using CASIO_UI_Kit;
using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/**
	 * フォンファインダー設定ページ.
	 * The sound the phone plays when the watch asks for it (FindMeManager): picked from the
	 * phone's sound list through IDependencyUtils.LunchMusicPicker, which answers through
	 * OnMusicPicked. An empty choice keeps the current sound.
	 */
	internal class SettingsPhoneFinderPage : GshockAppPage, ICasioMusicPicker
	{
		// 現在の音のラベル.
		private CasioLabel mSoundLabel;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.phone_finder_settings; }
		}

		public SettingsPhoneFinderPage()
		{
			Title = AppResources.phone_finder_settings;
		}

		/**
		 * 遷移開始時のコールバックです.
		 */
		protected override void OnAppearingStarted()
		{
			base.OnAppearingStarted();

			CasioTheme lTheme = App.Model.AppTheme();

			// 説明ラベル.
			var lLabel = new CasioLabel() {
				AutomationId	= "ATLabel_Description",
				LineSpacingExtra	= 3,
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= AppResources.using_your_watch_you_can_trigger_your,
				Margin	= new Thickness( 15, 45, 15, 30 ),
			};

			// 音の選択.
			var lSoundLine = SettingsConnectedWatchPage.CreateLineButton( AppResources.sound_list, "SoundList" );
			lSoundLine.Clicked += ( s, e ) => {
				// This page is passed as the ICasioMusicPicker, so the choice comes back through
				// OnMusicPicked rather than as a return value.
				DependencyService.Get<IDependencyUtils>().LunchMusicPicker( this );
			};

			// 現在の音.
			mSoundLabel = new CasioLabel() {
				AutomationId	= "ATLabel_Sound",
				Style	= SettingsStyle.DescriptionTextStyle(),
				Text	= FindMeManager.Instance.SoundUri,
				Margin	= new Thickness( 15, 15, 15, 30 ),
			};

			Content = new StackLayout {
				Orientation		= StackOrientation.Vertical,
				Spacing			= 0,
				Children		= {
					lLabel,
					new StackLayout() {
						Style		= SettingsStyle.SettingGroupStyle( lTheme ),
						Children	= {
							new CasioSeparator(),
							lSoundLine,
							new CasioSeparator()
						}
					},
					mSoundLabel
				}
			};
		}

		/**
		 * 音が選択された(LunchMusicPicker の結果).
		 */
		public void OnMusicPicked( List<string> aItem )
		{
			// A null or empty list, such as a cancelled pick, leaves the stored sound and the
			// label unchanged.
			if( aItem == null || aItem.Count == 0 ){
				return;
			}
			// Only the first item is used, even when several are picked.
			FindMeManager.Instance.SoundUri = aItem[0];
			// The label is null once the page has fully disappeared, so a late result updates only
			// the stored sound.
			if( mSoundLabel != null ){
				mSoundLabel.Text = aItem[0];
			}
		}

		/**
		 * 遷移完了閉じきった時のコールバックです.
		 */
		protected override void OnDisappearingFinished()
		{
			base.OnDisappearingFinished();

			// The label is cleared so that a later OnMusicPicked call does not write to a
			// discarded view.
			mSoundLabel = null;
			Content = null;
		}
	}
}
