using System.Collections.Generic;
using AdobeAnalytics;
using AdobeAnalytics.Native;
using Xunit;

namespace EDIFICE.Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public void PlaceholderBuild() { Assert.Equal(PrivacyStatus.OptIn, default(PrivacyStatus)); }
    }
}
