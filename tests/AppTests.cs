/*
 * Checks the calls the app makes on the analytics singleton and on its watch view. The analytics
 * tests first go through Analytics001, which sets up Xamarin.Forms and opts in. They then find the
 * most recent sent hit with a given action name and read its context data. The view tests build a
 * view through WatchView.Create and check its type or the images it shows.
 */
using System.Linq;
using AdobeAnalytics;
using Com.Adobe.Mobile;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>What the app (004) asks of the analytics wrapper (001).</summary>
    public class AppTests
    {
        private static AdobeMobileAnalytics Analytics001()
        {
            // When no application has started yet, Application.Context is null, so a new
            // Application is passed instead.
            Xamarin.Forms.Forms.Init(Android.App.Application.Context ?? new Android.App.Application(), null);
            // The service sends nothing while the user has opted out (another test may have).
            AdobeMobileAnalytics.Instance.SetPrivacyState(PrivacyStatus.OptIn);
            return AdobeMobileAnalytics.Instance;
        }

        [Fact]
        public void BleCommunication_CarriesTheAppsReasonAndEventNumber()
        {
            var analytics = Analytics001();

            analytics.ActionStartBLECommunication("QXR500", ReasonOfConnection.SendSetting, "event108");
            analytics.ActionSuccessBLECommunication(null, "event118");

            // Last takes the most recent hit of that name, so hits left by earlier calls in other
            // tests are passed over.
            var start = Analytics.Sent.Last(h => h.Name == AdobeConstants.ACTION_START_BLE_COMMUNICATION);
            Assert.Equal("SendSetting", start.ContextData["communication_reason"]);
            Assert.Equal("event108", start.ContextData["&&events"]);
            var success = Analytics.Sent.Last(h => h.Name == AdobeConstants.ACTION_SUCCESS_BLE_COMMUNICATION);
            Assert.Equal("event118", success.ContextData["&&events"]);
        }

        [Fact]
        public void FinishedConnection_ReportsTheAppsKindOfConnection()
        {
            var analytics = Analytics001();

            analytics.ActionFinishBLEConnection(KindOfConnection.RETURN, false);

            var hit = Analytics.Sent.Last(h => h.Name == AdobeConstants.ACTION_FINISH_BLE_CONNECTION);
            Assert.Equal("RETURN", hit.ContextData["condition"]);
        }

        /// <summary>
        /// Returns the file names of the visible Image children only. An image whose Source is not
        /// a FileImageSource gives null in the array.
        /// </summary>
        private static string[] Images(Xamarin.Forms.Layout<Xamarin.Forms.View> aView)
        {
            return aView.Children.Where(c => c.IsVisible).OfType<Xamarin.Forms.Image>()
                .Select(i => (i.Source as Xamarin.Forms.FileImageSource)?.File).ToArray();
        }

        [Fact]
        public void WatchViewCreate_PicksTheModelsFace_OtherModelsGetQXMD1()
        {
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);

            Assert.Equal("WatchViewQXR510", WatchView.Create(CASIO_Lib.WatchConstants.WatchModel.QXR510, WatchView.WatchMode.CasioMenu).GetType().Name);
            // QXMD_9 is expected to fall back to WatchViewQXMD1, as the test name says for models
            // other than the one checked above.
            Assert.Equal("WatchViewQXMD1", WatchView.Create(CASIO_Lib.WatchConstants.WatchModel.QXMD_9, WatchView.WatchMode.CasioMenu).GetType().Name);
        }

        [Fact]
        public void WatchViewUpdate_ShowsTheDateInTheLcdDigits()
        {
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
            WatchView watch = WatchView.Create(CASIO_Lib.WatchConstants.WatchModel.QXMD1, WatchView.WatchMode.BtOnGuidance);

            // The same time is given for both arguments, so day 7 of it is the date the LCD digits
            // should show.
            watch.Update(new System.DateTime(2026, 3, 7, 10, 0, 0), new System.DateTime(2026, 3, 7, 10, 0, 0));

            string[] images = Images(watch);
            Assert.Contains("qx_md1_watch_num_07", images);
            Assert.Contains("qx_md1_face_sa", images);
        }
    }
}
