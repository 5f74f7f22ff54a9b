/*
 * Supplies BtOnGuidancePage with the QXN900 model, an analytics screen name and three guide texts
 * from the app resources.
 */
using Xamarin.Forms;

using CASIO_Lib;
using CASIO_UI_Kit;

using EDIFICE.Resx;

namespace EDIFICE
{
    internal
    class BtOnGuidancePageQXN900 : BtOnGuidancePage
    {
        const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXN900;

        /// <summary>
        /// Appends the model's short name from WatchUtils to the shared screen-name prefix.
        /// </summary>
        protected override string ScreenNameForAnalytics { get { return ScreenNameResources.sr_bton_guide_new_ + WatchUtils.GetShortModelName( WATCH_MODEL ); } }
        protected override WatchConstants.WatchModel WatchModel { get { return WATCH_MODEL; } }
        protected override string  GuideTitle { get { return AppResources.hold_15_s; }  }
        protected override string  GuideMessage { get { return AppResources.to_connect_please_push_this_button_on_the_watch;   } }

        protected override string  AlternativeMessage { get { return AppResources.since_the_watch_cannot_be_connected_while_the_stopwatch_or_timer_is_running; } }

        public
        BtOnGuidancePageQXN900( IWatch aWatch ) : base( aWatch )
        {
        }
    }
}
