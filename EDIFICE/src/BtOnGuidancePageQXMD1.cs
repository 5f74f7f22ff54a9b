/*
 * Supplies the QXMD1-specific values for the Bluetooth-on guidance page: the watch model constant,
 * an analytics screen name, and the resource strings for the title, main message and alternative
 * message.
 */
using CASIO_Lib;
using EDIFICE.Resx;

namespace EDIFICE
{
    internal class BtOnGuidancePageQXMD1 : BtOnGuidancePage
    {
        public BtOnGuidancePageQXMD1(CASIO_Lib.IWatch aWatch) : base(aWatch)
        {
        }

        private const WatchConstants.WatchModel WATCH_MODEL = WatchModelExtensions.QXMD1;

        protected override string ScreenNameForAnalytics
        {
            // The screen name joins a fixed resource prefix with the model's short name, as
            // returned by WatchUtils.GetShortModelName.
            get { return (ScreenNameResources.sr_bton_guide_new_ + WatchUtils.GetShortModelName(WATCH_MODEL)); }
        }

        protected override WatchConstants.WatchModel WatchModel
        {
            get { return WATCH_MODEL; }
        }

        protected override string GuideTitle
        {
            get { return AppResources.hold_15_s; }
        }

        protected override string GuideMessage
        {
            get { return AppResources.to_connect_please_push_this_button_on_the_watch; }
        }

        protected override string AlternativeMessage
        {
            get { return AppResources.since_the_watch_cannot_be_connected_while_the_stopwatch_or_timer_is_running; }
        }
    }
}
