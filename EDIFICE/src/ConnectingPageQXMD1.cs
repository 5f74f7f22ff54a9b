/*
 * Connecting page variant that only swaps in its own logo image, given as a resource name.
 */
using Xamarin.Forms;

namespace EDIFICE
{
    class ConnectingPageQXMD1 : ConnectingPage
    {
        public ConnectingPageQXMD1(string name) : base(name)
        { }

        protected override ImageSource ImageLogoSource
        {
            get
            { return "cmn_figure_logo_connect"; }
        }
    }
}
