/*
 * Sets up the shared watch detection popup for WatchModel.QXN900: the short model name from
 * WatchUtils, the brand logo image and a top image margin of 35.
 */
using CASIO_Lib;
using CASIO_UI_Kit;
using CasioEventLogger;
using Xamarin.Forms;
using static CASIO_Lib.WatchConstants;
using static EDIFICE.GshockAppPage;

namespace EDIFICE
{
    sealed class DetectWatchPopupQXN900 : DetectWatchPopup
    {
        private const WatchModel WATCH_MODEL = WatchModel.QXN900;

        protected override string ModelName { get { return WatchUtils.GetShortModelName(WATCH_MODEL); } }

        protected override string BrandLogName { get { return "cmn_edifice_title_logo_pop.png"; } }

        protected override double TopMaginOfImage { get { return 35; } }

        public DetectWatchPopupQXN900() : base()
        {
        }
    }
}
