using System;
using System.IO;
using AndroidHost;
using EDIFICE.Resx;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>The program's start as the host program runs it, on a first run.</summary>
    [Collection("MainQueue")]
    public class HostStartTests
    {
        [Fact]
        public void FirstStartShowsThePrivacyNoticeAndAgreeingLeadsToModelSelection()
        {
            var host = new HostApp();
            host.Start(Path.Combine(Path.GetTempPath(), "edifice-host-" + Guid.NewGuid().ToString("N")));
            Assert.Equal("PrivacyNoticeAgreementPage", host.TopPageName);

            host.Command("scroll " + host.Find("Web:"));
            host.Command("tap " + host.Find(AppResources.agree_and_continue));
            host.Command("wait 1");
            Assert.Equal("ModelSelectPage", host.TopPageName);
        }
    }
}
