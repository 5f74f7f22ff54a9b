/*
 * Connection guidance dialog variant whose only change is the watch picture it shows, named as a
 * resource.
 */
namespace EDIFICE
{
    class ConnectionGuidanceDialogQXMD1 : ConnectionGuidanceDialog
    {
        public ConnectionGuidanceDialogQXMD1()
            : base() { }

        protected override string WatchImageSource
        {
            get
            {
                return "qx_md1_dialogimage";
            }
        }
    }
}
