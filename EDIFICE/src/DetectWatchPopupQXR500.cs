/*
 * Supplies the QXR500 values that DetectWatchPopup reads: the brand logo asset, the short model
 * name looked up from the model constant, and a 35 top margin for the image.
 */
using CASIO_Lib;
using Xamarin.Forms;
using CASIO_UI_Kit;
using EDIFICE.Resx;

namespace EDIFICE
{
    internal class DetectWatchPopupQXR500 : DetectWatchPopup
    {
        private const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR500;

        protected override string BrandLogName => "cmn_edifice_title_logo_pop.png";

        protected override string ModelName => WatchUtils.GetShortModelName(WATCH_MODEL);

        protected override double TopMaginOfImage => 35;

        public DetectWatchPopupQXR500()
        {
        }
    }
}
