/*
 * Supplies the watch-detection popup with the QXR550 short model name; everything else comes from
 * the base DetectWatchPopup.
 */
using CasioEventLogger;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
    class DetectWatchPopupQXR550 : DetectWatchPopup
    {
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR550;

        protected override string ModelName
        {
            get { return WatchUtils.GetShortModelName(WATCH_MODEL); }
        }

        public DetectWatchPopupQXR550() { }
    }
}
