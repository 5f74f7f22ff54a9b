/*
 * Declares a sealed class whose only member is an empty public constructor.
 */
namespace EDIFICE
{
    public sealed class AppConstants
    {
        //-----------------------------------------------------
        // Constructor.
        //-----------------------------------------------------
        public AppConstants()
        {
            // empty.
        }
    }
}
