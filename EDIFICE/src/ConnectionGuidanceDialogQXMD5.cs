/*
 * Supplies the connection guidance dialog with this model's watch image name and the localized
 * hold-duration and how-to-connect instruction strings.
 */
using EDIFICE.Resx;

namespace EDIFICE
{
    class ConnectionGuidanceDialogQXMD5 : ConnectionGuidanceDialog
    {
        protected override string WatchImageSource { get { return "qx_md5_dialogimage"; } }
        protected override string ConnectionGuidanceHoldSecond { get { return AppResources.hold_2_s; } }
        protected override string ConnectionGuidanceDescription { get { return AppResources.to_connect_the_watch_press_and_hold_r2; } }
    }
}
