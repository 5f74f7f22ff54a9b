/*
 * Gives the base "connect?" detection popup the QXR510 short model name, taken from the model
 * constant.
 */
using CASIO_Lib;

namespace EDIFICE
{
    /// <summary>
    /// 機種検出での「接続しますか？」 ポップアップ QXR510向け
    /// </summary>
    internal class DetectWatchPopupQXR510 : DetectWatchPopup
    {
        const WatchConstants.WatchModel WATCH_MODEL = WatchConstants.WatchModel.QXR510;

        protected override string ModelName => WatchUtils.GetShortModelName(WATCH_MODEL);

        public DetectWatchPopupQXR510() : base() { }

    }
}
