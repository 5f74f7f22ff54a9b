/*
 * Watch-detection popup variant that supplies its brand logo file, a short model name derived from
 * the QXMD1 model through WatchUtils, and a top margin of 35 for its image.
 */
using CASIO_Lib;
using Xamarin.Forms;

namespace EDIFICE
{
    internal sealed class DetectWatchPopupQXMD1 : DetectWatchPopup
    {
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXMD1;
        
        protected override string BrandLogName
        {
            get { return "cmn_edifice_title_logo_pop.png"; }
        }

        protected override string ModelName
        {
            get { return WatchUtils.GetShortModelName(WatchConstants.WatchModel.QXMD1); }
        }

        protected override double TopMaginOfImage
        {
            get { return 35; }
        }
    }
}
