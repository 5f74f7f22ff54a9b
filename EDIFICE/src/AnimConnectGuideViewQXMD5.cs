/*
 * Passes the fixed arguments 55 and 97 to the base connect-guide view.
 */
namespace EDIFICE
{
    class AnimConnectGuideViewQXMD5 : AnimConnectGuideView
    {
        const double TARGET_SIZE = 55;

        public AnimConnectGuideViewQXMD5() : base(
            TARGET_SIZE, 97
        ) { }
    }
}
