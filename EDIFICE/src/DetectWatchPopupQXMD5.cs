/*
 * Supplies the detect-watch popup with the brand logo file, the short model name derived from
 * WatchModel.QXMD5, and a top image margin of 35.
 */
using CASIO_Lib;
using static CASIO_Lib.WatchConstants;

namespace EDIFICE
{
    class DetectWatchPopupQXMD5 : DetectWatchPopup
    {
        private const WatchModel WATCH_MODEL = WatchModel.QXMD5;

        protected override string BrandLogName { get { return "cmn_edifice_title_logo_pop.png"; } }
        protected override string ModelName { get { return WatchUtils.GetShortModelName(WATCH_MODEL); } }
        protected override double TopMaginOfImage { get { return 35; } }
    }
}
