/*
 * Gives the shared connection guidance dialog the watch image resource for the QXN900 model.
 */
using Xamarin.Forms;
using CASIO_Lib;

namespace EDIFICE
{
    class ConnectionGuidanceDialogQXN900 : ConnectionGuidanceDialog
    {

        protected override string WatchImageSource { get { return "qx_n900_dialogimage"; } }

        public ConnectionGuidanceDialogQXN900() : base()
        {            
            
        }
    }
}
