/*
 * Passes this model's fixed sizes, 55 and 97, to the base connect-guide animation.
 */
using Xamarin.Forms;

namespace EDIFICE
{
    class AnimConnectGuideViewQXR500 : AnimConnectGuideView
    {
        const double TARGET_SIZE = 55;

        public AnimConnectGuideViewQXR500() : base(TARGET_SIZE, 97)
        {
        }
    }
}
