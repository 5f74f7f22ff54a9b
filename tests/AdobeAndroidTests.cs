using System.Linq;
using AdobeAnalytics;
using Com.Adobe.Mobile;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>002 under 001: the privacy notice reaches the Adobe service through DependencyService.</summary>
    public class AdobeAndroidTests
    {
        [Fact]
        public void PrivacyNoticeAnswer_IsTrackedAndBecomesTheAdobePrivacyStatus()
        {
            Xamarin.Forms.Forms.Init(Android.App.Application.Context ?? new Android.App.Application(), null);
            var analytics = AdobeMobileAnalytics.Instance;

            analytics.ActionConfirmPrivacyNotice(new PrivactNotice { Analytics = true, Marketing = true, LocationInfo = false });
            var hit = Analytics.Sent.Last(h => h.Name == AdobeConstants.ACTION_CONFIRM_PRIVACY_NOTICE);
            Assert.Equal("event102", hit.ContextData["&&events"]);
            Assert.Equal(PrivacyStatus.OptIn, analytics.GetPrivactState());

            analytics.SetPrivacyState(PrivacyStatus.OptOut);
            Assert.Same(MobilePrivacyStatus.MobilePrivacyStatusOptOut, Config.PrivacyStatus);
            Assert.Equal(PrivacyStatus.OptOut, analytics.GetPrivactState());
        }
    }
}
