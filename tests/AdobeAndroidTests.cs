using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>001 over 002, from the program's start: the app's hits reach the analytics service.</summary>
    public class AdobeAndroidTests
    {
        [Fact]
        public void PrivacyNoticeAnswerReachesTheAnalyticsService_ThenRefusedMarketingOptsOutAlsoAfterARestart()
        {
            // Consent to the use of data, none to marketing (the notice's two optional checkboxes).
            var app = new HostProcess().Run("QXMD1", "scroll Web:", "tap personal data", "tap Agree and continue", "wait 1");

            Assert.Contains("D/ADBMobile: Analytics - sent action プライバシーノーティス確認 [agree_analytics, 稼働状況分析同意] [agree_marketing, マーケティング分析拒否]", app.Log);
            // 001 opts out then: the next screen's state reaches 002 but not the service.
            string after = app.Log.Substring(app.Log.IndexOf("event102"));
            Assert.Contains("D/AndroidAdobeAnalytics: TrackState()", after);
            Assert.DoesNotContain("ADBMobile", after);

            // The SDK keeps the opt-out across starts; the app sets it only when the notice is answered.
            app.Run("QXMD1", "wait 1");
            Assert.Contains("D/AndroidAdobeAnalytics: TrackState()", app.Log);
            Assert.DoesNotContain("ADBMobile", app.Log);
        }
    }
}
