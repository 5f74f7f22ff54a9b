/*
 * Checks that the privacy notice shows only on the first start: one run agrees to it and ends on
 * model selection, and a second run on the same data folder opens straight on model selection.
 */
using System.Linq;
using Xunit;

namespace EDIFICE.Tests
{
    /// <summary>The program's start, run as the README's start command runs it.</summary>
    public class HostStartTests
    {
        [Fact]
        public void FirstRunShowsThePrivacyNoticeAndAgreeingLeadsToModelSelectionAndIsKept()
        {
            var app = new HostProcess().Run("QXMD1", "scroll Web:", "tap Agree and continue", "wait 1");
            Assert.Equal("PrivacyNoticeAgreementPage", HostProcess.PageOf(app.Screens.First()));
            Assert.Equal("ModelSelectPage", HostProcess.PageOf(app.Last));

            app.Run("QXMD1");
            Assert.Equal("ModelSelectPage", HostProcess.PageOf(app.Screens.First()));
        }
    }
}
