using Xamarin.Forms;
using CASIO_Lib;
using CasioEventLogger;

namespace EDIFICE {
	/// <summary>
	/// ストップウォッチ画面を示すクラス
	/// </summary>
	internal abstract class StopwatchPage : GshockAppPage {
		/// <summary>
		/// 時計モデルに応じたストップウォッチ画面のインスタンスを生成する
		/// </summary>
		/// <param name="aWatch">対象の時計</param>
		/// <param name="aStopwatchLog">Model Of StopwatchLog</param>
		/// <returns>ストップウォッチ画面のインスタンス</returns>
		static public StopwatchPage Create(IWatch aWatch, AppSettings.StopwatchLog aStopwatchLog) {
			// Models that share a layout map to one page class; any unknown model falls back to
			// the QXMD1 page instead of failing.
			switch (aWatch.WatchModel) {
				case WatchConstants.WatchModel.QXMD1:  return new StopwatchPageQXMD1(aWatch, aStopwatchLog);
				case WatchConstants.WatchModel.QXN900: return new StopwatchPageQXN900(aWatch, aStopwatchLog);
				case WatchConstants.WatchModel.QXMD5:
				case WatchConstants.WatchModel.QXMD_9:  return new StopwatchPageQXMD5(aWatch, aStopwatchLog);
				case WatchConstants.WatchModel.QXR500:
				case WatchConstants.WatchModel.QXR_501: return new StopwatchPageQXR500(aWatch, aStopwatchLog);
				default: return new StopwatchPageQXMD1(aWatch, aStopwatchLog);
			}
		}

		/// <summary>
		/// This method is called when the Page is displayed;
		/// that is, when the Page's IsVisible property becomes true
		/// or when the Page becomes the visible page on Application.MainPage.
		/// </summary>
		protected override void OnAppearingFinished() {
			base.OnAppearingFinished();

			AppModel lAppModel = App.Model;
			// Each time the stopwatch page finishes appearing, the app model is switched into
			// watch setting mode.
			lAppModel.SetWatchSettingMode();
		}
	}
}
