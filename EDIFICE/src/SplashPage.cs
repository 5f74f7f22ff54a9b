using EDIFICE.Resx;
using Xamarin.Forms;

namespace EDIFICE
{
	/// <summary>
	/// 起動時の最初のページ.
	/// On a first run (EULA not agreed or privacy notice not answered) it shows the privacy notice
	/// and records the agreement once the notice is finished; then, and on every later run, it goes
	/// on with AppModel.GoToFirstPage, which replaces it with the first real page.
	/// </summary>
	internal class SplashPage : GshockAppPage
	{
		// 同意ページ(表示中のみ).
		private PrivacyNoticeAgreementPage mAgreementPage = null;

		protected override string ScreenNameForAnalytics
		{
			get{ return ScreenNameResources.sr_splash; }
		}

		public SplashPage()
		{
		}

		/**
		 * 遷移完了時のコールバックです.
		 */
		protected override void OnAppearingFinished()
		{
			base.OnAppearingFinished();

			// The first appearance can finish inside AppModel's constructor (the navigation page
			// is built there with this page as its root), before App.Model is set; the next
			// step is therefore queued on the main thread.
			Device.BeginInvokeOnMainThread( GoOn );
		}

		/**
		 * 同意の確認、または最初のページへ.
		 * Returning here from the agreement page (back key) shows the notice again: nothing goes
		 * on without the agreement.
		 */
		private void GoOn()
		{
			// Another page may have been shown meanwhile.
			if( State != PageState.AppearingIndex ){
				return;
			}
			if( IsFirstRun() ){
				mAgreementPage = new PrivacyNoticeAgreementPage( false );
				mAgreementPage.AgreementFinished += AgreementPage_AgreementFinished;
				Navigation.Push( mAgreementPage );
			} else {
				App.Model.GoToFirstPage();
			}
		}

		/**
		 * 初回起動か(利用規約に未同意、またはプライバシーノーティス未回答).
		 */
		private static bool IsFirstRun()
		{
			return !AppSettings.Instance.IsEulaAgreed || !AppModel.PrivacySetting.IsAnswered;
		}

		/**
		 * プライバシーノーティスへの同意が完了した.
		 */
		private void AgreementPage_AgreementFinished()
		{
			if( mAgreementPage != null ){
				mAgreementPage.AgreementFinished -= AgreementPage_AgreementFinished;
				mAgreementPage = null;
			}
			// 同意を記録する.
			AppSettings.Instance.IsEulaAgreed = true;
			App.Model.GoToFirstPage();
		}
	}
}
